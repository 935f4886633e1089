/*
 * Keeps a shared per-thread context that opens one connection lazily and hands out commands on it,
 * reachable both by native thread ID and by managed thread. SetupInternalContext must run on a
 * managed thread before GetCommand there; it finds or creates the context for a native ID and
 * binds the calling thread to that same object. ClearManagedInternalContext unbinds the calling
 * thread. ClearNativeInternalContext closes a context's readers and connection but keeps the
 * context. DestroyInternalContext also drops the connection object and the native entry. A static
 * flag asks for a GC at exit: ForceGCOnExit sets it and every GetCommand clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Threading;

namespace IBM.Data.Prireria
{
    public sealed class IfxContext
    {
        /// <summary>
        /// Keyed by native thread ID. The context stays here until DestroyInternalContext removes
        /// it. Every access is under this map's SyncRoot lock.
        /// </summary>
        private static Dictionary<IntPtr, IfxContextInternal> hashNativeContext;
        /// <summary>
        /// Keyed by managed Thread, under its own SyncRoot lock. Several threads may point at one
        /// context when they were set up with the same native ID. No method here holds both map
        /// locks at once.
        /// </summary>
        private static Dictionary<Thread, IfxContextInternal> hashManagedContext;
        /// <summary>
        /// Set by ForceGCOnExit, cleared by IfxContextInternal.GetCommand and read by NeedGCOnExit.
        /// </summary>
        private static bool _bGCOnExit;

        static IfxContext()
        {
            _bGCOnExit = false;
            hashNativeContext = new Dictionary<IntPtr, IfxContextInternal>();
            hashManagedContext = new Dictionary<Thread, IfxContextInternal>();
        }

        /// <summary>
        /// Binds the calling managed thread to the context for nativeThreadID, creating it on first
        /// use, so a later GetCommand on this thread finds it. Calling again with the same ID
        /// reuses the context and only overwrites TrackReaders.
        /// </summary>
        public static void SetupInternalContext(IntPtr nativeThreadID, bool trackReaders)
        {
            bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
            ulong activityId_mn = 0;
            if (bInternalTrace){IfxTrace.PDEntry2(0x1AA300E4, 1, 0, nativeThreadID, 34, 0, trackReaders);}

            IfxContextInternal context = null;
            lock (((ICollection)hashNativeContext).SyncRoot)
            {
                if (hashNativeContext.ContainsKey(nativeThreadID))
                {
                    context = hashNativeContext[nativeThreadID];
                }
                // context is still null here when the key was absent, so a new context is built
                // and stored.
                if (context == null)
                {
                    context = new IfxContextInternal();
                    hashNativeContext[nativeThreadID] = context;
                }
            }
            lock (((ICollection)hashManagedContext).SyncRoot)
            {
                hashManagedContext[Thread.CurrentThread] = context;
            }
            // Set after both locks are released on a context other threads may share, so the last
            // caller's value is the one kept.
            context.TrackReaders = trackReaders;

            if (bInternalTrace){IfxTrace.PDExit(0x1AA300E4, 0, activityId_mn);}
        }

        /// <summary>
        /// Returns true only when ForceGCOnExit has run and no context has handed out a command
        /// since then.
        /// </summary>
        public static bool NeedGCOnExit()
        {
            bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
            ulong activityId_mn = 0;
            if (bInternalTrace){IfxTrace.PDEntry(0x1AA301B2);}
            if (bInternalTrace){IfxTrace.PDExit1(0x1AA301B2, 0, activityId_mn, 34, 0, _bGCOnExit);}

            return _bGCOnExit;
        }

        public static void ForceGCOnExit()
        {
            bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
            ulong activityId_mn = 0;
            if (bInternalTrace){IfxTrace.PDEntry(0x1AA301B3);}

            _bGCOnExit = true;

            if (bInternalTrace){IfxTrace.PDExit(0x1AA301B3, 0, activityId_mn);}
        }

        /// <summary>
        /// Acts only on the calling thread's binding and leaves the native entry in place. With
        /// TrackReaders off, the context's readers and open connection are closed now. With it on,
        /// they stay open until ClearNativeInternalContext or DestroyInternalContext clears them. A
        /// thread that was never set up is ignored.
        /// </summary>
        public static void ClearManagedInternalContext()
        {
            bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
            ulong activityId_mn = 0;
            if (bInternalTrace){IfxTrace.PDEntry(0x1AA300ED);}

            lock (((ICollection)hashManagedContext).SyncRoot)
            {
                if (hashManagedContext.ContainsKey(Thread.CurrentThread))
                {
                    IfxContextInternal context = hashManagedContext[Thread.CurrentThread];
                    if (!context.TrackReaders)
                    {
                        context.Clear();
                    }
                    hashManagedContext.Remove(Thread.CurrentThread);
                }
            }

            if (bInternalTrace){IfxTrace.PDExit(0x1AA300ED, 0, activityId_mn);}
        }

        /// <summary>
        /// Keeps the context and its IfxConnection object, so the next GetCommand only reopens the
        /// connection. An unknown ID is ignored.
        /// </summary>
        public static void ClearNativeInternalContext(IntPtr nativeThreadID)
        {
            bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
            ulong activityId_mn = 0;
            if (bInternalTrace){IfxTrace.PDEntry(0x1AA300EC);}

            lock (((ICollection)hashNativeContext).SyncRoot)
            {
                if (hashNativeContext.ContainsKey(nativeThreadID))
                {
                    IfxContextInternal context = hashNativeContext[nativeThreadID];
                    context.Clear();
                    // Turning tracking off means later readers are not recorded until
                    // SetupInternalContext turns it back on.
                    context.TrackReaders = false;
                }
            }

            if (bInternalTrace){IfxTrace.PDExit(0x1AA300EC, 0, activityId_mn);}
        }

        /// <summary>
        /// Managed threads bound to this context keep their reference after the native entry is
        /// removed, until ClearManagedInternalContext runs on them.
        /// </summary>
        public static void DestroyInternalContext(IntPtr nativeThreadID)
        {
            bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
            ulong activityId_mn = 0;
            if (bInternalTrace){IfxTrace.PDEntry1(0x1AA301B4, 1, 0, nativeThreadID);}

            lock (((ICollection)hashNativeContext).SyncRoot)
            {
                if (hashNativeContext.ContainsKey(nativeThreadID))
                {
                    IfxContextInternal context = hashNativeContext[nativeThreadID];
                    context.Close();
                    context.TrackReaders = false;
                    hashNativeContext.Remove(nativeThreadID);
                }
            }

            if (bInternalTrace){IfxTrace.PDExit(0x1AA301B4, 0, activityId_mn);}
        }

        /// <summary>
        /// Throws KeyNotFoundException if SetupInternalContext was not called on this thread first.
        /// The dictionary is read under its lock.
        /// </summary>
        public static IfxCommand GetCommand()
        {
            bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
            ulong activityId_mn = 0;
            if (bInternalTrace){IfxTrace.PDEntry(0x1AA300E3);}

            IfxContextInternal context;
            lock (((ICollection)hashManagedContext).SyncRoot)
            {
                context = hashManagedContext[Thread.CurrentThread];
            }
            // Runs outside the lock, so opening a connection does not hold up other threads'
            // lookups.
            IfxCommand command = context.GetCommand();

            if (bInternalTrace){IfxTrace.PDExit(0x1AA300E3, 0, activityId_mn);}
            return command;
        }

        /// <summary>
        /// Owns one connection, opened lazily, and the data readers recorded while TrackReaders is
        /// on. One instance can be shared by the native map and several managed threads.
        /// </summary>
        internal sealed class IfxContextInternal
        {
            private IfxConnection conn;
            private IfxConnPool poolhdl;
            private ArrayList drList = null;
            private bool trackReaders = false;
            private bool connIsOpen = false;

            /// <summary>
            /// The IfxConnPool fields set here are static, so the change applies to IfxConnPool as
            /// a whole, not only to poolhdl.
            /// </summary>
            internal IfxContextInternal()
            {
                bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
                ulong activityId_mn = 0;
                if (bInternalTrace){IfxTrace.PDEntry(0x1AA200E5);}

                IfxConnPool._bTimerNotNeeded = true;
                IfxConnPool._bPooling = false;
                IfxConnPool._bPoolingDisable = true;
                poolhdl = new IfxConnPool();

                if (bInternalTrace){IfxTrace.PDExit(0x1AA200E5, 0, activityId_mn);}
            }

            public bool TrackReaders
            {
                get
                {
                    return trackReaders;
                }
                set
                {
                    trackReaders = value;
                }
            }

            /// <summary>
            /// Opens the connection only when needed, then returns a new command. First call:
            /// builds conn, initialises its wrapper and opens it. After Clear, connIsOpen is false,
            /// so conn is reused and only reopened. After Close, conn is null, so a new
            /// IfxConnection is built.
            /// </summary>
            public IfxCommand GetCommand()
            {
                bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
                ulong activityId_mn = 0;
                if (bInternalTrace){IfxTrace.PDEntry(0x1AA200E6);}

                if (!connIsOpen)
                {
                    if (conn == null)
                    {
                        conn = new IfxConnection();
                        // An initialisation failure recorded by the pool is rethrown here, before
                        // the connection is wired up; conn is reset so the next call checks again.
                        if (null != IfxConnPool._mInitException)
                        {
                            conn = null;
                            throw IfxConnPool._mInitException;
                        }
                        conn._dbcWrapper.InitDBCWrapper();
                    }
                    conn.OpenNull(this);
                    // Set only after OpenNull returns, so an open that throws is tried again on
                    // the next call.
                    connIsOpen = true;
                }
                IfxCommand command = conn.CreateCommand();
                // Handing out a command cancels any exit-GC request from ForceGCOnExit.
                IfxContext._bGCOnExit = false;

                if (bInternalTrace){IfxTrace.PDExit(0x1AA200E6, 0, activityId_mn);}
                return command;
            }

            /// <summary>
            /// Clear closes readers and the connection. Dropping the reference then makes the next
            /// GetCommand build a new IfxConnection.
            /// </summary>
            public void Close()
            {
                bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
                ulong activityId_mn = 0;
                if (bInternalTrace){IfxTrace.PDEntry(0x1AA200EE);}

                Clear();
                if (null != conn)
                {
                    conn = null;
                }

                if (bInternalTrace){IfxTrace.PDExit(0x1AA200EE, 0, activityId_mn);}
            }

            /// <summary>
            /// Tracked readers are closed before the connection. The list is dropped, so the next
            /// AddResult starts a new one.
            /// </summary>
            public void Clear()
            {
                bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
                ulong activityId_mn = 0;
                if (bInternalTrace){IfxTrace.PDEntry(0x1AA201B5);}

                if (drList != null)
                {
                    foreach (IfxDataReader reader in drList)
                    {
                        reader.CloseSP();
                    }
                    drList.Clear();
                    drList = null;
                }
                if (connIsOpen)
                {
                    // The flag is reset before conn.Close, so an exception from Close still leaves
                    // the context marked closed.
                    connIsOpen = false;
                    conn.Close();
                }

                if (bInternalTrace){IfxTrace.PDExit(0x1AA201B5, 0, activityId_mn);}
            }

            /// <summary>
            /// Records dr only while TrackReaders is on; unrecorded readers are not closed by
            /// Clear. Adding the same reader twice stores it twice.
            /// </summary>
            public void AddResult(IfxDataReader dr)
            {
                bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
                ulong activityId_mn = 0;
                if (bInternalTrace){IfxTrace.PDEntry(0x1AA200FD);}

                if (trackReaders)
                {
                    if (drList == null)
                    {
                        drList = new ArrayList();
                    }
                    drList.Add(dr);
                }

                if (bInternalTrace){IfxTrace.PDExit(0x1AA200FD, 0, activityId_mn);}
            }

            /// <summary>
            /// ArrayList.Remove drops only the first match. A reader that is absent, or a list not
            /// yet created, is ignored.
            /// </summary>
            public void DelResult(IfxDataReader dr)
            {
                bool bInternalTrace = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
                ulong activityId_mn = 0;
                if (bInternalTrace){IfxTrace.PDEntry(0x1AA200FE);}

                if (drList != null)
                {
                    drList.Remove(dr);
                }

                if (bInternalTrace){IfxTrace.PDExit(0x1AA200FE, 0, activityId_mn);}
            }
        }
    }
}
