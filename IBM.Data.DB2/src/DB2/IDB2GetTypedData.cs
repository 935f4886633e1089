/*
 * Declares the typed getter contract: one method per DB2 value type, each taking an int column
 * position, plus bulk and untyped getters. The interface is public, so every implementer must
 * supply all 21 members. Adding a member breaks every existing implementation.
 */
using System.Runtime.Versioning;
using System.Security.Permissions;
using IBM.Data.DB2;
using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
  // <summary>
  // Methods to return a currently positioned in the result set row.
  // </summary>
  public interface IDB2GetTypedData
  {
    DB2Binary GetDB2Binary(int i);
    DB2Blob GetDB2Blob(int i);
    DB2Clob GetDB2Clob(int i);
    DB2Date GetDB2Date(int i);
    DB2Decimal GetDB2Decimal(int i);
    DB2DecimalFloat GetDB2DecimalFloat(int i);
    DB2Double GetDB2Double(int i);
    DB2Int16 GetDB2Int16(int i);
    DB2Int32 GetDB2Int32(int i);
    DB2Int64 GetDB2Int64(int i);
    DB2Real GetDB2Real(int i);
    DB2Real370 GetDB2Real370(int i);
    DB2RowId GetDB2RowId(int i);
    DB2String GetDB2String(int i);
    DB2Time GetDB2Time(int i);
    DB2TimeStamp GetDB2TimeStamp(int i);
    DB2DateTime GetDB2DateTime(int i);
    DB2Xml GetDB2Xml(int i);
    DB2XsrObjectId GetDB2XsrObjectId(int column);
    int GetDB2Values(object[] values);
    object GetDB2Value(int i);
  }
}
