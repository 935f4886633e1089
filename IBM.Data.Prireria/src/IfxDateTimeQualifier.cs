using System;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// Checks the start and end units of an IfxDateTime qualifier (for example YEAR TO DAY) and
  /// maps each unit to its field slot: Year 0, Month 1, Day 2, Hour 3, Minute 4, Second 5, and
  /// 6 for every fraction unit. The odd values between Year and Second name no unit.
  /// </summary>
  internal static class IfxDateTimeQualifier
  {
    /// <summary>
    /// Indexed by the IfxTimeUnit value; -1 for values that are not a unit.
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

    private static short Offset(IfxTimeUnit unit)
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
    internal static void Validate(IfxTimeUnit min, IfxTimeUnit max, IfxTimeUnit start, IfxTimeUnit end)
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
    internal static IfxTimeUnit ValidateEndTUDetermineStartTU(IfxTimeUnit min, IfxTimeUnit max, int numUnits, IfxTimeUnit end)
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
      IfxTimeUnit start = (startOffset == 6) ? IfxTimeUnit.Fraction : (IfxTimeUnit)(startOffset * 2);
      Validate(min, max, start, end);
      return start;
    }
  }
}
