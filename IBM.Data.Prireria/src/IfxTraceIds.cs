/// @cond ifx_internal
namespace IBM.Data.Prireria
{
    // Trace identifiers and trace argument codes used by the IfxTrace calls across the provider.
    //
    // An identifier is an ecfid: IfxTrace.cNMP_API_ECFID (public API member) or
    // IfxTrace.cNMP_FNC_ECFID (internal, private or protected member) plus the TraceID constant
    // of the traced member, so the function id IfxTrace takes from the low 16 bits indexes that
    // member's name in TraceID.TraceStr. Members traced under two names (overloads, explicit
    // interface implementations) share the entry TraceID has for them.
    //
    // Type codes are the ones IfxTrace.PDFixUp and the native nmpPD* routines read: 1 pointer,
    // 4 bytes, 6 string (sent as 4), 13 integer, 34 boolean, 35 floating point. PDFixUp replaces
    // the code of any value that is not a string, so for objects the code only has to be valid.
    // Probe numbers follow the code's habit of numbering data points 10, 20, ...

    /// <summary>
    /// Probe numbers (DatumN is probe N) and type codes (DatatypeN is code N) for
    /// ConnSettingsFromXmlConfig.
    /// </summary>
    internal static class IfxTraceCatalog {
        /// <summary>
        /// These are the codes sent alongside each traced value. They are uint so they fit the
        /// type-code slots of the IfxTrace PDEntry calls, which IfxTextReader fills with uint
        /// literals such as 13u and 34u. Datatype35, the floating-point code, appears only in this
        /// class among the ones here.
        /// </summary>
        internal const uint Datatype6 = 6;
        internal const uint Datatype13 = 13;
        internal const uint Datatype34 = 34;
        /// <summary>
        /// Changing a value here changes how the native nmpPD routines interpret the traced value,
        /// not just its label. A code outside the list in the file header would not be recognised.
        /// </summary>
        internal const uint Datatype35 = 35;

        /// <summary>
        /// Each constant's value matches its name, so each can be read straight off a trace line
        /// without a lookup.
        /// </summary>
        internal const uint Datum1 = 1;
        internal const uint Datum2 = 2;
        internal const uint Datum5 = 5;
        internal const uint Datum10 = 10;
        internal const uint Datum20 = 20;
        internal const uint Datum25 = 25;
        internal const uint Datum30 = 30;
        internal const uint Datum40 = 40;
        internal const uint Datum50 = 50;
        internal const uint Datum60 = 60;
        internal const uint Datum70 = 70;
        /// <summary>
        /// Probes 71 to 73 fall between 70 and 80, so ordering trace lines by probe number places
        /// them after probe 70 and before probe 80.
        /// </summary>
        internal const uint Datum71 = 71;
        internal const uint Datum72 = 72;
        internal const uint Datum73 = 73;
        internal const uint Datum80 = 80;
        internal const uint Datum90 = 90;
        internal const uint Datum100 = 100;
        internal const uint Datum105 = 105;
        internal const uint Datum110 = 110;
        internal const uint Datum115 = 115;
        internal const uint Datum120 = 120;
        internal const uint Datum123 = 123;
        internal const uint Datum130 = 130;
        internal const uint Datum140 = 140;
        internal const uint Datum150 = 150;
        internal const uint Datum160 = 160;
        internal const uint Datum170 = 170;
        internal const uint Datum180 = 180;
        internal const uint Datum190 = 190;
        internal const uint Datum200 = 200;
        internal const uint Datum210 = 210;
        internal const uint Datum220 = 220;
        internal const uint Datum230 = 230;
        internal const uint Datum240 = 240;
        internal const uint Datum250 = 250;
        /// <summary>
        /// In the same way, 251 to 254 fall between 250 and 260, and 25, 105, 115 and 123 sit
        /// inside their own decades.
        /// </summary>
        internal const uint Datum251 = 251;
        internal const uint Datum252 = 252;
        internal const uint Datum253 = 253;
        internal const uint Datum254 = 254;
        internal const uint Datum260 = 260;
        internal const uint Datum270 = 270;
        internal const uint Datum280 = 280;
        internal const uint Datum290 = 290;
        internal const uint Datum300 = 300;
    }

