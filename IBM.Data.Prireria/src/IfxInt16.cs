using System;

namespace IBM.Data.Prireria
{
/// <summary>
/// Nullable 16-bit integer. default(IfxInt16) is Null because m_notNull starts out false, so a
/// zeroed struct never reads as the value 0.
/// </summary>
public struct IfxInt16 : INullable
{
    private short m_value;
    private bool m_notNull;

    public static readonly IfxInt16 Null = new IfxInt16();
    public static readonly IfxInt16 Zero = new IfxInt16(0);
    public static readonly IfxInt16 MaxValue = new IfxInt16(short.MaxValue);
    public static readonly IfxInt16 MinValue = new IfxInt16(short.MinValue);

    //converts the string value into a short value
    public static IfxInt16 Parse(String szInt16)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa30629, 6, 0, szInt16);
        }

        //----------------------------------------------------------------------+
        //      ValueType:            Short value                                 |
        //      Valid Input:          String value containing a short value.      |
        //      Valid Output:         Returns the short value of the string.      |
        //      Input Error Handling: Throws FormatException to user if the       |
        //                            specified string cannot be converted to     |
        //                            a short value.                              |
        //                            Throws ArgumentNullException to user if the |
        //                            input string i.e. szInt16 is null.          |
        //      Output Error Handling: Not possible                               |
        //----------------------------------------------------------------------+

        if (szInt16 != null)
        {
            // The literal "Null" is recognized only after short.Parse fails, and only with that
            // exact casing. "NULL" or " Null" throws a format error.
            try
            {
                {
                IfxInt16 _int16_ = new IfxInt16(short.Parse(szInt16));
                if (bTrace)
                {
                    IfxTrace.PDExit1(0x1aa30629, 0, traceMethodID, 6, 0, _int16_);
                }
                //----------------------------------------------------------------------+


                return _int16_;
                }

            }
            catch (Exception e)
            {
                    if (szInt16 == "Null")
                    {
                    IfxInt16 _int16_ = IfxInt16.Null;
                    if (bTrace)
                    {
                        IfxTrace.PDExit1(0x1aa30629, 0, traceMethodID, 6, 0, _int16_);
                    }
                    //----------------------------------------------------------------------+


                    return _int16_;
                    }

                // Overflow, for example "40000", is not a FormatException. It is rethrown as is
                // through ADP.TraceException rather than turned into IfxFormatException.
                if (e is FormatException)
                {
                    if (bTrace)
                    {
                        IfxTrace.PDExit(0x1aa30629, -1, traceMethodID);
                    }
                    //------------------------------------------------------------------------+
                    throw ADP.TraceException(new IfxFormatException());
                }
                else
                {
                    if (bTrace)
                    {
                        IfxTrace.PDExit(0x1aa30629, -2, traceMethodID);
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
                IfxTrace.PDExit(0x1aa30629, -3, traceMethodID);
            }
            //-------------------------------------------------------------------------+
            throw ADP.ArgumentNull("szInt16");
        }
    }

    //sets the given integer value in the structure
    public IfxInt16(short value)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa3062a, 13, 0, value);
        }

        m_value = value;
        m_notNull = true;

        if (bTrace)
        {
            IfxTrace.PDExit(0x1aa3062a, 0, traceMethodID);
        }
    }

    //returns the value of IfxInt16 structure
    public short Value
    {
        get
        {
            bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceMethodID = 0;
            if (bTrace)
            {
                IfxTrace.PDEntry(0x1aa3062b);
            }
            // A default or Null instance throws instead of returning the 0 stored in m_value.
            if (!m_notNull)
            {
                if (bTrace)
                {
                    IfxTrace.PDExit1(0x1aa3062b, -1, traceMethodID, 13, 0, null);
                }
                throw ADP.TraceException(new IfxNullValueException());
            }

            if (bTrace)
            {
                IfxTrace.PDExit1(0x1aa3062b, 0, traceMethodID, 13, 0, m_value);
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
                IfxTrace.PDEntry(0x1aa3062c);
            }

            if (bTrace)
            {
                IfxTrace.PDExit1(0x1aa3062c, 0, traceMethodID, 34, 0, !m_notNull);
            }


            return !m_notNull;
        }
    }

    //returns the short value to the user when a cast is made from IfxInt16 type to short type
    public static explicit operator short(IfxInt16 source)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa3062d, 6, 0, source);
        }

        // Goes through Value so that casting Null throws IfxNullValueException.
        short _int16_ = source.Value;

        //--------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit1(0x1aa3062d, 0, traceMethodID, 13, 0, _int16_);
        }

        return _int16_;
    }

    //returns the IfxInt16 type to the user when a cast is made from short type to IfxInt16 type
    public static implicit operator IfxInt16(short source)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa3062e, 13, 0, source);
        }

        IfxInt16 _int16_ = new IfxInt16(source);

        //--------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit1(0x1aa3062e, 0, traceMethodID, 6, 0, _int16_);
        }

        return _int16_;
    }

    //Converts the IfxInt16 value to string and returns the result
    public override String ToString()
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry(0x1aa3062f);
        }

        String _string_;
        //-------------------------------------------------------------+

        if (!m_notNull)
        {
            // This matches the literal Parse accepts, so Null round-trips through ToString and
            // Parse.
            _string_ = "Null";
        }
        else
        {
            _string_ = m_value.ToString();
        }

        //--------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit1(0x1aa3062f, 0, traceMethodID, 6, 0, _string_);
        }

        return _string_;
    }
}
}
