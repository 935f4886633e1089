using System;
using IBM.Data.DB2;


namespace IBM.Data.DB2Types
{
    /// <summary>
    /// A nullable timestamp value. A DateTime holds up to seven fractional digits, and m_fraction
    /// keeps the stated fraction digits as text, up to twelve. default(DB2DateTime) is Null. An
    /// hour-24 value keeps its own text, and its DateTime is midnight of the same date.
    /// </summary>
    public struct DB2DateTime : IComparable, INullable
    {
        /// <summary>
        /// Cached text, null until ToString formats it. Hour-24 values set it in the constructor.
        /// </summary>
        private String m_value;
        /// <summary>
        /// Backing DateTime. Reads go through m_dtvalue so that invalid data is caught.
        /// </summary>
        private DateTime m_dtvalue_;
        /// <summary>
        /// This is false in the default struct value, which is how Null is represented.
        /// </summary>
        private bool m_notNull;
        private bool m_isTimeStamp;
        private bool m_is24hrFormat;
        /// <summary>
        /// Set when the instance was built from an impossible date without throwing.
        /// </summary>
        private bool m_InvalidData;
        private int m_precision;
        /// <summary>
        /// Fraction digits zero-padded to m_precision. It is null for the tick and unit-list
        /// constructors.
        /// </summary>
        private String m_fraction;        
        /// <summary>
        /// When set, Value drops digits past the seventh instead of throwing.
        /// </summary>
        private bool m_bWithTruncate;
        
        /// <summary>
        /// Range of time units the value covers. Full timestamps use Year to Fraction5.
        /// </summary>
        private DB2TimeUnit startTU;
        private DB2TimeUnit endTU;

        /// <summary>
        /// tsPOW[n] is 10^n for n from 0 to 12. It shifts a fraction between its precision and the
        /// seven-digit tick scale.
        /// </summary>
        internal static long[] tsPOW = new long[]
		{
			1, 10, 100, 1000, 10000, 100000, 1000000, 10000000, 
			100000000, 1000000000, 10000000000, 100000000000, 1000000000000
		};


        /// <summary>
        /// The default struct value has m_notNull false, which makes IsNull true.
        /// </summary>
        public static readonly DB2DateTime Null = new DB2DateTime();
        /// <summary>
        /// Seven ints plus a DB2TimeUnit select the seven-value unit constructor ending at
        /// Fraction5, not the picosecond one, so the precision is 6.
        /// </summary>
        public static readonly DB2DateTime MaxValue = new DB2DateTime(9999, 12, 31,
                                                                        23, 59, 59, 99999, DB2TimeUnit.Fraction5);
        /// <summary>
        /// Zero picoseconds at precision 12 divides evenly by 10^0, so the check passes.
        /// </summary>
        public static readonly DB2DateTime MinValue = new DB2DateTime(1, 1, 1,
                                                                        0, 0, 0, 0L, 12);

        /// <summary>
        /// Converts a string *timestamp* representation to DB2DateTime type.
        /// Format of the timestamp should be 
        /// yyyy-MM-dd-HH.mm.ss.ffffff...[1-12 fraction of second]
        /// </summary>
        /// <param name="szTimestamp">A string to convert to a DB2 timestamp datatype.
        /// Format of the timestamp should be 
        /// yyyy-MM-dd-HH.mm.ss.ffffff...[1-12 fraction of second]</param>
        /// <param name="precision">Desired precision of fraction of second value</param>
        /// <returns></returns>
        public static DB2DateTime Parse(String szTimestamp, int precision)
        {
            bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            UInt64 IFX_ScopeID = 0;
            if (trace)
                DB2Trace.PDEntry2(DB2Trace.IFX_IDS_DB2DATETIME_PARSE3, 6u, 0, szTimestamp,
                                        13u, 0, precision);
            try
            {
                if (szTimestamp == null)
                    throw ADP.TraceException(new ArgumentNullException());
                // Precision counts fraction digits, 0 to 12.
                if ((precision < 0) || (precision > 12))
                    throw ADP.TraceException(new System.ArgumentOutOfRangeException());

                // This matches the exact text ToString returns for Null, so Null round-trips.
                if (szTimestamp.Equals("Null"))
                    return DB2DateTime.Null;

                // Cannot handle fraction greater that 7. 
                if (precision <= 7)
                {
                    // DateTime.TryParse uses the current culture, and any text it accepts is taken
                    // here. The DateTime constructor then cuts the fraction to precision. Text it
                    // rejects, and every precision above 7, goes to the manual parser below.
                    DateTime possibleVal;
                    if (DateTime.TryParse(szTimestamp, out possibleVal))
                    {
                        return new DB2DateTime(possibleVal, precision);
                    }
                }
                int Y = 0, Month_ = 0, D = 0, H = 0, Min = 0, S = 0;
                long nS = 0;
                int idx = 0;
                int fromIndex = 0;
                string szData;
                long val;
                int currItem = 0;
                int len = szTimestamp.Length;
                // The first three fields end at '-' and the rest at '.'. Items come in the order
                // year, month, day, hour, minute, second, fraction, and the last field has nothing
                // after it. The text must reach at least the seconds. "2020-01-02" alone ends at
                // item 3 and throws DB2FormatException, and so does any field past the seventh.
                while (idx != -1)
                {
                    currItem++;
                    if (currItem <= 3)
                    {
                        idx = szTimestamp.IndexOf('-', fromIndex);
                    }
                    else
                    {
                        idx = szTimestamp.IndexOf('.', fromIndex);
                    }

                    if (idx != -1)
                    {
                        if (len == idx)
                            throw ADP.TraceException(new DB2FormatException());
                        szData = szTimestamp.Substring(fromIndex, idx - fromIndex);
                        fromIndex = idx + 1;
                        if (!Int64.TryParse(szData, out val))
                            throw ADP.TraceException(new DB2FormatException());
                        switch (currItem)
                        {
                            case 1: Y = (int)val;
                                break;
                            case 2: Month_ = (int)val;
                                break;
                            case 3: D = (int)val;
                                break;
                            case 4: H = (int)val;
                                break;
                            case 5: Min = (int)val;
                                break;
                            case 6: S = (int)val;
                                break;
                            default:
                                throw ADP.TraceException(new DB2FormatException());
                        }
                    }
                    else
                    {
                        szData = szTimestamp.Substring(fromIndex, len - fromIndex);
                        // An empty last field, as left by a trailing separator, does not parse and
                        // throws DB2FormatException.
                        if (!Int64.TryParse(szData, out val))
                            throw ADP.TraceException(new DB2FormatException());
                        switch (currItem)
                        {
                            // A timestamp with no fraction ends on the seconds field and leaves
                            // the fraction at zero.
                            case 6: S = (int)val;
                                break;
                            case 7:
                                // Fraction digits past precision are cut, not rounded: "1234567"
                                // at precision 6 becomes 123456. Shorter fractions are scaled up:
                                // "5" at precision 6 is 5 * 10^5 = 500000, which is half a second.
                                int lenFraction = szData.Length;
                                if (lenFraction > precision)
                                {
                                    szData = szData.Substring(0, precision);
                                }
                                // At precision 0 the cut leaves an empty string. It does not
                                // parse, so the fraction becomes 0.
                                if (!Int64.TryParse(szData, out val))
                                    if (precision == 0)
                                        val = 0;
                                    else
                                        throw ADP.TraceException(new DB2FormatException());
                                // This compares the length before cutting, so only fractions
                                // shorter than precision are scaled.
                                if (lenFraction < precision)
                                {
                                    int power = precision - lenFraction;
                                    val = val * tsPOW[power];
                                }
                                nS = val;
                                break;
                            default:
                                throw ADP.TraceException(new DB2FormatException());
                        }
                    }
                }
                DB2DateTime db2timestamp;
                try
                {
                    // bTException true makes an impossible date throw. That error, and any range
                    // error from the constructor, is reported as DB2FormatException.
                    db2timestamp = new DB2DateTime(Y, Month_, D, H, Min, S, nS, precision, true, false);
                }
                catch
                {
                    throw ADP.TraceException(new DB2FormatException());
                }

                return db2timestamp;
            }
            finally
            {
                // The finally block writes the exit trace on every return and every throw.
                if (trace)
                    DB2Trace.PDExit(DB2Trace.IFX_IDS_DB2DATETIME_PARSE3, 0, IFX_ScopeID);
            }
        }

