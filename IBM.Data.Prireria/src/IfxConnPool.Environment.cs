/*
 * Sets up, once per process, the native environment handle and the shared state that every pooled
 * connection relies on, and tears it down again when the last user releases it. GetIfxConnPool
 * uses a lock with a second check: the first caller reads the tuning switches from environment
 * variables, initializes the native layer, checks the struct layouts it reports, and builds the
 * mutexes, close timer, regexes, password cipher and performance counters. Each call to
 * GetIfxConnPool adds one reference. The matching FreeIfxConnPool removes one, and at zero it
 * frees everything. CheckInTransaction works out which transaction a new connection should join,
 * and Trans2DataIsolevel maps that transaction's isolation level.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Threading;
using System.Transactions;
using Microsoft.Win32;
using IBM.Data.Prireria;



namespace IBM.Data.Prireria
{
  /// <summary>
  /// The connection pool used by the IfxConnection
  /// </summary>
  public sealed partial class IfxConnPool
  {

    /// <summary>
    /// Called in the constructor for IfxConnection.  This routine
    /// should be called during the construction process so it can
    /// create the environment handle returned back to it so the 
    /// IfxConnection can use the handle for connection creation.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal IntPtr GetIfxConnPool()
    {
      // Starts at SUCCESS so the failure branch below runs only when the native initialize call
      // returns some other code.
      Ifx32.RETCODE rcIfx = Ifx32.RETCODE.SUCCESS;

      // Checking HasShutdownStarted first keeps tracing from being touched while the runtime is
      // shutting down.
      bool bTracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      // Never updated in this method, so the exit trace always records zero.
      UInt64 tickReturn = 0;

      if (bTracing)
      {
        IfxTrace.PDEntry(446824534);
      }

      // Has the allocation occurred?  Lock this if so so others wait
      if (_hEnv == IntPtr.Zero)
      {
        // need to lock this to avoid threading issues
        try
        {
          // The lock is held for the whole setup. Threads that arrive meanwhile block here, then
          // see a non-zero _hEnv at the second check and skip straight to the reference count.
          Monitor.Enter(this);

          //
          // check _hEnv again because a race condition may exist where the thread we were waiting on
          // was done but after the lock was released and our thread picked up the lock …
          //
          if (_hEnv == IntPtr.Zero)
          {
            //
            // use the environment var to activate the console trace
            // initialize the console trace if we enter more than once
            //
            IfxTrace.ConsoleTraceSetting = GetEnvVarBool("IfxNMPTRACE", false);

            // The timestamp switch is read only when the console trace is on, so it keeps its
            // earlier value otherwise.
            if (IfxTrace.ConsoleTraceSetting)
            {
              IfxStringBuilderTS.bTS = GetEnvVarBool("IfxNMPTRACETS", false);
            }

            // Initialize the environment variables
            _bPoolingMax = GetEnvVarBool("IfxNMPPOOLINGMAX", true);
            // Each switch is read once, when the environment is first created. Changing these
            // variables has no effect until the last reference is freed and the pool is rebuilt.
            _bPoolDump = GetEnvVarBool("IfxNMPPOOLDUMP", false);
            _bPoolDumpReal = GetEnvVarBool("IfxNMPPOOLDUMPREAL", false);
            _bPoolMemDump = GetEnvVarBool("IfxNMPPOOLMEMDUMP", false);
            _bPoolingNoClose = GetEnvVarBool("IfxNMPPOOLNOCLOSE", false);
            
            // This can only turn pooling off. When the switch is false, _bPooling keeps whatever
            // value it already had.
            _bPoolingDisable = GetEnvVarBool("IfxNMPPOOLOFF", false);
            if (_bPoolingDisable)
              _bPooling = false;
                  

            _bPoolingNoXA = GetEnvVarBool("IfxNMPPOOLINGNOXA", false);
            _bPoolSVT_T3 = GetEnvVarBool("IfxNMP_SVT_T3", false);
            
            // A true value that is already set is kept, so the environment variable can only turn
            // this on, never back off.
            if (_bForceCTC == false)
            {
              _bForceCTC = GetEnvVarBool("IfxNMPFORCECTC", false);
            }

            // The same variable is read two ways. If it reads as true the latch value is 1;
            // otherwise its numeric value is used, with 0 as the default.
            bool intSLBool = GetEnvVarBool("IfxNMP_STATIC_LATCH", false);
            if (intSLBool)
              _iStaticLatchEnvVar = 1;
            else
              _iStaticLatchEnvVar = GetEnvVarInt("IfxNMP_STATIC_LATCH", 0);
            
            
            // When false, the 24 struct-size checks further down are skipped.
            bool bCheckStructSizes = GetEnvVarBool("IfxNMPCHECKSTRUCTS", false);

            // The new handle is kept local and stored in _hEnv only after the pool is fully set up.
            IntPtr hEnvNew = IntPtr.Zero;

            // Any exception thrown in this block is caught below and recorded, rather than leaving
            // the method, so the rest of the pool is still built.
            try
            {
              UnsafeNativeMethods.IfxInterop.Init();

              // iSize is filled in before the call so the native side can see which layout it was
              // given; it is compared again after the call.
              IfxConnPool.IfxSQLInitializeADONETParams Params = new IfxConnPool.IfxSQLInitializeADONETParams();
              Params.iSize = Marshal.SizeOf(typeof(IfxSQLInitializeADONETParams));
              // -1 is a marker. If the native side leaves it unchanged, it reported no struct
              // sizes and the detailed checks are skipped.
              Params.iSizeSqlocvcbx = -1;
              Params.iEnableIfxEnv = 1;

              _eProviderType = (Ifx_DRIVER_TYPE)UnsafeNativeMethods.IfxInterop.iDriverType;

              IfxTrace.CheckIfxTrace();

              //
              // determine if debugger support should be enabled
              //  
              IntPtr eventHdl = IntPtr.Zero;
              try
              {
                // Only succeeds when a debugger-support event with the name in _szDebugEvent
                // already exists. If it does, the remote debug string is read through it; if not,
                // the handle stays zero and nothing happens.
                eventHdl = SafeNativeMethods.OpenEvent(131074, false, _szDebugEvent);

                if (eventHdl != IntPtr.Zero)
                {
                  if (bTracing)
                  {
                    IfxTrace.PDData1(446824534, 300, 6, 0, "PROBE ONLY");
                  }
                  GetAndSetRemoteDebugString(eventHdl);
                }
              }
              catch (Exception e)
              {
                if (bTracing)
                {
                  IfxTrace.PDData1(446824534, 173, 6, 0, "PROBE ONLY");
                }

                // The type check is exact, so subclasses are swallowed. Only an
                // InvalidOperationException whose message contains "Security violation" is
                // rethrown, and the outer catch then records it as the init failure. Every other
                // failure just leaves debugger support off.
                if (e.GetType() == typeof(System.InvalidOperationException))
                {
                  if (e.Message.IndexOf("Security violation") >= 0)
                  {
                    throw;
                  }
                }
              }
              finally
              {
                // Runs whether or not the probe succeeded, so the event handle never outlives this
                // step.
                if (eventHdl != IntPtr.Zero)
                {
                  SafeNativeMethods.CloseHandle(eventHdl);
                  eventHdl = IntPtr.Zero;
                }
              }
              
              // The string is built from the time, process id, thread id and AppDomain, and it
              // identifies this caller to the native initialize call.
              string szJavaSPUID21 = " DateTime " + DateTime.Now + " Process " + Process.GetCurrentProcess().Id + " Thread " +
                              Thread.CurrentThread.ManagedThreadId + " AppDomain " + AppDomain.CurrentDomain;
              
              if (bTracing)
              {
                // This still traces zero, because _hEnv is only assigned at the very end.
                IfxTrace.PDData1(446824534, 5, 1, 0, _hEnv);
              }
              
              // The length is passed in bytes. .NET strings are UTF-16, so a 60-character string
              // is sent as 120. The new handle goes into the local hEnvNew, while the memory pool
              // handle is written straight to _hEnvMemPool.
              rcIfx = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLInitializeADONET(out hEnvNew,
                                           out _hEnvMemPool, szJavaSPUID21, szJavaSPUID21.Length * 2, ref Params);
              
              if (bTracing)
              {
                IfxTrace.PDData1(446824534, 10, 1, 0, hEnvNew);
              }
              
              if (bTracing)
              {
                IfxTrace.PDData1(446824534, 11, 1, 0, _hEnvMemPool);
              }
              
              string details = "";
              
              // These layout and version checks run before the return code is examined, so a
              // mismatch is reported even if the native call also failed. The details string is
              // the native size followed by the managed size.
              if (Params.iSize != Marshal.SizeOf(typeof(IfxConnPool.IfxSQLInitializeADONETParams)))
              {
                details = Params.iSize + ", " + Marshal.SizeOf(typeof(IfxConnPool.IfxSQLInitializeADONETParams));
                throw ADP.InitializationFailed(8, "0", details);
              }
              
              
              // All three of major, minor and fix-pack must equal 10, 5 and 1 exactly; any other
              // combination fails initialization, with both triples in the message.
              if (( Params.iMajorVersion != 10 ) || ( Params.iMinorVersion != 5 ) || ( Params.iFixPackNum != 1 ))
              {
                throw ADP.InitializationFailed(10, Params.iMajorVersion.ToString() + "." +
                               Params.iMinorVersion.ToString() + "." + Params.iFixPackNum.ToString(),
                        (10).ToString()  + "." + (5).ToString()  + "." + (1).ToString());
              }
              
              // A different build number is only traced and never fails initialization.
              if (Params.iBuildDate != 20130916)
              {
                if (bTracing)
                {
                  IfxTrace.PDData2(446824534, 150, 13, 0, Params.iBuildDate, 13, 0, 20130916);
                }
              }
              
              // Each check below compares the size the native side reports with Marshal.SizeOf of
              // the managed struct. The first mismatch throws error 8 with its own index, "1" to
              // "24", plus both sizes, so the message points to the one struct that differs.
              if (bCheckStructSizes && Params.iSizeSqlocvcbx != -1)
              {
                if (Params.iSizeSqlocvcbx != Marshal.SizeOf(typeof(Sqlocvcbx)))
                {
                  details = Params.iSizeSqlocvcbx + ", " + Marshal.SizeOf(typeof(Sqlocvcbx));
                  throw ADP.InitializationFailed(8, "1", details);
                }
                if (Params.iSizeCSM_LOBPOSN != Marshal.SizeOf(typeof(CSM_LOBPOSN)))
                {
                  details = Params.iSizeCSM_LOBPOSN + ", " + Marshal.SizeOf(typeof(CSM_LOBPOSN));
                  throw ADP.InitializationFailed(8, "2", details);
                }
                if (Params.iSizeCLI_FetchInfo != Marshal.SizeOf(typeof(CLI_FetchInfo)))
                {
                  details = Params.iSizeCLI_FetchInfo + ", " + Marshal.SizeOf(typeof(CLI_FetchInfo));
                  throw ADP.InitializationFailed(8, "3", details);
                }
                if (Params.iSizeIfxFetchScrollParameters != Marshal.SizeOf(typeof(IfxFetchScrollParameters)))
                {
                  details = Params.iSizeIfxFetchScrollParameters + ", " + Marshal.SizeOf(typeof(IfxFetchScrollParameters));
                  throw ADP.InitializationFailed(8, "4", details);
                }
                if (Params.iSizeIfxGetWorkingDataSetParameters != Marshal.SizeOf(typeof(IfxGetWorkingDataSetParameters)))
                {
                  details = Params.iSizeIfxGetWorkingDataSetParameters + ", " + Marshal.SizeOf(typeof(IfxGetWorkingDataSetParameters));
                  throw ADP.InitializationFailed(8, "5", details);
                }
                // The native value here covers the header and one value together, so it is
                // compared with the sum of both managed sizes.
                if (Params.iSizeDDHeader != Marshal.SizeOf(typeof(DDHeader)) + Marshal.SizeOf(typeof(DDValue)))
                {
                  details = Params.iSizeDDHeader + ", " + ( Marshal.SizeOf(typeof(DDHeader)) + Marshal.SizeOf(typeof(DDValue)) );
                  throw ADP.InitializationFailed(8, "6", details);
                }
                if (Params.iSizeDDValue != Marshal.SizeOf(typeof(DDValue)))
                {
                  details = Params.iSizeDDValue + ", " + Marshal.SizeOf(typeof(DDValue));
                  throw ADP.InitializationFailed(8, "7", details);
                }
                if (Params.iSizeDDExtHeader != Marshal.SizeOf(typeof(DDExtHeader)))
                {
                  details = Params.iSizeDDExtHeader + ", " + Marshal.SizeOf(typeof(DDExtHeader));
                  throw ADP.InitializationFailed(8, "8", details);
                }
                if (Params.iSizedb2_cs_cdpg != Marshal.SizeOf(typeof(db2_cs_cdpg)))
                {
                  details = Params.iSizedb2_cs_cdpg + ", " + Marshal.SizeOf(typeof(db2_cs_cdpg));
                  throw ADP.InitializationFailed(8, "9", details);
                }
                if (Params.iSizedb2_mvs_cdpg != Marshal.SizeOf(typeof(db2_mvs_cdpg)))
                {
                  details = Params.iSizedb2_mvs_cdpg + ", " + Marshal.SizeOf(typeof(db2_mvs_cdpg));
                  throw ADP.InitializationFailed(8, "10", details);
                }
                if (Params.iSizedb_cdpg != Marshal.SizeOf(typeof(db_cdpg)))
                {
                  details = Params.iSizedb_cdpg + ", " + Marshal.SizeOf(typeof(db_cdpg));
                  throw ADP.InitializationFailed(8, "11", details);
                }
                if (Params.iSizeCLI_GETDATAINFO != Marshal.SizeOf(typeof(CLI_GETDATAINFO)))
                {
                  details = Params.iSizeCLI_GETDATAINFO + ", " + Marshal.SizeOf(typeof(CLI_GETDATAINFO));
                  throw ADP.InitializationFailed(8, "12", details);
                }
                if (Params.iSizeCLI_LOCATOR_ELEMENT != Marshal.SizeOf(typeof(CLI_LOCATOR_ELEMENT)))
                {
                  details = Params.iSizeCLI_LOCATOR_ELEMENT + ", " + Marshal.SizeOf(typeof(CLI_LOCATOR_ELEMENT));
                  throw ADP.InitializationFailed(8, "13", details);
                }
                if (Params.iSizeCLIENT_LOCATOR_INFO != Marshal.SizeOf(typeof(CLIENT_LOCATOR_INFO)))
                {
                  details = Params.iSizeCLIENT_LOCATOR_INFO + ", " + Marshal.SizeOf(typeof(CLIENT_LOCATOR_INFO));
                  throw ADP.InitializationFailed(8, "14", details);
                }
                if (Params.iSizeIfxParamInfo != Marshal.SizeOf(typeof(IfxParamInfo)))
                {
                  details = Params.iSizeIfxParamInfo + ", " + Marshal.SizeOf(typeof(IfxParamInfo));
                  throw ADP.InitializationFailed(8, "15", details);
                }
                if (Params.iSizeIfxDeleteWcoParameters != Marshal.SizeOf(typeof(IfxDeleteWcoParameters)))
                {
                  details = Params.iSizeIfxDeleteWcoParameters + ", " + Marshal.SizeOf(typeof(IfxDeleteWcoParameters));
                  throw ADP.InitializationFailed(8, "16", details);
                }
                if (Params.iSizeIfxExecResultSetParameters != Marshal.SizeOf(typeof(IfxExecResultSetParameters)))
                {
                  details = Params.iSizeIfxExecResultSetParameters + ", " + Marshal.SizeOf(typeof(IfxExecResultSetParameters));
                  throw ADP.InitializationFailed(8, "17", details);
                }
                if (Params.iSizeIfxBulkCopyFirstRowParameters != Marshal.SizeOf(typeof(IfxBulkCopyFirstRowParameters)))
                {
                  details = Params.iSizeIfxBulkCopyFirstRowParameters + ", " + Marshal.SizeOf(typeof(IfxBulkCopyFirstRowParameters));
                  throw ADP.InitializationFailed(8, "18", details);
                }
                if (Params.iSizeIfxBulkCopyOneRowParameters != Marshal.SizeOf(typeof(IfxBulkCopyOneRowParameters)))
                {
                  details = Params.iSizeIfxBulkCopyOneRowParameters + ", " + Marshal.SizeOf(typeof(IfxBulkCopyOneRowParameters));
                  throw ADP.InitializationFailed(8, "19", details);
                }
                if (Params.iSizeIfxExecDirectParameters != Marshal.SizeOf(typeof(IfxExecDirectParameters)))
                {
                  details = Params.iSizeIfxExecDirectParameters + ", " + Marshal.SizeOf(typeof(IfxExecDirectParameters));
                  throw ADP.InitializationFailed(8, "20", details);
                }
                if (Params.iSizeIfxNmpSetiInfo != Marshal.SizeOf(typeof(IfxNmpSetiInfo)))
                {
                  details = Params.iSizeIfxNmpSetiInfo + ", " + Marshal.SizeOf(typeof(IfxNmpSetiInfo));
                  throw ADP.InitializationFailed(8, "21", details);
                }
                if (Params.iSizeIfxSQLConnectADONETParams != Marshal.SizeOf(typeof(IfxSQLConnectADONETParams)))
                {
                  details = Params.iSizeIfxSQLConnectADONETParams + ", " + Marshal.SizeOf(typeof(IfxSQLConnectADONETParams));
                  throw ADP.InitializationFailed(8, "22", details);
                }
                if (Params.iSizedb2UCDataInfoList != Marshal.SizeOf(typeof(db2UCDataInfoList)))
                {
                  details = Params.iSizedb2UCDataInfoList + ", " + Marshal.SizeOf(typeof(db2UCDataInfoList));
                  throw ADP.InitializationFailed(8, "23", details);
                }
                if (Params.iSizeIfxSQLGetConnAttribsADONETParams != Marshal.SizeOf(typeof(ConnSettingsFromXmlConfig.IfxSQLGetConnAttribsADONETParams)))
                {
                  details = Params.iSizeIfxSQLGetConnAttribsADONETParams + ", " + Marshal.SizeOf(typeof(ConnSettingsFromXmlConfig.IfxSQLGetConnAttribsADONETParams));
                  throw ADP.InitializationFailed(8, "24", details);
                }
              }
              
              
              // Only the exact value 1 counts as initialized; any other value gives false.
              if (Params.isCscInitialized == 1)
              {
                _bCscInitialized = true;
              }
              else
              {
                _bCscInitialized = false;
              }
              
              
              if (rcIfx != Ifx32.RETCODE.SUCCESS)
              {
                // Diagnostics are read from the new environment handle when there are any. When
                // none come back, a generic allocation error carrying the return code is thrown
                // instead.
                Exception x = IfxConnection.HandleErrorStatic(hEnvNew, Ifx32.SQL_HANDLE.ENV, rcIfx, null);
                if (x != null)
                {
                  throw x;
                }
                else
                {
                  throw ODC.CantAllocateEnvironmentHandle(rcIfx);
                }
              }

            } //end try
            catch (Exception e)
            {
              // The failure is kept instead of thrown. The -1 marker becomes _hEnv, which is
              // non-zero, so later callers do not retry initialization, and FreeIfxConnPool skips
              // freeing it.
              _mInitException = e;
              hEnvNew = new IntPtr(-1);
            }

            // Counters start at zero on every rebuild. _iRefcount becomes 1 at the increment after
            // the lock.
            _iRefcount = 0;
            _iConnections = 0;
            _iPooledConnections = 0;
            _iPeakPooled = 0;
            _iPools = 0;
            _pFirstPool = null;

            // Create various objects to be used for this instance of this object
            _mEntirePool = new Mutex();
            _mCryptoMutex = new Mutex();

            // The same 16-byte native buffer is handed to the timer state, so the close callback
            // and the pool share it.
            _buffer = new CNativeBuffer(16);

            // When the timer is skipped, _mCloseTimer stays null and FreeIfxConnPool has nothing
            // to dispose.
            if (_bTimerNotNeeded == false)
            {
              _mTimerState = new CheckCloseState();
              _mTimerState._buffer = _buffer;

              _mTimerDelegate = new TimerCallback(CheckClose);
              // The first call to CheckClose comes after one iTimerCheckTime interval, and then it
              // repeats at that same interval.
              _mCloseTimer = new Timer(_mTimerDelegate, _mTimerState, iTimerCheckTime, iTimerCheckTime);
            }

            // Initialize all the Regular expressions, since the constructors for them are slow- at least the first time around
            _parserConnectionString = new Regex(regexConnectionString, RegexOptions.Compiled | RegexOptions.ExplicitCapture);
            // ExplicitCapture means only named groups capture. Code reading matches from these
            // parsers has to use group names, not numbers.
            _parserConnectionStringPwd = new Regex(regexConnectionStringPwd, RegexOptions.Compiled | RegexOptions.ExplicitCapture);
            _parserConnectionStringPwd2 = new Regex(regexConnectionStringPwd2, RegexOptions.Compiled | RegexOptions.ExplicitCapture);
            _parserConnectionStringPassword = new Regex(regexConnectionStringPassword, RegexOptions.Compiled | RegexOptions.ExplicitCapture);
            _parserConnectionStringPassword2 = new Regex(regexConnectionStringPassword2, RegexOptions.Compiled | RegexOptions.ExplicitCapture);

            // Initialize the encryption for the password
            _des = new DESCryptoServiceProvider();
            byte[] temp = new byte[8];
            // _Key only guards passwords held by this process, so each process draws its own.
            RandomNumberGenerator.Create().GetBytes(_Key);
            // _Key must hold at least 20 bytes, or Array.Copy throws. Bytes 12 to 19 of the random
            // key become the 8-byte DES key, so passwords encrypted here can only be decrypted by
            // this process.
            Array.Copy(_Key, 12, temp, 0, 8);

            // The encryptor and decryptor share the key and _IV, so a value from _DesEncrypt
            // decrypts only through _DesDecrypt built in the same setup.
            _DesEncrypt = _des.CreateEncryptor(temp, _IV);
            _DesDecrypt = _des.CreateDecryptor(temp, _IV);

            // Create the perf counters if we have once can create one, otherwise turn off perf counters
            PerformanceCounterPermission pcp = new PerformanceCounterPermission();
            // The assert lets the performance counter constructions below run in this frame even
            // when callers lack that permission.
            pcp.Assert();

            // Only this first counter is used as a probe. If it cannot be created, perf counters
            // are switched off and the other five are never attempted.
            try
            {
              // Initialize the 1st one...
              perfCounterPooledAndNonPooledConnections = new PerformanceCounter(".NET CLR Data", "SqlClient: Current # pooled and nonpooled connections", "defaultdomain", false);
            }
            catch
            {
              if (bTracing)
              {
                IfxTrace.PDData1(446824534, 77, 6, 0, "PROBE ONLY");
              }
              _bPerfCounters = false;
            }

            if (_bPerfCounters)
            {
              // The last argument, false, opens each counter as writable, which the RawValue
              // resets below need.
              perfCounterPooledConnections = new PerformanceCounter(".NET CLR Data", "SqlClient: Current # pooled connections", "defaultdomain", false);
              perfCounterNumberOfPools = new PerformanceCounter(".NET CLR Data", "SqlClient: Current # connection pools", "defaultdomain", false);
              perfCounterMaxPooledConnections = new PerformanceCounter(".NET CLR Data", "SqlClient: Peak # pooled connections", "defaultdomain", false);
              perfCounterTotalFailedConnects = new PerformanceCounter(".NET CLR Data", "SqlClient: Total # failed connects", "defaultdomain", false);
              perfCounterTotalFailedCommands = new PerformanceCounter(".NET CLR Data", "SqlClient: Total # failed commands", "defaultdomain", false);
              // Counts are set back to zero because the counters are shared by category and
              // instance name, and may hold values left from before.
              perfCounterPooledAndNonPooledConnections.RawValue = 0;
              perfCounterPooledConnections.RawValue = 0;
              perfCounterNumberOfPools.RawValue = 0;
              perfCounterMaxPooledConnections.RawValue = 0;
              perfCounterTotalFailedConnects.RawValue = 0;
              perfCounterTotalFailedCommands.RawValue = 0;
            }

            // Publish the handle last so callers that skip the lock see a fully initialized pool.
            Thread.MemoryBarrier();
            // The barrier keeps all the stores above visible before _hEnv is, since the outer
            // check reads _hEnv without taking the lock.
            _hEnv = hEnvNew;

          }
        }
        finally
        {
          // The lock is released even if setup throws outside the inner catch; in that case _hEnv
          // stays zero and the next call tries again.
          Monitor.Exit(this);
        }
      }

      // Runs on every call, including ones that saw a failed setup. Each must be matched by one
      // FreeIfxConnPool.
      Interlocked.Increment(ref _iRefcount);

      if (bTracing)
      {
        IfxTrace.PDData2(446824534, 254, 1, 0, _hEnv, 13, 0, _iRefcount);
      }

      if (bTracing)
      {
        IfxTrace.PDExit(446824534, 0, tickReturn);
      }
      // Returns -1 when setup failed. The cause is then held in _mInitException.
      return _hEnv;
    }


    /// <summary>
    /// Called as the destructor for this type.  It represents the destructor for
    /// the IfxConnPool type.  The process can then be done to all the pooled connections
    /// as needed to remove all references to a set of connections.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static void FreeIfxConnPool()
    {

      // Static, so it acts on the shared pool state that GetIfxConnPool set up.
      bool bTracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 tickReturn = 0;

      if (bTracing)
      {
        IfxTrace.PDEntry(446824535);
      }

      // Only the call that takes the count from 1 to 0 tears anything down; earlier calls only
      // trace the new count.
      if (Interlocked.Decrement(ref _iRefcount) == 0)
      {
        // Disposed first, so no further CheckClose callbacks are scheduled while the state they
        // use is cleared.
        if (_mCloseTimer != null)
        {
          _mCloseTimer.Dispose();
          _mCloseTimer = null;
          _mTimerState = null;
        }

        // Dispose of the regular expressions as needed
        _parserConnectionString = null;
        // Only the references are dropped; the next GetIfxConnPool builds new parsers.
        _parserConnectionStringPwd = null;
        _parserConnectionStringPwd2 = null;
        _parserConnectionStringPassword = null;
        _parserConnectionStringPassword2 = null;

        // Close the eventlog
        _eventLog = null;

        // Close the connection event field
        if (_DebuggerSupportRemoteEvent != null)
        {
          // These objects and handles belong to debugger support; each is closed only if it exists
          // and is then cleared, so nothing is closed twice.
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

        // Close the perf counters
        if (perfCounterPooledAndNonPooledConnections != null)
        {
          // Each counter is closed only if it was created, which covers the case where perf
          // counters were switched off during setup.
          perfCounterPooledAndNonPooledConnections.Close();
          perfCounterPooledAndNonPooledConnections = null;
        }

        // Close the perf counters
        if (perfCounterPooledConnections != null)
        {
          perfCounterPooledConnections.Close();
          perfCounterPooledConnections = null;
        }

        // Close the perf counters
        if (perfCounterNumberOfPools != null)
        {
          perfCounterNumberOfPools.Close();
          perfCounterNumberOfPools = null;
        }

        // Close the perf counters
        if (perfCounterMaxPooledConnections != null)
        {
          perfCounterMaxPooledConnections.Close();
          perfCounterMaxPooledConnections = null;
        }

        // Close the perf counters
        if (perfCounterTotalFailedConnects != null)
        {
          perfCounterTotalFailedConnects.Close();
          perfCounterTotalFailedConnects = null;
        }

        // Close the perf counters
        if (perfCounterTotalFailedCommands != null)
        {
          perfCounterTotalFailedCommands.Close();
          perfCounterTotalFailedCommands = null;
        }

        // The memory pool is released before the environment handle that was allocated alongside
        // it.
        if (_hEnvMemPool != IntPtr.Zero)
        {
          UnsafeNativeMethods.Ifx32.SQLFreeMemPoolADONET(_hEnvMemPool);
        }

        _hEnvMemPool = IntPtr.Zero;

        if (bTracing)
        {
          IfxTrace.PDData1(446824535, 10, 1, 0, _hEnv);
        }

        // -1 marks a failed setup. In that case there is no native environment to free.
        if (_hEnv != new IntPtr(-1))
        {
          UnsafeNativeMethods.Ifx32.SQLFreeHandle((short)IBM.Data.Prireria.Ifx32.SQL_HANDLE.ENV, _hEnv);
        }

        // Dispose of the mutexes
        if (_mEntirePool != null)
        {
          // Both mutexes were created in GetIfxConnPool; the debugger-support mutex is closed only
          // if it was ever made.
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


        if (!Environment.HasShutdownStarted)
          IfxTrace.CloseTraceConsole();

        // Setting _hEnv back to zero makes the next GetIfxConnPool run the full setup again. The
        // connection class is then told that the pool it referenced is gone.
        _hEnv = IntPtr.Zero;

        // Indicate to the connection that the pool has been destroyed
        IfxConnection.ResetConnPoolRef();
      }

      if (bTracing)
      {
        IfxTrace.PDData1(446824535, 20, 13, 0, _iRefcount);
      }

      if (bTracing)
      {
        IfxTrace.PDExit(446824535, 0, tickReturn);
      }
    }

    /// <summary>
    /// Each named level maps to the System.Data value with the same name, so ReadCommitted gives
    /// ReadCommitted. Unspecified, and any value not listed, gives Unspecified.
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
        default:
          return System.Data.IsolationLevel.Unspecified;
      }
    }

    /// <summary>
    /// Fills the three ref outputs: whether to enlist, the transaction object and its id. It may
    /// also change the isolation level and the skip flag in pSettingsInternal. oTxn and xID are
    /// written only on the paths that find a transaction.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    private static void CheckInTransaction(IfxConnPool.IfxConnSettingsInternal pSettingsInternal, ref bool bInTxn, ref object oTxn, ref System.Guid xID)
    {
      bool bTracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 tickReturn = 0;
      if (bTracing)
        IfxTrace.PDEntry(446824904);

      try
      {
        // The COM+ context is checked first. An ambient System.Transactions transaction is used
        // only when no context transaction exists.
        bInTxn = System.EnterpriseServices.ContextUtil.IsInTransaction;
      }
      catch (NotImplementedException)
      {
        // Mono has no COM+ contexts, so there is no context transaction.
        bInTxn = false;
      }

      if (bTracing)
        IfxTrace.PDData1(446824904, 10, 34, 0, bInTxn);

      if (bInTxn == false && Transaction.Current != null)
      {
        try
        {
          // The ambient transaction is exported as a DTC transaction so the native side can enlist
          // in it. If that is not supported, the method returns early with bInTxn false.
          oTxn = System.Transactions.TransactionInterop.GetDtcTransaction(Transaction.Current);
        }
        catch (NotImplementedException)
        {
          // Mono has no DTC: the connection does not enlist and opens as a local one.
          if (bTracing)
            IfxTrace.PDExit1(446824904, 0, tickReturn, 34, 0, bInTxn);
          return;
        }
        xID = System.Transactions.Transaction.Current.TransactionInformation.DistributedIdentifier;

        bInTxn = true;

        // The isolation level is taken from the transaction only when the settings ask for it;
        // otherwise the level the connection already had stays.
        if (pSettingsInternal._bIsoLevelFromTransaction)
        {
          pSettingsInternal._iIsoLevel = Trans2DataIsolevel(Transaction.Current.IsolationLevel);
        }

        // An ambient transaction overrides any earlier request to skip enlistment.
        pSettingsInternal._bSkipEnlist = false;
      }
      else
      {
        // This branch also runs when there is no transaction at all but _bSkipEnlist is set.
        if ((bInTxn) || (pSettingsInternal._bSkipEnlist))
        {
          if (bTracing)
          {
            IfxTrace.PDData1(446824904, 20, 34, 0, pSettingsInternal._bSkipEnlist);
          }

          // With skip set, only bInTxn becomes true; oTxn and xID keep whatever the caller passed
          // in.
          if (!pSettingsInternal._bSkipEnlist)
          {
            try
            {
              oTxn = System.EnterpriseServices.ContextUtil.Transaction;
              xID = System.EnterpriseServices.ContextUtil.TransactionId;

              if (pSettingsInternal._bIsoLevelFromTransaction)
              {
                pSettingsInternal._iIsoLevel = Trans2DataIsolevel(System.EnterpriseServices.ContextUtil.SystemTransaction.IsolationLevel);
              }

              if (bTracing)
                IfxTrace.PDData1(446824904, 30, 6, 0, xID);

              // IsTraceOn is read again here instead of bTracing. The pointer is fetched whenever
              // tracing is on now, but it is only written to the trace when bTracing was set at
              // entry.
              if (oTxn != null && IfxTrace.IsTraceOn())
              {
                IntPtr ti_unk_a = Marshal.GetIUnknownForObject(oTxn);
                if (bTracing)
                  IfxTrace.PDData1(446824904, 40, 1, 0, ti_unk_a);
                // GetIUnknownForObject adds a COM reference, and this call releases it. The
                // pointer is used only for the trace line.
                Marshal.Release(ti_unk_a);
              }
            }
            catch (Exception e)
            {
              // Any failure reading the COM+ context is wrapped by ADP.TraceException and thrown
              // to the caller.
              throw ADP.TraceException(e);
            }
          }
          else
            bInTxn = true;
        }
      }

      // The exit trace records the final bInTxn on every path except the early return above, which
      // traces its own exit.
      if (bTracing)
        IfxTrace.PDExit1(446824904, 0, tickReturn, 34, 0, bInTxn);
    }
  }
}
