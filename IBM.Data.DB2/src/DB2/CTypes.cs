namespace IBM.Data.DB2
{
  // <summary>
  // enum of C data type identifiers. underyling constants should match c header declarations.
  // </summary>
  internal enum CTypes
  {
    CLI_C_INVALID = 0,
    CLI_C_CHAR = 1,
    CLI_C_BINARY = 2,
    CLI_C_WCHAR = 3,
    CLI_C_DBCHAR = 4,
    CLI_C_SHORT = 5,
    CLI_C_USHORT = 6,
    CLI_C_LONG = 7,
    CLI_C_ULONG = 8,
    CLI_C_BIGINT = 9,
    CLI_C_UBIGINT = 10,
    CLI_C_TINYINT = 11,
    CLI_C_UTINYINT = 12,
    CLI_C_BIT = 13,
    CLI_C_FLOAT = 14,
    CLI_C_DOUBLE = 15,
    CLI_C_NUMERIC = 16,
    CLI_C_TYPE_DATE = 17,
    CLI_C_TYPE_TIME = 18,
    CLI_C_TYPE_TIMESTAMP = 19,
    CLI_C_DECIMAL_IBM = 20,
    CLI_C_DATALINK = 21,
    CLI_C_CLOB_LOCATOR = 22,
    CLI_C_BLOB_LOCATOR = 23,
    CLI_C_DBCLOB_LOCATOR = 24,
    CLI_C_DEFAULT = 25,
    CLI_C_DECIMAL_OLEDB = 26,
    CLI_C_DATE_OLEDB = 27,
    CLI_C_PTR = 28,
    CLI_C_FILEHANDLE = 29,
    CLI_C_BOOL_OLEDB = 30,
    CLI_C_CY_OLEDB = 31,
    CLI_C_CLIENT_BUFFER = 32,
    CLI_C_DECIMAL64 = 33,
    CLI_C_DECIMAL128 = 34,
    CLI_C_TYPE_TIMESTAMP_EXT = 35,
    CLI_C_BINARYXML = 36,
    CLI_C_TYPE_TIMESTAMP_EXT_TZ = 37,
    CLI_C_CURSORHANDLE = 38,
    CLI_C_XML = 39,
    CLI_C_BLOB_FILE = 40,
    CLI_C_CLOB_FILE = 41,
    CLI_C_DBCLOB_FILE = 42,
    CLI_C_XML_FILE = 43,
  }

  // <summary>
  // enum of DD data type identifiers. underyling constants should match c header declarations.
  // </summary>
  internal enum DDTypes
  {
    SQLDD_INVALID = 0,
    SQLDD_INVALID2 = 1,
    SQLDD_INT4_BE = 2,
    SQLDD_NINT4_BE = 3,
    SQLDD_INT4_LE = 4,
    SQLDD_NINT4_LE = 5,
    SQLDD_INT2_BE = 6,
    SQLDD_NINT2_BE = 7,
    SQLDD_INT2_LE = 8,
    SQLDD_NINT2_LE = 9,
    SQLDD_INT1_BE = 10,
    SQLDD_NINT1_BE = 11,
    SQLDD_INT1_LE = 12,
    SQLDD_NINT1_LE = 13,
    /// <summary>
    /// The BE and LE suffixes are byte order; a wrong pick swaps the bytes of the value.
    /// </summary>
    SQLDD_FLT16_370 = 14, // 16-byte float /* 16-byte floating point  */
    SQLDD_NFLT16_370 = 15,
    SQLDD_FLT16_IEEE_BE = 16,
    SQLDD_NFLT16_IEEE_BE = 17,
    SQLDD_FLT16_IEEE_LE = 18,
    SQLDD_NFLT16_IEEE_LE = 19,
    SQLDD_FLT8_370 = 20, // 8-byte float /* 8-byte floating point  */
    SQLDD_NFLT8_370 = 21,
    SQLDD_FLT8_IEEE_BE = 22,
    SQLDD_NFLT8_IEEE_BE = 23,
    SQLDD_FLT8_IEEE_LE = 24,
    SQLDD_NFLT8_IEEE_LE = 25,
    SQLDD_FLT4_370 = 26, // 4-byte float /* 4-byte floating point */
    SQLDD_NFLT4_370 = 27,
    SQLDD_FLT4_IEEE_BE = 28,
    SQLDD_NFLT4_IEEE_BE = 29,
    SQLDD_FLT4_IEEE_LE = 30,
    SQLDD_NFLT4_IEEE_LE = 31,
    SQLDD_DECIMAL = 32, // packed format /* packed decimal  */
    SQLDD_NDECIMAL = 33,
    SQLDD_ZONED = 34, // zoned format  /* zoned decimal  */
    SQLDD_NZONED = 35,
    SQLDD_ZONED2 = 36,
    SQLDD_NZONED2 = 37,
    SQLDD_NUMCHAR = 38,
    SQLDD_NNUMCHAR = 39,
    /// <summary>
    /// A result set locator is 4 bytes; the choice between BE and LE follows the byte order of the
    /// data.
    /// </summary>
    SQLDD_RSETLOC_BE = 40,  // 4-byte BE result set locator /* 4-byte, big endian AS locator */
    SQLDD_NRSETLOC_BE = 41,
    SQLDD_RSETLOC_LE = 42,  // 4-byte LE result set locator /* 4-byte, little endian AS locator */
    SQLDD_NRSETLOC_LE = 43,
    SQLDD_INT8_BE = 44,
    SQLDD_NINT8_BE = 45,
    SQLDD_INT8_LE = 46, // added to handle native int64 output CLI
    SQLDD_NINT8_LE = 47,
    SQLDD_LOBBLOC = 48, // LOB locator, binary /* LOB binary locator */
    SQLDD_NLOBBLOC = 49,
    SQLDD_LOBCLOC = 50, // LOB locator, character- non-DBCS, single-byte space (SBCS) /* LOB character locator        */
    SQLDD_NLOBCLOC = 51,
    SQLDD_LOBCDBCSLOC = 52, // LOB locator, character DBCS/* LOB DBCS character locator   */
    SQLDD_NLOBCDBCSLOC = 53,
    SQLDD_ROWID = 54, // row ID                      /* variable length row ID  */  
    SQLDD_NROWID = 55,
    SQLDD_DATE = 56, // X'yyyymmdd'                 /* Date */
    SQLDD_NDATE = 57,
    SQLDD_TIME = 58, // X'hhmmss'                   /* Time */
    SQLDD_NTIME = 59,
    SQLDD_TIMESTAMP = 60, // X'yyyymmddhhmmss...'  /* Timestamp */
    SQLDD_NTIMESTAMP = 61,
    SQLDD_FBYTES = 62, // FF01                     /* Fixed length bytes */
    SQLDD_NFBYTES = 63,
    /// <summary>
    /// The VBYTES prefix is a 2- or 4-byte length, while LVBYTES uses an 8-byte length.
    /// </summary>
    SQLDD_VBYTES = 64, // LLLLFF01                    /* Variable length bytes: 2 or 4-byte length */
    SQLDD_NVBYTES = 65,
    SQLDD_LVBYTES = 66, // LLLLLLLLFF01                /* LOB length bytes: 8-byte length */
    SQLDD_NLVBYTES = 67,
    SQLDD_NTBYTES = 68, // FF01 00                   /* Nul terminated bytes */
    SQLDD_NNTBYTES = 69,
    SQLDD_NTSBCS = 70, // C1 C2 C3 ... C9 00        /* Nul terminated single-byte characters */
    SQLDD_NNTSBCS = 71,
    SQLDD_FCSBCS = 72, // C1 C2 C3 ... Cn           /* Fixed length single-byte characters */
    SQLDD_NFCSBCS = 73,
    SQLDD_VCSBCS = 74, // L L C1 C2 C3 ... Cn       /* Variable length single-byte characters */
    SQLDD_NVCSBCS = 75,
    SQLDD_LVCSBCS = 76, // L L L L L L L L C1 C2... /* LOB length single-byte characters */
    SQLDD_NLVCSBCS = 77,
    SQLDD_FCDBCS = 78, // C1 C2 C3 ... C2n          /* Fixed length DBCS characters */
    SQLDD_NFCDBCS = 79,
    SQLDD_VCDBCS = 80, // L L C1 C2 C3 ... C2n      /* Variable length DBCS characters */
    SQLDD_NVCDBCS = 81,
    SQLDD_LVCDBCS = 82, // L L L L L L L L C1 C2...  /* LOB length DBCS characters */
    SQLDD_NLVCDBCS = 83,
    SQLDD_FCMIXED = 84, // G C C C .C C C G C C      /* Fixed length mixed SBCS/DBCS characters */
    SQLDD_NFCMIXED = 85,
    SQLDD_VCMIXED = 86, // L L G C C C .C C C G C C  /* Variable length mixed SBCS/DBCS characters */
    SQLDD_NVCMIXED = 87,
    SQLDD_LVCMIXED = 88, // L L .L L G C C C .C C C G C C /* LOB length mixed SBCS/DBCS characters */
    SQLDD_NLVCMIXED = 89,
    SQLDD_NTMIXED = 90,

    SQLDD_NNTMIXED = 91,
    SQLDD_PASLSBYTES = 92,
    SQLDD_NPASLSBYTES = 93,
    SQLDD_PASLSSBCS = 94,
    SQLDD_NPASLSSBCS = 95,
    SQLDD_PASLSMIXED = 96,
    SQLDD_NPASLSMIXED = 97,

    SQLDD_SBCSDLINK = 98,
    SQLDD_NSBCSDLINK = 99,
    SQLDD_MIXEDDLINK = 100,
    SQLDD_NMIXEDDLINK = 101,

    SQLDD_LOBBYTES = 102,
    SQLDD_NLOBBYTES = 103,
    SQLDD_LOBCSBCS = 104,
    SQLDD_NLOBCSBCS = 105,
    SQLDD_LOBCDBCS = 106,
    SQLDD_NLOBCDBCS = 107,
    SQLDD_LOBCMIXED = 108,
    SQLDD_NLOBCMIXED = 109,

    SQLDD_BOOL = 110,
    SQLDD_NBOOL = 111,

    SQLDD_XMLSTR_INTENC = 112,
    SQLDD_NXMLSTR_INTENC = 113,
    SQLDD_XMLSTR_EXTENC = 114,
    SQLDD_NXMLSTR_EXTENC = 115,

    SQLDD_DECFLOAT = 116, // DECFLOAT packed descimal floating point
    SQLDD_NDECFLOAT = 117,

    SQLDD_BINARY = 118, // or char FBIT for input only
    SQLDD_NBINARY = 119,
    SQLDD_VARBINARY = 120, // or char VBIT for input only
    SQLDD_NVARBINARY = 121,
    SQLDD_ROW = 122,  // for input only
    SQLDD_NROW = 123,
    SQLDD_CURSOR_BE = 124,  //USE THIS IF BE= BIG ENDIAN DATA FORMAT (DEFAULT BIG ENDIAN UNLESS USERDEF)
    SQLDD_NCURSOR_BE = 125,
    SQLDD_CURSOR_LE = 126,
    SQLDD_NCURSOR_LE = 127,

    SQLDD_BOOLEAN = 128,
    SQLDD_NBOOLEAN = 129,

    SQLDD_XMLBIN = 130, // for input only    
    SQLDD_NXMLBIN = 131,

    SQLDD_TIMESTAMP_TIMEZONE = 132, // X'yyyymmddhhmmss...'  /* Timestamp */
    SQLDD_NTIMESTAMP_TIMEZONE = 133,

    /// <summary>
    /// Length is not a type; it equals the count of the values before it (134), so place new types
    /// above it.
    /// </summary>
    Length,
  };

  /// <summary>
  /// enumerates meta data methods supported by DB2 Client.
  /// </summary>
  internal enum DB2MetaDataMethods
  {
    None = -1,
    Tables = 0,
    Columns = 1,
    ColumnPrivileges = 2,
    TablePrivileges = 3,
    PrimaryKeys = 4,
    ForeignKeys = 5,
    Statistics = 6,
    GetTypeInfo = 7,
    Procedures = 8,
    ProcedureColumns = 9,
  }
}