        /// <summary>
        /// Converts a string *timestamp* representation to DB2DateTime type.
        /// </summary>
        /// <param name="szTimestamp"> A timestamp representation in the form 
        /// yyyy-MM-dd-HH.mm.ss.ffffff for SQL_TYPE_TIMESTAMP and 
        /// yyyy-MM-dd-HH.mm.ss.ffffff, fractional seconds is to 6 decimal places</param>
        /// <returns></returns>
        public static DB2DateTime Parse(String szTimestamp)
        {
            // Parses with six fraction digits.
            return Parse(szTimestamp, 6);
        }

        ///<Summary>
        /// Class Constructors
        ///</Summary>        

        /// <summary>
        /// Constructs a new instance of a DB2DateTime structure to represent a 
        /// specified year, month, day, hour, minute, second, fraction of a second.
        /// </summary>        
        /// <param name="year">Year number in the Gregorian calendar.Valid, 1-9999</param>
        /// <param name="month">Month number in the Gregorian calendar. Valid, 1-12</param>
        /// <param name="day">Day number in the Gregorian calendar.Valid, 1 <= day <= days of month</param>
        /// <param name="hour">Hour (0 through 23), Valid 0 to 24, Hour 24,must be with 
        /// min,sec and millisec (if 24).The DB2DateTime will given max as combination of 2008-12-31-23.59.59.99999
        /// and day,month,year plus 1[2006-07-18-24.00.00.00000]</param>
        /// <param name="minute">Number of minutes after the hour, Valid, 0-59</param>
        /// <param name="second">Number of seconds after the minute, Valid, 0-59</param>
        /// <param name="microsecond">Number of microsecond after the second, 0-999999.</param>		
        public DB2DateTime(int year, int month, int day, int hour, int minute, int second, int microsecond)
            : this(year, month, day, hour, minute, second, microsecond, 6, true, false)
        {
        }

        /// <summary>
        /// Constructs a new instance of a DB2DateTime structure to represent a 
        /// specified year, month, day, hour, minute, second, fraction of a second.
        /// </summary>        
        /// <param name="year">Year number in the Gregorian calendar.Valid, 1-9999</param>
        /// <param name="month">Month number in the Gregorian calendar. Valid, 1-12</param>
        /// <param name="day">Day number in the Gregorian calendar.Valid, 1 <= day <= days of month</param>
        /// <param name="hour">Hour (0 through 23), Valid 0 to 24, Hour 24,must be with 
        /// min,sec and millisec (if 24).The DB2DateTime will given max as combination of 2008-12-31-23.59.59.99999
        /// and day,month,year plus 1[2006-07-18-24.00.00.00000]</param> 
        /// <param name="minute">Number of minutes after the hour, Valid, 0-59</param>
        /// <param name="second">Number of seconds after the minute, Valid, 0-59</param>
        /// <param name="fraction">Fraction value of timestamp, valid values, 1-999999999999.</param>
        /// <param name="precision">Precision value</param>
        /// <param name="bTException">Throws Exception or not.</param>
        /// <param name="WithTruncate">Truncate will be happened or not</param>
        internal DB2DateTime(int year, int month, int day, int hour, int minute, int second, long fraction, int precision, bool bTException, bool WithTruncate)
        {
            if (year < 1 || year > 9999)
                throw new ArgumentOutOfRangeException();
            if (month < 1 || month > 12)
                throw new ArgumentOutOfRangeException();
            // Day is only bounded by 31 here. The limit for the month is enforced by the DateTime
            // constructor below.
            if (day < 1 || day > 31)
                throw new ArgumentOutOfRangeException();
            // Hour 24 passes this check but is kept only in the midnight case below.
            if (hour < 0 || hour > 24)
                throw new ArgumentOutOfRangeException();
            if (minute < 0 || minute > 59)
                throw new ArgumentOutOfRangeException();
            if (second < 0 || second > 59)
                throw new ArgumentOutOfRangeException();
            if (fraction < 0 || fraction > 999999999999)
                throw new ArgumentOutOfRangeException();
            if (precision < 0 || precision > 12)
                throw new ArgumentOutOfRangeException();
            // The fraction counts units of the given precision, so it may have at most precision
            // digits: at precision 3, 999 is allowed and 1234 is not. Leading zeros are implied,
            // so 5 at precision 6 means 0.000005 s. The digit check is skipped at precision 0.
            if (precision > 0 && fraction.ToString().Length > precision)
                throw new ArgumentOutOfRangeException();

            this.startTU = DB2TimeUnit.Year;
            this.endTU = DB2TimeUnit.Fraction5;
            this.m_precision = precision;
            this.m_fraction = "0";
            this.m_InvalidData = false;
            this.m_isTimeStamp = true;
            this.m_notNull = true;
            this.m_bWithTruncate = WithTruncate;
            String fmt = "D" + precision;
            // Hour 24 is kept only as exactly 24:00:00 with a zero fraction. The DateTime part is
            // then midnight at the start of the same date, not the next day, and the text is
            // cached in m_value because DateTime cannot hold or format hour 24. Any other time
            // with hour 24 reaches the DateTime constructor below and fails there.
            if (hour == 24 && minute == 0 && second == 0 && fraction == 0)
            {
                this.m_is24hrFormat = true;
                // Example: 2006, 7, 18, 24, 0, 0, 0 at precision 6 gives
                // "2006-07-18-24.00.00.000000".
                String Literal_Format = "{0:D4}-{1:D2}-{2:D2}-{3:D2}.{4:D2}.{5:D2}.{6:D" + precision + "}";
                this.m_value = String.Format(Literal_Format, year, month, day, hour, minute, second, fraction);
                this.m_dtvalue_ = new DateTime(year, month, day);
                this.m_fraction = fraction.ToString(fmt);
                return;
            }
            this.m_is24hrFormat = false;
            try
            {
                this.m_dtvalue_ = new DateTime(year, month, day, hour, minute, second);
            }
            catch (Exception Ex)
            {
                // With bTException false, an impossible date does not throw. m_InvalidData is set,
                // and m_dtvalue then throws DB2FormatException on every later read. The instance
                // still reports IsNull as false.
                if (bTException)
                {
                    throw Ex;
                }
                else
                {
                    this.m_dtvalue_ = DateTime.MaxValue;
                    this.m_InvalidData = true;
                    this.m_value = null;
                    this.m_fraction = "0";
                    this.m_precision = 0;
                    this.m_bWithTruncate = false;
                    return;
                }
            }
            // DateTime counts ticks of 100 ns, which is seven fractional digits, so the fraction
            // is rescaled to seven digits. At precision 3, fraction 5 becomes 5 * 10^4 = 50000
            // ticks, which is 5 ms. At precision 12, fraction 123456789012 becomes 123456789012 /
            // 10^5 = 1234567 ticks, and the last five digits are dropped. Those digits survive
            // only in m_fraction.
            int Ticks = 0;
            if (precision > 7)
            {
                int Len = precision - 7;
                Ticks = (int)(fraction / tsPOW[Len]);
            }
            else
            {
                int Len = 7 - precision;
                Ticks = (int)(fraction * tsPOW[Len]);
            }
            this.m_fraction = fraction.ToString(fmt);
            this.m_dtvalue_ = this.m_dtvalue_.AddTicks(Ticks);
            this.m_value = null;
        }

        /// <summary>
        /// Constructs a new instance of a DB2DateTime structure to represent a 
        /// specified year, month, day, hour, minute, second, fraction of a second.
        /// </summary>        
        /// <param name="year">Year number in the Gregorian calendar.Valid, 1-9999</param>
        /// <param name="month">Month number in the Gregorian calendar. Valid, 1-12</param>
        /// <param name="day">Day number in the Gregorian calendar.Valid, 1 <= day <= days of month</param>
        /// <param name="hour">Hour (0 through 23), Valid 0 to 24, Hour 24,must be with 
        /// min,sec and millisec (if 24).The DB2DateTime will given max as combination of 2008-12-31-23.59.59.99999
        /// and day,month,year plus 1[2006-07-18-24.00.00.00000]</param>
        /// <param name="minute">Number of minutes after the hour, Valid, 0-59</param>
        /// <param name="second">Number of seconds after the minute, Valid, 0-59</param>
        /// <param name="picosecond">Number of picosecond after the second, Valid, 0 - 999999999999.</param>
        public DB2DateTime(int year, int month, int day, int hour, int minute, int second, long picosecond)
            : this(year, month, day, hour, minute, second, picosecond, 12, false, false)
        {

        }

