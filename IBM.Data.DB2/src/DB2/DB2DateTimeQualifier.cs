using System;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Checks the start and end units of a DB2DateTime qualifier (for example YEAR TO DAY) and
  /// maps each unit to its field slot: Year 0, Month 1, Day 2, Hour 3, Minute 4, Second 5, and
  /// 6 for every fraction unit. The odd values between Year and Second name no unit.
  /// </summary>
  internal static class DB2DateTimeQualifier
  {
    /// <summary>
    /// The fraction units as short values, for switching on a (short)DB2TimeUnit. FRACTION is the
    /// first fraction digit and FRACTIONn the (n+1)th, as DB2DateTime.CalculateTicks scales them
    /// (10^6 ticks a unit for one digit down to 10^2 for five); FRACTION5 is the bare Fraction
    /// unit, which it scales as three digits (milliseconds), as IfxDateTime does.
    /// </summary>
    internal const short FRACTION = (short)DB2TimeUnit.Fraction1;
    internal const short FRACTION1 = (short)DB2TimeUnit.Fraction2;
    internal const short FRACTION2 = (short)DB2TimeUnit.Fraction3;
    internal const short FRACTION3 = (short)DB2TimeUnit.Fraction4;
    internal const short FRACTION4 = (short)DB2TimeUnit.Fraction5;
    internal const short FRACTION5 = (short)DB2TimeUnit.Fraction;

    /// <summary>
    /// Indexed by the DB2TimeUnit value; -1 for values that are not a unit.
    /// </summary>
    internal static readonly short[] TimeUnitToOffset = new short[]
    {
      0, -1,    // Year
      1, -1,    // Month
      2, -1,    // Day
      3, -1,    // Hour
      4, -1,    // Minute
      5,        // Second
      6, 6, 6, 6, 6, // Fraction1 .. Fraction5
      6         // Fraction
    };

    private static short Offset(DB2TimeUnit unit)
    {
      int index = (int)unit;
      if (index < 0 || index >= TimeUnitToOffset.Length)
      {
        return -1;
      }
      return TimeUnitToOffset[index];
    }

    /// <summary>
    /// The end unit must be a unit between min and max. The start unit may be any unit from
    /// min on (a plain Fraction start is allowed with a FractionN end) and must not come after
    /// the end unit's slot.
    /// </summary>
    internal static void Validate(DB2TimeUnit min, DB2TimeUnit max, DB2TimeUnit start, DB2TimeUnit end)
    {
      short startOffset = Offset(start);
      short endOffset = Offset(end);

      if (endOffset < 0 || end < min || end > max)
      {
        throw new ArgumentOutOfRangeException("end");
      }
      if (startOffset < 0 || startOffset < Offset(min) || startOffset > endOffset)
      {
        throw new ArgumentOutOfRangeException("start");
      }
    }

    /// <summary>
    /// Checks the end unit and returns the start unit that gives numUnits fields ending at it,
    /// for example 2 fields ending at Minute give Hour.
    /// </summary>
    internal static DB2TimeUnit ValidateEndTUDetermineStartTU(DB2TimeUnit min, DB2TimeUnit max, int numUnits, DB2TimeUnit end)
    {
      short endOffset = Offset(end);
      if (endOffset < 0 || end < min || end > max)
      {
        throw new ArgumentOutOfRangeException("end");
      }

      int startOffset = endOffset - (numUnits - 1);
      if (numUnits < 1 || startOffset < Offset(min))
      {
        throw new ArgumentOutOfRangeException("numUnits");
      }

      // Slots 0 to 5 are the even unit values 0 to 10; slot 6 starts at Fraction.
      DB2TimeUnit start = (startOffset == 6) ? DB2TimeUnit.Fraction : (DB2TimeUnit)(startOffset * 2);
      Validate(min, max, start, end);
      return start;
    }
  }
}
