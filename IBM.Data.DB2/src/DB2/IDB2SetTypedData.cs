using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
  /// <summary>
  /// This is not symmetric with IDB2GetTypedData: it lacks Blob, Clob, RowId, DateTime and
  /// XsrObjectId setters.
  /// </summary>
  internal interface IDB2SetTypedData
  {
    void SetDB2Binary(int i, DB2Binary value);
    void SetDB2Date(int i, DB2Date value);
    void SetDB2Decimal(int i, DB2Decimal value);
    void SetDB2DecimalFloat(int i, DB2DecimalFloat value);
    void SetDB2Double(int i, DB2Double value);
    void SetDB2Int16(int i, DB2Int16 value);
    void SetDB2Int32(int i, DB2Int32 value);
    void SetDB2Int64(int i, DB2Int64 value);
    void SetDB2Real(int i, DB2Real value);
    void SetDB2Real370(int i, DB2Real370 value);
    void SetDB2String(int i, DB2String value);
    void SetDB2Time(int i, DB2Time value);
    void SetDB2TimeStamp(int i, DB2TimeStamp value);
    void SetDB2Xml(int i, DB2Xml value);
  }
}
