// -----------------
// Namespace Imports
// -----------------
using System;
using System.Data.SqlTypes;

namespace IBM.Data.DB2
{
    //// ---------------------------------------------------------
    //// CLASS: DB232
    //// ---------------------------------------------------------
    sealed internal class DB232
    {
        public const int SIGNED_OFFSET = -20;
        public const int UNSIGNED_OFFSET = -22;

        //////////////////////////////
        // Miscellaneous definitions
        //////////////////////////////
        public const int SQL_HANDLE_NULL = 0;
        /// <summary>
        /// These negative markers differ from one another and from any real length of zero or more,
        /// so one integer can hold either a length or one of these markers.
        /// </summary>
        public const int SQL_NULL_DATA = -1;
        public const int SQL_DEFAULT_PARAM = -5;
        public const int SQL_UNASSIGNED = -7;
        public const int SQL_DATA_AT_EXEC = -2;

        //////////////////////////////
        // Column ordinals used for metadata results
        //////////////////////////////
        public const int PROCEDURE_SCHEMA = 2;
        /// <summary>
        /// Fixed column positions read from catalog result sets; changing one makes the reader take
        /// a different column, so COLUMN_NAME reads column 4 and ORDINAL_POSITION reads column 18.
        /// </summary>
        public const int COLUMN_NAME = 4;
        public const int COLUMN_TYPE = 5;
        public const int DATA_TYPE = 6;
        public const int COLUMN_SIZE = 8;
        public const int DECIMAL_DIGITS = 10;
        public const int NUM_PREC_RADIX = 11;
        public const int NULLABLE = 12;
        public const int ORDINAL_POSITION = 18;
        public const int MODULE_NAME = 21;

        //////////////////////////////
        // Describe Level
        //////////////////////////////
        public const int SQL_DESCRIBE_NONE = 0x0;
        /// <summary>
        /// The levels rise in order from NONE (0) to EXTENDED (3), so a higher number asks for more
        /// describe information.
        /// </summary>
        public const int SQL_DESCRIBE_LIGHT = 0x1;
        public const int SQL_DESCRIBE_REGULAR = 0x2;
        public const int SQL_DESCRIBE_EXTENDED = 0x3;

        //////////////////////////////
        // Global variables 
        //////////////////////////////
        public const int SQLO_OK = 0x00000000;
        /// <summary>
        /// unchecked is needed because these hex values are above Int32.MaxValue; the cast keeps
        /// the bit pattern, so each constant ends up negative.
        /// </summary>
        public const int SQLO_CHAR_IN_DNG = unchecked((int)0x870F00CA); // SQLO_CHAR_IN_DNG
        public const int SQLO_DBCSTRUNC = unchecked((int)0x870F00C0);	// double byte character string truncated 
        public const int SQLO_BUFFSMALL = unchecked((int)0x870F00BC);	//invalid buffer length   

        internal const int PRDID_MAXSIZE = 11;
        internal const int HOST_NAME_MAXSZ = 255;
        internal const int SERVICE_NAME_MAXSZ = 14;

        /// <summary>
        /// SQL_NTS is the ODBC length marker for a null-terminated string; GetDiagErrors passes it
        /// when turning the state and message buffers into strings.
        /// </summary>
        public const int SQL_NTS = -3;

        /*

         DataTypes and constants from SQLCLI.H

        */

        //----------------------------------------------
        // COSTANTS
        //----------------------------------------------

        public const int SQL_CP_OFF= 0;
        public const int SQL_CP_ONE_PER_DRIVER = 1;
        public const int SQL_CP_ONE_PER_HENV = 2;

        public const int SQL_CD_TRUE = 1;
        public const int SQL_CD_FALSE = 0;     //Connection is not dead (By convention)

        public const int CLI_TIMEOUT_CONNECT_DEFAULT = 0;
        /// <summary>
        /// 32767 is Int16.MaxValue, the largest value a short can hold.
        /// </summary>
        public const int CLI_TIMEOUT_CONNECT_MAX     = 32767;
        public const int BATCH_COMMAND_TIMEOUT_DEFAULT = 60;          // 60 seconds

        /// <summary>
        /// Int32.MaxValue (2147483647) stands for "no length limit", so it must never be taken as a
        /// real buffer size.
        /// </summary>
        public const int SQL_LENGTH_UNLIMITED = Int32.MaxValue;

