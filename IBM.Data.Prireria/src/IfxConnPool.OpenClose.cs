using System;
using Microsoft.Win32;
using System.Data;
using System.Threading;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Diagnostics;
using IBM.Data.Prireria;
using System.Security.Permissions;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;

using System.EnterpriseServices;
using System.Runtime.InteropServices.ComTypes;
using IDtcTransaction = System.Transactions.IDtcTransaction;

namespace IBM.Data.Prireria
{
	#region Pool class
	public sealed partial class IfxConnPool
	{
        #region public

		/// <summary>
		/// Open finds the pool that matches the connection string and settings,
		/// creating it when needed, takes a free connection out of it or opens
		/// a new one, and returns the native connection handle.
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="szConnectionString"></param>
		/// <param name="ppSettings"></param>
		/// <param name="ppConn"></param>
		/// <returns></returns>
		[System.Security.SecuritySafeCritical]
		internal unsafe IntPtr Open ( IfxConnection connection ,
						ref string szConnectionString, 
						ref IfxConnSettings ppSettings,
                        ref object ppConn)
		{
            IfxConnPoolWrapper pPool;
			IfxConnWrapper pConn = null;
			bool bTrace = ((!Environment.HasShutdownStarted) && (IfxTrace.IsTraceOn()));
			ulong stackloc = 0;
			if (bTrace)
				IfxTrace.PDEntry(0x1aa20054);
			
			IfxConnSettingsInternal pSettingsInternal = connection._settingsInternal;

			bool bIsXA = false;
			bool bSetXID = false;
			bool bUseTMConnection = false;
			Guid xID = Guid.Empty;
			string userNameFromOs = null;
			object tx = null;
			Ifx32.RETCODE rc = Ifx32.RETCODE.SUCCESS;


			// we may retype the connection string to make tracing work better.
			if (szConnectionString == null)
			{
				// we use the connection string of the calling connection object
				// which will force seperate connection pools based on the connection settings.
				szConnectionString =
					ReplaceConnectionStringParms(connection, connection.connectionString, 
					ref ppSettings, ref pSettingsInternal, 
					connection.Attach);
			}

			if (_mInitException != null)
				throw _mInitException;

            // remember user id being used to gain access to the database
            // server.  
            connection._UserId = ppSettings.userid;
          
            if (!connection._bNullConnect)
            {
                if (bTrace)
                    stackloc |= 1;

                if (!connection._bPopulatingPool)
                {
                    // grab the transaction object, or null will be populated in the tx variable.
                    CheckInTransaction(pSettingsInternal, ref bIsXA, ref tx, ref xID);
                }
                else
                {
                    // the pool populator opens connections of the kind of the pool it fills
                    bIsXA = connection._bPopulatingXAPool;
                    pSettingsInternal._bSkipEnlist = bIsXA;
                }
            }
            
			// Pools are found and created under this process-wide mutex; it is released only after
			// the chosen pool's own lock is taken, so no other thread can change the pool list or
			// the chosen pool in between.
			_mEntirePool.WaitOne();

            // if the user id was not in the connection string, the o/s identity is used.
            // Only a pool previously used by the o/s userid is good for use on this connection.
            if (!ppSettings._bconStrHasUID)
            {
                if (bTrace)
                    stackloc |= 4;

                System.Security.Permissions.SecurityPermission sp =
                    new System.Security.Permissions.SecurityPermission(
                        System.Security.Permissions.SecurityPermissionFlag.ControlPrincipal);
                sp.Assert();
                userNameFromOs = WindowsIdentity.GetCurrent().Name;

                if (bTrace)
                    IfxTrace.PDData1(0x1aa20054, 33, 6, 0, userNameFromOs);
                connection._UserId = userNameFromOs;
            }
            if (connection._UserId != null)
            {
                if (connection._UserId.LastIndexOf('\\') != -1)
                {
                    // strip the domain from the user id value.
                    connection._UserId =
                        connection._UserId.Substring(connection._UserId.LastIndexOf('\\') + 1);
                    if (bTrace)
                        IfxTrace.PDData1(0x1aa20054, 34, 6, 0, connection._UserId);
                }
            }

			// First find a pool for this connection object.
            // When making a connection from a pool the connection implicity has all the
            // set attributes that make it a matching pool candidate.
            pPool = _pFirstPool;
            while (pPool != null)
            {
                if (bTrace)
                    IfxTrace.PDData2(0x1aa20054, 10, 6, 0, (object)IfxConnection.RemoveConnectionStringPassword(pPool._szConnectionString,true),
                        34, 0, (object)pPool._bXA);

                if (pPool._szConnectionString == szConnectionString && pPool._bXA == bIsXA
                    && pPool._bTrusted == ppSettings._bTrusted)
                {
                    if (pPool._kwSessionTimeZone == ppSettings._kwSessionTimeZone
                        && pPool._kwDB2Explain == ppSettings._kwDB2Explain
                        && pPool._kwCurrentSQLID == ppSettings._kwCurrentSQLID)
                    {
                        if (ppSettings._bconStrHasUID || 
                            (!(pPool._bconStrHasUID) &&
                                userNameFromOs == pPool._userIdFromOs))
                        {
                            if (bTrace)
                                stackloc |= 64;

                            break;
                        }
                    }
                }
                pPool = pPool._pNextPool;
            }

            if (pPool == null)
            {
                if (connection._bPopulatingPool)
                    ADP.TraceException(new Exception("Populating null pool"));
                pPool = new IfxConnPool.IfxConnPoolWrapper(szConnectionString, _pFirstPool);
                if (bIsXA)
                {
                    if (bTrace)
                        stackloc |= 1024;

                    pPool._bXA = true;
                }

                pPool._bconStrHasUID = ppSettings._bconStrHasUID;
                if (!(pPool._bconStrHasUID))
                {
                    if (bTrace)
                        stackloc |= 4096;

                    pPool._userIdFromOs = userNameFromOs;
                }
                _pFirstPool = pPool;
                _iPools++;
                if (_bPerfCounters)
                {
                    if (bTrace)
                        stackloc |= 16384;

                    perfCounterNumberOfPools.RawValue = (long)_iPools;
                }

                pPool._bTrusted = ppSettings._bTrusted;

                pPool._kwSessionTimeZone = ppSettings._kwSessionTimeZone;
                pPool._kwDB2Explain = ppSettings._kwDB2Explain;
                pPool._kwCurrentSQLID = ppSettings._kwCurrentSQLID;

                if (bTrace)
                    IfxTrace.PDData1(0x1aa20054, 20, 6, 0, (object)IfxConnection.RemoveConnectionStringPassword(szConnectionString,true));
            }

            // The pool lock is taken before the list mutex is released. Open holds it through the
            // reuse search, the wait loop and the counter updates, and releases it before the
            // native open and again before the identity switch.
            pPool.LockPool();
            _mEntirePool.ReleaseMutex();

            // study the connection settings to see if the pool can be resized based on this connection settings
            if (pSettingsInternal._iMinPoolSize != -1 && !connection._bPopulatingPool)
                pPool._iMinPoolSize = pSettingsInternal._iMinPoolSize;
            if (pSettingsInternal._iMaxPoolSize != -1 && !connection._bPopulatingPool)
                pPool._iMaxPoolSize = pSettingsInternal._iMaxPoolSize;

            if (pSettingsInternal._iPooling != -1 && !_bPoolingDisable && !connection._bPopulatingPool)
            {
                _bPooling = (pSettingsInternal._iPooling == 1 ? true : false);
            }



			// is there any connections to reuse?

            if (bTrace)
                IfxTrace.PDData2(0x1aa20054, 100, 13, 0, (object)pPool._iPoolConns, 13, 0,
						        (object)pPool._iFreeConns);


            // The pool populator never reuses a free connection. It always builds a new one, so
            // the pool grows toward its minimum size.
            if (!connection._bPopulatingPool && pPool._iFreeConns > 0)
			{
                if (bTrace)
                    stackloc |= 1048576;


                // start at first free connection
                pConn = pPool._pFirstConn;

				// if connection in a transaction then this method call
				// would have set bXA and xID.  This method will search for
				// open connections that can be enlisted in associated transaction
				// prefferentially instead of ones that are not.
				
				// if the connection can be used...
                if ( bIsXA || ppSettings._bTrusted || pConn._bFreeIfIdle)
				{
                    if (bTrace)
                        stackloc |= 2097152;

                    if (!_bPoolingNoXA)
                    {
                        if (bTrace)
                            stackloc |= 4194304;


                        // search the pool for a open, unused conn that has already been enlisted
						// in the transaction, we don't than have to call resetxaenv.
                        for (int i = 0; i < pPool._iFreeConns && !bSetXID; i++)
                        {
                            // no need to lock the connection
                            pConn.CheckXACallbackFlag();

                            // A trusted open may reuse an enlisted connection only when the end
                            // user id and password both match the ones the connection was last
                            // switched to. If they do not, the identity switch further down has to
                            // run again.
                            if (pConn._xID == xID && !pConn._bFreeIfIdle
                                && (!ppSettings._bTrusted || 
                                        (ppSettings.userid == pConn._szTCEndUserUID && 
                                        ppSettings._szPwd == pConn._szTCEndUserPwd)))
                            {
                                // this can be used without changing the transaction
								// at all.
                                bSetXID = true;
                            }
                            else
                            {
                                if (bTrace)
                                    IfxTrace.PDData1(0x1aa20054, 101, (uint)6, 0, (object)pConn._xID);

                                pConn = pConn._pNextConn;
                            }
                        }

						// first try connections in the pool that dont have an
						// enlistment yet.
                        if (!(bSetXID))
                        {
                            if (bTrace)
                                stackloc |= 16777216;


                            // try connections in the pool that have never been enlisted yet
                            pConn = pPool._pFirstConn;
                            // If this search finds nothing, pConn is left past the last free
                            // connection and bSetXID stays false, so a new connection is created
                            // below.
                            for (int i = 0; i < pPool._iFreeConns; i++)
                            {
                                if ((pConn._xID == Guid.Empty) && !pConn._bFreeIfIdle)
                                {
                                    bSetXID = true;
                                    break;
                                }
                                pConn = pConn._pNextConn;
							}

                            // the connection has to be enlisted in the transaction
                            if (xID != Guid.Empty)
                                bUseTMConnection = true;
                        }

                        if (bTrace)
                            IfxTrace.PDData1(0x1aa20054, 103, 34, 0, (object)bUseTMConnection);

                    }
                } else
				{
					// normal connection.  We can use a free connection.
					bSetXID = true;
				}

                // UpdatePool takes the chosen connection out of the free count while the pool lock
                // is still held.
                if (bSetXID)
                {
                    pPool.UpdatePool(pConn);
                }
            }
            

            // Growth is needed only when no free connection fits. With pooling on and a non-zero
            // maximum, a full pool makes the caller wait instead of opening past the limit.
            if (!bSetXID)
            {
                if (bTrace)
                    stackloc |= 1073741824;


                // can we grow our connection pool?
                if (_bPooling && pPool._iMaxPoolSize != 0 && pPool._iPoolConns >= pPool._iMaxPoolSize)
                {
                    if (connection._bPopulatingPool)
                        ADP.TraceException(new Exception("Populating full pool"));

                    bool lockReleased = false;
                    DateTime timeout;

                    // The deadline is fixed once, from the connection timeout in seconds. For
                    // example, a timeout of 15 gives about 150 sleeps of 100 ms before PoolFull is
                    // thrown.
                    timeout = DateTime.Now.AddSeconds((double)ppSettings._iConnectionTimeout);

                    // wait until there is room in the pool, PoolFull exception is thrown when the timeout expires
                    while (true)
                    {
                        double msUntilExpire;

                        msUntilExpire = timeout.Subtract(DateTime.Now).TotalMilliseconds;

                        // When the deadline has passed, the pool lock is released before throwing,
                        // but only if this thread still holds it. After a sleep it has already
                        // been released.
                        if (msUntilExpire <= 0)
                        {
                            if (bTrace)
                                IfxTrace.PDData1(0x1aa20054, 0xCF, (uint)13, 0, (object)pPool._iMaxPoolSize);

                            // release the pool lock if it is still held
                            if (!lockReleased)
                                pPool.UnlockPool();

                            throw ADP.PoolFull();
                        }

                        // take the pool lock again after waiting
                        if (lockReleased)
                        {
                            // The lock is retaken with only the time left before the deadline. If
                            // that time runs out, PoolFull is thrown without holding the lock.
                            if (!pPool.LockPool(timeout.Subtract(DateTime.Now)))
                            {
                                throw ADP.PoolFull();
                            }
                        }


                        // is there room for a new connection, or are there any free connections to use?
                        if (pPool._iPoolConns < pPool._iMaxPoolSize || pPool._iFreeConns > 0)
                        {
                            if (pPool._iFreeConns > 0)
                            {
                                if (bTrace)
                                    stackloc |= 33554432;

                                // start at first free connection
                                pConn = pPool._pFirstConn;

                                // if connection in a transaction then this method call
                                // would have set bXA and xID.  This method will search for
                                // open connections that can be enlisted in associated transaction
                                // prefferentially instead of ones that are not.

                                // if the connection can be used...
                                if (bIsXA || ppSettings._bTrusted || pConn._bFreeIfIdle)
                                {

                                    if (bTrace)
                                        stackloc |= 67108864;


                                    // This repeats the reuse search from above, now on the
                                    // connections freed while this thread waited.
                                    if (!_bPoolingNoXA)
                                    {
                                        if (bTrace)
                                            stackloc |= 134217728;

                                        // search the pool for a open, unused conn that has already been enlisted
                                        // in the transaction, we don't than have to call resetxaenv.
                                        for (int i = 0; i < pPool._iFreeConns && !bSetXID; i++)
                                        {
                                            // no need to lock the connection
                                            pConn.CheckXACallbackFlag();

                                            if (pConn._xID == xID && !pConn._bFreeIfIdle
                                                && (!ppSettings._bTrusted ||
                                                        (ppSettings.userid == pConn._szTCEndUserUID &&
                                                    ppSettings._szPwd == pConn._szTCEndUserPwd)))
                                            {
                                                // this can be used without changing the transaction
                                                // at all.
                                                bSetXID = true;
                                            }
                                            else
                                            {
                                                if (bTrace)
                                                    IfxTrace.PDData1(0x1aa20054, 101, (uint)6, 0, (object)pConn._xID);

                                                pConn = pConn._pNextConn;
                                            }
                                        }

                                        // first try connections in the pool that dont have an
                                        // enlistment yet.
                                        if (!(bSetXID))
                                        {
                                            if (bTrace)
                                                stackloc |= 268435456;


                                            // try connections in the pool that have never been enlisted yet
                                            pConn = pPool._pFirstConn;
                                            for (int i = 0; i < pPool._iFreeConns; i++)
                                            {
                                                if ((pConn._xID == Guid.Empty) && !pConn._bFreeIfIdle)
                                                {
                                                    bSetXID = true;
                                                    break;
                                                }
                                                pConn = pConn._pNextConn;
                                            }

                                            // the connection has to be enlisted in the transaction
                                            if (xID != Guid.Empty)
                                                bUseTMConnection = true;
                                        }

                                        if (bTrace)
                                            IfxTrace.PDData1(0x1aa20054, 103, 34, 0, (object)bUseTMConnection);

                                    }
                                }
                                else
                                {
                                    // normal connection.  We can use a free connection.
                                    bSetXID = true;
                                }

                                if (bSetXID)
                                {
                                    pPool.UpdatePool(pConn);
                                }
                            }

                            break;
                        }

                        // wait for a free connection to show up
                        pPool.UnlockPool();
                        lockReleased = true;

                        Thread.Sleep(100);

                    } // while true
                }
			}

            if (!bSetXID)
            {
				// we still need to create a pooled connection and open it.
                try
                {
                    // The wrapper is built while the pool lock is held. If construction fails, the
                    // lock must be released before the exception leaves.
                    pConn = new IfxConnPool.IfxConnWrapper(pPool, bIsXA);
                }
                catch (Exception e)
                {
                    // CreateConnection does not increase our PoolConns unless
                    // it succeeded, so we dont decrement it
                    pPool.UnlockPool();
                    throw ADP.TraceException(e);
                }

                if (IfxTrace.IsTraceOn())
                    ValidatePool(pPool, 900, 84u);

                // we must up the count so other threads know we are messing with a connection here
                // we also use it to indicate that we have soemthing to return back to the pool
                pPool._iPoolConns++;
                // unlock the pool when we are done messing with the main pool
                // and dont want other threads in
                pPool.UnlockPool();

                // open now so the server can determine if the original keywords were OK.
                try
                {
                    // The network open runs without the pool lock, so other threads are not
                    // blocked by a slow server.
                    pConn.Open(szConnectionString,
                                pSettingsInternal._iIsoLevel,
                                connection,
                                ref ppSettings._iConnectionTimeout,
                                ref ppSettings._iServerCP);

                }
                catch (Exception e)
                {
                    // the connection is never added to the pool,
                    // so we need to decrement the count back.
                    pPool.LockPool();
                    // The failed connection was never linked into the list, so only the count has
                    // to be rolled back, under the lock.
                    pPool._iPoolConns--;
                    pPool.UnlockPool();
                    throw e;
                }

				// relock pool;
				pPool.LockPool();

                if (IfxTrace.IsTraceOn())
                    ValidatePool(pPool, 910, 84u);

                // a new connection in a transaction has to be enlisted
                if ( bIsXA && !pSettingsInternal._bSkipEnlist)
                    bUseTMConnection = true;

                // add it to list
                if (pPool._pLastConn != null)
                {
                    pPool._pLastConn._pNextConn = pConn;
                }
                pConn._pPrevConn = pPool._pLastConn;
                pConn._pNextConn = null;
                pPool._pLastConn = pConn;
                if (pPool._pFirstConn == null)
                {
                    if (bTrace)
                        stackloc |= 4;

                    pPool._pFirstConn = pConn;
                }

                if (IfxTrace.IsTraceOn())
                    ValidatePool(pPool, 940, 84u);

                // are pool dumps on?
                if (_bPoolDumpReal)
                    IfxConnPool.DumpPool(_buffer);
            }
            //else - we found a free connection, we remain locked

			// if we got this far we have a connection, set up stuff that we always
			// need to do on an open folllowing this.

            pConn._bInuse = true;
            connection._dbcWrapper._isOpen = true;
            connection.state = System.Data.ConnectionState.Open;
            connection._dbcWrapper._pConn = pConn;
            connection._dbcWrapper._dbc = pConn._hDbc;

            // update cache value if necessary
            if (connection._cacheUsrliblSet)
            {
                pConn._pPool.CacheUSRLIBLValue = connection._cacheUsrlibl;
                connection._cacheUsrliblSet = false;
            }
            if (connection._clearUsrliblCache)
            {
                pConn._pPool.USRLIBLCache = string.Empty;
                connection._clearUsrliblCache = false;
            }

			/*
			* Unlock the entire pool
			*/
			pPool.UnlockPool();

            // if we are trusted. switch.the identity
            if (ppSettings._bTrusted
                && (!bIsXA || bUseTMConnection
                        || pSettingsInternal._bSkipEnlist
                        || (ppSettings.userid != pConn._szTCEndUserUID
                            || ppSettings._szPwd != pConn._szTCEndUserPwd)))
            {
                try
                {
                    if (bTrace)
                        IfxTrace.PDData2(0x1aa20054, 950, 6, 0, (object)pConn._xID, 6, 0, (object)ppSettings.userid);

                    SwitchUser(pConn, connection);
                }
                catch
                {
                    // The connection is marked as in error before Close, so it is freed and not
                    // returned to the pool with the wrong identity.
                    connection._bError = true;
                    connection.Close();
                    throw;
                }
            }

            // bSetXID here means a pooled connection was reused. Its isolation level and client
            // info are reset, because the previous user may have changed them.
            if (bSetXID)
            {
                connection._isConnFromPool = true;
                if (bTrace)
                    stackloc |= 0x20000;

                connection._default_isolevel = pPool._default_isolevel;

                if (pSettingsInternal._iIsoLevel != IsolationLevel.Unspecified)
                {
                    if (bTrace)
                        stackloc |= 0x40000;

                    // this implicitly sets isolation level, and any other flag tracking.
                    connection.SetIsolationLevel(pSettingsInternal._iIsoLevel, pConn._hDbc);

                } else {

                    if (bTrace)
                        stackloc |= 0x80000;

                    // this sets teh current isolation level to the default isolation.
                    connection._current_isolevel = connection._default_isolevel;
                }
                // send the client information of the connection to the server
                IfxNmpSetiInfo iiInfoStruct = connection._SetiInfoStruct;

                //prepare for SetiInfo

                if (iiInfoStruct.bitMask > 0)
                {
                    // Null client values are sent as a single blank. Lengths are in bytes of
                    // UTF-16; for example, "app" gives 6.
                    string clientUser = connection._ClientUser == null ? " " : connection._ClientUser;
                    string wkstnName = connection._ClientWorkStation == null ? " " : connection._ClientWorkStation;
                    string accStr = connection._ClientAccountingInformation == null ? " " : connection._ClientAccountingInformation;
                    string applName = connection._ClientApplicationInformation == null ? " " : connection._ClientApplicationInformation;
                    string prgName = connection._ClientProgramName == null ? " " : connection._ClientProgramName;
                    string prgId = connection._ClientProgramID == null ? " " : connection._ClientProgramID;

                    iiInfoStruct.ClientUserLen = clientUser.Length * 2;
                    iiInfoStruct.WkstnNameLen = wkstnName.Length * 2;
                    iiInfoStruct.AccStrLen = accStr.Length * 2;
                    iiInfoStruct.ApplNameLen = applName.Length * 2;
                    iiInfoStruct.PrgNameLen = prgName.Length * 2;
                    iiInfoStruct.PrgIdLen = prgId.Length * 2;

                    IfxNmpSetiInfo* iiPtr = &iiInfoStruct;

                    // The strings stay pinned only inside this block, so the native call has to be
                    // made before the block ends.
                    fixed (char* s1Ptr = clientUser, s2Ptr = wkstnName, s3Ptr = accStr, s4Ptr = applName, 
                        s5Ptr = prgName, s6Ptr = prgId)
                    {
                        iiInfoStruct.ClientUser = (IntPtr)s1Ptr;
                        iiInfoStruct.WkstnName = (IntPtr)s2Ptr;
                        iiInfoStruct.AccStr = (IntPtr)s3Ptr;
                        iiInfoStruct.ApplName = (IntPtr)s4Ptr;
                        iiInfoStruct.PrgName = (IntPtr)s5Ptr;
                        iiInfoStruct.PrgId = (IntPtr)s6Ptr;

                        rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.nmpSetSetiInfo(pConn._hDbc, iiPtr);
                    }
                    if (rc != Ifx32.RETCODE.SUCCESS)
                    {
                        Exception e = IfxConnection.HandleErrorStatic(pConn._hDbc, Ifx32.SQL_HANDLE.DBC, rc, null);
                        connection._bError = true;
                        connection.Close();
                        throw e;
                    }
                }

                rc = Ifx32.RETCODE.SUCCESS;

                try
                {
                    // set connection attribute to retry prepare/execute
                    rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(pConn._hDbc,
                        3010,
                        (IntPtr)(connection._bRetryParameterBindingOnError ? 1 : 0),
                        -6);

                    if (rc != Ifx32.RETCODE.SUCCESS)
                    {
                        connection.HandleError(pConn._hDbc, Ifx32.SQL_HANDLE.DBC, rc);
                    }

                }
                catch (Exception e)
                {
                    throw (ADP.TraceException(e));
                }
            }
            else
            {
                connection._isConnFromPool = false;
            }

			// With pooling off, the connection is freed on close instead of being returned.
			// Populator connections are always kept, because they exist to fill the pool.
			pConn._bFreeOnClose = !_bPooling;
			if (connection._bPopulatingPool )
				pConn._bFreeOnClose = false;


			pConn._bReset = pSettingsInternal._bReset;
			pConn._iLifetime = pSettingsInternal._iLifetime;

            try
            {
                // set the system naming attribute of the connection, errors
                // count only when system naming is used.
                rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(pConn._hDbc,
                    3017,
                    (IntPtr)(connection._bSystemNaming ? 1 : 0),
                    -6);

                // The attribute is always set, but a failure raises an error only when system
                // naming was requested. Otherwise the failure is ignored.
                if (connection._bSystemNaming)
                {
                    if (rc != Ifx32.RETCODE.SUCCESS)
                    {
                        connection.HandleError(pConn._hDbc, Ifx32.SQL_HANDLE.DBC, rc);
                    }
                }
            }
            catch (Exception e)
            {
                if (connection._bSystemNaming)
                {
                    throw (ADP.TraceException(e));
                }

            }


			if( bUseTMConnection )
			{
				if (bTrace)
					stackloc |= 256;

				// The transaction id is recorded before enlisting, so later opens in the same
				// transaction can find and reuse this connection.
				pConn._xID = xID;

				if (bTrace)
					IfxTrace.PDData1(0x1aa20054, 0x9f, 6, 0, (object)pConn._xID);

                rc = Ifx32.RETCODE.SUCCESS;
                IntPtr punk = IntPtr.Zero;
                try
                {
                    // The IUnknown reference added here must be released in finally, whether or
                    // not the enlist succeeds.
                    punk = Marshal.GetIUnknownForObject(tx);
                    rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(pConn._hDbc,
								1207,
								punk , 0);

					if (rc != Ifx32.RETCODE.SUCCESS)
					{
                        connection.HandleError(pConn._hDbc, Ifx32.SQL_HANDLE.DBC, rc);
					}
					connection._bIsEnlistedInDTC = true;

                }
                catch (Exception e)
                {
                    throw (ADP.TraceException(e));
                } 
                finally
                {
                    if (bTrace)
                        IfxTrace.PDData1(0x1aa20054, 0xd1, 13, 0, (object)rc);

                    // we need a free here, because marshal.Release is what releases
                    // our added reference
                    if (punk != System.IntPtr.Zero)
                    {
                        int refCount = Marshal.Release(punk);
                        if (refCount < 0)
                        {
                            string szMsg1 = "ConnPool.Open - Marshal.Release  returned refCount of " + refCount + " (it must be 0 or greater!) ";
                            IfxConnPool.LogEntry(szMsg1, System.Diagnostics.EventLogEntryType.Warning);
                        }
                    }
                }
            }
            else
            {
				// An XA connection that skips enlistment is set up by its own attribute call,
				// instead of being handed the transaction object.
				if ( bIsXA && pSettingsInternal._bSkipEnlist)
				{
                    rc = Ifx32.RETCODE.SUCCESS;

					try
					{
                        rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(pConn._hDbc,
							2515,
							System.IntPtr.Zero, 0);

						if (rc != Ifx32.RETCODE.SUCCESS)
						{
                            connection.HandleError(pConn._hDbc, Ifx32.SQL_HANDLE.DBC, rc);
						}
					} 
					catch (Exception e) 
                    {
						throw (ADP.TraceException(e));
					} 
				}
			}

            // forced cursor holdability on for the other server types
            if (pPool.eServerType != 0 &&
                pPool.eServerType != IfxServerTypes.Ifx_IDS &&
                pPool.eServerType != IfxServerTypes.Ifx_VM &&
                pPool.eServerType != IfxServerTypes.Ifx_VSE)
            {
                rc = Ifx32.RETCODE.SUCCESS;

                try
                {
                    // +v HoldStat
                    rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(pConn._hDbc,
                        2552,
                        IntPtr.Zero, 0);

                    if (rc != Ifx32.RETCODE.SUCCESS)
                    {
                        connection.HandleError(pConn._hDbc, Ifx32.SQL_HANDLE.DBC, rc);
                    }
                }
                catch (Exception e)
                {
                    throw (ADP.TraceException(e));
                }
            }



			if (_bPoolDump)
				DumpPool(_buffer);

			// populate the pool on another thread while it is below its minimum size
			if (pPool._iPoolConns < pPool._iMinPoolSize && (pPool._populatorThread == null || !pPool._populatorThread.IsAlive))
			{
                // don't call create connection under the main thread lock (troubles)
				ThreadedPoolProcessor pproc = new ThreadedPoolProcessor(pPool, connection);
                pPool._populatorThread =
					new Thread(new ThreadStart(pproc.PopulateThisPool));
				pPool._populatorThread.Start();
			}

            // While capture is on, the connection is never returned to the pool, whatever the
            // pooling settings.
            if (pSettingsInternal._bpqCaptureOn)
                pConn._bFreeOnClose = true;

			ppConn = pConn;

			if (bTrace)
				IfxTrace.PDExit1(0x1aa20054, 0, stackloc, 1, 0, (object)pConn._hDbc);

			return pConn._hDbc;
		}

