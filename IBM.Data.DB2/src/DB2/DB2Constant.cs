namespace IBM.Data.DB2
{
  /// <summary>
  /// The driver's boolean true, as it reports flags in the initialization parameters.
  /// </summary>
  internal static class DB2Constant
  {
    internal const int SQL_TRUE = 1;
  }
}