    /// <summary>
    /// ConnSettingsFromXmlConfig methods. GetXmlConfigConnAttrib1 and 2 are traced under the
    /// TraceStr names GetConnAttrValueFromXmlConfig1 and 2.
    /// </summary>
    internal static class IfxTraceEventId {
        /// <summary>
        /// Every entry in this class uses cNMP_FNC_ECFID. Each sum is a constant expression, so the
        /// compiler rejects it if it overflows uint instead of wrapping.
        /// </summary>
        internal const uint CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB1 = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_ConnSettingsFromXmlConfig_GetConnAttrValueFromXmlConfig1;
        internal const uint CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB2 = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_ConnSettingsFromXmlConfig_GetConnAttrValueFromXmlConfig2;
        /// <summary>
        /// GetXmlConfigConnAttrib3 has a TraceStr entry under its own name, unlike variants 1 and 2
        /// above. A search in trace output for this name therefore finds only variant 3.
        /// </summary>
        internal const uint CONNSETTINGSFROMXMLCONFIG_GETXMLCONFIGCONNATTRIB3 = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_ConnSettingsFromXmlConfig_GetXmlConfigConnAttrib3;
        /// <summary>
        /// Only variants 1 and 3 of SetConnStrBitmask have identifiers here.
        /// </summary>
        internal const uint CONNSETTINGSFROMXMLCONFIG_SETCONNSTRBITMASK1 = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_ConnSettingsFromXmlConfig_SetConnStrBitmask1;
        internal const uint CONNSETTINGSFROMXMLCONFIG_SETCONNSTRBITMASK3 = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_ConnSettingsFromXmlConfig_SetConnStrBitmask3;
        internal const uint CONNSETTINGSFROMXMLCONFIG_ISCONNSTRSET = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_ConnSettingsFromXmlConfig_IsConnStrSet;
        internal const uint CONNSETTINGSFROMXMLCONFIG_ISDSDRIVERCFGATTRSET = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_ConnSettingsFromXmlConfig_IsDSDriverCfgAttrSet;
        internal const uint CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_ConnSettingsFromXmlConfig_ProcessFromXmlConfig;
    }