        /// <summary>
        /// Besides the connection string limit, this sizes the message buffer in GetDiagErrors and
        /// is the number shown by ODC.ConnectionStringTooLong.
        /// </summary>
        public const int MAX_CONNECTION_STRING_LENGTH= 1024;        

        public const int SQLE_MAX_ARM_CRL_SIZE = 255;

        //----------------------------------------------
        // ENUMERATIONS
        //----------------------------------------------

        public enum HANDLER : int
        {
            IGNORE = 0,
            THROW = 1,
        }

        /// <summary>
        /// SUCCESS and SUCCESS_WITH_INFO take the implicit values 0 and 1. GetDiagErrors and
        /// GetDiagField both treat these two as success, and GetDiagField also lets TOLERATED_ERROR
        /// (20383) through without calling HandleError.
        /// </summary>
        public enum RETCODE : int
        {
            SUCCESS,
            SUCCESS_WITH_INFO,
            ERROR = -1,
            INVALID_HANDLE = -2,
            SQL_NEED_DATA = 99,
            NO_DATA = 100,
            TOLERATED_ERROR = 20383,
            ENLIST_INUSE = 999,
        }

        /// <summary>
        /// ENV starts at 1, so DBC, STMT and DESC are 2, 3 and 4. The value is cast to short when
        /// it is passed to the native diagnostic calls.
        /// </summary>
        public enum SQL_HANDLE : int
        {
            ENV = 1,
            DBC,
            STMT,
            DESC,	/* ->SQL99* -> ODBC */
        }

        public enum SQL_HC : int
        {
            OFF,
            ON,
        }

        /// <summary>
        /// Some members further down are aliases that share a value with another member, for
        /// example DEAD and CONNECTION_DEAD are both 1209. Enum.ToString on such a shared value may
        /// print either name.
        /// </summary>
        public enum SQL_ATTR : int
        {
            /* Statement attributes */
            QUERY_TIMEOUT = 0,
            APP_ROW_DESC = 10010,
            APP_PARAM_DESC = 10011,
            IMP_ROW_DESC = 10012,
            IMP_PARAM_DESC = 10013,
            METADATA_ID = 10014,
            /* Connection attributes */
            AUTOCOMMIT      = 102,
            TXN_ISOLATION   = 108,
            CURRENT_CATALOG = 109,
            LOGIN_TIMEOUT      = 103,
            ODBC_VERSION       = 200,
            CONNECTION_POOLING = 201,
            ENLIST_IN_DTC =  1207,
            CONNECTION_DEAD =  1209,
            DEFERRED_PREPARE =       1277, /* ODBC V3 */
            INFO_USERID = 1281,
            INFO_WRKSTNNAME = 1282,
            INFO_APPLNAME = 1283,
            INFO_ACCTSTR = 1284,
            /*
             * Values 2500 - 3500 are reserved for 950
             * fixpack special attributes
             */
            INFO_PROGRAMID = 2511,
            // Please see sqlcli.h of CLI dll code
            // Added FixPack attributes for 1002 APARs
            INFO_PROGRAMNAME = 2516,   // 1002 version of SQL_ATTR_INFO_PROGRAMID
            APP_TYPE = 2473,
            DESCRIBE_OUTPUT_LEVEL = 2506,
            PREPARE_BATCH_ONLY = 2510,
            ENLIST_IN_DTC_DOTNET = 2515,    // Added 2/20/2012 for 1002 APAR PM91414
            XML_DECLARATION = 2552,
            CURRENT_IMPLICIT_XMLPARSE_OPTION = 2553,
            ARM_CORRELATOR = 2554,
            CLIENT_DEBUGINFO = 2556,
            USE_TRUSTED_CONTEXT = 2561,
            TRUSTED_CONTEXT_USERID = 2562,
            TRUSTED_CONTEXT_PASSWORD = 2563,
            USER_REGISTRY_NAME = 2564,
            DECFLOAT_ROUNDING_MODE = 2565,
            SQL_DB2_DRIVER_TYPE = 2567,
            DIAGLEVEL = 2574,
            CLI_INTERNAL_ATTRIBUTES1 = 2569,	// PM37441 - add internal attribute enhancements - att_appl_id

            GET_LATEST_MEMBER = 3008,           // Connection string keyword AlternateServerPortNumber

            RETRYBINDONERROR = 3010,   //bind option 

