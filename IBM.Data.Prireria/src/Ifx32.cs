using System;
using System.Security;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace IBM.Data.Prireria
{

   /// <summary>
   /// Native call-level interface constants, return codes and diagnostic helpers shared by the
   /// provider; the numeric values must match what the native driver expects and must not be
   /// renumbered.
   /// </summary>
   sealed internal class Ifx32
   {	
        public const Int32			SIGNED_OFFSET			= -20;
        public const Int32			UNSIGNED_OFFSET			= -22;

		public const Int32			SQL_HANDLE_NULL			= 0;

		public const Int32			SQL_NULL_DATA			= -1;
		public const Int32			SQL_DEFAULT_PARAM		= -5;
		public const Int32			SQL_UNASSIGNED			= -7;
		public const Int32			SQL_DATA_AT_EXEC		= -2;

		//  Ifx32::SQL_INFO flags
		public const Int32			PROCEDURE_SCHEMA		= 2;
		public const Int32			COLUMN_NAME				= 4;
		public const Int32			COLUMN_TYPE				= 5;
		public const Int32		    DATA_TYPE				= 6;
		public const Int32			COLUMN_SIZE				= 8;
		public const Int32			DECIMAL_DIGITS			= 10;
		public const Int32			NUM_PREC_RADIX			= 11;
		public const Int32			NULLABLE				= 12;
		public const Int32			ORDINAL_POSITION		= 18;
		public const Int32			MODULE_NAME				= 21;

		// Column descritions levels
		public const Int32			SQL_DESCRIBE_NONE		= 0;
		public const Int32			SQL_DESCRIBE_LIGHT		= 1;
		public const Int32			SQL_DESCRIBE_REGULAR	= 2;
		public const Int32			SQL_DESCRIBE_EXTENDED	= 3;

        // SQLO
        public const Int32          SQLO_OK                 = 0;
        public const Int32          SQLO_CHAR_IN_DNG        = -2029059894;
        public const Int32          SQLO_DBCSTRUNC          = -2029059904;
        public const Int32          SQLO_BUFFSMALL          = -2029059908;

		// Server version component lengths
		internal const Int32		PRDID_MAXSIZE			= 11;

		// IDS/DRDA server name component lengths
		internal const Int32		HOST_NAME_MAXSZ			= 255;
		internal const Int32		SERVICE_NAME_MAXSZ  	= 14;

		public const Int32			SQL_NTS					= -3; 

		public const Int32			SQL_CP_OFF				= 0;
		public const Int32			SQL_CP_ONE_PER_DRIVER	= 1;
		public const Int32			SQL_CP_ONE_PER_HENV		= 2;

		public const Int32			SQL_CD_TRUE				= 1;
		public const Int32			SQL_CD_FALSE			= 0;

		// SQLEndTran completion type, the same value as SQL_TXN.ROLLBACK
		public const Int32			SQL_ROLLBACK			= (Int32)SQL_TXN.ROLLBACK;

		public const Int32			CLI_TIMEOUT_CONNECT_DEFAULT	= 0;
		public const Int32			CLI_TIMEOUT_CONNECT_MAX	= 32767;

		public const Int32			SQL_LENGTH_UNLIMITED	= 2147483647;
		/// <summary>
		/// Also sizes the diagnostic message buffer in GetDiagErrors, so changing it changes how
		/// much message text can be read back.
		/// </summary>
		public const Int32			MAX_CONNECTION_STRING_LENGTH	= 1024;
		public const Int32			SQLE_MAX_ARM_CRL_SIZE	= 255;

		///
		/// Return Codes
		///
		public enum RETCODE
		{		
			/// The operation was successful.
			SUCCESS					= 0,
			/// The operation was successful; additional error information is available by 
			/// calling SQLGetDiagRec.
			SUCCESS_WITH_INFO		= 1,
			/// The operation failed; additional error information is available by calling 
			/// SQLGetDiagRec.
			ERROR					= -1,
		    /// This can only occur if the error occurred on an environment, connection, 
			/// or statement handle (for example, because of a call to SQLBindParameter 
			/// with an invalid SQL statement handle, or an implicitly allocated 
			/// descriptor handle). In this case, no additional error information is 
			/// available by calling SQLGetDiagRec.
			INVALID_HANDLE			= -2,
			/// The operation requires that more data be sent by SQLExecute, SQLExecDirect,
			/// SQLParamData, or SQLPutData.
			SQL_NEED_DATA			= 99,
			/// SQLExecDirect or SQLPrepare was successful, and no result set was generated.
			NO_DATA					= 100,
			// Tolerate the error when data conversion error occurs in pooled env. The tolerated
			// error will not clear the connection in the pool. 
			TOLERATED_ERROR			= 20383,

            /// <summary>
            /// Not a native return code; ConvertRetcodeToString gives it its own name.
            /// </summary>
            ENLIST_INUSE            = 999
		}

		///
		/// Handlers
		///
		public enum HANDLER
		{
			IGNORE					= 0,
			THROW					= 1
		}

		///
		/// SQL_APP_TYPE
		///
		public enum SQL_APP_TYPE
		{
			ADONET					= 4,
		}

		///
		/// SQL_ATTR
		///
		public enum SQL_ATTR
		{
			QUERY_TIMEOUT			= 0,
			APP_ROW_DESC			= 10010,
			APP_PARAM_DESC			= 10011,
			IMP_ROW_DESC			= 10012,
			IMP_PARAM_DESC			= 10013,
			METADATA_ID				= 10014,
			AUTOCOMMIT				= 102,
			TXN_ISOLATION			= 108,
			CURRENT_CATALOG			= 109,
			LOGIN_TIMEOUT			= 103,
			ODBC_VERSION			= 200,
			CONNECTION_POOLING		= 201,
			ENLIST_IN_DTC			= 1207,
		    CONNECTION_DEAD			= 1209,
			DEFERRED_PREPARE		= 1277,
			INFO_USERID				= 1281,
			INFO_WRKSTNNAME			= 1282,
			INFO_APPLNAME			= 1283,
			INFO_ACCTSTR			= 1284,
			INFO_PROGRAMID			= 2511,
			INFO_PROGRAMNAME		= 2516,
		    APP_TYPE				= 2473,
			DESCRIBE_OUTPUT_LEVEL	= 2506,
			PREPARE_BATCH_ONLY		= 2510,
			ENLIST_IN_DTC_DOTNET	= 2515,
			XML_DECLARATION			= 2552,
			CURRENT_IMPLICIT_XMLPARSE_OPTION	= 2553,
			ARM_CORRELATOR			= 2554,
			CLIENT_DEBUGINFO		= 2556,
			USE_TRUSTED_CONTEXT		= 2561,
			TRUSTED_CONTEXT_USERID	= 2562,
			TRUSTED_CONTEXT_PASSWORD= 2563,
			DECFLOAT_ROUNDING_MODE	= 2565,
			SQL_Ifx_DRIVER_TYPE		= 2567,
			DIAGLEVEL				= 2574,
			CLI_INTERNAL_ATTRIBUTES1	= 2569,
            RETRYBINDONERROR        = 3010,
            FET_BUF_SIZE            = 3001,
            DBC_SYS_NAMING          = 3017,
            INFO_CORRTOKEN          = 3024,
            // Names some callers use for the attributes above
            INFO_ARMCORRELATOR      = ARM_CORRELATOR,
            SQL_ATTR_SYS_NAMING     = DBC_SYS_NAMING,
            RETRY_ON_ERROR          = RETRYBINDONERROR,
            CONNECT_DEAD            = CONNECTION_DEAD,
		}

		///
		/// SQL_C
		///
		public enum SQL_C
		{
			/// A null-terminated string of (SQLCHAR) characters.
			CHAR					= 1,
			/// A wide (Unicode) string of (SQLWCHAR) characters, 
			/// terminated by a wide NULL character ((SQLWCHAR) 0)
			WCHAR					= -8,
			/// A signed, 32-bit integer value.
			SLONG					= -16,
			/// A signed, 16-bit integer value.
			SSHORT					= -15,
			/// A single-precision floating-point value.
			REAL					= 7,
			/// A double-precision floating-point value.
			DOUBLE					= 8,
			/// A bit value
			BIT						= -7,
			/// An unsigned 8-bit intger value.
			UTINYINT				= -28,
			/// A signed, 64-bit integer value.
			SBIGINT					= -25,
			/// Binary data.
			BINARY					= -2,
			/// A SQL_DATE_STRUCT structure 
			TYPE_DATE				= 91,
			/// A SQL_TIME_STRUCT structure	 
			TYPE_TIME				= 92,
			/// A SQL_TIMESTAMP_STRUCT structure
			TYPE_TIMESTAMP			= 93,
			/// A SQL_NUMERIC_STRUCT structure.
			NUMERIC					= 2,
			/// A SQLGUID structure.
			GUID					= -11,
			/// The bind type is determined by the attribute set ard_type.
			DEFAULT					= 99,
			/// When used in SQLBindParameter, the driver binds the parameter 
			/// to the bind type that is currently set in the APD field.
			ARD_TYPE				= -99,
			/// internal value
			DECIMAL_OLEDB			= 2514,
			/// For scalefunction use only
			DECIMAL_IBM				= 3,
			/// internal value
			DECIMAL64				= -360,
			DECIMAL128              = -361,
			TYPE_TIMESTAMP_EXT      = -362,
			BINARYXML               = -363,
			TYPE_TIMESTAMP_EXT_TZ   = -364,
		}

        public enum SQL_CA_SS 
        {
            BASE                    = 1200,
            COLUMN_HIDDEN           = 1211,
            COLUMN_KEY              = 1212,
            VARIANT_TYPE            = 1215,
            VARIANT_SQL_TYPE        = 1216,
            VARIANT_SERVER_TYPE     = 1217, 
        }


		///
		/// SQL_COLUMN
		///
		public enum SQL_COLUMN
		{
			COUNT					= 0,
			NAME					= 1,
			TYPE					= 2,
			LENGTH					= 3,
			PRECISION				= 4,
			SCALE					= 5,
			DISPLAY_SIZE			= 6,
			NULLABLE				= 7,
			UNSIGNED				= 8,
			MONEY					= 9,
			UPDATABLE				= 10,
			AUTO_INCREMENT			= 11,
			CASE_SENSITIVE			= 12,
			SEARCHABLE				= 13,
			TYPE_NAME				= 14,
			TABLE_NAME				= 15,
			OWNER_NAME				= 16,
			QUALIFIER_NAME			= 17,
			LABEL					= 18,
		}

		///
		/// SQL_CONVERT
		///
		public enum SQL_CONVERT
		{
			BIGINT				= 53,
			BINARY				= 54,
			BIT					= 55,
			CHAR				= 56,
			DATE				= 57,
			DECIMAL				= 58,
			DOUBLE				= 59,
			FLOAT				= 60,
			INTEGER				= 61,
			LONGVARCHAR			= 62,
			NUMERIC				= 63,
			REAL				= 64,
			SMALLINT			= 65,
			TIME				= 66,
			TIMESTAMP			= 67,
			TINYINT				= 68,
			VARBINARY			= 69,
			VARCHAR				= 70,
			LONGVARBINARY		= 71,
		}

		///
		/// SQL_CVT
		///
		public enum SQL_CVT
		{
			CHAR			= 1,
			NUMERIC			= 2,
			DECIMAL			= 4,
			INTEGER			= 8,
			SMALLINT		= 16,
			FLOAT			= 32,
			REAL			= 64,
			DOUBLE			= 128,
			VARCHAR			= 256,
			LONGVARCHAR		= 512,
			BINARY			= 1024,
			VARBINARY		= 2048,
			BIT				= 4096,
			TINYINT			= 8192,
			BIGINT			= 16384,
			DATE			= 32768,
			TIME			= 65536,
			TIMESTAMP		= 131072,
			LONGVARBINARY	= 262144,
			INTERVAL_YEAR_MONTH = 524288,
			INTERVAL_DAY_TIME	= 1048576,
			WCHAR					= 2097152,
			WLONGVARCHAR			= 4194304,
			WVARCHAR				= 8388608,
			GUID					= 16777216,
		}

		///
		/// SQL_DESC
		///
		public enum SQL_DESC
		{
			COUNT				= 1001,
			TYPE				= 1002,
			LENGTH				= 1003,
			OCTET_LENGTH_PTR	= 1004,
			PRECISION			= 1005,
			SCALE				= 1006,
			DATETIME_INTERVAL_CODE	= 1007,
			NULLABLE			= 1008,
			INDICATOR_PTR		= 1009,
			DATA_PTR			= 1010,
			NAME				= 1011,
			UNNAMED				= 1012,
			OCTET_LENGTH		= 1013,
			ALLOC_TYPE			= 1099,
			CONCISE_TYPE		= 2,
			UNSIGNED			= 8,
			TYPE_NAME			= 14,
			UPDATABLE			= 10,
			AUTO_UNIQUE_VALUE	= 11,
			COLUMN_NAME			= 1,
			COLUMN_TABLE_NAME	= 15,
			COLUMN_OWNER_NAME	= 16,
			COLUMN_CATALOG_NAME	= 17,
			BASE_COLUMN_NAME	= 22,
			BASE_TABLE_NAME		= 23,
		}
		
		///
		/// SQL_DIAG
		///
		public enum SQL_DIAG
		{
            CLIENT_SYSPLEX          = 2524,
            CLIENT_SYSPLEX_STATISTICS = 2528,
            /// <summary>
            /// These small values serve as record numbers passed with CLIENT_SYSPLEX or
            /// CLIENT_SYSPLEX_STATISTICS, not as field identifiers themselves.
            /// </summary>
            CLIENT_SYSPLEX_WLB_SETTINGS = 1,
            CLIENT_SYSPLEX_ACR_SETTINGS = 2,
            CLIENT_SYSPLEX_SERVER_LIST = 3,
            CLIENT_SYSPLEX_TRANSPORT_POOL = 4,
            CLIENT_SYSPLEX_TRANSPORT = 5,
            CLIENT_SYSPLEX_ACR      = 6,
		}

		///
		/// SQL_DRIVER_CONSTs - For SQLDriverConnect
		///
		public enum SQL_DRIVER
		{
			NOPROMPT				= 0,
			COMPLETE				= 1,
			PROMPT					= 2,
			COMPLETE_REQUIRED		= 3,
		}

		///
		/// SQL_HANDLE
		///
		public enum SQL_HANDLE
		{
            ENV                     = 1,
            DBC                     = 2,
            STMT                    = 3,
            DESC                    = 4
		}
        
        ///
        /// SQLDD_KEYTYPE - For IfxColumn.GetKeyInfo
        ///
        public enum SQLDD_KEYTYPE
        {
            NONE                    = 0,
            PRIMARYKEY              = 1,
            UNIQUEINDEX             = 2,
        }

		///
		/// SQL_HC_CONSTs
		///
		public enum SQL_HC
		{
			OFF						= 0,
			ON						= 1,
		}

		///
		/// SQL_INDEX
		///
		public enum SQL_INDEX
		{
			UNIQUE					= 0,
			ALL						= 1,
		}

		///
		/// SQL_INFO
		///
		public enum SQL_INFO
		{
			DATA_SOURCE_NAME		= 2,
			DRIVER_NAME				= 6,
			DRIVER_VER				= 7,
			ODBC_VER				= 10,
			SERVER_NAME				= 13,
			DATABASE_NAME			= 16,
			DBMS_VER				= 18,
			DBMS_NAME				= 17,
			DRIVER_ODBC_VER			= 77,
		}


		///
		/// SQL_IS
		///
		public enum SQL_IS
		{
			POINTER					= -4,
			INTEGER					= -6,
			UINTEGER				= -5,
			SMALLINT				= -8,
		}

		public enum SQL_ISOLATION
		{
			READ_UNCOMMITTED	= 1,
			READ_COMMITTED		= 2,
			REPEATABLE_READ		= 4,
			SERIALIZABLE		= 8,
			NOCOMMIT			= 32,
		}

		///
		/// SQL_MAX
		///
		public enum SQL_MAX
		{
			NUMERIC_LEN				= 16,
			CURSORNAME_LEN			= 128,
			SQJ_DSSLRSZ				= 32767,		/* 32K-1 */
			DRDA_QRYROWSET_MAX		= 32767	/* 32K-1 */
		}

		///
		/// SQL_NULLABILITY
		///
		public enum SQL_NULLABILITY
		{
			NO_NULLS				= 0,
			NULLABLE				= 1,
			UNKNOWN					= 2,
		}

		///
		/// SQL_PARAM
		///
		public enum SQL_PARAM
		{
			TYPE_UNKNOWN			= 0,
			INPUT					= 1,
			INPUT_OUTPUT			= 2,
			RESULT_COL				= 3,
			OUTPUT					= 4,
			RETURN_VALUE			= 5,

		}

		///
		/// SQL_PRIMARYKEYS
		///
		public enum SQL_PRIMARYKEYS
		{
			CATALOGNAME				= 1,
			SCHEMANAME				= 2,
			TABLENAME				= 3,
			COLUMNNAME				= 4,
			KEY_SEQ					= 5,
			PKNAME					= 6,
		}

		///
		/// SQL_SCOPE
		///
		public enum SQL_SCOPE
		{
			CURROW					= 0,
			TRANSACTION				= 1,
			SESSION					= 2,
		}

		///
		/// SQL_SPECIALCOLS
		///
		public enum SQL_SPECIALCOLS
		{
			BEST_ROWID				= 1,
			ROWVER					= 2,
		}

		///
		/// SQL_SPECIALCOLUMNSET
		///
		public enum SQL_SPECIALCOLUMNSET
		{
			SCOPE					= 1,
			COLUMN_NAME				= 2,
			DATA_TYPE				= 3,
			TYPE_NAME				= 4,
			COLUMN_SIZE				= 5,
			BUFFER_LENGTH			= 6,
			DECIMAL_DIGITS			= 7,
			PSEUDO_COLUMN			= 8,
		}

		///
		/// SQL_SS
		///
		public enum SQL_SS
		{
			VARIANT					= -150, 
		}
		
		///
		/// SQL_STATISTICS
		///
		public enum SQL_STATISTICS
		{
			CATALOGNAME				= 1,
			SCHEMANAME				= 2,
			TABLENAME				= 3,
			NONUNIQUE				= 4,
			INDEXQUALIFIER			= 5,
			INDEXNAME				= 6,
			TYPE					= 7,
			ORDINAL_POSITION		= 8,
			COLUMN_NAME				= 9,
			ASC_OR_DESC				= 10,
			CARDINALITY				= 11,
			PAGES					= 12,
			FILTER_CONDITION		= 13,
		}

		///
		/// SQL_STATISTICS_RESERVED
		///
		public enum SQL_STATISTICS_RESERVED
		{
			QUICK					= 0,
			ENSURE					= 1,
		}

		///
		/// SQL_TXN
		///
		public enum SQL_TXN
		{
			COMMIT					= 0,
			ROLLBACK				= 1,
		}

        /// <summary>
        /// Result set names not available.
        /// Result set names available.
        /// </summary> 
		public enum SQL_UNNAMED
		{
			NAMED					= 0,
			UNNAMED					= 1,
		}

		///
		/// SQL_UPDATABLE
		///
		public enum SQL_UPDATABLE 
		{
			READONLY				= 0,
			WRITE					= 1,
			READWRITE_UNKNOWN		= 2,
		}
 
		///
		/// SQL_TYPE
		///
		public enum SQL_TYPE
		{
			CHAR					= 1,
			VARCHAR					= 12,
			LONGVARCHAR				= -1,
			WCHAR					= -8,
			WVARCHAR				= -9,
			WLONGVARCHAR			= -10,
			DECIMAL					= 3,
			NUMERIC					= 2,
			SMALLINT				= 5,
			INTEGER					= 4,
			REAL					= 7,
			FLOAT					= 6,
			DOUBLE					= 8,
			BIT						= -7,
			TINYINT					= -6,
			BIGINT					= -5,
			BINARY					= -2,
			VARBINARY				= -3,
			LONGVARBINARY			= -4,
			XML						= -370,
			DATE					= 9,
			TIME					= 10,
			TIMESTAMP				= 11,
			TYPE_DATE				= 91,
			TYPE_TIME				= 92,
			TYPE_TIMESTAMP			= 93,
			GUID					= -11,
			GRAPHIC					= -95,
			VARGRAPHIC				= -96,
			LONGVARGRAPHIC			= -97,
			BLOB					= -98,
			CLOB					= -99,
			DBCLOB					= -350,
			DATALINK				= -400,
			DATALINK_70				= 70,
			ROWID					= -100,
			DISTINCT				= 2001,
			DECFLOAT				= -360,
			TYPE_TIMESTAMP_EXT		= -362,
			TYPE_TIMESTAMP_EXT_TZ	= 95,
			CURSORHANDLE            = -380
		}

		///
		/// STMT
		///
		public enum STMT
		{
			CLOSE					= 0,
			DROP					= 1,
			UNBIND					= 2,
			RESET_PARAMS			= 3,
			SQL_UNBIND				= UNBIND,
		} 

		///
		/// The enums below give CLI-style names to values declared above; each member is
		/// defined by the member it stands for, so the two cannot drift apart.
		///
		public enum SQLHANDLETYPE
		{
			SQL_HANDLE_DBC			= (int)SQL_HANDLE.DBC,
			SQL_HANDLE_STMT			= (int)SQL_HANDLE.STMT,
		}

		public enum SQLENDTRAN
		{
			SQL_ROLLBACK			= (int)SQL_TXN.ROLLBACK,
		}

		public enum COMPLETE_TYPE
		{
			COMMIT					= (int)SQL_TXN.COMMIT,
			ROLLBACK				= (int)SQL_TXN.ROLLBACK,
		}

		public enum SQLINTERNALCONSTANTS
		{
			SQL_ATTR_AUTOCOMMIT		= (int)SQL_ATTR.AUTOCOMMIT,
		}

		public enum SQLATTRIBUTEARGUMENT
		{
			SQL_IS_INTEGER			= (int)SQL_IS.INTEGER,
		}

		///
		/// SQL_CLI: connection attributes under the names the connection code uses. The
		/// debug string is read back through the attribute GetAndSetRemoteDebugString sets (2556).
		///
		public enum SQL_CLI
		{
			SQL_ATTR_ENLIST_IN_DTC	= (int)SQL_ATTR.ENLIST_IN_DTC,
			VS_DBG_STRING			= (int)SQL_ATTR.CLIENT_DEBUGINFO,
		}

		///
		/// SQL_CD: value SQL_ATTR.CONNECT_DEAD reports for a dead connection
		///
		public enum SQL_CD
		{
			TRUE					= SQL_CD_TRUE,
		}

		///
		/// SQL_SC: SQLSpecialColumns identifier type and scope
		///
		public enum SQL_SC
		{
			SQL_ROWVER				= (int)SQL_SPECIALCOLS.ROWVER,
			SQL_SCOPE_SESSION		= (int)SQL_SCOPE.SESSION,
		}

		///
		/// SQL_NULLABLE: SQLSpecialColumns nullable argument
		///
		public enum SQL_NULLABLE
		{
			SQL_NO_NULLS			= (int)SQL_NULLABILITY.NO_NULLS,
		}

		///
		/// SQL_STMT_TYPE: statement kind in IfxExecResultSetParameters.sStmtType for
		/// IfxResultSet.Delete and Insert (the values IBM.Data.DB2's result set passes in the same field)
		///
		public enum SQL_STMT_TYPE
		{
			DELETE_STMT				= 8,
			INSERT_STMT				= 15,
		}

        /// <summary>
        /// Codes without a case here, such as NO_DATA or TOLERATED_ERROR, return the enum name from
        /// ToString, or the bare number when the value is not defined.
        /// </summary>
        public static string ConvertRetcodeToString(Ifx32.RETCODE retcode)
        {
            switch (retcode)
            {
                case Ifx32.RETCODE.SUCCESS:
                    return "SUCCESS";
                case Ifx32.RETCODE.SUCCESS_WITH_INFO:
                    return "SUCCESS_WITH_INFO";
                case Ifx32.RETCODE.ERROR:
                    return "ERROR";
                case Ifx32.RETCODE.INVALID_HANDLE:
                    return "INVALID_HANDLE";
                case Ifx32.RETCODE.ENLIST_INUSE:
                    return "ENLIST_INUSE";
                default:
                    return retcode.ToString();
            }
        }

        // GetDiagErrors
        // Retreives ALL Diagnostic records associated with the specified handle.
        //
        // Function Parameters
        // IntPtr      hHandle;          - Handle to be queried
        // SQL_HANDLE  hType;            - Type of Handle specified
        // RETCODE     retcode;          - Return value that was returned by call to CLI function
        //
        static public IfxErrorCollection GetDiagErrors(
            IntPtr	hHandle,
            SQL_HANDLE	hType,
            RETCODE		retcode
        )
        {
            // Tracing is skipped once runtime shutdown has begun, so the trace calls are never
            // made during shutdown.
            bool  trace = ((!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn());

            ulong tracecontext = 0;
            if (trace)
            {
                IfxTrace.PDEntry(446824641u);
            }
            // Starts from an empty collection; the overload returns null when retcode is SUCCESS,
            // so callers must allow for a null result.
            IfxErrorCollection ErrCol = GetDiagErrors(hHandle, hType, retcode, new IfxErrorCollection());
            if (trace)
            {
                IfxTrace.PDExit(446824641u, 0, tracecontext);
            }
            return ErrCol;
        }

        /// <summary>
        /// Reads every diagnostic record of the handle into the given collection. SUCCESS returns
        /// null without touching the collection, INVALID_HANDLE throws, and any other code runs the
        /// read loop.
        /// </summary>
        [SecuritySafeCritical]
        static public IfxErrorCollection GetDiagErrors(
            IntPtr hHandle,
            SQL_HANDLE hType,
            RETCODE retcode,
            IfxErrorCollection errors
        )
        {
            bool trace = ((! System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn());

            ulong tracecontext = 0;
            if (trace)
            {
                IfxTrace.PDEntry(446825119u);
            }

            switch (retcode)
            {
                case RETCODE.SUCCESS:
                    {
                        if (trace)
                        {
                            IfxTrace.PDExit(446825119u, 0, tracecontext);
                        }
                        return null;
                    }
                case RETCODE.INVALID_HANDLE:
                    {
                        // An invalid handle carries no diagnostic records, so an exception is
                        // thrown in place of reading any.
                        throw ODC.InvalidHandle();
                    }
                default:
                    {
                        CNativeBuffer nativeStateBuffer = null;
                        CNativeBuffer nativeMessageBuffer = null;
                        try
                        {
                            // NULLABLE (12) is borrowed as a byte size for the state buffer; a
                            // five-character state plus terminator in UTF-16 takes 12 bytes.
                            nativeStateBuffer = new CNativeBuffer(NULLABLE); // conservative state length
                            // 1024 bytes gives the 512 UTF-16 characters passed as the buffer
                            // length below.
                            nativeMessageBuffer = new CNativeBuffer(MAX_CONNECTION_STRING_LENGTH);   // message is max len 1024 since it is part of connection string

                            // Record numbers start at 1; the pre-increment in the call makes the
                            // first request use record 1.
                            Int16 indexCounter = 0;				// iterator thru error records
                            Int32 nativeCliRetCode;				// native error code
                            Int16 messageLength;				// message length
                            Int32 sqlInvocationId;

                            // Call SQLGetDiagRecADONET until it returns SQL_NO_DATA , i.e we have processed all diag records 
                            // Break out of the loop also in case of SQL_ERROR or SQL_INVALID_HANDLE
                           
                            for (bool success = true; success; )
                            {
                                // Get the diagnostic record
                                retcode = (RETCODE)UnsafeNativeMethods.Ifx32.
                                    SQLGetDiagRecADONET((Int16)hType,
                                        hHandle,
                                        (Int16)(++indexCounter),
                                        nativeStateBuffer.Ptr,
                                        out nativeCliRetCode,
                                        nativeMessageBuffer.Ptr,
                                        (Int16)(nativeMessageBuffer.Length / 2),
                                        out messageLength,
                                        out sqlInvocationId);
                                if (trace)
                                {
                                    IfxTrace.PDData1(446825119u, 10u, 13u, 0, retcode);
                                }

                                // Loop until SQL_NO_DATA, SQL_ERROR or SQL_INVALID_HANDLE
                                success = (retcode == RETCODE.SUCCESS || retcode == RETCODE.SUCCESS_WITH_INFO);

                                // only add the error if success
                                if(success)
                                    errors.Add(
                                    new IfxError(
                                        (String) nativeMessageBuffer.MarshalToManaged(SQL_C.WCHAR,
                                                                                      SQL_NTS),
                                        (String) nativeStateBuffer.MarshalToManaged(SQL_C.WCHAR,
                                                                                    SQL_NTS),
                                        nativeCliRetCode,
                                        sqlInvocationId));
                            }
                        }
                        finally
                        {
                            // The buffers are disposed in finally so native memory is released
                            // even when the call or marshaling throws.
                            if (null != nativeStateBuffer)
                            {
                                nativeStateBuffer.Dispose();
                            }
                            if (null != nativeMessageBuffer)
                            {
                                nativeMessageBuffer.Dispose();
                            }
                        }
                        if (trace)
                        {
                            IfxTrace.PDExit(446825119u, 0, tracecontext);
                        }
                        // With no records, as when the first call returns NO_DATA, the collection
                        // comes back as passed in, unchanged.
                        return errors;
                    }
            }
        }

        /// <summary>
        /// Reads a single diagnostic field of a handle. Only the two workload-balancing identifiers
        /// produce a string; for any other identifier the native call is still made, but null is
        /// returned.
        /// </summary>
        [SecuritySafeCritical]
        static internal object GetDiagField(
            IfxConnection conn,
            SQL_HANDLE hType,
            IntPtr hHandle,
            SQL_DIAG iRecNumber,
            SQL_DIAG fDiagIdentifier
            ) 
        {
            bool trace = ((!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn());

            ulong tracecontext = 0;
            if (trace)
            {
                IfxTrace.PDEntry(446825850u);
            }

            // Default size is 255 bytes; the server list, transport pool, WLB settings and ACR
            // settings records take 4000 bytes because their text is longer.
            int BufSize = 255;
            switch (fDiagIdentifier) 
            {
                case Ifx32.SQL_DIAG.CLIENT_SYSPLEX:
                    {
                        if ((iRecNumber == SQL_DIAG.CLIENT_SYSPLEX_SERVER_LIST) 
                             || (iRecNumber == SQL_DIAG.CLIENT_SYSPLEX_TRANSPORT_POOL))
                        {
                            BufSize = 4000;
                        }
                        break;
                    }
                case Ifx32.SQL_DIAG.CLIENT_SYSPLEX_STATISTICS:
                    {
                        if ((iRecNumber == SQL_DIAG.CLIENT_SYSPLEX_WLB_SETTINGS)
                             || (iRecNumber == SQL_DIAG.CLIENT_SYSPLEX_ACR_SETTINGS))
                        {
                            BufSize = 4000;
                        }
                        break;
                    }
                default:
                    break;
            } 

            int  StringLengthPtr = 0;
            object  Value = null;


            // This buffer is never disposed in this method.
            CNativeBuffer nativeBuffer = new CNativeBuffer(BufSize);
            
            RETCODE retcode = (RETCODE)UnsafeNativeMethods.Ifx32.SQLGetDiagFieldW(
                                                                 (Int16)hType,
                                                                 hHandle,
                                                                 (Int16)iRecNumber,
                                                                 (Int16)fDiagIdentifier,
                                                                 nativeBuffer.Ptr,
                                                                 nativeBuffer.Length,
                                                                 out StringLengthPtr
                                                              );

            if (trace)
            {
                IfxTrace.PDData1(446825850u, 10u, 13u, 0, retcode);
                IfxTrace.PDData2(446825850u, 20u, 13u, 0, (Int32) iRecNumber, 13u, 0, (Int32) fDiagIdentifier);
                IfxTrace.PDData1(446825850u, 40u, 1u, 0, nativeBuffer.Ptr);
            }

            // TOLERATED_ERROR is accepted along with the success codes so that a tolerated error
            // does not trigger error handling.
            if ((retcode != RETCODE.SUCCESS) 
                && (retcode != RETCODE.SUCCESS_WITH_INFO)
                && (retcode != RETCODE.TOLERATED_ERROR))
            {
                // The value is still read after this call whenever HandleError returns instead of
                // throwing.
                conn.HandleError(hHandle, hType, retcode);
            }

            switch (fDiagIdentifier) 
            {

                case (Ifx32.SQL_DIAG.CLIENT_SYSPLEX):
                case (Ifx32.SQL_DIAG.CLIENT_SYSPLEX_STATISTICS):
                {
                    // The byte length from SQLGetDiagFieldW is halved to give the character
                    // count passed to PtrToStringUni.
                    Value = System.Runtime.InteropServices.Marshal.PtrToStringUni(
                                    nativeBuffer.Ptr, 
                                    StringLengthPtr / 2);
                    if (trace)
                    {
                        IfxTrace.PDData1(446825850u, 30u, 6u, 0, (string) Value);
                    }

                    break;
                }
                default:
                    break;
            }

            if (trace)
            {
                IfxTrace.PDExit(446825850u, 0, tracecontext);
            }

            return Value;
        }
   }
}
