/*
 * Groups counts, a timeout pair, a statement handle and raw pointers into one unsafe struct.
 * pInsertStmt points at UTF-16 chars. Memory behind any pointer is not tracked by the garbage
 * collector, so it must stay fixed for as long as the struct is used.
 */
using System;
using System.Data.Common;

namespace IBM.Data.DB2
{
  [System.Security.SecuritySafeCritical]
  unsafe internal struct DB2BulkCopyFirstRowParameters
  {
    internal int iSize;
    internal int bDisableTimeout;
    internal int iOrgCommandTimeout;
    internal int iNumParams;
    internal IntPtr hStmt;
    internal char* pInsertStmt;
    internal DB2ParamInfo* prgParamInfo;
  }
}
