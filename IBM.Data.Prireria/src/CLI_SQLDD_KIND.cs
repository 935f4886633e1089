/*
 * Combinable descriptor request kinds; NONE is zero, meaning no flag is set.
 */
using System;

namespace IBM.Data.Prireria
{
  [Flags]
  internal enum CLI_SQLDD_KIND : int
  {
    NONE = 0,
    OUTPUT = 1,
    COLINFO = 2,
    PARAMINFO = 4,
  }
}
