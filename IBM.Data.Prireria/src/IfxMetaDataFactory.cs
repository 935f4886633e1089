/*
 * Serves GetSchema requests by finding a Collection in the static s_collections table,
 * case-insensitively, and rejecting restriction arrays longer than that collection allows. The
 * five built-in collections are built in memory from static data, from the provider's type map and
 * from the connection's server information. Every other collection goes through
 * GetDataTableForCommand, which adds one positional condition per restriction and an ORDER BY,
 * then runs the query on the stored connection; FillDataTableFromDataReader then copies the rows
 * behind catalog columns that hold the database name. The collection table is static and
 * read-only, so instances share it and hold only the connection. Query collections need an open
 * connection, while DataSourceInformation also answers on a closed one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// Answers IfxConnection.GetSchema. The five standard collections (MetaDataCollections,
  /// DataSourceInformation, DataTypes, Restrictions, ReservedWords) are built here; every other
  /// collection is a query on the server's system catalog (the prireria.sys* tables, and
  /// sysmaster:prireria.sysdatabases for Catalogs) run through an ordinary IfxCommand on the
  /// open connection. Restriction values become parameters of that query. The catalog of a
  /// row is the connection's database, since the catalog tables describe that database only.
  /// </summary>
  internal sealed class IfxMetaDataFactory
  {
    /// <summary>
    /// Both ids add the same base to a per-method id from TraceID and only label the entry and exit
    /// records written by the constructor and GetSchema.
    /// </summary>
    private const uint CtorTraceId = 446824448u + (uint)TraceID.SQLT_NMP_IfxMetaDataFactory_IfxMetaDataFactory;
    private const uint GetSchemaTraceId = 446824448u + (uint)TraceID.SQLT_NMP_IfxMetaDataFactory_GetSchema;

    /// <summary>
    /// One collection: its name, the names of its restrictions in order, the number of parts
    /// of the identifier it describes, and the catalog query (null for collections built here).
    /// </summary>
    private sealed class Collection
    {
      internal readonly string Name;
      internal readonly string[] Restrictions;
      internal readonly int IdentifierParts;
      internal readonly string Select;
      /// <summary>
      /// Indexed in step with Restrictions: entry i is the SQL compared with the caller's i-th
      /// value, and every entry in s_collections gives both arrays the same length, so indexing
      /// stays in range once GetSchema has capped the number of values.
      /// </summary>
      internal readonly string[] RestrictionExpressions;
      internal readonly string[] CatalogColumns;
      /// <summary>
      /// Appended verbatim after ORDER BY; a plain number in it is a position in the query's own
      /// select list, not in the final table, whose catalog columns come first.
      /// </summary>
      internal readonly string OrderBy;

      /// <summary>
      /// Used for the built-in collections: with no restrictions and no query, GetSchema routes
      /// them to the in-memory builders and reports zero restrictions for them.
      /// </summary>
      internal Collection(string name, int identifierParts)
        : this(name, new string[0], identifierParts, null, new string[0], new string[0], null)
      {
      }

      /// <param name="restrictionExpressions">The SQL expression each restriction is compared
      /// with; null where the restriction is the catalog (checked against the database name).</param>
      /// <param name="catalogColumns">Columns put in front of the query's columns and filled with
      /// the connection's database name.</param>
      internal Collection(string name, string[] restrictions, int identifierParts, string select,
                          string[] restrictionExpressions, string[] catalogColumns, string orderBy)
      {
        Name = name;
        Restrictions = restrictions;
        IdentifierParts = identifierParts;
        Select = select;
        RestrictionExpressions = restrictionExpressions;
        CatalogColumns = catalogColumns;
        OrderBy = orderBy;
      }
    }

    /// <summary>
    /// Serves both as the TABLE_TYPE column and as the TABLE_TYPE restriction expression, so a
    /// restriction is compared with the mapped word: "VIEW" matches rows whose tabtype is 'V'. Both
    /// 'S' and 'P' map to SYNONYM, and any other code passes through unchanged.
    /// </summary>
    private const string TableTypeExpression =
      "CASE t.tabtype WHEN 'T' THEN 'TABLE' WHEN 'V' THEN 'VIEW' WHEN 'S' THEN 'SYNONYM' WHEN 'P' THEN 'SYNONYM' ELSE t.tabtype END";

    /// <summary>
    /// Built once and never changed; the order of its entries is the row order of
    /// MetaDataCollections and Restrictions.
    /// </summary>
    private static readonly Collection[] s_collections = BuildCollections();

    /// <summary>
    /// The only instance state: every query collection runs on this connection, and
    /// DataSourceInformation reads its state, server type and version.
    /// </summary>
    private readonly IfxConnection m_connection;

    internal IfxMetaDataFactory(IfxConnection connection)
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (bTrace)
        IfxTrace.PDEntry(CtorTraceId);

      m_connection = connection;

      if (bTrace)
        IfxTrace.PDExit(CtorTraceId, 0, 0);
    }

    /// <summary>
    /// Options passed to catalog procedures. The collections here are plain catalog queries,
    /// which take no such options, so the string is empty.
    /// </summary>
    internal string SchemaProcOptions
    {
      get { return String.Empty; }
    }

    /// <summary>
    /// Library-list options of the catalog procedures; empty for the same reason.
    /// </summary>
    internal string UsrLiblProcOptions
    {
      get { return String.Empty; }
    }

    /// <summary>
    /// Returns the named collection (case-insensitive) filtered by the restriction values; a
    /// null or missing restriction does not filter.
    /// </summary>
    internal DataTable GetSchema(string collectionName, string[] restrictionValues)
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (bTrace)
        IfxTrace.PDEntry1(GetSchemaTraceId, 6u, 0, collectionName);

      if (collectionName == null)
        throw ADP.ArgumentNull("collectionName");

      Collection collection = null;
      foreach (Collection c in s_collections)
      {
        if (String.Equals(c.Name, collectionName, StringComparison.OrdinalIgnoreCase))
        {
          collection = c;
          break;
        }
      }
      if (collection == null)
        throw ADP.Argument("The requested collection (" + collectionName + ") is not defined.");

      // A null or shorter array is accepted, and positions it lacks do not filter. Since the
      // built-in collections have no restrictions, any non-empty array for them is rejected here,
      // for example one value for DataTypes.
      if (restrictionValues != null && restrictionValues.Length > collection.Restrictions.Length)
        throw ADP.Argument("More restrictions were provided than the requested schema (" + collection.Name + ") supports.");

      DataTable table;
      // The remaining branches use exact comparisons, which works because collection.Name is the
      // table's own spelling, whatever casing the caller used.
      if (collection.Select != null)
      {
        table = GetDataTableForCommand(collection, restrictionValues);
      }
      else if (collection.Name == DbMetaDataCollectionNames.MetaDataCollections)
      {
        table = GetMetaDataCollections();
      }
      else if (collection.Name == DbMetaDataCollectionNames.DataSourceInformation)
      {
        table = GetDataSourceInformation();
      }
      else if (collection.Name == DbMetaDataCollectionNames.DataTypes)
      {
        table = GetDataTypes();
      }
      else if (collection.Name == DbMetaDataCollectionNames.Restrictions)
      {
        table = GetRestrictions();
      }
      else
      {
        // ReservedWords is the only built-in collection left once the four names above have been
        // ruled out.
        table = GetReservedWords();
      }
      // The result is named with the canonical collection name, not with the string the caller
      // passed.
      table.TableName = collection.Name;

      if (bTrace)
        IfxTrace.PDExit1(GetSchemaTraceId, 0, 0, 13u, 0, table.Rows.Count);
      return table;
    }

    private static Collection[] BuildCollections()
    {
      // Shared by TablePrivileges and PrimaryKeys; the leading null marks TABLE_CATALOG as checked
      // against the database name rather than in SQL.
      string[] table3 = { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME" };
      string[] table3Expressions = { null, "t.owner", "t.tabname" };
      string[] tableCatalog = { IfxMetaDataColumnNames.TableCatalog };

      // KEY_SEQ of column c in index i: the position of c's number among i.part1..i.part16
      // (a negative part number marks a descending column).
      StringBuilder partIn = new StringBuilder();
      StringBuilder keySeq = new StringBuilder("CASE c.colno");
      // Builds both texts in step. partIn becomes "ABS(i.part1), ..., ABS(i.part16)" for a
      // "c.colno IN (...)" join, so a column matches an index only if it is one of its parts;
      // keySeq then numbers it, e.g. with part1 = 3 and part2 = -5, column 5 gets KEY_SEQ 2.
      for (int part = 1; part <= 16; part++)
      {
        partIn.Append(part == 1 ? "" : ", ").Append("ABS(i.part").Append(part).Append(")");
        keySeq.Append(" WHEN ABS(i.part").Append(part).Append(") THEN ").Append(part);
      }
      keySeq.Append(" END");

      return new Collection[]
      {
        new Collection(DbMetaDataCollectionNames.MetaDataCollections, 0),
        new Collection(DbMetaDataCollectionNames.DataSourceInformation, 0),
        new Collection(DbMetaDataCollectionNames.DataTypes, 0),
        new Collection(DbMetaDataCollectionNames.Restrictions, 0),
        new Collection(DbMetaDataCollectionNames.ReservedWords, 0),

        new Collection(IfxMetaDataCollectionNames.Catalogs,
          new string[] { "CATALOG_NAME" }, 1,
          "SELECT d.name AS CATALOG_NAME FROM sysmaster:prireria.sysdatabases d",
          new string[] { "d.name" }, new string[0], "d.name"),

        new Collection(IfxMetaDataCollectionNames.Schemas,
          new string[] { "TABLE_CATALOG", "TABLE_SCHEMA" }, 2,
          "SELECT DISTINCT t.owner AS TABLE_SCHEMA FROM prireria.systables t",
          new string[] { null, "t.owner" }, tableCatalog, "t.owner"),

        new Collection(IfxMetaDataCollectionNames.Tables,
          new string[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" }, 3,
          "SELECT t.owner AS TABLE_SCHEMA, t.tabname AS TABLE_NAME, " + TableTypeExpression + " AS TABLE_TYPE"
          + " FROM prireria.systables t",
          new string[] { null, "t.owner", "t.tabname", TableTypeExpression }, tableCatalog, "t.owner, t.tabname"),

        new Collection(IfxMetaDataCollectionNames.Columns,
          new string[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "COLUMN_NAME" }, 4,
          "SELECT t.owner AS TABLE_SCHEMA, t.tabname AS TABLE_NAME, c.colname AS COLUMN_NAME,"
          + " c.colno AS ORDINAL_POSITION, c.coltype AS DATA_TYPE, c.collength AS COLUMN_SIZE"
          + " FROM prireria.systables t, prireria.syscolumns c WHERE c.tabid = t.tabid",
          new string[] { null, "t.owner", "t.tabname", "c.colname" }, tableCatalog, "t.owner, t.tabname, c.colno"),

        new Collection(IfxMetaDataCollectionNames.ColumnPrivileges,
          new string[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "COLUMN_NAME" }, 4,
          "SELECT t.owner AS TABLE_SCHEMA, t.tabname AS TABLE_NAME, c.colname AS COLUMN_NAME,"
          + " a.grantor AS GRANTOR, a.grantee AS GRANTEE, a.colauth AS PRIVILEGE"
          + " FROM prireria.systables t, prireria.syscolumns c, prireria.syscolauth a"
          + " WHERE c.tabid = t.tabid AND a.tabid = t.tabid AND a.colno = c.colno",
          new string[] { null, "t.owner", "t.tabname", "c.colname" }, tableCatalog, "t.owner, t.tabname, c.colno"),

        new Collection(IfxMetaDataCollectionNames.TablePrivileges,
          table3, 3,
          "SELECT t.owner AS TABLE_SCHEMA, t.tabname AS TABLE_NAME,"
          + " a.grantor AS GRANTOR, a.grantee AS GRANTEE, a.tabauth AS PRIVILEGE"
          + " FROM prireria.systables t, prireria.systabauth a WHERE a.tabid = t.tabid",
          table3Expressions, tableCatalog, "t.owner, t.tabname"),

        new Collection(IfxMetaDataCollectionNames.PrimaryKeys,
          table3, 3,
          "SELECT t.owner AS TABLE_SCHEMA, t.tabname AS TABLE_NAME, c.colname AS COLUMN_NAME,"
          + " " + keySeq + " AS KEY_SEQ, k.constrname AS PK_NAME"
          + " FROM prireria.systables t, prireria.sysconstraints k, prireria.sysindexes i, prireria.syscolumns c"
          + " WHERE k.tabid = t.tabid AND k.constrtype = 'P' AND i.tabid = t.tabid AND i.idxname = k.idxname"
          + " AND c.tabid = t.tabid AND c.colno IN (" + partIn + ")",
          table3Expressions, tableCatalog, "t.owner, t.tabname, 4"),

        new Collection(IfxMetaDataCollectionNames.ForeignKeys,
          new string[] { IfxMetaDataColumnNames.PKCATALOG_NAME, IfxMetaDataColumnNames.PKSCHEMA_NAME, IfxMetaDataColumnNames.PKTABLE_NAME,
                         IfxMetaDataColumnNames.FKCATALOG_NAME, IfxMetaDataColumnNames.FKSCHEMA_NAME, IfxMetaDataColumnNames.FKTABLE_NAME }, 3,
          "SELECT pt.owner AS PKSCHEMA_NAME, pt.tabname AS PKTABLE_NAME, pk.constrname AS PK_NAME,"
          + " ft.owner AS FKSCHEMA_NAME, ft.tabname AS FKTABLE_NAME, fk.constrname AS FK_NAME"
          + " FROM prireria.sysconstraints fk, prireria.sysreferences r, prireria.sysconstraints pk,"
          + " prireria.systables ft, prireria.systables pt"
          + " WHERE fk.constrtype = 'R' AND r.constrid = fk.constrid AND pk.constrid = r.primary"
          + " AND ft.tabid = fk.tabid AND pt.tabid = pk.tabid",
          new string[] { null, "pt.owner", "pt.tabname", null, "ft.owner", "ft.tabname" },
          new string[] { IfxMetaDataColumnNames.PKCATALOG_NAME, IfxMetaDataColumnNames.FKCATALOG_NAME },
          "ft.owner, ft.tabname, fk.constrname"),

        new Collection(IfxMetaDataCollectionNames.Indexes,
          new string[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "INDEX_NAME" }, 4,
          "SELECT t.owner AS TABLE_SCHEMA, t.tabname AS TABLE_NAME, i.idxname AS INDEX_NAME,"
          + " CASE i.idxtype WHEN 'U' THEN 1 ELSE 0 END AS IS_UNIQUE,"
          + " c.colname AS COLUMN_NAME, " + keySeq + " AS ORDINAL_POSITION"
          + " FROM prireria.systables t, prireria.sysindexes i, prireria.syscolumns c"
          + " WHERE i.tabid = t.tabid AND c.tabid = t.tabid AND c.colno IN (" + partIn + ")",
          new string[] { null, "t.owner", "t.tabname", "i.idxname" }, tableCatalog, "t.owner, t.tabname, 3, 6"),

        new Collection(IfxMetaDataCollectionNames.Procedures,
          new string[] { "PROCEDURE_CATALOG", "PROCEDURE_SCHEMA", "PROCEDURE_NAME" }, 3,
          "SELECT p.owner AS PROCEDURE_SCHEMA, p.procname AS PROCEDURE_NAME FROM prireria.sysprocedures p",
          new string[] { null, "p.owner", "p.procname" }, new string[] { "PROCEDURE_CATALOG" }, "p.owner, p.procname"),

        new Collection(IfxMetaDataCollectionNames.ProcedureParameters,
          new string[] { "PROCEDURE_CATALOG", "PROCEDURE_SCHEMA", "PROCEDURE_NAME", "COLUMN_NAME" }, 4,
          "SELECT p.owner AS PROCEDURE_SCHEMA, p.procname AS PROCEDURE_NAME, c.paramname AS COLUMN_NAME,"
          + " c.paramid AS ORDINAL_POSITION, c.paramtype AS DATA_TYPE, c.paramlen AS COLUMN_SIZE"
          + " FROM prireria.sysprocedures p, prireria.sysproccolumns c WHERE c.procid = p.procid",
          new string[] { null, "p.owner", "p.procname", "c.paramname" }, new string[] { "PROCEDURE_CATALOG" },
          "p.owner, p.procname, c.paramid"),
      };
    }

    /// <summary>
    /// Runs the collection's catalog query with one "expression = ?" condition per given
    /// restriction. A catalog restriction naming another database yields no rows.
    /// </summary>
    private DataTable GetDataTableForCommand(Collection collection, string[] restrictionValues)
    {
      // Only query collections need an open connection; the in-memory collections are answered
      // without one.
      if (m_connection.State != ConnectionState.Open)
        throw ADP.OpenConnectionRequired("GetSchema", m_connection.State);

      string database = m_connection.Database;
      StringBuilder sql = new StringBuilder(collection.Select);
      // Decides whether the first condition begins with WHERE or AND: Catalogs, Schemas, Tables
      // and Procedures have no WHERE, while the other queries already use one for their joins.
      bool hasWhere = collection.Select.IndexOf(" WHERE ", StringComparison.Ordinal) >= 0;
      bool otherCatalog = false;
      List<string> values = new List<string>();

      if (restrictionValues != null)
      {
        for (int i = 0; i < restrictionValues.Length; i++)
        {
          // A null entry skips that position only, so { null, "sales" } for Tables filters on the
          // schema alone.
          if (restrictionValues[i] == null)
            continue;

          string expression = collection.RestrictionExpressions[i];
          if (expression == null)
          {
            // The catalog restriction is compared trimmed and case-insensitively with the
            // connection's database; a mismatch, or no database at all, still runs the query, so
            // the table keeps its full column set but gets no rows. For ForeignKeys, either
            // catalog restriction can cause this.
            if (database == null || !String.Equals(database.Trim(), restrictionValues[i].Trim(), StringComparison.OrdinalIgnoreCase))
              otherCatalog = true;
            continue;
          }
          // Example: Tables with { null, "sales", "orders" } appends " WHERE t.owner = ? AND
          // t.tabname = ?" and collects "sales" and "orders" in that order.
          sql.Append(hasWhere ? " AND " : " WHERE ").Append(expression).Append(" = ?");
          hasWhere = true;
          values.Add(restrictionValues[i]);
        }
      }

      // Comes after all conditions, since ORDER BY must close the statement.
      if (collection.OrderBy != null)
        sql.Append(" ORDER BY ").Append(collection.OrderBy);

      using (IfxCommand command = m_connection.CreateCommand())
      {
        command.CommandText = sql.ToString();
        // Values are added in the order their "?" markers were appended, and positional markers
        // are matched by position, so this order must stay in step with the loop above.
        for (int i = 0; i < values.Count; i++)
        {
          command.Parameters.Add("p" + (i + 1).ToString(CultureInfo.InvariantCulture), values[i]);
        }

        // FillDataTableFromDataReader reads every row before returning, so disposing the reader
        // and command afterwards loses nothing.
        using (IfxDataReader reader = command.ExecuteReader())
        {
          return FillDataTableFromDataReader(reader, collection.CatalogColumns, database, otherCatalog);
        }
      }
    }

    /// <summary>
    /// Copies the reader's rows into a new table, behind the catalog columns (which get the
    /// database name). With skipRows only the columns are set up.
    /// </summary>
    private static DataTable FillDataTableFromDataReader(IfxDataReader reader, string[] catalogColumns, string database, bool skipRows)
    {
      DataTable table = new DataTable();
      table.Locale = CultureInfo.InvariantCulture;
      // Catalog columns come first and are typed string, so a reader column at position i ends up
      // at position i plus the number of catalog columns.
      foreach (string column in catalogColumns)
      {
        table.Columns.Add(column, typeof(string));
      }
      int fieldCount = reader.FieldCount;
      for (int i = 0; i < fieldCount; i++)
      {
        table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
      }

      if (!skipRows)
      {
        // Both arrays are allocated once and reused for every row, which works because Rows.Add
        // copies the values into a new row.
        object[] values = new object[catalogColumns.Length + fieldCount];
        object[] fields = new object[fieldCount];
        while (reader.Read())
        {
          reader.GetValues(fields);
          for (int i = 0; i < catalogColumns.Length; i++)
          {
            // Every catalog column of a row gets the same database name, or DBNull when the
            // connection reports none.
            values[i] = (database == null) ? (object)DBNull.Value : database;
          }
          Array.Copy(fields, 0, values, catalogColumns.Length, fieldCount);
          table.Rows.Add(values);
        }
      }
      return table;
    }

    private static DataTable GetMetaDataCollections()
    {
      DataTable table = new DataTable();
      table.Locale = CultureInfo.InvariantCulture;
      table.Columns.Add(DbMetaDataColumnNames.CollectionName, typeof(string));
      table.Columns.Add(DbMetaDataColumnNames.NumberOfRestrictions, typeof(int));
      table.Columns.Add(DbMetaDataColumnNames.NumberOfIdentifierParts, typeof(int));
      foreach (Collection c in s_collections)
      {
        // Lists every entry, this collection included; NumberOfRestrictions is the length of
        // Restrictions, e.g. 4 for Tables and 6 for ForeignKeys.
        table.Rows.Add(c.Name, c.Restrictions.Length, c.IdentifierParts);
      }
      return table;
    }

    private static DataTable GetRestrictions()
    {
      DataTable table = new DataTable();
      table.Locale = CultureInfo.InvariantCulture;
      table.Columns.Add(DbMetaDataColumnNames.CollectionName, typeof(string));
      table.Columns.Add("RestrictionName", typeof(string));
      table.Columns.Add("RestrictionDefault", typeof(string));
      table.Columns.Add("RestrictionNumber", typeof(int));
      foreach (Collection c in s_collections)
      {
        for (int i = 0; i < c.Restrictions.Length; i++)
        {
          // RestrictionDefault repeats the restriction's own name, and RestrictionNumber is
          // 1-based, one more than the index GetDataTableForCommand uses for that value.
          table.Rows.Add(c.Name, c.Restrictions[i], c.Restrictions[i], i + 1);
        }
      }
      return table;
    }

    private DataTable GetDataSourceInformation()
    {
      DataTable table = new DataTable();
      table.Locale = CultureInfo.InvariantCulture;
      DataColumnCollection columns = table.Columns;
      columns.Add(IfxMetaDataColumnNames.CompositeIdentifierSeparatorPattern, typeof(string));
      columns.Add(IfxMetaDataColumnNames.DataSourceProductName, typeof(string));
      columns.Add(IfxMetaDataColumnNames.DataSourceProductVersion, typeof(string));
      columns.Add(IfxMetaDataColumnNames.DataSourceProductVersionNormalized, typeof(string));
      columns.Add(IfxMetaDataColumnNames.GroupByBehavior, typeof(GroupByBehavior));
      columns.Add(IfxMetaDataColumnNames.IdentifierPattern, typeof(string));
      columns.Add(IfxMetaDataColumnNames.IdentifierCase, typeof(IdentifierCase));
      columns.Add(IfxMetaDataColumnNames.OrderByColumnsInSelect, typeof(bool));
      columns.Add(IfxMetaDataColumnNames.ParameterMarkerFormat, typeof(string));
      columns.Add(IfxMetaDataColumnNames.ParameterMarkerPattern, typeof(string));
      columns.Add(IfxMetaDataColumnNames.ParameterNameMaxLength, typeof(int));
      columns.Add(IfxMetaDataColumnNames.ParameterNamePattern, typeof(string));
      columns.Add(IfxMetaDataColumnNames.QuotedIdentifierPattern, typeof(string));
      columns.Add(IfxMetaDataColumnNames.QuotedIdentifierCase, typeof(IdentifierCase));
      columns.Add(IfxMetaDataColumnNames.StatementSeparatorPattern, typeof(string));
      columns.Add(IfxMetaDataColumnNames.StringLiteralPattern, typeof(string));
      columns.Add(IfxMetaDataColumnNames.SupportedJoinOperators, typeof(SupportedJoinOperators));

      // A closed connection does not throw here: the product name and both version fields become
      // DBNull.
      bool open = m_connection.State == ConnectionState.Open;
      string version = open ? m_connection.ServerVersion : null;

      DataRow row = table.NewRow();
      row[IfxMetaDataColumnNames.CompositeIdentifierSeparatorPattern] = @"\.";
      row[IfxMetaDataColumnNames.DataSourceProductName] = open ? (object)m_connection.ServerType : DBNull.Value;
      row[IfxMetaDataColumnNames.DataSourceProductVersion] = (version != null) ? (object)version : DBNull.Value;
      // The normalized version is the server's version string unchanged.
      row[IfxMetaDataColumnNames.DataSourceProductVersionNormalized] = (version != null) ? (object)version : DBNull.Value;
      row[IfxMetaDataColumnNames.GroupByBehavior] = GroupByBehavior.Unrelated;
      // An identifier starts with a letter or underscore, followed by letters, digits, underscores
      // or dollar signs; ParameterNamePattern below is the same without the dollar sign.
      row[IfxMetaDataColumnNames.IdentifierPattern] = @"^[\p{L}_][\p{L}\p{Nd}_$]*$";
      row[IfxMetaDataColumnNames.IdentifierCase] = IdentifierCase.Insensitive;
      row[IfxMetaDataColumnNames.OrderByColumnsInSelect] = false;
      // Commands send positional markers; "@name" markers are rewritten to them (IfxCommand).
      row[IfxMetaDataColumnNames.ParameterMarkerFormat] = "?";
      row[IfxMetaDataColumnNames.ParameterMarkerPattern] = @"@[\p{L}_][\p{L}\p{Nd}_]*";
      row[IfxMetaDataColumnNames.ParameterNameMaxLength] = 128;
      row[IfxMetaDataColumnNames.ParameterNamePattern] = @"^[\p{L}_][\p{L}\p{Nd}_]*$";
      // A quoted identifier is enclosed in double quotes, with a doubled quote standing for one;
      // StringLiteralPattern applies the same rule to single quotes.
      row[IfxMetaDataColumnNames.QuotedIdentifierPattern] = "\"(([^\"]|\"\")*)\"";
      row[IfxMetaDataColumnNames.QuotedIdentifierCase] = IdentifierCase.Sensitive;
      row[IfxMetaDataColumnNames.StatementSeparatorPattern] = ";";
      row[IfxMetaDataColumnNames.StringLiteralPattern] = "'(([^']|'')*)'";
      row[IfxMetaDataColumnNames.SupportedJoinOperators] =
        SupportedJoinOperators.Inner | SupportedJoinOperators.LeftOuter | SupportedJoinOperators.RightOuter | SupportedJoinOperators.FullOuter;
      table.Rows.Add(row);
      return table;
    }

    /// <summary>
    /// One row per provider type, from the provider's own type map.
    /// </summary>
    private static DataTable GetDataTypes()
    {
      DataTable table = new DataTable();
      table.Locale = CultureInfo.InvariantCulture;
      table.Columns.Add("TypeName", typeof(string));
      table.Columns.Add("ProviderDbType", typeof(int));
      table.Columns.Add("ColumnSize", typeof(long));
      table.Columns.Add("CreateFormat", typeof(string));
      table.Columns.Add("DataType", typeof(string));
      // Enum.GetValues returns each IfxType value sorted by value; Invalid is left out, and each
      // row gets the upper-cased enum name and its number as ProviderDbType.
      foreach (IfxType ifxType in Enum.GetValues(typeof(IfxType)))
      {
        if (ifxType == IfxType.Invalid)
          continue;
        TypeMap map = TypeMap.FromIfxType(ifxType);
        table.Rows.Add(ifxType.ToString().ToUpperInvariant(), (int)ifxType, (long)map._columnSize,
                       map._db2TypeName, map._type.FullName);
      }
      return table;
    }

    /// <summary>
    /// Split on single spaces; each concatenated segment ends with a space before the next begins
    /// and the last has none, so no empty words appear.
    /// </summary>
    private static readonly string[] s_reservedWords = (
      "ADD ALL ALTER AND ANY AS ASC AUTHORIZATION BEGIN BETWEEN BY CASCADE CASE CAST CHAR CHARACTER CHECK "
      + "CLOSE COLUMN COMMIT CONNECT CONSTRAINT CREATE CROSS CURRENT CURSOR DATABASE DATE DAY DEC DECIMAL "
      + "DECLARE DEFAULT DELETE DESC DISTINCT DOUBLE DROP ELSE END ESCAPE EXCEPT EXECUTE EXISTS FETCH FLOAT "
      + "FOR FOREIGN FROM FULL FUNCTION GRANT GROUP HAVING HOUR IN INDEX INNER INSERT INT INTEGER INTERSECT "
      + "INTERVAL INTO IS JOIN KEY LEFT LIKE MINUTE MONTH NATURAL NOT NULL NUMERIC OF ON OPEN OR ORDER OUTER "
      + "PRIMARY PROCEDURE PUBLIC REAL REFERENCES REVOKE RIGHT ROLLBACK SECOND SELECT SET SMALLINT TABLE THEN "
      + "TO UNION UNIQUE UPDATE USER USING VALUES VARCHAR VIEW WHEN WHERE WITH WORK YEAR").Split(' ');

    private static DataTable GetReservedWords()
    {
      DataTable table = new DataTable();
      table.Locale = CultureInfo.InvariantCulture;
      table.Columns.Add(DbMetaDataColumnNames.ReservedWord, typeof(string));
      // One row per word, in the order of the list.
      foreach (string word in s_reservedWords)
      {
        table.Rows.Add(word);
      }
      return table;
    }
  }
}
