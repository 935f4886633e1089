/*
 * Nullable wrapper around a double. The default struct value, which is also Null, reads as null.
 * Every non-null instance passes through the double constructor, which rejects NaN and infinities.
 * Parse accepts the "Null" text that ToString writes. The conversion to double throws on Null, and
 * the conversion from double throws on NaN or infinity.
 */
using System;

using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
  public struct DB2Real370 : INullable
  {
    public static readonly DB2Real370 Null = new DB2Real370();
    public static readonly DB2Real370 Zero = new DB2Real370(0);
    public static readonly DB2Real370 MaxValue = new DB2Real370(7.2E75);
    public static readonly DB2Real370 MinValue = new DB2Real370(-7.2E75);
    
    private double m_value;
    /// <summary>
    /// Stored as a not-null flag, so a zero-initialized struct, including Null and default values,
    /// counts as null.
    /// </summary>
    private bool   m_notNull;
    

    /// <summary>
    /// Uses Double.Parse, so the current culture's number format applies. The try block also covers
    /// the constructor, so text such as "NaN" that parses but is then rejected ends up in the same
    /// catch.
    /// </summary>
    public static DB2Real370 Parse( string  szReal370 ) 
    {
      bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong lFunctionId = 0;
      object retVal;
      if ( bTraceOn ) 
        DB2Trace.PDEntry1( eTraceMessageID.DB2REAL370_PUB_PARSE , 6 , 0 , szReal370);
      
      if (szReal370 != null)
      {
        try 
        {
          retVal = new DB2Real370(Double.Parse(szReal370));
          if ( bTraceOn ) 
            DB2Trace.PDExit1( eTraceMessageID.DB2REAL370_PUB_PARSE  , 0 , lFunctionId , 6 , 0 , retVal);
          
          return (DB2Real370) retVal;
        }
        catch ( Exception e)
        {
          // The check runs only after parsing fails, and it lets ToString's "Null" output parse
          // back to Null.
          if (szReal370 == "Null")
          {
            retVal = Null;
            if ( bTraceOn ) 
              DB2Trace.PDExit1( eTraceMessageID.DB2REAL370_PUB_PARSE  , 0 , lFunctionId , 6 , 0 , retVal);
            
            return (DB2Real370) retVal;
          }
          
          // A badly formatted number becomes DB2FormatException. Any other exception is traced and
          // rethrown.
          if ( e is FormatException) 
          {
            if ( bTraceOn ) 
              DB2Trace.PDExit( eTraceMessageID.DB2REAL370_PUB_PARSE , -1, lFunctionId);
            
            throw ADP.TraceException(new DB2FormatException());
          }
          else 
          {
            if ( bTraceOn ) 
              DB2Trace.PDExit( eTraceMessageID.DB2REAL370_PUB_PARSE , -2, lFunctionId);
            
            throw ADP.TraceException(e);
          }
        }
      }
      else
      {
        if ( bTraceOn ) 
          DB2Trace.PDExit( eTraceMessageID.DB2REAL370_PUB_PARSE , -3, lFunctionId);
        
        // A null string is an argument error, not a null value.
        throw ADP.ArgumentNull("szReal370");
      }
    } // Parse

    public DB2Real370(  double value)
    {
      bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong lFunctionId = 0;
      if ( bTraceOn ) 
        DB2Trace.PDEntry1( eTraceMessageID.TRC_EIP_MACRO245 , 35 , 0 , value );
      
       // NaN, positive infinity and negative infinity are rejected with an overflow error. The
       // implicit conversion from double goes through here, so it throws for them too.
       if (double.IsNaN(value) || double.IsInfinity(value))
        throw ADP.Overflow();

      m_value = value;
      m_notNull = true;
      if ( bTraceOn ) 
        DB2Trace.PDExit( eTraceMessageID.TRC_EIP_MACRO245 , 0 , lFunctionId);
      
    } // DB2Real370 
    
    public double Value  
    {
      get 
      { 
        bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
        ulong lFunctionId = 0;
        if ( bTraceOn ) 
          DB2Trace.PDEntry( eTraceMessageID.DB2REAL370_PUB_VALUE ) ;
        
        // Reading the value of Null throws DB2NullValueException instead of returning the stored
        // 0.
        if (m_notNull == false)
        {
          if ( bTraceOn ) 
            DB2Trace.PDExit1( eTraceMessageID.DB2REAL370_PUB_VALUE , -1, lFunctionId , TraceDataType.REAL , 0 , m_value);
          
          throw ADP.TraceException(new DB2NullValueException());
        }

        if ( bTraceOn )
          DB2Trace.PDExit1( eTraceMessageID.DB2REAL370_PUB_VALUE , 0 , lFunctionId , TraceDataType.REAL , 0 , m_value);
        
        return m_value;
      }
    } //Value.  

    public bool IsNull
    {
      get 
      { 
        bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
        ulong lFunctionId = 0;
        if ( bTraceOn ) 
          DB2Trace.PDEntry( eTraceMessageID.DB2REAL370_PUB_ISNULL) ;
        
        if ( bTraceOn ) 
          DB2Trace.PDExit1( eTraceMessageID.DB2REAL370_PUB_ISNULL   , 0 , lFunctionId , TraceDataType.BOOL , 0 , m_notNull == false) ;
        
        return (m_notNull == false); 
      }
    } //IsNull
    
    /// <summary>
    /// Goes through Value, so converting Null throws DB2NullValueException.
    /// </summary>
    public static  explicit operator double(  DB2Real370  source )
    {
      bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong lFunctionId = 0;
      double retVal;
      if ( bTraceOn ) 
        DB2Trace.PDEntry1( eTraceMessageID.TRC_EIP_MACRO246 , 6 , 0 , source ) ;
      
      retVal = source.Value;
      if ( bTraceOn ) 
        DB2Trace.PDExit1( eTraceMessageID.TRC_EIP_MACRO246 , 0 , lFunctionId , TraceDataType.REAL , 0 , retVal);
      
      return retVal;
      
    } // explicit operator double

    public static  implicit operator DB2Real370(  double  source )
    {
      bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong lFunctionId = 0;
      object retVal;
      if ( bTraceOn ) 
        DB2Trace.PDEntry1( eTraceMessageID.TRC_EIP_MACRO247 , 35 , 0 , source ) ;
      
      // The result is boxed into retVal only so it can be passed to tracing, and it is unboxed on
      // return.
      retVal = new DB2Real370(source);
      if ( bTraceOn ) 
        DB2Trace.PDExit1( eTraceMessageID.TRC_EIP_MACRO247 , 0 , lFunctionId , 6 , 0 , retVal);
      
      return (DB2Real370) retVal;
      
    } // implicit operator DB2Real370
    
    public override string ToString()
    {       
      bool bTraceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong lFunctionId = 0;
      string retVal;
      if ( bTraceOn ) 
        DB2Trace.PDEntry( eTraceMessageID.DB2REAL370_PUB_TOSTR ) ;
      
      // Null prints "Null", which Parse accepts. Other values use double.ToString with the current
      // culture.
      if(m_notNull == false ) 
        retVal = "Null";
      else
        retVal = m_value.ToString();

      if ( bTraceOn ) 
        DB2Trace.PDExit1( eTraceMessageID.DB2REAL370_PUB_TOSTR , 0 , lFunctionId , TraceDataType.SHORTSTRING , 0 , retVal);
      
      return retVal;
    } // ToString

  } // DB2Real370

} // namespace
