/*
 * Represents a nullable decimal floating-point value whose authoritative content is a
 * DecimalNumber paired with a DecimalContext. It also keeps double, decimal and string forms,
 * guarded by m_isDoubleValSet, m_isDecimalValSet and a null check on m_stringVal. Constructors and
 * Parse fill the DecimalNumber from text, from a long or from special-value flags, and mark
 * whichever other form they already know. ToString, the explicit double and decimal operators and
 * the Value properties derive the missing forms from the DecimalNumber's text. Null is kept apart
 * by m_isNull: the numeric accessors throw IfxNullValueException for it, while RawValue returns
 * null.
 */
using System;
using System.Globalization;
using System.Threading;

namespace IBM.Data.Prireria
{
public struct IfxDecimalFloat : INullable
{
    /// <summary>
    /// When true, the explicit decimal conversion clamps out-of-range magnitudes instead of
    /// rethrowing OverflowException; only the internal DecimalNumber constructor can set it, and
    /// every other path leaves it false.
    /// </summary>
    private bool m_bWithTruncate;

    /// <summary>
    /// These flags say whether m_doubleVal and m_decimalVal hold a real value; while a flag is
    /// false its field holds a placeholder (double.Epsilon or 0) that must not be returned.
    /// </summary>
    private bool m_isDoubleValSet;
    private bool m_isDecimalValSet;
    /// <summary>
    /// True only for Null, which is built by the private bool constructor; Parse of the text null
    /// returns a copy of that instance.
    /// </summary>
    private bool m_isNull;

    private double m_doubleVal;
    private decimal m_decimalVal;
    /// <summary>
    /// Text of the value, filled on the first ToString call; Null presets it to the word Null, so
    /// ToString never formats Null's zero DecimalNumber.
    /// </summary>
    private string m_stringVal;

    /// <summary>
    /// The value every other representation is derived from or stored alongside; RawValue reads its
    /// packed bytes.
    /// </summary>
    internal DecimalNumber m_decNumVal;
    /// <summary>
    /// Context the DecimalNumber was created with; RawValue passes it back when the bytes are
    /// packed.
    /// </summary>
    internal DecimalContext m_context;

    public static readonly byte MaxPrecision = DecimalContext.DecFloat34.m_digits;

    /// <summary>
    /// The int literal binds to the long constructor, a better conversion than double or decimal,
    /// so Zero has both its double and decimal forms set.
    /// </summary>
    public static readonly IfxDecimalFloat Zero = new IfxDecimalFloat(0);
    /// <summary>
    /// Static initializers run in declaration order, so Parse runs here before Null below is
    /// assigned and copies the default struct. Its non-null path overwrites every field except
    /// m_bWithTruncate, which is false either way. The literal uses the current thread culture's
    /// decimal separator, read once at type initialization.
    /// </summary>
    public static readonly IfxDecimalFloat MaxValue = Parse("9" +
                                                            Thread.CurrentThread.CurrentCulture.NumberFormat.
                                                                NumberDecimalSeparator +
                                                            "999999999999999999999999999999999e6144");

    public static readonly IfxDecimalFloat MinValue = Parse("-9" +
                                                            Thread.CurrentThread.CurrentCulture.NumberFormat.
                                                                NumberDecimalSeparator +
                                                            "999999999999999999999999999999999e6144");

    /// <summary>
    /// Special values are built from DecimalNumber indicator flags rather than parsed. The double
    /// constructor reads NaN and the infinities, so an initializer placed above them must not call
    /// that constructor.
    /// </summary>
    public static readonly IfxDecimalFloat NaN = new IfxDecimalFloat(DecimalNumber.Indicators.NaN,
        DecimalContext.DecFloat34);

    public static readonly IfxDecimalFloat sNaN = new IfxDecimalFloat(DecimalNumber.Indicators.sNaN,
        DecimalContext.DecFloat34);

    /// <summary>
    /// Negative infinity combines the Infinity and Negative flags with a bitwise or.
    /// </summary>
    public static readonly IfxDecimalFloat NegativeInfinity = new IfxDecimalFloat(DecimalNumber.Indicators.Infinity |
                                                                                  DecimalNumber.Indicators.Negative,
        DecimalContext.DecFloat34);

