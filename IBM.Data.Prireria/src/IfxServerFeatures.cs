/*
 * Names server features numbered 0 to 22 in declared order, so inserting a member mid-list shifts
 * every later value; new members belong at the end.
 */
namespace IBM.Data.Prireria
{
  internal enum IfxServerFeatures
  {
    NAMED_PARAMETER_MARKER,
    VARIABLE_LEN_TIMESTAMP,
    BIGSERIAL_AND_BIGINT,
    EXTENDED_INDICATORS,
    UPDATE_DEFAULT,
    TIMESTAMP_WITH_TIMEZONE,
    DATALINKS,
    FETCHFIRSTNROWS,
    RESULTSET_AS_RETURNVALUE,
    MODULE,
    MIGRATION,
    DECFLOAT,
    XML,
    XMLXSROBJECTID,
    BOOLEAN,
    BINARY,
    OLAP_ROW_NUMBER,
    INTERSECT_EXCEPT,
    CHAINING,
    UNIFIED_DEBUGGER,
    DEBUGGER_SESSION_MGR,
    PROC_DEBUGMODE_DISABLE,
    OPT_LOCK,
  }
}
