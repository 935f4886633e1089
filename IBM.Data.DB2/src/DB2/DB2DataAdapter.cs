/*
 * Adapts between DataSets and the server through four commands: select for Fill and FillSchema,
 * and insert, update and delete for Update. Update runs row by row or, when UpdateBatchSize asks
 * for it, through a DB2CommandSet that InitializeBatching creates, AddToBatch fills, ExecuteBatch
 * runs and TerminateBatching disposes. OnRowUpdated moves errors from that set onto the row being
 * reported. If updating must stop, it clears the _bLockedbyUpdateBatch flag on every command's
 * connection before throwing; Dispose clears the same flags. ConflictOption and the SelectCommand
 * setter keep the select command's request for optimistic-lock columns in step, and Fill then tags
 * those columns in the filled table.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;

namespace IBM.Data.DB2
{
	/// <summary>
	/// The two attributes serve design tools only: one names the designer class, the other makes
	/// RowUpdated the default event. Neither changes behavior at run time.
	/// </summary>
	[Designer("IBM.Data.Tools.db2vcmui.gui.DB2DataAdapterDesigner, db2vcmui91, Version =9.1.0.0, Culture=neutral, PublicKeyToken=7c307b91aa13d208")]
	[DefaultEvent("RowUpdated")]
	public sealed class DB2DataAdapter : DbDataAdapter, IDbDataAdapter, IDataAdapter
	{
		/// <summary>
		/// The four command fields are internal, so other code in the assembly can read or replace
		/// them directly. A direct write to cmdSelect skips the SelectCommand setter, so
		/// RequestOptLockColumns is not updated.
		/// </summary>
		internal DB2Command			cmdSelect;
		internal DB2Command			cmdInsert;
		internal DB2Command			cmdUpdate;
		internal DB2Command			cmdDelete;
		/// <summary>
		/// Only SelectShape stores and returns this value; nothing else here reads it.
		/// </summary>
		string	_selectShape;
		/// <summary>
		/// This starts at 1, which DbDataAdapter treats as no batching, so each row is sent on its
		/// own. A value of 0 lets the base class choose the batch size, and values above 1 cap each
		/// batch at that many commands.
		/// </summary>
		internal int m_iUpdateBatchSize = 1;
		/// <summary>
		/// With this default the select command does not request lock columns; only
		/// CompareRowVersion turns that request on.
		/// </summary>
		private ConflictOption _conflictOption = ConflictOption.CompareAllSearchableValues;
		/// <summary>
		/// These objects are only keys into the inherited Events list; a new object per event keeps
		/// the two handler chains apart.
		/// </summary>
		static private readonly object EventRowUpdated = new object();
		static private readonly object EventRowUpdating = new object();

		/// <summary>
		/// This field is null outside a batched update. InitializeBatching replaces it with a new
		/// set, and TerminateBatching disposes it and resets it to null.
		/// </summary>
		DB2CommandSet m_commandSet = null;

		// constructors

		public DB2DataAdapter()
		:base()
		{
			// Every trace call in this class is guarded so it runs only while tracing is on, and
			// most guards also skip it once runtime shutdown has started. The guards never change
			// results. GC.SuppressFinalize means the finalizer will not call Dispose(false), so
			// lock flags are reset only when the adapter is disposed explicitly.
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_CTOR_ID);
			GC.SuppressFinalize(this);
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_CTOR_ID, 0);
		}

		/// <summary>
		/// The command is assigned through the property rather than the field, so
		/// RequestOptLockColumns is set from the current ConflictOption.
		/// </summary>
		public DB2DataAdapter(DB2Command selectCommand)
		:base()
		{
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_CTOR_ID2, DB2Trace.DataObjParam, selectCommand);
			GC.SuppressFinalize(this);
			this.SelectCommand = selectCommand;
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_CTOR_ID2, 0);
		}

		/// <summary>
		/// A new command is built over the caller's connection; the adapter does not open that
		/// connection here.
		/// </summary>
		public DB2DataAdapter(string selectCommandText, DB2Connection selectConnection)
		:base()
		{
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_CTOR_ID3, DB2Trace.DataObjParam, selectCommandText,  DB2Trace.DataObjParam, selectConnection);
			GC.SuppressFinalize(this);
			this.SelectCommand = new DB2Command(selectCommandText, selectConnection);
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_CTOR_ID3, 0);
		}

		/// <summary>
		/// A new connection is built from the string. Before the string is traced, the password is
		/// stripped from it so that it never reaches the trace.
		/// </summary>
		public DB2DataAdapter(string selectCommandText, string selectConnectionString)
		:base()
		{
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_CTOR_ID4, DB2Trace.DataObjParam, selectCommandText,  DB2Trace.DataObjParam, DB2Connection.RemoveConnectionStringPassword(selectConnectionString, true));
			GC.SuppressFinalize(this);
			this.SelectCommand = new DB2Command(selectCommandText, new DB2Connection(selectConnectionString));
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_CTOR_ID4, 0);
		}

		// public properties

		[Editor("IBM.Data.Tools.db2vcmui.gui.IBMVSDB2TblMappingEditor, db2vcmui91, Version =9.1.0.0, Culture=neutral, PublicKeyToken=7c307b91aa13d208", typeof(System.Drawing.Design.UITypeEditor))]
		public new DataTableMappingCollection TableMappings
		{
			// This property hides the base property with new only to attach the editor attribute;
			// it returns the base collection unchanged. The finally block writes the exit trace
			// even if the base getter throws.
			get
			{
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_TABLEMAPPINGS_GET_ID);
				DataTableMappingCollection returnValue = null;
				try{
				returnValue = base.TableMappings;
				}finally{if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_TABLEMAPPINGS_GET_ID, DB2Trace.DataObjParam, returnValue);}
				return returnValue;
			}		
		}

		/// <summary>
		/// Returns the connection of the first command that has one, checked in the order select,
		/// insert, update, delete. For example, with no select command and an insert command
		/// without a connection, the update command's connection is returned. It returns null when
		/// no command has a connection. Update and InitializeBatching use it to look at chaining
		/// state and server features.
		/// </summary>
		private DB2Connection Connection
		{
			get
			{
				if (cmdSelect != null && cmdSelect.Connection != null)
					return cmdSelect.Connection;
				else if (cmdInsert != null && cmdInsert.Connection != null)
					return cmdInsert.Connection;
				else if (cmdUpdate != null && cmdUpdate.Connection != null)
					return cmdUpdate.Connection;
				else if (cmdDelete != null && cmdDelete.Connection != null)
					return cmdDelete.Connection;
				else
					return null;
			}
		}

		/// <summary>
		/// This is plain storage: setting the property does not check the command's type,
		/// connection or text.
		/// </summary>
		[DB2Category("DataCategory_Update")]
		[DB2Description("DbDataAdapter_DeleteCommand")]
		[DefaultValue(null)]
		public DB2Command DeleteCommand
		{
			get {
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_DELETECOMMAND_GET_ID);
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_DELETECOMMAND_GET_ID, DB2Trace.DataObjParam, cmdDelete);
				return cmdDelete; 
			}
			set 
			{ 
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_DELETECOMMAND_SET_ID, DB2Trace.DataObjParam, value);
				cmdDelete = value;
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_DELETECOMMAND_SET_ID, 0);

			}
		}

		/// <summary>
		/// The interface getter returns the same field as DeleteCommand, typed as IDbCommand.
		/// </summary>
		IDbCommand IDbDataAdapter.DeleteCommand 
		{ 
			get {
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_DELETECOMMAND_GET_ID2);
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_DELETECOMMAND_GET_ID2, DB2Trace.DataObjParam, cmdDelete);
				return cmdDelete; 
			}
			set 
			{ 
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_DELETECOMMAND_SET_ID2, DB2Trace.DataObjParam, value);
				// The explicit interface setters cast to DB2Command. A command from another
				// provider raises InvalidCastException, while null passes through.
				this.DeleteCommand = (DB2Command)value; 
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_DELETECOMMAND_SET_ID2, 0);
			}
		}

		[DB2Category("DataCategory_Update")]
		[DB2Description("DbDataAdapter_InsertCommand")]
		[DefaultValue(null)]
		public DB2Command InsertCommand
		{
			get {
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_INSERTCOMMAND_GET_ID);
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_INSERTCOMMAND_GET_ID, DB2Trace.DataObjParam, cmdInsert);
				return cmdInsert; 
			}
			set 
			{ 
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_INSERTCOMMAND_SET_ID, DB2Trace.DataObjParam, value);
				cmdInsert = value;
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_INSERTCOMMAND_SET_ID, 0);
			}
		}

		/// <summary>
		/// This interface property follows the same pattern as DeleteCommand: the getter returns
		/// the field, and the setter casts to DB2Command and goes through the public property.
		/// </summary>
		IDbCommand IDbDataAdapter.InsertCommand 
		{ 
			get {
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_INSERTCOMMAND_GET_ID2);
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_INSERTCOMMAND_GET_ID2, DB2Trace.DataObjParam, cmdInsert);
				return cmdInsert; 
			}
			set 
			{ 
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_INSERTCOMMAND_SET_ID2, DB2Trace.DataObjParam, value);
				this.InsertCommand = (DB2Command)value; 
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_INSERTCOMMAND_SET_ID2, 0);
			}
		}

		/// <summary>
		/// The setter does more than store the command. It sets RequestOptLockColumns on the new
		/// command, so a command assigned after ConflictOption still asks for lock columns.
		/// </summary>
		[Category("Fill")]
		[DefaultValue(null)]
		[DB2Description("DbDataAdapter_SelectCommand")]
		public DB2Command SelectCommand
		{
			get {
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_SELECTCOMMAND_GET_ID);
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_SELECTCOMMAND_GET_ID, DB2Trace.DataObjParam, cmdSelect);
				return cmdSelect;
			}
			set 
			{ 
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_SELECTCOMMAND_SET_ID, DB2Trace.DataObjParam, value);
				cmdSelect = value;
				// A null command is stored as null, and the flag is not touched.
				if(cmdSelect != null)
				{
					cmdSelect.RequestOptLockColumns = _conflictOption == ConflictOption.CompareRowVersion;
				}
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_SELECTCOMMAND_SET_ID, 0);

			}
		}

		/// <summary>
		/// The setter goes through the public property, so the lock-column flag is synced for
		/// commands set through the interface as well.
		/// </summary>
		IDbCommand IDbDataAdapter.SelectCommand 
		{ 
			get {
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_SELECTCOMMAND_GET_ID2);
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_SELECTCOMMAND_GET_ID2, DB2Trace.DataObjParam, cmdSelect);
				return cmdSelect; 
			}
			set 
			{ 
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_SELECTCOMMAND_SET_ID2, DB2Trace.DataObjParam, value);
				this.SelectCommand = (DB2Command)value; 
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_SELECTCOMMAND_SET_ID2, 0);
			}
		}

		/// <summary>
		/// This property is plain storage, like InsertCommand and DeleteCommand.
		/// </summary>
		[DB2Category("DataCategory_Update"),
		DefaultValue(null),DB2Description("DbDataAdapter_UpdateCommand")]
		public DB2Command UpdateCommand
		{
			get {
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_UPDATECOMMAND_GET_ID);
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_UPDATECOMMAND_GET_ID, DB2Trace.DataObjParam, cmdUpdate);
				return cmdUpdate; 
			}
			set 
			{ 
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_UPDATECOMMAND_SET_ID, DB2Trace.DataObjParam, value);
				cmdUpdate = value;
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_UPDATECOMMAND_SET_ID, 0);
			}
		}

		IDbCommand IDbDataAdapter.UpdateCommand 
		{ 
			get { if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_UPDATECOMMAND_GET_ID2);if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_UPDATECOMMAND_GET_ID2, DB2Trace.DataObjParam, cmdUpdate); return cmdUpdate; }
			set { if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_UPDATECOMMAND_SET_ID2, DB2Trace.DataObjParam, value); this.UpdateCommand = (DB2Command)value; if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_UPDATECOMMAND_SET_ID2, 0);}
		}

		/// <summary>
		/// This property is only for design time: it is hidden from the property grid but
		/// serialized by the designer. At run time its value is only stored.
		/// </summary>
		[DesignOnly(true), 
		 Browsable(false), 
		 DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
		public string SelectShape
		{
			get { if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_SELECTSHAPE_GET_ID);if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_SELECTSHAPE_GET_ID, DB2Trace.DataObjParam, _selectShape); return _selectShape; }
			set { if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_SELECTSHAPE_SET_ID, DB2Trace.DataObjParam, value); _selectShape=value;if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_SELECTSHAPE_SET_ID, 0);}		
		}

		// internal properties
		internal ConflictOption ConflictOption
		{
			get
			{
				return _conflictOption;
			}
			// The flag is pushed both here and in the SelectCommand setter, so it stays correct
			// whichever of the two is set first. If SelectCommand is null, only the option is
			// stored.
			set
			{
				_conflictOption = value;				

				if(SelectCommand != null)
				{
					SelectCommand.RequestOptLockColumns = _conflictOption == ConflictOption.CompareRowVersion;
				}
			}
		}

		/// <summary>
		/// The getter returns the stored size, which the base Update reads to decide whether to
		/// batch.
		/// </summary>
		public override int UpdateBatchSize
		{
			get 
			{ 
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_UPDATEBATCH_SIZE_GET_ID);
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_UPDATEBATCH_SIZE_GET_ID, DB2Trace.IntParam, m_iUpdateBatchSize); 
				return m_iUpdateBatchSize; 
			}
			set 
			{ 
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_UPDATEBATCH_SIZE_SET_ID, DB2Trace.IntParam, value);
				// Zero and positive values are accepted. A negative value, such as -1, throws
				// before the field changes, so the previous size stays in effect.
				if(value >= 0)
				{
					m_iUpdateBatchSize = value;
				}
				else
				{
					throw ADP.ArgumentOutOfRange("Update Batch size:" + value);	
				}
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_UPDATEBATCH_SIZE_SET_ID, 0);
			}
		}

		// events
		public event DB2RowUpdatedEventHandler RowUpdated
		{ 
			// Handlers are kept in the inherited Events list under EventRowUpdated. OnRowUpdated
			// reads them from there and calls them only for DB2RowUpdatedEventArgs.
			add 
			{ 
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_ROWUPDATED_ADD_ID, DB2Trace.DataObjParam, value);
				Events.AddHandler(EventRowUpdated, value);
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_ROWUPDATED_ADD_ID, 0);
			}
			remove 
			{ 
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_ROWUPDATED_REMOVE_ID, DB2Trace.DataObjParam, value);
				Events.RemoveHandler(EventRowUpdated, value);
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_ROWUPDATED_REMOVE_ID, 0);
			}
		}

		/// <summary>
		/// Handlers are stored under EventRowUpdating and read back by OnRowUpdating.
		/// </summary>
		public event DB2RowUpdatingEventHandler RowUpdating
		{
			add 
			{ 
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_ROWUPDATING_ADD_ID, DB2Trace.DataObjParam, value);
				// The adjustment runs only when handlers already exist and the handler being added
				// has a CommandBuilder target. In that case, the delegate that
				// CommandBuilder.FindBuilder returns from the current chain is removed before the
				// new handler is added.
				DB2RowUpdatingEventHandler handler = (DB2RowUpdatingEventHandler)Events[EventRowUpdating];
				if((handler != null) && (value.Target is CommandBuilder))
				{		// MDAC 61525 
						// This snippet is introduced because of the way events works in c#
						// The handlers are kept in a linked list sorted by their assignment. Just as in Dynamic Array. 
						// Since Command Builder gets chained in a handler first it has to be removed, 
						// later after the user's handler (OleDbRowUpdatingEventHandel) has been added to handler list 
						// Command Builder Rebinds
					System.Delegate builder = CommandBuilder.FindBuilder(handler);
					if (builder != null)
					{
						Events.RemoveHandler(EventRowUpdating, builder);
					}
				}
				Events.AddHandler(EventRowUpdating, value);
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_ROWUPDATING_ADD_ID, 0);
			}
			// Removing a handler that was never added leaves the list unchanged.
			remove 
			{ 
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_ROWUPDATING_REMOVE_ID, DB2Trace.DataObjParam, value);
				Events.RemoveHandler(EventRowUpdating, value);
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_ROWUPDATING_REMOVE_ID, 0);
			}

		}

		// protected & internal methods
		override protected RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			// The DB2-specific event arguments are needed because OnRowUpdated and OnRowUpdating
			// call user handlers only for these types.
			return new DB2RowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
		}

		/// <summary>
		/// This returns the DB2-specific arguments for the same reason as CreateRowUpdatedEvent:
		/// OnRowUpdating calls handlers only for that type.
		/// </summary>
		override protected RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new DB2RowUpdatingEventArgs(dataRow, command, statementType, tableMapping);
		}

		/// <summary>
		/// Runs in three steps: pending batch errors are moved onto this event, user handlers run,
		/// and then an error may stop the update. Because handlers run after the error is attached,
		/// they can inspect the error or change Status before the check at the end.
		/// </summary>
		override protected void OnRowUpdated(RowUpdatedEventArgs value)
		{
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_ON_ROWUPDATED_ID);
			DB2RowUpdatedEventHandler handler = (DB2RowUpdatedEventHandler)Events[EventRowUpdated];

			if(m_commandSet != null)
			{
				// A stored batch error is attached only if the row has no error of its own. It is
				// cleared right after, so it is reported on exactly one row. For example, if the
				// set holds an exception and value.Errors is null, Errors receives it and Status
				// becomes ErrorsOccurred.
				if(m_commandSet._chainException != null && value.Errors == null)
				{
					if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PD(DB2_TRACE_ID.DB2_DATAADAPTER_ON_ROWUPDATED_ID, 1);
					value.Errors = m_commandSet._chainException;
					m_commandSet._chainException = null;
					value.Status = UpdateStatus.ErrorsOccurred;
				}
			}

			// User handlers are called only when the arguments are DB2-specific. Other argument
			// types skip the handlers, but error handling still applies.
			if((handler != null) && (value is DB2RowUpdatedEventArgs))
			{
				handler(this, (DB2RowUpdatedEventArgs)value);
			}

			// This applies only during a batched update with an error and ContinueUpdateOnError
			// false. Every command's connection is unlocked before throwing, because after the
			// throw nothing else here resets the flags until Dispose. Without a command set, the
			// error stays in value.Errors for the base class.
			if (m_commandSet != null && value.Errors != null && !ContinueUpdateOnError)
			{
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PD(DB2_TRACE_ID.DB2_DATAADAPTER_ON_ROWUPDATED_ID, 2);
				// Previous back to OFF
				if (cmdInsert != null && cmdInsert.Connection != null)
					cmdInsert.Connection._bLockedbyUpdateBatch = false;
				if (cmdUpdate != null && cmdUpdate.Connection != null)
					cmdUpdate.Connection._bLockedbyUpdateBatch = false;
				if (cmdDelete != null && cmdDelete.Connection != null)
					cmdDelete.Connection._bLockedbyUpdateBatch = false;
				if (cmdSelect != null && cmdSelect.Connection != null)
					cmdSelect.Connection._bLockedbyUpdateBatch = false;
				throw value.Errors;
			}
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_ON_ROWUPDATED_ID, 0);
		}

		/// <summary>
		/// Unlike OnRowUpdated, this method only passes DB2-specific arguments to the handlers; it
		/// has no batch or error handling.
		/// </summary>
		override protected void OnRowUpdating(RowUpdatingEventArgs value)
		{
			DB2RowUpdatingEventHandler handler = (DB2RowUpdatingEventHandler)Events[EventRowUpdating];
			if((handler != null) && (value is DB2RowUpdatingEventArgs))
			{
				handler(this, (DB2RowUpdatingEventArgs)value);
			}
		}

		/// <summary>
		/// The base fill runs first. When ConflictOption is CompareRowVersion, the last two columns
		/// of the table at the highest index in dataset.Tables are then tagged from the select
		/// command's column descriptor. The return value is the base row count, unchanged.
		/// </summary>
		public override int Fill(DataSet dataset)
		{
			int retVal;
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_FILL_DATASET_ID,  DB2Trace.DataObjParam, dataset);
			retVal = base.Fill(dataset);
			// The descriptor is expected to end with the two lock columns, which the select
			// command requested because the option set RequestOptLockColumns.
			if(ConflictOption == ConflictOption.CompareRowVersion)
			{
				// Retrieve DB2DataDescriptor from command and set Info in DataTable
				DB2DataDescriptor iDD = SelectCommand.ReaderColumnDDInfo;
				// Despite its name, firstTable is the table at index Count - 1, so it is the table
				// added last. Its last two columns line up with the descriptor's last two entries.
				DataTable firstTable = dataset.Tables[dataset.Tables.Count - 1];
				// Both orders of the two lock columns are accepted. For example, if the final
				// descriptor entry is RID and the one before it is TOKEN, the last column gets
				// DB2NMPRIDBITCOL and the one before it gets DB2NMPROWVERSION. Any other pair of
				// entries leaves both columns untagged.
				if(iDD[iDD.numVals - 1].OptLock == DB2DataDescriptor.SQLDDEXT_OPT_LCK_RID
					&& iDD[iDD.numVals - 2].OptLock == DB2DataDescriptor.SQLDDEXT_OPT_LCK_TOKEN)
				{
					//	IDS 11.5 xC6
					firstTable.Columns[firstTable.Columns.Count - 1].ExtendedProperties["DB2NMPRIDBITCOL"] = "true";
					firstTable.Columns[firstTable.Columns.Count - 2].ExtendedProperties["DB2NMPROWVERSION"] = "true";
				}
				else if (iDD[iDD.numVals - 1].OptLock == DB2DataDescriptor.SQLDDEXT_OPT_LCK_TOKEN
					 && iDD[iDD.numVals - 2].OptLock == DB2DataDescriptor.SQLDDEXT_OPT_LCK_RID)
				{
					//	IDS 11.5 xC5
					firstTable.Columns[firstTable.Columns.Count - 1].ExtendedProperties["DB2NMPROWVERSION"] = "true";
					firstTable.Columns[firstTable.Columns.Count - 2].ExtendedProperties["DB2NMPRIDBITCOL"] = "true";
				}
				
			}
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_FILL_DATASET_ID, retVal);
			return retVal;
		}
		/// <summary>
		/// This overload, which fills from an existing reader, tags the columns in the same way. It
		/// reads the descriptor from SelectCommand, not from dataReader.
		/// </summary>
		override protected int Fill(DataSet dataset, string srcTable, IDataReader dataReader, int startRecord, int maxRecords)
		{
			int retVal;
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_FILL_DATASET_ID2, DB2Trace.DataObjParam, dataset, DB2Trace.StrParam, srcTable, DB2Trace.DataObjParam, dataReader, DB2Trace.IntParam, startRecord, DB2Trace.IntParam, maxRecords);
			retVal = base.Fill(dataset, srcTable, dataReader, startRecord, maxRecords);
			if(ConflictOption == ConflictOption.CompareRowVersion)
			{
				// Retrieve DB2DataDescriptor from command and set Info in DataTable
				DB2DataDescriptor iDD = SelectCommand.ReaderColumnDDInfo;
				DataTable firstTable = dataset.Tables[dataset.Tables.Count - 1];
				if(iDD[iDD.numVals - 1].OptLock == DB2DataDescriptor.SQLDDEXT_OPT_LCK_RID
					&& iDD[iDD.numVals - 2].OptLock == DB2DataDescriptor.SQLDDEXT_OPT_LCK_TOKEN)
				{
					//	IDS 11.5 xC6
					firstTable.Columns[firstTable.Columns.Count - 1].ExtendedProperties["DB2NMPRIDBITCOL"] = "true";
					firstTable.Columns[firstTable.Columns.Count - 2].ExtendedProperties["DB2NMPROWVERSION"] = "true";
				}
				else if (iDD[iDD.numVals - 1].OptLock == DB2DataDescriptor.SQLDDEXT_OPT_LCK_TOKEN
					&& iDD[iDD.numVals - 2].OptLock == DB2DataDescriptor.SQLDDEXT_OPT_LCK_RID)
				{
					//	IDS 11.5 xC5
					firstTable.Columns[firstTable.Columns.Count - 1].ExtendedProperties["DB2NMPROWVERSION"] = "true";
					firstTable.Columns[firstTable.Columns.Count - 2].ExtendedProperties["DB2NMPRIDBITCOL"] = "true";
				}
			}
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_FILL_DATASET_ID2, retVal);
			return retVal;
		}

		/// <summary>
		/// Builds table schemas without rows. Commands that are not stored procedures use the base
		/// implementation. Stored procedures also use the base implementation unless design tools
		/// have flagged the connection pool. In that case, a tools method is invoked by reflection
		/// to derive the result sets, and the tables it returns are moved into the caller's
		/// DataSet.
		/// </summary>
		override public DataTable[] FillSchema(DataSet dataset, SchemaType schematype)
		{
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_FILL_SCHEMA_ID, DB2Trace.DataObjParam, dataset, DB2Trace.DataObjParam, schematype);
			DataTable[] dataTableArr = null;

			if (DB2Trace.IsTraceOn()) DB2Trace.PDData(DB2_TRACE_ID.DB2_DATAADAPTER_FILL_SCHEMA_ID,
				DB2Trace.DataObjParam, this.SelectCommand);
			if(SelectCommand == null)
			{
				ADP.TraceException(new Exception("DB2DataAdapter.SelectCommand cannot be null"));
			}

			if (DB2Trace.IsTraceOn()) DB2Trace.PDData(DB2_TRACE_ID.DB2_DATAADAPTER_FILL_SCHEMA_ID,
				DB2Trace.DataObjParam, this.SelectCommand.Connection);
			if (SelectCommand.Connection == null)
			{
				ADP.TraceException(new Exception("DB2DataAdapter.SelectCommand.Connection cannot be null"));
			}

			// Text and TableDirect commands go straight to the base implementation, whatever the
			// tools flag says.
			if (SelectCommand.CommandType != CommandType.StoredProcedure)
			{
				dataTableArr = base.FillSchema(dataset, schematype);
			}
			else
			{
				if (DB2Trace.IsTraceOn()) DB2Trace.PD(DB2_TRACE_ID.DB2_DATAADAPTER_FILL_SCHEMA_ID, 2);
				object o = null; 
				// Only the value 1 selects the tools path; any other value uses the base
				// implementation.
				bool running_in_designer = (DB2ConnPool._iIsCalledbyTools == 1);
				if (!running_in_designer)
				{
					// It's not necessary to go far.
					dataTableArr = base.FillSchema(dataset, schematype);
				}
				else
				{
					if (DB2Trace.IsTraceOn()) DB2Trace.PD(DB2_TRACE_ID.DB2_DATAADAPTER_FILL_SCHEMA_ID, 4);
					// Get the metadate from the tools right here!
					try
					{
						if (DB2Trace.IsTraceOn()) DB2Trace.PDData(DB2_TRACE_ID.DB2_DATAADAPTER_FILL_SCHEMA_ID,
							DB2Trace.DataObjParam, DB2ConnPool._ToolsProviderFactoryType,
							DB2Trace.DataObjParam, DB2ConnPool._ToolsProviderFactoryObject);
						// The tools method receives two arguments: the provider namespace name and
						// the select command itself.
						Object[] Object_args = new Object[2];
						Object_args[0] = "IBM.Data.DB2";
						Object_args[1] = SelectCommand;
					
						if (DB2Trace.IsTraceOn()) DB2Trace.PDData(DB2_TRACE_ID.DB2_DATAADAPTER_FILL_SCHEMA_ID,
							DB2Trace.StrParam, "PROBE ONLY");
						// InvokeMember needs both: the type to find the method on, and the object
						// to call it on. If either is missing, o stays null.
						if(null != DB2ConnPool._ToolsProviderFactoryType &&  null != DB2ConnPool._ToolsProviderFactoryObject)
						{
							o = DB2ConnPool._ToolsProviderFactoryType.InvokeMember(
								DB2ConnPool._ToolsDeriveResultSetsMethodName,
								System.Reflection.BindingFlags.InvokeMethod,
								null,
								DB2ConnPool._ToolsProviderFactoryObject,
								Object_args);
						}
						else
						{
							if(null == DB2ConnPool._ToolsProviderFactoryType)
							{
								ADP.TraceException(new Exception("Connection._ToolsProviderFactoryType is null"));
							}
							else
							{
								ADP.TraceException(new Exception("Connection._ToolsProviderFactoryObject is null"));			
							}
						}

					}
					catch (Exception e)
					{
						// Any exception from the reflective call is traced here rather than
						// rethrown directly, and o keeps its last value, null if the call never
						// returned.
						if (DB2Trace.IsTraceOn()) DB2Trace.PDData(DB2_TRACE_ID.DB2_DATAADAPTER_FILL_SCHEMA_ID,
							DB2Trace.StrParam, e.ToString());
						ADP.TraceException(e);
					}

					// The as cast gives null both for a null result and for a result that is not a
					// DataSet, so both cases end in the else branch.
					DataSet ds = o as DataSet;
					if (DB2Trace.IsTraceOn()) DB2Trace.PDData(DB2_TRACE_ID.DB2_DATAADAPTER_FILL_SCHEMA_ID,
						DB2Trace.DataObjParam, ds);

					if (ds != null)
					{
						if (DB2Trace.IsTraceOn()) DB2Trace.PD(DB2_TRACE_ID.DB2_DATAADAPTER_FILL_SCHEMA_ID, 8);
						dataTableArr = new DataTable[ds.Tables.Count];
						// For a returned set holding tables A, B and C, pass 0 takes A and leaves
						// B and C, pass 1 takes B, and pass 2 takes C. The array and the caller's
						// DataSet keep the tools' order.
						for (int i=0; i<dataTableArr.Length; i++)
						{
							// Move the datatable back to .net side.
							dataTableArr[i] = ds.Tables[0];
							// A DataTable can belong to only one DataSet, so each table is removed
							// from the tool's set before being added to the caller's. Removing
							// shifts ds.Tables, so the first remaining table is taken each time,
							// and dataTableArr keeps its own reference.
							ds.Tables.Remove(dataTableArr[i]);

							// NOTE:dataTable needs to belong to a DataSet, unless we remove the table when we are done with it.
							dataset.Tables.Add(dataTableArr[i]);
						}
					}
					else
					{
						ADP.TraceException(new Exception("Return value from Tools is not a DataSet object!!!"));
					}
				}
			}

			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_FILL_SCHEMA_ID, DB2Trace.DataObjParam, dataTableArr);
			return dataTableArr;
		}

		// public methods
		public override int Update(DataSet dataset)
		{
			// The update is refused before any row is touched if chaining is already active on the
			// connection that Connection picks. Only that one connection is checked here;
			// InitializeBatching checks each modifying command's connection.
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_UPDATE_ID, DB2Trace.DataObjParam, dataset);
			int iRetVal = 0;
			if(Connection != null && Connection._bChainStarted == true)
			{
				throw ADP.UpdateNotSupportedWhenChainingOn();
			}
			// The base Update drives the row loop and calls the batching overrides below when
			// UpdateBatchSize is not 1.
			iRetVal = base.Update(dataset);
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_UPDATE_ID, iRetVal);
			return iRetVal;
		}

		/// <summary>
		/// This method adds tracing and returns the base result unchanged.
		/// </summary>
		override public IDataParameter[] GetFillParameters()
		{
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_GET_FILLPARAMETER_SIZE_ID);
			IDataParameter[] os;
			os = base.GetFillParameters();
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_GET_FILLPARAMETER_SIZE_ID, DB2Trace.DataObjParam, os);
			return os;

		}

		/// <summary>
		/// This method adds tracing and returns a new collection from the base class unchanged.
		/// </summary>
		protected override DataTableMappingCollection CreateTableMappings()
		{
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_CREATE_TABLEMAPPINGS_ID);
			DataTableMappingCollection retVal;
			retVal = base.CreateTableMappings();
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_CREATE_TABLEMAPPINGS_ID, 0);
			return retVal;

		}

		/// <summary>
		/// The order is fixed: first every command's connection is unlocked, then commands are
		/// disposed, then the base class is disposed. Unlocking first means the flags are reset
		/// even for connections whose commands are not disposed.
		/// </summary>
		protected override void Dispose(bool bDisposing)
		{
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_DISPOSE_ID, DB2Trace.BooleanParam, bDisposing);

			// Restore the connections to its original state
			// if an updated operation error occurred, it has been locked until this method is called. So the connection is unlocked
			// This will never hang since it only occurs when the Adapter is being disposed.
			if (cmdInsert != null && cmdInsert.Connection != null)
				cmdInsert.Connection._bLockedbyUpdateBatch = false;
			if (cmdUpdate != null && cmdUpdate.Connection != null)
				cmdUpdate.Connection._bLockedbyUpdateBatch = false;
			if (cmdDelete != null && cmdDelete.Connection != null)
				cmdDelete.Connection._bLockedbyUpdateBatch = false;
			if (cmdSelect != null && cmdSelect.Connection != null)
				cmdSelect.Connection._bLockedbyUpdateBatch = false;


			// Only commands whose DisposeOnAdapterDisposeInternal is true are disposed, and their
			// fields are set to null. Other commands stay referenced and remain usable by their
			// owner.
			if (null != cmdInsert)
			{
				if ((true == cmdInsert.DisposeOnAdapterDisposeInternal))
				{
					cmdInsert.Dispose();
					cmdInsert = null;
				}
			}

			if (null != cmdDelete)
			{
				if ((true == cmdDelete.DisposeOnAdapterDisposeInternal))
				{
					cmdDelete.Dispose();
					cmdDelete = null;
				}
			}

			if (null != cmdUpdate)
			{
				if ((true == cmdUpdate.DisposeOnAdapterDisposeInternal))
				{
					cmdUpdate.Dispose();
					cmdUpdate = null;
				}
			}

			if (null != cmdSelect)
			{
				if ((true == cmdSelect.DisposeOnAdapterDisposeInternal))
				{
					cmdSelect.Dispose();
					cmdSelect = null;
				}
			}

			base.Dispose(bDisposing);
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_DISPOSE_ID, 0);
		}

		/// <summary>
		/// Runs before a batched update. It fails with NotSupported if the chosen connection's
		/// server lacks chaining; with no connection, that check is skipped. It fails if chaining
		/// is already active on the insert, update or delete connection. Otherwise it replaces any
		/// leftover command set with a new one bound to this adapter.
		/// </summary>
		protected override void InitializeBatching()
		{
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_INITIALIZE_BATCHING_ID);
			DB2Connection conn = this.Connection;
			if(conn != null)
			{
				// The feature is checked only on the connection that Connection returns, which is
				// usually the select command's connection.
				if(!conn.ServerSupports(DB2ServerFeatures.CHAINING))
				{
					throw ADP.NotSupported();
				}
			}

			// Check for Opened cursor!
			if (cmdInsert != null && cmdInsert.Connection != null )
			{
				if (cmdInsert.Connection._bChainStarted == true)
				{
					throw ADP.UpdateNotSupportedWhenChainingOn();
				}
			}

			if (cmdUpdate != null && cmdUpdate.Connection != null)
			{
				if (cmdUpdate.Connection._bChainStarted == true)
				{
					throw ADP.UpdateNotSupportedWhenChainingOn();
				}
			}

			if (cmdDelete != null && cmdDelete.Connection != null)
			{
				if (cmdDelete.Connection._bChainStarted == true)
				{
					throw ADP.UpdateNotSupportedWhenChainingOn();
				}
			}
			// A set left over from an earlier batch is disposed before the new one is created, so
			// only one set exists at a time.
			if(m_commandSet != null)
				m_commandSet.Dispose();
			m_commandSet = new DB2CommandSet(this);

			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_INITIALIZE_BATCHING_ID, 0);
		}

		/// <summary>
		/// Calling this when no set exists does nothing, so it is harmless to call it more than
		/// once.
		/// </summary>
		protected override void TerminateBatching()
		{
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_TERMINATE_BATCHING_ID);
			if(m_commandSet != null)
			{
				if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PD(DB2_TRACE_ID.DB2_DATAADAPTER_TERMINATE_BATCHING_ID, 1);
				m_commandSet.Dispose();
				m_commandSet = null;
			}

			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_TERMINATE_BATCHING_ID, 0);
		}

		/// <summary>
		/// Appends one modifying command to the open set and returns the value from Append. If the
		/// command is null or no set exists, the result is the current command count, or 0.
		/// Commands must be DB2Command instances, because of the casts.
		/// </summary>
		protected override int AddToBatch(IDbCommand command)
		{
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_ADD_TO_BATCH_ID, DB2Trace.DataObjParam, command);
			int retvalue = ((m_commandSet != null)? m_commandSet.CommandCount: 0);
			
			if (command != null)
			{
				if(DB2Trace.IsTraceOn())DB2Trace.PDData(DB2_TRACE_ID.DB2_DATAADAPTER_ADD_TO_BATCH_ID, DB2Trace.DataObjParam, command.Connection, DB2Trace.DataObjParam, m_commandSet);
                string t = ((DB2Command)command).AdjustedCommandText; 
				
				// 140532 - Ensure we are not sending CALLs to batching
                if ((command.CommandType != CommandType.Text) ||
                    (((DB2Command) command)._stmtType == DB2StmtType.Call))
				{
					// This check runs before anything is appended, so a rejected command leaves
					// the set as it was. Stored procedures and CALL statements go through the
					// non-batched path instead.
					throw ADP.InvalidCommandType(command.CommandType);
				}
				if (null != m_commandSet)
				{
					retvalue = m_commandSet.Append((DB2Command)command);
				}
				else
				{
					ADP.TraceException(new Exception ("Batch has not been initialized"));
				}
			}
			else
			{
				ADP.TraceException(new Exception ("Command Added to Batch cannot be null"));
			}
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_ADD_TO_BATCH_ID, DB2Trace.IntParam, retvalue);
			return retvalue;
		}

		/// <summary>
		/// Sends all commands in the set in one execution and returns the result of Execute. With
		/// no set, it returns 0.
		/// </summary>
		protected override int ExecuteBatch()
		{
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_EXECUTE_BATCH_ID);
			if(DB2Trace.IsTraceOn())DB2Trace.PDData(DB2_TRACE_ID.DB2_DATAADAPTER_EXECUTE_BATCH_ID, DB2Trace.DataObjParam, m_commandSet);
			int retvalue = 0;
			if (null != m_commandSet)
			{
				if(DB2Trace.IsTraceOn())DB2Trace.PDData(DB2_TRACE_ID.DB2_DATAADAPTER_EXECUTE_BATCH_ID, DB2Trace.IntParam, m_commandSet.CommandCount);
				retvalue = m_commandSet.Execute();
			}
			else
			{
				ADP.TraceException(new Exception ("Batch has not been initialized"));
			}
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_EXECUTE_BATCH_ID, retvalue);
			return retvalue;
		}

		/// <summary>
		/// This always throws NotSupported, so values can't be read back from individual batched
		/// commands. The exit trace is written first with status 0.
		/// </summary>
		protected override IDataParameter GetBatchedParameter(int commandIdentifier, int parameterIndex)
		{
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_GET_BATCHED_PARAMETER_ID);
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_GET_BATCHED_PARAMETER_ID, 0);
			throw ADP.NotSupported();
		}

		/// <summary>
		/// Empties the current set between batches but keeps the set itself. It is disposed only in
		/// TerminateBatching or the next InitializeBatching.
		/// </summary>
		protected override void ClearBatch()
		{
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDEntry(DB2_TRACE_ID.DB2_DATAADAPTER_CLEAR_BATCH_ID);
			m_commandSet.Clear();
			if(!Environment.HasShutdownStarted && DB2Trace.IsTraceOn())DB2Trace.PDExit(DB2_TRACE_ID.DB2_DATAADAPTER_CLEAR_BATCH_ID, 0);
		}
	}
}
