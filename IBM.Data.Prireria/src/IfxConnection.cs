/*
 * Wraps one native CLI connection handle as an ADO.NET DbConnection, with pooling handed to a
 * process-wide IfxConnPool shared by every instance. Setting ConnectionString parses it into a
 * normalized string plus _connSettings. Open then asks the pool for a handle, allocates the
 * 1024-byte native buffer that the attribute and info readers share, and raises StateChange. Close
 * takes the per-connection mutex and runs DisposeClose, which ends any statement chain, settles
 * the transaction, closes tracked commands and restores the default isolation level before
 * returning the handle to the pool. Native return codes pass through HandleErrorNoThrow, which
 * turns diagnostics into exceptions or InfoMessage events and closes the connection when the
 * driver reports it dead.
 */
namespace IBM.Data.Prireria
{
  using System;
  using System.Data;
  using System.ComponentModel;
  using System.Runtime.InteropServices;
  using System.Runtime.Versioning;
  using System.Security;
  using System.Security.Permissions;
  using System.Data.Common;
  using System.IO;
  using System.Xml;
  using System.Xml.Schema;
  using System.Collections.Generic;
  using System.Text;
  using System.Xml.Xsl;
  using System.Diagnostics;
  using System.Threading;
  using System.Security.Cryptography.X509Certificates;
  using ManagedConnectionWrapper = IBM.Data.Prireria.IfxConnPool.IfxConnWrapper;

  /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection"]/*' />
  /// <summary>
  /// A connection to an Prireria database server.
  ///
  ///  IfxConnection connect = new IfxConnection(strConnect);
  ///  IfxCommand cmd = new IfxCommand("INSERT INTO mytable (id, name) Values (100, 'name')", connect);
  ///
  ///  try
  ///  {
  ///    connect.Open();
  ///    IfxTransaction trans = connect.BeginTransaction();
  ///    cmd.Transaction = trans;
  ///    cmd.ExecuteNonQuery();
  ///    trans.Commit();
  ///  }
  ///  finally
  ///  {
  ///    if (connect.State == System.Data.ConnectionState.Open)
  ///    {
  ///      connect.Close();
  ///    }
  ///  }
  /// </summary>
    [DefaultEvent("InfoMessage")]
		public sealed class IfxConnection : DbConnection,
                               System.Data.IDbConnection,
                               ICloneable		
    {
    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.IfxConnection"]/*' />
    public IfxConnection()
    {
      // Tracing is on only while the runtime is not shutting down and the trace switch is set. The
      // short-circuit keeps IfxTrace.IsTraceOn from being called during shutdown. Most members
      // below open with this same test and guard every trace call with it.
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry(446890013u); }

      // The static pool field is initialized when the type loads, so it is null only after
      // ResetConnPoolRef has cleared it; the next connection constructed then creates a fresh pool
      // object.
      if (g_ConnPool == null)
      {
        if (bTrace) { IfxTrace.PDData1(446890013u, 10u, 6u, 0, "PROBE ONLY"); }
        g_ConnPool = new IfxConnPool();
      }

      // Each connection owns its own DBCWrapper, which holds the native handle, the pooled wrapper
      // and the cached server version. _pMemPool keeps the wrapper's pool pointer, and the mutex
      // is the latch that Close and GetLatch wait on.
      _dbcWrapper = new DBCWrapper();
      _pMemPool = _dbcWrapper._pool;
      _mutex = new System.Threading.Mutex();
      // A zero bitmask means no client information attribute has been recorded. SetiInfoSet sets
      // bits while no handle exists, and DisposeClose hands a nonzero mask to the pooled wrapper.
      _SetiInfoStruct.bitMask = 0;

      if (bTrace) { IfxTrace.PDExit(446890013u, 0, 0); }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.IfxConnection1"]/*' />
    public IfxConnection(string connectionString)
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      // The password is masked before the connection string reaches the trace entry.
      if (bTrace) { IfxTrace.PDEntry1(446890014u, 446693377u, 0, RemoveConnectionStringPassword(connectionString, true)); }

      if (g_ConnPool == null)
      {
        if (bTrace) { IfxTrace.PDData1(446890014u, 10u, 6u, 0, "PROBE ONLY"); }
        g_ConnPool = new IfxConnPool();
      }

      _dbcWrapper = new DBCWrapper();
      _pMemPool = _dbcWrapper._pool;
      _mutex = new System.Threading.Mutex();
      _SetiInfoStruct.bitMask = 0;

      // Only a non-empty string goes through the ConnectionString setter and its parsing. With
      // null or empty input connectionString stays null, so Open refuses to run until a string is
      // assigned or Attach is set.
      if (!String.IsNullOrEmpty(connectionString))
      {
        ConnectionString = connectionString;
      }
      else if (_bAttach)
      {
        ConnectionString = connectionString;
      }

      if (bTrace) { IfxTrace.PDExit(446890014u, 0, 0); }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.DbProviderFactory"]/*' />
    protected override DbProviderFactory DbProviderFactory
    {
      get
      {
        // DbConnection uses this factory for provider-independent creation; it is always the
        // single IfxFactory instance.
        return IfxFactory.Instance;
      }
    }

    /// <summary>
    /// Decides whether a string holds anything beyond separators by returning true at the first
    /// character that is neither ';' nor a space. For example "DATABASE=x" returns true at 'D',
    /// while "; ;" scans to the end and returns false. Null or empty input returns the Attach flag
    /// instead, so an attach-mode connection is still parsed without a string.
    /// </summary>
    private bool ConnectionStringContainsKeyword(string constr)
    {
      if (String.IsNullOrEmpty(constr))
      {
        return _bAttach;
      }

      foreach (char c in constr)
      {
        if (c != ';' && c != ' ')
        {
          return true;
        }
      }
      return false;
    }

		/// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalOpNumber1"]/*' />
    public string InternalOperation1 (){
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if(bTrace){ IfxTrace.PDEntry(446824674u); }

      string conn_Str;

			// A string with real content returns the normalized form produced by the setter's
			// parse. When hidePassword is set, the password is removed outright (bMask false)
			// rather than masked. A null, empty or separator-only string is returned exactly as
			// stored.
			if ( ConnectionStringContainsKeyword(this.connectionString) )
			{
				if (this.hidePassword)
				{
          conn_Str = RemoveConnectionStringPassword(normalizedConnStr, false);
				}		
        else
        {
           conn_Str = normalizedConnStr;
        }							
			}
			else
      {
        conn_Str = connectionString;
      }

      if (bTrace) { IfxTrace.PDExit(446824674u, 0, 0); }

      return conn_Str;
		}
		
		/// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.HiddenPW"]/*' />
    public void HidePassword()
		{
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry(446890439u); }

      // Both flags follow the persist setting from the parsed connection string. With persist off
      // the password is hidden now, and hidePasswordAlways stops a later ConnectionString
      // assignment from clearing hidePassword again.
      this.hidePassword = ! _connSettings._bPersist;
      this.hidePasswordAlways = !_connSettings._bPersist;

      if (bTrace) { IfxTrace.PDData1(446890439u, 10u, 34u, 0, this.hidePassword); }

			if (bTrace) { IfxTrace.PDExit(446890439u, 0, 0); }
		}

		/// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalConnectionHandle"]/*' />
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IntPtr InternalConnectionHandle
		{
			get 
			{
				// The raw native connection handle, IntPtr.Zero while no handle has been obtained
				// from the pool.
				return _dbcWrapper._dbc;
			}
		}

		internal bool IsSameConnection(IfxConnection otherConn)
		{
			// Identity is by native handle, not by object: two connections switched onto the same
			// pooled handle compare equal, and so do two connections that both hold IntPtr.Zero.
			return ( (IntPtr) otherConn._dbcWrapper._dbc) == _dbcWrapper._dbc;			
		}

		/// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalProperty1"]/*' />
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public string InternalProperty1 
    {
      get 
      {
        // With a handle, the level is read from the server and mapped to IsolationLevel, with
        // NOCOMMIT reported as Chaos and any other unknown value rejected. Without a handle the
        // cached _current_isolevel is returned. The result is the enum name, for example
        // "ReadCommitted".
        if(IntPtr.Zero != InternalConnectionHandle)
        {
          IsolationLevel cli_isolevel;

          Ifx32.SQL_ISOLATION iso = (Ifx32.SQL_ISOLATION) GetConnectAttr(Ifx32.SQL_ATTR.TXN_ISOLATION, Ifx32.HANDLER.THROW);

          switch (iso)
          {
            case Ifx32.SQL_ISOLATION.READ_UNCOMMITTED:
              cli_isolevel = IsolationLevel.ReadUncommitted;
              break;
            case Ifx32.SQL_ISOLATION.READ_COMMITTED:
              cli_isolevel = IsolationLevel.ReadCommitted;
              break;
            case Ifx32.SQL_ISOLATION.REPEATABLE_READ:
              cli_isolevel = IsolationLevel.RepeatableRead;
              break;
            case Ifx32.SQL_ISOLATION.SERIALIZABLE:
              cli_isolevel = IsolationLevel.Serializable;
              break;
            case Ifx32.SQL_ISOLATION.NOCOMMIT:
              cli_isolevel = IsolationLevel.Chaos;
              break;
            default:
              throw ODC.UnsupportedIsolationLevel(iso);
          }

          // A disagreement between the server and the cached level is only passed to
          // ADP.TraceException; the server's value is still what is returned.
          if (cli_isolevel != _current_isolevel)
          {
            ADP.TraceException(new Exception("  cli_isolevel = " 
              + cli_isolevel.ToString() + "  current_isolevel = " + _current_isolevel.ToString()));
          }

          return cli_isolevel.ToString();
        }
        else
        {
          return _current_isolevel.ToString();
        }
      }
		}
		
