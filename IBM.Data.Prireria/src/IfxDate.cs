/*
 * Keeps a calendar day with no time of day, plus a null flag, so a database date can be either a
 * day or a null. Values come in through Parse, the DateTime constructor or the implicit
 * conversion, and every one of these ends in the constructor, which drops the time part. Values go
 * out through Value, the explicit DateTime conversion or ToString. Value and the conversion throw
 * when the instance is null. ToString writes "Null" for a null, and Parse turns that exact text
 * back into Null. Each member can trace its entry and exit through IfxTrace.
 */
using System;
using System.Globalization;
using System.Data.SqlTypes;
using Microsoft.Win32;

namespace IBM.Data.Prireria
{
    public struct IfxDate : INullable
    {
      /// <summary>
      /// The default struct has m_notNull false, so Null and any default(IfxDate) report IsNull and
      /// hold DateTime's default as a hidden value.
      /// </summary>
      public static readonly IfxDate Null = new IfxDate();
      /// <summary>
      /// This goes through the constructor, so the time part of DateTime.MaxValue is cut off and
      /// MaxValue is midnight of the last representable day.
      /// </summary>
      public static readonly IfxDate MaxValue = new IfxDate(DateTime.MaxValue);
      public static readonly IfxDate MinValue = new IfxDate(DateTime.MinValue);

      /// <summary>
      /// This is always midnight of the stored day, because the constructor rebuilds it from year,
      /// month and day only.
      /// </summary>
      private DateTime m_value;
      /// <summary>
      /// The flag means "not null" rather than "null", so a zero-initialised struct is a null
      /// value.
      /// </summary>
      private bool m_notNull;

      #region Constructors
    
      /// <summary>
      /// Null input throws ArgumentNull. Text that DateTime.Parse accepts becomes that day at
      /// midnight, so a date-and-time string loses its time.
      /// </summary>
      public static IfxDate Parse(string szDate)
      {
        // bTrace is worked out once per call and reused for the entry and every exit, and no
        // tracing happens once the runtime has begun shutting down.
        bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
        ulong tracePoint = 0;
        if (bTrace)
          IfxTrace.PDEntry1(IfxTraceKey.kPDIfxDate_Parse_string, IfxTraceCategory.String, IfxTraceCategory.Private, szDate);
        if (szDate != null)
        {
          IfxDate dt;
          try
          {
            dt = new IfxDate(DateTime.Parse(szDate));
            if (bTrace)
              IfxTrace.PDExit1(IfxTraceKey.kPDIfxDate_Parse_string, IfxTraceCategory.EXIT, tracePoint,
                      IfxTraceCategory.String, IfxTraceCategory.Private, dt);
 
            return dt;
          }
          catch (Exception e)
          {
            // The exact, case-sensitive literal "Null" is recognised only after DateTime.Parse has
            // rejected it; it is the text ToString writes for a null value.
            if (szDate == "Null")
            {
              dt = Null;
              if (bTrace)
                IfxTrace.PDExit1(IfxTraceKey.kPDIfxDate_Parse_string, IfxTraceCategory.EXIT, tracePoint,
                      IfxTraceCategory.String, IfxTraceCategory.Private, dt);
              return dt;
            }
            // A format failure is replaced by a new IfxFormatException, and any other failure is
            // passed to ADP.TraceException and thrown. Exit codes -1, -2 and -3 mark which failure
            // path left the method.
            if (e is FormatException)
            {
              if (bTrace)
                IfxTrace.PDExit(IfxTraceKey.kPDIfxDate_Parse_string, -1, tracePoint);
              throw ADP.TraceException(new IfxFormatException());
            }
            else
            {
              if (bTrace)
                IfxTrace.PDExit(IfxTraceKey.kPDIfxDate_Parse_string, -2, tracePoint);
              throw ADP.TraceException(e);
            }
          }


        }
        else
        {
          if (bTrace)
            IfxTrace.PDExit(IfxTraceKey.kPDIfxDate_Parse_string, -3, tracePoint);
          throw ADP.ArgumentNull("szDate");
        }
      }

