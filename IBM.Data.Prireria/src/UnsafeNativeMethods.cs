/*
 * Loads a native call-level database client library at runtime and declares the P/Invoke entry
 * points the provider uses to call it. IfxInterop.Init finds an install root, either from the
 * assembly's own location or from registry entries. It then builds root\bin\db2app.dll, loads that
 * file by full path, asks it for a driver type through SQLGetInfo and records the outcome in
 * static fields. The bIfxctc flag it sets decides, in IfxSys and IfxLocale, whether code-page
 * conversion and locale lookup go to the Cdecl imports in db2app.dll or to those in db2sys.dll and
 * db2locale.dll. Init has to run before those dispatchers and before the Ifx32 imports, which name
 * the DLL without a path.
 */
namespace IBM.Data.Prireria {
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;
    using Microsoft.Win32.SafeHandles;
    using System.Reflection;
    using System.IO;
    using SYS = System;

    /// <summary>
    /// SuppressUnmanagedCodeSecurity removes the runtime stack walk for the unmanaged-code
    /// permission on calls through these declarations. SecurityCritical marks the type as critical
    /// under the transparency model. The first attribute is repeated on every nested class except
    /// IfxInterop.
    /// </summary>
    [ System.Security.SuppressUnmanagedCodeSecurityAttribute() ]
    [ System.Security.SecurityCritical() ]
    internal sealed class UnsafeNativeMethods {
        /// <summary>
        /// The container holds no instance state; every member below lives in a nested class and is
        /// static, so constructing it has no effect.
        /// </summary>
        public UnsafeNativeMethods () {}

        /// <summary>
        /// Holds the loader logic and the process-wide results of loading: which root and DLL were
        /// used, and which family of conversion imports applies. The fields hold whatever the last
        /// Init call left in them.
        /// </summary>
        internal sealed class IfxInterop {
            /// <summary>
            /// Windows flag value 8 for LoadLibraryEx: with an absolute file name, the loader looks
            /// for that DLL's own dependencies in its directory first instead of in the
            /// application's directory.
            /// </summary>
            private const UInt32 LOAD_WITH_ALTERED_SEARCH_PATH = 0x00000008;
            /// <summary>
            /// Declared without a CharSet, so under the C# default Ansi marshaling the path goes
            /// out as an ANSI string and the A variant of the export is bound. The result is the
            /// module handle, or zero on failure, which Init checks.
            /// </summary>
            [DllImport("kernel32.dll", EntryPoint = "LoadLibraryEx")]
            private static extern IntPtr LoadLibraryEx(  String lpFileName, IntPtr hFile, UInt32 dwFlags );

            /// <summary>
            /// Set by Init when the loaded library reports driver type 2 or when
            /// IfxConnPool._bForceCTC is set. IfxSys and IfxLocale read it on every call to pick
            /// between IfxInteropCTC and IfxInteropAPP. It is false until Init sets it.
            /// </summary>
            internal static bool bIfxctc = false;
            /// <summary>
            /// Receives the 4-byte value SQLGetInfo returns for info type 2567; only the value 2 is
            /// acted on here. Init does not reset it, so a failure before SQLGetInfo leaves the
            /// previous value.
            /// </summary>
            internal static int iDriverType = 0;
            /// <summary>
            /// Install root as used for loading, recorded before "bin" is appended, e.g. C:\prod,
            /// or C:\prod\clidriver when forced. It is assigned before the DLL's existence is
            /// checked, so it can be non-null after a failed Init.
            /// </summary>
            internal static String szLoadedIfxPath = null;
            /// <summary>
            /// Full path of the DLL that was loaded, e.g. C:\prod\bin\db2app.dll. It is assigned
            /// only at the very end of Init, after every check has passed.
            /// </summary>
            internal static String szLoadedIfxAPP = null;

