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

        // Nodes handed to the native list: one per LOB or XML column of the current row, kept in
        // one block from the environment pool, reused row after row and freed with this object.
        unsafe db2UCDataInfo* m_pNodes = null;
        int m_iNodeCapacity = 0;

        ~DB2DataInfoList() {
            FreeNodes();
        }

        [System.Security.SecuritySafeCritical]
        private unsafe void FreeNodes() {
            if (null != m_pNodes) {
                if (DB2ConnPool._hEnvMemPool != IntPtr.Zero) {
                    UnsafeNativeMethods.DB232.nmpFreeMem((IntPtr)m_pNodes);
                }
                m_pNodes = null;
                m_iNodeCapacity = 0;
            }
        }

        /// <summary>
        /// Takes the next node for column iCol of the current row. flag is the DRDA LOB flag of
        /// the value: 1 data follows inline, 2 data comes as EXTDTA after the row set (counted for
        /// SQLFetchLobsADONET), 3 an 8-byte progressive reference follows, which the caller copies
        /// to pQDataBuf. pQDataBuf points at the node's reference slot.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal unsafe void Add(int iCol, byte flag, int iDataLength, out byte* pQDataBuf) {
            bool processProbing = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong PDEntryRetCode = 0;

            if (processProbing)
            {
                DB2Trace.PDEntry3(DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataInfoList_Add, 13u, 0, iCol, 13u, 0, (int)flag, 13u, 0, iDataLength);
            }

            db2UCDataInfo* pNode = NextNode(iCol);
            pNode->sourceInfo.iSourceLength = iDataLength;
            pNode->sourceInfo.uiMode = flag;
            if (0 == iDataLength) {
                pNode->sourceInfo.bfFlags |= (uint)db2UCDataSourceInfoFlags.DB2_UC_DATASOURCEINFO_FLAG_ZERO_LENGTH;
            }

            if (2 == flag && 0 != iDataLength) {
                // value sent as EXTDTA after the row set: chain it for SQLFetchLobsADONET
                if (null == m_pDataInfoList->pLastExtDta) {
                    m_pDataInfoList->pFirstExtDta = pNode;
                } else {
                    m_pDataInfoList->pLastExtDta->pNextExtDta = pNode;
                }
                m_pDataInfoList->pLastExtDta = pNode;
                m_uiRowSetEXTDTAs++;
            } else if (3 == flag) {
                // progressive reference: the value stays on the server until it is read
                if (null == m_pDataInfoList->pLastBoundPrgRef) {
                    m_pDataInfoList->pFirstBoundPrgRef = pNode;
                } else {
                    m_pDataInfoList->pLastBoundPrgRef->pNextBoundPrgRef = pNode;
                }
                m_pDataInfoList->pLastBoundPrgRef = pNode;
            }

            pQDataBuf = (byte*)&pNode->sourceInfo.prgRef;

            if (processProbing)
            {
                DB2Trace.PDExit(DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataInfoList_Add, 0, PDEntryRetCode);
            }
        }

        /// <summary>
        /// Records a NULL LOB or XML value for column iCol of the current row; nothing is fetched
        /// for it.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal unsafe void AddNullValue(int iCol) {
            bool processProbing = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong PDEntryRetCode = 0;

            if (processProbing)
            {
                DB2Trace.PDEntry1(DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataInfoList_AddNullValue, 13u, 0, iCol);
            }

            db2UCDataInfo* pNode = NextNode(iCol);
            pNode->sourceInfo.bfFlags |= (uint)db2UCDataSourceInfoFlags.DB2_UC_DATASOURCEINFO_FLAG_NULL_VALUE;

            if (processProbing)
            {
                DB2Trace.PDExit(DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataInfoList_AddNullValue, 0, PDEntryRetCode);
            }
        }

        /// <summary>
        /// Empties the list before the next row. If the last row had values fetched as EXTDTA,
        /// the driver is told to drop what it kept for them.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal unsafe void Reset() {
            if (0 != m_uiRowSetEXTDTAs) {
                DB232.RETCODE rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLClearDataInfoListADONET(m_hStmt);
                if (DB232.RETCODE.SUCCESS != rc) {
                    ADP.TraceException(new Exception("SQLClearDataInfoListADONET failed with retcode " + rc));
                }
                m_uiRowSetEXTDTAs = 0;
            }

            if (null != m_pDataInfoList) {
                m_pDataInfoList->pFirstExtDta = null;
                m_pDataInfoList->pLastExtDta = null;
                m_pDataInfoList->pFirstBoundPrgRef = null;
                m_pDataInfoList->pLastBoundPrgRef = null;
                m_pDataInfoList->iAllocated = m_iNodeCapacity;
                m_pDataInfoList->iUsed = 0;
                m_pDataInfoList->iCurrent = 0;
            }
        }

        // Returns a zeroed node for column iCol, growing the block if needed. Growing moves the
        // nodes, so the chains are rebuilt on the new block.
        [System.Security.SecuritySafeCritical]
        private unsafe db2UCDataInfo* NextNode(int iCol) {
            if (null == m_pDataInfoList) {
                throw ADP.TraceException(new InvalidOperationException("DB2DataInfoList: no native data info list"));
            }

            int iUsed = m_pDataInfoList->iUsed;
            if (iUsed >= m_iNodeCapacity) {
                int iNewCapacity = (0 == m_iNodeCapacity) ? 8 : m_iNodeCapacity * 2;
                IntPtr pNew = IntPtr.Zero;
                if (0 != UnsafeNativeMethods.DB232.nmpAllocMem(DB2ConnPool._hEnvMemPool, iNewCapacity * sizeof(db2UCDataInfo), ref pNew)) {
                    throw ADP.TraceException(new OutOfMemoryException());
                }
                SafeNativeMethods.ZeroMemory(pNew, iNewCapacity * sizeof(db2UCDataInfo));

                db2UCDataInfo* pNewNodes = (db2UCDataInfo*)pNew;
                if (null != m_pNodes) {
                    for (int i = 0; i < iUsed; i++) {
                        pNewNodes[i] = m_pNodes[i];
                    }
                    RelinkChains(pNewNodes, iUsed);
                    UnsafeNativeMethods.DB232.nmpFreeMem((IntPtr)m_pNodes);
                }
                m_pNodes = pNewNodes;
                m_iNodeCapacity = iNewCapacity;
                m_pDataInfoList->iAllocated = iNewCapacity;
            }

            db2UCDataInfo* pNode = m_pNodes + iUsed;
            SafeNativeMethods.ZeroMemory((IntPtr)pNode, sizeof(db2UCDataInfo));
            pNode->sourceInfo.iCol = iCol;
            pNode->sourceInfo.iRow = 0;
            m_pDataInfoList->iUsed = iUsed + 1;
            return pNode;
        }

        // Rebuilds both chains over a moved block, in node order.
        [System.Security.SecuritySafeCritical]
        private unsafe void RelinkChains(db2UCDataInfo* pNodes, int iCount) {
            db2UCDataInfo* pLastExt = null;
            db2UCDataInfo* pLastRef = null;
            m_pDataInfoList->pFirstExtDta = null;
            m_pDataInfoList->pFirstBoundPrgRef = null;
            for (int i = 0; i < iCount; i++) {
                db2UCDataInfo* pNode = pNodes + i;
                bool bNull = 0 != (pNode->sourceInfo.bfFlags & (uint)db2UCDataSourceInfoFlags.DB2_UC_DATASOURCEINFO_FLAG_NULL_VALUE);
                pNode->pNextExtDta = null;
                pNode->pNextBoundPrgRef = null;
                if (!bNull && 2 == pNode->sourceInfo.uiMode && 0 != pNode->sourceInfo.iSourceLength) {
                    if (null == pLastExt) {
                        m_pDataInfoList->pFirstExtDta = pNode;
                    } else {
                        pLastExt->pNextExtDta = pNode;
                    }
                    pLastExt = pNode;
                } else if (!bNull && 3 == pNode->sourceInfo.uiMode) {
                    if (null == pLastRef) {
                        m_pDataInfoList->pFirstBoundPrgRef = pNode;
                    } else {
                        pLastRef->pNextBoundPrgRef = pNode;
                    }
                    pLastRef = pNode;
                }
            }
            m_pDataInfoList->pLastExtDta = pLastExt;
            m_pDataInfoList->pLastBoundPrgRef = pLastRef;
        }
    }
}
