using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// Arguments of the IfxDataAdapter RowUpdated event. IfxDataAdapter calls the user handlers
  /// only for this type, so CreateRowUpdatedEvent always builds one.
  /// </summary>
  public sealed class IfxRowUpdatedEventArgs : RowUpdatedEventArgs
  {
    public IfxRowUpdatedEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
      : base(row, command, statementType, tableMapping)
    {
    }
  }
}
