/*
 * Represents a DB2 timestamp paired with a time zone offset, plus a null state, as a value type
 * that converts to and from DateTimeOffset and to and from text ending in a ±hh:mm offset. The
 * date, time, fractional seconds and precision live in a DB2TimeStamp field; this struct only adds
 * the offset and the null flag. Parsing cuts the last six characters off as the offset, checks
 * them against a regex and a numeric range (minus 12:59 through plus 14:00), and hands the rest to
 * DB2TimeStamp.Parse; ToString joins the two parts back together. The public properties,
 * constructors, parsers and operators write entry and exit records to DB2Trace when tracing is on
 * and the process is not shutting down.
 */
namespace IBM.Data.DB2Types

{
    using System;
    using System.Text.RegularExpressions;
    using IBM.Data.DB2;

    /// <summary>
    /// DB2TimeStampOffset Structure
    /// </summary>
    public struct DB2TimeStampOffset : INullable
    {
    /// <summary>
    /// Clock time as seen at m_Offset; the offset is never applied to it, so converting to UTC is
    /// left to DateTimeOffset when Value is read.
    /// </summary>
    private DB2TimeStamp m_TimeStampPart;
    private TimeSpan m_Offset;
    /// <summary>
    /// False in a default-constructed struct, so both default(DB2TimeStampOffset) and the Null
    /// field report IsNull; every other constructor sets it to true.
    /// </summary>
    private bool m_notNull;
internal static Regex rgxMsTimeZoneFmt = new Regex("(.*[\\+\\-]\\d{1,2}$)|(.*[\\+\\-]\\d{1,2}\\:\\d{1,2}$)|(.*[\\+\\-]\\d{1,2}\\:\\d{1,2}:\\d{1,2}$)");
/// <summary>
/// Matches a sign, two hour digits, a colon and two minute digits, for example "+05:30" or
/// "-08:00"; shared by all threads, which is why IsValidOffsetFormat locks on it.
/// </summary>
internal static Regex rgxOffsetFmt = new Regex(@"[\+\-]\d{2}\:\d{2}");

        /// <summary>
        /// Null
        /// </summary>
public static readonly DB2TimeStampOffset Null = new DB2TimeStampOffset();
        /// <summary>
        /// MaxValue
        /// </summary>
public static readonly DB2TimeStampOffset MaxValue = new DB2TimeStampOffset(DB2TimeStamp.MaxValue, TimeSpan.Zero);
        /// <summary>
        /// MinValue
        /// </summary>
public static readonly DB2TimeStampOffset MinValue = new DB2TimeStampOffset(DB2TimeStamp.MinValue, TimeSpan.Zero);

        /// <summary>
        /// IsNull
        /// </summary>
public bool IsNull
        {
            get
            {
                // Tracing is skipped once process shutdown has begun, so the trace facility is not
                // queried during teardown; the same guard opens every traced member below.
                bool trcOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong trcLen = 0;
                if (trcOn) DB2Trace.PDEntry(0x1AA3068Au);
                if (trcOn)
                {
                    DB2Trace.PDExit1
                    (
                        0x1AA3068Au,
                        0,
                        trcLen,
                        34u,
                        0,
                        !m_notNull
                    );
                }
                // Negation of the stored flag, so an instance whose fields were never set by a
                // constructor reads as null.
                return !m_notNull;
            }
        }

        /// <summary>
        /// Precision
        /// </summary>
public int Precision
        {
            get
            {
                bool trcOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong trcLen = 0;
                if (trcOn) DB2Trace.PDEntry(0x1AA3068Bu);
                // Precision is owned entirely by the timestamp part; this struct stores none of
                // its own.
                int res = m_TimeStampPart.Precision;
                if (trcOn)
                {
                    DB2Trace.PDExit1
                    (
                        0x1AA3068Bu,
                        0,
                        trcLen,
                        13u,
                        0,
                        res
                    );
                }
                return res;
            }
        }