    /// <summary>
    /// IfxCommand members. All ExecuteResultSet overloads share ExecuteResultSet1.
    /// </summary>
    internal static class IfxTraceId {
        /// <summary>
        /// The getters and setters in this class each have their own TraceStr entry. A trace line
        /// therefore shows whether a property was read or written, not just that it was touched.
        /// </summary>
        internal const uint IfxCommand_IfxCommand = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_IfxCommand;
        /// <summary>
        /// Dispose uses cNMP_FNC_ECFID, as do CloseFromConnection, CloseFromDataReader,
        /// ExecuteStream, ScanCommandText, ExecuteRow, ExecutePageReader, the ExecuteResultSet pair
        /// and ExecuteForResultSetAsReturnValue. Moving an entry between the API and FNC bases
        /// changes the ecfid that trace filters see, while the member name shown stays the same.
        /// </summary>
        internal const uint IfxCommand_Dispose = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxCommand_Dispose;
        internal const uint IfxCommand_get_CommandText = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_CommandText_get;
        internal const uint IfxCommand_set_CommandText = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_CommandText_set;
        internal const uint IfxCommand_get_CommandTimeout = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_CommandTimeout_get;
        internal const uint IfxCommand_set_CommandTimeout = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_CommandTimeout_set;
        internal const uint IfxCommand_ResetCommandTimeout = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_ResetCommandTimeout;
        internal const uint IfxCommand_get_CommandType = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_CommandType_get;
        internal const uint IfxCommand_set_CommandType = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_CommandType_set;
        internal const uint IfxCommand_get_Connection = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_Connection_get;
        internal const uint IfxCommand_set_Connection = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_Connection_set;
        internal const uint IfxCommand_get_Parameters = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_Parameters_get;
        internal const uint IfxCommand_get_Transaction = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_Transaction_get;
        internal const uint IfxCommand_set_Transaction = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_Transaction_set;
        internal const uint IfxCommand_get_UpdatedRowSource = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_UpdatedRowSource_get;
        internal const uint IfxCommand_set_UpdatedRowSource = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_UpdatedRowSource_set;
        internal const uint IfxCommand_get_IfxTypeOutput = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_IfxTypeOutput_get;
        internal const uint IfxCommand_set_IfxTypeOutput = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_IfxTypeOutput_set;
        internal const uint IfxCommand_get_DisableCursorHold = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_DisableCursorHold_get;
        internal const uint IfxCommand_set_DisableCursorHold = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_DisableCursorHold_set;
        internal const uint IfxCommand_get_FitHighPrecisionType = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_FitHighPrecisionType_get;
        internal const uint IfxCommand_set_FitHighPrecisionType = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_FitHighPrecisionType_set;
        internal const uint IfxCommand_get_StatementConcentrator = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_StatementConcentrator_get;
        internal const uint IfxCommand_set_StatementConcentrator = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_StatementConcentrator_set;
        internal const uint IfxCommand_get_DisposeOnAdapterDispose = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_DisposeOnAdapterDispose_get;
        internal const uint IfxCommand_set_DisposeOnAdapterDispose = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_DisposeOnAdapterDispose_set;
        internal const uint IfxCommand_get_ResultSetAsReturnValue = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_ResultSetAsReturnValue_get;
        internal const uint IfxCommand_set_ResultSetAsReturnValue = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_ResultSetAsReturnValue_set;
        internal const uint IfxCommand_get_RetrieveXmlInBinaryFormat = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_RetrieveXmlInBinaryFormat_get;
        internal const uint IfxCommand_set_RetrieveXmlInBinaryFormat = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_RetrieveXmlInBinaryFormat_set;
        internal const uint IfxCommand_Cancel = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_Cancel;
        internal const uint IfxCommand_CloseFromConnection = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxCommand_CloseFromConnection;
        internal const uint IfxCommand_CloseFromDataReader = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxCommand_CloseFromDataReader;
        internal const uint IfxCommand_CreateParameter = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_CreateParameter;
        internal const uint IfxCommand_ExecuteNonQuery = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_ExecuteNonQuery;
        internal const uint IfxCommand_ExecuteReader = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_ExecuteReader;
        internal const uint IfxCommand_ExecuteXmlReader = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_ExecuteXmlReader;
        internal const uint IfxCommand_ExecuteStream = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxCommand_ExecuteStream;
        internal const uint IfxCommand_ExecuteScalar = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_ExecuteScalar;
        internal const uint IfxCommand_Prepare = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_Prepare;
        internal const uint IfxCommand_ScanCommandText = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxCommand_ScanCommandText;
        internal const uint IfxCommand_ExecuteRow = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxCommand_ExecuteRow;
        internal const uint IfxCommand_ExecutePageReader = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxCommand_ExecutePageReader;
        /// <summary>
        /// Because every overload maps to the one ExecuteResultSet1 entry, a trace line alone does
        /// not show which overload ran.
        /// </summary>
        internal const uint IfxCommand_ExecuteResultSet = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxCommand_ExecuteResultSet1;
        internal const uint IfxCommand_ExecuteResultSetObject = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxCommand_ExecuteResultSetObject;
        internal const uint IfxCommand_get_DesignTimeVisible = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_DesignTimeVisible_get;
        internal const uint IfxCommand_set_DesignTimeVisible = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_DesignTimeVisible_set;
        internal const uint IfxCommand_ExecuteForResultSetAsReturnValue = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxCommand_ExecuteForResultSetAsReturnValue;
        internal const uint IfxCommand_get_BlockForNRows = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_BlockForNRows_get;
        internal const uint IfxCommand_set_BlockForNRows = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_BlockForNRows_set;
        internal const uint IfxCommand_get_CommitOnEOF = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_CommitOnEOF_get;
        internal const uint IfxCommand_set_CommitOnEOF = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_CommitOnEOF_set;
        internal const uint IfxCommand_get_AtomicArrayInput = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_AtomicArrayInput_get;
        internal const uint IfxCommand_set_AtomicArrayInput = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_AtomicArrayInput_set;
        internal const uint IfxCommand_get_ArrayBindCount = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_ArrayBindCount_get;
        internal const uint IfxCommand_set_ArrayBindCount = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_ArrayBindCount_set;
        /// <summary>
        /// DeriveParameters is traced as an API member, unlike the internal execute helpers above
        /// it.
        /// </summary>
        internal const uint IfxCommand_DeriveParameters = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxCommand_DeriveParameters;
    }

    /// <summary>
    /// Type codes for IfxCommand.
    /// </summary>
    internal static class IfxTraceValueType {
        /// <summary>
        /// These are the same numbers as Datatype6, Datatype34 and Datatype13 in IfxTraceCatalog,
        /// under names that match the CLR types IfxCommand traces. A change here makes IfxCommand
        /// send different codes than the other classes send for the same kind of value.
        /// </summary>
        internal const uint String = 6;
        internal const uint Boolean = 34;
        internal const uint Int32 = 13;
    }

