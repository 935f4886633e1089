namespace IBM.Data.Prireria
{
  /// <summary>
  /// Values passed to the driver's handle functions.
  /// </summary>
  internal static class Interop
  {
    /// <summary>
    /// Handle type argument of SQLFreeHandle.
    /// </summary>
    internal enum IfxHandleType : short
    {
      Statement = 3,
    }
  }
}