		/// <summary>
		/// This function can be used, by EnterpirseServices 
		/// to determin if a given pConn object is a XA connection
		/// or not.
		/// </summary>
		/// <param name="pObject"></param>
		/// <returns></returns>
		internal static bool IsXAConnection(object pObject)
        {
            // pObject must be an IfxConnWrapper. Any other type makes the cast throw.
            IfxConnWrapper pConn = (IfxConnWrapper)pObject;
            return pConn._bXA;
        }

		/// <summary>
		/// This function can be used to determing if a given XA connection
		/// is XA and in a transaction.
		/// </summary>
		/// <param name="pObject"></param>
		/// <returns></returns>
		internal static bool IsXa_and_InTrans(object pObject)
		{
			IfxConnWrapper pConn = (IfxConnWrapper)pObject;

			// True only for an XA connection that is currently bound to a transaction id.
			if( pConn._bXA && pConn._xID  != Guid.Empty )
				return true;
			else
				return false;
		}

		/// <summary>
		/// Close pConn object.  The connection is put back in its pool unless it is
		/// free on close, an error occurred on it, or it is to be reset; then it is
		/// closed completely.  If an error occurred and bFlushPool is set, the free
		/// connections of its pool are flushed on another thread.
		/// </summary>
		/// <param name="pObject"></param>
		/// <param name="bError">if an error occurred on this connection during its usage</param>
		/// <param name="bFlushPool"></param>
		[System.Security.SecuritySafeCritical]
		internal unsafe void Close ( object pObject ,
									 bool bError , bool bFlushPool )
		{
			Ifx32.RETCODE rc;
			IfxConnWrapper pConn = (IfxConnWrapper)pObject;
			Exception e = null;
			bool bTrace = ((!Environment.HasShutdownStarted) && (IfxTrace.IsTraceOn()));
			ulong stackloc = 0;
			if (bTrace)
				IfxTrace.PDEntry(0x1aa20055);
			if (bTrace)
				IfxTrace.PDData1(0x1aa20055, 10, 1, 0, (object)pConn._hDbc);

			// A connection without a native handle has nothing to release, so only the pool dump
			// below runs.
			if (pConn._hDbc != IntPtr.Zero)
			{
				if (_bPoolMemDump)
					DumpMemDebugInfo();

				IfxConnPool.IfxConnPoolWrapper pPool;

				pPool = pConn._pPool;

				if (pPool != null)
				{
					// a transaction is still running on this connection.
					// this rare limited case happens only to connections being closed
					// due to a pool flush, when the application has not committed a sharable transaction.
					// we rollback the transaction
					if (pConn._bRollbackOnDisconnect)
					{
						if (bTrace)
							IfxTrace.PDData1(0x1aa20055, 20, 34, 0, (object)pConn._bRollbackOnDisconnect);
                        
						rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLEndTran((short)Ifx32.SQL_HANDLE.DBC, pConn._hDbc, (short)Ifx32.SQL_ROLLBACK);
						if (rc != Ifx32.RETCODE.SUCCESS)
							e = IfxConnection.HandleErrorStatic(pConn._hDbc, Ifx32.SQL_HANDLE.DBC, rc, null);
					}

					// set the SetiInfo structure that this connection liked to
					// all blank strings.  This is neccessary when the connection is
					// deallocated and has to start over, it cant have any of the
					// old values.
					if (pConn._SetiInfoBitMask > 0)
					{
						string blankstr = " ";


						IfxNmpSetiInfo iInfoStruct = new IfxNmpSetiInfo();
						iInfoStruct.bitMask = pConn._SetiInfoBitMask;
						// These lengths are character counts, while Open passes byte counts. Both
						// calls send a single blank.
						iInfoStruct.ClientUserLen = blankstr.Length;
						iInfoStruct.WkstnNameLen = blankstr.Length;
						iInfoStruct.AccStrLen = blankstr.Length;
						iInfoStruct.ApplNameLen = blankstr.Length;
						iInfoStruct.PrgNameLen = blankstr.Length;
						iInfoStruct.PrgIdLen = blankstr.Length; 

						IfxNmpSetiInfo* iiPtr = &iInfoStruct;
						rc = Ifx32.RETCODE.SUCCESS;
						fixed (char* s2Ptr = blankstr)
						{
							iInfoStruct.ClientUser = (IntPtr)s2Ptr;
							iInfoStruct.WkstnName = (IntPtr)s2Ptr;
							iInfoStruct.AccStr = (IntPtr)s2Ptr;
							iInfoStruct.ApplName = (IntPtr)s2Ptr;
							iInfoStruct.PrgName = (IntPtr)s2Ptr;
							iInfoStruct.PrgId = (IntPtr)s2Ptr;
                            
							rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.nmpSetSetiInfo(pConn._hDbc, iiPtr);
						}

						if (rc != Ifx32.RETCODE.SUCCESS)
						{
							e = IfxConnection.HandleErrorStatic(pConn._hDbc, Ifx32.SQL_HANDLE.DBC, rc, null);
						}
						pConn._SetiInfoBitMask = 0;
					}

					pPool.LockPool();

					if (IfxTrace.IsTraceOn())
					{
						ValidatePool(pPool, 810, 85u);
						if (bTrace) IfxTrace.PDData1(0x1aa20055, (uint)((IntPtr)pConn._hDbc).ToInt32(), 6, 0, (object)"PROBE ONLY");
					}

					// if the connection is a free on close connection, an error
					// occurred on the connection, or the connection is to be reset,
					// then do not put the connection back in the pool, free it.

					if (!(pConn._bFreeOnClose) && bError == false && !pConn._bReset)
					{
						pConn._bInuse = false;
						// set close time in seconds
						if (pConn._iLifetime == -1)
							pConn._iCloseTimeLeft = 60;
						else
							pConn._iCloseTimeLeft = pConn._iLifetime;

						// move this connection to the begining of the free list
						if (pConn._pPrevConn != null)
						{
							if (bTrace)
								IfxTrace.PDData2(0x1aa20055, 105, 1, 0, (object)pPool._pFirstConn._hDbc,
									1, 0, (object)pPool._pLastConn._hDbc);
							pConn._pPrevConn._pNextConn = pConn._pNextConn;
							if (pConn._pNextConn != null)
								pConn._pNextConn._pPrevConn = pConn._pPrevConn;
							if (pPool._pLastConn == pConn)
								pPool._pLastConn = pConn._pPrevConn;
							pConn._pNextConn = pPool._pFirstConn;
							pConn._pPrevConn = null;
							pPool._pFirstConn._pPrevConn = pConn;
							pPool._pFirstConn = pConn;
							if (bTrace)
								IfxTrace.PDData2(0x1aa20055, 106, 1, 0, (object)pPool._pFirstConn._hDbc,
									1, 0, (object)pPool._pLastConn._hDbc);
						}

						pPool._iFreeConns++;

						if (_bPerfCounters)
						{
							Interlocked.Increment(ref _iPooledConnections);
							perfCounterPooledConnections.RawValue = (long)_iPooledConnections;
							if (_iPooledConnections > _iPeakPooled)
							{
								_iPeakPooled = _iPooledConnections;
								perfCounterMaxPooledConnections.RawValue = (long)_iPeakPooled;
							}
						}

						if (IfxTrace.IsTraceOn())
							ValidatePool(pPool, 830, 85u);

						pPool.UnlockPool();

					}
					else
					{
						// On an error with flush requested, every idle connection is moved into a
						// detached pool and closed on another thread. Connections still in use are
						// marked so that they are freed when they close.
						if (!pConn._bFreeOnClose && bError && bFlushPool)
						{
							// flush the pool. so make this.connection free
							pConn._bInuse = false;
							// The closing connection is counted as free first, so the move loop
							// below takes it along with the other idle ones.
							pPool._iFreeConns++;

							IfxConnPool.IfxConnPoolWrapper pNewPool = new IfxConnPool.IfxConnPoolWrapper(" ", null);

							IfxConnPool.IfxConnWrapper pTrash;

							// move the free connections to the new pool, the others are freed on close
							pTrash = pPool._pFirstConn;
							while (pTrash != null)
							{
								if (!pTrash._bInuse)
								{
									pPool._iFreeConns--;

									pPool._iPoolConns--;
                                    
									UnLinkConn(pTrash);
									
									pTrash._pPool = pNewPool;
									if (pNewPool._pLastConn != null)
									{
										pNewPool._pLastConn._pNextConn = pTrash;
									}
									pTrash._pPrevConn = pNewPool._pLastConn;
									pTrash._pNextConn = null;
									pNewPool._pLastConn = pTrash;
									if (pNewPool._pFirstConn == null)
									{
										pNewPool._pFirstConn = pTrash;
									}

									pNewPool._iFreeConns++;
									pNewPool._iPoolConns++;

									// The scan restarts at the head after each move, because
									// unlinking changes the list. In-use connections are skipped
									// by following their next links.
									pTrash = pPool._pFirstConn;

								}
								else
								{
									pTrash._bFreeOnClose = true;
									pTrash = pTrash._pNextConn;
								}
							}

							IfxConnPool.ThreadedPoolProcessor pproc = new IfxConnPool.ThreadedPoolProcessor(pNewPool);
							Thread hotConnFlusher =
								new Thread(new ThreadStart(pproc.FlushThisPool));
							// The pool lock is released before the flusher thread starts, so
							// closing the moved connections never runs under this pool's lock.
							pPool.UnlockPool();
							hotConnFlusher.Start();

						}
						else
						{
							// RealClose releases the pool lock taken above, because it is the
							// caller's.
							IfxConnPool.RealClose(pConn, _buffer);
						}
					}
				}
				else
				{
					IfxConnPool.RealClose(pConn, _buffer);
				}
			}

			// are pool counters on
			if (_bPoolDump)
				IfxConnPool.DumpPool(_buffer);

			if (e != null)
				throw (e);

			if (bTrace)
				IfxTrace.PDExit(0x1aa20055, 0, stackloc);
		}
		#endregion public

