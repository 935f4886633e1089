/*
 * Wraps an int with a null state. The default struct has m_notNull false, so Null and any
 * uninitialized IfxInt32 read as null. Parse turns text into a value and reports failures through
 * ADP.TraceException. Value, the explicit int operator and ToString read the stored int back, and
 * the first two refuse null. Each member traces entry and exit when tracing is on, with a nonzero
 * exit code on failure paths.
 */
using System;

namespace IBM.Data.Prireria
{
public struct IfxInt32 : INullable
{
    private int m_value;
    /// <summary>
    /// Kept as not-null, so the all-default struct, with m_notNull false, is the null state.
    /// </summary>
    private bool m_notNull;

    /// <summary>
    /// The parameterless struct constructor gives m_value 0 and m_notNull false, which is Null.
    /// </summary>
    public static readonly IfxInt32 Null = new IfxInt32();
    /// <summary>
    /// Zero is a real value, distinct from Null even though both hold 0 in m_value.
    /// </summary>
    public static readonly IfxInt32 Zero = new IfxInt32(0);

    public static readonly IfxInt32 MaxValue = new IfxInt32(int.MaxValue);

    public static readonly IfxInt32 MinValue = new IfxInt32(int.MinValue);

    //Converts the string value to IfxInt32 type
    public static IfxInt32 Parse(String szInt32)
    {
        // Tracing is decided once per call and skipped after runtime shutdown has begun.
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa30630, 6, 0, szInt32);
        }

        //------------------------------------------------------------------------+
        //      ValueType:            Integer value                                |
        //      Valid Input:          String value containing an IfxInt32 value.   |
        //      Valid Output:         Returns a IfxInt32 value of the string       |
        //      Input Error Handling: Throws FormatException to user if the        |
        //                            specified string cannot be converted to      |
        //                            an IfxInt32 value.                           |
        //                            Throws ArgumentNullException to user if the  |
        //                            input string i.e. szInt32 is null.           |
        //                                                                         |
        //      Output Error Handling: Not possible                                |
        //------------------------------------------------------------------------+

        if (szInt32 != null)
        {
            // int.Parse uses the current culture with its default integer style, so surrounding
            // white space and a leading sign are accepted.
            try
            {
                {
                IfxInt32 _int32_ = new IfxInt32(int.Parse(szInt32));
                if (bTrace)
                {
                    IfxTrace.PDExit1(0x1aa30630, 0, traceMethodID, 6, 0, _int32_);
                }
                //------------------------------------------------------------------------+
                return _int32_;
                }
            }
            catch (Exception e)
            {
                    // The word Null, exact case and with no padding, is checked only after
                    // int.Parse fails and yields Null; this lets the ToString text of Null parse
                    // back.
                    if (szInt32 == "Null")
                    {
                    IfxInt32 _int32_ = IfxInt32.Null;
                    if (bTrace)
                    {
                        IfxTrace.PDExit1(0x1aa30630, 0, traceMethodID, 6, 0, _int32_);
                    }
                    //------------------------------------------------------------------------+

                    return _int32_;
                    }

                // FormatException becomes IfxFormatException. Anything else, such as the
                // OverflowException from text beyond int's range like 2147483648, is passed to
                // ADP.TraceException as the original exception.
                if (e is FormatException)
                {
                    if (bTrace)
                    {
                        // Each failure path exits the trace with its own negative code: -1 here,
                        // and -2 and -3 below.
                        IfxTrace.PDExit(0x1aa30630, -1, traceMethodID);
                    }
                    //------------------------------------------------------------------------+
                    throw ADP.TraceException(new IfxFormatException());
                }
                else
                {
                    if (bTrace)
                    {
                        IfxTrace.PDExit(0x1aa30630, -2, traceMethodID);
                    }
                    //------------------------------------------------------------------------+
                    throw ADP.TraceException(e);
                }
            }
        }
        else
        {
            // Null input is reported by ADP.ArgumentNull with the parameter's name.
            if (bTrace)
            {
                IfxTrace.PDExit(0x1aa30630, -3, traceMethodID);
            }
            //------------------------------------------------------------------------+
            throw ADP.ArgumentNull("szInt32");
        }
    }

    //sets the given integer value in the structure
    public IfxInt32(int value)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa30631, 13, 0, value);
        }

        m_value = value;
        // Every constructed value is non-null, including 0.
        m_notNull = true;

        if (bTrace)
        {
            IfxTrace.PDExit(0x1aa30631, 0, traceMethodID);
        }
    }

    //returns the value of IfxInt32 structure
    public int Value
    {
        get
        {
            bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceMethodID = 0;
            if (bTrace)
            {
                IfxTrace.PDEntry(0x1aa30632);
            }
            // Null never yields its placeholder 0; it throws IfxNullValueException through
            // ADP.TraceException.
            if (!m_notNull)
            {
                if (bTrace)
                {
                    IfxTrace.PDExit1(0x1aa30632, -1, traceMethodID, 13, 0, m_value);
                }
                throw ADP.TraceException(new IfxNullValueException());
            }

            if (bTrace)
            {
                IfxTrace.PDExit1(0x1aa30632, 0, traceMethodID, 13, 0, m_value);
            }

            return m_value;
        }
    }

    //It would return true if m_value does not contain any assigned value
    public bool IsNull
    {
        get
        {
            bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceMethodID = 0;
            if (bTrace)
            {
                IfxTrace.PDEntry(0x1aa30633);
            }

            if (bTrace)
            {
                IfxTrace.PDExit1(0x1aa30633, 0, traceMethodID, 34, 0, !m_notNull);
            }

            return !m_notNull;
        }
    }

    //returns the int value to the user when a cast is made from IfxInt32 type to int type
    public static explicit operator int(IfxInt32 source)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa30634, 6, 0, source);
        }

        // Reads through Value, so casting Null throws IfxNullValueException.
        int _int32_ = source.Value;

        //--------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit1(0x1aa30634, 0, traceMethodID, 13, 0, _int32_);
        }

        return _int32_;
    }

    //returns the IfxInt32 type to the user when a cast is made from int type to IfxInt32 type
    public static implicit operator IfxInt32(int source)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa30635, 13, 0, source);
        }

        IfxInt32 _int32_ = new IfxInt32(source);

        //--------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit1(0x1aa30635, 0, traceMethodID, 6, 0, _int32_);
        }

        return _int32_;
    }

    //Converts the IfxInt32 value to string and returns the result
    public override String ToString()
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry(0x1aa30636);
        }

        String _string_;
        //-------------------------------------------------------------+

        if (!m_notNull)
        {
            // Null prints as the word Null instead of its stored 0.
            _string_ = "Null";
        }
        else
        {
            _string_ = m_value.ToString();
        }

        //--------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit1(0x1aa30636, 0, traceMethodID, 6, 0, _string_);
        }

        return _string_;
    }
}
}
