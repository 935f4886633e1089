/*
 * Holds the settings records of DB2ConnPool, the wrapper around one native connection handle, the
 * pool-wide static state, and a parser for a brace-delimited filter string. DB2ConnSettings and
 * DB2ConnSettingsInternal get fixed starting values from their constructors and are duplicated
 * field by field with Copy. A DB2ConnWrapper belongs to one DB2ConnPoolWrapper and is chained to
 * the other connections of that pool through _pNextConn and _pPrevConn, and
 * CheckServerModeMigration walks that chain under the pool lock. ParseInternalProperty9 turns a
 * string such as "{SchemaFilter=A}{TablesFilter=B}" into an InternalStruct6 of filter values.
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

namespace IBM.Data.DB2
{
	// This class handles pooling for both ODBC and native CLI connections
	//
	public sealed partial class DB2ConnPool
	{

		// Handles logging of messages to the event log
		//
		internal sealed class DB2NMPEventLogger
		{
			/// <summary>
			/// Set by the constructor, and WriteEntry depends on it being set.
			/// </summary>
			private System.Diagnostics.EventLog eventLog = null;

			/// <summary>
			/// Chains to the named constructor with a fixed source name, so both constructors
			/// register and open an event source in the same way.
			/// </summary>
			public DB2NMPEventLogger() : this("IBM DB2 .NET Data Provider")
			{
			}

			public DB2NMPEventLogger(string logName)
			{
				// The source is created under the "Application" log only when it is not yet
				// registered. Exceptions from the check or from the creation are not caught here,
				// unlike in WriteEntry.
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

			public void WriteEntry(string msg, EventLogEntryType type)
			{
				try
				{
					// Any exception from the write is swallowed, so a failed log write never
					// reaches the caller and the message is lost without notice.
					eventLog.WriteEntry(msg, type);
				}
				catch
				{}
			}
		}

		/// <summary>
		/// Pool-related settings (sizes, lifetime, pooling, isolation level, cursor and fetch
		/// options) kept apart from DB2ConnSettings. Copy moves them into another instance.
		/// </summary>
		internal sealed class DB2ConnSettingsInternal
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



			internal DB2ConnSettingsInternal()
			{
				// Pool size, lifetime and pooling start at -1, a value none of the DEFAULT entries
				// of DB2ConnectionString uses (MinPoolSize 0, MaxPoolSize 0, ConnectionLifetime
				// 60), so -1 stays distinguishable from all of them.
				_iMinPoolSize = -1;
				_iMaxPoolSize = -1;
				_iLifetime = -1;
				_iPooling = -1;
				_bReset = false;
				_iIsoLevel = IsolationLevel.Unspecified;
				_bIsoLevelFromTransaction = false;
				_bDisableCursorHold = false;
				_szStatementConcentrator = string.Empty;
				// _iBlockForNRows and _bCommitOnEOF are given starting values here.
				// _bCommtOnEOFSet is set at its declaration instead, and _bSkipEnlist keeps the
				// bool default false.
				_iBlockForNRows = 0;
				_bCommitOnEOF = false;
				_bpqCaptureOn = false;
			}

			private bool Reset()
			{
				return (_bReset);
			}

			/// <summary>
			/// Overwrites the target's fields one by one, so copyTo must be non-null.
			/// _bIsoLevelFromTransaction and _bCommtOnEOFSet are not assigned and keep whatever
			/// copyTo already held; in a freshly constructed target both are false.
			/// </summary>
			internal void Copy(DB2ConnPool.DB2ConnSettingsInternal copyTo)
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
		/// Connection-string settings for one DB2Connection. SwitchUser reads userid, _szPwd and
		/// _bConnStrPwdEncrypt from the connection's instance.
		/// </summary>
		internal sealed class DB2ConnSettings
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
			internal string _kwLibraryList;

			internal int _kwConvertToLong;
			internal int _kwGraphic;
			internal int _kwMapDate;
			internal int _kwMapTime;
			internal int _kwMapTimeStamp;
			
			internal bool _bDelimIdent;

			internal bool _bTrusted = false;
			internal string _szTrustedUid = "";
			internal string _szTrustedUrn = "";
			internal string _szTrustedPwd = String.Empty;

			internal int _kwDB2Explain;
			internal string _kwSessionTimeZone; 
			internal string _szCurrentSchema;
			internal string _szCurrentFunctionPath;
			internal CS_FitHighPrecisionType _kwFitHighPrecisionType;
			internal string _szTargetPrincipal;
			internal int _iConnectNodeNumber;
			internal string _szCurrentPackageSet;//@018
			
			/// <summary>
			/// SwitchUser decrypts this value only when _bConnStrPwdEncrypt is true and the value
			/// is non-empty. It stores the value unchanged in the wrapper's _szTCEndUserPwd.
			/// </summary>
			internal string _szPwd;
			internal string _szInternalProperty9;
			internal string _szFetchBufferSize;
			internal string _szTLSVersion;

			internal string _kwCurrentSQLID;//use as request parameter, remove java style client setting, use server side setting.

			internal DB2ConnSettings()
			{
				_iConnectionTimeout = 0;
				_iQueryTimeout = -1; // Use -1 for default for the time being.
				_bPersist = false;
				// Starts true, like DEFAULT.ConnStrPwdEncrypt, so SwitchUser decrypts a stored
				// password unless a connection string turns this off.
				_bConnStrPwdEncrypt = true;
				_bEnsureDefaultDFRM = false;
				_bHostVarParameters = false;
				_bRetrieveXmlInBinaryFormat = false;
				_bSkipSynonymProcessing = true;
				_bEnableEFCaseSensitivity = false;
				
				// The five mapping keywords start at the shared _IntKeyWordNotSet marker, not at
				// DEFAULT's 0.
				_kwConvertToLong = _IntKeyWordNotSet;
				_kwGraphic = _IntKeyWordNotSet;
				_kwMapDate = _IntKeyWordNotSet;
				_kwMapTime = _IntKeyWordNotSet;
				_kwMapTimeStamp = _IntKeyWordNotSet;
				
				servertype = String.Empty;
				_bDelimIdent = true;

				_bTrusted = false;
				_szTrustedUid = "";
				_szTrustedUrn = "";
				_szTrustedPwd = String.Empty;

				_kwDB2Explain = -1;
				_kwSessionTimeZone = String.Empty;

				_szCurrentSchema = String.Empty;
				_szCurrentFunctionPath = String.Empty;
				_kwFitHighPrecisionType = CS_FitHighPrecisionType.ReturnException;
				_szTargetPrincipal = String.Empty;
				_iConnectNodeNumber = 0; //default to Session mode.
				_szCurrentPackageSet = String.Empty; //default to empty string. //@018

				_szPwd = String.Empty;
				_szInternalProperty9 = String.Empty;
				_szFetchBufferSize = String.Empty;
				_szTLSVersion = String.Empty;

				_kwCurrentSQLID = String.Empty;
			}

			/// <summary>
			/// Only the listed fields are written. servertype, _bEnsureDefaultDFRM, _bDelimIdent,
			/// _bTrusted, _kwDB2Explain, _kwSessionTimeZone, _kwFitHighPrecisionType,
			/// _szInternalProperty9 and _kwCurrentSQLID keep copyTo's own values. Password strings
			/// are copied as stored, encrypted or not.
			/// </summary>
			internal void Copy(DB2ConnPool.DB2ConnSettings copyTo)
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
				copyTo._kwLibraryList = _kwLibraryList;


				copyTo._kwConvertToLong = _kwConvertToLong;
				copyTo._kwGraphic = _kwGraphic;
				copyTo._kwMapDate = _kwMapDate;
				copyTo._kwMapTime = _kwMapTime;
				copyTo._kwMapTimeStamp = _kwMapTimeStamp;

				copyTo._szCurrentSchema = _szCurrentSchema;
				copyTo._szCurrentFunctionPath = _szCurrentFunctionPath;
				copyTo._szTargetPrincipal = _szTargetPrincipal;
				copyTo._iConnectNodeNumber = _iConnectNodeNumber;
				copyTo._szCurrentPackageSet = _szCurrentPackageSet; //@018

				copyTo._szPwd = _szPwd;

				copyTo._szTrustedPwd = _szTrustedPwd;
				copyTo._szTrustedUid = _szTrustedUid;
				copyTo._szTrustedUrn = _szTrustedUrn;

				copyTo._szFetchBufferSize = _szFetchBufferSize;
				copyTo._szTLSVersion = _szTLSVersion;
			}
		}

		internal sealed partial class DB2ConnWrapper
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
			/// <summary>
			/// The end user that SwitchUser last switched this connection to; the password is kept
			/// in the form the settings hold it.
			/// </summary>
			internal string _szTCEndUserUID;
			internal string _szTCEndUserPwd;
			internal DB2ConnPoolWrapper _pPool;
			/// <summary>
			/// Links the wrappers of one pool. CheckServerModeMigration walks this list starting at
			/// _pPool._pFirstConn and following _pNextConn.
			/// </summary>
			internal DB2ConnWrapper _pNextConn;
			internal DB2ConnWrapper _pPrevConn;
			internal ulong _ServerSupportBitMask1;
			internal string _szServerVersion;
			/// <summary>
			/// The native connection handle. IntPtr.Zero means the wrapper owns none, and the
			/// finalizer tests for this before closing.
			/// </summary>
			internal IntPtr _hDbc = IntPtr.Zero;
			internal bool _bFreeIfIdle = false;
			internal IntPtr _ppXADone = IntPtr.Zero;

			internal DB2ConnWrapper(DB2ConnPoolWrapper pPool, bool bXA)
			{
				// && short-circuits, so DB2Trace is not consulted once runtime shutdown has begun.
				// The flag is read once and reused for the exit probe.
				bool _bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong _rc = 0;
				if (_bTraceOn)
				{
					DB2Trace.PDEntry(446824572U);
				}

				_pPool = pPool;
				_bXA = bXA;
				_szServerVersion = String.Empty;
				_ServerSupportBitMask1 = 0;

				if (_bTraceOn)
				{
					DB2Trace.PDExit(446824572U, 0, _rc);
				}
			}

			~DB2ConnWrapper()
			{
				bool _bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
				ulong _rc = 0;
				if (_bTraceOn)
				{
					DB2Trace.PDEntry(446824573U);
				}

				if (_bTraceOn)
				{
					DB2Trace.PDData1(446824573U, 10U, 1U, 0, _hDbc);
				}

				// Only a wrapper that still owns a handle is closed. An ObjectDisposedException
				// from Close(true) on the finalizer thread is ignored so finalization completes,
				// and _pPool is dropped afterwards.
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
					DB2Trace.PDExit(446824573U, 0, _rc);
				}
			}

			[System.Security.SecuritySafeCritical]
			private string GetPrdID(ref byte[] baPRDID_Buffer, string test_override_prdid)
			{
				// With an override, at most 10 ASCII bytes go to the front of the buffer, followed
				// by a zero byte, so the buffer needs iLength + 1 bytes. "ABC" fills indexes 0..2
				// and puts a zero at 3; an 11-character override is cut to 10, with the zero at
				// index 10. Encoding.ASCII turns non-ASCII characters into '?'.
				if (test_override_prdid != null)
				{
					byte[] baOverride = Encoding.ASCII.GetBytes(test_override_prdid);
					int iLength = baOverride.Length < 11 ? baOverride.Length : 10;
					for (int i = 0; i < iLength; i++)
					{
						baPRDID_Buffer[i] = baOverride[i];
					}
					baPRDID_Buffer[iLength] = 0;
				}

				StringBuilder sbPrdID = new StringBuilder("");
				// Reads bytes up to the first zero and widens each one to a char. The buffer must
				// contain a zero byte, otherwise indexing runs past its end and throws
				// IndexOutOfRangeException.
				for (int i = 0; baPRDID_Buffer[i] != 0; i++)
				{
					sbPrdID.Append((char)baPRDID_Buffer[i]);
				}
				return sbPrdID.ToString();
			}

			private void CheckServerModeMigration(string ConnectionPrdid)
			{
				// Runs under the pool lock. The first product id seen is recorded. A later id that
				// differs by ordinal, case-sensitive comparison replaces it and marks every
				// connection in the pool's list to be freed when idle and on close. An equal id
				// changes nothing.
				_pPool.LockPool();
				if (_pPool._szPrdID == null)
				{
					_pPool._szPrdID = ConnectionPrdid;
				}
				else if (!_pPool._szPrdID.Equals(ConnectionPrdid))
				{
					_pPool._szPrdID = ConnectionPrdid;
					for (DB2ConnWrapper pConn = _pPool._pFirstConn; pConn != null; pConn = pConn._pNextConn)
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

		internal  static Type _HttpExceptionType = null;
		internal  static bool _HttpExceptionTypeLoaded = false;
        private static string _ToolsVSProviderFactoryClassName = "IBM.Data.Tools.Provider.Common.VSProviderFactory";
		internal static string _ToolsDeriveResultSetsMethodName = "DeriveResultSets";

		private static Assembly ToolsAssembly_VS80_UnSecured=null;
		private static Type ToolsProviderFactoryType_UnSecured = null;

		// STATIC VARIABLES

		// Connection Settings
		//

		// Which driver we're running under

		internal static DB2_PROV_FUNC _eProviderFunction = DB2_PROV_FUNC.ALLDEFINED;//tracing
		internal static DB2_DRIVER_TYPE _eProviderType = DB2_DRIVER_TYPE.SQL_CLI_DRIVER_TYPE_UNDEFINED;//tracing
		
		// ODBC Environment Handle and Hook to XA
		//
		internal static bool bForceInitFailed = false;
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
		// Set with _bCscInitialized from the driver's answer at initialisation: whether an OPM
		// EI controller is named (post-connect processing may update it) and whether connection
		// properties may be pushed down.
		internal static bool _bCscIsOPMEIControllerSpecified = false;
		internal static bool _bCscIsPushDownEnabled = false;

		internal static int _iStaticLatchEnvVar = 0; // 0 means LDAP settings don't need to be ignored, !=0 means we shouldn't use LDAP settings

		// The first pool in the list of pools
		//
		private static DB2ConnPoolWrapper _pFirstPool = null;
		// The list of pools is protected by this mutex
		//
		private static System.Threading.Mutex _mEntirePool = null;
		// Prevents multiple usage of crypto functions which are not multi-threaded
		private static System.Threading.Mutex _mCryptoMutex = null;

		// Connection Timeouts
		//
		private static System.Threading.Timer _mCloseTimer = null;
		/// <summary>
		/// Wraps a native buffer in a reference type so it can travel as the single state object of
		/// a timer.
		/// </summary>
		internal sealed class CheckCloseState
		{
			public CNativeBuffer _buffer;
		}
		private static CheckCloseState _mTimerState = null;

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

		// Value set by DB2Connection after first open.
		internal static String _szCodebase = null;

		private static bool _bnDesignTime = false;


		//Parse VS InternalProperty9 for Schema filter
		public static InternalStruct6 ParseInternalProperty9(string CmdLindFilterInfo)
		{
			// The result starts from SetDefault and is changed only by recognised entries. The
			// input must be non-null, since Trim on null throws NullReferenceException.
			InternalStruct6 obj = InternalStruct6.GetNew();
			obj.SetDefault();

			CmdLindFilterInfo = CmdLindFilterInfo.Trim();
			// Outer braces are removed only when both are present. The text is then split on '}',
			// leaving each entry with at most a leading '{'.
			// "{ExcludeSystemSchemas=no}{SchemaFilter=ABC}" yields "ExcludeSystemSchemas=no" and
			// "{SchemaFilter=ABC"; a value containing '}' is cut at that character.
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

				// Splits at the first '=', so a value may itself contain '='. An entry with no '='
				// or an empty name (itest -1 or 0) is skipped without touching Initialized. Names
				// match case-insensitively but are not trimmed: "SchemaFilter = X" gives the name
				// "SchemaFilter " and falls to the last branch.
				int itest = filterstr.IndexOf("=");
				if( itest > 0 )
				{
					string propertyname = filterstr.Substring(0, itest);
					string propertyvalue = filterstr.Substring(itest+1, filterstr.Length-(itest+1) );
				
					if( string.Equals("ExcludeSystemSchemas", propertyname, StringComparison.OrdinalIgnoreCase ) )
					{
						// Only "0", or "no" or "false" in any letter case, gives false. "No"
						// yields false, while "off" or "1" leave the value true.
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
						// An unrecognised name sets Initialized false, but a later recognised
						// entry sets it true again, so the last named entry decides.
						// "{Foo=1}{SchemaFilter=A}" ends true; "{SchemaFilter=A}{Foo=1}" ends
						// false with SchemaFilter still "A".
						obj.Initialized = false;
					}
				}
			}

			return obj;
		}
	}
}
