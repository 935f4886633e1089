/*
 * Assigns each traced provider member a fixed trace identifier, and defines the type codes, probe
 * values, directions and scope kinds passed with those identifiers to DB2Trace. Each identifier is
 * a uint constant formed at compile time from one of two DB2Trace base constants plus a TraceID
 * entry. Nothing here holds state or runs; callers only pass the constant. The static classes
 * group identifiers by the provider type whose TraceID entries they use, whatever the class names
 * say. Const values are copied into the code that uses them, so an edit takes effect only when
 * that code is recompiled.
 */
namespace IBM.Data.DB2
{
    // Trace identifier tables and trace argument codes used by the DB2Trace calls across the
    // provider.
    //
    // An identifier is an ecfid: DB2Trace.cNMP_API_ECFID (public API member) or
    // DB2Trace.cNMP_FNC_ECFID (internal, private or protected member) plus the TraceID constant
    // of the traced member, so the function id DB2Trace takes from the low 16 bits indexes that
    // member's name in TraceID.TraceStr. Members traced under one identifier (overloads, a getter
    // and its setter's exit, explicit interface implementations) share the entry TraceID has for
    // them.
    //
    // Type codes are the ones DB2Trace.PDFixUp and the native nmpPD* routines read: 1 pointer,
    // 4 bytes or characters, 6 string (sent as 4), 13 integer, 34 boolean, 35 floating point.
    // PDFixUp replaces the code of any value that is not a string, so for objects the code only
    // has to be valid.

