/*
 * Combinable bit flags for direct execution: more results, updatable and batch statement, at 1, 2
 * and 4.
 */
using System;

namespace IBM.Data.Prireria
{
  [Flags]
  internal enum CLI_EXECDIRECT_FLAGS
  {
    MORERESULTS = 1,
    UPDATABLE = 2,
    BATCHSTMT = 4,
  }
}
