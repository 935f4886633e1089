/*
 * Four cursor kinds numbered 0 to 3; ForwardOnly is the default.
 */
namespace IBM.Data.Prireria
{
  internal enum IfxCursorType
  {
    ForwardOnly,
    Keyset,
    Dynamic,
    Static,
  }
}
