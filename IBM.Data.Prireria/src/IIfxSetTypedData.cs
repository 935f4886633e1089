/*
 * Writing counterpart to the typed getters: each setter stores an Ifx value into column i. It adds
 * Real370 and Xml, which the getter interface lacks, and has no Blob, Clob or RowId setters nor a
 * bulk setter.
 */
namespace IBM.Data.Prireria
{
  internal interface IIfxSetTypedData
  {
    void SetIfxBinary(int i, IfxBinary value);
    void SetIfxDate(int i, IfxDate value);
    void SetIfxDecimal(int i, IfxDecimal value);
    void SetIfxDecimalFloat(int i, IfxDecimalFloat value);
    void SetIfxDouble(int i, IfxDouble value);
    void SetIfxInt16(int i, IfxInt16 value);
    void SetIfxInt32(int i, IfxInt32 value);
    void SetIfxInt64(int i, IfxInt64 value);
    void SetIfxReal(int i, IfxReal value);
    void SetIfxReal370(int i, IfxReal370 value);
    void SetIfxString(int i, IfxString value);
    void SetIfxTime(int i, IfxTime value);
    void SetIfxDateTime(int i, IfxDateTime value);
    void SetIfxXml(int i, IfxXml value);
  }
}
