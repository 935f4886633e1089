/*
 * Supplies the fixed vocabulary for connection string settings: the accepted keyword spellings, a
 * lowercase form of each spelling, and a default value per setting. KEYWORDS holds the spellings
 * as compile-time constants, and several settings appear under more than one spelling.
 * LowerCaseKEYWORDS builds a lowercase copy of every spelling once, at type initialization, using
 * a fixed culture so the result does not depend on the machine. DEFAULT gives one value per
 * setting rather than per spelling, so spellings that differ only in form have no separate
 * default. Nothing here parses or checks a string; the three nested classes only provide names and
 * values.
 */
namespace IBM.Data.Prireria {
	using System;
	using System.Globalization;

    /// <summary>
    /// This type declares only nested classes and no instance members, so it works as a grouping
    /// for the three tables below rather than as a holder of parsed values.
    /// </summary>
    sealed internal class IfxConnectionString {
        // instances of this class are intended to be immutable, i.e readonly

        #region KEYWORDS
        internal class KEYWORDS {
            // must match IfxConnectionStringBuilder.Keywords fields
            internal const string Database = "Database";
            internal const string UserID = "UserID";
            /// <summary>
            /// Case in these values varies ("uid", "pwd", "executionMode", "SSLClientKeystoredb"),
            /// so matching input against them exactly is case-sensitive. The LowerCaseKEYWORDS
            /// fields give a single case to compare against.
            /// </summary>
            internal const string uid = "uid";
            internal const string User_ID = "User ID";
            internal const string Password = "Password";
            internal const string pwd = "pwd";
            internal const string Server = "Server";
            internal const string Pooling = "Pooling";
            internal const string MinPoolSize = "Min Pool Size";
            internal const string MaxPoolSize = "Max Pool Size";
            internal const string ConnectionReset = "Connection Reset";
            internal const string ConnectionLifetime = "Connection Lifetime";