    /// <summary>
    /// DB2ConnectionStringBuilder and DB2ConnectionStringBuilderConverter members. The indexer is
    /// traced under This.get/This.set, ConnectionLifetime under ConnectLifeTime, and TraceAllParms (the
    /// values Authentication and ClientEncAlg check against each other) under the builder itself.
    /// </summary>
    internal static class DB2TraceId {
        /// <summary>
        /// Every identifier in this class uses the API base except the last six, Reset through the
        /// converter's ConvertTo, which use the FNC base. The constructor entry opens the list and
        /// is reused further down by TraceAllParms. Keeping the entries grouped by base makes it
        /// easier to check, when a member's visibility changes, which base its identifier should
        /// use.
        /// </summary>
        internal const uint TraceDB2ConnectionStringBuilderClass_DB2ConnectionStringBuilder = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_DB2ConnectionStringBuilder;
        /// <summary>
        /// A sum of two uint constants is itself a constant expression, and C# checks it at compile
        /// time. If a base plus a TraceID entry went past uint.MaxValue, the build would fail
        /// instead of wrapping around. So no identifier in this document can quietly collapse into
        /// a small number or collide with another through overflow.
        /// </summary>
        internal const uint TraceDB2ConnectionStringBuilderClass_Item_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_This_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_Item_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_This_set;
        /// <summary>
        /// Each builder property has separate TraceID entries for its getter and setter, ending in
        /// _get and _set. The identifier names end in _Get and _Set to match, so a trace record
        /// shows which accessor ran, not just which property. Database and DBName, further down,
        /// also have entries of their own, so the two properties stay apart in a trace.
        /// </summary>
        internal const uint TraceDB2ConnectionStringBuilderClass_Database_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Database_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_Database_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Database_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_UserID_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_UserID_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_UserID_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_UserID_set;
        /// <summary>
        /// Password has identifiers like any other property. Whether its value reaches the trace
        /// depends on what the property passes to DB2Trace beside the identifier, not on anything
        /// declared here. The same holds for NewPWD, WalletPwd and the other password-like
        /// properties below.
        /// </summary>
        internal const uint TraceDB2ConnectionStringBuilderClass_Password_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Password_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_Password_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Password_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_Server_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Server_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_Server_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Server_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_Pooling_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Pooling_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_Pooling_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Pooling_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_MinPoolSize_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_MinPoolSize_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_MinPoolSize_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_MinPoolSize_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_MaxPoolSize_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_MaxPoolSize_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_MaxPoolSize_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_MaxPoolSize_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_ConnectionReset_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ConnectionReset_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_ConnectionReset_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ConnectionReset_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_ConnectionLifetime_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ConnectLifeTime_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_ConnectionLifetime_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ConnectLifeTime_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_Enlist_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Enlist_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_Enlist_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Enlist_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_PersistSecurityInfo_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_PersistSecurityInfo_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_PersistSecurityInfo_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_PersistSecurityInfo_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_ConnStrPwdEncrypt_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ConnStrPwdEncrypt_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_ConnStrPwdEncrypt_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ConnStrPwdEncrypt_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_EnsureDefaultDFRM_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_EnsureDefaultDFRM_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_EnsureDefaultDFRM_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_EnsureDefaultDFRM_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_ConnectTimeout_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ConnectTimeout_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_ConnectTimeout_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ConnectTimeout_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_QueryTimeout_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_QueryTimeout_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_QueryTimeout_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_QueryTimeout_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_IsolationLevel_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_IsolationLevel_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_IsolationLevel_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_IsolationLevel_set;
        /// <summary>
        /// CurrentSchema, CLISchema and SysSchema each take their own pair of entries, so a trace
        /// names the exact schema property that was read or set. SchemaList and LibraryList further
        /// down also have pairs of their own.
        /// </summary>
        internal const uint TraceDB2ConnectionStringBuilderClass_CurrentSchema_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_CurrentSchema_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_CurrentSchema_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_CurrentSchema_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_CLISchema_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_CLISchema_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_CLISchema_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_CLISchema_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_SysSchema_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_SysSchema_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_SysSchema_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_SysSchema_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_DBName_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_DBName_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_DBName_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_DBName_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_TableType_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_TableType_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_TableType_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_TableType_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_SchemaList_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_SchemaList_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_SchemaList_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_SchemaList_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_LibraryList_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_LibraryList_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_LibraryList_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_LibraryList_set;
        /// <summary>
        /// MapDate, MapTime and MapTimestamp are three independent get and set pairs. Tracing one
        /// of them says nothing about the other two, since each property passes its own identifier.
        /// </summary>
        internal const uint TraceDB2ConnectionStringBuilderClass_MapDate_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_MapDate_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_MapDate_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_MapDate_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_MapTime_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_MapTime_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_MapTime_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_MapTime_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_MapTimestamp_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_MapTimestamp_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_MapTimestamp_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_MapTimestamp_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_StaticLatch_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_StaticLatch_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_StaticLatch_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_StaticLatch_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_Graphic_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Graphic_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_Graphic_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Graphic_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_ConvertToLong_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ConvertToLong_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_ConvertToLong_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ConvertToLong_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_Authentication_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Authentication_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_Authentication_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Authentication_set;
        internal const uint TraceAllParms = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_DB2ConnectionStringBuilder;
        internal const uint TraceDB2ConnectionStringBuilderClass_Instance_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Instance_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_Instance_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Instance_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_Interrupt_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Interrupt_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_Interrupt_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Interrupt_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_ServerType_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ServerType_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_ServerType_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ServerType_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_HostVarParameters_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_HostVarParameters_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_HostVarParameters_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_HostVarParameters_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_ClientEncAlg_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ClientEncAlg_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_ClientEncAlg_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ClientEncAlg_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_DelimIdent_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_DelimIdent_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_DelimIdent_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_DelimIdent_set;
        /// <summary>
        /// The lowercase-led names from executionMode down to repositoryRequired copy the TraceID
        /// entry names exactly, case included. These initializers refer to the entries by name, so
        /// renaming or removing an entry in TraceID breaks the build on each line that uses it.
        /// </summary>
        internal const uint TraceDB2ConnectionStringBuilderClass_executionMode_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_executionMode_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_executionMode_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_executionMode_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_captureMode_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_captureMode_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_captureMode_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_captureMode_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_pureQueryXML_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_pureQueryXML_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_pureQueryXML_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_pureQueryXML_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_traceFile_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_traceFile_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_traceFile_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_traceFile_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_allowDynamicSQL_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_allowDynamicSQL_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_allowDynamicSQL_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_allowDynamicSQL_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_capturedOnly_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_capturedOnly_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_capturedOnly_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_capturedOnly_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_enableDynamicSQLReplacement_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_enableDynamicSQLReplacement_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_enableDynamicSQLReplacement_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_enableDynamicSQLReplacement_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_maxNonParmSQL_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_maxNonParmSQL_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_maxNonParmSQL_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_maxNonParmSQL_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_sqlLiteralSubstitution_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_sqlLiteralSubstitution_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_sqlLiteralSubstitution_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_sqlLiteralSubstitution_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_traceLevel_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_traceLevel_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_traceLevel_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_traceLevel_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_propertiesGroupId_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_propertiesGroupId_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_propertiesGroupId_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_propertiesGroupId_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_pureQueryXmlRepository_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_pureQueryXmlRepository_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_pureQueryXmlRepository_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_pureQueryXmlRepository_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_repositoryRequired_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_repositoryRequired_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_repositoryRequired_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_repositoryRequired_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_CodePage_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_CodePage_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_CodePage_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_CodePage_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_WalletID_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_WalletID_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_WalletID_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_WalletID_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_WalletPwd_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_WalletPwd_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_WalletPwd_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_WalletPwd_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_TrustedContextSystemUserID_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_TrustedContextSystemUserID_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_TrustedContextSystemUserID_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_TrustedContextSystemUserID_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_TrustedContextSystemPassword_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_TrustedContextSystemPassword_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_TrustedContextSystemPassword_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_TrustedContextSystemPassword_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_TrustedContextUserRegistryName_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_TrustedContextUserRegistryName_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_TrustedContextUserRegistryName_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_TrustedContextUserRegistryName_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_Security_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Security_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_Security_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Security_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_SSLClientKeystoredb_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_SSLClientKeystoredb_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_SSLClientKeystoredb_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_SSLClientKeystoredb_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_SSLClientKeystash_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_SSLClientKeystash_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_SSLClientKeystash_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_SSLClientKeystash_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_SSLClientLabel_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_SSLClientLabel_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_SSLClientLabel_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_SSLClientLabel_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_SSLClientKeystoreDBPassword_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_SSLClientKeystoreDBPassword_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_SSLClientKeystoreDBPassword_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_SSLClientKeystoreDBPassword_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_ConcurrentAccessResolution_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ConcurrentAccessResolution_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_ConcurrentAccessResolution_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ConcurrentAccessResolution_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_StatementConcentrator_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_StatementConcentrator_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_StatementConcentrator_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_StatementConcentrator_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_DisableCursorHold_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_DisableCursorHold_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_DisableCursorHold_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_DisableCursorHold_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_RetrieveXmlInBinaryFormat_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_RetrieveXmlInBinaryFormat_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_RetrieveXmlInBinaryFormat_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_RetrieveXmlInBinaryFormat_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_SkipSynonymProcessing_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_SkipSynonymProcessing_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_SkipSynonymProcessing_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_SkipSynonymProcessing_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_DB2Explain_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_DB2Explain_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_DB2Explain_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_DB2Explain_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_ClientAccountingString_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ClientAccountingString_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_ClientAccountingString_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ClientAccountingString_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_ClientApplicationName_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ClientApplicationName_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_ClientApplicationName_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ClientApplicationName_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_ClientUserID_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ClientUserID_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_ClientUserID_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ClientUserID_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_ClientWorkstationName_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ClientWorkstationName_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_ClientWorkstationName_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ClientWorkstationName_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_ProgramId_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ProgramId_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_ProgramId_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ProgramId_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_ProgramName_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ProgramName_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_ProgramName_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ProgramName_set;
        /// <summary>
        /// SessionTimeZone appears with its set identifier only. A getter traced in this class
        /// would need a matching _get entry in TraceID before an identifier could be declared for
        /// it.
        /// </summary>
        internal const uint TraceDB2ConnectionStringBuilderClass_SessionTimeZone_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_SessionTimeZone_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_CurrentSQLID_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_CurrentSQLID_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_CurrentSQLID_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_CurrentSQLID_set;
        /// <summary>
        /// Here the set identifier comes before the get one. Declaration order has no effect on
        /// const values, which come only from their initializers, so the two lines could be swapped
        /// without changing any traced record.
        /// </summary>
        internal const uint TraceDB2ConnectionStringBuilderClass_FitHighPrecisionType_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_FitHighPrecisionType_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_FitHighPrecisionType_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_FitHighPrecisionType_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_TargetPrincipal_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_TargetPrincipal_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_TargetPrincipal_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_TargetPrincipal_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_RetryParameterBindingOnError_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_RetryParameterBindingOnError_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_RetryParameterBindingOnError_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_RetryParameterBindingOnError_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_ConnectNodeNumber_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ConnectNodeNumber_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_ConnectNodeNumber_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ConnectNodeNumber_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_CurrentPackageSet_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_CurrentPackageSet_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_CurrentPackageSet_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_CurrentPackageSet_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_NewPWD_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_NewPWD_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_NewPWD_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_NewPWD_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_EnableEFCaseSensitivity_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_EnableEFCaseSensitivity_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_EnableEFCaseSensitivity_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_EnableEFCaseSensitivity_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_ClientCorrelationToken_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ClientCorrelationToken_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_ClientCorrelationToken_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ClientCorrelationToken_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_CurrentFunctionPath_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_CurrentFunctionPath_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_CurrentFunctionPath_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_CurrentFunctionPath_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_SSLServerCertificate_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_SSLServerCertificate_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_SSLServerCertificate_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_SSLServerCertificate_set;
        /// <summary>
        /// C# names are case-sensitive, so each entry must be spelled exactly as TraceID spells it.
        /// Db2dumpSQLCodes and Db2DumpSQLCodesInterval differ in the case of the d, and their
        /// identifier names keep that difference.
        /// </summary>
        internal const uint TraceDB2ConnectionStringBuilderClass_Db2dumpSQLCodes_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Db2dumpSQLCodes_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_Db2dumpSQLCodes_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Db2dumpSQLCodes_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_Db2DumpSQLCodesInterval_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Db2DumpSQLCodesInterval_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_Db2DumpSQLCodesInterval_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Db2DumpSQLCodesInterval_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_FetchBufferSize_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_FetchBufferSize_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_FetchBufferSize_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_FetchBufferSize_set;
        internal const uint TraceDB2ConnectionStringBuilderClass_TLSVersion_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_TLSVersion_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_TLSVersion_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_TLSVersion_set;
        /// <summary>
        /// From Remove to Clear the identifiers are single entries, not get and set pairs.
        /// IsFixedSize, Keys and Values have a get entry only. All of them still use the API base,
        /// like the property pairs above.
        /// </summary>
        internal const uint TraceDB2ConnectionStringBuilderClass_Remove = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Remove;
        internal const uint TraceDB2ConnectionStringBuilderClass_ShouldSerialize = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ShouldSerialize;
        internal const uint TraceDB2ConnectionStringBuilderClass_TryGetValue = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_TryGetValue;
        internal const uint TraceDB2ConnectionStringBuilderClass_IsFixedSize_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_IsFixedSize_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_Keys_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Keys_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_Values_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Values_get;
        internal const uint TraceDB2ConnectionStringBuilderClass_ContainsKey = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_ContainsKey;
        internal const uint TraceDB2ConnectionStringBuilderClass_Clear = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Clear;
        /// <summary>
        /// Reset, PerformAction and GetIndex switch to the FNC base. Putting a member under the
        /// wrong base still compiles, because it only changes which constant is added to the same
        /// entry. Only reading the trace shows the mistake, so a new identifier's base should be
        /// chosen together with the member's visibility.
        /// </summary>
        internal const uint TraceDB2ConnectionStringBuilderClass_Reset = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_Reset;
        internal const uint TraceDB2ConnectionStringBuilderClass_PerformAction = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_PerformAction;
        internal const uint TraceDB2ConnectionStringBuilderClass_GetIndex = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilder_GetIndex;
        /// <summary>
        /// The converter's three identifiers sit in the builder's class but take entries with the
        /// converter's own prefix. CanConvertTo and ConvertTo are traced under the FNC base, as the
        /// converter's constructor is.
        /// </summary>
        internal const uint TraceDB2ConnectionStringBuilderConverterClass_DB2ConnectionStringBuilderConverter = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilderConverter_DB2ConnectionStringBuilderConverter;
        internal const uint TraceDB2ConnectionStringBuilderConverterClass_CanConvertTo = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilderConverter_CanConvertTo;
        internal const uint TraceDB2ConnectionStringBuilderConverterClass_ConvertTo = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnectionStringBuilderConverter_ConvertTo;
    }

