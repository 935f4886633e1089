/*
 * Parameter block for running statement text directly: statement handle, a char pointer to the
 * text, parameter-info array and count, behavior, cursor type and property settings, timeout, row
 * limits, chaining and array-bind values. Behavior, cursor and property settings are plain int
 * fields, not enum types, so callers cast enum values into them. The pointers only reference
 * memory; the struct owns none of it.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace IBM.Data.Prireria
{
  [SecuritySafeCritical]
  internal struct IfxExecDirectParameters
  {
    internal int iSize;
    internal System.IntPtr hStmt;
    internal unsafe System.Char* pszStatementText;
    internal int iNumParams;
    internal unsafe IfxParamInfo* pParamInfo;
    internal int bfCommandBehavior;
    internal int cursorType;
    internal int bfCmdProperties;
    internal int commandTimeoutValue;
    internal int iMaxRows;
    internal int iRowsAffected;
    internal int bfFlags;
    internal int iChainingOn;
    internal int iDataAtExecParams;
    internal int iNumCursorOutputParams;
    internal int iBlockForNRows;
    internal int iArrayBindCount;
    internal int iCommitOnEOF;
    internal int iRetValForSP;
  }
}