        /// <summary>
        /// TimeZoneOffset
        /// </summary>
public TimeSpan TimeZoneOffset
        {
            get
            {
                bool trcOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong trcLen = 0;
                if (trcOn) DB2Trace.PDEntry(0x1AA3068Cu);
                if (trcOn)
                {
                    DB2Trace.PDExit1
                    (
                        0x1AA3068Cu,
                        0,
                        trcLen,
                        6u,
                        0,
                        m_Offset
                    );
                }
                return m_Offset;
            }
        }

        /// <summary>
        /// Value
        /// </summary>
public DateTimeOffset Value
        {
            get
            {
                bool trcOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong trcLen = 0;
                if (trcOn) DB2Trace.PDEntry(0x1AA3068Du);
                // The DateTimeOffset constructor rejects offsets that are not whole minutes or lie
                // beyond ±14 hours, so an offset stored unchecked by a component constructor (for
                // example +15:00) throws here rather than at construction.
                DateTimeOffset res = new DateTimeOffset(m_TimeStampPart.Value, m_Offset);
                if (trcOn)
                {
                    DB2Trace.PDExit1
                    (
                        0x1AA3068Du,
                        0,
                        trcLen,
                        6u,
                        0,
                        res
                    );
                }
                return res;
            }

        }

        /// <summary>
        /// IntenalDB2TimeStamp
        /// </summary>
internal DB2TimeStamp IntenalDB2TimeStamp
        {
            get
            {
                // Exposes the timestamp part without its offset, for use by
                // DB2TimeStampOffset_GetStringValue and other internal callers.
                return m_TimeStampPart;
            }
        }

        /// <summary>
        /// DB2TimeStampOffset_GetStringValue
        /// </summary>
internal string DB2TimeStampOffset_GetStringValue
        {
            get
            {
                // Unlike ToString, which returns "Null", this internal string form refuses a null
                // value with a DB2NullValueException.
                if (!m_notNull)
                {
                    throw ADP.TraceException(new DB2NullValueException());
                }
                // DateTimeOffset.ToString uses the current culture, so this text can differ from
                // ToString on this struct, which always ends in "±hh:mm".
                DateTimeOffset msDateTimeOffset = new DateTimeOffset(IntenalDB2TimeStamp.InternalDateTime, TimeZoneOffset);
                return msDateTimeOffset.ToString();
            }
        }

        /// <summary>
        /// DB2TimeStampOffset Constructor
        /// </summary>
        /// <param name="value"></param>
        /// <param name="Offset"></param>
internal DB2TimeStampOffset(DB2TimeStamp value, TimeSpan Offset)
        {
            // Only this constructor and the string-based Parse path run the range check; MaxValue
            // and MinValue pass TimeSpan.Zero, which always passes.
            if (false == IsValidOffset(Offset))
            {
                throw ADP.ArgumentOutOfRange(Offset.TotalHours.ToString());
            }
            m_TimeStampPart = value;
            m_Offset = Offset;
            m_notNull = true;
        }

        /// <summary>
        /// DB2TimeStampOffset Constructor
        /// </summary>
        /// <param name="value"></param>
public DB2TimeStampOffset(DateTimeOffset value)
        {
            bool trcOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong trcLen = 0;
            if (trcOn) DB2Trace.PDEntry1(0x1AA3068Eu, 6u, 0, value);
            // DateTimeOffset.DateTime is the clock time with an unspecified kind, so Value can
            // later rebuild a DateTimeOffset with any offset without a kind mismatch.
            m_TimeStampPart = (DB2TimeStamp)value.DateTime;
            m_Offset = value.Offset;
            m_notNull = true;
            if (trcOn) DB2Trace.PDExit(0x1AA3068Eu, 0, trcLen);
        }

        /// <summary>
        /// DB2TimeStampOffset Constructor
        /// </summary>
        /// <param name="value"></param>
        /// <param name="precision">Precision</param>
public DB2TimeStampOffset(DateTimeOffset value, int precision)
        {

            bool trcOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong trcLen = 0;
            if (trcOn) DB2Trace.PDEntry2(0x1AA3068Fu, 6u, 0, value, 13u, 0, precision);
            // Same as the single-argument constructor, except the timestamp part is created with
            // the caller's precision.
            m_TimeStampPart = new DB2TimeStamp(value.DateTime, precision);
            m_Offset = value.Offset;
            m_notNull = true;
            if (trcOn) DB2Trace.PDExit(0x1AA3068Fu, 0, trcLen);
        }

