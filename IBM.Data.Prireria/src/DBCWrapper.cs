/*
 * Holds one connection's native handle together with a natively allocated, doubly linked list of
 * statement nodes, guarded by a shared lock block. The constructor captures the memory pool, and
 * InitDBCWrapper must run before InsertStmtListLink or CloseAndRelease, because both read the two
 * blocks it allocates. Callers link statements in through InsertStmtListLink. CloseAndRelease
 * locks the list, marks it closing, frees every statement handle and hands the connection back to
 * its pool. The finalizer rolls back an unfinished transaction, closes, and frees the native
 * blocks, freeing the lock block only when its reference count reaches zero.
 */
using System;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Diagnostics;                   // Conditional
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security;

namespace IBM.Data.Prireria 
{
        /// <summary>
        ///  This Structure is used to store the connection level
        ///  information for a given connection. and Dynaset stuff.
        /// </summary>
        internal sealed class DBCWrapper 
        {
            // for connection pooling
            internal bool                       _isOpen;
            /// <summary>
            /// When set, the finalizer rolls back on _dbc before closing; RollbackDeadTransaction
            /// clears it.
            /// </summary>
            internal bool                       _isInTransaction;
            // 
            internal IntPtr                     _dbc = IntPtr.Zero;
            /// <summary>
            /// Held as object and cast to IfxConnPool.IfxConnWrapper by the properties below; null
            /// makes them return defaults.
            /// </summary>
            internal object                     _pConn = null;
            internal IfxConnPool                _pConnPool = null;
            /// <summary>
            /// When true, the finalizer returns at once and releases nothing.
            /// </summary>
            internal bool                       _bThreadAborted = false;
            /// <summary>
            /// A 24-byte native list header whose first pointer is the head node. Each node stores
            /// next at offset 0, previous at offset 8 and a statement handle at offset 16.
            /// </summary>
            internal IntPtr                     _pStmtList = IntPtr.Zero;
            /// <summary>
            /// A 24-byte native block: a reference count at offset 0, a spin-lock flag at offset 8,
            /// and a closing flag at offset 16 that blocks new insertions.
            /// </summary>
            internal IntPtr                     _pListLock = IntPtr.Zero;
            /// <summary>
            /// The memory pool that InitDBCWrapper allocates both blocks from.
            /// </summary>
            internal IntPtr _pool = IntPtr.Zero;
            /// <summary>
            /// Makes InitDBCWrapper idempotent; stays false if either allocation throws.
            /// </summary>
            internal bool _bDBCWrapperInited = false;

            internal
            DBCWrapper()
            {
                #region Entry Trace
                // Evaluated once so that entry and exit tracing match, and skipped while the
                // runtime is shutting down.
                bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (bTrace)
                {
                    IfxTrace.PDEntry(446824567u);
                }
                #endregion Entry Trace

                // move the pointer to the memory pool into the DBCWrapper struct.
                _pool = IfxConnPool._hEnvMemPool;

                #region Exit Trace
                if (bTrace)
                {
                    IfxTrace.PDExit(446824567u, 0, 0);
                }
                #endregion Exit Trace
            }

            [SecuritySafeCritical]
            internal void 
            InitDBCWrapper()
            {
                #region Entry Trace
                bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (bTrace)
                {
                    IfxTrace.PDEntry(446825762u);
                    IfxTrace.PDData1(446825762u, 10u, 34u, 0, this._bDBCWrapperInited);
                }
                #endregion Entry Trace

                // initialize dbc wrapper.

                //pStmtList is used to keep track of the statement list of 
                // which a dbc is allocated.
                if (this._bDBCWrapperInited == false)
                {

                    // The list header and lock block come from the pool captured in the
                    // constructor, not from the managed heap.
                    int rc = UnsafeNativeMethods.Ifx32.nmpAllocMem(_pool, 24, ref _pStmtList);
                    if (rc != 0)
                    {
                        throw ADP.TraceException(new OutOfMemoryException());
                    }
                    SafeNativeMethods.ZeroMemory(_pStmtList, 24);
                    rc = UnsafeNativeMethods.Ifx32.nmpAllocMem(_pool, 24, ref _pListLock);
                    if (rc != 0)
                    {
                        throw ADP.TraceException(new OutOfMemoryException());
                    }
                    SafeNativeMethods.ZeroMemory(_pListLock, 24);
                    // Sets the reference count to 1 for this wrapper's own share. Each
                    // InsertStmtListLink adds one for the caller it hands the lock to.
                    SafeNativeMethods.InterlockedIncrement(ADP.IntPtrOffset(_pListLock, 0));

                    this._bDBCWrapperInited = true;
                }

                #region Exit Trace
                if (bTrace)
                {
                    IfxTrace.PDExit(446825762u, 0, 0);
                }
                #endregion Exit Trace
            }

