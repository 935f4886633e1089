/*
 * Public rounding modes numbered 0 to 4; HalfEven is the default.
 */
namespace IBM.Data.Prireria
{
  public enum IfxRoundingMode
  {
    HalfEven,
    HalfUp,
    Down,
    Ceiling,
    Floor,
  }
}
