/*
 * Carries a size, a parameter count, a statement handle and a DB2ParamInfo pointer. These share
 * names with the first-row struct but sit at different offsets, so neither struct can be
 * reinterpreted as the other.
 */
using System;
using System.Data.Odbc;

namespace IBM.Data.DB2
{
  [System.Security.SecuritySafeCritical]
  unsafe internal struct DB2BulkCopyOneRowParameters
  {
    internal int iSize;
    internal int iNumParams;
    internal IntPtr hStmt;
    internal DB2ParamInfo* prgParamInfo;
  }
}
