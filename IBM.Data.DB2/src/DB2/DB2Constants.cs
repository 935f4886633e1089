namespace IBM.Data.DB2
{
  /// <summary>
  /// Length and indicator values TypeMap writes for parameters: a NUL-terminated string, a
  /// NULL value, and data sent at execution time.
  /// </summary>
  internal static class DB2Constants
  {
    internal const int SQL_NTS = DB232.SQL_NTS;
    internal const int SQL_NULL_DATA = DB232.SQL_NULL_DATA;
    internal const int SQL_DATA_AT_EXEC = DB232.SQL_DATA_AT_EXEC;
  }
}