        /// <summary>
        /// Constructs a new instance of a DB2DateTime structure to represent a 
        /// specified year, month, day, hour, minute, second, fraction of a second.
        /// </summary>        
        /// <param name="year">Year number in the Gregorian calendar.Valid, 1-9999</param>
        /// <param name="month">Month number in the Gregorian calendar. Valid, 1-12</param>
        /// <param name="day">Day number in the Gregorian calendar.Valid, 1 <= day <= days of month</param>
        /// <param name="hour">Hour (0 through 23), Valid 0 to 24, Hour 24,must be with 
        /// min,sec and millisec (if 24).The DB2DateTime will given max as combination of 2008-12-31-23.59.59.99999
        /// and day,month,year plus 1[2006-07-18-24.00.00.00000]</param>
        /// <param name="minute">Number of minutes after the hour, Valid, 0-59</param>
        /// <param name="second">Number of seconds after the minute, Valid, 0-59</param>
        /// <param name="picosecond">Number of picosecond after the second, Valid, 0 - 999999999999.</param>
        /// <param name="precision">Valid precision for the picosecond value</param>
        public DB2DateTime(int year, int month, int day, int hour, int minute, int second, long picosecond, int precision)
        {
            if (picosecond < 0 || picosecond > 999999999999)
                throw new ArgumentOutOfRangeException();
            // The picosecond argument is always on a twelve-digit scale and must have no non-zero
            // digits below the requested precision. At precision 6, 123456000000 gives fraction
            // 123456, while 123456000001 throws ArgumentOutOfRangeException. A precision outside 0
            // to 12 indexes tsPOW out of range and throws IndexOutOfRangeException.
            long Remainder = (picosecond % (tsPOW[12 - precision]));

            if (Remainder == 0)
            {
                long fraction = picosecond / (tsPOW[12 - precision]);
                // This passes bTException false, so an impossible date such as February 30 does
                // not throw here. It yields an instance marked invalid instead.
                this = new DB2DateTime(year, month, day, hour, minute, second, fraction, precision, false, false);
            }
            else
                throw new ArgumentOutOfRangeException();
        }

        ///<summary>
        ///Creates a new DB2DateTime which represents a supplied DateTime object
        ///</summary>
        ///<param name="dtvalue">DateTime object which needs to be reprsented as a DB2DateTime object</param>        
        public DB2DateTime(DateTime dtvalue)
            : this(dtvalue, 6)
        {
        }

        /// <summary>
        /// tempDateTime is rebuilt from the fields, so the Kind of dtvalue is not kept; the result
        /// has Kind Unspecified.
        /// </summary>
        public DB2DateTime(DateTime dtvalue, int precision)
        {
            bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            UInt64 IFX_ScopeID = 0;

            if (trace)
                DB2Trace.PDEntry2(DB2Trace.IFX_IDS_DB2DATETIME_ENTRY, 6u, 0, dtvalue,
                                        13u, 0, precision);

            // This check comes before any tsPOW indexing that depends on precision.
            if ((precision < 0) || (precision > 12))
                throw new ArgumentOutOfRangeException();

            this.startTU = DB2TimeUnit.Year;
            this.endTU = DB2TimeUnit.Fraction5;
            this.m_InvalidData = false;
            this.m_isTimeStamp = true;
            this.m_is24hrFormat = false;
            this.m_dtvalue_ = dtvalue;
            this.m_value = null;
            this.m_notNull = true;
            this.m_precision = precision;
            this.m_fraction = "";
            this.m_bWithTruncate = false;

            // Create a datetime out of yr|mnth|day|hr|min|sec
            DateTime tempDateTime = new DateTime(dtvalue.Year, dtvalue.Month,
                                     dtvalue.Day, dtvalue.Hour,
                                     dtvalue.Minute, dtvalue.Second);
            // Whole seconds are multiples of 10^7 ticks, so this remainder is the sub-second part,
            // 0 to 9999999. tempDateTime holds everything above it.
            long Ticks = dtvalue.Ticks % tsPOW[7];
            long Ticks_ = Ticks;
            // At precision 7 or more, the tick count is padded with zeros to precision digits:
            // 1234567 ticks at precision 9 gives 123456700. Below 7, the low digits are cut from
            // both the stored ticks and the fraction: at precision 3, 1234567 ticks become 1230000
            // ticks and fraction 123. Precision 0 keeps whole seconds only.
            if (precision >= 7)
                Ticks_ = (Ticks * tsPOW[precision - 7]);
            else if (precision < 7)
            {
                long ticks_ = Ticks % tsPOW[7 - precision];
                Ticks -= ticks_;
                Ticks_ = Ticks / tsPOW[7 - precision];
            }

            // The stored ticks are the truncated ones, so the DateTime and m_fraction agree below
            // precision 7.
            this.m_dtvalue = tempDateTime.AddTicks(Ticks);
            // Zero-pads the fraction to precision digits.
            this.m_fraction = Ticks_.ToString("D" + precision.ToString());
            if (trace)
                DB2Trace.PDExit1(DB2Trace.IFX_IDS_DB2DATETIME_ENTRY, 0, IFX_ScopeID,
                                    6u, 0, m_value);
        }

        //*********************************************
        // Support routine for reference data types
        // This is an internal function for creating a DB2DateTime object
        // from a input buffer
        //*********************************************
        [System.Security.SecuritySafeCritical]
        unsafe internal DB2DateTime(
            Byte* pInputBuffer, DateTime dtvalue,
            bool timestamp
        )
        {
            this.startTU = DB2TimeUnit.Year;
            this.endTU = DB2TimeUnit.Fraction5;
            this.m_InvalidData = false;
            this.m_isTimeStamp = timestamp;
            this.m_is24hrFormat = false;
            this.m_dtvalue_ = dtvalue;
            this.m_value = null;
            this.m_precision = 6;
            this.m_fraction = "0";
            this.m_bWithTruncate = false;

            // Reads three ASCII digits at offsets 23 to 25 of the buffer, so a timestamp buffer
            // must hold at least 26 bytes. The bytes are not checked to be digits. The precision
            // is fixed at 6.
            if (timestamp)
            {
                long ticks = ((pInputBuffer[23] - '0') * 10000);
                ticks += ((pInputBuffer[24] - '0') * 1000);
                ticks += ((pInputBuffer[25] - '0') * 100);
                this.m_dtvalue_ = this.m_dtvalue_.AddTicks(ticks);

                String format = "D6";
                this.m_fraction = ticks.ToString(format);
            }
            this.m_notNull = true;
        }

        internal DateTime InternalDateTime
        {
            get
            {
                // Reads through m_dtvalue, so invalid data throws DB2FormatException here too.
                return this.m_dtvalue;
            }
        }
        
        /// <summary>
        ///  Gets the DateTime value of this DB2DateTime
        /// </summary>
        public DateTime Value
        {
            get
            {
                bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                UInt64 IFX_ScopeID = 0;
                if (trace)
                    DB2Trace.PDEntry(DB2Trace.IFX_IDS_DB2DATETIME_VALUE);
                // The checks run in this order: Null, then hour 24, then lost digits. Invalid data
                // throws DB2FormatException when m_dtvalue is read below.
                if (!m_notNull)
                {
                    if (trace)
                        DB2Trace.PDExit(DB2Trace.IFX_IDS_DB2DATETIME_VALUE, -1, IFX_ScopeID);

                    throw ADP.TraceException(new DB2NullValueException());
                }

                // DateTime has no hour 24, so an hour-24 value cannot be returned and throws
                // InvalidCastException.
                if (this.m_is24hrFormat)
                {
                    if (trace)
                        DB2Trace.PDExit(DB2Trace.IFX_IDS_DB2DATETIME_VALUE, -2, IFX_ScopeID);
                    throw ADP.TraceException(new InvalidCastException());
                }

                if (7 < this.m_precision)
                {
                    // DateTime cannot hold digits past the seventh. If any of them is non-zero,
                    // reading Value throws DB2TruncateException unless m_bWithTruncate is set, and
                    // every constructor shown here leaves it false. At precision 9, "123456789"
                    // leaves "89" and throws, while "123456700" passes.
                    if (int.Parse(this.m_fraction.Substring(7, this.m_fraction.Length - 7)) != 0)
                    {
                        if (!m_bWithTruncate)
                        {
                            if (trace)
                                DB2Trace.PDExit(DB2Trace.IFX_IDS_DB2DATETIME_VALUE, -3, IFX_ScopeID);
                            throw ADP.TraceException(new DB2TruncateException());
                        }
                    }
                }
                DateTime m_dateValue = this.m_dtvalue;
                if (trace)
                    DB2Trace.PDExit1(DB2Trace.IFX_IDS_DB2DATETIME_VALUE, 0, IFX_ScopeID, 6u, 0, m_dateValue);
                return m_dateValue;
            }

        }

