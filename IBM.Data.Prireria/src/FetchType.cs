/*
 * Fetch orientations with fixed, non-consecutive numbers; 0, 1 and 4 have no member.
 */
namespace IBM.Data.Prireria
{
  internal enum FetchType
  {
    First = 2,
    Last = 3,
    Absolute = 5,
    Relative = 6,
  }
}
