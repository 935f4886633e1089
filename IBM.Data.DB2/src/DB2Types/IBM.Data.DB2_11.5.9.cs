using System;
using System.Globalization;
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
   /// <summary>

  /// <b>DB2Date</b> is a structure that represents DATE column.

  /// </summary>

  public struct DB2Date : INullable{

    private DateTime m_value; // underlying System.DateTime value

    private Boolean m_notNull;
    #region internal implementation
    /// <summary>

              ///   Static factory creates an instance of the DB2Date given a String

              ///   representation of a DATE in the locale of the client.

              /// </summary>

              /// <exception cref="DB2FormatException">

              ///                                 Occurs if szDate could not be parsed with the current locale.

              /// </exception>

              public static DB2Date Parse (string szDate) {
      // Tracing is skipped during runtime shutdown, when the trace facility may no longer be
      // usable.
      Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      ulong index = 0;
        if (trace) {
          DB2Trace.PDEntry1(
            446891607u, 6u,
            0,szDate
            );
        }

              if (szDate != null) {

                try {

DB2Date temp = new DB2Date(DateTime.Parse(szDate));       if (trace)DB2Trace.PDExit1(446891607u, 0, index,6u,0,temp);
        return temp;

                }

  catch (Exception e) {

        // "Null" is recognised only after DateTime.Parse fails. Other failures become
        // DB2FormatException when they are FormatException and are rethrown unchanged otherwise.
        if (szDate == "Null")

        {

          if (trace)DB2Trace.PDExit1(446891607u, 0, index,6u,0,Null);

          return Null;

        }

        if ((e is FormatException)) {
          if (trace) DB2Trace.PDExit(446891607u,
            -1, index);

          throw ADP.TraceException(new DB2FormatException());

        }

        else {

          if (trace) DB2Trace.PDExit(446891607u,
            -2, index);

          throw ADP.TraceException(e);

          }

  }

      }

      else {

        if (trace)DB2Trace.PDExit(446891607u,
          -3, index);

        throw ADP.ArgumentNull ("szDate");

      }

    }

    #endregion
    #region public implementation

    /// <summary>

    /// Constructs a new instance of DB2Date with the given date value.

    /// </summary>

    public DB2Date (DateTime value) {

      Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
      ulong index = 0;
      if(trace) {
        DB2Trace.PDEntry1(446891608u,
          6u,0,value);
      }

      // Only the year, month and day are kept. The time of day is dropped.
      m_value = new DateTime(value.Year, value.Month, value.Day);

      m_notNull = true;
       if (trace) DB2Trace.PDExit(446891608u,0, index);

    }

    /// <summary>

    /// An instance of DB2Date has a value and is stored in m_value.

    /// Internally, DB2Date represents the date as a DateTime.

    ///

    /// This property should be used to access its internally stored value.

    /// </summary>

    /// <returns>

    /// A DateTime value whose value is

    /// equal to that of the calling instance

    /// </returns>

    ///

    /// <exception cref="DB2NullValueException">

    ///                                    throws if calling instance is null (invalid).

    /// </exception>

      public DateTime Value {

      get {

         Boolean trace = !Environment.HasShutdownStarted
          && DB2Trace.IsTraceOn ();
        ulong index = 0;
        if(trace) {
          DB2Trace.PDEntry (446891609u);
        }

        if (!m_notNull) { // No value = null
          if (trace) DB2Trace.PDExit1(446891609u,
            -1, index,
            6u,0,m_value);

          throw ADP.TraceException(new DB2NullValueException());

        }

        if (trace)DB2Trace.PDExit1(446891609u,
          0, index, 6u,0,m_value);

        return (m_value);

      }

    }


    /// <summary>
    /// The default struct has m_notNull false, and that is what makes it the Null value.
    /// </summary>
    public static readonly DB2Date Null = new DB2Date();

    public static readonly DB2Date MaxValue = new DB2Date(DateTime.MaxValue);

    public static readonly DB2Date MinValue = new DB2Date(DateTime.MinValue);

    public bool IsNull {

      get

      {

        Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
        ulong index = 0;
        if(trace) {
          DB2Trace.PDEntry (446891610u);
        }
        if (trace) DB2Trace.PDExit1(446891610u,
          0, index,34u,0,!m_notNull);

        return !m_notNull;

      }

    }

    /// <summary>

    /// Converts a DB2Date to a DateTime.  This conversion is explicit so

    /// the user must invoke the conversion.

    /// </summary>

    /// <returns>

    /// The DateTime counterpart of the source value.

    /// </returns>

    /// <param  name="source">

    ///                     The DB2Date value to convert.

    /// </param>

    /// <exception cref="DB2NullValueException">

    ///                                     throws if source value is null.

    /// </exception>

    public static explicit operator DateTime (DB2Date source) {

      Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
      ulong index = 0;
      if(trace) {
        DB2Trace.PDEntry1(446891611u,
          6u,0,source);
      }

DateTime temp = source.Value;       if (trace)DB2Trace.PDExit1(446891611u,
  0, index, 6u,0,temp);

      return (temp);

    }

    /// <summary>

    /// Converts a DateTime to a DB2Date.  Thie conversion is implicit so

    /// the user need not invoke the conversion.

    ///

    /// </summary>

    /// <param  name="source">

    ///

    ///            The DateTime value to convert.

    /// </param>

    /// <returns>

    /// The DB2Date counterpart of the source value.

    /// </returns>

    public static implicit operator  DB2Date (DateTime source) {

      Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
      ulong index = 0;
      if(trace) {
        DB2Trace.PDEntry1(446891612u,
          6u,0,source);
      }

DB2Date temp = new DB2Date(source);       if (trace)DB2Trace.PDExit1(446891612u,
  0, index, 6u,0,temp);

      return temp;

    }

    /// <summary>

    /// Returns the value of this DB2Date in the current locale's

    /// date format via a string.  If the value is Null, the string

    /// 'Null' is returned.

        /// </summary>

    public  override string ToString () {

      Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
      ulong index = 0;
      if(trace) {
        DB2Trace.PDEntry(446891613u);
      }

      string temp;
 if (!m_notNull)

 {    temp = "Null";
     }

      else {
        DateTimeFormatInfo myDateFormatInfo = CultureInfo.CurrentCulture.DateTimeFormat;
         temp= m_value.ToString(myDateFormatInfo.ShortDatePattern);
   }

 if (trace) DB2Trace.PDExit1(446891613u,
   0,index,6u,0,temp);
      return  temp;

    }

#endregion

 }


  /// <summary>

  /// DB2Time is a structure that represents TIME column.

  /// </summary>

  public struct DB2Time : INullable{


  private TimeSpan m_value; // underlying System.TimeSpan value

  private bool m_notNull;
    #region internal implementation

    /// <summary>

              ///    Static factory creates an instance of the DB2Time given a String

              ///    representation of a TIME.

              /// </summary>

              /// <exception cref="DB2FormatException">

              ///                                 Occurs if szTime could not be parsed or is outside the domain of DB2Time.

              /// </exception>

              public static DB2Time Parse (string szTime) {

  Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
  ulong index = 0;
        if (trace) {
          DB2Trace.PDEntry1(
            446891614u, 6u,
            0,szTime
             );
        }

        if (szTime != null) {

        // Try to parse it

        try {

          TimeSpan t = TimeSpan.Parse (szTime);

          // A parsed span outside 00:00:00 to 24:00:00 is reported as DB2FormatException, the same
          // as text that cannot be parsed.
          if ((t < MinValue.Value) || (t > MaxValue.Value)) {
  if (trace) DB2Trace.PDExit(446891614u,
    -1, index);

            throw ADP.TraceException(new DB2FormatException());

          }

  DB2Time temp = new DB2Time(t);       if (trace)DB2Trace.PDExit1(
    446891614u,
    0,index,6u,0,temp);

          return temp;

        }

        catch (Exception e){

          // The literal "Null" is checked only after parsing fails, so it maps to the Null
          // instance rather than an error.
          if (szTime == "Null") {

            if (trace)DB2Trace.PDExit1(446891614u,
              0,index,6u,0,Null);

            return Null;

            }

          else if (szTime == "24:00:00") {

            if (trace)DB2Trace.PDExit1(446891614u,
              0,index,6u,0,MaxValue);

            return MaxValue;

            }

  if ((e is FormatException)) {
          if (trace) DB2Trace.PDExit(446891614u,
            -2, index);

                      throw ADP.TraceException(new DB2FormatException());

          }

          else {

            if (trace) DB2Trace.PDExit(446891614u,
            -3, index);

              throw ADP.TraceException(e);

            }

        }

      }

      else {

        if (trace) DB2Trace.PDExit(446891614u,
          -4, index);

        throw ADP.ArgumentNull ("szTime");

      }

    }

    /// <summary>

    /// Constructs a new instance of DB2Time with the given time value.

    /// </summary>

    /// <exception cref="DB2FormatException">

    ///                                                  Thrown if the TimeSpan parameter has ticks

    ///                                                  which occur before midnight or after 24:00:00.

    /// </exception>

    public DB2Time (TimeSpan value) {

      Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
      ulong index = 0;
      if (trace) {
        DB2Trace.PDEntry1(446891615u,
          6u,0,value);
      }

      // The allowed range includes exactly one full day, so that 24:00:00 can be represented.
      // Negative spans are rejected.
      if ((value.Ticks < 0) || (value.Ticks > TimeSpan.TicksPerDay))

      {
 if (trace) DB2Trace.PDExit(446891615u,
   -1,
   index);

        throw ADP.TraceException(new DB2FormatException());

      }

      m_value = value;

      m_notNull = true;
       if (trace) DB2Trace.PDExit(446891615u,0, index);
    }

    /// <summary>

    /// An instance of DB2Time has a value and is stored in m_value.

    /// Internally, DB2Time represents the time as a TimeSpan.

    ///

    /// This property should be used to access its internally stored value.

    /// </summary>

    /// <returns>

    /// A TimeSpan value whose value is

    /// equal to that of the calling instance

    /// </returns>

    ///

    /// <exception cref="DB2NullValueException">

    ///                                    throws if calling instance is null (invalid).

    /// </exception>

      public TimeSpan Value {

      get {

  Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
  ulong index = 0;
        if (trace) {
          DB2Trace.PDEntry (446891616u);
        }

        if (!m_notNull) { // No value

          if (trace) DB2Trace.PDExit1(446891616u,
            -1, index, 6u,0,m_value);

          throw ADP.TraceException(new DB2NullValueException());

        }

if (trace)DB2Trace.PDExit1(446891616u,
  0, index, 6u,0,m_value);

        return m_value;

      }

    }



    public static readonly DB2Time Null = new DB2Time();

    public static readonly DB2Time MaxValue = new DB2Time(new TimeSpan(24, 0, 0));

    public static readonly DB2Time MinValue = new DB2Time(TimeSpan.Zero);

  public bool IsNull {

      get

      {

  Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
  ulong index = 0;
        if (trace) {
          DB2Trace.PDEntry (446891617u);
        }
        if (trace) DB2Trace.PDExit1(446891617u,
          0,index,34u,0,!m_notNull);

        return !m_notNull;

      }

    }

    /// <summary>

    /// Converts a DB2Time to a TimeSpan.  This conversion is explicit so

    /// the user must invoke the conversion.

    /// </summary>

    /// <param  name="source">

    ///                     The DB2Time value to convert.

    /// </param>

    /// <returns>

    /// The TimeSpan counterpart of the source value.

    /// </returns>

    /// <exception cref="DB2NullValueException">

    ///                                     throws if source value is null.

    /// </exception>

    public static explicit operator TimeSpan (DB2Time source) {

  Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
  ulong index = 0;
      if (trace) {
        DB2Trace.PDEntry1(446891618u,
          6u,0,source);
      }
TimeSpan temp = source.Value;       if (trace)DB2Trace.PDExit1(446891618u,
  0, index, 6u,0,temp);

      return temp;

    }

    /// <summary>

    /// Converts a TimeSpan to a DB2Time.  Thie conversion is implicit so

    /// the user need not invoke the conversion.

    /// </summary>

    /// <param  name="source">

    ///            The TimeSpan value to convert.

    /// </param>

    /// <returns>

    /// The DB2Time counterpart of the source value.

    /// </returns>

    /// <exception cref="DB2FormatException">

    ///                                     throws id source value is outside the domain of

    ///                                     DB2Time.

    /// </exception>

    public static implicit operator DB2Time(TimeSpan source) {

  Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
  ulong index = 0;
      if (trace) {
        DB2Trace.PDEntry1(446891619u,
          6u,0,source);
      }
DB2Time temp = new DB2Time(source);       if (trace)DB2Trace.PDExit1(446891619u,
  0, index,6u,0,temp);

      return temp;

    }

    /// <summary>

    /// Returns the value of this DB2Time in the current locale's

    /// time format, as a string. If the value is Null,

    /// the string, 'Null' is returned.

    /// </summary>

    public  override string ToString () {

  Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
  ulong index = 0;
      if (trace) {
        DB2Trace.PDEntry(446891620u);
      }

      string temp;
 if (!m_notNull)

 {    temp = "Null";
     }

      else {
        DateTimeFormatInfo myDateFormatInfo = CultureInfo.CurrentCulture.DateTimeFormat;
        string s = myDateFormatInfo.TimeSeparator;

        // 24:00:00 is formatted by hand because TimeSpan.Hours would read 0 for a full day.
        if (m_value == MaxValue.Value) {

          temp= String.Format("24{0}00{0}00", s);

        } else {

          // The time is formatted with the culture's time separator but always as two-digit
          // 24-hour fields, independent of the culture's time pattern.
          temp= m_value.Hours.ToString("D2") + s + m_value.Minutes.ToString("D2") + s + m_value.Seconds.ToString("D2");

}

   }

 if (trace) DB2Trace.PDExit1(446891620u,
   0,index,6u,0,temp);
      return temp;

    }

#endregion

 }


  /// <summary>

  /// DB2TimeStamp is a structure that represents TIMESTAMP column.

  /// </summary>

  public struct DB2TimeStamp : INullable{

    private String m_value;

    private DateTime m_dtvalue_;



    // m_notNull is false when instance is invalid

    private bool m_notNull;

    private bool m_isTimeStamp;

    private bool m_is24hrFormat;

    private bool m_InvalidData;

    private int  m_precision;  // the precision value of Union DB2 TimeStamp

    private String m_fraction;

    private bool m_bWithTruncate;
    #region static implementation
    /// <summary>

             /// Creates a DB2TimeStamp from its string representation, keeping

             /// the given number of fraction digits.

             ///

             /// If the string is 'Null', DB2TimeStamp.Null is returned.

             /// </summary>

  public static DB2TimeStamp Parse (string szTimestamp, int precision) {

Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
ulong index = 0;
      if (trace) {
        DB2Trace.PDEntry2(446891254u,
          6u,0,szTimestamp,
          13u,0,precision
          );
      }

      try {

        if (null == szTimestamp) {
          throw ADP.TraceException(new ArgumentNullException());

        }

        // Fix 137860 : support several different timestamp formats

        if (precision < 0 || precision > 12) {

          throw ADP.TraceException(new ArgumentOutOfRangeException());

        }

        if (szTimestamp.Equals("Null")) {

          return (DB2TimeStamp.Null);

        }

        DateTime dateTime;

        // The culture-aware DateTime.TryParse is tried only when the precision fits in DateTime
        // ticks (7 or fewer). Anything else falls through to the manual parser for the
        // yyyy-mm-dd-hh.mm.ss.fraction layout.
        if (precision <= 7 && DateTime.TryParse(szTimestamp, out dateTime)) {

          return new DB2TimeStamp (dateTime, precision);

        }

        // This is needed for Culture other than EN and FR, TryParse will handle fr,en culture

        // See above code TryParse 181463

        int Year = 0;

        int Month = 0;

        int Day = 0;

        int Hour = 0;

        int Minute = 0;

        int Second = 0;

        long Fraction = 0;

        int start = 0;

        int index001;

        string str;

        long ret;

        int hypens = 0;

        int curIndex = 0;

        int maxIndex = szTimestamp.Length;

        // The first three parts end at '-' (year, month, day) and the later parts end at '.'
        // (hour, minute, second). Whatever follows the last separator is either the seconds (part
        // 6) or the fraction (part 7).
        while (start != -1) {

            hypens++;

            if (hypens <= 3)

                start = szTimestamp.IndexOf('-', curIndex);

            else

                start = szTimestamp.IndexOf('.', curIndex);

            if (start != -1) {        //if it has a - or .

              if (maxIndex == start) {

                  throw ADP.TraceException(new DB2FormatException());

              }

              str = szTimestamp.Substring (curIndex, start - curIndex);

              curIndex = start + 1; // increment the index to start at next character

              if (!long.TryParse (str, out ret)) {

                  throw ADP.TraceException(new DB2FormatException());

              }

              switch(hypens) {

                case 1:       Year = (int) ret;

                  break;

                case 2:       Month = (int) ret;

                  break;

                case 3:       Day = (int) ret;

                  break;

                case 4:       Hour = (int) ret;

                  break;

                case 5:       Minute = (int) ret;

                  break;

                case 6:       Second = (int) ret;

                  break;

                default:

                  throw ADP.TraceException(new DB2FormatException());

              }

              }

            else {

                str = szTimestamp.Substring (curIndex, maxIndex - curIndex);

                if (!long.TryParse(str, out ret)) {

                    throw ADP.TraceException(new DB2FormatException());

                }

                switch(hypens) {

                  case 6:       Second = (int) ret;

                    break;

                case 7:

                  // See Fix 137860

                  index001 = str.Length;

                  // Fraction digits beyond the precision are cut off rather than rounded. For
                  // example, "1234567" at precision 3 becomes 123.
                  if (index001 > precision) {

                      str = str.Substring (0, precision);

                  }

                  if (!long.TryParse(str, out ret)) {

                      // At precision 0 the substring is empty, so the fraction is taken as 0.
                      if (precision == 0)

                          ret = 0;

                      else

                          throw ADP.TraceException(new DB2FormatException());

                  }

                  // A short fraction is scaled to the full precision. For example, "5" at
                  // precision 3 becomes 500, which reads as .500 seconds.
                  if (index001 < precision) {

                      index001 = precision - index001;

                      ret *= tsPOW[index001];

                  }

                  Fraction = ret;

                  break;

                  default:

                    throw ADP.TraceException(new DB2FormatException());

                }

            }

        }

        DB2TimeStamp db2ts;

        //always return the user input, and never ignore any internal error

        try {

        // Passing bTException true makes an impossible date such as February 30 throw here. That
        // is reported as DB2FormatException.
        db2ts = new DB2TimeStamp (Year, Month, Day, Hour, Minute, Second, Fraction, precision, true, false);

        }

        catch {

            throw ADP.TraceException(new DB2FormatException());

        }

        return db2ts;

      }

      finally	{

        if (trace) DB2Trace.PDExit(446891254u,
          0, index);

      }

    }

             /// <summary>

             /// Creates a DB2TimeStamp from its string representation with

             /// a precision of 6.

             /// </summary>

    public static DB2TimeStamp Parse (string szTimestamp) {

      return (Parse(szTimestamp, 6));

    }
    #endregion
    #region public implementation
    /// <summary>

    /// Constructs a new instance of DB2TimeStamp from various units of time.

    /// </summary>

    public DB2TimeStamp (int year, int month, int day, int hour, int minute, int second, int microsecond) {

      this = new DB2TimeStamp(year, month, day, hour, minute, second, microsecond,6, true, false);

    }

    internal DB2TimeStamp(int year, int month, int day, int hour, int minute, int second, long fraction, int precision, bool bTException, bool WithTruncate) {

      if (year < 1 || year > 9999) {

        throw new ArgumentOutOfRangeException();

      }

      if (month < 1 || month > 12) {

        throw new ArgumentOutOfRangeException();

      }

      if (day < 1 || day > 31) {

        throw new ArgumentOutOfRangeException();

      }

      if (hour < 0 || hour > 24) {

        throw new ArgumentOutOfRangeException();

      }

      if (minute < 0 || minute > 59) {

        throw new ArgumentOutOfRangeException();

      }

      if (second < 0 || second > 59) {

        throw new ArgumentOutOfRangeException();

      }

      if (fraction < 0 || fraction > 999999999999) {

        throw new ArgumentOutOfRangeException();

      }

      if (precision < 0 || precision > 12) {

        throw new ArgumentOutOfRangeException();

      }

      // check the validity of the fraction value based on the precision defined in the DB2 server  TimeStamp column

      if (precision > 0 && fraction.ToString().Length > precision) {

        throw new ArgumentOutOfRangeException();

      }

      m_precision = precision;

      m_fraction = "0";

      m_InvalidData = false;

      m_isTimeStamp = true;

      m_notNull = true;

      m_bWithTruncate = WithTruncate;

      String mask = "D" + precision;

      // Midnight of the next day (24:00:00 with no fraction) cannot be held in a DateTime. The
      // text form is kept in m_value, and the DateTime keeps only the date.
      if (hour == 24 && minute == 0 && second == 0 && fraction == 0) {

        m_is24hrFormat = true;

        m_value = String.Format("{0:D4}-{1:D2}-{2:D2}-{3:D2}.{4:D2}.{5:D2}" + (precision > 0 ? ".{6:D" + precision + "}" : ""), year, month, day, hour, minute, second, fraction);

        m_dtvalue_ = new DateTime(year, month, day);

        m_fraction = precision.ToString(mask);

      }

      else {

        m_is24hrFormat = false;

        try {

              m_dtvalue_ = new DateTime (year, month, day, hour, minute, second);

        }

        catch (Exception e) {

              // When bTException is false, a date that does not exist on the calendar (such as
              // February 30) does not throw here. Instead the instance is marked invalid, and
              // reading m_dtvalue throws DB2FormatException.
              if(bTException)

                            throw e;

              m_dtvalue_ = DateTime.MaxValue;

              m_InvalidData = true;

              m_value = null;

              m_fraction = "0";

              m_precision = 0;

              m_bWithTruncate = false;

              return;

        }

        long fraction7;

        int index01;

        // Converts the fraction, counted in units of 10^-precision seconds, to 100 ns ticks. For
        // example, precision 9 and fraction 123456789 gives 123456789 / 100 = 1234567 ticks, and
        // precision 3 and fraction 5 gives 5 * 10000 = 50000 ticks.
        if (precision > 7)

        {

            index01 = precision - 7;

            fraction7 = (int)(fraction / ((int)tsPOW[index01]));

        }

        else

        {

            index01 = 7 - precision;

            fraction7 = (int)(fraction * ((int)tsPOW[index01]));

        }

        m_fraction = fraction.ToString(mask);

        m_dtvalue_ = m_dtvalue_.AddTicks(fraction7);

        m_value = null;

      }

    }

    /// <summary>

    /// Constructs a new instance of DB2TimeStamp with the given year, month, day, hour, minute, second

    ///	and picosecond. The precision of the fraction value is 12 by default.

    /// </summary>

    /// <exception cref="ArgumentOutOfRangeException">

    ///                               Thrown if the fraction value is invalid since it is outside

    ///                               of the range. In this case, the value is out of the range of

    ///                               the maximum value of fraction represented by a picosecond

    ///                               comparing with the specified precision in the constructor.

    /// </exception>

    public DB2TimeStamp (int year, int month, int day, int hour, int minute, int second, long picosecond) {

      this = new DB2TimeStamp(year, month, day, hour, minute, second, picosecond, 12,false, false);

    }

    /// <summary>

    /// Constructs a new instance of DB2TimeStamp with the given year, month, day, hour, minute, second

    ///	and picosecond along with the precision information.

    /// </summary>

    public DB2TimeStamp (int year, int month, int day, int hour, int minute, int second, long picosecond, int precision) {

      if (picosecond < 0 || picosecond > 999999999999) {

        throw new ArgumentOutOfRangeException();

      }

      // The picosecond count must be exactly representable at the given precision. For example,
      // 123000000000 at precision 3 has no remainder and becomes fraction 123, while 123400000000
      // at precision 3 throws. A precision above 12 gives a negative index into tsPOW.
      long tmp01 = picosecond % ((long) tsPOW[12 - precision]);

      if (tmp01 == 0) //this means all the of ps's are equal to 0

      {

        long tmp02 = ((long) (picosecond/((long) ( tsPOW[12 - precision]))));

        this = new DB2TimeStamp(year, month, day, hour, minute, second, tmp02, precision, false, false);

      }

      else

      {

        throw new ArgumentOutOfRangeException();       }

    }

    /// <summary>

        /// Constructs an instance of DB2TimeStamp from a DateTime value.

        /// </summary>

    public DB2TimeStamp (DateTime dtvalue) {

      this = new DB2TimeStamp(dtvalue, 6);

    }

    /// <summary>

    /// Constructs an instance of DB2TimeStamp from a DateTime value

    /// with user-provided precision.

    /// </summary>

    public DB2TimeStamp (DateTime dtvalue, int precision) {

      Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
      ulong index = 0;
      if (trace) {
        DB2Trace.PDEntry2(446891255u,
          6u,0,dtvalue,
          13u,0,precision
          );
      }
      if ((precision < 0 || precision > 12)) {

        throw new ArgumentOutOfRangeException();

      }

      m_InvalidData = false;

      m_isTimeStamp = true;

      m_is24hrFormat = false;

      m_dtvalue_ = dtvalue;

      m_value = null;

      m_notNull = true;

      m_precision = precision;

      m_fraction = "";

      m_bWithTruncate = false;

      DateTime dtvalue_precise = new DateTime (dtvalue.Year,

        dtvalue.Month,

        dtvalue.Day,

        dtvalue.Hour,

        dtvalue.Minute,

        dtvalue.Second);

      // Keeps only the sub-second part of the DateTime in ticks (0 to 9,999,999, since a second is
      // 10^7 ticks). For example, 12:00:00.1234567 gives 1234567.
      long ticks_precise = dtvalue.Ticks % ((long) tsPOW[7]);

      long fraction_precise = ticks_precise;

      // At precision 7 or more the tick count is scaled up to the requested digits. For example,
      // 1234567 ticks at precision 9 becomes 123456700.
      if (precision >= 7)

        fraction_precise = fraction_precise * tsPOW[precision-7];

      else if (precision < 7) {

        // Below precision 7 the extra tick digits are dropped. For example, 1234567 at precision 3
        // leaves a remainder of 4567, keeps 1230000 ticks and gives a fraction of 123.
        long ticks_remainder = ticks_precise % ((long) tsPOW[7-precision]);

        ticks_precise -= ticks_remainder;

        fraction_precise /= tsPOW[7-precision];

      }

      // The stored DateTime is rebuilt from whole seconds plus the trimmed ticks, so it carries no
      // more precision than the fraction string.
      m_dtvalue = dtvalue_precise.AddTicks (ticks_precise);

      // The fraction is zero-padded to exactly precision digits. For example, 5 at precision 3
      // becomes "005", and precision 0 gives a fraction of "0".
      m_fraction = fraction_precise.ToString("D" + precision);

        if (trace)DB2Trace.PDExit1(446891255u,
          0, index, 6u,0,m_value);

    }

  [System.Security.SecuritySafeCritical]

  internal unsafe DB2TimeStamp (byte* pInputBuffer, DateTime dtvalue, bool timestamp) {

    m_InvalidData = false;

    m_isTimeStamp = timestamp;

    m_is24hrFormat = false;

    m_dtvalue_ = dtvalue;

    m_value = null;

    m_precision = 6;

    m_fraction = "0";

    m_bWithTruncate = false;

    if (timestamp) {

      long fraction7;

      // Reads three ASCII digits at buffer offsets 23 to 25 and weights them 10000, 1000 and 100.
      fraction7 = ((*(((byte*)pInputBuffer) + 23) - '0') * 10000);

      fraction7 += ((*(((byte*)pInputBuffer) + 24) - '0') * 1000);

      fraction7 += ((*(((byte*)pInputBuffer) + 25) - '0') * 100);

      // AddTicks returns a new DateTime, so the result is assigned back to m_dtvalue_.
      m_dtvalue_ = m_dtvalue_.AddTicks (fraction7);

      String mask = "D6";

      m_fraction = fraction7.ToString(mask);

    }

    m_notNull = true;

  }

  internal DateTime InternalDateTime {

get

{

      return m_dtvalue;

    }

  }
  #endregion

  #region internal implementation
  internal String DB2TimeStamp_GetStringValue {

    get {

      if (!m_notNull) // No value

        throw ADP.TraceException(new DB2NullValueException());

      if (m_is24hrFormat)

        throw ADP.TraceException(new InvalidCastException());

      return m_dtvalue.ToString();

    }

  }

  /// <summary>

  /// An instance of DB2TimeStamp has a value and is stored in m_dtvalue_.

  /// Internally, DB2TimeStamp represents the timestamp as a DateTime.

  ///

  /// This property should be used to access its internally stored value.

  /// </summary>

  /// <returns>

  /// A DateTime value whose value is

  /// equal to that of the calling instance

  /// </returns>

  ///

  /// <exception cref="DB2NullValueException">

  ///                                    throws if calling instance is null (invalid).

  /// </exception>

  ///

  /// <exception cref="InvalidCastException">

  ///                                    A valid DateTime is not returned. Throws if the instance is

  ///                                    representing 24:00:00.

  /// </exception>

  ///

  /// <exception cref="DB2TruncateException">

  ///                                    Throws if the instance has a fraction that extends

  ///                                    beyond the system's precision.

  /// </exception>

    public DateTime Value

    {

      get {

        Boolean trace = !Environment.HasShutdownStarted &&

DB2Trace.IsTraceOn ();
ulong index = 0;
        if(trace) {
          DB2Trace.PDEntry(446891622u);
        }

        if (!m_notNull) // No value

        {

          if (trace) DB2Trace.PDExit(
            446891622u,
            -1, index);

          throw ADP.TraceException(new DB2NullValueException());

        }

        // A 24:00:00 timestamp has no DateTime form, so Value throws InvalidCastException for it.
        if (m_is24hrFormat)

                {

          if (trace) DB2Trace.PDExit(
            446891622u,
            -2,
            index);

          throw ADP.TraceException(new InvalidCastException());

                }

        // Fix 155807: if truncation is required and m_bWithTruncate is false, throw an exception

        if (7 < m_precision) {

          // When the precision is above 7, the digits past the seventh cannot be held in DateTime
          // ticks. If any of them is nonzero, reading Value throws unless truncation was allowed.
          if (Int32.Parse(m_fraction.Substring (7, m_fraction.Length - 7)) != 0) {

          if (!m_bWithTruncate) {

            if (trace) DB2Trace.PDExit(
              446891622u,
              -3,
              index);

            throw ADP.TraceException(new DB2TruncateException());

                }

                }

        }

if (trace)DB2Trace.PDExit1(
  446891622u,
  0,index,6u,0,
  m_dtvalue);
        return m_dtvalue;

      }

    }

    internal bool Is24hrFormat {

get

{

      return m_is24hrFormat;

    }

  }



    public static readonly DB2TimeStamp Null = new DB2TimeStamp();

    public bool IsNull {

      get

      {

        Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
        ulong index = 0;
        if (trace) {

          DB2Trace.PDEntry(446891623u);

        }
        if (trace) DB2Trace.PDExit1(446891623u,
          0,index,34u,0,!m_notNull);

        return !m_notNull;

      }

    }

    internal String Fraction {

get

{

      return m_fraction;

    }

  }

    /// <summary>

    /// Returns the Precision of the DB2 TimeStamp.

    /// </summary>

    /// <returns>

    /// Returns the valid precision(0 to 12).

    /// </returns>

    public int Precision {

      get

      {

        Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
        ulong index = 0;
        if(trace) {
          DB2Trace.PDEntry (446891624u);
        }
        if (trace) DB2Trace.PDExit1(446891624u,
          0,index,13u,0,m_precision);

        return m_precision;

      }

    }

#endregion

    /// <summary>
    /// Every read of the DateTime goes through this getter, so an instance built from an invalid
    /// calendar date throws DB2FormatException wherever it is read.
    /// </summary>
    private DateTime m_dtvalue

      {

      get

                {

          if (m_InvalidData)

                        throw ADP.TraceException(new DB2FormatException());

                        else

                            return m_dtvalue_;

                }

      set

                {

                    m_dtvalue_ = value;

                }

      }

    /// <summary>

    /// Converts a DB2TimeStamp to a DateTime.  This conversion is explicit so

    /// the user must invoke the conversion.

    /// </summary>

    /// <param  name="source">

    ///                     The DB2TimeStamp value to convert.

    /// </param>

    /// <returns>

    /// The DateTime counterpart of the source value.

    /// </returns>

    public static explicit operator DateTime (DB2TimeStamp source) {

      Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
      ulong index = 0;
      if (trace) {
        DB2Trace.PDEntry1(446891625u,
          6u,0,source);
      }

DateTime temp = source.Value;       if (trace)DB2Trace.PDExit1(446891625u,
  0, index, 6u,0,temp);

      return temp;

    }

    /// <summary>

    /// Converts a DateTime to a DB2TimeStamp.  Thie conversion is implicit so

    /// the user need not invoke the conversion.

    /// </summary>

    /// <param  name="source">

    ///            The DateTime value to convert.

    /// </param>

    /// <returns>

    /// The DB2TimeStamp counterpart of the source value.

    /// </returns>

    public static implicit operator  DB2TimeStamp (DateTime source) {

      Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
      ulong index = 0;
      if (trace) {
        DB2Trace.PDEntry1(446891626u,
          6u,0,source);
      }
DB2TimeStamp temp = new DB2TimeStamp(source);       if (trace)DB2Trace.PDExit1(
        446891626u,
  0, index, 6u,0,temp);

      return temp;

    }

    /// <summary>

    /// Returns the value of this DB2TimeStamp in the current locale's

    /// timestamp format as a string.  If the value is Null, the string

    /// 'Null' is returned.

    ///

    /// </summary>

    public  override string ToString () {

      Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
      ulong index = 0;
      if(trace) {
        DB2Trace.PDEntry(446891627u);
      }
      string temp;
 if (!m_notNull)

 {     temp = "Null";
     }

      else {

        // The string form is built lazily and cached in m_value. The 24:00:00 form and the
        // invalid-data form set m_value when they are constructed.
        if (m_value == null) {

          if (m_isTimeStamp) {

            // Timestamps use the fixed yyyy-MM-dd-HH.mm.ss layout, followed by "." and the padded
            // fraction when precision is above 0. For example: 2020-01-02-03.04.05.000006.
            m_value = m_dtvalue.ToString("yyyy-MM-dd-HH.mm.ss");

            if (m_precision > 0) {

              m_value = m_value + "." + m_fraction;

            }

          }

          else {

             DateTimeFormatInfo myDateFormatInfo = CultureInfo.CurrentCulture.DateTimeFormat;

            m_value = m_dtvalue.ToString(myDateFormatInfo.ShortDatePattern);

          }

        }

 temp = m_value;
    }

 if (trace) DB2Trace.PDExit1(446891627u,
   0,index,6u,0,temp);
      return temp;

    }

   internal static long [] tsPOW = new long[] {

    1L,

    10L,

    100L,

    1000L,

    10000L,

    100000L,

    1000000L,

    10000000L,

    100000000L,

    1000000000L,

    10000000000L,

    100000000000L,

    1000000000000L// 10^12
    };

    public static readonly DB2TimeStamp MaxValue =

    new DB2TimeStamp (9999, 12, 31, 24, 0, 0, 0, 12);

    public static readonly DB2TimeStamp MinValue =

    new DB2TimeStamp (1, 1, 1, 0, 0, 0, 0, 12);
 }


  /// <summary>

  /// DB2String is a structure that represents CHAR/ CLOB column. It could

  /// access the String value from DB2 result set and also could be used to

  /// construct input parameters

  /// </summary>

  public struct DB2String : INullable{


    private string m_value; // underlying System.String value

    private bool m_notNull;

    #region public implementation

    /// <summary>Construct a new DB2String given a managed string instance.

    ///

    /// </summary>

    public DB2String (string value) {

Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
ulong index = 0;
      if(trace) {
        DB2Trace.PDEntry1
        (446891628u,
         6u,0,value);
      }

      m_value = value;

      // A null string produces a Null instance, the same as DB2String.Null.
      m_notNull = (value == null)?false:true;

      if(trace) DB2Trace.PDExit(446891628u,
        0,index);


    }

   /// <summary>

    /// A DB2String has a value, set when the DB2String instance is

    /// constructed and stored it in a System.String.

    /// This property should

    /// be used to fetch the object's internal value.

    ///

    /// </summary>

    /// <returns>

    /// The string value of the <c>DB2String</c> value.

    /// </returns>

    ///

    /// <exception cref="DB2NullValueException">

    ///                               Thrown if instance is null.

    /// </exception>

    public string Value {

      get {

Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
ulong index = 0;
      if(trace) {
        DB2Trace.PDEntry(446891629u);
      }
        if (!m_notNull) // No value

        {

          if (trace) DB2Trace.PDExit1(
            446891629u,
            -1,
            index, 6u,0,m_value);

          throw ADP.TraceException(new DB2NullValueException());

        }
        if (trace) DB2Trace.PDExit1(446891629u,
          0,index,6u,0,m_value);

        return m_value;

      }

    }

    public static readonly DB2String Null = new DB2String();

    public bool IsNull {

      get {

Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
ulong index = 0;
      if(trace) {
        DB2Trace.PDEntry(446891630u);
      }
        if (trace) DB2Trace.PDExit1(446891630u,
          0,index,34u,0,!m_notNull);

        return !m_notNull;

      }

    }

   /// <summary>

    /// Convert a DB2String to its <c>System.String</c> counter-part.

    /// One must explicitly convert a DB2String.

    /// </summary>

    /// <param name="source">

    ///            Operand to convert from.

    /// </param>

    /// <returns>

    /// <c>System.String</c> value corresponding to Instance.

    /// </returns>

    /// <exception cref="DB2NullValueException">

    ///                               Thrown if instance is null.

    /// </exception>

    public static explicit operator  string (DB2String source) {

Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
ulong index = 0;
      if(trace) {
        DB2Trace.PDEntry1(
          446891631u,
          6u,0,source);
      }
string temp = source.Value;       if (trace)DB2Trace.PDExit1(446891631u,
  0,index,6u,0,temp);

      return temp;

    }

   /// <summary>

    /// Create a DB2String from its <c>System.String</c> counter-part.

    /// This conversion is done implictly.

    /// </summary>

    /// <param name="source">

    ///            Operand to convert from.

    /// </param>

    /// <returns>

    /// A DB2String instance representing System.String value.

    /// </returns>

    public static implicit operator  DB2String (string source) {

Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
ulong index = 0;
      if(trace) {
        DB2Trace.PDEntry1(
          446891632u,
          6u,0,source);
      }
DB2String temp = new DB2String(source);       if (trace)DB2Trace.PDExit1(446891632u,
  0,index,6u,0,temp);

      return temp;

    }

   public override string ToString () {

Boolean trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn ();
ulong index = 0;
      if(trace) {
        DB2Trace.PDEntry(446891633u);
      }
      string temp;
        if (!m_notNull)

        {     temp = "Null";
        }

        else

            temp = m_value;
if (trace) DB2Trace.PDExit1(
  446891633u,
  0,index,6u,0,temp);

        return temp;

    }

#endregion
 }
}
