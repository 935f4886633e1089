/*
 * Declares read-only getters for names, identifiers, platform, code-page data through the db_cdpg
 * union, a process id and a bool array, all supplied by implementers.
 */
#pragma warning disable 1591, 1570

namespace IBM.Data.Prireria
{
  public interface sqludf_dbinfo
  {
    string dbname { get; }
    string authid { get; }
    string tbschema { get; }
    string tbname { get; }
    string colname { get; }
    string ver_rel { get; }
    string appl_id { get; }
    Ifx_UDF_PLATFORM platform { get; }
    db_cdpg codepg { get; }
    int procid { get; }
    bool[] tfcolumn { get; }
  }
} //end of namespace IBM.Data.Prireria