        /// <summary>
        /// Returns true if the value was built with hour 24
        /// </summary>
        internal bool Is24hrFormat
        {
            get
            {
                return m_is24hrFormat;
            }
        }

        /// <summary>
        /// Returns true if data is not set
        /// </summary>
        public bool IsNull
        {
            get
            {
                bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                UInt64 IFX_ScopeID = 0;

                if (trace)
                    DB2Trace.PDEntry(DB2Trace.IFX_IDS_DB2DATETIME_ISNULL);

                if (trace)
                    DB2Trace.PDExit1(DB2Trace.IFX_IDS_DB2DATETIME_ISNULL, 0, IFX_ScopeID, 34u, 0, !m_notNull);
                return !m_notNull;
            }
        }

        internal string Fraction
        {
            get
            {
                return m_fraction;
            }
        }

        public int Precision
        {
            get
            {
                bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                UInt64 IFX_ScopeID = 0;
                if (trace)
                    DB2Trace.PDEntry(DB2Trace.IFX_IDS_DB2DATETIME_PRECISION);

                if (trace)
                    DB2Trace.PDExit1(DB2Trace.IFX_IDS_DB2DATETIME_PRECISION, 0, IFX_ScopeID, 13u, 0, m_precision);
                return m_precision;
            }
        }

        /// <summary>
        /// Every read of the date goes through here, so an instance built from an impossible date
        /// throws DB2FormatException on any property, comparison or conversion. Constructors write
        /// m_dtvalue_ directly.
        /// </summary>
        private DateTime m_dtvalue
        {
            get
            {
                if (m_InvalidData)
                    throw ADP.TraceException(new DB2FormatException());
                return m_dtvalue_;
            }
            set
            {
                m_dtvalue_ = value;
            }
        }

        ///<Summary>
        /// Conversion operators
        ///</Summary>   
        /// <summary>
        /// Converts a DB2DateTime to a DateTime 
        /// </summary>
        /// <param name="source">Object of type DB2DateTime</param>
        /// <returns>Returns a DateTime object</returns>
        public static explicit operator System.DateTime(DB2DateTime source)
        {
            bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            UInt64 ScopeID = 0;
            if (trace)
                DB2Trace.PDEntry1(DB2Trace.IFX_IDS_DB2DATETIME_DATETIME, 6u, 0, source);
            // Throws the same exceptions as Value, including DB2NullValueException for Null.
            DateTime retVal = source.Value;
            if (trace)
                DB2Trace.PDExit1(DB2Trace.IFX_IDS_DB2DATETIME_DATETIME, 0, ScopeID,
                                   6u, 0, retVal);

            return retVal;
        }

        /// <summary>
        /// Converts a DateTime to a DB2DateTime
        /// </summary>
        /// <param name="source">Object of type DateTime</param>
        /// <returns>Returns a DB2DateTime object</returns>
        public static implicit operator DB2DateTime(DateTime source)
        {
            bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            UInt64 ScopeID = 0;
            if (trace)
                DB2Trace.PDEntry1(DB2Trace.IFX_IDS_DB2DATETIME_DATETIME2, 6u, 0, source);
            // This goes through the precision-6 constructor, so ticks below one microsecond are
            // dropped: 1234567 sub-second ticks become 1234560.
            DB2DateTime retVal = (new DB2DateTime(source));

            if (trace)
                DB2Trace.PDExit1(DB2Trace.IFX_IDS_DB2DATETIME_DATETIME2, 0, ScopeID,
                                    6u, 0, retVal);

            return retVal;
        }

        /// <summary>
        /// Converts a DB2DateTime to DB2TimeStamp
        /// </summary>
        /// <param name="source">Object of type DB2DateTime</param>
        /// <returns>Returns a DB2TimeStamp object</returns>
        public static implicit operator DB2TimeStamp(DB2DateTime source)
        {
            bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            UInt64 ScopeID = 0;
            if (trace)
                DB2Trace.PDEntry1(DB2Trace.IFX_IDS_DB2DATETIME_DB2TIMESTAMP, 6u, 0, source);
            DB2TimeStamp retVal = DB2TimeStamp.Null;
            // Null maps to DB2TimeStamp.Null. Otherwise the value goes through Value, so hour-24
            // and truncation exceptions propagate.
            if (!source.IsNull)

                retVal = new DB2TimeStamp(source.Value);
            if (trace)
                DB2Trace.PDExit1(DB2Trace.IFX_IDS_DB2DATETIME_DB2TIMESTAMP, 0, ScopeID,
                                    6u, 0, retVal);

            return retVal;
        }

        /// <summary>
        /// Converts a DB2TimeStamp to a DB2DateTime
        /// </summary>
        /// <param name="source">Object of type DB2TimeStamp</param>
        /// <returns>Returns a DB2DateTime object</returns>
        public static implicit operator DB2DateTime(DB2TimeStamp source)
        {
            bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            UInt64 ScopeID = 0;
            if (trace)
                DB2Trace.PDEntry1(DB2Trace.IFX_IDS_DB2DATETIME_DB2TIMESTAMP2, 6u, 0, source);
            DB2DateTime retVal = DB2DateTime.Null;
            // The result always has precision 6, whatever the source held.
            if (!source.IsNull)
                retVal = new DB2DateTime(source.Value);
            if (trace)
                DB2Trace.PDExit1(DB2Trace.IFX_IDS_DB2DATETIME_DB2TIMESTAMP2, 0, ScopeID,
                                    6u, 0, retVal);

            return retVal;
        }

        ///<Summary>
        /// Instance Methods
        ///</Summary>   

        public override string ToString()
        {
            bool trace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            UInt64 IFX_ScopeID = 0;
            if (trace)
                DB2Trace.PDEntry(DB2Trace.IFX_IDS_DB2DATETIME_TOSTRING);
            string ret;
            if (!m_notNull)
            {
                ret = "Null";
            }
            else
            {
                if (m_value == null)
                {
                    // The text is cached only on the instance the call is made on. It uses a space
                    // and colons with five fraction digits whatever the precision, unlike the
                    // dash-and-dot layout. Hour-24 values already hold their text from the
                    // constructor.
                    m_value = this.m_dtvalue.ToString("yyyy-MM-dd HH:mm:ss.fffff");
                }
                ret = m_value;
            }

            if (trace)
                DB2Trace.PDExit1(DB2Trace.IFX_IDS_DB2DATETIME_TOSTRING, 0, IFX_ScopeID, 6u, 0, ret);
            return ret;
        }


        /// <summary>
        /// Constructs a new instance of a DB2DateTime structure 
        /// </summary>        
        /// <param name="ticks">Value is Number of ticks</param>
        public DB2DateTime(long ticks)
        {
            this.m_InvalidData = false;
            // DateTime throws ArgumentOutOfRangeException for ticks outside its range.
            DateTime dt = new DateTime(ticks);
            this.m_isTimeStamp = true;
            this.m_is24hrFormat = false;
            this.m_dtvalue_ = dt;
            this.m_value = null;
            this.m_notNull = true;
            this.startTU = DB2TimeUnit.Year;
            this.endTU = DB2TimeUnit.Fraction5;
            this.m_precision = 6;
            // Fraction returns null for values built here.
            this.m_fraction = null;
            this.m_bWithTruncate = false;
        }