    /// <summary>
    /// DB2DataReader members. Trailing underscores mark overloads: GetXmlSchemaSet____ and _____ are
    /// the Int64 and DB2XsrObjectId overloads (TraceStr GetXmlSchemaSet1 and 2), GetXmlSchemaSetOrCollection_
    /// and __ likewise, GetXmlReader___ and GetStream___ the internal forms (GetXmlReader1, GetStream2);
    /// DB2DataReaderSimple is the descriptor-based constructor (DB2DataReader2) and ___dtor the finalizer.
    /// </summary>
    internal static class DB2PerfDataId {
        /// <summary>
        /// Every constant in this class is built from a SQLT_NMP_DB2DataReader_ entry, whatever the
        /// class name suggests. The first pair, BlockForNRows get and set, uses the API base. The
        /// CacheDataExceptionAsNull pair that follows uses the FNC base, so these two reader
        /// properties are traced as different kinds of member.
        /// </summary>
        internal const uint TraceDB2DataReader_BlockForNRows_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_BlockForNRows_get;
        internal const uint TraceDB2DataReader_BlockForNRows_Set = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_BlockForNRows_set;
        internal const uint TraceDB2DataReader_CacheDataExceptionAsNull_Get = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_CacheDataExceptionAsNull_get;
        internal const uint TraceDB2DataReader_CacheDataExceptionAsNull_Set = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_CacheDataExceptionAsNull_set;
        /// <summary>
        /// The two constructors take different entries, DB2DataReader and DB2DataReader2, so a
        /// trace shows which construction path built the reader. The finalizer takes the x-prefixed
        /// entry.
        /// </summary>
        internal const uint TraceDB2DataReader_DB2DataReader = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_DB2DataReader;
        internal const uint TraceDB2DataReader_DB2DataReaderSimple = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_DB2DataReader2;
        internal const uint TraceDB2DataReader___dtor = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_xDB2DataReader;
        /// <summary>
        /// Fetch, FirstResult and FetchPage are traced under the FNC base. Read and NextResult,
        /// with their Async forms, use the API base. Each Async form has an entry of its own rather
        /// than sharing the synchronous one, so the two calling styles stay apart in a trace.
        /// </summary>
        internal const uint TraceDB2DataReader_Fetch = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_Fetch;
        internal const uint TraceDB2DataReader_FirstResult = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_FirstResult;
        internal const uint TraceDB2DataReader_FetchPage = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_FetchPage;
        internal const uint TraceDB2DataReader_Read = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_Read;
        internal const uint TraceDB2DataReader_ReadAsync = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_ReadAsync;
        internal const uint TraceDB2DataReader_NextResult = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_NextResult;
        internal const uint TraceDB2DataReader_NextResultAsync = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_NextResultAsync;
        internal const uint TraceDB2DataReader_BuildMetaDataInfo = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_BuildMetaDataInfo;
        internal const uint TraceDB2DataReader_GetSchemaTable = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetSchemaTable;
        internal const uint TraceDB2DataReader_RetrieveKeyInfo = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_RetrieveKeyInfo;
        /// <summary>
        /// The reader's state getters use the API base. Each takes a _get entry, except HasRows
        /// below.
        /// </summary>
        internal const uint TraceDB2DataReader_IsClosed_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_IsClosed_get;
        internal const uint TraceDB2DataReader_RecordsAffected_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_RecordsAffected_get;
        internal const uint TraceDB2DataReader_Depth_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_Depth_get;
        internal const uint TraceDB2DataReader_FieldCount_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_FieldCount_get;
        /// <summary>
        /// HasRows is the one getter in this class whose TraceID entry has no _get suffix. The
        /// identifier name still ends in _Get, so search TraceID by the entry named in the
        /// initializer, not by the identifier's name.
        /// </summary>
        internal const uint TraceDB2DataReader_HasRows_Get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_HasRows;
        internal const uint TraceDB2DataReader_Close = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_Close;
        /// <summary>
        /// CloseSP has its own entry under the FNC base, apart from the public Close just above.
        /// </summary>
        internal const uint TraceDB2DataReader_CloseSP = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_CloseSP;
        /// <summary>
        /// These two identifiers use the same Dispose entry but different bases. They show the same
        /// member name and still stay distinct constants, as long as the two base constants differ.
        /// Only then can a switch use both as case labels.
        /// </summary>
        internal const uint TraceDB2DataReader_System_IDisposable_Dispose = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_Dispose;
        internal const uint TraceDB2DataReader_Dispose = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_Dispose;
        /// <summary>
        /// MaterializeDataAndClose is traced as an internal function with its own entry, apart from
        /// Close and Dispose.
        /// </summary>
        internal const uint TraceDB2DataReader_MaterializeDataAndClose = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_MaterializeDataAndClose;
        internal const uint TraceDB2DataReader_GetDataTypeName = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDataTypeName;
        internal const uint TraceDB2DataReader_GetEnumerator = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetEnumerator;
        internal const uint TraceDB2DataReader_GetFieldType = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetFieldType;
        internal const uint TraceDB2DataReader_GetName = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetName;
        internal const uint TraceDB2DataReader_GetOrdinal = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetOrdinal;
        /// <summary>
        /// SetValue, like every Set identifier in this class, uses the FNC base. GetValues,
        /// GetDB2Value, GetDB2Values and IsDBNull have no Set counterpart here.
        /// </summary>
        internal const uint TraceDB2DataReader_GetValue = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetValue;
        internal const uint TraceDB2DataReader_SetValue = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetValue;
        internal const uint TraceDB2DataReader_GetValues = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetValues;
        internal const uint TraceDB2DataReader_GetDB2Value = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2Value;
        internal const uint TraceDB2DataReader_GetDB2Values = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2Values;
        internal const uint TraceDB2DataReader_IsDBNull = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_IsDBNull;
        /// <summary>
        /// From GetByte down to SetChars the lines follow one rule: every Get identifier uses the
        /// API base and every Set identifier the FNC base. Most appear as Get and Set pairs.
        /// GetString with GetDB2String, and GetBytes with GetDB2Binary and GetDB2RowId, list their
        /// getters before their setters.
        /// </summary>
        internal const uint TraceDB2DataReader_GetByte = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetByte;
        internal const uint TraceDB2DataReader_SetByte = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetByte;
        internal const uint TraceDB2DataReader_GetChar = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetChar;
        internal const uint TraceDB2DataReader_SetChar = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetChar;
        internal const uint TraceDB2DataReader_GetInt16 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetInt16;
        internal const uint TraceDB2DataReader_SetInt16 = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetInt16;
        internal const uint TraceDB2DataReader_GetDB2Int16 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2Int16;
        internal const uint TraceDB2DataReader_SetDB2Int16 = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDB2Int16;
        internal const uint TraceDB2DataReader_GetInt32 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetInt32;
        internal const uint TraceDB2DataReader_SetInt32 = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetInt32;
        internal const uint TraceDB2DataReader_GetDB2Int32 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2Int32;
        internal const uint TraceDB2DataReader_SetDB2Int32 = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDB2Int32;
        internal const uint TraceDB2DataReader_GetInt64 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetInt64;
        internal const uint TraceDB2DataReader_SetInt64 = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetInt64;
        internal const uint TraceDB2DataReader_GetDB2Int64 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2Int64;
        internal const uint TraceDB2DataReader_SetDB2Int64 = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDB2Int64;
        internal const uint TraceDB2DataReader_GetBoolean = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetBoolean;
        internal const uint TraceDB2DataReader_SetBoolean = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetBoolean;
        internal const uint TraceDB2DataReader_GetFloat = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetFloat;
        internal const uint TraceDB2DataReader_SetFloat = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetFloat;
        /// <summary>
        /// GetDB2Real and GetDB2Real370 take different entries, so a trace tells the two
        /// floating-point forms apart. Their setters are separate entries under the FNC base too.
        /// </summary>
        internal const uint TraceDB2DataReader_GetDB2Real = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2Real;
        internal const uint TraceDB2DataReader_SetDB2Real = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDB2Real;
        internal const uint TraceDB2DataReader_GetDB2Real370 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2Real370;
        internal const uint TraceDB2DataReader_SetDB2Real370 = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDB2Real370;
        internal const uint TraceDB2DataReader_GetDate = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDate;
        internal const uint TraceDB2DataReader_SetDate = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDate;
        internal const uint TraceDB2DataReader_GetDB2Date = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2Date;
        internal const uint TraceDB2DataReader_SetDB2Date = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDB2Date;
        internal const uint TraceDB2DataReader_GetDateTime = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDateTime;
        internal const uint TraceDB2DataReader_SetDateTime = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDateTime;
        internal const uint TraceDB2DataReader_GetDateTimeOffset = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDateTimeOffset;
        internal const uint TraceDB2DataReader_SetDateTimeOffset = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDateTimeOffset;
        /// <summary>
        /// The timestamp accessors come in four pairs, for DB2TimeStamp, DB2DateTime,
        /// DB2TimeStampOffset and the DateTimeOffset pair above them. Each has its own entry, so a
        /// trace records the exact accessor used even where the values are alike.
        /// </summary>
        internal const uint TraceDB2DataReader_GetDB2TimeStamp = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2TimeStamp;
        internal const uint TraceDB2DataReader_SetDB2TimeStamp = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDB2TimeStamp;
        internal const uint TraceDB2DataReader_GetDB2DateTime = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2DateTime;
        internal const uint TraceDB2DataReader_SetDB2DateTime = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDB2DateTime;
        internal const uint TraceDB2DataReader_GetDB2TimeStampOffset = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2TimeStampOffset;
        internal const uint TraceDB2DataReader_SetDB2TimeStampOffset = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDB2TimeStampOffset;
        internal const uint TraceDB2DataReader_GetDecimal = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDecimal;
        internal const uint TraceDB2DataReader_SetDecimal = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDecimal;
        internal const uint TraceDB2DataReader_GetDB2Decimal = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2Decimal;
        internal const uint TraceDB2DataReader_SetDB2Decimal = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDB2Decimal;
        internal const uint TraceDB2DataReader_GetDB2DecimalFloat = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2DecimalFloat;
        internal const uint TraceDB2DataReader_SetDB2DecimalFloat = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDB2DecimalFloat;
        internal const uint TraceDB2DataReader_GetDouble = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDouble;
        internal const uint TraceDB2DataReader_SetDouble = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDouble;
        internal const uint TraceDB2DataReader_GetDB2Double = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2Double;
        internal const uint TraceDB2DataReader_SetDB2Double = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDB2Double;
        internal const uint TraceDB2DataReader_GetGuid = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetGuid;
        internal const uint TraceDB2DataReader_SetGuid = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetGuid;
        internal const uint TraceDB2DataReader_GetString = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetString;
        internal const uint TraceDB2DataReader_GetDB2String = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2String;
        internal const uint TraceDB2DataReader_SetString = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetString;
        internal const uint TraceDB2DataReader_SetDB2String = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDB2String;
        internal const uint TraceDB2DataReader_GetTime = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetTime;
        internal const uint TraceDB2DataReader_SetTime = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetTime;
        internal const uint TraceDB2DataReader_GetDB2Time = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2Time;
        internal const uint TraceDB2DataReader_SetDB2Time = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDB2Time;
        internal const uint TraceDB2DataReader_GetTimeSpan = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetTimeSpan;
        internal const uint TraceDB2DataReader_SetTimeSpan = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetTimeSpan;
        internal const uint TraceDB2DataReader_GetBytes = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetBytes;
        internal const uint TraceDB2DataReader_GetDB2Binary = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2Binary;
        internal const uint TraceDB2DataReader_GetDB2RowId = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2RowId;
        internal const uint TraceDB2DataReader_SetBytes = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetBytes;
        internal const uint TraceDB2DataReader_SetDB2Binary = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDB2Binary;
        internal const uint TraceDB2DataReader_GetChars = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetChars;
        /// <summary>
        /// The public GetXmlReader uses the API base. The internal GetXmlReader___ below uses the
        /// FNC base with the separate GetXmlReader1 entry.
        /// </summary>
        internal const uint TraceDB2DataReader_GetXmlReader = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetXmlReader;
        internal const uint TraceDB2DataReader_SetChars = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetChars;
        /// <summary>
        /// GetXmlSaxReader, GetXmlReader___ and GetStream___, like the three
        /// GetXmlSchemaSetOrCollection forms at the end, are Get identifiers under the FNC base,
        /// unlike the getters above them.
        /// </summary>
        internal const uint TraceDB2DataReader_GetXmlSaxReader = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetXmlSaxReader;
        internal const uint TraceDB2DataReader_GetXmlReader___ = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetXmlReader1;
        /// <summary>
        /// Digits in entry names do not follow underscore counts. Three underscores map to
        /// GetXmlReader1 above and to GetStream2 here. Four and five underscores map to
        /// GetXmlSchemaSet1 and GetXmlSchemaSet2.
        /// </summary>
        internal const uint TraceDB2DataReader_GetStream___ = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetStream2;
        internal const uint TraceDB2DataReader_GetStream = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetStream;
        internal const uint TraceDB2DataReader_GetDB2Xml = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2Xml;
        internal const uint TraceDB2DataReader_SetDB2Xml = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_SetDB2Xml;
        internal const uint TraceDB2DataReader_GetDB2Blob = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2Blob;
        internal const uint TraceDB2DataReader_GetDB2Clob = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2Clob;
        /// <summary>
        /// The three GetXmlSchemaSet overloads each have an entry of their own, so a trace shows
        /// which overload ran. All three use the API base.
        /// </summary>
        internal const uint TraceDB2DataReader_GetXmlSchemaSet = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetXmlSchemaSet;
        internal const uint TraceDB2DataReader_GetXmlSchemaSet____ = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetXmlSchemaSet1;
        internal const uint TraceDB2DataReader_GetXmlSchemaSet_____ = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetXmlSchemaSet2;
        internal const uint TraceDB2DataReader_GetDB2XsrObjectId = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetDB2XsrObjectId;
        /// <summary>
        /// These mirror the GetXmlSchemaSet trio under the FNC base. Their entries are the
        /// unnumbered one, then 1 and 2, in the same order as the underscores grow.
        /// </summary>
        internal const uint TraceDB2DataReader_GetXmlSchemaSetOrCollection = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetXmlSchemaSetOrCollection;
        internal const uint TraceDB2DataReader_GetXmlSchemaSetOrCollection_ = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetXmlSchemaSetOrCollection1;
        internal const uint TraceDB2DataReader_GetXmlSchemaSetOrCollection__ = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataReader_GetXmlSchemaSetOrCollection2;
    }

