namespace IBM.Data.DB2
{
  /// <summary>
  /// Provider data types, as used by DB2Parameter.DB2Type, TypeMap and the DD type table.
  /// Invalid is zero, so default(DB2Type) means "no type"; the others follow in alphabetical
  /// order. The values are stored as the ProviderType of schema rows and read back by the
  /// command builders, so they only have to agree inside this assembly.
  /// </summary>
  public enum DB2Type
  {
    Invalid = 0,
    BigInt = 1,
    BigSerial = 2,
    Binary = 3,
    BinaryXml = 4,
    Blob = 5,
    Byte = 6,
    Char = 7,
    Clob = 8,
    Cursor = 9,
    Datalink = 10,
    Date = 11,
    DateTime = 12,
    DbClob = 13,
    Decimal = 14,
    DecimalFloat = 15,
    Double = 16,
    DynArray = 17,
    Float = 18,
    Graphic = 19,
    Int8 = 20,
    Integer = 21,
    LongVarBinary = 22,
    LongVarChar = 23,
    LongVarGraphic = 24,
    Money = 25,
    Numeric = 26,
    Real = 27,
    Real370 = 28,
    RowId = 29,
    Serial = 30,
    Serial8 = 31,
    SmallInt = 32,
    Text = 33,
    Time = 34,
    Timestamp = 35,
    TimeStampWithTimeZone = 36,
    VarBinary = 37,
    VarChar = 38,
    VarGraphic = 39,
    Xml = 40,
  }
}
