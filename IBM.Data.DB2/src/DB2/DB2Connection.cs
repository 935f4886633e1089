/*
 * Wraps a native CLI connection handle, held in _dbcWrapper, as an ADO.NET DbConnection, with one
 * static pool object shared by every instance. While the connection is closed, the
 * ConnectionString setter parses and normalizes the text. Open demands permissions, gets a handle
 * from the pool and applies post-open settings. Close and Dispose run DisposeClose, which ends any
 * chain, finishes the transaction, closes tracked commands and releases the handle. Attribute
 * setters send values to the handle when one exists, or record them for later. Return codes go
 * through HandleErrorNoThrow, which also closes dead connections. Chained batches, distributed
 * enlistment and XML schema or DTD registry calls build on these pieces.
 */
using System;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Security.Cryptography.X509Certificates;

using System.Data;
using System.Data.Common;

using System.Xml;
using System.Xml.Schema;

using System.EnterpriseServices;
using System.Collections.Generic;
namespace IBM.Data.DB2
{
  /// <summary>
  /// Every field below belongs to one connection except g_ConnPool, which all DB2Connection objects
  /// share. Most fields are internal, so other types in the assembly can read and change them
  /// directly, not only through the properties declared here.
  /// </summary>
  [DefaultEvent("InfoMessage")]
  public sealed class DB2Connection : DbConnection, ICloneable, IDbConnection
  {

      /// <summary>
      /// Holds the text as given to ConnectionString. Open and HidePassword may overwrite it with a
      /// copy whose password is masked or stripped, so it is not always the caller's original
      /// input.
      /// </summary>
      internal string connectionString = null;
      /// <summary>
      /// Parsed and rewritten form produced by DB2ConnPool.ReplaceConnectionStringParms. This form,
      /// not connectionString, is what Open passes to the pool and what InternalOperation1 reports.
      /// </summary>
      private string normalizedConnStr = null;
      /// <summary>
      /// Server code page, copied from _connSettings._iServerCP on every Open.
      /// </summary>
      internal int _iServerCP;
      /// <summary>
      /// EndChain replaces this collection with the SUCCESS_WITH_INFO diagnostics left on the chain
      /// command's statement handle.
      /// </summary>
      internal DB2ErrorCollection m_errors;
      internal StringBuilder dsdriverConnString = null;
      /// <summary>
      /// Raw state flags. Besides Open they may carry Executing or Fetching bits. State masks those
      /// bits off. SetStateExecuting, SetStateExecutingFalse, SetStateFetchingFalse and
      /// CommandRecover set or clear them.
      /// </summary>
      internal ConnectionState state = ConnectionState.Closed;
      /// <summary>
      /// Backing delegate for StateChange. OnStateChange copies it to a local before invoking it.
      /// </summary>
      private StateChangeEventHandler stateChangeEventHandler;
      /// <summary>
      /// Backing delegate for InfoMessage. The error handlers fetch warning diagnostics only while
      /// this is non-null, so warnings cost nothing when nobody listens.
      /// </summary>
      internal DB2InfoMessageEventHandler infoMessageEventHandler;
      /// <summary>
      /// Context passed to OpenNull. AddRsRef and DelRsRef forward readers to it only while
      /// _bNullConnect is set.
      /// </summary>
      private DB2Context.DB2ContextInternal contextInternal;
      /// <summary>
      /// When true, the ConnectionString getter and InternalOperation1 return the text with its
      /// password removed.
      /// </summary>
      private bool hidePassword = false;
      /// <summary>
      /// Once HidePassword sets this, later ConnectionString assignments no longer turn
      /// hidePassword back off.
      /// </summary>
      private bool hidePasswordAlways = false;
      internal bool _isConnFromPool = false;
      /// <summary>
      /// Isolation level that DisposeClose restores when the current one differs. Unspecified
      /// leaves the CLI default in place.
      /// </summary>
      internal IsolationLevel _default_isolevel = IsolationLevel.Unspecified;
      /// <summary>
      /// Last level SetIsolationLevel applied successfully. It drops back to Unspecified when the
      /// CLI rejects a change, so the next request is always sent.
      /// </summary>
      internal IsolationLevel _current_isolevel = IsolationLevel.Unspecified;
      /// <summary>
      /// Set when ENLIST_IN_DTC succeeds with a non-null transaction object. From then on
      /// EnlistDistributedTransaction2 accepts only the same ambient transaction.
      /// </summary>
      internal bool _bIsEnlistedInDTC = false;
      internal bool _bUseLocalTransaction = false;
      /// <summary>
      /// Its bitMask records which client-information attributes were assigned while no native
      /// handle existed. DisposeClose copies a non-zero mask to the pool's wrapper object.
      /// </summary>
      internal DB2NmpSetiInfo _SetiInfoStruct = new DB2NmpSetiInfo();
      /// <summary>
      /// Client-information values as last set through the properties below. An empty value makes
      /// most of their getters ask the handle instead.
      /// </summary>
      internal string _ClientUser = string.Empty;
      internal string _ClientWorkStation = string.Empty;
      internal string _ClientAccountingInformation = string.Empty;
      internal string _ClientApplicationInformation = string.Empty;
      internal string _ClientProgramName = string.Empty;
      internal string _ClientProgramID = string.Empty;
      internal string _ClientCorrelationToken = string.Empty;

      //Added to support Command.EndExecuteXXX
      private DB2Command _cmdChain = null;
      /// <summary>
      /// True between a successful BeginChain and the next EndChain. BeginChain also reads it right
      /// after executing BEGIN COMPOUND, to see whether the execution path set it.
      /// </summary>
      internal bool _bChainStarted = false;
      /// <summary>
      /// Number of requests added to the open chain. CheckChain counts them; BeginChain and
      /// EndChain reset the count.
      /// </summary>
      internal int _iChainRequestCount = 0;
      /// <summary>
      /// Number of completed requests, counted by UpdateChain and compared with the update batch
      /// size. Only BeginChain resets it.
      /// </summary>
      internal int _iChainRequestsCompleteCount = 0;
      /// <summary>
      /// Int32.MaxValue minus one. When CheckChain's count reaches it, the chain is ended and a new
      /// one begun, so the counter never wraps.
      /// </summary>
      private  readonly int _iChainRequestMax = 2147483646;
      /// <summary>
      /// Timeout given to the END COMPOUND statement in EndChain. The public setter rejects
      /// negative values; the default is 60.
      /// </summary>
      internal int _iBatchCommandTimeout = 60;

      internal DB2DataAdapter m_updatebatchda = null; 
      /// <summary>
      /// EndChain sets this to -1 before executing. Its finally block then copies the chain
      /// command's m_iRowsAffected into it, whether or not execution threw.
      /// </summary>
      internal int _iRecordsAffected = 0 ;

      /// <summary>
      /// First exception raised by an automatic EndChain inside CheckChain, or the latest one from
      /// UpdateChain. It is kept so the failure can be surfaced later instead of being swallowed.
      /// </summary>
      internal Exception _chainExceptionRoot = null;
      internal int _iBatchStatements = 0;
      /// <summary>
      /// Settings parsed from the connection string. They are passed by ref both to the parser and
      /// to the pool's Open, so either may update them.
      /// </summary>
      internal DB2ConnPool.DB2ConnSettings _connSettings = new DB2ConnPool.DB2ConnSettings();
      /// <summary>
      /// Internal settings filled by the same parse. BeginTransaction() takes its preferred
      /// isolation level from _iIsoLevel here.
      /// </summary>
      internal DB2ConnPool.DB2ConnSettingsInternal _settingsInternal = new DB2ConnPool.DB2ConnSettingsInternal();
      internal bool _bIsoLevelInDSDriver = false;
      /// <summary>
      /// Pool shared by every connection. ResetConnPoolRef sets it to null, the constructors create
      /// a new one when they find it null, and Open attaches it to a wrapper on first use.
      /// </summary>
      static DB2ConnPool g_ConnPool = new DB2ConnPool();
      /// <summary>
      /// Cached SQL-type probe results. Every ConnectionString assignment resets both to zero, and
      /// Clone copies them.
      /// </summary>
      internal int supportedSQLTypes = 0;
      internal int testedSQLTypes = 0;

      /// <summary>
      /// Starts true. Assigning a session option such as CacheData, client information, rounding
      /// mode or ResultSetAsReturnValue clears it. After that, EnlistDistributedTransaction2 no
      /// longer trades this physical connection for a pooled one carrying the same transaction id.
      /// </summary>
      internal bool canChangeConnUnderCovers = true;
      /// <summary>
      /// Starts true and is cleared by Open. ConnectionIsAlive sets it again when the CLI reports
      /// the connection dead, and IsAlive is its negation.
      /// </summary>
      internal bool _connectionIsDead = true;
      /// <summary>
      /// While set, BeginChain and EndChain throw, and both latch-if-configured helpers always take
      /// the mutex.
      /// </summary>
      internal bool _bLockedbyUpdateBatch = false;
      /// <summary>
      /// Keeps HandleErrorNoThrow from closing the connection a second time while an error is
      /// already being handled. Open clears it.
      /// </summary>
      internal bool _bCleaningUpOnError = false;
      internal bool _bDebug = false;
      /// <summary>
      /// Passed to CloseAndRelease in DisposeClose and to the pool's Close during enlistment. The
      /// error handlers set it for certain native errors and for dead connections; Open clears it.
      /// </summary>
      internal bool _bError = false;
      /// <summary>
      /// Passed together with _bError when the handle is released. HandleErrorNoThrow sets it for
      /// native error -1224 and clears it after closing a dead connection.
      /// </summary>
      internal bool _bFlushPool = false;
      /// <summary>
      /// User id from the most recent parse, exposed by UserId.
      /// </summary>
      internal string _UserId = null;
      internal bool _bCacheData = false;
      internal bool _bExprNameAsEmptyStr = false;
      internal bool _bParamStreaming = true;
      internal bool _bNullConnect = false;
      /// <summary>
      /// 1024-byte native scratch buffer that Open creates and DisposeClose frees. Attribute and
      /// info reads go through it, so members that dereference it need the connection to have been
      /// opened at least once since the last close.
      /// </summary>
      CNativeBuffer _buffer = null;
      /// <summary>
      /// Second native buffer, freed together with _buffer in DisposeClose and Dispose.
      /// </summary>
      internal CNativeBuffer _convBuffer = null;
      /// <summary>
      /// Memory pool pointer taken from the wrapper in both constructors.
      /// </summary>
      internal IntPtr _pMemPool = IntPtr.Zero;
      /// <summary>
      /// Latch used by Close and the latch helpers. A Mutex belongs to the thread that waited on
      /// it, so each release must run on the acquiring thread.
      /// </summary>
      internal System.Threading.Mutex _mutex = null;
      internal bool _bThreadAborted = false;
      /// <summary>
      /// Command reused by the XML schema and DTD members. InternalXmlSchemaCommand builds it
      /// lazily, and DisposeClose closes it.
      /// </summary>
      DB2Command _xmlSchemaCommand = null;
      /// <summary>
      /// Metadata factory, created on first use by the MetaDataFactory property.
      /// </summary>
      DB2MetaDataFactory _metaData = null;
      /// <summary>
      /// Attach mode. It lets an empty connection string count as usable in
      /// ConnectionStringContainsKeyword and in Open.
      /// </summary>
      bool _bAttach = false;
      /// <summary>
      /// Last value given to ARMCorrelator. It is kept even when no handle exists to receive it.
      /// </summary>
      internal byte[] _ARMCorrelator = null ;
      internal bool _bPopulatingPool = false;
      internal bool _bPopulatingXAPool =  false ;
      private bool _bResultSetAsReturnValue = false;
      internal bool _bSystemNaming = false;
      /// <summary>
      /// Filter reread from the connection string on every Open at design time. Outside design time
      /// it changes only when _szInternalProperty9 is set.
      /// </summary>
      internal InternalStruct6 VsToolsFilter = InternalStruct6.GetNew();
      internal string _test_override_prdid = null;
      /// <summary>
      /// Shared permission object. Open and ChangeDatabase demand it before any native work.
      /// </summary>
      static internal readonly DB2Permission DB2Permission = new DB2Permission();
      private bool _bEnableExtendedIndicators = false;
      internal DB2CscValidateEIInfo cscValidateEIInfo = null;
      internal bool _bRetryParameterBindingOnError = true;
      /// <summary>
      /// Owns the native connection handle _dbc, the pool links _pConn and _pConnPool, and cached
      /// server facts. Many members compare _dbc with IntPtr.Zero to tell whether a handle exists.
      /// </summary>
      internal DBCWrapper _dbcWrapper;
      /// <summary>
      /// USRLIBL settings kept here only until a pooled connection is attached. After that,
      /// CacheUSRLIBLValue and ClearUSRLIBLCache work on the wrapper instead.
      /// </summary>
      internal bool _cacheUsrlibl = true;
      internal bool _cacheUsrliblSet = false;
      internal bool _clearUsrliblCache = false;
      internal bool _bCacheDataExceptionAsNull = false;
      internal bool _bExtendedTableInfo = false;
      internal bool _bErrorCollection = false;
      /// <summary>
      /// Weak reference to the current transaction. If the transaction object is collected without
      /// being finished, the reference dies, and callers roll the work back through
      /// RollbackDeadTransaction.
      /// </summary>
      internal System.WeakReference weakTransaction;
      /// <summary>
      /// Weak references to commands created on this connection. Slots are filled from the front,
      /// so every loop over the array may stop at the first null slot.
      /// </summary>
      private System.WeakReference[] weakCommandCache;

      /// <summary>
      /// Builds a connection with no string. ConnectionString must be assigned before Open unless
      /// attach mode has been turned on.
      /// </summary>
      public DB2Connection()//No public method - this is to support Visual Studio form designer  
      {
          // Tracing is skipped once the runtime starts shutting down. Every member here follows
          // this pattern; cpuTimeBefore goes to the exit probe, and some methods OR path bits into
          // it to record which branch ran.
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
            DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionCtr1);

          //Fix the static ConnPool before it is used to create a non-static _dbcWrapper._pConnPool
          if (g_ConnPool == null)
          {
            if (bTrace)
              DB2Trace.PDData1((int)DB2Trace.MethodIds.DB2ConnectionCtr1, (int)DB2Trace.Probes.Probe10,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, "PROBE ONLY");

            // Reached only after ResetConnPoolRef cleared the static. The new pool then serves
            // every later connection as well.
            g_ConnPool = new DB2ConnPool();
          }

          // Each connection gets its own wrapper. cscConn is created only when the pool's CSC
          // support is initialized, and the code that uses it checks for null first.
          _dbcWrapper = new DBCWrapper();
          _pMemPool = _dbcWrapper._pool;
          // The mutex is created unowned. GetLatch and ReleaseLatch pair on it.
          _mutex = new System.Threading.Mutex();
          // No client information is pending yet.
          _SetiInfoStruct.bitMask = 0x0;
          if (DB2ConnPool.IsCscInitialized)
            _dbcWrapper.cscConn = new DB2CscConnection(this);

