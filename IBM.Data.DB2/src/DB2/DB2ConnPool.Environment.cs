/*
 * Sets up and tears down the process-wide native DB2 environment that the connection pool shares,
 * and works out whether a new connection must join a transaction. GetDB2ConnPool builds the
 * environment once under a lock. It reads switches from environment variables, calls the native
 * initializer, checks the layouts it reports, and creates the pool's mutexes, timer,
 * connection-string parsers and performance counters; each call adds one reference.
 * FreeDB2ConnPool drops one reference, and at zero releases that state and clears the handle so
 * the next GetDB2ConnPool call initializes again. CheckInTransaction and Trans2DataIsolevel fill
 * in transaction identity and isolation level for a connection's settings.
 */
namespace IBM.Data.DB2
{
  using System;                      // for IntPtr members
  using System.Runtime.InteropServices; // for Marshal class
  using System.Diagnostics;          // for Debug and ConDebug Class
  using System.Text.RegularExpressions; // for Regex c++ wrapper replacement
  using System.Threading;
  using System.Transactions;                              // for DTC support
  using System.EnterpriseServices;                        // for DTC support
  using System.Security;
  using System.Security.Permissions;
  using System.Diagnostics.CodeAnalysis;

  public sealed partial class DB2ConnPool
  {
    /// <summary>
    /// Returns the shared environment handle, creating it on first use. A failure inside the native
    /// initialization block does not throw: it publishes a handle of -1 and records the exception
    /// in _mInitException. Every call, failed or not, increments _iRefcount, so each call is paired
    /// with one FreeDB2ConnPool.
    /// </summary>
    [SecuritySafeCritical]
    internal IntPtr GetDB2ConnPool()
    {
      DB232.RETCODE rc = DB232.RETCODE.SUCCESS;

      rc = DB232.RETCODE.SUCCESS;
      // Tracing is skipped once the runtime has begun shutting down, and the trace calls below
      // test this one snapshot rather than checking again.
      bool bTraceOn = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
      UInt64 uFuncID = 0;
      if (bTraceOn)
      {
        DB2Trace.PDEntry(446824534u);
      }

      // Double-checked initialization: the unlocked test lets later callers skip the lock, and the
      // second test inside the lock stops two threads that both saw zero from initializing twice.
      if (_hEnv == IntPtr.Zero)
      {

        lock (this)
        {

          if (_hEnv == IntPtr.Zero)
          {

            // Each switch below is read from an environment variable once per initialization, with
            // the second argument as its default.
            DB2Trace.ConsoleTraceSetting = GetEnvVarBool("DB2NMPTRACE", false);
            if (DB2Trace.ConsoleTraceSetting)
            {
              // Console timestamps are only set when console tracing is on; otherwise bTS keeps
              // whatever value it already had.
              DB2StringBuilderTS.bTS = GetEnvVarBool("DB2NMPTRACETS", false);
            } // if(DB2Trace.ConsoleTraceSetting)
            _bPoolingMax = GetEnvVarBool("DB2NMPPOOLINGMAX", true);
            _bPoolDump = GetEnvVarBool("DB2NMPPOOLDUMP", false);
            _bPoolDumpReal = GetEnvVarBool("DB2NMPPOOLDUMPREAL", false);
            _bPoolMemDump = GetEnvVarBool("DB2NMPPOOLMEMDUMP", false);
            _bPoolingNoClose = GetEnvVarBool("DB2NMPPOOLNOCLOSE", false);
            _bPoolingDisable = GetEnvVarBool("DB2NMPPOOLOFF", false);
            // The off switch can only turn pooling off; when it reads false, _bPooling keeps its
            // existing value.
            if (_bPoolingDisable)
            {
              _bPooling = false;
            } // if(_bPoolingDisable)
            _bPoolingNoXA = GetEnvVarBool("DB2NMPPOOLINGNOXA", false);
            _bPoolSVT_T3 = GetEnvVarBool("DB2NMP_SVT_T3", false);

            // A force setting that is already true is kept, so the variable can only turn it on,
            // never off.
            if (!_bForceCTC)
            {
              _bForceCTC = GetEnvVarBool("DB2NMPFORCECTC", false);
            }

            // The same variable is read two ways: a value read as true gives 1, and otherwise it
            // is read as an integer with default 0, so numeric settings other than the true form
            // still reach _iStaticLatchEnvVar.
            bool bStaticLatchDefault = GetEnvVarBool("DB2NMP_STATIC_LATCH", false);
            if (bStaticLatchDefault)
            {
              _iStaticLatchEnvVar = 1;
            }
            else
            {
              _iStaticLatchEnvVar = GetEnvVarInt("DB2NMP_STATIC_LATCH", 0);
            }

            bool bCheckStructs = GetEnvVarBool("DB2NMPCHECKSTRUCTS", false);
            // Stays zero until the native call fills it, and is replaced by -1 if anything in the
            // try block throws.
            IntPtr hEnvNew = IntPtr.Zero;
            try
            {
              UnsafeNativeMethods.DB2Interop.Init();
              DB2SQLInitializeADONETParams pInitADONETParams = new DB2SQLInitializeADONETParams();

              // iSize carries the managed size of the parameter block into the native call.
              // iSizeSqlocvcbx starts at -1 as a marker: if the native side leaves it at -1, the
              // per-structure size checks further down are skipped even when DB2NMPCHECKSTRUCTS is
              // set.
              pInitADONETParams.iSize = Marshal.SizeOf(typeof(DB2SQLInitializeADONETParams));
              pInitADONETParams.iSizeSqlocvcbx = -1;
              pInitADONETParams.iEnableIfxEnv = 1;

              _eProviderType = (DB2_DRIVER_TYPE)UnsafeNativeMethods.DB2Interop.iDriverType;

              DB2Trace.CheckDB2Trace();
              IntPtr pDebuggerSupportEvent = IntPtr.Zero;
              try
              {
                // Opens the named event _szDebugEvent; GetAndSetRemoteDebugString runs only when
                // that event exists, and an absent event skips the step without error.
                pDebuggerSupportEvent = SafeNativeMethods.OpenEvent(131074u, false, _szDebugEvent);
                if (pDebuggerSupportEvent != IntPtr.Zero)
                {
                  if (bTraceOn)
                  {
                    DB2Trace.PDData1(446824534u, 300u, 6u, 0, "PROBE ONLY");
                  } // if(bTraceOn)
                  GetAndSetRemoteDebugString(pDebuggerSupportEvent);
                } // if(pDebuggerSupportEvent != IntPtr.Zero)
              }
              catch (Exception e)
              {
                if (bTraceOn)
                {
                  DB2Trace.PDData1(446824534u, 173u, 6u, 0, "PROBE ONLY");
                } // if(bTraceOn)
                // Failures here are swallowed, except an InvalidOperationException whose message
                // contains "Security violation". That one is rethrown, reaches the outer catch,
                // and ends up in _mInitException with the environment marked -1.
                if (e.GetType() == typeof(InvalidOperationException))
                {
                  if (e.Message.IndexOf("Security violation") >= 0)
                  {
                    throw;
                  }
                } // if (e.GetType() == typeof(InvalidOperationException))
              }
              finally
              {
                // The event handle is only needed for GetAndSetRemoteDebugString, so it is closed
                // here whether or not that call threw.
                if (pDebuggerSupportEvent != IntPtr.Zero)
                {
                  SafeNativeMethods.CloseHandle(pDebuggerSupportEvent);
                  pDebuggerSupportEvent = IntPtr.Zero;
                }
              }

              // The application name combines the current time, process id, managed thread id and
              // AppDomain. Its length is passed as character count times two, a byte count for
              // two-byte characters, so a 50-character name is passed as 100.
              string csApplName = " DateTime " + DateTime.Now +
                  " Process " + System.Diagnostics.Process.GetCurrentProcess().Id +
                  " Thread " + Thread.CurrentThread.ManagedThreadId +
                  " AppDomain " + AppDomain.CurrentDomain;
              if (bTraceOn)
              {
                // Traced before the native call, so this records _hEnv while it is still zero.
                DB2Trace.PDData1(446824534u, 5u, 1u, 0, _hEnv);
              } // if(bTraceOn)

              // The native initializer returns the environment handle in hEnvNew and writes the
              // memory-pool handle straight into _hEnvMemPool. rc is only examined after the size,
              // version and structure checks below, so a layout mismatch is reported ahead of a
              // failing return code.
              rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLInitializeADONET
                  (out hEnvNew, out _hEnvMemPool, csApplName, csApplName.Length * 2, ref pInitADONETParams);

              if (bTraceOn)
              {
                DB2Trace.PDData1(446824534u, 10u, 1u, 0, hEnvNew);
              } // if(bTraceOn)
              if (bTraceOn)
              {
                DB2Trace.PDData1(446824534u, 11u, 1u, 0, _hEnvMemPool);
              } // if(bTraceOn)


              string sParams = "";
              // The native side can rewrite iSize; a value that no longer equals the managed size
              // means the two sides disagree on the block's layout. Initialization then fails with
              // code 8, detail "0" and both sizes: a reported 96 against a managed 104 gives "96,
              // 104".
              if (pInitADONETParams.iSize != Marshal.SizeOf(typeof(DB2SQLInitializeADONETParams)))
              {
                sParams = Convert.ToString(pInitADONETParams.iSize) + ", " + Convert.ToString(Marshal.SizeOf(typeof(DB2SQLInitializeADONETParams)));
                throw ADP.InitializationFailed(8, "0", sParams);
              }

              // All four reported version fields must equal the fixed expected values; otherwise
              // initialization fails with code 10, passing the reported and expected versions as
              // strings.
              if (pInitADONETParams.iMajorVersion != 11 ||
                  pInitADONETParams.iMinorVersion != 5 ||
                  pInitADONETParams.iModLevel != 9 ||
                  pInitADONETParams.iFixPackNum != 0)
              {
                string iVersion1 = pInitADONETParams.iMajorVersion.ToString() + "." + pInitADONETParams.iMinorVersion.ToString() + "." + pInitADONETParams.iModLevel.ToString() + pInitADONETParams.iFixPackNum.ToString();
                string iVersion2 = "11" + "." + "5" + "." + "9" + "0";
                throw ADP.InitializationFailed(10, iVersion1, iVersion2);
              }

              // A differing build stamp is not fatal; it is only written to the trace alongside
              // the expected value.
              if (pInitADONETParams.iBuildDate != 20260820)
              {
                if (bTraceOn)
                {
                  DB2Trace.PDData2(446824534u, 150u, 13u, 0, pInitADONETParams.iBuildDate,
                                   13u, 0, 20260820);
                }
              } // if(pInitADONETParams.iBuildDate != 20260820)

              // Structure checks run only when DB2NMPCHECKSTRUCTS is set and the native side
              // reported its sizes. Each structure's native size is compared with its managed
              // marshalled size, and the first mismatch throws code 8 with that check's index, "1"
              // through "24", and both sizes.
              if (bCheckStructs)
              {
                if (pInitADONETParams.iSizeSqlocvcbx != -1)
                {
                  if (pInitADONETParams.iSizeSqlocvcbx != Marshal.SizeOf(typeof(Sqlocvcbx)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeSqlocvcbx) + ", " + Convert.ToString(Marshal.SizeOf(typeof(Sqlocvcbx)));
                    throw ADP.InitializationFailed(8, "1", sParams);
                  }
                  if (pInitADONETParams.iSizeCSM_LOBPOSN != Marshal.SizeOf(typeof(CSM_LOBPOSN)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeCSM_LOBPOSN) + ", " + Convert.ToString(Marshal.SizeOf(typeof(CSM_LOBPOSN)));
                    throw ADP.InitializationFailed(8, "2", sParams);
                  }
                  if (pInitADONETParams.iSizeCLI_FetchInfo != Marshal.SizeOf(typeof(CLI_FetchInfo)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeCLI_FetchInfo) + ", " + Convert.ToString(Marshal.SizeOf(typeof(CLI_FetchInfo)));
                    throw ADP.InitializationFailed(8, "3", sParams);
                  }
                  if (pInitADONETParams.iSizeDB2FetchScrollParameters != Marshal.SizeOf(typeof(DB2FetchScrollParameters)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeDB2FetchScrollParameters) + ", " + Convert.ToString(Marshal.SizeOf(typeof(DB2FetchScrollParameters)));
                    throw ADP.InitializationFailed(8, "4", sParams);
                  }
                  if (pInitADONETParams.iSizeDB2GetWorkingDataSetParameters != Marshal.SizeOf(typeof(DB2GetWorkingDataSetParameters)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeDB2GetWorkingDataSetParameters) + ", " + Convert.ToString(Marshal.SizeOf(typeof(DB2GetWorkingDataSetParameters)));
                    throw ADP.InitializationFailed(8, "5", sParams);
                  }
                  // Unlike the other checks, the native header size is compared with the header
                  // and value structures together, so DDHeader plus DDValue must add up to what
                  // native reports.
                  if (pInitADONETParams.iSizeDDHeader != (Marshal.SizeOf(typeof(DDHeader)) + Marshal.SizeOf(typeof(DDValue))))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeDDHeader) + ", " + Convert.ToString(Marshal.SizeOf(typeof(DDHeader)) + Marshal.SizeOf(typeof(DDValue)));
                    throw ADP.InitializationFailed(8, "6", sParams);
                  }
                  if (pInitADONETParams.iSizeDDValue != Marshal.SizeOf(typeof(DDValue)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeDDValue) + ", " + Convert.ToString(Marshal.SizeOf(typeof(DDValue)));
                    throw ADP.InitializationFailed(8, "7", sParams);
                  }
                  if (pInitADONETParams.iSizeDDExtHeader != Marshal.SizeOf(typeof(DDExtHeader)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeDDExtHeader) + ", " + Convert.ToString(Marshal.SizeOf(typeof(DDExtHeader)));
                    throw ADP.InitializationFailed(8, "8", sParams);
                  }
                  if (pInitADONETParams.iSizedb2_cs_cdpg != Marshal.SizeOf(typeof(db2_cs_cdpg)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizedb2_cs_cdpg) + ", " + Convert.ToString(Marshal.SizeOf(typeof(db2_cs_cdpg)));
                    throw ADP.InitializationFailed(8, "9", sParams);
                  }
                  if (pInitADONETParams.iSizedb2_mvs_cdpg != Marshal.SizeOf(typeof(db2_mvs_cdpg)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizedb2_mvs_cdpg) + ", " + Convert.ToString(Marshal.SizeOf(typeof(db2_mvs_cdpg)));
                    throw ADP.InitializationFailed(8, "10", sParams);
                  }
                  if (pInitADONETParams.iSizedb_cdpg != Marshal.SizeOf(typeof(db_cdpg)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizedb_cdpg) + ", " + Convert.ToString(Marshal.SizeOf(typeof(db_cdpg)));
                    throw ADP.InitializationFailed(8, "11", sParams);
                  }
                  if (pInitADONETParams.iSizeCLI_GETDATAINFO != Marshal.SizeOf(typeof(CLI_GETDATAINFO)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeCLI_GETDATAINFO) + ", " + Convert.ToString(Marshal.SizeOf(typeof(CLI_GETDATAINFO)));
                    throw ADP.InitializationFailed(8, "12", sParams);
                  }
                  if (pInitADONETParams.iSizeCLI_LOCATOR_ELEMENT != Marshal.SizeOf(typeof(CLI_LOCATOR_ELEMENT)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeCLI_LOCATOR_ELEMENT) + ", " + Convert.ToString(Marshal.SizeOf(typeof(CLI_LOCATOR_ELEMENT)));
                    throw ADP.InitializationFailed(8, "13", sParams);
                  }
                  if (pInitADONETParams.iSizeCLIENT_LOCATOR_INFO != Marshal.SizeOf(typeof(CLIENT_LOCATOR_INFO)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeCLIENT_LOCATOR_INFO) + ", " + Convert.ToString(Marshal.SizeOf(typeof(CLIENT_LOCATOR_INFO)));
                    throw ADP.InitializationFailed(8, "14", sParams);
                  }
                  if (pInitADONETParams.iSizeDB2ParamInfo != Marshal.SizeOf(typeof(DB2ParamInfo)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeDB2ParamInfo) + ", " + Convert.ToString(Marshal.SizeOf(typeof(DB2ParamInfo)));
                    throw ADP.InitializationFailed(8, "15", sParams);
                  }
                  if (pInitADONETParams.iSizeDB2DeleteWcoParameters != Marshal.SizeOf(typeof(DB2DeleteWcoParameters)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeDB2DeleteWcoParameters) + ", " + Convert.ToString(Marshal.SizeOf(typeof(DB2DeleteWcoParameters)));
                    throw ADP.InitializationFailed(8, "16", sParams);
                  }
                  if (pInitADONETParams.iSizeDB2ExecResultSetParameters != Marshal.SizeOf(typeof(DB2ExecResultSetParameters)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeDB2ExecResultSetParameters) + ", " + Convert.ToString(Marshal.SizeOf(typeof(DB2ExecResultSetParameters)));
                    throw ADP.InitializationFailed(8, "17", sParams);
                  }
                  if (pInitADONETParams.iSizeDB2BulkCopyFirstRowParameters != Marshal.SizeOf(typeof(DB2BulkCopyFirstRowParameters)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeDB2BulkCopyFirstRowParameters) + ", " + Convert.ToString(Marshal.SizeOf(typeof(DB2BulkCopyFirstRowParameters)));
                    throw ADP.InitializationFailed(8, "18", sParams);
                  }
                  if (pInitADONETParams.iSizeDB2BulkCopyOneRowParameters != Marshal.SizeOf(typeof(DB2BulkCopyOneRowParameters)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeDB2BulkCopyOneRowParameters) + ", " + Convert.ToString(Marshal.SizeOf(typeof(DB2BulkCopyOneRowParameters)));
                    throw ADP.InitializationFailed(8, "19", sParams);
                  }
                  if (pInitADONETParams.iSizeDB2ExecDirectParameters != Marshal.SizeOf(typeof(DB2ExecDirectParameters)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeDB2ExecDirectParameters) + ", " + Convert.ToString(Marshal.SizeOf(typeof(DB2ExecDirectParameters)));
                    throw ADP.InitializationFailed(8, "20", sParams);
                  }
                  if (pInitADONETParams.iSizeDB2NmpSetiInfo != Marshal.SizeOf(typeof(DB2NmpSetiInfo)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeDB2NmpSetiInfo) + ", " + Convert.ToString(Marshal.SizeOf(typeof(DB2NmpSetiInfo)));
                    throw ADP.InitializationFailed(8, "21", sParams);
                  }
                  if (pInitADONETParams.iSizeDB2SQLConnectADONETParams != Marshal.SizeOf(typeof(DB2SQLConnectADONETParams)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeDB2SQLConnectADONETParams) + ", " + Convert.ToString(Marshal.SizeOf(typeof(DB2SQLConnectADONETParams)));
                    throw ADP.InitializationFailed(8, "22", sParams);
                  }
                  if (pInitADONETParams.iSizedb2UCDataInfoList != Marshal.SizeOf(typeof(db2UCDataInfoList)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizedb2UCDataInfoList) + ", " + Convert.ToString(Marshal.SizeOf(typeof(db2UCDataInfoList)));
                    throw ADP.InitializationFailed(8, "23", sParams);
                  }
                  if (pInitADONETParams.iSizeDB2SQLGetConnAttribsADONETParams != Marshal.SizeOf(typeof(ConnSettingsFromXmlConfig.DB2SQLGetConnAttribsADONETParams)))
                  {
                    sParams = Convert.ToString(pInitADONETParams.iSizeDB2SQLGetConnAttribsADONETParams) + ", " + Convert.ToString(Marshal.SizeOf(typeof(ConnSettingsFromXmlConfig.DB2SQLGetConnAttribsADONETParams)));
                    throw ADP.InitializationFailed(8, "24", sParams);
                  }
                } // if (pInitADONETParams.iSizeSqlocvcbx != -1)

              } // if(bCheckStructs)

              // Three native flags are copied into pool fields; only an exact SQL_TRUE counts as
              // true, and any other value gives false.
              if (pInitADONETParams.isCscInitialized == DB2Constant.SQL_TRUE)
              {
                _bCscInitialized = true;
              }
              else
              {
                _bCscInitialized = false;
              }
              if (pInitADONETParams.isOPMEIControllerSpecified == DB2Constant.SQL_TRUE)
              {
                _bCscIsOPMEIControllerSpecified = true;
              }
              else
              {
                _bCscIsOPMEIControllerSpecified = false;
              }
              if (pInitADONETParams.isCscPushdownEnabled == DB2Constant.SQL_TRUE)
              {
                _bCscIsPushDownEnabled = true;
              }
              else
              {
                _bCscIsPushDownEnabled = false;
              }

              // HandleErrorStatic builds an exception from the environment handle's diagnostics
              // when it can. When it returns null, a generic environment-allocation error is
              // thrown instead, and both land in the catch below.
              if (rc != DB232.RETCODE.SUCCESS)
              {
                Exception e = DB2Connection.HandleErrorStatic(hEnvNew, DB232.SQL_HANDLE.ENV, rc, null);
                if (e != null)
                {
                  throw e;
                }
                else
                {
                  throw ODC.CantAllocateEnvironmentHandle(rc);
                }
              } // if(rc != DB232.RETCODE.SUCCESS)
            } // try
            //DB2 CLI driver may throw Exception which .NET driver does not need to handle.
            catch (Exception e)
            {
              // The failure is kept rather than thrown, and the handle becomes -1 so that it is
              // non-zero. Later callers then pass the zero checks without retrying, and
              // FreeDB2ConnPool recognizes -1 and does not pass it to SQLFreeHandle.
              _mInitException = e;
              hEnvNew = new IntPtr(-1);
            }

            // The pool bookkeeping below is set up whether or not native initialization succeeded.
            // _iRefcount restarts at zero, and the increment after the lock makes it one for this
            // first caller.
            _iRefcount = 0;
            _iConnections = 0;
            _iPooledConnections = 0;
            _iPeakPooled = 0;
            _iPools = 0;
            _pFirstPool = null;
            _mEntirePool = new Mutex();
            _mCryptoMutex = new Mutex();

            // One native buffer, sized by the AES-256 block-size constant, is shared between the
            // pool and the close timer's state object.
            _buffer = new CNativeBuffer(CRYPT_BLOCKSIZE_AES_256);


            //Optimization: If there is maxPoolSize timer can be turned ON. if not that particular 
            //pool will have infinite time to live and timer is not needed.
            if (_bTimerNotNeeded == false)
            {
              // The timer first fires after iTimerCheckTime milliseconds and then every
              // iTimerCheckTime milliseconds, calling CheckClose with _mTimerState, which carries
              // the shared buffer.
              _mTimerState = new CheckCloseState();
              _mTimerState._buffer = _buffer;
              _mTimerDelegate = new TimerCallback(CheckClose);
              _mCloseTimer = new System.Threading.Timer(_mTimerDelegate, _mTimerState, iTimerCheckTime, iTimerCheckTime);
            } // if(_bTimerNotNeeded == false)

            // The five connection-string parsers are compiled once per initialization, and
            // FreeDB2ConnPool clears them again; ExplicitCapture makes only named groups capture.
            _parserConnectionString = new Regex(regexConnectionString, RegexOptions.Compiled | RegexOptions.ExplicitCapture);
            _parserConnectionStringPwd = new Regex(regexConnectionStringPwd, RegexOptions.Compiled | RegexOptions.ExplicitCapture);
            _parserConnectionStringPwd2 = new Regex(regexConnectionStringPwd2, RegexOptions.Compiled | RegexOptions.ExplicitCapture);
            _parserConnectionStringPassword = new Regex(regexConnectionStringPassword, RegexOptions.Compiled | RegexOptions.ExplicitCapture);
            _parserConnectionStringPassword2 = new Regex(regexConnectionStringPassword2, RegexOptions.Compiled | RegexOptions.ExplicitCapture);

            System.Diagnostics.PerformanceCounterPermission p = new System.Diagnostics.PerformanceCounterPermission();
            // The permission assert covers creating the first counter. If that throws,
            // _bPerfCounters is cleared and the other five counters are never created, so their
            // fields stay unset.
            p.Assert();
            try
            {
              // The counters use the SqlClient counter names in the ".NET CLR Data" category under
              // the "defaultdomain" instance, opened writable because readOnly is false; all six
              // are reset to zero once created.
              perfCounterPooledAndNonPooledConnections = new System.Diagnostics.PerformanceCounter(@".NET CLR Data", @"SqlClient: Current # pooled and nonpooled connections", "defaultdomain", false);
            }
            catch
            {
              if (bTraceOn)
              {
                DB2Trace.PDData1(446824534u, 77u, 6u, 0, "PROBE ONLY");
              }

              _bPerfCounters = false;
            }

            if (_bPerfCounters)
            {
              perfCounterPooledConnections = new System.Diagnostics.PerformanceCounter(@".NET CLR Data", @"SqlClient: Current # pooled connections", "defaultdomain", false);
              perfCounterNumberOfPools = new System.Diagnostics.PerformanceCounter(@".NET CLR Data", @"SqlClient: Current # connection pools", "defaultdomain", false);
              perfCounterMaxPooledConnections = new System.Diagnostics.PerformanceCounter(@".NET CLR Data", @"SqlClient: Peak # pooled connections", "defaultdomain", false);
              perfCounterTotalFailedConnects = new System.Diagnostics.PerformanceCounter(@".NET CLR Data", @"SqlClient: Total # failed connects", "defaultdomain", false);
              perfCounterTotalFailedCommands = new System.Diagnostics.PerformanceCounter(@".NET CLR Data", @"SqlClient: Total # failed commands", "defaultdomain", false);
              perfCounterPooledAndNonPooledConnections.RawValue = 0;
              perfCounterPooledConnections.RawValue = 0;
              perfCounterNumberOfPools.RawValue = 0;
              perfCounterMaxPooledConnections.RawValue = 0;
              perfCounterTotalFailedConnects.RawValue = 0;
              perfCounterTotalFailedCommands.RawValue = 0;
            } // if(_bPerfCounters)
            // The barrier keeps the writes above from moving after the handle store. A thread that
            // sees a non-zero _hEnv at the unlocked check therefore also sees the fully built pool
            // state.
            Thread.MemoryBarrier();
            _hEnv = hEnvNew;
          } // if(_hEnv == IntPtr.Zero)
        } // lock(this)
      } // if (_hEnv == IntPtr.Zero)

