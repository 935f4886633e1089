using System;

using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
  /// <summary>
  /// Double-precision value limited to a range of about ±7.2E75; NaN and infinities are refused.
  /// The default value, Null included, is null.
  /// </summary>
  public struct DB2Real370 : INullable
  {
    public static readonly DB2Real370 Null = new DB2Real370();
    /// <summary>
    /// Unlike default(DB2Real370), this is a non-null value of 0.
    /// </summary>
    public static readonly DB2Real370 Zero = new DB2Real370(0);
    public static readonly DB2Real370 MaxValue = new DB2Real370(7.2E75);
    public static readonly DB2Real370 MinValue = new DB2Real370(-7.2E75);
    
    private double m_value;
    private bool   m_notNull;
    

    public static DB2Real370 Parse( string  szReal370 ) 
    {
      bool logcondition_762 = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong tracingIndex_763 = 0;
      object logvariable_764;
      if ( logcondition_762 ) 
        DB2Trace.PDEntry1( eTraceMessageID.DB2REAL370_PUB_PARSE , 6 , 0 , szReal370);
      
      if (szReal370 != null)
      {
        try 
        {
          // The text is parsed with the current culture's number format.
          logvariable_764 = new DB2Real370(Double.Parse(szReal370));
          if ( logcondition_762 ) 
            DB2Trace.PDExit1( eTraceMessageID.DB2REAL370_PUB_PARSE  , 0 , tracingIndex_763 , 6 , 0 , logvariable_764);
          
          return (DB2Real370) logvariable_764;
        }
        catch ( Exception e)
        {
          // The literal "Null", which ToString produces for null, parses back to Null instead of
          // raising a format error.
          if (szReal370 == "Null")
          {
            logvariable_764 = Null;
            if ( logcondition_762 ) 
              DB2Trace.PDExit1( eTraceMessageID.DB2REAL370_PUB_PARSE  , 0 , tracingIndex_763 , 6 , 0 , logvariable_764);
            
            return (DB2Real370) logvariable_764;
          }
          
          if ( e is FormatException) 
          {
            if ( logcondition_762 ) 
              DB2Trace.PDExit( eTraceMessageID.DB2REAL370_PUB_PARSE , -1, tracingIndex_763);
            
            throw ADP.TraceException(new DB2FormatException());
          }
          else 
          {
            if ( logcondition_762 ) 
              DB2Trace.PDExit( eTraceMessageID.DB2REAL370_PUB_PARSE , -2, tracingIndex_763);
            
            // Other parse failures, such as OverflowException, are rethrown after tracing.
            throw ADP.TraceException(e);
          }
        }
      }
      else
      {
        if ( logcondition_762 ) 
          DB2Trace.PDExit( eTraceMessageID.DB2REAL370_PUB_PARSE , -3, tracingIndex_763);
        
        throw ADP.ArgumentNull("szReal370");
      }
    } // Parse

    public DB2Real370(  double value)
    {
      bool logcondition_765 = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong tracingIndex_766 = 0;
      if ( logcondition_765 ) 
        DB2Trace.PDEntry1( eTraceMessageID.TRC_EIP_MACRO245 , 35 , 0 , value );
      
       // Only NaN and infinity are refused here; finite values beyond MaxValue and MinValue are
       // accepted.
       if (double.IsNaN(value) || double.IsInfinity(value))
        throw ADP.Overflow();

      m_value = value;
      m_notNull = true;
      if ( logcondition_765 ) 
        DB2Trace.PDExit( eTraceMessageID.TRC_EIP_MACRO245 , 0 , tracingIndex_766);
      
    } // DB2Real370 
    
    public double Value  
    {
      get 
      { 
        bool logcondition_767 = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
        ulong tracingIndex_768 = 0;
        if ( logcondition_767 ) 
          DB2Trace.PDEntry( eTraceMessageID.DB2REAL370_PUB_VALUE ) ;
        
        if (m_notNull == false)
        {
          if ( logcondition_767 ) 
            DB2Trace.PDExit1( eTraceMessageID.DB2REAL370_PUB_VALUE , -1, tracingIndex_768 , TraceDataType.REAL , 0 , m_value);
          
          throw ADP.TraceException(new DB2NullValueException());
        }

        if ( logcondition_767 )
          DB2Trace.PDExit1( eTraceMessageID.DB2REAL370_PUB_VALUE , 0 , tracingIndex_768 , TraceDataType.REAL , 0 , m_value);
        
        return m_value;
      }
    } //Value.  

    public bool IsNull
    {
      get 
      { 
        bool logcondition_769 = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
        ulong tracingIndex_770 = 0;
        if ( logcondition_769 ) 
          DB2Trace.PDEntry( eTraceMessageID.DB2REAL370_PUB_ISNULL) ;
        
        if ( logcondition_769 ) 
          DB2Trace.PDExit1( eTraceMessageID.DB2REAL370_PUB_ISNULL   , 0 , tracingIndex_770 , TraceDataType.BOOL , 0 , m_notNull == false) ;
        
        return (m_notNull == false); 
      }
    } //IsNull
    
    public static  explicit operator double(  DB2Real370  source )
    {
      bool logcondition_771 = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong tracingIndex_772 = 0;
      double logvariable_773;
      if ( logcondition_771 ) 
        DB2Trace.PDEntry1( eTraceMessageID.TRC_EIP_MACRO246 , 6 , 0 , source ) ;
      
      logvariable_773 = source.Value;
      if ( logcondition_771 ) 
        DB2Trace.PDExit1( eTraceMessageID.TRC_EIP_MACRO246 , 0 , tracingIndex_772 , TraceDataType.REAL , 0 , logvariable_773);
      
      return logvariable_773;
      
    } // explicit operator double

    /// <summary>
    /// Implicit conversion, so assigning NaN or an infinity throws at the point of assignment.
    /// </summary>
    public static  implicit operator DB2Real370(  double  source )
    {
      bool logcondition_774 = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong tracingIndex_775 = 0;
      object logvariable_776;
      if ( logcondition_774 ) 
        DB2Trace.PDEntry1( eTraceMessageID.TRC_EIP_MACRO247 , 35 , 0 , source ) ;
      
      logvariable_776 = new DB2Real370(source);
      if ( logcondition_774 ) 
        DB2Trace.PDExit1( eTraceMessageID.TRC_EIP_MACRO247 , 0 , tracingIndex_775 , 6 , 0 , logvariable_776);
      
      return (DB2Real370) logvariable_776;
      
    } // implicit operator DB2Real370
    
    public override string ToString()
    {       
      bool logcondition_777 = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn() ;
      ulong tracingIndex_778 = 0;
      string logvariable_779;
      if ( logcondition_777 ) 
        DB2Trace.PDEntry( eTraceMessageID.DB2REAL370_PUB_TOSTR ) ;
      
      // Mirrors Parse, which turns "Null" back into the null value.
      if(m_notNull == false ) 
        logvariable_779 = "Null";
      else
        logvariable_779 = m_value.ToString();

      if ( logcondition_777 ) 
        DB2Trace.PDExit1( eTraceMessageID.DB2REAL370_PUB_TOSTR , 0 , tracingIndex_778 , TraceDataType.SHORTSTRING , 0 , logvariable_779);
      
      return logvariable_779;
    } // ToString

  } // DB2Real370

} // namespace
