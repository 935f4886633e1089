using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Values start at 1, so a zero value is not any of the known source kinds.
  /// </summary>
  internal enum BulkCopySourceType
  {
    DataReader = 1,
    DataRow = 2,
    DataTable = 3,
    DataTableState = 4,
  }

  // <summary>
  //  Constants defining the types of bulkcopy operations
  // </summary>
  [Flags]
  public enum DB2BulkCopyOptions
  {
    Default = 0,
    KeepIdentity = 1,
    TableLock = 2,
    Truncate = 4,
  }
}
