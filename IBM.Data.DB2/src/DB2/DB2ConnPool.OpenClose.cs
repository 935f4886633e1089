/*
 * Hands out and takes back pooled database connections. Pools are kept in a singly linked list
 * headed by _pFirstPool, and each pool holds a doubly linked chain of DB2ConnWrapper objects whose
 * first _iFreeConns entries are the free ones. Open holds the _mEntirePool mutex while it finds a
 * pool matching the connection string and settings, or makes a new one, and locks that pool before
 * releasing the mutex. Under the pool lock it reuses a free connection, waits while the pool is at
 * its maximum, or appends a new connection at the tail and connects it with the lock released; it
 * then sets per-connection attributes and may start a populator thread. Close either moves the
 * connection to the chain head as free, moves every idle connection into a detached pool that a
 * background thread flushes, or closes it physically through RealClose. The mutex is always taken
 * before a pool lock, and each Close branch releases the pool lock itself.
 */
namespace IBM.Data.DB2
{
    using Microsoft.Win32;
    using System;
    using System.Data;
    using System.Security;
    using System.Security.Permissions;
    using System.Runtime.InteropServices;
    using System.Diagnostics;
    using System.Data.Common;
    using System.Data.SqlTypes;
    using System.Transactions;
    using System.EnterpriseServices;
    using System.Threading;
    using System.Runtime.Versioning;