    /// <summary>
    /// DB2ConnPoolWrapper and DB2ConnWrapper (DBC_) members.
    /// </summary>
    internal static class DB2TraceFileFunctionIds {
        /// <summary>
        /// Every constant in this class uses the FNC base. The pool wrapper's ten identifiers come
        /// first, and the connection wrapper's five, named with DBC_, follow.
        /// </summary>
        internal const uint DB2ConnPoolWrapper_DB2ConnPoolWrapper = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnPoolWrapper_DB2ConnPoolWrapper;
        /// <summary>
        /// Finalize takes the x-prefixed entry, the same pattern DB2DataReader's ___dtor uses.
        /// </summary>
        internal const uint DB2ConnPoolWrapper_Finalize = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnPoolWrapper_xDB2ConnPoolWrapper;
        internal const uint DB2ConnPoolWrapper_UpdatePool = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnPoolWrapper_UpdatePool;
        internal const uint DB2ConnPoolWrapper_FindConnWrapperWithSameXID = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnPoolWrapper_FindConnWrapperWithSameXID;
        internal const uint DB2ConnPoolWrapper_LockPool = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnPoolWrapper_LockPool;
        internal const uint DB2ConnPoolWrapper_UnlockPool = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnPoolWrapper_UnlockPool;
        /// <summary>
        /// These four take entries under a SQLT_NMP_DB2ConnPool_DB2ConnPoolWrapper_ prefix rather
        /// than SQLT_NMP_DB2ConnPoolWrapper_. Their identifier names vary in shape:
        /// CacheUSRLIBLValue has no get marker, though its entry is the _get one, while the other
        /// three carry get_ or set_.
        /// </summary>
        internal const uint DB2ConnPoolWrapper_CacheUSRLIBLValue = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnPool_DB2ConnPoolWrapper_CacheUSRLIBLValue_get;
        internal const uint DB2ConnPoolWrapper_set_CacheUSRLIBLValue = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnPool_DB2ConnPoolWrapper_CacheUSRLIBLValue_set;
        internal const uint DB2ConnPoolWrapper_get_USRLIBLCache = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnPool_DB2ConnPoolWrapper_USRLIBLCache_get;
        internal const uint DB2ConnPoolWrapper_set_USRLIBLCache = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnPool_DB2ConnPoolWrapper_USRLIBLCache_set;
        /// <summary>
        /// The DBC_ identifiers take SQLT_NMP_DB2ConnWrapper_ entries.
        /// </summary>
        internal const uint DBC_Open = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnWrapper_Open;
        internal const uint DBC_Close = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnWrapper_Close;
        internal const uint DBC_CheckXACallbackFlag = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnWrapper_CheckXACallbackFlag;
        /// <summary>
        /// The Int32 and Ansi marshalling forms each have an entry, so a trace shows which form
        /// handled a connection parameter.
        /// </summary>
        internal const uint DBC_MarshalConnParamInt32 = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnWrapper_MarshalConnParamInt32;
        internal const uint DBC_MarshalConnParamAnsi = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2ConnWrapper_MarshalConnParamAnsi;
    }

