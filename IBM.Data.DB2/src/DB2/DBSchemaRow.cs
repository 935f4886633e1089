using System;
using System.Data;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Typed view of one row of a reader's schema table (DB2DataReader.GetSchemaTable), as the
  /// command builder reads it. Columns the table lacks (IsHidden, IsExpression, BaseServerName)
  /// read as false or empty; DBNull strings read as "", DBNull numbers as 0.
  /// </summary>
  internal sealed class DBSchemaRow
  {
    private readonly DataRow m_row;

    private DBSchemaRow(DataRow row)
    {
      m_row = row;
    }

    /// <summary>
    /// One DBSchemaRow per schema table row, ordered by ColumnOrdinal, so that index i matches
    /// result column i; rows deleted from the table are left out.
    /// </summary>
    internal static DBSchemaRow[] GetSortedSchemaRows(DataTable dataTable)
    {
      DataRow[] rows;
      if (dataTable.Columns.Contains("ColumnOrdinal"))
      {
        rows = dataTable.Select(null, "ColumnOrdinal ASC", DataViewRowState.CurrentRows);
      }
      else
      {
        rows = dataTable.Select(null, null, DataViewRowState.CurrentRows);
      }

      DBSchemaRow[] schemaRows = new DBSchemaRow[rows.Length];
      for (int i = 0; i < rows.Length; ++i)
      {
        schemaRows[i] = new DBSchemaRow(rows[i]);
      }
      return schemaRows;
    }

    private object GetValue(string column)
    {
      if (m_row.Table.Columns.Contains(column))
      {
        return m_row[column, DataRowVersion.Default];
      }
      return DBNull.Value;
    }

    private string GetString(string column)
    {
      object value = GetValue(column);
      return (value is DBNull) ? "" : Convert.ToString(value);
    }

    private int GetInt32(string column)
    {
      object value = GetValue(column);
      return (value is DBNull) ? 0 : Convert.ToInt32(value);
    }

    private bool GetBoolean(string column)
    {
      object value = GetValue(column);
      return (value is DBNull) ? false : Convert.ToBoolean(value);
    }

    internal string ColumnName { get { return GetString("ColumnName"); } }
    internal string BaseColumnName { get { return GetString("BaseColumnName"); } }
    internal string BaseTableName { get { return GetString("BaseTableName"); } }
    internal string BaseSchemaName { get { return GetString("BaseSchemaName"); } }
    internal string BaseCatalogName { get { return GetString("BaseCatalogName"); } }
    internal string BaseServerName { get { return GetString("BaseServerName"); } }

    internal Type DataType
    {
      get { return GetValue("DataType") as Type; }
    }

    /// <summary>
    /// The DB2Type value of the column, as an int.
    /// </summary>
    internal int ProviderType { get { return GetInt32("ProviderType"); } }
    internal int Size { get { return GetInt32("ColumnSize"); } }
    internal int Precision { get { return GetInt32("NumericPrecision"); } }
    internal int Scale { get { return GetInt32("NumericScale"); } }

    internal bool AllowDBNull { get { return GetBoolean("AllowDBNull"); } }
    internal bool IsKey { get { return GetBoolean("IsKey"); } }
    internal bool IsUnique { get { return GetBoolean("IsUnique"); } }
    internal bool IsLong { get { return GetBoolean("IsLong"); } }
    internal bool IsReadOnly { get { return GetBoolean("IsReadOnly"); } }
    internal bool IsHidden { get { return GetBoolean("IsHidden"); } }
    internal bool IsExpression { get { return GetBoolean("IsExpression"); } }
    internal bool IsRowVersion { get { return GetBoolean("IsRowVersion"); } }
    internal bool IsAutoIncrement { get { return GetBoolean("IsAutoIncrement"); } }

    /// <summary>
    /// Optimistic-lock marker of the column: 0 none, 1 row-change token, 2 row id.
    /// </summary>
    internal byte OptLock
    {
      get
      {
        object value = GetValue("OptLock");
        return (value is DBNull) ? (byte)0 : Convert.ToByte(value);
      }
    }
  }
}
