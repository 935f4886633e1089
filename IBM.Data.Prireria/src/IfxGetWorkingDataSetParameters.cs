/*
 * Groups the handles and typed pointers needed to read a working data set: statement handle,
 * output descriptors, cursor name, data-read state, locator list, column mask, further typed
 * blocks and two scratch buffers. Nothing here allocates them, so the filler must keep each target
 * alive while the block is in use.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace IBM.Data.Prireria
{
  [SecuritySafeCritical]
  internal struct IfxGetWorkingDataSetParameters
  {
    internal int iSize;
    internal System.IntPtr hStmt;
    internal System.IntPtr pStmtInfoOut;
    internal System.IntPtr pOutputDD;
    internal System.IntPtr pszCursorName;
    internal unsafe CLI_GETDATAINFO* pGetDataInfo;
    internal unsafe CLIENT_LOCATOR_INFO* pLocatorInfo;
    internal unsafe CLI_COLUMNMASK* pGetDataColMask;
    internal unsafe db2UCDataInfoList* pDataInfoList;
    internal unsafe Sqlocvcbx* pConvCB;
    internal unsafe byte* pScratchBuffer;
    internal unsafe byte* pBigScratchBuffer;
  }
}
