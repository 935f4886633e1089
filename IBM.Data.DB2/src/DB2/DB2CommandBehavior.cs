/*
 * Defines two flag sets whose members are distinct bits, so any mix fits in one int, e.g.
 * MORERESULTS|BATCHSTMT = 5.
 */
using System;

namespace IBM.Data.DB2
{
  [Flags]
  internal enum CLI_ALLOCSTMT_FLAGS
  {
    DB2TRACE = 1,
    NAMEDPARAM = 2,
    ENABLENAMEDPARAM = 4,
  }

  [Flags]
  internal enum CLI_EXECDIRECT_FLAGS
  {
    MORERESULTS = 1,
    UPDATABLE = 2,
    BATCHSTMT = 4,
  }
}
