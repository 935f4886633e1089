/*
 * Lists value kinds as consecutive codes 0 to 21. Invalid is 0, so a default or zeroed DWTypes
 * reads as Invalid.
 */
using System;

namespace IBM.Data.DB2
{
  internal enum DWTypes
  {
    Invalid = 0,
    Int16 = 1,
    Int32 = 2,
    Int64 = 3,
    Single = 4,
    Double = 5,
    DateTime = 6,
    DateTimeOffset = 7,
    TimeSpan = 8,
    String = 9,
    Bytes = 10,
    XmlBytes = 11,
    CharacterStream = 12,
    BinaryStream = 13,
    XmlStream = 14,
    DB2Decimal = 15,
    DB2DecimalFloat = 16,
    DB2TimeStamp = 17,
    DB2TimeStampExt = 18,
    DB2TimeStampOffset = 19,
    DB2Real370 = 20,
    RowId = 21,
  }
}
