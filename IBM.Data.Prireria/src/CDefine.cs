namespace IBM.Data.Prireria
{
  /// <summary>
  /// Driver constants used when filling parameter buffers.
  /// </summary>
  internal static class CDefine
  {
    /// <summary>
    /// Indicator value of a NULL parameter.
    /// </summary>
    internal const int SQL_NULL_DATA = Ifx32.SQL_NULL_DATA;
  }
}
