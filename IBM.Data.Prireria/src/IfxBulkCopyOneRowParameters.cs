/*
 * Per-row bulk copy block; compared with the first-row block it drops the statement text and
 * timeout fields.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace IBM.Data.Prireria
{
  [SecuritySafeCritical]
  internal struct IfxBulkCopyOneRowParameters
  {
    internal int iSize;
    internal int iNumParams;
    internal System.IntPtr hStmt;
    internal unsafe IfxParamInfo* prgParamInfo;
  }
}