    /// <summary>
    /// Type codes for IfxDataReader.
    /// </summary>
    internal static class IfxDataType {
        /// <summary>
        /// ParsedPointer is code 1 and ByteBuffer is code 4; only this class names both of them.
        /// For a value that is not a string, PDFixUp sets the final code anyway, so the choice
        /// between them only has to be a valid code.
        /// </summary>
        internal const uint IntV = 13;
        internal const uint CStr = 6;
        internal const uint Bool = 34;
        internal const uint ParsedPointer = 1;
        internal const uint ByteBuffer = 4;
    }

    /// <summary>
    /// IfxBulkCopy: EID_ members are the traced methods, FID_ members and ConFlagIdx the type
    /// codes of the values traced with them (Constructors_1 to _4 are the string, connection,
    /// string and options, connection and options constructors; WriteToServer_1 to _4 take
    /// DataRow[], DataTable, DataTable and DataRowState, IDataReader).
    /// </summary>
    internal static class PD_IDData {
        /// <summary>
        /// In this class the four constructor overloads and the four WriteToServer overloads each
        /// get their own TraceStr entry, unlike the shared ExecuteResultSet entry in IfxTraceId.
        /// </summary>
        internal const uint EID_IfxBulkCopy_Constructors_1 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_IfxBulkCopy_Str;
        internal const uint EID_IfxBulkCopy_Constructors_2 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_IfxBulkCopy_ConObj;
        internal const uint EID_IfxBulkCopy_Constructors_3 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_IfxBulkCopy_StrOpt;
        internal const uint EID_IfxBulkCopy_Constructors_4 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_IfxBulkCopy_ConObjOpt;
        /// <summary>
        /// IfxBulkCopy's Dispose is traced with cNMP_API_ECFID, while IfxCommand_Dispose uses
        /// cNMP_FNC_ECFID. The two therefore fall under different ecfid bases.
        /// </summary>
        internal const uint EID_IfxBulkCopy_Dispose = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_IfxBulkCopy_Dispose;
        internal const uint EID_IfxBulkCopy_Get_DestinationTableName = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_DestinationTableName_get;
        internal const uint EID_IfxBulkCopy_Set_DestinationTableName = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_DestinationTableName_set;
        internal const uint EID_IfxBulkCopy_Get_BulkCopyTimeout = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_BulkCopyTimeout_get;
        internal const uint EID_IfxBulkCopy_Set_BulkCopyTimeout = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_BulkCopyTimeout_set;
        internal const uint EID_IfxBulkCopy_Get_ColumnMappings = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_ColumnMappings_get;
        internal const uint EID_IfxBulkCopy_Set_ColumnMappings = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_ColumnMappings_set;
        internal const uint EID_IfxBulkCopy_Get_NotifyAfter = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_NotifyAfter_get;
        internal const uint EID_IfxBulkCopy_Set_NotifyAfter = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_NotifyAfter_set;
        /// <summary>
        /// The add and remove accessors of the IfxRowsCopied event are traced separately, so
        /// subscribing and unsubscribing show up as different lines.
        /// </summary>
        internal const uint EID_IfxBulkCopy_Add_IfxRowsCopied = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_IfxRowsCopied_Add;
        internal const uint EID_IfxBulkCopy_Remove_IfxRowsCopied = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_IfxRowsCopied_Remove;
        internal const uint EID_IfxBulkCopy_OnRowsCopied = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_OnRowsCopied;
        internal const uint EID_IfxBulkCopy_Get_Errors = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_Errors_get;
        internal const uint EID_IfxBulkCopy_WriteToServer_1 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_WriteToServer_DataRow;
        internal const uint EID_IfxBulkCopy_WriteToServer_2 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_WriteToServer_DataTable;
        internal const uint EID_IfxBulkCopy_WriteToServer_3 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_WriteToServer_DataTable_State;
        internal const uint EID_IfxBulkCopy_WriteToServer_4 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_WriteToServer_DataReader;
        internal const uint EID_IfxBulkCopy_Close = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_Close;
        /// <summary>
        /// This is IfxBulkCopy's ReadSource. The private IfxTextReader.ReadSource makes no trace
        /// calls, so it needs no identifier.
        /// </summary>
        internal const uint EID_IfxBulkCopy_ReadSource = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_ReadSource;
        internal const uint EID_IfxBulkCopy_GetParams = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_GetParameters;
        internal const uint EID_IfxBulkCopy_Cancel = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_Cancel;
        internal const uint EID_IfxBulkCopy_AbortBulkCopy = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_AbortBulkCopy;
        internal const uint EID_IfxBulkCopy_SetAbortTimer = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_SetAbortTimer;
        /// <summary>
        /// The helpers from ReadSource down to here use cNMP_FNC_ECFID. The members above them that
        /// callers reach directly use cNMP_API_ECFID, apart from OnRowsCopied.
        /// </summary>
        internal const uint EID_IfxBulkCopy_BuildInternalColMapping = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxBulkCopy_BuildInternalColumnMapping;

