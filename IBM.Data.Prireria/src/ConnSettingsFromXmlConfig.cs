namespace IBM.Data.Prireria {
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;
    using System.Text;
    using System.Data;
    using System.Runtime.ConstrainedExecution;
    using System.Runtime.CompilerServices;
#if WINDOWS_IDENTITY
    using System.Security.Authentication;
    using System.Security.Principal;
#endif //WINDOWS_IDENTITY

    /*
	 * Class ConnSettingsFromXmlConfig has two objectives: 
     *      - Use ADO.NET client IDs supplied by user in the ADO.NET connection string
     *      - Fetch client IDs (those that have not been supplied by user in ADO.NET connection string)  
     *        from the xmlConfig file.  
	 */

    internal class ConnSettingsFromXmlConfig : IDisposable {

        private bool disposed = false;

        // IMPORTANT: Each time a new client setting is added to the Xml configuration file, change 
        // the bitmask and macro definitions below. These are used to determine which client
        // settings were retrived from the configuration file.
        private uint connStrBitmask1;
        private uint connStrBitmask2;
        private uint connStrBitmask3 = 0x00000000;
        private uint xmlConfigBitmask1;
        private uint xmlConfigBitmask2;
        private uint xmlConfigBitmask3 = 0x00000000;

        // Each type of the connection attribute is represented by an enum which has powers of 2 for assigned values.   

        // IMPORTANT: Add the new enums to the set below, which checks if a setting in the ADO.NET connection string 
        // takes precedence over that in the XML configuration file. 
        internal enum Bitmask1 : int {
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
            StatementConcentrator = 0x00200000,
            DisableCursorHold = 0x00400000,
            RetrieveXmlInBinaryFormat = 0x00800000,
            SkipSynonymProcessing = 0x01000000,
            QueryTimeout = 0x02000000,
            DB2Explain = 0x04000000,
            ClientAccountingString   = 0x08000000,
            ClientApplicationName    = 0x10000000,
            ClientUserID             = 0x20000000,
            ClientWorkstationName    = 0x40000000,
        }

        private IfxSQLGetConnAttribsADONETParams connAttrsFromXmlConfig;

        // IMPORTANT: Define the structures below in the order in which they are defined in db2cli.h
        [SecuritySafeCritical()]
        internal struct IfxSQLGetConnAttribsADONETParams {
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
            internal IntPtr pszClientCorrelationToken;
        }
        
        internal enum Bitmask2 : int {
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
            CurrentSQLID =  0x00200000,
            AllowDynamicSQL =  0x00400000,
            CapturedOnly = 0x00800000,
            EnableDynamicSQLReplacement = 0x01000000,
            MaxNonParmSQL = 0x02000000,
            SqlLiteralSubstitution = 0x04000000,
            TraceLevel = 0x08000000,
            PropertiesGroupId = 0x10000000,
            PureQueryXmlRepository = 0x20000000,
            RepositoryRequired = 0x40000000,
        }

        internal enum Bitmask3 : int {
            ClientCorrelationToken = 0x00000001,
        }

        internal ConnSettingsFromXmlConfig() {
        }

        ~ConnSettingsFromXmlConfig() {
            Dispose(false);
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize( this);
        }
        [ SecuritySafeCritical()]
        protected virtual void Dispose( bool disposing) {
            if( !disposed) {
                UnsafeNativeMethods.Ifx32.SQLFreeConnAttribsADONET( ref connAttrsFromXmlConfig);
                disposed = true;
            }
        }

        // Returns the value for a client setting retrieved from the Xml configuration file.
        [ SecuritySafeCritical()]
        internal object GetXmlConfigConnAttrib1( Bitmask1 attr) {
            bool bIfxTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong functionHandle = 0;
            if(bIfxTrace)
	            IfxTrace.PDEntry(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1);

            if(disposed == true) {
                if(bIfxTrace)
                    IfxTrace.PDData1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum1, IfxTraceCatalog.Datatype6, 0, "PROBE ONLY");
                throw new ApplicationException( Res.GetString( "Provider_Error"));
            }

            object val = null;
            
            if( attr == Bitmask1.Authentication) {
                if( connAttrsFromXmlConfig.pszAuthentication != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00000001;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszAuthentication);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum10, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.Authentication, IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask1.ConnLifetime) {
                if( connAttrsFromXmlConfig.pszConnLifetime != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00000002;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszConnLifetime);
                    try {
                        val = Int32.Parse((string)val);
                    } catch (Exception) {
                        ODC.InvalidArgument();
                    }                    
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum20, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.ConnectionLifetime, IfxTraceCatalog.Datatype13, 0, val);
                }

            } else if( attr == Bitmask1.Timeout) {
                if( connAttrsFromXmlConfig.pszTimeout != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00000004;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszTimeout);
                   
                    try {
                        val = double.Parse((string)val);
                    } catch {
                        ODC.InvalidArgument();
                    }
                    if((double)val < 0 || (double)val > 32767) {
                        if(bIfxTrace)
                            IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum25, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.ConnectionTimeout, IfxTraceCatalog.Datatype35, 0, val);
			            throw ODC.InvalidArgument();
                    }
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum30, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.ConnectionTimeout, IfxTraceCatalog.Datatype35, 0, val);
                }

            } else if( attr == Bitmask1.CurrentSchema) {
                if( connAttrsFromXmlConfig.pszCurrentSchema != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00000008;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszCurrentSchema);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum40, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.CurrentSchema, IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask1.Enlist) {
                if( connAttrsFromXmlConfig.pszEnlist != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00000010;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszEnlist);
                    val = ((string)val).ToLower();

                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum50, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.Enlist, IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask1.Pooling) {
                if( connAttrsFromXmlConfig.pszPooling != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00000020;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszPooling);
                    val = ((string)val).ToLower();

                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum60, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.Pooling, IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask1.ConnReset) {
                if( connAttrsFromXmlConfig.pszConnReset != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00000040;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszConnReset);
                    val = ((string)val).ToLower();

                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum70, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.ConnectionReset, IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask1.PersistSecurityInfo) {
                if( connAttrsFromXmlConfig.pszPersistSecurityInfo != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00000080;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszPersistSecurityInfo);
                    val = ((string)val).ToLower();
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum80, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.PersistSecurityInfo, IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask1.Interrupt) {
                if( connAttrsFromXmlConfig.pszInterrupt != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00000100;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszInterrupt);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum90, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.Interrupt, IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask1.IsolationLevel) {
                if( connAttrsFromXmlConfig.pszIsolationLevel != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00000200;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszIsolationLevel);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum100, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.IsolationLevel, IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask1.MaxPoolSize) {
                if( connAttrsFromXmlConfig.pszMaxPoolSize != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00000400;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszMaxPoolSize);
                    try {
                        val = Int32.Parse((string)val);
                    } catch (Exception) {
                        ODC.InvalidArgument();
                    }
                    if((int)val < 0) {
                        if(bIfxTrace)
                            IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum105, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.MaxPoolSize, IfxTraceCatalog.Datatype13, 0, val);
                        ODC.InvalidArgument();
                    }
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum110, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.MaxPoolSize, IfxTraceCatalog.Datatype13, 0, val);
                }

            } else if( attr == Bitmask1.MinPoolSize) {
                if( connAttrsFromXmlConfig.pszMinPoolSize != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00000800;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszMinPoolSize);
                    try {
                        val = Int32.Parse((string)val);
                    } catch (Exception) {
                        ODC.InvalidArgument();
                    }
                    if((int)val < 0) {
                        if(bIfxTrace)
                            IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum115, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.MinPoolSize, IfxTraceCatalog.Datatype13, 0, val);
                        ODC.InvalidArgument();
                    }
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum120, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.MinPoolSize, IfxTraceCatalog.Datatype13, 0, val);
                }

            } else if( attr == Bitmask1.Security) {
                if( connAttrsFromXmlConfig.pszSecurity != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00001000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszSecurity);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum130, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.Security, IfxTraceCatalog.Datatype6, 0, val);
                }
                
            } else if( attr == Bitmask1.ServerType) {
                if( connAttrsFromXmlConfig.pszServerType != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00002000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszServerType);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum140, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.ServerType, IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask1.TrustedContextSystemPassword) {
                if( connAttrsFromXmlConfig.pszTrustedContextSystemPassword != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00004000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszTrustedContextSystemPassword);
                    if(bIfxTrace)
                        IfxTrace.PDData1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum150, IfxTraceCatalog.Datatype6, 0, "PROBE ONLY");
                }

            } else if( attr == Bitmask1.TrustedContextSystemUserID) {
                if( connAttrsFromXmlConfig.pszTrustedContextSystemUserID != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00008000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszTrustedContextSystemUserID);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum160, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.TrustedContextSystemUserID, IfxTraceCatalog.Datatype6, 0, val);
                }
            }   else if( attr == Bitmask1.UID) {
                if( connAttrsFromXmlConfig.pszUID != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00010000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszUID);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum170, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.uid, IfxTraceCatalog.Datatype6, 0, val);
                }
            } else if( attr == Bitmask1.ConcurrentAccessResolution) {
                if( connAttrsFromXmlConfig.pszConcurrentAccessResolution != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00020000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszConcurrentAccessResolution);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum180, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.ConcurrentAccessResolution, IfxTraceCatalog.Datatype6, 0, val);
                }
            } else if( attr == Bitmask1.SSLClientKeystoredb) {
                if( connAttrsFromXmlConfig.pszSSLClientKeystoredb != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00040000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszSSLClientKeystoredb);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum190, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.SSLClientKeystoredb, IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask1.SSLClientKeystash) {
                if( connAttrsFromXmlConfig.pszSSLClientKeystash != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00080000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszSSLClientKeystash);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum200, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.SSLClientKeystash, IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask1.StatementConcentrator) {
                if( connAttrsFromXmlConfig.pszStatementConcentrator != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00200000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszStatementConcentrator);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum220, IfxTraceCatalog.Datatype6, 0, "StatementConcentrator", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask1.DisableCursorHold) {
                if( connAttrsFromXmlConfig.pszDisableCursorHold != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00400000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszDisableCursorHold);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum230, IfxTraceCatalog.Datatype6, 0, "DisableCursorHold", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask1.RetrieveXmlInBinaryFormat) {
                if( connAttrsFromXmlConfig.pszRetrieveXmlInBinaryFormat != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x00800000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszRetrieveXmlInBinaryFormat);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum240, IfxTraceCatalog.Datatype6, 0, "RetrieveXmlInBinaryFormat", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask1.SkipSynonymProcessing) {
                if( connAttrsFromXmlConfig.pszSkipSynonymProcessing != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x01000000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszSkipSynonymProcessing);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum260, IfxTraceCatalog.Datatype6, 0, "SkipSynonymProcessing", IfxTraceCatalog.Datatype6, 0, val);
                }
            
            } else if( attr == Bitmask1.QueryTimeout) {
                if( connAttrsFromXmlConfig.pszQueryTimeout != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x02000000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszQueryTimeout);
                    
                    try {
                        val = IfxConnPool.TrimQuotes((string)val);
                        val = Int32.Parse((string)val);
                    } catch (Exception) {
                        if(bIfxTrace)
                            IfxTrace.PDData1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum250, IfxTraceCatalog.Datatype6, 0, "PROBE ONLY");
                        throw ODC.InvalidArgument();
                    }
                    
                    if((int) val < 0) {
                        if(bIfxTrace)
                            IfxTrace.PDData1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum251, IfxTraceCatalog.Datatype6, 0, "PROBE ONLY");
                        throw ODC.InvalidArgument();
                    }
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum252, IfxTraceCatalog.Datatype6, 0, "QueryTimeout", IfxTraceCatalog.Datatype13, 0, val);
                }

            } else if( attr == Bitmask1.DB2Explain) {
                if( connAttrsFromXmlConfig.pszDB2Explain != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x04000000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszDB2Explain);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum253, IfxTraceCatalog.Datatype6, 0, "DB2Explain", IfxTraceCatalog.Datatype6, 0, val);
                }
            }
            if( attr == Bitmask1.ClientAccountingString) {
                if( connAttrsFromXmlConfig.pszClientAccountingString != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x08000000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszClientAccountingString);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum254, IfxTraceCatalog.Datatype6, 0, "ClientAccountingString", IfxTraceCatalog.Datatype6, 0, val);
                }
            }
            if( attr == Bitmask1.ClientApplicationName) {
                if( connAttrsFromXmlConfig.pszClientApplicationName != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x10000000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszClientApplicationName);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum270, IfxTraceCatalog.Datatype6, 0, "ClientApplicationName", IfxTraceCatalog.Datatype6, 0, val);
                }
            }
            if( attr == Bitmask1.ClientUserID) {
                if( connAttrsFromXmlConfig.pszClientUserID != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x20000000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszClientUserID);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum280, IfxTraceCatalog.Datatype6, 0, "ClientUserID", IfxTraceCatalog.Datatype6, 0, val);
                }
            }
            if( attr == Bitmask1.ClientWorkstationName) {
                if( connAttrsFromXmlConfig.pszClientWorkstationName != IntPtr.Zero) {
                    xmlConfigBitmask1 |= 0x40000000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszClientWorkstationName);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, IfxTraceCatalog.Datum290, IfxTraceCatalog.Datatype6, 0, "ClientWorkstationName", IfxTraceCatalog.Datatype6, 0, val);
                }
            }
            if(bIfxTrace)
                IfxTrace.PDExit(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1, 0, functionHandle);
            return val;
        }

        // Returns the value for a client setting retrieved from the Xml configuration file.
        [ SecuritySafeCritical()]
        internal object GetXmlConfigConnAttrib2( Bitmask2 attr) {
            bool bIfxTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong functionHandle = 0;
            if(bIfxTrace)
	            IfxTrace.PDEntry(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2);

            if(disposed == true) {
                if(bIfxTrace)
                    IfxTrace.PDData1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, 1, IfxTraceCatalog.Datatype6, 0, "PROBE ONLY");
                throw new ApplicationException( Res.GetString( "Provider_Error"));
            }

            object val = null;

            if( attr == Bitmask2.ProgramId) {
                if( connAttrsFromXmlConfig.pszProgramId != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00000001;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszProgramId);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum10, IfxTraceCatalog.Datatype6, 0, "ProgramId", IfxTraceCatalog.Datatype6, 0, val);
                }
            } if( attr == Bitmask2.ProgramName) {
                if( connAttrsFromXmlConfig.pszProgramName != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00000002;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszProgramName);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum20, IfxTraceCatalog.Datatype6, 0, "ProgramName", IfxTraceCatalog.Datatype6, 0, val);
                }
            } else if( attr == Bitmask2.SessionTimeZone) {
                if( connAttrsFromXmlConfig.pszSessionTimeZone != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00000004;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszSessionTimeZone);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum30, IfxTraceCatalog.Datatype6, 0, "SessionTimeZone", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.FitHighPrecisionType) {
                if( connAttrsFromXmlConfig.pszFitHighPrecisionType != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00000008;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszFitHighPrecisionType);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum40, IfxTraceCatalog.Datatype6, 0, "FitHighPrecisionType", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.TargetPrincipal) {
                if( connAttrsFromXmlConfig.pszTargetPrincipal != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00000010;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszTargetPrincipal);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum50, IfxTraceCatalog.Datatype6, 0, "TargetPrincipal", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.Password) {
                if( connAttrsFromXmlConfig.pszPassword != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00000080;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszPassword);
                    if(bIfxTrace)
                        IfxTrace.PDData1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum60, IfxTraceCatalog.Datatype6, 0, "PROBE ONLY");
                }

            } else if( attr == Bitmask2.SchemaList) {
                if( connAttrsFromXmlConfig.pszSchemaList != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00000020;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszSchemaList);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum70, IfxTraceCatalog.Datatype6, 0, "SchemaList", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.BlockForNRows) {
                if( connAttrsFromXmlConfig.pszBlockForNRows != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00000040;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszBlockForNRows);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum80, IfxTraceCatalog.Datatype6, 0, "BlockForNRows", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.CommitOnEOF) {
                if( connAttrsFromXmlConfig.pszCommitOnEOF != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00000100;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszCommitOnEOF);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum90, IfxTraceCatalog.Datatype6, 0, "CommitOnEOF", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.RetryParameterBindingOnError) {
                if( connAttrsFromXmlConfig.pszRetryParameterBindingOnError != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00000800;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszRetryParameterBindingOnError);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum100, IfxTraceCatalog.Datatype6, 0, "RetryParameterBindingOnError", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.ConnectNodeNumber) {
                if( connAttrsFromXmlConfig.pszConnectNodeNumber != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00000200;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszConnectNodeNumber);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum110, IfxTraceCatalog.Datatype6, 0, "ConnectNodeNumber", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.CurrentPackageSet) {
                if( connAttrsFromXmlConfig.pszCurrentPackageSet != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00000400;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszCurrentPackageSet);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum120, IfxTraceCatalog.Datatype6, 0, "CurrentPackageSet", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.CaptureMode) {
                if( connAttrsFromXmlConfig.pszCaptureMode != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00001000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszCaptureMode);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum130, IfxTraceCatalog.Datatype6, 0, "captureMode", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.ExecutionMode) {
                if( connAttrsFromXmlConfig.pszExecutionMode != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00004000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszExecutionMode);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum140, IfxTraceCatalog.Datatype6, 0, "executionMode", IfxTraceCatalog.Datatype6, 0, val);
                }
            } else if( attr == Bitmask2.PureQueryXml) {
                if( connAttrsFromXmlConfig.pszPureQueryXML != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00008000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszPureQueryXML);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum150, IfxTraceCatalog.Datatype6, 0, "pureQueryXML", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.TraceFile) {
                if( connAttrsFromXmlConfig.pszTraceFile != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00020000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszTraceFile);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum160, IfxTraceCatalog.Datatype6, 0, "traceFile", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.FetchBufferSize) {
                if( connAttrsFromXmlConfig.pszFetchBufferSize != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00080000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszFetchBufferSize);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum170, IfxTraceCatalog.Datatype6, 0, "FetchBufferSize", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.DBName) {
                if( connAttrsFromXmlConfig.pszDBName != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00100000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszDBName);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum180, IfxTraceCatalog.Datatype6, 0, "DBName", IfxTraceCatalog.Datatype6, 0, val);
                }
            } else if( attr == Bitmask2.CurrentSQLID) {
                if( connAttrsFromXmlConfig.pszCurrentSQLID != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00200000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszCurrentSQLID);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum190, IfxTraceCatalog.Datatype6, 0, "CurrentSQLID", IfxTraceCatalog.Datatype6, 0, val);
                }
            }  else if( attr == Bitmask2.SSLClientLabel) {
                if( connAttrsFromXmlConfig.pszSSLClientLabel != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00002000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszSSLClientLabel);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum200, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.SSLClientLabel, IfxTraceCatalog.Datatype6, 0, val);
                }
                
            }  else if( attr == Bitmask2.SSLClientKeystoreDBPassword) {
                if( connAttrsFromXmlConfig.pszSSLClientKeystoreDBPassword != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00010000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszSSLClientKeystoreDBPassword);
                    if(bIfxTrace)
                        IfxTrace.PDData1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum210, IfxTraceCatalog.Datatype6, 0, "PROBE ONLY");
                }
                
            } else if( attr == Bitmask2.AllowDynamicSQL) {
                if( connAttrsFromXmlConfig.pszAllowDynamicSQL != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00400000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszAllowDynamicSQL);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum220, IfxTraceCatalog.Datatype6, 0, "allowDynamicSQL", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.CapturedOnly) {
                if( connAttrsFromXmlConfig.pszCapturedOnly != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x00800000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszCapturedOnly);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum230, IfxTraceCatalog.Datatype6, 0, "capturedOnly", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.EnableDynamicSQLReplacement) {
                if( connAttrsFromXmlConfig.pszEnableDynamicSQLReplacement != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x01000000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszEnableDynamicSQLReplacement);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum240, IfxTraceCatalog.Datatype6, 0, "enableDynamicSQLReplacement", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.MaxNonParmSQL) {
                if( connAttrsFromXmlConfig.pszMaxNonParmSQL != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x02000000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszMaxNonParmSQL);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum250, IfxTraceCatalog.Datatype6, 0, "maxNonParmSQL", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.SqlLiteralSubstitution) {
                if( connAttrsFromXmlConfig.pszSqlLiteralSubstitution != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x04000000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszSqlLiteralSubstitution);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum260, IfxTraceCatalog.Datatype6, 0, "sqlLiteralSubstitution", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.TraceLevel) {
                if( connAttrsFromXmlConfig.pszTraceLevel != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x08000000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszTraceLevel);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum270, IfxTraceCatalog.Datatype6, 0, "traceLevel", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.PropertiesGroupId) {
                if( connAttrsFromXmlConfig.pszPropertiesGroupId != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x10000000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszPropertiesGroupId);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum280, IfxTraceCatalog.Datatype6, 0, "propertiesGroupId", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.PureQueryXmlRepository) {
                if( connAttrsFromXmlConfig.pszPureQueryXmlRepository != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x20000000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszPureQueryXmlRepository);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum290, IfxTraceCatalog.Datatype6, 0, "pureQueryXmlRepository", IfxTraceCatalog.Datatype6, 0, val);
                }

            } else if( attr == Bitmask2.RepositoryRequired) {
                if( connAttrsFromXmlConfig.pszRepositoryRequired != IntPtr.Zero) {
                    xmlConfigBitmask2 |= 0x40000000;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszRepositoryRequired);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, IfxTraceCatalog.Datum300, IfxTraceCatalog.Datatype6, 0, "repositoryRequired", IfxTraceCatalog.Datatype6, 0, val);
                }
            }
            if(bIfxTrace)
                IfxTrace.PDExit(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2, 0, functionHandle);
            return val;
        }

        // Returns the value for a client setting retrieved from the Xml configuration file.
        [ SecuritySafeCritical()]
        internal object GetXmlConfigConnAttrib3( Bitmask3 attr) {
            bool bIfxTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong functionHandle = 0;
            if(bIfxTrace)
	            IfxTrace.PDEntry(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB3);

            if(disposed == true) {
                if(bIfxTrace)
                    IfxTrace.PDData1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB3, 1, IfxTraceCatalog.Datatype6, 0, "PROBE ONLY");
                throw new ApplicationException( Res.GetString( "Provider_Error"));
            }

            object val = null;
            if( attr == Bitmask3.ClientCorrelationToken) {
                if( connAttrsFromXmlConfig.pszClientCorrelationToken != IntPtr.Zero) {
                    xmlConfigBitmask3 |= 0x00000001;
                    val = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszClientCorrelationToken);
                    if(bIfxTrace)
                        IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB3, IfxTraceCatalog.Datum10, IfxTraceCatalog.Datatype6, 0, "ClientCorrelationToken", IfxTraceCatalog.Datatype6, 0, val);
                }
            }
            if(bIfxTrace)
                IfxTrace.PDExit(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB3, 0, functionHandle);
            return val;
        }

        /*
 * This method is called to store the client settings specified as part of the ADO.NET connection object. 
 *      The con str settings mask structs are used to store the ADO.NET connection str bitmask 
 */

        internal void SetConnStrBitmask1( Bitmask1 attrib) {
            bool bIfxTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong functionHandle = 0;
            if(bIfxTrace)
	            IfxTrace.PDEntry(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_SETCONNSTRBITMASK1);

            connStrBitmask1 |= (uint)attrib;
            if(bIfxTrace)
                IfxTrace.PDData1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_SETCONNSTRBITMASK1, IfxTraceCatalog.Datum10, IfxTraceCatalog.Datatype13, 0, (int)attrib);
            if(bIfxTrace)
                IfxTrace.PDExit(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_SETCONNSTRBITMASK1, 0, functionHandle);
        }

        internal void SetConnStrBitmask2( Bitmask2 attrib) {
            connStrBitmask2 |= (uint)attrib;
        }

        internal void SetConnStrBitmask3( Bitmask3 attrib) {
            bool bIfxTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong functionHandle = 0;
            if(bIfxTrace)
	            IfxTrace.PDEntry(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_SETCONNSTRBITMASK3);

            connStrBitmask3 |= (uint)attrib;
            if(bIfxTrace)
                IfxTrace.PDData1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_SETCONNSTRBITMASK3, IfxTraceCatalog.Datum10, IfxTraceCatalog.Datatype13, 0, (int)attrib);
            if(bIfxTrace)
                IfxTrace.PDExit(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_SETCONNSTRBITMASK3, 0, functionHandle);
        }

        /*
 * This method is called to figure out if particular client setting was specified in the ADO.NET connection object.  
 *      A client should call this routine only after the ADO.NET connection settings have been stored using the previous routines. 
 * This routine uses the bitmask in the ADO.NET connection object to check if the requested client setting was specified in the connection object.
 * Return Value : 
 *      true :  a setting corresponding to the parameter requested was specified in the ADO.NET connection string.
 *      false : no setting corresponding to the parameter requested was specified in the ADO.NET connection str.
 */

        internal bool IsConnStrSet( Bitmask1 attrib) {
            bool bIfxTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong functionHandle = 0;
            if(bIfxTrace)
	            IfxTrace.PDEntry(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_ISCONNSTRSET);

            bool ret;
            if( (connStrBitmask1 & (uint)attrib) == 0) {
                ret = false;
            } else {
                ret = true;
            }
            if(bIfxTrace)
                IfxTrace.PDExit1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_ISCONNSTRSET, 0, functionHandle, IfxTraceCatalog.Datatype34, 0, ret);
            return ret;
        }
        
        internal bool IsConnStrSet2( Bitmask2 attrib) {            
            bool ret;
            if( (connStrBitmask2 & (uint)attrib) == 0)
                ret = false;
            else
                ret = true;
            
            return ret;
        }
        
        internal bool IsConnStrSet3( Bitmask3 attrib) {            
            bool ret;
            if( (connStrBitmask3 & (uint)attrib) == 0)
                ret = false;
            else
                ret = true;
            
            return ret;
        }

        /*
 * This method is called to figure out if particular client setting was specified in the db2dsdriver config file.  
 * This routine uses the bitmask of the configuration data object to check
 *      if the requested client setting was specified . 
 *      A client should call this routine only after the db2dsdriver config data has been read using the previous routines. 
 * Return Value : 
 *      true :  a setting corresponding to the parameter requested was specified in the Xml config file. 
 *      false : no setting corresponding to the parameter requested was specified in the Xml config file. 
 */

        internal bool IsDSDriverCfgAttrSet( Bitmask1 attrib) {
            bool bIfxTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong functionHandle = 0;
            if(bIfxTrace)
	            IfxTrace.PDEntry(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_ISDSDRIVERCFGATTRSET);

            bool ret;
            if( (xmlConfigBitmask1 & (uint)attrib) == 0) {
                ret = false;
            } else {
                ret = true;
            }
            if(bIfxTrace)
                IfxTrace.PDExit1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_ISDSDRIVERCFGATTRSET, 0, functionHandle, IfxTraceCatalog.Datatype34, 0, ret);
            return ret;
        }


        internal bool IsDSDriverCfgAttrSet2( Bitmask2 attrib) {            
            bool ret;
            if( (xmlConfigBitmask2 & (uint)attrib) == 0)
                ret = false;
            else
                ret = true;

            return ret;
        }

        [ SecuritySafeCritical()]
        internal void ProcessFromXmlConfig(IfxConnection connection, string dbname, string host, string port, string tmpClientEncAlg,string tmpAuthentication, string prevdb, string prevdb_ori,
            ref IfxConnPool.IfxConnSettings sSettings, ref IfxConnPool.IfxConnSettingsInternal sSettingsInternal, ref StringBuilder modifiedValue)
            {
            object val = null;

            string tvstr = null;
            
            bool bIfxTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong functionHandle = 0;
            
            if(bIfxTrace)
	            IfxTrace.PDEntry(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG);
            
            if(disposed == true) {
                if(bIfxTrace)
                    IfxTrace.PDData1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, IfxTraceCatalog.Datum1, IfxTraceCatalog.Datatype6, 0, "PROBE ONLY");
                throw new ApplicationException( Res.GetString( "Provider_Error"));
            }

            if(IfxConnPool._mInitException != null) {
                if(bIfxTrace)
                    IfxTrace.PDExit(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, 0, functionHandle);
                return;
            }

            Ifx32.RETCODE ret = Ifx32.RETCODE.ERROR;
            try {
                ret = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLGetConnAttribsADONET( IfxConnPool._hEnv, dbname,
                    host, port, ref connAttrsFromXmlConfig);

            } catch (Exception e) {
                if(bIfxTrace)
                    IfxTrace.PDData1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, IfxTraceCatalog.Datum5, IfxTraceCatalog.Datatype6, 0, "PROBE ONLY");
                connection._bError = true;
                // If a ThreadAbortException was thrown, set the _bThreadAborted variable to
                // true so the thread isn't reused.
                if(e is System.Threading.ThreadAbortException) {
                    connection._bThreadAborted = true;
                }
                IfxConnPool.HandleUnknownErrors("SQLGetConnAttribsADONET (Client Info)", e, true);
            }

            switch (ret) {
                case Ifx32.RETCODE.SUCCESS:
                case Ifx32.RETCODE.SUCCESS_WITH_INFO:
                case Ifx32.RETCODE.TOLERATED_ERROR:
                    break;
                default:                      
                    IfxException ex = (IfxException)connection.HandleErrorNoThrow(IfxConnPool._hEnv, Ifx32.SQL_HANDLE.ENV, ret);
                    if((ex == null) || (ex.Errors.Count <= 0)) {
                        if(bIfxTrace)
                            IfxTrace.PDData1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, IfxTraceCatalog.Datum30, IfxTraceCatalog.Datatype6, 0, "PROBE ONLY");
                        InvalidOperationException exp = new InvalidOperationException(Res.GetString("Ifx_ExceptionNoInfoMsg", "SQLGetConnAttribsADONET - db2dsdriver.cfg"));
                        throw exp;
                    } else {
                        if((ex.Errors[0].NativeError == -1531) || (ex.Errors[0].NativeError == -1097)) {
                            if(bIfxTrace)
                                IfxTrace.PDData1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, IfxTraceCatalog.Datum10, IfxTraceCatalog.Datatype6, 0, "PROBE ONLY");
                            // The settings used in the ConnectionString should take precedence. This should 
                            // not be considered an error.
                            if(bIfxTrace)
                                IfxTrace.PDExit(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, 0, functionHandle);
                            return;
                        } else {
                            if(bIfxTrace)
                                IfxTrace.PDData1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, IfxTraceCatalog.Datum20, IfxTraceCatalog.Datatype6, 0, "PROBE ONLY");
                            throw ex;
                        }
                    }                                
            }

            if(ret==Ifx32.RETCODE.SUCCESS_WITH_INFO)
            {
                connection.HandleErrorNoThrow(IfxConnPool._hEnv, Ifx32.SQL_HANDLE.ENV, ret);         
            }
            
            // This means that users are wanting to use use HOST & PORT and not TNSNAMES/DSN
            if (host == null && connAttrsFromXmlConfig.pszHost != IntPtr.Zero )
            {
                    string oldDbEntry;
                    string newDbEntry;                
                   
                    // extract the database name from the connection string
                    oldDbEntry=null;                                        
                    string dbNameCS = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszDbName).ToUpper(IfxConnectionString.LowerCaseKEYWORDS.Culture_enUS);

                    // get Host & Port
                    host =Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszHost);                   
                    port = Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszPort);
                
                    // If the runtime type is IDS then we rebuild this:  dsn=SAMPLE; database=sample; hostname=myhost; port=12345; protocol=tcpip;
                    // If the runtime type is Classic then we rebuild this:  database=sample; Alias=myAlias;"

                    if(IfxConnPool.Ifx_DRIVER_TYPE.SQL_CLI_DRIVER_RUNTIME_CLIENT == IfxConnPool._eProviderType)
                    {
                        oldDbEntry = "dsn=" + dbname;
                    } else {
                        oldDbEntry = "database=" + dbname;
                    }
                    
                    newDbEntry = "database=" + dbNameCS;
                    modifiedValue.Replace(oldDbEntry, newDbEntry);
             
                    // appending dsn for better error information 
                    modifiedValue.Append ( ";dsn=" + dbname);
     
                    if (host.Equals("LOCALHOST",   StringComparison.CurrentCultureIgnoreCase) 
                        &&  port.Equals("0")) {
                  
                        modifiedValue.Append ( ";protocol=ipc");
                        modifiedValue.Append ( ";instance=" + Marshal.PtrToStringAnsi( connAttrsFromXmlConfig.pszIPCInstance) + ";");
                
                    } else {
                        modifiedValue.Append ( ";hostname=" + host);
                        modifiedValue.Append ( ";port=" + port);
                        modifiedValue.Append ( ";protocol=tcpip;");
                    }
                }

        



            if( !IsConnStrSet( Bitmask1.Authentication)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.Authentication);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.Authentication)!=0 ) {
                    if(null == tmpClientEncAlg) {
                        modifiedValue.Append(IfxConnectionString.LowerCaseKEYWORDS.Authentication + "=" + val + ";");
                        tmpAuthentication = val.ToString();
                    } else {
                        if((tmpClientEncAlg.ToUpper().Equals("AES")) && !(val.ToString().ToUpper().Equals("SERVER_ENCRYPT"))) {
                            if(bIfxTrace)
                                IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, IfxTraceCatalog.Datum1, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.Authentication, IfxTraceCatalog.Datatype6, 0, (string)val);
                            if(bIfxTrace)
                                IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, IfxTraceCatalog.Datum2, IfxTraceCatalog.Datatype6, 0, "ClientEncAlg", IfxTraceCatalog.Datatype6, 0, tmpClientEncAlg);
                            throw ADP.InvalidConnectionOption("Authentication");
                        }
                    }
                }
            }

            if( !IsConnStrSet( Bitmask1.ConnLifetime)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.ConnLifetime);

                if( ( xmlConfigBitmask1 & (uint) Bitmask1.ConnLifetime)!=0) {
                    if((int)val < 0) {
                        if((int)val == -1)
                            sSettingsInternal._iLifetime = -2;
                        else
                            throw ODC.InvalidArgument();
                    }
                        
                    else
                        sSettingsInternal._iLifetime = (int)val;
                }
            }

            if( !IsConnStrSet( Bitmask1.Timeout)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.Timeout);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.Timeout)!=0) {
                    modifiedValue.Append ("ConnectTimeout=" + (double)val + ";");
                    sSettings._iConnectionTimeout = Convert.ToInt32((double)val);
                }
            }

            if( !IsConnStrSet( Bitmask1.CurrentSchema)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.CurrentSchema);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.CurrentSchema)!=0) {
                    modifiedValue.Append (IfxConnectionString.LowerCaseKEYWORDS.CurrentSchema + "=" + (string)val + ";");
                    sSettings._szCurrentSchema = (string)val;
                }
            }

            if( !IsConnStrSet( Bitmask1.Enlist)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.Enlist);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.Enlist)!=0) {
                    if ("false" == (string)val || "no" == (string)val) {
                        sSettingsInternal._bSkipEnlist = true;
                    }
                }
            }

            if( !IsConnStrSet( Bitmask1.Pooling)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.Pooling);
                
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.Pooling)!=0) {
                    string tval = ((string)val).ToLower();
                    if( "false" == tval || "no" == tval) {
                        sSettingsInternal._iPooling = 0;
                    } else {
                        sSettingsInternal._iPooling = 1;
                    }

                    if(!IfxConnPool._bPoolingMax) {
                        modifiedValue.Append("POOLING=" + val + ";");
                    }
                }
            }

            if( !IsConnStrSet( Bitmask1.ConnReset)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.ConnReset);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.ConnReset) != 0) {
                    string tval = ((string)val).ToLower();
                    if( "true" == tval || "yes" == tval) {
                        sSettingsInternal._bReset = true;
                    }
                }
            }

            if( !IsConnStrSet( Bitmask1.PersistSecurityInfo)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.PersistSecurityInfo);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.PersistSecurityInfo) != 0) {
                    string tval=((string)val).ToLower();
                    if("true" == tval || "yes" == tval) {
                        sSettings._bPersist = true;
                    }
                }
            }

            if( !IsConnStrSet( Bitmask1.Interrupt)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.Interrupt);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.Interrupt)!=0) {
                    modifiedValue.Append(IfxConnectionString.LowerCaseKEYWORDS.Interrupt +  "=" + (string)val + ";");
                }
            }


            if( !IsConnStrSet( Bitmask1.IsolationLevel)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.IsolationLevel);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.IsolationLevel)!=0) {               
                    string tval=((string)val).ToLower();

                    switch(tval)
                    {
                        case "readuncommitted":
                        case "1":
                            sSettingsInternal._iIsoLevel = IsolationLevel.ReadUncommitted;
                            break;
                        case "readcommitted":
                        case "2":
                            sSettingsInternal._iIsoLevel = IsolationLevel.ReadCommitted;
                            break;
                        case "repeatableread":
                        case "4":
                            sSettingsInternal._iIsoLevel = IsolationLevel.RepeatableRead;
                            break;
                        case "serializable":
                        case "8":
                            sSettingsInternal._iIsoLevel = IsolationLevel.Serializable;
                            break;
                        case "nocommit":
                        case "32":
                            sSettingsInternal._iIsoLevel = IsolationLevel.Chaos;
                            break;
                        case "transaction":
                            if(bIfxTrace)
                                IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, IfxTraceCatalog.Datum72, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.IsolationLevel, IfxTraceCatalog.Datatype6, 0, "transaction");
                            sSettingsInternal._bIsoLevelFromTransaction = true;
                            break;
                        default:
                            if(bIfxTrace)
                                IfxTrace.PDData2(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, IfxTraceCatalog.Datum71, IfxTraceCatalog.Datatype6, 0, IfxConnectionString.LowerCaseKEYWORDS.IsolationLevel, IfxTraceCatalog.Datatype6, 0, (string)val);
                            throw ODC.InvalidArgument();
                    }
                }
            }

            if( !IsConnStrSet( Bitmask1.MaxPoolSize)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.MaxPoolSize);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.MaxPoolSize)!=0) {
                    if(!IfxConnPool._bPoolingMax) {
                        modifiedValue.Append(IfxConnectionString.LowerCaseKEYWORDS.MaxPoolSize + "=" + ((int)val).ToString() + ";");
                    }
                    sSettingsInternal._iMaxPoolSize = (int)val;
                }
            }

            if( !IsConnStrSet( Bitmask1.MinPoolSize)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.MinPoolSize);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.MinPoolSize)!=0) {
                    if(!IfxConnPool._bPoolingMax) {
                        modifiedValue.Append(IfxConnectionString.LowerCaseKEYWORDS.MinPoolSize + "=" + ((int)val).ToString() + ";");
                    }
                    sSettingsInternal._iMinPoolSize = (int)val;
                }
            }

            if( !IsConnStrSet( Bitmask1.Security)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.Security);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.Security)!=0) {
                    modifiedValue.Append(IfxConnectionString.LowerCaseKEYWORDS.Security + "=" + (string)val + ";");
                }
            }

            if( !IsConnStrSet( Bitmask1.ServerType)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.ServerType);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.ServerType)!=0) {
                    modifiedValue.Append (  "servertype=" + (string)val + ";");
                    sSettings.servertype = (string)val ;

                    string item  =  "dsn=" + prevdb;
                    string item2  =  "dsn=" + prevdb_ori;

                    modifiedValue.Replace(item, item2);

                    item  =  "database=" + prevdb;
                    item2  =  "database=" + prevdb_ori;

                    modifiedValue.Replace(item, item2);

                }
            }

            if( !IsConnStrSet( Bitmask1.TrustedContextSystemPassword)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.TrustedContextSystemPassword);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.TrustedContextSystemPassword)!=0) {
                    sSettings._bTrusted = true;
                    sSettings._szTrustedPwd = appendQuoteCharacters ( (string)val );
                }
            }

            if( !IsConnStrSet( Bitmask1.TrustedContextSystemUserID)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.TrustedContextSystemUserID);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.TrustedContextSystemUserID)!=0) {
                    sSettings._bTrusted = true;
                    sSettings._szTrustedUid = (string)val;
                }
            }

            if( !IsConnStrSet( Bitmask1.UID)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.UID);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.UID)!=0) {
                    if( null == sSettings.userid) {
                        sSettings._bconStrHasUID = true;
                        sSettings.userid = (string)val;
                    }
                }
            }

            if( !IsConnStrSet( Bitmask1.ConcurrentAccessResolution)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.ConcurrentAccessResolution);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.ConcurrentAccessResolution)!=0) {
                    val = IfxConnPool.TrimQuotes((string)val);
                    string tval=((string)val).ToLower();
                    string kw_CONCURRENTACCESSRESOLUTION = IfxConnectionString.LowerCaseKEYWORDS.ConcurrentAccessResolution;

                    if("currentlycommitted" == tval) {
                        modifiedValue.Append(kw_CONCURRENTACCESSRESOLUTION + "= 1; ");
                    } else if ("waitforoutcome" == tval) {
                        modifiedValue.Append(kw_CONCURRENTACCESSRESOLUTION + "= 2; ");
                    } else if ("skiplockeddata" == tval) {
                        modifiedValue.Append(kw_CONCURRENTACCESSRESOLUTION + "= 3; ");
                    } else {
                        if(bIfxTrace)
                            IfxTrace.PDData1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, IfxTraceCatalog.Datum73, IfxTraceCatalog.Datatype6, 0, "PROBE ONLY");
                        throw ODC.InvalidArgument();
                    }

                }
            }

            if( !IsConnStrSet( Bitmask1.SSLClientKeystoredb)){
                val = GetXmlConfigConnAttrib1( Bitmask1.SSLClientKeystoredb);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.SSLClientKeystoredb)!=0) {
                    modifiedValue.Append ("SSL_Client_KeystoreDB="+ val +";");
                }
            }

            if( !IsConnStrSet( Bitmask1.SSLClientKeystash)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.SSLClientKeystash);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.SSLClientKeystash)!=0) {
                    modifiedValue.Append ("SSL_Client_Keystash="+ val +";");
                }
            }
          
            if( !IsConnStrSet( Bitmask1.StatementConcentrator)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.StatementConcentrator);
                
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.StatementConcentrator)!=0) {
                    string tval = IfxConnPool.TrimQuotes(((string)val).ToLower());
                    if( "literals" != tval && "off" != tval){
                        throw ODC.InvalidArgument();
                    }
                    sSettingsInternal._szStatementConcentrator = tval;
                }
            }

            if( !IsConnStrSet( Bitmask1.DisableCursorHold)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.DisableCursorHold);
                
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.DisableCursorHold)!=0) {
                    string tval = IfxConnPool.TrimQuotes(((string)val).ToLower());
                    if( "false" == tval || "no" == tval ||  "0" == tval) {
                        sSettingsInternal._bDisableCursorHold= false;
                    } else if ("true" == tval || "yes" == tval || "1" == tval) {
                        sSettingsInternal._bDisableCursorHold = true;        
                    } else {
                        throw ODC.InvalidArgument();
                    }
                }
            }


            if( !IsConnStrSet( Bitmask1.RetrieveXmlInBinaryFormat)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.RetrieveXmlInBinaryFormat);
                
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.RetrieveXmlInBinaryFormat)!=0) {
                    string tval = IfxConnPool.TrimQuotes(((string)val).ToLower());
                    if( "false" == tval || "no" == tval) {
                        sSettings._bRetrieveXmlInBinaryFormat = false;
                    } else if( "true" == tval || "yes" == tval) {
                        sSettings._bRetrieveXmlInBinaryFormat = true;
                    } else {
                        throw ODC.InvalidArgument();
                    }
                }
            }

            if( !IsConnStrSet( Bitmask1.SkipSynonymProcessing)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.SkipSynonymProcessing);
                
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.SkipSynonymProcessing)!=0) {
                    string tval =  IfxConnPool.TrimQuotes(((string)val).ToLower());
                    if( "false" == tval || "no" == tval ||  "0" == tval) {
                        sSettings._bSkipSynonymProcessing = false;
                    } else if ( "true" == tval || "yes" == tval || "1" == tval) {
                        sSettings._bSkipSynonymProcessing = true;        
                    } else {
                        throw ODC.InvalidArgument();
                    }
                }
            }

            if( !IsConnStrSet( Bitmask1.QueryTimeout)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.QueryTimeout);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.QueryTimeout)!=0) {
                  sSettings._iQueryTimeout = (int)val;
                }
            }

            if( !IsConnStrSet( Bitmask1.DB2Explain)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.DB2Explain);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.DB2Explain)!=0) {
                    string tval = IfxConnPool.TrimQuotes(((string)val).ToLower());
                    if( "off" == tval) {
                        sSettings._kwDB2Explain = (int) IfxConnection.DB2Explain_IMPLEMENTATION.OFF_VALUE;
                    } else if ("snapshot" == tval) {
                        sSettings._kwDB2Explain = (int) IfxConnection.DB2Explain_IMPLEMENTATION.SNAPSHOT_VALUE;
                    } else if ("table" == tval) {
                        sSettings._kwDB2Explain = (int) IfxConnection.DB2Explain_IMPLEMENTATION.TABLE_VALUE; 
                    } else if ("snapshotandtable" == tval) {
                        sSettings._kwDB2Explain = (int) IfxConnection.DB2Explain_IMPLEMENTATION.SNAPSHOTANDTABLE_VALUE;
                    } else {
                        throw ODC.InvalidArgument();
                    }            
                }
            }


            if( !IsConnStrSet( Bitmask1.ClientAccountingString)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.ClientAccountingString);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.ClientAccountingString)!=0) {           
                    connection.InternalClientAccountingInformation = (string)val;
                }
            }          

            if( !IsConnStrSet( Bitmask1.ClientApplicationName)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.ClientApplicationName);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.ClientApplicationName)!=0) {           
                    connection.InternalClientApplicationInformation = (string)val;
                }
            }
            
            if( !IsConnStrSet( Bitmask1.ClientUserID)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.ClientUserID);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.ClientUserID)!=0) {           
                    // no need to check if UID keyword has been set 
                    connection.InternalClientUser = (string)val;
                }
            }
            
            if( !IsConnStrSet( Bitmask1.ClientWorkstationName)) {
                val = GetXmlConfigConnAttrib1( Bitmask1.ClientWorkstationName);
                if( ( xmlConfigBitmask1 & (uint) Bitmask1.ClientWorkstationName)!=0) {           
                    connection.InternalClientWorkStation = (string)val;
                }
            }

            if( !IsConnStrSet2( Bitmask2.ProgramId)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.ProgramId);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.ProgramId)!=0) {
                    connection.InternalClientProgramID = (string)val;
                }
            }
            
            if( !IsConnStrSet2( Bitmask2.ProgramName)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.ProgramName);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.ProgramName)!=0) {
                    connection.InternalClientProgramName = (string)val;
                }
            }

            if( !IsConnStrSet2( Bitmask2.SessionTimeZone)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.SessionTimeZone);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.SessionTimeZone)!=0) {
                    string tval = IfxConnPool.TrimQuotes(((string)val).ToLower());
                    if( IfxDateTimeOffset.IsValidOffset((string)val) == true)
                        sSettings._kwSessionTimeZone = (string)val;
                    else
                        throw ODC.InvalidArgument();
                }
            }


            if( !IsConnStrSet2( Bitmask2.InternalProperty9)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.InternalProperty9);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.InternalProperty9)!=0) {
                    sSettings._szInternalProperty9 = (string)val;
                }
            }

            if( !IsConnStrSet2( Bitmask2.CurrentSQLID)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.CurrentSQLID);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.CurrentSQLID)!=0) {
                    sSettings._kwCurrentSQLID = (string)val;
                    modifiedValue.Append("CurrentSQLID=" + val + ";");
                }
            }

            if( !IsConnStrSet2( Bitmask2.FitHighPrecisionType)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.FitHighPrecisionType);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.FitHighPrecisionType)!=0) {
                    string tval = IfxConnPool.TrimQuotes(((string)val).ToLower());
                    sSettings._kwFitHighPrecisionType = nmpUtils.FitHighPrecisionType_SetStringKeyValue(tval);
                }
            }

            if( !IsConnStrSet2( Bitmask2.TargetPrincipal)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.TargetPrincipal);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.TargetPrincipal)!=0) {
                    sSettings._szTargetPrincipal = (string)val;
                    modifiedValue.Append("TargetPrincipal=" + val + ";");
                }
            }

            if( !IsConnStrSet2( Bitmask2.BlockForNRows)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.BlockForNRows);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.BlockForNRows)!=0) {
                    sSettingsInternal._iBlockForNRows = Int32.Parse(val.ToString());
                    modifiedValue.Append("BlockForNRows=" + val + ";");
                }
            }

            if( !IsConnStrSet2( Bitmask2.SchemaList)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.SchemaList);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.SchemaList)!=0) {
                    tvstr = ((string)val).Trim();
                    if (!tvstr.StartsWith("\""))
                    {
                      tvstr = "\"" + tvstr + "\"";
                    }
                    sSettings._kwSchemaList = tvstr;
                    modifiedValue.Append("SchemaList=" + tvstr + ";");
                }
            }

            if( !IsConnStrSet2( Bitmask2.Password)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.Password);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.Password)!=0) {
                    sSettings._szPwd = appendQuoteCharacters ( (string)val );
                }
            }
                 

            if( !IsConnStrSet2( Bitmask2.CommitOnEOF)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.CommitOnEOF);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.CommitOnEOF)!=0) {
                    string tval = IfxConnPool.TrimQuotes(((string)val).ToLower());
                    sSettingsInternal._bCommtOnEOFSet = true;
                    switch(tval)
                    {
                        case "true": case "on": case "yes": case "1":
                            sSettingsInternal._bCommitOnEOF = true;
                            break;
                        case "false": case "off": case "no": case "0":
                            sSettingsInternal._bCommitOnEOF = false;
                            break;
                        default:
                            if(bIfxTrace)
                                IfxTrace.PDData1(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, IfxTraceCatalog.Datum123, IfxTraceCatalog.Datatype6, 0, "PROBE ONLY");
                            throw ODC.InvalidArgument();
                    }
                    modifiedValue.Append("CommitOnEOF=" + sSettingsInternal._bCommitOnEOF + ";");
                }
            
            }
            
            if( !IsConnStrSet2( Bitmask2.ConnectNodeNumber)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.ConnectNodeNumber);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.ConnectNodeNumber)!=0) {
                    sSettings._iConnectNodeNumber = Int32.Parse(val.ToString());
                    modifiedValue.Append("ConnectNode=" + val + ";");
                }
            }

            
            if( !IsConnStrSet2( Bitmask2.CurrentPackageSet)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.CurrentPackageSet);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.CurrentPackageSet)!=0) {
                    sSettings._szCurrentPackageSet = (string)val;
                    modifiedValue.Append("CurrentPackageSet=" + (string)val + ";");
                }
            }

            
            if( !IsConnStrSet2( Bitmask2.RetryParameterBindingOnError)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.RetryParameterBindingOnError);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.RetryParameterBindingOnError)!=0) {
                    string tval = IfxConnPool.TrimQuotes(((string)val).ToLower());
                    if( "false" == tval || "off" == tval || "0" == tval || "no" == tval) {
                        connection._bRetryParameterBindingOnError = false;
                    } else if("true" == tval || "on" == tval || "1" == tval || "yes" == tval) {
                        connection._bRetryParameterBindingOnError = true;
                    } else {
                        throw ODC.InvalidArgument();
                    }
                }
            }

            if( !IsConnStrSet2( Bitmask2.CaptureMode)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.CaptureMode);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.CaptureMode)!=0) {
                    modifiedValue.Append("captureMode=" + val + ";");
                    if(val.ToString().ToUpper() == "ON") {
                        sSettingsInternal._bpqCaptureOn = true;
                    }
                }
            }

            
            if( !IsConnStrSet2( Bitmask2.ExecutionMode)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.ExecutionMode);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.ExecutionMode)!=0) {
                    modifiedValue.Append("executionMode=" + val.ToString().ToUpper() + ";");
                }
            }


            if( !IsConnStrSet2( Bitmask2.PureQueryXml)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.PureQueryXml);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.PureQueryXml)!=0) {
                    modifiedValue.Append("pureQueryXml=" + val + ";");
                }
            }

            if( !IsConnStrSet2( Bitmask2.TraceFile)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.TraceFile);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.TraceFile)!=0) {
                    modifiedValue.Append("traceFile=" + val + ";");
                }
            }

            if( !IsConnStrSet2( Bitmask2.FetchBufferSize)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.FetchBufferSize);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.FetchBufferSize)!=0) {
                    sSettings._szFetchBufferSize = (string)val;
                    modifiedValue.Append("Fet_Buf_Size=" + (string)val + ";");
                }
            }

            
            if( !IsConnStrSet2( Bitmask2.DBName)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.DBName);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.DBName)!=0) {
                    sSettings._kwDBName = val.ToString();
                    modifiedValue.Append("DBName=" + val.ToString() + ";");
                                   
                }
            }

            if( !IsConnStrSet2( Bitmask2.AllowDynamicSQL)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.AllowDynamicSQL);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.AllowDynamicSQL)!=0) {
                    modifiedValue.Append("allowDynamicSQL=" + val.ToString() + ";");
                }
            }

            if( !IsConnStrSet2( Bitmask2.CapturedOnly)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.CapturedOnly);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.CapturedOnly)!=0) {
                    modifiedValue.Append("capturedOnly=" + val.ToString() + ";");
                }
            }

            if( !IsConnStrSet2( Bitmask2.EnableDynamicSQLReplacement)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.EnableDynamicSQLReplacement);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.EnableDynamicSQLReplacement)!=0) {
                    modifiedValue.Append("enableDynamicSQLReplacement=" + val.ToString() + ";");
                }
            }

            if( !IsConnStrSet2( Bitmask2.MaxNonParmSQL)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.MaxNonParmSQL);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.MaxNonParmSQL)!=0) {
                    modifiedValue.Append("maxNonParmSQL=" + val.ToString() + ";");
                }
            }

            if( !IsConnStrSet2( Bitmask2.SqlLiteralSubstitution)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.SqlLiteralSubstitution);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.SqlLiteralSubstitution)!=0) {
                    modifiedValue.Append("sqlLiteralSubstitution=" + val.ToString() + ";");
                }
            }
            
            if( !IsConnStrSet2( Bitmask2.TraceLevel)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.TraceLevel);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.TraceLevel)!=0) {
                    modifiedValue.Append("traceLevel=" + val.ToString() + ";");
                }
            }

            if( !IsConnStrSet2( Bitmask2.PropertiesGroupId)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.PropertiesGroupId);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.PropertiesGroupId)!=0) {
                    modifiedValue.Append("propertiesGroupId=" + val.ToString() + ";");
                }
            }

            if( !IsConnStrSet2( Bitmask2.PureQueryXmlRepository)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.PureQueryXmlRepository);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.PureQueryXmlRepository)!=0) {
                    modifiedValue.Append("pureQueryXmlRepository=" + val.ToString() + ";");
                }
            }

            if( !IsConnStrSet2( Bitmask2.RepositoryRequired)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.RepositoryRequired);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.RepositoryRequired)!=0) {
                    modifiedValue.Append("repositoryRequired=" + val.ToString() + ";");
                }
            }

            
            if( !IsConnStrSet2( Bitmask2.SSLClientLabel)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.SSLClientLabel);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.SSLClientLabel)!=0) {
                    modifiedValue.Append("SSLClientLabel=" + val.ToString() + ";");
                }
            }
            
            if( !IsConnStrSet2( Bitmask2.SSLClientKeystoreDBPassword)) {
                val = GetXmlConfigConnAttrib2( Bitmask2.SSLClientKeystoreDBPassword);
                if( ( xmlConfigBitmask2 & (uint) Bitmask2.SSLClientKeystoreDBPassword)!=0) {
                    modifiedValue.Append("SSLClientKeystoreDBPassword=" + val.ToString() + ";");
                }
            }

            if( !IsConnStrSet3( Bitmask3.ClientCorrelationToken)) {
                val = GetXmlConfigConnAttrib3( Bitmask3.ClientCorrelationToken);
                if( ( xmlConfigBitmask3 & (uint) Bitmask3.ClientCorrelationToken)!=0) {
                    connection.InternalClientCorrelationToken = (string)val;
                }
            }

            if(bIfxTrace)
                IfxTrace.PDExit(IfxTraceEventId.CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG, 0, functionHandle);
        }

        internal static string appendQuoteCharacters( string keyvalue) {
            //concerned that legacy db2 apps are relying on double quote char to exist...
            if ((keyvalue.StartsWith("\"") & keyvalue.EndsWith("\"")) |
                (keyvalue.StartsWith("'") & keyvalue.EndsWith("'"))) {
                keyvalue = "'" + keyvalue + "'";
            }
            return keyvalue;
        }
    }
}
