using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Arguments of the DB2DataAdapter RowUpdating event. The command builders set Command on it
  /// to supply the statement for the row.
  /// </summary>
  public sealed class DB2RowUpdatingEventArgs : RowUpdatingEventArgs
  {
    public DB2RowUpdatingEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
      : base(row, command, statementType, tableMapping)
    {
    }
  }
}