        /// <summary>
        /// Constructs a new instance of a DB2DateTime structure to represent a 
        /// specified date. 
        /// </summary>        
        /// <param name="numUnits">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="unit">Valid values for the DB2TimeUnit which are Year, Month, Day, Hour, Minute, Second, Fraction</param>
        public DB2DateTime(Int32 numUnits, DB2TimeUnit unit)
        {
            this.m_InvalidData = false;
            // A single fraction unit starts and ends in the fraction range, and plain Fraction is
            // widened to end at Fraction3. This relies on every fraction unit ordering at or after
            // Fraction in the enum.
            this.startTU = this.endTU = unit;

            if (unit >= DB2TimeUnit.Fraction)
            {
                this.startTU = DB2TimeUnit.Fraction;
                if (unit == DB2TimeUnit.Fraction)
                    this.endTU = DB2TimeUnit.Fraction3;
            }
            DB2DateTimeQualifier.Validate(DB2TimeUnit.Year, DB2TimeUnit.Fraction5, startTU, endTU);
            this.m_isTimeStamp = true;
            this.m_is24hrFormat = false;
            this.m_value = null;
            this.m_notNull = true;
            // Fields outside the unit range keep CreateDateTime's defaults: year 1200, January 1,
            // 00:00:00.
            this.m_dtvalue_ = DB2DateTime.CreateDateTime(startTU, endTU, new object[] { numUnits });
            this.m_precision = 6;
            this.m_fraction = null;
            this.m_bWithTruncate = false;
        }

        /// <summary>
        /// Constructs a new instance of a DB2DateTime structure to represent a 
        /// specified date. 
        /// </summary>
        /// <param name="numUnits1">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits2">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="end">Valid values for the DB2TimeUnit which are Year, Month, Day, Hour, Minute, Second, Fraction</param>
        public DB2DateTime(Int32 numUnits1, Int32 numUnits2, DB2TimeUnit end)
        {
            this.m_InvalidData = false;
            // Plain Fraction as the end unit is widened to Fraction3 before the start unit is
            // derived.
            this.endTU = end;
            if (end == DB2TimeUnit.Fraction)
                this.endTU = DB2TimeUnit.Fraction3;
            // The start unit is derived from the end unit and the number of values. The values are
            // then taken in order from start to end.
            this.startTU = DB2DateTimeQualifier.ValidateEndTUDetermineStartTU(DB2TimeUnit.Year, DB2TimeUnit.Fraction5, 2, this.endTU);
            this.m_isTimeStamp = true;
            this.m_is24hrFormat = false;
            this.m_value = null;
            this.m_notNull = true;
            this.m_dtvalue_ = DB2DateTime.CreateDateTime(startTU, endTU, new object[] { numUnits1, numUnits2 });
            this.m_precision = 6;
            this.m_fraction = null;
            this.m_bWithTruncate = false;
        }

        /// <summary>
        /// Constructs a new instance of a DB2DateTime structure to represent a 
        /// specified date. 
        /// </summary>        
        /// <param name="numUnits1">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits2">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits3">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="end">Valid values for the DB2TimeUnit which are Year, Month, Day, Hour, Minute, Second, Fraction</param>	
        public DB2DateTime(Int32 numUnits1, Int32 numUnits2, Int32 numUnits3, DB2TimeUnit end)
        {
            this.m_InvalidData = false;
            this.endTU = end;
            if (end == DB2TimeUnit.Fraction)
                this.endTU = DB2TimeUnit.Fraction3;
            this.startTU = DB2DateTimeQualifier.ValidateEndTUDetermineStartTU(DB2TimeUnit.Year, DB2TimeUnit.Fraction5, 3, this.endTU);
            this.m_isTimeStamp = true;
            this.m_is24hrFormat = false;
            this.m_value = null;
            this.m_notNull = true;
            this.m_dtvalue_ = DB2DateTime.CreateDateTime(startTU, endTU, new object[] { numUnits1, numUnits2, numUnits3 });
            this.m_precision = 6;
            this.m_fraction = null;
            this.m_bWithTruncate = false;
        }

        /// <summary>
        /// Constructs a new instance of a DB2DateTime structure to represent a 
        /// specified date. 
        /// </summary>        
        /// <param name="numUnits1">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits2">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits3">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits4">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="end">Valid values for the DB2TimeUnit which are Year, Month, Day, Hour, Minute, Second, Fraction</param>
        public DB2DateTime(Int32 numUnits1, Int32 numUnits2, Int32 numUnits3, Int32 numUnits4,
                        DB2TimeUnit end)
        {
            this.m_InvalidData = false;
            this.endTU = end;
            if (end == DB2TimeUnit.Fraction)
                this.endTU = DB2TimeUnit.Fraction3;
            this.startTU = DB2DateTimeQualifier.ValidateEndTUDetermineStartTU(DB2TimeUnit.Year, DB2TimeUnit.Fraction5, 4, this.endTU);
            this.m_isTimeStamp = true;
            this.m_is24hrFormat = false;
            this.m_value = null;
            this.m_notNull = true;
            this.m_dtvalue_ = DB2DateTime.CreateDateTime(startTU, endTU, new object[] { numUnits1, numUnits2, numUnits3, numUnits4 });
            this.m_precision = 6;
            this.m_fraction = null;
            this.m_bWithTruncate = false;
        }


        /// <summary>
        /// Constructs a new instance of a DB2DateTime structure to represent a 
        /// specified date. 
        /// </summary>        
        /// <param name="numUnits1">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits2">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits3">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits4">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits5">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="end">Valid values for the DB2TimeUnit which are Year, Month, Day, Hour, Minute, Second, Fraction</param>
        public DB2DateTime(Int32 numUnits1, Int32 numUnits2, Int32 numUnits3, Int32 numUnits4,
                        Int32 numUnits5, DB2TimeUnit end)
        {
            this.m_InvalidData = false;
            this.endTU = end;
            if (end == DB2TimeUnit.Fraction)
                this.endTU = DB2TimeUnit.Fraction3;
            this.startTU = DB2DateTimeQualifier.ValidateEndTUDetermineStartTU(DB2TimeUnit.Year, DB2TimeUnit.Fraction5, 5, this.endTU);
            this.m_isTimeStamp = true;
            this.m_is24hrFormat = false;
            this.m_value = null;
            this.m_notNull = true;
            this.m_dtvalue_ = DB2DateTime.CreateDateTime(startTU, endTU, new object[] { numUnits1, numUnits2, numUnits3, numUnits4, numUnits5 });
            this.m_precision = 6;
            this.m_fraction = null;
            this.m_bWithTruncate = false;
        }

        /// <summary>
        ///	Constructs a new instance of a DB2DateTime structure to represent a 
        /// specified date. 
        /// </summary>        
        /// <param name="numUnits1">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits2">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits3">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits4">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits5">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits6">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="end">Valid values for the DB2TimeUnit which are Year, Month, Day, Hour, Minute, Second, Fraction</param>		
        public DB2DateTime(Int32 numUnits1, Int32 numUnits2, Int32 numUnits3, Int32 numUnits4,
                        Int32 numUnits5, Int32 numUnits6, DB2TimeUnit end)
        {
            this.m_InvalidData = false;
            this.endTU = end;
            if (end == DB2TimeUnit.Fraction)
                this.endTU = DB2TimeUnit.Fraction3;
            this.startTU = DB2DateTimeQualifier.ValidateEndTUDetermineStartTU(DB2TimeUnit.Year, DB2TimeUnit.Fraction5, 6, this.endTU);
            this.m_isTimeStamp = true;
            this.m_is24hrFormat = false;
            this.m_value = null;
            this.m_notNull = true;
            this.m_dtvalue_ = DB2DateTime.CreateDateTime(startTU, endTU,
                                        new object[] { numUnits1, numUnits2, numUnits3, numUnits4, numUnits5, numUnits6 });
            this.m_precision = 6;
            this.m_fraction = null;
            this.m_bWithTruncate = false;
        }

        /// <summary>
        ///	Constructs a new instance of a DB2DateTime structure to represent a 
        /// specified date. 
        /// </summary>
        /// <param name="numUnits1">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits2">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits3">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits4">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits5">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits6">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="numUnits7">value can be year, month, day, hour, min, sec or fraction</param>
        /// <param name="end">Valid values for the DB2TimeUnit which are Year, Month, Day, Hour, Minute, Second, Fraction</param>		
        public DB2DateTime(Int32 numUnits1, Int32 numUnits2, Int32 numUnits3, Int32 numUnits4,
                        Int32 numUnits5, Int32 numUnits6, Int32 numUnits7, DB2TimeUnit end)
        {
            this.m_InvalidData = false;
            this.endTU = end;
            if (end == DB2TimeUnit.Fraction)
                this.endTU = DB2TimeUnit.Fraction3;
            this.startTU = DB2DateTimeQualifier.ValidateEndTUDetermineStartTU(DB2TimeUnit.Year, DB2TimeUnit.Fraction5, 7, this.endTU);
            this.m_isTimeStamp = true;
            this.m_is24hrFormat = false;
            this.m_value = null;
            this.m_notNull = true;
            this.m_dtvalue_ = DB2DateTime.CreateDateTime(startTU, endTU,
                                        new object[] { numUnits1, numUnits2, numUnits3, numUnits4, numUnits5, numUnits6, numUnits7 });
            this.m_precision = 6;
            this.m_fraction = null;
            this.m_bWithTruncate = false;
        }