            FET_BUF_SIZE = 3001,			// Connection String keyword FetchBufferSize
            DBC_SYS_NAMING = 3017,		// Used to set db2set DB2IQUOTEDSYSNAMES
            INFO_CORRTOKEN = 3024,  // Connection String keyword - programid.corrtoken 
            // Names some callers use for the attributes above
            INFO_ARM_CORRELATOR = ARM_CORRELATOR,
            LAST_DEBUG_STRING = CLIENT_DEBUGINFO,   // read back what SendDebugInfoToServer sets
            SYSTEM_NAMING = DBC_SYS_NAMING,
            RETRY_ON_ERROR = RETRYBINDONERROR,
            DEAD = CONNECTION_DEAD,
            // No caller sets these two; the driver answers them (provider-chosen numbers)
            DESCRIBE_PARAM = 2570,
            INFO_KEYWORD = 2571,
        }

        //Sysplex Diag Ids
        public enum SQL_DIAG : int
        {
            /// <summary>
            /// CLIENT_SYSPLEX and CLIENT_SYSPLEX_STATISTICS are field identifiers, while the small
            /// values 1 to 6 are passed as record numbers to GetDiagField. GetDiagField pairs the
            /// two to decide whether to use a 4000-byte buffer.
            /// </summary>
            CLIENT_SYSPLEX = 2524,
            CLIENT_SYSPLEX_STATISTICS = 2528,
            CLIENT_SYSPLEX_WLB_SETTINGS = 1,
            CLIENT_SYSPLEX_ACR_SETTINGS = 2,
            CLIENT_SYSPLEX_SERVER_LIST = 3,
            CLIENT_SYSPLEX_TRANSPORT_POOL = 4,
            CLIENT_SYSPLEX_TRANSPORT = 5,
            CLIENT_SYSPLEX_ACR = 6,
            SQL_DIAG_SQLCA = 3037,  // To return sqlca - STATIC SECTION SYNCH PHASE II with NO g_p_siSyncState. 
        };

        public enum SQL_APP_TYPE : int
        {
            ADONET = 4,
        }

        /// <summary>
        /// The values are ODBC and DB2 CLI type codes, so many are negative. DATE, TIME and
        /// TIMESTAMP (9 to 11) sit beside TYPE_DATE, TYPE_TIME and TYPE_TIMESTAMP (91 to 93) as
        /// separate codes.
        /// </summary>
        public enum SQL_TYPE : int
        {
            CHAR = 1,
            VARCHAR = 12,
            LONGVARCHAR = (-1),
            WCHAR = (-8),
            WVARCHAR = (-9),
            WLONGVARCHAR = (-10),
            DECIMAL = 3,
            NUMERIC = (2),
            SMALLINT = (5),
            INTEGER = (4),
            REAL = (7),
            FLOAT = (6),
            DOUBLE = (8),
            BIT = (-7),
            TINYINT = (-6),
            BIGINT = (-5),
            BINARY = (-2),
            VARBINARY = (-3),
            LONGVARBINARY = (-4),
            XML = (-370),
            DATE = 9,
            TIME = 10,
            TIMESTAMP = 11,

            TYPE_DATE = 91,
            TYPE_TIME = 92,
            TYPE_TIMESTAMP = 93,

            GUID = (-11),
            GRAPHIC = (-95),
            VARGRAPHIC = (-96),
            LONGVARGRAPHIC = (-97),
            BLOB = (-98),
            CLOB = (-99),
            DBCLOB = (-350),
            DATALINK = (-400),
            DATALINK_70 = (70),
            ROWID = (-100),
            DISTINCT = (2001),
            DECFLOAT = (-360),

            /*NOTE: We do not support the following types on the client*/
            TYPE_TIMESTAMP_EXT = (-362),
            TYPE_TIMESTAMP_EXT_TZ = (95),
            CURSORHANDLE = (-380)
        }

        public enum SQL_CONVERT : int
        {
            BIGINT = 53,
            BINARY = 54,
            BIT = 55,
            CHAR = 56,
            DATE = 57,
            DECIMAL = 58,
            DOUBLE = 59,
            FLOAT = 60,
            INTEGER = 61,
            LONGVARCHAR = 62,
            NUMERIC = 63,
            REAL = 64,
            SMALLINT = 65,
            TIME = 66,
            TIMESTAMP = 67,
            TINYINT = 68,
            VARBINARY = 69,
            VARCHAR = 70,
            LONGVARBINARY = 71
        }