            /// <summary>
            /// Runs the load in a fixed order: resolve the root, build the DLL path, check the
            /// file, load it, query the driver type, then, when bIfxctc stays false, report the
            /// default installed copy. Every failure is raised as ADP.InitializationFailed with a
            /// message id and up to two detail strings.
            /// </summary>
            internal static void Init() {
                String szIfxPath               = null;
                IBM.Data.Prireria.Ifx32.RETCODE retcode = IBM.Data.Prireria.Ifx32.RETCODE.SUCCESS;
                short      pcbInfoValue    = 0;
                // Default handle; it becomes a pinned handle only at the Alloc call below and is
                // released in the finally block.
                GCHandle   pinDriverType   = new GCHandle();
                // One id ties this call's entry, data and exit trace records together. The second
                // argument of each PDData1 call marks which step produced the record.
                const UInt32 enterTraceId  = 446825623;

                // Evaluated once, so every trace call in this run follows the same decision.
                // Tracing is skipped once runtime shutdown has begun.
                bool ifxTraceIsEnabled = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

                if (ifxTraceIsEnabled)
                {
                    IfxTrace.PDEntry(enterTraceId);
                }

                // Starting from false makes a repeated Init decide the flag afresh from the force
                // setting and the driver-type query.
                bIfxctc = false;
                Assembly assembly = Assembly.GetExecutingAssembly();
                // IfxConnPool._szCodebase, when set, replaces the assembly's own CodeBase URI as
                // the starting location.
                String szCodebase = (IfxConnPool._szCodebase == null) ?
                                    assembly.CodeBase :
                                    IfxConnPool._szCodebase;
                if (ifxTraceIsEnabled)
                {
                    IfxTrace.PDData1(enterTraceId, 10, 6, 0, szCodebase);
                }
                // The root comes from the assembly location when the assembly was not loaded from
                // the global assembly cache, or when an override codebase is supplied. An assembly
                // loaded from the cache with no override falls back to the registry.
                if ((!assembly.GlobalAssemblyCache) || (IfxConnPool._szCodebase != null)) {
                    // CodeBase is a file URI, and LocalPath turns it into a path with the system's
                    // separators, which the "\bin\" search below uses.
                    szCodebase = (new Uri(szCodebase)).LocalPath;
                    if (ifxTraceIsEnabled)
                    {
                        IfxTrace.PDData1(enterTraceId, 40, 6, 0, szCodebase);
                    }
                    szIfxPath = szCodebase;
                    // Paths of 12 characters or fewer are rejected with ERROR_APPPATH_SHORT_LENGTH
                    // before the bin search.
                    if (szIfxPath.Length <= 12) {
                        throw ADP.InitializationFailed(IfxMessageId.ERROR_APPPATH_SHORT_LENGTH, szIfxPath, "");
                    }
                    // Keeps everything before the first "\bin\", compared case-insensitively, so
                    // C:\prod\bin\x.dll gives the root C:\prod; bin is appended again later. If
                    // bin appears twice, the first occurrence wins: C:\bin\app\bin\x.dll gives C:.
                    szIfxPath = szIfxPath.Substring(0, szIfxPath.IndexOf(Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar, StringComparison.InvariantCultureIgnoreCase));
                } else {
                    // Registry key under which installed copies are listed. Its value named by
                    // instance yields a subkey name, and that subkey holds the install path.
                    const String IBM_IFX_INSTALLEDCOPIES_REGISTRY_PATH = "SOFTWARE\\IBM\\DB2\\InstalledCopies";
                    String instance = "10.5.1.DEF.4";
                    if (ifxTraceIsEnabled)
                    {
                        IfxTrace.PDData1(enterTraceId, 19, 6, 0, instance);
                    }
                    // The result is used as the name of a subkey below the same key, not as a path
                    // itself.
                    String szInstancePath = IfxResource.GetRegistryValue(IBM_IFX_INSTALLEDCOPIES_REGISTRY_PATH, instance);
                    // A missing or empty subkey name fails with ERROR_INSTALLED_COPY_NOT_FOUND.
                    // IfxConnPool.bForceInitFailed raises the same failure even when the value
                    // exists.
                    if ((szInstancePath == null) || (szInstancePath.Length <= 0) || (IfxConnPool.bForceInitFailed)) {
                        throw ADP.InitializationFailed(IfxMessageId.ERROR_INSTALLED_COPY_NOT_FOUND, instance, IBM_IFX_INSTALLEDCOPIES_REGISTRY_PATH);
                    }
                    if (ifxTraceIsEnabled)
                    {
                        IfxTrace.PDData1(enterTraceId, 20, 6, 0, szInstancePath);
                    }
                    // Joins the key and the subkey name with a backslash to address the copy's own
                    // subkey.
                    String szRegKeyPath = IBM_IFX_INSTALLEDCOPIES_REGISTRY_PATH + "\\" + szInstancePath;
                    // Reads the path-name value from that subkey; it becomes the install root.
                    szIfxPath = IfxResource.GetRegistryValue(szRegKeyPath, "DB2 Path Name");
                    if (ifxTraceIsEnabled)
                    {
                        IfxTrace.PDData1(enterTraceId, 30, 6, 0, szIfxPath);
                    }
                    // Only null is rejected here, unlike the empty check above. The exit trace is
                    // written before the throw and records the key that was tried.
                    if (szIfxPath == null) {
                        if (ifxTraceIsEnabled)
                        {
                            IfxTrace.PDExit1(enterTraceId, 31, (UInt64)0, 6, 0, szRegKeyPath);
                        }
                        throw ADP.InitializationFailed(IfxMessageId.ERROR_REGISTRY_VALUE_NOT_FOUND, szRegKeyPath, "DB2 Path Name");
                    }
                }
                // Forcing appends the clidriver subdirectory to the root and presets bIfxctc. The
                // driver-type check below then requires that library to report type 2.
                if (IfxConnPool._bForceCTC) {
                    szIfxPath = szIfxPath + "\\" + "clidriver";
                    bIfxctc = true;
                }
                // Recorded before bin is appended, so it holds the root, not the bin directory.
                szLoadedIfxPath = szIfxPath;
                // Adds a separator only when one is missing, so both C:\prod and C:\prod\ become
                // C:\prod\bin.
                if (!szIfxPath.EndsWith("\\")) {
                    szIfxPath = szIfxPath + "\\";
                }
                szIfxPath = szIfxPath + "bin";
                // The leading backslash joins the file name to the bin directory, giving e.g.
                // C:\prod\bin\db2app.dll.
                const String IFX_DLL     = "\\db2app.dll";
                String       szIfxdllpath = szIfxPath + IFX_DLL;
                if (ifxTraceIsEnabled)
                {
                    IfxTrace.PDData1(enterTraceId, 50, 6, 0, szIfxdllpath);
                }
                // Checked before loading, so a missing file gets its own message id instead of a
                // load failure.
                if (!File.Exists(szIfxdllpath)) {
                    throw ADP.InitializationFailed(IfxMessageId.ERROR_ADONET_NET_DRIVER_NOT_FOUND, szIfxdllpath, "");
                }
                IntPtr hInst = IntPtr.Zero;
                // Loading by full path makes this copy the one in the process. The Ifx32
                // declarations name db2app.dll without a directory, and Windows resolves a bare
                // name to an already-loaded module of that name. The altered search path lets this
                // DLL's dependencies come from its own bin directory.
                hInst = LoadLibraryEx(szIfxdllpath, IntPtr.Zero, LOAD_WITH_ALTERED_SEARCH_PATH);
                if (hInst == IntPtr.Zero) {
                    throw ADP.InitializationFailed(IfxMessageId.ERROR_CANT_LOAD_ADONET_DRIVER, szIfxdllpath, "");
                }
                pinDriverType = GCHandle.Alloc(iDriverType, GCHandleType.Pinned);
                // Everything that can throw after the Alloc sits inside this try, so the handle is
                // released on each of the error paths below.
                try {
                    // Called with a null connection handle and a 4-byte buffer, with info type
                    // 2567 passed as given. The call goes through Ifx32, so it reaches the module
                    // just loaded.
                    retcode = (IBM.Data.Prireria.Ifx32.RETCODE)Ifx32.SQLGetInfo(IntPtr.Zero, 2567,
                                                              ref iDriverType, 4,
                                                              out pcbInfoValue);
                    if (ifxTraceIsEnabled)
                    {
                        IfxTrace.PDData1(enterTraceId, 56, 13, 0, (Object)retcode);
                    }
                    // Any return other than SUCCESS fails, with the return code's text as the
                    // detail.
                    if (retcode != IBM.Data.Prireria.Ifx32.RETCODE.SUCCESS) {
                        throw ADP.InitializationFailed(IfxMessageId.ERROR_CANT_READ_ADONET_DRIVER_TYPE, szIfxdllpath, ((object)retcode).ToString());
                    }
                    // The driver must report exactly 4 bytes written; any other length fails, with
                    // the length as the detail.
                    if (pcbInfoValue != 4) {
                        throw ADP.InitializationFailed(IfxMessageId.ERROR_READ_ADONET_DRIVER_TYPE_MISMATCH, szIfxdllpath, pcbInfoValue.ToString());
                    }
                    if (ifxTraceIsEnabled)
                    {
                        IfxTrace.PDData1(enterTraceId, 61, 13, 0, (Object)iDriverType);
                    }
                    // Type 2 turns bIfxctc on. Any other type leaves it as set above, and if
                    // forcing had already set it, the mismatch fails because the forced library
                    // must report type 2.
                    if (iDriverType == 2) {
                        bIfxctc = true;
                    }
                    else
                    {
                        if (bIfxctc)
                        {
                            throw ADP.InitializationFailed(IfxMessageId.ERROR_CTC_DETECTED_BUT_APP_LOADED, szIfxdllpath, "");
                        }
                    }
                } finally {
                    // Runs on success and on every throw in the try block, so the pinned handle is
                    // always released.
                    pinDriverType.Free();
                }

                // Only when bIfxctc is false is the default installed copy handed to the native
                // library.
                if (!bIfxctc) {
                    const String IBM_IFX_INSTALLEDCOPIES_REGISTRY_PATH = "SOFTWARE\\IBM\\DB2\\InstalledCopies";
                    if (ifxTraceIsEnabled)
                    {
                        IfxTrace.PDData1(enterTraceId, 97, 6, 0, IBM_IFX_INSTALLEDCOPIES_REGISTRY_PATH);
                    }
                    // Asks for the value with an empty name under the installed-copies key;
                    // nothing further happens if the result is null or empty.
                    String defRegKey = IfxResource.GetRegistryValue(IBM_IFX_INSTALLEDCOPIES_REGISTRY_PATH, "");
                    if ((defRegKey != null) && (defRegKey.Length > 0)) {
                        if (ifxTraceIsEnabled)
                        {
                            IfxTrace.PDData1(enterTraceId, 98, 6, 0, defRegKey);
                        }
                        // The return code is only traced; a nonzero value does not make Init fail.
                        Int32 retCode = Ifx32.nmpCurrentInstall(defRegKey);
                        if (ifxTraceIsEnabled)
                        {
                            IfxTrace.PDData1(enterTraceId, 99, 13, 0, retCode);
                        }
                    }
                }
                // Set last, so a non-null value means the whole sequence completed.
                szLoadedIfxAPP = szIfxdllpath;
                if (ifxTraceIsEnabled)
                {
                    // The exit trace records the final flag and the driver type.
                    IfxTrace.PDExit2(enterTraceId, 0, (UInt64)0, 34, 0, bIfxctc,
                                   13, 0, iDriverType);
                }
            }
        }

