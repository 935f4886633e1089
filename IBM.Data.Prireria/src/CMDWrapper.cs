using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Threading;
using System.Security;
using System.Security.Principal;
using System.Runtime.Versioning;

namespace IBM.Data.Prireria
{
    /// <summary>
    /// Owns the native statement handles of one IfxCommand and their nodes in the shared cancel
    /// list; DismissStatement must run once for each lock count reference.
    /// </summary>
    sealed internal class CMDWrapper
    {
        // This is our wrapper for the IfxCommand class.
        // This class manages references for our IfxCommand class.

        // Referenece to keyinfostmt
        internal IntPtr _keyinfostmt;

        // Reference to the query statement
        internal IntPtr _stmt;

        // Reference to a buffer used to read sequential data from the server into.
        // This buffer is reused as the buffer that we hold if we're caching the data.
        internal CNativeBuffer _dataReaderBuf;

        // Pointer to a linked list of statement handles used for canceling
        // statements with the database engine.
        internal IntPtr _pStmtListLink;
        internal IntPtr _pKeyInfoStmtListLink;
        internal IntPtr m_pListLock;

        internal IBM.Data.Prireria.IfxConnection _connection;
        internal IBM.Data.Prireria.IfxCommand _command;

        // A flag for when our thread is aborted, and we can't do any finalization.
        internal bool _bThreadAborted;

        internal CMDWrapper()
        {
        }

