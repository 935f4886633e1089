/*
 * Decimal storage forms numbered from one: packed and two zoned variants.
 */
namespace IBM.Data.Prireria
{
  internal enum DecimalType
  {
    Packed = 1,
    Zoned = 2,
    Zoned2 = 3,
  }
}
