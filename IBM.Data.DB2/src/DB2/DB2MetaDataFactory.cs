/*
 * GetSchema looks up the requested collection in a static table and rejects more restriction
 * values than that collection defines. It then either builds the rows in memory or composes a CALL
 * for the catalog procedure and copies the reader's rows into a DataTable. The same table drives
 * the lookup and the rows of MetaDataCollections and Restrictions, so an entry added there is
 * listed by both. Procedure-backed collections and Catalogs throw unless the connection is open.
 * DataSourceInformation reads the connection only when it is open, and the other in-memory
 * collections never read it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Answers DB2Connection.GetSchema. The five standard collections (MetaDataCollections,
  /// DataSourceInformation, DataTypes, Restrictions, ReservedWords) are built here, and so is
  /// Catalogs: a connection reaches one database, which is its only catalog. Every other
  /// collection is a call of the server's catalog procedure for it (SYSIBM.SQLTABLES,
  /// SYSIBM.SQLCOLUMNS, ...) run through an ordinary DB2Command on the open connection, and the
  /// rows are the procedure's result set. Restriction values become parameters of that call; a
  /// null or missing restriction is passed as NULL, which the procedures read as "all".
  /// </summary>
  internal sealed class DB2MetaDataFactory
  {
    /// <summary>
    /// Trace identifiers for the entry and exit records of the constructor and of GetSchema, each
    /// made of a shared base plus that method's TraceID member.
    /// </summary>
    private const uint CtorTraceId = 446824448u + (uint)TraceID.SQLT_NMP_DB2MetaDataFactory_DB2MetaDataFactory;
    private const uint GetSchemaTraceId = 446824448u + (uint)TraceID.SQLT_NMP_DB2MetaDataFactory_GetSchema;

    // Procedure arguments that are not restrictions (restrictions are given by their index).
    private const int ArgOptions = -1;
    /// <summary>
    /// These markers, like ArgOptions, are negative, so they can never be mistaken for a
    /// restriction index, which is 0 or more.
    /// </summary>
    private const int ArgAllIndexes = -2;
    private const int ArgQuick = -3;
    /// <summary>
    /// ArgNull matches none of the special branches in GetDataTableForCommand, so it always becomes
    /// NULL. Schemas uses it to leave the table name and table type unfiltered.
    /// </summary>
    private const int ArgNull = -4;

    /// <summary>
    /// One collection: its name, the names of its restrictions in order, the number of parts
    /// of the identifier it describes, and the catalog procedure with its arguments (null for
    /// collections built here).
    /// </summary>
    private sealed class Collection
    {
      internal readonly string Name;
      /// <summary>
      /// Restriction names in the order callers pass values. A name's position is the index that
      /// Arguments refers to.
      /// </summary>
      internal readonly string[] Restrictions;
      /// <summary>
      /// Reported as NumberOfIdentifierParts in the MetaDataCollections table.
      /// </summary>
      internal readonly int IdentifierParts;
      /// <summary>
      /// Null means the rows are built in memory; GetSchema uses this to choose between calling the
      /// server and the local builders.
      /// </summary>
      internal readonly string Procedure;
      internal readonly int[] Arguments;

      /// <summary>
      /// For in-memory collections: no procedure and an empty argument list.
      /// </summary>
      internal Collection(string name, string[] restrictions, int identifierParts)
        : this(name, restrictions, identifierParts, null, new int[0])
      {
      }

      /// <param name="arguments">One entry per procedure argument: the index of the restriction
      /// passed there, or ArgOptions, ArgAllIndexes, ArgQuick, ArgNull.</param>
      internal Collection(string name, string[] restrictions, int identifierParts, string procedure, int[] arguments)
      {
        Name = name;
        Restrictions = restrictions;
        IdentifierParts = identifierParts;
        Procedure = procedure;
        Arguments = arguments;
      }
    }

    /// <summary>
    /// Built once per process. Its order is the search order in GetSchema and the row order of
    /// MetaDataCollections and Restrictions.
    /// </summary>
    private static readonly Collection[] s_collections = BuildCollections();

    private readonly DB2Connection m_connection;

    /// <summary>
    /// The connection is only stored here. Whether it is open is checked on each call that needs
    /// it.
    /// </summary>
    internal DB2MetaDataFactory(DB2Connection connection)
    {
      bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      if (bTrace)
        DB2Trace.PDEntry(CtorTraceId);

      m_connection = connection;

      if (bTrace)
        DB2Trace.PDExit(CtorTraceId, 0, 0);
    }

    /// <summary>
    /// Options string passed as the last argument of the catalog procedures. The collections
    /// ask for no options, so the string is empty.
    /// </summary>
    internal string SchemaProcOptions
    {
      // Bound as the value of every ArgOptions marker, so the procedures receive an empty string
      // there and not NULL.
      get { return String.Empty; }
    }

    /// <summary>
    /// Library-list options of the catalog procedures; none are used, so empty as well.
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
      bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      if (bTrace)
        DB2Trace.PDEntry1(GetSchemaTraceId, 6u, 0, collectionName);

      if (collectionName == null)
        throw ADP.ArgumentNull("collectionName");

      Collection collection = null;
      // Linear search that ignores case. For example "tables" finds the Tables entry, and from
      // then on collection.Name is the canonical "Tables", so the exact comparisons below work
      // whatever case the caller used.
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

      // A shorter array is allowed. Tables has four restrictions: two values filter catalog and
      // schema and leave table name and type as NULL, while five values throw.
      if (restrictionValues != null && restrictionValues.Length > collection.Restrictions.Length)
        throw ADP.Argument("More restrictions were provided than the requested schema (" + collection.Name + ") supports.");

      DataTable table;
      if (collection.Procedure != null)
      {
        table = GetDataTableForCommand(collection, restrictionValues);
        // ToTable with distinct set to true keeps only the two named columns and one row per
        // catalog and schema pair.
        if (collection.Name == DB2MetaDataCollectionNames.Schemas)
        {
          // SQLTABLES gives one row per table; a schema is listed once.
          table = table.DefaultView.ToTable(true, "TABLE_CAT", "TABLE_SCHEM");
        }
      }
      else if (collection.Name == DB2MetaDataCollectionNames.Catalogs)
      {
        table = GetCatalogs(restrictionValues);
      }
      else if (collection.Name == DB2MetaDataCollectionNames.MetaDataCollections)
      {
        table = GetMetaDataCollections();
      }
      else if (collection.Name == DB2MetaDataCollectionNames.DataSourceInformation)
      {
        table = GetDataSourceInformation();
      }
      else if (collection.Name == DB2MetaDataCollectionNames.DataTypes)
      {
        table = GetDataTypes();
      }
      else if (collection.Name == DB2MetaDataCollectionNames.Restrictions)
      {
        table = GetRestrictions();
      }
      else
      {
        // Every collection without a procedure that matched none of the names above ends up here.
        // A new in-memory collection therefore needs its own branch.
        table = GetReservedWords();
      }
      // The canonical name from the table is used, not the caller's spelling.
      table.TableName = collection.Name;

      // The exit trace record carries the number of rows returned.
      if (bTrace)
        DB2Trace.PDExit1(GetSchemaTraceId, 0, 0, 13u, 0, table.Rows.Count);
      return table;
    }

    private static Collection[] BuildCollections()
    {
      // Shared restriction lists for the collections described by table and by column.
      string[] table3 = { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME" };
      string[] table4 = { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "COLUMN_NAME" };

      // Each Arguments list follows the parameter order of its procedure. ForeignKeys passes its
      // six restrictions in order, primary-key table first. Indexes passes restrictions 0 to 2,
      // then the index selection and the statistics choice, and last the options string.
      return new Collection[]
      {
        new Collection(DB2MetaDataCollectionNames.MetaDataCollections, new string[0], 0),
        new Collection(DB2MetaDataCollectionNames.DataSourceInformation, new string[0], 0),
        new Collection(DB2MetaDataCollectionNames.DataTypes, new string[0], 0),
        new Collection(DB2MetaDataCollectionNames.Restrictions, new string[0], 0),
        new Collection(DB2MetaDataCollectionNames.ReservedWords, new string[0], 0),

        new Collection(DB2MetaDataCollectionNames.Catalogs, new string[] { "CATALOG_NAME" }, 1),

        new Collection(DB2MetaDataCollectionNames.Schemas,
          new string[] { "TABLE_CATALOG", "TABLE_SCHEMA" }, 2,
          "SYSIBM.SQLTABLES", new int[] { 0, 1, ArgNull, ArgNull, ArgOptions }),

        new Collection(DB2MetaDataCollectionNames.Tables,
          new string[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" }, 3,
          "SYSIBM.SQLTABLES", new int[] { 0, 1, 2, 3, ArgOptions }),

        new Collection(DB2MetaDataCollectionNames.Columns, table4, 4,
          "SYSIBM.SQLCOLUMNS", new int[] { 0, 1, 2, 3, ArgOptions }),

        new Collection(DB2MetaDataCollectionNames.ColumnPrivileges, table4, 4,
          "SYSIBM.SQLCOLPRIVILEGES", new int[] { 0, 1, 2, 3, ArgOptions }),

        new Collection(DB2MetaDataCollectionNames.TablePrivileges, table3, 3,
          "SYSIBM.SQLTABLEPRIVILEGES", new int[] { 0, 1, 2, ArgOptions }),

        new Collection(DB2MetaDataCollectionNames.PrimaryKeys, table3, 3,
          "SYSIBM.SQLPRIMARYKEYS", new int[] { 0, 1, 2, ArgOptions }),

        new Collection(DB2MetaDataCollectionNames.ForeignKeys,
          new string[] { "PKCATALOG_NAME", "PKSCHEMA_NAME", "PKTABLE_NAME", "FKCATALOG_NAME", "FKSCHEMA_NAME", "FKTABLE_NAME" }, 3,
          "SYSIBM.SQLFOREIGNKEYS", new int[] { 0, 1, 2, 3, 4, 5, ArgOptions }),

        new Collection(DB2MetaDataCollectionNames.Indexes, table3, 3,
          "SYSIBM.SQLSTATISTICS", new int[] { 0, 1, 2, ArgAllIndexes, ArgQuick, ArgOptions }),

        new Collection(DB2MetaDataCollectionNames.Procedures,
          new string[] { "PROCEDURE_CATALOG", "PROCEDURE_SCHEMA", "PROCEDURE_NAME" }, 3,
          "SYSIBM.SQLPROCEDURES", new int[] { 0, 1, 2, ArgOptions }),

        new Collection(DB2MetaDataCollectionNames.ProcedureParameters,
          new string[] { "PROCEDURE_CATALOG", "PROCEDURE_SCHEMA", "PROCEDURE_NAME", "COLUMN_NAME" }, 4,
          "SYSIBM.SQLPROCEDURECOLS", new int[] { 0, 1, 2, 3, ArgOptions }),
      };
    }

    /// <summary>
    /// Calls the collection's catalog procedure, one argument per entry of its list: a given
    /// restriction or the options string as a parameter, a missing restriction (and ArgNull) as
    /// NULL, and the index selection of SQLSTATISTICS (all indexes, quick statistics) as its
    /// number.
    /// </summary>
    private DataTable GetDataTableForCommand(Collection collection, string[] restrictionValues)
    {
      // Throws the exception built by ADP.OpenConnectionRequired when the connection is not open,
      // before any SQL is composed.
      if (m_connection.State != ConnectionState.Open)
        throw ADP.OpenConnectionRequired("GetSchema", m_connection.State);

      // For Tables with restrictions {null, "MYSCHEMA"} this yields "CALL SYSIBM.SQLTABLES(NULL,
      // ?, NULL, NULL, ?)", with values holding "MYSCHEMA" and then the empty options string.
      StringBuilder sql = new StringBuilder("CALL ");
      sql.Append(collection.Procedure).Append('(');
      List<string> values = new List<string>();

      for (int i = 0; i < collection.Arguments.Length; i++)
      {
        if (i > 0)
          sql.Append(", ");

        int argument = collection.Arguments[i];
        if (argument == ArgOptions)
        {
          sql.Append('?');
          values.Add(SchemaProcOptions);
        }
        else if (argument == ArgAllIndexes)
        {
          // The index selection and the statistics choice are written as integer literals in
          // invariant culture, so they take no marker and never enter values.
          sql.Append(((int)DB232.SQL_INDEX.ALL).ToString(CultureInfo.InvariantCulture));
        }
        else if (argument == ArgQuick)
        {
          sql.Append(((int)DB232.SQL_STATISTICS_RESERVED.QUICK).ToString(CultureInfo.InvariantCulture));
        }
        else if (argument >= 0 && restrictionValues != null && argument < restrictionValues.Length
                 && restrictionValues[argument] != null)
        {
          // Only a non-null restriction inside the given array becomes a marker. An empty string
          // counts as given and is still sent as a parameter, not as NULL.
          sql.Append('?');
          values.Add(restrictionValues[argument]);
        }
        else
        {
          // Reached for a null restriction, an index past the end of the array, a null array, and
          // ArgNull.
          sql.Append("NULL");
        }
      }
      sql.Append(')');

      using (DB2Command command = m_connection.CreateCommand())
      {
        command.CommandText = sql.ToString();
        for (int i = 0; i < values.Count; i++)
        {
          // Names run p1, p2 and so on in the order the values were added. That is the
          // left-to-right order of the ? markers, so positional binding lines up.
          command.Parameters.Add("p" + (i + 1).ToString(CultureInfo.InvariantCulture), values[i]);
        }

        // The using blocks dispose the reader and the command even if filling the table throws.
        using (DB2DataReader reader = command.ExecuteReader())
        {
          return FillDataTableFromDataReader(reader);
        }
      }
    }

    /// <summary>
    /// Copies the reader's rows into a new table with the reader's columns.
    /// </summary>
    private static DataTable FillDataTableFromDataReader(DB2DataReader reader)
    {
      // The columns take the reader's names and .NET types. The invariant locale keeps the table's
      // string comparisons independent of the current culture.
      DataTable table = new DataTable();
      table.Locale = CultureInfo.InvariantCulture;
      int fieldCount = reader.FieldCount;
      for (int i = 0; i < fieldCount; i++)
      {
        table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
      }

      // One buffer serves every row. Rows.Add builds a new row from its values each time, so later
      // reads do not change rows already added.
      object[] values = new object[fieldCount];
      while (reader.Read())
      {
        reader.GetValues(values);
        table.Rows.Add(values);
      }
      return table;
    }

    /// <summary>
    /// The connection's database, unless a catalog restriction names another one.
    /// </summary>
    private DataTable GetCatalogs(string[] restrictionValues)
    {
      // Needs an open connection like the procedure-backed collections, because Database is read
      // from it.
      if (m_connection.State != ConnectionState.Open)
        throw ADP.OpenConnectionRequired("GetSchema", m_connection.State);

      DataTable table = new DataTable();
      table.Locale = CultureInfo.InvariantCulture;
      table.Columns.Add("CATALOG_NAME", typeof(string));

      // The database name and the restriction are both trimmed and compared ignoring case. For
      // example, Database "SAMPLE " with restriction " sample" gives one row "SAMPLE".
      string database = m_connection.Database;
      if (database != null)
        database = database.Trim();
      // A null, empty or all-blank database name gives an empty table. A restriction naming a
      // different database, such as "OTHER", also gives zero rows.
      if (!String.IsNullOrEmpty(database)
          && (restrictionValues == null || restrictionValues.Length == 0 || restrictionValues[0] == null
              || String.Equals(database, restrictionValues[0].Trim(), StringComparison.OrdinalIgnoreCase)))
      {
        table.Rows.Add(database);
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
      // One row per table entry; for example Tables gives 4 and 3, and ForeignKeys gives 6 and 3.
      foreach (Collection c in s_collections)
      {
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
        // RestrictionNumber starts at 1 and the default repeats the name. ForeignKeys adds six
        // rows numbered 1 to 6.
        for (int i = 0; i < c.Restrictions.Length; i++)
        {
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
      columns.Add(DbMetaDataColumnNames.CompositeIdentifierSeparatorPattern, typeof(string));
      columns.Add(DbMetaDataColumnNames.DataSourceProductName, typeof(string));
      columns.Add(DbMetaDataColumnNames.DataSourceProductVersion, typeof(string));
      columns.Add(DbMetaDataColumnNames.DataSourceProductVersionNormalized, typeof(string));
      columns.Add(DbMetaDataColumnNames.GroupByBehavior, typeof(GroupByBehavior));
      columns.Add(DbMetaDataColumnNames.IdentifierPattern, typeof(string));
      columns.Add(DbMetaDataColumnNames.IdentifierCase, typeof(IdentifierCase));
      columns.Add(DbMetaDataColumnNames.OrderByColumnsInSelect, typeof(bool));
      columns.Add(DbMetaDataColumnNames.ParameterMarkerFormat, typeof(string));
      columns.Add(DbMetaDataColumnNames.ParameterMarkerPattern, typeof(string));
      columns.Add(DbMetaDataColumnNames.ParameterNameMaxLength, typeof(int));
      columns.Add(DbMetaDataColumnNames.ParameterNamePattern, typeof(string));
      columns.Add(DbMetaDataColumnNames.QuotedIdentifierPattern, typeof(string));
      columns.Add(DbMetaDataColumnNames.QuotedIdentifierCase, typeof(IdentifierCase));
      columns.Add(DbMetaDataColumnNames.StatementSeparatorPattern, typeof(string));
      columns.Add(DbMetaDataColumnNames.StringLiteralPattern, typeof(string));
      columns.Add(DbMetaDataColumnNames.SupportedJoinOperators, typeof(SupportedJoinOperators));

      // Product name and versions need an open connection. When it is closed those three cells are
      // DBNull, while the fixed patterns below are still filled in.
      bool open = m_connection.State == ConnectionState.Open;
      string version = open ? m_connection.ServerVersion : null;

      DataRow row = table.NewRow();
      row[DbMetaDataColumnNames.CompositeIdentifierSeparatorPattern] = @"\.";
      row[DbMetaDataColumnNames.DataSourceProductName] = open ? (object)m_connection.ServerType : DBNull.Value;
      row[DbMetaDataColumnNames.DataSourceProductVersion] = (version != null) ? (object)version : DBNull.Value;
      // The normalized version is the same string as the raw one, not reformatted.
      row[DbMetaDataColumnNames.DataSourceProductVersionNormalized] = (version != null) ? (object)version : DBNull.Value;
      row[DbMetaDataColumnNames.GroupByBehavior] = GroupByBehavior.Unrelated;
      // An unquoted identifier starts with a letter or underscore, followed by letters, digits,
      // underscores or dollar signs.
      row[DbMetaDataColumnNames.IdentifierPattern] = @"^[\p{L}_][\p{L}\p{Nd}_$]*$";
      row[DbMetaDataColumnNames.IdentifierCase] = IdentifierCase.Insensitive;
      row[DbMetaDataColumnNames.OrderByColumnsInSelect] = false;
      // Commands send positional markers; "@name" markers are rewritten to them (DB2Command).
      row[DbMetaDataColumnNames.ParameterMarkerFormat] = "?";
      // An @ followed by a letter or underscore and then letters, digits or underscores. Unlike
      // IdentifierPattern, no dollar sign is allowed.
      row[DbMetaDataColumnNames.ParameterMarkerPattern] = @"@[\p{L}_][\p{L}\p{Nd}_]*";
      row[DbMetaDataColumnNames.ParameterNameMaxLength] = 128;
      row[DbMetaDataColumnNames.ParameterNamePattern] = @"^[\p{L}_][\p{L}\p{Nd}_]*$";
      // Inside quotes a doubled quote stands for one, as in "A""B".
      row[DbMetaDataColumnNames.QuotedIdentifierPattern] = "\"(([^\"]|\"\")*)\"";
      row[DbMetaDataColumnNames.QuotedIdentifierCase] = IdentifierCase.Sensitive;
      row[DbMetaDataColumnNames.StatementSeparatorPattern] = ";";
      // Quotes in literals follow the same doubling rule, as in 'it''s'.
      row[DbMetaDataColumnNames.StringLiteralPattern] = "'(([^']|'')*)'";
      row[DbMetaDataColumnNames.SupportedJoinOperators] =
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
      // One row per DB2Type member except Invalid. TypeName is the member's name in upper case,
      // and size, type name and .NET type come from TypeMap.FromDB2Type for that member.
      foreach (DB2Type db2Type in Enum.GetValues(typeof(DB2Type)))
      {
        if (db2Type == DB2Type.Invalid)
          continue;
        TypeMap map = TypeMap.FromDB2Type(db2Type);
        table.Rows.Add(db2Type.ToString().ToUpperInvariant(), (int)db2Type, (long)map._columnSize,
                       map._db2TypeName, map._type.FullName);
      }
      return table;
    }

    /// <summary>
    /// Split on a single space, so words must be separated by exactly one space. Two spaces would
    /// produce an empty entry, which would become an empty reserved-word row.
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
      // One row per word, in list order.
      foreach (string word in s_reservedWords)
      {
        table.Rows.Add(word);
      }
      return table;
    }
  }
}
