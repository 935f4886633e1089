/*
 * Prepare bits sit high, from 2^27 to 2^30, clear of the command property bits.
 */
using System;

namespace IBM.Data.Prireria
{
  [Flags]
  internal enum IfxPrepareProperty
  {
    DescribeInputExtended = 268435456,
    DescribeInputRegular = 536870912,
    EnableExtendedIndicators = 1073741824,
    RequestOptLockColumns = 134217728,
  }
}
