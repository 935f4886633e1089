/*
 * Keeps a connection string in two synchronized forms: the key/value store inherited from
 * DbConnectionStringBuilder, always written under one canonical name per keyword, and a typed
 * private field per keyword that the getters read. Names and aliases resolve through a
 * case-insensitive table to a Keywords value, and the indexer, TryGetValue, Values, Remove and
 * Clear funnel into PerformAction, which either routes a value to the typed property setter,
 * returns the field, or restores the field's initial default. Each setter validates, writes the
 * base store through a SetValue overload, then assigns its field, so a rejected value changes
 * neither. Authentication and ClientEncAlg constrain each other, and removing one can remove the
 * other. A nested converter lets a designer rebuild a builder by calling the string constructor
 * with its connection string.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.Security;

namespace IBM.Data.Prireria 
{
  /// <summary>
  /// <para>Provides a simple way to create and manage the contents of connection strings.</para>
  /// </summary>
  [DefaultProperty("Database")]
  [TypeConverter(typeof(IfxConnectionStringBuilder.IfxConnectionStringBuilderConverter))]
  sealed public class IfxConnectionStringBuilder : DbConnectionStringBuilder
  {
    /// <summary>
    /// Becomes true once a constructor has finished. Clear checks it, so a Clear that runs while
    /// the string constructor is still assigning ConnectionString empties only the base store and
    /// skips the per-field reset; at that point the fields are still at their initializers anyway.
    /// </summary>
    private bool _bDoneConstructor;

    /// <summary>
    /// One member per supported keyword. A member's integer value indexes _validKeywords and serves
    /// as the loop counter in Values and Clear, so members must stay contiguous from zero. There
    /// are 81 real members, numbered 0 to 80, followed by the LastCount sentinel.
    /// </summary>
    internal enum Keywords 
    {
      Database,
      User_ID, // UID is converted to this value
      Password,
      Server,
      ConnectionLifetime, // Connection Lifetime is converted to this value
      ConnectionReset, // Connection Reset is converted to this value

      Enlist,
      MaxPoolSize, // Max Pool Size is converted to this value
      MinPoolSize, // Min Pool Size is converted to this value
      PersistSecurityInfo, 
      ConnStrPwdEncrypt,
      EnsureDefaultDFRM,
      Pooling,
      Connect_Timeout,
      QueryTimeout,
      IsolationLevel, // Isolation Level is converted to this value
      CurrentSchema,  // Current Schema is converted to this value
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
        TrustedContextSystemUserID,  // Trusted Context System User ID or tcsuid
        TrustedContextSystemPassword, // Trusted Context System Password or tcspwd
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
        /// <summary>
        /// Sentinel equal to the keyword count (81); it sizes the canonical-name array. It has no
        /// name in either table and no PerformAction case, so passing it reaches the default branch
        /// and throws. New members go above it and also need entries in InitKeywords, InitHash and
        /// PerformAction, or the tables fall out of step.
        /// </summary>
        LastCount          /* insert new keywords before this */
    }

    /// <summary>
    /// Canonical name for each keyword, indexed by Keywords value. These are the keys the base
    /// store uses: the setters pass the same spellings to SetValue, Remove and ShouldSerialize
    /// translate aliases back to them, and Keys publishes this list.
    /// </summary>
    private static readonly string[] _validKeywords = InitKeywords();
    /// <summary>
    /// Maps every accepted spelling to its Keywords value: the canonical names plus 13 aliases such
    /// as uid, pwd, tcsuid and Connection Timeout. Lookups ignore case under the invariant culture,
    /// so UID, Uid and uid all resolve to User_ID.
    /// </summary>
    internal static readonly Dictionary<string, Keywords> _keywords = InitHash();
    /// <summary>
    /// Lazily built list of canonical names returned by Keys. Because it is static, all builders
    /// share one instance, and it is created at most once under _keysCollnLockObj.
    /// </summary>
    private static StringCollection _keysCollection = null;
    /// <summary>
    /// Lock object that serializes the one-time construction of _keysCollection; it guards nothing
    /// else.
    /// </summary>
    private static readonly object _keysCollnLockObj = new object();

    /// <summary>
    /// Typed backing fields. Text fields that start as null are reported as empty strings by their
    /// getters and by PerformAction reads. PerformAction's reset branch assigns each field the same
    /// value as its initializer here, so changing an initializer requires the matching change in
    /// that branch.
    /// </summary>
    string  _Database           = null;
    string  _UserID             = null; // UID=
    string  _Password           = null; // Password=
    string  _Server             = null; // Server=
    /// <summary>
    /// Pool sizes start and reset at zero; their setters reject negatives but never compare minimum
    /// against maximum.
    /// </summary>
    int     _MinPoolSize        = 0;    // MinPoolSize=
    int     _MaxPoolSize        = 0;    // MaxPoolSize=
    int     _ConnectTimeout     = 0;    // "Connect Timeout", "Connection Timeout"=
    /// <summary>
    /// Starts at 60 rather than zero, and Reset also restores 60. The setter accepts -1 and
    /// anything above it.
    /// </summary>
    int     _ConnectionLifetime = 60;     // "Connection Lifetime"=
    bool    _ConnectionReset    = false;  // ConnectionReset
    bool    _Pooling            = true;   // Pooling=
    bool    _Enlist             = true;   // Enlist=
    bool    _PersistSecurityInfo      = false;  // PersistSecurityInfo=
    bool    _ConnStrPwdEncrypt  = true;	  // ConnStrPwdEncrypt=
    bool    _EnsureDefaultDFRM  = false;  // EnsureDefaultDFRM=
    /// <summary>
    /// Starts and resets at -1, a value the QueryTimeout setter itself refuses because it accepts
    /// only zero or more. So -1 appears only as the initial and reset state.
    /// </summary>
    int     _QueryTimeout	      = -1;	  // QueryTimeout=
    string  _IsolationLevel     = null; // "Isolation Level"=
    string  _CurrentSchema      = null; // "CurrentSchema","Current Schema"=
    string  _CLISchema          = null; // CLISchema=
    string  _SysSchema          = null; // SysSchema=
    string  _DBName             = null; // DBName=
    string  _TableType          = null; // TableType=
    string  _SchemaList         = null; // SchemaList=
    /// <summary>
    /// MapDate, MapTime and MapTimestamp each accept only 0, 1 or 2 in their setters; zero is both
    /// the start and the reset value.
    /// </summary>
    int     _MapDate            = 0;      // MapDate=
    int     _MapTime            = 0;      // MapTime=
    int     _MapTimestamp       = 0;      // MapTimestamp=
     int     _StaticLatch        = 0;      // StaticLatch=
    int     _Graphic            = 0;      // Graphic=
    int     _ConvertToLong      = 0;      // ConvertToLong=
    string  _Authentication     = null;
    string   _Instance           = null;  // Instance=
    int      _Interrupt          = 0;     // Interrupt=
    /// <summary>
    /// Starts as an empty string rather than null, so its getter can return the field without a
    /// null guard; Reset also restores the empty string.
    /// </summary>
    string   _ServerType          = "";     // ServerType=
    bool     _HostVarParameters    = false; // HostVarParameters=
    /// <summary>
    /// Set true whenever Authentication is assigned through its property setter, and cleared when
    /// Authentication is removed. When ClientEncAlg is removed, Remove reads this flag to decide
    /// whether the Authentication entry goes too.
    /// </summary>
    bool     bManSet_Authentication = false;   
    /// <summary>
    /// Null means no algorithm is held. While this field is non-null, the Authentication setter
    /// accepts only SERVER_ENCRYPT, in any letter case.
    /// </summary>
    string   _ClientEncAlg        = null;
    bool     _DelimIdent             = true;    // DelimIdent=
    string   _TrustedContextSystemUserID     = ""; // Trusted Context System User ID or tcsuid = 
    string   _TrustedContextSystemPassword   = ""; // Trusted Context System Password or tcspwd = 
    string   _Security               = "";     // Security=
    string 	_SSLClientKeystoredb 				 = "";			// SSLClientKeystoredb
    string 	_SSLClientKeystash 					 = "";			// SSLClientKeystash
    string   _SSLClientLabel 							= "";			// SSLClientLabel
    string   _SSLClientKeystoreDBPassword = "";			// SSLClientKeystoreDBPassword
    string   _ConcurrentAccessResolution  = "";         // ConcurrentAccessResolition
    /// <summary>
    /// Starts at DYNAMIC, and the next field starts at OFF; Reset restores those exact strings, and
    /// neither setter validates its input.
    /// </summary>
    string   _executionMode      ="DYNAMIC" ;         // executionmode 
    string   _captureMode        ="OFF" ;         // CaptureMode 
    string   _pureQueryXML        = "" ;         // pureQueryXML 
    string   _traceFile           = "";            //traceFile
    int     _CodePage              = 0;               // CodePage=
    string   _WalletID              = "";        // walletID
    string   _WalletPwd             = "";        // walletPwd
    string   _StatementConcentrator = "";        // StatementConcentrator
    bool     _DisableCursorHold     = false;     // DisableCursorHold
    bool     _RetrieveXmlInBinaryFormat = false;         // RetrieveXmlInBinaryFormat=
    bool     _SkipSynonymProcessing     = true;            // SkipSynonymProcessing=
    string   _DB2Explain              = "";   // DB2Explain
    string _ClientAccountingString    = "";   // ClientAccountingString =
    string _ClientApplicationName     = "";   // ClientApplicationName =
    string _ClientUserID              = "";   // ClientUserID =
    string _ClientWorkstationName     = "";   // ClientWorkstationName =
    string _ProgramId                 = "";   // ProgramId =
    string _ProgramName               = "";   // ProgramName =      
    string _SessionTimeZone	        = "";		// SessionTimeZone 
    string _InternalProperty9         = "";
    string _CurrentSQLID              = "";     // CurrentSQLID
    /// <summary>
    /// Held as an enum rather than text. The property converts to and from the text form through
    /// nmpUtils helpers, and Reset restores UnInitialized.
    /// </summary>
    CS_FitHighPrecisionType _FitHighPrecisionType = CS_FitHighPrecisionType.UnInitialized;   //FitHighPrecisionType
    string _TargetPrincipal             = "";      // TargetPrincipal
    bool _RetryParameterBindingOnError =true;       // RetryParameterBindingOnError
    int _ConnectNodeNumber               = 0;      // ConnectNodeNumber
    string _CurrentPackageSet            = "";     // CurrentPackageSet
    string  _NewPWD                   = "";     // NewPWD       
    bool _allowDynamicSQL              = false;   // allowDynamicSQL
    bool _capturedOnly                 = false;   // capturedOnly
    bool _enableDynamicSQLReplacement  = false;   // enableDynamicSQLReplacement
    /// <summary>
    /// Starts and resets at -1; its setter stores any int without a range check.
    /// </summary>
    int  _maxNonParmSQL                = -1;       // maxNonParmSQL
    /// <summary>
    /// Starts and resets at NOT_SET. Values arriving through the indexer are upper-cased before
    /// they reach the property, while direct property assignment keeps the caller's casing.
    /// </summary>
    string _sqlLiteralSubstitution     = "NOT_SET";     // sqlLiteralSubstitution
    string _traceLevel                 = "OFF";        // traceLevel
    string _propertiesGroupId          = "";          // propertiesGroupId
    string _pureQueryXmlRepository     = "";          // pureQueryXmlRepository
    string _repositoryRequired         = "";         // repositoryRequired
    bool _EnableEFCaseSensitivity      = false;        // EnableEFCaseSensitivity
    string _ClientCorrelationToken     = "";           // ClientCorrelationToken

    /// <summary>
    /// Builds the table that maps each Keywords value to its canonical name. Any slot not assigned
    /// here stays null, so every enum member needs a line. The name chosen is what Keys returns and
    /// what Remove deletes from the base store, so it must equal the key the member's setter passes
    /// to SetValue.
    /// </summary>
    private static string[] InitKeywords() 
    {
		  // The length is LastCount, so the valid indexes are 0 through 80 and LastCount itself is
		  // out of range.
		  string[] s = new string[(int)Keywords.LastCount];
          s[(int)Keywords.Database] = "Database";
          s[(int)Keywords.User_ID] = "User ID";                 
          s[(int)Keywords.Password] = "Password";            
          s[(int)Keywords.Server] = "Server";
          s[(int)Keywords.ConnectionLifetime] = "Connection Lifetime";
          s[(int)Keywords.ConnectionReset] = "Connection Reset";
          s[(int)Keywords.Enlist] = "Enlist";
          s[(int)Keywords.MaxPoolSize] = "Max Pool Size";
          s[(int)Keywords.MinPoolSize] = "Min Pool Size";
          s[(int)Keywords.PersistSecurityInfo] = "Persist Security Info";
          s[(int)Keywords.ConnStrPwdEncrypt] = "ConnStrPwdEncrypt";
          s[(int)Keywords.EnsureDefaultDFRM] = "EnsureDefaultDFRM"; 
          s[(int)Keywords.Pooling] = "Pooling";
          s[(int)Keywords.Connect_Timeout] = "Connect Timeout";
          s[(int)Keywords.QueryTimeout] = "QueryTimeout";
          s[(int)Keywords.IsolationLevel] = "IsolationLevel";
          s[(int)Keywords.CurrentSchema] = "CurrentSchema";
          s[(int)Keywords.CLISchema] = "CLISchema";
          s[(int)Keywords.SysSchema] = "SysSchema";
          s[(int)Keywords.DBName] = "DBName";
          s[(int)Keywords.TableType] = "TableType";
          s[(int)Keywords.SchemaList] = "SchemaList";
          s[(int)Keywords.MapDate] = "MapDate";
          s[(int)Keywords.MapTime] = "MapTime";
          s[(int)Keywords.MapTimestamp] = "MapTimestamp";
          s[(int)Keywords.StaticLatch] = "StaticLatch";
          s[(int)Keywords.Graphic] = "Graphic";
          s[(int)Keywords.ConvertToLong] = "ConvertToLong";
          s[(int)Keywords.Authentication] = "Authentication";
          s[(int)Keywords.Instance] = "Instance";
          s[(int)Keywords.Interrupt] = "Interrupt";
          s[(int)Keywords.ServerType] = "ServerType";
          s[(int)Keywords.HostVarParameters] = "HostVarParameters";
          s[(int)Keywords.ClientEncAlg] = "ClientEncAlg";
          s[(int)Keywords.DelimIdent] = "DelimIdent";
          s[(int)Keywords.TrustedContextSystemUserID] = "TrustedContextSystemUserID"; 
          s[(int)Keywords.TrustedContextSystemPassword] = "TrustedContextSystemPassword"; 
          s[(int)Keywords.Security] = "Security"; 
          s[(int)Keywords.SSLClientKeystoredb] = "SSLClientKeystoredb";
          s[(int)Keywords.SSLClientKeystash] = "SSLClientKeystash";
          s[(int)Keywords.SSLClientLabel] = "SSLClientLabel"; 
          s[(int)Keywords.SSLClientKeystoreDBPassword] = "SSLClientKeystoreDBPassword";
         s[(int)Keywords.ConcurrentAccessResolution] = "ConcurrentAccessResolution";
         s[(int)Keywords.executionMode] = "executionMode";
         s[(int)Keywords.captureMode] = "captureMode";
         s[(int)Keywords.pureQueryXML] = "pureQueryXML";
         s[(int)Keywords.traceFile] = "traceFile";
         s[(int)Keywords.CodePage] = "CodePage";
         s[(int)Keywords.WalletID] = "WalletID";
         s[(int)Keywords.WalletPwd] = "WalletPwd";
         s[(int)Keywords.StatementConcentrator] = "StatementConcentrator";
         s[(int)Keywords.DisableCursorHold] = "DisableCursorHold";
         s[(int)Keywords.RetrieveXmlInBinaryFormat] = "RetrieveXmlInBinaryFormat";         
         s[(int)Keywords.SkipSynonymProcessing] = "SkipSynonymProcessing";
         s[(int)Keywords.DB2Explain] = "DB2Explain";
         s[(int)Keywords.ClientAccountingString] = "ClientAccountingString";    
         s[(int)Keywords.ClientApplicationName] = "ClientApplicationName";    
         s[(int)Keywords.ClientUserID] = "ClientUserID";     
         s[(int)Keywords.ClientWorkstationName] = "ClientWorkstationName";    
         s[(int)Keywords.ProgramId] = "ProgramId";                  
         s[(int)Keywords.ProgramName] = "ProgramName";
         s[(int)Keywords.SessionTimeZone] = "SessionTimeZone";      
         s[(int)Keywords.FitHighPrecisionType] = "FitHighPrecisionType";   
         s[(int)Keywords.TargetPrincipal] = "TargetPrincipal";    
         s[(int)Keywords.RetryParameterBindingOnError] = "RetryParameterBindingOnError";   
         s[(int)Keywords.ConnectNodeNumber] = "ConnectNodeNumber";   
         s[(int)Keywords.CurrentPackageSet] = "CurrentPackageSet";     
         s[(int)Keywords.InternalProperty9] = "InternalProperty9";     
         s[(int)Keywords.CurrentSQLID] = "CurrentSQLID";     
         s[(int)Keywords.NewPWD] = "NewPWD"; 
         s[(int)Keywords.allowDynamicSQL] = "allowDynamicSQL";   
         s[(int)Keywords.capturedOnly] = "capturedOnly";    
         s[(int)Keywords.enableDynamicSQLReplacement] = "enableDynamicSQLReplacement";   
         s[(int)Keywords.maxNonParmSQL] = "maxNonParmSQL";   
         s[(int)Keywords.sqlLiteralSubstitution] = "sqlLiteralSubstitution";     
         s[(int)Keywords.traceLevel] = "traceLevel";     
         s[(int)Keywords.propertiesGroupId] = "propertiesGroupId";     
         s[(int)Keywords.pureQueryXmlRepository] = "pureQueryXmlRepository";     
         s[(int)Keywords.repositoryRequired] = "repositoryRequired";     
         s[(int)Keywords.ClientCorrelationToken] = "ClientCorrelationToken";     
         s[(int)Keywords.EnableEFCaseSensitivity] = "EnableEFCaseSensitivity";     
         
      return s;
    }

    /// <summary>
    /// Builds the alias table. Dictionary.Add throws on a duplicate key, and under the
    /// case-insensitive comparer two spellings that differ only in case count as duplicates. A
    /// repeated alias therefore makes the type's static initialization fail.
    /// </summary>
    private static Dictionary<string, Keywords> InitHash() 
    {
      // The capacity is the 81 keywords plus 13 extra spellings: 2 more for User_ID, 1 each for
      // Password, PersistSecurityInfo, QueryTimeout, IsolationLevel and CurrentSchema, 2 for
      // Connect_Timeout, and 2 each for the two trusted-context keywords. That gives 94.
      Dictionary<string, Keywords> hash = new Dictionary<string, Keywords>((int)Keywords.LastCount+13, StringComparer.InvariantCultureIgnoreCase);

      hash.Add("Database", Keywords.Database);
      hash.Add("UserID",Keywords.User_ID);
      hash.Add("User ID",Keywords.User_ID);
      hash.Add("uid",Keywords.User_ID);
        hash.Add("Password",Keywords.Password);
      hash.Add("pwd",Keywords.Password);
      hash.Add("Server",Keywords.Server);
      hash.Add("Connection Lifetime",Keywords.ConnectionLifetime);
      hash.Add("Connection Reset",Keywords.ConnectionReset);
      hash.Add("Enlist",Keywords.Enlist);
      hash.Add("Max Pool Size",Keywords.MaxPoolSize);
      hash.Add("Min Pool Size",Keywords.MinPoolSize);
      hash.Add("PersistSecurityInfo",Keywords.PersistSecurityInfo);
      hash.Add("Persist Security Info",Keywords.PersistSecurityInfo);
      hash.Add("ConnStrPwdEncrypt", Keywords.ConnStrPwdEncrypt);
      hash.Add("EnsureDefaultDFRM", Keywords.EnsureDefaultDFRM);
      hash.Add("Pooling",Keywords.Pooling);
      hash.Add("ConnectTimeout",Keywords.Connect_Timeout);
      hash.Add("Connect Timeout",Keywords.Connect_Timeout);
      hash.Add("Connection Timeout",Keywords.Connect_Timeout);
      hash.Add("QueryTimeout",Keywords.QueryTimeout);
      hash.Add("Query Timeout",Keywords.QueryTimeout);     
	    hash.Add("IsolationLevel", Keywords.IsolationLevel);
    	hash.Add("Isolation Level", Keywords.IsolationLevel);
    	hash.Add("CurrentSchema", Keywords.CurrentSchema);
    	hash.Add("Current Schema", Keywords.CurrentSchema);
    	hash.Add("CLISchema", Keywords.CLISchema);
    	hash.Add("SysSchema", Keywords.SysSchema);
    	hash.Add("DBName", Keywords.DBName);
    	hash.Add("TableType", Keywords.TableType);
    	hash.Add("SchemaList", Keywords.SchemaList);
    	hash.Add("MapDate", Keywords.MapDate);
    	hash.Add("MapTime", Keywords.MapTime);
    	hash.Add("MapTimestamp", Keywords.MapTimestamp);
      hash.Add("StaticLatch", Keywords.StaticLatch);
      hash.Add("Graphic", Keywords.Graphic);
      hash.Add("ConvertToLong", Keywords.ConvertToLong);
      hash.Add("Authentication", Keywords.Authentication); 
      hash.Add("Instance", Keywords.Instance);
      hash.Add("Interrupt", Keywords.Interrupt);
      hash.Add("ServerType", Keywords.ServerType);
      hash.Add("HostVarParameters", Keywords.HostVarParameters); 
      hash.Add("ClientEncAlg", Keywords.ClientEncAlg);
      hash.Add("DelimIdent", Keywords.DelimIdent);
      hash.Add("TrustedContextSystemUserID",Keywords.TrustedContextSystemUserID); 
      hash.Add("Trusted Context System User ID", Keywords.TrustedContextSystemUserID); 
      hash.Add("tcsuid", Keywords.TrustedContextSystemUserID); 
      hash.Add("TrustedContextSystemPassword",Keywords.TrustedContextSystemPassword); 
      hash.Add("Trusted Context System Password", Keywords.TrustedContextSystemPassword);
      hash.Add("tcspwd", Keywords.TrustedContextSystemPassword);
      hash.Add("Security",Keywords.Security); 
      hash.Add("SSLClientKeystoredb",Keywords.SSLClientKeystoredb);
      hash.Add("SSLClientKeystash", Keywords.SSLClientKeystash);
      hash.Add("SSLClientLabel", Keywords.SSLClientLabel);
      hash.Add("SSLClientKeystoreDBPassword", Keywords.SSLClientKeystoreDBPassword);
      hash.Add("ConcurrentAccessResolution",Keywords.ConcurrentAccessResolution);
      hash.Add("executionMode",Keywords.executionMode);
      hash.Add("captureMode",Keywords.captureMode);
      hash.Add("pureQueryXML",Keywords.pureQueryXML);
      hash.Add("traceFile",Keywords.traceFile);
      hash.Add("CodePage", Keywords.CodePage); 
      hash.Add("WalletID", Keywords.WalletID);
      hash.Add("WalletPwd", Keywords.WalletPwd);
      hash.Add("StatementConcentrator", Keywords.StatementConcentrator);
      hash.Add("DisableCursorHold", Keywords.DisableCursorHold);		
      hash.Add("RetrieveXmlInBinaryFormat", Keywords.RetrieveXmlInBinaryFormat);
      hash.Add("SkipSynonymProcessing", Keywords.SkipSynonymProcessing);
      hash.Add("DB2Explain", Keywords.DB2Explain);
    	hash.Add("ClientAccountingString",Keywords.ClientAccountingString);
    	hash.Add("ClientApplicationName",Keywords.ClientApplicationName);
    	hash.Add("ClientUserID",Keywords.ClientUserID);
    	hash.Add("ClientWorkstationName",Keywords.ClientWorkstationName);
    	hash.Add("ProgramId",Keywords.ProgramId);
    	hash.Add("ProgramName",Keywords.ProgramName);
    	hash.Add("SessionTimeZone",Keywords.SessionTimeZone);
    	hash.Add("FitHighPrecisionType",Keywords.FitHighPrecisionType);  
    	hash.Add("TargetPrincipal",Keywords.TargetPrincipal);  
      hash.Add("RetryParameterBindingOnError", Keywords.RetryParameterBindingOnError);  
    	hash.Add("ConnectNodeNumber",Keywords.ConnectNodeNumber);
    	hash.Add("CurrentPackageSet",Keywords.CurrentPackageSet);     	
    	hash.Add("InternalProperty9",Keywords.InternalProperty9);   
    	hash.Add("CurrentSQLID",Keywords.CurrentSQLID);   
    	hash.Add("NewPWD",Keywords.NewPWD);    	
    	hash.Add("allowDynamicSQL",Keywords.allowDynamicSQL);    
    	hash.Add("capturedOnly",Keywords.capturedOnly);    
    	hash.Add("enableDynamicSQLReplacement",Keywords.enableDynamicSQLReplacement);
    	hash.Add("maxNonParmSQL",Keywords.maxNonParmSQL);    
    	hash.Add("sqlLiteralSubstitution",Keywords.sqlLiteralSubstitution);      
    	hash.Add("traceLevel",Keywords.traceLevel);      
    	hash.Add("propertiesGroupId",Keywords.propertiesGroupId);      
      	hash.Add("pureQueryXmlRepository",Keywords.pureQueryXmlRepository);      
      	hash.Add("repositoryRequired",Keywords.repositoryRequired);   
        hash.Add("ClientCorrelationToken",Keywords.ClientCorrelationToken);      
        hash.Add("EnableEFCaseSensitivity",Keywords.EnableEFCaseSensitivity);   
         
      // Debug-only check that the alias arithmetic still holds. Adding an alias means raising the
      // 13 both here and in the capacity. A new keyword with a single name needs no change,
      // because LastCount grows with it.
      Debug.Assert((int)Keywords.LastCount + 13 == hash.Count, "initial expected size is incorrect");
      return hash;
    }

    /// <summary>
    /// Creates a new instance of an IfxConnectionStringBuilder object.
    /// </summary>
    public IfxConnectionStringBuilder() : this((string)null) 
    {
      // Trace guard evaluated once per call: tracing is skipped once runtime shutdown has begun.
      // The same guard opens nearly every member below. The chained string constructor has already
      // run with null, so no parsing happened and _bDoneConstructor is already true here.
      bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (trace)
        IfxTrace.PDEntry(0x1AA301CC);
      _bDoneConstructor = true;
      if (trace)
        IfxTrace.PDExit(0x1AA301CC, 0, 0);
    }

    /// <summary>
    /// Creates a new instance of an IfxConnectionStringBuilder object, using the
    /// content of the specified connection string.
    /// </summary>
    /// <param name="connectionString">An Prireria connection string to use for initializing the builder.</param>
    public IfxConnectionStringBuilder(string connectionString) 
    {
      bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      // The trace records the incoming connection string only after IfxConnection's helper has
      // stripped the password from it.
      if (trace)
        IfxTrace.PDEntry1(0x1AA301CD, 6, 0, IfxConnection.RemoveConnectionStringPassword(connectionString, true));
      // Null or empty input leaves every field at its initializer. Otherwise, assigning the
      // inherited ConnectionString parses the text: the base setter clears the store and feeds
      // each pair through this type's indexer. An unknown keyword therefore throws, and each value
      // passes through its typed setter and that setter's checks.
      if (connectionString != null && connectionString.Length > 0)
        ConnectionString = connectionString;

      // Set only after parsing, so a Clear that the base setter triggers during parsing leaves the
      // fields alone.
      _bDoneConstructor = true;
      if (trace)
        IfxTrace.PDExit(0x1AA301CD, 0, 0);
    }

    /// <summary>
    /// <para>Gets or sets the value associated with the specified key.</para>
    /// </summary>
    /// <value><para>The value associated with the specified key. However, if the keyword is not
    /// found, attempting to get it returns null.</para></value>
    public override object this[string keyword] 
    {
      get 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30247, 6, 0, keyword);
        // Resolving the name throws for an unknown keyword. For a known keyword the getter returns
        // the typed field value, which for a keyword never set is its default rather than null;
        // for example, Connection Lifetime reads 60 on a fresh builder.
        object ret = GetKeywordValue(GetIndex(keyword));
        if (trace)
          IfxTrace.PDExit(0x1AA30247, 0, 0);
        return ret;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30248, 6, 0, keyword);
        // A null value removes the keyword instead of storing it. Any other value is resolved and
        // routed to the typed setter, after ConvertToString, ConvertToInt32 or ConvertToBoolean as
        // the keyword needs. For example, assigning "app1" under "uid" resolves to User_ID, goes
        // through the UserID setter, and is stored under the canonical key User ID.
        if (value != null)
        {
          Keywords index = GetIndex(keyword);
          PerformAction(index, value, ActionType.SetKeyword);
        }
        else
          Remove(keyword);
        if (trace)
          IfxTrace.PDExit(0x1AA30248, 0, 0);
      }
    }

    /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.Database"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Source")]
    [DisplayName("Database")]
    [ResDescription("IfxConnectionStringBuilder_Database")]   
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string Database
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3024D);
        // A null field reads as an empty string, so callers never see null from this property even
        // before anything is set.
        string database = (_Database != null) ? _Database : "";
        if (trace)
          IfxTrace.PDExit1(0x1AA3024D, 0, 0, 6, 0, database);
        return database;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3024E, 6, 0, value);
        // The base store is written first under the canonical name. The string SetValue throws on
        // null, so a null assignment fails before the field changes, and both forms keep their old
        // value.
        SetValue("Database", value);
        _Database = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3024E, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.UserID"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Security")]
    [DisplayName("UserID")]
    [ResDescription("IfxConnectionStringBuilder_UserID")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string UserID
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA301CE);
        // Same null-to-empty rule as Database; aliases UserID, User ID and uid all read through
        // this field.
        string userID = (_UserID != null) ? _UserID : "";
        if (trace)
          IfxTrace.PDExit1(0x1AA301CE, 0, 0, 6, 0, userID);
        return userID;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA301CF, 6, 0, value);
        // Always stored under User ID with a space, the canonical spelling, whichever alias was
        // used to reach this setter. Remove and ShouldSerialize depend on that spelling.
        SetValue("User ID", value);
        _UserID = value;
        if (trace)
          IfxTrace.PDExit(0x1AA301CF, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.Password"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Security")]
    [PasswordPropertyText(true)]
    [DisplayName("Password")]
    [ResDescription("IfxConnectionStringBuilder_Password")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string Password
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3024B);
        // The exit trace logs a fixed mask instead of the password; the real value is still
        // returned on the next line.
        if (trace)
          IfxTrace.PDExit1(0x1AA3024B, 0, 0, 6, 0, "******");
        return (_Password != null) ? _Password : "";
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3024C, 6, 0, "******");
        // Stored under the canonical Password key even when reached through the pwd alias. The
        // entry trace above masks the value, as PerformAction's trace does for this keyword.
        SetValue("Password", value);
        _Password = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3024C, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.Server"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Source")]
    [DisplayName("Server")]    
    [ResDescription("IfxConnectionStringBuilder_Server")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string Server
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3024F);
        if (trace)
          IfxTrace.PDExit1(0x1AA3024F, 0, 0, 6, 0, _Server);
        // Null becomes empty on read. The field is null only in its initial or reset state,
        // because the setter refuses null through SetValue.
        return (_Server != null) ? _Server : "";
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30250, 6, 0, value);
        SetValue("Server", value);
        _Server = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30250, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.Pooling"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Pooling")]
    [DisplayName("Pooling")]
    [ResDescription("IfxConnectionStringBuilder_Pooling")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public bool Pooling
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30251);
        if (trace)
          IfxTrace.PDExit1(0x1AA30251, 0, 0, 34, 0, _Pooling);
        // Starts and resets to true, so a builder that never mentions Pooling reports it as
        // enabled.
        return (_Pooling) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30252, 6, 0, value);
        // The bool SetValue overload stores the text True or False. Input such as yes or 1 given
        // through the indexer is therefore normalized before it reaches the store.
        SetValue("Pooling" , (bool)value);
        _Pooling = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30252, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.MinPoolSize"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Pooling")]
    [DisplayName("Min Pool Size")]
    [ResDescription("IfxConnectionStringBuilder_MinPoolSize")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public int MinPoolSize
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30253);
        if (trace)
          IfxTrace.PDExit1(0x1AA30253, 0, 0, 13, 0, _MinPoolSize);
        return (_MinPoolSize) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30254, 13, 0, value);
        // Only negatives are rejected; zero is accepted and is also the reset value. The exception
        // is thrown before SetValue, so neither the store nor the field changes.
        if ( value < 0 )
          throw ADP.InvalidConnectionOption("Min Pool Size");
        SetValue("Min Pool Size" , (int)value);
        _MinPoolSize = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30254, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.MaxPoolSize"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Pooling")]
    [DisplayName("Max Pool Size")]
    [ResDescription("IfxConnectionStringBuilder_MaxPoolSize")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public int MaxPoolSize
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30255);
        if (trace)
          IfxTrace.PDExit1(0x1AA30255, 0, 0, 13, 0, _MaxPoolSize);
        return (_MaxPoolSize) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30256, 13, 0, value);
        // Same rule as MinPoolSize: negatives throw before anything is written, zero passes, and
        // no comparison with MinPoolSize is made.
        if ( value < 0 )
          throw ADP.InvalidConnectionOption("Max Pool Size");
        SetValue("Max Pool Size" , (int)value);
        _MaxPoolSize = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30256, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.ConnectionReset"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Pooling")]
    [DisplayName("Connection Reset")]
    [ResDescription("IfxConnectionStringBuilder_ConnectionReset")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public bool ConnectionReset
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30259);
        if (trace)
          IfxTrace.PDExit1(0x1AA30259, 0, 0, 34, 0, _ConnectionReset);
        return (_ConnectionReset) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3025A, 34, 0, value);
        // Starts and resets to false; the value is stored as True or False text.
        SetValue("Connection Reset" , (bool)value);
        _ConnectionReset = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3025A, 0, 0);
      }
    }


     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.ConnectionLifeTime"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Pooling")]
    [DisplayName("Connection Lifetime")]
    [ResDescription("IfxConnectionStringBuilder_ConnectionLifetime")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public int ConnectionLifeTime
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3025B);
        if (trace)
          IfxTrace.PDExit1(0x1AA3025B, 0, 0, 13, 0, _ConnectionLifetime);
        return (_ConnectionLifetime) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3025C, 13, 0, value);
        // The lower bound is -1, not 0: -1 and 0 both pass, while -2 throws. The property name's
        // casing differs from the canonical key Connection Lifetime used in the store.
        if ( value < -1 )
          throw ADP.InvalidConnectionOption("Connection Lifetime");
        SetValue("Connection Lifetime" , (int)value);
        _ConnectionLifetime = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3025C, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.Enlist"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Pooling")]
    [Browsable(false)]
    [DisplayName("Enlist")]
    [ResDescription("IfxConnectionStringBuilder_Enlist")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public bool Enlist
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3025D);
        if (trace)
          IfxTrace.PDExit1(0x1AA3025D, 0, 0, 34, 0, _Enlist);
        return (_Enlist) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3025E, 34, 0, value);
        // Hidden from property grids by Browsable(false), but still settable through the indexer
        // and the connection string. Starts and resets to true.
        SetValue("Enlist" , (bool)value);
        _Enlist = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3025E, 0, 0);
      }
    }

      /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.PersistSecurityInfo"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Security")]
    [DisplayName("PersistSecurityInfo")]
    [ResDescription("IfxConnectionStringBuilder_PersistSecurityInfo")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public bool PersistSecurityInfo
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3025F);
        if (trace)
          IfxTrace.PDExit1(0x1AA3025F, 0, 0, 34, 0, _PersistSecurityInfo);
        return (_PersistSecurityInfo) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30260, 34, 0, value);
        // Reached through both PersistSecurityInfo and Persist Security Info, and always stored
        // under the spaced canonical form.
        SetValue("Persist Security Info" , (bool)value);
        _PersistSecurityInfo = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30260, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.ConnStrPwdEncrypt"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [Browsable(false)]
    public bool ConnStrPwdEncrypt
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30261);
        if (trace)
          IfxTrace.PDExit1(0x1AA30261, 0, 0, 34, 0, _ConnStrPwdEncrypt);
        return (_ConnStrPwdEncrypt) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30262, 34, 0, value);
        // Starts and resets to true. Apart from Browsable(false), the property carries no category
        // or description attributes.
        SetValue("ConnStrPwdEncrypt" , (bool)value);
        _ConnStrPwdEncrypt = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30262, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.EnsureDefaultDFRM"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("EnsureDefaultDFRM")]
    [ResDescription("IfxConnectionStringBuilder_EnsureDefaultDFRM")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public bool EnsureDefaultDFRM
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30263);
        if (trace)
          IfxTrace.PDExit1(0x1AA30263, 0, 0, 34, 0, _EnsureDefaultDFRM);
        return (_EnsureDefaultDFRM) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30264, 34, 0, value);
        // Resolves to the bool SetValue overload, so the store holds True or False; reset restores
        // false.
        SetValue("EnsureDefaultDFRM" , value); 
        _EnsureDefaultDFRM = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30264, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.Connect_Timeout"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("Connect Timeout")]
    [ResDescription("IfxConnectionStringBuilder_ConnectionTimeout")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public int Connect_Timeout
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30257);
        if (trace)
          IfxTrace.PDExit1(0x1AA30257, 0, 0, 13, 0, _ConnectTimeout);
        return (_ConnectTimeout) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30258, 13, 0, value);
        // The accepted range is 0 to 32767 (Int16.MaxValue), so 40000 throws here even though it
        // fits an int. Through the indexer, a failed integer conversion gets a second attempt as a
        // double; see the Connect_Timeout case in PerformAction.
        if ( value < 0 || value > Int16.MaxValue)
          throw ADP.InvalidConnectionOption( "Connect Timeout" );
        SetValue("Connect Timeout" , (int)value); 
        _ConnectTimeout = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30258, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.QueryTimeout"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("QueryTimeout")]
    [ResDescription("IfxConnectionStringBuilder_QueryTimeout")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public int QueryTimeout
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3045F);
        if (trace)
          IfxTrace.PDExit1(0x1AA3045F, 0, 0, 13, 0, _QueryTimeout);
        return (_QueryTimeout) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30460, 13, 0, value);
        // Rejects negatives, so the initial -1 can't be assigned back through this setter. Only
        // Remove or Clear restore it, through Reset.
        if ( value < 0 )
          throw ADP.InvalidConnectionOption("QueryTimeout");
        SetValue("QueryTimeout" , (int)value);
        _QueryTimeout = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30460, 0, 0);
      }
    }
    


     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.IsolationLevel"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("IsolationLevel")]
    [ResDescription("IfxConnectionStringBuilder_IsolationLevel")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    [Browsable(true)]
	public string IsolationLevel
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30265);
        if (trace)
          IfxTrace.PDExit1(0x1AA30265, 0, 0, 6, 0, _IsolationLevel);
        return (_IsolationLevel != null) ? _IsolationLevel : "";
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30266, 6, 0, value);
        // The text is stored without validation. The spaced alias Isolation Level also lands here,
        // and the entry is stored under IsolationLevel without the space.
        SetValue("IsolationLevel", value);
        _IsolationLevel = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30266, 0, 0);
      }
	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.CurrentSchema"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("CurrentSchema")]
    [ResDescription("IfxConnectionStringBuilder_CurrentSchema")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public string CurrentSchema
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30461);
        if (trace)
          IfxTrace.PDExit1(0x1AA30461, 0, 0, 6, 0, _CurrentSchema);
        return (_CurrentSchema != null) ? _CurrentSchema : "";
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30462, 6, 0, value);
        // Also reached through the alias Current Schema; stored unvalidated under the unspaced
        // canonical name.
        SetValue("CurrentSchema", value);
        _CurrentSchema = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30462, 0, 0);
      }
	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.CLISchema"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords")]
    [DisplayName("CLISchema")]
    [ResDescription("IfxConnectionStringBuilder_CLISchema")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public string CLISchema
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30463);
        if (trace)
          IfxTrace.PDExit1(0x1AA30463, 0, 0, 6, 0, _CLISchema);
        return (_CLISchema != null) ? _CLISchema : "";
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30464, 6, 0, value);
        // Unvalidated text; reset returns the field to null, which the getter reports as empty.
        SetValue("CLISchema", value);
        _CLISchema = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30464, 0, 0);
      }
	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.SysSchema"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords")]
    [DisplayName("SysSchema")]
    [ResDescription("IfxConnectionStringBuilder_SysSchema")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public string SysSchema
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30465);
        if (trace)
          IfxTrace.PDExit1(0x1AA30465, 0, 0, 6, 0, _SysSchema);
        return (_SysSchema != null) ? _SysSchema : "";
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30466, 6, 0, value);
        // Same pattern as CLISchema: unvalidated text whose null start and reset state reads as
        // empty.
        SetValue("SysSchema", value);
        _SysSchema = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30466, 0, 0);
      }
	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.DBName"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords")]
    [DisplayName("DBName")]
    [ResDescription("IfxConnectionStringBuilder_DBName")]
    [RefreshProperties(RefreshProperties.All)
    ]
	public string DBName
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30467);
        if (trace)
          IfxTrace.PDExit1(0x1AA30467, 0, 0, 6, 0, _DBName);
        return (_DBName != null) ? _DBName : "";
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30468, 6, 0, value);
        // Stored as given under DBName, a keyword separate from Database with its own field.
        SetValue("DBName", value);
        _DBName = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30468, 0, 0);
      }
	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.TableType"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [Browsable(false)]
    [ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords")]
    [DisplayName("TableType")]
    [ResDescription("IfxConnectionStringBuilder_TableType")]
    [RefreshProperties(RefreshProperties.All)
    ]
	public string TableType
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30469);
        if (trace)
          IfxTrace.PDExit1(0x1AA30469, 0, 0, 6, 0, _TableType);
        return (_TableType != null) ? _TableType : "";
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3046A, 6, 0, value);
        // Hidden from property grids, but still settable through the indexer and the connection
        // string.
        SetValue("TableType", value);
        _TableType = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3046A, 0, 0);
      }

	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.SchemaList"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [Browsable(true)]
    [ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords")]
    [DisplayName("SchemaList")]
    [ResDescription("IfxConnectionStringBuilder_SchemaList")]
    [RefreshProperties(RefreshProperties.All)
    ]
	public string SchemaList
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3046B);
        if (trace)
          IfxTrace.PDExit1(0x1AA3046B, 0, 0, 6, 0, _SchemaList);
        return (_SchemaList != null) ? _SchemaList : "";
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3046C, 6, 0, value);
        // Unvalidated text; explicitly browsable, unlike TableType.
        SetValue("SchemaList", value);
        _SchemaList = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3046C, 0, 0);
      }

	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.MapDate"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [Browsable(false)]
    [ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords")]
    [DisplayName("MapDate")]
    [ResDescription("IfxConnectionStringBuilder_MapDate")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public int MapDate
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3046F);
        if (trace)
          IfxTrace.PDExit1(0x1AA3046F, 0, 0, 13, 0, _MapDate);
        return (_MapDate) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30470, 13, 0, value);
        // Only 0, 1 and 2 pass; 3 or -1 throws before the store is touched. Through the indexer, a
        // string such as "2" is first converted to int by ConvertToInt32.
        if ( value != 0 && value != 1 && value != 2 )
          throw ADP.InvalidConnectionOption("MapDate");
        SetValue("MapDate", value);
        _MapDate = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30470, 0, 0);
      }
	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.MapTime"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [Browsable(false)]
    [ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords")]
    [DisplayName("MapTime")]
    [ResDescription("IfxConnectionStringBuilder_MapTime")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public int MapTime
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30471);
        if (trace)
          IfxTrace.PDExit1(0x1AA30471, 0, 0, 13, 0, _MapTime);
        return (_MapTime) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30472, 13, 0, value);
		// Same three-value rule as MapDate, checked before any write.
		if ( value != 0 && value != 1 && value != 2 )
          throw ADP.InvalidConnectionOption( "MapTime" );
        SetValue("MapTime", value);
        _MapTime = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30472, 0, 0);
      }
	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.MapTimestamp"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [Browsable(false)]
    [ResCategory("IfxConnectionStringBuilder_Category_SchemaKeywords")]
    [DisplayName("MapTimestamp")]
    [ResDescription("IfxConnectionStringBuilder_MapTimestamp")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public int MapTimestamp
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30473);
        if (trace)
          IfxTrace.PDExit1(0x1AA30473, 0, 0, 13, 0, _MapTimestamp);
        return (_MapTimestamp) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30474, 13, 0, value);
		// Same three-value rule as MapDate and MapTime.
		if ( value != 0 && value != 1 && value != 2 )
          throw ADP.InvalidConnectionOption("MapTimestamp");
        SetValue("MapTimestamp", value);
        _MapTimestamp = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30474, 0, 0);
      }
	}

 /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.StaticLatch"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("StaticLatch")]
    [ResDescription("IfxConnectionStringBuilder_StaticLatch")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public int StaticLatch
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30498);
        if (trace)
          IfxTrace.PDExit1(0x1AA30498, 0, 0, 13, 0, _StaticLatch);
        return (_StaticLatch) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30499, 13, 0, value);
        // No range check, so any int is written as current-culture text.
        SetValue("StaticLatch", value);
        _StaticLatch = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30499, 0, 0);
      }
	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.Graphic"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("Graphic")]
    [ResDescription("IfxConnectionStringBuilder_Graphic")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public int Graphic
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30475);
        if (trace)
          IfxTrace.PDExit1(0x1AA30475, 0, 0, 13, 0, _Graphic);
        return (_Graphic) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30476, 13, 0, value);
        // Any int is accepted; zero is the start and reset value.
        SetValue("Graphic", value);
        _Graphic = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30476, 0, 0);
      }
	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.ConvertToLong"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("ConvertToLong")]
    [ResDescription("IfxConnectionStringBuilder_ConvertToLong")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public int ConvertToLong
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3046D);
        if (trace)
          IfxTrace.PDExit1(0x1AA3046D, 0, 0, 13, 0, _ConvertToLong);
        return (_ConvertToLong) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3046E, 13, 0, value);
        // Any int is accepted and stored without a range check.
        SetValue("ConvertToLong", value);
        _ConvertToLong = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3046E, 0, 0);
      }
	}

    /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.Authentication"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("Authentication")]
    [ResDescription("IfxConnectionStringBuilder_Authentication")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string Authentication
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3045D);
        if (trace)
          IfxTrace.PDExit1(0x1AA3045D, 0, 0, 6, 0, _Authentication);
        return (_Authentication != null) ? _Authentication : "";
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3045E, 6, 0, value);
		// While a ClientEncAlg value is held, only SERVER_ENCRYPT in any letter case is accepted:
		// with ClientEncAlg set, SERVER_encrypt passes and SERVER throws. With no ClientEncAlg,
		// any text is taken.
		if (this._ClientEncAlg != null && !value.ToUpper().Equals("SERVER_ENCRYPT"))
		{
			// On rejection, both conflicting values are traced before the exception, and nothing
			// is written to the store or the field.
			if (trace)
				IfxTrace.PDData2(0x1AA3045E, 10, 6, 0, "ClientEncAlg", 6, 0, this._ClientEncAlg);
			if (trace)
				IfxTrace.PDData2(0x1AA3045E, 11, 6, 0, "Authentication", 6, 0, value);
			throw ADP.InvalidConnectionOption("Authentication");
		}
		else
		{
			// An accepted value updates the store and the field, then marks Authentication as set
			// by the caller. That mark stops a later Remove of ClientEncAlg from also removing
			// Authentication.
			SetValue("Authentication", value);
			this._Authentication = value;
			this.bManSet_Authentication = true;
			if (trace)
				IfxTrace.PDExit(0x1AA3045E, 0, 0);
		}
      }
    }

	/// <summary>
	/// <para>Gets or sets the value associated with 
	/// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.Instance"/> property of the IfxConnectionStringBuilder.</para>
	/// </summary>
	[ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
	[DisplayName("Instance")]
	[ResDescription("IfxConnectionStringBuilder_Instance")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public string Instance
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30507);
        if (trace)
          IfxTrace.PDExit1(0x1AA30507, 0, 0, 6, 0, _Instance);
        return (_Instance != null) ? _Instance : "";
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30508, 6, 0, value);
        // Unvalidated text; null in the field reads as empty.
        SetValue("Instance", value);
        _Instance = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30508, 0, 0);
      }
	}


     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.Interrupt"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("Interrupt")]
    [ResDescription("IfxConnectionStringBuilder_Interrupt")]
    [RefreshProperties(RefreshProperties.All)
    ]  
	public int Interrupt
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30509);
        if (trace)
          IfxTrace.PDExit1(0x1AA30509, 0, 0, 13, 0, _Interrupt);
        return (_Interrupt) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3050A, 13, 0, value);
        // Any int is accepted and stored.
        SetValue("Interrupt", value);
        _Interrupt = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3050A, 0, 0);
      }
	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.ServerType"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Source")]
    [DisplayName("ServerType")]
    [ResDescription("IfxConnectionStringBuilder_ServerType")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public string ServerType
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3053F);
        if (trace)
          IfxTrace.PDExit1(0x1AA3053F, 0, 0, 6, 0, _ServerType);
        // Returned without a null guard, because the field starts and resets to empty text and the
        // setter refuses null.
        return _ServerType;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30540, 6, 0, value);
        SetValue("ServerType", value);
        _ServerType = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30540, 0, 0);
      }
	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.HostVarParameters"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("HostVarParameters")]
    [ResDescription("IfxConnectionStringBuilder_HostVarParameters")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public bool HostVarParameters
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30580);
        if (trace)
          IfxTrace.PDExit1(0x1AA30580, 0, 0, 34, 0, _HostVarParameters);
        return _HostVarParameters;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30581, 34, 0, value);
        // Starts and resets to false; stored as True or False.
        SetValue("HostVarParameters", value);
        _HostVarParameters = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30581, 0, 0);
      }
	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.ClientEncAlg"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Security")]
    [DisplayName("ClientEncAlg")]
    [ResDescription("IfxConnectionStringBuilder_ClientEncAlg")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public string ClientEncAlg
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3054B);
        if (trace)
          IfxTrace.PDExit1(0x1AA3054B, 0, 0, 6, 0, _ClientEncAlg);
        return (_ClientEncAlg != null) ? _ClientEncAlg : "";
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3054C, 6, 0, value);
		// Rejected when an Authentication value other than SERVER_ENCRYPT is already held. A null
		// Authentication, or SERVER_ENCRYPT in any case, passes.
		if (this._Authentication != null && !this._Authentication.ToUpper().Equals("SERVER_ENCRYPT"))
		{
			if (trace)
				IfxTrace.PDData2(0x1AA3054C, 10, 6, 0, "ClientEncAlg", 6, 0, value);
			if (trace)
				IfxTrace.PDData2(0x1AA3054C, 11, 6, 0, "Authentication", 6, 0, this._Authentication);
			throw ADP.InvalidConnectionOption("ClientEncAlg");
		}
		else
		{
			// On success both entries are written: the algorithm, and an Authentication forced to
			// SERVER_ENCRYPT, so the pair stays consistent. The Authentication field is assigned
			// directly, not through its setter, so bManSet_Authentication keeps its previous value
			// and a later Remove of ClientEncAlg may drop Authentication as well.
			SetValue("ClientEncAlg", value);
			this._ClientEncAlg = value;
			SetValue("Authentication", "SERVER_ENCRYPT");
			this._Authentication = "SERVER_ENCRYPT";
			if (trace)
				IfxTrace.PDExit(0x1AA3054C, 0, 0);
		}
      }
	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.DelimIdent"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("DelimIdent")]
    [ResDescription("IfxConnectionStringBuilder_DelimIdent")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public bool DelimIdent
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3050B);
        if (trace)
          IfxTrace.PDExit1(0x1AA3050B, 0, 0, 34, 0, _DelimIdent);
        return _DelimIdent;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3050C, 34, 0, value);
        // Starts and resets to true, so a fresh builder reports it enabled.
        SetValue("DelimIdent", value);
        _DelimIdent = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3050C, 0, 0);
      }
	}

       /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.executionMode"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
    [DisplayName("executionMode")]
    [ResDescription("IfxConnectionStringBuilder_executionMode")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public string executionMode
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30568);
        if (trace)
          IfxTrace.PDExit1(0x1AA30568, 0, 0, 6, 0, _executionMode);
        return _executionMode;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30569, 6, 0, value);
        // No validation; Reset restores DYNAMIC rather than an empty string.
        SetValue("executionMode", value);
        _executionMode = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30569, 0, 0);
      }
	}

       /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.captureMode"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
    [DisplayName("captureMode")]
    [ResDescription("IfxConnectionStringBuilder_captureMode")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public string captureMode
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3056A);
        if (trace)
          IfxTrace.PDExit1(0x1AA3056A, 0, 0, 6, 0, _captureMode);
        return _captureMode;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3056B, 6, 0, value);
        // No validation; Reset restores OFF.
        SetValue("captureMode", value);
        _captureMode = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3056B, 0, 0);
      }
	}

         /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.pureQueryXML"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
    [DisplayName("pureQueryXML")]
    [ResDescription("IfxConnectionStringBuilder_pureQueryXML")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public string pureQueryXML
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3056C);
        if (trace)
          IfxTrace.PDExit1(0x1AA3056C, 0, 0, 6, 0, _pureQueryXML);
        return _pureQueryXML;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3056D, 6, 0, value);
        // Free text; starts and resets to empty.
        SetValue("pureQueryXML", value);
        _pureQueryXML = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3056D, 0, 0);
      }
	}

          /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.traceFile"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
    [DisplayName("traceFile")]
    [ResDescription("IfxConnectionStringBuilder_traceFile")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public string traceFile
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3056E);
        if (trace)
          IfxTrace.PDExit1(0x1AA3056E, 0, 0, 6, 0, _traceFile);
        return _traceFile;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3056F, 6, 0, value);
        // Free text stored as given; resets to empty.
        SetValue("traceFile", value);
        _traceFile = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3056F, 0, 0);
      }
	}

        /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.allowDynamicSQL"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
    [DisplayName("allowDynamicSQL")]
    [ResDescription("IfxConnectionStringBuilder_allowDynamicSQL")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public bool allowDynamicSQL
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA306FE);
        if (trace)
          IfxTrace.PDExit1(0x1AA306FE, 0, 0, 6, 0, _allowDynamicSQL);
        return _allowDynamicSQL;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA306FF, 6, 0, value);
        // Starts and resets to false; input through the indexer passes through ConvertToBoolean.
        SetValue("allowDynamicSQL", value);
        _allowDynamicSQL = value;
        if (trace)
          IfxTrace.PDExit(0x1AA306FF, 0, 0);
      }
	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.capturedOnly"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
    [DisplayName("capturedOnly")]
    [ResDescription("IfxConnectionStringBuilder_capturedOnly")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public bool capturedOnly
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30700);
        if (trace)
          IfxTrace.PDExit1(0x1AA30700, 0, 0, 6, 0, _capturedOnly);
        return _capturedOnly;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30701, 6, 0, value);
        // Boolean with a false default; no cross-check with the other options.
        SetValue("capturedOnly", value);
        _capturedOnly = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30701, 0, 0);
      }
	}

    /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.enableDynamicSQLReplacement"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
    [DisplayName("enableDynamicSQLReplacement")]
    [ResDescription("IfxConnectionStringBuilder_enableDynamicSQLReplacement")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public bool enableDynamicSQLReplacement
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30702);
        if (trace)
          IfxTrace.PDExit1(0x1AA30702, 0, 0, 6, 0, _enableDynamicSQLReplacement);
        return _enableDynamicSQLReplacement;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30703, 6, 0, value);
        // Boolean, default and reset false.
        SetValue("enableDynamicSQLReplacement", value);
        _enableDynamicSQLReplacement = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30703, 0, 0);
      }
	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.maxNonParmSQL"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
    [DisplayName("maxNonParmSQL")]
    [ResDescription("IfxConnectionStringBuilder_maxNonParmSQL")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public int maxNonParmSQL
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30704);
        if (trace)
          IfxTrace.PDExit1(0x1AA30704, 0, 0, 6, 0, _maxNonParmSQL);
        return _maxNonParmSQL;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30705, 6, 0, value);
        // Any int is accepted, including the -1 default.
        SetValue("maxNonParmSQL", value);
        _maxNonParmSQL = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30705, 0, 0);
      }
	}

    /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.sqlLiteralSubstitution"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
    [DisplayName("sqlLiteralSubstitution")]
    [ResDescription("IfxConnectionStringBuilder_sqlLiteralSubstitution")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public string sqlLiteralSubstitution
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30706);
        if (trace)
          IfxTrace.PDExit1(0x1AA30706, 0, 0, 6, 0, _sqlLiteralSubstitution);
        return _sqlLiteralSubstitution;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30707, 6, 0, value);
        // This setter stores the text with the caller's casing; only the indexer path upper-cases
        // it. So assigning enable to the property stores enable, while assigning it through the
        // indexer stores ENABLE.
        SetValue("sqlLiteralSubstitution", value);
        _sqlLiteralSubstitution = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30707, 0, 0);
      }
	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.traceLevel"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
    [DisplayName("traceLevel")]
    [ResDescription("IfxConnectionStringBuilder_traceLevel")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public string traceLevel
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30708);
        if (trace)
          IfxTrace.PDExit1(0x1AA30708, 0, 0, 6, 0, _traceLevel);
        return _traceLevel;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30709, 6, 0, value);
        // No validation; Reset restores OFF.
        SetValue("traceLevel", value);
        _traceLevel = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30709, 0, 0);
      }
	}

        /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.propertiesGroupId"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
    [DisplayName("propertiesGroupId")]
    [ResDescription("IfxConnectionStringBuilder_propertiesGroupId")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public string propertiesGroupId
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3070A);
        if (trace)
          IfxTrace.PDExit1(0x1AA3070A, 0, 0, 6, 0, _propertiesGroupId);
        return _propertiesGroupId;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3070B, 6, 0, value);
        // Free text; starts and resets to empty.
        SetValue("propertiesGroupId", value);
        _propertiesGroupId = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3070B, 0, 0);
      }
	}

        /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.pureQueryXmlRepository"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
    [DisplayName("pureQueryXmlRepository")]
    [ResDescription("IfxConnectionStringBuilder_pureQueryXmlRepository")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public string pureQueryXmlRepository
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3070C);
        if (trace)
          IfxTrace.PDExit1(0x1AA3070C, 0, 0, 6, 0, _pureQueryXmlRepository);
        return _pureQueryXmlRepository;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3070D, 6, 0, value);
        // Free text; starts and resets to empty.
        SetValue("pureQueryXmlRepository", value);
        _pureQueryXmlRepository = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3070D, 0, 0);
      }
	}

         /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.repositoryRequired"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_pureQuery")]
    [DisplayName("repositoryRequired")]
    [ResDescription("IfxConnectionStringBuilder_repositoryRequired")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public string repositoryRequired
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3070E);
        if (trace)
          IfxTrace.PDExit1(0x1AA3070E, 0, 0, 6, 0, _repositoryRequired);
        return _repositoryRequired;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3070F, 6, 0, value);
        // Kept as text, not bool; starts and resets to empty.
        SetValue("repositoryRequired", value);
        _repositoryRequired = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3070F, 0, 0);
      }
	}


     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.CodePage"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("CodePage")]
    [ResDescription("IfxConnectionStringBuilder_CodePage")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public int CodePage
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30570);
        if (trace)
          IfxTrace.PDExit1(0x1AA30570, 0, 0, 13, 0, _CodePage);
        return (_CodePage) ;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30571, 13, 0, value);
        // Any int is accepted; zero is the start and reset value.
        SetValue("CodePage", value);
        _CodePage = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30571, 0, 0);
      }
	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.WalletID"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Security")]
    [DisplayName("WalletID")]
    [ResDescription("IfxConnectionStringBuilder_WalletID")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public string WalletID
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30572);
        if (trace)
          IfxTrace.PDExit1(0x1AA30572, 0, 0, 6, 0, _WalletID);
        return _WalletID;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30573, 6, 0, value);
        // Free text; starts and resets to empty.
        SetValue("WalletID", value);
        _WalletID = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30573, 0, 0);
      }
	}

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.WalletPwd"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Security")]
    [DisplayName("WalletPwd")]
    [ResDescription("IfxConnectionStringBuilder_WalletPwd")]
    [RefreshProperties(RefreshProperties.All)
    ] 
	public string WalletPwd
	{
	  get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30574);
        // Masks the trace output as the other password-style members do; the getter still returns
        // the real value.
        if (trace)
          IfxTrace.PDExit1(0x1AA30574, 0, 0, 6, 0, "******");
        return _WalletPwd;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30575, 6, 0, "******");
        // PerformAction also masks this keyword in its own trace before routing here.
        SetValue("WalletPwd", value);
        _WalletPwd = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30575, 0, 0);
      }
	}


      /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.TrustedContextSystemUserID"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Security")]
    [DisplayName("TrustedContextSystemUserID")]
    [ResDescription("IfxConnectionStringBuilder_TrustedContextSystemUserID")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string TrustedContextSystemUserID
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30621);
        if (trace)
          IfxTrace.PDExit1(0x1AA30621, 0, 0, 6, 0, _TrustedContextSystemUserID);
        return _TrustedContextSystemUserID;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30622, 6, 0, value);
        // Reached through TrustedContextSystemUserID, Trusted Context System User ID and tcsuid,
        // and always stored under the first, canonical spelling.
        SetValue("TrustedContextSystemUserID", value);
        _TrustedContextSystemUserID = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30622, 0, 0);
      }
    }

      /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.TrustedContextSystemPassword"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Security")]
    [PasswordPropertyText(true)]
    [DisplayName("TrustedContextSystemPassword")]
    [ResDescription("IfxConnectionStringBuilder_TrustedContextSystemPassword")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string TrustedContextSystemPassword
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30623);
        // The exit trace is masked. The aliases tcspwd and Trusted Context System Password land
        // here.
        if (trace)
          IfxTrace.PDExit1(0x1AA30623, 0, 0, 6, 0, "******");
        return _TrustedContextSystemPassword;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30624, 6, 0, "******");
        SetValue("TrustedContextSystemPassword", value);
        _TrustedContextSystemPassword = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30624, 0, 0);
      }
    }

    /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.Security"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Security")]
    [DisplayName("Security")]
    [ResDescription("IfxConnectionStringBuilder_Security")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string Security
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3055A);
        if (trace)
          IfxTrace.PDExit1(0x1AA3055A, 0, 0, 6, 0, _Security);
        return _Security;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30559, 6, 0, value);
        // Unvalidated text; starts and resets to empty.
        SetValue("Security", value);
        _Security = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30559, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.SSLClientKeystoredb"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Security")]
    [DisplayName("SSLClientKeystoredb")]
    [ResDescription("IfxConnectionStringBuilder_SSLClientKeystoredb")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string SSLClientKeystoredb
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3055F);
        if (trace)
          IfxTrace.PDExit1(0x1AA3055F, 0, 0, 6, 0, _SSLClientKeystoredb);
        return _SSLClientKeystoredb;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3055E, 6, 0, value);
        // Free text; starts and resets to empty.
        SetValue("SSLClientKeystoredb", value);
        _SSLClientKeystoredb = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3055E, 0, 0);
      }
    }
 
   /// <summary>
   /// <para>Gets or sets the value associated with 
   /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.SSLClientKeystash"/> property of the IfxConnectionStringBuilder.</para>
   /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Security")]
    [DisplayName("SSLClientKeystash")]
    [ResDescription("IfxConnectionStringBuilder_SSLClientKeystash")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string SSLClientKeystash
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30561);
        if (trace)
          IfxTrace.PDExit1(0x1AA30561, 0, 0, 6, 0, _SSLClientKeystash);
        return _SSLClientKeystash;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30560, 6, 0, value);
        // Free text; starts and resets to empty.
        SetValue("SSLClientKeystash", value);
        _SSLClientKeystash = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30560, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.SSLClientLabel"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Security")]
    [DisplayName("SSLClientLabel")]
    [ResDescription("IfxConnectionStringBuilder_SSLClientLabel")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string SSLClientLabel
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30563);
        if (trace)
          IfxTrace.PDExit1(0x1AA30563, 0, 0, 6, 0, _SSLClientLabel);
        return _SSLClientLabel;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30562, 6, 0, value);
        // Free text; starts and resets to empty.
        SetValue("SSLClientLabel", value);
        _SSLClientLabel = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30562, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.SSLClientKeystoreDBPassword"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Security")]
    [DisplayName("SSLClientKeystoreDBPassword")]
    [ResDescription("IfxConnectionStringBuilder_SSLClientKeystoreDBPassword")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string SSLClientKeystoreDBPassword
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30565);
        if (trace)
          IfxTrace.PDExit1(0x1AA30565, 0, 0, 6, 0, "******");
        return _SSLClientKeystoreDBPassword;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30564, 6, 0, "******");
        // Masked in both traces here and in PerformAction's trace; the stored value is kept as
        // given.
        SetValue("SSLClientKeystoreDBPassword", value);
        _SSLClientKeystoreDBPassword = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30564, 0, 0);
      }
    }

 
     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.ConcurrentAccessResolution"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("ConcurrentAccessResolution")]
    [ResDescription("IfxConnectionStringBuilder_ConcurrentAccessResolution")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string ConcurrentAccessResolution
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30567);
        if (trace)
          IfxTrace.PDExit1(0x1AA30567, 0, 0, 6, 0, _ConcurrentAccessResolution);
        return _ConcurrentAccessResolution;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30566, 6, 0, value);
        // Unvalidated text; starts and resets to empty.
        SetValue("ConcurrentAccessResolution", value);
        _ConcurrentAccessResolution = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30566, 0, 0);
      }
    }

      /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.StatementConcentrator"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("StatementConcentrator")]
    [ResDescription("IfxConnectionStringBuilder_StatementConcentrator")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string StatementConcentrator
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3058C);
        if (trace)
          IfxTrace.PDExit1(0x1AA3058C, 0, 0, 6, 0, _StatementConcentrator);
        return _StatementConcentrator;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3058D, 6, 0, value);
        // Accepts only an empty string, off, or literals, compared ignoring case under the current
        // culture; null throws first. For example, LITERALS and "" pass, while on throws. An empty
        // value matches the start and reset state.
        if (value == null || (!(value.Equals("off",StringComparison.CurrentCultureIgnoreCase)) &&
            !(value.Equals("literals",StringComparison.CurrentCultureIgnoreCase)) &&
            value.Length>0))
          throw ADP.InvalidConnectionOption("StatementConcentrator");
        SetValue("StatementConcentrator", value);
        _StatementConcentrator = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3058D, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.DisableCursorHold"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("DisableCursorHold")]
    [ResDescription("IfxConnectionStringBuilder_DisableCursorHold")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public bool DisableCursorHold
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3058E);
        if (trace)
          IfxTrace.PDExit1(0x1AA3058E, 0, 0, 34, 0, _DisableCursorHold);
        return _DisableCursorHold;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3058F, 34, 0, value);
        // Boolean, default and reset false.
        SetValue("DisableCursorHold", value);
        _DisableCursorHold = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3058F, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.RetrieveXmlInBinaryFormat"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("RetrieveXmlInBinaryFormat")]
    [ResDescription("IfxConnectionStringBuilder_RetrieveXmlInBinaryFormat")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public bool RetrieveXmlInBinaryFormat
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30596);
        if (trace)
          IfxTrace.PDExit1(0x1AA30596, 0, 0, 34, 0, _RetrieveXmlInBinaryFormat);
        return _RetrieveXmlInBinaryFormat;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30597, 34, 0, value);
        // Boolean, default and reset false.
        SetValue("RetrieveXmlInBinaryFormat", value);
        _RetrieveXmlInBinaryFormat = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30597, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.SkipSynonymProcessing"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("SkipSynonymProcessing")]
    [ResDescription("IfxConnectionStringBuilder_SkipSynonymProcessing")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public bool SkipSynonymProcessing
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA3059C);
        if (trace)
          IfxTrace.PDExit1(0x1AA3059C, 0, 0, 34, 0, _SkipSynonymProcessing);
        return _SkipSynonymProcessing;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA3059D, 34, 0, value);
        // Starts and resets to true, unlike most other boolean options here.
        SetValue("SkipSynonymProcessing", value);
        _SkipSynonymProcessing = value;
        if (trace)
          IfxTrace.PDExit(0x1AA3059D, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.DB2Explain"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [DisplayName("DB2Explain")]
    [ResDescription("IfxConnectionStringBuilder_DB2Explain")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string DB2Explain
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA305A7);
        if (trace)
          IfxTrace.PDExit1(0x1AA305A7, 0, 0, 6, 0, _DB2Explain);
        return _DB2Explain;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA305A8, 6, 0, value);
        // Accepts empty text, or off, snapshot, table or snapshotandtable in any case. Null and
        // anything else throw before the store changes: SnapShot passes, snapshot_table throws.
        if (value == null || (!value.Equals("off",StringComparison.CurrentCultureIgnoreCase) &&
            !value.Equals("snapshot",StringComparison.CurrentCultureIgnoreCase) &&
            !value.Equals("table", StringComparison.CurrentCultureIgnoreCase) &&
            !value.Equals("snapshotandtable", StringComparison.CurrentCultureIgnoreCase) &&
            value.Length>0))
          throw ADP.InvalidConnectionOption("DB2Explain");
        SetValue("DB2Explain", value);
        _DB2Explain = value;
        if (trace)
          IfxTrace.PDExit(0x1AA305A8, 0, 0);
      }
    }

           /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.ClientAccountingString"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [DisplayName("ClientAccountingString")]
    [ResDescription("IfxConnection_ClientAccountingInformation")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string ClientAccountingString
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA305AC);
        if (trace)
          IfxTrace.PDExit1(0x1AA305AC, 0, 0, 6, 0, _ClientAccountingString);
        return _ClientAccountingString;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA305AD, 6, 0, value);
        // The client information strings in this group carry no validation and reset to empty.
        SetValue("ClientAccountingString", value);
        _ClientAccountingString = value;
        if (trace)
          IfxTrace.PDExit(0x1AA305AD, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.ClientApplicationName"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [DisplayName("ClientApplicationName")]
    [ResDescription("IfxConnection_ClientApplicationInformation")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string ClientApplicationName
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA305AE);
        if (trace)
          IfxTrace.PDExit1(0x1AA305AE, 0, 0, 6, 0, _ClientApplicationName);
        return _ClientApplicationName;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA305AF, 6, 0, value);
        // Free text; starts and resets to empty.
        SetValue("ClientApplicationName", value);
        _ClientApplicationName = value;
        if (trace)
          IfxTrace.PDExit(0x1AA305AF, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.ClientUserID"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [DisplayName("ClientUserID")]
    [ResDescription("IfxConnection_ClientUser")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string ClientUserID
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA305B0);
        if (trace)
          IfxTrace.PDExit1(0x1AA305B0, 0, 0, 6, 0, _ClientUserID);
        return _ClientUserID;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA305B1, 6, 0, value);
        // Separate from UserID: its own field and key, with no alias in common.
        SetValue("ClientUserID", value);
        _ClientUserID = value;
        if (trace)
          IfxTrace.PDExit(0x1AA305B1, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.ClientWorkstationName"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [DisplayName("ClientWorkstationName")]
    [ResDescription("IfxConnection_ClientWorkStation")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string ClientWorkstationName
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA305B2);
        if (trace)
          IfxTrace.PDExit1(0x1AA305B2, 0, 0, 6, 0, _ClientWorkstationName);
        return _ClientWorkstationName;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA305B3, 6, 0, value);
        // Free text; starts and resets to empty.
        SetValue("ClientWorkstationName", value);
        _ClientWorkstationName = value;
        if (trace)
          IfxTrace.PDExit(0x1AA305B3, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.ProgramId"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [DisplayName("ProgramId")]
    [ResDescription("IfxConnection_ClientProgramID")]
    [RefreshProperties(RefreshProperties.All)
    ]     
    public string ProgramId
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA305B4);
        if (trace)
          IfxTrace.PDExit1(0x1AA305B4, 0, 0, 6, 0, _ProgramId);
        return _ProgramId;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA305B5, 6, 0, value);
        // Free text; starts and resets to empty.
        SetValue("ProgramId", value);
        _ProgramId = value;
        if (trace)
          IfxTrace.PDExit(0x1AA305B5, 0, 0);
      }
    }

     /// <summary>
    ///  <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.ProgramName"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [DisplayName("ProgramName")]
    [ResDescription("IfxConnection_ClientProgramName")]
    [RefreshProperties(RefreshProperties.All)
    ]    
    public string ProgramName
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA305B6);
        if (trace)
          IfxTrace.PDExit1(0x1AA305B6, 0, 0, 6, 0, _ProgramName);
        return _ProgramName;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA305B7, 6, 0, value);
        // Free text; starts and resets to empty.
        SetValue("ProgramName", value);
        _ProgramName = value;
        if (trace)
          IfxTrace.PDExit(0x1AA305B7, 0, 0);
      }
    }

       /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.SessionTimeZone"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [DisplayName("SessionTimeZone")]
    [ResDescription("IfxConnectionStringBuilder_SessionTimeZone")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string SessionTimeZone
	{
		// Write-only property: with no getter, the value is read back only through the indexer,
		// TryGetValue or Values, which return the field via PerformAction.
		set 
		{
			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			if (trace)
				IfxTrace.PDEntry1(0x1AA305B9, 6, 0, value);
			// Null, or any text that IfxDateTimeOffset.IsValidOffset refuses, throws before the
			// store is written.
			if( (value == null) || !IfxDateTimeOffset.IsValidOffset(value)) 
			{
				throw ADP.InvalidConnectionOption("SessionTimeZone");
			}
			SetValue("SessionTimeZone" , value); 
			_SessionTimeZone = value;
			if (trace)
				IfxTrace.PDExit(0x1AA305B9, 0, 0);
    }
	}

    /// <summary>
    /// Untraced, hidden from property grids and excluded from designer serialization. Otherwise it
    /// stores text like the other string keywords and resets to empty.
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
          // Same store-then-field order as the traced setters, so a null value is refused before
          // the field changes.
          SetValue("InternalProperty9", value);
          _InternalProperty9 = value;
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.CurrentSQLID"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [DisplayName("CurrentSQLID")]
    [ResDescription("IfxConnectionStringBuilder_CurrentSQLID")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string CurrentSQLID
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA305A9);
        if (trace)
          IfxTrace.PDExit1(0x1AA305A9, 0, 0, 6, 0, _CurrentSQLID);
        return _CurrentSQLID;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA305AA, 6, 0, value);
        // Free text; starts and resets to empty.
        SetValue("CurrentSQLID", value);
        _CurrentSQLID = value;
        if (trace)
          IfxTrace.PDExit(0x1AA305AA, 0, 0);
      }
    }

      /// <summary>
      /// <para>Gets or sets the value associated with 
      /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.FitHighPrecisionType"/> property of the IfxConnectionStringBuilder.</para>
      /// </summary>     
      [DisplayName("FitHighPrecisionType")]
      [ResDescription("IfxConnectionStringBuilder_FitHighPrecisionType")]
      [RefreshProperties(RefreshProperties.All)
      ] 
       public string FitHighPrecisionType
       {
         get 
         { 
           bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
           if (trace)
             IfxTrace.PDEntry(0x1AA305C6);
           // The text is rebuilt from the stored enum, so it may not match the exact string that
           // was assigned; the mapping lives in nmpUtils.
           string fitHighPrecisionType = nmpUtils.FitHighPrecisionType_GetStringKeyValue(_FitHighPrecisionType);
           if (trace)
             IfxTrace.PDExit1(0x1AA305C6, 0, 0, 6, 0, fitHighPrecisionType);
           return fitHighPrecisionType;
         }
         set 
         {
             bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
             if (trace)
               IfxTrace.PDEntry1(0x1AA305C5, 6, 0, value);
             // The base store keeps the text exactly as given, while the field keeps the converted
             // enum form.
             SetValue("FitHighPrecisionType", value);
             _FitHighPrecisionType = nmpUtils.FitHighPrecisionType_SetStringKeyValue(value);
             if (trace)
               IfxTrace.PDExit(0x1AA305C5, 0, 0);
         }
       }

       /// <summary>
       /// <para>Gets or sets the value associated with 
       /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.TargetPrincipal"/> property of the IfxConnectionStringBuilder.</para>
       /// </summary>
       [DisplayName("TargetPrincipal")]
       [ResDescription("IfxConnectionStringBuilder_TargetPrincipal")]
       [RefreshProperties(RefreshProperties.All)
       ] 
       public string TargetPrincipal
       {
         get 
         { 
           bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
           if (trace)
             IfxTrace.PDEntry(0x1AA305CC);
           if (trace)
             IfxTrace.PDExit1(0x1AA305CC, 0, 0, 6, 0, _TargetPrincipal);
           return _TargetPrincipal;
         }
         set 
         {
           bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
           if (trace)
             IfxTrace.PDEntry1(0x1AA305CD, 6, 0, value);
           // Free text; starts and resets to empty.
           SetValue("TargetPrincipal", value);
           _TargetPrincipal = value;
           if (trace)
             IfxTrace.PDExit(0x1AA305CD, 0, 0);
         }
       }

      /// <summary>
      /// <para>Gets or sets the value associated with 
      /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.RetryParameterBindingOnError"/> property of the IfxConnectionStringBuilder.</para>
      /// </summary>  
    [DisplayName("RetryParameterBindingOnError")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public bool RetryParameterBindingOnError
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA305E6);
        if (trace)
          IfxTrace.PDExit1(0x1AA305E6, 0, 0, 34, 0, _RetryParameterBindingOnError);
        return _RetryParameterBindingOnError;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA305E7, 34, 0, value);
          // Starts and resets to true.
          SetValue("RetryParameterBindingOnError", value);
        _RetryParameterBindingOnError = value;
        if (trace)
          IfxTrace.PDExit(0x1AA305E7, 0, 0);
      }
    }

      /// <summary>
      /// <para>Gets or sets the value associated with 
      /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.ConnectNodeNumber"/> property of the IfxConnectionStringBuilder.</para>
      /// </summary>
    [DisplayName("ConnectNodeNumber")]
    [ResDescription("IfxConnectionStringBuilder_ConnectNodeNumber")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public int ConnectNodeNumber
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA305E2);
        if (trace)
          IfxTrace.PDExit1(0x1AA305E2, 0, 0, 13, 0, _ConnectNodeNumber);
        return _ConnectNodeNumber;
      }
      set 
      {
          bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
          if (trace)
            IfxTrace.PDEntry1(0x1AA305E3, 13, 0, value);
          // Any int is accepted; zero is the start and reset value.
          SetValue("ConnectNodeNumber", value);
          _ConnectNodeNumber = value;
          if (trace)
            IfxTrace.PDExit(0x1AA305E3, 0, 0);
      }
    }

     /// <summary>
     /// <para>Gets or sets the value associated with 
      /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.CurrentPackageSet"/> property of the IfxConnectionStringBuilder.</para>
     /// </summary>
    [DisplayName("CurrentPackageSet")]
    [ResDescription("IfxConnectionStringBuilder_CurrentPackageSet")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string CurrentPackageSet
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA305E4);
        if (trace)
          IfxTrace.PDExit1(0x1AA305E4, 0, 0, 6, 0, _CurrentPackageSet);
        // Null-guarded on read, even though the field starts and resets to empty text.
        return (_CurrentPackageSet == null)? "" : _CurrentPackageSet;
      }
      set 
      {
          bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
          if (trace)
            IfxTrace.PDEntry1(0x1AA305E5, 6, 0, value);
          SetValue("CurrentPackageSet", value);
          _CurrentPackageSet = value;
          if (trace)
            IfxTrace.PDExit(0x1AA305E5, 0, 0);
      }
    }

     /// <summary>
      /// <para>Gets or sets the value associated with 
      /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.NewPWD"/> property of the IfxConnectionStringBuilder.</para>
      /// </summary>
    [PasswordPropertyText(true)]      
    [DisplayName("NewPWD")]
    [ResDescription("IfxConnectionStringBuilder_NewPWD")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string NewPWD
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA306E1);
        // Masked in both traces; the getter still returns the real value, with null read as empty.
        if (trace)
          IfxTrace.PDExit1(0x1AA306E1, 0, 0, 6, 0, "******");
        return (_NewPWD == null)? "" : _NewPWD;
      }
      set 
      {
          bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
          if (trace)
            IfxTrace.PDEntry1(0x1AA306E2, 6, 0, "******");
          SetValue("NewPWD", value);
          _NewPWD = value;
          if (trace)
            IfxTrace.PDExit(0x1AA306E2, 0, 0);
      }
    }

     /// <summary>
    /// <para>Gets or sets the value associated with 
      /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.EnableEFCaseSensitivity"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [ResCategory("IfxConnectionStringBuilder_Category_Initialization")]
    [DisplayName("EnableEFCaseSensitivity")]
    [ResDescription("IfxConnectionStringBuilder_EnableEFCaseSensitivity")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public bool EnableEFCaseSensitivity
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30718);
        if (trace)
          IfxTrace.PDExit1(0x1AA30718, 0, 0, 34, 0, _EnableEFCaseSensitivity);
        return _EnableEFCaseSensitivity;
      }
      set 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry1(0x1AA30719, 34, 0, value);
        // Boolean, default and reset false.
        SetValue("EnableEFCaseSensitivity", value);
        _EnableEFCaseSensitivity = value;
        if (trace)
          IfxTrace.PDExit(0x1AA30719, 0, 0);
      }
    }


         /// <summary>
    /// <para>Gets or sets the value associated with 
    /// the <see cref="IBM.Data.Prireria.IfxConnectionStringBuilder.ClientCorrelationToken"/> property of the IfxConnectionStringBuilder.</para>
    /// </summary>
    [DisplayName("ClientCorrelationToken")]
    [ResDescription("IfxConnectionStringBuilder_ClientCorrelationToken")]
    [RefreshProperties(RefreshProperties.All)
    ] 
    public string ClientCorrelationToken
    {
      get 
      { 
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30715);
        if (trace)
          IfxTrace.PDExit1(0x1AA30715, 0, 0, 6, 0, _ClientCorrelationToken);
        return _ClientCorrelationToken;
      }
      set 
      {
          bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
          if (trace)
            IfxTrace.PDEntry1(0x1AA30714, 6, 0, value);
          // Free text; starts and resets to empty.
          SetValue("ClientCorrelationToken", value);
          _ClientCorrelationToken = value;
          if (trace)
            IfxTrace.PDExit(0x1AA30714, 0, 0);
      }
    }


    /// <summary>
    /// <para>Removes the entry with the specified key from the IfxConnectionStringBuilder instance.</para>
    /// </summary>
    /// <param name="keyword">The key of the key/value pair to be removed from the connection string</param>
    /// <returns><para> <see langword="true"/> if the key exists within the connection string and was removed; <see langword="false"/>
    /// if the key did not exist.</para></returns>
    override public bool Remove(string keyword) 
    {
      bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (trace)
        IfxTrace.PDEntry1(0x1AA30477, 6, 0, keyword);
      // A null keyword throws. An unknown keyword returns false and touches nothing. Aliases are
      // accepted, so Remove("pwd") clears Password.
      ADP.CheckArgumentNull(keyword, "keyword");

      Keywords index;
      bool removed = false;
      if (_keywords.TryGetValue(keyword, out index)) 
      {
            // Removing Authentication forgets that it was set by hand. The test compares the
            // lower-cased keyword with a lower-case constant, so only the spelling that constant
            // holds triggers it.
            if (keyword.ToLower().Equals(IfxConnectionString.LowerCaseKEYWORDS.Authentication))
                bManSet_Authentication = false;
        // The store is keyed by canonical name, so the alias is mapped back before deleting, and
        // Reset then returns the field to its initializer. Reset must run before the
        // cross-removals below, because they test the other field, and the reset field is what
        // ends their mutual recursion.
        base.Remove(_validKeywords[(int)index]);
        Reset(index);
		// Trace of the mutual removal: Remove of ClientEncAlg resets _ClientEncAlg to null, then,
		// if Authentication was not set by hand and is non-null, calls Remove of Authentication.
		// That call resets _Authentication, finds _ClientEncAlg already null and returns, so each
		// entry is removed once.
		if (keyword.ToLower().Equals(IfxConnectionString.LowerCaseKEYWORDS.ClientEncAlg))
		{
			if (!bManSet_Authentication && this._Authentication != null)
				Remove("Authentication");
		}
		// Removing Authentication takes any held ClientEncAlg with it, so an algorithm never
		// remains without the SERVER_ENCRYPT authentication its setter requires.
		if (keyword.ToLower().Equals(IfxConnectionString.LowerCaseKEYWORDS.Authentication))
		{
			if (this._ClientEncAlg != null)
				Remove("ClientEncAlg");
		}
        // True for any known keyword, even one that was never in the store; the base Remove result
        // is not consulted.
        removed = true;
      }
      if (trace)
        IfxTrace.PDExit1(0x1AA30477, 0, 0, 34, 0, removed);
      return removed;
    }

    /// <summary>
    /// ShouldSerialize
    /// </summary>
    override public bool ShouldSerialize(string keyword) 
    {
      bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (trace)
        IfxTrace.PDEntry1(0x1AA30625, 6, 0, keyword);
      ADP.CheckArgumentNull(keyword, "keyword");
      Keywords index;
      bool serialize = false;
      // The alias is mapped to its canonical name before asking the base, because the store holds
      // only canonical keys. An unknown keyword returns false rather than throwing, while null
      // throws.
      if (_keywords.TryGetValue(keyword, out index)) 
      {
        if (base.ShouldSerialize(_validKeywords[(int)index]))
        {
          serialize = true;
        }
        
      }
      if (trace)
        IfxTrace.PDExit1(0x1AA30625, 0, 0, 34, 0, serialize);
      return serialize;
    }

    /// <summary>
    /// <para>This method returns a bool value that determines whether the connection string contains
    /// an entry with the specified key.</para>
    /// </summary>
    /// <param name="keyword"><para>The key of the key/value pair to be located within the connection
    /// string.</para></param>
    /// <param name="value"><para>When this method returns, contains an object that represents the
    /// current value associated with the supplied key within the connection string.</para></param>
    /// <returns><para><see langword="true"/> if the key exists within the connection string; otherwise
    ///<see langword="false"/>.</para></returns>
    override public bool TryGetValue(string keyword, out object value) 
    {
      bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (trace)
        IfxTrace.PDEntry2(0x1AA30626, 6, 0, keyword, 6, 0, null);
        // Surrounding whitespace is trimmed first, so " Server " matches Server here, unlike in
        // the indexer.
        if (keyword != null)
            keyword = keyword.Trim();

      bool isFound = false;
      value = null;
      Keywords index;
      // A known keyword always yields true with its typed value or default, whether or not it
      // appears in the store; Connection Lifetime gives 60 on a fresh builder. An unknown keyword
      // gives false and null.
      if (_keywords.TryGetValue(keyword, out index)) 
      {
        value = GetKeywordValue(index);
        isFound = true;
      }
      if (trace)
        IfxTrace.PDExit1(0x1AA30626, 0, 0, 34, 0, isFound);
      return isFound;
    }

    /// <summary>
    /// <para>Gets a boolean value indicating whether the IfxConnectionStringBuilder has
    /// a fixed size.</para>
    /// </summary>
    override public bool IsFixedSize 
    {
      get 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA301D1);
        if (trace)
          IfxTrace.PDExit1(0x1AA301D1, 0, 0, 34, 0, true);
        // Always true: the keyword set is fixed by the tables, so the indexer refuses any name
        // outside them.
        return true;
      }
    }

    /// <summary>
    /// <para>Gets an <see cref="T:System.Collections.ICollection"/> instance of the
    /// keys that are contained in the IfxConnectionStringBuilder.</para>
    /// </summary>
    override public ICollection Keys 
    {
      get 
      { 
	      bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
	      if (trace)
		      IfxTrace.PDEntry(0x1AA30246);
	      // Double-checked creation. The unlocked test skips the lock after the first build, and
	      // the second test inside the lock stops two threads that both saw null from building
	      // twice. The collection is filled before it is published to the static field.
	      if (_keysCollection == null)
	      {
		      lock(_keysCollnLockObj)
		      {
			      if (_keysCollection == null)
			      {
				      StringCollection keysColl = new StringCollection();
				      // Holds canonical names for all 81 keywords in Keywords order, not just
				      // those set on this builder.
				      keysColl.AddRange(_validKeywords);
				      _keysCollection = keysColl;
			      }
		      }
	      }
	      if (trace)
		      IfxTrace.PDExit1(0x1AA30246, 0, 0, 6, 0, _keysCollection);
	      return _keysCollection;
      }
    }

    /// <summary>
    /// <para>Gets an <see cref="T:System.Collections.ICollection"/> instance of the
    /// values of all keywords of the IfxConnectionStringBuilder.</para>
    /// </summary>
    override public ICollection Values 
    {
      get 
      {
        bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        if (trace)
          IfxTrace.PDEntry(0x1AA30245);
        // Builds a fresh list on every call, with one value per keyword in Keywords order, so it
        // lines up with Keys by position. Unset keywords contribute their defaults; text fields
        // that start null contribute empty strings.
        ArrayList values = new ArrayList();
        for (int i = 0; i < _validKeywords.Length; ++i) 
        {
          values.Add(GetKeywordValue((Keywords)i));
        }
        if (trace)
          IfxTrace.PDExit(0x1AA30245, 0, 0);
        return values;
      }
    }

    /// <summary>
    /// <para>Determines whether the IfxConnectionStringBuilder supports the specified key.</para>
    /// </summary>
    override public bool ContainsKey(string keyword) 
    {
      bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (trace)
        IfxTrace.PDEntry1(0x1AA3045B, 6, 0, keyword);
      ADP.CheckArgumentNull(keyword, "keyword");
      // Answers whether the keyword or alias is supported, not whether it is set:
      // ContainsKey("uid") is true on an empty builder.
      bool contains = _keywords.ContainsKey(keyword);
      if (trace)
        IfxTrace.PDExit1(0x1AA3045B, 0, 0, 34, 0, contains);
      return contains;
    }

    /// <summary>
    /// <para>Removes all entries from the IfxConnectionStringBuilder.</para>
    /// </summary>
    override public void Clear()
    {
      bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (trace)
        IfxTrace.PDEntry(0x1AA30627);
      // Empties the base store first. Once construction has finished, it then resets every field
      // by ordinal from 0 to 80, so the getters return defaults again.
      base.Clear();
      if (_bDoneConstructor) 
      {
        for (int i = 0; i < _validKeywords.Length; ++i) 
        {
          Reset((Keywords)i);
        }
      }
      if (trace)
        IfxTrace.PDExit(0x1AA30627, 0, 0);
    }

    /// <summary>
    /// Reset
    /// </summary>
    private void Reset(Keywords index) 
    {
      bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (trace)
        IfxTrace.PDEntry1(0x1AA20628, 6, 0, index);
      // Only the field changes; the base store entry is left in place, so callers such as Remove
      // and Clear delete the store entry themselves.
      PerformAction(index, null, ActionType.Reset);
      if (trace)
        IfxTrace.PDExit(0x1AA20628, 0, 0);
    }

    /// <summary>
    /// GetKeywordValue
    /// </summary>
    private object GetKeywordValue(Keywords index) 
    {
      // Reads through PerformAction, so each keyword's null-to-empty and enum-to-text rules live
      // in one place.
      return PerformAction(index, null, ActionType.GetKeywordValue);
    }

    /// <summary>
    /// SetValue
    /// </summary>
    private void SetValue(string keyword, bool value) 
    {
      // Bool formatting ignores the provider and yields True or False, so the store holds those
      // words regardless of the text used to set the value: yes, on or 1 all become True.
      base[keyword] = value.ToString(null); // convert to True/False
    }

    /// <summary>
    /// SetValue
    /// </summary>
    private void SetValue(string keyword, int value) 
    {
      // A null provider means the current culture's number format is used for the text.
      base[keyword] = value.ToString((IFormatProvider)null);
    }

    /// <summary>
    /// SetValue
    /// </summary>
    private void SetValue(string keyword, double value) 
    {
      base[keyword] = value.ToString((IFormatProvider)null);
    }

    /// <summary>
    /// SetValue
    /// </summary>
    private void SetValue(string keyword, string value) 
    {
      // Null is refused here, before the store changes. Every string setter calls this before
      // assigning its field, so a null assignment leaves both unchanged; removal goes through the
      // indexer with null instead.
      if (value == null)
        throw ODC.InvalidArgument();
      base[keyword] = value;
    }

    /// <summary>
    /// Selects the branch PerformAction takes for a keyword: route a value to the typed setter,
    /// restore the field's default, or read the field.
    /// </summary>
    enum ActionType 
    {
      SetKeyword,
      Reset,
      GetKeywordValue
    }

    /// <summary>
    /// PerformAction
    /// </summary>
    private object PerformAction(Keywords index, object value, ActionType action) 
    {
      // Don't trace the password.
      object traceValue=value;
      // The trace copy of the value is masked for the five password-like keywords; the real value
      // still flows to the setter.
      switch (index)
      {
        case Keywords.Password:
        case Keywords.TrustedContextSystemPassword:
        case Keywords.NewPWD:
        case Keywords.WalletPwd:
        case Keywords.SSLClientKeystoreDBPassword:
	          traceValue="******";
              break;
      } 

      bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (trace)
        IfxTrace.PDEntry3(0x1AA2045C, 6, 0, index.ToString(), 6, 0, traceValue, 6, 0, action.ToString());
        
      // The finally below writes the exit trace on every path, including the early returns of read
      // branches and exceptions thrown by setters.
      try 
      {
        // Each case has the same shape. SetKeyword converts the object and assigns the public
        // property, so its validation and store write run. GetKeywordValue returns the field,
        // turning null text into empty. Reset assigns the initializer's value to the field only.
        // Set and reset branches fall to break, and the method then returns null.
        switch (index) 
        {
          case Keywords.Database:
            if (action == ActionType.SetKeyword)
              Database = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action) 
            {
              return (_Database != null) ? _Database : "";
            }
            else
              _Database = null ;
            break;
          case Keywords.User_ID:
            if (action == ActionType.SetKeyword)
              UserID = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action) 
            {
              return ( _UserID != null) ? _UserID: "";
            }
            else
              _UserID = null;
            break;

          case Keywords.Password:
            if (action == ActionType.SetKeyword)
              Password = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action) 
            {
              return (_Password != null) ? _Password : "";
            }
            else
              _Password = null;
            break;
          case Keywords.Server:
            if (action == ActionType.SetKeyword)
              Server = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
            {
              return (_Server != null) ? _Server : "";
            }
            else
              _Server = null;
            break;

          // Booleans go through ConvertToBoolean, so yes, on, 1 and true, in any case, all set
          // Pooling to true.
          case Keywords.Pooling:
            if (ActionType.SetKeyword == action)
              Pooling = ConvertToBoolean(value);
            else if (action == ActionType.GetKeywordValue)
              return _Pooling;
            else
                _Pooling = true;
            break;
          case Keywords.MinPoolSize:
            if (ActionType.SetKeyword == action)
              MinPoolSize = ConvertToInt32(value);
            else if (action == ActionType.GetKeywordValue)
              return _MinPoolSize;
            else
              _MinPoolSize = 0;
            break;
          case Keywords.MaxPoolSize:
            if (ActionType.SetKeyword == action)
              MaxPoolSize = ConvertToInt32(value);
            else if (action == ActionType.GetKeywordValue)
              return _MaxPoolSize;
            else
              _MaxPoolSize = 0;
            break;
          case Keywords.ConnectionReset:
            if (ActionType.SetKeyword == action )
              ConnectionReset = ConvertToBoolean(value);
            else if (action == ActionType.GetKeywordValue)
              return _ConnectionReset;
            else
                _ConnectionReset = false;
            break;
          // Reset restores 60, matching the field initializer, not zero.
          case Keywords.ConnectionLifetime:
            if (action == ActionType.SetKeyword)
              ConnectionLifeTime = ConvertToInt32(value);
            else if (action == ActionType.GetKeywordValue)
              return _ConnectionLifetime;
            else
              _ConnectionLifetime = 60;
            break;
          case Keywords.Enlist:
            if (action == ActionType.SetKeyword)
              Enlist = ConvertToBoolean(value);
            else if (action == ActionType.GetKeywordValue)
              return _Enlist;
            else
              _Enlist = true;
            break;
          case Keywords.StaticLatch:
            if (action == ActionType.SetKeyword)
              StaticLatch = ConvertToInt32(value);
            else if (action == ActionType.GetKeywordValue)
              return _StaticLatch;
            else
              _StaticLatch = 0;
            break;
          case Keywords.Graphic:
            if (action == ActionType.SetKeyword)
              Graphic = ConvertToInt32(value);
            else if (action == ActionType.GetKeywordValue)
              return _Graphic;
            else
              _Graphic = 0;
            break;
          case Keywords.ConvertToLong:
            if (action == ActionType.SetKeyword)
              ConvertToLong = ConvertToInt32(value);
            else if (action == ActionType.GetKeywordValue)
              return _ConvertToLong;
            else
              _ConvertToLong = 0;
            break;
          case Keywords.PersistSecurityInfo:
            if (action == ActionType.SetKeyword)
              PersistSecurityInfo =ConvertToBoolean(value);
            else if (action == ActionType.GetKeywordValue)
              return _PersistSecurityInfo;
            else
              _PersistSecurityInfo = false;
            break;
          case Keywords.ConnStrPwdEncrypt:
            if (action == ActionType.SetKeyword)
              ConnStrPwdEncrypt = ConvertToBoolean(value);
            else if (action == ActionType.GetKeywordValue)
              return _ConnStrPwdEncrypt;
            else
              _ConnStrPwdEncrypt =  true;
            break;
          case Keywords.EnsureDefaultDFRM:
            if (action == ActionType.SetKeyword)
              EnsureDefaultDFRM = ConvertToBoolean(value);
            else if (action == ActionType.GetKeywordValue)
              return _EnsureDefaultDFRM;
            else
              _EnsureDefaultDFRM = false;
            break;
          case Keywords.Connect_Timeout:
            // Connect Timeout gets a second attempt: if integer conversion or the range check
            // throws, the value is converted as a double and truncated by the cast. Under a
            // period-decimal culture, the string 30.7 fails Convert.ToInt32 and is stored as 30,
            // while a boxed double 30.7 is rounded to 31 without reaching the catch. 40000 fails
            // the range check both times, so the second exception escapes.
            if (action == ActionType.SetKeyword)
            {   try
              {   Connect_Timeout = ConvertToInt32(value);
              }
              catch
              {
                  Connect_Timeout  = (int) ConvertToDouble(value);
              }
            }
            else if (action == ActionType.GetKeywordValue)
              return _ConnectTimeout;
            else
              _ConnectTimeout = 0;
            break;
            
          case Keywords.QueryTimeout:
            if (action == ActionType.SetKeyword)
              QueryTimeout = ConvertToInt32(value);
            else if (action == ActionType.GetKeywordValue)
              return _QueryTimeout;
            else
              _QueryTimeout = -1;
            break;
          case Keywords.IsolationLevel:
            if (action == ActionType.SetKeyword)
              IsolationLevel = ConvertToString(value);
            else if (action == ActionType.GetKeywordValue)
            {
              return (_IsolationLevel != null) ? _IsolationLevel : "";
            }
            else
              _IsolationLevel = null;
            break;
          case Keywords.CurrentSchema:
            if (action == ActionType.SetKeyword)
              CurrentSchema = ConvertToString(value);
            else if (action == ActionType.GetKeywordValue)
            {
              return (_CurrentSchema != null) ? _CurrentSchema : "";
            }
            else
              _CurrentSchema = null;
            break;
          case Keywords.CLISchema:
            if (action == ActionType.SetKeyword)
              CLISchema = ConvertToString(value);
            else if (action == ActionType.GetKeywordValue)
            {
              return (_CLISchema != null) ? _CLISchema : "";
            }
            else
              _CLISchema = null;
            break;
          case Keywords.SysSchema:
            if (action == ActionType.SetKeyword)
              SysSchema = ConvertToString(value);
            else if (action == ActionType.GetKeywordValue)
            {
              return (_SysSchema != null) ? _SysSchema : "";
            }
            else
              _SysSchema = null;
            break;
          case Keywords.DBName:
            if (action == ActionType.SetKeyword)
              DBName = ConvertToString(value);
            else if (action == ActionType.GetKeywordValue)
            {
              return (_DBName != null) ? _DBName : "";
            }
            else
              _DBName = null;
            break;
          case Keywords.TableType:
            if (action == ActionType.SetKeyword)
              TableType = ConvertToString(value);
            else if (action == ActionType.GetKeywordValue)
            {
              return (_TableType != null) ? _TableType : "";
            }
            else
              _TableType = null;
            break;
          case Keywords.SchemaList:
            if (action == ActionType.SetKeyword)
              SchemaList = ConvertToString(value);
            else if (action == ActionType.GetKeywordValue)
            {
              return (_SchemaList != null) ? _SchemaList : "";
            }
            else
              _SchemaList = null;
            break;
          case Keywords.MapDate:
            if (action == ActionType.SetKeyword)
              MapDate = ConvertToInt32(value);
            else if (action == ActionType.GetKeywordValue)
              return _MapDate;
            else
              _MapDate = 0;
            break;
          case Keywords.MapTime:
            if (action == ActionType.SetKeyword)
              MapTime = ConvertToInt32(value);
            else if (action == ActionType.GetKeywordValue)
              return _MapTime;
            else
              _MapTime = 0;
            break;
          case Keywords.MapTimestamp:
            if (action == ActionType.SetKeyword)
              MapTimestamp = ConvertToInt32(value);
            else if (action == ActionType.GetKeywordValue)
              return _MapTimestamp;
            else
              _MapTimestamp = 0;
            break;
          // Checked before calling the setter: if ClientEncAlg reads non-empty, only
          // SERVER_ENCRYPT is allowed. The setter then repeats the test against the raw field,
          // which also rejects a value when ClientEncAlg holds an empty but non-null string.
          case Keywords.Authentication:
            if (action == ActionType.SetKeyword)
            {
              string val = ConvertToString(value);
              if ((ClientEncAlg.Length > 0) && !val.ToUpper().Equals("SERVER_ENCRYPT"))
                throw ADP.InvalidConnectionOption("Authentication");
              Authentication=val;
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return (_Authentication != null) ? _Authentication : "";
            }
            else
              _Authentication = null;
            break;
          case Keywords.Instance:
            if (action == ActionType.SetKeyword)
            {
              Instance = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return (_Instance != null) ? _Instance : "";
            }
            else
              _Instance = null;
            break;
          case Keywords.Interrupt:
            if (action == ActionType.SetKeyword)
              Interrupt = ConvertToInt32(value);
            else if (action == ActionType.GetKeywordValue)
              return _Interrupt;
            else
              _Interrupt = 0;
            break;
          case Keywords.ServerType:
            if (action == ActionType.SetKeyword)
            {
              ServerType = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _ServerType;
            }
            else
              _ServerType = "";
            break;
          case Keywords.HostVarParameters:
            if (action == ActionType.SetKeyword)
            {
              HostVarParameters = ConvertToBoolean(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _HostVarParameters;
            }
            else
                _HostVarParameters  =false;
            break;
          // After confirming that no different Authentication is held, Authentication is forced to
          // SERVER_ENCRYPT through its property before the algorithm is stored. Going through the
          // property marks Authentication as set by hand, so unlike a direct ClientEncAlg property
          // assignment, a later Remove of ClientEncAlg leaves Authentication in place.
          case Keywords.ClientEncAlg:
            if (action == ActionType.SetKeyword)
            {
              string val = ConvertToString(value);
              if ((Authentication.Length > 0) && !Authentication.ToUpper().Equals("SERVER_ENCRYPT"))
                throw ADP.InvalidConnectionOption("ClientEncAlg");
              Authentication = "SERVER_ENCRYPT";
              ClientEncAlg= val;
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return (_ClientEncAlg != null) ? _ClientEncAlg : "";
            }
            else
                _ClientEncAlg = null;
            break;
          case Keywords.DelimIdent:
            if (action == ActionType.SetKeyword)
            {
              DelimIdent = ConvertToBoolean(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _DelimIdent;
            }
            else
                _DelimIdent = true;
            break;
          case Keywords.TrustedContextSystemUserID:
            if (action == ActionType.SetKeyword)
            {
              TrustedContextSystemUserID = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _TrustedContextSystemUserID;
            }
            else
                _TrustedContextSystemUserID = "";
            break;
          case Keywords.TrustedContextSystemPassword:
            if (action == ActionType.SetKeyword)
            {
              TrustedContextSystemPassword = ConvertToString(value);
            }
            else if (action == ActionType.GetKeywordValue)
            {
              return _TrustedContextSystemPassword;
            }
            else
                _TrustedContextSystemPassword = "";
            break;
          case Keywords.Security:
            if (action == ActionType.SetKeyword)
              Security = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _Security;
            else
              _Security = "";
            break;
          case Keywords.SSLClientKeystoredb:
            if (action == ActionType.SetKeyword)
              SSLClientKeystoredb = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _SSLClientKeystoredb;
            else
              _SSLClientKeystoredb = "";
            break;
          case Keywords.SSLClientKeystash:
            if (action == ActionType.SetKeyword)
              SSLClientKeystash = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _SSLClientKeystash;
            else
              _SSLClientKeystash = "";
            break;
          case Keywords.SSLClientLabel:
            if (action == ActionType.SetKeyword)
              SSLClientLabel = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _SSLClientLabel;
            else
              _SSLClientLabel = "";
            break;
          case Keywords.SSLClientKeystoreDBPassword:
            if (action == ActionType.SetKeyword)
              SSLClientKeystoreDBPassword = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _SSLClientKeystoreDBPassword;
            else
              _SSLClientKeystoreDBPassword = "";
            break;
          case Keywords.ConcurrentAccessResolution:
            if (action == ActionType.SetKeyword)
              ConcurrentAccessResolution = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _ConcurrentAccessResolution;
            else
              _ConcurrentAccessResolution = "";
            break;

           case Keywords.executionMode:
            if (action == ActionType.SetKeyword)
              executionMode = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _executionMode;
            else
              _executionMode = "DYNAMIC";
            break;

           case Keywords.captureMode:
            if (action == ActionType.SetKeyword)
              captureMode = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _captureMode;
            else
              _captureMode = "OFF";
            break;

             case Keywords.pureQueryXML:
            if (action == ActionType.SetKeyword)
              pureQueryXML = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _pureQueryXML;
            else
              _pureQueryXML = "";
            break;


             case Keywords.traceFile:
            if (action == ActionType.SetKeyword)
              traceFile = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _traceFile;
            else
              _traceFile = "";
            break;
            case Keywords.allowDynamicSQL:
            if (action == ActionType.SetKeyword)
              allowDynamicSQL = ConvertToBoolean(value);
            else if (action == ActionType.GetKeywordValue)
              return _allowDynamicSQL;
            else
                _allowDynamicSQL = false;
            break;
          case Keywords.capturedOnly:
            if (action == ActionType.SetKeyword)
              capturedOnly = ConvertToBoolean(value);
            else if (action == ActionType.GetKeywordValue)
              return _capturedOnly;
            else
                _capturedOnly = false;
            break;
          case Keywords.enableDynamicSQLReplacement:
            if (action == ActionType.SetKeyword)
              enableDynamicSQLReplacement = ConvertToBoolean(value);
            else if (action == ActionType.GetKeywordValue)
              return _enableDynamicSQLReplacement;
            else
                _enableDynamicSQLReplacement = false;
            break;
          case Keywords.maxNonParmSQL:
            if (action == ActionType.SetKeyword)
              maxNonParmSQL = ConvertToInt32(value);
            else if (action == ActionType.GetKeywordValue)
              return _maxNonParmSQL ;
            else
                _maxNonParmSQL = -1;
            break;
          // Only this path upper-cases the text before the property stores it, so indexer input
          // enable is stored as ENABLE.
          case Keywords.sqlLiteralSubstitution:
            if (action == ActionType.SetKeyword)
              sqlLiteralSubstitution = ConvertToString(value).ToUpper();
            else if (action == ActionType.GetKeywordValue)
              return _sqlLiteralSubstitution ;
            else
              _sqlLiteralSubstitution = "NOT_SET";
            break;
          case Keywords.traceLevel:
            if (action == ActionType.SetKeyword)
              traceLevel = ConvertToString(value);
            else if (action == ActionType.GetKeywordValue)
              return _traceLevel;
            else
                _traceLevel = "OFF";
            break;
          case Keywords.propertiesGroupId :
            if (action == ActionType.SetKeyword)
              propertiesGroupId  = ConvertToString(value);
            else if (action == ActionType.GetKeywordValue)
              return _propertiesGroupId ;
            else
              _propertiesGroupId  = "";
            break;
          case Keywords.pureQueryXmlRepository :
            if (action == ActionType.SetKeyword)
              pureQueryXmlRepository  = ConvertToString(value);
            else if (action == ActionType.GetKeywordValue)
              return _pureQueryXmlRepository ;
            else
              _pureQueryXmlRepository  = "";
            break;
          case Keywords.repositoryRequired :
            if (action == ActionType.SetKeyword)
              repositoryRequired  = ConvertToString(value);
            else if (action == ActionType.GetKeywordValue)
              return _repositoryRequired ;
            else
              _repositoryRequired  = "";
            break;
           case Keywords.CodePage:
            if (action == ActionType.SetKeyword)
              CodePage = ConvertToInt32(value);
            else if (action == ActionType.GetKeywordValue)
              return _CodePage;
            else
              _CodePage = 0;
            break;

            case Keywords.WalletID:
            if (action == ActionType.SetKeyword)
              WalletID = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _WalletID;
            else
              _WalletID = "";
            break;

            case Keywords.WalletPwd:
            if (action == ActionType.SetKeyword)
              WalletPwd = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _WalletPwd;
            else
              _WalletPwd = "";
            break;

            case Keywords.StatementConcentrator:
            if (action == ActionType.SetKeyword)
              StatementConcentrator = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _StatementConcentrator;
            else
              _StatementConcentrator = "";
            break;

            case Keywords.DisableCursorHold:
            if (action == ActionType.SetKeyword)
              DisableCursorHold= ConvertToBoolean(value);
            else if (action == ActionType.GetKeywordValue)
              return _DisableCursorHold;
            else
              _DisableCursorHold = false;
            break;

            case Keywords.RetrieveXmlInBinaryFormat:
            if (action == ActionType.SetKeyword)
              RetrieveXmlInBinaryFormat = ConvertToBoolean(value);
            else if (action == ActionType.GetKeywordValue)
              return _RetrieveXmlInBinaryFormat;
            else
              _RetrieveXmlInBinaryFormat = false;
            break;

            case Keywords.SkipSynonymProcessing:
            if (action == ActionType.SetKeyword)
              SkipSynonymProcessing = ConvertToBoolean(value);
            else if (action == ActionType.GetKeywordValue)
              return _SkipSynonymProcessing;
            else
              _SkipSynonymProcessing = true;
            break;


            case Keywords.DB2Explain:
            if (action == ActionType.SetKeyword)
              DB2Explain= ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _DB2Explain;
            else
              _DB2Explain = "";
            break;

            case Keywords.ClientAccountingString:
            if (action == ActionType.SetKeyword)
              ClientAccountingString= ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _ClientAccountingString;
            else
              _ClientAccountingString = "";
            break;

            case Keywords.ClientApplicationName:
            if (action == ActionType.SetKeyword)
              ClientApplicationName = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _ClientApplicationName;
            else
              _ClientApplicationName = "";
            break;

            case Keywords.ClientUserID:
            if (action == ActionType.SetKeyword)
              ClientUserID = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _ClientUserID;
            else
              _ClientUserID = "";
            break;

            case Keywords.ClientWorkstationName:
            if (action == ActionType.SetKeyword)
              ClientWorkstationName = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _ClientWorkstationName;
            else
              _ClientWorkstationName = "";
            break;

            case Keywords.ProgramId:
            if (action == ActionType.SetKeyword)
              ProgramId = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _ProgramId;
            else
              _ProgramId = "";
            break;

            case Keywords.ProgramName:
            if (action == ActionType.SetKeyword)
              ProgramName = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _ProgramName;
            else
              _ProgramName = "";
            break;

            // Assignment runs the offset validation in the write-only property. Reads come
            // straight from the field, because the property has no getter.
            case Keywords.SessionTimeZone:
            if (action == ActionType.SetKeyword)
              SessionTimeZone = ConvertToString(value);
            else if (action == ActionType.GetKeywordValue)
              return _SessionTimeZone;
            else
              _SessionTimeZone = "";
            break;

            case Keywords.InternalProperty9:
            if (action == ActionType.SetKeyword)
              InternalProperty9 = ConvertToString(value);
            else if (action == ActionType.GetKeywordValue)
              return _InternalProperty9;
            else
              _InternalProperty9 = "";
            break;

            case Keywords.CurrentSQLID:
            if (action == ActionType.SetKeyword)
              CurrentSQLID = ConvertToString(value);
            else if (ActionType.GetKeywordValue == action)
              return _CurrentSQLID;
            else
              _CurrentSQLID = "";
            break;

            // Reads convert the stored enum back to text through the same helper the property
            // getter uses.
            case Keywords.FitHighPrecisionType :
              if (action == ActionType.SetKeyword)
                FitHighPrecisionType = ConvertToString(value);
              else if (action == ActionType.GetKeywordValue)
                return nmpUtils.FitHighPrecisionType_GetStringKeyValue(_FitHighPrecisionType);
              else
                _FitHighPrecisionType  = CS_FitHighPrecisionType.UnInitialized;
              break;
            case Keywords.TargetPrincipal :
              if (action == ActionType.SetKeyword)
                TargetPrincipal = ConvertToString(value);
              else if (action == ActionType.GetKeywordValue)
                return (_TargetPrincipal == null)? "" : _TargetPrincipal;
              else
                _TargetPrincipal  = "";
              break;
           
            case Keywords.RetryParameterBindingOnError :
              if (action == ActionType.SetKeyword)
                RetryParameterBindingOnError = ConvertToBoolean(value);
              else if (action == ActionType.GetKeywordValue)
                return _RetryParameterBindingOnError;
              else
                _RetryParameterBindingOnError = true;
              break;
            case Keywords.ConnectNodeNumber :
              if (action == ActionType.SetKeyword)
                ConnectNodeNumber = ConvertToInt32(value);
              else if (action == ActionType.GetKeywordValue)
                return _ConnectNodeNumber;
              else
                _ConnectNodeNumber = 0;
              break;
            case Keywords.CurrentPackageSet :
              if (action == ActionType.SetKeyword)
                CurrentPackageSet = ConvertToString(value);
              else if (action == ActionType.GetKeywordValue)
                return (_CurrentPackageSet == null)? "" : _CurrentPackageSet;
              else
                _CurrentPackageSet  = "";
              break;
             case Keywords.NewPWD :
              if (action == ActionType.SetKeyword)
                NewPWD = ConvertToString(value);
              else if (action == ActionType.GetKeywordValue)
                return (_NewPWD == null)? "" : _NewPWD;
              else
                _NewPWD = "";
              break;
              case Keywords.ClientCorrelationToken:
              if (action == ActionType.SetKeyword)
                ClientCorrelationToken = ConvertToString(value);
              else if (action == ActionType.GetKeywordValue)
                return (_ClientCorrelationToken);
              else
                _ClientCorrelationToken = "";
              break;
              case Keywords.EnableEFCaseSensitivity:
              if (action == ActionType.SetKeyword)
                EnableEFCaseSensitivity = ConvertToBoolean(value);
              else if (action == ActionType.GetKeywordValue)
                return (_EnableEFCaseSensitivity);
              else
                _EnableEFCaseSensitivity = false;
              break;

              // LastCount, or any value outside the enum, lands here and throws an argument error
              // naming the index.
              default:
              throw ADP.Argument("Invalid argument for index " + index);
        }
      }
      finally 
      {
        if (trace)
          IfxTrace.PDExit(0x1AA2045C, 0, 0);
      }
      // Reached only after set and reset branches; read branches return earlier.
      return null;
    }

    /// <summary>
    /// GetIndex
    /// </summary>
    private static Keywords GetIndex(string keyword) 
    {        
      bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (trace)
        IfxTrace.PDEntry1(0x1AA20478, 6, 0, keyword);
      // Unlike TryGetValue, no trimming happens here, so " Server " is rejected. Null and unknown
      // names both throw.
      try 
      {
        ADP.CheckArgumentNull(keyword, "keyword");
        Keywords index;
        if (_keywords.TryGetValue(keyword, out index)) 
        {
          return index;
        }
        throw ODC.InvalidArgument();
      }
      finally 
      {
        if (trace)
          IfxTrace.PDExit(0x1AA20478, 0, 0);
      }
    }

    /// <summary>
    /// ConvertToString
    /// </summary>
    private static string ConvertToString(object value) 
    {
      // Null is refused, since the indexer has already turned a null value into a removal.
      // Non-string values use Convert.ToString, which formats numbers and dates with the current
      // culture; the int 5 becomes "5".
      if (value == null)
        throw ODC.InvalidArgument();
      if (value is string)
          return value as string;
      else
        return Convert.ToString(value);
    }

    /// <summary>
    /// ConvertToInt32
    /// </summary>
    private static int ConvertToInt32(object value) 
    {
		  // A boxed int is returned as is. Other types go through Convert.ToInt32, which parses
		  // strings with the current culture and rounds doubles to the nearest integer with ties
		  // to even (2.5 gives 2, 3.5 gives 4); non-numeric text throws FormatException.
		  if (value == null)
			  throw ODC.InvalidArgument();
		  if (value is Int32)
			  return (int)value;
		  else
			  return Convert.ToInt32(value);
    }

    /// <summary>
    /// ConvertToDouble
    /// </summary>
    private static double ConvertToDouble(object value) 
    {
      if (value == null)
        throw ODC.InvalidArgument();
      if (value is double)
          return (double)value;
      else
        return Convert.ToDouble(value);
    }

    /// <summary>
    /// ConvertToBoolean
    /// </summary>
    private static bool ConvertToBoolean(object value) 
    {
      // Accepts, in order: a bool as is; an int only when 1 or 0, with any other int such as 2
      // throwing; a string matching yes, true, on or 1, or no, false, off or 0, after
      // lower-casing; and otherwise whatever Convert.ToBoolean accepts. A boxed long 5 is not an
      // int, so it reaches Convert.ToBoolean and becomes true, while the int 5 throws.
      ADP.CheckArgumentNull(value, "value");
      if (value is bool)
        return (bool)value;
      else 
      {
        if (value is int)
        {
          int intValue=(int)value;
          if(intValue == 1)
            return true;
          else if (intValue == 0 )
            return false ;
          throw ADP.Argument("value=" + value.ToString());
        }
        string s = value as string;
        if (s != null) 
        {
          s = s.ToLower();
          if (s == "yes" || s == "true" || s == "on" || s == "1") 
          {
            return true;
          }
          else if (s == "no" || s == "false" || s == "off" || s == "0") 
          {
            return false;
          }
            
        }
        // Only a FormatException, such as the one the string maybe raises, is rewrapped as an
        // argument error. Other exceptions from the conversion, such as for a type with no boolean
        // conversion, propagate unchanged.
        try 
        {
          return Convert.ToBoolean(value);
        }
        catch (FormatException fe) 
        {
          throw ADP.Argument(fe.Message);
        }
      }		  
    }
    /// <summary>
    /// Type converter named by the TypeConverter attribute on the builder. Beyond what
    /// ExpandableObjectConverter offers, it turns a builder into an InstanceDescriptor that
    /// recreates it by calling the one-string constructor with the current ConnectionString, so
    /// designer code generation can persist a builder as a single constructor call.
    /// </summary>
    internal sealed class IfxConnectionStringBuilderConverter : ExpandableObjectConverter 
    {
	    public IfxConnectionStringBuilderConverter()
	    {
		    if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
			    IfxTrace.PDEntry(0x1AA20458);
		    if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
			    IfxTrace.PDExit(0x1AA20458, 0, 0);
	    }

	    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
	    {
		    if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
			    IfxTrace.PDEntry(0x1AA20459);
		    bool bRet;
		    // Advertises InstanceDescriptor as a target; every other target is left to the base
		    // converter.
		    if (typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) == destinationType)
		    {
			    bRet = true;
		    }
		    else bRet = base.CanConvertTo(context, destinationType);
		    if (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())
			    IfxTrace.PDExit1(0x1AA20459, 0, 0, 6, 0, bRet.ToString());
		    return bRet;
	    }

	    [System.Security.SecuritySafeCritical]
	    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
	    {
		    bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
		    if (trace)
			    IfxTrace.PDEntry4(0x1AA2045A, 6, 0, context,
                                                6, 0, culture,
                                                6, 0, value,
                                                6, 0, destinationType);
		    try
		    {
			    // A null target type throws before any conversion. An InstanceDescriptor request
			    // for a value that is not a builder falls through to the base converter after the
			    // exit trace.
			    if (destinationType == null)
			    {
				    throw ADP.ArgumentNull("destinationType");
			    }
			    if (typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) == destinationType)
			    {
				    IfxConnectionStringBuilder iBuilder = (value as IfxConnectionStringBuilder);
				    if (iBuilder != null)
				    {
					    return ConvertToInstanceDescriptor(iBuilder);
				    }
			    }
		    }
		    finally
		    {
			    if (trace)
				    IfxTrace.PDExit(0x1AA2045A, 0, 0);
		    }
		    // Runs after the finally, so its work falls outside this method's exit trace.
		    return base.ConvertTo(context, culture, value, destinationType);
	    }

	    [System.Security.SecuritySafeCritical]  
	    private static System.ComponentModel.Design.Serialization.InstanceDescriptor ConvertToInstanceDescriptor(IfxConnectionStringBuilder builder)
	    {
		    // The signature selects the public constructor taking one string, and the value array
		    // supplies the builder's full connection string. The rebuilt builder therefore parses
		    // the same text back through its indexer and typed setters.
		    System.Type[] args = new Type[] { typeof(string) };
		    object[] values = new object[] { builder.ConnectionString };
		    System.Reflection.ConstructorInfo constructor = typeof(IfxConnectionStringBuilder).GetConstructor(args);
            System.ComponentModel.Design.Serialization.InstanceDescriptor ID = new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor, values);
            return ID;
	    }   
    }
  }
}
