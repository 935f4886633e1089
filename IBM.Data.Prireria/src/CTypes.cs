/*
 * Numbers the C data types a value can be bound or read as, running from 0 to 43 with no gaps, so
 * a new member appended at 44 leaves every existing value unchanged. CLI_C_INVALID sits at zero,
 * which is also what an unset CTypes field holds.
 */
namespace IBM.Data.Prireria
{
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
    /// <summary>
    /// The three locator kinds at 22 to 24 are distinct from the file kinds at 40 to 43, even where
    /// they cover the same large-object family.
    /// </summary>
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
}
