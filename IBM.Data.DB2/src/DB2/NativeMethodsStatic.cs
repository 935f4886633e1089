namespace IBM.Data.DB2
{
  /// <summary>
  /// Length argument of the native calls for a NUL-terminated string.
  /// </summary>
  internal static class NativeMethodsStatic
  {
    internal const int SQL_NTS = DB232.SQL_NTS;
  }
}