          if (bTrace)
            DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionCtr1, 0, cpuTimeBefore);
      }

      /// <summary>
      /// Same setup as the default constructor, followed by a single pass through the
      /// ConnectionString setter so that parsing and validation run.
      /// </summary>
      public DB2Connection(string connectionString)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          // The traced string has its password masked with asterisks.
          if (bTrace)
            DB2Trace.PDEntry1((int)DB2Trace.MethodIds.DB2ConnectionCtr2, (int)DB2Trace.DataTypeIds.STRING, 0,
               RemoveConnectionStringPassword(connectionString, true));

          //Fix the static ConnPool before it is used to create a non-static _dbcWrapper._pConnPool
          if (g_ConnPool == null)
          {
            if (bTrace)
              DB2Trace.PDData1((int)DB2Trace.MethodIds.DB2ConnectionCtr2, (int)DB2Trace.Probes.Probe10,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, "PROBE ONLY");

            g_ConnPool = new DB2ConnPool();
          }

          _dbcWrapper = new DBCWrapper();
          _pMemPool = _dbcWrapper._pool;
          _mutex = new System.Threading.Mutex();
          _SetiInfoStruct.bitMask = 0x0;
          if (DB2ConnPool.IsCscInitialized)
            _dbcWrapper.cscConn = new DB2CscConnection(this);

          //Call ConnectionString property once only, but it must be called after static ConnPool is created
          if (!String.IsNullOrEmpty(connectionString))
          {
            // The setter needs g_ConnPool and _dbcWrapper to exist, which is why it runs last. A
            // null or empty argument leaves the connection without a string.
            ConnectionString = connectionString;
          }
          else
          {
            if (_bAttach)
              ConnectionString = connectionString;
          }

          if (bTrace)
            DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionCtr2, 0, cpuTimeBefore);
      }

      /// <summary>
      /// Write-only. The value is stored and, when a handle exists, sent to the INFO_ARM_CORRELATOR
      /// attribute. InternalOperation2 reads it back from the handle.
      /// </summary>
      public byte[] ARMCorrelator
      {
          [SecuritySafeCritical]
          set
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.ARMCorrelatorSet, (int)DB2Trace.DataTypeIds.BYTE_ARRAY, 0, value);

              // Arrays compare by reference. Assigning null over null, or the same array instance
              // again, skips the native call. Any other array, even one with equal bytes, is sent.
              if (((null == value) && (null != _ARMCorrelator)) || (value != _ARMCorrelator))
              {
                  DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;

                  _ARMCorrelator = value;
                  // Without a handle, only the field changes and retcode stays SUCCESS, so nothing
                  // is reported.
                  if (_dbcWrapper._dbc != IntPtr.Zero)
                  {
                      if (_ARMCorrelator == null)
                      {
                          // A null pointer with length 0 clears the attribute on the handle.
                          retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(_dbcWrapper._dbc,
                                      (int)DB232.SQL_ATTR.INFO_ARM_CORRELATOR,
                                       IntPtr.Zero,
                                       0);
                      }
                      else
                      {
                          unsafe
                          {
                              // The array is pinned only for the native call. Its length in bytes
                              // is passed as the attribute length.
                              fixed (byte* pArmCorrelatorToken = _ARMCorrelator)
                              {
                                  retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(_dbcWrapper._dbc,
                                      (int)DB232.SQL_ATTR.INFO_ARM_CORRELATOR,
                                      (IntPtr)pArmCorrelatorToken,
                                     _ARMCorrelator.Length);
                              }
                          }
                      }
                  }

                  // Any code other than SUCCESS goes to HandleError. For SUCCESS_WITH_INFO that
                  // raises InfoMessage; real errors throw.
                  if (retcode != DB232.RETCODE.SUCCESS)
                  {
                      HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
                  }
              }
              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.ARMCorrelatorSet, 0, cpuTimeBefore);
          }
      }
      /// <summary>
      /// Reads the correlator from the handle into a new 256-byte native buffer and returns the
      /// reported number of bytes. Returns null when there is no handle. Only the reported length
      /// decides the result size, and Math.Max keeps a negative length from reaching the marshaler.
      /// </summary>
      [SecuritySafeCritical]
      public byte[] InternalOperation2()
      {
          if (_dbcWrapper._dbc != IntPtr.Zero)
          {
              CNativeBuffer tempBuffer = new CNativeBuffer(256);
              int stringLengthInBytesNotIncludingNullTerminator = 0;
              UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc,
                      (int)DB232.SQL_ATTR.INFO_ARM_CORRELATOR,
                      tempBuffer.Ptr,
                      256, out stringLengthInBytesNotIncludingNullTerminator);
              return (byte[])tempBuffer.MarshalToManaged(DB232.SQL_C.BINARY, System.Math.Max(stringLengthInBytesNotIncludingNullTerminator, 0));
          }
          else return null;
      }
      /// <summary>
      /// Reads DESCRIBE_PARAM into a 4-byte buffer and turns the integer into a flag: 1 gives true,
      /// 0 gives false.
      /// </summary>
      [SecuritySafeCritical]
      public bool InternalOperation3()
      {
          CNativeBuffer tempBuffer = new CNativeBuffer(4);
          int stringLengthInBytesNotIncludingNullTerminator = 0;
          UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc,
                  (int)DB232.SQL_ATTR.DESCRIBE_PARAM,
                  tempBuffer.Ptr,
                  4, out stringLengthInBytesNotIncludingNullTerminator);
          return ((int)tempBuffer.MarshalToManaged(DB232.SQL_C.SLONG, System.Math.Max(stringLengthInBytesNotIncludingNullTerminator, 0)) != 0);
      }

      /// <summary>
      /// Lets code that has only the connection find the provider's factory singleton.
      /// </summary>
      protected override DbProviderFactory DbProviderFactory
      {
          get
          {
              return DB2Factory.Instance;
          }
      }

      [DB2Description("DB2Connection_ConnectionString")]
      [Editor("IBM.Data.Tools.db2vcmui.gui.DB2ConnPropEditor, db2vcmui91, Version =9.1.0.0, Culture=neutral, PublicKeyToken=7c307b91aa13d208", typeof(System.Drawing.Design.UITypeEditor))]
      [RefreshProperties(RefreshProperties.All)]
      [DB2Category("DataCategory_Data")]
      [DefaultValue("")]
      [SettingsBindable(true)]
      public override String ConnectionString
      {
          // Returns string.Empty when no string was ever set. Otherwise it returns the stored
          // text, with the password removed while hidePassword is on.
          get
          {
              string constr = string.Empty;
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;
              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp1);
              if (null != (this.connectionString))
              {
                  if (hidePassword)
                  {
                      constr = RemoveConnectionStringPassword(this.connectionString, false);
                  }
                  else
                  {
                      constr = this.connectionString;
                  }
              }

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp1, 0, cpuTimeBefore, (int)DB2Trace.DataTypeIds.STRING, 0,
                      RemoveConnectionStringPassword(constr, false));

              return constr;
          }
          set
          {
              // Null is stored as an empty string, so the field is never null after a set.
              if (null == value)
              {
                  value = string.Empty;
              }

              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.DB2ConnectionProp2, (int)DB2Trace.DataTypeIds.CHAR, 0,
                      RemoveConnectionStringPassword(value, false));

              // The string can change only while closed. State masks off the sub-state bits, so an
              // open connection in any sub-state is rejected.
              if (ConnectionState.Closed != State)
              {
                  throw ADP.OpenConnectionPropertySet("ConnectionString", State);
              }

              // A string made only of semicolons and spaces skips parsing and is stored as is. The
              // previously parsed _connSettings then stay in place unless attach mode forces the
              // parse.
              if (ConnectionStringContainsKeyword(value))
              {
                  //Parse the connection string, and put standard URL key-value pairs into _connSettings          
                  normalizedConnStr = DB2ConnPool.ReplaceConnectionStringParms(this, value, ref _connSettings, ref _settingsInternal, _bAttach, false);

                  // The limit applies to the normalized text. An input that grows past 1024
                  // characters after rewriting is rejected here; Open applies the same limit to
                  // the raw text.
                  if (1024 < normalizedConnStr.Length)
                  {
                      throw ODC.ConnectionStringTooLong();
                  }

                  // If static pool initialization recorded an exception, the wrapper is left
                  // uninitialized at this point.
                  if (null == DB2ConnPool._mInitException)
                  {
                    _dbcWrapper.InitDBCWrapper();
                  }

                  // With push-down enabled, pre-connect processing sees the raw value. The parse
                  // is then repeated with the push-down text appended, and its result replaces
                  // normalizedConnStr, so Open sends the combined string.
                  if (DB2ConnPool._bCscIsPushDownEnabled)
                  {
                    _dbcWrapper.cscConn.DoPreConnProcessing(value);
                    //Re-parse the connection string, this time put Internal URL key-value pairs into _connSettings
                    normalizedConnStr = DB2ConnPool.ReplaceConnectionStringParms(this, value + ";" + _dbcWrapper.cscConn.cscConnInfo.pushDownStr, ref _connSettings, ref _settingsInternal, _bAttach, true);
                  }

                  // UserId always reflects the latest parse.
                  _UserId = _connSettings.userid;
              }

              // The raw value is kept even when it held no keywords.
              connectionString = value;
              // A new string shows its password again, unless HidePassword had hidden it
              // permanently.
              if (!hidePasswordAlways)
              {
                  hidePassword = false;
              }

              // Cached SQL-type results belong to the previous target, so both are reset.
              supportedSQLTypes = 0;
              testedSQLTypes = 0;

              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionProp2, 0, cpuTimeBefore);
          }
      }


      /// <summary>
      /// Reports _isConnFromPool. Open uses the same flag to decide whether monitoring needs only
      /// the connection object updated or full post-connect processing.
      /// </summary>
      public bool IsConnectionFromPool
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.IsConnFromPoolGet);

              if (bTrace)
                DB2Trace.PDExit1((int)DB2Trace.MethodIds.IsConnFromPoolGet, 0, cpuTimeBefore,
                    (int)DB2Trace.DataTypeIds.BOOL, 0, _isConnFromPool);

              return _isConnFromPool;
          }
      }

      /// <summary>
      /// Returns true when the string holds any character other than ';' or ' '. For example "; ;"
      /// gives false and "DB=X" gives true. An empty string counts as having keywords only in
      /// attach mode, so attach connections still go through the parse.
      /// </summary>
      private bool ConnectionStringContainsKeyword(string constr)
      {
        if (String.IsNullOrEmpty(constr))
        {
          if (_bAttach)
            return true;
          else
            return false;
        }

        char [] constrChars = constr.ToCharArray();
        for (int i = 0; i < constrChars.Length; i++)
        {
          if (constrChars[i] != ';' && constrChars[i] != ' ')
          {
            return true;
          }
        }

        return false;
      }
      //SetConnectionString only called when connection is opened from the DB2ConnPool
      public void SetConnectionString(DB2Connection conn1)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;
          if (bTrace)
              DB2Trace.PDEntry1((int)DB2Trace.MethodIds.DB2ConnectionSetCS, (int)DB2Trace.DataTypeIds.CHAR, 0, conn1);

          // Copies both forms of the string from the pooled source without parsing again.
          // _connSettings is not copied.
          connectionString = conn1.connectionString;
          normalizedConnStr = conn1.normalizedConnStr;

          if (bTrace)
              DB2Trace.PDData1((int)DB2Trace.MethodIds.DB2ConnectionSetCS, (int)DB2Trace.Probes.Probe10,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, RemoveConnectionStringPassword(connectionString, true));

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionSetCS, 0, cpuTimeBefore);
      }

      /// <summary>
      /// Tests bit eFeature of the server support mask. With a mask of binary 1010, features 1 and
      /// 3 are supported and 0 and 2 are not. The shift is done on a long, so feature numbers up to
      /// 63 can be tested.
      /// </summary>
      internal bool ServerSupports(DB2ServerFeatures eFeature)
      {
          ulong mask = ((ulong)_dbcWrapper.ServerSupportBitMask1);
          return (((long)mask & ((long)1 << (int)eFeature)) == ((long)1 << (int)eFeature));
      }
      
      /// <summary>
      /// Same bit test on a mask the caller supplies, usable without a connection instance.
      /// </summary>
      internal static bool ServerSupports(ulong bitmask, DB2ServerFeatures eFeature)
      {
          ulong mask = ((ulong)bitmask);
          return (((long)mask & ((long)1 << (int)eFeature)) == ((long)1 << (int)eFeature));
      }
      /// <summary>
      /// Same test with a raw feature number instead of the enum.
      /// </summary>
      public bool InternalOperation13(int iFeature)
      {
          ulong mask = ((ulong)_dbcWrapper.ServerSupportBitMask1);
          return (((long)mask & ((long)1 << iFeature)) == ((long)1 << iFeature));
      }

    /// <summary>
    /// Returns the normalized string, with the password removed while hidePassword is on. A string
    /// with no keywords falls back to the raw text, because no normalized form was produced for it.
    /// </summary>
    public string InternalOperation1()
    {
      string constr;
      bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong cpuTimeBefore = 0;

      if (bTrace)
        DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionInternalOperation1);

      if (ConnectionStringContainsKeyword(this.connectionString))
      {
        if (hidePassword)
        {
          constr = RemoveConnectionStringPassword(normalizedConnStr, false);
        }
        else
        {
          constr = normalizedConnStr;
        }
      }
      else
      {
        constr = this.connectionString;
      }

      if (bTrace)
        DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionInternalOperation1, 0, cpuTimeBefore);

      return constr;
    }

      /// <summary>
      /// Applies the persist setting from the parsed string. Without persistence the stored string
      /// loses its password permanently and stays hidden; with persistence both hide flags are
      /// cleared.
      /// </summary>
      public void HidePassword()
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionHidePW);

          //Hide the password always if PERSIST is false
          if (!_connSettings._bPersist)
          {
              hidePassword = true;
              hidePasswordAlways = true;
              // Unlike the getter's masking, this rewrites the stored field, so the password
              // cannot be recovered from this object afterwards.
              this.connectionString = RemoveConnectionStringPassword(connectionString, false);
          }
          else
          {
              hidePassword = false;
              hidePasswordAlways = false;
          }

          if (bTrace)
              DB2Trace.PDData1((int)DB2Trace.MethodIds.DB2ConnectionHidePW, (int)DB2Trace.Probes.Probe10,
                  (int)DB2Trace.DataTypeIds.BOOL, 0, hidePassword);

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionHidePW, 0, cpuTimeBefore);
      }
      /// <summary>
      /// Raw native connection handle; IntPtr.Zero when none is allocated.
      /// </summary>
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public IntPtr InternalConnectionHandle
      {
          get
          {
              return (this._dbcWrapper._dbc);
          }
      }

      /// <summary>
      /// Two objects count as the same connection when they share a native handle. Two objects with
      /// no handle both hold IntPtr.Zero and so also compare equal.
      /// </summary>
      internal bool IsSameConnection(DB2Connection otherConn)
      {
          return (((IntPtr)otherConn._dbcWrapper._dbc) == this._dbcWrapper._dbc);
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public string InternalProperty1
      {
          get
          {
              // With a handle, the level is read from TXN_ISOLATION and mapped to IsolationLevel,
              // with NOCOMMIT becoming Chaos; any other CLI value throws. Without a handle, the
              // cached _current_isolevel is reported.
              if (this.InternalConnectionHandle != IntPtr.Zero)
              {
                  IsolationLevel iso;
                  DB232.SQL_ISOLATION db2ISO = (DB232.SQL_ISOLATION)this.GetConnectAttr(DB232.SQL_ATTR.TXN_ISOLATION, DB232.HANDLER.THROW);

                  switch (db2ISO)
                  {
                      case DB232.SQL_ISOLATION.READ_UNCOMMITTED:
                          iso = IsolationLevel.ReadUncommitted;
                          break;
                      case DB232.SQL_ISOLATION.READ_COMMITTED:
                          iso = IsolationLevel.ReadCommitted;
                          break;
                      case DB232.SQL_ISOLATION.REPEATABLE_READ:
                          iso = IsolationLevel.RepeatableRead;
                          break;
                      case DB232.SQL_ISOLATION.SERIALIZABLE:
                          iso = IsolationLevel.Serializable;
                          break;
                      case DB232.SQL_ISOLATION.NOCOMMIT:
                          iso = IsolationLevel.Chaos;
                          break;
                      default:
                          throw ODC.UnsupportedIsolationLevel(db2ISO);
                  }

                  // A mismatch with the cached level is only traced. The level read from the CLI
                  // is what gets returned.
                  if (iso != _current_isolevel)
                  {
                      ADP.TraceException(new Exception("  cli_isolevel = " + iso.ToString() + "  current_isolevel = " + _current_isolevel.ToString()));
                  }

                  return iso.ToString();
              }
              else
              {
                  return _current_isolevel.ToString();
              }
          }
      }
      /// <summary>
      /// Creates the metadata factory on first access and returns the same instance on every later
      /// access.
      /// </summary>
      private DB2MetaDataFactory MetaDataFactory
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;
              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.MetaDataFactoryGet);

              if (_metaData == null)
              {
                  if (bTrace)
                      cpuTimeBefore |= 0x00000001;

                  _metaData = new DB2MetaDataFactory(this);
              }

              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.MetaDataFactoryGet, 0, cpuTimeBefore);
              return _metaData;
          }
      }

      /// <summary>
      /// Internal view of the attach flag; InternalProperty4 exposes the same field publicly.
      /// </summary>
      internal bool Attach
      {
          get
          {
              return _bAttach;
          }
          set
          {
              _bAttach = value;
          }
      }

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public bool InternalProperty4
      {
          get
          {
              return _bAttach;
          }
          set
          {
              _bAttach = value;
          }
      }
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public string InternalProperty2
      {
          [SecuritySafeCritical]
          get
          {
              string ret = string.Empty;
              int stringLengthInBytesNotIncludingNullTerminator = 0;
              // Returns empty unless the connection is open and both the handle and the scratch
              // buffer exist.
              if (ConnectionState.Open != state || _dbcWrapper._dbc == IntPtr.Zero || _buffer == null)
              {
                  return ret;
              }
              else if (ConnectionState.Open == state && eServerType == DB2ServerTypes.DB2_390 && ServerMajorVersion == 8)
              {
                  // For DB2_390 servers at major version 8, the last debug string comes from the
                  // pool's static copy instead of the CLI attribute.
                  return DB2ConnPool._LastDebugStringSentToServer;
              }
              else
              {
                  DB232.RETCODE retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnectAttrW
                    (_dbcWrapper._dbc, (int)DB232.SQL_ATTR.LAST_DEBUG_STRING,
                      _buffer.Ptr,
                        _buffer.Length, out stringLengthInBytesNotIncludingNullTerminator);
                  // Convert the result in the buffer to a managed string
                  if (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
                  {
                      // The CLI reports a byte count, and halving it gives UTF-16 characters, so
                      // 40 bytes yield 20 characters. A failed read returns empty.
                      ret = Marshal.PtrToStringUni(_buffer.Ptr,
                          stringLengthInBytesNotIncludingNullTerminator / 2);
                  }
                  return ret;
              }
          }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public string InternalProperty3
      {
          get
          {
              // Does not create the factory, so it returns empty until something else has built
              // it. InternalProperty7 creates it instead.
              if (_metaData != null)
              {
                  return _metaData.SchemaProcOptions;
              }
              return string.Empty;
          }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public string InternalProperty7
      {
          get
          {
              // Forces creation through MetaDataFactory before the options are read.
              if (_metaData == null)
              {
                  _metaData=MetaDataFactory;
              }

              if (_metaData != null)
              {
                  return _metaData.SchemaProcOptions;
              }
              return string.Empty;
          }
      }

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public string InternalProperty8
      {
          get
          {
              // Same lazy creation, returning the USRLIBL procedure options.
              if (_metaData == null)
              {
                  _metaData = MetaDataFactory;
              }

              if (_metaData != null)
              {
                  return _metaData.UsrLiblProcOptions;
              }
              return string.Empty;
          }
      }

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public IntPtr InternalProperty5
      {
          get
          {
              return (_dbcWrapper._dbc);
          }
      }

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public string InternalProperty6
      {
          // Write-only; only stores the override string.
          set
          {
              _test_override_prdid = value;
          }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public bool DebugOn
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp3);

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp3, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.BOOL, 0, _bDebug);

              return _bDebug;
          }
          set
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.DB2ConnectionProp4, (int)DB2Trace.DataTypeIds.BOOL, 0, value);

              _bDebug = value;

              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionProp4, 0, cpuTimeBefore);
          }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [DB2Description("DB2Connection_ConnectionTimeout")]
      [DefaultValue(0)]
      public override int ConnectionTimeout
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp5);

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp5, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.UINT32, 0, _connSettings._iConnectionTimeout);

              // Comes from the parsed connection string. There is no setter.
              return _connSettings._iConnectionTimeout;
          }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [DB2Description("DB2Connection_Database")]
      public override string Database
      {
          [SecuritySafeCritical]
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp6);

              string db = string.Empty;
              // A closed connection reports an empty name instead of throwing.
              if (this.IsOpen)
              {
                  int cb = GetInfo(DB232.SQL_INFO.DATABASE_NAME);
                  // GetInfo returns a byte length, so cb / 2 is the UTF-16 character count.
                  db = Marshal.PtrToStringUni(_buffer.Ptr, cb / 2);
              }

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp6, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, db);

              return db;
          }
      }

      //True if the DB2Connection state is ConnectionState.Open, false otherwise
      public bool IsOpen
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp7n);

              // Tests only the Open bit, so Open combined with Executing or Fetching still counts
              // as open.
              bool bReturn = ((int)ConnectionState.Open == ((int)State & (int)ConnectionState.Open));

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp7n, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.BOOL, 0, bReturn);

              return bReturn;
          }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public bool CacheData
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp8);

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp8, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.BOOL, 0, _bCacheData);

              return _bCacheData;
          }
          set
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.DB2ConnectionProp9, (int)DB2Trace.DataTypeIds.BOOL, 0, value);

              _bCacheData = value;
              // Assigning this pins the physical connection: EnlistDistributedTransaction2 will no
              // longer trade it for a pooled one.
              canChangeConnUnderCovers = false;

              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionProp9, 0, cpuTimeBefore);
          }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public bool ExpressionColumnNameAsEmptyString
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp10);

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp10, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.BOOL, 0, _bExprNameAsEmptyStr);

              return _bExprNameAsEmptyStr;
          }
          set
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.DB2ConnectionProp11, (int)DB2Trace.DataTypeIds.BOOL, 0, value);

              _bExprNameAsEmptyStr = value;
              // Pins the physical connection in the same way as CacheData.
              canChangeConnUnderCovers = false;

              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionProp11, 0, cpuTimeBefore);
          }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public bool ParameterStreaming
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp12);

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp12, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.BOOL, 0, _bParamStreaming);

              return _bParamStreaming;
          }
          set
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.DB2ConnectionProp13, (int)DB2Trace.DataTypeIds.BOOL, 0, value);

              _bParamStreaming = value;
              // Pins the physical connection as well.
              canChangeConnUnderCovers = false;

              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionProp13, 0, cpuTimeBefore);
          }
      }

      // only valid on system with DECFLOAT capability
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public IBM.Data.DB2Types.DB2RoundingMode DecimalFloatRoundingMode
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp14);

              IBM.Data.DB2Types.DB2RoundingMode eMode;
              // Without a handle the getter reports HalfEven. With one, GetConnectAttr throws if
              // the read fails.
              if (InternalConnectionHandle != IntPtr.Zero)
              {
                  eMode = (IBM.Data.DB2Types.DB2RoundingMode)GetConnectAttr(DB232.SQL_ATTR.DECFLOAT_ROUNDING_MODE, DB232.HANDLER.THROW);
              }
              else
              {
                  eMode = IBM.Data.DB2Types.DB2RoundingMode.HalfEven;
              }

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp14, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, eMode);

              return eMode;
          }
          [SecuritySafeCritical]
          set
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.DB2ConnectionProp15, (int)DB2Trace.DataTypeIds.CHAR, 0, value);

              if (_dbcWrapper._dbc != IntPtr.Zero)
              {
                  DB232.RETCODE retcode = DB232.RETCODE.ERROR;
                  // Values outside the enum are rejected with ArgumentOutOfRange before any native
                  // call.
                  if (Enum.IsDefined(typeof(IBM.Data.DB2Types.DB2RoundingMode), value))
                  {
                      try
                      {
                          // The mode travels by value inside the pointer argument, with the
                          // integer length marker.
                          retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(_dbcWrapper._dbc,
                              (int)DB232.SQL_ATTR.DECFLOAT_ROUNDING_MODE,
                              new IntPtr((Int32)value),
                              (int)DB232.SQL_IS.INTEGER);
                      }
                      catch (Exception e)
                      {
                          // A thread abort is recorded on the wrapper before the exception is
                          // handed to the pool's handler.
                          if (e is System.Threading.ThreadAbortException && (_dbcWrapper != null))
                          {
                              _dbcWrapper._bThreadAborted = true;
                          }
                          // If HandleUnknownErrors returns, retcode is still ERROR, and the
                          // handle's diagnostics are reported by the check below.
                          DB2ConnPool.HandleUnknownErrors("SetConnectAttr:  " + value.ToString(), e, true);
                      }

                      if (retcode != DB232.RETCODE.SUCCESS)
                      {
                          HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
                      }
                  }
                  else
                  {
                      throw ADP.ArgumentOutOfRange("DecimalFloatRoundingMode");
                  }
              }
              else
              {//No connection
                  // With no handle, only HalfEven, the value the getter reports in that case, is
                  // accepted. Anything else throws InvalidHandle.
                  if(value != IBM.Data.DB2Types.DB2RoundingMode.HalfEven)
                      throw ODC.InvalidHandle();
              }

              // Reached only after a successful set, so the connection is then pinned.
              canChangeConnUnderCovers = false;
              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionProp15, 0, cpuTimeBefore);
          }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      [DB2Description("DB2Connection_ServerVersion")]
      public override string ServerVersion
      {
          [SecuritySafeCritical]
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp16);

              if (!this.IsOpen)
              {
                  // Requires an open connection.
                  throw ADP.ClosedConnectionError();
              }

              // Fetched once per wrapper and cached there; an empty cached value means it has not
              // been fetched yet.
              if (_dbcWrapper.ServerVersion.Length == 0)
              {
                  int cb = GetInfo(DB232.SQL_INFO.DBMS_VER);
                  _dbcWrapper.ServerVersion = Marshal.PtrToStringUni(_buffer.Ptr, cb / 2);
              }

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp16, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, _dbcWrapper.ServerVersion);

              return _dbcWrapper.ServerVersion;
          }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      [DB2Description("DB2Connection_ServerFunctionalLevel")]
      public string ServerFunctionalLevel
      {
          [SecuritySafeCritical]
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.SvrFunctionalLevel);

              if (!this.IsOpen)
              {
                  throw ADP.ClosedConnectionError();
              }

              // Queried from the server on every call, not cached.
              int cb = GetInfo(DB232.SQL_INFO.DBMS_FUNCTIONLVL);
              string ret = Marshal.PtrToStringUni(_buffer.Ptr, cb / 2);

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.SvrFunctionalLevel, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, ret);

              return ret;
          }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      [DB2Description("DB2Connection_ServerType")]
      public string ServerType
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp17);

              if (!this.IsOpen)
              {
                  throw ADP.ClosedConnectionError();
              }

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp17, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, _dbcWrapper.ServerType);

              return _dbcWrapper.ServerType;
          }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      [Obsolete("This property is depreciated and may be removed in future releases.")]
      public X509Certificate ClientCertificate
      {
          get
          {
            // Obsolete: always returns null and ignores assignments.
            return null ;
          }
          set
          {
              //No operation
          }
      }
      
      public int ServerMajorVersion
      {//Only to be used for server version checking
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp18);

              // Takes the first two characters of ServerVersion. For "11.01.0405" the major
              // version is 11, the minor 01 from index 3, the build 04 from index 6 and the
              // revision 05 from index 8. Int32.Parse throws when those positions are not digits.
              int iMajor = Int32.Parse(this.ServerVersion.Substring(0, 2));

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp18, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.UINT32, 0, iMajor);

              return iMajor;
          }
      }

      public int ServerMinorVersion
      {//Only to be used for server version checking
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp19);

              // Characters at indexes 3 and 4 of ServerVersion.
              int iMinor = Int32.Parse(this.ServerVersion.Substring(3, 2));

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp19, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.UINT32, 0, iMinor);

              return iMinor;
          }
      }

      public int ServerBuildVersion
      {//Only to be used for server version checking
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp20);

              // Characters at indexes 6 and 7 of ServerVersion.
              int iBuild = Int32.Parse(this.ServerVersion.Substring(6, 2));

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp20, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.UINT32, 0, iBuild);

              return iBuild;
          }
      }

      public int ServerRevisionVersion
      {//Only to be used for server version checking
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp21);

              // Characters at indexes 8 and 9. A version string shorter than ten characters makes
              // Substring throw.
              int iRevision = Int32.Parse(this.ServerVersion.Substring(8, 2));

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp21, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.UINT32, 0, iRevision);

              return iRevision;
          }
      }

      public override String DataSource
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionDataSourceProp);

              // Same value as Database, so empty while closed.
              string dataSource = Database;

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionDataSourceProp, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, dataSource);

              return dataSource;
          }
      }
      
      public string UserId
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.UserIdProp);

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.UserIdProp, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, _UserId);

              return _UserId;
          }
      }

      internal DB2ServerTypes eServerType
      {
          get
          {
              // UNKNOWN when there is no wrapper; otherwise the type the wrapper recorded.
              return _dbcWrapper == null ? DB2ServerTypes.DB2_UNKNOWN : _dbcWrapper.eServerType;
          }
      }

      string CurrentSchemaSqlString
      {
          get
          {
            // DB2_390 servers use CURRENT SQLID in the catalog queries below; all other server
            // types use CURRENT SCHEMA.
            if (eServerType == DB2ServerTypes.DB2_390)
              return ("CURRENT SQLID");
            else
              return ("CURRENT SCHEMA");
          }
      }

      [DB2Description("DB2Connection_ClientUser")]
      [DefaultValue("")]
      [Browsable(true)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      public string ClientUser
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp22);

              string retval = InternalClientUser;

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp22, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, retval);

              return retval;
          }
          set
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.DB2ConnectionProp23, (int)DB2Trace.DataTypeIds.CHAR, 0, value);

              // The finally block emits the exit trace even when the internal setter throws. The
              // other public client-information setters follow the same pattern.
              try
              {
                  InternalClientUser = value;
              }
              finally
              {
                  if (bTrace)
                      DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionProp23, 0, cpuTimeBefore);
              }
          }
      }
      internal string InternalClientUser
      {
          [SecuritySafeCritical]
          get
          {
              string retval = string.Empty;
              // A value set through the property wins. Only an empty one triggers a read of
              // INFO_USERID from the handle.
              if (_ClientUser.Length > 0) retval = _ClientUser;
              else
              {
                  DB232.RETCODE retcode;
                  int stringLengthInBytesNotIncludingNullTerminator = 0;

                  // Without a handle, or when the read fails, the getter returns empty. Exceptions
                  // are traced rather than thrown.
                  if (_dbcWrapper._dbc != IntPtr.Zero)
                  {
                      try
                      {
                          retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc,
                                                       (int)DB232.SQL_ATTR.INFO_USERID,
                                                       _buffer.Ptr,
                                                       _buffer.Length,
                                                       out stringLengthInBytesNotIncludingNullTerminator);
                          if (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
                          {
                              retval = Marshal.PtrToStringUni(_buffer.Ptr, stringLengthInBytesNotIncludingNullTerminator / 2);
                          }
                      }
                      catch (System.Exception e)
                      {
                          ADP.TraceException(e);
                      }
                  }
              }
              return retval;
          }

          set
          {
              // Only a changed value is sent. SetiInfoSet either sets the attribute on the handle
              // or, with no handle, records CLIENTUSER in the pending bit mask.
              if (value != _ClientUser)
              {
                  _ClientUser = value;
                  this.SetiInfoSet(DB232.SQL_ATTR.INFO_USERID, _ClientUser,
                    DB2NmpSetiInfoSettings.CLIENTUSER);
              }
              // Runs even when the value is unchanged, so any assignment pins the connection.
              canChangeConnUnderCovers = false;
          }
      }


      [DB2Description("DB2Connection_ClientWorkStation")]
      [DefaultValue("")]
      [Browsable(true)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      public string ClientWorkStation
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp24);

              string retval = InternalClientWorkStation;

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp24, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, retval);

              return retval;
          }
          set
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.DB2ConnectionProp25, (int)DB2Trace.DataTypeIds.CHAR, 0, value);

              try
              {
                  InternalClientWorkStation = value;
              }
              finally
              {
                  if (bTrace)
                      DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionProp25, 0, cpuTimeBefore);
              }
          }
      }
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public string InternalClientWorkStation
      {
          [SecuritySafeCritical]
          get
          {
              string retval = string.Empty;
              // Uses IsNullOrEmpty, so a null cached value also falls through to a read of
              // INFO_WRKSTNNAME.
              if (!String.IsNullOrEmpty(_ClientWorkStation)) retval = _ClientWorkStation;
              else
              {
                  DB232.RETCODE retcode;
                  int stringLengthInBytesNotIncludingNullTerminator = 0;
                  if (_dbcWrapper._dbc != IntPtr.Zero)
                  {
                      try
                      {
                          retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc,
                                               (int)DB232.SQL_ATTR.INFO_WRKSTNNAME,
                                               _buffer.Ptr,
                                               _buffer.Length,
                                               out stringLengthInBytesNotIncludingNullTerminator);

                          if (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
                          {
                              retval = Marshal.PtrToStringUni(_buffer.Ptr, stringLengthInBytesNotIncludingNullTerminator / 2);
                          }
                      }
                      catch (System.Exception e)
                      {
                          ADP.TraceException(e);
                      }
                  }
              }
              return retval;
          }
          set
          {
              if (value != _ClientWorkStation)
              {
                  _ClientWorkStation = value;
                  // With no handle, the WRKSTNNAME bit is recorded instead.
                  SetiInfoSet(DB232.SQL_ATTR.INFO_WRKSTNNAME, _ClientWorkStation,
                    DB2NmpSetiInfoSettings.WRKSTNNAME);
              }
              canChangeConnUnderCovers = false;
          }
      }


      [DB2Description("DB2Connection_ClientAccountingInformation")]
      [DefaultValue("")]
      [Browsable(true)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      public string ClientAccountingInformation
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp26);

              string retval = InternalClientAccountingInformation;

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp26, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, retval);

              return retval;
          }
          set
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.DB2ConnectionProp27, (int)DB2Trace.DataTypeIds.CHAR, 0, value);

              try
              {
                  InternalClientAccountingInformation = value;
              }
              finally
              {
                  if (bTrace)
                      DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionProp27, 0, cpuTimeBefore);
              }
          }
      }
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public string InternalClientAccountingInformation
      {
          [SecuritySafeCritical]
          get
          {
              string retval = string.Empty;
              // Falls back to reading INFO_ACCTSTR from the handle when nothing was set locally.
              if (_ClientAccountingInformation.Length > 0) retval = _ClientAccountingInformation;
              else
              {
                  DB232.RETCODE retcode;
                  int stringLengthInBytesNotIncludingNullTerminator = 0;
                  if (_dbcWrapper._dbc != IntPtr.Zero)
                  {
                      try
                      {
                          retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc,
                                               (int)DB232.SQL_ATTR.INFO_ACCTSTR,
                                               _buffer.Ptr,
                                               _buffer.Length,
                                               out stringLengthInBytesNotIncludingNullTerminator);
                          if (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
                          {
                              retval = Marshal.PtrToStringUni(_buffer.Ptr, stringLengthInBytesNotIncludingNullTerminator / 2);
                          }
                      }
                      catch (System.Exception e)
                      {
                          ADP.TraceException(e);
                      }
                  }
              }
              return retval;
          }
          set
          {
              if (value != _ClientAccountingInformation)
              {
                  _ClientAccountingInformation = value;
                  SetiInfoSet(DB232.SQL_ATTR.INFO_ACCTSTR, _ClientAccountingInformation,
                    DB2NmpSetiInfoSettings.ACCTSTR);
              }
              canChangeConnUnderCovers = false;
          }
      }


      [DB2Description("DB2Connection_ClientApplicationInformation")]
      [DefaultValue("")]
      [Browsable(true)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      public string ClientApplicationInformation
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp28);

              string retval = InternalClientApplicationInformation;

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp28, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, retval);

              return retval;
          }
          set
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.DB2ConnectionProp29, (int)DB2Trace.DataTypeIds.CHAR, 0, value);

              try
              {
                  InternalClientApplicationInformation = value;
              }
              finally
              {
                  if (bTrace)
                      DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionProp29, 0, cpuTimeBefore);
              }
          }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public string InternalClientApplicationInformation
      {
          [SecuritySafeCritical]
          get
          {
              string retval = string.Empty;
              // Falls back to reading INFO_APPLNAME from the handle.
              if (_ClientApplicationInformation.Length > 0) retval = _ClientApplicationInformation;
              else
              {
                  DB232.RETCODE retcode;
                  int stringLengthInBytesNotIncludingNullTerminator = 0;
                  if (_dbcWrapper._dbc != IntPtr.Zero)
                  {
                      try
                      {
                          retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc,
                                               (int)DB232.SQL_ATTR.INFO_APPLNAME,
                                               _buffer.Ptr,
                                               _buffer.Length,
                                               out stringLengthInBytesNotIncludingNullTerminator);
                          if (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
                          {
                              retval = Marshal.PtrToStringUni(_buffer.Ptr, stringLengthInBytesNotIncludingNullTerminator / 2);
                          }
                      }
                      catch (System.Exception e)
                      {
                          ADP.TraceException(e);
                      }
                  }
              }
              return retval;
          }
          set
          {
              if (value != _ClientApplicationInformation)
              {
                  _ClientApplicationInformation = value;
                  SetiInfoSet(DB232.SQL_ATTR.INFO_APPLNAME, _ClientApplicationInformation,
                    DB2NmpSetiInfoSettings.APPLNAME);
              }
              canChangeConnUnderCovers = false;
          }
      }

      [DB2Description("DB2Connection_ClientProgramName")]
      [DefaultValue("")]
      [Browsable(true)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      public string ClientProgramName
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.CliientPrgNameGet);

              string retval = InternalClientProgramName;

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.CliientPrgNameGet, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, retval);

              return retval;
          }
          set
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.CliientPrgNameSet, (int)DB2Trace.DataTypeIds.CHAR, 0, value);

              try
              {
                  InternalClientProgramName = value;
              }
              finally
              {
                  if (bTrace)
                      DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionProp25, 0, cpuTimeBefore);
              }
          }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public string InternalClientProgramName
      {
          get
          {
              string retval = string.Empty;
              // Returns only the cached value. Unlike most client fields it never queries the
              // handle, so it stays empty until it is set here.
              retval = _ClientProgramName;
              return retval;
          }
          set
          {
              if (value != _ClientProgramName)
              {
                  // INFO_PROGRAMNAME is sent, or deferred as PRGNAME when there is no handle.
                  _ClientProgramName = value;
                  this.SetiInfoSet(DB232.SQL_ATTR.INFO_PROGRAMNAME, _ClientProgramName,
                    DB2NmpSetiInfoSettings.PRGNAME);
              }
              canChangeConnUnderCovers = false;
          }
      }

      [DB2Description("DB2Connection_ClientProgramID")]
      [DefaultValue("")]
      [Browsable(true)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      public string ClientProgramID
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp30);

              string retval = string.Empty;
              retval = InternalClientProgramID;

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp30, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, retval);

              return retval;
          }
          set
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.DB2ConnectionProp31, (int)DB2Trace.DataTypeIds.CHAR, 0, value);

              try
              {
                  InternalClientProgramID = value;
              }
              finally
              {
                  if (bTrace)
                      DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionProp31, 0, cpuTimeBefore);
              }
          }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public string InternalClientProgramID
      {
          get
          {
              string retval = string.Empty;
              // Also cache-only; INFO_PROGRAMID is sent by the setter.
              retval = _ClientProgramID;
              return retval;
          }
          set
          {
              if (value != _ClientProgramID)
              {
                  _ClientProgramID = value;
                  this.SetiInfoSet(DB232.SQL_ATTR.INFO_PROGRAMID, _ClientProgramID,
                    DB2NmpSetiInfoSettings.PRGID);
              }
              canChangeConnUnderCovers = false;
          }
      }

      [DB2Description("DB2Connection_ClientCorrelationToken")]
      [DefaultValue("")]
      [Browsable(true)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      public string ClientCorrelationToken
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp32);

              string retval = InternalClientCorrelationToken;

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp32, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, retval);

              return retval;
          }
          set
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.DB2ConnectionProp33, (int)DB2Trace.DataTypeIds.CHAR, 0, value);

              try
              {
                  InternalClientCorrelationToken = value;
              }
              finally
              {
                  if (bTrace)
                      DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionProp33, 0, cpuTimeBefore);
              }
          }
      }
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public string InternalClientCorrelationToken
      {
          [SecuritySafeCritical]
          get
          {
              string retval = string.Empty;
              // Falls back to reading INFO_CORRTOKEN from the handle.
              if (_ClientCorrelationToken.Length > 0) retval = _ClientCorrelationToken;
              else
              {
                  DB232.RETCODE retcode;
                  int stringLengthInBytesNotIncludingNullTerminator = 0;
                  if (_dbcWrapper._dbc != IntPtr.Zero)
                  {
                      try
                      {
                          retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc,
                                               (int)DB232.SQL_ATTR.INFO_CORRTOKEN,
                                               _buffer.Ptr,
                                               _buffer.Length,
                                               out stringLengthInBytesNotIncludingNullTerminator);
                          if (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
                          {
                              retval = Marshal.PtrToStringUni(_buffer.Ptr, stringLengthInBytesNotIncludingNullTerminator / 2);
                          }
                      }
                      catch (System.Exception e)
                      {
                          ADP.TraceException(e);
                      }
                  }
              }
              return retval;
          }
          set
          {
              if (value != _ClientCorrelationToken)
              {
                  _ClientCorrelationToken = value;
                  this.SetiInfoSet(DB232.SQL_ATTR.INFO_CORRTOKEN, _ClientCorrelationToken,
                    DB2NmpSetiInfoSettings.CLIENT_CORR_TOKEN);
              }
              canChangeConnUnderCovers = false;
          }
      }
      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [DB2Description("DbConnection_State")]
      public override ConnectionState State
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionProp34);

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionProp34, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, (ConnectionState.Open & state));

              // Masking with Open means callers see only Open or Closed, even while Executing or
              // Fetching bits are set.
              return (ConnectionState.Open & state);
          }
      }

      [DB2Category("DataCategory_InfoMessage")]
      [DB2Description("DbConnection_InfoMessage")]
      public event DB2InfoMessageEventHandler InfoMessage
      {
          add
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.DB2InfoMessageAdd, (int)DB2Trace.DataTypeIds.CHAR, 0, value);

              // Delegate.Combine and Remove build new delegate instances, so the field is replaced
              // rather than modified.
              infoMessageEventHandler = (DB2InfoMessageEventHandler)Delegate.Combine(infoMessageEventHandler, value);

              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2InfoMessageAdd, 0, cpuTimeBefore);
          }
          remove
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.DB2InfoMessageRemove, (int)DB2Trace.DataTypeIds.CHAR, 0, value);

              infoMessageEventHandler = (DB2InfoMessageEventHandler)Delegate.Remove(infoMessageEventHandler, value);

              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2InfoMessageRemove, 0, cpuTimeBefore);
          }
      }

      internal bool IsAlive
      {
          get
          {
              // True only after Open has cleared the dead flag and no DEAD status has been seen
              // since.
              return (_connectionIsDead == false);
          }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public bool UseLocalTransaction
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.UseLocalTransGet);

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.UseLocalTransGet, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.BOOL, 0, _bUseLocalTransaction);

              return _bUseLocalTransaction;
          }
          set
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.UseLocalTransSet, (int)DB2Trace.DataTypeIds.BOOL, 0, value);

              // Stored only; no native call is made.
              _bUseLocalTransaction = value;
              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.UseLocalTransSet, 0, cpuTimeBefore);
          }
      }

      [DB2Category("DataCategory_StateChange")]
      [DB2Description("DbConnection_StateChange")]
      public override event StateChangeEventHandler StateChange
      {
          add
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.StateChangeAdd, (int)DB2Trace.DataTypeIds.CHAR, 0, value);

              stateChangeEventHandler = (StateChangeEventHandler)Delegate.Combine(stateChangeEventHandler, value);

              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.StateChangeAdd, 0, cpuTimeBefore);
          }
          remove
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.StateChangeRemove, (int)DB2Trace.DataTypeIds.CHAR, 0, value);

              stateChangeEventHandler = (StateChangeEventHandler)Delegate.Remove(stateChangeEventHandler, value);

              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.StateChangeRemove, 0, cpuTimeBefore);
          }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public bool ResultSetAsReturnValue
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.RSaRValGet);

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.RSaRValGet, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.BOOL, 0, _bResultSetAsReturnValue);

              return _bResultSetAsReturnValue;
          }
          set
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.RSaRValSet, (int)DB2Trace.DataTypeIds.BOOL, 0, value);

              // The support check needs server information, so it runs only when the connection is
              // open. A closed connection accepts true without checking.
              if (value && this.IsOpen && (this.ServerSupports(DB2ServerFeatures.RESULTSET_AS_RETURNVALUE) == false))
              {
                  throw ADP.PropertyOrKeywordNotSupported("ResultSetAsReturnValue");
              }

              _bResultSetAsReturnValue = value;
              canChangeConnUnderCovers = false;

              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.RSaRValSet, 0, cpuTimeBefore);
          }
      }

      [DefaultValue(true)]
      [Browsable(true)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      public bool SystemNaming
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.SysNamingGet);

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.SysNamingGet, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.BOOL, 0, _bSystemNaming);

              return _bSystemNaming;
          }
          [SecuritySafeCritical]
          set
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.SysNamingSet, (int)DB2Trace.DataTypeIds.BOOL, 0, value);

              // Nothing is sent when the value is unchanged. When it changes and a handle exists,
              // SYSTEM_NAMING is set to 1 or 0; without a handle only the field changes.
              if (_bSystemNaming != value)
              {
                  _bSystemNaming = value;
                  if (_dbcWrapper._dbc != IntPtr.Zero)
                  {
                      DB232.RETCODE retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(_dbcWrapper._dbc,
                                                   (int)DB232.SQL_ATTR.SYSTEM_NAMING,
                                                   (_bSystemNaming ? (IntPtr)1 : IntPtr.Zero),
                                                   (int)DB232.SQL_IS.INTEGER);

                      if (retcode != DB232.RETCODE.SUCCESS)
                      {
                          HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
                      }
                  }
              }

              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.SysNamingSet, 0, cpuTimeBefore);
          }
      }

      [DB2Description("DB2Connection_BatchCommandTimeout")]
      [DefaultValue(60)]
      [Browsable(true)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      public int BatchCommandTimeout
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.BatchCommandTimeoutGet);

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.BatchCommandTimeoutGet, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.UINT32, 0, _iBatchCommandTimeout);

              return _iBatchCommandTimeout;
          }
          set
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.BatchCommandTimeoutSet, (int)DB2Trace.DataTypeIds.UINT32, 0, value);

              // Negative timeouts are rejected; zero is accepted.
              if (value < 0)
                  throw ODC.InvalidArgument();

              _iBatchCommandTimeout = value;

              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.BatchCommandTimeoutSet, 0, cpuTimeBefore);
          }
      }

      [DefaultValue(true)]
      [Browsable(true)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      public bool RetryParameterBindingOnError
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.RetryPBOnErrorGet);

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.RetryPBOnErrorGet, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.BOOL, 0, _bRetryParameterBindingOnError);

              return _bRetryParameterBindingOnError;
          }
          [SecuritySafeCritical]
          set
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.RetryPBOnErrorSet, (int)DB2Trace.DataTypeIds.BOOL, 0, value);

              // Same pattern as SystemNaming, applied to RETRY_ON_ERROR.
              if (_bRetryParameterBindingOnError != value)
              {
                  _bRetryParameterBindingOnError = value;
                  if (_dbcWrapper._dbc != IntPtr.Zero)
                  {
                      DB232.RETCODE retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(_dbcWrapper._dbc,
                                                       (int)DB232.SQL_ATTR.RETRY_ON_ERROR,
                                                       (_bRetryParameterBindingOnError ? (IntPtr)1 : IntPtr.Zero),
                                                       (int)DB232.SQL_IS.INTEGER);

                      if (retcode != DB232.RETCODE.SUCCESS)
                      {
                          HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
                      }
                  }
              }

              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.RetryPBOnErrorSet, 0, cpuTimeBefore);
          }
      }

      /// <summary>
      /// Reports whether a chain is currently open.
      /// </summary>
      public bool Chaining
      {
          get
          {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry((int)DB2Trace.MethodIds.ChainingGet);

              if (bTrace)
                  DB2Trace.PDExit1((int)DB2Trace.MethodIds.ChainingGet, 0, cpuTimeBefore,
                      (int)DB2Trace.DataTypeIds.BOOL, 0, _bChainStarted);

              return _bChainStarted;
          }
      }

      public void BeginChain()
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
            DB2Trace.PDEntry((int)DB2Trace.MethodIds.BeginChain);

          try
          {
              // A connection held by an update batch cannot start a user chain.
              if (_bLockedbyUpdateBatch)
              {
                  if (bTrace)
                      cpuTimeBefore |= 0x00004000;
                  throw ADP.ConnectionBusyWithUpdateBatch("BeginChain");
              }

              if (!this.IsOpen)
              {
                  throw ADP.OpenConnectionRequired("BeginChain", state);
              }

              // On servers without chaining support this is a silent no-op, so callers run
              // unchained.
              if (!ServerSupports(DB2ServerFeatures.CHAINING))
              {
                 if (bTrace)
                    cpuTimeBefore |= 0x00000200;
                  return;
              }

              // A second BeginChain returns without resetting the counters.
              if (_bChainStarted)
              {
                 if (bTrace)
                    cpuTimeBefore |= 0x00080000;
            
                  return;
              }

              // The chain command is created once and kept for the life of the connection.
              if (_cmdChain == null)
              {
                  _cmdChain = CreateCommand();
              }

              if (weakTransaction != null)
              {
                  if (bTrace)
                      cpuTimeBefore |= 0x01000000;
                  // A tracked transaction is attached to the chain command. If it has been
                  // collected, Target is null and the command runs without one.
                  _cmdChain.Transaction = (DB2Transaction)weakTransaction.Target;
              }

              // Executing this text opens the compound block.
              _cmdChain.CommandText = "BEGIN COMPOUND NOT ATOMIC STATIC";
              _cmdChain.ExecuteNonQuery();

              if (bTrace)
                  DB2Trace.PDData1((int)DB2Trace.MethodIds.BeginChain, (int)DB2Trace.Probes.Probe30,
                      (int)DB2Trace.DataTypeIds.BOOL, 0, _bChainStarted);

              // The flag is expected to have been set while BEGIN COMPOUND executed. If it was
              // not, that is traced and the flag is forced on anyway.
              if (!_bChainStarted)
              {
                  ADP.TraceException(new Exception("Chain started not set from CLI"));
              }

              _bChainStarted = true;

              // Both counters start over for the new chain.
              _iChainRequestCount = 0;
              _iChainRequestsCompleteCount = 0;
          }
          finally
          {
              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.BeginChain, 0, cpuTimeBefore);
          }
      }

      internal void CheckChain()
      {
          // Counts a request added to an open chain; outside a chain it does nothing.
          if (!_bChainStarted)
          {
            return;
          }

          _iChainRequestCount++;

          // At _iChainRequestMax requests the chain is closed and reopened, so one very long chain
          // becomes consecutive ones.
          if (_iChainRequestCount >= _iChainRequestMax)
          {
              try
              {
                  EndChain();
              }
              catch (Exception ex)
              {
                  // Only the first failure is kept, so a later one cannot overwrite the original
                  // cause.
                  if (_chainExceptionRoot == null)
                  {///Save the original exception as the inner exception, otherwise it is lost
                      _chainExceptionRoot = ex;
                  }
              }
              // BeginChain runs even if EndChain threw. EndChain clears _bChainStarted before
              // executing, so the restart is not skipped as a duplicate.
              BeginChain();
          }
      }

      public void EndChain()
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.EndChain);

          // While an update batch holds the connection, the chain belongs to it.
          if (_bLockedbyUpdateBatch)
          {
            if (bTrace)
                cpuTimeBefore |= 0x00000001; 
            throw ADP.ConnectionBusyWithUpdateBatch("EndChain");
          }

          // With no open chain there is nothing to end, and the method returns quietly.
          if (!_bChainStarted || _cmdChain == null)
          {
              if (bTrace)
                  cpuTimeBefore |= 0x00000200;
              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.EndChain, 0, cpuTimeBefore);
              return;
          }

          if (bTrace)
              cpuTimeBefore |= 0x00080000;
            
          // State is cleared before executing, so a failing END COMPOUND still leaves the
          // connection outside a chain.
          _bChainStarted = false;
          _iChainRequestCount = 0;
          _iRecordsAffected = -1;

          if (bTrace)
              DB2Trace.PDData1((int)DB2Trace.MethodIds.EndChain, (int)DB2Trace.Probes.Probe10,
                  (int)DB2Trace.DataTypeIds.UINT32, 0, _iChainRequestsCompleteCount);

          _cmdChain.CommandText = "END COMPOUND";
          // The closing statement uses BatchCommandTimeout instead of the chain command's own
          // timeout.
          _cmdChain.CommandTimeout = _iBatchCommandTimeout;
          try
          {
              _cmdChain.ExecuteNonQuery();
          }
          finally
          {
              // Rows affected and warnings are collected in finally, so both are set even when
              // execution throws. m_errors is replaced by the SUCCESS_WITH_INFO diagnostics read
              // from the chain command's statement handle.
              _iRecordsAffected = _cmdChain.m_iRowsAffected;

              if (bTrace)
                  DB2Trace.PDData1((int)DB2Trace.MethodIds.EndChain, (int)DB2Trace.Probes.Probe50,
                      (int)DB2Trace.DataTypeIds.UINT32, 0, _iRecordsAffected);
              
              m_errors = new DB2ErrorCollection();
              IntPtr hHandle = _cmdChain.GetStatementHandle();
              m_errors = DB232.GetDiagErrors(hHandle, DB232.SQL_HANDLE.STMT, DB232.RETCODE.SUCCESS_WITH_INFO, m_errors);
          }

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.EndChain, 0, cpuTimeBefore);
      }

      internal void UpdateChain(int updateBatchSize)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;
          if (bTrace)
              DB2Trace.PDEntry1((int)DB2Trace.MethodIds.UpdateChain, (int)DB2Trace.DataTypeIds.UINT32, 0, updateBatchSize);

          // Opens a chain on demand for the first request of a batch.
          if (!this._bChainStarted)
          {
              if (bTrace)
                  cpuTimeBefore |= 0x00000001;
              this.BeginChain();
          }

          _iChainRequestsCompleteCount++;

          // The count is tested for equality and reset only by BeginChain. With updateBatchSize 3,
          // the third call ends the chain, and the next call opens a new chain and starts counting
          // from 1.
          if (_iChainRequestsCompleteCount == updateBatchSize)
          {
              try
              {
                  if (bTrace)
                      cpuTimeBefore |= 0x00000002;
                  this.EndChain();
              }
              catch (Exception ex)
              {
                    // save the exception so it can be stored and thrown later in the
                    // CloseStatement() function
                  _chainExceptionRoot = ex;
               }
          }

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.UpdateChain, 0, cpuTimeBefore);
          return;
      }

      // Added because DbConnection calls the protected version of
      // BeginDbTransaction
      protected override DbTransaction BeginDbTransaction(IsolationLevel isolevel)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry1((int)DB2Trace.MethodIds.BeginDbTrans, (int)DB2Trace.DataTypeIds.CHAR, 0, isolevel);

          // Routes DbConnection.BeginTransaction calls to the typed overload.
          DbTransaction ret = BeginTransaction(isolevel);

          if (bTrace)
              DB2Trace.PDExit1((int)DB2Trace.MethodIds.BeginDbTrans, 0, cpuTimeBefore,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, ret);

        return ret;
      }

      public DB2Transaction BeginTransaction()
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.BeginTransaction);

          // An isolation level from the connection string takes precedence over _default_isolevel.
          // When both are Unspecified, BeginTransactionObject leaves the current level alone.
          DB2Transaction ret = BeginTransaction(
              (_settingsInternal._iIsoLevel != IsolationLevel.Unspecified)
              ? _settingsInternal._iIsoLevel
              : _default_isolevel);

          if (bTrace)
              DB2Trace.PDExit1((int)DB2Trace.MethodIds.BeginTransaction, 0, cpuTimeBefore,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, ret);

          return ret;
      }

      IDbTransaction IDbConnection.BeginTransaction()
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.DbConnectionBeginTrans);

          IDbTransaction ret = BeginTransaction();

          if (bTrace)
              DB2Trace.PDExit1((int)DB2Trace.MethodIds.DbConnectionBeginTrans, 0, cpuTimeBefore,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, ret);

          return ret;
      }

      public DB2Transaction BeginTransaction(IsolationLevel isolevel)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry1((int)DB2Trace.MethodIds.BeginTransactionIL, (int)DB2Trace.DataTypeIds.CHAR, 0, isolevel);

          // The object built by BeginTransactionObject is always a DB2Transaction.
          DB2Transaction ret = (DB2Transaction)BeginTransactionObject(isolevel);

          if (bTrace)
              DB2Trace.PDExit1((int)DB2Trace.MethodIds.BeginTransactionIL, 0, cpuTimeBefore,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, ret);

          return ret;
      }

      IDbTransaction IDbConnection.BeginTransaction(IsolationLevel isolevel)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry1((int)DB2Trace.MethodIds.DbConnectionBeginTrans1, (int)DB2Trace.DataTypeIds.CHAR, 0, isolevel);
          IDbTransaction ret = BeginTransaction(isolevel);

          if (bTrace)
              DB2Trace.PDExit1((int)DB2Trace.MethodIds.DbConnectionBeginTrans1, 0, cpuTimeBefore,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, ret);

          return ret;
      }

      internal object BeginTransactionObject(IsolationLevel isolevel)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.BeginTransactionObject);

          // Requires exactly Open in the raw state, so an Executing or Fetching bit makes
          // CheckState throw.
          CheckState("BeginTransaction");

          // A collected transaction is rolled back and forgotten first, so the next check finds no
          // live transaction.
          if ((null != weakTransaction) && !weakTransaction.IsAlive)
          {
              RollbackDeadTransaction();
          }
          // Only one live transaction is allowed per connection.
          if ((null != weakTransaction) && weakTransaction.IsAlive)
          {
              throw ADP.ParallelTransactionsNotSupported(this);
          }

          // Unspecified keeps whatever level the connection currently has.
          if (IsolationLevel.Unspecified != isolevel)
          {
              SetIsolationLevel(isolevel);
          }
          DB2Transaction transaction = new DB2Transaction(this);
          // The transaction is started before the wrapper is marked in-transaction and before the
          // weak reference is stored, so a failed start leaves neither set.
          transaction.BeginTransaction();
          _dbcWrapper._isInTransaction = true;
          weakTransaction = new System.WeakReference(transaction);

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.BeginTransactionObject, 0, cpuTimeBefore);

          return transaction;
      }


      [SecuritySafeCritical]
      public override void ChangeDatabase(String value)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry1((int)DB2Trace.MethodIds.ChangeDB, (int)DB2Trace.DataTypeIds.CHAR, 0, value);

          if (!this.IsOpen)
          {
              throw ADP.OpenConnectionRequired("ChangeDatabase", state);
          }

          // Blank names are rejected before anything is closed.
          if ((null == value) || (0 == value.Trim().Length))
          {
              throw ADP.EmptyDatabaseName();
          }

          DB2Permission.Demand();

          if ((weakTransaction != null) && (!weakTransaction.IsAlive))
          {
              RollbackDeadTransaction();
          }

          // database_ori holds the database value exactly as written in the string; that text is
          // what gets replaced.
          string onValue = _connSettings.database_ori; //Save original key=value
          // The current handle is released before reconnecting, and both string forms are saved so
          // they can be restored.
          DisposeClose();
          string oldConnStr = connectionString;
          string oldNormalizedConnStr = normalizedConnStr;

          // String.Replace changes every occurrence of the old text anywhere in the string. With
          // database_ori "SAMPLE" and value "TEST", "DATABASE=SAMPLE;UID=u" becomes
          // "DATABASE=TEST;UID=u". The normalized form is matched in upper case.
          connectionString = connectionString.Replace(onValue, value);
          normalizedConnStr = normalizedConnStr.Replace(onValue.ToUpperInvariant(), value.ToUpperInvariant());
          if (bTrace)
              DB2Trace.PDData1((int)DB2Trace.MethodIds.ChangeDB, (int)DB2Trace.Probes.Probe20,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, RemoveConnectionStringPassword(connectionString, true));

          try
          {
              // database_ori moves to the new name only after Open succeeds.
              Open();
              _connSettings.database_ori = value;
          }
          catch (System.Exception e)
          {
              // On failure, both strings are restored and the old database reopened before the
              // exception is rethrown. If that reopen fails as well, its exception propagates
              // instead.
              connectionString = oldConnStr;
              normalizedConnStr = oldNormalizedConnStr;
              Open();
              throw e;
          }

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.ChangeDB, 0, cpuTimeBefore);
      }

      internal void CheckState(string method)
      {
          // Compares the raw state, so any sub-state bit counts as not open.
          if (ConnectionState.Open != state)
          {
              throw ADP.OpenConnectionRequired(method, state);
          }
      }

      object ICloneable.Clone()
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.CloneIClone);

          // Copies the strings, parsed settings, SQL-type caches, password flags, the dead flag
          // and ResultSetAsReturnValue into a new closed connection with its own wrapper. Handles,
          // transactions and client information are not copied.
          DB2Connection clone = new DB2Connection();
          clone.connectionString = this.connectionString;
          clone.normalizedConnStr = this.normalizedConnStr;

          this._connSettings.Copy(clone._connSettings);
          this._settingsInternal.Copy(clone._settingsInternal);
          clone.supportedSQLTypes = this.supportedSQLTypes;
          clone.testedSQLTypes = this.testedSQLTypes;
          clone.hidePassword = this.hidePassword;
          clone.hidePasswordAlways = this.hidePasswordAlways;
          clone._connectionIsDead = this._connectionIsDead;
          // The clone's wrapper is initialized here because its string was assigned to the fields
          // directly, bypassing the setter that normally does this.
          clone._dbcWrapper.InitDBCWrapper();
          clone._bResultSetAsReturnValue = this._bResultSetAsReturnValue;
          


          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.CloneIClone, 0, cpuTimeBefore);

          return clone;
      }


      public override void Close()
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;
          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.DbConnectionClose);

          // The whole close runs under the mutex, so concurrent Close calls on one object are
          // serialized.
          GetLatch("DB2Connection.Close");
          try
          {
              // Closing an already closed connection does nothing and raises no event.
              if (ConnectionState.Closed != state)
              {
                  DisposeClose();
                  // StateChange is raised after the handle has been released.
                  OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
              }
          }
          finally
          {    
              ReleaseLatch("DB2Connection.Close");
          }

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.DbConnectionClose, 0, cpuTimeBefore);
      }

      /// <summary>
      /// The first command creates a 10-slot array. Each later command takes the first null slot,
      /// or the first slot whose command has been collected. When all slots are live, the array
      /// grows by 10.
      /// </summary>
      internal void AddCommand(DB2Command value)
      {
          if (null == weakCommandCache)
          {
              weakCommandCache = new System.WeakReference[10];
              weakCommandCache[0] = new System.WeakReference(value);
          }
          else
          {
              int index;
              int count = weakCommandCache.Length;
              for (index = 0; index < count; index++)
              {
                  System.WeakReference wr = weakCommandCache[index];
                  if (null == wr)
                  {
                      weakCommandCache[index] = new System.WeakReference(value);
                      return;
                  }
                  if (!wr.IsAlive)
                  {
                      wr.Target = value;
                      return;
                  }
              }
              // For example, 10 live commands produce a 20-slot array with the new command at
              // index 10.
              System.WeakReference[] tmp = new System.WeakReference[count + 10];
              for (index = 0; index < count; index++)
              {
                  tmp[index] = weakCommandCache[index];
              }
              tmp[count] = new System.WeakReference(value);
              weakCommandCache = tmp;
          }
      }

      /// <summary>
      /// Clears the target of the matching slot but keeps the slot object, so AddCommand can reuse
      /// it through IsAlive. The scan stops at the first null slot, which marks the unused tail.
      /// </summary>
      internal void RemoveCommand(DB2Command value)
      {
          if (null != weakCommandCache)
          {
              for (int i = 0, count = weakCommandCache.Length; i < count; ++i)
              {
                  System.WeakReference wr = weakCommandCache[i];
                  if (null != wr)
                  {
                      if (value == (DB2Command)wr.Target)
                      {
                          wr.Target = null;
                          break;
                      }
                  }
                  else
                  {
                      break;
                  }
              }
          }
      }
      /// <summary>
      /// Has the wrapper roll back the abandoned work, then drops the reference. A call with no
      /// reference is traced but still reaches the wrapper.
      /// </summary>
      private void RollbackDeadTransaction()
      {
        if (weakTransaction == null)
           ADP.TraceException(new Exception("Odbc.DB2Connection:: RollbackDeadTransaction called when weakTransaction null"));

          _dbcWrapper.RollbackDeadTransaction();
          weakTransaction = null;
      }

      private void CommandRecover()
      {
          // Asks each live command to recover. If all succeed, masking state with Open clears the
          // Executing and Fetching bits. One failure stops the loop and leaves state as it was, as
          // does having no tracked commands.
          if (null != weakCommandCache)
          {
            bool closeCompleted = true;
            int count = weakCommandCache.Length;
            for (int index = 0; index < count; index++)
            {
                System.WeakReference wr = weakCommandCache[index];
                if (null != wr)
                {
                    DB2Command command = (DB2Command)wr.Target;
                    if ((null != command) && wr.IsAlive)
                    {
                        closeCompleted = command.RecoverFromConnection();

                        if (!closeCompleted)
                            break;
                    }
                }
                else
                {
                    break;
                }
            }
            if (closeCompleted)
                state &= ConnectionState.Open;
          }
      }

      /// <summary>
      /// Queries the DEAD attribute only when the connection is not already marked dead, has a
      /// non-zero state and has a handle; otherwise it returns false. A DEAD.YES answer marks the
      /// connection dead and in error, so the next release takes the error path.
      /// </summary>
      [SecuritySafeCritical]
      private Boolean ConnectionIsAlive()
      {
          DB232.RETCODE retcode;
          int stringLengthInBytesNotIncludingNullTerminator = 0;
          int data;
          bool alive = false;


          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.ConnIsAlive);

          if (!_connectionIsDead && (0 != (int)state) && _dbcWrapper._dbc != IntPtr.Zero)
          {
              alive = true;
              retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc,
                                           (int)DB232.SQL_ATTR.DEAD,
                                           _buffer.Ptr,
                                           _buffer.Length,
                                           out stringLengthInBytesNotIncludingNullTerminator);

              // If the query itself fails, the connection is still treated as alive.
              if (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
              {
                  data = Marshal.ReadInt32(_buffer.Ptr);
                  if (data == (int)DB232.SQL_DEAD.YES)
                  {
                      _bError = true;
                      _connectionIsDead = true;
                      alive = false;
                  }
              }
          }

          if (bTrace)
              DB2Trace.PDExit1((int)DB2Trace.MethodIds.ConnIsAlive, 0, cpuTimeBefore,
                  (int)DB2Trace.DataTypeIds.BOOL, 0, alive);

          return alive;
      }

      protected override DbCommand CreateDbCommand()
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.CreateDBCommand);

          // Both factory methods return a command with empty text bound to this connection.
          DbCommand ret = new DB2Command(string.Empty, this);

          if (bTrace)
              DB2Trace.PDExit1((int)DB2Trace.MethodIds.CreateDBCommand, 0, cpuTimeBefore,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, ret);

          return ret;
      }

      public DB2Command CreateCommand()
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionCreateCommand);

          DB2Command ret = new DB2Command(string.Empty, this);

          if (bTrace)
              DB2Trace.PDExit1((int)DB2Trace.MethodIds.DB2ConnectionCreateCommand, 0, cpuTimeBefore,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, ret);

          return ret;
      }

      IDbCommand IDbConnection.CreateCommand()
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.DbConnCreateCommand);

          IDbCommand ret = CreateCommand();

          if (bTrace)
              DB2Trace.PDExit1((int)DB2Trace.MethodIds.DbConnCreateCommand, 0, cpuTimeBefore,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, ret);

          return ret;
      }

      protected override void Dispose(bool disposing)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry1((int)DB2Trace.MethodIds.Dispose, (int)DB2Trace.DataTypeIds.BOOL, 0, disposing);
          // Managed cleanup closes the connection, forgets both strings and frees the native
          // buffers. Exceptions from these steps are swallowed, so this part of Dispose never
          // throws.
          if (disposing)
          {
              try
              {
                  Close();
                  connectionString = null;
                  normalizedConnStr = null;
                  if (null != _buffer)
                  {
                      _buffer.Dispose();
                      _buffer = null;
                  }
                  if (null != _convBuffer)
                  {
                      _convBuffer.Dispose();
                      _convBuffer = null;
                  }
              }
              catch
              {
              }

          }
          // Runs for both disposing and finalizing calls, then suppresses finalization.
          base.Dispose(disposing);
          GC.SuppressFinalize(this);

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.Dispose, 0, cpuTimeBefore);
      }

      internal void DisposeClose()
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.DisposeClose);

          // An open chain is ended first. An exception from EndChain propagates and stops the rest
          // of the close.
          if (_bChainStarted)
          {
              EndChain();
          }
          if (null != weakTransaction)
          {
              System.IDisposable transaction = (System.IDisposable)weakTransaction.Target;
              // A live transaction is disposed; a collected one is rolled back through the
              // wrapper.
              if ((null != transaction) && weakTransaction.IsAlive)
              {
                  transaction.Dispose();
              }
              else if (!weakTransaction.IsAlive)
              {
                  RollbackDeadTransaction();
              }
          }
          if (null != weakCommandCache)
          {
              int count = weakCommandCache.Length;
              for (int index = 0; index < count; index++)
              {
                  System.WeakReference wr = weakCommandCache[index];
                  if (null != wr)
                  {
                      DB2Command command = (DB2Command)wr.Target;
                      if ((null != command) && wr.IsAlive)
                      {
                          // On a dead connection each command is flagged Canceling before
                          // CloseFromConnection runs.
                          if (!this.IsAlive)
                              command.Canceling = true;

                          command.CloseFromConnection();
                      }
                  }
                  else
                  {
                      // A null slot marks the unused tail of the array.
                      break;
                  }
              }
          }

          if (null != _xmlSchemaCommand)
          {
              if (!this.IsAlive)
                  _xmlSchemaCommand.Canceling = true;

              _xmlSchemaCommand.CloseFromConnection();
          }

          // The default level is restored only when the connection is alive and not in error,
          // since setting it needs a working handle.
          if (_current_isolevel != _default_isolevel)
          {
            if (this.IsAlive && !_bError)
                this.SetIsolationLevel(_default_isolevel);
          }

          //Update the SetiInfo bit mask in ConnWrapper
          if (_SetiInfoStruct.bitMask != 0)
          {
              // Pending client-information bits are copied to the pool's wrapper object, which
              // outlives this close.
              if (_dbcWrapper._pConn != null)
                  ((DB2ConnPool.DB2ConnWrapper)_dbcWrapper._pConn)._SetiInfoBitMask = _SetiInfoStruct.bitMask;
          }

          // _bError and _bFlushPool tell CloseAndRelease how to dispose of the handle.
          DB232.RETCODE retcode = _dbcWrapper.CloseAndRelease(_bError,
                                         _bFlushPool);

          if (null != _buffer)
          {
              _buffer.Dispose();
              _buffer = null;
          }
          if (null != _convBuffer)
          {
              _convBuffer.Dispose();
              _convBuffer = null;
          }

          // The ANSI cache belongs to the closed session and is cleared.
          cached_ANSIFlag = false;
          // The state becomes Closed before any release error is raised, so a throw here still
          // leaves the object closed.
          state = System.Data.ConnectionState.Closed;

          if (retcode != DB232.RETCODE.SUCCESS)
          {
              HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
          }

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.DisposeClose, (int)retcode, cpuTimeBefore);
      }

      /// <summary>
      /// Reads an integer attribute into _buffer and returns it. With no handle the result is
      /// INVALID_HANDLE. On any non-SUCCESS code, HANDLER.THROW goes through HandleError; every
      /// other handler gets -1.
      /// </summary>
      [SecuritySafeCritical]
      internal int GetConnectAttr(DB232.SQL_ATTR attribute, DB232.HANDLER handler)
      {
          DB232.RETCODE retcode;
          int stringLengthInBytesNotIncludingNullTerminator = 0;
          if (_dbcWrapper._dbc != IntPtr.Zero)
          {
              try
              {
                  retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc,
                                           (int)attribute,
                                           _buffer.Ptr,
                                           _buffer.Length,
                                           out stringLengthInBytesNotIncludingNullTerminator);
              }
              catch (Exception e)
              {
                  // Thread aborts are recorded on the wrapper, as in the rounding-mode setter, and
                  // retcode becomes ERROR.
                  if (e is System.Threading.ThreadAbortException && (_dbcWrapper != null))
                  {
                      _dbcWrapper._bThreadAborted = true;
                  }
                  DB2ConnPool.HandleUnknownErrors("GetConnectAttr:  " + attribute.ToString(), e, true);
                  retcode = DB232.RETCODE.ERROR;
              }
          }
          else
              retcode = DB232.RETCODE.INVALID_HANDLE;

          // SUCCESS_WITH_INFO also takes this branch. With THROW it raises InfoMessage through
          // HandleError without throwing, and the method then returns -1.
          if (retcode != DB232.RETCODE.SUCCESS)
          {
              if (handler == DB232.HANDLER.THROW)
                  HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
              return -1;
          }
          else
              return System.Runtime.InteropServices.Marshal.ReadInt32(_buffer.Ptr);
      }

      /// <summary>
      /// Fills _buffer through SQLGetInfoW and returns the reported byte length; callers decode the
      /// buffer themselves, halving the length for UTF-16 text. Any non-SUCCESS code goes to
      /// HandleError. SUCCESS_WITH_INFO only raises InfoMessage, so the length is still returned.
      /// </summary>
      [SecuritySafeCritical]
      internal int GetInfo(DB232.SQL_INFO info)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.GetInfo);

          DB232.RETCODE retcode;
          Int16 stringLengthIns = 0;
          if (_dbcWrapper._dbc != IntPtr.Zero)
          {
              if (bTrace)
                  DB2Trace.PDData1((int)DB2Trace.MethodIds.GetInfo, (int)DB2Trace.Probes.Probe10,
                      (int)DB2Trace.DataTypeIds.BIGINT, 0, _dbcWrapper._dbc);

              retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetInfoW(_dbcWrapper._dbc,
                                  (Int16)info,
                                   _buffer.Ptr,
                                   (Int16)_buffer.Length,
                                    out stringLengthIns);

              if (bTrace)
                  DB2Trace.PDData1((int)DB2Trace.MethodIds.GetInfo, (int)DB2Trace.Probes.Probe100,
                      (int)DB2Trace.DataTypeIds.UINT32, 0, retcode);
          }
          else
              retcode = DB232.RETCODE.INVALID_HANDLE;

          if (retcode != DB232.RETCODE.SUCCESS)
          {
              HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
          }

          if (bTrace)
              DB2Trace.PDExit1((int)DB2Trace.MethodIds.GetInfo, 0, cpuTimeBefore,
                  (int)DB2Trace.DataTypeIds.UINT32, 0, stringLengthIns);

          return (int)stringLengthIns;
      }

      /// <summary>
      /// Shorthand that always flags the connection in error if it turns out to be dead.
      /// </summary>
      internal System.Exception HandleErrorNoThrow(IntPtr hHandle, DB232.SQL_HANDLE hType,
                                   DB232.RETCODE retcode)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.HandleErrorNoThrow);

          try
          {
              return HandleErrorNoThrow(hHandle, hType, retcode, true);
          }
          finally
          {
              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.HandleErrorNoThrow, 0, cpuTimeBefore);
          }
      }

      /// <summary>
      /// Turns a CLI return code into an exception without throwing it. SUCCESS gives null;
      /// SUCCESS_WITH_INFO raises InfoMessage and gives null; INVALID_HANDLE gives InvalidHandle;
      /// any other code builds an exception from the handle's diagnostics.
      /// </summary>
      internal System.Exception HandleErrorNoThrow(IntPtr hHandle, DB232.SQL_HANDLE hType,
                                   DB232.RETCODE retcode, bool markForCleanup)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.HandleErrorNoThrow);

          try
          {
              switch (retcode)
              {
                  case DB232.RETCODE.SUCCESS:
                      break;
                  case DB232.RETCODE.SUCCESS_WITH_INFO:
                      // Diagnostics are fetched only when a listener exists.
                      if (null != infoMessageEventHandler)
                      {
                          DB2ErrorCollection collection = DB232.GetDiagErrors(hHandle, hType, retcode);
                          OnInfoMessage(new DB2InfoMessageEventArgs(collection));
                      }
                      break;
                  case DB232.RETCODE.INVALID_HANDLE:
                      return ODC.InvalidHandle();
                  default:
                      DB2ErrorCollection err = DB232.GetDiagErrors(hHandle, hType, retcode);
                      System.Exception e;
                      int nativeError = 0;
                      string errorMsg = null;
                      bool bDBTypeException = false;

                      // The loop keeps the last record's message and native code for the checks
                      // below. Every record still goes into the exception.
                      foreach (DB2Error error in err)
                      {
                          errorMsg = error.Message;
                          nativeError = error.NativeError;
                      }
                      // Native errors -1224 and -1226 mark the connection in error; -1224 also
                      // asks for the pool to be flushed on release.
                      if (nativeError == -1224 || nativeError == -1226)
                      {
                          this._bError = true;
                          if (nativeError == -1224)
                              _bFlushPool = true;
                      }
                      // Native error -998 whose message contains "15" in double quotes becomes
                      // DB2NotInTransactionException and marks the connection in error.
                      if (nativeError == -998 && errorMsg != null && errorMsg.IndexOf("\"15\"") != -1)
                      {
                          this._bError = true;
                          e = new DB2NotInTransactionException(err, retcode);
                      }
                      else if (nativeError == -713 && errorMsg != null && errorMsg.IndexOf("DECFLOAT") != -1)
                      {
                          // Native error -713 whose message mentions DECFLOAT becomes
                          // DB2RoundingModeException.
                          e = new DB2RoundingModeException(err, retcode);
                      }
                      else if (_connSettings._bTrusted && ((nativeError == -20361 || nativeError == -30082 || nativeError == -1046 || nativeError == -567) || (errorMsg != null && errorMsg.IndexOf("=HY009") != -1)))
                      {
                          // For trusted connections, one of the listed native codes, or a message
                          // containing "=HY009", closes the connection at once. bDBTypeException
                          // then keeps the dead-connection cleanup below from running.
                          this.Close();
                          e = new DB2Exception(err, retcode);
                          bDBTypeException = true;
                      }
                      else if (nativeError == -1531)
                      {
                          e = new DB2Exception(err, retcode);
                          // -1531 also skips the dead-connection cleanup, without closing.
                          bDBTypeException = true;
                      }
                      else
                      {
                          e = new DB2Exception(err, retcode);
                      }

                      // For other errors, a connection the CLI reports dead is closed once,
                      // guarded by _bCleaningUpOnError. markForCleanup decides whether it is also
                      // flagged in error.
                      if (!ConnectionIsAlive() && !_bCleaningUpOnError && !(bDBTypeException))
                      {
                          if (markForCleanup)
                          {
                              this._bError = true;
                          }
                          _bCleaningUpOnError = true;
                          // With error collection on, DB2 errors raised while closing are appended
                          // to the original exception's error list, which is returned at once.
                          // Other close failures go to the pool's handler.
                          if (_bErrorCollection)
                          {
                            try
                            {
                              Close();
                            }
                            catch (System.Exception ex)
                            {
                                //Errors raised while closing are appended to the original exception
                                if (ex is DB2Exception)
                                {
                                    DB2Exception e2 = (DB2Exception)ex;

                                    foreach (DB2Error err1 in ((DB2Exception)e2).Errors)
                                    {
                                        ((DB2Exception)e).Errors.Add(new DB2Error(err1.Message, err1.SQLState, err1.NativeError, err1.RowNumber));
                                      }
                                      return e;

                                    }
                                else
                                {
                                    string lowLevelErr = "Connection close trapped in DB2Connection.HandleErrorNoThrow";
                                    DB2ConnPool.HandleUnknownErrors(lowLevelErr, ex, true);
                                }
                            }
                          }
                          else
                          {
                            Close();
                          }
                          // The flush request is cleared after the close has used it.
                          _bFlushPool = false;
                      }
                      return e;
              }
              return null;
          }
          finally
          {
              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.HandleErrorNoThrow, 0, cpuTimeBefore);
          }
      }

      /// <summary>
      /// Static form for callers that may have no connection. It applies only the -998 special
      /// case, and closes a dead connection only when pConn is supplied.
      /// </summary>
      internal static System.Exception HandleErrorStatic(IntPtr hHandle, DB232.SQL_HANDLE hType,
                                   DB232.RETCODE retcode, DB2Connection pConn)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnStaticHandleError);

          try
          {
              switch (retcode)
              {
                  case DB232.RETCODE.SUCCESS:
                      break;
                  case DB232.RETCODE.SUCCESS_WITH_INFO:
                      if (pConn != null && null != pConn.infoMessageEventHandler)
                      {
                          DB2ErrorCollection collection = DB232.GetDiagErrors(hHandle, hType, retcode);
                          pConn.OnInfoMessage(new DB2InfoMessageEventArgs(collection));
                      }
                      break;
                  case DB232.RETCODE.INVALID_HANDLE:
                      return ODC.InvalidHandle();
                  default:
                      DB2ErrorCollection err = DB232.GetDiagErrors(hHandle, hType, retcode);
                      System.Exception e;
                      int nativeError = 0;
                      string errorMsg = null;

                      foreach (DB2Error error in err)
                      {
                          errorMsg = error.Message;
                          nativeError = error.NativeError;
                      }
                      if (nativeError == -998 && errorMsg != null && errorMsg.IndexOf("\"15\"") != -1)
                      {
                          if (pConn != null)
                              pConn._bError = true;
                          e = new DB2NotInTransactionException(err, retcode);
                      }
                      else
                      {
                          e = new DB2Exception(err, retcode);
                      }

                      if (pConn != null)
                      {
                          // Unlike the instance version, the connection is always marked in error
                          // before it is closed.
                          if (!pConn.ConnectionIsAlive() && !pConn._bCleaningUpOnError)
                          {
                              pConn._bError = true;
                              pConn._bCleaningUpOnError = true;
                              pConn.Close();
                          }
                      }
                      return e;
              }
              return null;
          }
          finally
          {
              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnStaticHandleError, 0, cpuTimeBefore);
          }
      }

      /// <summary>
      /// Throws whatever HandleErrorNoThrow builds. Success and warnings return normally.
      /// </summary>
      internal void HandleError(IntPtr hHandle, DB232.SQL_HANDLE hType,
                                DB232.RETCODE retcode)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionInternalOperation19);

          System.Exception e = HandleErrorNoThrow(hHandle, hType, retcode);

          if (null != e)
          {
              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionInternalOperation19, 1, cpuTimeBefore);
              throw e;
          }
          else
          {
              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionInternalOperation19, 0, cpuTimeBefore);
          }

      }

      internal bool InsertStmtListLink(IntPtr pNewItem, ref IntPtr pListLock)
      {
          // Forwards to the wrapper, which owns the statement list and its lock.
          return (_dbcWrapper.InsertStmtListLink(pNewItem, ref pListLock));
      }

      internal void OnInfoMessage(DB2InfoMessageEventArgs args)
      {
          // Listener exceptions are traced and swallowed, so a throwing handler cannot break the
          // operation that produced the message.
          if (null != infoMessageEventHandler)
          {
              try
              {
                  infoMessageEventHandler(this, args);
              }
              catch (Exception e)
              {
                  //ignore exceptions from Connection events
                  ADP.TraceException(e);
              }
          }
      }
      protected override void OnStateChange(StateChangeEventArgs scevent)
      {
          // The local copy keeps a concurrent unsubscribe from nulling the delegate between the
          // check and the call.
          StateChangeEventHandler handler = stateChangeEventHandler;
          if (null != handler)
          {
              handler(this, scevent);
          }
      }

      [SecuritySafeCritical]
      public override void Open()
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;
          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.DB2ConnectionOpen);

          // Opening twice throws; any open sub-state counts as open.
          if (ConnectionState.Closed != State)
          {
              throw ADP.ConnectionAlreadyOpen(State);
          }

          // Without a string, only attach mode may continue. A null string is first sent through
          // the setter so the attach parse happens.
          if (ADP.IsEmpty(connectionString) && !_bAttach)
          {
              throw ADP.NoConnectionString();
          }
          else if (null == connectionString)
          {
              // Attach mode with no string set yet: set up the attach path as the constructor does.
              ConnectionString = string.Empty;
          }

          // The raw text is limited to 1024 characters, just as the setter limits the normalized
          // one.
          if (connectionString.Length > 1024)
          {
              throw ODC.ConnectionStringTooLong();
          }

          // The shared permission is demanded first, then the per-string permission built below.
          DB2Permission.Demand();

          // The following will throw an exception if the keywords used
          // in the connection string are not supported by the underlying
          // provider
          DB2Permission _permission = new DB2Permission(PermissionState.None);

          // Synonym processing is skipped in the keyword check when the parsed settings ask for
          // it.
          if (_connSettings._bSkipSynonymProcessing == true)
            _permission.AddWithSkipSynonymProcessing(connectionString, "", KeyRestrictionBehavior.AllowOnly);
          else
            _permission.Add(connectionString, "", KeyRestrictionBehavior.AllowOnly);

          _permission.Demand();

          // The scratch buffer is created once per open and lives until DisposeClose frees it.
          if (null == _buffer)
          {
              _buffer = new CNativeBuffer(1024);
          }

          // The wrapper attaches to the shared pool only once, calling GetDB2ConnPool at the same
          // time.
          if (_dbcWrapper._pConnPool == null)
          {
            _dbcWrapper._pConnPool = g_ConnPool;
            g_ConnPool.GetDB2ConnPool();
          }

          if (!IsOpen)
          {
              // Open the database, but don't connect yet. Memory and handles
              // have been allocated, error / connection attributes have been set
              _dbcWrapper._dbc = _dbcWrapper._pConnPool.Open(this, ref normalizedConnStr, ref _connSettings, ref _dbcWrapper._pConn);

              // A fresh handle starts not dead, not cleaning up and not in error.
              _connectionIsDead = false;
              _bCleaningUpOnError = false;
              _bError = false;
              _dbcWrapper._isOpen = true;
              // A string that does not persist its password has it replaced by asterisks as soon
              // as the connection opens, and the getter hides it from then on.
              if (!_connSettings._bPersist)
              {
                hidePassword = true;
                connectionString = RemoveConnectionStringPassword(connectionString, true);
              }

              _iServerCP = _connSettings._iServerCP;

              _dbcWrapper._bThreadAborted = this._bThreadAborted;
              // State becomes Open before the post-open steps, because ServerVersion and the
              // rounding-mode setter below require it.
              state = ConnectionState.Open;

              if (DB2ConnPool.InDesignTime)
              { //Otherwise VsToolsFilter is cached and only read from registry once
                  VsToolsFilter = DB2ConnPool.GetVsToolsFilter(ConnectionString);
              }
              else
              {
                  if (!String.IsNullOrEmpty(_connSettings._szInternalProperty9))
                      VsToolsFilter = DB2ConnPool.ParseInternalProperty9(_connSettings._szInternalProperty9);
              }

              // add connection.  This has to be done within the exclusive region
              // otherwise GC can choose to run finalize on this connection
              //and disconnect it
              if (_dbcWrapper._pListLock != IntPtr.Zero)
              {
                  if (bTrace)
                      DB2Trace.PDData1((int)DB2Trace.MethodIds.DB2ConnectionOpen, (int)DB2Trace.Probes.Probe88,
                          (int)DB2Trace.DataTypeIds.BIGINT, 0, _dbcWrapper._pListLock);
                  IntPtr pListLock = _dbcWrapper._pListLock;

                  // Takes a spin flag at offset 8 of the list-lock block by swapping it from zero
                  // to one, waiting until the flag is free before the writes below.
                  while (SafeNativeMethods.InterlockedCompareExchange(ADP.IntPtrOffset(pListLock, 8), (IntPtr)1, IntPtr.Zero) != IntPtr.Zero)
                  {
                    // Sleep(0) yields the rest of the time slice between attempts.
                    System.Threading.Thread.Sleep(0);
                  }
                  {
                    if (bTrace)
                        DB2Trace.PDData1((int)DB2Trace.MethodIds.DB2ConnectionOpen, (int)DB2Trace.Probes.Probe89,
                            (int)DB2Trace.DataTypeIds.CHAR, 0, "PROBE ONLY");
                  }
                  try
                  { // modify first item in stmt_list within lock so that the first and last link
                      Marshal.WriteIntPtr(_dbcWrapper._pListLock, 16, IntPtr.Zero);// are same on a brand new connection
                  }
                  finally
                  {
                      // The flag is cleared in finally, so a failed write cannot leave other
                      // threads spinning.
                      Marshal.WriteIntPtr(pListLock, 8, IntPtr.Zero);
                  }
              }

              //Set rollback-flag to true if the target server is VM/VSE
              if (this.eServerType == DB2ServerTypes.DB2_VM_VSE)
              {
                  DB2ConnPool.DB2ConnWrapper pTemp = (DB2ConnPool.DB2ConnWrapper)_dbcWrapper._pConn;
                  pTemp._bRollbackOnDisconnect = true;
              }

              DB2ConnPool.HandleDebuggerSupportAfterOpen(this);
          }
          // Reading ServerVersion here fills the wrapper's cache right after connecting, and
          // throws if the version cannot be read.
          string ServerVersion = this.ServerVersion;

          // StateChange fires once the connection is usable, before the rounding-mode reset and
          // monitoring run.
          if (null != stateChangeEventHandler)
          {
              OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
          }
          try
          {
              if (_connSettings._bEnsureDefaultDFRM)
              {//Reset DFRM to Half-even, the default rounding mode.  Needed for connection pooling
                  this.DecimalFloatRoundingMode = IBM.Data.DB2Types.DB2RoundingMode.HalfEven;
              }
          }
          catch (Exception e)
          {
              throw e;
          }

          try
          {//Set ConnectionString property starts connection monitoring
              if (DB2ConnPool.IsCscInitialized)
              {
                  if(_dbcWrapper != null && _dbcWrapper.cscConn != null)
                  {
                      if (_isConnFromPool)
                      { //There connection is not new.  Just update the connection object
                          _dbcWrapper.cscConn.conn = this;
                      }
                      else
                      {
                          _dbcWrapper.cscConn.DoPostConnProcessing();
                          if (_dbcWrapper.cscConn.cscConnInfo.token == -1)
                          {//Connection monitoring was not enabled, for example, CSC logging is full.
                              _dbcWrapper.cscConn.conn = null;
                              _dbcWrapper.cscConn = null;
                          }
                      }
                  }
              }
          }
          catch (Exception e)
          {
              if (bTrace)
                  DB2Trace.PDData1((int)DB2Trace.MethodIds.DB2ConnectionOpen, (int)DB2Trace.Probes.ProbeOnly21,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, "Monitoring exception");

              // Monitoring failures are traced and never make Open fail.
              ADP.TraceException(e);
          }

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.DB2ConnectionOpen, 0, cpuTimeBefore);
      } //~Open()

      internal void OpenNull(DB2Context.DB2ContextInternal context)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.OpenNull);

          // Marks the connection so that readers opened on it are registered with the given
          // context through AddRsRef. It then opens with a fixed string that turns pooling off.
          _bNullConnect = true;
          this.contextInternal = context;
          this.ConnectionString = "DATABASE=NULLCONNECT;UID=STP;POOLING=FALSE";
          this.Open();

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.OpenNull, 0, cpuTimeBefore);
      }

      public override void EnlistTransaction(System.Transactions.Transaction txn)
      {
          // Both public enlist methods share one path that accepts either transaction type.
          EnlistDistributedTransaction2(txn);
      }

      public void EnlistDistributedTransaction(ITransaction iTxn)
      {
          EnlistDistributedTransaction2(iTxn);
      }

       /// <summary>
       /// Enlists in the specified transaction as a distributed transaction.
       /// </summary>
       [SecuritySafeCritical]
      private void EnlistDistributedTransaction2(object iTxn)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry1((int)DB2Trace.MethodIds.EnlistDistributedTransaction, (int)DB2Trace.DataTypeIds.CHAR, 0, iTxn);

          DB232.RETCODE retcode;
          DB2ConnPool.DB2ConnWrapper newConnWrapper = null;
          DB2ConnPool.DB2ConnPoolWrapper pConnPool = null;
          Guid currentXid = System.Guid.Empty;
          Object dtc = iTxn;

          //If the connection is already enlisted in the given transaction, simply return
          //If the connection is already enlisted in another transaction, raise an exception
          if (this._bIsEnlistedInDTC && iTxn != null)
          {
              // Enlisting again in the same ambient transaction is a no-op; any other transaction
              // throws Reenlist.
              if (IsEnlistedTransaction(dtc))
              {
                  return;
              }
              throw ADP.Reenlist();
          }

          CheckState("EnlistDistributedTransaction");

          //in terms of CLI, adding pTxn makes it a distributed transaction
          //regardless of whether BeginTransaction was called or not, and
          //BeginTransaction / EndTransaction are expected to be executed
          //automatically for the application
          if (_dbcWrapper._isInTransaction || !DB2ConnPool.IsXAConnection(_dbcWrapper._pConn))
          {
              // Enlistment is refused with a -998 error and SQL state 58005 when a local
              // transaction is active or the pooled connection is not an XA connection.
              const int EnlistInvalid = -998;//SQL-0998C 
              const string EnlistInvalidSS = "58005";

              string msg = Res.GetString(ODC.GetCultureInfo(),
                 "DB2_NotInTransaction");

              DB2ErrorCollection err = new DB2ErrorCollection();
              err.Add(new DB2Error(msg, EnlistInvalidSS, EnlistInvalid));
              throw new DB2Exception(err, DB232.RETCODE.ERROR);
          }

          if (iTxn != null)
          {
              // An EnterpriseServices transaction takes its id from ContextUtil. A
              // System.Transactions one is converted to its DTC transaction and identified by
              // DistributedIdentifier.
              if (iTxn is System.EnterpriseServices.ITransaction)
              {
                  currentXid = System.EnterpriseServices.ContextUtil.TransactionId;
              }
              else
              {
                  dtc = System.Transactions.TransactionInterop.GetDtcTransaction((System.Transactions.Transaction)iTxn);
                  currentXid = ((System.Transactions.Transaction)iTxn).TransactionInformation.DistributedIdentifier;
              }
          }
          // A connection with no commands and no pinned session options may be swapped for a
          // pooled connection that already carries the same transaction id.
          if (weakCommandCache == null && canChangeConnUnderCovers)
          {
              pConnPool = ((DB2ConnPool.DB2ConnWrapper)_dbcWrapper._pConn)._pPool;
              pConnPool.LockPool();
              try
              {
                  // The pool lock is held only around the search and the update, and is released
                  // in finally even when they throw.
                  pConnPool.FindConnWrapperWithSameXID(currentXid,
                        (DB2ConnPool.DB2ConnWrapper)_dbcWrapper._pConn, ref newConnWrapper);
              }
              catch (Exception e)
              {
                  throw e;
              }
              finally
              {
                  pConnPool.UnlockPool();
              }
              if (newConnWrapper != null)
              {
                  // The current handle goes back to the pool first, then the found wrapper is
                  // marked in use and its handle adopted. This path returns without setting
                  // ENLIST_IN_DTC or _bIsEnlistedInDTC.
                  _dbcWrapper._pConnPool.Close(_dbcWrapper._pConn, _bError, _bFlushPool);
                  pConnPool.LockPool();
                  try
                  {
                      pConnPool.UpdatePool(newConnWrapper);
                  }
                  catch (Exception e)
                  {
                      throw e;
                  }
                  finally
                  {
                      pConnPool.UnlockPool();
                  }
                  newConnWrapper._bInuse = true;
                  this._dbcWrapper._pConn = newConnWrapper;

                  this._dbcWrapper._dbc = newConnWrapper._hDbc;

                  if (bTrace)
                      DB2Trace.PDExit((int)DB2Trace.MethodIds.EnlistDistributedTransaction, 0, cpuTimeBefore);
                  return;
              }
          }

          // The IUnknown pointer is generated by marshalling the transaction interface.
          // With this pointer, enlisting in the transaction is accomplished.

          IntPtr iUnk = IntPtr.Zero;
          try
          {
              if (dtc != null)
              {
                  // The IUnknown pointer is passed to ENLIST_IN_DTC. A null transaction passes a
                  // null pointer and leaves _bIsEnlistedInDTC false.
                  iUnk = Marshal.GetIUnknownForObject(dtc);
              }

              retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(_dbcWrapper._dbc,
                      (int)DB232.SQL_ATTR.ENLIST_IN_DTC,
                      iUnk,
                      0);

              if (retcode != DB232.RETCODE.SUCCESS)
              {
                  HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
              }

              if (dtc != null)
              {//When dtc is set non-null, the connection has become an XA connection
                  _bIsEnlistedInDTC = true;
              }
              else
              {
                  _bIsEnlistedInDTC = false;
              }
              // The transaction id is stored on the pooled wrapper, where
              // FindConnWrapperWithSameXID can match it later.
              if (currentXid != System.Guid.Empty)
              {
                  ((DB2ConnPool.DB2ConnWrapper)_dbcWrapper._pConn)._xID = currentXid;
              }
          }
          catch (Exception e)
          {
              throw ADP.TraceException(e);
          }
          finally
          {
              if (iUnk != IntPtr.Zero)
              {
                  // The reference taken by GetIUnknownForObject is released in finally; a negative
                  // count is only traced.
                  int count = Marshal.Release(iUnk);
                  if (bTrace)
                      DB2Trace.PDData1((int)DB2Trace.MethodIds.EnlistDistributedTransaction, (int)DB2Trace.Probes.Probe10,
                          (int)DB2Trace.DataTypeIds.UINT32, 0, count);
                  if (count < 0)
                  {
                      ADP.TraceException(new Exception("DB2Connection.EnlistDistributedTransaction - Marshal.Release returned refCount of " + count + " (it must be 0 or greater!)"));
                  }
              }
          }//~try-finally

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.EnlistDistributedTransaction, 0, cpuTimeBefore);
      } //~EnlistDistributedTransaction2

      /// <summary>
      /// Returns whether this connection is enlisted in the specified transaction.
      /// </summary>
      ///<param> txnObj System.Transactions.Transaction object </param>
      private bool IsEnlistedTransaction(Object txnObj)
      {
          // Compares the argument with the ambient Transaction.Current.
          return (System.Transactions.Transaction.Current.Equals(txnObj));
      }

      internal bool AddRsRef(DB2DataReader dr)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.AddRsRef);

          // Only null-connect connections forward readers to their context. The return value tells
          // the caller whether that happened.
          if (_bNullConnect)
          {
              contextInternal.AddResult(dr);
          }

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.AddRsRef, 0, cpuTimeBefore);

          return _bNullConnect;
      }

      internal void DelRsRef(DB2DataReader dr)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.DelRsRef);

          if (_bNullConnect)
          {
              contextInternal.DelResult(dr);
          }

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.DelRsRef, 0, cpuTimeBefore);
      }

      public static void ReleaseObjectPool()
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.ReleaseObject);

          // Frees the shared pool.
          DB2ConnPool.FreeDB2ConnPool();

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.ReleaseObject, 0, cpuTimeBefore);
      }

      /// <summary>
      /// This is called when ReleaseObjectPool is called to clear the .NET static reference also. Subsequent calls to
      /// Open reinitialize a new connection pool.
      /// </summary>
      internal static void ResetConnPoolRef()
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.PoolReleaseReset);

          // With the static cleared, the next constructor builds a new pool.
          g_ConnPool = null;

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.PoolReleaseReset, 0, cpuTimeBefore);
      }

      /// <summary>
      /// Validates that the connection and transaction are open, can be used for executing
      /// out of band requests.
      /// </summary>
      /// <param name="method">The method the user is using on the connection or attempting to use it on.</param>
      /// <param name="transaction">The transaction the user is trying to use.</param>
      internal DB2Transaction SetStateExecuting(string method, DB2Transaction transaction)
      {
          // When a transaction is tracked and the caller passes a different one, a dead tracked
          // one is rolled back, a null argument throws TransactionRequired, and a non-null
          // argument must already be completed (null connection). A completed transaction is
          // returned as null.
          if (null != weakTransaction)
          {
              DB2Transaction originalTransaction = (DB2Transaction)weakTransaction.Target;

              if (transaction != originalTransaction)
              {
                  // transaction is not the original one, but it can still be valid if it is equal 
                  // to the weakly reference transaction.

                  if (null == originalTransaction)
                  {
                      // The original transaction is nolonger valid, determine whether
                      // we can accept the argument transaction as valid.
                      //
                      RollbackDeadTransaction();
                  }

                  if (null == transaction)
                  {
                      // We need to have a non-null transaction
                      //
                      throw ADP.TransactionRequired();
                  }

                  if (null != transaction.connection)
                  {
                      // The argument transaction must have a null connection (completed transaction)
                      //
                      throw ADP.TransactionConnectionMismatch();
                  }
                  transaction = null;
              }
          }
          else if (null != transaction)
          {

              // If we have a reference to a weakly reference transaction that is not the same, we
              // need to validate it is not zombaied and has a null connection.
              //
              if (null != transaction.connection)
              {
                  // The argument transaction must have a null connection (completed transaction)
                  //
                  throw ADP.TransactionConnectionMismatch();
              }
              transaction = null;
          }
          // Any sub-state flag triggers command recovery. The call fails only if the Open bit
          // itself is missing afterwards.
          if (ConnectionState.Open != state)
          {
              // If the state has fetching bit, clean it up
              CommandRecover();

              // If connection is non-null, but closed, try it again
              if (!IsOpen)
              {
                  throw (ADP.OpenConnectionRequired(method, state));
              }
          }

          // The Executing bit stays set until SetStateExecutingFalse clears it, and CheckState
          // rejects the connection in the meantime.
          state |= ConnectionState.Executing;
          return transaction;
      }
      internal void SetStateExecutingFalse()
      {
          state &= ~ConnectionState.Executing;
      }

      internal void SetStateFetchingFalse()
      {
          state &= ~ConnectionState.Fetching;
      }

      /// <summary>
      /// With bMask, password values become eight asterisks, the form used in traces and by
      /// InternalOperation12. Without it, they are replaced by empty text. Null passes through as
      /// null.
      /// </summary>
      internal static string RemoveConnectionStringPassword(string value, bool bMask)
      {
          string maskstr = "********";
          if (null != value)
          {
              if (bMask)
              {
                  value = DB2ConnPool.ReplaceConnStrPwd(value, "${a}" + maskstr, false);
                  value = DB2ConnPool.ReplaceConnStrPassword(value, "${a}" + maskstr, false);
              }
              else
              {
                  value = DB2ConnPool.ReplaceConnStrPwd(value, "", false);
                  value = DB2ConnPool.ReplaceConnStrPassword(value, "", false);
              }
          }
         
          return value;
      }

      /// <summary>
      /// Internal method for the use of DB2DDA.dll, DB2DBGTL.dll, etc.
      /// </summary>
      /// <returns>The connection string, with password replaced with asterisks.</returns>
      public string InternalOperation12()
      {
          return RemoveConnectionStringPassword(connectionString, true);
      }

      internal DB232.RETCODE SetIsolationLevel(IsolationLevel isolevel)
      {
          // Uses the connection's own handle.
          return SetIsolationLevel(isolevel, IntPtr.Zero);
      }

      [SecuritySafeCritical]
      internal DB232.RETCODE SetIsolationLevel(IsolationLevel isolevel, IntPtr hDbc)
      {
          DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.SetIsoLevel);

          try
          {

              // A handle supplied by the caller overrides the connection's own, but errors are
              // still reported against _dbcWrapper._dbc.
              IntPtr hHandle = (hDbc == IntPtr.Zero) ? (this._dbcWrapper._dbc) : hDbc;
              if (bTrace)
                  DB2Trace.PDData3((int)DB2Trace.MethodIds.SetIsoLevel, (int)DB2Trace.Probes.Probe10,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, "Desired Isolevel=" + isolevel, (int)DB2Trace.DataTypeIds.CHAR, 0,
                      "Current Isolevel=" + _current_isolevel, (int)DB2Trace.DataTypeIds.BIGINT, 0, hHandle);

              // When neither the requested nor the current level is known, the default level is
              // applied.
              if ((_current_isolevel == IsolationLevel.Unspecified) && (isolevel == IsolationLevel.Unspecified))
              {// Default from native CLI needed
                  isolevel = _default_isolevel;
              }
              // A request equal to the current level is skipped, so repeated calls cost no native
              // call. Unspecified that remains after the substitution above also does nothing.
              if ((isolevel != _current_isolevel) &&
                  (isolevel != IsolationLevel.Unspecified))
              {   //Extract the ODBC-defined value
                  DB232.SQL_ISOLATION db2ISO;
                  switch (isolevel)
                  {
                      case IsolationLevel.ReadUncommitted:
                          db2ISO = DB232.SQL_ISOLATION.READ_UNCOMMITTED;
                          break;
                      case IsolationLevel.ReadCommitted:
                          db2ISO = DB232.SQL_ISOLATION.READ_COMMITTED;
                          break;
                      case IsolationLevel.RepeatableRead:
                          // RepeatableRead is refused for DB2_VM_VSE servers. Chaos is accepted
                          // only for DB2_400 or a server type not yet known.
                          if (eServerType == DB2ServerTypes.DB2_VM_VSE)
                          {
                              throw ODC.UnsupportedIsolationLevel(isolevel);
                          }
                          db2ISO = DB232.SQL_ISOLATION.REPEATABLE_READ;
                          break;
                      case IsolationLevel.Serializable:
                          db2ISO = DB232.SQL_ISOLATION.SERIALIZABLE;
                          break;
                      case IsolationLevel.Chaos:
                          if (eServerType != DB2ServerTypes.DB2_400 && eServerType != DB2ServerTypes.DB2_UNKNOWN)
                          {
                              throw ODC.UnsupportedIsolationLevel(isolevel);
                          }
                          db2ISO = DB232.SQL_ISOLATION.NOCOMMIT;
                          break;
                      default:
                          throw ODC.UnsupportedIsolationLevel(isolevel);
                  }

                  retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(hHandle,
                                   (int)DB232.SQL_ATTR.TXN_ISOLATION,
                                   new IntPtr((int)db2ISO), (int)DB232.SQL_IS.INTEGER);
                  if (retcode != DB232.RETCODE.SUCCESS)
                  {
                      // A failed change forgets the cached level, so the next request is sent even
                      // if it matches the old one.
                      _current_isolevel = IsolationLevel.Unspecified;
                      HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
                  }
                  else
                  {
                      _current_isolevel = isolevel;
                  }
              }

              return retcode;
          }
          finally
          {
              if (bTrace)
                  DB2Trace.PDData1((int)DB2Trace.MethodIds.SetIsoLevel, (int)DB2Trace.Probes.Probe200,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, "Current Isolevel=" + _current_isolevel);

              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.SetIsoLevel, 0, cpuTimeBefore);
          }
      }

      [SecuritySafeCritical]
      internal unsafe DB232.RETCODE SetiInfoSet(DB232.SQL_ATTR attr, string str, DB2NmpSetiInfoSettings bitmask)
      {
          DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry3((int)DB2Trace.MethodIds.ConnSetiInfoSet, (int)DB2Trace.DataTypeIds.CHAR, 0, attr,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, str, (int)DB2Trace.DataTypeIds.CHAR, 0, bitmask);

          try
          {
              // if we get "" or null for string, we want to make sure we have it actually set to a blank.
              // want to reset back to default - empty string doesn't do this
              if (null == str || str.Length == 0)
              {
                  str = " "; // space for empty
              }

              // Without a handle, only the pending bit is recorded; the value itself is already
              // stored in the matching field.
              if (_dbcWrapper._dbc != IntPtr.Zero)
              {
                  fixed (char* pStr = str)
                  {
                      IntPtr ptr = new IntPtr(pStr);
                      // The length is passed in bytes, so a 5-character value is sent as 10.
                      int strLength = str.Length;

                      retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(_dbcWrapper._dbc, (int)attr, ptr, (int)strLength * 2);
                      if (retcode != DB232.RETCODE.SUCCESS)
                      {
                          HandleError(_dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
                      }
                  }
              }
              else
              {
                  // set the bitmask, we'll do this later
                  _SetiInfoStruct.bitMask |= (int)bitmask;
              }
          }
          finally
          {
              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.ConnSetiInfoSet, (int)retcode, cpuTimeBefore);
          }
          return retcode;
      }

      public override DataTable GetSchema()
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.DbGetSchema);

          // With no arguments, the MetaDataCollections collection is returned.
          DataTable ret = GetSchema(DB2MetaDataCollectionNames.MetaDataCollections, null);

          if (bTrace)
              DB2Trace.PDExit1((int)DB2Trace.MethodIds.DbGetSchema, 0, cpuTimeBefore, (int)DB2Trace.DataTypeIds.CHAR, 0, ret);

          return ret;
      }
      
      public override DataTable GetSchema(string collectionName)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry1((int)DB2Trace.MethodIds.DbGetSchema1, (int)DB2Trace.DataTypeIds.CHAR, 0, collectionName);

          DataTable ret = GetSchema(collectionName, null);

          if (bTrace)
              DB2Trace.PDExit1((int)DB2Trace.MethodIds.DbGetSchema1, 0, cpuTimeBefore,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, ret);

          return ret;
      }

      public override DataTable GetSchema(string collectionName, String[] restrictionValues)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry2((int)DB2Trace.MethodIds.DbGetSchema2, (int)DB2Trace.DataTypeIds.CHAR, 0, collectionName,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, DB2ConnPool.DumpObjectArrayAsString(restrictionValues));


          // Every overload ends in the metadata factory, created on first use.
          DataTable ret = MetaDataFactory.GetSchema(collectionName, restrictionValues);

          if (bTrace)
              DB2Trace.PDExit1((int)DB2Trace.MethodIds.DbGetSchema2, 0, cpuTimeBefore,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, ret);

          return ret;
      }
      internal DB2Command InternalXmlSchemaCommand
      {
          get
          {
              // One command is reused, and each access resets its text and parameters. A result
              // from one XML call must therefore be consumed before the next call starts.
              if (_xmlSchemaCommand == null)
              {
                  _xmlSchemaCommand = new DB2Command(string.Empty, this);
              }
              else
              {
                  _xmlSchemaCommand.CommandText = string.Empty;
                  _xmlSchemaCommand.Parameters.Clear();
              }
              return _xmlSchemaCommand;
          }
      }

      // Register an XML schema with the given name to the current connection.
      public string RegisterXmlSchema(string schema, string name,
        string[] schemaLocations, string[] docUrls)
      {
          // The public overloads differ only in how documents are given: URL strings, streams or
          // readers. All of them reach the private worker as object arrays.
          string ret = RegisterXmlSchema(schema, name, schemaLocations, docUrls, (string[])null, null, false);
          return ret;
      }

      // Register an XML schema with the given name to the current connection.
      public string RegisterXmlSchema(string schema, string name,
        string[] schemaLocations, string[] docUrls, string[] docPropertyUrls,
        string schemaPropertyUrl, bool isUsedForDecomposition)
      {
          string ret = RegisterXmlSchema(schema, name, schemaLocations,
            (object[])docUrls, (object[])docPropertyUrls, schemaPropertyUrl, isUsedForDecomposition);
          return ret;
      }

      // Register an XML schema with the given name to the current connection.
      public string RegisterXmlSchema(string schema, string name,
        string[] schemaLocations, Stream[] docUrls)
      {
          string ret = RegisterXmlSchema(schema, name, schemaLocations, docUrls, (Stream[])null, null, false);
          return ret;
      }

      // Register an XML schema with the given name to the current connection.
      public string RegisterXmlSchema(string schema, string name,
        string[] schemaLocations, Stream[] docUrls, Stream[] docPropertyUrls,
        string schemaPropertyUrl, bool isUsedForDecomposition)
      {
          string ret = RegisterXmlSchema(schema, name, schemaLocations,
            (object[])docUrls, (object[])docPropertyUrls, schemaPropertyUrl, isUsedForDecomposition);
          return ret;
      }

      // Register an XML schema with the given name to the current connection.
      public string RegisterXmlSchema(string schema, string name,
        string[] schemaLocations, XmlReader[] docUrls)
      {
          string ret = RegisterXmlSchema(schema, name, schemaLocations, docUrls, (XmlReader[])null, null, false);
          return ret;
      }

      // Register an XML schema with the given name to the current connection.
      public string RegisterXmlSchema(string schema, string name,
        string[] schemaLocations, XmlReader[] docUrls, XmlReader[] docPropertyUrls,
        string schemaPropertyUrl, bool isUsedForDecomposition)
      {
          string ret = RegisterXmlSchema(schema, name, schemaLocations,
            (object[])docUrls, (object[])docPropertyUrls, schemaPropertyUrl, isUsedForDecomposition);
          return ret;
      }

      // All of the above RegisterXmlSchema Public method calls into this private method.
      private string RegisterXmlSchema(string schema, string name,
          string[] schemaLocations, object[] docUrls, object[] docPropertyUrls,
          string schemaPropertyUrl, bool isUsedForDecomposition)
      {
          // Runs XSR_REGISTER for the first document, XSR_ADDSCHEMADOC for each further one and
          // XSR_COMPLETE last, all inside one transaction that commits only when every call
          // succeeded.
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry7((int)DB2Trace.MethodIds.RegisterXsd1,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, schema,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, name,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, DB2ConnPool.DumpObjectArrayAsString(schemaLocations),
                  (int)DB2Trace.DataTypeIds.CHAR, 0, DB2ConnPool.DumpObjectArrayAsString(docUrls),
                  (int)DB2Trace.DataTypeIds.CHAR, 0, DB2ConnPool.DumpObjectArrayAsString(docPropertyUrls),
                  (int)DB2Trace.DataTypeIds.CHAR, 0, schemaPropertyUrl,
                  (int)DB2Trace.DataTypeIds.BOOL, 0, isUsedForDecomposition);

          bool hasError = false;
          int count = 0;
          Exception exc = null;
          string retVal = String.Empty;

          // Needs an open connection with XML support, a name and at least one document.
          CheckState("RegisterXmlSchema");

          if (!ServerSupports(DB2ServerFeatures.XML))
          {
              throw ADP.NotSupported();
          }

          if (null == name)
          {
              throw ADP.ArgumentNull("Name");
          }

          if (docUrls == null || docUrls.Length == 0)
          {
              throw ADP.ArgumentNull("docUrls");
          }

          // although we would catch this during execution of the SP
          // it is quicker to cache a count
          count = docUrls.Length;

          // The shared schema command is taken and its parameters are added in call order.
          DB2Command cmd = InternalXmlSchemaCommand;
          cmd.CommandText = "CALL SYSPROC.XSR_REGISTER(?,?,?,?,?)";

          DB2Parameter xpSchema = cmd.Parameters.Add("RSCHEMA", DB2Type.VarChar, 128);
          DB2Parameter xpName = cmd.Parameters.Add("NAME", DB2Type.VarChar, 128);

          // Clobs are honestly not the best way to transfer this data
          // but they seemed like the only reasonable way to guarantee that it
          // was transfered accurately
          DB2Parameter xpSchemaLocations = cmd.Parameters.Add("SCHEMALOC", DB2Type.VarChar, 1000);
          // Documents are sent as BLOBs holding the serialized XML bytes.
          DB2Parameter xpDocument = cmd.Parameters.Add("CONTENT", DB2Type.Blob);
          DB2Parameter xpDocProperties = cmd.Parameters.Add("DOCPROPERTY", DB2Type.Blob);

          xpSchema.Value = schema;
          xpName.Value = name;
          // Except on DB2_400, the name is also an output, and its final value is what the method
          // returns.
          if (eServerType != DB2ServerTypes.DB2_400)
              xpName.Direction = ParameterDirection.InputOutput;

          // Only the first location goes with the register call; later locations are paired by
          // index with later documents.
          if (schemaLocations != null && schemaLocations.Length > 0)
          {
              xpSchemaLocations.Value = schemaLocations[0];
          }
          else
          {
              xpSchemaLocations.Value = null;
          }

          // Let's define the type of our document string parameter
          int iDocUrlType = ((docUrls[0] is string) || (docUrls[0].GetType() == typeof(string))) ? 1 : ((docUrls[0] is Stream) || docUrls[0].GetType() == typeof(Stream)) ? 2 : 3;

          // The kind is decided from the first document alone and assumed for every document and
          // property document: 1 for string, 2 for Stream, 3 for anything else, which is cast to
          // XmlReader.
          if (iDocUrlType == 1/*IS_STRING*/)
          {
              xpDocument.Value = ConvertXmlReaderToBytes(XmlReader.Create((string)docUrls[0]));
          }
          else if (iDocUrlType == 2/*IS_STREAM*/)
          {
              xpDocument.Value = ConvertXmlReaderToBytes(XmlReader.Create((Stream)docUrls[0]));
          }
          else
          {//XmlReaderParameter
              xpDocument.Value = ConvertXmlReaderToBytes((XmlReader)docUrls[0]);
          }

          // A missing or null property document sends null.
          if (docPropertyUrls != null && docPropertyUrls.Length > 0 && docPropertyUrls[0] != null)
          {
              if (iDocUrlType == 1/*IS_STRING*/)
              {
                  xpDocProperties.Value = ConvertXmlReaderToBytes(XmlReader.Create((string)docPropertyUrls[0]));
              }
              else if (iDocUrlType == 2/*IS_STREAM*/)
              {
                  xpDocProperties.Value = ConvertXmlReaderToBytes(XmlReader.Create((Stream)docPropertyUrls[0]));
              }
              else
              {//XmlReaderParameter
                  xpDocProperties.Value = ConvertXmlReaderToBytes((XmlReader)docPropertyUrls[0]);
              }
          }
          else
          {
              xpDocProperties.Value = null;
          }

          // BeginTransaction throws if another transaction is live on this connection.
          DB2Transaction tx = BeginTransaction();
          cmd.Transaction = tx;

          try
          {
              // Failures are recorded instead of thrown, so the transaction can be rolled back
              // first.
              cmd.ExecuteNonQuery();
          }
          catch (Exception e)
          {
              hasError = true;
              exc = e;
          }

          try
          {
          // With a single document, the add step is skipped.
          if (!hasError && count > 1)
          {
              // add the rest of the schema documents, if appropriate
              cmd.CommandText = "CALL SYSPROC.XSR_ADDSCHEMADOC(?,?,?,?,?)";

              // The same parameter objects are added again, so only location, document and
              // properties change from one iteration to the next.
              cmd.Parameters.Clear();
              cmd.Parameters.Add(xpSchema);
              cmd.Parameters.Add(xpName);
              cmd.Parameters.Add(xpSchemaLocations);
              cmd.Parameters.Add(xpDocument);
              cmd.Parameters.Add(xpDocProperties);

              for (int i = 1; i < count; ++i)
              {
                  if (schemaLocations != null && schemaLocations.Length > i)
                  {
                      xpSchemaLocations.Value = schemaLocations[i];
                  }
                  else
                  {
                      // change value
                      xpSchemaLocations.Value = null;
                  }

                  if (iDocUrlType == 1/*IS_STRING*/)
                  {
                      xpDocument.Value = ConvertXmlReaderToBytes(XmlReader.Create((string)docUrls[i]));
                  }
                  else if (iDocUrlType == 2/*IS_STREAM*/)
                  {
                      xpDocument.Value = ConvertXmlReaderToBytes(XmlReader.Create((Stream)docUrls[i]));
                  }
                  else
                   {//XmlReaderParameter
                      xpDocument.Value = ConvertXmlReaderToBytes((XmlReader)docUrls[i]);
                  }

                  if (docPropertyUrls != null && docPropertyUrls.Length > i && docPropertyUrls[i] != null)
                  {
                      if (iDocUrlType == 1/*IS_STRING*/)
                      {
                          xpDocProperties.Value = ConvertXmlReaderToBytes(XmlReader.Create((string)docPropertyUrls[i]));
                      }
                      else if (iDocUrlType == 2/*IS_STREAM*/)
                      {
                          xpDocProperties.Value = ConvertXmlReaderToBytes(XmlReader.Create((Stream)docPropertyUrls[i]));
                      }
                      else
                      {//XmlReaderParameter
                          xpDocProperties.Value = ConvertXmlReaderToBytes((XmlReader)docPropertyUrls[i]);
                      }
                  }
                  else
                  {
                      xpDocProperties.Value = null;
                  }

                  try
                  {
                      cmd.ExecuteNonQuery();
                  }
                  catch (Exception e)
                  {
                      hasError = true;
                      exc = e;
                      break; // break out of this loop and let us rollback past the for loop
                  }
              }//repeat adding new schema documents until the count is done.
          }//only if no error occurs

          if (!hasError)
          {
              // perform completion processing.
              cmd.CommandText = "CALL SYSPROC.XSR_COMPLETE(?,?,?,?)";

              // Completion takes schema and name, then the schema property document and the
              // decomposition flag: four parameters in all.
              cmd.Parameters.Clear();
              cmd.Parameters.Add(xpSchema);
              cmd.Parameters.Add(xpName);

              DB2Parameter xpSchemaProps = cmd.Parameters.Add("SCHEMAPROPERTIES", DB2Type.Blob);
              if (schemaPropertyUrl != null && schemaPropertyUrl.Length > 0)
              {
                  xpSchemaProps.Value = ConvertXmlReaderToBytes(XmlReader.Create(schemaPropertyUrl));
              }
              else
              {
                  // With no schema property document, DBNull is sent.
                  xpSchemaProps.Value = System.DBNull.Value;
              }

              DB2Parameter xpUseForDecomp = cmd.Parameters.Add("USEDFORDECOMPOSITION", DB2Type.Integer);
              if (isUsedForDecomposition)
              {
                  xpUseForDecomp.Value = 1;
              }
              else
              {
                  xpUseForDecomp.Value = 0;
              }

              try
              {
                  cmd.ExecuteNonQuery();
              }
              catch (Exception e)
              {
                  exc = e;
                  hasError = true;
              }
          }//only if no error occurs
          }
          catch (Exception e)
          {
              // Conversion errors, such as a document that cannot be read, end up here and also
              // lead to rollback.
              hasError = true;
              exc = e;
          }

          if (!hasError)
          {
              if (bTrace)
                  cpuTimeBefore |= 0x08000000;
              // Commit happens only on full success. Otherwise the transaction is rolled back and
              // the recorded exception rethrown.
              tx.Commit();
          }
          else
          {
              tx.Rollback();
              if (exc != null)
              {
                  throw exc;
              }
          }
          // On DB2_400 the name was input-only, so the value returned is the name passed in.
          retVal = xpName.Value as String;

          if (bTrace)
              DB2Trace.PDExit1((int)DB2Trace.MethodIds.RegisterXsd1, 0, cpuTimeBefore,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, retVal);

          return retVal;
      }


      public XmlSchemaSet GetXmlSchemaSet(string schema, string name)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry2((int)DB2Trace.MethodIds.GetXsdSet,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, schema,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, name);


          XmlSchemaSet xsdSet = null;

          CheckState("GetXmlSchemaSet");

          if (ServerSupports(DB2ServerFeatures.XML))
          {
              // Looks up by schema and name, with no object id, and asks for an XmlSchemaSet.
              xsdSet = (XmlSchemaSet)GetXmlSchemaSetOrCollection(schema, name, 0, true);
          }
          else
          {
              throw ADP.NotSupported();
          }

          if (bTrace)
              DB2Trace.PDExit1((int)DB2Trace.MethodIds.GetXsdSet, 0, cpuTimeBefore,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, xsdSet);

          return xsdSet;
      }

      internal object GetXmlSchemaSetOrCollection(string schema, string name, long iObjectId, bool bSchemaSet)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry4((int)DB2Trace.MethodIds.GetXsdorClnSet, (int)DB2Trace.DataTypeIds.CHAR, 0, schema,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, name, (int)DB2Trace.DataTypeIds.CHAR, 0, iObjectId.ToString(),
                  (int)DB2Trace.DataTypeIds.BOOL, 0, bSchemaSet);

          DB2Command cmd;

          // With neither schema nor name, the lookup is by object id, and ids below 1 return null
          // at once.
          if (null == schema && null == name)
          {
              // since we're only interested by id, we'll only target the
              // schema primary and directly referenced documents.
              if (iObjectId < 1)
              {
                  return null;
              }

              cmd = InternalXmlSchemaCommand;

              // Each server type has its own catalog tables, but all three queries return the same
              // eight columns in the same order, and the reader loop below depends on that order.
              if (eServerType == DB2ServerTypes.DB2_390)
              {
                  cmd.CommandText = "SELECT o.xsrobjectid, o.xsrobjectschema,"
                        + " o.xsrobjectname, case when c.targetnamespace is null then null else (select s1.string from sysibm.sysxmlstrings s1 where s1.stringid = c.targetnamespace) end as targetnamespace,"
                        + " case when c.schemalocation is null then null else (select s2.string from sysibm.sysxmlstrings s2 where s2.stringid = c.schemalocation) end as schemalocation, c.xsrcomponentid,"
                        + " c.component, h.htype"
                        + " FROM sysibm.xsrobjecthierarchies h, sysibm.xsrobjectcomponents c, sysibm.xsrobjects o "
                        + " WHERE o.xsrobjectid = h.xsrobjectid AND "
                        + " c.xsrcomponentid = h.xsrcomponentid AND"
                         + " (h.htype='P' OR h.htype='D') AND" // either primary or directly referenced
                         + " o.xsrobjectid = ?";
              }
              else if (eServerType == DB2ServerTypes.DB2_400)
              {
                  cmd.CommandText = "SELECT o.xsrobjectid, o.xsrobjectschema,"
                        + " o.xsrobjectname, c.TARGETNAMESPACE, c.SCHEMALOCATION, c.xsrcomponentid,"
                        + " c.component, h.htype"
                        + " FROM qsys2.xsrobjecthierarchies h, qsys2.xsrobjectcomponents c, qsys2.xsrobjects o "
                        + " WHERE o.xsrobjectid = h.xsrobjectid AND "
                        + " c.xsrcomponentid = h.xsrcomponentid AND"
                         + " (h.htype='P' OR h.htype='D') AND" // either primary or directly referenced
                         + " o.xsrobjectid = ?";
              }
              else
              {
                  cmd.CommandText = "SELECT c.objectid, c.objectschema,"
                        + " c.objectname, c.targetnamespace, c.schemalocation, c.componentid,"
                        + " c.component, h.htype"
                        + " FROM syscat.xsrobjecthierarchies h, syscat.xsrobjectcomponents c "
                        + " WHERE c.objectid = h.objectid AND "
                        + " c.componentid = h.componentid AND"
                         + " (h.htype='P' OR h.htype='D') AND" // either primary or directly referenced
                         + " c.objectid = ?"; // only this document id
              }
              cmd.Parameters.Add("OBJECTID", iObjectId);

              if (bTrace)
                  DB2Trace.PDData1((int)DB2Trace.MethodIds.GetXsdorClnSet, (int)DB2Trace.Probes.Probe10,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, cmd.CommandText);
          }
          else
          {
              // A name is required once either identifier is given.
              if (null == name)
              {
                  throw ADP.ArgumentNull("name");
              }

              cmd = InternalXmlSchemaCommand;

              StringBuilder cmdBuilder = new StringBuilder();
              // NAME is added before RSCHEMA, matching the order of the markers in the text built
              // below.
              cmd.Parameters.Add("NAME", name);

              //Fetch the target namespace and schema location of each component as well
              if (eServerType == DB2ServerTypes.DB2_390)
              {
                  cmdBuilder.Append(
                    "SELECT o.xsrobjectid, o.xsrobjectschema, o.xsrobjectname," +
                    " case when c.targetnamespace is null then null else (select s1.string from sysibm.sysxmlstrings s1 where s1.stringid = c.targetnamespace) end as targetnamespace," +
                    " case when c.schemalocation is null then null else (select s2.string from sysibm.sysxmlstrings s2 where s2.stringid = c.schemalocation) end as schemalocation," +
                    " c.xsrcomponentid, c.component, h.htype" +
                    " FROM sysibm.xsrobjects o, sysibm.xsrobjectcomponents c, sysibm.xsrobjecthierarchies h" +
                    " WHERE o.xsrobjectid = h.xsrobjectid AND" +
                    " c.xsrcomponentid = h.xsrcomponentid AND" +
                    " (h.htype='P' OR h.htype='D') AND" +
                    " o.xsrobjectname = ? AND ");

                  // On DB2_390 an empty schema means SYSXSR; on the other server types it means
                  // the current schema register.
                  if (null == schema || schema.Length == 0)
                  {
                      cmdBuilder.Append("o.xsrobjectschema = 'SYSXSR'");
                      if (bTrace)
                          cpuTimeBefore |= 0x00000080;
                  }
                  else
                  {
                      cmdBuilder.Append("o.xsrobjectschema = ?");
                      cmd.Parameters.Add("RSCHEMA", schema);
                  }
              }
              else if (eServerType == DB2ServerTypes.DB2_400)
              {
                  cmdBuilder.Append(
                    "SELECT o.xsrobjectid, o.xsrobjectschema, o.xsrobjectname," +
                    " c.TARGETNAMESPACE, c.SCHEMALOCATION," +
                    " c.xsrcomponentid, c.component, h.htype" +
                    " FROM qsys2.xsrobjecthierarchies h, qsys2.xsrobjectcomponents c, qsys2.xsrobjects o " +
                    " WHERE o.xsrobjectid = h.xsrobjectid AND " +
                    " c.xsrcomponentid = h.xsrcomponentid AND" +
                    " (h.htype='P' OR h.htype='D') AND" +
                    " o.xsrobjectname = ? AND ");

                  if (null == schema || schema.Length == 0)
                  {
                      cmdBuilder.Append("o.xsrobjectschema = " + CurrentSchemaSqlString);
                      if (bTrace)
                          cpuTimeBefore |= 0x00000100;
                  }
                  else
                  {
                      cmdBuilder.Append("o.xsrobjectschema = ?");
                      cmd.Parameters.Add("RSCHEMA", schema);
                  }
              }
              else
              {
                  cmdBuilder.Append(
                    "SELECT c.objectid, c.objectschema, c.objectname," +
                    " c.targetnamespace, c.schemalocation, c.componentid, c.component, h.htype" +
                    " FROM syscat.xsrobjecthierarchies h, syscat.xsrobjectcomponents c" +
                    " WHERE c.objectid = h.objectid AND" +
                    " c.componentid = h.componentid AND" +
                    " (h.htype='P' OR h.htype='D') AND" +
                    " c.objectname = ? AND ");

                  if (null == schema || schema.Length == 0)
                  {
                      cmdBuilder.Append("c.objectschema = " + CurrentSchemaSqlString);
                      if (bTrace)
                          cpuTimeBefore |= 0x00000200;
                  }
                  else
                  {
                      cmdBuilder.Append("c.objectschema = ?");
                      cmd.Parameters.Add("RSCHEMA", schema);
                  }
              }
              cmd.CommandText = cmdBuilder.ToString();

              if (bTrace)
                  DB2Trace.PDData1((int)DB2Trace.MethodIds.GetXsdorClnSet, (int)DB2Trace.Probes.Probe20,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, cmd.CommandText);
          }

          // Since we're only interested in primary and directly referenced
          // components, the only individual component that is possible
          // is the primary.
          List<DB2XsrComponent> componentCollection = new List<DB2XsrComponent>();
          // we're expecting a sequential reader
          DB2DataReader dr = cmd.ExecuteReader();
          try
          {
              // Column order: 0 id, 1 schema, 2 name, 3 target namespace, 4 location, 5 component
              // id, 6 document bytes, 7 hierarchy type.
              while (dr.Read())
              {
                  // we have to handle partial columns - let's define our buffer
                  Byte[] readBuffer = null;
                  // GetBytes with a null buffer returns the column length, which sizes the array.
                  // A zero length leaves the document null.
                  long cbRead = dr.GetBytes(6, 0, null, 0, 0);

                  if (cbRead > 0)
                  {
                      readBuffer = new Byte[cbRead];
                      // copy the bytes into our buffer
                      dr.GetBytes(6, 0, readBuffer, 0, (int)cbRead);
                  }

                  // DB2_390 ids are read as 32-bit integers, the other server types' as 64-bit.
                  long retrieveId = eServerType == DB2ServerTypes.DB2_390 ? dr.GetInt32(0) : dr.GetInt64(0);
                  DB2XsrComponent component = new DB2XsrComponent(retrieveId,
                      dr.GetString(1),      // schema
                      dr.GetString(2),      // name
                      dr.IsDBNull(3) ? String.Empty : dr.GetString(3),      // Target namespace, empty string instead of null
                      dr.IsDBNull(4) ? String.Empty : dr.GetString(4),      // Location, empty string instead of null
                      eServerType == DB2ServerTypes.DB2_390 ? dr.GetInt32(5) : dr.GetInt64(5), // component id
                      readBuffer,     // xsd document
                      dr.GetString(7));      // htype (either P or D)

                  // add the xsd to our collection
                  componentCollection.Add(component);
              }

              dr.Close();
          }
          finally
          {
              if (dr != null)
                  dr.Dispose();
          }

          // The component dump is built only while tracing.
          if (DB2Trace.IsTraceOn())
          {
              StringBuilder sb = new StringBuilder();

              sb.Append("Component count = " + componentCollection.Count + ".");
              foreach (DB2XsrComponent component in componentCollection)
              {
                  sb.Append(component.ToString() + Environment.NewLine);
              }

              if (bTrace)
                  DB2Trace.PDData1((int)DB2Trace.MethodIds.GetXsdorClnSet, (int)DB2Trace.Probes.Probe100,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, sb.ToString());
          }

          object schemaSetOrCol = null;

          // No rows give null. Only bSchemaSet true creates a container, so with false the method
          // traces and returns null.
          if (componentCollection.Count > 0)
          {
              // The resolver receives the full component list and becomes the set's XmlResolver
              // before any document is added.
              DB2Resolver resolver = new DB2Resolver(componentCollection);

              if (bSchemaSet)
              {
                  schemaSetOrCol = new XmlSchemaSet();
                  ((XmlSchemaSet)schemaSetOrCol).XmlResolver = resolver;
              }

              if (bTrace)
                  DB2Trace.PDData1((int)DB2Trace.MethodIds.GetXsdorClnSet, (int)DB2Trace.Probes.Probe105,
                      (int)DB2Trace.DataTypeIds.BIGINT, 0, schemaSetOrCol);

              if (null == schemaSetOrCol)
              {
                  ADP.TraceException(new Exception("No schemaSetOrCol object created"));
              }
              else
              {
                  foreach (DB2XsrComponent xsrComponent in componentCollection)
                  {
                      if (bTrace)
                          cpuTimeBefore |= 0x00080000;

                      //The targetnamespace should only be added if it is a primary document
                      if (!(xsrComponent.IsPrimaryDoc()))
                      {
                          if (bTrace)
                              cpuTimeBefore |= 0x00200000;
                          continue;
                      }
                      AddXsrComponent(schemaSetOrCol, xsrComponent, bSchemaSet, resolver);
                  }//foreach directly referenced XSDs

                  // add the rest of the components (not primary, not directly referenced)
                  // this will include "no namespace" schema documents, and
                  // not "no namespace" schema documents.
                  // useful when a schema document referenced another schema
                  // document via an xsi:import, xsi:include, or xsi:redefine.
                  foreach (DB2XsrComponent xsrComponent in componentCollection)
                  {
                      if (bTrace)
                          cpuTimeBefore |= 0x20000000;
                      // Non-primary no-namespace components are always added. Others are added only
                      // if not already consumed by an earlier pass.
                      if ((xsrComponent._targetNamespace == null || xsrComponent._targetNamespace.Length == 0) && !xsrComponent.IsPrimaryDoc())
                      {
                          if (bTrace)
                              cpuTimeBefore |= 0x00000001;
                          AddXsrComponent(schemaSetOrCol, xsrComponent, bSchemaSet, resolver);
                          continue;
                      }

                      // just a check
                      if (!xsrComponent._bConsumed)
                      {
                          if (bTrace)
                              cpuTimeBefore |= 0x00000002;
                          // Anything not added in the earlier passes, including namespaced
                          // non-primary documents, is added here.
                          AddXsrComponent(schemaSetOrCol, xsrComponent, bSchemaSet, resolver);
                      }
                  }// foreach component in the collection
              }//else we have a collection or set
          }

          if (bTrace)
              DB2Trace.PDExit1((int)DB2Trace.MethodIds.GetXsdorClnSet, 0, cpuTimeBefore,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, schemaSetOrCol);

          return schemaSetOrCol;
      }

      private static void AddXsrComponent(object schemaSetOrCol, DB2XsrComponent xsrComponent,
          bool bSchemaSet, DB2Resolver resolver)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.AddXsrCmpnt);

          if (bTrace)
              DB2Trace.PDData1((int)DB2Trace.MethodIds.AddXsrCmpnt, (int)DB2Trace.Probes.Probe5,
                  (int)DB2Trace.DataTypeIds.BIGINT, 0, schemaSetOrCol);

          if (null == schemaSetOrCol)
          {
              ADP.TraceException(new Exception("schemaSetOrColl == null"));
          }

          // The resolver is told which component is being added before its document is parsed.
          resolver._currentComponent = xsrComponent;

          // An empty namespace becomes null, which XmlSchemaSet.Add takes as using the document's
          // own targetNamespace.
          string ns = (null == xsrComponent._targetNamespace || xsrComponent._targetNamespace.Length == 0) ?
              null : xsrComponent._targetNamespace;

          if (bTrace)
              DB2Trace.PDData3((int)DB2Trace.MethodIds.AddXsrCmpnt, (int)DB2Trace.Probes.Probe10,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, ns, (int)DB2Trace.DataTypeIds.CHAR, 0, xsrComponent._componentId.ToString(),
                  (int)DB2Trace.DataTypeIds.CHAR, 0, xsrComponent._schemaLocation);

          if (bSchemaSet)
          {
              if (null != schemaSetOrCol)
              {
                  ((XmlSchemaSet)schemaSetOrCol).Add(ns,
                      XmlReader.Create(xsrComponent.ComponentAsStream));
              }
          }

          // The component is marked consumed even when there is no set, so the final pass skips
          // it.
          xsrComponent._bConsumed = true;

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.AddXsrCmpnt, 0, cpuTimeBefore);
      }

      // Register a DTD with the given name to the current connection.
      public string RegisterDTD(string schema, string name,
        string systemId, string publicId, string dtdContent)
      {
        bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong cpuTimeBefore = 0;

        if (bTrace)
            DB2Trace.PDEntry5((int)DB2Trace.MethodIds.RegDtd, (int)DB2Trace.DataTypeIds.CHAR, 0, schema,
              (int)DB2Trace.DataTypeIds.CHAR, 0, name, (int)DB2Trace.DataTypeIds.CHAR, 0, systemId,
              (int)DB2Trace.DataTypeIds.CHAR, 0, publicId, (int)DB2Trace.DataTypeIds.CHAR, 0, dtdContent);


        CheckState("RegisterDTD");

        if (!ServerSupports(DB2ServerFeatures.XML))
        {
            if (bTrace)
                DB2Trace.PDExit((int)DB2Trace.MethodIds.RegDtd, -2, cpuTimeBefore);
            throw ADP.NotSupported();
        }

        // Only DB2_UW servers at 9.5 or later qualify: 9.4 fails the check, while 9.5 and 10.1
        // pass.
        if (eServerType == DB2ServerTypes.DB2_UW && (ServerMajorVersion > 9 || ((ServerMajorVersion == 9) && (ServerMinorVersion >= 5))))
        {
            if (null == dtdContent)
            {
                throw ADP.ArgumentNull("dtdContent");
            }

            DB2Command cmd = InternalXmlSchemaCommand;
            cmd.CommandText = "CALL SYSPROC.XSR_DTD(?,?,?,?,?)";

            DB2Parameter xpSchema = cmd.Parameters.Add("RSCHEMA", DB2Type.VarChar);
            DB2Parameter xpName = cmd.Parameters.Add("NAME", DB2Type.VarChar, 128);

            DB2Parameter xpSystemId = cmd.Parameters.Add("SYSTEMID", DB2Type.VarChar);
            DB2Parameter xpPublicId = cmd.Parameters.Add("PUBLICID", DB2Type.VarChar);
            DB2Parameter xpDtdContent = cmd.Parameters.Add("CONTENT", DB2Type.Blob);

            xpSchema.Value = schema;
            xpName.Value = name;
            xpName.Direction = ParameterDirection.InputOutput; // retrieving an output
            xpSystemId.Value = systemId;
            xpPublicId.Value = publicId;

            // determine if this is Unicode
            Byte[] bytes = null;
            // A leading U+FEFF or U+FFFE character selects UTF-16 bytes; anything else is encoded
            // as UTF-8.
            if (null != dtdContent && dtdContent.Length > 0 && ((dtdContent[0] == (Char)0xFEFF)/*FEFF*/ || (dtdContent[0] == (Char)0xFFFE)/*FFFE*/))
            {
                bytes = Encoding.Unicode.GetBytes(dtdContent);
            }
            else
            {
                bytes = Encoding.UTF8.GetBytes(dtdContent);
            }
            xpDtdContent.Value = bytes;
            // a string is automatically converted to DB2Type.Clob if the length exceeds 32K,
            // this is not really what we want
            xpDtdContent.DB2Type = DB2Type.Blob;

            cmd.ExecuteNonQuery();

            string retValue = xpName.Value as String;

            if (bTrace)
                DB2Trace.PDExit1((int)DB2Trace.MethodIds.RegDtd, 0, cpuTimeBefore,
                    (int)DB2Trace.DataTypeIds.CHAR, 0, retValue);

            return retValue;
        }
        else
        {
            if (bTrace)
                DB2Trace.PDExit((int)DB2Trace.MethodIds.RegDtd, -1, cpuTimeBefore);
            throw ADP.NotSupported();
        }
      }


      // Returns the specified DTD.
      public String GetDTD(string schema, string name)
      {
        bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong cpuTimeBefore = 0;

        if (bTrace)
            DB2Trace.PDEntry2((int)DB2Trace.MethodIds.GetDtd, (int)DB2Trace.DataTypeIds.CHAR, 0, schema,
                (int)DB2Trace.DataTypeIds.CHAR, 0, name);

        CheckState("GetDTD");

        if (!ServerSupports(DB2ServerFeatures.XML))
        {
            if (bTrace)
                DB2Trace.PDExit((int)DB2Trace.MethodIds.GetDtd, 0, cpuTimeBefore);
            throw ADP.NotSupported();
        }
        // Same DB2_UW 9.5-or-later requirement as RegisterDTD.
        if (eServerType != DB2ServerTypes.DB2_UW || !(ServerMajorVersion > 9 || (ServerMajorVersion == 9 && ServerMinorVersion >= 5)))
        {
            if (bTrace)
                DB2Trace.PDExit((int)DB2Trace.MethodIds.GetDtd, 0, cpuTimeBefore);
            throw ADP.NotSupported();
        }

        if (null == name)
        {
            throw ADP.ArgumentNull("name");
        }

        DB2Command cmd = InternalXmlSchemaCommand;

        StringBuilder cmdBuilder = new StringBuilder();
        // Only the component column is selected.
        cmdBuilder.Append("SELECT component FROM syscat.xsrobjectcomponents c WHERE c.objectname = ? AND ");
        cmd.Parameters.Add("NAME", name);

        if (null == schema || schema.Length == 0)
        {
            cmdBuilder.Append("c.objectschema = " + CurrentSchemaSqlString);
        }
        else
        {
            cmdBuilder.Append("c.objectschema = ?");
            cmd.Parameters.Add("RSCHEMA", schema);
        }

        cmd.CommandText = cmdBuilder.ToString();

        if (bTrace)
            DB2Trace.PDData1((int)DB2Trace.MethodIds.GetDtd, (int)DB2Trace.Probes.Probe10,
                (int)DB2Trace.DataTypeIds.CHAR, 0, cmd.CommandText);

        byte[] buffer = null;
        string retValue = string.Empty;

        // we're expecting a sequential reader
        DB2DataReader dr = cmd.ExecuteReader(CommandBehavior.SingleRow);
        try
        {
            // With several rows, the last non-empty one wins. A null component is traced and then
            // read like any other.
            while (dr.Read())
            {
                if (bTrace)
                    DB2Trace.PDData1((int)DB2Trace.MethodIds.GetDtd, (int)DB2Trace.Probes.Probe15,
                        (int)DB2Trace.DataTypeIds.BOOL, 0, dr.IsDBNull(0));

                if (dr.IsDBNull(0))
                {
                    ADP.TraceException(new Exception("component cannot be null!"));
                }

                long cbRead = dr.GetBytes(0, 0, null, 0, 0);

                // Zero bytes skip the row and keep the previous result.
                if (cbRead < 1)
                {
                    continue; // no data
                }

                buffer = new Byte[cbRead];
                // copy the bytes into our buffer
                dr.GetBytes(0, 0, buffer, 0, (int)cbRead);

                // determine if this is Unicode
                if (cbRead >= 2 && buffer[0] == 0xFF && buffer[1] == 0xFE)
                {
                    // Bytes FF FE select little-endian UTF-16, FE FF big-endian, and anything else
                    // UTF-8. The mark stays in the buffer passed to GetString.
                    if (bTrace)
                        cpuTimeBefore |= 0x00080000;
                    retValue = Encoding.Unicode.GetString(buffer);
                }
                else if (cbRead >= 2 && buffer[0] == 0xFE && buffer[1] == 0xFF)
                {
                    if (bTrace)
                        cpuTimeBefore |= 0x00100000;
                    retValue = Encoding.BigEndianUnicode.GetString(buffer);
                }
                else
                {
                    if (bTrace)
                        cpuTimeBefore |= 0x00200000;
                    retValue = Encoding.UTF8.GetString(buffer);
                }

            }
        }
        finally
        {
            // The reader is closed even if decoding throws.
            dr.Close();
        }
        if (bTrace)
            DB2Trace.PDExit1((int)DB2Trace.MethodIds.GetDtd, 0, cpuTimeBefore,
                (int)DB2Trace.DataTypeIds.CHAR, 0, retValue);

        return retValue;
      }

      // Drops the specified DTD from the current connection.
      public void DropDTD(string schema, string name)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry2((int)DB2Trace.MethodIds.DropDtd, (int)DB2Trace.DataTypeIds.CHAR, 0, schema,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, name);


          CheckState("DropDTD");

          if (!ServerSupports(DB2ServerFeatures.XML))
          {
              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.DropDtd, 0, cpuTimeBefore);
              throw ADP.NotSupported();
          }

          if (eServerType != DB2ServerTypes.DB2_UW || !(ServerMajorVersion > 9 || (ServerMajorVersion == 9 && ServerMinorVersion >= 5)))
          {
              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.DropDtd, 0, cpuTimeBefore);
              throw ADP.NotSupported();
          }

          // After the version checks, a DTD is removed through DropXmlSchema.
          DropXmlSchema(schema, name);
          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.DropDtd, 0, cpuTimeBefore);
      }

      // Drops the specified XSD schema from the current connection.
      public void DropXmlSchema(string schema, string name)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry2((int)DB2Trace.MethodIds.DropXsd, (int)DB2Trace.DataTypeIds.CHAR, 0, schema,
                  (int)DB2Trace.DataTypeIds.CHAR, 0, name);

          CheckState("DropXmlSchema");

          if (ServerSupports(DB2ServerFeatures.XML))
          {
              if (null == name)
              {
                  throw ADP.ArgumentNull("name");
              }

              DB2Command cmd = InternalXmlSchemaCommand;

              // Non-DB2_UW servers remove the object through XSR_REMOVE with parameters. DB2_UW
              // uses a DROP XSROBJECT statement whose names are quoted by FormatXsrIdentifier.
              if (eServerType != DB2ServerTypes.DB2_UW)
              {
                  cmd.CommandText = "CALL SYSPROC.XSR_REMOVE(?,?)";
                  cmd.Parameters.Clear();

                  DB2Parameter xpSchema = cmd.Parameters.Add("RSCHEMA", DB2Type.VarChar, 128);
                  DB2Parameter xpName = cmd.Parameters.Add("NAME", DB2Type.VarChar, 128);
                  xpSchema.Value = schema;
                  xpName.Value = name;
              }
              else
              {
                  if (null == schema || schema.Length == 0)
                  {
                      // Without a schema, the name is left unqualified.
                      cmd.CommandText = "DROP XSROBJECT " + FormatXsrIdentifier(name);
                  }
                  else
                  {
                      cmd.CommandText = "DROP XSROBJECT " + FormatXsrIdentifier(schema) + "." + FormatXsrIdentifier(name);
                  }
              }
              cmd.ExecuteNonQuery();
          }
          else
          {
              throw ADP.NotSupported();
          }

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.DropXsd, 0, cpuTimeBefore);
      }

      // Returns the identifier as is when it is an ordinary or already delimited
      // identifier, otherwise as a delimited identifier with embedded quotes doubled.
      private static string FormatXsrIdentifier(string ident)
      {
          // An already quoted identifier is kept when every inner quote is doubled. For example,
          // "A""B" with its outer quotes stripped and "" pairs removed has no quote left.
          // Otherwise letters, digits and _ @ # $ keep a name as is, such as MY_SCHEMA. Anything
          // else, including an empty string, is quoted with inner quotes doubled: my "x becomes
          // "my ""x".
          if (ident.Length > 1 && ident[0] == '"' && ident[ident.Length - 1] == '"'
              && ident.Substring(1, ident.Length - 2).Replace("\"\"", "").IndexOf('"') < 0)
          {
              return ident;
          }

          bool ordinary = ident.Length > 0;
          foreach (char c in ident)
          {
              if (!(char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$'))
              {
                  ordinary = false;
                  break;
              }
          }

          if (ordinary)
          {
              return ident;
          }
          return "\"" + ident.Replace("\"", "\"\"") + "\"";
      }

      // A helper function that converts the given Xml string to
      // a byte array for sending to the database back end.
      private static byte[] ConvertXmlReaderToBytes(XmlReader xmlReader)
      {
        // Loads the whole document and saves it back through XmlDocument, which writes the
        // declaration and bytes in a matching encoding.
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(xmlReader);

        MemoryStream memStream = new MemoryStream();
        // let's let the XML Core Library figure out the encoding
        xmlDoc.Save(memStream);

        if (memStream.Length > 0)
        {
            // Trimming Capacity to Length makes GetBuffer return exactly the saved bytes, with no
            // spare zeros at the end.
            if (memStream.Capacity > memStream.Length)
            {
                memStream.Capacity = (int)memStream.Length;
            }
        }

        return memStream.GetBuffer();
      }


      internal bool UseLatch
      {
          get
          {
              // Latching is on when the parsed settings or the pool's environment setting give a
              // positive value.
              if ((_connSettings._iStaticLatch > 0) || (DB2ConnPool._iStaticLatchEnvVar > 0))
              {
                  return (true);
              }
              else
              {
                  return (false);              
              }
          }
          
      }
      internal void GetLatchIfConfigured(string callerMsg)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.GetLatchIf);

          // The mutex is taken when latching is configured or an update batch holds the
          // connection. ReleaseLatchIfConfigured tests the same condition, so each pair must run
          // while that condition is unchanged.
          if (UseLatch || _bLockedbyUpdateBatch)
          {
              if (bTrace)
                  DB2Trace.PDData1((int)DB2Trace.MethodIds.GetLatchIf, (int)DB2Trace.Probes.Probe10,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, callerMsg);

              _mutex.WaitOne();
          }

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.GetLatchIf, 0, cpuTimeBefore);
      }

      internal void GetLatch(string callerMsg)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry1((int)DB2Trace.MethodIds.GetLatch, (int)DB2Trace.DataTypeIds.CHAR, 0, callerMsg);

          // Unconditional, used by Close. A Mutex lets its owning thread enter again, so each
          // WaitOne needs a matching ReleaseMutex.
          _mutex.WaitOne();

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.GetLatch, 0, cpuTimeBefore);
      }

      internal void ReleaseLatchIfConfigured(string callerMsg)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry((int)DB2Trace.MethodIds.RelLatchIf);

          if (UseLatch || _bLockedbyUpdateBatch)
          {
              if (bTrace)
                  DB2Trace.PDData1((int)DB2Trace.MethodIds.RelLatchIf, (int)DB2Trace.Probes.Probe10,
                      (int)DB2Trace.DataTypeIds.CHAR, 0, callerMsg);

              _mutex.ReleaseMutex();
          }

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.RelLatchIf, 0, cpuTimeBefore);
      }

      internal void ReleaseLatch(string callerMsg)
      {
          bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
          ulong cpuTimeBefore = 0;

          if (bTrace)
              DB2Trace.PDEntry1((int)DB2Trace.MethodIds.RelLatch, (int)DB2Trace.DataTypeIds.CHAR, 0, callerMsg);

          // ReleaseMutex throws ApplicationException when the calling thread does not own the
          // mutex.
          _mutex.ReleaseMutex();

          if (bTrace)
              DB2Trace.PDExit((int)DB2Trace.MethodIds.RelLatch, 0, cpuTimeBefore);
      }

      /// <summary>
      /// When WLB is enabled in the db2cli.ini, this function can be used to get diagnostic info about the member connection being used by this command (not CSC).
      /// The internal diagnostic function tooling has to initialize the command & statement handle before calling these functions.
      /// </summary>
      /// <param name="cmd"></param>
      /// <returns></returns>
      public InternalStruct1 InternalOperation4(DB2Command cmd)
      {
          // Each of these helpers reads one sysplex diagnostic field from the command's statement
          // handle and parses the text into the matching structure; only the field code and the
          // parser differ.
          IntPtr stmt_hHandle = cmd.GetStatementHandle();
          string rstDiagValue = (string)DB232.GetDiagField(this, DB232.SQL_HANDLE.STMT, stmt_hHandle, DB232.SQL_DIAG.CLIENT_SYSPLEX_WLB_SETTINGS, DB232.SQL_DIAG.CLIENT_SYSPLEX);
          InternalStruct1 ret = InternalStruct1.Parse(rstDiagValue);
          return ret;
      }

      public InternalStruct2 InternalOperation5(DB2Command cmd)
      {
          IntPtr stmt_hHandle = cmd.GetStatementHandle();
          string rstDiagValue = (string)DB232.GetDiagField(this, DB232.SQL_HANDLE.STMT, stmt_hHandle, DB232.SQL_DIAG.CLIENT_SYSPLEX_ACR_SETTINGS, DB232.SQL_DIAG.CLIENT_SYSPLEX);
          InternalStruct2 ret = InternalStruct2.Parse(rstDiagValue);
          return ret;
      }

      public InternalStruct3[] InternalOperation6(DB2Command cmd)
      {
          IntPtr stmt_hHandle = cmd.GetStatementHandle();
          string rstDiagValue = (string)DB232.GetDiagField(this, DB232.SQL_HANDLE.STMT, stmt_hHandle, DB232.SQL_DIAG.CLIENT_SYSPLEX_SERVER_LIST, DB232.SQL_DIAG.CLIENT_SYSPLEX);
          InternalStruct3[] ret = InternalStruct3.Parse(rstDiagValue);
          return ret;
      }

      public InternalStruct4[] InternalOperation7(DB2Command cmd)
      {
          IntPtr stmt_hHandle = cmd.GetStatementHandle();
          string rstDiagValue = (string)DB232.GetDiagField(this, DB232.SQL_HANDLE.STMT, stmt_hHandle, DB232.SQL_DIAG.CLIENT_SYSPLEX_TRANSPORT_POOL, DB232.SQL_DIAG.CLIENT_SYSPLEX);
          InternalStruct4[] ret = InternalStruct4.Parse(rstDiagValue);
          return ret;
      }

      public InternalStruct5 InternalOperation8(DB2Command cmd)
      {
          IntPtr stmt_hHandle = cmd.GetStatementHandle();
          string rstDiagValue = (string)DB232.GetDiagField(this, DB232.SQL_HANDLE.STMT, stmt_hHandle, DB232.SQL_DIAG.CLIENT_SYSPLEX_TRANSPORT, DB232.SQL_DIAG.CLIENT_SYSPLEX);
          InternalStruct5 ret = InternalStruct5.Parse(rstDiagValue);
          return ret;
      }

      /// <summary>
      /// When WLB is enabled in the db2cli.ini, this function returns the cumulative statistics for all of the server list
      /// connections that are currently being used by the connection that is assigned to this DB2Command.
      /// </summary>
      /// <param name="cmd">Command to get statistcs from</param>
      /// <returns>Keyvalue settings</returns>
      public string InternalOperation15(DB2Command cmd)
      {
           IntPtr stmt_hHandle = cmd.GetStatementHandle();
           // Same statement-handle read, returning the statistics text unparsed.
           string rstDiagValue = (string)DB232.GetDiagField(this, DB232.SQL_HANDLE.STMT, stmt_hHandle, DB232.SQL_DIAG.CLIENT_SYSPLEX_WLB_SETTINGS, DB232.SQL_DIAG.CLIENT_SYSPLEX_STATISTICS);
           return rstDiagValue;
        }

       /// <summary>
       /// When WLB is enabled in the db2cli.ini, this function returns the ACR statistics of this connection.
       /// </summary>
       /// <param name="cmd">Command to get statistcs from</param>
       /// <returns>Keyvalue settings</returns>
       public string InternalOperation16(DB2Command cmd)
       {
           IntPtr stmt_hHandle = cmd.GetStatementHandle();
           string rstDiagValue = (string)DB232.GetDiagField(this, DB232.SQL_HANDLE.STMT, stmt_hHandle, DB232.SQL_DIAG.CLIENT_SYSPLEX_ACR_SETTINGS, DB232.SQL_DIAG.CLIENT_SYSPLEX_STATISTICS);
        return rstDiagValue;
       }

      public sqlca GetCAInfo()
      {
          IntPtr conn_hHandle = _dbcWrapper._dbc;

          // Reads the sqlca from the connection handle, passing 0 as the first diagnostic code.
          sqlca sqlca = (sqlca)DB232.GetDiagField(this, DB232.SQL_HANDLE.DBC, conn_hHandle, (DB232.SQL_DIAG)0, DB232.SQL_DIAG.SQL_DIAG_SQLCA);
          return sqlca;
      }

       public bool EnableExtendedIndicators 
       {
           get
           {
               bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
               ulong cpuTimeBefore = 0;

               if (bTrace)
                   DB2Trace.PDEntry((int)DB2Trace.MethodIds.EEIndGet);

               if (bTrace)
                   DB2Trace.PDExit1((int)DB2Trace.MethodIds.EEIndGet, 0, cpuTimeBefore,
                       (int)DB2Trace.DataTypeIds.BOOL, 0, _bEnableExtendedIndicators);

               return _bEnableExtendedIndicators;
           }

           set
           {
              bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
              ulong cpuTimeBefore = 0;

              if (bTrace)
                  DB2Trace.PDEntry1((int)DB2Trace.MethodIds.EEIndSet, (int)DB2Trace.DataTypeIds.BOOL, 0, value);

              //Cannot disable extended bind indicator
              DB2Resources _r = new DB2Resources();
              // Allowed when the server type is still unknown or the server supports the feature,
              // and only true is accepted.
              if (this.eServerType == DB2ServerTypes.DB2_UNKNOWN || ServerSupports(DB2ServerFeatures.EXTENDED_INDICATORS))
              {
                  if (value == false)
                  {
                      throw ADP.Argument(_r.GetString("ExtendedIndicators_WrongValue"));
                  }

                  // Since the flag can only be set from the default to true, if the command cache is populated then throw an exception if a prepared command is encountered.
                  if (weakCommandCache != null)
                  {
                      // Any live prepared command whose EnableExtendedIndicatorsSet is false
                      // blocks the change.
                      foreach (WeakReference w in weakCommandCache)
                      {
                          if ((w != null) && (w.Target != null) && ((DB2Command)w.Target).Prepared)
                          {
                              if ( ((DB2Command)w.Target).EnableExtendedIndicatorsSet == false)
                              {
                                  throw ADP.InvalidOperation(_r.GetString("DB2Connection_ExtendedIndicators_Prepared"));                                  
                              }
                          }
                      }
                  }

                  _bEnableExtendedIndicators = value;
              }
              else
              {
                  throw ADP.TraceException(new NotSupportedException(_r.GetString("DB2Connection_ExtendedIndicatorsUnsupported")));
              }

              if (bTrace)
                  DB2Trace.PDExit((int)DB2Trace.MethodIds.EEIndSet, 0, cpuTimeBefore);
           }
       }

       //This function makes no assumption that anything on the connection has been set
       internal String CurrentSchema
       {
           get
           {
               // Read straight from the parsed settings.
               return _connSettings._szCurrentSchema;
           }
       }

       /// <summary>
       /// IDS_ANSIFlag holds the answer and cached_ANSIFlag says whether it is valid; DisposeClose
       /// clears the latter.
       /// </summary>
       private bool IDS_ANSIFlag = false;
       private bool cached_ANSIFlag = false;

       internal bool isANSI_IDS()
       {
           // A closed connection, or an empty database name, answers false without caching, so the
           // check runs again on a later call.
           if (cached_ANSIFlag == false)
           {
               if (!IsOpen)
               {
                   return false;               
               }
               // Non-IDS servers are never ANSI, and that answer is cached immediately.
               if (eServerType != DB2ServerTypes.DB2_IDS)
               {
                   IDS_ANSIFlag = false;
                   cached_ANSIFlag = true;
                   return IDS_ANSIFlag;
               }
               string dbname = Database.ToLowerInvariant();
               if(dbname == null || dbname.Length == 0)
               {
                   return false;
               }
               try
               {
                   DB2Command cmd = CreateCommand();
                   // Looks up is_ansi for the lower-cased database name; a non-zero value means
                   // ANSI.
                   cmd.CommandText = "select is_ansi from sysmaster:prireria.sysdatabases" +
                       " where name = ?";
                   cmd.Parameters.Add("NAME", dbname);

                   DB2DataReader r = cmd.ExecuteReader();

                   if (r.Read())
                   {
                       IDS_ANSIFlag = (r.GetInt32(0) == 0 ? false : true);
                       cached_ANSIFlag = true;
                   }
                   r.Close();
                   // No matching row caches false.
                   if (cached_ANSIFlag == false)
                   {
                       IDS_ANSIFlag = false;
                       cached_ANSIFlag = true;
                   }
               }
               catch (System.Exception)
               {
                   // Any failure, including a query the server rejects, caches false.
                   IDS_ANSIFlag = false;
                   cached_ANSIFlag = true;
               }                
           }
           return IDS_ANSIFlag;
       }

       public bool InternalOperation9()
       {
           return isANSI_IDS();
       }


       /// <summary>
       /// Maps server type and version to a level of 10, 9, 8 or 7, or -1 when none match, then
       /// reads the level negotiated on the handle. Returns true when the server's level is higher.
       /// For example, DB2_UW 9.7 maps to 10, so a negotiated 9 gives true.
       /// </summary>
       [SecuritySafeCritical]
       public bool InternalOperation10()
       {
           bool ret = false;

           int ServerGreaterThanKZ = -1;
           int ClientGreaterThanKZ = -1;
           // The 9-byte buffer receives the gateway version; here only the call's success matters.
           CNativeBuffer buffSqlAmRelease = new CNativeBuffer(9);
           DB232.RETCODE hr = DB232.RETCODE.SUCCESS;

           if (!IsOpen)
           {
               // Connection is not open, throw an exception
               throw ADP.InvalidOperation();
           }

           if ((eServerType == DB2ServerTypes.DB2_390 && ServerMajorVersion >= 10 && ServerVersion.EndsWith("0005")) || (eServerType == DB2ServerTypes.DB2_UW && (ServerMajorVersion > 9 || (ServerMajorVersion == 9 && ServerMinorVersion >= 7))))
           {
               ServerGreaterThanKZ = 10; //10 denotes DB2_391_110100_SQLAM10 SQLAM level as per DDM.
           }
           else if ((eServerType == DB2ServerTypes.DB2_UW && ServerMajorVersion == 9 && ServerMinorVersion == 5) || (eServerType == DB2ServerTypes.DB2_400 && ServerMajorVersion >= 6) || this.eServerType == DB2ServerTypes.DB2_IDS)
           {
               ServerGreaterThanKZ = 9; //9 denotes DB2_TRUNK_111001_SQLAM9 SQLAM level as per DDM.
           }
           else if ((eServerType == DB2ServerTypes.DB2_390 && ((ServerMajorVersion == 9 && ServerVersion.EndsWith("0005")) || (ServerMajorVersion >= 10 && ServerVersion.EndsWith("0002")))) || (eServerType == DB2ServerTypes.DB2_UW && ServerMajorVersion == 9 && ServerMinorVersion == 1))
           {
               ServerGreaterThanKZ = 8; //8 denotes DB2_KZ_101100_SQLAM8 SQLAM level as per DDM.
           }
           else if ((eServerType == DB2ServerTypes.DB2_390 && (ServerMajorVersion == 8 || (ServerMajorVersion >= 9 && ServerVersion.EndsWith("0000")))) || eServerType == DB2ServerTypes.DB2_400 && ServerMajorVersion == 5)
           {
               ServerGreaterThanKZ = 7; //7 denotes DB2_KQ_098304_SQLAM7 SQLAM level as per DDM.
           }

           // The out value replaces the -1 initializer.
           hr = (DB232.RETCODE)UnsafeNativeMethods.DB232.GetNegotiatedSQLAMADONET(_dbcWrapper._dbc,
                                            out ClientGreaterThanKZ);

           if (hr != DB232.RETCODE.SUCCESS)
           {
               // Error, throw an exception
               throw ADP.InvalidOperation();
           }

           hr = (DB232.RETCODE)UnsafeNativeMethods.DB232.GetGatewayVersionADONET(_dbcWrapper._dbc,
                                                                      buffSqlAmRelease.Ptr,
                                                                      buffSqlAmRelease.Length);

           if (hr != DB232.RETCODE.SUCCESS)
           {
               // Error, throw an exception
               throw ADP.InvalidOperation();
           }

           if (buffSqlAmRelease.Ptr != IntPtr.Zero)
           {
               // Checking if server is greater than KZ, and client is less than KZ, then MANAGERSYNCPOINT needed
               if ((ServerGreaterThanKZ > ClientGreaterThanKZ))
               {
                   ret = true;
               }
           }

           return ret;
       }

       [SecuritySafeCritical]
       public string InternalOperation14()
       {
            // Fetch buffer size as a decimal string; GetConnectAttr throws on failure.
            string Size = System.Convert.ToString(GetConnectAttr( DB232.SQL_ATTR.FET_BUF_SIZE, DB232.HANDLER.THROW ));
            return Size;
       }

       [SecuritySafeCritical]
       public string InternalOperation17()
       {
           string ret = string.Empty;
           DB232.RETCODE retcode;
           int stringLengthInBytesNotIncludingNullTerminator = 0;
           if (_dbcWrapper._dbc != IntPtr.Zero)
           {
               try
               {
                   // Reads INFO_KEYWORD without any local cache; failures give empty.
                   retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnectAttrW(_dbcWrapper._dbc,
                                                                             (int)DB232.SQL_ATTR.INFO_KEYWORD, 
                                                                            _buffer.Ptr,
                                                                            _buffer.Length,
                                                                            out stringLengthInBytesNotIncludingNullTerminator);
                   if (retcode == DB232.RETCODE.SUCCESS || retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
                   {
                       ret = Marshal.PtrToStringUni(_buffer.Ptr, stringLengthInBytesNotIncludingNullTerminator / 2);
                   }
               }
               catch (System.Exception e)
               {
                   ADP.TraceException(e);
               }
           }
           return ret;
       }

       // Function returns the gateway version
       [SecuritySafeCritical]
       public string InternalOperation11()
       {
           // 9-byte native buffer for the version text.
           CNativeBuffer buffSqlAmRelease = new CNativeBuffer(9);
           DB232.RETCODE hr = DB232.RETCODE.ERROR;
           string strGatewayVersion = null;

           if (!IsOpen)
           {
               // Connection is not open, throw an exception
               throw ADP.InvalidOperation();
           }

           hr = (DB232.RETCODE)UnsafeNativeMethods.DB232.GetGatewayVersionADONET(_dbcWrapper._dbc,
                                                                      buffSqlAmRelease.Ptr,
                                                                      buffSqlAmRelease.Length);

           if (hr != DB232.RETCODE.SUCCESS)
           {
               // Error, throw an exception
               throw ADP.InvalidOperation();
           }

           if (buffSqlAmRelease.Ptr != IntPtr.Zero)
           {
               // Read as a null-terminated ANSI string.
               strGatewayVersion = Marshal.PtrToStringAnsi(buffSqlAmRelease.Ptr);
           }

           return strGatewayVersion;
       }

       [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
       public bool CacheUSRLIBLValue
       {
           get
           {
               bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
               ulong cpuTimeBefore = 0;

               if (bTrace)
                   DB2Trace.PDEntry((int)DB2Trace.MethodIds.SCacheDataGet);

               bool _b = true;
               // Once a pooled connection exists, the setting lives on the wrapper. Before that,
               // the local fields hold it, and _cacheUsrliblSet records that the caller set it.
               if (_dbcWrapper != null && _dbcWrapper._pConn != null)
               {
                   _b = _dbcWrapper.CacheUSRLIBLValue;
               }
               else
               {
                   _b = _cacheUsrlibl;
               }

               if (bTrace)
                   DB2Trace.PDExit1((int)DB2Trace.MethodIds.SCacheDataGet, 0, cpuTimeBefore,
                       (int)DB2Trace.DataTypeIds.BOOL, 0, _b);

               return _b;
           }

           set
           {
               bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
               ulong cpuTimeBefore = 0;

               if (bTrace)
                   DB2Trace.PDEntry1((int)DB2Trace.MethodIds.SCacheDataSet, (int)DB2Trace.DataTypeIds.BOOL, 0, value);

               if (_dbcWrapper != null && _dbcWrapper._pConn != null)
               {
                   _dbcWrapper.CacheUSRLIBLValue = value;
               }
               else
               {
                   _cacheUsrlibl = value;
                   _cacheUsrliblSet = true;
               }

               if (bTrace)
                   DB2Trace.PDExit((int)DB2Trace.MethodIds.SCacheDataSet, 0, cpuTimeBefore);
           }
       }

       public void ClearUSRLIBLCache()
       {
           bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
           ulong cpuTimeBefore = 0;

           if (bTrace)
               DB2Trace.PDEntry((int)DB2Trace.MethodIds.ClearUSRLIBLCacheMethod);

           // With a pooled connection the cache is emptied at once; otherwise a flag records the
           // request.
           if (_dbcWrapper != null && _dbcWrapper._pConn != null)
           {
               _dbcWrapper.USRLIBLCache = string.Empty;
           }
           else
           {
               _clearUsrliblCache = true;
           }

           if (bTrace)
               DB2Trace.PDExit((int)DB2Trace.MethodIds.ClearUSRLIBLCacheMethod, 0, cpuTimeBefore);
       }

    }//~class DB2Connection

}//~namespace