    public static readonly IfxDecimalFloat PositiveInfinity =
        new IfxDecimalFloat(DecimalNumber.Indicators.Infinity, DecimalContext.DecFloat34);

    public static readonly IfxDecimalFloat Null = new IfxDecimalFloat(true);

    /// <summary>
    /// A finite double is converted through its round-trip R text, so the DecimalNumber receives
    /// the shortest string that parses back to the same double; for example 0.1 becomes 0.1 rather
    /// than its full binary expansion. The double form is set and the decimal form is not.
    /// </summary>
    public IfxDecimalFloat(double value)
    {
        // Tracing is decided once per call and skipped after runtime shutdown has begun, and
        // traceMethodID stays 0; every member below opens the same way.
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa304a1, 35, 0, value);
        }

        //-------------------------------------------------------------

        m_bWithTruncate = false;

        if (double.IsNaN(value))
        {
            // Assigning this in a struct constructor replaces every field, so the special instance
            // is taken whole, including its null m_stringVal and unset double and decimal forms.
            this = NaN;
        }
        else if (double.IsNegativeInfinity(value))
        {
            this = NegativeInfinity;
        }
        else if (double.IsPositiveInfinity(value))
        {
            this = PositiveInfinity;
        }
        else
        {
            //Null variable
            m_stringVal = null;
            m_isNull = false;

            //double value set
            m_isDoubleValSet = true;
            m_doubleVal = value;

            //decimal value set
            m_isDecimalValSet = false;
            m_decimalVal = new decimal(0);

            m_context = DecimalContext.DecFloat34;
            m_decNumVal = new DecimalNumber(value.ToString("R"), m_context);
        }

