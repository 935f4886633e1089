namespace IBM.Data.DB2
{
  /// <summary>
  /// Indicator value of a NULL parameter.
  /// </summary>
  internal static class SQLDBConst
  {
    internal const int SQL_NULL_DATA = DB232.SQL_NULL_DATA;
  }
}
