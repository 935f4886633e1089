/*
 * Translates between the driver's type systems through one fixed table of immutable TypeMap rows.
 * Each row pairs a DB2Type, a DbType, two DDTypes codes, a CTypes code, a CLR type, CLI SQL and C
 * type codes, and fixed sizes. The static lookups pick a row from a DB2Type, a DbType, a DDTypes
 * code, a CLR Type, an SQL type code or a runtime parameter value; the value path also reports the
 * byte length to bind. The DateTime paths need the connection, because a server reporting
 * VARIABLE_LEN_TIMESTAMP gets the extended timestamp row. GetTypeName later renders a chosen row's
 * name pattern into SQL text, and UpgradeSignedType widens a row for unsigned data.
 */
namespace IBM.Data.DB2
{
   using System;
   using System.Data;
   using System.Runtime.InteropServices;
   using IBM.Data.DB2Types;

   /// <summary>
   /// Rows are handed out as shared static instances and every field is readonly, so a lookup
   /// returns the same object each time rather than building a new one; the constructor is private,
   /// so the static table below holds the only instances.
   /// </summary>
   internal sealed class TypeMap
   {
      //Private constructor to create instances of this type       

      private TypeMap(
         string db2TypeName,
         IBM.Data.DB2.DB2Type db2Type,
         System.Data.DbType dbType,
         DDTypes ddType,
         DDTypes inputDDtype,
         CTypes cType,

         System.Type type,
         bool bConvert,

         DB232.SQL_TYPE sql_type,
         DB232.SQL_C sql_c,
         DB232.SQL_C param_sql_c,
         int bsize,
         int csize,
         bool signType)
      {
         // The constructor only stores its arguments, so their position is all that ties a table
         // column to a field; swapping two same-typed arguments (the two DDTypes, the two SQL_C
         // codes or the two sizes) in a table row would still compile but bind the wrong way.
         _db2TypeName = db2TypeName;
         _db2Type = db2Type;
         _dbType = dbType;
         _ddType = ddType;
         _inputDDtype = inputDDtype;
         _cType = cType;
         _type = type;
         _isConvert = bConvert;

         _sql_type = sql_type;
         _sql_c = sql_c;
         _param_sql_c = param_sql_c;
         _bufferSize = bsize;
         _columnSize = csize;
         _signType = signType;
      }

      /// <summary>
      /// SQL type text, often a composite format pattern: GetTypeName fills {0} with a length,
      /// precision or fractional-digit count and {1} with a scale, and patterns without
      /// placeholders come back unchanged from string.Format. FromValue also writes this name to
      /// its exit trace.
      /// </summary>
      internal readonly string _db2TypeName;
      /// <summary>
      /// GetTypeName switches on this value; it does not identify a row uniquely, since for example
      /// _CharForBit, _Binary and _Byte all carry DB2Type.Binary.
      /// </summary>
      internal readonly DB2Type _db2Type;
      /// <summary>
      /// UpgradeSignedType decides how to widen a row by reading only this field.
      /// </summary>
      internal readonly System.Data.DbType _dbType;
      /// <summary>
      /// _ddType and _inputDDtype differ in _Char, _VarChar, _LongVarChar, _CharForBit, _Graphic,
      /// _Clob, _DB2Decimal and _DynArray, where the input code is the varying form (for example
      /// SQLDD_NFCMIXED against SQLDD_NVCDBCS for _Char); in every other row the two are equal.
      /// </summary>
      internal readonly DDTypes _ddType;
      internal readonly DDTypes _inputDDtype;
      /// <summary>
      /// The unsigned rows differ from their signed twins only in this code and in _type.
      /// </summary>
      internal readonly CTypes _cType;
      internal readonly System.Type _type;
      /// <summary>
      /// True only in _Date, _Time, _Timestamp, _TimestampExt, _TimestampOffset and _Char; false
      /// everywhere else, including _VarChar.
      /// </summary>
      internal readonly bool _isConvert;

      /// <summary>
      /// Several rows reuse one SQL type code, for example _Real370 binds as DOUBLE and _RowId,
      /// _Byte, _Binary and _CharForBit all bind as BINARY.
      /// </summary>
      internal readonly DB232.SQL_TYPE _sql_type;
      /// <summary>
      /// _sql_c and _param_sql_c differ only in _Char, _VarChar, _LongVarChar, _Clob and _DynArray,
      /// where the first is WCHAR and the parameter code is CHAR; every other row repeats the same
      /// code in both fields.
      /// </summary>
      internal readonly DB232.SQL_C _sql_c;
      internal readonly DB232.SQL_C _param_sql_c;
      /// <summary>
      /// Fixed byte size of one value, for example 2 for SMALLINT, 16 for TIMESTAMP and 20 for the
      /// extended timestamp; -1 marks rows whose size comes from the data.
      /// </summary>
      internal readonly int _bufferSize;
      /// <summary>
      /// Character or digit width; GetTypeName derives timestamp fractional digits from _Date's 10
      /// and _Time's 8. Variable rows hold -1 and the two XML rows hold -2.
      /// </summary>
      internal readonly int _columnSize;
      /// <summary>
      /// True for the integer, floating, DECIMAL, DECFLOAT and boolean rows, the unsigned rows
      /// included; false for _DB2Decimal even though it shares DB2Type.Decimal with _Decimal.
      /// </summary>
      internal readonly bool _signType;

