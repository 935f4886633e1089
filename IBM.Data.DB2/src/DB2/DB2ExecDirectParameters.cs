/*
 * Declares command-property, prepare-property and statement-type codes, plus unsafe parameter
 * blocks for direct execution, result-set execution and a delete. Each block is a sequential
 * struct of numeric fields followed by handles. The first two blocks also carry a UTF-16 text
 * pointer and a DB2ParamInfo pointer.
 */
using System;
using System.Data.Common;
using System.Transactions;
using System.EnterpriseServices;
using Microsoft.Win32.SafeHandles;

using System.Runtime.Versioning;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Each member is a distinct bit in the low 16 bits, e.g. DisableCursorHold|BlockForNRows = 128 +
  /// 4096 = 4224.
  /// </summary>
  [Flags]
  internal enum DB2CmdProperty
  {
    ExecNonQuery = 1,
    ExecReader = 2,
    Prepared = 4,
    AbortOnOptValueChg = 8,
    ExecResultSet = 16,
    ExecPageReader = 32,
    ExecRow = 64,
    DisableCursorHold = 128,
    StatementConcentrator_OFF = 256,
    StatementConcentrator_LITERALS = 512,
    RetrieveXmlInBinaryFormat = 1024,
    EnableExtendedIndicators = 2048,
    BlockForNRows = 4096,
    EnableAtomicArrayInput = 8192,
    CommitOnEOF = 16384,
    RequestOptLockColumns = 32768,
  }

  /// <summary>
  /// Delete/DeleteSearched and Update/UpdateSearched are aliases with equal values, so converting 8
  /// or 19 back to a name may yield either one.
  /// </summary>
  internal enum DB2StmtType
  {
    Undefined = 0,
    Delete = 8,
    DeleteSearched = 8,
    Insert = 15,
    Select = 18,
    Update = 19,
    UpdateSearched = 19,
    UpdatePositioned = 20,
    Call = 24,
  }

  [Flags]
  internal enum DB2PrepareProperty
  {
    /// <summary>
    /// These bits lie in positions 27 to 30, clear of DB2CmdProperty's low bits.
    /// EnableExtendedIndicators and RequestOptLockColumns have different values here than in
    /// DB2CmdProperty, so a cast between the two enums changes meaning.
    /// </summary>
    DescribeInputExtended = 268435456,
    DescribeInputRegular = 536870912,
    EnableExtendedIndicators = 1073741824,
    RequestOptLockColumns = 134217728,
  }

  [Flags]
  internal enum DB2ResultSetCmdProperty
  {
    StatementConcentrator_OFF = 1,
    StatementConcentrator_LITERALS = 2,
  }

  [System.Security.SecuritySafeCritical]
  unsafe internal struct DB2ExecDirectParameters
  {
    /// <summary>
    /// Sixteen ints fill 64 bytes, so with sequential layout hStmt starts at offset 64 with no
    /// padding on 32- or 64-bit.
    /// </summary>
    internal int iSize;
    internal int iNumParams;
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
    internal IntPtr hStmt;
    internal char* pszStatementText;
    internal DB2ParamInfo* pParamInfo;
  }

  [System.Security.SecuritySafeCritical]
  unsafe internal struct DB2ExecResultSetParameters
  {
    internal int iSize;
    /// <summary>
    /// sStmtType is a short, so natural alignment leaves two padding bytes after it and puts
    /// iCommandTimeout at offset 8.
    /// </summary>
    internal short sStmtType;
    internal int iCommandTimeout;
    internal int iNumParams;
    internal int iRowsAffected;
    internal int bfCommandBehavior;
    internal IntPtr hStmt;
    internal IntPtr hRow;
    internal char* pszSqlStrIn;
    internal DB2ParamInfo* rgParamInfo;
  }

  [System.Security.SecuritySafeCritical]
  internal struct DB2DeleteWcoParameters
  {
    internal int iSize;
    internal byte fRebuildStmt;
    internal int iCommandTimeout;
    internal IntPtr hStmt;
    internal IntPtr hRow;
  }
}
