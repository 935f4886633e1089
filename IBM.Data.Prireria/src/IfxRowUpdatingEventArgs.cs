using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// Arguments of the IfxDataAdapter RowUpdating event. The command builders set Command on it
  /// to supply the statement for the row.
  /// </summary>
  public sealed class IfxRowUpdatingEventArgs : RowUpdatingEventArgs
  {
    public IfxRowUpdatingEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
      : base(row, command, statementType, tableMapping)
    {
    }
  }
}
