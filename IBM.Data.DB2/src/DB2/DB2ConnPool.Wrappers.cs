namespace IBM.Data.DB2
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Security;
    using System.Runtime.InteropServices;
    using System.Runtime.Versioning;
    using System.Threading;
    using System.EnterpriseServices;

    /// <summary>
    /// <para>DB2ConnPool is responsible for:</para>
    /// 
    ///     Creation and destruction of DB2 environment, DB2 connection
    ///     handles.
    ///     Maintaining pools of disctinct DB2 connections and returning
    ///     a cached DB2 connection upon demand.
    ///     Maintaining HENVs, which are required to allocate HDBC
    ///     Maintaining state between connection opens and closes for
    ///     performance.  State information maintained includes an open
    ///     database connection and the XA xID (transaction ID).
    /// </summary>
    public sealed partial class DB2ConnPool
    {
        /// <summary>
        /// <para>DB2ConnPoolWrapper maintains a wrapper around a single DB2
        /// connection pool.  This allows a thread to block on two DB2
        /// connections in separate pools.  The pool system maintains
        /// multiple linked lists of these objects</para>
        /// </summary>
        internal sealed class DB2ConnPoolWrapper
        {
            /// <summary>
            /// Guards this pool's list and counters. It is owned per thread; see LockPool.
            /// </summary>
            internal 
            Mutex _mPool = null;
            internal
   	   WeakReference _wrPool = null;
            
            // Connection String for the pool
            internal
            string _szConnectionString;

            // user ID from the Operating System
            internal
            string _userIdFromOs;

            // Count of Connections in this Pool.
            internal
            int _iPoolConns;

            // Count of Free Connections in this Pool.
            internal
            int _iFreeConns;

            // Max Pool Size
            internal
            int _iMaxPoolSize;

            // Min Pool Size
            internal
            int _iMinPoolSize;

            // True if a ConnPool in an XA capable
            internal
            bool _bXA;

            // indicates that the connection string has a UID in it
            internal
            bool _bconStrHasUID;

            // True if we have a trusted connection to DB2
            internal
            bool _bTrusted;

            // SessionTimeZone from the connectionstring
            internal
            string _kwSessionTimeZone;

            // DB2Explain from the connectionstring
            internal
            int _kwDB2Explain;

            // CurrentSQLID from the connectionstring
            internal
            string _kwCurrentSQLID;

            internal
            string _szPrdID = null;

            // First pooled connection
            internal
            DB2ConnWrapper _pFirstConn;

            // Last Pooled Connection
            internal
            DB2ConnWrapper _pLastConn;

            // Pointer to the next pool
            internal
            DB2ConnPoolWrapper _pNextPool;

            // Populator Thread
            internal
            Thread _populatorThread;

            // servertype string, from SQLGetInfo
            internal
            string _szServerType;

            // Server type converted to an enum( for quick comparisons)
            internal
            DB2ServerTypes _eServerType;

            // Default isolation level for the server used in this pool
            internal
            IsolationLevel _default_isolevel = IsolationLevel.Unspecified;

            // Cache the usrlibl
            internal bool _cacheUsrlibl = true;

            /// <summary>
            /// Empty until a value is cached, and cleared whenever caching is switched off.
            /// </summary>
            internal String _usrliblValue = String.Empty;
            //------------------------------------------------------------
            // DB2ConnPoolWrapper.DB2ConnPoolWrapper
            //
            // Constructor for DB2ConnPoolWrapper
            //
            // Parameters:
            //
            //     szConnectionString : string containing the connection
            //         string for this pool.
            //     pNextPool          : pointer to the next
            //         DB2ConnPoolWrapper in the list.
            //------------------------------------------------------------
            internal DB2ConnPoolWrapper(string szConnectionString,
                                        DB2ConnPoolWrapper pNextPool)
            {
                // Tracing is sampled once per call and forced off once runtime shutdown has begun,
                // so entry and exit traces pair up even if tracing is switched mid-call.
                bool TracingEnabled = Environment.HasShutdownStarted == false && DB2Trace.IsTraceOn();
                UInt64 traceMask = 0;
                if(TracingEnabled)
                {
                   	DB2Trace.PDEntry(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_DB2ConnPoolWrapper);
                }

                // Unnamed and not initially owned, so it locks only within this process and the
                // first LockPool succeeds at once.
                _mPool = new Mutex();
                _wrPool = new WeakReference(_mPool);
                _szConnectionString  = szConnectionString;
                _userIdFromOs        = null;
                _iPoolConns          = 0;
                _iFreeConns          = 0;
                _bXA                 = false;
                _bconStrHasUID       = false;
                _bTrusted            = false;
                _kwSessionTimeZone   = string.Empty;
                // -1 means no DB2Explain keyword. Open forwards the value only when it is 0 or
                // greater.
                _kwDB2Explain        = -1;
                _iMinPoolSize        = 0;
                _iMaxPoolSize        = 0;
                _pFirstConn          = null;
                _pLastConn           = null;
                // The new pool is linked in front of pNextPool.
                _pNextPool           = pNextPool;
                // Null until a connect fills it from the driver. MarshalConnParamAnsi writes only
                // into a null target, so the first server name reported stays; later connects do
                // not replace it through that path.
                _szServerType        = null;
                _eServerType         = DB2ServerTypes.DB2_UNKNOWN;
                _kwCurrentSQLID      = string.Empty;

                if ( TracingEnabled )
                {
                    DB2Trace.PDExit(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_DB2ConnPoolWrapper, 0, traceMask);
                }
            } // DB2ConnPoolWrapper constructor

            //------------------------------------------------------------
            // DB2ConnPoolWrapper.~DB2ConnPoolWrapper
            // 
            // DB2ConnPoolWrapper destructor
            // 
            //------------------------------------------------------------
            ~DB2ConnPoolWrapper()
            {
                bool TracingEnabled = Environment.HasShutdownStarted == false && DB2Trace.IsTraceOn();
                UInt64 traceMask = 0;
                if(TracingEnabled)
                {
                    DB2Trace.PDEntry(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_Finalize);
                }
                // Iterate through all the DB2ConnWrappers and null out their
                // respective pointers to this connection pool
                //
                DB2ConnWrapper pConn = _pFirstConn;
                // Connections may outlive the pool object, so each one's back pointer is cleared.
                // Code reaching the pool through _pPool must expect null afterwards.
                while( pConn != null )
                {
                    if(TracingEnabled)
                    {
                        DB2Trace.PDData1(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_Finalize, 15, 
                                         1, 0, pConn._hDbc);
                    }
                    pConn._pPool = null;
                    pConn = pConn._pNextConn;
                }

                _mPool = null;
                _wrPool = null;

                if(TracingEnabled)
                {
                    DB2Trace.PDExit(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_Finalize, 0, traceMask);
                }
            } // ~DB2ConnPoolWrapper


            //------------------------------------------------------------
            // DB2ConnPoolWrapper.UpdatePool
            //
            // This method updates the pool after a connection is reopened
            // Need to move the connection to the end of the list so
            // we always get the least recently used connection next.
            // Because we lock the pool for the duration while we calls
            // SQLConnectADONET, we will not have a race condition.
            //
            // Parameters:
            //
            //   pConn : pointer to the DB2ConnWrapper that has been
            //           reopened
            //------------------------------------------------------------
            internal void UpdatePool(DB2ConnWrapper pConn)
            {
                bool TracingEnabled = Environment.HasShutdownStarted == false && DB2Trace.IsTraceOn();
                UInt64 traceMask = 0;
                
                if ( TracingEnabled )
                {
                    DB2Trace.PDEntry(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_UpdatePool);
                }

                // The reopened connection leaves the free set, so the free count drops by one even
                // when pConn is already the tail and nothing is relinked. The caller holds the
                // pool lock.
                _iFreeConns--;
                // A connection with no successor is already the tail. Otherwise it is unlinked and
                // appended at the tail. Example: free A,B,C with B reopened gives A,C,B, and the
                // free count falls from 3 to 2, so a scan of the first two nodes sees only A and
                // C.
                if( pConn._pNextConn != null)
                {
                   if(TracingEnabled)
                   {
                      DB2Trace.PDData3(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_UpdatePool, 104,
                                        1, 0, pConn._hDbc,
                                        1, 0, _pFirstConn._hDbc,
                                        1, 0, _pLastConn._hDbc);
                   }

                   if( pConn == _pFirstConn )
                   {
                       _pFirstConn       = pConn._pNextConn;
                       _pFirstConn._pPrevConn = null;
                   }
                   else
                   {
                       // pConn is neither the head (checked above) nor the tail (it has a
                       // successor), so both neighbours exist.
                       pConn._pPrevConn._pNextConn = pConn._pNextConn;
                       pConn._pNextConn._pPrevConn = pConn._pPrevConn;
                   }

                   // _pLastConn cannot be pConn here because pConn has a successor.
                   _pLastConn._pNextConn = pConn;
                   pConn._pPrevConn   = _pLastConn;
                   pConn._pNextConn   = null;
                   _pLastConn         = pConn;
                }
 

               // _iPooledConnections is shared by all pools, and each pool holds only its own
               // lock, so the counter is changed with Interlocked.
               if(_bPerfCounters)
               {
                   Interlocked.Decrement(ref _iPooledConnections);
                   perfCounterPooledConnections.RawValue = _iPooledConnections;
               }

               if (TracingEnabled)
               {
                   DB2Trace.PDExit(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_UpdatePool, 0, traceMask);
               }
            } // UpdatePool

            //------------------------------------------------------------
            // DB2ConnPoolWrapper.FindConnWrapperWithSameXID
            //
            // This method finds a connection wrapper with same xid
            // in the free list
            //------------------------------------------------------------
            internal void FindConnWrapperWithSameXID
            (
               Guid xID, 
               DB2ConnWrapper pConnIn,
               ref DB2ConnWrapper ppConn
            )
            {
                bool TracingEnabled = Environment.HasShutdownStarted == false && DB2Trace.IsTraceOn();
                UInt64 traceMask = 0;
                
                if (TracingEnabled)
                {
                   DB2Trace.PDEntry(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_FindConnWrapperWithSameXID);
                }

                // ppConn is assigned only on a match. With no match, or when _bPoolingNoXA is set,
                // it keeps whatever the caller passed in, so callers must preset it.
                DB2ConnWrapper pConn = null;
                // no need to iterate throught free list if no pool
                if ( false == DB2ConnPool._bPoolingNoXA )
                {
                    if (TracingEnabled)
                    {
                        traceMask |= 0x1;
                    }
                    pConn = _pFirstConn;
                    // Only the first _iFreeConns nodes are scanned, because free connections sit
                    // at the head of the list and UpdatePool moves a taken one to the tail. The
                    // list must hold at least that many nodes, or pConn becomes null inside the
                    // loop.
                    for( int i = 0; i < _iFreeConns; i++)
                    {
                        // The callback flag is checked before comparing, so a connection whose
                        // transaction the driver has finished already carries Guid.Empty and
                        // matches only a request for Guid.Empty.
                        pConn.CheckXACallbackFlag();
                        // A match also needs the same trusted-context end user and password, so
                        // this method never returns a connection opened for a different end user
                        // within one transaction.
                        if(    xID == pConn._xID 
                            && pConnIn._szTCEndUserUID == pConn._szTCEndUserUID
                            && pConnIn._szTCEndUserPwd == pConn._szTCEndUserPwd)
                        {
                            if(TracingEnabled)
                            {
                                traceMask |= 0x2;
                            }
                            ppConn = pConn;
                            break;
                        }
                        pConn = pConn._pNextConn;
                    }
                }
                if(TracingEnabled)
                {
                   DB2Trace.PDExit(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_FindConnWrapperWithSameXID, 0, traceMask);
                }
            } // FindConnWrapperWithSameXID

            //------------------------------------------------------------
            // DB2ConnPoolWrapper.LockPool
            //
            // This method locks the connection pool.  If the lock is not
            // immediately granted, it will wait in a blocked state until
            // the lock is acquired.
            //
            // Everything after the pool lock is acquired must NOT
            // BLOCK (i.e. any caller of an unmanaged routine such as
            // SQLDisconnect, etc.)  because the lock will be inaccessible
            // by other threads until the lock is released.
            //------------------------------------------------------------
            internal void LockPool()
            {
                bool TracingEnabled = Environment.HasShutdownStarted == false && DB2Trace.IsTraceOn();
                UInt64 traceMask = 0;
                
                if ( TracingEnabled)
                {
                    DB2Trace.PDEntry(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_LockPool);
                }
                if (TracingEnabled)
                {
                    DB2Trace.PDData1(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_LockPool, 10, 6, 0, DB2Connection.RemoveConnectionStringPassword(_szConnectionString, true));
                }

                // Waits with no time limit. Unlike the timed overload, any exception from WaitOne
                // reaches the caller. A Mutex belongs to the thread that acquired it and is
                // reentrant, so UnlockPool must run on the same thread, once for each successful
                // lock.
                _mPool.WaitOne();

                if (TracingEnabled)
                {
                   DB2Trace.PDExit(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_LockPool, 0, traceMask);
                }
            } // LockPool

            //------------------------------------------------------------
            // DB2ConnPoolWrapper.LockPool
            //
            // This method locks the connection pool.  It waits until
            // the lock is acquired or a time-out occurs for the amount 
            // of time specified in the paramater.
            //
            //------------------------------------------------------------
            internal bool LockPool(TimeSpan WaitTime)
            {
                bool lockObtained = false;
                bool TracingEnabled = Environment.HasShutdownStarted == false && DB2Trace.IsTraceOn();
                UInt64 traceMask = 0;
                
                if ( TracingEnabled)
                {
                    DB2Trace.PDEntry1(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_LockPool, 6, 0, WaitTime);
                }
                if (TracingEnabled)
                {
                    DB2Trace.PDData1(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_LockPool, 10, 6, 0, DB2Connection.RemoveConnectionStringPassword(_szConnectionString, true));
                }

                try
                {
                	// Returns false on timeout. WaitTime must be -1 ms or between 0 and
                	// Int32.MaxValue ms; an out-of-range value throws, and the catch below turns
                	// that into false.
                	if ( _mPool.WaitOne( WaitTime, false ) )
                            lockObtained = true;
                }
                // An abandoned mutex is still acquired by this thread, so it counts as locked.
                catch (AbandonedMutexException)
                {
                    lockObtained = true;
                }
                // We don't care if the mutex is disposed
                // at process teardown.
                catch{}
                if (TracingEnabled)
                {
                   DB2Trace.PDExit1(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_LockPool, 0, traceMask, 34, 0, lockObtained);
                }
                return lockObtained;
            } // LockPool()

            //------------------------------------------------------------
            // DB2ConnPoolWrapper.UnlockPool
            //
            // This method unlocks the connection pool.
            //------------------------------------------------------------
        
            internal void UnlockPool()
            {
                bool TracingEnabled = Environment.HasShutdownStarted == false && DB2Trace.IsTraceOn();
                UInt64 traceMask = 0;
                
                if ( TracingEnabled)
                {
                   DB2Trace.PDEntry(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_UnlockPool);
                }
                if (TracingEnabled)
                {
                    DB2Trace.PDData1(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_UnlockPool, 10, 6, 0, DB2Connection.RemoveConnectionStringPassword(_szConnectionString, true));
                }

                // ReleaseMutex throws ApplicationException if the calling thread does not own the
                // mutex.
                _mPool.ReleaseMutex();

                if (TracingEnabled)
                {
                   DB2Trace.PDExit(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_UnlockPool, 0, traceMask);
                }
            } // UnLockPool


            //------------------------------------------------------------
            // DB2ConnPoolWrapper.ServerType
            //
            // Accessor method for _szServerType
            //------------------------------------------------------------
            internal string ServerType
            {
                get
                {
                   return _szServerType;
                }
                set
                {
                    _szServerType = value;
                    // Setting through the property keeps _eServerType in step. Direct writes to
                    // _szServerType, such as the by-ref copy in MarshalConnectionParams, need an
                    // explicit SetEServerType call.
                    SetEServerType();
                }
            } // ServerType

            //------------------------------------------------------------
            // DB2ConnPoolWrapper.eServerType
            //
            // Accessor method for _eServerType
            //------------------------------------------------------------
            internal DB2ServerTypes eServerType
            {
                get
                {
                   return _eServerType;
                }
            } // eServerType
            

            //------------------------------------------------------------
            // DB2ConnPoolWrapper.SetEServerType
            //
            // Sets the _eServerType based on _szServerType
            //------------------------------------------------------------
            internal void SetEServerType()
            {
                // Exact, case-sensitive matches come first. A null name passes these tests but
                // fails at StartsWith below, so _szServerType must be set before this runs.
                if ( _szServerType == "DB2" )
                {
                   _eServerType = DB2ServerTypes.DB2_390;
                }
                else if ( _szServerType == "AS" )
                {
                   _eServerType = DB2ServerTypes.DB2_400;
                }
                else if ( _szServerType == "SQLDS/VM" )
                {
                   _eServerType = DB2ServerTypes.DB2_VM;
                }
                else if ( _szServerType == "SQLDS/VSE" )
                {
                   _eServerType = DB2ServerTypes.DB2_VSE;
                }
                else if ( _szServerType.StartsWith("IDS") )
                {
                   _eServerType = DB2ServerTypes.DB2_IDS;
                }
                else
                {
                   // Any other name, including an empty string, is treated as DB2_UW.
                   _eServerType = DB2ServerTypes.DB2_UW;
                }
            } // SetEServerType

            internal bool CacheUSRLIBLValue
            {
                get
                {
                    bool TracingEnabled = Environment.HasShutdownStarted == false && DB2Trace.IsTraceOn();
                    UInt64 traceMask = 0;

                    if (TracingEnabled)
                    {
                        DB2Trace.PDEntry(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_CacheUSRLIBLValue);
                    }

                    if (TracingEnabled)
                    {
                        DB2Trace.PDExit1(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_CacheUSRLIBLValue, 0, traceMask, 34, 0, _cacheUsrlibl);
                    }
                    return _cacheUsrlibl;  
                }
                set
                {
                    bool TracingEnabled = Environment.HasShutdownStarted == false && DB2Trace.IsTraceOn();
                    UInt64 traceMask = 0;

                    if (TracingEnabled)
                    {
                        DB2Trace.PDEntry1(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_set_CacheUSRLIBLValue, 34, 0, value);
                    }

                    _cacheUsrlibl = value;

                    // Turning caching off drops the cached list, so re-enabling starts from an
                    // empty value instead of an old one.
                    if (!_cacheUsrlibl)
                    {
                        _usrliblValue = String.Empty;
                    }

                    if (TracingEnabled)
                    {
                        DB2Trace.PDExit(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_set_CacheUSRLIBLValue, 0, traceMask);
                    }
                    
                }
            }

            internal string USRLIBLCache
            {
                get
                {
                    bool TracingEnabled = Environment.HasShutdownStarted == false && DB2Trace.IsTraceOn();
                    UInt64 traceMask = 0;

                    if (TracingEnabled)
                    {
                        DB2Trace.PDEntry(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_get_USRLIBLCache);
                    }

                    if (TracingEnabled)
                    {
                        DB2Trace.PDExit1(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_get_USRLIBLCache, 0, traceMask, 6, 0, _usrliblValue);
                    }

                    return _usrliblValue;  
                }
                set
                {
                    bool TracingEnabled = Environment.HasShutdownStarted == false && DB2Trace.IsTraceOn();
                    UInt64 traceMask = 0;

                    if (TracingEnabled)
                    {
                        DB2Trace.PDEntry1(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_set_USRLIBLCache, 6, 0, value);
                    }

                    _usrliblValue = value;

                    if (TracingEnabled)
                    {
                        DB2Trace.PDExit(DB2TraceFileFunctionIds.DB2ConnPoolWrapper_set_USRLIBLCache, 0, traceMask);
                    }
                    
                }
            }
        } // DB2ConnPoolWrapper

        //*** DB2Connwrapper contains the declarations required for a DB2 connection


        internal sealed partial class DB2ConnWrapper
        {
            //------------------------------------------------------------
            // DB2ConnWrapper.Open
            //
            // Calls SQLConnect to open a DB2 database connection.
            // Error checking of functions is done inside the DB2Connection
            // object.
            //
            // Open() takes the following parameters:
            //
            // Parameters:
            //
            //   szConnectionString : A string containing the connection
            //                        string.
            //   isolevel           : The current isolation level to open a
            //                        connection with.
            //   connection         : A reference back to the owning
            //                       DB2Connection object.
            //   connectionTimeout  : Set to the server-side timeout
            //                        specified by the user.
            //   iServerCP          : Set to the server code page
            //                        discovered by the SqlGetServerCP API
            //------------------------------------------------------------
            [System.Security.SecuritySafeCritical]
            internal void Open( string szConnectionString,
                                System.Data.IsolationLevel isolevel,
                                DB2Connection connection,
                                ref int connectionTimeout,
                                ref int iServerCP)
            {
                DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
                DB2SQLConnectADONETParams conParams = new DB2SQLConnectADONETParams( true );
                bool TracingEnabled = Environment.HasShutdownStarted == false && DB2Trace.IsTraceOn();
                UInt64 traceMask = 0;
                if(TracingEnabled)
                {
                   DB2Trace.PDEntry(DB2TraceFileFunctionIds.DBC_Open);
                }


                // Receives the server product ID from the driver. It is pinned below for the
                // native call and read by GetPrdID after success.
                byte[] prdId = new byte[12];
                // Sampled before connecting, without the shutdown check, to tell whether the
                // driver turned tracing on during the connect; see below.
                bool bTracingMidTier = DB2Trace.IsTraceOn();
                
                // Do the actual call to ODBC
                DB2NmpSetiInfo setiinfo;
                Exception ex;
                CNativeBuffer pARMCorrelator = null;

                // check if we're doing an ARM correlator connect string
                if(null != connection._ARMCorrelator)
                {
                    // The full length is passed even when the correlator is too long. The pointer
                    // is set only for 255 bytes or fewer, since the buffer holds 256. A 300-byte
                    // correlator sends length 300 with no pointer set here.
                    conParams.iARMCorrelatorLength = connection._ARMCorrelator.Length;
                    // DB2 allows only 255 len in UC data structure
                    if( 255 >= connection._ARMCorrelator.Length)
                    {
                        pARMCorrelator = new CNativeBuffer(256);
                        pARMCorrelator.MarshalToNative(
                           connection._ARMCorrelator, DB232.SQL_C.BINARY, 0 );
                        conParams.pARMCorrelator = pARMCorrelator.Ptr;
                    }
                }
                if(!_bXA)
                {
                   conParams.iInXA = 0;
                }
                else
                {
                   conParams.iInXA = 1;
                }

                // Only the trusted case is written. A non-trusted connection leaves iTrusted as
                // the parameter constructor set it.
                if(connection._connSettings._bTrusted)
                {
                   conParams.iTrusted = 1;
                }

                // The isolation level is sent to the driver at connect time only when the
                // connection marks it as handled there. The requested level is still applied after
                // connecting, below.
                if( connection._bIsoLevelInDSDriver )
                {
                    conParams.iIsolationLevel = ConvertIsolevelNET2CLI(connection._settingsInternal._iIsoLevel);
                }

                if( connection._connSettings._kwDB2Explain >= 0 )
                {
                   conParams.iDB2Explain = connection._connSettings._kwDB2Explain;
                }
   
                // Only a value of exactly 6 characters is sent. Any other length, including empty,
                // gives an empty array. fixed on an empty array yields a null pointer, so no time
                // zone is passed. Non-ASCII characters encode as '?'.
                byte[] bTimeZone = new System.Text.ASCIIEncoding().GetBytes(
                    connection._connSettings._kwSessionTimeZone.Length == 6 ? connection._connSettings._kwSessionTimeZone : ""); 

                unsafe 
                {
                    // Pointers stored in conParams for these arrays, the connection string and the
                    // client info are valid only inside their fixed blocks. Every SQLConnectADONET
                    // call sits inside them.
                    fixed(byte* pPRDID = prdId, pTimeZone = bTimeZone)
                    {
                        conParams.pszSessionTimeZone = (char*)pTimeZone;
                        conParams.pszPRDID = pPRDID;
                        // A null connect passes no connection string and no password-encryption
                        // flag.
                        if ( false == connection._bNullConnect )
                        {
                            if (TracingEnabled)
                            {
                                traceMask |= 0x1;
                            }

                            conParams.bConnStrPwdEncrypt =
                                  (Byte)(connection._connSettings._bConnStrPwdEncrypt ? 1 : 0);

                            // setiinfo is a copy of the struct, so the lengths and pointers filled
                            // in below are not written back to the connection.
                            setiinfo = connection._SetiInfoStruct;
                            fixed( char* pConnectionString = szConnectionString )
                            {
                                conParams.pszConnStrIn = pConnectionString;
                                
                                // A zero bitmask means no client information was set, and the
                                // driver gets a null pointer for it.
                                if (setiinfo.bitMask == 0)
                                {
                                    if (TracingEnabled)
                                    {
                                        traceMask |= 0x2;
                                    }
                                    try
                                    {
                                        rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLConnectADONET(
                                                  DB2ConnPool._hEnv,
                                                  out _hDbc,
                                                  // pass NULL pointer for setii
                                                  null,
                                                  out _ppXADone,
                                                  ref conParams);
                                    }      
                                    catch (Exception e)
                                    {
                                        // A thrown call leaves rc as SUCCESS, so _bError is what
                                        // marks the failure for the checks after the fixed block.
                                        ex = e;
                                        connection._bError = true;
                                        if( ex is System.Threading.ThreadAbortException )
                                        {
                                            connection._bThreadAborted = true;
                                        }
                                        HandleUnknownErrors("SQLConnect", ex, true);
                                    }
                                }
                                else
                                {
                                    if (TracingEnabled)
                                    {
                                        DB2Trace.PDData1(DB2TraceFileFunctionIds.DBC_Open, 10, 13, 0, setiinfo.bitMask);
                                    }
                                    if (setiinfo.bitMask ==  0)
                                    {
                                        ADP.TraceException(new Exception("Have SetiInfo but bitmask is zero"));
                                    }
                                    // The client infomation of the LUW version of the driver manager and driver
                                    // has the following additional limitations on the Client Info inputs.
                                    // DB2 LUW doesn’t allow the Seti-Info fields to be a null pointer if the length is non-zero.
                                    // DB2 LUW doesn’t allow the Seti-Info fields to contain a length of 0.  
                                    // These both result in SQLSTATE 01671 with the corresponding SQL code +208.
                                    //

                                    string strClientUser = connection._ClientUser == null ? " " : connection._ClientUser;
                                    string strClientWorkStation = connection._ClientWorkStation == null ? " " : connection._ClientWorkStation;
                                    string strClientAccountingInformation = connection._ClientAccountingInformation == null ? " " : connection._ClientAccountingInformation;
                                    string strClientApplicationInformation = connection._ClientApplicationInformation == null ? " " : connection._ClientApplicationInformation;
                                    string strClientProgramName = connection._ClientProgramName == null ? " " : connection._ClientProgramName;
                                    string strClientProgramID = connection._ClientProgramID == null ? " " : connection._ClientProgramID;
                                    string strClientCorrelationToken = connection._ClientCorrelationToken == null ? " " : connection._ClientCorrelationToken;


                                    // Unicode uses 2 bytes per char.
                                    setiinfo.ClientUserLen = strClientUser.Length * 2;
                                    // Lengths are in bytes, two per UTF-16 char, with no
                                    // terminator counted. "ABC" gives 6, and a null field replaced
                                    // by " " gives 2.
                                    setiinfo.WkstnNameLen = strClientWorkStation.Length * 2;
                                    setiinfo.AccStrLen = strClientAccountingInformation.Length * 2;
                                    setiinfo.ApplNameLen = strClientApplicationInformation.Length * 2;
                                    setiinfo.PrgNameLen = strClientProgramName.Length * 2;
                                    setiinfo.PrgIdLen = strClientProgramID.Length * 2;
                                    setiinfo.ClientCorrelationTokenLen = strClientCorrelationToken.Length * 2;
                
                                    // setiinfo is a local, so its address needs no pinning. The
                                    // string pointers stored into it below are valid only inside
                                    // the next fixed block.
                                    DB2NmpSetiInfo* pSetiInfo = &setiinfo;
                                    try
                                    {
                                        // Pin down the string at their current address within the management heap
                                        fixed (char* pClientUser = strClientUser,
                                                     pClientWorkStation = strClientWorkStation,
                                                     pClientAccountingInformation = strClientAccountingInformation,
                                                     pClientApplicationInformation = strClientApplicationInformation,
                                                     pClientProgramName = strClientProgramName,
                                                     pClientProgramID = strClientProgramID,
                                                     pClientCorrelationToken = strClientCorrelationToken)
                                        {
                                            setiinfo.ClientUser = (IntPtr)pClientUser;
                                            setiinfo.WkstnName = (IntPtr)pClientWorkStation;
                                            setiinfo.AccStr = (IntPtr)pClientAccountingInformation;
                                            setiinfo.ApplName = (IntPtr)pClientApplicationInformation;
                                            setiinfo.PrgName = (IntPtr)pClientProgramName;
                                            setiinfo.PrgId = (IntPtr)pClientProgramID;
                                            setiinfo.ClientCorrelationToken = (IntPtr)pClientCorrelationToken;
                                            rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLConnectADONET(
                                                 DB2ConnPool._hEnv,
                                                 out _hDbc,
                                                 pSetiInfo,
                                                 out _ppXADone,
                                                 ref conParams);
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        ex = e;
                                        connection._bError = true;
                                        if( ex is System.Threading.ThreadAbortException )
                                        {
                                            connection._bThreadAborted = true;
                                        }
                                        HandleUnknownErrors("SQLConnect (Client Info)", ex, true);
                                    }
                                }
                            }
                        }
                        else   // null connect
                        {
                            try
                            {
                               rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLConnectADONET(
                                           DB2ConnPool._hEnv,
                                           out _hDbc,
                                           // pass NULL pointer for setii
                                           null,
                                           out _ppXADone,
                                           ref conParams);                  
                            }
                            catch (Exception e)
                            {
                                ex = e;
                                connection._bError = true;
                                if( ex is System.Threading.ThreadAbortException )
                                {
                                    connection._bThreadAborted = true;
                                }
                                HandleUnknownErrors("SQLConnect (Null Connect)", ex, true);
                            }
                        }
                    }   // END fixed(...)
                } // End unsafe

                // if ppXADone is set, and its dereferenced pointer pointes a non-zero value(callback flag arised), 
                // this conneciton will be freed and not be pooled.

                MarshalConnectionParams(ref conParams, connection);

                // MarshalConnectionParams above runs even when the connect failed. The DBMS name
                // it copies into _pPool._szServerType bypasses the ServerType setter, so the enum
                // is refreshed here.
                if( rc == DB232.RETCODE.SUCCESS && !connection._bError)
                {
                    _pPool.SetEServerType();
                    _szServerVersion = GetPrdID(ref prdId, connection._test_override_prdid);
                    _ServerSupportBitMask1 = conParams.iServerSupportBitMask1;

                    if (TracingEnabled)
                    {
                      DB2Trace.PDData1(DB2TraceFileFunctionIds.DBC_Open, 20, 3, 0, _ServerSupportBitMask1);
                    }
                    // The migration check runs only when the server reports the MIGRATION feature
                    // bit.
                    if( DB2Connection.ServerSupports(_ServerSupportBitMask1, DB2ServerFeatures.MIGRATION) )
                    {
                        CheckServerModeMigration(_szServerVersion);
                    }

                    // The connection is linked to this wrapper only on success.
                    connection._dbcWrapper._pConn = this;
                }

                // The correlator buffer is released once the native call has returned, whatever
                // the connect result.
                if( pARMCorrelator != null )
                {
                    pARMCorrelator.Dispose();
                }

                // The server code page is copied back even when the connect failed.
                iServerCP = conParams.iServerCP;

                // If tracing was off before connecting and the driver reports that its own trace
                // is on, managed tracing is switched on too.
                if( !bTracingMidTier && conParams.iDB2Trace != 0 )
                {
                   DB2Trace.SetDB2TraceOn();
                }

                if(TracingEnabled)
                {
                    DB2Trace.PDData2(DB2TraceFileFunctionIds.DBC_Open, (uint)_hDbc.ToInt32(), 1, 0, _hDbc, 13, 0, conParams.iIsolationLevel);
                }

                if(rc != DB232.RETCODE.SUCCESS) 
                {
                    // Without a DBC handle there is nothing to read diagnostics from, so they come
                    // from the environment handle.
                    if(_hDbc == IntPtr.Zero)
                    {
                        if(TracingEnabled)
                        {
                           DB2Trace.PDData1(DB2TraceFileFunctionIds.DBC_Open, 110, 13, 0, (int)rc);
                        }

                        connection.HandleError( 
                            DB2ConnPool._hEnv, 
                            DB232.SQL_HANDLE.ENV, 
                            rc );
                    }
                    else
                    {
                        if(TracingEnabled)
                        {
                          DB2Trace.PDData1(DB2TraceFileFunctionIds.DBC_Open, 120, 13, 0, (int)rc);
                        }

                        // Diagnostics are collected before the handle is freed below, since
                        // freeing discards them.
                        Exception e = connection.HandleErrorNoThrow(
                                          _hDbc,
                                          DB232.SQL_HANDLE.DBC,
                                          rc);

                        if( rc != DB232.RETCODE.SUCCESS_WITH_INFO)
                        {
                            // if we are really going to fail out, kill the connection, while all diags are still allocated
                            // O.W. Disconnect may free them
                            if(DB2ConnPool.IsCscInitialized
                                && DB2ConnPool._bCscIsOPMEIControllerSpecified
                                && connection._dbcWrapper != null 
                                && connection._dbcWrapper.cscConn != null
                                && !String.IsNullOrEmpty(connection._dbcWrapper.cscConn.cscConnInfo.targetDb))
                            {
                                UnsafeNativeMethods.DB232.SendApplicationErrorsToDSMADONET(DB2ConnPool._hEnv, _hDbc, connection._dbcWrapper.cscConn.cscConnInfo.token);
                            }
                            // The order matters: errors are forwarded first, then the connection
                            // is closed, then the DBC handle is freed.
                            connection.DisposeClose();
                            UnsafeNativeMethods.DB232.SQLFreeHandle( (int)DB232.SQL_HANDLE.DBC, 
                                                      _hDbc);
                        }

                        if(e != null)
                        {
                            if(TracingEnabled)
                            {
                                traceMask |= 0x8;
                            }

                            if(rc == DB232.RETCODE.SUCCESS_WITH_INFO)
                            {
                                 if(TracingEnabled)
                                 {
                                     traceMask |= 0x10;
                                 }
                            }
                            // The handle may have been freed above, so it is cleared before the
                            // exception leaves.
                            _hDbc = IntPtr.Zero;
                            throw e;
                        }
                    }   // if (handle == IntPtr.Zero)
                }  // if (rc != DB232.RETCODE.SUCCESS)
                else     // for success case
                {
                    if(TracingEnabled)
                    {
                        traceMask |= 0x200;
                    }
                    if(TracingEnabled)
                    {
                      DB2Trace.PDData1(DB2TraceFileFunctionIds.DBC_Open, 115, 1, 0, _hDbc);
                    }
                    if(_hDbc == IntPtr.Zero)
                    {
                      ADP.TraceException(new Exception("SQLConnectADONET returned SUCCESS but yet the hdbc is NULL"));
                    }
                    if(TracingEnabled)
                    {
                      DB2Trace.PDData1(DB2TraceFileFunctionIds.DBC_Open, 116, 13, 0, conParams.iIsolationLevel);
                    }
                    // The driver should report a positive level. A non-positive one is only
                    // traced, and conversion still proceeds.
                    if( conParams.iIsolationLevel <= 0 )
                    {
                        ADP.TraceException( 
                            new Exception("conParams.iIsolationLevel must be > 0, it is " + 
                            conParams.iIsolationLevel ));
                    }

                    // Convert our DB2 isolation level to .NET isolation level and set the pool's internal
                    // isolation level states
                    IsolationLevel default_isolevel = DB2ConnPool.ConvertIsolevelCLI2NET(conParams.iIsolationLevel);

                    // The default isolation level for IDS is RR, which causes problems with
                    // scrollable cursors.  Until IDS changes the default to CS, we change the
                    // default to CS as well, unless the user explicitly states that they need
                    // RR by using ADO.NET's BeginTransaction and specifying RR.
                    if( _pPool.eServerType == DB2ServerTypes.DB2_IDS &&
                        default_isolevel == IsolationLevel.RepeatableRead &&
                        isolevel != IsolationLevel.RepeatableRead )
                    {
                        // IDS's default level is RR. We want it to be CS.
                        if(TracingEnabled)
                        {
                            // Only IDS servers whose default is RepeatableRead are moved to
                            // ReadCommitted, and only when the caller did not ask for
                            // RepeatableRead. The pool default then records ReadCommitted.
                            traceMask |= 0x800;
                        }
                        // The next line takes the pool default from _current_isolevel, as this
                        // call left it.
                        connection.SetIsolationLevel(IsolationLevel.ReadCommitted, _hDbc);
                        _pPool._default_isolevel = connection._current_isolevel;
                        connection._default_isolevel = connection._current_isolevel;
                    }
                    else
                    {
                        _pPool._default_isolevel = default_isolevel;
                    }
                       
                    // Default and current levels are set from the pool before the requested level
                    // is applied, so a request changes only the current level.
                    connection._default_isolevel = _pPool._default_isolevel;

                    connection._current_isolevel = connection._default_isolevel;

                    if( isolevel != IsolationLevel.Unspecified )
                    {
                        // Set current isolation level back to what user wants
                        if(TracingEnabled)
                        {
                            traceMask |= 0x400;
                        }
                        connection.SetIsolationLevel(isolevel, _hDbc);
                    }

                    // The connect timeout reported by the driver reaches the caller only on
                    // success.
                    connectionTimeout = conParams.iConnectTimeout;

                }

                // _iConnections is shared by all connections, so it changes through Interlocked.
                // Close decrements it unless disposing.
                if(_bPerfCounters)
                {
                   if(TracingEnabled)
                   {
                      traceMask |= 0x80000;
                   }
   
                   Interlocked.Increment(ref _iConnections);
                   perfCounterPooledAndNonPooledConnections.RawValue = _iConnections;
                }
                   
                if(TracingEnabled)
                {
                   DB2Trace.PDExit(DB2TraceFileFunctionIds.DBC_Open, 0, traceMask);
                }
            } // Open

            //------------------------------------------------------------
            // DB2ConnPool.DB2ConnWrapper.Close
            //
            // This method closes the database connection.  If we are
            // pooling, we don't really Disconnect or Free the HDBC, we
            // just adjust pointers.  bDisposing denotes whether or not
            // we are actually closing this database connection (bDisposing
            // = false) or if we are disposing the DBC structure (when
            // process teardown is occurring). The "close" desanation really
            // indicates that we are finished with this connection, but have
            // saved it for later use in the connection pool
            //------------------------------------------------------------
            [System.Security.SecuritySafeCritical]
            internal void Close(bool bDisposing)
            {
                DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
                bool TracingEnabled = Environment.HasShutdownStarted == false && DB2Trace.IsTraceOn();
                UInt64 traceMask= 0;

                if(TracingEnabled)
                {
                    DB2Trace.PDEntry(DB2TraceFileFunctionIds.DBC_Close);
                }

                // SQLDisconnect runs before SQLFreeHandle because a DBC handle cannot be freed
                // while it is connected. Freeing is still attempted when disconnect fails.
                Exception disconnectEx = null;
                Exception ex;

                // If bDisposing is true we want to make the possibility of throwing an
                // exception NIL.  If bDisposing is false we will attempt to close the connection
                // and throw exceptions if applicable.

                try
                {
                    // Disconnect the connection
                    rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLDisconnect( _hDbc );
                }               
                catch (ObjectDisposedException)
                {
                    // Ignore this exception - it is caused by garbage collection after finalization
                }
                catch (Exception e)
                {
                    ex = e;
                    // During runtime shutdown, errors are not reported at all.
                    if(!System.Environment.HasShutdownStarted)
                    {
                       HandleUnknownErrors("SQLDisconnect (hDbc=" +
                                         _hDbc.ToInt32() + ")", ex, true );
                    }
                }

                // Any non-zero code, including SUCCESS_WITH_INFO, is turned into an error here.
                if ( (rc != DB232.RETCODE.SUCCESS) && !System.Environment.HasShutdownStarted)
                {
                    disconnectEx = DB2Connection.HandleErrorStatic(_hDbc,
                                                                   DB232.SQL_HANDLE.DBC,
                                                                   rc,
                                                                   null);
                }

                // Free the HDBC
                try
                {
                    rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLFreeHandle((int)DB232.SQL_HANDLE.DBC,
                                            _hDbc);
                    // A free-handle error replaces any disconnect error, so only the last one is
                    // thrown.
                    if ((rc != DB232.RETCODE.SUCCESS)  && !System.Environment.HasShutdownStarted )
                    {
                        disconnectEx = DB2Connection.HandleErrorStatic(_hDbc,
                                                                       DB232.SQL_HANDLE.DBC,
                                                                       rc,
                                                                       null);
                    }
                }
                catch (ObjectDisposedException)
                {
                    // Ignore this exception - it is caused by garbage collection after finalization
                }
                catch(Exception e)
                {
                    ex = e;
                    if(!System.Environment.HasShutdownStarted)
                    {
                       HandleUnknownErrors("SQLFreeHandle (hDbc=" +
                                         _hDbc.ToInt32() + ")", ex, true );
                    }
                } // End-try

                // decrement the perf counter
                if(!bDisposing && _bPerfCounters)
                {
                  // Not decremented when disposing.
                  Interlocked.Decrement(ref _iConnections);
                  perfCounterPooledAndNonPooledConnections.RawValue = _iConnections;
                }

                // set it to zero out anyway
                _hDbc                 = IntPtr.Zero;           
                // The handle and server details are cleared whether or not disconnect and free
                // succeeded, so the wrapper never keeps a handle it has tried to free.
                _ServerSupportBitMask1= 0;
                _szServerVersion      = String.Empty;

                // throw the exception if true
                if (!bDisposing)
                {
                    // When disposing, errors are dropped so Close does not throw during teardown.
                    // The trace exit below is skipped when an error is thrown.
                    if(disconnectEx !=null)
                    {
                        throw disconnectEx;
                    }
                }

                if (TracingEnabled)
                {
                    DB2Trace.PDExit(DB2TraceFileFunctionIds.DBC_Close, 0, traceMask);
                }
            } // Close


            //------------------------------------------------------------
            // DB2ConnPool.DB2ConnWrapper.CheckXACallbackFlag
            //
            // This method checks and see if the XA callback flag is
            // set TRUE by DB2
            // 
            // If so, it clears out the xID.  It is safe to do this
            // because the flag is not checked unless it is part of
            // a "free" DB2ConnWrapper, which does not have an xID.
            //------------------------------------------------------------
            [System.Security.SecuritySafeCritical]
            internal unsafe void CheckXACallbackFlag()
            {
                bool TracingEnabled = Environment.HasShutdownStarted == false && DB2Trace.IsTraceOn();
                UInt64 traceMask = 0;
                if(TracingEnabled)
                {
                   DB2Trace.PDEntry( DB2TraceFileFunctionIds.DBC_CheckXACallbackFlag);
                }

                try
                {
                   if( _ppXADone != IntPtr.Zero )
                   {
                      // A non-zero byte at _ppXADone is the driver's XA callback flag.
                      Byte bXADone = *(Byte*)_ppXADone;

                      if (TracingEnabled)
                      {
                         DB2Trace.PDData2(DB2TraceFileFunctionIds.DBC_CheckXACallbackFlag, 10, 1, 0, _hDbc, 4, 0, bXADone);
                      }

                      if( bXADone != 0 )
                      {
                         // The xID is cleared and the flag reset, so one completion is handled
                         // only once. The next non-zero value must come from the driver again.
                         _xID = Guid.Empty;
                        *(SByte*)_ppXADone = 0;
                      }
                   }
                }
                finally
                {
                   if(TracingEnabled)
                   {
                      DB2Trace.PDExit(DB2TraceFileFunctionIds.DBC_CheckXACallbackFlag, 0, traceMask);
                   }
                }
            } // DBC_CheckXACallbackFlag

            
            //------------------------------------------------------------
            // DB2ConnPool.DB2ConnWrapper.MarshalConnectionParams
            //
            // This method takes the conParams structure that is returned
            // after a successful SQLConnectADONET is done, and takes the
            // parts that we need from it.
            // This is used for pooled connections, to setup the
            // necessary variables in the same way that SQLConnect does.
            //------------------------------------------------------------
            internal void MarshalConnectionParams(ref DB2SQLConnectADONETParams conParams, DB2Connection connection)
            {
                // Each value is copied only into settings that are still unset, so keywords the
                // user gave win over what the driver reports. DBMS_NAME goes into the pool's
                // server type.
                MarshalConnParamAnsi(ref conParams.pszDBMS, ref _pPool._szServerType, "DBMS_NAME");
                MarshalConnParamAnsi(ref conParams.pCLISchema, ref connection._connSettings._kwCLISchema, "CLISCHEMA");
                MarshalConnParamAnsi(ref conParams.pSchemaList, ref connection._connSettings._kwSchemaList, "SCHEMALIST");
                MarshalConnParamAnsi(ref conParams.pDbName, ref connection._connSettings._kwDBName, "DBNAME");
                MarshalConnParamAnsi(ref conParams.pSysSchema, ref connection._connSettings._kwSysSchema, "SYSSCHEMA");
                MarshalConnParamAnsi(ref conParams.pTableType, ref connection._connSettings._kwTableType, "TABLETYPE");
                MarshalConnParamInt32(ref conParams.iGraphic, ref connection._connSettings._kwGraphic, "GRAPHIC");
                MarshalConnParamInt32(ref conParams.iConvertToLong, ref connection._connSettings._kwConvertToLong, "CONVERTTOLONG");
                MarshalConnParamInt32(ref conParams.iMapDate, ref connection._connSettings._kwMapDate, "MAPDATE");
                MarshalConnParamInt32(ref conParams.iMapTime, ref connection._connSettings._kwMapTime, "MAPTIME");
                MarshalConnParamInt32(ref conParams.iMapTimeStamp, ref connection._connSettings._kwMapTimeStamp, "MAPTIMESTAMP");
                MarshalConnParamAnsi(ref conParams.pLibraryList, ref connection._connSettings._kwLibraryList, "LIBRARYLIST");
            } // MarshalConnectionParams


            
            //------------------------------------------------------------
            // DB2ConnPool.DB2ConnWrapper.MarshalConnParamInt32
            //
            // This method marshals an Int32 from the value returned by
            // SQLConnectADONET to target managed type connection parameter
            // if the parameter was returned by SQLConnectADONET and the connection
            // parameter has not been explicitly set by the user.
            //
            // Parameters:
            //
            //    connectReturnedValue   : Int value returned from SQLConnectADONET
            //                             in the DB2SQLConnectADONETParams struct as
            //                             the "connectReturnedValue"/
            //    targetManagedLocation  : Managed connection parameter location to
            //                             store the value returned from SQLConnectADONET.
            //    paramName              : Name of connection parameter used for
            //                             debug tracing only.
            //------------------------------------------------------------
            private static void MarshalConnParamInt32(
                ref int connectReturnedValue,
                ref int targetManagedLocation,
                string paramName)
            {
                bool TracingEnabled = Environment.HasShutdownStarted == false && DB2Trace.IsTraceOn();
                UInt64 traceMask = 0;
                if(TracingEnabled)
                {
                   DB2Trace.PDEntry1(DB2TraceFileFunctionIds.DBC_MarshalConnParamInt32, 6, 0, paramName);
                }

                // _IntKeyWordNotSet marks an absent value on both sides. The driver's value is
                // used only when the driver reported one and the user set none.
                if ( connectReturnedValue != DB2ConnPool._IntKeyWordNotSet &&
                     targetManagedLocation == DB2ConnPool._IntKeyWordNotSet )
                {
                    targetManagedLocation = connectReturnedValue;
                }

                if(TracingEnabled)
                {
                DB2Trace.PDExit1(DB2TraceFileFunctionIds.DBC_MarshalConnParamInt32, 0, traceMask, 13, 0, targetManagedLocation);
                }
            } // MarshalConnParamInt32


            //------------------------------------------------------------
            // DB2ConnPool.MarshalConnParamAnsi
            //
            // This method marshals a C ansi connection string from 
            // SQLConnectADONET to the target managed type connection parameter
            // if the parameter was returned by SQLConnectADONET and the connection
            // parameter has not been explicitly set by the user.
            //
            // Parameters:
            //
            //    keywordPtr             : Connection string keyword pointer value
            //                             specified by SQLConnectADONET in the 
            //                             DB2SQLConnectADONETParams struct.
            //    targetManagedLocation  : Managed connection parameter location to
            //                             store the value returned from SQLConnectADONET.
            //    paramName              : Name of connection parameter used for
            //                             debug tracing only.
            //------------------------------------------------------------
            [System.Security.SecuritySafeCritical]
            private static void MarshalConnParamAnsi(
                ref IntPtr keywordPtr,
                ref string targetManagedLocation,
                string paramName)
            {
                bool TracingEnabled = Environment.HasShutdownStarted==false
                    && DB2Trace.IsTraceOn();
                UInt64 traceMask = 0;
                if(TracingEnabled)
                {
                   DB2Trace.PDEntry1(DB2TraceFileFunctionIds.DBC_MarshalConnParamAnsi, 6, 0, paramName);
                }

                // A null target means the keyword was not set. An empty but non-null string counts
                // as set and is kept.
                if ( keywordPtr!=IntPtr.Zero &&
                     targetManagedLocation == null )
                {
                    // Reads ANSI bytes up to the first zero byte.
                    string szResult = Marshal.PtrToStringAnsi( keywordPtr );
                    // A whitespace-only result is ignored and the target stays null. A result with
                    // content is stored untrimmed.
                    if ( szResult.Trim().Length>0 )
                    {
                        if(TracingEnabled)
                        {
                            DB2Trace.PDData1(DB2TraceFileFunctionIds.DBC_MarshalConnParamAnsi, 10, 6, 0, szResult);
                        }
                        targetManagedLocation = szResult;
                    }
                }

                if(TracingEnabled)
                {
                    DB2Trace.PDExit(DB2TraceFileFunctionIds.DBC_MarshalConnParamAnsi, 0, traceMask);
                }
            } // MarshalConnParamAnsi

        } // DB2ConnWrapper
        
        //------------------------------------------------------------
        // DB2SQLInitializeADONETParams
        //
        // Parameters for SQLInit
        //------------------------------------------------------------
        [SecuritySafeCritical, StructLayoutAttribute(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        internal struct DB2SQLInitializeADONETParams 
         {

            // Version indication fields
            internal int iSize;                                // Size of the structure. Use sizeof(DB2SQLInitializeADONETParams).

            // Size of layouts of structures shared between driver and ODBC .NET provider
            internal int iSizeSqlocvcbx;
            /// <summary>
            /// Layout is sequential and must match the native structure field for field. Each size
            /// is the byte size of the matching shared structure, so both sides can confirm they
            /// agree.
            /// </summary>
            internal int iSizeCSM_LOBPOSN;
            internal int iSizeCLI_FetchInfo;
            internal int iSizeDB2FetchScrollParameters;
            internal int iSizeDB2GetWorkingDataSetParameters;
            internal int iSizeDDHeader;
            internal int iSizeDDValue;
            internal int iSizeDDExtHeader;
            internal int iSizedb2_cs_cdpg;
            internal int iSizedb2_mvs_cdpg;
            internal int iSizedb_cdpg;
            internal int iSizeCLI_GETDATAINFO;
            internal int iSizeCLI_LOCATOR_ELEMENT;
            internal int iSizeCLIENT_LOCATOR_INFO;
            internal int iSizeDB2ParamInfo;
            internal int iSizeDB2DeleteWcoParameters;
            internal int iSizeDB2ExecResultSetParameters;
            internal int iSizeDB2BulkCopyFirstRowParameters;
            internal int iSizeDB2BulkCopyOneRowParameters;
            internal int iSizeDB2ExecDirectParameters;
            internal int iSizeDB2NmpSetiInfo;
            internal int iSizeDB2SQLConnectADONETParams;
            internal int iSizeDB2SQLGetConnAttribsADONETParams;
            internal int iSizedb2UCDataInfoList;

            // ODBC .NET provider env control parameters
            internal int iEnableIfxEnv;

            // Runtime client version info. Filled by SQLInitializeADONET.
            internal int iMajorVersion;                        // Major version
            internal int iMinorVersion;                        // Minor version
            internal int iFixPackNum;                          // Fix pack number
            internal int iBuildDate;                           // Build date in form - YYYYMMDD

            internal int isCscInitialized; /* out: CSC initialization status */
            internal int isOPMEIControllerSpecified; /* out: return OPM EI Controller information */
            internal int isCscPushdownEnabled;
            internal int iModLevel;
        } // DB2SqlInitializeADONETParams


        internal enum DB2_DRIVER_TYPE
        {
            SQL_CLI_DRIVER_TYPE_UNDEFINED = 0,
            SQL_CLI_DRIVER_RUNTIME_CLIENT = 1,
            SQL_CLI_DRIVER_CLI_DRIVER     = 2
        }

        internal enum OnOffTypes : int
        {
            OFF = 0,
            ON  = 1
        }

        /// <summary>
        /// Values are single bits that can be combined. ALLDEFINED is 1|2|4|8 = 15, so masking with
        /// it drops BADINIT (0x40000000).
        /// </summary>
        public enum DB2_PROV_FUNC
        {
            NONE                        = 0,
            ENUMERATION                 = 1,
            DISCOVERY                   = 2,
            CREATEDB                    = 4,
            DIRECTCONNECT               = 8,
            BADINIT                     = 0x40000000,
            ALLDEFINED                  = 15,  // ENUMERATION | DISCOVERY | CREATEDB | DIRECTCONNECT
        }


        //------------------------------------------------------------
        // DB2ConnPool.ThreadedPoolProcessor
        //
        // This class repesents a maintenance thread for a connection
        // pool.
        //------------------------------------------------------------
        internal sealed class ThreadedPoolProcessor
        {
            
            //------------------------------------------------------------
            // ThreadedPoolProcessor.ThreadedPoolProcessor
            //
            // Constructor
            //
            // Parameters:
            //
            //    Pool : pointer to pool to target
            //
            //------------------------------------------------------------      
            internal ThreadedPoolProcessor(DB2ConnPoolWrapper Pool)
            {
                // This form leaves the connection snapshot fields null, so it fits FlushThisPool,
                // which uses only _Pool.
                _Pool = Pool;
            } // ThreadedPoolProcessor Constructor (1/2)

            //------------------------------------------------------------
            // ThreadedPoolProcessor.ThreadedPoolProcessor
            //
            // Constructor
            //
            // Parameters:
            //
            //    Pool : pointer to pool to target
            //
            //------------------------------------------------------------      
            
            internal ThreadedPoolProcessor(DB2ConnPoolWrapper Pool, DB2Connection originalConnection)
            {
                _Pool = Pool;
                // These will be used when connections in the pool are opened.  The
                // passwords are not stored in the connection string.  These two additional
                // fields, however, store the passwords in plaintext.
                _originalConnectionString = originalConnection.connectionString;
                _originalPwd = originalConnection._connSettings._szPwd;
                _originalTrustedPwd = originalConnection._connSettings._szTrustedPwd;
            } // ThreadedPoolProcessor Constructor (2/2)

            //------------------------------------------------------------
            // ThreadedPoolProcessor.FlushThisPool
            //
            // This method aborts any possible populator thread, as well as
            // gets rid of any connection in the pool.
            //
            //------------------------------------------------------------      
            internal void FlushThisPool()
            {
                DB2ConnWrapper pConn = _Pool._pFirstConn;

                // Abort the populator thread if running.  This prevents any connection
                // state errors from occuring.
                if (_Pool._populatorThread != null && _Pool._populatorThread.IsAlive)
                {
                    try
                    {
                        // On .NET Framework, Abort raises ThreadAbortException in the populator,
                        // whose finally clears _populatorThread. Failures from Abort itself are
                        // traced and ignored.
                        _Pool._populatorThread.Abort();
                    }
                    catch(Exception ex)
                    {
                        ex = ADP.TraceException(ex);
                    }
                }

                // Every connection is closed, free or in use. Nodes stay linked and the counters
                // are not changed here.
                while( pConn != null )
                {
                    // These connections may be in use.
                    try
                    {
                       // Errors are swallowed so one failing connection does not stop the rest
                       // from closing.
                       pConn.Close(false);
                    }
                    catch
                    {}
                    // Close leaves the links intact, so the successor is still reachable after
                    // closing.
                    pConn = pConn._pNextConn;
                }
            } // ThreadedPoolProcessor::FlushThisPool


            //------------------------------------------------------------
            // ThreadedPoolProcessor.PopulateThisPool
            //
            // This method creates new connections until the pool holds
            // its minimum number of connections
            //
            //------------------------------------------------------------      
            internal void PopulateThisPool()
            {
                try  // finally to reset the process thread
                {
                   // The loop ends only when the open-then-close cycle raises _iPoolConns to the
                   // minimum or an exception escapes. With a minimum of 3 and 1 existing
                   // connection, two connections are opened and returned to the pool.
                   while(_Pool._iPoolConns < _Pool._iMinPoolSize)
                   {
                      DB2Connection conn = new DB2Connection();
                      conn._bPopulatingPool = true;
                      // Passwords come from the snapshot because the stored connection string
                      // carries none.
                      conn._connSettings._szPwd = _originalPwd;
                      conn._connSettings._szTrustedPwd = _originalTrustedPwd;
                      conn.ConnectionString = _originalConnectionString;
                      conn._bPopulatingXAPool = _Pool._bXA;
                      conn.Open();

                      // After the connection is opened, the connection will be created
                      // as a pooled connection.  Close'ing the connection will cause the
                      // same exact situation to occur as a normal application's connection.
                      conn.Close();
                   } // while
                }
                catch(Exception ex)
                {
                   // Any failure ends filling for this run. It is traced and swallowed because an
                   // unhandled exception on a background thread ends the process.
                   ex = ADP.TraceException(ex);
                }
                finally
                {
                  // Runs on success, failure and abort, so a later fill can start a new thread.
                  _Pool._populatorThread = null;
                }
            } // ThreadedPoolProcessor::PopulateThisPool

            //------------------------------------------------------------
            // ThreadedPoolProcessor variables
            //
            // _Pool                      : Pointer to the pool that this thread
            //                              will process.
            // _originalPwd               : Snapshot of the pwd if the original
            //                              connection used a user/pwd.
            // _originalTrustedPwd        : SNApshot of the trusted pwd if the
            //                              original connection was built with
            //                              a trusted connection.
            // _originalConnectionString  : Snapshot of the connection string if
            //                              the original connection was created
            //                              with a string 
            //------------------------------------------------------------      
            private DB2ConnPoolWrapper _Pool;
            private string _originalPwd;
            private string _originalTrustedPwd;
            private string _originalConnectionString;

        }
        
    } // DB2ConnPool class
}
