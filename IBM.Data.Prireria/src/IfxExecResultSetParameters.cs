/*
 * Parameter block for executing into a result set: statement type as a short, timeout, parameter
 * count and array, statement and row handles, and the SQL text pointer.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace IBM.Data.Prireria
{
  [SecuritySafeCritical]
  internal struct IfxExecResultSetParameters
  {
    internal int iSize;
    internal short sStmtType;
    internal int iCommandTimeout;
    internal int iNumParams;
    internal int iRowsAffected;
    internal int bfCommandBehavior;
    internal System.IntPtr hStmt;
    internal System.IntPtr hRow;
    internal unsafe System.Char* pszSqlStrIn;
    internal unsafe IfxParamInfo* rgParamInfo;
  }
}