        /// <summary>
        /// All of the FID_ constants and ConFlagIdx are 6 except FID_Int4 (13) and FID_Boolean
        /// (34). For example, ConFlagIdx passed with a string keeps code 6 and is sent as 4, while
        /// passed with any other value its code is replaced by PDFixUp.
        /// </summary>
        internal const uint FID_IfxBulkCopy = 6;
        internal const uint FID_IfxBulkCopy_Constructors = 6;
        internal const uint FID_IfxBulkCopy_Get_DestinationTableName = 6;
        internal const uint FID_WString = 6;
        internal const uint FID_Int4 = 13;
        internal const uint FID_Boolean = 34;
        internal const uint ConFlagIdx = 6;
    }

    /// <summary>
    /// IfxDate and IfxDecimal members; the suffix names the parameter or conversion
    /// (IfxDecimal_byte_int is the internal char[], scale constructor).
    /// </summary>
    internal static class IfxTraceKey {
        /// <summary>
        /// The suffix order is member, then parameter or target. For example,
        /// kPDIfxDate_IfxDate_DateTime is the IfxDate constructor taking a DateTime, and
        /// kPDIfxDate_DateTime_IfxDate is the conversion from IfxDate to DateTime (TraceStr
        /// OperatorToDateTime).
        /// </summary>
        internal const uint kPDIfxDate_Parse_string = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDate_Parse;
        internal const uint kPDIfxDate_IfxDate_DateTime = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDate_IfxDate;
        internal const uint kPDIfxDate_Value_get = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDate_Value_get;
        internal const uint kPDIfxDate_IsNull_get = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDate_IsNull_get;
        internal const uint kPDIfxDate_DateTime_IfxDate = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDate_OperatorToDateTime;
        internal const uint kPDIfxDate_ToString = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDate_ToString;
        internal const uint kPDIfxDecimal_Parse_string = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDecimal_Parse;
        internal const uint kPDIfxDecimal_IfxDecimal_decimal = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDecimal_IfxDecimal_decimal;
        internal const uint kPDIfxDecimal_Precision_get = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDecimal_Precision_get;
        internal const uint kPDIfxDecimal_Scale_get = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDecimal_Scale_get;
        internal const uint kPDIfxDecimal_IsNull_get = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDecimal_IsNull_get;
        internal const uint kPDIfxDecimal_Value_get = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDecimal_Value_get;
        internal const uint kPDIfxDecimal_ValueApproximate_get = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDecimal_ValueApproximate_get;
        internal const uint kPDIfxDecimal_ToString = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDecimal_ToString;
        /// <summary>
        /// kPDIfxDecimal_decimal_IfxDecimal follows the same order: it is the conversion from
        /// IfxDecimal to decimal.
        /// </summary>
        internal const uint kPDIfxDecimal_decimal_IfxDecimal = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDecimal_OperatorToDecimal;
        /// <summary>
        /// The string and char[] constructors are the only FNC entries in this class; every other
        /// entry here uses cNMP_API_ECFID.
        /// </summary>
        internal const uint kPDIfxDecimal_IfxDecimal_string = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxDecimal_IfxDecimal_String;
        internal const uint kPDIfxDecimal_IfxDecimal_byte_int = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxDecimal_IfxDecimal_CharArray;
    }

