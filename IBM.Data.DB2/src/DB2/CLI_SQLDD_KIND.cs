/*
 * Defines bit flags: NONE is zero and the others are distinct bits that combine by OR, e.g.
 * OUTPUT|PARAMINFO = 5.
 */
using System;
using System.Data.Common;
using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
  [Flags]
  internal enum CLI_SQLDD_KIND
  {
    NONE = 0,
    OUTPUT = 1,
    COLINFO = 2,
    PARAMINFO = 4,
  }
}