            internal const string StaticLatch = "StaticLatch";
            internal const string Graphic = "Graphic";
            internal const string ConvertToLong = "ConvertToLong";
            internal const string Enlist = "Enlist";
            internal const string Authentication = "Authentication";
            internal const string Instance = "Instance";
            internal const string Interrupt = "Interrupt";
            internal const string Persist_Security_Info = "Persist Security Info";
            internal const string PersistSecurityInfo = "PersistSecurityInfo";
            internal const string ConnStrPwdEncrypt = "ConnStrPwdEncrypt";
            internal const string EnsureDefaultDFRM = "EnsureDefaultDFRM";
            /// <summary>
            /// These three spellings lowercase to three different strings, "connecttimeout",
            /// "connect timeout" and "connection timeout". A table keyed by lowercase form
            /// therefore needs all three entries to accept each spelling.
            /// </summary>
            internal const string ConnectTimeout = "ConnectTimeout";
            internal const string Connect_Timeout = "Connect Timeout";
            internal const string ConnectionTimeout = "Connection Timeout";
            internal const string QueryTimeout = "QueryTimeout";
            internal const string Query_Timeout = "Query Timeout";
            internal const string IsolationLevel = "IsolationLevel";
            internal const string Isolation_Level = "Isolation Level";
            internal const string CurrentSchema = "CurrentSchema";
            internal const string Current_Schema = "Current Schema";
            internal const string CLISchema = "CLISchema";
            internal const string SysSchema = "SysSchema";
            internal const string DBName = "DBName";
            internal const string TableType = "TableType";
            internal const string SchemaList = "SchemaList";
            internal const string MapDate = "MapDate";
            internal const string MapTime = "MapTime";
            internal const string MapTimestamp = "MapTimestamp";
            internal const string ServerType = "ServerType";
            internal const string HostVarParameters = "HostVarParameters";
            internal const string ClientEncAlg = "ClientEncAlg";
            /// <summary>
            /// The parentheses around these literals have no effect: a parenthesized string literal
            /// is still a constant expression, so the fields remain valid const declarations with
            /// the same values.
            /// </summary>
            internal const string DelimIdent = ("DelimIdent");
            internal const string TrustedContextSystemUserID = ("TrustedContextSystemUserID");
            internal const string Trusted_Context_System_User_ID = ("Trusted Context System User ID");
            internal const string tcsuid = ("tcsuid");
            internal const string TrustedContextSystemPassword = ("TrustedContextSystemPassword");
            internal const string Trusted_Context_System_Password = ("Trusted Context System Password");
            internal const string tcspwd = ("tcspwd");
            internal const string Security = ("Security");
            internal const string SSLClientKeystoredb = ("SSLClientKeystoredb");
            internal const string SSLClientKeystash = ("SSLClientKeystash");
            internal const string SSLClientLabel = ("SSLClientLabel");
            internal const string SSLClientKeystoreDBPassword = ("SSLClientKeystoreDBPassword");
            internal const string ConcurrentAccessResolution = ("ConcurrentAccessResolution");
            /// <summary>
            /// The camel-cased names below keep their mixed case here. For example, "executionMode"
            /// and "pureQueryXmlRepository" only become "executionmode" and
            /// "purequeryxmlrepository" through their LowerCaseKEYWORDS fields.
            /// </summary>
            internal const string executionMode = "executionMode";
            internal const string captureMode = "captureMode";
            internal const string pureQueryXML = "pureQueryXML";
            internal const string traceFile = "traceFile";
            internal const string allowDynamicSQL = "allowDynamicSQL";
            internal const string capturedOnly = "capturedOnly";
            internal const string enableDynamicSQLReplacement = "enableDynamicSQLReplacement";
            internal const string maxNonParmSQL = "maxNonParmSQL";
            internal const string sqlLiteralSubstitution = "sqlLiteralSubstitution";
            internal const string traceLevel = "traceLevel";
            internal const string propertiesGroupId = "propertiesGroupId";
            internal const string pureQueryXmlRepository = "pureQueryXmlRepository";
            internal const string repositoryRequired = "repositoryRequired";
            internal const string CodePage = "CodePage";
            internal const string WalletID = "WalletID";
            internal const string WalletPwd = "WalletPwd";
            internal const string StatementConcentrator = "StatementConcentrator";
            internal const string DisableCursorHold = "DisableCursorHold";
            internal const string RetrieveXmlInBinaryFormat = "RetrieveXmlInBinaryFormat";
            internal const string SkipSynonymProcessing = "SkipSynonymProcessing";
            internal const string DB2Explain = "DB2Explain";
            internal const string ClientAccountingString = "ClientAccountingString";
            internal const string ClientApplicationName = "ClientApplicationName";
            internal const string ClientUserID = "ClientUserID";
            internal const string ClientWorkstationName = "ClientWorkstationName";
            internal const string ProgramId = "ProgramId";
            internal const string ProgramName = "ProgramName";
            internal const string SessionTimeZone = "SessionTimeZone";
            internal const string FitHighPrecisionType = "FitHighPrecisionType";
            internal const string TargetPrincipal = "TargetPrincipal";
            internal const string RetryParameterBindingOnError = "RetryParameterBindingOnError";
            internal const string ConnectNodeNumber = "ConnectNodeNumber";
            internal const string CurrentPackageSet = "CurrentPackageSet";
            internal const string InternalProperty9 = "InternalProperty9";
            internal const string CurrentSQLID = "CurrentSQLID";
            internal const string NewPWD = "NewPWD";
            internal const string EnableEFCaseSensitivity = "EnableEFCaseSensitivity";
            internal const string ClientCorrelationToken = "ClientCorrelationToken";


            /// <summary>
            /// Count is maintained by hand and is not computed from the constants. The constants
            /// declared above number 94, and LowerCaseKEYWORDS also declares 94 keyword fields.
            /// Adding or removing a spelling without updating this value leaves Count out of step
            /// with the table.
            /// </summary>
            internal const int Count = 94;
        }