        /// <summary>
        /// DB2TimeStampOffset Constructor
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <param name="hour"></param>
        /// <param name="minute"></param>
        /// <param name="second"></param>
        /// <param name="microsecond"></param>
        /// <param name="timezoneOffset"></param>
public DB2TimeStampOffset(int year,
                                int month,
                                int day,
                                int hour,
                                int minute,
                                int second,
                                int microsecond,
                                TimeSpan timezoneOffset)
        {
            bool trcOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong trcLen = 0;
            if (trcOn) DB2Trace.PDEntry7(0x1AA30690u, 13u, 0, year, 13u, 0, month, 13u, 0, day, 13u, 0, hour, 13u, 0, minute, 13u, 0, second, 13u, 0, microsecond);
            if (trcOn) DB2Trace.PDData1(0x1AA30690u, 10u, 6u, 0, timezoneOffset);
            // Passing an int as the seventh argument selects this microsecond overload; a long
            // selects the picosecond one below, so a literal like 500 means microseconds unless
            // written 500L.
            m_TimeStampPart = new DB2TimeStamp(year,
                                                month,
                                                day,
                                                hour,
                                                minute,
                                                second,
                                                microsecond);
            // The offset is stored without IsValidOffset, so out-of-range values surface only
            // later in Value or ToString.
            m_Offset = timezoneOffset;
            m_notNull = true;
            if (trcOn) DB2Trace.PDExit(0x1AA30690u, 0, trcLen);
        }

        /// <summary>
        /// DB2TimeStampOffset Constructor
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <param name="hour"></param>
        /// <param name="minute"></param>
        /// <param name="second"></param>
        /// <param name="picosecond"></param>
        /// <param name="timezoneOffset"></param>
public DB2TimeStampOffset(int year,
                                int month,
                                int day,
                                int hour,
                                int minute,
                                int second,
                                long picosecond,
                                TimeSpan timezoneOffset)
        {
            bool trcOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong trcLen = 0;
            if (trcOn) DB2Trace.PDEntry7(0x1AA30691u, 13u, 0, year, 13u, 0, month, 13u, 0, day, 13u, 0, hour, 13u, 0, minute, 13u, 0, second, 13u, 0, picosecond);
            if (trcOn) DB2Trace.PDData1(0x1AA30691u, 10u, 6u, 0, timezoneOffset);
            // Fractional seconds here are picoseconds; the range they may take is enforced by
            // DB2TimeStamp, not by this struct.
            m_TimeStampPart = new DB2TimeStamp(year,
                                                month,
                                                day,
                                                hour,
                                                minute,
                                                second,
                                                picosecond);
            m_Offset = timezoneOffset;
            m_notNull = true;
            if (trcOn) DB2Trace.PDExit(0x1AA30691u, 0, trcLen);
        }

        /// <summary>
        /// DB2TimeStampOffset Constructor
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <param name="hour"></param>
        /// <param name="minute"></param>
        /// <param name="second"></param>
        /// <param name="picosecond"></param>
        /// <param name="precision"></param>
        /// <param name="timezoneOffset"></param>
public DB2TimeStampOffset(int year,
                                int month,
                                int day,
                                int hour,
                                int minute,
                                int second,
                                long picosecond,
                                int precision,
                                TimeSpan timezoneOffset)
        {
            bool trcOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong trcLen = 0;
            if (trcOn) DB2Trace.PDEntry7(0x1AA30692u, 13u, 0, year, 13u, 0, month, 13u, 0, day, 13u, 0, hour, 13u, 0, minute, 13u, 0, second, 13u, 0, picosecond);
            if (trcOn) DB2Trace.PDData2(0x1AA30692u, 10u, 13u, 0, precision, 6u, 0, timezoneOffset);
            // Precision goes to DB2TimeStamp alongside the picoseconds; the offset again is stored
            // without a range check.
            m_TimeStampPart = new DB2TimeStamp(year,
                                                month,
                                                day,
                                                hour,
                                                minute,
                                                second,
                                                picosecond,
                                                precision);
            m_Offset = timezoneOffset;
            m_notNull = true;
            if (trcOn) DB2Trace.PDExit(0x1AA30692u, 0, trcLen);
        }

