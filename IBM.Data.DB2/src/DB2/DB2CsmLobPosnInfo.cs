/*
 * Records, in a caller-supplied native array of CSM_LOBPOSN entries, which result columns hold XML
 * values and whether each is present, empty or null. Each Add method fills the entry at index
 * m_iUsed with row 1, a one-based column number and flag bits, then advances the index; Reset
 * rewinds both counters so the array can be refilled. NumLobs reports only non-null entries, which
 * can be fewer than the entries written. Tracing is skipped once the runtime has started shutting
 * down.
 */
using System;
using System.Data.Common;

namespace IBM.Data.DB2
{
    [System.Security.SecuritySafeCritical]
    unsafe internal sealed class DB2CsmLobPosnInfo
    {
        // Column Buffer (CCB) LOBPOSN bfFlags bitmap values 
        private const uint DB2UC_CCB_LOBPOSN_BUFFER_CSM = 0x00000001;
        private const uint DB2UC_CCB_LOBPOSN_PROCESSED = 0x00000002;
        private const uint DB2UC_CCB_LOBPOSN_ZERO_LENGTH = 0x00000004;

        /// <summary>
        /// Counts only entries added by AddXml and AddZeroLenXml.
        /// </summary>
        private uint m_uiNumNonNullLobs;  /* Tracks number of non-null lobs in buffer */
        /// <summary>
        /// Index of the next free entry, and so the number of entries written since the last Reset.
        /// </summary>
        private int m_iUsed;              /* Tracks number of lobs buffered */
        internal CSM_LOBPOSN* m_pCsmLobPosn = null;

        /// <summary>
        /// Stores the pointer as given; the array stays owned by the caller and none of its entries
        /// is cleared.
        /// </summary>
        internal DB2CsmLobPosnInfo(CSM_LOBPOSN* pCsmLobPosn)
        {
            // trace first and last calls
            bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong logarg = 0;

            if (bTrace)
            {
                DB2Trace.PDEntry(446825116u);
            }

            CsmLobPosnInfoPtr = pCsmLobPosn;

            if (bTrace)
            {
                DB2Trace.PDExit(446825116u, (int)0, logarg);
            }
        }

        internal CSM_LOBPOSN* CsmLobPosnInfoPtr
        {
            get
            {
                return m_pCsmLobPosn;
            }
            set
            {
                m_pCsmLobPosn = value;
            }
        }

        /// <summary>
        /// Rewinds the counters without touching the array, so old entries are overwritten by later
        /// Add calls.
        /// </summary>
        internal void Reset()
        {
            m_iUsed = 0;
            m_uiNumNonNullLobs = 0;
        }

        /// <summary>
        /// Traces entry and exit around returning the non-null count.
        /// </summary>
        internal uint NumLobs
        {
            get
            {
                bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong logarg = 0;

                if (bTrace)
                {
                    DB2Trace.PDEntry1(446825120u, 3u, 0, m_uiNumNonNullLobs);
                }

                if (bTrace)
                {
                    DB2Trace.PDExit(446825120u, (int)0, logarg);
                }
                return m_uiNumNonNullLobs;
            }
        }

        internal void AddXml(Int32 column)
        {
            // trace first and last calls
            bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong logarg = 0;

            if (bTrace)
            {
                DB2Trace.PDEntry1(446825117u, 13u, 0, column);
            }

            // Row is always 1 and the column is made one-based, so column 0 becomes iColumn 1.
            m_pCsmLobPosn[m_iUsed].iRow = 1;
            m_pCsmLobPosn[m_iUsed].iColumn = (UInt32)(column + 1);
            m_pCsmLobPosn[m_iUsed].bfFlags = DB2UC_CCB_LOBPOSN_BUFFER_CSM;
            m_uiNumNonNullLobs++;
            m_iUsed++;

            if (bTrace)
            {
                DB2Trace.PDExit1(446825117u, (int)0, logarg, 13u, 0, m_iUsed);
            }
        }

        internal void AddZeroLenXml(Int32 column)
        {
            // trace first and last calls
            bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong logarg = 0;

            if (bTrace)
            {
                DB2Trace.PDEntry1(446825118u, 13u, 0, column);
            }

            m_pCsmLobPosn[m_iUsed].iRow = 1;
            m_pCsmLobPosn[m_iUsed].iColumn = (UInt32)(column + 1);
            // The flags combine to 0x5, marking a buffered value of zero length that still counts
            // as non-null.
            m_pCsmLobPosn[m_iUsed].bfFlags = (DB2UC_CCB_LOBPOSN_BUFFER_CSM | DB2UC_CCB_LOBPOSN_ZERO_LENGTH);
            m_uiNumNonNullLobs++;
            m_iUsed++;

            if (bTrace)
            {
                DB2Trace.PDExit1(446825118u, (int)0, logarg, 13u, 0, m_iUsed);
            }
        }

        internal void AddNullXml(Int32 column)
        {
            // trace first and last calls
            bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong logarg = 0;

            if (bTrace)
            {
                DB2Trace.PDEntry1(446825119u, 13u, 0, column);
            }

            m_pCsmLobPosn[m_iUsed].iRow = 1;
            m_pCsmLobPosn[m_iUsed].iColumn = (UInt32)(column + 1);
            // Flag 0 with no increment of m_uiNumNonNullLobs: after AddXml(2), AddNullXml(3) and
            // AddZeroLenXml(5), m_iUsed is 3 but NumLobs is 2.
            m_pCsmLobPosn[m_iUsed].bfFlags = 0;

            m_iUsed++;

            if (bTrace)
            {
                DB2Trace.PDExit1(446825119u, (int)0, logarg, 13u, 0, m_iUsed);
            }
        }
    }
}