      private IfxMetaDataFactory MetaDataFactory
      {
        get 
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
          UInt64 traceFlags = 0;

          if (bTrace) { IfxTrace.PDEntry(446825518u); }
          // The factory is created on first use and then kept for the life of the connection; bit
          // 0 of the trace flags records that this call created it.
          if (_metaData == null)
          {
            if (bTrace) { traceFlags |= (1 << 0); }
            _metaData = new IfxMetaDataFactory(this);               
          }

          if (bTrace) { IfxTrace.PDExit(446825518u, 0, traceFlags); }

          return _metaData;
        }
      }

      /// <summary>
      /// Attach and InternalProperty4 read and write this same field; it lets Open and
      /// ConnectionStringContainsKeyword proceed with an empty connection string.
      /// </summary>
      private bool _bAttach = false;
      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.Attach"]/*' />
      internal bool Attach
      {
        get { return _bAttach; }
        set { _bAttach = value; }
      }

     /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalProperty4"]/*' />
     [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
      public bool InternalProperty4
      {
        get { return _bAttach; }
        set { _bAttach = value; }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalProperty2"]/*' />
      [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public string InternalProperty2
      {
        [ResourceExposure(ResourceScope.None)]
        [ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]
        [SecuritySafeCritical]
        get
        {
          string pstr_LastDebugStringSent = string.Empty;
          int outputLen = 0;

          // An empty string is returned unless the connection is open and both the handle and the
          // native buffer exist, so the native read below never runs against a closed connection.
          if (ConnectionState.Open != state
              || IntPtr.Zero == _dbcWrapper._dbc
              || null == _buffer)
          {
            return pstr_LastDebugStringSent;
          }
          // For an Ifx_390 server at major version 8, the process-wide string kept by IfxConnPool
          // is returned instead of asking the driver. ServerMajorVersion cannot raise the
          // closed-connection error here, because the state test above already required Open.
          if (ConnectionState.Open == state && eServerType == IfxServerTypes.Ifx_390 && ServerMajorVersion == 8)
          {
            return IfxConnPool._LastDebugStringSentToServer;
          }
          else
          {
            // The driver writes UTF-16 text and reports its length in bytes, so halving outputLen
            // gives characters: 40 bytes become a 20-character string. Any other return code
            // leaves the result empty rather than throwing.
            Ifx32.RETCODE retCode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLGetConnectAttrW(_dbcWrapper._dbc,
                                                                                          (int)Ifx32.SQL_CLI.VS_DBG_STRING,
                                                                                          _buffer.Ptr,
                                                                                          _buffer.Length,
                                                                                          out outputLen);
            if (retCode == Ifx32.RETCODE.SUCCESS || retCode == Ifx32.RETCODE.SUCCESS_WITH_INFO)
            {
              pstr_LastDebugStringSent = Marshal.PtrToStringUni(_buffer.Ptr, (outputLen / 2));
            }

            return pstr_LastDebugStringSent;
          }
        }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalProperty3"]/*' />
      [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public string InternalProperty3
      {
        get
        {
          // Unlike InternalProperty7, this does not create the metadata factory. It returns an
          // empty string until GetSchema or another member has created one.
          if (this._metaData != null)
            return this._metaData.SchemaProcOptions;
          else
            return string.Empty;
        }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalProperty7"]/*' />
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
      public string InternalProperty7
      {
        get
        {
          // Reading MetaDataFactory creates and stores the factory when it is missing, so this
          // property reaches SchemaProcOptions even on first use.
          if (this._metaData == null)
            this._metaData = MetaDataFactory;

          if (this._metaData != null)
            return this._metaData.SchemaProcOptions;
          return string.Empty;
        }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalProperty8"]/*' />
      [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public string InternalProperty8
      {
        get
        {
          // Same lazy creation as InternalProperty7, but returning the factory's
          // UsrLiblProcOptions.
          if (this._metaData == null)
            this._metaData = MetaDataFactory;

          if (this._metaData != null)
            return this._metaData.UsrLiblProcOptions;
          return string.Empty;
        }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalProperty5"]/*' />
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
      public IntPtr InternalProperty5
      {
        // Returns the same native handle as InternalConnectionHandle.
        get { return _dbcWrapper._dbc;  }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalProperty6"]/*' />
      [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public string InternalProperty6
      {
        // Write-only: the value is kept in _test_override_prdid and cannot be read back through
        // this property.
        set { _test_override_prdid = value; }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.DebugOn"]/*' />
      /// <internalonly/>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public bool DebugOn
      {
        // The accessors only read and write _bDebug, adding trace entries around it.
        get
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry(446890181u); }
          if (bTrace) { IfxTrace.PDExit1(446890181u, 0, 0, 34u, 0, _bDebug); }
          return _bDebug;
        }
        set
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry1(446890182u, 34u, 0, value); }
          _bDebug = value;
          if (bTrace) { IfxTrace.PDExit(446890182u, 0, 0); }
        }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ConnectionTimeout"]/*' />
      [ 
        DefaultValue(0), 
        IfxDescription("IfxConnection_ConnectionTimeout"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
      ] 
        public override int ConnectionTimeout {
        get {

          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry(446890017u); }

          if (bTrace) { IfxTrace.PDExit1(446890017u, 0, 0, 13u, 0, this._connSettings._iConnectionTimeout); }

          // There is no setter here; the value comes from the parsed connection-string settings
          // and is cast to int.
          return (int)this._connSettings._iConnectionTimeout;
        }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.Database"]/*' />
      [ 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      	IfxDescription("IfxConnection_Database"),
      ] 
      [ResourceExposure(ResourceScope.None)]
      [ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]	        
      public override string Database 
      {
      		[SecuritySafeCritical]
      		get 
      		{
            bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

            if (bTrace) { IfxTrace.PDEntry(446890019u); }

            string database = string.Empty;
            
            // While closed the name is empty. When open, GetInfo fills the shared native buffer
            // with UTF-16 text and returns its length in bytes, which is halved to a character
            // count. A failing GetInfo throws through HandleError.
            if ( this.IsOpen )
			{
				int cbActual = this.GetInfo ( Ifx32.SQL_INFO.DATABASE_NAME );
				database = Marshal.PtrToStringUni ( this._buffer.Ptr, cbActual / 2 );
			}

            if (bTrace) { IfxTrace.PDExit1(446890019u, 0, 0, 6u, 0, database); }
			
			return database;
		}
	}

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.IsOpen"]/*' />
      public bool IsOpen
      {
        get 
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry(446890075u); }

          // State already keeps only the Open bit, so this tests that bit (value 1); Executing or
          // Fetching flags cannot change the result.
          bool isOpen = ( 1 == ( (int) this.State & (int) ConnectionState.Open ) );

          if (bTrace) { IfxTrace.PDExit1(446890075u, 0, 0, 34u, 0, isOpen); }

          return isOpen; 
        }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.CacheData"]/*' />
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public Boolean CacheData
      {
        get 
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry(446891225u); }
          if (bTrace) { IfxTrace.PDExit1(446891225u, 0, 0, 34u, 0, this._bCacheData); }

          return  this._bCacheData; 
        }     
        set 
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry1(446891226u, 34u, 0, value); }

          this._bCacheData = value; 
          // Explicitly set options pin the connection to its current handle:
          // EnlistDistributedTransaction2 only swaps in another pooled connection sharing the
          // transaction while canChangeConnUnderCovers is still true. The other option setters
          // below clear it for the same reason.
          this.canChangeConnUnderCovers = false;

          if (bTrace) { IfxTrace.PDExit(446891226u, 0, 0); }
        }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ExpressionColumnNameAsEmptyString"]/*' />
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public Boolean ExpressionColumnNameAsEmptyString
      {
        get
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry(446891399u); }
          if (bTrace) { IfxTrace.PDExit1(446891399u, 0, 0, 34u, 0, this._bExprNameAsEmptyStr); }

          return this._bExprNameAsEmptyStr;
        }
        set 
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry1(446891400u, 34u, 0, value); }

          this._bExprNameAsEmptyStr = value;
          this.canChangeConnUnderCovers = false;

          if (bTrace) { IfxTrace.PDExit(446891400u, 0, 0); }
        }

      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ParameterStreaming"]/*' />
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public Boolean ParameterStreaming
      {
        get 
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry(446891401u); }
          if (bTrace) { IfxTrace.PDExit1(446891401u, 0, 0, 34u, 0, this._bParamStreaming); }

          return  this._bParamStreaming; 
        }
        set 
        { 
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry1(446891402u, 34u, 0, value); }

          this._bParamStreaming = value; 
          this.canChangeConnUnderCovers = false;

          if (bTrace) { IfxTrace.PDExit(446891402u, 0, 0); }
        }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.DecimalFloatRoundingMode"]/*' />
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public IfxRoundingMode DecimalFloatRoundingMode
      {
        get 
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry(446891197u); }

          IfxRoundingMode roundmode;

          // Without a handle the mode reported is HalfEven, the one value the setter accepts
          // without a handle, so a read before Open matches what a set would allow.
          if (InternalConnectionHandle != IntPtr.Zero)
          {
            roundmode = (IfxRoundingMode) GetConnectAttr(Ifx32.SQL_ATTR.DECFLOAT_ROUNDING_MODE, Ifx32.HANDLER.THROW);
          }
          else
          {
            roundmode = IfxRoundingMode.HalfEven;
          }

          if (bTrace) { IfxTrace.PDExit1(446891197u, 0, 0, 6u, 0, roundmode); }

          return roundmode;
        }
        [ResourceExposure(ResourceScope.None)]
        [ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]     
        [SecuritySafeCritical]
        set 
        { 
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry1(446891198u, 6u, 0, value); }

          // With a handle, the value must be a defined IfxRoundingMode and is sent to the driver.
          // Without one, only HalfEven is accepted and anything else throws the invalid-handle
          // error, since this setter keeps no field to hold another value.
          if (_dbcWrapper._dbc != IntPtr.Zero)
          {
            Ifx32.RETCODE retcode = Ifx32.RETCODE.ERROR;

            if(Enum.IsDefined(typeof(IfxRoundingMode), value))
            {
              try 
              {
                // Integer attributes pass the value itself in the pointer argument with
                // SQL_IS.INTEGER as the length, so the mode number travels as the IntPtr value.
                retcode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW (_dbcWrapper._dbc , (int) Ifx32.SQL_ATTR.DECFLOAT_ROUNDING_MODE , (IntPtr) (Int32) value, (int) Ifx32.SQL_IS.INTEGER);
              }
              catch(Exception e)
              {
                // A thread abort is recorded on the wrapper. retcode is still ERROR after the
                // catch, so HandleError also runs for a failed call unless HandleUnknownErrors has
                // already thrown.
                if(e is System.Threading.ThreadAbortException && _dbcWrapper != null)
                {
                  _dbcWrapper._bThreadAborted = true;
                }
                IfxConnPool.HandleUnknownErrors("SetConnectAttr:  " + value.ToString(), e, true);
              }
              if(retcode != Ifx32.RETCODE.SUCCESS)
              {
                HandleError(_dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
              }
            }
            else
            {
              throw ADP.ArgumentOutOfRange("DecimalFloatRoundingMode");
            }
          }
          else 
          {
            if(value != IfxRoundingMode.HalfEven)
            {
              throw ODC.InvalidHandle();
            }
          }

          // Reached on every successful set, including the HalfEven reset that Open performs, so
          // that reset pins the connection too.
          this.canChangeConnUnderCovers = false;

          if (bTrace) { IfxTrace.PDExit(446891198u, 0, 0); }
        }
      }

      internal bool ServerSupports(IfxServerFeatures eFeature)
      {
        // Tests bit number eFeature of the 64-bit support mask. For feature 3 the test mask is 1
        // << 3 = 0x8, and the result is true only when that bit is set in ServerSupportBitMask1.
        return ((((ulong) _dbcWrapper.ServerSupportBitMask1) & (((ulong) 1)<<((int) eFeature))) == (((ulong)1)<<((int) eFeature)));
      }

      internal static bool ServerSupports(ulong bitmask, IfxServerFeatures eFeature)
      {
        // Same bit test against a mask the caller supplies, so it needs no connection instance.
        return ((bitmask & (((ulong) 1)<<((int) eFeature))) == (((ulong)1)<<((int) eFeature)));
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalOpNumber13"]/*' />
      /// <internalonly/>
      public bool InternalOperation13 (int iFeature) 
      {
        // Same test as ServerSupports, taking a raw integer feature number.
        return ((((ulong) _dbcWrapper.ServerSupportBitMask1) & (((ulong) 1)<<((int) iFeature))) == (((ulong)1)<<((int) iFeature)));
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ServerVersion"]/*' />
      [ 
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        IfxDescription("IfxConnection_ServerVersion"),
      ] 
      [ResourceExposure(ResourceScope.None)]
      [ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]
      public override string ServerVersion {
        [SecuritySafeCritical]
        get {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry(446890076u); }

          // The version needs an open connection. The text is read once through GetInfo and cached
          // on the wrapper, where an empty string means it has not been read yet.
          if (!IsOpen)
          {
            throw ADP.ClosedConnectionError();
          }

          if (this._dbcWrapper.ServerVersion.Length == 0)
          {
            int cb = GetInfo ( Ifx32.SQL_INFO.DBMS_VER );

            this._dbcWrapper.ServerVersion = Marshal.PtrToStringUni( this._buffer.Ptr, cb / 2 );
          }

          if (bTrace) { IfxTrace.PDExit1(446890076u, 0, 0, 6u, 0, this._dbcWrapper.ServerVersion); }

          return this._dbcWrapper.ServerVersion;
        }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ServerType"]/*' />
        [ 
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      IfxDescription("IfxConnection_ServerType"),
        ] 
        public string ServerType {
          get {
            bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

            if (bTrace) { IfxTrace.PDEntry(446890083u); }

            if (!IsOpen)
              throw ADP.ClosedConnectionError();

            if (bTrace) { IfxTrace.PDExit1(446890083u, 0, 0, 6u, 0, this._dbcWrapper.ServerType); }

            return this._dbcWrapper.ServerType;
          }
        }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ClientCertificate"]/*' />
      [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false),
        Obsolete("This property is depreciated and may be removed in future releases.")
      ]
      public X509Certificate ClientCertificate
      {
        get
        {         
          return null;
        }
        set
        {
        }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ServerMajorVersion"]/*' />
      /// <exclude />
      public int ServerMajorVersion
      {
		get
		{
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry(446891541u); }

          // The version string is read as fixed two-digit fields. For "09.07.0005" the major
          // version is characters 0-1 (9), minor 3-4 (7), build 6-7 (0) and revision 8-9 (5). A
          // shorter or non-numeric string makes Substring or int.Parse throw.
          int afterDecc = int.Parse(this.ServerVersion.Substring(0,2));

          if (bTrace) { IfxTrace.PDExit1(446891541u, 0, 0, 13u, 0, afterDecc); }  

          return afterDecc;
		}
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ServerMinorVersion"]/*' />
      public int ServerMinorVersion
      {
		get
		{
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry(446891542u); }

          // Characters 3-4 of the version string; ServerMajorVersion shows the layout.
          int afterDecc = int.Parse(ServerVersion.Substring(3,2));

          if (bTrace) { IfxTrace.PDExit1(446891542u, 0, 0, 13u, 0, afterDecc); }

          return afterDecc;
		}
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ServerBuildVersion"]/*' />
      public int ServerBuildVersion
      {
		get
		{
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry(446891543u); }

          // Characters 6-7 of the version string.
          int afterDecc = int.Parse(ServerVersion.Substring(6,2));

          if (bTrace) { IfxTrace.PDExit1(446891543u, 0, 0, 13u, 0, afterDecc); }

          return afterDecc;
		}
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ServerRevVersion"]/*' />
      public int ServerRevisionVersion
      {
		get
		{
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry(446891544u); }

          // Characters 8-9 of the version string, the last two of the four-digit group.
          int afterDecc = int.Parse(ServerVersion.Substring(8,2));

          if (bTrace) { IfxTrace.PDExit1(446891544u, 0, 0, 13u, 0, afterDecc); }

          return afterDecc;
		}
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.DataSource"]/*' />
      public override string DataSource
      {
        get 
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
          if (bTrace) { IfxTrace.PDEntry(446890020u); }

          // DataSource reports the same value as Database, so it is empty while the connection is
          // closed.
          string dataSource = Database;

          if (bTrace) { IfxTrace.PDExit1(446890020u, 0, 0, 6u, 0, dataSource); }

          return dataSource;
        }
      }
      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.UserId"]/*' />
      public string UserId
      {
        get
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry(446891545u); }

          if (bTrace) { IfxTrace.PDExit1(446891545u, 0, 0, 6u, 0, this._UserId); }

          return this._UserId;
        }
      }

	/// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.SetConnectionString"]/*' />
    public void SetConnectionString(IfxConnection conn1) 
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry1(446890216u, 6u, 0, conn1); }

      // Only the raw and normalized strings are copied. _connSettings, the user id and the handle
      // wrapper keep this connection's values, and the copy skips the setter's closed-state check
      // and parsing.
      this.connectionString = conn1.connectionString;
      this.normalizedConnStr = conn1.normalizedConnStr;

      if (bTrace) { IfxTrace.PDData1(446890216u, 10u, 6u, 0, IfxConnection.RemoveConnectionStringPassword (this.connectionString, true)); }

      if (bTrace) { IfxTrace.PDExit(446890216u, 0, 0); }
    }

      internal IfxServerTypes eServerType
      {
        get
        {
          // Reports Ifx_UNKNOWN when there is no wrapper; SetIsolationLevel accepts Chaos for that
          // value.
          return this._dbcWrapper == null ? IfxServerTypes.Ifx_UNKNOWN : this._dbcWrapper.eServerType;
        }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.CurrentSchemaSqlString"]/*' />
      private string CurrentSchemaSqlString
      {
        get
        {
          // Names the special register used as the default schema in catalog queries when the
          // caller gives none: Ifx_390 uses CURRENT SQLID, and every other server type uses
          // CURRENT SCHEMA.
          if (this.eServerType != IfxServerTypes.Ifx_390)
          {
            return "CURRENT SCHEMA";
          }

          return "CURRENT SQLID";
        }
      }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ClientUser"]/*' />
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [DefaultValue("")]
    [IfxDescription("IfxConnection_ClientUser")]
    public String ClientUser 
    {
     get 
     {
       bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

       if (bTrace) { IfxTrace.PDEntry (446890406u); }
       // The public client-information properties only add tracing around their Internal
       // counterparts, which hold the logic.
       string userName = InternalClientUser;

       if (bTrace) { IfxTrace.PDExit1(446890406u, 0, 0, 6u, 0, userName); }

       return userName;
     }
      
      set
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry1(446890407u, 6u, 0, value); }

        try
        {          
            InternalClientUser = value;
        }
        finally
        {
          if (bTrace) { IfxTrace.PDExit(446890407u, 0, 0); }
        }
      }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ClientUserNum34"]/*' />
    internal String InternalClientUser 
    {
      get
      {
        String user = String.Empty;
          
          user = _ClientUser;
       
        return user;
      }
      set
      {
        // The native attribute is written only when the value actually changes, but
        // canChangeConnUnderCovers is cleared on every assignment, even an unchanged one.
        if (value != _ClientUser)
        {
         _ClientUser = value;
         // Without a handle, SetiInfoSet records the CLIENTUSER bit instead of calling the driver.
         SetiInfoSet(Ifx32.SQL_ATTR.INFO_USERID, _ClientUser, IfxNmpSetiInfoSettings.CLIENTUSER);          
        }

        this.canChangeConnUnderCovers = false;
      }
    }    

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ClientWorkStation"]/*' />
    [Browsable(true)]    
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [DefaultValue("")]
    [IfxDescription("IfxConnection_ClientWorkStation")]
    public String ClientWorkStation 
    {
      get 
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446890408u); }
        string workstationName = InternalClientWorkStation;

        if (bTrace) { IfxTrace.PDExit1(446890408u, 0, 0, 6u, 0, workstationName); }

        return workstationName;
      }
      
      set
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry1(446890409u, 6u, 0, value); }
        
        try
        {          
            InternalClientWorkStation = value;
        }
        finally
        {
          if (bTrace) { IfxTrace.PDExit(446890409u, 0, 0); }
        }
      }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ClientWorkstationName43"]/*' />
    [
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public String InternalClientWorkStation 
    {
      get
      {
        String strWorkstationName = String.Empty;
        // An explicitly set name wins. Otherwise the driver is asked for its own workstation
        // attribute, and a failed or throwing read yields an empty string rather than an error,
        // with the exception passed to ADP.TraceException.
        if(!String.IsNullOrEmpty(_ClientWorkStation))
          strWorkstationName = _ClientWorkStation;
        else
        {
          Ifx32.RETCODE retCode;
          int outputLen = 0;
        
          if(_dbcWrapper._dbc != IntPtr.Zero)
          {
            try 
            {
              // outputLen counts bytes of UTF-16 text, hence the division by two below.
              retCode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLGetConnectAttrW(_dbcWrapper._dbc, (int) Ifx32.SQL_ATTR.INFO_WRKSTNNAME, _buffer.Ptr, _buffer.Length, out outputLen);
            
              if(retCode == Ifx32.RETCODE.SUCCESS || retCode == Ifx32.RETCODE.SUCCESS_WITH_INFO)
              {
                strWorkstationName = Marshal.PtrToStringUni(_buffer.Ptr, (outputLen / 2));
              }
            }
            catch(Exception e) 
            {
              ADP.TraceException(e);
            }
          }     
        }
        return strWorkstationName;
      }
      set 
      {
        if(_ClientWorkStation != value)
        {
          _ClientWorkStation = value;
          SetiInfoSet(Ifx32.SQL_ATTR.INFO_WRKSTNNAME, _ClientWorkStation, IfxNmpSetiInfoSettings.WRKSTNNAME);                
        }

        this.canChangeConnUnderCovers = false;
      }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ClientAccountingInformation"]/*' />
    [
      DefaultValue(""),
      Browsable(true),
      IfxDescription("IfxConnection_ClientAccountingInformation"),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
    ]
    public String ClientAccountingInformation 
    {
      get 
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446890412u); }
        string accInfo = InternalClientAccountingInformation;

        if (bTrace) { IfxTrace.PDExit1(446890412u, 0, 0, 6u, 0, accInfo); }

        return accInfo;
      }
      
      set
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry1(446890413u, 6u, 0, value); }

        try
        {          
            InternalClientAccountingInformation = value;
        }
        finally
        {
          if (bTrace) { IfxTrace.PDExit(446890413u, 0, 0); }
        }
      }
    }  

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ClientAccountingInfo46"]/*' />
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public String InternalClientAccountingInformation 
    {
      get    
      {         
        String clientAccInfo = String.Empty;
        clientAccInfo = _ClientAccountingInformation;

        return clientAccInfo;
      }
      set
      {
        // As with the other client fields, the driver is called only on a change, while the setter
        // always pins the connection.
        if (value != _ClientAccountingInformation)
        {
          _ClientAccountingInformation = value;
          SetiInfoSet(Ifx32.SQL_ATTR.INFO_ACCTSTR, _ClientAccountingInformation, IfxNmpSetiInfoSettings.ACCTSTR);
        }
        this.canChangeConnUnderCovers = false;
      }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ClientApplicationInformation"]/*' />
    [
      DefaultValue(""),
      Browsable(true),
      IfxDescription("IfxConnection_ClientApplicationInformation"),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
    ]
    public String ClientApplicationInformation 
    {
      get
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446890410u); }
        string appInfo = InternalClientApplicationInformation;

        if (bTrace) { IfxTrace.PDExit1(446890410u, 0, 0, 6u, 0, appInfo); }

        return appInfo;
      }

      set
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry1(446890411u, 6u, 0, value); }

        try
        {          
            InternalClientApplicationInformation = value;
        }
        finally
        {
          if (bTrace) { IfxTrace.PDExit(446890411u, 0, 0); }
        }
      }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ClientAppInfo48"]/*' />
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public String InternalClientApplicationInformation 
    {
      get
      {
        String appInfo = String.Empty;
          appInfo = _ClientApplicationInformation;

        return appInfo;
      }

      set 
      {
        if (value != _ClientApplicationInformation)
        {
          _ClientApplicationInformation = value;

            this.SetiInfoSet(Ifx32.SQL_ATTR.INFO_APPLNAME, _ClientApplicationInformation, IfxNmpSetiInfoSettings.APPLNAME);
        }

        this.canChangeConnUnderCovers = false;
      }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ClientProgramName"]/*' />
    [
      DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
      DefaultValue(""),
      Browsable(true),
      IfxDescription("IfxConnection_ClientProgramName")
    ]
    public String ClientProgramName 
    {
      get 
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446891387u); }
        string programName = InternalClientProgramName;

        if (bTrace) { IfxTrace.PDExit1(446891387u, 0, 0, 6u, 0, programName); }

        return programName;
      }
      set 
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry1(446891388u, 6u, 0, value); }

        try
        {              
            InternalClientProgramName = value;
        }
        finally
        {
          if (bTrace) { IfxTrace.PDExit(446890409u, 0, 0); }
        }
      }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ClientProgramName50"]/*' />
    [
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public String InternalClientProgramName 
    {
      get 
      {
        String progName = String.Empty;
          progName = _ClientProgramName;

        return progName;
      }
      set
      {
        // Same change-only write as the other client fields, recording the PRGNAME bit when no
        // handle exists.
        if (value != _ClientProgramName)
        {
          _ClientProgramName = value;
          this.SetiInfoSet(Ifx32.SQL_ATTR.INFO_PROGRAMNAME, _ClientProgramName, IfxNmpSetiInfoSettings.PRGNAME);
        }

        this.canChangeConnUnderCovers = false;
      }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ClientProgramID"]/*' />
    [
      DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
      DefaultValue(""),
      Browsable(true),
      IfxDescription("IfxConnection_ClientProgramID")
    ]
    public String ClientProgramID 
    {
      get 
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446890414u); }
        string pstr_progid=string.Empty;

          pstr_progid = InternalClientProgramID;

        if (bTrace) { IfxTrace.PDExit1(446890414u, 0, 0, 6u, 0, pstr_progid); }

        return pstr_progid;
      }
      set 
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry1(446890415u, 6u, 0, value); }

        try
        {          
            InternalClientProgramID = value;
        }
        finally
        {
          if (bTrace) { IfxTrace.PDExit(446890415u, 0, 0); }
        }
      }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ClientPrgId52"]/*' />
    [
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      Browsable(false)
    ]
    public String InternalClientProgramID 
    {
      get 
      {
        String pstr_progid=String.Empty;

          pstr_progid = _ClientProgramID;  

        return pstr_progid;
      }
      set 
      {
        // Same change-only write, recording the PRGID bit when no handle exists.
        if (value != _ClientProgramID)
        {
          _ClientProgramID = value;
          this.SetiInfoSet(Ifx32.SQL_ATTR.INFO_PROGRAMID, _ClientProgramID, IfxNmpSetiInfoSettings.PRGID);
        }
          this.canChangeConnUnderCovers = false;
      }
    }
   
    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ClientCorrelationToken"]/*' />
    [      
      DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
      DefaultValue(""),
      Browsable(true),
      IfxDescription("IfxConnection_ClientCorrelationToken")
    ]
    public String ClientCorrelationToken
    {
      get
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446891799u); }
        string id = InternalClientCorrelationToken;

        if (bTrace) { IfxTrace.PDExit1(446891799u, 0, 0, 6u, 0, id); }

        return id;
      }
      set
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry1(446891798u, 6u, 0, value); }

        try
        {          
          InternalClientCorrelationToken = value;
        }
        finally
        {
          if (bTrace) { IfxTrace.PDExit(446891798u, 0, 0); }
        }
      }
    }
    
    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalClientCorrelationToken"]/*' />
    [
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)      
    ]
    public String InternalClientCorrelationToken
    {
      get
      {
        String strCorrelationToken = String.Empty;
        // An explicitly set token wins. Otherwise the driver's current token is read into the
        // shared buffer, and any failure yields an empty string.
        if(_ClientCorrelationToken.Length > 0)
          strCorrelationToken = _ClientCorrelationToken;
        else
        {
          Ifx32.RETCODE retCode;
          int outputLen = 0;
          if(_dbcWrapper._dbc != IntPtr.Zero)
          {
            try 
            {
              retCode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLGetConnectAttrW (_dbcWrapper._dbc , (int) Ifx32.SQL_ATTR.INFO_CORRTOKEN , _buffer.Ptr , _buffer.Length, out outputLen);
            
              if(retCode == Ifx32.RETCODE.SUCCESS || retCode == Ifx32.RETCODE.SUCCESS_WITH_INFO)
              {
                strCorrelationToken = Marshal.PtrToStringUni(_buffer.Ptr, (outputLen / 2));
              }
            }
            catch(Exception e) 
            {
              ADP.TraceException(e);
            }
          }     
        }
        return strCorrelationToken;
      }
      set
      {
        // Written to the driver only on a change; with no handle the CLIENT_CORR_TOKEN bit is
        // recorded instead.
        if (value != _ClientCorrelationToken)
      	{
          _ClientCorrelationToken = value;
          this.SetiInfoSet(Ifx32.SQL_ATTR.INFO_CORRTOKEN, _ClientCorrelationToken, IfxNmpSetiInfoSettings.CLIENT_CORR_TOKEN);
        }
          this.canChangeConnUnderCovers = false;
      }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.State"]/*' />
    [
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
      IfxDescription("DbConnection_State"),
      Browsable(false)
    ]       
      public override ConnectionState State 
     {
        get 
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry(446890021u); }

          if (bTrace) { IfxTrace.PDExit1(446890021u, 0, 0, 6u, 0, ConnectionState.Open & state); }

          // Only the Open bit of the internal state is exposed, so callers see Open or Closed
          // while the Executing and Fetching bits set during command execution stay internal. For
          // example, an internal state of Open|Executing reports Open.
          return ConnectionState.Open & state;
        }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InfoMessage"]/*' />
      [IfxDescription("DbConnection_InfoMessage")]
      [IfxCategory("DataCategory_InfoMessage")]
      public event IfxInfoMessageEventHandler InfoMessage
      {
        add
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry1(446891546u, 6u, 0, value); }

          // Handlers combine under normal multicast delegate rules; OnInfoMessage and the error
          // handlers read this field directly.
          infoMessageEventHandler += value;

          if (bTrace) { IfxTrace.PDExit(446891546u, 0, 0); }
        }
        remove
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry1(446891547u, 6u, 0, value); }

          infoMessageEventHandler -= value;

          if (bTrace) { IfxTrace.PDExit(446891547u, 0, 0); }
        }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.IsAlive"]/*' />
	  internal bool IsAlive 
      {
        get 
        {
          // _connectionIsDead starts true and is cleared by Open, so a connection that has never
          // been opened is not alive. ConnectionIsAlive sets it again when the driver reports the
          // link dead.
          return !this._connectionIsDead;
        }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.UseLocalTransaction"]/*' />
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public bool UseLocalTransaction
      {
        get
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry(446891147u); }
          if (bTrace) { IfxTrace.PDExit1(446891147u, 0, 0, 34u, 0, _bUseLocalTransaction); }

          return _bUseLocalTransaction;
        }
        set
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry1(446891548u, 34u, 0, value); }

          // Only stores the flag; setting it neither starts nor ends a transaction.
          _bUseLocalTransaction = value;

          if (bTrace) { IfxTrace.PDExit(446891548u, 0, 0); }
        }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.StateChange"]/*' />
      [IfxDescription("DbConnection_StateChange")]
      [IfxCategory("DataCategory_StateChange")]
      public override event StateChangeEventHandler StateChange
      {
        add
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry1(446891549u, 6u, 0, value); }

          stateChangeEventHandler += value;

          if (bTrace) { IfxTrace.PDExit(446891549u, 0, 0); }
        }
        remove
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry1(446891550u, 6u, 0, value); }

          stateChangeEventHandler -= value;

          if (bTrace) { IfxTrace.PDExit(446891550u, 0, 0); }
        }
      }

    /// <summary>
    /// Parsed connection settings: ReplaceConnectionStringParms fills them from the
    /// ConnectionString setter, and the pool's Open receives them by reference.
    /// </summary>
    internal IfxConnPool.IfxConnSettings    _connSettings = new IfxConnPool.IfxConnSettings();
    internal IfxConnPool.IfxConnSettingsInternal    _settingsInternal = new IfxConnPool.IfxConnSettingsInternal();
		internal bool _bIsoLevelInDSDriver = false;
    /// <summary>
    /// Both counters are reset whenever a new ConnectionString is assigned, and Clone copies them.
    /// </summary>
    internal int supportedSQLTypes = 0;
    internal int testedSQLTypes = 0;                            

    /// <summary>
    /// Starts true and is cleared by the option and client-information setters. While it is true,
    /// enlistment may switch this object to another pooled connection already in the same
    /// distributed transaction.
    /// </summary>
    internal bool canChangeConnUnderCovers = true;

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.IsConnectionFromPool"]/*' />
      public bool IsConnectionFromPool
      {
        get 
        {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          if (bTrace) { IfxTrace.PDEntry(446891744u); }

          if (bTrace) { IfxTrace.PDExit1(446891744u, 0, 0, 34u, 0, _isConnFromPool); }

          return this._isConnFromPool;
        }
      }

        /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.Clone"]/*' />
        object ICloneable.Clone() 
	  {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446890078u); }

        // The clone is built closed, without a handle. It gets the raw and normalized strings,
        // copies of both settings objects and the flags set below, but not the client-information
        // values or options such as CacheData, which start at their defaults.
        IfxConnection clonedConnection = new IfxConnection();

        clonedConnection.connectionString = this.connectionString;
        clonedConnection.normalizedConnStr = this.normalizedConnStr;

        // Copy over the connection settings
        this._connSettings.Copy(clonedConnection._connSettings);
        this._settingsInternal.Copy(clonedConnection._settingsInternal);

        clonedConnection.supportedSQLTypes = this.supportedSQLTypes;
		clonedConnection.testedSQLTypes = this.testedSQLTypes;

        clonedConnection.hidePassword = this.hidePassword;
        clonedConnection.hidePasswordAlways = this.hidePasswordAlways;
        clonedConnection._connectionIsDead = this._connectionIsDead;

        // The ConnectionString setter is bypassed above, so the wrapper is initialized here as the
        // setter would have done after parsing.
        clonedConnection._dbcWrapper.InitDBCWrapper();

		clonedConnection._bResultSetAsReturnValue = this._bResultSetAsReturnValue;

  	  if (bTrace) { IfxTrace.PDExit(446890078u, 0, 0); }

	    return clonedConnection;
	  }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.Dispose1"]/*' />
    protected override void Dispose(bool disposing) 
    {
       bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry1(446890032u, 34u, 0, disposing); }

      // If this is an explicit Dispose(), clear the connectionstring and destroy the buffer

      if (disposing) {
	      // Close runs first so the handle goes back to the pool. The strings are then cleared,
	      // leaving connectionString null, so a later Open fails unless Attach is set.
	      try {
		    Close();
		    this.connectionString = null;
            this.normalizedConnStr = null;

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
          } catch {} // if this exception is thrown either something already
                     // disposed us and closed the connection or we're hosed with
                     // memory violations, anyway it got closed, continue
        }
        
        base.Dispose(disposing);
       
        // Finalization is suppressed on both the disposing and the finalizer path.
        GC.SuppressFinalize(this);

      if (bTrace) { IfxTrace.PDExit(446890032u, 0, 0); }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.DisposeClose"]/*' />
    internal void DisposeClose() 
    {
       bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry(446824537u); }

	    // Ending the chain and resetting the isolation level still run statements or attribute
	    // calls on the live handle, so CloseAndRelease comes last.
	    if ( this._bChainStarted )
		  {
			  this.EndChain ( );
		  }

		  if (null != this.weakTransaction)
		  {
		    // Reading Target into a local keeps the transaction reachable during the check. A live
		    // transaction is disposed; one already collected is rolled back directly on the
		    // wrapper.
		    IDisposable rollback = (IDisposable) this.weakTransaction.Target;

		    if ((null != rollback) && this.weakTransaction.IsAlive)
		    {
		      rollback.Dispose();
		    }
		    else if ( ! this.weakTransaction.IsAlive ) 
		    {
		      RollbackDeadTransaction();
		    }
		  }

      if(null != weakCommandCache)
      {
        // AddCommand fills slots from the front and never sets one back to null, so the first null
        // slot ends the used part of the array. Slots whose command was collected are skipped.
        int count = weakCommandCache.Length;

        for(int i = 0; i < count; ++i)
        {
	        WeakReference weak = weakCommandCache[i];

	        if (null != weak)
	        {
            IfxCommand value = (IfxCommand) weak.Target;

	          if ((null != value) && weak.IsAlive)
	          {
			        // On a dead connection, each command is flagged as canceling before it is
			        // closed.
			        if(!this.IsAlive)value.Canceling = true;
			          value.CloseFromConnection();
	          }
	        }
	        else
          {
            break;
          }
        }
      }
      if(null != this._xmlSchemaCommand)
      {
        if(!this.IsAlive)
        {
          this._xmlSchemaCommand.Canceling = true;
        }
        this._xmlSchemaCommand.CloseFromConnection();
      }
      // Returning the handle at its default isolation level keeps the next user of the pooled
      // connection from inheriting this level. The reset is skipped when the connection is dead or
      // marked in error.
      if (_current_isolevel != _default_isolevel && IsAlive && !_bError)
        SetIsolationLevel(_default_isolevel);

      // Commit the SetInfo attributes to hDbc and then free the object
      if (_SetiInfoStruct.bitMask != 0)
      {
        // The pooled wrapper receives the mask of client-information attributes recorded while
        // this connection had no handle.
        if(_dbcWrapper._pConn != null)
        {
               ((ManagedConnectionWrapper)_dbcWrapper._pConn)._SetiInfoBitMask = _SetiInfoStruct.bitMask;
        }
      }

      // Close and release the DBC
		  Ifx32.RETCODE retcodeCAR = _dbcWrapper.CloseAndRelease(_bError, _bFlushPool);

		  if (null != this._buffer)
		  {
		    this._buffer.Dispose();
		    this._buffer = null;
		  }

		  if (null != this._convBuffer)
		  {
			  this._convBuffer.Dispose();
			  this._convBuffer = null;
		  }

		  // The ANSI flag is cached per open. Clearing it makes isANSI_IDS ask again after the
		  // next Open, which may be on another database.
		  this.cached_ANSIFlag = false;

		  // State becomes Closed before any error is raised, so a failed release still leaves the
		  // object closed and reopenable.
		  this.state = ConnectionState.Closed;

		  // if we couldn't close connection; raise an exception
		  if( retcodeCAR != Ifx32.RETCODE.SUCCESS )
		  {
		    HandleError( this._dbcWrapper._dbc , Ifx32.SQL_HANDLE.DBC, retcodeCAR );
		  }

      if (bTrace) { IfxTrace.PDExit(446824537u, (int) retcodeCAR, 0); }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.GetConnectAttr"]/*' />
    [ResourceExposure(ResourceScope.None)]
    [ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]
    [SecuritySafeCritical]
    internal int GetConnectAttr (Ifx32.SQL_ATTR attribute, Ifx32.HANDLER handler )
    {
      // Reads an integer-valued attribute into the shared buffer and returns its first four bytes.
      // Anything other than SUCCESS counts as failure, including SUCCESS_WITH_INFO. With THROW,
      // HandleError raises the error, or for a warning only fires InfoMessage and returns, and the
      // method then yields -1. With any other handler it returns -1 without raising anything. A
      // missing handle is treated as INVALID_HANDLE.
      Ifx32.RETCODE retcode;
      int outputLen = 0;
      if ( this._dbcWrapper._dbc != IntPtr.Zero) 
      {
		    try 
		    {
		      retcode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLGetConnectAttrW ( _dbcWrapper._dbc , (int) attribute , _buffer.Ptr , _buffer.Length , out outputLen );
		    } 
		    catch(Exception e) 
		    {
		      if(e is System.Threading.ThreadAbortException && _dbcWrapper != null)
		      {
		        _dbcWrapper._bThreadAborted = true;
		      }
		      // A thread abort marks the wrapper before HandleUnknownErrors runs; if that call
		      // returns, the attribute read is treated as an ordinary error.
		      IfxConnPool.HandleUnknownErrors("GetConnectAttr:  " + attribute.ToString(), e, true);
		      retcode = Ifx32.RETCODE.ERROR;
		    }
      }
      else
      {
        retcode = Ifx32.RETCODE.INVALID_HANDLE;
      }
      
        if ( retcode != Ifx32.RETCODE.SUCCESS )
        {
            if (handler == Ifx32.HANDLER.THROW) HandleError( this._dbcWrapper._dbc , Ifx32.SQL_HANDLE.DBC, retcode );
            return -1;
        }
        
        return Marshal.ReadInt32(_buffer.Ptr);                
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.GetInfo"]/*' />
    [ResourceExposure(ResourceScope.None)]
	  [ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]
	  [SecuritySafeCritical]
	  internal int GetInfo(Ifx32.SQL_INFO info) 
		{
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry(446824841u); }

	    // Returns the length the driver reports in bytes, not characters. Callers halve it to read
	    // UTF-16 text from the shared 1024-byte buffer, so a 30-byte result is a 15-character
	    // string.
	    Ifx32.RETCODE retcode;
	    Int16 cchActual = 0;
	    if (this._dbcWrapper._dbc != IntPtr.Zero) 
	    {
        if (bTrace) { IfxTrace.PDData1(446824841u, 10u, 1u, 0, this._dbcWrapper._dbc); }

		    retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLGetInfoW ( this._dbcWrapper._dbc, (Int16) info, this._buffer.Ptr, (Int16) this._buffer.Length, out cchActual );
      
		    if (bTrace) { IfxTrace.PDData1(446824841u, 100u, 13u, 0, retcode); }
	    } else 
	    {
	      retcode = Ifx32.RETCODE.INVALID_HANDLE;
	    } 

	    // A SUCCESS_WITH_INFO result also reaches HandleError, which only fires InfoMessage and
	    // does not throw, so the byte count is still returned.
	    if (retcode != Ifx32.RETCODE.SUCCESS)
	    {
	      HandleError(this._dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
	    }

      if (bTrace) { IfxTrace.PDExit1(446824841u, 0, 0, 13u, 0, cchActual); }

      return cchActual; // in bytes, not chars
	  }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.HandleErrorNoThrow"]/*' />
    internal Exception HandleErrorNoThrow(IntPtr hHandle, Ifx32.SQL_HANDLE hType, Ifx32.RETCODE retcode)
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry(446824599u); }

      try
      {
        // This overload always asks for cleanup marking, so an error on a dead connection also
        // sets _bError before the connection is closed.
        return HandleErrorNoThrow(hHandle, hType, retcode, true);
      }
      finally
      {
        if (bTrace) { IfxTrace.PDExit(446824599u, 0, 0); }
      }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.HandleErrorNoThrow2"]/*' />
    [ResourceExposure(ResourceScope.None)]
    [ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]
    internal Exception HandleErrorNoThrow(IntPtr hHandle, Ifx32.SQL_HANDLE hType, Ifx32.RETCODE retcode, bool markForCleanup)
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry(446824599u); }

      try
      {
        // SUCCESS returns null. SUCCESS_WITH_INFO fetches diagnostics only when a listener exists
        // and still returns null. INVALID_HANDLE returns an exception without reading diagnostics.
        // Every other code becomes an exception built from the diagnostic records.
        switch (retcode)
        {
          case Ifx32.RETCODE.SUCCESS:
            break;
          case Ifx32.RETCODE.SUCCESS_WITH_INFO:
            if (null != this.infoMessageEventHandler)
            {
              IfxErrorCollection errors = Ifx32.GetDiagErrors(hHandle, hType, retcode);
              this.OnInfoMessage(new IfxInfoMessageEventArgs(errors));
            }
            break;
          case Ifx32.RETCODE.INVALID_HANDLE:
            return ODC.InvalidHandle();
          default:
            IfxErrorCollection messages = Ifx32.GetDiagErrors(hHandle, hType, retcode);
            Exception e;

            int nativeError = 0;
            string sqlState = null;
            bool connectionUnusable = false;

            // The loop keeps only the message and native error of the last diagnostic record, so
            // the classification below depends on that record. With records -1224 then -100,
            // nativeError ends as -100 and neither pool flag is set.
            foreach (IfxError current in messages)
            {
              sqlState = current.Message;
              nativeError = current.NativeError;
            }

            // Native errors -1224 and -1226 mark the connection in error; -1224 also sets
            // _bFlushPool. CloseAndRelease receives both flags when the handle is released.
            if (nativeError == -1224 || nativeError == -1226)
            {
              this._bError = true;

              if (nativeError == -1224)
              {
                this._bFlushPool = true;
              }
            }
            // sqlState actually holds the message text here. A -998 error whose message contains
            // "15" becomes the not-in-transaction exception and marks the connection in error.
            if (nativeError == -998 && null != sqlState && sqlState.IndexOf("\"15\"") != -1)
            {
              this._bError = true;
              e = new IfxNotInTransactionException(messages, retcode);
            }
            else if (nativeError == -713 && null != sqlState && sqlState.IndexOf("DECFLOAT") != -1)
            {
              e = new IfxRoundingModeException(messages, retcode);
            }
            else if (this._connSettings._bTrusted && (nativeError == -20361
                                            || nativeError == -30082
                                            || nativeError == -1046
                                            || nativeError == -567
                                            || (null != sqlState && sqlState.IndexOf("=HY009") != -1)))
            {
              // For a trusted connection, the listed errors close the connection at once and flag
              // the exception as leaving it unusable, which skips the dead-connection cleanup
              // below.
              this.Close();
              e = new IfxException(messages, retcode);
              connectionUnusable = true;
            }
						else if(nativeError == -1531)
						{
							 // Native error -1531 also skips that cleanup, but the connection is
							 // not closed.
							 e = new IfxException(messages, retcode);
								connectionUnusable = true;	
						}
            else
            {
              e = new IfxException(messages, retcode);
            }

            // When the driver reports the link dead, the connection is closed once.
            // _bCleaningUpOnError stops re-entry: Close can fail in CloseAndRelease and call
            // HandleError again, which would otherwise find the connection still dead and close it
            // again. Open clears the flag.
            if (false == (ConnectionIsAlive()) && false == this._bCleaningUpOnError && !connectionUnusable)
            {
              if (markForCleanup)
              {
                this._bError = true;
              }

              this._bCleaningUpOnError = true;
              this.Close();     /* So connection pool doesn't reset database attributes */
              // Reset after Close has used it, so a -1224 flush applies only to this close.
              this._bFlushPool = false;
            }
            return e;
        }
        return null;
      }
      finally
      {
        if (bTrace) { IfxTrace.PDExit(446824599u, 0, 0); }
      }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.HandleErrorStatic"]/*' />
    [ResourceExposure(ResourceScope.None)]
    [ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]
    internal static Exception HandleErrorStatic(IntPtr hHandle, Ifx32.SQL_HANDLE hType, Ifx32.RETCODE retcode, IfxConnection pConn)
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

   if (bTrace) { IfxTrace.PDEntry(446824700u); }

   try
   {
	  // Static variant for callers that may have no connection; with pConn null, only the
	  // exception is built. With a connection it fires InfoMessage, marks -998 not-in-transaction
	  // errors and closes a dead connection. It does none of the -1224/-1226, rounding-mode or
	  // trusted-connection handling of HandleErrorNoThrow.
	  switch (retcode)
	  {
	    case Ifx32.RETCODE.SUCCESS:
		break;
	  case Ifx32.RETCODE.SUCCESS_WITH_INFO:
	    if (null != pConn) 
	    {
		      if (null != pConn.infoMessageEventHandler) 
		      {
			          IfxErrorCollection infoMessages = Ifx32.GetDiagErrors(hHandle, hType, retcode);
				      pConn.OnInfoMessage (new IfxInfoMessageEventArgs (infoMessages));
		      }
	    }
	    break;
	  case Ifx32.RETCODE.INVALID_HANDLE:
	    return ODC.InvalidHandle ( );
	  default:
	    IfxErrorCollection messages = Ifx32.GetDiagErrors(hHandle, hType, retcode);
            Exception e;

            int nativeError = 0;
            string sqlState = null;

		  foreach (IfxError current in messages)
		  {
				sqlState = current.Message;
				nativeError = current.NativeError;
		   }

           if (nativeError == -998 && null != sqlState && sqlState.IndexOf("\"15\"") != -1)
           {
	        if (pConn != null)
		    {
				    pConn._bError = true;
		        }
                        e = new IfxNotInTransactionException(messages, retcode);
           }
            else
            {
                e = new IfxException(messages, retcode);
            }

          if (null != pConn) 
	      {
	        // Same re-entry guard as the instance version, but here _bError is always set before
	        // closing.
	        if (false == pConn.ConnectionIsAlive() && false == pConn._bCleaningUpOnError)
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
        if (bTrace) { IfxTrace.PDExit(446824700u, 0, 0); }
      }
    }
                     
    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.HandleError"]/*' />
    [ResourceExposure(ResourceScope.None)]
    [ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]
    internal void HandleError(IntPtr hHandle, Ifx32.SQL_HANDLE hType, Ifx32.RETCODE retcode )
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry(446824600u); }

      // Codes that HandleErrorNoThrow maps to null, such as SUCCESS_WITH_INFO, return normally.
      Exception e = HandleErrorNoThrow (hHandle, hType, retcode);
      if (null != e) 
      {
        if (bTrace) { IfxTrace.PDExit(446824600u, 1, 0); }
        throw e;
      }

      if (bTrace) { IfxTrace.PDExit(446824600u, 0, 0); }
    }

		internal  bool InsertStmtListLink(IntPtr pNewItem ,ref IntPtr pListLock)
		{
			// Delegates to the wrapper, which owns the native statement list.
			return this._dbcWrapper.InsertStmtListLink(pNewItem, ref pListLock);
		}

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.OnInfoMessage"]/*' />
    internal void OnInfoMessage(IfxInfoMessageEventArgs args) {
		// A throwing handler is caught and passed to ADP.TraceException, not rethrown, so a
		// failing listener cannot turn a warning into a failure of the call that produced it.
		if (null != this.infoMessageEventHandler) 
		{
			try 
			{
				this.infoMessageEventHandler(this, args);
			}
			catch(Exception e) 
			{
				ADP.TraceException(e);
			}
		}
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.OnStateChange"]/*' />
    protected override void OnStateChange(StateChangeEventArgs scevent) 
    {
      if (null != this.stateChangeEventHandler) 
      {
 				// Unlike InfoMessage, exceptions from StateChange handlers propagate to the caller
 				// of Open or Close.
 				this.stateChangeEventHandler(this, scevent);
      }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.Open"]/*' />
      [ResourceExposure(ResourceScope.None)]
      [ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]
      [SecuritySafeCritical]
      public override void Open ()
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446890028u); }

        // make sure the connection string is valid

        if ( ! ( ConnectionState.Closed == this.State ) )
        {
          // Open is allowed only from Closed. State hides the Executing and Fetching bits, so any
          // open connection reports Open here.
          throw ADP.ConnectionAlreadyOpen ( this.State );
        }
        else if ( ADP.IsEmpty ( this.connectionString ) && !_bAttach)
        {
          throw ADP.NoConnectionString ( );
        }
        else if ( null == this.connectionString )
        {
          // Attach mode with no string set yet: set up the attach path as the constructor does.
          ConnectionString = String.Empty;
        }
        // The raw string may be at most 1024 characters; the setter has already applied the same
        // limit to the normalized form.
        if ( connectionString.Length > 1024 )
        {
          throw ODC.ConnectionStringTooLong ( );
        }
		
		// Two demands run: first the static provider permission, then one scoped to this exact
		// connection string, built with or without synonym processing as the settings require.
		IfxPermission.Demand();
        IfxPermission permObj = new IfxPermission(System.Security.Permissions.PermissionState.None);
        if (_connSettings._bSkipSynonymProcessing)
        {
          permObj.AddWithSkipSynonymProcessing(this.connectionString, "", KeyRestrictionBehavior.AllowOnly);
        }
        else
        {
          permObj.Add(this.connectionString, "", KeyRestrictionBehavior.AllowOnly);
        }
        permObj.Demand();

          // Allocate a connection buffer if we don't already have one
          if (null == this._buffer)
          {
            // DisposeClose disposes and clears the buffer, so each Open after a Close allocates a
            // new 1024-byte one, which the attribute and info readers then share.
            this._buffer = new CNativeBuffer( 1024 );
          }

        // The process-wide pool is attached to the wrapper on its first Open and reused
        // afterwards.
        if (this._dbcWrapper._pConnPool == null)
        {
          _dbcWrapper._pConnPool = g_ConnPool;
          g_ConnPool.GetIfxConnPool();
        }
          // if we successfully allocate an hDbc we have a valid
          // connection... With Connection Pooling this now becomes
          // dependent on the pool itself
          if (!IsOpen)
          {
        		// The pool returns the handle and fills the normalized string, the settings and
        		// the pooled wrapper through its ref arguments.
        		this._dbcWrapper._dbc =
        		this._dbcWrapper._pConnPool.Open	(
        		this, 
        		ref normalizedConnStr, 
        		ref	_connSettings, 
        		ref	this._dbcWrapper._pConn
        		);
            // A fresh handle clears the dead, cleanup and error flags left by any earlier failure
            // on this object.
            _connectionIsDead = false;
            this._bCleaningUpOnError = false;
            this._bError = false; // Reset it back to false.
          	this._dbcWrapper._isOpen = true;

            // Without persist, the stored string has its password masked and hidePassword is set,
            // so neither ConnectionString nor tracing exposes it after Open.
            if (!_connSettings._bPersist)
            {
              hidePassword = true;
              connectionString = RemoveConnectionStringPassword(connectionString, true);
            }

            this._iServerCP = _connSettings._iServerCP;
          	this._dbcWrapper._bThreadAborted = this._bThreadAborted;
            state = ConnectionState.Open;

            // In design time the filter is derived from the connection string; otherwise it comes
            // from the InternalProperty9 setting when one was given.
            if (IfxConnPool.InDesignTime)
            {
              VsToolsFilter = IfxConnPool.GetVsToolsFilter(ConnectionString);
            }
            else
            	if (!String.IsNullOrEmpty (_connSettings._szInternalProperty9))
            	  {
            		VsToolsFilter = IfxConnPool.ParseInternalProperty9 (_connSettings._szInternalProperty9);
            	  }

          	if (this._dbcWrapper._pListLock != IntPtr.Zero)
          	{
          		if (bTrace) { IfxTrace.PDData1(446890028u, 88u, 1u, 0, this._dbcWrapper._pListLock); }
          		IntPtr hListLock = this._dbcWrapper._pListLock;

          		// The native statement-list lock is an atomic flag at offset 8 of the native
          		// structure. This waits until it can set it from 0 to 1, and clears the list head
          		// at offset 16 before releasing it.
          		while(SafeNativeMethods.InterlockedCompareExchange(ADP.IntPtrOffset(hListLock, 8) //_StmtList.hListLock
          			, new IntPtr(1), IntPtr.Zero) != IntPtr.Zero)
          		{
          			// Sleep(0) yields the time slice while another thread holds the flag.
          			System.Threading.Thread.Sleep(0);
          		}
          		{
          			if (bTrace) { IfxTrace.PDData1(446890028u, 89u, 6u, 0, "PROBE ONLY"); }
          		}
          		try 
          		{
          			Marshal.WriteIntPtr(this._dbcWrapper._pListLock, 16 /* StmtList.hListHead */, IntPtr.Zero); 	
          		}
          		finally
          		{
          			Marshal.WriteIntPtr(hListLock, 8/*_StmtList.hListLock*/, IntPtr.Zero);
          		}
          	}
          	ManagedConnectionWrapper _pConnLocal = (ManagedConnectionWrapper)this._dbcWrapper._pConn;
            // For Ifx_VM_VSE servers the pooled wrapper is set to roll back when it disconnects.
            if (this.eServerType == IfxServerTypes.Ifx_VM_VSE)
            {
              ManagedConnectionWrapper tempConn = (ManagedConnectionWrapper)this._dbcWrapper._pConn;
              tempConn._bRollbackOnDisconnect = true;
            }

            IfxConnPool.HandleDebuggerSupportAfterOpen(this);
        }           
        // Reading ServerVersion here fetches and caches the version on the wrapper right after
        // connecting; the local value is not used further.
        string dbms = ServerVersion;

        if (null != this.stateChangeEventHandler)
        {
          // StateChange fires only after the handle and state are in place, so handlers can use
          // the open connection.
          OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }
        try
        {
          // When the settings require it, the rounding mode is reset to HalfEven on every Open.
          // This goes through the property setter, so it also clears canChangeConnUnderCovers.
          if(_connSettings._bEnsureDefaultDFRM)
            DecimalFloatRoundingMode = IfxRoundingMode.HalfEven;
        }
        catch(Exception e)
        {
          throw e;
        }

        if (bTrace) { IfxTrace.PDExit(446890028u, 0, 0); }
      }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.OpenNull"]/*' />
      [ResourceExposure(ResourceScope.None)]
      [ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]
      internal void OpenNull (IfxContext.IfxContextInternal context)
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446824679u); }

        // While _bNullConnect is set, readers opened on this connection are registered with the
        // given context through AddRsRef and DelRsRef. The fixed string opens an unpooled
        // connection.
        _bNullConnect = true;
        contextInternal = context;

        this.ConnectionString = "DATABASE=NULLCONNECT;UID=STP;POOLING=FALSE";
        this.Open();

        if (bTrace) { IfxTrace.PDExit(446824679u, 0, 0); }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.EnlistTransaction"]/*' />
      public override void EnlistTransaction (System.Transactions.Transaction txn)
      {
      	// Both public enlistment entry points pass their transaction as Object to one routine,
      	// which tells the two kinds apart.
      	this.EnlistDistributedTransaction2 (txn);
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.EnlistDistributedTransaction"]/*' />
      public void EnlistDistributedTransaction (System.EnterpriseServices.ITransaction iTxn)
      {
      	this.EnlistDistributedTransaction2 (iTxn);
      }

		[ResourceExposure(ResourceScope.None)]
		[ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]
		[SecuritySafeCritical]
      private void EnlistDistributedTransaction2 (Object iTxn)
      {
		bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

		if (bTrace) { IfxTrace.PDEntry1(446890373u, 6u, 0, iTxn); }

		Ifx32.RETCODE retcode;
		ManagedConnectionWrapper matchedConnWrapper = null;
		IfxConnPool.IfxConnPoolWrapper pConnPool = null;
		System.Guid transactionID = System.Guid.Empty;
		Object txnParam = iTxn;

        // A non-null transaction is refused while already enlisted. Null is allowed and clears the
        // enlisted flag below.
        if(_bIsEnlistedInDTC && iTxn != null) 
        {
          // Enlisting the same connection into a distributed transaction twice
          // is not allowed.
          throw ADP.Reenlist();
        }
        
        // Make sure the connection state is OK
		    CheckState("EnlistDistributedTransaction");

		  // Enlistment is refused while a local transaction is active or when the pooled
		  // connection is not XA-capable; the error carries native code -998 and SQL state 58005.
		  if (_dbcWrapper._isInTransaction || false == IfxConnPool.IsXAConnection(_dbcWrapper._pConn))
		  {
		    const int filler = -998;
		    const string baseSqlState = "58005";

		    string message = Res.GetString(ODC.GetCultureInfo(),"Ifx_NotInTransaction");
		    IfxErrorCollection messages = new IfxErrorCollection();
		    messages.Add(new IfxError(message, baseSqlState, filler)); 

		    throw new IfxException(messages, Ifx32.RETCODE.ERROR);
		  }

		// Determine whether this is an COM+ or System.Transactions object and then
		// convert it to an IDtcTransaction interface
		if (null != iTxn)
		{
			// This is a COM+ Service Domain Transaction
			if (iTxn is System.EnterpriseServices.ITransaction)
				transactionID = System.EnterpriseServices.ContextUtil.TransactionId;
			// This is not a COM+ Service Domain Trancaction assume system transaction
			else
			{
				// A System.Transactions transaction is converted to its DTC form for the driver,
				// and its distributed identifier is kept. For a COM+ transaction the id comes from
				// the current context and the object is passed unchanged. With null, the id stays
				// Guid.Empty.
				txnParam = System.Transactions.TransactionInterop.GetDtcTransaction((System.Transactions.Transaction) iTxn);
				transactionID = ((System.Transactions.Transaction)iTxn).TransactionInformation.DistributedIdentifier;
			}
		}

        //Possible connection sharing scenario; see if there is one with same XID, re-using the existing connection:
        if(weakCommandCache == null && canChangeConnUnderCovers)
        {   
          // A pooled connection already carrying the same transaction id is looked for only when
          // no command has been created on this connection and nothing has pinned it. The search
          // runs under the pool lock.
          pConnPool = ((ManagedConnectionWrapper) this._dbcWrapper._pConn)._pPool;
          pConnPool.LockPool();
          try
          {
            pConnPool.FindConnWrapperWithSameXID(transactionID, (ManagedConnectionWrapper) this._dbcWrapper._pConn, ref matchedConnWrapper);
          }
          catch(Exception e)
          {
            throw e;
          }
          finally
          {
			      pConnPool.UnlockPool();
          }
          if(matchedConnWrapper != null)
          {     
            // When one is found, the current pooled connection goes back to the pool and this
            // object takes over the matched wrapper and its handle, marking it in use; no new
            // enlistment is then sent.
            this._dbcWrapper._pConnPool.Close(this._dbcWrapper._pConn, this._bError, this._bFlushPool);
          pConnPool.LockPool();
          try
          {
          pConnPool.UpdatePool(matchedConnWrapper);
          }
          catch(Exception e)
          {
            throw e;
          }
          finally
          {
			      pConnPool.UnlockPool();
          }
            matchedConnWrapper._bInuse = true;
            this._dbcWrapper._pConn = matchedConnWrapper;
            this._dbcWrapper._dbc = matchedConnWrapper._hDbc;
          }
        }

        if (null == matchedConnWrapper)
        {
        IntPtr valPtr = IntPtr.Zero;

        try 
        {
        if(null != txnParam) 
        {
          // GetIUnknownForObject adds a COM reference that the finally block releases; a null
          // transaction passes IntPtr.Zero.
          valPtr = Marshal.GetIUnknownForObject(txnParam);
        }
        
        retcode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW ( this._dbcWrapper._dbc , (int) Ifx32.SQL_CLI.SQL_ATTR_ENLIST_IN_DTC , valPtr , 0);

        if(retcode != Ifx32.RETCODE.SUCCESS)
        {
          HandleError( this._dbcWrapper._dbc , Ifx32.SQL_HANDLE.DBC, retcode );
        }

        if(txnParam != null) 
        {
          // The enlisted flag follows whether a transaction object was passed, so enlisting with
          // null clears it.
          _bIsEnlistedInDTC = true;
        }
        else 
        {
          _bIsEnlistedInDTC = false;
        }

        // The transaction id is stored on the pooled wrapper only after the driver accepted the
        // enlistment, and only when the id is not empty.
        if(transactionID != System.Guid.Empty)
        {
			  ((ManagedConnectionWrapper)this._dbcWrapper._pConn)._xID = transactionID;
		}
        }
        catch(Exception ex) 
        {
          // failed to enlist lets throw the underlying exception to the provider
          throw ADP.TraceException(ex);
        }
        // If we allocated the IDtcTransaction, release it
        // When the enlistment is completed, which all goes
        // good as this code path is executed synchronously
        // the transactional object will maintain it's own
        // reference counts, we can decrement ours.
        finally
        {
          if (IntPtr.Zero != valPtr)
          {
            // Release drops only the reference taken above; a negative count is passed to
            // ADP.TraceException rather than thrown.
            Int32 refCount = Marshal.Release(valPtr);

            if (bTrace) { IfxTrace.PDData1(446890373u, 10u, 13u, 0, refCount); }
            if (refCount < 0)
            {
              ADP.TraceException(new Exception("IfxConnection.EnlistDistributedTransaction - Marshal.Release returned refCount of " + refCount.ToString() + " (it must be 0 or greater!)"));
            }
          }
        }
        }

        if (bTrace) { IfxTrace.PDExit(446890373u, 0, 0); }
      }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.AddRsRef"]/*' />
		internal bool AddRsRef ( IfxDataReader dr )
		{
			bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

			if (bTrace) { IfxTrace.PDEntry(446824703u); }

			// Readers are handed to the context only for a null connection; the return value tells
			// the caller whether that happened.
			if (this._bNullConnect) 
			{			
				this.contextInternal.AddResult(dr);
			}

			if (bTrace) { IfxTrace.PDExit(446824703u, 0, 0); }

			return this._bNullConnect;
		}

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.DelRsRef"]/*' />
		internal void DelRsRef ( IfxDataReader dr )
		{
			bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

			if (bTrace) { IfxTrace.PDEntry(446824704u); }

			if (this._bNullConnect) 
			{
				this.contextInternal.DelResult(dr);
			}

			if (bTrace) { IfxTrace.PDExit(446824704u, 0, 0); }
		}

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ReleaseObjectPool"]/*' />
      public static void ReleaseObjectPool ()
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446890074u); }

        // Acts on the process-wide pool, so it affects every connection that shares it.
        IfxConnPool.FreeIfxConnPool();

        if (bTrace) { IfxTrace.PDExit(446890074u, 0, 0); }
      }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ResetConnPoolRef"]/*' />
		internal static void ResetConnPoolRef ()
		{
		  bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

		  if (bTrace) { IfxTrace.PDEntry(446824869u); }

		  // The next constructor call sees null and creates a new pool; wrappers that already took
		  // the old reference in Open keep it.
		  g_ConnPool = null;

		  if (bTrace) { IfxTrace.PDExit(446824869u, 0, 0); }
		}

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.SetStateExecuting"]/*' />
    internal IfxTransaction SetStateExecuting(string method, IfxTransaction transaction) {
	    // Checks that the command's transaction fits this connection and returns the one to use.
	    // With an active transaction, a different one is accepted only if no connection is bound
	    // to it, and it is then dropped. Null throws TransactionRequired, and one bound elsewhere
	    // throws a mismatch. A collected active transaction is rolled back first. Without an
	    // active transaction, only an unbound one is accepted and it is dropped as well, so null
	    // is returned.
	    if (null != this.weakTransaction) {
		    IfxTransaction activeTransaction = (IfxTransaction) this.weakTransaction.Target;
		    if (transaction != activeTransaction) {
			    if (null == activeTransaction) { // Transaction has been disposed of
				    this.RollbackDeadTransaction();
			    }
			    if (null == transaction) {
				    throw ADP.TransactionRequired();
			    } else if (null != transaction.connection) {
				    throw ADP.TransactionConnectionMismatch();
			    }
			    transaction = null; // don't unintentionally rollback an inuse transaction
		    }
	    } else if (null != transaction) {
		    if (null != transaction.connection) {
			    throw ADP.TransactionConnectionMismatch();
		    }
		    transaction = null; // don't unintentionally rollback an unbound transaction
	    }

	    // Any extra bit, such as Executing left by an earlier command, makes state differ from
	    // Open. CommandRecover then masks the bits off when every live command recovers, so
	    // Open|Executing becomes Open. The call throws only when the Open bit itself is missing.
	    if (ConnectionState.Open != this.state) {
		    this.CommandRecover();
		    if (!this.IsOpen) {
			    throw ADP.OpenConnectionRequired(method, this.state);
		    }
	    }
	    // Executing stays set until SetStateExecutingFalse clears it; meanwhile CheckState rejects
	    // the connection, because it requires state to equal Open exactly.
	    this.state |= ConnectionState.Executing;
	    return transaction;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.SetStateExecutingFalse"]/*' />
    internal void SetStateExecutingFalse() {
	    this.state &= ~ConnectionState.Executing;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.SetStateFetchingFalse"]/*' />
    internal void SetStateFetchingFalse() {
	    this.state &= ~ConnectionState.Fetching;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.RemoveConnStrPassword"]/*' />
    internal static string RemoveConnectionStringPassword(string value, bool bMask) 
    {
      // The pwd and password key forms are handled by separate calls. With bMask the replacement
      // is the eight-asterisk mask prefixed by the ${a} token; otherwise it is an empty string, so
      // callers passing false drop the password value instead of masking it.
      string hidepw = "********";

      if (null != value) 
      {
        if (bMask)
        {
          value = IfxConnPool.ReplaceConnStrPwd(value,"${a}"+ hidepw ,false);
          value = IfxConnPool.ReplaceConnStrPassword(value, "${a}"+ hidepw, false);
        }
        else
        {
          value = IfxConnPool.ReplaceConnStrPwd(value,"",false);
          value = IfxConnPool.ReplaceConnStrPassword(value, "", false);
        }
      }
      return value;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalOpNumber12"]/*' />
    public String InternalOperation12()
    {
      // Always masks, whatever hidePassword says.
      return RemoveConnectionStringPassword(this.connectionString, true);
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.SetIsolationLevel"]/*' />
    internal Ifx32.RETCODE SetIsolationLevel(IsolationLevel isolevel) 
    {
      // IntPtr.Zero selects this connection's own handle.
      return SetIsolationLevel(isolevel, IntPtr.Zero);
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.SetIsolationLevel2"]/*' />
    [ResourceExposure(ResourceScope.None)]
    [ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]
    [SecuritySafeCritical]
    internal Ifx32.RETCODE SetIsolationLevel(IsolationLevel isolevel, IntPtr hDbc)
    {
      Ifx32.RETCODE retcode = Ifx32.RETCODE.SUCCESS;
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry(446824886u); }

      try
      {
        // A non-zero hDbc is set instead of this connection's own handle.
        IntPtr conn = hDbc == IntPtr.Zero
        ? this._dbcWrapper._dbc : hDbc;

        if (bTrace) 
        { 
          IfxTrace.PDData3(446824886u, 10u,
          6u, 0,
          "Desired Isolevel=" + isolevel,
          6u, 0,
          "Current Isolevel=" + _current_isolevel,
          1u, 0, conn); 
        }

        // If neither the request nor the current level is specified, the default level is used; if
        // the default is also Unspecified, nothing is sent.
        if (_current_isolevel == IsolationLevel.Unspecified
            && isolevel == IsolationLevel.Unspecified)
          isolevel = _default_isolevel;

        // No call is made when the level is already current: asking for ReadCommitted while
        // ReadCommitted is current returns SUCCESS with no driver round trip.
        if (isolevel != _current_isolevel
            && isolevel != IsolationLevel.Unspecified)
        {
          Ifx32.SQL_ISOLATION iso;

          switch(isolevel)
          {
            case IsolationLevel.ReadUncommitted:
              iso = Ifx32.SQL_ISOLATION.READ_UNCOMMITTED;
              break;

            case IsolationLevel.ReadCommitted:
              iso = Ifx32.SQL_ISOLATION.READ_COMMITTED;
              break;

            case IsolationLevel.RepeatableRead:
              // RepeatableRead is rejected for Ifx_VM_VSE servers, and Chaos below is accepted
              // only for Ifx_400 or an unknown server type.
              if(eServerType == IfxServerTypes.Ifx_VM_VSE)
                throw ODC.UnsupportedIsolationLevel(isolevel);
              iso = Ifx32.SQL_ISOLATION.REPEATABLE_READ;
              break;

            case IsolationLevel.Serializable:
              iso = Ifx32.SQL_ISOLATION.SERIALIZABLE;
              break;

            case IsolationLevel.Chaos:
              if(eServerType != IfxServerTypes.Ifx_400 && eServerType != IfxServerTypes.Ifx_UNKNOWN)
                throw ODC.UnsupportedIsolationLevel(isolevel);
              iso = Ifx32.SQL_ISOLATION.NOCOMMIT;
              break;

            default:
              throw ODC.UnsupportedIsolationLevel(isolevel);
          }

          retcode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW ( conn , (int) Ifx32.SQL_ATTR.TXN_ISOLATION , (IntPtr) ( (int) iso ), (int) Ifx32.SQL_IS.INTEGER );

          // On failure the cached level becomes Unspecified before the error is thrown, so the
          // next request is always sent rather than skipped as current.
          if(retcode != Ifx32.RETCODE.SUCCESS)
          {
            _current_isolevel = IsolationLevel.Unspecified;
            HandleError(this._dbcWrapper._dbc , Ifx32.SQL_HANDLE.DBC, retcode);
          }else{
            _current_isolevel = isolevel;
          }
        }

        return retcode;
	  }
      finally
      {
        if (bTrace) { IfxTrace.PDData1(446824886u, 200u, 6u, 0, "Current Isolevel=" + _current_isolevel); }
        if (bTrace) { IfxTrace.PDExit(446824886u, 0, 0); }
      }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.IfxSetInfoSet"]/*' />
    [ResourceExposure(ResourceScope.None)]
    [ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]
    [SecuritySafeCritical]
    internal unsafe Ifx32.RETCODE SetiInfoSet(Ifx32.SQL_ATTR attr,
      string str,
      IfxNmpSetiInfoSettings bitmask)
    {
      Ifx32.RETCODE retcode = Ifx32.RETCODE.SUCCESS;
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry3(446824880u, 6u, 0, attr, 6u, 0, str, 6u, 0, bitmask);  }

      try
      {
        // A null or empty value is sent as a single space, so the attribute is written as one
        // character rather than left unchanged.
        if (null == str || str.Length == 0) str = " ";

        if (this._dbcWrapper._dbc != IntPtr.Zero)
        {
          // fixed pins the string while the driver reads it. The length is passed in bytes, two
          // per UTF-16 character, so "abc" is sent with length 6.
          fixed (char* ptr = str) 
          {
            IntPtr tempAttr = (IntPtr) ptr;
            int length = str.Length;
            retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(this._dbcWrapper._dbc, (Int32)attr, tempAttr, (Int32)(length * 2));
            if(retcode != Ifx32.RETCODE.SUCCESS)
            {
              HandleError(this._dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
            }
          }
        }
        else
        {
          // Remember the setting; it is applied when the connection is opened
          this._SetiInfoStruct.bitMask |= (int) bitmask;
        }
      }
      finally
      {
        if (bTrace) { IfxTrace.PDExit(446824880u, (int) retcode, 0); }
      }
      return retcode;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.GetSchema"]/*' />
    /// <devdoc>
    ///   <para>
    ///     Retrieves the schema information of the data source.
    ///   </para>
    /// </devdoc>
    public override DataTable GetSchema() 
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry(446890528u); }

      // With no collection name the MetaDataCollections table is returned, listing the collections
      // the other overloads accept.
      DataTable table = this.GetSchema(IfxMetaDataCollectionNames.MetaDataCollections, null);

      if (bTrace) { IfxTrace.PDExit1(446890528u, 0, 0, 6u, 0, table); }

      return table; 
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.GetSchema1"]/*' />
    /// <devdoc>
    ///   <para>
    ///     Retrieves the schema information of the data source.
    ///   </para>
    /// </devdoc>
    public override DataTable GetSchema(string collectionName) 
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry1(446890532u, 6u, 0, collectionName); }

      DataTable table = this.GetSchema(collectionName, null);

      if (bTrace) { IfxTrace.PDExit1(446890532u, 0, 0, 6u, 0, table); }

      return table;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.GetSchema2"]/*' />
    /// <devdoc>
    ///   <para>
    ///     Retrieves the schema infomation using the specified criteria 
    ///     as filters.
    ///   </para>
    /// </devdoc>
	[ResourceExposure(ResourceScope.None)]
	[ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]
    public override DataTable GetSchema(string collectionName, string[] restrictionValues) 
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry2(446890533u, 6u, 0, collectionName, 6u, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues)); }

      // Delegates to the per-connection metadata factory, which is created on first use.
      DataTable table = MetaDataFactory.GetSchema(collectionName, restrictionValues);

      if (bTrace) { IfxTrace.PDExit1(446890533u, 0, 0, 6u, 0, table); }

      return table;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalXmlSchemaCommand"]/*' />
    internal IfxCommand InternalXmlSchemaCommand
    {
      get
      {
        // One command object is reused for every XML repository call, and each access clears its
        // text and parameters so no binding from an earlier call remains. DisposeClose closes it
        // along with the connection.
        if (_xmlSchemaCommand == null)
        {
          _xmlSchemaCommand = new IfxCommand(String.Empty, this);
        }
        else
        {
          _xmlSchemaCommand.CommandText = String.Empty;
          _xmlSchemaCommand.Parameters.Clear();
        }
        return _xmlSchemaCommand;
      }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.RegisterXs"]/*' />
    internal String RegisterXmlSchema(String schema, String name, String[] schemaLocations, String[] docUrls)
    {
      // All RegisterXmlSchema overloads end in the private Object[] version; the short forms pass
      // no property documents, no schema property URL and false for decomposition.
      String name2 = RegisterXmlSchema (schema, name, schemaLocations, docUrls, null, null, false);
      return name2;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.RegisterXs2"]/*' />
    public String RegisterXmlSchema(String schema, String name, String[] schemaLocations, String[] docUrls, String[] docPropertyUrls, String schemaPropertyUrl, Boolean isUsedForDecomposition)
    {
      String name2 = RegisterXmlSchema (schema, name, schemaLocations, (Object[]) docUrls, (Object[]) docPropertyUrls, schemaPropertyUrl, isUsedForDecomposition );
      return name2;
    }
    
    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.RegisterXs3"]/*' />
    public String RegisterXmlSchema(String schema, String name, String[] schemaLocations, Stream[] docUrls)
    {
         String name2 = RegisterXmlSchema (schema, name, schemaLocations, docUrls, null, null, false);
         return name2;
    }
    
    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.RegisterXs4"]/*' />
    public String RegisterXmlSchema(String schema, String name, String[] schemaLocations, Stream[] docUrls, Stream[] docPropertyUrls, String schemaPropertyUrl, Boolean isUsedForDecomposition)
    {
      String name2 = RegisterXmlSchema (schema, name, schemaLocations, (Object[]) docUrls, (Object[]) docPropertyUrls, schemaPropertyUrl, isUsedForDecomposition );
      return name2;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.RegisterXs5"]/*' />
    public String RegisterXmlSchema(String schema, String name, String[] schemaLocations, XmlReader[] docUrls)
    {
        String name2 = RegisterXmlSchema (schema, name, schemaLocations, docUrls, null, null, false);
        return name2;
    }
    
    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.RegisterXs6"]/*' />
    public String RegisterXmlSchema(String schema, String name, String[] schemaLocations, XmlReader[] docUrls, XmlReader[] docPropertyUrls, String schemaPropertyUrl, Boolean isUsedForDecomposition)
    {
      String name2 = RegisterXmlSchema (schema, name, schemaLocations, (Object[]) docUrls, (Object[]) docPropertyUrls, schemaPropertyUrl, isUsedForDecomposition );
      return name2;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.RegisterXs7"]/*' />
    private String RegisterXmlSchema(String schema, String name, String[] schemaLocations, Object[] docUrls, Object[] docPropertyUrls, String schemaPropertyUrl, Boolean isUsedForDecomposition)
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceFlags = 0;

      if (bTrace) { IfxTrace.PDEntry7(446890604u, 6u, 0, schema, 6u, 0, name, 6u, 0, IfxConnPool.DumpObjectArrayAsString(schemaLocations), 6u, 0, IfxConnPool.DumpObjectArrayAsString(docUrls), 6u, 0, IfxConnPool.DumpObjectArrayAsString(docPropertyUrls), 6u, 0, schemaPropertyUrl, 34u, 0, isUsedForDecomposition); }

      Boolean bRollback = false;
      Int32 docUrlCount = 0;
      Exception ex = null;
      String name_out = String.Empty;
      
      // Registration needs an open connection, server XML support, a name and at least one
      // document; schema and locations may be null.
      this.CheckState("RegisterXmlSchema");

      if (! this.ServerSupports(IfxServerFeatures.XML))
      {
        throw ADP.NotSupported();
      }

      if(null == name)
      {
        throw ADP.ArgumentNull("Name");
      }

      if (null == docUrls || docUrls.Length == 0) 
      {
        throw ADP.ArgumentNull("docUrls");
      }

      docUrlCount = docUrls.Length;
       
      // Registration runs as up to three procedure calls in one transaction: XSR_REGISTER with the
      // first document, XSR_ADDSCHEMADOC once for each further document, then XSR_COMPLETE. Any
      // failure rolls the whole registration back and rethrows that exception.
      IfxCommand cmd = this.InternalXmlSchemaCommand;

      cmd.CommandText = "CALL SYSPROC.XSR_REGISTER(?,?,?,?,?)";
      IfxParameter pSchema = cmd.Parameters.Add("RSCHEMA", IfxType.VarChar, 128);
      IfxParameter pName = cmd.Parameters.Add("NAME", IfxType.VarChar, 128);
      IfxParameter pSchemaLocs = cmd.Parameters.Add("SCHEMALOC", IfxType.VarChar, 1000);
      IfxParameter pContentBlob = cmd.Parameters.Add("CONTENT", IfxType.Blob);
      IfxParameter pDocPropertyBlob = cmd.Parameters.Add("DOCPROPERTY", IfxType.Blob);            
      pSchema.Value = (Object)schema;
      pName.Value = (Object)name;

      // Except on Ifx_400 the name is InputOutput, so the returned name is the one the server
      // reports; on Ifx_400 the input name comes back.
      if(this.eServerType != IfxServerTypes.Ifx_400)
      {
        pName.Direction = ParameterDirection.InputOutput;
      }

      // Only the first location goes with the first document; later locations pair with later
      // documents by index.
      if (null != schemaLocations && schemaLocations.Length > 0)
      {
        pSchemaLocs.Value = (Object)schemaLocations[0];
      }
      else
      {
        pSchemaLocs.Value = (Object)null;
      }
      
      // 1 = document urls, 2 = streams, 3 = xml readers
      int type = docUrls[0] is string || docUrls[0].GetType() == typeof(String)
                    ? 1
                    : docUrls[0] is Stream  || docUrls[0].GetType() == typeof(Stream)
                          ? 2
                          : 3;

      // The kind of the first document decides how every document and property entry is read: a
      // string is opened as a URI, a Stream is read directly, and anything else is cast to
      // XmlReader, so mixing kinds fails the cast. Each entry is parsed into an XmlDocument and
      // re-serialized to bytes, so malformed first-document XML throws here, before any
      // transaction begins.
      if( type == 1 )
      {
        pContentBlob.Value = (Object) ConvertXmlReaderToBytes(XmlReader.Create((String) docUrls[0]));
      }
      else if (type == 2)
      {
        pContentBlob.Value = (Object) ConvertXmlReaderToBytes(XmlReader.Create((Stream) docUrls[0]));
      }
      else
      {
        pContentBlob.Value = (Object) ConvertXmlReaderToBytes((XmlReader) docUrls[0]);
      }
      
      // A property document is optional; a missing array, an empty array or a null entry binds
      // null.
      if (null != docPropertyUrls && docPropertyUrls.Length > 0 && docPropertyUrls[0] != null)
      {
        if (type == 1)
        {
          pDocPropertyBlob.Value = (Object) ConvertXmlReaderToBytes(XmlReader.Create((String) docPropertyUrls[0]));
        }
        else if (type == 2)
        {
          pDocPropertyBlob.Value = (Object)ConvertXmlReaderToBytes(XmlReader.Create((Stream)docPropertyUrls[0]));
        }
        else
        {
          pDocPropertyBlob.Value = (Object)ConvertXmlReaderToBytes((XmlReader) docPropertyUrls[0]);
        }
      }
      else
      {
        pDocPropertyBlob.Value = (Object)null;
      }

      IfxTransaction txn;
      // BeginTransaction refuses to start while another transaction on this connection is alive,
      // so this method cannot run inside a caller's open transaction.
      txn = this.BeginTransaction();
      cmd.Transaction = txn;
      try
      {
        // A failure is stored rather than thrown so the transaction can be rolled back first.
        cmd.ExecuteNonQuery();
      } 
      catch(Exception e) 
      {
        bRollback = true;
        ex = e;
      }

      try
      {
      // Further documents reuse the same parameter objects after Clear. Index x pairs docUrls[x]
      // with schemaLocations[x] and docPropertyUrls[x] where those exist, so with three documents
      // and one location, documents two and three get a null location.
      if(! bRollback && docUrlCount > 1)
      {
        cmd.CommandText = "CALL SYSPROC.XSR_ADDSCHEMADOC(?,?,?,?,?)";
        cmd.Parameters.Clear();
        cmd.Parameters.Add(pSchema);
        cmd.Parameters.Add(pName);
        cmd.Parameters.Add(pSchemaLocs);
        cmd.Parameters.Add(pContentBlob);
        cmd.Parameters.Add(pDocPropertyBlob);

        for(int x = 1; x < docUrlCount; ++x)
        {
          if (null != schemaLocations && schemaLocations.Length > x)
          {
            pSchemaLocs.Value = (String) schemaLocations[x];
          }
          else
          {
            pSchemaLocs.Value = (String) null;
          }

          if ( type == 1 )
          {
            pContentBlob.Value = (Object) ConvertXmlReaderToBytes(XmlReader.Create((String) docUrls[x]));
          }
          else if (type == 2)
          {
            pContentBlob.Value = (Object) ConvertXmlReaderToBytes(XmlReader.Create((Stream) docUrls[x]));
          }
          else
          {
            pContentBlob.Value = (Object) ConvertXmlReaderToBytes((XmlReader) docUrls[x]);
          }

          if (null != docPropertyUrls && (docPropertyUrls.Length > x && docPropertyUrls[x] != null))
          {
            if (type == 1)
            {
              pDocPropertyBlob.Value = (Object) ConvertXmlReaderToBytes(XmlReader.Create((String) docPropertyUrls[x]));
            }
            else if (type == 2)
            {
              pDocPropertyBlob.Value = (Object) ConvertXmlReaderToBytes(XmlReader.Create((Stream) docPropertyUrls[x]));
            }
            else
            {
              pDocPropertyBlob.Value = (Object) ConvertXmlReaderToBytes((XmlReader)docPropertyUrls[x]);
            }
          }
          else
          {
            pDocPropertyBlob.Value = (Object) null;
          }
          try
          {
            cmd.ExecuteNonQuery();
          } 
          catch(Exception e) 
          {
            bRollback = true;
            ex = e;
            // The first failing document stops the loop, and its exception is the one rethrown.
            break;
          }
        }
      }

      if(! bRollback)
      {
        // XSR_COMPLETE takes only schema and name from before, plus the schema property document
        // and the decomposition flag as 1 or 0.
        cmd.CommandText = "CALL SYSPROC.XSR_COMPLETE(?,?,?,?)";
        cmd.Parameters.Clear();
        cmd.Parameters.Add(pSchema);
        cmd.Parameters.Add(pName);

        IfxParameter pSchemaProperties = cmd.Parameters.Add("SCHEMAPROPERTIES", IfxType.Blob);

        if (null != schemaPropertyUrl && schemaPropertyUrl.Length > 0)
        {
          // The schema property argument is always opened as a URI string, whatever kind the
          // documents were.
          pSchemaProperties.Value = (Object) ConvertXmlReaderToBytes(XmlReader.Create(schemaPropertyUrl));
        }
        else
        {
          pSchemaProperties.Value = System.DBNull.Value;
        }

        IfxParameter pUsedForDecomposition = cmd.Parameters.Add("USEDFORDECOMPOSITION", IfxType.Integer);
        if (isUsedForDecomposition)
        {
          pUsedForDecomposition.Value = 1;
        }
        else
        {
          pUsedForDecomposition.Value = 0;
        }

        try
        {
            cmd.ExecuteNonQuery();
        }
        catch (Exception e) 
        {
          ex = e;
          bRollback = true;
        }
      }
      }
      catch (Exception e)
      {
        // Catches conversion errors raised while reading later documents, which sit outside the
        // per-call try blocks.
        bRollback = true;
        ex = e;
      }
      
      if (! bRollback)
      {
        if (bTrace) { traceFlags |= 0x08000000; }

        txn.Commit();
      }
      else
      {
        // The rollback runs before the stored exception is rethrown, so the server keeps no
        // partial registration.
        txn.Rollback();

        if (null != ex)
        {
          throw ex;
        }
      }

      // Read after the commit; where the name is InputOutput, this is the server's value.
      name_out = pName.Value as String;

      if (bTrace) { IfxTrace.PDExit1(446890604u, 0, traceFlags, 6u, 0, name_out); }

      return name_out;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.GetXmlSchemaSet"]/*' />
    internal XmlSchemaSet GetXmlSchemaSet(String schema, String name )
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry2(446890606u, 6u, 0, schema, 6u, 0, name); }

      XmlSchemaSet returnSchemaSet = null;

      this.CheckState("GetXmlSchemaSet");
      
      if (this.ServerSupports(IfxServerFeatures.XML))
      {
        // The shared lookup returns null when nothing matches, and that null is passed through.
        returnSchemaSet = (XmlSchemaSet)this.GetXmlSchemaSetOrCollection(schema, name, 0, true);
      }
      else
      {
        throw ADP.NotSupported ();
      }

      if (bTrace) { IfxTrace.PDExit1(446890606u, 0, 0, 6u, 0, returnSchemaSet); }

      return returnSchemaSet;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.GetXScheName9"]/*' />
    internal Object GetXmlSchemaSetOrCollection(String schema, String name, long iObjectId, bool bSchemaSet)
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceFlags = 0;

      if (bTrace) { IfxTrace.PDEntry4(446825072u, 6u, 0, schema, 6u, 0, name, 6u, 0, iObjectId.ToString(), 34u, 0, bSchemaSet); }

      IfxCommand cmd;
      StringBuilder bld;

      // There are three lookup modes. With schema and name both null, the object id selects the
      // components, and an id below 1 returns null without a query. With only the name null the
      // call throws. Otherwise the name, with the schema or a default, selects them.
      if (null == schema && null == name)
      {
        if (iObjectId < 1)
        {
          // Nothing to look up
          return null;
        }
        cmd = this.InternalXmlSchemaCommand;
        // Each server type keeps the repository in a different catalog, and the Ifx_390 form
        // resolves namespace and location through string ids with subqueries. All three return the
        // same eight columns in the same order, which the reader below depends on.
        if (this.eServerType == IfxServerTypes.Ifx_390)
        {
          cmd.CommandText = "SELECT o.xsrobjectid, o.xsrobjectschema, o.xsrobjectname, "
                          + "case when c.targetnamespace is null then null"
                          + " else"
                          + " (select s1.string from sysibm.sysxmlstrings s1 where s1.stringid = c.targetnamespace) end as targetnamespace, "
                          + "case when c.schemalocation is null then null"
                          + " else"
                          + " (select s2.string from sysibm.sysxmlstrings s2 where s2.stringid = c.schemalocation) end as schemalocation, "
                          + "c.xsrcomponentid, c.component, h.htype "
                          + "FROM sysibm.xsrobjecthierarchies h, sysibm.xsrobjectcomponents c, sysibm.xsrobjects o "
                          + " WHERE o.xsrobjectid = h.xsrobjectid AND " 
                          + " c.xsrcomponentid = h.xsrcomponentid AND (h.htype='P' OR h.htype='D') AND o.xsrobjectid = ?"; 
                    }
        else if (this.eServerType == IfxServerTypes.Ifx_400)
        {
          cmd.CommandText = "SELECT o.xsrobjectid, o.xsrobjectschema, o.xsrobjectname, c.TARGETNAMESPACE, c.SCHEMALOCATION, c.xsrcomponentid, c.component, h.htype "
                          + "FROM qsys2.xsrobjecthierarchies h, qsys2.xsrobjectcomponents c, qsys2.xsrobjects o "
                          + " WHERE o.xsrobjectid = h.xsrobjectid AND " 
                          + " c.xsrcomponentid = h.xsrcomponentid AND (h.htype='P' OR h.htype='D') AND o.xsrobjectid = ?"; 
        }
        else
        {
          cmd.CommandText = "SELECT c.objectid, c.objectschema, c.objectname, c.targetnamespace, c.schemalocation, c.componentid, c.component, h.htype "
                          + "FROM syscat.xsrobjecthierarchies h, syscat.xsrobjectcomponents c "
                          + " WHERE c.objectid = h.objectid AND " 
                          + " c.componentid = h.componentid AND (h.htype='P' OR h.htype='D') AND c.objectid = ?"; 
        }
        cmd.Parameters.Add("OBJECTID", iObjectId);

        if (bTrace) { IfxTrace.PDData1(446825072u, 10u, 6u, 0, cmd.CommandText); }
      }
      else if (null == name)
      {
        throw ADP.ArgumentNull ("name");
      }
      else
      {
        cmd = this.InternalXmlSchemaCommand;
        bld = new StringBuilder();
        cmd.Parameters.Add("NAME", name);

        if(this.eServerType == IfxServerTypes.Ifx_390)
        {
          bld.Append ("SELECT o.xsrobjectid, o.xsrobjectschema, o.xsrobjectname, "
                          + "case when c.targetnamespace is null then null"
                          + " else"
                          + " (select s1.string from sysibm.sysxmlstrings s1 where s1.stringid = c.targetnamespace) end as targetnamespace, "
                          + "case when c.schemalocation is null then null"
                          + " else"
                          + " (select s2.string from sysibm.sysxmlstrings s2 where s2.stringid = c.schemalocation) end as schemalocation, "
                          + "c.xsrcomponentid, c.component, h.htype "
                          + "FROM sysibm.xsrobjects o, sysibm.xsrobjectcomponents c, sysibm.xsrobjecthierarchies h "
							 + "WHERE o.xsrobjectid = h.xsrobjectid AND "  
			  		         + "c.xsrcomponentid = h.xsrcomponentid AND (h.htype='P' OR h.htype='D') AND o.xsrobjectname = ? AND "
 								);
          // With no schema, Ifx_390 searches the SYSXSR schema, while the other server types use
          // the current-schema special register.
          if (null == schema || schema.Length == 0)
		  {
            bld.Append ("o.xsrobjectschema = 'SYSXSR'");
            if(bTrace) { traceFlags |= 0x80; }
          }
          else
          {
			  bld.Append ("o.xsrobjectschema = ?" );
              cmd.Parameters.Add("RSCHEMA", schema);
		  }    
        }
        else if (this.eServerType == IfxServerTypes.Ifx_400)
		{
         bld.Append ("SELECT o.xsrobjectid, o.xsrobjectschema, o.xsrobjectname, "
                        + "c.TARGETNAMESPACE, c.SCHEMALOCATION, c.xsrcomponentid, c.component, h.htype "
                        + "FROM qsys2.xsrobjecthierarchies h, qsys2.xsrobjectcomponents c, qsys2.xsrobjects o "
							 +  " WHERE o.xsrobjectid = h.xsrobjectid AND "
						 	 +  " c.xsrcomponentid = h.xsrcomponentid AND (h.htype='P' OR h.htype='D') AND o.xsrobjectname = ? AND "
							);
          if (null == schema || schema.Length == 0)
		  {
            bld.Append ("o.xsrobjectschema = ");
            bld.Append (this.CurrentSchemaSqlString);
            if(bTrace) { traceFlags |= 0x100; }
		  }
          else
		  {
			  bld.Append ("o.xsrobjectschema = ?" );
              cmd.Parameters.Add("RSCHEMA", schema);
		  }
		}
		else
		{
		  bld.Append ("SELECT c.objectid, c.objectschema, c.objectname, c.targetnamespace, c.schemalocation, c.componentid, c.component, h.htype "
							 + "FROM syscat.xsrobjecthierarchies h, syscat.xsrobjectcomponents c "
							 +  "WHERE c.objectid = h.objectid AND "
						 	 +  "c.componentid = h.componentid AND (h.htype='P' OR h.htype='D') AND c.objectname = ? AND "
							);
          if (null == schema || schema.Length == 0)
          {
			  bld.Append ("c.objectschema = ");
			  bld.Append (this.CurrentSchemaSqlString);
               if(bTrace) { traceFlags |= 0x200; }
		  }
          else
		  {
			  bld.Append ("c.objectschema = ?" );
              cmd.Parameters.Add("RSCHEMA", schema);
		  }
		}

        cmd.CommandText = bld.ToString();

        if (bTrace) { IfxTrace.PDData1(446825072u, 20u, 6u, 0, cmd.CommandText); }
      }

      List<IfxXsrComponent> components = new List<IfxXsrComponent>();
      IfxDataReader rdr = cmd.ExecuteReader();
      try
      {
        while(rdr.Read())
        {
          byte[] componentCache;
          long lngActualSize;

          componentCache = null;
          // GetBytes with a null buffer returns the blob length, then a second call copies the
          // bytes; a zero-length component stays null.
          lngActualSize = rdr.GetBytes (6 /* component */, 0, null, 0, 0);
          if (lngActualSize > 0)
          {
            componentCache = new byte[lngActualSize];
            rdr.GetBytes (6 /* component */, 0, componentCache, 0, (int)lngActualSize);
          }
          
          // Ids are read as Int32 on Ifx_390 and as Int64 elsewhere; a null namespace or location
          // becomes an empty string.
          IfxXsrComponent component =
          new IfxXsrComponent ((this.eServerType == IfxServerTypes.Ifx_390 ? rdr.GetInt32(0) /* objectId */ : rdr.GetInt64(0) /* objectId */),
                              rdr.GetString (1) /* objectSchema */, rdr.GetString(2) /* objectName */,
                              rdr.IsDBNull(3) ? String.Empty : rdr.GetString(3) /* targetnameSpace */,
                              rdr.IsDBNull(4) ? String.Empty : rdr.GetString (4) /* schemaLocation */,
                              (this.eServerType == IfxServerTypes.Ifx_390 ? rdr.GetInt32(5) /* componentId */ : rdr.GetInt64(5) /* componentId */), 
                              componentCache, 
                              rdr.GetString(7) /* hierarchyType */); 
          components.Add (component);
        } 
        rdr.Close();
      }
      finally 
      {
        if (rdr != null) ((IDisposable) rdr).Dispose();
      }
      
      if (IfxTrace.IsTraceOn()) 
      {
        bld = new StringBuilder();
        bld.Append("Component count = " + components.Count + ".");
        foreach (IfxXsrComponent component in components)
        {
          bld.Append (component.ToString() + Environment.NewLine);
        }
        if (bTrace) { IfxTrace.PDData1(446825072u, 100u, 6u, 0, bld.ToString()); }
      }
      Object schemaSetOrCol = null;

      // create a resolver for the Xml Schema Set
      if (components.Count > 0)
      {
        // The resolver holds every fetched component, so the schema set can resolve references
        // among them.
        IfxResolver resolver = new IfxResolver(components);
        if (bSchemaSet)
        {
          schemaSetOrCol = new XmlSchemaSet();
          ((XmlSchemaSet)schemaSetOrCol).XmlResolver = resolver;
        }

        if (bTrace) { IfxTrace.PDData1(446825072u, 105u, 1u, 0, schemaSetOrCol); }
        // When bSchemaSet is false no object is built; the condition is only passed to
        // ADP.TraceException and null is returned.
        if (null == schemaSetOrCol)
        {
          ADP.TraceException(new Exception("No schemaSetOrCol object created"));
        }
        else
        {
          // Primary documents are added first. Then each non-primary component with no namespace
          // is added, and then any other component not yet consumed. AddXsrComponent marks each
          // component consumed, so none is added twice.
          foreach (IfxXsrComponent component in components)
          {
            if (bTrace) { traceFlags |= 0x80000; }
            if (!component.IsPrimaryDoc()) 
            {
              if (bTrace) { traceFlags |= 0x200000; }
              continue;
            }
            AddXsrComponent (schemaSetOrCol, component, bSchemaSet, resolver);
          }

          foreach (IfxXsrComponent component in components)
          {
            if (bTrace) { traceFlags |= 0x20000000; }
            if ((component._targetNamespace == null || component._targetNamespace.Length == 0) && !component.IsPrimaryDoc())
            {
              if (bTrace) { traceFlags |= 1; }
              AddXsrComponent (schemaSetOrCol, component, bSchemaSet, resolver);
            }
            if (!component._bConsumed)
            {
              if (bTrace) { traceFlags |= 2; }
              AddXsrComponent (schemaSetOrCol, component, bSchemaSet, resolver);
            }
          }
        }
      }
      if (bTrace) { IfxTrace.PDExit1(446825072u, 0, traceFlags, 6u, 0, schemaSetOrCol); }
      return schemaSetOrCol;
    }

    private static void AddXsrComponent(Object schemaSetOrCol, IfxXsrComponent xsrComponent, bool bSchemaSet, IfxResolver resolver)
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry(446825488u); }

      if (bTrace) { IfxTrace.PDData1(446825488u, 5u, 1u, 0, schemaSetOrCol); }
      if (null == schemaSetOrCol)
      {
        ADP.TraceException(new Exception("schemaSetOrColl == null"));
      }

      // The resolver is told which component is current before the set parses it.
      resolver._currentComponent = xsrComponent;
      String targetNamespace = null;

      // An empty namespace becomes null, which makes XmlSchemaSet.Add take the target namespace
      // from the schema document itself.
      if (! String.IsNullOrEmpty(xsrComponent._targetNamespace)) 
      {
        targetNamespace = xsrComponent._targetNamespace;
      }
      if (bTrace) { IfxTrace.PDData3(446825488u, 10u, 6u, 0, targetNamespace, 6u, 0, xsrComponent._componentId.ToString (), 6u, 0, xsrComponent._schemaLocation); }
         
      if (bSchemaSet)
      {
        if (null != schemaSetOrCol)
        {
		  ((XmlSchemaSet)schemaSetOrCol).Add( targetNamespace, XmlReader.Create(xsrComponent.ComponentAsStream));
        }
      }
      // The component is marked consumed even when no set exists, so the passes in
      // GetXmlSchemaSetOrCollection never add it twice.
      xsrComponent._bConsumed = true;

	    if (bTrace) { IfxTrace.PDExit(446825488u, 0, 0); }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.RegisterXs1"]/*' />
    internal String RegisterDTD(String schema, String name, String systemId, String publicId, String dtdContent)
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (bTrace) { IfxTrace.PDEntry5(446890609u, 6u, 0, schema, 6u, 0, name, 6u, 0, systemId, 6u, 0, publicId, 6u, 0, dtdContent); }
      this.CheckState("RegisterDTD");

      if (this.ServerSupports(IfxServerFeatures.XML))
      {
        // DTDs are supported only on Ifx_UW servers at version 9.5 or later; any other server
        // throws NotSupported, with a separate trace exit for a server lacking XML support.
        if (this.eServerType == IfxServerTypes.Ifx_UW
            && (this.ServerMajorVersion > 9 || this.ServerMajorVersion == 9 && this.ServerMinorVersion >= 5))
        {
          if (null == dtdContent)
          {
            throw ADP.ArgumentNull ("dtdContent");
          }

          IfxCommand cmd = this.InternalXmlSchemaCommand;

          cmd.CommandText = "CALL SYSPROC.XSR_DTD(?,?,?,?,?)";
          IfxParameter pSchema = cmd.Parameters.Add("RSCHEMA", IfxType.VarChar);
          IfxParameter pName = cmd.Parameters.Add("NAME", IfxType.VarChar, 128);
          IfxParameter pSystemId = cmd.Parameters.Add("SYSTEMID", IfxType.VarChar);
          IfxParameter pPublicId = cmd.Parameters.Add("PUBLICID", IfxType.VarChar);
          IfxParameter pContentBlob = cmd.Parameters.Add("CONTENT", IfxType.Blob);
          
          pSchema.Value = (Object)schema;
          pName.Value = (Object)name;
          pName.Direction = ParameterDirection.InputOutput;
		  pSystemId.Value = (Object)systemId;
		  pPublicId.Value = (Object)publicId;

		  byte[] dtdContentBytes = null;
          // A leading byte-order mark character selects UTF-16 little-endian encoding, which keeps
          // that character as the first two bytes; other text is sent as UTF-8. A string starting
          // with U+FEFF is therefore stored beginning FF FE, which GetDTD decodes as UTF-16 again.
          if ( null != dtdContent
                  && dtdContent.Length > 0  && (dtdContent[0] == 0xfffe ||  dtdContent[0] == 0xfeff))
          {
            dtdContentBytes = System.Text.Encoding.Unicode.GetBytes(dtdContent);
          }
          else
          {
            dtdContentBytes = System.Text.Encoding.UTF8.GetBytes(dtdContent);
          }
		  pContentBlob.Value = (Object) dtdContentBytes;
		  pContentBlob.IfxType = IfxType.Blob;
        
          // The name parameter is InputOutput, so the name returned is the one the server reports.
          cmd.ExecuteNonQuery();

          String name_out = pName.Value as String;

          if (bTrace) { IfxTrace.PDExit1(446890609u, 0, 0, 6u, 0, name_out); }

          return name_out;
        }
        if (bTrace) { IfxTrace.PDExit(446890609u, -1, 0); }

        throw ADP.NotSupported();
      }

      if (bTrace) { IfxTrace.PDExit(446890609u, -2, 0); }

      throw ADP.NotSupported();
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.GetDTD"]/*' />
    internal String GetDTD(String schema, String name)
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceFlags = 0;
      if (bTrace) { IfxTrace.PDEntry2(446890610u, 6u, 0, schema, 6u, 0, name); }

      this.CheckState("GetDTD");
      
      if (this.ServerSupports(IfxServerFeatures.XML))
      {
        // Same server and version limit as RegisterDTD.
        if (this.eServerType == IfxServerTypes.Ifx_UW
            && (this.ServerMajorVersion > 9 || this.ServerMajorVersion == 9 && this.ServerMinorVersion >= 5))
        {
          if (null == name)
          {
            throw ADP.ArgumentNull ("name");
          }
          IfxCommand cmd = this.InternalXmlSchemaCommand;
          StringBuilder bld = new StringBuilder();
          bld.Append ("SELECT component FROM syscat.xsrobjectcomponents c "
                      + "WHERE c.objectname = ? AND "
                      );
          cmd.Parameters.Add("NAME", name);
          // With no schema, the current-schema special register restricts the lookup.
          if (null == schema || schema.Length == 0)
          {
            bld.Append ("c.objectschema = " + CurrentSchemaSqlString);
          }
          else
          {
            bld.Append ("c.objectschema = ?");
            cmd.Parameters.Add("RSCHEMA", schema);
          }
            
          cmd.CommandText = bld.ToString();

          if (bTrace) { IfxTrace.PDData1(446890610u, 10u, 6u, 0, cmd.CommandText); }
            
          byte[] blobbuf = null;
          String dtdContent = String.Empty;
          
          // SingleRow limits the reader to one row; an empty component leaves the result as an
          // empty string.
          IfxDataReader rdr = cmd.ExecuteReader(CommandBehavior.SingleRow);
          try {
          while(rdr.Read())
          {
            if (bTrace) { IfxTrace.PDData1(446890610u, 15u, 34u, 0, rdr.IsDBNull(0)); }
                  
            if (rdr.IsDBNull(0))
            {
              ADP.TraceException (new Exception("component cannot be null!"));
            }              
            long len = rdr.GetBytes (0, 0, null, 0, 0);
            if (len < 1) continue;

            blobbuf = new byte[len];
            rdr.GetBytes (0, 0, blobbuf, 0, (int) len);
            // The first two bytes choose the decoding: FF FE means UTF-16 little-endian, FE FF
            // big-endian, and anything else UTF-8. The byte-order mark is not stripped, so UTF-16
            // results start with U+FEFF.
            if (len >= 2 && blobbuf[0] == 0xff && blobbuf[1] == 0xfe) 
            {
              if (bTrace) { traceFlags |= 0x80000; }
              dtdContent = System.Text.Encoding.Unicode.GetString(blobbuf);
            }
            else if (len >= 2 && blobbuf[0] == 0xfe && blobbuf[1] == 0xff)
            {
              if (bTrace) { traceFlags |= 0x100000; }
              dtdContent = System.Text.Encoding.BigEndianUnicode.GetString(blobbuf);
            }
            else
            {
              if (bTrace) { traceFlags |= 0x200000; }
              dtdContent = System.Text.Encoding.UTF8.GetString(blobbuf);
            }
          }
          } finally
          {
            rdr.Close();
          }

          if (bTrace) { IfxTrace.PDExit1(446890610u, 0, traceFlags, 6u, 0, dtdContent); }

          return dtdContent;
        }

        if (bTrace) { IfxTrace.PDExit(446890610u, 0, traceFlags); }
            
        throw ADP.NotSupported();
      }

      if (bTrace) { IfxTrace.PDExit(446890610u, 0, traceFlags); }

      throw ADP.NotSupported();
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.DropDTD"]/*' />
    internal void DropDTD(String schema, String name)
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (bTrace) { IfxTrace.PDEntry2(446890611u, 6u, 0, schema, 6u, 0, name); }

      this.CheckState("DropDTD");

      if (this.ServerSupports(IfxServerFeatures.XML)
          && this.eServerType == IfxServerTypes.Ifx_UW
          && (this.ServerMajorVersion > 9 || this.ServerMajorVersion == 9 && this.ServerMinorVersion >= 5))
      {
        // Once the version check passes, dropping a DTD uses the same path as dropping an XML
        // schema.
        DropXmlSchema(schema, name);
        if (bTrace) { IfxTrace.PDExit(446890611u, 0, 0); }

        return;
      }

      if (bTrace) { IfxTrace.PDExit(446890611u, 0, 0); }
        
      throw ADP.NotSupported ();
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.XmlSchemaCollectionRemove"]/*' />
    internal void DropXmlSchema(String schema, String name)
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (bTrace) { IfxTrace.PDEntry2(446890612u, 6u, 0, schema, 6u, 0, name); }
      this.CheckState("DropXmlSchema");
      if (this.ServerSupports(IfxServerFeatures.XML))
      {
        if (null == name)
        {
          throw ADP.ArgumentNull ("name");
        }
        IfxCommand cmd = this.InternalXmlSchemaCommand;
        // Servers other than Ifx_UW remove the object through XSR_REMOVE with bound parameters.
        // Ifx_UW uses a DROP XSROBJECT statement, with the identifiers quoted into the text rather
        // than bound.
        if (this.eServerType != IfxServerTypes.Ifx_UW)
        {
          cmd.CommandText = "CALL SYSPROC.XSR_REMOVE(?,?)";
          cmd.Parameters.Clear();

          IfxParameter pSchema = cmd.Parameters.Add("RSCHEMA", IfxType.VarChar, 128);
          IfxParameter pName = cmd.Parameters.Add("NAME", IfxType.VarChar, 128);
          pSchema.Value = (Object) schema;
          pName.Value = (Object) name;
        }
        else
        {
          if (null == schema || schema.Length == 0)
          {
            // With no schema, the name is left unqualified.
            cmd.CommandText = "DROP XSROBJECT " + QuoteXsrIdentifier(name);
          }
          else
          {
            cmd.CommandText = "DROP XSROBJECT " + QuoteXsrIdentifier(schema) + "." + QuoteXsrIdentifier(name);
          }
        }
        cmd.ExecuteNonQuery();
      }
      else
      {
        throw ADP.NotSupported ();
      }

      if (bTrace) { IfxTrace.PDExit(446890612u, 0, 0); }
    }

    // Delimits an identifier, doubling any embedded double quotes.
    private static String QuoteXsrIdentifier(String identifier)
    {
      // Wraps the name in double quotes and doubles any quotes inside it, so my"obj becomes
      // "my""obj"; as a delimited identifier, its case is kept as given.
      return "\"" + identifier.Replace("\"", "\"\"") + "\"";
    }

    // Reads an Xml stream buffering the contents of the stream to a Memory Stream.
    private static byte[] ConvertXmlReaderToBytes(XmlReader xmlReader)
    {
      XmlDocument xmlDoc = new XmlDocument();
      xmlDoc.Load(xmlReader);
      MemoryStream ms = new MemoryStream();
      xmlDoc.Save(ms);
      // Shrinking Capacity to Length reallocates the buffer at the exact size, so GetBuffer
      // returns only the saved bytes with no unused tail.
      if(ms.Length > 0 && ms.Capacity > ms.Length)
      {
        ms.Capacity = (int)ms.Length;
      }
      return ms.GetBuffer();
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.UseLatch"]/*' />
    internal bool UseLatch
    {
		get
		{
			// The latch applies when this connection's settings or the static value held by
			// IfxConnPool enable it.
			if(_connSettings._iStaticLatch > 0 || IfxConnPool._iStaticLatchEnvVar > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.GetLatchIfConfigured"]/*' />
    internal void GetLatchIfConfigured(string callerMsg)
	{
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if(bTrace) { IfxTrace.PDEntry(446825719u); }

      // An update batch also forces the latch. The release method tests the same condition, so
      // these settings must not change between the paired calls, or a wait would go unreleased or
      // a release would come unmatched.
      if ( UseLatch || _bLockedbyUpdateBatch)
	    {
        if(bTrace) { IfxTrace.PDData1(446825719u, 10u, 6u, 0, callerMsg); }
        _mutex.WaitOne();
	    }

      if(bTrace) { IfxTrace.PDExit(446825719u, 0, 0); }
	  }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.GetLatch"]/*' />
    internal void GetLatch(string callerMsg)
	{
	  bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (bTrace) { IfxTrace.PDEntry1(446825604u, 6u, 0, callerMsg); }

      // A Mutex belongs to the thread that acquired it and can be taken again by that thread, so a
      // Close reached while the latch is held on the same thread does not block; each WaitOne
      // needs its own ReleaseMutex.
      _mutex.WaitOne();

      if(bTrace) { IfxTrace.PDExit(446825604u, 0, 0); }
	  }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ReleaseLatchIfConfigured"]/*' />
    internal void ReleaseLatchIfConfigured(string callerMsg)
	{
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if(bTrace) { IfxTrace.PDEntry(446825720u); }

      if ( UseLatch || _bLockedbyUpdateBatch)
	    {
        if(bTrace) { IfxTrace.PDData1(446825720u, 10u, 6u, 0, callerMsg); } 
        _mutex.ReleaseMutex();
	    }

      if(bTrace) { IfxTrace.PDExit(446825720u, 0, 0); }
	  }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ReleaseLatch"]/*' />
    internal void ReleaseLatch(string callerMsg)
	{
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if(bTrace) { IfxTrace.PDEntry1(446825605u, 6u, 0, callerMsg); }

      // ReleaseMutex must run on the thread that took the latch; on any other thread it throws.
      _mutex.ReleaseMutex();

      if(bTrace) { IfxTrace.PDExit(446825605u, 0, 0); }
	  }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalOpNumber4"]/*' />
    public InternalStruct1 InternalOperation4(IfxCommand cmd)
    {
      // Each of these operations reads one diagnostic field from the command's statement handle
      // and parses the returned text, so the command must already have a statement handle.
      IntPtr hstmt = cmd.GetStatementHandle();
      string settings = (string) Ifx32.GetDiagField(this, Ifx32.SQL_HANDLE.STMT, hstmt, Ifx32.SQL_DIAG.CLIENT_SYSPLEX_WLB_SETTINGS, Ifx32.SQL_DIAG.CLIENT_SYSPLEX);
      return InternalStruct1.Parse(settings);
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalOpNumber5"]/*' />
    public InternalStruct2 InternalOperation5(IfxCommand cmd)
    {
      IntPtr hstmt = cmd.GetStatementHandle();
      string settings = (string) Ifx32.GetDiagField(this, Ifx32.SQL_HANDLE.STMT, hstmt, Ifx32.SQL_DIAG.CLIENT_SYSPLEX_ACR_SETTINGS, Ifx32.SQL_DIAG.CLIENT_SYSPLEX);
      return InternalStruct2.Parse(settings);
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalOpNumber6"]/*' />
    public InternalStruct3[] InternalOperation6(IfxCommand cmd)
    {
      IntPtr hstmt = cmd.GetStatementHandle();
      string serverList = (string) Ifx32.GetDiagField(this, Ifx32.SQL_HANDLE.STMT, hstmt, Ifx32.SQL_DIAG.CLIENT_SYSPLEX_SERVER_LIST, Ifx32.SQL_DIAG.CLIENT_SYSPLEX);
      return InternalStruct3.Parse(serverList);
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalOpNumber7"]/*' />
    public InternalStruct4[] InternalOperation7(IfxCommand cmd)
    {
      IntPtr hstmt = cmd.GetStatementHandle();
      string transportPool = (string) Ifx32.GetDiagField(this, Ifx32.SQL_HANDLE.STMT, hstmt, Ifx32.SQL_DIAG.CLIENT_SYSPLEX_TRANSPORT_POOL, Ifx32.SQL_DIAG.CLIENT_SYSPLEX);
      return InternalStruct4.Parse(transportPool);
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalOpNumber8"]/*' />
    public InternalStruct5 InternalOperation8(IfxCommand cmd)
    {
      IntPtr hstmt = cmd.GetStatementHandle();
      string transport = (string) Ifx32.GetDiagField(this, Ifx32.SQL_HANDLE.STMT, hstmt, Ifx32.SQL_DIAG.CLIENT_SYSPLEX_TRANSPORT, Ifx32.SQL_DIAG.CLIENT_SYSPLEX);
      return InternalStruct5.Parse(transport);
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalOpNumber15"]/*' />
    public string InternalOperation15(IfxCommand cmd)
    {
      IntPtr hstmt = cmd.GetStatementHandle();
      // This one and the next return the statistics field text unparsed.
      string statistics = (string) Ifx32.GetDiagField(this, Ifx32.SQL_HANDLE.STMT, hstmt, Ifx32.SQL_DIAG.CLIENT_SYSPLEX_WLB_SETTINGS, Ifx32.SQL_DIAG.CLIENT_SYSPLEX_STATISTICS);
      return statistics;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalOpNumber16"]/*' />
    public string InternalOperation16(IfxCommand cmd)
    {
      IntPtr hstmt = cmd.GetStatementHandle();
      string statistics = (string) Ifx32.GetDiagField(this, Ifx32.SQL_HANDLE.STMT, hstmt, Ifx32.SQL_DIAG.CLIENT_SYSPLEX_ACR_SETTINGS, Ifx32.SQL_DIAG.CLIENT_SYSPLEX_STATISTICS);
      return statistics;
    }

    internal string CurrentSchema
    {
      get
      {
	    // The current schema comes from the parsed connection settings, not from the server.
	    return _connSettings._szCurrentSchema;
      }
    }

    internal bool isANSI_IDS()
    {
		// The answer is cached per open. A closed connection returns false without caching, a
		// non-IDS server caches false without a query, and an IDS server queries sysdatabases
		// once. A failed query, or a database with no row, also caches false.
		if (!cached_ANSIFlag)
		{
			if( !IsOpen )
			{	
				return false;
			}
  		    
  		    //ANSI Support is relevant for IDS only. return false for other dbserver
  		    if (eServerType != IfxServerTypes.Ifx_IDS)
  		    {
                IDS_ANSIFlag=false;
                cached_ANSIFlag=true;
                return IDS_ANSIFlag;
  		    }
		
     		// The name is lower-cased before it is matched against sysdatabases.
     		String dbName = Database.ToLower();
     		
     		// An empty database name returns false without caching, so the query is tried again on
     		// the next call.
     		if (dbName == null || dbName.Length == 0)
     		{
    		    return false;
     		}
  
    		try
    		{
    		    IfxCommand cmd = CreateCommand();
    		    cmd.CommandText = "select is_ansi from sysmaster:prireria.sysdatabases where name = ?";
    		    cmd.Parameters.Add("NAME", dbName);
    		    IfxDataReader rdr = cmd.ExecuteReader();
    		    if (rdr.Read())
	            {
 			        IDS_ANSIFlag = (rdr.GetInt32(0)==0?false:true);
 			        cached_ANSIFlag = true;
	            }
	            rdr.Close();
    		    
	            if (!cached_ANSIFlag )
  				{
    				IDS_ANSIFlag = false;
     				cached_ANSIFlag = true;
     			}
    		}
    		catch (Exception)
    		{
    			//if there is an associated error (not supporting sysdatabases for eg)
    		 	IDS_ANSIFlag = false;
     			cached_ANSIFlag = true;
    		}
   		}
   		return IDS_ANSIFlag;
	}
	
    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalOpNumber9"]/*' />
    public bool InternalOperation9 ()
    {
			return isANSI_IDS();
		}

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalOpNumber10"]/*' />
    [SecuritySafeCritical]
    public bool InternalOperation10()
    {
      bool ss32to64 = false;
      Int32 expectedSS = -1;
      Int32 actualSSI = -1;
      CNativeBuffer ssi = new CNativeBuffer(9);
      Ifx32.RETCODE ret = Ifx32.RETCODE.SUCCESS;

      if (!this.IsOpen)
      {
        throw ADP.InvalidOperation();
      }

      // Picks an expected level from server type and version, then compares it with the level
      // negotiated on this handle; the result is true only when the expected level is higher. &&
      // binds tighter than ||, so the first test reads (Ifx_390, major 10 or more, version ending
      // 0005) or (Ifx_UW, major above 9, or 9.7 and later). Ifx_UW 9.7 expects 10, so a negotiated
      // 9 returns true. When no rule matches, the expected level stays -1 and the result is false.
      if (this.eServerType == IfxServerTypes.Ifx_390
        && this.ServerMajorVersion >= 10
        && this.ServerVersion.EndsWith("0005")
        || this.eServerType == IfxServerTypes.Ifx_UW
        && (this.ServerMajorVersion > 9
        || this.ServerMajorVersion == 9 && this.ServerMinorVersion >= 7)
      )
      {
        expectedSS = 10;
      }
      else if (this.eServerType == IfxServerTypes.Ifx_UW
        && this.ServerMajorVersion == 9
        && this.ServerMinorVersion == 5
        || this.eServerType == IfxServerTypes.Ifx_400
        && this.ServerMajorVersion >= 6
        || this.eServerType == IfxServerTypes.Ifx_IDS
      )
      {
        expectedSS = 9;
      }
      else if (this.eServerType == IfxServerTypes.Ifx_390
        && (this.ServerMajorVersion == 9
        && this.ServerVersion.EndsWith("0005")
        || this.ServerMajorVersion >= 10
        && this.ServerVersion.EndsWith("0002")
      ) ||
      this.eServerType == IfxServerTypes.Ifx_UW
        && this.ServerMajorVersion == 9
        && this.ServerMinorVersion == 1
      )
      {
        expectedSS = 8;
      }
      else if (this.eServerType == IfxServerTypes.Ifx_390
        && (this.ServerMajorVersion == 8
        || this.ServerMajorVersion >= 9
        && this.ServerVersion.EndsWith("0000")
      )
        || this.eServerType == IfxServerTypes.Ifx_400
        && this.ServerMajorVersion == 5
      )
      {
        expectedSS = 7;
      }

      ret = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.GetNegotiatedSQLAMADONET(
          this._dbcWrapper._dbc, out actualSSI);

      if (ret != Ifx32.RETCODE.SUCCESS)
      {
        throw ADP.InvalidOperation();
      }

      // The gateway version is read only to check that the call succeeds; its text is not used
      // here.
      ret = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.GetGatewayVersionADONET(
        this._dbcWrapper._dbc, ssi.Ptr, ssi.Length);

      if(ret != Ifx32.RETCODE.SUCCESS)
      {
        throw ADP.InvalidOperation();
      }

      if (ssi.Ptr != IntPtr.Zero)
      {
        if (expectedSS > actualSSI)
        {
          ss32to64 = true;
        }
      }

      return ss32to64;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalOpNumber14"]/*' />
    [SecuritySafeCritical]
    public string InternalOperation14()
    {
      // Returns the fetch buffer size attribute as decimal text; a failure throws through
      // HandleError.
      string max_req_message_size
        = Convert.ToString(this.GetConnectAttr(Ifx32.SQL_ATTR.FET_BUF_SIZE, Ifx32.HANDLER.THROW));

      return max_req_message_size;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalOpNumber11"]/*' />
    [SecuritySafeCritical]
    public string InternalOperation11()
    {
      // The gateway product id is read as an ANSI string from a 9-byte buffer, up to the first
      // zero byte.
      CNativeBuffer buffer = new CNativeBuffer(9);
      Ifx32.RETCODE cliret = Ifx32.RETCODE.ERROR;
      String GatewayProductID = null;

      if (! this.IsOpen)
      {
        throw ADP.InvalidOperation();
      }
      
      cliret = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.GetGatewayVersionADONET (this._dbcWrapper._dbc, buffer.Ptr, buffer.Length);

      if (cliret != Ifx32.RETCODE.SUCCESS)
      {
        throw ADP.InvalidOperation();
      }

      if (buffer.Ptr != IntPtr.Zero)
      {
        GatewayProductID = Marshal.PtrToStringAnsi (buffer.Ptr);	
	  }

      return GatewayProductID;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.CacheUSRLIBLValue"]/*' />
    [
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
    ]
    public bool CacheUSRLIBLValue 
    {
      get 
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446891766u); }
        bool ret = true;
        // Once a pooled wrapper exists, the flag lives on it. Before that it is held here, with
        // _cacheUsrliblSet recording that a value was chosen explicitly.
        if(_dbcWrapper != null && _dbcWrapper._pConn != null)
        {
        	ret =  this._dbcWrapper.CacheUSRLIBLValue;
        }
        else
        {
        	ret = this._cacheUsrlibl;
        }

        if (bTrace) { IfxTrace.PDExit1(446891766u, 0, 0, 34u, 0, ret); }

        return ret;
      }

      set 
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry1(446891767u, 34u, 0, value); }

    	if(_dbcWrapper != null && _dbcWrapper._pConn != null)
        {
        	this._dbcWrapper.CacheUSRLIBLValue = value;
        }
        else
        {
        	_cacheUsrlibl = value;
        	_cacheUsrliblSet = true;
        }
        if (bTrace) { IfxTrace.PDExit(446891767u, 0, 0); }
      }
    }
     
    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ClearUSRLIBLCache"]/*' />
    /// <summary>
    /// Command to clear the USRLIBLCache at the connection and pool level
    /// </summary> 
	public void ClearUSRLIBLCache ()
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry(446891768u); }

      // Without a pooled wrapper, the clear is only requested through _clearUsrliblCache.
      if(_dbcWrapper != null && _dbcWrapper._pConn != null)
      {
      	this._dbcWrapper.USRLIBLCache = string.Empty;
      }
      else
      {
      	_clearUsrliblCache = true;
      }

      if (bTrace) { IfxTrace.PDExit(446891768u, 0, 0); }
    }

		/// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ARMCorrelator"]/*' />
		internal unsafe byte[] ARMCorrelator
		{
			[ResourceExposure(ResourceScope.None)]
			[ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]
			[SecuritySafeCritical]
			set
			{
				bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

				if (bTrace) { IfxTrace.PDEntry1(446891540u, 4u, 0, value); }

				// The driver is called when a correlator is cleared or a different array object is
				// given; assigning the same array object again does nothing.
				if (
					(null == value && null != _ARMCorrelator)
					|| (null != value && value != _ARMCorrelator)
				)
				{
					Ifx32.RETCODE retcode = Ifx32.RETCODE.SUCCESS;

					_ARMCorrelator = value;
					// Without a handle the value is only stored. A null correlator clears the
					// attribute with length zero; otherwise the bytes are pinned for the call and
					// their count passed as the length.
					if (_dbcWrapper._dbc != IntPtr.Zero)
					{
					  if (null == _ARMCorrelator)
					  {
					    retcode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW (_dbcWrapper._dbc, (Int32) Ifx32.SQL_ATTR.INFO_ARMCORRELATOR, IntPtr.Zero, 0);
					  }
				  	else
					  {
					    fixed (byte* ptr = _ARMCorrelator) 
					    {
					      IntPtr tempAttr = (IntPtr) ptr;
					      retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(_dbcWrapper._dbc, (Int32)Ifx32.SQL_ATTR.INFO_ARMCORRELATOR, tempAttr, (Int32) _ARMCorrelator.Length);
					    }
					  }
						if(retcode != Ifx32.RETCODE.SUCCESS)
					  {
					    HandleError(_dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
					  }
					}
				}
				if (bTrace) { IfxTrace.PDExit(446891540u, 0, 0); }
			}
		}

		/// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalOpNumber2"]/*' />
		[SecuritySafeCritical]
		public byte[] InternalOperation2()
		{
			if (_dbcWrapper._dbc != IntPtr.Zero)
			{
				CNativeBuffer buffer = new CNativeBuffer(256);
				int outputLen = 0;
				// The return code is not checked. Math.Max turns a negative length into zero, so
				// the copy is then empty.
				UnsafeNativeMethods.Ifx32.SQLGetConnectAttrW(_dbcWrapper._dbc, (Int32) Ifx32.SQL_ATTR.INFO_ARMCORRELATOR, buffer.Ptr, 256, out outputLen);
				return (byte[]) buffer.MarshalToManaged(Ifx32.SQL_C.BINARY, Math.Max(outputLen, 0));
			}
			else
			{
				return null;
			}
		}

		/// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.InternalOpNumber3"]/*' />
		[SecuritySafeCritical]
		public bool InternalOperation3()
		{
			CNativeBuffer buffer = new CNativeBuffer(4);
			int outputLen = 0;
			UnsafeNativeMethods.Ifx32.SQLGetConnectAttrW(_dbcWrapper._dbc, 2561, buffer.Ptr, 4, out outputLen);
			// Reads a four-byte integer attribute by number; any nonzero value returns true.
			return 0 != (int) buffer.MarshalToManaged(Ifx32.SQL_C.SLONG, Math.Max(outputLen, 0));
		}

		internal byte[] _ARMCorrelator = null;

    internal bool _bPopulatingPool = false;
    internal bool _bPopulatingXAPool = false;

    internal String _ClientUser = String.Empty;
    internal String _ClientWorkStation = String.Empty;
    internal String _ClientAccountingInformation = String.Empty;
    internal String _ClientApplicationInformation = String.Empty;
    internal String _ClientProgramName = String.Empty;
    internal String _ClientProgramID = String.Empty;
    internal String _ClientCorrelationToken = String.Empty;
    private bool _bResultSetAsReturnValue = false;

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ResultSetAsReturnValue"]/*' />
    [
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    ]
    public Boolean ResultSetAsReturnValue
    {
      get 
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446891394u); }

        if (bTrace) { IfxTrace.PDExit1(446891394u, 0, 0, 34u, 0, this._bResultSetAsReturnValue); }
        
        return this._bResultSetAsReturnValue;
      }

      set 
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry1(446891395u, 34u, 0, value); }

		// The server check runs only while open; a value set before Open is stored without it.
		if (value && 
			this.IsOpen && 
			false == this.ServerSupports(IfxServerFeatures.RESULTSET_AS_RETURNVALUE)) 
		{
		    throw ADP.PropertyOrKeywordNotSupported("ResultSetAsReturnValue");
		}
        this._bResultSetAsReturnValue = value; 

        this.canChangeConnUnderCovers = false;

        if (bTrace) { IfxTrace.PDExit(446891395u, 0, 0); }
      }
    }

    private IfxCommand _xmlSchemaCommand = null;

			internal InternalStruct6 VsToolsFilter = InternalStruct6.GetNew ();

	internal bool _bSystemNaming = false;

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.SystemNaming"]/*' />
    [
    DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
    Browsable(true),
    DefaultValue(true),
    ]
    public Boolean SystemNaming
    {
      get 
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446891792u); }

        if (bTrace) { IfxTrace.PDExit1(446891792u, 0, 0, 34u, 0, _bSystemNaming); }

        return _bSystemNaming; 
      }

      [ResourceExposure(ResourceScope.None)]
      [ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]
      [SecuritySafeCritical]
      set 
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry1(446891793u, 34u, 0, value); }

        // The driver is called only on a change and only when a handle exists; the attribute is an
        // integer 1 or 0 passed by value.
        if (_bSystemNaming != value)
        {
          _bSystemNaming = value;
          if (_dbcWrapper._dbc != IntPtr.Zero)
          {
            Ifx32.RETCODE retcode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(_dbcWrapper._dbc, (int) Ifx32.SQL_ATTR.SQL_ATTR_SYS_NAMING, (IntPtr) ((_bSystemNaming) ? 1 : 0), (int) Ifx32.SQL_IS.INTEGER);
            if(retcode != Ifx32.RETCODE.SUCCESS)
            {
              HandleError(_dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
            }
          }
        }
        if (bTrace) { IfxTrace.PDExit(446891793u, 0, 0); }
      }
    }
    
    internal bool _bRetryParameterBindingOnError = true;

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.RetryParameterBindingOnError"]/*' />
    [
    DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
    Browsable(true),
    DefaultValue(true),
    ]
    public Boolean RetryParameterBindingOnError 
    {
      get 
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446891496u); }

        if (bTrace) { IfxTrace.PDExit1(446891496u, 0, 0, 34u, 0, _bRetryParameterBindingOnError); }

        return _bRetryParameterBindingOnError; 
       }
       
       [ResourceExposure(ResourceScope.None)]
       [ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]
       [SecuritySafeCritical]
       set 
       {
         bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

         if (bTrace) { IfxTrace.PDEntry1(446891497u, 34u, 0, value); }

         // Same change-only pattern as SystemNaming, for the retry attribute.
         if (_bRetryParameterBindingOnError != value)
         {
           _bRetryParameterBindingOnError = value;
           if (_dbcWrapper._dbc != IntPtr.Zero)
           {
             Ifx32.RETCODE retcode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(_dbcWrapper._dbc, (int) Ifx32.SQL_ATTR.RETRY_ON_ERROR, (IntPtr) ((_bRetryParameterBindingOnError) ? 1 : 0), (int) Ifx32.SQL_IS.INTEGER);
             if(retcode != Ifx32.RETCODE.SUCCESS)
             {
               HandleError(_dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
             }
           }
         }

         if (bTrace) { IfxTrace.PDExit(446891497u, 0, 0); }
       }
     }

    internal bool _cacheUsrlibl = true;
    internal bool _cacheUsrliblSet = false;
    internal bool _clearUsrliblCache = false;
    private Boolean IDS_ANSIFlag = false;
    private Boolean cached_ANSIFlag = false;
    private IfxMetaDataFactory _metaData = null;

    internal bool _bChainStarted = false;
    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.Chaining"]/*' />
    public bool Chaining
    {
      get
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446890601u); }

        if (bTrace) { IfxTrace.PDExit1(446890601u, 0, 0, 34u, 0, this._bChainStarted); }

        return this._bChainStarted;
      }
    }

		private IfxCommand _cmdChain = null;

    internal int _iChainRequestCount = 0;
    internal int _iChainRequestsCompleteCount = 0;
    internal IfxDataAdapter m_updatebatchda = null;
    internal int _iRecordsAffected = 0;
    internal int _iBatchStatements = 0;
    internal bool _bLockedbyUpdateBatch = false;
    /// <summary>
    /// One below Int32.MaxValue, so CheckChain's counter restarts the chain before its increment
    /// can overflow.
    /// </summary>
    private readonly int _iChainRequestMax = 2147483646;
    internal Exception _chainExceptionRoot = null;

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.StartChainUnchecked"]/*' />
    public void BeginChain()
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceFlags = 0;

      if (bTrace) { IfxTrace.PDEntry(446890599u); }
      try
      {
        // Chaining cannot start while an update batch holds the connection, and it needs the
        // connection open. When the server lacks chaining or a chain is already active, the call
        // returns without doing anything.
        if (this._bLockedbyUpdateBatch)
        {
          if (bTrace) { traceFlags |= 0x4000; }
          throw ADP.ConnectionBusyWithUpdateBatch("BeginChain");
        }

        if (!IsOpen)
        {
          throw ADP.OpenConnectionRequired("BeginChain", this.state);
        }

        if (!this.ServerSupports(IfxServerFeatures.CHAINING))
        {
          if (bTrace) { traceFlags |= 0x200; }
          return;
        }

        if (this._bChainStarted)
        {
          if (bTrace) { traceFlags |= 0x80000; }
          return; //Already chaining
        }

        if (null == _cmdChain) _cmdChain = CreateCommand();

        // The chain statement runs inside the connection's active transaction, if one is still
        // reachable.
        if (null != this.weakTransaction)
        {
          if (bTrace) { traceFlags |= 0x1000000; }
          _cmdChain.Transaction = (IfxTransaction)this.weakTransaction.Target;
        }
        _cmdChain.CommandText = "BEGIN COMPOUND NOT ATOMIC STATIC";

        _cmdChain.ExecuteNonQuery();

        if (bTrace) { IfxTrace.PDData1(446890599u, 30u, 34u, 0, this._bChainStarted); }
	      // The flag is tested before this method sets it. If running the statement has not
	      // already set it, that is passed to ADP.TraceException, and the flag is set regardless.
	      if (! _bChainStarted)
	      {
		      ADP.TraceException(new Exception("Chain started not set from CLI"));
	      }
        
        this._bChainStarted = true;
        // Both counters restart with each new chain.
        this._iChainRequestCount = 0;
        this._iChainRequestsCompleteCount = 0;
      }
      finally
      {
        if (bTrace) { IfxTrace.PDExit(446890599u, 0, traceFlags); }
      }
    }

    internal void CheckChain ()
    {
      if ( ! this._bChainStarted )
      {
      }
      else
      {
        // Counts requests while a chain is open. At _iChainRequestMax the chain is ended and a new
        // one begun. An EndChain failure is stored in _chainExceptionRoot, keeping only the first
        // one, and BeginChain still runs.
        this._iChainRequestCount++;

        if ( this._iChainRequestCount >=  this._iChainRequestMax )
        {
          try 
          {
            this.EndChain();
          } 
          catch(Exception e) 
          {
            if (null == _chainExceptionRoot) 
            {
              _chainExceptionRoot = e;
            }
          }
          BeginChain();
        }
      }
    }

		/// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.EndChain"]/*' />
		public void EndChain()
		{
		  bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
		  UInt64 traceFlags = 0;

		  if (bTrace) { IfxTrace.PDEntry(446890600u); }
      if(this._bLockedbyUpdateBatch)
      {
        if (bTrace) { traceFlags |= 0x1; }
        throw ADP.ConnectionBusyWithUpdateBatch("EndChain");
      }

		  // With no active chain, or no chain command, the call does nothing beyond tracing.
		  if (! this._bChainStarted || null == _cmdChain)
		  {
        if (bTrace) { traceFlags |= 0x200; }
		  }
		  else
		  {
		  if (bTrace) { traceFlags |= 0x80000; }
		  // The flag is cleared before END COMPOUND runs, so even a failing end leaves no chain
		  // marked active.
		  this._bChainStarted = false; //may not be necessary, but improper Dispose processing motivates
		  this._iChainRequestCount = 0;
		  this._iRecordsAffected = -1;

      if (bTrace) { IfxTrace.PDData1(446890600u, 10u, 13u, 0, _iChainRequestsCompleteCount); }

		  _cmdChain.CommandText = "END COMPOUND";

		  try
		  {
		    _cmdChain.ExecuteNonQuery();
		  } 
		  finally
		  {
        // In finally, so the affected-row count and the warnings from the chain command's
        // statement handle are collected whether END COMPOUND succeeds or throws; an exception
        // still propagates afterwards.
        this._iRecordsAffected = this._cmdChain.m_iRowsAffected;

        if (bTrace) { IfxTrace.PDData1(446890600u, 50u, 13u, 0, this._iRecordsAffected); }

		    this.m_errors = new IfxErrorCollection();

        IntPtr hstmt = this._cmdChain.GetStatementHandle();
		    this.m_errors = Ifx32.GetDiagErrors (hstmt, Ifx32.SQL_HANDLE.STMT, Ifx32.RETCODE.SUCCESS_WITH_INFO, this.m_errors);
      }
		  }

		  if (bTrace) { IfxTrace.PDExit(446890600u, 0, traceFlags); }
    }

    internal void UpdateChain (int updateBatchSize)
    {
    	bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
    	UInt64 traceFlags = 0;

    	if (bTrace) { IfxTrace.PDEntry1(446825541u, 13u, 0, updateBatchSize); }

  	  // Each completed update counts toward the batch, and a chain is started when none is active.
  	  // With a batch size of 3 the chain ends on the third call; the next call begins a new chain,
  	  // whose counter restarts at 0 and becomes 1.
  	  if (! this._bChainStarted )
  	  {
      if (bTrace) { traceFlags |= 0x1; }
  	  this.BeginChain();
  	  }
  	  this._iChainRequestsCompleteCount++;

      if (this._iChainRequestsCompleteCount == updateBatchSize)
      {
      if (bTrace) { traceFlags |= 0x2; }
        try
        {
        this.EndChain ();
      } 
      catch(Exception e) 
      {
        // An end failure replaces any earlier stored exception instead of being thrown.
        this._chainExceptionRoot = e;
      }
    }

      if (bTrace) { IfxTrace.PDExit(446825541u, 0, traceFlags); }
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.BeginDbTransaction"]/*' />
    protected override DbTransaction BeginDbTransaction(IsolationLevel isolevel) 
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry1(446824994u, 6u, 0, isolevel); }

      DbTransaction transaction = this.BeginTransaction(isolevel);

      if (bTrace) { IfxTrace.PDExit1(446824994u, 0, 0, 6u, 0, transaction); }

      return transaction;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.BeginTransaction"]/*' />
    /// <devdoc>
    ///   <para>
    ///     Transactions are not required from the developer,
    ///     and only added if BeginTransaction() is called explicitly.
    ///   </para>
    /// </devdoc>
    public IfxTransaction BeginTransaction() 
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry(446890023u); }

      // A level given in the connection string wins; otherwise the connection's default level is
      // used.
      IfxTransaction transaction = BeginTransaction((this._settingsInternal._iIsoLevel != IsolationLevel.Unspecified) ?
                              this._settingsInternal._iIsoLevel : this._default_isolevel);
      if (bTrace) { IfxTrace.PDExit1(446890023u, 0, 0, 6u, 0, transaction); }

      return transaction;
    }
    
    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.IDbConnection.BeginTransaction"]/*' />
    System.Data.IDbTransaction System.Data.IDbConnection.BeginTransaction() 
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry(446890024u); }

      IDbTransaction transaction = this.BeginTransaction();

      if (bTrace) { IfxTrace.PDExit1(446890024u, 0, 0, 6u, 0, transaction); }

      return transaction;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.BeginTransaction1"]/*' />
    public IfxTransaction BeginTransaction(IsolationLevel isolevel) 
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry1(446890025u, 6u, 0, isolevel); }

      IfxTransaction transaction = (IfxTransaction) this.BeginTransactionObject(isolevel);

      if (bTrace) { IfxTrace.PDExit1(446890025u, 0, 0, 6u, 0, transaction); }

      return transaction;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.IDbConnection.BeginTransaction1"]/*' />
    System.Data.IDbTransaction System.Data.IDbConnection.BeginTransaction(IsolationLevel isolevel) 
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry1(446890026u, 6u, 0, isolevel); }

      IDbTransaction transaction = this.BeginTransaction(isolevel);

      if (bTrace) { IfxTrace.PDExit1(446890026u, 0, 0, 6u, 0, transaction); }

      return transaction;
    }

    internal Object BeginTransactionObject(IsolationLevel isolevel) 
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

      if (bTrace) { IfxTrace.PDEntry(446824541u); }

      // Only one live transaction is allowed per connection: a collected one is rolled back first,
      // and a live one makes this throw. The level is set before the transaction begins so that it
      // applies to it.
      this.CheckState("BeginTransaction");
      // Only one transaction can be active at one time per connection
      if ((null != weakTransaction) && (false == weakTransaction.IsAlive))
      {
        RollbackDeadTransaction();
      }
      if ((null != weakTransaction) && (weakTransaction.IsAlive)) {
        throw ADP.ParallelTransactionsNotSupported(this);
      }
      if (isolevel != IsolationLevel.Unspecified) 
      {
        SetIsolationLevel(isolevel);
      }

      IfxTransaction transaction = new IfxTransaction(this);

      transaction.BeginTransaction();

      // The wrapper's in-transaction flag makes distributed enlistment refuse while this
      // transaction is active. Holding only a weak reference lets an abandoned transaction be
      // collected and then rolled back by the next begin, close or command.
      this._dbcWrapper._isInTransaction = true;
      this.weakTransaction = new WeakReference(transaction);

      if (bTrace) { IfxTrace.PDExit(446824541u, 0, 0); }

      return transaction;
    }

    /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ChangeDatabase"]/*' />
	[ResourceExposure(ResourceScope.None)]
	[ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]    
		[SecuritySafeCritical]
      public override void ChangeDatabase(string value) 
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry1(446890027u, 6u, 0, value); }

        if( !IsOpen )
		{
            throw ADP.OpenConnectionRequired("ChangeDatabase", this.state);
		}
	    
		// Null or blank names are rejected before any state changes.
		if( (null==(Object)value) || (0==value.Trim().Length) )
		{
			throw ADP.EmptyDatabaseName();
		}
        
		IfxPermission.Demand();

        if ((null != weakTransaction) && (false == weakTransaction.IsAlive))
        {
          RollbackDeadTransaction();
        }

	    // The switch closes the current handle and reopens with the old database name replaced in
	    // both strings, upper-cased in the normalized one. If the reopen fails, both strings are
	    // restored and the old database is reopened before the error is rethrown. The close goes
	    // through DisposeClose, so no Closed event is raised, while each Open raises an Opened
	    // one.
	    String oldDB = _connSettings.database_ori;

		DisposeClose();

        // Save it for reverting back in case of exception
        String oldConnectionString = connectionString;
        String oldNormalizedConnStr = normalizedConnStr;

		this.connectionString = connectionString.Replace(oldDB, value);
        this.normalizedConnStr = normalizedConnStr.Replace(oldDB.ToUpper(), value.ToUpper());
	    
        if( bTrace) { IfxTrace.PDData1(446890027u, 20u, 6u, 0, IfxConnection.RemoveConnectionStringPassword(connectionString, true)); }

	    try
	    {
		Open();
		_connSettings.database_ori = value;
      }
	catch(Exception ex)
	{
            // revert back to original connection string
	    this.connectionString = oldConnectionString;
        this.normalizedConnStr = oldNormalizedConnStr;
            Open();
            throw ex;
	}

        if (bTrace) { IfxTrace.PDExit(446890027u, 0, 0); }
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.CheckState"]/*' />
      internal void CheckState(string method) 
      {
        // Requires state to equal Open exactly, so a connection still marked Executing or Fetching
        // fails this check.
        if (ConnectionState.Open != this.state) 
        {
          throw ADP.OpenConnectionRequired(method, this.state);
        }
      }
      
      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.AddCmdRef"]/*' />
      internal void AddCommand(IfxCommand value) 
      {
	    // Commands are tracked by weak reference in an array that starts with 10 slots. A new
	    // command takes the first null slot or reuses a slot whose command was collected; when all
	    // are live, the array grows by 10. With 10 live commands, the 11th lands at index 10 of a
	    // 20-slot array. Slots fill from the front, which lets scans stop at the first null.
	    if (null == this.weakCommandCache) 
	    {
		    this.weakCommandCache     = new WeakReference[10];
		    this.weakCommandCache[0] = new WeakReference(value);
	    } 
	    else 
	    {
		    int count = this.weakCommandCache.Length;
			for(int i = 0; i < count; ++i) 
		    {
				WeakReference weak = this.weakCommandCache[i];
						
		      if (null == weak) 
		      {
				this.weakCommandCache[i] = new WeakReference(value);
				return;
			      } 
					
		      if (!weak.IsAlive) 
		      { 
                   weak.Target = value;
     				return;
				  }
		    }
																
		    WeakReference[] newcache = new WeakReference[count + 10];

		    for(int j = 0; j < count; ++j) 
		    {
		        newcache[j] = this.weakCommandCache[j];
		    }
		    newcache[count] = new WeakReference(value);
		    this.weakCommandCache = newcache;
	    }
      }
      
      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.DelCmdRef"]/*' />
	  internal void RemoveCommand(IfxCommand value) 
	  {
		if (null != this.weakCommandCache) 
		{
			int count = this.weakCommandCache.Length;
			for (int i = 0; i < count; ++i) 
			{
				WeakReference weak = this.weakCommandCache[i];
					
				if (null != weak) 
				{
					if (value == (IfxCommand) weak.Target) {
						// The WeakReference stays and only its target is cleared, so the slot can
						// be reused and the front-filled order is preserved.
						weak.Target = null;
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
      
      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.RollbackDeadTransaction"]/*' />
      private void RollbackDeadTransaction() 
      {
        // Rolls back on the wrapper even when no transaction was recorded, and always clears the
        // weak reference.
        if(null == weakTransaction)
        {
          ADP.TraceException(new Exception("Odbc.IfxConnection:: RollbackDeadTransaction called when weakTransaction null"));
        }
        this._dbcWrapper.RollbackDeadTransaction();
		this.weakTransaction = null;
      }
      
      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.SetState"]/*' />
      private void CommandRecover() 
      {
        // Asks each live command to recover. The first that cannot stops the scan and leaves the
        // state bits as they are; if all recover, state is masked back to Open.
        if (null != this.weakCommandCache) 
        {
	        bool restoreConnection = true;
		    int count = this.weakCommandCache.Length;

		    for (int i = 0; i < count; ++i) 
		    {
		        WeakReference weak = this.weakCommandCache[i];

		        if (null != weak) 
		        {
			        IfxCommand value = (IfxCommand) weak.Target;

			        if ((null != value) && weak.IsAlive) 
			        {
				        restoreConnection = value.RecoverFromConnection();

				        if (! restoreConnection) 
				        {
                  break;
				        }
			        }
		        }
		        else
		        {
			        break;
		        }
		    }

	        if (restoreConnection) {
		    this.state &= ConnectionState.Open;
	        }
        }
      }
      
      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ExecutingCount"]/*' />
      [ResourceExposure(ResourceScope.None)]
	  [ResourceConsumption(ResourceScope.Process, ResourceScope.Process)]
		[SecuritySafeCritical]
      private bool ConnectionIsAlive()
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446824557u); }

    	Ifx32.RETCODE retcode;
    	int cbActual = 0;
    	int val;
    	bool isAlive = false;

		// Once marked dead, the connection reports dead until Open clears the flag. A closed
		// connection or a missing handle reports false. Otherwise it is alive unless the driver's
		// dead-connection attribute reads TRUE, which marks it dead and in error; a failed query
		// of that attribute counts as alive.
		if ( ! _connectionIsDead )
		{
		    if (ConnectionState.Closed != this.state && IntPtr.Zero != this._dbcWrapper._dbc) 
		    {
		        isAlive = true;
					
				  retcode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLGetConnectAttrW( this._dbcWrapper._dbc, (int) Ifx32.SQL_ATTR.CONNECT_DEAD, this._buffer.Ptr, this._buffer.Length, out cbActual);
          if (retcode == Ifx32.RETCODE.SUCCESS || retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO)
          {
            val = Marshal.ReadInt32(this._buffer.Ptr);

            if ( val == (Int32) Ifx32.SQL_CD.TRUE )
            {
              this._bError = true;
              this._connectionIsDead = true;
              isAlive = false;
            }        
          }
	    }
      }

      if (bTrace) { IfxTrace.PDExit1(446824557u, 0, 0, 34u, 0, isAlive); }

      return isAlive;
    }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.CreateDbCommand"]/*' />
      /// <devdoc>
      ///   <para>
      ///     Returns a new <see cref='IfxCommand'/> object.
      ///   </para>
      /// </devdoc>
      protected override DbCommand CreateDbCommand()
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446824995u); }

        // Commands are created with empty text and bound to this connection.
        DbCommand command = new IfxCommand(String.Empty, this);

        if (bTrace) { IfxTrace.PDExit1(446824995u, 0, 0, 6u, 0, command); }

        return command;
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.CreateCommand"]/*' />
      /// <devdoc>
      ///   <para>
      ///     Returns a new <see cref='IfxCommand'/> object.
      ///   </para>
      /// </devdoc>
      public IfxCommand CreateCommand() 
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446890030u); }

        IfxCommand command = new IfxCommand(String.Empty, this);

        if (bTrace) { IfxTrace.PDExit1(446890030u, 0, 0, 6u, 0, command); }

        return command;
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.IDbConnection.CreateCommand"]/*' />
      System.Data.IDbCommand System.Data.IDbConnection.CreateCommand() 
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446890031u); }

        System.Data.IDbCommand command = this.CreateCommand();

        if (bTrace) { IfxTrace.PDExit1(446890031u, 0, 0, 6u, 0, command); }

        return command;
      }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.ConnectionString"]/*' />
      [
        DefaultValue(""),
        SettingsBindableAttribute(true),
        Editor("IBM.Data.Tools.db2vcmui.gui.IfxConnPropEditor, db2vcmui91, Version =9.1.0.0, Culture=neutral, PublicKeyToken=7c307b91aa13d208", typeof(System.Drawing.Design.UITypeEditor)),
		IfxCategory("DataCategory_Data"),
		RefreshProperties(RefreshProperties.All),
        IfxDescription("IfxConnection_ConnectionString"),
      ] 
	  public override string ConnectionString 
	  {
	    get 
	    {
		  string retstr = string.Empty;
		  bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

		  if (bTrace) { IfxTrace.PDEntry(446890015u); }
		  // With hidePassword the password is removed outright from the returned string; the trace
		  // output always has it removed.
		  if (null != connectionString) 
		  {
		    if (hidePassword)
			{
				retstr = IfxConnection.RemoveConnectionStringPassword(connectionString, false);
			}
			else
			{
				retstr = connectionString;
			}
		  }

		  if (bTrace) { IfxTrace.PDExit1(446890015u, 0, 0, 446693377u, 0, IfxConnection.RemoveConnectionStringPassword(retstr, false)); }

		  return retstr;
	    }
			
	    set 
	    {
          bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

          // Null is stored as an empty string, so after any assignment the getter returns empty
          // rather than null.
          if (null == value) 
          {
            value = string.Empty;
          }

          if (bTrace) { IfxTrace.PDEntry1(446890016u, 6u, 0, IfxConnection.RemoveConnectionStringPassword(value, false)); }

          // The string can change only while the connection is closed.
          if (ConnectionState.Closed != this.State) 
          {
            throw ADP.OpenConnectionPropertySet("ConnectionString", this.State);
          }

	      // A string with real content is parsed into the normalized form and the settings, and
	      // the normalized form must fit in 1024 characters. The wrapper is initialized only when
	      // the pool's initialization recorded no exception.
	      if ( ConnectionStringContainsKeyword(value) )
			  {
				  this.normalizedConnStr = IfxConnPool.ReplaceConnectionStringParms ( this, value, ref _connSettings, ref _settingsInternal, this._bAttach ); 

          if (1024 < this.normalizedConnStr.Length)
          {
            throw ODC.ConnectionStringTooLong();
          }

          if (null == IfxConnPool._mInitException)
          {
            this._dbcWrapper.InitDBCWrapper ();
          }

				  this._UserId = _connSettings.userid;
			  }

        // The raw string is stored even when it held only separators and was not parsed.
        this.connectionString = value;

        // Unless HidePassword fixed it, a new string makes the password visible again.
        if (!hidePasswordAlways)
        {
          hidePassword = false;
        }

        // Cached SQL type results belong to the previous connection string and are cleared.
        this.supportedSQLTypes = 0;
        this.testedSQLTypes = 0;

			if (bTrace) { IfxTrace.PDExit(446890016u, 0, 0); }
		}
	  }

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.Close"]/*' />
      public override void Close() 
      {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

        if (bTrace) { IfxTrace.PDEntry(446890029u); }
        // The latch is taken unconditionally here; a nested Close on the same thread re-enters the
        // mutex it already owns.
        this.GetLatch("IfxConnection.Close");

        try
        {
          // Closing an already closed connection does nothing and raises no event. If DisposeClose
          // throws, the state is already Closed but no StateChange is raised.
          if (ConnectionState.Closed != this.state) 
          {
            this.DisposeClose();
            this.OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
          }
        }
        finally
        {
          this.ReleaseLatch("IfxConnection.Close");
        }

        if (bTrace) { IfxTrace.PDExit(446890029u, 0, 0); }
      }

		internal System.Threading.Mutex _mutex = null;

		/// <summary>
		/// Demanded on every Open and ChangeDatabase.
		/// </summary>
		internal static readonly IfxPermission IfxPermission = new IfxPermission();

      /// <summary>
      /// Shared by every connection in the process; Open hands it to the wrapper on first use.
      /// </summary>
      private static IfxConnPool g_ConnPool = new IfxConnPool();

      /// <summary>
      /// The 1024-byte native buffer allocated by Open and shared by the attribute and info
      /// readers; it is disposed and cleared on close.
      /// </summary>
      private CNativeBuffer _buffer = null;

      private StateChangeEventHandler stateChangeEventHandler;
   
      internal IfxInfoMessageEventHandler infoMessageEventHandler;
      
      private IfxContext.IfxContextInternal contextInternal = null;

      internal DBCWrapper _dbcWrapper;
      internal int _iServerCP;
      internal IfxErrorCollection m_errors;

      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.state"]/*' />
      internal ConnectionState state = ConnectionState.Closed;
      /// <summary>
      /// The raw string as last assigned; after Open without persist, its password is masked.
      /// </summary>
      internal String connectionString = null;
      /// <summary>
      /// The normalized form produced by parsing; the pool's Open receives it by reference and may
      /// rewrite it.
      /// </summary>
      private String normalizedConnStr = null;
      internal System.Text.StringBuilder dsdriverConnString = null;

      private bool hidePassword = false;
      private bool hidePasswordAlways = false;
      internal bool _isConnFromPool = false;
      /// <include file='doc/IfxConnection.uex' path='docs/doc[@for="IfxConnection.weakTransaction"]/*' />
      internal WeakReference weakTransaction = null;
		/// <summary>
		/// Weak references to the commands created on this connection, filled from the front.
		/// </summary>
		private WeakReference[] weakCommandCache = null;
    /// <summary>
    /// The default level is restored by DisposeClose and used by BeginTransaction when the
    /// connection string gives none. The current level is the last one set successfully, and
    /// Unspecified when unknown.
    /// </summary>
    internal IsolationLevel _default_isolevel = IsolationLevel.Unspecified;
      internal IsolationLevel _current_isolevel = IsolationLevel.Unspecified;

			internal bool _bIsEnlistedInDTC = false;
		internal bool _bUseLocalTransaction = false;

		/// <summary>
		/// Bits of client-information attributes set while no handle existed.
		/// </summary>
		internal IfxNmpSetiInfo _SetiInfoStruct = new IfxNmpSetiInfo();

		internal CNativeBuffer _convBuffer = null;

      // Connection pooling data members
      internal bool _connectionIsDead = true;
      /// <summary>
      /// Keeps HandleErrorNoThrow and HandleErrorStatic from closing the same dead connection
      /// twice.
      /// </summary>
      internal bool _bCleaningUpOnError = false;
      internal bool _bDebug = false;
      /// <summary>
      /// _bError and _bFlushPool are both passed to CloseAndRelease when the handle is released.
      /// </summary>
      internal bool _bError = false;
      internal bool _bFlushPool = false;
      internal bool _bNullConnect = false;

      internal String _UserId = null;
	  internal bool _bCacheData = false;
      internal bool _bExprNameAsEmptyStr = false;

     internal bool _bParamStreaming = true;

		internal IntPtr _pMemPool = IntPtr.Zero;

		internal bool _bThreadAborted = false;

		internal String		_test_override_prdid = null;

      /// <summary>
      /// DB2Explain modes as stored in _kwDB2Explain and passed to the native connect; the values
      /// match the connection-string parser (off 0, snapshot 1, table 2, snapshotandtable 3).
      /// </summary>
      internal enum DB2Explain_IMPLEMENTATION
      {
        OFF_VALUE = 0,
        SNAPSHOT_VALUE = 1,
        TABLE_VALUE = 2,
        SNAPSHOTANDTABLE_VALUE = 3
      }
    }
}
