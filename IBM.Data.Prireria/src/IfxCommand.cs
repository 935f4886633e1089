using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing.Design;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Xml;
using System.Threading;
using System.IO;                                                                        // StringReader 
using System.Text.RegularExpressions;                                                   // Regex




namespace IBM.Data.Prireria
{
  /// <summary>
  /// Represents a SQL statement to execute against an Prireria Server database.
  /// </summary>
  public sealed partial class IfxCommand : DbCommand, ICloneable
  {
    #region Fields
    /// <summary>
    /// In StreamInputParameters, an ArrayBindCount at or above this value switches
    /// data-at-execution streaming to the per-row, per-parameter array kept by the parameter
    /// collection. With a count of 0 or 1, the native layer names one parameter at a time by index
    /// instead.
    /// </summary>
    internal const int _iMultiRowArrayInputThresholdMin = 2;

    /// <summary>
    /// Set by Cancel even when no statement is running. The reuse path of GetStatementHandle reads
    /// it and clears it after closing the cursor, and the new-handle path clears it without a
    /// close.
    /// </summary>
    internal bool _canceling = false;
    internal bool _isPrepared = false;
    internal bool _bIsXmlCommand;
    /// <summary>
    /// Filled by ScanCommandText with each marker name, including its '@' or ':', in text order;
    /// duplicates are kept. It is left null when the text has no named markers, so callers bind by
    /// position. StreamInputParameters and ExecuteForResultSetAsReturnValue map marker positions
    /// back to parameters through this list.
    /// </summary>
    internal List<string> _namedParamList = null;

    /// <summary>
    /// Cached output of ScanCommandText. Null forces a rescan on the next read of
    /// AdjustedCommandText; the CommandText setter sets it to null whenever the text really
    /// changes.
    /// </summary>
    internal string _szAdjustedCommandText = null;
    internal bool _bRetValFound;

    internal string _cmdText = null;
    internal IfxConnection _connection = null;
    IfxTransaction transaction = null;

    IfxDataDescriptor m_readerColInfoDD;
    /// <summary>
    /// Weak, so that a reader the caller abandoned without closing can still be collected.
    /// DisposeDeadDataReader notices the collection through IsAlive while cmdState still says
    /// Fetching.
    /// </summary>
    WeakReference weakDataReaderReference = null;
    /// <summary>
    /// Starts at the provider default and is overwritten by the connection's query timeout in the
    /// Connection setter, unless CommandTimeout was set explicitly.
    /// </summary>
    private int commandTimeout = ADP.DefaultCommandTimeout;
    internal CMDWrapper _cmdWrapper;
    /// <summary>
    /// Cached parameter-descriptor handle from GetDescriptorHandle. It is reset to zero in Dispose
    /// and CloseFromConnection so that a new statement handle gets a fresh descriptor.
    /// </summary>
    private IntPtr _hdesc = System.IntPtr.Zero;
    /// <summary>
    /// Filled from bit 4 of the flags returned when the statement handle is allocated.
    /// ScanCommandText only keeps ':' or ':name' markers when this is true.
    /// </summary>
    private bool _bHostVarParamEnabled = false;
    private bool bDisposeOnAdapterDispose;
    internal bool _bCreatedAsVisible = false;

    #endregion
    IfxParameterCollection _parameterCollection = null;
    /// <summary>
    /// Closed when the command is idle, Executing once ValidateConnectionAndTransaction succeeds,
    /// and Fetching while a reader owns the results. OnSchemaChanging and RetrieveXmlInBinaryFormat
    /// reject changes unless this is back to Closed.
    /// </summary>
    ConnectionState cmdState = ConnectionState.Closed;
    CommandType commandType = CommandType.Text;

    internal string _xmlRoot = null;

    // holds the state of the command
    internal IfxCmdProperty _cmdProperty = 0;
    /// <summary>
    /// Covers only this command's own reader; the DataReaderOpen getter also walks the nextCmd
    /// chain.
    /// </summary>
    internal bool _dataReaderOpen;
    private UpdateRowSource updatedRowSource = UpdateRowSource.Both;

    /// <summary>
    /// Head of a singly linked chain of subordinate commands. OnSchemaChanging disposes the whole
    /// chain and DataReaderOpen scans it.
    /// </summary>
    IfxCommand nextCmd = null;
    /// <summary>
    /// Backing fields for the lazily allocated streaming buffers below; they stay null until a
    /// streaming parameter first asks for them.
    /// </summary>
    internal byte[] _InputStreamingBuffer = null;
    internal char[] _InputStreamingCharBuffer = null;

    /// <summary>
    /// -1 stands for "no row count known", the same convention StreamInputParameters uses when it
    /// normalises a negative total.
    /// </summary>
    internal int m_iRowsAffected = -1;
    internal IfxStmtType _stmtType = IfxStmtType.Undefined;
    /// <summary>
    /// Cleared together with the other per-text state whenever CommandText changes to a different
    /// value.
    /// </summary>
    private bool _bBatchStmts = false;
    internal bool _bPreparedWithExtendedDescribe = false;

    /// <summary>
    /// Reads and writes through _cmdWrapper, so _cmdWrapper must already exist. Prepare and
    /// StreamInputParameters use it only after GetStatementHandle has created the wrapper.
    /// </summary>
    internal IntPtr StatementHandle
    {
      get
      {
        return _cmdWrapper._stmt;
      }
      set
      {
        _cmdWrapper._stmt = value;
      }
    }

    internal IfxDataDescriptor ReaderColumnDDInfo
    {
      get
      {
        return m_readerColInfoDD;
      }
      set
      {
        m_readerColInfoDD = value;
      }
    }

    /// <summary>
    /// Copied from the connection's memory pool each time Connection is assigned.
    /// AllocateAndLinkStatementHandle takes its 24-byte list-link elements from this pool, so a
    /// connection must be set before a handle is allocated.
    /// </summary>
    IntPtr _pool = IntPtr.Zero;



    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="IfxCommand"/> class.
    /// </summary>
    public IfxCommand()
    {
      // The trace flag is sampled once on entry, and tracing is skipped once the runtime has begun
      // shutting down. connectionId stays 0 and is passed to the exit record; the traced members
      // below repeat this entry/exit pattern.
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry(IfxTraceId.IfxCommand_IfxCommand);
      }

      if (useTrace)
      {
        IfxTrace.PDExit(IfxTraceId.IfxCommand_IfxCommand, 0, connectionId);
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="IfxCommand"/> class.
    /// </summary>
    /// <param name="cmdText">The SQL statement to execute</param>
    public IfxCommand(string cmdText)
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry1(IfxTraceId.IfxCommand_IfxCommand, IfxTraceValueType.String, 0, cmdText);
      }
      // Goes through the property setter, so the per-text caches start in their reset state.
      CommandText = cmdText;
      if (useTrace)
      {
        IfxTrace.PDExit(IfxTraceId.IfxCommand_IfxCommand, 0, connectionId);
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="IfxCommand"/> class.
    /// </summary>
    /// <param name="cmdText">The SQL Syntax to execute on the server</param>
    /// <param name="connection">The Prireria database connection to use for the statement when executed</param>
    public IfxCommand(string cmdText, IfxConnection connection)
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry2(IfxTraceId.IfxCommand_IfxCommand, IfxTraceValueType.String, 0, cmdText, IfxTraceValueType.String, 0, connection);
      }
      CommandText = cmdText;
      // Assigning through the property registers the command with the connection and pulls the
      // connection's defaults, such as timeout, block size and cursor hold.
      Connection = connection;
      if (useTrace)
      {
        IfxTrace.PDExit(IfxTraceId.IfxCommand_IfxCommand, 0, connectionId);
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="IfxCommand"/> class.
    /// </summary>
    /// <param name="cmdText">The SQL Syntax to execute on the server</param>
    /// <param name="connection">The Prireria database connection to use for the statement when executed</param>
    /// <param name="transaction">Specifies the <see cref="IfxTransaction"/> in which the command should participate.</param>
    public IfxCommand(string cmdText, IfxConnection connection, IfxTransaction transaction)
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry3(IfxTraceId.IfxCommand_IfxCommand, IfxTraceValueType.String, 0, cmdText, IfxTraceValueType.String, 0, connection, IfxTraceValueType.String, 0, transaction);
      }
      CommandText = cmdText;
      Connection = connection;
      // The transaction is only stored here. Whether it belongs to the connection is checked at
      // execution time by SetStateExecuting, inside ValidateConnectionAndTransaction.
      Transaction = transaction;
      if (useTrace)
      {
        IfxTrace.PDExit(IfxTraceId.IfxCommand_IfxCommand, 0, connectionId);
      }
    }
    #endregion
    #region Cleanup, Connection Cleanup
    [SecuritySafeCritical]
    private void DisposeDeadDataReader()
    {
      // Acts only when the command thinks a reader is fetching and the weak reference shows that
      // reader has been collected. In that case it closes the cursor on both the main and the
      // key-info handle and resets state through CloseFromDataReader. If the reader is still alive
      // nothing changes and cmdState stays Fetching, which makes OnSchemaChanging throw.
      if (ConnectionState.Fetching == cmdState)
      {
        // we may have a dead data reader, verify by weak ref
        if ((null != weakDataReaderReference) && (false == weakDataReaderReference.IsAlive))
        {
          // clean up the handle for the command
          if (null != _cmdWrapper)
          {
            if (IntPtr.Zero != _cmdWrapper._stmt)
            {
              UnsafeNativeMethods.Ifx32.SQLFreeStmt(_cmdWrapper._stmt, (short)Ifx32.STMT.CLOSE);               // UNSAFE
            }
            if (IntPtr.Zero != _cmdWrapper._keyinfostmt)
            {
              UnsafeNativeMethods.Ifx32.SQLFreeStmt(_cmdWrapper._keyinfostmt, (short)Ifx32.STMT.CLOSE);         // UNSAFE
            }
          }

          // clean up the command, release parent connection object
          CloseFromDataReader();
        }
      }
    }


    /// <summary>
    /// Disposes the reader only if it is still reachable. CloseFromDataReader runs whenever a weak
    /// reference existed, even if its target was already collected. With no reader ever attached,
    /// this is a no-op.
    /// </summary>
    private void DisposeDataReader()
    {
      // close any open datareader
      if (!(null == weakDataReaderReference))
      {
        IDisposable dataReader = (IDisposable)weakDataReaderReference.Target;
        if ((dataReader != null) && weakDataReaderReference.IsAlive)
        {
          dataReader.Dispose();
        }

        // The pending SQLFreeStmt(STMT_CLOSE) in DataReader.Close

        // The return value of SQLFreeStmt(STMT_CLOSE) really doesn't mean much
        //     since the statement won't actually be closed until the command
        //     with which it is associated is finished doing whatever it's doing.

        CloseFromDataReader();
      }
    }