        /// <summary>
        /// C types describe the buffer layout on the client side. Several share their number with
        /// an SQL_TYPE member (CHAR 1, WCHAR -8, DOUBLE 8), while others such as SLONG (-16) have
        /// no matching SQL type.
        /// </summary>
        public enum SQL_C : int
        {
            CHAR = 1,
            WCHAR = (-8),
            SLONG = (-16),
            SSHORT = (-15),
            REAL = (7),
            DOUBLE = (8),
            BIT = (-7),
            UTINYINT = (-28),
            SBIGINT = (-25),
            BINARY = (-2),

            TYPE_DATE = 91,
            TYPE_TIME = 92,
            TYPE_TIMESTAMP = 93,

            NUMERIC = 2,
            GUID = (-11),
            DEFAULT = 99,		/* SQL_C_DEFAULT is return only by SQL_COLUMN_CONCISE_TYPE in   */
            /* SQLColAttribute when using a value of SQL_C_TYPE_TIMESTAMP for 	 */
            /* APD_DESC_CONCISE_TYPE. 						 */
            ARD_TYPE = (-99),
            DECIMAL_OLEDB = 2514, // Relationship to SQL is 2514 = 3 + NONCHAR_TYPE_OFFSET(-20) + UNSIGNED_OFFSET(-22) + DB2_DISTINCT_TYPE(2003)
            DECIMAL_IBM = 3,
            DECIMAL64 = -360,
            DECIMAL128 = -361,
            TYPE_TIMESTAMP_EXT = (-362),  // represents TYPE_TIMESTAMP with precision upto 12 
            BINARYXML = (-363),
            TYPE_TIMESTAMP_EXT_TZ = (-364),
            /// <summary>
            /// TCHAR resolves to -8; GetDiagErrors reads its diagnostic texts as WCHAR.
            /// </summary>
            TCHAR = WCHAR,          // character data goes through the W entry points

        }

        public enum SQL_UNNAMED : int
        {
            NAMED = 0,
            UNNAMED = 1,
        }

        public enum SQL_UPDATABLE : int
        {
            READONLY = 0,
            WRITE = 1,
            READWRITE_UNKNOWN = 2,
        }

        /// <summary>
        /// COUNT is 1001 and the unassigned members after it count up by one, so TYPE is 1002 and
        /// OCTET_LENGTH is 1013. From ALLOC_TYPE on every value is explicit, and several of them
        /// match SQL_COLUMN numbers: CONCISE_TYPE 2, UNSIGNED 8, UPDATABLE 10 and TYPE_NAME 14.
        /// </summary>
        public enum SQL_DESC : int
        {
            COUNT = 1001,
            TYPE,
            LENGTH,
            OCTET_LENGTH_PTR,
            PRECISION,
            SCALE,
            DATETIME_INTERVAL_CODE,
            NULLABLE,
            INDICATOR_PTR,
            DATA_PTR,
            NAME,
            UNNAMED,
            OCTET_LENGTH,
            ALLOC_TYPE = 1099,
            CONCISE_TYPE = 2,
            UNSIGNED = 8,
            TYPE_NAME = 14,
            UPDATABLE = 10,
            AUTO_UNIQUE_VALUE = 11,
            COLUMN_NAME = 1,
            COLUMN_TABLE_NAME = 15,
            COLUMN_OWNER_NAME = 16,
            COLUMN_CATALOG_NAME = 17,
            BASE_COLUMN_NAME = 22,
            BASE_TABLE_NAME = 23,
        }

        public enum STMT : int
        {
            CLOSE = 0,
            DROP = 1,
            UNBIND = 2,
            RESET_PARAMS = 3,
        }

        /// <summary>
        /// SQLFreeStmt, SQLEndTran and SQL_ATTR.DEAD values under the names the reader and the
        /// connection use; each member is the value declared above, so the two cannot drift apart.
        /// </summary>
        public enum QUERYOPTION : int
        {
            /// <summary>
            /// Casting through STMT keeps CLOSE at 0 and UNBIND at 2.
            /// </summary>
            CLOSE = (int)STMT.CLOSE,
            UNBIND = (int)STMT.UNBIND,
        }

        public enum COMMITOPTION : int
        {
            /// <summary>
            /// SQL_TXN is declared further down the class; C# allows this forward reference to a
            /// constant, so COMMIT resolves to 0.
            /// </summary>
            COMMIT = (int)SQL_TXN.COMMIT,
        }

