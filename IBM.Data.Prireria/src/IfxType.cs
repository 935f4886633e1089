namespace IBM.Data.Prireria
{
  /// <summary>
  /// Provider data types, as used by IfxParameter.IfxType, TypeMap and the DD type table.
  /// Invalid is zero, so default(IfxType) means "no type"; the others follow in alphabetical
  /// order. The values are stored as the ProviderType of schema rows and read back by the
  /// command builders, so they only have to agree inside this assembly.
  /// </summary>
  public enum IfxType
  {
    Invalid = 0,
    BigInt = 1,
    BigSerial = 2,
    Binary = 3,
    Blob = 4,
    Byte = 5,
    Char = 6,
    Clob = 7,
    Datalink = 8,
    Date = 9,
    DateTime = 10,
    DbClob = 11,
    Decimal = 12,
    DecimalFloat = 13,
    Double = 14,
    DynArray = 15,
    Float = 16,
    Graphic = 17,
    Int8 = 18,
    Integer = 19,
    LVarChar = 20,
    LongVarBinary = 21,
    LongVarGraphic = 22,
    Money = 23,
    Numeric = 24,
    Real370 = 25,
    RowId = 26,
    Serial = 27,
    Serial8 = 28,
    SmallFloat = 29,
    SmallInt = 30,
    Text = 31,
    Time = 32,
    Timestamp = 33,
    VarBinary = 34,
    VarChar = 35,
    VarGraphic = 36,
    Xml = 37,
  }
}
