/*
 * Six cursor move directions, numbered 0 to 5 in declared order.
 */
namespace IBM.Data.Prireria
{
  internal enum FetchDirection
  {
    First,
    Last,
    Next,
    Previous,
    Relative,
    Absolute,
  }
}
