/*
 * Wraps an IfxDataReader as a result set that adds cursor scrolling, tracking of deleted rows, and
 * positioned Delete and Insert on top of the reader's row access. The constructor and NextResult
 * copy the cursor type, the skip-deleted flag, the column metadata and the quoted base table name
 * from the reader. Row getters and setters check a deleted-row flag and then forward to that same
 * reader. Read and the ReadFirst, ReadLast, ReadPrevious, ReadRelative and ReadAbsolute methods
 * move the cursor and refresh the flag through the reader's Fetch. Delete and Insert fill two
 * native parameter structs held in fields, pin them, call native entry points, and turn the return
 * codes into exceptions and a records-affected count. Almost every member logs entry and exit
 * through IfxTrace when tracing is on and the runtime is not shutting down.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Security;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace IBM.Data.Prireria{
  /// <summary>
  /// The data-reader, record and typed get/set interfaces are all satisfied by forwarding to
  /// m_dataReader, so this class keeps only cursor-level state: the deleted flag, the
  /// records-affected count and the native call parameter blocks. Because it derives from
  /// MarshalByRefObject, callers in another application domain reach the instance by reference
  /// instead of receiving a copy.
  /// </summary>
  internal class IfxResultSet : MarshalByRefObject, IIfxGetTypedData, IIfxSetTypedData, 
    IDataReader, IDataRecord, IDisposable, IEnumerable{
     //members
     IfxCursorType           m_cursorType;
     /// <summary>
     /// Copied from the reader in the constructor and again after each successful NextResult. It is
     /// reported by the SkipDeleted property, which throws on a closed cursor instead of returning
     /// the value.
     /// </summary>
     bool                    m_skipDeleted          = false;
     /// <summary>
     /// The reader that owns the statement and the row buffers. Every row accessor, setter and
     /// fetch forwards to it, and Dispose and Close dispose it, which is what makes IsClosed report
     /// true afterwards.
     /// </summary>
     IfxDataReader           m_dataReader;
     /// <summary>
     /// Connection taken from the reader. Delete and Insert use it to turn non-success native
     /// return codes on m_stmt into exceptions.
     /// </summary>
     IfxConnection           m_connection;
     /// <summary>
     /// Native statement handle taken from the reader at construction. It is written into both
     /// parameter blocks and passed to the connection's error handlers. NextResult does not refresh
     /// it.
     /// </summary>
     IntPtr                  m_stmt;
     /// <summary>
     /// True when the current row is known to be deleted, either because this object's Delete
     /// succeeded or because the reader's Fetch reported it for a non-forward-only cursor. A
     /// forward-only Read clears it. Most getters and setters throw RowsHasBeenDeleted while it is
     /// set.
     /// </summary>
     bool                    m_isDeleted;
     /// <summary>
     /// -1 means no count is known. Delete and Insert set it to 0 before doing work and then copy
     /// the native result into it. NextResult sets it back to -1, then, if a further result exists,
     /// stores the increase in the reader's running count.
     /// </summary>
     int                     m_recordsAffected      =  -1;
     /// <summary>
     /// Column metadata of the current result. It is refreshed only when the result has at least
     /// one column, and Delete on a dynamic cursor passes it on when building its parameter list.
     /// </summary>
     MetaData[]              m_metaData;
     /// <summary>
     /// Wrapper collection taken from the reader. For a dynamic-cursor Delete, it produces the
     /// parameter array, the parameter count and the SQL text.
     /// </summary>
     IfxDataWrapperCollection m_dataWrappers;
     /// <summary>
     /// Quoted, qualified name of the base table of column 0. It stays null when the result has no
     /// columns, and it is the target table handed to the dynamic-cursor Delete builder.
     /// </summary>
     string                  m_quotedBaseTableName  = null;
     /// <summary>
     /// Set back to null by NextResult each time the result set advances.
     /// </summary>
     string                  m_cursorName           = null;
     /// <summary>
     /// Parameter block for the native positioned delete used by non-dynamic cursors. Its size,
     /// statement handle, rebuild flag and timeout are set in the constructor, and the row handle
     /// is filled in on each Delete call.
     /// </summary>
     IfxDeleteWcoParameters  m_deleteWcoParams;
     /// <summary>
     /// Parameter block for native execution of generated SQL, shared by the dynamic-cursor Delete
     /// and by Insert. The SQL text pointer, parameter array pointer, statement type and behaviour
     /// bits are rewritten before every call, because the pointers are valid only while their fixed
     /// blocks keep the data pinned.
     /// </summary>
     IfxExecResultSetParameters m_execResultSetParams;

    //constructors
    [SecuritySafeCritical]
    internal unsafe IfxResultSet( IfxDataReader dataReader){
      //Trace
      bool entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      // The trace object id stays 0 here and in every other member; it is only handed to the exit
      // record.
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_CONSTRUCTOR);
      }//if
      //work
      m_dataReader          = dataReader;
      // These values are snapshots of the reader at construction. NextResult later refreshes the
      // cursor type, skip-deleted flag, metadata and table name, but not the connection, wrappers
      // or statement handle.
      m_cursorType          = dataReader.CursorType;
      m_connection          = dataReader.Connection;
      m_dataWrappers        = dataReader.DataWrappers;
      m_stmt                = dataReader.Statement;
      m_skipDeleted         = dataReader.SkipDeleted;
      if (entryExitTrace){
        IfxTrace.PDData2(IfxTrace.RESULTSET_CONSTRUCTOR, 10u, 13u, 0, (Int32)m_cursorType,
          34u, 0, m_skipDeleted);
      }//if
      // iSize carries the struct's byte size to the native delete call. Taking sizeof of this
      // struct is allowed only in an unsafe context, which is why the constructor is marked
      // unsafe.
      m_deleteWcoParams.iSize                           = (Int32)sizeof(IfxDeleteWcoParameters);        
      m_deleteWcoParams.hStmt                           = m_stmt;
      // The rebuild flag starts at 1, and NextResult sets it back to 1. No managed code in this
      // class gives it another value, but the native call receives a pointer to the whole block.
      m_deleteWcoParams.fRebuildStmt                    = 1;
      // The timeout is copied once as an int, so a later change to the command's CommandTimeout
      // does not reach either parameter block.
      m_deleteWcoParams.iCommandTimeout                 = dataReader.Command.CommandTimeout;
      // Same sizing as the delete block, but for the execution block that Delete (dynamic cursor)
      // and Insert send to SQLExecResultSetADONET.
      m_execResultSetParams.iSize                       = (Int32)sizeof(IfxExecResultSetParameters);
      m_execResultSetParams.hStmt                       = m_stmt;
      m_execResultSetParams.iCommandTimeout             = dataReader.Command.CommandTimeout;
      // When the result has zero columns, metadata and the base table name are left at null.
      if (m_dataReader.FieldCount>0){    
        m_metaData            = m_dataReader.MetaData;
        // Column 0's base table is taken as the table for the whole result; the dynamic-cursor
        // Delete targets that table.
        m_quotedBaseTableName = dataReader.GetQuotedQualifiedBaseTableName(0);
      }//if
      // The table name is traced only when one was found, because reading Length of a null string
      // would throw.
      if (entryExitTrace && (null != m_quotedBaseTableName)){
        IfxTrace.PDData1(IfxTrace.RESULTSET_CONSTRUCTOR, 50u, 34u, 
          m_quotedBaseTableName.Length, m_quotedBaseTableName);
      }//if

      //Ending Trace
      if (entryExitTrace){
        IfxTrace.PDExit(IfxTrace.RESULTSET_CONSTRUCTOR, 0, traceObjectId);
      }//if
    }//constructor

    //methods

    /// <summary>Release Unmanaged Resources
    /// </summary>
    public void Dispose(){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      // Dispose only hands off to the reader and clears no field here. Afterwards, properties that
      // forward to the reader report the closed state, and members that test IsClosed throw
      // CursorClosed.
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_DISPOSE);
      }//if
      //work  
      ((IDisposable)m_dataReader).Dispose();

      //Ending Trace
      if (entryExitTrace){
        IfxTrace.PDExit(IfxTrace.RESULTSET_DISPOSE, 0, traceObjectId);
      }//if
    }//Dispose
    #region IEnumerable Members


    /// <summary>
    /// Enumeration uses the framework's DbEnumerator over this object. The enumerator is asked to
    /// close the reader when it finishes only if the command ran with
    /// CommandBehavior.CloseConnection.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator() {
            return new System.Data.Common.DbEnumerator(this, this.m_dataReader.IsBehavior(System.Data.CommandBehavior.CloseConnection));
    }
    #endregion

    /// <summary>
    /// A traced pass-through to the reader's BlockForNRows. This class keeps no copy, so a value
    /// set here is read straight back from the reader.
    /// </summary>
    public int BlockForNRows
    {
      get
      {
        //Trace
        bool entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId = 0;
        if (entryExitTrace)
        {
          IfxTrace.PDEntry(446891476u);
        }

        //Ending Trace
        if (entryExitTrace)
        {
          // The getter reads the reader's value twice, once for the exit record and once for the
          // return.
          IfxTrace.PDExit1(446891476u, 0, traceObjectId, 13u, 0, m_dataReader.BlockForNRows);
        }

        return m_dataReader.BlockForNRows;
      }//method
      set
      {
        //Trace
        bool entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId = 0;
        if (entryExitTrace)
        {
          // The setter logs the new value on entry, before it reaches the reader.
          IfxTrace.PDEntry1(446891477u, 13u, 0, value);
        }

        m_dataReader.BlockForNRows = value;

        //Ending Trace
        if (entryExitTrace)
        {
          IfxTrace.PDExit(446891477u, 0, traceObjectId);
        }
      }
    }

    /// <summary>
    /// A traced pass-through to the reader's CacheData flag. As with BlockForNRows, nothing is
    /// stored here, and the getter reads the reader once for the trace and once for the result.
    /// </summary>
    public bool CacheData
    {
      get
      {
	//Trace
	bool entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
	UInt64 traceObjectId = 0;
	if (entryExitTrace)
	{
	  IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_CACHE_DATA);
	}


	//Ending Trace
	if (entryExitTrace)
	{
	  IfxTrace.PDExit1(IfxTrace.RESULTSET_GET_CACHE_DATA, 0, traceObjectId, 34u, 0, m_dataReader.CacheData);
	}

	return m_dataReader.CacheData;
      }//method
      set
      {
	//Trace
	bool entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
	UInt64 traceObjectId = 0;
	if (entryExitTrace)
	{
	  // The flag being set is logged on entry, before the reader is changed.
	  IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_CACHE_DATA, 34u, 0, value);
	}

	m_dataReader.CacheData = value;

	//Ending Trace
	if (entryExitTrace)
	{
	  IfxTrace.PDExit(IfxTrace.RESULTSET_SET_CACHE_DATA, 0, traceObjectId);
	}
      }
    }
    /// <summary>
    /// Creates a record that can be filled and passed to Insert. The cursor must be open and
    /// updatable; a closed cursor gives CursorClosed and a read-only one gives
    /// NeedsUpdatableCursor.
    /// </summary>
    public IfxUpdatableRecord CreateRecord(){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_CREATE_RECORD);
      }//if
      
      //Work
      if (IsClosed){
        throw ADP.CursorClosed("CreateRecord");
      }
      IfxUpdatableRecord updatableRecord;
      if (Updatable){
        // A new reader object is built over the current reader's output descriptors, column info,
        // metadata and connection. The record therefore gets its own reader instead of sharing the
        // cursor's current-row object.
        IfxDataReader dataReader = new IfxDataReader(m_dataReader.sqlddDefOutput,m_dataReader.sqlddDefColInfo,m_dataReader.MetaData,m_connection); 
        // The record is given this result set and FieldCount columns. Insert later accepts only
        // records for which IsChildOf(this) holds.
        updatableRecord          = new IfxUpdatableRecord(this,dataReader, FieldCount);
      }else{
        throw ADP.NeedsUpdatableCursor("CreateRecord");
      }

      //Ending Trace
      if (entryExitTrace){
        IfxTrace.PDExit(IfxTrace.RESULTSET_CREATE_RECORD,0,traceObjectId);
      }
      return updatableRecord;
    }//CreateRecord
    /// <summary>
    /// Forwards Depth to the reader. The finally block writes the exit record even when the reader
    /// throws.
    /// </summary>
    public int Depth{
      get{
        //Trace
        bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId = 0;
        if (entryExitTrace){
          IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_DEPTH);
        }//if
        
        //Work
        try{
          return m_dataReader.Depth;
        }finally{
          //Ending Trace
          if (entryExitTrace){
            IfxTrace.PDExit(IfxTrace.RESULTSET_GET_DEPTH,0,traceObjectId);
          }
        }
      }//method
    }
    /// <summary>
    /// Forwards to the reader without a closed check here, so behaviour on a closed cursor is
    /// whatever the reader does.
    /// </summary>
    public bool HasRows{
      get{
        //Trace
        bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId = 0;
        if (entryExitTrace){
          IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_HAS_ROWS);
        }//if
        
        //Work
        try{
          return m_dataReader.HasRows;
        }finally{
          //Ending Trace
          if (entryExitTrace){
            IfxTrace.PDExit(IfxTrace.RESULTSET_GET_HAS_ROWS,0,traceObjectId);
          }
        }
      }
    }
    /// <summary>
    /// This forwarded flag is the guard for most cursor operations in the class. It turns true once
    /// Dispose or Close has disposed the reader.
    /// </summary>
    public bool IsClosed{
      get{
        //Trace
        bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId = 0;
        if (entryExitTrace){
          IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_IS_CLOSED);
        }//if
        
        //Work
        try{
          return m_dataReader.IsClosed;
        }finally{
          //Ending Trace
          if (entryExitTrace){
            IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IS_CLOSED,0,traceObjectId);
          }
        }
      }
    }
    /// <summary>
    /// Returns this object's own count, not the reader's. It is -1 until Delete, Insert or a
    /// successful NextResult sets it; for example, it reads 1 after a non-dynamic Delete succeeds.
    /// </summary>
    public int RecordsAffected{
      get{
        //Trace
        bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId  = 0;
        if (entryExitTrace){
          IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_RECORDS_AFFECTED);
        }//if

        if (entryExitTrace){
          IfxTrace.PDExit1(IfxTrace.RESULTSET_GET_RECORDS_AFFECTED, 0, traceObjectId
            , 13u, 0, m_recordsAffected);
        }//if
        return m_recordsAffected;
      }//method
    }//RecordsAffected

    /// <summary>
    /// Scrollable is true for every cursor type except ForwardOnly. ReadAbsolute, ReadLast,
    /// ReadPrevious and ReadRelative require it, and ReadFirst needs it unless the cursor is still
    /// before the first row.
    /// </summary>
    public bool Scrollable{
      get{
        //Trace
        bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId = 0;
        if (entryExitTrace){
          IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_SCROLLABLE);
        }//if
        
        //Work
        bool returnValue = false;
        try{
          if (IsClosed){
            throw ADP.CursorClosed("Scrollable");
          }
          // For example, a Static cursor yields true and a ForwardOnly cursor yields false. The
          // exit trace in finally logs whichever value was reached, which is false when the closed
          // check threw.
          returnValue    = (IfxCursorType.ForwardOnly != m_cursorType);
        }finally{
          //Ending Trace
          if (entryExitTrace){
            IfxTrace.PDExit1(IfxTrace.RESULTSET_GET_SCROLLABLE, 0, traceObjectId,
              34u, 0, returnValue);
          }//if
        }
        return returnValue;
      }//Scrollable
    }
    /// <summary>
    /// Sensitive is false for the enum's zero value and for Static, and true for any other cursor
    /// type, such as Dynamic. A closed cursor throws instead of answering.
    /// </summary>
    public bool Sensitive{
      get{
        //Trace
        bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId = 0;
        if (entryExitTrace){
          IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_IS_SENSITIVE);
        }//if
        
        //Work
        bool returnValue = false;
        try{
          if (IsClosed){
            throw ADP.CursorClosed("Sensitive");
          }
          returnValue    = ((0 != m_cursorType) && 
                            (IfxCursorType.Static != m_cursorType));
        }finally{
          //Ending Trace
          if (entryExitTrace){
            IfxTrace.PDExit1(IfxTrace.RESULTSET_GET_IS_SENSITIVE, 0, traceObjectId,
              34u, 0, returnValue);
          }//if
        }
        return returnValue;
      }//Sensitive
    }
    /// <summary>
    /// Whether the cursor accepts changes is decided by the reader. CreateRecord, Delete and Insert
    /// each refuse to work when this is false.
    /// </summary>
    public bool Updatable{
      get{
        //Trace
        bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId = 0;
        if (entryExitTrace){
          IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_UPDATEABLE);
        }//if
        
        //Work
        bool returnValue = false;
        try{
          if (IsClosed){
            throw ADP.CursorClosed("Updatable");
          }
          // The closed check comes before the reader is asked, so a disposed reader is never
          // queried from here.
          returnValue = m_dataReader.Updatable;
        }finally{
          //Ending Trace
          if (entryExitTrace){
            IfxTrace.PDExit1(IfxTrace.RESULTSET_GET_UPDATEABLE, 0, traceObjectId,
              34u, 0, returnValue);
          }//if
        }
        return returnValue;
      }//property
    }//Updatable


    /// <summary>
    /// Reports the cursor type of the current result; NextResult can change it.
    /// </summary>
    public IfxCursorType CursorType{
      get{
      //Trace
      bool entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId = 0;
        if (entryExitTrace){
          IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_CURSORTYPE);
        }//if
        
        //Work
        if (entryExitTrace){
          // The exit record is written before the closed check, so on a closed cursor the trace
          // shows a normal exit followed by a CursorClosed exception.
          IfxTrace.PDExit1(IfxTrace.RESULTSET_GET_CURSORTYPE,0,traceObjectId,13u,0,(Int32)m_cursorType);
        }//if
        if (IsClosed){
          throw ADP.CursorClosed("CursorType");
        }
        return m_cursorType;
      }//Get CursorType
    }//CursorType
    /// <summary>
    /// Reports whether the current row is marked deleted. Delete sets this flag, Fetch updates it,
    /// and a forward-only Read clears it.
    /// </summary>
    public bool IsDeleted{
      get{
        //Trace
        bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId = 0;
        if (entryExitTrace){
          IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_ISDELETED);
        }//if
        
        //Work
        if (entryExitTrace){
          // As in CursorType, the exit is traced before the closed check can throw.
          IfxTrace.PDExit1(IfxTrace.RESULTSET_GET_ISDELETED,0,traceObjectId,
            34u,0,m_isDeleted);
        }//if
        if (IsClosed){
          throw ADP.CursorClosed("IsDeleted");
        }
        return m_isDeleted;
      }//get IsDeleted
    }//IsDeleted
    /// <summary>
    /// Reports the skip-deleted setting captured from the reader. Read and the fetch methods in
    /// this class do not consult it themselves.
    /// </summary>
    public bool SkipDeleted{
      get{
        //Trace
        bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId = 0;
        if (entryExitTrace){
          IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_SKIPDELETED);
        }//if
        
        //Work
        if (entryExitTrace){
          IfxTrace.PDExit1(IfxTrace.RESULTSET_GET_SKIPDELETED,0,traceObjectId,
            34u,0,m_skipDeleted);
        }//if
        if (IsClosed){
          throw ADP.CursorClosed("SkipDeleted");
        }
        return m_skipDeleted;
      }//get SkipDeleted
    }//SkipDeleted
    /// <summary>
    /// Forwards to the reader. The constructor and NextResult also use this value to decide whether
    /// metadata and a table name exist.
    /// </summary>
    public int FieldCount{
      get{
        //Trace
        bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId = 0;
        if (entryExitTrace){
          IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_FIELDCOUNT);
        }//if
        
        //Work
        try{
          return m_dataReader.FieldCount;
        }finally{
          //Ending Trace
          if (entryExitTrace){
            IfxTrace.PDExit(IfxTrace.RESULTSET_GET_FIELDCOUNT,0,traceObjectId);
          }//if
        }
      }//method
    }//FieldCount
    /// <summary>
    /// Close and Dispose do the same thing: both dispose the reader, so calling either one closes
    /// the cursor.
    /// </summary>
    public void Close(){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_CLOSE);
      }//if
      
      //Work
      Dispose();//self and children

      //Ending Trace
      if (entryExitTrace){
        IfxTrace.PDExit(IfxTrace.RESULTSET_CLOSE,0,traceObjectId);
      }
    }//Close

    /// <summary>
    /// Nested readers are not provided; the method always throws NotSupported, and the attribute
    /// hides it from editor completion lists.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public IDataReader GetData(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_DATA);
      }//if
      
      //Work
      try{
        throw ADP.NotSupported();
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_DATA,0,traceObjectId);
        }
      }
    }//GetData
    /// <summary>
    /// Positional indexer. A row marked deleted throws RowsHasBeenDeleted under the name Item;
    /// otherwise the value comes from the reader's indexer.
    /// </summary>
    public object this[int i]{
      get{
        //Trace
        bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId = 0;
        if (entryExitTrace){
          IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_ITEM_INT, 13u, 0, i);
        }//if
        
        //Work
        try{
          if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("Item");}
          return m_dataReader[i];
        }finally{
          //Ending Trace
          if (entryExitTrace){
            IfxTrace.PDExit(IfxTrace.RESULTSET_GET_ITEM_INT, 0, traceObjectId);
          }//if
        }
      }//method
    }//Item (int i)
    /// <summary>
    /// Name-based indexer with the same deleted-row guard. Resolving the name to a column is left
    /// to the reader.
    /// </summary>
    public object this[string value] {
      get{
        //Trace
        bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId = 0;
        if (entryExitTrace){
          IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_ITEM_STRING, 6u, 0, value);
        }//if
        
        //Work
        try{
          if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("Item");}
          return m_dataReader[value];
        }finally{
          //Ending Trace
          if (entryExitTrace){
            IfxTrace.PDExit(IfxTrace.RESULTSET_GET_ITEM_STRING, 0, traceObjectId);
          }//if
        }
      }//method
    }//Item (string value) 
    /// <summary>
    /// Returns column metadata from the reader, with no deleted-row check, so it works even while
    /// the current row is marked deleted.
    /// </summary>
    public string GetDataTypeName(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_DATA_TYPE_NAME, 13u, 0, i);
      }//if
      
      //Work
      try{
        return m_dataReader.GetDataTypeName(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_DATA_TYPE_NAME,0,traceObjectId);
        }//if
      }
    }//GetDataTypeName
    /// <summary>
    /// Returns column metadata from the reader with no deleted-row check; the mapping from column
    /// to .NET type belongs to the reader.
    /// </summary>
    public Type GetFieldType(int i){

      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_FIELD_TYPE, 13u, 0, i);
      }//if
      
      //Work
      try{
	return m_dataReader.GetFieldType(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_FIELD_TYPE,0,traceObjectId);
        }//if
      }

    }//GetFieldType
    /// <summary>
    /// Returns the column name from the reader; like the other metadata calls, it is unaffected by
    /// the deleted flag.
    /// </summary>
    public string GetName(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_NAME, 13u, 0, i);
      }//if
      
      //Work
      try{
        return m_dataReader.GetName(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_NAME,0,traceObjectId);
        }//if
      }
    }//GetName
    /// <summary>
    /// Looks up the column by name through the reader. The entry record does not log the name being
    /// searched for.
    /// </summary>
    public int GetOrdinal(string value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_ORDINAL);
      }//if
      
      //Work
      try{
        return m_dataReader.GetOrdinal(value);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_ORDINAL,0,traceObjectId);
        }//if
      }
    }//GetOrdinal
    /// <summary>
    /// Generic value read for column i. A row marked deleted throws before the reader is touched.
    /// </summary>
    public object GetValue(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_VALUE, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetValue");}
        return m_dataReader.GetValue(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_VALUE,0,traceObjectId);
        }//if
      }
    }//GetValue
    /// <summary>
    /// Fills the caller's array through the reader and returns the count the reader reports. It
    /// throws first if the row is marked deleted.
    /// </summary>
    public int GetValues(object[] values){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_VALUES);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetValues");}
        return m_dataReader.GetValues(values);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_VALUES,0,traceObjectId);
        }//if
      }
    }//GetValues

    /// <summary>
    /// Returns the column value in the provider's own type system, as the reader supplies it, after
    /// the deleted-row guard.
    /// </summary>
    public object GetIfxValue(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_VALUE, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetIfxValue");}
        return m_dataReader.GetIfxValue(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_VALUE,0,traceObjectId);
        }//if
      }
    }//GetIfxValue
    /// <summary>
    /// Array form of GetIfxValue. The count returned comes from the reader.
    /// </summary>
    public int GetIfxValues(object[] values){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_IFX_VALUES);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetIfxValues");}
        return m_dataReader.GetIfxValues(values);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_VALUES,0,traceObjectId);
        }//if
      }
    }//GetIfxValues

    /// <summary>
    /// On a row marked deleted this throws rather than answering, so callers cannot use it to test
    /// for a deleted row.
    /// </summary>
    public bool IsDBNull(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IS_DB_NULL, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("IsDBNull");}
        return m_dataReader.IsDBNull(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IS_DB_NULL,0,traceObjectId);
        }//if
      }
    }//IsDBNull
    /// <summary>
    /// Sets column i to null in the current row through the reader. A row marked deleted rejects
    /// the change.
    /// </summary>
    public void SetNull(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_NULL, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetNull");}
        m_dataReader.SetNull(i);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_NULL,0,traceObjectId);
        }//if
      }
    }//SetNull
    /// <summary>
    /// Asks the reader whether column i has been marked to take its default value, which SetDefault
    /// does.
    /// </summary>
    public bool IsSetAsDefault(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_IS_SET_AS_DEFAULT, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("IsSetAsDefault");}
        return m_dataReader.IsSetAsDefault(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_IS_SET_AS_DEFAULT,0,traceObjectId);
        }//if
      }
    }//IsSetAsDefault
    //  get data value section
    public byte GetByte(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_BYTE, 13u, 0, i);
      }//if
      
      //Work
      try{
        // GetByte always throws InvalidCast, whatever the column type and before any deleted-row
        // check.
        throw ADP.InvalidCast();
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_BYTE,0,traceObjectId);
        }
      }
    }
    /// <summary>
    /// From here on, each typed getter follows one pattern: trace entry with the column index,
    /// throw if the row is marked deleted, forward to the reader's method of the same name, and
    /// trace exit in finally.
    /// </summary>
    public char GetChar(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_CHAR, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetChar");}
        return m_dataReader.GetChar(i);
      }finally{
      //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_CHAR,0,traceObjectId);
        }//if
      }
    }
    /// <summary>
    /// The reader does the conversion to Int16; this method adds only the deleted-row guard and
    /// tracing.
    /// </summary>
    public short GetInt16(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_INT16, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetInt16");}
        return m_dataReader.GetInt16(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_INT16,0,traceObjectId);
        }//if
      }
    }//GetInt16
    /// <summary>
    /// Same pattern, for Int32.
    /// </summary>
    public int GetInt32(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_INT32, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetInt32");}
        return m_dataReader.GetInt32(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_INT32,0,traceObjectId);
        }//if
      }
    }
    /// <summary>
    /// Same pattern, for Int64.
    /// </summary>
    public long GetInt64(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_INT64, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetInt64");}
        return m_dataReader.GetInt64(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_INT64,0,traceObjectId);
        }//if
      }
    }//getInt64
    /// <summary>
    /// Same pattern, for Boolean.
    /// </summary>
    public bool GetBoolean(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_BOOLEAN, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetBoolean");}
        return m_dataReader.GetBoolean(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_BOOLEAN,0,traceObjectId);
        }//if
      }
    }
    /// <summary>
    /// Same pattern, for float.
    /// </summary>
    public float GetFloat(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_FLOAT, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetFloat");}
        return m_dataReader.GetFloat(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_FLOAT,0,traceObjectId);
        }//if
      }
    }
    /// <summary>
    /// Returns a DateTime from the reader's GetDate. It is a separate call from GetDateTime, and
    /// the reader decides how the two differ.
    /// </summary>
    public DateTime GetDate(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_DATE, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetDate");}
        return m_dataReader.GetDate(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_DATE,0,traceObjectId);
        }//if
      }
    }
    /// <summary>
    /// Returns a DateTime through the reader's GetDateTime, after the deleted-row guard.
    /// </summary>
    public DateTime GetDateTime(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_DATETIME, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetDateTime");}
        return m_dataReader.GetDateTime(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_DATETIME,0,traceObjectId);
        }//if
      }
    }
    /// <summary>
    /// Returns the column as a .NET decimal through the reader, after the deleted-row guard.
    /// </summary>
    public decimal GetDecimal(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_DECIMAL, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetDecimal");}
        return m_dataReader.GetDecimal(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_DECIMAL,0,traceObjectId);
        }//if
      }
    }//GetDecimal
    /// <summary>
    /// Returns the column as the provider's decimal type rather than the .NET one.
    /// </summary>
    public IfxDecimal GetIfxDecimal(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_DECIMAL, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetIfxDecimal");}
        return m_dataReader.GetIfxDecimal(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_DECIMAL,0,traceObjectId);
        }//if
      }
    }//GetIfxDecimal

    /// <summary>
    /// Returns the column as the provider's decimal-float type, with the usual guard.
    /// </summary>
    public IfxDecimalFloat GetIfxDecimalFloat(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_DECIMALFLOAT, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetIfxDecimalFloat");}
        return m_dataReader.GetIfxDecimalFloat(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_DECIMALFLOAT,0,traceObjectId);
        }//if
      }
    }//GetIfxDecimalFloat
    
    /// <summary>
    /// Same pattern, for double.
    /// </summary>
    public double GetDouble(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_DOUBLE, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetDouble");}
        return m_dataReader.GetDouble(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_DOUBLE,0,traceObjectId);
        }//if
      }
    }
    public Guid GetGuid(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_GUID, 13u, 0, i);
      }//if
      
      //Work
      try{
        // GetGuid always throws InvalidCast, whatever the column type.
        throw ADP.InvalidCast();
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_GUID,0,traceObjectId);
        }//if
      }
    }
    /// <summary>
    /// Returns the column as a string through the reader, after the deleted-row guard.
    /// </summary>
    public string GetString(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_STRING, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetString");}
        return m_dataReader.GetString(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_STRING,0,traceObjectId);
        }//if
      }
    }

    /// <summary>
    /// No deleted-row check is made here, so the value comes straight from the reader even when the
    /// row is marked deleted.
    /// </summary>
    public IfxString GetIfxString(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_STRING, 13u, 0, i);
      }//if
      
      //Work
      try{
        return m_dataReader.GetIfxString(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_STRING,0,traceObjectId);
        }//if
      }
    }//GetIfxString


    /// <summary>
    /// Returns a TimeSpan through the reader's GetTime, after the deleted-row guard.
    /// </summary>
    public TimeSpan GetTime(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_TIME, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetTime");}
        return m_dataReader.GetTime(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_TIME,0,traceObjectId);
        }//if
      }
    }
    /// <summary>
    /// Returns a TimeSpan through the reader's GetTimeSpan; it is a separate reader call from
    /// GetTime.
    /// </summary>
    public TimeSpan GetTimeSpan(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_TIMESPAN, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetTimeSpan");}
        return m_dataReader.GetTimeSpan(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_TIMESPAN,0,traceObjectId);
        }//if
      }
    }
    /// <summary>
    /// Chunked binary read. dataIndex, buffer, bufferIndex and length pass unchanged to the reader,
    /// which returns the count. The entry record does not log the column index.
    /// </summary>
    public long GetBytes(int i, long dataIndex, byte[] buffer, int bufferIndex, int length){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_BYTES);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetBytes");}
        return m_dataReader.GetBytes(i,dataIndex, buffer,bufferIndex,length);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_BYTES,0,traceObjectId);
        }//if
      }
    }//GetBytes

    /// <summary>
    /// Like GetIfxString, this has no deleted-row check and forwards directly to the reader.
    /// </summary>
    public IfxBinary GetIfxBinary(int i){
      //Trace
      Boolean   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64	traceObjectId  = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_BINARY, 13u, 0, i);
      }

      //Work
      try{
	return m_dataReader.GetIfxBinary(i);
      }//try
      finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_BINARY,0,traceObjectId);
        }//if
      }//try
      
    }//GetIfxBinary

    /// <summary>
    /// Returns the row id of column i from the reader, with no deleted-row check.
    /// </summary>
    public IfxRowId GetIfxRowId(int i) {
      //Trace
      Boolean entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace) {
	IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_ROWID, 13u, 0, i);
      }

      //Work
      try {
	return m_dataReader.GetIfxRowId(i);
      }//try
      finally {
	//Ending Trace
	if (entryExitTrace) {
	  IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_ROWID, 0, traceObjectId);
	}//if
      }//try

    }//GetIfxRowId

    /// <summary>
    /// Chunked character read with the same argument handling as GetBytes, after the deleted-row
    /// guard.
    /// </summary>
    public long GetChars(int i, long dataIndex, char[] buffer, int bufferIndex, int length){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_CHARS);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetChars");}
        return m_dataReader.GetChars(i,dataIndex, buffer,bufferIndex,length);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_CHARS,0,traceObjectId);
        }//if
      }
    }//GetChars
    /// <summary>
    /// Returns the provider's XML value with no deleted-row check.
    /// </summary>
    public IfxXml GetIfxXml(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_XML, 13u, 0, i);
      }//if
      
      //Work
      try{
        return m_dataReader.GetIfxXml(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_XML,0,traceObjectId);
        }//if
      }


    }//GetIfxXml
    /// <summary>
    /// Returns the provider's date type, after the deleted-row guard.
    /// </summary>
    public IfxDate GetIfxDate(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_DATE, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetIfxDate");}
        return m_dataReader.GetIfxDate(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_DATE,0,traceObjectId);
        }//if
      }
    }//GetIfxDate
    /// <summary>
    /// Returns the provider's double type, after the deleted-row guard.
    /// </summary>
    public IfxDouble GetIfxDouble(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_DOUBLE, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetIfxDouble");}
        return m_dataReader.GetIfxDouble(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_DOUBLE,0,traceObjectId);
        }//if
      }
    }//GetIfxDouble
    /// <summary>
    /// Returns the provider's 16-bit integer type, after the deleted-row guard.
    /// </summary>
    public IfxInt16 GetIfxInt16(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_INT16, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetIfxInt16");}
        return m_dataReader.GetIfxInt16(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_INT16,0,traceObjectId);
        }//if
      }
    }//GetIfxInt16()
    /// <summary>
    /// Returns the provider's 32-bit integer type, after the deleted-row guard.
    /// </summary>
    public IfxInt32 GetIfxInt32(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_INT32, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetIfxInt32");}
        return m_dataReader.GetIfxInt32(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_INT32,0,traceObjectId);
        }//if
      }
    }//GetIfxInt32()
    /// <summary>
    /// Returns the provider's 64-bit integer type, after the deleted-row guard.
    /// </summary>
    public IfxInt64 GetIfxInt64(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_INT64, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetIfxInt64");}
        return m_dataReader.GetIfxInt64(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_INT64,0,traceObjectId);
        }//if
      }
    }//GetIfxInt64()
    /// <summary>
    /// Returns the provider's real type, after the deleted-row guard.
    /// </summary>
    public IfxReal GetIfxReal(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_REAL, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetIfxReal");}
        return m_dataReader.GetIfxReal(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_REAL,0,traceObjectId);
        }//if
      }
    }//GetIfxReal()
    
    /// <summary>
    /// Returns the provider's IfxReal370 type, after the deleted-row guard.
    /// </summary>
    public IfxReal370 GetIfxReal370(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_REAL370, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetIfxReal370");}
        return m_dataReader.GetIfxReal370(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_REAL370,0,traceObjectId);
        }//if
      }
    }//GetIfxReal370()
    
    
    /// <summary>
    /// Returns the provider's time type, after the deleted-row guard.
    /// </summary>
    public IfxTime GetIfxTime(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_TIME, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetIfxTime");}
        return m_dataReader.GetIfxTime(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_TIME,0,traceObjectId);
        }//if
      }
    }//GetIfxTime()

    /// <summary>
    /// Returns the provider's datetime type, after the deleted-row guard.
    /// </summary>
    public IfxDateTime GetIfxDateTime(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_DATETIME, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetIfxDateTime");}
        return m_dataReader.GetIfxDateTime(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_DATETIME,0,traceObjectId);
        }//if
      }
    }//GetIfxDateTime()

    /// <summary>
    /// Returns the column as the provider's character large-object type, after the deleted-row
    /// guard.
    /// </summary>
    public IfxClob GetIfxClob(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_CLOB, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetIfxClob");}
        return m_dataReader.GetIfxClob(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_CLOB,0,traceObjectId);
        }//if
      }
    }//GetIfxClob()
    /// <summary>
    /// Returns the column as the provider's binary large-object type, after the deleted-row guard.
    /// </summary>
    public IfxBlob GetIfxBlob(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_BLOB, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetIfxBlob");}
        return m_dataReader.GetIfxBlob(i);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_BLOB,0,traceObjectId);
        }//if
      }
    }//GetIfxBlob()
			 
    /// <summary>
    /// This method has no try/finally, so when the deleted-row check or the reader throws, no exit
    /// record is written.
    /// </summary>
    public XmlReader GetXmlReader(int i) {
        //Trace
        bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId = 0;
        if (entryExitTrace){
          IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_XML_READER, 13u, 0, i);
        }//if
      
        //Work	  
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetXmlReader");}
        XmlReader retXmlReader = m_dataReader.GetXmlReader(i);

        //Ending Trace
        if (entryExitTrace){
      	  IfxTrace.PDExit(IfxTrace.RESULTSET_GET_XML_READER,0,traceObjectId);
        }//if
	
        return retXmlReader;
    }//GetXmlReader

    /// <summary>
    /// Same structure as GetXmlReader, but obtained from the reader's GetXmlSaxReader.
    /// </summary>
    public XmlReader GetXmlSaxReader(int i) {
        //Trace
        bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId = 0;
        if (entryExitTrace){
          IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_XML_SAX_READER, 13u, 0, i);
        }//if
      
        //Work	  
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetXmlSaxReader");}
        XmlReader retXmlReader = m_dataReader.GetXmlSaxReader(i);

        //Ending Trace
        if (entryExitTrace){
      	  IfxTrace.PDExit(IfxTrace.RESULTSET_GET_XML_SAX_READER,0,traceObjectId);
        }//if
	
        return retXmlReader;
    }//GetXmlSaxReader

    /// <summary>
    /// Schema lookup by column index, with no deleted-row check and no try/finally, so an exception
    /// skips the exit record.
    /// </summary>
    public XmlSchemaSet GetXmlSchemaSet(int column) {
        //Trace
        bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId = 0;
        if (entryExitTrace){
          IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_XML_SCHEMA_SET, 13u, 0, column);
        }//if
      
        //Work	  
        XmlSchemaSet xmlSchemaSet = m_dataReader.GetXmlSchemaSet(column);

        //Ending Trace
        if (entryExitTrace){
      	  IfxTrace.PDExit(IfxTrace.RESULTSET_GET_XML_SCHEMA_SET,0,traceObjectId);
        }//if
	
        return xmlSchemaSet;
    }//GetXmlSchemaSet

    /// <summary>
    /// This overload takes a numeric object id. The id is traced as its decimal string, under a
    /// trace id given as a literal rather than a named constant.
    /// </summary>
    public XmlSchemaSet GetXmlSchemaSet(long xsrObjectId) {
        //Trace
        bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        UInt64 traceObjectId = 0;
        if (entryExitTrace){
          IfxTrace.PDEntry1(446890878u, 6u, 0, xsrObjectId.ToString());
        }//if
      
        //Work	  
        XmlSchemaSet xmlSchemaSet = m_dataReader.GetXmlSchemaSet(xsrObjectId);

        //Ending Trace
        if (entryExitTrace){
      	  IfxTrace.PDExit(446890878u,0,traceObjectId);
        }//if
	
        return xmlSchemaSet;
    }//GetXmlSchemaSet

    /// <summary>
    /// This overload takes the provider's id type and traces its Value as a string, which assumes
    /// xsrObjectId is not null when tracing is on.
    /// </summary>
    public XmlSchemaSet GetXmlSchemaSet(IfxXsrObjectId xsrObjectId) {
      //Trace
      bool entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace) {
	IfxTrace.PDEntry1(446890879u, 6u, 0, xsrObjectId.Value.ToString());
      }//if
      
      //Work	  
      XmlSchemaSet xmlSchemaSet = m_dataReader.GetXmlSchemaSet(xsrObjectId);
      //Ending Trace
      if (entryExitTrace) {
	IfxTrace.PDExit(446890879u, 0, traceObjectId);
      }//if
	
      return xmlSchemaSet;
    }//GetXmlSchemaSet

    /// <summary>
    /// Reads the schema object id stored in column i, after the deleted-row guard. As with the XML
    /// readers, an exception skips the exit record.
    /// </summary>
    public IfxXsrObjectId GetIfxXsrObjectId(int column) {
      //Trace
      bool entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace) {
	IfxTrace.PDEntry1(IfxTrace.RESULTSET_GET_IFX_XSROBJECTID, 13u, 0, column);
      }//if
      
      //Work	  
      if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("GetIfxXsrObjectId");}
      IfxXsrObjectId ifxXsrObjectId = m_dataReader.GetIfxXsrObjectId(column);

      //Ending Trace
      if (entryExitTrace) {
	IfxTrace.PDExit(IfxTrace.RESULTSET_GET_IFX_XSROBJECTID, 0, traceObjectId);
      }//if
	
      return ifxXsrObjectId;
    }//GetIfxXsrObjectId

    /// <summary>
    /// Writes a value into column i of the current row through the reader. A row marked deleted
    /// rejects the write.
    /// </summary>
    public void SetValue(int i, object value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_VALUE, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetValue");}
        m_dataReader.SetValue(i,value);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_VALUE,0,traceObjectId);
        }//if
      }
    }//SetValue
    /// <summary>
    /// Writes the whole array into the current row through the reader, which decides how a length
    /// mismatch is handled.
    /// </summary>
    public void SetValues(object[] values){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_SET_VALUES);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetValues");}
        m_dataReader.SetValues(values);
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_VALUES,0,traceObjectId);
        }//if
      }
    }//SetValues


    // Set Values with Default
    public void SetDefault(int i){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_DEFAULT, 13u, 0, i);
      }//if
      
      //Work
      try{
        // Marks column i to take its default value; IsSetAsDefault reports this mark back.
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetDefault");}
        m_dataReader.SetDefault(i);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_DEFAULT,0,traceObjectId);
        }//if
      }
    }//SetDefault

    //  set data value section
    public void SetByte(int i, byte value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_BYTE, 13u, 0, i);
      }//if
      
      //Work
      try{
        // Each setter below follows one pattern: trace entry with the column index (not the
        // value), reject a row marked deleted, forward to the reader's setter of the same name,
        // and trace exit in finally.
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetByte");}
        m_dataReader.SetByte(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_BYTE,0,traceObjectId);
        }//if
      }
    }//SetByte
    /// <summary>
    /// Writes a char through the reader's SetChar.
    /// </summary>
    public void SetChar(int i, char value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_CHAR, 13u, 0, i);
      }//if
      
      //Work

      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetChar");}
        m_dataReader.SetChar(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_CHAR,0,traceObjectId);
        }//if
      }

    }//SetChar
    /// <summary>
    /// Writes an Int16 through the reader's SetInt16.
    /// </summary>
    public void SetInt16(int i, Int16 value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_INT16, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetInt16");}
        m_dataReader.SetInt16(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_INT16,0,traceObjectId);
        }//if
      }
    }//SetInt16
    /// <summary>
    /// Writes an Int32 through the reader's SetInt32.
    /// </summary>
    public void SetInt32(int i, Int32 value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_INT32, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetInt32");}
        m_dataReader.SetInt32(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_INT32,0,traceObjectId);
        }//if
      }
    }//SetInt32
    /// <summary>
    /// Writes an Int64 through the reader's SetInt64.
    /// </summary>
    public void SetInt64(int i, Int64 value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_INT64, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetInt64");}
        m_dataReader.SetInt64(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_INT64,0,traceObjectId);
        }//if
      }
    }//SetInt64
    /// <summary>
    /// Writes a Boolean through the reader's SetBoolean.
    /// </summary>
    public void SetBoolean(int i, bool value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_BOOLEAN, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetBoolean");}
        m_dataReader.SetBoolean(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_BOOLEAN,0,traceObjectId);
        }//if
      }

    }//SetBoolean
    /// <summary>
    /// Writes a float through the reader's SetFloat.
    /// </summary>
    public void SetFloat(int i, float value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_FLOAT, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetFloat");}
        m_dataReader.SetFloat(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_FLOAT,0,traceObjectId);
        }//if
      }

    }//SetFloat
    /// <summary>
    /// Writes a DateTime through the reader's SetDate, which is separate from SetDateTime.
    /// </summary>
    public void SetDate(int i, DateTime value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_DATE, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetDate");}
        m_dataReader.SetDate(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_DATE,0,traceObjectId);
        }//if
      }
    }//SetDate
    /// <summary>
    /// Writes a DateTime through the reader's SetDateTime.
    /// </summary>
    public void SetDateTime(int i, DateTime value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_DATETIME, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetDateTime");}
        m_dataReader.SetDateTime(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_DATETIME,0,traceObjectId);
        }//if
      }
    }//SetDateTime
    /// <summary>
    /// Writes a .NET decimal through the reader's SetDecimal.
    /// </summary>
    public void SetDecimal(int i, decimal value){
      //Trace
      bool entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_DECIMAL, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetDecimal");}
        m_dataReader.SetDecimal(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_DECIMAL,0,traceObjectId);
        }//if
      }

    }//SetDecimal

    /// <summary>
    /// Writes a double through the reader's SetDouble.
    /// </summary>
    public void SetDouble(int i, double value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_DOUBLE, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetDouble");}
        m_dataReader.SetDouble(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_DOUBLE,0,traceObjectId);
        }//if
      }
    }//SetDouble
    /// <summary>
    /// SetGuid forwards to the reader, while GetGuid in this class always throws.
    /// </summary>
    public void SetGuid(System.Int32 i, System.Guid value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_GUID, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetGuid");}
        m_dataReader.SetGuid(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_GUID,0,traceObjectId);
        }//if
      }

    }//SetGuid
    /// <summary>
    /// Writes a string through the reader; null handling belongs to the reader.
    /// </summary>
    public void SetString(int i, string value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_STRING, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetString");}
        m_dataReader.SetString(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_STRING,0,traceObjectId);
        }//if
      }
    }//SetString
    /// <summary>
    /// Writes the provider's string type through the reader.
    /// </summary>
    public void SetIfxString(int i, IfxString value){
      //Trace
      bool	entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn(); 
      UInt64	traceObjectId  = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_IFX_STRING, 13u, 0, i);
      }

      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetIfxString");}
        m_dataReader.SetIfxString(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_IFX_STRING,0,traceObjectId);
        }//if
      }
    }//SetIfxString
    /// <summary>
    /// Writes a TimeSpan through the reader's SetTime.
    /// </summary>
    public void SetTime(int i, TimeSpan value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_TIME, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetTime");}
        m_dataReader.SetTime(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_TIME,0,traceObjectId);
        }//if
      }
    }//SetTime
    /// <summary>
    /// Writes a TimeSpan through the reader's SetTimeSpan, which is a separate call from SetTime.
    /// </summary>
    public void SetTimeSpan(int i, TimeSpan value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_TIMESPAN, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetTimeSpan");}
        m_dataReader.SetTimeSpan(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_TIMESPAN,0,traceObjectId);
        }//if
      }
    }//SetTimeSpan
    /// <summary>
    /// Hands the whole buffer to the reader in one call; there is no offset or length as in
    /// GetBytes.
    /// </summary>
    public void SetBytes(int i, byte[] buffer){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_BYTES, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetBytes");}
        m_dataReader.SetBytes(i,buffer);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_BYTES,0,traceObjectId);
        }//if
      }
    }//SetBytes
    /// <summary>
    /// Writes the provider's binary type through the reader.
    /// </summary>
    public void SetIfxBinary(int i, IfxBinary value){
      //Trace
      bool entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn(); 
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_IFX_BINARY, 13u, 0, i);
      }

      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetIfxBinary");}
        m_dataReader.SetIfxBinary(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_IFX_BINARY,0,traceObjectId);
        }//if
      }
    }//SetIfxBinary
    /// <summary>
    /// Hands the whole character array to the reader in one call.
    /// </summary>
    public void SetChars(int i, char[] buffer){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_CHARS, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetChars");}
        m_dataReader.SetChars(i,buffer);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_CHARS,0,traceObjectId);
        }//if
      }
    }//SetChars
    /// <summary>
    /// Writes the provider's date type through the reader.
    /// </summary>
    public void SetIfxDate(int i, IfxDate value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_IFX_DATE, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetIfxDate");}
        m_dataReader.SetIfxDate(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_IFX_DATE,0,traceObjectId);
        }//if
      }
    }//SetIfxDate
    /// <summary>
    /// Writes the provider's decimal type through the reader.
    /// </summary>
    public void SetIfxDecimal(int i, IfxDecimal value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_IFX_DECIMAL, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetIfxDecimal");}
        m_dataReader.SetIfxDecimal(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_IFX_DECIMAL,0,traceObjectId);
        }//if
      }
    }//SetIfxDecimal

    /// <summary>
    /// Writes the provider's decimal-float type through the reader.
    /// </summary>
    public void SetIfxDecimalFloat(int i, IfxDecimalFloat value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_IFX_DECIMALFLOAT, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetIfxDecimalFloat");}
        m_dataReader.SetIfxDecimalFloat(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_IFX_DECIMALFLOAT,0,traceObjectId);
        }//if
      }
    }//SetIfxDecimalFloat
    /// <summary>
    /// Writes the provider's XML value through the reader.
    /// </summary>
    public void SetIfxXml(int i, IfxXml value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_IFX_XML, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetIfxXml");}
        m_dataReader.SetIfxXml(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_IFX_XML,0,traceObjectId);
        }//if
      }
    }//SetIfxXml
    /// <summary>
    /// Writes the provider's double type through the reader.
    /// </summary>
    public void SetIfxDouble(int i, IfxDouble value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_IFX_DOUBLE, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetIfxDouble");}
        m_dataReader.SetIfxDouble(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_IFX_DOUBLE,0,traceObjectId);
        }//if
      }
    }//SetIfxDouble
    /// <summary>
    /// Writes the provider's 16-bit integer type through the reader.
    /// </summary>
    public void SetIfxInt16(int i, IfxInt16 value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_IFX_INT16, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetIfxInt16");}
        m_dataReader.SetIfxInt16(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_IFX_INT16,0,traceObjectId);
        }//if
      }
    }//SetIfxInt16
    /// <summary>
    /// Writes the provider's 32-bit integer type through the reader.
    /// </summary>
    public void SetIfxInt32(int i, IfxInt32 value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_IFX_INT32, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetIfxInt32");}
        m_dataReader.SetIfxInt32(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_IFX_INT32,0,traceObjectId);
        }//if
      }
    }//SetIfxInt32
    /// <summary>
    /// Writes the provider's 64-bit integer type through the reader.
    /// </summary>
    public void SetIfxInt64(int i, IfxInt64 value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_IFX_INT64, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetIfxInt64");}
        m_dataReader.SetIfxInt64(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_IFX_INT64,0,traceObjectId);
        }//if
      }
    }//SetIfxInt64
    /// <summary>
    /// Writes the provider's real type through the reader.
    /// </summary>
    public void SetIfxReal(int i, IfxReal value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_IFX_REAL, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetIfxReal");}
        m_dataReader.SetIfxReal(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_IFX_REAL,0,traceObjectId);
        }//if
      }
    }//SetIfxReal
    
    /// <summary>
    /// Writes the provider's IfxReal370 type through the reader.
    /// </summary>
    public void SetIfxReal370(int i, IfxReal370 value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_IFX_REAL370, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetIfxReal370");}
        m_dataReader.SetIfxReal370(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_IFX_REAL370,0,traceObjectId);
        }//if
      }
    }//SetIfxReal370
    
    /// <summary>
    /// Writes the provider's time type through the reader.
    /// </summary>
    public void SetIfxTime(int i, IfxTime value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_IFX_TIME, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetIfxTime");}
        m_dataReader.SetIfxTime(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_IFX_TIME,0,traceObjectId);
        }//if
      }
    }//SetIfxTime
    /// <summary>
    /// Writes the provider's datetime type through the reader.
    /// </summary>
    public void SetIfxDateTime(int i, IfxDateTime value){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_SET_IFX_DATETIME, 13u, 0, i);
      }//if
      
      //Work
      try{
        if (m_isDeleted) { throw ADP.RowsHasBeenDeleted("SetIfxDateTime");}
        m_dataReader.SetIfxDateTime(i,value);
      }finally{ 
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_SET_IFX_DATETIME,0,traceObjectId);
        }//if
      }
    }//SetIfxDateTime

    /// <summary>
    /// Delete removes the current row. Non-dynamic cursors use the native positioned delete with
    /// the reader's row handle. A dynamic cursor builds a DELETE statement from the metadata and
    /// base table name and executes it. On success the row is flagged deleted, so later getters and
    /// setters on it throw until the cursor moves.
    /// </summary>
    [SecuritySafeCritical]
    public unsafe void Delete(){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && 
                              IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_DELETE);
      }//if
      //work
      try{
        // retCode starts at SUCCESS, and that starting value is what the checks below see if the
        // native call throws and HandleUnknownErrors returns without throwing.
        Ifx32.RETCODE retCode                     = Ifx32.RETCODE.SUCCESS;
        // The count is reset before any check, so a Delete that throws a precondition error still
        // leaves RecordsAffected at 0 rather than at its earlier value.
        m_recordsAffected                         = 0;
        
        if (IsClosed){
          throw ADP.CursorClosed("Delete");
        }
        // Precondition order: an open cursor, a current valid row, an updatable cursor, a row not
        // already deleted, and a row that was not added by the reader. The first one that fails
        // decides the exception; for example, deleting twice in a row fails at the deleted check
        // with RowsHasBeenDeleted.
        if(!m_dataReader.IsValidRow) {			  throw ADP.DataReaderNoData();			}
        if (!Updatable){
          throw ADP.NeedsUpdatableCursor("Delete"); 
        }
        if (m_isDeleted){
          throw ADP.RowsHasBeenDeleted("Delete");
        }
        if (m_dataReader.IsAddedRow){
          throw ADP.CanNotUpdateNewRow("Delete ");
        }
        // Every cursor type except Dynamic goes to the native positioned delete. Dynamic cursors
        // take the else branch, which builds and runs a DELETE statement instead.
        if (IfxCursorType.Dynamic!= m_cursorType){   //not Dynamic Cursor, use Wco function
          // The current row handle is copied into the block on every call, because the cursor may
          // have moved since the last Delete.
          m_deleteWcoParams.hRow                   = m_dataReader.CurrentRowHandle;//will be a mutating type
          // fixed pins this object so the native call gets a stable pointer to the field's struct
          // for the length of the call.
          fixed (IfxDeleteWcoParameters* pDeleteWcoParameters= &m_deleteWcoParams){
            try{
              retCode                              = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.
                                                   SQLDeleteWcoADONET(pDeleteWcoParameters);
            }catch(Exception e){//catch all expectation for P/Invokes
              // Any managed exception raised by the P/Invoke goes to HandleUnknownErrors with the
              // call name.
              IfxConnPool.HandleUnknownErrors("SQLDeleteWcoADONET (Params)", e, true);
            }
            // Both SUCCESS and SUCCESS_WITH_INFO count as a delete of exactly one row, setting the
            // flag and RecordsAffected to 1.
            if ((Ifx32.RETCODE.SUCCESS           == retCode) ||
                (Ifx32.RETCODE.SUCCESS_WITH_INFO == retCode)){
              m_isDeleted                          = true;
              m_recordsAffected                    =  1;
            }
            // Any code other than plain SUCCESS, including SUCCESS_WITH_INFO, is passed to
            // HandleErrorNoThrow. With SUCCESS_WITH_INFO the row is already flagged deleted at
            // this point.
            if (Ifx32.RETCODE.SUCCESS            != retCode){
              // HandleErrorNoThrow builds the exception without raising it. A null result raises
              // nothing, so the delete stands as recorded above.
              Exception exceptionVal               = m_connection.HandleErrorNoThrow(m_stmt,Ifx32.SQL_HANDLE.STMT,retCode);
              if (null != exceptionVal){//handle error
                if (exceptionVal is IfxException){
                  IfxException ifxException        = (IfxException)exceptionVal;
                  // When the server's errors include an update/delete concurrency violation, the
                  // provider's IfxException is replaced by the ADP concurrency-violation
                  // exception; any other error is rethrown as built.
                  if (ifxException.Errors.ContainsUpdateDeleteConcurrencyViolation){
                    throw ADP.UpdateDeleteConcurrencyViolation("Delete");
                  }
                }
                throw exceptionVal;
              }
            }
          }
        }else{//Dynamic Cursor  no support for SQLSetPos/Del SQLDelete Where CURRENT OF, so must craft query
          int numParams;
          IfxParamInfo[] ifxParamInfos;
          StringBuilder sqlQueryComposite;
          // The wrappers produce the parameter count, the parameter descriptions and the SQL text
          // for a delete against m_quotedBaseTableName using m_metaData.
          m_dataWrappers.GetParamInfoList(ParamsForOp.DeleteDynamic, 
            m_metaData,m_quotedBaseTableName,out numParams,
            out ifxParamInfos, out sqlQueryComposite);
          if (entryExitTrace){
            IfxTrace.PDData2(IfxTrace.RESULTSET_DELETE,10u,
              13u,0,numParams,
              1u,0, ifxParamInfos);
          }//if
          // A zero parameter count is only reported through ADP.TraceException, and execution
          // continues.
          if (0 == numParams) {
            ADP.TraceException(new Exception("Delete() on dynamic cursor.  Not possible to have no parameters"));
          }
          // The builder is converted once to a string, and the local is then set to null; the
          // string is what gets pinned and passed to native code.
          string sqlString = sqlQueryComposite.ToString();
          sqlQueryComposite = null;
          if (entryExitTrace){
            IfxTrace.PDData1(IfxTrace.RESULTSET_DELETE,30u,
              13u,0,sqlString);
          }//if
	  if (null == ifxParamInfos) {
            ADP.TraceException(new Exception("Delete() on dynamic cursor.  Not possible to have null parameters"));
          }
          //Execute Query, for dynamic need to execute direct and check for success, not updatable
          fixed (IfxExecResultSetParameters* pExecResultSetParams   = &m_execResultSetParams){
            // Three nested fixed blocks pin the execution block, the first element of the
            // parameter array and the SQL characters. The pointers stored below are valid only
            // inside these blocks.
            fixed (IfxParamInfo* pIfxParamInfos= &ifxParamInfos[0]){
            fixed (char* pSzSqlInput= sqlString){
            m_execResultSetParams.pszSqlStrIn       = pSzSqlInput;
            m_execResultSetParams.iNumParams        = numParams;
            m_execResultSetParams.rgParamInfo       = pIfxParamInfos;
            m_execResultSetParams.iRowsAffected     = 0;
            // The statement type tells the native call that this execution is a DELETE; Insert
            // sets INSERT_STMT in the same field.
            m_execResultSetParams.sStmtType         = (Int16)IBM.Data.Prireria.Ifx32.SQL_STMT_TYPE.DELETE_STMT;
            // Behaviour bits start at zero, so the clearing branches below leave a bit unset.
            IfxResultSetCmdProperty tmpCommandProperty = 0;
            // The OFF bit is set only when the command's StatementConcentrator is "off" and
            // _szStatementConcentratorCLI is not "off". For example, "off" with a CLI value of
            // "literals" sets OFF, and "off" with "off" does not.
            if ((m_dataReader.Command.StatementConcentrator != null) &&
                (m_dataReader.Command.StatementConcentrator.Equals("off")) &&
                (!(m_dataReader.Command._szStatementConcentratorCLI.Equals("off")))) {
              tmpCommandProperty                   |= IfxResultSetCmdProperty.StatementConcentrator_OFF;
            } else {
              tmpCommandProperty                   &= ~IfxResultSetCmdProperty.StatementConcentrator_OFF;
            }
            // The LITERALS bit follows the same rule with "literals": the command asks for it and
            // _szStatementConcentratorCLI does not already say it. A null StatementConcentrator
            // leaves both bits clear.
            if ((m_dataReader.Command.StatementConcentrator != null) &&
                (m_dataReader.Command.StatementConcentrator.Equals("literals")) &&
                (!(m_dataReader.Command._szStatementConcentratorCLI.Equals("literals")))) {
              tmpCommandProperty                   |= IfxResultSetCmdProperty.StatementConcentrator_LITERALS;
            } else {
              tmpCommandProperty                   &= ~IfxResultSetCmdProperty.StatementConcentrator_LITERALS;
            }
            m_execResultSetParams.bfCommandBehavior = (Int32)tmpCommandProperty;
            try{
              // One native call prepares and executes the generated DELETE with the pinned
              // parameters and writes iRowsAffected back into the block.
              retCode                               = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLExecResultSetADONET(pExecResultSetParams);
            }catch(Exception e){//catch all expectation for P/Invokes
              IfxConnPool.HandleUnknownErrors("SQLExecResultSetADONET (Params)", e, true);
            }
            // On SUCCESS or SUCCESS_WITH_INFO the row is flagged deleted, and the count comes from
            // the native result. For instance, a statement that matched one row gives
            // RecordsAffected 1.
            if ((Ifx32.RETCODE.SUCCESS           == retCode) ||
                (Ifx32.RETCODE.SUCCESS_WITH_INFO == retCode)){
              m_isDeleted                          = true;
              m_recordsAffected                    = m_execResultSetParams.iRowsAffected;
            }
            if (Ifx32.RETCODE.SUCCESS            != retCode){
              // NO_DATA means the generated statement matched no row, and it is reported as a
              // concurrency violation. Other non-SUCCESS codes, including SUCCESS_WITH_INFO, go to
              // the connection's HandleError.
              if (Ifx32.RETCODE.NO_DATA          == retCode){
                throw ADP.UpdateDeleteConcurrencyViolation("Delete");
              }else{
                m_connection.HandleError(m_stmt,Ifx32.SQL_HANDLE.STMT,retCode);
              }
            }
	    }
	    }
	    }
        }
      }finally{
        //Ending Trace
        if (entryExitTrace){
          // The exit trace sits in the outer finally, so it is written whether Delete succeeds or
          // throws at any check.
          IfxTrace.PDExit(IfxTrace.RESULTSET_DELETE,0,traceObjectId);
        }//if
      }
    }//Delete
    /// <summary>
    /// Insert executes the INSERT described by a record that CreateRecord produced on this result
    /// set. The cursor must be open and updatable, and the record must be non-null and belong to
    /// this object. The native affected-row count is stored in RecordsAffected.
    /// </summary>
    [SecuritySafeCritical]
    public unsafe void Insert(IfxUpdatableRecord updatableRecord){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_INSERT);
      }//if
      //work
      Ifx32.RETCODE retCode         = Ifx32.RETCODE.SUCCESS;
      try{
        // The closed check comes before Updatable, so a closed cursor reports CursorClosed under
        // the name Insert.
        if (IsClosed){
          throw ADP.CursorClosed("Insert"); 
        }
        if (Updatable){
          // The count is reset only once the cursor is known to be open and updatable. A record
          // that is null or foreign then leaves it at 0.
          m_recordsAffected         = 0;
          if (null == updatableRecord){
            throw ADP.ArgumentNull("updatableRecord");
          }
          // The record must have been created by this result set's CreateRecord; one from another
          // result set throws UpdatableRecordNotCreatedByResultSet.
          if (!updatableRecord.IsChildOf(this)) {
            throw ADP.UpdatableRecordNotCreatedByResultSet();
          }
          int numParams;
          IfxParamInfo[] ifxParamInfos;
          StringBuilder sqlQueryComposite;
          // The record, not this class, produces the INSERT text and its parameter list from the
          // values set on it.
          updatableRecord.GetParamInfoList(out numParams, out ifxParamInfos, out sqlQueryComposite);
          string sqlString = sqlQueryComposite.ToString();
          sqlQueryComposite = null;
          if (entryExitTrace){
            IfxTrace.PDData2(IfxTrace.RESULTSET_INSERT,10u,
              13u,0,numParams,
              6u,0,sqlString);
          }//if
          //Execute Query
          m_execResultSetParams.iRowsAffected       = 0;
          // Unlike the dynamic Delete, these two fields are set before the fixed block, since they
          // hold no pointers.
          m_execResultSetParams.sStmtType           = (Int16)IBM.Data.Prireria.Ifx32.SQL_STMT_TYPE.INSERT_STMT;
          fixed (IfxExecResultSetParameters* pExecResultSetParams   = &m_execResultSetParams){
          fixed (char* pSzSqlInput= sqlString){
            // The SQL pointer is stored inside the fixed block because the pinned string is only
            // guaranteed in place while the block runs.
            m_execResultSetParams.pszSqlStrIn    = pSzSqlInput;
            IfxResultSetCmdProperty tmpCommandProperty = 0;
            // Same concentrator rules as in Delete: OFF is set only when the command asks for
            // "off" and _szStatementConcentratorCLI is not already "off".
            if ((m_dataReader.Command.StatementConcentrator != null) &&
                (m_dataReader.Command.StatementConcentrator.Equals("off")) &&
                (!(m_dataReader.Command._szStatementConcentratorCLI.Equals("off")))) {
              tmpCommandProperty                   |= IfxResultSetCmdProperty.StatementConcentrator_OFF;
            } else {
              tmpCommandProperty                   &= ~IfxResultSetCmdProperty.StatementConcentrator_OFF;
            }
            // LITERALS is set only when the command asks for "literals" and
            // _szStatementConcentratorCLI differs. With a null StatementConcentrator, neither bit
            // is set.
            if ((m_dataReader.Command.StatementConcentrator != null) &&
                (m_dataReader.Command.StatementConcentrator.Equals("literals")) &&
                (!(m_dataReader.Command._szStatementConcentratorCLI.Equals("literals")))) {
              tmpCommandProperty                   |= IfxResultSetCmdProperty.StatementConcentrator_LITERALS;
            } else {
              tmpCommandProperty                   &= ~IfxResultSetCmdProperty.StatementConcentrator_LITERALS;
            }
            m_execResultSetParams.bfCommandBehavior = (Int32)tmpCommandProperty;
            try{
              // With a parameter array, its first element is pinned and passed along with the
              // count. With none, the call runs with a count of 0 and a null array pointer.
              if (null != ifxParamInfos){
                fixed (IfxParamInfo* pIfxParamInfos= &ifxParamInfos[0]){
                  m_execResultSetParams.iNumParams      = numParams;
                  m_execResultSetParams.rgParamInfo     = pIfxParamInfos;
                  retCode                               = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLExecResultSetADONET(pExecResultSetParams);
                }
              }else{
                m_execResultSetParams.iNumParams      = 0;
                m_execResultSetParams.rgParamInfo     = null;
                retCode                               = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLExecResultSetADONET(pExecResultSetParams);
              }
            }catch(Exception e){//catch all expectation for P/Invokes
              // A managed exception from the P/Invoke goes to HandleUnknownErrors, and retCode
              // keeps its starting SUCCESS value in that case.
              IfxConnPool.HandleUnknownErrors("SQLExecResultSetADONET (Params)", e, true);
            }
            // Any code other than plain SUCCESS, SUCCESS_WITH_INFO included, is handed to the
            // connection's HandleError.
            if (Ifx32.RETCODE.SUCCESS            != retCode){
              m_connection.HandleError(m_stmt,Ifx32.SQL_HANDLE.STMT,retCode);
            }
            // The count is copied from the block once HandleError returns or is skipped; for
            // example, a one-row insert yields 1.
            m_recordsAffected                       = m_execResultSetParams.iRowsAffected;
          }
          }
        }else{
          // A read-only cursor throws NeedsUpdatableCursor before the record is examined.
          throw ADP.NeedsUpdatableCursor("Insert");
        }
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_INSERT,0,traceObjectId);
        }//if
      }
    }//Insert

    /// <summary>
    /// Forwards to the reader, with no closed or deleted-row check here.
    /// </summary>
    public DataTable GetSchemaTable(){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_GET_SCHEMA_TABLE);
      }//if
      
      //Work
      try{
        return m_dataReader.GetSchemaTable();
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_GET_SCHEMA_TABLE,0,traceObjectId);
        }//if
      }
    }//GetSchemaTable


    /// <summary>
    /// Read moves to the next row. A forward-only cursor uses the reader's Read and clears the
    /// deleted flag; any other cursor fetches Next, which also reports whether the new row is
    /// deleted. There is no closed check here.
    /// </summary>
    public bool Read(){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_READ);
      }//if
      
      //Work
      Boolean  returnValue = false;
      try{
        if (m_cursorType==IfxCursorType.ForwardOnly){
          returnValue      = m_dataReader.Read();
          m_isDeleted      = false;
        }else{
          // Fetch writes the deleted flag straight into the field through the out parameter, so
          // the flag always describes the row just fetched.
          returnValue      = m_dataReader.Fetch(IBM.Data.Prireria.FetchDirection.Next,0,out m_isDeleted);
        }
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit1(IfxTrace.RESULTSET_READ,0,traceObjectId,
            34u,0,returnValue);
        }//if
      }
      return returnValue;
    }//Read
    /// <summary>
    /// NextResult advances to the next result and refreshes the per-result state. Cursor-level
    /// fields are reset first, so they are cleared even when no further result exists.
    /// </summary>
    public bool NextResult(){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_NEXT_RESULT);
      }//if
      
      //Work
      try{
        m_recordsAffected       = -1;
	// The rebuild flag goes back to 1 so the next positioned delete is prepared against the new
	// result.
	m_deleteWcoParams.fRebuildStmt = 1;
        m_cursorName            = null;
	// The reader's count is read before advancing because the reader's value is running. For
	// example, 5 before and 8 after gives RecordsAffected 3 for the new result.
	Int32 prevRecAffected = m_dataReader.RecordsAffected;
        bool nextResultExist    = m_dataReader.NextResult();
        // When no result follows, RecordsAffected stays -1, and the cursor type, metadata and
        // table name keep their earlier values.
        if (nextResultExist){
          m_recordsAffected     = m_dataReader.RecordsAffected - prevRecAffected;
	  //Get DataReader attributes that might change from Result to Result
          m_cursorType          = m_dataReader.CursorType;
          m_skipDeleted         = m_dataReader.SkipDeleted;  
          // A new result with no columns keeps the previous result's metadata and table name,
          // because they are replaced only when there are columns.
          if (m_dataReader.FieldCount>0){
            m_metaData            = m_dataReader.MetaData;
            m_quotedBaseTableName = m_dataReader.GetQuotedQualifiedBaseTableName(0);
          }//if
        }//if
        return nextResultExist;
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit(IfxTrace.RESULTSET_NEXT_RESULT,0,traceObjectId);
        }//if
      }
    }//NextResult
    /// <summary>
    /// ReadAbsolute moves to a given row number on a scrollable cursor through Fetch Absolute. The
    /// deleted flag is refreshed from the fetch.
    /// </summary>
    public bool ReadAbsolute(long position){
      bool  returnValue     = false;
      //Trace
      bool entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_READ_ABSOLUTE,6u,0,position.ToString());
      }//if

      //Work
      try{
        if (IsClosed){
          throw ADP.CursorClosed("ReadAbsolute");
        }
        if (Scrollable){
          // Only positions above 0 reach the reader; 0 or any negative value throws
          // ArgumentOutOfRangeException, which does not name the parameter.
          if (position > 0){
            returnValue    = m_dataReader.Fetch(IBM.Data.Prireria.FetchDirection.Absolute,position,out m_isDeleted);
          }else{
            throw new ArgumentOutOfRangeException();
          }
        }else{
          // A forward-only cursor throws NeedsScrollableCursor; the closed check comes before
          // this, so a closed cursor reports CursorClosed instead.
          throw ADP.NeedsScrollableCursor("ReadAbsolute");
        }
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit1(IfxTrace.RESULTSET_READ_ABSOLUTE,0,traceObjectId,
            34u,0,returnValue);
        }//if
      }
      return returnValue;
    }//ReadAbsolute
    /// <summary>
    /// ReadFirst goes to the first row. A cursor still before its first row takes a plain Read,
    /// which works for forward-only cursors too. Otherwise a scrollable cursor fetches First, and a
    /// forward-only cursor that has already moved throws NeedsScrollableCursor.
    /// </summary>
    public bool ReadFirst(){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_READ_FIRST);
      }//if

      //Work
      bool returnValue = false;
      try{
        if (IsClosed){
          throw ADP.CursorClosed("ReadFirst");
        }
        if (Scrollable || m_dataReader.IsBOF()){
          // For example, a new forward-only cursor that has not read yet is at BOF and calls
          // Read(). A Static cursor on its third row is not at BOF and fetches First.
          if (m_dataReader.IsBOF()){
            returnValue    = Read();
          }else if (Scrollable) {
            returnValue    = m_dataReader.Fetch(IBM.Data.Prireria.FetchDirection.First,0,out m_isDeleted);
          }
        }else{
          throw ADP.NeedsScrollableCursor("ReadFirst");
        }
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit1(IfxTrace.RESULTSET_READ_FIRST,0,traceObjectId,
            34u,0,returnValue);
        }//if
      }
      return returnValue;
    }//ReadFirst
    /// <summary>
    /// ReadLast fetches the last row on a scrollable cursor and refreshes the deleted flag. A
    /// closed cursor throws CursorClosed, and a forward-only one throws NeedsScrollableCursor.
    /// </summary>
    public bool ReadLast(){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_READ_LAST);
      }//if

      //Work
      bool returnValue = false;
      try{
        if (IsClosed){
          throw ADP.CursorClosed("ReadLast");
        }
        if (Scrollable){
          returnValue    = m_dataReader.Fetch(IBM.Data.Prireria.FetchDirection.Last,0,out m_isDeleted);
        }else{
          throw ADP.NeedsScrollableCursor("ReadLast");
        }
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit1(IfxTrace.RESULTSET_READ_LAST,0,traceObjectId,
            34u,0,returnValue);
        }//if
      }
      return returnValue;
    }//ReadLast;
    /// <summary>
    /// ReadPrevious fetches the row before the current one on a scrollable cursor, with the same
    /// closed and scrollable checks as ReadLast. The deleted flag comes from the fetch.
    /// </summary>
    public bool ReadPrevious(){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry(IfxTrace.RESULTSET_READ_PREVIOUS);
      }//if

      //Work
      bool returnValue = false;
      try{
        if (IsClosed){
          throw ADP.CursorClosed("ReadPrevious");
        }
        if (Scrollable){
          returnValue    = m_dataReader.Fetch(IBM.Data.Prireria.FetchDirection.Previous,0,out m_isDeleted);
        }else{
          throw ADP.NeedsScrollableCursor("ReadPrevious");
        }
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit1(IfxTrace.RESULTSET_READ_PREVIOUS,0,traceObjectId,
            34u,0,returnValue);
        }//if
      }
      return returnValue;
    }//ReadPrevious
    /// <summary>
    /// ReadRelative moves by an offset from the current row on a scrollable cursor. Unlike
    /// ReadAbsolute, the offset is passed to Fetch unchanged with no range check here, so zero and
    /// negative values reach the reader.
    /// </summary>
    public bool ReadRelative(long position){
      //Trace
      bool   entryExitTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      UInt64 traceObjectId = 0;
      if (entryExitTrace){
        IfxTrace.PDEntry1(IfxTrace.RESULTSET_READ_RELATIVE,6u,0,position.ToString());
      }//if

      //Work
      bool returnValue = false;
      try{
        if (IsClosed){
          throw ADP.CursorClosed("ReadRelative");
        }
        if (Scrollable){
          returnValue    = m_dataReader.Fetch(IBM.Data.Prireria.FetchDirection.Relative,position,out m_isDeleted);
        }else{
          throw ADP.NeedsScrollableCursor("ReadRelative");
        }
      }finally{
        //Ending Trace
        if (entryExitTrace){
          IfxTrace.PDExit1(IfxTrace.RESULTSET_READ_RELATIVE,0,traceObjectId,
            34u,0,returnValue);
        }//if
      }
      return returnValue;
    }//ReadRelative	

  }//IfxResultSet
}//IBM.Data.Prireria