            /// <summary>
            /// rollback if ambient transaction has expired ...
            /// </summary>
            [SecuritySafeCritical]
            ~ DBCWrapper()
            {
                #region Entry Trace
                bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (bTrace)
                {
                    IfxTrace.PDEntry1(446824568u, 1u, 0, this._dbc);
                }
                #endregion Entry Trace

                // Bit flags recording which release steps ran (0x2 list header, 0x4 lock block,
                // 0x10 pool), reported in the exit trace.
                ulong cBits = 0;

                if (true == this._bThreadAborted)
                {
                    cBits |= 0x1;
                    return;
                }
                try
                {
                    // The rollback has to come before CloseAndRelease, which zeroes _dbc and
                    // returns the connection to its pool.
                    if (true == this._isInTransaction)
                    {
                        RollbackDeadTransaction();
                    }

                    // Passes no error and no flush, so the pool treats this as an ordinary close.
                    CloseAndRelease(false, false);

                    if (IntPtr.Zero != _pStmtList)
                    {
                        // Memory is freed only while the shared pool still exists. The pointer is
                        // cleared either way so no later path frees it twice.
                        if (IfxConnPool._hEnvMemPool != IntPtr.Zero)
                        {
                            try
                            {
                                cBits |= 0x2;
                                UnsafeNativeMethods.Ifx32.nmpFreeMem(_pStmtList);
                            }
                            catch (Exception ex)
                            {
                                string strMethod = "nmpFreeMem trapped freeing pStmtList in ~DBCWrapper()";
                                if (Environment.HasShutdownStarted == false)
                                    IfxConnPool.HandleUnknownErrors(strMethod, ex, true);
                            }
                        }
                        _pStmtList = IntPtr.Zero;
                    }
                    if (IntPtr.Zero != _pListLock)
                    {
                        // Frees the lock block only when this was the last share. For example,
                        // after init (1) and two insertions (3), this decrement leaves 2 and the
                        // block stays alive for the statements still holding it.
                        if (0 ==
                            SafeNativeMethods.InterlockedDecrement(
                                ADP.IntPtrOffset(_pListLock, 0)))
                        {
                            if (IfxConnPool._hEnvMemPool != IntPtr.Zero)
                            {
                                try
                                {
                                    cBits |= 0x4;
                                    UnsafeNativeMethods.Ifx32.nmpFreeMem(_pListLock);
                                }
                                catch (Exception ex)
                                {
                                    string strMethod = "nmpFreeMem trapped freeing pListLock in ~DBCWrapper()";
                                    if (Environment.HasShutdownStarted == false)
                                        IfxConnPool.HandleUnknownErrors(strMethod, ex, true);
                                }
                            }
                            _pListLock = IntPtr.Zero;
                        }
                    }
                    // Releases through the static IfxConnPool.FreeIfxConnPool, then drops the
                    // reference so it happens once per wrapper.
                    if (null != _pConnPool)
                    {
                        cBits |= 0x10;
                        IfxConnPool.FreeIfxConnPool();
                        _pConnPool = null;
                    }
                }
                catch(ObjectDisposedException)
                {
                }

                #region Exit Trace
                // An ObjectDisposedException is swallowed above, so the exit trace still runs in
                // that case.
                if (bTrace)
                {
                    IfxTrace.PDExit(446824568u, 0, cBits);
                }
                #endregion Exit Trace
            }