        ///<Summary>
        /// Instance and Static Methods
        ///</Summary>

        /// <summary>
        /// Gets the date component of this DB2DateTime without Hour part
        /// </summary>
        public DB2DateTime Date
        {
            get
            {
                if (!m_notNull) throw new System.InvalidOperationException();
                // Rebuilds the value from year, month and day with a Day end unit, so the time
                // becomes midnight and the precision 6.
                DB2DateTime date = new DB2DateTime(m_dtvalue.Year, m_dtvalue.Month, m_dtvalue.Day,
                                                    DB2TimeUnit.Day);
                return date;
            }
        }

        /// <summary>
        /// Returns the day component of this DB2DateTime
        /// </summary>
        public Int32 Day
        {
            get
            {
                if (!m_notNull) throw new System.InvalidOperationException();
                return m_dtvalue.Day;
            }
        }

        /// <summary>
        /// Returns the end time component of this DB2DateTime instance
        /// </summary>
        public DB2TimeUnit EndTimeUnit
        {
            get
            {
                if (!m_notNull) throw new System.InvalidOperationException();
                return endTU;
            }
        }

        /// <summary>
        /// Returns the hour component(in 24Hr format) of this DB2DateTime
        /// </summary>
        public Int32 Hour
        {
            get
            {
                if (!m_notNull) throw new System.InvalidOperationException();
                // For an hour-24 value this returns 0, since the stored DateTime is midnight of
                // the same date.
                return m_dtvalue.Hour;
            }
        }

        /// <summary>
        /// Returns the milliseconds component of this DB2DateTime
        /// </summary>
        public Int32 Millisecond
        {
            get
            {
                if (!m_notNull) throw new System.InvalidOperationException();
                // Digits below the millisecond are not reflected here.
                return m_dtvalue.Millisecond;
            }
        }

        /// <summary>
        /// Returns the minutes component of this DB2DateTime
        /// </summary>
        public Int32 Minute
        {
            get
            {
                if (!m_notNull) throw new System.InvalidOperationException();
                return m_dtvalue.Minute;
            }
        }

        /// <summary>
        /// Returns the month component of this DB2DateTime
        /// </summary>
        public Int32 Month
        {
            get
            {
                if (!m_notNull) throw new System.InvalidOperationException();
                return m_dtvalue.Month;
            }
        }

        /// <summary>
        /// Returns a new DB2DateTime representing current date and time on machine
        /// </summary>
        public static DB2DateTime Now
        {
            get
            {
                // Local machine time at precision 6, so ticks below one microsecond are dropped.
                DB2DateTime Now = new DB2DateTime(DateTime.Now);
                return Now;
            }
        }

        /// <summary>
        /// Returns the seconds component of this DB2DateTime
        /// </summary>
        public Int32 Second
        {
            get
            {
                if (!m_notNull) throw new System.InvalidOperationException();
                return m_dtvalue.Second;
            }
        }

        /// <summary>
        /// Returns the start time component of this DB2DateTime instance
        /// </summary>
        public DB2TimeUnit StartTimeUnit
        {
            get
            {
                if (!m_notNull) throw new System.InvalidOperationException();
                return startTU;
            }
        }

        /// <summary>
        /// Returns the ticks component of this DB2DateTime instance
        /// </summary>
        public long Ticks
        {
            get
            {
                if (!m_notNull) throw new System.InvalidOperationException();
                return m_dtvalue.Ticks;
            }
        }

        /// <summary>
        /// Returns a new DB2DateTime representing current date and *midnight time* on machine
        /// </summary>
        public static DB2DateTime Today
        {
            get
            {
                DateTime Now = DateTime.Today;
                // DateTime.Today is already midnight. Only the year, month and day are passed on.
                DB2DateTime Today = new DB2DateTime(Now.Year, Now.Month, Now.Day, DB2TimeUnit.Day);
                return Today;
            }
        }

        /// <summary>
        /// Returns the year comonent of this DB2DateTime
        /// </summary>
        public Int32 Year
        {
            get
            {
                if (!m_notNull) throw new System.InvalidOperationException();
                return m_dtvalue.Year;
            }
        }

        /// <summary>
        /// Adds the specified number of days to the DB2DateTime and returns the
        /// new DB2DateTime object.
        /// </summary>
        /// <param name="days">Day amount to be added</param>
        /// <returns>Returns a DB2DateTime which is the sum of this and the supplied day amount</returns>
        public DB2DateTime AddDays(double days)
        {
            if (!m_notNull) throw new System.InvalidOperationException();
            // Each Add result is rebuilt through the precision-6 DateTime constructor. The
            // original precision, digits past the seventh and the hour-24 flag are not carried
            // over, and an hour-24 value adds from midnight of its own date. DateTime throws
            // ArgumentOutOfRangeException when the sum leaves its range.
            DB2DateTime retDT = new DB2DateTime(m_dtvalue.AddDays(days));
            return retDT;
        }

        /// <summary>
        /// Adds the specified number of hours to the DB2DateTime and returns the
        /// new DB2DateTime object.
        /// </summary>
        /// <param name="hours">Hour amount to be added</param>
        /// <returns>Returns a DB2DateTime which is the sum of this and the 
        /// supplied hour amount</returns>
        public DB2DateTime AddHours(double hours)
        {
            if (!m_notNull) throw new System.InvalidOperationException();
            DB2DateTime retDT = new DB2DateTime(m_dtvalue.AddHours(hours));
            return retDT;
        }

        /// <summary>
        /// Adds the specified number of milliseconds to the DB2DateTime and 
        /// returns the new DB2DateTime object.
        /// </summary>
        /// <param name="milliseconds">Millisecond amount to be added</param>
        /// <returns>Returns a DB2DateTime which is the sum of this and the 
        /// supplied millisecond amount</returns>
        public DB2DateTime AddMilliseconds(double milliseconds)
        {
            if (!m_notNull) throw new System.InvalidOperationException();
            DB2DateTime retDT = new DB2DateTime(m_dtvalue.AddMilliseconds(milliseconds));
            return retDT;
        }

        /// <summary>
        /// Adds the specified number of minutes to the DB2DateTime and returns the
        /// new DB2DateTime object.
        /// </summary>
        /// <param name="minutes">Minute amount to be added</param>
        /// <returns>Returns a DB2DateTime which is the sum of this and the 
        /// supplied minute amount</returns>
        public DB2DateTime AddMinutes(double minutes)
        {
            if (!m_notNull) throw new System.InvalidOperationException();
            DB2DateTime retDT = new DB2DateTime(m_dtvalue.AddMinutes(minutes));
            return retDT;
        }

        /// <summary>
        /// Adds the specified number of months to the DB2DateTime and returns the
        /// new DB2DateTime object.
        /// </summary>
        /// <param name="months">Month amount to be added</param>
        /// <returns>Returns a DB2DateTime which is the sum of this and the 
        /// supplied month amount</returns>
        public DB2DateTime AddMonths(Int32 months)
        {
            if (!m_notNull) throw new System.InvalidOperationException();
            // DateTime.AddMonths clamps the day to the end of the target month.
            DB2DateTime retDT = new DB2DateTime(m_dtvalue.AddMonths(months));
            return retDT;
        }

        /// <summary>
        /// Adds the specified number of seconds to the DB2DateTime and returns the
        /// new DB2DateTime object.
        /// </summary>
        /// <param name="seconds">Second amount to be added</param>
        /// <returns>Returns a DB2DateTime which is the sum of this and the 
        /// supplied second amount</returns>
        public DB2DateTime AddSeconds(double seconds)
        {
            if (!m_notNull) throw new System.InvalidOperationException();
            DB2DateTime retDT = new DB2DateTime(m_dtvalue.AddSeconds(seconds));
            return retDT;
        }

