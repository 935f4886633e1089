/*
 * Keeps a typed view of a connection string. Each keyword has a private field with a default, and
 * a property whose setter checks the value, writes its text form into the base
 * DbConnectionStringBuilder store under one canonical name, and then updates the field. Keyword
 * text from callers, including aliases such as "uid" or "Connection Timeout", is matched without
 * regard to case through a static dictionary to a Keywords value. PerformAction then sets, reads
 * or resets the matching member for that value. The indexer, Remove, Clear, TryGetValue and Values
 * all go through that dispatch, so the base store and the fields change together; Authentication
 * and ClientEncAlg are linked, and a nested converter lets designers rebuild a builder from its
 * string.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Collections.Generic;
using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
    /// <summary>
    /// Provides a simple way to create and manage the contents of
    /// connection strings used by the <see cref="DB2Connection"/> class.
    /// </summary>
    [System.ComponentModel.TypeConverterAttribute(typeof(DB2ConnectionStringBuilder.DB2ConnectionStringBuilderConverter))]
    [System.ComponentModel.DefaultProperty("Database")]
    public sealed class DB2ConnectionStringBuilder : System.Data.Common.DbConnectionStringBuilder
    {
        /// <summary>
        /// Set to true at the end of each constructor. Clear resets the typed fields only once this
        /// flag is true, so a Clear that runs while the constructor is still parsing its string
        /// only empties the base store and leaves the fields at their initializer values.
        /// </summary>
        private bool _bDoneConstructor;

        /// <summary>
        /// The first group of string fields has no initializer, so each starts as null, and
        /// PerformAction's reset sets it back to null. Their property getters turn null into "",
        /// which means callers can't tell "never set" apart from "set to empty" through the
        /// getters.
        /// </summary>
        private string _Database;
        private string _UserID;
        private string _Password;
        private string _Server;

        /// <summary>
        /// Null until set, like the fields above. The IsolationLevel setter does not check the
        /// text, so any non-null string is stored as given.
        /// </summary>
        private string _IsolationLevel ;

        /// <summary>
        /// Schema-related names kept as raw strings; each resets to null and reads back as ""
        /// through its getter or through GetKeywordValue.
        /// </summary>
        private String _CurrentSchema;
        private string _CLISchema;
        private String _SysSchema;
        private String _DBName;

        /// <summary>
        /// TableType is hidden from property browsers, while SchemaList is shown; both are plain
        /// strings with no checking beyond the null test in SetValue.
        /// </summary>
        private string _TableType;
        private String _SchemaList;

        /// <summary>
        /// _Authentication and _ClientEncAlg are tested against each other in both setters and in
        /// Remove, so the order in which they are set matters; _Instance is an unrelated plain
        /// string.
        /// </summary>
        private String _Authentication;
        private String _Instance;
        private String _ClientEncAlg;

        /// <summary>
        /// Builds the canonical keyword names indexed by the Keywords enum value. Remove uses these
        /// names for base.Remove, the Keys collection exposes them, and Values walks them by index.
        /// </summary>
        private static String[] InitKeywords()
        {
            // The length of 89 equals the number of Keywords members before the LastCount
            // sentinel, so each enum value from Database (0) to TLSVersion (88) has exactly one
            // slot. A new keyword needs both a new enum member and a larger array.
            string[] tmp = new string[89];
            tmp[(int)Keywords.Database] = "Database";
            tmp[(int)Keywords.User_ID]  = "User ID";
            tmp[(int)Keywords.Password] = "Password";
            tmp[(int)Keywords.Server]                     = "Server";
            tmp[(int)Keywords.ConnectionLifetime]         = "Connection Lifetime";
            tmp[(int)Keywords.ConnectionReset]            = "Connection Reset";
            tmp[(int)Keywords.Enlist]                     = "Enlist";
            tmp[(int)Keywords.MaxPoolSize]                = "Max Pool Size";
            tmp[(int)Keywords.MinPoolSize]                = "Min Pool Size";
            tmp[(int)Keywords.PersistSecurityInfo]        = "Persist Security Info";
            tmp[(int)Keywords.ConnStrPwdEncrypt]          = "ConnStrPwdEncrypt";
            tmp[(int)Keywords.EnsureDefaultDFRM]          = "EnsureDefaultDFRM";
            tmp[(int)Keywords.Pooling]                    = "Pooling";
            tmp[(int)Keywords.Connect_Timeout]            = "Connect Timeout";
            tmp[(int)Keywords.QueryTimeout]               = "QueryTimeout";
            tmp[(int)Keywords.IsolationLevel]             = "IsolationLevel";
            tmp[(int)Keywords.CurrentSchema]              = "CurrentSchema";
            tmp[(int)Keywords.CLISchema]                  = "CLISchema";
            tmp[(int)Keywords.SysSchema]                  = "SysSchema";
            tmp[(int)Keywords.DBName]                     = "DBName";
            tmp[(int)Keywords.TableType]                  = "TableType";
            tmp[(int)Keywords.SchemaList]                 = "SchemaList";
            tmp[(int)Keywords.MapDate]                    = "MapDate";
            tmp[(int)Keywords.MapTime]                    = "MapTime";
            tmp[(int)Keywords.MapTimestamp]               = "MapTimestamp";
            tmp[(int)Keywords.StaticLatch]                = "StaticLatch";
            tmp[(int)Keywords.Graphic]                    = "Graphic";
            tmp[(int)Keywords.ConvertToLong]              = "ConvertToLong";
            tmp[(int)Keywords.Authentication]             = "Authentication";
            tmp[(int)Keywords.Instance]                   = "Instance";
            tmp[(int)Keywords.Interrupt]                  = "Interrupt";
            tmp[(int)Keywords.ServerType]                 = "ServerType";
            tmp[(int)Keywords.HostVarParameters]          = "HostVarParameters";
            tmp[(int)Keywords.ClientEncAlg]               = "ClientEncAlg";
            tmp[(int)Keywords.DelimIdent]                 = "DelimIdent";
            tmp[(int)Keywords.TrustedContextSystemUserID]   = "TrustedContextSystemUserID";
            tmp[(int)Keywords.TrustedContextSystemPassword] = "TrustedContextSystemPassword";
            tmp[(int)Keywords.TrustedContextUserRegistryName]  = "TrustedContextUserRegistryName";
            tmp[(int)Keywords.Security]                   = "Security";
            tmp[(int)Keywords.SSLClientKeystoredb]        = "SSLClientKeystoredb";
            tmp[(int)Keywords.SSLClientKeystash]          = "SSLClientKeystash";
            tmp[(int)Keywords.SSLClientLabel]             = "SSLClientLabel";
            tmp[(int)Keywords.SSLClientKeystoreDBPassword] = "SSLClientKeystoreDBPassword";
            tmp[(int)Keywords.ConcurrentAccessResolution] = "ConcurrentAccessResolution";
            tmp[(int)Keywords.executionMode]              = "executionMode";
            tmp[(int)Keywords.captureMode]                = "captureMode";
            tmp[(int)Keywords.pureQueryXML]               = "pureQueryXML";
            tmp[(int)Keywords.traceFile]                  = "traceFile";
            tmp[(int)Keywords.CodePage]                   = "CodePage";
            tmp[(int)Keywords.WalletID]                   = "WalletID";
            tmp[(int)Keywords.WalletPwd]                  = "WalletPwd";
            tmp[(int)Keywords.StatementConcentrator]      = "StatementConcentrator";
            tmp[(int)Keywords.DisableCursorHold]               = "DisableCursorHold";
            tmp[(int)Keywords.RetrieveXmlInBinaryFormat]  = "RetrieveXmlInBinaryFormat";
            tmp[(int)Keywords.SkipSynonymProcessing]     = "SkipSynonymProcessing";
            tmp[(int)Keywords.DB2Explain]                 = "DB2Explain";
            tmp[(int)Keywords.ClientAccountingString]     = "ClientAccountingString";
            tmp[(int)Keywords.ClientApplicationName]       = "ClientApplicationName";
            tmp[(int)Keywords.ClientUserID]                = "ClientUserID";
            tmp[(int)Keywords.ClientWorkstationName]       = "ClientWorkstationName";
            tmp[(int)Keywords.ProgramId]                   = "ProgramId";
            tmp[(int)Keywords.ProgramName]                 = "ProgramName";
            tmp[(int)Keywords.SessionTimeZone]            = "SessionTimeZone";
            tmp[(int)Keywords.FitHighPrecisionType]         = "FitHighPrecisionType";
            tmp[(int)Keywords.TargetPrincipal]            = "TargetPrincipal";
            tmp[(int)Keywords.RetryParameterBindingOnError] = "RetryParameterBindingOnError";
            tmp[(int)Keywords.ConnectNodeNumber]            = "ConnectNodeNumber";
            tmp[(int)Keywords.CurrentPackageSet]            = "CurrentPackageSet";
            tmp[(int)Keywords.InternalProperty9]            = "InternalProperty9";
            tmp[(int)Keywords.CurrentSQLID]                 = "CurrentSQLID";
            tmp[(int)Keywords.NewPWD]                       = "NewPWD";
            tmp[(int)Keywords.allowDynamicSQL]              = "allowDynamicSQL";
            tmp[(int)Keywords.capturedOnly]                 = "capturedOnly";
            tmp[(int)Keywords.enableDynamicSQLReplacement]  = "enableDynamicSQLReplacement";
            tmp[(int)Keywords.maxNonParmSQL]                = "maxNonParmSQL";
            tmp[(int)Keywords.sqlLiteralSubstitution]       = "sqlLiteralSubstitution";
            tmp[(int)Keywords.traceLevel]                   = "traceLevel";
            tmp[(int)Keywords.propertiesGroupId]            = "propertiesGroupId";
            tmp[(int)Keywords.pureQueryXmlRepository]       = "pureQueryXmlRepository";
            tmp[(int)Keywords.repositoryRequired]           = "repositoryRequired";
            tmp[(int)Keywords.ClientCorrelationToken]       = "ClientCorrelationToken";
            tmp[(int)Keywords.EnableEFCaseSensitivity]      = "EnableEFCaseSensitivity";
            tmp[(int)Keywords.CurrentFunctionPath]          = "CurrentFunctionPath";
            tmp[(int)Keywords.SSLServerCertificate]        = "SSLServerCertificate";
            tmp[(int)Keywords.Db2dumpSQLCodes]             = "Db2dumpSQLCodes";
            tmp[(int)Keywords.Db2DumpSQLCodesInterval]     = "Db2DumpSQLCodesInterval";
            tmp[(int)Keywords.LibraryList]                 = "LibraryList";
            tmp[(int)Keywords.FetchBufferSize]             = "FetchBufferSize";
            tmp[(int)Keywords.TLSVersion]                  = "TLSVersion";

            // Slots that are never assigned would stay null and show up as null entries in Keys.
            return tmp;
        }

        /// <summary>
        /// Maps every accepted spelling of a keyword, canonical names and aliases alike, to its
        /// Keywords value. GetIndex, Remove, ShouldSerialize, TryGetValue and ContainsKey all look
        /// keywords up here.
        /// </summary>
        private static Dictionary<string, Keywords> InitHash()
        {
            // The comparer is InvariantCultureIgnoreCase, so "DATABASE" and "database" both find
            // Keywords.Database. The capacity of 89 plus 15 matches the 104 Add calls below, since
            // 15 of them are aliases. This call reads _validKeywords.Length, so _validKeywords
            // must be declared above _keywords for the static initializers to run in that order.
            Dictionary<string, Keywords> hash = new Dictionary<string, Keywords>(DB2ConnectionStringBuilder._validKeywords.Length + 15, StringComparer.InvariantCultureIgnoreCase);

            hash.Add("Database",                  Keywords.Database);
            // Three spellings map to User_ID: "UserID", "User ID" and "uid". Whichever one a
            // caller uses, the UserID setter stores the value under "User ID".
            hash.Add("UserID",                    Keywords.User_ID);
            hash.Add("User ID",                   Keywords.User_ID);
            hash.Add("uid",                       Keywords.User_ID);
            hash.Add("Password",                  Keywords.Password);
            // "pwd" is an alias of Password. Removing by "pwd" takes the canonical "Password"
            // entry out of the base store.
            hash.Add("pwd",                       Keywords.Password);
            hash.Add("Server",                    Keywords.Server);
            hash.Add("Connection Lifetime",       Keywords.ConnectionLifetime);
            hash.Add("Connection Reset",          Keywords.ConnectionReset);
            hash.Add("Enlist",                    Keywords.Enlist);
            hash.Add("Max Pool Size",             Keywords.MaxPoolSize);
            hash.Add("Min Pool Size",             Keywords.MinPoolSize);
            // Both spellings map to PersistSecurityInfo; the setter writes the spaced form
            // "Persist Security Info".
            hash.Add("PersistSecurityInfo",       Keywords.PersistSecurityInfo);
            hash.Add("Persist Security Info",     Keywords.PersistSecurityInfo);
            hash.Add("ConnStrPwdEncrypt",         Keywords.ConnStrPwdEncrypt);
            hash.Add("EnsureDefaultDFRM",         Keywords.EnsureDefaultDFRM);
            hash.Add("Pooling",                   Keywords.Pooling);
            // Three aliases map to Connect_Timeout, and all of them store under "Connect Timeout".
            // Dictionary.Add throws on a duplicate key, and under this comparer a duplicate
            // differing only in case also counts, so such a mistake fails the type initializer.
            hash.Add("ConnectTimeout",            Keywords.Connect_Timeout);
            hash.Add("Connect Timeout",           Keywords.Connect_Timeout);
            hash.Add("Connection Timeout",        Keywords.Connect_Timeout);
            hash.Add("QueryTimeout",              Keywords.QueryTimeout);
            // The spaced alias "Query Timeout" is accepted on input, but the value is written back
            // as "QueryTimeout".
            hash.Add("Query Timeout",             Keywords.QueryTimeout);
            hash.Add("IsolationLevel",            Keywords.IsolationLevel);
            // "Isolation Level" is an input alias; the stored name is "IsolationLevel".
            hash.Add("Isolation Level",           Keywords.IsolationLevel);
            hash.Add("CurrentSchema",             Keywords.CurrentSchema);
            // "Current Schema" is an input alias; the stored name is "CurrentSchema".
            hash.Add("Current Schema",            Keywords.CurrentSchema);
            hash.Add("CLISchema",                 Keywords.CLISchema);
            hash.Add("SysSchema",                 Keywords.SysSchema);
            hash.Add("DBName",                    Keywords.DBName);
            hash.Add("TableType",                 Keywords.TableType);
            hash.Add("SchemaList",                Keywords.SchemaList);
            hash.Add("MapDate",                   Keywords.MapDate);
            hash.Add("MapTime",                   Keywords.MapTime);
            hash.Add("MapTimestamp",              Keywords.MapTimestamp);
            hash.Add("StaticLatch",               Keywords.StaticLatch);
            hash.Add("Graphic",                   Keywords.Graphic);
            hash.Add("ConvertToLong",             Keywords.ConvertToLong);
            hash.Add("Authentication",            Keywords.Authentication);
            hash.Add("Instance",                  Keywords.Instance);
            hash.Add("Interrupt",                 Keywords.Interrupt);
            hash.Add("ServerType",                Keywords.ServerType);
            hash.Add("HostVarParameters",         Keywords.HostVarParameters);
            hash.Add("ClientEncAlg",              Keywords.ClientEncAlg);
            hash.Add("DelimIdent",                Keywords.DelimIdent);
            hash.Add("TrustedContextSystemUserID", Keywords.TrustedContextSystemUserID);
            // Each trusted-context keyword takes three spellings: the compact name, a spaced form
            // and a short form. This line and the two below are the three spellings for the system
            // user ID.
            hash.Add("Trusted Context System User ID", Keywords.TrustedContextSystemUserID);
            hash.Add("tcsuid", Keywords.TrustedContextSystemUserID);
            hash.Add("TrustedContextSystemPassword", Keywords.TrustedContextSystemPassword);
            // Three spellings map to the trusted-context system password, which PerformAction
            // masks as "******" in its trace entry.
            hash.Add("Trusted Context System Password", Keywords.TrustedContextSystemPassword);
            hash.Add("tcspwd", Keywords.TrustedContextSystemPassword);
            hash.Add("TrustedContextUserRegistryName", Keywords.TrustedContextUserRegistryName);
            // Three spellings map to the trusted-context user registry name; the property itself
            // is hidden from browsers.
            hash.Add("Trusted Context User Registry Name", Keywords.TrustedContextUserRegistryName);
            hash.Add("tcurn", Keywords.TrustedContextUserRegistryName);
            hash.Add("Security",                 Keywords.Security);
            hash.Add("SSLClientKeystoredb",      Keywords.SSLClientKeystoredb);
            hash.Add("SSLClientKeystash",        Keywords.SSLClientKeystash);
            hash.Add("SSLClientLabel",           Keywords.SSLClientLabel);
            // Every keyword from here down has a single spelling equal to its canonical name.
            hash.Add("SSLClientKeystoreDBPassword", Keywords.SSLClientKeystoreDBPassword);
            hash.Add("ConcurrentAccessResolution", Keywords.ConcurrentAccessResolution);
            hash.Add("executionMode",            Keywords.executionMode);
            hash.Add("captureMode",              Keywords.captureMode);
            hash.Add("pureQueryXML",             Keywords.pureQueryXML);
            hash.Add("traceFile",                Keywords.traceFile);
            hash.Add("CodePage",                 Keywords.CodePage);
            hash.Add("WalletID",                 Keywords.WalletID);
            hash.Add("WalletPwd",                Keywords.WalletPwd);
            hash.Add("StatementConcentrator",    Keywords.StatementConcentrator);
            hash.Add("DisableCursorHold",        Keywords.DisableCursorHold);
            hash.Add("RetrieveXmlInBinaryFormat", Keywords.RetrieveXmlInBinaryFormat);
            hash.Add("SkipSynonymProcessing",   Keywords.SkipSynonymProcessing);
            hash.Add("DB2Explain",               Keywords.DB2Explain);
            hash.Add("ClientAccountingString",   Keywords.ClientAccountingString);
            hash.Add("ClientApplicationName",    Keywords.ClientApplicationName);
            hash.Add("ClientUserID",             Keywords.ClientUserID);
            hash.Add("ClientWorkstationName",    Keywords.ClientWorkstationName);
            hash.Add("ProgramId",                Keywords.ProgramId);
            hash.Add("ProgramName",              Keywords.ProgramName);
            hash.Add("SessionTimeZone",          Keywords.SessionTimeZone);
            hash.Add("FitHighPrecisionType",     Keywords.FitHighPrecisionType);
            hash.Add("TargetPrincipal",          Keywords.TargetPrincipal);
            hash.Add("RetryParameterBindingOnError", Keywords.RetryParameterBindingOnError);
            hash.Add("ConnectNodeNumber",            Keywords.ConnectNodeNumber);
            hash.Add("CurrentPackageSet",            Keywords.CurrentPackageSet);
            hash.Add("InternalProperty9",            Keywords.InternalProperty9);
            hash.Add("CurrentSQLID",                 Keywords.CurrentSQLID);
            hash.Add("NewPWD",                       Keywords.NewPWD);
            hash.Add("allowDynamicSQL",              Keywords.allowDynamicSQL);
            hash.Add("capturedOnly",                 Keywords.capturedOnly);
            hash.Add("enableDynamicSQLReplacement",  Keywords.enableDynamicSQLReplacement);
            hash.Add("maxNonParmSQL",                Keywords.maxNonParmSQL);
            hash.Add("sqlLiteralSubstitution",       Keywords.sqlLiteralSubstitution);
            hash.Add("traceLevel",                   Keywords.traceLevel);
            hash.Add("propertiesGroupId",            Keywords.propertiesGroupId);
            hash.Add("pureQueryXmlRepository",       Keywords.pureQueryXmlRepository);
            hash.Add("repositoryRequired",           Keywords.repositoryRequired);
            hash.Add("ClientCorrelationToken",       Keywords.ClientCorrelationToken);
            hash.Add("EnableEFCaseSensitivity",      Keywords.EnableEFCaseSensitivity);
            hash.Add("CurrentFunctionPath",          Keywords.CurrentFunctionPath);
            hash.Add("SSLServerCertificate",        Keywords.SSLServerCertificate);
            hash.Add("Db2dumpSQLCodes",             Keywords.Db2dumpSQLCodes);
            hash.Add("Db2DumpSQLCodesInterval",     Keywords.Db2DumpSQLCodesInterval);
            hash.Add("LibraryList",                 Keywords.LibraryList);
            hash.Add("FetchBufferSize",             Keywords.FetchBufferSize);
            hash.Add("TLSVersion",                  Keywords.TLSVersion);
            // The finished map is stored once in the static _keywords field and shared by all
            // instances.
            return hash;
        }

        /// <summary>
        /// Passing a null string to the other constructor skips connection-string parsing, so a
        /// builder made this way holds only the field defaults.
        /// </summary>
        public DB2ConnectionStringBuilder() : this((string)null) {
            // Each trace call in this class is guarded by two checks. The first skips tracing once
            // runtime shutdown has begun. The second asks DB2Trace whether tracing is on.
            if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn()){
                DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DB2ConnectionStringBuilder);
            }
            // The chained constructor has already set this flag, so by this point it is true
            // either way.
            _bDoneConstructor = true;
            if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn()){
                DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DB2ConnectionStringBuilder);
            }
        }

        /// <summary>
        /// Field initializers give each keyword its starting value. PerformAction's reset branch
        /// sets most of them to the same value; _LibraryList, which resets to null, is the
        /// exception, and the LibraryList getter reads back "" either way. Pool sizes start at 0.
        /// </summary>
        private int _MinPoolSize = 0;
        private int _MaxPoolSize = 0;
        private int _ConnectTimeout = 0;
        /// <summary>
        /// Connection lifetime starts at 60, and reset restores 60. The setter accepts -1 and any
        /// larger value.
        /// </summary>
        private int _ConnectionLifetime = 60;
        private bool _ConnectionReset = false;
        /// <summary>
        /// Pooling and Enlist start as true, so a builder with no keywords reports both enabled.
        /// </summary>
        private bool _Pooling = true;
        private bool _Enlist = true;
        private bool _PersistSecurityInfo = false;
        /// <summary>
        /// Starts true and is hidden from property browsers; reset restores true.
        /// </summary>
        private bool _ConnStrPwdEncrypt = true;
        private bool _EnsureDefaultDFRM = false;
        /// <summary>
        /// The starting value of -1 cannot be set back through the QueryTimeout setter, which
        /// rejects negatives. -1 therefore appears only as the initial value or after a reset.
        /// </summary>
        private int _QueryTimeout = -1;
        private int _MapDate = 0;
        private int _MapTime = 0;
        private int _MapTimestamp = 0;
        private int _StaticLatch = 0;
        private int _Graphic = 0;
        private int _ConvertToLong = 0;
        private int _Interrupt = 0;
        /// <summary>
        /// Unlike the first group of string fields, these start as "" rather than null, and most of
        /// them also reset to "".
        /// </summary>
        private string _ServerType = "";
        private bool _HostVarParameters = false;
        /// <summary>
        /// Records whether Authentication was set through its own setter. Remove clears it, and
        /// when ClientEncAlg is removed the flag decides whether Authentication is removed too.
        /// </summary>
        private bool bManSet_Authentication = false;
        /// <summary>
        /// DelimIdent starts true and resets to true.
        /// </summary>
        private bool _DelimIdent = true;
        private string _TrustedContextSystemUserID = "";
        private string _TrustedContextSystemPassword = "";
        private string _TrustedContextUserRegistryName = "";
        private string _Security = "";
        private string _SSLClientKeystoredb = "";
        private string _SSLClientKeystash = "";
        private string _SSLClientLabel = "";
        private string _SSLClientKeystoreDBPassword = "";
        private string _ConcurrentAccessResolution = "";
        /// <summary>
        /// Starts as "DYNAMIC" and resets to "DYNAMIC"; the setter does not check the text.
        /// </summary>
        private string _executionMode = "DYNAMIC";
        /// <summary>
        /// Starts as "OFF" and resets to "OFF".
        /// </summary>
        private string _captureMode = "OFF";
        private string _pureQueryXML = "";
        private string _traceFile = "";
        private int _CodePage = 0;
        private string _WalletID = "";
        private string _WalletPwd = "";
        private string _StatementConcentrator = "";
        private bool _DisableCursorHold = false;
        private bool _RetrieveXmlInBinaryFormat = false;
        /// <summary>
        /// SkipSynonymProcessing starts true and resets to true.
        /// </summary>
        private bool _SkipSynonymProcessing = true;
        private string _DB2Explain = "";
        private string _ClientAccountingString = "";
        private string _ClientApplicationName = "";
        private string _ClientUserID = "";
        private string _ClientWorkstationName = "";
        private string _ProgramId = "";
        private string _ProgramName = "";
        private string _SessionTimeZone = "";
        /// <summary>
        /// Kept as an enum rather than text. The FitHighPrecisionType property converts between the
        /// two through nmpUtils, and reset returns the field to UnInitialized.
        /// </summary>
        private CS_FitHighPrecisionType _FitHighPrecisionType = CS_FitHighPrecisionType.UnInitialized;
        private string _TargetPrincipal = "";
        /// <summary>
        /// Starts true and resets to true.
        /// </summary>
        private bool _RetryParameterBindingOnError = true;
        private int _ConnectNodeNumber = 0;
        private string _CurrentPackageSet = "";
        private string _InternalProperty9 = "";
        private string _CurrentSQLID = "";
        private string _NewPWD = "";
        private bool _allowDynamicSQL = false;
        private bool _capturedOnly = false;
        private bool _enableDynamicSQLReplacement = false;
        /// <summary>
        /// Starts at -1, and the setter accepts any int, including other negatives.
        /// </summary>
        private int _maxNonParmSQL = -1;
        /// <summary>
        /// Starts as "NOT_SET". Values that arrive through the indexer are upper-cased before they
        /// reach the setter.
        /// </summary>
        private string _sqlLiteralSubstitution = "NOT_SET";
        /// <summary>
        /// Starts as "OFF" and resets to "OFF".
        /// </summary>
        private string _traceLevel = "OFF";
        private string _propertiesGroupId = "";
        private string _pureQueryXmlRepository = "";
        private string _repositoryRequired = "";
        private bool _EnableEFCaseSensitivity = false;
        private string _ClientCorrelationToken = "";
        private string _CurrentFunctionPath = "";
        private string _SSLServerCertificate = "";
        private string _Db2dumpSQLCodes = "";
        private string _Db2DumpSQLCodesInterval = "";
        private string _LibraryList = "";
        /// <summary>
        /// Starts as "128K" and resets to "128K"; the setter stores any non-null text without
        /// checking it.
        /// </summary>
        private string _FetchBufferSize = "128K";
        private string _TLSVersion = "";

        /// <summary>
        /// Constructor of the <see cref="DB2ConnectionStringBuilder"/> object.
        /// By default the <see cref="DB2ConnectionStringBuilder.Server"/> 
        /// is the empty string.
        /// The <see cref="DB2ConnectionStringBuilder.UserID"/> and <see cref="DB2ConnectionStringBuilder.Password"/> are also the empty string.
        /// </summary>
        public DB2ConnectionStringBuilder(string connectionString) {
            // The raw string is passed through DB2Connection.RemoveConnectionStringPassword before
            // it is traced.
            if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn()){
                DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DB2ConnectionStringBuilder, DB2Connection.RemoveConnectionStringPassword(connectionString, true));
            }
            // A null or empty string leaves every keyword at its field default and the base store
            // empty.
            if(((null != connectionString)) && 
                (0 < connectionString.Length)) { 
                // The base ConnectionString setter parses the pairs and writes each one through
                // this class's indexer. Every keyword therefore goes through GetIndex and its
                // property setter, and an unknown or invalid keyword throws here.
                ConnectionString = connectionString;
            }
            
            // Only after parsing is done is Clear allowed to reset the typed fields.
            _bDoneConstructor = true;
            if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn()){
                DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DB2ConnectionStringBuilder);
            }
        }
        /// <summary>
        /// Indexer over keyword names. Reading returns the typed value, or its default if the
        /// keyword was never set, rather than the stored text. Writing routes through the matching
        /// property setter.
        /// </summary>
        public override object this[string keyword] {
            get {
                if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Item_Get, keyword);
                }

                // GetIndex throws for a null or unknown keyword, so the indexer never returns null
                // for a missing key. For example, this["uid"] returns UserID as a string, and ""
                // if the user ID is unset.
                object ret = GetKeywordValue(GetIndex(keyword));
                if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Item_Get);
                }

                return ret;
            }
            set { 
                if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Item_Set, keyword);
                }

                // A null value is treated as a request to remove the keyword, which also resets
                // its field; anything else is converted and validated by the property setter.
                if (value != null) {
                    // The keyword is not trimmed here, so this[" Database"] throws, while
                    // TryGetValue(" Database", ...) succeeds.
                    Keywords index = GetIndex(keyword);
                    // PerformAction calls the property setter. That setter writes the base store
                    // under the canonical name and then the field, so an alias like "pwd" ends up
                    // stored as "Password".
                    PerformAction(index, value, ActionType.SetKeyword);
                } else { 
                    // Remove's result is discarded, so setting null for an unknown keyword does
                    // nothing and does not throw.
                    Remove(keyword);
                }

                if (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Item_Set);
                }
            }
        }

       
        /// <summary>
        /// The class-level DefaultProperty attribute names this property. The field starts null and
        /// resets to null, the getter turns null into "", and "Database" is its only accepted
        /// spelling.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Source")]
        [DisplayName("Database")]
        [ResDescription("DB2ConnectionStringBuilder_Database")]
        [RefreshProperties(RefreshProperties.All)]
        public String Database
        {

            get
            {
                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Database_Get);
                }

                // A null field reads back as "", which is also what GetKeywordValue returns for
                // Database.
                string szRet = (null!=_Database?_Database:"");

                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Database_Get, szRet);
                }

                return szRet;
            }

            set
            {
                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn())
                {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Database_Set, value);
                }
                // SetValue throws for null before the field is assigned, so a rejected null leaves
                // both the base store and _Database unchanged.
                SetValue("Database", value);
                _Database = value;
                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Database_Set);
                }
            }
        }

        /// <summary>
        /// Accepted as "UserID", "User ID" or "uid" and stored as "User ID". The field is null
        /// until set, and reads back as "" when null.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [DisplayName("UserID")]
        [ResDescription("DB2ConnectionStringBuilder_UserID")]
        [RefreshProperties(RefreshProperties.All)]
        public String UserID
        {
            get 
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_UserID_Get);
                }
                string szRet =  (null != _UserID?_UserID: "");

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_UserID_Get, szRet);
                }

                return szRet;
            }

            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    // PDEntryArg is used here instead of PDEntry, and the value is traced
                    // unmasked.
                    DB2Trace.PDEntryArg(DB2TraceId.TraceDB2ConnectionStringBuilderClass_UserID_Set, value);
                }

                // The spaced canonical name is what Remove and ShouldSerialize look for, because
                // both map aliases through _keywords to _validKeywords.
                SetValue("User ID", value);
                _UserID = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) { 
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_UserID_Get);
                }
            }
        }

        /// <summary>
        /// Accepted as "Password" or "pwd". PasswordPropertyText(true) makes property grids show
        /// the value masked, and the accessors trace "******" in place of the value.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [DisplayName("Password")]
        [ResDescription("DB2ConnectionStringBuilder_Password")]
        [PasswordPropertyText(true)]
        [RefreshProperties(RefreshProperties.All)]
        public String Password
        {
            get { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    // Entry and exit are traced together before the return, with a masked value,
                    // so the password never reaches the trace.
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Password_Get);
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Password_Get, "******");
                }

            	// A null field reads as "", so an unset password is indistinguishable from an
            	// empty one here.
            	return (null != _Password?_Password: "");
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    // The value is masked in the trace but stored in clear text in both the base
                    // store and the field.
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Password_Set, "******");
                }

                SetValue("Password", value);
                _Password = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Password_Set); 
                }
            }
        }


        /// <summary>
        /// Falls under the same category as Database. The field is null until set and reads as ""
        /// through the getter.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Source")]
        [DisplayName("Server")]
        [ResDescription("DB2ConnectionStringBuilder_Server")]
        [RefreshProperties(RefreshProperties.All)]
        public String Server
        {
            get { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Server_Get);
                    // The exit trace logs _Server as it is, which may be null, before the getter
                    // substitutes "".
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Server_Get, _Server);
                }

                return (null != _Server?_Server: ""); 
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Server_Set, value);
                }
                SetValue("Server", value);
                _Server = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Server_Set);
                }
            }
        }


        /// <summary>
        /// Starts true and resets to true. Text such as "yes", "on", "1" or "false" is accepted
        /// through the indexer by ConvertToBoolean.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
        [DisplayName("Pooling")]
        [ResDescription("DB2ConnectionStringBuilder_Pooling")]
        [RefreshProperties(RefreshProperties.All)]
        public bool Pooling
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Pooling_Get);
                }
                
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Pooling_Get, _Pooling);
                }
                    
                return _Pooling;
            }
            
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Pooling_Set, value);
                }
                // The bool overload of SetValue stores "True" or "False" in the base store.
                SetValue("Pooling", value);
                _Pooling = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Pooling_Set);
                }
            }
        }


        /// <summary>
        /// Min Pool Size starts at 0. Negative values are rejected, and the setter does not compare
        /// the value with MaxPoolSize.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
        [DisplayName("Min Pool Size")]
        [ResDescription("DB2ConnectionStringBuilder_MinPoolSize")]
        [RefreshProperties(RefreshProperties.All)]
        public int MinPoolSize
        {
            get {
                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MinPoolSize_Get);
                }

                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MinPoolSize_Get, _MinPoolSize);
                }

                return _MinPoolSize;
            }
            set {
                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MinPoolSize_Set, value);
                }
    	        // A negative value throws before anything is written, so both the base store and
    	        // the field keep their earlier values.
    	        if (value < 0) throw ADP.InvalidConnectionOption("Min Pool Size");
                // The int overload of SetValue formats with a null provider, which means the
                // current culture's number format.
                SetValue("Min Pool Size", value);
                _MinPoolSize = value;
                
                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MinPoolSize_Set);
                }
            }
        }

        /// <summary>
        /// Max Pool Size starts at 0, and resets to 0. Negative values are rejected; 0 is accepted.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
        [DisplayName("Max Pool Size")]
        [ResDescription("DB2ConnectionStringBuilder_MaxPoolSize")]
        [RefreshProperties(RefreshProperties.All)]
        public int MaxPoolSize
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MaxPoolSize_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MaxPoolSize_Get, _MaxPoolSize);
                }
                return _MaxPoolSize;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MaxPoolSize_Set, value);
                }

    	        // For example, -5 throws here, while 0 and 100 are both stored.
    	        if (value < 0) throw ADP.InvalidConnectionOption("Max Pool Size");
                SetValue("Max Pool Size", value);
                _MaxPoolSize = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MaxPoolSize_Set);
                }
            }
        }

        /// <summary>
        /// A bool that starts false and resets to false; the setter traces its argument with
        /// PDEntryArg.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
        [DisplayName("Connection Reset")]
        [ResDescription("DB2ConnectionStringBuilder_ConnectionReset")]
        [RefreshProperties(RefreshProperties.All)]
        public bool ConnectionReset
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnectionReset_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnectionReset_Get, _ConnectionReset);
                }
                    
                return _ConnectionReset;
            }

            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntryArg(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnectionReset_Set, value);
                }

                SetValue("Connection Reset", value);
                _ConnectionReset = value;


                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnectionReset_Set);
                }
            }
        }

        /// <summary>
        /// The property is spelled ConnectionLifeTime, but the keyword is "Connection Lifetime".
        /// The value starts at 60, and reset restores 60.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
        [DisplayName("Connection Lifetime")]
        [ResDescription("DB2ConnectionStringBuilder_ConnectionLifetime")]
        [RefreshProperties(RefreshProperties.All)]
        public int ConnectionLifeTime
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnectionLifetime_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnectionLifetime_Get, _ConnectionLifetime);
                } 

                return _ConnectionLifetime;
            }

            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnectionLifetime_Set, value);
                }
    	        // The bound is -1, not 0, so -1 is stored while -2 throws.
    	        if (value < -1) throw ADP.InvalidConnectionOption("Connection Lifetime");
                SetValue("Connection Lifetime", value);
                _ConnectionLifetime = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnectionLifetime_Set);
                }
            }
        }

        /// <summary>
        /// Hidden from property browsers. Enlist starts true and resets to true.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Pooling")]
        [Browsable(false)]
        [DisplayName("Enlist")]
        [ResDescription("DB2ConnectionStringBuilder_Enlist")]
        [RefreshProperties(RefreshProperties.All)]
        public bool Enlist
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Enlist_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Enlist_Get, _Enlist);
                }

                return _Enlist;
            }

            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntryArg(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Enlist_Set, value);
                }
                SetValue("Enlist", value);
                _Enlist = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Enlist_Set);
                }
            }
        }

        /// <summary>
        /// Accepted as "PersistSecurityInfo" or "Persist Security Info" and stored with spaces,
        /// though the display name has none. Starts false.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [DisplayName("PersistSecurityInfo")]
        [ResDescription("DB2ConnectionStringBuilder_PersistSecurityInfo")]
        [RefreshProperties(RefreshProperties.All)]
        public bool PersistSecurityInfo {
            get {
                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_PersistSecurityInfo_Get);
                }

                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_PersistSecurityInfo_Get, _PersistSecurityInfo);
                }

                return _PersistSecurityInfo;
            }

            set {
                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn())
                {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_PersistSecurityInfo_Set, value);
                }
                SetValue("Persist Security Info", value);
                _PersistSecurityInfo = value;
                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_PersistSecurityInfo_Set);
                }
            }
        }

        /// <summary>
        /// Has no category or description and is hidden from property browsers. Starts true, and
        /// reset restores true.
        /// </summary>
        [Browsable(false)]
        public bool ConnStrPwdEncrypt
        {
            get
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnStrPwdEncrypt_Get);
                }
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnStrPwdEncrypt_Get, _ConnStrPwdEncrypt);
                }

                return _ConnStrPwdEncrypt;
            }
            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnStrPwdEncrypt_Set, value);
                }
                SetValue("ConnStrPwdEncrypt", value);
                _ConnStrPwdEncrypt = value;
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnStrPwdEncrypt_Set);
                }
            }
        }

        /// <summary>
        /// A bool that starts false and resets to false; the only spelling is "EnsureDefaultDFRM".
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("EnsureDefaultDFRM")]
        [ResDescription("DB2ConnectionStringBuilder_EnsureDefaultDFRM")]
        [RefreshProperties(RefreshProperties.All)]
        public bool EnsureDefaultDFRM
        {
            get
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_EnsureDefaultDFRM_Get);
                }
                
                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_EnsureDefaultDFRM_Get, _EnsureDefaultDFRM);
                }

                return _EnsureDefaultDFRM;
            }
            set
            {
                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_EnsureDefaultDFRM_Set, value);
                }

                SetValue("EnsureDefaultDFRM", value);
                _EnsureDefaultDFRM = value;

                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_EnsureDefaultDFRM_Set);
                }
            }
        }


        /// <summary>
        /// Accepted as "ConnectTimeout", "Connect Timeout" or "Connection Timeout" and stored as
        /// "Connect Timeout". The value starts at 0, and setting it directly requires 0 to 32767.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("Connect Timeout")]
        [ResDescription("DB2ConnectionStringBuilder_ConnectionTimeout")]
        [RefreshProperties(RefreshProperties.All)]
        public int Connect_Timeout {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnectTimeout_Get);
                }
                
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnectTimeout_Get, _ConnectTimeout);
                }

                return _ConnectTimeout;
            }

            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnectTimeout_Set, value);
                }

                // The upper bound is short.MaxValue, so 32767 is accepted and 32768 throws.
                if (value < 0 || value > short.MaxValue) {
                    throw ADP.InvalidConnectionOption("Connect Timeout");
                }
                SetValue("Connect Timeout", value);
                _ConnectTimeout = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnectTimeout_Set);
                }
            }
        }

        /// <summary>
        /// Accepted as "QueryTimeout" or "Query Timeout". Any value of 0 or more is accepted, while
        /// the default and reset value is -1.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("QueryTimeout")]
        [ResDescription("DB2ConnectionStringBuilder_QueryTimeout")]
        [RefreshProperties(RefreshProperties.All)]
        public int QueryTimeout {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_QueryTimeout_Get);
                }
                
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_QueryTimeout_Get, _QueryTimeout);
                }

                return _QueryTimeout;
            }
            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_QueryTimeout_Set, value);
                }

                // 0 passes this check, so 0 is the lowest value that can be set.
                if (value < 0)
                {
                    throw ADP.InvalidConnectionOption("QueryTimeout");
                }
                SetValue("QueryTimeout", value);
                _QueryTimeout = value;
                
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_QueryTimeout_Set);
                }
            }
        }

        /// <summary>
        /// Accepted as "IsolationLevel" or "Isolation Level". The text is not validated, null reads
        /// as "", and reset sets null.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("IsolationLevel")]
        [ResDescription("DB2ConnectionStringBuilder_IsolationLevel")]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(true)]
        public string IsolationLevel
        {
            get
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_IsolationLevel_Get);
                }
         
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_IsolationLevel_Get, _IsolationLevel);
                }

                return (null != _IsolationLevel ? _IsolationLevel : "");
            }

            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_IsolationLevel_Set, value);
                }
                // Any non-null text is stored as given, including an empty string.
                SetValue("IsolationLevel", value);
                _IsolationLevel = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_IsolationLevel_Set);
                }
            }
        }

        /// <summary>
        /// Accepted as "CurrentSchema" or "Current Schema". Null until set, reads as "", and reset
        /// sets null.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("CurrentSchema")]
        [ResDescription("DB2ConnectionStringBuilder_CurrentSchema")]
        [RefreshProperties(RefreshProperties.All)]
        public String CurrentSchema
        {   
            get 
            { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CurrentSchema_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CurrentSchema_Get, _CurrentSchema);
                }

                return (null != _CurrentSchema?_CurrentSchema: ""); 
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CurrentSchema_Set, value);
                }
                SetValue("CurrentSchema", value);
                _CurrentSchema = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CurrentSchema_Set);
                }
            }
        }

        /// <summary>
        /// A plain string with one spelling; null reads as "", and reset sets null.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
        [DisplayName("CLISchema")]
        [ResDescription("DB2ConnectionStringBuilder_CLISchema")]
        [RefreshProperties(RefreshProperties.All)]
        public String CLISchema
        {    
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CLISchema_Get);
                }
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CLISchema_Get, _CLISchema);
                }

                return (null != _CLISchema?_CLISchema: ""); 
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CLISchema_Set, value);
                }
                SetValue("CLISchema", value);
                _CLISchema= value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CLISchema_Set);
                }
            }
        }

        /// <summary>
        /// Like CLISchema: a single spelling, reads "" for null, and resets to null.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
        [DisplayName("SysSchema")]
        [ResDescription("DB2ConnectionStringBuilder_SysSchema")]
        [RefreshProperties(RefreshProperties.All)]
        public String SysSchema
        {
            get { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SysSchema_Get);
                }
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SysSchema_Get, _SysSchema);
                }

                return (null != _SysSchema?_SysSchema: ""); 
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SysSchema_Set, value);
                }

                SetValue("SysSchema", value);
                _SysSchema = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) { 
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SysSchema_Set);
                }
            }
        }

        /// <summary>
        /// A single spelling, reads "" for null, and resets to null; it is separate from Database
        /// and is not kept in step with it.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
        [DisplayName("DBName")]
        [ResDescription("DB2ConnectionStringBuilder_DBName")]
        [RefreshProperties(RefreshProperties.All)]
        public String DBName
        {            
            get { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DBName_Get);
                }
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DBName_Get, _DBName);
                }

                return (null != _DBName?_DBName: "");
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DBName_Set, value);
                }

                SetValue("DBName", value);
                _DBName = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DBName_Set); 
                }
            }
        }

        /// <summary>
        /// Hidden from property browsers; otherwise the same pattern of reading "" for null and
        /// resetting to null.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
        [DisplayName("TableType")]
        [ResDescription("DB2ConnectionStringBuilder_TableType")]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(false)]
        public String TableType
        {          
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) { 
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TableType_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TableType_Get, _TableType);
                } 
                        
                return (null != _TableType?_TableType: ""); 
            }
            set { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TableType_Set, value);
                }
                SetValue("TableType", value);
                _TableType = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) { 
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TableType_Set);                }
            }
        }

        /// <summary>
        /// Explicitly browsable. Reads "" for null and resets to null.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
        [DisplayName("SchemaList")]
        [ResDescription("DB2ConnectionStringBuilder_SchemaList")]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(true)]
        public String SchemaList
        {
            get { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SchemaList_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SchemaList_Get, _SchemaList);
                }
                
                return (null != _SchemaList?_SchemaList: ""); 
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SchemaList_Set, value);
                }
                SetValue("SchemaList", value);
                _SchemaList = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SchemaList_Set);
                }
            }
        }

		/// <summary>
		/// Starts as "" but resets to null; the getter and GetKeywordValue both return "" in either
		/// case.
		/// </summary>
		[ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
		[DisplayName("LibraryList")]
		[ResDescription("DB2ConnectionStringBuilder_LibraryList")]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(true)]
		public String LibraryList
		{
			get 
			{ 
				if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) { 
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_LibraryList_Get);
                }

				if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_LibraryList_Get, _LibraryList);
                }

				return (null != _LibraryList?_LibraryList: ""); 
			}
			set 
			{ 
				if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_LibraryList_Set, value);
                }
				SetValue("LibraryList", value);
				_LibraryList = value;

				if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_LibraryList_Set);
                }
			}
		}

        /// <summary>
        /// Hidden from browsers. Only 0, 1 or 2 are accepted, and the value starts at 0 and resets
        /// to 0.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
        [DisplayName("MapDate")]
        [ResDescription("DB2ConnectionStringBuilder_MapDate")]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(false)]
        public int MapDate
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MapDate_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MapDate_Get, _MapDate);
                }

                return _MapDate;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MapDate_Set, value);
                }
                // Any value other than 0, 1 or 2 throws; for example, 3 and -1 are both rejected
                // before anything is written.
                if ((value != 1) && (value != 2)&& (value != 0)) { throw ADP.InvalidConnectionOption("MapDate"); }
                SetValue("MapDate", value);
                _MapDate = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MapDate_Set);
                }
            }
        }
        /// <summary>
        /// Same rule as MapDate: only 0, 1 or 2 are accepted, starting at 0.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
        [DisplayName("MapTime")]
        [ResDescription("DB2ConnectionStringBuilder_MapTime")]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(false)]
        public int MapTime
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MapTime_Get);
                }
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MapTime_Get, _MapTime);
                }

                return _MapTime;
            }
            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MapTime_Set, value);
                }
                // The same three-value check as MapDate, with MapTime as the option name in the
                // exception.
                if ((value != 1) && (value != 2)&& (value != 0)) { throw ADP.InvalidConnectionOption("MapTime"); }
                SetValue("MapTime", value);
                _MapTime = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MapTime_Set);
                }
            }
        }

        /// <summary>
        /// Same rule as MapDate and MapTime: only 0, 1 or 2, hidden from browsers, starting at 0.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_SchemaKeywords")]
        [Browsable(false)]
        [DisplayName("MapTimestamp")]
        [ResDescription("DB2ConnectionStringBuilder_MapTimestamp")]
        [RefreshProperties(RefreshProperties.All)]
        public int MapTimestamp
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MapTimestamp_Get);
                }
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MapTimestamp_Get, _MapTimestamp);
                }

                return _MapTimestamp;
            }
            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MapTimestamp_Set, value);
                }
                if ((value != 1) && (value != 2) && (value != 0)) { throw ADP.InvalidConnectionOption("MapTimestamp"); }
                SetValue("MapTimestamp", value);
                _MapTimestamp = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_MapTimestamp_Set);
                }
            }
        }

        /// <summary>
        /// An int with no range check that starts at 0 and resets to 0.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("StaticLatch")]
        [ResDescription("DB2ConnectionStringBuilder_StaticLatch")]
        [RefreshProperties(RefreshProperties.All)]
        public int StaticLatch
        {
            get
            { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_StaticLatch_Get);
                }
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_StaticLatch_Get, _StaticLatch);
                }

                return _StaticLatch;
            }
            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_StaticLatch_Set, value);
                }
                SetValue("StaticLatch", value);
                _StaticLatch = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_StaticLatch_Set);
                }
            }
        }

        /// <summary>
        /// An int with no range check that starts at 0 and resets to 0.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("Graphic")]
        [ResDescription("DB2ConnectionStringBuilder_Graphic")]
        [RefreshProperties(RefreshProperties.All)]
        public int Graphic
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Graphic_Get);
                }
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Graphic_Get, _Graphic);
                }

                return _Graphic;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Graphic_Set, value);
                }
                SetValue("Graphic", value);
                _Graphic = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Graphic_Set);
                }
            }
        }

        /// <summary>
        /// An int with no range check that starts at 0 and resets to 0.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("ConvertToLong")]
        [ResDescription("DB2ConnectionStringBuilder_ConvertToLong")]
        [RefreshProperties(RefreshProperties.All)]
        public int ConvertToLong
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConvertToLong_Get);
                }
                
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConvertToLong_Get, _ConvertToLong);
                }

                return _ConvertToLong;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConvertToLong_Set, value);
                }
                SetValue("ConvertToLong", value);
                _ConvertToLong = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConvertToLong_Set);
                }
            }
        }

        /// <summary>
        /// Linked to ClientEncAlg. Once a client encryption algorithm has been stored, this setter
        /// accepts only SERVER_ENCRYPT. Setting it here marks Authentication as explicitly chosen,
        /// and Remove uses that mark.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("Authentication")]
        [ResDescription("DB2ConnectionStringBuilder_Authentication")]
        [RefreshProperties(RefreshProperties.All)]
        public String Authentication
        {
            
            get { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Authentication_Get);
                }
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Authentication_Get, _Authentication);
                }
                // A null field reads as "", which is what the ClientEncAlg checks in PerformAction
                // test through Length.
                return (null != _Authentication?_Authentication: ""); 
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Authentication_Set, value);
                }
                // The test is on _ClientEncAlg being non-null, so even an empty stored
                // ClientEncAlg blocks any value other than SERVER_ENCRYPT. The match ignores case
                // by upper-casing with the invariant culture, so "server_encrypt" passes.
                if (_ClientEncAlg != null && !value.ToUpperInvariant().Equals("SERVER_ENCRYPT"))
                {
                    if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                        // Both conflicting values are traced before the exception, so the trace
                        // shows which pair was refused.
                        DB2Trace.PDData(DB2TraceId.TraceAllParms, "ClientEncAlg",
                            DB2TraceDataDirection.IN, _ClientEncAlg);
                        DB2Trace.PDData(DB2TraceId.TraceAllParms, "Authentication",
                            DB2TraceDataDirection.IN, value);
                    }
                    throw ADP.InvalidConnectionOption("Authentication");
                }
                SetValue("Authentication", value);
                _Authentication = value;
                // Set after both stores are written. A value set this way survives a later Remove
                // of ClientEncAlg, because Remove only cascades to Authentication when this flag
                // is false.
                bManSet_Authentication = true; //PQIPTC00400618
                
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Authentication_Set);
                }                
            }
        }

        /// <summary>
        /// A plain string that is null until set, reads as "", and resets to null.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("Instance")]
        [ResDescription("DB2ConnectionStringBuilder_Instance")]
        [RefreshProperties(RefreshProperties.All)]
        public String Instance
        {
            get { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Instance_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Instance_Get, _Instance);        
                }

                return (null != _Instance?_Instance: ""); 
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Instance_Set, value);
                }
                SetValue("Instance", value);
                _Instance = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Instance_Set);
                }
            }
        }
       
        /// <summary>
        /// An int with no range check that starts at 0 and resets to 0.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("Interrupt")]
        [ResDescription("DB2ConnectionStringBuilder_Interrupt")]
        [RefreshProperties(RefreshProperties.All)]
        public int Interrupt
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Interrupt_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Interrupt_Get, _Interrupt);
                }                    

                return _Interrupt;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Interrupt_Set, value);
                }
                SetValue("Interrupt", value);
                _Interrupt = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Interrupt_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "" and resets to ""; the getter returns the field without a null check, since
        /// the setter already rejects null.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Source")]
        [DisplayName("ServerType")]
        [ResDescription("DB2ConnectionStringBuilder_ServerType")]
        [RefreshProperties(RefreshProperties.All)]
        public String ServerType
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ServerType_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ServerType_Get, _ServerType);
                }

                return _ServerType; 
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ServerType_Set, value);
                }
                SetValue("ServerType", value);
                _ServerType = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ServerType_Set);
                }
            }
        }

        /// <summary>
        /// A bool that starts false and resets to false.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("HostVarParameters")]
        [ResDescription("DB2ConnectionStringBuilder_HostVarParameters")]
        [RefreshProperties(RefreshProperties.All)]
        public bool HostVarParameters
        {
            get { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_HostVarParameters_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_HostVarParameters_Get, _HostVarParameters);
                }

                return _HostVarParameters;
            }
            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_HostVarParameters_Set, value);
                }
                SetValue("HostVarParameters", value);
                _HostVarParameters = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_HostVarParameters_Set);
                }
            }
        }

        /// <summary>
        /// Setting this forces Authentication to SERVER_ENCRYPT. It is refused when Authentication
        /// already holds any other value, and removing either keyword can remove the other.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [DisplayName("ClientEncAlg")]
        [ResDescription("DB2ConnectionStringBuilder_ClientEncAlg")]
        [RefreshProperties(RefreshProperties.All)]
        public String ClientEncAlg
        {
            get { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientEncAlg_Get);
                }
                
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientEncAlg_Get, _ClientEncAlg);
                }

                return (null != _ClientEncAlg?_ClientEncAlg: ""); 
            }
            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientEncAlg_Set, value);
                }
                // This check compares ignoring case by ordinal rules, whereas the Authentication
                // setter upper-cases its value, so both sides accept SERVER_ENCRYPT in any case.
                if (_Authentication != null && !String.Equals(_Authentication, "SERVER_ENCRYPT", StringComparison.OrdinalIgnoreCase))
                {

                    if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                        DB2Trace.PDData(DB2TraceId.TraceAllParms, "ClientEncAlg",
                            DB2TraceDataDirection.IN, value);
                        DB2Trace.PDData(DB2TraceId.TraceAllParms, "Authentication",
                            DB2TraceDataDirection.IN, _Authentication);
                    }

                    throw ADP.InvalidConnectionOption("ClientEncAlg");
                }
                // The algorithm is written first, then Authentication is overwritten in both
                // stores. bManSet_Authentication is not touched, so an Authentication set only
                // this way is removed when ClientEncAlg is removed.
                SetValue("ClientEncAlg", value);
                _ClientEncAlg = value;
                SetValue("Authentication", "SERVER_ENCRYPT");  //Authentication=SERVER_ENCRYPT automatically
                _Authentication = "SERVER_ENCRYPT";

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientEncAlg_Set);
                }
            }
        }

        /// <summary>
        /// A bool that starts true and resets to true.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("DelimIdent")]
        [ResDescription("DB2ConnectionStringBuilder_DelimIdent")]
        [RefreshProperties(RefreshProperties.All)]
        public bool DelimIdent
        {
            get { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DelimIdent_Get);
                }
                
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DelimIdent_Get, _DelimIdent);
                }

                return _DelimIdent;
            }
            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DelimIdent_Set, value);
                }
                SetValue("DelimIdent", value);
                _DelimIdent = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DelimIdent_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "DYNAMIC", resets to "DYNAMIC", and is not validated. Its category groups it
        /// with the pureQuery keywords below.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("executionMode")]
        [ResDescription("DB2ConnectionStringBuilder_executionMode")]
        [RefreshProperties(RefreshProperties.All)]
        public string executionMode
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_executionMode_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_executionMode_Get, _executionMode);
                }

                return _executionMode;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_executionMode_Set, value);
                }
                SetValue("executionMode", value);
                _executionMode = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_executionMode_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "OFF" and resets to "OFF"; any non-null text is stored.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("captureMode")]
        [ResDescription("DB2ConnectionStringBuilder_captureMode")]
        [RefreshProperties(RefreshProperties.All)]
        public string captureMode
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_captureMode_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_captureMode_Get, _captureMode);
                }

                return _captureMode;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_captureMode_Set, value);
                }
                SetValue("captureMode", value);
                _captureMode = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_captureMode_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "", and any non-null text is stored without checking.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("pureQueryXML")]
        [ResDescription("DB2ConnectionStringBuilder_pureQueryXML")]
        [RefreshProperties(RefreshProperties.All)]
        public string pureQueryXML
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_pureQueryXML_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_pureQueryXML_Get, _pureQueryXML);
                }

                return _pureQueryXML;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_pureQueryXML_Set, value);
                }
                SetValue("pureQueryXML", value);
                _pureQueryXML = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_pureQueryXML_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "" and resets to "". This keyword is stored like the others and has no effect
        /// on the DB2Trace calls in this class.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("traceFile")]
        [ResDescription("DB2ConnectionStringBuilder_traceFile")]
        [RefreshProperties(RefreshProperties.All)]
        public string traceFile
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_traceFile_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_traceFile_Get, _traceFile);
                }

                return _traceFile;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_traceFile_Set, value);
                }
                SetValue("traceFile", value);
                _traceFile = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_traceFile_Set);
                }
            }
        }

        /// <summary>
        /// A bool that starts false and resets to false.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("allowDynamicSQL")]
        [ResDescription("DB2ConnectionStringBuilder_allowDynamicSQL")]
        [RefreshProperties(RefreshProperties.All)]
        public bool allowDynamicSQL
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_allowDynamicSQL_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_allowDynamicSQL_Get, _allowDynamicSQL);
                }

                return _allowDynamicSQL;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_allowDynamicSQL_Set, value);
                }
                SetValue("allowDynamicSQL", value);
                _allowDynamicSQL = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_allowDynamicSQL_Set);
                }
            }
        }

        /// <summary>
        /// A bool that starts false and resets to false.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("capturedOnly")]
        [ResDescription("DB2ConnectionStringBuilder_capturedOnly")]
        [RefreshProperties(RefreshProperties.All)]
        public bool capturedOnly
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_capturedOnly_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_capturedOnly_Get, _capturedOnly);
                }

                return _capturedOnly;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_capturedOnly_Set, value);
                }
                SetValue("capturedOnly", value);
                _capturedOnly = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_capturedOnly_Set);
                }
            }
        }

        /// <summary>
        /// A bool that starts false and resets to false.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("enableDynamicSQLReplacement")]
        [ResDescription("DB2ConnectionStringBuilder_enableDynamicSQLReplacement")]
        [RefreshProperties(RefreshProperties.All)]
        public bool enableDynamicSQLReplacement
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_enableDynamicSQLReplacement_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_enableDynamicSQLReplacement_Get, _enableDynamicSQLReplacement);
                }

                return _enableDynamicSQLReplacement;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_enableDynamicSQLReplacement_Set, value);
                }
                SetValue("enableDynamicSQLReplacement", value);
                _enableDynamicSQLReplacement = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_enableDynamicSQLReplacement_Set);
                }
            }
        }

        /// <summary>
        /// Starts at -1, resets to -1, and the setter takes any int, so -1 can also be set
        /// explicitly.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("maxNonParmSQL")]
        [ResDescription("DB2ConnectionStringBuilder_maxNonParmSQL")]
        [RefreshProperties(RefreshProperties.All)]
        public int maxNonParmSQL
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_maxNonParmSQL_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_maxNonParmSQL_Get, _maxNonParmSQL);
                }

                return _maxNonParmSQL;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_maxNonParmSQL_Set, value);
                }
                SetValue("maxNonParmSQL", value);
                _maxNonParmSQL = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_maxNonParmSQL_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "NOT_SET". When set through the indexer the text is upper-cased first, so
        /// "enable" is stored as "ENABLE", but setting the property directly stores the text as
        /// given.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("sqlLiteralSubstitution")]
        [ResDescription("DB2ConnectionStringBuilder_sqlLiteralSubstitution")]
        [RefreshProperties(RefreshProperties.All)]
        public string sqlLiteralSubstitution
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_sqlLiteralSubstitution_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_sqlLiteralSubstitution_Get, _sqlLiteralSubstitution);
                }

                return _sqlLiteralSubstitution;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_sqlLiteralSubstitution_Set, value);
                }
                SetValue("sqlLiteralSubstitution", value);
                _sqlLiteralSubstitution = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_sqlLiteralSubstitution_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "OFF" and resets to "OFF"; any non-null text is stored.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("traceLevel")]
        [ResDescription("DB2ConnectionStringBuilder_traceLevel")]
        [RefreshProperties(RefreshProperties.All)]
        public string traceLevel
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_traceLevel_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_traceLevel_Get, _traceLevel);
                }

                return _traceLevel;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_traceLevel_Set, value);
                }
                SetValue("traceLevel", value);
                _traceLevel = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_traceLevel_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "" and resets to ""; any non-null text is stored.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("propertiesGroupId")]
        [ResDescription("DB2ConnectionStringBuilder_propertiesGroupId")]
        [RefreshProperties(RefreshProperties.All)]
        public string propertiesGroupId
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_propertiesGroupId_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_propertiesGroupId_Get, _propertiesGroupId);
                }

                return _propertiesGroupId;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_propertiesGroupId_Set, value);
                }
                SetValue("propertiesGroupId", value);
                _propertiesGroupId = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_propertiesGroupId_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "" and resets to ""; any non-null text is stored.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("pureQueryXmlRepository")]
        [ResDescription("DB2ConnectionStringBuilder_pureQueryXmlRepository")]
        [RefreshProperties(RefreshProperties.All)]
        public string pureQueryXmlRepository
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_pureQueryXmlRepository_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_pureQueryXmlRepository_Get, _pureQueryXmlRepository);
                }

                return _pureQueryXmlRepository;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_pureQueryXmlRepository_Set, value);
                }
                SetValue("pureQueryXmlRepository", value);
                _pureQueryXmlRepository = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_pureQueryXmlRepository_Set);
                }
            }
        }

        /// <summary>
        /// Held as text, not as a bool, and starts as "".
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_pureQuery")]
        [DisplayName("repositoryRequired")]
        [ResDescription("DB2ConnectionStringBuilder_repositoryRequired")]
        [RefreshProperties(RefreshProperties.All)]
        public string repositoryRequired
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_repositoryRequired_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_repositoryRequired_Get, _repositoryRequired);
                }

                return _repositoryRequired;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_repositoryRequired_Set, value);
                }
                SetValue("repositoryRequired", value);
                _repositoryRequired = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_repositoryRequired_Set);
                }
            }
        }

        /// <summary>
        /// An int with no range check that starts at 0 and resets to 0.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("CodePage")]
        [ResDescription("DB2ConnectionStringBuilder_CodePage")]
        [RefreshProperties(RefreshProperties.All)]
        public int CodePage
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CodePage_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CodePage_Get, _CodePage);
                }

                return _CodePage;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CodePage_Set, value);
                }
                SetValue("CodePage", value);
                _CodePage = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CodePage_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "" and resets to ""; any non-null text is stored.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [DisplayName("WalletID")]
        [ResDescription("DB2ConnectionStringBuilder_WalletID")]
        [RefreshProperties(RefreshProperties.All)]
        public string WalletID
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_WalletID_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_WalletID_Get, _WalletID);
                }

                return _WalletID;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_WalletID_Set, value);
                }
                SetValue("WalletID", value);
                _WalletID = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_WalletID_Set);
                }
            }
        }

        /// <summary>
        /// Traced as "******" in both accessors, but unlike Password it carries no
        /// PasswordPropertyText attribute, so property grids show it in clear.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [DisplayName("WalletPwd")]
        [ResDescription("DB2ConnectionStringBuilder_WalletPwd")]
        [RefreshProperties(RefreshProperties.All)]
        public string WalletPwd
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_WalletPwd_Get);
                    // Entry and exit are traced together with a masked value before returning.
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_WalletPwd_Get, "******");
                }

                return _WalletPwd;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_WalletPwd_Set, "******");
                }
                SetValue("WalletPwd", value);
                _WalletPwd = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_WalletPwd_Set);
                }
            }
        }

        /// <summary>
        /// Accepted as "TrustedContextSystemUserID", "Trusted Context System User ID" or "tcsuid".
        /// Starts as "" and resets to "".
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [DisplayName("TrustedContextSystemUserID")]
        [ResDescription("DB2ConnectionStringBuilder_TrustedContextSystemUserID")]
        [RefreshProperties(RefreshProperties.All)]
        public String TrustedContextSystemUserID
        {
            get 
            { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TrustedContextSystemUserID_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TrustedContextSystemUserID_Get, _TrustedContextSystemUserID);
                }   
         
                return _TrustedContextSystemUserID; 
            }
            set 
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TrustedContextSystemUserID_Set, value);
                }
                SetValue("TrustedContextSystemUserID", value);
                _TrustedContextSystemUserID = value;
                
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TrustedContextSystemUserID_Set);
                }
            }
        }

        /// <summary>
        /// Accepted under three spellings including "tcspwd". Masked in traces and in property
        /// grids. Starts as "" and resets to "".
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [DisplayName("TrustedContextSystemPassword")]
        [ResDescription("DB2ConnectionStringBuilder_TrustedContextSystemPassword")]
        [PasswordPropertyText(true)]
        [RefreshProperties(RefreshProperties.All)]
        public String TrustedContextSystemPassword
        {
            get
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TrustedContextSystemPassword_Get);
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TrustedContextSystemPassword_Get, "******");
                }

            	// Returns the field as it is; the setter never lets it become null.
            	return _TrustedContextSystemPassword;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TrustedContextSystemPassword_Set, "******");
                }
                SetValue("TrustedContextSystemPassword", value);
                _TrustedContextSystemPassword = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TrustedContextSystemPassword_Set);
                }
            }
        }

        /// <summary>
        /// Hidden from browsers and accepted under three spellings including "tcurn". Starts as ""
        /// and resets to "".
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [DisplayName("TrustedContextUserRegistryName")]
        [ResDescription("DB2ConnectionStringBuilder_TrustedContextUserRegistryName")]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(false)]
        public String TrustedContextUserRegistryName
        {
            get 
            {   
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TrustedContextUserRegistryName_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TrustedContextUserRegistryName_Get, _TrustedContextUserRegistryName);
                }   

                return _TrustedContextUserRegistryName; 
            }
            set 
            { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TrustedContextUserRegistryName_Set, value);
                }
                SetValue("TrustedContextUserRegistryName", value);
                _TrustedContextUserRegistryName = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TrustedContextUserRegistryName_Set);
                }
            }
        } 

        /// <summary>
        /// Starts as "" and resets to ""; any non-null text is stored.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [DisplayName("Security")]
        [ResDescription("DB2ConnectionStringBuilder_Security")]
        [RefreshProperties(RefreshProperties.All)]
        public string Security
        {
            get { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Security_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Security_Get, _Security);
                }
                return _Security; 
            }
            set { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Security_Set, value);
                }
                SetValue("Security", value);
                _Security = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Security_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "" and resets to ""; the text is stored as given.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [DisplayName("SSLClientKeystoredb")]
        [ResDescription("DB2ConnectionStringBuilder_SSLClientKeystoredb")]
        [RefreshProperties(RefreshProperties.All)]
        public string SSLClientKeystoredb
        {
            get { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLClientKeystoredb_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLClientKeystoredb_Get, _SSLClientKeystoredb);
                }

                return _SSLClientKeystoredb; 
            }
            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLClientKeystoredb_Set, value);
                }
                SetValue("SSLClientKeystoredb", value);
                _SSLClientKeystoredb = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLClientKeystoredb_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "" and resets to ""; the text is stored as given.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [DisplayName("SSLClientKeystash")]
        [ResDescription("DB2ConnectionStringBuilder_SSLClientKeystash")]
        [RefreshProperties(RefreshProperties.All)]
        public string SSLClientKeystash
        {
            get { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLClientKeystash_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLClientKeystash_Get, _SSLClientKeystash);
                }                

                return _SSLClientKeystash; 
            }
            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLClientKeystash_Set, value);
                }
                SetValue("SSLClientKeystash", value);
                _SSLClientKeystash = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLClientKeystash_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "" and resets to ""; the text is stored as given.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [DisplayName("SSLClientLabel")]
        [ResDescription("DB2ConnectionStringBuilder_SSLClientLabel")]
        [RefreshProperties(RefreshProperties.All)]
        public string SSLClientLabel
        {
            get { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLClientLabel_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLClientLabel_Get, _SSLClientLabel);
                }

                return _SSLClientLabel; 
            }
            set { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLClientLabel_Set, value);
                }
                SetValue("SSLClientLabel", value);
                _SSLClientLabel = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLClientLabel_Set);
                }
            }
        }

        /// <summary>
        /// Masked in traces like the other secrets, though it has no PasswordPropertyText
        /// attribute. Starts as "" and resets to "".
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [DisplayName("SSLClientKeystoreDBPassword")]
        [ResDescription("DB2ConnectionStringBuilder_SSLClientKeystoreDBPassword")]
        [RefreshProperties(RefreshProperties.All)]
        public string SSLClientKeystoreDBPassword
        {
            get { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLClientKeystoreDBPassword_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLClientKeystoreDBPassword_Get, "******");
                }
                return _SSLClientKeystoreDBPassword;
            }
            set { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLClientKeystoreDBPassword_Set, "******");
                }
                SetValue("SSLClientKeystoreDBPassword", value);
                _SSLClientKeystoreDBPassword = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLClientKeystoreDBPassword_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "" and resets to ""; the text is not validated.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("ConcurrentAccessResolution")]
        [ResDescription("DB2ConnectionStringBuilder_ConcurrentAccessResolution")]
        [RefreshProperties(RefreshProperties.All)]
        public string ConcurrentAccessResolution
        {
            get { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConcurrentAccessResolution_Get);
                }
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConcurrentAccessResolution_Get, _ConcurrentAccessResolution);
                }
                return _ConcurrentAccessResolution;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConcurrentAccessResolution_Set, value);
                }
                SetValue("ConcurrentAccessResolution", value);
                _ConcurrentAccessResolution = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConcurrentAccessResolution_Set);
                }
            }
        }

        /// <summary>
        /// Only "", "off" or "literals" are accepted, compared ignoring case under the current
        /// culture. Starts as "" and resets to "".
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("StatementConcentrator")]
        [ResDescription("DB2ConnectionStringBuilder_StatementConcentrator")]
        [RefreshProperties(RefreshProperties.All)]
        public string StatementConcentrator
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_StatementConcentrator_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_StatementConcentrator_Get, _StatementConcentrator);
                }

                return _StatementConcentrator;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_StatementConcentrator_Set, value);
                }

                // Null throws, and an empty string passes. "LITERALS" passes and is stored in
                // upper case, while "on" throws before anything is written.
                if ((null == value) || ((value.Length > 0) && (!String.Equals(value, "off", StringComparison.CurrentCultureIgnoreCase)) && (!String.Equals(value, "literals", StringComparison.CurrentCultureIgnoreCase))))
                {
                    throw ADP.InvalidConnectionOption("StatementConcentrator");
                }
                SetValue("StatementConcentrator", value);
                _StatementConcentrator = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_StatementConcentrator_Set);
                }
            }
        }

        /// <summary>
        /// A bool that starts false and resets to false.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("DisableCursorHold")]
        [ResDescription("DB2ConnectionStringBuilder_DisableCursorHold")]
        [RefreshProperties(RefreshProperties.All)]
        public bool DisableCursorHold
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DisableCursorHold_Get);
                }
                
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DisableCursorHold_Get, _DisableCursorHold);
                }

                return _DisableCursorHold;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntryArg(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DisableCursorHold_Set, value);
                }
                SetValue("DisableCursorHold", value);
                _DisableCursorHold = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DisableCursorHold_Set);
                }
            }
        }

        /// <summary>
        /// A bool that starts false and resets to false.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("RetrieveXmlInBinaryFormat")]
        [ResDescription("DB2ConnectionStringBuilder_RetrieveXmlInBinaryFormat")]
        [RefreshProperties(RefreshProperties.All)]
        public bool RetrieveXmlInBinaryFormat
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_RetrieveXmlInBinaryFormat_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_RetrieveXmlInBinaryFormat_Get, _RetrieveXmlInBinaryFormat);
                } 

                return _RetrieveXmlInBinaryFormat;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntryArg(DB2TraceId.TraceDB2ConnectionStringBuilderClass_RetrieveXmlInBinaryFormat_Set, value);
                }
                SetValue("RetrieveXmlInBinaryFormat", value);
                _RetrieveXmlInBinaryFormat = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_RetrieveXmlInBinaryFormat_Set);
                }
            }
        }

        /// <summary>
        /// A bool that starts true and resets to true.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("SkipSynonymProcessing")]
        [ResDescription("DB2ConnectionStringBuilder_SkipSynonymProcessing")]
        [RefreshProperties(RefreshProperties.All)]
        public bool SkipSynonymProcessing
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SkipSynonymProcessing_Get);
                }
           
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SkipSynonymProcessing_Get, _SkipSynonymProcessing);
                }

                return _SkipSynonymProcessing;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntryArg(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SkipSynonymProcessing_Set, value);
                }
                SetValue("SkipSynonymProcessing", value);
                _SkipSynonymProcessing = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SkipSynonymProcessing_Set);
                }
            }
        }

        /// <summary>
        /// Carries no category attribute. Only "", "off", "snapshot", "table" or "snapshotandtable"
        /// are accepted, compared ignoring case under the current culture.
        /// </summary>
        [DisplayName("DB2Explain")]
        [ResDescription("DB2ConnectionStringBuilder_DB2Explain")]
        [RefreshProperties(RefreshProperties.All)]
        public string DB2Explain
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DB2Explain_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DB2Explain_Get, _DB2Explain);
                }

                return _DB2Explain;
            }
            set { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DB2Explain_Set, value);
                }
                // For example, "Snapshot" passes and is stored as written, while "snapshots"
                // throws.
                if ((null == value) || ((value.Length > 0) && (!String.Equals(value, "off", StringComparison.CurrentCultureIgnoreCase)) && (!String.Equals(value, "snapshot", StringComparison.CurrentCultureIgnoreCase)) && (!String.Equals(value, "table", StringComparison.CurrentCultureIgnoreCase)) && (!String.Equals(value, "snapshotandtable", StringComparison.CurrentCultureIgnoreCase))))
                {
                    throw ADP.InvalidConnectionOption("DB2Explain");
                } 
                SetValue("DB2Explain", value);
                _DB2Explain = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_DB2Explain_Set);
                }    
            }
        }

        /// <summary>
        /// Its description key comes from the DB2Connection resource names. Starts as "" and resets
        /// to "".
        /// </summary>
        [DisplayName("ClientAccountingString")]
        [ResDescription("DB2Connection_ClientAccountingInformation")]
        [RefreshProperties(RefreshProperties.All)]
        public string ClientAccountingString
        {
            get
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientAccountingString_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientAccountingString_Get, _ClientAccountingString);
                }

                return _ClientAccountingString;
            }
            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientAccountingString_Set, value);
                }
                SetValue("ClientAccountingString", value);
                _ClientAccountingString = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientAccountingString_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "" and resets to ""; any non-null text is stored.
        /// </summary>
        [DisplayName("ClientApplicationName")]
        [ResDescription("DB2Connection_ClientApplicationInformation")]
        [RefreshProperties(RefreshProperties.All)]
        public string ClientApplicationName
        {
            get
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientApplicationName_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientApplicationName_Get, _ClientApplicationName);
                }

                return _ClientApplicationName;
            }
            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientApplicationName_Set, value);
                }
                SetValue("ClientApplicationName", value);
                _ClientApplicationName = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientApplicationName_Set);
                }
            }
        }

        /// <summary>
        /// A separate keyword from "User ID"; the two are not linked. Starts as "".
        /// </summary>
        [DisplayName("ClientUserID")]
        [ResDescription("DB2Connection_ClientUser")]
        [RefreshProperties(RefreshProperties.All)]
        public string ClientUserID
        {
            get
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientUserID_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientUserID_Get, _ClientUserID);
                }

                return _ClientUserID;
            }
            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientUserID_Set, value);
                }
                SetValue("ClientUserID", value);
                _ClientUserID = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientUserID_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "" and resets to ""; any non-null text is stored.
        /// </summary>
        [DisplayName("ClientWorkstationName")]
        [ResDescription("DB2Connection_ClientWorkStation")]
        [RefreshProperties(RefreshProperties.All)]
        public string ClientWorkstationName
        {
            get
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientWorkstationName_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientWorkstationName_Get, _ClientWorkstationName);
                }

                return _ClientWorkstationName;
            }
            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientWorkstationName_Set, value);
                }
                SetValue("ClientWorkstationName", value);
                _ClientWorkstationName = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientWorkstationName_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "" and resets to ""; any non-null text is stored.
        /// </summary>
        [DisplayName("ProgramId")]
        [ResDescription("DB2Connection_ClientProgramID")]
        [RefreshProperties(RefreshProperties.All)]
        public string ProgramId
        {
            get
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ProgramId_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ProgramId_Get, _ProgramId);
                }

                return _ProgramId;
            }
            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ProgramId_Set, value);
                }
                SetValue("ProgramId", value);
                _ProgramId = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ProgramId_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "" and resets to ""; any non-null text is stored.
        /// </summary>
        [DisplayName("ProgramName")]
        [ResDescription("DB2Connection_ClientProgramName")]
        [RefreshProperties(RefreshProperties.All)]
        public string ProgramName
        {
            get
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ProgramName_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ProgramName_Get, _ProgramName);
                }

                return _ProgramName;
            }
            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ProgramName_Set, value);
                }
                SetValue("ProgramName", value);
                _ProgramName = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ProgramName_Set);
                }
            }
        }

        /// <summary>
        /// Write-only: there is no getter, so the value is read back through the indexer,
        /// TryGetValue or Values, all of which return _SessionTimeZone.
        /// </summary>
        [DisplayName("SessionTimeZone")]
        [ResDescription("DB2ConnectionStringBuilder_SessionTimeZone")]
        [RefreshProperties(RefreshProperties.All)]
        public string SessionTimeZone
        {
            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SessionTimeZone_Set, value);
                }

                // The check is delegated to DB2TimeStampOffset.IsValidOffset, and a null value
                // throws before that call.
                if ((null == value) || (!DB2TimeStampOffset.IsValidOffset(value)))
                {
                    throw ADP.InvalidConnectionOption("SessionTimeZone");
                }
                SetValue("SessionTimeZone", value);
                _SessionTimeZone = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SessionTimeZone_Set);
                }  
            }
        }

        /// <summary>
        /// Hidden from property browsers and from designer serialization. Both accessors skip
        /// tracing, and the value starts as "" and resets to "".
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string InternalProperty9
        {
            get
            {
                return _InternalProperty9;
            }
            set
            {
                SetValue("InternalProperty9", value);
                _InternalProperty9 = value;
            }
        }

        /// <summary>
        /// Starts as "" and resets to ""; any non-null text is stored.
        /// </summary>
        [DisplayName("CurrentSQLID")]
        [ResDescription("DB2ConnectionStringBuilder_CurrentSQLID")]
        [RefreshProperties(RefreshProperties.All)]
        public string CurrentSQLID
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CurrentSQLID_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CurrentSQLID_Get, _CurrentSQLID);
                }

                return _CurrentSQLID;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CurrentSQLID_Set, value);
                }
                SetValue("CurrentSQLID", value);
                _CurrentSQLID = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CurrentSQLID_Set);
                }
            }
        }

        /// <summary>
        /// Exposed as text but held as an enum. The text goes to the base store unchanged, while
        /// the field keeps what nmpUtils produces from it.
        /// </summary>
        [DisplayName("FitHighPrecisionType")]
        [ResDescription("DB2ConnectionStringBuilder_FitHighPrecisionType")]
        [RefreshProperties(RefreshProperties.All)]
        public string FitHighPrecisionType
        {
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_FitHighPrecisionType_Set, value);
                }
                // The base store is written before nmpUtils converts the text, so the stored text
                // is the caller's spelling.
                SetValue("FitHighPrecisionType", value);
                _FitHighPrecisionType=nmpUtils.FitHighPrecisionType_SetStringKeyValue(value);

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_FitHighPrecisionType_Set);
                }
            }

            get
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_FitHighPrecisionType_Get);
                }

                // The value read back is nmpUtils' text for the enum, which may differ in spelling
                // from the text that was set.
                string szRet = nmpUtils.FitHighPrecisionType_GetStringKeyValue(_FitHighPrecisionType);

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_FitHighPrecisionType_Get, szRet);
                }

                return szRet;
            }
        }



        /// <summary>
        /// Starts as "" and resets to ""; GetKeywordValue also maps null to "".
        /// </summary>
        [DisplayName("TargetPrincipal")]
        [ResDescription("DB2ConnectionStringBuilder_TargetPrincipal")]
        [RefreshProperties(RefreshProperties.All)]
        public string TargetPrincipal
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TargetPrincipal_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TargetPrincipal_Get, _TargetPrincipal);
                }

                return _TargetPrincipal;
            }
            set { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TargetPrincipal_Set, value);
                }
                SetValue("TargetPrincipal", value);
                _TargetPrincipal = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TargetPrincipal_Set);
                }
            }
        }



        /// <summary>
        /// Has neither a category nor a description. Starts true and resets to true.
        /// </summary>
        [DisplayName("RetryParameterBindingOnError")]
        [RefreshProperties(RefreshProperties.All)]
        public bool RetryParameterBindingOnError
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_RetryParameterBindingOnError_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_RetryParameterBindingOnError_Get, _RetryParameterBindingOnError);
                }

                return _RetryParameterBindingOnError;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntryArg(DB2TraceId.TraceDB2ConnectionStringBuilderClass_RetryParameterBindingOnError_Set, value);
                }
                SetValue("RetryParameterBindingOnError", value);
                _RetryParameterBindingOnError = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_RetryParameterBindingOnError_Set);
                }
            }
        }

        /// <summary>
        /// An int with no range check that starts at 0 and resets to 0.
        /// </summary>
        [DisplayName("ConnectNodeNumber")]
        [ResDescription("DB2ConnectionStringBuilder_ConnectNodeNumber")]
        [RefreshProperties(RefreshProperties.All)]
        public int ConnectNodeNumber
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnectNodeNumber_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnectNodeNumber_Get, _ConnectNodeNumber);
                }

                return _ConnectNodeNumber;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnectNodeNumber_Set, value);
                }
                SetValue("ConnectNodeNumber", value);
                _ConnectNodeNumber = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ConnectNodeNumber_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "" and resets to ""; the getter still maps null to "".
        /// </summary>
        [DisplayName("CurrentPackageSet")]
        [ResDescription("DB2ConnectionStringBuilder_CurrentPackageSet")]
        [RefreshProperties(RefreshProperties.All)]
        public string CurrentPackageSet
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CurrentPackageSet_Get);
                }         

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CurrentPackageSet_Get, _CurrentPackageSet);
                }   

                return (null != _CurrentPackageSet ? _CurrentPackageSet : "");      
            }
            set { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CurrentPackageSet_Set, value);
                }
                SetValue("CurrentPackageSet", value);
                _CurrentPackageSet = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CurrentPackageSet_Set);
                }
            }
        }

        /// <summary>
        /// Masked in traces and in property grids like Password. Starts as "", and null reads back
        /// as "".
        /// </summary>
        [DisplayName("NewPWD")]
        [ResDescription("DB2ConnectionStringBuilder_NewPWD")]
        [PasswordPropertyText(true)]
        [RefreshProperties(RefreshProperties.All)]
        public String NewPWD
        {
            get { 
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_NewPWD_Get);
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_NewPWD_Get, "******");
                }

            	return (null != _NewPWD ? _NewPWD : ""); 
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_NewPWD_Set, "******");
                }
                SetValue("NewPWD", value);
                _NewPWD = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_NewPWD_Set);
                }
            }
        }

        /// <summary>
        /// A bool that starts false and resets to false.
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Initialization")]
        [DisplayName("EnableEFCaseSensitivity")]
        [ResDescription("DB2ConnectionStringBuilder_EnableEFCaseSensitivity")]
        [RefreshProperties(RefreshProperties.All)]
        public bool EnableEFCaseSensitivity
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_EnableEFCaseSensitivity_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_EnableEFCaseSensitivity_Get, _EnableEFCaseSensitivity);
                }

                return _EnableEFCaseSensitivity;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntryArg(DB2TraceId.TraceDB2ConnectionStringBuilderClass_EnableEFCaseSensitivity_Set, value);
                }
                SetValue("EnableEFCaseSensitivity", value);
                _EnableEFCaseSensitivity = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_EnableEFCaseSensitivity_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "" and resets to ""; any non-null text is stored.
        /// </summary>
        [DisplayName("ClientCorrelationToken")]
        [ResDescription("DB2ConnectionStringBuilder_ClientCorrelationToken")]
        [RefreshProperties(RefreshProperties.All)]
        public string ClientCorrelationToken
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientCorrelationToken_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientCorrelationToken_Get, _ClientCorrelationToken);
                }

                return _ClientCorrelationToken;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientCorrelationToken_Set, value);
                }
                SetValue("ClientCorrelationToken", value);
                _ClientCorrelationToken = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ClientCorrelationToken_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "" and resets to ""; the getter maps null to "".
        /// </summary>
        [DisplayName("CurrentFunctionPath")]
        [ResDescription("DB2ConnectionStringBuilder_CurrentFunctionPath")]
        [RefreshProperties(RefreshProperties.All)]
        public string CurrentFunctionPath
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CurrentFunctionPath_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CurrentFunctionPath_Get, _CurrentFunctionPath);
                }

                return (null != _CurrentFunctionPath ? _CurrentFunctionPath : "");
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CurrentFunctionPath_Set, value);
                }
                SetValue("CurrentFunctionPath", value);
                _CurrentFunctionPath = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_CurrentFunctionPath_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "" and resets to ""; the getter maps null to "".
        /// </summary>
        [ResCategory("DB2ConnectionStringBuilder_Category_Security")]
        [DisplayName("SSLServerCertificate")]
        [ResDescription("DB2ConnectionStringBuilder_SSLServerCertificate")]
        [RefreshProperties(RefreshProperties.All)]
        public string SSLServerCertificate
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLServerCertificate_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLServerCertificate_Get, _SSLServerCertificate);
                }

                return (null != _SSLServerCertificate ? _SSLServerCertificate : "");
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLServerCertificate_Set, value);
                }
                SetValue("SSLServerCertificate", value);
                _SSLServerCertificate = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_SSLServerCertificate_Set);
                }
            }
        }

        /// <summary>
        /// Held as text, not parsed, and starts as "".
        /// </summary>
        [DisplayName("Db2dumpSQLCodes")]
        [ResDescription("DB2ConnectionStringBuilder_Db2dumpSQLCodes")]
        [RefreshProperties(RefreshProperties.All)]
        public string Db2dumpSQLCodes
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Db2dumpSQLCodes_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Db2dumpSQLCodes_Get, _Db2dumpSQLCodes);
                }

                return _Db2dumpSQLCodes;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Db2dumpSQLCodes_Set, value);
                }
                SetValue("Db2dumpSQLCodes", value);
                _Db2dumpSQLCodes = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Db2dumpSQLCodes_Set);
                }
            }
        }

        /// <summary>
        /// Held as text, not as a number, and starts as "".
        /// </summary>
        [DisplayName("Db2DumpSQLCodesInterval")]
        [ResDescription("DB2ConnectionStringBuilder_Db2DumpSQLCodesInterval")]
        [RefreshProperties(RefreshProperties.All)]
        public string Db2DumpSQLCodesInterval
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Db2DumpSQLCodesInterval_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Db2DumpSQLCodesInterval_Get, _Db2DumpSQLCodesInterval);
                }

                return _Db2DumpSQLCodesInterval;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Db2DumpSQLCodesInterval_Set, value);
                }
                SetValue("Db2DumpSQLCodesInterval", value);
                _Db2DumpSQLCodesInterval = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Db2DumpSQLCodesInterval_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "128K" and resets to "128K". The text is not parsed here, and the exit trace
        /// leaves out the value.
        /// </summary>
        [DisplayName("FetchBufferSize")]
        [ResDescription("DB2ConnectionStringBuilder_FetchBufferSize")]
        [RefreshProperties(RefreshProperties.All)]
        public string FetchBufferSize
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_FetchBufferSize_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_FetchBufferSize_Get);
                }

                return _FetchBufferSize;
            }
            set {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_FetchBufferSize_Set, value);
                }
                SetValue("FetchBufferSize", value);
                _FetchBufferSize = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_FetchBufferSize_Set);
                }
            }
        }

        /// <summary>
        /// Starts as "" and resets to ""; the exit trace leaves out the value.
        /// </summary>
        [DisplayName("TLSVersion")]
        [ResDescription("DB2ConnectionStringBuilder_TLSVersion")]
        [RefreshProperties(RefreshProperties.All)]
        public string TLSVersion
        {
            get {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TLSVersion_Get);
                }

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TLSVersion_Get);
                }

                return _TLSVersion;
            }
            set
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TLSVersion_Set, value);
                }
                SetValue("TLSVersion", value);
                _TLSVersion = value;

                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TLSVersion_Set);
                }
            }
        }

        /// <summary>
        /// Remove the item matching the keyword passed in the connection string
        /// </summary>
        public override bool Remove(string keyword)
        {
            // The keyword is traced before the null check, so a null argument still appears in the
            // trace.
            if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Remove, keyword);
            }
            // A null keyword throws here. An unknown keyword returns false without throwing.
            ADP.CheckArgumentNull(keyword, "keyword");
            Keywords index;
            bool result = false;

            // Aliases resolve through _keywords, so Remove("pwd") acts on Password. The result is
            // true for any known keyword, even one that was never set.
            if (_keywords.TryGetValue(keyword, out index))
            {
                // Removing Authentication first clears the explicit-set flag, so the cascade below
                // sees it as no longer chosen by hand.
                if (keyword.ToLowerInvariant().Equals(DB2ConnectionString.LowerCaseKEYWORDS.Authentication))
                    bManSet_Authentication = false;
                // The base store is emptied under the canonical name before the field is reset,
                // which keeps the two in step.
                base.Remove(_validKeywords[(int)index]);
                Reset(index);
                // Removing ClientEncAlg also removes an Authentication that was never set through
                // its own setter. For example, after ClientEncAlg is set directly and then
                // removed, both keywords are gone; after Authentication was set by hand, only
                // ClientEncAlg goes.
                if (keyword.ToLowerInvariant().Equals(DB2ConnectionString.LowerCaseKEYWORDS.ClientEncAlg)
                    && !bManSet_Authentication && _Authentication != null) Remove("Authentication");
                // Removing Authentication always removes a stored ClientEncAlg. The nested call
                // then stops, because _Authentication is already null when the ClientEncAlg branch
                // runs.
                if (keyword.ToLowerInvariant().Equals(DB2ConnectionString.LowerCaseKEYWORDS.Authentication)
                    && _ClientEncAlg != null) Remove("ClientEncAlg");
                result = true;
            }

            if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Remove, result);
            }
            return result;
        }

        /// <summary>
        /// This function checks whether "keyword" has a value that is different than the default value
        /// </summary>
        public override bool ShouldSerialize(string keyword)
        {
            // Reports whether a keyword should be written out, which here means it is known and
            // present in the base store under its canonical name.
            if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ShouldSerialize, keyword);
            }

            // A null keyword throws here.
            ADP.CheckArgumentNull(keyword, "keyword");
            Keywords index;
            bool hasValue = false;

            // Unknown keywords give false. A known one defers to the base class under the
            // canonical name, so ShouldSerialize("uid") checks "User ID".
            if (_keywords.TryGetValue(keyword, out index) && base.ShouldSerialize(_validKeywords[(int)index]))
            {
                hasValue = true;
            }

            if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ShouldSerialize, hasValue);
            }
            return hasValue;
        }

        /// <summary>
        /// Retrieves the value that corresponds to "keyword", if it exists
        /// </summary>
        public override bool TryGetValue(string keyword, out object value)
        {
            // Unlike the indexer, this never throws for an unknown keyword; it reports false and
            // sets value to null.
            if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TryGetValue, keyword, null);
            }
            bool retVal = false;
            value = null;
            if (null != keyword)
            {
                // Leading and trailing spaces are removed before lookup, so " Pooling " is found.
                // A null keyword reaches Dictionary.TryGetValue, which throws
                // ArgumentNullException.
                keyword = keyword.Trim();
            }
            Keywords index;
            if (_keywords.TryGetValue(keyword, out index))
            {
                // Known keywords succeed even if never set, returning their default;
                // TryGetValue("QueryTimeout", out v) on a fresh builder yields true and -1.
                value = GetKeywordValue(index);
                retVal = true;
            }

            if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_TryGetValue, retVal);
            }
            return retVal;
        }

        /// <summary>
        /// The following methods are overritten to prevent the keys collection 
        /// and values collection from being IsFixedSize=false. This was members 
        /// were left out when we changed from Hashtable to Dictionary.
        /// </summary>       

        public override bool IsFixedSize
        {
            // Reports a fixed-size collection, since the set of keys is the fixed keyword list
            // rather than what has been stored.
            get
            {
                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_IsFixedSize_Get);
                }

                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_IsFixedSize_Get, true);
                }
                return true;
            }
        }

        /// <summary>
        /// Returns every canonical keyword name, whether or not it has a value, in Keywords order
        /// so it lines up with Values.
        /// </summary>
        public override ICollection Keys
        {
            get
            {
                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Keys_Get);
                }

                // Built once and shared by all instances. The lock with a second null check keeps
                // two threads from each building and publishing their own collection.
                if (_keysCollection == null)
                {
                    lock (_keysCollnLockObj)
                    {
                        if (_keysCollection == null)
                        {
                            StringCollection kCollection = new StringCollection();
                            // The 89 canonical names are copied in enum order; aliases are not
                            // included.
                            kCollection.AddRange(_validKeywords);
                            _keysCollection = kCollection;
                        }
                    }
                }

                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Keys_Get, _keysCollection);
                }
                return _keysCollection;
            }
        }

        /// <summary>
        /// Builds a new list on each call, holding the current typed value or default for every
        /// keyword. Entry i corresponds to entry i of Keys.
        /// </summary>
        public override ICollection Values
        {
            get
            {
                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                    DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Values_Get);
                }

                ArrayList values = new ArrayList();
                // The index runs from 0 to 88, and each is cast to a Keywords member. Casting 89
                // would hit LastCount, for which PerformAction throws.
                for (int i = 0; i < _validKeywords.Length; i++)
                {
                    values.Add(GetKeywordValue((Keywords)i));
                }

                if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Values_Get);
                }
                return values;
            }
        }
     
        /// <summary>
        /// Indicates whether the specified key exists in this <see cref="DB2ConnectionStringBuilder"/>
        /// instance.
        /// </summary>
        ///
        /// <returns>
        /// true if the <see cref="DB2ConnectionStringBuilder"/> contains an element
        /// that has the specified key; otherwise, false.
        /// </returns>
        ///
        /// <param name="keyword">
        /// The key to locate in the <see cref="DB2ConnectionStringBuilder"/>.
        /// </param>
        ///
        /// <exception cref="T:System.ArgumentNullException">
        /// If <paramref name="keyword" /> is null.
        /// </exception>
        public override bool ContainsKey(string keyword)
        {
            // The keyword is traced before the null check, as in Remove.
            if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ContainsKey, keyword);
            }
            ADP.CheckArgumentNull(keyword, "keyword");
            // Tests only whether the keyword or alias is known, not whether a value is stored.
            // ContainsKey("uid") is true on an empty builder.
            bool ret = _keywords.ContainsKey(keyword);

            if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_ContainsKey, ret);
            }
            return ret;
        }

        /// <summary>
        /// Empties the base store, then returns every typed field to its default.
        /// </summary>
        public override void Clear()
        {
            if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Clear);
            }
            // The base store is cleared first, so the reset loop below only touches fields.
            base.Clear();
            // During construction this is skipped, because the fields still hold their initializer
            // values.
            if (_bDoneConstructor)
            {
                for (int i = 0; i < DB2ConnectionStringBuilder._validKeywords.Length; i++)
                {
                    // Each reset goes through PerformAction, which sets fields directly without
                    // calling setters, so the linked Authentication and ClientEncAlg checks do not
                    // run.
                    Reset((Keywords)i);
                }
            }

            if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Clear);
            }
        }

        /// <summary>
        /// Reset the value of each member back to default
        /// </summary>
        /// <param name="index">enum index of keyword</param>
        private void Reset(Keywords index)
        {
            // Sets only the field back to its default; callers remove the base-store entry
            // themselves.
            if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
                DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Reset, index);
            }
            PerformAction(index, null, ActionType.Reset);
            if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_Reset);
            }
        }

        /// <summary>
        /// Returns the typed value boxed as an object, such as an int for MapDate or a string for
        /// Server, never the base store's text.
        /// </summary>
        private object GetKeywordValue(Keywords index)
        {
            return PerformAction(index, null, ActionType.GetKeywordValue);
        }

        /// <summary>
        /// Sets, resets or reads the member that belongs to a keyword
        /// </summary>
        private object PerformAction(Keywords index, object value, ActionType action)
        {
            // Secret values are replaced with "******" only in the trace; the real value is still
            // what gets passed on.
            object traceValue = value;
            // Five keywords are masked: Password, TrustedContextSystemPassword, NewPWD, WalletPwd
            // and SSLClientKeystoreDBPassword.
            if (index == Keywords.Password || index == Keywords.TrustedContextSystemPassword || index == Keywords.NewPWD
                || index == Keywords.WalletPwd || index == Keywords.SSLClientKeystoreDBPassword)
            {
                traceValue = "******";
            }
            if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_PerformAction, index.ToString(), traceValue, action.ToString());
            }

            // The finally block writes the exit trace whether the case returns, falls through or
            // throws.
            try
            {
                // Each case follows one pattern. SetKeyword converts the value and calls the
                // property setter, so checks and the base-store write happen there.
                // GetKeywordValue returns the field. Any other action sets the field back to its
                // default without touching the base store.
                switch (index)
                {
                    case Keywords.Database:
                        if (action == ActionType.SetKeyword) {
                            // ConvertToString throws for null, but the indexer already routes null
                            // to Remove, so a null seldom reaches this point.
                            Database = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            // Returns "" for an unset database, matching the property getter.
                            return (null != _Database ? _Database : "");
                        } else {
                            // Reset leaves the field null, and it reads back as "".
                            _Database = null;
                        }
                        break;
                    case Keywords.User_ID:
                        if (action == ActionType.SetKeyword) {
                            UserID = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null != _UserID ? _UserID : "");
                        } else {
                            _UserID = null;
                        }
                        break;
                    case Keywords.Password:
                        if (action == ActionType.SetKeyword) {
                            // The setter path traces only the masked value, because traceValue was
                            // swapped above.
                            Password = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null != _Password ? _Password : "");
                        } else {
                            _Password = null;
                        }
                        break;
                    case Keywords.Server:
                        if (action == ActionType.SetKeyword) {
                            Server = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null != _Server ? _Server : "");
                        } else {
                            _Server = null;
                        }
                        break;
                    case Keywords.Pooling:
                        if (action == ActionType.SetKeyword) {
                            // Text, bools and the ints 0 or 1 are accepted by ConvertToBoolean;
                            // "maybe" fails with an argument error.
                            Pooling = ConvertToBoolean(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _Pooling;
                        } else {
                            _Pooling = true;
                        }
                        break;
                    case Keywords.MinPoolSize:
                        if (action == ActionType.SetKeyword) {
                            // A numeric string such as "10" becomes 10 before the setter's
                            // negative check runs.
                            MinPoolSize = ConvertToInt32(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _MinPoolSize;
                        } else {
                            _MinPoolSize = 0;
                        }
                        break;
                    case Keywords.MaxPoolSize:
                        if (action == ActionType.SetKeyword) {
                            MaxPoolSize = ConvertToInt32(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _MaxPoolSize;
                        } else {
                            _MaxPoolSize = 0;
                        }
                        break;
                    case Keywords.ConnectionReset:
                        if (action == ActionType.SetKeyword) {
                            ConnectionReset = ConvertToBoolean(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _ConnectionReset;
                        } else {
                            _ConnectionReset = false;
                        }
                        break;
                    case Keywords.ConnectionLifetime:
                        if (action == ActionType.SetKeyword) {
                            // The case name is ConnectionLifetime, but it calls the
                            // ConnectionLifeTime property, whose check rejects values below -1.
                            ConnectionLifeTime = ConvertToInt32(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _ConnectionLifetime;
                        } else {
                            // Reset restores 60, matching the field initializer.
                            _ConnectionLifetime = 60;
                        }
                        break;
                    case Keywords.Enlist:
                        if (action == ActionType.SetKeyword) {
                            Enlist = ConvertToBoolean(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _Enlist;
                        } else {
                            _Enlist = true;
                        }
                        break;
                    case Keywords.StaticLatch:
                        if (action == ActionType.SetKeyword) {
                            StaticLatch = ConvertToInt32(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _StaticLatch;
                        } else {
                            _StaticLatch = 0;
                        }
                        break;
                    case Keywords.Graphic:
                        if (action == ActionType.SetKeyword) {
                            Graphic = ConvertToInt32(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _Graphic;
                        } else {
                            _Graphic = 0;
                        }
                        break;
                    case Keywords.ConvertToLong:
                        if (action == ActionType.SetKeyword) {
                            ConvertToLong = ConvertToInt32(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _ConvertToLong;
                        } else {
                            _ConvertToLong = 0;
                        }
                        break;
                    case Keywords.PersistSecurityInfo:
                        if (action == ActionType.SetKeyword) {
                            PersistSecurityInfo = ConvertToBoolean(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _PersistSecurityInfo;
                        } else {
                            _PersistSecurityInfo = false;
                        }
                        break;
                    case Keywords.ConnStrPwdEncrypt:
                        if (action == ActionType.SetKeyword) {
                            ConnStrPwdEncrypt = ConvertToBoolean(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _ConnStrPwdEncrypt;
                        } else {
                            _ConnStrPwdEncrypt = true;
                        }
                        break;
                    case Keywords.EnsureDefaultDFRM:
                        if (action == ActionType.SetKeyword) {
                            EnsureDefaultDFRM = ConvertToBoolean(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _EnsureDefaultDFRM;
                        } else {
                            _EnsureDefaultDFRM = false;
                        }
                        break;
                    case Keywords.Connect_Timeout:
                        if (action == ActionType.SetKeyword) {
                            // ConvertToInt32 is tried first. For the string "2.7" it throws a
                            // FormatException, and the fallback parses 2.7 as a double and
                            // truncates it to 2.
                            try {
                                Connect_Timeout = ConvertToInt32(value);
                            } catch {
                                // A boxed double such as 2.5 never gets here: Convert.ToInt32
                                // rounds it half to even, to 2, without throwing.
                                Connect_Timeout = (int)ConvertToDouble(value);
                            }
                        } else if (action == ActionType.GetKeywordValue) {
                            return _ConnectTimeout;
                        } else {
                            _ConnectTimeout = 0;
                        }
                        break;
                    case Keywords.QueryTimeout:
                        if (action == ActionType.SetKeyword) {
                            // Only this path reaches the setter, so "-1" from a connection string
                            // throws even though -1 is the default.
                            QueryTimeout = ConvertToInt32(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _QueryTimeout;
                        } else {
                            // Reset restores -1, the value the setter itself refuses.
                            _QueryTimeout = -1;
                        }
                        break;
                    case Keywords.IsolationLevel:
                        if (action == ActionType.SetKeyword) {
                            IsolationLevel = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null != _IsolationLevel ? _IsolationLevel : "");
                        } else {
                            _IsolationLevel = null;
                        }
                        break;
                    case Keywords.CurrentSchema:
                        if (action == ActionType.SetKeyword) {
                            CurrentSchema = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null != _CurrentSchema ? _CurrentSchema : "");
                        } else {
                            _CurrentSchema = null;
                        }
                        break;
                    case Keywords.CLISchema:
                        if (action == ActionType.SetKeyword) {
                            CLISchema = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null != _CLISchema ? _CLISchema : "");
                        } else {
                            _CLISchema = null;
                        }
                        break;
                    case Keywords.SysSchema:
                        if (action == ActionType.SetKeyword) {
                            SysSchema = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null != _SysSchema ? _SysSchema : "");
                        } else {
                            _SysSchema = null;
                        }
                        break;
                    case Keywords.DBName:
                        if (action == ActionType.SetKeyword) {
                            DBName = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null != _DBName ? _DBName : "");
                        } else {
                            _DBName = null;
                        }
                        break;
                    case Keywords.TableType:
                        if (action == ActionType.SetKeyword) {
                            TableType = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null != _TableType ? _TableType : "");
                        } else {
                            _TableType = null;
                        }
                        break;
                    case Keywords.SchemaList:
                        if (action == ActionType.SetKeyword) {
                            SchemaList = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null != _SchemaList ? _SchemaList : "");
                        } else {
                            _SchemaList = null;
                        }
                        break;
                    case Keywords.MapDate:
                        if (action == ActionType.SetKeyword) {
                            // "1" becomes 1 and passes the setter's 0 to 2 check; "5" is converted
                            // and then rejected.
                            MapDate = ConvertToInt32(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _MapDate;
                        } else {
                            _MapDate = 0;
                        }
                        break;
                    case Keywords.MapTime:
                        if (action == ActionType.SetKeyword) {
                            MapTime = ConvertToInt32(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _MapTime;
                        } else {
                            _MapTime = 0;
                        }
                        break;
                    case Keywords.MapTimestamp:
                        if (action == ActionType.SetKeyword) {
                            MapTimestamp = ConvertToInt32(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _MapTimestamp;
                        } else {
                            _MapTimestamp = 0;
                        }
                        break;
                    case Keywords.Authentication:
                        if (action == ActionType.SetKeyword) {
                            // A null value throws inside ConvertToString before the encryption
                            // check.
                            string authentication = ConvertToString(value);
                            // ClientEncAlg.Length is 0 for both null and "", so here only a
                            // non-empty algorithm blocks values other than SERVER_ENCRYPT. The
                            // setter then runs its own null-based check.
                            if (ClientEncAlg.Length > 0 && !authentication.ToUpperInvariant().Equals("SERVER_ENCRYPT")) {
                                throw ADP.InvalidConnectionOption("Authentication");
                            }
                            // Going through the setter marks Authentication as explicitly set.
                            Authentication = authentication;
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null != _Authentication ? _Authentication : "");
                        } else {
                            // Reset only nulls the field; it neither clears bManSet_Authentication
                            // nor touches ClientEncAlg. Remove handles both.
                            _Authentication = null;
                        }
                        break;
                    case Keywords.Instance:
                        if (action == ActionType.SetKeyword) {
                            Instance = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null != _Instance ? _Instance : "");
                        } else {
                            _Instance = null;
                        }
                        break;
                    case Keywords.Interrupt:
                        if (action == ActionType.SetKeyword) {
                            Interrupt = ConvertToInt32(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _Interrupt;
                        } else {
                            _Interrupt = 0;
                        }
                        break;
                    case Keywords.ServerType:
                        if (action == ActionType.SetKeyword) {
                            ServerType = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _ServerType;
                        } else {
                            _ServerType = "";
                        }
                        break;
                    case Keywords.HostVarParameters:
                        if (action == ActionType.SetKeyword) {
                            HostVarParameters = ConvertToBoolean(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _HostVarParameters;
                        } else {
                            _HostVarParameters = false;
                        }
                        break;
                    case Keywords.ClientEncAlg:
                        if (action == ActionType.SetKeyword) {
                            string clientEncAlg = ConvertToString(value);
                            // An empty Authentication is treated as unset, so a ClientEncAlg from
                            // the string is accepted when Authentication is "" or
                            // "server_encrypt".
                            if (Authentication.Length > 0 && !Authentication.ToUpperInvariant().Equals("SERVER_ENCRYPT")) {
                                throw ADP.InvalidConnectionOption("ClientEncAlg");
                            }
                            // Authentication is set through its property before ClientEncAlg is
                            // set. This passes the Authentication setter's check and sets
                            // bManSet_Authentication, so a later Remove of ClientEncAlg keeps
                            // Authentication.
                            Authentication = "SERVER_ENCRYPT";
                            // By now _Authentication is SERVER_ENCRYPT, so the ClientEncAlg setter
                            // accepts the value and rewrites Authentication with the same text.
                            ClientEncAlg = clientEncAlg;
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null != _ClientEncAlg ? _ClientEncAlg : "");
                        } else {
                            // Reset only nulls the field; the Authentication it forced stays in
                            // place.
                            _ClientEncAlg = null;
                        }
                        break;
                    case Keywords.DelimIdent:
                        if (action == ActionType.SetKeyword) {
                            DelimIdent = ConvertToBoolean(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _DelimIdent;
                        } else {
                            _DelimIdent = true;
                        }
                        break;
                    case Keywords.TrustedContextSystemUserID:
                        if (action == ActionType.SetKeyword) {
                            TrustedContextSystemUserID = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _TrustedContextSystemUserID;
                        } else {
                            _TrustedContextSystemUserID = "";
                        }
                        break;
                    case Keywords.TrustedContextSystemPassword:
                        if (action == ActionType.SetKeyword) {
                            TrustedContextSystemPassword = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _TrustedContextSystemPassword;
                        } else {
                            _TrustedContextSystemPassword = "";
                        }
                        break;
                    case Keywords.TrustedContextUserRegistryName:
                        if (action == ActionType.SetKeyword) {
                            TrustedContextUserRegistryName = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _TrustedContextUserRegistryName;
                        } else {
                            _TrustedContextUserRegistryName = "";
                        }
                        break;
                    case Keywords.Security:
                        if (action == ActionType.SetKeyword) {
                            Security = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _Security;
                        } else {
                            _Security = "";
                        }
                        break;
                    case Keywords.SSLClientKeystoredb:
                        if (action == ActionType.SetKeyword) {
                            SSLClientKeystoredb = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _SSLClientKeystoredb;
                        } else {
                            _SSLClientKeystoredb = "";
                        }
                        break;
                    case Keywords.SSLClientKeystash:
                        if (action == ActionType.SetKeyword) {
                            SSLClientKeystash = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _SSLClientKeystash;
                        } else {
                            _SSLClientKeystash = "";
                        }
                        break;
                    case Keywords.SSLClientLabel:
                        if (action == ActionType.SetKeyword) {
                            SSLClientLabel = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _SSLClientLabel;
                        } else {
                            _SSLClientLabel = "";
                        }
                        break;
                    case Keywords.SSLClientKeystoreDBPassword:
                        if (action == ActionType.SetKeyword) {
                            SSLClientKeystoreDBPassword = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _SSLClientKeystoreDBPassword;
                        } else {
                            _SSLClientKeystoreDBPassword = "";
                        }
                        break;
                    case Keywords.ConcurrentAccessResolution:
                        if (action == ActionType.SetKeyword) {
                            ConcurrentAccessResolution = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _ConcurrentAccessResolution;
                        } else {
                            _ConcurrentAccessResolution = "";
                        }
                        break;
                    case Keywords.executionMode:
                        if (action == ActionType.SetKeyword) {
                            executionMode = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _executionMode;
                        } else {
                            _executionMode = "DYNAMIC";
                        }
                        break;
                    case Keywords.captureMode:
                        if (action == ActionType.SetKeyword) {
                            captureMode = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _captureMode;
                        } else {
                            _captureMode = "OFF";
                        }
                        break;
                    case Keywords.pureQueryXML:
                        if (action == ActionType.SetKeyword) {
                            pureQueryXML = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _pureQueryXML;
                        } else {
                            _pureQueryXML = "";
                        }
                        break;
                    case Keywords.traceFile:
                        if (action == ActionType.SetKeyword) {
                            traceFile = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _traceFile;
                        } else {
                            _traceFile = "";
                        }
                        break;
                    case Keywords.allowDynamicSQL:
                        if (action == ActionType.SetKeyword) {
                            allowDynamicSQL = ConvertToBoolean(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _allowDynamicSQL;
                        } else {
                            _allowDynamicSQL = false;
                        }
                        break;
                    case Keywords.capturedOnly:
                        if (action == ActionType.SetKeyword) {
                            capturedOnly = ConvertToBoolean(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _capturedOnly;
                        } else {
                            _capturedOnly = false;
                        }
                        break;
                    case Keywords.enableDynamicSQLReplacement:
                        if (action == ActionType.SetKeyword) {
                            enableDynamicSQLReplacement = ConvertToBoolean(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _enableDynamicSQLReplacement;
                        } else {
                            _enableDynamicSQLReplacement = false;
                        }
                        break;
                    case Keywords.maxNonParmSQL:
                        if (action == ActionType.SetKeyword) {
                            maxNonParmSQL = ConvertToInt32(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _maxNonParmSQL;
                        } else {
                            _maxNonParmSQL = -1;
                        }
                        break;
                    case Keywords.sqlLiteralSubstitution:
                        if (action == ActionType.SetKeyword) {
                            // Upper-cased with the invariant culture on this path only; direct
                            // property sets keep the caller's case.
                            sqlLiteralSubstitution = ConvertToString(value).ToUpperInvariant();
                        } else if (action == ActionType.GetKeywordValue) {
                            return _sqlLiteralSubstitution;
                        } else {
                            _sqlLiteralSubstitution = "NOT_SET";
                        }
                        break;
                    case Keywords.traceLevel:
                        if (action == ActionType.SetKeyword) {
                            traceLevel = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _traceLevel;
                        } else {
                            _traceLevel = "OFF";
                        }
                        break;
                    case Keywords.propertiesGroupId:
                        if (action == ActionType.SetKeyword) {
                            propertiesGroupId = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _propertiesGroupId;
                        } else {
                            _propertiesGroupId = "";
                        }
                        break;
                    case Keywords.pureQueryXmlRepository:
                        if (action == ActionType.SetKeyword) {
                            pureQueryXmlRepository = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _pureQueryXmlRepository;
                        } else {
                            _pureQueryXmlRepository = "";
                        }
                        break;
                    case Keywords.repositoryRequired:
                        if (action == ActionType.SetKeyword) {
                            repositoryRequired = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _repositoryRequired;
                        } else {
                            _repositoryRequired = "";
                        }
                        break;
                    case Keywords.CodePage:
                        if (action == ActionType.SetKeyword) {
                            CodePage = ConvertToInt32(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _CodePage;
                        } else {
                            _CodePage = 0;
                        }
                        break;
                    case Keywords.WalletID:
                        if (action == ActionType.SetKeyword) {
                            WalletID = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _WalletID;
                        } else {
                            _WalletID = "";
                        }
                        break;
                    case Keywords.WalletPwd:
                        if (action == ActionType.SetKeyword) {
                            WalletPwd = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _WalletPwd;
                        } else {
                            _WalletPwd = "";
                        }
                        break;
                    case Keywords.StatementConcentrator:
                        if (action == ActionType.SetKeyword) {
                            StatementConcentrator = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _StatementConcentrator;
                        } else {
                            _StatementConcentrator = "";
                        }
                        break;
                    case Keywords.DisableCursorHold:
                        if (action == ActionType.SetKeyword) {
                            DisableCursorHold = ConvertToBoolean(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _DisableCursorHold;
                        } else {
                            _DisableCursorHold = false;
                        }
                        break;
                    case Keywords.RetrieveXmlInBinaryFormat:
                        if (action == ActionType.SetKeyword) {
                            RetrieveXmlInBinaryFormat = ConvertToBoolean(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _RetrieveXmlInBinaryFormat;
                        } else {
                            _RetrieveXmlInBinaryFormat = false;
                        }
                        break;
                    case Keywords.SkipSynonymProcessing:
                        if (action == ActionType.SetKeyword) {
                            SkipSynonymProcessing = ConvertToBoolean(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _SkipSynonymProcessing;
                        } else {
                            _SkipSynonymProcessing = true;
                        }
                        break;
                    case Keywords.DB2Explain:
                        if (action == ActionType.SetKeyword) {
                            DB2Explain = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _DB2Explain;
                        } else {
                            _DB2Explain = "";
                        }
                        break;
                    case Keywords.ClientAccountingString:
                        if (action == ActionType.SetKeyword) {
                            ClientAccountingString = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _ClientAccountingString;
                        } else {
                            _ClientAccountingString = "";
                        }
                        break;
                    case Keywords.ClientApplicationName:
                        if (action == ActionType.SetKeyword) {
                            ClientApplicationName = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _ClientApplicationName;
                        } else {
                            _ClientApplicationName = "";
                        }
                        break;
                    case Keywords.ClientUserID:
                        if (action == ActionType.SetKeyword) {
                            ClientUserID = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _ClientUserID;
                        } else {
                            _ClientUserID = "";
                        }
                        break;
                    case Keywords.ClientWorkstationName:
                        if (action == ActionType.SetKeyword) {
                            ClientWorkstationName = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _ClientWorkstationName;
                        } else {
                            _ClientWorkstationName = "";
                        }
                        break;
                    case Keywords.ProgramId:
                        if (action == ActionType.SetKeyword) {
                            ProgramId = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _ProgramId;
                        } else {
                            _ProgramId = "";
                        }
                        break;
                    case Keywords.ProgramName:
                        if (action == ActionType.SetKeyword) {
                            ProgramName = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _ProgramName;
                        } else {
                            _ProgramName = "";
                        }
                        break;
                    case Keywords.SessionTimeZone:
                        if (action == ActionType.SetKeyword) {
                            // This is the only read path for SessionTimeZone, since the property
                            // has no getter.
                            SessionTimeZone = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _SessionTimeZone;
                        } else {
                            _SessionTimeZone = "";
                        }
                        break;
                    case Keywords.InternalProperty9:
                        if (action == ActionType.SetKeyword) {
                            InternalProperty9 = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _InternalProperty9;
                        } else {
                            _InternalProperty9 = "";
                        }
                        break;
                    case Keywords.CurrentSQLID:
                        if (action == ActionType.SetKeyword) {
                            CurrentSQLID = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _CurrentSQLID;
                        } else {
                            _CurrentSQLID = "";
                        }
                        break;
                    case Keywords.FitHighPrecisionType:
                        if (action == ActionType.SetKeyword) {
                            // Goes through the FitHighPrecisionType setter, so nmpUtils converts
                            // the text into the enum.
                            FitHighPrecisionType = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            // Reads back nmpUtils' text for the stored enum, matching the property
                            // getter.
                            return nmpUtils.FitHighPrecisionType_GetStringKeyValue(_FitHighPrecisionType);
                        } else {
                            // Reset returns the enum to UnInitialized, the field's initial value.
                            _FitHighPrecisionType = CS_FitHighPrecisionType.UnInitialized;
                        }
                        break;
                    case Keywords.TargetPrincipal:
                        if (action == ActionType.SetKeyword) {
                            TargetPrincipal = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null == _TargetPrincipal ? "" : _TargetPrincipal);
                        } else {
                            _TargetPrincipal = "";
                        }
                        break;
                    case Keywords.RetryParameterBindingOnError:
                        if (action == ActionType.SetKeyword) {
                            RetryParameterBindingOnError = ConvertToBoolean(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _RetryParameterBindingOnError;
                        } else {
                            _RetryParameterBindingOnError = true;
                        }
                        break;
                    case Keywords.ConnectNodeNumber:
                        if (action == ActionType.SetKeyword) {
                            ConnectNodeNumber = ConvertToInt32(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _ConnectNodeNumber;
                        } else {
                            _ConnectNodeNumber = 0;
                        }
                        break;
                    case Keywords.CurrentPackageSet:
                        if (action == ActionType.SetKeyword) {
                            CurrentPackageSet = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null == _CurrentPackageSet ? "" : _CurrentPackageSet);
                        } else {
                            _CurrentPackageSet = "";
                        }
                        break;
                    case Keywords.NewPWD:
                        if (action == ActionType.SetKeyword) {
                            NewPWD = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null == _NewPWD ? "" : _NewPWD);
                        } else {
                            _NewPWD = "";
                        }
                        break;
                    case Keywords.ClientCorrelationToken:
                        if (action == ActionType.SetKeyword) {
                            ClientCorrelationToken = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _ClientCorrelationToken;
                        } else {
                            _ClientCorrelationToken = "";
                        }
                        break;
                    case Keywords.EnableEFCaseSensitivity:
                        if (action == ActionType.SetKeyword) {
                            EnableEFCaseSensitivity = ConvertToBoolean(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _EnableEFCaseSensitivity;
                        } else {
                            _EnableEFCaseSensitivity = false;
                        }
                        break;
                    case Keywords.CurrentFunctionPath:
                        if (action == ActionType.SetKeyword) {
                            CurrentFunctionPath = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null == _CurrentFunctionPath ? "" : _CurrentFunctionPath);
                        } else {
                            _CurrentFunctionPath = "";
                        }
                        break;
                    case Keywords.SSLServerCertificate:
                        if (action == ActionType.SetKeyword) {
                            SSLServerCertificate = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null == _SSLServerCertificate ? "" : _SSLServerCertificate);
                        } else {
                            _SSLServerCertificate = "";
                        }
                        break;
                    case Keywords.Db2dumpSQLCodes:
                        if (action == ActionType.SetKeyword) {
                            Db2dumpSQLCodes = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null == _Db2dumpSQLCodes ? "" : _Db2dumpSQLCodes);
                        } else {
                            _Db2dumpSQLCodes = "";
                        }
                        break;
                    case Keywords.Db2DumpSQLCodesInterval:
                        if (action == ActionType.SetKeyword) {
                            Db2DumpSQLCodesInterval = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null == _Db2DumpSQLCodesInterval ? "" : _Db2DumpSQLCodesInterval);
                        } else {
                            _Db2DumpSQLCodesInterval = "";
                        }
                        break;
                    case Keywords.LibraryList:
                        if (action == ActionType.SetKeyword) {
                            LibraryList = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return (null != _LibraryList ? _LibraryList : "");
                        } else {
                            // Resets to null, although the field started as ""; both read back as
                            // "".
                            _LibraryList = null;
                        }
                        break;
                    case Keywords.FetchBufferSize:
                        if (action == ActionType.SetKeyword) {
                            FetchBufferSize = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _FetchBufferSize;
                        } else {
                            _FetchBufferSize = "128K";
                        }
                        break;
                    case Keywords.TLSVersion:
                        if (action == ActionType.SetKeyword) {
                            TLSVersion = ConvertToString(value);
                        } else if (action == ActionType.GetKeywordValue) {
                            return _TLSVersion;
                        } else {
                            _TLSVersion = "";
                        }
                        break;
                    default:
                        // Reached for LastCount or any cast integer outside the defined members.
                        throw ADP.Argument("Invalid argument for index " + index);
                }
            }
            finally
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_PerformAction);
                }
            }
            // Set and reset actions return null; only GetKeywordValue returns a value.
            return null;
        }

        /// <summary>
        /// Maps a keyword or alias to its enum value without regard to case. It does not trim, so "
        /// Database" is not found here.
        /// </summary>
        private static Keywords GetIndex(string keyword)
        {
            if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderClass_GetIndex, keyword);
            }
            try
            {
                // A null keyword throws here.
                ADP.CheckArgumentNull(keyword, "keyword");
                Keywords index;
                if (_keywords.TryGetValue(keyword, out index))
                {
                    return index;
                }
                // An unknown keyword throws the exception ODC.InvalidArgument builds. The finally
                // block still traces the exit.
                throw ODC.InvalidArgument();
            }
            finally
            {
                if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
                    DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderClass_GetIndex);
                }
            }
        }

        /// <summary>
        /// Bools are stored as "True" or "False"; the provider argument does not change this.
        /// </summary>
        private void SetValue(string keyword, bool value)
        {
            // The indexer call on base stores the text directly, so this class's indexer override
            // is not re-entered.
            base[keyword] = value.ToString((IFormatProvider)null);
        }

        /// <summary>
        /// A null provider formats with the current culture's number format.
        /// </summary>
        private void SetValue(string keyword, int value)
        {
            base[keyword] = value.ToString((IFormatProvider)null);
        }

        private void SetValue(string keyword, string value)
        {
            // Rejecting null keeps the base store from holding a null value. Each string setter
            // calls this before assigning its field, so a null never reaches the field either.
            if (null == value)
            {
                throw ODC.InvalidArgument();
            }
            base[keyword] = value;
        }

        /// <summary>
        /// Strings pass through unchanged; other values go through Convert.ToString, which formats
        /// with the current culture, so 5 becomes "5" and true becomes "True".
        /// </summary>
        private static string ConvertToString(object value)
        {
            // Null throws rather than becoming "".
            if (null == value)
            {
                throw ODC.InvalidArgument();
            }
            if (value is string)
            {
                return (string)value;
            }
            return Convert.ToString(value);
        }

        /// <summary>
        /// An int is returned as it is. Other types go through Convert.ToInt32: "42" gives 42, 4.6
        /// rounds to 5, and "4.2" throws a FormatException, which the Connect Timeout path catches.
        /// </summary>
        private static int ConvertToInt32(object value)
        {
            if (null == value)
            {
                throw ODC.InvalidArgument();
            }
            if (value is int)
            {
                return (int)value;
            }
            return Convert.ToInt32(value);
        }

        private static double ConvertToDouble(object value)
        {
            if (null == value)
            {
                throw ODC.InvalidArgument();
            }
            if (value is double)
            {
                return (double)value;
            }
            return Convert.ToDouble(value);
        }

        /// <summary>
        /// Accepts bools, the ints 0 and 1, and a fixed set of words, then falls back to
        /// Convert.ToBoolean for other types and text.
        /// </summary>
        private static bool ConvertToBoolean(object value)
        {
            ADP.CheckArgumentNull(value, "value");
            if (value is bool)
            {
                return (bool)value;
            }
            // A boxed int must be exactly 0 or 1; 2 throws with the message "value=2". Other
            // integer types such as long skip this branch, so a long 2 reaches Convert.ToBoolean
            // and becomes true.
            if (value is int)
            {
                int intValue = (int)value;
                if (intValue == 1)
                {
                    return true;
                }
                if (intValue == 0)
                {
                    return false;
                }
                throw ADP.Argument("value=" + value.ToString());
            }
            string text = value as string;
            if (null != text)
            {
                // Lower-casing with the invariant culture makes "YES", "On" and "TRUE" match the
                // lists below.
                text = text.ToLowerInvariant();
                // Strings with surrounding spaces, such as " true ", match neither list and fall
                // through to Convert.ToBoolean, which trims and returns true.
                if (text == "yes" || text == "true" || text == "on" || text == "1")
                {
                    return true;
                }
                if (text == "no" || text == "false" || text == "off" || text == "0")
                {
                    return false;
                }
            }
            try
            {
                // Only a FormatException is wrapped as an argument error; "maybe" ends up here.
                // Other exceptions, such as an InvalidCastException for an unconvertible type,
                // propagate unchanged.
                return Convert.ToBoolean(value);
            }
            catch (FormatException e)
            {
                throw ADP.Argument(e.Message);
            }
        }

        /// <summary>
        /// Selects which branch of PerformAction runs for a keyword.
        /// </summary>
        private enum ActionType
        {
            SetKeyword,
            Reset,
            GetKeywordValue
        }
        #pragma warning disable 1591

        /// <summary>
        /// The member order fixes each keyword's slot in _validKeywords, the order of Keys and
        /// Values, and the cases that PerformAction handles.
        /// </summary>
        internal enum Keywords
        {
            Database,
            User_ID,
            Password,
            Server,
            ConnectionLifetime,
            ConnectionReset,
            Enlist,
            MaxPoolSize,
            MinPoolSize,
            PersistSecurityInfo,
            ConnStrPwdEncrypt,
            EnsureDefaultDFRM,
            Pooling,
            Connect_Timeout,
            QueryTimeout,
            IsolationLevel,
            CurrentSchema,
            CLISchema,
            SysSchema,
            DBName,
            TableType,
            SchemaList,
            MapDate,
            MapTime,
            MapTimestamp,
            StaticLatch,
            Graphic,
            ConvertToLong,
            Authentication,
            Instance,
            Interrupt,
            ServerType,
            HostVarParameters,
            ClientEncAlg,
            DelimIdent,
            TrustedContextSystemUserID,
            TrustedContextSystemPassword,
            TrustedContextUserRegistryName,
            Security,
            SSLClientKeystoredb,
            SSLClientKeystash,
            SSLClientLabel,
            SSLClientKeystoreDBPassword,
            ConcurrentAccessResolution,
            executionMode,
            captureMode,
            pureQueryXML,
            traceFile,
            CodePage,
            WalletID,
            WalletPwd,
            StatementConcentrator,
            DisableCursorHold,
            RetrieveXmlInBinaryFormat,
            SkipSynonymProcessing,
            DB2Explain,
            ClientAccountingString,
            ClientApplicationName,
            ClientUserID,
            ClientWorkstationName,
            ProgramId,
            ProgramName,
            SessionTimeZone,
            FitHighPrecisionType,
            TargetPrincipal,
            RetryParameterBindingOnError,
            ConnectNodeNumber,
            CurrentPackageSet,
            InternalProperty9,
            CurrentSQLID,
            NewPWD,
            allowDynamicSQL,
            capturedOnly,
            enableDynamicSQLReplacement,
            maxNonParmSQL,
            sqlLiteralSubstitution,
            traceLevel,
            propertiesGroupId,
            pureQueryXmlRepository,
            repositoryRequired,
            ClientCorrelationToken,
            EnableEFCaseSensitivity,
            CurrentFunctionPath,
            SSLServerCertificate,
            Db2dumpSQLCodes,
            Db2DumpSQLCodesInterval,
            LibraryList,
            FetchBufferSize,
            TLSVersion,
            /// <summary>
            /// LastCount equals 89, the number of real keywords. It has no name slot, and
            /// PerformAction throws for it.
            /// </summary>
            LastCount
        } ;

        /// <summary>
        /// Must be initialized before _keywords, whose initializer reads this array's length, and
        /// the textual order here guarantees that.
        /// </summary>
        private static readonly string[] _validKeywords = InitKeywords();
        /// <summary>
        /// Shared by all instances and only read after type initialization. Case-insensitive
        /// lookups go through the comparer given to it in InitHash.
        /// </summary>
        internal static readonly Dictionary<string, Keywords> _keywords = InitHash();

        #pragma warning restore 1591

        /// <summary>
        /// Built lazily by the Keys getter and then shared by every builder.
        /// </summary>
        private static StringCollection _keysCollection = null;
        /// <summary>
        /// Guards only the first build of _keysCollection.
        /// </summary>
        private static readonly object _keysCollnLockObj = new object();

        /// <summary>
        /// Linked to the builder by the class-level TypeConverterAttribute. It lets designer
        /// serialization express a builder as a constructor call and leaves other conversions to
        /// the base converter.
        /// </summary>
        internal sealed class DB2ConnectionStringBuilderConverter : ExpandableObjectConverter
        {
            /// <summary>
            /// Holds no state; the constructor only traces.
            /// </summary>
            public DB2ConnectionStringBuilderConverter()
{
    if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
        DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderConverterClass_DB2ConnectionStringBuilderConverter);
    }
    if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
        DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderConverterClass_DB2ConnectionStringBuilderConverter);
    }
}

public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
{
    if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
        DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderConverterClass_CanConvertTo);
    }
    bool bRet;

    // InstanceDescriptor is handled here, so code generators know this converter can produce one.
    if (typeof(InstanceDescriptor) == destinationType)
    {
        bRet = true;
        if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
            DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderConverterClass_CanConvertTo, bRet.ToString());
        }
        return bRet;
    }
    // Every other target type is decided by the base converter.
    bRet= base.CanConvertTo(context, destinationType);

    if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
        DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderConverterClass_CanConvertTo, bRet.ToString());
    }
    return bRet;
}

[SecuritySafeCritical]
public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
{
    if((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()){
        DB2Trace.PDEntry(DB2TraceId.TraceDB2ConnectionStringBuilderConverterClass_ConvertTo,
               context, culture, value, destinationType);
    }

    try
    {
        // A null target type throws before any conversion is tried.
        if (null == destinationType)
        {
            throw ADP.ArgumentNull("destinationType");
        }

        if (typeof(InstanceDescriptor) == destinationType)
        {
            // Only a builder instance is turned into a descriptor. Any other value falls through
            // to the base converter, as do other target types.
            DB2ConnectionStringBuilder obj = (value as DB2ConnectionStringBuilder);
            if (null != obj)
                return ConvertToInstanceDescriptor(obj);
        }
    }
    finally
    {
        // The exit is traced before the base converter runs, so work done by the base converter
        // falls outside this trace pair.
        if ((Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn()) {
            DB2Trace.PDExit(DB2TraceId.TraceDB2ConnectionStringBuilderConverterClass_ConvertTo);
        }
    }
    
    // Reached for non-descriptor targets and for values that are not builders.
    return base.ConvertTo(context, culture, value, destinationType);
}


[SecuritySafeCritical]
private static InstanceDescriptor ConvertToInstanceDescriptor(DB2ConnectionStringBuilder builder)
{
    Type[] ctorParams = new Type[1];
    ctorParams[0] = typeof(string);

    object[] ctorValues = new object[1];
    // ConnectionString is built from the base store, so only keywords actually written by setters
    // are carried over; defaults that were never set are left out.
    ctorValues[0] = builder.ConnectionString;

    // Looks up the public constructor that takes one string, which is the one that parses a
    // connection string.
    ConstructorInfo ctor = typeof(DB2ConnectionStringBuilder).GetConstructor(ctorParams);

    return new InstanceDescriptor(ctor, ctorValues);
}
        } // class DB2ConnectionStringBuilderConverter
    } // class DB2ConnectionStringBuilder
} // public namespace
