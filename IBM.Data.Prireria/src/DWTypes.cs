/*
 * Tags what kind of value a slot holds: Invalid at zero, which is also the default, then .NET
 * primitives, strings, bytes and streams, and finally the Ifx value types and RowId.
 */
namespace IBM.Data.Prireria
{
  internal enum DWTypes
  {
    Invalid,
    Int16,
    Int32,
    Int64,
    Single,
    Double,
    DateTime,
    DateTimeOffset,
    TimeSpan,
    String,
    Bytes,
    XmlBytes,
    CharacterStream,
    BinaryStream,
    XmlStream,
    IfxDecimal,
    IfxDecimalFloat,
    IfxDateTime,
    IfxDateTimeExt,
    IfxDateTimeOffset,
    IfxReal370,
    RowId,
  }
}