      public IfxDate(System.DateTime value)
      {
        bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
        ulong tracePoint = 0;
        if (bTrace)
          IfxTrace.PDEntry1(IfxTraceKey.kPDIfxDate_IfxDate_DateTime, IfxTraceCategory.String, IfxTraceCategory.Private, value);

        // Rebuilding from the parts drops hours, minutes, seconds and ticks, and the result's Kind
        // is Unspecified whatever Kind the input had.
        m_value = new DateTime(value.Year, value.Month, value.Day);
        m_notNull = true;
        if (bTrace)
          IfxTrace.PDExit(IfxTraceKey.kPDIfxDate_IfxDate_DateTime, IfxTraceCategory.EXIT, tracePoint);

      }
      #endregion
      #region Operators
      /// <summary>
      /// This function converts this instance of IfxDate type to C# Built In Date time type. This also throws 
      /// an Exception if isNull is true, as on null value of IfxDate instance there is no proper way to convert 
      /// this to a C# built-in DateTime type.
      /// </summary>

      public DateTime Value
      {
        get
        {
          bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
          ulong tracePoint = 0;
          if (bTrace)
            IfxTrace.PDEntry(IfxTraceKey.kPDIfxDate_Value_get);
          // A null value has no date to return, so reading Value throws IfxNullValueException;
          // check IsNull first.
          if (!m_notNull)
          {
            if (bTrace)
              IfxTrace.PDExit1(IfxTraceKey.kPDIfxDate_Value_get, -1, tracePoint, IfxTraceCategory.String, IfxTraceCategory.Private, m_value);

            throw ADP.TraceException(new IfxNullValueException());
          }
          if (bTrace)
            IfxTrace.PDExit1(IfxTraceKey.kPDIfxDate_Value_get, IfxTraceCategory.EXIT, tracePoint, IfxTraceCategory.String, IfxTraceCategory.Private, m_value);
          return m_value;
        }
      }

      public bool IsNull
      {
        get
        {
          bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
          ulong tracePoint = 0;
          if (bTrace)
            IfxTrace.PDEntry(IfxTraceKey.kPDIfxDate_IsNull_get);

          if (bTrace)
            IfxTrace.PDExit1(IfxTraceKey.kPDIfxDate_IsNull_get, IfxTraceCategory.EXIT, tracePoint, IfxTraceCategory.Boolean, IfxTraceCategory.Private, !m_notNull);

          return !m_notNull;
        }
      }


      /// <summary>
      /// This function converts this instance of IfxDate type to C# Built In DateTime type. This also throws 
      /// an Exception if isNull is true, as on null value of IfxDate instance there is no proper way to convert 
      /// this to a C# built-in DateTime type.
      /// </summary>
      public static explicit operator DateTime(IfxDate source)
      {
        bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
        ulong tracePoint = 0;
        if (bTrace)
          IfxTrace.PDEntry1(IfxTraceKey.kPDIfxDate_DateTime_IfxDate, IfxTraceCategory.String, IfxTraceCategory.Private, source);

        // This goes through Value, so a null source throws the same IfxNullValueException.
        DateTime retval = source.Value; 

        if (bTrace)
          IfxTrace.PDExit1(IfxTraceKey.kPDIfxDate_DateTime_IfxDate, IfxTraceCategory.EXIT, tracePoint, IfxTraceCategory.String, IfxTraceCategory.Private, retval);
        return retval;
      
      }

      public static implicit operator IfxDate(DateTime source)
      {
        bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
        ulong tracePoint = 0;
        if (bTrace)
          IfxTrace.PDEntry1(446891610u, IfxTraceCategory.String, IfxTraceCategory.Private, source);

        // Any DateTime converts without error, and only its date part is kept.
        IfxDate retval = new IfxDate(source);

        if (bTrace)
          IfxTrace.PDExit1(446891610u, IfxTraceCategory.EXIT, tracePoint, IfxTraceCategory.String, IfxTraceCategory.Private, retval);
        return retval;
      }
    
      // converts the given object to its string representation
      public override string ToString()
      {
        bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
        ulong tracePoint = 0;
        if (bTrace)
          IfxTrace.PDEntry(IfxTraceKey.kPDIfxDate_ToString);

        string sreturn;
        if(!m_notNull)
        {
          sreturn = "Null";
        }
        else
        {
          // This uses the current culture's short date pattern, so the text depends on the thread
          // culture and shows no time.
          DateTimeFormatInfo dateFormat = CultureInfo.CurrentCulture.DateTimeFormat;
          sreturn = m_value.ToString(dateFormat.ShortDatePattern);
        }
        if (bTrace)
          IfxTrace.PDExit1(IfxTraceKey.kPDIfxDate_ToString, IfxTraceCategory.EXIT, tracePoint, IfxTraceCategory.String, IfxTraceCategory.Private, sreturn);
        return sreturn;
                                   

      }	
      #endregion
    }
}
