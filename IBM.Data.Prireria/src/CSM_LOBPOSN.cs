/*
 * Places a LOB read by row and column, with unsigned flag and mode words alongside.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace IBM.Data.Prireria
{
  [SecuritySafeCritical]
  internal struct CSM_LOBPOSN
  {
    internal uint iRow;
    internal uint iColumn;
    internal uint bfFlags;
    internal uint uiDDFMode;
  }
}
