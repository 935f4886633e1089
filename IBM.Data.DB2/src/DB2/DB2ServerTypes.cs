/*
 * Enumerates server kinds and numbered server features.
 */
using System.Data.Common;
using System.Resources;
using System.Net.Sockets;
using System.Transactions;

namespace IBM.Data.DB2
{
  internal enum DB2ServerTypes
  {
    DB2_UNKNOWN = 0,
    DB2_UW = 1,
    DB2_390 = 2,
    DB2_400 = 4,
    DB2_VM_VSE = 8,
    /// <summary>
    /// Not a flags enum: 24 is 16 + 8 and 40 is 32 + 8, so both carry DB2_VM_VSE's bit 8.
    /// </summary>
    DB2_VM = 24,
    DB2_VSE = 40,
    DB2_IDS = 16,
    // Names some callers use for a server type not yet known
    None = DB2_UNKNOWN,
    DB2_UNDEFINED = DB2_UNKNOWN,
  }

  internal enum DB2ServerFeatures
  {
    /// <summary>
    /// The 23 features are ordinals 0 to 22, not bits, so they cannot be OR-combined.
    /// </summary>
    NAMED_PARAMETER_MARKER = 0,
    VARIABLE_LEN_TIMESTAMP = 1,
    BIGSERIAL_AND_BIGINT = 2,
    EXTENDED_INDICATORS = 3,
    UPDATE_DEFAULT = 4,
    TIMESTAMP_WITH_TIMEZONE = 5,
    DATALINKS = 6,
    FETCHFIRSTNROWS = 7,
    RESULTSET_AS_RETURNVALUE = 8,
    MODULE = 9,
    MIGRATION = 10,
    DECFLOAT = 11,
    XML = 12,
    XMLXSROBJECTID = 13,
    BOOLEAN = 14,
    BINARY = 15,
    OLAP_ROW_NUMBER = 16,
    INTERSECT_EXCEPT = 17,
    CHAINING = 18,
    UNIFIED_DEBUGGER = 19,
    DEBUGGER_SESSION_MGR = 20,
    PROC_DEBUGMODE_DISABLE = 21,
    OPT_LOCK = 22,
  }
}