            /// <summary>
            /// To insert pNewItem as the head of the statement list. The member function will
            /// insure that we acquire the lock before adding. The ptr to the lock is returned in pListLock
            /// parameter.
            /// </summary>
            /// <param name="pNewItem"></param>
            /// <param name="pListLock"></param>
            /// <returns></returns>
            [SecuritySafeCritical]
            internal bool
            InsertStmtListLink(IntPtr pNewItem, ref IntPtr pListLock)
            {
                // True only after the spin lock is taken, and that is also the success value
                // returned.
                bool locked = false;
                try
                {
                    // Spins until it either takes the lock (0 to 1 at offset 8) or sees the
                    // closing flag set by CloseAndRelease.
                    while (true)
                    {
                        if (Marshal.ReadIntPtr(_pListLock, 16) != IntPtr.Zero)
                        {
                            break;
                        }
                        if (SafeNativeMethods.InterlockedCompareExchange(ADP.IntPtrOffset(_pListLock, 8), new IntPtr(1), IntPtr.Zero) == IntPtr.Zero)
                        {
                            locked = true;
                            break;
                        }
                    }
                    // Re-checked after locking because CloseAndRelease may set the flag between
                    // the two reads. The condition is only traced, and the finally block still
                    // releases the lock.
                    if (Marshal.ReadIntPtr(_pListLock, 16) != IntPtr.Zero)
                    {
                        ADP.TraceException(
                            new Exception("why did IfxConnection.SetStateExecuting not throw?"));
                        return (false);
                    } 
                    // we need to inc the reference count so that the person who owns
                    // this lock also frees it

                    SafeNativeMethods.InterlockedIncrement(ADP.IntPtrOffset(_pListLock, 0));
                    
                    // The caller receives the lock block and, with it, one reference it is
                    // responsible for releasing.
                    pListLock = _pListLock;

                    // Inserts at the head. The old head's previous pointer and the new node's next
                    // pointer are linked first, then the header points at the new node. The new
                    // node's previous pointer is the header itself, so the first node can unlink
                    // without a special case.
                    IntPtr pTemp = Marshal.ReadIntPtr(_pStmtList, 0);
                    if (pTemp != IntPtr.Zero)
                    {
                        Marshal.WriteIntPtr(pTemp, 8, pNewItem);
                    }
                    Marshal.WriteIntPtr(pNewItem, 0, pTemp);
                    Marshal.WriteIntPtr(_pStmtList, 0, pNewItem);
                    Marshal.WriteIntPtr(pNewItem, 8, _pStmtList); 
                } 
                finally
                {
                    if (true == locked)
                    { 
                        Marshal.WriteIntPtr(_pListLock, 8, IntPtr.Zero);
                    } 
                }

                // Keeps the wrapper from being finalized, and its native blocks from being freed,
                // while raw pointers from it are still in use.
                GC.KeepAlive(this);
                return locked;
            }

            [SecuritySafeCritical]
            internal void RollbackDeadTransaction()
            {
                #region Entry Trace
                bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (bTrace)
                {
                    IfxTrace.PDEntry(446824569u);
                }
                #endregion Entry Trace

                // Failures of both native calls are only traced, so the method continues
                // regardless and always clears _isInTransaction.
                Ifx32.RETCODE rc = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLEndTran((short)Ifx32.SQLHANDLETYPE.SQL_HANDLE_DBC,
                                        this._dbc, 
                                        (short)Ifx32.SQLENDTRAN.SQL_ROLLBACK);
                if (rc != Ifx32.RETCODE.SUCCESS)//SQL_SUCCESS)
                {
                    ADP.TraceException(new Exception("Ifx call returned failure rc = " + rc));
                }

                // Restores autocommit (value 1) so the handle is no longer left in manual-commit
                // mode after the rollback.
                rc = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(this._dbc, (int) Ifx32.SQLINTERNALCONSTANTS.SQL_ATTR_AUTOCOMMIT,
                                        new IntPtr(1), //AutoCommit
                                        (int) Ifx32.SQLATTRIBUTEARGUMENT.SQL_IS_INTEGER);
                if (rc != Ifx32.RETCODE.SUCCESS)
                {
                    ADP.TraceException(new Exception("Ifx call returned failure rc = " + rc));
                }
                this._isInTransaction = false;
                
                GC.KeepAlive(this);

                #region Exit Trace
                if (bTrace)
                {
                    IfxTrace.PDExit(446824569u, 0, 0);
                }
                #endregion Exit Trace
            }