    /// <include file='../doc/DB2ConnPool.uex' path='docs/doc[@for="DB2ConnPool"]/*' />
    public sealed partial class DB2ConnPool
    {
        // This method must be called when TCD is parsed and all properties are resolved.
        /// <include file='../doc/DB2ConnPool.uex' path='docs/doc[@for="DB2ConnPool.Open"]/*' />
        [System.Security.SecuritySafeCritical]
        internal unsafe IntPtr Open(DB2Connection connection, ref string szConnectionString, ref DB2ConnSettings ppSettings, ref Object ppConn)
        {
            // bProbe is computed once, so trace calls are skipped after runtime shutdown has
            // started; ulSelectMask gathers one bit per branch taken and is reported by PDExit1 at
            // the end.
            bool  bProbe = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong ulSelectMask = (ulong)0;

            if(bProbe)
            {
                DB2Trace.PDEntry (446824532u);
            }
            // Instantiate variables
            DB2ConnPoolWrapper pPool;
            // Stays null until a free connection is chosen or a new wrapper is built; by the time
            // the in-use flag is set below, one of those two paths has assigned it.
            DB2ConnWrapper pConn = null;

            // ReplaceConnectionStringParms may hand back a different internal settings object
            // through ref, so this local, not connection._settingsInternal, is what the rest of
            // Open reads.
            DB2ConnSettingsInternal ppSettingsInternal = connection._settingsInternal;
            // bXA, mITransaction and xID are filled either by CheckInTransaction or from the
            // populating flags below.
            bool bXA = false;
            // Set when the chosen connection must be tied to the caller's transaction: a reused
            // connection taken in the second search pass while xID is not empty, or a new XA
            // connection without _bSkipEnlist. It drives the attribute-1207 block near the end.
            bool bEnlisted = false;
            // Decides both whether a new physical connection is created and whether the setup that
            // applies only to reused connections (isolation level, client info, attribute 3010)
            // runs.
            bool bconnFound = false;
            Guid xID = Guid.Empty;
            // Filled only when the connection string has no UID. It keeps the full Windows account
            // name and is compared with a pool's _userIdFromOs, so pools opened without a UID are
            // kept apart per OS user.
            string userid = null;
            
            Object mITransaction = null;
            
            DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
            // Initialize connection string connection object before starting pool processing
            if (szConnectionString == null)
            {
                // A null string means the caller has not resolved the settings yet. The rewritten
                // string goes back to the caller through ref and is then used as the exact key for
                // the pool search.
                szConnectionString = ReplaceConnectionStringParms(connection, connection.connectionString, ref ppSettings, ref ppSettingsInternal, connection.Attach, false);
            }

            // A failure stored when the pool manager was initialised is rethrown on every Open, so
            // no connection is handed out after a failed start.
            if (_mInitException != null)
            {
                throw _mInitException;
            }

            // Starts from the settings user id. It may be replaced below by the Windows identity,
            // and in either case a domain prefix is then stripped.
            connection._UserId = ppSettings.userid;
            // Null-connect connections never look at transactions, so for them bXA stays false and
            // xID stays Guid.Empty.
            if (!connection._bNullConnect)
            {
                // Check if connection is enlisted in a System.Transactions.Transaction
                if (bProbe)
                {
                    ulSelectMask |= (ulong)probePointConnOpen.CheckTransactions;
                }
                // CHECK_TRANSACTIONS modifies bXA, pTransaction, xID
                // otherwise, if the connection is being populated, we don't want to participate in XA
                if (!connection._bPopulatingPool)
                {
                    // Only an ordinary open inspects the current transaction; this can turn on XA
                    // and provide the transaction object and id used for matching and enlistment.
                    CheckInTransaction(ppSettingsInternal, ref bXA, ref mITransaction, ref xID);
                }
                else
                {
                    // A populator open has no caller transaction. It copies the XA flag of the
                    // pool it fills and sets _bSkipEnlist to the same value, so an XA connection
                    // created this way is not enlisted and takes the attribute-2515 branch
                    // instead.
                    bXA = connection._bPopulatingXAPool;
                    ppSettingsInternal._bSkipEnlist = bXA;
                }
            }

            // Call WaitOne to protect this thread against any changes.
            _mEntirePool.WaitOne();

            // Get user id - define connect user
            if (!ppSettings._bconStrHasUID)
            {
                if (bProbe)
                {
                    ulSelectMask |= (ulong)probePointConnOpen.GetWindowsUser;
                }
                // The current Windows identity is read under an asserted ControlPrincipal
                // permission, so callers higher in the stack do not need that permission
                // themselves. This runs while _mEntirePool is already held.
                SecurityPermission sperm = new SecurityPermission(SecurityPermissionFlag.ControlPrincipal);
                // Make sure we fetch the corrent identity
                sperm.Assert();
                // The account name is normally in DOMAIN\name form. That full form is kept in
                // userid for pool matching, while connection._UserId gets the stripped form below.
                userid = (System.Security.Principal.WindowsIdentity.GetCurrent()).Name;
                
                if (bProbe)
                {
                    DB2Trace.PDData1(446824532u, 33u,
                        6u, 0, userid);
                }

                connection._UserId = userid;
            }

            if (connection._UserId != null)
            {
                // The connection user id keeps only the text after the last backslash. Example:
                // "DOMAIN\name" gives LastIndexOf 6 and Substring(7), which is "name"; an id with
                // no backslash is left as it is.
                if (connection._UserId.LastIndexOf('\\') != -1)
                {
                    connection._UserId = connection._UserId.Substring(connection._UserId.LastIndexOf('\\') + 1);
                    if (bProbe)
                    {
                        DB2Trace.PDData1(446824532u, 34u,
                                6u, 0, connection._UserId);
                    }
                }
            }
            // Check for existent pool
            pPool = _pFirstPool;

            // Linear walk from the newest pool, done while _mEntirePool is held. A pool matches
            // only if its connection string is equal, its XA, trusted and three keyword settings
            // are equal, and either this string has a UID or both the string and the pool lack one
            // and the OS user is the same.
            while (pPool != null)
            {
                if (bProbe)
                {
                    DB2Trace.PDData2(446824532u, 10u,
                        6u, 0, DB2Connection.RemoveConnectionStringPassword(pPool._szConnectionString, true),
                        34u, 0, pPool._bXA);
                }
                if (pPool._szConnectionString == szConnectionString)
                {
                    // Pools with the same string are still kept apart by XA and trusted mode, so
                    // an XA opener never takes a connection from a non-XA pool with an identical
                    // string.
                    if ( pPool._bXA == bXA
                        && pPool._bTrusted == ppSettings._bTrusted
                        && pPool._kwSessionTimeZone == ppSettings._kwSessionTimeZone
                        && pPool._kwDB2Explain == ppSettings._kwDB2Explain
                        && pPool._kwCurrentSQLID == ppSettings._kwCurrentSQLID
                        && (ppSettings._bconStrHasUID || (!pPool._bconStrHasUID && userid == pPool._userIdFromOs)))
                    {
                        if (bProbe)
                        {
                            ulSelectMask |= (ulong)probePointConnOpen.FindExistingPool;
                        }
                        break;
                    }
                }
                pPool = pPool._pNextPool;
            }

            // No pool matched. The new wrapper is given the old head as its next pool and then
            // becomes the head, so the most recently created pool is checked first on later opens.
            // _iPools only grows here.
            if (pPool == null)
            {
                //Populating min size here
                if(connection._bPopulatingPool)
                    ADP.TraceException(new Exception("Populating null pool"));

                // Create new pool, if it doesn't exist and link it in front of _pFirstPool.
                pPool = new DB2ConnPoolWrapper(szConnectionString, _pFirstPool);
                if (bXA)
                {
                    if (bProbe)
                    {
                        ulSelectMask |= (ulong)probePointConnOpen.CreateXAPool;
                    }
                    pPool._bXA = true;
                }

                // The match keys (UID origin and OS user, XA, trusted, keyword settings) are
                // copied onto the new pool so later opens with the same settings find it in the
                // scan above.
                pPool._bconStrHasUID = ppSettings._bconStrHasUID;
                if (!pPool._bconStrHasUID)
                {
                    if (bProbe)
                    {
                        ulSelectMask |= (ulong)probePointConnOpen.NewPoolGetUserId;
                    }
                    pPool._userIdFromOs = userid;
                }

                // Every field of the new pool is set before _mEntirePool is released, so no other
                // Open can see it half-filled, even though some fields are copied after it is
                // linked in.
                _pFirstPool = pPool;

                _iPools++;

                if (_bPerfCounters)
                {
                    if (bProbe)
                    {
                        ulSelectMask |= (ulong)probePointConnOpen.UpdatePerfCounters;
                    }
                    // The counter shows the total number of pools created, because _iPools is
                    // never lowered in this code.
                    perfCounterNumberOfPools.RawValue = (long)_iPools;
                }

                // Store properties, if pool created the first time! For performance reasons, all further
                // properties should be stored inside DB2PoolWrapper!
                pPool._bTrusted = ppSettings._bTrusted;

                pPool._kwSessionTimeZone = ppSettings._kwSessionTimeZone;
                pPool._kwDB2Explain = ppSettings._kwDB2Explain;
                pPool._kwCurrentSQLID = ppSettings._kwCurrentSQLID;

                if (bProbe)
                {
                    DB2Trace.PDData1(446824532u, 20u,
                        6u, 0, DB2Connection.RemoveConnectionStringPassword(szConnectionString, true));
                }
            }

            // The pool is locked before the global mutex is released. From here on the pool's
            // counters and chain links are read and changed under this lock.
            pPool.LockPool();

            _mEntirePool.ReleaseMutex();
            // If the pool was specified to be maximum 5 connections in the connection
            // string then we want to max out at 5 each time the pool is accessed.
            if (ppSettingsInternal._iMinPoolSize != -1 && !connection._bPopulatingPool)
            {
                // Keyword value -1 means the keyword was not given. Any other value overwrites the
                // pool's setting for every later opener too. Example: an open with a maximum of 5
                // makes _iMaxPoolSize 5 for the whole pool.
                pPool._iMinPoolSize = ppSettingsInternal._iMinPoolSize;
            }

            if (ppSettingsInternal._iMaxPoolSize != -1 && !connection._bPopulatingPool)
            {
                pPool._iMaxPoolSize = ppSettingsInternal._iMaxPoolSize;
            }

            if (ppSettingsInternal._iPooling != -1 && !_bPoolingDisable && !connection._bPopulatingPool)
            {
                // _bPooling belongs to the pool manager, not to pPool, so a Pooling keyword
                // affects every pool. A value of 1 turns it on and any other value except -1 turns
                // it off, unless _bPoolingDisable blocks the change.
                _bPooling = (ppSettingsInternal._iPooling == 1);
            }

            if (bProbe)
            {
                DB2Trace.PDData2(446824532u, 100u,
                    13u, 0, pPool._iPoolConns, 13u, 0, pPool._iFreeConns);
            }
            
            // Shared by all four search loops below. It only limits how many chain nodes are
            // visited to _iFreeConns.
            int count;
            // First look for a free CONNWRAPPER, update the pool if found.

            if (!connection._bPopulatingPool && pPool._iFreeConns > 0)
            {
                if (bProbe)
                {
                    ulSelectMask |= (ulong)probePointConnOpen.FreeConnectionsThereMatchXASettings;
                }
                // The search starts at the chain head because free connections sit at the front:
                // Close moves a freed connection to the head and new connections are appended at
                // the tail.
                pConn = pPool._pFirstConn;
                // A caller that is not XA and not trusted takes the head free connection directly,
                // unless that one is marked _bFreeIfIdle. Otherwise matching is needed; when
                // _bPoolingNoXA is set, no match is tried, bconnFound stays false and a new
                // connection is made.
                if (bXA || ppSettings._bTrusted || pConn._bFreeIfIdle)
                {
                    if (bProbe)
                    {
                        ulSelectMask |= (ulong)probePointConnOpen.XAConnectionOrTrustedConnect;
                    }
                    if (!_bPoolingNoXA)
                    {
                        if (bProbe)
                        {
                            ulSelectMask |= (ulong)probePointConnOpen.NoXANoTrust;
                        }
                        // First pass looks for an exact transaction match: the same xID
                        // (Guid.Empty matches Guid.Empty), not _bFreeIfIdle, and for trusted
                        // callers the same end-user id and password as the connection's
                        // trusted-context user. Example: caller xID G and free chain A(G2),
                        // B(empty), C(G) picks C.
                        for (count = 0; count < pPool._iFreeConns && !bconnFound; count++)
                        {                           
                            // callback function to Retry XA_OPEN
                            pConn.CheckXACallbackFlag();

                            if (pConn._xID == xID && !pConn._bFreeIfIdle
                                && (!ppSettings._bTrusted || (ppSettings.userid == pConn._szTCEndUserUID
                                    && ppSettings._szPwd == pConn._szTCEndUserPwd)))
                            {
                                bconnFound = true;
                            }
                            else
                            {
                                if (bProbe)
                                {
                                    DB2Trace.PDData1(446824532u, 101u,
                                        6u, 0, pConn._xID);
                                }
                                pConn = pConn._pNextConn;
                            }
                        }

                        if (!bconnFound)
                        {
                            if (bProbe)
                            {
                                ulSelectMask |= (ulong)probePointConnOpen.GetNonXAConnection;
                            }
                            // Second pass takes any free connection carrying no transaction id.
                            // Example: caller xID G3 and the chain above picks B. Because the
                            // caller has an id, bEnlisted is then set so B is tied to G3 later.
                            pConn = pPool._pFirstConn;
                            for (count = 0; count < pPool._iFreeConns; count++)
                            {
                                if (pConn._xID == Guid.Empty && !pConn._bFreeIfIdle)
                                {
                                    bconnFound = true;
                                    break;
                                }
                                pConn = pConn._pNextConn;
                            }
                            if (xID != Guid.Empty)
                            {
                                bEnlisted = true;
                            }
                        }
                        if (bProbe)
                        {
                            DB2Trace.PDData1(446824532u, 103u,
                                        34u, 0, bEnlisted);
                        }
                    }
                }
                else
                {
                    bconnFound = true;
                }
                if (bconnFound)
                {
                    // The chosen connection is passed to UpdatePool while the pool lock is still
                    // held.
                    pPool.UpdatePool(pConn);
                }
            }

            // Not found, check if we reached maximum pooled connections
            if (!bconnFound)
            {
                if (bProbe)
                {
                    ulSelectMask |= (ulong)probePointConnOpen.ReachedMaxForPool;
                }
                // Waiting happens only when pooling is on, a maximum is set (0 means no limit) and
                // the pool already holds that many connections. Example: maximum 5 with 5
                // connections, none matching, enters the loop below.
                if (_bPooling && pPool._iMaxPoolSize != 0 && pPool._iPoolConns >= pPool._iMaxPoolSize)
                {
                    //Populating MIN size here - do nothing just continue and make the connection

                    if(connection._bPopulatingPool)
                        ADP.TraceException(new Exception("Populating full pool"));
                    // Becomes true once the loop has released the pool lock to sleep. The next
                    // iteration must then take the lock again, and a timeout exit must not unlock
                    // a lock it does not hold.
                    bool isLockedTwice = false;
                    // The deadline is now plus the connection timeout in seconds. Example: a
                    // timeout of 15 allows roughly 150 rounds of 100 ms sleeps before PoolFull is
                    // thrown.
                    DateTime waitUntil = System.DateTime.Now.AddSeconds(ppSettings._iConnectionTimeout);

                    //  Spin until we received a cached connection or timeout expires.
                    while (true)
                    {
                        // The deadline is checked before anything else, so an expired wait fails
                        // at once even if a connection has just been freed.
                        if (waitUntil.Subtract(System.DateTime.Now).TotalMilliseconds <= 0)
                        {
                            if (bProbe)
                            {
                                DB2Trace.PDData1(446824532u, 207u,
                                13u, 0, pPool._iMaxPoolSize);
                            }
                            // Unlock the pool before throwing exception.
                            if ( ! isLockedTwice ) 
                                pPool.UnlockPool();
                            throw ADP.PoolFull ();
                        }

                        //Attempt to wait the remainder of the timeout
                        if (isLockedTwice)
                        {
                            // The lock is taken again with the time left as its limit. A false
                            // result means it was not acquired in time, which is also reported as
                            // PoolFull.
                            bool bl=pPool.LockPool(waitUntil.Subtract(System.DateTime.Now));
                            if (bl == false)
                                throw ADP.PoolFull ();
                        }

                        // If this is the first time this connection was processed or we have available connection in pool, spin through.
                        if (pPool._iPoolConns < pPool._iMaxPoolSize || pPool._iFreeConns > 0)
                        {					
                            // The same two-pass search as above, repeated under the lock after
                            // waiting, because other threads may have freed connections meanwhile.
                            if (pPool._iFreeConns > 0)
                            {
                                if (bProbe)
                                {
                                    ulSelectMask |= (ulong)probePointConnOpen.CheckFreeCons;
                                }
                                pConn = pPool._pFirstConn;

                                if (bXA || ppSettings._bTrusted || pConn._bFreeIfIdle)
                                {
                                    if (bProbe)
                                    {
                                        ulSelectMask |= (ulong)probePointConnOpen.ConnIsMatchOrTrusted;
                                    }

                                    if (!_bPoolingNoXA)
                                    {
                                        if (bProbe)
                                        {
                                            ulSelectMask |= (ulong)probePointConnOpen.NoXaNoTrust;
                                        }
                                        for (count = 0; count < pPool._iFreeConns && !bconnFound; count++)
                                        {
                                            // callback function to Retry XA_OPEN
                                            pConn.CheckXACallbackFlag();

                                            if (pConn._xID == xID && !pConn._bFreeIfIdle
                                                && (!ppSettings._bTrusted || (ppSettings.userid == pConn._szTCEndUserUID
                                                    && ppSettings._szPwd == pConn._szTCEndUserPwd)))
                                            {
                                                bconnFound = true;
                                            }
                                            else
                                            {
                                                if (bProbe)
                                                {
                                                    DB2Trace.PDData1(446824532u, 101u,
                                                        6u, 0, pConn._xID);
                                                }
                                                pConn = pConn._pNextConn;
                                            }
                                        }
                                        if (!bconnFound)
                                        {
                                            if (bProbe)
                                            {
                                                ulSelectMask |= (ulong)probePointConnOpen.NoXATrustMatch;
                                            }
                                            pConn = pPool._pFirstConn;
                                            for (count = 0; count < pPool._iFreeConns; count++)
                                            {
                                                if (pConn._xID == Guid.Empty && !pConn._bFreeIfIdle)
                                                {
                                                    bconnFound = true;
                                                    break;
                                                }
                                                pConn = pConn._pNextConn;
                                            }
                                            if (xID != Guid.Empty)
                                            {
                                                bEnlisted = true;
                                            }
                                        }
                                        if (bProbe)
                                        {
                                            DB2Trace.PDData1(446824532u, 103u,
                                                        34u, 0, bEnlisted);
                                        }
                                    }
                                }
                                else
                                {
                                    bconnFound = true;
                                }
                                if (bconnFound)
                                {
                                    pPool.UpdatePool(pConn);
                                }
                            }
                            // The loop ends here whether or not a match was found; when none was,
                            // bconnFound stays false and a new connection is created below.
                            break;
                        }
                        else
                        {
                            // The pool lock is released while sleeping so that Close on other
                            // threads can return connections and lower the counts checked above.
                            pPool.UnlockPool();
                            isLockedTwice = true;
                            System.Threading.Thread.Sleep(100);
                        }
                    } // end wait loop
                }
            }

            // If there was no connection found to reuse, then create a new one.
            if (!bconnFound)
            {
                // Create socket, handles, and also connect to database
                try
                {
                    // The wrapper is built while the pool lock is still held. If that fails, the
                    // lock is released before the exception is rethrown through
                    // ADP.TraceException.
                    pConn = new DB2ConnWrapper (pPool, bXA);
                }
                catch (Exception e)
                {
                    pPool.UnlockPool();
                    throw ADP.TraceException (e);
                }
                if (DB2Trace.IsTraceOn())
                {
                    ValidatePool (pPool, 900, 84u);
                }
                // The count goes up before the lock is released for the slow connect, so
                // concurrent openers already count this connection toward the maximum. The catch
                // below lowers it again if the connect fails.
                pPool._iPoolConns++;
                pPool.UnlockPool();
                try
                {
                    // The physical connect runs without the pool lock. Connection timeout and
                    // server code page are passed by ref, so the settings may come back changed.
                    pConn.Open (szConnectionString, ppSettingsInternal._iIsoLevel ,
                        connection, ref ppSettings._iConnectionTimeout, ref ppSettings._iServerCP);
                }
                catch (Exception e)
                {
                    // Undoes the early increment under the lock, so a failed connect leaves
                    // _iPoolConns as it was.
                    pPool.LockPool();
                    pPool._iPoolConns--;
                    pPool.UnlockPool();
                    throw e;
                }
                pPool.LockPool();
                if (DB2Trace.IsTraceOn())
                {
                    ValidatePool (pPool, 910, 84u);
                }

                // A new XA connection is tied to the caller's transaction later unless enlistment
                // is skipped, as it is for populator opens.
                if (bXA && !ppSettingsInternal._bSkipEnlist) bEnlisted = true;

                // Insert pConn on the LAST position of the free-XT-in-pool chain
                if (pPool._pLastConn != null)
                {
                    // The new, in-use connection goes to the tail behind the free ones, keeping
                    // the free connections as the first _iFreeConns entries. Example: [F1, F2, U1]
                    // with two free becomes [F1, F2, U1, N].
                    pPool._pLastConn._pNextConn = pConn;
                }

                pConn._pPrevConn = pPool._pLastConn;
                pConn._pNextConn = null;
                pPool._pLastConn = pConn;

                // When the chain was empty, the new connection is also the head.
                if (pPool._pFirstConn == null)
                {
                    if (bProbe)
                    {
                        ulSelectMask |= (ulong)probePointConnOpen.PoolFirstPoolConn;
                    }
                    pPool._pFirstConn = pConn;
                }
                if (DB2Trace.IsTraceOn())
                {
                    ValidatePool (pPool, 940, 84u);
                }
                if (_bPoolDumpReal)
                {
                    DumpPool(_buffer);
                }
            }

            // From here the connection object owns the wrapper: it is marked open and gets the
            // native handle that later calls on it use.
            pConn._bInuse = true;

            connection._dbcWrapper._isOpen = true;
            connection.state = ConnectionState.Open;

            // Fill in the new handle!!
            connection._dbcWrapper._pConn = pConn;
            connection._dbcWrapper._dbc = pConn._hDbc;

            //assign cached USRLIBL value to a pool
            if (connection._cacheUsrliblSet)
            {
                // USRLIBL caching is kept per pool. The connection's pending set and clear
                // requests are applied to the pool once, and their flags are reset so they are not
                // applied twice.
                pConn._pPool.CacheUSRLIBLValue = connection._cacheUsrlibl;
                connection._cacheUsrliblSet = false;
            }
            //clear cached USRLIBL value for a pool
            if (connection._clearUsrliblCache)
            {
                pConn._pPool.USRLIBLCache = string.Empty;
                connection._clearUsrliblCache = false;
            }

            // Pool lock released. The remaining setup runs only against this connection's handle,
            // apart from reading _bPooling and the pool's counts and server type.
            pPool.UnlockPool();

            // SwitchUser runs for every trusted connection except one that is XA, not newly
            // enlisted, not skipping enlistment, and already carries the same end-user id and
            // password. That is the case of a first-pass match on the caller's own transaction.
            if ( ppSettings._bTrusted && 
                 (!bXA || bEnlisted || ppSettingsInternal._bSkipEnlist || 
                  (ppSettings.userid != pConn._szTCEndUserUID || 
                   ppSettings._szPwd != pConn._szTCEndUserPwd)) )
            {
                try
                {
                    if (bProbe)
                    {
                        DB2Trace.PDData2(446824532u, 950u,
                            6u, 0, pConn._xID, 6u, 0, ppSettings.userid);
                    }
                    SwitchUser(pConn, connection);
                }
                catch
                {
                    // If switching the user fails, the connection is marked as errored before
                    // Close, and the original exception is rethrown.
                    connection._bError = true;
                    connection.Close();
                    throw;
                }
            }

            // Only reused connections reach this block. A new connection has just been opened with
            // the requested isolation level passed to pConn.Open.
            if (bconnFound)
            {
                connection._isConnFromPool = true;

                if (bProbe)
                {
                    ulSelectMask |= (ulong)probePointConnOpen.CheckIfConnIsolLevNeedsSet;
                }
                // every connection must store the current isolation level!
                // If conn is a pooled connection, the DB2Connection may not have the
                // param of the connection pool.
                connection._default_isolevel = pPool._default_isolevel;
                // Determine the (if specified) isolation level we should/(want to) carry for this connection.
                // In order to surpress multiple SET_ISOLATION_LEVEL calls.
                if (ppSettingsInternal._iIsoLevel != System.Data.IsolationLevel.Unspecified)
                {
                    if (bProbe)
                    {
                        ulSelectMask |= (ulong)probePointConnOpen.NeedToSetNoneDefaultIsolLeve;
                    }
                    // An explicit isolation level is applied to the handle on every reuse, because
                    // a pooled connection may still carry the level left by its previous user.
                    connection.SetIsolationLevel(ppSettingsInternal._iIsoLevel, pConn._hDbc);
                }
                else 
                {
                    // set current isolation equal to default isolation
                    if (bProbe)
                    {
                        ulSelectMask |= (ulong)probePointConnOpen.NeedToSetDefaultIsolLevel;
                    }
                    connection._current_isolevel = connection._default_isolevel;
                }
                
                // A copy of the connection's client-info struct: it must be an unmanaged value
                // type for its address to be taken below, so filling in pointers and lengths
                // leaves connection._SetiInfoStruct unchanged.
                DB2NmpSetiInfo properties = connection._SetiInfoStruct;
                // If no properties are set, bitmask will have the value of 0. No need to make call.
                if (properties.bitMask > 0)
                {
                    // A null client value is sent as a single space, so every pointer below refers
                    // to a non-empty string.
                    string ClientUser = (connection._ClientUser == null ? " " : connection._ClientUser);
                    string WkstnName  = (connection._ClientWorkStation == null ? " " : connection._ClientWorkStation);
                    string AccStr     = (connection._ClientAccountingInformation == null ? " " : connection._ClientAccountingInformation);
                    string ApplName   = (connection._ClientApplicationInformation == null ? " " : connection._ClientApplicationInformation);
                    string PrgName    = (connection._ClientProgramName == null ? " " : connection._ClientProgramName);
                    string PrgId      = (connection._ClientProgramID == null ? " " : connection._ClientProgramID);
                    
                   
                    // Strings must not be moved by GC while the native call uses them,
                    // so they are pinned below.

                    properties.ClientUserLen = ClientUser.Length * 2;
                    // The lengths are in bytes: each .NET char is a two-byte UTF-16 unit. Example:
                    // "app1" gives 4 * 2 = 8.
                    properties.WkstnNameLen  = WkstnName.Length * 2;
                    properties.AccStrLen	 = AccStr.Length * 2;
                    properties.ApplNameLen	 = ApplName.Length * 2;
                    properties.PrgNameLen    = PrgName.Length * 2;
                    properties.PrgIdLen      = PrgId.Length * 2;
                    // pFirst points at the local copy itself, so the pointer fields assigned
                    // inside the fixed block are visible through it when the native call reads it.
                    DB2NmpSetiInfo* pFirst = &properties;

                    // Fix the pointers of the string in memory
                    fixed (char* pClientUser = ClientUser,
                            pWkstnName = WkstnName,
                            pAccStr = AccStr,
                            pApplName = ApplName,
                            pPrgName =  PrgName,
                            pPrgId =  PrgId)
                    
                    {
                        // Create an fixed pointer pointing to the base of unsafe string array.
                        // This call is necessary since we are pinning a memory region and need
                        // to set the proper pointer
                        properties.ClientUser = (IntPtr) pClientUser;
                        // These pointers are valid only while the fixed block pins the strings,
                        // which is why the native call is made inside it.
                        properties.WkstnName  = (IntPtr) pWkstnName;
                        properties.AccStr     = (IntPtr) pAccStr;
                        properties.ApplName   = (IntPtr) pApplName;
                        properties.PrgName    = (IntPtr) pPrgName;
                        properties.PrgId      = (IntPtr) pPrgId;

                        rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.nmpSetSetiInfo(pConn._hDbc, pFirst);
                    }
                    if ( ! (rc == DB232.RETCODE.SUCCESS))
                    {
                        // The error is built from the handle's diagnostics, and the connection is
                        // marked errored and closed before the exception is thrown.
                        Exception e = DB2Connection.HandleErrorStatic(pConn._hDbc, DB232.SQL_HANDLE.DBC, rc, null);
                        connection._bError = true;
                        connection.Close();
                        throw e;
                    }            
                }

                rc = DB232.RETCODE.SUCCESS;
                try
                {
                    // Attribute 3010 gets 1 or 0 from _bRetryParameterBindingOnError. A
                    // non-success code goes through HandleError, and any exception is rethrown
                    // through ADP.TraceException.
                    rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLSetConnectAttrW (pConn._hDbc,
                        3010, (IntPtr)((connection._bRetryParameterBindingOnError)?1:0), -6);
                    if (rc != DB232.RETCODE.SUCCESS)
                    {
                        connection.HandleError(pConn._hDbc, DB232.SQL_HANDLE.DBC, rc);
                    }
                }
                catch (Exception e)
                {
                    throw ADP.TraceException (e);
                }
            }
            else
            {
                connection._isConnFromPool = false;
            }
            // With pooling off, the next Close frees this connection physically. Populator
            // connections are kept regardless, and capture mode below forces freeing again.
            pConn._bFreeOnClose = !_bPooling;

            // If we are a connection pool maker, set bFreeOnClose to FALSE so the connection
            // is repooled.
            if (connection._bPopulatingPool)
            {
                // A populator open must leave its connection in the pool on Close, because filling
                // the pool to its minimum is the point of that open.
                pConn._bFreeOnClose = false;
            }
            // Save the connection reset information
            pConn._bReset = ppSettingsInternal._bReset;

            // Save the connection lifetime information
            pConn._iLifetime = ppSettingsInternal._iLifetime;

            // Add support for System Naming
            try
            {
                // Attribute 3017 is set on every open, to 1 or 0. A failure counts only when
                // turning system naming on; when it is off, both a bad return code and an
                // exception are ignored.
                rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLSetConnectAttrW(pConn._hDbc, 3017, (IntPtr)((connection._bSystemNaming)?1:0), -6);
                
                // If we attempt to turn on SystemNaming and it fails, raise an error immediately
                if (connection._bSystemNaming == true)
                {
                    if (rc != DB232.RETCODE.SUCCESS)
                    {
                        connection.HandleError(pConn._hDbc, DB232.SQL_HANDLE.DBC, rc);
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are swallowed when system naming is off, so a server that rejects the
                // attribute can still be used with default naming.
                if (connection._bSystemNaming == true)
                {
                    throw ADP.TraceException (e);
                }
            }

            // If we create new connection and bXA is true, switch to cicrorized mode.
            // But check if the flag that tells us to skip this process is true
            // and the pool is XA-compliant
            if (bEnlisted)
            {
                if (bProbe)
                {
                    ulSelectMask |= (ulong)probePointConnOpen.BXAIsTrueMicrosoftInternalTypeMode;
                }
                // The connection takes the caller's transaction id, so later opens in the same
                // transaction find it in the first search pass.
                pConn._xID = xID;

                // Open a microsoft type connection...
                if (bProbe)
                {
                    DB2Trace.PDData1(446824532u, 159u,
                        6u, 0, pConn._xID);
                }

                rc = DB232.RETCODE.SUCCESS;
                IntPtr ptrToData = IntPtr.Zero;
                try
                {
                    // GetIUnknownForObject adds a COM reference to the transaction object; the
                    // finally block releases it whether or not the attribute call succeeds.
                    ptrToData = System.Runtime.InteropServices.Marshal.GetIUnknownForObject(mITransaction);
                   
                    rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLSetConnectAttrW (pConn._hDbc,
                        1207, ptrToData, 0);
                    if (rc != DB232.RETCODE.SUCCESS)
                    {
                        connection.HandleError(pConn._hDbc, DB232.SQL_HANDLE.DBC, rc);
                    }
                    // Reached only after the attribute call and HandleError have returned without
                    // throwing.
                    connection._bIsEnlistedInDTC  = true;
                }
                catch (Exception e)
                {
                    throw ADP.TraceException (e);
                }
                finally
                {
                    if (bProbe)
                    {
                        DB2Trace.PDData1(446824532u, 209u,
                            13u, 0, rc);
                    }
                    if (ptrToData != IntPtr.Zero)
                    {
                        // Marshal.Release returns the remaining reference count. A negative value
                        // is only logged as a warning and does not stop Open.
                        int tmpInt = Marshal.Release(ptrToData);
                        if (tmpInt < 0)
                        {
                            string tmpStr =
                                "ConnPool.Open - Marshal.Release  returned refCount of "
                                + tmpInt.ToString()
                                + " (it must be 0 or greater!) ";

                            LogEntry (tmpStr, System.Diagnostics.EventLogEntryType.Warning);
                        }
                    }
                }
            }
            else if (bXA && ppSettingsInternal._bSkipEnlist)
            {
                rc = DB232.RETCODE.SUCCESS;
                try
                {
                    // XA connections that skip enlistment set attribute 2515 with a zero pointer
                    // instead of passing a transaction object.
                    rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLSetConnectAttrW(pConn._hDbc,
                        2515, IntPtr.Zero, 0);
                    if (rc != DB232.RETCODE.SUCCESS)
                    {                        
                        connection.HandleError(pConn._hDbc, DB232.SQL_HANDLE.DBC, rc);
                    }
                }
                catch (Exception e)
                {
                    throw ADP.TraceException (e);
                }
            }

            // Attribute 2552 is set for every server type the pool has recorded except 0, IDS, VM
            // and VSE.
            if (pPool.eServerType != 0
                && pPool.eServerType != DB2ServerTypes.DB2_IDS
                && pPool.eServerType != DB2ServerTypes.DB2_VM
                && pPool.eServerType != DB2ServerTypes.DB2_VSE)
            {
                rc = DB232.RETCODE.SUCCESS;
                try
                {
                    rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLSetConnectAttrW(pConn._hDbc,
                        2552, System.IntPtr.Zero, 0);
                    if (rc != DB232.RETCODE.SUCCESS)
                    {
                        connection.HandleError(pConn._hDbc, DB232.SQL_HANDLE.DBC, rc);
                    }
                }
                catch (Exception e)
                {
                    throw ADP.TraceException (e);
                }
            }
            if( _bPoolDump)
            {
                DumpPool (_buffer);
            }

            // After each open, if the pool holds fewer than its minimum and no populator thread is
            // alive, a new thread fills it. Example: minimum 10 with 3 connections starts
            // PopulateThisPool, unless an earlier one is still running.
            if ( pPool._iPoolConns < pPool._iMinPoolSize && (pPool._populatorThread == null ||  ! pPool._populatorThread.IsAlive))
            {
                //start the populator thread here
                ThreadedPoolProcessor threadedPoolProcessor = new ThreadedPoolProcessor (pPool, connection);
                pPool._populatorThread = new Thread (new ThreadStart(threadedPoolProcessor.PopulateThisPool));
                pPool._populatorThread.Start();
            }

            // test connections are put in pool with free on close
            if (ppSettingsInternal._bpqCaptureOn)
            {
                // Capture mode always frees the connection on Close, overriding both the pooling
                // and the populator settings above.
                pConn._bFreeOnClose = true;
            }

            // The caller gets the wrapper through ppConn, which is what Close, IsXAConnection and
            // IsXa_and_InTrans take back as their object argument.
            ppConn = pConn;

            if (bProbe)
            {
                DB2Trace.PDExit1(446824532u,
                                    0, ulSelectMask, 1u, 0, pConn._hDbc);

            }

            return pConn._hDbc;
        }
        /// <include file='../doc/DB2ConnPool.uex' path='docs/doc[@for="DB2ConnPool.IsXAConnection"]/*' />
        internal static bool IsXAConnection (Object pObject)
        {
            // The object must be the DB2ConnWrapper handed out by Open; the cast throws for any
            // other type.
            DB2ConnWrapper pConn =
                (DB2ConnWrapper) pObject;
            return pConn._bXA;
        }
        /// <include file='../doc/DB2ConnPool.uex' path='docs/doc[@for="DB2ConnPool.IsXa_and_InTrans"]/*' />
        internal static bool IsXa_and_InTrans (Object pObject)
        {
            DB2ConnWrapper pConn =
                (DB2ConnWrapper) pObject;
            // True only for an XA connection that currently carries a transaction id; Open sets
            // that id when it enlists a connection.
            if (pConn._bXA && pConn._xID != Guid.Empty)
                return true;
            else
                return false;
        }
#region PUBLIC_METHODS
        // Close connection by either freeing C connection for pooling or
        // disconnect the connection physically. The connection also looses its
        // pool connection handle.
        /// <include file='../doc/DB2ConnPool.uex' path='docs/doc[@for="DB2ConnPool.Close"]/*' />
        [System.Security.SecuritySafeCritical]
        internal unsafe void Close(object pObject, bool bError, bool bFlushPool)
        {
            // pObject must be a wrapper handed out by Open. bError and bFlushPool together choose
            // between pooling, flushing the whole pool, and a physical close.
            DB2ConnWrapper pConn =
                (DB2ConnWrapper) pObject;
            Exception closeException = null;

            bool  bProbe = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong ulSelectMask = (ulong)0;

            if(bProbe)
            {
                DB2Trace.PDEntry (446824533u);
            }

            if (bProbe)
            {
                DB2Trace.PDData1(446824533u, 10u,
                                1u, 0, pConn._hDbc);

            }
            
            // A zero handle means there is nothing to close, so only the dump and the thrown
            // exception below can still happen.
            if (pConn._hDbc != System.IntPtr.Zero)
            {
                if (_bPoolMemDump)
                {
                    DumpMemDebugInfo ();
                }

                DB2ConnPoolWrapper pPool =
                    pConn._pPool;
                // A wrapper with no pool is closed physically at once, without taking any lock.
                if (pPool != null)
                {
                    DB232.RETCODE rc;

                    // remainder of this method is actually processing a pooled connection.
                    if (pConn._bRollbackOnDisconnect)
                    {
                        if (bProbe)
                        {
                            DB2Trace.PDData1(446824533u, 20u,
                                            34u, 0, pConn._bRollbackOnDisconnect);
                        }
                        // The rollback uses the standard SQLEndTran call on the connection handle.
                        // A failure does not stop the close; it is kept and thrown at the end.
                        rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLEndTran((short)DB232.SQL_HANDLE.DBC, pConn._hDbc, (short)DB232.SQL_TXN.ROLLBACK);

                        if (rc != DB232.RETCODE.SUCCESS)
                        {
                            closeException = DB2Connection.HandleErrorStatic (
                                pConn._hDbc, DB232.SQL_HANDLE.DBC,
                                rc, null);
                        }
                    }

                    // if any nmpSetSetiInfo is used in OPEN,
                    // reset the value here because we lock the pool.

                    if (pConn._SetiInfoBitMask > 0)
                    {                           
                        // The client-info fields set in Open are cleared using the same bitmask,
                        // with each field pointing to one space. This happens before the pool lock
                        // is taken.
                        String str = " ";
                        DB2NmpSetiInfo properties;  
                        properties = new DB2NmpSetiInfo(); 
                        properties.bitMask = pConn._SetiInfoBitMask;
                        properties.ClientUserLen = str.Length;
                        properties.WkstnNameLen  = str.Length;
                        properties.AccStrLen     = str.Length;
                        properties.ApplNameLen   = str.Length;
                        properties.PrgNameLen    = str.Length;
                        properties.PrgIdLen      = str.Length;
                        DB2NmpSetiInfo* pFirst = &properties;

                        rc = DB232.RETCODE.SUCCESS;

                        // Fix the pointers of the string in memory
                        fixed (char* pStr = str)

                        {
                            // Create an fixed pointer pointing to the base of unsafe string array.
                            // This call is necessary since we are pinning a memory region and need
                            // to set the proper pointer
                            properties.ClientUser = (IntPtr) pStr;
                            properties.WkstnName  = (IntPtr) pStr;
                            properties.AccStr     = (IntPtr) pStr;
                            properties.ApplName   = (IntPtr) pStr;
                            properties.PrgName    = (IntPtr) pStr;
                            properties.PrgId      = (IntPtr) pStr;

                            rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.nmpSetSetiInfo(pConn._hDbc, pFirst);
                        }
                        if ( ! (rc == DB232.RETCODE.SUCCESS))
                        {
                            closeException = DB2Connection.HandleErrorStatic(pConn._hDbc, DB232.SQL_HANDLE.DBC, rc, null);
                        }
                        // Cleared whether or not the reset call succeeded, so the next Close does
                        // not repeat it unless Open sets client info again.
                        pConn._SetiInfoBitMask=0;
                    }

                    // Each branch below releases this lock: the pooling branch by UnlockPool, the
                    // flush branch before starting its thread, and the last branch inside
                    // RealClose.
                    pPool.LockPool();

                    if (DB2Trace.IsTraceOn())
                    {
                        ValidatePool (pPool, 810, 85u);
                        if (bProbe)
                        {
                            DB2Trace.PDData1(446824533u, (uint) pConn._hDbc.ToInt32(),
                                            6u, 0, "PROBE ONLY");
                        }
                    }

                    // The connection goes back to the pool only when it is not marked
                    // free-on-close, no error occurred and no reset was requested. Its idle time
                    // is set to the lifetime, or to 60 when the lifetime is -1; example: lifetime
                    // 30 gives 30.
                    if (!pConn._bFreeOnClose && !bError && !pConn._bReset)
                    {
                        // Update independenly from the previous in-use state
                        pConn._bInuse = false;
                        // reserting the close time to lifetime if lifetime is
                        // not set to 0(Indefinite)
                        if (pConn._iLifetime == -1)
                            pConn._iCloseTimeLeft = 60;
                        else
                            pConn._iCloseTimeLeft = pConn._iLifetime;
                        // Move conn object from the end to the beginning to make use of the last recently used order
                        if (pConn._pPrevConn != null)
                        {
                            if (bProbe)
                            {
                                DB2Trace.PDData2(446824533u, 105u,
                                    1u, 0, pPool._pFirstConn._hDbc,
                                    1u, 0, pPool._pLastConn._hDbc);
                            }

                            // The connection is unlinked and reinserted at the head, so free
                            // connections gather at the front with the most recently freed first.
                            // When _pPrevConn is null it is already the head and stays in place.
                            pConn._pPrevConn._pNextConn = pConn._pNextConn;

                            if (pConn._pNextConn != null)
                            {
                                pConn._pNextConn._pPrevConn = pConn._pPrevConn;
                            }

                            if (pPool._pLastConn == pConn)
                            {
                                pPool._pLastConn = pConn._pPrevConn;
                            }

                            // pPool._pFirstConn cannot be null here, since pConn had a
                            // predecessor, so setting its _pPrevConn below is safe.
                            pConn._pNextConn = pPool._pFirstConn;
                            pConn._pPrevConn = null;

                            pPool._pFirstConn._pPrevConn = pConn;
                            pPool._pFirstConn = pConn;

                            if (bProbe)
                            {
                                DB2Trace.PDData2(446824533u, 106u,
                                    1u, 0, pPool._pFirstConn._hDbc,
                                    1u, 0, pPool._pLastConn._hDbc);
                            }
                        }

                        // Together with the head insertion above, this keeps the first _iFreeConns
                        // chain entries free, which the search loops in Open rely on.
                        pPool._iFreeConns ++;
                
                        // Perf Counters enhancements
                        if (_bPerfCounters)
                        {
                            // The pooled-connection count is shared by all pools, so it is raised
                            // with Interlocked.
                            System.Threading.Interlocked.Increment(ref _iPooledConnections);
                            perfCounterPooledConnections.RawValue = (long)_iPooledConnections;

                            // The peak counter only ever rises, to the highest pooled count seen
                            // so far.
                            if (_iPooledConnections > _iPeakPooled)
                            {
                                _iPeakPooled = _iPooledConnections;
                                perfCounterMaxPooledConnections.RawValue = (long)_iPeakPooled;
                            }
                        }

                        if (DB2Trace.IsTraceOn())
                        {
                            ValidatePool (pPool, 830, 85u);
                        }

                        pPool.UnlockPool();
                    }
                    else if(!pConn._bFreeOnClose && bError && bFlushPool)
                    {
                        //flush all connections in the pool
                        // Update independenly from the previous in-use state
                        pConn._bInuse = false;
                        
                        // The failing connection is counted free and marked not in use first, so
                        // it is moved out of the pool with the other idle connections.
                        pPool._iFreeConns ++;
                        
                        // The detached pool has a single-space key and no next pool and is never
                        // linked into _pFirstPool, so no Open can find it.
                        DB2ConnPoolWrapper pNewPool =
                            new DB2ConnPoolWrapper (" ",null);
                
                        //Transfer all other connections from pPool to newPool
                        pConn=pPool._pFirstConn;
                        // Each idle connection is moved to the tail of pNewPool, and the walk
                        // restarts at pPool's head because the head has changed. In-use ones stay.
                        // Example: [A idle, B busy, C idle] leaves B in pPool and gives pNewPool
                        // [A, C].
                        while (pConn != null)
                        {
                            if (!pConn._bInuse)
                            {
                                pPool._iFreeConns--;
                                pPool._iPoolConns--;
                                // UnLinkConn uses pConn._pPool, so the connection is unlinked from
                                // the old pool before it is assigned to pNewPool.
                                UnLinkConn(pConn);
                                pConn._pPool = pNewPool;
                        
                                // Inserting pConn to the end of the pool is legacy code!
                                if (pNewPool._pLastConn != null)
                                {
                                    pNewPool._pLastConn._pNextConn = pConn;
                                }

                                pConn._pPrevConn = pNewPool._pLastConn;
                                pConn._pNextConn = null;
                                pNewPool._pLastConn = pConn;

                                if (pNewPool._pFirstConn == null)
                                {
                                    pNewPool._pFirstConn = pConn;
                                }   
                                pNewPool._iFreeConns++;
                                pNewPool._iPoolConns++;
                                pConn=pPool._pFirstConn;        
                            }else
                            {
                                //So later when we close this connection, it will be cleaned up.
                                pConn._bFreeOnClose = true;

                                // In-use connections stay linked in pPool. Because they are now
                                // marked free-on-close, their own Close takes the RealClose
                                // branch.
                                pConn = pConn._pNextConn;
                            }
                        }
                        //start the cleanup thread here                        
                        ThreadedPoolProcessor threadedPoolProcessor = new ThreadedPoolProcessor(pNewPool);                        
                        // The flusher thread is created under the lock but started only after the
                        // lock is released.
                        Thread flusherThread=new Thread(new ThreadStart(threadedPoolProcessor.FlushThisPool));                        
                        pPool.UnlockPool();
                        flusherThread.Start();
                    }else
                    {
                        // Errors without a flush request, reset requests and free-on-close
                        // connections are closed physically. RealClose releases the pool lock.
                        RealClose(pConn, _buffer);
                    }
                }
                else
                {
                    // Reached only when the wrapper has no pool, so RealClose takes no
                    // lock-related path.
                    RealClose(pConn, _buffer);
                }

                // When every connection in the pool is free, pending logging statistics are sent.
                // This is skipped during runtime shutdown.
                if (!Environment.HasShutdownStarted && _bCscIsPushDownEnabled)
                {
                    // If all connections are free/not doing anything, time to send any
                    // CSC logging statistics for this pool
                    if (pPool != null && pPool._iPoolConns == pPool._iFreeConns)
                    {
                        DB2CscConnection.SendLogStatistics();
                    }
                }
            }
            if( _bPoolDump)
            {
                DumpPool (_buffer);
            }

            // A rollback or client-info reset failure is thrown only after the connection has been
            // pooled, moved or closed, so the pool state is already consistent. In that case the
            // exit trace is not written.
            if (closeException != null)
                throw closeException;

            if(bProbe)
            {
                DB2Trace.PDExit(446824533u, 0, ulSelectMask);
            }
        }
#endregion
#region PRIVATE_METHODS
        // Removes a connection from the connection chain of its pool.
        private static void UnLinkConn(DB2ConnWrapper pConn)
        {
            // Fixes the neighbours, or the pool's head and tail, around pConn. Pool counts and
            // pConn's own links are left unchanged.
            DB2ConnPoolWrapper pPool = pConn._pPool;

            if (pConn._pPrevConn != null)
            {
                pConn._pPrevConn._pNextConn = pConn._pNextConn;
            }
            else
            {
                // No predecessor means pConn was the head, so its successor becomes the new head.
                pPool._pFirstConn = pConn._pNextConn;
            }
            if (pConn._pNextConn != null)
            {
                pConn._pNextConn._pPrevConn = pConn._pPrevConn;
            }
            else
            {
                // No successor means pConn was the tail, so its predecessor becomes the new tail,
                // or null when the chain is now empty.
                pPool._pLastConn = pConn._pPrevConn;
            }
        }

        // This method does the physical closing of a connection inside a connection pool!
        private static void RealClose (DB2ConnWrapper pConn,  CNativeBuffer buffer)
        {
            // When the connection has a pool, the caller must already hold that pool's lock. It is
            // released here after unlinking and lowering the count.
            DB2ConnPoolWrapper pPool =
                    pConn._pPool;

            bool  bProbe = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
            ulong ulSelectMask = (ulong)0;

            if(bProbe)
            {
                DB2Trace.PDEntry(446824557u);
            }

            if (pPool != null)
            {
                if (DB2Trace.IsTraceOn ())
                {
                    ValidatePool (pPool, 710, 109u);
                }

                // The connection is unlinked and uncounted under the lock, so a concurrent Open
                // never picks or counts a connection that is being closed.
                UnLinkConn (pConn);
                pPool._iPoolConns --;

                if (DB2Trace.IsTraceOn ())
                {
                    ValidatePool (pPool, 740, 109u);
                }
                // The lock is released before the physical close so other threads are not kept
                // waiting on the disconnect.
                pPool.UnlockPool ();
            }

            // The native disconnect runs outside any pool lock, after the connection has left the
            // chain.
            pConn.Close (false);
            if (_bPoolDumpReal && buffer!=null)
            {
                DumpPool (buffer);
            }

            if (bProbe)
            {
                DB2Trace.PDExit(446824557u, 0,
                                    ulSelectMask);
            }
        }

#endregion
        /// <summary>
        /// Compares the name with six lower-case password keyword constants by exact string
        /// equality, so callers must pass the keyword already lower-cased to get true.
        /// </summary>
        internal static bool isPasswordKeyword (string keyname)
        {
            if (
                      keyname == DB2ConnectionString.LowerCaseKEYWORDS.Password
                    ||keyname == DB2ConnectionString.LowerCaseKEYWORDS.pwd
                    ||keyname == DB2ConnectionString.LowerCaseKEYWORDS.TrustedContextSystemPassword
                    ||keyname == DB2ConnectionString.LowerCaseKEYWORDS.tcspwd
                    ||keyname == DB2ConnectionString.LowerCaseKEYWORDS.Trusted_Context_System_Password
                    ||keyname == DB2ConnectionString.LowerCaseKEYWORDS.NewPWD
               )
            {
                return true;
            }
            return false;
        }
    }
}