    /// <summary>
    /// DB2Blob, DB2Real370 and DB2RowId members. TRC_EIP_MACRO217 is the public DB2Blob()
    /// constructor (TraceStr DB2Blob_Bytes), DB2BLOB_CTOR its internal part (DB2Blob_Null);
    /// TRC_EIP_MACRO245 to 247 are the DB2Real370 constructor and its two conversion operators.
    /// </summary>
    internal static class eTraceMessageID {
        /// <summary>
        /// DB2Blob's constructors mix bases: all use FNC except TRC_EIP_MACRO217, which uses API.
        /// Every identifier from DB2SMARTLOB_PUB_ISNULL down, across DB2Blob, DB2Real370 and
        /// DB2RowId, uses the API base.
        /// </summary>
        internal const uint DB2BLOB_CTOR_REPLACMNT = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Blob_DB2Blob_DB2BinaryStream;
        internal const uint DB2BLOB_CTOR_BYTEPTR = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Blob_DB2Blob_BytesPtr;
        internal const uint TRC_EIP_MACRO217 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Blob_DB2Blob_Bytes;
        internal const uint DB2BLOB_CTOR = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Blob_DB2Blob_Null;
        internal const uint DB2BLOB_CTOR_BINARY = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Blob_DB2Blob_DB2Binary;
        internal const uint DB2BLOB_CTOR_ROWID = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Blob_DB2Blob_DB2RowId;
        /// <summary>
        /// Its prefix differs from the other DB2BLOB_ names, but it takes the DB2Blob IsNull_get
        /// entry.
        /// </summary>
        internal const uint DB2SMARTLOB_PUB_ISNULL = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Blob_IsNull_get;
        internal const uint DB2BLOB_PUB_CACHEDATA = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Blob_CacheData_get;
        internal const uint DB2BLOB_PUB_TOSTR = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Blob_ToString;
        /// <summary>
        /// DB2BLOB_PUB_VALUE takes the plain Value entry. The DB2Real370 and DB2RowId value
        /// identifiers below take Value_get entries.
        /// </summary>
        internal const uint DB2BLOB_PUB_VALUE = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Blob_Value;
        internal const uint DB2BLOB_PUB_GETBYTES = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Blob_GetBytes;
        internal const uint DB2REAL370_PUB_PARSE = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Real370_Parse;
        internal const uint TRC_EIP_MACRO245 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Real370_DB2Real370;
        internal const uint DB2REAL370_PUB_VALUE = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Real370_Value_get;
        internal const uint DB2REAL370_PUB_ISNULL = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Real370_IsNull_get;
        /// <summary>
        /// Each direction of conversion between DB2Real370 and double has its own entry, so the two
        /// operators appear under different names.
        /// </summary>
        internal const uint TRC_EIP_MACRO246 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Real370_OperatorToDouble;
        internal const uint TRC_EIP_MACRO247 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Real370_OperatorFromDouble;
        internal const uint DB2REAL370_PUB_TOSTR = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Real370_ToString;
        internal const uint DB2ROWID_PUB_VALUE = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2RowId_Value_get;
        internal const uint DB2ROWID_PUB_ISNULL = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2RowId_IsNull_get;
        /// <summary>
        /// DB2ROWID_PUB_BYTEARR takes the OperatorToByte entry.
        /// </summary>
        internal const uint DB2ROWID_PUB_BYTEARR = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2RowId_OperatorToByte;
        internal const uint DB2ROWID_PUB_TOSTR = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2RowId_ToString;
    }