        /// <summary>
        /// Parse
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>DB2TimeStampOffset</returns>
public static DB2TimeStampOffset Parse(string value)
        {
            bool trcOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong trcLen = 0;
            if (trcOn) DB2Trace.PDEntry1(0x1AA30693u, 6u, 0, value);
            int nLen = value.Length;
            // Input must end in exactly six offset characters: for a string ending "+05:30"
            // everything before it becomes the timestamp text; a string shorter than six
            // characters makes Substring throw ArgumentOutOfRangeException.
            string szTimeStampPart = value.Substring(0, nLen - 6);
            string szOffsetPart = value.Substring(nLen - 6);
            // The offset is converted first, so a malformed offset raises DB2FormatException
            // before the timestamp text is looked at.
            TimeSpan tsOffset = TimeZoneOffset2TimeSpan(szOffsetPart);
            DB2TimeStampOffset res = new DB2TimeStampOffset(DB2TimeStamp.Parse(szTimeStampPart),
                                                            tsOffset);
            if (trcOn) DB2Trace.PDExit1(0x1AA30693u, 0, trcLen, 6u, 0, res);
            return res;
        }

        /// <summary>
        /// Parse
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="precision">precision</param>
        /// <returns>DB2TimeStampOffset</returns>
public static DB2TimeStampOffset Parse(string value, int precision)
        {
            bool trcOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong trcLen = 0;
            if (trcOn) DB2Trace.PDEntry2(0x1AA30694u, 6u, 0, value, 13u, 0, precision);
            int nLen = value.Length;
            // Same split as Parse(string); the precision only affects how DB2TimeStamp.Parse reads
            // the timestamp text.
            string szTimeStampPart = value.Substring(0, nLen - 6);
            string szOffsetPart = value.Substring(nLen - 6);
            TimeSpan tsOffset = TimeZoneOffset2TimeSpan(szOffsetPart);
            DB2TimeStampOffset res = new DB2TimeStampOffset(DB2TimeStamp.Parse(szTimeStampPart, precision),
                                                tsOffset);
            if (trcOn) DB2Trace.PDExit1(0x1AA30694u, 0, trcLen, 6u, 0, res);
            return res;
        }


        /// <summary>
        /// TimeSpan2TimeZoneOffset
        /// </summary>
        /// <param name="Offset">Offset</param>
        /// <returns>string</returns>

        private static string TimeSpan2TimeZoneOffset(TimeSpan Offset)

        {
            // Checked before formatting so that an offset stored unchecked by a component
            // constructor makes ToString throw instead of printing an out-of-range offset.
            bool fValidOffset = IsValidOffset(Offset);
            if (false == fValidOffset)
            {
                throw ADP.ArgumentOutOfRange(Offset.TotalHours.ToString());
            }

            // Hours and Minutes are components, not totals, and share the TimeSpan's sign; seconds
            // are dropped, and days are already excluded because IsValidOffset caps the total at
            // 14 hours.
            int nHour = Offset.Hours;
            int nMinute = Offset.Minutes;

            int sign = 1;
            // Either component being negative marks a negative offset, which covers offsets under
            // an hour such as -0:30, where Hours is 0 and only Minutes is negative.
            if (nHour < 0 || nMinute < 0)
            {
                sign = -1;
            }

            nHour *= sign;
            nMinute *= sign;

            // Both parts are made positive first so the format prints one sign: -5h30m gives Hours
            // -5 and Minutes -30, sign -1, and the text "-05:30".
            string szOffsetPart = String.Format("{0}{1:00}:{2:00}", (1 == sign) ? "+" : "-", nHour, nMinute);
            return szOffsetPart;
        }

