/*
 * Defines cursor-movement codes, two result flags and a high-precision handling choice. It also
 * defines an unsafe block of a statement handle and pointers to buffers and conversion state.
 * CS_FitHighPrecisionType starts at UnInitialized = 0, the default value.
 */
using System;
using System.Data.Common;
using System.Transactions;

namespace IBM.Data.DB2
{
  internal enum FetchDirection
  {
    First = 0,
    Last = 1,
    Next = 2,
    Previous = 3,
    Relative = 4,
    Absolute = 5,
  }

  /// <summary>
  /// Uses different numbers from FetchDirection for the same names, e.g. Last is 1 there and 3
  /// here, so a value cast between the two enums changes meaning.
  /// </summary>
  internal enum FetchType
  {
    First = 2,
    Last = 3,
    Absolute = 5,
    Relative = 6,
  }

  internal enum CLIFetchInfoFlags
  {
    BeforeFirst = 1,
    AfterLast = 2,
  }

  internal enum CS_FitHighPrecisionType
  {
    UnInitialized = 0,
    ReturnException = 1,
    WithTruncate = 2,
    AsString = 3,
  }

  [System.Security.SecuritySafeCritical]
  unsafe internal struct DB2GetWorkingDataSetParameters
  {
    internal int iSize;
    internal IntPtr hStmt;
    internal IntPtr pStmtInfoOut;
    internal IntPtr pOutputDD;
    internal IntPtr pszCursorName;
    internal CLI_GETDATAINFO* pGetDataInfo;
    internal CLIENT_LOCATOR_INFO* pLocatorInfo;
    internal CLI_COLUMNMASK* pGetDataColMask;
    internal db2UCDataInfoList* pDataInfoList;
    internal Sqlocvcbx* pConvCB;
    internal byte* pScratchBuffer;
    internal byte* pBigScratchBuffer;
  }
}