    /// <summary>
    /// DB2Xml, DB2Resolver and DB2XsrObjectId members. XmlObjectGetBytes1 is the internal
    /// chunked GetBytes (TraceStr GetBytes2), XmlObjectGetBytesOnce the public GetBytes().
    /// </summary>
    internal static class DB2TraceLoc {
        /// <summary>
        /// The DB2Resolver and DB2XsrObjectId identifiers come first and all use the API base.
        /// Among the DB2Xml identifiers, the three constructors and the chunked GetBytes use the
        /// FNC base, and the rest the API base.
        /// </summary>
        internal const uint XmlResolverResolveUri = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Resolver_ResolveUri;
        internal const uint XmlResolverGetEntity = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Resolver_GetEntity;
        internal const uint XSRObjectIDValue = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2XsrObjectId_Value_get;
        internal const uint XSRObjectIDIsNull = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2XsrObjectId_IsNull_get;
        /// <summary>
        /// XmlObjectCctor1, 2 and 3 take the entries DB2Xml, DB2Xml2 and DB2Xml3 in turn. Only the
        /// first entry has no digit.
        /// </summary>
        internal const uint XmlObjectCctor1 = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Xml_DB2Xml;
        internal const uint XmlObjectCctor2 = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Xml_DB2Xml2;
        internal const uint XmlObjectCctor3 = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Xml_DB2Xml3;
        internal const uint XmlObjectIsNull = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Xml_IsNull_get;
        internal const uint XmlObjectGetBytes1 = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Xml_GetBytes2;
        internal const uint XmlObjectGetBytesOnce = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Xml_GetBytes;
        internal const uint XmlObjectGetString = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Xml_GetString;
        internal const uint XmlObjectGetXmlReader = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Xml_GetXmlReader;
        /// <summary>
        /// CacheData_get follows the same get-entry pattern as DB2Blob's CacheData identifier,
        /// though each type has an entry of its own.
        /// </summary>
        internal const uint XmlObjectCacheData_get = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Xml_CacheData_get;
    }

