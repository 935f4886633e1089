/*
 * Copies rows from a DataRow array, a DataTable (all rows or only rows in chosen states) or an
 * IDataReader into a destination table over an IfxConnection. Each public WriteToServer overload
 * checks that the object is open and the connection is open, clears Errors, records the source
 * kind and cursor in fields, and builds a column-name lookup before calling the parameterless
 * WriteToServer. From that shared state, ReadSource advances one source row at a time and
 * GetParameters copies the current row into command parameters. BuildInternalColumnMapping, whose
 * result CompressInternalColumnMapping can shrink, decides which source column feeds each
 * destination column. SetAbortTimer arms a timer that calls Cancel when BulkCopyTimeout expires.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Security;
using System.Threading;

namespace IBM.Data.Prireria
{
    public sealed partial class IfxBulkCopy : MarshalByRefObject, IDisposable
    {
        #region Feature members

        const int CHAR_SCRATCHBUFFER_SIZE = 4096;
        const int BYTE_SCRATCHBUFFER_SIZE = 8192;

        const int CHECK_ERROR_INTERVAL = 16000;
        /// <summary>
        /// Period in milliseconds that SetAbortTimer gives the timer, so once the first timeout has
        /// passed, Cancel runs again every 30 seconds while the timer lives.
        /// </summary>
        const int ABORT_RETRY_INTERVAL = 30000;

        #endregion

        #region Feature internal members

        /// <summary>
        /// Rebuilt by each WriteToServer overload from the current source.
        /// BuildInternalColumnMapping uses it to turn source ordinals into names and names into
        /// ordinals, and to name the source column in a mapping-conflict error.
        /// </summary>
        FieldNameLookup m_srcFieldNameLookup;
        /// <summary>
        /// Chooses the branch that ReadSource and GetParameters take. It must be set before either
        /// is called, and each WriteToServer overload sets it.
        /// </summary>
        BulkCopySourceType m_sourceType;
        /// <summary>
        /// Tested with a bitwise AND against each row's RowState, so a combined mask such as Added
        /// | Modified selects rows in either state.
        /// </summary>
        DataRowState m_srcStateCheck;   // Only used when m_sourceType == BulkCopySourceType.DataTableState

        #endregion

        #region Feature private members

        /// <summary>
        /// Cancel sets this to BulkCopyTimeout when it cancels a running command.
        /// </summary>
        private IfxBulkCopyAbortTypes     m_causeOfAbort = IfxBulkCopyAbortTypes.NoAbort;

        #endregion

        #region Property internal members

        /// <summary>
        /// Reasons a copy can stop. The only value assigned in this code, other than the initial
        /// NoAbort, is BulkCopyTimeout, set by Cancel.
        /// </summary>
        [Flags]
        internal enum IfxBulkCopyAbortTypes
        {
            NoAbort = 0,
            BulkCopyTimeout = 1,
            QueryTimeout = 2,
            UserAbort = 3,
        };

        #endregion

        #region Property private members

        /// <summary>
        /// Stays null until the ColumnMappings getter creates it or the setter assigns it.
        /// BuildInternalColumnMapping treats null and an empty collection alike and maps source
        /// ordinal i to destination ordinal i.
        /// </summary>
        private IfxBulkCopyColumnMappingCollection m_columnMappings        = null;
        private IntPtr                             m_hStmt                 = IntPtr.Zero;
        /// <summary>
        /// BuildInternalColumnMapping runs this command as a schema-only query to learn the
        /// destination columns, and Cancel cancels it. Dispose only drops the reference.
        /// </summary>
        private IfxCommand                         m_command               = null;
        /// <summary>
        /// True only when a constructor built and opened the connection from a connection string.
        /// Dispose closes the connection only in that case and leaves a caller's connection open.
        /// </summary>
        private bool                               m_bMyConnection         = false;
        private IfxConnection                      m_connection            = null;
        private IfxTransaction                     m_transaction           = null;
        private IfxBulkCopyOptions                 m_copyOptions           = IfxBulkCopyOptions.Default;
        /// <summary>
        /// Timeout in seconds. SetAbortTimer multiplies it by 1000, and the default of 0 means no
        /// abort timer is armed.
        /// </summary>
        private int                                m_bulkCopyTimeout       = 0;
        private int                                m_notifyAfter           = 0;
        private string                             m_destinationTableName  = null;
        /// <summary>
        /// Cleared at the start of every WriteToServer overload, so it holds errors from the latest
        /// call only.
        /// </summary>
        private IfxErrorCollection                 m_errors                = new IfxErrorCollection();

        #endregion

        #region Data members

        /// <summary>
        /// Backs the public IfxRowsCopied accessors. OnRowsCopied invokes it.
        /// </summary>
        private event IfxRowsCopiedEventHandler m_rowsCopiedEventHandler;
        /// <summary>
        /// Set by Cancel together with m_causeOfAbort once the running command has been cancelled.
        /// </summary>
        private bool m_bAborting = false;

        #endregion

        #region Methods within same family

        private char[]        m_charScratchBuffer = null;
        private byte[]        m_byteScratchBuffer = null;

        /// <summary>
        /// SetAbortTimer creates this on first use and reuses it on later calls by rescheduling it
        /// with Change.
        /// </summary>
        private Timer         m_abortTimer    = null;
        private TimerCallback m_timerDelegate = null;

        #endregion

        #region Private members

        private IfxCommandBuilder m_commandBuilder = new IfxCommandBuilder();
        private IfxDataAdapter    m_dataAdapter    = new IfxDataAdapter();

        // BulkCopy Source State
        private IDataReader m_srcDataReader   = null;
        /// <summary>
        /// True when the reader is an IfxDataReader. GetParameters then reads values through
        /// GetIfxValue instead of GetValue.
        /// </summary>
        private bool        m_isIfxDataReader = false;
        private DataRow[]   m_srcDataRow      = null;
        private DataTable   m_srcDataTable    = null;
        /// <summary>
        /// A detached row created from the source table with NewRow when the state mask includes
        /// Deleted. ReadSource copies each deleted row's values into it so they can be read. It is
        /// reused for every deleted row, so its contents are only valid until the next ReadSource
        /// call.
        /// </summary>
        private DataRow     m_dupDeletedDataRow = null;
        /// <summary>
        /// Row count captured when WriteToServer is called. ReadSource stops at this count, so rows
        /// added to a DataTable later are not read.
        /// </summary>
        private int         m_srcDataRowSize  = 0;

        /// <summary>
        /// Row produced by the latest ReadSource call for DataRow and DataTable sources.
        /// GetParameters reads its values, and it is null once a DataRow or DataTable source is
        /// exhausted.
        /// </summary>
        private DataRow     m_curDataRow      = null;
        /// <summary>
        /// Index of the next row ReadSource examines. Every overload except the IDataReader one
        /// resets it to 0, so a repeated call starts again from the first row.
        /// </summary>
        private int         m_srcDataRowNextPos = 0;

        /// <summary>
        /// Set by Dispose. After that, every property, event accessor and WriteToServer overload
        /// throws InvalidOperation.
        /// </summary>
        private bool        m_bIsClosed = false;

        #endregion

        #region Constructors

        public IfxBulkCopy(string connString)
        {
            // Trace state is sampled once per call and skipped during shutdown. The entry trace
            // receives the connection string with its password removed.
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;

            if(bScopeAuto) IfxTrace.PDEntry1(PD_IDData.EID_IfxBulkCopy_Constructors_1, PD_IDData.FID_IfxBulkCopy_Constructors, 0, IfxConnection.RemoveConnectionStringPassword(connString, false));

            // This check runs after the entry trace, so a null string is still passed through the
            // password-removal helper before the ArgumentNull is thrown.
            if(connString == null) throw ADP.ArgumentNull("connString");

            // If Open throws, the constructor fails and m_bMyConnection is never set. On success
            // this object owns the connection, and Dispose will close it.
            m_connection = new IfxConnection(connString);
            m_connection.Open();
            m_bMyConnection = true;

            if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_Constructors_1, 0, codePath);
        }

        /// <summary>
        /// Borrows the caller's connection without opening it. WriteToServer later requires it to
        /// be in the Open state, and Dispose leaves it open.
        /// </summary>
        public IfxBulkCopy(IfxConnection connection)
        {
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;

            if(bScopeAuto) IfxTrace.PDEntry1(PD_IDData.EID_IfxBulkCopy_Constructors_2, PD_IDData.FID_IfxBulkCopy, 0, connection);

            // The null check runs after the entry trace, which receives the connection object as
            // given.
            if(connection == null) throw ADP.ArgumentNull("connection");

            m_connection = connection;

            if(bScopeAuto) IfxTrace.PDExit1(PD_IDData.EID_IfxBulkCopy_Constructors_2, 0, codePath, PD_IDData.FID_IfxBulkCopy_Constructors, 0, IfxConnection.RemoveConnectionStringPassword(m_connection.ConnectionString, false));
        }

        /// <summary>
        /// Same as the connection-string constructor, and it also stores options such as
        /// KeepIdentity, which BuildInternalColumnMapping reads.
        /// </summary>
        public IfxBulkCopy(string connString, IfxBulkCopyOptions options)
        {
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;

            if(bScopeAuto) IfxTrace.PDEntry2(PD_IDData.EID_IfxBulkCopy_Constructors_3, PD_IDData.FID_IfxBulkCopy_Constructors, 0, IfxConnection.RemoveConnectionStringPassword(connString, false), PD_IDData.FID_IfxBulkCopy, 0, options);

            if(connString == null) throw ADP.ArgumentNull("connString");

            m_connection = new IfxConnection(connString);
            m_connection.Open();
            m_bMyConnection = true;
            m_copyOptions = options;

            if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_Constructors_3, 0, codePath);
        }

        /// <summary>
        /// Same as the borrowed-connection constructor, and it also stores the copy options.
        /// </summary>
        public IfxBulkCopy(IfxConnection connection, IfxBulkCopyOptions options)
        {
            bool  bScopeAuto = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;

            if(bScopeAuto) IfxTrace.PDEntry2(PD_IDData.EID_IfxBulkCopy_Constructors_4, PD_IDData.FID_IfxBulkCopy, 0, connection, PD_IDData.FID_IfxBulkCopy, 0, options);

            if(connection == null) throw ADP.ArgumentNull("connection");

            m_connection = connection;
            m_copyOptions = options;

            if(bScopeAuto) IfxTrace.PDExit1(PD_IDData.EID_IfxBulkCopy_Constructors_4, 0, codePath, PD_IDData.FID_IfxBulkCopy_Constructors, 0, IfxConnection.RemoveConnectionStringPassword(m_connection.ConnectionString, false));
        }

        #endregion
        //---------------------------------------------------------------------

        #region Public Methods

        public void Dispose()
        {
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;

            if(bScopeAuto) IfxTrace.PDEntry(PD_IDData.EID_IfxBulkCopy_Dispose);

            // Setting the closed flag first makes any later property access or WriteToServer call
            // throw. A second Dispose finds m_connection null after an owned connection was
            // released and skips the close.
            m_bIsClosed = true;

            // The command, command builder and data adapter are only dereferenced here, not
            // disposed.
            if(m_command        != null) m_command        = null;
            if(m_commandBuilder != null) m_commandBuilder = null;
            if(m_dataAdapter    != null) m_dataAdapter    = null;

            // A borrowed connection is neither closed nor cleared, so the caller keeps control of
            // it.
            if(m_bMyConnection && m_connection != null)
            {
                if(m_connection.State == ConnectionState.Open)
                    m_connection.Close();

                m_connection = null;
            }

            if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_Dispose, 0, codePath);
        }

        public string DestinationTableName
        {
            get
            {
                bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
                ulong codePath = 0;
                if(bScopeAuto) IfxTrace.PDEntry(PD_IDData.EID_IfxBulkCopy_Get_DestinationTableName);
                if(m_bIsClosed) throw ADP.InvalidOperation();
                if(bScopeAuto) IfxTrace.PDExit1(PD_IDData.EID_IfxBulkCopy_Get_DestinationTableName, 0, codePath, PD_IDData.FID_IfxBulkCopy_Get_DestinationTableName, 0, m_destinationTableName);
                return m_destinationTableName;
            }
            set
            {
                bool bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
                ulong codePath = 0;
                if(bScopeAuto) IfxTrace.PDEntry1(PD_IDData.EID_IfxBulkCopy_Set_DestinationTableName, PD_IDData.FID_IfxBulkCopy_Get_DestinationTableName, 0, value);
                if(m_bIsClosed) throw ADP.InvalidOperation();
                // Stored as given, with no check for null or emptiness at this point.
                m_destinationTableName = value;
                if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_Set_DestinationTableName, 0, codePath);
            }
        }

        public int BulkCopyTimeout
        {
            get
            {
                bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
                ulong codePath = 0;
                if(bScopeAuto) IfxTrace.PDEntry(PD_IDData.EID_IfxBulkCopy_Get_BulkCopyTimeout);
                if(m_bIsClosed) throw ADP.InvalidOperation();
                if(bScopeAuto) IfxTrace.PDExit1(PD_IDData.EID_IfxBulkCopy_Get_BulkCopyTimeout, 0, codePath, PD_IDData.FID_Int4, 0, m_bulkCopyTimeout);
                return m_bulkCopyTimeout;
            }
            set
            {
                bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
                ulong codePath = 0;
                if(bScopeAuto) IfxTrace.PDEntry1(PD_IDData.EID_IfxBulkCopy_Set_BulkCopyTimeout, PD_IDData.FID_Int4, 0, value);
                if(m_bIsClosed) throw ADP.InvalidOperation();
                // Zero is accepted and means no abort timer. Any negative value is rejected before
                // the field changes.
                if(value < 0) throw ADP.ArgumentOutOfRange("BulkCopyTimeout");
                m_bulkCopyTimeout = value;
                if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_Set_BulkCopyTimeout, 0, codePath);
            }
        }

        public IfxBulkCopyColumnMappingCollection ColumnMappings
        {
            get
            {
                bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
                ulong codePath = 0;
                if(bScopeAuto) IfxTrace.PDEntry(PD_IDData.EID_IfxBulkCopy_Get_ColumnMappings);
                if(m_bIsClosed) throw ADP.InvalidOperation();
                // Created on first read so callers can add mappings directly through the getter.
                if(m_columnMappings == null) m_columnMappings = new IfxBulkCopyColumnMappingCollection();
                if(bScopeAuto) IfxTrace.PDExit1(PD_IDData.EID_IfxBulkCopy_Get_ColumnMappings, 0, codePath, PD_IDData.FID_Int4, 0, m_columnMappings.Count);
                return m_columnMappings;
            }
            set
            {
                bool  bScopeAuto = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
                ulong codePath = 0;
                if(bScopeAuto) IfxTrace.PDEntry1(PD_IDData.EID_IfxBulkCopy_Set_ColumnMappings, PD_IDData.FID_Int4, 0, (value == null) ? 0 : value.Count);
                if(m_bIsClosed) throw ADP.InvalidOperation();
                // Null is accepted and is treated like an empty collection, which means
                // ordinal-to-ordinal mapping.
                m_columnMappings = value;
                if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_Set_ColumnMappings, 0, codePath);
            }
        }

        public int NotifyAfter
        {
            get
            {
                bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
                ulong codePath = 0;
                if(bScopeAuto) IfxTrace.PDEntry(PD_IDData.EID_IfxBulkCopy_Get_NotifyAfter);
                if(m_bIsClosed) throw ADP.InvalidOperation();
                if(bScopeAuto) IfxTrace.PDExit1(PD_IDData.EID_IfxBulkCopy_Get_NotifyAfter, 0, codePath, PD_IDData.FID_Int4, 0, m_notifyAfter);
                return m_notifyAfter;
            }

            set
            {
                bool  bScopeAuto = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
                ulong codePath = 0;
                if(bScopeAuto) IfxTrace.PDEntry1(PD_IDData.EID_IfxBulkCopy_Set_NotifyAfter, PD_IDData.FID_Int4, 0, value);
                if(m_bIsClosed) throw ADP.InvalidOperation();
                // Zero is accepted. A negative count is rejected and the previous value is kept.
                if(value < 0) throw ADP.ArgumentOutOfRange("NotifyAfter");
                m_notifyAfter = value;
                if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_Set_NotifyAfter, 0, codePath);
            }
        }

        public event IfxRowsCopiedEventHandler IfxRowsCopied
        {
          add
          {
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;
            if(bScopeAuto) IfxTrace.PDEntry1(PD_IDData.EID_IfxBulkCopy_Add_IfxRowsCopied, PD_IDData.FID_IfxBulkCopy, 0, value);
            if(m_bIsClosed) throw ADP.InvalidOperation();
            // The accessors route to the private delegate, so subscribing or unsubscribing after
            // Dispose throws.
            m_rowsCopiedEventHandler += value;
            if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_Add_IfxRowsCopied, 0, codePath);
          }
          remove
          {
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;
            if(bScopeAuto) IfxTrace.PDEntry1(PD_IDData.EID_IfxBulkCopy_Remove_IfxRowsCopied, PD_IDData.FID_IfxBulkCopy, 0, value);
            if(m_bIsClosed) throw ADP.InvalidOperation();
            m_rowsCopiedEventHandler -= value;
            if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_Remove_IfxRowsCopied, 0, codePath);
          }
        }

        private void OnRowsCopied(IfxRowsCopiedEventArgs args)
        {
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;
            // Records the row count and the Abort flag on entry, and Abort again on exit, so the
            // trace shows whether a handler changed it.
            if(bScopeAuto) IfxTrace.PDEntry2(PD_IDData.EID_IfxBulkCopy_OnRowsCopied, PD_IDData.FID_Int4, 10, args.RowsCopied, PD_IDData.FID_Boolean, 20, args.Abort);

            try
            {
                if(null != m_rowsCopiedEventHandler)
                {
                    try
                    {
                        // Handlers receive the same args object the caller passed, so a change to
                        // Abort stays visible to the caller after this returns.
                        m_rowsCopiedEventHandler(this, args);
                    }
                    catch(Exception e)   // We need to be quite catching ALL .NET exceptions
                    {
                        // A handler's exception is traced and swallowed, and the copy is not
                        // stopped by it. Handlers after the one that threw in the multicast list
                        // are not invoked for this call.
                        ADP.TraceException(e);
                    }
                }
            }
            finally
            {
                if(bScopeAuto) IfxTrace.PDExit1(PD_IDData.EID_IfxBulkCopy_OnRowsCopied, 0, codePath, PD_IDData.FID_Boolean, 0, args.Abort);
            }
        }

        public IfxErrorCollection Errors
        {
            get
            {
                bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
                ulong codePath = 0;
                if(bScopeAuto) IfxTrace.PDEntry(PD_IDData.EID_IfxBulkCopy_Get_Errors);
                if(m_bIsClosed) throw ADP.InvalidOperation();
                // The trace guards against a null collection, although the field is initialised
                // when the object is built.
                if(bScopeAuto) IfxTrace.PDExit1(PD_IDData.EID_IfxBulkCopy_Get_Errors, 0, codePath, PD_IDData.FID_Int4, 0, (m_errors == null) ? 0 : m_errors.Count);
                return m_errors;
            }
        }

        public void WriteToServer(DataRow[] dataRow)
        {
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;
            if(bScopeAuto) IfxTrace.PDEntry1(PD_IDData.EID_IfxBulkCopy_WriteToServer_1, PD_IDData.FID_IfxBulkCopy, 0, dataRow);
            try
            {
                // Check order: closed object, then connection state, then argument. Errors is
                // cleared before the argument check, so a null argument still empties the previous
                // errors.
                if(m_bIsClosed) throw ADP.InvalidOperation();
                if(!(m_connection.State == ConnectionState.Open)) throw ADP.OpenConnectionRequired("IfxBulkCopy", m_connection.State);
                m_errors.Clear();

                if(dataRow == null) throw ADP.ArgumentNull("dataRow");

                // The permission demand comes before any source state is recorded, so a failed
                // demand leaves the fields from the previous call untouched.
                IfxConnection.IfxPermission.Demand();

                m_srcDataRowSize = dataRow.Length;
                if(bScopeAuto) IfxTrace.PDData1(PD_IDData.EID_IfxBulkCopy_WriteToServer_1, 10, PD_IDData.FID_Int4, 0, m_srcDataRowSize);

                // Records the array and rewinds the cursor. ReadSource reads these fields in the
                // DataRow branch.
                m_sourceType = BulkCopySourceType.DataRow;
                m_srcDataRow = dataRow;
                m_srcDataRowNextPos = 0;

                // An empty array ends the call here. Nothing is sent, the mapping is never built,
                // and m_srcFieldNameLookup keeps its earlier value.
                if(m_srcDataRowSize == 0) return;

                // Cleared so that the fallback below runs when the first row gives no table.
                m_srcFieldNameLookup = null;
                // Column names come from the first row's table when it has one. A detached row
                // falls back to a lookup built from the row itself. This reads element 0, so an
                // empty array returns before this point.
                if(m_srcDataRow[0].RowState != DataRowState.Detached)
                {
                    // For example, rows created with NewRow but never added are Detached and skip
                    // this branch, so their names come from the row-based lookup below.
                    DataTable dtTable = m_srcDataRow[0].Table;
                    if(dtTable == null)
                    {
                        // Unlikely error condition just in case.
                        ADP.TraceException(new Exception("DataRow.Table return null even though RowState not DataRowState.Detached"));
                    }
                    else
                    {
                        m_srcFieldNameLookup = new FieldNameLookup(dtTable.Columns, -1);
                    }
                }

                // Reached for a detached first row or when Table was null. The first row's columns
                // then define the source layout for the whole array.
                if(m_srcFieldNameLookup == null)
                {
                    m_srcFieldNameLookup = new FieldNameLookup(m_srcDataRow[0], -1);
                }

                WriteToServer();
            }
            finally
            {
                if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_WriteToServer_1, 0, codePath);
            }
        }

        public void WriteToServer(DataTable dataTable)
        {
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;
            if(bScopeAuto) IfxTrace.PDEntry1(PD_IDData.EID_IfxBulkCopy_WriteToServer_2, PD_IDData.FID_IfxBulkCopy, 0, dataTable);
            try
            {
                if(m_bIsClosed) throw ADP.InvalidOperation();
                if(!(m_connection.State == ConnectionState.Open)) throw ADP.OpenConnectionRequired("IfxBulkCopy", m_connection.State);
                m_errors.Clear();

                if(dataTable == null) throw ADP.ArgumentNull("dataTable");

                IfxConnection.IfxPermission.Demand();

                // The row count is taken now. Unlike the DataRow[] overload, an empty table still
                // goes on to the parameterless WriteToServer.
                m_srcDataRowSize = dataTable.Rows.Count;
                if(bScopeAuto) IfxTrace.PDData1(PD_IDData.EID_IfxBulkCopy_WriteToServer_2, 10, PD_IDData.FID_Int4, 0, m_srcDataRowSize);

                m_sourceType = BulkCopySourceType.DataTable;
                m_srcDataTable = dataTable;
                m_srcDataRowNextPos = 0;

                // Source column names and ordinals come from the table's Columns collection.
                m_srcFieldNameLookup = new FieldNameLookup(dataTable.Columns, -1);

                WriteToServer();
            }
            finally
            {
                if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_WriteToServer_2, 0, codePath);
            }
        }

        public void WriteToServer(DataTable dataTable, DataRowState rowState)
        {
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;
            if(bScopeAuto) IfxTrace.PDEntry2(PD_IDData.EID_IfxBulkCopy_WriteToServer_3, PD_IDData.FID_IfxBulkCopy, 0, dataTable, PD_IDData.FID_IfxBulkCopy, 0, rowState);
            try
            {
                if(m_bIsClosed) throw ADP.InvalidOperation();
                if(!(m_connection.State == ConnectionState.Open)) throw ADP.OpenConnectionRequired("IfxBulkCopy", m_connection.State);
                m_errors.Clear();

                if(dataTable == null) throw ADP.ArgumentNull("dataTable");

                IfxConnection.IfxPermission.Demand();

                // The count covers every row in the table. ReadSource then skips rows whose state
                // does not match the mask.
                m_srcDataRowSize = dataTable.Rows.Count;
                if(bScopeAuto) IfxTrace.PDData1(PD_IDData.EID_IfxBulkCopy_WriteToServer_3, 10, PD_IDData.FID_Int4, 0, m_srcDataRowSize);

                m_sourceType = BulkCopySourceType.DataTableState;
                m_srcDataTable = dataTable;
                m_srcDataRowNextPos = 0;
                m_srcStateCheck = rowState;

                // A scratch row is created only when deleted rows may be selected. For example, a
                // mask of Added alone leaves it null, and ReadSource never reaches the deleted-row
                // path.
                if(0 != (m_srcStateCheck & DataRowState.Deleted)) m_dupDeletedDataRow = dataTable.NewRow();

                m_srcFieldNameLookup = new FieldNameLookup(dataTable.Columns, -1);

                WriteToServer();
            }
            finally
            {
                if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_WriteToServer_3, 0, codePath);
            }
        }

        public void WriteToServer(IDataReader dataReader)
        {
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;
            if(bScopeAuto) IfxTrace.PDEntry1(PD_IDData.EID_IfxBulkCopy_WriteToServer_4, PD_IDData.FID_IfxBulkCopy, 0, dataReader);
            try
            {
                if(m_bIsClosed) throw ADP.InvalidOperation();
                if(!(m_connection.State == ConnectionState.Open)) throw ADP.OpenConnectionRequired("IfxBulkCopy", m_connection.State);
                m_errors.Clear();

                if(dataReader == null) throw ADP.ArgumentNull("dataReader");
                // A closed reader is rejected before any state is changed.
                if(dataReader.IsClosed) throw ADP.DataReaderClosed("WriteToServer");
                m_isIfxDataReader = false;
                if(dataReader is IfxDataReader)
                {
                    m_isIfxDataReader = true;
                    // An IfxDataReader that runs on this same connection is rejected, because the
                    // bulk copy needs the connection for its own commands.
                    if(m_connection.IsSameConnection(((IfxDataReader)dataReader).Connection)) throw ADP.Ifx_ExclusiveUseOfConnection("IfxBulkCopy");
                }

                IfxConnection.IfxPermission.Demand();

                m_sourceType = BulkCopySourceType.DataReader;
                m_srcDataReader = dataReader;
                // The lookup is built from the reader's field names. The row cursor fields are not
                // used for this source, because ReadSource calls the reader's Read.
                m_srcFieldNameLookup = new FieldNameLookup(dataReader, -1);

                WriteToServer();
            }
            finally
            {
                if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_WriteToServer_4, 0, codePath);
            }
        }

        public void Close()
        {
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;
            if(bScopeAuto) IfxTrace.PDEntry(PD_IDData.EID_IfxBulkCopy_Close);
            // Reads the connection state for the trace before Dispose runs. Close does nothing
            // beyond calling Dispose.
            if(bScopeAuto) IfxTrace.PDData1(PD_IDData.EID_IfxBulkCopy_Close, 10, PD_IDData.ConFlagIdx, 0, m_connection.State.ToString());
            Dispose();
            if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_Close, 0, codePath);
        }

        #endregion
        //---------------------------------------------------------------------

        #region Methods within same family

        internal bool ReadSource()
        {
            // Advances the source by one row and returns false when no row is left. For DataRow
            // and DataTable sources it also sets m_curDataRow, which GetParameters reads, so it
            // must be called and return true before each GetParameters call.
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;
            if(bScopeAuto) IfxTrace.PDEntry(PD_IDData.EID_IfxBulkCopy_ReadSource);

            bool returnBool;

            try
            {
                switch(m_sourceType)
                {
                    case BulkCopySourceType.DataReader:
                        // The reader keeps its own position, so the current row stays on the
                        // reader and m_curDataRow is not used.
                        returnBool = m_srcDataReader.Read();
                        break;

                    case BulkCopySourceType.DataRow:
                        if(m_srcDataRowNextPos < m_srcDataRowSize)
                        {
                            m_curDataRow = m_srcDataRow[m_srcDataRowNextPos];
                            m_srcDataRowNextPos++;
                            returnBool = true;
                        }
                        else
                        {
                            // Clearing the current row at the end makes a following GetParameters
                            // call trace and return null instead of reusing the last row.
                            m_curDataRow = null;
                            returnBool = false;
                        }
                        break;

                    case BulkCopySourceType.DataTable:
                        if(m_srcDataRowNextPos < m_srcDataRowSize)
                        {
                            m_curDataRow = m_srcDataTable.Rows[m_srcDataRowNextPos];
                            m_srcDataRowNextPos++;
                            returnBool = true;
                        }
                        else
                        {
                            m_curDataRow = null;
                            returnBool = false;
                        }
                        break;

                    case BulkCopySourceType.DataTableState:

                        returnBool = false;
                        // Example with mask Added | Deleted and rows [Unchanged, Deleted, Added]:
                        // the first call skips row 0 and returns a copy of row 1, leaving the
                        // cursor at 2. The second call returns row 2, and the third returns false.
                        while(m_srcDataRowNextPos < m_srcDataRowSize)
                        {
                            m_curDataRow = m_srcDataTable.Rows[m_srcDataRowNextPos];
                            m_srcDataRowNextPos++;

                            // A row matches when any bit of its state is in the mask.
                            if(0 != (m_curDataRow.RowState & m_srcStateCheck))
                            {
                                if(m_curDataRow.RowState == DataRowState.Deleted)
                                {
                                    //
                                    // This section is trick to detour
                                    // around restriction with a datatable
                                    // of only copying rows not yet "accepted"
                                    // This includes deleted rows.  With deleted rows
                                    // attempting to access the deleted row will
                                    // cause an exception.  So we need to remove the
                                    // delete, then store the row values in a dummy
                                    // row to allow reading.
                                    //
                                    try
                                    {
                                        // RejectChanges brings back the deleted row's original
                                        // values so ItemArray can be read. The finally block
                                        // deletes the row again, so the table ends in the same row
                                        // states even when the copy throws.
                                        m_curDataRow.RejectChanges();
                                        m_dupDeletedDataRow.ItemArray = m_curDataRow.ItemArray;
                                    }
                                    catch(Exception scopeException)
                                    {
                                        ADP.TraceException(scopeException);
                                        throw scopeException;
                                    }
                                    finally
                                    {
                                        m_curDataRow.Delete();
                                    }

                                    // GetParameters reads from the scratch copy, because the row
                                    // itself is marked deleted again and cannot be read.
                                    m_curDataRow = m_dupDeletedDataRow;
                                }

                                returnBool = true;
                                break;
                            }
                        }
                        // Leaving the loop without a match returns false. m_curDataRow then still
                        // points at the last row examined.
                        break;

                    default:
                        ADP.TraceException(new Exception("Unexpected BulkCopySourceType"));
                        returnBool = false;
                        break;
                }
            }
            catch(Exception e)
            {
                if(bScopeAuto) IfxTrace.PDData1(PD_IDData.EID_IfxBulkCopy_ReadSource, 100, PD_IDData.FID_WString, 0, "PROBE ONLY");

                ADP.TraceException(e);
                // Every exception is traced and then rethrown to the caller.
                throw e;
            }
            finally
            {
                if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_ReadSource, 0, codePath);
            }
            return returnBool;
        }

        [SecuritySafeCritical]
        internal IfxParamInfo[] GetParameters(IfxParameterCollection parameters, int[] listOfSrcOrdinalsToCopy, int numColsToCopy)
        {
            // Loads one source row into the parameters: parameter i takes the value from source
            // ordinal listOfSrcOrdinalsToCopy[i], with null values sent as DBNull. It then returns
            // the parameter info list with adjusted C types. It relies on ReadSource having just
            // returned true.
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;
            if(bScopeAuto) IfxTrace.PDEntry(PD_IDData.EID_IfxBulkCopy_GetParams);

            try
            {
                //
                // Copy source row into the parameters
                //
                if(m_sourceType == BulkCopySourceType.DataReader)
                {
                    for(int i = 0; i < numColsToCopy; i++)
                    {
                        int ordinalToCopy = listOfSrcOrdinalsToCopy[i];
                        if(m_srcDataReader.IsDBNull(ordinalToCopy) == false)
                        {
                            // An IfxDataReader source gives provider-specific values through
                            // GetIfxValue. Any other reader goes through the standard GetValue.
                            if(m_isIfxDataReader)
                                parameters[i].Value = ((IfxDataReader)m_srcDataReader).GetIfxValue(ordinalToCopy);
                            else
                                parameters[i].Value = m_srcDataReader.GetValue(ordinalToCopy);
                        }
                        else
                        {
                            parameters[i].Value = System.DBNull.Value;
                        }
                    }
                }
                else
                {
                    if(m_curDataRow != null)
                    {
                        for(int i = 0; i < numColsToCopy; i++)
                        {
                            int ordinalToCopy = listOfSrcOrdinalsToCopy[i];

                            if(m_curDataRow.IsNull(ordinalToCopy) == false)
                            {
                                parameters[i].Value = m_curDataRow[ordinalToCopy];
                            }
                            else
                            {
                                parameters[i].Value = System.DBNull.Value;
                            }
                        }
                    }
                    else
                    {
                        // Reached when ReadSource has run past the end of the row source. The
                        // missing row is traced and null is returned.
                        ADP.TraceException(new Exception("m_curDataRow is null!"));
                        return null;
                    }
                }

                if(parameters != null)
                {
                    // The info list is indexed the same way as parameters, and parameter i matches
                    // listOfSrcOrdinalsToCopy[i], so all three must stay in the same order.
                    IfxParamInfo[] temparray = parameters.GetParamInfoList();
                    for(int i = 0; i < temparray.Length; i++)
                    {
                        // Only entries whose indicator is -1 have their C type changed. All other
                        // entries are returned as the collection built them.
                        if(temparray[i].iIndicator == -1)
                        {
                            // For a decimal destination, the IfxDecimal C type is used when the
                            // source is a reader or the source DataColumn is not System.Decimal.
                            // For example, a double column mapped to a decimal destination
                            // switches, while a decimal column keeps its type. A 16-digit decfloat
                            // destination uses the DecimalFloat16 C type.
                            if((parameters[i].DDType == DDTypes.SQLDD_NDECIMAL) &&
                                  ((m_sourceType == BulkCopySourceType.DataReader) ||
                                   ((m_curDataRow != null) && (m_curDataRow.Table != null) && (m_curDataRow.Table.Columns[listOfSrcOrdinalsToCopy[i]].DataType != typeof(decimal)))))
                               temparray[i].cType = (byte)TypeMap._IfxDecimal._cType;
                            else if(parameters[i].DDType == DDTypes.SQLDD_NDECFLOAT && parameters[i].m_iPrecision == 16)
                                temparray[i].cType = (byte)TypeMap._DecimalFloat16._cType;
                        }
                    }
                    return temparray;
                }

                return null;

            }
            catch(Exception e)
            {
                if(bScopeAuto) IfxTrace.PDData1(PD_IDData.EID_IfxBulkCopy_GetParams, 100, PD_IDData.FID_WString, 0, "PROBE ONLY");

                ADP.TraceException(e);
                throw e;

            }
            finally
            {
                if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_GetParams, 0, codePath);
            }
        }

        #endregion
        //---------------------------------------------------------------------

        #region Private Methods

        internal void Cancel()
        {
            // Runs on the timer's thread through AbortBulkCopy. It does nothing after Dispose or
            // before a command exists, and otherwise it cancels the command and records the
            // timeout as the abort cause.
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;
            if(bScopeAuto) IfxTrace.PDEntry(PD_IDData.EID_IfxBulkCopy_Cancel);
            if(!m_bIsClosed && m_command != null)
            {
                m_command.Cancel();
                m_bAborting = true;
                m_causeOfAbort = IfxBulkCopyAbortTypes.BulkCopyTimeout;
            }
            if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_Cancel, 0, codePath);
        }

        internal static void AbortBulkCopy(Object state)
        {
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;
            if(bScopeAuto) IfxTrace.PDEntry(PD_IDData.EID_IfxBulkCopy_AbortBulkCopy);

            // The state is the IfxBulkCopy instance that SetAbortTimer handed to the timer, so the
            // cast matches that call.
            IfxBulkCopy myLocalBulkCopy = (IfxBulkCopy)state;
            myLocalBulkCopy.Cancel();
            if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_AbortBulkCopy, 0, codePath);
        }

        internal void SetAbortTimer()
        {
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;
            if(bScopeAuto) IfxTrace.PDEntry1(PD_IDData.EID_IfxBulkCopy_SetAbortTimer, PD_IDData.FID_Int4, 10, m_bulkCopyTimeout);

            try
            {
                // A timeout of 0 arms no timer, and a timer created by an earlier call is not
                // changed here. Example: a 60-second timeout first fires at 60000 ms and then
                // every 30000 ms after that, calling Cancel each time.
                if(m_bulkCopyTimeout != 0)
                {
                    if(m_abortTimer == null)
                    {
                        m_timerDelegate = new TimerCallback(AbortBulkCopy);
                        m_abortTimer = new Timer(m_timerDelegate, this, m_bulkCopyTimeout*1000, IfxBulkCopy.ABORT_RETRY_INTERVAL);
                    }
                    else
                    {
                        // Later calls reuse the timer, and Change restarts the countdown from the
                        // current timeout.
                        m_abortTimer.Change(m_bulkCopyTimeout*1000, IfxBulkCopy.ABORT_RETRY_INTERVAL);
                    }
                }
            }
            finally
            {
                if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_SetAbortTimer, 0, codePath);
            }
        }

        /// <summary>
        /// Removes the -1 entries, meaning destination columns with no source, while keeping the
        /// order. Example: [2, -1, 0, -1] with newSize 2 gives [2, 0]. newSize must equal the
        /// number of entries that are not -1, and a newSize of 0 returns null.
        /// </summary>
        internal int[] CompressInternalColumnMapping(int[] listOfSrcOrdinalsToCopy, int newSize)
        {
            int listIndex = 0;
            int[] compList = null;

            if(newSize != 0)
            {
                compList = new int[newSize];

                foreach(int ordinal in listOfSrcOrdinalsToCopy)
                {
                    if(ordinal != -1)
                    {
                        compList[listIndex] = ordinal;
                        listIndex++;
                    }
                }
            }

            return compList;
        }

        /// <summary>
        /// Fills listOfSrcOrdinalsToCopy, indexed by destination ordinal, with the source ordinal
        /// for each destination column, or -1 where that column gets no value. numColsToCopy counts
        /// the entries that are not -1, and the method returns true when some destination column is
        /// left unfilled. m_command must already select the destination table.
        /// </summary>
        internal bool BuildInternalColumnMapping(out int[] listOfSrcOrdinalsToCopy, out int numColsToCopy)
        {
            bool  bScopeAuto  = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn ();
            ulong codePath = 0;
            if(bScopeAuto) IfxTrace.PDEntry(PD_IDData.EID_IfxBulkCopy_BuildInternalColMapping);

            IfxDataReader destinationDataReader = null; // Datareader for schema only

            numColsToCopy = 0;
            listOfSrcOrdinalsToCopy = null;

            int sourceOrdinal;
            int destinationOrdinal;
            string sourceColumnName;
            string destinationColumnName;
            int numColumnsToMakeAttemptToMap;
            int numDestCols;

            try
            {
                if(bScopeAuto) IfxTrace.PDData2(PD_IDData.EID_IfxBulkCopy_BuildInternalColMapping, 10, PD_IDData.FID_Int4, 0, (Int32)m_srcFieldNameLookup.Length, PD_IDData.FID_IfxBulkCopy, 0, m_copyOptions.ToString());

                // With no mappings, every source column is tried. With mappings, one entry is
                // tried for each mapping.
                if(m_columnMappings == null || m_columnMappings.Count == 0)
                    numColumnsToMakeAttemptToMap = m_srcFieldNameLookup.Length;
                else
                    numColumnsToMakeAttemptToMap = m_columnMappings.Count;

                if(bScopeAuto) IfxTrace.PDData1(PD_IDData.EID_IfxBulkCopy_BuildInternalColMapping, 20, PD_IDData.FID_Int4, 0, (Int32)numColumnsToMakeAttemptToMap);

                //
                //  We are attempting to create a IDataReader for Schema Only here because we need to find out
                //  if the AutoIncrement column in the destination table exists in the source as well.  If the
                //  AutoIncrement column doesn't exist in the source then there is no need for the user to specify
                //  KeepIdentity
                //
                destinationDataReader = m_command.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo);
                destinationDataReader.QuerySchemaForKeyInfo = false;

                MetaData[] destMetaData = destinationDataReader.MetaData;
                numDestCols = destinationDataReader.FieldCount;

                // For example, five source columns without mappings cannot fit a four-column
                // table, so the call fails before anything is mapped.
                if(numColumnsToMakeAttemptToMap > numDestCols)
                    throw ADP.IfxBulkCopy_NumSrcColumnsGtDest();

                //
                // Check if KeepIdentity option was specified
                //
                bool bKeepIdentity = ((m_copyOptions & IfxBulkCopyOptions.KeepIdentity) ==
                                      IfxBulkCopyOptions.KeepIdentity);

                //
                // Build out default list of source ordinals to copy
                //
                listOfSrcOrdinalsToCopy = new int[numDestCols];

                // Every destination column starts unmapped. Conflict detection and
                // CompressInternalColumnMapping both rely on -1 meaning that no source column
                // feeds that destination.
                for(int j = numDestCols - 1; j >= 0; j--)
                {
                    listOfSrcOrdinalsToCopy[j] = -1;   // initial all mapping to no source columns
                }

                //
                // If there is no ColumnMappings then the transformation use the
                // regular ordinal to ordinal assumption
                //
                if(m_columnMappings == null || m_columnMappings.Count == 0)
                {
                    // Example: a four-column destination whose column 0 is an identity column, a
                    // three-column source and no KeepIdentity give [-1, 1, 2, -1] with 2 columns
                    // to copy, so the method returns true. Source column 0 is then not copied at
                    // all.
                    for(int i = 0; i < numColumnsToMakeAttemptToMap; i++)
                    {
                        if(!destMetaData[i].isIdentity || bKeepIdentity)
                        {
                            listOfSrcOrdinalsToCopy[i] = i;    // by default, always copy source to destination 1 to 1
                            numColsToCopy++;
                        }
                        else
                        {
                            if(bScopeAuto) IfxTrace.PDData1(PD_IDData.EID_IfxBulkCopy_BuildInternalColMapping, 30, PD_IDData.FID_Int4, 0, (Int32)i);
                        }
                    }
                }
                else
                {
                    //
                    // Else process the current ColumnMappings
                    //
                    // We have been asked to transform rows before copying
                    //
                    // Traversal through this loop causes the
                    //  listOfSrcOrdinalsToCopy[destOrdinal] entry to
                    //  be assigned sourceOrdinal.
                    //
                    if(bScopeAuto) IfxTrace.PDData1(PD_IDData.EID_IfxBulkCopy_BuildInternalColMapping, 40, PD_IDData.FID_WString, 0, m_columnMappings.ToString());

                    numColumnsToMakeAttemptToMap = m_columnMappings.Count;

                    for(int i = 0; i < numColumnsToMakeAttemptToMap; ++i)
                    {
                        IfxBulkCopyColumnMapping columnMap = m_columnMappings[i];

                        // A mapping may name its source by ordinal, by name or both. When both are
                        // given they must agree, compared without regard to case, and a mapping
                        // with neither is rejected.
                        if(columnMap.SourceOrdinal != -1)
                        {
                            //
                            // If SourceOrdinal is given then verify that it is
                            // within the bounds.
                            //
                            sourceOrdinal = columnMap.SourceOrdinal;
                            sourceColumnName = m_srcFieldNameLookup.GetColumnName(sourceOrdinal);
                            if(sourceColumnName == null)
                                throw ADP.IfxBulkCopy_SourceNotExist(sourceOrdinal.ToString());

                            if(columnMap.SourceColumn != null)
                            {
                                // compare case non-sensitive

                                if(String.Compare(sourceColumnName, columnMap.SourceColumn, true) != 0)
                                    throw ADP.IfxBulkCopy_SourceNotExist(columnMap.SourceColumn);
                            }
                        }
                        else if(columnMap.SourceColumn != null)
                        {
                            sourceColumnName = columnMap.SourceColumn;
                            // An IndexOf result of -1 means the name is not among the source
                            // columns.
                            sourceOrdinal = m_srcFieldNameLookup.IndexOf(sourceColumnName);
                            if(sourceOrdinal == -1)
                                throw ADP.IfxBulkCopy_SourceNotExist(sourceColumnName);
                        }
                        else
                        {
                            throw ADP.IfxBulkCopy_SourceNotExist("null");
                        }

                        if(columnMap.DestinationOrdinal != -1)
                        {
                            //
                            // If DestinationOrdinal is given then verify that it is
                            // within the bounds.
                            //
                            destinationOrdinal = columnMap.DestinationOrdinal;
                            try
                            {
                                // Any failure to name the destination ordinal, such as an
                                // out-of-range value, is reported as a missing destination column.
                                destinationColumnName = destinationDataReader.GetName(destinationOrdinal);
                            }
                            catch
                            {
                                throw ADP.IfxBulkCopy_DestinationNotExist(destinationOrdinal.ToString());
                            }

                            if(columnMap.DestinationColumn != null)
                            {
                                // compare case non-sensitive

                                if(String.Compare(destinationColumnName, columnMap.DestinationColumn, true) != 0)
                                    throw ADP.IfxBulkCopy_DestinationNotExist(columnMap.DestinationColumn);
                            }
                        }
                        else if(columnMap.DestinationColumn != null)
                        {
                            destinationColumnName = columnMap.DestinationColumn;
                            // The lookup returns -1 for a name that is not in the destination
                            // instead of throwing.
                            destinationOrdinal = destinationDataReader.GetOrdinalNoThrow(destinationColumnName);
                            if(destinationOrdinal == -1)
                                throw ADP.IfxBulkCopy_DestinationNotExist(destinationColumnName);
                        }
                        else
                        {
                            throw ADP.IfxBulkCopy_DestinationNotExist("null");
                        }

                        //
                        // Test to see if we already have a map for this destinationOrdinal
                        //
                        if(listOfSrcOrdinalsToCopy[destinationOrdinal] == -1)
                        {
                            // A mapping onto an identity column without KeepIdentity is dropped
                            // without error and leaves the entry at -1, so a later mapping to the
                            // same column does not count as a conflict.
                            if(!destMetaData[destinationOrdinal].isIdentity || bKeepIdentity)
                            {
                                listOfSrcOrdinalsToCopy[destinationOrdinal] = sourceOrdinal;
                                numColsToCopy++;
                                if(bScopeAuto) codePath |= 1;
                            }

                            if(bScopeAuto) IfxTrace.PDData5(PD_IDData.EID_IfxBulkCopy_BuildInternalColMapping, 60, PD_IDData.FID_Int4, 0, (Int32)sourceOrdinal, PD_IDData.FID_Int4, 0, (Int32)destinationOrdinal, PD_IDData.FID_WString, 0, sourceColumnName, PD_IDData.FID_WString, 0, destinationColumnName, PD_IDData.FID_WString, 0, destMetaData[destinationOrdinal].baseColumnName);
                        }
                        else
                        {
                            throw ADP.IfxBulkCopy_MappingConflict(m_srcFieldNameLookup[listOfSrcOrdinalsToCopy[destinationOrdinal]], sourceColumnName, destinationColumnName);
                        }
                    }
                }

                if(bScopeAuto) IfxTrace.PDData1(PD_IDData.EID_IfxBulkCopy_BuildInternalColMapping, 70, PD_IDData.FID_Int4, 0, (Int32)numColsToCopy);
            }
            finally
            {
                if(destinationDataReader != null)
                    destinationDataReader.Close();

                if(bScopeAuto) IfxTrace.PDExit(PD_IDData.EID_IfxBulkCopy_BuildInternalColMapping, 0, codePath);
            }
            // True whenever at least one destination column has no source value, including
            // identity columns that were skipped.
            return numColsToCopy < numDestCols;
        }
        #endregion
    }
}
