/*
 * Exposes the rows of one native statement as an ADO.NET data reader, with forward-only or
 * scrollable cursors, typed getters and, for updatable cursors, typed setters. A command builds it
 * from a statement handle and a second handle that is used only for catalog queries. The
 * constructor latches the statement to pull its output and column-info descriptors, and those
 * descriptors size an IfxDataWrapperCollection. Read, HasRows, Fetch and FetchPage move rows
 * through an IfxDataBuffer into those wrappers, and every getter and setter then works on the
 * wrapper of the current row. NextResult swaps descriptors for each result, BuildMetaDataInfo and
 * the key-info methods feed GetSchemaTable, and Dispose frees both handles and returns the
 * statement to its command.
 */
#pragma warning disable 1591 // missing XML code comments warnings

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Xml;
using System.Data.SqlTypes;
using System.Xml.Schema;    // for creation of XmlSchemaSet
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
using IBM.Data.Prireria;

namespace IBM.Data.Prireria
{
    /// <summary>
    /// Four pieces of state must stay in step here: two pairs of descriptors, the per-column
    /// wrapper collection and the data buffer. Descriptors change only through SetDataDescriptors,
    /// and the buffer is reset for every result. _isRead must be true before any getter or setter
    /// touches a wrapper. Most public members open with the same trace guard, then throw a
    /// closed-reader or no-data error before any native code runs.
    /// </summary>
    public sealed class IfxDataReader : DbDataReader, IIfxGetTypedData, IDataReader, IDataRecord, IDisposable, IEnumerable
    {
        /// <summary>
        /// Owning command. Assign it through the Command property so that the wrapper collection
        /// receives the same command. Dispose sets it to null, and after that GetName, GetFieldType
        /// and GetDataTypeName throw InvalidOperation, while GetOrdinal throws DataReaderNoData.
        /// </summary>
        internal IfxCommand command;
        /// <summary>
        /// Behavior flags the command executed with, tested through IsBehavior. GetBaseTableName
        /// and GetQuotedQualifiedBaseTableName OR KeyInfo into this field before they build
        /// metadata, and the bit then stays set for the rest of the reader's life.
        /// </summary>
        internal CommandBehavior commandBehavior;
        /// <summary>
        /// Stays at the -1 sentinel until UpdateRecordsAffected is first called, which replaces it.
        /// Each later call adds to it, so the value becomes a sum over every result that NextResult
        /// stepped through.
        /// </summary>
        private int m_iRecordsAffected = -1;

        // This forces and executeReader (for both parent statement using multiple data readers,
        // as well as store procedures) to remain ison-line, prior to stepping to results.
        private bool m_moreResults = false;
        /// <summary>
        /// Name-to-ordinal lookup that GetOrdinal or GetOrdinalNoThrow builds on first use.
        /// NextResult and Dispose set it back to null because the column layout changes with each
        /// result.
        /// </summary>
        private FieldNameLookup _fieldNameLookup;
        /// <summary>
        /// Raw closed flag. Callers should test IsClosed instead, which ignores this flag while
        /// m_bIsDb2Record is set.
        /// </summary>
        private bool _isClosed;
        /// <summary>
        /// True when the connection's ServerType string starts with "IDS". It makes GetBoolean read
        /// the column through GetInt16, and it makes GetDataTypeName replace several generic type
        /// names.
        /// </summary>
        private bool _bIsIDSServerType = false;
        /// <summary>
        /// Holds the return value of AddRsRef, which registers this reader with the connection.
        /// Close calls DelRsRef only when this is true, and CloseSP clears it first so that the
        /// unregistering is skipped.
        /// </summary>
        private bool _bNullConnect;
        /// <summary>
        /// True while the wrappers hold a valid current row. Every getter and setter checks it and
        /// throws DataReaderNoData when it is false. The unattached constructor sets it to true at
        /// once because its values are already in place.
        /// </summary>
        private bool _isRead;
        /// <summary>
        /// Tri-state cache for HasRows: -1 means not yet known, 0 means no rows and 1 means at
        /// least one row. NextResult resets it to -1 for each new result, and FetchPage and Read
        /// fill it in when they find out.
        /// </summary>
        private int m_hasRows = -1;
        /// <summary>
        /// Set when HasRows or FetchPage has already decoded the first row into the wrappers ahead
        /// of the caller. The next Read then only sets _isRead to true and clears this flag instead
        /// of fetching, so the prefetched row is not skipped.
        /// </summary>
        private bool m_bFirstRowRetrieved = false;
        // For a dynamic cursor, value of HasRows depends upon the retrieval to the very last row
        // But for other cursor types, the value of HasRows depends only upon wether m_bFirstRowRetrieved or not
        // It is calculated only once depending upon whether m_bFirstRowRetrieved or m_dataBuffer gets a row
        private IfxCursorType m_cursorType = IfxCursorType.ForwardOnly;
        /// <summary>
        /// True only for a result that has columns. FirstResult and NextResult set it. When it is
        /// false, for example after an INSERT or a DDL statement, Read, Fetch and HasRows return
        /// false immediately.
        /// </summary>
        internal bool _isRowReturningResult;
        /// <summary>
        /// Set when SQLMoreResults reports NO_DATA, and also during Dispose. From then on Read,
        /// Fetch, HasRows and NextResult return false, and GetSchemaTable returns null.
        /// </summary>
        private bool _noMoreResults;
        /// <summary>
        /// Set at the start of Dispose(true). While it is set, NextResult does not pass a failing
        /// return code to HandleError, so draining pending results during disposal stays quiet.
        /// Dispose also does not rethrow the error it collected.
        /// </summary>
        private bool _isDisposing;
        /// <summary>
        /// Cleared through QuerySchemaForKeyInfo. When false, BuildMetaDataInfo does not issue
        /// catalog queries for key columns even when KeyInfo was requested and the descriptors
        /// carried no keys.
        /// </summary>
        private bool m_bQrySchemaForKeyInfo = true;
        /// <summary>
        /// Cache for HasKeysForValuesConcurrency: -1 means not computed, 0 means false and 1 means
        /// true. It is computed once from the column-info descriptor and metadata current at that
        /// time.
        /// </summary>
        private int m_hasKeysForValuesConcurrency = -1;
        /// <summary>
        /// Backing field of UseCurrentInvariantCulture. The statement constructor and the property
        /// setter forward it to the data buffer.
        /// </summary>
        private bool m_bUseCurrentInvariantCulture = false;

        // This is to force return data types different from data types as specified by ColumnDDInfo
        private Dictionary<int, TypeCode> m_overrideColumnReturnTypes = null;
        /// <summary>
        /// Native scratch buffer borrowed from the command wrapper. GetColAttributeStr writes
        /// attribute strings into it. The key-info methods divide it at fixed offsets into name and
        /// length slots, which needs 0x108 bytes for RetrieveKeyInfo and 0x220 bytes for
        /// RetrieveKeyInfoFromStatistics.
        /// </summary>
        private CNativeBuffer _buffer;
        /// <summary>
        /// Main native statement handle. IntPtr.Zero means that no handle was created or that
        /// Dispose or MaterializeDataAndClose has already released it.
        /// </summary>
        private IntPtr _stmt;
        /// <summary>
        /// Second statement handle, used only for catalog calls (primary keys, statistics and
        /// special columns) so that they leave the open cursor on _stmt alone. RetrieveKeyInfo
        /// returns at once when it is zero, and Dispose commits and frees it.
        /// </summary>
        private IntPtr _keyinfostmt;
        /// <summary>
        /// Per-column metadata for the current result. BuildMetaDataInfo builds it lazily from the
        /// column-info descriptor, and the key-info methods later add key, unique, row-version and
        /// base-name details. NextResult clears it so that it is rebuilt for each result.
        /// </summary>
        private MetaData[] metadata;
        /// <summary>
        /// GetSchemaTable's cached table for the current result, cleared together with metadata by
        /// NextResult and Dispose.
        /// </summary>
        private DataTable schemaTable;

        /// <summary>
        /// Descriptors exactly as the driver returned them; either one may be null. ColumnDDInfo
        /// hands out m_colInfoDD as it is, and GetValues and GetIfxValues count columns from
        /// m_outputDD.
        /// </summary>
        private IfxDataDescriptor m_outputDD;
        private IfxDataDescriptor m_colInfoDD;
        /// <summary>
        /// Preferred descriptors that the rest of the reader reads through. When only one kind came
        /// back, both of these point at it, so per-column lookups work with a single descriptor.
        /// numVals of m_sqlddPrefOutput is the column count used by almost every bounds check in
        /// the getters and setters.
        /// </summary>
        private IfxDataDescriptor m_sqlddPrefOutput;
        private IfxDataDescriptor m_sqlddPrefColInfo;

        /// <summary>
        /// Guards the call to command.CloseFromDataReader inside Dispose when _bUseLatch is set.
        /// Dispose closes it and sets it to null at the end.
        /// </summary>
        internal Mutex _mutexDispose;
        /// <summary>
        /// Copied from the connection. When true, GetValue, GetString, GetBytes, GetChars and Read
        /// take the connection latch around their work, and Dispose waits on _mutexDispose.
        /// </summary>
        internal bool _bUseLatch;
        /// <summary>
        /// Chooses whether closed-reader errors are raised as CursorClosed or DataReaderClosed.
        /// </summary>
        private bool m_isResultSet;
        /// <summary>
        /// Set by OnTermDisposeCommand. Dispose then also disposes the command after
        /// CloseFromDataReader and detaches it from this reader.
        /// </summary>
        private bool m_bDisposeCommand;
        /// <summary>
        /// Backing field of CacheData. The statement constructor copies it from the connection
        /// through the property, which also forwards it to the wrappers.
        /// </summary>
        internal bool m_bCacheData;
        /// <summary>
        /// Set by MaterializeDataAndClose. While it is true IsClosed reports false even though
        /// _isClosed is set, so the materialized row can still be read from the wrappers after the
        /// statement handle has been freed.
        /// </summary>
        private bool m_bIsDb2Record;
        /// <summary>
        /// Row limit that NextResult passes to SQLMoreResultsADONET each time it opens a new
        /// result.
        /// </summary>
        private int m_iMaxRows;

        /// <summary>
        /// Rows that Read discards before the first row it returns; -1 means none. With 2, the
        /// first Read fetches rows 1, 2 and 3 in one loop, decrementing this to 1, 0 and then -1,
        /// where the loop stops, so row 3 is returned. The value then keeps falling, so every later
        /// Read runs the loop only once.
        /// </summary>
        internal int m_rowsToSkip = -1;
        /// <summary>
        /// Maximum number of rows Read returns; -1 means no limit. With 2, the first two Reads
        /// decrement it to 1 and then 0. The third Read sees 0, sets _isRead to false and returns
        /// false without fetching.
        /// </summary>
        internal int m_rowsToLimit = -1;

        // Wrapper to represent Connection, Command and Statement
        internal CMDWrapper _cmdWrapper;

        /// <summary>
        /// Row source for every fetch. It holds the cursor position, the rowset and the deleted and
        /// added row state, and GetRowData decodes its current row into the wrappers.
        /// </summary>
        internal IfxDataBuffer m_dataBuffer;