        /// <summary>
        /// The finalizer only releases native resources; managed buffers and parameters are left to
        /// their own finalizers.
        /// </summary>
        ~CMDWrapper()
        {
            // A thread abort leaves us unable to finalize safely.
            if (_bThreadAborted)
                return;

            // ObjectDisposedException is swallowed because an exception escaping a finalizer would
            // end the process.
            try
            {
                DismissStatement(false);
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public IntPtr _pListLock
        {
            get
            {
                return m_pListLock;
            }
            set
            {
                m_pListLock = value;
            }
        }

        /// <summary>
        /// DismissStatement iterates through the global linkedlist that keeps
        /// track of statement handles for cancels. It then removes it from the
        /// linked list, and frees our handle. This frees most of the memory associated
        /// with the statement.
        /// </summary>
        /// <param name="disposing">
        /// This is set to true if we want to release managed memory. If set to
        /// false, the next finalizer run should clean up the managed memory.
        /// </param>
        [ResourceExposure(ResourceScope.Machine)]
        [ResourceConsumption(ResourceScope.Machine)]
        [System.Security.SecuritySafeCritical]
        internal void DismissStatement(bool disposing)
        {
            bool isTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (isTraceOn)
            {
                IfxTrace.PDEntry1(446825603u, 34u, 0, disposing);
            }

            IfxParameterCollection ifxParameterCollection;
            // Managed members are only touched on explicit dispose; a finalizer must not reach
            // other managed objects that may already be finalized.
            if (disposing)
            {
                //
                //  We free the managed memory used in CMDWrapper
                ifxParameterCollection = _command.Parameters;
                if (null != ifxParameterCollection)
                {
                    ifxParameterCollection.Dispose();
                }

                if (null != _dataReaderBuf)
                {
                    _dataReaderBuf.Dispose();
                    _dataReaderBuf = null;
                }
            }

            bool lockHeldNow = false;

            // With no link node or no lock block there is nothing to unlink, and the shared count
            // is not decremented either.
            if (IntPtr.Zero != _pStmtListLink && IntPtr.Zero != m_pListLock)
            {
                IntPtr pstmt;
                Ifx32.RETCODE retcode;

                try
                {
                    if (isTraceOn)
                    {
                        IfxTrace.PDData1(446825603u, 21u, 1u, 0, (object)(_pStmtListLink));
                    }

                    // During shutdown the native list is left untouched, and only the count
                    // decrement in the finally block runs.
                    if (!(System.Environment.HasShutdownStarted))
                    {
                        // Lock the list so we can find the statement in it.
                        while (Marshal.ReadIntPtr(m_pListLock, 16) == IntPtr.Zero)
                        {
                            if (IntPtr.Zero ==
                                SafeNativeMethods.InterlockedCompareExchange(ADP.IntPtrOffset(m_pListLock, 8),
                                                                             new IntPtr(1), IntPtr.Zero))
                            {
                                lockHeldNow = true;
                                break;
                            }
                        }
                        // Checked again because the spin loop can exit without the lock; every
                        // list read and write inside this block relies on holding the flag at
                        // offset 8.
                        if (Marshal.ReadIntPtr(m_pListLock, 16) == IntPtr.Zero)
                        {
                            if ( _stmt != IntPtr.Zero)
                            {
                                if (isTraceOn)
                                {
                                    IfxTrace.PDData1(446825603u, 22u, 1u, 0, (object)(_stmt));
                                }

                                // The word at offset 16 of a link node holds the statement handle
                                // that node tracks; zero means the handle was already taken out of
                                // the list.
                                pstmt = Marshal.ReadIntPtr(ADP.IntPtrOffset(_pStmtListLink, 16));
                                if (pstmt != IntPtr.Zero)
                                {
                                    if (isTraceOn)
                                    {
                                        IfxTrace.PDData1(446825603u, 23u, 1u, 0, (object)(pstmt));
                                    }

                                    // If list empty, next would = this and the interlocked compare exchange will fail.
                                    // If multiple threads finalize this command, then only one will make it here with
                                    // pstmt being the same as _stmt.
                                    pstmt = SafeNativeMethods.InterlockedCompareExchange(ADP.IntPtrOffset(_pStmtListLink,
                                                16), IntPtr.Zero, pstmt);

                                    if (pstmt != IntPtr.Zero)
                                    {
                                        if (isTraceOn)
                                        {
                                            IfxTrace.PDData1(446825603u, 24u, 1u, 0, (object)(pstmt));
                                        }

                                        if (_stmt != pstmt)
                                        {
                                            // Our finalizers are running out of order.
                                            ADP.TraceException(new System.Exception("Statement handle does not match handle in list of statement handles1"));
                                        }

                                        // Free our statement handle
                                        retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLFreeHandle((Int16)Interop.IfxHandleType.Statement, _stmt);
                                    }
                                }

                                // Cleared even when the slot was already empty, so a later pass
                                // skips this handle.
                                _stmt = IntPtr.Zero;
                            }

                            if ( _keyinfostmt != IntPtr.Zero )
                            {
                                if (isTraceOn)
                                {
                                    IfxTrace.PDData1(446825603u, 32u, 1u, 0, (object)(_keyinfostmt));
                                }

                                // Does the keyinfostmt have something, if so then lets free it
                                pstmt = Marshal.ReadIntPtr(ADP.IntPtrOffset(_pKeyInfoStmtListLink,
                                                16));

                                if ( pstmt != IntPtr.Zero )
                                {
                                    if (isTraceOn)
                                    {
                                        IfxTrace.PDData1(446825603u, 33u, 1u, 0, (object)(_keyinfostmt));
                                    }

                                    // If list empty, next would = this and the interlocked compare exchange will fail.
                                    // If multiple threads finalize this command, then only one will make it here with
                                    // pstmt being the same as _stmt.

                                    pstmt = SafeNativeMethods.InterlockedCompareExchange(
                                                                    ADP.IntPtrOffset(_pKeyInfoStmtListLink, 16),
                                                                    IntPtr.Zero, pstmt);

                                    if( pstmt != IntPtr.Zero )
                                    {
                                        if (isTraceOn)
                                        {
                                            IfxTrace.PDData1(446825603u, 34u, 1u, 0, (object)(_keyinfostmt));
                                        }

                                        if (_keyinfostmt != pstmt)
                                        {
                                            // Our finalizers are running out of order.
                                            ADP.TraceException(new System.Exception("Statement handle does not match handle in list of statement handles2"));
                                        }

                                        // Free our statement handle
                                        retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLFreeHandle((Int16)Interop.IfxHandleType.Statement, _keyinfostmt);
                                    }
                                }

                                // Cleared for the same reason as _stmt, whether or not this pass
                                // freed the handle.
                                _keyinfostmt = IntPtr.Zero;
                            }

                            if (isTraceOn)
                            {
                                IfxTrace.PDData1(446825603u, 60u, 6u, 0, "PROBE ONLY");
                            }

                            // Now that we're done processing the linked list items, safely remove this list item.
                            if (_pStmtListLink != IntPtr.Zero)
                            {
                                // Link node layout: offset 0 is next and offset 8 is prev. Each
                                // neighbour is repointed past this node, and a zero neighbour
                                // marks an end of the list.
                                IntPtr pNext;
                                IntPtr pPrev;
                                pNext = Marshal.ReadIntPtr(_pStmtListLink, 0);
                                pPrev = Marshal.ReadIntPtr(_pStmtListLink, 8);
                                if (pNext != IntPtr.Zero)
                                    Marshal.WriteIntPtr(pNext, 8, pPrev);
                                if (pPrev != IntPtr.Zero)
                                    Marshal.WriteIntPtr(pPrev, 0, pNext);
                            }

                            if (_pKeyInfoStmtListLink != IntPtr.Zero)
                            {
                                IntPtr pNext;
                                IntPtr pPrev;
                                pNext = Marshal.ReadIntPtr(_pKeyInfoStmtListLink, 0);
                                pPrev = Marshal.ReadIntPtr(_pKeyInfoStmtListLink, 8);
                                if (pNext != IntPtr.Zero)
                                    Marshal.WriteIntPtr(pNext, 8, pPrev);
                                if (pPrev != IntPtr.Zero)
                                    Marshal.WriteIntPtr(pPrev, 0, pNext);
                            }

                            // Release the spin flag before freeing the link nodes, so other
                            // threads are not kept waiting on the pool frees; lockHeldNow is
                            // cleared so the finally block does not write the flag a second time.
                            Marshal.WriteIntPtr(m_pListLock, 8, IntPtr.Zero);
                            lockHeldNow = false;

                            // The node is freed only after it has been unlinked and the lock
                            // released, so no list walk can still reach it.
                            if (_pStmtListLink != IntPtr.Zero)
                            {
                                // A zero pool handle means the native memory pool is gone; the
                                // pointer is still zeroed so the node is never freed twice.
                                if (IfxConnPool._hEnvMemPool != IntPtr.Zero)
                                {
                                    if (isTraceOn) scopeID |= 0x1;

                                    try
                                    {
                                        UnsafeNativeMethods.Ifx32.nmpFreeMem(_pStmtListLink);
                                    }
                                    catch (Exception e)
                                    {
                                        string str = "nmpFreeMem trapped freeing pStmtListLink in DismissStatement";
                                        // Errors are not reported during shutdown, when the pool
                                        // and trace state may already be torn down.
                                        if (!(System.Environment.HasShutdownStarted))
                                        {
                                            IfxConnPool.HandleUnknownErrors(str, e, true);
                                        }
                                    }
                                }
                                _pStmtListLink = IntPtr.Zero;
                            }

                            if (_pKeyInfoStmtListLink != IntPtr.Zero)
                            {
                                if (IfxConnPool._hEnvMemPool != IntPtr.Zero)
                                {
                                    if (isTraceOn) scopeID |= 0x20;

                                    try
                                    {
                                        UnsafeNativeMethods.Ifx32.nmpFreeMem(_pKeyInfoStmtListLink);
                                    }
                                    catch (Exception e)
                                    {
                                        string str = "nmpFreeMem trapped freeing pKeyInfoStmtListLink in DismissStatement";
                                        if (!(System.Environment.HasShutdownStarted))
                                        {
                                            IfxConnPool.HandleUnknownErrors(str, e, true);
                                        }
                                    }
                                }
                                _pKeyInfoStmtListLink = IntPtr.Zero;
                            }
                        }
                    }
                }
                finally
                {
                    if (isTraceOn)
                    {
                        IfxTrace.PDData1(446825603u, 90u, 6u, 0, "PROBE ONLY");
                    }

                    // Unlock list
                    if (lockHeldNow)
                    {
                        Marshal.WriteIntPtr(m_pListLock, 8, IntPtr.Zero);
                    }

                    // The first word of the lock block is a shared count, decremented on every
                    // pass that reaches this point; the pass that takes it to zero frees the
                    // block, so no other wrapper may touch the lock after that.
                    if (0 == SafeNativeMethods.InterlockedDecrement(ADP.IntPtrOffset(m_pListLock, 0)))
                    {
                        // List count has dropped to zero, free the memory
                        if (IfxConnPool._hEnvMemPool != IntPtr.Zero)
                        {
                            if (isTraceOn) scopeID |= 0x200;

                            try
                            {
                                UnsafeNativeMethods.Ifx32.nmpFreeMem(_pListLock);
                            }
                            catch (Exception e)
                            {
                                string str = "nmpFreeMem trapped freeing pListLock in DismissStatement";
                                if (!(System.Environment.HasShutdownStarted))
                                {
                                    IfxConnPool.HandleUnknownErrors(str, e, true);
                                }
                            }
                        }
                        _pListLock = IntPtr.Zero;
                    }
                }
            }

            if (isTraceOn)
            {
                IfxTrace.PDExit(446825603u, 0, scopeID);
            }

            // Keeps this wrapper reachable until the native handles above are released, so its
            // finalizer cannot run during the call.
            GC.KeepAlive(this);
        }
    }
}
