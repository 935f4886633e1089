using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Arguments of the DB2DataAdapter RowUpdated event. DB2DataAdapter calls the user handlers
  /// only for this type, so CreateRowUpdatedEvent always builds one.
  /// </summary>
  public sealed class DB2RowUpdatedEventArgs : RowUpdatedEventArgs
  {
    public DB2RowUpdatedEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
      : base(row, command, statementType, tableMapping)
    {
    }
  }
}