        /// <summary>
        /// TimeZoneOffset2TimeSpan
        /// </summary>
        /// <param name="szTZoneOffsetPart">szTZoneOffsetPart</param>
        /// <returns>TimeSpan</returns>
private static TimeSpan TimeZoneOffset2TimeSpan(string szTZoneOffsetPart)
        {
            //check whether offset value pattern matches required format
            if (false == IsValidOffsetFormat(szTZoneOffsetPart))
            {
                // Malformed text is a format error, while well-formed text with out-of-range
                // numbers is reported below as ArgumentOutOfRange.
                throw ADP.TraceException(new DB2FormatException());
            }

            //Get Sign
            int sign = 1;
            // Any first character other than "-" is treated as positive; for six-character input
            // that passed the regex it can only be "+".
            if ("-" == szTZoneOffsetPart.Substring(0, 1))
            {
                sign = -1;
            }

            //Get Hour
            int nHour = Int32.Parse(szTZoneOffsetPart.Substring(1, 2));

            //Get Minute
            int nMinute = Int32.Parse(szTZoneOffsetPart.Substring(4, 2));

            // Hours come from characters 1–2 and minutes from 4–5, both non-negative, so the uint
            // casts are lossless; "-08:45" gives sign -1, 8 and 45, passes, and becomes a TimeSpan
            // of minus 8 hours 45 minutes.
            if (false == IsValidOffsetValues(sign, (uint)nHour, (uint)nMinute))
            {
                throw ADP.ArgumentOutOfRange(szTZoneOffsetPart);
            }

            //create the TimeSpan object
            TimeSpan tsOffset = new TimeSpan(nHour * sign, nMinute * sign, 0);
            return tsOffset;
        }

        /// <summary>
        /// IsValidOffsetFormat
        /// Timezone offset string check
        /// </summary>
        /// <param name="szTZoneOffsetPart">szTZoneOffsetPart</param>
        /// <returns>bool</returns>
private static bool IsValidOffsetFormat(string szTZoneOffsetPart)
        {
            bool bRet = false;

            // The lock serializes every caller on the one static Regex instance.
            lock (rgxOffsetFmt)
            {
                //Time Zone Offset
                //pattern [+|-]\d{2}:\d{2}
                bRet = rgxOffsetFmt.IsMatch(szTZoneOffsetPart);
            }

            return bRet;
        }
        
        /// <summary>
        /// IsValidOffset
        /// </summary>
        /// <param name="szTZoneOffsetPart"></param>
        /// <returns></returns>
internal static bool IsValidOffset(string szTZoneOffsetPart)
        {
            bool bRet = true;

            // Same parsing as TimeZoneOffset2TimeSpan, but reports failure as false instead of
            // throwing.
            if (false == IsValidOffsetFormat(szTZoneOffsetPart))
            {
                bRet = false;
                return bRet;
            }
            else
            {
                //Get Sign
                int sign = 1;
                if ("-" == szTZoneOffsetPart.Substring(0, 1))
                {
                    sign = -1;
                }

                //Get Hour
                int nHour = Int32.Parse(szTZoneOffsetPart.Substring(1, 2));

                //Get Minute
                int nMinute = Int32.Parse(szTZoneOffsetPart.Substring(4, 2));

                // "+14:30" parses cleanly but fails here because +14 allows no extra minutes.
                bRet = IsValidOffsetValues(sign, (uint)nHour, (uint)nMinute);
            }
            return bRet;
        }

        /// <summary>
        /// IsValidOffset
        /// </summary>
        /// <param name="Offset"></param>
        /// <returns>bool</returns>
internal static bool IsValidOffset(TimeSpan Offset)
        {
            bool bRet = true;
            // TotalHours includes days and truncates toward zero, so one day gives 24 and fails,
            // while -5:30 gives -5; Minutes is the component, so seconds are ignored and 0:00:30
            // counts as zero.
            int hh = (int)(Offset.TotalHours);
            int mm = Offset.Minutes;
            int sign = 1;

            // Under one hour the sign has to come from the minutes: -0:45 gives hh 0 and mm -45,
            // so sign becomes -1.
            if (0 == hh)
            {
                if (mm < 0)
                {
                    sign = -1;
                }
            }
            else if (hh < 0)
            {
                // A negative hour with positive minutes is treated as malformed and rejected
                // outright.
                if (mm > 0)
                {
                    bRet = false;
                    return bRet;
                }
                else
                {
                    sign = -1;
                }
            }

            // Both parts are made non-negative so the uint casts below keep their values; -5:30
            // reaches IsValidOffsetValues as sign -1, 5 and 30.
            hh *= sign;
            mm *= sign;
            bRet = IsValidOffsetValues(sign, (uint)hh, (uint)mm);
            return bRet;
        }

