/*
 * Builds the INSERT, UPDATE and DELETE commands that a DB2 data adapter runs for changed DataRows,
 * using the key and column metadata of the adapter's select command. Setting DataAdapter
 * subscribes to RowUpdating. For each row the handler calls BuildCache, which reads the schema
 * once per select text and high-precision setting and derives one quoted base table name. It then
 * builds a command, or refills only the parameter values of a cached one. Each
 * Build*ParameterValues method must visit columns in the same order and with the same filters as
 * its Build*Command, so each parameter position matches its placeholder.
 */
namespace IBM.Data.DB2
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Text;

internal sealed class CommandBuilder : IDisposable
	{
			  /// <summary>
			  /// Format for a nullable column on IDS servers: {0} is the quoted column, {2} the
			  /// null-check parameter and {3} the value parameter. {1} is not referenced, so the
			  /// type name passed by the callers is ignored here.
			  /// </summary>
			  private string WhereClause3ForIDS_Default = "( ( {2} IS NULL AND {0} IS NULL) OR ({0} = {3}) )";
              /// <summary>
              /// IDS variant chosen by BuildUpdateCommand and BuildDeleteCommand only for one exact
              /// server version string; it compares the column to both parameters instead of
              /// testing for NULL.
              /// </summary>
              private string WhereClause3ForIDS_NoNullCheck = "( ({0} = {2}) OR ({0} = {3}) )";
      
              /// <summary>
              /// Nullable-column predicate for non-IDS servers. Formatting with ("C", "INTEGER",
              /// "?", "?") gives ((CAST( ? AS INTEGER) IS NULL AND CAST(C AS INTEGER) IS NULL) OR
              /// (CAST(C AS INTEGER) = ?)), so a parameterless NULL marker gets a typed context.
              /// </summary>
              private const string WhereClause3 = "((CAST( {2} AS {1}) IS NULL AND CAST({0} AS {1}) IS NULL) OR (CAST({0} AS {1}) = {3}))";
              /// <summary>
              /// ROWID predicates used by GetRowIDWhereClause for non-nullable ROWID columns; {0}
              /// is the quoted column and {1} the placeholder. The next constant differs only by
              /// the FOR BIT DATA cast.
              /// </summary>
              private const string WhereClauseRID = "( {0} = ROWID( CAST({1} AS VARCHAR(40))) )";
              private const string WhereClauseRID_390V8 = "( {0} = ROWID( CAST({1} AS VARCHAR(40) FOR BIT DATA)) )";
              /// <summary>
              /// Insert value template that already ends in ", ", like the plain "?, " values, so
              /// the final two-character trim in BuildInsertCommand works for either form.
              /// </summary>
              private const string ValuesCastAsRID = "ROWID( CAST({0} AS VARCHAR(40))), ";

              /// <summary>
              /// Identifiers handed to DB2Trace entry, data and exit calls by the parameter-refill
              /// methods.
              /// </summary>
              private const uint TraceBuildDeleteParameterValues = 446825946u;
              private const uint TraceBuildInsertParameterValues = 446825947u;
              private const uint TraceBuildUpdateParameterValues = 446825948u;
              
              /// <summary>
              /// The exact delegate added to the adapter's RowUpdating event, kept so ClearHandlers
              /// can remove this one and no other subscriber.
              /// </summary>
              private DB2RowUpdatingEventHandler db2handler;

	        /// <summary>
	        /// Default for new builders; the DataAdapter setter copies this value onto any adapter
	        /// it is given.
	        /// </summary>
	        private ConflictOption _conflictOption = ConflictOption.CompareAllSearchableValues;

		    /// <summary>
		    /// Key-column predicates: the first compares to one placeholder; the second is used
		    /// when the original key value is DBNull and takes no placeholder text.
		    /// </summary>
		    private const string WhereClause2p = "({0} = {1})";
	        private const string WhereClausepn = "({0} IS NULL)";
	        private const string AndClause = " AND ";

            internal const char _doubleQuoteChar = '\"';
	        internal const string _doubleQuoteString = "\"";
	        internal const string _doubleQuoteEscapeString = "\"\"";

		    const MissingSchemaAction missingSchema = MissingSchemaAction.Error;

		    /// <summary>
		    /// The public command builder that owns this instance; RowUpdating asks it for its
		    /// insert, update and delete commands to tell builder commands from user commands.
		    /// </summary>
		    DbCommandBuilder    creator;
		    IDbDataAdapter      adapter;
		    MissingMappingAction    missingMapping;
		    CommandBuilderBehavior  options;

		    /// <summary>
		    /// Cached schema state filled by BuildCache and BuildInformation and cleared by
		    /// ClearState. dbSchemaRows and sourceColumnNames are parallel arrays indexed by schema
		    /// row; a null entry marks a column left out of the base table.
		    /// </summary>
		    DataTable       dbSchemaTable;
		    DBSchemaRow[]   dbSchemaRows;
		    string[]        sourceColumnNames;
		    /// <summary>
		    /// Quote strings wrapped around identifiers; they can only be changed while no schema
		    /// is cached.
		    /// </summary>
		    string          quotePrefix;
		    string          quoteSuffix;
		    string          quotedBaseTableName;

		    /// <summary>
		    /// Commands this builder created and owns. RefreshSchema disposes them and detaches
		    /// them from the adapter only when the adapter still points at them.
		    /// </summary>
		    private IDbCommand insertCommand;
		    private IDbCommand updateCommand;
		    private IDbCommand deleteCommand;
		    
            /// <summary>
            /// Set in BuildCache from the connection's CurrentSchema. When a current schema exists
            /// the server prefix is left out of the table name, and the schema prefix is left out
            /// when it matches.
            /// </summary>
            bool            bSkipSchemaName = false;
	    	string		    szCurrentSchema = string.Empty;
            bool isIDSAnsi = false;
            /// <summary>
            /// Cache keys: a change in the select command text or its FitHighPrecision setting
            /// makes BuildCache read the schema again.
            /// </summary>
            string          szCachedSourceCmdSQL = null;
            CS_FitHighPrecisionType cachedSourceCmdFitHPType = CS_FitHighPrecisionType.UnInitialized;
            /// <summary>
            /// Set true whenever the schema is reread, and by a build that found no key predicate,
            /// so the next row rebuilds the command instead of only refilling values.
            /// </summary>
            bool            bDeleteCmdRefreshRequired = false;
            bool            bInsertCmdRefreshRequired = false;
            bool            bUpdateCmdRefreshRequired = false;
            /// <summary>
            /// The DataTable of the last row handled by RowUpdating; rows from another table force
            /// RefreshSchema.
            /// </summary>
            DataTable       _lastDataTableUpdated = null;

		    internal CommandBuilder(DbCommandBuilder cb)
		    {
			    creator = cb;
		    }

		    /// <summary>
		    /// Replacing the adapter first disposes the old state, then hooks RowUpdating on the
		    /// new adapter and pushes this builder's ConflictOption onto it.
		    /// </summary>
		    internal IDbDataAdapter DataAdapter
		    {
			    get { return adapter; }
			    set
			    {
				    if (adapter != value)
				    {
					    // Must run while adapter still holds the old value: ClearHandlers
					    // unsubscribes from that adapter and RefreshSchema detaches the builder's
					    // commands from it.
					    Dispose(true); // release any previous adapter contracts

					    adapter = value;
					    if (null != adapter) // register for contract safety
					    {

						    if (adapter is DB2DataAdapter) 
						    {
							    if (null != db2handler)
							    {
								    ADP.TraceException(new Exception("handler not clear"));
							    }
							    // A leftover handler would be overwritten without being removed;
							    // the trace records that case before the new delegate is added.
							    db2handler = new DB2RowUpdatingEventHandler(DB2RowUpdating);
							    ((DB2DataAdapter)adapter).RowUpdating += db2handler;
						    }
						    else 
						    {
							    ADP.TraceException(new Exception("not a recognized XxxDataAdapter"));
						    }

						    // the command builder ConflictOption takes priority 
						    // over what the adapter was setup for
						    ((DB2DataAdapter)adapter).ConflictOption = _conflictOption; 
					    }
				    }
			    }
		    }
		    internal CommandBuilderBehavior Behavior
		    {
			    get { return options; }
			    set { options = value; }
		    }
		    /// <summary>
		    /// The getters return "" rather than null, so string concatenation in QuotedColumn and
		    /// BuildInformation never sees null.
		    /// </summary>
		    internal string QuotePrefix
		    {
			    get 
			    { 
				    return (null == quotePrefix) ? "" : quotePrefix; 
			    }
			    set
			    {
				    // quotedBaseTableName was built with the old quote strings while a schema is
				    // cached, so a change is refused until RefreshSchema clears it.
				    if (null != dbSchemaTable)
				    {
					    throw ADP.NoQuoteChange();
				    }
	    
				    quotePrefix = value;
			    }
		    }
		    internal string QuoteSuffix
		    {
			    get
			    { 
				    return (null == quoteSuffix) ? "" : quoteSuffix; 
			    }
			    set
			    {
				    if (null != dbSchemaTable)
				    {
					    throw ADP.NoQuoteChange();
				    }
    				
				    quoteSuffix = value;
			    }
		    }

		    /// <summary>
		    /// True only when every bit of behavior is set. With options = A|B, IsBehavior(A) is
		    /// true and IsBehavior(A|C) is false; IsNotBehavior is the exact opposite.
		    /// </summary>
		    private bool IsBehavior(CommandBuilderBehavior behavior) 
		    {
			    return behavior == (options & behavior);
		    }
		    private bool IsNotBehavior(CommandBuilderBehavior behavior) 
		    {
			    return behavior != (options & behavior);
		    }

		    /// <summary>
		    /// Wraps a name in the current quote strings. With prefix and suffix both a double
		    /// quote, column NAME becomes "NAME"; with no quotes set it stays NAME.
		    /// </summary>
		    private string QuotedColumn(string column) 
		    {
			    return QuotePrefix + column + QuoteSuffix;
		    }

		    private string QuotedBaseTableName
		    {
			    get { return quotedBaseTableName; }
		    }

		    /// <summary>
		    /// Null when no adapter is attached; BuildCache turns that into a missing source
		    /// command error.
		    /// </summary>
		    internal IDbCommand SourceCommand
		    {
			    get 
			    {
				    if (null != adapter)
				    {
					    return adapter.SelectCommand;
				    }
				    return null; 
			    }
		    }

            /// <summary>
            /// A changed option calls RefreshSchema first, because the cached update and delete
            /// commands hold WHERE text built for the old option; the new value then goes to the
            /// adapter too.
            /// </summary>
            internal ConflictOption ConflictOption
            {
                get { return _conflictOption;  }
                set 
                {
                    if (value != _conflictOption)
                    {
                        // this builder is tied to DB2 SQL, so when the option is changed,
                        // the adapter needs to be reset to reference the new SQL
                        RefreshSchema();
                    }
                    _conflictOption = value;

                    if (null != this.DataAdapter)
                    {
                        ((DB2DataAdapter)this.DataAdapter).ConflictOption = value;
                    }
                }
            }

		    /// <summary>
		    /// Removes only the stored delegate and clears it, so a second call does nothing.
		    /// </summary>
		    private void ClearHandlers()
		    {
			    if (null != db2handler) 
			    {
				    ((DB2DataAdapter)adapter).RowUpdating -= db2handler;
				    db2handler = null;
			    }
		    }

		    /// <summary>
		    /// Clears the schema cache but not szCachedSourceCmdSQL; a null dbSchemaTable alone
		    /// makes the next BuildCache reread the schema.
		    /// </summary>
		    private void ClearState()
		    {
			    dbSchemaTable = null;
			    dbSchemaRows = null;
			    sourceColumnNames = null;
			    quotedBaseTableName = null;
		    }

		    public void Dispose()
		    {
			    Dispose(true);
		    }

		    /// <summary>
		    /// Unhooks the adapter, drops cached schema and commands, then forgets the adapter. The
		    /// DataAdapter setter also calls this before switching adapters.
		    /// </summary>
		    private void Dispose(bool disposing)
		    {
			    // called from interface Dispose()
			    if (disposing) 
			    {
				    ClearHandlers();
				    RefreshSchema(); 
				    adapter = null;
			    }
		    }

            /// <summary>
            /// Returns its argument unchanged; each public getter passes its built command through
            /// here.
            /// </summary>
            private IDbCommand GetXxxCommand(IDbCommand cmd)
            {
                return cmd;
            }

		    /// <summary>
		    /// Reads the schema with closeConnection true, so a connection opened only for that
		    /// read is closed again. With no mapping or row, parameter values stay null; an entry
		    /// of -1 in columns drops the schema row at that position.
		    /// </summary>
		    internal IDbCommand GetInsertCommand(int[] columns)
		    {
			    this.BuildCache(true);
			    return this.GetXxxCommand(BuildInsertCommand(null, null, columns, false));
		    }

		    internal IDbCommand GetInsertCommand(bool useColumnNamesForParameters)
		    {
			    this.BuildCache(true);
			    return this.GetXxxCommand(BuildInsertCommand(null, null, null, useColumnNamesForParameters));
		    }

		    internal IDbCommand GetUpdateCommand(bool useColumnNamesForParameters)
		    {
			    this.BuildCache(true);
			    return this.GetXxxCommand(BuildUpdateCommand(null, null, useColumnNamesForParameters));
		    }

		    internal IDbCommand GetDeleteCommand(bool useColumnNamesForParameters)
		    {
			    this.BuildCache(true);
			    return this.GetXxxCommand(BuildDeleteCommand(null, null, useColumnNamesForParameters));
		    }

		    /// <summary>
		    /// Drops cached schema and every builder command. An adapter slot is cleared only if it
		    /// still holds the builder's command, so commands the user assigned stay in place.
		    /// Disposing happens after detaching, and the last-table marker is reset so the next
		    /// row is treated as a first row.
		    /// </summary>
		    internal void RefreshSchema()
		    {
                ClearState();

                // release the adapter commands that belong to this builder
                if (null != adapter)
                {
                    if (insertCommand == adapter.InsertCommand)
                    {
                        adapter.InsertCommand = null;
                    }
                    if (updateCommand == adapter.UpdateCommand)
                    {
                        adapter.UpdateCommand = null;
                    }
                    if (deleteCommand == adapter.DeleteCommand)
                    {
                        adapter.DeleteCommand = null;
                    }
                }

                if (null != insertCommand)
                    insertCommand.Dispose();
                if (null != updateCommand)
                    updateCommand.Dispose();
                if (null != deleteCommand)
                    deleteCommand.Dispose();
                insertCommand = null;
                updateCommand = null;
                deleteCommand = null;
                _lastDataTableUpdated = null;
		    }

		    private void DB2RowUpdating(object sender, DB2RowUpdatingEventArgs ruevent) 
		    {
			    RowUpdating(sender, ruevent);
		    }

		    /// <summary>
		    /// Fills in the adapter's command for a row when the statement should use generated
		    /// SQL. Errors are reported through the event arguments rather than thrown, so the
		    /// adapter handles them per row.
		    /// </summary>
		    private void RowUpdating(object sender, RowUpdatingEventArgs ruevent) 
		    {
			    // Rows another handler already skipped or failed are left alone.
			    if (UpdateStatus.Continue != ruevent.Status) 
			    {
				    return;
			    }

			    // rebuild the schema when the rows come from another table
			    if (_lastDataTableUpdated != ruevent.Row.Table) 
			    {
				    if (_lastDataTableUpdated != null)
				    {
					    RefreshSchema();
				    }
				    _lastDataTableUpdated = ruevent.Row.Table;
			    }

				// A command already on the event is kept when it is the select command or a
				// command the user supplied. It is replaced only when it is this builder's cached
				// command or the one the creator returns.
				if (null != ruevent.Command)
			    {
				    if (ruevent.Command == this.SourceCommand) 
				    {
					    // user already specified our command for this statement.
					    return;
				    }
				    switch(ruevent.StatementType) 
				    {
				    case StatementType.Insert:
					    if ((insertCommand != ruevent.Command) && (ruevent.Command != creator.GetInsertCommand())) 
					    {
						    // all user commands take precedence
						    return;
					    }
				        
					    break;
				    case StatementType.Update:
					    if ((updateCommand != ruevent.Command) && (ruevent.Command != creator.GetUpdateCommand())) 
					    {
						    // all user commands take precedence
						    return;
					    }
				        
					    break;
				    case StatementType.Delete:
					    if ((deleteCommand != ruevent.Command) && (ruevent.Command != creator.GetDeleteCommand())) 
					    {
						    // all user commands take precedence
						    return;
					    }
				        
					    break;
				    default:
					    ADP.TraceException(new Exception("RowUpdating: unexpected StatementType " + ruevent.StatementType));
					    break;
				    }
			    }

			    try 
			    {
				    // Passes false so the connection the adapter opened for the update is left
				    // open between rows.
				    this.BuildCache(false);
    				
				    switch(ruevent.StatementType) 
				    {
				    case StatementType.Insert:
                        
					    // The insert SQL does not depend on the row, so after the first build only
					    // the values are refilled.
					    if (this.insertCommand == null || bInsertCmdRefreshRequired)
					    {
						    // The first time or when refresh is required build the command
						    ruevent.Command = this.BuildInsertCommand(ruevent.TableMapping, ruevent.Row, null, false);
					    }
					    else
					    {
						    // Subsequently just build the parameters if the command already exists
						    ruevent.Command = this.BuildInsertParameterValues(ruevent.TableMapping, ruevent.Row, null);
					    }
					    break;
				    case StatementType.Update:
					    // Without extended indicators the SET list holds only the columns that
					    // changed, so its shape differs from row to row and the command is rebuilt
					    // each time. With extended indicators unchanged columns become Unassigned
					    // and the shape stays fixed.
					    if ((this.updateCommand == null) || (bUpdateCmdRefreshRequired) || !((DB2Connection)this.SourceCommand.Connection).ServerSupports(DB2ServerFeatures.EXTENDED_INDICATORS))
					    {

						    // The first time build the command
                            ruevent.Command = this.BuildUpdateCommand(ruevent.TableMapping, ruevent.Row, false);
					    }
					    else
					    {
						    // Subsequently just build the parameters if the command already exists
						    ruevent.Command = this.BuildUpdateParameterValues(ruevent.TableMapping, ruevent.Row);
					    }
					    break;
                    
				    case StatementType.Delete:
					    if ((this.deleteCommand == null) || (bDeleteCmdRefreshRequired))
					    {
						    // The first time build the command
                            ruevent.Command = this.BuildDeleteCommand(ruevent.TableMapping, ruevent.Row, false);  
					    }
					    else
					    {
						    // Subsequently just build the parameters if the command already exists
						    ruevent.Command = this.BuildDeleteParameterValues(ruevent.TableMapping, ruevent.Row);
					    }
					    break;

				    default:
					    ADP.TraceException(new Exception("RowUpdating: unexpected StatementType " + ruevent.StatementType));
					    break;
				    }

				    // A null command means nothing is to be sent, for example an update where no
				    // column changed. The row is accepted and skipped so the adapter does not
				    // report it as failed.
				    if (null == ruevent.Command) 
				    {
					    if (null != ruevent.Row) 
					    {
						    // can't refresh row because we don't know
						    // if we are updating or inserting
						    ruevent.Row.AcceptChanges();
					    }
					    ruevent.Status = UpdateStatus.SkipCurrentRow;
				    }
			    }
			    catch (Exception e) 
			    {
				    // Any build failure, such as missing key information, marks only this row as
				    // failed and records the exception on the event.
				    ADP.TraceException(e);
				    ruevent.Errors = e;
				    ruevent.Status = UpdateStatus.ErrorsOccurred;
			    }
		    }

		    /// <summary>
		    /// Loads the select command's schema when none is cached or when its SQL or
		    /// FitHighPrecision setting changed. It also refreshes the mapping action and
		    /// current-schema settings on every call. Throws when the source command or its
		    /// connection is missing.
		    /// </summary>
		    private void BuildCache(bool closeConnection)
		    {
			    IDbCommand srcCommand = SourceCommand;
			    if (null == srcCommand) 
			    {
				    throw ADP.MissingSourceCommand();
			    }
			    IDbConnection srcConnection = srcCommand.Connection;
			    if (null == srcConnection) 
			    {
				    throw ADP.MissingSourceCommandConnection();
			    }

			    if (null != DataAdapter) 
			    {
				    missingMapping = DataAdapter.MissingMappingAction;
				    // Any action other than Passthrough, such as Ignore, is turned into Error for
				    // later mapping lookups.
				    if (MissingMappingAction.Passthrough != missingMapping) 
				    {
					    missingMapping = MissingMappingAction.Error;
				    }
			    }

                // Reset on each call so the table qualification follows the connection's present
                // CurrentSchema; a null or empty schema leaves skipping off.
                bSkipSchemaName = false;
                szCurrentSchema = string.Empty;

                if(srcConnection is DB2Connection)
                {
                    if ( (((DB2Connection)srcConnection).CurrentSchema != null) && (((DB2Connection)srcConnection).CurrentSchema).Length > 0)
                    {
                        bSkipSchemaName = true;
                        szCurrentSchema = ((DB2Connection)srcConnection).CurrentSchema;
                    }
                }

			    // The schema is reread only when the cache is empty or either cache key changed;
			    // otherwise nothing below runs and the connection is not touched.
			    if ((null == dbSchemaTable) || (szCachedSourceCmdSQL != srcCommand.CommandText) 
                    || (cachedSourceCmdFitHPType != ((DB2Command)srcCommand).eFitHighPrecisionType))
			    {
				    // A connection that was already open stays open whatever the caller asked,
				    // since closeConnection is forced false.
				    if (ConnectionState.Open != (srcConnection.State & ConnectionState.Open)) 
				    {
					    srcConnection.Open();
				    }
				    else
				    {
					    closeConnection = false;
				    }
				    try 
				    {
					    DataTable schemaTable = null;
					    IDataReader reader = null;
					    try
					    {
						    // SchemaOnly with KeyInfo returns column and key metadata without
						    // fetching rows; the reader is disposed before the schema is used.
						    reader = srcCommand.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo);
						    schemaTable = reader.GetSchemaTable();
					    }
					    finally
					    {
						    if (null != reader) 
						    {
							    reader.Dispose();
						    }
                            reader = null;
					    }

					    if (null != schemaTable)
					    {
                            if (srcConnection is DB2Connection)
                            {
                                isIDSAnsi = ((DB2Connection)srcConnection).isANSI_IDS();
                            }

                            // BuildInformation may throw before dbSchemaTable is set, so a failed
                            // read leaves the cache empty and the next call tries again.
                            this.BuildInformation(schemaTable);
						    dbSchemaTable = schemaTable;

						    // Names are copied by position from the filtered schema rows;
						    // positions nulled by BuildInformation stay null here as well.
						    int count = dbSchemaRows.Length;
						    sourceColumnNames = new string[count];
						    for (int i = 0; i < count; ++i) 
						    {
							    if (null != dbSchemaRows[i]) 
							    {
								    sourceColumnNames[i] = dbSchemaRows[i].ColumnName;
							    }
						    }
						    ADP.BuildSchemaTableInfoTableNames(sourceColumnNames);

						    // A new schema makes every cached command stale, so each is rebuilt on
						    // its next use; the cache keys are recorded only after success.
						    this.bInsertCmdRefreshRequired = true;
						    this.bUpdateCmdRefreshRequired = true;
						    this.bDeleteCmdRefreshRequired = true;
                            szCachedSourceCmdSQL = srcCommand.CommandText;
                            cachedSourceCmdFitHPType = ((DB2Command)srcCommand).eFitHighPrecisionType; 
					    }
					    else
					    {
						    throw ADP.DynamicSQLNoTableInfo();
					    }
				    }
				    finally 
				    {
					    // Closes only when the caller asked for it and this call did the opening.
					    if (closeConnection && (ConnectionState.Closed != srcConnection.State)) 
					    {
						    srcConnection.Close();
					    }
				    }
			    }
		    }

		    /// <summary>
		    /// Finds the single base table behind the select from the sorted schema rows and builds
		    /// its quoted, possibly qualified name. Rows with no base table name and no OptLock
		    /// value are nulled out. Another table's columns throw a join error unless OptLock is
		    /// set.
		    /// </summary>
		    private void BuildInformation(DataTable schemaTable)
		    {
			    DBSchemaRow[] tmpSchemaRows = DBSchemaRow.GetSortedSchemaRows(schemaTable);
			    if ((null == tmpSchemaRows) || (0 == tmpSchemaRows.Length))
			    {
				    throw ADP.DynamicSQLNoTableInfo();
			    }

			    string baseServerName = "";
			    string baseCatalogName = "";
			    string baseSchemaName = "";
			    string baseTableName = null;

			    int index = 0;
                while (index < tmpSchemaRows.Length) 
			    {
				    DBSchemaRow row = tmpSchemaRows[index];

				    string tableName        = row.BaseTableName;
				    // Columns that carry an OptLock value are kept even without a base table name,
				    // so row version and row id columns stay available.
				    if ((!ADP.IsEmpty(tableName)) || (0 != row.OptLock)) 
				    {

					    string serverName   = row.BaseServerName;
					    string catalogName  = row.BaseCatalogName;
					    string schemaName   = row.BaseSchemaName;

					    serverName = serverName ?? "";
					    catalogName = catalogName ?? "";
					    schemaName = schemaName ?? "";

					    // The first qualifying row fixes the server, catalog, schema and table
					    // that every later row is compared against.
					    if (null == baseTableName) 
					    {
						    // if first time through, grab the name
						    baseServerName = serverName;
						    baseCatalogName = catalogName;
						    baseSchemaName = schemaName;
						    baseTableName = tableName;
					    }
					    else if ((0 != ADP.SrcCompare(baseTableName, tableName)) ||
						    (0 != ADP.SrcCompare(baseSchemaName, schemaName)) ||
						    (0 != ADP.SrcCompare(baseCatalogName, catalogName)) ||
						    (0 != ADP.SrcCompare(baseServerName, serverName))) 
					    {
						    // A row from a different table is allowed only when OptLock is
						    // nonzero; any other mismatch means the select joins tables.
						    if (0 == row.OptLock)
						    {
							    throw ADP.DynamicSQLJoinUnsupported();
						    }
					    }
				    
				    }
				    else 
				    {
					    // Nulling keeps positions aligned with the schema table; every builder
					    // loop skips null entries.
					    tmpSchemaRows[index] = null; // omit from collection
				    }
                    ++index;
			    }

			    // An empty level nulls itself and every level above it. Server "", catalog "C",
			    // schema "S" keeps C and S; catalog "" with schema "S" nulls server and catalog;
			    // schema "" nulls all three.
			    if (0 == baseServerName.Length)
			    {
				    baseServerName = null;
			    }
			    if (0 == baseCatalogName.Length)
			    {
				    baseServerName = null;
				    baseCatalogName = null;
			    }
			    if (0 == baseSchemaName.Length)
			    {
				    baseServerName = null;
				    baseCatalogName = null;
				    baseSchemaName = null;
			    }

			    if ((null == baseTableName) || (0 == baseTableName.Length)) 
			    {
				    throw ADP.DynamicSQLNoTableInfo();
			    }

			    // A table name that contains the quote prefix or suffix could not be quoted
			    // without ambiguity, so it is rejected.
			    if (!ADP.IsEmpty(quotePrefix) && (-1 != baseTableName.IndexOf(quotePrefix)))
			    {
				    throw ADP.DynamicSQLNestedQuote(baseTableName, quotePrefix);
			    }
			    if (!ADP.IsEmpty(quoteSuffix) && (-1 != baseTableName.IndexOf(quoteSuffix)))
			    {
				    throw ADP.DynamicSQLNestedQuote(baseTableName, quoteSuffix);
			    }


			    //  build base table name

			    StringBuilder bld = new StringBuilder();
			    // The server prefix appears only when a server name remains and the connection has
			    // no current schema.
			    if (null != baseServerName && !bSkipSchemaName)
			    {
				    bld.Append(QuotePrefix);
				    bld.Append(baseServerName);
				    bld.Append(QuoteSuffix);
				    bld.Append(".");
			    }
			    // The schema qualifier is left out when it equals the connection's current schema,
			    // ignoring case and trailing spaces: current ADMIN and base "admin  " give just
			    // the table name. Otherwise trailing spaces are trimmed before the name is
			    // appended.
			    if ((null != baseSchemaName) && !szCurrentSchema.TrimEnd().Equals(baseSchemaName.TrimEnd(), StringComparison.OrdinalIgnoreCase))
			    {
					// On an ANSI IDS connection with no quote prefix or suffix set, the schema is
					// still wrapped in double quotes, so schema S and table T become "S".T.
					if (this.isIDSAnsi && (this.QuotePrefix.Length == 0))
					{
						bld.Append(_doubleQuoteString); 
					}
					else
					{
						bld.Append(QuotePrefix);
					}

				    bld.Append(baseSchemaName.TrimEnd());

					if (this.isIDSAnsi && (this.QuoteSuffix.Length == 0))
					{
						bld.Append(_doubleQuoteString);
					}
					else
					{
						bld.Append(QuoteSuffix);
					}
				    bld.Append(".");
			    }
                
    			
			    bld.Append(QuotePrefix);
			    bld.Append(baseTableName);
			    bld.Append(QuoteSuffix);

			    quotedBaseTableName = bld.ToString();
			    // Assigned last so the cached rows change only when the whole method succeeded.
			    dbSchemaRows = tmpSchemaRows;
		    }

		    /// <summary>
		    /// Reuses an existing command, keeping its parameters for GetNextParameter to
		    /// overwrite. A new one is created on the select command's connection with its timeout
		    /// and transaction. Both cases get Text type and no row refresh after execution.
		    /// </summary>
		    private IDbCommand BuildNewCommand(IDbCommand cmd)
		    {
			    IDbCommand srcCommand = SourceCommand;
			    if (null == cmd)
			    {
				    cmd = srcCommand.Connection.CreateCommand();
				    cmd.CommandTimeout = srcCommand.CommandTimeout;
                    cmd.Transaction = srcCommand.Transaction;
			    }
			    cmd.CommandType = CommandType.Text;
			    cmd.UpdatedRowSource = UpdateRowSource.None;
			    return cmd;
		    }

		    /// <summary>
		    /// Copies provider type, nullability, precision and scale from the schema row and
		    /// resets Size to 0. The pcount argument is not used.
		    /// </summary>
		    private void ApplyParameterInfo(DB2Parameter parameter, int pcount, DBSchemaRow row)
		    {
			    parameter.DB2Type = (DB2Type)row.ProviderType;
                parameter.IsNullable = row.AllowDBNull;
			    parameter.Precision = (byte)row.Precision;
			    parameter.Scale = (byte)row.Scale;
			    parameter.Size = 0;
		    }

		    /// <summary>
		    /// Builds INSERT INTO table ( cols ) VALUES ( placeholders ) and its parameters, caches
		    /// it as insertCommand and clears the insert refresh flag. Returns null when no base
		    /// table name is cached.
		    /// </summary>
		    internal IDbCommand BuildInsertCommand(DataTableMapping mappings, DataRow dataRow, int[] colsToInsert, bool useColumnNamesForParameters)
		    {
			    if (ADP.IsEmpty(quotedBaseTableName)) 
			    {
				    return null;
			    }
			    IDbCommand insertCmd = BuildNewCommand(insertCommand);

			    DB2Connection connection = (DB2Connection)insertCmd.Connection;

			    int     parameters   =   0;
			    int     pcount       =   1;

			    StringBuilder columns    =  new StringBuilder();
			    StringBuilder values     =  new StringBuilder();
			
			    columns.Append("INSERT INTO ");
			    columns.Append(QuotedBaseTableName);
			    columns.Append(" ( ");

                values.Append(" ) VALUES ( ");

                int iArrayLength = 0;
                // With a column list the loop covers colsToInsert.Length positions but still reads
                // dbSchemaRows by position, so colsToInsert[i] == -1 drops schema row i.
                if (colsToInsert == null)
			    {
				    iArrayLength = this.dbSchemaRows.Length;
			    }
			    else
			    {
				    iArrayLength = colsToInsert.Length;
			    }

			    for (int i = 0; i < iArrayLength; ++i) 
			    {						
				    if (colsToInsert != null && colsToInsert[i] == -1)
						    continue;

				    DBSchemaRow row = dbSchemaRows [i];
				    if (null == row) 
				    {
					    continue;
				    }

				    string baseColumnName = row.BaseColumnName;
				    if (0 == baseColumnName.Length) 
				    {
					    continue;
				    }

				//skip the auto-increment columns
                if (!row.IsAutoIncrement && !row.IsReadOnly && !row.IsHidden && !row.IsExpression && !row.IsRowVersion || colsToInsert != null)
			    {
				    // Columns whose provider type is 25 are left out of a full-column insert but
				    // kept when an explicit column list is given.
				    bool BigintColumn = (row.ProviderType == 25);

				    if (colsToInsert == null && BigintColumn)			    
					    continue;							
                   
				    object parameterValue   =   null;

				    // Records will be non-null when used by the InsertRow
				    string sourceColumn  = sourceColumnNames[i];
				    // Values are read only when both a mapping and a row are supplied; the public
				    // getters pass neither, so their parameters start out null.
				    if ((null != mappings) && (null != dataRow)) 
				    {
					    parameterValue = GetParameterInsertValue(sourceColumn, mappings, dataRow, row.IsReadOnly);
                        if (null == parameterValue)
					    {
						    // for DefaultValue support, column must participate in Insert
					    }
						else if (System.Convert.IsDBNull(parameterValue) && !row.AllowDBNull)
						{					
							// A DBNull value for a column that does not allow nulls drops the
							// column from this statement. A null value, meaning a read-only
							// column, stays in the list.
							continue;
						}
				    }
    				

				    columns.Append(QuotedColumn(baseColumnName));
				    columns.Append(", ");

						// On DB2_390 servers the provider-type-25 column is written through the
						// ROWID cast template, using either the named parameter or a plain
						// placeholder.
						if (BigintColumn && connection.eServerType == DB2ServerTypes.DB2_390)
						{
							values.Append( string.Format(ValuesCastAsRID, (useColumnNamesForParameters ? "@" + baseColumnName : "?") ) );	
						}
						else
						{
						   values.Append(useColumnNamesForParameters ? "@" + baseColumnName + ", " : "?, ");
						}

				    // Parameters are reused by position; with column names they are named @COLUMN,
				    // otherwise @p1, @p2 and so on in statement order.
				    IDataParameter p = GetNextParameter(insertCmd, parameters);
				    if (!useColumnNamesForParameters)
				    {
					    p.ParameterName = "@p" + pcount.ToString();
				    }
				    else
				    {
					    p.ParameterName = "@" + baseColumnName;
				    }
				    p.Direction = ParameterDirection.Input;
				    p.SourceColumn = sourceColumn;
				    p.SourceVersion = DataRowVersion.Current;
				    p.Value = parameterValue;

				    if (p is DB2Parameter)
				    {
					    ApplyParameterInfo((DB2Parameter)p, pcount, row);
				    }

				    // A reused parameter is already in the collection, so only newly created ones
				    // are added.
				    if (!insertCmd.Parameters.Contains(p))
				    {
					    insertCmd.Parameters.Add(p);
				    }

				    ++parameters;
				    ++pcount;
			    }
			    }

			    // Remove the last comma of the values.
			    if (0 == parameters) 
			    {
				    // With no usable column the statement still names the first schema row's
				    // column, with VALUES ( 0 ) on IDS servers and VALUES ( default ) elsewhere.
				    // This needs dbSchemaRows[0] to be non-null.
				    columns.Append(QuotedColumn(dbSchemaRows[0].BaseColumnName));

				if (connection.eServerType == DB2ServerTypes.DB2_IDS)
				{
					columns.Append(" ) VALUES ( 0 )");
				}
				else
				{
					columns.Append(" ) VALUES ( default )");
				}
			    }
			    else
			    {
				    // Both builders end in ", ". For columns A and B, "INSERT INTO T ( A, B, " and
				    // " ) VALUES ( ?, ?, " are trimmed and joined into "INSERT INTO T ( A, B )
				    // VALUES ( ?, ? )".
				    values.Remove(values.Length - 2 , 2);
				    columns.Remove(columns.Length - 2 , 2);
					columns.Append(values);
					columns.Append(" )");
			    }

			    insertCmd.CommandText = columns.ToString();
			    // Drops parameters left over from an earlier, longer build of the same reused
			    // command.
			    RemoveExtraParameters(insertCmd, parameters);
			    insertCommand = insertCmd;
			    bInsertCmdRefreshRequired = false;
			    return insertCmd;
		    }

		    /// <summary>
		    /// This method updates the Insert command parameters with the new values
		    /// </summary>
		    /// <param name="mappings"></param>
		    /// <param name="dataRow"></param>
		    /// <param name="colsToInsert"></param>
		    /// <returns></returns>
            private IDbCommand BuildInsertParameterValues(DataTableMapping mappings, DataRow dataRow, int[] colsToInsert)
		    {
			    // Refills the cached insert command with this row's values without touching its
			    // SQL text, then returns it. It must apply the same column order and skip rules as
			    // BuildInsertCommand so parameter n still feeds placeholder n. With no cached
			    // command it falls back to a full build.
			    IDbCommand insertCmd = insertCommand;

			    int iArrayLength = 0;
			    int parameters = 0;

			    // Tracing is skipped once the runtime is shutting down; hTraceOut is always 0 when
			    // passed to PDExit.
			    bool bTraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			    UInt64 hTraceOut = 0;
			    if (bTraceOn)
				    DB2Trace.PDEntry(TraceBuildInsertParameterValues);

                if (insertCmd != null)
                {
                    if (bTraceOn)
                        DB2Trace.PDData1(TraceBuildInsertParameterValues, 5u, 6u, 0, insertCmd.CommandText);

			    if (colsToInsert == null)
			    {
				    iArrayLength = this.dbSchemaRows.Length;
			    }
			    else
			    {
				    iArrayLength = colsToInsert.Length;
			    }

			    for (int i = 0; i < iArrayLength; ++i) 
			    {						
				    if (colsToInsert != null && colsToInsert[i] == -1)
						    continue;

				    DBSchemaRow row = dbSchemaRows [i];
				    if (null == row) 
				    {
					    continue;
				    }

				    string baseColumnName = row.BaseColumnName;
				    if (0 == baseColumnName.Length) 
				    {
					    continue;
				    }

				    //skip the auto-increment columns
                    if (!row.IsAutoIncrement && !row.IsReadOnly && !row.IsHidden && !row.IsExpression && !row.IsRowVersion || colsToInsert != null)
				    {				
					    bool bBigIntColumn = (row.ProviderType == 25);

					    if (colsToInsert == null && bBigIntColumn)			    
						    continue;							

					    object parameterValue = null;
    						
					    // Records will be non-null when used by the InsertRow
					    string sourceColumn  = sourceColumnNames[i];
					    // Unlike the full build, a null value for a read-only column is written
					    // into the parameter rather than leading to a default.
					    if ((null != mappings) && (null != dataRow)) 
					    {
						    parameterValue = GetParameterInsertValue(sourceColumn, mappings, dataRow, row.IsReadOnly);
						    if (Convert.IsDBNull(parameterValue) && !row.AllowDBNull)
						    {					
							    continue;
						    }
					    }

					    IDataParameter p = GetNextParameter(insertCmd, parameters);
					    
						p.Value = parameterValue;
					    if (bTraceOn)
						    DB2Trace.PDData4(TraceBuildInsertParameterValues, 10u, 6u, 0, sourceColumn,
							    6u, 0, p.ParameterName,
							    1u, 0, parameterValue,
							    13u, 0, (object)parameters);
					    parameters++;
				    }
			    }
                }
                else
                {
                    // No command has been built yet, so the full build runs and also creates the
                    // parameters.
                    insertCmd = BuildInsertCommand(mappings,dataRow, colsToInsert, false);
                }

                if (bTraceOn)
                    DB2Trace.PDExit(TraceBuildInsertParameterValues, 0, hTraceOut);

                return insertCmd;
            }

		    private IDbCommand BuildUpdateParameterValues(DataTableMapping mappings, DataRow dataRow)
		    {
			    // Refills the cached update command in the order BuildUpdateCommand added
			    // parameters: SET values first, then the row-version pair when one is found, then
			    // the WHERE values. Returns null when nothing in the row changed.
			    IDbCommand updateCmd = updateCommand;
    			
			    int parameters = 0;
			    int dataParms = 0;

			    bool bTraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			    UInt64 hTraceOut = 0;
			    if (bTraceOn)
				    DB2Trace.PDEntry(TraceBuildUpdateParameterValues);

			    if (updateCmd != null)
			    {
    				
				    if (bTraceOn)
					    DB2Trace.PDData1(TraceBuildUpdateParameterValues, 5u, 6u, 0, updateCmd.CommandText);  
    				
				    int iArrayLength = 0;
				    iArrayLength = this.dbSchemaRows.Length;

				    for (int i = 0; i < iArrayLength; ++i) 
				    {						
					    DBSchemaRow row = dbSchemaRows[i];
					    if ((null == row) || (0 == row.BaseColumnName.Length) || (ExcludeFromUpdateSet(row))) 
						    continue;

					    object parameterValue = null;

					   // Records will be non-null when used by the InsertRow
					    string sourceColumn  = sourceColumnNames[i];
					    if ((null != mappings) && (null != dataRow)) 
					    {
						    parameterValue = GetParameterUpdateValue(sourceColumn, mappings, dataRow, row.IsReadOnly);
						    // Null means a read-only column with a read-only DataColumn; such
						    // columns were also left out of the SET list, so no position is used
						    // here.
						    if (null == parameterValue)
						    {
							    continue;
						    } 
                            // dataParms counts SET values that are Unassigned, meaning the column
                            // did not change and the server keeps its stored value.
                            if (parameterValue == DB2Parameter.Unassigned)
                            {
                                dataParms++;
                            }
                            // Switching extended indicators on requires the command to be prepared
                            // again, so Prepared is cleared first.
                            if (parameterValue == DB2Parameter.Unassigned && !((DB2Command)updateCmd).EnableExtendedIndicators)
                            {
                                if (((DB2Command)updateCmd).Prepared)
                                {
                                    ((DB2Command)updateCmd).Prepared = false;
                                }
                                ((DB2Command)updateCmd).EnableExtendedIndicators = true;
                            }

						    IDataParameter p = GetNextParameter(updateCmd, parameters);
						    ((DB2Parameter)p).IsUnassigned = false;
						    p.Value = parameterValue;


						    if (bTraceOn)
							    DB2Trace.PDData4(TraceBuildUpdateParameterValues, 10u, 6u, 0, sourceColumn,
								    6u, 0, p.ParameterName,
								    1u, 0, parameterValue,
								    13u, 0, (object)parameters);
						    ++parameters;
					    }
				    }
				    // When every SET value is Unassigned, or there are no SET values, nothing
				    // changed and the method returns null so RowUpdating skips the row. For
				    // example, 4 SET parameters and 4 Unassigned values give null.
				    if (parameters != dataParms)
				    {
					    // This is where we employ the magic checks for the rid bit and the rowversion.
					    bool pkey = false;

					    // Extended properties stamped by an earlier full build mark the last two
					    // DataTable columns as the row version and row id pair. Their original
					    // values then fill the next two positions.
					    if (this._conflictOption == ConflictOption.CompareRowVersion)
					    {
						    if (dataRow != null)
						    {
							    if (dataRow.Table.Columns.Count >= 2)
							    {
								    // The pair is always taken from the last two DataTable
								    // columns, and the same indexes are used for
								    // sourceColumnNames.
								    int secondIndex = dataRow.Table.Columns.Count - 1;
								    int firstIndex = dataRow.Table.Columns.Count - 2;

								    DataColumn secondCol = dataRow.Table.Columns[secondIndex];
								    DataColumn firstCol = dataRow.Table.Columns[firstIndex];

								    if (((string)secondCol.ExtendedProperties["DB2NMPRIDBITCOL"] == "true" && (string)firstCol.ExtendedProperties["DB2NMPROWVERSION"] == "true")
									    || ((string)secondCol.ExtendedProperties["DB2NMPROWVERSION"] == "true" && (string)firstCol.ExtendedProperties["DB2NMPRIDBITCOL"] == "true"))
								    {
									    pkey = true;
									    object parameterValue = null;
									    string sourceColumn = sourceColumnNames[firstIndex];
									    if (null != mappings)
									    {
										    parameterValue = GetParameterValue(sourceColumn, mappings, dataRow, DataRowVersion.Original);
									    }
									    IDataParameter p = GetNextParameter(updateCmd, parameters);
									    p.Value = parameterValue;
									    if (bTraceOn)
										    DB2Trace.PDData4(TraceBuildUpdateParameterValues, 15u, 6u, 0, sourceColumn,
											    6u, 0, p.ParameterName,
											    1u, 0, parameterValue,
											    13u, 0, (object)parameters);
									    ++parameters;

									    parameterValue = null;
									    sourceColumn = sourceColumnNames[secondIndex];
									    if (null != mappings && null != dataRow)
									    {
										    parameterValue = GetParameterValue(sourceColumn, mappings, dataRow, DataRowVersion.Original);
									    }
									    p = GetNextParameter(updateCmd, parameters);
									    p.Value = parameterValue;
									    if (bTraceOn)
										    DB2Trace.PDData4(TraceBuildUpdateParameterValues, 15u, 6u, 0, sourceColumn,
											    6u, 0, p.ParameterName,
											    1u, 0, parameterValue,
											    13u, 0, (object)parameters);
									    parameters++;
								    }
							    }
						    }
					    }

					    // The WHERE loop applies the same filters as the full build; changing one
					    // without the other shifts every later parameter.
					    if (this._conflictOption == ConflictOption.CompareAllSearchableValues || !pkey)
					    {
						    // Now write out the wheres.
						    for (int i = 0; i < iArrayLength; ++i)
						    {
							    DBSchemaRow row = dbSchemaRows[i];
                                // A column whose data descriptor marks it as high precision is
                                // left out of the WHERE clause when the select uses
                                // FitHighPrecision with truncation.
                                bool bTruncateEnabled = GetColumnDDEntryChecked(adapter, i).IsHighPrecisionType;
                                bool bFitHType_WithTruncate = cachedSourceCmdFitHPType == CS_FitHighPrecisionType.WithTruncate;
								if ((null == row) || (0 == row.BaseColumnName.Length) || (row.OptLock != 0) || !this.IncludeForUpdateWhereClause(row, bTruncateEnabled, bFitHType_WithTruncate))
									continue;

							    object parameterValue = null;

							    // Records will be non-null when used by the InsertRow
							    string sourceColumn = sourceColumnNames[i];
							    if ((null != mappings) && (null != dataRow))
							    {
								    parameterValue = GetParameterValue(sourceColumn, mappings, dataRow, DataRowVersion.Original);
							    }

							    bool tempIsPKey = this.IsPKey(row);
							    // A key column fills one position. A nullable non-key column fills
							    // two, the null check and the value, and a non-nullable non-key
							    // column fills one, matching the placeholders the full build
							    // wrote.
							    if (tempIsPKey || row.AllowDBNull)
							    {
								    IDataParameter p = GetNextParameter(updateCmd, parameters);
								    p.Value = parameterValue;
								    if (bTraceOn)
									    DB2Trace.PDData4(TraceBuildUpdateParameterValues, 20u, 6u, 0, sourceColumn,
										    6u, 0, p.ParameterName,
										    1u, 0, parameterValue,
										    13u, 0, (object)parameters);
								    parameters++;
							    }
							    if (!tempIsPKey)
							    {
								    IDataParameter p = GetNextParameter(updateCmd, parameters);
								    p.Value = parameterValue;
								    if (bTraceOn)
									    DB2Trace.PDData4(TraceBuildUpdateParameterValues, 30u, 6u, 0, sourceColumn,
										    6u, 0, p.ParameterName,
										    1u, 0, parameterValue,
										    13u, 0, (object)parameters);
								    parameters++;
							    }
						    }
					    }
				    }
				    else
				    {
					    // nothing changed in this row
					    updateCmd = null;
				    }
			    }
			    else
			    {
				    updateCmd = BuildUpdateCommand(mappings, dataRow, false);
			    }

			    if (bTraceOn)
				    DB2Trace.PDExit(TraceBuildUpdateParameterValues, 0, hTraceOut);
			    return updateCmd;
		    }

		    private IDbCommand BuildUpdateCommand(DataTableMapping mappings, DataRow dataRow, bool useColumnNamesForParameters)
		    {
			    if (ADP.IsEmpty(quotedBaseTableName)) 
			    {
				    return null;
			    }
			    // Builds UPDATE table SET ... WHERE ( ... ) and its parameters and caches the
			    // result as updateCommand. Returns null when there is no table name or nothing to
			    // change, and throws for read-only tables or when no key or unique column is in
			    // the WHERE clause.
			    IDbCommand updateCmd = BuildNewCommand(updateCommand);

			    DB2Connection connection = (DB2Connection)updateCmd.Connection;

                // One exact IDS server version gets the no-null-check template; every other IDS
                // version uses the default. Non-IDS servers use WhereClause3 further down.
                string strWhereClause2p = WhereClause3ForIDS_Default;
                if (connection.eServerType == DB2ServerTypes.DB2_IDS && connection._dbcWrapper.ServerVersion == "11.10.0000")
                {
                    strWhereClause2p = WhereClause3ForIDS_NoNullCheck;
                }
                // parameters is 1-based: it feeds @pN names and GetNextParameter(parameters - 1).
                // setParms, dataParms and whereParms drive the checks at the end.
                int parameters = 1;
                int updatableCols = 0;
                int setParms = 0;
                int dataParms = 0;
                int whereParms = 0;

			    StringBuilder updateSQL = new StringBuilder();

			    updateSQL.Append("UPDATE ");
			    updateSQL.Append(QuotedBaseTableName);
			    updateSQL.Append(" SET ");
    			
			    int iArrayLength = 0;
			    iArrayLength = this.dbSchemaRows.Length;

			    for (int i = 0; i < iArrayLength; ++i) 
			    {						
				    DBSchemaRow row = dbSchemaRows[i];
				    // Auto-increment, read-only, row-version and hidden columns are never
				    // assigned.
				    if ((null == row) || (0 == row.BaseColumnName.Length) || (ExcludeFromUpdateSet(row))) 
					    continue;

				    updatableCols++;

				    object parameterValue = null;

				    // Records will be non-null when used by the InsertRow
				    string sourceColumn  = sourceColumnNames[i];
				    if ((null != mappings) && (null != dataRow)) 
				    {
					    parameterValue = GetParameterUpdateValue(sourceColumn, mappings, dataRow, row.IsReadOnly);
					    // Null means the value did not change on a server without extended
					    // indicators, or the column is read-only; either way it is left out of
					    // SET. A read-only column is also uncounted, so a table of only read-only
					    // columns throws later.
					    if (null == parameterValue)    
					    {
						    // unchanged read-only values are left out of the SET list
						    if (row.IsReadOnly)
						    {
							    updatableCols--;
						    }
						    continue;
					    }

                        // Unchanged columns on servers with extended indicators stay in SET with
                        // an Unassigned value, which keeps the statement shape the same for every
                        // row.
                        if (parameterValue == DB2Parameter.Unassigned)
                        {
						    dataParms++;
                        }
                        if (parameterValue == DB2Parameter.Unassigned && !((DB2Command)updateCmd).EnableExtendedIndicators)
                        {
                            if (((DB2Command)updateCmd).Prepared)
                            {
                                ((DB2Command)updateCmd).Prepared = false;
                            }
                            ((DB2Command)updateCmd).EnableExtendedIndicators = true;
                        }
				    }
    					
				    // A separator goes before every SET item except the first.
				    if (1 < parameters) 
				    {
					    updateSQL.Append (" , ");
				    }

				    updateSQL.Append(QuotedColumn(row.BaseColumnName));
				    updateSQL.Append(useColumnNamesForParameters ? " = @" + row.BaseColumnName : " = ?");

				    // Each SET parameter takes the next position, reads the Current row version
				    // and is named @COLUMN or @pN, where N is its 1-based position.
				    IDataParameter p = GetNextParameter(updateCmd, parameters-1);
				    ((DB2Parameter)p).IsUnassigned = false;

				    if (useColumnNamesForParameters)
				    {
					    p.ParameterName = "@" + row.BaseColumnName;
				    }
				    else
				    {
					    p.ParameterName = "@p" + parameters.ToString();
				    }
				    p.Direction = ParameterDirection.Input;
				    p.SourceColumn = sourceColumn;
				    p.SourceVersion = DataRowVersion.Current;
				    p.Value = parameterValue;
				    if (p is DB2Parameter)
					    ApplyParameterInfo((DB2Parameter)p, parameters, row);

				    if (!updateCmd.Parameters.Contains(p))
				    {
					    updateCmd.Parameters.Add(p);
				    }

				    ++parameters;
			    }
    			
			    // Counts the SET items; 0, or a count equal to dataParms, means nothing will
			    // really change.
			    setParms = parameters - 1;

                updateSQL.Append(" WHERE ( ");

                bool bRowVersionCol = false;

                // The row-version predicate is tried only under CompareRowVersion and when the
                // server reports OPT_LOCK support.
                if (this._conflictOption == ConflictOption.CompareRowVersion && connection.ServerSupports(DB2ServerFeatures.OPT_LOCK))
                {
                    bool ridFirst = false;
                    // Row id function name: RID on DB2_400 servers, RID_BIT on all others.
                    string ID_COL = "RID_BIT";
                    if (connection.eServerType == DB2ServerTypes.DB2_400)
                    {
                        ID_COL = "RID";
                    }


                    // An earlier build may have stamped the last two DataTable columns; their
                    // order decides whether the row change token or the row id comes first in the
                    // WHERE text.
                    if (dataRow != null)
                    { // Check for ROW_VERSION
                        if (dataRow.Table.Columns.Count >= 2)
                        {
                            int firstIndex = dataRow.Table.Columns.Count - 2;
                            int secondIndex = dataRow.Table.Columns.Count - 1;

                            DataColumn firstCol = dataRow.Table.Columns[firstIndex];
                            DataColumn secondCol = dataRow.Table.Columns[secondIndex];

                            if ((string)secondCol.ExtendedProperties["DB2NMPRIDBITCOL"] == "true" && (string)firstCol.ExtendedProperties["DB2NMPROWVERSION"] == "true")
                            {
                                bRowVersionCol = true;

                                //  ROW CHANGE TOKEN FOR SCHEMA.TAB = ? AND ID_COL ( SCHEMA.TAB ) = ?
                                updateSQL.Append("ROW CHANGE TOKEN FOR " + QuotedBaseTableName + " = " + (useColumnNamesForParameters ? "@Original_ROW_VERSION" : "?") + AndClause + ID_COL + "(" + QuotedBaseTableName + ") = " + (useColumnNamesForParameters ? "@Original_" + ID_COL + " " : "?"));

                                whereParms += 2;
                            }
                            else if ((string)secondCol.ExtendedProperties["DB2NMPROWVERSION"] == "true" && (string)firstCol.ExtendedProperties["DB2NMPRIDBITCOL"] == "true")
                            {
                                bRowVersionCol = true;
                                ridFirst = true;

                                updateSQL.Append(ID_COL + "(" + QuotedBaseTableName + ") = " + (useColumnNamesForParameters ? "@Original_" + ID_COL + " " : "?") + " AND ROW CHANGE TOKEN FOR " + QuotedBaseTableName + " = " + (useColumnNamesForParameters ? "@Original_ROW_VERSION" : "?"));
                                whereParms += 2;
                            }

                        }
                    }
                    // Without stamps, the last two schema rows must carry OptLock values 1 and 2
                    // in either order. When a row is given, its table must have as many columns as
                    // schema rows, and the two columns must pass ColumnIsRowVersion and
                    // ColumnIsRidBit.
                    if ((dataRow == null) || !bRowVersionCol) // RowVersion did not Match. Let us check the schema rows.
                    {
                        if (iArrayLength >= 2)
                        {
                            int firstIndex = iArrayLength - 2;
                            int secondIndex = iArrayLength - 1;

                            DBSchemaRow firstRow = dbSchemaRows[firstIndex];
                            DBSchemaRow secondRow = dbSchemaRows[secondIndex];

                            if ((secondRow != null) && secondRow.OptLock == 2 && firstRow != null && firstRow.OptLock == 1
                                && ((dataRow == null) || dataRow.Table.Columns.Count == iArrayLength && ColumnIsRowVersion(dataRow.Table.Columns[firstIndex]) && ColumnIsRidBit(dataRow.Table.Columns[secondIndex])))
                            {
                                bRowVersionCol = true;

                                //  ROW CHANGE TOKEN FOR SCHEMA.TAB = ? AND ID_COL ( SCHEMA.TAB ) = ?
                                updateSQL.Append("ROW CHANGE TOKEN FOR " + QuotedBaseTableName + " = " + (useColumnNamesForParameters ? "@Original_ROW_VERSION" : "?") + AndClause + ID_COL + "(" + QuotedBaseTableName + ") = " + (useColumnNamesForParameters ? "@Original_" + ID_COL + " " : "?"));

                                whereParms += 2;

                                if (dataRow != null)
                                {
                                    // Stamps the DataTable columns so the next build, and the
                                    // refill methods, recognize the pair straight from the
                                    // extended properties.
                                    dataRow.Table.Columns[secondIndex].ExtendedProperties["DB2NMPRIDBITCOL"] = "true";
                                    dataRow.Table.Columns[firstIndex].ExtendedProperties["DB2NMPROWVERSION"] = "true";
                                }


                            }
                            else if ((secondRow != null) && secondRow.OptLock == 1 && firstRow != null && firstRow.OptLock == 2
                                && ((dataRow == null) || dataRow.Table.Columns.Count == iArrayLength && ColumnIsRowVersion(dataRow.Table.Columns[secondIndex]) && ColumnIsRidBit(dataRow.Table.Columns[firstIndex])))
                            {

                                bRowVersionCol = true;
                                ridFirst = true;

                                updateSQL.Append(ID_COL + "(" + QuotedBaseTableName + ") = " + (useColumnNamesForParameters ? "@Original_" + ID_COL + " " : "?") + " AND ROW CHANGE TOKEN FOR " + QuotedBaseTableName + " = " + (useColumnNamesForParameters ? "@Original_ROW_VERSION" : "?"));

                                whereParms += 2;

                                if (dataRow != null)
                                {
                                    dataRow.Table.Columns[secondIndex].ExtendedProperties["DB2NMPROWVERSION"] = "true";
                                    dataRow.Table.Columns[firstIndex].ExtendedProperties["DB2NMPRIDBITCOL"] = "true";
                                }
                            }
                        }
                    }
                    // Adds the two original-value parameters for the pair in schema-row order,
                    // after the SET parameters. With column names they are renamed to
                    // Original_ROW_VERSION and Original_ plus the row id name to match the WHERE
                    // text.
                    if (bRowVersionCol)
                    {
                        if (iArrayLength >= 2)
                        {
                            int firstIndex = iArrayLength - 2;
                            int secondIndex = iArrayLength - 1;

                            DBSchemaRow firstRow = dbSchemaRows[firstIndex];
                            DBSchemaRow secondRow = dbSchemaRows[secondIndex];

                            object parameterValue = null;
                            string sourceColumn = sourceColumnNames[firstIndex];
                            if ((null != mappings) && (null != dataRow))
                            {
                                parameterValue = GetParameterValue(sourceColumn, mappings, dataRow, DataRowVersion.Original);
                            }

                            IDataParameter p = GetNextParameter(updateCmd, parameters - 1);
                            p.ParameterName = "@p" + parameters.ToString();
                            p.Direction = ParameterDirection.Input;
                            p.SourceColumn = sourceColumn;
                            p.SourceVersion = DataRowVersion.Original;
                            p.Value = parameterValue;
                            if (p is DB2Parameter)
                                ApplyParameterInfo((DB2Parameter)p, parameters, firstRow);

                            parameters++;
                            parameterValue = null;
                            sourceColumn = sourceColumnNames[secondIndex];
                            if ((null != mappings) && (null != dataRow))
                            {
                                parameterValue = GetParameterValue(sourceColumn, mappings, dataRow, DataRowVersion.Original);
                            }
                            IDataParameter p2 = GetNextParameter(updateCmd, parameters - 1);
                            p2.ParameterName = "@p" + parameters.ToString();
                            p2.Direction = ParameterDirection.Input;
                            p2.SourceColumn = sourceColumn;
                            p2.SourceVersion = DataRowVersion.Original;
                            p2.Value = parameterValue;
                            if (p2 is DB2Parameter)
                                ApplyParameterInfo((DB2Parameter)p2, parameters, secondRow);

                            parameters++;
                            if (useColumnNamesForParameters)
                            {
                                if (ridFirst)
                                {
                                    p.ParameterName = "Original_" + ID_COL;
                                    p2.ParameterName = "Original_ROW_VERSION";
                                }
                                else
                                {
                                    p.ParameterName = "Original_ROW_VERSION";
                                    p2.ParameterName = "Original_" + ID_COL;
                                }
                            }

                            if (!updateCmd.Parameters.Contains(p))
                            {
                                updateCmd.Parameters.Add(p);
                            }
                            if (!updateCmd.Parameters.Contains(p2))
                            {
                                updateCmd.Parameters.Add(p2);
                            }
                        }
                    }
                }


                // Searchable-value predicates are written under CompareAllSearchableValues, or
                // whenever no row-version pair was found; columns with an OptLock value are always
                // left out.
                if ((this._conflictOption == ConflictOption.CompareAllSearchableValues) || !bRowVersionCol)
                {
                    string clmn = "";
                    for (int i = 0; i < iArrayLength; ++i)
                    {
                        DBSchemaRow row = dbSchemaRows[i];
                        bool bTruncateEnabled = GetColumnDDEntryChecked(adapter, i).IsHighPrecisionType;
                        bool bFitHType_WithTruncate = cachedSourceCmdFitHPType == CS_FitHighPrecisionType.WithTruncate;
                        // Column selection is shared with BuildUpdateParameterValues; see
                        // IncludeForUpdateWhereClause for which columns qualify.
                        if (null == row || (0 == row.BaseColumnName.Length) || (0 != row.OptLock) || !IncludeForUpdateWhereClause(row, bTruncateEnabled ,bFitHType_WithTruncate))
                            continue;

                        updateSQL.Append(clmn);
                        clmn = AndClause;
                        object parameterValue = null;

                        // Records will be non-null when used by the InsertRow
                        string sourceColumn = sourceColumnNames[i];
                        if ((null != mappings) && (null != dataRow))
                        {
                            parameterValue = GetParameterValue(sourceColumn, mappings, dataRow, DataRowVersion.Original);                            
                        }

                        bool tempIsPKey = IsPKey(row);
                        string quotedColumn = QuotedColumn(row.BaseColumnName);
                        	
                        // Key columns compare directly. When the original key value is DBNull the
                        // text becomes COL IS NULL, but a parameter is still added at this
                        // position below.
                        if (tempIsPKey) 
                        {
							if (System.Convert.IsDBNull(parameterValue))
							{
									updateSQL.Append(string.Format(WhereClausepn, quotedColumn));
								}
								else
								{
									updateSQL.Append(string.Format( WhereClause2p, quotedColumn, (useColumnNamesForParameters ? "@Original_" + row.BaseColumnName : "?"))); 
								}
                        }
					else
					{
						// Predicate: COL = ? OR (COL IS NULL AND ? IS NULL)
						DB2Connection dcn = (DB2Connection)SourceCommand.Connection;
						// The CAST type name comes from the select command's data descriptor entry
						// for this position, converted through TypeMap with the schema row's size,
						// precision and scale.
						DDTypes dDTypeVar = (DDTypes)GetColumnDDEntryChecked(adapter, i).DDtype;
						string strTypeName = TypeMap.GetTypeName(TypeMap.FromDDType(dDTypeVar, (uint)(row.Size), dcn), row.Size, row.Precision, row.Scale);
						string sThreeParameters = useColumnNamesForParameters ? "@IsNull_" + row.BaseColumnName : "?";
						string sThreeParameters2 = useColumnNamesForParameters ? "@Original_" + row.BaseColumnName : "?";

						if (row.AllowDBNull)
						{
							// Nullable non-key columns use the IDS template on IDS servers and the
							// casting template elsewhere; both take the null-check placeholder and
							// then the value placeholder.
							updateSQL.Append( string.Format((dcn.eServerType == DB2ServerTypes.DB2_IDS ? strWhereClause2p : WhereClause3), quotedColumn, strTypeName, sThreeParameters, sThreeParameters2));
						}
						else 
						{
                            // Non-nullable non-key columns use a plain equality, except ROWID
                            // columns, which go through the server-dependent ROWID predicate.
                            if ((DB2Type)row.ProviderType != DB2Type.RowId)
                            {
						    updateSQL.Append(string.Format(WhereClause2p, quotedColumn, (useColumnNamesForParameters ? "@Original_" + row.BaseColumnName : "?")));
                            }
                            else
                            {
                                updateSQL.Append(GetRowIDWhereClause(row.BaseColumnName, useColumnNamesForParameters));
                            }
						}

					}
						// First parameter for key or nullable columns: @Original_COL for a key,
						// @IsNull_COL for a nullable column when column names are used, otherwise
						// @pN. Starting at parameters = 3, a nullable non-key column gets @p3 and
						// then @p4.
						if (tempIsPKey || row.AllowDBNull)
						{
							// a nullable column uses two parameters in the where clause:
							// the first one checks for null, the second one carries the value
							IDataParameter p = GetNextParameter(updateCmd, parameters-1);
							
							if (useColumnNamesForParameters && tempIsPKey)
							{
								p.ParameterName = "@Original_" + row.BaseColumnName;
							}
							else if(useColumnNamesForParameters)
							{
								p.ParameterName = "@IsNull_" + row.BaseColumnName;
							}
							else
							{
								p.ParameterName = "@p" + parameters.ToString();
							}
   							
							p.Direction = ParameterDirection.Input;
							p.SourceColumn = sourceColumn;
							p.SourceVersion = DataRowVersion.Original;
							p.Value = parameterValue;
							
							parameters++;
							if (p is DB2Parameter)
								ApplyParameterInfo((DB2Parameter)p, parameters, row);
				   
							if (!updateCmd.Parameters.Contains(p))
							{
								updateCmd.Parameters.Add(p);
							}


						}
						// Second parameter for non-key columns, carrying the same original value;
						// for a non-nullable non-key column it is the only one.
						if (!tempIsPKey)
						{	
							IDataParameter p = GetNextParameter(updateCmd, parameters-1);

							    if(useColumnNamesForParameters)
							    {
								p.ParameterName = "@Original_" + row.BaseColumnName;
							    }					
							    else
							    {
								p.ParameterName = "@p" + parameters.ToString();				
							    }
							p.Direction = ParameterDirection.Input;
							p.SourceColumn = sourceColumn;
							p.SourceVersion = DataRowVersion.Original;
							p.Value = parameterValue;
							parameters++;
							if (p is DB2Parameter)
								ApplyParameterInfo((DB2Parameter)p, parameters, row);
				   
							if (!updateCmd.Parameters.Contains(p))
							{
								updateCmd.Parameters.Add(p);
							}
				   
						}
						// Only key or unique columns count as identifying the row; a WHERE clause
						// made only of other columns still ends in DynamicSQLNoKeyInfo.
						if (IncrementUpdateWhereCount(row))
						{
							whereParms++;
						}
                        
                    }
                    }
			    updateSQL.Append(" )");
				// set the sql statement for update
				updateCmd.CommandText = updateSQL.ToString();
				 
				// Reduce the parameters down to the number of parameters we actually ended up using
				RemoveExtraParameters(updateCmd, parameters - 1);
				// The command is stored before the checks below throw. The refresh flag stays set
				// when no key predicate was found, so a later row rebuilds the command and fails
				// the same check.
				updateCommand = updateCmd; // updateCommand now belongs to us
				// Stays true when no identifying predicate was found, so every following row
				// rebuilds the command and throws again.
				bUpdateCmdRefreshRequired = (0 == whereParms);

			    // No column left to assign means the table is effectively read-only for updates.
			    if (0 == updatableCols)
			    {
				    throw ADP.DynamicSQLReadOnly("UpdateCommand");
			    }
			    // Returning null after the command is cached lets RowUpdating skip a row that
			    // changed nothing.
			    if (setParms == 0 || setParms == dataParms)
			    {
				    updateCmd = null;
			    }

			    // Throws even when the command above was nulled, so a table without key or unique
			    // information always fails here.
			    if (0 == whereParms)
			    {
				    throw ADP.DynamicSQLNoKeyInfo("UpdateCommand");
			    }
			    return updateCmd;
		    }

		    private IDbCommand BuildDeleteParameterValues(DataTableMapping mappings, DataRow dataRow)
		    {
			    // Refills the cached delete command in the order BuildDeleteCommand created it:
			    // the row-version pair first when stamped, then the WHERE values with one or two
			    // positions per column. Falls back to a full build when none is cached.
			    IDbCommand deleteCmd = deleteCommand;


			    int parameters = 0;											

			    bool bTraceOn = !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			    UInt64 hTraceOut = 0;
			    if (bTraceOn)
				    DB2Trace.PDEntry(TraceBuildDeleteParameterValues);

			    if (deleteCmd != null)  
			    {
				    if (bTraceOn)
					    DB2Trace.PDData1(TraceBuildDeleteParameterValues, 5u, 6u, 0, deleteCmd.CommandText);

				    bool pkey = false;


				    // The stamped last two DataTable columns supply their original values for the
				    // first two positions, in DataTable column order.
				    if (this._conflictOption == ConflictOption.CompareRowVersion)
				    {
					    if (dataRow != null)
					    {
						    if (dataRow.Table.Columns.Count >= 2)
						    {
							    int secondIndex = dataRow.Table.Columns.Count - 1;
							    int firstIndex = dataRow.Table.Columns.Count - 2;

							    DataColumn secondCol = dataRow.Table.Columns[secondIndex];
							    DataColumn firstCol = dataRow.Table.Columns[firstIndex];

							    if (((string)secondCol.ExtendedProperties["DB2NMPRIDBITCOL"] == "true" && (string)firstCol.ExtendedProperties["DB2NMPROWVERSION"] == "true")
								    || ((string)secondCol.ExtendedProperties["DB2NMPROWVERSION"] == "true" && (string)firstCol.ExtendedProperties["DB2NMPRIDBITCOL"] == "true"))
							    {
								    pkey = true;
								    object parameterValue = null;
								    string sourceColumn = sourceColumnNames[firstIndex];
								    if (null != mappings)
								    {
									    parameterValue = GetParameterValue(sourceColumn, mappings, dataRow, DataRowVersion.Original);
								    }
								    IDataParameter p = GetNextParameter(deleteCmd, parameters);
								    p.Value = parameterValue;
								    if (bTraceOn)
									    DB2Trace.PDData4(TraceBuildUpdateParameterValues, 15u, 6u, 0, sourceColumn,
										    6u, 0, p.ParameterName,
										    1u, 0, parameterValue,
										    13u, 0, (object)parameters);
								    ++parameters;

								    parameterValue = null;
								    sourceColumn = sourceColumnNames[secondIndex];
								    if (null != mappings && null != dataRow)
								    {
									    parameterValue = GetParameterValue(sourceColumn, mappings, dataRow, DataRowVersion.Original);
								    }
								    p = GetNextParameter(deleteCmd, parameters);
								    p.Value = parameterValue;
								    if (bTraceOn)
									    DB2Trace.PDData4(TraceBuildUpdateParameterValues, 15u, 6u, 0, sourceColumn,
										    6u, 0, p.ParameterName,
										    1u, 0, parameterValue,
										    13u, 0, (object)parameters);
								    parameters++;
							    }


						    }
					    }
				    }

				    // This is where we employ compareallsearchable values.
				    if (this._conflictOption == ConflictOption.CompareAllSearchableValues || !pkey)
				    {

					    int iArrayLength = 0;
					    iArrayLength = this.dbSchemaRows.Length;

					    for (int i = 0; i < iArrayLength; ++i)
					    {
						    DBSchemaRow row = dbSchemaRows[i];

						    object parameterValue = null;
						    // Records will be non-null when used by the InsertRow
						    string sourceColumn = sourceColumnNames[i];
						    // Columns with an OptLock value are skipped before any value is read,
						    // matching the full build's filter.
						    if ((null == row) || (row.OptLock != 0))
						    {
							    continue;
						    }
						    if ((null != mappings) && (null != dataRow))
						    {
							    parameterValue = GetParameterValue(sourceColumn, mappings, dataRow, DataRowVersion.Original);
						    }

						    bool bTruncateEnabled = GetColumnDDEntryChecked(adapter, i).IsHighPrecisionType;
						    bool bFitHType_WithTruncate = cachedSourceCmdFitHPType == CS_FitHighPrecisionType.WithTruncate;
						    if ((0 == row.BaseColumnName.Length) || !this.IncludeForDeleteWhereClause(row , bTruncateEnabled , bFitHType_WithTruncate))
						    {
							    continue;
						    }

						    // Same one-or-two position rule as the full build: key columns and
						    // nullable columns fill a first position, and non-key columns fill a
						    // second.
						    bool tempIsPKey = this.IsPKey(row);
						    // a nullable column uses two parameters in the where clause:
						    // the first one checks for null, the second one carries the value
						    if (tempIsPKey || row.AllowDBNull)
						    {
							    IDataParameter p = GetNextParameter(deleteCmd, parameters);
							    p.Value = parameterValue;
							    if (bTraceOn)
								    DB2Trace.PDData4(TraceBuildDeleteParameterValues, 10u, 6u, 0, sourceColumn,
									    6u, 0, p.ParameterName,
									    1u, 0, parameterValue,
									    13u, 0, (object)parameters);
							    parameters++;
						    }



						    if (!tempIsPKey)
						    {
							    IDataParameter p = GetNextParameter(deleteCmd, parameters);
							    p.Value = parameterValue;
							    if (bTraceOn)
								    DB2Trace.PDData4(TraceBuildDeleteParameterValues, 20u, 6u, 0, sourceColumn,
									    6u, 0, p.ParameterName,
									    1u, 0, parameterValue,
									    13u, 0, (object)parameters);
							    parameters++;
						    }
					    }
				    }
			    }
			    else
			    {
				    deleteCmd = BuildDeleteCommand(mappings, dataRow, false);
			    }

			    if (bTraceOn)
				    DB2Trace.PDExit(TraceBuildDeleteParameterValues, 0, hTraceOut);
			    return deleteCmd;
		    }

		    private bool ColumnIsRowVersion(DataColumn col)
		    {
			    // A row-version column must allow nulls and be read-only, typed long, with no
			    // MaxLength, not unique and not auto-increment.
			    if (!col.AllowDBNull || col.AutoIncrement || col.DataType != typeof(long) || col.MaxLength != -1 || !col.ReadOnly || col.Unique)
			    {
				    return false;
			    }
			    return true;
		    }

		    private bool ColumnIsRidBit(DataColumn col)
		    {
			    // Same shape test as ColumnIsRowVersion, except the type may be byte[] or long.
			    if (!col.AllowDBNull || col.AutoIncrement || (col.DataType != typeof(byte[]) && col.DataType != typeof(long)) || col.MaxLength != -1 || !col.ReadOnly || col.Unique)
			    {
				    return false;
			    }
			    return true;
		    }

		    private IDbCommand BuildDeleteCommand(DataTableMapping mappings, DataRow dataRow, bool useColumnNamesForParameters)
		    {
			    // Builds DELETE FROM table WHERE ( ... ) with the same predicate forms as the
			    // update builder, caches it as deleteCommand and throws when no key, unique or
			    // row-version predicate was written. Returns null when no table name is cached.
			    if (ADP.IsEmpty(quotedBaseTableName)) 
			    {
				    return null;
			    }
			    IDbCommand deleteCmd = BuildNewCommand(deleteCommand);
			    DB2Connection connection = (DB2Connection)deleteCmd.Connection;

                string strWhereClause2p = WhereClause3ForIDS_Default;
                if (connection.eServerType == DB2ServerTypes.DB2_IDS && connection._dbcWrapper.ServerVersion == "11.10.0000")
                {
                    strWhereClause2p = WhereClause3ForIDS_NoNullCheck;
                }
                
			    StringBuilder deleteSQL = new StringBuilder();
			    deleteSQL.Append("DELETE FROM  ");
			    deleteSQL.Append(QuotedBaseTableName);
			    deleteSQL.Append(" WHERE ( ");

			    int parameters = 1;
			    // primaryKeys counts identifying predicates: 2 for the row-version pair and 1 for
			    // each key or unique column; zero triggers the exception below.
			    int primaryKeys = 0;
			
			    string clmn = "";
                bool bRowVersionCol = false;

			    // Row-version detection mirrors BuildUpdateCommand: stamped DataTable columns
			    // first, then the OptLock values on the last two schema rows, stamping the columns
			    // on success.
			    if (this._conflictOption == ConflictOption.CompareRowVersion && connection.ServerSupports(DB2ServerFeatures.OPT_LOCK))
			    {
				    int iArrayLength = this.dbSchemaRows.Length;
                    bool ridFirst = false;
				    string ID_COL = "RID_BIT";
				    if (connection.eServerType == DB2ServerTypes.DB2_400)
				    {
					    ID_COL = "RID";
				    }
				    if (dataRow != null)
				    { // Check for ROW_VERSION.
					    if (dataRow.Table.Columns.Count >= 2)
					    {
						    int firstIndex = dataRow.Table.Columns.Count - 2;
						    int secondIndex = dataRow.Table.Columns.Count - 1;

						    DataColumn firstCol = dataRow.Table.Columns[firstIndex];
						    DataColumn secondCol = dataRow.Table.Columns[secondIndex];

						    if ((string)secondCol.ExtendedProperties["DB2NMPRIDBITCOL"] == "true" && (string)firstCol.ExtendedProperties["DB2NMPROWVERSION"] == "true")
						    {
							    bRowVersionCol = true;
							    //  ROW CHANGE TOKEN FOR SCHEMA.TAB = ? AND ID_COL ( SCHEMA.TAB ) = ?
							    deleteSQL.Append("ROW CHANGE TOKEN FOR " + QuotedBaseTableName + " = " + (useColumnNamesForParameters ? "@Original_ROW_VERSION" : "?") + AndClause + ID_COL + "(" + QuotedBaseTableName + ") = " + (useColumnNamesForParameters ? "@Original_" + ID_COL + " " : "?"));

                                primaryKeys += 2;
						    }
						    else if ((string)secondCol.ExtendedProperties["DB2NMPROWVERSION"] == "true" && (string)firstCol.ExtendedProperties["DB2NMPRIDBITCOL"] == "true")
                            {
							    bRowVersionCol = true;
                                ridFirst = true;

							    deleteSQL.Append(ID_COL + "(" + QuotedBaseTableName + ") = " + (useColumnNamesForParameters ? "@Original_" + ID_COL + " " : "?") + " AND ROW CHANGE TOKEN FOR " + QuotedBaseTableName + " = " + (useColumnNamesForParameters ? "@Original_ROW_VERSION" : "?"));

                                primaryKeys += 2;
						    }

					    }
				    }

				    if ((dataRow == null) || !bRowVersionCol) // RowVersion did not Match. Let us check the schema rows.
				    {
					    if (iArrayLength >= 2)
					    {
						    int firstIndex = iArrayLength - 2;
						    int secondIndex = iArrayLength - 1;

						    DBSchemaRow firstRow = dbSchemaRows[firstIndex];
						    DBSchemaRow secondRow = dbSchemaRows[secondIndex];

						    if ((secondRow != null) && secondRow.OptLock == 2 && firstRow != null && firstRow.OptLock == 1
							    && ((dataRow == null) || dataRow.Table.Columns.Count == iArrayLength && ColumnIsRowVersion(dataRow.Table.Columns[firstIndex]) && ColumnIsRidBit(dataRow.Table.Columns[secondIndex])))
						    {
							    bRowVersionCol = true;
							    //  ROW CHANGE TOKEN FOR SCHEMA.TAB = ? AND ID_COL ( SCHEMA.TAB ) = ?
							    deleteSQL.Append("ROW CHANGE TOKEN FOR " + QuotedBaseTableName + " = " + (useColumnNamesForParameters ? "@Original_ROW_VERSION" : "?") + AndClause + ID_COL + "(" + QuotedBaseTableName + ") = " + (useColumnNamesForParameters ? "@Original_" + ID_COL + " " : "?"));

                                primaryKeys += 2;

							    if (dataRow != null)
							    {
								    dataRow.Table.Columns[secondIndex].ExtendedProperties["DB2NMPRIDBITCOL"] = "true";
								    dataRow.Table.Columns[firstIndex].ExtendedProperties["DB2NMPROWVERSION"] = "true";
							    }

						    }
						    else if ((secondRow != null) && secondRow.OptLock == 1 && firstRow != null && firstRow.OptLock == 2
							    && ((dataRow == null) || dataRow.Table.Columns.Count == iArrayLength && ColumnIsRowVersion(dataRow.Table.Columns[secondIndex]) && ColumnIsRidBit(dataRow.Table.Columns[firstIndex])))
						    {

							    bRowVersionCol = true;
                                ridFirst = true;

							    deleteSQL.Append(ID_COL + "(" + QuotedBaseTableName + ") = " + (useColumnNamesForParameters ? "@Original_" + ID_COL + " " : "?") + " AND ROW CHANGE TOKEN FOR " + QuotedBaseTableName + " = " + (useColumnNamesForParameters ? "@Original_ROW_VERSION" : "?"));

                                primaryKeys += 2;

							    if (dataRow != null)
							    {
								    dataRow.Table.Columns[secondIndex].ExtendedProperties["DB2NMPROWVERSION"] = "true";
								    dataRow.Table.Columns[firstIndex].ExtendedProperties["DB2NMPRIDBITCOL"] = "true";
							    }
						    }
					    }
				    }
				    // The pair's parameters take positions 1 and 2, since no SET parameters come
				    // before them in a delete.
				    if (bRowVersionCol)
				    {
					    if (iArrayLength >= 2)
					    {
						    int firstIndex = iArrayLength - 2;
						    int secondIndex = iArrayLength - 1;

						    DBSchemaRow firstRow = dbSchemaRows[firstIndex];
						    DBSchemaRow secondRow = dbSchemaRows[secondIndex];

						    object parameterValue = null;
						    string sourceColumn = sourceColumnNames[firstIndex];
						    if ((null != mappings) && (null != dataRow))
						    {
							    parameterValue = GetParameterValue(sourceColumn, mappings, dataRow, DataRowVersion.Original);
						    }

						    IDataParameter p = GetNextParameter(deleteCmd, parameters - 1);
						    p.ParameterName = "@p" + parameters.ToString();
						    p.Direction = ParameterDirection.Input;
						    p.SourceColumn = sourceColumn;
						    p.SourceVersion = DataRowVersion.Original;
						    p.Value = parameterValue;
						    if (p is DB2Parameter)
							    ApplyParameterInfo((DB2Parameter)p, parameters, firstRow);

						    parameters++;
						    parameterValue = null;
						    sourceColumn = sourceColumnNames[secondIndex];
						    if ((null != mappings) && (null != dataRow))
						    {
							    parameterValue = GetParameterValue(sourceColumn, mappings, dataRow, DataRowVersion.Original);
						    }
						    IDataParameter p2 = GetNextParameter(deleteCmd, parameters - 1);
						    p2.ParameterName = "@p" + parameters.ToString();
						    p2.Direction = ParameterDirection.Input;
						    p2.SourceColumn = sourceColumn;
						    p2.SourceVersion = DataRowVersion.Original;
						    p2.Value = parameterValue;
						    if (p2 is DB2Parameter)
							    ApplyParameterInfo((DB2Parameter)p2, parameters, secondRow);

						    parameters++;
						    if (useColumnNamesForParameters)
						    {
							    if (ridFirst)
							    {
								    p.ParameterName = "Original_" + ID_COL;
								    p2.ParameterName = "Original_ROW_VERSION";
							    }
							    else
							    {
								    p.ParameterName = "Original_ROW_VERSION";
								    p2.ParameterName = "Original_" + ID_COL;
							    }
						    }

						    if (!deleteCmd.Parameters.Contains(p))
						    {
							    deleteCmd.Parameters.Add(p);
						    }
						    if (!deleteCmd.Parameters.Contains(p2))
						    {
							    deleteCmd.Parameters.Add(p2);
						    }
					    }
				    }
			    }
			

			    // Without a row-version pair, or under CompareAllSearchableValues, every
			    // qualifying column is added, joined by AND.
			    if ((this._conflictOption == ConflictOption.CompareAllSearchableValues) || !bRowVersionCol)
			    {
				    int iArrayLength = this.dbSchemaRows.Length;
				    for (int i = 0; i < iArrayLength; ++i) 
				    {						
					    DBSchemaRow row = dbSchemaRows [i];
					    // A null schema row passes this check and is skipped only after its value
					    // lookup, by the null test further down.
					    if (row != null)
					    {
						    if (row.OptLock != 0)
						    {
							    continue;
						    }
					    }
					    object parameterValue = null;
    						
					    // Records will be non-null when used by the InsertRow
					    string sourceColumn  = sourceColumnNames[i];
					    if ((null != mappings) && (null != dataRow)) 
					    {
						    parameterValue = GetParameterValue(sourceColumn, mappings, dataRow, DataRowVersion.Original);
					    }

                        bool bTruncateEnabled = GetColumnDDEntryChecked(adapter, i).IsHighPrecisionType;
                        bool bFitHType_WithTruncate = cachedSourceCmdFitHPType == CS_FitHighPrecisionType.WithTruncate;
                        // Column selection is shared with BuildDeleteParameterValues through
                        // IncludeForDeleteWhereClause.
                        if ((null == row) || (0 == row.BaseColumnName.Length) || !IncludeForDeleteWhereClause(row, bTruncateEnabled, bFitHType_WithTruncate)) 
                        {
                            continue; 
                        } 

					    deleteSQL.Append(clmn);
					    clmn = AndClause;

                        bool tempIsPKey = IsPKey(row);
                        string quotedColumn = QuotedColumn(row.BaseColumnName);

                        if (tempIsPKey)
                        {
							if (System.Convert.IsDBNull(parameterValue))
							{
                                deleteSQL.Append(string.Format(WhereClausepn, quotedColumn));
							}
							else
							{
								deleteSQL.Append(string.Format(WhereClause2p, quotedColumn, (useColumnNamesForParameters ? "@Original_" + row.BaseColumnName : "?")));
							}
						}
						else
						{
							// Predicate: COL = ? OR (COL IS NULL AND ? IS NULL)
							DB2Connection dcn = (DB2Connection)SourceCommand.Connection;
							DDTypes dDTypeVar = (DDTypes)GetColumnDDEntryChecked(adapter, i).DDtype;
							string strTypeName = TypeMap.GetTypeName(TypeMap.FromDDType(dDTypeVar, (uint)(row.Size), dcn), row.Size, row.Precision, row.Scale);
							string sThreeParameters = useColumnNamesForParameters ? "@IsNull_" + row.BaseColumnName : "?";
							string sThreeParameters2 = useColumnNamesForParameters ? "@Original_" + row.BaseColumnName : "?";
							if (row.AllowDBNull)
							{
								deleteSQL.Append(string.Format((dcn.eServerType == DB2ServerTypes.DB2_IDS ? strWhereClause2p : WhereClause3), quotedColumn, strTypeName, sThreeParameters, sThreeParameters2));
							}
                            else
                            {
                                if ((DB2Type)row.ProviderType != DB2Type.RowId)
                                {
                                    deleteSQL.Append(string.Format(WhereClause2p, quotedColumn, (useColumnNamesForParameters ? "@Original_" + row.BaseColumnName : "?")));
                                }
                                else
                                {
                                    deleteSQL.Append(GetRowIDWhereClause(row.BaseColumnName, useColumnNamesForParameters));
                                }
                            }

						}

                        // Naming and ordering match the update builder: @Original_COL for keys,
                        // @IsNull_COL then @Original_COL for nullable non-key columns, otherwise
                        // @pN.
                        if (tempIsPKey || row.AllowDBNull)
                        {
						    IDataParameter p = GetNextParameter(deleteCmd, parameters - 1);
						    if (useColumnNamesForParameters && tempIsPKey)
						    {
							    p.ParameterName = "@Original_" + row.BaseColumnName;
						    }
						    else if (useColumnNamesForParameters)
						    {
							    p.ParameterName = "@IsNull_" + row.BaseColumnName;
						    }
						    else
						    {
							    p.ParameterName = "@p" + parameters.ToString();
						    }
						    p.Direction = ParameterDirection.Input;
						    p.SourceColumn = sourceColumn;
						    p.SourceVersion = DataRowVersion.Original;
						    p.Value = parameterValue;	
						    parameters++;
						    if (p is DB2Parameter)
							    ApplyParameterInfo((DB2Parameter)p, parameters, row);

						    if (!deleteCmd.Parameters.Contains(p))
						    {
							    deleteCmd.Parameters.Add(p);
						    }
					    }

						if (!tempIsPKey)
                        {
						    IDataParameter p = GetNextParameter(deleteCmd, parameters - 1);

						    if (useColumnNamesForParameters)
						    {
							    p.ParameterName = "@Original_" + row.BaseColumnName;
						    }					
						    else
						    {
							    p.ParameterName = "@p" + parameters.ToString();				
						    }
						    p.Direction = ParameterDirection.Input;
						    p.SourceColumn = sourceColumn;
						    p.SourceVersion = DataRowVersion.Original;
						    p.Value = parameterValue;	
						    parameters++;
						    if (p is DB2Parameter)
							    ApplyParameterInfo((DB2Parameter)p, parameters, row);

						    if (!deleteCmd.Parameters.Contains(p))
						    {
							    deleteCmd.Parameters.Add(p);
						    }
                        }

					    // Only key or unique columns count toward primaryKeys.
					    if (IncrementDeleteWhereCount(row))
					    {
						    primaryKeys += 1;
					    }
                    }
                    }
			    deleteSQL.Append(" )");
			    deleteCmd.CommandText = deleteSQL.ToString();

			    // Reduce the parameters down to the number of parameters we actually ended up using
			    RemoveExtraParameters(deleteCmd, parameters - 1);
			    deleteCommand = deleteCmd; // deleteCommand now belongs to us
			    // Stays true when nothing identified the row, so the next row rebuilds and fails
			    // the same way.
			    bDeleteCmdRefreshRequired = (0 == primaryKeys);
			    
				if (0 == primaryKeys)
				{
                    throw ADP.DynamicSQLNoKeyInfo("DeleteCommand");                    
			    }

			    return deleteCmd;
		    }

		    internal DB2Command BuildXsrObjectIdCommand(string targetColumnName, DB2DataReader reader)
		    {
			    // Builds a SELECT XMLXSROBJECTID on the target column of the reader's single base
			    // table, filtered by the key columns' values in the reader's current row. Throws
			    // when there is no table information, a join, no key, or quote characters inside
			    // the table name.
			    DB2Connection connection = reader.Command.Connection;
			    DataTable     schemaTable;
                DB2Command xsrObjectCommand = reader.GetCachedXmlSchemaCommand();
                
                // A reader opened with KeyInfo already has key metadata; otherwise the query text
                // is run again schema-only with KeyInfo on the cached command.
                if (reader.IsBehavior(CommandBehavior.KeyInfo))
			    {
				    schemaTable = reader.GetSchemaTable();
			    }
			    else
			    {
				    xsrObjectCommand.CommandText = reader.Command.CommandText;
                    DB2DataReader newDataReader = xsrObjectCommand.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo);
                    schemaTable = newDataReader.GetSchemaTable();
                    newDataReader.Close();
			    }
			    if (schemaTable.Rows.Count == 0)
			    {
				    throw ADP.DynamicSQLNoTableInfo();
			    }

			    bool primaryKey = false;
			    string targetTableName = null;

				// The first row supplies the reference table, schema and catalog; the loop below
				// checks that every row has the same values.
				if ((schemaTable.Rows[0]["ColumnName"] == System.DBNull.Value) || 
					(schemaTable.Rows[0]["BaseCatalogName"] == System.DBNull.Value) ||
					(schemaTable.Rows[0]["BaseSchemaName"] == System.DBNull.Value) ||
					(schemaTable.Rows[0]["BaseTableName"] == System.DBNull.Value) ||
					(schemaTable.Rows[0]["BaseColumnName"] == System.DBNull.Value))
				{
					throw ADP.DynamicSQLNoTableInfo();
				}

				string baseCatalogName						= (string)schemaTable.Rows[0]["BaseCatalogName"];
				string baseSchemaName						= (string)schemaTable.Rows[0]["BaseSchemaName"];
				string baseTableName						= (string)schemaTable.Rows[0]["BaseTableName"];

			    // Every row must carry all five name fields. The table, schema and catalog must
			    // match the first row, ignoring case, or the query counts as a join.
			    for (int i = 0 ; i < schemaTable.Rows.Count ; i++)
			    {
					if ((schemaTable.Rows[i]["ColumnName"] == System.DBNull.Value) || 
						(schemaTable.Rows[i]["BaseCatalogName"] == System.DBNull.Value) ||
						(schemaTable.Rows[i]["BaseSchemaName"] == System.DBNull.Value) ||
						(schemaTable.Rows[i]["BaseTableName"] == System.DBNull.Value) ||
						(schemaTable.Rows[i]["BaseColumnName"] == System.DBNull.Value))
					{
						throw ADP.DynamicSQLNoTableInfo();
					}

					string columnName		= (string)schemaTable.Rows[i]["ColumnName"];
					string catalogName		= (string)schemaTable.Rows[i]["BaseCatalogName"];
					string schemaName		= (string)schemaTable.Rows[i]["BaseSchemaName"];
					string tableName		= (string)schemaTable.Rows[i]["BaseTableName"];
					string baseColumnName	= (string)schemaTable.Rows[i]["BaseColumnName"];

				    // primaryKey ends true if any column is a key.
				    if (!primaryKey)
				    {
					    primaryKey = (bool)schemaTable.Rows[i]["IsKey"];
				    }
				    // The target's table name comes from the column whose name matches, ignoring
				    // case; with no match it stays null and the method throws.
				    if (String.Compare(targetColumnName, columnName, StringComparison.OrdinalIgnoreCase) == 0)
				    {
					    targetTableName = tableName;
				    }
				    if ((String.Compare(baseTableName, tableName, StringComparison.OrdinalIgnoreCase) != 0) ||
						    (String.Compare(baseSchemaName, schemaName, StringComparison.OrdinalIgnoreCase) != 0) ||
						    (String.Compare(baseCatalogName, catalogName, StringComparison.OrdinalIgnoreCase) != 0))
				    {
					    throw ADP.DynamicSQLJoinUnsupported();
				    }
			    }

			    if ((null == targetTableName) || (0 == targetTableName.Length))
			    {
				    throw ADP.DynamicSQLNoTableInfo();
			    }
                if (!primaryKey)
                {
                    throw ADP.DynamicSQLNoKeyInfo("GetXsrObjectIdCommand");
                }

			    // Verify that quote prefix and suffix do not appear in name.
			    if (this.QuotePrefix.Length > 0 && targetTableName.IndexOf(this.QuotePrefix) != -1)
			    {
				    // Quote strings inside the table name would make the quoted name ambiguous, so
				    // they are rejected.
				    throw ADP.DynamicSQLNestedQuote(targetTableName, this.QuotePrefix);
			    }
			    if (this.QuoteSuffix.Length > 0 && targetTableName.IndexOf(this.QuoteSuffix) != -1)
			    {
				    throw ADP.DynamicSQLNestedQuote(targetTableName, this.QuoteSuffix);
			    }

			    //  build base table name.

			    StringBuilder bld = new StringBuilder();
			    // Unlike BuildInformation, this qualifies the table with catalog and schema
			    // whenever they are non-empty, each wrapped in the quote strings.
			    if (null != baseCatalogName && baseCatalogName.Length > 0) 
			    {
				    bld.Append(this.QuotePrefix);
				    bld.Append(baseCatalogName);
				    bld.Append(this.QuoteSuffix);
				    bld.Append(".");
			    }
			    if (null != baseSchemaName && baseSchemaName.Length > 0) 
			    {
				    bld.Append(this.QuotePrefix);
				    bld.Append(baseSchemaName);
				    bld.Append(this.QuoteSuffix);
				    bld.Append(".");
			    }
			    bld.Append(this.QuotePrefix);
			    bld.Append(targetTableName);
			    bld.Append(this.QuoteSuffix);
			    string baseTable = bld.ToString();

			    // Build SQL statement.

			    if (null == xsrObjectCommand)
			    {
				    // Without a cached schema command a new one is created on the reader's
				    // connection.
				    xsrObjectCommand = new DB2Command();
				    xsrObjectCommand.Connection = connection;
			    }
			    StringBuilder cmdText = new StringBuilder();
			    cmdText.Append("SELECT XMLXSROBJECTID( ");
			    cmdText.Append(this.QuotedColumn(targetColumnName));
			    cmdText.Append(" ) FROM ");
			    cmdText.Append( baseTable );

			    // where/join clause.

                cmdText.Append(" WHERE ");
			    cmdText.Append("( ");

			    // parameters numbers the @pN names from 1; whereParms is the 0-based position used
			    // to reuse existing parameters.
			    int     parameters = 1;                  // starts at 1 and increments
			    int     whereParms = 0;
			    string	wherePrefix = "";

			    for (int i = 0; i < schemaTable.Rows.Count; ++i) 
			    {
				    string columnName		    = (string)schemaTable.Rows[i]["ColumnName"];
					string catalogName			= (string)schemaTable.Rows[i]["BaseSchemaName"];
					string schemaName			= (string)schemaTable.Rows[i]["BaseSchemaName"];
					string tableName			= (string)schemaTable.Rows[i]["BaseTableName"];
				    string baseColumnName	    = (string)schemaTable.Rows[i]["BaseColumnName"];
				    bool   isKey			    = (bool)schemaTable.Rows[i]["IsKey"];
				    Int16  numericPrecision	    = (Int16)schemaTable.Rows[i]["NumericPrecision"];
				    Int16  numericScale			= (Int16)schemaTable.Rows[i]["NumericScale"];
				    DB2Type providerType		= (DB2Type)schemaTable.Rows[i]["ProviderType"];
				    int    columnSize			= (int)schemaTable.Rows[i]["ColumnSize"];
				    bool   isNullable			= (bool)schemaTable.Rows[i]["AllowDBNull"];

				    // only key columns take part in the filter
				    if ((null == baseColumnName) || (0 == baseColumnName.Length) || !isKey)
				    {
					    // Only key columns with a base column name take part in the filter.
					    continue;
				    }

				    // Get parameter value from reader.

				    object parameterValue = null;
				    // The filter value is read from the reader's current row by column name, so
				    // the reader must be positioned on a row.
				    int ordinal = reader.GetOrdinal(columnName);
				    if (!reader.IsDBNull(ordinal))
				    {
					    parameterValue = reader.GetValue(ordinal);
				    }

				    // Build filter expression.

				    cmdText.Append( wherePrefix );
				    wherePrefix = AndClause;
				    string column = this.QuotedColumn(baseColumnName);
				    if (Convert.IsDBNull(parameterValue))
				    {
					    cmdText.Append(string.Format(WhereClausepn, column));
				    }
				    else
				    {
					    cmdText.Append(string.Format(WhereClause2p, column, "?"));
				    }

				    // Create the parameter. Use information retrieved from the reader.

				    DB2Parameter parameter	= (DB2Parameter)GetNextParameter(xsrObjectCommand, (whereParms));
				    // Type, nullability, precision and scale come from the schema table rather
				    // than from DBSchemaRow.
				    parameter.ParameterName	= "@p" + parameters.ToString();
				    parameter.Direction		= ParameterDirection.Input;
				    parameter.Value			= parameterValue;
				    parameter.DB2Type		    = providerType;
				    parameter.IsNullable		= isNullable;
				    parameter.Precision		= (byte)numericPrecision;
				    parameter.Scale			= (byte)numericScale;
				    if (!xsrObjectCommand.Parameters.Contains(parameter))
				    {
					    xsrObjectCommand.Parameters.Add(parameter); 
				    }
				    ++parameters;
				    ++whereParms;
			    }
			    // No key column means the row cannot be identified, so no command is returned.
			    if (0 == whereParms)
			    {
				    throw ADP.DynamicSQLNoKeyInfo("GetXsrObjectIdCommand");
			    }
			    cmdText.Append(" )");
			    xsrObjectCommand.CommandText = cmdText.ToString();
			    return xsrObjectCommand;
		    }

		    /// <summary>
		    /// Columns excluded here are never assigned in UPDATE; BuildUpdateParameterValues uses
		    /// the same test to keep its positions aligned.
		    /// </summary>
		    private bool ExcludeFromUpdateSet(DBSchemaRow row)
		    {
			    return (row.IsAutoIncrement || row.IsReadOnly || row.IsRowVersion || row.IsHidden);
		    }

		    // bFitHighPrecision_WithTruncate - FitHighPrecision command with truncation enabled
		    // bHighPrecisionType - the column holds a high precision type that is truncated when fetched
		    private bool IncludeForUpdateWhereClause(DBSchemaRow row, bool bHighPrecisionType, bool bFitHighPrecision_WithTruncate)
		    {
			    // With UseRowVersionInUpdateWhereClause only row-version, key or unique columns
			    // qualify, and the truncation test below is skipped. Long, hidden, float and
			    // double columns never qualify.
			    if (IsBehavior(CommandBuilderBehavior.UseRowVersionInUpdateWhereClause))
			    {
				    return (
					    (row.IsRowVersion || row.IsKey || row.IsUnique) &&
					    (!row.IsLong && !row.IsHidden && row.DataType != typeof(float) && row.DataType != typeof(double)));
			    }
                else if((bFitHighPrecision_WithTruncate && bHighPrecisionType))
                {
                    // a truncated value would never match the stored value, so the column is left out of the where clause
                    return false;
                }

			    // Default rule: every column qualifies unless PrimaryKeyOnlyUpdateWhereClause is
			    // set, which then requires key or unique. Long, hidden, float and double columns
			    // and non-key row-version columns are excluded. A nullable non-key VARCHAR
			    // qualifies by default but not under PrimaryKeyOnly.
			    return ((IsNotBehavior(CommandBuilderBehavior.PrimaryKeyOnlyUpdateWhereClause) || row.IsKey || row.IsUnique) &&
				    (!row.IsLong && (row.IsKey || !row.IsRowVersion) && (!row.IsHidden && row.DataType != typeof(float) && row.DataType != typeof(double))));
		    }

        /// <summary>
        /// Delete counterpart of IncludeForUpdateWhereClause, with the same structure, driven by
        /// the delete behavior flags.
        /// </summary>
        private bool IncludeForDeleteWhereClause(DBSchemaRow row, bool bHighPrecisionType, bool bFitHighPrecision_WithTruncate)
        {
            if (IsBehavior(CommandBuilderBehavior.UseRowVersionInDeleteWhereClause))
            {
                return ((row.IsRowVersion || row.IsKey || row.IsUnique) &&
                    (!row.IsLong && !row.IsHidden && row.DataType != typeof(float) && row.DataType != typeof(double)));
            }
            else if ((bFitHighPrecision_WithTruncate && bHighPrecisionType))
            {
                // a truncated value would never match the stored value, so the column is left out of the where clause
                return false;
            }

            return ((IsNotBehavior(CommandBuilderBehavior.PrimaryKeyOnlyDeleteWhereClause) || row.IsKey || row.IsUnique) &&
                (!row.IsLong && (row.IsKey || !row.IsRowVersion) && (!row.IsHidden && row.DataType != typeof(float) && row.DataType != typeof(double))));
        }

		    /// <summary>
		    /// A key column gets a single placeholder in WHERE clauses; every other qualifying
		    /// column is non-key.
		    /// </summary>
		    private bool IsPKey(DBSchemaRow row)
		    {
			    return row.IsKey;
		    }


		    /// <summary>
		    /// Decides whether a WHERE column counts as identifying the row; only key or unique
		    /// columns do.
		    /// </summary>
		    private bool IncrementUpdateWhereCount(DBSchemaRow row)
		    {
			    return (row.IsKey || row.IsUnique);
		    }

		    private bool IncrementDeleteWhereCount(DBSchemaRow row)
		    {
			    return (row.IsKey || row.IsUnique); 
		    }

		    /// <summary>
		    /// Maps a schema column name to the DataTable column through the table mapping, using
		    /// the missing-mapping action set in BuildCache; a missing DataTable column raises an
		    /// error. An empty name gives null.
		    /// </summary>
		    private DataColumn GetParameterDataColumn(string columnName, DataTableMapping mappings, DataRow row)
		    {
                if (!ADP.IsEmpty(columnName))
                {

                    DataColumnMapping columnMapping = mappings.GetColumnMappingBySchemaAction(columnName, missingMapping);
                    if (null != columnMapping)
                    {
                        return columnMapping.GetDataColumnBySchemaAction(row.Table, null, MissingSchemaAction.Error);
                    }
                }
			    return null;
		    }

            /// <summary>
            /// Reads the requested version of the mapped column; null when the name is empty or the
            /// mapping lookup returns no DataColumn.
            /// </summary>
            private object GetParameterValue(string columnName, DataTableMapping mappings, DataRow row, DataRowVersion version)
            {
                DataColumn column = this.GetParameterDataColumn(columnName, mappings, row);
                if (null != column)
                {
                    return row[column, version];
                }
                return null;
            }

		    /// <summary>
		    /// Null means the column should take its default on insert; this happens only when both
		    /// the schema row and the DataColumn are read-only.
		    /// </summary>
		    private object GetParameterInsertValue(string columnName, DataTableMapping mappings, DataRow row, bool readOnly)
		    {
			    DataColumn column = GetParameterDataColumn(columnName, mappings, row);
			    if (null != column)
			    {
				    if (readOnly && column.ReadOnly) 
				    {
					    return null; // by design, if readOnly, than use default value when inserting
				    }
				    return row[column, DataRowVersion.Current];
			    }
			    return null;
		    }

            /// <summary>
            /// Returns the current value when it differs from the original. An unchanged value
            /// becomes Unassigned on servers with extended indicators and null otherwise; read-only
            /// columns always give null.
            /// </summary>
            private object GetParameterUpdateValue(string columnName, DataTableMapping mappings, DataRow row, bool readOnly)
            {
			    DataColumn column = GetParameterDataColumn(columnName, mappings, row);
			    if (null != column)
			    {
				    if (readOnly && column.ReadOnly) 
				    {
					    // by design, if readOnly, than use initial, don't differentiate
					    return null;
				    }

				    object currentValue   = row [column, DataRowVersion.Current];
				    object originalValue  = row [column, DataRowVersion.Original];

                    // Reference inequality alone is not enough for boxed values: two boxed 5s
                    // differ by reference but are equal, so they count as unchanged. Original 5
                    // with current 7 returns 7, and a null original returns the current value.
                    if ((originalValue != currentValue) && ((originalValue == null) || !originalValue.Equals(currentValue)))
                    {
                        return currentValue;
                    }
                    if (((DB2Command)SourceCommand).Connection.ServerSupports(DB2ServerFeatures.EXTENDED_INDICATORS))
                    {
                        return DB2Parameter.Unassigned;
                    }
			    }
			    return null;
		    }

		    /// <summary>
		    /// Returns the first delegate in the invocation list whose target is a CommandBuilder,
		    /// or null when there is none or the delegate is null.
		    /// </summary>
		    internal static Delegate FindBuilder(MulticastDelegate mcd)
		    {
			    if (null != mcd)
			    {
				    Delegate[] d = mcd.GetInvocationList();
				    for (int i = 0; i < d.Length; i++)
				    {
					    if (d[i].Target is CommandBuilder)
					    {
						    return d[i];
					    }
				    }
			    }
			    return null;
		    }

		    /// <summary>
		    /// Returns the existing parameter at a 0-based position so rebuilt commands keep their
		    /// parameter objects; past the end a new, unattached parameter is created, which the
		    /// caller must add.
		    /// </summary>
		    private static IDataParameter GetNextParameter(IDbCommand cmd, int pcount)
		    {
			    if (pcount < cmd.Parameters.Count)
			    {
				    IDataParameter p = (IDataParameter)cmd.Parameters[pcount];
				    return p;
			    }
			    return cmd.CreateParameter();
		    }

		    /// <summary>
		    /// Removes parameters from the end until exactly pcount remain; 5 parameters with
		    /// pcount 3 lose the last two.
		    /// </summary>
		    private static void RemoveExtraParameters(IDbCommand cmd, int pcount)
		    {
			    while (pcount < cmd.Parameters.Count)
			    {
				    cmd.Parameters.RemoveAt(cmd.Parameters.Count - 1);
			    }
		    }

		    // Returns the proper ROWID predicate.
		    private string GetRowIDWhereClause(string backendColumnName, bool useColumnNamesForParameters)
		    {
                // DB2_390 servers whose version string starts with 05, 06 or 07 get the plain
                // VARCHAR cast. Every other server, including non-390 types, gets the FOR BIT DATA
                // cast.
                DB2Connection dConnection = (DB2Connection)SourceCommand.Connection;
                if (dConnection.eServerType == DB2ServerTypes.DB2_390 && (dConnection._dbcWrapper.ServerVersion.StartsWith("05") || dConnection._dbcWrapper.ServerVersion.StartsWith("06") || dConnection._dbcWrapper.ServerVersion.StartsWith("07")))
                {
                    return string.Format(WhereClauseRID, QuotedColumn(backendColumnName), useColumnNamesForParameters ? "@Original_" + backendColumnName : "?");
			    }
                else
                {
                    return string.Format(WhereClauseRID_390V8, QuotedColumn(backendColumnName), useColumnNamesForParameters ? "@Original_" + backendColumnName : "?");
                }
		    }

		    // Returns the data descriptor entry of a column of the adapter's select command.
		    private DDEntry GetColumnDDEntryChecked(IDbDataAdapter adapter, int column)
            {
			    // Returns the select command's data descriptor entry for a schema row position.
			    // Throws InvalidOperation when the select command is missing, is not exactly a
			    // DB2Command, has no descriptor, or the position is out of range.
			    if (adapter.SelectCommand == null)
			    {
				    throw ADP.InvalidOperation();
			    }

			    if (adapter.SelectCommand.GetType() != typeof(DB2Command))
			    {
				    throw ADP.InvalidOperation();
			    }

			    DB2Command sourceCommand = (DB2Command)adapter.SelectCommand;

			    DB2DataDescriptor inputDataDescriptor = sourceCommand.ReaderColumnDDInfo;
			    if (inputDataDescriptor == null)
			    {
				    throw ADP.InvalidOperation();
			    }

			    if (column > inputDataDescriptor.numVals || column < 0)
			    {
				    throw ADP.InvalidOperation();
			    }

			    // Positions here are schema row positions, so the builders assume descriptor
			    // entries and schema rows follow the same column order.
			    return inputDataDescriptor[column];
		    }
	}
}