      /// <summary>
      /// Column order: type name pattern, DB2Type, DbType, result DDTypes, input DDTypes, CTypes,
      /// CLR type, convert flag, SQL type, result C type, parameter C type, buffer size, column
      /// size, sign flag.
      /// </summary>
      internal static readonly TypeMap _SmallInt          = new TypeMap("SMALLINT",           DB2Type.SmallInt,        DbType.Int16,            DDTypes.SQLDD_NINT2_LE,         DDTypes.SQLDD_NINT2_LE,         CTypes.CLI_C_SHORT,           typeof(System.Int16),           false,   DB232.SQL_TYPE.SMALLINT, DB232.SQL_C.SSHORT,               DB232.SQL_C.SSHORT,              2,    5, true);
      /// <summary>
      /// FromValue is the only lookup that returns the three unsigned rows, for UInt16, UInt32 and
      /// UInt64 values; they bind the same SQL and C codes as the signed row. FromSystemType
      /// instead widens unsigned types to the next larger signed row.
      /// </summary>
      internal static readonly TypeMap _USmallInt         = new TypeMap("SMALLINT",           DB2Type.SmallInt,        DbType.Int16,            DDTypes.SQLDD_NINT2_LE,         DDTypes.SQLDD_NINT2_LE,         CTypes.CLI_C_USHORT,          typeof(System.UInt16),          false,   DB232.SQL_TYPE.SMALLINT, DB232.SQL_C.SSHORT,               DB232.SQL_C.SSHORT,              2,    5, true);
      internal static readonly TypeMap _Integer           = new TypeMap("INT",                DB2Type.Integer,         DbType.Int32,            DDTypes.SQLDD_NINT4_LE,         DDTypes.SQLDD_NINT4_LE,         CTypes.CLI_C_LONG,            typeof(System.Int32),           false,   DB232.SQL_TYPE.INTEGER,  DB232.SQL_C.SLONG,                DB232.SQL_C.SLONG,               4,   10, true);
      internal static readonly TypeMap _UInteger          = new TypeMap("INT",                DB2Type.Integer,         DbType.Int32,            DDTypes.SQLDD_NINT4_LE,         DDTypes.SQLDD_NINT4_LE,         CTypes.CLI_C_ULONG,           typeof(System.UInt32),          false,   DB232.SQL_TYPE.INTEGER,  DB232.SQL_C.SLONG,                DB232.SQL_C.SLONG,               4,   10, true);
      internal static readonly TypeMap _BigInt            = new TypeMap("BIGINT",             DB2Type.BigInt,          DbType.Int64,            DDTypes.SQLDD_NINT8_LE,         DDTypes.SQLDD_NINT8_LE,         CTypes.CLI_C_BIGINT,          typeof(System.Int64),           false,   DB232.SQL_TYPE.BIGINT,   DB232.SQL_C.SBIGINT,              DB232.SQL_C.SBIGINT,             8,   19, true);
      internal static readonly TypeMap _UBigInt           = new TypeMap("BIGINT",             DB2Type.BigInt,          DbType.Int64,            DDTypes.SQLDD_NINT8_LE,         DDTypes.SQLDD_NINT8_LE,         CTypes.CLI_C_UBIGINT,         typeof(System.UInt64),          false,   DB232.SQL_TYPE.BIGINT,   DB232.SQL_C.SBIGINT,              DB232.SQL_C.SBIGINT,             8,   19, true);
      internal static readonly TypeMap _Real              = new TypeMap("REAL",               DB2Type.Real,            DbType.Single,           DDTypes.SQLDD_NFLT4_IEEE_LE,    DDTypes.SQLDD_NFLT4_IEEE_LE,    CTypes.CLI_C_FLOAT,           typeof(System.Single),          false,   DB232.SQL_TYPE.REAL,     DB232.SQL_C.REAL,                DB232.SQL_C.REAL,                4,    7, true);
      /// <summary>
      /// Named REAL but bound as an 8-byte DOUBLE with CLR Double; it is chosen for
      /// DB2Type.Real370, SQLDD_FLT4_370 descriptors and DB2Real370 values.
      /// </summary>
      internal static readonly TypeMap _Real370           = new TypeMap("REAL",               DB2Type.Real370,         DbType.Double,           DDTypes.SQLDD_NFLT8_IEEE_LE,    DDTypes.SQLDD_NFLT8_IEEE_LE,    CTypes.CLI_C_DOUBLE,          typeof(System.Double),          false,   DB232.SQL_TYPE.DOUBLE,   DB232.SQL_C.DOUBLE,              DB232.SQL_C.DOUBLE,              8,   15, true);
      internal static readonly TypeMap _Double            = new TypeMap("DOUBLE PRECISION",   DB2Type.Double,          DbType.Double,           DDTypes.SQLDD_NFLT8_IEEE_LE,    DDTypes.SQLDD_NFLT8_IEEE_LE,    CTypes.CLI_C_DOUBLE,          typeof(System.Double),          false,   DB232.SQL_TYPE.DOUBLE,   DB232.SQL_C.DOUBLE,              DB232.SQL_C.DOUBLE,              8,   15, true);
      /// <summary>
      /// The name takes precision and scale; the binding uses CLI_C_DECIMAL_OLEDB with a 16-byte
      /// buffer and a 31-digit column size.
      /// </summary>
      internal static readonly TypeMap _Decimal           = new TypeMap("DEC({0},{1})",       DB2Type.Decimal,         DbType.Decimal,          DDTypes.SQLDD_NDECIMAL,         DDTypes.SQLDD_NDECIMAL,         CTypes.CLI_C_DECIMAL_OLEDB,   typeof(System.Decimal),         false,   DB232.SQL_TYPE.DECIMAL,  DB232.SQL_C.DECIMAL_OLEDB,      DB232.SQL_C.DECIMAL_OLEDB,      16,  31, true);
      internal static readonly TypeMap _Date              = new TypeMap("DATE",               DB2Type.Date,            DbType.Date,             DDTypes.SQLDD_NDATE,            DDTypes.SQLDD_NDATE,            CTypes.CLI_C_TYPE_DATE,       typeof(System.DateTime),        true,    DB232.SQL_TYPE.TYPE_DATE,          DB232.SQL_C.TYPE_DATE,    DB232.SQL_C.TYPE_DATE,    6,   10, false);
      internal static readonly TypeMap _Time              = new TypeMap("TIME",               DB2Type.Time,            DbType.Time,             DDTypes.SQLDD_NTIME,            DDTypes.SQLDD_NTIME,            CTypes.CLI_C_TYPE_TIME,       typeof(System.TimeSpan),        true,    DB232.SQL_TYPE.TYPE_TIME,          DB232.SQL_C.TYPE_TIME,    DB232.SQL_C.TYPE_TIME,    6,    8, false);
      internal static readonly TypeMap _Timestamp         = new TypeMap("TIMESTAMP",          DB2Type.Timestamp,       DbType.DateTime,         DDTypes.SQLDD_NTIMESTAMP,       DDTypes.SQLDD_NTIMESTAMP,       CTypes.CLI_C_TYPE_TIMESTAMP,  typeof(System.DateTime),        true,    DB232.SQL_TYPE.TYPE_TIMESTAMP,     DB232.SQL_C.TYPE_TIMESTAMP, DB232.SQL_C.TYPE_TIMESTAMP, 16,   26, false);
      /// <summary>
      /// Returned in place of _Timestamp wherever a non-null connection reports
      /// VARIABLE_LEN_TIMESTAMP; its name takes a fractional-digit count from GetTypeName.
      /// </summary>
      internal static readonly TypeMap _TimestampExt      = new TypeMap("TIMESTAMP({0})",     DB2Type.Timestamp,       DbType.DateTime,         DDTypes.SQLDD_NTIMESTAMP,       DDTypes.SQLDD_NTIMESTAMP,       CTypes.CLI_C_TYPE_TIMESTAMP_EXT,typeof(System.DateTime),        true,    DB232.SQL_TYPE.TYPE_TIMESTAMP_EXT, DB232.SQL_C.TYPE_TIMESTAMP_EXT, DB232.SQL_C.TYPE_TIMESTAMP_EXT, 20,   32, false);
      internal static readonly TypeMap _TimestampOffset   = new TypeMap("TIMESTAMP ({0}) WITH TIME ZONE", DB2Type.TimeStampWithTimeZone, DbType.DateTimeOffset, DDTypes.SQLDD_NTIMESTAMP_TIMEZONE, DDTypes.SQLDD_NTIMESTAMP_TIMEZONE, CTypes.CLI_C_TYPE_TIMESTAMP_EXT_TZ, typeof(System.DateTimeOffset),     true,    DB232.SQL_TYPE.TYPE_TIMESTAMP_EXT_TZ, DB232.SQL_C.TYPE_TIMESTAMP_EXT_TZ, DB232.SQL_C.TYPE_TIMESTAMP_EXT_TZ, 24,   38, false);
      internal static readonly TypeMap _Char              = new TypeMap("CHAR({0})",          DB2Type.Char,            DbType.StringFixedLength,DDTypes.SQLDD_NFCMIXED,         DDTypes.SQLDD_NVCDBCS,          CTypes.CLI_C_WCHAR,           typeof(System.String),          true,    DB232.SQL_TYPE.CHAR,              DB232.SQL_C.WCHAR,        DB232.SQL_C.CHAR,         -1,   -1, false);
      internal static readonly TypeMap _VarChar           = new TypeMap("VARCHAR({0})",       DB2Type.VarChar,         DbType.String,           DDTypes.SQLDD_NVCMIXED,         DDTypes.SQLDD_NVCDBCS,          CTypes.CLI_C_WCHAR,           typeof(System.String),          false,   DB232.SQL_TYPE.VARCHAR,          DB232.SQL_C.WCHAR,        DB232.SQL_C.CHAR,         -1,   -1, false);
      internal static readonly TypeMap _LongVarChar       = new TypeMap("LONG VARCHAR",       DB2Type.LongVarChar,     DbType.String,           DDTypes.SQLDD_NVCMIXED,         DDTypes.SQLDD_NVCDBCS,          CTypes.CLI_C_WCHAR,           typeof(System.String),          false,   DB232.SQL_TYPE.LONGVARCHAR,      DB232.SQL_C.WCHAR,        DB232.SQL_C.CHAR,         -1,   -1, false);
      /// <summary>
      /// For DB2Type.Binary/VarBinary and SQL BINARY/VARBINARY, the lookups return _CharForBit and
      /// _VarCharForBit. _Binary comes only from the SQLDD_BINARY descriptor, and _VarBinary only
      /// from SQLDD_VARBINARY and the SQL DISTINCT code.
      /// </summary>
      internal static readonly TypeMap _CharForBit        = new TypeMap("CHAR({0})",          DB2Type.Binary,          DbType.Binary,           DDTypes.SQLDD_NFBYTES,          DDTypes.SQLDD_NVBYTES,          CTypes.CLI_C_BINARY,          typeof(System.Byte[]),          false,   DB232.SQL_TYPE.BINARY,           DB232.SQL_C.BINARY,       DB232.SQL_C.BINARY,       -1,   -1, false);
      internal static readonly TypeMap _VarCharForBit     = new TypeMap("VARCHAR({0})",       DB2Type.VarBinary,       DbType.Binary,           DDTypes.SQLDD_NVBYTES,          DDTypes.SQLDD_NVBYTES,          CTypes.CLI_C_BINARY,          typeof(System.Byte[]),          false,   DB232.SQL_TYPE.VARBINARY,        DB232.SQL_C.BINARY,       DB232.SQL_C.BINARY,       -1,   -1, false);
      internal static readonly TypeMap _Binary            = new TypeMap("BINARY({0})",        DB2Type.Binary,          DbType.Binary,           DDTypes.SQLDD_NBINARY,          DDTypes.SQLDD_NBINARY,          CTypes.CLI_C_BINARY,          typeof(System.Byte[]),          false,   DB232.SQL_TYPE.BINARY,           DB232.SQL_C.BINARY,       DB232.SQL_C.BINARY,       -1,   -1, false);
      internal static readonly TypeMap _VarBinary         = new TypeMap("VARBINARY({0})",     DB2Type.VarBinary,       DbType.Binary,           DDTypes.SQLDD_NVARBINARY,       DDTypes.SQLDD_NVARBINARY,       CTypes.CLI_C_BINARY,          typeof(System.Byte[]),          false,   DB232.SQL_TYPE.VARBINARY,        DB232.SQL_C.BINARY,       DB232.SQL_C.BINARY,       -1,   -1, false);
      internal static readonly TypeMap _LongVarBinary     = new TypeMap("LONG VARCHAR",       DB2Type.LongVarBinary,   DbType.Binary,           DDTypes.SQLDD_NVBYTES,          DDTypes.SQLDD_NVBYTES,          CTypes.CLI_C_BINARY,          typeof(System.Byte[]),          false,   DB232.SQL_TYPE.LONGVARBINARY,    DB232.SQL_C.BINARY,       DB232.SQL_C.BINARY,       -1,   -1, false);
      internal static readonly TypeMap _Graphic           = new TypeMap("GRAPHIC({0})",       DB2Type.Graphic,         DbType.String,           DDTypes.SQLDD_NFCDBCS,          DDTypes.SQLDD_NVCDBCS,          CTypes.CLI_C_WCHAR,           typeof(System.String),          false,   DB232.SQL_TYPE.WCHAR,            DB232.SQL_C.WCHAR,        DB232.SQL_C.WCHAR,        -1,   -1, false);
      internal static readonly TypeMap _VarGraphic        = new TypeMap("VARGRAPHIC({0})",    DB2Type.VarGraphic,      DbType.String,           DDTypes.SQLDD_NVCDBCS,          DDTypes.SQLDD_NVCDBCS,          CTypes.CLI_C_WCHAR,           typeof(System.String),          false,   DB232.SQL_TYPE.WVARCHAR,         DB232.SQL_C.WCHAR,        DB232.SQL_C.WCHAR,        -1,   -1, false);
      internal static readonly TypeMap _LongVarGraphic    = new TypeMap("LONG VARGRAPHIC",    DB2Type.LongVarGraphic,  DbType.String,           DDTypes.SQLDD_NVCDBCS,          DDTypes.SQLDD_NVCDBCS,          CTypes.CLI_C_WCHAR,           typeof(System.String),          false,   DB232.SQL_TYPE.WLONGVARCHAR,     DB232.SQL_C.WCHAR,        DB232.SQL_C.WCHAR,        -1,   -1, false);
      internal static readonly TypeMap _Clob              = new TypeMap("CLOB({0})",          DB2Type.Clob,            DbType.String,           DDTypes.SQLDD_NLOBCMIXED,       DDTypes.SQLDD_NLOBCDBCS,        CTypes.CLI_C_WCHAR,           typeof(System.String),          false,   DB232.SQL_TYPE.CLOB,             DB232.SQL_C.WCHAR,        DB232.SQL_C.CHAR,         -1,   -1, false);
      internal static readonly TypeMap _Blob              = new TypeMap("BLOB({0})",          DB2Type.Blob,            DbType.Binary,           DDTypes.SQLDD_NLOBBYTES,        DDTypes.SQLDD_NLOBBYTES,        CTypes.CLI_C_BINARY,          typeof(System.Byte[]),          false,   DB232.SQL_TYPE.BLOB,             DB232.SQL_C.BINARY,       DB232.SQL_C.BINARY,       -1,   -1, false);
      internal static readonly TypeMap _DbClob            = new TypeMap("DBCLOB({0})",        DB2Type.DbClob,          DbType.String,           DDTypes.SQLDD_NLOBCDBCS,        DDTypes.SQLDD_NLOBCDBCS,        CTypes.CLI_C_WCHAR,           typeof(System.String),          false,   DB232.SQL_TYPE.CLOB,             DB232.SQL_C.WCHAR,        DB232.SQL_C.WCHAR,        -1,   -1, false);
      internal static readonly TypeMap _Datalink          = new TypeMap("DATALINK LINKTYPE URL", DB2Type.Datalink, DbType.String,           DDTypes.SQLDD_NMIXEDDLINK,      DDTypes.SQLDD_NMIXEDDLINK,      CTypes.CLI_C_WCHAR,           typeof(System.String),          false,   DB232.SQL_TYPE.DATALINK,         DB232.SQL_C.WCHAR,        DB232.SQL_C.WCHAR,        -1,   -1, false);
      internal static readonly TypeMap _RowId             = new TypeMap("ROWID NOT NULL GENERATED ALWAYS",         DB2Type.RowId,           DbType.Binary,           DDTypes.SQLDD_NROWID,           DDTypes.SQLDD_NROWID,           CTypes.CLI_C_BINARY,          typeof(System.Byte[]),          false,   DB232.SQL_TYPE.BINARY,           DB232.SQL_C.BINARY,       DB232.SQL_C.BINARY,       40,   40, false);
      /// <summary>
      /// Single-byte row returned for Byte and SByte CLR values and for DbType.Byte and
      /// DbType.SByte, with a 1-byte buffer and column.
      /// </summary>
      internal static readonly TypeMap _Byte              = new TypeMap("CHAR(l) FOR BIT DATA",    DB2Type.Binary,          DbType.Binary,           DDTypes.SQLDD_NVBYTES,          DDTypes.SQLDD_NVBYTES,          CTypes.CLI_C_BINARY,          typeof(System.Byte[]),          false,   DB232.SQL_TYPE.BINARY,           DB232.SQL_C.BINARY,       DB232.SQL_C.BINARY,        1,    1, false);
      /// <summary>
      /// Bound as SMALLINT with a 2-byte buffer, but it carries DbType.Boolean and CLR Boolean, so
      /// UpgradeSignedType's Int16 case does not touch it.
      /// </summary>
      internal static readonly TypeMap _Boolean           = new TypeMap("SMALLINT",           DB2Type.SmallInt,        DbType.Boolean,          DDTypes.SQLDD_NINT2_LE,         DDTypes.SQLDD_NINT2_LE,         CTypes.CLI_C_SHORT,           typeof(System.Boolean),         false,   DB232.SQL_TYPE.SMALLINT, DB232.SQL_C.SSHORT,               DB232.SQL_C.SSHORT,              2,    5, true);
      /// <summary>
      /// Both XML rows use -2 as column size; _Xml carries CLR String, while _BinaryXml carries
      /// byte arrays and the CLI_C_BINARYXML code.
      /// </summary>
      internal static readonly TypeMap _Xml               = new TypeMap("XML",                DB2Type.Xml,             DbType.Xml,              DDTypes.SQLDD_NXMLSTR_INTENC,   DDTypes.SQLDD_NXMLSTR_INTENC,   CTypes.CLI_C_BINARY,          typeof(System.String),          false,   DB232.SQL_TYPE.XML,        DB232.SQL_C.BINARY,       DB232.SQL_C.BINARY,      -1,   -2, false);
      internal static readonly TypeMap _BinaryXml         = new TypeMap("XML",                DB2Type.BinaryXml,       DbType.Binary,           DDTypes.SQLDD_NXMLBIN,          DDTypes.SQLDD_NXMLBIN,          CTypes.CLI_C_BINARYXML,       typeof(System.Byte[]),          false,   DB232.SQL_TYPE.XML,        DB232.SQL_C.BINARY,       DB232.SQL_C.BINARY,      -1,   -2, false);
      /// <summary>
      /// Decimal passed as wide-character text: same SQL DECIMAL as _Decimal but WCHAR C types, CLR
      /// String and the SQLDD_NVCDBCS input code; FromValue returns it for DB2Decimal values with a
      /// 31-byte length.
      /// </summary>
      internal static readonly TypeMap _DB2Decimal        = new TypeMap("DEC({0},{1})",       DB2Type.Decimal,         DbType.String,           DDTypes.SQLDD_NDECIMAL,         DDTypes.SQLDD_NVCDBCS,          CTypes.CLI_C_WCHAR,           typeof(System.String),          false,   DB232.SQL_TYPE.DECIMAL,  DB232.SQL_C.WCHAR,        DB232.SQL_C.WCHAR,        16,   31, false);
      /// <summary>
      /// The two DECFLOAT rows differ in C type and in buffer and column sizes; lookups with no
      /// digit information choose the 34-digit row.
      /// </summary>
      internal static readonly TypeMap _DecimalFloat16     = new TypeMap("DECFLOAT(16)",      DB2Type.DecimalFloat,    DbType.Decimal,          DDTypes.SQLDD_NDECFLOAT,        DDTypes.SQLDD_NDECFLOAT,        CTypes.CLI_C_DECIMAL64,       typeof(System.Decimal),         false,   DB232.SQL_TYPE.DECFLOAT, DB232.SQL_C.DECIMAL64,     DB232.SQL_C.DECIMAL64,     16,   23, true);
      internal static readonly TypeMap _DecimalFloat34     = new TypeMap("DECFLOAT(34)",      DB2Type.DecimalFloat,    DbType.Decimal,          DDTypes.SQLDD_NDECFLOAT,        DDTypes.SQLDD_NDECFLOAT,        CTypes.CLI_C_DECIMAL128,      typeof(System.Decimal),         false,   DB232.SQL_TYPE.DECFLOAT, DB232.SQL_C.DECIMAL128,    DB232.SQL_C.DECIMAL128,    34,   42, true);
      /// <summary>
      /// Same binding as _VarChar under its own name; FromDB2Type is the only lookup that returns
      /// it.
      /// </summary>
      internal static readonly TypeMap _DynArray          = new TypeMap("UNIDYNARRAY",       DB2Type.VarChar,          DbType.String,           DDTypes.SQLDD_NVCMIXED,         DDTypes.SQLDD_NVCDBCS,          CTypes.CLI_C_WCHAR,           typeof(System.String),          false,   DB232.SQL_TYPE.VARCHAR,      DB232.SQL_C.WCHAR,        DB232.SQL_C.CHAR,          -1,   -1, false);
      internal static readonly TypeMap _Cursor            = new TypeMap("CURSOR",             DB2Type.Cursor,          DbType.Int32,            DDTypes.SQLDD_NCURSOR_LE,       DDTypes.SQLDD_NCURSOR_LE,       CTypes.CLI_C_CURSORHANDLE,    typeof(System.Int32),           false,   DB232.SQL_TYPE.CURSORHANDLE,DB232.SQL_C.DEFAULT,       DB232.SQL_C.DEFAULT,      -1,   -1, false);
      /// <summary>
      /// Fallback row that FromSqlType returns for an SQL code it has no case for; it binds as
      /// VARCHAR with the default C type and DbType.Object.
      /// </summary>
      internal static readonly TypeMap _Invalid           = new TypeMap("INVALID",            DB2Type.Invalid,         DbType.Object,           DDTypes.SQLDD_INVALID,          DDTypes.SQLDD_INVALID,          CTypes.CLI_C_INVALID,         typeof(System.String),          false,   DB232.SQL_TYPE.VARCHAR,      DB232.SQL_C.DEFAULT,      DB232.SQL_C.DEFAULT,       -1,   -1, false);

