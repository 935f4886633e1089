/*
 * Names date and time units from years down to fractions of a second.
 */
namespace IBM.Data.DB2
{
  public enum DB2TimeUnit
  {
    Year = 0,
    Month = 2,
    Day = 4,
    Hour = 6,
    Minute = 8,
    Second = 10,
    /// <summary>
    /// From here the values step by one instead of by two.
    /// </summary>
    Fraction1 = 11,
    Fraction2 = 12,
    Fraction3 = 13,
    Fraction4 = 14,
    Fraction5 = 15,
    Fraction = 16,
  }
}
