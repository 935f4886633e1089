namespace IBM.Data.Prireria
{
    using System;
#if !DNETCOREnotaspnetcore
    using System.Data.SqlTypes;
#endif

    //---------------------------------------------------------------------
    // TypeMap
    //
    internal sealed class TypeMap
    {
        internal static readonly TypeMap _SmallInt = new TypeMap(
            "SMALLINT", IfxType.SmallInt, System.Data.DbType.Int16,
            DDTypes.SQLDD_NINT2_LE, DDTypes.SQLDD_NINT2_LE,
            CTypes.CLI_C_SHORT, typeof(short), false,
            Ifx32.SQL_TYPE.SMALLINT, Ifx32.SQL_C.SSHORT, Ifx32.SQL_C.SSHORT, 2, 5, true);

        internal static readonly TypeMap _USmallInt = new TypeMap(
            "SMALLINT", IfxType.SmallInt, System.Data.DbType.Int16,
            DDTypes.SQLDD_NINT2_LE, DDTypes.SQLDD_NINT2_LE,
            CTypes.CLI_C_USHORT, typeof(ushort), false,
            Ifx32.SQL_TYPE.SMALLINT, Ifx32.SQL_C.SSHORT, Ifx32.SQL_C.SSHORT, 2, 5, true);

        internal static readonly TypeMap _Integer = new TypeMap(
            "INT", IfxType.Integer, System.Data.DbType.Int32,
            DDTypes.SQLDD_NINT4_LE, DDTypes.SQLDD_NINT4_LE,
            CTypes.CLI_C_LONG, typeof(int), false,
            Ifx32.SQL_TYPE.INTEGER, Ifx32.SQL_C.SLONG, Ifx32.SQL_C.SLONG, 4, 10, true);

        internal static readonly TypeMap _UInteger = new TypeMap(
            "INT", IfxType.Integer, System.Data.DbType.Int32,
            DDTypes.SQLDD_NINT4_LE, DDTypes.SQLDD_NINT4_LE,
            CTypes.CLI_C_ULONG, typeof(uint), false,
            Ifx32.SQL_TYPE.INTEGER, Ifx32.SQL_C.SLONG, Ifx32.SQL_C.SLONG, 4, 10, true);

        internal static readonly TypeMap _BigInt = new TypeMap(
            "BIGINT", IfxType.BigInt, System.Data.DbType.Int64,
            DDTypes.SQLDD_NINT8_LE, DDTypes.SQLDD_NINT8_LE,
            CTypes.CLI_C_BIGINT, typeof(long), false,
            Ifx32.SQL_TYPE.BIGINT, Ifx32.SQL_C.SBIGINT, Ifx32.SQL_C.SBIGINT, 8, 19, true);

        internal static readonly TypeMap _UBigInt = new TypeMap(
            "BIGINT", IfxType.BigInt, System.Data.DbType.Int64,
            DDTypes.SQLDD_NINT8_LE, DDTypes.SQLDD_NINT8_LE,
            CTypes.CLI_C_UBIGINT, typeof(ulong), false,
            Ifx32.SQL_TYPE.BIGINT, Ifx32.SQL_C.SBIGINT, Ifx32.SQL_C.SBIGINT, 8, 19, true);

        internal static readonly TypeMap _Real = new TypeMap(
            "REAL", IfxType.SmallFloat, System.Data.DbType.Single,
            DDTypes.SQLDD_NFLT4_IEEE_LE, DDTypes.SQLDD_NFLT4_IEEE_LE,
            CTypes.CLI_C_FLOAT, typeof(float), false,
            Ifx32.SQL_TYPE.REAL, Ifx32.SQL_C.REAL, Ifx32.SQL_C.REAL, 4, 7, true);

        internal static readonly TypeMap _Real370 = new TypeMap(
            "REAL", IfxType.Real370, System.Data.DbType.Double,
            DDTypes.SQLDD_NFLT8_IEEE_LE, DDTypes.SQLDD_NFLT8_IEEE_LE,
            CTypes.CLI_C_DOUBLE, typeof(double), false,
            Ifx32.SQL_TYPE.DOUBLE, Ifx32.SQL_C.DOUBLE, Ifx32.SQL_C.DOUBLE, 8, 15, true);

        internal static readonly TypeMap _Double = new TypeMap(
            "DOUBLE PRECISION", IfxType.Double, System.Data.DbType.Double,
            DDTypes.SQLDD_NFLT8_IEEE_LE, DDTypes.SQLDD_NFLT8_IEEE_LE,
            CTypes.CLI_C_DOUBLE, typeof(double), false,
            Ifx32.SQL_TYPE.DOUBLE, Ifx32.SQL_C.DOUBLE, Ifx32.SQL_C.DOUBLE, 8, 15, true);

        internal static readonly TypeMap _Decimal = new TypeMap(
            "DEC({0},{1})", IfxType.Decimal, System.Data.DbType.Decimal,
            DDTypes.SQLDD_NDECIMAL, DDTypes.SQLDD_NDECIMAL,
            CTypes.CLI_C_DECIMAL_OLEDB, typeof(decimal), false,
            Ifx32.SQL_TYPE.DECIMAL, Ifx32.SQL_C.DECIMAL_OLEDB, Ifx32.SQL_C.DECIMAL_OLEDB, 16, 31, true);

        internal static readonly TypeMap _Date = new TypeMap(
            "DATE", IfxType.Date, System.Data.DbType.Date,
            DDTypes.SQLDD_NDATE, DDTypes.SQLDD_NDATE,
            CTypes.CLI_C_TYPE_DATE, typeof(DateTime), true,
            Ifx32.SQL_TYPE.TYPE_DATE, Ifx32.SQL_C.TYPE_DATE, Ifx32.SQL_C.TYPE_DATE, 6, 10, false);

        internal static readonly TypeMap _Time = new TypeMap(
            "TIME", IfxType.Time, System.Data.DbType.Time,
            DDTypes.SQLDD_NTIME, DDTypes.SQLDD_NTIME,
            CTypes.CLI_C_TYPE_TIME, typeof(TimeSpan), true,
            Ifx32.SQL_TYPE.TYPE_TIME, Ifx32.SQL_C.TYPE_TIME, Ifx32.SQL_C.TYPE_TIME, 6, 8, false);

        internal static readonly TypeMap _Timestamp = new TypeMap(
            "TIMESTAMP", IfxType.Timestamp, System.Data.DbType.DateTime,
            DDTypes.SQLDD_NTIMESTAMP, DDTypes.SQLDD_NTIMESTAMP,
            CTypes.CLI_C_TYPE_TIMESTAMP, typeof(DateTime), true,
            Ifx32.SQL_TYPE.TYPE_TIMESTAMP, Ifx32.SQL_C.TYPE_TIMESTAMP, Ifx32.SQL_C.TYPE_TIMESTAMP, 16, 26, false);

        //For IfxTimestampExt functionality
        internal static readonly TypeMap _TimestampExt = new TypeMap(
            "TIMESTAMP({0})", IfxType.Timestamp, System.Data.DbType.DateTime,
            DDTypes.SQLDD_NTIMESTAMP, DDTypes.SQLDD_NTIMESTAMP,
            CTypes.CLI_C_TYPE_TIMESTAMP_EXT, typeof(DateTime), true,
            Ifx32.SQL_TYPE.TYPE_TIMESTAMP_EXT, Ifx32.SQL_C.TYPE_TIMESTAMP_EXT, Ifx32.SQL_C.TYPE_TIMESTAMP_EXT, 20, 32, false);

        internal static readonly TypeMap _Char = new TypeMap(
            "CHAR({0})", IfxType.Char, System.Data.DbType.StringFixedLength,
            DDTypes.SQLDD_NFCMIXED, DDTypes.SQLDD_NVCDBCS,
            CTypes.CLI_C_WCHAR, typeof(string), true,
            Ifx32.SQL_TYPE.CHAR, Ifx32.SQL_C.WCHAR, Ifx32.SQL_C.CHAR, -1, -1, false);

        internal static readonly TypeMap _VarChar = new TypeMap(
            "VARCHAR({0})", IfxType.VarChar, System.Data.DbType.String,
            DDTypes.SQLDD_NVCMIXED, DDTypes.SQLDD_NVCDBCS,
            CTypes.CLI_C_WCHAR, typeof(string), false,
            Ifx32.SQL_TYPE.VARCHAR, Ifx32.SQL_C.WCHAR, Ifx32.SQL_C.CHAR, -1, -1, false);

        internal static readonly TypeMap _LongVarChar = new TypeMap(
            "LONG VARCHAR", IfxType.LVarChar, System.Data.DbType.String,
            DDTypes.SQLDD_NVCMIXED, DDTypes.SQLDD_NVCDBCS,
            CTypes.CLI_C_WCHAR, typeof(string), false,
            Ifx32.SQL_TYPE.LONGVARCHAR, Ifx32.SQL_C.WCHAR, Ifx32.SQL_C.CHAR, -1, -1, false);

        internal static readonly TypeMap _CharForBit = new TypeMap(
            "CHAR({0})", IfxType.Binary, System.Data.DbType.Binary,
            DDTypes.SQLDD_NFBYTES, DDTypes.SQLDD_NVBYTES,
            CTypes.CLI_C_BINARY, typeof(byte[]), false,
            Ifx32.SQL_TYPE.BINARY, Ifx32.SQL_C.BINARY, Ifx32.SQL_C.BINARY, -1, -1, false);

        internal static readonly TypeMap _VarCharForBit = new TypeMap(
            "VARCHAR({0})", IfxType.VarBinary, System.Data.DbType.Binary,
            DDTypes.SQLDD_NVBYTES, DDTypes.SQLDD_NVBYTES,
            CTypes.CLI_C_BINARY, typeof(byte[]), false,
            Ifx32.SQL_TYPE.VARBINARY, Ifx32.SQL_C.BINARY, Ifx32.SQL_C.BINARY, -1, -1, false);

        internal static readonly TypeMap _Binary = new TypeMap(
            "BINARY({0})", IfxType.Binary, System.Data.DbType.Binary,
            DDTypes.SQLDD_NBINARY, DDTypes.SQLDD_NBINARY,
            CTypes.CLI_C_BINARY, typeof(byte[]), false,
            Ifx32.SQL_TYPE.BINARY, Ifx32.SQL_C.BINARY, Ifx32.SQL_C.BINARY, -1, -1, false);

        internal static readonly TypeMap _VarBinary = new TypeMap(
            "VARBINARY({0})", IfxType.VarBinary, System.Data.DbType.Binary,
            DDTypes.SQLDD_NVARBINARY, DDTypes.SQLDD_NVARBINARY,
            CTypes.CLI_C_BINARY, typeof(byte[]), false,
            Ifx32.SQL_TYPE.VARBINARY, Ifx32.SQL_C.BINARY, Ifx32.SQL_C.BINARY, -1, -1, false);

        internal static readonly TypeMap _LongVarBinary = new TypeMap(
            "LONG VARCHAR", IfxType.LongVarBinary, System.Data.DbType.Binary,
            DDTypes.SQLDD_NVBYTES, DDTypes.SQLDD_NVBYTES,
            CTypes.CLI_C_BINARY, typeof(byte[]), false,
            Ifx32.SQL_TYPE.LONGVARBINARY, Ifx32.SQL_C.BINARY, Ifx32.SQL_C.BINARY, -1, -1, false);

        internal static readonly TypeMap _Graphic = new TypeMap(
            "GRAPHIC({0})", IfxType.Graphic, System.Data.DbType.String,
            DDTypes.SQLDD_NFCDBCS, DDTypes.SQLDD_NVCDBCS,
            CTypes.CLI_C_WCHAR, typeof(string), false,
            Ifx32.SQL_TYPE.WCHAR, Ifx32.SQL_C.WCHAR, Ifx32.SQL_C.WCHAR, -1, -1, false);

        internal static readonly TypeMap _VarGraphic = new TypeMap(
            "VARGRAPHIC({0})", IfxType.VarGraphic, System.Data.DbType.String,
            DDTypes.SQLDD_NVCDBCS, DDTypes.SQLDD_NVCDBCS,
            CTypes.CLI_C_WCHAR, typeof(string), false,
            Ifx32.SQL_TYPE.WVARCHAR, Ifx32.SQL_C.WCHAR, Ifx32.SQL_C.WCHAR, -1, -1, false);

        internal static readonly TypeMap _LongVarGraphic = new TypeMap(
            "LONG VARGRAPHIC", IfxType.LongVarGraphic, System.Data.DbType.String,
            DDTypes.SQLDD_NVCDBCS, DDTypes.SQLDD_NVCDBCS,
            CTypes.CLI_C_WCHAR, typeof(string), false,
            Ifx32.SQL_TYPE.WLONGVARCHAR, Ifx32.SQL_C.WCHAR, Ifx32.SQL_C.WCHAR, -1, -1, false);

        internal static readonly TypeMap _Clob = new TypeMap(
            "CLOB({0})", IfxType.Clob, System.Data.DbType.String,
            DDTypes.SQLDD_NLOBCMIXED, DDTypes.SQLDD_NLOBCDBCS,
            CTypes.CLI_C_WCHAR, typeof(string), false,
            Ifx32.SQL_TYPE.CLOB, Ifx32.SQL_C.WCHAR, Ifx32.SQL_C.CHAR, -1, -1, false);

        internal static readonly TypeMap _Blob = new TypeMap(
            "BLOB({0})", IfxType.Blob, System.Data.DbType.Binary,
            DDTypes.SQLDD_NLOBBYTES, DDTypes.SQLDD_NLOBBYTES,
            CTypes.CLI_C_BINARY, typeof(byte[]), false,
            Ifx32.SQL_TYPE.BLOB, Ifx32.SQL_C.BINARY, Ifx32.SQL_C.BINARY, -1, -1, false);

        internal static readonly TypeMap _DbClob = new TypeMap(
            "DBCLOB({0})", IfxType.DbClob, System.Data.DbType.String,
            DDTypes.SQLDD_NLOBCDBCS, DDTypes.SQLDD_NLOBCDBCS,
            CTypes.CLI_C_WCHAR, typeof(string), false,
            Ifx32.SQL_TYPE.CLOB, Ifx32.SQL_C.WCHAR, Ifx32.SQL_C.WCHAR, -1, -1, false);

        internal static readonly TypeMap _Datalink = new TypeMap(
            "DATALINK LINKTYPE URL", IfxType.Datalink, System.Data.DbType.String,
            DDTypes.SQLDD_NMIXEDDLINK, DDTypes.SQLDD_NMIXEDDLINK,
            CTypes.CLI_C_WCHAR, typeof(string), false,
            Ifx32.SQL_TYPE.DATALINK, Ifx32.SQL_C.WCHAR, Ifx32.SQL_C.WCHAR, -1, -1, false);

        internal static readonly TypeMap _RowId = new TypeMap(
            // In IDS 10, RowId increased to 40 bytes.
            "ROWID NOT NULL GENERATED ALWAYS", IfxType.RowId, System.Data.DbType.Binary,
            DDTypes.SQLDD_NROWID, DDTypes.SQLDD_NROWID,
            CTypes.CLI_C_BINARY, typeof(byte[]), false,
            Ifx32.SQL_TYPE.BINARY, Ifx32.SQL_C.BINARY, Ifx32.SQL_C.BINARY, 40, 40, false);

        internal static readonly TypeMap _Byte = new TypeMap(
            "CHAR(l) FOR BIT DATA", IfxType.Binary, System.Data.DbType.Binary,
            DDTypes.SQLDD_NVBYTES, DDTypes.SQLDD_NVBYTES,
            CTypes.CLI_C_BINARY, typeof(byte[]), false,
            Ifx32.SQL_TYPE.BINARY, Ifx32.SQL_C.BINARY, Ifx32.SQL_C.BINARY, 1, 1, false);

        internal static readonly TypeMap _Boolean = new TypeMap(
            "SMALLINT", IfxType.SmallInt, System.Data.DbType.Boolean,
            DDTypes.SQLDD_NINT2_LE, DDTypes.SQLDD_NINT2_LE,
            CTypes.CLI_C_SHORT, typeof(bool), false,
            Ifx32.SQL_TYPE.SMALLINT, Ifx32.SQL_C.SSHORT, Ifx32.SQL_C.SSHORT, 2, 5, true);

        internal static readonly TypeMap _Xml = new TypeMap(
            "XML", IfxType.Xml, System.Data.DbType.Xml,
            DDTypes.SQLDD_NXMLSTR_INTENC, DDTypes.SQLDD_NXMLSTR_INTENC,
            CTypes.CLI_C_BINARY, typeof(string), false,
            Ifx32.SQL_TYPE.XML, Ifx32.SQL_C.BINARY, Ifx32.SQL_C.BINARY, -1, -2, false);

        internal static readonly TypeMap _IfxDecimal = new TypeMap(
            "DEC({0},{1})", IfxType.Decimal, System.Data.DbType.String,
            DDTypes.SQLDD_NDECIMAL, DDTypes.SQLDD_NVCDBCS,
            CTypes.CLI_C_WCHAR, typeof(string), false,
            Ifx32.SQL_TYPE.DECIMAL, Ifx32.SQL_C.WCHAR, Ifx32.SQL_C.WCHAR, 16, 31, false);

        internal static readonly TypeMap _DecimalFloat16 = new TypeMap(
            "DECFLOAT(16)", IfxType.DecimalFloat, System.Data.DbType.Decimal,
            DDTypes.SQLDD_NDECFLOAT, DDTypes.SQLDD_NDECFLOAT,
            CTypes.CLI_C_DECIMAL64, typeof(decimal), false,
            Ifx32.SQL_TYPE.DECFLOAT, Ifx32.SQL_C.DECIMAL64, Ifx32.SQL_C.DECIMAL64, 16, 23, true);

        internal static readonly TypeMap _DecimalFloat34 = new TypeMap(
            "DECFLOAT(34)", IfxType.DecimalFloat, System.Data.DbType.Decimal,
            DDTypes.SQLDD_NDECFLOAT, DDTypes.SQLDD_NDECFLOAT,
            CTypes.CLI_C_DECIMAL128, typeof(decimal), false,
            Ifx32.SQL_TYPE.DECFLOAT, Ifx32.SQL_C.DECIMAL128, Ifx32.SQL_C.DECIMAL128, 34, 42, true);

        internal static readonly TypeMap _DynArray = new TypeMap(
            "UNIDYNARRAY", IfxType.VarChar, System.Data.DbType.String,
            DDTypes.SQLDD_NVCMIXED, DDTypes.SQLDD_NVCDBCS,
            CTypes.CLI_C_WCHAR, typeof(string), false,
            Ifx32.SQL_TYPE.VARCHAR, Ifx32.SQL_C.WCHAR, Ifx32.SQL_C.CHAR, -1, -1, false);

        internal static readonly TypeMap _Invalid = new TypeMap(
            "INVALID", IfxType.Invalid, System.Data.DbType.Object,
            DDTypes.SQLDD_INVALID, DDTypes.SQLDD_INVALID,
            CTypes.CLI_C_INVALID, typeof(string), false,
            Ifx32.SQL_TYPE.VARCHAR, Ifx32.SQL_C.DEFAULT, Ifx32.SQL_C.DEFAULT, -1, -1, false);

        internal readonly string _db2TypeName;
        internal readonly IfxType _db2Type;
        internal readonly System.Data.DbType _dbType;
        internal readonly DDTypes _ddType;
        internal readonly DDTypes _inputDDtype;
        internal readonly CTypes _cType;
        internal readonly Type _type;
        internal readonly bool _isConvert;
        internal readonly Ifx32.SQL_TYPE _sql_type;
        internal readonly Ifx32.SQL_C _sql_c;
        internal readonly Ifx32.SQL_C _param_sql_c;
        internal readonly int _bufferSize;
        internal readonly int _columnSize;
        internal readonly bool _signType;

        private TypeMap(string db2TypeName, IfxType db2Type, 
            System.Data.DbType dbType, DDTypes ddType, DDTypes inputDDtype, CTypes cType, Type type, bool bConvert, 
            Ifx32.SQL_TYPE sql_type, Ifx32.SQL_C sql_c, Ifx32.SQL_C param_sql_c, int bsize, int csize, bool signType)
        {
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

        internal static TypeMap FromIfxType(IfxType db2Type)
        {
            switch(db2Type)
            {
                case IfxType.SmallInt:       return _SmallInt;
                case IfxType.Integer:
                case IfxType.Serial:         return _Integer;
                case IfxType.BigInt:
                case IfxType.BigSerial:
                case IfxType.Int8:
                case IfxType.Serial8:        return _BigInt;
                case IfxType.Double:         return _Double;
                case IfxType.Float:          return _Double;
                case IfxType.SmallFloat:     return _Real;
                case IfxType.Real370:        return _Real370;
                case IfxType.Decimal:        return _Decimal;
                case IfxType.Money:          return _Decimal;
                case IfxType.Numeric:        return _Decimal;
                case IfxType.DecimalFloat:   return _DecimalFloat34;
                case IfxType.Date:           return _Date;
                case IfxType.Time:           return _Time;
                case IfxType.DateTime:       return _Timestamp;
                case IfxType.Timestamp:      return _Timestamp;
                case IfxType.Char:           return _Char;
                case IfxType.VarChar:        return _VarChar;
                case IfxType.LVarChar:       return _LongVarChar;
                case IfxType.Binary:         return _CharForBit;
                case IfxType.VarBinary:      return _VarCharForBit;
                case IfxType.LongVarBinary:  return _LongVarBinary;
                case IfxType.Graphic:        return _Graphic;
                case IfxType.VarGraphic:     return _VarGraphic;
                case IfxType.LongVarGraphic: return _LongVarGraphic;
                case IfxType.Clob:           return _Clob;
                case IfxType.DbClob:         return _DbClob;
                case IfxType.Blob:           return _Blob;
                case IfxType.Datalink:       return _Datalink;
                case IfxType.RowId:          return _RowId;
                case IfxType.Xml:            return _Xml;
                case IfxType.DynArray:       return _DynArray;
                case IfxType.Invalid:        return _Invalid;
                case IfxType.Text:           return _Clob;
                case IfxType.Byte:           return _Blob;
                default:
                    throw ODC.UnknownIfxType(db2Type);
            }
        }

        internal static TypeMap FromDbType(System.Data.DbType dbType, IfxConnection connection)
        {
            switch(dbType)
            {
                case System.Data.DbType.AnsiString:
                    return _VarChar;
                case System.Data.DbType.AnsiStringFixedLength:
                    return _Char;
                case System.Data.DbType.Binary:
                    return _VarCharForBit;
                case System.Data.DbType.Byte:
                    return _Byte;
                case System.Data.DbType.Boolean:
                    return _Boolean;
                case System.Data.DbType.Currency:
                    return _Decimal;
                case System.Data.DbType.Date:
                    return _Date;
                case System.Data.DbType.DateTime:
                    if (connection != null && connection.ServerSupports(IfxServerFeatures.VARIABLE_LEN_TIMESTAMP))
                    {
                        return _TimestampExt;
                    }
                    else
                    {
                        return _Timestamp;
                    }
                case System.Data.DbType.Decimal:
                    return _Decimal;
                case System.Data.DbType.Double:
                    return _Double;
                case System.Data.DbType.Int16:
                    return _SmallInt;
                case System.Data.DbType.Int32:
                    return _Integer;
                case System.Data.DbType.Int64:
                    return _BigInt;
                case System.Data.DbType.SByte:
                    return _Byte;
                case System.Data.DbType.Single:
                    return _Real;
                case System.Data.DbType.String:
                    return _VarChar;
                case System.Data.DbType.StringFixedLength:
                    return _Char;
                case System.Data.DbType.Time:
                    return _Time;
                case System.Data.DbType.Xml:
                    return _Xml;
                case System.Data.DbType.Object:
                    return _VarChar;
                default:
                    throw ADP.DbTypeNotSupported(dbType, typeof(IfxType));
            }
        }

        internal static TypeMap FromDDType(DDTypes ddType, uint precision, IfxConnection connection)
        {
            // Clear variable len, ByteOrder bits
            ddType &= (DDTypes) 0xFFFE;
            switch(ddType)
            {
                // 01 SQLDD_INT4
                case DDTypes.SQLDD_INT4_BE:
                case DDTypes.SQLDD_INT4_LE:         return _Integer;
                // 02 SQLDD_INT2
                case DDTypes.SQLDD_INT2_BE:
                case DDTypes.SQLDD_INT2_LE:         return _SmallInt;
                // 03 SQLDD_FLT8
                case DDTypes.SQLDD_FLT8_370:
                case DDTypes.SQLDD_FLT8_IEEE_BE:
                case DDTypes.SQLDD_FLT8_IEEE_LE:    return _Double;
                case DDTypes.SQLDD_FLT4_370:        return _Real370;
                //04 SQLDD_FLT4
                case DDTypes.SQLDD_FLT4_IEEE_BE:
                case DDTypes.SQLDD_FLT4_IEEE_LE:    return _Real;
                //06 SQLDD_DECIMAL
                case DDTypes.SQLDD_DECIMAL:
                //07 SQLDD_ZONED
                case DDTypes.SQLDD_ZONED:
                // 09 SQLDD_ZONED2
                case DDTypes.SQLDD_ZONED2:          return _Decimal;
                // 08 SQLDD_INT8
                case DDTypes.SQLDD_INT8_BE:
                case DDTypes.SQLDD_INT8_LE:         return _BigInt;
                //11 SQLDD_LOB
                case DDTypes.SQLDD_LOBBLOC:         return _Blob;
                case DDTypes.SQLDD_LOBCLOC:         return _Clob;
                case DDTypes.SQLDD_LOBCDBCSLOC:     return _DbClob;
                //12 SQLDD_ROWID
                case DDTypes.SQLDD_ROWID:           return _RowId;
                //13 SQLDD_DATE
                case DDTypes.SQLDD_DATE:            return _Date;
                //14 SQLDD_TIME
                case DDTypes.SQLDD_TIME:            return _Time;
                //15 SQLDD_TIMESTAMP
                case DDTypes.SQLDD_TIMESTAMP:
                    if (connection != null && connection.ServerSupports(IfxServerFeatures.VARIABLE_LEN_TIMESTAMP))
                    {
                        return _TimestampExt;
                    }
                    else
                    {
                        return _Timestamp;
                    }
                //16 SQLDD_FBYTES
                case DDTypes.SQLDD_FBYTES:          return _CharForBit;
                //16 SQLDD_VBYTES
                case DDTypes.SQLDD_VBYTES:          return _VarCharForBit;
                //16 SQLDD_LVBYTES
                case DDTypes.SQLDD_LVBYTES:         return _LongVarBinary;
                //17 SQLDD_FCSBCS
                case DDTypes.SQLDD_FCSBCS:          return _Char;
                //17 SQLDD_VCSBCS
                case DDTypes.SQLDD_VCSBCS:          return _VarChar;
                //17 SQLDD_LVCSBCS
                case DDTypes.SQLDD_LVCSBCS:         return _LongVarChar;
                //18 SQLDD_FCDBCS
                case DDTypes.SQLDD_FCDBCS:          return _Graphic;
                //18 SQLDD_VCDBCS
                case DDTypes.SQLDD_VCDBCS:          return _VarGraphic;
                //18 SQLDD_LVCDBCS
                case DDTypes.SQLDD_LVCDBCS:         return _LongVarGraphic;
                //19 SQLDD_FCMIXED
                case DDTypes.SQLDD_FCMIXED:         return _Char;
                //19 SQLDD_VCMIXED
                case DDTypes.SQLDD_VCMIXED:         return _VarChar;
                //19 SQLDD_LVCMIXED
                case DDTypes.SQLDD_LVCMIXED:        return _LongVarChar;
                //20 SQLDD_DDLINK
                case DDTypes.SQLDD_SBCSDLINK:
                case DDTypes.SQLDD_MIXEDDLINK:      return _Datalink;
                //23 SQLDD_LOB
                case DDTypes.SQLDD_LOBBYTES:        return _Blob;
                case DDTypes.SQLDD_LOBCSBCS:        return _Clob;
                case DDTypes.SQLDD_LOBCDBCS:        return _DbClob;
                case DDTypes.SQLDD_LOBCMIXED:       return _Clob;
                //24 SQLDD_XMLSTR
                case DDTypes.SQLDD_XMLSTR_INTENC:   return _Xml;
                case DDTypes.SQLDD_XMLSTR_EXTENC:   return _Xml;
                //25 SQLDD_DECFLOAT
                case DDTypes.SQLDD_DECFLOAT:        return precision == 8 ? _DecimalFloat16 : _DecimalFloat34;
                //26 SQLDD_BINARY
                case DDTypes.SQLDD_BINARY:          return _Binary;
                //27 SQLDD_VARBINARY
                case DDTypes.SQLDD_VARBINARY:       return _VarBinary;
                default:
                    throw ADP.DDTypeNotSupported(ddType, typeof(DDTypes));
            }
        }

        internal static TypeMap FromSystemType(Type dataType)
        {
            return FromSystemType(dataType, 0, null);
        }

        internal static TypeMap FromSystemType(Type dataType, int iLength, IfxConnection connection)
        {
            switch (Type.GetTypeCode(dataType))
            {
                case TypeCode.Boolean:  return _Boolean;
                case TypeCode.Byte:     return _Byte;
                case TypeCode.Char:     return _Char; 
                case TypeCode.DateTime:
                    if (connection != null && connection.ServerSupports(IfxServerFeatures.VARIABLE_LEN_TIMESTAMP))
                    {
                        return _TimestampExt;
                    }
                    else
                    {
                        return _Timestamp;
                    }
                case TypeCode.DBNull:   throw ADP.InvalidDataType(TypeCode.DBNull);
                case TypeCode.Decimal:  return _Decimal;
                case TypeCode.Double:   return _Double;
                case TypeCode.Empty:    throw ADP.InvalidDataType(TypeCode.Empty);
                case TypeCode.Int16:    return _SmallInt;
                case TypeCode.Int32:    return _Integer;
                case TypeCode.Int64:    return _BigInt;
                case TypeCode.Object:
                    if (dataType == typeof(Byte[]))
                    {
                        if (iLength > 32700)
                        {
                            return _Blob;
                        }
                        else if (iLength > 32672)
                        {
                            return _LongVarBinary;
                        }
                        else
                        {
                            return _VarCharForBit;
                        }
                    }
                    else if (dataType == typeof(TimeSpan))
                    {
                        return _Time;
                    }
                    else if (dataType == typeof(IfxReal370))
                    {
                        return _Real370;
                    }
                    else throw ADP.UnknownDataType(dataType);
                case TypeCode.SByte:    return _Byte;
                case TypeCode.Single:   return _Real;
                case TypeCode.String:
                    if (iLength > 32700)
                    {
                        return _Clob;
                    }
                    else if (iLength > 32672)
                    {
                        return _LongVarChar;
                    }
                    else
                    {
                        return _VarChar;
                    }
                case TypeCode.UInt16:   return _Integer;
                case TypeCode.UInt32:   return _BigInt;
                case TypeCode.UInt64:   return _Decimal;
                default:                throw ADP.UnknownDataTypeCode(dataType, Type.GetTypeCode(dataType));
            }
        }

        [System.Security.SecuritySafeCritical]
        internal static TypeMap FromValue(object oValue, ref int iByteLength)
        {
            return FromValue(oValue, ref iByteLength, null, 0, "", false);
        }
        [System.Security.SecuritySafeCritical]
        internal static TypeMap FromValue(object oValue, ref int iByteLength, IfxConnection connection)
        {
            return FromValue(oValue, ref iByteLength, connection, 0, "", false);
        }
        [System.Security.SecuritySafeCritical]
        internal static TypeMap FromValue(object oValue, ref int iByteLength, int iArrayLength, string parameterName, bool bMultiRowCmd)
        {
            return FromValue(oValue, ref iByteLength, null, iArrayLength, parameterName, bMultiRowCmd); 
        }

        [System.Security.SecuritySafeCritical]
        internal static TypeMap FromValue(object oValue, ref int iByteLength, IfxConnection connection, int iArrayLength, string parameterName, bool bMultiRowCmd)
        {
            bool traceEnabled_PD = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceScopeId_PD = 0;
            if (traceEnabled_PD)
            {
                IfxTrace.PDEntry3(446825947u, 13u, 0, iArrayLength, 6u, 0, parameterName, 34u, 0, bMultiRowCmd);
            }
            
            Array oArray = null;
            int i = 0;
            if (bMultiRowCmd)
            {
                oArray = (Array) oValue;
                i=0;
                for (;i<oArray.Length; i++)
                {
                    oValue = oArray.GetValue(i);
                    if (oValue != null && oValue != System.DBNull.Value)
                    {
                        i++;
                        break;
                    }
                    oValue = null;
                }
                if (oValue != null && oValue.GetType() == typeof(decimal))
                {
                    object obj = null;
                    for (int j = i; j < oArray.Length; j++)
                    {
                        obj = oArray.GetValue(j);
                        if (obj != null && obj.GetType() == typeof(IfxDecimalFloat))
                        {
                            oValue = obj;
                            break;
                        }
                    }
                }
            }

            if (oValue == null || oValue  == System.DBNull.Value)
            {
                if (bMultiRowCmd)
                {
                    iByteLength = -3; //if null then set to something other than -1
                }
                else
                {
                    iByteLength = -1; 
                }

                TypeMap typeMap1 = _VarChar;
                if (traceEnabled_PD)
                {
                    IfxTrace.PDExit2(446825947u, 0, traceScopeId_PD, 13u, 0, iByteLength, 6u, 0, typeMap1._db2TypeName);
                }
                return typeMap1;
            }

            Type oType = oValue.GetType();
            TypeCode oTypeCode;
            if (iArrayLength > 0)
            {
                if (!oType.IsArray)
                {
                    throw ADP.ArrayLength_InvalidParameterValue(parameterName, "ArrayLength");
                }
                oArray = (Array)oValue;

                if (oArray.Rank != 1)
                {
                    throw ADP.ArrayLength_InvalidParameterValue(parameterName, "ArrayLength");
                }

                if (iArrayLength > oArray.Length)
                {
                    throw ADP.ArrayLength_InvalidValue(parameterName, oArray.Length);
                }

                oType = oType.GetElementType();
                oTypeCode = Type.GetTypeCode(oType);
                oValue = oArray.GetValue(0);
            }
            else
            {
                oTypeCode = Type.GetTypeCode(oType);
            }

            TypeMap typeMap;
            switch (oTypeCode)
            {
                case TypeCode.Int32:
                    iByteLength = sizeof(System.Int32);
                    typeMap = _Integer;
                    break;
                
                case TypeCode.String:
                    iByteLength = ((iArrayLength > 0) || bMultiRowCmd) ? -3 : ((System.String)(oValue)).Length * 2;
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

                case TypeCode.Int16:
                    iByteLength = sizeof(System.Int16);
                    typeMap = _SmallInt;
                    break;

                case TypeCode.Int64:
                    iByteLength = sizeof(System.Int64);
                    typeMap = _BigInt;
                    break;

                case TypeCode.Single:
                    iByteLength = sizeof(System.Single);
                    typeMap = _Real;
                    break;

                case TypeCode.Double:
                    iByteLength = sizeof(System.Double);
                    typeMap = _Double;
                    break;

                case TypeCode.Decimal:
                    iByteLength = sizeof(System.Decimal);
                    typeMap = _Decimal;
                    break;

                case TypeCode.DateTime:
                    if (connection != null && connection.ServerSupports(IfxServerFeatures.VARIABLE_LEN_TIMESTAMP))
                    {
                        iByteLength = 20; // 11 - fixed length should not matter for TypeMap
                        typeMap = _TimestampExt;
                    }
                    else
                    {
                        iByteLength = 16;
                        typeMap = _Timestamp;
                    }
                    break;

                case TypeCode.Boolean:
                    iByteLength = sizeof(System.Int16);
                    typeMap = _Boolean;
                    break;

                case TypeCode.Byte:
                    iByteLength = sizeof(System.Byte);
                    typeMap = _Byte;
                    break;

                case TypeCode.Object:
                    if (oType == typeof(Byte[]))
                    {
                        if ((iArrayLength > 0) || bMultiRowCmd)
                        {
                            iByteLength = -3; // Non-specified
                            typeMap = _Blob;
                        }
                        else
                        {
                            iByteLength = ((Byte[])oValue).Length;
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
                    else if (oType == typeof(System.Char[]))
                    {
                        if ((iArrayLength > 0) || bMultiRowCmd)
                        {
                            iByteLength = -3;
                            typeMap = _Clob;
                        }
                        else
                        {
                            iByteLength = ((char[])oValue).Length*2;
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
                    else if (oType == typeof(TimeSpan))
                    {
                        iByteLength = 6;
                        typeMap = _Time;
                    }
                    else
                    {
                        if (iArrayLength > 0)
                        {
                            throw ADP.InvalidCast();
                        }

                        object tempObject;
                        if (oType == typeof(IfxString))
                        {
                            if ((iArrayLength > 0) || bMultiRowCmd)
                            {
                                iByteLength = -3;
                            }
                            else if (((IfxString)oValue).IsNull)
                            {
                                iByteLength = -1;
                            }
                            else
                            {
                                iByteLength = ((IfxString)oValue).Value.Length * 2;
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
                        else if (oType == typeof(IfxBinary))
                        {
                            if ((iArrayLength > 0) || bMultiRowCmd)
                            {
                                iByteLength = -3;
                            }
                            else if (((IfxBinary)oValue).IsNull)
                            {
                                iByteLength = -1;
                            }
                            else
                            {
                                iByteLength = ((IfxBinary)oValue).Length;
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
                        else if (oType == typeof(IfxTime))
                        {
                            if ((iArrayLength == 0) && !bMultiRowCmd && ((IfxTime)oValue).IsNull)
                            {
                                iByteLength = -1;
                            }
                            else
                            {
                                iByteLength = 6;
                            }
                            typeMap = _Time;
                        }
                        else if (oType == typeof(IfxInt16))
                        {
                            if ((iArrayLength == 0) && !bMultiRowCmd && ((IfxInt16)oValue).IsNull)
                            {
                                iByteLength = -1;
                            }
                            else
                            {
                                iByteLength = sizeof(System.Int16);
                            }
                            typeMap = _SmallInt;
                        }
                        else if (oType == typeof(IfxInt32))
                        {
                            if ((iArrayLength == 0) && !bMultiRowCmd && ((IfxInt32)oValue).IsNull)
                            {
                                iByteLength = -1;
                            }
                            else
                            {
                                iByteLength = sizeof(System.Int32);
                            }
                            typeMap = _Integer;
                        }
                        else if (oType == typeof(IfxInt64))
                        {
                            if ((iArrayLength == 0) && !bMultiRowCmd && ((IfxInt64)oValue).IsNull)
                            {
                                iByteLength = -1;
                            }
                            else
                            {
                                iByteLength = sizeof(System.Int64);
                            }
                            typeMap = _BigInt;
                        }
                        else if (oType == typeof(IfxReal))
                        {
                            if ((iArrayLength == 0) && !bMultiRowCmd && ((IfxReal)oValue).IsNull)
                            {
                                iByteLength = -1;
                            }
                            else
                            {
                                iByteLength = 4;
                            }
                            typeMap = _Real;
                        }
                        else if (oType == typeof(IfxReal370))
                        {
                            if ((iArrayLength == 0) && !bMultiRowCmd && ((IfxReal370)oValue).IsNull)
                            {
                                iByteLength = -1;
                            }
                            else
                            {
                                iByteLength = 8;
                            }
                            typeMap = _Real370;
                        }
                        else if (oType == typeof(IfxDouble))
                        {
                            if ((iArrayLength == 0) && !bMultiRowCmd && ((IfxDouble)oValue).IsNull)
                            {
                                iByteLength = -1;
                            }
                            else
                            {
                                iByteLength = 8;
                            }
                            typeMap = _Double;
                        }
                        else if (oType == typeof(IfxDate))
                        {
                            if ((iArrayLength == 0) && !bMultiRowCmd && ((IfxDate)oValue).IsNull)
                            {
                                iByteLength = -1;
                            }
                            else
                            {
                                iByteLength = 6;
                            }
                            typeMap = _Date;
                        }
                        else if (oType == typeof(IfxDateTime))
                        {
                            if ((iArrayLength == 0) && !bMultiRowCmd && ((IfxDateTime)oValue).IsNull)
                            {
                                iByteLength = -1;
                            }
                            else
                            {
                                iByteLength = 16;
                            }
                            typeMap = _Timestamp;
                        }
                        else if (oType == typeof(IfxDecimal))
                        {
                            if ((iArrayLength == 0) && !bMultiRowCmd && ((IfxDecimal)oValue).IsNull)
                            {
                                iByteLength = -1;
                            }
                            else
                            {
                                iByteLength = 31;
                            }
                            typeMap = _IfxDecimal;
                        }
                        else if (oType == typeof(IfxDecimalFloat))
                        {
                            if ((iArrayLength > 0) || bMultiRowCmd)
                            {
                                // If a decfloat is one between decfloat decfloat16 or 34 for bind and/or bulk operations the max length 
                                // possible should be taken. Incase any decimalfloat16's are there in the input array it should be 
                                // converted to decimalfloat34 as datatypes cannot be same for an entire input.
                                for (int j = 0; j < oArray.Length; j++)
                                {
                                    tempObject = oArray.GetValue(j);
                                    if (tempObject != null && tempObject != System.DBNull.Value && tempObject.GetType() == typeof(IfxDecimalFloat))
                                    {
                                        IfxDecimalFloat ifxTemp = (IfxDecimalFloat)tempObject;
                                        if ((!ifxTemp.IsNull) && ifxTemp.m_context.m_digits == DecimalContext.DecFloat16.m_digits)
                                        {
                                            ifxTemp.m_decNumVal.NumberToDecimal128();
                                            ifxTemp.m_context = DecimalContext.DecFloat34;
                                        }
                                    }
                                }
                                typeMap = _DecimalFloat34;
                                iByteLength = 16;
                            }
                            else
                            {
                                IfxDecimalFloat tempDecFloat = (IfxDecimalFloat)oValue;
                                if (tempDecFloat.m_context.m_digits == DecimalContext.DecFloat16.m_digits)
                                {
                                    typeMap = _DecimalFloat16;
                                    iByteLength = 8;
                                }
                                else
                                {
                                    typeMap = _DecimalFloat34;
                                    iByteLength = 16;
                                }
                                if (tempDecFloat.IsNull)
                                {
                                    iByteLength = -1;
                                }
                            }
                        }
                        else if (oType == typeof(IfxXml))
                        {
                            if ((iArrayLength > 0) || bMultiRowCmd)
                            {
                                iByteLength = -3;
                            }
                            else
                            {
                                IfxXml xmlValue = (IfxXml)oValue;
                                if (xmlValue.IsNull)
                                {
                                    iByteLength = -1;
                                }
                                else
                                {
                                    iByteLength = xmlValue.Length;
                                }
                            }
                            typeMap = _Xml;
                        }
                        else if ((oType == typeof(System.Xml.XmlReader)) ||
                                 (oValue is System.Xml.XmlReader)
                            ||
                                 (oValue is System.Xml.Schema.XmlSchema) ||
                                 (oType == typeof(System.Xml.XmlDocument)) ||
                                 (oValue is System.Xml.XmlDocument))
                        {
                            iByteLength = ((iArrayLength != 0) || bMultiRowCmd) ? -3 : -2;
                            typeMap = _Xml;
                        }
                        else if ((oType == typeof(System.IO.Stream)) || (oValue is System.IO.Stream))
                        {
                            if ((iArrayLength > 0) || bMultiRowCmd)
                            {
                                iByteLength = -3;
                            }
                            else
                            {
                                if (oValue is IfxStream)
                                {
                                    iByteLength = -2;
                                }
                                else
                                {
                                    System.IO.Stream stream = (System.IO.Stream)oValue;
                                    if (!stream.CanRead)
                                    {
                                        throw ADP.InvalidCast();
                                    }

                                    if (stream.CanSeek)
                                    {
                                        iByteLength = (int)stream.Length;
                                    }
                                    else
                                    {
                                        iByteLength = -2;
                                    }
                                }
                            }
                            typeMap = _Blob;
                        }
                        else if (oValue is System.IO.TextReader)
                        {
                            iByteLength = ((iArrayLength != 0) || bMultiRowCmd) ? -3 : -2;
                            typeMap = _Clob;
                        }
                        else if (oType == typeof(IfxClob))
                        {
                            if ((iArrayLength > 0) || bMultiRowCmd)
                            {
                                iByteLength = -3;
                            }
                            else if (((IfxClob)oValue).IsNull)
                            {
                                iByteLength = -1;
                            }
                            else
                            {
                                iByteLength = ((IfxClob)oValue).Length * 2;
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
                        else if (oType == typeof(IfxBlob))
                        {
                            if ((iArrayLength > 0) || bMultiRowCmd)
                            {
                                iByteLength = -3;
                            }
                            else if (((IfxBlob)oValue).IsNull)
                            {
                                iByteLength = -1;
                            }
                            else
                            {
                                iByteLength = ((IfxBlob)oValue).Length;
                            }
   
                            typeMap = _Blob;
                        }
                        else if (oType == typeof(IfxRowId))
                        {
                            if ((iArrayLength > 0) || bMultiRowCmd)
                            {
                                iByteLength = -3;
                            }
                            else if (((IfxRowId)oValue).IsNull)
                            {
                                iByteLength = -1;
                            }
                            else
                            {
                                iByteLength = ((IfxRowId)oValue).Length;
                            }
   
                            typeMap = _RowId;
                        }
                        else
                        {
                            throw ADP.InvalidCast();
                        }
                        break;
                    }
                    break;

                case TypeCode.SByte:
                    iByteLength = sizeof(System.SByte);
                    typeMap = _Byte;
                    break;

                case TypeCode.DBNull:
                    iByteLength = -1;
                    typeMap = _VarChar;
                    break;

                case TypeCode.UInt16:
                    iByteLength = sizeof(System.UInt16);
                    typeMap = _USmallInt;
                    break;

                case TypeCode.UInt32:
                    iByteLength = sizeof(System.UInt32);
                    typeMap = _UInteger;
                    break;

                case TypeCode.UInt64:
                    iByteLength = sizeof(System.UInt64);
                    typeMap = _UBigInt;
                    break;

                case TypeCode.Char:
                    iByteLength = sizeof(System.Char);
                    typeMap = _Char;
                    break;

                default:
                    throw ADP.InvalidDataType(oTypeCode);
            }

            if (traceEnabled_PD)
            {
                IfxTrace.PDExit2(446825947u, 0, traceScopeId_PD, 13u, 0, iByteLength, 6u, 0, typeMap._db2TypeName);
            }
            return typeMap;
        }

        internal static TypeMap FromSqlType(Ifx32.SQL_TYPE sqlType, IfxConnection connection)
        {
            switch(sqlType)
            {
                case Ifx32.SQL_TYPE.SMALLINT:         return _SmallInt;
                case Ifx32.SQL_TYPE.INTEGER:          return _Integer;
                case Ifx32.SQL_TYPE.BIGINT:           return _BigInt;
                case Ifx32.SQL_TYPE.REAL:             return _Real;
                case Ifx32.SQL_TYPE.DOUBLE:           return _Double;
                case Ifx32.SQL_TYPE.FLOAT:            return _Double;
                case Ifx32.SQL_TYPE.DECIMAL:          return _Decimal;
                case Ifx32.SQL_TYPE.NUMERIC:          return _Decimal;
                case Ifx32.SQL_TYPE.DECFLOAT:         return _DecimalFloat34;
                case Ifx32.SQL_TYPE.DATE:             return _Date;
                case Ifx32.SQL_TYPE.TIME:             return _Time;
                case Ifx32.SQL_TYPE.TIMESTAMP:
                    if (connection != null && connection.ServerSupports(IfxServerFeatures.VARIABLE_LEN_TIMESTAMP))
                    {
                        return _TimestampExt;
                    }
                    else
                    {
                        return _Timestamp;
                    }
                case Ifx32.SQL_TYPE.TYPE_TIMESTAMP_EXT:
                    return _TimestampExt;
                case Ifx32.SQL_TYPE.TYPE_DATE:        return _Date;
                case Ifx32.SQL_TYPE.TYPE_TIME:        return _Time;
                case Ifx32.SQL_TYPE.TYPE_TIMESTAMP:   return _Timestamp;
                case Ifx32.SQL_TYPE.CHAR:             return _Char;
                case Ifx32.SQL_TYPE.VARCHAR:          return _VarChar;
                case Ifx32.SQL_TYPE.LONGVARCHAR:      return _LongVarChar;
                case Ifx32.SQL_TYPE.BINARY:           return _CharForBit;
                case Ifx32.SQL_TYPE.VARBINARY:        return _VarCharForBit;
                case Ifx32.SQL_TYPE.LONGVARBINARY:    return _LongVarBinary;
                case Ifx32.SQL_TYPE.GRAPHIC:          return _Graphic;
                case Ifx32.SQL_TYPE.VARGRAPHIC:       return _VarGraphic;
                case Ifx32.SQL_TYPE.LONGVARGRAPHIC:   return _LongVarGraphic;
                case Ifx32.SQL_TYPE.WCHAR:            return _Graphic;
                case Ifx32.SQL_TYPE.WVARCHAR:         return _VarGraphic;
                case Ifx32.SQL_TYPE.WLONGVARCHAR:     return _LongVarGraphic;
                case Ifx32.SQL_TYPE.CLOB:             return _Clob;
                case Ifx32.SQL_TYPE.BLOB:             return _Blob;
                case Ifx32.SQL_TYPE.DBCLOB:           return _DbClob;
                case Ifx32.SQL_TYPE.DATALINK:         return _Datalink;
                case Ifx32.SQL_TYPE.DATALINK_70:      return _Datalink;
                case Ifx32.SQL_TYPE.ROWID:            return _RowId;
                case Ifx32.SQL_TYPE.XML:              return _Xml;
                case Ifx32.SQL_TYPE.DISTINCT:         return _VarBinary;
                default:
                    ADP.TraceException(ODC.UnknownSQLType(sqlType));
                    return _Invalid;
            }
        }

        internal static string GetTypeName(TypeMap typeMap, int iLength, int iPrecision, int iScale)
        {
            switch (typeMap._db2Type)
            {
                case IfxType.SmallInt:
                case IfxType.Integer:
                case IfxType.BigInt:
                case IfxType.Int8:
                case IfxType.Float:
                case IfxType.SmallFloat:
                case IfxType.Double:
                case IfxType.Real370:
                case IfxType.DecimalFloat:
                case IfxType.Date:
                case IfxType.Time:
                case IfxType.Datalink:
                case IfxType.RowId:
                case IfxType.Xml:
                case IfxType.Serial:
                case IfxType.Serial8:
                case IfxType.BigSerial:
                    // ignore iSize parameter
                    return typeMap._db2TypeName;
                case IfxType.Timestamp:
                    int _baseTimestampLength = _Date._columnSize + _Time._columnSize + 1;
                    return string.Format(typeMap._db2TypeName, /* Fraction */
                        ((iLength == _baseTimestampLength) ? 0 : iLength - (_baseTimestampLength + 1)));
                case IfxType.Char:
                case IfxType.VarChar:
                case IfxType.LVarChar:
                case IfxType.Blob:
                case IfxType.Clob:
                case IfxType.Binary:
                case IfxType.VarBinary:
                case IfxType.LongVarBinary:
                case IfxType.Graphic:
                case IfxType.VarGraphic:
                case IfxType.LongVarGraphic:
                case IfxType.DbClob:
                    return String.Format(typeMap._db2TypeName, iLength);
                case IfxType.Numeric:
                case IfxType.Decimal:
                    return String.Format(typeMap._db2TypeName, iPrecision, iScale);
                default:
                    throw ODC.UnknownIfxType(typeMap._db2Type);
            }
        }

        internal static TypeMap UpgradeSignedType(TypeMap typeMap, bool bUnsigned)
        {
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
                switch (typeMap._dbType)
                {
                    case System.Data.DbType.Byte:
                        return _SmallInt;
                    default:
                        return typeMap;
                }
            }
        }
    }
}
