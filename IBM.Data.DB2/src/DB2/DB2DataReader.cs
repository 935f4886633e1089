/*
 * Wraps a DB2 CLI statement handle as an ADO.NET data reader. The constructor takes that statement
 * and a second key-info statement, latches the native statement to read its output and column-info
 * data descriptors, and hands them to a DB2DataWrapperCollection that holds one value slot per
 * column. A DB2DataBuffer does the fetching. Read, Fetch, FetchPage and HasRows move the cursor
 * and load the current row into the wrappers, sharing the state in _isRead, m_hasRows and
 * m_bFirstRowRetrieved. The typed Get and Set methods then work on those wrappers, and only while
 * _isRead is true. NextResult moves the native statement to the next result that returns rows and
 * rebuilds the descriptors, BuildMetaDataInfo and GetSchemaTable derive column metadata, and
 * Dispose closes both statements, notifies the command and may close the connection.
 */
namespace IBM.Data.DB2
{
  using System;
  using System.IO;
  using System.Data;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data.Common;
  using System.Runtime.InteropServices;
  using System.Security;
  using System.Text;
  using System.Xml;
  using System.Xml.Schema;
  using IBM.Data.DB2Types;
  using System.Threading.Tasks;
  using System.Threading;

  /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/Title/*' />
  public sealed class DB2DataReader : DbDataReader, IDB2GetTypedData, IDataReader, IDataRecord, IDisposable, IEnumerable
  {
    /// <summary>
    /// The command that produced this reader. Assign it through the Command property so the wrapper
    /// collection gets the same command. It is null for readers built from descriptors alone, and
    /// Dispose sets it to null.
    /// </summary>
    internal DB2Command         command;
    /// <summary>
    /// Flags tested through IsBehavior. GetBaseTableName and GetQuotedQualifiedBaseTableName later
    /// OR KeyInfo into this value for good, so that metadata built afterwards always includes base
    /// table and key lookups.
    /// </summary>
    internal CommandBehavior    commandBehavior;
    /// <summary>
    /// Built lazily by GetOrdinal over the current result's column names. NextResult and Dispose
    /// reset it to null, because the next result can have different names and positions.
    /// </summary>
    FieldNameLookup             _fieldNameLookup;
    /// <summary>
    /// Set by Close, Dispose(true) and MaterializeDataAndClose. IsClosed reports it only while
    /// m_bIsDb2Record is false.
    /// </summary>
    bool                        _isClosed;
    /// <summary>
    /// The value conn.AddRsRef returned in the constructor. When it is true, Close calls DelRsRef.
    /// CloseSP clears it first so that this unregistering is skipped.
    /// </summary>
    bool                        _bNullConnect;
    /// <summary>
    /// Every typed getter and setter checks this flag and throws DataReaderNoData when it is false.
    /// </summary>
    bool                        _isRead;          // Indicates whether the current row of the open data reader is valid.           
    /// <summary>
    /// True when the current result has at least one column. Read, Fetch and HasRows return false
    /// without fetching while it is false.
    /// </summary>
    internal bool               _isRowReturningResult;
    /// <summary>
    /// Set once SQLMoreResults reports NO_DATA, and set again in Dispose. After that, Read, Fetch
    /// and NextResult return false and GetSchemaTable returns null.
    /// </summary>
    bool                        _noMoreResults;
    /// <summary>
    /// Set at the start of Dispose(true). NextResult checks it and skips HandleError for a failing
    /// return code, so draining results during dispose does not raise errors.
    /// </summary>
    bool                        _isDisposing;
    /// <summary>
    /// Native scratch buffer borrowed from the command wrapper. GetColAttributeStr, RetrieveKeyInfo
    /// and RetrieveKeyInfoFromStatistics each bind into fixed offsets of it, so their calls must
    /// not overlap.
    /// </summary>
    CNativeBuffer               _buffer;
    /// <summary>
    /// The native statement this reader fetches from. Dispose and MaterializeDataAndClose set it to
    /// zero after closing its cursor, and the descriptor-only constructor leaves it zero.
    /// </summary>
    IntPtr                      _stmt;
    /// <summary>
    /// Separate statement used only for catalog calls (primary keys, statistics, special columns).
    /// When it is zero, RetrieveKeyInfo returns without doing anything.
    /// </summary>
    IntPtr                      _keyinfostmt;
    /// <summary>
    /// Per-column MetaData indexed by ordinal. BuildMetaDataInfo fills it lazily, and NextResult
    /// clears it because each result has its own columns.
    /// </summary>
    MetaData[]                  metadata;
    /// <summary>
    /// The table GetSchemaTable built for the current result, returned again on later calls until
    /// NextResult or Dispose clears it.
    /// </summary>
    DataTable                   schemaTable;
    /// <summary>
    /// Owns the connection reference and the monitoring statement (cscStmt). Connection reads
    /// through it, and Dispose sets it to null at the end.
    /// </summary>
    internal CMDWrapper         _cmdWrapper;
    /// <summary>
    /// Performs the native fetches and holds the rowset. SetDataDescriptors gives it the output
    /// descriptor, and GetRowData copies the current row from it into m_dataWrappers.
    /// </summary>
    internal DB2DataBuffer      m_dataBuffer;
    /// <summary>
    /// One wrapper per column. The getters read them and the setters write them, so their Length
    /// must equal FieldCount for the current result.
    /// </summary>
    DB2DataWrapperCollection    m_dataWrappers;
    /// <summary>
    /// Output descriptor as obtained from the statement. It can be null when the driver returns
    /// only column information.
    /// </summary>
    DB2DataDescriptor           m_outputDD;
    /// <summary>
    /// Column-information descriptor as obtained. It is null when only an output descriptor exists.
    /// </summary>
    DB2DataDescriptor           m_colInfoDD;
    /// <summary>
    /// The descriptor the reader uses for output-side questions such as FieldCount. It falls back
    /// to the column-info descriptor when no output descriptor exists.
    /// </summary>
    DB2DataDescriptor           m_sqlddPrefOutput;
    /// <summary>
    /// The descriptor used for names, updatability and metadata. It falls back to the output
    /// descriptor when no column-info descriptor exists.
    /// </summary>
    DB2DataDescriptor           m_sqlddPrefColInfo;
    /// <summary>
    /// Holds the start tag as stored by RootTagStart, already wrapped in angle brackets.
    /// </summary>
    string                      _RootTagStart;
    string                      _RootTagEnd;
    /// <summary>
    /// Taken only when _bUseLatch is true, around the CloseFromDataReader and command dispose steps
    /// in Dispose.
    /// </summary>
    internal Mutex              _mutexDispose;
    /// <summary>
    /// Copied from the connection's UseLatch. When set, Read, GetValue, GetString, GetBytes and
    /// GetChars take the connection latch for the length of the call.
    /// </summary>
    internal bool               _bUseLatch;
    /// <summary>
    /// Set per result from NextResult's updatable output. IsColumnUpdatable requires it before any
    /// column can be written.
    /// </summary>
    bool                        m_updatable;
    /// <summary>
    /// When true, Fetch moves past rows the buffer reports as deleted instead of returning them.
    /// Setting CursorType to Dynamic forces it on.
    /// </summary>
    bool                        m_skipDeleted;
    /// <summary>
    /// Chooses which closed exception DataReaderClosed builds: CursorClosed when true,
    /// DataReaderClosed otherwise.
    /// </summary>
    bool                        m_isResultSet;
    internal bool               m_bCacheData;
    /// <summary>
    /// Set by MaterializeDataAndClose. IsClosed then stays false even though _isClosed is true, so
    /// the one materialized row can still be read.
    /// </summary>
    bool                        m_bIsDb2Record;
    /// <summary>
    /// Row limit passed to SQLMoreResultsADONET on each step of NextResult.
    /// </summary>
    int                         m_iMaxRows;
    /// <summary>
    /// One weak reference per column to the last DB2Clob, DB2Blob or DB2Xml handed out. Read and
    /// NextResult can then flag these objects out of scope without keeping them alive.
    /// </summary>
    WeakReference[]             m_db2LobObjects;
    /// <summary>
    /// True when the connection's server type string starts with "IDS". It changes the names
    /// GetDataTypeName returns and makes GetBoolean read a 16-bit integer.
    /// </summary>
    private bool _bIsIDSServerType = false;

    /// <summary>
    /// Stays -1 until UpdateRecordsAffected first runs, then sums the counts of all results seen.
    /// </summary>
    int                         m_iRecordsAffected = -1;
    /// <summary>
    /// When true, Dispose(true) calls NextResult until it returns false before closing the
    /// statement.
    /// </summary>
    bool                        m_moreResults = false;
    /// <summary>
    /// Three states: -1 means not yet known, 0 means the result has no rows, 1 means it has at
    /// least one. NextResult resets it to -1. HasRows, FetchPage and the first Read resolve it.
    /// </summary>
    int                         m_hasRows = -1;
    /// <summary>
    /// HasRows and FetchPage set this flag when they load the first row ahead of Read. The next
    /// Read then returns that row without fetching and clears the flag.
    /// </summary>
    bool                        m_bFirstRowRetrieved = false; // flag used to know when the first row has been retrieved,
                                                              // needed in nextResult to know if the data reader has been read
                                                              // like in the case of P&P ORCL when the row, the application
                                                              // expects this to be the current return value despite the fact
                                                              // that the data reader hasn't been read yet.
    DB2CursorType               m_cursorType = DB2CursorType.ForwardOnly;
    /// <summary>
    /// When false, BuildMetaDataInfo does not run the catalog key queries even with KeyInfo
    /// behavior.
    /// </summary>
    bool                        m_bQrySchemaForKeyInfo = true;
    /// <summary>
    /// Cached result of HasKeysForValuesConcurrency: -1 means not computed, 0 means false, 1 means
    /// true.
    /// </summary>
    int                         m_hasKeysForValuesConcurrency = -1;
    /// <summary>
    /// Marks whether BlockForNRows was set on this reader. Until then the command's value is used
    /// and the data buffer's value is not touched.
    /// </summary>
    bool                        m_bBlockForNRowsSet = false;
    int                         m_iBlockForNRows = 0;
    /// <summary>
    /// Block size for fetches. Once a value is set on the reader, Read and Fetch push it to the
    /// data buffer before every fetch, so a change takes effect on the next call.
    /// </summary>
    public int BlockForNRows
    {
      get
      {
        // Tracing is decided once per call and skipped after runtime shutdown has begun. Most
        // members repeat this pattern, each with its own trace identifier.
        bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_BlockForNRows_Get);}

        int result = 0;

        // Until the setter runs, the command's value is reported, so a later change to the command
        // still shows through here.
        if (!m_bBlockForNRowsSet)
          result = Command.BlockForNRows;
        else
          result = m_iBlockForNRows;

        if (traceOn) {DB2Trace.PDExit1(DB2PerfDataId.TraceDB2DataReader_BlockForNRows_Get, 0, scopeID, DB2TraceFormatIndicators.Int32Decimal, 0, result);}
        return result;
      }
      set
      {
        bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_BlockForNRows_Set, DB2TraceFormatIndicators.Int32Decimal, 0, value);}
        // Negative sizes are rejected with an argument error. Zero is accepted and stored as
        // given.
        DB2Resources rm = new DB2Resources();
        if (value < 0)
        {
          throw ADP.Argument(rm.GetString("BlockForNRows_WrongValue"));
        }
        m_iBlockForNRows = value;
        m_bBlockForNRowsSet = true;
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_BlockForNRows_Set, 0, scopeID);}
      }
    }

    bool m_bUseCurrentInvariantCulture = false;

    /// <summary>
    /// Pushed to the data buffer when one exists. The descriptor-only constructor has no buffer, so
    /// there the value is only stored.
    /// </summary>
    internal bool UseCurrentInvariantCulture
    {
      get
      {
        return m_bUseCurrentInvariantCulture;
      }
      set
      {
        m_bUseCurrentInvariantCulture = value;
        if ( m_dataBuffer != null )
        {
          m_dataBuffer.UseCurrentInvariantCulture = value;
        }
      }
    }

    bool m_bCacheDataExceptionAsNull = false;

    /// <include file='ApiDoc/DB2DataReader.xml' path='docs/property[@name="CacheDataExceptionAsNull"]/short/*' />
    internal bool CacheDataExceptionAsNull
    {
      // When true, GetValue returns null and GetString returns null, instead of rethrowing, for an
      // InvalidOperationException whose message starts with the DB2_NoMoreData resource text.
      get
      {
        bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_CacheDataExceptionAsNull_Get);}
        if (traceOn) {DB2Trace.PDExit1(DB2PerfDataId.TraceDB2DataReader_CacheDataExceptionAsNull_Get, 0, scopeID, DB2TraceFormatIndicators.BooleanTrueFalse, 0, m_bCacheDataExceptionAsNull);}
        return m_bCacheDataExceptionAsNull;
      }
      set
      {
        bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_CacheDataExceptionAsNull_Set, DB2TraceFormatIndicators.BooleanTrueFalse, 0, value);}
        m_bCacheDataExceptionAsNull = value;
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_CacheDataExceptionAsNull_Set, 0, scopeID);}
      }
    }

    /// <summary>
    /// The setter also pushes the value into the wrapper collection, so m_dataWrappers must exist
    /// before it is assigned. The constructor creates the wrappers first for that reason.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool CacheData
    {
      get
      {
        bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(446891681u);}
        if (traceOn) {DB2Trace.PDExit1(446891681u, 0, scopeID, DB2TraceFormatIndicators.BooleanTrueFalse, 0, m_bCacheData);}
        return m_bCacheData;
      }
      set
      {
        bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(446891682u, DB2TraceFormatIndicators.BooleanTrueFalse, 0, value);}
        m_bCacheData = value;
        m_dataWrappers.CacheData = value;
        if (traceOn) {DB2Trace.PDExit(446891682u, 0, scopeID);}
      }
    }

    /// <summary>
    /// Row limit forwarded to SQLMoreResultsADONET as results are advanced.
    /// </summary>
    internal int MaxRows
    {
      get
      {
        return m_iMaxRows;
      }
      set
      {
        m_iMaxRows = value;
      }
    }

    /// <summary>
    /// The getter returns the wrapped form. Setting "rows" stores "&lt;rows&gt;".
    /// </summary>
    internal string RootTagStart
    {
      get
      {
        bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(446824852u);}
        if (traceOn) {DB2Trace.PDExit(446824852u, 0, scopeID);}
        return _RootTagStart;
      }
      set
      {
        bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(446824853u, DB2TraceFormatIndicators.AString, 0, value);}
        _RootTagStart = "<" + value + ">";
        if (traceOn) {DB2Trace.PDExit(446824853u, 0, scopeID);}
      }
    }

    /// <summary>
    /// The setter stores the value wrapped as a closing tag, so setting "rows" stores
    /// "&lt;/rows&gt;".
    /// </summary>
    internal string RootTagEnd
    {
      get
      {
        bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(446824854u);}
        if (traceOn) {DB2Trace.PDExit(446824854u, 0, scopeID);}
        return _RootTagEnd;
      }
      set
      {
        bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(446824855u);}
        if ( _RootTagEnd != value )
        {
          if (traceOn) {DB2Trace.PDData1(446824855u, 10, DB2TraceFormatIndicators.AString, 0, value);}
          _RootTagEnd = "</" + value + ">";
        }
        if (traceOn) {DB2Trace.PDExit(446824855u, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/DB2NestedDataReader_Ctor/*' />
    internal DB2DataReader(IntPtr stmt, IntPtr  keyinfostmt, DB2Command command, CommandBehavior commandbehavior,
                CMDWrapper cmdWrapper, IntPtr pOutputDD, IntPtr pColInfoDD)
    : this(stmt, keyinfostmt, command, commandbehavior, cmdWrapper, DB2CursorType.ForwardOnly,
           false, false)
    {
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/DB2DataReader_ctor/*' />
    internal DB2DataReader(IntPtr stmt, IntPtr  keyinfostmt, DB2Command command, CommandBehavior commandbehavior,
                CMDWrapper cmdWrapper,
                DB2CursorType cursorType, bool skipDeleted, bool isResultSet)
    {
      // Order matters below. The wrappers are created before Command is assigned, because the
      // Command setter forwards into them. The data buffer is created before SetDataDescriptors,
      // because that call writes the buffer's output descriptor and cursor name.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){ DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_DB2DataReader, DB2TraceFormatIndicators.ObjectTrace, 0, command);}

      m_dataWrappers = new DB2DataWrapperCollection( command._connection );

      Command = command;
      commandBehavior = commandbehavior;
      _stmt = stmt;
      _keyinfostmt = keyinfostmt;
      _cmdWrapper = cmdWrapper;
      _buffer = _cmdWrapper._dataReaderBuf;
      _mutexDispose = new Mutex();
      m_cursorType = cursorType;
      m_skipDeleted = skipDeleted;
      m_isResultSet = isResultSet;
      DB2Connection conn = null;
      if (null == command)
      {
        ADP.TraceException(new Exception("Command null on DB2DataReader ctor"));
      }

      // Decides once whether the IDS-specific type names and boolean handling apply.
      _bIsIDSServerType = command._connection.ServerType.StartsWith("IDS");

      if (!(null == _cmdWrapper))
      {
        conn = _cmdWrapper._connection;
        if (conn != null)
        {
          // Starts the reader with the connection's CacheData setting, which the setter also
          // copies into the wrappers.
          CacheData = conn.CacheData;
        }
      }
      m_dataBuffer = new DB2DataBuffer(command, command.Connection);
      m_dataBuffer.UseCurrentInvariantCulture = UseCurrentInvariantCulture;
      // The first argument is true for any cursor other than ForwardOnly. Deleted-row skipping is
      // passed only for Keyset: a Static cursor gets (true, false), and a Keyset cursor with
      // skipDeleted gets (true, true).
      m_dataBuffer.Reset(m_cursorType != DB2CursorType.ForwardOnly, 
                         m_cursorType == DB2CursorType.Keyset ? m_skipDeleted : false);
      // Reads both output and column-info descriptors from the native statement and sizes the
      // wrappers for them.
      SetDataDescriptors(CLI_SQLDD_KIND.OUTPUT | CLI_SQLDD_KIND.COLINFO);

      if (!(null == _cmdWrapper))
      {
        // Registers the reader with the connection. The result decides whether Close later
        // unregisters it.
        _bNullConnect = conn.AddRsRef(this);
        _bUseLatch = conn.UseLatch;
      }
      else
      {
        _bNullConnect = false;
      }
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_DB2DataReader, 0, scopeID);}
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/DB2DataReaderSimple_ctor/*' />
    internal DB2DataReader(
      DB2DataDescriptor outputDD, 
      DB2DataDescriptor colInfoDD, 
      MetaData[] inMetaData,
      DB2Connection conn
    )
    {
      // Builds a reader over descriptors and metadata supplied by the caller, with no native
      // statement, command or data buffer. _isRead starts true, so the getters work at once on
      // whatever values the wrappers hold.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_DB2DataReaderSimple);}
      m_dataWrappers    = new DB2DataWrapperCollection( conn );

      Command           = null;
      _stmt             = IntPtr.Zero;
      _keyinfostmt      = IntPtr.Zero;
      _buffer           = null;

      m_outputDD        = outputDD;
      m_colInfoDD       = colInfoDD;
      m_sqlddPrefOutput = m_outputDD;
      m_sqlddPrefColInfo  = m_colInfoDD;
      
      metadata          = inMetaData;

      _isRead           = true;

      // Column types for the wrappers come from the column-info descriptor when one was given,
      // otherwise from the output descriptor.
      if ( m_sqlddPrefColInfo != null )
      {
        m_dataWrappers.SetDataType ( m_colInfoDD );
      }
      else
      {
        m_dataWrappers.SetDataType ( m_outputDD );
      }
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_DB2DataReader, 0, scopeID);}
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/Finalize/*' />
    ~DB2DataReader()
    {
      // Dispose(false) closes native handles but skips command, connection and state cleanup. An
      // ObjectDisposedException raised on that path is swallowed so it cannot escape the finalizer
      // thread.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){ DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader___dtor);}
      try
      {
        Dispose(false);
      }
      catch (ObjectDisposedException)
      {
      }
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader___dtor, 0, scopeID);}
    }

    internal DB2Connection Connection
    {
      get
      {
        // Null for descriptor-only readers and after Dispose, which sets _cmdWrapper to null.
        // Callers in the dispose and latch paths test for that.
        if ( !(null == _cmdWrapper))
        {
          return _cmdWrapper._connection;
        }
        else
        {
          return null;
        }
      }
    }


    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/Command/*' />
    internal DB2Command Command
    {
      get
      {
        return command;
      }
      set
      {
        // The wrapper update is guarded because Dispose drops m_dataWrappers. Setting the command
        // afterwards must not touch it.
        command = value;
        if (null != m_dataWrappers) 
         m_dataWrappers.Command = value; 
      }
    }

    internal IntPtr Statement
    {
      get
      {
        return _stmt;
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/CursorType/*' />
    internal DB2CursorType CursorType
    {
      // Reports the cursor type for the current result. NextResult overwrites it from the native
      // cursor-holdability output on each new result.
      get
      {
        return m_cursorType;
      }
      set
      {
        // Also pushed to the data buffer. Dynamic forces deleted-row skipping on, and other types
        // leave m_skipDeleted as it was.
        m_cursorType = value;
        m_dataBuffer.CursorType = value;
        if (m_cursorType == DB2CursorType.Dynamic) 
          m_skipDeleted = true;
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/CursorName/*' />
    internal string CursorName
    {
      get
      {
        // Read from the data buffer, where SetDataDescriptors stored the name it got while the
        // statement was latched.
        return m_dataBuffer.CursorName;
      }
    }

    internal IntPtr CurrentRowHandle
    {
      get
      {
        return m_dataBuffer.CurrentRowHandle;
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/Updatable/*' />
    internal bool Updatable
    {
      // Per-result flag that NextResult sets from the native updatable output.
      get
      {
        return m_updatable;
      }
      set
      {
        m_updatable = value;
      }
    }

    /// <summary>
    /// A column is writable only if the result is updatable, the current row is not an inserted
    /// row, and the column is neither read-only nor generated. Dynamic cursors then defer to
    /// HasKeysForValuesConcurrency; other cursors ask the column-info descriptor entry. This reads
    /// the metadata field directly, so metadata must already be built.
    /// </summary>
    internal bool IsColumnUpdatable ( int iCol )
    {
      bool updatable = false;

      if ( m_updatable && ! IsAddedRow )
      {
        if ( !metadata[iCol].isReadOnly && !metadata[iCol].isGenerated )
        {
          if ( m_cursorType == DB2CursorType.Dynamic )
          {
            updatable = HasKeysForValuesConcurrency;
          }
          else
          {
            updatable = m_sqlddPrefColInfo[iCol].Updatable;
          }
        }
      }
      return updatable;
    }

    internal bool IsAddedRow
    {
      get
      {
        if ( m_dataBuffer != null )
        {
          return m_dataBuffer.IsAddedRow;
        }
        return false;
      }
    }

    /// <summary>
    /// True when no key column is unusable in a WHERE clause. If the descriptor reports no keys at
    /// all, the cache stays at -1 and the property returns false, checking the descriptor again on
    /// every call.
    /// </summary>
    internal bool HasKeysForValuesConcurrency
    {
      get
      {
        if ( m_hasKeysForValuesConcurrency == -1 )
        {
          if ( sqlddDefColInfo.HasKeys )
          {
            m_hasKeysForValuesConcurrency = 1;  // default to true;
            // Scans from the last column to the first and stops at the first key column that
            // cannot be used in a search condition. For example, with three columns where column 1
            // is a usable key and column 2 is an unusable key, the result is 0.
            for ( int i = FieldCount - 1; i >= 0; i-- )
            {
              if ( ( metadata[i].isKeyColumn && ! metadata[i].ColumnCanBeUsedInWhereClause ) )
              {
                m_hasKeysForValuesConcurrency = 0;  // false it matches on column and column cannot be used in
                                                    // a search condition
                break;
              }
            }
          }
        }
        return m_hasKeysForValuesConcurrency == 1;
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SkipDeleted/*' />
    internal bool SkipDeleted
    {
      get
      {
        return m_skipDeleted;
      }
    }

    /// <summary>
    /// The per-column value holders. Callers such as DB2Stream and DB2TextReader reach the current
    /// row through here.
    /// </summary>
    internal DB2DataWrapperCollection DataWrappers
    {
      get
      {
        return m_dataWrappers;
      }
    }

    /// <summary>
    /// Maps an ordinal to the TypeCode its values should be converted to. Only Boolean, String and
    /// Byte are handled. Any other code makes GetSchemaTable and GetFieldType throw
    /// InvalidOperation, and GetValue and GetValues throw InvalidCast.
    /// </summary>
    private Dictionary<int, TypeCode> m_overrideColumnReturnTypes = null;

    internal Dictionary<int, TypeCode> OverrideColumnReturnTypes
    {
      get
      { 
        return m_overrideColumnReturnTypes;
      }
      set
      {
        m_overrideColumnReturnTypes = value;
      }
    }

    /// <summary>
    /// Latches the native statement, reads the descriptor and cursor-name pointers it exposes, and
    /// converts them while the latch is held. The finally block unlatches only when a latch was
    /// actually returned, so a failed latch call is never unlatched.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal void SetDataDescriptors ( CLI_SQLDD_KIND flags )
    {
      // Parameter descriptors are not expected here; a request that includes them is only traced.
      if ( ( flags & CLI_SQLDD_KIND.PARAMINFO ) != 0 )
      {
        ADP.TraceException ( new Exception ( "CLI_SQLDD_KIND.PARAMINFO is on" ) );
      }
      IntPtr pLatch = IntPtr.Zero;
      try
      {
        IntPtr pOutputDD   = IntPtr.Zero;
        IntPtr pColInfoDD  = IntPtr.Zero;
        IntPtr pOtherDD    = IntPtr.Zero;
        IntPtr pCursorName = IntPtr.Zero;
        UnsafeNativeMethods.DB232.SQLLatchStmtAndGetDDsADONET ( _stmt, (int)flags, out pLatch, out pOutputDD, out pColInfoDD, out pOtherDD, out pCursorName );
        SetDataDescriptors ( pOutputDD, pColInfoDD );
        // The cursor name is copied to a managed string before the latch is released in the
        // finally block.
        m_dataBuffer.CursorName = Marshal.PtrToStringAnsi ( pCursorName );
      }
      finally
      {
        if ( pLatch != IntPtr.Zero )
        {
          UnsafeNativeMethods.DB232.SQLUnlatchStmtADONET ( pLatch );
        }
      }
    }

    /// <summary>
    /// Chooses the reader's descriptors from whichever native pointers are non-zero. When both are
    /// zero, everything is cleared; NextResult relies on this before moving to the next result.
    /// </summary>
    private void SetDataDescriptors ( IntPtr pOutputDD, IntPtr pColInfoDD )
    {
      if ( pOutputDD == IntPtr.Zero && pColInfoDD == IntPtr.Zero )
      {
        m_outputDD         = null;
        m_colInfoDD        = null;
        m_sqlddPrefOutput  = null;
        m_sqlddPrefColInfo = null;
      }
      else if ( pOutputDD != IntPtr.Zero && pColInfoDD != IntPtr.Zero )
      {
        m_outputDD         = new DB2DataDescriptor ( pOutputDD, Connection );
        m_colInfoDD        = new DB2DataDescriptor ( pColInfoDD, Connection );
        m_sqlddPrefOutput  = m_outputDD;
        m_sqlddPrefColInfo = m_colInfoDD;
      }
      else if ( pOutputDD != IntPtr.Zero )
      {
        m_outputDD         = new DB2DataDescriptor ( pOutputDD, Connection );
        m_colInfoDD        = null;
        m_sqlddPrefOutput  = m_outputDD;
        m_sqlddPrefColInfo = m_outputDD;
      }
      else if ( pColInfoDD != IntPtr.Zero )
      {
        m_outputDD         = null;
        m_colInfoDD        = new DB2DataDescriptor ( pColInfoDD, Connection );
        m_sqlddPrefOutput  = m_colInfoDD;
        m_sqlddPrefColInfo = m_colInfoDD;
      }
      // The wrappers are re-initialized only when some descriptor exists. When both were cleared,
      // the old wrappers keep their layout until the next result sets new descriptors.
      if ( m_sqlddPrefColInfo != null )
      {
        m_dataWrappers.Initialize ( m_sqlddPrefColInfo, m_cursorType == DB2CursorType.Dynamic );
      }
      else if ( m_sqlddPrefOutput != null )
      {
        m_dataWrappers.Initialize ( m_sqlddPrefOutput, m_cursorType == DB2CursorType.Dynamic );
      }
      // The buffer always gets the raw output descriptor, including null, because GetRowData is
      // passed this same reference.
      m_dataBuffer.m_outputDD = m_outputDD;
    }

    /// <summary>
    /// Throws DataReaderNoData when the current result has no descriptor. sqlddDefOutputNoThrow
    /// returns null instead.
    /// </summary>
    internal DB2DataDescriptor sqlddDefOutput
    {
      get
      {
        if ( m_sqlddPrefOutput == null )
        {
          throw ADP.DataReaderNoData();
        }
        return m_sqlddPrefOutput;
      }
    }

    internal DB2DataDescriptor sqlddDefOutputNoThrow()
    {
      return m_sqlddPrefOutput;
    }

    /// <summary>
    /// Same rule as sqlddDefOutput for the column-info side. BuildMetaDataInfo and GetName depend
    /// on it throwing rather than returning null.
    /// </summary>
    internal DB2DataDescriptor sqlddDefColInfo
    {
      get
      {
        if ( m_sqlddPrefColInfo == null )
        {
          throw ADP.DataReaderNoData();
        }
        return m_sqlddPrefColInfo;
      }
    }

    /// <summary>
    /// Tracks at most one LOB object per column, replacing any earlier one. The array is sized to
    /// FieldCount on first use, so it must be freed when the column count can change;
    /// FreeLobObjectsList does that in NextResult.
    /// </summary>
    internal void AddDb2LobObjectToList ( int i, object db2LobObject )
    {
      if ( m_db2LobObjects == null )
      {
        m_db2LobObjects = new WeakReference[FieldCount];
        for ( int j = 0; j < m_db2LobObjects.Length; j++ )
        {
          m_db2LobObjects[j] = null;
        }
      }
      if ( m_db2LobObjects[i] != null )
      {
        m_db2LobObjects[i].Target = db2LobObject;
      }
      else
      {
        m_db2LobObjects[i] = new WeakReference ( db2LobObject );
      }
    }

    /// <summary>
    /// Flags each live LOB object from the previous row as out of scope by its concrete type, then
    /// empties the slot. Collected objects are skipped, and the array itself is kept for the next
    /// row.
    /// </summary>
    internal void MarkLobObjectsOutOfScope()
    {
      if ( m_db2LobObjects != null )
      {
        for ( int j = 0; j < m_db2LobObjects.Length; j++ )
        {
          if ( m_db2LobObjects[j] != null )
          {
            object lobObject = m_db2LobObjects[j].Target;
            if ( m_db2LobObjects[j].IsAlive && lobObject != null )
            {
              if ( lobObject is DB2Xml )
              {
                ((DB2Xml)lobObject).OutOfScope = true;
              }
              else if ( lobObject is DB2Clob )
              {
                ((DB2Clob)lobObject).OutOfScope = true;
              }
              else if ( lobObject is DB2Blob )
              {
                ((DB2Blob)lobObject).OutOfScope = true;
              }
              else
              {
                ADP.TraceException ( new Exception ( "Unexpected object in list" ) );
              }
              m_db2LobObjects[j].Target = null;
            }
          }
        }
      }
    }

    /// <summary>
    /// Marks the tracked objects, then drops the array, so the next AddDb2LobObjectToList sizes a
    /// new one for the next result's column count.
    /// </summary>
    internal void FreeLobObjectsList()
    {
      if ( m_db2LobObjects != null )
      {
        MarkLobObjectsOutOfScope();
        m_db2LobObjects = null;
      }
    }

    /// <summary>
    /// Read uses these two counters for forward-only cursors: -1 means no skipping and no limit.
    /// With m_rowsToSkip = 2, the first Read fetches three rows and returns the third. With
    /// m_rowsToLimit = 2, two Reads return rows and the third returns false without fetching.
    /// </summary>
    internal int m_rowsToSkip = -1;
    internal int m_rowsToLimit = -1;

    internal bool Fetch ( FetchDirection direction, long offset, out bool isDeleted )
    {
      // Positions a scrollable cursor and loads the row at the new position into the wrappers. It
      // applies the same guards as Read, but takes no latch and starts no monitoring timer.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){ DB2Trace.PDEntry2(DB2PerfDataId.TraceDB2DataReader_Fetch, DB2TraceFormatIndicators.AString, 0, direction, DB2TraceFormatIndicators.AString, 0, offset);}
      DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
      isDeleted = false;

      try 
      {
        if ( IsClosed ) 
        {
          throw DataReaderClosed("Read");
        }
        if( ! (null == command) )
        {
          if(command.Canceling) 
          {
            return false;
          }
        }
        if( _noMoreResults || IsBehavior(CommandBehavior.SchemaOnly) )
        {
          return false;
        }
        if( !_isRowReturningResult)
        {
          return false;
        }

        // With SingleRow behavior, once a row has been read, every further positioning returns
        // false.
        if (IsBehavior(CommandBehavior.SingleRow))
        {
          if (_isRead) return false;
        }

        if ( m_bBlockForNRowsSet )
        {
          // Setting fetch size dynamically
          m_dataBuffer.BlockForNRows = BlockForNRows;
        }

        switch ( direction )
        {
        case FetchDirection.First:
          _isRead = m_dataBuffer.FetchScroll(FetchType.First, 0, 1 );
          break;
        case FetchDirection.Last:
          _isRead = m_dataBuffer.FetchScroll(FetchType.Last, 0, 1 );
          break;
        case FetchDirection.Next:
          _isRead = m_dataBuffer.FetchNext();
          break;
        case FetchDirection.Previous:
          _isRead = m_dataBuffer.FetchPrevious();
          break;
        case FetchDirection.Relative:
          _isRead = m_dataBuffer.FetchRelative( offset ) ;
          break;
        // Callers give absolute positions starting at 1, while the buffer counts from 0, so offset
        // 5 becomes FetchScroll(Absolute, 4, 1).
        case FetchDirection.Absolute:
          // Absolute FETCH's are row indexed offset 1
          _isRead = m_dataBuffer.FetchScroll(FetchType.Absolute, offset - 1, 1 );
          break;
        }
        // Only the first successful positioning records that the result has rows; a later failed
        // fetch does not reset it.
        if ( m_hasRows == -1 && _isRead )
        {
          m_hasRows = 1;
        }
        // Loads the row; if it is deleted and skipping is on, steps one row further and tries
        // again until a live row loads or the fetch fails.
        while ( _isRead )
        {
          DB2DataDescriptor rowDD;
          if (! m_dataBuffer.IsAddedRow )
          {
            rowDD = m_dataBuffer.m_outputDD;
          }
          else
          {
            // Rows the cursor inserted have their own descriptor, so their data is read through
            // InsertedRowsDD.
            rowDD = m_dataBuffer.InsertedRowsDD;
          }
          m_dataBuffer.IsDeletedRow = false;
          _isRead = m_dataBuffer.GetRowData ( m_dataWrappers, rowDD  );
          isDeleted = m_dataBuffer.IsDeletedRow;
          if ( isDeleted )
          {
            if ( m_skipDeleted )
            {
              if ( traceOn)
              {
                DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_Fetch, 95, DB2TraceFormatIndicators.Int32Decimal, 0, m_dataBuffer.RowSetSize);
              }
              // Stepping one row at a time only matches skipping a deleted row when the rowset
              // holds a single row; other sizes are traced.
              if ( ! ( m_dataBuffer.RowSetSize == 1 ) )
              {
                ADP.TraceException ( new Exception ( "Current skip deleted logic only works with rowsetsize == 1" ) );
              }
              // The skip direction follows the requested move: First, Next and Relative step
              // forward, Last and Previous step back, and Absolute steps forward for offset >= 0
              // and backward for a negative offset.
              switch ( direction )
              {
              case FetchDirection.First:
              case FetchDirection.Next:
              case FetchDirection.Relative:
                _isRead = m_dataBuffer.FetchNext();
                break;
              case FetchDirection.Absolute:
                if ( offset >= 0 )
                {
                  _isRead = m_dataBuffer.FetchNext();
                }
                else
                {
                  _isRead = m_dataBuffer.FetchPrevious();
                }
                break;
              case FetchDirection.Last:
              case FetchDirection.Previous:
                _isRead = m_dataBuffer.FetchPrevious();
                break;
              }
            }
            else
            {
              // With skipping off, a deleted row is returned as the current row; isDeleted tells
              // the caller.
              break;
            }
          }
          else
          {
            // A live row: the wrappers are prepared for the cursor type before returning.
            m_dataWrappers.InitForResultSet ( m_cursorType );
            break; // out of loop
          }
        }

        if ( traceOn)
        {
          DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_Fetch, 100, DB2TraceFormatIndicators.BooleanTrueFalse, 0, isDeleted); 
        }
        // GC.KeepAlive keeps the reader reachable until the native fetch work above is done, so
        // the finalizer cannot close the statement in the middle of a call; the other native paths
        // end the same way.
        GC.KeepAlive(this);
        return _isRead;
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_Fetch, (int)rc, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/FirstResult/*' />
    internal void FirstResult()
    {
      // Sizes the wrappers for the first result. A first result with no columns is skipped by
      // calling NextResult, which moves on to the first result that has columns.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){ DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_FirstResult);}
      int num = FieldCount;
      m_dataWrappers.Length = num;
      if ( num == 0 ) 
      {
        NextResult();
      }
      else
      {
        _isRowReturningResult = true;
      }
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_FirstResult, 0, scopeID);}
    }

    /// <summary>
    /// Estimates one row's size from the output descriptor, or from column info when there is none:
    /// each column counts its DDlen plus 3. Columns with DDlen 4 and 10 give 7 + 13 = 20. With no
    /// descriptor it returns 0.
    /// </summary>
    internal int GuessRowSize()
    {
      DB2DataDescriptor colInfoDD = null;
      uint rowSize = 0;
      if ( m_outputDD != null )
      {
        colInfoDD = m_outputDD;
      }
      else
      {
        colInfoDD = m_colInfoDD;
      }
      if ( colInfoDD != null )
      {
        int numEntries = colInfoDD.numVals;
        for ( int i = 0; i < numEntries; ++i )
        {
          rowSize += colInfoDD[ i ].DDlen + 3; // to take into account for prefix byte to indicate null and 
                                               // varying lengths.
        }
      }
      return ( int ) rowSize;
    }

    internal bool FetchPage( int startRow, int numRows)
    {
      // Moves to startRow and loads that row ahead of Read. The reader must be fresh: rows
      // unknown, nothing prefetched, no row read; any other state is traced.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){ DB2Trace.PDEntry2(DB2PerfDataId.TraceDB2DataReader_FetchPage, DB2TraceFormatIndicators.Int32Decimal, 0, startRow, DB2TraceFormatIndicators.Int32Decimal, 0, numRows); }
      if ( traceOn) {DB2Trace.PDData3(DB2PerfDataId.TraceDB2DataReader_FetchPage, 10, DB2TraceFormatIndicators.Int32Decimal, 0, m_hasRows, DB2TraceFormatIndicators.BooleanTrueFalse, 0, m_bFirstRowRetrieved, DB2TraceFormatIndicators.BooleanTrueFalse, 0, _isRead);}

      if ( m_hasRows != -1 || m_bFirstRowRetrieved || _isRead )
      {
        ADP.TraceException ( new Exception ( "DB2DataReader not in expected state." ) );
      }
      bool fetchPageOk;

      if ( m_cursorType != DB2CursorType.ForwardOnly )
      {
        // A numRows of 0 means the size is guessed: 32767 divided by the guessed row size, so a
        // 20-byte row gives 1638 rows. A row larger than 32767 bytes gives 0, which is raised to
        // 1.
        if ( numRows == 0 )
        {
          numRows = ( 32767 / GuessRowSize() );
          if ( numRows == 0 )
          {
            // unspecified numRows and row size guessing is
            // not resulting in a valid numRows.
            numRows = 1;
          }
        }
        // Requests are capped at 32767 rows.
        if ( numRows > 32767 )
        {
          numRows = 32767;
        }
        fetchPageOk = m_dataBuffer.FetchPage( startRow, numRows );
      }
      else
      {
        // Forward-only cursors cannot page, so the buffer skips startRow rows and numRows is not
        // used.
        fetchPageOk = m_dataBuffer.SkipRowData( startRow );
      }

      if ( fetchPageOk )
      {
        // The loaded row is held for the next Read through m_bFirstRowRetrieved; _isRead stays
        // false so getters refuse data until Read is called.
        m_bFirstRowRetrieved = m_dataBuffer.GetRowData ( m_dataWrappers, m_dataBuffer.m_outputDD );
        _isRead = false;
      }
      // Also answers HasRows from here on, since the page's first row decides it.
      m_hasRows =  m_bFirstRowRetrieved ? 1 : 0;
      if (traceOn) {DB2Trace.PDExit1(DB2PerfDataId.TraceDB2DataReader_FetchPage, 0, scopeID, DB2TraceFormatIndicators.Int32Decimal, 0, m_hasRows);}
      // True only when the page start row was loaded.
      return ( m_hasRows > 0 );
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetColAttributeStr/*' />
    [System.Security.SecuritySafeCritical]  // auto-generated
    private string GetColAttributeStr( 
        int i, 
        DB232.SQL_DESC v3FieldId, 
        DB232.HANDLER handler) 
    {
      // Reads one string column attribute into the shared buffer as UTF-16. The column index is
      // 1-based natively, so ordinal 0 is sent as 1.
      DB232.RETCODE rc;
      Int16 cbLen = 0;
      Int32 numericAttribute = 0;
      // Zeroes the first two bytes first, so a call that writes nothing leaves an empty string
      // rather than text from an earlier call.
      Marshal.WriteInt16(_buffer.Ptr, (short)0);

      if ( !(null == command) )
      {
        if(command.Canceling) 
        {
          // A cancelling command gets an empty string, which differs from the null returned for a
          // failed call.
          return "";          
          
        }
      }

      rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLColAttributeW(_stmt, (short)(i + 1), (short)v3FieldId, _buffer.Ptr, (short)_buffer.Length, out cbLen, out numericAttribute);

      // A failed call or an empty value returns null. With the THROW handler the error code is
      // first passed to HandleError; the metadata path uses IGNORE so missing attributes simply
      // stay null.
      if (rc != DB232.RETCODE.SUCCESS || cbLen == 0)
      {
        if (handler == DB232.HANDLER.THROW)
        {
          Connection.HandleError ( _stmt, DB232.SQL_HANDLE.STMT, rc);
        }
        GC.KeepAlive(this);
        return null; 
      }

      // cbLen counts bytes, so it is halved to get UTF-16 characters: a length of 10 gives 5
      // characters.
      string value = Marshal.PtrToStringUni( _buffer.Ptr, cbLen / 2);
      
      GC.KeepAlive(this);
      return value;
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/Read/*' />
    override public bool Read()
    {
      // Advances to the next row and loads it into the wrappers. The steps are: take the
      // connection latch if configured, check closed and cancel state, push the block size, start
      // monitoring if the command has not, flag the previous row's LOBs out of scope, then fetch
      // by cursor type.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){ DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_Read);}
      DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
      bool bGotLatch = false;
      bool bMonitoringStarted = false;
      try
      {
        if ( _bUseLatch && Connection != null )
        {
          // bGotLatch records the acquisition so the finally block releases only a latch this call
          // took.
          Connection.GetLatchIfConfigured("DB2DataReader.Read");
          bGotLatch = true;
        }
        // Prevent use after close
        if ( IsClosed ) 
        {
          throw DataReaderClosed("Read");
        }


        if( ! (null == command) )
        {
          if(command.Canceling) 
          {
            return false;
          }
        }
        if( _noMoreResults || IsBehavior(CommandBehavior.SchemaOnly) )
        {
          return false;
        }
        if( !_isRowReturningResult )
        {
          return false;
        }

        // With SingleRow behavior, the second Read returns false without fetching.
        if (IsBehavior(CommandBehavior.SingleRow))
        {
          if (_isRead) return false;
        }

        if ( m_bBlockForNRowsSet )
        {
          // Setting fetch size dynamically
          m_dataBuffer.BlockForNRows = BlockForNRows;
        }

        try
        {
          try
          {
            if ( ! (null == command) )
            {
              // The timer starts only when the command has not started one, and bMonitoringStarted
              // lets the finally block stop only a timer this call started.
              if (! command.cscIsStartTimerCalled)
              {
                if ( !(null == _cmdWrapper) )
                {
                  if( !(null == _cmdWrapper.cscStmt) )
                  {
                    _cmdWrapper.cscStmt.StartTimer(false);
                    bMonitoringStarted = true;
                  }
                }
              }
            }
          }
          catch (Exception monitorexc)
          {
            if ( traceOn)
            {
                DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_Read, 21, DB2TraceFormatIndicators.AString, 0, "Monitoring exception");
            }
            ADP.TraceException(monitorexc);
          }
          // LOB objects handed out for the previous row are flagged before the wrappers load the
          // next row.
          MarkLobObjectsOutOfScope();
          if ( m_cursorType == DB2CursorType.ForwardOnly )
          {
            do 
            {
              // The row limit has been used up: the Read reports no row without fetching.
              if ( m_rowsToLimit == 0 )
              {
                _isRead = false;
                break;
              }
              // First Read on this result: fetch a block, load its first row, and settle whether
              // the result has rows.
              if (m_hasRows == -1)
              {
                if ( m_dataBuffer.Fetch() )
                {
                  _isRead = m_dataBuffer.GetRowData( m_dataWrappers, m_dataBuffer.m_outputDD );
                }
                m_hasRows = _isRead ? 1 : 0;
              }
              else if (m_bFirstRowRetrieved)
              {
                _isRead = true;
                m_bFirstRowRetrieved = false;
              }
              else
              {
                // Later Reads load the next buffered row only while the previous Read succeeded;
                // once a Read returns false, later calls return false without touching the buffer.
                if (_isRead == true)
                  _isRead = m_dataBuffer.GetRowData( m_dataWrappers, m_dataBuffer.m_outputDD );
              }
              // Each pass uses one of the rows to skip; the loop repeats while rows remain to skip
              // and the last load succeeded. With the default -1 it runs once.
              m_rowsToSkip--;
            }while ( m_rowsToSkip > -1 && _isRead == true);

            if (_isRead == true)
            {
              // Only positive limits count down; -1 means unlimited and is left as is.
              if (m_rowsToLimit > 0)
              {
                m_rowsToLimit--;
                
              }
            }
          }
          else 
          {
            // Scrollable cursors read within the current rowset until it is used up, then fetch
            // the next rowset and load its first row.
            if(! m_bFirstRowRetrieved )
            {
              if (_isRead)
              {
                if(!m_dataBuffer.EndOfRowset())
                {
                  _isRead = m_dataBuffer.GetRowData( m_dataWrappers, m_dataBuffer.m_outputDD );
                }
                else
                {
                  _isRead = m_dataBuffer.FetchNext();
                  if (_isRead) _isRead = m_dataBuffer.GetRowData( m_dataWrappers, m_dataBuffer.m_outputDD );
                }
              }
              else
              {
                _isRead = m_dataBuffer.FetchNext();
                if (_isRead) _isRead = m_dataBuffer.GetRowData( m_dataWrappers, m_dataBuffer.m_outputDD);
              }
            }
            else 
            {
              // A row loaded ahead by HasRows or FetchPage is returned without moving the cursor.
              m_bFirstRowRetrieved = false;
              _isRead = true;
            }
            if ( m_hasRows == -1 )
              m_hasRows = _isRead ? 1 : 0;
          }
        }
        catch ( Exception e )
        {
          // DB2 errors go to the caller as they are; any other exception is handed to
          // HandleUnknownErrors.
          if ( e is DB2Exception ) 
          {
            throw e;
          }
          DB2ConnPool.HandleUnknownErrors("DB2DataReader.Read()", e, true);
        }
        GC.KeepAlive(this);
        return _isRead;
      }
      finally
      {
        try
        {
          if ( ! (null == command) )
          {
            // Stops the timer only if this call started it, passing 1 or 0 for whether a row was
            // read.
            if ( command.cscIsStartTimerCalled && bMonitoringStarted)
            {
              if ( !(null == _cmdWrapper) )
              {
                if( !(null == _cmdWrapper.cscStmt) )
                {
                  _cmdWrapper.cscStmt.EndTimer(false, _isRead ? 1 : 0);
                }
              }
            }
          }
        }
        catch (Exception monitorexc)
        {
          if ( traceOn)
          {
              DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_Read, 51, DB2TraceFormatIndicators.AString, 0, "Monitoring exception");
          }
          ADP.TraceException(monitorexc);
        }

        if ( Connection != null )
        {
          // Releases the latch only when this call took it, even when the reader was closed or an
          // error was thrown.
          if ( bGotLatch )
          {
            Connection.ReleaseLatchIfConfigured("DB2DataReader.Read");
          }
        }
        if (traceOn) {DB2Trace.PDExit1(DB2PerfDataId.TraceDB2DataReader_Read, (int)rc, scopeID, DB2TraceFormatIndicators.BooleanTrueFalse, 0, _isRead);}
      }
    }

    public override Task<bool> ReadAsync(CancellationToken cancellationToken)
    {
      // Runs Read synchronously and wraps the result in a completed task. A token already
      // cancelled returns a cancelled task without reading, and an exception becomes a faulted
      // task instead of being thrown.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_ReadAsync);}
      Task<bool> task = null;
      if (cancellationToken.IsCancellationRequested)
      {
        task = ADP.CreatedTaskWithCancellation<bool>();
      }
      else
      {
        try
        {

          if (Read())
          {
            task = ADP.TrueTask;
          }
          else
          {
            task = ADP.FalseTask;
          }
        }
        catch (Exception e)
        {
          task = ADP.CreatedTaskWithException<bool>(e);
        }
      }
      if (traceOn) {DB2Trace.PDExit1(DB2PerfDataId.TraceDB2DataReader_ReadAsync, Convert.ToInt32(task.Result), scopeID, DB2TraceFormatIndicators.BooleanTrueFalse, 0, _isRead);}
      return task;
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/NextResult/*' />
    [System.Security.SecuritySafeCritical]
    override public bool NextResult()
    {
      // Moves to the next result. It resets per-result state (rows known, name lookup, metadata,
      // schema, LOB objects), then either drains every result (SingleResult) or steps until a
      // result with columns appears, recording counts from results without rows along the way.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_NextResult);}
      
      Int32 rowCount        = -1;
      Int32 cursorHoldable  = 0;
      Int32 updatable       = 0;

      int num=0;

      DB232.RETCODE rc      = DB232.RETCODE.SUCCESS;

      bool bMonitoringStarted = false;

      try
      {  
        // Reset before the early returns, so even a closed or cancelled reader loses the previous
        // result's row state.
        m_hasRows = -1;
        // Prevent use after close
        if ( IsClosed ) 
        {
          throw DataReaderClosed("NextResult");
        }

        // If the command is canceled, return false, and suppress flag
        if( ! (null == command) )
        {
          if(command.Canceling) 
          {
            return false;
          }
        }
        if ( _noMoreResults )
        {
          return false;
        }

        // No row is current until Read is called on the new result.
        _isRead = false;

        // Clear this _field_ here because very likely in the new result
        // set, the case of field names will be different and this is
        // used to lookup field positions by name
        _fieldNameLookup = null;

        // also need to clear schema and meta data
        metadata = null;
        schemaTable = null;

        try
        {
          if ( !(null == command) && ! command.cscIsStartTimerCalled)
          {
            if ( !(null == _cmdWrapper) )
            {
              if( !(null == _cmdWrapper.cscStmt) )
              {
                _cmdWrapper.cscStmt.StartTimer(false);
                bMonitoringStarted = true;
              }
            }
          }
        }
        catch (Exception monitorexc)
        {
          if ( traceOn)
          {
              DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_NextResult, 21, DB2TraceFormatIndicators.AString, 0, "Monitoring exception");
          }
          ADP.TraceException(monitorexc);
        }
        // LOB objects of the old result are flagged and the array is dropped, because the new
        // result can have a different column count.
        FreeLobObjectsList();
        m_dataWrappers.DisposeLob();

        //
        // if the command behavior is single result, then don't grab the
        // next result set, but set this reader to indicate no more data.
        //
        if ( IsBehavior ( CommandBehavior.SingleResult ) )
        {
          int nMoreResults = 0;
          do
          {
            rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLMoreResults( _stmt );
            if ( rc == DB232.RETCODE.SUCCESS )
            {
              ++nMoreResults;
            }
            else if ( rc == DB232.RETCODE.SQL_NEED_DATA) 
            {
              command.StreamInputParameters ( commandBehavior,
                                              true,
                                              false,
                                              ref rowCount,
                                              ref cursorHoldable,
                                              ref updatable );
              rc = DB232.RETCODE.SUCCESS;
            }
          } while ( rc == DB232.RETCODE.SUCCESS || rc == DB232.RETCODE.SUCCESS_WITH_INFO );
          // If another result followed, the command is marked not prepared so its next run
          // executes again.
          if (nMoreResults > 0)
          {
            command.Prepared = false; // force execute if there is another executedirect.
          }
        } // if it is not single result
        else
        {
          // Old descriptors are cleared before stepping, so a failure leaves no columns from the
          // previous result in place.
          SetDataDescriptors ( System.IntPtr.Zero, System.IntPtr.Zero );

          do 
          {             
            // Each step returns the native result's row count, holdability (used below as the
            // cursor type) and updatability flags.
            rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLMoreResultsADONET( 
              _stmt, 
              (int)( commandBehavior ),
              m_iMaxRows,
              out rowCount,
              out cursorHoldable, 
              out updatable );

            if(rc == DB232.RETCODE.SQL_NEED_DATA)
            {
                command.StreamInputParameters ( commandBehavior,
                                                true,
                                                false,
                                                ref rowCount,
                                                ref cursorHoldable,
                                                ref updatable );
                rc = DB232.RETCODE.SUCCESS;
            }
            if ( rc == DB232.RETCODE.SUCCESS || rc == DB232.RETCODE.SUCCESS_WITH_INFO )
            {
              command.Prepared = false; // force execute if there is another executedirect.

              // Descriptors, the column count the command sees, the wrapper count and the cursor
              // type are all refreshed for each result reached.
              SetDataDescriptors ( CLI_SQLDD_KIND.OUTPUT | CLI_SQLDD_KIND.COLINFO );
              command.ReaderColumnDDInfo = ColumnDDInfo;
              num = FieldCount;
              m_dataWrappers.Length = num;
              m_cursorType = (DB2CursorType)cursorHoldable;
              // Only bit 2 of the updatability output is tested.
              if((updatable & 2) == 2)
              {
                m_updatable = true;
              }
              else
              {
                m_updatable = false;
              }

              // Results without rows report a count; for example counts of 3 and then 2 make
              // RecordsAffected 5.
              if ( rowCount >= 0 )
              {
                UpdateRecordsAffected ( rowCount );
              }
            }
            // num keeps its value from the last successful step, so the loop stops on the first
            // result with columns.
            if (num != 0)
            {
              _isRowReturningResult = true;
            }
            else
            {
              _isRowReturningResult = false;
            }
          } while ( ( rc == DB232.RETCODE.SUCCESS || rc == DB232.RETCODE.SUCCESS_WITH_INFO ) &&
            ! _isRowReturningResult 
          );
        }
        // No further result: the reader is marked finished and false is returned.
        if ( rc == DB232.RETCODE.NO_DATA )
        {
          // no more result sets so turnoff all the flags
          _noMoreResults = true;

          GC.KeepAlive(this);
          return false;
        }

        // The buffer is reset for the cursor type of the result just reached, with skipping only
        // for Keyset, as in the constructor.
        m_dataBuffer.Reset(m_cursorType != DB2CursorType.ForwardOnly ,
                           m_cursorType == DB2CursorType.Keyset ? m_skipDeleted : false );
        
        // Any code other than SUCCESS, including SUCCESS_WITH_INFO, goes to HandleError, except
        // during Dispose(true).
        if (rc != DB232.RETCODE.SUCCESS && !_isDisposing)
        {
          Connection.HandleError ( _stmt, DB232.SQL_HANDLE.STMT, rc);
        }
        // Any row loaded ahead for the old result is discarded.
        m_bFirstRowRetrieved = false;
        GC.KeepAlive(this);
      }
      finally
      {
        try
        {
          if ( ! (null == command) )
          {
            if ( command.cscIsStartTimerCalled && bMonitoringStarted)
            {
              if ( !(null == _cmdWrapper) )
              {
                if( !(null == _cmdWrapper.cscStmt) )
                {
                  _cmdWrapper.cscStmt.EndTimer(false);
                }
              }
            }
          }
        }
        catch (Exception monitorexc)
        {
          if ( traceOn)
          {
              DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_NextResult, 51, DB2TraceFormatIndicators.AString, 0, "Monitoring exception");
          }
          ADP.TraceException(monitorexc);
        }
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_NextResult, (int)rc, scopeID);}
      }
      // True for SUCCESS or SUCCESS_WITH_INFO.
      return (DB232.RETCODE.SUCCESS == rc
            || DB232.RETCODE.SUCCESS_WITH_INFO == rc);
    }

    public override Task<bool> NextResultAsync(CancellationToken cancellationToken)
    {
      // Same synchronous pattern as ReadAsync: a cancelled token gives a cancelled task, and
      // exceptions become a faulted task.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_NextResultAsync);}
      Task<bool> task = null;
      if (cancellationToken.IsCancellationRequested)
      {
        task = ADP.CreatedTaskWithCancellation<bool>();
      }
      else
      {
        try
        {
          if (NextResult())
          {
            task = ADP.TrueTask;
          }
          else
          {
            task = ADP.FalseTask;
          }
        }
        catch (Exception e)
        {
          task = ADP.CreatedTaskWithException<bool>(e);
        }
      }
      if (traceOn) {DB2Trace.PDExit1(DB2PerfDataId.TraceDB2DataReader_NextResultAsync, Convert.ToInt32(task.Result), scopeID, DB2TraceFormatIndicators.BooleanTrueFalse, 0, _isRead);}
      return task;
    }

    internal bool QuerySchemaForKeyInfo
    {
      set
      {
        // Lets callers switch off the catalog key queries that BuildMetaDataInfo would otherwise
        // run for KeyInfo behavior.
        m_bQrySchemaForKeyInfo = value;
      }
    }

    internal MetaData[] MetaData
    {
      get
      {
        // Builds metadata on first access for the current result; NextResult clears it so the next
        // access builds it again.
        if ( metadata == null )
        {
          BuildMetaDataInfo();
        }
        return metadata;
      }
    }

    internal DB2DataDescriptor ColumnDDInfo
    {
      get
      {
        // The raw column-info descriptor, null when the result supplied only an output descriptor.
        return m_colInfoDD;
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/BuildMetaDataInfo/*' />
    [System.Security.SecuritySafeCritical]  // auto-generated
    internal unsafe void BuildMetaDataInfo()
    {
      // Builds one MetaData per column from the column-info descriptor (it throws DataReaderNoData
      // when none exists). With KeyInfo behavior it adds base names and key flags, and uses
      // catalog queries when the descriptor marks no key columns.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_BuildMetaDataInfo);}
      DB2DataDescriptor sqldd = sqlddDefColInfo;
      if ( traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_BuildMetaDataInfo, 10, DB2TraceFormatIndicators.ObjectTrace, 0, sqldd);}
      if ( null == sqldd)
      {
        ADP.TraceException(new Exception("null == sqldd"));
      }
      Int32 numVals  = sqldd.numVals; 
      int   numKeys  = sqldd.NumKeys;
      MetaData[] rgmetadata = new MetaData[numVals];

      Dictionary<string, int> baseTableOrdinalPair;
      // Base tables are gathered only for KeyInfo, keyed by "schema.table" so each table is
      // queried once.
      bool needkeyinfo = IsBehavior ( CommandBehavior.KeyInfo );
      bool needprimarykeyinfo = false;
      if ( needkeyinfo )
      {
        baseTableOrdinalPair = new Dictionary<string, int>();
      }
      else
      {
        baseTableOrdinalPair = null;
      }

      for (Int32 i = 0; i < numVals; i++)
      {
        DDEntry ddEntry = sqldd[ i ];

        DDTypeInfo typeinfo = DB2DataDescriptor.GetDDTypeInfo( ddEntry.DDtype );
        MetaData md = new MetaData();
        md.ordinal    = i;
        md.typemap    = TypeMap.FromDDType( (DDTypes)ddEntry.DDtype, ddEntry.DDlen, Connection );
        
        if (!ddEntry.IsXml)
        {
          md.size       = (int) ddEntry.MaxLength;
        }
        else
        {
          // XML columns report Int32.MaxValue as their size, since they have no fixed maximum
          // length.
          md.size       = Int32.MaxValue;
        }
        // String columns use their maximum length as precision and have no scale.
        if(  typeinfo.DataType == typeof(string) )
        {
          md.precision  = (Int16) ddEntry.MaxLength;
          md.scale      = 0;
        }
        else if ( typeinfo.DB2Type == DB2Type.Decimal )
        {
          // Decimal precision and scale sit in the third and fourth bytes of the DDlen field as
          // laid out in memory, and are read through a pinned pointer.
          fixed( uint* pcol = &ddEntry.DDlen)
          {
            byte* pcolByte = (byte*)pcol;
            md.precision  = *(byte*)( pcolByte + 2 );
            md.scale      = *(byte*)( pcolByte + 3 );
          }
        }
        else if ( typeinfo.DB2Type == DB2Type.DecimalFloat )
        {
          // An 8-byte decimal float gets precision 16; any other length gets 34.
          md.precision = ddEntry.DDlen == 8 ? (Int16)16 : (Int16)34;
        }
        else
        {
          md.precision  = typeinfo.Precision;
          md.scale      = typeinfo.Scale;
        }
        // GeneratedColumn 0 means the column is not generated and 1 that an expression generates
        // it, so any value above 1 (identity or row id) counts as auto-increment. Value 4
        // (identity generated by default) is the one generated kind that stays writable.
        md.isAutoIncrement = ddEntry.GeneratedColumn > 1; // 1 = generated by an expression
        md.isReadOnly     = ddEntry.GeneratedColumn > 0 && 
                            ddEntry.GeneratedColumn != 4;
        // The low bit of the descriptor type marks a nullable column.
        if ( ( ddEntry.DDtype & 1 ) != 0 )
        {
         md.isNullable = true;
        }
        else
        {
         md.isNullable = false;
        }
        md.isLong = typeinfo.IsLong();
        md.isIdentity = ddEntry.IsIdentityColumn;
        if ( IsBehavior( CommandBehavior.KeyInfo ) )
        {
          // When the descriptor knows the base table, its names and key membership are used
          // directly.
          if ( null != ddEntry.BaseTableOrProcName )
          {
            md.baseSchemaName     = ddEntry.Schema;
            md.baseCatalogName    = ddEntry.Catalog;
            md.baseColumnName     = ddEntry.BaseColumnName;
            md.baseTableName      = ddEntry.BaseTableOrProcName;
            if (ddEntry.KeyMember)
            {
              needprimarykeyinfo = true;
              md.isKeyColumn      = true;
              // A column is marked unique here only when the descriptor reports key type 2 or the
              // key has a single column.
              if ( sqldd.KeyType == 2 || numKeys == 1 )  // 2 is unique key and numKeys == 1 is also unique
              {
                md.isUnique = true;  // single key column
              }
            }
          }
          else
          {
            // GetColAttribute throws an exception instead of returning false
            // look at impl -- bug #12168 -- ignore on failure
            md.baseSchemaName = GetColAttributeStr ( i, DB232.SQL_DESC.COLUMN_OWNER_NAME, DB232.HANDLER.IGNORE );
            md.baseCatalogName = GetColAttributeStr ( i, DB232.SQL_DESC.COLUMN_CATALOG_NAME, DB232.HANDLER.IGNORE );
            md.baseTableName = GetColAttributeStr ( i, DB232.SQL_DESC.BASE_TABLE_NAME, DB232.HANDLER.IGNORE );
            md.baseColumnName = GetColAttributeStr (i, DB232.SQL_DESC.BASE_COLUMN_NAME, DB232.HANDLER.IGNORE );
          }
          // Quoted names are unwrapped: a stored "\"ORDERS\"" becomes ORDERS.
          if ( null != md.baseColumnName )
          {
            if (md.baseColumnName[0] == '"' && md.baseColumnName[md.baseColumnName.Length -1] == '"' )
            {
               md.baseColumnName = md.baseColumnName.Substring(1, md.baseColumnName.Length - 2);
            }
          }
          if ( null != md.baseTableName )
          {
            // PK name for SYSIBM.SYSCOLUMDS is returned with quotes when select with label.
            if (md.baseTableName[0] == '"' && md.baseTableName[md.baseTableName.Length -1] == '"' )
            {
               md.baseTableName = md.baseTableName.Substring(1, md.baseTableName.Length - 2);
            }

            // With no schema name this key becomes ".ORDERS"; only the first ordinal seen for each
            // key is stored.
            string baseTableName = md.baseSchemaName + "." + md.baseTableName;
            if ( null != baseTableOrdinalPair && ! baseTableOrdinalPair.ContainsKey(baseTableName) )
            {
              baseTableOrdinalPair.Add ( baseTableName, i);
            }
          }
        } // if needkeyinfo
        md.optLock = ddEntry.OptLock;
        // For opt-lock values 1 and 2 the column is forced nullable, read-only, not auto-increment
        // and not unique, whatever the descriptor said.
        if (md.optLock == 1 || md.optLock == 2)
        {
          md.isNullable = true;
          md.isAutoIncrement = false;
          md.isReadOnly = true;
          md.isUnique   = false;
        }

        rgmetadata[i] = md;
      }
      
      // Stored before the catalog lookups, because RetrieveKeyInfo and GetOrdinalFromBaseColName
      // read the field.
      metadata = rgmetadata;

      // Catalog queries run only when KeyInfo was requested, the descriptor marked no key column,
      // and the lookup has not been switched off.
      if ( needkeyinfo && ! needprimarykeyinfo && m_bQrySchemaForKeyInfo)
      {
        if ( null != baseTableOrdinalPair && baseTableOrdinalPair.Count > 0 )
        {
          IDictionaryEnumerator baseTableOrdinalPairs = ( IDictionaryEnumerator ) baseTableOrdinalPair.GetEnumerator();
          // One key lookup per distinct base table, using the schema and table of the first column
          // from that table.
          while ( baseTableOrdinalPairs.MoveNext() )
          {
            RetrieveKeyInfo( needkeyinfo, rgmetadata[( int ) baseTableOrdinalPairs.Value].baseSchemaName,  rgmetadata[(int)baseTableOrdinalPairs.Value].baseTableName);
          }
        }
        else
        {
          //
          // if metadata doesn't have basetablenames or ordinals because the metadata didn't exist
          // then extract the table name from the command text.
          //
          // rgmetadata was empty fill it with those table names
          //
          string tabname = GetTableNameFromCommandText(); 
          if ( !String.IsNullOrEmpty(tabname))
          {
            if ( traceOn)
            {
              DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_BuildMetaDataInfo, 200, DB2TraceFormatIndicators.AString, 0, tabname);
            }
            SetBaseTableNames( tabname );
            RetrieveKeyInfo( needkeyinfo, null, tabname );
          }
        }
      }

      if ( traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_BuildMetaDataInfo, 0, scopeID);}
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/DB2Meta_NewSchemaTable/*' />
    private DataTable NewSchemaTable()
    {
      // The column names added here must match the lookups in GetSchemaTable; the table starts
      // with capacity for one row per field.
      DataTable	dataTable = new DataTable("SchemaTable");
      dataTable.MinimumCapacity = FieldCount;
      DataColumnCollection dataColumns		       = dataTable.Columns;
      dataColumns.Add( new DataColumn( "ColumnName",         typeof( System.String )  ) );
      dataColumns.Add( new DataColumn( "ColumnOrdinal", typeof( System.Int32 )  ) );
      dataColumns.Add( new DataColumn( "ColumnSize",    typeof( System.Int32 )  ) );
      dataColumns.Add( new DataColumn( "NumericPrecision",   typeof( System.Int16 )  ) );
      dataColumns.Add( new DataColumn( "NumericScale",       typeof( System.Int16 )  ) );
      dataColumns.Add( new DataColumn( "DataType",           typeof( System.Object ) ) );
      dataColumns.Add( new DataColumn( "ProviderType",  typeof( System.Int32 )  ) );
      dataColumns.Add( new DataColumn( "IsLong",        typeof( System.Boolean )) );
      dataColumns.Add( new DataColumn( "AllowDBNull",   typeof( System.Boolean )) );
      dataColumns.Add( new DataColumn( "IsReadOnly",    typeof( System.Boolean )) );
      dataColumns.Add( new DataColumn( "IsRowVersion",  typeof( System.Boolean )) );
      dataColumns.Add( new DataColumn( "IsUnique",      typeof( System.Boolean )) );
      dataColumns.Add( new DataColumn( "IsKey",         typeof( System.Boolean )) );
      dataColumns.Add( new DataColumn( "IsAutoIncrement", typeof( System.Boolean )) );
      dataColumns.Add( new DataColumn( "BaseSchemaName", typeof( System.String )  ) );
      dataColumns.Add( new DataColumn( "BaseCatalogName", typeof( System.String )  ) );
      dataColumns.Add( new DataColumn( "BaseTableName",      typeof( System.String )  ) );
      dataColumns.Add( new DataColumn( "BaseColumnName",     typeof( System.String )  ) );
      dataColumns.Add( new DataColumn( "OptLock",       typeof( System.Byte )   ) );
      return dataTable;
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetSchemaTable/*' />
    override public DataTable GetSchemaTable()
    {
      // Builds the schema table for the current result once and caches it until NextResult or
      // Dispose. It returns null when results are exhausted or the result has no columns.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_GetSchemaTable);}
      if ( IsClosed ) 
      {
          throw DataReaderClosed("GetSchemaTable");
      }

      if( _noMoreResults )
      {
          return null;
      }

      if ( m_sqlddPrefOutput == null || m_sqlddPrefOutput.numVals == 0)
      {  // no columns
          return null;
      }

      // if it exists already
      if ( null != schemaTable )
      {
          return schemaTable;
      }
      
      DataTable dataTable  = NewSchemaTable();

      // Metadata is built if no earlier call built it.
      if (null == metadata)
      {
          BuildMetaDataInfo();
      }

      DataColumn colName          = dataTable.Columns["ColumnName"];
      DataColumn colOrdinal       = dataTable.Columns["ColumnOrdinal"];
      DataColumn colSize          = dataTable.Columns["ColumnSize"];
      DataColumn colPrecision     = dataTable.Columns["NumericPrecision"];
      DataColumn colScale         = dataTable.Columns["NumericScale"];
      DataColumn colDataType      = dataTable.Columns["DataType"];
      DataColumn colProviderType  = dataTable.Columns["ProviderType"];
      DataColumn colIsLong        = dataTable.Columns["IsLong"];
      DataColumn colAllowDBNull   = dataTable.Columns["AllowDBNull"];
      DataColumn colIsReadOnly    = dataTable.Columns["IsReadOnly"];
      DataColumn colIsRowVersion  = dataTable.Columns["IsRowVersion"];
      DataColumn colIsUnique      = dataTable.Columns["IsUnique"];
      DataColumn colIsKey         = dataTable.Columns["IsKey"];
      DataColumn colIsAutoIncrement = dataTable.Columns["IsAutoIncrement"];

      DataColumn colBaseSchemaName = dataTable.Columns["BaseSchemaName"];
      DataColumn colBaseCatalogName = dataTable.Columns["BaseCatalogName"];
      DataColumn colBaseTableName = dataTable.Columns["BaseTableName"];
      DataColumn colBaseColumnName = dataTable.Columns["BaseColumnName"];
      DataColumn colOptLock = dataTable.Columns["OptLock"];
      Int32 numColumns = FieldCount;
      if ( traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_GetSchemaTable, 10, DB2TraceFormatIndicators.Int32Decimal, 0, numColumns);}
      for (Int32 i = 0; i < numColumns; i++)
      {
        DataRow		     row		= dataTable.NewRow();

        MetaData md = metadata[i];

        row[colName]			      = GetName(i);
        row[colOrdinal]			    = i;
        row[colSize]			      = md.size;
        row[colPrecision]		    = md.precision;
        row[colScale]			      = md.scale;
        // Overridden columns report the overriding .NET type; an unsupported override throws
        // InvalidOperation.
        if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
        {
          switch (OverrideColumnReturnTypes[i])
          {
            case TypeCode.Boolean:
              row[colDataType]      = typeof(Boolean);
              break;
            case TypeCode.String:
              row[colDataType]      = typeof(String);
              break;
            case TypeCode.Byte:
              row[colDataType]      = typeof(Byte);
              break;
            default:
              if (traceOn) { DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_GetSchemaTable, 11, DB2TraceFormatIndicators.Int32Decimal, 0, i); }
              throw ADP.InvalidOperation();
          }
        }
        else
        {
          row[colDataType]      = md.typemap._type;
        }
        row[colProviderType]  = md.typemap._db2Type;
        row[colIsLong]		    = md.isLong;
        row[colAllowDBNull]	  = md.isNullable;


        //Bug#18959: when the column is high precision column LOB, BLOB, CLOB, DBCLOB, XML and strict truncation, return read only to true,
        if (sqlddDefOutput[i].IsHighPrecisionType
            && command.eFitHighPrecisionType == CS_FitHighPrecisionType.WithTruncate)
        {
          row[colIsReadOnly] = true;                      
        }
        else
        {                  
          row[colIsReadOnly] = md.isReadOnly;           
        }


        row[colIsRowVersion]  = md.isRowVersion;
        row[colIsUnique]		  = md.isUnique;
        row[colIsKey]		      = md.isKeyColumn;
        row[colIsAutoIncrement]  = md.isAutoIncrement;

        row[colBaseSchemaName] = md.baseSchemaName;
        row[colBaseCatalogName] = md.baseCatalogName;
        row[colBaseTableName] = md.baseTableName;
        row[colBaseColumnName] = md.baseColumnName;
        row[colOptLock] = md.optLock;

        dataTable.Rows.Add ( row );
        // Each row is accepted at once, so the returned table carries no pending changes.
        row.AcceptChanges();
      }
      schemaTable = dataTable;
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetSchemaTable, 0, scopeID);}
      return dataTable;
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/RetrieveKeyInfo/*' />
    [System.Security.SecuritySafeCritical]  // auto-generated
    internal void RetrieveKeyInfo( bool needkeyinfo, string schemaName, string tableName )
    {
      // Marks key and row-version columns through catalog calls on the key-info statement. The
      // do/while(false) lets a zero statement handle leave through break.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){ DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_RetrieveKeyInfo);}
      DB232.RETCODE rc;
      DB232.RETCODE rc2;
      
      do
      {

        if ( IntPtr.Zero == _keyinfostmt)
        {
          break;
        }

        Int32 dataLength;
        String value;
        int nKeyCols = 0;
        if ( traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_RetrieveKeyInfo, 10, DB2TraceFormatIndicators.Int32Decimal, 0, _buffer.Length);}
        // The shared buffer holds the column name in its first 256 bytes and the name's length
        // indicator at offset 256.
        if ( _buffer.Length < 264 )
        {
          ADP.TraceException ( new Exception ( "Native buffer to small (_buffer.Length < 256)" ) );
        }
        IntPtr pColName = _buffer.Ptr;
        IntPtr pCbColName = ADP.IntPtrOffset ( _buffer.Ptr, 256 );
        bool resultOk = true;
        if (needkeyinfo) 
        { 
          // Get the Primary Key from SQLPrimaryKeys
          rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPrimaryKeysW
          (
            _keyinfostmt,
            null,
            0,
            schemaName,
            -3,           // SQL_NTS
            tableName,
            -3
          );

          // A successful primary-key query is read row by row; every key column name is mapped
          // back to a result ordinal.
          if ( rc == DB232.RETCODE.SUCCESS || rc == DB232.RETCODE.SUCCESS_WITH_INFO) // we piggy back on this statement for columns marked 
          // not null unique indexes downstairs after the unique statistics call.
          {
            // Starts at -1 for each slot and is filled in fetch order, one slot per key column
            // found.
            int[] ordinalPos = new int[FieldCount];
            int j = 0;
            for ( ; j < FieldCount; j++ )
            {
              ordinalPos[j] = -1;
            }
            Marshal.WriteInt16( pColName, (short)0);
            rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLBindCol(
                _keyinfostmt, 
                (short)DB2CatalogColumns.pkCOLUMN_NAME, 
                // the enum ColumnAttributes.BASE_COLUMN_NAME is the column index in PK/FK/Unique
                // result sets not the metdata returned by SQLColAttribute.
                (short)DB232.SQL_C.TCHAR, 
                pColName, 
                256,
                pCbColName 
            );

            while ( 0 == (short)UnsafeNativeMethods.DB232.SQLFetch ( _keyinfostmt ) )
            {
              dataLength = Marshal.ReadInt32(pCbColName);
              // The length is in bytes and halved for UTF-16 characters.
              value = Marshal.PtrToStringUni( pColName, dataLength / 2);
              nKeyCols++;

              int ordinal = -1;
              try 
              {
                // pass in for matching the table name, bug #13239-- metadata will not contain the 
                // true base column name because a column with the same base column name from a different
                // table could be chosen and that would screw up delete and update-pessimistic locking
                // so pass in the base table name sensitive native protocol can also pass in the owner
                // for true correctness, this is ommitted for now.
                ordinal = GetOrdinalFromBaseColName(value, tableName);
                // support multi columned base tables. 12453
                ordinalPos[ nKeyCols - 1] = ordinal;
              }
              catch
              {
                // An unresolvable key column means the key is not marked at all.
                resultOk = false;
              }
              if ( ! ( ordinal == -1 ))
              {
                MetaData md = metadata[ordinal];
                if ( null == md.baseTableName )
                {
                  md.baseTableName = tableName;
                }
                if ( null == md.baseColumnName )
                {
                  md.baseColumnName = value;
                }

              }
            } 
            // All key columns are marked; a one-column key is also unique. A key on (ID) makes ID
            // unique, while a key on (A, B) marks both as key and neither as unique.
            if ( resultOk ) 
            {
              j = 0;
              for ( ; j < nKeyCols; j++ )
              {
                MetaData md = metadata[ordinalPos[j]];
                  md.isKeyColumn = true;
                  if ( nKeyCols == 1)
                  {
                    md.isUnique   = true;
                  }
              }
            }

            
            UnsafeNativeMethods.DB232.SQLFreeStmt( _keyinfostmt, (short)DB232.QUERYOPTION.UNBIND ) ;
          }
          // No primary key found: the open catalog result is closed, and unique indexes are
          // searched through statistics instead.
          if (nKeyCols == 0)
          {
            UnsafeNativeMethods.DB232.SQLMoreResults (_keyinfostmt ); 
            RetrieveKeyInfoFromStatistics(schemaName, tableName );
          }
          // The catalog result is closed before the next catalog call reuses the same statement.
          UnsafeNativeMethods.DB232.SQLMoreResults (_keyinfostmt ); // need to do this because RetrieveKeyInfoFromStatistics does
          // a few statements now dependant on the result of the antecedent query and we have 
          // to make sure that query is closed.
        }

        // Get the time stamp column from SQLSpecialColumns
        rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSpecialColumnsW (
            _keyinfostmt, 
            (short)DB2CatalogColumns.SQL_ROWVER, 
            null, 
            0,
            schemaName,
            -3,           // SQL_NTS
            tableName,
            -3,
            (short)DB2CatalogColumns.SQL_SCOPE_SESSION, 
            (short)0 );

        // Row-version columns are matched by name only, without a table check, and gain a base
        // column name when they had none.
        if ( rc == DB232.RETCODE.SUCCESS || rc == DB232.RETCODE.SUCCESS_WITH_INFO )
        {
            Marshal.WriteInt16( pColName, (short)0);
            rc2 = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLBindCol(
                _keyinfostmt, 
                (short)DB2CatalogColumns.SCCOLUMN_NAME, 
                (short)DB232.SQL_C.TCHAR, 
                pColName, 
                256,
                pCbColName
            );

            while ( 0 == (short)UnsafeNativeMethods.DB232.SQLFetch ( _keyinfostmt ) )
            {
              dataLength = Marshal.ReadInt32(pCbColName);
              value = Marshal.PtrToStringUni( pColName, dataLength / 2);


              int ordinal = -1;
              try
              {
                ordinal = GetOrdinalFromBaseColName( value );
              }
              catch
              {
              }
              if ( ! ( ordinal == -1 ))
              {
                metadata[ordinal].isRowVersion = true;
                if ( null == metadata[ordinal].baseColumnName )
                {
                  metadata[ordinal].baseColumnName = value;
                }
              }
            }
            UnsafeNativeMethods.DB232.SQLFreeStmt( _keyinfostmt, (short)DB232.QUERYOPTION.UNBIND ) ;
            rc2 = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLMoreResults (_keyinfostmt );
        }
        GC.KeepAlive(this);
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_RetrieveKeyInfo, 0, scopeID);}
      } while (false);
    }
  
    // SQLStatistics element indexes -- what one would be looking for by calling SQLDescribeCol
    private enum CatIndex
    {
      /// <summary>
      /// 1-based column positions in the SQLStatistics result set, used for SQLBindCol: INDEX_NAME
      /// is 6, ORDINAL_POSITION is 8 and COLUMN_NAME is 9.
      /// </summary>
      TABLE_QUALIFIER = 1,
      TABLE_OWNER,
      TABLE_NAME,
      NON_UNIQUE,
      INDEX_QUALIFIER,
      INDEX_NAME,
      TYPE,
      ORDINAL_POSITION,
      COLUMN_NAME,
      ASC_OR_DESC,
      CARDINALITY,
      PAGES,
      FILTER_CONDITION
    }; // enum CatIndex

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/DB2Meta_RetrieveKeyInfoFromStatistics/*' />
    [System.Security.SecuritySafeCritical]  // auto-generated
    internal void RetrieveKeyInfoFromStatistics ( string schemaName, string tableName )
    {
      // Picks the unique index with the fewest columns whose columns all appear in the result,
      // marks them as key columns, and fills missing base names. At most 16 columns per index are
      // tracked.
      DB232.RETCODE rc;
      String currentIndexName = String.Empty;
      String indexName = String.Empty;
      String columnName = String.Empty;
      int [] ordinalList = new int [ 16 ];
      int [] primKeyOrdinalList = new int [ 16 ];
      string [] columnNameList = new string [ 16 ];
      string [] primKeyColumnNameList = new string [ 16 ];
      int nPrimKeysFound        = 0;
      int nKeysFound            = 0;
      rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLStatisticsW (
            _keyinfostmt, 
            null, 
            0,
            schemaName,
            -3,
            tableName,
            -3,
            (short) DB2CatalogColumns.SQL_INDEX_UNIQUE, 
            (short) DB2CatalogColumns.SQL_ENSURE
      );
      // On failure the query is retried with the name after its last dot, so "ADMIN.ORDERS"
      // becomes ORDERS; a name without a dot stops the retry.
      if ( !(DB232.RETCODE.SUCCESS == rc) )
      {
        // for friendlier protocols that handle the owner/schema
        tableName = GetTableNameFromQualifiedName(tableName);
        if (null != tableName)
        {
          rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLStatisticsW (
            _keyinfostmt,
            null,
            0,
            schemaName,
            -3,
            tableName,
            -3,
            (short) DB2CatalogColumns.SQL_INDEX_UNIQUE, 
            (short) DB2CatalogColumns.SQL_ENSURE
            );

        }
        if ( !(DB232.RETCODE.SUCCESS == rc) )
        {
          GC.KeepAlive(this);
          return;
        } 
      }

            
      // Buffer layout: column name at 0, index name at 256, position at 512, index-name length at
      // 520, position indicator at 528 and column-name length at 536.
      if ( _buffer.Length < 544 )    
      {
        ADP.TraceException ( new Exception ( "Native buffer to small (_buffer.Length < 544)" ) );
      }
      // Get SQLStatistics for the table
      IntPtr pcolumnName = ( IntPtr ) _buffer.Ptr;
      IntPtr pindexName = ( IntPtr ) ADP.IntPtrOffset ( _buffer.Ptr, 256 );
      IntPtr pordinal = ( IntPtr ) ADP.IntPtrOffset ( _buffer.Ptr, 512 );
      IntPtr pindexNameLen = ( IntPtr ) ADP.IntPtrOffset ( _buffer.Ptr, 520 );
      IntPtr pordinalInd = ( IntPtr ) ADP.IntPtrOffset ( _buffer.Ptr, 528 );
      IntPtr pcolumnNameLen = ( IntPtr ) ADP.IntPtrOffset ( _buffer.Ptr, 536 );

      Marshal.WriteInt16(pindexName, (short)0);
      rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLBindCol(
                  _keyinfostmt, 
                  (short)CatIndex.INDEX_NAME, 
                  (short)DB232.SQL_C.TCHAR, 
                  pindexName, 
                  256,
                  pindexNameLen );
      // The position within the index is bound as a signed 16-bit integer.
      rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLBindCol(
                  _keyinfostmt,
                  (short)CatIndex.ORDINAL_POSITION, 
                  (short)-15,   // SQL_C_SSHORT
                  pordinal, 
                  4,
                  pordinalInd
        );

      Marshal.WriteInt16 ( pordinal , (short)0 );
      rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLBindCol(
        _keyinfostmt,
        (short)CatIndex.COLUMN_NAME, 
        (short)DB232.SQL_C.TCHAR, 
        pcolumnName,
        256,
        pcolumnNameLen
      );
      int indexNameLength;
      int columnNumber;
      bool ordinalFound = true;    
      while ( 0 == UnsafeNativeMethods.DB232.SQLFetch ( _keyinfostmt ) )
      {
        indexNameLength = Marshal.ReadInt32(pindexNameLen);
        // Rows without an index name are skipped.
        if ( indexNameLength == -1 )   // SQL_NULL_DATA
        {
          continue;
        }
        columnName = Marshal.PtrToStringUni( pcolumnName, Marshal.ReadInt32(pcolumnNameLen) / 2);
        indexName = Marshal.PtrToStringUni( pindexName, indexNameLength / 2 );
        columnNumber = Marshal.ReadInt16 ( pordinal );

        // A row continues the current index only when the index name matches and its position is
        // the next one expected.
        if ( SameIndexColumn ( currentIndexName, indexName, columnNumber, nKeysFound ) )
        { 
          if ( ordinalFound )
          {
            // Once a column of the current index cannot be found in the result, the rest of that
            // index's rows are ignored.
            columnNumber = -1;
            try
            {
              // pass in for matching the table name, bug #13239-- metadata will not contain the 
              // true base column name because a column with the same base column name from a different
              // table could be chosen and that would screw up delete and update-pessimistic locking
              // so pass in the base table name sensitive native protocol can also pass in the owner
              // for true correctness, this is ommitted for now.
              columnNumber = GetOrdinalFromBaseColName( columnName, tableName );
            }
            catch
            {
            }
            if ( columnNumber == -1)
            {
              ordinalFound = false;
            }
            else
            {
              // A seventeenth column abandons the index.
              if ( nKeysFound < 16 )
              {
                columnNameList[nKeysFound] = columnName;
                ordinalList[nKeysFound++] = columnNumber;
              }
              else
              {
                ordinalFound = false;
              }
            }
          } 
        }
        else
        {
          // new index: keep the previous index if all of its columns were found in the select list
          if ( ordinalFound && nKeysFound > 0 )
          {
            if ( nPrimKeysFound == 0 || 
                 nPrimKeysFound > nKeysFound
            )
            {
              nPrimKeysFound = nKeysFound;
              for ( int c = 0; c < nKeysFound; c++ )
              {
                primKeyOrdinalList[c] = ordinalList[c];
                primKeyColumnNameList[c] = columnNameList[c];
              }
            }
          }
          // Starts tracking the new index from this row's column. For example, with IX1 on (A, B)
          // and IX2 on (C), IX1 is recorded with 2 columns, then IX2 replaces it with 1.
          nKeysFound  = 0;
          currentIndexName = indexName;
          ordinalFound = true;
          columnNumber = -1;
          try
          {
            columnNumber = GetOrdinalFromBaseColName( columnName, tableName );
          }
          catch
          {
          }
          
          if ( columnNumber == -1)
          {
            ordinalFound = false;
          }
          else
          {
            columnNameList[nKeysFound] = columnName;
            ordinalList[nKeysFound++] = columnNumber;
          }
        }
      }
      // case where index found with all the first columns of the index in the base
      // tables select list.
      if ( ordinalFound && nKeysFound > 0 )
      {
        if ( nPrimKeysFound == 0 || 
             nPrimKeysFound > nKeysFound
        )
        {
          nPrimKeysFound = nKeysFound;
          for ( int i = 0; i < nKeysFound; i++ )
          {
            primKeyOrdinalList[i] = ordinalList[i];
            primKeyColumnNameList[i] = columnNameList[i];
          }
        }
      }
      if ( nPrimKeysFound != 0 ) 
      {
        for ( int i = 0; i < (int)nPrimKeysFound; i++ )
        {
          MetaData md = metadata[primKeyOrdinalList[i]];
          // A single nullable column is not marked as a key but is still marked unique; columns of
          // a multi-column index are always marked as keys.
          if ( !md.isNullable || nPrimKeysFound > 1 )
          {
            md.isKeyColumn = true;
          }          
          if ( nPrimKeysFound == 1 )
          {
            md.isUnique   = true;
          } 
          if ( null == md.baseTableName)
          {
            md.baseTableName = tableName;
          }
          if ( null == md.baseColumnName )
          {
            md.baseColumnName = primKeyColumnNameList[i];
          }
        }
      }
      // Bindings are removed so the next catalog call on this statement starts without them.
      UnsafeNativeMethods.DB232.SQLFreeStmt( _keyinfostmt, (short)DB232.QUERYOPTION.UNBIND ) ;
      GC.KeepAlive(this);
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/DB2Meta_GetTableNameFromCommandText/*' />
    internal string GetTableNameFromCommandText () 
    {
      // Guesses the table name from the command text. TableDirect text is used as it is; otherwise
      // a keyword is located and the next token is read as the name. Null is returned when there
      // is no command, the text is empty, or no keyword applies.
      if ( null == command)
      {
        return null;
      }
      if ( CommandType.TableDirect == command.CommandType )
      {
        return command.CommandText;
      }
      string stmtstr = command.CommandText;
      if ( stmtstr.Length == 0)
      {
        return null;
      }
      string retststr;
      //the stmt.CurrentPosition is reset in FindTokenIndex
      CStringTokenizer stmt = new CStringTokenizer();
      stmt.Statement = stmtstr;
      int position;
      // SELECT statements take the token after FROM; other texts that contain SELECT also look for
      // FROM.
      if ( stmt.StartsWith ( "select", true ))
      {
        position = stmt.FindTokenIndex("from", true);
      }
      else
      {
        position = stmt.FindTokenIndex("select", true );
        if ( ! ( -1 == position ) )
        {
          position = stmt.FindTokenIndex("from", true );
        }
        else
        {
          // INSERT uses the token after INTO, UPDATE the token at the tokenizer's current
          // position, and DELETE the token after FROM.
          if ( stmt.StartsWith ( "insert", true ) )
          {
            position = stmt.FindTokenIndex("into", true );
          }
          else if ( stmt.StartsWith ( "update", true ) )
          {
            position = stmt.CurrentPosition;
          }
          else if( stmt.StartsWith ( "delete", true ) )
          {
            position = stmt.FindTokenIndex("from", true );
          }
          else
          {
            position = -1;
          }
        }
      }
      if ( -1 == position )
      {
        return null;
      }

      bool allLower = true;
      retststr = stmt.NextToken();
      // An escape clause "{ oj" is stepped over, and case is then left as written.
      if ( retststr == "{" )
      {
        retststr = stmt.NextToken ();
        if ( retststr == "oj" )
        {
          retststr = stmt.NextToken();
        }
        allLower = false;
      }
      // A quoted identifier is rebuilt from the tokens up to the closing quote, with case kept.
      if ( retststr == "\"" )
      {
        string token = stmt.NextToken();
        StringBuilder delimIdent = new StringBuilder();
        while ( null != token && token != "\"" )
        { 
          delimIdent.Append(token);
          token = stmt.NextToken();
        }      
        retststr = delimIdent.ToString();
        allLower = false;
      }
      // Unquoted names are upper-cased invariantly, so "select * from orders" gives ORDERS.
      if ( allLower )
      {
        retststr = retststr.ToUpperInvariant();
      }
      return retststr.ToString();
    }// GetTableNameFromCommandText()

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/DB2Meta_IsSameIndexColumn/*' />
    internal static bool SameIndexColumn ( String currentindexname, String indexname, int ordinal, int ncols )
    {
      // An empty current index name means the first row, which always starts a new index. ("IX1",
      // "IX1", 3, 2) is true, while ("IX1", "IX1", 3, 1) is false.
      if ( currentindexname.Length == 0 )
      {
        return false;
      }
      if ( currentindexname == indexname && ordinal == ncols + 1 )
      {
        return true;
      }
      return false;
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetOrdinalFromBaseColName/*' />
    internal int GetOrdinalFromBaseColName( string columnname )
    {
      // An empty table name lets a column from any base table match.
      return GetOrdinalFromBaseColName( columnname, String.Empty );
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetOrdinalFromBaseColName_2/*' />
    internal int GetOrdinalFromBaseColName( string columnname, string tableName )
    {
      // An empty name returns -1. Otherwise the first column with that base column name wins, also
      // requiring the table to match when one is given; with no match the lookup falls back to the
      // result column name through GetOrdinal.
      if (columnname.Length == 0 )
      {
        return -1;
      }
      if ( null != metadata)
      {
        Int32 numVals = FieldCount;
        for ( int i = 0; i < numVals; i++ )
        { 
          if ( ( null != metadata[i].baseColumnName ) && 
            columnname == metadata[i].baseColumnName )
          {
            if ( tableName.Length != 0 )
            {
              if ( tableName == ( metadata[i].baseTableName ) )
              {
                return i;
              }
            }
            else
            {
              return i;
            }
          }
        }
      }
      return GetOrdinal(columnname);
    } // GetOrdinalFromBaseColName()

    internal void SetBaseTableNames ( string tabname )
    {
      // Only columns without a base table name get the given one.
      int numVals = metadata.Length;
      for ( int i = 0; i < numVals; i++ )
      {
        if ( null == metadata[i].baseTableName )
          metadata[i].baseTableName = tabname;
      }
    }

    internal string GetBaseTableName ( int ordinal )
    {
      // Asking for a base table forces KeyInfo into the behavior for good, so the metadata built
      // here and later includes base names.
      if ( metadata == null )
      {
        commandBehavior |= CommandBehavior.KeyInfo;
        BuildMetaDataInfo();
      }
      if ( metadata != null )
      {
        return metadata[ordinal].baseTableName;
      }
      return null;
    }
    
    internal String GetQuotedQualifiedBaseTableName ( int ordinal )
    {
      // Builds the quoted name: schema ADMIN and table ORDERS give "ADMIN"."ORDERS"; with no
      // schema only "ORDERS" is returned.
      if ( metadata == null )
      {
        commandBehavior |= CommandBehavior.KeyInfo;
        BuildMetaDataInfo();
      }
      if ( metadata != null )
      {
        String schemaName;
        if ( null != metadata[ordinal].baseSchemaName && metadata[ordinal].baseSchemaName.Length != 0 )
        {
          schemaName = String.Format( "\"{0}\".", metadata[ordinal].baseSchemaName );
        }
        else
        {
          schemaName = String.Empty;
        }
        return String.Format ( "{0}\"{1}\"", schemaName, metadata[ordinal].baseTableName );
      }
      return null;
    } // GetQuotedQualifiedBaseTableName()

    internal static string GetTableNameFromQualifiedName ( string QualifiedName )
    {
      // Returns the text after the last dot: "A.B.C" gives C, "X." gives an empty string, and a
      // name without a dot gives null.
      if ( null == QualifiedName || QualifiedName.Length == 0 )
      {
        return null;
      }
      int dotPos = QualifiedName.LastIndexOf ( '.' );
      if ( dotPos != -1 && dotPos < QualifiedName.Length )
      {
        return QualifiedName.Remove ( 0, dotPos + 1 );
      }
      return null;
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/IsClosed/*' />
    override public bool IsClosed
    {
      get
      {
        bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_IsClosed_Get);}
        // A reader materialized by MaterializeDataAndClose reports itself open so its row stays
        // readable.
        bool result = _isClosed && ! m_bIsDb2Record;
        if (traceOn) {DB2Trace.PDExit1(DB2PerfDataId.TraceDB2DataReader_IsClosed_Get, 0, scopeID, DB2TraceFormatIndicators.BooleanTrueFalse, 0, result);}
        return result;
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/DB2Meta_DataReaderClosed/*' />
    internal Exception DataReaderClosed( String method)
    {
        // Statement-style readers get a cursor-closed error; all others get the standard
        // closed-reader error.
        if (!m_isResultSet)
        {
            return ADP.DataReaderClosed(method);
        }
        else
        {
            return ADP.CursorClosed(method);
        }
    }

    // For multiple results, the sizes are cumulative
    internal void UpdateRecordsAffected( int iRecordsAffected )
    {
      // The first count replaces -1, and later counts are added: 3 then 2 gives 5. A negative
      // count is only traced.
      if ( iRecordsAffected <  0 )
      {
        ADP.TraceException ( new Exception ( "iRecordsAffected < 0" ) );
      }
      if ( m_iRecordsAffected == -1 )
      {
        m_iRecordsAffected = iRecordsAffected;
      }
      else
      {
        m_iRecordsAffected += iRecordsAffected;
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/RecordsAffected/*' />
    override public int RecordsAffected
    {
      get
      {
        bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_RecordsAffected_Get);}
        if (traceOn) {DB2Trace.PDExit1(DB2PerfDataId.TraceDB2DataReader_RecordsAffected_Get, 0, scopeID, DB2TraceFormatIndicators.Int32Decimal, 0, m_iRecordsAffected);}
        // Stays -1 when no result reported a count.
        return m_iRecordsAffected;
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/Depth/*' />
    override public int Depth
    {
      get
      {
        bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_Depth_Get);}
        if ( IsClosed ) 
        {
          throw DataReaderClosed("Depth");
        }

        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_Depth_Get, 0, scopeID);}
        // Nesting is not supported, so the depth is always 0 once the closed check passes.
        return 0;
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/FieldCount/*' />
    override public int FieldCount 
    {
      get
      {
        bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_FieldCount_Get);}
        if ( IsClosed ) 
        {
          throw DataReaderClosed("FieldCount");
        }
        // Counted from the preferred output descriptor; a result without descriptors has 0 fields.
        int result = m_sqlddPrefOutput != null ? m_sqlddPrefOutput.numVals : 0;
        if (traceOn) {DB2Trace.PDExit1(DB2PerfDataId.TraceDB2DataReader_FieldCount_Get, 0, scopeID, DB2TraceFormatIndicators.Int32Decimal, 0, result);}
        return result;
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/HasRows/*' />
    override public bool HasRows
    {
      get
      {
        bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; 
        if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_HasRows_Get);}

        Boolean bMonitoringStarted = false;

        bool result = false;
        if ( IsClosed ) 
        {
          throw DataReaderClosed("HasRows");
        }
        // The answer is computed once per result: canceling, exhausted or schema-only readers and
        // results without columns report false without storing anything.
        if ( m_hasRows == -1 ) // initial state
        {
          if ( command != null && command.Canceling || _noMoreResults ||
            IsBehavior ( CommandBehavior.SchemaOnly ) || !_isRowReturningResult )
          {
            return false;
          }
          else
          {
            try
            {
              if ( ! (null == command) )
              {
                if (! command.cscIsStartTimerCalled)
                {
                  if ( !(null == _cmdWrapper) )
                  {
                    if( !(null == _cmdWrapper.cscStmt) )
                    {
                      _cmdWrapper.cscStmt.StartTimer(false);
                      bMonitoringStarted = true;
                    }
                  }
                }
              }
            }
            catch (Exception monitorexc)
            {
              if ( traceOn)
              {
                DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_HasRows_Get, 21, DB2TraceFormatIndicators.AString, 0, "Monitoring exception");
              }
              ADP.TraceException(monitorexc);
            }

            // Forward-only: the first row is loaded now and kept for the next Read through
            // m_bFirstRowRetrieved, so no row is lost.
            if ( m_cursorType == DB2CursorType.ForwardOnly ) 
            {
              if ( m_dataBuffer.Fetch() )
              {
                m_bFirstRowRetrieved = m_dataBuffer.GetRowData(m_dataWrappers, m_dataBuffer.m_outputDD);
              }
              m_hasRows = m_bFirstRowRetrieved ? 1 : 0;
            }
            else
            {
              // Scrollable: moves to the first row to find out, then steps back before it, so the
              // next Read still returns the first row.
              bool isDeleted;
              _isRead = Fetch( FetchDirection.First, 0, out isDeleted);
              m_hasRows = _isRead ? 1 : 0;
              // reset the reader
              _isRead = Fetch(FetchDirection.Previous, 0, out isDeleted);
            }
          }

          try
          {
            if ( ! (null == command) )
            {
              if ( command.cscIsStartTimerCalled && bMonitoringStarted )
              {
                if ( !(null == _cmdWrapper) )
                {
                  if( !(null == _cmdWrapper.cscStmt) )
                  {
                    // Stops the timer only if this call started it, passing the row state found.
                    _cmdWrapper.cscStmt.EndTimer(false, m_hasRows);
                  }
                }
              }
            }
          }
          catch (Exception monitorexc)
          {
            if ( traceOn)
            {
              DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_HasRows_Get, 51, DB2TraceFormatIndicators.AString, 0, "Monitoring exception");
            }
            ADP.TraceException(monitorexc);
          }
        }
        result = m_hasRows > 0;
        if (traceOn) {DB2Trace.PDExit1(DB2PerfDataId.TraceDB2DataReader_HasRows_Get, 0, scopeID, DB2TraceFormatIndicators.BooleanTrueFalse, 0, result);}
        return result;
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/IsBehavior/*' />
    internal Boolean IsBehavior( CommandBehavior behavior )
    {
      // Every bit of the argument must be set: asking for KeyInfo | SchemaOnly is true only when
      // both are present.
      return ( behavior == ( commandBehavior & behavior ) );
    }

    public override object this[int i]
    {
      get
      {
        bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(446891679u, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
        // Same as GetValue, including its closed, no-row and range checks.
        object result = GetValue(i);
        if (traceOn) {DB2Trace.PDExit(446891679u, 0, scopeID);}
        return result;
      }
    }

    public override object this[string value]
    {
      get
      {
        bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(446891680u, DB2TraceFormatIndicators.AString, 0, value);}
        // Resolves the name through GetOrdinal first, so an unknown name fails there.
        object result = GetValue(GetOrdinal(value));
        if (traceOn) {DB2Trace.PDExit(446891680u, 0, scopeID);}
        return result;
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/IsValidRow/*' />
    internal bool IsValidRow
    {
      get
      {
        // True while a row is current.
        return _isRead;
      }
    }

    internal bool IsBOF()
    {
      return m_dataBuffer.IsBOF();
    }

    internal bool MoreResults
    {
      get
      {
        return m_moreResults;
      }
      set
      {
        // Read by Dispose(true) to drain any remaining results before the statement is closed.
        m_moreResults = value;
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/Close/*' />
    public override void Close()
    {
      // Unregisters from the connection if registered, stops monitoring with its final flag,
      // disposes, and marks the reader closed.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_Close);}
      if ( _bNullConnect && !(null == _cmdWrapper) )
      {
        DB2Connection conn = _cmdWrapper._connection;
        conn.DelRsRef ( this );
      }
      try
      {
        if( !(null == _cmdWrapper) )
        {
          if( !(null == _cmdWrapper.cscStmt) )
          {
            _cmdWrapper.cscStmt.EndTimer(true);
          }
        }
      }
      catch (Exception monitorexc)
      {
        if ( traceOn)
        {
            DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_Close, 51, DB2TraceFormatIndicators.AString, 0, "Monitoring exception");
        }
        ADP.TraceException(monitorexc);
      }
      Dispose ( true );
      _isClosed = true;
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_Close, 0, scopeID);}
    }

    // This method is added for the multi tier behavior that DataReader
    // closes the connection when CommandBehavior.CloseConnection is specified
    // even for SP. The connection is closed because the command gets disposed
    // and the reader is then closed, and since CloseConnection was specified for
    // the reader it also ends up closing the connection, without the close event
    // for the connection being sent.

    internal void CloseSP()
    {
      // Clearing the flag first makes Close skip unregistering from the connection.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_CloseSP);}
      _bNullConnect = false;
      Close();
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_CloseSP, 0, scopeID);}
    }

    /// <summary>
    /// When set, Dispose disposes the command after notifying it and drops the reference; it is
    /// cleared so this happens only once.
    /// </summary>
    private bool m_bDisposeCommand;

    // this is for async
    internal void OnTermDisposeCommand()
    {
      // Asks the next Dispose(true) to dispose the owning command as well.
      m_bDisposeCommand = true;
    }

    // explicit interface implementation for GC.SuppressFinalize on dispose
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/IDispose/*' />
    void System.IDisposable.Dispose()
    {
      // Dispose(true) itself marks the reader closed and suppresses finalization.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_System_IDisposable_Dispose);}
      Dispose(true);
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_System_IDisposable_Dispose, 0, scopeID);}
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/Dispose/*' />
    [System.Security.SecuritySafeCritical]  // auto-generated
    protected override void Dispose (bool disposing) 
    {
      // Releases the statement first: stops monitoring, drains or clears results, closes the
      // cursor and notifies the command. It then commits outside a transaction and closes the
      // key-info statement. With disposing true it also notifies the command, possibly closes the
      // connection, and clears all state. The finalizer path (disposing false) only does the
      // native closes.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_Dispose);}
      bool bFreeStmtFailed = false;
      if ( disposing )
      {
        _isDisposing = true;
      }
      try
      {
        // Reader is being disposed of.
        //  Do an internal Close
        Exception ex = null;
        DB232.RETCODE rc;
        if( IntPtr.Zero != _stmt )
        {
          try
          {
            if( !(null == _cmdWrapper) )
            {
              if( !(null == _cmdWrapper.cscStmt) )
              {
                  _cmdWrapper.cscStmt.EndTimer(true);
              }
            }
          }
          catch (Exception monitorexc)
          {
            if ( traceOn)
            {
                DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_Dispose, 51, DB2TraceFormatIndicators.AString, 0, "Monitoring exception");
            }
            ADP.TraceException(monitorexc);
          }
          if ( disposing )
          {
            if ( null != command)
            {
              if (traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_Dispose, 15, DB2TraceFormatIndicators.AString, 0, command._cmdText);}
              // Remaining results are drained through NextResult when flagged; otherwise the
              // descriptors are cleared.
              if (MoreResults) do {} while (NextResult());
              else SetDataDescriptors( IntPtr.Zero, IntPtr.Zero);

              if (!(null == command))
              {
                try
                {
                  // Errors from closing the cursor are recorded through bFreeStmtFailed, so the
                  // catch at the end rethrows instead of reporting them again.
                  UnsafeNativeMethods.DB232.SQLFreeStmt( _stmt, (short)DB232.QUERYOPTION.CLOSE );
                  if (traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_Dispose, 30, DB2TraceFormatIndicators.AString, 0, "SQLFreeStmt came back");}
                }
                catch ( Exception fsexc )
                {
                  // ignore exceptions that would prevent the protocol from being closed since if the
                  // protocol doesn't get closed, its members can't be GC'd.
                  // we want the user to be aware that the exception happened, in case it was more severe,
                  // but not at the expense of leaking the member items.
                  
                  bFreeStmtFailed = true;
                  string method = "DB2DataReader.Dispose("  
                    + disposing + ")  SQLFreeStmt trapped. _stmt="
                    + ((IntPtr)_stmt).ToInt32();
                  DB2ConnPool.HandleUnknownErrors ( method, fsexc, true );
                }

                if (traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_Dispose, 33, DB2TraceFormatIndicators.AString, 0, "About to call command.CloseFromDataReader");}
                // With latching configured, notifying and disposing the command is serialized on
                // _mutexDispose.
                if (_bUseLatch)
                    _mutexDispose.WaitOne(); 
                try
                { 
                  if ( null != command )
                  {
                    command.CloseFromDataReader();
                    if ( m_bDisposeCommand )
                    {
                      command.Dispose();
                      m_bDisposeCommand = false;
                      Command = null;
                    }
                  }
                }
                finally
                {
                  if (_bUseLatch)
                      _mutexDispose.ReleaseMutex();
                }                
                if (traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_Dispose, 34, DB2TraceFormatIndicators.AString, 0, "called command.CloseFromDataReader");}
              }
            }
          }
          _stmt = IntPtr.Zero;
        }
        
        if(IntPtr.Zero != _keyinfostmt)
        {
          if (traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_Dispose, 55, DB2TraceFormatIndicators.Int32Decimal, 0, ((IntPtr)_keyinfostmt).ToInt32());}
          try
          {
            // for 390 autocommit mode some internally executed statements lock the tables
            // next command, so make sure that we endtran before freeing the keyinfostmt
            if (!Connection._dbcWrapper._isInTransaction )
            { 
              // A key-info statement outside a transaction is committed before being freed; a
              // failure is kept in ex as the first error only.
              rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLEndTran ( (short)DB232.SQL_HANDLE.DBC, Connection._dbcWrapper._dbc, (short)DB232.COMMITOPTION.COMMIT );
              if ( disposing && rc != DB232.RETCODE.SUCCESS )
              {
                Exception exc = Connection.HandleErrorNoThrow(Connection._dbcWrapper._dbc,DB232.SQL_HANDLE.DBC,rc);
                ADP.TraceException ( exc );
                if (null == ex)
                {
                  ex = exc;
                }
              }
            }            
            rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLFreeStmt( _keyinfostmt, (short)DB232.QUERYOPTION.CLOSE );
            if (traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_Dispose, 55, DB2TraceFormatIndicators.Int32Decimal, 0, rc);}
            // Close errors are recorded only on the disposing path, and only the first error is
            // kept.
            if ( disposing && DB232.RETCODE.SUCCESS != rc )
            {
              Exception exc = Connection.HandleErrorNoThrow ( _keyinfostmt, DB232.SQL_HANDLE.STMT, rc );
              ADP.TraceException ( exc );
              if ( null == ex )
              {
                ex = exc;
              }
            }
          }
          catch (Exception fsexc)
          {
            // ignore exceptions that would prevent the protocol from being closed since if the
            // protocol doesn't get closed, its members can't be GC'd.
            // we want the user to be aware that the exception happened, in case it was more severe,
            // but not at the expense of leaking the member items.

              bFreeStmtFailed = true;
              string method = "DB2DataReader.Dispose("  
                + disposing + ")  SQLFreeStmt trapped for _keyinfostmt="
                + ((IntPtr)_keyinfostmt).ToInt32();
              DB2ConnPool.HandleUnknownErrors ( method, fsexc, true );
          }
          finally
          {
            // Zeroed in finally, so a failed close is not retried.
            _keyinfostmt = IntPtr.Zero;
          }
        }

        if ( disposing)
        {
          if (traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_Dispose, 81, DB2TraceFormatIndicators.AString, 0, "Closed both stmt and keyinfostmt");}
          // Runs again here; when the block above already disposed the command, Command is null
          // and this is skipped.
          if (!(null == command))
          {
            if (_bUseLatch)
                _mutexDispose.WaitOne(); 
            try
            { 
              if ( null != command )
              {
                command.CloseFromDataReader();
                if ( m_bDisposeCommand )
                {
                  command.Dispose();
                  m_bDisposeCommand = false;
                  Command = null; 
                }
              }
            }
            finally
            {
              if (_bUseLatch)
                  _mutexDispose.ReleaseMutex();
            }                
            
            // CloseConnection behavior invalidates the command's parameter bindings, then closes
            // the connection.
            if ( IsBehavior ( CommandBehavior.CloseConnection) )
            {
              if (traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_Dispose, 91, DB2TraceFormatIndicators.BooleanTrueFalse, 0, Connection != null);}
              command.Parameters.BindingIsValid = false;
              if ( Connection != null )
              {
                Connection.Close();
              }
              else
              {
                ADP.TraceException ( new Exception ( "null cmd connection" ) );
              }
            }
          }
          else
          {
            // With no command, the command wrapper is told to dismiss the statement instead.
            if (null != _cmdWrapper)
            {
              if (traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_Dispose, 92, DB2TraceFormatIndicators.AString, 0, "Closed both stmt and keyinfostmt");}
              _cmdWrapper.DismissStatement(disposing);
            }
          }
          // Clears all per-result and row state, so later calls see a closed reader with no rows
          // and no more results.
          Command = null;
          _isClosed = true;
          metadata = null;
          schemaTable = null;
          m_dataBuffer = null;
          m_dataWrappers = null;

          m_overrideColumnReturnTypes = null;
          m_rowsToSkip = -1;
          m_rowsToLimit = -1;

          _isRead = false;
          m_hasRows = -1;
          _isRowReturningResult = false;
          _noMoreResults = true;
          _fieldNameLookup = null;
          if ( null != _mutexDispose )
          {
            _mutexDispose.Close();
            _mutexDispose = null;
          }
          FreeLobObjectsList();
          
          if ( !(null == ex) && !_isDisposing)
          {
            throw ex;
          }
        }
        _cmdWrapper = null;
        GC.KeepAlive(this);
      }
      catch ( Exception e )
      {
        // A cursor-close failure is rethrown; anything else goes to HandleUnknownErrors.
        if ( bFreeStmtFailed )
        {
          if (traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_Dispose, 201, DB2TraceFormatIndicators.AString, 0, "Closed both stmt and keyinfostmt");}
          throw e;
        }
        string method = "DB2DataReader.Dispose("  
          + disposing + ")" ;
        DB2ConnPool.HandleUnknownErrors ( method, e, true );
      }
      finally
      {
        // Runs on every path, including the finalizer's own call.
        GC.SuppressFinalize(this);
      }
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_Dispose, 0, scopeID);}
    }

    [System.Security.SecuritySafeCritical]
    internal void MaterializeDataAndClose()
    {
      // Reads one row, copies each column's stream into memory, then closes the native statement.
      // m_bIsDb2Record keeps IsClosed false, and _isRead is not cleared, so that row stays
      // readable afterwards.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_MaterializeDataAndClose);}
      Exception ex = null;
      Read();
      // Streams are materialized only when the result had rows.
      if ( HasRows)
      {
        for ( int i = 0; i < m_dataWrappers.Length; i++ )
        {
          m_dataWrappers[i].MaterializeStream();
        }
      }
      m_bIsDb2Record = true;
      // Reader is being disposed of.
      //  Do an internal Close
      if( IntPtr.Zero != _stmt )
      {
        if( !(null == command) )
        {
          UnsafeNativeMethods.DB232.SQLFreeStmt( _stmt, (short)DB232.QUERYOPTION.CLOSE );
          // reset the protocol.active command flag
          command.CloseFromDataReader();
        }
        _stmt = IntPtr.Zero;
      }

      if ( !(null == command) )
      {
        command.CloseFromDataReader();
      }
      else
      {
        if (null != _cmdWrapper)
        {
          _cmdWrapper.DismissStatement(true);
        }
      }

      _isClosed = true;
      metadata = null;
      schemaTable = null;
      m_hasRows = -1;
      _isRowReturningResult = false;
      _noMoreResults = true;
      
      // we've set the close state to avoid nextresult calls from winforms
      // if we kick the reader back out, and if an exception was thrown
      // throw it now.
      if ( ex != null)
      {
        throw ex;
      }
      GC.KeepAlive(this);
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_MaterializeDataAndClose, 0, scopeID);}
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public System.Data.Common.DbDataReader GetData(Int32 i)
    {
      // Nested readers are not supported; every call throws.
      throw ADP.NotSupported();
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDataTypeName/*' />
    override public String GetDataTypeName ( Int32 i )
    {
      // Takes the type name from the output descriptor entry and, for IDS servers, maps it to IDS
      // names. Requires a command and descriptor, and checks the ordinal against the output
      // descriptor's count.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDataTypeName, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      if ( command == null )
      {
        throw ADP.InvalidOperation();

      }
      if (null == m_sqlddPrefOutput)
      {
        throw ADP.InvalidOperation();
      }
      if ( (i < 0) || (i >= m_sqlddPrefOutput.numVals))
      {
        throw new IndexOutOfRangeException();
      }
      String result = DB2DataDescriptor.GetDDTypeInfo(sqlddDefOutput[i].DDtype).TypeName;
      // idt 100079
      if (_bIsIDSServerType)
      {
        // INTEGER identity becomes SERIAL. BIGINT becomes BIGSERIAL for identity where
        // BIGSERIAL_AND_BIGINT is supported, otherwise SERIAL8 for identity or INT8. DOUBLE
        // PRECISION, TIMESTAMP and LONG VARCHAR are renamed.
        switch ( result )
        {
          case "INTEGER": 
            if ( sqlddDefOutput[i].IsIdentityColumn )
            {
              result = "SERIAL";
            }
            break;
          case "BIGINT": 
            if ( _cmdWrapper._connection.ServerSupports( DB2ServerFeatures.BIGSERIAL_AND_BIGINT ) )
            {
              if ( sqlddDefColInfo[i].IsIdentityColumn )
              {
                result = "BIGSERIAL";
              }
            }
            else
            {
              if ( sqlddDefColInfo[i].IsIdentityColumn )
              {
                result = "SERIAL8";
              }
              else
              {
                result = "INT8";
              }
            }
            break;
          case "DOUBLE PRECISION": result = "DOUBLE"; break;
          case "TIMESTAMP": result = "DATETIME YEAR TO FRACTION(5)"; break;
          case "LONG VARCHAR": result = "LVARCHAR"; break;
        }
      }
      if (traceOn) {DB2Trace.PDExit1(DB2PerfDataId.TraceDB2DataReader_GetDataTypeName, 0, scopeID, DB2TraceFormatIndicators.AString, 0, result);}
      return result;
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetEnumerator/*' />
    override public IEnumerator GetEnumerator()
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_GetEnumerator);}
      IEnumerator result = GetEnumeratorInternal();
      if (traceOn) {DB2Trace.PDExit1(DB2PerfDataId.TraceDB2DataReader_GetEnumerator, 0, scopeID, DB2TraceFormatIndicators.AString, 0, result);}
      return result;
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumeratorInternal();
    }

    private IEnumerator GetEnumeratorInternal()
    {
        // The enumerator's second argument makes it close the reader at the end of enumeration
        // when CloseConnection behavior was requested.
        return new DbEnumerator((IDataReader)this, 0 != (CommandBehavior.CloseConnection & commandBehavior));
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetFieldType/*' />
    override public System.Type GetFieldType ( Int32 i )
    {
      // An override reports the overriding .NET type, and an unsupported override throws
      // InvalidOperation; other columns report the descriptor type's .NET type.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetFieldType, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      if ( command == null )
      {
        throw ADP.InvalidOperation();
      }
      if (null == m_sqlddPrefOutput)
      {
        throw ADP.InvalidOperation();
      }
      if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
      {
        throw new IndexOutOfRangeException();
      }
      System.Type result;
      if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
      {
        switch (OverrideColumnReturnTypes[i])
        {
          case TypeCode.Boolean:
            result = typeof(Boolean);
            break;
          case TypeCode.String:
            result = typeof(String);
            break;
          case TypeCode.Byte:
            result = typeof(Byte);
            break;
          default:
            throw ADP.InvalidOperation();
        }
      }
      else
      {
        result = DB2DataDescriptor.GetDDTypeInfo(sqlddDefOutput[i].DDtype).DataType;
      }
      if (traceOn) {DB2Trace.PDExit1(DB2PerfDataId.TraceDB2DataReader_GetFieldType, 0, scopeID, DB2TraceFormatIndicators.AString, 0, result);}
      return result;
    }

    internal DB2Type GetDB2Type(Int32 i)
    {
      // The DB2 type from the output descriptor, with the same descriptor and range checks as
      // GetFieldType but no command check.
      if (null == m_sqlddPrefOutput)
      {
        throw ADP.InvalidOperation();
      }
      if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
      {
        throw new IndexOutOfRangeException();
      }
      DB2Type result = DB2DataDescriptor.GetDDTypeInfo(sqlddDefOutput[i].DDtype).DB2Type;
      return result;
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetName/*' />
    override public String GetName ( Int32 i )
    {
      // Names come from the column-info descriptor, while the range check uses the output
      // descriptor's count.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetName, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      String result = null;
      if ( command == null )
      {
        throw ADP.InvalidOperation();
      }
      if (null == m_sqlddPrefOutput)
      {
        throw ADP.InvalidOperation();
      }
      if ( ( i < 0 ) || ( i >= m_sqlddPrefOutput.numVals ))
      {
        throw new IndexOutOfRangeException();
      }

      // With the connection's expression-name option set, expression columns report an empty name.
      if ( command._connection._bExprNameAsEmptyStr && sqlddDefColInfo[i].IsExpressionColumn )
      {
        result = String.Empty;
      }
      else
      {
        result = sqlddDefColInfo[i].Name;
      }
      if (traceOn) {DB2Trace.PDExit1(DB2PerfDataId.TraceDB2DataReader_GetName, 0, scopeID, DB2TraceFormatIndicators.AString, 0, result);}
      return result;
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetOrdinal/*' />
    /// <remarks>
    ///(datareader[column name] returns the first matched item, so duplicate column names will not work,
    ///bug 9459 -- but implement a lookup here so the loop isn't constantly getting executed.
    ///</remarks>
    override public Int32 GetOrdinal ( String value ) 
    {
      // The name lookup is built on first use for the current result and reused; NextResult and
      // Dispose drop it.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetOrdinal, DB2TraceFormatIndicators.AString, 0, value);}
      if ( command == null )
      {
        throw ADP.DataReaderNoData();
      }
      if (null == _fieldNameLookup)
      {
        if (null == m_sqlddPrefOutput)
        {
          throw ADP.DataReaderNoData();
        }
        _fieldNameLookup = new FieldNameLookup((IDataReader)this, -1);
      }
      Int32 result = _fieldNameLookup.GetOrdinal(value);
      if (traceOn) {DB2Trace.PDExit1(DB2PerfDataId.TraceDB2DataReader_GetOrdinal, 0, scopeID, DB2TraceFormatIndicators.Int32Decimal, 0, result);}
      return result;
    }

    internal Int32 GetOrdinalNoThrow(String value)
    {
      // Builds the lookup without the command and descriptor checks, and uses IndexOf rather than
      // GetOrdinal.
      if (null == _fieldNameLookup)
      {
        _fieldNameLookup = new FieldNameLookup((IDataReader)this, -1);
      }
      return _fieldNameLookup.IndexOf(value);
    }

    #region Get methods

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetValue/*' />
    override public Object GetValue ( Int32 i )
    {
      // Returns the current row's value for a column, applying any override conversion; it takes
      // the connection latch when configured and releases it in finally.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetValue, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      bool bGotLatch = false;
      try
      {
        if ( _bUseLatch && Connection != null )
        {
          Connection.GetLatchIfConfigured ( "DB2DataReader._getValue");
          bGotLatch = true;
        }
        if ( _isRead ) 
        {
          if (i < 0 || i >= m_sqlddPrefOutput.numVals)
            throw new IndexOutOfRangeException();
          try
          {
            // Overridden columns check DBNull first, so the conversions never receive a null
            // value.
            if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
            {
              switch (OverrideColumnReturnTypes[i])
              {
                case TypeCode.Boolean:
                  if (m_dataWrappers[i].DBNull)
                  {
                    return DBNull.Value;
                  }
                  return Convert.ToBoolean(m_dataWrappers[i].GetValue());
                case TypeCode.String:
                  if (m_dataWrappers[i].DBNull)
                  {
                    return DBNull.Value;
                  }
                  else
                  {
                    return GetString(i, "GetDB2String");
                  }
                case TypeCode.Byte:
                  if (m_dataWrappers[i].DBNull)
                  {
                    return DBNull.Value;
                  }
                  else
                  {
                    return Convert.ToByte(m_dataWrappers[i].GetValue());
                  }
                default:
                  throw ADP.InvalidCast();
              }
            }
            return m_dataWrappers[i].GetValue();
          }
          catch (InvalidOperationException invopex)
          { // changed InvalidOperationException text to no more data or null thrown
            // With CacheDataExceptionAsNull on, a no-more-data error gives null (not DBNull); all
            // other invalid-operation errors are rethrown.
            if (m_bCacheDataExceptionAsNull && invopex.Message != null && invopex.Message.StartsWith(Res.GetString("DB2_NoMoreData")) )
            {
              if (traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_GetValue, 10, DB2TraceFormatIndicators.AString, 0, "PROBE ONLY");}
              return null; 
            }
            else
            {
              if (traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_GetValue, 20, DB2TraceFormatIndicators.AString, 0, "PROBE ONLY");}
              throw invopex;
            }
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if ( ! (Connection == null) )
        {
          if ( bGotLatch )
          {
            Connection.ReleaseLatchIfConfigured ( "DB2DataReader._getValue");
          }
        }
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetValue, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetValue/*' />
    internal void SetValue ( Int32 i, Object value )
    {
      // Writes through the wrapper only when IsColumnUpdatable allows; otherwise it throws with
      // the column-info name.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetValue, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try 
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if ( IsColumnUpdatable ( i) )
          {
            m_dataWrappers[i].SetValue(value);
          }
          else
          {
            throw ADP.ColumnNotUpdatable (m_sqlddPrefColInfo[i].Name);
          }
        } 
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetValue, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetValues/*' />
    override public Int32 GetValues ( Object[] values )
    {
      // Fills up to values.Length entries: a 10-slot array over 4 columns fills 4, and a 2-slot
      // array fills 2; the count filled is returned. This reads the raw output descriptor and
      // takes no latch.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetValues, DB2TraceFormatIndicators.AString, 0, values);}
      if ( _isRead )
      {
        if (null == m_outputDD)
        {
          ADP.TraceException ( new Exception ( "m_outputDD == null" ) );
        }
        Int32 numValues = Math.Min ( values.Length, m_outputDD.numVals );
        for (Int32 i = 0; i < numValues;  i++ )
        {
          if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
          {
            switch (OverrideColumnReturnTypes[i])
            {
              case TypeCode.Boolean:
                if (m_dataWrappers[i].DBNull)
                {
                  values[i] = DBNull.Value;
                }
                else
                {
                  values[i] = Convert.ToBoolean(m_dataWrappers[i].GetValue());
                }
                break;
              case TypeCode.String:
                if (m_dataWrappers[i].DBNull)
                {
                  values[i] = DBNull.Value;
                }
                else
                {
                  values[i] = GetString(i, "GetDB2String");
                }
                break;
              case TypeCode.Byte:
                if (m_dataWrappers[i].DBNull)
                {
                  values[i] = DBNull.Value;
                }
                else
                {
                  values[i] = Convert.ToByte(m_dataWrappers[i].GetValue());
                }
                break;
              default:
                throw ADP.InvalidCast();
            }
          }
          else
          {
            values[i] = m_dataWrappers[i].GetValue();
          }
        }
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetValues, 0, scopeID);}
        return numValues; 
      }
      else
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetValues, -1, scopeID);}
        throw ADP.DataReaderNoData();
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2Value/*' />
    public Object GetDB2Value ( Int32 i )
    {
      // LOB values are tracked so the next Read or NextResult can flag them out of scope.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2Value, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
       try
       {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          Object ret = m_dataWrappers[i].GetDB2Value();
          if ( ret is DB2Clob || ret is DB2Blob || ret is DB2Xml )
          {
            AddDb2LobObjectToList(i, ret);
          }
          return ret;
        } 
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2Value, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2Values/*' />
    public Int32 GetDB2Values ( Object[] values )
    {
      // Returns provider-typed values the same way GetValues sizes its loop; objects returned here
      // are not added to the LOB scope list.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2Values, DB2TraceFormatIndicators.AString, 0, values);}
      try
      {
        if ( _isRead )
        {
          if (traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_GetDB2Values, 10, DB2TraceFormatIndicators.ObjectTrace, 0, m_outputDD);}
          if (null == m_outputDD)
          {
            ADP.TraceException ( new Exception ( "m_outputDD == null" ) );
          }
          Int32 numValues = Math.Min ( values.Length, m_outputDD.numVals );
          for (Int32 i = 0; i < numValues;  i++ )
          {
            values[i] = m_dataWrappers[i].GetDB2Value();
          }
          return numValues; 
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2Values, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetValues/*' />
    internal void SetValues ( Object[] values )
    {
      // Null entries and non-updatable columns are passed over without error; only the others are
      // written.
      if ( _isRead )
      {
        Int32 numValues = Math.Min ( values.Length, m_outputDD.numVals );
        for (Int32 i = 0; i < numValues;  i++ )
        {
          if(values[i] != null)
          {
            if ( IsColumnUpdatable ( i ) )
            {
                m_dataWrappers[i].SetValue(values[i]);
            }
          }
        }
      }
      else
      {
        throw ADP.DataReaderNoData();
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/IsDBNull/*' />
    override public bool IsDBNull ( Int32 i )
    {
      // Reports the wrapper's null flag; other getters use this call for their own range check.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_IsDBNull, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      if ( _isRead ) 
      {
        if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
        {
          if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_IsDBNull, -1, scopeID);}
          throw new IndexOutOfRangeException();
        }
        bool result = m_dataWrappers[i].DBNull;
        if (traceOn) {DB2Trace.PDExit1(DB2PerfDataId.TraceDB2DataReader_IsDBNull, 0, scopeID, DB2TraceFormatIndicators.BooleanTrueFalse, 0, result);}
        return result;
      } 
      else
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_IsDBNull, -1, scopeID);}
        throw ADP.DataReaderNoData();
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetNull/*' />
    internal void SetNull ( Int32 i )
    {
      // A missing row and a non-updatable column both fall to the outer else and throw
      // DataReaderNoData.
      if ( _isRead && IsColumnUpdatable ( i ) )
      {
        if ( IsColumnUpdatable ( i ) )
        {
          m_dataWrappers[i].DBNull = true;
        }
        else
        {
          throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
        }
      } 
      else
      {
        throw ADP.DataReaderNoData();
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/IsSetAsDefault/*' />
    internal bool IsSetAsDefault(Int32 i)
    {
      // Reports whether the wrapper holds the default-value marker; no range check is made here.
      if ( _isRead ) 
      {
        return m_dataWrappers[i].IsSetAsDefault();
      } 
      else throw ADP.DataReaderNoData();
    }
    
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDefault_1/*' />
    internal void SetDefault(Int32 i)
    {
      // Setting a column to its default needs an updatable column and a server that supports
      // UPDATE_DEFAULT.
      if ( _isRead ) 
      {
        if ( IsColumnUpdatable ( i ) )
        {
          DB2Connection conn = _cmdWrapper._connection;
          
          if ( conn.ServerSupports(DB2ServerFeatures.UPDATE_DEFAULT) )
          {
            m_dataWrappers[i].SetDefault();
          }
          else
          {
            throw ADP.InvalidOperation("SetDefault"); // (SECPREQ) 13569 15168
          }
        }
        else
        {
          throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
        }
      }
      else
      {
        throw ADP.DataReaderNoData();
      }
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetByte_1/*' />
    override public Byte GetByte ( Int32 i )
    {
      // Bytes are available only through a Byte override; any other column throws InvalidCast.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetByte, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetByte, 0, scopeID);}
      if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
      {
        switch (OverrideColumnReturnTypes[i])
        {
          case TypeCode.Byte:
            return Convert.ToByte(m_dataWrappers[i].GetValue());
          default:
            throw ADP.InvalidCast();
        }
      }
      else
      {
        throw ADP.InvalidCast();
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetByte_1/*' />
    internal void SetByte ( Int32 i, Byte value )
    {
      // Always throws InvalidCast.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetByte, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetByte, 0, scopeID);}
      throw ADP.InvalidCast();
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetChar_1/*' />
    override public Char GetChar ( Int32 i )
    {
      // Reads one character through the wrapper after the row and range checks.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetChar, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetChar, 0, scopeID);}
      if ( _isRead ) 
      {
        if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
          throw new IndexOutOfRangeException();
        return m_dataWrappers[i].GetCharValue();
      }
      else throw ADP.DataReaderNoData();
    }
    
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetChar_1/*' />
    internal void SetChar(Int32 i, Char value)
    {
      // Typed setters share this pattern: a row must be current and the column updatable, and the
      // wrapper's checked setter validates the value.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetChar, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetCharValueChecked ( value);
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetChar, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetInt16_1/*' />
    override public Int16 GetInt16 ( Int32 i )
    {
      // Typed getters share this pattern: row check, range check against the output descriptor,
      // then the wrapper's typed value.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetInt16, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          return m_dataWrappers[i].Int16Value;
        }
        else throw ADP.DataReaderNoData();
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetInt16, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetInt16_1/*' />
    internal void SetInt16(Int32 i, Int16 value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetInt16, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetInt16ValueChecked ( value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetInt16, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2Int16_1/*' />
    public DB2Int16 GetDB2Int16 ( Int32 i )
    {
      // A null value gives DB2Int16.Null only for an Int16 wrapper; other wrapper types throw
      // InvalidCast.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2Int16, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if (IsDBNull(i))
          {
            if (m_dataWrappers[i].DWType == DWTypes.Int16)
              return DB2Int16.Null;
            else
              throw ADP.InvalidCast();
          }
          return new DB2Int16(m_dataWrappers[i].Int16Value);
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2Int16, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDB2Int16_1/*' />
    internal void SetDB2Int16 ( Int32 i, DB2Int16 value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDB2Int16, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetDB2Int16ValueChecked ( value);
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDB2Int16, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetInt32_1/*' />
    override public Int32 GetInt32 ( Int32 i )
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetInt32, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          return m_dataWrappers[i].Int32Value;
        }
        else throw ADP.DataReaderNoData();
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetInt32, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetInt32_1/*' />
    internal void SetInt32 ( Int32 i, Int32 value )
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetInt32, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetInt32ValueChecked ( value);
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetInt32, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2Int32_1/*' />
    public DB2Int32 GetDB2Int32 ( Int32 i )
    {
      // Same null rule as GetDB2Int16, for Int32 wrappers.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2Int32, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if ( IsDBNull(i) )
          {
            if (m_dataWrappers[i].DWType == DWTypes.Int32)
              return DB2Int32.Null;
            else
              throw ADP.InvalidCast();
          }
          return new DB2Int32(m_dataWrappers[i].Int32Value);
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2Int32, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDB2Int32_1/*' />
    internal void SetDB2Int32 ( Int32 i, DB2Int32 value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDB2Int32, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetDB2Int32ValueChecked ( value);
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDB2Int32, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetInt64_1/*' />
    override public Int64 GetInt64 ( Int32 i )
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetInt64, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          return m_dataWrappers[i].Int64Value;
        }
        else throw ADP.DataReaderNoData();
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetInt64, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetInt64_1/*' />
    internal void SetInt64 ( Int32 i, Int64 value )
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetInt64, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetInt64ValueChecked ( value);
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetInt64, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2Int64_1/*' />
    public DB2Int64 GetDB2Int64 ( Int32 i )
    {
      // Same null rule, for Int64 wrappers.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2Int64, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if (IsDBNull(i))
          {
            if (m_dataWrappers[i].DWType == DWTypes.Int64)
              return DB2Int64.Null;
            else
              throw ADP.InvalidCast();
          }
          return new DB2Int64(m_dataWrappers[i].Int64Value);
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2Int64, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDB2Int64_1/*' />
    internal void SetDB2Int64(Int32 i, DB2Int64 value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDB2Int64, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetDB2Int64ValueChecked (  value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDB2Int64, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetBoolean_1/*' />
    override public Boolean GetBoolean ( Int32 i )
    {
      // On IDS servers the value is read as a 16-bit integer: 0 gives false and any other value
      // true. Elsewhere only a Boolean override works.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetBoolean, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if (_bIsIDSServerType)
        {
          return Convert.ToBoolean ( GetInt16 ( i ) );
        }
        if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
        {
          switch (OverrideColumnReturnTypes[i])
          {
            case TypeCode.Boolean:
              return Convert.ToBoolean(m_dataWrappers[i].GetValue());
            default:
              throw ADP.InvalidCast();
          }
        }
        else
        {
          throw ADP.InvalidCast();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetBoolean, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetBoolean_1/*' />
    internal void SetBoolean ( Int32 i, Boolean value )
    {
      // Always throws InvalidCast.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetBoolean, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetBoolean, 0, scopeID);}
      throw ADP.InvalidCast();
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetFloat_1/*' />
    override public Single GetFloat ( Int32 i )
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetFloat, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          return m_dataWrappers[i].SingleValue;
        }
        else throw ADP.DataReaderNoData();
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetFloat, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetFloat_1/*' />
    internal void SetFloat(Int32 i, Single value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetFloat, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetSingleValueChecked ( value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetFloat, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2Single_1/*' />
    public DB2Real GetDB2Real ( Int32 i )
    {
      // Only Single wrappers are accepted, both for null and non-null values.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2Real, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
          {
            throw new IndexOutOfRangeException();
          }
          if (IsDBNull(i))
          {
            if (m_dataWrappers[i].DWType == DWTypes.Single )
              return DB2Real.Null;
            throw ADP.InvalidCast();
          }
          if (m_dataWrappers[i].DWType == DWTypes.Single)
          {
            return new DB2Real(m_dataWrappers[i].SingleValue);
          }
          throw ADP.InvalidCast();
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2Real, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDB2Real_1/*' />
    internal void SetDB2Real ( Int32 i, DB2Real value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDB2Real, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetDB2RealValueChecked ( value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDB2Real, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2Real370_1/*' />
    public DB2Real370 GetDB2Real370 ( Int32 i )
    {
      // No range check of its own; IsDBNull performs it.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2Real370, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if (IsDBNull(i))
          {
            if (m_dataWrappers[i].DWType == DWTypes.DB2Real370 )
              return DB2Real370.Null;
            throw ADP.InvalidCast();
          }
          return m_dataWrappers[i].DB2Real370Value;
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2Real370, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDB2Real370_1/*' />
    internal void SetDB2Real370 ( Int32 i, DB2Real370 value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDB2Real370, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetDB2Real370ValueChecked ( value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDB2Real370, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDate_1/*' />
    public DateTime GetDate ( Int32 i )
    {
      // Requires a DateTime wrapper and no override; other types throw InvalidCast.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDate, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
          {
            throw ADP.InvalidCast();
          }
          if ( m_dataWrappers[i].DWType == DWTypes.DateTime )
          {
            return m_dataWrappers[i].DateTimeValue;
          }
          else
          {
            throw ADP.InvalidCast();
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDate, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDate_1/*' />
    internal void SetDate ( Int32 i, DateTime value )
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDate, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            // Only DateTime wrappers accept a date.
            if ( m_dataWrappers[i].DWType == DWTypes.DateTime )
            {
              m_dataWrappers[i].SetDateTimeValueChecked ( value);
            }
            else
            {
              throw ADP.InvalidCast();
            }
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDate, 0, scopeID);}
      }
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2Date_1/*' />
    public DB2Date GetDB2Date ( Int32 i )
    {
      // A null value gives DB2Date.Null only for a DateTime wrapper.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2Date, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if (IsDBNull(i))
          {
            if (m_dataWrappers[i].DWType == DWTypes.DateTime)
              return DB2Date.Null;
            else
              throw ADP.InvalidCast();
          }
          return m_dataWrappers[i].DB2DateValue;
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2Date, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDB2Date_1/*' />
    internal void SetDB2Date(Int32 i, DB2Date value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDB2Date, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetDB2DateValueChecked ( value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDB2Date, 0, scopeID);}
      }
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDateTime_1/*' />
    override public DateTime GetDateTime ( Int32 i )
    {
      // Unlike GetDate, the wrapper type is not checked here; only overrides are refused.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDateTime, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
          {
            throw ADP.InvalidCast();
          }
          return m_dataWrappers[i].DateTimeValue;
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDateTime, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDateTime_1/*' />
    internal void SetDateTime(Int32 i, DateTime value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDateTime, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetDateTimeValueChecked ( value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDateTime, 0, scopeID);}
      }
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDateTimeOffset_1/*' />
    public DateTimeOffset GetDateTimeOffset ( Int32 i )
    {
      // Overridden columns are refused before reading the wrapper.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDateTimeOffset, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
          {
            throw ADP.InvalidCast();
          }
          return m_dataWrappers[i].DateTimeOffsetValue;
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDateTimeOffset, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDateTimeOffset_1/*' />
    internal void SetDateTimeOffset(Int32 i, DateTimeOffset value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDateTimeOffset, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetDateTimeOffsetValueChecked ( value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDateTimeOffset, 0, scopeID);}
      }
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2TimeStamp_1/*' />
    public DB2TimeStamp GetDB2TimeStamp ( Int32 i )
    {
      // A null value gives DB2TimeStamp.Null for either timestamp wrapper type.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2TimeStamp, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if (IsDBNull(i))
          {
            if (m_dataWrappers[i].DWType == DWTypes.DB2TimeStamp ||
                m_dataWrappers[i].DWType == DWTypes.DB2TimeStampExt)
              return DB2TimeStamp.Null;
            else
              throw ADP.InvalidCast();
          }
          return m_dataWrappers[i].DB2TimeStampValue;
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2TimeStamp, 0, scopeID);}
      }
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDB2TimeStamp_1/*' />
    internal void SetDB2TimeStamp ( Int32 i, DB2TimeStamp value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDB2TimeStamp, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetDB2TimeStampValueChecked ( value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDB2TimeStamp, 0, scopeID);}
      }
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2DateTime_1/*' />
    public DB2DateTime GetDB2DateTime ( Int32 i )
    {
      // Only IDS connections are supported; null is allowed for timestamp, DateTime and TimeSpan
      // wrappers.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2DateTime, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if (Connection.eServerType != DB2ServerTypes.DB2_IDS)
        {
          throw ADP.NotSupported();
        }
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if (IsDBNull(i))
          {
            if (m_dataWrappers[i].DWType == DWTypes.DB2TimeStamp ||
                m_dataWrappers[i].DWType == DWTypes.DateTime ||
                m_dataWrappers[i].DWType == DWTypes.TimeSpan
                )
              return DB2DateTime.Null;
            else
              throw ADP.InvalidCast();
          }
          return m_dataWrappers[i].DB2DateTimeValue;
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2DateTime, 0, scopeID);}
      }
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDB2DateTime_1/*' />
    internal void SetDB2DateTime(Int32 i, DB2DateTime value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDB2DateTime, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if (Connection.eServerType != DB2ServerTypes.DB2_IDS)
        {
          throw ADP.NotSupported();
        }
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetDB2DateTimeValueChecked ( value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDB2DateTime, 0, scopeID);}
      }
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2TimeStampOffset_1/*' />
    public DB2TimeStampOffset GetDB2TimeStampOffset ( Int32 i )
    {
      // A null value gives DB2TimeStampOffset.Null only for its own wrapper type.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2TimeStampOffset, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if (IsDBNull(i))
          {
            if (m_dataWrappers[i].DWType == DWTypes.DB2TimeStampOffset)
              return DB2TimeStampOffset.Null;
            else
              throw ADP.InvalidCast();
          }
          return m_dataWrappers[i].DB2TimeStampOffsetValue;
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2TimeStampOffset, 0, scopeID);}
      }
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDB2TimeStampOffset_1/*' />
    internal void SetDB2TimeStampOffset ( Int32 i, DB2TimeStampOffset value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDB2TimeStampOffset, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetDB2TimeStampOffsetValueChecked ( value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDB2TimeStampOffset, 0, scopeID);}
      }
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDecimal_1/*' />
    override public Decimal GetDecimal ( Int32 i )
    {
      // Returns the DB2Decimal's ValueApproximate; overridden columns throw InvalidCast.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDecimal, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
          {
            throw ADP.InvalidCast();
          }
          return m_dataWrappers[i].DB2DecimalValue.ValueApproximate;
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDecimal, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDecimal_1/*' />
    internal void SetDecimal(Int32 i, Decimal value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDecimal, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetDecimalValueChecked (value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDecimal, 0, scopeID);}
      }
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2Decimal_1/*' />
    public DB2Decimal GetDB2Decimal ( Int32 i )
    {
      // A null value gives DB2Decimal.Null only for DB2Decimal wrappers.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2Decimal, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
          {
            throw new IndexOutOfRangeException();
          }
          if (IsDBNull(i))
          {
            if (m_dataWrappers[i].DWType == DWTypes.DB2Decimal )
              return DB2Decimal.Null;
            throw ADP.InvalidCast();
          }
          return m_dataWrappers[i].DB2DecimalValue;
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2Decimal, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDB2Decimal_1/*' />
    internal void SetDB2Decimal ( Int32 i, DB2Decimal value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDB2Decimal, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetDB2DecimalValueChecked ( value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDB2Decimal, 0, scopeID);}
      }
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2DecimalFloat_1/*' />
    public DB2DecimalFloat GetDB2DecimalFloat ( Int32 i )
    {
      // The range failure here is built with ADP.IndexOutOfRange.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID = 0; if ( traceOn ) { DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2DecimalFloat, DB2TraceFormatIndicators.Int32Decimal, 0, i); }
      try
      {
        if ( _isRead )
        {
          if ( (i < 0) || (i >= m_sqlddPrefOutput.numVals) )
          {
            throw ADP.IndexOutOfRange(i);
          }
          if ( IsDBNull(i) )
          {
            if ( m_dataWrappers[i].DWType == DWTypes.DB2DecimalFloat )
              return DB2DecimalFloat.Null;
            throw ADP.InvalidCast();
          }
          return m_dataWrappers[i].DB2DecimalFloatValue;
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2DecimalFloat, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDB2DecimalFloat_1/*' />
    internal void SetDB2DecimalFloat(Int32 i, DB2DecimalFloat value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID = 0; if ( traceOn ) { DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDB2DecimalFloat, DB2TraceFormatIndicators.Int32Decimal, 0, i); }
      try
      {
        if ( _isRead )
        {
          if ( IsColumnUpdatable(i) )
          {
            m_dataWrappers[i].SetDB2DecimalFloatValueChecked(value);
          }
          else
          {
            throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDB2DecimalFloat, 0, scopeID);}
      }
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDouble_1/*' />
    override public Double GetDouble ( Int32 i )
    {
      // Returns the wrapper's Double value after the usual checks.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDouble, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          return m_dataWrappers[i].DoubleValue;
        }
        else throw ADP.DataReaderNoData();
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDouble, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDouble_1/*' />
    internal void SetDouble( Int32 i, Double value )
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDouble, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetDoubleValueChecked ( value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDouble, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2Double_1/*' />
    public DB2Double GetDB2Double ( Int32 i )
    {
      // A null value gives DB2Double.Null for Double, DB2DecimalFloat and DB2Real370 wrappers.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2Double, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if (IsDBNull(i))
          {
            if (m_dataWrappers[i].DWType == DWTypes.Double
              || m_dataWrappers[i].DWType == DWTypes.DB2DecimalFloat
              || m_dataWrappers[i].DWType == DWTypes.DB2Real370)
              return DB2Double.Null;
            else
              throw ADP.InvalidCast();
          }
          return new DB2Double(m_dataWrappers[i].DoubleValue);
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2Double, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDB2Double_1/*' />
    internal void SetDB2Double(Int32 i, DB2Double value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDB2Double, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetDB2DoubleValueChecked ( value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDB2Double, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetGuid_1/*' />
    override public Guid GetGuid ( Int32 i )
    {
      // Always throws InvalidCast.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetGuid, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetGuid, 0, scopeID);}
      throw ADP.InvalidCast();
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetGuid_1/*' />
    internal void SetGuid(Int32 i, Guid value)
    {
      // Always throws InvalidCast.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetGuid, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetGuid, 0, scopeID);}
      throw ADP.InvalidCast();
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetString_1/*' />
    override public String GetString ( Int32 i )
    {
      // XML wrappers are read through DB2Xml.GetString, and other columns through the wrapper's
      // string conversion tagged "GetString". The latch and CacheDataExceptionAsNull behave as in
      // GetValue.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetString, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      bool bGotLatch = false;
      try
      {
        if ( _bUseLatch && Connection != null )
        {
          Connection.GetLatchIfConfigured ( "DB2DataReader.GetString");
          bGotLatch = true;
        }
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          String result = null;
          try
          {
            if ( m_dataWrappers[i].DWType == DWTypes.XmlBytes ||
              m_dataWrappers[i].DWType == DWTypes.XmlStream )
            {
              result = m_dataWrappers[i].DB2XmlValue().GetString();
            }
            else
            {
              result = GetString ( i, "GetString");
            }
          }
          catch (InvalidOperationException invopex)
          { // changed InvalidOperationException text to no more data or null thrown
            if (m_bCacheDataExceptionAsNull && invopex.Message != null && invopex.Message.StartsWith(Res.GetString("DB2_NoMoreData")))
            {
              if (traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_GetString, 10, DB2TraceFormatIndicators.AString, 0, "PROBE ONLY");}
              result = null;
            }
            else
            {
              if (traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_GetString, 20, DB2TraceFormatIndicators.AString, 0, "PROBE ONLY");}
              throw invopex;
            }
          }
          return result;
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if ( ! (Connection == null) )
        {
          if ( bGotLatch )
          {
            Connection.ReleaseLatchIfConfigured ( "DB2DataReader.GetString");
          }
        }
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetString, 0, scopeID);}
      }
    }

    private String GetString ( Int32 i, string calledFrom )
    {
      // calledFrom is passed to the wrapper along with the request.
      return m_dataWrappers[i].GetStringValue ( calledFrom );
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2String_1/*' />
    public DB2String GetDB2String ( Int32 i )
    {
      // A null value gives DB2String.Null whatever the wrapper type.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2String, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if (IsDBNull(i))
            return DB2String.Null;
          return new DB2String(GetString( i, "GetDB2String"));
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2String, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetString_1/*' />
    internal void SetString(Int32 i, String value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetString, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetStringValueChecked ( value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetString, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDB2String_1/*' />
    internal void SetDB2String ( Int32 i, DB2String value)
    {
      // LOB columns are refused with InvalidCast.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDB2String, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            if ( !m_sqlddPrefOutput[i].IsLob )
            {
              m_dataWrappers[i].SetDB2StringValueChecked ( value );
            }
            else
            {
              throw ADP.InvalidCast();
            }
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDB2String, 0, scopeID);}
      }
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetTime_1/*' />
    public TimeSpan GetTime ( Int32 i )
    {
      // Overridden columns are refused; otherwise the wrapper's TimeSpan is returned.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetTime, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
          {
            throw ADP.InvalidCast();
          }
          return m_dataWrappers[i].TimeSpanValue;
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetTime, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetTime_1/*' />
    internal void SetTime ( Int32 i, TimeSpan value )
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetTime, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetTimeSpanValueChecked ( value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetTime, 0, scopeID);}
      }
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2Time_1/*' />
    public DB2Time GetDB2Time ( Int32 i )
    {
      // A null value gives DB2Time.Null only for TimeSpan wrappers.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2Time, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if (IsDBNull(i))
          {
            if (m_dataWrappers[i].DWType == DWTypes.TimeSpan)
              return DB2Time.Null;
            else
              throw ADP.InvalidCast();
          }
          return new DB2Time(m_dataWrappers[i].TimeSpanValue);
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2Time, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDB2Time_1/*' />
    internal void SetDB2Time ( Int32 i, DB2Time value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDB2Time, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetDB2TimeValueChecked ( value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDB2Time, 0, scopeID);}
      }
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetTimeSpan_1/*' />
    public TimeSpan GetTimeSpan ( Int32 i )
    {
      // Same as GetTime.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetTimeSpan, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
          {
            throw new IndexOutOfRangeException();
          }
          if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
          {
            throw ADP.InvalidCast();
          }
          return m_dataWrappers[i].TimeSpanValue;
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetTimeSpan, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetTimeSpan_1/*' />
    internal void SetTimeSpan ( Int32 i, TimeSpan value )
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetTimeSpan, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetTimeSpanValueChecked ( value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetTimeSpan, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetBytes/*' />
    override public Int64 GetBytes(Int32 i, Int64 dataIndex, Byte[] buffer, Int32 bufferIndex, Int32 length)
    {
      // Checks run in this order: reader closed or no row, null value (InvalidCast), dataIndex
      // above Int32.MaxValue, negative bufferIndex or length, then the column range. Only after
      // that is the latch taken.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry5(DB2PerfDataId.TraceDB2DataReader_GetBytes, DB2TraceFormatIndicators.Int32Decimal, 0, i, DB2TraceFormatIndicators.Int32Decimal, 0, dataIndex, DB2TraceFormatIndicators.UCharArray, 0, buffer, DB2TraceFormatIndicators.Int32Decimal, 0, bufferIndex, DB2TraceFormatIndicators.Int32Decimal, 0, length);}
      bool bGotLatch = false;
      try
      {
        if (IsClosed)
        {
          throw ADP.DataReaderNoData();
        }
        if ( !_isRead )
        {
          throw ADP.DataReaderNoData();
        }
        if ( IsDBNull(i) )
        {
          throw ADP.InvalidCast();
        }
        if (dataIndex > Int32.MaxValue)
        {
          throw ADP.InvalidSourceBufferIndex(0, dataIndex);
        }
        if (bufferIndex < 0)
        {
          throw ADP.ArgumentOutOfRange("bufferIndex");
        }
        if (length < 0)
        {
          throw ADP.ArgumentOutOfRange("length");
        }
        if ( (i < 0) || (i >= m_sqlddPrefOutput.numVals) )
        {
          throw new IndexOutOfRangeException();
        }
      
        if ( _bUseLatch && Connection != null )
        {
          Connection.GetLatchIfConfigured ( "DB2DataReader.GetBytes");
          bGotLatch = true;
        }
        // Binary, byte and row-id columns are read through a DB2Blob. Caching is requested unless
        // SequentialAccess was given. A null buffer returns the total length, and a length of 0
        // returns 0 without reading.
        if ( m_dataWrappers[i].DWType == DWTypes.BinaryStream ||
          m_dataWrappers[i].DWType == DWTypes.Bytes ||
          m_dataWrappers[i].DWType == DWTypes.RowId )
        { 
          DB2Blob blob = m_dataWrappers[i].DB2BlobValue();
          if (!IsBehavior(CommandBehavior.SequentialAccess))
          {
            blob.RequestCacheData();
          }
          if (null == buffer)
          {
            return blob.Length;
          }
          // if the read length is 0 return 0
          if (length == 0)
          {
            return 0;
          }
          long retLength = blob.GetBytes(dataIndex, buffer, bufferIndex, length);
          return retLength;
        }
        else if ( m_dataWrappers[i].DWType == DWTypes.XmlStream || m_dataWrappers[i].DWType == DWTypes.XmlBytes )
        {
          DB2Xml xml = m_dataWrappers[i].DB2XmlValue();

          if (!IsBehavior(CommandBehavior.SequentialAccess))
          {
            xml.RequestCacheData();
          }
          if (null == buffer)
          {
            return xml.Length;
          }
          if (length == 0)
          {
            return 0;
          }
          long retLength = xml.GetBytes(dataIndex, buffer, bufferIndex, length);
          return retLength;
        }
        else
        {
          throw ADP.InvalidCast();
        }
      }
      finally
      {
        if ( !(Connection == null) )
        {
          if ( bGotLatch )
          {
            Connection.ReleaseLatchIfConfigured ( "DB2DataReader.GetBytes");
          }
        }
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetBytes, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2Binary/*' />
	public DB2Binary GetDB2Binary ( Int32 i )
	{
      // Only non-LOB byte columns are accepted, so BLOBs throw InvalidCast.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2Binary, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if (m_dataWrappers[i].DWType == DWTypes.Bytes && !m_sqlddPrefOutput[i].IsLob)
          {
            if (IsDBNull(i))
            {
              return DB2Binary.Null;
            }
            else
            {
              return new DB2Binary(m_dataWrappers[i].GetBytesValue());
            }
          }
          else
          {
            throw ADP.InvalidCast();
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2Binary, 0, scopeID);}
      }
	}

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2RowId/*' />
    public DB2RowId GetDB2RowId(Int32 i)
    {
      // Only row-id wrappers are accepted; no range check is made here.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID = 0; if ( traceOn ) { DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2RowId, DB2TraceFormatIndicators.Int32Decimal, 0, i); }
      try
      {
        if ( _isRead )
        {
          if ( m_dataWrappers[i].DWType == DWTypes.RowId )
          {
            if ( IsDBNull(i) )
            {
              return DB2RowId.Null;
            }
            else
            {
              return new DB2RowId(m_dataWrappers[i].GetBytesValue());
            }
          }
          else
          {
            throw ADP.InvalidCast();
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2RowId, 0, scopeID);}
      }
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetBytes_1/*' />
	internal void SetBytes(Int32 i, Byte[] value)
	{
		// LOB columns are refused with InvalidCast.
		bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetBytes, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
		try
		{
		if ( _isRead ) 
		{
		if ( IsColumnUpdatable ( i ) )
		{
		if ( !m_sqlddPrefOutput[i].IsLob )
		{
		m_dataWrappers[i].SetBytesValueChecked ( value );
		}
		else
		{
		throw ADP.InvalidCast();
		}
		}
		else
		{
		throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
		}
		}
		else
		{
		throw ADP.DataReaderNoData();
		}
		}
		finally
		{
		if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetBytes, 0, scopeID);}
		}
	}

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDB2Binary_1/*' />
	internal void SetDB2Binary ( Int32 i, DB2Binary value)
	{
      // LOB columns are refused, as in SetBytes.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDB2Binary, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            if ( !m_sqlddPrefOutput[i].IsLob )
            {
              m_dataWrappers[i].SetDB2BinaryValueChecked ( value );
            }
            else
            {
              throw ADP.InvalidCast();
            }
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDB2Binary, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetChars/*' />
    override public Int64 GetChars ( Int32 i, Int64 dataIndex, Char[] buffer, Int32 bufferIndex, Int32 length )
    {
      // Same checks as GetBytes. Character-stream and string columns are read through a DB2Clob; a
      // null buffer returns the length, and a length of 0 returns 0.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry5(DB2PerfDataId.TraceDB2DataReader_GetChars, DB2TraceFormatIndicators.Int32Decimal, 0, i, DB2TraceFormatIndicators.Int32Decimal, 0, dataIndex, DB2TraceFormatIndicators.AString, 0, buffer, DB2TraceFormatIndicators.Int32Decimal, 0, bufferIndex, DB2TraceFormatIndicators.Int32Decimal, 0, length);}
      bool bGotLatch = false;      
      try
      {
        if (IsClosed)
        {
          throw ADP.DataReaderNoData();
        }
        if ( !_isRead )
        {
          throw ADP.DataReaderNoData();
        }
        if ( IsDBNull(i) )
        {
          throw ADP.InvalidCast();
        }
        if (dataIndex > Int32.MaxValue)
        {
          throw ADP.InvalidSourceBufferIndex(0, dataIndex);
        }
        if (bufferIndex < 0)
        {
          throw ADP.ArgumentOutOfRange("bufferIndex");
        }
        if (length < 0)
        {
          throw ADP.ArgumentOutOfRange("length");
        }
        if ( (i < 0) || (i >= m_sqlddPrefOutput.numVals) )
        {
          throw new IndexOutOfRangeException();
        }

        if ( _bUseLatch && Connection != null )
        {
          Connection.GetLatchIfConfigured ( "DB2DataReader.GetChars");
          bGotLatch = true;
        }
        if ( m_dataWrappers[i].DWType == DWTypes.CharacterStream ||
          m_dataWrappers[i].DWType == DWTypes.String )
        {
          DB2Clob clob = m_dataWrappers[i].DB2ClobValue();
          if (!IsBehavior(CommandBehavior.SequentialAccess))
          {
            clob.RequestCacheData();
          }
          if (null == buffer)
          {
            return clob.Length;
          }

          // if the length parameter is 0 do not try to read the data, just return 0
          if (length == 0)
          {
            return 0;
          }

          long charsRead = clob.GetChars(dataIndex, buffer, bufferIndex, length);
          return charsRead;
        }
        else
        {
          throw ADP.InvalidCast();
        }
      }
      finally
      {
        if ( !(Connection == null) )
        {
          if ( bGotLatch )
          {
            Connection.ReleaseLatchIfConfigured ( "DB2DataReader.GetChars");
          }
        }
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetChars, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetXmlReader/*' />
    public XmlReader GetXmlReader(Int32 column) 
    {
      // Calls the internal overload with SAX off, leaving the reader open.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetXmlReader, DB2TraceFormatIndicators.Int32Decimal, 0, column);}
      try
      {
        if ( _isRead )
        {
          if ((column < 0) || (column >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          XmlReader result = GetXmlReader( column, false, false );
          return result;
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetXmlReader, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetChars_1/*' />
    internal void SetChars( Int32 i, Char[] value )
    {
      // Written through the wrapper's checked setter when updatable.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetChars, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( i ) )
          {
            m_dataWrappers[i].SetCharsValueChecked ( value );
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[i].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetChars, 0, scopeID);}
      }
    }

    internal XmlReader GetXmlSaxReader(Int32 i) 
    {
      // Calls the internal overload with bSax true.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_GetXmlSaxReader);}
      XmlReader result = GetXmlReader ( i, true, false );
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetXmlSaxReader, 0, scopeID);}
      return result;
    }
    // get as xml reader, bSax overrides IsBehavior ( CommandBehavior.SequentialAccess ) SAX always does this
    // do not attempt to load lob in memory when stream is in use, this is checked computationally
    // internally by the xmltextreader [71503]
    internal XmlReader GetXmlReader(Int32 column,bool bSax, bool bCloseDR)
    {
      // Requires an open reader, a current row and a non-null value. Binary and Xml columns are
      // wrapped in a DB2Stream, and character columns in a DB2TextReader. bCloseDR is passed to
      // the stream.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_GetXmlReader___);}
      XmlReader reader = null;

      if ( _isClosed || !_isRead || IsDBNull( column ) )
      {
        throw ADP.DataReaderNoData();
      }
      // Bug #16000 -  note get type is sql_blob and output DD not set
      // when getxmlreader is called off a datarow
      if ( !DB2DataDescriptor.DDTypeValidForXmlReader( (DDTypes ) sqlddDefOutput[column].DDtype ))
      {
        throw ADP.InvalidCast();
      }

      if ( GetFieldType( column ) == typeof(System.Byte[]) || GetDB2Type (column) == DB2Type.Xml)
      {     // bug #10843 -- should do a memory materialize if the command behavior is sequential access
            // but the DB2Xml should hold an outstanding DB2LobStream
        if ( traceOn) {scopeID |= 0x10;}

        DB2Stream DataStream = new DB2Stream( this, column, bCloseDR, m_dataWrappers[column].IsXml);
        reader = new DB2XmlTextReader ( DataStream );
      }
      else  // char and clob types
      {
        DB2TextReader TextStream = new DB2TextReader( this, column, bCloseDR );
        if ( bSax == false )
        {
          if ( traceOn) {scopeID |= 0x200;}
          reader = new DB2XmlTextReader ( TextStream );
        }
        else
        {
          if ( traceOn) {scopeID |= 0x4000;}
        }
      }
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetXmlReader___, 0, scopeID);}
      return reader;
    }

    // directly called for setting up obj for getbytes, 
    internal Stream GetStream( Int32 i, bool bCloseDR )
    {
      // Checks only closed and row state, not the column type, so callers must validate the column
      // first.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry(DB2PerfDataId.TraceDB2DataReader_GetStream___);}
      try
      {
        if ( IsClosed || !_isRead )
        {
          throw ADP.DataReaderNoData();
        }
        DB2Stream s = new DB2Stream ( this, i, bCloseDR, m_dataWrappers[i].IsXml);
        return s;
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetStream___, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetStream/*' />
    public override Stream GetStream(Int32 column) 
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetStream, DB2TraceFormatIndicators.Int32Decimal, 0, column);}
      try
      {
        // The public overload checks the range and DDTypeValidForStream, and leaves the reader
        // open.
        if ( _isRead )
        {
          if ((column < 0) || (column >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if ( DB2DataDescriptor.DDTypeValidForStream( (DDTypes ) m_sqlddPrefOutput[column].DDtype ))
          {
            return GetStream( column, false );
          }
          else
          {
            throw ADP.InvalidCast();
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetStream, 0, scopeID);}
      }
    }

    public DB2Xml GetDB2Xml(Int32 column) 
    {
      // Non-null values are tracked for scope marking, and the wrapper's test flag is copied.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2Xml, DB2TraceFormatIndicators.Int32Decimal, 0, column);}
      DB2Xml retObject;
      if ( _isRead )
      { 
        if ((column < 0) || (column >= m_sqlddPrefOutput.numVals))
          throw new IndexOutOfRangeException();
        {
          retObject = m_dataWrappers[column].DB2XmlValue();
          retObject.m_testFlag = m_dataWrappers[column].m_testFlag;
          if ( ! retObject.IsNull )
          {
            AddDb2LobObjectToList(column, retObject);
          }
        }
      }
      else
      {
        throw ADP.DataReaderNoData();
      }
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2Xml, 0, scopeID);}
      return retObject;
    }

    public DB2Xml GetDB2XmlForReturn(Int32 column) 
    {
      // Requests cached data before returning, and tracks non-null values.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2Xml, DB2TraceFormatIndicators.Int32Decimal, 0, column);}
      DB2Xml retObject;
      if ( _isRead )
      { 
        if ((column < 0) || (column >= m_sqlddPrefOutput.numVals))
          throw new IndexOutOfRangeException();
        {
          retObject = m_dataWrappers[column].DB2XmlValue();
          retObject.RequestCacheData();
          if ( ! retObject.IsNull )
          {
            AddDb2LobObjectToList(column, retObject);
          }
        }
      }
      else
      {
        throw ADP.DataReaderNoData();
      }
      if (traceOn) {DB2Trace.PDExit(446891268u, 0, scopeID);}
      return retObject;
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/SetDB2Xml_1/*' />
    internal void SetDB2Xml ( Int32 column, DB2Xml value)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_SetDB2Xml, DB2TraceFormatIndicators.Int32Decimal, 0, column);}
      try
      {
        if ( _isRead ) 
        {
          if ( IsColumnUpdatable ( column ) )
          {
            // The low bit of DDtype is masked off (BuildMetaDataInfo reads that bit as
            // nullability), so nullable and non-nullable forms compare equal; other column types
            // are left unchanged without an error.
            if ( (m_outputDD[column].DDtype & 0xFFFE ) == 114)
            {
              m_dataWrappers[column].SetDB2XmlValueChecked ( value );
              
            }
          }
          else
          {
            throw ADP.ColumnNotUpdatable ( m_sqlddPrefColInfo[column].Name );
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_SetDB2Xml, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2Blob_1/*' />
    public DB2Blob GetDB2Blob(Int32 i) 
    {
      // Only LOB columns are accepted; non-null values are tracked for scope marking.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2Blob, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      DB2Blob retObject;
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if ( (m_sqlddPrefOutput[i]).IsLob )
          {
            retObject = m_dataWrappers[i].DB2BlobValue();
            retObject.m_testFlag = m_dataWrappers[i].m_testFlag;
            if ( ! retObject.IsNull )
            {
              AddDb2LobObjectToList(i, retObject);
            }
          }
          else
          {
            throw ADP.InvalidCast();
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2Blob, 0, scopeID);}
      }
      return retObject;
    }
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2Clob_1/*' />
    public DB2Clob GetDB2Clob(Int32 i) 
    {
      // Same as GetDB2Blob, for CLOB values.
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2Clob, DB2TraceFormatIndicators.Int32Decimal, 0, i);}
      DB2Clob retObject;
      try
      {
        if ( _isRead ) 
        {
          if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            throw new IndexOutOfRangeException();
          if ( (m_sqlddPrefOutput[i]).IsLob )
          {
            retObject = m_dataWrappers[i].DB2ClobValue();
            retObject.m_testFlag = m_dataWrappers[i].m_testFlag;
            if ( ! retObject.IsNull )
            {
              AddDb2LobObjectToList(i, retObject);
            }
          }
          else
          {
            throw ADP.InvalidCast();
          }
        }
        else
        {
          throw ADP.DataReaderNoData();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2Clob, 0, scopeID);}
      }
      return retObject;
    }
    #endregion // Get methods

    #region XML Schema Methods
    /// <summary>
    /// Created once and reused by GetCachedXmlSchemaCommand.
    /// </summary>
    DB2Command     _xmlSchemaCommand = null;

    // should avoid calling this method too many times, this should only be called when needed
    internal DB2Command GetCachedXmlSchemaCommand() 
    {
      // Reuses a single command, clearing its text and parameters before each use.
      if ( _xmlSchemaCommand == null)
      {
        _xmlSchemaCommand = Connection.CreateCommand();
      }
      else
      {
        _xmlSchemaCommand.CommandText = String.Empty;
        _xmlSchemaCommand.Parameters.Clear();
      }
      return _xmlSchemaCommand;
    }

    /// <summary>
    /// Created on first use by GetXmlSchemaSetOrCollection.
    /// </summary>
    CommandBuilder  _xmlSchemaCommandBuilder = null;

    public XmlSchemaSet GetXmlSchemaSet (Int32 column)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetXmlSchemaSet, DB2TraceFormatIndicators.Int32Decimal, 0, column);}
      // Looks up the schema set registered for this column through a generated catalog query.
      XmlSchemaSet xsrCol = (XmlSchemaSet) GetXmlSchemaSetOrCollection ( column, true );
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetXmlSchemaSet, 0, scopeID);}
      return xsrCol;
    }

    public XmlSchemaSet GetXmlSchemaSet(Int64 xsrObjectId)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetXmlSchemaSet____, DB2TraceFormatIndicators.AString, 0, xsrObjectId);}
      // A non-positive id gives null.
      XmlSchemaSet xsrCol = (XmlSchemaSet) GetXmlSchemaSetOrCollection ( xsrObjectId, true );
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetXmlSchemaSet____, 0, scopeID);}
      return xsrCol;
    }

    public XmlSchemaSet GetXmlSchemaSet (DB2XsrObjectId xsrObjectId)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetXmlSchemaSet_____, DB2TraceFormatIndicators.AString, 0, xsrObjectId.Value.ToString());}
      // A null id throws InvalidCast, and 0 gives null.
      XmlSchemaSet xsrCol = (XmlSchemaSet) GetXmlSchemaSetOrCollection ( xsrObjectId, true );
      if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetXmlSchemaSet_____, 0, scopeID);}
      return xsrCol;
    }
    
    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetDB2XsrObjectId/*' />
    public DB2XsrObjectId GetDB2XsrObjectId (Int32 column)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry1(DB2PerfDataId.TraceDB2DataReader_GetDB2XsrObjectId, DB2TraceFormatIndicators.Int32Decimal, 0, column);}
      try
      {
        // Requires XML support. DB2_390 servers store the object id as Int32 and others as Int64;
        // a null value of the matching type gives an empty DB2XsrObjectId.
        if (Connection.ServerSupports(DB2ServerFeatures.XML))
        {
          if ( _isRead ) 
          {
            if ((column < 0) || (column >= m_sqlddPrefOutput.numVals))
              throw new IndexOutOfRangeException();
            DB2XsrObjectId objId;
            if (IsDBNull(column))
            {
              if ( (m_dataWrappers[column].DWType == DWTypes.Int64) ||
                   (  ( Connection.eServerType == DB2ServerTypes.DB2_390 )
                      && m_dataWrappers[column].DWType == DWTypes.Int32 )
                 )
              {
                if ( traceOn ){scopeID |= 0x200;} 
                objId = new DB2XsrObjectId();
              }
              else
                throw ADP.InvalidCast();
            }
            else
            {
              if ( traceOn ){scopeID |= 0x4000;} 
              objId = new DB2XsrObjectId((
                                          Connection.eServerType == DB2ServerTypes.DB2_390 
                                          ? GetInt32 ( column ) : 
                                            GetInt64 ( column )
                                            )
                                        );
            }
            return objId;
          }
          else
          {
            throw ADP.DataReaderNoData();
          }
        }
        else
        {
          throw ADP.NotSupported();
        }
      }
      finally
      {
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetDB2XsrObjectId, 0, scopeID);}
      }
    }

    /// <include file='ApiDoc/DB2DataReader.xml' path='DB2DataReader/GetXmlSchemaSetOrCollection/*' />
    private object GetXmlSchemaSetOrCollection (Int32 col, bool bSchemaSet)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry2(DB2PerfDataId.TraceDB2DataReader_GetXmlSchemaSetOrCollection, DB2TraceFormatIndicators.Int32Decimal, 0, col, DB2TraceFormatIndicators.BooleanTrueFalse, 0, bSchemaSet);}
      // Builds a query from the column-info name, reads the schema object id with ExecuteScalar,
      // and casts it by server type. A DBNull id throws InvalidCast.
      if (Connection.ServerSupports(DB2ServerFeatures.XMLXSROBJECTID))
      {
        if ( _xmlSchemaCommandBuilder == null )
        {
          _xmlSchemaCommandBuilder = new CommandBuilder( null );
        }
        DB2Command cmd = _xmlSchemaCommandBuilder.BuildXsrObjectIdCommand( sqlddDefColInfo[col].Name, this );
        if (traceOn) {DB2Trace.PDData1(DB2PerfDataId.TraceDB2DataReader_GetXmlSchemaSetOrCollection, 100, DB2TraceFormatIndicators.AString, 0, cmd.CommandText);}
        object xsrColId = cmd.ExecuteScalar();
        if (! Convert.IsDBNull(xsrColId) )
        {
          xsrColId = Connection.GetXmlSchemaSetOrCollection ( 
            null, 
            null,
            (Connection.eServerType == DB2ServerTypes.DB2_390 
              ? (int) xsrColId : (long) xsrColId), bSchemaSet);
        }
        else
        {
          throw ADP.InvalidCast();
        }
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetXmlSchemaSetOrCollection, 0, scopeID);}
        return xsrColId;
      }
      else
      {
        throw ADP.NotSupported();
      }
    }

    private object GetXmlSchemaSetOrCollection(Int64 id, bool bSchemaSet)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry2(DB2PerfDataId.TraceDB2DataReader_GetXmlSchemaSetOrCollection_, DB2TraceFormatIndicators.AString, 0, id, DB2TraceFormatIndicators.BooleanTrueFalse, 0, bSchemaSet);}
      if (Connection.ServerSupports(DB2ServerFeatures.XML))
      {
        object retObj = null;
        // always return null if the user passes in a zero objectid
        if ( id > 0)
        {
          retObj = Connection.GetXmlSchemaSetOrCollection ( null, null, id, bSchemaSet );
        }
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetXmlSchemaSetOrCollection_, 0, scopeID);}
        return retObj;
      }
      else
      {
        throw ADP.NotSupported();
      }
    }

    private object GetXmlSchemaSetOrCollection (DB2XsrObjectId xsrObjectId, bool bSchemaSet)
    {
      bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn(); ulong scopeID=0; if(traceOn){DB2Trace.PDEntry2(DB2PerfDataId.TraceDB2DataReader_GetXmlSchemaSetOrCollection__, DB2TraceFormatIndicators.AString, 0, xsrObjectId.Value.ToString(), DB2TraceFormatIndicators.BooleanTrueFalse, 0, bSchemaSet);}
      if (Connection.ServerSupports(DB2ServerFeatures.XML))
      {
        object retObj = null;

         // A null object id is refused, and a zero id returns null; negative ids are passed
         // through.
         if ( xsrObjectId.IsNull )
         {
           throw ADP.InvalidCast();
         }
        // always return null if the user passes in a zero objectid
         if ( xsrObjectId.Value != 0)
         {
           retObj = Connection.GetXmlSchemaSetOrCollection ( null, null, xsrObjectId.Value, bSchemaSet );
         }
        if (traceOn) {DB2Trace.PDExit(DB2PerfDataId.TraceDB2DataReader_GetXmlSchemaSetOrCollection__, 0, scopeID);}
        return retObj;
      }
      else
      {
        throw ADP.NotSupported();
      }
    }
    #endregion // XML Schema Methods

  }
}
