namespace IBM.Data.DB2
{
  /// <summary>
  /// Arguments and result column numbers of the catalog calls the reader makes for key
  /// information: the COLUMN_NAME column of the SQLPrimaryKeys and SQLSpecialColumns results,
  /// the row-version and session-scope arguments of SQLSpecialColumns, and the unique-index
  /// and ensure arguments of SQLStatistics.
  /// </summary>
  internal static class DB2CatalogColumns
  {
    internal const int pkCOLUMN_NAME = (int)DB232.SQL_PRIMARYKEYS.COLUMNNAME;
    internal const int SCCOLUMN_NAME = (int)DB232.SQL_SPECIALCOLUMNSET.COLUMN_NAME;
    internal const int SQL_ROWVER = (int)DB232.SQL_SPECIALCOLS.ROWVER;
    internal const int SQL_SCOPE_SESSION = (int)DB232.SQL_SCOPE.SESSION;
    internal const int SQL_INDEX_UNIQUE = (int)DB232.SQL_INDEX.UNIQUE;
    internal const int SQL_ENSURE = (int)DB232.SQL_STATISTICS_RESERVED.ENSURE;
  }
}
