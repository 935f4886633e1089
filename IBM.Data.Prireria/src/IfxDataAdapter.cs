/*
 * Connects the DbDataAdapter Fill and Update machinery to the provider's own command, connection
 * and event-argument types. Four command fields back both the typed properties and the explicit
 * IDbDataAdapter properties. The conflict option decides whether the select command sets
 * RequestOptLockColumns and whether Fill marks the trailing row-version and row-id columns. During
 * a batched Update, the base class calls InitializeBatching, AddToBatch, ExecuteBatch, ClearBatch
 * and TerminateBatching, and all of them share m_commandSet. OnRowUpdated and Dispose reset the
 * _bLockedbyUpdateBatch flag on every command's connection.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;

namespace IBM.Data.Prireria
{
	/// <summary>
	/// The designer type is named only by a string, so it is loaded by design tools and not by
	/// ordinary code; DefaultEvent makes RowUpdated the event a designer opens by default.
	/// </summary>
	[Designer("IBM.Data.Tools.db2vcmui.gui.IfxDataAdapterDesigner, db2vcmui91, Version =9.1.0.0, Culture=neutral, PublicKeyToken=7c307b91aa13d208")]
	[DefaultEvent("RowUpdated")]
	public sealed class IfxDataAdapter : DbDataAdapter, IDbDataAdapter, IDataAdapter
	{
		/// <summary>
		/// These four fields are the shared storage for both the typed and the IDbDataAdapter
		/// properties; Connection, OnRowUpdated, Dispose and InitializeBatching read them directly
		/// rather than through the traced properties.
		/// </summary>
		internal IfxCommand			cmdSelect;
		internal IfxCommand			cmdInsert;
		internal IfxCommand			cmdUpdate;
		internal IfxCommand			cmdDelete;
		/// <summary>
		/// Only SelectShape reads or writes this value; nothing else in the class uses it.
		/// </summary>
		string	_selectShape;
		/// <summary>
		/// Starts at 1, which DbDataAdapter treats as one row per statement; the batching overrides
		/// below come into play when a caller picks another size.
		/// </summary>
		internal int m_iUpdateBatchSize = 1;
		/// <summary>
		/// With this default, RequestOptLockColumns stays false and Fill skips column marking until
		/// ConflictOption is set to CompareRowVersion.
		/// </summary>
		private ConflictOption _conflictOption = ConflictOption.CompareAllSearchableValues;
		/// <summary>
		/// Static identity objects used as keys into the component's Events list, so RowUpdated and
		/// RowUpdating handlers are kept apart in the same EventHandlerList.
		/// </summary>
		static private readonly object EventRowUpdated = new object();
		static private readonly object EventRowUpdating = new object();

		/// <summary>
		/// Set by InitializeBatching and reset to null by TerminateBatching; OnRowUpdated,
		/// AddToBatch and ExecuteBatch check it for null to tell whether a batch is in progress.
		/// </summary>
		IfxCommandSet m_commandSet = null;

		// constructors

		public IfxDataAdapter()
		:base()
		{
			// Each trace call checks HasShutdownStarted first, so no tracing is attempted once the
			// runtime has begun shutting down.
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_CTOR_ID);
			// With finalization suppressed, Dispose(false) never runs from the finalizer; the
			// lock-flag reset and command disposal happen only through an explicit Dispose.
			GC.SuppressFinalize(this);
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_CTOR_ID, 0);
		}

		/// <summary>
		/// Assigning through the SelectCommand property rather than the field sets
		/// RequestOptLockColumns from the current conflict option.
		/// </summary>
		public IfxDataAdapter(IfxCommand selectCommand)
		:base()
		{
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_CTOR_ID2, IfxTrace.DataObjParam, selectCommand);
			GC.SuppressFinalize(this);
			this.SelectCommand = selectCommand;
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_CTOR_ID2, 0);
		}

		/// <summary>
		/// The given connection is attached to the new command as is; this constructor does not
		/// open it.
		/// </summary>
		public IfxDataAdapter(string selectCommandText, IfxConnection selectConnection)
		:base()
		{
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_CTOR_ID3, IfxTrace.DataObjParam, selectCommandText,  IfxTrace.DataObjParam, selectConnection);
			GC.SuppressFinalize(this);
			this.SelectCommand = new IfxCommand(selectCommandText, selectConnection);
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_CTOR_ID3, 0);
		}

		/// <summary>
		/// The trace records a copy of the connection string passed through
		/// RemoveConnectionStringPassword, while the raw string goes to the new connection.
		/// </summary>
		public IfxDataAdapter(string selectCommandText, string selectConnectionString)
		:base()
		{
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_CTOR_ID4, IfxTrace.DataObjParam, selectCommandText,  IfxTrace.DataObjParam, IfxConnection.RemoveConnectionStringPassword(selectConnectionString, true));
			GC.SuppressFinalize(this);
			this.SelectCommand = new IfxCommand(selectCommandText, new IfxConnection(selectConnectionString));
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_CTOR_ID4, 0);
		}

		// public properties

		[Editor("IBM.Data.Tools.db2vcmui.gui.IBMVSIfxTblMappingEditor, db2vcmui91, Version =9.1.0.0, Culture=neutral, PublicKeyToken=7c307b91aa13d208", typeof(System.Drawing.Design.UITypeEditor))]
		public new DataTableMappingCollection TableMappings
		{
			// Hides the base property only to attach the mapping editor and tracing; returnValue
			// starts null, so if the base getter throws, the exit trace in finally records null.
			get
			{
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_TABLEMAPPINGS_GET_ID);
				DataTableMappingCollection returnValue = null;
				try{
				returnValue = base.TableMappings;
				}finally{if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_TABLEMAPPINGS_GET_ID, IfxTrace.DataObjParam, returnValue);}
				return returnValue;
			}		
		}

		/// <summary>
		/// Returns the first non-null connection, checking select, insert, update and delete in
		/// that order, or null if none. For example, a select command with no connection and an
		/// insert command with one yields the insert's connection for Update and
		/// InitializeBatching.
		/// </summary>
		private IfxConnection Connection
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

		[IfxCategory("DataCategory_Update")]
		[IfxDescription("DbDataAdapter_DeleteCommand")]
		[DefaultValue(null)]
		public IfxCommand DeleteCommand
		{
			// Plain field access: no validation, and null is accepted and stored.
			get {
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_DELETECOMMAND_GET_ID);
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_DELETECOMMAND_GET_ID, IfxTrace.DataObjParam, cmdDelete);
				return cmdDelete; 
			}
			set 
			{ 
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_DELETECOMMAND_SET_ID, IfxTrace.DataObjParam, value);
				cmdDelete = value;
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_DELETECOMMAND_SET_ID, 0);

			}
		}

		IDbCommand IDbDataAdapter.DeleteCommand 
		{ 
			// Returns the same field as the typed property, so both views always agree.
			get {
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_DELETECOMMAND_GET_ID2);
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_DELETECOMMAND_GET_ID2, IfxTrace.DataObjParam, cmdDelete);
				return cmdDelete; 
			}
			set 
			{ 
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_DELETECOMMAND_SET_ID2, IfxTrace.DataObjParam, value);
				// The cast means an IDbCommand of another provider type throws
				// InvalidCastException; null casts to null and clears the command.
				this.DeleteCommand = (IfxCommand)value; 
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_DELETECOMMAND_SET_ID2, 0);
			}
		}

		[IfxCategory("DataCategory_Update")]
		[IfxDescription("DbDataAdapter_InsertCommand")]
		[DefaultValue(null)]
		public IfxCommand InsertCommand
		{
			get {
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_INSERTCOMMAND_GET_ID);
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_INSERTCOMMAND_GET_ID, IfxTrace.DataObjParam, cmdInsert);
				// Returns the field directly; Update's base logic sees null here as no insert
				// command.
				return cmdInsert; 
			}
			set 
			{ 
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_INSERTCOMMAND_SET_ID, IfxTrace.DataObjParam, value);
				cmdInsert = value;
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_INSERTCOMMAND_SET_ID, 0);
			}
		}

		IDbCommand IDbDataAdapter.InsertCommand 
		{ 
			get {
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_INSERTCOMMAND_GET_ID2);
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_INSERTCOMMAND_GET_ID2, IfxTrace.DataObjParam, cmdInsert);
				return cmdInsert; 
			}
			set 
			{ 
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_INSERTCOMMAND_SET_ID2, IfxTrace.DataObjParam, value);
				// Same cast rule as the other interface setters: foreign command types throw, null
				// clears.
				this.InsertCommand = (IfxCommand)value; 
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_INSERTCOMMAND_SET_ID2, 0);
			}
		}

		[Category("Fill")]
		[DefaultValue(null)]
		[IfxDescription("DbDataAdapter_SelectCommand")]
		public IfxCommand SelectCommand
		{
			get {
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_SELECTCOMMAND_GET_ID);
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_SELECTCOMMAND_GET_ID, IfxTrace.DataObjParam, cmdSelect);
				return cmdSelect;
			}
			set 
			{ 
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_SELECTCOMMAND_SET_ID, IfxTrace.DataObjParam, value);
				// Stores the command before adjusting it, so a null value simply clears the select
				// command.
				cmdSelect = value;
				if(cmdSelect != null)
				{
					// Keeps the new command's flag in step with the conflict option, so assigning
					// the command before or after ConflictOption gives the same result.
					cmdSelect.RequestOptLockColumns = _conflictOption == ConflictOption.CompareRowVersion;
				}
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_SELECTCOMMAND_SET_ID, 0);

			}
		}

		IDbCommand IDbDataAdapter.SelectCommand 
		{ 
			get {
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_SELECTCOMMAND_GET_ID2);
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_SELECTCOMMAND_GET_ID2, IfxTrace.DataObjParam, cmdSelect);
				return cmdSelect; 
			}
			set 
			{ 
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_SELECTCOMMAND_SET_ID2, IfxTrace.DataObjParam, value);
				// Goes through the typed setter so the opt-lock flag is applied here as well.
				this.SelectCommand = (IfxCommand)value; 
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_SELECTCOMMAND_SET_ID2, 0);
			}
		}

		[IfxCategory("DataCategory_Update"),
		DefaultValue(null),IfxDescription("DbDataAdapter_UpdateCommand")]
		public IfxCommand UpdateCommand
		{
			get {
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_UPDATECOMMAND_GET_ID);
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_UPDATECOMMAND_GET_ID, IfxTrace.DataObjParam, cmdUpdate);
				return cmdUpdate; 
			}
			set 
			{ 
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_UPDATECOMMAND_SET_ID, IfxTrace.DataObjParam, value);
				// Stored without touching RequestOptLockColumns; only the select command carries
				// that flag.
				cmdUpdate = value;
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_UPDATECOMMAND_SET_ID, 0);
			}
		}

		IDbCommand IDbDataAdapter.UpdateCommand 
		{ 
			get { if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_UPDATECOMMAND_GET_ID2);if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_UPDATECOMMAND_GET_ID2, IfxTrace.DataObjParam, cmdUpdate); return cmdUpdate; }
			// Delegates to the typed UpdateCommand setter after a cast, with the same rules as the
			// other interface setters.
			set { if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_UPDATECOMMAND_SET_ID2, IfxTrace.DataObjParam, value); this.UpdateCommand = (IfxCommand)value; if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_UPDATECOMMAND_SET_ID2, 0);}
		}

		/// <summary>
		/// Design-only and hidden from the property browser, but still written out by designer
		/// serialization.
		/// </summary>
		[DesignOnly(true), 
		 Browsable(false), 
		 DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
		public string SelectShape
		{
			get { if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_SELECTSHAPE_GET_ID);if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_SELECTSHAPE_GET_ID, IfxTrace.DataObjParam, _selectShape); return _selectShape; }
			set { if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_SELECTSHAPE_SET_ID, IfxTrace.DataObjParam, value); _selectShape=value;if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_SELECTSHAPE_SET_ID, 0);}		
		}

		// internal properties
		internal ConflictOption ConflictOption
		{
			get
			{
				return _conflictOption;
			}
			set
			{
				// Stores the option first; the next step pushes it to the current select command,
				// and later commands get it from the SelectCommand setter.
				_conflictOption = value;				

				// Reads through the traced SelectCommand property; with no select command, only
				// the field changes.
				if(SelectCommand != null)
				{
					SelectCommand.RequestOptLockColumns = _conflictOption == ConflictOption.CompareRowVersion;
				}
			}
		}

		public override int UpdateBatchSize
		{
			get 
			{ 
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_UPDATEBATCH_SIZE_GET_ID);
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_UPDATEBATCH_SIZE_GET_ID, IfxTrace.IntParam, m_iUpdateBatchSize); 
				return m_iUpdateBatchSize; 
			}
			set 
			{ 
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_UPDATEBATCH_SIZE_SET_ID, IfxTrace.IntParam, value);
				// Zero is accepted; a negative value throws before the field changes, for example
				// -1 gives an ArgumentOutOfRange whose text ends in "Update Batch size:-1".
				if(value >= 0)
				{
					m_iUpdateBatchSize = value;
				}
				else
				{
					throw ADP.ArgumentOutOfRange("Update Batch size:" + value);	
				}
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_UPDATEBATCH_SIZE_SET_ID, 0);
			}
		}

		// events
		public event IfxRowUpdatedEventHandler RowUpdated
		{ 
			add 
			{ 
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_ROWUPDATED_ADD_ID, IfxTrace.DataObjParam, value);
				// Handlers go into the shared EventHandlerList under EventRowUpdated; OnRowUpdated
				// fetches the combined delegate from the same key.
				Events.AddHandler(EventRowUpdated, value);
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_ROWUPDATED_ADD_ID, 0);
			}
			remove 
			{ 
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_ROWUPDATED_REMOVE_ID, IfxTrace.DataObjParam, value);
				Events.RemoveHandler(EventRowUpdated, value);
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_ROWUPDATED_REMOVE_ID, 0);
			}
		}

		public event IfxRowUpdatingEventHandler RowUpdating
		{
			add 
			{ 
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_ROWUPDATING_ADD_ID, IfxTrace.DataObjParam, value);
				IfxRowUpdatingEventHandler handler = (IfxRowUpdatingEventHandler)Events[EventRowUpdating];
				// Reordering is considered only when handlers already exist and the new handler's
				// target is a CommandBuilder; a static handler has a null Target and skips this
				// step.
				if((handler != null) && (value.Target is CommandBuilder))
				{		// MDAC 61525 
						// This snippet is introduced because of the way events works in c#
						// The handlers are kept in a linked list sorted by their assignment. Just as in Dynamic Array. 
						// Since Command Builder gets chained in a handler first it has to be removed, 
						// later after the user's handler (OleDbRowUpdatingEventHandel) has been added to handler list 
						// Command Builder Rebinds
					System.Delegate builder = CommandBuilder.FindBuilder(handler);
					// The builder delegate is removed only if FindBuilder finds one in the current
					// list; otherwise the list is left as it is.
					if (builder != null)
					{
						Events.RemoveHandler(EventRowUpdating, builder);
					}
				}
				// AddHandler appends to the combined delegate, so the handler being added runs
				// after all handlers already registered.
				Events.AddHandler(EventRowUpdating, value);
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_ROWUPDATING_ADD_ID, 0);
			}
			remove 
			{ 
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_ROWUPDATING_REMOVE_ID, IfxTrace.DataObjParam, value);
				Events.RemoveHandler(EventRowUpdating, value);
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_ROWUPDATING_REMOVE_ID, 0);
			}

		}

		// protected & internal methods
		override protected RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			// Creating the provider's own argument types is what lets OnRowUpdated and
			// OnRowUpdating pass them to the typed handlers; args of other types are not
			// dispatched.
			return new IfxRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
		}

		override protected RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new IfxRowUpdatingEventArgs(dataRow, command, statementType, tableMapping);
		}

		override protected void OnRowUpdated(RowUpdatedEventArgs value)
		{
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_ON_ROWUPDATED_ID);
			// The handler is read before any state changes, so a handler added or removed during
			// this call does not affect this dispatch.
			IfxRowUpdatedEventHandler handler = (IfxRowUpdatedEventHandler)Events[EventRowUpdated];

			if(m_commandSet != null)
			{
				// A pending chain exception from the command set is moved onto this row's args
				// only if the row has no error of its own, then cleared so it is reported once and
				// not carried to the next row.
				if(m_commandSet._chainException != null && value.Errors == null)
				{
					if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PD(IFX_TRACE_ID.IFX_DATAADAPTER_ON_ROWUPDATED_ID, 1);
					value.Errors = m_commandSet._chainException;
					m_commandSet._chainException = null;
					value.Status = UpdateStatus.ErrorsOccurred;
				}
			}

			// User handlers run before the throw check, so a handler that clears Errors prevents
			// the throw below.
			if((handler != null) && (value is IfxRowUpdatedEventArgs))
			{
				handler(this, (IfxRowUpdatedEventArgs)value);
			}

			// Throws only when a batch is active, an error remains and ContinueUpdateOnError is
			// false; outside a batch, errors are left to the base class.
			if (m_commandSet != null && value.Errors != null && !ContinueUpdateOnError)
			{
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PD(IFX_TRACE_ID.IFX_DATAADAPTER_ON_ROWUPDATED_ID, 2);
				// Previous back to OFF
				if (cmdInsert != null && cmdInsert.Connection != null)
					cmdInsert.Connection._bLockedbyUpdateBatch = false;
				if (cmdUpdate != null && cmdUpdate.Connection != null)
					cmdUpdate.Connection._bLockedbyUpdateBatch = false;
				if (cmdDelete != null && cmdDelete.Connection != null)
					cmdDelete.Connection._bLockedbyUpdateBatch = false;
				if (cmdSelect != null && cmdSelect.Connection != null)
					cmdSelect.Connection._bLockedbyUpdateBatch = false;
				// The exception object stored on the args is thrown as is.
				throw value.Errors;
			}
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_ON_ROWUPDATED_ID, 0);
		}

		override protected void OnRowUpdating(RowUpdatingEventArgs value)
		{
			// No tracing or batch state here, only typed dispatch of the RowUpdating handlers.
			IfxRowUpdatingEventHandler handler = (IfxRowUpdatingEventHandler)Events[EventRowUpdating];
			if((handler != null) && (value is IfxRowUpdatingEventArgs))
			{
				handler(this, (IfxRowUpdatingEventArgs)value);
			}
		}

		public override int Fill(DataSet dataset)
		{
			int retVal;
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_FILL_DATASET_ID,  IfxTrace.DataObjParam, dataset);
			// The base fill runs first; column marking only adjusts metadata on the table it
			// produced.
			retVal = base.Fill(dataset);
			if(ConflictOption == ConflictOption.CompareRowVersion)
			{
				// Retrieve IfxDataDescriptor from command and set Info in DataTable
				IfxDataDescriptor iDD = SelectCommand.ReaderColumnDDInfo;
				// Despite its name, firstTable is whichever table sits last in dataset.Tables
				// after the fill.
				DataTable firstTable = dataset.Tables[dataset.Tables.Count - 1];
				// Both orders of the two trailing columns are accepted. For example, with 5 reader
				// columns, numVals is 5, descriptors 4 and 3 are checked, and DataTable columns
				// Count-1 and Count-2 receive the matching extended properties. If neither order
				// matches, nothing is marked.
				if(iDD[iDD.numVals - 1].OptLock == IfxCommand.IDS_OPTLOCK_ROWID
					&& iDD[iDD.numVals - 2].OptLock == IfxCommand.IDS_OPTLOCK_ROWVERSION)
				{
					//	IDS 11.5 xC6
					firstTable.Columns[firstTable.Columns.Count - 1].ExtendedProperties["IfxNMPRIDBITCOL"] = "true";
					firstTable.Columns[firstTable.Columns.Count - 2].ExtendedProperties["IfxNMPROWVERSION"] = "true";
				}
				else if (iDD[iDD.numVals - 1].OptLock == IfxCommand.IDS_OPTLOCK_ROWVERSION
					 && iDD[iDD.numVals - 2].OptLock == IfxCommand.IDS_OPTLOCK_ROWID)
				{
					//	IDS 11.5 xC5
					firstTable.Columns[firstTable.Columns.Count - 1].ExtendedProperties["IfxNMPROWVERSION"] = "true";
					firstTable.Columns[firstTable.Columns.Count - 2].ExtendedProperties["IfxNMPRIDBITCOL"] = "true";
				}
				
			}
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_FILL_DATASET_ID, retVal);
			return retVal;
		}
		override protected int Fill(DataSet dataset, string srcTable, IDataReader dataReader, int startRecord, int maxRecords)
		{
			int retVal;
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_FILL_DATASET_ID2, IfxTrace.DataObjParam, dataset, IfxTrace.StrParam, srcTable, IfxTrace.DataObjParam, dataReader, IfxTrace.IntParam, startRecord, IfxTrace.IntParam, maxRecords);
			// This overload receives an already open reader from the base class and then applies
			// the same trailing-column marking as the public Fill.
			retVal = base.Fill(dataset, srcTable, dataReader, startRecord, maxRecords);
			if(ConflictOption == ConflictOption.CompareRowVersion)
			{
				// Retrieve IfxDataDescriptor from command and set Info in DataTable
				IfxDataDescriptor iDD = SelectCommand.ReaderColumnDDInfo;
				// As in the public Fill, the table marked is the last one in dataset.Tables.
				DataTable firstTable = dataset.Tables[dataset.Tables.Count - 1];
				if(iDD[iDD.numVals - 1].OptLock == IfxCommand.IDS_OPTLOCK_ROWID
					&& iDD[iDD.numVals - 2].OptLock == IfxCommand.IDS_OPTLOCK_ROWVERSION)
				{
					//	IDS 11.5 xC6
					firstTable.Columns[firstTable.Columns.Count - 1].ExtendedProperties["IfxNMPRIDBITCOL"] = "true";
					firstTable.Columns[firstTable.Columns.Count - 2].ExtendedProperties["IfxNMPROWVERSION"] = "true";
				}
				else if (iDD[iDD.numVals - 1].OptLock == IfxCommand.IDS_OPTLOCK_ROWVERSION
					&& iDD[iDD.numVals - 2].OptLock == IfxCommand.IDS_OPTLOCK_ROWID)
				{
					//	IDS 11.5 xC5
					firstTable.Columns[firstTable.Columns.Count - 1].ExtendedProperties["IfxNMPROWVERSION"] = "true";
					firstTable.Columns[firstTable.Columns.Count - 2].ExtendedProperties["IfxNMPRIDBITCOL"] = "true";
				}
			}
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_FILL_DATASET_ID2, retVal);
			return retVal;
		}

		override public DataTable[] FillSchema(DataSet dataset, SchemaType schematype)
		{
			// Returns the schema tables either from the base implementation or, in the designer
			// with a stored procedure, from a tools factory reached by reflection.
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_FILL_SCHEMA_ID, IfxTrace.DataObjParam, dataset, IfxTrace.DataObjParam, schematype);
			DataTable[] dataTableArr = null;

			if (IfxTrace.IsTraceOn()) IfxTrace.PDData(IFX_TRACE_ID.IFX_DATAADAPTER_FILL_SCHEMA_ID,
				IfxTrace.DataObjParam, this.SelectCommand);
			// A missing select command or connection is passed to ADP.TraceException rather than
			// being checked again in this method.
			if(SelectCommand == null)
			{
				ADP.TraceException(new Exception("IfxDataAdapter.SelectCommand cannot be null"));
			}

			if (IfxTrace.IsTraceOn()) IfxTrace.PDData(IFX_TRACE_ID.IFX_DATAADAPTER_FILL_SCHEMA_ID,
				IfxTrace.DataObjParam, this.SelectCommand.Connection);
			if (SelectCommand.Connection == null)
			{
				ADP.TraceException(new Exception("IfxDataAdapter.SelectCommand.Connection cannot be null"));
			}

			// Text and table commands always take the base path; only stored procedures may be
			// routed to the tools.
			if (SelectCommand.CommandType != CommandType.StoredProcedure)
			{
				dataTableArr = base.FillSchema(dataset, schematype);
			}
			else
			{
				if (IfxTrace.IsTraceOn()) IfxTrace.PD(IFX_TRACE_ID.IFX_DATAADAPTER_FILL_SCHEMA_ID, 2);
				object o = null; 
				// The static _iIsCalledbyTools flag equal to 1 marks a designer host; any other
				// value sends stored procedures to the base path as well.
				bool running_in_designer = (IfxConnPool._iIsCalledbyTools == 1);
				if (!running_in_designer)
				{
					// It's not necessary to go far.
					dataTableArr = base.FillSchema(dataset, schematype);
				}
				else
				{
					if (IfxTrace.IsTraceOn()) IfxTrace.PD(IFX_TRACE_ID.IFX_DATAADAPTER_FILL_SCHEMA_ID, 4);
					// Get the metadate from the tools right here!
					try
					{
						if (IfxTrace.IsTraceOn()) IfxTrace.PDData(IFX_TRACE_ID.IFX_DATAADAPTER_FILL_SCHEMA_ID,
							IfxTrace.DataObjParam, IfxConnPool._ToolsProviderFactoryType,
							IfxTrace.DataObjParam, IfxConnPool._ToolsProviderFactoryObject);
						// The reflected method receives two arguments: the provider namespace
						// string and the select command itself.
						Object[] Object_args = new Object[2];
						Object_args[0] = "IBM.Data.Prireria";
						Object_args[1] = SelectCommand;
					
						if (IfxTrace.IsTraceOn()) IfxTrace.PDData(IFX_TRACE_ID.IFX_DATAADAPTER_FILL_SCHEMA_ID,
							IfxTrace.StrParam, "PROBE ONLY");
						// The tools method is invoked only when both the factory type and the
						// factory object are set; otherwise o stays null and ends in the
						// not-a-DataSet branch below.
						if(null != IfxConnPool._ToolsProviderFactoryType &&  null != IfxConnPool._ToolsProviderFactoryObject)
						{
							o = IfxConnPool._ToolsProviderFactoryType.InvokeMember(
								IfxConnPool._ToolsDeriveResultSetsMethodName,
								System.Reflection.BindingFlags.InvokeMethod,
								null,
								IfxConnPool._ToolsProviderFactoryObject,
								Object_args);
						}
						else
						{
							if(null == IfxConnPool._ToolsProviderFactoryType)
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
						if (IfxTrace.IsTraceOn()) IfxTrace.PDData(IFX_TRACE_ID.IFX_DATAADAPTER_FILL_SCHEMA_ID,
							IfxTrace.StrParam, e.ToString());
						// Any exception from the reflective call is traced and handed to
						// TraceException; o is then still null and follows the same path as a
						// missing factory.
						ADP.TraceException(e);
					}

					// The as cast yields null for any result that is not a DataSet, including
					// null.
					DataSet ds = o as DataSet;
					if (IfxTrace.IsTraceOn()) IfxTrace.PDData(IFX_TRACE_ID.IFX_DATAADAPTER_FILL_SCHEMA_ID,
						IfxTrace.DataObjParam, ds);

					if (ds != null)
					{
						if (IfxTrace.IsTraceOn()) IfxTrace.PD(IFX_TRACE_ID.IFX_DATAADAPTER_FILL_SCHEMA_ID, 8);
						// For example, three returned tables give a three-element array, and each
						// pass takes ds.Tables[0] until the tool's set is empty.
						dataTableArr = new DataTable[ds.Tables.Count];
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

			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_FILL_SCHEMA_ID, IfxTrace.DataObjParam, dataTableArr);
			return dataTableArr;
		}

		// public methods
		public override int Update(DataSet dataset)
		{
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_UPDATE_ID, IfxTrace.DataObjParam, dataset);
			int iRetVal = 0;
			// Refuses to run while the connection has a chain started, and throws before the base
			// Update so no row is sent.
			if(Connection != null && Connection._bChainStarted == true)
			{
				throw ADP.UpdateNotSupportedWhenChainingOn();
			}
			iRetVal = base.Update(dataset);
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_UPDATE_ID, iRetVal);
			return iRetVal;
		}

		override public IDataParameter[] GetFillParameters()
		{
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_GET_FILLPARAMETER_SIZE_ID);
			IDataParameter[] os;
			// Straight pass-through to the base; only tracing is added.
			os = base.GetFillParameters();
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_GET_FILLPARAMETER_SIZE_ID, IfxTrace.DataObjParam, os);
			return os;

		}

		protected override DataTableMappingCollection CreateTableMappings()
		{
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_CREATE_TABLEMAPPINGS_ID);
			DataTableMappingCollection retVal;
			// The base creates the collection; this override only adds tracing.
			retVal = base.CreateTableMappings();
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_CREATE_TABLEMAPPINGS_ID, 0);
			return retVal;

		}

		protected override void Dispose(bool bDisposing)
		{
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_DISPOSE_ID, IfxTrace.BooleanParam, bDisposing);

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


			// Only commands whose DisposeOnAdapterDisposeInternal is true are disposed and
			// dropped; any other command stays referenced and undisposed, left to its creator.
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

			// Base disposal runs last, after the command fields have been handled.
			base.Dispose(bDisposing);
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_DISPOSE_ID, 0);
		}

		protected override void InitializeBatching()
		{
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_INITIALIZE_BATCHING_ID);
			// The chaining check uses the first connection found by the Connection property; with
			// no connection at all, the check is skipped.
			IfxConnection conn = this.Connection;
			if(conn != null)
			{
				// A server without CHAINING support makes any batched Update fail at this point
				// with NotSupported.
				if(!conn.ServerSupports(IfxServerFeatures.CHAINING))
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
			// Any command set left from an earlier batch is disposed, so the adapter holds only
			// one set at a time.
			if(m_commandSet != null)
				m_commandSet.Dispose();
			// The set is given the adapter itself and lives until TerminateBatching.
			m_commandSet = new IfxCommandSet(this);

			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_INITIALIZE_BATCHING_ID, 0);
		}

		protected override void TerminateBatching()
		{
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_TERMINATE_BATCHING_ID);
			// A second call finds m_commandSet null and does nothing.
			if(m_commandSet != null)
			{
				if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PD(IFX_TRACE_ID.IFX_DATAADAPTER_TERMINATE_BATCHING_ID, 1);
				m_commandSet.Dispose();
				m_commandSet = null;
			}

			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_TERMINATE_BATCHING_ID, 0);
		}

		protected override int AddToBatch(IDbCommand command)
		{
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_ADD_TO_BATCH_ID, IfxTrace.DataObjParam, command);
			// If nothing is appended, the current command count, or 0 with no set, is returned
			// instead.
			int retvalue = ((m_commandSet != null)? m_commandSet.CommandCount: 0);
			
			if (command != null)
			{
				if(IfxTrace.IsTraceOn())IfxTrace.PDData(IFX_TRACE_ID.IFX_DATAADAPTER_ADD_TO_BATCH_ID, IfxTrace.DataObjParam, command.Connection, IfxTrace.DataObjParam, m_commandSet);
                // The cast runs before the type checks, so a command that is not an IfxCommand
                // throws InvalidCastException here.
                string t = ((IfxCommand)command).AdjustedCommandText; 
				
				// 140532 - Ensure we are not sending CALLs to batching
                if ((command.CommandType != CommandType.Text) ||
                    (((IfxCommand) command)._stmtType == IfxStmtType.Call))
				{
					throw ADP.InvalidCommandType(command.CommandType);
				}
				if (null != m_commandSet)
				{
					// The value returned by Append becomes the command identifier that the base
					// class uses for this row.
					retvalue = m_commandSet.Append((IfxCommand)command);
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
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_ADD_TO_BATCH_ID, IfxTrace.IntParam, retvalue);
			return retvalue;
		}

		protected override int ExecuteBatch()
		{
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_EXECUTE_BATCH_ID);
			if(IfxTrace.IsTraceOn())IfxTrace.PDData(IFX_TRACE_ID.IFX_DATAADAPTER_EXECUTE_BATCH_ID, IfxTrace.DataObjParam, m_commandSet);
			int retvalue = 0;
			if (null != m_commandSet)
			{
				if(IfxTrace.IsTraceOn())IfxTrace.PDData(IFX_TRACE_ID.IFX_DATAADAPTER_EXECUTE_BATCH_ID, IfxTrace.IntParam, m_commandSet.CommandCount);
				// Returns the set's own result; with no active set the result stays 0 after the
				// trace call.
				retvalue = m_commandSet.Execute();
			}
			else
			{
				ADP.TraceException(new Exception ("Batch has not been initialized"));
			}
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_EXECUTE_BATCH_ID, retvalue);
			return retvalue;
		}

		protected override IDataParameter GetBatchedParameter(int commandIdentifier, int parameterIndex)
		{
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_GET_BATCHED_PARAMETER_ID);
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_GET_BATCHED_PARAMETER_ID, 0);
			// Always throws, so the base class cannot read individual parameter values back from
			// batched commands.
			throw ADP.NotSupported();
		}

		protected override void ClearBatch()
		{
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDEntry(IFX_TRACE_ID.IFX_DATAADAPTER_CLEAR_BATCH_ID);
			// Empties the set between batches while keeping the same instance, which was created
			// by InitializeBatching and is released by TerminateBatching.
			m_commandSet.Clear();
			if(!Environment.HasShutdownStarted && IfxTrace.IsTraceOn())IfxTrace.PDExit(IFX_TRACE_ID.IFX_DATAADAPTER_CLEAR_BATCH_ID, 0);
		}
	}
}