            /// <summary>
            /// we need to free all the dynasets that had been mapped to this
            /// dbc also.. lets make sure that they are closed
            /// just use the dbc to mark things here ...
            /// </summary>
            [SecuritySafeCritical]
            internal Ifx32.RETCODE CloseAndRelease(bool bError, bool bFlushPool)
            {
                // Stays SUCCESS unless a statement handle is freed; it then holds the result of
                // the last SQLFreeHandle.
                Ifx32.RETCODE rc = Ifx32.RETCODE.SUCCESS;

                #region Entry Trace
                bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                if (bTrace)
                {
                    IfxTrace.PDEntry(446824536u);
                }
                #endregion Entry Trace

                // A second call finds _dbc zero and returns SUCCESS without touching the list.
                if (IntPtr.Zero != _dbc)
                {
                    if (IntPtr.Zero != _pStmtList)
                    {
                        bool locked = false;
                        try
                        {
                            // Unlike InsertStmtListLink, this loop ignores the closing flag and
                            // waits only for the spin lock.
                            while (SafeNativeMethods.InterlockedCompareExchange(ADP.IntPtrOffset(_pListLock, 8), new IntPtr(1), IntPtr.Zero) != IntPtr.Zero)
                            {
                            }
                            locked = true;

                            // set memory LOCK = 1;
                            // we are iterating thru the statement list so we dont 
                            // want people to augment the list under us ...
                            Marshal.WriteIntPtr(_pListLock, 16, new IntPtr(1));

                            IntPtr pStmtListHead = Marshal.ReadIntPtr(_pStmtList, 0);

                            // dynaset has its own private dbc.. so we free the 
                            // private dbc for the dynaset .. lets do that ...
                            // goto first node ...
                            // lets first free up all the dynaset junk that we have
                            IntPtr pCurrentNode = pStmtListHead;
                            IntPtr pNextNode = IntPtr.Zero;

                            while (pCurrentNode != IntPtr.Zero)
                            {
                                // The handle is swapped to zero atomically and freed only if this
                                // call got the non-zero value. A handle cleared concurrently
                                // elsewhere is therefore never freed twice.
                                IntPtr pHSTMT = Marshal.ReadIntPtr(
                                                    ADP.IntPtrOffset(pCurrentNode, 16));
                                if (IntPtr.Zero != pHSTMT)
                                {
                                    // set HSTMT = 0 to make sure we free this memory only once 
                                    pHSTMT = SafeNativeMethods.InterlockedCompareExchange(
                                                                ADP.IntPtrOffset(pCurrentNode, 16), 
                                                                IntPtr.Zero, 
                                                                pHSTMT);
                                    if (IntPtr.Zero != pHSTMT)
                                    {
                                        // if the SQLStatement was not released .. then release it.
                                        rc = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLFreeHandle((short) Ifx32.SQLHANDLETYPE.SQL_HANDLE_STMT, pHSTMT);
                                    }
                                }

                                // now free the Dynaset Memory
                                pNextNode = Marshal.ReadIntPtr(pCurrentNode, 0);
                                // Clears next, previous and handle so a node left referenced
                                // elsewhere no longer points into the list.
                                Marshal.WriteIntPtr(ADP.IntPtrOffset(pCurrentNode, 0), new IntPtr(0));
                                Marshal.WriteIntPtr(ADP.IntPtrOffset(pCurrentNode, 8), new IntPtr(0));
                                Marshal.WriteIntPtr(ADP.IntPtrOffset(pCurrentNode, 16), new IntPtr(0));
                                pCurrentNode = pNextNode;
                            }
                            
                            // if I own the connection , then release the connection
                            if (true == this._isOpen)
                            {
                                // The connection goes back to its pool only when this wrapper owns
                                // it. bError and bFlushPool are passed straight to the pool's
                                // Close.
                                if (this._pConn != null)
                                {
                                    this._pConnPool.Close(this._pConn, bError, bFlushPool);
                                }
                            }
                        }
                        finally
                        {
                            // Zeroing the header empties the list. The closing flag in the lock
                            // block is not cleared here, so later InsertStmtListLink calls on this
                            // wrapper return false.
                            if (IntPtr.Zero != _pStmtList)
                            {
                                //zero out struct...
                                SafeNativeMethods.ZeroMemory(this._pStmtList, 24);
                            }
                            if (true == locked)
                            {
                                // release the list lock unconditionally...
                                Marshal.WriteIntPtr(_pListLock, 8, IntPtr.Zero);
                            }    
                        }
                    }
                    
                    // Marks the wrapper closed even when no statement list was ever allocated.
                    this._dbc = IntPtr.Zero;
                    this._isOpen = false;
                }

                GC.KeepAlive(this);

                #region Exit Trace
                if (bTrace)
                {
                    IfxTrace.PDExit(446824536u, (int)rc, 0);
                }
                #endregion Exit Trace
                return rc;
            }