      // Counted with Interlocked outside the lock because callers that skipped the lock also reach
      // this line.
      Interlocked.Increment(ref _iRefcount);
      if (bTraceOn)
      {
        DB2Trace.PDData2(446824534u, 254u, 1u, 0, _hEnv,
                         13u, 0, _iRefcount);
      }

      if (bTraceOn)
      {
        DB2Trace.PDExit(446824534u, 0, uFuncID);
      }

      return _hEnv;
    }

    /// <summary>
    /// Drops one reference taken by GetDB2ConnPool. Only the call that brings _iRefcount to exactly
    /// zero frees the shared state, and it finishes by setting _hEnv back to zero so the next
    /// GetDB2ConnPool initializes from scratch.
    /// </summary>
    [SecuritySafeCritical]
    internal static void FreeDB2ConnPool()
    {
      bool bTraceOn = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
      UInt64 uFuncID = 0;
      if (bTraceOn)
      {
        DB2Trace.PDEntry(446824535u);
      }

      if (Interlocked.Decrement(ref _iRefcount) == 0)
      {
        // The timer is disposed first so no further CheckClose callbacks are scheduled while the
        // state they use is being released.
        if (_mCloseTimer != null)
        {
          _mCloseTimer.Dispose();
          _mCloseTimer = null;
          _mTimerState = null;
        }
        _parserConnectionString = null;
        _parserConnectionStringPwd = null;
        _parserConnectionStringPwd2 = null;
        _parserConnectionStringPassword = null;
        _parserConnectionStringPassword2 = null;

        _eventLog = null;

        // Debugger-support events and native memory handles are closed only when present, and each
        // field is reset afterwards so a later teardown skips them.
        if (_DebuggerSupportRemoteEvent != null)
        {
          _DebuggerSupportRemoteEvent.Close();
          _DebuggerSupportRemoteEvent = null;
        }
        if (_DebuggerSupportConnEvent != null)
        {
          _DebuggerSupportConnEvent.Close();
          _DebuggerSupportConnEvent = null;
        }

        if (_DebuggerSupportDebugStrMemory != IntPtr.Zero)
        {
          SafeNativeMethods.CloseHandle(_DebuggerSupportDebugStrMemory);
          _DebuggerSupportDebugStrMemory = IntPtr.Zero;
        }

        if (_DebuggerSupportConnectMemory != IntPtr.Zero)
        {
          SafeNativeMethods.CloseHandle(_DebuggerSupportConnectMemory);
          _DebuggerSupportConnectMemory = IntPtr.Zero;
        }

        // Each counter opened during initialization is closed and cleared; when counters were
        // disabled, the later ones are already null and are skipped.
        if (perfCounterPooledAndNonPooledConnections != null)
        {
          perfCounterPooledAndNonPooledConnections.Close();
          perfCounterPooledAndNonPooledConnections = null;
        }
        if (perfCounterPooledConnections != null)
        {
          perfCounterPooledConnections.Close();
          perfCounterPooledConnections = null;
        }
        if (perfCounterNumberOfPools != null)
        {
          perfCounterNumberOfPools.Close();
          perfCounterNumberOfPools = null;
        }
        if (perfCounterMaxPooledConnections != null)
        {
          perfCounterMaxPooledConnections.Close();
          perfCounterMaxPooledConnections = null;
        }
        if (perfCounterTotalFailedConnects != null)
        {
          perfCounterTotalFailedConnects.Close();
          perfCounterTotalFailedConnects = null;
        }
        if (perfCounterTotalFailedCommands != null)
        {
          perfCounterTotalFailedCommands.Close();
          perfCounterTotalFailedCommands = null;
        }

        // The memory pool is freed before the environment handle, and the field is zeroed even
        // when it was already zero.
        if (_hEnvMemPool != IntPtr.Zero)
        {
          UnsafeNativeMethods.DB232.SQLFreeMemPoolADONET(_hEnvMemPool);
        }
        _hEnvMemPool = IntPtr.Zero;

        if (bTraceOn)
        {
          DB2Trace.PDData1(446824535u, 10u, 1u, 0, _hEnv);
        } // if(bTraceOn)

        // -1 marks an environment that failed to initialize
        if (_hEnv != new IntPtr(-1))
        {
          UnsafeNativeMethods.DB232.SQLFreeHandle((Int32)DB232.SQL_HANDLE.ENV, _hEnv);
        }

        // The mutexes are closed after the native handles are freed; the pool and crypto mutexes
        // are created again by the next initialization.
        if (_mEntirePool != null)
        {
          _mEntirePool.Close();
          _mEntirePool = null;
        }

        if (_mCryptoMutex != null)
        {
          _mCryptoMutex.Close();
          _mCryptoMutex = null;
        }

        if (_DebuggerSupportGeneratedIdMutex != null)
        {
          _DebuggerSupportGeneratedIdMutex.Close();
          _DebuggerSupportGeneratedIdMutex = null;
        }

        // The trace console is left open once the runtime is shutting down.
        if (!Environment.HasShutdownStarted)
        {
          DB2Trace.CloseTraceConsole();
        }

        // Zeroing the handle is what lets the next GetDB2ConnPool pass its zero checks and rebuild
        // the environment.
        _hEnv = IntPtr.Zero;

        //To reset connection pool - Nmp1-4 support
        DB2Connection.ResetConnPoolRef();
      } // if (--_iRefcount == 0)
      if (bTraceOn)
      {
        DB2Trace.PDData1(446824535u, 20u, 13u, 0, _iRefcount);
      } // if(bTraceOn)

      if (bTraceOn)
      {
        DB2Trace.PDExit(446824535u, 0, uFuncID);
      }
    }

    /// <summary>
    /// Maps each System.Transactions isolation level to the System.Data level of the same name;
    /// Unspecified, and any value not listed, falls through to System.Data Unspecified.
    /// </summary>
    internal static System.Data.IsolationLevel Trans2DataIsolevel(System.Transactions.IsolationLevel isolevel)
    {
      switch (isolevel)
      {
        case System.Transactions.IsolationLevel.Chaos:
          return System.Data.IsolationLevel.Chaos;

        case System.Transactions.IsolationLevel.ReadCommitted:
          return System.Data.IsolationLevel.ReadCommitted;

        case System.Transactions.IsolationLevel.ReadUncommitted:
          return System.Data.IsolationLevel.ReadUncommitted;

        case System.Transactions.IsolationLevel.RepeatableRead:
          return System.Data.IsolationLevel.RepeatableRead;

        case System.Transactions.IsolationLevel.Serializable:
          return System.Data.IsolationLevel.Serializable;

        case System.Transactions.IsolationLevel.Snapshot:
          return System.Data.IsolationLevel.Snapshot;

        case System.Transactions.IsolationLevel.Unspecified:
          break;
      } // switch(isolevel)

      return System.Data.IsolationLevel.Unspecified;
    }

    /// <summary>
    /// Decides whether a new connection runs inside a transaction, and fills in the transaction
    /// object, its identifier and, when the settings ask for it, the isolation level. A COM+
    /// context transaction is checked first, and the ambient System.Transactions transaction is
    /// used only when there is none. When neither applies and enlisting is not skipped, bInTxn ends
    /// false and oTxn and xID keep the values passed in.
    /// </summary>
    [SecuritySafeCritical]
    static private void CheckInTransaction(DB2ConnSettingsInternal pSettingsInternal, ref bool bInTxn, ref object oTxn, ref Guid xID)
    {
      bool bTraceOn = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
      UInt64 uFuncID = 0;

      if (bTraceOn)
      {
        DB2Trace.PDEntry(446824906u);
      }

      try
      {
        bInTxn = ContextUtil.IsInTransaction;
      }
      catch (NotImplementedException)
      {
        // Mono has no COM+ contexts, so there is no context transaction.
        bInTxn = false;
      }
      if (bTraceOn)
      {
        DB2Trace.PDData1(446824906u, 10u, 34u, 0, bInTxn);
      } // if(bTraceOn)
      // Ambient-transaction path: the DTC form of the current transaction is fetched, its
      // distributed identifier becomes xID, and _bSkipEnlist is forced false so the connection
      // enlists.
      if (!bInTxn && System.Transactions.Transaction.Current != null)
      {
        try
        {
          oTxn = TransactionInterop.GetDtcTransaction(System.Transactions.Transaction.Current);
        }
        catch (NotImplementedException)
        {
          // Mono has no DTC: the connection does not enlist and opens as a local one.
          if (bTraceOn)
          {
            DB2Trace.PDExit1(446824906u, 0, uFuncID, 34u, 0, bInTxn);
          }
          // Returning here leaves bInTxn false and oTxn and xID unchanged, so the caller treats
          // the connection as outside any transaction.
          return;
        }
        xID = System.Transactions.Transaction.Current.TransactionInformation.DistributedIdentifier;
        bInTxn = true;
        // When the settings take their isolation level from the transaction, the ambient level
        // replaces _iIsoLevel; for example, Serializable becomes System.Data Serializable through
        // Trans2DataIsolevel.
        if (pSettingsInternal._bIsoLevelFromTransaction)
        {
          pSettingsInternal._iIsoLevel = Trans2DataIsolevel(System.Transactions.Transaction.Current.IsolationLevel);
        }
        pSettingsInternal._bSkipEnlist = false;
      } // if (bInTxn == false && System.Transactions.Transaction.Current != null)
      else if (bInTxn || pSettingsInternal._bSkipEnlist)
      {
        if (bTraceOn)
        {
          DB2Trace.PDData1(446824906u, 20u, 34u, 0, pSettingsInternal._bSkipEnlist);
        } // if(bTraceOn)
        // With enlisting allowed, the COM+ context supplies the transaction object, its id and its
        // isolation level, and any failure is rethrown through ADP.TraceException.
        if (!pSettingsInternal._bSkipEnlist)
        {
          try
          {
            oTxn = ContextUtil.Transaction;
            xID = ContextUtil.TransactionId;
            if (pSettingsInternal._bIsoLevelFromTransaction)
            {
              pSettingsInternal._iIsoLevel = Trans2DataIsolevel(ContextUtil.SystemTransaction.IsolationLevel);
            }

            if (bTraceOn)
            {
              DB2Trace.PDData1(446824906u, 30u, 6u, 0, xID);
            } // if(bTraceOn)
            // obtain pointer to enlisted IUnknown for tracing, and release the pointer one count.
            if (oTxn != null && DB2Trace.IsTraceOn())
            {
              IntPtr pUnk = Marshal.GetIUnknownForObject(oTxn);
              if (bTraceOn)
              {
                DB2Trace.PDData1(446824906u, 40u, 1u, 0, pUnk);
              } // if(bTraceOn)
              Marshal.Release(pUnk);
            } // if(oTxn !=null && DB2Trace.IsTraceOn())
          }
          catch (Exception e)
          {
            throw ADP.TraceException(e);
          }
        } // if(!pSettingsInternal._bSkipEnlist)
        else
        {
          // With enlisting skipped, the connection is still marked as in a transaction, but oTxn
          // and xID are not filled in.
          bInTxn = true;
        }
      } // else if (bInTxn || pSettingsInternal._bSkipEnlist)

      if (bTraceOn)
      {
        DB2Trace.PDExit1(446824906u, 0, uFuncID, 34u, 0, bInTxn);
      }
    }
  };
}
