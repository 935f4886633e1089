/*
 * Holds the connection pool's settings records, its per-connection wrapper state and a set of
 * static helpers and flags. Settings live in two plain field bags whose Copy methods push values
 * one field at a time into another instance. Pool-level values such as sizes and lifetime sit
 * apart from per-connection values such as timeouts, user, schemas and keyword mappings. A
 * connection wrapper links into its pool's doubly linked list and, when it sees a different server
 * product id, can mark every connection in that pool for release. The design-time flag raised by
 * InternalOperation25 gates loading of an external tools assembly, whose factory is then called by
 * reflection for schema filters, while ParseInternalProperty9 builds the same filter object from a
 * braced text form.
 */
using System;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Data;
using System.Reflection;
using System.Xml.Schema;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace IBM.Data.Prireria
{
	// This class handles pooling for both ODBC and native CLI connections
	//
	public sealed partial class IfxConnPool
	{
		/// <summary>
		/// Rewrites each match of the shared pattern in xmlDecl. The part of the match before the
		/// "enc" group is kept, and everything from the start of "enc" to the end of the match is
		/// replaced by the "after" group's text. The compiled Regex is created on first use, and
		/// each Replace runs under a lock on that instance, so threads take turns using it.
		/// </summary>
		internal static string StripAllEncAttribFromXmlDecl(string xmlDecl)
		{
            // Tracing is skipped once runtime shutdown has begun; the same guard opens most
            // methods here, pairing an entry trace with an exit trace under one numeric id.
            bool _bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            // _rc stays 0 and is only reported in the exit trace.
            ulong _rc = 0;
            if (_bTraceOn)
            {
                IfxTrace.PDEntry1(446825537U, 6U, 0, xmlDecl);
            }

			if (_parserXmlDeclStripAllEncodingAttrib == null)
			{
				// The pattern text comes from regexXmlDeclStripAllEncodingAttrib. IgnoreCase
				// matches regardless of letter case, and Compiled pays a one-time build cost to
				// make repeated Replace calls faster.
				_parserXmlDeclStripAllEncodingAttrib = new Regex(regexXmlDeclStripAllEncodingAttrib, RegexOptions.IgnoreCase | RegexOptions.Compiled);
			}

			string szResult = null;
			lock (_parserXmlDeclStripAllEncodingAttrib)
			{
				szResult = _parserXmlDeclStripAllEncodingAttrib.Replace(xmlDecl, delegate(Match match)
				{
					Group enc = match.Groups["enc"];
					// Example: if a match starts at index 5 and "enc" starts at index 12, the
					// first 7 characters of the match are kept and the "after" group's text
					// follows them.
					return match.Value.Substring(0, enc.Index - match.Index) + match.Groups["after"].Value;
				});
			}

            if (_bTraceOn)
            {
                IfxTrace.PDExit1(446825537U, 0, _rc, 6U, 0, szResult);
            }

			return szResult;
		}

		// Handy place to check InDesignTime, to avoid needed badly synchronized global methods within the runtime
		[System.Reflection.Obfuscation(Exclude = true)]
		internal static bool InDesignTime
		{
			// Reads the static flag raised by InternalOperation25, which only ever sets it to
			// true.
			get { return (IfxConnPool._bnDesignTime); }
		}

		/// <summary>
		/// Sets a value indicating that we're running in context of a design tool (such as the Data View).  Once set,
		/// we cannot make P/Invoke calls (even if executing in a non-design mode) due to host restrictions in the design environment.
		/// </summary>
		/// <remarks>
		/// SHOULD ONLY BE SET BY PROVIDER ASSEMBLY!!!
		/// </remarks>
		public static void InternalOperation25()
		{
            bool _bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong _rc = 0;
            if (_bTraceOn)
            {
                IfxTrace.PDEntry(446825880U);
            }

			// The flag only goes from false to true. LoadToolsAssembly_VS80_UnSecured tries to
			// load the tools assembly only while it is true.
			_bnDesignTime = true;

            if (_bTraceOn)
            {
                IfxTrace.PDExit(446825880U, 0, _rc);
            }
		}

		public static bool InternalOperation26()
		{
			IfxConnPool pool = new IfxConnPool();
			// The result depends only on the static driver type, which starts as undefined. It
			// stays false until that field holds the CLI driver value, so the new pool instance
			// does not affect it.
			if (_eProviderType == IfxConnPool.Ifx_DRIVER_TYPE.SQL_CLI_DRIVER_CLI_DRIVER)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		// Handles logging of messages to the event log
		//
		internal sealed class IfxNMPEventLogger
		{
			/// <summary>
			/// Each logger writes through its own EventLog instance bound to one source name.
			/// </summary>
			private System.Diagnostics.EventLog eventLog = null;

			/// <summary>
			/// The parameterless form uses a fixed source name.
			/// </summary>
			public IfxNMPEventLogger() : this("IBM Ifx .NET Data Provider")
			{
			}

			public IfxNMPEventLogger(string logName)
			{
				// A missing source is registered under the Application log before use. Creating an
				// event source normally needs administrative rights, so this constructor can throw
				// for ordinary accounts.
				if (!System.Diagnostics.EventLog.SourceExists(logName))
				{
					System.Diagnostics.EventLog.CreateEventSource(logName, "Application");
				}
				if (eventLog == null)
				{
					eventLog = new System.Diagnostics.EventLog();
					eventLog.Source = logName;
				}
			}

			/// <summary>
			/// Exceptions from writing, such as a full or inaccessible log, are swallowed so that
			/// logging never breaks the caller.
			/// </summary>
			public void WriteEntry(string msg, EventLogEntryType type)
			{
				try
				{
					eventLog.WriteEntry(msg, type);
				}
				catch
				{}
			}

			/// <summary>
			/// Works like the typed overload but always writes an Information entry.
			/// </summary>
			public void WriteEntry(string msg)
			{
				try
				{
					eventLog.WriteEntry(msg, EventLogEntryType.Information);
				}
				catch
				{}
			}
		}

		/// <summary>
		/// Pool-level options kept as a plain field bag: pool sizes, lifetime, pooling switch,
		/// isolation level, cursor and fetch options.
		/// </summary>
		internal sealed class IfxConnSettingsInternal
		{
			internal int _iMinPoolSize;
			internal int _iMaxPoolSize;
			internal int _iLifetime;
			internal int _iPooling;
			internal IsolationLevel _iIsoLevel;
			internal bool _bIsoLevelFromTransaction;
			internal bool _bReset;
			internal bool _bSkipEnlist;
			internal bool _bDisableCursorHold;
			internal string _szStatementConcentrator;
			internal int _iBlockForNRows;
			internal bool _bCommitOnEOF;
			internal bool _bCommtOnEOFSet = false;
			internal bool _bpqCaptureOn; 



			internal IfxConnSettingsInternal()
			{
				// The four numeric pool options start at -1 rather than 0, so an explicit 0 stays
				// a distinct value.
				_iMinPoolSize = -1;
				_iMaxPoolSize = -1;
				_iLifetime = -1;
				_iPooling = -1;
				_bReset = false;
				_iIsoLevel = IsolationLevel.Unspecified;
				_bIsoLevelFromTransaction = false;
				_bDisableCursorHold = false;
				_szStatementConcentrator = string.Empty;
				_iBlockForNRows = 0;
				_bCommitOnEOF = false;
				_bpqCaptureOn = false;
			}

			private bool Reset()
			{
				return (_bReset);
			}

			/// <summary>
			/// Overwrites the target's fields with this instance's values, so copyTo must be
			/// non-null. _bIsoLevelFromTransaction and _bCommtOnEOFSet are not part of the copy, so
			/// the target keeps its own values for them.
			/// </summary>
			internal void Copy(IfxConnPool.IfxConnSettingsInternal copyTo)
			{
				copyTo._iMinPoolSize = _iMinPoolSize;
				copyTo._iMaxPoolSize = _iMaxPoolSize;
				copyTo._iLifetime = _iLifetime;
				copyTo._iPooling = _iPooling;
				copyTo._iIsoLevel = _iIsoLevel;
				copyTo._bReset = _bReset;
				copyTo._bSkipEnlist = _bSkipEnlist;
				copyTo._bDisableCursorHold = _bDisableCursorHold;
				copyTo._szStatementConcentrator = _szStatementConcentrator;
				copyTo._iBlockForNRows = _iBlockForNRows;
				copyTo._bCommitOnEOF = _bCommitOnEOF;
				copyTo._bpqCaptureOn = _bpqCaptureOn;
			}
		}

		/// <summary>
		/// Per-connection options kept as a field bag: timeouts, code page, user and password,
		/// schema and catalog keywords, type-mapping keywords, trusted-context credentials and
		/// session values.
		/// </summary>
		internal sealed class IfxConnSettings
		{
			internal string servertype;
			internal int _iConnectionTimeout;
			internal int _iServerCP;
			internal int _iQueryTimeout;
			internal string database_ori;
			internal string userid;
			internal bool _bPersist; // False if we should pool, true if we should create a persistent connection
			internal bool _bConnStrPwdEncrypt;
			internal bool _bEnsureDefaultDFRM;

			internal bool _bconStrHasUID;
			internal int _iStaticLatch;
			internal bool _bHostVarParameters;
			internal bool _bRetrieveXmlInBinaryFormat;
			internal bool _bSkipSynonymProcessing;
			internal bool _bEnableEFCaseSensitivity;
			internal string _kwCLISchema;
			internal string _kwSysSchema;
			internal string _kwDBName;
			internal string _kwTableType;
			internal string _kwSchemaList;

			internal int _kwConvertToLong;
			internal int _kwGraphic;
			internal int _kwMapDate;
			internal int _kwMapTime;
			internal int _kwMapTimeStamp;
			
			internal bool _bDelimIdent;

			internal bool _bTrusted = false;
			internal string _szTrustedUid = "";
			internal string _szTrustedPwd = String.Empty;

			internal int _kwDB2Explain;
			internal string _kwSessionTimeZone; 
			internal string _szCurrentSchema;
			internal CS_FitHighPrecisionType _kwFitHighPrecisionType;
			internal string _szTargetPrincipal;
			internal int _iConnectNodeNumber;
			internal string _szCurrentPackageSet;//@018
			
			internal string _szPwd;
			internal string _szInternalProperty9;
			internal string _szFetchBufferSize;

			internal string _kwCurrentSQLID;//use as request parameter, remove java style client setting, use server side setting.

			internal IfxConnSettings()
			{
				_iConnectionTimeout = 0;
				_iQueryTimeout = -1; // Use -1 for default for the time being.
				_bPersist = false;
				_bConnStrPwdEncrypt = true;
				_bEnsureDefaultDFRM = false;
				_bHostVarParameters = false;
				_bRetrieveXmlInBinaryFormat = false;
				_bSkipSynonymProcessing = true;
				_bEnableEFCaseSensitivity = false;
				
				// The five mapping keywords begin at the _IntKeyWordNotSet marker, which lets
				// later code tell an absent keyword from any explicit value.
				_kwConvertToLong = _IntKeyWordNotSet;
				_kwGraphic = _IntKeyWordNotSet;
				_kwMapDate = _IntKeyWordNotSet;
				_kwMapTime = _IntKeyWordNotSet;
				_kwMapTimeStamp = _IntKeyWordNotSet;
				
				servertype = String.Empty;
				_bDelimIdent = true;

				_bTrusted = false;
				_szTrustedUid = "";
				_szTrustedPwd = String.Empty;

				_kwDB2Explain = -1;
				_kwSessionTimeZone = String.Empty;

				_szCurrentSchema = String.Empty;
				_kwFitHighPrecisionType = CS_FitHighPrecisionType.ReturnException;
				_szTargetPrincipal = String.Empty;
				_iConnectNodeNumber = 0; //default to Session mode.
				_szCurrentPackageSet = String.Empty; //default to empty string. //@018

				_szPwd = String.Empty;
				_szInternalProperty9 = String.Empty;
				_szFetchBufferSize = String.Empty;

				_kwCurrentSQLID = String.Empty;
			}

			/// <summary>
			/// Copies fields one at a time into copyTo, which must be non-null; strings are shared
			/// by reference, which is harmless because .NET strings are immutable. servertype,
			/// _bEnsureDefaultDFRM, _bDelimIdent, _bTrusted, _kwDB2Explain, _kwSessionTimeZone,
			/// _kwFitHighPrecisionType, _szInternalProperty9 and _kwCurrentSQLID are not copied, so
			/// the target keeps its own values for them.
			/// </summary>
			internal void Copy(IfxConnPool.IfxConnSettings copyTo)
			{
				copyTo._iConnectionTimeout = _iConnectionTimeout;
				copyTo._iServerCP = _iServerCP;
				copyTo._iQueryTimeout = _iQueryTimeout;
				copyTo.database_ori = database_ori;
				copyTo.userid = userid;
				copyTo._bPersist = _bPersist;
				copyTo._bConnStrPwdEncrypt = _bConnStrPwdEncrypt;

				copyTo._bconStrHasUID = _bconStrHasUID;
				copyTo._iStaticLatch = _iStaticLatch;

				copyTo._bHostVarParameters = _bHostVarParameters;
				copyTo._bRetrieveXmlInBinaryFormat = _bRetrieveXmlInBinaryFormat;
				copyTo._bSkipSynonymProcessing = _bSkipSynonymProcessing;
				copyTo._bEnableEFCaseSensitivity = _bEnableEFCaseSensitivity;
				copyTo._kwCLISchema = _kwCLISchema;
				copyTo._kwSysSchema = _kwSysSchema;
				copyTo._kwDBName = _kwDBName;
				copyTo._kwTableType = _kwTableType;
				copyTo._kwSchemaList = _kwSchemaList;


				copyTo._kwConvertToLong = _kwConvertToLong;
				copyTo._kwGraphic = _kwGraphic;
				copyTo._kwMapDate = _kwMapDate;
				copyTo._kwMapTime = _kwMapTime;
				copyTo._kwMapTimeStamp = _kwMapTimeStamp;

				copyTo._szCurrentSchema = _szCurrentSchema;
				copyTo._szTargetPrincipal = _szTargetPrincipal;
				copyTo._iConnectNodeNumber = _iConnectNodeNumber;
				copyTo._szCurrentPackageSet = _szCurrentPackageSet; //@018

				copyTo._szPwd = _szPwd;

				copyTo._szTrustedPwd = _szTrustedPwd;
				copyTo._szTrustedUid = _szTrustedUid;

				copyTo._szFetchBufferSize = _szFetchBufferSize;
			}
		}

		internal sealed partial class IfxConnWrapper
		{
			internal int _iLifetime;
			internal int _iCloseTimeLeft;
			internal bool _bInuse;
			internal bool _bFreeOnClose;
			internal bool _bReset;
			internal bool _bXA;
			internal bool _bRollbackOnDisconnect;
			internal int _SetiInfoBitMask;
			internal Guid _xID;
			internal string _szTCEndUserUID;
			internal string _szTCEndUserPwd;
			/// <summary>
			/// Owning pool; the finalizer sets it to null after closing.
			/// </summary>
			internal IfxConnPoolWrapper _pPool;
			/// <summary>
			/// Links this wrapper into the pool's doubly linked list, which starts at _pFirstConn
			/// and is walked by CheckServerModeMigration.
			/// </summary>
			internal IfxConnWrapper _pNextConn;
			internal IfxConnWrapper _pPrevConn;
			internal ulong _ServerSupportBitMask1;
			internal string _szServerVersion;
			/// <summary>
			/// Native connection handle. IntPtr.Zero means nothing is open, and the finalizer
			/// checks this before calling Close.
			/// </summary>
			internal IntPtr _hDbc = IntPtr.Zero;
			/// <summary>
			/// Raised together with _bFreeOnClose when the pool's product id changes.
			/// </summary>
			internal bool _bFreeIfIdle = false;
			internal IntPtr _ppXADone = IntPtr.Zero;

			/// <summary>
			/// Records the owning pool and the XA mode. The server version starts empty and the
			/// support bit mask starts at zero.
			/// </summary>
			internal IfxConnWrapper(IfxConnPoolWrapper pPool, bool bXA)
			{
				bool _bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong _rc = 0;
				if (_bTraceOn)
				{
					IfxTrace.PDEntry(446824570U);
				}

				_pPool = pPool;
				_bXA = bXA;
				_szServerVersion = String.Empty;
				_ServerSupportBitMask1 = 0;

				if (_bTraceOn)
				{
					IfxTrace.PDExit(446824570U, 0, _rc);
				}
			}

			/// <summary>
			/// Finalizer: closes a still-open native handle through Close(true) and ignores
			/// ObjectDisposedException, so that case never escapes finalization.
			/// </summary>
			~IfxConnWrapper()
			{
				bool _bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong _rc = 0;
				if (_bTraceOn)
				{
					IfxTrace.PDEntry(446824571U);
				}

				if (_bTraceOn)
				{
					// The handle value is traced before any close, so the log shows which handle
					// was finalized.
					IfxTrace.PDData1(446824571U, 10U, 1U, 0, _hDbc);
				}

				if (_hDbc != IntPtr.Zero)
				{
					try
					{
						Close(true);
					}
					catch (System.ObjectDisposedException)
					{}
				}
				_pPool = null;

				if (_bTraceOn)
				{
					IfxTrace.PDExit(446824571U, 0, _rc);
				}
			}

			/// <summary>
			/// Returns the product id as text read from a zero-terminated ASCII byte buffer. When
			/// test_override_prdid is given, its bytes are first written into that buffer,
			/// replacing what the caller passed.
			/// </summary>
			[System.Security.SecuritySafeCritical]
			private string GetPrdID(ref byte[] baPRDID_Buffer, string test_override_prdid)
			{
				if (test_override_prdid != null)
				{
					byte[] baOverride = Encoding.ASCII.GetBytes(test_override_prdid);
					// At most 10 bytes are copied so that the terminator at index iLength still
					// fits. An 11-character override is cut to 10 bytes with a zero at index 10,
					// which needs a buffer of at least 11 bytes. Example: "ABC" fills indexes 0 to
					// 2 and puts a zero at 3.
					int iLength = baOverride.Length < 11 ? baOverride.Length : 10;
					for (int i = 0; i < iLength; i++)
					{
						baPRDID_Buffer[i] = baOverride[i];
					}
					baPRDID_Buffer[iLength] = 0;
				}

				StringBuilder sbPrdID = new StringBuilder("");
				// Reads up to the first zero byte. The buffer must contain one, or indexing runs
				// past its end and throws.
				for (int i = 0; baPRDID_Buffer[i] != 0; i++)
				{
					// Each byte becomes the char with the same code, so only single-byte ASCII
					// values come back unchanged.
					sbPrdID.Append((char)baPRDID_Buffer[i]);
				}
				return sbPrdID.ToString();
			}

			/// <summary>
			/// Under the pool lock, compares the product id reported by a connection with the one
			/// stored on the pool. The first id seen is simply stored. A different id replaces it
			/// and flags every connection in the list to be freed when idle and on close, so
			/// connections made under the old id get released.
			/// </summary>
			private void CheckServerModeMigration(string ConnectionPrdid)
			{
				_pPool.LockPool();
				if (_pPool._szPrdID == null)
				{
					_pPool._szPrdID = ConnectionPrdid;
				}
				else if (!_pPool._szPrdID.Equals(ConnectionPrdid))
				{
					_pPool._szPrdID = ConnectionPrdid;
					for (IfxConnWrapper pConn = _pPool._pFirstConn; pConn != null; pConn = pConn._pNextConn)
					{
						pConn._bFreeIfIdle = true;
						pConn._bFreeOnClose = true;
					}
				}
				_pPool.UnlockPool();
			}
		}

		// CONSTANTS

		internal static Exception _mInitException = null;

		private static char[] InvalidConnStrChars = {'\'', '"', '=', ';', '(', ')', '+', '|', (char)' '};
		private static char[] NonPrintableNonSpaceChars = {(char)'\b', (char)'\a', (char)'\0', (char)'\n'};
		private static char[] QuoteChars = {(char)'\'', (char)'"'};
		private static char[] ValidConnStrTrailChars = {(char)']', (char)'\\', 
																(char)'|', (char)':', (char)'?', (char)' ', (char)'\0', (char)'/', (char)'>', (char)'.', (char)'<', (char)','};

		internal static short _iIsCalledbyTools = -1;
		private static String _ToolsOptionValues = String.Empty;
		// Anything potentially passed in from VS/Tools that could affect the result of the 
		// regexXmlDeclStripAllEncodingAttrib regex string should be added to the above variable.

		internal  static Type _HttpExceptionType = null;
		internal  static bool _HttpExceptionTypeLoaded = false;
        /// <summary>
        /// Full type name that LoadToolsAssembly_VS80_UnSecured resolves in the tools assembly,
        /// ignoring case.
        /// </summary>
        private static string _ToolsVSProviderFactoryClassName = "IBM.Data.Tools.Provider.Common.VSProviderFactory";
		internal static string _ToolsDeriveResultSetsMethodName = "DeriveResultSets";

		/// <summary>
		/// Both stay null until the tools assembly and its factory type load. GetVsToolsFilter
		/// tests the type field before it calls into the factory.
		/// </summary>
		private static Assembly ToolsAssembly_VS80_UnSecured=null;
		private static Type ToolsProviderFactoryType_UnSecured = null;

		// STATIC VARIABLES

		// Connection Settings
		//

		// Which driver we're running under

		internal static IFX_PROV_FUNC _eProviderFunction = IFX_PROV_FUNC.ALLDEFINED;//tracing
		/// <summary>
		/// Starts undefined; InternalOperation26 returns true only once this holds the CLI driver
		/// value.
		/// </summary>
		internal static Ifx_DRIVER_TYPE _eProviderType = Ifx_DRIVER_TYPE.SQL_CLI_DRIVER_TYPE_UNDEFINED;//tracing
		
		// ODBC Environment Handle and Hook to XA
		//
		internal static bool bForceInitFailed = false;
		/// <summary>
		/// Native environment handle; InternalOperation29 reads an attribute from it.
		/// </summary>
		internal static IntPtr _hEnv = IntPtr.Zero;
		internal static IntPtr _hEnvMemPool = IntPtr.Zero;

		// Connection Pools
		//
		internal static bool _bPooling = true;
		internal static bool _bPoolingMax = true;
		private static bool _bPerfCounters = false;
		private static bool _bPoolDump = false;
		private static bool _bPoolDumpReal = false;
		private static bool _bPoolMemDump = false;
		internal static bool _bPoolingDisable = false;
		private static bool _bPoolingNoClose = false;
		private static bool _bPoolingNoXA = false;
		private static bool _bPoolSVT_T3 = false;
		private static bool _bDebugEnabled = false;

		private static bool _bCscInitialized = false;

		internal static bool _bValidateEIForTestconn = false; // CS_ValidateEIPropertiesWithTestConnection

		internal static int _iStaticLatchEnvVar = 0; // 0 means LDAP settings don't need to be ignored, !=0 means we shouldn't use LDAP settings

		// The first pool in the list of pools
		//
		private static IfxConnPoolWrapper _pFirstPool = null;
		// The list of pools is protected by this mutex
		//
		private static System.Threading.Mutex _mEntirePool = null;
		// Prevents multiple usage of crypto functions which are not multi-threaded
		private static System.Threading.Mutex _mCryptoMutex = null;

		// Connection Timeouts
		//
		private static System.Threading.Timer _mCloseTimer = null;
		/// <summary>
		/// Holds the native buffer carried as timer state.
		/// </summary>
		internal sealed class CheckCloseState
		{
			public CNativeBuffer _buffer;
		}
		private static CheckCloseState _mTimerState = null;

		// Roll our own Crypto code for 1.0
		private static byte[] _Key = new byte[32]; // random bytes drawn when the pool starts
		private static byte[] _IV = new byte[8]; // placeholder IV

		// If these env vars are set, we don't need the timer at all
		internal static bool _bTimerNotNeeded = false;

		// Support for CLI debugger's "off-band" communication features:
		// 1. A shared memory space written by the autopilot driver and read by the debugger.
		//    a) For debugger string communication.
		//    b) For connect information.
		// 2. A shared event space that the client uses to notify the debugger (connection has been established) and
		//    the debugger uses to notify the client that a data structure has been written to shared memory (off-band message).

		private static IntPtr _DebuggerSupportDebugStrMemory = IntPtr.Zero;
		private static IntPtr _DebuggerSupportConnectMemory = IntPtr.Zero;
		private static System.Threading.EventWaitHandle _DebuggerSupportRemoteEvent = null;
		private static System.Threading.EventWaitHandle _DebuggerSupportConnEvent = null;

		// Explicitly specified BA SD to get around behavior of deny DACL but no allowing DACL,
		// which indicates content of the SD is uninitialized vs initialized with deny bit(s).
		private static System.Security.AccessControl.EventWaitHandleSecurity _DebuggerEventSecurity = null;
		private static String _DebuggerSecurityDescriptorSddlForm = null;

		// Used to determine whether we should send event to client.
		private static bool _DebuggerSupportSendEvent = false;
		private static bool _DebuggerRemoteDebugInfoSet = false;

		// Debugger supported activated.
		private static bool _DebuggerSupportActivated = false;

		private static int _DebuggerSupportGeneratedId = 0;
		private static System.Threading.Mutex _DebuggerSupportGeneratedIdMutex = null;

		private static String _DebuggerSupportHostName = String.Empty;
		private static int _DebuggerSupportProcessId = 0;
		private static String _DebuggerSupportInputInfo = String.Empty;

		// Used by connection only to check first statement in a transaction (if not autocommit).
		internal static String _LastDebugStringSentToServer = String.Empty;
		private static bool _DebuggerSupportValueSentToServer = false;

		// Value set by IfxConnection after first open.
		internal static String _szCodebase = null;

		private static bool _bnDesignTime = false;


		// LOAD TOOLS ASSEMBLIES

		private static int LoadToolsAssembly_VS80_UnSecured()
		{
            // Loads the tools assembly and its provider factory type, but only while InDesignTime
            // is true. It returns -1 outside design time, 100 when the assembly is already loaded
            // and 0 on success. A failing step subtracts its own amount and skips the steps that
            // depend on it: -10 for opening the registry key, -100 for reading "codebase", -1000
            // for loading the file and -10000 for resolving the type. A missing key or value
            // yields null without throwing, so the result stays 0 even though nothing loaded.
            bool _bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong _rc = 0;
            if (_bTraceOn)
            {
                IfxTrace.PDEntry(446825881U);
            }

			int retcode = 0;

			if (!InDesignTime)
			{
				retcode = -1;
			}
			else
			{
				// The assembly is cached in a static field, so a second call returns 100 without
				// touching the registry again.
				if (ToolsAssembly_VS80_UnSecured != null)
				{
					retcode = 100;
				}
				else
				{					
					Microsoft.Win32.RegistryKey pRegKey = null;
					// Grab path of DP from registry.
                    String szRegKey = "SOFTWARE\\Microsoft\\VisualStudio\\10.0\\Packages\\{1a1d2d85-ed10-48c5-83cf-b916629793cd}"; 
					try
					{
						pRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(szRegKey);
					}
					catch (System.Exception e)
					{
						retcode=retcode-10;
                        if (_bTraceOn)
                        {
                            IfxTrace.PDData1(446825881U, 10U, 6U, 0, e);
                        }
					}
					
					if (pRegKey != null)
					{
						// Get assembly.
						String szClsIDToolsFuncs = null;
						try
						{
							// A value that is not a string fails the cast and counts as a read
							// failure (-100).
							szClsIDToolsFuncs = (String)pRegKey.GetValue("codebase");
						}
						catch (System.Exception e)
						{
							retcode = retcode - 100;
							if (_bTraceOn)
							{
								IfxTrace.PDData1(446825881U, 11U, 6U, 0, e);
							}
						}

						if (szClsIDToolsFuncs != null)
						{
							try
							{
								// LoadFile loads from the exact path read from the registry.
								ToolsAssembly_VS80_UnSecured = Assembly.LoadFile(szClsIDToolsFuncs);
							}
							catch (System.Exception e)
							{
								retcode = retcode - 1000;
								if (_bTraceOn)
								{
									IfxTrace.PDData1(446825881U, 12U, 6U, 0, e);
								}
							}
							// Get type.
							if (ToolsAssembly_VS80_UnSecured != null)
							{
								try
								{
									// throwOnError is true, so a missing type raises an exception,
									// caught here as -10000, instead of returning null; the name
									// match ignores case.
									ToolsProviderFactoryType_UnSecured = ToolsAssembly_VS80_UnSecured.GetType(_ToolsVSProviderFactoryClassName, true, true);
								}
								catch (System.Exception e)
								{
									retcode = retcode - 10000;
									if (_bTraceOn)
									{
										IfxTrace.PDData1(446825881U, 13U, 6U, 0, e);
									}
								}
							}
						}
					}
				}
			}

            if (_bTraceOn)
            {
                IfxTrace.PDExit(446825881U, retcode, _rc);
            }

			return retcode;
		}
	
		/// <summary>
		/// Asks the tools factory for schema filters for ConnStr, loading the tools assembly first.
		/// If the assembly is unavailable, the call fails or it returns null, the fresh object from
		/// InternalStruct6.GetNew comes back unchanged. retcode only feeds the exit trace.
		/// </summary>
		internal static InternalStruct6 GetVsToolsFilter(String ConnStr)
		{
            bool _bTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong _rc = 0;
            if (_bTraceOn)
            {
                IfxTrace.PDEntry(446825882U);
            }

			int retcode = - 1;
			InternalStruct6 obj = InternalStruct6.GetNew();

			LoadToolsAssembly_VS80_UnSecured();

			if (ToolsProviderFactoryType_UnSecured != null)
			{
				String connstr_new = ReplaceConnStrPassword(ConnStr, "", true);
				connstr_new = ReplaceConnStrPwd(connstr_new, "", true);
				Object[] myArgs =
					new String[1]{connstr_new};	

				Object objRet = null;
				try
				{
					if(ToolsProviderFactoryType_UnSecured != null)
					{
						// Invokes the factory's static member by name with a null target and one
						// string argument. A missing member throws, and a result of another type
						// fails the cast below; both are caught.
						objRet = ToolsProviderFactoryType_UnSecured.InvokeMember("InternalOperation26", 
							BindingFlags.InvokeMethod, null, null, myArgs);
						if(objRet != null)
						{
							obj=(InternalStruct6)objRet;
							retcode = 0;
						}
					}
				}
				catch (System.Exception e)
				{
					if (_bTraceOn)
					{
						IfxTrace.PDData1(446825882U, 14U, 6U, 0, e);
					}
				}
			}

            if (_bTraceOn)
            {
                IfxTrace.PDExit(446825882U, (int)retcode, _rc);
            }

			return obj;
		}

		//Parse VS InternalProperty9 for Schema filter
		public static InternalStruct6 ParseInternalProperty9(string CmdLindFilterInfo)
		{
			// Parses a braced list of name=value pairs into a filter object that starts from
			// defaults. Example: "{{SchemaFilter=A}{TablesFilter=B}}" loses its outer braces and
			// splits on '}' into "{SchemaFilter=A", "{TablesFilter=B" and "". The empty piece is
			// dropped, each leading '{' is removed, and SchemaFilter becomes "A" and TablesFilter
			// becomes "B".
			InternalStruct6 obj = InternalStruct6.GetNew();
			obj.SetDefault();

			// Trim throws on null, so callers must pass a string.
			CmdLindFilterInfo = CmdLindFilterInfo.Trim();
			if( CmdLindFilterInfo.StartsWith("{") && CmdLindFilterInfo.EndsWith("}") )
				CmdLindFilterInfo = CmdLindFilterInfo.Substring(1, CmdLindFilterInfo.Length-2);

			string[] filterstrs = CmdLindFilterInfo.Split(new Char[] { '}' });
			for( int i=0; i<filterstrs.Length; i++)
			{
				string filterstr = filterstrs[i].Trim();
				if(string.IsNullOrEmpty(filterstr))
					continue;

				if( filterstr.StartsWith("{") )
					filterstr = filterstr.Substring(1, filterstr.Length-1);

				// Splitting at the first '=' lets a value contain further '=' characters. A piece
				// with no '=', or with '=' first (an empty name), is skipped.
				int itest = filterstr.IndexOf("=");
				if( itest > 0 )
				{
					string propertyname = filterstr.Substring(0, itest);
					string propertyvalue = filterstr.Substring(itest+1, filterstr.Length-(itest+1) );
				
					if( string.Equals("ExcludeSystemSchemas", propertyname, StringComparison.OrdinalIgnoreCase ) )
					{
						// Any value other than "0", "no" or "false" (the last two in any case)
						// leaves system schemas excluded.
						obj.ExcludeSystemSchemas = true;//default is true, remove system schema.
						if( string.Equals(propertyvalue, "0") 
							||	string.Equals(propertyvalue, "no", StringComparison.OrdinalIgnoreCase )
							||	string.Equals(propertyvalue, "false", StringComparison.OrdinalIgnoreCase ) )
							obj.ExcludeSystemSchemas = false;
				
						obj.Initialized = true;
					}
					else if( string.Equals("SchemaFilter", propertyname, StringComparison.OrdinalIgnoreCase ) )
					{
						obj.SchemaFilter = propertyvalue;
						obj.Initialized = true;
					}
					else if( string.Equals("TableTypesFilter", propertyname, StringComparison.OrdinalIgnoreCase ) )
					{
						obj.TableTypesFilter = propertyvalue;
						obj.Initialized = true;					
					}
					else if( string.Equals("TablesFilter", propertyname, StringComparison.OrdinalIgnoreCase ) )
					{
						obj.TablesFilter = propertyvalue;
						obj.Initialized = true;
					}
					else if( string.Equals("ViewsFilter", propertyname, StringComparison.OrdinalIgnoreCase ) )
					{
						obj.ViewsFilter = propertyvalue;
						obj.Initialized = true;					
					}
					else if( string.Equals("ProceduresFilter", propertyname, StringComparison.OrdinalIgnoreCase ) )
					{
						obj.ProceduresFilter = propertyvalue;
						obj.Initialized = true;					
					}
					else if( string.Equals("FunctionsFilter", propertyname, StringComparison.OrdinalIgnoreCase ) )
					{
						obj.FunctionsFilter = propertyvalue;
						obj.Initialized = true;					
					}
					else if( string.Equals("DbNameFilter", propertyname, StringComparison.OrdinalIgnoreCase ) )
					{
						obj.DbNameFilter = propertyvalue;
						obj.Initialized = true;					
					}
					else
					{
						// An unknown name clears Initialized even if earlier pairs set it, and a
						// later known name sets it again. The flag therefore reflects only the
						// last pair that contained an '='.
						obj.Initialized = false;
					}
				}
			}

			return obj;
		}

		/// <summary>
		/// These attributes hide the property from designer property grids, designer serialization
		/// and editor completion lists.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string InternalProperty1
		{
			[System.Security.SecuritySafeCritical]
			get
			{
				string szCfgFileName = null;
				// The native driver writes the configuration file name into a 1024-byte native
				// buffer. The name is read back as an ANSI string up to the first zero byte.
				CNativeBuffer buffer = new CNativeBuffer(1024);
				UnsafeNativeMethods.Ifx32.SQLGetCfgFileName(buffer.Ptr, buffer.Length);
				szCfgFileName = Marshal.PtrToStringAnsi(buffer.Ptr);
				return szCfgFileName;
			}
		}

		[System.Security.SecuritySafeCritical]
		public static int InternalOperation29()
		{
			// Reads one environment attribute of _hEnv, selected by its numeric id, into a 4-byte
			// buffer and returns it as a signed 32-bit integer. Math.Max keeps a negative reported
			// length from reaching the marshaling call.
			CNativeBuffer buffer = new CNativeBuffer(4);
			int cbValue = 0;
			UnsafeNativeMethods.Ifx32.SQLGetEnvAttrW(_hEnv, 2574, buffer.Ptr, 4, out cbValue);
			return (int)buffer.MarshalToManaged(Ifx32.SQL_C.SLONG, Math.Max(cbValue, 0));
		}
	}
}