        /// <summary>
        /// The fields are static rather than const because String.ToLower runs at run time. They
        /// are filled once, when the type is first initialized, and each one mirrors the KEYWORDS
        /// constant of the same name. For example, "Min Pool Size" becomes "min pool size" and
        /// "SSLClientKeystoreDBPassword" becomes "sslclientkeystoredbpassword".
        /// </summary>
        internal class LowerCaseKEYWORDS {
            // assumption - value of these string constants on the wire are all lowercase
            // assumption - all keys are ASCII
            internal static System.Globalization.CultureInfo Culture_enUS = new System.Globalization.CultureInfo("en-US", false);
			/// <summary>
			/// Each field applies the same conversion to its KEYWORDS counterpart, so "Database"
			/// becomes "database" and "User ID" becomes "user id" with the space kept.
			/// </summary>
			internal static String Database = IfxConnectionString.KEYWORDS.Database.ToLower(Culture_enUS);
			internal static String UserID = IfxConnectionString.KEYWORDS.UserID.ToLower(Culture_enUS);
			internal static String uid = IfxConnectionString.KEYWORDS.uid.ToLower(Culture_enUS);
			internal static String User_ID = IfxConnectionString.KEYWORDS.User_ID.ToLower(Culture_enUS);
			internal static String Password = IfxConnectionString.KEYWORDS.Password.ToLower(Culture_enUS);
			internal static String pwd = IfxConnectionString.KEYWORDS.pwd.ToLower(Culture_enUS);
			internal static String Server = IfxConnectionString.KEYWORDS.Server.ToLower(Culture_enUS);
			internal static String Pooling = IfxConnectionString.KEYWORDS.Pooling.ToLower(Culture_enUS);
			internal static String MinPoolSize = IfxConnectionString.KEYWORDS.MinPoolSize.ToLower(Culture_enUS);
			internal static String MaxPoolSize = IfxConnectionString.KEYWORDS.MaxPoolSize.ToLower(Culture_enUS);
			internal static String ConnectionReset = IfxConnectionString.KEYWORDS.ConnectionReset.ToLower(Culture_enUS);
			internal static String ConnectionLifetime = IfxConnectionString.KEYWORDS.ConnectionLifetime.ToLower(Culture_enUS);
			internal static String StaticLatch = IfxConnectionString.KEYWORDS.StaticLatch.ToLower(Culture_enUS);
			internal static String Graphic = IfxConnectionString.KEYWORDS.Graphic.ToLower(Culture_enUS);
			internal static String ConvertToLong = IfxConnectionString.KEYWORDS.ConvertToLong.ToLower(Culture_enUS);
			internal static String Enlist = IfxConnectionString.KEYWORDS.Enlist.ToLower(Culture_enUS);
			internal static String Persist_Security_Info = IfxConnectionString.KEYWORDS.Persist_Security_Info.ToLower(Culture_enUS);
			internal static String PersistSecurityInfo = IfxConnectionString.KEYWORDS.PersistSecurityInfo.ToLower(Culture_enUS);
			internal static String ConnStrPwdEncrypt = IfxConnectionString.KEYWORDS.ConnStrPwdEncrypt.ToLower(Culture_enUS);
			internal static String EnsureDefaultDFRM = IfxConnectionString.KEYWORDS.EnsureDefaultDFRM.ToLower(Culture_enUS);
			internal static String ConnectTimeout = IfxConnectionString.KEYWORDS.ConnectTimeout.ToLower(Culture_enUS);
			internal static String Connect_Timeout = IfxConnectionString.KEYWORDS.Connect_Timeout.ToLower(Culture_enUS);
			internal static String ConnectionTimeout = IfxConnectionString.KEYWORDS.ConnectionTimeout.ToLower(Culture_enUS);
			internal static String QueryTimeout = IfxConnectionString.KEYWORDS.QueryTimeout.ToLower(Culture_enUS);
			internal static String Query_Timeout = IfxConnectionString.KEYWORDS.Query_Timeout.ToLower(Culture_enUS);
			internal static String IsolationLevel = IfxConnectionString.KEYWORDS.IsolationLevel.ToLower(Culture_enUS);
			internal static String Isolation_Level = IfxConnectionString.KEYWORDS.Isolation_Level.ToLower(Culture_enUS);
			internal static String CurrentSchema = IfxConnectionString.KEYWORDS.CurrentSchema.ToLower(Culture_enUS);
			internal static String Current_Schema = IfxConnectionString.KEYWORDS.Current_Schema.ToLower(Culture_enUS);
			internal static String CLISchema = IfxConnectionString.KEYWORDS.CLISchema.ToLower(Culture_enUS);
			internal static String SysSchema = IfxConnectionString.KEYWORDS.SysSchema.ToLower(Culture_enUS);
			internal static String DBName = IfxConnectionString.KEYWORDS.DBName.ToLower(Culture_enUS);
			internal static String TableType = IfxConnectionString.KEYWORDS.TableType.ToLower(Culture_enUS);
			internal static String SchemaList = IfxConnectionString.KEYWORDS.SchemaList.ToLower(Culture_enUS);
			internal static String MapDate = IfxConnectionString.KEYWORDS.MapDate.ToLower(Culture_enUS);
			internal static String MapTime = IfxConnectionString.KEYWORDS.MapTime.ToLower(Culture_enUS);
			internal static String MapTimestamp = IfxConnectionString.KEYWORDS.MapTimestamp.ToLower(Culture_enUS);
			/// <summary>
			/// Authentication, Instance and Interrupt sit here rather than in their KEYWORDS
			/// positions. The order of these fields does not affect their values, since each
			/// depends only on its constant and on Culture_enUS.
			/// </summary>
			internal static String Authentication = IfxConnectionString.KEYWORDS.Authentication.ToLower(Culture_enUS);        
			internal static String Instance = IfxConnectionString.KEYWORDS.Instance.ToLower(Culture_enUS);                    
			internal static String Interrupt = IfxConnectionString.KEYWORDS.Interrupt.ToLower(Culture_enUS);
			internal static String ServerType = IfxConnectionString.KEYWORDS.ServerType.ToLower(Culture_enUS);
			internal static String HostVarParameters = IfxConnectionString.KEYWORDS.HostVarParameters.ToLower(Culture_enUS);
			internal static String ClientEncAlg = IfxConnectionString.KEYWORDS.ClientEncAlg.ToLower(Culture_enUS);
			internal static String DelimIdent = IfxConnectionString.KEYWORDS.DelimIdent.ToLower(Culture_enUS);
			internal static String TrustedContextSystemUserID = IfxConnectionString.KEYWORDS.TrustedContextSystemUserID.ToLower(Culture_enUS);
			internal static String Trusted_Context_System_User_ID = IfxConnectionString.KEYWORDS.Trusted_Context_System_User_ID.ToLower(Culture_enUS);
			internal static String tcsuid = IfxConnectionString.KEYWORDS.tcsuid.ToLower(Culture_enUS);
			internal static String TrustedContextSystemPassword = IfxConnectionString.KEYWORDS.TrustedContextSystemPassword.ToLower(Culture_enUS);
			internal static String Trusted_Context_System_Password = IfxConnectionString.KEYWORDS.Trusted_Context_System_Password.ToLower(Culture_enUS);
			internal static String tcspwd = IfxConnectionString.KEYWORDS.tcspwd.ToLower(Culture_enUS);
			internal static String Security = IfxConnectionString.KEYWORDS.Security.ToLower(Culture_enUS);                    
			internal static String SSLClientKeystoredb = IfxConnectionString.KEYWORDS.SSLClientKeystoredb.ToLower(Culture_enUS);
			internal static String SSLClientKeystash = IfxConnectionString.KEYWORDS.SSLClientKeystash.ToLower(Culture_enUS);
			internal static String SSLClientLabel = IfxConnectionString.KEYWORDS.SSLClientLabel.ToLower(Culture_enUS);
			internal static String SSLClientKeystoreDBPassword = IfxConnectionString.KEYWORDS.SSLClientKeystoreDBPassword.ToLower(Culture_enUS);
			internal static String ConcurrentAccessResolution = IfxConnectionString.KEYWORDS.ConcurrentAccessResolution.ToLower(Culture_enUS);
			internal static String executionMode = IfxConnectionString.KEYWORDS.executionMode.ToLower(Culture_enUS);
			internal static String captureMode = IfxConnectionString.KEYWORDS.captureMode.ToLower(Culture_enUS);
			internal static String pureQueryXML = IfxConnectionString.KEYWORDS.pureQueryXML.ToLower(Culture_enUS);
			internal static String traceFile = IfxConnectionString.KEYWORDS.traceFile.ToLower(Culture_enUS);
			internal static String CodePage = IfxConnectionString.KEYWORDS.CodePage.ToLower(Culture_enUS);
			internal static String WalletID = IfxConnectionString.KEYWORDS.WalletID.ToLower(Culture_enUS);
			internal static String WalletPwd = IfxConnectionString.KEYWORDS.WalletPwd.ToLower(Culture_enUS);
			internal static String StatementConcentrator = IfxConnectionString.KEYWORDS.StatementConcentrator.ToLower(Culture_enUS);
			internal static String DisableCursorHold = IfxConnectionString.KEYWORDS.DisableCursorHold.ToLower(Culture_enUS);
			internal static String RetrieveXmlInBinaryFormat = IfxConnectionString.KEYWORDS.RetrieveXmlInBinaryFormat.ToLower(Culture_enUS);
			internal static String SkipSynonymProcessing = IfxConnectionString.KEYWORDS.SkipSynonymProcessing.ToLower(Culture_enUS);
			internal static String DB2Explain = IfxConnectionString.KEYWORDS.DB2Explain.ToLower(Culture_enUS);
			internal static String ClientAccountingString = IfxConnectionString.KEYWORDS.ClientAccountingString.ToLower(Culture_enUS);
			internal static String ClientApplicationName = IfxConnectionString.KEYWORDS.ClientApplicationName.ToLower(Culture_enUS);
			internal static String ClientUserID = IfxConnectionString.KEYWORDS.ClientUserID.ToLower(Culture_enUS);
			internal static String ClientWorkstationName = IfxConnectionString.KEYWORDS.ClientWorkstationName.ToLower(Culture_enUS);
			internal static String ProgramId = IfxConnectionString.KEYWORDS.ProgramId.ToLower(Culture_enUS);
			internal static String ProgramName = IfxConnectionString.KEYWORDS.ProgramName.ToLower(Culture_enUS);
			internal static String SessionTimeZone = IfxConnectionString.KEYWORDS.SessionTimeZone.ToLower(Culture_enUS);
			internal static String FitHighPrecisionType = IfxConnectionString.KEYWORDS.FitHighPrecisionType.ToLower(Culture_enUS);
			internal static String TargetPrincipal = IfxConnectionString.KEYWORDS.TargetPrincipal.ToLower(Culture_enUS);
			internal static String RetryParameterBindingOnError = IfxConnectionString.KEYWORDS.RetryParameterBindingOnError.ToLower(Culture_enUS);
			internal static String ConnectNodeNumber = IfxConnectionString.KEYWORDS.ConnectNodeNumber.ToLower(Culture_enUS);
			internal static String CurrentPackageSet = IfxConnectionString.KEYWORDS.CurrentPackageSet.ToLower(Culture_enUS);
			internal static String InternalProperty9 = IfxConnectionString.KEYWORDS.InternalProperty9.ToLower(Culture_enUS);
			internal static String CurrentSQLID = IfxConnectionString.KEYWORDS.CurrentSQLID.ToLower(Culture_enUS);
			internal static String NewPWD = IfxConnectionString.KEYWORDS.NewPWD.ToLower(Culture_enUS);

