using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{
  // <summary>
  // Summary description for ConnSettingsFromXmlConfig.
  // </summary>

  internal class ConnSettingsFromXmlConfig : IDisposable
  {
    /// <summary>
    /// Each member is one distinct bit, so several can be OR'd into a single uint. The same values
    /// serve two masks: connStrBitmask1, for keywords written in the user's connection string, and
    /// xmlConfigBitmask1, for keywords supplied by configuration. GetXmlConfigConnAttrib1 and
    /// ProcessFromXmlConfig OR and test hexadecimal literals rather than these members. Changing a
    /// value here therefore means changing the matching literal in both methods, or the bit set and
    /// the bit tested will disagree.
    /// </summary>
    internal enum Bitmask1
    {
      Authentication = 0x00000001,
      ConnLifetime = 0x00000002,
      Timeout = 0x00000004,
      CurrentSchema = 0x00000008,
      Enlist = 0x00000010,
      Pooling = 0x00000020,
      ConnReset = 0x00000040,
      PersistSecurityInfo = 0x00000080,
      Interrupt = 0x00000100,
      IsolationLevel = 0x00000200,
      MaxPoolSize = 0x00000400,
      MinPoolSize = 0x00000800,
      Security = 0x00001000,
      ServerType = 0x00002000,
      TrustedContextSystemPassword = 0x00004000,
      TrustedContextSystemUserID = 0x00008000,
      UID = 0x00010000,
      ConcurrentAccessResolution = 0x00020000,
      SSLClientKeystoredb = 0x00040000,
      SSLClientKeystash = 0x00080000,
      /// <summary>
      /// No member uses bit 0x00100000; the sequence resumes at 0x00200000, and the literals in
      /// GetXmlConfigConnAttrib1 and ProcessFromXmlConfig follow these exact values.
      /// </summary>
      StatementConcentrator = 0x00200000,
      DisableCursorHold = 0x00400000,
      RetrieveXmlInBinaryFormat = 0x00800000,
      SkipSynonymProcessing = 0x01000000,
      QueryTimeout = 0x02000000,
      DB2Explain = 0x04000000,
      ClientAccountingString = 0x08000000,
      ClientApplicationName = 0x10000000,
      ClientUserID = 0x20000000,
      ClientWorkstationName = 0x40000000
    }

    /// <summary>
    /// Second set of single-bit keyword flags, kept in connStrBitmask2 and xmlConfigBitmask2 and
    /// read through GetXmlConfigConnAttrib2, IsConnStrSet2 and IsDSDriverCfgAttrSet2. As with
    /// Bitmask1, the getter and ProcessFromXmlConfig repeat these values as literals, so a value
    /// change has to be made in all three places.
    /// </summary>
    internal enum Bitmask2
    {
      ProgramId = 0x00000001,
      ProgramName = 0x00000002,
      SessionTimeZone = 0x00000004,
      FitHighPrecisionType = 0x00000008,
      TargetPrincipal = 0x00000010,
      SchemaList = 0x00000020,
      BlockForNRows = 0x00000040,
      Password = 0x00000080,
      CommitOnEOF = 0x00000100,
      ConnectNodeNumber = 0x00000200,
      CurrentPackageSet = 0x00000400,
      RetryParameterBindingOnError = 0x00000800,
      CaptureMode = 0x00001000,
      SSLClientLabel = 0x00002000,
      ExecutionMode = 0x00004000,
      PureQueryXml = 0x00008000,
      SSLClientKeystoreDBPassword = 0x00010000,
      TraceFile = 0x00020000,
      InternalProperty9 = 0x00040000,
      FetchBufferSize = 0x00080000,
      DBName = 0x00100000,
      CurrentSQLID = 0x00200000,
      AllowDynamicSQL = 0x00400000,
      CapturedOnly = 0x00800000,
      EnableDynamicSQLReplacement = 0x01000000,
      MaxNonParmSQL = 0x02000000,
      SqlLiteralSubstitution = 0x04000000,
      TraceLevel = 0x08000000,
      PropertiesGroupId = 0x10000000,
      PureQueryXmlRepository = 0x20000000,
      RepositoryRequired = 0x40000000
    }

    /// <summary>
    /// Third set of single-bit keyword flags, kept in connStrBitmask3 and xmlConfigBitmask3 and
    /// handled by GetXmlConfigConnAttrib3, SetConnStrBitmask3 and IsConnStrSet3.
    /// </summary>
    internal enum Bitmask3
    {
      CacheDataExceptionAsNull = 0x00000001,
      ClientCorrelationToken = 0x00000002,
      CurrentFunctionPath = 0x00000004,
      ExtendedTableInfo = 0x00000008,
      SSLServerCertificate = 0x00000010,
      Db2dumpSQLCodes = 0x00000020,
      Db2DumpSQLCodesInterval = 0x00000040,
      LibraryList = 0x00000080,
      StopServiceabilityTracing = 0x00000100,
      CfgRefreshInterval = 0x00000200,
      TLSVersion = 0x00000400,
      ErrorCollection = 0x00000800
    }

    /// <summary>
    /// Bits for keywords the user's connection string supplied explicitly, set through
    /// SetConnStrBitmask1 to 3 and read through IsConnStrSet, IsConnStrSet2 and IsConnStrSet3.
    /// ProcessFromXmlConfig skips every keyword whose bit is set here, so an explicit
    /// connection-string value takes precedence over configuration. Bits are only ever OR'd in,
    /// never cleared, for the life of the instance.
    /// </summary>
    private uint connStrBitmask1 = 0;
    private uint connStrBitmask2 = 0;
    private uint connStrBitmask3 = 0;
    /// <summary>
    /// Bits for keywords whose native pointer was non-zero, meaning configuration supplies a value.
    /// A bit is set only as a side effect of the matching GetXmlConfigConnAttrib call and is never
    /// cleared, so ProcessFromXmlConfig must call the getter before it tests the bit.
    /// IsDSDriverCfgAttrSet and IsDSDriverCfgAttrSet2 return false for any attribute whose getter
    /// has not yet run.
    /// </summary>
    private uint xmlConfigBitmask1 = 0;
    private uint xmlConfigBitmask2 = 0;
    private uint xmlConfigBitmask3 = 0;

    /// <summary>
    /// SQLGetConnAttribsADONET fills this structure by ref with one pointer per attribute, each to
    /// a null-terminated ANSI string. IntPtr.Zero means the configuration does not set that
    /// attribute. Because the layout is sequential, the field order is the memory layout the native
    /// call fills. Fields cannot be reordered, inserted or removed unless the native structure
    /// changes in the same way. The pointed-to memory is released only by SQLFreeConnAttribsADONET
    /// in Dispose.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [System.Security.SecuritySafeCritical]  // auto-generated
    internal struct DB2SQLGetConnAttribsADONETParams
    {
      /// <summary>
      /// Read by ProcessFromXmlConfig together with pszHost and pszPort when it rewrites an alias
      /// into an explicit database, host and port; the getters never read it.
      /// </summary>
      internal IntPtr pszDbName;
      internal IntPtr pszHost;
      internal IntPtr pszPort;
      internal IntPtr pszAuthentication;
      internal IntPtr pszConnLifetime;
      internal IntPtr pszTimeout;
      internal IntPtr pszCurrentSchema;
      internal IntPtr pszEnlist;
      internal IntPtr pszPooling;
      internal IntPtr pszConnReset;
      internal IntPtr pszPersistSecurityInfo;
      internal IntPtr pszInterrupt;
      internal IntPtr pszIsolationLevel;
      internal IntPtr pszMaxPoolSize;
      internal IntPtr pszMinPoolSize;
      internal IntPtr pszSecurity;
      internal IntPtr pszServerType;
      internal IntPtr pszTrustedContextSystemPassword;
      internal IntPtr pszTrustedContextSystemUserID;
      internal IntPtr pszUID;
      internal IntPtr pszConcurrentAccessResolution;
      internal IntPtr pszSSLClientKeystoredb;
      internal IntPtr pszSSLClientKeystash;
      internal IntPtr pszSSLClientLabel;
      internal IntPtr pszSSLClientKeystoreDBPassword;
      internal IntPtr pszStatementConcentrator;
      internal IntPtr pszDisableCursorHold;
      internal IntPtr pszRetrieveXmlInBinaryFormat;
      internal IntPtr pszSkipSynonymProcessing;
      internal IntPtr pszQueryTimeout;
      internal IntPtr pszDB2Explain;
      internal IntPtr pszClientAccountingString;
      internal IntPtr pszClientApplicationName;
      internal IntPtr pszClientUserID;
      internal IntPtr pszClientWorkstationName;

      //connection string strings
      internal IntPtr pszProgramId;
      internal IntPtr pszProgramName;
      internal IntPtr pszSessionTimeZone;
      internal IntPtr pszFitHighPrecisionType;
      internal IntPtr pszTargetPrincipal;
      internal IntPtr pszBlockForNRows;
      internal IntPtr pszSchemaList;
      internal IntPtr pszPassword;
      internal IntPtr pszCommitOnEOF;
      internal IntPtr pszConnectNodeNumber;
      internal IntPtr pszCurrentPackageSet;
      /// <summary>
      /// Read only when the configured host is LOCALHOST with port "0", to build the instance
      /// keyword for an ipc connection.
      /// </summary>
      internal IntPtr pszIPCInstance;
      internal IntPtr pszRetryParameterBindingOnError;
      internal IntPtr pszCaptureMode;
      internal IntPtr pszExecutionMode;
      internal IntPtr pszPureQueryXML;
      internal IntPtr pszTraceFile;
      internal IntPtr pszFetchBufferSize;
      internal IntPtr pszDBName;
      internal IntPtr pszCurrentSQLID;
      internal IntPtr pszAllowDynamicSQL;
      internal IntPtr pszCapturedOnly;
      internal IntPtr pszEnableDynamicSQLReplacement;
      internal IntPtr pszMaxNonParmSQL;
      internal IntPtr pszSqlLiteralSubstitution;
      internal IntPtr pszTraceLevel;
      internal IntPtr pszPropertiesGroupId;
      internal IntPtr pszPureQueryXmlRepository;
      internal IntPtr pszRepositoryRequired;

      //connection string strings
      internal IntPtr pszCacheDataExceptionAsNull;
      internal IntPtr pszClientCorrelationToken;
      internal IntPtr pszCurrentFunctionPath;
      internal IntPtr pszExtendedTableInfo;
      internal IntPtr pszSSLServerCertificate;
      internal IntPtr pszDb2dumpSQLCodes;
      internal IntPtr pszDb2DumpSQLCodesInterval;
      internal IntPtr pszLibraryList;
      internal IntPtr pszStopServiceabilityTracing;
      internal IntPtr pszCfgRefreshInterval;
      internal IntPtr pszTLSVersion;
      internal IntPtr pszErrorCollection;
  }

    /// <summary>
    /// Default-initialized, so every pointer is IntPtr.Zero until ProcessFromXmlConfig passes the
    /// structure to the native call. Getters called before that return null and set no bits.
    /// </summary>
    private DB2SQLGetConnAttribsADONETParams connAttrsFromXmlConfig;
    /// <summary>
    /// Set once Dispose has freed the native strings. The getters and ProcessFromXmlConfig check it
    /// and throw ApplicationException rather than read freed pointers. The Set and Is methods do
    /// not check it, because they touch only the managed bitmasks.
    /// </summary>
    private bool disposed = false;

    internal ConnSettingsFromXmlConfig()
    {
    }

    /// <summary>
    /// Overrides Finalize, so that the IBM DB2-managed resources can be released,
    /// if not already closed and disposed
    /// </summary>
    ~ConnSettingsFromXmlConfig()
    {
      // Passes false because other managed objects may already have been finalized. The native
      // free still runs, since Dispose(bool) frees the strings regardless of the flag.
      Dispose(false);
    }

    public void Dispose()
    {
      Dispose(true);
      // The native strings are freed by this point, so a later finalizer run would only reach the
      // disposed check and do nothing.
      GC.SuppressFinalize(this);
    }

    /// <param name="disposing">true to release both IBM DB2-managed resources and unmanaged resources. false to release only unmanaged resources.</param>
    [System.Security.SecuritySafeCritical]  // auto-generated
    protected virtual void Dispose(bool disposing)
    {
      // A second call finds the flag set and does nothing, so the native free is not repeated when
      // Dispose is followed by the finalizer, or when Dispose is called twice.
      if (!disposed)
      {
        // The native call allocated these strings, and they are unmanaged resources. They are
        // therefore freed for both values of disposing, including from the finalizer.
        UnsafeNativeMethods.DB232.SQLFreeConnAttribsADONET(ref connAttrsFromXmlConfig);
        disposed = true;
      }
    }

    /// <summary>
    /// Returns one Bitmask1 attribute from the configuration and records its presence in
    /// xmlConfigBitmask1. The result is null when the configuration does not set the attribute or
    /// when attr has no branch here. Result types differ: Int32 for ConnLifetime, MaxPoolSize,
    /// MinPoolSize and QueryTimeout, double for Timeout, a lower-cased string for Enlist, Pooling,
    /// ConnReset and PersistSecurityInfo, and the raw string otherwise. ProcessFromXmlConfig casts
    /// val according to these types, so changing a result type here means changing the cast there.
    /// </summary>
    [System.Security.SecuritySafeCritical]  // auto-generated
    internal object GetXmlConfigConnAttrib1(Bitmask1 attr)
    {
      // Evaluated once per call. Tracing is turned off once the runtime has begun shutting down,
      // as when a finalizer runs during process exit.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      // Stays 0; it is only handed back to PDExit so the entry and exit records pair up.
      ulong popInstrumentationId = 0;
      if (traceOn)
      {
        DB2Trace.PDEntry( DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET );
      }

      // After Dispose the structure's pointers refer to freed native memory, so the read is
      // refused with an ApplicationException before any pointer is touched.
      if (disposed)
      {
        if (traceOn)
        {
          DB2Trace.PDData1(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 1, DB2Trace.PD_DB2_PDT_CHAR, 0, "PROBE ONLY");
        }
        throw new ApplicationException(Res.GetString("Provider_Error"));
      }

      // Remains null unless the requested attribute's pointer is non-zero. For parsed attributes
      // it is first the string and then replaced by the boxed number.
      object res1 = null;

      // <summary>
      // Set flags here based on pointers to retun values from SQLGetConnAttribsADONET.
      // We need this information and pointer comparison can not done from outside.
      // This code will set the bitmasks based on which attributes have been set in
      // environment/db2dsdriver.cfg.
      // </summary>
      if (Bitmask1.Authentication == attr)
      {
        // A non-zero pointer alone marks the attribute as configured, whatever text it points to;
        // the bit is set before any parsing or range check runs.
        if (!connAttrsFromXmlConfig.pszAuthentication.Equals(IntPtr.Zero))
        {
          // The literal must equal Bitmask1.Authentication, because ProcessFromXmlConfig tests
          // that same bit immediately after this call to decide whether to use the value.
          xmlConfigBitmask1 |= 0x00000001;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszAuthentication);

          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 10, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.Authentication, 
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.ConnLifetime == attr)
      {
        if (!connAttrsFromXmlConfig.pszConnLifetime.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00000002;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszConnLifetime);
          // Parsed with Int32.Parse under the current culture, so a configured "60" becomes the
          // boxed int 60, which ProcessFromXmlConfig unboxes with (int) to apply its lifetime
          // rules.
          try
          {
            res1 = Int32.Parse((String)res1);
          }
          catch
          {
            ODC.InvalidArgument();
          }
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 20, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.ConnectionLifetime, 
                             DB2Trace.PD_DB2_PDT_INT32, 0, res1);
          }
        }
      }
      else if (Bitmask1.Timeout == attr)
      {
        if (!connAttrsFromXmlConfig.pszTimeout.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00000004;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszTimeout);
          // Parsed as a double, so fractional values such as "2.5" are accepted here;
          // ProcessFromXmlConfig later appends the double and rounds it to an int for the
          // settings.
          try
          {
            res1 = Double.Parse((String)res1);
          }
          catch
          {
            ODC.InvalidArgument();
          }
          // Accepted range is 0 to 32767 inclusive. For example, 0 and 32767 pass, while -1 or
          // 32767.5 are traced under probe 25 and then thrown as ODC.InvalidArgument().
          if (((double)res1) < 0 || ((double)res1) > 32767)
          {
            if (traceOn)
            {
              DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 25, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.ConnectionTimeout, 
                               DB2Trace.PD_DB2_PDT_DOUBLE, 0, res1);
            }

            throw ODC.InvalidArgument();
          }
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 30, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.ConnectionTimeout, 
                             DB2Trace.PD_DB2_PDT_DOUBLE, 0, res1);
          }
        }
      }
      else if (Bitmask1.CurrentSchema == attr)
      {
        if (!connAttrsFromXmlConfig.pszCurrentSchema.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00000008;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCurrentSchema);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 40, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.CurrentSchema, 
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.Enlist == attr)
      {
        if (!connAttrsFromXmlConfig.pszEnlist.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00000010;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszEnlist);
          // Lower-cased here so ProcessFromXmlConfig can compare with plain string equality
          // against "false" and "no"; a configured "NO" therefore also disables enlistment.
          res1 = ((String)res1).ToLowerInvariant();
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 50, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.Enlist, 
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.Pooling == attr)
      {
        if (!connAttrsFromXmlConfig.pszPooling.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00000020;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszPooling);
          // Lower-cased in the getter. ProcessFromXmlConfig lower-cases again before comparing and
          // appends this lower-cased text as the POOLING value.
          res1 = ((String)res1).ToLowerInvariant();
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 60, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.Pooling, 
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.ConnReset == attr)
      {
        if (!connAttrsFromXmlConfig.pszConnReset.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00000040;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszConnReset);
          // Lower-cased so that "True" or "YES" match the "true" and "yes" tests in
          // ProcessFromXmlConfig.
          res1 = ((String)res1).ToLowerInvariant();
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 70, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.ConnectionReset, 
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.PersistSecurityInfo == attr)
      {
        if (!connAttrsFromXmlConfig.pszPersistSecurityInfo.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00000080;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszPersistSecurityInfo);
          // Lower-cased for the same true/yes comparison that ProcessFromXmlConfig applies to
          // PersistSecurityInfo.
          res1 = ((String)res1).ToLowerInvariant();
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 80, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.PersistSecurityInfo, 
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.Interrupt == attr)
      {
        if (!connAttrsFromXmlConfig.pszInterrupt.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00000100;
          // Returned unchanged; ProcessFromXmlConfig appends it to the connection string without
          // validation.
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszInterrupt);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 90, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.Interrupt, 
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.IsolationLevel == attr)
      {
        if (!connAttrsFromXmlConfig.pszIsolationLevel.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00000200;
          // Returned in its configured case; ProcessFromXmlConfig lower-cases it and maps names or
          // numeric codes to an IsolationLevel.
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszIsolationLevel);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 100, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.IsolationLevel, 
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.MaxPoolSize == attr)
      {
        if (!connAttrsFromXmlConfig.pszMaxPoolSize.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00000400;
          // Parsed to Int32 the same way as ConnLifetime, and the boxed int is what
          // ProcessFromXmlConfig later stores in _iMaxPoolSize.
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszMaxPoolSize);
          try
          {
            res1 = Int32.Parse((String)res1);
          }
          catch
          {
            ODC.InvalidArgument();
          }
          if (((Int32)res1) < 0)
          {
            if (traceOn)
            {
              DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 105, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.MaxPoolSize, 
                               DB2Trace.PD_DB2_PDT_INT32, 0, res1);
            }

            ODC.InvalidArgument();
          }
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 110, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.MaxPoolSize, 
                             DB2Trace.PD_DB2_PDT_INT32, 0, res1);
          }
        }
      }
      else if (Bitmask1.MinPoolSize == attr)
      {
        if (!connAttrsFromXmlConfig.pszMinPoolSize.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00000800;
          // Handled like MaxPoolSize; the resulting Int32 becomes _iMinPoolSize in
          // ProcessFromXmlConfig.
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszMinPoolSize);
          try
          {
            res1 = Int32.Parse((String)res1);
          }
          catch
          {
            ODC.InvalidArgument();
          }
          if (((Int32)res1) < 0)
          {
            if (traceOn)
            {
              DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 115, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.MinPoolSize, 
                               DB2Trace.PD_DB2_PDT_INT32, 0, res1);
            }

            ODC.InvalidArgument();
          }
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 120, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.MinPoolSize, 
                             DB2Trace.PD_DB2_PDT_INT32, 0, res1);
          }
        }
      }
      else if (Bitmask1.Security == attr)
      {
        if (!connAttrsFromXmlConfig.pszSecurity.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00001000;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSecurity);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 130, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.Security, 
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.ServerType == attr)
      {
        if (!connAttrsFromXmlConfig.pszServerType.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00002000;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszServerType);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 140, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.ServerType, 
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.TrustedContextSystemPassword == attr)
      {
        if (!connAttrsFromXmlConfig.pszTrustedContextSystemPassword.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00004000;
          // Secret value, so the trace below records only the fixed probe text and never the
          // configured string.
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszTrustedContextSystemPassword);
          if (traceOn)
          {
            DB2Trace.PDData1(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 150, DB2Trace.PD_DB2_PDT_CHAR, 0, "PROBE ONLY");
          }
        }
      }
      else if (Bitmask1.TrustedContextSystemUserID == attr)
      {
        if (!connAttrsFromXmlConfig.pszTrustedContextSystemUserID.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00008000;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszTrustedContextSystemUserID);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 160, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.TrustedContextSystemUserID, 
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.UID == attr)
      {
        if (!connAttrsFromXmlConfig.pszUID.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00010000;
          // Returned raw; ProcessFromXmlConfig uses it only when sSettings has no user ID yet.
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszUID);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 170, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.uid,
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.ConcurrentAccessResolution == attr)
      {
        if (!connAttrsFromXmlConfig.pszConcurrentAccessResolution.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00020000;
          // Returned raw, possibly quoted; ProcessFromXmlConfig trims quotes, lower-cases it and
          // maps it to a numeric code.
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszConcurrentAccessResolution);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 180, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.ConcurrentAccessResolution,
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.SSLClientKeystoredb == attr)
      {
        if (!connAttrsFromXmlConfig.pszSSLClientKeystoredb.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00040000;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSSLClientKeystoredb);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 190, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.SSLClientKeystoredb,
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.SSLClientKeystash == attr)
      {
        if (!connAttrsFromXmlConfig.pszSSLClientKeystash.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00080000;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSSLClientKeystash);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 200, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.SSLClientKeystash,
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.StatementConcentrator == attr)
      {
        if (!connAttrsFromXmlConfig.pszStatementConcentrator.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00200000;
          // From here on, the trace entries name the keyword with a literal string rather than a
          // LowerCaseKEYWORDS constant; the returned value is the raw configured text.
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszStatementConcentrator);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 220, DB2Trace.PD_DB2_PDT_CHAR, 0, "StatementConcentrator",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.DisableCursorHold == attr)
      {
        if (!connAttrsFromXmlConfig.pszDisableCursorHold.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00400000;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszDisableCursorHold);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 230, DB2Trace.PD_DB2_PDT_CHAR, 0, "DisableCursorHold",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.RetrieveXmlInBinaryFormat == attr)
      {
        if (!connAttrsFromXmlConfig.pszRetrieveXmlInBinaryFormat.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x00800000;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszRetrieveXmlInBinaryFormat);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 240, DB2Trace.PD_DB2_PDT_CHAR, 0, "RetrieveXmlInBinaryFormat",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.SkipSynonymProcessing == attr)
      {
        if (!connAttrsFromXmlConfig.pszSkipSynonymProcessing.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x01000000;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSkipSynonymProcessing);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 260, DB2Trace.PD_DB2_PDT_CHAR, 0, "SkipSynonymProcessing",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }
      else if (Bitmask1.QueryTimeout == attr)
      {
        if (!connAttrsFromXmlConfig.pszQueryTimeout.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x02000000;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszQueryTimeout);
          // Unlike the other numeric attributes, the text first goes through
          // DB2ConnPool.TrimQuotes. A failure in either step is caught and rethrown as
          // ODC.InvalidArgument() after tracing probe 250.
          try
          {
            res1 = DB2ConnPool.TrimQuotes((String)res1);
            res1 = Int32.Parse((String)res1);
          }
          catch (Exception)
          {
            if (traceOn)
            {
              DB2Trace.PDData1(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 250, DB2Trace.PD_DB2_PDT_CHAR, 0, "PROBE ONLY");
            }
            throw ODC.InvalidArgument();
          }
          // Zero is accepted and only negative timeouts are rejected, so the value
          // ProcessFromXmlConfig receives is always an Int32 of 0 or more.
          if (((Int32)res1) < 0)
          {
            if (traceOn)
            {
              DB2Trace.PDData1(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 251, DB2Trace.PD_DB2_PDT_CHAR, 0, "PROBE ONLY");
            }
            throw ODC.InvalidArgument();
          }
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 252, DB2Trace.PD_DB2_PDT_CHAR, 0, "QueryTimeout",
                             DB2Trace.PD_DB2_PDT_INT32, 0, res1);
          }
        }
      }
      else if (Bitmask1.DB2Explain == attr)
      {
        if (!connAttrsFromXmlConfig.pszDB2Explain.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x04000000;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszDB2Explain);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 253, DB2Trace.PD_DB2_PDT_CHAR, 0, "DB2Explain",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }

      // These are plain if statements rather than else-if, which gives the same result: attr
      // equals exactly one enum value, so at most one branch in the whole method assigns res1.
      if (Bitmask1.ClientAccountingString == attr)
      {
        if (!connAttrsFromXmlConfig.pszClientAccountingString.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x08000000;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszClientAccountingString);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 254, DB2Trace.PD_DB2_PDT_CHAR, 0, "ClientAccountingString",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }

      if (Bitmask1.ClientApplicationName == attr)
      {
        if (!connAttrsFromXmlConfig.pszClientApplicationName.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x10000000;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszClientApplicationName);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 270, DB2Trace.PD_DB2_PDT_CHAR, 0, "ClientApplicationName",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }

      if (Bitmask1.ClientUserID == attr)
      {
        if (!connAttrsFromXmlConfig.pszClientUserID.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x20000000;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszClientUserID);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 280, DB2Trace.PD_DB2_PDT_CHAR, 0, "ClientUserID",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }

      if (Bitmask1.ClientWorkstationName == attr)
      {
        if (!connAttrsFromXmlConfig.pszClientWorkstationName.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask1 |= 0x40000000;
          res1 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszClientWorkstationName);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 290, DB2Trace.PD_DB2_PDT_CHAR, 0, "ClientWorkstationName",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res1);
          }
        }
      }

      if (traceOn)
      {
        DB2Trace.PDExit(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET, 0, popInstrumentationId);
      }
      // A null result does not say whether the attribute is unconfigured or unhandled;
      // ProcessFromXmlConfig relies on the xmlConfigBitmask1 bit instead.
      return res1;
    } // internal object GetXmlConfigConnAttrib1 (Bitmask1 attr)

    /// <summary>
    /// Bitmask2 counterpart of GetXmlConfigConnAttrib1, with the same disposed check, the same bit
    /// side effect and a null result when nothing is configured. Every configured value is returned
    /// as the raw string, so any parsing, such as Int32.Parse for BlockForNRows and
    /// ConnectNodeNumber, happens in ProcessFromXmlConfig. An attr without a branch here yields
    /// null and sets no bit.
    /// </summary>
    [System.Security.SecuritySafeCritical]  // auto-generated
    internal object GetXmlConfigConnAttrib2(Bitmask2 attr)
    {

      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong popInstrumentationId = 0;
      if (traceOn)
      {
        DB2Trace.PDEntry( DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2 );
      }

      // Same guard as in GetXmlConfigConnAttrib1: once the native strings are freed, reading any
      // pointer is refused.
      if (disposed)
      {
        if (traceOn)
        {
          DB2Trace.PDData1(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 1, DB2Trace.PD_DB2_PDT_CHAR, 0, "PROBE ONLY");
        }
        throw new ApplicationException(Res.GetString("Provider_Error"));
      }
      object res2 = null;


      // ProgramId is tested by its own if, ahead of the else-if chain that starts with
      // ProgramName. Because attr matches one value only, the outcome is the same as a single
      // chain.
      if (Bitmask2.ProgramId == attr)
      {
        if (!connAttrsFromXmlConfig.pszProgramId.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00000001;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszProgramId);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 10, DB2Trace.PD_DB2_PDT_CHAR, 0, "ProgramId",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }

      if (Bitmask2.ProgramName == attr)
      {
        if (!connAttrsFromXmlConfig.pszProgramName.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00000002;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszProgramName);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 20, DB2Trace.PD_DB2_PDT_CHAR, 0, "ProgramName",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.SessionTimeZone == attr)
      {
        if (!connAttrsFromXmlConfig.pszSessionTimeZone.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00000004;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSessionTimeZone);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 30, DB2Trace.PD_DB2_PDT_CHAR, 0, "SessionTimeZone",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.FitHighPrecisionType == attr)
      {
        if (!connAttrsFromXmlConfig.pszFitHighPrecisionType.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00000008;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszFitHighPrecisionType);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 40, DB2Trace.PD_DB2_PDT_CHAR, 0, "FitHighPrecisionType",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.TargetPrincipal == attr)
      {
        if (!connAttrsFromXmlConfig.pszTargetPrincipal.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00000010;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszTargetPrincipal);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 50, DB2Trace.PD_DB2_PDT_CHAR, 0, "TargetPrincipal",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.Password == attr)
      {
        // This branch sits out of bit order in the chain, which has no effect because each test
        // compares attr directly. The literal 0x00000080 equals Bitmask2.Password.
        if (!connAttrsFromXmlConfig.pszPassword.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00000080;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszPassword);
          if (traceOn)
          {
            // Only probe text is traced, so the configured password never reaches the trace.
            DB2Trace.PDData1(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 60, DB2Trace.PD_DB2_PDT_CHAR, 0, "PROBE ONLY");
          }
        }
      }
      else if (Bitmask2.SchemaList == attr)
      {
        if (!connAttrsFromXmlConfig.pszSchemaList.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00000020;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSchemaList);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 70, DB2Trace.PD_DB2_PDT_CHAR, 0, "SchemaList",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.BlockForNRows == attr)
      {
        if (!connAttrsFromXmlConfig.pszBlockForNRows.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00000040;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszBlockForNRows);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 80, DB2Trace.PD_DB2_PDT_CHAR, 0, "BlockForNRows",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.CommitOnEOF == attr)
      {
        if (!connAttrsFromXmlConfig.pszCommitOnEOF.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00000100;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCommitOnEOF);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 90, DB2Trace.PD_DB2_PDT_CHAR, 0, "CommitOnEOF",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.RetryParameterBindingOnError == attr)
      {
        if (!connAttrsFromXmlConfig.pszRetryParameterBindingOnError.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00000800;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszRetryParameterBindingOnError);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 100, DB2Trace.PD_DB2_PDT_CHAR, 0, "RetryParameterBindingOnError",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.ConnectNodeNumber == attr)
      {
        if (!connAttrsFromXmlConfig.pszConnectNodeNumber.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00000200;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszConnectNodeNumber);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 110, DB2Trace.PD_DB2_PDT_CHAR, 0, "ConnectNodeNumber",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.CurrentPackageSet == attr)
      {
        if (!connAttrsFromXmlConfig.pszCurrentPackageSet.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00000400;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCurrentPackageSet);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 120, DB2Trace.PD_DB2_PDT_CHAR, 0, "CurrentPackageSet",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.CaptureMode == attr)
      {
        if (!connAttrsFromXmlConfig.pszCaptureMode.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00001000;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCaptureMode);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 130, DB2Trace.PD_DB2_PDT_CHAR, 0, "captureMode",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.ExecutionMode == attr)
      {
        if (!connAttrsFromXmlConfig.pszExecutionMode.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00004000;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszExecutionMode);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 140, DB2Trace.PD_DB2_PDT_CHAR, 0, "executionMode",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.PureQueryXml == attr)
      {
        if (!connAttrsFromXmlConfig.pszPureQueryXML.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00008000;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszPureQueryXML);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 150, DB2Trace.PD_DB2_PDT_CHAR, 0, "pureQueryXML",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.TraceFile == attr)
      {
        if (!connAttrsFromXmlConfig.pszTraceFile.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00020000;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszTraceFile);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 160, DB2Trace.PD_DB2_PDT_CHAR, 0, "traceFile",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.FetchBufferSize == attr)
      {
        if (!connAttrsFromXmlConfig.pszFetchBufferSize.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00080000;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszFetchBufferSize);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 170, DB2Trace.PD_DB2_PDT_CHAR, 0, "FetchBufferSize",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.DBName == attr)
      {
        if (!connAttrsFromXmlConfig.pszDBName.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00100000;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszDBName);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 180, DB2Trace.PD_DB2_PDT_CHAR, 0, "DBName",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.CurrentSQLID == attr)
      {
        if (!connAttrsFromXmlConfig.pszCurrentSQLID.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00200000;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCurrentSQLID);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 190, DB2Trace.PD_DB2_PDT_CHAR, 0, "CurrentSQLID",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.SSLClientLabel == attr)
      {
        if (!connAttrsFromXmlConfig.pszSSLClientLabel.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00002000;
          // The bit 0x00002000 belongs to Bitmask2 even though the native structure places
          // pszSSLClientLabel among the Bitmask1-era fields.
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSSLClientLabel);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 200, DB2Trace.PD_DB2_PDT_CHAR, 0, DB2ConnectionString.LowerCaseKEYWORDS.SSLClientLabel,
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.SSLClientKeystoreDBPassword == attr)
      {
        if (!connAttrsFromXmlConfig.pszSSLClientKeystoreDBPassword.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00010000;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSSLClientKeystoreDBPassword);
          if (traceOn)
          {
            // As with the other passwords, the keystore password value is kept out of the trace.
            DB2Trace.PDData1(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 210, DB2Trace.PD_DB2_PDT_CHAR, 0, "PROBE ONLY");
          }
        }
      }
      else if (Bitmask2.AllowDynamicSQL == attr)
      {
        if (!connAttrsFromXmlConfig.pszAllowDynamicSQL.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00400000;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszAllowDynamicSQL);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 220, DB2Trace.PD_DB2_PDT_CHAR, 0, "allowDynamicSQL",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.CapturedOnly == attr)
      {
        if (!connAttrsFromXmlConfig.pszCapturedOnly.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x00800000;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCapturedOnly);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 230, DB2Trace.PD_DB2_PDT_CHAR, 0, "capturedOnly",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.EnableDynamicSQLReplacement == attr)
      {
        if (!connAttrsFromXmlConfig.pszEnableDynamicSQLReplacement.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x01000000;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszEnableDynamicSQLReplacement);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 240, DB2Trace.PD_DB2_PDT_CHAR, 0, "enableDynamicSQLReplacement",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.MaxNonParmSQL == attr)
      {
        if (!connAttrsFromXmlConfig.pszMaxNonParmSQL.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x02000000;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszMaxNonParmSQL);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 250, DB2Trace.PD_DB2_PDT_CHAR, 0, "maxNonParmSQL",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.SqlLiteralSubstitution == attr)
      {
        if (!connAttrsFromXmlConfig.pszSqlLiteralSubstitution.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x04000000;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSqlLiteralSubstitution);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 260, DB2Trace.PD_DB2_PDT_CHAR, 0, "sqlLiteralSubstitution",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.TraceLevel == attr)
      {
        if (!connAttrsFromXmlConfig.pszTraceLevel.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x08000000;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszTraceLevel);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 270, DB2Trace.PD_DB2_PDT_CHAR, 0, "traceLevel",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.PropertiesGroupId == attr)
      {
        if (!connAttrsFromXmlConfig.pszPropertiesGroupId.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x10000000;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszPropertiesGroupId);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 280, DB2Trace.PD_DB2_PDT_CHAR, 0, "propertiesGroupId",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.PureQueryXmlRepository == attr)
      {
        if (!connAttrsFromXmlConfig.pszPureQueryXmlRepository.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x20000000;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszPureQueryXmlRepository);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 290, DB2Trace.PD_DB2_PDT_CHAR, 0, "pureQueryXmlRepository",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }
      else if (Bitmask2.RepositoryRequired == attr)
      {
        if (!connAttrsFromXmlConfig.pszRepositoryRequired.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask2 |= 0x40000000;
          res2 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszRepositoryRequired);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 300, DB2Trace.PD_DB2_PDT_CHAR, 0, "repositoryRequired",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res2);
          }
        }
      }

      if (traceOn)
      {
        DB2Trace.PDExit(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2, 0, popInstrumentationId);
      }
      return res2;

    } // GetXmlConfigConnAttrib2


    /// <summary>
    /// Bitmask3 counterpart of the two getters above. Every configured value comes back as its raw
    /// string and sets the matching bit in xmlConfigBitmask3; an unconfigured attribute yields
    /// null.
    /// </summary>
    [System.Security.SecuritySafeCritical]  // auto-generated
    internal object GetXmlConfigConnAttrib3(Bitmask3 attr)
    {

      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong popInstrumentationId = 0;
      if (traceOn)
      {
        DB2Trace.PDEntry(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_3);
      }

      // Same disposed guard as the other getters; after Dispose, reading the structure's pointers
      // would touch freed native memory.
      if (disposed)
      {
        if (traceOn)
        {
          DB2Trace.PDData1(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_3, 1, DB2Trace.PD_DB2_PDT_CHAR, 0, "PROBE ONLY");
        }
        throw new ApplicationException(Res.GetString("Provider_Error"));
      }
      object res3 = null;



      if (Bitmask3.CacheDataExceptionAsNull == attr)
      {
        if (!connAttrsFromXmlConfig.pszCacheDataExceptionAsNull.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask3 |= 0x00000001;
          res3 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCacheDataExceptionAsNull);
          if (traceOn)
          {
            DB2Trace.PDData2(446826265u, 666, DB2Trace.PD_DB2_PDT_CHAR, 0, "CacheDataExceptionAsNull",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res3);
          }
        }
      }
      else if (Bitmask3.ClientCorrelationToken == attr)
      {
        if (!connAttrsFromXmlConfig.pszClientCorrelationToken.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask3 |= 0x00000002;
          res3 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszClientCorrelationToken);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_3, 10, DB2Trace.PD_DB2_PDT_CHAR, 0, "ClientCorrelationToken",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res3);
          }
        }
      }
      else if (Bitmask3.CurrentFunctionPath == attr)
      {
        if (!connAttrsFromXmlConfig.pszCurrentFunctionPath.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask3 |= 0x00000004;
          res3 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCurrentFunctionPath);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_3, 20, DB2Trace.PD_DB2_PDT_CHAR, 0, "CurrentFunctionPath",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res3);
          }
        }
      }
      else if (Bitmask3.ExtendedTableInfo == attr)
      {
        if (!connAttrsFromXmlConfig.pszExtendedTableInfo.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask3 |= 0x00000008;
          res3 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszExtendedTableInfo);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_3, 30, DB2Trace.PD_DB2_PDT_CHAR, 0, "ExtendedTableInfo",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res3);
          }
        }
      }
      else if (Bitmask3.SSLServerCertificate == attr)
      {
        if (!connAttrsFromXmlConfig.pszSSLServerCertificate.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask3 |= 0x00000010;
          res3 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSSLServerCertificate);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_3, 40, DB2Trace.PD_DB2_PDT_CHAR, 0, "SSLServerCertificate",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res3);
          }
        }
      }
      else if (Bitmask3.Db2dumpSQLCodes == attr)
      {
        if (!connAttrsFromXmlConfig.pszDb2dumpSQLCodes.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask3 |= 0x00000020;
          res3 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszDb2dumpSQLCodes);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_3, 50, DB2Trace.PD_DB2_PDT_CHAR, 0, "Db2dumpSQLCodes",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res3);
          }
        }
      }
      else if (Bitmask3.Db2DumpSQLCodesInterval == attr)
      {
        if (!connAttrsFromXmlConfig.pszDb2DumpSQLCodesInterval.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask3 |= 0x00000040;
          res3 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszDb2DumpSQLCodesInterval);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_3, 60, DB2Trace.PD_DB2_PDT_CHAR, 0, "Db2DumpSQLCodesInterval",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res3);
          }
        }
      }
      else if (Bitmask3.LibraryList == attr)
      {
        if (!connAttrsFromXmlConfig.pszLibraryList.Equals(IntPtr.Zero))
        {
          // The text comes back untrimmed; ProcessFromXmlConfig trims it and may add parentheses
          // before using it.
          xmlConfigBitmask3 |= 0x00000080;
          res3 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszLibraryList);
          if (traceOn)
          {
            DB2Trace.PDData2(446826265u, 70, DB2Trace.PD_DB2_PDT_CHAR, 0, "LibraryList",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res3);
          }
        }
      }
      else if (Bitmask3.StopServiceabilityTracing == attr)
      {
        if (!connAttrsFromXmlConfig.pszStopServiceabilityTracing.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask3 |= 0x00000100;
          res3 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszStopServiceabilityTracing);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_3, 80, DB2Trace.PD_DB2_PDT_CHAR, 0, "StopServiceabilityTracing",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res3);
          }
        }
      }
      else if (Bitmask3.CfgRefreshInterval == attr)
      {
        if (!connAttrsFromXmlConfig.pszCfgRefreshInterval.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask3 |= 0x00000200;
          res3 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCfgRefreshInterval);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_3, 90, DB2Trace.PD_DB2_PDT_CHAR, 0, "CfgRefreshInterval",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res3);
          }
        }
      }
      else if (Bitmask3.TLSVersion == attr)
      {
        if (!connAttrsFromXmlConfig.pszTLSVersion.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask3 |= 0x00000400;
          res3 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszTLSVersion);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_3, 100, DB2Trace.PD_DB2_PDT_CHAR, 0, "TLSVersion",
                             DB2Trace.PD_DB2_PDT_CHAR, 0, res3);
          }
        }
      }
      else if (Bitmask3.ErrorCollection == attr)
      {
        if (!connAttrsFromXmlConfig.pszErrorCollection.Equals(IntPtr.Zero))
        {
          xmlConfigBitmask3 |= 0x00000800;
          res3 = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszErrorCollection);
          if (traceOn)
          {
            DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_3, 110, DB2Trace.PD_DB2_PDT_CHAR, 0, "ErrorCollection",
              DB2Trace.PD_DB2_PDT_CHAR, 0, res3);
          }
        }
      }

      if (traceOn)
      {
        DB2Trace.PDExit(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_3, 0, popInstrumentationId);
      }
      return res3;

    } // GetXmlConfigConnAttrib3

    /// <summary>
    /// Records that the user's connection string supplied this keyword, so ProcessFromXmlConfig
    /// leaves the configured value alone. Bits accumulate with OR and are never cleared, so marking
    /// the same keyword twice has no further effect.
    /// </summary>
    internal void SetConnStrBitmask1(Bitmask1 attrib)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong popInstrumentationId = 0;
      if (traceOn)
      {
        DB2Trace.PDEntry( DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_SETCONNSTRMASK1 );
      }

      // attrib may be a combination of flags; every bit in it is marked at once.
      connStrBitmask1 |= (uint)attrib;
      if (traceOn)
      {
        // The cast to int does not lose bits, because the highest Bitmask1 value, 0x40000000, fits
        // in a positive Int32.
        DB2Trace.PDData1( DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_SETCONNSTRMASK1, 10, DB2Trace.PD_DB2_PDT_INT32, 0, (int)attrib );
      }

      if (traceOn)
      {
        DB2Trace.PDExit( DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_SETCONNSTRMASK1, 0, popInstrumentationId );
      }
    } //SetConnStrBitmask1

    internal void SetConnStrBitmask2(Bitmask2 attrib)
    {
      // Same OR update as SetConnStrBitmask1, without tracing.
      connStrBitmask2 |= (uint)attrib;
    } //SetConnStrBitmask2

    internal void SetConnStrBitmask3(Bitmask3 attrib)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong popInstrumentationId = 0;
      if (traceOn)
      {
        DB2Trace.PDEntry(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_SETCONNSTRMASK3);
      }

      // Marks the keyword in connStrBitmask3 so IsConnStrSet3 reports it and ProcessFromXmlConfig
      // skips its configured value.
      connStrBitmask3 |= (uint)attrib;
      if (traceOn)
      {
        DB2Trace.PDData1(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_SETCONNSTRMASK3, 10, DB2Trace.PD_DB2_PDT_INT32, 0, (int)attrib);
      }

      if (traceOn)
      {
        DB2Trace.PDExit(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_SETCONNSTRMASK3, 0, popInstrumentationId);
      }
    } //SetConnStrBitmask3

    // internal bool IsConnStrSet (Bitmask1 attrib)
    // called to determine if user provided a given keyword/ value pair in the connection string
    // used to determine if we need to retrieve the attribute set by db2 developer in db2dsdriver.cfg
    internal bool IsConnStrSet(Bitmask1 attrib)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong popInstrumentationId = 0;
      if (traceOn)
      {
        DB2Trace.PDEntry( DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_ISCONNSTRSET );
      }
      bool bRet;

      // Tests only the bits in attrib, so a combined argument returns true if any one of its flags
      // was set. For example, with connStrBitmask1 = 0x5 (Authentication and Timeout), Timeout
      // (0x4) gives 0x4 and true, while ConnLifetime (0x2) gives 0 and false.
      if ((connStrBitmask1 & (uint)attrib) == 0)
      {
        bRet = false;
      }
      else
      {
        bRet = true;
      }

      if (traceOn)
      {
        DB2Trace.PDExit1( DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_ISCONNSTRSET, 0, popInstrumentationId, DB2Trace.PD_DB2_PDT_BOOL, 0, bRet );
      }

      return bRet;
    }

    internal bool IsConnStrSet2(Bitmask2 attrib)
    {
      bool bRet;

      // Same bit test as IsConnStrSet, against the keywords recorded through SetConnStrBitmask2.
      if ((connStrBitmask2 & (uint)attrib) == 0)
      {
        bRet = false;
      }
      else
      {
        bRet = true;
      }

      return bRet;
    }

    internal bool IsConnStrSet3(Bitmask3 attrib)
    {
      bool bRet;

      // Same bit test against connStrBitmask3; it decides every Bitmask3 keyword block at the end
      // of ProcessFromXmlConfig.
      if ((connStrBitmask3 & (uint)attrib) == 0)
      {
        bRet = false;
      }
      else
      {
        bRet = true;
      }

      return bRet;
    }

    // internal bool IsDSDriverCfgAttrSet (Bitmask1 attrib)
    // called to determine if user DB2 developer has given database configuration
    // in environment / db2dsdriver.cfg
    internal bool IsDSDriverCfgAttrSet(Bitmask1 attrib)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong popInstrumentationId = 0;
      if (traceOn)
      {
        DB2Trace.PDEntry(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_ISDSDRVCFGATTRSET);
      }
      bool bRet;

      // xmlConfigBitmask1 is filled only by GetXmlConfigConnAttrib1. This therefore returns false
      // for any attribute whose getter has not run, even if configuration does define it.
      if ((xmlConfigBitmask1 & (uint)attrib) == 0)
      {
        bRet = false;
      }
      else
      {
        bRet = true;
      }

      if (traceOn)
      {
        DB2Trace.PDExit1( DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_ISDSDRVCFGATTRSET, 0, popInstrumentationId, DB2Trace.PD_DB2_PDT_BOOL, 0, bRet );
      }

      return bRet;
    }

    internal bool IsDSDriverCfgAttrSet2(Bitmask2 attrib)
    {
      bool bRet;

      // Reads xmlConfigBitmask2 under the same rule: a bit is present only after
      // GetXmlConfigConnAttrib2 has run for that attribute and found a non-zero pointer.
      if ((xmlConfigBitmask2 & (uint)attrib) == 0)
      {
        bRet = false;
      }
      else
      {
        bRet = true;
      }

      return bRet;
    }

    /// <summary>
    /// This methods retrieves db2 developer configuration settings from db2dsdriver.cfg
    /// </summary>
    /// <param name="dbname">db2 developer used database parameter in connection string</param>
    /// connAttrs.szDbName is ignored
    [System.Security.SecuritySafeCritical]  // auto-generated
    internal void ProcessFromXmlConfig(DB2Connection connection, string dbname, string host, string port, string tmpClientEncAlg,
                                       string tmpAuthentication, string prevdb, string prevdb_ori, ref DB2ConnPool.DB2ConnSettings sSettings,
                                       ref DB2ConnPool.DB2ConnSettingsInternal sSettingsInternal, ref StringBuilder modifiedValue)
    {
      // Fills connAttrsFromXmlConfig for dbname, host and port, then applies the configured value
      // of each supported keyword the user's connection string did not set. A value can go to
      // sSettings and sSettingsInternal (both by ref), to fields and properties of connection, to
      // keyword=value pairs appended to modifiedValue, and to connection.dsdriverConnString when
      // DB2ConnPool.IsCscInitialized. Invalid configured values throw, mostly as
      // ODC.InvalidArgument(), and leave earlier keywords already applied. Keywords are handled in
      // the order written, so later blocks see everything earlier blocks appended.
      Object val = null;
      string tmpVal = null;
      // Consulted only on the CLI driver path, when neither the caller nor the configuration
      // supplies a host.
      bool bIsHostDB2LDAPEnabled = false;

      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong popInstrumentationId = 0;
      if (traceOn)
      {
        DB2Trace.PDEntry(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG);
      }

      //if we are disposed, Connat attributes do not points to db2dsdriver.cfg settings anymore
      if (disposed)
      {
        if (traceOn)
        {
          DB2Trace.PDData1(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, 1, DB2Trace.PD_DB2_PDT_CHAR, 0, "PROBE ONLY");
        }
        throw new ApplicationException(Res.GetString("Provider_Error"));
      }

      // If the connection pool recorded an initialization failure, the configuration is not read
      // at all; the method returns with every setting and modifiedValue unchanged.
      if (DB2ConnPool._mInitException != null)
      {
        if (traceOn)
        {
          DB2Trace.PDExit(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, 0, popInstrumentationId);
        }
        return;
      }

      // Starts as ERROR. If the native call throws and HandleUnknownErrors returns instead of
      // throwing, control reaches the error branch rather than reading an unfilled structure.
      DB232.RETCODE rc1 = DB232.RETCODE.ERROR;
      try
      {
        // Pass env handle of current process and user provided value of database in connection string 
        // from remaining connection keyword/values.
        // connAttrs.szDbName is ignored
        rc1 = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnAttribsADONET(DB2ConnPool._hEnv,
                                                                                               dbname,
                                                                                               host,
                                                                                               port,
                                                                                               ref connAttrsFromXmlConfig);
      } // try
      catch (Exception e)
      {
        if (traceOn)
        {
          DB2Trace.PDData1(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, 5, DB2Trace.PD_DB2_PDT_CHAR, 0, "PROBE ONLY");
        }
        // Marks the connection as failed, and separately as thread-aborted for a
        // ThreadAbortException, before DB2ConnPool.HandleUnknownErrors reports the exception.
        connection._bError = true;
        if (e is System.Threading.ThreadAbortException)
        {
          connection._bThreadAborted = true;
        }
        DB2ConnPool.HandleUnknownErrors("SQLGetConnAttribsADONET (Client Info)", e, true);
      } // catch (Exception e)

      // TOLERATED_ERROR is handled like success, so whatever the native call did fill into the
      // structure is applied.
      if ((rc1 == DB232.RETCODE.SUCCESS) ||
          (rc1 == DB232.RETCODE.SUCCESS_WITH_INFO) ||
          (rc1 == DB232.RETCODE.TOLERATED_ERROR))
      {
        if (rc1 == DB232.RETCODE.SUCCESS_WITH_INFO)
        {
          // Collects the warning diagnostics from the environment handle without throwing, so
          // processing of the returned attributes continues.
          connection.HandleErrorNoThrow(DB2ConnPool._hEnv, 
                                        DB232.SQL_HANDLE.ENV, 
                                        rc1);
        }

        if (DB2ConnPool.IsCscInitialized)
        {
          // Starts a fresh record of configuration-supplied keywords for this connection. Each
          // block below appends a "; Key=value" piece under the same IsCscInitialized test.
          connection.dsdriverConnString = new StringBuilder("");
        }
        // Applies when the caller gave no host and configuration resolved the database name to
        // one. The name is then rewritten into an explicit database, dsn and host form. For
        // example, with dbname "mydb", a configured database "sample", host "srv1" and port
        // "50000" on a non-runtime-client driver, "database=mydb" becomes "database=SAMPLE" and
        // ";dsn=mydb;hostname=srv1;port=50000;protocol=tcpip;" is appended.
        if (host == null && !connAttrsFromXmlConfig.pszHost.Equals(IntPtr.Zero))
        {
          string dbparam = null;
          // Upper-cased with the culture object DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS
          // instead of the current thread culture.
          string db = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszDbName).ToUpper(DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS);
          string h = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszHost);
          string p = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszPort);

          // The runtime client driver type has the user's name under "dsn="; other driver types
          // have it under "database=". Both are replaced with "database=" and the configured name.
          if (DB2ConnPool.DB2_DRIVER_TYPE.SQL_CLI_DRIVER_RUNTIME_CLIENT == DB2ConnPool._eProviderType)
          {
            dbparam = "dsn=" + dbname;
          }
          else
          {
            dbparam = "database=" + dbname;
          }

          string dbparam1 = "database=" + db;

          // StringBuilder.Replace is ordinal and case-sensitive and replaces every occurrence, so
          // the search text must match exactly how the name appears in modifiedValue.
          modifiedValue.Replace(dbparam, dbparam1);

          //Append dsn and uid and pwd to the connection string that is passed to cli.
          //If dsn is TCPIP, then server sets the driver properties hostname, port & protocol.
          //If dsn is IPC, then run time client sets protocol and instance
          modifiedValue.Append(";dsn=" + dbname);
          // Local IPC is chosen only when the host is LOCALHOST, compared ignoring case, and the
          // port text is exactly "0". LOCALHOST with port 50000, or port 0 on any other host,
          // still produces the TCP/IP keywords.
          if (!h.Equals("LOCALHOST", StringComparison.CurrentCultureIgnoreCase) || !p.Equals("0"))
          {
            modifiedValue.Append(";hostname=" + h);
            modifiedValue.Append(";port=" + p);
            modifiedValue.Append(";protocol=tcpip;");
          }
          else
          {
            modifiedValue.Append(";protocol=ipc");
            modifiedValue.Append(";instance=" + Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszIPCInstance) + ";");
          }
                    
          // When connection.cscValidateEIInfo exists and its bValidateEIForTestconn flag is set,
          // the resolved name, upper-cased like db, plus server and port are copied into it.
          if ((connection.cscValidateEIInfo != null) && connection.cscValidateEIInfo.bValidateEIForTestconn)
          {
            connection.cscValidateEIInfo.dbName = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszDbName).ToUpper(DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS);
            connection.cscValidateEIInfo.server = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszHost);
            connection.cscValidateEIInfo.port = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszPort);
          }
          // The same resolved values, with the user's name as dsnName, are also stored in the
          // pre-connect data of the wrapped connection when that exists.
          if ((connection._dbcWrapper != null) && (connection._dbcWrapper.cscConn != null))
          {
            connection._dbcWrapper.cscConn.cscPreConnData.dsnName = dbname;
            connection._dbcWrapper.cscConn.cscPreConnData.dbName = db;
            connection._dbcWrapper.cscConn.cscPreConnData.host = h;
            connection._dbcWrapper.cscConn.cscPreConnData.port = p;
          }
        }

        // CLI driver only: when no host comes from either the caller or configuration and the
        // environment variable DB2_ENABLE_LDAP reads true, every "database=" in modifiedValue
        // becomes "dsn=".
        if ((DB2ConnPool.DB2_DRIVER_TYPE.SQL_CLI_DRIVER_CLI_DRIVER == DB2ConnPool._eProviderType) 
            && host == null 
            && connAttrsFromXmlConfig.pszHost.Equals(IntPtr.Zero))
        {
            bIsHostDB2LDAPEnabled = DB2ConnPool.GetEnvVarBool("DB2_ENABLE_LDAP", false);

            if (bIsHostDB2LDAPEnabled)
            {
                modifiedValue.Replace("database=", "dsn=");
            }
        }

        // Every block below follows this pattern. A keyword the user's connection string set is
        // skipped. Otherwise the getter runs, setting the xmlConfig bit only when configuration
        // supplies a value, and the block acts only if that bit is set. The bit test, not a null
        // check on val, is what decides.
        if (!IsConnStrSet(Bitmask1.Authentication))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.Authentication);

          if ((xmlConfigBitmask1 & 0x00000001) != 0)
          {
            // Without ClientEncAlg in the connection string, the configured authentication is
            // appended to modifiedValue as-is.
            if (null == tmpClientEncAlg)
            {
              modifiedValue.Append(DB2ConnectionString.LowerCaseKEYWORDS.Authentication + "=" + (string)val + ";");
              tmpAuthentication = (string)val; 
              if (DB2ConnPool.IsCscInitialized)
              {
                  connection.dsdriverConnString.Append("; Authentication=" + (string)val);
              }
            }
            else
            {
                // With ClientEncAlg set to AES in any case, the configured authentication must be
                // SERVER_ENCRYPT, compared ignoring case, or ADP.InvalidConnectionOption is
                // thrown. When it matches, or for any other ClientEncAlg, nothing is appended.
                if (tmpClientEncAlg.ToUpperInvariant().Equals("AES") &&
                    !((string)val).ToUpperInvariant().Equals("SERVER_ENCRYPT"))
                {
                    if (traceOn)
                    {
                        DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, 1, DB2Trace.PD_DB2_PDT_CHAR, 0,
                            DB2ConnectionString.LowerCaseKEYWORDS.Authentication, DB2Trace.PD_DB2_PDT_CHAR, 0, (string)val);
                    }
                    if (traceOn)
                    {
                        DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, 2, DB2Trace.PD_DB2_PDT_CHAR, 0,
                            "ClientEncAlg", DB2Trace.PD_DB2_PDT_CHAR, 0, tmpClientEncAlg);
                    }
                    throw ADP.InvalidConnectionOption("Authentication");
                }
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.ConnLifetime))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.ConnLifetime);

          if ((xmlConfigBitmask1 & 0x00000002) != 0)
          {
            //check for ConnectionLifetime Limits.
            if ((int)val < 0)
            {
              // A configured lifetime of -1 sets _iLifetime to -2, as in the connection string.
              // Any other negative value throws.
              if ((int)val == -1)
                sSettingsInternal._iLifetime = -2;
              else
                throw ODC.InvalidArgument();
            }
            else
              sSettingsInternal._iLifetime = (int)val;
            // The original configured number is recorded here, so -1 appears as -1 even though
            // _iLifetime holds -2.
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; Connection Lifetime=" + (int)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.Timeout))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.Timeout);

          if ((xmlConfigBitmask1 & 0x00000004) != 0)
          {
            // The double is appended with default double formatting. The settings field gets
            // Convert.ToInt32, which rounds to nearest with halves going to even: 2.5 gives 2, 3.5
            // gives 4, 2.6 gives 3.
            modifiedValue.Append("ConnectTimeout=" + (double)val + ";");
            sSettings._iConnectionTimeout = (Int32)Convert.ToInt32((double)val);
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; Connection Timeout=" + (double)val);
            }
          }
        }

        #region "Enum (String CSV within) keywords"
        if (!IsConnStrSet(Bitmask1.CurrentSchema))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.CurrentSchema);

          if ((xmlConfigBitmask1 & 0x00000008) != 0)
          {
            // Appended raw under the CurrentSchema keyword and also kept in _szCurrentSchema.
            modifiedValue.Append(DB2ConnectionString.LowerCaseKEYWORDS.CurrentSchema + "=" + (string)val + ";");
            sSettings._szCurrentSchema = (string)val;
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; CurrentSchema=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet (Bitmask1.Enlist))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.Enlist);

          if ((xmlConfigBitmask1 & 0x00000010) != 0)
          {
            // The getter already lower-cased the value, so "False" or "NO" set _bSkipEnlist. Any
            // other value, including "0", leaves it as it was. Enlist is never appended to
            // modifiedValue.
            if ("false" == (string)val ||
                "no" == (string)val)
            {
              sSettingsInternal._bSkipEnlist = true;
            }
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; Enlist=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.Pooling))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.Pooling);

          if ((xmlConfigBitmask1 & 0x00000020) != 0)
          {
            // "false" or "no" turns pooling off; every other value, even an unrecognized word,
            // turns it on.
            tmpVal = ((string)val).ToLowerInvariant();
            if ("false" == tmpVal ||
                "no" == tmpVal)
            {
              sSettingsInternal._iPooling = 0;
            }
            else
            {
              sSettingsInternal._iPooling = 1;
            }

            // When DB2ConnPool._bPoolingMax is set, the value only updates sSettingsInternal and
            // is not appended. Max Pool Size and Min Pool Size below follow the same rule.
            if (!DB2ConnPool._bPoolingMax)
            {
              modifiedValue.Append("POOLING=" + val + ";");
            }
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; Pooling=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.ConnReset))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.ConnReset);

          if ((xmlConfigBitmask1 & 0x00000040) != 0)
          {
            tmpVal = ((string)val).ToLowerInvariant();
            // Only "true" or "yes" sets _bReset. Other values leave the field unchanged rather
            // than clearing it, and nothing is appended to modifiedValue.
            if ("true" == tmpVal ||
                "yes" == tmpVal)
            {
              sSettingsInternal._bReset = true;
            }
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; Connection Reset=" + (string)val);

            }
          }
        }

        if (!IsConnStrSet(Bitmask1.PersistSecurityInfo))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.PersistSecurityInfo);

          if ((xmlConfigBitmask1 & 0x00000080) != 0)
          {
            tmpVal = ((string)val).ToLowerInvariant();
            // Same true/yes rule as ConnReset: a value such as "false" does not clear _bPersist,
            // it just does not set it.
            if ("true" == tmpVal ||
                "yes" == tmpVal)
            {
              sSettings._bPersist = true;
            }
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; PersistSecurityInfo=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.Interrupt))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.Interrupt);

          if ((xmlConfigBitmask1 & 0x00000100) != 0)
          {
            // Appended as-is under the Interrupt keyword, with no validation here.
            modifiedValue.Append(DB2ConnectionString.LowerCaseKEYWORDS.Interrupt + "=" + (string)val + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; Interrupt=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.IsolationLevel))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.IsolationLevel);

          if ((xmlConfigBitmask1 & 0x00000200) != 0)
          {
            tmpVal = ((string)val).ToLowerInvariant();

            // Accepts names or numeric codes: readuncommitted/1, readcommitted/2,
            // repeatableread/4, serializable/8, and nocommit/32, which is stored as
            // IsolationLevel.Chaos. "transaction" leaves _iIsoLevel alone and sets
            // _bIsoLevelFromTransaction. Anything else, for example "3" or "cursorstability",
            // throws. The level is not appended to modifiedValue.
            switch (tmpVal)
            {
              case "readuncommitted":
              case "1":
                {
                  sSettingsInternal._iIsoLevel = IsolationLevel.ReadUncommitted;
                }
                break;
              case "readcommitted":
              case "2":
                {
                  sSettingsInternal._iIsoLevel = IsolationLevel.ReadCommitted;
                }
                break;
              case "repeatableread":
              case "4":
                {
                  sSettingsInternal._iIsoLevel = IsolationLevel.RepeatableRead;
                }
                break;
              case "serializable":
              case "8":
                {
                  sSettingsInternal._iIsoLevel = IsolationLevel.Serializable;
                }
                break;
              case "nocommit":
              case "32":
                {
                  // ISOLATIONLEVEL=NOCOMMIT
                  sSettingsInternal._iIsoLevel = IsolationLevel.Chaos;
                }
                break;
              case "transaction":
                {
                  if (traceOn)
                  {
                    DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, 72, DB2Trace.PD_DB2_PDT_CHAR, 0,
                                     DB2ConnectionString.LowerCaseKEYWORDS.IsolationLevel, DB2Trace.PD_DB2_PDT_CHAR, 0, "transaction");
                  }
                  sSettingsInternal._bIsoLevelFromTransaction = true;
                }
                break;
              default:
                {
                  if (traceOn)
                  {
                    DB2Trace.PDData2(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, 71, DB2Trace.PD_DB2_PDT_CHAR, 0, 
                                     DB2ConnectionString.LowerCaseKEYWORDS.IsolationLevel, DB2Trace.PD_DB2_PDT_CHAR, 0, (string)val);
                  }
                  throw ODC.InvalidArgument();
                }
            }

            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; IsolationLevel=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.MaxPoolSize))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.MaxPoolSize);

          if ((xmlConfigBitmask1 & 0x00000400) != 0)
          {
            if (!DB2ConnPool._bPoolingMax)
            {
              modifiedValue.Append(DB2ConnectionString.LowerCaseKEYWORDS.MaxPoolSize + "=" + (Int32)val + ";");
            }

            // Stored in the settings whether or not it was appended above.
            sSettingsInternal._iMaxPoolSize = (Int32)val;
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; Max Pool Size=" + (Int32)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.MinPoolSize))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.MinPoolSize);

          if ((xmlConfigBitmask1 & 0x00000800) != 0)
          {
            if (!DB2ConnPool._bPoolingMax)
            {
              modifiedValue.Append(DB2ConnectionString.LowerCaseKEYWORDS.MinPoolSize + "=" + (Int32)val + ";");
            }

            sSettingsInternal._iMinPoolSize = (Int32)val;
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; Min Pool Size=" + (Int32)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.Security))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.Security);

          if ((xmlConfigBitmask1 & 0x00001000) != 0)
          {
            modifiedValue.Append(DB2ConnectionString.LowerCaseKEYWORDS.Security + "=" + (string)val + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; Security=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.ServerType))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.ServerType);

          if ((xmlConfigBitmask1 & 0x00002000) != 0)
          {
            // Appended and stored as sSettings.servertype. Then any "dsn=" or "database=" text
            // carrying prevdb is changed back to prevdb_ori.
            modifiedValue.Append("servertype=" + (string)val + ";");
            sSettings.servertype = (string)val;

            //modify back "database=" to the original
            string dbparam = "dsn=" + prevdb;
            string dbparam_ori = "dsn=" + prevdb_ori;
            // For example, with prevdb "SAMPLE" and prevdb_ori "sample", "dsn=SAMPLE" becomes
            // "dsn=sample"; the next two lines do the same for "database=SAMPLE".
            modifiedValue.Replace(dbparam, dbparam_ori);

            dbparam = "database=" + prevdb;
            dbparam_ori = "database=" + prevdb_ori;
            modifiedValue.Replace(dbparam, dbparam_ori);
          }
        }

        if (!IsConnStrSet(Bitmask1.TrustedContextSystemPassword))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.TrustedContextSystemPassword);

          if ((xmlConfigBitmask1 & 0x00004000) != 0)
          {
            // Either trusted-context value marks the connection as trusted. The password goes
            // through appendQuoteCharacters, while the user ID below is stored unchanged. Neither
            // is appended to modifiedValue.
            sSettings._bTrusted = true;
            sSettings._szTrustedPwd = appendQuoteCharacters((string)val);
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; TrustedContextSystemPassword=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.TrustedContextSystemUserID))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.TrustedContextSystemUserID);

          if ((xmlConfigBitmask1 & 0x00008000) != 0)
          {
            sSettings._bTrusted = true;
            sSettings._szTrustedUid = (string)val;
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; TrustedContextSystemUserID=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.UID))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.UID);

          if ((xmlConfigBitmask1 & 0x00010000) != 0)
          {
            // A configured UID is used only if sSettings has no user ID yet. It then sets
            // _bconStrHasUID as though the connection string had supplied it.
            if (null == sSettings.userid)
            {
              sSettings._bconStrHasUID = true;
              sSettings.userid = (string)val;
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; UserID=" + (string)val);
              }
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.ConcurrentAccessResolution))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.ConcurrentAccessResolution);

          if ((xmlConfigBitmask1 & 0x00020000) != 0)
          {
            // Quotes are trimmed before matching, and val itself is replaced, so
            // dsdriverConnString records the trimmed text. For example, "SkipLockedData" lowers to
            // "skiplockeddata" and appends the keyword followed by "= 3; ". Any value other than
            // the three names throws.
            val = DB2ConnPool.TrimQuotes((string)val);
            tmpVal = ((string)val).ToLowerInvariant();
            string kwCCR = DB2ConnectionString.LowerCaseKEYWORDS.ConcurrentAccessResolution;

            if ("currentlycommitted" == tmpVal)
            {
              modifiedValue.Append(kwCCR + "= 1; ");
            }
            else if ("waitforoutcome" == tmpVal)
            {
              modifiedValue.Append(kwCCR + "= 2; ");
            }
            else if ("skiplockeddata" == tmpVal)
            {
              modifiedValue.Append(kwCCR + "= 3; ");
            }
            else
            {
              if (traceOn)
              {
                DB2Trace.PDData1(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, 73, DB2Trace.PD_DB2_PDT_CHAR, 0, "PROBE ONLY");
              }
              throw ODC.InvalidArgument();
            }
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; ConcurrentAccessResolution=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.SSLClientKeystoredb))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.SSLClientKeystoredb);

          if ((xmlConfigBitmask1 & 0x00040000) != 0)
          {
            // Appended under the names SSL_Client_KeystoreDB and, below, SSL_Client_Keystash
            // rather than the keyword spellings used in dsdriverConnString.
            modifiedValue.Append("SSL_Client_KeystoreDB=" + val + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; SSLClientKeystoredb=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.SSLClientKeystash))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.SSLClientKeystash);

          if ((xmlConfigBitmask1 & 0x00080000) != 0)
          {
            modifiedValue.Append("SSL_Client_Keystash=" + val + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; SSLClientKeystash=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.StatementConcentrator))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.StatementConcentrator);

          if ((xmlConfigBitmask1 & 0x00200000) != 0)
          {
            // Lower-cased and quote-trimmed. Only "literals" and "off" are accepted and stored,
            // other values throw, and nothing is appended to modifiedValue.
            tmpVal = DB2ConnPool.TrimQuotes(((string)val).ToLowerInvariant());
            if (!("literals" == tmpVal) &&
                !("off" == tmpVal))
            {
              throw ODC.InvalidArgument();
            }
            sSettingsInternal._szStatementConcentrator = tmpVal;
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; StatementConcentrator=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.DisableCursorHold))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.DisableCursorHold);

          if ((xmlConfigBitmask1 & 0x00400000) != 0)
          {
            // Accepts false/no/0 and true/yes/1 after lower-casing and quote trimming; anything
            // else throws.
            tmpVal = DB2ConnPool.TrimQuotes(((string)val).ToLowerInvariant());
            if ("false" == tmpVal ||
                "no" == tmpVal ||
                "0" == tmpVal)
            {
              sSettingsInternal._bDisableCursorHold = false;
            }
            else if ("true" == tmpVal ||
                     "yes" == tmpVal ||
                     "1" == tmpVal)
            {
              sSettingsInternal._bDisableCursorHold = true;
            }
            else
            {
              throw ODC.InvalidArgument();
            }
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; DisableCursorHold=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.RetrieveXmlInBinaryFormat))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.RetrieveXmlInBinaryFormat);

          if ((xmlConfigBitmask1 & 0x00800000) != 0)
          {
            // Unlike DisableCursorHold and SkipSynonymProcessing, the numeric forms "0" and "1"
            // are rejected here and throw.
            tmpVal = DB2ConnPool.TrimQuotes(((string)val).ToLowerInvariant());
            if ("false" == tmpVal ||
                "no" == tmpVal )
            {
              sSettings._bRetrieveXmlInBinaryFormat = false;
            }
            else if ("true" == tmpVal ||
                     "yes" == tmpVal )
            {
              sSettings._bRetrieveXmlInBinaryFormat = true;
            }
            else
            {
              throw ODC.InvalidArgument();
            }
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; RetrieveXmlInBinaryFormat=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.SkipSynonymProcessing))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.SkipSynonymProcessing);

          if ((xmlConfigBitmask1 & 0x01000000) != 0)
          {
            tmpVal = DB2ConnPool.TrimQuotes(((string)val).ToLowerInvariant());
            if ("false" == tmpVal ||
                "no" == tmpVal ||
                "0" == tmpVal)
            {
              sSettings._bSkipSynonymProcessing = false;
            }
            else if ("true" == tmpVal ||
                     "yes" == tmpVal ||
                     "1" == tmpVal)
            {
              sSettings._bSkipSynonymProcessing = true;
            }
            else
            {
              throw ODC.InvalidArgument();
            }
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; SkipSynonymProcessing=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.QueryTimeout))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.QueryTimeout);

          if ((xmlConfigBitmask1 & 0x02000000) != 0)
          {
            // Already an Int32 of zero or more from the getter. It is stored in the settings but
            // not appended to modifiedValue.
            sSettings._iQueryTimeout = (Int32)val;
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; QueryTimeout=" + (Int32)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.DB2Explain))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.DB2Explain);

          if ((xmlConfigBitmask1 & 0x04000000) != 0)
          {
            tmpVal = DB2ConnPool.TrimQuotes(((string)val).ToLowerInvariant());
            // Maps off, snapshot, table and snapshotandtable to 0 to 3 in _kwDB2Explain; other
            // text throws. Nothing is appended to modifiedValue.
            if ("off" == tmpVal)
            {
              sSettings._kwDB2Explain = 0;
            }
            else if ("snapshot" == tmpVal)
            {
              sSettings._kwDB2Explain = 1;
            }
            else if ("table" == tmpVal)
            {
              sSettings._kwDB2Explain = 2;
            }
            else if ("snapshotandtable" == tmpVal)
            {
              sSettings._kwDB2Explain = 3;
            }
            else
            {
              throw ODC.InvalidArgument();
            }
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; DB2Explain=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.ClientAccountingString))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.ClientAccountingString);

          if ((xmlConfigBitmask1 & 0x08000000) != 0)
          {
            // The four client information values go to the connection's Internal properties
            // instead of the connection string.
            connection.InternalClientAccountingInformation = (string)val;
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; ClientAccountingString=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.ClientApplicationName))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.ClientApplicationName);

          if ((xmlConfigBitmask1 & 0x10000000) != 0)
          {
            connection.InternalClientApplicationInformation = (string)val;
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; ClientApplicationName=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.ClientUserID))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.ClientUserID);

          if ((xmlConfigBitmask1 & 0x20000000) != 0)
          {
            connection.InternalClientUser = (string)val;
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; ClientUserID=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet(Bitmask1.ClientWorkstationName))
        {
          val = GetXmlConfigConnAttrib1(Bitmask1.ClientWorkstationName);

          if ((xmlConfigBitmask1 & 0x40000000) != 0)
          {
            tmpVal = ((string)val).ToLowerInvariant();
            // Compared including the single quotes, so only the exact text 'nodefault' in quotes,
            // in any case, is passed through as ClientWrkStnName=val. Any other value, including
            // unquoted nodefault, becomes the connection's workstation name.
            if (tmpVal == "'nodefault'")
            {
              modifiedValue.Append("ClientWrkStnName=" + val + ";");
            }
            else
            {
              connection.InternalClientWorkStation = (string)val;
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; ClientWorkstationName=" + (string)val);
              }
            }
          }
        }
        #endregion

        #region string keywords
        if (!IsConnStrSet2(Bitmask2.ProgramId))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.ProgramId);

          if ((xmlConfigBitmask2 & 0x00000001) != 0)
          {
            // ProgramId and ProgramName go to the connection's Internal properties and are not
            // appended to modifiedValue.
            connection.InternalClientProgramID = (string)val;
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; ProgramId=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.ProgramName))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.ProgramName);

          if ((xmlConfigBitmask2 & 0x00000002) != 0)
          {
            connection.InternalClientProgramName = (string)val;
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; ProgramName=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.SessionTimeZone))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.SessionTimeZone);

          if ((xmlConfigBitmask2 & 0x00000004) != 0)
          {
            tmpVal = DB2ConnPool.TrimQuotes(((string)val).ToLowerInvariant());
            // Validated with DB2TimeStampOffset.IsValidOffset on the configured text itself,
            // stored unchanged in _kwSessionTimeZone, and not appended. An invalid offset throws.
            if (IBM.Data.DB2Types.DB2TimeStampOffset.IsValidOffset((string)val))
            {
              sSettings._kwSessionTimeZone = (string)val;
            }
            else
            {
              throw ODC.InvalidArgument();
            }
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; SessionTimeZone=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.InternalProperty9))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.InternalProperty9);

          if ((xmlConfigBitmask2 & 0x00040000) != 0)
          {
            sSettings._szInternalProperty9 = (string)val;
          }
        }

        if (!IsConnStrSet2(Bitmask2.CurrentSQLID))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.CurrentSQLID);

          if ((xmlConfigBitmask2 & 0x00200000) != 0)
          {
            // Stored and also appended under the same CurrentSQLID name.
            sSettings._kwCurrentSQLID = (string)val;
            modifiedValue.Append("CurrentSQLID=" + val + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; CurrentSQLID=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.FitHighPrecisionType))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.FitHighPrecisionType);

          if ((xmlConfigBitmask2 & 0x00000008) != 0)
          {
            tmpVal = DB2ConnPool.TrimQuotes(((string)val).ToLowerInvariant());
            // Lower-cased and quote-trimmed, then converted by
            // nmpUtils.FitHighPrecisionType_SetStringKeyValue into the settings field; not
            // appended.
            sSettings._kwFitHighPrecisionType = nmpUtils.FitHighPrecisionType_SetStringKeyValue(tmpVal);
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; FitHighPrecisionType=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.TargetPrincipal))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.TargetPrincipal);

          if ((xmlConfigBitmask2 & 0x00000010) != 0)
          {
            // Stored in _szTargetPrincipal and appended unchanged.
            sSettings._szTargetPrincipal = (string)val;
            modifiedValue.Append("TargetPrincipal=" + val + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; TargetPrincipal=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.BlockForNRows))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.BlockForNRows);

          if ((xmlConfigBitmask2 & 0x00000040) != 0)
          {
            // The getter returns text, so Int32.Parse here throws FormatException or
            // OverflowException for a non-numeric or out-of-range value. The original text is what
            // gets appended.
            sSettingsInternal._iBlockForNRows = Int32.Parse(val.ToString());
            modifiedValue.Append("BlockForNRows=" + val.ToString() + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("BlockForNRows=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.SchemaList))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.SchemaList);

          if ((xmlConfigBitmask2 & 0x00000020) != 0)
          {
            // Trimmed and wrapped in double quotes unless it already starts with one. For example,
            // SCH1,SCH2 becomes "SCH1,SCH2", and the quoted form is both stored and appended.
            tmpVal = ((string)val).Trim();
            if (!tmpVal.StartsWith("\""))
            {
              tmpVal = "\"" + tmpVal + "\"";
            }
            sSettings._kwSchemaList = tmpVal;
            modifiedValue.Append("SchemaList=" + tmpVal + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; SchemaList=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.Password))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.Password);

          if ((xmlConfigBitmask2 & 0x00000080) != 0)
          {
            // Wrapped by appendQuoteCharacters and kept only in sSettings._szPwd; the password is
            // not appended to modifiedValue.
            sSettings._szPwd = appendQuoteCharacters((string)val);
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; Password=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.CommitOnEOF))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.CommitOnEOF);

          if ((xmlConfigBitmask2 & 0x00000100) != 0)
          {
            tmpVal = DB2ConnPool.TrimQuotes(((string)val).ToLowerInvariant());
            // _bCommtOnEOFSet is set before the value is checked. true/on/yes/1 and false/off/no/0
            // are accepted and appended as 1 or 0; for example, "ON" appends "CommitOnEOF=1;". Any
            // other value throws.
            sSettingsInternal._bCommtOnEOFSet = true;
            switch (tmpVal)
            {
              case "true":
              case "on":
              case "yes":
              case "1":
                {
                  sSettingsInternal._bCommitOnEOF = true;
                }
                break;
              case "false":
              case "off":
              case "no":
              case "0":
                {
                  sSettingsInternal._bCommitOnEOF = false;
                }
                break;
              default:
                {
                  if (traceOn)
                  {
                    DB2Trace.PDData1(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, 123, DB2Trace.PD_DB2_PDT_CHAR, 0, "PROBE ONLY");
                  }
                  throw ODC.InvalidArgument();
                }
            }
            modifiedValue.Append("CommitOnEOF=" + Convert.ToInt32(sSettingsInternal._bCommitOnEOF) + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("CommitOnEOF=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.ConnectNodeNumber))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.ConnectNodeNumber);

          if ((xmlConfigBitmask2 & 0x00000200) != 0)
          {
            // Parsed with Int32.Parse, which throws on non-numeric text, and appended under the
            // shorter name ConnectNode.
            sSettings._iConnectNodeNumber = Int32.Parse(val.ToString());
            modifiedValue.Append("ConnectNode=" + val.ToString() + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; ConnectNodeNumber=" + (string)val + ";");
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.CurrentPackageSet))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.CurrentPackageSet);

          if ((xmlConfigBitmask2 & 0x00000400) != 0)
          {
            // Stored in _szCurrentPackageSet and appended unchanged.
            sSettings._szCurrentPackageSet = (string)val;
            modifiedValue.Append("CurrentPackageSet=" + val + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; CurrentPackageSet=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.RetryParameterBindingOnError))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.RetryParameterBindingOnError);

          if ((xmlConfigBitmask2 & 0x00000800) != 0)
          {
            // The false forms append 0 and the true forms append 1. Any other value enables the
            // retry and is passed through in its original form; for example, "3" appends
            // "RetryParameterBindingOnError=3;".
            tmpVal = DB2ConnPool.TrimQuotes(((string)val).ToLowerInvariant());
            if ("false" == tmpVal ||
                "off" == tmpVal ||
                "0" == tmpVal ||
                "no" == tmpVal)
            {
              connection._bRetryParameterBindingOnError = false;
              modifiedValue.Append("RetryParameterBindingOnError=0;");
            }
            else if ("true" == tmpVal ||
                     "on" == tmpVal ||
                     "1" == tmpVal ||
                     "yes" == tmpVal)
            {
              connection._bRetryParameterBindingOnError = true;
              modifiedValue.Append("RetryParameterBindingOnError=1;");
            }
            else  //retry value
            {
              connection._bRetryParameterBindingOnError = true;
              modifiedValue.Append("RetryParameterBindingOnError=" + val.ToString() + ";");
            }
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; RetryParameterBindingOnError=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.CaptureMode))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.CaptureMode);

          if ((xmlConfigBitmask2 & 0x00001000) != 0)
          {
            // Appended raw. The ON test uses the untrimmed value upper-cased, so "on" sets
            // _bpqCaptureOn but a quoted "'on'" does not.
            modifiedValue.Append("captureMode=" + val + ";");
            if (val.ToString().ToUpperInvariant() == "ON")
            {
              sSettingsInternal._bpqCaptureOn = true;
            }
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; captureMode=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.ExecutionMode))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.ExecutionMode);

          if ((xmlConfigBitmask2 & 0x00004000) != 0)
          {
            // Appended upper-cased; nothing else records it.
            modifiedValue.Append("executionMode=" + val.ToString().ToUpperInvariant() + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; executionMode=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.PureQueryXml))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.PureQueryXml);

          if ((xmlConfigBitmask2 & 0x00008000) != 0)
          {
            // PureQueryXml and TraceFile are appended exactly as configured.
            modifiedValue.Append("pureQueryXml=" + (string)val + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; pureQueryXML=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.TraceFile))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.TraceFile);

          if ((xmlConfigBitmask2 & 0x00020000) != 0)
          {
            modifiedValue.Append("traceFile=" + (string)val + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; traceFile=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.FetchBufferSize))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.FetchBufferSize);

          if ((xmlConfigBitmask2 & 0x00080000) != 0)
          {
            // Stored as text and appended under the name Fet_Buf_Size.
            sSettings._szFetchBufferSize = (string)val;
            modifiedValue.Append("Fet_Buf_Size=" + (string)val + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("Fet_Buf_Size=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.DBName))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.DBName);

          if ((xmlConfigBitmask2 & 0x00100000) != 0)
          {
            // Stored in _kwDBName and appended; it does not replace the database keyword rewritten
            // earlier.
            sSettings._kwDBName = val.ToString();
            modifiedValue.Append("DBName=" + val.ToString() + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; DBName=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.AllowDynamicSQL))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.AllowDynamicSQL);

          if ((xmlConfigBitmask2 & 0x00400000) != 0)
          {
            // This keyword and the ones after it, down to RepositoryRequired, are appended to
            // modifiedValue unchanged with no validation.
            modifiedValue.Append("allowDynamicSQL=" + val.ToString() + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; allowDynamicSQL=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.CapturedOnly))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.CapturedOnly);

          if ((xmlConfigBitmask2 & 0x00800000) != 0)
          {
            modifiedValue.Append("capturedOnly=" + val.ToString() + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; capturedOnly=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.EnableDynamicSQLReplacement))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.EnableDynamicSQLReplacement);

          if ((xmlConfigBitmask2 & 0x01000000) != 0)
          {
            modifiedValue.Append("enableDynamicSQLReplacement=" + val.ToString() + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; enableDynamicSQLReplacement=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.MaxNonParmSQL))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.MaxNonParmSQL);

          if ((xmlConfigBitmask2 & 0x02000000) != 0)
          {
            modifiedValue.Append("maxNonParmSQL=" + (string)val + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; maxNonParmSQL=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.SqlLiteralSubstitution))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.SqlLiteralSubstitution);

          if ((xmlConfigBitmask2 & 0x04000000) != 0)
          {
            modifiedValue.Append("sqlLiteralSubstitution=" + val.ToString() + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; sqlLiteralSubstitution=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.TraceLevel))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.TraceLevel);

          if ((xmlConfigBitmask2 & 0x08000000) != 0)
          {
            modifiedValue.Append("traceLevel=" + val.ToString() + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; traceLevel=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.PropertiesGroupId))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.PropertiesGroupId);

          if ((xmlConfigBitmask2 & 0x10000000) != 0)
          {
            modifiedValue.Append("propertiesGroupId=" + val.ToString() + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; propertiesGroupId=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.PureQueryXmlRepository))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.PureQueryXmlRepository);

          if ((xmlConfigBitmask2 & 0x20000000) != 0)
          {
            modifiedValue.Append("pureQueryXmlRepository=" + val.ToString() + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; pureQueryXmlRepository=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.RepositoryRequired))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.RepositoryRequired);

          if ((xmlConfigBitmask2 & 0x40000000) != 0)
          {
            modifiedValue.Append("repositoryRequired=" + val.ToString() + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; repositoryRequired=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.SSLClientLabel))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.SSLClientLabel);

          if ((xmlConfigBitmask2 & 0x00002000) != 0)
          {
            // SSLClientLabel and, below, SSLClientKeystoreDBPassword are appended to modifiedValue
            // as configured, unlike Password, which is only stored.
            modifiedValue.Append("SSLClientLabel=" + val.ToString() + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; SSLClientLabel=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet2(Bitmask2.SSLClientKeystoreDBPassword))
        {
          val = GetXmlConfigConnAttrib2(Bitmask2.SSLClientKeystoreDBPassword);

          if ((xmlConfigBitmask2 & 0x00010000) != 0)
          {
            modifiedValue.Append("SSLClientKeystoreDBPassword=" + val.ToString() + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; SSLClientKeystoreDBPassword=" + (string)val);
            }
          }
        }
        #endregion   

        if (!IsConnStrSet3(Bitmask3.CacheDataExceptionAsNull))
        {
            val = GetXmlConfigConnAttrib3(Bitmask3.CacheDataExceptionAsNull);

          // Only true/on/1/yes, in any case, set the flag. Any other value is ignored rather than
          // rejected, and nothing is appended.
          if ((xmlConfigBitmask3 & 0x00000001) != 0)
          {
            tmpVal = (string)val;
            if ("true".Equals(tmpVal.ToLowerInvariant()) || "on".Equals(tmpVal.ToLowerInvariant()) || "1".Equals(tmpVal.ToLowerInvariant()) ||
              "yes".Equals(tmpVal.ToLowerInvariant()))
            {
              connection._bCacheDataExceptionAsNull = true;
            }
          }
        }

        if (!IsConnStrSet3(Bitmask3.ClientCorrelationToken))
        {
          val = GetXmlConfigConnAttrib3(Bitmask3.ClientCorrelationToken);

          if ((xmlConfigBitmask3 & 0x00000002) != 0)
          {
            // Goes to the connection's InternalClientCorrelationToken property instead of the
            // connection string.
            connection.InternalClientCorrelationToken = (string)val;
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; ClientCorrelationToken=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet3(Bitmask3.CurrentFunctionPath))
        {
          val = GetXmlConfigConnAttrib3(Bitmask3.CurrentFunctionPath);

          if ((xmlConfigBitmask3 & 0x00000004) != 0)
          {
            // Stored in _szCurrentFunctionPath and appended unchanged.
            sSettings._szCurrentFunctionPath = (string)val;
            modifiedValue.Append("CurrentFunctionPath=" + val + ";");
            if (DB2ConnPool.IsCscInitialized)
            {
              connection.dsdriverConnString.Append("; CurrentFunctionPath=" + (string)val);
            }
          }
        }

        if (!IsConnStrSet3(Bitmask3.ExtendedTableInfo))
        {
          val = GetXmlConfigConnAttrib3(Bitmask3.ExtendedTableInfo);

          if ((xmlConfigBitmask3 & 0x00000008) != 0)
          {
            tmpVal = (string)val;
            tmpVal = tmpVal.ToLowerInvariant();
            // Same permissive rule as CacheDataExceptionAsNull: the true forms set the flag, and
            // anything else leaves it untouched.
            if ("true".Equals(tmpVal) || "on".Equals(tmpVal) || "1".Equals(tmpVal) || "yes".Equals(tmpVal))
            {
              connection._bExtendedTableInfo = true;
            }
          }
        }

        if (!IsConnStrSet3(Bitmask3.SSLServerCertificate))
        {
          val = GetXmlConfigConnAttrib3(Bitmask3.SSLServerCertificate);

          if ((xmlConfigBitmask3 & 0x00000010) != 0)
          {
            // Appended unchanged; it is not recorded in dsdriverConnString.
            modifiedValue.Append("SSLServerCertificate=" + (string)val + ";");
          }
        }

        if (!IsConnStrSet3(Bitmask3.Db2dumpSQLCodes))
        {
          val = GetXmlConfigConnAttrib3(Bitmask3.Db2dumpSQLCodes);

          // Skips the value only when it is exactly lower-case "off"; other spellings such as
          // "OFF" are appended.
          if ("off" != (string)val && (xmlConfigBitmask3 & 0x00000020) != 0)
          {
            modifiedValue.Append("Db2dumpSQLCodes=" + (string)val + ";");
          }
        }

        if (!IsConnStrSet3(Bitmask3.Db2DumpSQLCodesInterval))
        {
          val = GetXmlConfigConnAttrib3(Bitmask3.Db2DumpSQLCodesInterval);

          // Decided by a null-or-empty test instead of the bit. An unconfigured attribute, which
          // returns null, or an empty configured string appends nothing; StopServiceabilityTracing
          // and CfgRefreshInterval below do the same.
          if (!String.IsNullOrEmpty((string)val))
          {
            modifiedValue.Append("Db2DumpSQLCodesInterval=" + (string)val + ";");
          }
        }

        if (!IsConnStrSet3(Bitmask3.LibraryList))
        {
          val = GetXmlConfigConnAttrib3(Bitmask3.LibraryList);

          if ((xmlConfigBitmask3 & 0x00000080) != 0)
          {
            // Trimmed; a list containing a space and no "(" is wrapped in parentheses. For
            // example, "LIB1 LIB2" becomes "(LIB1 LIB2)", while "(LIB1 LIB2)" and "LIB1" stay as
            // they are.
            tmpVal = ((string)val).Trim();
            if (tmpVal.Contains(" ") && !tmpVal.Contains("("))
                tmpVal = "(" + tmpVal + ")";
            sSettings._kwLibraryList = tmpVal;
            modifiedValue.Append("LibraryList=" + tmpVal + ";");
          }
        }

        if (!IsConnStrSet3(Bitmask3.StopServiceabilityTracing))
        {
          val = GetXmlConfigConnAttrib3(Bitmask3.StopServiceabilityTracing);

          if (!String.IsNullOrEmpty((string)val))
          {
            modifiedValue.Append("StopServiceabilityTracing=" + (string)val + ";");
          }
        }

        if (!IsConnStrSet3(Bitmask3.CfgRefreshInterval))
        {
          val = GetXmlConfigConnAttrib3(Bitmask3.CfgRefreshInterval);

          if (!String.IsNullOrEmpty((string)val))
          {
            modifiedValue.Append("CfgRefreshInterval=" + (string)val + ";");
          }
        }

        if (!IsConnStrSet3(Bitmask3.TLSVersion))
        {
          val = GetXmlConfigConnAttrib3(Bitmask3.TLSVersion);

          if ((xmlConfigBitmask3 & 0x00000400) != 0)
          {
            // Appended as configured with no check of the version text.
            modifiedValue.Append("TLSVersion=" + (string)val + ";");
          }
        }

        if (!IsConnStrSet3(Bitmask3.ErrorCollection))
        {
          val = GetXmlConfigConnAttrib3(Bitmask3.ErrorCollection);

          if ((xmlConfigBitmask3 & 0x00000800) != 0)
          {
            // Only true or false, after lower-casing and quote trimming, are accepted; anything
            // else throws.
            tmpVal = DB2ConnPool.TrimQuotes(((string)val).ToLowerInvariant());
            if ("true".Equals(tmpVal))
            {
              connection._bErrorCollection = true;
            }
            else if ("false".Equals(tmpVal))
            {
              connection._bErrorCollection = false;
            }
            else
            {
              throw ODC.InvalidArgument();
            }
          }
        }
      } // if ((rc1 == DB232.RETCODE.SUCCESS) ||...
      else
      {
        // Builds the environment handle's diagnostics as a DB2Exception without throwing it, so
        // the native error code can be inspected first.
        DB2Exception exception = (DB2Exception)connection.HandleErrorNoThrow(DB2ConnPool._hEnv,
                                                               DB232.SQL_HANDLE.ENV,
                                                               rc1);

        // No diagnostics at all becomes an InvalidOperationException naming the native call.
        if (exception == null || exception.Errors.Count <= 0)
        {
          if (traceOn)
          {
            DB2Trace.PDData1(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, 30, DB2Trace.PD_DB2_PDT_CHAR, 0, "PROBE ONLY");
          }
          InvalidOperationException ioe = new InvalidOperationException(Res.GetString("DB2_ExceptionNoInfoMsg", new String[] { "SQLGetConnAttribsADONET - db2dsdriver.cfg" }));
          throw ioe;
        }
        else if (exception.Errors[0].NativeError == -1531 || exception.Errors[0].NativeError == -1097)
        {
          // Native errors -1531 and -1097 end the method normally, with nothing from configuration
          // applied.
          if (traceOn)
          {
            DB2Trace.PDData1(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, 10, DB2Trace.PD_DB2_PDT_CHAR, 0, "PROBE ONLY");
          }
          // No DB2 configuration file or it does not contain database specific  configuration
          // or we couldnt find database alias in implicit config profile.
        }
        else
        {
          if (traceOn)
          {
            DB2Trace.PDData1(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, 20, DB2Trace.PD_DB2_PDT_CHAR, 0, "PROBE ONLY");
          }
          // Any other diagnostic is thrown as the DB2Exception itself.
          throw exception;
        }
      } // else if ((rc1 == DB232.RETCODE.SUCCESS) ||...
      if (traceOn)
      {
        DB2Trace.PDExit(DB2Trace.PD_DB2_CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, 0, popInstrumentationId);
      }
      return;
    } //ProcessFromXmlConfig

    /// <summary>
    /// Returns most values unchanged, but wraps a value already enclosed in double quotes or in
    /// single quotes in one more pair of single quotes. For example, "pw" in double quotes becomes
    /// '"pw"', 'pw' becomes ''pw'', and pw stays pw. A one-character value that is just a single or
    /// double quote also counts as enclosed. It expects a non-empty string, because Substring(0, 1)
    /// is evaluated first.
    /// </summary>
    internal static string appendQuoteCharacters(string keyvalue)
    {
        if ((keyvalue.Substring(0, 1) == "\"" && keyvalue.Substring(keyvalue.Length - 1, 1) == "\"")
                || (keyvalue.StartsWith("'") && keyvalue.EndsWith("'")))
        {
            keyvalue = "'" + keyvalue + "'";
        }
        return keyvalue;
    }
  }
}