        //-------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit(0x1aa304a1, 0, traceMethodID);
        }
    }

    /// <summary>
    /// An integer fits both forms without parsing, so the double and decimal fields are filled at
    /// once, and the DecimalNumber is built from the integer itself rather than from text.
    /// </summary>
    public IfxDecimalFloat(long value)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa304a2, 6, 0, value);
        }

        //-------------------------------------------------------------

        m_bWithTruncate = false;

        //Null variable
        m_stringVal = null;
        m_isNull = false;

        //double value set
        m_isDoubleValSet = true;
        m_doubleVal = value;

        //decimal value set
        m_isDecimalValSet = true;
        m_decimalVal = value;

        m_context = DecimalContext.DecFloat34;
        m_decNumVal = new DecimalNumber(value, 0);

        //-------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit(0x1aa304a2, 0, traceMethodID);
        }
    }

    /// <summary>
    /// The decimal field keeps the argument as given, while the DecimalNumber is parsed from
    /// value.ToString() under the DecFloat34 context; the double form stays unset and is later
    /// derived from text.
    /// </summary>
    public IfxDecimalFloat(decimal value)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa304a3, 35, 0, value);
        }

        //-------------------------------------------------------------

        m_bWithTruncate = false;

        //Null variable
        m_stringVal = null;
        m_isNull = false;

        //double value set
        m_isDoubleValSet = false;
        m_doubleVal = double.Epsilon;

        //decimal value set
        m_isDecimalValSet = true;
        m_decimalVal = value;

        m_context = DecimalContext.DecFloat34;
        m_decNumVal = new DecimalNumber(value.ToString(), m_context);

        //-------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit(0x1aa304a3, 0, traceMethodID);
        }
    }

    /// <summary>
    /// Builds NaN, sNaN and the infinities from indicator flags; neither the double nor the decimal
    /// form is set, so all numeric text comes from the DecimalNumber.
    /// </summary>
    private IfxDecimalFloat(DecimalNumber.Indicators flags, DecimalContext context)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry2(0x1aa204a4, 6, 0, flags, 6, 0, context);
        }

        //-------------------------------------------------------------

        m_bWithTruncate = false;

        //Null variable
        m_stringVal = null;
        m_isNull = false;

        //double value set
        m_isDoubleValSet = false;
        m_doubleVal = double.Epsilon;

        //decimal value set
        m_isDecimalValSet = false;
        m_decimalVal = 0;

        m_context = context;
        m_decNumVal = new DecimalNumber(flags, m_context);

        //-------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit(0x1aa204a4, 0, traceMethodID);
        }
    }

    /// <summary>
    /// Wraps an already computed DecimalNumber without reparsing it; _bWithTruncate decides whether
    /// a later decimal conversion clamps on overflow.
    /// </summary>
    internal IfxDecimalFloat(DecimalNumber value, DecimalContext context, bool _bWithTruncate)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry3(0x1aa204a5, 6, 0, value, 6, 0, context, 34, 0, _bWithTruncate);
        }

        //-------------------------------------------------------------

        m_bWithTruncate = _bWithTruncate;

        //Null variable
        m_stringVal = null;
        m_isNull = false;

        //double value set
        m_isDoubleValSet = false;
        m_doubleVal = double.Epsilon;

        //decimal value set
        m_isDecimalValSet = false;
        m_decimalVal = 0;

        m_context = context;
        m_decNumVal = value;

        //-------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit(0x1aa204a5, 0, traceMethodID);
        }
    }

    /// <summary>
    /// Used only to build Null, with true; the DecimalNumber is Zero, and m_stringVal is preset so
    /// ToString returns the word Null.
    /// </summary>
    private IfxDecimalFloat(bool isNull)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry(0x1aa204a6);
        }

        //-------------------------------------------------------------

        m_bWithTruncate = false;

        //Null variable
        m_stringVal = "Null";
        m_isNull = isNull;

        //double value set
        m_isDoubleValSet = false;
        m_doubleVal = double.Epsilon;

        //decimal value set
        m_isDecimalValSet = false;
        m_decimalVal = 0;

        m_context = DecimalContext.DecFloat34;
        m_decNumVal = DecimalNumber.Zero;

        //-------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit(0x1aa204a6, 0, traceMethodID);
        }
    }

    //This method passes the value and context to the internal representation of decimal number
    internal static IfxDecimalFloat Parse(string value, DecimalContext context)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry(0x1aa204a8);
        }

        //-------------------------------------------------------------

        IfxDecimalFloat _dflt_ = Null;

        // Text equal to null after trimming, in any letter case, yields Null. Anything else goes
        // to DecimalNumber with the given context and resets every field. value must not be null,
        // since Trim is called on it first.
        if (value.Trim().ToLower().Equals("null"))
        {
            _dflt_ = Null;
        }
        else
        {
            //Null variable
            _dflt_.m_isNull = false;

            //double value set
            _dflt_.m_isDoubleValSet = false;
            _dflt_.m_doubleVal = double.Epsilon;

            //decimal value set
            _dflt_.m_isDecimalValSet = false;
            _dflt_.m_decimalVal = 0;

            _dflt_.m_context = context;
            _dflt_.m_decNumVal = new DecimalNumber(value, context);
            _dflt_.m_stringVal = null;
        }

        //-------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit(0x1aa204a8, 0, traceMethodID);
        }

        //-------------------------------------------------------------

        return _dflt_;
    }

    /// <summary>
    /// Parses with the DecFloat34 context, so the result uses that context's rounding mode.
    /// </summary>
    public static IfxDecimalFloat Parse(string value)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa304a7, 6, 0, value);
        }

        IfxDecimalFloat _dflt_;
        //-------------------------------------------------------------

        DecimalContext context = DecimalContext.DecFloat34;

        _dflt_ = Parse(value, context);

        //-------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit(0x1aa304a7, 0, traceMethodID);
        }

        //-------------------------------------------------------------

        return _dflt_;
    }

    /// <summary>
    /// Same as Parse(value), except that m_round on the context is set to roundMode before parsing,
    /// so the parse uses the caller's rounding mode.
    /// </summary>
    public static IfxDecimalFloat Parse(string value, IfxRoundingMode roundMode)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry2(0x1aa304a9, 6, 0, value, 6, 0, roundMode);
        }

        IfxDecimalFloat _dflt_;
        //-------------------------------------------------------------

        DecimalContext context = DecimalContext.DecFloat34;
        context.m_round = roundMode;

        _dflt_ = Parse(value, context);

        //-------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit(0x1aa304a9, 0, traceMethodID);
        }

        //-------------------------------------------------------------

        return _dflt_;
    }

    /// <summary>
    /// Formats the DecimalNumber only when m_stringVal is still null and keeps the text there. For
    /// Null the preset word is returned.
    /// </summary>
    override public string ToString()
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry(0x1aa304aa);
        }

        //-------------------------------------------------------------

        if (m_stringVal == null) m_stringVal = m_decNumVal.ToString();

        //-------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit1(0x1aa304aa, 0, traceMethodID, 6, 0, m_stringVal);
        }

        //------------------------------------------------------------+

        return m_stringVal;
    }

    /// <summary>
    /// Returns null for Null. Otherwise it returns the densely packed bytes of the DecimalNumber,
    /// calling GetDenselyPackedValue with the stored context only when m_densePack is still null.
    /// The array returned is the one held in m_decNumVal.
    /// </summary>
    internal byte[] RawValue
    {
        get
        {
            bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceMethodID = 0;
            if (bTrace)
            {
                IfxTrace.PDEntry(0x1aa204b1);
            }

            byte[] _byte_;
            //----------------------------------------------------------

            if (IsNull)
            {
                _byte_ = null;
            }
            else
            {
                if (m_decNumVal.m_densePack == null) m_decNumVal.GetDenselyPackedValue(m_context);
                _byte_ = m_decNumVal.m_densePack;
            }

            //----------------------------------------------------------

            if (bTrace)
            {
                IfxTrace.PDExit(0x1aa204b1, 0, traceMethodID);
            }

            //----------------------------------------------------------

            return _byte_;
        }
    }

    public bool IsNull
    {
        get
        {
            bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceMethodID = 0;
            if (bTrace)
            {
                IfxTrace.PDEntry(0x1aa304af);
            }

            //----------------------------------------------------------

            //----------------------------------------------------------

            if (bTrace)
            {
                IfxTrace.PDExit1(0x1aa304af, 0, traceMethodID, 34, 0, m_isNull);
            }

            //----------------------------------------------------------

            return m_isNull;
        }
    }

    /// <summary>
    /// Refuses Null with IfxNullValueException and special values such as NaN with
    /// InvalidOperationException; Scale below follows the same rules.
    /// </summary>
    public byte Precision
    {
        get
        {
            bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceMethodID = 0;
            if (bTrace)
            {
                IfxTrace.PDEntry(0x1aa304b0);
            }

            byte _byte0_;
            //----------------------------------------------------------

            if (m_isNull)
            {
                throw new IfxNullValueException();
            }

            if (m_decNumVal.IsSpecial) throw new InvalidOperationException();

            _byte0_ = m_decNumVal.Precision;

            //----------------------------------------------------------

            if (bTrace)
            {
                IfxTrace.PDExit1(0x1aa304b0, 0, traceMethodID, 6, 0, _byte0_);
            }

            //----------------------------------------------------------

            return _byte0_;
        }
    }

    public short Scale
    {
        get
        {
            bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceMethodID = 0;
            if (bTrace)
            {
                IfxTrace.PDEntry(0x1aa304b2);
            }

            short _int16_;
            //----------------------------------------------------------

            if (m_isNull)
            {
                throw new IfxNullValueException();
            }

            if (m_decNumVal.IsSpecial) throw new InvalidOperationException();

            _int16_ = m_decNumVal.Scale;

            //----------------------------------------------------------

            if (bTrace)
            {
                IfxTrace.PDExit1(0x1aa304b2, 0, traceMethodID, 13, 0, _int16_);
            }

            //----------------------------------------------------------

            return _int16_;
        }
    }

    /// <summary>
    /// Delegates to the explicit decimal operator after the null check. It therefore throws
    /// OverflowException when the value does not fit in decimal, unless the instance was built with
    /// truncation.
    /// </summary>
    public decimal Value
    {
        get
        {
            bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceMethodID = 0;
            if (bTrace)
            {
                IfxTrace.PDEntry(0x1aa304b3);
            }

            decimal _decimal1_;
            //----------------------------------------------------------

            if (m_isNull)
            {
                throw new IfxNullValueException();
            }

             _decimal1_ = (decimal) this;

            //----------------------------------------------------------

            if (bTrace)
            {
                IfxTrace.PDExit1(0x1aa304b3, 0, traceMethodID, 35, 0, _decimal1_);
            }

            //----------------------------------------------------------

            return _decimal1_;
        }
    }

    /// <summary>
    /// Returns a decimal that drops the digits decimal cannot hold. Precision minus Scale counts
    /// the digits before the decimal point: above 28 the result comes from Value, below -27 it is
    /// 0, and otherwise the decimal text is cut to at most 29 digits and parsed.
    /// </summary>
    public decimal ValueApproximate
    {
        get
        {
            bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceMethodID = 0;
            if (bTrace)
            {
                IfxTrace.PDEntry(0x1aa304b4);
            }

            decimal _decimal1_;
            //----------------------------------------------------------

            if (m_isNull || m_decNumVal.IsSpecial)
            {
                _decimal1_ = Value;
            }
            if ((m_decNumVal.Precision - m_decNumVal.Scale) > 28)
            {
                _decimal1_ = Value;
            }
            else if ((m_decNumVal.Precision - m_decNumVal.Scale) < -27)
            {
                _decimal1_ = 0;
            }
            else
            {
                string sDecimal;
                // 29 is the digit count of decimal.MaxValue, the longest integer text decimal can
                // hold.
                int iPrecision = 29;
                int iNegativeSignLength;

                if (m_decNumVal.IsNegative)
                {
                    iNegativeSignLength = Thread.CurrentThread.CurrentCulture.NumberFormat.NegativeSign.Length;
                    // new decimal(-1, -1, -1, sign, 0) sets all 96 mantissa bits, giving
                    // decimal.MinValue here and decimal.MaxValue below; its text is the limit
                    // compared against.
                    sDecimal = (new decimal(-1, -1, -1, true, 0)).ToString();
                }
                else
                {
                    iNegativeSignLength = 0;
                    sDecimal = (new decimal(-1, -1, -1, false, 0)).ToString();
                }

                string sDecimalSeperator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                int iDecimalSeperatorLength = 0;

                // The separator is searched using the current culture's NumberDecimalSeparator, so
                // it is removed only when ToDecimalString's text uses that same separator.
                string sSource = m_decNumVal.ToDecimalString();
                string sSourceWithoutDecimalSeperator = sSource;
                int iDecimalSeperatorIndex = sSource.IndexOf(sDecimalSeperator);

                // Only a separator after at least one character is removed; a match at index 0
                // leaves the text unchanged.
                if (iDecimalSeperatorIndex > 0)
                {
                    iDecimalSeperatorLength = sDecimalSeperator.Length;
                    sSourceWithoutDecimalSeperator = sSource.Remove(iDecimalSeperatorIndex, iDecimalSeperatorLength);
                }

                // Only digit strings at least as long as the limit are compared. String.CompareTo
                // compares them as text under the current culture, not as numbers, and a greater
                // one lowers the allowed digits to 28.
                if (sSourceWithoutDecimalSeperator.Length >= sDecimal.Length)
                {
                    if (sSourceWithoutDecimalSeperator.CompareTo(sDecimal) > 0)
                    {
                        iPrecision = 28;
                    }
                }

                // Example with a period separator: 1 followed by 31 fraction digits is 33
                // characters. Its digits start with 1, below 7 in text order, so iPrecision stays
                // 29. 33 minus 1 for the separator exceeds 29, so the first 30 characters are
                // kept, which is the 1, the period and 28 fraction digits.
                if ((sSource.Length - (iNegativeSignLength + iDecimalSeperatorLength)) > iPrecision)
                {
                    sSource = sSource.Substring(0, iPrecision + iNegativeSignLength + iDecimalSeperatorLength);
                }

                // Characters beyond the limit are dropped rather than rounded; decimal.Parse then
                // reads the text with the current culture.
                _decimal1_ = decimal.Parse(sSource);
            }

            //----------------------------------------------------------

            if (bTrace)
            {
                IfxTrace.PDExit1(0x1aa304b4, 0, traceMethodID, 35, 0, _decimal1_);
            }

            //----------------------------------------------------------

            return _decimal1_;
        }
    }

    /// <summary>
    /// Goes through the double constructor, so NaN and the infinities become the matching static
    /// instances.
    /// </summary>
    public static implicit operator IfxDecimalFloat(double source)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa304ab, 35, 0, source);
        }

        IfxDecimalFloat _dflt_;
        //-------------------------------------------------------------

        _dflt_ = new IfxDecimalFloat(source);

        //-------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit1(0x1aa304ab, 0, traceMethodID, 35, 0, _dflt_);
        }

        //----------------------------------------------------------

        return _dflt_;
    }

    /// <summary>
    /// Null throws IfxNullValueException. A stored double is returned as is. Otherwise a NaN
    /// DecimalNumber maps to double.NaN, and any other value is read from ToString with
    /// double.Parse under the current culture.
    /// </summary>
    public static explicit operator double(IfxDecimalFloat source)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa304ac, 35, 0, source);
        }

        double _double_;
        //------------------------------------------------------------

        if (source.m_isNull)
        {
            throw new IfxNullValueException();
        }

        if (source.m_isDoubleValSet)
        {
            _double_ = source.m_doubleVal;
        }
        else
        {
            if (source.m_decNumVal.IsNan)
            {
                source.m_doubleVal = double.NaN;
            }
            else
            {
                source.m_doubleVal = double.Parse(source.ToString());
            }
            source.m_isDoubleValSet = true;
            _double_ = source.m_doubleVal;
        }
        //----------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit1(0x1aa304ac, 0, traceMethodID, 35, 0, _double_);
        }

        //------------------------------------------------------------

        return _double_;
    }

    /// <summary>
    /// Goes through the decimal constructor, so the decimal field holds the argument as given.
    /// </summary>
    public static implicit operator IfxDecimalFloat(decimal source)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa304ad, 35, 0, source);
        }

        IfxDecimalFloat _dflt_;
        //-------------------------------------------------------------

        _dflt_ = new IfxDecimalFloat(source);

        //-------------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit1(0x1aa304ad, 0, traceMethodID, 35, 0, _dflt_);
        }

        //----------------------------------------------------------

        return _dflt_;
    }

    /// <summary>
    /// Null throws. A stored decimal is returned as is. Otherwise the text is parsed allowing only
    /// a leading sign, a decimal point and an exponent, so scientific text such as 1.5E+3 is
    /// accepted and gives 1500.
    /// </summary>
    public static explicit operator decimal(IfxDecimalFloat source)
    {
        bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong traceMethodID = 0;
        if (bTrace)
        {
            IfxTrace.PDEntry1(0x1aa304ae, 35, 0, source);
        }

        decimal _decimal1_;
        //-------------------------------------------------------------

        if (source.m_isNull)
        {
            throw new IfxNullValueException();
        }

        if (source.m_isDecimalValSet)
        {
            _decimal1_ = source.m_decimalVal;
        }
        else
        {
            try
            {
                source.m_decimalVal = decimal.Parse(source.ToString(), NumberStyles.AllowLeadingSign |
                                                                       NumberStyles.AllowDecimalPoint |
                                                                       NumberStyles.AllowExponent);
            }
            catch (OverflowException e)
            {
                // Only OverflowException is handled here, and other parse errors propagate.
                // Without the truncation flag the overflow is rethrown.
                if (source.m_bWithTruncate)
                {
                    // With truncation, more than 28 integer digits clamps to decimal.MaxValue or
                    // decimal.MinValue by sign; for example Precision 35 and Scale 2 give 33.
                    // Fewer than -27 becomes 0; for example Precision 2 and Scale 40 give -38.
                    // Anything in between rethrows.
                    if ((source.m_decNumVal.Precision - source.m_decNumVal.Scale) > 28)
                    {
                        if (source.m_decNumVal.IsNegative)
                        {
                            source.m_decimalVal = new decimal(-1, -1, -1, true, 0);
                        }
                        else
                        {
                            source.m_decimalVal = new decimal(-1, -1, -1, false, 0);
                        }

                    }
                    else if ((source.m_decNumVal.Precision - source.m_decNumVal.Scale) < -27)
                    {
                        source.m_decimalVal = 0;
                    }
                    else
                    {
                        throw e;
                    }
                }
                else
                {
                    throw e;
                }
            }
            // Reached only when parsing or clamping succeeded.
            source.m_isDecimalValSet = true;
            _decimal1_ = source.m_decimalVal;
        }

        //----------------------------------------------------------

        if (bTrace)
        {
            IfxTrace.PDExit1(0x1aa304ae, 0, traceMethodID, 35, 0, _decimal1_);
        }

        //------------------------------------------------------------

        return _decimal1_;
    }
}
}