            /// <summary>
            /// This trailing group completes the one-to-one mirror of KEYWORDS. A spelling added to
            /// KEYWORDS without a field here has no lowercase counterpart, and the field count
            /// would no longer match Count.
            /// </summary>
            internal static String allowDynamicSQL = IfxConnectionString.KEYWORDS.allowDynamicSQL.ToLower(Culture_enUS);
            internal static String capturedOnly = IfxConnectionString.KEYWORDS.capturedOnly.ToLower(Culture_enUS);
            internal static String enableDynamicSQLReplacement = IfxConnectionString.KEYWORDS.enableDynamicSQLReplacement.ToLower(Culture_enUS);
            internal static String maxNonParmSQL = IfxConnectionString.KEYWORDS.maxNonParmSQL.ToLower(Culture_enUS);
            internal static String sqlLiteralSubstitution = IfxConnectionString.KEYWORDS.sqlLiteralSubstitution.ToLower(Culture_enUS);
            internal static String traceLevel = IfxConnectionString.KEYWORDS.traceLevel.ToLower(Culture_enUS);
            internal static String propertiesGroupId = IfxConnectionString.KEYWORDS.propertiesGroupId.ToLower(Culture_enUS);
            internal static String pureQueryXmlRepository = IfxConnectionString.KEYWORDS.pureQueryXmlRepository.ToLower(Culture_enUS);
            internal static String repositoryRequired = IfxConnectionString.KEYWORDS.repositoryRequired.ToLower(Culture_enUS);
            internal static String ClientCorrelationToken = IfxConnectionString.KEYWORDS.ClientCorrelationToken.ToLower(Culture_enUS);
            internal static String EnableEFCaseSensitivity = IfxConnectionString.KEYWORDS.EnableEFCaseSensitivity.ToLower(Culture_enUS);

