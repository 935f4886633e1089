using System.Security.Permissions;
using System;

namespace IBM.Data.DB2
{
    [System.Security.SecuritySafeCritical]
    internal sealed class DB2DataInfoList {
        /// <summary>
        /// The statement handle is kept but never released by this class.
        /// </summary>
        IntPtr m_hStmt = IntPtr.Zero;
        unsafe db2UCDataInfoList* m_pDataInfoList = null;
        uint m_uiRowSetEXTDTAs;

        internal unsafe DB2DataInfoList(IntPtr hStmt, db2UCDataInfoList* pDataInfoList) {
            bool processProbing = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong PDEntryRetCode = 0;

            if (processProbing)
            {
                DB2Trace.PDEntry(446825544/*DB2TraceFunctionName.DB2DataInfoList_ctor_IntPtr_db2UCDataInfoList*/);
            }

            m_hStmt = hStmt;
            DataInfoListPtr = pDataInfoList;

            if (processProbing)
            {
                DB2Trace.PDExit(446825544/*DB2TraceFunctionName.DB2DataInfoList_ctor_IntPtr_db2UCDataInfoList*/, 0, PDEntryRetCode);
            }

        }

        /// <summary>
        /// Write-only: the pointer is stored here but is never read in this class.
        /// </summary>
        internal unsafe db2UCDataInfoList* DataInfoListPtr
        {
            set { m_pDataInfoList = value; }
        }

        /// <summary>
        /// Nothing in this class assigns this counter, so it keeps its default of zero.
        /// </summary>
        internal uint RowSetEXTDTACount {
            get { return m_uiRowSetEXTDTAs; }
        }
    }
}