    /// <summary>
    /// Arguments for the IfxDate and IfxDecimal trace calls. They stand for type codes, sizes
    /// (Private: 0 lets PDFixUp take the size from the value), return codes (EXIT: 0) and a
    /// probe (Data), so they are int constants. A decimal is sent as its text.
    /// </summary>
    internal static class IfxTraceCategory {
        /// <summary>
        /// These are int rather than uint. Because each one is a non-negative constant, C# converts
        /// it implicitly wherever a uint argument is expected; a negative value would block that
        /// conversion and fail to compile.
        /// </summary>
        internal const int String = 6;
        /// <summary>
        /// Decimal shares code 6 with String because the decimal is traced as text.
        /// </summary>
        internal const int Decimal = 6;
        internal const int Int32 = 13;
        internal const int Boolean = 34;
        internal const int Private = 0;
        internal const int EXIT = 0;
        /// <summary>
        /// The value 10 matches the first probe number under the 10, 20, ... habit described in the
        /// file header.
        /// </summary>
        internal const int Data = 10;
    }

    /// <summary>
    /// IfxDataAdapter members. The _ID2 properties are the explicit IDbDataAdapter
    /// implementations and share the entry of the public property.
    /// </summary>
    internal static class IFX_TRACE_ID {
        /// <summary>
        /// The four constructor overloads each have their own entry, from SQLT_NMP_IfxDataAdapter
        /// through SQLT_NMP_IfxDataAdapter4.
        /// </summary>
        internal const uint IFX_DATAADAPTER_CTOR_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter;
        internal const uint IFX_DATAADAPTER_CTOR_ID2 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter2;
        internal const uint IFX_DATAADAPTER_CTOR_ID3 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter3;
        internal const uint IFX_DATAADAPTER_CTOR_ID4 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter4;
        internal const uint IFX_DATAADAPTER_TABLEMAPPINGS_GET_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_TableMappings_get;
        internal const uint IFX_DATAADAPTER_DELETECOMMAND_GET_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_DeleteCommand_get;
        internal const uint IFX_DATAADAPTER_DELETECOMMAND_SET_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_DeleteCommand_set;
        /// <summary>
        /// Every _ID2 entry evaluates to the same number as its _ID twin, so the trace shows the
        /// public property's name whichever path was taken.
        /// </summary>
        internal const uint IFX_DATAADAPTER_DELETECOMMAND_GET_ID2 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_DeleteCommand_get;
        internal const uint IFX_DATAADAPTER_DELETECOMMAND_SET_ID2 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_DeleteCommand_set;
        internal const uint IFX_DATAADAPTER_INSERTCOMMAND_GET_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_InsertCommand_get;
        internal const uint IFX_DATAADAPTER_INSERTCOMMAND_SET_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_InsertCommand_set;
        internal const uint IFX_DATAADAPTER_INSERTCOMMAND_GET_ID2 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_InsertCommand_get;
        internal const uint IFX_DATAADAPTER_INSERTCOMMAND_SET_ID2 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_InsertCommand_set;
        internal const uint IFX_DATAADAPTER_SELECTCOMMAND_GET_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_SelectCommand_get;
        internal const uint IFX_DATAADAPTER_SELECTCOMMAND_SET_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_SelectCommand_set;
        internal const uint IFX_DATAADAPTER_SELECTCOMMAND_GET_ID2 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_SelectCommand_get;
        internal const uint IFX_DATAADAPTER_SELECTCOMMAND_SET_ID2 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_SelectCommand_set;
        internal const uint IFX_DATAADAPTER_UPDATECOMMAND_GET_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_UpdateCommand_get;
        internal const uint IFX_DATAADAPTER_UPDATECOMMAND_SET_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_UpdateCommand_set;
        internal const uint IFX_DATAADAPTER_UPDATECOMMAND_GET_ID2 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_UpdateCommand_get;
        internal const uint IFX_DATAADAPTER_UPDATECOMMAND_SET_ID2 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_UpdateCommand_set;
        internal const uint IFX_DATAADAPTER_SELECTSHAPE_GET_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_SelectShape_get;
        internal const uint IFX_DATAADAPTER_SELECTSHAPE_SET_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_SelectShape_set;
        internal const uint IFX_DATAADAPTER_UPDATEBATCH_SIZE_GET_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_UpdateBatchSize_get;
        internal const uint IFX_DATAADAPTER_UPDATEBATCH_SIZE_SET_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_UpdateBatchSize_set;
        internal const uint IFX_DATAADAPTER_ROWUPDATED_ADD_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_RowUpdated_Add;
        internal const uint IFX_DATAADAPTER_ROWUPDATED_REMOVE_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_RowUpdated_Remove;
        internal const uint IFX_DATAADAPTER_ROWUPDATING_ADD_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_RowUpdating_Add;
        internal const uint IFX_DATAADAPTER_ROWUPDATING_REMOVE_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_RowUpdating_Remove;
        /// <summary>
        /// OnRowUpdated uses cNMP_FNC_ECFID. It is the only event-related entry here that does not
        /// use cNMP_API_ECFID.
        /// </summary>
        internal const uint IFX_DATAADAPTER_ON_ROWUPDATED_ID = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_OnRowUpdated;
        internal const uint IFX_DATAADAPTER_FILL_DATASET_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_Fill;
        /// <summary>
        /// The two Fill identifiers differ in both base and entry: ID uses cNMP_API_ECFID with
        /// Fill, and ID2 uses cNMP_FNC_ECFID with Fill2.
        /// </summary>
        internal const uint IFX_DATAADAPTER_FILL_DATASET_ID2 = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_Fill2;
        internal const uint IFX_DATAADAPTER_FILL_SCHEMA_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_FillSchema;
        internal const uint IFX_DATAADAPTER_UPDATE_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_Update;
        /// <summary>
        /// Despite its name, this identifier maps to the GetFillParameters entry.
        /// </summary>
        internal const uint IFX_DATAADAPTER_GET_FILLPARAMETER_SIZE_ID = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_GetFillParameters;
        internal const uint IFX_DATAADAPTER_CREATE_TABLEMAPPINGS_ID = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_CreateTableMappings;
        internal const uint IFX_DATAADAPTER_DISPOSE_ID = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_Dispose;
        /// <summary>
        /// From here to the end of the class every entry is a batching helper under cNMP_FNC_ECFID.
        /// </summary>
        internal const uint IFX_DATAADAPTER_INITIALIZE_BATCHING_ID = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_InitializeBatching;
        internal const uint IFX_DATAADAPTER_TERMINATE_BATCHING_ID = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_TerminateBatching;
        internal const uint IFX_DATAADAPTER_ADD_TO_BATCH_ID = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_AddToBatch;
        internal const uint IFX_DATAADAPTER_EXECUTE_BATCH_ID = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_ExecuteBatch;
        internal const uint IFX_DATAADAPTER_GET_BATCHED_PARAMETER_ID = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_GetBatchedParameter;
        internal const uint IFX_DATAADAPTER_CLEAR_BATCH_ID = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxDataAdapter_ClearBatch;
    }

