/*
 * Parameter block for the first row of a bulk copy: timeout switch and saved timeout, statement
 * handle, insert statement text pointer, and parameter-info array with its count.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace IBM.Data.Prireria
{
  [SecuritySafeCritical]
  internal struct IfxBulkCopyFirstRowParameters
  {
    internal int iSize;
    internal int bDisableTimeout;
    internal int iOrgCommandTimeout;
    internal int iNumParams;
    internal System.IntPtr hStmt;
    internal unsafe System.Char* pInsertStmt;
    internal unsafe IfxParamInfo* prgParamInfo;
  }
}