            internal ulong ServerSupportBitMask1
            {
                get
                {
                    // A wrapper with no attached connection reports 0.
                    if (this._pConn == null)
                        return 0;
                    return ((IfxConnPool.IfxConnWrapper)this._pConn)._ServerSupportBitMask1;
                }
            }

            internal string ServerVersion
            {
                get
                {
                    if (this._pConn == null)
                        return string.Empty;
                    return ((IfxConnPool.IfxConnWrapper)this._pConn)._szServerVersion;
                }
                // Unlike the getter, the setter casts _pConn without a null check, so a connection
                // must be attached before assigning.
                set
                {
                    ((IfxConnPool.IfxConnWrapper)this._pConn)._szServerVersion = value;
                }
            }

            internal string ServerType
            {
                get
                {
                    if (this._pConn == null)
                        return string.Empty;
                    // The server type is taken from the pool that the connection belongs to, not
                    // from the connection itself.
                    return ((IfxConnPool.IfxConnWrapper)this._pConn)._pPool.ServerType;
                }
            }

            internal IfxServerTypes eServerType
            {
                get
                {
                    if (this._pConn == null)
                        return IfxServerTypes.Ifx_UNKNOWN;
                    return ((IfxConnPool.IfxConnWrapper)this._pConn)._pPool.eServerType;
                }
            }

            internal bool CacheUSRLIBLValue
            {
                get
                {
                    // Reports true when no connection is attached; otherwise it reads the pool's
                    // setting.
                    return this._pConn == null || ((IfxConnPool.IfxConnWrapper)this._pConn)._pPool.CacheUSRLIBLValue;
                }
                set
                {
                    // Without an attached connection, the assignment is ignored.
                    if (this._pConn != null)
                        ((IfxConnPool.IfxConnWrapper)this._pConn)._pPool.CacheUSRLIBLValue = value;
                }
            }

            internal string USRLIBLCache
            {
                get
                {
                    if (this._pConn == null)
                        return string.Empty;
                    // The cache lives on the pool, so every connection from the same pool sees the
                    // same value.
                    return ((IfxConnPool.IfxConnWrapper)this._pConn)._pPool.USRLIBLCache;
                }
                set
                {
                    if (this._pConn != null)
                        ((IfxConnPool.IfxConnWrapper)this._pConn)._pPool.USRLIBLCache = value;
                }
            }
        }
}