    /// <summary>
    /// Releases the unmanaged resources used by
    /// the <see cref="T:System.ComponentModel.Component"></see> and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">
    /// true to release both managed and unmanaged resources;
    /// false to release only unmanaged resources.
    /// </param>
    protected override void Dispose(bool disposing)
    {
      // With disposing true and a live reader, disposal is handed to the reader and the method
      // returns at once. Otherwise the command detaches from its transaction and connection,
      // dismisses its statement, and then clears every cached field before the base Dispose.
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry1(IfxTraceId.IfxCommand_Dispose, IfxTraceValueType.Boolean, 0, disposing);
      }
      try
      {
        if (disposing)
        { // release mananged objects
          IfxDataReader dataReader = null;

          // MDAC 62661
          if (weakDataReaderReference != null)
          {
            IfxDataReader _datareader = (IfxDataReader)(weakDataReaderReference.Target);
            if (weakDataReaderReference.IsAlive)
            {
              dataReader = _datareader;
            }
          }
          // MDAC 62661
          if (null != dataReader)
          {
            // wait till the connection level dispose thread has process it.
            dataReader._mutexDispose.WaitOne();

            // The reader's mutex serialises this with the connection-level dispose thread, so the
            // reader terminates the command only after that thread has finished with it.
            dataReader.OnTermDisposeCommand();

            dataReader._mutexDispose.ReleaseMutex();
            // Returning here skips the field clearing and base.Dispose below; the reader's
            // OnTermDisposeCommand is left to complete the teardown.
            return;
          }
          else
          {
            //Needed for RA to set the transaction property as null
            transaction = null;
            // The command unregisters from the connection before its wrapper dismisses the native
            // statement, so the connection no longer tracks a command whose handle is going away.
            if (null != _connection)
            {
              _connection.RemoveCommand(this);
              _connection = null;
            }
            if (dataReader == null)
            {
              //We cannot release the local memory pools until close is finished, so it must have been released in the preceding
              //code.

              if (_cmdWrapper != null)
              {
                _cmdWrapper.DismissStatement(true);  // UNSAFE WITHIN
              }
            }
          }
        }

        // With disposing false only these managed fields are cleared; no native statement is
        // dismissed on that path.
        _cmdWrapper = null;
        _parameterCollection = null;

        // clear the members, so they cannot be used again.
        _hdesc = IntPtr.Zero;

        _isPrepared = false;
        _bPreparedWithExtendedDescribe = false;
        OverrideColumnReturnTypes = null;
        ReplaceParametersWithValues = null;
        RowsToSkipAndLimit = null;
        AllowBooleanInputInParameters = false;

        base.Dispose(disposing);
        // Suppresses finalization, because the native statement was either already dismissed above
        // or handed to the reader.
        GC.SuppressFinalize(this);
      }
      finally
      {
        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_Dispose, 0, connectionId);
        }
      }
    }
    #endregion
    #region Properties
    /// <exclude/>
    internal bool Canceling
    {
      get { return _canceling; }
      set { _canceling = value; }
    }

    /// <exclude/>
    internal bool DataReaderOpen
    {
      // Returns true if this command or any command further down the nextCmd chain has an open
      // reader. For example, with A (closed) → B (closed) → C (open), A reports true. The setter
      // touches only this command's flag.
      get
      {
        bool hasOpenReaderExceptLocal = _dataReaderOpen;
        if ((!_dataReaderOpen) && (null != nextCmd))
        {
          for (IfxCommand cmd = nextCmd; null != cmd; cmd = cmd.nextCmd)
          {
            if (cmd._dataReaderOpen)
            {
              hasOpenReaderExceptLocal = cmd._dataReaderOpen;
              break;
            }
          }
        }

        return hasOpenReaderExceptLocal;
      }
      set { _dataReaderOpen = value; }
    }

    /// <summary>
    /// Cleared whenever CommandText changes and in Dispose. InternalClone hands the same dictionary
    /// object to the clone rather than a copy.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true)]
    internal Dictionary<int, TypeCode> OverrideColumnReturnTypes = null;

    /// <summary>
    /// ScanCommandText inlines the value of each parameter named here (via ToString) instead of
    /// emitting a marker, and then removes that parameter from the collection.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true)]
    internal List<string> ReplaceParametersWithValues = null;

    [System.Reflection.Obfuscation(Exclude = true)]
    internal String[] RowsToSkipAndLimit = null;

    /// <summary>
    /// Gets or sets a value indicating whether boolean input is allowed in the parameters
    /// of an <see cref="IfxCommand"/>.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true)]
    internal bool AllowBooleanInputInParameters { get; set; }
    #region virtual overrides

    /// <summary>
    /// Gets or sets the text command to run against the data source.
    /// </summary>
    /// <value>The text command to execute.</value>
    [IfxDescription(IfxResourceId.DbCommand_CommandText), RefreshProperties(RefreshProperties.All)]
    [IfxCategory(IfxResourceId.DataCategory_Data)]
    [DefaultValue("")]
    [EditorAttribute("IBM.Data.Tools.db2vcmui.gui.IfxCommandTextEditor, db2vcmui91, Version =9.1.0.0, Culture=neutral, PublicKeyToken=7c307b91aa13d208", typeof(System.Drawing.Design.UITypeEditor))]
    public override string CommandText
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_CommandText);
        }

        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_CommandText, 0, connectionId, IfxTraceValueType.String, 0, _cmdText);
        }

        // A null text reads back as an empty string, so callers never see null from CommandText.
        return ((null != _cmdText) ? _cmdText : string.Empty);
      }
      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(IfxTraceId.IfxCommand_set_CommandText, IfxTraceValueType.String, 0, value);
        }
        // Plain string comparison: assigning the same text keeps the prepared state and scan
        // caches, while any real change drops them so the next execution rescans and re-prepares.
        if (_cmdText != value)
        {
          _isPrepared = false;
          _szAdjustedCommandText = null;
          _namedParamList = null;
          _bRetValFound = false;
          OverrideColumnReturnTypes = null;
          ReplaceParametersWithValues = null;
          RowsToSkipAndLimit = null;
          // Runs after the caches are cleared but before _cmdText is stored. If it throws because
          // a reader is still active, the old text stays in place while the prepared flag and scan
          // results are already gone and are rebuilt on next use.
          OnSchemaChanging();
          m_readerColInfoDD = null;
          _stmtType = IfxStmtType.Undefined;
          _bBatchStmts = false;
          _bPreparedWithExtendedDescribe = false;
          _cmdText = value;
        }
        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_set_CommandText, 0, connectionId);
        }
      }
    }

    /// <summary>
    /// Gets or sets the wait time before terminating the attempt
    /// to execute a command and generating an error.
    /// </summary>
    /// <value>
    /// The wait time (in seconds) before terminating the attempt
    /// to execute a command and generating an error. Default is 30 seconds.
    /// </value>
    [DefaultValue(30)]
    [IfxDescription(IfxResourceId.DbCommand_CommandTimeout)]
    public override int CommandTimeout
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_CommandTimeout);
        }

        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_CommandTimeout, 0, connectionId, IfxTraceValueType.Int32, 0, commandTimeout);
        }
        return commandTimeout;
      }
      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(IfxTraceId.IfxCommand_set_CommandTimeout, IfxTraceValueType.Int32, 0, value);
        }

        //MDAC 66262
        if (value < 0)
        {
          // Only negative values are rejected; zero is accepted and stored like any other value.
          throw ADP.InvalidCommandTimeout(value);
        }

        commandTimeout = value;
        // Marks the timeout as explicit, so later Connection assignments no longer replace it with
        // the connection's query timeout.
        _bCommandTimeoutSet = true;
        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_set_CommandTimeout, 0, connectionId);
        }
      }
    }

    internal bool _bCommandTimeoutSet = false;
    /// <summary>
    /// Resets the wait time before terminating the attempt
    /// to execute a command and generating an error.
    /// </summary>
    public void ResetCommandTimeout()
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry(IfxTraceId.IfxCommand_ResetCommandTimeout);
      }
      // Restores only the value. _bCommandTimeoutSet keeps whatever it was, so a command whose
      // timeout was once set still ignores the connection's query timeout afterwards.
      commandTimeout = ADP.DefaultCommandTimeout;
      if (useTrace)
      {
        IfxTrace.PDExit(IfxTraceId.IfxCommand_ResetCommandTimeout, 0, connectionId);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating how the <see cref="CommandText"/> property is to be interpreted.
    /// </summary>
    /// <value>One of the <see cref="CommandType"/> values. The default is <see cref="CommandType.Text"/>.
    /// </value>
    [RefreshProperties(RefreshProperties.All)]
    [DefaultValue(CommandType.Text)]
    [IfxDescription(IfxResourceId.DbCommand_CommandType)]
    [IfxCategory(IfxResourceId.DataCategory_Data)]
    public override CommandType CommandType
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_CommandType);
        }

        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_CommandType, 0, connectionId, IfxTraceValueType.Int32, 0, commandType);
        }
        return commandType;
      }
      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(IfxTraceId.IfxCommand_set_CommandType, IfxTraceValueType.Int32, 0, value);
        }
        // OnSchemaChanging runs before the value is validated, so an invalid CommandType still
        // discards the column descriptor before throwing. A valid change alters
        // ConstructedCommandText, which AdjustedCommandText detects and rescans.
        if (commandType != value)
        {
          OnSchemaChanging();
          m_readerColInfoDD = null;
          // Only Text, StoredProcedure and TableDirect are accepted; ConstructedCommandText builds
          // different SQL for each of the three.
          switch (value)
          {
            case CommandType.Text:
            case CommandType.StoredProcedure:
            case CommandType.TableDirect:
              commandType = value;
              break;
            default: throw ADP.InvalidCommandType(value);
          }
        }
        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_set_CommandType, 0, connectionId);
        }
      }
    }

    /// <summary>
    /// Gets or sets the Connection that the command instance uses.
    /// </summary>
    /// <value>
    /// The <see cref="T:IBM.Data.Prireria.Connection"/> used by this
    /// instance of the <see cref="IfxCommand"/>.
    /// The default value is a null reference.
    /// </value>
    [DefaultValue(null)]
    [IfxDescription(IfxResourceId.DbCommand_Connection)]
    [IfxCategory(IfxResourceId.DataCategory_Behavior)]
    public IfxConnection Connection
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_Connection);
        }

        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_Connection, 0, connectionId, IfxTraceValueType.String, 0, _connection);
        }
        return _connection;
      }
      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(IfxTraceId.IfxCommand_set_Connection, IfxTraceValueType.String, 0, value);
        }
        // Reassigning the same connection does nothing. Assigning null detaches from the old
        // connection and inherits no settings.
        if (value != _connection)
        {
          OnSchemaChanging(); // may affect SchemaInfo col ref or type, etc
          m_readerColInfoDD = null;

          // The statement handle was allocated on the old connection, so it is dismissed before
          // the command is removed from that connection's list; a handle is allocated afresh on
          // the next execution.
          if (null != _connection)
          {
            // remove ourselves from the connection.
            if (_cmdWrapper != null)
            {
              _cmdWrapper.DismissStatement(true); // UNSAFE WITHIN
            }

            _connection.RemoveCommand(this);
          }

          // From here the command is registered with the new connection and takes that
          // connection's defaults for every setting not set explicitly on the command.
          _connection = value;
          if (null != _connection)
          {
            _connection.AddCommand(this);

            // A connection query timeout of -1 leaves the command's current timeout unchanged.
            if (false == _bCommandTimeoutSet)
            {
              if (-1 != _connection._connSettings._iQueryTimeout)
              {
                commandTimeout = _connection._connSettings._iQueryTimeout;
              }
            }

            // The memory pool must match the connection, because statement list links are later
            // inserted into this connection's list.
            _pool = _connection._pMemPool;

            // Copied without an "explicitly set" guard, so changing the connection overwrites any
            // ResultSetAsReturnValue value set earlier on the command.
            _bResultSetAsReturnValue = _connection.ResultSetAsReturnValue;

            // Each of these settings is copied from the connection only while its flag shows it
            // was never set on the command itself.
            if (!_bRetrieveXmlInBinaryFormatSet)
            {
              _bRetrieveXmlInBinaryFormat = _connection._connSettings._bRetrieveXmlInBinaryFormat;
            }

            if (!_bDisableCursorHoldSet)
            {
              _bDisableCursorHold = _connection._settingsInternal._bDisableCursorHold;
            }

            if (!_bStatementConcentratorSet)
            {
              _szStatementConcentrator = _connection._settingsInternal._szStatementConcentrator;
            }

            if (m_bBlockForNRowsSet != true)
            {
              m_iBlockForNRows = _connection._settingsInternal._iBlockForNRows;
            }

            // MDAC 64964
            if (!_bCommitOnEofSet)
            {
              // The globals will get initialized to true for +390 Servers, if the flag is false --
              if (!_connection._settingsInternal._bCommtOnEOFSet)
              {
                // For this server type, when neither the command nor the connection set
                // CommitOnEOF explicitly, both the connection's internal setting and this
                // command's flag become true. _bCommitOnEofSet stays false, so the CommitOnEOF
                // getter keeps reading the connection's value, which is now true.
                if (_connection.eServerType == IfxServerTypes.Ifx_390)
                {
                  _connection._settingsInternal._bCommitOnEOF = true;
                  _bCommitOnEOF = true;
                }
              }
            }
            // End of MDAC 64964 ----
          }
        }
        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_set_Connection, 0, connectionId);
        }
      }
    }

    /// <summary>
    /// Gets the IfxParameterCollection.
    /// </summary>
    /// <value>The parameters of the SQL Statement</value>
    [IfxDescription(IfxResourceId.DbCommand_Parameters)]
    [IfxCategory(IfxResourceId.DataCategory_Data)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public IfxParameterCollection Parameters
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_Parameters);
        }

        // Created on first access with a back reference to this command; reading Parameters is
        // enough to create it, as IfxTypeOutput's setter does.
        if (null == _parameterCollection)
        {
          _parameterCollection = new IfxParameterCollection(this);
        }
        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_Parameters, 0, connectionId, IfxTraceValueType.String, 0, _parameterCollection);
        }
        return _parameterCollection;
      }
    }

    /// <summary>
    /// Gets or sets the <see cref="IfxTransaction"/>
    /// within which the <see cref="IfxCommand"/> executes.
    /// </summary>
    /// <value>The transaction within which a Command executes.</value>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [IfxDescription(IfxResourceId.DbCommand_Transaction)]
    public IfxTransaction Transaction
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_Transaction);
        }

        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_Transaction, 0, connectionId, IfxTraceValueType.String, 0, transaction);
        }
        return transaction;
      }
      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(IfxTraceId.IfxCommand_set_Transaction, IfxTraceValueType.String, 0, value);
        }
        if (transaction != value)
        {
          // Only when cursor hold is disabled does a transaction change touch the schema state.
          // Even then it is skipped while a live reader is fetching, so swapping transactions does
          // not throw during a fetch; in the Executing state, OnSchemaChanging still throws.
          if (_bDisableCursorHold)
          {
            if ((ConnectionState.Fetching != cmdState) ||
                ((weakDataReaderReference == null) || (!weakDataReaderReference.IsAlive)))
              OnSchemaChanging();  // may affect SchemaInfo col ref or type, etc
          }
          transaction = value;
        }
        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_set_Transaction, 0, connectionId);
        }
      }
    }


    /// <summary>
    /// Gets or sets how command results are applied to the DataRow
    /// when used by the Update method of the DbDataAdapter.
    /// </summary>
    /// <value>One of the <see cref="UpdateRowSource"/> values.</value>
    [DefaultValue(UpdateRowSource.Both)]
    [IfxDescription(IfxResourceId.DbCommand_UpdatedRowSource)]
    [IfxCategory(IfxResourceId.DataCategory_Behavior)]
    public override UpdateRowSource UpdatedRowSource
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_UpdatedRowSource);
        }

        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_UpdatedRowSource, 0, connectionId, IfxTraceValueType.String, 0, updatedRowSource);
        }

        return updatedRowSource;
      }
      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(IfxTraceId.IfxCommand_set_UpdatedRowSource, IfxTraceValueType.String, 0, value);
        }

        // Any value outside the four defined members throws, so casted integers cannot slip in.
        switch (value)
        {
          case UpdateRowSource.None:
          case UpdateRowSource.OutputParameters:
          case UpdateRowSource.FirstReturnedRecord:
          case UpdateRowSource.Both:
            updatedRowSource = value;
            break;
          default:
            throw ADP.InvalidUpdateRowSource((int)value);
        }
        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_set_UpdatedRowSource, 0, connectionId);
        }
      }
    }
    #endregion
    #region IBM Prireria Extensions

    /// <summary>
    /// Gets or sets whether output parameters are cast to their specific
    /// <see cref="IfxType"/>. When set to false, output parameters are returned as CLR Types.
    /// </summary>
    public bool IfxTypeOutput
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_IfxTypeOutput);
        }

        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_IfxTypeOutput, 0, connectionId, IfxTraceValueType.Boolean, 0, m_bOutputParamUseIfxType);
        }

        return m_bOutputParamUseIfxType;      // m_bOutputParamUseIfxType = false by default
      }
      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(IfxTraceId.IfxCommand_set_IfxTypeOutput, IfxTraceValueType.Boolean, 0, value);
        }

        // The setting is also pushed into the parameter collection, creating it if needed, so
        // parameters convert output values to match.
        m_bOutputParamUseIfxType = value;
        Parameters.IfxTypeOutput = value;

        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_set_IfxTypeOutput, 0, connectionId);
        }
      }
    }

    internal bool m_bOutputParamUseIfxType = false;          // By Default return output parameters as CLR types


    [IfxCategory(IfxResourceId.DataCategory_Data)]
    [DefaultValue("")]
    [IfxDescription(IfxResourceId.IfxCommand_DisableCursorHold)]
    public bool DisableCursorHold
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_DisableCursorHold);
        }

        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_DisableCursorHold, 0, connectionId, IfxTraceValueType.Boolean, 0, _bDisableCursorHold);
        }
        return _bDisableCursorHold;
      }
      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(IfxTraceId.IfxCommand_set_DisableCursorHold, IfxTraceValueType.Boolean, 0, value);
        }
        // Recording the set flag stops the Connection setter from replacing this value with the
        // connection's internal cursor-hold setting.
        _bDisableCursorHold = value;
        _bDisableCursorHoldSet = true;
        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_set_DisableCursorHold, 0, connectionId);
        }
      }
    }

    private bool _bDisableCursorHold = false;
    private bool _bDisableCursorHoldSet = false;

    /// <summary>
    /// Gets or sets the current FitHighPrecisionType setting.
    /// </summary>
    [IfxDescription(IfxResourceId.IfxConnectionStringBuilder_FitHighPrecisionType)]
    [IfxCategory(IfxResourceId.DataCategory_Data)]
    [DefaultValue("")]
    public string FitHighPrecisionType
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_FitHighPrecisionType);
        }

        // Goes through eFitHighPrecisionType, so an unset command reports the connection's setting
        // rather than the uninitialised marker.
        String strValue = nmpUtils.FitHighPrecisionType_GetStringKeyValue(eFitHighPrecisionType);

        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_FitHighPrecisionType, 0, connectionId, IfxTraceValueType.String, 0, strValue);
        }
        return strValue;
      }

      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(IfxTraceId.IfxCommand_set_FitHighPrecisionType, IfxTraceValueType.String, 0, value);
        }

        // The string is parsed into the enum here; nothing prevents setting it while a reader is
        // open.
        _kwFitHighPrecisionType = nmpUtils.FitHighPrecisionType_SetStringKeyValue(value);

        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_set_FitHighPrecisionType, 0, connectionId);
        }
      }
    }

    internal CS_FitHighPrecisionType eFitHighPrecisionType
    {
      // Note: This (unlike all other properties) - by default - get the value from connection -
      //       only if require by this command - it will be set (see above).
      get
      {
        // Unlike the inherited settings copied in the Connection setter, this one is looked up
        // live on each read, so it follows later changes to the connection's setting.
        if ((CS_FitHighPrecisionType.UnInitialized == _kwFitHighPrecisionType) && (null != Connection))
          return Connection._connSettings._kwFitHighPrecisionType;

        return _kwFitHighPrecisionType;
      }
    }

    /// <summary>
    /// UnInitialized is the sentinel meaning "not set on the command"; eFitHighPrecisionType falls
    /// back to the connection while it holds this value.
    /// </summary>
    internal CS_FitHighPrecisionType _kwFitHighPrecisionType = CS_FitHighPrecisionType.UnInitialized;


    /// <summary>
    /// Gets or sets the statement concentrator setting.
    /// 
    /// <note>
    /// This can be used along with the parameter markers to improve
    /// statement caching performance
    /// </note>
    /// </summary>
    [IfxCategory(IfxResourceId.DataCategory_Data)]
    [IfxDescription(IfxResourceId.IfxConnectionStringBuilder_StatementConcentrator)]
    [DefaultValue("")]
    public string StatementConcentrator
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_StatementConcentrator);
        }

        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_StatementConcentrator, 0, connectionId, IfxTraceValueType.String, 0, _szStatementConcentrator);
        }
        return string.IsNullOrEmpty(_szStatementConcentrator)
          ? String.Empty
          : _szStatementConcentrator;
      }
      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(IfxTraceId.IfxCommand_set_StatementConcentrator, IfxTraceValueType.String, 0, value);
        }
        // Only "literals" or "off", in any letter case, are accepted; null and any other text
        // throw. For example, "OFF" is stored as "off".
        if (((null == value) ||
             ((!value.ToLower().Equals("literals")) && (!value.ToLower().Equals("off"))))  // value must be either LITERALS or OFF
           )
        {
          throw ODC.InvalidArgument();
        }

        // Stored lowercased and flagged as explicit, so the Connection setter no longer copies the
        // connection's concentrator setting over it.
        _szStatementConcentrator = value.ToLower();
        _bStatementConcentratorSet = true;
        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_set_StatementConcentrator, 0, connectionId);
        }
      }
    }

    private string _szStatementConcentrator = string.Empty;
    private bool _bStatementConcentratorSet = false;
    internal string _szStatementConcentratorCLI = string.Empty;

    #endregion //  IBM Prireria Extensions

    /// <exclude/>	
    [DefaultValue(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool DisposeOnAdapterDisposeInternal
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_DisposeOnAdapterDispose);
        }

        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_DisposeOnAdapterDispose, 0, connectionId, IfxTraceValueType.Boolean, 0, bDisposeOnAdapterDispose);
        }

        return bDisposeOnAdapterDispose;
      }
      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(IfxTraceId.IfxCommand_set_DisposeOnAdapterDispose, IfxTraceValueType.Boolean, 0, value);
        }

        bDisposeOnAdapterDispose = value;
        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_set_DisposeOnAdapterDispose, 0, connectionId);
        }
      }
    }


    /// <exclude/>	
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public string InternalProperty1
    {
      // Returns the cache as it stands without triggering a scan, so it is null until
      // AdjustedCommandText has been read since the last CommandText change.
      get { return _szAdjustedCommandText; }
    }


    #endregion
    #region internal helpers

    /// <exclude/>	
    [SecuritySafeCritical]
    internal IntPtr GetDescriptorHandle()
    {
      //MDAC 49504  Possible resource leaks on thousands of connections.
      //mdac 66167, one more round...
      if (IntPtr.Zero != _hdesc)
        return _hdesc;

      // The wrapper, its statement handle and its reader buffer must already exist, which means
      // GetStatementHandle has run. Otherwise this traces and returns zero without caching
      // anything.
      if (null == _cmdWrapper)
      {
        ADP.TraceException(new Exception(@"Must have the wrapper object!"));
        return IntPtr.Zero;
      }

      if (IntPtr.Zero == _cmdWrapper._stmt)
      {
        ADP.TraceException(new Exception(@"Must have statement handle when calling GetDescriptorHandle"));
        return IntPtr.Zero;
      }

      if (null == _cmdWrapper._dataReaderBuf)
      {
        ADP.TraceException(new Exception(@"Must have dataReader buffer when calling GetDescriptorHandle"));
        return IntPtr.Zero;
      }

      int nLen = 0;
      // The native layer writes the application parameter descriptor handle into the wrapper's
      // reader buffer; the pointer is then read from offset 0 of that buffer and cached in _hdesc.
      Ifx32.RETCODE retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLGetStmtAttrW(_cmdWrapper._stmt,     //UNSAFE
                                                (int)Ifx32.SQL_ATTR.APP_PARAM_DESC,
                                                _cmdWrapper._dataReaderBuf.Ptr,
                                                IntPtr.Size, out nLen);

      if (Ifx32.RETCODE.SUCCESS != retcode)
      {
        _connection.HandleError(_cmdWrapper._stmt, Ifx32.SQL_HANDLE.STMT, retcode);
      }

      // set our member - no need to free anything.
      _hdesc = System.Runtime.InteropServices.Marshal.ReadIntPtr(_cmdWrapper._dataReaderBuf.Ptr, 0);
      // Cached until Dispose or CloseFromConnection resets it; later calls return the cached
      // handle without asking the native layer again.
      return _hdesc;
    }

    internal byte[] InputStreamingBuffer
    {
      get
      {
        if (null == _InputStreamingBuffer)
        {
          // Allocated once with the current _inputStreamingBufferLen. Changing that length later
          // does not resize a buffer that already exists.
          _InputStreamingBuffer = new byte[_inputStreamingBufferLen];  // quadwords aligned
        }
        return _InputStreamingBuffer;
      }
    }

    internal char[] InputStreamingCharBuffer
    {
      get
      {
        if (null == _InputStreamingCharBuffer)
        {
          _InputStreamingCharBuffer = new char[_inputStreamingBufferLen];  // quadwords aligned
        }
        return _InputStreamingCharBuffer;
      }
    }
    
    /// <summary>
    /// Shared length for both streaming buffers; 4096 elements means 4096 bytes for the byte buffer
    /// and 4096 characters for the char buffer.
    /// </summary>
    internal int _inputStreamingBufferLen = 4096;


    /// <summary>
    /// Overwritten from the connection whenever Connection is assigned; InternalClone copies it
    /// after the clone's connection is set.
    /// </summary>
    private bool _bResultSetAsReturnValue = false;
    // responsible to enable/disable (turn ON/OFF) resultset as return value.
    /// <summary>
    /// Gets or sets the status of ResultSetAsReturnValue of the command.
    /// If ResultSetAsReturnValue is enabled, <see cref="IfxCommand" /> fetches
    /// the returned resultset of a stored procedure into the <see cref="IfxDataReader" /> or
    /// updates the <see cref="IfxParameter" />.
    /// </summary>
    /// <remarks>
    /// <para>
    /// ResultSetAsReturnValue is <see langword="true"/> if ResultSetAsReturnValue is enabled; otherwise, <see langword="false"/>.
    /// Default value is <see langword="false"/>.
    /// </para>
    /// <note>
    /// ResultSetAsReturnValue is supported only for an <see cref="IfxCommand" /> with CommandType of <see cref="CommandType.Text" />.
    /// </note>
    /// </remarks>
    /// <returns><see langword="true"/> if ResultSetAsReturnValue is enabled; otherwise, <see langword="false"/>.</returns>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ResultSetAsReturnValue
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_ResultSetAsReturnValue);
        }

        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_ResultSetAsReturnValue, 0, connectionId, IfxTraceValueType.Boolean, 0, _bResultSetAsReturnValue);
        }

        return _bResultSetAsReturnValue;
      }
      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(IfxTraceId.IfxCommand_set_ResultSetAsReturnValue, IfxTraceValueType.Boolean, 0, value);
        }

        // The server check runs only when enabling with an open connection. Otherwise the value is
        // stored unchecked, and ExecuteForResultSetAsReturnValue checks server support again when
        // it meets a CALL with a return-value marker.
        if ((value) && (null != _connection) && (_connection.IsOpen))
        {
          if (false == _connection.ServerSupports(IfxServerFeatures.RESULTSET_AS_RETURNVALUE))
          {
            throw ADP.PropertyOrKeywordNotSupported("ResultSetAsReturnValue");
          }
        }

        // Disabling never needs a server check, so false is always accepted.
        _bResultSetAsReturnValue = value;

        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_set_ResultSetAsReturnValue, 0, connectionId);
        }
      }
    }

    internal bool _bRetrieveXmlInBinaryFormat = false;

    /// <summary>
    /// Gets or sets the value that indicates XML data type instance 
    /// can be retrieved as an in-memory binary-encoded 
    /// format by the server when <see langword="true"/>,
    /// otherwise <see langword="false"/>.
    ///
    /// <note type="note">
    /// This is not supported.
    /// </note>
    /// <para>
    /// RetrieveXmlInBinaryFormat is NOT supported.
    /// </para>
    /// </summary>
    [IfxDescription(IfxResourceId.IfxConnectionStringBuilder_RetrieveXmlInBinaryFormat)]
    [IfxCategory(IfxResourceId.DataCategory_Behavior)]
    public bool RetrieveXmlInBinaryFormat
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_RetrieveXmlInBinaryFormat);
        }

        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_RetrieveXmlInBinaryFormat, 0, connectionId, IfxTraceValueType.Boolean, 0, _bRetrieveXmlInBinaryFormat);
        }
        return _bRetrieveXmlInBinaryFormat;
      }
      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(IfxTraceId.IfxCommand_set_RetrieveXmlInBinaryFormat, IfxTraceValueType.Boolean, 0, value);
        }
        // Blocked while the command is Executing or Fetching; allowed in the Closed state.
        if ((ConnectionState.Executing == cmdState) || (ConnectionState.Fetching == cmdState))
        {
          throw ADP.InvalidOperation(@"RetrieveXmlInBinaryFormat");
        }

        _bRetrieveXmlInBinaryFormat = value;
        _bRetrieveXmlInBinaryFormatSet = true;

        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_set_RetrieveXmlInBinaryFormat, 0, connectionId);
        }
      }
    }

    internal bool _bRetrieveXmlInBinaryFormatSet = false;


    /// <exclude/>	
    internal bool RequestOptLockColumns
    {
      // Reports true only when requested and the current connection supports optimistic locking;
      // with no connection it reports false.
      get { return (_bRequestOptLockColumns && (null != _connection) && (_connection.ServerSupports(IfxServerFeatures.OPT_LOCK))); }
      set
      {
        // A real change drops the prepared flag, so the next Prepare passes the changed option bit
        // to the native prepare. The column descriptor is dropped without OnSchemaChanging, so an
        // active reader does not block this setter.
        if (value != _bRequestOptLockColumns)
        {
          _bRequestOptLockColumns = value;

          // which effects the re-preparation flow
          Prepared = false;
          // which does not require a schema refresh.
          m_readerColInfoDD = null;
        }
      }
    }

    internal bool _bRequestOptLockColumns = false;

    /// <exclude/>	
    [SecuritySafeCritical]
    internal IntPtr GetStatementHandle()
    {
      // Creates the wrapper and its 4096-byte native reader buffer on first use. On each call it
      // refreshes the wrapper's back references to the current connection and command, then either
      // reuses the existing statement handle or allocates and links a new one.
      if (null == _cmdWrapper)
      {
        _cmdWrapper = new CMDWrapper();
      }

      // Refreshed every time because the connection may have been reassigned since the wrapper was
      // created.
      _cmdWrapper._connection = _connection;
      _cmdWrapper._command = this;

      if (null == _cmdWrapper._dataReaderBuf)
      {
        _cmdWrapper._dataReaderBuf = new CNativeBuffer(4096);  //UNSAFE
      }

      IntPtr stmt = _cmdWrapper._stmt;  // could have been inherited.

      if (IntPtr.Zero != stmt)
      {
        // A pending Cancel leaves a cursor open on the reused handle; it is closed here before the
        // handle is used again, and the flag is cleared.
        if (_canceling)
        { // MDAC 53748
          UnsafeNativeMethods.Ifx32.SQLFreeStmt(_cmdWrapper._stmt, (short)Ifx32.STMT.CLOSE);   //UNSAFE
          _canceling = false;
        }
        // We don't want to unbind params buffers
        // since the params are lazily updated when ExecuteCommand is called,
        // and if we unbind, they will be unbound before we call SQLParamData,
        // and the addresses from write-back and out params won't be valid.

        if (null != _parameterCollection)
        {
          if (0 < _parameterCollection.Count)
          {
            // Only a bound collection is unbound, and the flag is cleared afterwards so the
            // parameters rebind on the next execution.
            if (_parameterCollection.CollectionIsBound)
            {
              Ifx32.RETCODE retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLFreeStmt(stmt, (short)Ifx32.STMT.UNBIND);
              // An unbind failure is only traced and the handle is still returned for use.
              if (retcode != Ifx32.RETCODE.SUCCESS)
              {
                //GC will finalize the handle if we cannot free it.
                ADP.TraceException(new System.Exception(@"SQLFreeStmt(stmt, (short)Ifx32.STMT.UNBIND) failed with retcode " + retcode));
              }
              _parameterCollection.CollectionIsBound = false;
            }
          }
        }

      }
      else
      {
        // Since we don't have a command wrapper which signifies LINKED to the statement list. We can't possible have a stmt handle from a prepared stmt.
        _isPrepared = false;
        _bPreparedWithExtendedDescribe = false;
        _canceling = false; // a new handle has no statement running that a Cancel could apply to
        // A new handle has nothing prepared on it, so the prepared flags are cleared above.
        // Allocation also links the handle into the connection's statement list and reports
        // whether host-variable markers are enabled for it.
        AllocateAndLinkStatementHandle(out stmt, ref _cmdWrapper._pStmtListLink, out _bHostVarParamEnabled); //UNSAFE
        _cmdWrapper._stmt = stmt;
      }

      return stmt;
    }

    /// <summary>
    /// Needs the wrapper that GetStatementHandle creates. The key-info handle has its own list-link
    /// field, is allocated as internal, and is never unbound here.
    /// </summary>
    private IntPtr GetKeyInfoStatementHandle()
    {
      if (null == _cmdWrapper)
      {
        ADP.TraceException(new Exception(@"must have CmdWrapper object when calling GetKeyInfoStatementHandle()"));
        return IntPtr.Zero;
      }

      // A nonzero handle is reused as it is; only a zero handle leads to a new allocation.
      IntPtr stmt = _cmdWrapper._keyinfostmt;  // could have been inherited.

      if (IntPtr.Zero != stmt)
      {
        // as of now, key info handle never gets unbound.
      }
      else
      {
        bool dummyHostVarParamEnabled;  //We don't expect to pass any parameters to internal queries.
        // set IsInternal to true, so allocated stmt is not linked to pNextStmtHandle link list used for general statement allocations.
        AllocateAndLinkStatementHandle(out stmt, ref _cmdWrapper._pKeyInfoStmtListLink, out dummyHostVarParamEnabled, true); //UNSAFE
        _cmdWrapper._keyinfostmt = stmt;
      }

      return stmt;
    }

    //Backwards compatible method to not break other implementations.
    private void AllocateAndLinkStatementHandle(out IntPtr stmt, ref IntPtr pStmtListLink, out bool bHostVarParamEnabled)
    {
      // Default overload for ordinary statements: fInternal false.
      AllocateAndLinkStatementHandle(out stmt, ref pStmtListLink, out bHostVarParamEnabled, false);
    }

    [SecuritySafeCritical]
    private void AllocateAndLinkStatementHandle(out IntPtr stmt, ref IntPtr pStmtListLink, out bool bHostVarParamEnabled, bool fInternal)
    {
      IntPtr pItem = IntPtr.Zero;
      Ifx32.RETCODE retcode;
      int connFlags = 0;
      bool localtraceflag = IfxTrace.IsTraceOn();

      // Passing 1 marks an internal statement. The returned flags keep the process trace state in
      // line with the connection: bit 1 turns tracing on or off, and bit 4 enables host variables.
      // For example, flags 5 turns tracing on and enables host variables; flags 4 turns tracing
      // off if it was on and enables host variables.
      retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLAllocStmtADONET(_connection._dbcWrapper._dbc, //UNSAFE
                                              fInternal ? 1 : 0, out stmt, out connFlags);
      // flag 1: trace is on for the connection
      if (!localtraceflag && ((connFlags & 1) == 1))
      {
        IfxTrace.SetIfxTraceOn();
      }
      else if (localtraceflag && ((connFlags & 1) != 1))
      {
        IfxTrace.SetIfxTraceOff();
      }

      // flag 4: host variable parameters are enabled
      if ((connFlags & 4) == 4)
      {
        // This output is set before the return code is checked, so it is filled even when
        // allocation fails.
        bHostVarParamEnabled = true;
      }
      else
      {
        bHostVarParamEnabled = false;
      }

      // The flags above are applied before the error is raised, so a failed allocation can still
      // change the trace state.
      if (Ifx32.RETCODE.SUCCESS != retcode)
      {
        _connection.HandleError(_connection._dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
      }

      // The 24-byte link element is allocated from the connection's pool only the first time this
      // link field is empty; later calls reuse it. The statement handle is then written at byte
      // offset 16 of the link, whether it is new or reused.
      if (pStmtListLink == IntPtr.Zero)
      {
        int nRetCode;

        // allocate the link element (>24 bytes) as MEMPOOL, since we need this till the connection is closed.
        nRetCode = UnsafeNativeMethods.Ifx32.nmpAllocMem(_pool, 24, ref pItem); //UNSAFE
        // The pool allocator reports failure with a nonzero code, which is turned into an
        // OutOfMemoryException.
        if (0 != nRetCode)
          throw ADP.TraceException(new OutOfMemoryException());

        // link items point to the statement handle, next link, and the previous link
        // The rest are pointing to parent and command element and are intialized at the construction time of the command.
        SafeNativeMethods.ZeroMemory(pItem, 24);

        // add our new item to beginning of list
        IntPtr _plistlock = _cmdWrapper._pListLock;
        // The link is inserted at the head of the connection's list. The list-lock pointer is
        // passed by reference and stored back in the wrapper so later calls use the same lock.
        bool retval = _connection.InsertStmtListLink(pItem, ref _plistlock);
        _cmdWrapper._pListLock = _plistlock;
        // When the connection has no list to insert into, both the link element and the new
        // statement handle are freed before the error is reported.
        if (false == retval)
        {
          // free the mem if no list is available.
          UnsafeNativeMethods.Ifx32.nmpFreeMem(pItem);
          UnsafeNativeMethods.Ifx32.SQLFreeHandle((short)Ifx32.SQL_HANDLE.STMT, stmt);
          IfxConnPool.HandleUnknownErrors("AllocateandLinkStatementHandle", ADP.InvalidOperation(), true);
        }

        // now its safe to assign our buffer.
        pStmtListLink = pItem;
      }

      // set the statement field in our link
      Marshal.WriteIntPtr(pStmtListLink, 16, stmt);

      return;
    }
    #endregion

    /// <summary>
    /// Attempts to cancel the execution of an <see cref="IfxCommand"/>.
    /// </summary>
    /// <remarks>
    /// <IMPORTANT> Cancel only works if you are calling it from another thread.
    /// Cancel applies to a command that is currently executing. And that command, if
    /// it is a select statement, must be in the fetching stage. If a select is
    /// executing, and the fetched has not yet been started for a given statement,
    /// you cannot cancel it. Period.
    /// </IMPORTANT>
    /// </remarks>
    [SecuritySafeCritical]
    public override void Cancel()
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry(IfxTraceId.IfxCommand_Cancel);
      }

      // Cancel needs an open connection. It sets _canceling even when there is no statement to
      // cancel; the next GetStatementHandle closes the cursor of a handle it reuses and clears the
      // flag on a new one. The native return code is ignored.
      if (null == _connection)
      {
        // Both a connection and an open state are required before the flag is touched, so a failed
        // Cancel leaves _canceling unchanged.
        throw ADP.ConnectionRequired(@"Cancel");
      }
      if (ConnectionState.Open != _connection.State)
      {
        throw ADP.OpenConnectionRequired(@"Cancel", _connection.State);
      }

      // must cancel any command, if statement handle allocated
      _canceling = true;
      // With no wrapper or no statement handle there is nothing to cancel natively; only the flag
      // is set.
      if (null != _cmdWrapper)
      {
        if (IntPtr.Zero != _cmdWrapper._stmt)
        {
          Ifx32.RETCODE retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLCancel(_cmdWrapper._stmt); //UNSAFE
        }
      }

      if (useTrace)
      {
        IfxTrace.PDExit(IfxTraceId.IfxCommand_Cancel, 0, connectionId);
      }
    }

    object ICloneable.Clone()
    {
      return InternalClone();
    }

    internal object InternalClone()
    {
      // Properties are copied through their setters, so each copy goes through the same validation
      // and side effects as a caller's assignment.
      IfxCommand clonedCommand = new IfxCommand();

      clonedCommand.CommandText = CommandText;
      // The timeout setter marks the clone's timeout as explicit before its connection is
      // assigned, so the Connection setter below does not replace it with the connection's query
      // timeout.
      clonedCommand.CommandTimeout = CommandTimeout;
      clonedCommand.CommandType = CommandType;
      // Assigning the connection registers the clone with it and copies connection defaults; the
      // explicit values copied below then overwrite those defaults.
      clonedCommand.Connection = Connection;

      clonedCommand.Transaction = Transaction;
      clonedCommand.UpdatedRowSource = UpdatedRowSource;
      clonedCommand.bEFCaller = bEFCaller;

      // Each parameter is cloned on its own, so the two commands do not share parameter objects.
      if ((null != _parameterCollection) && (0 < Parameters.Count))
      {
        IfxParameterCollection dstParams = clonedCommand.Parameters;
        foreach (ICloneable param in Parameters)
        {
          dstParams.Add(param.Clone());
        }
      }

      // These three are reference types and are assigned, not copied, so the clone shares the same
      // dictionary, list and array as the source.
      if (OverrideColumnReturnTypes != null)
        clonedCommand.OverrideColumnReturnTypes = OverrideColumnReturnTypes;
      if (ReplaceParametersWithValues != null)
        clonedCommand.ReplaceParametersWithValues = ReplaceParametersWithValues;
      if (RowsToSkipAndLimit != null)
        clonedCommand.RowsToSkipAndLimit = RowsToSkipAndLimit;
      clonedCommand.AllowBooleanInputInParameters = AllowBooleanInputInParameters;

      // Copied after the Connection setter, so the source's value wins over the one taken from the
      // connection.
      clonedCommand._bResultSetAsReturnValue = this._bResultSetAsReturnValue;

      clonedCommand._bRetrieveXmlInBinaryFormat    = _bRetrieveXmlInBinaryFormat;   
      clonedCommand._bRetrieveXmlInBinaryFormatSet = _bRetrieveXmlInBinaryFormatSet;

      clonedCommand._bCommandTimeoutSet       = _bCommandTimeoutSet;
      clonedCommand._bRequestOptLockColumns   = _bRequestOptLockColumns;

      //MDAC 83148
      clonedCommand.m_iBlockForNRows = this.m_iBlockForNRows;
      clonedCommand.m_bBlockForNRowsSet = this.m_bBlockForNRowsSet;
      clonedCommand._bAtomicArrayInput = this._bAtomicArrayInput;
      clonedCommand._iArrayBindCount = this._iArrayBindCount;
      // The CommitOnEOF value and its set flag are copied last, undoing any server-type default
      // the clone's Connection setter may have applied.
      clonedCommand._bCommitOnEOF = this._bCommitOnEOF;
      clonedCommand._bCommitOnEofSet = this._bCommitOnEofSet;
      clonedCommand._bRetValForSP = this._bRetValForSP;
      return clonedCommand;
    }


    #region Discard

    /// <exclude/>
    internal bool RecoverFromConnection()
    {
      // Lets the connection reclaim a command whose reader was collected; returns true only if the
      // command is idle afterwards.
      DisposeDeadDataReader();

      return (ConnectionState.Closed == cmdState);
    }

    /// <exclude/>
    internal void CloseFromConnection()
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry(IfxTraceId.IfxCommand_CloseFromConnection);
      }

      // close any open data reader
      DisposeDataReader();


      // check for pending sqlfreestmt :  1. data reader may be, 2. the command may be still executing
      if (null != _cmdWrapper)
      {
        // The open reader is disposed first, then the statement is dismissed and the wrapper
        // dropped. The next execution therefore allocates and links a new handle through
        // GetStatementHandle.
        _cmdWrapper.DismissStatement(true); // UNSAFE WITHIN
      }
      _cmdWrapper = null;
      _isPrepared = false;
      _bPreparedWithExtendedDescribe = false;
      _hdesc = IntPtr.Zero;

      // The transaction is dropped together with the handle, so a later execution must be given a
      // transaction again.
      transaction = null;

      if (useTrace)
      {
        IfxTrace.PDExit(IfxTraceId.IfxCommand_CloseFromConnection, 0, connectionId);
      }

    }

    /// <exclude/>
    internal void CloseFromDataReader()
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry(IfxTraceId.IfxCommand_CloseFromDataReader);
      }

      // disconnect the reader from the command, and let the command retake control of the wrapper
      weakDataReaderReference = null;

      // force connection back to open
      if (null != _connection)
      {
        // Tells the connection it is no longer executing, so it can be used or closed again.
        _connection.SetStateExecutingFalse();
      }

      // Only this command's flag is cleared; readers of chained commands are not affected.
      DataReaderOpen = false;
      cmdState = ConnectionState.Closed;    // force closed so connection can be closed.

      if (useTrace)
      {
        IfxTrace.PDExit(IfxTraceId.IfxCommand_CloseFromDataReader, 0, connectionId);
      }

    }
    #endregion

    #region Parameters

    /// <exclude/>	
    new public IfxParameter CreateParameter()
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry(IfxTraceId.IfxCommand_CreateParameter);
      }

      // The new parameter is not added to Parameters; the caller must add it.
      IfxParameter param = new IfxParameter();
      if (useTrace)
      {
        IfxTrace.PDExit1(IfxTraceId.IfxCommand_CreateParameter, 0, connectionId, IfxTraceValueType.String, 0, param);
      }
      return param;
    }
    #endregion
    #region Execution
    public override int ExecuteNonQuery()
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry(IfxTraceId.IfxCommand_ExecuteNonQuery);
      }
      // The permission demand comes before any state changes, so a refusal leaves the command
      // untouched.
      IfxConnection.IfxPermission.Demand();
      // The flag marks a non-query run for the code below it and is cleared in the finally block,
      // even when execution throws.
      _cmdProperty |= IfxCmdProperty.ExecNonQuery;

      int recordsAffected = -1;
      try
      {
        // The result-set path returns a boxed count that is cast back to int; it is -1 when
        // nothing updated the count.
        if (_bResultSetAsReturnValue)
        {
          recordsAffected = (int)ExecuteForResultSetAsReturnValue(@"ExecuteNonQuery", CommandBehavior.Default);
        }
        else
        {
          recordsAffected = ExecuteNonQueryObject();
        }
      }
      finally
      {
        _cmdProperty &= ~IfxCmdProperty.ExecNonQuery;
        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_ExecuteNonQuery, 0, connectionId, IfxTraceValueType.Int32, 0, recordsAffected);
        }
      }

      // Runs only after a normal return, never after an exception; while an update batch adapter
      // is attached to the connection the chain check is skipped.
      if (Connection.m_updatebatchda == null)
        this.Connection.CheckChain();
      return recordsAffected;
    }

    /// <exclude/>	
    new public IfxDataReader ExecuteReader()
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry(IfxTraceId.IfxCommand_ExecuteReader);
      }

      IfxDataReader dataReader = null;

      // The overload below checks the flag again itself, so both branches end in the same two
      // execution paths.
      if (_bResultSetAsReturnValue)
      {
        dataReader = (IfxDataReader)ExecuteForResultSetAsReturnValue("ExecuteReader", CommandBehavior.Default);
      }
      else
      {
        dataReader = ExecuteReader(CommandBehavior.Default);
      }

      if (useTrace)
      {
        IfxTrace.PDExit1(IfxTraceId.IfxCommand_ExecuteReader, 0, connectionId, IfxTraceValueType.String, 0, dataReader);
      }
      return dataReader;

    }

    /// <exclude/>	
    new public IfxDataReader ExecuteReader(CommandBehavior behavior)
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry1(IfxTraceId.IfxCommand_ExecuteReader, IfxTraceValueType.String, 0, behavior);
      }

      IfxDataReader dataReader = null;
      IfxConnection.IfxPermission.Demand();

      // The permission demand above comes first in both branches.
      if (_bResultSetAsReturnValue)
      {
        dataReader = (IfxDataReader)ExecuteForResultSetAsReturnValue("ExecuteReader", behavior);
      }
      else
      {
        dataReader = ExecuteReaderObject(behavior, @"ExecuteReader");
      }

      if (useTrace)
      {
        IfxTrace.PDExit1(IfxTraceId.IfxCommand_ExecuteReader, 0, connectionId, IfxTraceValueType.String, 0, dataReader);
      }
      return dataReader;
    }
    #endregion

    #region Old, existing copy of Execution

    /// <exclude/>	
    [SecuritySafeCritical]
    internal IfxDataReader ExecuteReaderObject(CommandBehavior behavior, string method)
    {
      // Plain reader execution: forward-only cursor, no abort on optimistic value change, no
      // skipping of deleted rows, not a result set, no row limit, and normal validation.
      return ExecuteReaderObject(behavior, method, IfxCursorType.ForwardOnly, false, false, false, 0, false);
    }


    [SecuritySafeCritical]
    private IfxDataReader ExecuteReaderObject(CommandBehavior behavior, string method, bool skipInitialValidation)
    {
      // Used by ExecuteForResultSetAsReturnValue, which has already taken the connection latch and
      // validated, so the initial validation is skipped.
      return ExecuteReaderObject(behavior, method, IfxCursorType.ForwardOnly, false, false, false, 0, skipInitialValidation);
    }

    [SecuritySafeCritical]
    internal IfxDataReader ExecuteReaderObject(CommandBehavior behavior, string method, IfxCursorType reqCursorType, bool abortOnOptValueChg, bool skipDeleted, bool isResultSet, int maxRows)
    {
      return ExecuteReaderObject(behavior, method, reqCursorType, abortOnOptValueChg, skipDeleted, isResultSet, maxRows, false);
    }


    [SecuritySafeCritical]
    private int ExecuteNonQueryObject()
    {
      // Non-query execution with normal validation.
      return ExecuteNonQueryObject(false);
    }

    /// <exclude/>	
    public XmlReader ExecuteXmlReader()
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry(IfxTraceId.IfxCommand_ExecuteXmlReader);
      }
      if (useTrace)
      {
        IfxTrace.PDData1(IfxTraceId.IfxCommand_ExecuteXmlReader, 10, IfxTraceValueType.String, 0, _cmdText);
      }
      // Checked against the raw text, so an empty CommandText fails before any execution.
      if (string.IsNullOrEmpty(_cmdText))
      {
        if (useTrace)
        {
          connectionId |= 1;
        }
        throw ADP.CommandTextRequired(@"ExecuteXmlReader");
      }

      XmlReader rdr = null;
      // The lowercased copy is used only to find clauses; the cut is applied to the original text
      // at the same index.
      string stmtTxt = _cmdText.ToLower();
      string szOrigCmdText = _cmdText;
      bool bDoSchema = false;
      bool bIsForXmlQuery = false;

      // A "for xml" clause is cut off the command text for this execution and rebuilt on the
      // client. The original text is put back once the statement has been executed.
      if (false == _bIsXmlCommand)
      {
        // For "select a from t for xml auto, xmldata" the text becomes "select a from t " for
        // execution, and DoSchema is set because "xmldata" appears after the clause.
        int nIndex = stmtTxt.IndexOf(@"for xml");
        if (-1 != nIndex)
        {
          // remove the FOR XML clause
          _cmdText = _cmdText.Substring(0, nIndex);

          // decorate our reader with this reader instead of default.
          bIsForXmlQuery = true;

          // check for query having xml data
          if (-1 != stmtTxt.IndexOf(@"xmldata", nIndex))
          {
            bDoSchema = true;
          }
        }
      }
      IfxDataReader reader;
      try
      {
        reader = ExecuteReaderObject(CommandBehavior.Default, @"ExecuteXmlReader");
      }
      finally
      {
        // The field is swapped directly rather than through the setter, so no caches are reset.
        // AdjustedCommandText sees that the constructed text changed, rescans and drops the
        // prepared flag, both for this run and for the next run with the restored text.
        _cmdText = szOrigCmdText;
      }
      // The same root name is used for both the start and the end tag.
      if (null != _xmlRoot)
      {
        reader.RootTagStart = _xmlRoot;
        reader.RootTagEnd = _xmlRoot;
      }

      if (false == bIsForXmlQuery)
      {
        // Without a FOR XML clause the XML comes from the first column of the first row. When
        // there is no row or the value is null, an empty document is returned instead: just the
        // root tags, or an empty string if no root was set.
        if (reader.Read() && (false == reader.IsDBNull(0)))
        {
          rdr = reader.GetXmlReader(0, false, true);
        }
        else
        {
          //we need to return an empty xml document with just a single root element
          StringReader strRdr;
          // The reader is closed only in this empty-result branch; in the other branches it stays
          // open behind the returned XML reader.
          if (null != _xmlRoot)
          {
            strRdr = new StringReader(reader.RootTagStart + reader.RootTagEnd);
          }
          else
          {
            strRdr = new StringReader(String.Empty);
          }
          XmlTextReader textRdr = new XmlTextReader(strRdr);
          textRdr.DtdProcessing = DtdProcessing.Prohibit;
          rdr = textRdr;
          reader.Close();
        }
      }
      else
      {
        // With a FOR XML clause, the wrapping reader turns the rows into XML on the client, adding
        // a schema when "xmldata" was found.
        rdr = new IfxForXmlReader(reader);
        ((IfxForXmlReader)rdr).DoSchema = bDoSchema;
      }
      if (useTrace)
      {
        IfxTrace.PDExit1(IfxTraceId.IfxCommand_ExecuteXmlReader, 0, connectionId, IfxTraceValueType.String, 0, rdr);
      }
      return rdr;
    }

    /// <exclude/>	

    internal System.IO.Stream ExecuteStream()
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry(IfxTraceId.IfxCommand_ExecuteStream);
      }
      Stream rdr = null;
      // The lowercased text is not used further in this method.
      string stmtTxt = _cmdText.ToLower();

      // Executes under the ExecuteScalar method name.
      IfxDataReader reader = ExecuteReaderObject(CommandBehavior.Default, @"ExecuteScalar");
      try
      {
        if (null != _xmlRoot)
        {
          reader.RootTagStart = _xmlRoot;
          reader.RootTagEnd = _xmlRoot;
        }

        if (reader.Read())
        {
          rdr = reader.GetStream(0, true);
        }
      }
      finally
      {
        // The reader is closed only when no stream was obtained; a returned stream depends on the
        // reader staying open.
        if ((null == rdr) && (null != reader))
        {
          reader.Close();
        }
      }
      if (useTrace)
      {
        IfxTrace.PDExit(IfxTraceId.IfxCommand_ExecuteStream, 0, connectionId);

      }
      return rdr;
    }

    /// <exclude/>	
    public override object ExecuteScalar()
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry(IfxTraceId.IfxCommand_ExecuteScalar);
      }
      IfxConnection.IfxPermission.Demand();
      object result = null;
      IDataReader reader = null;
      try
      {
        if (_bResultSetAsReturnValue)
        {
          reader = (IDataReader)ExecuteForResultSetAsReturnValue(@"ExecuteScalar", CommandBehavior.Default);
        }
        else
        {
          reader = ExecuteReaderObject(CommandBehavior.Default, @"ExecuteScalar");
        }

        // Returns null when there is no reader, no row or no column; otherwise the first column of
        // the first row. On the return-value path, a call that yields no second result also ends
        // as null.
        if ((null != reader) && (reader.Read()) && (0 < reader.FieldCount))
        {
          result = reader.GetValue(0);
        }
      }
      finally
      {
        // The reader is always disposed, so only one value can be taken and the command returns to
        // an idle state.
        if (null != reader)
        {
          reader.Dispose();
          reader = null;
        }
        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_ExecuteScalar, 0, connectionId, IfxTraceValueType.String, 0, result);
        }
      }
      return result;
    }
    #endregion
    #region Prepare

    /// <exclude/>	
    internal void OnSchemaChanging()
    {
      //for subs and nested eventhandlers in subs
      if (null != nextCmd)
      {
        // Each next link is saved before its command is disposed, because disposal may clear that
        // command's own fields.
        IfxCommand nextSub;
        for (IfxCommand sub = nextCmd; null != sub; sub = nextSub)
        {
          nextSub = sub.nextCmd;
          sub.Dispose();
        }
        nextCmd = null;
      }

      // After a collected reader has been reaped, any state other than Closed means a reader or
      // execution is still active, and the change is refused.
      if (ConnectionState.Closed != cmdState)
      {
        DisposeDeadDataReader();  // check for a dead data reader if we still think we are connected...

        if (ConnectionState.Closed != cmdState)
        { // there is an active datareader
          throw ADP.CommandIsActive(this, cmdState);
        }
      }
    }

    internal void OnSchemaChangingAllowActiveCommand()
    {

      // Same reaping as OnSchemaChanging, but an active command is allowed to continue without an
      // exception.
      if (ConnectionState.Closed != cmdState)  // there might be an active data reader...
      {
        DisposeDeadDataReader();  // check for a dead data reader if we still think we are connected...

        // We don't error out here.
      }

    }

    /// <exclude/>	
    [SecuritySafeCritical]
    public override void Prepare()
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry(IfxTraceId.IfxCommand_Prepare);
      }
      IntPtr statementHandle = IntPtr.Zero;

      IfxConnection.IfxPermission.Demand();
      // Needs an open connection; an empty message is passed to the InvalidOperation exception.
      if (null == _connection || (!_connection.IsOpen))
      {
        throw ADP.InvalidOperation(string.Empty);
      }

      // Nothing is prepared for TableDirect; the method returns before GetStatementHandle or the
      // trace exit.
      if (CommandType.TableDirect == CommandType)
      {
        return;
      }
      else
      {
        // Reuses or allocates the handle, closing a cancelled cursor and unbinding bound
        // parameters first.
        statementHandle = GetStatementHandle();
        int fOptions = 0;
        fOptions &= ~0x40000000;
        // The option bit passed to the native prepare follows RequestOptLockColumns, so it is set
        // only when the server supports optimistic locking.
        if (RequestOptLockColumns)
        {
          fOptions |= 0x08000000;
        }
        else
        {
          fOptions &= ~0x08000000;
        }

        // This bit is added when an earlier preparation used the extended describe.
        if (_bPreparedWithExtendedDescribe)
        {
          fOptions |= 0x00000004;
        }

        // MDAC 65469
        Ifx32.RETCODE retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLPrepareADONET(statementHandle, AdjustedCommandText, fOptions, CommandTimeout); // UNSAFE
        // Reading AdjustedCommandText in the call above may rescan the text; a failed prepare is
        // reported here before the prepared flag is set.
        if (Ifx32.RETCODE.SUCCESS != retcode)
        {
          _connection.HandleError(statementHandle, Ifx32.SQL_HANDLE.STMT, retcode);
        }

        // The prepared flag is set only after a successful native prepare, and the handle is
        // stored back into the wrapper.
        _isPrepared = true;
        StatementHandle = statementHandle; // remember that we have prepared it.	
        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_Prepare, 0, connectionId);
        }
        return;
      }
    }
    #endregion
    #region Execution & Execution Helpers

    internal bool Prepared
    {
      // Raw flag access with no side effects; RequestOptLockColumns clears it to force a new
      // preparation.
      get { return _isPrepared; }
      set { _isPrepared = value; }
    }

    /// <summary>
    /// The scan result is cached until CommandText is set to a different value, which nulls the
    /// cache, or until the constructed text changes, for example after a change of CommandType or
    /// of the parameters.
    /// </summary>
    internal string AdjustedCommandText
    {
      get
      {
        // The constructed text is rebuilt on every read and compared with the one that was last
        // scanned. For example, adding a third parameter to StoredProcedure "p" turns "CALL
        // p(?,?)" into "CALL p(?,?,?)", which triggers a rescan.
        string szConstructed = ConstructedCommandText;
        if ((null == _szAdjustedCommandText) || (szConstructed != _szConstructedCommandText))
        {
          // Only a rescan that replaces an earlier result drops the prepared flag; the first scan
          // after a text change leaves the flag alone, since the setter already cleared it.
          if (null != _szAdjustedCommandText)
          {
            _isPrepared = false;
          }
          _szConstructedCommandText = szConstructed;
          ScanCommandText(szConstructed, out _szAdjustedCommandText, out _stmtType, out _bRetValFound, out _namedParamList);
        }
        return _szAdjustedCommandText;
      }
    }

    /// <summary>
    /// The constructed text that produced the current cached scan; AdjustedCommandText compares it
    /// with a new build to detect changes.
    /// </summary>
    private string _szConstructedCommandText = null;

    private string ConstructedCommandText
    {
      get
      {
        // Reading this property resets _bRetValForSP; only the stored-procedure branch with a
        // leading ReturnValue parameter sets it again.
        _bRetValForSP = false;
        string cmdText;

        // convert the command text - based on the type...
        if (commandType == CommandType.TableDirect)
        {
          // TableDirect treats the text as a table name, so "t" becomes "SELECT * FROM t".
          cmdText = "SELECT * FROM " + this._cmdText;
        }
        else if (commandType == CommandType.StoredProcedure)
        {
          if ((null != _parameterCollection) && (_parameterCollection.Count > 0))
          {
            int i;
            StringBuilder cmdBuilder = new StringBuilder();

            // Only the first parameter's direction is checked. A return value takes the leading
            // "?=", and the argument list has one marker fewer than the parameter count: with 1
            // parameter "{?=CALL p()}", with 3 parameters "{?=CALL p(?,?)}".
            if (_parameterCollection[0].Direction == ParameterDirection.ReturnValue)
            {
              _bRetValForSP = true;
              cmdBuilder.Append("{?=CALL " + this._cmdText + "(");
              if (_parameterCollection.Count > 1)
              {
                cmdBuilder.Append("?");
              }
              for (i = 2; i < _parameterCollection.Count; ++i)
              {
                cmdBuilder.Append(",?");
              }
              cmdBuilder.Append(")}");
            }
            else
            {
              // One marker per parameter: with 2 parameters, "CALL p(?,?)".
              cmdBuilder.Append("CALL " + this._cmdText + "(?");
              for (i = 1; i < _parameterCollection.Count; ++i)
              {
                cmdBuilder.Append(",?");
              }
              cmdBuilder.Append(")");
            }

            cmdText = cmdBuilder.ToString();
          }
          else
          {
            // With no parameter collection, or an empty one, the procedure is called with an empty
            // argument list.
            cmdText = "CALL " + this._cmdText + "()";
          }
        }
        else
        {
          cmdText = _cmdText;
        }

        return cmdText;
      }
    }


    /// <summary>
    /// Text that starts with XQUERY, after optional whitespace and in any letter case, skips marker
    /// scanning entirely.
    /// </summary>
    static private Regex regexXQ = new Regex(@"^\s*XQUERY",
      RegexOptions.Compiled |
      RegexOptions.IgnoreCase |
      RegexOptions.ExplicitCapture
      );

    /// <summary>
    /// Text that starts with CREATE, in any letter case, is also passed through unscanned, so
    /// markers inside routine bodies stay as written.
    /// </summary>
    static private Regex regexDDL = new Regex(@"^\s*CREATE",
      RegexOptions.Compiled |
      RegexOptions.IgnoreCase |
      RegexOptions.ExplicitCapture
      );

    /// <summary>
    /// Matches text wholly wrapped in braces and captures what is inside them; unlike the others
    /// this pattern is case-sensitive, which does not matter for braces.
    /// </summary>
    static private Regex regexCurly = new Regex(@"^\s*{\s*(?<Stmt>.*)\s*}\s*$",
      RegexOptions.Compiled |
      RegexOptions.ExplicitCapture
      );

    static private Regex regexRetval = new Regex(@"\s*((?<RetVal>\?|\@[\w@#$]+)\s*=){0,1}\s*(?<StmtType>\w+).*\s*",
      RegexOptions.Compiled |
      RegexOptions.ExplicitCapture
      );

    private void ScanCommandText(String szInCommandText, out String szOutCommandText, out IfxStmtType stmtType,
                                 out bool bRetValFound, out List<string> namedParamList)
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry1(IfxTraceId.IfxCommand_ScanCommandText, IfxTraceValueType.String, 0, szInCommandText);
      }

      // set-out parameters to pass-through values...
      szOutCommandText = szInCommandText;
      // These defaults are what callers get for XQUERY and CREATE text, and for null text:
      // unchanged text, Undefined type, no return value and no marker list.
      stmtType = IfxStmtType.Undefined;
      bRetValFound = false;
      namedParamList = null;

      //Since cmdText is required to be nonnull for Validate to be successful..we can assume here that cmdText is non-null..
      if (null != szInCommandText)
      {
        Match matchRetval = null;
        Match matchXQ = null;
        Match matchDDL = null;
        bool bAdjf = false;

        string work = szInCommandText;

        // Both prefix tests run on the full text before any braces are stripped.
        matchXQ = regexXQ.Match(work);
        matchDDL = regexDDL.Match(work);

        if ((null == matchXQ || false == matchXQ.Success))
        {
          if ((null == matchDDL || false == matchDDL.Success))
          {
            // Outer braces are stripped for scanning and added back around the rebuilt text, so "{
            // call p(@a) }" is scanned without its braces and still returned wrapped in them.
            Match matchCurly = regexCurly.Match(work);
            if (null != matchCurly && true == matchCurly.Success)
            {
              work = matchCurly.Groups["Stmt"].Value;
              bAdjf = true;
            }

            matchRetval = regexRetval.Match(work);
          }
        }

        // check for SELECT, else adjust return value...
        if (null == matchXQ || false == matchXQ.Success)
        {
          // For now only process alpha numeric and @ (dynamic variables as prepared statements) not
          // related to host variables.
          if ((null == matchDDL || false == matchDDL.Success))
          {
            // An unknown keyword leaves the type as Undefined; the name lookup ignores letter
            // case, so "call" and "CALL" give the same type.
            if (null != matchRetval && true == matchRetval.Success)
            {
              if (0 < matchRetval.Groups["RetVal"].Value.Length)
              {
                bRetValFound = true;
              }
              if (!nmpUtils.EnumTryNameParse<IfxStmtType>(matchRetval.Groups["StmtType"].Value, true, out stmtType))
              {
                stmtType = IfxStmtType.Undefined;
              }
            }
            // The text is rebuilt one character at a time from the possibly brace-stripped text,
            // copying everything except the markers it replaces.
            namedParamList = new List<string>();
            StringBuilder parsedString = new StringBuilder(szInCommandText.Length);
            if (bAdjf)
            {
              parsedString.Append(@"{");
            }
            int i, len;
            int _result;
            int N = work.Length;
            bool putQmark = true;

            // By default we are going to do host variables, but if we see all the parameters
            // are named @param, then we will revert to that format instead.
            for (i = 0; i < N; i++)
            {
              switch (work[i])
              {
                // Single-quoted literals are copied verbatim, up to and including the closing
                // quote, so 'a@b' is never treated as a marker; an unterminated quote is copied to
                // the end.
                case '\'':
                  putQmark = false;
                  do
                  {
                    parsedString.Append(work[i++]);
                  }
                  while (i < N && work[i] != '\'');
                  if (i < N)
                  {
                    parsedString.Append(work[i]);
                  }
                  break;
                // Double-quoted identifiers are copied the same way, so markers inside them are
                // left alone.
                case '"':
                  putQmark = false;
                  do
                  {
                    parsedString.Append(work[i++]);
                  }
                  while (i < N && work[i] != '\"');
                  if (i < N)
                  {
                    parsedString.Append(work[i]);
                  }
                  break;

                // A marker counts only at the start of the text or after whitespace or one of ( =
                // > < + - / * % ,. So "x@y" keeps its '@', while "a = @p" and "f(@p)" are markers.
                case ':':
                case '@':
                  // MDAC 86900 ':' should be a literal if the char to it's left IS NOT WhiteSpace
                  // MDAC 88378 ':' without a following param name should be allowed as a literal
                  // since expressions such as 'Sum(:' :A)' represent comparitive operations among params
                  if (i != 0 && ((!char.IsWhiteSpace(work[i - 1])) && work[i - 1] != '(' &&
                                 work[i - 1] != '=' && work[i - 1] != '>' && work[i - 1] != '<' &&
                                 work[i - 1] != '+' && work[i - 1] != '-' && work[i - 1] != '/' &&
                                 work[i - 1] != '*' && work[i - 1] != '%' && work[i - 1] != ','
                                ))
                  {  // If the potential paramter marker if NOT preceded by a delimiter, 
                    //then it cannot be a param marker.
                    putQmark = false;
                    parsedString.Append(work[i]);
                    break;
                  }
                  else if ((work[i] == ':') &&
                          ((!_connection._connSettings._bHostVarParameters) ||
                            (!_bHostVarParamEnabled) ||
                            (putQmark == true)
                          )
                         )
                  {
                    //We don't want to replace any embedded ':' with '?' 
                    //when host variable system is not in place.
                    parsedString.Append(work[i]);
                    // A ':' also stays literal unless both the connection setting and this
                    // handle's host-variable flag allow host variables and it is not the first
                    // token.
                    putQmark = false;
                    break;
                  }

                  // Marks an '@' found at the start of the text, which rules out the named ':name'
                  // form later on.
                  bool bIsDelimitedIdentifier = false;

                  //Check for delimited identifiers i.e : param="@ParamName"
                  if (work[i] == @"@"[0] && putQmark == true)
                  {
                    bIsDelimitedIdentifier = true;
                  }

                  // Replace param marker '@var' with '?' or leave it untouched if its a literal select @@var;
                  _result = i;
                  // _result keeps the marker's start index; len counts the marker character plus
                  // the name characters that follow.
                  len = 1;

                  // skip the param marker i.e. '@' || ':'
                  i++;
                  if (i < N)
                  {
                    char ch = work[i];
                    // Name characters are letters, digits, _ $ # @ and anything that is not
                    // whitespace, a symbol or punctuation. In "@p1)" the name is "@p1", stopping
                    // at ')'; "@@x" keeps both at-signs in the name.
                    while (char.IsLetterOrDigit(ch) || ch == '_' || ch == '$' || ch == '#' || ch == '@' || (!(char.IsWhiteSpace(ch) || char.IsSymbol(ch) || char.IsPunctuation(ch))))
                    {
                      len++;
                      i++;
                      if (i < N)
                      {
                        ch = work[i];
                      }
                      else
                      {
                        break;
                      }
                    }
                    // A lone '@' or ':' with no name after it is copied as a literal character.
                    if (len > 1)
                    {
                      string param = work.Substring(_result, len);

                      //For value replacement.
                      if (ReplaceParametersWithValues != null && ReplaceParametersWithValues.Contains(param) && _parameterCollection.Contains(param))
                      {
                        // The parameter's value is inlined as text and the parameter is removed
                        // without the schema-change check, so it never reaches namedParamList or
                        // the bound markers.
                        parsedString.Append(_parameterCollection[param].Value.ToString());
                        //Remove the parameter from this command
                        _parameterCollection.RemoveAt_NoSchemaChanging(param);
                      }
                      else
                      {
                        // Every kept marker is recorded in text order, so a name used twice
                        // appears twice and maps to two native markers.
                        namedParamList.Add(param);

                        // The named form ":name" is kept only when the server supports named
                        // markers, host variables are on in both the connection setting and the
                        // handle flag, and the marker was not the leading '@'. Otherwise it
                        // becomes '?'; for example "@id" becomes ":id" or "?".
                        if (Connection != null &&
                            Connection.ServerSupports(IfxServerFeatures.NAMED_PARAMETER_MARKER) &&
                            _connection._connSettings._bHostVarParameters &&
                            _bHostVarParamEnabled &&
                            (false == bIsDelimitedIdentifier)
                            )
                        {
                          // Leave this as a named param marker aka @laHostVar
                          parsedString.Append(IfxLiterals.ColonChar);
                          parsedString.Append(work.Substring(_result + 1, len - 1));
                        }
                        else
                        {
                          parsedString.Append(IfxLiterals.QMarkChar);
                        }
                      }
                    }
                    else
                    {
                      // Only the marker character is copied here; i points past it, hence i - 1.
                      parsedString.Append(work[i - 1]); //Append the literal @ or :
                    }
                    // Steps back one character, because the name loop stopped on the first
                    // character after the name and the for loop will advance again.
                    i--;
                  }
                  else
                  {// in case the char before @ is a literal and it was the last char in the string
                    parsedString.Append(work[i - 1]); //Append the literal '@' or ':' at the end of the string
                  }

                  // if we see a param marker at any place, then we will presume it
                  // is not a literal '@'.
                  putQmark = false;
                  break;

                case '/':
                  parsedString.Append(work[i]);
                  i++;
                  if (i < N)
                  {
                    char c = work[i];
                    if (c == '*')
                    {
                      // this is a C-style comment.     /* This is a comment. */
                      parsedString.Append(c);
                      bool bBreak = false;
                      while (!bBreak)
                      {
                        i++;
                        if (i < N)
                        {
                          c = work[i];
                          parsedString.Append(c);
                          if (c == '*')
                          {
                            // maybe we've reached the end
                            if ((i + 1 < N) && (work[i + 1] == '/'))
                            {
                              i++;
                              parsedString.Append('/');
                              bBreak = true;
                            }
                          }
                        }
                        else
                        {
                          break;
                        }
                      }
                    }
                    else
                    {
                      // A slash without '*' steps back so the next character goes through the
                      // switch normally.
                      i--;
                    }
                  }
                  break;
                default:
                  // Any non-whitespace character here ends the leading position tracked by
                  // putQmark.
                  parsedString.Append(work[i]);
                  if (!char.IsWhiteSpace(work[i]))
                    putQmark = false;
                  break;
              }
            }
            // Restores the braces stripped before scanning.
            if (bAdjf)
            {
              parsedString.Append(@"}");
            }
            // we have constructed a new statement text.
            szOutCommandText = parsedString.ToString();

            //MDAC Bug 58473
            if (namedParamList.Count == 0)
            {
              // Null, not an empty list, signals positional binding; callers test for null to
              // choose between index and name lookup.
              namedParamList = null;
            }
          }
        }

      }
      // adjust the commant text.
      if (useTrace)
      {
        IfxTrace.PDExit1(IfxTraceId.IfxCommand_ScanCommandText, 0, connectionId, IfxTraceValueType.String, 0, szOutCommandText);
      }

      return;
    }



    internal IfxRecord ExecuteRow()
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry(IfxTraceId.IfxCommand_ExecuteRow);
      }
      IfxConnection.IfxPermission.Demand();
      IfxRecord result = null;
      try
      {
        // Set inside the try, so the finally clears it even when execution throws.
        _cmdProperty |= IfxCmdProperty.ExecRow;
        IfxDataReader reader = ExecuteReaderObject(CommandBehavior.SingleRow, @"ExecuteRow");
        // Caching must be on before the row is examined so MaterializeDataAndClose can keep the
        // values after the reader closes.
        reader.CacheData = true;
        if (reader.HasRows)
        {
          int eleCount = reader.FieldCount;
          // The field count is read before the reader is closed; with no rows the reader is simply
          // closed and null is returned.
          reader.MaterializeDataAndClose();
          result = new IfxRecord(reader, eleCount);
        }
        else
        {
          reader.Close();
        }

        return result;
      }
      finally
      {
        _cmdProperty &= ~IfxCmdProperty.ExecRow;
        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_ExecuteRow, 0, connectionId, IfxTraceValueType.String, 0, result);
        }
      }
    }

    internal IfxDataReader ExecutePageReader(int startRow, int numRows)
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry2(IfxTraceId.IfxCommand_ExecutePageReader, IfxTraceValueType.Int32, 0, startRow, IfxTraceValueType.Int32, 0, numRows);
      }
      IfxDataReader result = null;
      bool fPageValid = false;

      try
      {
        _cmdProperty |= IfxCmdProperty.ExecPageReader;
        // validate parameters
        if (startRow <= 0)
        {
          // startRow is 1-based, so 0 and negative values are rejected; numRows of 0 is allowed.
          throw ADP.ArgumentOutOfRange("startRow");
        }
        if (numRows < 0)
        {
          throw ADP.ArgumentOutOfRange("numRows");
        }
        // Rejects a range whose last row would pass Int32.MaxValue, for example startRow =
        // Int32.MaxValue - 5 with numRows = 10.
        if ((int.MaxValue - startRow) < numRows)
        {
          throw ADP.SumOverflow(@"ExecutePageReader", @"startRow", @"numRows", @"Int32.MaxValue");
        }

        // validate the query is a select statement.
        string prefix = AdjustedCommandText;
        if (null != prefix)
        {
          // The first six characters of the trimmed, scanned text must be SELECT or VALUES,
          // compared in upper case with a fixed culture.
          prefix = prefix.Trim().Substring(0, 6).ToUpper(IfxConnectionString.LowerCaseKEYWORDS.Culture_enUS);
          if ((prefix != @"SELECT") && (prefix != @"VALUES"))
          {
            throw ADP.IfxCommand_SelectOnly(@"IfxCommand.ExecutePageReader");
          }

          // retrieve the data.
          result = ExecuteReaderObject(CommandBehavior.Default, @"ExecutePageReader",
            (((startRow == 1) && (prefix != @"VALUES"))
              ? (IfxCursorType.ForwardOnly)
              : (IfxCursorType.Static)),
            false,   // no 'Abort on Value Change' option
            false,
            false,
            (0 != numRows)
              ? (startRow + numRows - 1)
              : (0 /* max set to default (0) */)
            );

          // The cursor is forward-only only for a SELECT that starts at row 1; any other page uses
          // a static cursor. The row limit is startRow + numRows - 1, so startRow 11 with numRows
          // 10 fetches at most 20 rows, and numRows 0 leaves the limit at the default 0.
          if (null != result)
          {
            // FetchPage moves the reader to the page; the reader is returned even when this
            // reports false, and the flag is only traced.
            fPageValid = result.FetchPage(startRow, numRows);
          }
        }
        else
        {
          throw ADP.CommandTextRequired(@"ExecutePageReader");
        }
      }
      finally
      {
        _cmdProperty &= ~IfxCmdProperty.ExecPageReader;
        if (useTrace)
        {
          IfxTrace.PDExit2(IfxTraceId.IfxCommand_ExecutePageReader, 0, connectionId, IfxTraceValueType.String, 0, result, IfxTraceValueType.Boolean, 0, fPageValid);
        }
      }
      return result;
    }


    internal IfxResultSet ExecuteResultSet(IfxCursorType cursorType)
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry1(IfxTraceId.IfxCommand_ExecuteResultSet, IfxTraceValueType.Int32, 0, cursorType);
      }
      IfxResultSet result = null;
      try
      {
        // Each ExecuteResultSet overload ends in ExecuteResultSetObject, directly or through the
        // options overload.
        result = ExecuteResultSetObject(CommandBehavior.Default, cursorType, false, false);
      }
      finally
      {
        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_ExecuteResultSet, 0, connectionId, IfxTraceValueType.String, 0, result);
        }
      }
      return result;
    }

    internal IfxResultSet ExecuteResultSet(CommandBehavior behaviour, IfxCursorType cursorType)
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry2(IfxTraceId.IfxCommand_ExecuteResultSet, IfxTraceValueType.Int32, 0, behaviour, IfxTraceValueType.Int32, 0, cursorType);
      }
      IfxResultSet result = null;
      try
      {
        result = ExecuteResultSetObject(behaviour, cursorType, false, false);
      }
      finally
      {
        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_ExecuteResultSet, 0, connectionId, IfxTraceValueType.String, 0, result);
        }
      }
      return result;
    }

    internal IfxResultSet ExecuteResultSet(CommandBehavior behaviour, IfxCursorType cursorType, bool abortOnOptValueChg)
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry3(IfxTraceId.IfxCommand_ExecuteResultSet, IfxTraceValueType.String, 0, behaviour, IfxTraceValueType.String, 0, cursorType, IfxTraceValueType.Boolean, 0, abortOnOptValueChg);
      }
      IfxResultSet result = null;
      try
      {
        result = ExecuteResultSetObject(behaviour, cursorType, abortOnOptValueChg, false);
      }
      finally
      {
        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_ExecuteResultSet, 0, connectionId, IfxTraceValueType.String, 0, result);
        }
      }
      return result;
    }

    internal IfxResultSet ExecuteResultSet(IfxResultSetOptions options)
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry1(IfxTraceId.IfxCommand_ExecuteResultSet, IfxTraceValueType.String, 0, options);
      }
      IfxResultSet result = null;
      try
      {
        result = ExecuteResultSet(CommandBehavior.Default, options, false);
      }
      finally
      {
        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_ExecuteResultSet, 0, connectionId, IfxTraceValueType.String, 0, result);
        }
      }
      return result;
    }
    internal IfxResultSet ExecuteResultSet(CommandBehavior behaviour, IfxResultSetOptions options)
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry2(IfxTraceId.IfxCommand_ExecuteResultSet, IfxTraceValueType.String, 0, behaviour, IfxTraceValueType.String, 0, options);
      }
      IfxResultSet result = null;
      try
      {
        result = ExecuteResultSet(behaviour, options, false);
      }
      finally
      {
        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_ExecuteResultSet, 0, connectionId, IfxTraceValueType.String, 0, result);
        }
      }
      return result;
    }
    internal IfxResultSet ExecuteResultSet(CommandBehavior behavior, IfxResultSetOptions options, bool abortOnOptValueChg)
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry3(IfxTraceId.IfxCommand_ExecuteResultSet, IfxTraceValueType.String, 0, behavior, IfxTraceValueType.String, 0, options, IfxTraceValueType.Boolean, 0, abortOnOptValueChg);
      }
      IfxResultSet result = null;
      try
      {
        IfxCursorType cursorType = IfxCursorType.ForwardOnly;

        // Updatable or Sensitive selects a keyset cursor and takes precedence over Scrollable,
        // which alone selects a static cursor; otherwise the cursor is forward-only. For example,
        // Scrollable | Updatable gives Keyset.
        if (((options & IfxResultSetOptions.Updatable) == IfxResultSetOptions.Updatable) ||
            ((options & IfxResultSetOptions.Sensitive) == IfxResultSetOptions.Sensitive))
        {
          cursorType = IfxCursorType.Keyset;
        }
        else if ((options & IfxResultSetOptions.Scrollable) == IfxResultSetOptions.Scrollable)
        {
          cursorType = IfxCursorType.Static;
        }
        // SkipDeleted is passed on as its own flag rather than affecting the cursor type.
        result = ExecuteResultSetObject(behavior, cursorType, abortOnOptValueChg, ((options & IfxResultSetOptions.SkipDeleted) == IfxResultSetOptions.SkipDeleted));
      }
      finally
      {
        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_ExecuteResultSet, 0, connectionId, IfxTraceValueType.String, 0, result);
        }
      }
      return result;
    }

    internal IfxResultSet ExecuteResultSetObject(CommandBehavior behavior, IfxCursorType cursorType, bool abortOnOptValueChg, bool skipDeleted)
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry4(IfxTraceId.IfxCommand_ExecuteResultSetObject, IfxTraceValueType.String, 0, behavior, IfxTraceValueType.String, 0, cursorType, IfxTraceValueType.Boolean, 0, abortOnOptValueChg, IfxTraceValueType.Boolean, 0, skipDeleted);
      }
      IfxConnection.IfxPermission.Demand();

      IfxResultSet result = null;
      try
      {
        // Casted integers that are not defined cursor types are rejected before any execution.
        if (!Enum.IsDefined(typeof(IfxCursorType), cursorType))
        {
          throw ADP.ArgumentOutOfRange("cursorType");
        }

        _cmdProperty |= IfxCmdProperty.ExecResultSet;

        // use key info to discern updatability.
        IfxDataReader reader = ExecuteReaderObject(behavior | CommandBehavior.KeyInfo, @"ExecuteResultSet",
          cursorType,
          abortOnOptValueChg,
          skipDeleted,
          true,
          0
        );

        // The reader was opened with KeyInfo added to the behavior, as a result set, and with no
        // row limit; the result set wraps it.
        result = new IfxResultSet(reader);
      }
      finally
      {
        _cmdProperty &= ~IfxCmdProperty.ExecResultSet;
        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_ExecuteResultSetObject, 0, connectionId, IfxTraceValueType.String, 0, result);
        }
      }

      return result;
    }
    #endregion


    #region NETDATAPROVIDER Impl

    /// <exclude/>	
    protected override DbConnection DbConnection
    {
      get
      {
        return Connection;
      }
      set
      {
        // The cast throws for any connection type other than IfxConnection, and then goes through
        // the same Connection setter.
        Connection = (IfxConnection)value;
      }
    }

    /// <exclude/>	
    protected override DbTransaction DbTransaction
    {
      get
      {
        return Transaction;
      }
      set
      {
        Transaction = (IfxTransaction)value;
      }
    }


    /// <exclude/>	
    protected override DbParameter CreateDbParameter()
    {
      return CreateParameter();
    }

    /// <exclude/>	
    protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
    {
      // Routed through ExecuteReader(behavior), so the generic DbCommand path also honours
      // ResultSetAsReturnValue.
      return ExecuteReader(behavior);
    }

    /// <exclude/>	
    protected override DbParameterCollection DbParameterCollection
    {
      get
      {
        //this function is used by the designer to obtain the parameters collection
        IfxParameterCollection ret = Parameters;
        return ret;
      }
    }

    /// <exclude/>	
    override public bool DesignTimeVisible
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_DesignTimeVisible);
        }

        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_DesignTimeVisible, 0, connectionId, IfxTraceValueType.Boolean, 0, _designTimeVisible);
        }
        return _designTimeVisible;
      }
      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(IfxTraceId.IfxCommand_set_DesignTimeVisible, IfxTraceValueType.Boolean, 0, value);
        }
        _designTimeVisible = value;

        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_set_DesignTimeVisible, 0, connectionId);
        }
      }
    }

    private bool _designTimeVisible = true;
    #endregion

    [SecuritySafeCritical]
    internal unsafe void StreamInputParameters(CommandBehavior behaviour, bool bBatchStmt, bool bIsExecNonQuery,
                                              ref int iTotalRowsAffected, ref int iCursorType, ref int bfFlags)
    {
      Ifx32.RETCODE retcode = Ifx32.RETCODE.SUCCESS;
      IntPtr v = IntPtr.Zero;
      int i;
      int pcRowCount = -1;
      bool bErrorRaised = false;
      int dataReaderResultIndexOffset = 0;
      int paramIndexOffset = 0;
      // The handle comes from the wrapper; a zero handle is only traced and the native call is
      // made anyway.
      IntPtr stmt = StatementHandle;
      if (stmt == IntPtr.Zero)
      {
        ADP.TraceException(new System.Exception(@"Need a valid statement handle"));
      }

      // The outer loop repeats while the last native result asks for more data, which happens when
      // a batch moves on to a statement with its own data-at-execution parameters.
      do
      {
        for (; ; )
        {
          try
          {
            bErrorRaised = false;
            // Each call returns "need data" with v pointing at the index of the parameter wanted,
            // or a final result together with the row count, cursor type and flags for the
            // statement.
            retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLParamDataADONET(stmt, out v, out pcRowCount,
                                                 out iCursorType, out bfFlags);

            // Success ends streaming; success with info reports its warnings and ends streaming;
            // any other result marks the error as raised and reports it.
            if (Ifx32.RETCODE.SQL_NEED_DATA != retcode)
            {
              if (retcode == Ifx32.RETCODE.SUCCESS)
              {
                break;
              }
              if (retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO)
              {
                _connection.HandleError(stmt, Ifx32.SQL_HANDLE.STMT, retcode);
                break;
              }

              bErrorRaised = true;
              _connection.HandleError(stmt, Ifx32.SQL_HANDLE.STMT, retcode);
            }
          }
          catch (Exception ex)  // MDAC 64248
          {
            // A thread abort is recorded on the wrapper before the exception is handled. Errors
            // raised from the return code are rethrown; other exceptions go to the pool's
            // unknown-error handler.
            if ((ex is ThreadAbortException) && (null != _cmdWrapper))
            {
              _cmdWrapper._bThreadAborted = true;
            }
            if (bErrorRaised)
            {
              throw ex;
            }
            IfxConnPool.HandleUnknownErrors("SQLParamData (Params)", ex, true);
          }

          // Array mode resumes from the saved row and parameter position, streams the next
          // deferred value and clears it. With two rows, three parameters and deferred values at
          // [0,1] and [1,0]: the first request streams [0,1] and saves (0,2), and the next one
          // finds nothing at [0,2], resets the parameter index and streams [1,0].
          if (_iArrayBindCount >= _iMultiRowArrayInputThresholdMin)
          {
            bool Found = false;
            int N = _parameterCollection.Count;
            for (i = dataReaderResultIndexOffset; i < _iArrayBindCount; i++)
            {
              for (int j = paramIndexOffset; j < N; j++)
              {
                if (_parameterCollection._oArrayDataAtExec[i, j] != null)
                {
                  IfxParameter.StreamData(_connection, this, _parameterCollection._oArrayDataAtExec[i, j]);
                  _parameterCollection._oArrayDataAtExec[i, j] = null;
                  Found = true;
                  dataReaderResultIndexOffset = i;
                  paramIndexOffset = j + 1;
                  break;
                }
              }
              if (Found)
                break;
              paramIndexOffset = 0;
            }
          }
          else
          {
            // In single mode v holds a marker position. With named markers that position picks a
            // name from namedParamList, which is then looked up in the collection; otherwise it is
            // the collection index itself.
            i = (int)Marshal.ReadInt32(v);
            IfxParameter current = null;
            if (null != _namedParamList)
            {
              int paramIndex = _parameterCollection.IndexOf(_namedParamList[i]);
              current = _parameterCollection[paramIndex];
            }
            else
            {
              current = _parameterCollection[i];
            }

            // 71961 merge
            current.StreamData();  // UNSAFE
          }
        }

        // Row counts accumulate across statements: starting from -1, a count of 3 gives 3 and a
        // further 2 gives 5. A negative count means no count was reported: a non-query closes the
        // cursor and continues, while a reader keeps the results open and stops here.
        if ((Ifx32.RETCODE.SUCCESS == retcode) || (Ifx32.RETCODE.SUCCESS_WITH_INFO == retcode))
        {
          if (retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO)
          {
            _connection.HandleError(stmt, Ifx32.SQL_HANDLE.STMT, retcode);
          }

          if (pcRowCount >= 0)
          {
            if (iTotalRowsAffected >= 0)
            {
              iTotalRowsAffected += pcRowCount;
            }
            else
            {
              iTotalRowsAffected = pcRowCount;
            }
          }
          else
          {
            // MDAC 72923
            if (bIsExecNonQuery)
            {
              // A failed cursor close is passed to the pool's unknown-error handler.
              try
              {
                UnsafeNativeMethods.Ifx32.SQLFreeStmt(stmt, (short)Ifx32.STMT.CLOSE);
              }
              catch (Exception ex)  // MDAC 64248
              {
                IfxConnPool.HandleUnknownErrors("StreamInputParameters SQLFreeStmt(CLOSE)", ex, true);
              }
            }
            else
            {
              break;
            }
          }
        }
        // In a batch the remaining results are walked to add their counts. "No data" ends the
        // walk, and "need data" ends it too, sending the outer loop back to stream parameters for
        // the next statement.
        if (bBatchStmt)
        {
          // MDAC 64431 : since this is a batch statement check if there are more statements to stream
          do
          {
            try
            {
              retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLMoreResultsADONET(stmt, (int)behaviour, 0, out pcRowCount, out iCursorType, out bfFlags);
              if ((Ifx32.RETCODE.SUCCESS == retcode) || (Ifx32.RETCODE.SUCCESS_WITH_INFO == retcode))
              {
                //MDAC bug 74379
                if (Ifx32.RETCODE.SUCCESS_WITH_INFO == retcode)
                {
                  _connection.HandleError(stmt, Ifx32.SQL_HANDLE.STMT, retcode);
                }

                if (pcRowCount >= 0)
                {
                  if (iTotalRowsAffected >= 0)
                  {
                    iTotalRowsAffected += pcRowCount;
                  }
                  else
                  {
                    iTotalRowsAffected = pcRowCount;
                  }
                }
                else if (!bIsExecNonQuery)
                {
                  // For a reader, the first result without a row count is a result set, so the
                  // walk stops and leaves it for the reader.
                  break;
                }
              }
              else if ((Ifx32.RETCODE.NO_DATA != retcode) && (Ifx32.RETCODE.SQL_NEED_DATA != retcode))
              {
                _connection.HandleError(stmt, Ifx32.SQL_HANDLE.STMT, retcode);
              }
            }
            catch (Exception ex)
            {
              if ((ex is ThreadAbortException) && (null != _cmdWrapper))
              {
                _cmdWrapper._bThreadAborted = true;
              }
              IfxConnPool.HandleUnknownErrors("SQLMoreResultsADONET (Params)", ex, true);
            }
          } while ((Ifx32.RETCODE.SUCCESS == retcode) || (Ifx32.RETCODE.SUCCESS_WITH_INFO == retcode));
          // END of MDAC 64431 !!
        }
      } while (Ifx32.RETCODE.SQL_NEED_DATA == retcode);

      // Any negative total becomes -1, the "unknown" value that callers expect.
      if (iTotalRowsAffected < 0)
      {
        iTotalRowsAffected = -1;
      }
    }

    private object ExecuteForResultSetAsReturnValue(string method, CommandBehavior behavior)
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry(IfxTraceId.IfxCommand_ExecuteForResultSetAsReturnValue);
      }
      bool bGotLatched = false;
      // The non-query default is a boxed -1 so the caller's cast to int works; the other methods
      // default to null.
      object ret = @"ExecuteNonQuery" == method ? (object)-1 : (object)null;

      IfxDataReader reader = null;

      bool bPrevResultSetAsReturnValue = false;

      bool bAdjustResultSetAsReturnValue = false;

      try
      {
        // Validate if the command has valid text, return proper exception (rather than assert in GetLatch later)

        if (string.IsNullOrEmpty(_cmdText))
        {
          // The prepared flag is cleared before throwing.
          _isPrepared = false;
          throw ADP.CommandTextRequired(method);
        }

        if (null == _connection)
        {
          throw ADP.ConnectionRequired(method);
        }

        // The latch is taken before validation; bGotLatched lets the finally block release it only
        // if it was actually taken.
        _connection.GetLatch(@"IfxCommand.ExecuteForResultSetAsReturnValue");
        bGotLatched = true;

        // validate the command, can we execute
        ValidateConnectionAndTransaction(method);

        // Reading the adjusted text fills _stmtType and _bRetValFound, which the test below
        // depends on.
        string cmdTxt = AdjustedCommandText;

        // Only a CALL with a leading return-value marker takes the special path, and then the
        // server must support it, even if the property was set while the connection was closed.
        if ((_stmtType == IfxStmtType.Call) && (true == _bRetValFound))
        {
          if (false == _connection.ServerSupports(IfxServerFeatures.RESULTSET_AS_RETURNVALUE))
          {
            throw ADP.PropertyOrKeywordNotSupported("ResultSetAsReturnValue");
          }

          bAdjustResultSetAsReturnValue = true;
        }

        // MDAC 67028
        if (bAdjustResultSetAsReturnValue == false)
        {
          // Any other statement runs through the ordinary execution methods, with validation
          // skipped because it was done above.
          if (@"ExecuteNonQuery" == method)
          {
            ret = ExecuteNonQueryObject(true);
          }
          else
          {
            ret = ExecuteReaderObject(behavior, method, true);
          }
        }
        else
        {
          IfxParameter retval;

          // The return-value parameter is either the first one by position or the one named by the
          // first marker in the text.
          if (null == _namedParamList)
            retval = _parameterCollection.GetIfxParameter(0);
          else
            retval = _parameterCollection.GetIfxParameter(_namedParamList[0]);

          // That parameter must be declared ReturnValue; any other direction throws before
          // execution.
          if (ParameterDirection.ReturnValue != retval.Direction)
          {
            throw ADP.InvalidParameterDirection((int)retval.Direction, retval.ParameterName);
          }

          // MDAC 63041
          retval.m_oValue = DBNull.Value;

          // MDAC 78330
          if (@"ExecuteNonQuery" == method)
          {
            // Clearing the non-query flag lets the statement run as a reader so its first result
            // can be read; ExecuteNonQuery's finally clears the flag again anyway.
            _cmdProperty &= ~(IfxCmdProperty.ExecNonQuery);
          }

          // Executed with validation skipped, since validation and the latch already happened
          // above.
          reader = ExecuteReaderObject(behavior, method, true);
          if (retval.m_oValue != System.DBNull.Value) // MDAC 76457
          {
            retval.m_oValue = DBNull.Value;
          }

          //MDAC 86795
          //retval value with the command behavior = sequential access fail.
          //we need to turn the cacheData ON in order to get the retval value.
          if ((retval.IfxTypeOutput) && (!reader.CacheData))
          {
            // Caching is switched on for Ifx-typed output so the first value can be read even
            // under sequential access, and switched back off once the value is read.
            reader.CacheData = true;
            bPrevResultSetAsReturnValue = true;
          }

          // MDAC 84484
          if (reader.Read())
          {
            // The first column of the first row of the first result becomes the return value; with
            // no row the parameter stays DBNull.
            retval.m_oValue = retval.IfxTypeOutput ? reader.GetIfxValue(0)
                                                   : reader.IsDBNull(0) ? DBNull.Value : reader.GetValue(0);
          }

          //MDAC 86795
          //before we go to next stmt, retval value has been stored in osValue,
          //So, we can revert cacheData to off now.
          if (bPrevResultSetAsReturnValue)
          {
            reader.CacheData = false;
            bPrevResultSetAsReturnValue = false;
          }


          // What cmd is parent command within batch ?
          switch (method)
          {

            // A non-query drains every remaining result and returns the reader's RecordsAffected,
            // then closes it.
            case @"ExecuteNonQuery":
              do
              {
                // we don't care ?
              } while (reader.NextResult());
              ret = reader.RecordsAffected;  //Even in batch stmt case?
              reader.Close();
              reader = null;
              break;

            // Reader and scalar callers receive the reader positioned on the second result; with
            // no second result the reader is closed and null is returned.
            case @"ExecuteReader":
            case @"ExecuteScalar":
              if (reader.NextResult())
              {
                ret = reader;
              }
              else
              {
                reader.Close();
                reader = null;
              }
              break;

            // For the other method names ret stays null, so the finally block closes the reader.
            default:    // ExecuteXmlReader || ExecuteStream
              break;
          }
        }

        return ret;
      }
      finally
      {
        // Restores the caching setting if an exception arrived between switching it on and
        // switching it back.
        if (bPrevResultSetAsReturnValue)
        {
          reader.CacheData = false;
          bPrevResultSetAsReturnValue = false;
        }

        // Closes the reader unless it is the value being returned, so a handed-out reader stays
        // open.
        if ((true == bAdjustResultSetAsReturnValue) && (null != reader) && (false == reader.IsClosed) && (ret != (object)reader))
        {
          reader.Close();
        }

        // A handed-out reader keeps the Fetching state; any other non-Closed state is reset to
        // Closed and the connection's executing state is cleared.
        if ((ConnectionState.Closed != cmdState) && (ConnectionState.Fetching != cmdState))
        {
          cmdState = ConnectionState.Closed;
          _connection.SetStateExecutingFalse();
        }

        // must release
        if (bGotLatched)
          _connection.ReleaseLatch(@"IfxCommand.ExecuteForResultSetAsReturnValue");
        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_ExecuteForResultSetAsReturnValue, 0, connectionId);
        }
      }
    }

    private void ValidateConnectionAndTransaction(string method)
    {
      // The connection is checked here as well because callers reach this method without the null
      // check made earlier in ExecuteForResultSetAsReturnValue.
      if (null == _connection)
      {
        throw ADP.ConnectionRequired(method);
      }

      // this will throw if the reader is still open with an exception, or return the transaction
      //   SetStateExecuting will throw if the transaction does not belong to the connection,
      //   or completed, we don't need to check it ourself
      //   DO NOT reorder, must verify transaction first...
      //

      transaction = _connection.SetStateExecuting(method, Transaction);

      // Executing is set only after SetStateExecuting returns, so a rejected transaction leaves
      // cmdState unchanged.
      cmdState = ConnectionState.Executing;

    }

    #region Properties

    /// <exclude/>
    public int BlockForNRows
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_BlockForNRows);
        }

        int iValue = 0;
        // When unset, the value is read from the connection on every call, or is 0 with no
        // connection; once set, the command's own value is used.
        if (false == m_bBlockForNRowsSet)
        {
          if (null != _connection)
            iValue = _connection._settingsInternal._iBlockForNRows;
        }
        else
          iValue = m_iBlockForNRows;

        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_BlockForNRows, 0, connectionId, IfxTraceValueType.Int32, 0, iValue);
        }
        return iValue;
      }
      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(IfxTraceId.IfxCommand_set_BlockForNRows, IfxTraceValueType.Int32, 0, value);
        }

        IfxResources res = new IfxResources();
        // Negative values throw with a message from the resources; 0 is BlockForNRowsOff, the
        // disabled default.
        if (value < 0)
          throw ADP.Argument(res.GetString("BlockForNRows_WrongValue"));

        m_iBlockForNRows = value;
        m_bBlockForNRowsSet = true;

        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_set_BlockForNRows, 0, connectionId);
        }
      }
    }

    /// <exclude/>
    public bool CommitOnEOF
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_CommitOnEOF);
        }
        // The explicit flag decides: an unset command reports the connection's live setting, and
        // with no connection it reports its own field.
        bool bValue = (false == _bCommitOnEofSet) && (null != Connection)
          ? Connection._settingsInternal._bCommitOnEOF
          : _bCommitOnEOF;

        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_CommitOnEOF, 0, connectionId, IfxTraceValueType.Boolean, 0, bValue);
        }
        return bValue;
      }
      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(IfxTraceId.IfxCommand_set_CommitOnEOF, IfxTraceValueType.Boolean, 0, value);
        }

        _bCommitOnEOF = value;
        _bCommitOnEofSet = true;
        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_set_CommitOnEOF, 0, connectionId);
        }
      }
    }



    /// <exclude/>
    [IfxCategory(IfxResourceId.DataCategory_Data)]
    [IfxDescription("IfxCommand_AtomicArrayInput")]
    public bool AtomicArrayInput
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_AtomicArrayInput);
        }
        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_AtomicArrayInput, 0, connectionId, IfxTraceValueType.Boolean, 0, _bAtomicArrayInput);
        }
        return (_bAtomicArrayInput);
      }
      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(IfxTraceId.IfxCommand_set_AtomicArrayInput, IfxTraceValueType.Boolean, 0, value);
        }
        // Stored without checks or side effects; this file only reads it in InternalClone.
        _bAtomicArrayInput = value;
        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_set_AtomicArrayInput, 0, connectionId);
        }
      }
    }

    /// <summary>
    /// Defaults to true, unlike the other flags here.
    /// </summary>
    private bool _bAtomicArrayInput = true;

    /// <exclude/>
    [IfxDescription("IfxCommand_ArrayBindCount")]
    [IfxCategory(IfxResourceId.DataCategory_Data)]
    public int ArrayBindCount
    {
      get
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry(IfxTraceId.IfxCommand_get_ArrayBindCount);
        }
        if (useTrace)
        {
          IfxTrace.PDExit1(IfxTraceId.IfxCommand_get_ArrayBindCount, 0, connectionId, IfxTraceValueType.Int32, 0, _iArrayBindCount);
        }

        return (_iArrayBindCount);
      }
      set
      {
        bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 connectionId = 0;
        if (useTrace)
        {
          IfxTrace.PDEntry1(IfxTraceId.IfxCommand_set_ArrayBindCount, IfxTraceValueType.Int32, 0, value);
        }
        // Zero (ArrayBindCountOff) and 1 leave streaming in single-parameter mode; 2 or more
        // switch StreamInputParameters to the per-row array.
        if (value >= 0)
        {
          _iArrayBindCount = value;
        }
        else
        {
          throw ADP.ArgumentOutOfRange("ArrayBindCount");
        }
        if (useTrace)
        {
          IfxTrace.PDExit(IfxTraceId.IfxCommand_set_ArrayBindCount, 0, connectionId);
        }
      }
    }

    /// <exclude/>
    public const int ArrayBindCountOff = 0;

    /// <summary>
    /// Starts at ArrayBindCountOff; InternalClone copies the value.
    /// </summary>
    private int _iArrayBindCount = ArrayBindCountOff;

    /// <exclude/>
    public const int BlockForNRowsOff = 0;                 // default - disabled

    /// <summary>
    /// The Connection setter copies the connection's value into this field while
    /// m_bBlockForNRowsSet is false, but the getter reads the connection directly in that case.
    /// </summary>
    private int m_iBlockForNRows = BlockForNRowsOff;
    private bool m_bBlockForNRowsSet = false;

    private bool _bCommitOnEOF = false;
    private bool _bCommitOnEofSet = false;


    /// <exclude/>	
    public void DeriveParameters()
    {
      bool useTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 connectionId = 0;
      if (useTrace)
      {
        IfxTrace.PDEntry(IfxTraceId.IfxCommand_DeriveParameters);
      }
      // Delegates to the command builder, which fills this command's Parameters from the server's
      // description of the statement.
      IfxCommandBuilder.DeriveParameters(this);
      if (useTrace)
      {
        IfxTrace.PDExit(IfxTraceId.IfxCommand_DeriveParameters, 0, connectionId);
      }
    }



    #endregion

    #region ////MDAC67028
    /// <exclude/>	
    internal bool bEFCaller = false;

    /// <summary>
    /// Recomputed on each read of ConstructedCommandText, and copied by InternalClone.
    /// </summary>
    private bool _bRetValForSP   = false; 

    /// <summary>
    /// None by default; nothing in this file changes it.
    /// </summary>
    internal IfxMetaDataMethods metadataMethodCaller = IfxMetaDataMethods.None;
    #endregion

  }
	// class
}	// namespace