    /// <summary>
    /// IfxParameterCollection members (PD_PARMCOLL_NAME is the IfxTypeOutput setter,
    /// META_INDEX the IndexOf(string) overload, REMOVE_INDEX both RemoveAt overloads).
    /// </summary>
    internal static class IfxTraceEvent {
        /// <summary>
        /// The constructor, xIfxParameterCollection and PD_PARMCOLL_NAME use cNMP_FNC_ECFID. Every
        /// other member of the parameter collection here is traced as API.
        /// </summary>
        internal const uint PD_IFXPARMCOLLT_IFXPARMCOLLT_02 = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_IfxParameterCollection;
        internal const uint PD_IFXPARAMCOLLEC_DESTROY = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_xIfxParameterCollection;
        internal const uint PD_IFXPARAMCOLLEC_COUNT = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_Count_get;
        internal const uint PD_PARMCOLL_NAME = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_IfxTypeOutput_set;
        /// <summary>
        /// There are two indexers, IfxParameter and IfxParameter1, and each has separate get and
        /// set entries: ITEM/ITEM_02 and ITEM1/ITEM1_02.
        /// </summary>
        internal const uint PD_IFXPARAMCOLLEC_ITEM = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_IfxParameter_get;
        internal const uint PD_IFXPARAMCOLLEC_ITEM_02 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_IfxParameter_set;
        internal const uint PD_IFXPARAMCOLLEC_ITEM1 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_IfxParameter1_get;
        internal const uint PD_IFXPARAMCOLLEC_ITEM1_02 = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_IfxParameter1_set;
        internal const uint PD_IFXPARAMCOLLEC_DISPOSE = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_Dispose;
        internal const uint PD_IFXPARAMCOLLEC_ADD = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_Add;
        internal const uint PD_IFXPARAMCOLLEC_CONTAIN = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_Contains;
        internal const uint PD_IFXPARAMCOLLEC_CLEAR = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_Clear;
        internal const uint PD_IFXPARAMCOLLEC_COPYT = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_CopyTo;
        internal const uint PD_IFXPARAMCOLLEC_META_INDEX = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_IndexOf1;
        internal const uint PD_IFXPARAMCOLLEC_INDEX = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_IndexOf;
        internal const uint PD_IFXPARAMCOLLEC_INSERT = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_Insert;
        /// <summary>
        /// Because both RemoveAt overloads share this entry, a trace line alone does not tell them
        /// apart.
        /// </summary>
        internal const uint PD_IFXPARAMCOLLEC_REMOVE_INDEX = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_RemoveAt;
        internal const uint PD_IFXPARAMCOLLEC_REMOVE = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_Remove;
        internal const uint PD_IFXPARAMCOLLEC_ADDR = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxParameterCollection_AddRange;
    }