        /// <summary>
        /// Set once BlockForNRows is assigned on the reader itself. Until then the getter returns
        /// the command's value.
        /// </summary>
        bool m_bBlockForNRowsSet = false;
        int m_iBlockForNRows = 0;
        /// <summary>
        /// Row-blocking size for fetches. Read and Fetch copy it into the data buffer before
        /// moving, but only when it was set on the reader itself; otherwise the buffer keeps the
        /// setting it already has.
        /// </summary>
        public Int32 BlockForNRows
        {
            get
            {
                // Tracing is sampled once per call and skipped once runtime shutdown has begun.
                // The same guard opens nearly every member below, and the hex values passed to
                // IfxTrace only identify the entry and exit points.
                bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeId = 0;
                if (tracing)
                {
                    IfxTrace.PDEntry(0x1AA305D0);
                }

                int iBlockForNRows = 0;

                if (!m_bBlockForNRowsSet)
                {
                    // Falls back to the command's current value, so an unset reader follows later
                    // changes made on the command.
                    iBlockForNRows = Command.BlockForNRows;
                }
                else
                {
                    iBlockForNRows = m_iBlockForNRows;
                }

                if (tracing)
                {
                    IfxTrace.PDExit1(0x1AA305D0, 0, scopeId, IfxDataType.IntV, 0, iBlockForNRows);
                }

                return iBlockForNRows;
            }

            set
            {
                bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeId = 0;
                if (tracing)
                {
                    IfxTrace.PDEntry1(0x1AA305D1, IfxDataType.IntV, 0, value);
                }

                IfxResources resources = new IfxResources();
                // Zero is accepted; only negative values are rejected with an argument error built
                // from a resource string.
                if (value < 0)
                {
                    throw ADP.Argument(resources.GetString("BlockForNRows_WrongValue"));
                }

                m_iBlockForNRows = value;
                // From now on the reader's own value wins over the command's, and Read and Fetch
                // push it to the buffer.
                m_bBlockForNRowsSet = true;

                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA305D1, 0, scopeId);
                }
            }
        }

        //
        // constructors
        //

        //
        // for generic IfxDataReader.Parent (i.e. stored procedures)
        //
        internal IfxDataReader(IntPtr stmt, IntPtr keyinfostmt, IfxCommand command, CommandBehavior commandbehavior, CMDWrapper cmdWrapper, IntPtr pOutputDD, IntPtr pColInfoDD) :
            this(stmt, keyinfostmt, command, commandbehavior, cmdWrapper, IfxCursorType.ForwardOnly, false, false)
        {
            // The delegated constructor has already created a wrapper collection and bound the
            // descriptors to it. The pOutputDD and pColInfoDD arguments are not used.
        }

        //
        // for keyset and dynamic cursors
        // We don't call SQLFetch here.
        // Instead we create IfxDataBuffer class & pass SQLHANDLE to it
        // When a cursor object is needed, we will use these handle to open a cursor.
        //
        internal IfxDataReader(IntPtr stmt, IntPtr keyinfostmt, IfxCommand command, CommandBehavior commandbehavior,
            CMDWrapper cmdWrapper, IfxCursorType cursorType, bool skipDeleted, bool isResultSet)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA200F9, IfxDataType.ParsedPointer, 0, command);
            }

            // The wrapper collection must exist before Command is assigned, because the Command
            // setter forwards the command to it.
            m_dataWrappers = new IfxDataWrapperCollection(command._connection);

            Command = command;
            this.commandBehavior = commandbehavior;
            _stmt = stmt;
            _keyinfostmt = keyinfostmt;
            _cmdWrapper = cmdWrapper;

            // The native scratch buffer belongs to the command wrapper and is shared with it, not
            // allocated for each reader.
            _buffer = _cmdWrapper._dataReaderBuf;
            // Created without an owner. Dispose waits on it only when _bUseLatch is set.
            _mutexDispose = new Mutex();

            // Cursor settings must be stored before the buffer is reset and before
            // SetDataDescriptors runs, because that call tells the wrappers whether the cursor is
            // dynamic.
            m_cursorType = cursorType;
            m_skipDeleted = skipDeleted;
            m_isResultSet = isResultSet;

            IfxConnection conn = null;

            if (null == command)
            {
                ADP.TraceException(new Exception("Command null on IfxDataReader ctor"));
            }

            // Read from the command's connection once, before any row is fetched. Later GetBoolean
            // and GetDataTypeName calls rely on it.
            _bIsIDSServerType = command._connection.ServerType.StartsWith("IDS");

            if (null != _cmdWrapper)
            {
                conn = _cmdWrapper._connection;
                if (conn != null)
                {
                    // Applied through the property, so the wrappers created above receive the
                    // connection's setting too.
                    CacheData = conn.CacheData;
                }
            }

            // The buffer is created and reset before SetDataDescriptors, because that call writes
            // the cursor name and output descriptor into it. Reset is told whether the cursor
            // scrolls, and it skips deleted rows only for a keyset cursor created with skipDeleted
            // set.
            m_dataBuffer = new IfxDataBuffer(command, command.Connection);
            m_dataBuffer.UseCurrentInvariantCulture = UseCurrentInvariantCulture;
            m_dataBuffer.Reset(m_cursorType != IfxCursorType.ForwardOnly,
                (m_cursorType == IfxCursorType.Keyset) ? m_skipDeleted : false);

            // Latches the statement and pulls both output and column-info descriptors, which also
            // initializes the wrappers for this first result.
            SetDataDescriptors(CLI_SQLDD_KIND.OUTPUT | CLI_SQLDD_KIND.COLINFO);

            if (null != _cmdWrapper)
            {
                // Registers the reader with the connection captured above. The returned flag
                // decides whether Close later unregisters it, and the latch setting is taken from
                // the same connection.
                _bNullConnect = conn.AddRsRef(this);
                _bUseLatch = conn.UseLatch;
            }
            else
            {
                _bNullConnect = false;
            }

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA200F9, 0, scopeId);
            }
        }

        //
        // Used to create an unattached IfxDataReader, typically to hold an array
        // of SQLDD pointers.
        //
        internal IfxDataReader(IfxDataDescriptor outputDD, IfxDataDescriptor colInfoDD, MetaData[] inMetaData, IfxConnection conn)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry(0x1AA202DB);
            }

            m_dataWrappers = new IfxDataWrapperCollection(conn);

            // No command or statement here, so no native call is ever made. The given descriptors
            // and metadata are used as they are, and the preferred pair simply mirrors the given
            // pair.
            Command = null;
            _stmt = IntPtr.Zero;
            _keyinfostmt = IntPtr.Zero;
            _buffer = null;
            m_outputDD = outputDD;
            m_colInfoDD = colInfoDD;
            m_sqlddPrefOutput = m_outputDD;
            m_sqlddPrefColInfo = m_colInfoDD;
            metadata = inMetaData;
            // Marks the row as readable at once, so getters work without a Read.
            _isRead = true;

            // if specified, use the collection of column info descriptors
            if (m_sqlddPrefColInfo != null)
            {
                m_dataWrappers.SetDataType(m_colInfoDD);
            }
            else
            {
                m_dataWrappers.SetDataType(m_outputDD);
            }

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA200F9, 0, scopeId);
            }
        }

        /// <summary>
        /// Runs only if no Dispose call finished its finally block, since Dispose always calls
        /// GC.SuppressFinalize. Dispose(false) skips the managed cleanup: the main statement handle
        /// is only set to zero, not freed, while the key-info handle is still committed and freed.
        /// </summary>
        ~IfxDataReader()
        {

            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry(0x1AA20081);
            }

            try
            {

                // A finalizer must not let this exception escape, so it is swallowed.
                Dispose(false);
            }
            catch (ObjectDisposedException)
            {
                // already disposed
            }

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA20081, 0, scopeId);
            }

        }
        /// <summary>
        /// Null once Dispose has cleared _cmdWrapper. This is why the latch releases in finally
        /// blocks test Connection before using it.
        /// </summary>
        internal IfxConnection Connection
        {
            get
            {
                return (null != _cmdWrapper) ? _cmdWrapper._connection : null;
            }
        }
        internal IfxCommand Command
        {
            get
            {
                return command;
            }
            // Keeps the wrapper collection's command in step, and accepts a null collection, which
            // Dispose leaves behind.
            set
            {
                command = value;
                if (m_dataWrappers != null)
                {
                    m_dataWrappers.Command = value;
                }
            }
        }

        internal IntPtr Statement
        {
            get
            {
                return _stmt;
            }
        }
        internal IfxCursorType CursorType
        {
            get
            {
                return m_cursorType;
            }
            // Setting Dynamic also turns on skipping of deleted rows. Other cursor types leave
            // m_skipDeleted as it was.
            set
            {
                m_cursorType = value;
                m_dataBuffer.CursorType = value;
                if (m_cursorType == IfxCursorType.Dynamic)
                {
                    m_skipDeleted = true;
                }
            }
        }
        internal String CursorName
        {
            get
            {
                // Name read from the native side during SetDataDescriptors and kept by the data
                // buffer.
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
        //
        // Updatability
        //
        private bool m_updatable;
        internal bool Updatable
        {
            get
            {
                // NextResult sets the backing field from bit 2 of the option flags the driver
                // returns. IsColumnUpdatable checks it first.
                return m_updatable;
            }
            set
            {
                m_updatable = value;
            }
        }

        /// <summary>
        /// A column is updatable only when the cursor is updatable, the current row is not an added
        /// row, and metadata marks the column as neither read-only nor generated. Then a dynamic
        /// cursor also needs keys usable for value-based concurrency, and other cursors take the
        /// column-info descriptor's Updatable flag. metadata is indexed directly, so it must
        /// already be built.
        /// </summary>
        internal bool IsColumnUpdatable(int iCol)
        {
            bool bColumnIsUpdatable = false;
            if (m_updatable)
            {
                if (!this.IsAddedRow)
                {
                    if (!metadata[iCol].isReadOnly)
                    {
                        if (!metadata[iCol].isGenerated)
                        {
                            if (m_cursorType == IfxCursorType.Dynamic)
                            {
                                bColumnIsUpdatable = this.HasKeysForValuesConcurrency;
                            }
                            else
                            {
                                bColumnIsUpdatable = m_sqlddPrefColInfo[iCol].Updatable;
                            }
                        }
                    }
                }
            }
            return bColumnIsUpdatable;
        }

        internal bool IsAddedRow
        {
            get
            {
                // False once the buffer is gone, for example after Dispose.
                return (m_dataBuffer != null) ? m_dataBuffer.IsAddedRow : false;
            }

        }


        //
        // whenever we fetch for a dynamic cursor, we set this flag to true (for use by IfxDataBuffer class).
        // This will skip deleted rows.
        private bool m_skipDeleted;
        internal bool SkipDeleted
        {
            get
            {
                // Reported to callers; Fetch reads the field directly when it lands on a deleted
                // row.
                return m_skipDeleted;
            }
        }




        //
        // for stored procedures that have set data.
        //

        // Used to hold reference to DataValueWrappers and their column properties.
        private IfxDataWrapperCollection m_dataWrappers;
        internal IfxDataWrapperCollection DataWrappers
        {
            get
            {
                return m_dataWrappers;
            }
        }

        // Used to have return data types different from data types as specified by ColumnDDInfo
        internal Dictionary<int, TypeCode> OverrideColumnReturnTypes
        {
            // Maps a column ordinal to Boolean, String or Byte. GetValue, GetValues, GetFieldType
            // and GetSchemaTable convert to those three codes and throw for any other code, while
            // GetDate, GetDateTime, GetDecimal and the time getters refuse overridden columns.
            get
            {
                return m_overrideColumnReturnTypes;
            }
            set
            {
                m_overrideColumnReturnTypes = value;
            }
        }

        // Call into native IfxClient to get SQLDDs
        //
        //
        [System.Security.SecuritySafeCritical]
        internal void SetDataDescriptors(CLI_SQLDD_KIND flags)
        {
            // PARAMINFO descriptors are not handled by this reader; requesting them is only
            // traced.
            if ((flags & CLI_SQLDD_KIND.PARAMINFO) != 0)
            {
                ADP.TraceException(new System.Exception("CLI_SQLDD_KIND.PARAMINFO is on"));
            }

            // Receives the object that the native call latched. A non-zero value means that the
            // latch must be released in finally.
            IntPtr pObjectWithSemaphore = IntPtr.Zero;
            try
            {
                IntPtr pOutputDD;
                IntPtr pParamInfoDD;
                IntPtr pColInfoDD;
                IntPtr pCursorNamePtr;

                // One native call latches the statement and returns output, column-info and
                // parameter descriptor pointers plus a cursor-name pointer. The flags choose which
                // descriptors are wanted.
                UnsafeNativeMethods.Ifx32.SQLLatchStmtAndGetDDsADONET(_stmt, (int)flags, out pObjectWithSemaphore, out pOutputDD, out pColInfoDD, out pParamInfoDD, out pCursorNamePtr);

                // Wraps the pointers and re-initializes the wrappers for the new column layout.
                SetDataDescriptors(pOutputDD, pColInfoDD);

                // PtrToStringAnsi reads the cursor name as a single-byte string; a null pointer
                // gives a null name.
                m_dataBuffer.CursorName = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(pCursorNamePtr);
            }
            finally
            {
                // Unlatching sits in finally, so a failure while wrapping the descriptors still
                // releases the statement.
                if (pObjectWithSemaphore != IntPtr.Zero)
                {
                    // pass in the pIfxStmtClass
                    UnsafeNativeMethods.Ifx32.SQLUnlatchStmtADONET(pObjectWithSemaphore);
                }
            }
        }

        private void SetDataDescriptors(IntPtr pOutputDD, IntPtr pColInfoDD)
        {
            // Two zero pointers clear every descriptor. NextResult and Dispose call it this way to
            // drop the current result's layout before moving on, and the wrappers are then left
            // unchanged.
            if (pOutputDD == IntPtr.Zero && pColInfoDD == IntPtr.Zero)
            {
                m_outputDD = null;
                m_colInfoDD = null;
                m_sqlddPrefOutput = null;
                m_sqlddPrefColInfo = null;
            }
            else
            {
                // Both present: each preferred descriptor is simply its own kind.
                if (pOutputDD != IntPtr.Zero && pColInfoDD != IntPtr.Zero)
                {
                    m_outputDD = new IfxDataDescriptor(pOutputDD, Connection);
                    m_colInfoDD = new IfxDataDescriptor(pColInfoDD, Connection);
                    m_sqlddPrefOutput = m_outputDD;
                    m_sqlddPrefColInfo = m_colInfoDD;
                }
                else
                {
                    // Only output present: column info falls back to the output descriptor, so
                    // names and flags are read from it.
                    if (pOutputDD != IntPtr.Zero)
                    {
                        m_outputDD = new IfxDataDescriptor(pOutputDD, Connection);
                        m_colInfoDD = null;
                        m_sqlddPrefOutput = m_outputDD;
                        m_sqlddPrefColInfo = m_outputDD;
                    }
                    else if (pColInfoDD != IntPtr.Zero)
                    {
                        // Only column info present: output lookups fall back to it, and m_outputDD
                        // stays null.
                        m_outputDD = null;
                        m_colInfoDD = new IfxDataDescriptor(pColInfoDD, Connection);
                        m_sqlddPrefOutput = m_colInfoDD;
                        m_sqlddPrefColInfo = m_colInfoDD;
                    }

                }
                // Wrappers are sized and typed from the column-info descriptor when there is one,
                // otherwise from output. The flag tells them whether the cursor is dynamic.
                if (m_sqlddPrefColInfo != null)
                {
                    m_dataWrappers.Initialize(m_sqlddPrefColInfo, (m_cursorType == IfxCursorType.Dynamic));
                }
                else
                {
                    if (m_sqlddPrefOutput != null)
                    {
                        m_dataWrappers.Initialize(m_sqlddPrefOutput, (m_cursorType == IfxCursorType.Dynamic));
                    }
                }
            }
            // Runs on every path, including the clearing one, so the buffer always decodes rows
            // with the descriptor this reader holds.
            m_dataBuffer.m_outputDD = m_outputDD;
        }

        internal IfxDataDescriptor sqlddDefOutput
        {
            get
            {
                // Throws DataReaderNoData when no result layout is loaded. Internal code that must
                // not throw uses sqlddDefOutputNoThrow instead.
                if (null == m_sqlddPrefOutput)
                {
                    throw ADP.DataReaderNoData();
                }

                return m_sqlddPrefOutput;
            }
        }

        // This version does not throw and is used internally
        // to see if there is null SQLDD_output
        internal IfxDataDescriptor sqlddDefOutputNoThrow()
        {
            return m_sqlddPrefOutput;
        }

        internal IfxDataDescriptor sqlddDefColInfo
        {
            get
            {
                // Same rule for the preferred column-info descriptor; BuildMetaDataInfo and
                // GetName go through this getter.
                if (null == m_sqlddPrefColInfo)
                {
                    throw ADP.DataReaderNoData();
                }

                return m_sqlddPrefColInfo;
            }
        }

        //
        // Large object retrieval functions
        //

        // WeakReferences do not keep objects alive. Thus if we have no references
        // in our userspace side to a lob object, it will be collected.
        // The m_db2LobObjects contains WeakReferences to the objects
        // we return to the end user from GetIfxClob, GetIfxBlob and GetIfxXml.
        // When the reader moves on, the objects still alive are marked out of scope.
        private WeakReference[] m_db2LobObjects = null;

        /// <summary>
        /// AddDb2LobObjectToList
        /// </summary>
        internal void AddDb2LobObjectToList(int i, Object db2LobObject)
        {
            // The slot array is created on first use, sized to the FieldCount of that moment, and
            // kept until FreeLobObjectsList drops it. A repeated request for the same column
            // reuses its WeakReference and only changes the target.
            if (m_db2LobObjects == null)
            {
                m_db2LobObjects = new WeakReference[FieldCount];
                for (int cnt = 0; cnt < m_db2LobObjects.Length; cnt++)
                {
                    m_db2LobObjects[cnt] = null;
                }
            }

            if (m_db2LobObjects[i] != null)
            {
                m_db2LobObjects[i].Target = db2LobObject;
            }
            else
            {
                m_db2LobObjects[i] = new WeakReference(db2LobObject);
            }
        }

        /// <summary>
        /// Read calls this before moving to the next row, and FreeLobObjectsList calls it before
        /// dropping the array. Each LOB object the caller still holds is flagged OutOfScope, and
        /// its weak reference target is cleared while the slot stays in place.
        /// </summary>
        internal void MarkLobObjectsOutOfScope()
        {
            if (m_db2LobObjects != null)
            {
                for (int cnt = 0; cnt < m_db2LobObjects.Length; cnt++)
                {
                    if (m_db2LobObjects[cnt] != null)
                    {
                        // Target is copied into obj first, so the object cannot be collected
                        // between the IsAlive test and its use.
                        Object obj = m_db2LobObjects[cnt].Target;
                        if (m_db2LobObjects[cnt].IsAlive && obj != null)
                        {
                            if ((obj is IfxXml))
                            {
                                ((IfxXml)obj).OutOfScope = true;
                            }
                            else if ((obj is IfxClob))
                            {
                                ((IfxClob)obj).OutOfScope = true;
                            }
                            else if ((obj is IfxBlob))
                            {
                                ((IfxBlob)obj).OutOfScope = true;
                            }
                            else
                            {
                                // Any other object type is only traced, and its target is still
                                // cleared below.
                                ADP.TraceException(new System.Exception("Unexpected object in list"));
                            }
                            m_db2LobObjects[cnt].Target = null;
                        }
                    }
                }
            }
        }

        internal void FreeLobObjectsList()
        {
            if (m_db2LobObjects != null)
            {
                // NextResult and Dispose use this: live objects are flagged first, then the array
                // is discarded so that the next result sizes a new one for its own column count.
                this.MarkLobObjectsOutOfScope();
                m_db2LobObjects = null;
            }
        }

        //
        // Properties
        //


        // Nested results are not supported and thus depth is always zero.
        public override Int32 Depth
        {
            get
            {
                bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeId = 0;
                if (tracing)
                {
                    IfxTrace.PDEntry(0x1AA3069A);
                }

                // Even though the value is constant, a closed reader still throws.
                if (IsClosed)
                {
                    throw DataReaderClosed("Depth");
                }

                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA3069A, 0, scopeId);
                }

                return 0;
            }
        }

        // Gets the number of fields in the **current** row.
        public override Int32 FieldCount
        {
            get
            {
                bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeId = 0;
                if (tracing)
                {
                    IfxTrace.PDEntry(0x1AA3069B);
                }

                if (IsClosed)
                {
                    throw DataReaderClosed("FieldCount");
                }

                // Counts the preferred output descriptor; with no result loaded the count is 0
                // rather than an error.
                Int32 count = (null != m_sqlddPrefOutput) ? m_sqlddPrefOutput.numVals : 0;

                if (tracing)
                {
                    IfxTrace.PDExit1(0x1AA3069B, 0, scopeId, IfxDataType.IntV, 0, count);
                }
                return count;
            }
        }

        // returns whether or not the datareader has rows; the following needs to be 
        // true for this to be true:
        //      Cancel() has not been called
        //      the datareader is not closed
        //      the SQLStatement returns rows
        public override bool HasRows
        {

            get
            {
                bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeId = 0;
                if (tracing)
                {
                    IfxTrace.PDEntry(0x1AA305BF);
                }

                if (IsClosed)
                {
                    throw DataReaderClosed("HasRows");
                }
                // Computed at most once per result. NextResult resets m_hasRows to -1, and Read
                // and FetchPage may fill it in before this is asked.
                if (-1 == m_hasRows)
                {
                    // These early exits return false without caching it, so the answer is worked
                    // out again if the state changes.
                    if ((null != command && command.Canceling)
                            || _noMoreResults
                            || IsBehavior(CommandBehavior.SchemaOnly)
                            || !_isRowReturningResult)
                    {
                        return false; // return if the current result being read is non-query
                    }
                    else if (m_cursorType == IfxCursorType.ForwardOnly)
                    {
                        // A forward-only cursor cannot move back, so the first row is fetched and
                        // decoded into the wrappers now. m_bFirstRowRetrieved then makes the next
                        // Read hand out this row instead of fetching another.
                        if (m_dataBuffer.Fetch())
                        {
                            m_bFirstRowRetrieved = m_dataBuffer.GetRowData(this.m_dataWrappers, m_dataBuffer.m_outputDD);
                        }
                        // A fetch that fails or decodes nothing leaves m_bFirstRowRetrieved false,
                        // which gives 0.
                        m_hasRows = m_bFirstRowRetrieved ? 1 : 0;
                    }
                    else
                    {
                        // Fetch(First) decides whether there are rows, then Fetch(Previous) moves back before the first row.
                        bool isDeleted;
                        _isRead = Fetch(FetchDirection.First, 0, out isDeleted);
                        // Only the First fetch decides the answer. The Previous fetch is there to
                        // move the cursor back, and its return value is what remains in _isRead.
                        m_hasRows = _isRead ? 1 : 0;
                        _isRead = Fetch(FetchDirection.Previous, 0, out isDeleted);
                    }
                }
                // We have already determined m_hasRows
                if (tracing)
                {
                    IfxTrace.PDExit1(0x1AA305BF, 0, scopeId, IfxDataType.Bool, 0, m_hasRows > 0 ? true : false);
                }

                return m_hasRows > 0;
            }
        }

        /// <summary>
        /// True only when every bit of behavior is set in commandBehavior. For a combined argument
        /// such as KeyInfo | SchemaOnly, both bits must be present.
        /// </summary>
        internal bool IsBehavior(CommandBehavior behavior)
        {
            return ((commandBehavior & behavior) == behavior);
        }
        //returns whether or not the datareader is closed
        public override Boolean IsClosed
        {
            get
            {
                bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeId = 0;
                if (tracing)
                {
                    IfxTrace.PDEntry(0x1AA3069C);
                }

                // A reader that MaterializeDataAndClose has materialized stays open for reading
                // even after its handles are gone.
                bool isClosed = (_isClosed && !m_bIsDb2Record);
                if (tracing)
                {
                    IfxTrace.PDExit1(0x1AA3069C, 0, scopeId, IfxDataType.Bool, 0, isClosed ? true : false);
                }

                return (isClosed);
            }
        }
        internal Exception DataReaderClosed(string method)
        {
            // Result-set style readers report a closed cursor; plain readers report a closed data
            // reader.
            if (!m_isResultSet)
            {
                return ADP.DataReaderClosed(method);
            }
            else
            {
                return ADP.CursorClosed(method);
            }
        }
        internal void UpdateRecordsAffected(int iRecordsAffected)
        {
            // A negative count is only traced, and it is still applied below.
            if (iRecordsAffected < 0)
            {
                ADP.TraceException(new System.Exception("iRecordsAffected < 0"));
            }
            // The first call replaces the -1 sentinel, and later calls add. For example -1, then
            // 3, then 2 gives 3 and then 5.
            if (m_iRecordsAffected == -1)
            {
                m_iRecordsAffected = iRecordsAffected;
            }
            else
            {
                m_iRecordsAffected += iRecordsAffected;
            }
        }
        public override Int32 RecordsAffected
        {
            get
            {
                bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeId = 0;
                if (tracing)
                {
                    IfxTrace.PDEntry(0x1AA300DB);
                }

                if (tracing)
                {
                    IfxTrace.PDExit1(0x1AA300DB, 0, scopeId, IfxDataType.IntV, 0, m_iRecordsAffected);
                }
                // Reports -1 until some result has reported a count. NextResult passes only
                // non-negative counts to UpdateRecordsAffected.
                return m_iRecordsAffected;
            }
        }

        // 'true' means that further results are pending and Dispose has to step through them.
        internal bool MoreResults
        {
            set
            {
                m_moreResults = value;
            }
            get
            {
                return m_moreResults;
            }
        }

        public override Object this[int i]
        {
            get
            {
                bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeId = 0;
                if (tracing)
                {
                    IfxTrace.PDEntry1(0x1AA3069D, IfxDataType.IntV, 0, i);
                }

                // Same as GetValue, including the latch and the override conversions.
                Object ret = GetValue(i);

                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA3069D, 0, scopeId);
                }
                return ret;
            }
        }
        public override Object this[string value]
        {
            get
            {
                bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeId = 0;
                if (tracing)
                {
                    IfxTrace.PDEntry1(0x1AA3069E, IfxDataType.CStr, 0, value);
                }

                // The name lookup goes through GetOrdinal, so an unknown name fails there before
                // any value is read.
                Object ret = GetValue(this.GetOrdinal(value));

                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA3069E, 0, scopeId);
                }

                return ret;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CacheData
        {
            get
            {
                bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeId = 0;
                if (tracing)
                {
                    IfxTrace.PDEntry(0x1AA3069F);
                }

                if (tracing)
                {
                    IfxTrace.PDExit1(0x1AA3069F, 0, scopeId, IfxDataType.Bool, 0, m_bCacheData);
                }
                return m_bCacheData;
            }
            set
            {
                bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeId = 0;
                if (tracing)
                {
                    IfxTrace.PDEntry1(0x1AA306A0, IfxDataType.Bool, 0, value);
                }

                // Also pushed to the wrappers so that they apply the same caching choice.
                m_bCacheData = value;
                m_dataWrappers.CacheData = value;
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA306A0, 0, scopeId);
                }
            }
        }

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

        internal Boolean IsValidRow
        {
            get
            {
                // Exposes _isRead: true while the wrappers hold the current row.
                return _isRead;
            }
        }
        private String _RootTagStart;
        private String _RootTagEnd;

        internal String RootTagStart
        {
            get
            {
                bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeId = 0;
                if (tracing)
                {
                    IfxTrace.PDEntry(0x1AA20192);
                }

                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA20192, 0, scopeId);
                }
                return _RootTagStart;
            }
            set
            {
                bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeId = 0;
                if (tracing)
                {
                    IfxTrace.PDEntry1(0x1AA20193, IfxDataType.CStr, 0, value);
                }

                // Stores the tag already bracketed: setting "rows" yields "<rows>", and the getter
                // returns that bracketed form.
                _RootTagStart = "<" + value + ">";
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA20193, 0, scopeId);
                }
            }
        }
        internal String RootTagEnd
        {
            get
            {
                bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeId = 0;
                if (tracing)
                {
                    IfxTrace.PDEntry(0x1AA20194);
                }

                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA20194, 0, scopeId);
                }
                return _RootTagEnd;
            }
            set
            {
                bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeId = 0;
                if (tracing)
                {
                    IfxTrace.PDEntry(0x1AA20195);
                }

                if (_RootTagEnd != value)
                {
                    if (tracing)
                    {
                        IfxTrace.PDData1(0x1AA20195, 10, IfxDataType.CStr, 0, value);
                    }
                    // Stored as a closing tag: setting "rows" yields "</rows>".
                    _RootTagEnd = "</" + value + ">";
                }
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA20195, 0, scopeId);
                }
            }
        }
        internal Boolean UseCurrentInvariantCulture
        {
            get
            {
                return m_bUseCurrentInvariantCulture;
            }
            set
            {
                // Forwarded to the buffer only while one exists. A value set after Dispose stays
                // on the reader alone.
                m_bUseCurrentInvariantCulture = value;
                if (m_dataBuffer != null)
                {
                    m_dataBuffer.UseCurrentInvariantCulture = value;
                }
            }
        }
        //
        // Methods
        //
        internal bool IsBOF()
        {
            // Delegates to the buffer, which tracks whether the cursor sits before the first row.
            return m_dataBuffer.IsBOF();
        }

        internal void CloseSP()
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry(0x1AA20101);
            }

            // Clearing the flag makes Close skip DelRsRef, so the connection's registration is
            // left untouched.
            _bNullConnect = false;
            Close();

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA20101, 0, scopeId);
            }
        }

        public override void Close()
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry(0x1AA30082);
            }

            // Unregisters from the connection only when the constructor's registration succeeded
            // and CloseSP has not cleared the flag, then disposes.
            if (_bNullConnect && _cmdWrapper != null)
            {
                IfxConnection conn = _cmdWrapper._connection;
                conn.DelRsRef(this);
            }
            Dispose(true);
            _isClosed = true;

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA30082, 0, scopeId);
            }
        }

        internal void OnTermDisposeCommand()
        {
            // Only records the request; the next Dispose(true) acts on it after
            // CloseFromDataReader.
            m_bDisposeCommand = true;
        }

        void IDisposable.Dispose()
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry(0x1AA30064);
            }

            // Same work as Close, except that the connection registration is left in place.
            Dispose(true);

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA30064, 0, scopeId);
            }
        }

        // Upon entering this we should always close the DataReader, and ideally all objects
        // associated with it, to the extent that we can.  For example, it is quite possible
        // that the user will lose a reference to us and thus the GC will call into our ~IfxDataReader()
        // which means the stmt handle will not be closed.
        [System.Security.SecuritySafeCritical]
        protected override void Dispose(Boolean disposing)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry(0x1AA20064);
            }

            // Set only when a native free throws. The outer catch then rethrows, while any other
            // exception is passed to IfxConnPool.HandleUnknownErrors instead.
            bool bThrowException = false;

            if (disposing)
            {
                // Marks the reader as disposing before NextResult may run below, so its error
                // handling stays quiet while pending results are drained.
                _isDisposing = true;
            }
            try
            {

                // Collects the first error reported while committing or freeing the key-info
                // handle, unless an exception replaces it.
                Exception e = null;



                // if we never created a statement handle (Execute), then don't try to do it here.
                if (IntPtr.Zero != _stmt)
                {
                    // Managed cleanup of the statement needs the command, so a finalizer call
                    // skips straight to setting the handle to zero.
                    if (disposing)
                    {
                        if (command != null)
                        {
                            if (tracing)
                            {
                                IfxTrace.PDData1(0x1AA20064, 15, IfxDataType.CStr, 0, command._cmdText);
                            }
                            // Draining loops until NextResult returns false, which happens at
                            // NO_DATA, on cancel, or on an error.
                            if (MoreResults)
                            {
                                // NextResult will take care of destroying any results coming back from this point.
                                while (NextResult()) ;
                            }
                            else
                            {
                                // With no pending results, the descriptors are simply dropped so
                                // that the wrappers and buffer stop referring to them.
                                SetDataDescriptors(IntPtr.Zero, IntPtr.Zero);
                            }
                            // command might have been closed while disposing.
                            if (null != command)
                            {
                                // free the resources needed for a statement
                                try
                                {
                                    // Closes the cursor on the statement. An exception thrown from
                                    // native code is recorded, marked for rethrow and reported
                                    // through HandleUnknownErrors.
                                    UnsafeNativeMethods.Ifx32.SQLFreeStmt(_stmt, 0);//SQLFreeStmt(m_stmt, SQL_CLOSE);
                                    if (tracing)
                                    {
                                        IfxTrace.PDData1(0x1AA20064, 30, IfxDataType.CStr, 0, "SQLFreeStmt came back");
                                    }
                                }
                                catch (Exception excp)
                                {
                                    // System.AccessViolationException
                                    e = excp;

                                    bThrowException = true;
                                    // The handle value is logged as a 32-bit integer in the error
                                    // message.
                                    string msg = "IfxDataReader.Dispose(" + disposing + ")  SQLFreeStmt trapped. _stmt=" + ((IntPtr)_stmt).ToInt32();

                                    IfxConnPool.HandleUnknownErrors(msg, e, true);
                                }

                                if (tracing)
                                {
                                    IfxTrace.PDData1(0x1AA20064, 33, IfxDataType.CStr, 0, "About to call command.CloseFromDataReader");

                                }
                                // CloseFromDataReader, and disposing the command if that was
                                // requested, run under the mutex when latching is on. The release
                                // sits in finally, so a throw cannot leave the mutex held.
                                if (_bUseLatch)
                                {
                                    _mutexDispose.WaitOne();
                                }
                                try
                                {
                                    if (command != null)
                                    {
                                        command.CloseFromDataReader();
                                        // The command is disposed only when OnTermDisposeCommand
                                        // asked for it. Clearing the flag and Command keeps the
                                        // later block from disposing it a second time.
                                        if (m_bDisposeCommand)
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
                                    {
                                        _mutexDispose.ReleaseMutex();
                                    }

                                }
                                if (tracing)
                                {
                                    IfxTrace.PDData1(0x1AA20064, 34, IfxDataType.CStr, 0, "called command.CloseFromDataReader");
                                }
                            }

                        }
                    }
                    // Set to zero on both the disposing and the finalizer path, so later calls do
                    // not touch the handle again.
                    _stmt = IntPtr.Zero;
                }


                if (IntPtr.Zero != _keyinfostmt)
                {
                    if (tracing)
                    {
                        IfxTrace.PDData1(0x1AA20064, 55, IfxDataType.IntV, 0, ((IntPtr)_keyinfostmt).ToInt32());
                    }
                    try
                    {
                        try
                        {
                            //We assume primarykey,special columns and statistics columns are retrieved in implicit transaction. do the transaction commit
                            if (!Connection._dbcWrapper._isInTransaction)
                            {
                                Ifx32.RETCODE enderr = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLEndTran((short)Ifx32.SQL_HANDLE.DBC, Connection._dbcWrapper._dbc, (short)Ifx32.COMPLETE_TYPE.COMMIT);
                                // A failed commit is turned into an exception object and traced
                                // but not thrown here; e keeps only the first such error. This
                                // check runs only when disposing.
                                if (disposing && enderr != Ifx32.RETCODE.SUCCESS)
                                {
                                    IfxException exc = (IfxException)Connection.HandleErrorNoThrow(Connection._dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, enderr);
                                    ADP.TraceException(exc);
                                    if (null == e)
                                    {
                                        e = exc;
                                    }
                                }
                            }
                            // Frees the key-info handle. A non-success code is handled like a
                            // failed commit.
                            Ifx32.RETCODE rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLFreeStmt(_keyinfostmt, 0);
                            if (tracing)
                            {
                                IfxTrace.PDData1(0x1AA20064, 55, IfxDataType.IntV, 0, rc);
                            }
                            if (disposing && Ifx32.RETCODE.SUCCESS != rc)
                            {
                                IfxException exc = (IfxException)Connection.HandleErrorNoThrow(_keyinfostmt, Ifx32.SQL_HANDLE.STMT, rc);
                                ADP.TraceException(exc);
                                if (null == e)
                                {
                                    e = exc;
                                }
                            }
                        }
                        catch (Exception excp)
                        {
                            // An exception from native code replaces any error already held and is
                            // marked for rethrow.
                            e = excp;

                            bThrowException = true;
                            string msg = "IfxDataReader.Dispose(" + disposing + ")  SQLFreeStmt trapped for _keyinfostmt=" + ((IntPtr)_keyinfostmt).ToInt32();

                            IfxConnPool.HandleUnknownErrors(msg, e, true);

                        }
                    }
                    finally
                    {
                        // Set to zero in finally, so the handle is not freed again even after a
                        // failure.
                        _keyinfostmt = IntPtr.Zero;
                    }
                }

                if (disposing)
                {
                    if (tracing)
                    {
                        IfxTrace.PDData1(0x1AA20064, 81, IfxDataType.CStr, 0, "Closed both stmt and keyinfostmt");
                    }
                    // This block runs whether or not a statement handle was present above. With
                    // the command still attached, CloseFromDataReader runs under the same mutex
                    // rules, and the command is disposed if that was requested and has not
                    // happened yet.
                    if (null != command)
                    {
                        if (_bUseLatch)
                        {
                            _mutexDispose.WaitOne();
                        }
                        try
                        {
                            if (command != null)
                            {
                                command.CloseFromDataReader();
                                if (m_bDisposeCommand)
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
                            {
                                _mutexDispose.ReleaseMutex();
                            }
                        }
                        // With CloseConnection behavior, the command's parameter bindings are
                        // marked invalid and the connection itself is closed.
                        if (this.IsBehavior(CommandBehavior.CloseConnection))
                        {
                            if (tracing)
                            {
                                IfxTrace.PDData1(0x1AA20064, 91, IfxDataType.Bool, 0, Connection != null);
                            }
                            command.Parameters.BindingIsValid = false;
                            if (Connection != null)
                            {
                                Connection.Close();
                            }
                            else
                            {
                                ADP.TraceException(new Exception("null cmd connection"));
                            }
                        }
                    }
                    else
                    {
                        // Without a command, the command wrapper takes back the statement itself.
                        if (_cmdWrapper != null)
                        {
                            if (tracing)
                            {
                                IfxTrace.PDData1(0x1AA20064, 92, IfxDataType.CStr, 0, "Closed both stmt and keyinfostmt");
                            }

                            _cmdWrapper.DismissStatement(disposing);
                        }
                    }
                    // Drops every per-result structure, so a disposed reader holds no references
                    // to wrappers, buffer, metadata or overrides.
                    Command = null;
                    _isClosed = true;

                    metadata = null;
                    schemaTable = null;
                    m_dataBuffer = null;
                    m_dataWrappers = null;
                    m_overrideColumnReturnTypes = null;
                    // The row window settings return to -1, which means no skipping and no limit.
                    m_rowsToSkip = -1;
                    m_rowsToLimit = -1;

                    // these are reset since IfxException can be thrown after the delete happens
                    // so every member that may be checked post-delete has to be reset
                    _isRead = false;
                    m_hasRows = -1;
                    _isRowReturningResult = false;
                    _noMoreResults = true;
                    _fieldNameLookup = null;

                    // The mutex is closed once; setting it to null makes repeated disposal skip
                    // this step.
                    if (_mutexDispose != null)
                    {
                        _mutexDispose.Close();
                        _mutexDispose = null;
                    }
                    // Outstanding LOB objects are flagged out of scope before the list is dropped.
                    FreeLobObjectsList();
                    // DO NOT THROW BEFORE ALL CLEAN UP CODE HAS BEEN EXECUTED
                    if (e != null && !_isDisposing)
                    {
                        // Reached only when _isDisposing is false. Everything above has already
                        // been cleaned up, so a throw here leaves nothing half-released.
                        throw e;
                    }
                }
                // Cleared on both paths, so Connection returns null from here on.
                _cmdWrapper = null;
                // Keeps this object reachable until the native calls above have finished.
                GC.KeepAlive(this);
            }
            catch (Exception excp)
            {
                if (bThrowException)
                {
                    if (tracing)
                    {
                        IfxTrace.PDData1(0x1AA20064, 201, IfxDataType.CStr, 0, "Closed both stmt and keyinfostmt");
                    }

                    // Failures from freeing native handles propagate to the caller.
                    throw excp;
                }

                string msg = "IfxDataReader.Dispose(" + disposing + ")";

                IfxConnPool.HandleUnknownErrors(msg, excp, true);
            }
            finally
            {
                // Placed in finally, so the finalizer is suppressed even when cleanup threw.
                GC.SuppressFinalize(this);
            }
            if (tracing)
            {
                IfxTrace.PDExit(0x1AA20064, 0, scopeId);
            }
        }

        [System.Security.SecuritySafeCritical]
        internal void MaterializeDataAndClose()
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry(0x1AA202E0);
            }

            Exception e = null;
            // Moves to the first row. The HasRows test that follows reads the m_hasRows value that
            // this Read has just stored.
            Read();
            if (HasRows)
            {
                for (int i = 0; i < m_dataWrappers.Length; ++i)
                {
                    // Each wrapper's stream is materialized before the statement is freed, because
                    // the wrappers are all that stay readable afterwards.
                    m_dataWrappers[i].MaterializeStream();
                }
            }

            // From here on IsClosed reports false even though _isClosed is set below, so the
            // caller can keep reading this row.
            m_bIsDb2Record = true;

            // if we never created a statement handle (Execute), then don't try to do it here.
            if (IntPtr.Zero != _stmt)
            {
                // Frees the statement's cursor and hands it back to the command, as Dispose does,
                // but without latching, error trapping or draining of later results.
                if (null != command)
                {
                    UnsafeNativeMethods.Ifx32.SQLFreeStmt(_stmt, 0);
                    command.CloseFromDataReader();
                }
                _stmt = IntPtr.Zero;
            }

            if (null != command)
            {
                command.CloseFromDataReader();
            }
            else
            {
                if (_cmdWrapper != null)
                {
                    _cmdWrapper.DismissStatement(true);
                }
            }

            // Marks the reader closed and drops the per-result structures, while the wrappers and
            // their materialized values are kept.
            _isClosed = true;

            metadata = null;
            schemaTable = null;

            // these are reset since IfxException can be thrown after the delete happens
            // so every member that may be checked post-delete has to be reset
            m_hasRows = -1;
            _isRowReturningResult = false;
            _noMoreResults = true;

            if (null != e)
            {
                throw e;
            }
            GC.KeepAlive(this);

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA202E0, 0, scopeId);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public DbDataReader GetData(int i)
        {
            // Nested readers are not supported.
            throw ADP.NotSupported();
        }

        public override string GetDataTypeName(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA306A1, IfxDataType.IntV, 0, i);
            }

            // Needs an attached command and a loaded result. The bounds check uses the output
            // descriptor's column count.
            if (null == command)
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

            // Starts from the generic type name looked up through the column's descriptor type.
            String value = IfxDataDescriptor.GetDDTypeInfo(sqlddDefOutput[i].DDtype).TypeName;
            // On a server whose type string starts with IDS, some generic names are replaced with
            // spellings native to that server.
            if (_bIsIDSServerType)
            {
                switch (value)
                {
                    case "INTEGER":
                        // An INTEGER identity column is reported as SERIAL; other INTEGER columns
                        // keep their name.
                        if (sqlddDefOutput[i].IsIdentityColumn)
                        {
                            value = "SERIAL";
                        }
                        break;
                    case "BIGINT":
                        // Identity is read from the column-info descriptor here. When the server
                        // has the BIGSERIAL_AND_BIGINT feature, only identity columns are renamed,
                        // to BIGSERIAL. Without it, identity columns become SERIAL8 and all others
                        // INT8.
                        if (_cmdWrapper._connection.ServerSupports(IfxServerFeatures.BIGSERIAL_AND_BIGINT))
                        {
                            if (sqlddDefColInfo[i].IsIdentityColumn)
                                value = "BIGSERIAL";
                        }
                        else
                        {
                            if (sqlddDefColInfo[i].IsIdentityColumn)
                                value = "SERIAL8";
                            else
                                value = "INT8";
                        }
                        break;
                    case "DOUBLE PRECISION":
                        value = "DOUBLE";
                        break;
                    // TIMESTAMP is reported as the datetime form with five fraction digits.
                    case "TIMESTAMP":
                        value = "DATETIME YEAR TO FRACTION(5)";
                        break;
                    case "LONG VARCHAR":
                        value = "LVARCHAR";
                        break;
                }
            }

            if (tracing)
            {
                IfxTrace.PDExit1(0x1AA306A1, 0, scopeId, IfxDataType.CStr, 0, value);
            }
            return value;
        }

        public override IEnumerator GetEnumerator()
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry(0x1AA306A2);
            }

            IEnumerator ie = GetEnumeratorInternal();

            if (tracing)
            {
                IfxTrace.PDExit1(0x1AA306A2, 0, scopeId, IfxDataType.CStr, 0, ie);
            }
            return ie;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumeratorInternal();
        }

        private IEnumerator GetEnumeratorInternal()
        {
            // DbEnumerator's second argument is its closeReader flag, so the enumerator closes
            // this reader at the end only when the command ran with SequentialAccess.
            return new DbEnumerator(this, IsBehavior(CommandBehavior.SequentialAccess));
        }

        public override System.Type GetFieldType(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA306A3, IfxDataType.IntV, 0, i);
            }

            // Same preconditions as GetDataTypeName: an attached command, a loaded result and an
            // ordinal in range.
            if (null == command)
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

            Type type;

            // An overridden column reports the overriding type. Only Boolean, String and Byte are
            // accepted, the same three conversions that GetValue performs.
            if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
            {
                switch (OverrideColumnReturnTypes[i])
                {
                    case TypeCode.Boolean:
                        type = typeof(Boolean);
                        break;
                    case TypeCode.String:
                        type = typeof(string);
                        break;
                    case TypeCode.Byte:
                        type = typeof(byte);
                        break;
                    default:
                        throw ADP.InvalidOperation();
                }
            }
            else
            {
                // Otherwise the CLR type comes from the descriptor type table.
                type = IfxDataDescriptor.GetDDTypeInfo(sqlddDefOutput[i].DDtype).DataType;
            }

            if (tracing)
            {
                IfxTrace.PDExit1(0x1AA306A3, 0, scopeId, IfxDataType.CStr, 0, type);
            }
            return type;
        }

        internal IfxType GetIfxType(int i)
        {
            // No command check is made here, unlike GetFieldType; GetXmlReader calls this to
            // detect XML columns.
            if (null == m_sqlddPrefOutput)
            {
                throw ADP.InvalidOperation();
            }

            if ((i < 0) || (i >= m_sqlddPrefOutput.numVals))
            {
                throw new IndexOutOfRangeException();
            }

            return IfxDataDescriptor.GetDDTypeInfo(sqlddDefOutput[i].DDtype).IfxType;
        }

        public override string GetName(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA306A4, IfxDataType.IntV, 0, i);
            }

            string value = null;

            if (null == command)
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

            // Expression columns get an empty name when the connection asks for it.
            if (command._connection._bExprNameAsEmptyStr && sqlddDefColInfo[i].IsExpressionColumn)
            {
                value = "";
            }
            else
            {
                // Names come from the column-info descriptor, which falls back to output when the
                // driver gave no column info.
                value = sqlddDefColInfo[i].Name;
            }

            if (tracing)
            {
                IfxTrace.PDExit1(0x1AA306A4, 0, scopeId, IfxDataType.CStr, 0, value);
            }
            return value;
        }

        public override int GetOrdinal(string value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA306A5, IfxDataType.CStr, 0, value);
            }

            // Throws DataReaderNoData rather than InvalidOperation when no command is attached.
            if (null == command)
            {
                throw ADP.DataReaderNoData();
            }

            if (null == _fieldNameLookup)
            {
                if (null == m_sqlddPrefOutput)
                {
                    throw ADP.DataReaderNoData();
                }

                // places field names in a case insensitive hashtable (used by select to display field names).
                _fieldNameLookup = new FieldNameLookup(this, -1);
            }

            // Later lookups reuse the same map until NextResult or Dispose clears it.
            int ret = _fieldNameLookup.GetOrdinal(value);

            if (tracing)
            {
                IfxTrace.PDExit1(0x1AA306A5, 0, scopeId, IfxDataType.IntV, 0, ret);
            }
            return ret;
        }

        /// Throws no exceptions and returns -1 on failure.
        /// Useful for safe getOrdinal during internal calls, where exception is undesirable.
        /// 
        internal Int32 GetOrdinalNoThrow(String value)
        {
            // Unlike GetOrdinal, this checks neither the command nor the descriptors before
            // building the map.
            if (null == _fieldNameLookup)
            {
                // Places field names in a case insensitive hashtable (used by select to display field names).
                _fieldNameLookup = new FieldNameLookup(this, -1);
            }

            return _fieldNameLookup.IndexOf(value);
        }

        public override Object GetValue(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30075, IfxDataType.IntV, 0, i);
            }

            // Records whether the latch was taken, so finally releases only what was acquired.
            bool bLatchAcquired = false;

            try
            {
                if (_bUseLatch && Connection != null)
                {
                    // to preserver locking order
                    Connection.GetLatchIfConfigured("IfxDataReader._getValue");
                    bLatchAcquired = true;
                }

                // A value is available only while a row is current.
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    // Overridden columns are converted from the wrapper's natural value. A
                    // database NULL comes back as DBNull.Value without conversion.
                    if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
                    {
                        switch (OverrideColumnReturnTypes[i])
                        {
                            case TypeCode.Boolean:
                                if (m_dataWrappers[i].DBNull) // Handles NULLs
                                {
                                    return System.DBNull.Value;
                                }
                                // Convert.ToBoolean follows its usual rules: a numeric 0 gives
                                // false and any other number gives true.
                                return Convert.ToBoolean(m_dataWrappers[i].GetValue());
                            case TypeCode.String:
                                if (m_dataWrappers[i].DBNull) // Handles NULLs
                                {
                                    return System.DBNull.Value;
                                }
                                else
                                {
                                    // The String override reuses the wrapper's string conversion,
                                    // tagged as if it came from GetIfxString.
                                    return GetString(i, "GetIfxString");
                                }
                            case TypeCode.Byte:
                                if (m_dataWrappers[i].DBNull) // Handles NULLs
                                {
                                    return System.DBNull.Value;
                                }
                                else
                                {
                                    // Convert.ToByte throws OverflowException for values outside 0
                                    // to 255.
                                    return Convert.ToByte(m_dataWrappers[i].GetValue());
                                }
                            default:
                                throw ADP.InvalidCast();
                        }
                    }
                    else
                    {
                        // Without an override, the wrapper returns its natural CLR value.
                        return m_dataWrappers[i].GetValue();
                    }
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                // The release happens only when the latch was taken and the connection is still
                // reachable.
                if ((Connection != null) && bLatchAcquired)
                    Connection.ReleaseLatchIfConfigured("IfxDataReader._getValue");

                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA30075, 0, scopeId);
                }
            }
        }


        internal void SetValue(int i, object value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA20302, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    // A column that fails the updatability test raises ColumnNotUpdatable, naming
                    // the column from the column-info descriptor.
                    if (IsColumnUpdatable(i))
                    {
                        m_dataWrappers[i].SetValue(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA20302, 0, scopeId);
                }
            }
        }

        public override Int32 GetValues(Object[] values)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA306A6, IfxDataType.CStr, 0, values);
            }

            if (_isRead)
            {
                if (null == m_outputDD)
                {
                    ADP.TraceException(new Exception("m_outputDD == null"));
                }
                // Fills min(values.Length, column count) slots. A 3-slot array on a 5-column row
                // gets columns 0 to 2 and the call returns 3; an 8-slot array gets 5 values and
                // slots 5 to 7 stay untouched. The count comes from m_outputDD, not from the
                // preferred descriptor.
                Int32 cnt = Math.Min(values.Length, m_outputDD.numVals);
                for (int i = 0; i < cnt; ++i)
                {
                    // Overrides are applied per column exactly as in GetValue, but without taking
                    // the latch.
                    if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
                    {
                        switch (OverrideColumnReturnTypes[i])
                        {
                            case TypeCode.Boolean:
                                if (m_dataWrappers[i].DBNull) // Handles NULLs
                                {
                                    values[i] = System.DBNull.Value;
                                }
                                else
                                {
                                    values[i] = Convert.ToBoolean(m_dataWrappers[i].GetValue());
                                }
                                break;
                            case TypeCode.String:
                                if (m_dataWrappers[i].DBNull) // Handles NULLs
                                {
                                    values[i] = System.DBNull.Value;
                                }
                                else
                                {
                                    values[i] = GetString(i, "GetIfxString");
                                }
                                break;
                            case TypeCode.Byte:
                                if (m_dataWrappers[i].DBNull) // Handles NULLs
                                {
                                    values[i] = System.DBNull.Value;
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA306A6, 0, scopeId);
                }
                return cnt;
            }
            else
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA306A6, -1, scopeId);
                }
                throw ADP.DataReaderNoData();
            }
        }

        // Original SQL type - Ifx type mapping.
        public Object GetIfxValue(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA302DD, IfxDataType.IntV, 0, i);
            }

            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }

                    // Returns the provider-specific value type rather than the CLR one.
                    Object o = (m_dataWrappers[i]).GetIfxValue();

                    // LOB-backed values are registered, so Read can flag them out of scope when
                    // the row changes.
                    if (o is IfxClob || o is IfxBlob || o is IfxXml)
                    {
                        AddDb2LobObjectToList(i, o);
                    }
                    return o;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA302DD, 0, scopeId);
                }
            }
        }



        // Original SQL type - Ifx type mapping.
        public Int32 GetIfxValues(object[] values)
        {

            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA302DE, IfxDataType.CStr, 0, values);
            }

            try
            {
                if (_isRead)
                {
                    if (tracing)
                    {
                        IfxTrace.PDData1(0x1AA302DE, 10, IfxDataType.ParsedPointer, 0, m_outputDD);
                    }

                    if (null == m_outputDD)
                    {
                        ADP.TraceException(new Exception("m_outputDD == null"));
                    }
                    // Same count rule as GetValues. LOB objects returned here are not registered
                    // for out-of-scope marking.
                    Int32 cnt = Math.Min(values.Length, m_outputDD.numVals);
                    for (int i = 0; i < cnt; ++i)
                    {
                        values[i] = (m_dataWrappers[i]).GetIfxValue();
                    }
                    return cnt;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA302DE, 0, scopeId);
                }
            }
        }

        internal void SetValues(object[] values)
        {
            if (_isRead)
            {
                // Null entries are skipped, and so are columns that are not updatable, so unlike
                // SetValue no ColumnNotUpdatable is raised.
                Int32 cnt = Math.Min(values.Length, m_outputDD.numVals);
                for (int i = 0; i < cnt; ++i)
                {
                    if (null != values[i] && IsColumnUpdatable(i))
                    {
                        m_dataWrappers[i].SetValue(values[i]);
                    }
                }
            }
            else
            {
                throw ADP.DataReaderNoData();
            }
        }

        public override Boolean IsDBNull(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA306A7, IfxDataType.IntV, 0, i);
            }

            if (_isRead)
            {

                if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                {
                    if (tracing)
                    {
                        IfxTrace.PDExit(0x1AA306A7, -1, scopeId);
                    }
                    throw new IndexOutOfRangeException();
                }

                // Reads the wrapper's null indicator for the current row.
                Boolean isDBNull = m_dataWrappers[i].DBNull;
                if (tracing)
                {
                    IfxTrace.PDExit1(0x1AA306A7, 0, scopeId, IfxDataType.Bool, 0, isDBNull ? true : false);
                }
                return isDBNull;
            }
            else
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA306A7, -1, scopeId);
                }
                throw ADP.DataReaderNoData();
            }
        }

        internal void SetNull(Int32 i)
        {
            if (_isRead && IsColumnUpdatable(i))
            {
                if (IsColumnUpdatable(i))
                {
                    // Marks the column as database NULL in its wrapper.
                    m_dataWrappers[i].DBNull = true;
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

        internal bool IsSetAsDefault(Int32 i)
        {
            if (_isRead)
            {
                // Asks the wrapper whether the column currently holds the DEFAULT marker set by
                // SetDefault.
                return (m_dataWrappers[i]).IsSetAsDefault();
            }
            else
                throw ADP.DataReaderNoData();

        }

        internal void SetDefault(Int32 i)
        {
            if (_isRead)
            {
                if (IsColumnUpdatable(i))
                {
                    IfxConnection conn = _cmdWrapper._connection;
                    // Besides the usual updatability check, the server must report the
                    // UPDATE_DEFAULT feature; otherwise InvalidOperation is thrown.
                    if (conn.ServerSupports(IfxServerFeatures.UPDATE_DEFAULT))
                    {
                        (m_dataWrappers[i]).SetDefault();
                    }
                    else
                    {
                        throw ADP.InvalidOperation("SetDefault");
                    }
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

        public override Byte GetByte(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA300A6, IfxDataType.IntV, 0, i);
            }

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA300A6, 0, scopeId);
            }

            // Only a column overridden to Byte can be read this way. Every other column, and every
            // other override, throws InvalidCast.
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

            throw ADP.InvalidCast();
        }
        internal void SetByte(Int32 i, Byte value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202E2, IfxDataType.IntV, 0, i);
            }

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA202E2, 0, scopeId);
            }
            // Byte updates are not supported; every call throws InvalidCast.
            throw ADP.InvalidCast();
        }

        public override Char GetChar(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA300A5, IfxDataType.IntV, 0, i);
            }

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA300A5, 0, scopeId);
            }

            if (_isRead)
            {
                if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                {
                    throw new IndexOutOfRangeException();
                }
                // The wrapper converts its stored value to a single character.
                return m_dataWrappers[i].GetCharValue();
            }
            else
                throw ADP.DataReaderNoData();
        }

        internal void SetChar(Int32 i, Char value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202E4, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Conversion and value checks are left to the wrapper's Checked setter; this
                    // method adds only the row and updatability checks. The other typed setters
                    // below follow the same pattern.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetCharValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202E4, 0, scopeId);
                }
            }
        }

        public override Int16 GetInt16(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30099, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    // Conversion from the stored type is done by the wrapper's Int16Value.
                    return m_dataWrappers[i].Int16Value;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA30099, 0, scopeId);
                }
            }
        }

        internal void SetInt16(Int32 i, Int16 value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202FB, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Same row and updatability checks as SetChar, ending in the wrapper's Int16
                    // setter.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetInt16ValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202FB, 0, scopeId);
                }
            }
        }

        public IfxInt16 GetIfxInt16(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30280, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    // IsDBNull repeats the range check. A NULL comes back as IfxInt16.Null only
                    // for an Int16 wrapper, and a NULL in a column of any other type raises
                    // InvalidCast.
                    if (IsDBNull(i))
                    {
                        if (m_dataWrappers[i].DWType == DWTypes.Int16)
                        {
                            return IfxInt16.Null;
                        }
                        else
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    return new IfxInt16(m_dataWrappers[i].Int16Value);
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA30280, 0, scopeId);
                }
            }

        }

        internal void SetIfxInt16(Int32 i, IfxInt16 value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202EB, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Writes through the wrapper's IfxInt16 setter after the usual checks.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetIfxInt16ValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202EB, 0, scopeId);
                }
            }

        }

        public override Int32 GetInt32(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA3009A, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    // Conversion from the stored type is done by the wrapper's Int32Value.
                    return m_dataWrappers[i].Int32Value;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA3009A, 0, scopeId);
                }
            }
        }
        internal void SetInt32(Int32 i, Int32 value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202FC, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Same checks as the other setters, ending in the wrapper's Int32 setter.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetInt32ValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202FC, 0, scopeId);
                }
            }
        }

        public IfxInt32 GetIfxInt32(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30281, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    // A NULL gives IfxInt32.Null only for an Int32 wrapper; a NULL of any other
                    // type is an invalid cast.
                    if (IsDBNull(i))
                    {
                        if (m_dataWrappers[i].DWType == DWTypes.Int32)
                        {
                            return IfxInt32.Null;
                        }
                        else
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    return new IfxInt32(m_dataWrappers[i].Int32Value);
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA30281, 0, scopeId);
                }
            }
        }

        internal void SetIfxInt32(Int32 i, IfxInt32 value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202EC, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Writes through the wrapper's IfxInt32 setter after the usual checks.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetIfxInt32ValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202EC, 0, scopeId);
                }
            }
        }

        public override Int64 GetInt64(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA3009B, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    // Conversion from the stored type is done by the wrapper's Int64Value.
                    return m_dataWrappers[i].Int64Value;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA3009B, 0, scopeId);
                }
            }
        }
        internal void SetInt64(Int32 i, Int64 value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202FD, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Same checks as the other setters, ending in the wrapper's Int64 setter.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetInt64ValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202FD, 0, scopeId);
                }
            }
        }

        public IfxInt64 GetIfxInt64(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30282, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    // A NULL gives IfxInt64.Null only for an Int64 wrapper; a NULL of any other
                    // type is an invalid cast.
                    if (IsDBNull(i))
                    {
                        if (m_dataWrappers[i].DWType == DWTypes.Int64)
                        {
                            return IfxInt64.Null;
                        }
                        else
                        {
                            throw ADP.InvalidCast();
                        }
                    }

                    return new IfxInt64(m_dataWrappers[i].Int64Value);
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA30282, 0, scopeId);
                }
            }
        }

        internal void SetIfxInt64(Int32 i, IfxInt64 value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202ED, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Writes through the wrapper's IfxInt64 setter after the usual checks.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetIfxInt64ValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202ED, 0, scopeId);
                }
            }
        }

        public override Boolean GetBoolean(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA300A4, IfxDataType.IntV, 0, i);
            }


            try
            {
                // On a server whose type string starts with IDS, a boolean is read through
                // GetInt16, and any non-zero value gives true.
                if (_bIsIDSServerType)
                {
                    return Convert.ToBoolean(GetInt16(i));
                }
                else
                {


                    // Otherwise only a column overridden to Boolean can be read, converted with
                    // Convert.ToBoolean; everything else throws InvalidCast.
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

                    throw ADP.InvalidCast();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA300A4, 0, scopeId);
                }
            }
        }

        internal void SetBoolean(Int32 i, Boolean value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202E1, IfxDataType.IntV, 0, i);
            }

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA202E1, 0, scopeId);
            }
            // Boolean updates are not supported; every call throws InvalidCast.
            throw ADP.InvalidCast();
        }

        public override Single GetFloat(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA3009C, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    // Conversion from the stored type is done by the wrapper's SingleValue.
                    return m_dataWrappers[i].SingleValue;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA3009C, 0, scopeId);
                }
            }
        }

        internal void SetFloat(Int32 i, Single value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202F9, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Same checks as the other setters, ending in the wrapper's Single setter.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetSingleValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202F9, 0, scopeId);
                }
            }
        }

        public IfxReal GetIfxReal(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30283, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    // A NULL gives IfxReal.Null only for a Single wrapper.
                    if (IsDBNull(i))
                    {
                        if (m_dataWrappers[i].DWType == DWTypes.Single)
                        {
                            return IfxReal.Null;
                        }
                        else
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    // Unlike the integer getters, a non-NULL value also needs a Single wrapper; no
                    // conversion from another stored type is attempted.
                    if (m_dataWrappers[i].DWType == DWTypes.Single)
                    {
                        return new IfxReal(m_dataWrappers[i].SingleValue);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA30283, 0, scopeId);
                }
            }
        }

        internal void SetIfxReal(Int32 i, IfxReal value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202EE, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetIfxRealValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202EE, 0, scopeId);
                }
            }
        }

        internal IfxReal370 GetIfxReal370(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30449, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // No range check comes before this; IsDBNull performs it.
                    if (IsDBNull(i))
                    {
                        if (m_dataWrappers[i].DWType == DWTypes.IfxReal370)
                        {
                            return IfxReal370.Null;
                        }
                        else
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    // A non-NULL value is returned as the wrapper's IfxReal370Value with no extra
                    // type test.
                    return m_dataWrappers[i].IfxReal370Value;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA30449, 0, scopeId);
                }
            }
        }

        internal void SetIfxReal370(Int32 i, IfxReal370 value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA2044A, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Same checks as the other setters, ending in the wrapper's IfxReal370 setter.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetIfxReal370ValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA2044A, 0, scopeId);
                }
            }
        }

        public DateTime GetDate(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA3009F, IfxDataType.IntV, 0, i);

            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }


                    // Overridden columns are refused before the type test.
                    if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
                    {
                        throw ADP.InvalidCast();
                    }


                    // Only a DateTime wrapper is accepted here, whereas GetDateTime leaves the
                    // conversion to the wrapper.
                    if (m_dataWrappers[i].DWType == DWTypes.DateTime)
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA3009F, 0, scopeId);
                }
            }
        }

        internal void SetDate(Int32 i, DateTime value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202F4, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (IsColumnUpdatable(i))
                    {
                        // The update also needs a DateTime wrapper, after the updatability check.
                        if (m_dataWrappers[i].DWType == DWTypes.DateTime)
                        {
                            m_dataWrappers[i].SetDateTimeValueChecked(value);
                        }
                        else
                        {
                            throw ADP.InvalidCast();
                        }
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202F4, 0, scopeId);
                }
            }
        }

        public IfxDate GetIfxDate(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30286, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    // A NULL gives IfxDate.Null only for a DateTime wrapper.
                    if (IsDBNull(i))
                    {
                        if (m_dataWrappers[i].DWType == DWTypes.DateTime)
                        {
                            return IfxDate.Null;
                        }
                        else
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    // A non-NULL value comes from the wrapper's IfxDateValue.
                    return m_dataWrappers[i].IfxDateValue;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA30286, 0, scopeId);
                }
            }
        }

        internal void SetIfxDate(Int32 i, IfxDate value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202E8, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetIfxDateValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202E8, 0, scopeId);
                }
            }
        }

        public override DateTime GetDateTime(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA300A1, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }

                    if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
                    {
                        throw ADP.InvalidCast();
                    }

                    // No wrapper type test here; the wrapper's DateTimeValue does the conversion.
                    return m_dataWrappers[i].DateTimeValue;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA300A1, 0, scopeId);
                }
            }
        }
        internal void SetDateTime(Int32 i, DateTime value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202F5, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Same checks as the other setters, ending in the wrapper's DateTime setter.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDateTimeValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202F5, 0, scopeId);
                }
            }
        }

        /// <summary>
        /// Gets the value of the specified column as a <see cref="System.DateTimeOffset"/> value
        /// </summary>
        /// <param name="i">The index of the column being retrieved</param>
        /// <returns>The retrieved value</returns>
        public DateTimeOffset GetDateTimeOffset(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA305BA, IfxDataType.IntV, 0, i);
            }

            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }

                    if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
                    {
                        throw ADP.InvalidCast();
                    }

                    // Overridden columns are refused, and the wrapper's DateTimeOffsetValue does
                    // the conversion.
                    return m_dataWrappers[i].DateTimeOffsetValue;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA305BA, 0, scopeId);
                }
            }
        }

        /// <summary>
        /// Sets the value of the specified column as a <see cref="System.DateTimeOffset"/> value
        /// </summary>
        /// <param name="i">The index of the column being set</param>
        /// <param name="value">The value to update the column with</param>
        internal void SetDateTimeOffset(Int32 i, DateTimeOffset value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA205BB, IfxDataType.IntV, 0, i);
            }

            try
            {
                if (_isRead)
                {
                    // Same checks as the other setters, ending in the wrapper's DateTimeOffset
                    // setter.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDateTimeOffsetValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA205BB, 0, scopeId);
                }
            }
        }

        /// <summary>
        /// Gets the value of the specified column as a <see cref="IfxDateTime"/> value
        /// </summary>
        /// <param name="i">The index of the column being retrieved</param>
        /// <returns>The retrieved value</returns>
        public IfxDateTime GetIfxDateTime(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30288, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    if (IsDBNull(i))
                    {
                        // Both plain and extended datetime wrappers give IfxDateTime.Null for a
                        // NULL.
                        if (m_dataWrappers[i].DWType == DWTypes.IfxDateTime
                            || m_dataWrappers[i].DWType == DWTypes.IfxDateTimeExt)
                        {
                            return IfxDateTime.Null;
                        }
                        else
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    return m_dataWrappers[i].IfxDateTimeValue;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA30288, 0, scopeId);
                }
            }
        }

        /// <summary>
        /// Sets the value of the specified column as a <see cref="IfxDateTime"/> value
        /// </summary>
        /// <param name="i">The index of the column being set</param>
        /// <param name="value">The value to update the column with</param>
        internal void SetIfxDateTime(Int32 i, IfxDateTime value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202E7, IfxDataType.IntV, 0, i);
            }

            try
            {
                if (_isRead)
                {
                    // Same checks as the other setters, ending in the wrapper's IfxDateTime
                    // setter.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetIfxDateTimeValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202E7, 0, scopeId);
                }
            }
        }

        /// <summary>
        /// Gets the value of the specified column as a <see cref="IfxDateTimeOffset"/> value
        /// </summary>
        /// <param name="i">The index of the column being retrieved</param>
        /// <returns>The retrieved value</returns>
        public IfxDateTimeOffset GetIfxDateTimeOffset(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA305BC, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    if (IsDBNull(i))
                    {
                        // A NULL gives IfxDateTimeOffset.Null only for an IfxDateTimeOffset
                        // wrapper.
                        if (m_dataWrappers[i].DWType == DWTypes.IfxDateTimeOffset)
                        {
                            return IfxDateTimeOffset.Null;
                        }
                        else
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    return m_dataWrappers[i].IfxDateTimeOffsetValue;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA305BC, 0, scopeId);
                }
            }
        }

        /// <summary>
        /// Sets the value of the specified column as a <see cref="IfxDateTimeOffset"/> value
        /// </summary>
        /// <param name="i">The index of the column being set</param>
        /// <param name="value">The value to update the column with</param>
        internal void SetIfxDateTimeOffset(Int32 i, IfxDateTimeOffset value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA205BD, IfxDataType.IntV, 0, i);
            }

            try
            {
                if (_isRead)
                {
                    // Same checks as the other setters, ending in the wrapper's IfxDateTimeOffset
                    // setter.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetIfxDateTimeOffsetValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA205BD, 0, scopeId);
                }
            }
        }

        public override Decimal GetDecimal(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA3009E, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }

                    if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
                    {
                        throw ADP.InvalidCast();
                    }

                    // Goes through the wrapper's IfxDecimal value and returns its
                    // ValueApproximate.
                    return (m_dataWrappers[i]).IfxDecimalValue.ValueApproximate;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA3009E, 0, scopeId);
                }
            }
        }

        internal void SetDecimal(Int32 i, Decimal value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202F6, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Same checks as the other setters, ending in the wrapper's Decimal setter.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDecimalValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202F6, 0, scopeId);
                }
            }
        }

        public IfxDecimal GetIfxDecimal(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30285, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    if (IsDBNull(i))
                    {
                        // A NULL gives IfxDecimal.Null only for an IfxDecimal wrapper.
                        if (m_dataWrappers[i].DWType == DWTypes.IfxDecimal)
                        {
                            return IfxDecimal.Null;
                        }
                        else
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    return m_dataWrappers[i].IfxDecimalValue;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA30285, 0, scopeId);
                }
            }
        }

        internal void SetIfxDecimal(Int32 i, IfxDecimal value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202E9, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Same checks as the other setters, ending in the wrapper's IfxDecimal setter.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetIfxDecimalValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202E9, 0, scopeId);
                }
            }
        }

        public IfxDecimalFloat GetIfxDecimalFloat(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA304BF, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        // This getter reports a bad ordinal through ADP.IndexOutOfRange, which
                        // carries the index, rather than a bare IndexOutOfRangeException.
                        throw ADP.IndexOutOfRange(i);
                    }
                    if (IsDBNull(i))
                    {
                        if (m_dataWrappers[i].DWType == DWTypes.IfxDecimalFloat)
                        {
                            return IfxDecimalFloat.Null;
                        }
                        else
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    return m_dataWrappers[i].IfxDecimalFloatValue;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA304BF, 0, scopeId);
                }
            }
        }

        internal void SetIfxDecimalFloat(Int32 i, IfxDecimalFloat value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA204C0, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Same checks as the other setters, ending in the wrapper's IfxDecimalFloat
                    // setter.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetIfxDecimalFloatValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA204C0, 0, scopeId);
                }
            }
        }

        public override Double GetDouble(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA3009D, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    // Conversion from the stored type is done by the wrapper's DoubleValue.
                    return m_dataWrappers[i].DoubleValue;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA3009D, 0, scopeId);
                }
            }
        }

        internal void SetDouble(Int32 i, Double value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202F8, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Same checks as the other setters, ending in the wrapper's Double setter.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetDoubleValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202F8, 0, scopeId);
                }
            }
        }

        public IfxDouble GetIfxDouble(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30284, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    if (IsDBNull(i))
                    {
                        // Double, decimal-float and Real370 wrappers all turn a NULL into
                        // IfxDouble.Null; a non-NULL value goes through DoubleValue.
                        if (m_dataWrappers[i].DWType == DWTypes.Double
                            || m_dataWrappers[i].DWType == DWTypes.IfxDecimalFloat
                            || m_dataWrappers[i].DWType == DWTypes.IfxReal370)
                        {
                            return IfxDouble.Null;
                        }
                        else
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    return new IfxDouble(m_dataWrappers[i].DoubleValue);
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA30284, 0, scopeId);
                }
            }
        }

        internal void SetIfxDouble(Int32 i, IfxDouble value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202EA, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Same checks as the other setters, ending in the wrapper's IfxDouble setter.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetIfxDoubleValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202EA, 0, scopeId);
                }
            }
        }

        public override Guid GetGuid(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA300A2, IfxDataType.IntV, 0, i);
            }

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA300A2, 0, scopeId);
            }
            // GUID columns are not supported; every call throws InvalidCast.
            throw ADP.InvalidCast();
        }
        internal void SetGuid(Int32 i, Guid value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202FA, IfxDataType.IntV, 0, i);
            }

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA202FA, 0, scopeId);
            }
            // GUID updates are not supported either.
            throw ADP.InvalidCast();
        }

        public override String GetString(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA300A3, IfxDataType.IntV, 0, i);
            }

            bool bLatchAcquired = false;
            try
            {
                if (_bUseLatch && Connection != null)
                {
                    // to preserver locking order
                    Connection.GetLatchIfConfigured("IfxDataReader.GetString");
                    bLatchAcquired = true;
                }

                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }

                    String value = null;
                    // XML wrappers are serialized through their IfxXml object. All other types use
                    // the wrapper's string conversion, tagged with the caller's name.
                    if (m_dataWrappers[i].DWType == DWTypes.XmlBytes
                        || m_dataWrappers[i].DWType == DWTypes.XmlStream)
                    {
                        value = m_dataWrappers[i].IfxXmlValue().GetString();
                    }
                    else
                    {
                        value = GetString(i, "GetString");
                    }

                    return value;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if ((Connection != null) && bLatchAcquired)
                    Connection.ReleaseLatchIfConfigured("IfxDataReader.GetString");

                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA300A3, 0, scopeId);
                }
            }
        }

        private string GetString(int i, string calledFrom)
        {
            // Passes the public caller's name on to the wrapper's string conversion.
            return m_dataWrappers[i].GetStringValue(calledFrom);
        }

        public IfxString GetIfxString(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30289, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }

                    // A NULL of any column type gives IfxString.Null, unlike the numeric Ifx
                    // getters, which check the wrapper type first.
                    if (IsDBNull(i))
                    {
                        return IfxString.Null;
                    }
                    return new IfxString(GetString(i, "GetIfxString"));
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA30289, 0, scopeId);
                }
            }
        }

        internal void SetString(Int32 i, String value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202FF, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Same checks as the other setters, ending in the wrapper's string setter.
                    if (IsColumnUpdatable(i))
                    {
                        m_dataWrappers[i].SetStringValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202FF, 0, scopeId);
                }
            }
        }

        internal void SetIfxString(Int32 i, IfxString value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202EF, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (IsColumnUpdatable(i))
                    {
                        // LOB columns cannot be updated through IfxString and raise InvalidCast.
                        if (!m_sqlddPrefOutput[i].IsLob)
                        {
                            m_dataWrappers[i].SetIfxStringValueChecked(value);
                        }
                        else
                        {
                            throw ADP.InvalidCast();
                        }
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202EF, 0, scopeId);
                }
            }
        }

        public TimeSpan GetTime(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA300A0, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }

                    if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
                    {
                        throw ADP.InvalidCast();
                    }

                    // GetTime and GetTimeSpan are identical: both read TimeSpanValue and refuse
                    // overridden columns.
                    return m_dataWrappers[i].TimeSpanValue;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA300A0, 0, scopeId);
                }
            }
        }
        internal void SetTime(Int32 i, System.TimeSpan value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA20300, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Same checks as the other setters, ending in the wrapper's TimeSpan setter.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetTimeSpanValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA20300, 0, scopeId);
                }
            }
        }

        public IfxTime GetIfxTime(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30287, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    if (IsDBNull(i))
                    {
                        // A NULL gives IfxTime.Null only for a TimeSpan wrapper.
                        if (m_dataWrappers[i].DWType == DWTypes.TimeSpan)
                        {
                            return IfxTime.Null;
                        }
                        else
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    return new IfxTime(m_dataWrappers[i].TimeSpanValue);
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA30287, 0, scopeId);
                }
            }
        }

        internal void SetIfxTime(Int32 i, IfxTime value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202F0, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Same checks as the other setters, ending in the wrapper's IfxTime setter.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetIfxTimeValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202F0, 0, scopeId);
                }
            }
        }

        public TimeSpan GetTimeSpan(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA300BF, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }

                    if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
                    {
                        throw ADP.InvalidCast();
                    }

                    // Same path as GetTime.
                    return m_dataWrappers[i].TimeSpanValue;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA300BF, 0, scopeId);
                }
            }
        }

        internal void SetTimeSpan(Int32 i, System.TimeSpan value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA20301, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Same path as SetTime.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetTimeSpanValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA20301, 0, scopeId);
                }
            }
        }

        // Returns Int64 to be compatible with SqlServer.
        public override Int64 GetBytes(Int32 i, Int64 dataIndex, Byte[] buffer, Int32 bufferIndex, Int32 length)
        {

            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry5(0x1AA300A8, IfxDataType.IntV, 0, i, IfxDataType.IntV, 0, dataIndex, IfxDataType.ByteBuffer, 0, buffer, IfxDataType.IntV, 0, bufferIndex, IfxDataType.IntV, 0, length);
            }

            bool bLatchAcquired = false;

            try
            {
                // Checks run in this order: closed reader, no current row, NULL value, a source
                // offset above Int32.MaxValue, a negative buffer offset or length, and only then
                // the column range. IsDBNull makes its own range check, so a bad ordinal fails
                // there first.
                if (IsClosed)
                {
                    throw ADP.DataReaderNoData();
                }

                if (!_isRead)
                {
                    throw ADP.DataReaderNoData();
                }

                if (IsDBNull(i))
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
                if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                {
                    throw new IndexOutOfRangeException();
                }

                // The latch is taken only after validation, so a failed check never holds it.
                if (_bUseLatch && Connection != null)
                {
                    // to preserver locking order
                    Connection.GetLatchIfConfigured("IfxDataReader.GetBytes");
                    bLatchAcquired = true;
                }

                // Binary stream, byte and row-id columns are read through an IfxBlob view of the
                // wrapper.
                if (m_dataWrappers[i].DWType == DWTypes.BinaryStream || m_dataWrappers[i].DWType == DWTypes.Bytes
                    || m_dataWrappers[i].DWType == DWTypes.RowId)
                {
                    IfxBlob iBlob = m_dataWrappers[i].IfxBlobValue();
                    // Outside SequentialAccess the blob is asked to cache its data; with
                    // SequentialAccess no caching is requested.
                    if (!IsBehavior(CommandBehavior.SequentialAccess))
                    {
                        iBlob.RequestCacheData();
                    }
                    // A null buffer returns the total length, so callers can size a buffer first.
                    // A length of 0 returns 0 without reading.
                    if (null == buffer)
                    {
                        return iBlob.Length;
                    }
                    else if (0 == length)
                    {
                        return (Int64)0;
                    }
                    else
                    {
                        // Returns the count reported by the blob for this chunk.
                        Int64 bytesRead = iBlob.GetBytes(dataIndex, buffer, bufferIndex, length);
                        return bytesRead;
                    }
                }
                else if (m_dataWrappers[i].DWType == DWTypes.XmlStream || m_dataWrappers[i].DWType == DWTypes.XmlBytes)
                {
                    // XML columns expose their bytes the same way through IfxXml, with the same
                    // null-buffer and zero-length rules.
                    IfxXml iXml = m_dataWrappers[i].IfxXmlValue();
                    if (!IsBehavior(CommandBehavior.SequentialAccess))
                    {
                        iXml.RequestCacheData();
                    }
                    if (null == buffer)
                    {
                        return iXml.Length;
                    }
                    else if (0 == length)
                    {
                        return (Int64)0;
                    }
                    else
                    {
                        Int64 bytesRead = iXml.GetBytes(dataIndex, buffer, bufferIndex, length);
                        return bytesRead;
                    }
                }
                else
                {
                    throw ADP.InvalidCast();
                }
            }
            finally
            {
                if ((Connection != null) && bLatchAcquired)
                    Connection.ReleaseLatchIfConfigured("IfxDataReader.GetBytes");

                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA300A8, 0, scopeId);
                }
            }
        }

        /// <summary>
        /// Returns the value of the specified column as an instance of <see cref="IfxBinary"/>
        /// </summary>
        /// <param name="i">The index of the column to retrieved</param>
        /// <returns>An instance of <see cref="IfxBinary"/> that represents the
        /// value of the specified column. Only returns non-LOB byte[] columns.</returns>
        public IfxBinary GetIfxBinary(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA3028A, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }

                    // Only non-LOB byte columns qualify; LOB columns must go through GetIfxBlob or
                    // GetBytes.
                    if (m_dataWrappers[i].DWType == DWTypes.Bytes && !m_sqlddPrefOutput[i].IsLob)
                    {

                        if (IsDBNull(i))
                        {
                            return IfxBinary.Null;
                        }
                        return new IfxBinary(m_dataWrappers[i].GetBytesValue());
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA3028A, 0, scopeId);
                }
            }
        }

        /// <summary>
        /// Gets the value of the specified column as an instance of IfxRowId
        /// </summary>
        /// <param name="i">The index of the column being retrieved.</param>
        /// <returns>An instance of IfxRowId that represents the value of the specified column</returns>
        public IfxRowId GetIfxRowId(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30451, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    // Only row-id wrappers are accepted; a NULL gives IfxRowId.Null.
                    if (m_dataWrappers[i].DWType == DWTypes.RowId)
                    {
                        return IsDBNull(i) ? IfxRowId.Null : new IfxRowId(m_dataWrappers[i].GetBytesValue());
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA30451, 0, scopeId);
                }
            }
        }

        internal void SetBytes(Int32 i, Byte[] value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202E3, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (IsColumnUpdatable(i))
                    {
                        // LOB columns cannot be updated with a byte array and raise InvalidCast.
                        if (!m_sqlddPrefOutput[i].IsLob)
                        {
                            m_dataWrappers[i].SetBytesValueChecked(value);
                        }
                        else
                        {
                            throw ADP.InvalidCast();
                        }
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202E3, 0, scopeId);
                }
            }
        }

        internal void SetIfxBinary(Int32 i, IfxBinary value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202E6, IfxDataType.IntV, 0, i);
            }


            try
            {
                if (_isRead)
                {
                    if (IsColumnUpdatable(i))
                    {
                        // Same LOB restriction as SetBytes.
                        if (!m_sqlddPrefOutput[i].IsLob)
                        {
                            m_dataWrappers[i].SetIfxBinaryValueChecked(value);
                        }
                        else
                        {
                            throw ADP.InvalidCast();
                        }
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202E6, 0, scopeId);
                }
            }
        }

        public override Int64 GetChars(Int32 i, Int64 dataIndex, Char[] buffer, Int32 bufferIndex, Int32 length)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry5(0x1AA300A7, IfxDataType.IntV, 0, i, IfxDataType.IntV, 0, dataIndex, IfxDataType.CStr, 0, buffer, IfxDataType.IntV, 0, bufferIndex, IfxDataType.IntV, 0, length);
            }

            bool bLatchAcquired = false;
            try
            {
                if (IsClosed)
                {
                    throw ADP.DataReaderNoData();
                }

                if (!_isRead)
                {
                    throw ADP.DataReaderNoData();
                }

                if (IsDBNull(i))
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
                if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                {
                    throw new IndexOutOfRangeException();
                }

                if (_bUseLatch && Connection != null)
                {
                    // to preserver locking order
                    Connection.GetLatchIfConfigured("IfxDataReader.GetChars");
                    bLatchAcquired = true;
                }

                // Character stream and plain string columns are read through an IfxClob view, with
                // the same caching, null-buffer and zero-length rules as GetBytes. Offsets and
                // lengths count characters.
                if (m_dataWrappers[i].DWType == DWTypes.CharacterStream || m_dataWrappers[i].DWType == DWTypes.String)
                {

                    IfxClob iClob = m_dataWrappers[i].IfxClobValue();

                    if (!IsBehavior(CommandBehavior.SequentialAccess))
                    {
                        iClob.RequestCacheData();
                    }

                    if (null == buffer)
                    {
                        return iClob.Length;
                    }
                    else if (0 == length)
                    {
                        return (Int64)0;
                    }
                    else
                    {
                        Int64 charsRead = iClob.GetChars(dataIndex, buffer, bufferIndex, length);
                        return charsRead;
                    }
                }
                else
                {
                    throw ADP.InvalidCast();
                }
            }
            finally
            {
                if ((Connection != null) && bLatchAcquired)
                    Connection.ReleaseLatchIfConfigured("IfxDataReader.GetChars");

                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA300A7, 0, scopeId);
                }
            }
        }

        /// <summary>
        /// Gets an instance of System.Xml.XmlReader that can be used to iterate through
        /// and analyze an XML fragment returned inside of the resultset.
        /// </summary>
        public System.Xml.XmlReader GetXmlReader(int column)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30128, IfxDataType.IntV, 0, column);
            }

            try
            {
                if (_isRead)
                {
                    if (column < 0 || column >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    // Passes false for both the SAX flag and the close-data-reader flag.
                    System.Xml.XmlReader reader = GetXmlReader(column, false, false);
                    return reader;
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA30128, 0, scopeId);
                }
            }
        }

        internal void SetChars(Int32 i, Char[] value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202E5, IfxDataType.IntV, 0, i);
            }

            try
            {
                if (_isRead)
                {
                    // Same checks as the other setters, ending in the wrapper's character-array
                    // setter.
                    if (IsColumnUpdatable(i))
                        m_dataWrappers[i].SetCharsValueChecked(value);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202E5, 0, scopeId);
                }
            }
        }

        internal XmlReader GetXmlSaxReader(int i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry(0x1AA2017F);
            }


            // Same as GetXmlReader, but with the SAX flag set.
            XmlReader realXmlReader = GetXmlReader(i, true, false);

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA2017F, 0, scopeId);
            }
            return realXmlReader;
        }

        internal XmlReader GetXmlReader(int column, bool bSax, bool bCloseDR)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry(0x1AA201C9);
            }

            System.Xml.XmlReader reader = null;

            // Tests the raw _isClosed flag, so even a materialized reader is refused here.
            if (_isClosed || !_isRead || IsDBNull(column))
            {
                throw ADP.DataReaderNoData();
            }

            // Make sure we don't materialize the current resultset which might
            // contain large objects
            if (!IfxDataDescriptor.DDTypeValidForXmlReader((DDTypes)sqlddDefOutput[column].DDtype))
            {
                throw ADP.InvalidCast();
            }

            // Binary or XML-typed columns are streamed as bytes through IfxStream. Character
            // columns go through IfxTextReader.
            if (GetFieldType(column) == typeof(Byte[]) || GetIfxType(column) == IfxType.Xml)
            {
                if (tracing)
                {
                    scopeId |= 0x10;
                }
                IfxStream iXmlStream = new IfxStream(this, column, bCloseDR, m_dataWrappers[column].IsXml);
                reader = new IfxXmlTextReader(iXmlStream);
            }

            else
            {
                IfxTextReader xmlTextReader = new IfxTextReader(this, column, bCloseDR);

                // In the non-SAX case, the text reader is wrapped in an IfxXmlTextReader.
                if (!bSax)
                {
                    // Construct the streaming XmlTextReader
                    if (tracing)
                    {
                        scopeId |= 0x0200;
                    }
                    reader = new IfxXmlTextReader(xmlTextReader);
                }
                else
                {
                    if (tracing)
                    {
                        scopeId |= 0x4000;
                    }
                }
            }
            if (tracing)
            {
                IfxTrace.PDExit(0x1AA201C9, 0, scopeId);
            }

            return reader;
        }

        internal System.IO.Stream GetStream(int i, bool bCloseDR)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry(0x1AA206A8);
            }


            try
            {
                if (IsClosed || !_isRead)
                {
                    throw ADP.DataReaderNoData();
                }

                // No range or type check is made here; the public overload does both.
                IfxStream iStream = new IfxStream(this, i, bCloseDR, m_dataWrappers[i].IsXml);
                return iStream;
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA206A8, 0, scopeId);
                }
            }
        }

        public System.IO.Stream GetStream(int column)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30197, IfxDataType.IntV, 0, column);
            }


            try
            {
                if (_isRead)
                {
                    if (column < 0 || column >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    // Only descriptor types that DDTypeValidForStream accepts can be streamed.
                    if (IfxDataDescriptor.DDTypeValidForStream((DDTypes)m_sqlddPrefOutput[column].DDtype))
                    {
                        return GetStream(column, false);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA30197, 0, scopeId);
                }
            }
        }

        // Returns the IfxXml object directly that allows users to retrieve the information easily.
        internal IfxXml GetIfxXml(int column)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA3028E, IfxDataType.IntV, 0, column);
            }


            IfxXml ifxXml;
            if (_isRead)
            {
                if (column < 0 || column >= m_sqlddPrefOutput.numVals)
                {
                    throw new IndexOutOfRangeException();
                }
                ifxXml = m_dataWrappers[column].IfxXmlValue();

                // Copies the wrapper's test flag onto the returned object.
                ifxXml.m_testFlag = m_dataWrappers[column].m_testFlag;
                // Only non-NULL XML values are registered for out-of-scope marking.
                if (!ifxXml.IsNull)
                {
                    AddDb2LobObjectToList(column, ifxXml);
                }
            }
            else
            {
                throw ADP.DataReaderNoData();
            }

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA3028E, 0, scopeId);
            }
            return ifxXml;
        }

        //This is to get the Xml reference when returned from a function. RequestCacheData needs to be done on this object
        // before we can read data from it.       
        internal IfxXml GetIfxXmlForReturn(int column)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA3028E, IfxDataType.IntV, 0, column);
            }

            IfxXml ifxXml;
            if (_isRead)
            {
                if (column < 0 || column >= m_sqlddPrefOutput.numVals)
                {
                    throw new IndexOutOfRangeException();
                }

                ifxXml = m_dataWrappers[column].IfxXmlValue();
                ifxXml.RequestCacheData();

                // Same registration rule as GetIfxXml, applied after the cache request.
                if (!ifxXml.IsNull)
                {
                    AddDb2LobObjectToList(column, ifxXml);
                }
            }
            else
            {
                throw ADP.DataReaderNoData();
            }

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA30502, 0, scopeId);
            }
            return ifxXml;
        }
        internal void SetIfxXml(int column, IfxXml value)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA202F3, IfxDataType.IntV, 0, column);
            }


            try
            {
                if (_isRead)
                {
                    if (IsColumnUpdatable(column))
                    {
                        // The mask clears bit 0, which BuildMetaDataInfo reads as the nullable
                        // flag, so the nullable and non-nullable forms of the same descriptor type
                        // both match.
                        if ((m_outputDD[column].DDtype & 0xFFFE) == 0x72)
                        {
                            m_dataWrappers[column].SetIfxXmlValueChecked(value);
                        }
                    }
                    else
                    {
                        throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[column].Name);
                    }
                }
                else
                {
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202F3, 0, scopeId);
                }
            }
        }

        public IfxBlob GetIfxBlob(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA304C9, IfxDataType.IntV, 0, i);
            }


            IfxBlob iBlob;
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    // Only LOB columns can be returned as IfxBlob. Non-NULL ones are registered
                    // for out-of-scope marking.
                    if (m_sqlddPrefOutput[i].IsLob)
                    {
                        iBlob = (m_dataWrappers[i]).IfxBlobValue();
                        iBlob.m_testFlag = m_dataWrappers[i].m_testFlag;
                        if (!iBlob.IsNull)
                        {
                            AddDb2LobObjectToList(i, iBlob);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA304C9, 0, scopeId);
                }
            }
            return iBlob;
        }

        public IfxClob GetIfxClob(Int32 i)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA304CA, IfxDataType.IntV, 0, i);
            }


            IfxClob iClob;
            try
            {
                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }
                    // Same rules as GetIfxBlob, for character LOBs.
                    if (m_sqlddPrefOutput[i].IsLob)
                    {
                        iClob = (m_dataWrappers[i]).IfxClobValue();
                        iClob.m_testFlag = m_dataWrappers[i].m_testFlag;
                        if (!iClob.IsNull)
                        {
                            AddDb2LobObjectToList(i, iClob);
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA304CA, 0, scopeId);
                }
            }
            return iClob;
        }



        private IfxCommand _xmlSchemaCommand;

        internal IfxCommand GetCachedXmlSchemaCommand()
        {
            // One command per reader is reused. The first call creates it on the connection, and
            // later calls clear its text and parameters before handing it back.
            if (_xmlSchemaCommand == null)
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

        public XmlSchemaSet GetXmlSchemaSet(int column)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30277, IfxDataType.IntV, 0, column);
            }

            // Looks up the schema for a column through a catalog query built from its name.
            XmlSchemaSet schemaSet = (XmlSchemaSet)GetXmlSchemaSetOrCollection(column, true);

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA30277, 0, scopeId);
            }
            return schemaSet;
        }

        public XmlSchemaSet GetXmlSchemaSet(Int64 xsrObjectId)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30278, IfxDataType.CStr, 0, xsrObjectId);
            }


            // Looks up a schema directly by object id.
            XmlSchemaSet schemaSet = (XmlSchemaSet)GetXmlSchemaSetOrCollection(xsrObjectId, true);

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA30278, 0, scopeId);
            }
            return schemaSet;
        }

        internal XmlSchemaSet GetXmlSchemaSet(IfxXsrObjectId xsrObjectId)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA30279, IfxDataType.CStr, 0, xsrObjectId.Value.ToString());
            }


            XmlSchemaSet schemaSet = (XmlSchemaSet)GetXmlSchemaSetOrCollection(xsrObjectId, true);

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA30279, 0, scopeId);
            }
            return schemaSet;
        }

        internal IfxXsrObjectId GetIfxXsrObjectId(int column)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry1(0x1AA3027D, IfxDataType.IntV, 0, column);
            }


            try
            {
                // Needs the connection's XML feature; otherwise NotSupported is thrown.
                if (Connection.ServerSupports(IfxServerFeatures.XML))
                {
                    if (_isRead)
                    {
                        if (column < 0 || column >= m_sqlddPrefOutput.numVals)
                        {
                            throw new IndexOutOfRangeException();
                        }

                        IfxXsrObjectId returnvalue;
                        if (IsDBNull(column))
                        {
                            // A NULL gives an empty object id for an Int64 column, or for an Int32
                            // column on Ifx_390. Any other NULL column is an invalid cast.
                            if (m_dataWrappers[column].DWType == DWTypes.Int64
                            || (Connection.eServerType == IfxServerTypes.Ifx_390 && m_dataWrappers[column].DWType == DWTypes.Int32))
                            {
                                if (tracing)
                                {
                                    scopeId |= 0x0200;
                                }
                                returnvalue = new IfxXsrObjectId();
                            }
                            else
                            {
                                throw ADP.InvalidCast();
                            }
                        }
                        else
                        {
                            if (tracing)
                            {
                                scopeId |= 0x4000;
                            }
                            // Non-NULL ids are read as Int32 on Ifx_390 and as Int64 elsewhere.
                            returnvalue = new IfxXsrObjectId(Connection.eServerType == IfxServerTypes.Ifx_390 ? this.GetInt32(column) : this.GetInt64(column));
                        }
                        return returnvalue;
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
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA3027D, 0, scopeId);
                }
            }
        }

        private CommandBuilder _xmlSchemaCommandBuilder = null;
        private object GetXmlSchemaSetOrCollection(int col, bool bSchemaSet)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry2(0x1AA2028B, IfxDataType.IntV, 0, col, IfxDataType.Bool, 0, bSchemaSet);
            }

            // Needs the XMLXSROBJECTID feature.
            if (Connection.ServerSupports(IfxServerFeatures.XMLXSROBJECTID))
            {
                // The command builder is created once and reused for later columns.
                if (_xmlSchemaCommandBuilder == null)
                {
                    _xmlSchemaCommandBuilder = new CommandBuilder(null);
                }
                // Builds the catalog query from the column's name in the column-info descriptor.
                IfxCommand cmdDBCatalog = _xmlSchemaCommandBuilder.BuildXsrObjectIdCommand(sqlddDefColInfo[col].Name, this);

                if (tracing)
                {
                    IfxTrace.PDData1(0x1AA2028B, 100, IfxDataType.CStr, 0, cmdDBCatalog.CommandText);
                }

                object xsrObjectId = cmdDBCatalog.ExecuteScalar();
                // The scalar is the object id. It is cast to int on Ifx_390 and to long elsewhere
                // before the connection resolves it.
                if (!System.Convert.IsDBNull(xsrObjectId))
                {
                    xsrObjectId = Connection.GetXmlSchemaSetOrCollection(null, null, (Connection.eServerType == IfxServerTypes.Ifx_390 ? (int)xsrObjectId : (long)xsrObjectId), bSchemaSet);
                }
                else
                {
                    // A NULL id is reported as an invalid cast.
                    throw ADP.InvalidCast();
                }

                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA2028B, 0, scopeId);
                }
                return xsrObjectId;
            }
            else
            {
                throw ADP.NotSupported();
            }
        }

        private object GetXmlSchemaSetOrCollection(long id, bool bSchemaSet)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry2(0x1AA2028C, IfxDataType.CStr, 0, id, IfxDataType.Bool, 0, bSchemaSet);
            }


            if (Connection.ServerSupports(IfxServerFeatures.XML))
            {
                object returnvalue = null;

                // Ids of zero or below skip the lookup and return null.
                if (id > 0)
                {
                    returnvalue = Connection.GetXmlSchemaSetOrCollection(null, null, id, bSchemaSet);
                }

                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA2028C, 0, scopeId);
                }
                return returnvalue;
            }
            else
            {
                throw ADP.NotSupported();
            }
        }

        private object GetXmlSchemaSetOrCollection(IfxXsrObjectId xsrObjectId, bool bSchemaSet)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry2(0x1AA2028D, IfxDataType.CStr, 0, xsrObjectId.Value.ToString(), IfxDataType.Bool, 0, bSchemaSet);
            }

            if (Connection.ServerSupports(IfxServerFeatures.XML))
            {
                object returnvalue = null;

                // A null object id is an invalid cast, and an id of 0 returns null without a
                // lookup.
                if (xsrObjectId.IsNull)
                {
                    throw ADP.InvalidCast();
                }

                if (xsrObjectId.Value == 0)
                {
                    // Avoid searching the system catalog for xmlschemacollections without names.
                }
                else
                {
                    returnvalue = Connection.GetXmlSchemaSetOrCollection(null, null, xsrObjectId.Value, bSchemaSet);
                }

                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA2028D, 0, scopeId);
                }
                return returnvalue;
            }
            else
            {
                throw ADP.NotSupported();
            }
        }

        // Maps ODBC's SQLColAttribute call to the CLR in a more friendly manner that doesn't worry
        // about buffer length and lengths.
        //
        // returns
        //	NULL - failure of odbc call
        //	other - success of odbc call, could be String.Empty if the user has already canceled
        [System.Security.SecuritySafeCritical]
        private String GetColAttributeStr(int i, Ifx32.SQL_DESC v3FieldId, Ifx32.HANDLER handler)
        {
            Ifx32.RETCODE retcode;
            Int16 cbL = 0;
            Int32 cb = 0;

            // Clears the first two bytes, so a call that writes nothing leaves an empty wide
            // string in the buffer.
            Marshal.WriteInt16(_buffer.Ptr, (Int16)0);

            // don't bother to do SQL, if the user has already done a cancel
            if (null != command && command.Canceling)
            {
                return "";
            }

            // Column numbers are 1-based on the native side, hence i + 1. The buffer length is
            // passed as a 16-bit value, and cbL receives the byte length written.
            retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLColAttributeW(_stmt, (Int16)(i + 1), (Int16)v3FieldId, _buffer.Ptr, (Int16)_buffer.Length, out cbL, out cb);
            // A failed call and a zero-length string both count as failure. HANDLER.THROW sends
            // the failure to HandleError; otherwise null is returned.
            if (retcode != Ifx32.RETCODE.SUCCESS || 0 == cbL)
            {
                if ((Ifx32.HANDLER.THROW == handler))
                {
                    Connection.HandleError(_stmt, Ifx32.SQL_HANDLE.STMT, retcode);
                }
                GC.KeepAlive(this);
                return null;
            }
            else
            {
                // cbL counts bytes of UTF-16 text, so 12 bytes become 6 characters.
                String result = Marshal.PtrToStringUni(_buffer.Ptr, cbL / 2);
                GC.KeepAlive(this);
                return result;
            }
        }

        public override bool Read()
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry(0x1AA3006A);
            }

            Ifx32.RETCODE retcode = Ifx32.RETCODE.SUCCESS;
            bool bLatchAcquired = false;
            try
            {
                if (_bUseLatch && Connection != null)
                {
                    // to preserver locking order
                    Connection.GetLatchIfConfigured("IfxDataReader.Read");
                    bLatchAcquired = true;
                }

                if (IsClosed)
                {
                    throw DataReaderClosed("Read");
                }

                // if we've been canceled, sorry, no more data
                //      or we've reached the end of an SP
                //      or the statement was a non-query statement, i.e. DDL or INSERT
                if ((null != command && command.Canceling)
                        || _noMoreResults
                        || IsBehavior(CommandBehavior.SchemaOnly)
                        || !_isRowReturningResult)
                {
                    return false;
                }
                else if (IsBehavior(CommandBehavior.SingleRow)
                        && _isRead)
                {
                    // single rows enforced only after the first row was returned
                    return false;
                }

                if (m_bBlockForNRowsSet)
                {
                    // sync BlockForNRows property
                    m_dataBuffer.BlockForNRows = BlockForNRows;
                }

                // now move to the next row, if we have a next row
                try
                {
                    // LOB objects handed out for the previous row are flagged out of scope before
                    // the wrappers are overwritten.
                    MarkLobObjectsOutOfScope();

                    // Forward-only path: the loop fetches one row per pass and repeats only while
                    // rows remain to be skipped.
                    if (m_cursorType == IfxCursorType.ForwardOnly)
                    {
                        do
                        {
                            // A spent limit ends reading without touching the cursor.
                            if (m_rowsToLimit == 0)
                            {
                                _isRead = false;
                                break;
                            }

                            // This is the first Read on a result whose HasRows was never asked:
                            // fetch and decode here, and store whether a row came back.
                            if (-1 == m_hasRows)
                            {
                                if (m_dataBuffer.Fetch())
                                {
                                    _isRead = m_dataBuffer.GetRowData(this.m_dataWrappers, m_dataBuffer.m_outputDD);
                                }
                                m_hasRows = _isRead ? 1 : 0;
                            }
                            else if (m_bFirstRowRetrieved)
                            {
                                // HasRows or FetchPage has already decoded this row. Hand it out
                                // without fetching, and clear the flag so that the next call
                                // advances.
                                _isRead = true;
                                m_bFirstRowRetrieved = false;
                            }
                            else
                            {
                                // Later rows are decoded only while the previous Read succeeded,
                                // so once the end is reached every further call returns false
                                // without asking the buffer.
                                if (_isRead)
                                {
                                    _isRead = m_dataBuffer.GetRowData(m_dataWrappers, m_dataBuffer.m_outputDD);
                                }
                            }
                            // The count goes down on every pass, including the pass whose row is
                            // returned, which is why the loop stops at -1 rather than 0.
                            m_rowsToSkip--;
                        }
                        while (m_rowsToSkip > -1 && _isRead);

                        if (_isRead)
                        {

                            // Only a returned row uses up the limit, and -1 is never decremented.
                            if (m_rowsToLimit > 0)
                            {
                                m_rowsToLimit--;
                            }
                        }
                    }
                    else
                    {
                        // Scrollable path: take the prefetched row if there is one; otherwise read
                        // the next row from the current rowset or fetch the next rowset.
                        if (!m_bFirstRowRetrieved)
                        {
                            // allow for skipping one by one of deleted rows
                            if (_isRead)
                            {
                                // Rows still in the current rowset are read from the buffer
                                // without another round trip to the server.
                                if (!m_dataBuffer.EndOfRowset())
                                {
                                    _isRead = m_dataBuffer.GetRowData(this.m_dataWrappers, m_dataBuffer.m_outputDD);
                                }
                                else
                                {
                                    _isRead = m_dataBuffer.FetchNext();
                                    if (_isRead)
                                    {
                                        _isRead = m_dataBuffer.GetRowData(this.m_dataWrappers, m_dataBuffer.m_outputDD);
                                    }
                                }
                            }
                            else
                            {
                                // With no current row, the next rowset is fetched directly.
                                _isRead = m_dataBuffer.FetchNext();
                                if (_isRead)
                                {
                                    _isRead = m_dataBuffer.GetRowData(this.m_dataWrappers, m_dataBuffer.m_outputDD);
                                }
                            }
                        }
                        else
                        {
                            m_bFirstRowRetrieved = false;
                            _isRead = true;
                        }
                        // Stores the answer for HasRows if it was still unknown.
                        if (m_hasRows == -1)
                            m_hasRows = _isRead ? 1 : 0;
                    }

                }//try
                catch (Exception exc)
                {
                    // IfxException is rethrown. Anything else goes to HandleUnknownErrors, after
                    // which Read returns the current _isRead.
                    if (exc is IfxException)
                        throw exc;
                    IfxConnPool.HandleUnknownErrors("IfxDataReader.Read()", exc, true);
                }
                GC.KeepAlive(this);

                return _isRead;
            }
            finally
            {
                if ((Connection != null) && bLatchAcquired)
                    Connection.ReleaseLatchIfConfigured("IfxDataReader.Read");

                if (tracing)
                {
                    IfxTrace.PDExit1(0x1AA3006A, (int)retcode, scopeId, IfxDataType.Bool, 0, _isRead ? true : false);
                }
            }
        }

        internal bool HasKeysForValuesConcurrency
        {
            get
            {
                // Computed once. It is true only when the column-info descriptor reports keys and
                // every key column in metadata can appear in a WHERE clause; a single unusable key
                // column makes it false. metadata must already be built.
                if (m_hasKeysForValuesConcurrency == -1)
                {
                    if (sqlddDefColInfo.HasKeys)
                    {
                        m_hasKeysForValuesConcurrency = 1;
                        // Exclude key columns that cannot be used in a where clause
                        for (int count = FieldCount - 1; count >= 0; count--)
                        {
                            if (metadata[count].isKeyColumn)
                            {
                                if (!metadata[count].ColumnCanBeUsedInWhereClause)
                                {
                                    m_hasKeysForValuesConcurrency = 0;
                                    break;
                                }
                            }
                        }
                    }
                }
                return (m_hasKeysForValuesConcurrency == 1);
            }
        }
        //
        // Provides direct access to a scrolling cursor without going first to the first row
        // or handling the intermediate rows.
        //
        internal bool Fetch(FetchDirection direction, long offset, out bool isDeleted)
        {
            Ifx32.RETCODE retcode = Ifx32.RETCODE.SUCCESS;
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry2(0x1AA202DC, IfxDataType.CStr, 0, direction, IfxDataType.CStr, 0, offset);
            }

            // isDeleted describes the row the call finally lands on.
            isDeleted = false;
            try
            {
                // Uses the same early exits as Read; in particular, once a row has been read under
                // SingleRow, every Fetch returns false.
                if (IsClosed)
                {
                    throw DataReaderClosed("Read");
                }

                // if we've been canceled, sorry, no more data
                //      or we've reached the end of an SP
                //      or the statement was a non-query statement, i.e. DDL or INSERT
                if ((null != command && command.Canceling)
                        || _noMoreResults
                        || IsBehavior(CommandBehavior.SchemaOnly)
                        || !_isRowReturningResult)
                {
                    return false;
                }
                else if (IsBehavior(CommandBehavior.SingleRow)
                        && _isRead)
                {
                    // single rows enforced only after the first row was returned
                    return false;
                }

                if (m_bBlockForNRowsSet)
                {
                    // sync BlockForNRows property
                    m_dataBuffer.BlockForNRows = BlockForNRows;
                }



                // Maps the direction onto the buffer's scroll calls. Absolute offsets are 1-based
                // for the caller and passed to FetchScroll less one, so offset 5 is sent as 4.
                switch (direction)
                {
                    case FetchDirection.First: // position on the first possible row
                        _isRead = m_dataBuffer.FetchScroll(FetchType.First, 0, 1);
                        break;
                    case FetchDirection.Last:
                        _isRead = m_dataBuffer.FetchScroll(FetchType.Last, 0, 1);
                        break;
                    case FetchDirection.Next:
                        _isRead = m_dataBuffer.FetchNext();
                        break;
                    case FetchDirection.Previous:
                        _isRead = m_dataBuffer.FetchPrevious();
                        break;
                    case FetchDirection.Relative:
                        _isRead = m_dataBuffer.FetchRelative(offset);
                        break;
                    case FetchDirection.Absolute:
                        _isRead = m_dataBuffer.FetchScroll(FetchType.Absolute, offset - 1, 1);
                        break;
                }

                // Any successful positioning proves that the result has rows.
                if ((-1 == m_hasRows) && _isRead)
                {
                    m_hasRows = 1;
                }

                // Decodes the row landed on. A deleted row either ends the loop, returned with
                // isDeleted set, or, when skipping is on, causes one more step in the same
                // direction.
                while (_isRead)
                {
                    IfxDataDescriptor sqldd;
                    // Rows added through the cursor are decoded with the inserted-rows descriptor
                    // instead of the output descriptor.
                    if (!m_dataBuffer.IsAddedRow)
                    {
                        sqldd = m_dataBuffer.m_outputDD;
                    }
                    else
                    {
                        sqldd = m_dataBuffer.InsertedRowsDD;
                    }
                    // Cleared before decoding, so the flag describes only this row.
                    m_dataBuffer.IsDeletedRow = false;
                    _isRead = m_dataBuffer.GetRowData(this.m_dataWrappers, sqldd);
                    isDeleted = m_dataBuffer.IsDeletedRow;
                    if (!isDeleted)
                    {
                        // A live row lets the wrappers prepare for this cursor type, and the loop
                        // ends.
                        m_dataWrappers.InitForResultSet(m_cursorType);
                        break;
                    }
                    else if (m_skipDeleted)
                    {
                        // skip deleted row
                        if (tracing)
                        {
                            IfxTrace.PDData1(0x1AA202DC, 95, IfxDataType.IntV, 0, m_dataBuffer.RowSetSize);
                        }
                        // Stepping one row past a deleted one relies on a rowset size of 1; any
                        // other size is only traced.
                        if (m_dataBuffer.RowSetSize != 1)
                        {
                            ADP.TraceException(new Exception("Current skip deleted logic only works with rowsetsize == 1"));
                        }
                        // Forward requests keep going forward and backward ones backward. For
                        // Absolute, a negative offset steps back and any other offset steps
                        // forward.
                        switch (direction)
                        {
                            case FetchDirection.First:
                            case FetchDirection.Next:
                            case FetchDirection.Relative:
                                _isRead = m_dataBuffer.FetchNext();
                                break;
                            case FetchDirection.Absolute:
                                if (offset < 0)
                                {
                                    _isRead = m_dataBuffer.FetchPrevious();
                                }
                                else
                                {
                                    _isRead = m_dataBuffer.FetchNext();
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
                        // user receives the deleted row
                        break;
                    }
                }

                if (tracing)
                {
                    IfxTrace.PDData1(0x1AA202DC, 100, IfxDataType.Bool, 0, isDeleted);
                }

                GC.KeepAlive(this);
                return _isRead;
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA202DC, (int)retcode, scopeId);
                }
            }
        }

        /// <summary>
        /// Estimates one row's buffer size from the output descriptor, or from column info when
        /// there is no output descriptor. Each column adds its DDlen plus 3 status bytes, so
        /// columns of length 4 and 10 give (4+3)+(10+3) = 20. With no descriptor the result is 0.
        /// </summary>
        internal int GuessRowSize()
        {
            IfxDataDescriptor sqldd1;
            uint cb = 0;
            if (m_outputDD != null)
            {
                sqldd1 = m_outputDD;
            }
            else
            {
                sqldd1 = m_colInfoDD;
            }
            if (sqldd1 != null)
            {
                int cnt = sqldd1.numVals;
                for (int i = 0; i < cnt; ++i)
                {
                    // 1 byte DDStatus, 1 byte DBNULL, 1 byte DDBlobStatus
                    cb += sqldd1[i].DDlen + 3;
                }
            }
            return (int)cb;
        }

        // Scrolls from one "position" to another, fetching a page of rows
        internal bool FetchPage(int startRow, int numRows)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry2(0x1AA20430, IfxDataType.IntV, 0, startRow, IfxDataType.IntV, 0, numRows);
            }

            if (tracing)
            {
                IfxTrace.PDData3(0x1AA20430, 10, IfxDataType.IntV, 0, m_hasRows, IfxDataType.Bool, 0, m_bFirstRowRetrieved, IfxDataType.Bool, 0, _isRead);
            }

            // Meant to run on a fresh result before any Read or HasRows call; any other state is
            // only traced.
            if (m_hasRows != -1 || m_bFirstRowRetrieved || _isRead)
            {
                ADP.TraceException(new Exception("IfxDataReader not in expected state."));
            }

            bool bRetVal;
            if (m_cursorType != IfxCursorType.ForwardOnly)
            {
                // A requested count of 0 means as many rows as fit in 32767 bytes: a 20-byte row
                // gives 32767 / 20 = 1638 rows, and a row larger than 32767 bytes gives 1.
                if (0 == numRows)
                {
                    numRows = 32767 / GuessRowSize();
                    if (0 == numRows)
                    { // when row itself is larger than 32K
                        numRows = 1;
                    }
                }

                // Chop off, if rowset buffer exceeds 32K.
                if (numRows > 32767)
                {
                    numRows = 32767;
                }
                bRetVal = m_dataBuffer.FetchPage(startRow, numRows);
            }
            else
            {
                // A forward-only cursor cannot page, so the rows before startRow are skipped in
                // the buffer instead.
                bRetVal = m_dataBuffer.SkipRowData(startRow);
            }

            if (bRetVal)
            {
                // The first row of the page is decoded now and flagged as prefetched while _isRead
                // stays false, so the next Read returns it.
                m_bFirstRowRetrieved = m_dataBuffer.GetRowData(this.m_dataWrappers, m_dataBuffer.m_outputDD);
                _isRead = false;
            }

            // Also records HasRows for this result.
            m_hasRows = m_bFirstRowRetrieved ? 1 : 0;

            if (tracing)
            {
                IfxTrace.PDExit1(0x1AA20430, 0, scopeId, IfxDataType.IntV, 0, m_hasRows);
            }
            return m_hasRows > 0;
        }

        internal void FirstResult()
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry(0x1AA20065);
            }

            // Sizes the wrappers to the first result's columns. A result without columns, such as
            // the count from an UPDATE, is passed on to NextResult at once, which in its default
            // mode keeps going until a result has columns.
            int numVals = FieldCount;
            m_dataWrappers.Length = numVals;

            if (numVals == 0)
            {
                NextResult();
            }
            else
            {
                _isRowReturningResult = true;
            }
            if (tracing)
            {
                IfxTrace.PDExit(0x1AA20065, 0, scopeId);
            }
        }

        [System.Security.SecuritySafeCritical]
        public override Boolean NextResult()
        {
            // returns true if it can successfully advance to the next result
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry(0x1AA30066);
            }

            int nParams = 0;
            int rcOptions = 0;
            int rcNativeError = -1;
            int rcColumns = 0;
            Ifx32.RETCODE retcode = Ifx32.RETCODE.SUCCESS;

            try
            {
                // Reset before anything else, so HasRows is worked out again for whatever follows,
                // even when this call returns false.
                m_hasRows = -1;
                if (IsClosed)
                {
                    throw DataReaderClosed("NextResult");
                }

                if (null != command && command.Canceling)
                {
                    return false;
                }
                if (_noMoreResults)
                {
                    return false;
                }

                // Everything tied to the current result's columns is discarded before the driver
                // is asked for the next one.
                _isRead = false;
                _fieldNameLookup = null;
                metadata = null;
                schemaTable = null;

                // Free all lob objects before moving to the next result.
                FreeLobObjectsList();

                // The wrappers also dispose their LOB data for the old result.
                m_dataWrappers.DisposeLob();

                // With SingleResult, the remaining results are only skipped: SQLMoreResults is
                // called until it stops succeeding, streamed input parameters are supplied
                // whenever the driver asks for data, and no new descriptors are loaded.
                if (IsBehavior(CommandBehavior.SingleResult))
                {
                    int countOfPassedResults = 0;
                    do
                    {
                        retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLMoreResults(_stmt);

                        if (retcode == Ifx32.RETCODE.SUCCESS)
                        {
                            countOfPassedResults++;
                        }
                        else if (retcode == Ifx32.RETCODE.SQL_NEED_DATA)
                        {
                            command.StreamInputParameters(commandBehavior, true, false, ref rcNativeError, ref rcOptions, ref nParams);
                            retcode = Ifx32.RETCODE.SUCCESS;
                        }
                    }
                    while (retcode == Ifx32.RETCODE.SUCCESS || retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO);
                    // Once at least one result has been passed, the command is marked as no longer
                    // prepared.
                    if (countOfPassedResults > 0)
                    {
                        command.Prepared = false;
                    }
                }
                else
                {
                    // The default mode drops the old descriptors, then keeps asking for results
                    // until one has columns or the driver stops succeeding.
                    SetDataDescriptors(IntPtr.Zero, IntPtr.Zero);
                    do
                    {
                        // This native call also returns the cursor type in rcOptions, an update
                        // count in rcNativeError and option flags in nParams for the new result.
                        retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLMoreResultsADONET(_stmt, (int)commandBehavior, m_iMaxRows, out rcNativeError, out rcOptions, out nParams);
                        // A request for data is answered by streaming the pending input
                        // parameters, and the call then counts as a success.
                        if (retcode == Ifx32.RETCODE.SQL_NEED_DATA)
                        {
                            command.StreamInputParameters(commandBehavior, true, false, ref rcNativeError, ref rcOptions, ref nParams);
                            retcode = Ifx32.RETCODE.SUCCESS;
                        }
                        if (retcode == Ifx32.RETCODE.SUCCESS || retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO)
                        {
                            // Each result reached reloads the descriptors, hands the column info
                            // to the command, and resizes the wrappers to the new column count.
                            command.Prepared = false;
                            // get descriptor records for current column
                            SetDataDescriptors(CLI_SQLDD_KIND.OUTPUT | CLI_SQLDD_KIND.COLINFO);

                            // Pass sqldd pointer array to the command, so that command sends it to IfxDataReader each time
                            command.ReaderColumnDDInfo = this.ColumnDDInfo;
                            // always use colCount from CLI driver when constructing a result set             
                            rcColumns = FieldCount;
                            m_dataWrappers.Length = rcColumns;

                            m_cursorType = (IfxCursorType)rcOptions; // overwrite the previous info

                            // Bit 2 of nParams marks the new result's cursor as updatable.
                            if ((nParams & 2) == 2)
                            {
                                m_updatable = true;
                            }
                            else
                            {
                                m_updatable = false;
                            }

                            if (rcNativeError >= 0)
                            { // to avoid setting updaterowcount to -1
                                UpdateRecordsAffected(rcNativeError);
                            }
                        }
                        // A column count of 0 marks a non-row result, which keeps the loop going
                        // while the calls succeed.
                        if (0 != rcColumns)
                        {
                            _isRowReturningResult = true;
                        }
                        else
                        {
                            _isRowReturningResult = false;
                        }
                    }
                    while ((retcode == Ifx32.RETCODE.SUCCESS || retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO) && !_isRowReturningResult);
                }
                // NO_DATA ends the whole sequence; later calls return false at once.
                if (retcode == Ifx32.RETCODE.NO_DATA)
                {
                    // does mean there are no more results to bother with
                    _noMoreResults = true;

                    GC.KeepAlive(this);
                    return false;
                }

                // The buffer is reset for the new result's cursor type; deleted rows are skipped
                // only for a keyset cursor with skipping enabled.
                m_dataBuffer.Reset(m_cursorType != IfxCursorType.ForwardOnly, (m_cursorType == IfxCursorType.Keyset) ? m_skipDeleted : false);

                // Any code other than SUCCESS, including SUCCESS_WITH_INFO, is passed to
                // HandleError unless the reader is being disposed.
                if (retcode != Ifx32.RETCODE.SUCCESS && !_isDisposing)
                {
                    Connection.HandleError(_stmt, Ifx32.SQL_HANDLE.STMT, retcode);
                }
                // A fresh result has no prefetched row.
                m_bFirstRowRetrieved = false;

                GC.KeepAlive(this);
            }
            finally
            {
                if (tracing)
                {
                    IfxTrace.PDExit(0x1AA30066, (int)retcode, scopeId);
                }
            }
            // True for SUCCESS or SUCCESS_WITH_INFO. Under SingleResult the loop ends only on
            // another code, so that path always returns false.
            return Ifx32.RETCODE.SUCCESS == retcode || Ifx32.RETCODE.SUCCESS_WITH_INFO == retcode;
        }


        internal bool QuerySchemaForKeyInfo
        {
            set
            {
                // Lets the owner turn off the catalog queries BuildMetaDataInfo would otherwise
                // run for key columns.
                m_bQrySchemaForKeyInfo = value;
            }
        }

        internal MetaData[] MetaData
        {
            get
            {
                // Built on first access for the current result.
                if (metadata == null)
                {
                    BuildMetaDataInfo();
                }
                return (metadata);
            }
        }



        internal IfxDataDescriptor ColumnDDInfo
        {
            get
            {
                // Returns the raw column-info descriptor, which is null when the driver returned
                // only output descriptors. NextResult passes it on to the command.
                return (m_colInfoDD);
            }
        }

        // build array of MetaData that contains type name, size, scale, etc for the entire resultset once
        // so that we can lookup the information quickly in GetSchemaInfo
        // note that this is build using the DD.ColInfo
        [System.Security.SecuritySafeCritical]
        internal unsafe void BuildMetaDataInfo()
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry(0x1AA20068);
            }


            // sqlddDefColInfo throws DataReaderNoData when no result is loaded, so the null test
            // below only traces.
            IfxDataDescriptor sqldd = sqlddDefColInfo;
            if (tracing)
            {
                IfxTrace.PDData1(0x1AA20068, 10, IfxDataType.ParsedPointer, 0, sqldd);
            }

            if (null == sqldd)
            {
                ADP.TraceException(new Exception("null == sqldd"));
            }

            int colCount = sqldd.numVals;
            // Number of key columns the descriptor reports; with just one, a key member is also
            // unique.
            int nKey = sqldd.NumKeys;

            MetaData[] metadataArray = new MetaData[colCount];
            // keep track of table names and ordinals so that duplicate entries dont occur 
            Dictionary<String, int> tableOrdinalHashtable;
            // Table names are collected only when key information was requested.
            bool bNeedOridinalHashtable = IsBehavior(CommandBehavior.KeyInfo);
            bool foundKeys = false;

            if (bNeedOridinalHashtable)
            {
                tableOrdinalHashtable = new Dictionary<String, int>();
            }
            else
            {
                tableOrdinalHashtable = null;
            }

            for (int sqldKey = 0; sqldKey < colCount; sqldKey++)
            {
                // Get the sqld info from the sqld structure
                DDEntry pColumn = sqldd[sqldKey];

                DDTypeInfo ddTypeInfo = IfxDataDescriptor.GetDDTypeInfo(pColumn.DDtype);

                MetaData metaData = new MetaData();
                metaData.ordinal = sqldKey;

                // The type map is chosen from the descriptor type, its length and the connection.
                metaData.typemap = TypeMap.FromDDType((DDTypes)pColumn.DDtype, pColumn.DDlen, Connection);

                if (pColumn.IsXml)
                {
                    // The declared length of an xml column is not returned to the client.
                    metaData.size = 2147483647;
                }
                else
                {
                    // Other columns report the descriptor's maximum length as their size.
                    metaData.size = (int)pColumn.MaxLength;
                }



                // get precision and scale depending on the data type in memory
                if (ddTypeInfo.DataType == typeof(System.String))
                {
                    // String columns use their maximum length as precision, with a scale of 0.
                    metaData.precision = (short)pColumn.MaxLength;
                    metaData.scale = 0;
                }
                else if (ddTypeInfo.IfxType == IfxType.Decimal)
                {
                    // Decimal precision and scale are packed into DDlen: the bytes at offsets 2
                    // and 3 of that field, as laid out in memory, hold precision and scale.
                    fixed (uint* pPosition = &(pColumn.DDlen))
                    {
                        byte* pBytePosition = (byte*)pPosition;
                        metaData.precision = *(byte*)((pBytePosition) + 2);
                        metaData.scale = *(byte*)((pBytePosition) + 3);
                    }
                }
                else if (ddTypeInfo.IfxType == IfxType.DecimalFloat)
                {
                    // An 8-byte decimal float gets precision 16; any other length gets 34.
                    metaData.precision = pColumn.DDlen == 8 ? (short)16 : (short)34;
                }
                else
                {
                    // All other types take fixed precision and scale from the type table.
                    metaData.precision = ddTypeInfo.Precision;
                    metaData.scale = ddTypeInfo.Scale;
                }

                // generated column
                metaData.isAutoIncrement = pColumn.GeneratedColumn > 1;
                // GeneratedColumn 0 leaves both flags false, 1 gives read-only only, 2 or 3 give
                // both, and 4 gives auto-increment without read-only.
                metaData.isReadOnly = pColumn.GeneratedColumn > 0 && pColumn.GeneratedColumn != 4;

                // Bit 0 of the descriptor type is the nullable flag.
                if ((pColumn.DDtype & 0x1) != 0)
                {
                    metaData.isNullable = true;
                }
                else
                {
                    metaData.isNullable = false;
                }

                metaData.isLong = ddTypeInfo.IsLong();
                metaData.isIdentity = pColumn.IsIdentityColumn;
                // Base names come from the descriptor when it knows the base table or procedure,
                // otherwise from attribute calls on the statement for each column.
                if (IsBehavior(CommandBehavior.KeyInfo))
                {
                    if ((null != pColumn.BaseTableOrProcName))
                    {
                        metaData.baseSchemaName = pColumn.Schema;
                        metaData.baseCatalogName = pColumn.Catalog;
                        metaData.baseColumnName = pColumn.BaseColumnName;
                        metaData.baseTableName = pColumn.BaseTableOrProcName;
                        // A key member marks the column as a key, and as unique when the
                        // descriptor's key type is 2 or there is only one key column.
                        if (pColumn.KeyMember)
                        {
                            foundKeys = true;
                            metaData.isKeyColumn = true;
                            if ((2 == sqldd.KeyType) || (1 == nKey))
                            {
                                metaData.isUnique = true;
                            }
                        }
                    }
                    else
                    {
                        // Each attribute lookup ignores errors and gives null on failure, or an
                        // empty string if the command was cancelled.
                        metaData.baseSchemaName = GetColAttributeStr(sqldKey, Ifx32.SQL_DESC.COLUMN_OWNER_NAME, Ifx32.HANDLER.IGNORE);
                        metaData.baseCatalogName = GetColAttributeStr(sqldKey, Ifx32.SQL_DESC.COLUMN_CATALOG_NAME, Ifx32.HANDLER.IGNORE);
                        metaData.baseTableName = GetColAttributeStr(sqldKey, Ifx32.SQL_DESC.BASE_TABLE_NAME, Ifx32.HANDLER.IGNORE);
                        metaData.baseColumnName = GetColAttributeStr(sqldKey, Ifx32.SQL_DESC.BASE_COLUMN_NAME, Ifx32.HANDLER.IGNORE);
                    }

                    // Surrounding double quotes are stripped, so a base name stored with quotes
                    // around Order becomes Order.
                    if (metaData.baseColumnName != null)
                    {
                        if (metaData.baseColumnName[0] == '"' && metaData.baseColumnName[metaData.baseColumnName.Length - 1] == '"')
                        {
                            metaData.baseColumnName = metaData.baseColumnName.Substring(1, metaData.baseColumnName.Length - 2);
                        }
                    }
                    if (metaData.baseTableName != null)
                    {
                        if (metaData.baseTableName[0] == '"' && metaData.baseTableName[metaData.baseTableName.Length - 1] == '"')
                        {
                            metaData.baseTableName = metaData.baseTableName.Substring(1, metaData.baseTableName.Length - 2);
                        }

                        // Tables are keyed as schema.table. The first column seen for a table
                        // keeps its ordinal, which later supplies the schema and table passed to
                        // RetrieveKeyInfo.
                        string tableName = metaData.baseSchemaName + "." + metaData.baseTableName;
                        if (!tableOrdinalHashtable.ContainsKey(tableName))
                        {
                            // add to the ordinal hasthabe
                            tableOrdinalHashtable.Add(tableName, sqldKey);
                        }
                    }
                }//IfxBehavior.KeyInfo

                // Force optimistic concurrency
                metaData.optLock = pColumn.OptLock;
                // OptLock 1 or 2 makes the column nullable, read-only, not unique and not
                // auto-increment, overriding the values set above.
                if ((int)metaData.optLock == 1
                    || (int)metaData.optLock == 2)
                {
                    metaData.isNullable = true;
                    metaData.isAutoIncrement = false;
                    metaData.isReadOnly = true;
                    metaData.isUnique = false;
                }

                //use array instead of hashtable
                metadataArray[sqldKey] = metaData;
            }   // for

            // Stored before the key lookups, because RetrieveKeyInfo and GetOrdinalFromBaseColName
            // read and update the metadata field.
            metadata = metadataArray;

            // Catalog queries run only when key info was requested, the descriptors marked no key
            // member, and QuerySchemaForKeyInfo has not turned them off.
            if (IsBehavior(CommandBehavior.KeyInfo) && !foundKeys && m_bQrySchemaForKeyInfo)
            {
                if (tableOrdinalHashtable != null && tableOrdinalHashtable.Count > 0)
                {
                    System.Collections.IDictionaryEnumerator e = (System.Collections.IDictionaryEnumerator)tableOrdinalHashtable.GetEnumerator();
                    while (e.MoveNext())
                    {
                        // One key lookup for each distinct base table, using the schema and table
                        // of the first column recorded for it.
                        RetrieveKeyInfo(bNeedOridinalHashtable, metadataArray[(int)e.Value].baseSchemaName, metadataArray[(int)e.Value].baseTableName);
                    }
                }
                else
                {
                    // If there are no cols with baseTabName and baseSchemaName then extract the base
                    // table name from command-text and populate all the cols with the
                    // info retrieved
                    String strSchemaTable = GetTableNameFromCommandText();
                    // With no base table names at all, the table is guessed from the SQL text,
                    // every column without a base table is assigned to it, and keys are looked up
                    // without a schema.
                    if (!String.IsNullOrEmpty(strSchemaTable))
                    {

                        if (tracing)
                        {
                            IfxTrace.PDData1(0x1AA20068, 200, IfxDataType.CStr, 0, strSchemaTable);
                        }
                        SetBaseTableNames(strSchemaTable);
                        RetrieveKeyInfo(bNeedOridinalHashtable, null, strSchemaTable);
                    }
                }
            }
            if (tracing)
            {
                IfxTrace.PDExit(0x1AA20068, 0, scopeId);
            }
        }


        private DataTable NewSchemaTable()
        {
            // Builds the empty standard schema table with the columns that GetSchemaTable fills,
            // one row per result column.
            DataTable schema = new DataTable("SchemaTable");

            schema.MinimumCapacity = FieldCount;

            DataColumnCollection columns = schema.Columns;

            columns.Add(new DataColumn("ColumnName", typeof(System.String)));
            columns.Add(new DataColumn("ColumnOrdinal", typeof(System.Int32)));
            columns.Add(new DataColumn("ColumnSize", typeof(System.Int32)));
            columns.Add(new DataColumn("NumericPrecision", typeof(System.Int16)));
            columns.Add(new DataColumn("NumericScale", typeof(System.Int16)));
            columns.Add(new DataColumn("DataType", typeof(System.Object)));
            columns.Add(new DataColumn("ProviderType", typeof(System.Int32)));
            columns.Add(new DataColumn("IsLong", typeof(System.Boolean)));
            columns.Add(new DataColumn("AllowDBNull", typeof(System.Boolean)));
            columns.Add(new DataColumn("IsReadOnly", typeof(System.Boolean)));
            columns.Add(new DataColumn("IsRowVersion", typeof(System.Boolean)));
            columns.Add(new DataColumn("IsUnique", typeof(System.Boolean)));
            columns.Add(new DataColumn("IsKey", typeof(System.Boolean)));
            columns.Add(new DataColumn("IsAutoIncrement", typeof(System.Boolean)));
            columns.Add(new DataColumn("BaseSchemaName", typeof(System.String)));
            columns.Add(new DataColumn("BaseCatalogName", typeof(System.String)));
            columns.Add(new DataColumn("BaseTableName", typeof(System.String)));
            columns.Add(new DataColumn("BaseColumnName", typeof(System.String)));
            columns.Add(new DataColumn("OptLock", typeof(System.Byte)));

            return schema;
        }

        public override DataTable GetSchemaTable()
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry(0x1AA300FA);
            }


            if (IsClosed)
            {
                throw DataReaderClosed("GetSchemaTable");
            }

            if (_noMoreResults)
            {
                // With no more results, the answer is null rather than an error.
                return null;
            }

            if (null == m_sqlddPrefOutput || m_sqlddPrefOutput.numVals == 0)
            {
                // A result without columns also gives null.
                return null;
            }

            // already cached it for this N-resutlset?
            if (null != schemaTable)
            {
                return (schemaTable);
            }

            // create the schema table
            DataTable schema = NewSchemaTable();
            if (null == metadata)
            {
                // Metadata is built on demand; KeyInfo in the behavior decides whether base names
                // and keys are included.
                BuildMetaDataInfo();
            }

            DataColumn ColumnName = schema.Columns["ColumnName"];
            DataColumn ColumnOrdinal = schema.Columns["ColumnOrdinal"];
            DataColumn ColumnSize = schema.Columns["ColumnSize"];
            DataColumn NumericPrecision = schema.Columns["NumericPrecision"];
            DataColumn NumericScale = schema.Columns["NumericScale"];
            DataColumn DataType = schema.Columns["DataType"];
            DataColumn ProviderType = schema.Columns["ProviderType"];
            DataColumn IsLong = schema.Columns["IsLong"];
            DataColumn AllowDBNull = schema.Columns["AllowDBNull"];
            DataColumn IsReadOnly = schema.Columns["IsReadOnly"];
            DataColumn IsRowVersion = schema.Columns["IsRowVersion"];
            DataColumn IsUnique = schema.Columns["IsUnique"];
            DataColumn IsKey = schema.Columns["IsKey"];
            DataColumn IsAutoIncrement = schema.Columns["IsAutoIncrement"];
            DataColumn BaseSchemaName = schema.Columns["BaseSchemaName"];
            DataColumn BaseCatalogName = schema.Columns["BaseCatalogName"];
            DataColumn BaseTableName = schema.Columns["BaseTableName"];
            DataColumn BaseColumnName = schema.Columns["BaseColumnName"];
            DataColumn optLock = schema.Columns["OptLock"];

            int fieldCount = FieldCount;
            if (tracing)
            {
                IfxTrace.PDData1(0x1AA300FA, 10, IfxDataType.IntV, 0, fieldCount);
            }

            for (int i = 0; i < fieldCount; i++)
            {
                DataRow dataRowSchema = schema.NewRow();
                MetaData metaData = metadata[i];

                // ColumnName
                dataRowSchema[ColumnName] = GetName(i);
                dataRowSchema[ColumnOrdinal] = i;
                dataRowSchema[ColumnSize] = metaData.size;
                dataRowSchema[NumericPrecision] = metaData.precision;
                dataRowSchema[NumericScale] = metaData.scale;
                // override types are set here
                if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
                {
                    switch (OverrideColumnReturnTypes[i])
                    {
                        case TypeCode.Boolean:
                            dataRowSchema[DataType] = typeof(Boolean);
                            break;
                        case TypeCode.String:
                            dataRowSchema[DataType] = typeof(String);
                            break;
                        case TypeCode.Byte:
                            dataRowSchema[DataType] = typeof(Byte);
                            break;
                        default:
                            if (tracing)
                            {
                                IfxTrace.PDData1(0x1AA300FA, 11, IfxDataType.IntV, 0, i);
                            }
                            throw ADP.InvalidOperation();
                    }
                }
                else
                {
                    // Otherwise the data type comes from the column's type map.
                    dataRowSchema[DataType] = metaData.typemap._type;
                }
                dataRowSchema[ProviderType] = metaData.typemap._db2Type;
                dataRowSchema[IsLong] = metaData.isLong;
                dataRowSchema[AllowDBNull] = metaData.isNullable;
                // A high-precision column is reported as read-only when the command fits such
                // values with truncation.
                if (sqlddDefOutput[i].IsHighPrecisionType && command.eFitHighPrecisionType == CS_FitHighPrecisionType.WithTruncate)
                {
                    dataRowSchema[IsReadOnly] = true;
                }
                else
                {
                    dataRowSchema[IsReadOnly] = metaData.isReadOnly;
                }
                dataRowSchema[IsRowVersion] = metaData.isRowVersion;
                dataRowSchema[IsUnique] = metaData.isUnique;
                dataRowSchema[IsKey] = metaData.isKeyColumn;
                dataRowSchema[IsAutoIncrement] = metaData.isAutoIncrement;
                dataRowSchema[BaseSchemaName] = metaData.baseSchemaName;
                dataRowSchema[BaseCatalogName] = metaData.baseCatalogName;
                dataRowSchema[BaseTableName] = metaData.baseTableName;
                dataRowSchema[BaseColumnName] = metaData.baseColumnName;
                dataRowSchema[optLock] = metaData.optLock;
                schema.Rows.Add(dataRowSchema);
                // AcceptChanges leaves each row Unchanged, so the table reads as loaded data
                // rather than as pending inserts.
                dataRowSchema.AcceptChanges();

            }   // for

            // Cached until NextResult or Dispose clears it.
            schemaTable = schema;

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA300FA, 0, scopeId);
            }
            return schema;
        }

        /// <summary>
        /// In the following order get the key columns of the result set
        /// - Primary Key columns
        /// - otherwise the unique index from statistics with the fewest columns
        /// Row version columns are marked from the special columns.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal void RetrieveKeyInfo(bool needkeyinfo, string schemaName, string tableName)
        {
            bool tracing = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeId = 0;
            if (tracing)
            {
                IfxTrace.PDEntry(0x1AA20067);
            }

            Ifx32.RETCODE retcode;
            String strColName;
            int cbBufferOffset;
            int cbActualIden = 0;
            Int32 numIdenField = 0;

            int metaIndex;

            // If we dont have the _keyinfostmt avalable return from here , this can happen
            // when we abort a statement.
            if (_keyinfostmt == IntPtr.Zero)
            {
                return;
            }

            if (tracing)
            {
                IfxTrace.PDData1(0x1AA20067, 10, IfxDataType.IntV, 0, _buffer.Length);
            }
            // The first 0x100 bytes take the column name, and the 4-byte length indicator follows
            // at 0x100. A smaller buffer is only traced.
            if (_buffer.Length < 0x108)
            {
                ADP.TraceException(new Exception("Native buffer to small (_buffer.Length < 256)"));
            }
            IntPtr cbColName = _buffer.Ptr;
            IntPtr strIntBuf = ADP.IntPtrOffset(_buffer.Ptr, 0x100);
            bool nameAccurate = true;

            // get primary keys.
            if (needkeyinfo)
            {
                // Asks the catalog for the table's primary key. Column 4 of each row is the column
                // name, bound below into the scratch buffer and read as UTF-16.
                retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLPrimaryKeysW(_keyinfostmt, null, 0, schemaName, -3, tableName, -3);

                if ((retcode == Ifx32.RETCODE.SUCCESS || retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO))
                {
                    // ordinalArray maps the n-th key column fetched to its result ordinal; -1
                    // means not found.
                    int[] ordinalArray = new int[FieldCount];
                    for (metaIndex = 0; metaIndex < FieldCount; metaIndex++)
                        ordinalArray[metaIndex] = -1;
                    Marshal.WriteInt16(cbColName, (Int16)0);
                    retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLBindCol(_keyinfostmt, 4, -8, cbColName, 0x100, strIntBuf);
                    // SQLFetch returning 0 means another key row; any other code ends the loop.
                    while ((retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLFetch(_keyinfostmt)) == 0)
                    {
                        //we have a valid record
                        cbActualIden = Marshal.ReadInt32(strIntBuf);

                        // The length indicator counts bytes, so it is halved to give characters.
                        strColName = Marshal.PtrToStringUni(cbColName, cbActualIden / 2);

                        numIdenField++; // ...,COLUMN_NAME,KEY_SEQ.
                        metaIndex = -1;
                        try
                        {
                            // The name is matched against the base column names for this table,
                            // with GetOrdinal as a fallback. A lookup that throws makes the whole
                            // key unusable.
                            metaIndex = GetOrdinalFromBaseColName(strColName, tableName);

                            ordinalArray[numIdenField - 1] = metaIndex;
                        }
                        catch
                        {
                            nameAccurate = false;
                        }
                        if (metaIndex != -1)
                        {
                            MetaData currMeta = metadata[metaIndex];
                            // Fills in base names only where they are still missing.
                            if (currMeta.baseTableName == null)
                            {
                                currMeta.baseTableName = tableName;
                            }
                            if (currMeta.baseColumnName == null)
                            {
                                currMeta.baseColumnName = strColName;
                            }

                        }
                    }
                    // Key flags are applied only if every key column was found in the result, and
                    // a one-column key also makes its column unique.
                    if (nameAccurate)
                    {
                        for (metaIndex = 0; metaIndex < numIdenField; metaIndex++)
                        {
                            MetaData currMeta = metadata[ordinalArray[metaIndex]];

                            currMeta.isKeyColumn = true;
                            if (numIdenField == 1)
                            {  
                                currMeta.isUnique = true;
                            }
                        }
                    }

                    // reset statement so we can use it with a new cursor setup
                    UnsafeNativeMethods.Ifx32.SQLFreeStmt(_keyinfostmt, (Int16)Ifx32.STMT.SQL_UNBIND);

                }

                // if primary key not available, do the stats code 
                if (numIdenField == 0)
                {
                    // With no primary key, the result set is closed and the indexes from
                    // statistics are tried instead.
                    UnsafeNativeMethods.Ifx32.SQLMoreResults(_keyinfostmt);
                    RetrieveKeyInfoFromStatistics(schemaName, tableName);
                }

                UnsafeNativeMethods.Ifx32.SQLMoreResults(_keyinfostmt);
            }


            // Row-version columns come from the special-columns catalog call, whether or not key
            // info was requested.
            retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSpecialColumnsW(_keyinfostmt, (short)Ifx32.SQL_SC.SQL_ROWVER, null, 0, schemaName, -3, tableName, -3, (short)Ifx32.SQL_SC.SQL_SCOPE_SESSION, (short)Ifx32.SQL_NULLABLE.SQL_NO_NULLS);

            if ((retcode == Ifx32.RETCODE.SUCCESS || retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO))
            {
                Marshal.WriteInt16(cbColName, (Int16)0);
                // Column 2 of each row holds the column name.
                retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLBindCol(_keyinfostmt, 2, -8, cbColName, 0x100, strIntBuf);
                while ((retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLFetch(_keyinfostmt)) == 0)
                {
                    cbBufferOffset = Marshal.ReadInt32(strIntBuf);

                    strColName = Marshal.PtrToStringUni(cbColName, cbBufferOffset / 2);

                    // find the metadata entry for this column

                    metaIndex = -1;
                    try
                    {
                        // Matched by base column name alone, without the table.
                        metaIndex = GetOrdinalFromBaseColName(strColName);
                    }
                    catch
                    {
                        // we dont care if metaIndex == -1
                    }
                    if (metaIndex != -1)
                    {
                        // A found column is marked as a row-version column, and given its base
                        // name if it had none.
                        metadata[metaIndex].isRowVersion = true;
                        if (metadata[metaIndex].baseColumnName == null)
                        {
                            metadata[metaIndex].baseColumnName = strColName;
                        }
                    }
                }
                UnsafeNativeMethods.Ifx32.SQLFreeStmt(_keyinfostmt, (int)Ifx32.STMT.SQL_UNBIND);
                retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLMoreResults(_keyinfostmt);
            }

            GC.KeepAlive(this);

            if (tracing)
            {
                IfxTrace.PDExit(0x1AA20067, 0, scopeId);
            }
        }

        [System.Security.SecuritySafeCritical]
        internal void RetrieveKeyInfoFromStatistics(string schemaName, string tableName)
        {
            Ifx32.RETCODE retcode;
            String strColName = String.Empty;

            String strIdenName = String.Empty;
            String strIndexName = string.Empty;
            Int32 cbIndexName = 0;
            Int32 cbColName = 0;

            int[] currIndexArray = new int[16];
            int[] bestIndexArray = new int[16];
            string[] currIndexColNames = new string[16];
            string[] bestIndexColNames = new string[16];
            int bestIndexName = 0;
            Int32 numIdenField = 0;
            Int32 indexOrdinal;

            bool bSkipThisIndex = false;
            Int32 metaIndex;


            // Statistics are requested for all indexes. If that fails, the table name is retried
            // without its qualifier, and a second failure ends the method quietly.
            retcode = ((Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLStatisticsW(_keyinfostmt, null, 0, schemaName, -3, tableName, -3, 0, (short)Ifx32.SQL_INDEX.ALL));
            if (retcode != Ifx32.RETCODE.SUCCESS)
            {
                tableName = GetTableNameFromQualifiedName(tableName);
                if (tableName != null)
                {
                    retcode = ((Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLStatisticsW(_keyinfostmt, null, 0, schemaName, -3, tableName, -3, 0, (short)Ifx32.SQL_INDEX.ALL));
                }
                if (retcode != Ifx32.RETCODE.SUCCESS)
                {
                    GC.KeepAlive(this);
                    return;
                }
            }


            // Scratch layout: column name at 0, index name at 0x100, ordinal at 0x200, and three
            // 8-byte length slots at 0x208, 0x210 and 0x218, so 0x220 bytes are needed. A smaller
            // buffer is only traced.
            if (_buffer.Length < 0x220)
            {
                ADP.TraceException(new Exception("Native buffer to small (_buffer.Length < 544)"));
            }

            IntPtr colNameBuf = _buffer.Ptr;
            IntPtr indexNameBuf = ADP.IntPtrOffset(_buffer.Ptr, 0x100);
            IntPtr ordinalBuf = ADP.IntPtrOffset(_buffer.Ptr, 0x200);
            IntPtr indexNameLenBuf = ADP.IntPtrOffset(_buffer.Ptr, 0x208);
            IntPtr ordinalLenBuf = ADP.IntPtrOffset(_buffer.Ptr, 0x210);
            IntPtr colNameLenBuf = ADP.IntPtrOffset(_buffer.Ptr, 0x218);

            Marshal.WriteInt16(indexNameBuf, (Int16)0);

            // INDEX_NAME
            retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLBindCol(_keyinfostmt, 6, -8, indexNameBuf, 0x100, indexNameLenBuf);

            // ORDINAL_POSITION
            retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLBindCol(_keyinfostmt, 8, -15, ordinalBuf, 4 /*sizeof(short)*/, ordinalLenBuf);
            Marshal.WriteInt16(ordinalBuf, (Int16)0);
            // COLUMN_NAME
            retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLBindCol(_keyinfostmt, 9, -8, colNameBuf, 0x100, colNameLenBuf);

            while ((retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLFetch(_keyinfostmt)) == 0)
            {
                cbIndexName = Marshal.ReadInt32(indexNameLenBuf);
                // Rows without an index name are skipped.
                if (cbIndexName == -1)
                    continue;
                cbColName = Marshal.ReadInt32(colNameLenBuf);

                strColName = Marshal.PtrToStringUni(colNameBuf, cbColName / 2);

                strIdenName = Marshal.PtrToStringUni(indexNameBuf, cbIndexName / 2);

                indexOrdinal = Marshal.ReadInt16(ordinalBuf);

                // Consecutive rows belong to one index while the name stays the same and the
                // ordinal is one more than the number of columns collected so far.
                if (SameIndexColumn(strIndexName, strIdenName, indexOrdinal, numIdenField))
                {
                    // still the same index; skip it if already found unusable
                    if (bSkipThisIndex)
                        continue;

                    metaIndex = -1;
                    try
                    {
                        metaIndex = GetOrdinalFromBaseColName(strColName, tableName);
                    }
                    catch
                    {
                        // statistics name and metadata are different
                    }
                    // A column of the index that cannot be found in the result makes the whole
                    // index unusable.
                    if (metaIndex == -1)
                    {
                        bSkipThisIndex = true;
                    }
                    // but first make sure we dont go out of bounds if we have more columns than expected
                    else if (numIdenField < 16)
                    {
                        // At most 16 columns per index are collected; a longer index is skipped.
                        currIndexColNames[numIdenField] = strColName;
                        currIndexArray[numIdenField++] = metaIndex;
                    }
                    else
                    {
                        bSkipThisIndex = true;
                    }
                }
                else
                {
                    // we dont have the same index, store away our last best index if we have a key
                    // to store away
                    if (!bSkipThisIndex && (numIdenField != 0))
                    {
                        // These assignments are meant to choose the shortest index possible
                        if (bestIndexName == 0 || bestIndexName > numIdenField)
                        {
                            // A finished, usable index replaces the best one only if it has fewer
                            // columns, and ties keep the earlier index. With index A of 2 columns
                            // followed by index B of 1 column, B wins.
                            bestIndexName = numIdenField;
                            for (int iIndex = 0; iIndex < numIdenField; iIndex++)
                            {
                                bestIndexArray[iIndex] = currIndexArray[iIndex];
                                bestIndexColNames[iIndex] = currIndexColNames[iIndex];
                            }
                        }
                    }

                    // we have a new index name within our keyset, so need to reset our key array
                    // for comparison
                    numIdenField = 0;
                    strIndexName = strIdenName;// make the new index the one we use for the table
                    bSkipThisIndex = false; // make sure that the new index doesnt get 'hit'
                    metaIndex = -1;
                    // if we cant find a column name from the metadata, skip this index
                    try
                    {
                        metaIndex = GetOrdinalFromBaseColName(strColName, tableName);
                    }
                    catch
                    {
                        //metaIndex == -1 statistics name and metadata are differet
                    }
                    if (metaIndex == -1)
                    {
                        bSkipThisIndex = true;
                    }
                    else
                    {
                        currIndexColNames[numIdenField] = strColName;
                        currIndexArray[numIdenField++] = metaIndex;
                    }
                }
            }
            // if we reach the end we need to see if we have a better index to choose as our primary key
            if (!bSkipThisIndex && numIdenField != 0)
            {
                // The last index has no following row to trigger the comparison, so it is judged
                // here.
                if (bestIndexName == 0 || bestIndexName > numIdenField)
                {
                    bestIndexName = numIdenField;
                    for (int iIndex = 0; iIndex < numIdenField; iIndex++)
                    {
                        bestIndexArray[iIndex] = currIndexArray[iIndex];
                        bestIndexColNames[iIndex] = currIndexColNames[iIndex];
                    }
                }
            }

            // using the best index
            if (bestIndexName != 0)
            {
                for (int iIndex = 0; iIndex < bestIndexName; iIndex++)
                {
                    metaIndex = (int)bestIndexArray[iIndex];
                    MetaData currMeta = metadata[metaIndex];
                    // In a multi-column best index every column becomes a key. A single-column
                    // index marks its column as a key only when it is not nullable, but as unique
                    // in either case.
                    if (bestIndexName > 1 || (currMeta.isNullable == false))
                    {
                        currMeta.isKeyColumn = true;
                    }
                    if (bestIndexName == 1)
                    {
                        currMeta.isUnique = true;
                    }

                    if (currMeta.baseTableName == null)
                    {
                        currMeta.baseTableName = tableName;
                    }
                    if (currMeta.baseColumnName == null)
                    {
                        // This uses the fetched name of this index column. The column name is
                        // only set when it was null.
                        currMeta.baseColumnName = bestIndexColNames[iIndex];
                    }

                }
            }
            // Unbinds the scratch buffer from the statement before returning.
            UnsafeNativeMethods.Ifx32.SQLFreeStmt(_keyinfostmt, (Int16)Ifx32.STMT.SQL_UNBIND);

            GC.KeepAlive(this);
        }


        // SameIndexColumn
        // determines whether or not currentindexname is the same index as indexname
        //
        // \param currentname - the index name we are currently analyzing, right now can be length(0)
        // \param currordinal - the current ordinal we are on
        // \param ncols - how many columns are in the index that are qualified
        //
        // returns
        //  true        - same index
        //  false       - different index
        //
        internal static bool SameIndexColumn(string currentindexname, string indexname, int ordinal, int ncols)
        {
            // Example: with current index IX1 and 2 columns collected, a row of IX1 with ordinal 3
            // continues it, while ordinal 1, a different name, or an empty current name starts a
            // new index.
            if (currentindexname.Length == 0)
                return false;
            else if (currentindexname == indexname && ordinal == ncols + 1)
                return true;
            else
                return false;
        }

        //
        // Retrieves the result set ordinal of a column by looking it up by baseColumnName
        // which was obtained from the SQLPrimaryKeys, SQLStatistics or SQLSpecialColumns call.
        //
        // PREREQ: column descriptors are already built
        //

        internal int GetOrdinalFromBaseColName(String columnname)
        {
            // An empty table name means that any table matches.
            return GetOrdinalFromBaseColName(columnname, String.Empty);
        }

        internal int GetOrdinalFromBaseColName(String columnname, string tableName)
        {
            // An empty column name never matches.
            if (columnname.Length == 0)
            {
                return -1;
            }

            if (metadata != null)
            {
                // caching values in local variable to avid being calling on accessor/get done for every datafield
                int numOfDataFields = FieldCount;

                for (int index = 0; index < numOfDataFields; ++index)
                {
                    // Returns the first column whose base name matches and, when a table is given,
                    // whose base table matches too; otherwise it falls back to GetOrdinal. Callers
                    // wrap the call in try/catch.
                    if ((metadata[index].baseColumnName != null) &&
                        columnname == metadata[index].baseColumnName)
                    {
                        if (tableName.Length != 0)
                        {
                            if (tableName == metadata[index].baseTableName)
                            {
                                return index;
                            }
                        }
                        else
                        {
                            return index;
                        }
                    }
                }
            }

            // fallback
            return GetOrdinal(columnname);
        }

        /// <summary>
        /// Retrieves the possible Table Name from the command-text.
        /// Handles SELECT, INSERT, UPDATE and DELETE statements, ODBC outer join escapes
        /// and double quoted names.
        /// </summary>
        internal String GetTableNameFromCommandText()
        {
            if (command == null)
            {
                return null;
            }
            if (command.CommandType == CommandType.TableDirect)
            {
                // TableDirect commands carry the table name as their text.
                return command.CommandText;
            }
            string strSqlStmt = command.CommandText;

            if (strSqlStmt.Length == 0)
            {
                return null;
            }

            CStringTokenizer cStrTok = new CStringTokenizer();

            cStrTok.Statement = strSqlStmt;

            int iIndex;
            // For a SELECT, the name follows FROM. Other statements that contain SELECT also use
            // FROM; otherwise INSERT uses INTO, UPDATE uses the token after UPDATE, and DELETE
            // uses FROM. Anything else gives null.
            if (cStrTok.StartsWith("select", true))
            {
                iIndex = cStrTok.FindTokenIndex("from", true);
            }
            else
            {
                // judge if there is a nested or a joined subquery
                iIndex = cStrTok.FindTokenIndex("select", true);
                if (iIndex != (-1))
                {
                    iIndex = cStrTok.FindTokenIndex("from", true);
                }
                else
                {
                    if (cStrTok.StartsWith("insert", true))
                    {
                        iIndex = cStrTok.FindTokenIndex("into", true);
                    }
                    else if (cStrTok.StartsWith("update", true))
                    {
                        iIndex = cStrTok.CurrentPosition;
                    }
                    else if (cStrTok.StartsWith("delete", true))
                    {
                        iIndex = cStrTok.FindTokenIndex("from", true);
                    }
                    else
                    {
                        iIndex = -1;
                    }
                }
            }

            if (iIndex == (-1))
            {
                return null;
            }

            String tableName;
            // the next token is really the tablename
            bool bAccepted = true;
            // The next token after the keyword found above is taken as the table name.
            tableName = cStrTok.NextToken();
            // An outer-join escape such as "{ oj t1 ..." is stepped over to reach t1, which keeps
            // its case.
            if (tableName == "{")
            {
                tableName = cStrTok.NextToken();
                if (tableName == "oj")
                {
                    tableName = cStrTok.NextToken();
                }
                bAccepted = false;
            }
            // A quoted name is rebuilt from the tokens up to the closing quote and keeps its case.
            if (tableName == "\"")
            {
                // there are quote(s), we'd better combine them back to a single string
                String strToBeCombined = cStrTok.NextToken();
                StringBuilder newString = new StringBuilder();
                while (strToBeCombined != null && strToBeCombined != "\"")
                {
                    newString.Append(strToBeCombined);
                    strToBeCombined = cStrTok.NextToken();
                }
                tableName = newString.ToString();
                bAccepted = false;
            }

            // Do not do this for double quoted literals - Saperate code path
            if (bAccepted)
                tableName = tableName.ToUpper();
            // Unquoted names were upper-cased above, so "from orders" yields ORDERS.
            return tableName.ToString();
        } // End of GetTableNameFromCommandText

        internal void SetBaseTableNames(String tabname)
        {
            // Fills only the columns that have no base table yet; metadata must already exist.
            int numOfdataFields = metadata.Length;

            for (int index = 0; index < numOfdataFields; index++)
            {
                if (metadata[index].baseTableName == null)
                    metadata[index].baseTableName = tabname;
            }  // End of for loop
        } // End of SetBaseTableNames

        internal String GetBaseTableName(int ordinal)
        {
            if (metadata == null)
            {
                // Building metadata here turns on KeyInfo so that base names are resolved, and the
                // flag stays set on this reader.
                commandBehavior |= CommandBehavior.KeyInfo;
                BuildMetaDataInfo();
            }
            if (metadata != null)
            {
                return metadata[ordinal].baseTableName;
            }
            return null;
        }

        internal String GetQuotedQualifiedBaseTableName(int ordinal)
        {
            if (metadata == null)
            {
                commandBehavior |= CommandBehavior.KeyInfo;
                BuildMetaDataInfo();
            }

            if (metadata != null)
            {
                string schemaName;
                // Schema app and table orders give "app"."orders", each part in double quotes. An
                // empty or missing schema gives just the quoted table name.
                if (metadata[ordinal].baseSchemaName != null && metadata[ordinal].baseSchemaName.Length != 0)
                {
                    schemaName = String.Format("\"{0}\".", metadata[ordinal].baseSchemaName);
                }
                else
                {
                    schemaName = String.Empty;
                }
                return String.Format("{0}\"{1}\"", schemaName, metadata[ordinal].baseTableName);
            }
            return null;
        }

        // returns JUST the nonqualified table name
        internal static String GetTableNameFromQualifiedName(string QualifiedName)
        {
            // Avoid null references
            if (QualifiedName == null || QualifiedName.Length == 0)
                return null;

            // This function returns just the Table name from a fully qualifed table name
            int tableNameIndex = QualifiedName.LastIndexOf('.');

            // Returns the text after the last dot, so "db.owner.tab" gives "tab". A name without a
            // dot gives null, not the name itself.
            if (tableNameIndex != -1 && tableNameIndex < QualifiedName.Length)
            {
                // return all text to the RHS of the '.' character
                return QualifiedName.Remove(0, tableNameIndex + 1);
            }

            return null;
        }
    }
}
