using System;

namespace IBM.Data.Prireria
{
/// <summary>
/// Nullable 64-bit integer. default(IfxInt64) is Null because m_notNull starts out false, so it is
/// distinct from Zero.
/// </summary>
public struct IfxInt64 : INullable
{
    private long m_value;
    private bool m_notNull;

    public static readonly IfxInt64 Null = new IfxInt64();
    public static readonly IfxInt64 Zero = new IfxInt64(0);

    public static readonly IfxInt64 MaxValue = new IfxInt64(long.MaxValue);

    public static readonly IfxInt64 MinValue = new IfxInt64(long.MinValue);

    //converts the string value into a long value
    public static IfxInt64 Parse(String szInt64)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa30637, 6, 0, szInt64);
        }

        //-------------------------------------------------------------------+
        //      ValueType:            Long value                              |
        //      Valid Input:          String value containing a long value.  |
        //      Valid Output:         Returns the long value of the string.   |
        //      Input Error Handling: Throws FormatException to user if the   |
        //                            specified string cannot be converted to|
        //                            a long value.                           |
        //                            Throws ArgumentNullException to user if|
        //                            the input string i.e. szInt64 is null. |
        //      Output Error Handling: Not possible                           |
        //-------------------------------------------------------------------+

        if (szInt64 != null)
        {
            // The exact, case-sensitive text "Null" is accepted only after long.Parse has failed
            // on it.
            try
            {
                {
                IfxInt64 _int64_ = new IfxInt64(long.Parse(szInt64));
                if (bTrace)
                {
                    IfxTrace.PDExit1(0x1aa30637, 0, traceMethodID, 6, 0, _int64_);
                }
                //------------------------------------------------------------------------+


                return _int64_;
                }

            }
            catch (Exception e)
            {
                    if (szInt64 == "Null")
                    {
                    IfxInt64 _int64_ = IfxInt64.Null;
                    if (bTrace)
                    {
                        IfxTrace.PDExit1(0x1aa30637, 0, traceMethodID, 6, 0, _int64_);
                    }
                    //------------------------------------------------------------------------+


                    return _int64_;
                    }

                // Format errors are replaced by IfxFormatException. OverflowException, for example
                // from "9223372036854775808", keeps its own type.
                if (e is FormatException)
                {
                    if (bTrace)
                    {
                        IfxTrace.PDExit(0x1aa30637, -1, traceMethodID);
                    }
                    //------------------------------------------------------------------------+
                    throw ADP.TraceException(new IfxFormatException());
                }
                else
                {
                    if (bTrace)
                    {
                        IfxTrace.PDExit(0x1aa30637, -2, traceMethodID);
                    }
                    //------------------------------------------------------------------------+
                    throw ADP.TraceException(e);
                }



            }
        }
        else
        {
            if (bTrace)
            {
                IfxTrace.PDExit(0x1aa30637, -3, traceMethodID);
            }
            //-------------------------------------------------------------------------+
            throw ADP.ArgumentNull("szInt64");
        }
    }

    //sets the given integer value in the structure
    public IfxInt64(long value)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa30638, 6, 0, value);
        }

        m_value = value;
        m_notNull = true;

        if (bTrace)
        {
            IfxTrace.PDExit(0x1aa30638, 0, traceMethodID);
        }
    }

    //returns the value of IfxInt64 structure
    public long Value
    {
        get
        {
            bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceMethodID = 0;
            if (bTrace)
            {
                IfxTrace.PDEntry(0x1aa30639);
            }
            // A null instance throws rather than exposing the default 0 in m_value.
            if (!m_notNull)
            {
                if (bTrace)
                {
                    IfxTrace.PDExit1(0x1aa30639, -1, traceMethodID, 6, 0, m_value);
                }
                throw ADP.TraceException(new IfxNullValueException());
            }

            if (bTrace)
            {
                IfxTrace.PDExit1(0x1aa30639, 0, traceMethodID, 6, 0, m_value);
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
                IfxTrace.PDEntry(0x1aa3063a);
            }

            if (bTrace)
            {
                IfxTrace.PDExit1(0x1aa3063a, 0, traceMethodID, 34, 0, !m_notNull);
            }


            return !m_notNull;
        }
    }

    //returns the long value to the user when a cast is made from IfxInt64 type to long type
    public static explicit operator long(IfxInt64 source)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa3063b, 6, 0, source);
        }

        // Casting Null throws through Value.
        long _int64_ = source.Value;

        //--------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit1(0x1aa3063b, 0, traceMethodID, 6, 0, _int64_);
        }

        return _int64_;
    }

    //returns the IfxInt64 type to the user when a cast is made from long type to IfxInt64 type
    public static implicit operator IfxInt64(long source)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa3063c, 6, 0, source);
        }

        IfxInt64 _int64_ = new IfxInt64(source);

        //--------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit1(0x1aa3063c, 0, traceMethodID, 6, 0, _int64_);
        }

        return _int64_;
    }

    //Converts the IfxInt64 value to string and returns the result
    public override String ToString()
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry(0x1aa3063d);
        }

        String _string_;
        //-------------------------------------------------------------+

        if (!m_notNull)
        {
            // The same literal that Parse accepts, so ToString and Parse round-trip Null.
            _string_ = "Null";
        }
        else
        {
            _string_ = m_value.ToString();
        }

        //--------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit1(0x1aa3063d, 0, traceMethodID, 6, 0, _string_);
        }

        return _string_;
    }
}
}