    /// <summary>
    /// Type codes (Args, Data, Parameter) and a probe (Property) for IfxParameterCollection.
    /// </summary>
    internal static class IfxTraceCatagory {
        /// <summary>
        /// Args and Parameter are both the string code 6, and Data is the integer code 13.
        /// </summary>
        internal const uint Args = 6;
        internal const uint Data = 13;
        internal const uint Parameter = 6;
        /// <summary>
        /// Property is a probe number, not a type code. It belongs in the probe position of a trace
        /// call, and 10 is not in the header's list of type codes.
        /// </summary>
        internal const uint Property = 10;
    }

    /// <summary>
    /// IfxXml, IfxResolver and IfxXsrObjectId members. XmlObjectGetBytes1 is the internal
    /// chunked GetBytes (TraceStr GetBytes2), XmlObjectGetBytesOnce the public GetBytes().
    /// </summary>
    internal static class IfxTraceLoc {
        /// <summary>
        /// The three IfxXml constructors use cNMP_FNC_ECFID, and each has its own entry, IfxXml
        /// through IfxXml3.
        /// </summary>
        internal const uint XmlObjectCctor1 = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxXml_IfxXml;
        internal const uint XmlObjectCctor2 = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxXml_IfxXml2;
        internal const uint XmlObjectCctor3 = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxXml_IfxXml3;
        internal const uint XmlObjectIsNull = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxXml_IsNull_get;
        /// <summary>
        /// The numbering crosses over: XmlObjectGetBytes1 maps to the GetBytes2 entry, and
        /// XmlObjectGetBytesOnce maps to GetBytes.
        /// </summary>
        internal const uint XmlObjectGetBytes1 = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxXml_GetBytes2;
        internal const uint XmlObjectGetBytesOnce = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxXml_GetBytes;
        internal const uint XmlObjectGetString = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxXml_GetString;
        internal const uint XmlObjectGetXmlReader = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxXml_GetXmlReader;
        internal const uint XmlObjectCacheData_get = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxXml_CacheData_get;
        /// <summary>
        /// The IfxResolver and IfxXsrObjectId entries all use cNMP_API_ECFID.
        /// </summary>
        internal const uint XmlResolverResolveUri = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResolver_ResolveUri;
        internal const uint XmlResolverGetEntity = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResolver_GetEntity;
        internal const uint XSRObjectIDValue = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxXsrObjectId_Value_get;
        internal const uint XSRObjectIDIsNull = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxXsrObjectId_IsNull_get;
    }

    /// <summary>
    /// IfxError, IfxErrorCollection and IfxException: CLASST holds type codes, DATAT probes and
    /// Err the trace identifier of the IfxError constructor. Callers cast them to uint.
    /// </summary>
    internal static class PD {
        /// <summary>
        /// ClientProvider and String share the value 6. For that value, C# enum name lookups such
        /// as ToString may return either name, so only the numeric value is reliable in trace
        /// output.
        /// </summary>
        internal enum CLASST : uint {
            ClientProvider = 6,
            String = 6,
            Int32 = 13,
            /// <summary>
            /// Object is the bytes code 4. Since PDFixUp sets the code of any non-string value, 4
            /// only has to be a valid code.
            /// </summary>
            Object = 4,
        }

        /// <summary>
        /// Fyi and Warning are the first two probe numbers, 10 and 20.
        /// </summary>
        internal enum DATAT : uint {
            Fyi = 10,
            Warning = 20,
        }

        /// <summary>
        /// The member's initializer is a constant sum, so it is fixed at compile time. Callers cast
        /// it to uint to pass it as a trace identifier.
        /// </summary>
        internal enum Err : uint {
            IfxError = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxError_IfxError,
        }
    }
}
/// @endcond
