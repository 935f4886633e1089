/*
 * Holds a row, a column and two 32-bit fields. With sequential layout that is 8+8+4+4 = 24 bytes
 * with no padding.
 */
using System.Data.Common;


namespace IBM.Data.DB2
{
  [System.Security.SecuritySafeCritical]
  internal struct CSM_LOBPOSN
  {
    internal ulong iRow;
    internal ulong iColumn;
    internal uint bfFlags;
    internal uint uiDDFMode;
  }
}