        /// <summary>
        /// Imports used when bIfxctc is true, bound to the library Init loaded. Both use Cdecl, so
        /// the caller clears the stack. SetLastError is off, so no Win32 error code is captured.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
        internal sealed class IfxInteropCTC {

            /// <summary>
            /// Raw pointer signature: callers must keep the input buffer, the conversion block and
            /// the flag fixed in memory for the duration of the call. IfxSys passes the int result
            /// back unchanged.
            /// </summary>
            [DllImport("db2app.dll",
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

            /// <summary>
            /// Returns a raw pointer with no string marshaling, so the caller reads the native
            /// memory itself.
            /// </summary>
            [DllImport("db2app.dll",
                        CallingConvention = CallingConvention.Cdecl,
                        EntryPoint = "sqloGetNormalizedLangFromLangId",
                        SetLastError = false
                    )
            ]
            unsafe internal static extern IntPtr sqloGetNormalizedLangFromLangId(	
                                           short lcid
                                       );
        }

        /// <summary>
        /// Imports used when bIfxctc is false. They have the same two entry points as
        /// IfxInteropCTC, bound to db2sys.dll and db2locale.dll, which Init does not load itself.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
        internal sealed class IfxInteropAPP {

            /// <summary>
            /// Signature identical to the IfxInteropCTC version, so IfxSys can forward its
            /// arguments unchanged.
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

            /// <summary>
            /// Signature identical to the IfxInteropCTC version; here the locale lookup comes from
            /// a separate DLL.
            /// </summary>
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

        /// <summary>
        /// Main CLI and ADO.NET support entry points in db2app.dll, called with the default Winapi
        /// convention. All return a short return code except nmpAllocMem, nmpFreeMem,
        /// nmp_md_DumpMsg, nmpCurrentInstall and CSCSendLogStatisticsADONET. The bare DLL name
        /// binds to the module Init loaded, so none of these should be called before Init.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
        internal sealed class Ifx32 {

            /// <summary>
            /// Standard CLI calls that take only a statement handle and return a code of the kind
            /// Init compares against RETCODE values.
            /// </summary>
            [DllImport("db2app.dll")]
            internal static extern short SQLCancel(IntPtr StatementHandle);

            [DllImport("db2app.dll")]
            internal static extern short SQLCloseCursor(IntPtr StatementHandle);

            /// <summary>
            /// The W entry points exchange UTF-16 text. As in the CLI standard, Value is either a
            /// caller-owned buffer or an integer carried in the pointer, and StringLength gives the
            /// buffer's length or a length code.
            /// </summary>
            [DllImport("db2app.dll", EntryPoint="SQLSetConnectAttrW")]
            internal static extern short SQLSetConnectAttrW(IntPtr ConnectionHandle, int Attribute, IntPtr Value, int StringLength);

            [DllImport("db2app.dll", EntryPoint="SQLGetConnectAttrW")]
            internal static extern short SQLGetConnectAttrW(IntPtr ConnectionHandle, int Attribute, IntPtr Value, int BufferLength, out int StringLength);

            /// <summary>
            /// The int is passed by reference, so the native side writes the 4-byte result straight
            /// into the caller's variable, and pcbInfoValue reports how many bytes it wrote.
            /// </summary>
            [DllImport("db2app.dll", EntryPoint = "SQLGetInfo", CallingConvention = CallingConvention.Winapi)]
            internal static extern short SQLGetInfo(IntPtr hdbc, short fInfoType, ref int rgbInfoValue, short cbInfoValueMax, out short pcbInfoValue);

            // SxS - using static resource to open in process memory, rgbInfoValue
            [DllImport("db2app.dll", EntryPoint = "SQLGetInfoW")]
            internal static extern short SQLGetInfoW(IntPtr hdbc, short fInfoType, IntPtr rgbInfoValue, short cbInfoValueMax, out short pcbInfoValue);

            // SxS - using static resource to open in process memory, rgbInfoValue
            [DllImport("db2app.dll", EntryPoint = "SQLGetInfoW")]
            internal static extern short SQLGetInfoW(IntPtr hdbc, short fInfoType, IntPtr rgbInfoValue, short cbInfoValueMax, int pcbInfoValue);

            /// <summary>
            /// Ends the connection on the handle; releasing the handle itself is a separate
            /// SQLFreeHandle call.
            /// </summary>
            [DllImport("db2app.dll")]
            internal static extern short SQLDisconnect(IntPtr ConnectionHandle);

            /// <summary>
            /// Option selects the CLI free action for the statement, such as closing the cursor,
            /// unbinding columns or resetting parameters.
            /// </summary>
            [DllImport("db2app.dll")]
            internal static extern short SQLFreeStmt(IntPtr StatementHandle, short Option);

            /// <summary>
            /// HandleType selects which kind of handle is released, even though the parameter is
            /// named StatementHandle.
            /// </summary>
            [DllImport("db2app.dll")]
            internal static extern short SQLFreeHandle(short HandleType, IntPtr StatementHandle);

            // SxS - using static resource to open in process memory, RowCount
            [DllImport("db2app.dll", EntryPoint = "SQLRowCount")]
            internal static extern short SQLRowCount(IntPtr StatementHandle, out int RowCount);

            // SxS - using static resource to open in process memory, StrLen_or_Ind
            [DllImport("db2app.dll", EntryPoint="SQLGetData")]
            internal static extern short SQLGetData(IntPtr StatementHandle, short ColumnNumber, short TargetType, IntPtr TargetValue, int BufferLength, out int StrLen_or_Ind);

            // SxS - using static resource to open in process memory, TargetValue
            [DllImport("db2app.dll", EntryPoint = "SQLBindCol")]
            internal static extern short SQLBindCol(IntPtr StatementHandle, short ColumnNumber, short TargetType, IntPtr TargetValue, int BufferLength, IntPtr StrLen_or_Ind);
            
            /// <summary>
            /// Advances the statement's cursor by one row set; columns bound with SQLBindCol
            /// receive the data.
            /// </summary>
            [DllImport("db2app.dll", EntryPoint = "SQLFetch")]
            internal static extern short SQLFetch(IntPtr StatementHandle);

            // SxS - using static resource to open in process memory, CharacterAttribute, NumericAttribute
            [DllImport("db2app.dll", EntryPoint = "SQLColAttributeW")]
            internal static extern short SQLColAttributeW(IntPtr StatementHandle, short ColumnNumber,
                short FieldIdentifier, IntPtr CharacterAttribute, short BufferLength, out short StringLength, 
                out int NumericAttribute);

            // SxS - using static resource to open in process memory, Value
            [DllImport("db2app.dll", EntryPoint = "SQLGetStmtAttrW")]
            internal static extern short SQLGetStmtAttrW(IntPtr StatementHandle, int Attribute, IntPtr Value, int BufferLength, out int StringLength);

            /// <summary>
            /// Moves to the statement's next result set; a no-data return code means none remain.
            /// </summary>
            [DllImport("db2app.dll")]
            internal static extern short SQLMoreResults(IntPtr StatementHandle);

            /// <summary>
            /// Commits or rolls back, as CompletionType selects, on an environment or connection
            /// handle chosen by HandleType.
            /// </summary>
            [DllImport("db2app.dll")]
            internal static extern short SQLEndTran(short HandleType, IntPtr Handle, short CompletionType);

            // SxS - using static resources for CatalogName, SchemaName, and TableName
            [DllImport("db2app.dll", EntryPoint="SQLPrimaryKeysW")]
            internal static extern short SQLPrimaryKeysW(IntPtr StatementHandle,
                                                         [In(), MarshalAs(UnmanagedType.LPWStr)] String CatalogName,
                                                         short NameLen1,
                                                         [In(), MarshalAs(UnmanagedType.LPWStr)] String SchemaName,
                                                         short NameLen2,
                                                         [In(), MarshalAs(UnmanagedType.LPWStr)] String TableName,
                                                         short NameLen3);

            // SxS - using static resources for CatalogName, SchemaName, ProcName, and ColumnName
            [DllImport("db2app.dll", EntryPoint="SQLProcedureColumnsW")]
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
            [DllImport("db2app.dll", EntryPoint="SQLExtendedProcedureColumnsW")]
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
            [DllImport("db2app.dll", EntryPoint="SQLStatisticsW")]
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
            [DllImport("db2app.dll", EntryPoint="SQLSpecialColumnsW")]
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
            [DllImport("db2app.dll", EntryPoint = "SQLConnectADONET")]
            unsafe internal static extern short SQLConnectADONET(IntPtr hEnv, out IntPtr phDbc, 
                IfxNmpSetiInfo* pSetiInfo, out IntPtr pXADone, ref IfxSQLConnectADONETParams pParams);

            // SxS - using static resource to open in process memory, pEnv, pMemPool
            [DllImport("db2app.dll", EntryPoint = "SQLInitializeADONET")]
            internal static extern short SQLInitializeADONET(out IntPtr phEnv, out IntPtr pMemPool,
                [In(), MarshalAs(UnmanagedType.LPWStr)] String wszInfo, int iInfoLen,
                ref IfxConnPool.IfxSQLInitializeADONETParams pSizes);

            /// <summary>
            /// Executes an already prepared statement and reports the rows affected through the out
            /// parameter.
            /// </summary>
            [DllImport("db2app.dll", EntryPoint = "SQLExecuteADONET")]
            // SxS - using static resources for RowsAffected
            internal static extern short SQLExecuteADONET(IntPtr hStmt, out Int32 iRowsAffected);

            // SxS - using static resources for the parameters
            [DllImport("db2app.dll", EntryPoint = "SQLExecDirectADONET")]
            unsafe internal static extern short SQLExecDirectADONET(IfxExecDirectParameters* pParam);

            // SxS - using static resources for RowsAffected, CursorType, and OutFlags
            [DllImport("db2app.dll", EntryPoint = "SQLMoreResultsADONET")]
            internal static extern short SQLMoreResultsADONET(IntPtr hStmt, Int32 bfCommandBehavior, Int32 iMaxRows,
                                                              out Int32 iRowsAffected, out Int32 pCursorType, out Int32 pbfOutFlags);

            // SxS - using static resources for the parameters
            [DllImport("db2app.dll", EntryPoint = "SQLPrepareADONET")]
            internal static extern short SQLPrepareADONET(IntPtr hStmt, [In(), MarshalAs(UnmanagedType.LPWStr)] String StatementText,
                                                                        Int32 bfCommandBehavior, Int32 commandTimeoutValue);
            
            // SxS - using static resources for OutputDD and ColInfoDD
            [DllImport("db2app.dll", EntryPoint = "SQLGetDataDescriptorADONET")]
            internal static extern short SQLGetDataDescriptorADONET(IntPtr hStmt, out IntPtr pOutputDD, out IntPtr pColInfoDD);

            // SxS - using static resources for StmtInfo, OutputDD, ColInfoDD, ParamInfoDD, and CursorName
            [DllImport("db2app.dll", EntryPoint = "SQLLatchStmtAndGetDDsADONET")]
            internal static extern short SQLLatchStmtAndGetDDsADONET(IntPtr hStmt, Int32 flags, out IntPtr pStmtInfo,
                out IntPtr pOutputDD, out IntPtr pColInfoDD, out IntPtr pParamInfoDD, out IntPtr ppszCursorName);

            /// <summary>
            /// Takes the pStmtInfo pointer that SQLLatchStmtAndGetDDsADONET wrote out, pairing the
            /// two calls around one use of a statement.
            /// </summary>
            [DllImport("db2app.dll", EntryPoint = "SQLUnlatchStmtADONET")]
            internal static extern short SQLUnlatchStmtADONET(IntPtr pStmtInfo);

            // SxS - using static resources for 
            // GetDataInfo, LocatorInfo, GetDataColMask, DataInfoList, ConvCB, ScratchBuffer, BigScratchBuffer, DataBufferSize, and DataBuffer
            [DllImport("db2app.dll", EntryPoint = "SQLFetchADONET")]
            unsafe internal static extern short SQLFetchADONET(IntPtr hStmt, out CLI_GETDATAINFO* pGetDataInfo,
                out CLIENT_LOCATOR_INFO* pLocatorInfo, out CLI_COLUMNMASK* pGetDataColMask, out db2UCDataInfoList* pDataInfoList,
                out Sqlocvcbx* pConvCB, out byte* pScratchBuffer, out byte* pBigScratchBuffer,
                out Int32 iDataBufferSize, out byte* pDataBuffer, Int32 iBlockForNRows);

            /// <summary>
            /// Takes only scalars by value. The same uiRowSetEXTDTAs argument also appears in
            /// SQLGetNextDataBufferADONET and SQLParseSqlcaADONET.
            /// </summary>
            [DllImport("db2app.dll", EntryPoint = "SQLFetchLobsADONET")]
            // Takes no addressed/unamanged resources
            unsafe internal static extern short SQLFetchLobsADONET(IntPtr hStmt, UInt32 uiRowSetEXTDTAs);

            // SxS - using static resources for DataBufferSize and DataBuffer
            [DllImport("db2app.dll", EntryPoint = "SQLGetNextDataBufferADONET")]
            unsafe internal static extern short SQLGetNextDataBufferADONET(IntPtr hStmt, Int32 siRowsetSize,
                out Int32 iDataBufferSize, out byte* pDataBuffer, UInt32 uiRowSetEXTDTAs);

            // SxS - using static resources for DataBufferSize and DataBuffer
            [DllImport("db2app.dll", EntryPoint = "SQLParseSqlcaADONET")]
            unsafe internal static extern short SQLParseSqlcaADONET(IntPtr hStmt, ref Int32 iDataBufferSize,
                ref byte* pDataBuffer, UInt32 uiRowSetEXTDTAs, Int32 IsEOF);
            
            
            // SxS - using static resources for pHStmt and pbfFlags
            [DllImport("db2app.dll", EntryPoint = "SQLAllocStmtADONET")]
            internal static extern short SQLAllocStmtADONET(IntPtr hDbc, Int32 fInternal, out IntPtr hStmt, out Int32 pbfFlags);

            // SxS - using static resource - SxS-public: buffer size is known
            [DllImport("db2app.dll", EntryPoint = "nmpAllocMem")]
            internal static extern Int32 nmpAllocMem(IntPtr pPool, Int32 iSize, ref IntPtr pBuffer);

            /// <summary>
            /// Takes the buffer pointer by value, the same kind of IntPtr that nmpAllocMem writes
            /// back through its ref parameter.
            /// </summary>
            [DllImport("db2app.dll", EntryPoint = "nmpFreeMem")]
            internal static extern void nmpFreeMem(IntPtr pBuffer);

            /// <summary>
            /// The string has no MarshalAs, so under the default Ansi CharSet it is passed as an
            /// ANSI string.
            /// </summary>
            [DllImport("db2app.dll", EntryPoint = "nmp_md_DumpMsg")]
            internal static extern void nmp_md_DumpMsg(String pszMsg);

            /// <summary>
            /// Init calls this once, with the default installed copy read from the registry and
            /// only when bIfxctc is false. Init traces the Int32 result and uses it for nothing
            /// else.
            /// </summary>
            [DllImport("db2app.dll", EntryPoint = "nmpCurrentInstall")]
            internal static extern Int32 nmpCurrentInstall(String szCurrentInstall);

            // SxS - using static resources for the parameters
            [DllImport("db2app.dll", EntryPoint = "nmpSetSetiInfo")]
            unsafe internal static extern short nmpSetSetiInfo(IntPtr hDbc, IfxNmpSetiInfo* pSetiInfo);

            // SxS - using static resources for szState, MessageText, and TextLength
            [DllImport("db2app.dll", EntryPoint = "SQLGetDiagRecADONET")]
            internal static extern short SQLGetDiagRecADONET(short HandleType, IntPtr Handle,
                short RecNumber, IntPtr szState, out Int32 NativeError,
                IntPtr MessageText, short BufferLength, out short TextLength, out Int32 RowNumber);

            // SxS - using static resources for DiagInfo, and StringLength2Ptr
            [DllImport("db2app.dll", EntryPoint = "SQLGetDiagFieldW")]
            internal static extern short SQLGetDiagFieldW(short fHandleType, IntPtr hHandle, short iRecNumber,
                                                          short fDiagIdentifier, IntPtr pDiagInfo, Int32 cbDiagInfoMax, out Int32 pcbDiagInfo);

            // SxS - using static resources parameter
            [DllImport("db2app.dll", EntryPoint="SQLFetchScrollADONET")]
            unsafe internal static extern short SQLFetchScrollADONET(IfxFetchScrollParameters* pParam);

            // SxS - using static resources parameter
            [DllImport("db2app.dll", EntryPoint = "SQLGetWorkingDataSetADONET")]
            unsafe internal static extern short SQLGetWorkingDataSetADONET(IfxGetWorkingDataSetParameters * pParam);

            // SxS - using static resource to open in process memory, FlowDDs
            [DllImport("db2app.dll", EntryPoint = "SQLGetFlowDDsADONET")]
            unsafe internal static extern short SQLGetFlowDDsADONET(IntPtr hStmt, DDValue* pFlowDDs);

            // SxS - using static resources for the parameter
            [DllImport("db2app.dll", EntryPoint = "SQLDeleteWcoADONET")]
            unsafe internal static extern short SQLDeleteWcoADONET(IfxDeleteWcoParameters* pParam);

            // SxS - using static resources for the parameters
            [DllImport("db2app.dll", EntryPoint = "SQLExecResultSetADONET")]
            unsafe internal static extern short SQLExecResultSetADONET(IfxExecResultSetParameters* pParam);

            // SxS - using static resources for the parameter
            [DllImport("db2app.dll", EntryPoint = "SQLStopBulkCopyADONET")]
            internal static extern short SQLStopBulkCopyADONET(IntPtr hStmt, Int32 iCommandTimeout, Int32 bWantCommit);

            // SxS - using static resources for the parameters
            [DllImport("db2app.dll",EntryPoint = "SQLBulkCopyOneRowADONET")]
            unsafe internal static extern short SQLBulkCopyOneRowADONET(IfxBulkCopyOneRowParameters* pParam);

            // SxS - using static resources for the parameters
            [DllImport("db2app.dll", EntryPoint = "SQLBulkCopyFirstRowADONET")]
            unsafe internal static extern short SQLBulkCopyFirstRowADONET(IfxBulkCopyFirstRowParameters* pParam);

            // SxS - using static resource to open in process memory, Value
            [DllImport("db2app.dll", EntryPoint = "SQLPutData")]
            internal static extern short SQLPutData(IntPtr hStmt, IntPtr rgbValue, Int32 cbValue);

            // SxS - using static resource to open in process memory, Value
            [DllImport("db2app.dll", EntryPoint = "SQLParamData")]
            internal static extern short SQLParamData(IntPtr hStmt, out IntPtr rgbValue);

            // SxS - using static resources for rowsAffected, cursorType, and outFlags
            [DllImport("db2app.dll", EntryPoint = "SQLParamDataADONET")]
            internal static extern short SQLParamDataADONET(IntPtr hStmt, out IntPtr rgbValue, out Int32 iRowsAffected, out Int32 pCursorType, out Int32 pbfOutFlags);

            // SxS - using static resource to open in process memory, DbRecord
            [DllImport("db2app.dll", EntryPoint = "SQLEnumerateLocalCatalogADONET")]
            internal static extern short SQLEnumerateLocalCatalogADONET(IntPtr hEnv, out IntPtr ppDbRecord);

            /// <summary>
            /// Takes by value the record pointer that SQLEnumerateLocalCatalogADONET writes out
            /// through ppDbRecord.
            /// </summary>
            [DllImport("db2app.dll", EntryPoint = "SQLEnumerateCleanupADONET")]
            internal static extern short SQLEnumerateCleanupADONET(IntPtr pDbRecords);

            [DllImport("db2app.dll", EntryPoint = "SQLClearDataInfoListADONET")]
            internal static extern short SQLClearDataInfoListADONET(IntPtr hStmt);

            /// <summary>
            /// Takes no arguments, so it acts on no particular handle.
            /// </summary>
            [DllImport("db2app.dll", EntryPoint="SQLStopTraceADONET")]
            internal static extern short SQLStopTraceADONET();

            /// <summary>
            /// msg goes out as an ANSI string under the default CharSet.
            /// </summary>
            [DllImport("db2app.dll", EntryPoint="SQLValidateAllMemADONET")]
            internal static extern short SQLValidateAllMemADONET(String msg);

            // SxS - using static resource to open in process memory, MemPool
            [DllImport("db2app.dll", EntryPoint="SQLAllocMemPoolADONET")]
            internal static extern short SQLAllocMemPoolADONET(out IntPtr ppMemPool);

            /// <summary>
            /// Despite the name ppMemPool, this takes by value the pool pointer that
            /// SQLAllocMemPoolADONET wrote through its out parameter.
            /// </summary>
            [DllImport("db2app.dll", EntryPoint="SQLFreeMemPoolADONET")]
            internal static extern short SQLFreeMemPoolADONET(IntPtr ppMemPool);

            // SxS - using static resource to open in process memory, CurrentFunctionPath
            [DllImport("db2app.dll", EntryPoint = "SQLGetCurrentFunctionPathADONET")]
            internal static extern short SQLGetCurrentFunctionPathADONET(IntPtr hStmt, out IntPtr ppCurrentFunctionPath);

            [DllImport("db2app.dll", EntryPoint = "SQLFreeLOBLocatorsADONET")]
            internal static extern short SQLFreeLOBLocatorsADONET(IntPtr hStmt);

            /// <summary>
            /// Each string is forced to ANSI (LPStr) and followed by its own length argument, so
            /// callers pass both the text and its count.
            /// </summary>
            [DllImport("db2app.dll", EntryPoint="SQLCreateDb")]
            internal static extern short SQLCreateDb( IntPtr hDbc, [In, MarshalAs(UnmanagedType.LPStr)] String szDsn, int cbDsn, [In, MarshalAs(UnmanagedType.LPStr)] String szCodeset, int cbCodeset, [In, MarshalAs(UnmanagedType.LPStr)] String szMode, int cbMode);

            /// <summary>
            /// pBindOpts has no MarshalAs but is still ANSI under the default CharSet, like
            /// pFileName.
            /// </summary>
            [DllImport("db2app.dll", EntryPoint="SQLCreatePkg")]
            internal static extern short SQLCreatePkg( IntPtr hDbc, [In, MarshalAs(UnmanagedType.LPStr)] String pFileName, int cbFileName, String pBindOpts, int cbBindOpts);

            /// <summary>
            /// Uses the same ANSI string plus length convention as SQLCreateDb.
            /// </summary>
            [DllImport("db2app.dll", EntryPoint="SQLDropDb")]
            internal static extern short SQLDropDb( IntPtr hDbc, [In, MarshalAs(UnmanagedType.LPStr)] String szDsn, int cbDsn);

            // SxS - using static resource to open in process memory, pszCodeset
            [DllImport("db2app.dll", EntryPoint = "SQLGetConnAttribsADONET")]
            internal static extern short SQLGetConnAttribsADONET(IntPtr hEnv,
                [In, MarshalAs(UnmanagedType.LPStr)] String pszDbName,
                [In, MarshalAs(UnmanagedType.LPStr)] String pszServer,
                [In, MarshalAs(UnmanagedType.LPStr)] String pszPort,
                ref ConnSettingsFromXmlConfig.IfxSQLGetConnAttribsADONETParams pParam);

            /// <summary>
            /// Takes by ref the same parameter block type that SQLGetConnAttribsADONET filled, so
            /// the caller passes back the struct it received.
            /// </summary>
            [DllImport("db2app.dll", EntryPoint = "SQLFreeConnAttribsADONET")]
            internal static extern short SQLFreeConnAttribsADONET(ref ConnSettingsFromXmlConfig.IfxSQLGetConnAttribsADONETParams pParam);

            // SxS - using static resource to open in process memory, pCLI_DbcInfoIn
            [DllImport("db2app.dll", EntryPoint = "CLI_CheckLicense")]
            internal static extern short CLI_CheckLicense([In, MarshalAs(UnmanagedType.LPStr)] String szLicenseFileName, IntPtr pDbcInfoIn);

            // SxS - using static resource to open in process memory, pszCfgFileName
            [DllImport("db2app.dll", EntryPoint = "SQLGetCfgFileName")]
            internal static extern short SQLGetCfgFileName(IntPtr pszCfgFileName, Int32 cbCfgFileName);

            /// <summary>
            /// The negotiated level is written to the out Int32; the short result is the call's
            /// return code.
            /// </summary>
            [DllImport("db2app.dll", EntryPoint = "GetNegotiatedSQLAMADONET")]
            internal static extern short GetNegotiatedSQLAMADONET(IntPtr hDbc, out Int32 pSQLAMLevel);
            
            // SxS - using static resource to open in process memory, pszGatewayVersion
            [DllImport("db2app.dll", EntryPoint = "GetGatewayVersionADONET")]
            internal static extern short GetGatewayVersionADONET(IntPtr hDbc, IntPtr pszGatewayVersion, Int32 cbGatewayVersion);

            // SxS - using static resource to open in process memory, Value
            [DllImport("db2app.dll", EntryPoint = "SQLGetEnvAttrW")]
            internal static extern short SQLGetEnvAttrW(IntPtr EnvHandle, Int32 Attribute, IntPtr Value, Int32 BufferLength, out Int32 StringLength);

            // send the native logging statistics
            [DllImport("db2app.dll", EntryPoint = "CSCSendLogStatisticsADONET")]
            internal static extern void CSCSendLogStatisticsADONET();
        }

        /// <summary>
        /// Dispatches code-page conversion to one of two native bindings by reading
        /// IfxInterop.bIfxctc on every call.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
        internal sealed class IfxSys {
            
            /// <summary>
            /// Forwards every argument unchanged and returns the native result as is. Nothing is
            /// checked or pinned here, so the caller keeps that duty.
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
                // While bIfxctc is false, including before Init has run, the db2sys.dll binding is
                // used; otherwise the Cdecl import from db2app.dll is used.
                if (!(IfxInterop.bIfxctc))
                {
                    return IfxInteropAPP.sqlocpcv( ppucInput,
                                                   uInputLen,
                                                   uSourceCP,
                                                   uTargetCP,
                                                   uConvMethod,
                                                   pConvCB,
                                                   pfSubstitue );
                }
                else
                {
                    return IfxInteropCTC.sqlocpcv( ppucInput,
                                                   uInputLen,
                                                   uSourceCP,
                                                   uTargetCP,
                                                   uConvMethod,
                                                   pConvCB,
                                                   pfSubstitue );
                }
            }

        }

        /// <summary>
        /// Applies the same dispatch rule as IfxSys, here to language lookup by locale id.
        /// </summary>
        [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
        internal sealed class IfxLocale {
            
            /// <summary>
            /// Returns the native pointer unchanged; the caller reads whatever it points to.
            /// </summary>
            internal static IntPtr sqloGetNormalizedLangFromLangId( short lcid)
            {
                // False selects the db2locale.dll binding and true selects the db2app.dll binding,
                // read fresh on each call.
                if (!(IfxInterop.bIfxctc))
                {
                    return IfxInteropAPP.sqloGetNormalizedLangFromLangId(lcid);
                }
                else
                {
                    return IfxInteropCTC.sqloGetNormalizedLangFromLangId(lcid);
                }
            }
        }
    }
}
