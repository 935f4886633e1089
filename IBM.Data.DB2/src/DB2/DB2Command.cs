/*
 * Implements the ADO.NET command for DB2 on top of the native CLI calls in
 * UnsafeNativeMethods.DB232. The command holds text, type, connection, transaction and parameters.
 * Before each prepare or execute, ConstructedCommandText turns the command into SQL text (a CALL
 * for stored procedures, a SELECT for TableDirect), and ScanCommandText rewrites named markers and
 * records the statement type and whether a return-value marker is present. Statement handles are
 * created lazily through GetStatementHandle and linked into a native list owned by the connection.
 * Every execute path moves cmdState from Closed to Executing to Fetching, and back to Closed when
 * its reader ends. While a reader is active, changing text, type or connection is refused through
 * OnSchemaChanging.
 */
using System;
using System.Data.Common;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Security;
using System.Text;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;

using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
   /// <summary>
   /// Represents the base class for all DB2 command objects
   /// </summary>
   public sealed partial class DB2Command : DbCommand, ICloneable
   {
      /// <summary>
      /// Matches text whose first non-blank word is XQUERY, ignoring case. ScanCommandText then
      /// leaves such text exactly as written, with no marker rewriting and no statement-type
      /// detection.
      /// </summary>
      private static Regex regexXQ = new Regex( @"^\s*XQUERY", RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Compiled );
      private static Regex regexDDL = new Regex( @"^\s*CREATE", RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Compiled );
      /// <summary>
      /// Matches text wrapped as a whole in braces and captures the inside as Stmt. For "{ call
      /// p(?) }" Stmt is "call p(?) ": the greedy .* keeps the space before the brace. Without
      /// RegexOptions.Singleline, '.' does not match a newline, so braced text that spans several
      /// lines does not match.
      /// </summary>
      private static Regex regexCurly = new Regex( @"^\s*{\s*(?<Stmt>.*)\s*}\s*$", RegexOptions.ExplicitCapture | RegexOptions.Compiled );
      private static Regex regexRetval = new Regex( @"\s*((?<RetVal>\?|\@[\w@#$]+)\s*=){0,1}\s*(?<StmtType>\w+).*\s*", RegexOptions.ExplicitCapture | RegexOptions.Compiled );
      /// <summary>
      /// StreamInputParameters uses the per-row array data-at-exec path only when ArrayBindCount is
      /// at least this value. With a count of 0 or 1 it uses the single-row path.
      /// </summary>
      internal const int _iMultiRowArrayInputThresholdMin = 2;

      /// <summary>
      /// Specifies the default value for the ArrayBindCount.
      /// </summary>
      public const int ArrayBindCountOff = 0;

      /// <summary>
      /// Specifies the default value for the BlockForNRows.
      /// </summary>
      public const int BlockForNRowsOff = 0;

      /// <summary>
      /// Set by Cancel and consumed by the next GetStatementHandle call, which then closes the
      /// cursor on the reused handle.
      /// </summary>
      private bool _canceling;
      /// <summary>
      /// Set only by Prepare. It is cleared whenever the text, the statement handle, the
      /// constructed text or the opt-lock request changes.
      /// </summary>
      private bool _isPrepared;
      /// <summary>
      /// When true, ExecuteXmlReader does not search the text for a FOR XML clause.
      /// </summary>
      internal bool _bIsXmlCommand;

      /// <summary>
      /// Marker names in the order ScanCommandText found them, or null when the text has none.
      /// StreamInputParameters and ExecuteForResultSetAsReturnValue use it to map a marker position
      /// to a parameter name.
      /// </summary>
      internal List<string> _namedParamList;
      /// <summary>
      /// Cache of the scanned text returned by AdjustedCommandText. Null means the text must be
      /// scanned again.
      /// </summary>
      private string _szAdjustedCommandText;
      internal bool _bRetValFound;
      /// <summary>
      /// The raw text as the caller set it. CommandText returns an empty string in place of null.
      /// </summary>
      internal string _cmdText;

      internal DB2Connection _connection;
      private DB2Transaction transaction;
      /// <summary>
      /// Column descriptor of the last reader created. It is cleared whenever the text, type,
      /// connection or opt-lock request changes, so stale column info is never reused.
      /// </summary>
      private DB2DataDescriptor m_readerColInfoDD;
      /// <summary>
      /// A weak reference, so a reader dropped without Close can be detected as collected;
      /// DisposeDeadDataReader then frees its statement.
      /// </summary>
      private WeakReference weakDataReaderReference;

      /// <summary>
      /// Holds the native statement handles and the shared 4096-byte buffer. It stays null until
      /// GetStatementHandle runs, and is dismissed and nulled on Dispose, on a change of connection
      /// and on CloseFromConnection.
      /// </summary>
      internal CMDWrapper _cmdWrapper;

      /// <summary>
      /// Cached implementation row descriptor from GetDescriptorHandle. Reset to zero on Dispose
      /// and CloseFromConnection.
      /// </summary>
      private IntPtr _hdesc;

      /// <summary>
      /// Reads and writes the handle directly on _cmdWrapper, so _cmdWrapper must already exist;
      /// GetStatementHandle creates it.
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

      internal DB2DataDescriptor ReaderColumnDDInfo
      {
         get { return m_readerColInfoDD; }
         set { m_readerColInfoDD = value; }
      }

      /// <summary>
      /// May be replaced by the connection's query timeout when Connection is assigned, unless
      /// CommandTimeout was set explicitly first.
      /// </summary>
      private int commandTimeout = ADP.DefaultCommandTimeout;
      private bool disposed = false;

      // Host variable parameter compatibility enabled flag.
      private bool _bHostVarParamEnabled = false;

      private bool bDisposeOnAdapterDispose;
      internal bool _bCreatedAsVisible;
      private CommandType commandType = CommandType.Text;
      private DB2ParameterCollection _parameterCollection = null;
      /// <summary>
      /// Lifecycle of the command: ValidateConnectionAndTransaction sets Executing, creating a
      /// reader sets Fetching, and CloseFromDataReader sets Closed. OnSchemaChanging refuses to
      /// change anything unless the state is Closed.
      /// </summary>
      private ConnectionState cmdState;
      private UpdateRowSource updatedRowSource = UpdateRowSource.Both;
      internal string _xmlRoot;
      /// <summary>
      /// Head of a chain of cloned commands, each owning a reader for one extra cursor output
      /// parameter. ProcessCursorOutputParams builds the chain and OnSchemaChanging disposes it.
      /// </summary>
      private DB2Command nextCmd = null;
      /// <summary>
      /// Native memory pool copied from the connection and passed to nmpAllocMem when a statement
      /// link block is allocated.
      /// </summary>
      private IntPtr _pool = IntPtr.Zero;
      private bool _designTimeVisible = true;
      private bool _allowBooleanInputInParameters = false;
      /// <summary>
      /// Cleared whenever CommandText changes. InternalClone gives the clone the same dictionary
      /// object, so changes through either command show in both.
      /// </summary>
      private Dictionary<int, TypeCode>
          _overrideColumnReturnTypes = null;
      /// <summary>
      /// Names of parameters whose values ScanCommandText writes into the text in place of markers.
      /// Cleared when CommandText changes.
      /// </summary>
      private List<string> _replaceParametersWithValues = null;
      /// <summary>
      /// Cleared when CommandText changes and shared by reference with clones, like the other two
      /// lists.
      /// </summary>
      private string[] _rowsToSkipAndLimit = null;

      // Cmd property flags
      internal DB2CmdProperty _cmdProperty;

      // Affected row count
      internal int m_iRowsAffected = -1;

      // ResultSetAsReturnValue flag 
      private bool _bResultSetAsReturnValue = false;

      // RetrieveXmlInBinaryFormat flag 
      internal bool _bRetrieveXmlInBinaryFormat = false;
      /// <summary>
      /// The paired "...Set" flags here and below record that a property was set on the command
      /// itself, so the Connection setter does not overwrite it with the connection's default.
      /// </summary>
      internal bool _bRetrieveXmlInBinaryFormatSet = false;

      /// <summary>
      /// Set by the CommandTimeout setter. While true, assigning a connection leaves commandTimeout
      /// alone.
      /// </summary>
      internal bool _bCommandTimeoutSet = false;
      internal bool _dataReaderOpen;

      // DB2Type output parameter flag
      internal bool m_bOutputParamUseDB2Type = false;

      /// <summary>
      /// Filled by ScanCommandText from the first word of the text.
      /// ExecuteForResultSetAsReturnValue checks it for Call.
      /// </summary>
      internal DB2StmtType _stmtType = DB2StmtType.Undefined;
      private bool _bBatchStmts = false;

      #region DB2400 DIFFERENTIATORS

      // DisableCursorHold 
      private bool _bDisableCursorHold = false;
      /// <summary>
      /// While false, the Connection setter copies the connection's DisableCursorHold value.
      /// </summary>
      private bool _bDisableCursorHoldSet = false;

      // StatementConcentrator 
      private string _szStatementConcentrator = string.Empty;
      /// <summary>
      /// While false, the Connection setter copies the connection's StatementConcentrator value.
      /// </summary>
      private bool _bStatementConcentratorSet = false;
      internal string _szStatementConcentratorCLI = string.Empty;

      // FitHighPrecisionType
      internal CS_FitHighPrecisionType _kwFitHighPrecisionType = CS_FitHighPrecisionType.UnInitialized;


      #endregion DB2400 DIFFERENTIATORS

      /// <summary>
      /// Read through RequestOptLockColumns, which also requires a connection whose server supports
      /// optimistic locking.
      /// </summary>
      private bool _bRequestOptLockColumns = false;
      internal bool _bPreparedWithExtendedDescribe = false;
      /// <summary>
      /// Created on first use with _inputStreamingBufferLen bytes. Changing the length after that
      /// has no effect on an existing buffer.
      /// </summary>
      internal byte[] _InputStreamingBuffer;
      internal char[] _InputStreamingCharBuffer;
      private bool _bAtomicArrayInput = true;
      private int _iArrayBindCount = 0;
      /// <summary>
      /// Element count for both lazily created streaming buffers.
      /// </summary>
      internal int _inputStreamingBufferLen = 4096;
      private bool _bEnableExtendedIndicators = false;
      private bool _bEnableExtendedIndicatorsSet = false;
      /// <summary>
      /// ExecuteXmlReader, ExecuteScalar and ExecuteRow call EndTimer only when this is true.
      /// </summary>
      internal bool cscIsStartTimerCalled = false;
      private int m_iBlockForNRows = 0;
      private bool m_bBlockForNRowsSet = false;
      private bool _bCommitOnEOF = false;
      /// <summary>
      /// While false, CommitOnEOF reads the connection's setting instead of _bCommitOnEOF.
      /// </summary>
      private bool _bCommitOnEofSet = false;

      internal bool bEFCaller = false;
      /// <summary>
      /// Reset and recomputed on every read of ConstructedCommandText. It is true only for a stored
      /// procedure whose first parameter is a ReturnValue.
      /// </summary>
      private bool _bRetValForSP = false;
      internal DB2MetaDataMethods metadataMethodCaller = DB2MetaDataMethods.None;

      public DB2Command()
      {
         // bTraceOn is false once the runtime has begun shutting down, so no trace entry or exit
         // call is made during shutdown.
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry(446889987u);
         if (bTraceOn) DB2Trace.PDExit(446889987u, 0, traceRc);
      }

      public DB2Command(string cmdText)
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry1(446889988u, 6u, 0, cmdText);
         // Goes through the CommandText setter, so the reset logic for a new text runs even during
         // construction.
         CommandText = cmdText;
         if (bTraceOn) DB2Trace.PDExit(446889988u, 0, traceRc);
      }

      public DB2Command(string cmdText, DB2Connection connection)
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry2(446889989u, 6u, 0, cmdText, 6u, 0, connection);
         CommandText = cmdText;
         // Text is assigned before the connection, so the Connection setter sees a command that
         // already has its text.
         Connection = connection;
         if (bTraceOn) DB2Trace.PDExit(446889989u, 0, traceRc);
      }

      public DB2Command(string cmdText, DB2Connection connection, DB2Transaction transaction)
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry3(446889990u, 6u, 0, cmdText, 6u, 0, connection, 6u, 0, transaction);
         CommandText = cmdText;
         Connection = connection;
         // Assigned after Connection, so the transaction is stored on a command already registered
         // with its connection.
         Transaction = transaction;
         if (bTraceOn) DB2Trace.PDExit(446889990u, 0, traceRc);
      }

      /// <summary>
      /// Cleans up after a reader that was dropped without being closed. This happens only while
      /// Fetching and only once the weak reference shows the reader is collected. It frees both
      /// statement handles held by the wrapper, then CloseFromDataReader returns the command and
      /// connection to a non-executing Closed state.
      /// </summary>
      [SecuritySafeCritical]
      private void DisposeDeadDataReader()
      {
         // Only free the statement if the reader that was handed out is gone
         if (ConnectionState.Fetching == cmdState)
         {
            // only do something if we have a connection and a dataReader 
            if (weakDataReaderReference != null && !weakDataReaderReference.IsAlive)
            {
               if (_cmdWrapper != null)
               {
                  if (_cmdWrapper._stmt != IntPtr.Zero)
                  {
                     UnsafeNativeMethods.DB232.SQLFreeStmt(_cmdWrapper._stmt, 0);
                  }
                  if (_cmdWrapper._keyinfostmt != IntPtr.Zero)
                  {
                     UnsafeNativeMethods.DB232.SQLFreeStmt(_cmdWrapper._keyinfostmt, 0);
                  }
               }
               CloseFromDataReader();
            }
         }
      }

      /// <summary>
      /// Disposes a reader that is still alive, then resets the command through
      /// CloseFromDataReader. The reset runs even when the reader was already collected, as long as
      /// a reference had been handed out.
      /// </summary>
      private void DisposeDataReader()
      {
         // If a data reader was handed out, make sure it is disposed
         if (null != weakDataReaderReference)
         {
            // Target is copied to a local before IsAlive is checked, so the reader cannot be
            // collected between the check and the Dispose call.
            IDisposable target = (IDisposable)weakDataReaderReference.Target;
            if (null != target && weakDataReaderReference.IsAlive)
            {
               target.Dispose();
            }
            CloseFromDataReader();
         }
      }

      /// <summary>
      /// Called at the start of ExecuteForResultSetAsReturnValue, so a disposed command throws
      /// ObjectDisposedException there.
      /// </summary>
      private void CheckDisposed()
      {
         if (disposed)
            throw new ObjectDisposedException(this.GetType().FullName);
      }

      public void Dispose()
      {
         // Runs the full disposing path, then tells the garbage collector not to run a finalizer
         // for this object.
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      /// <summary>
      /// Disposal takes the connection latch when the connection is not closed. Failures while
      /// taking it (an abandoned mutex, a null or disposed connection) are swallowed, and teardown
      /// continues without the latch. If a live reader exists, the reader's half of the protocol
      /// runs under its _mutexDispose and the method returns. On that path none of the handle
      /// release, field reset or connection removal below takes place. Otherwise handles are
      /// dismissed, state is cleared, and the command leaves the connection's command list.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry1(446889999u, 34u, 0, (object)disposing);
         bool bConnLockHeld = false;

         // A second Dispose call only traces and returns.
         if (disposed)
         {
            if (bTraceOn) DB2Trace.PDExit1(446889999u, 0, traceRc, 34u, 0, (object)disposed);
            return;
         }

         if (null != _connection && ConnectionState.Closed != _connection.State)
         {
            try
            {
               _connection.GetLatch("DB2Command.Dispose");
               // Checked again after the latch is acquired, because another thread may have
               // finished disposing while this one waited.
               if (disposed)
               {
                  _connection.ReleaseLatch("DB2Command.Dispose");
                  if (bTraceOn) DB2Trace.PDExit1(446889999u, 0, traceRc, 34u, 0, (object)disposed);
                  return;
               }
               // Recorded only after the recheck, so each early-exit path below releases the latch
               // only when it was really taken.
               bConnLockHeld = true;
            }
            catch (System.Threading.AbandonedMutexException) //if another thread terminated with lock held
            {
            }
            catch (NullReferenceException) //if the connection was disposed before the command
            {
            }
            catch (ObjectDisposedException)
            {
            }
         }
         try
         {
            if (disposing)
            {
               DB2DataReader dr = null;
               if (weakDataReaderReference != null)
               {
                  // Target is read before IsAlive, for the same reason as in DisposeDataReader.
                  DB2DataReader target = (DB2DataReader)weakDataReaderReference.Target;
                  if (weakDataReaderReference.IsAlive)
                  {
                     dr = target;
                  }
               }
               if (dr != null)
               {
                  // The reader's dispose mutex is held while OnTermDisposeCommand runs, so the
                  // reader's own Dispose cannot run at the same moment.
                  dr._mutexDispose.WaitOne();
                  dr.OnTermDisposeCommand(); //execute DB2DataReader's half of the protocol, w.r.t./ the DB2Command disposal experienced by the subject DB2DataReader
                  dr._mutexDispose.ReleaseMutex();
                  // The latch is released before the early return, so the connection is not left
                  // locked.
                  if (bConnLockHeld)
                  {
                     _connection.ReleaseLatch("DB2Command.Dispose");
                     bConnLockHeld = false;
                  }

                  if (bTraceOn) DB2Trace.PDExit1(446889999u, 0, traceRc, 34u, 0, (object)disposed);
                  return;
               }
            }

            if (_cmdWrapper != null)
            {
               // Passing true lets the wrapper release its native statement handles before it is
               // dropped.
               _cmdWrapper.DismissStatement(true);
               _cmdWrapper = null;
            }
            transaction = null;
            _parameterCollection = null;
            _hdesc = IntPtr.Zero;
            _isPrepared = false;
            _bPreparedWithExtendedDescribe = false;
            // Goes through the property setters, so these fields end up null or false just as
            // after a change of text.
            OverrideColumnReturnTypes = null;
            ReplaceParametersWithValues = null;
            RowsToSkipAndLimit = null;
            AllowBooleanInputInParameters = false;
            if (null != _connection)
            {
               _connection.RemoveCommand(this);   // Removes self from list of the connection's commands.
               if (bConnLockHeld)
               {
                  _connection.ReleaseLatch("DB2Command.Dispose");
                  bConnLockHeld = false;
               }
               _connection = null;
            }
            // disposed is set only after base disposal returns, so an exception before it leaves
            // the command able to retry Dispose.
            base.Dispose(disposing);
            disposed = true;
         }
         finally
         {
            if (bTraceOn) DB2Trace.PDExit1(446889999u, 0, traceRc, 34u, 0, (object)disposed);
         }
      }

      internal bool Canceling
      {
         get
         {
            return _canceling;
         }
         set
         {
            _canceling = value;
         }
      }

      /// <summary>
      /// Reports true if this command or any command in its nextCmd chain has a reader open. The
      /// setter changes only this command's own flag.
      /// </summary>
      internal bool DataReaderOpen
      {
         get
         {
            // Starts from this command's own flag; the chain is walked only when that flag is
            // false.
            bool retVal = _dataReaderOpen;
            if (!_dataReaderOpen)
            {
               if (nextCmd != null)
               {
                  for (DB2Command next = nextCmd; next != null; next = next.nextCmd)
                  {
                     if (next._dataReaderOpen)
                     {
                        retVal = next._dataReaderOpen;
                        break;
                     }
                  }

               }
            }
            return retVal;
         }
         set
         {
            _dataReaderOpen = value;
         }
      }

      [Obfuscation(Exclude = true)]
      internal Dictionary<int, TypeCode> OverrideColumnReturnTypes
      {
         get
         {
            return _overrideColumnReturnTypes;
         }
         set
         {
            _overrideColumnReturnTypes = value;
         }
      }

      [Obfuscation(Exclude = true)]
      internal List<string> ReplaceParametersWithValues
      {
         get
         {
            return _replaceParametersWithValues;
         }
         set
         {
            _replaceParametersWithValues = value;
         }
      }

      [Obfuscation(Exclude = true)]
      internal string[] RowsToSkipAndLimit
      {
         get
         {
            return _rowsToSkipAndLimit;
         }
         set
         {
            _rowsToSkipAndLimit = value;
         }
      }

      [Obfuscation(Exclude = true)]
      internal bool AllowBooleanInputInParameters
      {
         get
         {
            return _allowBooleanInputInParameters;
         }
         set
         {
            _allowBooleanInputInParameters = value;
         }
      }

      /// <summary>
      /// DB2Command.CommandText Property
      /// </summary>
      [DB2Category("DataCategory_Data")]
      [RefreshProperties(RefreshProperties.All)]
      [DefaultValue("")]
      [DB2Description("DbCommand_CommandText")]
      [Editor("IBM.Data.Tools.db2vcmui.gui.DB2CommandTextEditor, db2vcmui91, Version =9.1.0.0, Culture=neutral, PublicKeyToken=7c307b91aa13d208", typeof(System.Drawing.Design.UITypeEditor))]
      public override string CommandText
      {
         // A null text is reported as an empty string.
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446889991u);
            if (bTraceOn) DB2Trace.PDExit1(446889991u, 0, traceRc, 6u, 0, _cmdText);
            return _cmdText != null ? _cmdText : string.Empty;
         }
         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446890004u, 6u, 0, value);
            // Assigning the same text again keeps the prepared state and the cached scan. Any
            // other text invalidates the preparation, the cached scan, the marker list, the
            // replacement lists and the column info.
            if (_cmdText != value)
            {
               _isPrepared = false;
               _szAdjustedCommandText = null;
               _namedParamList = null;
               _bRetValFound = false;
               OverrideColumnReturnTypes = null;
               ReplaceParametersWithValues = null;
               RowsToSkipAndLimit = null;
               // Runs after the cached fields are cleared and before the new text is stored. If it
               // throws because a reader is active, the old text stays in place.
               OnSchemaChanging();
               m_readerColInfoDD = null;
               _stmtType = DB2StmtType.Undefined;
               _bBatchStmts = false;
               _bPreparedWithExtendedDescribe = false;
               _cmdText = value;
            }
            if (bTraceOn) DB2Trace.PDExit(446890004u, 0, traceRc);
         }
      }

      /// <summary>
      /// DB2Command.CommandTimeout Property
      /// </summary>
      [DB2Description("DbCommand_CommandTimeout")]
      [DefaultValue(30)]
      public override int CommandTimeout
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446889992u);
            if (bTraceOn) DB2Trace.PDExit1(446889992u, 0, traceRc, 13u, 0, (object)commandTimeout);
            return commandTimeout;
         }
         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446890005u, 13u, 0, (object)value);
            // Zero is accepted; any negative value throws.
            if (value < 0)
            {
               throw ADP.InvalidCommandTimeout(value);
            }
            commandTimeout = value;
            _bCommandTimeoutSet = true;
            if (bTraceOn) DB2Trace.PDExit(446890005u, 0, traceRc);
         }
      }

      public void ResetCommandTimeout()
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry(446891518u);
         // _bCommandTimeoutSet is left as it is, so a later Connection assignment still does not
         // take the connection's query timeout once the timeout was set explicitly.
         commandTimeout = ADP.DefaultCommandTimeout;
         if (bTraceOn) DB2Trace.PDExit(446891518u, 0, traceRc);
      }

      /// <summary>
      /// DB2Command.CommandType Property
      /// </summary>
      /// <exception cref="System.ArgumentException">Thrown if the value is not a valid enum.</exception>
      [DefaultValue(CommandType.Text)]
      [DB2Description("DbCommand_CommandType")]
      [RefreshProperties(RefreshProperties.All)]
      [DB2Category("DataCategory_Data")]
      public override CommandType CommandType
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446889993u);
            if (bTraceOn) DB2Trace.PDExit1(446889993u, 0, traceRc, 13u, 0, (object)commandType);
            return commandType;
         }
         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446890006u, 13u, 0, (object)value);
            // An unchanged value is a no-op. A different value first runs OnSchemaChanging and
            // drops cached column info, then accepts only Text, StoredProcedure or TableDirect.
            // AdjustedCommandText notices the new type because ConstructedCommandText produces
            // different text.
            if (commandType != value)
            {
               OnSchemaChanging();
               m_readerColInfoDD = null;
               switch (value)
               {
                  case CommandType.Text:
                  case CommandType.StoredProcedure:
                  case CommandType.TableDirect:
                     commandType = value;
                     break;
                  default:
                     throw ADP.InvalidCommandType(value);
               }
            }
            if (bTraceOn) DB2Trace.PDExit(446890006u, 0, traceRc);
         }
      }

      /// <summary>
      /// DB2Command.Connection Property
      /// </summary>
      [DB2Category("DataCategory_Behavior")]
      [DB2Description("DbCommand_Connection")]
      [DefaultValue(null)]
      public new DB2Connection Connection
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446889994u);
            if (bTraceOn) DB2Trace.PDExit1(446889994u, 0, traceRc, 6u, 0, _connection);
            return _connection;
         }
         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446890007u, 6u, 0, value);
            // Re-assigning the same connection does nothing. Otherwise the command dismisses
            // statement handles that belong to the old connection, leaves the old connection's
            // command list, joins the new one, and inherits defaults for any property not set on
            // the command.
            if (value != _connection)
            {
               OnSchemaChanging();
               m_readerColInfoDD = null;
               if (null != _connection)
               {   // remove the old one
                  if (_cmdWrapper != null)
                  {
                     _cmdWrapper.DismissStatement(true);
                     _cmdWrapper = null;
                  }
                  _connection.RemoveCommand(this);   // Removes self from list of the connection's commands.
               }

               _connection = value;

               if (null != _connection)
               {
                  _connection.AddCommand(this);   // Add self to new connection's command list.
                  // Update CommandTimeout value if not already set for connection string value.
                  if (!_bCommandTimeoutSet
                    && _connection._connSettings._iQueryTimeout != -1)
                  {
                     // Applied only when the connection defines a query timeout, with -1 meaning
                     // none, and the command's own timeout was never set.
                     commandTimeout = _connection._connSettings._iQueryTimeout;
                  }

                  _pool = _connection._pMemPool;
                  // Copied even when ResultSetAsReturnValue was set on the command, so a later
                  // connection assignment overrides it.
                  _bResultSetAsReturnValue = _connection.ResultSetAsReturnValue;

                  if (!_bRetrieveXmlInBinaryFormatSet)
                     _bRetrieveXmlInBinaryFormat = _connection._connSettings._bRetrieveXmlInBinaryFormat;

                  if (!_bDisableCursorHoldSet)
                     _bDisableCursorHold = _connection._settingsInternal._bDisableCursorHold;

                  // Only take the connection's StatementConcentrator value if
                  // the property was not set on the command.
                  if (!_bStatementConcentratorSet)
                     _szStatementConcentrator = _connection._settingsInternal._szStatementConcentrator;

                  // Only take the connection's BlockForNRows value if
                  // the property was not set on the command.
                  if (!m_bBlockForNRowsSet)
                     m_iBlockForNRows = _connection._settingsInternal._iBlockForNRows;

                  // CommitOnEOF defaults to true for DB2 on z/OS when neither
                  // the command nor the connection has set it.
                  if (!_bCommitOnEofSet && !_connection._settingsInternal._bCommtOnEOFSet)
                  {
                     if (_connection.eServerType == DB2ServerTypes.DB2_390)
                     {
                        // Written to the connection's settings as well, so the CommitOnEOF getter,
                        // which falls back to the connection, also reports true.
                        _connection._settingsInternal._bCommitOnEOF = true;
                        _bCommitOnEOF = true;
                     }
                  }
               }
            }
            if (bTraceOn) DB2Trace.PDExit(446890007u, 0, traceRc);
         }
      }

      /// <summary>
      /// DB2Command.Parameters Property
      /// </summary>
      [DB2Description("DbCommand_Parameters")]
      [DB2Category("DataCategory_Data")]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
      public new DB2ParameterCollection Parameters
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446889995u);
            // Created on first access and bound to this command. Reading Parameters therefore
            // never returns null.
            if (null == _parameterCollection)
            {
               _parameterCollection = new DB2ParameterCollection(this);
            }
            if (bTraceOn) DB2Trace.PDExit1(446889995u, 0, traceRc, 6u, 0, _parameterCollection);
            return _parameterCollection;
         }
      }

      /// <summary>
      /// DB2Command.Transaction Property
      /// </summary>
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [DB2Description("DbCommand_Transaction")]
      [Browsable(false)]
      public new DB2Transaction Transaction
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446889996u);
            if (bTraceOn) DB2Trace.PDExit1(446889996u, 0, traceRc, 6u, 0, transaction);
            return transaction;
         }
         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446890009u, 6u, 0, value);
            // A different transaction is stored unconditionally. When DisableCursorHold is on,
            // OnSchemaChanging runs first, which disposes chained commands and throws if the
            // command is still active. That step is skipped while a live reader is fetching.
            if (transaction != value)
            {
               if (_bDisableCursorHold)
               {
                  // if Fetching then we need the connection to do the len fetch
                  // if the reader is gone, then we are safe.... otherwise, we need
                  // to close the existing reader

                  if (ConnectionState.Fetching != cmdState ||
                        (null == weakDataReaderReference ||
                        !weakDataReaderReference.IsAlive))
                  {
                     OnSchemaChanging();
                  }
               }
               transaction = value;
            }
            if (bTraceOn) DB2Trace.PDExit(446890009u, 0, traceRc);
         }
      }

      /// <summary>
      /// DB2Command.UpdatedRowSource Property
      /// </summary>
      [DefaultValue(UpdateRowSource.Both)]
      [DB2Category("DataCategory_Behavior")]
      [DB2Description("DbCommand_UpdatedRowSource")]
      public override UpdateRowSource UpdatedRowSource
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446889997u);
            if (bTraceOn) DB2Trace.PDExit1(446889997u, 0, traceRc, 6u, 0, (object)updatedRowSource);
            return updatedRowSource;
         }
         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446890012u, 6u, 0, (object)value);
            // Only the four defined UpdateRowSource values are accepted. Any other cast integer
            // throws.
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
            if (bTraceOn) DB2Trace.PDExit(446890012u, 0, traceRc);
         }
      }

      // Mark the parameters to use DB2Type on output
      public bool DB2TypeOutput
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446891235u);
            if (bTraceOn) DB2Trace.PDExit1(446891235u, 0, traceRc, 34u, 0, (object)m_bOutputParamUseDB2Type);
            return m_bOutputParamUseDB2Type;
         }
         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446891234u, 34u, 0, (object)value);
            m_bOutputParamUseDB2Type = value;
            // Passed on to the parameter collection, which is created here if it did not exist.
            Parameters.DB2TypeOutput = value;
            if (bTraceOn) DB2Trace.PDExit(446891234u, 0, traceRc);
         }
      }

      [DB2Description("DB2Command_DisableCursorHold")]
      [DefaultValue("")]
      [DB2Category("DataCategory_Data")]
      public bool DisableCursorHold
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446891410u);
            if (bTraceOn) DB2Trace.PDExit1(446891410u, 0, traceRc, 34u, 0, (object)_bDisableCursorHold);
            return _bDisableCursorHold;
         }

         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446891411u, 34u, 0, (object)value);
            // Marking it as set stops the Connection setter from later replacing it with the
            // connection's default.
            _bDisableCursorHold = value;
            _bDisableCursorHoldSet = true;
            if (bTraceOn) DB2Trace.PDExit(446891411u, 0, traceRc);
         }
      }

      [DefaultValue("")]
      [DB2Description("DB2ConnectionStringBuilder_FitHighPrecisionType")]
      [DB2Category("DataCategory_Data")]
      public string FitHighPrecisionType
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446891466u);
            // eFitHighPrecisionType falls back to the connection's setting while nothing was set
            // on the command.
            string szRetValue = nmpUtils.FitHighPrecisionType_GetStringKeyValue(eFitHighPrecisionType);
            if (bTraceOn) DB2Trace.PDExit1(446891466u, 0, traceRc, 6u, 0, szRetValue);
            return szRetValue;
         }
         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446891465u, 6u, 0, value);
            // The string is converted to its enum form right away, so the command stores only the
            // enum value.
            _kwFitHighPrecisionType = nmpUtils.FitHighPrecisionType_SetStringKeyValue(value);
            if (bTraceOn) DB2Trace.PDExit(446891465u, 0, traceRc);
         }
      }

      internal CS_FitHighPrecisionType eFitHighPrecisionType
      {
         get
         {
            // Falls back to the connection's setting only while the command's value is
            // UnInitialized and a connection exists. Otherwise the command's own value, possibly
            // UnInitialized, is returned.
            CS_FitHighPrecisionType cs_fitType = (_kwFitHighPrecisionType == CS_FitHighPrecisionType.UnInitialized && Connection != null)
                                                  ? Connection._connSettings._kwFitHighPrecisionType
                                                  : _kwFitHighPrecisionType;
            return cs_fitType;
         }
      }

      [DefaultValue("")]
      [DB2Description("DB2ConnectionStringBuilder_StatementConcentrator")]
      [DB2Category("DataCategory_Data")]
      public string StatementConcentrator
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446891412u);
            if (bTraceOn) DB2Trace.PDExit1(446891412u, 0, traceRc, 6u, 0, _szStatementConcentrator);
            // Null and empty values both come back as an empty string.
            if (string.IsNullOrEmpty(_szStatementConcentrator))
            {
               return string.Empty;
            }
            else
            {
               return _szStatementConcentrator;
            }
         }

         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446891413u, 6u, 0, value);
            // Only "literals" and "off" are accepted, in any case. The value is stored lowercased,
            // so "LITERALS" becomes "literals". Null throws the same error as an unknown word.
            if (value == null || (!value.ToLowerInvariant().Equals("literals") &&
                                 !value.ToLowerInvariant().Equals("off")))
            {
               throw ODC.InvalidArgument();
            }
            _szStatementConcentrator = value.ToLowerInvariant();
            _bStatementConcentratorSet = true;
            if (bTraceOn) DB2Trace.PDExit(446891413u, 0, traceRc);
         }
      }

      [Browsable(false)]
      [DefaultValue(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public bool DisposeOnAdapterDisposeInternal
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446890158u);
            if (bTraceOn) DB2Trace.PDExit1(446890158u, 0, traceRc, 34u, 0, (object)bDisposeOnAdapterDispose);
            return bDisposeOnAdapterDispose;
         }
         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446890159u, 34u, 0, (object)value);
            bDisposeOnAdapterDispose = value;
            if (bTraceOn) DB2Trace.PDExit(446890159u, 0, traceRc);
         }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [Browsable(false)]
      public string InternalProperty1
      {
         get
         {
            // Returns the cached result of the last scan. It is null until AdjustedCommandText has
            // been read, and again after CommandText changes.
            return _szAdjustedCommandText;
         }
      }

      /// <summary>
      /// Returns the implementation row descriptor of the current statement and caches it in
      /// _hdesc. Missing prerequisites (wrapper, statement handle, reader buffer) are only traced,
      /// and IntPtr.Zero is returned. The native call writes the descriptor into the first
      /// pointer-size bytes of the wrapper's reader buffer, which are then read back. A non-success
      /// return code goes to the connection's HandleError.
      /// </summary>
      [SecuritySafeCritical]
      internal IntPtr GetDescriptorHandle()
      {
         // this will return the IRD handle
         if (IntPtr.Zero != _hdesc)
         {
            return _hdesc;
         }

         if (null == _cmdWrapper)
         {
            ADP.TraceException(new System.Exception("Must have the wrapper object!"));
            return IntPtr.Zero;
         }
         if (_cmdWrapper._stmt == IntPtr.Zero)
         {
            ADP.TraceException(new System.Exception("Must have statement handle when calling GetDescriptorHandle"));
            return IntPtr.Zero;
         }
         if (_cmdWrapper._dataReaderBuf == null)
         {
            ADP.TraceException(new System.Exception("Must have dataReader buffer when calling GetDescriptorHandle"));
            return IntPtr.Zero;
         }

         int outlen = 0; // this is required, but really not used
         DB232.RETCODE retcode;
         retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetStmtAttrW(_cmdWrapper._stmt, 10011 /*SQL_ATTR_IMP_ROW_DESC*/, _cmdWrapper._dataReaderBuf.Ptr, IntPtr.Size, out outlen);
         if (DB232.RETCODE.SUCCESS != retcode)
         {
            _connection.HandleError(_cmdWrapper._stmt, DB232.SQL_HANDLE.STMT, retcode);
         }
         // The cached value stays valid until Dispose or CloseFromConnection resets _hdesc.
         _hdesc = Marshal.ReadIntPtr(_cmdWrapper._dataReaderBuf.Ptr, 0);
         return _hdesc;
      }

      internal byte[] InputStreamingBuffer
      {
         get
         {
            // Allocated once. Later calls return the same array, so its contents may carry over
            // from the previous use.
            if (_InputStreamingBuffer == null)
            {
               _InputStreamingBuffer = new byte[_inputStreamingBufferLen];
            }
            return _InputStreamingBuffer;
         }
      }

      internal char[] InputStreamingCharBuffer
      {
         get
         {
            if (_InputStreamingCharBuffer == null)
            {
               _InputStreamingCharBuffer = new char[_inputStreamingBufferLen];
            }
            return _InputStreamingCharBuffer;
         }
      }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public bool ResultSetAsReturnValue
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446891398u);
            if (bTraceOn) DB2Trace.PDExit1(446891398u, 0, traceRc, 34u, 0, (object)_bResultSetAsReturnValue);
            return _bResultSetAsReturnValue;
         }
         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446891399u, 34u, 0, (object)value);
            // The server capability is checked only when enabling, and only with an open
            // connection. Setting false, or setting true with no connection or a closed one, is
            // stored without any check.
            if (value && _connection != null && _connection.IsOpen)
            {
               if (!(_connection.ServerSupports(DB2ServerFeatures.RESULTSET_AS_RETURNVALUE)))
               {
                  throw ADP.PropertyOrKeywordNotSupported("ResultSetAsReturnValue");
               }
            }
            _bResultSetAsReturnValue = value;
            if (bTraceOn) DB2Trace.PDExit(446891399u, 0, traceRc);
         }
      }

      [DB2Description("DB2ConnectionStringBuilder_RetrieveXmlInBinaryFormat")]
      [DB2Category("DataCategory_Behavior")]
      public bool RetrieveXmlInBinaryFormat
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446891414u);
            if (bTraceOn) DB2Trace.PDExit1(446891414u, 0, traceRc, 34u, 0, (object)_bRetrieveXmlInBinaryFormat);
            return this._bRetrieveXmlInBinaryFormat;
         }

         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446891415u, 34u, 0, (object)value);
            // Cannot be changed while the command is executing or fetching. At any other time the
            // value is stored and marked as explicitly set, so the connection default no longer
            // replaces it.
            if (cmdState == ConnectionState.Executing || cmdState == ConnectionState.Fetching)
            {
               throw ADP.InvalidOperation("RetrieveXmlInBinaryFormat");
            }
            this._bRetrieveXmlInBinaryFormat = value;
            this._bRetrieveXmlInBinaryFormatSet = true;
            if (bTraceOn) DB2Trace.PDExit(446891415u, 0, traceRc);
         }
      }

      internal bool RequestOptLockColumns
      {
         get
         {
            // Opt lock request is only valid if the connection exists and the server supports it.
            return _bRequestOptLockColumns && _connection != null && _connection
                                                                   .ServerSupports(DB2ServerFeatures.OPT_LOCK);
         }
         set
         {
            // A changed value drops the preparation, so the next Prepare passes the new opt-lock
            // flag.
            if (value != _bRequestOptLockColumns)
            {
               _bRequestOptLockColumns = value;
               Prepared = false;
               // Must clear DD else column info will come
               // from the old description.
               m_readerColInfoDD = null;
            }
         }
      }

      /// <summary>
      /// Returns the command's statement handle, creating the wrapper and the reader buffer if they
      /// are missing. The wrapper's connection and command references are refreshed on every call.
      /// A handle that already exists is reused after closing a canceled cursor and unbinding bound
      /// parameters. Otherwise a new handle is allocated and linked, which resets the prepared
      /// state and refreshes _bHostVarParamEnabled.
      /// </summary>
      [SecuritySafeCritical]
      internal IntPtr GetStatementHandle()
      {
         if (_cmdWrapper == null)
         {
            _cmdWrapper = new CMDWrapper();
         }
         // Refreshed every time, so a wrapper kept across a change of Connection points at the
         // current connection.
         _cmdWrapper._connection = _connection;
         _cmdWrapper._command = this;

         if (_cmdWrapper._dataReaderBuf == null)
         {
            _cmdWrapper._dataReaderBuf = new CNativeBuffer(4096);  // Gets released when DataReader closes
         }

         IntPtr stmt = _cmdWrapper._stmt;
         if (stmt != IntPtr.Zero)
         {   // Every time after the first time using the statement.
             // Cleanup the previous usage

            if (_canceling)
            {
               // The canceled statement's cursor is closed before the handle is reused, and the
               // flag is consumed.
               UnsafeNativeMethods.DB232.SQLFreeStmt(_cmdWrapper._stmt, (short)DB232.STMT.CLOSE);

               _canceling = false;
            }
            if (null != _parameterCollection && 0 < _parameterCollection.Count && _parameterCollection.CollectionIsBound)
            {
               // Only need to unbind parameters if collection was changed to unbind
               // the collection from the last statement.  For every statement handle
               // alloc'd, it need not be unbound, because it will be bound when 
               // prepared at the same time.

               DB232.RETCODE retcode = (DB232.RETCODE)UnsafeNativeMethods
                                                      .DB232.SQLFreeStmt(stmt, (short)DB232.STMT.UNBIND);
               // An unbind failure is only traced; the collection is marked unbound in either
               // case.
               if (retcode != DB232.RETCODE.SUCCESS)
               {
                  ADP.TraceException(new System.Exception("SQLFreeStmt(stmt, (short)DB232.STMT.UNBIND) failed with retcode " + retcode));
               }
               _parameterCollection.CollectionIsBound = false;
            }
         }
         else
         {
            // A new handle has nothing prepared on it, so any earlier preparation no longer
            // applies.
            _isPrepared = false;
            _bPreparedWithExtendedDescribe = false;
            _canceling = false; // a new handle has no statement running that a Cancel could apply to
            // The link slot passed by reference lets the allocator reuse an existing native link
            // block instead of allocating a new one.
            AllocateAndLinkStatementHandle(out stmt, ref _cmdWrapper._pStmtListLink, out _bHostVarParamEnabled);
            _cmdWrapper._stmt = stmt;
         }

         return stmt;
      }

      /// <summary>
      /// Returns the wrapper's second, key-info statement handle, allocating it once as an internal
      /// handle and reusing it afterwards. With no wrapper it only traces and returns IntPtr.Zero.
      /// The host-variable flag from this allocation is discarded, so it never changes
      /// _bHostVarParamEnabled.
      /// </summary>
      private IntPtr GetKeyInfoStatementHandle()
      {
         if (_cmdWrapper == null)
         {
            ADP.TraceException(new System.Exception("must have CmdWrapper object when calling GetKeyInfoStatementHandle()"));
            return IntPtr.Zero;
         }

         IntPtr keyinfostmt = _cmdWrapper._keyinfostmt;
         if (keyinfostmt != IntPtr.Zero)
         {   // Stmt was already alloc'd, just use it.  There is no state to cleanup.
         }
         else
         {
            bool bjunk;
            AllocateAndLinkStatementHandle(out keyinfostmt, ref _cmdWrapper._pKeyInfoStmtListLink, out bjunk, true);
            _cmdWrapper._keyinfostmt = keyinfostmt;
         }

         return keyinfostmt;
      }

      /// <summary>
      /// Overload for AllocateAndLinkStatementHandle() that allocates
      /// a statement handle which is not internal.
      /// </summary>        
      private void AllocateAndLinkStatementHandle(out IntPtr stmt, ref IntPtr pStmtListLink,
                                                  out bool bHostVarParamEnabled)
      {
         // Passes fInternal false, which GetStatementHandle uses for the command's main statement.
         AllocateAndLinkStatementHandle(out stmt, ref pStmtListLink, out bHostVarParamEnabled, false);
      }

      /// <summary>
      /// Allocates a statement on the connection's native connection handle and records it in a
      /// 24-byte native link block that the connection keeps in its statement list. The attribute
      /// word returned by the allocation switches managed tracing (bit 1) and sets the
      /// host-variable flag (bit 4). The link block is created only when the caller's slot is still
      /// zero. After that, only the handle stored in it is replaced.
      /// </summary>
      [SecuritySafeCritical]
      private void AllocateAndLinkStatementHandle(out IntPtr stmt, ref IntPtr pStmtListLink,
                                                  out bool bHostVarParamEnabled, bool fInternal)
      {
         IntPtr pNativeMem = IntPtr.Zero;
         DB232.RETCODE retcode;
         int sattr = 0;

         // bTraceFlagOn is the raw trace state used to sync tracing below. bTraceOn also requires
         // that runtime shutdown has not begun and gates this method's own trace calls.
         bool bTraceFlagOn = DB2Trace.IsTraceOn();
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry(446889986u);

         retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLAllocStmtADONET(_connection._dbcWrapper._dbc, fInternal ? 1 : 0, out stmt, out sattr);

         // Tracing is turned on or off so the managed flag matches what the allocation reported.
         // An already matching state is left alone.
         if (!bTraceFlagOn && (sattr & 1) == 1)
         {
            DB2Trace.SetDB2TraceOn();
         }
         else if (bTraceFlagOn && (sattr & 1) != 1)
         {
            DB2Trace.SetDB2TraceOff();
         }

         // The host-variable flag is set from the returned attributes before the return code is
         // examined.
         if ((sattr & 4) == 4)
         {
            bHostVarParamEnabled = true;
         }
         else
         {
            bHostVarParamEnabled = false;
         }

         // The return code is checked only after the trace and host-variable flags have been
         // updated from the attribute word.
         if (DB232.RETCODE.SUCCESS != retcode)
         {
            _connection.HandleError(_connection._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, retcode);
         }

         // A zero slot means this handle kind has no link block yet, so one is allocated from the
         // pool, zeroed and inserted into the connection's list.
         if (IntPtr.Zero == pStmtListLink)
         {
            int retcode2 = UnsafeNativeMethods.DB232.nmpAllocMem(_pool, 24, ref pNativeMem, "e:\\db2\\engn\\nmp\\NT_AMD64\\prepf40\\nmpCommand.cs", 2045u);
            if (retcode2 != (int)DB232.RETCODE.SUCCESS)
            {
               // A failed pool allocation is reported as an OutOfMemoryException, which is traced
               // and then thrown.
               throw ADP.TraceException(new System.OutOfMemoryException());
            }
            string sMem = "pNativeMem = " + pNativeMem.ToString("X");
            if (bTraceOn) DB2Trace.PDData1(446824450u, 21u, 6u, 0, sMem);

            // The block is zeroed before insertion, so its fields are clear when the connection's
            // list first sees it.
            SafeNativeMethods.ZeroMemory(pNativeMem, 24);

            // The list lock is passed by reference, and the insertion may replace it; the result
            // is stored back on the wrapper.
            IntPtr lock_ = _cmdWrapper._pListLock;
            bool result = _connection.InsertStmtListLink(pNativeMem, ref lock_);
            sMem = "pNativeMem = " + pNativeMem.ToString("X");
            if (bTraceOn) DB2Trace.PDData1(446824450u, 22u, 6u, 0, sMem);

            _cmdWrapper._pListLock = lock_;
            if (!result)
            {
               UnsafeNativeMethods.DB232.nmpFreeMem(pNativeMem, "e:\\db2\\engn\\nmp\\NT_AMD64\\prepf40\\nmpCommand.cs", 2067u);
               UnsafeNativeMethods.DB232.SQLFreeHandle((short)DB232.SQL_HANDLE.STMT, stmt);
               DB2ConnPool.HandleUnknownErrors("AllocateandLinkStatementHandle", ADP.InvalidOperation(), true);
            }
            pStmtListLink = pNativeMem;
            sMem = "pStmtListLink = " + pStmtListLink.ToString("X");
            if (bTraceOn) DB2Trace.PDData1(446824450u, 23u, 6u, 0, sMem);
         }

         // Whether the block is new or reused, the current statement handle is written at byte
         // offset 16 of the link block.
         Marshal.WriteIntPtr(pStmtListLink, 16, stmt);

         if (bTraceOn) DB2Trace.PDExit(446889986u, 0, traceRc);
      }

      /// <summary>
      /// DB2Command.Cancel method
      /// </summary>
      [SecuritySafeCritical]
      public override void Cancel()
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry(446889985u);
         // Cancel requires an open connection. It sets the canceling flag even when there is no
         // statement; the next GetStatementHandle closes the cursor of a handle it reuses and
         // clears the flag on a new one. The SQLCancel return code is ignored.
         if (null == _connection)
         {
            throw ADP.ConnectionRequired("Cancel");
         }
         if (ConnectionState.Open != _connection.State)
         {
            throw ADP.OpenConnectionRequired("Cancel", _connection.State);
         }

         _canceling = true;

         if (_cmdWrapper != null)
         {
            if (_cmdWrapper._stmt != IntPtr.Zero)
            {
               DB232.RETCODE retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLCancel(_cmdWrapper._stmt);
            }
         }
         if (bTraceOn) DB2Trace.PDExit(446889985u, 0, traceRc);
      }

      object ICloneable.Clone()
      {
         return InternalClone();
      }

      internal object InternalClone()
      {
         // Properties are copied through their public setters, so validation, connection
         // registration and the defaults the Connection setter applies all take place on the
         // clone.
         DB2Command clone = new DB2Command();
         clone.CommandText = this.CommandText;
         // Setting CommandTimeout marks the clone's timeout as set. Connection, assigned next,
         // therefore keeps this value instead of the connection's query timeout, and the flag is
         // overwritten below with the source's flag.
         clone.CommandTimeout = this.CommandTimeout;
         clone.CommandType = this.CommandType;
         clone.Connection = this.Connection;
         clone.Transaction = this.Transaction;
         clone.UpdatedRowSource = this.UpdatedRowSource;
         clone.bEFCaller = this.bEFCaller;

         // Each parameter is cloned and added, so the clone's collection does not share parameter
         // objects with this command.
         if (null != _parameterCollection && 0 < Parameters.Count)
         {
            DB2ParameterCollection _collectionClone = clone.Parameters;
            foreach (ICloneable _parameter in Parameters)
            {
               ((DbParameterCollection)_collectionClone).Add(_parameter.Clone());
            }
         }

         // private fields
         if (this.OverrideColumnReturnTypes != null)
         {
            // The same dictionary instance is handed to the clone, not a copy. The two lists below
            // are shared the same way.
            clone.OverrideColumnReturnTypes = this.OverrideColumnReturnTypes;
         }

         if (this.ReplaceParametersWithValues != null)
         {
            clone.ReplaceParametersWithValues = this.ReplaceParametersWithValues;
         }

         if (this.RowsToSkipAndLimit != null)
         {
            clone.RowsToSkipAndLimit = this.RowsToSkipAndLimit;
         }

         clone.AllowBooleanInputInParameters = this.AllowBooleanInputInParameters;
         // Copied after the Connection setter has already taken the connection's value, so the
         // source command's setting wins.
         clone._bResultSetAsReturnValue = this._bResultSetAsReturnValue;
         clone._bRetrieveXmlInBinaryFormat = this._bRetrieveXmlInBinaryFormat;
         clone._bRetrieveXmlInBinaryFormatSet = this._bRetrieveXmlInBinaryFormatSet;
         clone._bCommandTimeoutSet = this._bCommandTimeoutSet;
         clone._bEnableExtendedIndicatorsSet = this._bEnableExtendedIndicatorsSet;
         clone._bEnableExtendedIndicators = this._bEnableExtendedIndicators;
         clone._bRequestOptLockColumns = this._bRequestOptLockColumns;
         clone.m_iBlockForNRows = this.m_iBlockForNRows;
         clone.m_bBlockForNRowsSet = this.m_bBlockForNRowsSet;
         clone._bAtomicArrayInput = this._bAtomicArrayInput;
         clone._iArrayBindCount = this._iArrayBindCount;
         clone._bCommitOnEOF = this._bCommitOnEOF;
         clone._bCommitOnEofSet = this._bCommitOnEofSet;
         // Fields not copied here, such as _bDisableCursorHold, _szStatementConcentrator and
         // _kwFitHighPrecisionType, keep the clone's defaults or the values the Connection setter
         // took from the connection.
         clone._bRetValForSP = this._bRetValForSP;

         return clone;
      }

      /// <summary>
      /// Called only from connection to recover from a failed command.
      /// </summary>
      internal bool RecoverFromConnection()
      {
         // Frees the statement of a collected reader, if there is one. Returns true when the
         // command ended up Closed, and false while a reader is still alive or the command is
         // executing.
         DisposeDeadDataReader();
         return ConnectionState.Closed == cmdState;
      }

      /// <summary>
      /// Called only from connection when guts are completely being blown away (i.e. close).
      /// </summary>
      internal void CloseFromConnection()
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry(446825604u);
         // Any live reader is disposed before the statement handles it reads from are dismissed.
         DisposeDataReader();
         if (_cmdWrapper != null)
         {
            _cmdWrapper.DismissStatement(true);
         }
         _cmdWrapper = null;
         // After the handles are dismissed nothing is prepared and no descriptor is valid, so the
         // next execute starts from a fresh handle.
         _isPrepared = false;
         _bPreparedWithExtendedDescribe = false;
         _hdesc = IntPtr.Zero;
         transaction = null;
         if (bTraceOn) DB2Trace.PDExit(446825604u, 0, traceRc);
      }

      /// <summary>
      /// Releases the DB2DataReader object associated with this command, marks the
      /// connection as no longer executing, and sets the command state to Closed.
      /// This gets called from the DataReader's Dispose or Close methods.
      /// </summary>
      internal void CloseFromDataReader()
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry(446825920u);
         // The reader reference is dropped first, so DisposeDeadDataReader and Dispose no longer
         // treat a reader as handed out.
         weakDataReaderReference = null;

         if (null != _connection)
         {
            _connection.SetStateExecutingFalse();
         }
         // Clears only this command's flag; commands in the nextCmd chain keep their own flags.
         DataReaderOpen = false;

         try
         {
            // Errors from the monitoring timer are traced and swallowed, so they never stop the
            // state reset below.
            if (_cmdWrapper != null && _cmdWrapper.cscStmt != null)
            {
               _cmdWrapper.cscStmt.EndTimer(true);
            }
         }
         catch (Exception e)
         {
            if (bTraceOn) DB2Trace.PDData1(446825920u, 51u, 6u, 0, "Monitoring exception");
            ADP.TraceException(e);
         }

         // Set last, so OnSchemaChanging sees Closed only after the connection's executing flag
         // and the reader flag are cleared.
         cmdState = ConnectionState.Closed;
         if (bTraceOn) DB2Trace.PDExit(446825920u, 0, traceRc);
      }

      /// <summary>
      /// DB2Command.CreateParameter method
      /// </summary>
      public new DB2Parameter CreateParameter()
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry(446889998u);

         // The new parameter is not added to Parameters; the caller must add it.
         DB2Parameter retval = new DB2Parameter();
         if (bTraceOn) DB2Trace.PDExit1(446889998u, 0, traceRc, 6u, 0, retval);
         return retval;
      }

      /// <summary>
      /// DB2Command.ExecuteNonQuery method
      /// </summary>
      public override int ExecuteNonQuery()
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry(446889986u);
         DB2Connection.DB2Permission.Demand();


         // The ExecNonQuery flag is set only for this call and cleared in the finally block, even
         // when execution throws.
         _cmdProperty |= DB2CmdProperty.ExecNonQuery;
         int retval = -1;
         try
         {
            if (_bResultSetAsReturnValue)
            {
               // For ExecuteNonQuery the helper returns a boxed int, the affected-row count or -1,
               // which is unboxed here.
               retval = (int)ExecuteForResultSetAsReturnValue("ExecuteNonQuery", CommandBehavior.Default);
            }
            else
            {
               retval = ExecuteNonQueryObject();
            }
         }
         finally
         {
            _cmdProperty &= ~DB2CmdProperty.ExecNonQuery;
            if (bTraceOn) DB2Trace.PDExit1(446889986u, 0, traceRc, 13u, 0, (object)retval);
         }

         // Runs only after a successful execution, and only when no update batch is pending on the
         // connection (m_updatebatchda is null).
         if (Connection.m_updatebatchda == null)
         {
            Connection.CheckChain();
         }
         return retval;
      }
      /// <summary>
      /// DB2Command.ExecuteReader overload
      /// </summary>        
      public new DB2DataReader ExecuteReader()
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry(446890000u);
         DB2DataReader retVal = null;
         // When ResultSetAsReturnValue is on, the helper is called directly with
         // CommandBehavior.Default; otherwise the behavior overload does the routing.
         if (_bResultSetAsReturnValue)
         {
            retVal = (DB2DataReader)ExecuteForResultSetAsReturnValue("ExecuteReader",
                                                                      CommandBehavior.Default);
         }
         else
         {
            retVal = ExecuteReader(CommandBehavior.Default);
         }
         if (bTraceOn) DB2Trace.PDExit1(446890000u, 0, traceRc, 6u, 0, retVal);
         return retVal;
      }

      /// <summary>
      /// DB2Command.ExecuteReader method
      /// </summary>
      public new DB2DataReader ExecuteReader(CommandBehavior behavior)
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry1(446891519u, 6u, 0, (object)behavior);
         DB2DataReader retVal = null;

         DB2Connection.DB2Permission.Demand();
         if (_bResultSetAsReturnValue)
         {
            retVal = (DB2DataReader)ExecuteForResultSetAsReturnValue("ExecuteReader", behavior);
         }
         else
         {
            retVal = ExecuteReaderObject(behavior, "ExecuteReader");
         }

         if (bTraceOn) DB2Trace.PDExit1(446891519u, 0, traceRc, 6u, 0, retVal);
         return retVal;
      }

      [SecuritySafeCritical]
      internal DB2DataReader ExecuteReaderObject(CommandBehavior behavior, string method)
      {
         // All the short overloads end in the eight-argument ExecuteReaderObject with a
         // forward-only cursor, no opt-lock abort, no skipping of deleted rows, no result-set mode
         // and maxRows 0.
         return ExecuteReaderObject(behavior, method, DB2CursorType.ForwardOnly, false, false, false, 0, false);
      }

      [SecuritySafeCritical]
      private DB2DataReader ExecuteReaderObject(CommandBehavior behavior, string method, bool skipInitialValidation)
      {
         // skipInitialValidation is true only from ExecuteForResultSetAsReturnValue, which has
         // already validated the command and holds the connection latch.
         return ExecuteReaderObject(behavior, method, DB2CursorType.ForwardOnly, false, false, false, 0, skipInitialValidation);
      }

      [SecuritySafeCritical]
      internal DB2DataReader ExecuteReaderObject(CommandBehavior behavior,
                                                 string method, DB2CursorType reqCursorType,
                                                 bool abortOnOptValueChg,
                                                 bool skipDeleted,
                                                 bool isResultSet,
                                                 int maxRows)
      {
         return ExecuteReaderObject(behavior, method, reqCursorType, abortOnOptValueChg, skipDeleted, isResultSet, maxRows, false);
      }

      /// <summary>
      ///    Native execution for executing any commands
      ///    that are not queries and do not contain parameters
      ///    (non batch)
      /// </summary>
      /// <returns></returns>
      [SecuritySafeCritical]
      private int ExecuteNonQueryObject()
      {
         // The false argument lets ExecuteNonQueryObject run its own validation.
         // ExecuteForResultSetAsReturnValue passes true because it has validated already.
         return ExecuteNonQueryObject(false);
      }

      /// <summary>
      /// Returns an XmlReader in one of two ways. For text with a FOR XML clause, the clause is cut
      /// off, the rest is executed, and the rows are wrapped in a DB2ForXmlReader. Otherwise column
      /// 0 of the first row is read as XML, or a document with only the optional root tags when
      /// there is no row or the value is null.
      /// </summary>
      public System.Xml.XmlReader ExecuteXmlReader()
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry(446890181u);
         if (bTraceOn) DB2Trace.PDData1(446890181u, 10u, 6u, 0, _cmdText);
         int iRecordsRead = 0;
         // An empty or null text is refused before any execution.
         if (string.IsNullOrEmpty(_cmdText))
         {
            throw ADP.CommandTextRequired("ExecuteXmlReader");
         }

         System.Xml.XmlReader xmlReader = null;
         // The lower-cased copy is used only to find "for xml"; the text is cut at that index in
         // the original. This relies on both strings having the same length. The clause is
         // removed only for this execution; the original text is restored afterwards.
         string cmdTextCopy = _cmdText.ToLower();
         string szOrigCmdText = _cmdText;
         bool bSchema = false;
         bool bForXML = false;

         if (!_bIsXmlCommand)
         {
            int index = cmdTextCopy.IndexOf("for xml");
            if (-1 != index)
            {
               _cmdText = _cmdText.Substring(0, index);
               bForXML = true;

               // XMLDATA is searched for only after the FOR XML position, and its presence turns
               // on schema output in the wrapping reader.
               if (-1 != cmdTextCopy.IndexOf("xmldata", index))
               {
                  bSchema = true;
               }
            }
         }

         DB2DataReader dr;
         try
         {
            // Runs with the shortened text; the finally block restores the full text even when
            // execution throws.
            dr = ExecuteReaderObject(CommandBehavior.Default, "ExecuteXmlReader");
         }
         finally
         {
            _cmdText = szOrigCmdText;
         }
         // With an XML root name set, the reader wraps the output in that root element.
         if (_xmlRoot != null)
         {
            dr.RootTagStart = _xmlRoot;
            dr.RootTagEnd = _xmlRoot;
         }

         if (!bForXML)
         {
            // A null value in column 0 is treated like an empty result, so the caller still gets a
            // reader over an empty document or one holding only the root tags.
            if (dr.Read() && !dr.IsDBNull(0))
            {
               iRecordsRead++;
               xmlReader = dr.GetXmlReader(0, false, true);   // for backward compatibility
            }
            else
            {
               System.IO.StringReader strReader;
               if (_xmlRoot != null)
               {
                  strReader = new System.IO.StringReader(dr.RootTagStart + dr.RootTagEnd);
               }
               else
               {
                  strReader = new System.IO.StringReader(string.Empty);
               }
               xmlReader = new System.Xml.XmlTextReader(strReader); // return whatever we have got

               // In this branch no reader is handed out, so the data reader is closed at once.
               dr.Close();
            }
         }
         else
         {
            // The DB2ForXmlReader takes over the data reader; it is not closed here.
            xmlReader = new DB2ForXmlReader(dr);
            ((DB2ForXmlReader)xmlReader).DoSchema = bSchema;
         }

         try
         {
            // Ends the monitoring timer with the number of rows consumed here: 1 when a value was
            // read, otherwise 0.
            if (cscIsStartTimerCalled)
            {
               if (_cmdWrapper != null && _cmdWrapper.cscStmt != null)
               {
                  _cmdWrapper.cscStmt.EndTimer(true, iRecordsRead);
               }
            }
         }
         catch (Exception e)
         {
            if (bTraceOn) DB2Trace.PDData1(446890181u, 51u, 6u, 0, "Monitoring exception");
            ADP.TraceException(e);
         }

         if (bTraceOn) DB2Trace.PDExit1(446890181u, 0, traceRc, 6u, 0, xmlReader);
         return xmlReader;
      }

      /// <summary>
      /// Creates one data reader per cursor output parameter that is not null and passes them to
      /// the parameter collection. The first reader reads the command's own statement. Each further
      /// reader comes from a clone of the command that took the next result with SQLNextResult, and
      /// the clones are chained through nextCmd. For example, 3 cursor parameters with 1 null give
      /// 2 readers, and this.nextCmd points at the clone that owns the second one.
      /// </summary>
      [SecuritySafeCritical]
      internal void ProcessCursorOutputParams(int numCursorOutputParams)
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry1(446825925u, 13u, 0, (object)numCursorOutputParams);
         // Null cursor outputs produce no result set, so they are subtracted. When every cursor
         // output is null, no readers are created.
         int numReaders = numCursorOutputParams - _parameterCollection.GetNullCursorOutputParamCount(_namedParamList);
         if (numReaders > 0)
         {
            DB2DataReader[] dataReaders = new DB2DataReader[numReaders];

            dataReaders[0] = new DB2DataReader(_cmdWrapper._stmt,
                                                IntPtr.Zero,
                                                this,
                                                CommandBehavior.Default,
                                                _cmdWrapper,
                                                DB2CursorType.ForwardOnly,
                                                false,
                                                false);
            // Describes the result so the reader knows its columns; the description is also kept
            // as this command's column info.
            dataReaders[0].SetDataDescriptors(CLI_SQLDD_KIND.OUTPUT | CLI_SQLDD_KIND.COLINFO);
            m_readerColInfoDD = dataReaders[0].ColumnDDInfo;
            weakDataReaderReference = new WeakReference(dataReaders[0]);
            // Set Fetching here, so DisposeDeadDataReader and OnSchemaChanging treat the command
            // as active while this reader lives.
            cmdState = ConnectionState.Fetching;

            // A result with no columns is not marked as returning rows.
            if (0 != dataReaders[0].FieldCount)
            {
               dataReaders[0]._isRowReturningResult = true;
            }

            DataReaderOpen = true;
            if (numReaders >= 2)
            {
               DB2Command next = this;
               // For i from 2 to numReaders, slot i-1 is filled, and each new clone is appended to
               // the end of the nextCmd chain.
               for (int i = 2; i <= numReaders; ++i)
               {
                  dataReaders[i - 1] = GetReaderFromSQLNextresult();
                  next.nextCmd = dataReaders[i - 1].command;
                  next = next.nextCmd;
               }
            }

            _parameterCollection.SetCursorOutputParams(_namedParamList, dataReaders);
         }
         if (bTraceOn) DB2Trace.PDExit(446825925u, 0, traceRc);
      }

      /// <summary>
      /// Moves the next pending result of this command's statement onto a fresh statement owned by
      /// a clone, then wraps it in a reader bound to that clone. If anything fails before the clone
      /// reaches Fetching, the finally block disposes the reader and resets the clone and the
      /// connection's executing flag. The exception is then passed on to the caller.
      /// </summary>
      [SecuritySafeCritical]
      internal DB2DataReader GetReaderFromSQLNextresult()
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry(446825924u);
         DB2DataReader dataReader = null;
         DB2Command command = null;
         try
         {
            DB232.RETCODE retcode = DB232.RETCODE.SUCCESS;

            // Make a copy of this command which is already in executed state
            // Then add a reader to the new command's statement on which we
            // can fetch from.
            command = (DB2Command)InternalClone();
            // The clone needs its own statement handle, which will receive the moved result.
            command.GetStatementHandle();
            dataReader = new DB2DataReader(command._cmdWrapper._stmt,
                                             IntPtr.Zero,
                                             command,
                                             CommandBehavior.Default,
                                             command._cmdWrapper,
                                             DB2CursorType.ForwardOnly,
                                             false,
                                             false);

            try
            {
               retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLNextResult(_cmdWrapper._stmt,
                                                                          command._cmdWrapper._stmt);
            }
            catch (System.Exception e)
            {
               if (bTraceOn) DB2Trace.PDData1(446825924u, 5u, 6u, 0, "PROBE ONLY");
               // A thread abort is recorded on the wrapper before the exception goes to the pool's
               // error handling.
               if (e is System.Threading.ThreadAbortException && null != _cmdWrapper)
               {
                  _cmdWrapper._bThreadAborted = true;
               }
               DB2ConnPool.HandleUnknownErrors("SQLNextresult", e, true);
            }

            if (DB232.RETCODE.SUCCESS != retcode)
            {
               // Only an exception object actually returned by the connection is thrown; a null
               // result lets processing continue.
               Exception errorEx = _connection.HandleErrorNoThrow(_cmdWrapper._stmt, DB232.SQL_HANDLE.STMT, retcode);
               if (null != errorEx)
               {
                  throw errorEx;
               }
            }

            dataReader.SetDataDescriptors(CLI_SQLDD_KIND.OUTPUT | CLI_SQLDD_KIND.COLINFO);
            command.m_readerColInfoDD = dataReader.ColumnDDInfo;
            command.weakDataReaderReference = new WeakReference(dataReader);
            command.cmdState = ConnectionState.Fetching;

            if (0 != dataReader.FieldCount)
            {
               dataReader._isRowReturningResult = true;
            }

            command.DataReaderOpen = true;
         }
         finally
         {
            // The cleanup runs only when the clone never reached Fetching. On success the reader
            // and the clone stay open for the caller.
            if (command != null && ConnectionState.Fetching != command.cmdState)
            {
               if (null != dataReader)
               {
                  ((IDisposable)dataReader).Dispose();
               }
               if (ConnectionState.Closed != command.cmdState)
               {
                  command.cmdState = ConnectionState.Closed;
                  command._connection.SetStateExecutingFalse();
               }
            }
            if (bTraceOn) DB2Trace.PDExit(446825924u, 0, traceRc);
         }
         return dataReader;
      }

      /// <summary>
      /// Executes the command and returns column 0 of the first row as a stream that takes over the
      /// reader. Null is returned, and the reader is closed, when there is no row or no stream
      /// could be created.
      /// </summary>
      internal Stream ExecuteStream()
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry(446824858u);
         Stream retStream = null;
         string cmdTextCopy = _cmdText.ToLower();

         // we need to actually move to the first row to get the type of data

         DB2DataReader dataReader = ExecuteReaderObject(CommandBehavior.Default, "ExecuteScalar");

         try
         {
            if (_xmlRoot != null)
            {
               dataReader.RootTagStart = _xmlRoot;
               dataReader.RootTagEnd = _xmlRoot;
            }

            if (dataReader.Read())
            {
               retStream = dataReader.GetStream(0, true); // Transfer dataReader responsibility to stream
            }
         }
         finally
         {
            if (retStream == null && dataReader != null)
            {
               // The reader is closed only if no stream took it over; a returned stream keeps it
               // open.
               dataReader.Close();
            }
         }
         if (bTraceOn) DB2Trace.PDExit(446824858u, 0, traceRc);
         return retStream;
      }

      /// <summary>
      /// DB2Command.ExecuteScalar method
      /// </summary>
      public override object ExecuteScalar()
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry(446890002u);
         DB2Connection.DB2Permission.Demand();

         int recordsRead = 0;
         object retval = null;

         IDataReader dataReader = null;
         try
         {
            if (_bResultSetAsReturnValue)
            {
               dataReader = (IDataReader)ExecuteForResultSetAsReturnValue("ExecuteScalar",
                                                                           CommandBehavior.Default);
            }
            else
            {
               dataReader = ExecuteReaderObject(CommandBehavior.Default, "ExecuteScalar");
            }

            // Only the first row is read; any further rows and result sets are discarded when the
            // reader is disposed.
            if (null != dataReader && dataReader.Read() && 0 < dataReader.FieldCount)
            {
               recordsRead++;
               retval = dataReader.GetValue(0);
            }
         }
         finally
         {
            if (null != dataReader)
            {
               dataReader.Dispose();
            }

            try
            {
               if (cscIsStartTimerCalled)
               {
                  if (_cmdWrapper != null && _cmdWrapper.cscStmt != null)
                  {
                     _cmdWrapper.cscStmt.EndTimer(true, recordsRead);
                  }

               }
            }
            catch (Exception e)
            {
               if (bTraceOn) DB2Trace.PDData1(446890002u, 51u, 6u, 0, "Monitoring exception");
               ADP.TraceException(e);
            }

            if (bTraceOn) DB2Trace.PDExit1(446890002u, 0, traceRc, 6u, 0, retval);
         }

         return retval;
      }

      /// <summary>
      /// DB2Command.OnSchemaChanging method
      /// </summary>
      internal void OnSchemaChanging()
      {
         if (null != nextCmd)
         {
            DB2Command next;

            for (DB2Command current = nextCmd; null != current; current = next)
            {
               // The next link is saved before Dispose runs, so the walk does not depend on the
               // disposed command's fields.
               next = current.nextCmd;
               current.Dispose();
            }
            nextCmd = null;
         }

         if (!(ConnectionState.Closed == cmdState))
         {
            DisposeDeadDataReader();

            if (!(ConnectionState.Closed == cmdState))
            {
               throw ADP.CommandIsActive(this, cmdState);
            }
         }
      }

      /// <summary>
      /// Like OnSchemaChanging, but never throws. It only frees a collected reader's statement and
      /// leaves chained commands alone.
      /// </summary>
      internal void OnSchemaChangingAllowActiveCommand()
      {
         if (!(ConnectionState.Closed == cmdState))
         {
            DisposeDeadDataReader();
         }
      }

      /// <summary>
      /// Prepares the command text on the connection's
      /// statement handle.
      /// </summary>
      [SecuritySafeCritical]
      public override void Prepare()
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry(446890003u);
         IntPtr stmt = IntPtr.Zero;

         DB2Connection.DB2Permission.Demand();

         if ((_connection == null) || (!_connection.IsOpen))
         {
            throw ADP.InvalidOperation("");
         }

         if (CommandType == CommandType.TableDirect)
         {
            // just return, dont prepare anything for CommandType TableDirect
         }
         else
         {
            // The handle comes from GetStatementHandle, so canceled cursors are closed and bound
            // parameters unbound before the prepare.
            stmt = GetStatementHandle();

            DB232.RETCODE retcode;
            int prepareAttr = 0;

            // Flags derived from command properties are added to prepareAttr, which is passed to
            // SQLPrepareADONET together with the timeout.
            if (EnableExtendedIndicators)
            {
               prepareAttr |= 0x40000000;      // extended indicators
            }
            else
            {
               prepareAttr &= ~0x40000000;
            }

            if (RequestOptLockColumns)
               prepareAttr |= 0x08000000;      // optimistic lock columns
            else
               prepareAttr &= ~0x08000000;

            // Flag 4 is added only when the statement was prepared earlier with extended describe,
            // so that mode carries over to this prepare.
            if (_bPreparedWithExtendedDescribe)
               prepareAttr |= 4;

            // AdjustedCommandText is read as an argument. Reading it may rescan the text and clear
            // _isPrepared, which is set again below only after this call succeeds.
            retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPrepareADONET(stmt,
                                                                         AdjustedCommandText,
                                                                         prepareAttr,
                                                                         CommandTimeout);

            if (retcode != DB232.RETCODE.SUCCESS)
            {
               _connection.HandleError(stmt, DB232.SQL_HANDLE.STMT, retcode);
            }

            // Marked prepared only after the native prepare; a failed prepare reaches HandleError
            // first.
            _isPrepared = true;
            StatementHandle = stmt;
            if (bTraceOn) DB2Trace.PDExit(446890003u, 0, traceRc);
         }
      }

      internal bool Prepared
      {
         get
         {
            return _isPrepared;
         }
         set
         {
            _isPrepared = value;
         }
      }

      /// <summary>
      /// Requires a connection, registers this command as executing on it, and switches the command
      /// to Executing. If SetStateExecuting throws, cmdState stays as it was.
      /// </summary>
      private void ValidateConnectionAndTransaction(string method)
      {
         // validate the connection
         if (null == _connection)
         {
            throw ADP.ConnectionRequired(method);
         }

         // validate the Transaction
         //    The current transaction is only picked up for the command
         //    when the command is actually executed.
         transaction = _connection.SetStateExecuting(method, Transaction);

         cmdState = ConnectionState.Executing;
      }

      internal string AdjustedCommandText
      {
         get
         {
            // The scan result is cached until CommandText, or something else that clears
            // _szAdjustedCommandText, invalidates it, or until the constructed text changes, for
            // example after a change of CommandType or of the parameters. Parameters replaced by
            // value are removed on the first scan, so a second scan would not find them again.
            string szConstructed = ConstructedCommandText;
            // For example, a stored procedure that gains a parameter changes the constructed text
            // from "CALL P(?)" to "CALL P(?,?)", so the text is rescanned and any earlier
            // preparation is dropped.
            if ((null == _szAdjustedCommandText) || (szConstructed != _szConstructedCommandText))
            {
               if (null != _szAdjustedCommandText)
               {
                  _isPrepared = false;
               }
               _szConstructedCommandText = szConstructed;
               ScanCommandText(szConstructed, out _szAdjustedCommandText, out
                               _stmtType, out _bRetValFound, out _namedParamList);
            }
            return _szAdjustedCommandText;
         }
      }

      /// <summary>
      /// The constructed text that produced the cached scan, compared on each read of
      /// AdjustedCommandText to detect changes.
      /// </summary>
      private string _szConstructedCommandText = null;

      /// <summary>
      /// Builds the SQL text for the command type. TableDirect "T" gives "SELECT * FROM T". A
      /// stored procedure "P" with three parameters gives "{?=CALL P(?,?)}" when the first is a
      /// ReturnValue, or "CALL P(?,?,?)" otherwise. With no parameters it gives "CALL P()", and
      /// with only a ReturnValue parameter it gives "{?=CALL P()}". Text commands are returned
      /// unchanged.
      /// </summary>
      private string ConstructedCommandText
      {
         get
         {
            // Cleared on every read, so it reflects only the most recent construction.
            _bRetValForSP = false;
            string retval;
            if (commandType == CommandType.TableDirect)
            {
               retval = "SELECT * FROM " + _cmdText;
            }
            else if (commandType == CommandType.StoredProcedure)
            {
               if (_parameterCollection != null && _parameterCollection.Count > 0)
               {
                  int i;
                  StringBuilder builder = new StringBuilder();
                  if (_parameterCollection[0].Direction == ParameterDirection.ReturnValue)
                  {
                     _bRetValForSP = true;
                     builder.Append("{?=CALL " + _cmdText + "(");
                     if (_parameterCollection.Count > 1)
                     {
                        builder.Append("?");
                     }
                     for (i = 2; i < _parameterCollection.Count; i++)
                     {
                        builder.Append(",?");
                     }
                     builder.Append(")}");
                  }
                  else
                  {
                     builder.Append("CALL " + _cmdText + "(?");
                     for (i = 1; i < _parameterCollection.Count; i++)
                     {
                        builder.Append(",?");
                     }
                     builder.Append(")");
                  }
                  retval = builder.ToString();
               }
               else
               {
                  retval = "CALL " + _cmdText + "()";
               }
            }
            else
            {
               retval = _cmdText;
            }

            return retval;
         }
      }

      private void ScanCommandText(string szInCommandText, out string szOutCommandText, out DB2StmtType stmtType, out bool
                                    bRetValFound, out List<string> namedParamList)
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry1(446825744u, 6u, 0, szInCommandText);

         // These defaults are what the caller gets for null text and for XQUERY or CREATE text.
         szOutCommandText = szInCommandText;
         stmtType = DB2StmtType.Undefined;
         bRetValFound = false;
         namedParamList = null;

         if (szInCommandText != null)
         {
            Match m = null;
            Match mXQ = null;
            Match mDDL = null;
            bool bEscapeCurlyFound = false;

            string szInTestCommandText = szInCommandText;

            mXQ = regexXQ.Match(szInTestCommandText);
            mDDL = regexDDL.Match(szInTestCommandText);

            // For XQUERY or CREATE text m stays null, and the same condition below skips the whole
            // rewrite.
            if ((null == mXQ || !mXQ.Success) && (null == mDDL || !mDDL.Success))
            {
               Match mCurly = regexCurly.Match(szInTestCommandText);
               if (null != mCurly && mCurly.Success)
               {
                  // Scanning continues on the inner text; the result is wrapped in braces again at
                  // the end.
                  szInTestCommandText = mCurly.Groups["Stmt"].Value;
                  bEscapeCurlyFound = true;
               }

               m = regexRetval.Match(szInTestCommandText);
            }

            if ((null == mXQ || !mXQ.Success) && (null == mDDL || !mDDL.Success))
            {
               if (null != m && m.Success)
               {
                  if (m.Groups["RetVal"].Value.Length > 0)
                  {
                     bRetValFound = true;
                  }
                  // Case-insensitive, so "call" maps to DB2StmtType.Call. A first word that names
                  // no member gives Undefined.
                  if (!nmpUtils.EnumTryNameParse<DB2StmtType>(m.Groups["StmtType"].Value, true, out stmtType))
                     stmtType = DB2StmtType.Undefined;
               }

               namedParamList = new List<string>();

               StringBuilder szOutTestCommandText = new StringBuilder(szInCommandText.Length);
               if (bEscapeCurlyFound)
               {
                  // For "{ call p(@a) }" the inner "call p(@a) " is rewritten to "call p(?) " when
                  // named markers are not used, giving "{call p(?) }". The blanks right after the
                  // opening brace are dropped.
                  szOutTestCommandText.Append("{");
               }

               int iInTestCommandText;
               int nInTestCommandTextLen = szInTestCommandText.Length;
               int iParamNameStart;
               int iParamNameLen;
               // Stays true until the first non-blank character. A leading '@' then marks
               // host-variable style, which always produces '?', and a leading ':' is kept as is.
               bool bIsFirstNonSpaceChar = true;

               for (iInTestCommandText = 0
                   ; iInTestCommandText < nInTestCommandTextLen
                 ; iInTestCommandText++)
               {
                  bool bInHostVarStyle;
                  char c;
                  string szParamName;

                  char whichChar = szInTestCommandText[iInTestCommandText];
                  switch (whichChar)
                  {
                     // Everything up to the matching quote is copied verbatim, so markers and
                     // comment characters inside string literals are never rewritten. An unclosed
                     // quote copies the rest of the text.
                     case '\"':
                        // whatever is inside quotes should not be altered
                        bIsFirstNonSpaceChar = false;
                        do
                        {
                           szOutTestCommandText.Append(szInTestCommandText[iInTestCommandText]);
                           iInTestCommandText++;
                        } while (iInTestCommandText < nInTestCommandTextLen &&
                                 szInTestCommandText[iInTestCommandText] != whichChar);

                        if (iInTestCommandText < nInTestCommandTextLen)
                        {
                           szOutTestCommandText.Append(szInTestCommandText[iInTestCommandText]);
                        }
                        break;

                     case '\'':
                        // whatever is inside quotes should not be altered
                        bIsFirstNonSpaceChar = false;

                        do
                        {
                           szOutTestCommandText.Append(szInTestCommandText[iInTestCommandText]);
                           iInTestCommandText++;
                        } while (iInTestCommandText < nInTestCommandTextLen &&
                                 szInTestCommandText[iInTestCommandText] != whichChar);

                        if (iInTestCommandText < nInTestCommandTextLen)
                        {
                           szOutTestCommandText.Append(szInTestCommandText[iInTestCommandText]);
                        }
                        break;

                     // A single '-' is ordinary text; only "--" starts a comment, which is copied
                     // through the end of the line or of the text.
                     case '-':
                        // '--' comment until end of line
                        szOutTestCommandText.Append(szInTestCommandText[iInTestCommandText]);
                        iInTestCommandText++;

                        if (iInTestCommandText < nInTestCommandTextLen)
                        {
                           c = szInTestCommandText[iInTestCommandText];

                           if (c == '-')
                           {
                              szOutTestCommandText.Append(c);

                              // handle the case where the last -- is the last character, 
                              // i.e. with not EOL or everything is inside the comment
                              do
                              {
                                 iInTestCommandText++;
                                 if (iInTestCommandText < nInTestCommandTextLen)
                                 {
                                    c = szInTestCommandText[iInTestCommandText];
                                    szOutTestCommandText.Append(c);
                                    if (c == '\n')
                                    {
                                       break;
                                    }
                                 }
                                 else
                                 {
                                    break;
                                 }
                              } while (true);
                           }
                           else
                           {
                              // just a dash but not a comment
                              iInTestCommandText--;
                           }
                        }
                        break;

                     case '/':
                        // '/*' . . . '*/' block comment 
                        szOutTestCommandText.Append(szInTestCommandText[iInTestCommandText]);
                        iInTestCommandText++;

                        if (iInTestCommandText < nInTestCommandTextLen)
                        {
                           c = szInTestCommandText[iInTestCommandText];

                           if (c == '*')
                           {
                              szOutTestCommandText.Append(c);

                              // Search for the closing '*/'
                              do
                              {
                                 iInTestCommandText++;
                                 if (iInTestCommandText < nInTestCommandTextLen)
                                 {
                                    c = szInTestCommandText[iInTestCommandText];
                                    szOutTestCommandText.Append(c);
                                    if (c == '*')
                                    {
                                       if (iInTestCommandText + 1 < nInTestCommandTextLen &&
                                           szInTestCommandText[iInTestCommandText + 1] == '/')
                                       {
                                          iInTestCommandText++;
                                          szOutTestCommandText.Append('/');
                                          break;
                                       }
                                    }
                                 }
                                 else
                                 {
                                    break;
                                 }
                              } while (true);
                           }
                           else
                           {
                              // just a slash, not a block comment
                              iInTestCommandText--;
                           }
                        }
                        break;

                     // A prefix counts as a marker only at the very start or right after
                     // whitespace or one of ( = > < + - / * % ,. So "a=@p" is a marker but "x@p"
                     // or "t.:p" is copied literally.
                     case '@':
                     case ':':
                        // a marker is only valid at the beginning or after whitespace or an operator
                        if (!(iInTestCommandText == 0 ||
                            ((char.IsWhiteSpace(szInTestCommandText[iInTestCommandText - 1]) ||
                              szInTestCommandText[iInTestCommandText - 1] == '(' ||
                              szInTestCommandText[iInTestCommandText - 1] == '=' ||
                              szInTestCommandText[iInTestCommandText - 1] == '>' ||
                              szInTestCommandText[iInTestCommandText - 1] == '<' ||
                              szInTestCommandText[iInTestCommandText - 1] == '+' ||
                              szInTestCommandText[iInTestCommandText - 1] == '-' ||
                              szInTestCommandText[iInTestCommandText - 1] == '/' ||
                              szInTestCommandText[iInTestCommandText - 1] == '*' ||
                              szInTestCommandText[iInTestCommandText - 1] == '%' ||
                              szInTestCommandText[iInTestCommandText - 1] == ','))
                          ))
                        {
                           // Not a parameter marker, copy it as is
                           bIsFirstNonSpaceChar = false;
                           szOutTestCommandText.Append(szInTestCommandText[iInTestCommandText]);
                           break;
                        }

                        // a colon is kept as is unless host variable parameters are enabled
                        if (szInTestCommandText[iInTestCommandText] == ':' && (!_connection._connSettings._bHostVarParameters
                                                                             || !_bHostVarParamEnabled || bIsFirstNonSpaceChar))
                        {
                           szOutTestCommandText.Append(szInTestCommandText[iInTestCommandText]);
                           bIsFirstNonSpaceChar = false;
                           break;
                        }

                        bInHostVarStyle = false;

                        if (szInTestCommandText[iInTestCommandText] == '@')
                        {
                           if (bIsFirstNonSpaceChar)
                           {
                              bInHostVarStyle = true;
                           }
                        }

                        // start copying the token
                        iParamNameStart = iInTestCommandText;
                        // The name includes its prefix, so "@p1" is three characters long and
                        // stored with its '@'.
                        iParamNameLen = 1;

                        // go to the next character to start processing
                        iInTestCommandText++;
                        if (iInTestCommandText < nInTestCommandTextLen)
                        {
                           c = szInTestCommandText[iInTestCommandText];

                           // copy the token until a whitespace, symbol or punctuation
                           // that is not one of '_', '$', '#' or '@' is encountered
                           while ((char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#' || c == '@')
                                  || (!char.IsWhiteSpace(c) && !char.IsSymbol(c) && !char.IsPunctuation(c)))
                           {
                              iParamNameLen++;

                              iInTestCommandText++;
                              if (iInTestCommandText < nInTestCommandTextLen)
                              {
                                 c = szInTestCommandText[iInTestCommandText];
                              }
                              else
                              {
                                 break;
                              }
                           }

                           // Only a prefix followed by at least one name character counts as a
                           // marker; a lone '@' or ':' is copied as written.
                           if (iParamNameLen > 1)
                           {
                              szParamName = szInTestCommandText.Substring(iParamNameStart, iParamNameLen);
                              if (null != ReplaceParametersWithValues &&
                                  ReplaceParametersWithValues.Contains(szParamName) &&
                                  _parameterCollection.Contains(szParamName))
                              {
                                 // Listed parameters that are also in the collection are inlined
                                 // by their value's ToString and removed from the collection. With
                                 // @n set to 10, "FETCH FIRST @n ROWS" becomes "FETCH FIRST 10
                                 // ROWS".
                                 szOutTestCommandText.Append(_parameterCollection[szParamName].Value.ToString());
                                 _parameterCollection.RemoveAt_NoSchemaChanging(szParamName);
                              }
                              else
                              {
                                 // Names are added in text order and duplicates are kept, so "@a
                                 // ... @a" gives ["@a","@a"], matching the two '?' positions.
                                 namedParamList.Add(szParamName);

                                 // Use named markers when the server supports them
                                 if (null != Connection
                                 && Connection.ServerSupports(DB2ServerFeatures.NAMED_PARAMETER_MARKER)
                                 && _connection._connSettings._bHostVarParameters && _bHostVarParamEnabled
                                 && !bInHostVarStyle)
                                 {
                                    // Named-marker form drops the original prefix: "@id" becomes
                                    // ":id". This form is used only when the server supports named
                                    // markers, host-variable parameters are on, and the marker was
                                    // not in host-variable style.
                                    szOutTestCommandText.Append(':');
                                    szOutTestCommandText.Append(szInTestCommandText.Substring(iParamNameStart + 1, iParamNameLen - 1));
                                 }
                                 else
                                 {
                                    szOutTestCommandText.Append('?');
                                 }
                              }
                           }
                           else
                           {
                              szOutTestCommandText.Append(szInTestCommandText[iInTestCommandText - 1]);
                           }
                           // The loop has already moved past the character that ended the name, so
                           // stepping back lets that character be processed on the next pass.
                           iInTestCommandText--;
                        }
                        else
                        {
                           // A prefix that is the last character of the text is copied unchanged.
                           szOutTestCommandText.Append(szInTestCommandText[iInTestCommandText - 1]);
                        }

                        bIsFirstNonSpaceChar = false;
                        break;
                     // ODBC escape sequences are copied through the first '}', so "{fn ucase(@a)}"
                     // keeps its @a unreplaced. A nested brace ends the copy at the inner '}'.
                     case '{':
                        // check for ODBC escape syntax
                        szOutTestCommandText.Append(szInTestCommandText[iInTestCommandText]);
                        bool bCurlyFound = false;
                        while (!bCurlyFound)
                        {
                           iInTestCommandText++;
                           if (iInTestCommandText < nInTestCommandTextLen)
                           {
                              c = szInTestCommandText[iInTestCommandText];
                              szOutTestCommandText.Append(c);
                              if (c == '}')
                              {
                                 bCurlyFound = true;
                              }
                           }
                           else
                           {
                              break;
                           }
                        }
                        break;
                     default:
                        szOutTestCommandText.Append(szInTestCommandText[iInTestCommandText]);
                        if (!char.IsWhiteSpace(szInTestCommandText[iInTestCommandText]))
                        {
                           bIsFirstNonSpaceChar = false;
                        }
                        break;
                  }
               }

               if (bEscapeCurlyFound)
               {
                  szOutTestCommandText.Append("}");
               }
               szOutCommandText = szOutTestCommandText.ToString();
               // An empty list becomes null, so callers treat the markers as plain positional '?'.
               if (0 == namedParamList.Count)
               {
                  namedParamList = null;
               }
            }
         }
         if (bTraceOn) DB2Trace.PDExit1(446825744u, 0, traceRc, 6u, 0, szOutCommandText);
      }

      /// <summary>
      /// Executes the SQL statement for the DB2Command and returns a DB2Record object that contains the complete first row of data.
      /// </summary>
      /// <returns> a DB2Record object</returns>
      public DB2Record ExecuteRow()
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry(446890711u);
         int recordsRead = 0;
         DB2Connection.DB2Permission.Demand();
         DB2Record retval = null;
         try
         {
            _cmdProperty |= DB2CmdProperty.ExecRow;
            DB2DataReader dataReader = ExecuteReaderObject(CommandBehavior.SingleRow, "ExecuteRow");
            // Caching is switched on before HasRows is checked, so the materialized record can
            // hold every column after the reader closes.
            dataReader.CacheData = true;
            if (dataReader.HasRows)
            {
               recordsRead++;
               int columnCount = dataReader.FieldCount;
               dataReader.MaterializeDataAndClose();
               retval = new DB2Record(dataReader, columnCount);
            }
            else
            {
               dataReader.Close();
            }
            return retval;
         }
         finally
         {
            try
            {
               if (cscIsStartTimerCalled)
               {
                  if (_cmdWrapper != null && _cmdWrapper.cscStmt != null)
                  {
                     _cmdWrapper.cscStmt.EndTimer(true, recordsRead);
                  }

               }
            }
            catch (Exception e)
            {
               if (bTraceOn) DB2Trace.PDData1(446890711u, 51u, 6u, 0, "Monitoring exception");
               ADP.TraceException(e);
            }
            _cmdProperty &= ~DB2CmdProperty.ExecRow;
            if (bTraceOn) DB2Trace.PDExit1(446890711u, 0, traceRc, 6u, 0, retval);
         }
      }

      /// <summary>
      /// Executes the SQL statement for the DB2Command and
      /// returns a DB2DataReader object that contains rows
      /// between startRow and StartRow + numRows.
      /// </summary>
      /// <param name="startRow">
      /// Start of the first row to return in the data. startRow is 1-based.
      /// </param>
      /// <param name="numRows">
      /// The number of rows to return
      /// startRow + numRows needs to be less than Int32.MaxValue
      /// Note: 0 is a valid number of rows, but it is sematically different from
      /// ExecuteReader since the actual data is available with the DataReader.
      /// </param>
      /// <returns>
      /// A DB2DataReader containing the requested page of data
      /// </returns>
      public DB2DataReader ExecutePageReader(int startRow, int numRows)
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry2(446891057u, 13u, 0, (object)startRow, 13u, 0, (object)numRows);
         DB2DataReader dataReader = null;
         bool rowsLoaded = false;

         try
         {
            _cmdProperty |= DB2CmdProperty.ExecPageReader;
            // startRow starts at 1. numRows may be 0, and a sum beyond Int32.MaxValue is rejected:
            // startRow = Int32.MaxValue with numRows = 1 throws.
            if (startRow <= 0)
            {
               throw ADP.ArgumentOutOfRange("startRow");
            }

            if (numRows < 0)
            {
               throw ADP.ArgumentOutOfRange("numRows");
            }

            // Adding in long arithmetic keeps the check itself from overflowing.
            if (startRow + (long)numRows > Int32.MaxValue)
            {
               throw ADP.SumOverflow("ExecutePageReader", "startRow", "numRows",
                                     "Int32.MaxValue");
            }

            string commandText = AdjustedCommandText;
            if (null != commandText)
            {
               // The first six characters of the trimmed text are uppercased with en-US rules. "
               // select * from t" gives "SELECT". Only SELECT and VALUES are allowed, so text
               // starting with WITH is refused.
               commandText = commandText.Trim().Substring(0, 6).ToUpper(DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS);
               if (commandText != "SELECT" && commandText != "VALUES")
               {
                  throw ADP.DB2Command_SelectOnly("DB2Command.ExecutePageReader");
               }

               // Page 1 of a SELECT uses a forward-only cursor; later pages and every VALUES use a
               // static cursor. maxRows is the last row needed: startRow 11 with numRows 10 gives
               // 20, and numRows 0 gives 0.
               dataReader = ExecuteReaderObject(CommandBehavior.Default,
                                                "ExecutePageReader",
                                                ((startRow == 1 &&
                                                  commandText != "VALUES")
                                                 ? DB2CursorType.ForwardOnly
                                                 : DB2CursorType.Static),
                                                false,
                                                false,
                                                false,
                                                (0 != numRows)
                                                ? (int)(((long)startRow) + numRows
                                                        - 1)
                                                : 0);
               if (null != dataReader)
               {
                  // FetchPage positions the reader at startRow. Its result is only traced; the
                  // reader is returned either way.
                  rowsLoaded = dataReader.FetchPage(startRow, numRows);
               }
            }
            else
            {
               throw ADP.CommandTextRequired("ExecutePageReader");
            }
         }
         finally
         {
            _cmdProperty &= ~DB2CmdProperty.ExecPageReader;
            if (bTraceOn) DB2Trace.PDExit2(446891057u, 0, traceRc, 6u, 0, dataReader, 34u, 0, (object)rowsLoaded);
         }
         return dataReader;
      }

      public DB2ResultSet ExecuteResultSet(DB2CursorType cursorType)
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry1(446890704u, 13u, 0, (object)cursorType);
         DB2ResultSet retval = null;
         try
         {
            // Each ExecuteResultSet overload ends in ExecuteResultSetObject; those without an
            // abort or skip option pass false.
            retval = ExecuteResultSetObject(CommandBehavior.Default, cursorType, false, false);
         }
         finally
         {
            if (bTraceOn) DB2Trace.PDExit1(446890704u, 0, traceRc, 6u, 0, retval);
         }
         return retval;
      }

      public DB2ResultSet ExecuteResultSet(CommandBehavior behaviour, DB2CursorType cursorType)
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry2(446890705u, 13u, 0, (object)behaviour, 13u, 0, (object)cursorType);
         DB2ResultSet retval = null;
         try
         {
            retval = ExecuteResultSetObject(behaviour, cursorType, false, false);
         }
         finally
         {
            if (bTraceOn) DB2Trace.PDExit1(446890705u, 0, traceRc, 6u, 0, retval);
         }
         return retval;
      }

      public DB2ResultSet ExecuteResultSet(CommandBehavior behaviour,
                                           DB2CursorType cursorType,
                                           bool abortOnOptValueChg)
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry3(446890706u, 6u, 0, (object)behaviour, 6u, 0, (object)cursorType, 34u, 0, (object)abortOnOptValueChg);
         DB2ResultSet retval = null;
         try
         {
            retval = ExecuteResultSetObject(behaviour, cursorType, abortOnOptValueChg, false);
         }
         finally
         {
            if (bTraceOn) DB2Trace.PDExit1(446890706u, 0, traceRc, 6u, 0, retval);
         }
         return retval;
      }

      public DB2ResultSet ExecuteResultSet(DB2ResultSetOptions options)
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry1(446890707u, 6u, 0, (object)options);
         DB2ResultSet retval = null;
         try
         {
            retval = ExecuteResultSet(CommandBehavior.Default,
                                       options,
                                       false);
         }
         finally
         {
            if (bTraceOn) DB2Trace.PDExit1(446890707u, 0, traceRc, 6u, 0, retval);
         }
         return retval;
      }

      public DB2ResultSet ExecuteResultSet(CommandBehavior behaviour,
                                           DB2ResultSetOptions options)
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry2(446890708u, 6u, 0, (object)behaviour, 6u, 0, (object)options);
         DB2ResultSet retval = null;
         try
         {
            retval = ExecuteResultSet(behaviour, options, false);
         }
         finally
         {
            if (bTraceOn) DB2Trace.PDExit1(446890708u, 0, traceRc, 6u, 0, retval);
         }
         return retval;
      }

      public DB2ResultSet ExecuteResultSet(CommandBehavior behavior,
                                           DB2ResultSetOptions options,
                                           bool abortOnOptValueChg)
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry3(446890709u, 6u, 0, (object)behavior, 6u, 0, (object)options, 34u, 0, (object)abortOnOptValueChg);
         DB2ResultSet retval = null;
         try
         {
            // Updatable or Sensitive selects a keyset cursor, even when Scrollable is also set.
            // Scrollable alone selects a static cursor, and no flags leave it forward-only.
            DB2CursorType cType = DB2CursorType.ForwardOnly;
            if ((options & DB2ResultSetOptions.Updatable) == DB2ResultSetOptions.Updatable ||
                (options & DB2ResultSetOptions.Sensitive) == DB2ResultSetOptions.Sensitive)
            {
               cType = DB2CursorType.Keyset;
            }
            else if ((options & DB2ResultSetOptions.Scrollable) == DB2ResultSetOptions.Scrollable)
            {
               cType = DB2CursorType.Static;
            }

            retval = ExecuteResultSetObject(behavior,
                                             cType,
                                             abortOnOptValueChg,
                                             0 != (options & DB2ResultSetOptions.SkipDeleted));
         }
         finally
         {
            if (bTraceOn) DB2Trace.PDExit1(446890709u, 0, traceRc, 6u, 0, retval);
         }
         return retval;
      }

      internal DB2ResultSet ExecuteResultSetObject(CommandBehavior behavior,
                                                   DB2CursorType cursorType,
                                                   bool abortOnOptValueChg,
                                                   bool skipDeleted)
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry4(446825174u, 6u, 0, (object)behavior, 6u, 0, (object)cursorType, 34u, 0, (object)abortOnOptValueChg, 34u, 0, (object)skipDeleted);
         DB2Connection.DB2Permission.Demand();
         DB2ResultSet retval = null;

         try
         {
            // A cursor type that is not a defined enum member, for example a cast integer, is
            // refused before execution.
            if (!(Enum.IsDefined(typeof(DB2CursorType), cursorType)))
            {
               throw ADP.ArgumentOutOfRange("cursorType");
            }

            _cmdProperty |= DB2CmdProperty.ExecResultSet;
            // KeyInfo is always added to the caller's behavior, and the reader runs in result-set
            // mode with no row limit.
            DB2DataReader rdr = ExecuteReaderObject(behavior | CommandBehavior.KeyInfo,
                                                    "ExecuteResultSet", cursorType,
                                                    abortOnOptValueChg,
                                                    skipDeleted, true, 0);
            retval = new DB2ResultSet(rdr);
         }
         finally
         {
            _cmdProperty &= ~DB2CmdProperty.ExecResultSet;
            if (bTraceOn) DB2Trace.PDExit1(446825174u, 0, traceRc, 6u, 0, retval);
         }
         return retval;
      }

      protected override DbConnection DbConnection
      {
         get
         {
            return Connection;
         }
         set
         {
            // An explicit cast, so a DbConnection of another provider throws InvalidCastException.
            Connection = (DB2Connection)value;
         }
      }

      protected override DbTransaction DbTransaction
      {
         get
         {
            return Transaction;
         }
         set
         {
            // Same cast rule as DbConnection: only a DB2Transaction or null is accepted.
            Transaction = (DB2Transaction)value;
         }
      }

      protected override DbParameter CreateDbParameter()
      {
         return CreateParameter();
      }

      protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
      {
         // Routes the generic DbCommand entry point through the typed
         // ExecuteReader(CommandBehavior).
         return ExecuteReader(behavior);
      }

      protected override DbParameterCollection DbParameterCollection
      {
         get
         {
            DB2ParameterCollection ret = Parameters;
            return ret;
         }
      }

      public override bool DesignTimeVisible
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446890096u);
            if (bTraceOn) DB2Trace.PDExit1(446890096u, 0, traceRc, 34u, 0, (object)_designTimeVisible);
            return _designTimeVisible;
         }
         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446890097u, 34u, 0, (object)value);
            _designTimeVisible = value;
            if (bTraceOn) DB2Trace.PDExit(446890097u, 0, traceRc);
         }
      }

      #region SUPPORT_CODE

      /// <summary>
      /// Sends the data-at-execution input parameter values to the
      /// server and accumulates the number of affected rows.
      /// </summary>
      /// <param name="behaviour"></param>
      /// <param name="bBatchStmt"></param>
      /// <param name="bIsExecNonQuery"></param>
      /// <param name="iTotalRowsAffected"></param>
      /// <param name="iCursorType"></param>
      /// <param name="bfFlags"></param>
      [SecuritySafeCritical]
      unsafe internal void StreamInputParameters(CommandBehavior behaviour, bool bBatchStmt, bool bIsExecNonQuery, ref int iTotalRowsAffected, ref int iCursorType, ref int bfFlags)
      {
         DB232.RETCODE retcode;
         IntPtr pInObject = IntPtr.Zero;
         int iLenIndOrDataLen;
         int iRowsAffected = -1;
         bool bJmpToMoreResults = false;

         // Used for tracking which parameter in array parameters are streamed at each iteration
         // Need to keep track of this beacuse StreamData call only streams a single data
         // and we need to iterate thru all elements of array parameter.
         int sourceRowIndex = 0;
         // Together with sourceRowIndex, this remembers where the previous array search stopped,
         // so each SQL_NEED_DATA resumes from the next cell instead of row 0.
         int paramIndex = 0;

         IntPtr stmt = StatementHandle;
         // A missing handle is only traced here; the native call below receives the zero handle.
         if (stmt == IntPtr.Zero)
         {
            ADP.TraceException(new System.Exception("Need a valid statement handle"));
         }

         do
         {   // for batch statements
            do
            {
               try
               {
                  bJmpToMoreResults = false;
                  retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLParamDataADONET(stmt, out pInObject, out iRowsAffected, out iCursorType, out bfFlags);

                  if (retcode != DB232.RETCODE.SQL_NEED_DATA)
                  {
                     if (retcode == DB232.RETCODE.SUCCESS)
                     {
                        break;
                     }
                     else if (retcode == DB232.RETCODE.SUCCESS_WITH_INFO)
                     {
                        // Warnings are passed to HandleError, after which the request loop ends.
                        _connection.HandleError(stmt, DB232.SQL_HANDLE.STMT, retcode);
                        break;
                     }
                     else
                     {
                        // The flag is set before HandleError, so an exception it throws is
                        // rethrown by the catch block instead of going to HandleUnknownErrors.
                        bJmpToMoreResults = true;
                        _connection.HandleError(stmt, DB232.SQL_HANDLE.STMT, retcode);
                     }
                  }
               }
               catch (System.Exception e)
               {
                  if (e is System.Threading.ThreadAbortException && null != _cmdWrapper)
                  {
                     _cmdWrapper._bThreadAborted = true;
                  }
                  if (bJmpToMoreResults)
                  {
                     throw e;
                  }
                  DB2ConnPool.HandleUnknownErrors("SQLParamData (Params)", e, true);
               }

               // The array path ignores the token and sends the next pending cell in row-major
               // order. With 3 rows and 2 parameters where cells [0,1] and [2,0] are pending, the
               // first request sends [0,1] and saves row 0 with paramIndex 2. The next finds
               // nothing else in row 0 or row 1 and sends [2,0].
               if (_iArrayBindCount >= _iMultiRowArrayInputThresholdMin)
               {
                  bool dataStreamed = false;

                  // Need to check all elements to find if anything needs to be streamed
                  // Continue looking from saved position where we left streming last
                  int paramCollectioCount = _parameterCollection.Count;
                  for (int rowcnt = sourceRowIndex; rowcnt < _iArrayBindCount; rowcnt++)
                  {
                     for (int icnt = paramIndex; icnt < paramCollectioCount; icnt++)
                     {
                        // only one element is accepted at a time, so
                        // loop thru all data until we find the data that needs streaming
                        if (_parameterCollection._oArrayDataAtExec[rowcnt, icnt] != null)
                        {
                           DB2Parameter.StreamData(this._connection, this, _parameterCollection._oArrayDataAtExec[rowcnt, icnt]);
                           // A sent cell is cleared, so it is never sent twice.
                           _parameterCollection._oArrayDataAtExec[rowcnt, icnt] = null;
                           dataStreamed = true;
                           // keep the saved position to prevent validating already streamed arrays
                           sourceRowIndex = rowcnt;
                           paramIndex = icnt + 1;
                           break;
                        }
                     }
                     if (dataStreamed)
                     {
                        break;
                     }
                     else
                     {
                        // the next row starts from its first parameter
                        paramIndex = 0;
                     }
                  }
               }
               else
               {
                  // single row insert/update
                  iLenIndOrDataLen = *(int*)(void*)pInObject;

                  DB2Parameter param = null;
                  if (null != _namedParamList)
                  {
                     // With named markers the position is looked up through _namedParamList. Token
                     // 1 with ["@a","@b"] streams the parameter named "@b", wherever it sits in
                     // the collection.
                     int index = _parameterCollection.IndexOf(_namedParamList[iLenIndOrDataLen]);
                     param = _parameterCollection[index];
                  }
                  else
                  {
                     param = _parameterCollection[iLenIndOrDataLen];
                  }
                  param.StreamData();
               }
            } while (true); // loop until all fastdata are sent

            // Despite documentation retcode may come back with an success but iRowsAffected may be less than 0
            // Taking that into account here.
            if (DB232.RETCODE.SUCCESS == retcode || DB232.RETCODE.SUCCESS_WITH_INFO == retcode)
            {
               if (DB232.RETCODE.SUCCESS_WITH_INFO == retcode)
               {
                  _connection.HandleError(stmt, DB232.SQL_HANDLE.STMT, retcode);
               }
               // The total starts negative. The first non-negative count replaces it and later
               // counts are added, so -1, then 3, then 2 gives 5.
               if (0 <= iRowsAffected)
               {
                  if (0 <= iTotalRowsAffected)
                  {
                     iTotalRowsAffected += iRowsAffected;
                  }
                  else
                  {
                     iTotalRowsAffected = iRowsAffected;
                  }
               }
               else
               {
                  // A negative count means the statement was not an insert, update or delete. For
                  // ExecuteNonQuery its cursor is closed, because nothing will read it. For a
                  // reader the loop ends, and that cursor is the result handed back.
                  if (bIsExecNonQuery)
                  {
                     // if iRowsAffected was < 0 then the batch stmts where not insert/update ops
                     // so we should close the cursors opened in first SQLExecute
                     // otherwise we end up having resources that are never freed.
                     try
                     {
                        UnsafeNativeMethods.DB232.SQLFreeStmt(stmt, (short)DB232.STMT.CLOSE);
                     }
                     catch (System.Exception e)
                     {
                        DB2ConnPool.HandleUnknownErrors("StreamInputParameters SQLFreeStmt(CLOSE)", e, true);
                     }
                  }
                  else
                  {
                     break; // for datareaders the first select found is the returned result
                  }
               }
            }

            if (bBatchStmt)
            {
               do
               {
                  try
                  {
                     // The behavior value is passed to the driver as an int for each later result
                     // of the batch.
                     retcode = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLMoreResultsADONET(stmt, (int)behaviour, 0, out iRowsAffected, out iCursorType, out bfFlags);

                     if (DB232.RETCODE.SUCCESS == retcode || DB232.RETCODE.SUCCESS_WITH_INFO == retcode)
                     {
                        if (DB232.RETCODE.SUCCESS_WITH_INFO == retcode)
                        {
                           _connection.HandleError(stmt, DB232.SQL_HANDLE.STMT, retcode);
                        }
                        if (0 <= iRowsAffected)
                        {
                           if (0 <= iTotalRowsAffected)
                           {
                              iTotalRowsAffected += iRowsAffected;
                           }
                           else
                           {
                              iTotalRowsAffected = iRowsAffected;
                           }
                        }
                        else
                        {
                           // In a do-while, continue jumps to the loop condition; retcode is still
                           // a success code, so the next result is requested.
                           if (bIsExecNonQuery)
                           {
                              continue;   // if iRowsAffected was < 0 then the batch stmts where not insert/update ops
                           }
                           else
                           {
                              break; // for datareaders the first select found is the returned result
                           }
                        }
                     }
                     else
                     {
                        // NO_DATA ends the batch normally. SQL_NEED_DATA ends this loop so the
                        // outer loop streams data for the next statement. Any other code goes to
                        // HandleError.
                        if (retcode != DB232.RETCODE.NO_DATA && retcode != DB232.RETCODE.SQL_NEED_DATA)
                        {
                           _connection.HandleError(stmt, DB232.SQL_HANDLE.STMT, retcode);
                        }
                     }
                  }
                  catch (System.Exception e)
                  {
                     if (e is System.Threading.ThreadAbortException && null != _cmdWrapper)
                     {
                        _cmdWrapper._bThreadAborted = true;
                     }
                     DB2ConnPool.HandleUnknownErrors("SQLMoreResultsADONET (Params)", e, true);
                  }
               } while (DB232.RETCODE.SUCCESS == retcode || DB232.RETCODE.SUCCESS_WITH_INFO == retcode);
            }
         } while (retcode == DB232.RETCODE.SQL_NEED_DATA);

         // Any negative total is reported as -1.
         if (iTotalRowsAffected < 0) iTotalRowsAffected = -1;
      }

      /// <summary>
      /// Overloaded function to support ResultSetAsReturnValue
      /// </summary>
      private object ExecuteForResultSetAsReturnValue(string method, CommandBehavior behavior)
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry(446825864u);
         bool lockHeldDataReaderOpen = false;

         // ExecuteNonQuery callers unbox the result as an int, so its default is a boxed -1 rather
         // than null.
         object retval = (method == "ExecuteNonQuery" ? (object)-1 : null);
         DB2DataReader reader = null;
         bool dbNeeded = false;
         bool bResultSetAsRetValFound = false;


         try
         {
            if (string.IsNullOrEmpty(_cmdText))
            {
               _isPrepared = false;
               throw ADP.CommandTextRequired(method);
            }
            if (null == _connection)
            {
               throw ADP.ConnectionRequired(method);
            }

            _connection.GetLatch("DB2Command.ExecuteForResultSetAsReturnValue");
            lockHeldDataReaderOpen = true;

            CheckDisposed();

            // Runs after the latch is taken, so the state change to Executing happens under the
            // lock.
            ValidateConnectionAndTransaction(method);

            // Need to find if we have ret val and/or stmt type. Need to do it on every execute
            // since we do not know if RetVal changed since the last AdjustedCommandText.
            string szCommand = AdjustedCommandText;
            if (_stmtType == DB2StmtType.Call && _bRetValFound)
            {
               if (!(_connection.ServerSupports(DB2ServerFeatures.RESULTSET_AS_RETURNVALUE)))
               {
                  throw ADP.PropertyOrKeywordNotSupported("ResultSetAsReturnValue");
               }
               // A server without the RESULTSET_AS_RETURNVALUE capability is refused before
               // execution.
               bResultSetAsRetValFound = true;
            }

            if (!bResultSetAsRetValFound)
            {
               if (method == "ExecuteNonQuery")
               {
                  retval = ExecuteNonQueryObject(true);
               }
               else
               {
                  retval = ExecuteReaderObject(behavior, method, true);
               }
            }
            else
            {
               // Replace previous retVal parameter value with NULL,
               // i.e. may assume that parameter [0] is a retVal.
               // Following ExecuteRead, the new value will be saved.
               DB2Parameter p = (null == _namedParamList) ? _parameterCollection.GetDB2Parameter(0) : _parameterCollection.GetDB2Parameter(_namedParamList[0]);

               if (p.Direction != ParameterDirection.ReturnValue)
               {
                  throw ADP.InvalidParameterDirection((int)p.Direction, p.ParameterName);
               }

               // Reset before execution, so a row-less first result leaves DBNull instead of an
               // earlier value.
               p.m_oValue = System.DBNull.Value;

               if (method == "ExecuteNonQuery")
               {
                  // The ExecNonQuery flag is cleared because this case runs as a reader execution,
                  // even when called from ExecuteNonQuery.
                  _cmdProperty &= ~DB2CmdProperty.ExecNonQuery;
               }

               // Now have ret val, stmt type, and result set.  Need execute reader, and determine affected
               // rows for all executions.  Disregard the affected results and all fields for non query case.
               reader = ExecuteReaderObject(behavior, method, true);

               if (p.m_oValue != System.DBNull.Value)
               {
                  // data already saved here, could be old data
                  p.m_oValue = System.DBNull.Value;
               }

               // DB2 typed output reads the value through cached data, so caching is turned on for
               // this one read and dbNeeded makes sure it is turned off again.
               if (p.DB2TypeOutput)
               {
                  if (!reader.CacheData)
                  {
                     reader.CacheData = true;
                     dbNeeded = true;
                  }
               }

               if (reader.Read())
               {
                  // Save return value

                  p.m_oValue = p.DB2TypeOutput ? reader.GetDB2Value(0) : (reader.IsDBNull(0) ? System.DBNull.Value : reader.GetValue(0));
               }

               if (dbNeeded)
               {
                  reader.CacheData = false;
                  dbNeeded = false;
               }

               // Return reader or affected rows
               switch (method)
               {
                  case "ExecuteNonQuery":
                     // Drains any remaining results, including an empty trailing one, so
                     // RecordsAffected covers the whole call before the reader closes.
                     while (reader.NextResult()) { } // sometimes there is an empty resultset left over
                     retval = reader.RecordsAffected;
                     reader.Close();
                     reader = null;
                     break;

                  case "ExecuteReader":
                  case "ExecuteScalar":
                     // The first result set only carried the return value, so callers get the
                     // reader positioned on the next one. ExecuteScalar then reads from that.
                     if (reader.NextResult())
                     {
                        retval = reader;
                     }
                     else
                     {
                        reader.Close();
                        reader = null; // to avoid closing it twice in the 'finally' block
                     }
                     break;
               }
            }
            return retval;
         }
         finally
         {
            if (dbNeeded)
            {
               reader.CacheData = false;
            }

            // On both success and failure, a reader that is not being returned is closed here.
            if (bResultSetAsRetValFound && null != reader && !reader.IsClosed && retval != (object)reader)
            {
               reader.Close(); // the reader must be closed on success or failure
            }

            // The command state is reset to close when it gets closed via the connection
            // But if an exception is thrown before that we need to manually reset cmdstate
            // here so that we don't continue to stay in Executing state
            if (0 != (int)cmdState && (cmdState != ConnectionState.Fetching))
            {
               cmdState = ConnectionState.Closed;
               _connection.SetStateExecutingFalse();
            }

            // Released only if it was taken, so a failure before the latch is acquired does not
            // release someone else's lock.
            if (lockHeldDataReaderOpen)
            {
               _connection.ReleaseLatch("DB2Command.ExecuteForResultSetAsReturnValue");
            }
            if (bTraceOn) DB2Trace.PDExit(446825864u, 0, traceRc);
         }
      }

      #endregion

      public bool EnableExtendedIndicators
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446891425u);
            // The command's own value applies when it was set explicitly or there is no
            // connection; otherwise the connection's setting is reported.
            bool retVal = Connection == null || _bEnableExtendedIndicatorsSet ? _bEnableExtendedIndicators :
                                                                              Connection.EnableExtendedIndicators;
            if (bTraceOn) DB2Trace.PDExit1(446891425u, 0, traceRc, 34u, 0, (object)retVal);
            return retVal;
         }
         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446891426u, 34u, 0, (object)value);
            DB2Resources sr = new DB2Resources();
            if ((Connection == null || Connection.ServerSupports(DB2ServerFeatures.EXTENDED_INDICATORS) ||
                Connection.eServerType == DB2ServerTypes.None) ||
                Connection == null)
            {
               if (!value)
               {
                  throw ADP.Argument(sr.GetString("ExtendedIndicators_WrongValue"));
               }
               else
               {
                  // Prepare reads this property when it builds its flags, so it cannot change once
                  // the statement is prepared.
                  if (Prepared)
                  {
                     throw ADP.InvalidOperation(sr.GetString("DB2Command_ExtendedIndicators_Prepared"));
                  }
                  _bEnableExtendedIndicators = value;
                  _bEnableExtendedIndicatorsSet = true;
               }
            }
            else
            {
               throw ADP.TraceException(new System.NotSupportedException(sr.GetString("DB2Connection_ExtendedIndicatorsUnsupported")));
            }
            if (bTraceOn) DB2Trace.PDExit(446891426u, 0, traceRc);
         }
      }

      internal bool EnableExtendedIndicatorsSet
      {
         get
         {
            return _bEnableExtendedIndicatorsSet;
         }
      }

      public int BlockForNRows
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446891472u);
            int blockValue = 0;

            // Without an explicit value the connection's setting is used, or 0 when there is no
            // connection.
            if (!m_bBlockForNRowsSet)
            {
               if (null != _connection)
               {
                  blockValue = _connection._settingsInternal._iBlockForNRows;
               }
            }
            else
            {
               blockValue = m_iBlockForNRows;
            }
            if (bTraceOn) DB2Trace.PDExit1(446891472u, 0, traceRc, 13u, 0, (object)blockValue);
            return blockValue;
         }

         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446891473u, 13u, 0, (object)value);
            DB2Resources sr = new DB2Resources();
            // Negative values throw; 0 is the same as BlockForNRowsOff.
            if (value < 0)
            {
               throw ADP.Argument(sr.GetString("BlockForNRows_WrongValue"));
            }
            m_iBlockForNRows = value;
            m_bBlockForNRowsSet = true;
            if (bTraceOn) DB2Trace.PDExit(446891473u, 0, traceRc);
         }
      }

      public bool CommitOnEOF
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446891490u);
            // The connection's setting applies until CommitOnEOF is set on the command. The
            // Connection setter may have forced that setting to true for a z/OS server.
            bool retVal = (!_bCommitOnEofSet && Connection != null) ? Connection._settingsInternal._bCommitOnEOF : _bCommitOnEOF;
            if (bTraceOn) DB2Trace.PDExit1(446891490u, 0, traceRc, 34u, 0, (object)retVal);
            return retVal;
         }
         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446891491u, 34u, 0, (object)value);
            _bCommitOnEOF = value;
            _bCommitOnEofSet = true;
            if (bTraceOn) DB2Trace.PDExit(446891491u, 0, traceRc);
         }
      }

      [DB2Category("DataCategory_Data")]
      [DB2Description("DB2Command_AtomicArrayInput")]
      public bool AtomicArrayInput
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446891488u);
            if (bTraceOn) DB2Trace.PDExit1(446891488u, 0, traceRc, 34u, 0, (object)_bAtomicArrayInput);
            return _bAtomicArrayInput;
         }
         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446891489u, 34u, 0, (object)value);
            // Stored only; InternalClone copies it to clones.
            _bAtomicArrayInput = value;
            if (bTraceOn) DB2Trace.PDExit(446891489u, 0, traceRc);
         }
      }

      [DB2Category("DataCategory_Data")]
      [DB2Description("DB2Command_ArrayBindCount")]
      public int ArrayBindCount
      {
         get
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry(446891486u);
            if (bTraceOn) DB2Trace.PDExit1(446891486u, 0, traceRc, 13u, 0, (object)_iArrayBindCount);
            return _iArrayBindCount;
         }
         set
         {
            bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceRc = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446891487u, 13u, 0, (object)value);
            // 0 (ArrayBindCountOff) and 1 keep single-row streaming; values of 2 or more switch
            // StreamInputParameters to the array path. Negative values throw.
            if (value >= 0)
            {
               _iArrayBindCount = value;
            }
            else
            {
               throw ADP.ArgumentOutOfRange("ArrayBindCount");
            }
            if (bTraceOn) DB2Trace.PDExit(446891487u, 0, traceRc);
         }
      }

      public void DeriveParameters()
      {
         bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
         ulong traceRc = 0;
         if (bTraceOn) DB2Trace.PDEntry(446891775u);
         // Parameter derivation is done by DB2CommandBuilder.DeriveParameters for this command.
         DB2CommandBuilder.DeriveParameters(this);
         if (bTraceOn) DB2Trace.PDExit(446891775u, 0, traceRc);
      }
   }
}
