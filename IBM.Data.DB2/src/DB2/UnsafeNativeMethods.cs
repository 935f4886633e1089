namespace IBM.Data.DB2 {
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;
    using Microsoft.Win32.SafeHandles;
    using System.Reflection;
    using System.IO;
    using SYS = System;

    [ System.Security.SuppressUnmanagedCodeSecurityAttribute() ]
    [ System.Security.SecurityCritical() ]
    internal sealed class UnsafeNativeMethods {
        public UnsafeNativeMethods () {}

        /// <summary>
        /// Init must run once before any DB232, DB2Sys or DB2Locale call. It loads db2app64.dll and
        /// sets the static mode fields that those classes read.
        /// </summary>
        internal sealed class DB2Interop {
            private const UInt32 LOAD_WITH_ALTERED_SEARCH_PATH = 0x00000008;
            [DllImport("kernel32.dll", EntryPoint = "LoadLibraryEx")]
            private static extern IntPtr LoadLibraryEx(  String lpFileName, IntPtr hFile, UInt32 dwFlags );

            /// <summary>
            /// bDB2ctc is true when the network-only client is in use, whether it was forced or
            /// reported by the driver. DB2Sys and DB2Locale dispatch on it.
            /// </summary>
            internal static bool bDB2ctc = false;
            internal static int iDriverType = 0;
            internal static String szLoadedDB2Path = null;
            internal static String szLoadedDB2APP = null;

            internal static void Init() {
                String szDB2Path               = null;
                IBM.Data.DB2.DB232.RETCODE retcode = IBM.Data.DB2.DB232.RETCODE.SUCCESS;
                short      pcbInfoValue    = 0;
                GCHandle   pinDriverType   = new GCHandle();
                const UInt32 enterTraceId  = 446825625;

                // The trace state is read once and skipped during shutdown, so every trace call in
                // this method uses the same decision.
                bool db2TraceIsEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();

                if (db2TraceIsEnabled)
                {
                    DB2Trace.PDEntry(enterTraceId);
                }

                // The flag is reset at the start, so a repeated Init decides the mode again
                // instead of keeping an earlier result.
                bDB2ctc = false;
                Assembly assembly = Assembly.GetExecutingAssembly();
                String szCodebase = (DB2ConnPool._szCodebase == null) ?
                                    assembly.CodeBase :
                                    DB2ConnPool._szCodebase;
                if (db2TraceIsEnabled)
                {
                    DB2Trace.PDData1(enterTraceId, 10, 6, 0, szCodebase);
                }
                // An assembly outside the GAC, or an explicit codebase from DB2ConnPool, locates
                // the driver relative to its own path. A GAC install has no usable path, so it
                // falls back to the registry.
                if ((!assembly.GlobalAssemblyCache) || (DB2ConnPool._szCodebase != null)) {
                    // CodeBase is a file URI, and LocalPath turns it into a path with the system's
                    // separators, which the "\bin\" search below uses.
                    szCodebase = (new Uri(szCodebase)).LocalPath;
                    if (db2TraceIsEnabled)
                    {
                        DB2Trace.PDData1(enterTraceId, 40, 6, 0, szCodebase);
                    }
                    szDB2Path = szCodebase;
                    // Paths of 12 characters or fewer are rejected before the "\bin\" search.
                    if (szDB2Path.Length <= 12) {
                        throw ADP.InitializationFailed(DB2MessageId.ERROR_APPPATH_SHORT_LENGTH, szDB2Path, "");
                    }
                    // The driver root is everything before the first "\bin\" in the assembly's
                    // local path, compared without regard to case. For example,
                    // C:\drv\bin\netf\x.dll gives C:\drv.
                    szDB2Path = szDB2Path.Substring(0, szDB2Path.IndexOf(Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar, StringComparison.InvariantCultureIgnoreCase));
                } else {
                    const String IBM_DB2_INSTALLEDCOPIES_REGISTRY_PATH = "SOFTWARE\\IBM\\DB2\\InstalledCopies";
                    String instance = "10.5.1.DEF.4";
                    if (db2TraceIsEnabled)
                    {
                        DB2Trace.PDData1(enterTraceId, 19, 6, 0, instance);
                    }
                    String szInstancePath = DB2Resource.GetRegistryValue(IBM_DB2_INSTALLEDCOPIES_REGISTRY_PATH, instance);
                    // bForceInitFailed makes this branch throw even when the registry value
                    // exists.
                    if ((szInstancePath == null) || (szInstancePath.Length <= 0) || (DB2ConnPool.bForceInitFailed)) {
                        throw ADP.InitializationFailed(DB2MessageId.ERROR_INSTALLED_COPY_NOT_FOUND, instance, IBM_DB2_INSTALLEDCOPIES_REGISTRY_PATH);
                    }
                    if (db2TraceIsEnabled)
                    {
                        DB2Trace.PDData1(enterTraceId, 20, 6, 0, szInstancePath);
                    }
                    // The value found under the instance name is the name of a subkey, and the
                    // install path is read from that subkey.
                    String szRegKeyPath = IBM_DB2_INSTALLEDCOPIES_REGISTRY_PATH + "\\" + szInstancePath;
                    szDB2Path = DB2Resource.GetRegistryValue(szRegKeyPath, "DB2 Path Name");
                    if (db2TraceIsEnabled)
                    {
                        DB2Trace.PDData1(enterTraceId, 30, 6, 0, szDB2Path);
                    }
                    // Only a null value is rejected here. An empty path goes on and fails later
                    // when the library file is not found.
                    if (szDB2Path == null) {
                        if (db2TraceIsEnabled)
                        {
                            DB2Trace.PDExit1(enterTraceId, 31, (UInt64)0, 6, 0, szRegKeyPath);
                        }
                        throw ADP.InitializationFailed(DB2MessageId.ERROR_REGISTRY_VALUE_NOT_FOUND, szRegKeyPath, "DB2 Path Name");
                    }
                }
                // Forcing the network-only client sets bDB2ctc early and moves the root into a
                // "clidriver" subfolder. The driver-type check below then requires the loaded
                // library to confirm that mode, or it throws.
                if (DB2ConnPool._bForceCTC) {
                    szDB2Path = szDB2Path + "\\" + "clidriver";
                    bDB2ctc = true;
                }
                // szLoadedDB2Path keeps the root before "\bin" is added, so it records the install
                // folder and not the library folder.
                szLoadedDB2Path = szDB2Path;
                // The separator is added only when it is missing, so the path never contains a
                // doubled backslash. For example, both C:\drv and C:\drv\ become C:\drv\bin.
                if (!szDB2Path.EndsWith("\\")) {
                    szDB2Path = szDB2Path + "\\";
                }
                szDB2Path = szDB2Path + "bin";
                const String DB2_DLL     = "\\db2app64.dll";
                String       szDB2dllpath = szDB2Path + DB2_DLL;
                if (db2TraceIsEnabled)
                {
                    DB2Trace.PDData1(enterTraceId, 50, 6, 0, szDB2dllpath);
                }
                // The file is checked before loading so that a missing library gives its own
                // error, separate from a load failure.
                if (!File.Exists(szDB2dllpath)) {
                    throw ADP.InitializationFailed(DB2MessageId.ERROR_ADONET_NET_DRIVER_NOT_FOUND, szDB2dllpath, "");
                }
                IntPtr hInst = IntPtr.Zero;
                // LOAD_WITH_ALTERED_SEARCH_PATH makes Windows resolve the library's own
                // dependencies from its folder. Because the module is already in the process under
                // its file name, later DllImport calls naming db2app64.dll bind to this copy.
                hInst = LoadLibraryEx(szDB2dllpath, IntPtr.Zero, LOAD_WITH_ALTERED_SEARCH_PATH);
                if (hInst == IntPtr.Zero) {
                    throw ADP.InitializationFailed(DB2MessageId.ERROR_CANT_LOAD_ADONET_DRIVER, szDB2dllpath, "");
                }
                // This pinned handle must be freed on every path, including the throws below. The
                // finally block does that.
                pinDriverType = GCHandle.Alloc(iDriverType, GCHandleType.Pinned);
                try {
                    // This is the first call into the loaded library, and it runs with no
                    // connection handle. It must come after LoadLibraryEx, or the DllImport would
                    // search for db2app64.dll on its own.
                    retcode = (IBM.Data.DB2.DB232.RETCODE)DB232.SQLGetInfo(IntPtr.Zero, 2567,
                                                              ref iDriverType, 4,
                                                              out pcbInfoValue);
                    if (db2TraceIsEnabled)
                    {
                        DB2Trace.PDData1(enterTraceId, 56, 13, 0, (Object)retcode);
                    }
                    if (retcode != IBM.Data.DB2.DB232.RETCODE.SUCCESS) {
                        throw ADP.InitializationFailed(DB2MessageId.ERROR_CANT_READ_ADONET_DRIVER_TYPE, szDB2dllpath, ((object)retcode).ToString());
                    }
                    // The driver type is read as a 4-byte int, so any other reported length is
                    // treated as a mismatch and Init fails. A length of 2 or 8 is rejected the
                    // same way.
                    if (pcbInfoValue != 4) {
                        throw ADP.InitializationFailed(DB2MessageId.ERROR_READ_ADONET_DRIVER_TYPE_MISMATCH, szDB2dllpath, pcbInfoValue.ToString());
                    }
                    if (db2TraceIsEnabled)
                    {
                        DB2Trace.PDData1(enterTraceId, 61, 13, 0, (Object)iDriverType);
                    }
                    // A driver type of 2 sets bDB2ctc. Every other value keeps the mode chosen
                    // earlier, but only if that mode was not forced.
                    if (iDriverType == 2) {
                        bDB2ctc = true;
                    }
                    else
                    {
                        // A forced network-only client that reports a different driver type is a
                        // contradiction, so Init stops instead of running in the wrong mode.
                        if (bDB2ctc)
                        {
                            throw ADP.InitializationFailed(DB2MessageId.ERROR_CTC_DETECTED_BUT_APP_LOADED, szDB2dllpath, "");
                        }
                    }
                } finally {
                    pinDriverType.Free();
                }

                // The default installed copy is looked up and passed to the driver only when the
                // full client is in use. The network-only client skips this step.
                if (!bDB2ctc) {
                    const String IBM_DB2_INSTALLEDCOPIES_REGISTRY_PATH = "SOFTWARE\\IBM\\DB2\\InstalledCopies";
                    if (db2TraceIsEnabled)
                    {
                        DB2Trace.PDData1(enterTraceId, 97, 6, 0, IBM_DB2_INSTALLEDCOPIES_REGISTRY_PATH);
                    }
                    // The empty value name reads the key's default value. When it is missing or
                    // empty, nothing is passed and Init still succeeds.
                    String defRegKey = DB2Resource.GetRegistryValue(IBM_DB2_INSTALLEDCOPIES_REGISTRY_PATH, "");
                    if ((defRegKey != null) && (defRegKey.Length > 0)) {
                        if (db2TraceIsEnabled)
                        {
                            DB2Trace.PDData1(enterTraceId, 98, 6, 0, defRegKey);
                        }
                        // The return code is traced but not checked, so a failure here does not
                        // stop initialization.
                        Int32 retCode = DB232.nmpCurrentInstall(defRegKey);
                        if (db2TraceIsEnabled)
                        {
                            DB2Trace.PDData1(enterTraceId, 99, 13, 0, retCode);
                        }
                    }
                }
                // szLoadedDB2APP is set only after every check has passed, so it is non-null only
                // after a successful Init.
                szLoadedDB2APP = szDB2dllpath;
                if (db2TraceIsEnabled)
                {
                    // The exit trace records both the final mode flag and the driver type that was
                    // read.
                    DB2Trace.PDExit2(enterTraceId, 0, (UInt64)0, 34, 0, bDB2ctc,
                                   13, 0, iDriverType);
                }
            }
        }

        [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
        internal sealed class DB2InteropCTC {

            /// <summary>
            /// The network-only client exports the conversion routine from db2app64.dll itself.
            /// DB2Sys selects this import when bDB2ctc is true.
            /// </summary>
            [DllImport("db2app64.dll",
                        CallingConvention = CallingConvention.Cdecl,
                        CharSet = CharSet.Ansi,
                        EntryPoint = "sqlocpcv",
                        SetLastError = false
                    )
            ]
            unsafe internal static extern int sqlocpcv(
                                byte** ppucInput,
                                uint uInputLen,
                                uint uSourceCP,
                                uint uTargetCP,
                                uint uConvMethod,
                                Sqlocvcbx* pConvCB,
                                uint* pfSubstitue
                            );

            [DllImport("db2app64.dll",
                        CallingConvention = CallingConvention.Cdecl,
                        EntryPoint = "sqloGetNormalizedLangFromLangId",
                        SetLastError = false
                    )
            ]
            unsafe internal static extern IntPtr sqloGetNormalizedLangFromLangId(	
                                           short lcid
                                       );
        }

        [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
        internal sealed class DB2InteropAPP {

            /// <summary>
            /// The full client exports the same routine from db2sys.dll. Its signature must stay
            /// identical to the DB2InteropCTC one, because DB2Sys passes the arguments through
            /// unchanged.
            /// </summary>
            [DllImport("db2sys.dll",
                        CallingConvention = CallingConvention.Cdecl,
                        CharSet = CharSet.Ansi,
                        EntryPoint = "sqlocpcv",
                        SetLastError = false
                    )
            ]
            unsafe internal static extern int sqlocpcv(
                                byte** ppucInput,
                                uint uInputLen,
                                uint uSourceCP,
                                uint uTargetCP,
                                uint uConvMethod,
                                Sqlocvcbx* pConvCB,
                                uint* pfSubstitue
                            );

            [DllImport("db2locale.dll",
                        CallingConvention = CallingConvention.Cdecl,
                        EntryPoint = "sqloGetNormalizedLangFromLangId",
                        SetLastError = false
                    )
            ]
            unsafe internal static extern IntPtr sqloGetNormalizedLangFromLangId(	
                                           short lcid
                                       );
        }

        [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
        internal sealed class DB232 {

            [DllImport("db2app64.dll")]
            internal static extern short SQLCancel(IntPtr StatementHandle);

            [DllImport("db2app64.dll")]
            internal static extern short SQLCloseCursor(IntPtr StatementHandle);

            [DllImport("db2app64.dll", EntryPoint="SQLSetConnectAttrW")]
            internal static extern short SQLSetConnectAttrW(IntPtr ConnectionHandle, int Attribute, IntPtr Value, int StringLength);

            [DllImport("db2app64.dll", EntryPoint="SQLGetConnectAttrW")]
            internal static extern short SQLGetConnectAttrW(IntPtr ConnectionHandle, int Attribute, IntPtr Value, int BufferLength, out int StringLength);

            [DllImport("db2app64.dll", EntryPoint = "SQLGetInfo", CallingConvention = CallingConvention.Winapi)]
            internal static extern short SQLGetInfo(IntPtr hdbc, short fInfoType, ref int rgbInfoValue, short cbInfoValueMax, out short pcbInfoValue);

            // SxS - using static resource to open in process memory, rgbInfoValue
            [DllImport("db2app64.dll", EntryPoint = "SQLGetInfoW")]
            internal static extern short SQLGetInfoW(IntPtr hdbc, short fInfoType, IntPtr rgbInfoValue, short cbInfoValueMax, out short pcbInfoValue);

            // SxS - using static resource to open in process memory, rgbInfoValue
            [DllImport("db2app64.dll", EntryPoint = "SQLGetInfoW")]
            internal static extern short SQLGetInfoW(IntPtr hdbc, short fInfoType, IntPtr rgbInfoValue, short cbInfoValueMax, int pcbInfoValue);

            [DllImport("db2app64.dll")]
            internal static extern short SQLDisconnect(IntPtr ConnectionHandle);

            [DllImport("db2app64.dll")]
            internal static extern short SQLFreeStmt(IntPtr StatementHandle, short Option);

            [DllImport("db2app64.dll")]
            internal static extern short SQLFreeHandle(short HandleType, IntPtr StatementHandle);

            // SxS - using static resource to open in process memory, RowCount
            [DllImport("db2app64.dll", EntryPoint = "SQLRowCount")]
            internal static extern short SQLRowCount(IntPtr StatementHandle, out int RowCount);

            // SxS - using static resource to open in process memory, StrLen_or_Ind
            [DllImport("db2app64.dll", EntryPoint="SQLGetData")]
            internal static extern short SQLGetData(IntPtr StatementHandle, short ColumnNumber, short TargetType, IntPtr TargetValue, int BufferLength, out int StrLen_or_Ind);

            // SxS - using static resource to open in process memory, TargetValue
            [DllImport("db2app64.dll", EntryPoint = "SQLBindCol")]
            internal static extern short SQLBindCol(IntPtr StatementHandle, short ColumnNumber, short TargetType, IntPtr TargetValue, int BufferLength, IntPtr StrLen_or_Ind);
            
            [DllImport("db2app64.dll", EntryPoint = "SQLFetch")]
            internal static extern short SQLFetch(IntPtr StatementHandle);

            // SxS - using static resource to open in process memory, CharacterAttribute, NumericAttribute
            [DllImport("db2app64.dll", EntryPoint = "SQLColAttributeW")]
            internal static extern short SQLColAttributeW(IntPtr StatementHandle, short ColumnNumber,
                short FieldIdentifier, IntPtr CharacterAttribute, short BufferLength, out short StringLength, 
                out int NumericAttribute);

            // SxS - using static resource to open in process memory, Value
            [DllImport("db2app64.dll", EntryPoint = "SQLGetStmtAttrW")]
            internal static extern short SQLGetStmtAttrW(IntPtr StatementHandle, int Attribute, IntPtr Value, int BufferLength, out int StringLength);

            [DllImport("db2app64.dll")]
            internal static extern short SQLMoreResults(IntPtr StatementHandle);

            [DllImport("db2app64.dll")]
            internal static extern short SQLEndTran(short HandleType, IntPtr Handle, short CompletionType);

            // SxS - using static resources for CatalogName, SchemaName, and TableName
            [DllImport("db2app64.dll", EntryPoint="SQLPrimaryKeysW")]
            internal static extern short SQLPrimaryKeysW(IntPtr StatementHandle,
                                                         [In(), MarshalAs(UnmanagedType.LPWStr)] String CatalogName,
                                                         short NameLen1,
                                                         [In(), MarshalAs(UnmanagedType.LPWStr)] String SchemaName,
                                                         short NameLen2,
                                                         [In(), MarshalAs(UnmanagedType.LPWStr)] String TableName,
                                                         short NameLen3);

            // SxS - using static resources for CatalogName, SchemaName, ProcName, and ColumnName
            [DllImport("db2app64.dll", EntryPoint="SQLProcedureColumnsW")]
            internal static extern short SQLProcedureColumnsW(IntPtr StatementHandle,
                                                              [In(), MarshalAs(UnmanagedType.LPWStr)] String CatalogName,
                                                              short NameLen1,
                                                              [In(), MarshalAs(UnmanagedType.LPWStr)] String SchemaName,
                                                              short NameLen2,
                                                              [In(), MarshalAs(UnmanagedType.LPWStr)] String ProcName,
                                                              short NameLen3,
                                                              [In(), MarshalAs(UnmanagedType.LPWStr)] String ColumnName,
                                                              short NameLen4);

            // SxS - using static resources for CatalogName, SchemaName, ProcName, ColumnName, and ModuleName
            [DllImport("db2app64.dll", EntryPoint="SQLExtendedProcedureColumnsW")]
            internal static extern short SQLExtendedProcedureColumnsW(IntPtr StatementHandle,
                                                               [In(), MarshalAs(UnmanagedType.LPWStr)] String CatalogName,
                                                               short NameLen1,
                                                               [In(), MarshalAs(UnmanagedType.LPWStr)] String SchemaName,
                                                               short NameLen2,
                                                               [In(), MarshalAs(UnmanagedType.LPWStr)] String ProcName,
                                                               short NameLen3,
                                                               [In(), MarshalAs(UnmanagedType.LPWStr)] String ColumnName,
                                                               short NameLen4,
                                                               [In(), MarshalAs(UnmanagedType.LPWStr)] String ModuleName,
                                                               short NameLen5);

            // SxS - using static resources for CatalogName, SchemaName, and TableName
            [DllImport("db2app64.dll", EntryPoint="SQLStatisticsW")]
            internal static extern short SQLStatisticsW(IntPtr StatementHandle,
                                                        [In(), MarshalAs(UnmanagedType.LPWStr)] String CatalogName,
                                                        short NameLen1,
                                                        [In(), MarshalAs(UnmanagedType.LPWStr)] String SchemaName,
                                                        short NameLen2,
                                                        [In(), MarshalAs(UnmanagedType.LPWStr)] String TableName,
                                                        short NameLen3,
                                                        short Unique,
                                                        short Reserved);

            // SxS - using static resources for CatalogName, SchemaName, and TableName
            [DllImport("db2app64.dll", EntryPoint="SQLSpecialColumnsW")]
            internal static extern short SQLSpecialColumnsW(IntPtr StatementHandle,
                                                            short IdentifierType,
                                                            [In(), MarshalAs(UnmanagedType.LPWStr)] String CatalogName,
                                                            short NameLen1,
                                                            [In(), MarshalAs(UnmanagedType.LPWStr)] String SchemaName,
                                                            short NameLen2,
                                                            [In(), MarshalAs(UnmanagedType.LPWStr)] String TableName,
                                                            short NameLen3,
                                                            short Scope,
                                                            short Nullable);

            // SxS - using static resource to open in process memory
            [DllImport("db2app64.dll", EntryPoint = "SQLConnectADONET")]
            unsafe internal static extern short SQLConnectADONET(IntPtr hEnv, out IntPtr phDbc, 
                DB2NmpSetiInfo* pSetiInfo, out IntPtr pXADone, ref DB2SQLConnectADONETParams pParams);

            // SxS - using static resource to open in process memory, pEnv, pMemPool
            [DllImport("db2app64.dll", EntryPoint = "SQLInitializeADONET")]
            internal static extern short SQLInitializeADONET(out IntPtr phEnv, out IntPtr pMemPool,
                [In(), MarshalAs(UnmanagedType.LPWStr)] String wszInfo, int iInfoLen,
                ref DB2ConnPool.DB2SQLInitializeADONETParams pSizes);

            [DllImport("db2app64.dll", EntryPoint = "SQLExecuteADONET")]
            // SxS - using static resources for RowsAffected
            internal static extern short SQLExecuteADONET(IntPtr hStmt, out Int32 iRowsAffected);

            // SxS - using static resources for the parameters
            [DllImport("db2app64.dll", EntryPoint = "SQLExecDirectADONET")]
            unsafe internal static extern short SQLExecDirectADONET(DB2ExecDirectParameters* pParam);

            // SxS - using static resources for RowsAffected, CursorType, and OutFlags
            [DllImport("db2app64.dll", EntryPoint = "SQLMoreResultsADONET")]
            internal static extern short SQLMoreResultsADONET(IntPtr hStmt, Int32 bfCommandBehavior, Int32 iMaxRows,
                                                              out Int32 iRowsAffected, out Int32 pCursorType, out Int32 pbfOutFlags);

            // SxS - using static resources for the parameters
            [DllImport("db2app64.dll", EntryPoint = "SQLPrepareADONET")]
            internal static extern short SQLPrepareADONET(IntPtr hStmt, [In(), MarshalAs(UnmanagedType.LPWStr)] String StatementText,
                                                                        Int32 bfCommandBehavior, Int32 commandTimeoutValue);
            
            // SxS - using static resources for OutputDD and ColInfoDD
            [DllImport("db2app64.dll", EntryPoint = "SQLGetDataDescriptorADONET")]
            internal static extern short SQLGetDataDescriptorADONET(IntPtr hStmt, out IntPtr pOutputDD, out IntPtr pColInfoDD);

            // SxS - using static resources for StmtInfo, OutputDD, ColInfoDD, ParamInfoDD, and CursorName
            [DllImport("db2app64.dll", EntryPoint = "SQLLatchStmtAndGetDDsADONET")]
            internal static extern short SQLLatchStmtAndGetDDsADONET(IntPtr hStmt, Int32 flags, out IntPtr pStmtInfo,
                out IntPtr pOutputDD, out IntPtr pColInfoDD, out IntPtr pParamInfoDD, out IntPtr ppszCursorName);

            [DllImport("db2app64.dll", EntryPoint = "SQLUnlatchStmtADONET")]
            internal static extern short SQLUnlatchStmtADONET(IntPtr pStmtInfo);

            // SxS - using static resources for 
            // GetDataInfo, LocatorInfo, GetDataColMask, DataInfoList, ConvCB, ScratchBuffer, BigScratchBuffer, DataBufferSize, and DataBuffer
            [DllImport("db2app64.dll", EntryPoint = "SQLFetchADONET")]
            unsafe internal static extern short SQLFetchADONET(IntPtr hStmt, out CLI_GETDATAINFO* pGetDataInfo,
                out CLIENT_LOCATOR_INFO* pLocatorInfo, out CLI_COLUMNMASK* pGetDataColMask, out db2UCDataInfoList* pDataInfoList,
                out Sqlocvcbx* pConvCB, out byte* pScratchBuffer, out byte* pBigScratchBuffer,
                out Int32 iDataBufferSize, out byte* pDataBuffer, Int32 iBlockForNRows);

            [DllImport("db2app64.dll", EntryPoint = "SQLFetchLobsADONET")]
            // Takes no addressed/unamanged resources
            unsafe internal static extern short SQLFetchLobsADONET(IntPtr hStmt, UInt32 uiRowSetEXTDTAs);

            // SxS - using static resources for DataBufferSize and DataBuffer
            [DllImport("db2app64.dll", EntryPoint = "SQLGetNextDataBufferADONET")]
            unsafe internal static extern short SQLGetNextDataBufferADONET(IntPtr hStmt, Int32 siRowsetSize,
                out Int32 iDataBufferSize, out byte* pDataBuffer, UInt32 uiRowSetEXTDTAs);

            // SxS - using static resources for DataBufferSize and DataBuffer
            [DllImport("db2app64.dll", EntryPoint = "SQLParseSqlcaADONET")]
            unsafe internal static extern short SQLParseSqlcaADONET(IntPtr hStmt, ref Int32 iDataBufferSize,
                ref byte* pDataBuffer, UInt32 uiRowSetEXTDTAs, Int32 IsEOF);
            
            
            // SxS - using static resources for pHStmt and pbfFlags
            [DllImport("db2app64.dll", EntryPoint = "SQLAllocStmtADONET")]
            internal static extern short SQLAllocStmtADONET(IntPtr hDbc, Int32 fInternal, out IntPtr hStmt, out Int32 pbfFlags);

            // SxS - using static resource - SxS-public: buffer size is known
            // The source file and line name the caller to the driver's memory bookkeeping.
            [DllImport("db2app64.dll", EntryPoint = "nmpAllocMem")]
            internal static extern Int32 nmpAllocMem(IntPtr pPool, Int32 iSize, ref IntPtr pBuffer,
                [In, MarshalAs(UnmanagedType.LPStr)] String pszFile, UInt32 uiLine);

            [DllImport("db2app64.dll", EntryPoint = "nmpFreeMem")]
            internal static extern void nmpFreeMem(IntPtr pBuffer, [In, MarshalAs(UnmanagedType.LPStr)] String pszFile, UInt32 uiLine);

            /// <summary>
            /// The forms without a source position pass an empty file name and line 0.
            /// </summary>
            internal static Int32 nmpAllocMem(IntPtr pPool, Int32 iSize, ref IntPtr pBuffer) {
                return nmpAllocMem(pPool, iSize, ref pBuffer, String.Empty, 0);
            }

            internal static void nmpFreeMem(IntPtr pBuffer) {
                nmpFreeMem(pBuffer, String.Empty, 0);
            }

            [DllImport("db2app64.dll", EntryPoint = "nmp_md_DumpMsg")]
            internal static extern void nmp_md_DumpMsg(String pszMsg);

            [DllImport("db2app64.dll", EntryPoint = "nmpCurrentInstall")]
            internal static extern Int32 nmpCurrentInstall(String szCurrentInstall);

            // SxS - using static resources for the parameters
            [DllImport("db2app64.dll", EntryPoint = "nmpSetSetiInfo")]
            unsafe internal static extern short nmpSetSetiInfo(IntPtr hDbc, DB2NmpSetiInfo* pSetiInfo);

            // SxS - using static resources for szState, MessageText, and TextLength
            [DllImport("db2app64.dll", EntryPoint = "SQLGetDiagRecADONET")]
            internal static extern short SQLGetDiagRecADONET(short HandleType, IntPtr Handle,
                short RecNumber, IntPtr szState, out Int32 NativeError,
                IntPtr MessageText, short BufferLength, out short TextLength, out Int32 RowNumber);

            // SxS - using static resources for DiagInfo, and StringLength2Ptr
            [DllImport("db2app64.dll", EntryPoint = "SQLGetDiagFieldW")]
            internal static extern short SQLGetDiagFieldW(short fHandleType, IntPtr hHandle, short iRecNumber,
                                                          short fDiagIdentifier, IntPtr pDiagInfo, Int32 cbDiagInfoMax, out Int32 pcbDiagInfo);

            // SxS - using static resources parameter
            [DllImport("db2app64.dll", EntryPoint="SQLFetchScrollADONET")]
            unsafe internal static extern short SQLFetchScrollADONET(DB2FetchScrollParameters* pParam);

            // SxS - using static resources parameter
            [DllImport("db2app64.dll", EntryPoint = "SQLGetWorkingDataSetADONET")]
            unsafe internal static extern short SQLGetWorkingDataSetADONET(DB2GetWorkingDataSetParameters * pParam);

            // SxS - using static resource to open in process memory, FlowDDs
            [DllImport("db2app64.dll", EntryPoint = "SQLGetFlowDDsADONET")]
            unsafe internal static extern short SQLGetFlowDDsADONET(IntPtr hStmt, DDValue* pFlowDDs);

            // SxS - using static resources for the parameter
            [DllImport("db2app64.dll", EntryPoint = "SQLDeleteWcoADONET")]
            unsafe internal static extern short SQLDeleteWcoADONET(DB2DeleteWcoParameters* pParam);

            // SxS - using static resources for the parameters
            [DllImport("db2app64.dll", EntryPoint = "SQLExecResultSetADONET")]
            unsafe internal static extern short SQLExecResultSetADONET(DB2ExecResultSetParameters* pParam);

            // SxS - using static resources for the parameter
            [DllImport("db2app64.dll", EntryPoint = "SQLStopBulkCopyADONET")]
            internal static extern short SQLStopBulkCopyADONET(IntPtr hStmt, Int32 iCommandTimeout, Int32 bWantCommit);

            // SxS - using static resources for the parameters
            [DllImport("db2app64.dll",EntryPoint = "SQLBulkCopyOneRowADONET")]
            unsafe internal static extern short SQLBulkCopyOneRowADONET(DB2BulkCopyOneRowParameters* pParam);

            // SxS - using static resources for the parameters
            [DllImport("db2app64.dll", EntryPoint = "SQLBulkCopyFirstRowADONET")]
            unsafe internal static extern short SQLBulkCopyFirstRowADONET(DB2BulkCopyFirstRowParameters* pParam);

            // SxS - using static resource to open in process memory, Value
            [DllImport("db2app64.dll", EntryPoint = "SQLPutData")]
            internal static extern short SQLPutData(IntPtr hStmt, IntPtr rgbValue, Int32 cbValue);

            // SxS - using static resource to open in process memory, Value
            [DllImport("db2app64.dll", EntryPoint = "SQLParamData")]
            internal static extern short SQLParamData(IntPtr hStmt, out IntPtr rgbValue);

            // SxS - using static resources for rowsAffected, cursorType, and outFlags
            [DllImport("db2app64.dll", EntryPoint = "SQLParamDataADONET")]
            internal static extern short SQLParamDataADONET(IntPtr hStmt, out IntPtr rgbValue, out Int32 iRowsAffected, out Int32 pCursorType, out Int32 pbfOutFlags);

            // SxS - using static resource to open in process memory, DbRecord
            [DllImport("db2app64.dll", EntryPoint = "SQLEnumerateLocalCatalogADONET")]
            internal static extern short SQLEnumerateLocalCatalogADONET(IntPtr hEnv, out IntPtr ppDbRecord);

            [DllImport("db2app64.dll", EntryPoint = "SQLEnumerateCleanupADONET")]
            internal static extern short SQLEnumerateCleanupADONET(IntPtr pDbRecords);

            [DllImport("db2app64.dll", EntryPoint = "SQLClearDataInfoListADONET")]
            internal static extern short SQLClearDataInfoListADONET(IntPtr hStmt);

            [DllImport("db2app64.dll", EntryPoint="SQLStopTraceADONET")]
            internal static extern short SQLStopTraceADONET();

            [DllImport("db2app64.dll", EntryPoint="SQLValidateAllMemADONET")]
            internal static extern short SQLValidateAllMemADONET(String msg);

            // SxS - using static resource to open in process memory, MemPool
            [DllImport("db2app64.dll", EntryPoint="SQLAllocMemPoolADONET")]
            internal static extern short SQLAllocMemPoolADONET(out IntPtr ppMemPool);

            [DllImport("db2app64.dll", EntryPoint="SQLFreeMemPoolADONET")]
            internal static extern short SQLFreeMemPoolADONET(IntPtr ppMemPool);

            // SxS - using static resource to open in process memory, CurrentFunctionPath
            [DllImport("db2app64.dll", EntryPoint = "SQLGetCurrentFunctionPathADONET")]
            internal static extern short SQLGetCurrentFunctionPathADONET(IntPtr hStmt, out IntPtr ppCurrentFunctionPath);

            [DllImport("db2app64.dll", EntryPoint = "SQLFreeLOBLocatorsADONET")]
            internal static extern short SQLFreeLOBLocatorsADONET(IntPtr hStmt);

            [DllImport("db2app64.dll", EntryPoint="SQLCreateDb")]
            internal static extern short SQLCreateDb( IntPtr hDbc, [In, MarshalAs(UnmanagedType.LPStr)] String szDsn, int cbDsn, [In, MarshalAs(UnmanagedType.LPStr)] String szCodeset, int cbCodeset, [In, MarshalAs(UnmanagedType.LPStr)] String szMode, int cbMode);

            [DllImport("db2app64.dll", EntryPoint="SQLCreatePkg")]
            internal static extern short SQLCreatePkg( IntPtr hDbc, [In, MarshalAs(UnmanagedType.LPStr)] String pFileName, int cbFileName, String pBindOpts, int cbBindOpts);

            [DllImport("db2app64.dll", EntryPoint="SQLDropDb")]
            internal static extern short SQLDropDb( IntPtr hDbc, [In, MarshalAs(UnmanagedType.LPStr)] String szDsn, int cbDsn);

            // SxS - using static resource to open in process memory, pszCodeset
            [DllImport("db2app64.dll", EntryPoint = "SQLGetConnAttribsADONET")]
            internal static extern short SQLGetConnAttribsADONET(IntPtr hEnv,
                [In, MarshalAs(UnmanagedType.LPStr)] String pszDbName,
                [In, MarshalAs(UnmanagedType.LPStr)] String pszServer,
                [In, MarshalAs(UnmanagedType.LPStr)] String pszPort,
                ref ConnSettingsFromXmlConfig.DB2SQLGetConnAttribsADONETParams pParam);

            [DllImport("db2app64.dll", EntryPoint = "SQLFreeConnAttribsADONET")]
            internal static extern short SQLFreeConnAttribsADONET(ref ConnSettingsFromXmlConfig.DB2SQLGetConnAttribsADONETParams pParam);

            // SxS - using static resource to open in process memory, pCLI_DbcInfoIn
            [DllImport("db2app64.dll", EntryPoint = "CLI_CheckLicense")]
            internal static extern short CLI_CheckLicense([In, MarshalAs(UnmanagedType.LPStr)] String szLicenseFileName, IntPtr pDbcInfoIn);

            // SxS - using static resource to open in process memory, pszCfgFileName
            [DllImport("db2app64.dll", EntryPoint = "SQLGetCfgFileName")]
            internal static extern short SQLGetCfgFileName(IntPtr pszCfgFileName, Int32 cbCfgFileName);

            [DllImport("db2app64.dll", EntryPoint = "GetNegotiatedSQLAMADONET")]
            internal static extern short GetNegotiatedSQLAMADONET(IntPtr hDbc, out Int32 pSQLAMLevel);
            
            // SxS - using static resource to open in process memory, pszGatewayVersion
            [DllImport("db2app64.dll", EntryPoint = "GetGatewayVersionADONET")]
            internal static extern short GetGatewayVersionADONET(IntPtr hDbc, IntPtr pszGatewayVersion, Int32 cbGatewayVersion);

            // SxS - using static resource to open in process memory, Value
            [DllImport("db2app64.dll", EntryPoint = "SQLGetEnvAttrW")]
            internal static extern short SQLGetEnvAttrW(IntPtr EnvHandle, Int32 Attribute, IntPtr Value, Int32 BufferLength, out Int32 StringLength);

            // send the native logging statistics
            [DllImport("db2app64.dll", EntryPoint = "CSCSendLogStatisticsADONET")]
            internal static extern void CSCSendLogStatisticsADONET();

            [DllImport("db2app64.dll")]
            internal static extern short SQLNextResult(IntPtr StatementHandle1, IntPtr StatementHandle2);

            // SxS - using static resource to open in process memory, pOutBuffer
            // The value goes as ANSI bytes; iLength carries its length in and the result's out.
            [DllImport("db2app64.dll", EntryPoint = "AESEncryptADONET")]
            internal static extern short AESEncryptADONET([In, MarshalAs(UnmanagedType.LPStr)] String szValue, IntPtr pOutBuffer, ref Int32 iLength);

            [DllImport("db2app64.dll", EntryPoint = "AESDecryptADONET")]
            internal static extern short AESDecryptADONET([In, MarshalAs(UnmanagedType.LPStr)] String szValue, IntPtr pOutBuffer, ref Int32 iLength);

            // client monitoring: token and status identify the connection to the monitoring layer
            [DllImport("db2app64.dll", EntryPoint = "CSCDoPreConnectADONET")]
            internal static extern short CSCDoPreConnectADONET(IntPtr hEnv, Int16 bValidateEIForTestconn, Int16 bDoConnect,
                out Int32 token, out Int32 status, ref DB2CscPreConnDataADONET pPreConnData);

            [DllImport("db2app64.dll", EntryPoint = "CSCDoPostConnectADONET")]
            internal static extern short CSCDoPostConnectADONET(IntPtr hDbc, IntPtr pProfileName,
                [In, MarshalAs(UnmanagedType.LPStr)] String szDsnName, Int16 bValidateEIForTestconn, Int16 bDoConnect,
                out Int32 status, out Int32 bOPMEIControllerSpecified, out Int32 token,
                ref DB2CscPostConnDataADONET pPostConnData, [In, MarshalAs(UnmanagedType.LPStr)] String szPushDownErrors);

            [DllImport("db2app64.dll", EntryPoint = "CSCStartTxnTimerADONET")]
            internal static extern short CSCStartTxnTimerADONET(IntPtr hDbc, out Int32 status);

            [DllImport("db2app64.dll", EntryPoint = "CSCEndTxnTimerADONET")]
            internal static extern short CSCEndTxnTimerADONET(IntPtr hDbc, out Int32 status);

            [DllImport("db2app64.dll", EntryPoint = "CSCStartStmtTimerADONET")]
            internal static extern short CSCStartStmtTimerADONET(IntPtr hStmt, Int16 bApplStart, Int32 reserved, out Int32 status);

            [DllImport("db2app64.dll", EntryPoint = "CSCEndStmtTimerADONET")]
            internal static extern short CSCEndStmtTimerADONET(IntPtr hStmt, Int16 bApplEnd, Int32 incrementRowCount, Int32 reserved, out Int32 status);

            // SxS - using static resource to open in process memory, pOutputBuffer
            [DllImport("db2app64.dll", EntryPoint = "CSCBeginValidateInfoADONET")]
            internal static extern short CSCBeginValidateInfoADONET(IntPtr hEnv, IntPtr pOutputBuffer, Int32 cbOutputBuffer);

            [DllImport("db2app64.dll", EntryPoint = "CSCEndValidateInfoADONET")]
            internal static extern short CSCEndValidateInfoADONET(IntPtr hDbc, Int16 bDoConnect, Int16 connectStatus,
                IntPtr pOutputBuffer, Int32 cbOutputBuffer);

            [DllImport("db2app64.dll", EntryPoint = "SendApplicationErrorsToDSMADONET")]
            internal static extern short SendApplicationErrorsToDSMADONET(IntPtr hEnv, IntPtr hDbc, Int32 token);
        }

        [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
        internal sealed class DB2Sys {
            
            /// <summary>
            /// This wrapper gives one entry point to the conversion routine exported by either
            /// client library.
            /// </summary>
            internal unsafe static int sqlocpcv(
                                byte** ppucInput,
                                uint uInputLen,
                                uint uSourceCP,
                                uint uTargetCP,
                                uint uConvMethod,
                                Sqlocvcbx* pConvCB,
                                uint* pfSubstitue
                            )
            {
                // Dispatch follows bDB2ctc, so Init must run before any conversion call. Until it
                // does, bDB2ctc is false and the call goes to the db2sys.dll import.
                if (!(DB2Interop.bDB2ctc))
                {
                    return DB2InteropAPP.sqlocpcv( ppucInput,
                                                   uInputLen,
                                                   uSourceCP,
                                                   uTargetCP,
                                                   uConvMethod,
                                                   pConvCB,
                                                   pfSubstitue );
                }
                else
                {
                    return DB2InteropCTC.sqlocpcv( ppucInput,
                                                   uInputLen,
                                                   uSourceCP,
                                                   uTargetCP,
                                                   uConvMethod,
                                                   pConvCB,
                                                   pfSubstitue );
                }
            }

        }

        [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
        internal sealed class DB2Locale {
            
            /// <summary>
            /// This wrapper gives one entry point to the locale lookup exported by either client
            /// library.
            /// </summary>
            internal static IntPtr sqloGetNormalizedLangFromLangId( short lcid)
            {
                // As with sqlocpcv, the library is chosen by bDB2ctc. The full client takes the
                // locale function from db2locale.dll, and the network-only client takes it from
                // db2app64.dll.
                if (!(DB2Interop.bDB2ctc))
                {
                    return DB2InteropAPP.sqloGetNormalizedLangFromLangId(lcid);
                }
                else
                {
                    return DB2InteropCTC.sqloGetNormalizedLangFromLangId(lcid);
                }
            }
        }
    }
}
