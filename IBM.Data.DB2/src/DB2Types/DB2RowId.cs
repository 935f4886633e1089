/*
 * Nullable holder for a row identifier kept as raw bytes, where the default value and Null are
 * null. The internal constructors either copy from unmanaged memory or keep a given array by
 * reference, including the array a DB2Blob exposes. InternalBytes returns that same array, so
 * DB2Blob and DB2RowId can pass one array back and forth. Value and the byte[] conversion return
 * copies and throw on null.
 */
using System;
using System.Text;
using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
public struct DB2RowId  : INullable
{
  public static readonly DB2RowId    Null = new DB2RowId();  
  private byte[] m_value;
  private bool m_notNull;  

  
  [SecuritySafeCritical]
  internal unsafe DB2RowId( byte* value , int byteLen )
  {
    // Copies byteLen bytes from the pointer, so at least that many must be readable. A null
    // pointer gives a null row id.
    if ( value != null )
    {
      this.m_notNull = true;
      this.m_value = new byte[byteLen];
      for (int i = byteLen - 1; i >= 0; i--)
        this.m_value[i] = value[i];
    }
    else
    {
      m_value = null;
      m_notNull = false;
    }
  } // DB2RowId

     internal DB2RowId(  byte[] value)
     {
       // Keeps the caller's array by reference, without copying. A null array means a null row id.
       this.m_value = value;
       m_notNull = value == null ? false : true;
     } // DB2RowId

  internal DB2RowId(  DB2Blob  value)
  {
    // The blob's InternalBytes loads any pending stream into the blob's array, and that array is
    // then shared, not copied.
    m_notNull = ! value.IsNull;
    if( m_notNull )
      this.m_value = value.InternalBytes;
    else
      this.m_value = null;
  } // DB2RowId

  internal byte[] InternalBytes { get { return m_value; } }

   public byte[] Value 
   { 
    get
    {
      bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong lFunctionId = 0;
      if ( bTraceOn ) 
        DB2Trace.PDEntry( eTraceMessageID.DB2ROWID_PUB_VALUE  ) ;
      
      if ( m_notNull == false ) 
      {
        if ( bTraceOn ) 
          DB2Trace.PDExit( eTraceMessageID.DB2ROWID_PUB_VALUE , -1, lFunctionId);
        
        throw ADP.TraceException(new DB2NullValueException());
      }
      // Returns a copy, so callers cannot change the shared internal array.
      int byteLen = m_value.Length;
      byte[] byteArray = new byte[ byteLen ];
      
      Array.Copy( m_value, byteArray, byteLen ); 
      if ( bTraceOn ) 
        DB2Trace.PDExit1( eTraceMessageID.DB2ROWID_PUB_VALUE   , 0 , lFunctionId , TraceDataType.INT , 0 , byteLen);
      
      return byteArray;
    }
  } // Value
  
  internal int Length 
  { 
    get
    {
      if (m_notNull == false)
        throw ADP.TraceException(new DB2NullValueException());
      return m_value.Length;
    }
  } //Length

  public bool IsNull
  {
    get 
    { 
      bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong lFunctionId = 0;
      if ( bTraceOn ) 
        DB2Trace.PDEntry( eTraceMessageID.DB2ROWID_PUB_ISNULL ) ;
      
      if ( bTraceOn ) 
        DB2Trace.PDExit1( eTraceMessageID.DB2ROWID_PUB_ISNULL  , 0 , lFunctionId , TraceDataType.BOOL , 0 , m_notNull == false) ;
      
      return (m_notNull == false); 
    }
  } //IsNull

  public static explicit operator byte[](  DB2RowId  source )
  {
    bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
    ulong lFunctionId = 0;
    byte[] retVal;
    if ( bTraceOn ) 
      DB2Trace.PDEntry( eTraceMessageID.DB2ROWID_PUB_BYTEARR) ;
    
    retVal = source.Value;
    if ( bTraceOn ) 
      DB2Trace.PDExit1( eTraceMessageID.DB2ROWID_PUB_BYTEARR , 0, lFunctionId , TraceDataType.INT , 0 , retVal != null ? retVal.Length : 0);
    
    return retVal;
  } //explicit operator byte[]  

  public  override string ToString()
  {
    bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
    ulong lFunctionId = 0;
    int traceValueReturn = 0;
    string retVal;
    if ( bTraceOn ) 
      DB2Trace.PDEntry( eTraceMessageID.DB2ROWID_PUB_TOSTR       ) ;
    
    if(m_notNull == false )
    {
      retVal = "Null";
    }
    else
    {
      // Two uppercase hex digits per byte, so bytes 0x01 and 0xAB give "01AB".
      int byteLen = m_value.Length;
      StringBuilder strbuild = new StringBuilder(m_value.Length * 2);
      
      for (int i = 0; i < byteLen; i++)
        strbuild.Append(m_value[i].ToString("X2")); 
      
      traceValueReturn = byteLen;
      retVal = strbuild.ToString();
    }
    if ( bTraceOn ) 
      DB2Trace.PDExit1( eTraceMessageID.DB2ROWID_PUB_TOSTR        , 0 , lFunctionId , TraceDataType.INT , 0 , traceValueReturn);
    
    return retVal;
  } //ToString  
  
} // DB2RowId

} // namespace
