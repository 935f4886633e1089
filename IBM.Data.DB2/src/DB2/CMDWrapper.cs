/*
 * Owns one command's native statement handles and releases them from DismissStatement, called with
 * true on disposal or with false from the finalizer; the dismissed flag makes later calls return
 * at once. Each handle has a node in a native doubly linked list: previous at offset 0, next at
 * offset 8, handle at offset 16. A shared lock block guards the list: a reference count at offset
 * 0, a spin flag at offset 8, and a word at offset 16. When that word is non-zero, the handle and
 * list work is skipped. Dismissal takes the flag, frees the handles it claims, unlinks and frees
 * the nodes, releases the flag, then drops its reference on the block.
 */
using System;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{
    sealed internal class CMDWrapper {
        /// <summary>
        /// Second statement handle, freed alongside _stmt through its own list node
        /// _pKeyInfoStmtListLink.
        /// </summary>
        internal IntPtr                 _keyinfostmt;

        internal IntPtr                 _stmt;
        internal CNativeBuffer          _dataReaderBuf;
        /// <summary>
        /// List node for _stmt; while it is zero DismissStatement skips all list and lock work,
        /// including the reference-count decrement.
        /// </summary>
        internal IntPtr                 _pStmtListLink = System.IntPtr.Zero;
        internal IntPtr                 _pKeyInfoStmtListLink = System.IntPtr.Zero;
        /// <summary>
        /// Shared lock block, also reachable through the _pListLock property; only the caller whose
        /// decrement reaches zero frees it and clears this field.
        /// </summary>
        internal IntPtr                 m_pListLock = System.IntPtr.Zero;
        internal DB2Connection          _connection;
        internal DB2Command             _command;
        internal DB2CscStmt cscStmt = null;
        /// <summary>
        /// When set, the finalizer returns without calling DismissStatement.
        /// </summary>
        internal bool _bThreadAborted;

        internal bool                   dismissed = false;

        internal CMDWrapper() {}

        /// <summary>
        /// Passes false so the parameter collection and reader buffer, which may already be
        /// finalized, are left alone; an ObjectDisposedException is swallowed so it cannot escape
        /// the finalizer thread.
        /// </summary>
        ~CMDWrapper() {
            // If the thread was aborted don't attempt to do anything.
            if (this._bThreadAborted)
                return;

            try{
                DismissStatement(false);
            }catch(ObjectDisposedException){}
        }

        public IntPtr _pListLock {
          get { return m_pListLock; }
          set { m_pListLock = value; }
        }

        [System.Security.SecuritySafeCritical]
        internal void DismissStatement(bool disposing) 
        {
            if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted) DB2Trace.PDEntry1(446825605, 34, 0, disposing);
            ulong log1 = 0;
            // A repeated call returns here before touching the list or the shared reference count.
            if (dismissed) return;
            // Managed members are released only on explicit disposal, not from the finalizer.
            if (disposing) 
            {
                DB2ParameterCollection parameters = _command.Parameters;
                if (null != parameters) 
                {
                    parameters.Dispose();
                }
                if (null != _dataReaderBuf) 
                {
                    _dataReaderBuf.Dispose();
                    _dataReaderBuf = null;
                }
            }

            // True only while this call holds the spin flag, so the finally block can release it
            // if an exception leaves the block early.
            bool needToUnlock = false;
            if (IntPtr.Zero != _pStmtListLink && IntPtr.Zero != m_pListLock)
            {
                try
                {
                    if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
                        DB2Trace.PDData1(446825605, 21, 1, 0, _pStmtListLink);
                    // During runtime shutdown the native list is left alone, but the finally block
                    // still drops this wrapper's reference on the lock block.
                    if (!Environment.HasShutdownStarted)
                    {
                        // Try to lock - no need  to check if locked or not because we should always succeed
                        while(Marshal.ReadIntPtr(m_pListLock, 16) == IntPtr.Zero)
                        {
                            // Compare-exchange of the flag from zero to one acquires it. The loop
                            // spins while another holder keeps it and the word at offset 16 stays
                            // zero, and it can exit without the flag once that word turns
                            // non-zero.
                            if(SafeNativeMethods.InterlockedCompareExchange(ADP.IntPtrOffset(m_pListLock, 8), (System.IntPtr)(0x00000001), IntPtr.Zero) == IntPtr.Zero)
                            {
                                needToUnlock = true;
                                break;
                            }
                        }
                        // Rechecked because the loop also ends when the word becomes non-zero. In
                        // that case the handles and nodes are left in place, and a flag taken just
                        // before is released in finally.
                        if(Marshal.ReadIntPtr(m_pListLock, 16) == IntPtr.Zero)
                        {
                            if (_stmt != IntPtr.Zero)
                            {
                                if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
                                    DB2Trace.PDData1(446825605, 22, 1, 0, _stmt);
                                // Remove the handle from the linked list and free
                                IntPtr pStmtListLink = Marshal.ReadIntPtr(ADP.IntPtrOffset(_pStmtListLink, 16));
                                if (pStmtListLink != IntPtr.Zero)
                                {
                                    if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
                                        DB2Trace.PDData1(446825605, 23, 1, 0, pStmtListLink);
                                    // Swaps the node's handle slot to zero only if it still holds
                                    // the value just read and returns the prior value. A non-zero
                                    // result means this call claimed the handle and must free it,
                                    // while a concurrent claimer sees zero and skips the free.
                                    pStmtListLink = SafeNativeMethods.InterlockedCompareExchange(ADP.IntPtrOffset(_pStmtListLink, 16), IntPtr.Zero, pStmtListLink);
                                    if (pStmtListLink != IntPtr.Zero)
                                    {
                                        if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
                                            DB2Trace.PDData1(446825605, 24, 1, 0, pStmtListLink);
                                        // consistency check
                                        if (_stmt != pStmtListLink)
                                        {
                                             // A mismatch is only traced; the handle in _stmt is
                                             // still freed.
                                             ADP.TraceException(new Exception("Statement handle does not match handle in list of statement handles1"));
                                        }
                                        try
                                        {
                                            // The monitoring timer is ended before the handle is
                                            // freed, and a failure here is traced so it cannot
                                            // stop the free.
                                            if (cscStmt != null)
                                            {
                                                cscStmt.EndTimer(true);
                                            }
                                            cscStmt = null;
                                        }
                                        catch (Exception e)
                                        {
                                            if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted) DB2Trace.PDData1(446825605, 0x33, 6, 0, "Monitoring exception");
                                            ADP.TraceException(e);
                                        }
                                        DB232.RETCODE retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLFreeHandle(3, _stmt);
                                    }
                                }
                           
                                // Cleared even when another caller claimed the node's handle, so
                                // this wrapper never frees it a second time.
                                _stmt = IntPtr.Zero;
                            }
                            if (_keyinfostmt != IntPtr.Zero)
                            {
                                if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
                                    DB2Trace.PDData1(446825605, 32, 1, 0, _keyinfostmt);
                                // Same claim-then-free protocol as for _stmt, using the key-info
                                // node.
                                IntPtr pKeyInfoStmtListLink = Marshal.ReadIntPtr(ADP.IntPtrOffset(_pKeyInfoStmtListLink, 16));
                                if (pKeyInfoStmtListLink != IntPtr.Zero)
                                {
                                    if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
                                        DB2Trace.PDData1(446825605, 33, 1, 0, _keyinfostmt);
                                    pKeyInfoStmtListLink = SafeNativeMethods.InterlockedCompareExchange(ADP.IntPtrOffset(_pKeyInfoStmtListLink, 16), IntPtr.Zero, pKeyInfoStmtListLink);

                                    if (pKeyInfoStmtListLink != IntPtr.Zero)
                                    {
                                        if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted)
                                            DB2Trace.PDData1(446825605, 34, 1, 0, _keyinfostmt);
                                        // consistency check
                                        if (_keyinfostmt != pKeyInfoStmtListLink)
                                        {
                                             ADP.TraceException(new Exception("Statement handle does not match handle in list of statement handles2"));
                                        }
                                        DB232.RETCODE retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLFreeHandle(3, _keyinfostmt);
                                        
                                    }
                                }
                                _keyinfostmt = IntPtr.Zero;
                            }

                            if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted) DB2Trace.PDData1(446825605, 0x3c, 6, 0, "PROBE ONLY");
                            //unlink from list first
                            if (_pStmtListLink != System.IntPtr.Zero)
                            {
                                IntPtr pPre;
                                IntPtr pNext;

                                // Unlinks by splicing neighbours: for A<->B<->C, dismissing B
                                // writes C into A's next slot and A into C's previous slot. A zero
                                // neighbour at the head or tail is skipped.
                                pPre = Marshal.ReadIntPtr(_pStmtListLink, 0);
                                pNext = Marshal.ReadIntPtr(_pStmtListLink, 8);
                                if ( pPre != System.IntPtr.Zero) Marshal.WriteIntPtr(pPre, 8, pNext);
                                if ( pNext != System.IntPtr.Zero) Marshal.WriteIntPtr(pNext, 0, pPre);

                            }
                            if (_pKeyInfoStmtListLink != System.IntPtr.Zero)
                            {
                                IntPtr pPre;
                                IntPtr pNext;

                                pPre = Marshal.ReadIntPtr(_pKeyInfoStmtListLink, 0);
                                pNext = Marshal.ReadIntPtr(_pKeyInfoStmtListLink, 8);
                                if (pPre != System.IntPtr.Zero) Marshal.WriteIntPtr(pPre, 8, pNext);
                                if (pNext != System.IntPtr.Zero) Marshal.WriteIntPtr(pNext, 0, pPre);

                            }

                            // The flag is released before the nodes are freed, since their
                            // neighbours no longer point to them.
                            Marshal.WriteIntPtr(m_pListLock, 8, System.IntPtr.Zero);
                            // Cleared so the finally block does not write the flag a second time.
                            needToUnlock = false;
                            if (_pStmtListLink != System.IntPtr.Zero)
                            {
                                // Nodes are returned to the memory pool only while its handle is
                                // non-zero; otherwise the pointer is just cleared. Free failures
                                // go to HandleUnknownErrors unless shutdown has started.
                                if (DB2ConnPool._hEnvMemPool != System.IntPtr.Zero)
                                {
                                    // The log1 bits 1, 32 and 512 record which frees were
                                    // attempted and are reported in the exit trace.
                                    if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted) log1 = log1 | 1;
                                    try
                                    {
                                        UnsafeNativeMethods.DB232.nmpFreeMem(_pStmtListLink, "e:\\db2\\engn\\nmp\\NT_AMD64\\prepf40\\nmpCommand.cs", 6149);
                                    }
                                    catch (Exception e)
                                    {
                                        string s1 = "nmpFreeMem trapped freeing pStmtListLink in DismissStatement";
                                        if (!Environment.HasShutdownStarted)
                                            DB2ConnPool.HandleUnknownErrors(s1, e, true);
                                    }
                                }
                                _pStmtListLink = IntPtr.Zero;
                            }
                            if (_pKeyInfoStmtListLink != System.IntPtr.Zero)
                            {
                                if (DB2ConnPool._hEnvMemPool != System.IntPtr.Zero)
                                {
                                    if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted) log1 = log1 | 32;
                                    try
                                    {
                                        UnsafeNativeMethods.DB232.nmpFreeMem(_pKeyInfoStmtListLink, "e:\\db2\\engn\\nmp\\NT_AMD64\\prepf40\\nmpCommand.cs", 6170);
                                    }
                                    catch (Exception e)
                                    {
                                        String s1 = "nmpFreeMem trapped freeing pKeyInfoStmtListLink in DismissStatement";
                                        if (!Environment.HasShutdownStarted)
                                            DB2ConnPool.HandleUnknownErrors(s1, e, true);
                                    }
                                }
                                _pKeyInfoStmtListLink = IntPtr.Zero;
                            }
                        }
                    }
                }
                finally
                {
                    if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted) DB2Trace.PDData1(446825605, 0x5a, 6, 0, "PROBE ONLY");
                    if (needToUnlock)
                    {
                       // Unlock
                       Marshal.WriteIntPtr(m_pListLock, 8, System.IntPtr.Zero);
                    }
                    // Runs even after an exception or during shutdown. With two wrappers sharing a
                    // count of 2, the first drops it to 1 and keeps the block, and the second
                    // reaches 0 and frees it.
                    if(SafeNativeMethods.InterlockedDecrement(ADP.IntPtrOffset(m_pListLock, 0)) == 0)
                    {
                        if (DB2ConnPool._hEnvMemPool != System.IntPtr.Zero)
                        {
                            if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted) log1 = log1 | 512;
                            try
                            {
                                UnsafeNativeMethods.DB232.nmpFreeMem(_pListLock, "e:\\db2\\engn\\nmp\\NT_AMD64\\prepf40\\nmpCommand.cs", 6214);
                            }
                            catch (Exception e)
                            {
                                String s1 = "nmpFreeMem trapped freeing pListLock in DismissStatement";
                                if (!Environment.HasShutdownStarted)
                                    DB2ConnPool.HandleUnknownErrors(s1, e, true);
                            }
                        }
                        _pListLock = IntPtr.Zero;
                    }
                }
            }
            // Marks the wrapper done so later calls, including the finalizer's, return at the
            // early check.
            dismissed = true;
            if (DB2Trace.IsTraceOn() && !Environment.HasShutdownStarted) DB2Trace.PDExit(446825605, 0, log1);
            // Keeps this object reachable until here, so its finalizer cannot run while an
            // explicit DismissStatement call is still using its fields.
            GC.KeepAlive(this);
        }
    }
}