    /// <summary>
    /// DB2DataAdapter members. The _ID2 properties are the explicit IDbDataAdapter
    /// implementations and share the entry of the public property.
    /// </summary>
    internal static class DB2_TRACE_ID {
        /// <summary>
        /// The four constructors take the entries DB2DataAdapter through DB2DataAdapter4. These are
        /// the only entries in this class with no member suffix after the type name.
        /// </summary>
        internal const uint DB2_DATAADAPTER_CTOR_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter;
        internal const uint DB2_DATAADAPTER_CTOR_ID2 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter2;
        internal const uint DB2_DATAADAPTER_CTOR_ID3 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter3;
        internal const uint DB2_DATAADAPTER_CTOR_ID4 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter4;
        internal const uint DB2_DATAADAPTER_TABLEMAPPINGS_GET_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_TableMappings_get;
        internal const uint DB2_DATAADAPTER_DELETECOMMAND_GET_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_DeleteCommand_get;
        internal const uint DB2_DATAADAPTER_DELETECOMMAND_SET_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_DeleteCommand_set;
        /// <summary>
        /// Each _ID2 identifier equals its plain counterpart. As with TraceAllParms, the pair
        /// cannot both be case labels in one switch, because C# rejects duplicate case values at
        /// compile time.
        /// </summary>
        internal const uint DB2_DATAADAPTER_DELETECOMMAND_GET_ID2 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_DeleteCommand_get;
        internal const uint DB2_DATAADAPTER_DELETECOMMAND_SET_ID2 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_DeleteCommand_set;
        internal const uint DB2_DATAADAPTER_INSERTCOMMAND_GET_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_InsertCommand_get;
        internal const uint DB2_DATAADAPTER_INSERTCOMMAND_SET_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_InsertCommand_set;
        internal const uint DB2_DATAADAPTER_INSERTCOMMAND_GET_ID2 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_InsertCommand_get;
        internal const uint DB2_DATAADAPTER_INSERTCOMMAND_SET_ID2 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_InsertCommand_set;
        internal const uint DB2_DATAADAPTER_SELECTCOMMAND_GET_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_SelectCommand_get;
        internal const uint DB2_DATAADAPTER_SELECTCOMMAND_SET_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_SelectCommand_set;
        internal const uint DB2_DATAADAPTER_SELECTCOMMAND_GET_ID2 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_SelectCommand_get;
        internal const uint DB2_DATAADAPTER_SELECTCOMMAND_SET_ID2 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_SelectCommand_set;
        internal const uint DB2_DATAADAPTER_UPDATECOMMAND_GET_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_UpdateCommand_get;
        internal const uint DB2_DATAADAPTER_UPDATECOMMAND_SET_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_UpdateCommand_set;
        internal const uint DB2_DATAADAPTER_UPDATECOMMAND_GET_ID2 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_UpdateCommand_get;
        internal const uint DB2_DATAADAPTER_UPDATECOMMAND_SET_ID2 = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_UpdateCommand_set;
        /// <summary>
        /// SelectShape and UpdateBatchSize follow the usual get and set pattern under the API base.
        /// </summary>
        internal const uint DB2_DATAADAPTER_SELECTSHAPE_GET_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_SelectShape_get;
        internal const uint DB2_DATAADAPTER_SELECTSHAPE_SET_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_SelectShape_set;
        internal const uint DB2_DATAADAPTER_UPDATEBATCH_SIZE_GET_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_UpdateBatchSize_get;
        internal const uint DB2_DATAADAPTER_UPDATEBATCH_SIZE_SET_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_UpdateBatchSize_set;
        /// <summary>
        /// Adding and removing RowUpdated and RowUpdating handlers each have an entry under the API
        /// base. OnRowUpdated uses the FNC base.
        /// </summary>
        internal const uint DB2_DATAADAPTER_ROWUPDATED_ADD_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_RowUpdated_Add;
        internal const uint DB2_DATAADAPTER_ROWUPDATED_REMOVE_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_RowUpdated_Remove;
        internal const uint DB2_DATAADAPTER_ROWUPDATING_ADD_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_RowUpdating_Add;
        internal const uint DB2_DATAADAPTER_ROWUPDATING_REMOVE_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_RowUpdating_Remove;
        internal const uint DB2_DATAADAPTER_ON_ROWUPDATED_ID = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_OnRowUpdated;
        /// <summary>
        /// Fill has two identifiers with different entries and bases, Fill under API and Fill2
        /// under FNC, so each form appears under its own name.
        /// </summary>
        internal const uint DB2_DATAADAPTER_FILL_DATASET_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_Fill;
        internal const uint DB2_DATAADAPTER_FILL_DATASET_ID2 = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_Fill2;
        internal const uint DB2_DATAADAPTER_FILL_SCHEMA_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_FillSchema;
        internal const uint DB2_DATAADAPTER_UPDATE_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_Update;
        /// <summary>
        /// The identifier name mentions a size, but the entry is GetFillParameters. Go by the entry
        /// when searching TraceID.
        /// </summary>
        internal const uint DB2_DATAADAPTER_GET_FILLPARAMETER_SIZE_ID = DB2Trace.cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_GetFillParameters;
        internal const uint DB2_DATAADAPTER_CREATE_TABLEMAPPINGS_ID = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_CreateTableMappings;
        internal const uint DB2_DATAADAPTER_DISPOSE_ID = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_Dispose;
        /// <summary>
        /// Every identifier from CreateTableMappings to ClearBatch uses the FNC base, including all
        /// six batching steps.
        /// </summary>
        internal const uint DB2_DATAADAPTER_INITIALIZE_BATCHING_ID = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_InitializeBatching;
        internal const uint DB2_DATAADAPTER_TERMINATE_BATCHING_ID = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_TerminateBatching;
        internal const uint DB2_DATAADAPTER_ADD_TO_BATCH_ID = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_AddToBatch;
        internal const uint DB2_DATAADAPTER_EXECUTE_BATCH_ID = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_ExecuteBatch;
        internal const uint DB2_DATAADAPTER_GET_BATCHED_PARAMETER_ID = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_GetBatchedParameter;
        internal const uint DB2_DATAADAPTER_CLEAR_BATCH_ID = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataAdapter_ClearBatch;
    }
    /// <summary>
    /// DB2Error, DB2ErrorCollection and DB2Exception: CLASST holds type codes, DATAT probes and
    /// Err the trace identifier of the DB2Error constructor. Callers cast them to uint.
    /// </summary>
    internal static class PD {
        /// <summary>
        /// A uint underlying type lets callers cast members straight to the uint the trace calls
        /// take, with no sign change.
        /// </summary>
        internal enum CLASST : uint {
            ClientProvider = 6,
            /// <summary>
            /// String repeats ClientProvider's value, 6. C# allows duplicate enum values, but
            /// Enum.ToString and Enum.GetName on 6 may return either name. Code that logs these
            /// members by name should not depend on which one appears.
            /// </summary>
            String = 6,
            Int32 = 13,
            /// <summary>
            /// Object is declared last, yet its value, 4, is the lowest. Enum values come from
            /// initializers, not order, so reordering these members changes nothing.
            /// </summary>
            Object = 4,
        }

