/*
 * Holds a binary large object either as an in-memory byte array or as a DB2BinaryStream read on
 * demand, with a flag for database NULL. When m_cacheData is false, the value can be consumed only
 * once and in one mode. Value loads and returns the whole array, while GetBytes and Read pull
 * forward-only chunks. m_getFunctionUsed records which mode claimed the value, so a call in the
 * other mode throws. Setting OutOfScope drops uncached data so later reads fail, and InternalBytes
 * with the DB2Binary and DB2RowId constructors and converters pass byte arrays between these
 * types.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Security;

using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
  public class DB2Blob : DB2SmartLOB, INullable
  {

    /// <summary>
    /// In-memory bytes: filled at construction when caching, or later from m_stream on a full read.
    /// After an uncached Value read they are cleared again, leaving the caller with the only copy.
    /// </summary>
    private byte [ ] m_value = null ;
    /// <summary>
    /// Source of uncached data. It is set to null once its bytes are pulled into m_value, so later
    /// reads use the array instead.
    /// </summary>
    private DB2BinaryStream m_stream = null;
    private bool m_IsNull = true ;
    /// <summary>
    /// Records whether the uncached value was claimed by Value (NonStreaming) or by GetBytes/Read
    /// (Streaming). Once set, a call in the other mode throws NoMoreData.
    /// </summary>
    private GetFunctions m_getFunctionUsed = GetFunctions.None;
    private bool m_bIsOutOfScope = false;
    /// <summary>
    /// Offset just past the last byte handed out, or -1 before any read. Read uses it as the next
    /// start, and uncached array reads must not start below it.
    /// </summary>
    private int m_iLastPos = -1 ;
    /// <summary>
    /// True when the whole value lives in m_value and can be read repeatedly, in any order and by
    /// any mix of Value and GetBytes.
    /// </summary>
    private bool m_cacheData = false;
    internal short m_testFlag = 0;
    /// <summary>
    /// Shared null instance, built by the parameterless constructor, which leaves m_IsNull at its
    /// initial true.
    /// </summary>
    public static readonly DB2Blob Null = new DB2Blob();

    internal DB2Blob(  DB2BinaryStream  stream ,  bool  cacheData ) 
    {
      // Tracing is skipped once runtime shutdown has begun. lFunctionId stays 0 here and is only
      // reported in the exit record.
      bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong lFunctionId = 0;
      if ( bTraceOn ) 
        DB2Trace.PDEntry( eTraceMessageID.DB2BLOB_CTOR_REPLACMNT ) ;
      
       m_cacheData = cacheData;
      // Uncached mode keeps the stream for later reads. Cached mode pulls the stream's bytes
      // through GetBytes now, so the stream is not referenced afterwards.
      if (! cacheData)
        m_stream = stream;
      else
        m_value = stream.GetBytes();
       m_IsNull = false;
      if ( bTraceOn ) 
        DB2Trace.PDExit( eTraceMessageID.DB2BLOB_CTOR_REPLACMNT , 0 , lFunctionId ) ;
      
    } // DB2Blob  
    
    /// <summary>
    /// Copies byteLen bytes from unmanaged memory, so the caller must supply at least that many
    /// readable bytes. A null pointer leaves the blob null with m_cacheData false. With cacheData
    /// false the bytes still sit in m_value, so GetBytes reads them through its forward-only array
    /// path.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe DB2Blob(  byte*  value ,  int  byteLen ,  bool  cacheData ) 
    {
      bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong lFunctionId = 0;
      if ( bTraceOn ) 
        DB2Trace.PDEntry( eTraceMessageID.DB2BLOB_CTOR_BYTEPTR ) ;
      
       if ( value != null )
      {
        m_IsNull = false;
        m_cacheData = cacheData;
        m_value = new byte[byteLen];
        for (int i = byteLen - 1; i >= 0; i--)
          m_value[i] = value[i];
      }
      if ( bTraceOn ) 
        DB2Trace.PDExit( eTraceMessageID.DB2BLOB_CTOR_BYTEPTR , 0 , lFunctionId ) ;
      
    } // DB2Blob  

    /// <summary>
    /// Copies the caller's array, so later changes to it do not affect the blob, and null input
    /// gives a null blob. The result is always cached, so Value and GetBytes can be called
    /// repeatedly.
    /// </summary>
    public DB2Blob(  byte[] value )
    {
      bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong lFunctionId = 0;
      if ( bTraceOn ) 
        DB2Trace.PDEntry1( eTraceMessageID.TRC_EIP_MACRO217 , 13 , 0 , value != null ? value.Length:0) ;
      
       if ( value != null ) 
       { 
          m_cacheData = true;
          m_value = new byte[value.Length] ;
          System.Array.Copy( value , m_value , value.Length ) ;
          m_IsNull = false;
       }
      if ( bTraceOn ) 
        DB2Trace.PDExit( eTraceMessageID.TRC_EIP_MACRO217 , 0 , lFunctionId ) ;
      
    } // DB2Blob 

    internal DB2Blob() 
    {
      bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong lFunctionId = 0;
      if ( bTraceOn ) 
        DB2Trace.PDEntry( eTraceMessageID.DB2BLOB_CTOR        ) ;
      
      if ( bTraceOn ) 
        DB2Trace.PDExit( eTraceMessageID.DB2BLOB_CTOR        , 0 , lFunctionId ) ;
      
    } // DB2Blob 

    internal DB2Blob(  DB2Binary  db2Binary ) 
    {
      bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong lFunctionId = 0;
      if ( bTraceOn ) 
        DB2Trace.PDEntry( eTraceMessageID.DB2BLOB_CTOR_BINARY ) ;
      
      // A null DB2Binary gives a null blob. Otherwise its InternalBytes array is stored as cached
      // data.
      if ( db2Binary.IsNull ) 
        m_IsNull = true;
      else
        {
            m_IsNull = false;
            m_value = db2Binary.InternalBytes ;
            m_cacheData = true ;
        }
      if ( bTraceOn ) 
        DB2Trace.PDExit( eTraceMessageID.DB2BLOB_CTOR_BINARY , 0 , lFunctionId ) ;
      
    } // DB2Blob

    /// <summary>
    /// DB2RowId.InternalBytes returns its own field, so the blob and the row id share one array and
    /// changes through either are seen by both.
    /// </summary>
    internal DB2Blob(  DB2RowId  db2RowId ) 
    {
      bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong lFunctionId = 0;
      if ( bTraceOn ) 
        DB2Trace.PDEntry( eTraceMessageID.DB2BLOB_CTOR_ROWID  ) ;
      
      if ( db2RowId.IsNull ) 
        m_IsNull = true;
      else
        {
            m_IsNull = false;
            m_value = db2RowId.InternalBytes ;
            m_cacheData = true ;
        }
      if ( bTraceOn ) 
        DB2Trace.PDExit( eTraceMessageID.DB2BLOB_CTOR_ROWID  , 0 , lFunctionId ) ;
      
    } // DB2Blob

    internal int Length
    {
      get 
      {
        int len = -1;
  
        // Throws on null. Otherwise it reports the stream's length while still streaming, else the
        // array's length. GetBytes with a null buffer, Read from End, Size and EstimatedSize all
        // rely on this.
        if (m_IsNull)
          throw ADP.TraceException(new DB2NullValueException());

        if (m_stream != null)
          len = m_stream.Length;
        else if (m_value != null)
          len = m_value.Length;

          return len;
  
      }
    } // Length

    public override bool IsNull 
    { 
      get 
      { 
        bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
        ulong lFunctionId = 0;
        if ( bTraceOn ) 
          DB2Trace.PDEntry( eTraceMessageID.DB2SMARTLOB_PUB_ISNULL ) ;
        
        if ( bTraceOn ) 
          DB2Trace.PDExit1( eTraceMessageID.DB2SMARTLOB_PUB_ISNULL , 0 , lFunctionId , TraceDataType.BOOL , 0 , m_IsNull) ;
        
        return m_IsNull; 
      } 
    } // IsNull

    /// <summary>
    /// Switches an uncached blob to cached mode, but only before Value or GetBytes has claimed it.
    /// After that the call does nothing and the blob keeps its single-use rules.
    /// </summary>
    internal void RequestCacheData()
    {
      // m_cacheData is already true. There is nothing to do.
      if (m_cacheData)
        return;

        // We are not in the middle of a non-sequential access, so we need to
        // read the stream data into memory
        if (m_getFunctionUsed == GetFunctions.None)
        {
          m_cacheData = true;
          if (m_stream != null)
          {
            m_value = m_stream.GetBytes();
            m_stream = null;
          }
        } 
    } // RequestCachedData

    public bool CacheData
    {
      get 
      { 
        bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
        ulong lFunctionId = 0;
        if ( bTraceOn ) 
          DB2Trace.PDEntry( eTraceMessageID.DB2BLOB_PUB_CACHEDATA ) ;
        
        if ( bTraceOn ) 
          DB2Trace.PDExit1( eTraceMessageID.DB2BLOB_PUB_CACHEDATA , 0 , lFunctionId , TraceDataType.BOOL , 0 , m_cacheData) ;
        
        return m_cacheData; 
      } 
    } // CacheData

    internal bool OutOfScope
    {
      get { return m_bIsOutOfScope;  }
      set 
      { 
        // Once this is true, IsOpen reports false, and uncached Value or GetBytes calls throw
        // ObjectNotAccessibleFromCurrentRow.
        m_bIsOutOfScope = value;
        // Only get rid of the references to the streaming data
        // if the user hasn't enabled the data to be cached in memory    
        if (m_bIsOutOfScope && !m_cacheData) 
        {
          m_stream = null;
          m_value = null;
        }
      }
    } // OutOfScope

    /// <summary>
    /// Replaces the array and the caching mode by reference, leaving m_stream, m_getFunctionUsed
    /// and m_iLastPos as they are. Null bytes make the blob null.
    /// </summary>
    internal void Attach( byte[] inBytes , bool cacheData )
    {
      m_cacheData = cacheData;
      m_value = inBytes;
  
      if (m_value != null) 
        m_IsNull = false;
      else
          m_IsNull=true;       
    } // Attach

    internal byte [] InternalBytes 
    { 
      get 
      { 
      	// Loads any pending stream into m_value and returns that array itself, not a copy, without
      	// touching m_getFunctionUsed. Anyone who changes the result changes the blob.
      	if (m_stream != null)
      	{
            m_value = m_stream.GetBytes();
            m_stream = null;
      	}
      	return m_value; 
      } 
    } // InternalBytes

    internal DB2Binary ToDB2Binary()
    {
      return new DB2Binary( this ) ;
    }

    internal DB2RowId ToDB2RowId()
    {
      return new DB2RowId( this ) ;
    }

    public  override string ToString()
    {
      bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong lFunctionId = 0;
      int traceValueReturn = 0;
      string retVal;
      if ( bTraceOn ) 
        DB2Trace.PDEntry( eTraceMessageID.DB2BLOB_PUB_TOSTR   ) ;
      
       // A null blob prints "Null". Otherwise each byte becomes two uppercase hex digits, so bytes
       // 0x0A and 0xFF give "0AFF".
       if ( m_IsNull ) 
        retVal = "Null"; 
      else       
      {
        // This goes through Value, so for an uncached blob it uses up the one-time access. Later
        // Value or GetBytes calls then throw NoMoreData.
        byte[] value = Value ;
        int byteLen = value.Length ;
        StringBuilder strbuild = new StringBuilder( value.Length * 2 );

        for ( int i = 0; i < byteLen; i++ )
          strbuild.Append( value[i].ToString("X2") ); 
        
        traceValueReturn = byteLen ;
        retVal = strbuild.ToString() ;
      }
      if ( bTraceOn ) 
        DB2Trace.PDExit1( eTraceMessageID.DB2BLOB_PUB_TOSTR    , 0 , lFunctionId , TraceDataType.INT , 0 , traceValueReturn) ;
      
      return retVal;
    } // ToString

    public  byte[] Value
    {
      get
      {
        bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
        ulong lFunctionId = 0;
        if ( bTraceOn ) 
          DB2Trace.PDEntry( eTraceMessageID.DB2BLOB_PUB_VALUE   ) ;
        
        if ( bTraceOn ) 
          DB2Trace.PDData2( eTraceMessageID.DB2BLOB_PUB_VALUE   , 10 , TraceDataType.BOOL , 0 , m_bIsOutOfScope , TraceDataType.BOOL , 0 , m_cacheData) ;
        
        try
        {
          // Uncached case: the first call claims NonStreaming mode and loads the stream. A second
          // call, or one after GetBytes, throws NoMoreData, and a call after OutOfScope throws
          // ObjectNotAccessibleFromCurrentRow.
          if (m_IsNull) 
            throw ADP.TraceException(new DB2NullValueException());
          
          else if (!m_cacheData)
          {
            if (!m_bIsOutOfScope)
            {
              if (m_getFunctionUsed == GetFunctions.None)
              {
                m_getFunctionUsed = GetFunctions.NonStreaming;
                if (m_stream != null)
                {
                  m_value = m_stream.GetBytes();
                  m_stream = null;
                }
              } 
              else 
              {
                throw ADP.DB2_NoMoreData();
              }
            } 
            else
            {
              throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
            }
          }
          // Hands back a copy so callers cannot alter the stored bytes. In uncached mode the
          // stored array is then dropped, so the copy is the only one left.
          int inital_index = m_value.Length;
          byte[] return_value = new byte[inital_index];
          System.Array.Copy(m_value, return_value, inital_index);
          if (!m_cacheData)
            m_value = null;
          return return_value;
          
        }
        finally
        {
          if ( bTraceOn ) 
            DB2Trace.PDExit1( eTraceMessageID.DB2BLOB_PUB_VALUE   , 0 , lFunctionId , TraceDataType.SHORTSTRING , 0 , (m_value != null ) ? ( (int) m_value.Length).ToString():"is null");
                  }
      }
    } // Value

    /// <summary>
    /// Copies up to length bytes from offset dataIndex into buffer at bufferIndex and returns the
    /// number copied. The check order matters: null, index and length checks run first. Then a null
    /// buffer returns the total size, and length 0 returns 0 before bufferIndex is compared with
    /// the buffer's size.
    /// </summary>
    public  long GetBytes( long dataIndex , byte[] buffer , int bufferIndex , int length )
    {
      bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong lFunctionId = 0;
      if ( bTraceOn ) 
        DB2Trace.PDEntry4( eTraceMessageID.DB2BLOB_PUB_GETBYTES               , TraceDataType.SHORTSTRING , 0 , dataIndex.ToString(), 1 , 0 , buffer != null ? buffer.ToString():"is null" , TraceDataType.INT , 0 , bufferIndex , TraceDataType.INT , 0 , length );
        
      if ( bTraceOn ) 
        DB2Trace.PDData2( eTraceMessageID.DB2BLOB_PUB_GETBYTES               , 10 , TraceDataType.BOOL , 0 , m_bIsOutOfScope , TraceDataType.BOOL , 0 , m_cacheData);
        
      long return_val = 0 ;
      try 
      {
        if (m_IsNull) 
          throw ADP.TraceException(new DB2NullValueException()) ;
          
        // The offset is cast to int below, so it must fit in that range.
        if (dataIndex > Int32.MaxValue)
          throw ADP.InvalidSourceBufferIndex(0, dataIndex);    
        if (bufferIndex < 0)
          throw ADP.ArgumentOutOfRange("bufferIndex");
        if (length < 0)
          throw ADP.ArgumentOutOfRange("length");     

        // Return the length of the blob in bytes to the user
        if(buffer == null)
          return this.Length;
        
        if (length == 0) // user doesn't want any of the data... 
          return 0;
        
        if (bufferIndex >= buffer.Length)
          throw ADP.ArgumentOutOfRange("bufferIndex");     

        int startIndex = (int) dataIndex ;
        
        // Cached reads allow any start from 0 through the array length, in any order. Example:
        // with 10 bytes, dataIndex 4 and length 100 copy min(6, 100) = 6 bytes and set m_iLastPos
        // to 10, and dataIndex 10 then copies 0.
        if (m_cacheData)
        {
          // Each branch ORs its own bit into lFunctionId, so the exit trace record shows which
          // path ran.
          if ( bTraceOn ) 
            lFunctionId |= 1uL;
          
          if (startIndex < 0 || startIndex > m_value.Length)
            throw ADP.ArgumentOutOfRange("dataIndex");
          
          return_val = Math.Min((m_value.Length - startIndex), length) ;
          if ( bTraceOn ) 
            DB2Trace.PDData1( eTraceMessageID.DB2BLOB_PUB_GETBYTES , 50 , TraceDataType.INT , 0 , return_val ) ;
            
          Array.Copy(m_value, startIndex, buffer, bufferIndex, (int) return_val);
          m_iLastPos = startIndex + (int) return_val;
          
        }
        else // stream the data   
        {
          if ( bTraceOn ) 
            lFunctionId |= 2uL;
          
          if (!m_bIsOutOfScope)
          {
            if ( bTraceOn ) 
              lFunctionId |= 4uL;
            
            // Streaming is allowed on the first call or after earlier GetBytes calls. Once Value
            // has claimed the blob, this goes to NoMoreData.
            if (m_getFunctionUsed == GetFunctions.None || m_getFunctionUsed == GetFunctions.Streaming) 
            {
              m_getFunctionUsed = GetFunctions.Streaming;
            
              if ( bTraceOn ) 
                lFunctionId |= 8uL;
            
              if (m_stream != null)
              {
                if ( bTraceOn ) 
                  lFunctionId |= 16uL;
                
                // The stream does the positioning and copying. Its return value is taken as the
                // byte count and moves m_iLastPos forward.
                return_val = m_stream.ReadBytes(
                                                startIndex,
                                                buffer, 
                                                bufferIndex, 
                                                length );
                 m_iLastPos = startIndex + (int) return_val;

              } 
              else 
              {
                if ( bTraceOn ) 
                  lFunctionId |= 32uL;
                
                if ( bTraceOn ) 
                  DB2Trace.PDData1( eTraceMessageID.DB2BLOB_PUB_GETBYTES , 55 , 1 , 0 , m_value);
                
                if (m_value != null) 
                {
                  // Example: after bytes 0 to 99 were read, m_iLastPos is 100. A request starting
                  // at 100 or later succeeds, while one at 50 throws NonSeqByteAccess.
                  if (startIndex >= m_iLastPos)
                  {
                    if ( bTraceOn ) 
                      lFunctionId |= 64uL;
                    
                    // Need to have an increasing offset to read within the byte array
                    return_val = Math.Min((m_value.Length-startIndex), length) ;
                    if ( bTraceOn ) 
                      DB2Trace.PDData1( eTraceMessageID.DB2BLOB_PUB_GETBYTES , 60 , TraceDataType.INT , 0 , return_val ) ;
                      
                    Array.Copy(m_value, startIndex, buffer, bufferIndex, (int) return_val);
                    m_iLastPos = startIndex + (int) return_val;

                  } 
                  else
                  {
                    throw ADP.NonSeqByteAccess( startIndex, m_iLastPos, "GetBytes");
                  }

                } 
                else 
                {
                  ADP.TraceException(new Exception("m_value == null"));
                }
              }
            } 
            else 
            {
              throw ADP.DB2_NoMoreData();
            }
          } 
          else 
          {
            throw ADP.DB2_ObjectNotAccessibleFromCurrentRow(); 
          }
        }        
        
      }
      finally 
      {
        if ( bTraceOn ) 
          DB2Trace.PDExit1( eTraceMessageID.DB2BLOB_PUB_GETBYTES                , 0 , lFunctionId , TraceDataType.INT , 0 , return_val);
        
      }
      return return_val;
      
    } // GetBytes

    //*************************************************************************************************
    public short InternalOperation1()
    {
      return m_testFlag;
    }
    
    public override bool IsOpen
    {
      get { return !m_bIsOutOfScope;  }
    }
    
    public override long EstimatedSize
    {
      get { return Length; }
      // The setter ignores its value. The getter reports the real length and throws on a null
      // blob.
      set {}     
    }
    
    /// <summary>
    /// This member and the other obsolete members below throw NotImplementedException on every
    /// call.
    /// </summary>
    [System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")] 
    public override int ExtentSize
    {
      get {throw new NotImplementedException();}
      set {throw new NotImplementedException();}     
    }
    
    [System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")] 
    public override long MaxBytes
    {
      get {throw new NotImplementedException();}
      set {throw new NotImplementedException();}     
    }
    
    [System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")] 
    public override string SBSpace
    {
      get {throw new NotImplementedException();}
      set {throw new NotImplementedException();}     
    }
    
    [System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")] 
    public override long Position
    {
      get {throw new NotImplementedException();}
      set {throw new NotImplementedException();}     
    }
    
    [System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")] 
    public override long Seek(long offset,DB2SmartLOBWhence whence)
    {
      throw new NotImplementedException();
    }
    
    [System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")] 
    public override int LastAccessTime
    {
      get {throw new NotImplementedException();}
    }
    
    [System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")] 
    public override int LastChangeTime
    {
      get {throw new NotImplementedException();}
    }
    
    [System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")] 
    public override int LastModificationTime
    {
      get {throw new NotImplementedException();}
    }
    
    [System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")] 
    public override int ReferenceCount
    {
      get {throw new NotImplementedException();}
    }
    
    public override long Size
    {
      // Same as Length, so it throws DB2NullValueException for a null blob.
      get { return Length; }
    }
    
    [System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")] 
    public override void Truncate(long offset)
    {
      throw new NotImplementedException();
    }
    
    [System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")] 
    public override String ToFile(String filename, FileMode mode, DB2SmartLOBFileLocation fileLocation)
    {  
      throw new NotImplementedException();
    }
    
    [System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")] 
    public override void FromFile(String filename, bool appendToSmartLOB, DB2SmartLOBFileLocation fileLocation)
    {    
      throw new NotImplementedException();
    }
    
    //*************************************************************************************************
    
    public DB2Blob(DB2Connection connection)
    { 
        // The connection is not used. The result is a null blob, and its Length, Value and
        // GetBytes throw DB2NullValueException.
        m_IsNull = true;
    }
    
    [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")] 
    public DB2Blob(DB2Connection connection, DB2SmartLOBLocator locator)
    { 
      throw new NotImplementedException();
    }
    
    public long Read(byte[] buff)
    {     
      // Reads from the last position onward and fills at most buff.Length bytes, e.g. a
      // 100-byte buffer after 40 bytes read asks for 100.
      long iMaxLen = buff.Length;
      // Before any read, m_iLastPos is -1, so reading starts at 0. Each later call continues where
      // the previous GetBytes stopped, and in cached mode it returns 0 once the end is reached.
      long iNumRead = GetBytes((m_iLastPos == -1) ? 0 : m_iLastPos, buff, 0, (int) iMaxLen);       
      
      return iNumRead;
    }
    
    /// <summary>
    /// Turns a whence-relative offset into an absolute start and hands it to GetBytes, so all of
    /// GetBytes' checks and mode rules apply.
    /// </summary>
    public long Read(byte[] buff, long buffOffset, long numBytesToRead, long smartLOBOffset, DB2SmartLOBWhence whence)
    {     
       long startIndex = 0;
        
       switch(whence)
       {
          case DB2SmartLOBWhence.Begin:   
                  startIndex = smartLOBOffset;
                  break;
                  
          case DB2SmartLOBWhence.Current: 	
                  // Example: with m_iLastPos 40 and offset 10, reading starts at 50. Before any
                  // read the base is 0.
                  startIndex = smartLOBOffset + ( (m_iLastPos == -1) ? 0:m_iLastPos);
                  break;
                  
          case DB2SmartLOBWhence.End:     
                  // The offset is added to the total length, so a negative offset reads from the
                  // tail. For example, length 100 and offset -20 start at 80.
                  startIndex = smartLOBOffset + this.Length;
                  break;
                
       }
      
       // buffOffset and numBytesToRead are narrowed to int here, as GetBytes takes int arguments.
       long iNumRead = GetBytes(startIndex, buff, (int) buffOffset, (int) numBytesToRead);
       
       return iNumRead;
       
    }
    
    [System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")] 
    public long Write(byte[] buff)
    { 
      throw new NotImplementedException();
    }
    
    [System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")] 
    public long Write(byte[] buff, long buffOffset, long numBytesToWrite, long smartLOBOffset, DB2SmartLOBWhence whence)
    {
      throw new NotImplementedException();
    }
    
  } // class DB2Blob

} // namespace