            /// <summary>
            /// Every member is static, so an instance carries no state and this constructor does
            /// nothing. Creating an instance still runs the static field initializers first if they
            /// have not already run.
            /// </summary>
            public LowerCaseKEYWORDS() {
            }
		}

        /// <summary>
        /// DEFAULT has fewer entries than KEYWORDS. Where KEYWORDS has several spellings, such as
        /// UserID, uid and User ID, or ConnectTimeout, Connect Timeout and Connection Timeout, only
        /// one default exists, named User_ID and ConnectTimeout. No default is named uid, pwd,
        /// tcsuid, tcspwd, Persist_Security_Info, Isolation_Level, Query_Timeout or Current_Schema.
        /// </summary>
        internal class DEFAULT {
            // must match IfxConnectionStringBuilder.Default fields
            internal const string Database = "";
            internal const string User_ID = "";
            internal const string Password = "";
            internal const string Server = "";
            internal const int MinPoolSize = 0;
            internal const int MaxPoolSize = 0; //not enforcing any bound atm
            /// <summary>
            /// This is the only positive numeric default. The other nonzero numbers in this table
            /// are QueryTimeout and maxNonParmSQL, both -1.
            /// </summary>
            internal const int ConnectionLifetime = 60;
            /// <summary>
            /// Six boolean settings default to true: Pooling, Enlist, ConnStrPwdEncrypt,
            /// DelimIdent, SkipSynonymProcessing and RetryParameterBindingOnError. Every other
            /// boolean here defaults to false.
            /// </summary>
            internal const bool Pooling = true;
            internal const bool ConnectionReset = false;
            internal const bool Enlist = true;
            internal const int StaticLatch = 0;
            internal const int Graphic = 0;
            internal const int ConvertToLong = 0;
            internal const bool PersistSecurityInfo = false;
            internal const bool ConnStrPwdEncrypt = true;
            internal const bool EnsureDefaultDFRM = false;
			internal const int ConnectTimeout = 0;
			/// <summary>
			/// QueryTimeout defaults to -1 while ConnectTimeout defaults to 0, so a test for "left
			/// at default" must compare against these constants rather than against 0 for both
			/// timeouts.
			/// </summary>
			internal const int QueryTimeout = -1;
			internal const String IsolationLevel = "";
			internal const String CurrentSchema = "";
			internal const String CLISchema = "";
			internal const String SysSchema = "";
			internal const String DBName = "";
			internal const String TableType = "";
			internal const String SchemaList = "";
			internal const int MapDate = 0;
			internal const int MapTime = 0;
			internal const int MapTimestamp = 0;
			internal const String Authentication = "";
			internal const String Instance = "";			
			internal const int Interrupt = 0;
			internal const String ServerType = "";
			internal const bool HostVarParameters = false;
			internal const String ClientEncAlg = "";
			internal const bool DelimIdent = true;
            internal const String TrustedContextSystemUserID = "";
            internal const String TrustedContextSystemPassword = "";
			internal const String Security = "";
			internal const String SSLClientKeystoredb = "";			
			internal const String SSLClientKeystash = "";
			internal const String SSLClientLabel = "";
			internal const String SSLClientKeystoreDBPassword = "";
			internal const String ConcurrentAccessResolution = "";
            /// <summary>
            /// executionMode, captureMode, sqlLiteralSubstitution and traceLevel are the only
            /// string defaults that are non-empty, each an upper-case word. The other
            /// pureQuery-related strings, such as pureQueryXML, traceFile and propertiesGroupId,
            /// default to empty.
            /// </summary>
            internal const String executionMode = "DYNAMIC";
            internal const String captureMode = "OFF";
            internal const String pureQueryXML = "";
            internal const String traceFile = "";
			internal const bool	allowDynamicSQL = false;
			internal const bool	capturedOnly = false;
			internal const bool	enableDynamicSQLReplacement = false;
			/// <summary>
			/// Like QueryTimeout, this integer defaults to -1 rather than 0.
			/// </summary>
			internal const int	maxNonParmSQL = -1;
			internal const String	sqlLiteralSubstitution = "NOT_SET";
			internal const String	traceLevel = "OFF";
            internal const String propertiesGroupId = "";
            internal const String pureQueryXmlRepository = "";
            internal const String repositoryRequired = "";
			internal const int CodePage = 0;
			internal const string WalletID				= "";
			internal const string WalletPwd				= "";
			internal const string StatementConcentrator	= "";
			internal const bool DisableCursorHold	        = false;
			internal const bool RetrieveXmlInBinaryFormat = false;
			internal const bool SkipSynonymProcessing = true;
			internal const string DB2Explain = "";
			internal const string ClientAccountingString = "";
			internal const string ClientApplicationName = "";
			internal const string ClientUserID = "";
			internal const string ClientWorkstationName = "";
			internal const string ProgramId = "";
			internal const string ProgramName = "";
			internal const string SessionTimeZone = "";
			/// <summary>
			/// This is the only default typed as an enum rather than a primitive. A const of enum
			/// type is allowed because enum members are compile-time constants, and the value is
			/// compiled into each use.
			/// </summary>
			internal const CS_FitHighPrecisionType FitHighPrecisionType = CS_FitHighPrecisionType.UnInitialized;
			internal const string TargetPrincipal = "";
			internal const bool RetryParameterBindingOnError = true;
			internal const int ConnectNodeNumber = 0;
			internal const string CurrentPackageSet = "";
			internal const string InternalProperty9 = "";
			internal const string CurrentSQLID = "";
			internal const string NewPWD = "";
            /// <summary>
            /// ClientCorrelationToken and EnableEFCaseSensitivity close the table, matching the
            /// last two spellings in KEYWORDS. Their defaults follow the same pattern as the
            /// others: empty string and false.
            /// </summary>
            internal const string ClientCorrelationToken = "";
            internal const bool EnableEFCaseSensitivity = false;
            
        }
    }
	#endregion
}