        public enum SQL_DEAD : int
        {
            /// <summary>
            /// YES takes SQL_CD_TRUE and so is 1; SQL_CD_FALSE (0) has no member here.
            /// </summary>
            YES = SQL_CD_TRUE,
        }

        public enum SQL_SCOPE : int
        {
            CURROW = 0,
            TRANSACTION = 1,
            SESSION = 2,
        }
        /// <summary>
        /// Each level is a separate bit (1, 2, 4, 8, 0x20), so levels can be combined in one mask
        /// and tested with a bitwise AND.
        /// </summary>
        public enum SQL_ISOLATION : int
        {
            READ_UNCOMMITTED = 0x00000001,
            READ_COMMITTED = 0x00000002,
            REPEATABLE_READ = 0x00000004,
            SERIALIZABLE = 0x00000008,
            NOCOMMIT = 0x00000020,
        }

        public enum SQL_MAX : int
        {
            NUMERIC_LEN = 16,
            CURSORNAME_LEN = 128,
            SQJ_DSSLRSZ = 32767,
            DRDA_QRYROWSET_MAX = 32767,
        }

        public enum SQL_PARAM : int
        {
            TYPE_UNKNOWN = 0,
            INPUT = 1,
            INPUT_OUTPUT = 2,
            RESULT_COL = 3,
            OUTPUT = 4,
            RETURN_VALUE = 5,
        }
        public enum SQL_COLUMN : int
        {
            COUNT = 0,
            NAME = 1,
            TYPE = 2,
            LENGTH = 3,
            PRECISION = 4,
            SCALE = 5,
            DISPLAY_SIZE = 6,
            NULLABLE = 7,
            UNSIGNED = 8,
            MONEY = 9,
            UPDATABLE = 10,
            AUTO_INCREMENT = 11,
            CASE_SENSITIVE = 12,
            SEARCHABLE = 13,
            TYPE_NAME = 14,
            TABLE_NAME = 15,
            OWNER_NAME = 16,
            QUALIFIER_NAME = 17,
            LABEL = 18,
        }

        public enum SQL_IS : int
        {
            POINTER = (-4),
            INTEGER = (-6),
            UINTEGER = (-5),
            SMALLINT = (-8)
        }

        public enum SQLDD_KEYTYPE : int
        {
            NONE = 0,
            PRIMARYKEY,
            UNIQUEINDEX
        }

        public enum SQL_NULLABILITY : int
        {
            NO_NULLS = 0,
            NULLABLE = 1,
            UNKNOWN = 2,
        }


        public enum SQL_INDEX : int
        {
            UNIQUE = 0,
            ALL = 1,
        }

        public enum SQL_SS : int
        {
            VARIANT = -150,
        }

        /// <summary>
        /// Members are offsets from BASE (1200), so COLUMN_HIDDEN is 1211, COLUMN_KEY is 1212 and
        /// the three VARIANT members are 1215 to 1217. Changing BASE moves all of them.
        /// </summary>
        public enum SQL_CA_SS : int
        {
            BASE = (1200), // non public, no contributed define in MSCLIx.h


            COLUMN_HIDDEN = (BASE + 11), // server_metadata8._column_flags._is_hidden


            COLUMN_KEY = (BASE + 12), // server_metadata8._column_flags._is_key


            VARIANT_TYPE = (BASE + 15), // CLIENTVARIANTTYPE (clientmetadata8)
            VARIANT_SQL_TYPE = (BASE + 16), // SQLVARIANT_SQL_TYPE
            VARIANT_SERVER_TYPE = (BASE + 17)  // SQLVARIANT_SERVER_TYPE 
        }

        public enum SQL_INFO : int
        {
            DATA_SOURCE_NAME = 2,
            DRIVER_NAME = 6,
            DRIVER_VER = 7,
            ODBC_VER = 10,
            SERVER_NAME = 13,
            DATABASE_NAME = 16,
            DBMS_VER = 18,
            DBMS_NAME = 17,
            DRIVER_ODBC_VER = 77,
            DBMS_FUNCTIONLVL = 203
        }

