namespace IBM.Data.DB2
{
  using System;
  using System.ComponentModel;
  using System.Data;
  using System.Runtime.InteropServices;
  using System.Text;
  using System.Xml;
  using IBM.Data.DB2Types;

  /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/Dest/*' />
  public class DB2ResultSet : MarshalByRefObject,
   IDB2GetTypedData,
   IDB2SetTypedData,
   IDataReader,
   System.Collections.IEnumerable
  {
    private DB2CursorType m_cursorType;
    private DB2DataReader m_dataReader;
    private DB2Connection m_connection;
    private IntPtr m_stmt;
    private bool m_isDeleted;
    private MetaData[] m_metaData;
    private DB2DataWrapperCollection m_dataWrappers;
    private DB2DeleteWcoParameters m_deleteWcoParams;
    private DB2ExecResultSetParameters m_execResultSetParams;
    private bool m_skipDeleted = false;
    /// <summary>
    /// -1 means no insert or delete has run on the current result.
    /// </summary>
    private int m_recordsAffected = -1;
    private string m_quotedBaseTableName = null;
    private string m_cursorName = null;

    public int BlockForNRows
    {
      get
      {
        // Tracing is skipped once the runtime begins shutting down, since the trace facility may
        // no longer be usable then.
        bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        // Stays 0 here; it is passed so entry and exit records share the same correlation
        // argument.
        ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

        if(apiTracingEnabled)
          DB2Trace.PDEntry(446891478u); // function Id = 446891478 API entry trace point

        if(apiTracingEnabled)
          DB2Trace.PDExit1(446891478u,0,apiHandle,13,0,m_dataReader.BlockForNRows); // API exit trace point

        return m_dataReader.BlockForNRows;
      }
      set
      {
        bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

        if(apiTracingEnabled)
          DB2Trace.PDEntry1(446891479u,13,0,value); // function Id = 446891479 API entry trace point

          // The block size lives on the underlying reader; this property only forwards it.
          m_dataReader.BlockForNRows = value;

        if(apiTracingEnabled)
          DB2Trace.PDExit(446891479u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/DB2ResultSet/*' />
    [System.Security.SecuritySafeCritical]
    unsafe internal DB2ResultSet(DB2DataReader dataReader)
    {


      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446825295u); // function Id = 446825295 API entry trace point

      m_dataReader = dataReader;
      m_cursorType = dataReader.CursorType;
      m_connection = dataReader.Connection;
      m_dataWrappers = dataReader.DataWrappers;
      m_stmt = dataReader.Statement;
      m_skipDeleted = dataReader.SkipDeleted;

      if(apiTracingEnabled)
      DB2Trace.PDData2(446825295u,10,13,0,(int)m_cursorType,34,0,m_skipDeleted); // function Id = 446825295

      // Each parameter block carries its own size for the native call that receives it.
      m_deleteWcoParams.iSize = sizeof(DB2DeleteWcoParameters);
      m_deleteWcoParams.hStmt = m_stmt;
      // Requests that the native side build the delete statement on first use.
      m_deleteWcoParams.fRebuildStmt = (byte)1;
      // Native deletes and executes use the command's timeout.
      m_deleteWcoParams.iCommandTimeout = dataReader.Command.CommandTimeout;

      m_execResultSetParams.iSize = sizeof(DB2ExecResultSetParameters);
      m_execResultSetParams.hStmt = m_stmt;
      m_execResultSetParams.iCommandTimeout = dataReader.Command.CommandTimeout;

      if(m_dataReader.FieldCount > 0)
      {
        m_metaData = m_dataReader.MetaData;

        // The base table of the first column names the target of dynamic deletes.
        m_quotedBaseTableName = dataReader.GetQuotedQualifiedBaseTableName(0);
      }

    if(apiTracingEnabled)
      DB2Trace.PDData1(446825295u,50,34,(m_quotedBaseTableName == null ? 0 : m_quotedBaseTableName.Length),m_quotedBaseTableName); // function Id = 446825295

      if(apiTracingEnabled)
        DB2Trace.PDExit(446825295u,0,apiHandle); // API exit trace point
    }


    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/Dispose/*' />
    public void Dispose() 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446890834u); // function Id = 446890834 API entry trace point


      ((IDisposable)m_dataReader).Dispose();

    if(apiTracingEnabled)
      DB2Trace.PDExit(446890834u,0,apiHandle); // API exit trace point
    }


    //---------------------------------------------/
    // IEnumerable
    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/System_Collections_IEnumerable_GetEnumerator/*' />
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() 
    {
      // The enumerator is asked to close the reader after enumeration only when the command was
      // run with CloseConnection.
      return new System.Data.Common.DbEnumerator(this, m_dataReader.IsBehavior(CommandBehavior.CloseConnection));
    }

    public bool CacheData
    {
      get
      {
        bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

        if(apiTracingEnabled)
          DB2Trace.PDEntry(446891736u); // function Id = 446891736 API entry trace point

        if(apiTracingEnabled)
          DB2Trace.PDExit1(446891736u,0,apiHandle,34,0,m_dataReader.CacheData); // API exit trace point

        return m_dataReader.CacheData;
      }
      set
      {
        bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

        if(apiTracingEnabled)
          DB2Trace.PDEntry1(446891737u,34,0,value); // function Id = 446891737 API entry trace point

        m_dataReader.CacheData = value;

        if(apiTracingEnabled)
          DB2Trace.PDExit(446891737u,0,apiHandle); // API exit trace point
      }
    }


    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/CreateRecord/*' />
    public DB2UpdatableRecord CreateRecord() 
    { 
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446890829u); // function Id = 446890829 API entry trace point


      if(IsClosed)
      {
        throw ADP.CursorClosed("CreateRecord");
      }

      DB2UpdatableRecord updatableRecord;

      if(Updatable)
      {
        // A separate reader over the same output definitions, column info and metadata gives the
        // record its own value buffers. Filling a record does not disturb the cursor's current
        // row.
        DB2DataReader dataReader = new DB2DataReader(m_dataReader.sqlddDefOutput, m_dataReader.sqlddDefColInfo, m_dataReader.MetaData, m_connection);
        updatableRecord = new DB2UpdatableRecord(this,dataReader,FieldCount);
      } 
      else 
      {
        throw ADP.NeedsUpdatableCursor("CreateRecord");
      }


    if(apiTracingEnabled)
      DB2Trace.PDExit(446890829u,0,apiHandle); // API exit trace point

      return updatableRecord;
    }


    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/Depth/*' />
    public int Depth 
    {
      get 
      {

        bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

        if(apiTracingEnabled)
          DB2Trace.PDEntry(446890833u); // function Id = 446890833 API entry trace point

        // try/finally makes the exit trace record even when the call throws.
        try
        {

          return m_dataReader.Depth;
        }
        finally
        {
          if(apiTracingEnabled)
            DB2Trace.PDExit(446890833u,0,apiHandle); // API exit trace point
        }
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/HasRows/*' />
    public bool HasRows
    {
      get
      {


        bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

        if(apiTracingEnabled)
          DB2Trace.PDEntry(446890883u); // function Id = 446890883 API entry trace point

        try
        {

          return m_dataReader.HasRows;
        }
        finally
        {
          if(apiTracingEnabled)
            DB2Trace.PDExit(446890883u,0,apiHandle); // API exit trace point
        }
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/IsClosed/*' />
    public bool IsClosed 
    {
      get 
      {

        bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

        if(apiTracingEnabled)
          DB2Trace.PDEntry(446890885u); // function Id = 446890885 API entry trace point
        try
        {
                return m_dataReader.IsClosed;
        }
        finally
        {
          if(apiTracingEnabled)
            DB2Trace.PDExit(446890885u,0,apiHandle); // API exit trace point
        }
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/RecordsAffected/*' />
    public int RecordsAffected {
      get {

        bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

        if(apiTracingEnabled)
          DB2Trace.PDEntry(446890898u); // function Id = 446890898 API entry trace point

        if(apiTracingEnabled)
          DB2Trace.PDExit1(446890898u,0,apiHandle,13,0,m_recordsAffected); // API exit trace point

        return m_recordsAffected;
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/Scrollable/*' />
    public bool Scrollable {
      get {

        bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

        if(apiTracingEnabled)
          DB2Trace.PDEntry(446890899u); // function Id = 446890899 API entry trace point
        bool retVal = false;
        try
        {

          if (IsClosed)
          {
            throw ADP.CursorClosed("Scrollable");
          }
          // Every cursor type except ForwardOnly can scroll.
          retVal = !(DB2CursorType.ForwardOnly == m_cursorType);
        }
        finally
        {
          if (apiTracingEnabled)
            DB2Trace.PDExit1(446890899u,0,apiHandle,34,0,retVal); // API exit trace point
        }
        return retVal;
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/Sensitive/*' />
    public bool Sensitive 
    {
      get 
      {

        bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

        if(apiTracingEnabled)
          DB2Trace.PDEntry(446890900u); // function Id = 446890900 API entry trace point
        bool retVal = false;
        try
        {

          if (IsClosed)
          {
            throw ADP.CursorClosed("Sensitive");
          }
          // Only cursor types other than ForwardOnly and Static are reported as seeing changes
          // made by others.
          retVal = (DB2CursorType.ForwardOnly != m_cursorType && DB2CursorType.Static != m_cursorType);
        }
        finally
        {
          if (apiTracingEnabled)
            DB2Trace.PDExit1(446890900u,0,apiHandle,34,0,retVal); // API exit trace point
        }
        return retVal;
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/Updatable/*' />
    public bool Updatable 
    {
      get 
      {
        bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

        if(apiTracingEnabled)
          DB2Trace.PDEntry(446890936u); // function Id = 446890936 API entry trace point
        bool retVal = false;
        try
        {

          if (IsClosed)
          {
            throw ADP.CursorClosed("Updatable");
          }
          retVal = m_dataReader.Updatable;
        }
        finally
        {
          if (apiTracingEnabled)
            DB2Trace.PDExit1(446890936u,0,apiHandle,34,0,retVal); // API exit trace point
        }
        return retVal;
        
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/CursorType/*' />
    public DB2CursorType CursorType 
    {

      get 
      { 
        bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

        if(apiTracingEnabled)
          DB2Trace.PDEntry(446890830u); // function Id = 446890830 API entry trace point

        // The exit trace is written before the closed check, so a trace can show an exit even when
        // the call then throws.
        if(apiTracingEnabled)
          DB2Trace.PDExit1(446890830u,0,apiHandle,13,0,(int)m_cursorType); // API exit trace point

        if (IsClosed)
        {
          throw ADP.CursorClosed("CursorType");
        }

        return m_cursorType;
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/IsDeleted/*' />
    public bool IsDeleted 
    {

      get 
      {

        bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

        if(apiTracingEnabled)
          DB2Trace.PDEntry(446890887u); // function Id = 446890887 API entry trace point

        if(apiTracingEnabled)
          DB2Trace.PDExit1(446890887u,0,apiHandle,34,0,m_isDeleted); // API exit trace point

        if (IsClosed)
        {
          throw ADP.CursorClosed("IsDeleted");
        }

        return m_isDeleted;
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SkipDeleted/*' />
    public bool SkipDeleted 
    {

      get 
      {

        bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

        if(apiTracingEnabled)
          DB2Trace.PDEntry(446890935u); // function Id = 446890935 API entry trace point

        if(apiTracingEnabled)
          DB2Trace.PDExit1(446890935u,0,apiHandle,34,0,m_skipDeleted); // API exit trace point

        if (IsClosed)
        {
          throw ADP.CursorClosed("SkipDeleted");
        }

        return m_skipDeleted;
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/FieldCount/*' />
    public int FieldCount
    {
      get
      {

        bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

        if(apiTracingEnabled)
          DB2Trace.PDEntry(446890835u); // function Id = 446890835 API entry trace point

        try
        {
          return m_dataReader.FieldCount;
        }
        finally
        {
          if(apiTracingEnabled)
            DB2Trace.PDExit(446890835u,0,apiHandle); // API exit trace point
        }
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/Close/*' />
    public void Close()
    {


      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446890828u); // function Id = 446890828 API entry trace point

      // Close and Dispose are the same operation.
      Dispose();

      if(apiTracingEnabled)
        DB2Trace.PDExit(446890828u,0,apiHandle); // API exit trace point
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public IDataReader GetData(int i)
    {
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446890854u); // function Id = 446890854 API entry trace point
      try
      {
         // Nested readers are not supported; this method always throws.
         throw ADP.NotSupported();
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890854u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/Item/*' />
    public Object this[int i] {
      get {

        bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

        if(apiTracingEnabled)
          DB2Trace.PDEntry1(446890889u,13,0,i); // function Id = 446890889 API entry trace point

        try
        {

          // Values of a row deleted through this cursor are no longer available, so reading them
          // throws instead of returning stale data.
          if (m_isDeleted)
          {
            throw ADP.RowsHasBeenDeleted("Item");
          }
          return m_dataReader[i];
        }
        finally
        {
          if(apiTracingEnabled)
            DB2Trace.PDExit(446890889u,0,apiHandle); // API exit trace point
        }
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/Item1/*' />
    public Object this[string value] {
      get {


        bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
        ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

        if(apiTracingEnabled)
          DB2Trace.PDEntry1(446890890u,6,0,value); // function Id = 446890890 API entry trace point

        try
        {

          if (m_isDeleted)
          {
            throw ADP.RowsHasBeenDeleted("Item");
          }
          return m_dataReader[value];
        }
        finally
        {
          if(apiTracingEnabled)
            DB2Trace.PDExit(446890890u,0,apiHandle); // API exit trace point
        }
      }
    }


    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDataTypeName/*' />
    public string GetDataTypeName(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890855u,13,0,i); // function Id = 446890855 API entry trace point
      try
      {
        return m_dataReader.GetDataTypeName(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890855u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetFieldType/*' />
    public Type GetFieldType(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890860u,13,0,i); // function Id = 446890860 API entry trace point
      try
      {
        return m_dataReader.GetFieldType(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890860u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetName/*' />
    public string GetName(int i) 
    {
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890866u,13,0,i); // function Id = 446890866 API entry trace point
      try
      {


        return m_dataReader.GetName(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890866u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetOrdinal/*' />
    public int GetOrdinal(string value) 
    {
        
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446890867u); // function Id = 446890867 API entry trace point

      try
      {

        return m_dataReader.GetOrdinal(value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890867u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetValue/*' />
    public Object GetValue(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890872u,13,0,i); // function Id = 446890872 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetValue");
        }
        return m_dataReader.GetValue(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890872u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetValues/*' />
    public int GetValues(object[] values) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446890873u); // function Id = 446890873 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetValues");
        }
        return m_dataReader.GetValues(values);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890873u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2Value/*' />
    public object GetDB2Value(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446891205u,13,0,i); // function Id = 446891205 API entry trace point

      try
      {
        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDB2Value");
        }
        return m_dataReader.GetDB2Value(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446891205u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2Values/*' />
    public int GetDB2Values(object[] values) 
    {
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446891206u); // function Id = 446891206 API entry trace point

      try
      {
        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDB2Values");
        }
        return m_dataReader.GetDB2Values(values);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446891206u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/IsDBNull/*' />
    public bool IsDBNull(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890886u,13,0,i); // function Id = 446890886 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("IsDBNull");
        }
        return m_dataReader.IsDBNull(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890886u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetNull/*' />
    public void SetNull(int i) 
    {
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890929u,13,0,i); // function Id = 446890929 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetNull");
        }

        m_dataReader.SetNull(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890929u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/IsSetAsDefault/*' />
    public bool IsSetAsDefault(int i) {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890888u,13,0,i); // function Id = 446890888 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("IsSetAsDefault");
        }

        return m_dataReader.IsSetAsDefault(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890888u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetByte/*' />
    public byte GetByte(int i) 
    {
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890837u,13,0,i); // function Id = 446890837 API entry trace point

      try
      {	      
         // Always throws InvalidCast; byte values are not read through this method.
         throw ADP.InvalidCast(); 
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890837u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetChar/*' />
    public char GetChar(int i) 
    {
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890839u,13,0,i); // function Id = 446890839 API entry trace point
      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetChar");
        }
        return m_dataReader.GetChar(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890839u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetInt16/*' />
    public short GetInt16(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890863u,13,0,i); // function Id = 446890863 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetInt16");
        }

        return m_dataReader.GetInt16(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890863u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetInt32/*' />
    public int GetInt32(int i) 
    {
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890864u,13,0,i); // function Id = 446890864 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetInt32");
        }

        return m_dataReader.GetInt32(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890864u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetInt64/*' />
    public long GetInt64(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890865u,13,0,i); // function Id = 446890865 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetInt64");
        }

        return m_dataReader.GetInt64(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890865u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetBoolean/*' />
    public bool GetBoolean(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890836u,13,0,i); // function Id = 446890836 API entry trace point
      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetBoolean");
        }

        return m_dataReader.GetBoolean(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890836u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetFloat/*' />
    public float GetFloat(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890861u,13,0,i); // function Id = 446890861 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetFloat");
        }

        return m_dataReader.GetFloat(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890861u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDate/*' />
    public DateTime GetDate(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890856u,13,0,i); // function Id = 446890856 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDate");
        }

        return m_dataReader.GetDate(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890856u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDateTime/*' />
    public DateTime GetDateTime(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890857u,13,0,i); // function Id = 446890857 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDateTime");
        }

        return m_dataReader.GetDateTime(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890857u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDecimal/*' />
    public decimal GetDecimal(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890858u,13,0,i); // function Id = 446890858 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDecimal");
        }

        return m_dataReader.GetDecimal(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890858u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2Decimal/*' />
    public DB2Decimal GetDB2Decimal(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890843u,13,0,i); // function Id = 446890843 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDB2Decimal");
        }

        return m_dataReader.GetDB2Decimal(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890843u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2DecimalFloat/*' />
    public DB2DecimalFloat GetDB2DecimalFloat(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446891203u,13,0,i); // function Id = 446891203 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDB2DecimalFloat");
        }

        return m_dataReader.GetDB2DecimalFloat(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446891203u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDouble/*' />
    public double GetDouble(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890859u,13,0,i); // function Id = 446890859 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDouble");
        }

        return m_dataReader.GetDouble(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890859u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetGuid/*' />
    public Guid GetGuid(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890862u,13,0,i); // function Id = 446890862 API entry trace point

      try
      {

        // Always throws InvalidCast; Guid values are not read through this method.
        throw ADP.InvalidCast();
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890862u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetString/*' />
    public string GetString(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890869u,13,0,i); // function Id = 446890869 API entry trace point
      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetString");
        }

        return m_dataReader.GetString(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890869u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2String/*' />
    public DB2String GetDB2String(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890849u,13,0,i); // function Id = 446890849 API entry trace point

      try
      {

        return m_dataReader.GetDB2String(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890849u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetTime/*' />
    public TimeSpan GetTime (int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890870u,13,0,i); // function Id = 446890870 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetTime");
        }

        return m_dataReader.GetTime(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890870u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetTimeSpan/*' />
    public TimeSpan GetTimeSpan (int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890871u,13,0,i); // function Id = 446890871 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetTimeSpan");
        }

        return m_dataReader.GetTimeSpan(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890871u,0,apiHandle); // API exit trace point
      }
    }
    
    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetBytes/*' />
    public long GetBytes(int i, long dataIndex, byte[] buffer, int bufferIndex, int length) 
    {
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446890838u); // function Id = 446890838 API entry trace point
      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetBytes");
        }
        return m_dataReader.GetBytes(i, dataIndex, buffer, bufferIndex, length);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890838u,0,apiHandle); // API exit trace point
      }
    }
    
    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2Binary/*' />
    public DB2Binary GetDB2Binary(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890841u,13,0,i); // function Id = 446890841 API entry trace point

      try
      {

        return m_dataReader.GetDB2Binary(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890841u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2RowId/*' />
    public DB2RowId GetDB2RowId(int i)
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if (apiTracingEnabled)
        DB2Trace.PDEntry1(446891096u, 13, 0, i); // function Id = 446891096 API entry trace point

      try
      {
        return m_dataReader.GetDB2RowId(i);
      }
      finally
      {
        if (apiTracingEnabled)
          DB2Trace.PDExit(446891096u, 0, apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetChars/*' />
    public long GetChars(int i, long dataIndex, char[] buffer, int bufferIndex, int length) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446890840u); // function Id = 446890840 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetChars");
        }
        return m_dataReader.GetChars(i, dataIndex, buffer, bufferIndex, length);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890840u,0,apiHandle); // API exit trace point
      }
    }
    
    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2Xml/*' />
    public DB2Xml GetDB2Xml(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890852u,13,0,i); // function Id = 446890852 API entry trace point

      try
      {

        return m_dataReader.GetDB2Xml(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890852u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2Date/*' />
    public DB2Date GetDB2Date(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890842u,13,0,i); // function Id = 446890842 API entry trace point
      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDB2Date");
        }

        return m_dataReader.GetDB2Date(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890842u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2Double/*' />
    public DB2Double GetDB2Double (int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890844u,13,0,i); // function Id = 446890844 API entry trace point
      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDB2Double");
        }

        return m_dataReader.GetDB2Double(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890844u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2Int16/*' />
    public DB2Int16 GetDB2Int16(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890845u,13,0,i); // function Id = 446890845 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDB2Int16");
        }

        return m_dataReader.GetDB2Int16(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890845u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2Int32/*' />
    public DB2Int32 GetDB2Int32(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890846u,13,0,i); // function Id = 446890846 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDB2Int32");
        }

        return m_dataReader.GetDB2Int32(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890846u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2Int64/*' />
    public DB2Int64 GetDB2Int64(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890847u,13,0,i); // function Id = 446890847 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDB2Int64");
        }

        return m_dataReader.GetDB2Int64(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890847u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2Real/*' />
    public DB2Real GetDB2Real(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890848u,13,0,i); // function Id = 446890848 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDB2Real");
        }

        return m_dataReader.GetDB2Real(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890848u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2Real370/*' />
    public DB2Real370 GetDB2Real370(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446891089u,13,0,i); // function Id = 446891089 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDB2Real370");
        }

        return m_dataReader.GetDB2Real370(i);

      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446891089u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2Time/*' />
    public DB2Time GetDB2Time (int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890850u,13,0,i); // function Id = 446890850 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDB2Time");
        }
        return m_dataReader.GetDB2Time(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890850u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2TimeStamp/*' />
    public DB2TimeStamp GetDB2TimeStamp(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890851u,13,0,i); // function Id = 446890851 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDB2TimeStamp");
        }
        return m_dataReader.GetDB2TimeStamp(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890851u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2DateTime/*' />
    public DB2DateTime GetDB2DateTime(int i)
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if (apiTracingEnabled)
        DB2Trace.PDEntry1(446891752u, 13, 0, i); // function Id = 446891752 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDB2DateTime");
        }
        return m_dataReader.GetDB2DateTime(i);
      }
      finally
      {
        if (apiTracingEnabled)
          DB2Trace.PDExit(446891752u, 0, apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2Clob/*' />
    public DB2Clob GetDB2Clob(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446891216u,13,0,i); // function Id = 446891216 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDB2Clob");
        }

        return m_dataReader.GetDB2Clob(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446891216u,0,apiHandle); // API exit trace point
      }

    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2Blob/*' />
    public DB2Blob GetDB2Blob(int i) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446891215u,13,0,i); // function Id = 446891215 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("GetDB2Blob");
        }

        return m_dataReader.GetDB2Blob(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446891215u,0,apiHandle); // API exit trace point
      }

    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetXmlReader/*' />
    public XmlReader GetXmlReader(int i)
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890874u,13,0,i); // function Id = 446890874 API entry trace point

     if(m_isDeleted)
      {
        throw ADP.RowsHasBeenDeleted("GetXmlReader");
      }

     XmlReader xmlReader = m_dataReader.GetXmlReader(i);

    if(apiTracingEnabled)
      DB2Trace.PDExit(446890874u,0,apiHandle); // API exit trace point

     return xmlReader;
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetXmlSaxReader/*' />
    public XmlReader GetXmlSaxReader(int i)
    {


      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890875u,13,0,i); // function Id = 446890875 API entry trace point

     if(m_isDeleted)
      {
        throw ADP.RowsHasBeenDeleted("GetXmlSaxReader");
      }

      XmlReader xmlReader = m_dataReader.GetXmlSaxReader(i);

    if(apiTracingEnabled)
      DB2Trace.PDExit(446890875u,0,apiHandle); // API exit trace point

      return xmlReader;      
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetXmlSchemaSet/*' />
    public System.Xml.Schema.XmlSchemaSet GetXmlSchemaSet(int column)
    {
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890879u,13,0,column); // function Id = 446890879 API entry trace point

      // The schema lookup does not depend on the current row, so it works on a deleted row too.
      System.Xml.Schema.XmlSchemaSet retVal = m_dataReader.GetXmlSchemaSet(column);

    if(apiTracingEnabled)
      DB2Trace.PDExit(446890879u,0,apiHandle); // API exit trace point

      return retVal;
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetXmlSchemaSet1/*' />
    public System.Xml.Schema.XmlSchemaSet GetXmlSchemaSet(long xsrObjectId)
    {
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890880u,6,0,xsrObjectId.ToString()); // function Id = 446890880 API entry trace point

      System.Xml.Schema.XmlSchemaSet retVal = m_dataReader.GetXmlSchemaSet(xsrObjectId);

    if(apiTracingEnabled)
      DB2Trace.PDExit(446890880u,0,apiHandle); // API exit trace point

      return retVal;
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetXmlSchemaSet2/*' />
    public System.Xml.Schema.XmlSchemaSet GetXmlSchemaSet(DB2XsrObjectId xsrObjectId)
    {
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890881u,6,0,xsrObjectId.Value.ToString()); // function Id = 446890881 API entry trace point

      System.Xml.Schema.XmlSchemaSet retVal = m_dataReader.GetXmlSchemaSet(xsrObjectId);

    if(apiTracingEnabled)
      DB2Trace.PDExit(446890881u,0,apiHandle); // API exit trace point

      return retVal;
    }


    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetDB2XsrObjectId/*' />
    public DB2XsrObjectId GetDB2XsrObjectId(int column)
    {
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890853u,13,0,column); // function Id = 446890853 API entry trace point

     if(m_isDeleted)
      {
        throw ADP.RowsHasBeenDeleted("GetDB2XsrObjectId");
      }

      DB2XsrObjectId retVal = m_dataReader.GetDB2XsrObjectId(column);

    if(apiTracingEnabled)
      DB2Trace.PDExit(446890853u,0,apiHandle); // API exit trace point

      return retVal;
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetValue/*' />
    public void SetValue(int i, object value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890933u,13,0,i); // function Id = 446890933 API entry trace point
      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetValue");
        }
        m_dataReader.SetValue(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890933u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetValues/*' />
    public void SetValues(object[] values) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446890934u); // function Id = 446890934 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetValues");
        }
        m_dataReader.SetValues(values);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890934u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDefault/*' />
    public void SetDefault(int i)
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890922u,13,0,i); // function Id = 446890922 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDefault");
        }
        m_dataReader.SetDefault(i);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890922u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetByte/*' />
    public void SetByte(int i, byte value) 
    {
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890902u,13,0,i); // function Id = 446890902 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetByte");
        }
        m_dataReader.SetByte(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890902u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetChar/*' />
    public void SetChar(int i, char value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890904u,13,0,i); // function Id = 446890904 API entry trace point
      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetChar");
        }
        m_dataReader.SetChar(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890904u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetInt16/*' />
    public void SetInt16(int i, short value) 
    {
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890926u,13,0,i); // function Id = 446890926 API entry trace point
      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetInt16");
        }
        m_dataReader.SetInt16(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890926u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetInt32/*' />
    public void SetInt32(int i, int value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890927u,13,0,i); // function Id = 446890927 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetInt32");
        }
        m_dataReader.SetInt32(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890927u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetInt64/*' />
    public void SetInt64(int i, long value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890928u,13,0,i); // function Id = 446890928 API entry trace point
      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetInt64");
        }

        m_dataReader.SetInt64(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890928u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetBoolean/*' />
    public void SetBoolean(int i, bool value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890901u,13,0,i); // function Id = 446890901 API entry trace point
      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetBoolean");
        }
        m_dataReader.SetBoolean(i,value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890901u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetFloat/*' />
    public void SetFloat(int i, float value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890924u,13,0,i); // function Id = 446890924 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetFloat");
        }
        m_dataReader.SetFloat(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890924u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDate/*' />
    public void SetDate(int i, DateTime value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890919u,13,0,i); // function Id = 446890919 API entry trace point
      try
      {
        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDate");
        }
        m_dataReader.SetDate(i,value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890919u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDateTime/*' />
    public void SetDateTime(int i, DateTime value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890920u,13,0,i); // function Id = 446890920 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDateTime");
        }
        m_dataReader.SetDateTime(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890920u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDecimal/*' />
    public void SetDecimal(int i, decimal value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890921u,13,0,i); // function Id = 446890921 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDecimal");
        }
        m_dataReader.SetDecimal(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890921u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDouble/*' />
    public void SetDouble(int i, double value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890923u,13,0,i); // function Id = 446890923 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDouble");
        }

        m_dataReader.SetDouble(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890923u,0,apiHandle); // API exit trace point
      }

    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetGuid/*' />
    public void SetGuid(int i, Guid value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890925u,13,0,i); // function Id = 446890925 API entry trace point
      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetGuid");
        }

        m_dataReader.SetGuid(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890925u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetString/*' />
    public void SetString(int i, string value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890930u,13,0,i); // function Id = 446890930 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetString");
        }
        m_dataReader.SetString(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890930u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDB2String/*' />
    public void SetDB2String(int i, DB2String value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890914u,13,0,i); // function Id = 446890914 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDB2String");
        }

        m_dataReader.SetDB2String(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890914u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetTime/*' />
    public void SetTime (int i, TimeSpan value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890931u,13,0,i); // function Id = 446890931 API entry trace point
      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetTime");
        }

        m_dataReader.SetTime(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890931u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetTimeSpan/*' />
    public void SetTimeSpan (int i, TimeSpan value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890932u,13,0,i); // function Id = 446890932 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetTimeSpan");
        }

        m_dataReader.SetTimeSpan(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890932u,0,apiHandle); // API exit trace point
      }
    }
    
    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetBytes/*' />
    public void SetBytes(int i, byte[] buffer) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890903u,13,0,i); // function Id = 446890903 API entry trace point
      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetBytes");
        }
        m_dataReader.SetBytes(i,buffer);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890903u,0,apiHandle); // API exit trace point
      }
    }
    
    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDB2Binary/*' />
    public void SetDB2Binary(int i, DB2Binary value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890906u,13,0,i); // function Id = 446890906 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDB2Binary");
        }

        m_dataReader.SetDB2Binary(i,value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890906u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetChars/*' />
    public void SetChars(int i, char[] buffer) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890905u,13,0,i); // function Id = 446890905 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetChars");
        }

        m_dataReader.SetChars(i,buffer);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890905u,0,apiHandle); // API exit trace point
      }
    }
    
    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDB2Date/*' />
    public void SetDB2Date(int i, DB2Date value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890907u,13,0,i); // function Id = 446890907 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDB2Date");
        }

        m_dataReader.SetDB2Date(i,value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890907u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDB2Decimal/*' />
    public void SetDB2Decimal(int i, DB2Decimal value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890908u,13,0,i); // function Id = 446890908 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDB2Decimal");
        }

        m_dataReader.SetDB2Decimal(i,value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890908u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDB2DecimalFloat/*' />
    public void SetDB2DecimalFloat(int i, DB2DecimalFloat value)
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if (apiTracingEnabled)
        DB2Trace.PDEntry1(446891204u, 13, 0, i); // function Id = 446891204 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDB2DecimalFloat");
        }

        m_dataReader.SetDB2DecimalFloat(i, value);
      }
      finally
      {
        if (apiTracingEnabled)
          DB2Trace.PDExit(446891204u, 0, apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDB2Xml/*' />
    public void SetDB2Xml(int i, DB2Xml value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890917u,13,0,i); // function Id = 446890917 API entry trace point
      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDB2Xml");
        }

        m_dataReader.SetDB2Xml(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890917u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDB2Double/*' />
    public void SetDB2Double (int i, DB2Double value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890909u,13,0,i); // function Id = 446890909 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDB2Double");
        }

        m_dataReader.SetDB2Double(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890909u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDB2Int16/*' />
    public void SetDB2Int16(int i, DB2Int16 value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890910u,13,0,i); // function Id = 446890910 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDB2Int16");
        }

        m_dataReader.SetDB2Int16(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890910u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDB2Int32/*' />
    public void SetDB2Int32(int i, DB2Int32 value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890911u,13,0,i); // function Id = 446890911 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDB2Int32");
        }

        m_dataReader.SetDB2Int32(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890911u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDB2Int64/*' />
    public void SetDB2Int64(int i, DB2Int64 value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890912u,13,0,i); // function Id = 446890912 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDB2Int64");
        }

        m_dataReader.SetDB2Int64(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890912u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDB2Real/*' />
    public void SetDB2Real(int i, DB2Real value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890913u,13,0,i); // function Id = 446890913 API entry trace point
      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDB2Real");
        }

        m_dataReader.SetDB2Real(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890913u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDB2Real370/*' />
    public void SetDB2Real370(int i, DB2Real370 value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446891088u,13,0,i); // function Id = 446891088 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDB2Real370");
        }

        m_dataReader.SetDB2Real370(i, value);

      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446891088u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDB2Time/*' />
    public void SetDB2Time (int i, DB2Time value) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890915u,13,0,i); // function Id = 446890915 API entry trace point
      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDB2Time");
        }

        m_dataReader.SetDB2Time(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890915u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDB2TimeStamp/*' />
    public void SetDB2TimeStamp(int i, DB2TimeStamp value) {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890916u,13,0,i); // function Id = 446890916 API entry trace point

      try
      {

        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDB2TimeStamp");
        }

        m_dataReader.SetDB2TimeStamp(i, value);
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890916u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/SetDB2DateTime/*' />
    public void SetDB2DateTime(int i, DB2DateTime value)
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if (apiTracingEnabled)
        DB2Trace.PDEntry1(446890916u, 13, 0, i); // function Id = 446890916 API entry trace point

      try
      {
        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("SetDB2DateTime");
        }

        m_dataReader.SetDB2DateTime(i, value);
      }
      finally
      {
        if (apiTracingEnabled)
          DB2Trace.PDExit(446890916u, 0, apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/Delete/*' />
    [System.Security.SecuritySafeCritical]
    unsafe public void Delete() 
    {
      
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446890832u); // function Id = 446890832 API entry trace point

      try {
          
        DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
        
        // reset records affected
        m_recordsAffected = 0;

        if (IsClosed)
        {
          throw ADP.CursorClosed("Delete");
        }

        // There must be a current row, meaning not before the first or after the last row.
        if(!m_dataReader.IsValidRow)
        {
          throw ADP.DataReaderNoData();
        }

        // Deletion requires an updatable cursor.
        if(!Updatable)
        {
          throw ADP.NeedsUpdatableCursor("Delete");
        }

        // A row already deleted cannot be deleted again.
        if (m_isDeleted)
        {
          throw ADP.RowsHasBeenDeleted("Delete");
        }

        // A row added through this cursor cannot be deleted through it.
        if(m_dataReader.IsAddedRow)
        {
          throw ADP.CanNotUpdateNewRow("Delete ");
        }

        // Non-dynamic cursors delete the row the native cursor is on, using its row handle.
        // Dynamic cursors instead build a searched DELETE from the row's column values and run it
        // as a separate statement.
        if(m_cursorType != DB2CursorType.Dynamic) 
        {
          m_deleteWcoParams.hRow = m_dataReader.CurrentRowHandle;

          // Pinning keeps the parameter block at a fixed address while native code holds a pointer
          // to it. The pointer is only valid inside this block.
          fixed(DB2DeleteWcoParameters* p = &m_deleteWcoParams)
          {
            try
            {
              // Any managed exception from the native call goes to HandleUnknownErrors. In that
              // case rc keeps its SUCCESS default unless that handler throws.
              rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLDeleteWcoADONET(p);
            }
            catch(Exception e)
            {
              DB2ConnPool.HandleUnknownErrors("SQLDeleteWcoADONET (Params)", e, true);
            }

            // SUCCESS_WITH_INFO still deleted the row, so the row is marked deleted before the
            // diagnostics are checked below.
            if(rc == DB232.RETCODE.SUCCESS || rc == DB232.RETCODE.SUCCESS_WITH_INFO)
            {
              m_isDeleted = true;
              m_recordsAffected = 1;
            }

            // Warnings reach this branch too. HandleErrorNoThrow returns null when there is
            // nothing to raise, so a delete that succeeded with info does not throw.
            if(rc != DB232.RETCODE.SUCCESS)
            {
              Exception ex = m_connection.HandleErrorNoThrow(m_stmt,DB232.SQL_HANDLE.STMT,rc);
              if (ex != null)
              { 
                    // this is a DB2Exception
                if(ex is DB2Exception)
                {
                  DB2Exception dbEx = (DB2Exception)ex;
                  // A concurrency conflict is rethrown as the ADO.NET concurrency exception so
                  // callers can tell "row changed underneath" from other failures.
                  if (dbEx.Errors.ContainsUpdateDeleteConcurrencyViolation == true) 
                  {
                    throw ADP.UpdateDeleteConcurrencyViolation("Delete");
                  }
                }
                // some other type
                throw ex;
              }
            }
          }
        }
        else
        {

          int paramCount;
          DB2ParamInfo[] infoList;
          StringBuilder s;

          // Builds the DELETE text and one parameter per searchable column of the current row,
          // qualified by the base table name captured from column 0.
          m_dataWrappers.GetParamInfoList(ParamsForOp.DeleteDynamic , m_metaData, m_quotedBaseTableName, out paramCount , out infoList, out s);

          if(apiTracingEnabled)
            DB2Trace.PDData2(446890832u, 10, 13, 0, paramCount, 1, 0, infoList); // function Id = 446890832

          // These checks only trace; execution continues. With a null list, &infoList[0] below
          // would then fail.
          if (0 == paramCount) 
          {
            ADP.TraceException(new Exception("Delete() on dynamic cursor.  Not possible to have no parameters"));
          }

          string sqlStr = s.ToString();
          // The builder is dropped once the text is taken; only sqlStr is pinned and handed to
          // native code.
          s = null;

          if(apiTracingEnabled)
            DB2Trace.PDData1(446890832u, 30, 13, 0, sqlStr); // function Id = 446890832

          if(null == infoList) 
          {
            ADP.TraceException(new Exception("Delete() on dynamic cursor.  Not possible to have null parameters"));
          }

          // The struct, the first parameter entry and the SQL text are pinned together. The
          // pointers stored in m_execResultSetParams are valid only until this block ends.
          fixed(DB2ExecResultSetParameters* p = &m_execResultSetParams)
          fixed(DB2ParamInfo* pp = &infoList[0])
          fixed(char* psz = sqlStr)
          {
            m_execResultSetParams.pszSqlStrIn = psz;
            m_execResultSetParams.iNumParams = paramCount;
            m_execResultSetParams.rgParamInfo = pp;
            // Zeroed so the count read after the call comes from this execution, not an earlier
            // insert or delete.
            m_execResultSetParams.iRowsAffected = 0;
            m_execResultSetParams.sStmtType = 8;
            DB2ResultSetCmdProperty options = default(DB2ResultSetCmdProperty);
            // The OFF flag is sent only when the command asks for "off" and the CLI-level setting
            // is not already "off". Otherwise it is cleared, so the native layer keeps its own
            // setting.
            if (m_dataReader.Command.StatementConcentrator != null && m_dataReader.Command.StatementConcentrator.Equals("off") && m_dataReader.Command._szStatementConcentratorCLI.Equals("off") == false)
            {
              options = options | DB2ResultSetCmdProperty.StatementConcentrator_OFF;
            }
            else
            {
              options = options & ~DB2ResultSetCmdProperty.StatementConcentrator_OFF;
            }
            // Same rule for "literals": the flag is set only when the command's value differs from
            // what the CLI level already uses.
            if (m_dataReader.Command.StatementConcentrator != null && m_dataReader.Command.StatementConcentrator.Equals("literals") && m_dataReader.Command._szStatementConcentratorCLI.Equals("literals") == false)
            {
              options = options | DB2ResultSetCmdProperty.StatementConcentrator_LITERALS;
            }
            else
            {
              options = options & ~DB2ResultSetCmdProperty.StatementConcentrator_LITERALS;
            }
            m_execResultSetParams.bfCommandBehavior = (int)options;

            try
            {
              rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLExecResultSetADONET(p);
            }
            catch(Exception e)
            {
              DB2ConnPool.HandleUnknownErrors("SQLExecResultSetADONET (Params)", e, true);
            }

            if(rc == DB232.RETCODE.SUCCESS || rc == DB232.RETCODE.SUCCESS_WITH_INFO)
            {
              m_isDeleted = true;
              // A searched delete may match more than one row if the column values are not unique,
              // so the native count is taken as is.
              m_recordsAffected = m_execResultSetParams.iRowsAffected;
            }

            if(rc != DB232.RETCODE.SUCCESS)
            {
              // NO_DATA means the search condition matched nothing: the row was changed or removed
              // since it was fetched. This is reported as a concurrency violation.
              if (rc == DB232.RETCODE.NO_DATA)
              {
                throw ADP.UpdateDeleteConcurrencyViolation("Delete");
              }
              else
              {
                m_connection.HandleError(m_stmt,DB232.SQL_HANDLE.STMT,rc);
              }
            }
          }
        }
      }
      finally 
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890832u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/Insert/*' />
    [System.Security.SecuritySafeCritical]
    unsafe public void Insert(DB2UpdatableRecord updatableRecord) 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446890884u); // function Id = 446890884 API entry trace point

      DB232.RETCODE rc = DB232.RETCODE.SUCCESS;

      try
      {
        if (IsClosed)
        {
          throw ADP.CursorClosed("Insert");
        }

        if(Updatable)
        {
          // Rows affected is reset once the cursor is known to be updatable, so a rejected insert
          // leaves 0.
          m_recordsAffected = 0;

          if(updatableRecord == null)
          {
            throw ADP.ArgumentNull("updatableRecord");
          }
          
          // Only a record built by this result set's CreateRecord carries matching column
          // definitions for this statement.
          if(!updatableRecord.IsChildOf(this))
          {
            throw ADP.UpdatableRecordNotCreatedByResultSet();
          }

          int paramCount;
          DB2ParamInfo[] infoList;
          StringBuilder s;

          // The record produces the INSERT text and its parameter list. infoList is null when
          // there are no parameters.
          updatableRecord.GetParamInfoList(out paramCount,out infoList,out s);
          string sqlStr = s.ToString();
          s = null;
          
          if(apiTracingEnabled)
            DB2Trace.PDData2(446890884u, 10, 13, 0, paramCount, 6, 0, sqlStr); // function Id = 446890884

          // reset the rows affected
          m_execResultSetParams.iRowsAffected = 0;
          m_execResultSetParams.sStmtType=15;

          fixed(DB2ExecResultSetParameters* p = &m_execResultSetParams)
            fixed(char* psz = sqlStr)
          {
            m_execResultSetParams.pszSqlStrIn = psz;
            DB2ResultSetCmdProperty options = default(DB2ResultSetCmdProperty);
            if (m_dataReader.Command.StatementConcentrator != null && m_dataReader.Command.StatementConcentrator.Equals("off") && m_dataReader.Command._szStatementConcentratorCLI.Equals("off") == false)
            {
              options = options | DB2ResultSetCmdProperty.StatementConcentrator_OFF;
            }
            else
            {
              options = options & ~DB2ResultSetCmdProperty.StatementConcentrator_OFF;
            }
            if (m_dataReader.Command.StatementConcentrator != null && m_dataReader.Command.StatementConcentrator.Equals("literals") && m_dataReader.Command._szStatementConcentratorCLI.Equals("literals") == false)
            {
              options = options | DB2ResultSetCmdProperty.StatementConcentrator_LITERALS;
            }
            else
            {
              options = options & ~DB2ResultSetCmdProperty.StatementConcentrator_LITERALS;
            }
            m_execResultSetParams.bfCommandBehavior = (int)options;

            try
            {
              // &infoList[0] cannot be taken on a null array, so the parameterless case runs with
              // a null parameter pointer and a count of 0.
              if (infoList != null)
              {
                fixed (DB2ParamInfo* pp = &infoList[0])
                {
                  m_execResultSetParams.iNumParams = paramCount;
                  m_execResultSetParams.rgParamInfo = pp;
                  rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLExecResultSetADONET(p);
                }
              }
              else
              {
                m_execResultSetParams.iNumParams = 0;
                m_execResultSetParams.rgParamInfo = null;
                rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLExecResultSetADONET(p);
              }
            }
            catch(Exception e)
            {
              DB2ConnPool.HandleUnknownErrors("SQLExecResultSetADONET (Params)", e, true);
            }

            if(rc !=  DB232.RETCODE.SUCCESS)
            {
              m_connection.HandleError(m_stmt,DB232.SQL_HANDLE.STMT,rc);
            }

            // Reached only when HandleError returned, so the count belongs to this insert.
            m_recordsAffected=m_execResultSetParams.iRowsAffected;
          }
        }
        else
        {
          throw ADP.NeedsUpdatableCursor("Insert");
        }
      }
      finally 
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890884u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/GetSchemaTable/*' />
    public DataTable GetSchemaTable()
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446890868u); // function Id = 446890868 API entry trace point
      try
      {
        return m_dataReader.GetSchemaTable();
      }
      finally
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890868u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/Read/*' />
    public bool Read()
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446890892u); // function Id = 446890892 API entry trace point

      bool retVal = false;
      bool dbCommandMonitorEnabled = false;
      try
      {
        try
        {
          // The timer is started only when the command has not already started one.
          // dbCommandMonitorEnabled records that this call owns it, so only this call ends it.
          if(m_dataReader.command != null)
          {
            if(!m_dataReader.command.cscIsStartTimerCalled)
            {
              if(m_dataReader._cmdWrapper != null && m_dataReader._cmdWrapper.cscStmt != null)
              {
                m_dataReader._cmdWrapper.cscStmt.StartTimer(false);
                dbCommandMonitorEnabled = true;
              }
            }
          }
        }
        catch(Exception e)
        {
          // Monitoring failures are traced and swallowed so they never change the fetch result or
          // hide its exception.
          if(apiTracingEnabled)
            DB2Trace.PDData1(446890892u, 21, 6, 0, "Monitoring exception"); // function Id = 446890892

          ADP.TraceException(e);
        }

        if (m_cursorType == DB2CursorType.ForwardOnly)
        {
          // A forward-only read cannot report deleted rows, so the flag is cleared for every new
          // row.
          retVal = m_dataReader.Read();
          m_isDeleted = false;
        }
        else
        {
          // Non-forward-only cursors go through Fetch, which also reports whether the new row is a
          // deleted one.
          retVal = m_dataReader.Fetch(FetchDirection.Next,0, out m_isDeleted);
        }
      }
      finally
      {
        try
        {
          if(m_dataReader.command != null)
          {
            if(m_dataReader.command.cscIsStartTimerCalled)
            {
              // Ends only a timer this call started; a timer started by the command is left to its
              // owner.
              if(dbCommandMonitorEnabled)
              {
                if(m_dataReader._cmdWrapper != null && m_dataReader._cmdWrapper.cscStmt != null)
                { 
                   // The row count passed to EndTimer is 1 when a row was fetched and 0 at the end
                   // of the data.
                   if(retVal)
                    m_dataReader._cmdWrapper.cscStmt.EndTimer(false, 1);
                  else
                    m_dataReader._cmdWrapper.cscStmt.EndTimer(false, 0);
                }
              }
            }
          }
        }
        catch(Exception e)
        {
          if(apiTracingEnabled)
            DB2Trace.PDData1(446890892u, 51, 6, 0, "Monitoring exception"); // function Id = 446890892

          ADP.TraceException(e);
        }

      if(apiTracingEnabled)
        DB2Trace.PDExit1(446890892u,0,apiHandle,34,0,retVal); // API exit trace point

      }   
      return retVal;
    }
    
    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/NextResult/*' />
    public bool NextResult()
    {
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446890891u); // function Id = 446890891 API entry trace point

      try
      {
        // Make sure we don't keep old information
        m_recordsAffected = -1;
        // The next result set needs its own positioned-delete statement, so a rebuild is
        // requested.
        m_deleteWcoParams.fRebuildStmt = (byte)1;
        m_cursorName = null;

        // The reader's count is cumulative over result sets. The difference gives this result's
        // share; for example, 10 before and 13 after gives 3.
        int recordsAffectedNow = m_dataReader.RecordsAffected;
        bool retVal = m_dataReader.NextResult();
        
        // Only update things if we are able to go on
        if(retVal)
        {
          m_recordsAffected = m_dataReader.RecordsAffected - recordsAffectedNow;

          m_cursorType = m_dataReader.CursorType;
          m_skipDeleted = m_dataReader.SkipDeleted;

          // A result with no columns keeps the previous metadata and table name.
          if(m_dataReader.FieldCount > 0)
          {
            // must re-get the MetaData, incase the column count, types or attributes have changed
            m_metaData = m_dataReader.MetaData;
            
            m_quotedBaseTableName = m_dataReader.GetQuotedQualifiedBaseTableName(0);
          }
        }
        return retVal;
      }
      finally 
      {
        if(apiTracingEnabled)
          DB2Trace.PDExit(446890891u,0,apiHandle); // API exit trace point
      }
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/ReadAbsolute/*' />
    public bool ReadAbsolute(long position)
    {
      bool retVal = false;
      bool dbCommandMonitorEnabled = false;

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890893u,6,0,position.ToString()); // function Id = 446890893 API entry trace point

      try
      {

        if (IsClosed)
        {
          throw ADP.CursorClosed("ReadAbsolute");
        }

        if (Scrollable)
        {
          // Positions are 1-based. Zero or a negative position throws instead of fetching.
          if (position > 0)
          {
            try
            {
              if(m_dataReader.command != null)
              {
                if(!m_dataReader.command.cscIsStartTimerCalled)
                {
                  if(m_dataReader._cmdWrapper != null && m_dataReader._cmdWrapper.cscStmt != null)
                  {
                    m_dataReader._cmdWrapper.cscStmt.StartTimer(false);
                    dbCommandMonitorEnabled = true;
                  }
                }
              }
            }
            catch(Exception e)
            {
              if(apiTracingEnabled)
                DB2Trace.PDData1(446890893u, 21, 6, 0, "Monitoring exception"); // function Id = 446890893

              ADP.TraceException(e);
            }

            // m_isDeleted is refreshed by every fetch, so the deleted check on getters applies to
            // the row just reached.
            retVal = m_dataReader.Fetch(FetchDirection.Absolute,position, out m_isDeleted);
          }
          else
            throw new ArgumentOutOfRangeException();
        }
        else
        {
          throw ADP.NeedsScrollableCursor("ReadAbsolute");
        }
      }
      finally 
      {
        try
        {
          if(m_dataReader.command != null)
          {
            if(m_dataReader.command.cscIsStartTimerCalled)
            {
              if(dbCommandMonitorEnabled)
              {
                if(m_dataReader._cmdWrapper != null && m_dataReader._cmdWrapper.cscStmt != null)
                { 
       
                    m_dataReader._cmdWrapper.cscStmt.EndTimer(false);
                }
              }
            }
          }
        }
        catch(Exception e)
        {
          if(apiTracingEnabled)
            DB2Trace.PDData1(446890893u, 51, 6, 0, "Monitoring exception"); // function Id = 446890893

          ADP.TraceException(e);
        }

      if(apiTracingEnabled)
        DB2Trace.PDExit1(446890893u,0,apiHandle,34,0,retVal); // API exit trace point
      }
      return retVal;
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/ReadFirst/*' />
    public bool ReadFirst() 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446890894u); // function Id = 446890894 API entry trace point
      bool retVal = false;
      bool dbCommandMonitorEnabled = false;
      try
      {
        if (IsClosed)
        {
          throw ADP.CursorClosed("ReadFirst");
        }

        // A forward-only cursor may still "read first" when it has not moved yet, since that is
        // just the first Read.
        if (Scrollable || m_dataReader.IsBOF()) 
        {
          try
          {
            if(m_dataReader.command != null)
            {
              if(!m_dataReader.command.cscIsStartTimerCalled)
              {
                if(m_dataReader._cmdWrapper != null && m_dataReader._cmdWrapper.cscStmt != null)
                {
                  m_dataReader._cmdWrapper.cscStmt.StartTimer(false);
                  dbCommandMonitorEnabled = true;
                }
              }
            }
          }
          catch(Exception e)
          {
            if(apiTracingEnabled)
              DB2Trace.PDData1(446890894u, 21, 6, 0, "Monitoring exception"); // function Id = 446890894

            ADP.TraceException(e);
          }

          // done this way to handle the fencepost conditions of beginning of file.

          if (m_dataReader.IsBOF())
          {
            // At the start of the data a plain Read yields the first row. For a forward-only
            // cursor this is the only way to get it.
            retVal = Read();
          }
          else if(Scrollable)
          {
            retVal = m_dataReader.Fetch(FetchDirection.First, 0, out m_isDeleted);
          }
        }
        else
        {
          throw ADP.NeedsScrollableCursor("ReadFirst");
        }
      }
      finally
      {
        try
        {
          if(m_dataReader.command != null)
          {
            if(m_dataReader.command.cscIsStartTimerCalled)
            {
              if(dbCommandMonitorEnabled)
              {
                if(m_dataReader._cmdWrapper != null && m_dataReader._cmdWrapper.cscStmt != null)
                { 
                    m_dataReader._cmdWrapper.cscStmt.EndTimer(false); 
                }
              }
            }
          }
        }
        catch(Exception e)
        {
          if(apiTracingEnabled)
            DB2Trace.PDData1(446890894u, 51, 6, 0, "Monitoring exception"); // function Id = 446890894

          ADP.TraceException(e);
        }

        if(apiTracingEnabled)
          DB2Trace.PDExit1(446890894u,0,apiHandle,34,0,retVal); // API exit trace point
      }
      return retVal;
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/ReadLast/*' />
    public bool ReadLast() 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446890895u); // function Id = 446890895 API entry trace point
      bool retVal = false;
      bool dbCommandMonitorEnabled = false;
      try
      {
        if (IsClosed)
        {
          throw ADP.CursorClosed("ReadLast");
        }
        if (Scrollable)
        {
          try
          {
            if(m_dataReader.command != null)
            {
              if(!m_dataReader.command.cscIsStartTimerCalled)
              {
                if(m_dataReader._cmdWrapper != null && m_dataReader._cmdWrapper.cscStmt != null)
                {
                  m_dataReader._cmdWrapper.cscStmt.StartTimer(false);
                  dbCommandMonitorEnabled = true;
                }
              }
            }
          }
          catch(Exception e)
          {
            if(apiTracingEnabled)
              DB2Trace.PDData1(446890895u, 21, 6, 0, "Monitoring exception"); // function Id = 446890895

            ADP.TraceException(e);
          }
          retVal = m_dataReader.Fetch(FetchDirection.Last,0, out m_isDeleted);
        }
        else
        {
          throw ADP.NeedsScrollableCursor("ReadLast");
        }
      }
      finally 
      {
        try
        {
          if(m_dataReader.command != null)
          {
            if(m_dataReader.command.cscIsStartTimerCalled)
            {
              if(dbCommandMonitorEnabled)
              {
                if(m_dataReader._cmdWrapper != null && m_dataReader._cmdWrapper.cscStmt != null)
                { 
                    m_dataReader._cmdWrapper.cscStmt.EndTimer(false);
                }
              }
            }
          }
        }
        catch(Exception e)
        {
          if(apiTracingEnabled)
            DB2Trace.PDData1(446890895u, 51, 6, 0, "Monitoring exception"); // function Id = 446890895

          ADP.TraceException(e);
        }

        if(apiTracingEnabled)
          DB2Trace.PDExit1(446890895u,0,apiHandle,34,0,retVal); // API exit trace point
      }
      return retVal;
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/ReadPrevious/*' />
    public bool ReadPrevious() 
    {

      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry(446890896u); // function Id = 446890896 API entry trace point
      bool retVal = false;
      bool dbCommandMonitorEnabled = false;
      try
      {

        if (IsClosed)
        {
          throw ADP.CursorClosed("ReadPrevious");
        }

        if (Scrollable) 
        {
          try
          {
            if(m_dataReader.command != null)
            {
              if(!m_dataReader.command.cscIsStartTimerCalled)
              {
                if(m_dataReader._cmdWrapper != null && m_dataReader._cmdWrapper.cscStmt != null)
                {
                  m_dataReader._cmdWrapper.cscStmt.StartTimer(false);
                  dbCommandMonitorEnabled = true;
                }
              }
            }
          }
          catch(Exception e)
          {
            if(apiTracingEnabled)
              DB2Trace.PDData1(446890896u, 21, 6, 0, "Monitoring exception"); // function Id = 446890896

            ADP.TraceException(e);
          }
          retVal = m_dataReader.Fetch(FetchDirection.Previous,0, out m_isDeleted);
        }
        else
        {
          throw ADP.NeedsScrollableCursor("ReadPrevious");
        }
      }
      finally 
      {
        try
        {
          if(m_dataReader.command != null)
          {
            if(m_dataReader.command.cscIsStartTimerCalled)
            {
              if(dbCommandMonitorEnabled)
              {
                if(m_dataReader._cmdWrapper != null && m_dataReader._cmdWrapper.cscStmt != null)
                { 
                    m_dataReader._cmdWrapper.cscStmt.EndTimer(false);
                }
              }
            }
          }
        }
        catch(Exception e)
        {
          if(apiTracingEnabled)
            DB2Trace.PDData1(446890896u, 51, 6, 0, "Monitoring exception"); // function Id = 446890896

          ADP.TraceException(e);
        }

        if(apiTracingEnabled)
          DB2Trace.PDExit1(446890896u,0,apiHandle,34,0,retVal); // API exit trace point
      }
      return retVal;
    }

    /// <include file='DB2ResultSet.xml' path='docs/DB2ResultSet/ReadRelative/*' />
    public bool ReadRelative(long position) 
    {
      bool apiTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong apiHandle = 0; // used to correlate API entry/exit in the trace output

      if(apiTracingEnabled)
        DB2Trace.PDEntry1(446890897u,6,0,position.ToString()); // function Id = 446890897 API entry trace point

      bool retVal = false;
      bool dbCommandMonitorEnabled = false;
      try
      {

        if (IsClosed)
        {
          throw ADP.CursorClosed("ReadRelative");
        }

        if (Scrollable) 
        {
          try
          {
            if(m_dataReader.command != null)
            {
              if(!m_dataReader.command.cscIsStartTimerCalled)
              {
                if(m_dataReader._cmdWrapper != null && m_dataReader._cmdWrapper.cscStmt != null)
                {
                  m_dataReader._cmdWrapper.cscStmt.StartTimer(false);
                  dbCommandMonitorEnabled = true;
                }
              }
            }
          }
          catch(Exception e)
          {
            if(apiTracingEnabled)
              DB2Trace.PDData1(446890897u, 21, 6, 0, "Monitoring exception"); // function Id = 446890897

            ADP.TraceException(e);
          }
          // The offset is passed through unchanged. Negative values move backward.
          retVal = m_dataReader.Fetch(FetchDirection.Relative,position, out m_isDeleted);
        }
        else
        {
          throw ADP.NeedsScrollableCursor("ReadRelative");
        }
      }
      finally 
      {
        try
        {
          if(m_dataReader.command != null)
          {
            if(m_dataReader.command.cscIsStartTimerCalled)
            {
              if(dbCommandMonitorEnabled)
              {
                if(m_dataReader._cmdWrapper != null && m_dataReader._cmdWrapper.cscStmt != null)
                { 
                    m_dataReader._cmdWrapper.cscStmt.EndTimer(false);
                }
              }
            }
          }
        }
        catch(Exception e)
        {
          if(apiTracingEnabled)
            DB2Trace.PDData1(446890897u, 51, 6, 0, "Monitoring exception"); // function Id = 446890897

          ADP.TraceException(e);
        }

        if(apiTracingEnabled)
          DB2Trace.PDExit1(446890897u,0,apiHandle,34,0,retVal); // API exit trace point
      }
      return retVal;
    }
    
  }; // class DB2ResultSet
  
}; // namespace IBM.Data.DB2
