/*
 * Bit flags for statement allocation; each member is its own power of two, so they combine with
 * OR.
 */
using System;

namespace IBM.Data.Prireria
{
  [Flags]
  internal enum CLI_ALLOCSTMT_FLAGS
  {
    IfxTRACE = 1,
    NAMEDPARAM = 2,
    ENABLENAMEDPARAM = 4,
  }
}