        /// <summary>
        /// Bit flags, one per type, each a distinct power of two from 0x1 up to 0x01000000, so one
        /// int mask can hold any mix of conversion targets.
        /// </summary>
        public enum SQL_CVT : int
        {
            CHAR = 0x00000001,
            NUMERIC = 0x00000002,
            DECIMAL = 0x00000004,
            INTEGER = 0x00000008,
            SMALLINT = 0x00000010,
            FLOAT = 0x00000020,
            REAL = 0x00000040,
            DOUBLE = 0x00000080,
            VARCHAR = 0x00000100,
            LONGVARCHAR = 0x00000200,
            BINARY = 0x00000400,
            VARBINARY = 0x00000800,
            BIT = 0x00001000,
            TINYINT = 0x00002000,
            BIGINT = 0x00004000,
            DATE = 0x00008000,
            TIME = 0x00010000,
            TIMESTAMP = 0x00020000,
            LONGVARBINARY = 0x00040000,
            INTERVAL_YEAR_MONTH = 0x00080000,
            INTERVAL_DAY_TIME = 0x00100000,
            /* new in 2.0 */
            WCHAR = 0x00200000,
            WLONGVARCHAR = 0x00400000,
            WVARCHAR = 0x00800000,
            GUID = 0x01000000,
        }


        public enum SQL_SPECIALCOLS : int
        {
            BEST_ROWID = 1,
            ROWVER = 2
        }

        public enum SQL_SPECIALCOLUMNSET : int
        {
            SCOPE = 1,
            COLUMN_NAME = 2,
            DATA_TYPE = 3,
            TYPE_NAME = 4,
            COLUMN_SIZE = 5,
            BUFFER_LENGTH = 6,
            DECIMAL_DIGITS = 7,
            PSEUDO_COLUMN = 8
        }

        public enum SQL_PRIMARYKEYS : int
        {
            CATALOGNAME = 1,
            SCHEMANAME = 2,
            TABLENAME = 3,
            COLUMNNAME = 4,
            KEY_SEQ = 5,
            PKNAME = 6
        }

        public enum SQL_TXN : int
        {
            COMMIT = 0,
            ROLLBACK = 1
        }

        public enum SQL_STATISTICS : int
        {
            CATALOGNAME = 1,
            SCHEMANAME = 2,
            TABLENAME = 3,
            NONUNIQUE = 4,
            INDEXQUALIFIER = 5,
            INDEXNAME = 6,
            TYPE = 7,
            ORDINAL_POSITION = 8,
            COLUMN_NAME = 9,
            ASC_OR_DESC = 10,
            CARDINALITY = 11,
            PAGES = 12,
            FILTER_CONDITION = 13
        }

        public enum SQL_STATISTICS_RESERVED : int
        {
            QUICK = 0,
            ENSURE = 1
        }

        public enum SQL_DRIVER : int
        {
            NOPROMPT = 0,
            COMPLETE = 1,
            PROMPT = 2,
            COMPLETE_REQUIRED = 3
        }

        /// <summary>
        /// The five listed codes map to fixed strings. Any other value falls back to Enum.ToString,
        /// which gives the member name for a declared code (100 becomes "NO_DATA") and plain digits
        /// for an undeclared one (5 becomes "5").
        /// </summary>
        public static string ConvertRetcodeToString(RETCODE retcode)
        {
            switch (retcode)
            {
                case RETCODE.SUCCESS:
                    return "SUCCESS";
                case RETCODE.SUCCESS_WITH_INFO:
                    return "SUCCESS_WITH_INFO";
                case RETCODE.ERROR:
                    return "ERROR";
                case RETCODE.INVALID_HANDLE:
                    return "INVALID_HANDLE";
                case RETCODE.ENLIST_INUSE:
                    return "ENLIST_INUSE";
            }
            return retcode.ToString();
        }

        // wrapper for GetDiagRec
        public static IBM.Data.DB2.DB2ErrorCollection GetDiagErrors(System.IntPtr hHandle, DB232.SQL_HANDLE hType, DB232.RETCODE retcode)
        {
            // The trace check is skipped once the runtime has begun shutting down, so nothing is
            // traced while the process is being torn down.
            bool traceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceTime = 0;
            if(traceOn)
                DB2Trace.PDEntry(446824643u);

            // Delegates to the four-argument overload with a fresh collection. The caller
            // therefore gets either null for SUCCESS or a new collection that holds only this
            // handle's records.
            DB2ErrorCollection dataerrors = GetDiagErrors(hHandle, hType, retcode, new DB2ErrorCollection());

            if(traceOn)
                DB2Trace.PDExit(446824643u, 0, traceTime);

            return dataerrors;
        }

