namespace IBM.Data.DB2Types
{
/// <summary>
/// The format a DecimalNumber is rounded to and packed in: decimal64 (16 digits) or decimal128
/// (34 digits), with the rounding mode used when a value has more digits than the format holds.
/// It is a struct, so a copy can change m_round without touching DecFloat16 or DecFloat34.
/// </summary>
internal struct DecimalContext
{
    /// <summary>
    /// Coefficient digits of the format: 16 (decimal64) or 34 (decimal128).
    /// </summary>
    internal byte m_digits;

    internal DB2RoundingMode m_round;

    internal static readonly DecimalContext DecFloat16 = new DecimalContext(8);
    internal static readonly DecimalContext DecFloat34 = new DecimalContext(16);

    /// <summary>
    /// size is the storage length in bytes, as the data descriptor's DDlen gives it for a DECFLOAT
    /// column: 8 selects decimal64 (16 digits), any other length decimal128 (34 digits), as
    /// TypeMap.FromDDType does. The rounding mode starts as HalfEven.
    /// </summary>
    internal DecimalContext(byte size)
    {
        m_digits = (byte)(size == 8 ? 16 : 34);
        m_round = DB2RoundingMode.HalfEven;
    }

    /// <summary>
    /// True for the 16-digit (8-byte) format; any other digit count means the 34-digit one.
    /// </summary>
    internal bool IsDecimal64
    {
        get { return m_digits == 16; }
    }
}
}
