namespace IBM.Data.Prireria
{
  /// <summary>
  /// Characters written into rewritten command text: ':' starts a named host-variable marker,
  /// '?' is a positional marker.
  /// </summary>
  internal static class IfxLiterals
  {
    internal const char ColonChar = ':';
    internal const char QMarkChar = '?';
  }
}
