/*
 * Choices for a value too precise to fit: throw, truncate or return as a string; UnInitialized is
 * zero, the default.
 */
namespace IBM.Data.Prireria
{
  internal enum CS_FitHighPrecisionType
  {
    UnInitialized,
    ReturnException,
    WithTruncate,
    AsString,
  }
}