        // Get diagnostic error message info
        [System.Security.SecuritySafeCritical]
        public static DB2ErrorCollection GetDiagErrors(System.IntPtr hHandle, DB232.SQL_HANDLE hType, DB232.RETCODE retcode, DB2ErrorCollection errors)
        {
            bool traceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceTime = 0;
            if(traceOn)
                DB2Trace.PDEntry(446825121u);

            // SUCCESS returns null rather than an empty collection, so callers must test for null.
            // INVALID_HANDLE throws at once because there is no usable handle to read records
            // from. Every other code, including ERROR and NO_DATA, goes on to read the records.
            switch (retcode)
            {
                case RETCODE.SUCCESS: // no diag info available
                    {
                        if(traceOn)
                            DB2Trace.PDExit(446825121u, 0, traceTime);
                        return null;
                    }
                case RETCODE.INVALID_HANDLE:
                    {
                        throw ODC.InvalidHandle();
                    }

            }

            // The pre-increment inside the native call makes the first request read record 1, then
            // 2, and so on.
            short i = 0; // counter for SQLGetDiagRec; 1-based not zero-based
            int NativeError;
            short Length;
            int DiagValue;

            RETCODE local_retcode;

            CNativeBuffer StateBuffer = null;
            CNativeBuffer MessageBuffer = null;
            // Both native buffers are released in the finally block, even when the native call or
            // a DB2Error constructor throws partway through the loop.
            try
            {
                StateBuffer = new CNativeBuffer(DB232.NULLABLE);
                MessageBuffer = new CNativeBuffer(DB232.MAX_CONNECTION_STRING_LENGTH);

                bool moreErrors = true;
                while (moreErrors)
                {
                    // The capacity passed is half the buffer's Length because the text is two-byte
                    // WCHAR, so a Length of 1024 allows 512 characters. The same two buffers are
                    // reused for every record, so each record's text overwrites the previous one.
                    local_retcode = (RETCODE)UnsafeNativeMethods.DB232.SQLGetDiagRecADONET((short)hType, hHandle, ++i,
                                StateBuffer.Ptr, out NativeError, MessageBuffer.Ptr, (short)(MessageBuffer.Length / 2), out Length, out DiagValue);

                    if(traceOn)
                        DB2Trace.PDData1(446825121u, 10, 13, 0, local_retcode);

                    // The ODBC call returns NO_DATA once the record number passes the last record,
                    // and that or any other failure ends the loop. A handle holding three records
                    // therefore takes four calls, and the fourth call adds nothing.
                    if (local_retcode == RETCODE.SUCCESS || 
                        (local_retcode == (RETCODE.SUCCESS_WITH_INFO)))
                    {
                        moreErrors = true;
                    }
                    else
                    {
                        moreErrors = false;
                    }

                    if (moreErrors)
                    {      
                            // Records are appended to the caller's collection, so anything already
                            // in it is kept and that same collection is returned.
                            errors.Add(new DB2Error((string)MessageBuffer.MarshalToManaged(SQL_C.WCHAR, SQL_NTS),
                            (string)StateBuffer.MarshalToManaged(SQL_C.WCHAR, SQL_NTS),
                             NativeError, DiagValue));
                              
                    }
                }
            }
            finally
            {
                if (null != StateBuffer)
                {
                    StateBuffer.Dispose();
                }
                if (null != MessageBuffer)
                {
                    MessageBuffer.Dispose();
                }
            }

            if(traceOn)
                DB2Trace.PDExit(446825121u, 0, traceTime);

            return errors;
        }

        //Gets a diag field; the output buffer is 255 bytes, 4000 for the sysplex lists and settings.
        [System.Security.SecuritySafeCritical]
        internal static object GetDiagField(DB2Connection conn, SQL_HANDLE hType, System.IntPtr hHandle, SQL_DIAG iRecNumber, SQL_DIAG fDiagIdentifier)
        {
            bool traceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceTime = 0;
            if(traceOn)
                DB2Trace.PDEntry(446825852u);

            // initialize local vars
            int bufferLen = 255;
            int outputLen = 0;