        /// <summary>
        /// Adds the specified number of ticks to the DB2DateTime and returns the
        /// new DB2DateTime object.
        /// </summary>
        /// <param name="ticks">Ticks amount to be added</param>
        /// <returns>Returns a DB2DateTime which is the sum of this and the 
        /// supplied tick amount</returns>
        public DB2DateTime AddTicks(long ticks)
        {
            if (!m_notNull) throw new System.InvalidOperationException();
            DB2DateTime retDT = new DB2DateTime(m_dtvalue.AddTicks(ticks));
            return retDT;
        }

        /// <summary>
        /// Adds the specified number of years to the DB2DateTime and returns the
        /// new DB2DateTime object.
        /// </summary>
        /// <param name="years">Years amount to be added</param>
        /// <returns>Returns a DB2DateTime which is the sum of this and the 
        /// supplied year amount</returns>
        public DB2DateTime AddYears(Int32 years)
        {
            if (!m_notNull) throw new System.InvalidOperationException();
            DB2DateTime retDT = new DB2DateTime(m_dtvalue.AddYears(years));
            return retDT;
        }

        /// <summary>
        /// Compares two DB2DateTime objects and returns whether the first is greater than, 
        /// less than or equal to the second
        /// </summary>
        /// <param name="ifxDT1">First DB2DateTime object which is being compared to the second</param>
        /// <param name="ifxDT2">Second DB2DateTime being compared to the first</param>
        /// <returns>A -1, 0 or 1 value depending on whether first instance is less, 
        /// equal or greater to the second</returns>
        public static int Compare(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
        {
            int retVal = internalCompare(ifxDT1, ifxDT2);
            return retVal;
        }

        ///<Summary>
        ///IComparable
        ///</Summary>   
        /// <summary>
        /// Implements the IComarable interface method and returns whether this (DB2DateTime) instance
        /// is greater than, less than or equal to the one passed as an object.
        /// </summary>
        /// <param name="obj">An object against which this DB2DateTime is being compared</param>
        /// <returns> A -1, 0 or 1 value depending on whether this DB2DateTime is less, 
        /// equal or greater than the object passed</returns>
        public int CompareTo(object obj)
        {
            //Check for type
            if (obj.GetType() != typeof(DB2DateTime))
                throw new System.ArgumentException();
            // Reached only for a boxed DB2DateTime. A null obj fails in the GetType call above
            // with NullReferenceException, and any other type throws ArgumentException.
            int retVal = internalCompare(this, ((DB2DateTime)obj));
            return retVal;
        }

        /// <summary>
        /// Returns number of days in a given month for a year
        /// </summary>
        /// <param name="year">Year for which the number of days need to be determined</param>
        /// <param name="month">Month for which the number of days need to be determined</param>
        /// <returns>Number of days in a month for the year supplied</returns>
        public static Int32 DaysInMonth(Int32 year, Int32 month)
        {
            // DateTime.DaysInMonth throws ArgumentOutOfRangeException for a month outside 1 to 12
            // or a year outside 1 to 9999.
            int daysInMonth = DateTime.DaysInMonth(year, month);
            return daysInMonth;
        }

        /// <summary>
        /// Overriden Equals function of the Object
        /// </summary>
        /// <param name="obj">An object against which this DB2DateTime is being compared</param>
        /// <returns>Returns true or false to indicate whether this DB2DateTime is equal to 
        /// the the object passed</returns>
        public override bool Equals(object obj)
        {
            int compareResult;
            bool ret = false;
            // A null reference or any other type is unequal and never throws.
            if (obj == null || (typeof(DB2DateTime) != obj.GetType()))
            {
                ret = false;
            }
            else
            {
                compareResult = internalCompare(this, ((DB2DateTime)obj));

                ret = ((compareResult == 0) ? true : false);
            }
            return ret;
        }

        /// <summary>
        /// This function determines if two DB2DateTime instance have the same value
        /// </summary>
        /// <param name="ifxDT1">First instance of a DB2DateTime to be compared</param>
        /// <param name="ifxDT2">Second instance of a DB2DateTime to be compared</param>
        /// <returns>Returns true if both the instances are equal else false</returns>
        public static bool Equals(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
        {
            int compareResult = internalCompare(ifxDT1, ifxDT2);
            bool ret = ((compareResult == 0) ? true : false);
            return ret;
        }

        /// <summary>
        /// This function determines if the first DB2DateTime is greater than the second
        /// </summary>
        /// <param name="ifxDT1">First instance of a DB2DateTime to be compared</param>
        /// <param name="ifxDT2">Second instance of a DB2DateTime to be compared</param>
        /// <returns>Returns true if first instance is greater than the second else false </returns>
        public static bool GreaterThan(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
        {
            bool retVal = false;
            int compareResult = internalCompare(ifxDT1, ifxDT2);
            // These tests match exact results of internalCompare, so they assume it yields only
            // -1, 0 or 1.
            retVal = (compareResult == 1 ? true : false);
            return retVal;
        }

        /// <summary>
        /// This function determines whether the first DB2DateTime is greater than or 
        /// equal to the second
        /// </summary>
        /// <param name="ifxDT1">First instance of a DB2DateTime to be compared</param>
        /// <param name="ifxDT2">Second instance of a DB2DateTime to be compared</param>
        /// <returns>Returns true if the first instance is greater than or equal to 
        /// the second else false</returns>
        public static bool GreaterThanOrEqual(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
        {
            bool retVal = false;
            int compareResult = internalCompare(ifxDT1, ifxDT2);
            retVal = (compareResult == -1 ? false : true);
            return retVal;
        }

        /// <summary>
        /// This function determines whether the first DB2DateTime is less than the second
        /// </summary>
        /// <param name="ifxDT1">First instance of a DB2DateTime to be compared</param>
        /// <param name="ifxDT2">Second instance of a DB2DateTime to be compared</param>
        /// <returns>Returns true if the first instance is less than the second else false</returns>
        public static bool LessThan(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
        {
            bool retVal = false;
            int compareResult = internalCompare(ifxDT1, ifxDT2);
            retVal = (compareResult == -1 ? true : false);
            return retVal;
        }

        /// <summary>
        /// This function determines whether the first DB2DateTime is less than or 
        /// equal to the second
        /// </summary>
        /// <param name="ifxDT1">First instance of a DB2DateTime to be compared</param>
        /// <param name="ifxDT2">Second instance of a DB2DateTime to be compared</param>
        /// <returns>Returns true if the first instance is less than or equal to 
        /// the second else false</returns>
        public static bool LessThanOrEqual(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
        {
            bool retVal = false;
            int compareResult = internalCompare(ifxDT1, ifxDT2);
            retVal = (compareResult == 1 ? false : true);
            return retVal;
        }

        /// <summary>
        /// This function determines whether the first DB2DateTime is not equal to the second
        /// </summary>
        /// <param name="ifxDT1">First instance of a DB2DateTime to be compared</param>
        /// <param name="ifxDT2">Second instance of a DB2DateTime to be compared</param>
        /// <returns>Returns true if the first instance is not equal to that of second else false</returns>
        public static bool NotEquals(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
        {
            bool retVal = false;
            int compareResult = internalCompare(ifxDT1, ifxDT2);
            retVal = ((compareResult == 0) ? false : true);
            return retVal;
        }

        /// <summary>
        /// Override for GetHashCode
        /// </summary>
        /// <returns>Returns a hash of ticks to determine the hashcode</returns>
        public override Int32 GetHashCode()
        {
            // Hashes the same DateTime ticks that comparisons use, so non-null values that compare
            // equal hash alike.
            int retVal = m_notNull ? Ticks.GetHashCode() : 0;
            return retVal;
        }

        /// <summary>
        /// Not supported method
        /// </summary>
        /// <param name="format">Not supported</param>
        public string ToString(string format)
        {
            // NOT AVAILABLE FEATURE IN IDS
            throw new InvalidOperationException();
        }

        ///<Summary>
        /// Equality operators
        ///</Summary>   

        /// <summary>
        /// Determines if two DB2DateTime instances have same value
        /// </summary>
        /// <param name="ifxDT1">First instance of a DB2DateTime to be compared</param>
        /// <param name="ifxDT2">Second instance of a DB2DateTime to be compared</param>
        /// <returns>Returns true if the two instances have the same values</returns>
        public static bool operator ==(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
        {
            int compareResult = internalCompare(ifxDT1, ifxDT2);
            bool ret = ((compareResult == 0) ? true : false);
            return ret;
        }

        /// <summary>
        /// Determines if two DB2DateTime instances have different values
        /// </summary>
        /// <param name="ifxDT1">First instance of a DB2DateTime to be compared</param>
        /// <param name="ifxDT2">Second instance of a DB2DateTime to be compared</param>
        /// <returns>Returns true if the two instances have different values</returns>
        public static bool operator !=(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
        {
            int compareResult = internalCompare(ifxDT1, ifxDT2);
            bool ret = ((compareResult == 0) ? false : true);
            return ret;
        }

        /// <summary>
        /// Determines if the first DB2DateTime instance is greater than the second
        /// </summary>
        /// <param name="ifxDT1">First instance of a DB2DateTime to be compared</param>
        /// <param name="ifxDT2">Second instance of a DB2DateTime to be compared</param>
        /// <returns>Returns true if the first instance is greater than the second else false</returns>
        public static bool operator >(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
        {
            int compareResult = internalCompare(ifxDT1, ifxDT2);
            bool ret = ((compareResult == 1) ? true : false);
            return ret;
        }

        /// <summary>
        /// Determines if the first DB2DateTime instance is greater than or equal to the second
        /// </summary>
        /// <param name="ifxDT1">First instance of a DB2DateTime to be compared</param>
        /// <param name="ifxDT2">Second instance of a DB2DateTime to be compared</param>
        /// <returns>Returns true if the first instance is greater than or equal to the second else false</returns>
        public static bool operator >=(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
        {
            int compareResult = internalCompare(ifxDT1, ifxDT2);
            bool ret = ((compareResult == -1) ? false : true);
            return ret;
        }

        /// <summary>
        /// Determines if the first DB2DateTime instance is less than the second
        /// </summary>
        /// <param name="ifxDT1">First instance of a DB2DateTime to be compared</param>
        /// <param name="ifxDT2">Second instance of a DB2DateTime to be compared</param>
        /// <returns>Returns true if the first instance is less than the second else false</returns>
        public static bool operator <(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
        {
            int compareResult = internalCompare(ifxDT1, ifxDT2);
            bool ret = ((compareResult == -1) ? true : false);
            return ret;
        }

        /// <summary>
        /// Determines if the first DB2DateTime instance is less than or equal to the second
        /// </summary>
        /// <param name="ifxDT1">First instance of a DB2DateTime to be compared</param>
        /// <param name="ifxDT2">Second instance of a DB2DateTime to be compared</param>
        /// <returns>Returns true if the first instance is less than or equal to the second else false</returns>
        public static bool operator <=(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
        {
            int compareResult = internalCompare(ifxDT1, ifxDT2);
            bool ret = ((compareResult == 1) ? false : true);
            return ret;
        }

        //*****************Supporting Methods for Managed Support *******************

        /// <summary>
        /// Creates a DateTime object given start, end times and values for each of the component
        /// Used for converting to DB2DateTime from DateTime for which there is no time unit
        /// </summary>
        /// <param name="start">DB2TimeUnit which specifies the begining of time unit</param>
        /// <param name="end">DB2TimeUnit which specifies the end of time unit</param>
        /// <param name="obj">Object which contains values for time components</param>
        /// <returns>Returns a DateTime instance for the specified time range from the 
		/// supplied object. The time range is specified by the Start and End DB2TimeUnits.</returns>
        internal static DateTime CreateDateTime(DB2TimeUnit start, DB2TimeUnit end, params Object[] obj)
        {
            // Defaults for fields before the start unit or after the end unit: year 1200, January
            // 1, midnight.
            Int32 Year_ = 1200, Month_ = 1, Day_ = 1, Hour_ = 0, Min_ = 0, Sec_ = 0, Ticks_ = 0;
            DateTime DateValue;
            // The switch below reads position 0 as the year up to position 6 as the fraction. The
            // number of values must equal the span, e.g. three values for positions 0 to 2.
            short Start = DB2DateTimeQualifier.TimeUnitToOffset[(short)start];
            short End = DB2DateTimeQualifier.TimeUnitToOffset[(short)end];
            if (obj.Length != (End - Start + 1))
            {
                throw new System.ArgumentException();
            }
            else
            {
                // i walks the values while Start walks the positions, so value i lands at the
                // start position plus i.
                for (short i = 0; i < obj.Length; i++, Start++)
                {
                    switch (Start)
                    {
                        case 0:
                            // Each value must be a boxed Int32. Any other boxed type throws
                            // InvalidCastException when unboxed.
                            Year_ = (Int32)obj.GetValue(i);
                            break;
                        case 1:
                            Month_ = (Int32)obj.GetValue(i);
                            break;
                        case 2:
                            Day_ = (Int32)obj.GetValue(i);
                            break;
                        case 3:
                            Hour_ = (Int32)obj.GetValue(i);
                            break;
                        case 4:
                            Min_ = (Int32)obj.GetValue(i);
                            break;
                        case 5:
                            Sec_ = (Int32)obj.GetValue(i);
                            break;
                        case 6:
                            Ticks_ = CalculateTicks((Int32)obj.GetValue(i), end);
                            break;
                    }
                }

                // The DateTime constructor validates the combined fields and throws
                // ArgumentOutOfRangeException for an impossible date. The fraction is added as
                // ticks afterwards.
                DateValue = new DateTime(Year_, Month_, Day_, Hour_, Min_, Sec_);
                DateValue = DateValue.AddTicks(Ticks_);

            }
            return DateValue;
        }

        /// <summary>
        /// This function computes the number of ticks given the number of fraction as per the 
        /// endmost time unit
        /// </summary>
        /// <param name="Fraction_">Value of the fraction passed as input</param>
        /// <param name="endTU_">End most time unit value</param>
        /// <returns>ticks value computed based on the fraction and endmost time unit</returns>
        private static Int32 CalculateTicks(Int32 Fraction_, DB2TimeUnit endTU_)
        {
            int Ticks_ = 0;
            // The multiplier is chosen by the end unit. Fraction2 and Fraction5 share 10000, and
            // any unit not listed contributes no ticks.
            switch ((short)endTU_)
            {
                case DB2DateTimeQualifier.FRACTION:
                    Ticks_ = ((Fraction_) * 1000000);
                    break;
                case DB2DateTimeQualifier.FRACTION1:
                    Ticks_ = ((Fraction_) * 100000);
                    break;
                case DB2DateTimeQualifier.FRACTION2:
                case DB2DateTimeQualifier.FRACTION5:
                    Ticks_ = ((Fraction_) * 10000);
                    break;
                case DB2DateTimeQualifier.FRACTION3:
                    Ticks_ = ((Fraction_) * 1000);
                    break;
                case DB2DateTimeQualifier.FRACTION4:
                    Ticks_ = ((Fraction_) * 100);
                    break;
            }
            return Ticks_;
        }

        /// <summary>
        /// This function compares two DB2DateTime and returns a value indicating
        /// the sign of the comparison
        /// </summary>
        /// <param name="idt1">First DB2DateTime instance</param>
        /// <param name="idt2">Second DB2DateTime instance</param>
        /// <returns>An Int32 value which indicates a sign of comarison result<br></br>
        /// <i>-1</i> first is less than the second<br></br>
        /// <i>0</i> first is equal to second<br></br> 
        /// <i>1</i> first is greater than the second</returns>
        private static Int32 internalCompare(DB2DateTime idt1, DB2DateTime idt2)
        {
            int ret = 0;
            // Null sorts before every non-null value, and two Nulls compare equal. Non-null values
            // compare by DateTime ticks only, so precision, digits past the seventh and the
            // hour-24 flag are ignored: 2006-07-18-24.00.00 compares equal to 2006-07-18-00.00.00.
            if (!idt1.m_notNull && !idt2.m_notNull)
            {
                ret = 0;
            }
            else if (!idt1.m_notNull)
            {
                ret = -1;
            }
            else if (!idt2.m_notNull)
            {
                ret = 1;
            }
            else
                ret = DateTime.Compare(idt1.m_dtvalue, idt2.m_dtvalue);
            return ret;
        }

        // Returns the date-time value as a string.
        internal string DB2DateTime_GetStringValue
        {
            get
            {
                if (!m_notNull)
                {
                    throw ADP.TraceException(new DB2NullValueException());
                }

                if (this.m_is24hrFormat)
                {
                    throw ADP.TraceException(new InvalidCastException());
                }

                // The parameterless DateTime.ToString uses the current culture's general pattern,
                // which omits the fraction.
                return this.m_dtvalue.ToString();
            }
        }
    }
}