        /// <summary>
        /// Only these two values are defined. A uint cast to DATAT outside them still compiles and
        /// is not checked, since C# enums accept any value of their underlying type.
        /// </summary>
        internal enum DATAT : uint {
            Fyi = 10,
            Warning = 20,
        }

        /// <summary>
        /// A single-member enum whose value is a constant sum, computed at compile time like the
        /// const fields above. Casting Err.DB2Error to uint gives exactly that sum.
        /// </summary>
        internal enum Err : uint {
            DB2Error = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Error_DB2Error,
        }
    }

    /// <summary>
    /// Type codes for DB2DataReader: Int32Decimal integers, BooleanTrueFalse booleans, AString
    /// strings, ObjectTrace objects (traced as their text), UCharArray byte buffers.
    /// </summary>
    internal static class DB2TraceFormatIndicators {
        /// <summary>
        /// Plain const uint fields, so callers pass them with no cast, unlike the PD enums.
        /// </summary>
        internal const uint Int32Decimal = 13;
        internal const uint BooleanTrueFalse = 34;
        internal const uint AString = 6;
        /// <summary>
        /// ObjectTrace equals AString. The two names select the same code and could be swapped
        /// without changing any traced record.
        /// </summary>
        internal const uint ObjectTrace = 6;
        /// <summary>
        /// UCharArray has the same value as PD.CLASST.Object, 4.
        /// </summary>
        internal const uint UCharArray = 4;
    }

    /// <summary>
    /// Type codes for DB2Blob, DB2Real370 and DB2RowId.
    /// </summary>
    internal static class TraceDataType {
        /// <summary>
        /// REAL is the only floating-point code in this document. The other three values appear
        /// elsewhere under other names: BOOL as BooleanTrueFalse, INT as Int32Decimal and
        /// PD.CLASST.Int32, and SHORTSTRING as AString and PD.CLASST.String.
        /// </summary>
        internal const uint BOOL = 34;
        internal const uint INT = 13;
        internal const uint REAL = 35;
        internal const uint SHORTSTRING = 6;
    }

    /// <summary>
    /// Direction of a value traced by DB2Trace.PDData; it is recorded by name.
    /// </summary>
    internal enum DB2TraceDataDirection {
        /// <summary>
        /// IN is the only member, with value 0, which is also default(DB2TraceDataDirection).
        /// Because the direction is recorded by name, renaming IN changes the text of every trace
        /// record that uses it.
        /// </summary>
        IN,
    }

    /// <summary>
    /// Type code of the value that follows it in the argument list of the DB2Trace.PDEntry,
    /// PDData and PDExit forms that take a variable number of arguments, for example
    /// PDExit(id, DB2Trace.IntParam, count). default(TRC_OTHERS) leaves the type to the value
    /// itself (DB2Trace.PDFixUp decides it); a value with no code before it is treated the same.
    /// </summary>
    internal enum TRC_OTHERS : uint {
    }

    /// <summary>
    /// Kind of a DB2TraceAPIScope: Public opens an API-level trace of the calling member,
    /// ProviderInternal an internal-function trace, and End records the member's result as its
    /// exit.
    /// </summary>
    internal enum DB2TraceAPIType {
        /// <summary>
        /// Public is 0, ProviderInternal 1 and End 2, assigned implicitly by order. Inserting a
        /// member changes the values of those after it, which matters to any code that stores or
        /// compares the numbers rather than the names.
        /// </summary>
        Public,
        ProviderInternal,
        /// <summary>
        /// default(DB2TraceAPIType) is Public, the member with value 0.
        /// </summary>
        End,
    }
}