		#region private

		/// <summary>
		/// Removes the connection from the list of connections of its pool.
		/// </summary>
		/// <param name="pConn"></param>
		private static void UnLinkConn(IfxConnWrapper pConn)
		{
			// The caller must hold the pool lock. The connection's own links are left unchanged,
			// so the caller must reset them before reusing it.
			IfxConnPoolWrapper pPool = pConn._pPool;

			if (pConn._pPrevConn != null)
				pConn._pPrevConn._pNextConn = pConn._pNextConn;
			else
				pPool._pFirstConn = pConn._pNextConn;

			if (pConn._pNextConn != null)
				pConn._pNextConn._pPrevConn = pConn._pPrevConn;
			else
				pPool._pLastConn = pConn._pPrevConn;
		}

		/// <summary>
		/// Removes the connection from its pool, releases the pool lock held
		/// by the caller, and closes the connection.
		/// </summary>
		/// <param name="pConn"></param>
		/// <param name="buffer"></param>
		private static void RealClose(IfxConnWrapper pConn, CNativeBuffer buffer)
		{
			IfxConnPoolWrapper pPool = pConn._pPool;
			bool bTrace = ((!Environment.HasShutdownStarted) && (IfxTrace.IsTraceOn()));
			ulong stackloc = 0;
			if (bTrace)
				IfxTrace.PDEntry(0x1aa2006b);

			// A connection with no pool has no list or lock to handle. Only its native close runs.
			if (pPool != null)
			{
				if (IfxTrace.IsTraceOn())
					ValidatePool(pPool, 710, 107u);

				UnLinkConn(pConn);
				pPool._iPoolConns--;

				if (IfxTrace.IsTraceOn())
					ValidatePool(pPool, 740, 107u);

				pPool.UnlockPool();
			}

			// The native close runs after the pool lock is released, so other threads are not
			// blocked by it.
			pConn.Close(false);

			if (_bPoolDumpReal && buffer != null)
				DumpPool(buffer);

			if (bTrace)
				IfxTrace.PDExit(0x1aa2006b, 0, stackloc);
		}

		/// <summary>
		/// Returns true if the keyword is one of the password keywords.
		/// </summary>
		/// <param name="keyname"></param>
		/// <returns></returns>
		internal static bool isPasswordKeyword(string keyname)
		{
			// Keynames are compared by exact match with the lower-case keyword forms, so the
			// caller must pass the name already in lower case.
			if (keyname == IfxConnectionString.LowerCaseKEYWORDS.Password
				|| keyname == IfxConnectionString.LowerCaseKEYWORDS.pwd
				|| keyname == IfxConnectionString.LowerCaseKEYWORDS.TrustedContextSystemPassword
				|| keyname == IfxConnectionString.LowerCaseKEYWORDS.tcspwd
				|| keyname == IfxConnectionString.LowerCaseKEYWORDS.Trusted_Context_System_Password
				|| keyname == IfxConnectionString.LowerCaseKEYWORDS.NewPWD)
				return true;
			else
				return false;
		}
		#endregion private
	}
	#endregion Pool class
}
