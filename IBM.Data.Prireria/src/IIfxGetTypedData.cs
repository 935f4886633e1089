/*
 * Lets a reader return column i as a specific Ifx value type instead of a plain object.
 * GetIfxValue returns one column as object, and GetIfxValues fills a caller-supplied array and
 * returns an int.
 */
namespace IBM.Data.Prireria
{
  internal interface IIfxGetTypedData
  {
    IfxBinary GetIfxBinary(int i);
    IfxBlob GetIfxBlob(int i);
    IfxClob GetIfxClob(int i);
    IfxDate GetIfxDate(int i);
    IfxDecimal GetIfxDecimal(int i);
    IfxDecimalFloat GetIfxDecimalFloat(int i);
    IfxDouble GetIfxDouble(int i);
    IfxInt16 GetIfxInt16(int i);
    IfxInt32 GetIfxInt32(int i);
    IfxInt64 GetIfxInt64(int i);
    IfxReal GetIfxReal(int i);
    IfxRowId GetIfxRowId(int i);
    IfxString GetIfxString(int i);
    IfxTime GetIfxTime(int i);
    IfxDateTime GetIfxDateTime(int i);
    int GetIfxValues(object[] values);
    object GetIfxValue(int i);
  }
}