      //Static methods
      internal static TypeMap FromDB2Type(DB2Type db2Type)
      {
         TypeMap typeMap;
         // Several DB2Type aliases collapse onto one row: Serial to INT; BigSerial, Int8 and
         // Serial8 to BIGINT; Float to DOUBLE; Numeric and Money to DECIMAL; DateTime to
         // TIMESTAMP; Text to CLOB; Byte to BLOB. With no connection to consult, Timestamp always
         // yields the plain _Timestamp row.
         switch (db2Type)
         {
            case DB2Type.SmallInt:
               typeMap = _SmallInt;
               break;
            case DB2Type.Integer:
            case DB2Type.Serial:
               typeMap = _Integer;
               break;
            case DB2Type.BigInt:
            case DB2Type.BigSerial:
            case DB2Type.Int8:
            case DB2Type.Serial8:
               typeMap = _BigInt;
               break;
            case DB2Type.Real:
               typeMap = _Real;
               break;
            case DB2Type.Double:
            case DB2Type.Float:
               typeMap = _Double;
               break;
            case DB2Type.Real370:
               typeMap = _Real370;
               break;
            case DB2Type.Decimal:
            case DB2Type.Numeric:
            case DB2Type.Money:
               typeMap = _Decimal;
               break;
            case DB2Type.DecimalFloat:
               // No digit count is available here, so DecimalFloat always yields the 34-digit row.
               typeMap = _DecimalFloat34;
               break;
            case DB2Type.Date:
               typeMap = _Date;
               break;
            case DB2Type.Time:
               typeMap = _Time;
               break;
            case DB2Type.Timestamp:
            case DB2Type.DateTime:
               typeMap = _Timestamp;
               break;
            case DB2Type.TimeStampWithTimeZone:
               typeMap = _TimestampOffset;
               break;
            case DB2Type.Char:
               typeMap = _Char;
               break;
            case DB2Type.VarChar:
               typeMap = _VarChar;
               break;
            case DB2Type.LongVarChar:
               typeMap = _LongVarChar;
               break;
            case DB2Type.Binary:
               typeMap = _CharForBit;
               break;
            case DB2Type.VarBinary:
               typeMap = _VarCharForBit;
               break;
            case DB2Type.LongVarBinary:
               typeMap = _LongVarBinary;
               break;
            case DB2Type.Graphic:
               typeMap = _Graphic;
               break;
            case DB2Type.VarGraphic:
               typeMap = _VarGraphic;
               break;
            case DB2Type.LongVarGraphic:
               typeMap = _LongVarGraphic;
               break;
            case DB2Type.Clob:
            case DB2Type.Text:
               typeMap = _Clob;
               break;
            case DB2Type.Blob:
            case DB2Type.Byte:
               typeMap = _Blob;
               break;
            case DB2Type.DbClob:
               typeMap = _DbClob;
               break;
            case DB2Type.Datalink:
               typeMap = _Datalink;
               break;
            case DB2Type.RowId:
               typeMap = _RowId;
               break;
            case DB2Type.Xml:
               typeMap = _Xml;
               break;
            case DB2Type.BinaryXml:
               typeMap = _BinaryXml;
               break;
            case DB2Type.DynArray:
               typeMap = _DynArray;
               break;
            case DB2Type.Cursor:
               typeMap = _Cursor;
               break;
            case DB2Type.Invalid:
               typeMap = _Invalid;
               break;
            default:
               // Any DB2Type without a case throws rather than falling back to a default row.
               throw ODC.UnknownDB2Type(db2Type);
         }
         return typeMap;
      }

