/*
 * Two plain structs group the inputs and bookkeeping for fetching result rows. One holds a
 * statement handle, a raw data buffer pointer, a fetch type and a row offset, and it embeds the
 * other, which keeps row handles, counts and flags.
 */
namespace IBM.Data.DB2
{
  using System;
  using System.Security;
  using System.Runtime.ConstrainedExecution;


  [SecuritySafeCritical]
  internal struct DB2FetchScrollParameters
  {
    internal int iSize;
    internal byte bSkipDeleted;
    internal short sFetchType;
    internal int iRowsToFetch;
    internal ulong iDataBufferSize;
    internal IntPtr hStmt;
    internal unsafe byte* pDataBuffer;
    internal IntPtr hRow;
    internal long lRowsOffset;
    internal CLI_FetchInfo fetchInfo;

    /// <summary>
    /// Returns 1 for Absolute, and for Relative with an offset of zero or more. It returns 0 for
    /// First, Last, unlisted types and a negative Relative offset, so Relative with offset -3 gives
    /// 0.
    /// </summary>
    internal int IsEOF
    {
      get
      {
        switch ((FetchType)sFetchType)
        {
          case FetchType.First:
          case FetchType.Last: return 0;
          case FetchType.Relative:
            {
              if (lRowsOffset >= 0)
                return 1;
              return 0;
            }
          case FetchType.Absolute: return 1;
          default: return 0;
        }
      }

    }
  }

  [SecuritySafeCritical]
  internal struct CLI_FetchInfo
  {
    internal IntPtr rgRowHandles;
    internal byte fIsScrollable;
    internal byte fLastCSMPositionRemembered;
    internal int uiRowsFetched;
    internal int bfFlags;
    internal long iRowsLastRequested;
    internal int eLastFetchedBy;
    internal int uiRowsFetchByGetRowsAt;
    internal int uiRowsObtained;
    internal int bfRowStatus;

    /// <summary>
    /// Assigns every field; bfFlags becomes 1 whatever the input.
    /// </summary>
    internal void Initialize(bool scrollable)
    {
      rgRowHandles = IntPtr.Zero;
      fLastCSMPositionRemembered = 0;
      uiRowsFetched = 0;
      iRowsLastRequested = 0;
      eLastFetchedBy = 0;
      uiRowsFetchByGetRowsAt = 0;
      uiRowsObtained = 0;
      bfRowStatus = 0;
      fIsScrollable = (byte)(scrollable ? 1 : 0);
      bfFlags = 1;
    }
  }


}