        /// <summary>
        /// IsValidOffsetValues
        /// </summary>
        /// <param name="sign">sign</param>
        /// <param name="hh">hh</param>
        /// <param name="mm">mm</param>
        /// <returns>bool</returns>
private static bool IsValidOffsetValues(int sign, uint hh, uint mm)
        {
            bool bRet = true;
            // Minutes above 59 are rejected for either sign, though every caller supplies a value
            // already below 60 from parsing or TimeSpan.Minutes.
            if (mm > 59)
            {
                bRet = false;
            }

            if (true == bRet)
            {
                switch (sign)
                {
                    // Negative offsets allow up to 12 hours with any minutes, so -12:59 passes and
                    // -13:00 fails.
                    case -1:
                        if (hh > 12)
                        {
                            bRet = false;
                        }
                        break;
                    // Positive offsets allow up to 14 hours, and exactly 14 only with zero
                    // minutes: +14:00 passes, +14:01 fails.
                    case 1:
                        if (hh > 14)
                        {
                            bRet = false;
                        }
                        else if (hh == 14)
                        {
                            if (0 < mm)
                            {
                                bRet = false;
                            }
                        }
                        break;
                    // Any sign other than 1 or -1 is invalid, so callers must normalize the sign
                    // before calling.
                    default:
                        bRet = false;
                        break;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Explicit operation
        /// DateTimeOffset from DB2TimeStampOffset
        /// </summary>
        /// <param name="source">IBM.Data.DB2Types.DB2TimeStampOffset</param>
        /// <returns>System.DateTimeOffset</returns>
public static explicit operator DateTimeOffset(DB2TimeStampOffset source)
        {
            bool trcOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong trcLen = 0;
            if (trcOn) DB2Trace.PDEntry1(0x1AA30696u, 6u, 0, source);
            // Same result as reading Value, including its exceptions for offsets DateTimeOffset
            // does not accept.
            DateTimeOffset res = source.Value;
            if (trcOn) DB2Trace.PDExit1(0x1AA30696u, 0, trcLen, 6u, 0, res);
            return res;
        }

        /// <summary>
        /// Implicit operation
        /// DB2TimeStampOffset from DateTimeOffset
        /// </summary>
        /// <param name="source">System.DateTimeOffset</param>
        /// <returns>DB2TimeStampOffset</returns>
public static implicit operator DB2TimeStampOffset(DateTimeOffset source)
        {
            bool trcOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong trcLen = 0;
            if (trcOn) DB2Trace.PDEntry1(0x1AA30697u, 6u, 0, source);
            // Implicit because every DateTimeOffset maps to a non-null instance through the public
            // constructor.
            DB2TimeStampOffset res = new DB2TimeStampOffset(source);
            if (trcOn) DB2Trace.PDExit1(0x1AA30697u, 0, trcLen, 6u, 0, res);
            return res;
        }


        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>string</returns>
public override string ToString()
        {
            bool trcOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong trcLen = 0;
            if (trcOn) DB2Trace.PDEntry(0x1AA30695u);

            string szReturn = null;

            //If the value itself is null, return "Null" string
            if (!m_notNull)
            {
                // A null instance gives the literal text "Null" instead of throwing.
                return "Null";
            }

            // The timestamp text followed directly by "±hh:mm", the same layout Parse expects, so
            // the output of ToString can be fed back to Parse if DB2TimeStamp.Parse reads what
            // DB2TimeStamp.ToString writes.
            szReturn = m_TimeStampPart.ToString() + TimeSpan2TimeZoneOffset(m_Offset);

            if (trcOn) DB2Trace.PDExit1(0x1AA30695u, 0, trcLen, 6u, 0, szReturn);

            return szReturn;
        }
    }
}