      internal static TypeMap FromDbType(System.Data.DbType dbType, IBM.Data.DB2.DB2Connection connection)
      {
         TypeMap typeMap;
         switch (dbType)
         {
            // AnsiString, String and Object all map to VARCHAR, and both fixed-length string kinds
            // map to CHAR, so the Ansi distinction does not reach the chosen row.
            case System.Data.DbType.AnsiString:
               typeMap = _VarChar;
               break;
            case System.Data.DbType.AnsiStringFixedLength:
               typeMap = _Char;
               break;
            // DbType.Binary becomes VARCHAR FOR BIT regardless of size; only the length-aware
            // lookups escalate to LONG or BLOB rows.
            case System.Data.DbType.Binary:
               typeMap = _VarCharForBit;
               break;
            case System.Data.DbType.Byte:
               typeMap = _Byte;
               break;
            case System.Data.DbType.Boolean:
               typeMap = _Boolean;
               break;
            // Currency shares the DECIMAL row with DbType.Decimal.
            case System.Data.DbType.Currency:
               typeMap = _Decimal;
               break;
            case System.Data.DbType.Date:
               typeMap = _Date;
               break;
            case System.Data.DbType.DateTime:
               // A null connection skips the feature probe and yields _Timestamp; only a live
               // connection that reports VARIABLE_LEN_TIMESTAMP gets _TimestampExt. The other
               // lookups use the same test.
               if (connection != null && connection.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
               {
                  typeMap = _TimestampExt;
               }
               else
               {
                  typeMap = _Timestamp;
               }
               break;
            case System.Data.DbType.DateTimeOffset:
               typeMap = _TimestampOffset;
               break;
            case System.Data.DbType.Decimal:
               typeMap = _Decimal;
               break;
            case System.Data.DbType.Double:
               typeMap = _Double;
               break;
            case System.Data.DbType.Int16:
               typeMap = _SmallInt;
               break;
            case System.Data.DbType.Int32:
               typeMap = _Integer;
               break;
            case System.Data.DbType.Int64:
               typeMap = _BigInt;
               break;
            // SByte shares the single-byte binary row with Byte.
            case System.Data.DbType.SByte:
               typeMap = _Byte;
               break;
            case System.Data.DbType.Single:
               typeMap = _Real;
               break;
            case System.Data.DbType.String:
               typeMap = _VarChar;
               break;
            case System.Data.DbType.StringFixedLength:
               typeMap = _Char;
               break;
            case System.Data.DbType.Time:
               typeMap = _Time;
               break;
            case System.Data.DbType.Xml:
               typeMap = _Xml;
               break;
            case System.Data.DbType.Object:
               typeMap = _VarChar;
               break;
            default:
               // DbType values without a case (Guid, the three unsigned integer kinds, VarNumeric
               // and DateTime2) throw DbTypeNotSupported.
               throw ADP.DbTypeNotSupported(dbType, typeof(DB2Type));
         }
         return typeMap;
      }

      internal static TypeMap FromDDType(DDTypes ddType, uint precision, IBM.Data.DB2.DB2Connection connection)
      {
         TypeMap typeMap;

         //Mask off the nullable bit
         ddType &= (DDTypes) 0xFFFE;

         // After the mask, which also clears every bit above the low 16, an odd code and the even
         // code just below it reach the same case, for example 0x1F5 and 0x1F4 both match a label
         // of 0x1F4.
         switch (ddType)
         {
            // Big- and little-endian forms of each integer code select the same row, so byte order
            // does not change which row is returned.
            case DDTypes.SQLDD_INT4_BE:
               typeMap = _Integer;
               break;
            case DDTypes.SQLDD_INT4_LE:
               typeMap = _Integer;
               break;
            case DDTypes.SQLDD_INT2_BE:
               typeMap = _SmallInt;
               break;
            case DDTypes.SQLDD_INT2_LE:
               typeMap = _SmallInt;
               break;
            // All three 8-byte float encodings give _Double, while only the 4-byte 370 encoding
            // has its own row; the IEEE 4-byte forms give _Real.
            case DDTypes.SQLDD_FLT8_370:
            case DDTypes.SQLDD_FLT8_IEEE_BE:
            case DDTypes.SQLDD_FLT8_IEEE_LE:
               typeMap = _Double;
               break;
            case DDTypes.SQLDD_FLT4_370:
               typeMap = _Real370;
               break;
            case DDTypes.SQLDD_FLT4_IEEE_BE:
            case DDTypes.SQLDD_FLT4_IEEE_LE:
               typeMap = _Real;
               break;
            case DDTypes.SQLDD_DECIMAL:
            case DDTypes.SQLDD_ZONED:
            case DDTypes.SQLDD_ZONED2:
               typeMap = _Decimal;
               break;
            case DDTypes.SQLDD_INT8_BE:
            case DDTypes.SQLDD_INT8_LE:
               typeMap = _BigInt;
               break;
            // LOB locator codes resolve to the same BLOB, CLOB and DBCLOB rows as the LOB data
            // codes further down.
            case DDTypes.SQLDD_LOBBLOC:
               typeMap = _Blob;
               break;
            case DDTypes.SQLDD_LOBCLOC:
               typeMap = _Clob;
               break;
            case DDTypes.SQLDD_LOBCDBCSLOC:
               typeMap = _DbClob;
               break;
            case DDTypes.SQLDD_ROWID:
               typeMap = _RowId;
               break;
            case DDTypes.SQLDD_DATE:
               typeMap = _Date;
               break;
            case DDTypes.SQLDD_TIME:
               typeMap = _Time;
               break;
            case DDTypes.SQLDD_TIMESTAMP:
               if (connection != null && connection.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
               {
                  typeMap = _TimestampExt;
               }
               else
               {
                  typeMap = _Timestamp;
               }
               break;
            case DDTypes.SQLDD_TIMESTAMP_TIMEZONE:
               typeMap = _TimestampOffset;
               break;
            case DDTypes.SQLDD_FBYTES:
               typeMap = _CharForBit;
               break;
            case DDTypes.SQLDD_VBYTES:
               typeMap = _VarCharForBit;
               break;
            case DDTypes.SQLDD_LVBYTES:
               typeMap = _LongVarBinary;
               break;
            // Single-byte and mixed character codes share the CHAR/VARCHAR/LONG VARCHAR rows,
            // while the DBCS codes select the GRAPHIC rows.
            case DDTypes.SQLDD_FCSBCS:
               typeMap = _Char;
               break;
            case DDTypes.SQLDD_VCSBCS:
               typeMap = _VarChar;
               break;
            case DDTypes.SQLDD_LVCSBCS:
               typeMap = _LongVarChar;
               break;
            case DDTypes.SQLDD_FCDBCS:
               typeMap = _Graphic;
               break;
            case DDTypes.SQLDD_VCDBCS:
               typeMap = _VarGraphic;
               break;
            case DDTypes.SQLDD_LVCDBCS:
               typeMap = _LongVarGraphic;
               break;
            case DDTypes.SQLDD_FCMIXED:
               typeMap = _Char;
               break;
            case DDTypes.SQLDD_VCMIXED:
               typeMap = _VarChar;
               break;
            case DDTypes.SQLDD_LVCMIXED:
               typeMap = _LongVarChar;
               break;
            case DDTypes.SQLDD_SBCSDLINK:
            case DDTypes.SQLDD_MIXEDDLINK:
               typeMap = _Datalink;
               break;
            case DDTypes.SQLDD_LOBBYTES:
               typeMap = _Blob;
               break;
            case DDTypes.SQLDD_LOBCSBCS:
               typeMap = _Clob;
               break;
            case DDTypes.SQLDD_LOBCDBCS:
               typeMap = _DbClob;
               break;
            case DDTypes.SQLDD_LOBCMIXED:
               typeMap = _Clob;
               break;
            case DDTypes.SQLDD_XMLSTR_INTENC:
            case DDTypes.SQLDD_XMLSTR_EXTENC:
               typeMap = _Xml;
               break;
            case DDTypes.SQLDD_DECFLOAT:
               // precision is read only here: 8 selects the 16-digit row, and any other value, 0
               // included, selects the 34-digit row.
               typeMap = precision == 8 ? _DecimalFloat16 : _DecimalFloat34;
               break;
            case DDTypes.SQLDD_BINARY:
               typeMap = _Binary;
               break;
            case DDTypes.SQLDD_VARBINARY:
               typeMap = _VarBinary;
               break;
            case DDTypes.SQLDD_BOOLEAN:
               typeMap = _Boolean;
               break;
            default:
               // The exception receives the masked code, not the value the caller passed in.
               throw ADP.DDTypeNotSupported(ddType, typeof(DDTypes));
         }
         return typeMap;
      }

      internal static TypeMap FromSystemType(System.Type dataType)
      {
         // Length 0 and no connection mean strings and byte arrays always resolve to the smallest
         // variable row and DateTime to the plain timestamp row.
         return TypeMap.FromSystemType(dataType, 0, null);
      }

      internal static TypeMap FromSystemType(System.Type dataType, int iLength, IBM.Data.DB2.DB2Connection connection )
      {
         TypeMap typeMap;
         // Type.GetTypeCode reports an enum by its underlying integer type, so enum types resolve
         // to the integer rows below.
         switch (System.Type.GetTypeCode(dataType))
         {
            case System.TypeCode.Boolean:
               typeMap = _Boolean;
               break;

            case System.TypeCode.Byte:
               typeMap = _Byte;
               break;

            case System.TypeCode.Char:
               typeMap = _Char;
               break;

            case System.TypeCode.DateTime:
               if (connection != null && connection.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
               {
                  typeMap = _TimestampExt;
               }
               else
               {
                  typeMap = _Timestamp;
               }
               break;

            // Type.GetTypeCode returns Empty for a null Type, so a null dataType ends in the Empty
            // case's InvalidDataType exception.
            case System.TypeCode.DBNull:
               throw ADP.InvalidDataType(System.TypeCode.DBNull);

            case System.TypeCode.Decimal:
               typeMap = _Decimal;
               break;

            case System.TypeCode.Double:
               typeMap = _Double;
               break;

            case System.TypeCode.Empty:
               throw ADP.InvalidDataType(System.TypeCode.Empty);

            case System.TypeCode.Int16:
               typeMap = _SmallInt;
               break;

            case System.TypeCode.Int32:
               typeMap = _Integer;
               break;

            case System.TypeCode.Int64:
               typeMap = _BigInt;
               break;

            case System.TypeCode.Object:
               // Only these four exact types are accepted among Object-coded types; any other
               // reference type throws UnknownDataType.
               if (dataType == typeof(System.Byte[]))
               {
                  // iLength is compared as a byte count: above 32700 gives _Blob, 32673 through
                  // 32700 gives _LongVarBinary, and 32672 or less, including the default 0, gives
                  // _VarCharForBit; for example 32680 picks _LongVarBinary.
                  if (iLength > 32700)
                  {
                     typeMap = _Blob;
                  }
                  else if (iLength > 32672)
                  {
                     typeMap = _LongVarBinary;
                  }
                  else
                  {
                     typeMap = _VarCharForBit;
                  }
               }
               else if (dataType == typeof(TimeSpan))
               {
                  typeMap = _Time;
               }
               else if (dataType == typeof(DB2Real370))
               {
                  typeMap = _Real370;
               }
               else if (dataType == typeof(DateTimeOffset))
               {
                  typeMap = _TimestampOffset;
               }
               else
                  throw ADP.UnknownDataType(dataType);
               break;

            case System.TypeCode.SByte:
               typeMap = _Byte;
               break;

            case System.TypeCode.Single:
               typeMap = _Real;
               break;

            case System.TypeCode.String:
               // iLength is compared as given, whereas FromValue doubles a string's character
               // count before the same test; for example 40000 gives _Clob, 32680 gives
               // _LongVarChar and 100 gives _VarChar.
               if (iLength > 32700)
               {
                  typeMap = _Clob;
               }
               else if (iLength > 32672)
               {
                  typeMap = _LongVarChar;
               }
               else
               {
                  typeMap = _VarChar;
               }


               break;

            // Each unsigned type moves to the next wider signed row so its whole range fits:
            // UInt16's 65535 needs INT, UInt32's 4294967295 needs BIGINT, and UInt64 goes to
            // DECIMAL.
            case System.TypeCode.UInt16:
               typeMap = _Integer;
               break;

            case System.TypeCode.UInt32:
               typeMap = _BigInt;
               break;

            case System.TypeCode.UInt64:
               typeMap = _Decimal;
               break;

            default:
               throw ADP.UnknownDataTypeCode(dataType, System.Type.GetTypeCode(dataType));
         }
         return typeMap;
      }

      [System.Security.SecuritySafeCritical]
      static internal TypeMap FromValue(object oValue, ref int iByteLength)
      {
         // No connection, no array length, an empty parameter name and single-row mode, so a
         // DateTime value always gets the plain timestamp row here.
         return FromValue(oValue, ref iByteLength, (IBM.Data.DB2.DB2Connection)null, 0, "", false);
      }

      [System.Security.SecuritySafeCritical]
      static internal TypeMap FromValue(object oValue, ref int iByteLength, IBM.Data.DB2.DB2Connection connection)
      {
         // Single-value form that still lets a DateTime or DB2TimeStamp value pick the extended
         // timestamp row through the connection.
         return FromValue(oValue, ref iByteLength, connection, 0, "", false);
      }

      [System.Security.SecuritySafeCritical]
      static internal TypeMap FromValue(object oValue, ref int iByteLength, int iArrayLength, string parameterName, bool bMultiRowCmd)
      {
         // Array-aware form without a connection, so timestamp values resolve to _Timestamp.
         return FromValue(oValue, ref iByteLength, (IBM.Data.DB2.DB2Connection)null, iArrayLength, parameterName, bMultiRowCmd);
      }

      [System.Security.SecuritySafeCritical]
      static internal TypeMap FromValue(object oValue, ref int iByteLength, IBM.Data.DB2.DB2Connection connection, int iArrayLength, string parameterName, bool bMultiRowCmd)
      {
         // Resolves a parameter value to a row and reports through iByteLength either a byte count
         // or one of the markers SQL_NULL_DATA, SQL_NTS or SQL_DATA_AT_EXEC. Multi-row commands
         // pass an array of per-row values and array binding passes an array with iArrayLength;
         // both inspect one representative element and mostly report SQL_NTS instead of a
         // per-value length.
         bool              bTrace;
         ulong             curControl = 0;
         // Holds the value array for multi-row or array binding; the DB2DecimalFloat batch branch
         // reads it and relies on one of those two paths having set it.
         System.Array      aValue = null;

         // The trace check is made once, skipped once the runtime has begun shutting down, and the
         // same flag gates the exit trace so entry and exit are logged as a pair.
         bTrace = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         if (bTrace)
         {
            DB2Trace.PDEntry3(446825949u,
                              13u,
                              0,
                              iArrayLength,
                              6u,
                              0,
                              parameterName,
                              34u,
                              0,
                              bMultiRowCmd);
         }

         TypeMap typeMap;

         // The first usable element of the batch decides the type; null, DBNull,
         // DB2Parameter.Default and DB2Parameter.Unassigned are skipped. index is the position
         // after the chosen element, for example elements {null, 5m, x} give oValue 5m and index
         // 2.
         if (bMultiRowCmd)
         {
            aValue = (System.Array)oValue;
            int index = 0;
            for (int i = 0; i < aValue.Length; ++i)
            {
               oValue = aValue.GetValue(i);
               if (oValue != null && oValue != System.DBNull.Value && oValue != DBNull.Value &&
                   oValue != DB2Parameter.Default && oValue != DB2Parameter.Unassigned)
               {
                  index = i + 1;
                  break;
               }
               // Clearing here means that leaving the loop without a break leaves oValue null,
               // even when the last element was Default or Unassigned, so an all-skipped batch
               // binds as a null VARCHAR.
               oValue = null;
            }

            // A decimal first value does not settle the type: if any later element is a
            // DB2DecimalFloat, that element replaces it, so a batch mixing System.Decimal and
            // DB2DecimalFloat values takes the DECFLOAT branch rather than DECIMAL.
            if (oValue != null && oValue.GetType() == typeof(Decimal))
            {
               object oCheck = null;
               for (int i = index; i < aValue.Length; ++i)
               {
                  oCheck = aValue.GetValue(i);
                  if (oCheck != null && oCheck.GetType() == typeof(DB2DecimalFloat))
                  {
                     oValue = oCheck;
                     break;
                  }
               }
            }
         }

         // A null single value reports SQL_NULL_DATA, while a multi-row batch with no usable
         // element reports SQL_NTS; both bind as VARCHAR.
         if (oValue == null || oValue == System.DBNull.Value || oValue == DBNull.Value)
         {
            if (bMultiRowCmd)
            {
               iByteLength = DB2Constants.SQL_NTS;
            }
            else
            {
               iByteLength = DB2Constants.SQL_NULL_DATA;
            }

            typeMap = _VarChar;
         }
         else
         {
            System.Type type = oValue.GetType();
            System.TypeCode typeCode;
            // Array binding requires a one-dimensional array with at least iArrayLength elements,
            // for example iArrayLength 5 on a 3-element array throws ArrayLength_InvalidValue; the
            // array's element type, not element 0's runtime type, drives the switch.
            if (iArrayLength > 0)
            {
               if (type.IsArray == false)
               {
                  throw ADP.ArrayLength_InvalidParameterValue(parameterName, "ArrayLength");
               }
               aValue = (System.Array)oValue;
               if (aValue.Rank != 1)
               {
                  throw ADP.ArrayLength_InvalidParameterValue(parameterName, "ArrayLength");
               }
               if (iArrayLength > aValue.Length)
               {
                  throw ADP.ArrayLength_InvalidValue(parameterName, aValue.Length);
               }

               type = type.GetElementType();
               typeCode = System.Type.GetTypeCode(type);

               oValue = aValue.GetValue(0);
            }
            else
            {
               typeCode = System.Type.GetTypeCode(type);
            }

            // Fixed-size types report their byte width and need no inspection of the value itself.
            switch (typeCode)
            {
               case System.TypeCode.Int32:
                  {
                     iByteLength = 4;
                     typeMap = _Integer;
                     break;
                  }
               case System.TypeCode.String:
                  {
                     // Strings report two bytes per character, for example 20000 characters give
                     // 40000 and _Clob, 16340 give 32680 and _LongVarChar, and 100 give 200 and
                     // _VarChar; array and multi-row binds report SQL_NTS and the thresholds then
                     // run on that marker.
                     iByteLength = ((iArrayLength > 0) || bMultiRowCmd) ? DB2Constants.SQL_NTS : ((System.String)oValue).Length * 2;
                     if (iByteLength > 32700)
                     {
                        typeMap = _Clob;
                     }
                     else if (iByteLength > 32672)
                     {
                        typeMap = _LongVarChar;
                     }
                     else
                     {
                        typeMap = _VarChar;
                     }
                     break;
                  }
               case System.TypeCode.Int16:
                  {
                     iByteLength = 2;
                     typeMap = _SmallInt;
                     break;
                  }
               case System.TypeCode.Int64:
                  {
                     iByteLength = 8;
                     typeMap = _BigInt;
                     break;
                  }
               case System.TypeCode.Single:
                  {
                     iByteLength = 4;
                     typeMap = _Real;
                     break;
                  }
               case System.TypeCode.Double:
                  {
                     iByteLength = 8;
                     typeMap = _Double;
                     break;
                  }
               // System.Decimal always reports 16 bytes and the OLE DB decimal row, unlike
               // DB2Decimal, which binds as text.
               case System.TypeCode.Decimal:
                  {
                     iByteLength = 16;
                     typeMap = _Decimal;
                     break;
                  }
               case System.TypeCode.DateTime:
                  {
                     // The two lengths, 20 and 16, equal the buffer sizes of _TimestampExt and
                     // _Timestamp.
                     if (connection != null && connection.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
                     {
                        iByteLength = 20;
                        typeMap = _TimestampExt;
                     }
                     else
                     {
                        iByteLength = 16;
                        typeMap = _Timestamp;
                     }
                     break;
                  }
               // A Boolean is bound as a 2-byte SMALLINT.
               case System.TypeCode.Boolean:
                  {
                     iByteLength = 2;
                     typeMap = _Boolean;
                     break;
                  }
               case System.TypeCode.Byte:
                  {
                     iByteLength = 1;
                     typeMap = _Byte;
                     break;
                  }
               case System.TypeCode.Object:
                  {
                     if (type == typeof(Byte[]))
                     {
                        // Batched byte arrays always bind as BLOB with SQL_NTS whatever their
                        // sizes; a single array uses its length with the string thresholds but
                        // undoubled, for example 40000 bytes give _Blob and 100 bytes give
                        // _VarCharForBit.
                        if ((iArrayLength > 0) || bMultiRowCmd)
                        {
                           iByteLength = DB2Constants.SQL_NTS;
                           typeMap = _Blob;
                        }
                        else
                        {
                           iByteLength = ((System.Byte[])oValue).Length;
                           if (iByteLength > 32700)
                           {
                              typeMap = _Blob;
                           }
                           else if (iByteLength > 32672)
                           {
                              typeMap = _LongVarBinary;
                           }
                           else
                           {
                              typeMap = _VarCharForBit;
                           }
                        }
                     }
                     else if (type == typeof(Char[]))
                     {
                        if ((iArrayLength > 0) || bMultiRowCmd)
                        {
                           iByteLength = DB2Constants.SQL_NTS;
                           typeMap = _Clob;
                        }
                        else
                        {
                           iByteLength = ((System.Char[])oValue).Length * 2;
                           if (iByteLength > 32700)
                           {
                              typeMap = _Clob;
                           }
                           else if (iByteLength > 32672)
                           {
                              typeMap = _LongVarChar;
                           }
                           else
                           {
                              typeMap = _VarChar;
                           }
                        }
                     }
                     else if (type == typeof(System.TimeSpan))
                     {
                        // TimeSpan reports 6 bytes, the buffer size of the TIME row.
                        iByteLength = 6;
                        typeMap = _Time;
                     }
                     else
                     {
                        // With array binding, only byte-array, char-array and TimeSpan elements
                        // are accepted among Object-coded types; every other element type, DB2
                        // types included, throws InvalidCast here.
                        if (iArrayLength > 0)
                        {
                           throw ADP.InvalidCast();
                        }

                        // A DB2String reports SQL_NULL_DATA when null and two bytes per character
                        // otherwise; the size thresholds below then run on whatever iByteLength
                        // holds, marker included.
                        if (type == typeof(DB2String))
                        {
                           if ((iArrayLength > 0) || bMultiRowCmd)
                           {
                              iByteLength = DB2Constants.SQL_NTS;
                           }
                           else if (((DB2String)oValue).IsNull)
                           {
                              iByteLength = DB2Constants.SQL_NULL_DATA;
                           }
                           else
                           {
                              iByteLength = ((DB2String)oValue).Value.Length * 2;
                           }

                           if (iByteLength > 32700)
                           {
                              typeMap = _Clob;
                           }
                           else if (iByteLength > 32672)
                           {
                              typeMap = _LongVarChar;
                           }
                           else
                           {
                              typeMap = _VarChar;
                           }
                        }
                        else if (type == typeof(DB2Binary))
                        {
                           if ((iArrayLength > 0) || bMultiRowCmd)
                           {
                              iByteLength = DB2Constants.SQL_NTS;
                           }
                           else if (((DB2Binary)oValue).IsNull)
                           {
                              iByteLength = DB2Constants.SQL_NULL_DATA;
                           }
                           else
                           {
                              iByteLength = ((DB2Binary)oValue).Length;
                           }

                           if (iByteLength > 32700)
                           {
                              typeMap = _Blob;
                           }
                           else if (iByteLength > 32672)
                           {
                              typeMap = _LongVarBinary;
                           }
                           else
                           {
                              typeMap = _VarCharForBit;
                           }
                        }
                        else if (type == typeof(DB2Time))
                        {
                           // The null check applies only to a single value; in multi-row mode the
                           // fixed width is reported even for a null DB2Time. The DB2Int16 through
                           // DB2Date branches below follow the same pattern.
                           if ((iArrayLength == 0) && (!bMultiRowCmd) && ((DB2Time)oValue).IsNull)
                           {
                              iByteLength = DB2Constants.SQL_NULL_DATA;
                           }
                           else
                           {
                              iByteLength = 6;
                           }

                           typeMap = _Time;
                        }
                        else if (type == typeof(DB2Int16))
                        {
                           if ((iArrayLength == 0) && (!bMultiRowCmd) && ((DB2Int16)oValue).IsNull)
                           {
                              iByteLength = DB2Constants.SQL_NULL_DATA;
                           }
                           else
                           {
                              iByteLength = 2;
                           }

                           typeMap = _SmallInt;
                        }
                        else if (type == typeof(DB2Int32))
                        {
                           if ((iArrayLength == 0) && (!bMultiRowCmd) && ((DB2Int32)oValue).IsNull)
                           {
                              iByteLength = DB2Constants.SQL_NULL_DATA;
                           }
                           else
                           {
                              iByteLength = 4;
                           }
                           typeMap = _Integer;
                        }
                        else if (type == typeof(DB2Int64))
                        {
                           if ((iArrayLength == 0) && (!bMultiRowCmd) && ((DB2Int64)oValue).IsNull)
                           {
                              iByteLength = DB2Constants.SQL_NULL_DATA;
                           }
                           else
                           {
                              iByteLength = 8;
                           }

                           typeMap = _BigInt;
                        }
                        else if (type == typeof(DB2Real))
                        {
                           if ((iArrayLength == 0) && (!bMultiRowCmd) && ((DB2Real)oValue).IsNull)
                           {
                              iByteLength = DB2Constants.SQL_NULL_DATA;
                           }
                           else
                           {
                              iByteLength = 4;
                           }
                           typeMap = _Real;
                        }
                        else if (type == typeof(DB2Real370))
                        {
                           if ((iArrayLength == 0) && (!bMultiRowCmd) && ((DB2Real370)oValue).IsNull)
                           {
                              iByteLength = DB2Constants.SQL_NULL_DATA;
                           }
                           else
                           {
                              iByteLength = 8;
                           }

                           typeMap = _Real370;
                        }
                        else if (type == typeof(DB2Double))
                        {
                           if ((iArrayLength == 0) && (!bMultiRowCmd) && ((DB2Double)oValue).IsNull)
                           {
                              iByteLength = DB2Constants.SQL_NULL_DATA;
                           }
                           else
                           {
                              iByteLength = 8;
                           }
                           typeMap = _Double;
                        }

                        else if (type == typeof(DB2Date))
                        {
                           if ((iArrayLength == 0) && (!bMultiRowCmd) && ((DB2Date)oValue).IsNull)
                           {
                              iByteLength = DB2Constants.SQL_NULL_DATA;
                           }
                           else
                           {
                              iByteLength = 6;
                           }
                           typeMap = _Date;
                        }

                        else if (type == typeof(DB2TimeStamp))
                        {
                           // A null DB2TimeStamp still consults the connection, so it gets the
                           // same row a non-null value on that connection would get; only the
                           // length becomes SQL_NULL_DATA.
                           if ((iArrayLength == 0) && (!bMultiRowCmd) && ((DB2TimeStamp)oValue).IsNull)
                           {
                              iByteLength = DB2Constants.SQL_NULL_DATA;

                              if (connection != null && connection.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
                              {
                                 typeMap = _TimestampExt;
                              }
                              else
                              {
                                 typeMap = _Timestamp;
                              }
                           }
                           else if (connection != null && connection.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
                           {
                              iByteLength = 20;
                              typeMap = _TimestampExt;
                           }
                           else
                           {
                              iByteLength = 16;
                              typeMap = _Timestamp;
                           }
                        }
                        else if (type == typeof(System.DateTimeOffset) ||
                                 type == typeof(DB2TimeStampOffset))
                        {
                           // Both offset types report 24, the buffer size of _TimestampOffset,
                           // without looking at the value.
                           iByteLength = 24;
                           typeMap = _TimestampOffset;
                        }
                        else if ((type == typeof(DB2DateTime)) &&
                                 (connection != null) &&
                                 ((connection.eServerType == DB2ServerTypes.DB2_IDS) ||
                                  (connection.eServerType == DB2ServerTypes.DB2_UNKNOWN)))
                        {
                           if ((iArrayLength == 0) && (!bMultiRowCmd) && ((DB2DateTime)oValue).IsNull)
                           {
                              iByteLength = DB2Constants.SQL_NULL_DATA;
                           }
                           else
                           {
                              iByteLength = 16;
                           }
                           typeMap = _Timestamp;
                        }

                        else if (type == typeof(DB2Decimal))
                        {
                           if ((iArrayLength == 0) && (!bMultiRowCmd) && ((DB2Decimal)oValue).IsNull)
                           {
                              iByteLength = DB2Constants.SQL_NULL_DATA;
                           }
                           else
                           {
                              // The fixed 31 is reported for the text binding of _DB2Decimal,
                              // rather than the 16 bytes used for System.Decimal.
                              iByteLength = 31;
                           }
                           typeMap = _DB2Decimal;
                        }

                        else if (type == typeof(DB2DecimalFloat))
                        {
                           if ((iArrayLength > 0) || bMultiRowCmd)
                           {
                              // For a batch, each non-null element whose context has DecFloat16's
                              // digit count is converted with NumberToDecimal128 and given the
                              // DecFloat34 context, so one 16-byte DECFLOAT(34) binding covers
                              // every row.
                              for (int i = 0; i < aValue.Length; ++i)
                              {
                                 object oValue2 = aValue.GetValue(i);
                                 if ((oValue2 != null) && (oValue2 != System.DBNull.Value) && (oValue2.GetType() == typeof(DB2DecimalFloat)))
                                 {
                                    DB2DecimalFloat val = (DB2DecimalFloat)oValue2;
                                    if (!val.IsNull && (val.m_context.m_digits == DecimalContext.DecFloat16.m_digits))
                                    {
                                       val.m_decNumVal.NumberToDecimal128();
                                       val.m_context = DecimalContext.DecFloat34;
                                    }
                                 }
                              }
                              typeMap = _DecimalFloat34;
                              iByteLength = 16;
                           }
                           else
                           {
                              // A single value keeps its own precision: a DecFloat16-digit context
                              // gives _DecimalFloat16 with 8 bytes and anything else
                              // _DecimalFloat34 with 16; the null check comes afterwards, so a
                              // null value still gets the row matching its context.
                              DB2DecimalFloat val = (DB2DecimalFloat)oValue;
                              if (val.m_context.m_digits == DecimalContext.DecFloat16.m_digits)
                              {
                                 typeMap = _DecimalFloat16;
                                 iByteLength = 8;
                              }
                              else
                              {
                                 typeMap = _DecimalFloat34;
                                 iByteLength = 16;
                              }

                              if (val.IsNull)
                              {
                                 iByteLength = DB2Constants.SQL_NULL_DATA;
                              }
                           }
                        }
                        else if (type == typeof(DB2Xml))
                        {
                           // DB2Xml reports its Length for a single non-null value and SQL_NTS in
                           // batches.
                           if ((iArrayLength > 0) || bMultiRowCmd)
                           {
                              iByteLength = DB2Constants.SQL_NTS;
                           }
                           else
                           {
                              DB2Xml val = (DB2Xml)oValue;
                              if (val.IsNull)
                              {
                                 iByteLength = DB2Constants.SQL_NULL_DATA;
                              }
                              else
                              {
                                 iByteLength = val.Length;
                              }
                           }
                           typeMap = _Xml;
                        }
                        else if (type == typeof(System.Xml.XmlReader) ||
                                 oValue is System.Xml.XmlReader ||
                                 oValue is System.Xml.Schema.XmlSchema ||
                                 type == typeof(System.Xml.XmlDocument) ||
                                 oValue is System.Xml.XmlDocument)
                        {
                           // Readers, schemas and documents are matched by type or by instance, so
                           // subclasses qualify; a single one reports SQL_DATA_AT_EXEC rather than
                           // a length.
                           iByteLength = ((iArrayLength == 0) && (!bMultiRowCmd)) ? DB2Constants.SQL_DATA_AT_EXEC : DB2Constants.SQL_NTS;
                           typeMap = _Xml;
                        }
                        else if (type == typeof(System.IO.Stream) ||
                                 oValue is System.IO.Stream)
                        {
                           // A DB2Stream always reports SQL_DATA_AT_EXEC. Any other stream must be
                           // readable or InvalidCast is thrown; a seekable stream reports its
                           // Length cast to int, and a non-seekable one SQL_DATA_AT_EXEC. All
                           // streams bind as BLOB.
                           if ((iArrayLength > 0) || bMultiRowCmd)
                           {
                              iByteLength = DB2Constants.SQL_NTS;
                           }
                           else if (oValue is DB2Stream)
                           {
                              iByteLength = DB2Constants.SQL_DATA_AT_EXEC;
                           }
                           else
                           {
                              System.IO.Stream val = (System.IO.Stream)oValue;
                              if (!val.CanRead)
                              {
                                 throw ADP.InvalidCast();
                              }

                              if (val.CanSeek)
                              {
                                 iByteLength = (int)val.Length;
                              }
                              else
                              {
                                 iByteLength = DB2Constants.SQL_DATA_AT_EXEC;
                              }
                           }
                           typeMap = _Blob;
                        }
                        else if (oValue is System.IO.TextReader)
                        {
                           // A TextReader binds as CLOB; a single reader reports SQL_DATA_AT_EXEC
                           // and batches report SQL_NTS.
                           iByteLength = ((iArrayLength == 0) && (!bMultiRowCmd)) ? DB2Constants.SQL_DATA_AT_EXEC : DB2Constants.SQL_NTS;
                           typeMap = _Clob;
                        }
                        else if (type == typeof(DB2Clob))
                        {
                           if ((iArrayLength > 0) || bMultiRowCmd)
                           {
                              iByteLength = DB2Constants.SQL_NTS;
                           }
                           else if (((DB2Clob)oValue).IsNull)
                           {
                              iByteLength = DB2Constants.SQL_NULL_DATA;
                           }
                           else
                           {
                              // DB2Clob reports two bytes per character, so its thresholds work
                              // like a string's, and a short DB2Clob ends up as VARCHAR rather
                              // than CLOB.
                              iByteLength = ((DB2Clob)oValue).Length * 2;
                           }

                           if (iByteLength > 32700)
                           {
                              typeMap = _Clob;
                           }
                           else if (iByteLength > 32672)
                           {
                              typeMap = _LongVarChar;
                           }
                           else
                           {
                              typeMap = _VarChar;
                           }
                        }
                        else if (type == typeof(DB2Blob))
                        {
                           if ((iArrayLength > 0) || bMultiRowCmd)
                           {
                              iByteLength = DB2Constants.SQL_NTS;
                           }
                           else if (((DB2Blob)oValue).IsNull)
                           {
                              iByteLength = DB2Constants.SQL_NULL_DATA;
                           }
                           else
                           {
                              // DB2Blob always binds as BLOB, whatever its length, unlike
                              // DB2Binary.
                              iByteLength = ((DB2Blob)oValue).Length;
                           }

                           typeMap = _Blob;
                        }
                        else if (type == typeof(DB2RowId))
                        {
                           if ((iArrayLength > 0) || bMultiRowCmd)
                           {
                              iByteLength = DB2Constants.SQL_NTS;
                           }
                           else if (((DB2RowId)oValue).IsNull)
                           {
                              iByteLength = DB2Constants.SQL_NULL_DATA;
                           }
                           else
                           {
                              iByteLength = ((DB2RowId)oValue).Length;
                           }

                           typeMap = _RowId;
                        }

                        else
                        {
                           // Any other Object-coded type, including a DB2DateTime on a server type
                           // not listed above, throws InvalidCast.
                           throw ADP.InvalidCast();
                        }
                     }
                     break;
                  }
               case System.TypeCode.SByte:
                  {
                     iByteLength = 1;
                     typeMap = _Byte;
                     break;
                  }
               // Gives the same result as the null handling before the switch: SQL_NULL_DATA and
               // the VARCHAR row.
               case System.TypeCode.DBNull:
                  {
                     iByteLength = DB2Constants.SQL_NULL_DATA;
                     typeMap = _VarChar;
                     break;
               }
               // Unlike FromSystemType, which widens, these keep the width and return the unsigned
               // rows, so the length stays the CLR size.
               case System.TypeCode.UInt16:
                  {
                     iByteLength = 2;
                     typeMap = _USmallInt;
                     break;
                  }
               case System.TypeCode.UInt32:
                  {
                     iByteLength = 4;
                     typeMap = _UInteger;
                     break;
                  }
               case System.TypeCode.UInt64:
                  {
                     iByteLength = 8;
                     typeMap = _UBigInt;
                     break;
                  }
               // A single Char reports 2 bytes and binds through the CHAR row.
               case System.TypeCode.Char:
                  {
                     iByteLength = 2;
                     typeMap = _Char;
                     break;
                  }
               default:
                  {
                     // Any type code without a case throws InvalidDataType with that code.
                     throw ADP.InvalidDataType(typeCode);
                  }
            }
         }
         if (bTrace)
         {
            // The exit trace records the final iByteLength and the chosen row's name.
            DB2Trace.PDExit2(446825949u,
                             0,
                             curControl,
                             13u,
                             0,
                             iByteLength,
                             6u,
                             0,
                             typeMap._db2TypeName);
         }

         return typeMap;
      }

      internal static TypeMap FromSqlType(DB232.SQL_TYPE sqlType, IBM.Data.DB2.DB2Connection connection)
      {
         TypeMap typeMap;
         // The older and the TYPE_ codes for date and time map to the same rows; GRAPHIC/WCHAR,
         // VARGRAPHIC/WVARCHAR and LONGVARGRAPHIC/WLONGVARCHAR pair up likewise, and DECFLOAT
         // yields the 34-digit row.
         switch (sqlType)
         {
            case DB232.SQL_TYPE.SMALLINT:
               typeMap = _SmallInt;
               break;
            case DB232.SQL_TYPE.INTEGER:
               typeMap = _Integer;
               break;
            case DB232.SQL_TYPE.BIGINT:
               typeMap = _BigInt;
               break;
            case DB232.SQL_TYPE.REAL:
               typeMap = _Real;
               break;
            case DB232.SQL_TYPE.FLOAT:
            case DB232.SQL_TYPE.DOUBLE:
               typeMap = _Double;
               break;
            case DB232.SQL_TYPE.NUMERIC:
            case DB232.SQL_TYPE.DECIMAL:
               typeMap = _Decimal;
               break;
            case DB232.SQL_TYPE.DECFLOAT:
               typeMap = _DecimalFloat34;
               break;
            case DB232.SQL_TYPE.DATE:
            case DB232.SQL_TYPE.TYPE_DATE:
               typeMap = _Date;
               break;
            case DB232.SQL_TYPE.TIME:
            case DB232.SQL_TYPE.TYPE_TIME:
               typeMap = _Time;
               break;
            case DB232.SQL_TYPE.TIMESTAMP:
               // Only plain TIMESTAMP consults the connection; TYPE_TIMESTAMP and
               // TYPE_TIMESTAMP_EXT name their row directly whatever the server supports.
               if (connection != null && connection.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
               {
                  typeMap = _TimestampExt;
               }
               else
               {
                  typeMap = _Timestamp;
               }
               break;
            case DB232.SQL_TYPE.TYPE_TIMESTAMP:
               typeMap = _Timestamp;
               break;
            case DB232.SQL_TYPE.TYPE_TIMESTAMP_EXT:
               typeMap = _TimestampExt;
               break;
            case DB232.SQL_TYPE.TYPE_TIMESTAMP_EXT_TZ:
               typeMap = _TimestampOffset;
               break;
            case DB232.SQL_TYPE.CHAR:
               typeMap = _Char;
               break;
            case DB232.SQL_TYPE.VARCHAR:
               typeMap = _VarChar;
               break;
            case DB232.SQL_TYPE.LONGVARCHAR:
               typeMap = _LongVarChar;
               break;
            case DB232.SQL_TYPE.BINARY:
               typeMap = _CharForBit;
               break;
            case DB232.SQL_TYPE.VARBINARY:
               typeMap = _VarCharForBit;
               break;
            case DB232.SQL_TYPE.LONGVARBINARY:
               typeMap = _LongVarBinary;
               break;
            case DB232.SQL_TYPE.GRAPHIC:
            case DB232.SQL_TYPE.WCHAR:
               typeMap = _Graphic;
               break;
            case DB232.SQL_TYPE.VARGRAPHIC:
            case DB232.SQL_TYPE.WVARCHAR:
               typeMap = _VarGraphic;
               break;
            case DB232.SQL_TYPE.LONGVARGRAPHIC:
            case DB232.SQL_TYPE.WLONGVARCHAR:
               typeMap = _LongVarGraphic;
               break;
            case DB232.SQL_TYPE.CLOB:
               typeMap = _Clob;
               break;
            case DB232.SQL_TYPE.BLOB:
               typeMap = _Blob;
               break;
            case DB232.SQL_TYPE.DBCLOB:
               typeMap = _DbClob;
               break;
            case DB232.SQL_TYPE.DATALINK:
            case DB232.SQL_TYPE.DATALINK_70:
               typeMap = _Datalink;
               break;
            case DB232.SQL_TYPE.ROWID:
               typeMap = _RowId;
               break;
            case DB232.SQL_TYPE.XML:
               typeMap = _Xml;
               break;
            case DB232.SQL_TYPE.DISTINCT:
               // The DISTINCT code binds as VARBINARY.
               typeMap = _VarBinary;
               break;
            default:
               // Unlike the other lookups, an unknown code does not throw: the exception is only
               // traced, and the caller receives _Invalid with DbType.Object and DB2Type.Invalid.
               ADP.TraceException(ODC.UnknownSQLType(sqlType));
               typeMap = _Invalid;
               break;
         }
         return typeMap;
      }

      static internal string GetTypeName(IBM.Data.DB2.TypeMap typeMap, int iLength, int iPrecision, int iScale)
      {
         // The switch works on the row's DB2Type, so rows sharing a DB2Type are formatted the same
         // way, each from its own pattern; for example _Char, _CharForBit and _Binary all take the
         // length.
         IBM.Data.DB2.DB2Type db2Type = typeMap._db2Type;

         switch (db2Type)
         {
            case DB2Type.SmallInt:
            case DB2Type.Integer:
            case DB2Type.BigInt:
            case DB2Type.Real:
            case DB2Type.Double:
            case DB2Type.Float:
            case DB2Type.Date:
            case DB2Type.Time:
            case DB2Type.Datalink:
            case DB2Type.RowId:
            case DB2Type.Xml:
            case DB2Type.Real370:
            case DB2Type.DecimalFloat:
            case DB2Type.BigSerial:
            case DB2Type.Serial:
            case DB2Type.Int8:
            case DB2Type.Serial8:
               // These patterns have no placeholders and are returned as stored; for DecimalFloat
               // the row itself supplies DECFLOAT(16) or DECFLOAT(34).
               return typeMap._db2TypeName;
            case DB2Type.TimeStampWithTimeZone:
               // iLength becomes a fractional-digit count: 147 gives 0 and any other length gives
               // iLength minus 148, for example 154 gives 6 and the name TIMESTAMP (6) WITH TIME
               // ZONE.
               return System.String.Format(typeMap._db2TypeName, iLength == 147 ? 0 : (iLength - 148));
            case DB2Type.Timestamp:
               // iMinLength is 10 + 8 + 1 = 19 from the DATE and TIME column sizes; a length of 19
               // gives 0 digits, and any other length gives iLength minus 20, for example 26 gives
               // 6. _Timestamp's pattern has no placeholder and stays TIMESTAMP, while
               // _TimestampExt becomes TIMESTAMP(6).
               int iMinLength = IBM.Data.DB2.TypeMap._Date._columnSize + IBM.Data.DB2.TypeMap._Time._columnSize + 1;
               return System.String.Format(typeMap._db2TypeName, iLength == (iMinLength) ? 0 : (iLength - (iMinLength + 1)));
            case DB2Type.Char:
            case DB2Type.VarChar:
            case DB2Type.LongVarChar:
            case DB2Type.Binary:
            case DB2Type.VarBinary:
            case DB2Type.LongVarBinary:
            case DB2Type.Graphic:
            case DB2Type.VarGraphic:
            case DB2Type.LongVarGraphic:
            case DB2Type.Clob:
            case DB2Type.Blob:
            case DB2Type.DbClob:
               // The length is inserted as given, for example VARCHAR({0}) with 100 gives
               // VARCHAR(100); LONG VARCHAR and LONG VARGRAPHIC have no placeholder, so they
               // ignore it.
               return System.String.Format(typeMap._db2TypeName, iLength);
            case DB2Type.Decimal:
            case DB2Type.Numeric:
               // The decimal pattern takes precision then scale, for example 10 and 2 give
               // DEC(10,2).
               return System.String.Format(typeMap._db2TypeName, iPrecision, iScale);
            default:
               // DB2Types without a case throw, including those of the Cursor, Invalid and
               // BinaryXml rows and aliases such as Money, Text, Byte and DateTime.
               throw ODC.UnknownDB2Type(db2Type);
         }
      }

      static internal TypeMap UpgradeSignedType(TypeMap typeMap, bool bUnsigned)
      {
         // For unsigned data each integer width moves up one step so the unsigned range fits: an
         // Int16 row (including _USmallInt) goes to INT, Int32 to BIGINT and Int64 to DECIMAL;
         // rows of other DbTypes, _Boolean included, come back unchanged.
         if (bUnsigned)
         {
            switch (typeMap._dbType)
            {
               case System.Data.DbType.Int64:
                  return _Decimal;
               case System.Data.DbType.Int32:
                  return _BigInt;
               case System.Data.DbType.Int16:
                  return _Integer;
               default:
                  return typeMap;
            }
         }
         else
         {
            // Without the unsigned flag, only a row whose DbType is Byte changes, becoming
            // SMALLINT; every other row is returned as passed.
            switch (typeMap._dbType)
            {
               case System.Data.DbType.Byte:
                  return _SmallInt;
            }
            return typeMap;
         }
      }
   }
}