            object value = null;
            // && binds tighter than ||. The 4000-byte case is therefore either CLIENT_SYSPLEX with
            // record SERVER_LIST (3) or TRANSPORT_POOL (4), or CLIENT_SYSPLEX_STATISTICS with
            // record WLB_SETTINGS (1) or ACR_SETTINGS (2). For example, CLIENT_SYSPLEX with record
            // WLB_SETTINGS keeps 255 bytes.
            if( fDiagIdentifier == SQL_DIAG.CLIENT_SYSPLEX && 
                (iRecNumber == SQL_DIAG.CLIENT_SYSPLEX_SERVER_LIST ||
                  iRecNumber == SQL_DIAG.CLIENT_SYSPLEX_TRANSPORT_POOL) || 
                 fDiagIdentifier == SQL_DIAG.CLIENT_SYSPLEX_STATISTICS &&
                 (iRecNumber == SQL_DIAG.CLIENT_SYSPLEX_WLB_SETTINGS || iRecNumber == SQL_DIAG.CLIENT_SYSPLEX_ACR_SETTINGS) )
            {
                bufferLen = 4000;
            }

            CNativeBuffer nativebuffer = new CNativeBuffer(bufferLen);

            // Allocating the Threshold size buffer instead of 255, just before passing it to 
            // GetDiagField. We need to zero the buffer again, as each time assignment may not work.

            if (fDiagIdentifier == SQL_DIAG.CLIENT_SYSPLEX || 
                fDiagIdentifier == SQL_DIAG.CLIENT_SYSPLEX_STATISTICS || 
                fDiagIdentifier == SQL_DIAG.SQL_DIAG_SQLCA)
            {
                nativebuffer._buffer = System.IntPtr.Zero;
                nativebuffer._buffer = nativebuffer.Ptr;
                SafeNativeMethods.ZeroMemory(nativebuffer._buffer, nativebuffer._bufferlen);
            }

            // get field from server
            RETCODE retcode = (RETCODE)UnsafeNativeMethods.DB232.SQLGetDiagFieldW((short)hType, hHandle, (short)iRecNumber, (short)fDiagIdentifier,
                         nativebuffer.Ptr, nativebuffer.Length, out outputLen);

            if(traceOn)
                DB2Trace.PDData1(446825852u, 10, 13, 0, retcode);

            if(traceOn)
                DB2Trace.PDData2(446825852u, 20, 13, 0, (int)iRecNumber, 13, 0, (int)fDiagIdentifier);

            if(traceOn)
                DB2Trace.PDData1(446825852u, 40, 1, 0, nativebuffer.Ptr);

            // check for errors
            if (retcode != RETCODE.SUCCESS &&
                retcode != RETCODE.SUCCESS_WITH_INFO &&
                retcode != RETCODE.TOLERATED_ERROR)
            {
                // though we are getting a diag error, possibly there is another error on the original handle
                conn.HandleError(hHandle, hType, retcode);
            }

            // Convert the output to CLR equivalent type
            switch (fDiagIdentifier)
            {
                // Conversion runs only after HandleError has returned. Any identifier other than
                // the two sysplex ones and SQL_DIAG_SQLCA leaves value null.
                case DB232.SQL_DIAG.CLIENT_SYSPLEX:
                case DB232.SQL_DIAG.CLIENT_SYSPLEX_STATISTICS:
                    // outputLen is a byte count, and halving it gives the number of UTF-16
                    // characters, so 40 bytes come back as a 20-character string.
                    value = System.Runtime.InteropServices.Marshal.PtrToStringUni(nativebuffer.Ptr, outputLen / 2);
                    if(traceOn)
                        DB2Trace.PDData1(446825852u, 30, 6, 0, (string)value);
                    if (traceOn)
                        DB2Trace.PDData1(446825852u, 50, 13, 0, outputLen);
                    break;

                case DB232.SQL_DIAG.SQL_DIAG_SQLCA:
                    // The buffer's bytes are copied into a new sqlca structure. The buffer was
                    // zeroed beforehand for this identifier, so fields the driver did not write
                    // read as zero.
                    value = (sqlca)System.Runtime.InteropServices.Marshal.PtrToStructure(
                        nativebuffer.Ptr, typeof(sqlca));
                    break;
            }

            if(traceOn)
                DB2Trace.PDExit(446825852u, 0, traceTime);

            // Callers must cast the result: a string for the sysplex identifiers, an sqlca for
            // SQL_DIAG_SQLCA, and null otherwise.
            return value;
        }
    }// Class DB232
} // namespace IBM.Data.DB2
