using System;
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
    /// <summary>
    /// Represents a variable-precision, decimal floating point number.
    /// Mirrors the <see cref="T:decimal" /> type.
    /// </summary>
	/// <ilevel>Advanced</ilevel>

    public struct DB2DecimalFloat : System.Data.SqlTypes.INullable
    {
        /// <summary>
        /// Set only by the internal constructor; when true, the explicit decimal conversion clamps
        /// out-of-range magnitudes instead of rethrowing the OverflowException.
        /// </summary>
        private bool m_bWithTruncate;
        /// <summary>
        /// The double and decimal caches are filled lazily by the explicit conversions; each flag
        /// says whether its cache field holds a real value, so the field itself must not be read
        /// while the flag is false.
        /// </summary>
        private bool m_isDoubleValSet;
        private bool m_isDecimalValSet;
        private bool m_isNull;
        private double m_doubleVal;
        private decimal m_decimalVal;
        /// <summary>
        /// Cached text from ToString; null means not yet computed. The null instance keeps "Null"
        /// here so ToString never formats its zero number.
        /// </summary>
        private string m_stringVal;
        /// <summary>
        /// The decimal number is the authoritative value; the double and decimal caches are derived
        /// from it or set alongside it.
        /// </summary>
        internal DecimalNumber m_decNumVal;
        /// <summary>
        /// Carries precision and rounding mode. RawValue packs against it, so it must stay with the
        /// value it produced.
        /// </summary>
        internal DecimalContext m_context; // the 'context' that this decimal value is kept in

        // -------------------------------------------------------------------
        // Fields
        // -------------------------------------------------------------------

        /// <summary>
        /// Represents the maximum precision of the <see cref="T:DB2DecimalFloat" />.
        /// </summary>
        /// <remarks>
        /// <para>This value can be used as the <i>precision</i> parameter when
        /// creating parameters of type <see cref="F:System.Data.DbType.VarNumeric" />.
        /// </para>
        /// </remarks>
        public static readonly byte MaxPrecision = DecimalContext.DecFloat34.m_digits;

        /// <summary>
        /// Represent the value 0 as a <see cref="T:DB2DecimalFloat" />.
        /// </summary>
        public static readonly DB2DecimalFloat Zero = new DB2DecimalFloat(0L);

        /// <summary>
        /// Represents the maximum <see cref="T:DB2DecimalFloat" /> value.
        /// </summary>
        public static readonly DB2DecimalFloat MaxValue = DB2DecimalFloat.Parse(
                "9" +
                System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator +
                "999999999999999999999999999999999" + "e6144");

        /// <summary>
        /// Represents the minimum <see cref="T:DB2DecimalFloat" /> value.
        /// </summary>
        public static readonly DB2DecimalFloat MinValue = DB2DecimalFloat.Parse(
                "-9" +
                System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator +
                "999999999999999999999999999999999" + "e6144");

        /// <summary>
        /// Represents "Not a Number" as a <see cref="T:DB2DecimalFloat" />.
        /// </summary>
        public static readonly DB2DecimalFloat NaN = new DB2DecimalFloat(
            DecimalNumber.Indicators.NaN, DecimalContext.DecFloat34);

        /// <summary>
        /// Represents "Signaling NaN" as a <see cref="T:DB2DecimalFloat" />.
        /// </summary>
        public static readonly DB2DecimalFloat sNaN = new DB2DecimalFloat(
            DecimalNumber.Indicators.sNaN, DecimalContext.DecFloat34);

        /// <summary>
        /// Represents negative infinity as a <see cref="T:DB2DecimalFloat" />.
        /// </summary>
        public static readonly DB2DecimalFloat NegativeInfinity = new DB2DecimalFloat(
            (DecimalNumber.Indicators.Infinity | DecimalNumber.Indicators.Negative),
            DecimalContext.DecFloat34);

        /// <summary>
        /// Represents positive infinity as a <see cref="T:DB2DecimalFloat" />.
        /// </summary>
        public static readonly DB2DecimalFloat PositiveInfinity = new DB2DecimalFloat(
            DecimalNumber.Indicators.Infinity, DecimalContext.DecFloat34);

        /// <summary>
        /// Represents a <see cref="T:DB2DecimalFloat" /> marked as null.
        /// </summary>
        public static readonly DB2DecimalFloat Null = new DB2DecimalFloat(true);


        // -------------------------------------------------------------------
        // Constructors
        // -------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DB2DecimalFloat" /> structure
        /// using the specified <see cref="T:double" /> value.
        /// </summary>
        /// <param name="value">A <see cref="T:double" /> value.</param>
        public DB2DecimalFloat(double value)
        {
            // Tracing is skipped once runtime shutdown begins, so the trace layer is not entered
            // during finalization.
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry1(446891171u, 35u, 0, (object)value);
            }
            // NaN and the infinities copy the static instances whole, since a double conversion
            // cannot express them as digits.
            m_bWithTruncate = false;
            if (System.Double.IsNaN(value))
            {
                // This assignment relies on NaN already being initialized; static fields
                // initialize in textual order, and NaN is declared after MaxValue and MinValue but
                // before anything that builds from a double.
                this = NaN;
            }
            else if (System.Double.IsNegativeInfinity(value))
            {
                this = NegativeInfinity;
            }
            else if (System.Double.IsPositiveInfinity(value))
            {
                this = PositiveInfinity;
            }
            else
            {
                m_stringVal = null;
                m_isNull = false;
                m_isDoubleValSet = true;
                m_doubleVal = value;
                m_isDecimalValSet = false;
                m_decimalVal = new System.Decimal(0);
                m_context = DecimalContext.DecFloat34;
                // "R" round-trip formatting gives a string that parses back to the same double, so
                // 0.1 becomes "0.1" rather than a 17-digit expansion.
                m_decNumVal = new DecimalNumber(value.ToString("R"), m_context);
            }
            if (bTracing)
            {
                DB2Trace.PDExit(446891171u, 0, traceCookie);
            }
        } // DB2DecimalFloat

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DB2DecimalFloat" /> structure
        /// using the specified <see cref="T:long" /> value.
        /// </summary>
        /// <param name="value">A <see cref="T:long" /> value.</param>
        public DB2DecimalFloat(long value)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry1(446891172u, 6u, 0, (object)value);
            }
            m_bWithTruncate = false;
            m_stringVal = null;
            m_isNull = false;
            m_isDoubleValSet = true;
            // Every long fits in decimal, so the decimal cache is exact; the double cache loses
            // precision beyond 2^53.
            m_doubleVal = (double)value;
            m_isDecimalValSet = true;
            m_decimalVal = (System.Decimal)value;

            // Casting to decimal will always keep the numeric context for DecFloat34.
            m_context = DecimalContext.DecFloat34;
            // Built straight from the integer with exponent 0, so 123 has precision 3 and scale 0.
            m_decNumVal = new DecimalNumber(value, 0);
            if (bTracing)
            {
                DB2Trace.PDExit(446891172u, 0, traceCookie);
            }
        } // DB2DecimalFloat

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DB2DecimalFloat" /> structure
        /// using the specified <see cref="T:decimal" /> value.
        /// </summary>
        /// <param name="value">A <see cref="T:decimal" /> value.</param>
        public DB2DecimalFloat(decimal value)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry1(446891173u, 35u, 0, (object)value);
            }
            m_bWithTruncate = false;
            m_stringVal = null;
            m_isNull = false;
            m_isDoubleValSet = false;
            // Epsilon is a placeholder; the flag is false, so this value is never returned.
            m_doubleVal = System.Double.Epsilon;
            m_isDecimalValSet = true;
            m_decimalVal = value;

            // Casting to decimal will always keep the numeric context for DecFloat34.
            m_context = DecimalContext.DecFloat34;
            // decimal.ToString keeps trailing zeros, so 1.50m keeps scale 2 here. It uses the
            // current culture, which the parser must accept.
            m_decNumVal = new DecimalNumber(value.ToString(), m_context);
            if (bTracing)
            {
                DB2Trace.PDExit(446891173u, 0, traceCookie);
            }
        } // DB2DecimalFloat

        // Initializes the object with the specified value and context.
        private DB2DecimalFloat(DecimalNumber.Indicators flags, DecimalContext context)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry2(446825638u, 6u, 0, (object)flags,
                                  6u, 0, (object)context);
            }
            m_bWithTruncate = false;
            m_stringVal = null;
            m_isNull = false;
            m_isDoubleValSet = false;
            m_doubleVal = System.Double.Epsilon;
            m_isDecimalValSet = false;
            m_decimalVal = new System.Decimal(0);
            m_context = context;
            // Used only for the special values (NaN, sNaN, infinities); no digits are involved.
            m_decNumVal = new DecimalNumber(flags, m_context);
            if (bTracing)
            {
                DB2Trace.PDExit(446825638u, 0, traceCookie);
            }
        } // DB2DecimalFloat

        // Initializes the object with the specified value and context.
        internal DB2DecimalFloat(DecimalNumber value, DecimalContext context, bool _bWithTruncate)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry3(446825639u, 6u, 0, (object)value,
                                  6u, 0, (object)context,
                                  34u, 0, (object)_bWithTruncate);
            }
            // The only constructor that can turn on clamping in the decimal conversion.
            m_bWithTruncate = _bWithTruncate;
            m_stringVal = null;
            m_isNull = false;
            m_isDoubleValSet = false;
            m_doubleVal = System.Double.Epsilon;
            m_isDecimalValSet = false;
            m_decimalVal = new System.Decimal(0);
            m_context = context;
            m_decNumVal = value;
            if (bTracing)
            {
                DB2Trace.PDExit(446825639u, 0, traceCookie);
            }
        } // DB2DecimalFloat

        // Initializes the object as a null value.
        private DB2DecimalFloat(bool isNull)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry(446825640u);
            }
            m_bWithTruncate = false;
            // Pre-setting the string lets ToString return "Null" without consulting the zero
            // number.
            m_stringVal = "Null";
            // Only ever called with true, for the static Null.
            m_isNull = isNull;
            m_isDoubleValSet = false;
            m_doubleVal = System.Double.Epsilon;
            m_isDecimalValSet = false;
            m_decimalVal = new System.Decimal(0);
            m_context = DecimalContext.DecFloat34;
            m_decNumVal = DecimalNumber.Zero;
            if (bTracing)
            {
                DB2Trace.PDExit(446825640u, 0, traceCookie);
            }
        } // DB2DecimalFloat


        // -------------------------------------------------------------------
        // Methods
        // -------------------------------------------------------------------

        // This static method does the real work of parsing the input string, returning a
        // new DB2DecimalFloat.
        internal static DB2DecimalFloat Parse(string value, DecimalContext context)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry(446825642u);
            }
            // Starts from the Null copy; the else branch must reset every field, including
            // m_stringVal, or "Null" would be returned by ToString.
            DB2DecimalFloat retDB2Type = DB2DecimalFloat.Null;
            // Case-insensitive and whitespace-tolerant: " NULL " yields Null. A null string throws
            // here, before any number parsing.
            if (value.Trim().ToLowerInvariant().Equals("null"))
            {
                retDB2Type = DB2DecimalFloat.Null;
            }
            else
            {
                retDB2Type.m_isNull = false;
                retDB2Type.m_isDoubleValSet = false;
                retDB2Type.m_doubleVal = System.Double.Epsilon;
                retDB2Type.m_isDecimalValSet = false;
                retDB2Type.m_decimalVal = new System.Decimal(0);
                retDB2Type.m_context = context;
                // Rounding to the context's digits and the rounding mode happens here; invalid
                // text surfaces from this constructor.
                retDB2Type.m_decNumVal = new DecimalNumber(value, context);
                retDB2Type.m_stringVal = null;
            }
            if (bTracing)
            {
                DB2Trace.PDExit(446825642u, 0, traceCookie);
            }
            return retDB2Type;
        }

        /// <summary>
        /// Converts the representation of a number in a specified culture-invariant format to its 
        /// <see cref="T:DB2DecimalFloat" /> equivalent.
        /// </summary>
        /// <param name="value">A string containing a number to convert.</param>
        /// <returns>A <see cref="T:DB2DecimalFloat" /> that is equivalent to the number specified in the <i>value</i> parameter.</returns>
        public static DB2DecimalFloat Parse(string value)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry1(446891177u, 6u, 0, value);
            }
            DB2DecimalFloat retDB2Type;
            DecimalContext context = DecimalContext.DecFloat34;
            retDB2Type = DB2DecimalFloat.Parse(value, context);
            if (bTracing)
            {
                DB2Trace.PDExit(446891177u, 0, traceCookie);
            }
            return retDB2Type;
        }

        /// <summary>
        /// Converts the representation of a number in a specified culture-invariant format to its 
        /// <see cref="T:DB2DecimalFloat" /> equivalent, using the given rounding mode.
        /// </summary>
        /// <param name="value">A string containing a number to convert.</param>
        /// <param name="roundMode">The rounding mode to use for conversion.</param>
        /// <returns>A <see cref="T:DB2DecimalFloat" /> that is equivalent to the number specified in the <i>value</i> parameter.</returns>
        public static DB2DecimalFloat Parse(string value, DB2RoundingMode roundMode)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry2(446891179u, 6u, 0, value,
                                  6u, 0, (object)roundMode);
            }
            DB2DecimalFloat retDB2Type;
            DecimalContext context = DecimalContext.DecFloat34;
            // DecimalContext is copied by value here, so changing the rounding mode does not alter
            // the shared DecFloat34 context.
            context.m_round = roundMode;
            retDB2Type = DB2DecimalFloat.Parse(value, context);
            if (bTracing)
            {
                DB2Trace.PDExit(446891179u, 0, traceCookie);
            }
            return retDB2Type;
        } // Parse

        /// <summary>
        /// Converts the value of this instance to its culture-invariant equivalent <see cref="T:string" />.
        /// </summary>
        public override string ToString()
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry(446891180u);
            }
            // Caches the text. On a copy of the struct the cache fills only that copy.
            if (null == m_stringVal)
                m_stringVal = m_decNumVal.ToString();
            if (bTracing)
            {
                DB2Trace.PDExit1(446891180u, 0, traceCookie, 6u, 0, m_stringVal);
            }
            return m_stringVal;
        } // ToString


        // ------------------------------------------------------------------------
        // Properties
        // ------------------------------------------------------------------------

        // Returns the number in its internal compacted form.
        internal byte[] RawValue
        {
            get
            {
                bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong traceCookie = 0;
                if (bTracing)
                {
                    DB2Trace.PDEntry(446825651u);
                }
                byte[] retVal;
                // Null yields a null array rather than an exception.
                if (IsNull)
                {
                    retVal = null;
                }
                else
                {
                    // The densely packed bytes are computed once and kept on the number; later
                    // reads reuse them.
                    if (m_decNumVal.m_densePack == null)
                    {
                        m_decNumVal.GetDenselyPackedValue(m_context);
                    }
                    retVal = m_decNumVal.m_densePack;
                }
                if (bTracing)
                {
                    DB2Trace.PDExit(446825651u, 0, traceCookie);
                }
                return retVal;
            }
        }

        /// <summary>
        /// Returns <see langword="true" /> if the value of this instance is null.
        /// </summary>
        public bool IsNull
        {
            get
            {
                bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong traceCookie = 0;
                if (bTracing)
                {
                    DB2Trace.PDEntry(446891185u);
                }
                if (bTracing)
                {
                    DB2Trace.PDExit1(446891185u, 0, traceCookie, 34u, 0, this.m_isNull);
                }
                return m_isNull;
            }
        }

        /// <summary>
        /// Returns the precision of the value of this instance.
        /// </summary>
        public byte Precision
        {
            get
            {
                bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong traceCookie = 0;
                if (bTracing)
                {
                    DB2Trace.PDEntry(446891186u);
                }
                // Null is checked before special values, so Null gives DB2NullValueException, not
                // InvalidOperationException.
                if (m_isNull)
                {
                    throw new DB2NullValueException();
                }
                // NaN and infinity have no digit count, so precision and scale are undefined for
                // them.
                if (m_decNumVal.IsSpecial)
                {
                    throw new InvalidOperationException();
                }
                byte precision = m_decNumVal.Precision;
                if (bTracing)
                {
                    DB2Trace.PDExit1(446891186u, 0, traceCookie, 6u, 0, (object)precision);
                }
                return precision;
            }
        }

        /// <summary>
        /// Returns the scale of the value of this instance.
        /// </summary>
        public short Scale
        {
            get
            {
                bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong traceCookie = 0;
                if (bTracing)
                {
                    DB2Trace.PDEntry(446891188u);
                }
                if (m_isNull)
                {
                    throw new DB2NullValueException();
                }
                if (m_decNumVal.IsSpecial)
                {
                    throw new InvalidOperationException();
                }
                short scale = m_decNumVal.Scale;
                if (bTracing)
                {
                    DB2Trace.PDExit1(446891188u, 0, traceCookie, 13u, 0, (object)scale);
                }
                return scale;
            }
        } // Scale 


        /// <summary>
        /// Represents the actual <see cref="T:decimal" /> value of the instance.
        /// </summary>
        /// <exception cref="T:IBM.Data.DB2Types.DB2NullValueException">An attempt was made to use <see cref="P:IBM.Data.DB2Types.DB2DecimalFloat.Value" /> on a <see langword="null" /> instance. Check the value of <see cref="P:IBM.Data.DB2Types.DB2DecimalFloat.IsNull" /> before using this method.</exception>
        /// <exception cref="T:System.OverflowException">An attempt was made to return the value of a <see cref="T:IBM.Data.DB2Types.DB2DecimalFloat" /> that was out of the range of the <see cref="T:decimal" /> representation. To avoid the exception, explicitly cast the value to <see cref="T:double" />.</exception>
        public System.Decimal Value
        {
            get
            {
                bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong traceCookie = 0;
                if (bTracing)
                {
                    DB2Trace.PDEntry(446891189u);
                }
                if (m_isNull)
                {
                    throw new DB2NullValueException();
                }
                // Delegates to the explicit decimal conversion, which may throw OverflowException
                // and fills the decimal cache only on the copy passed in.
                System.Decimal retVal = (System.Decimal)this;
                if (bTracing)
                {
                    DB2Trace.PDExit1(446891189u, 0, traceCookie, 35u, 0, (object)retVal);
                }
                return retVal;
            }
        } // Value

        /// <summary>
        /// Returns an approximately accurate value of the type <see cref="T:System.Decimal"/>.
        /// </summary>
        /// <remarks>
        /// <para> Since <see cref="T:DB2DecimalFloat"/> supports exponents that would not fit into the CLR
        /// Decimal, and since Decimal supports more digits of precision than DB2DecimalFloat, there are
        /// cases where it is impossible to exactly convert between the two types.  To deal with this, the
        /// ValueApproximate property is provided.</para>
        /// <para>If the value is too large for a CLR Decimal, the <see cref="P:DB2DecimalFloat.Value"/>
        /// property is used; if it is too small, 0 is returned.</para>
        /// <para>If the value has more digits than a CLR Decimal can hold, ValueApproximate will truncate
        /// the extra digits, rather than throwing an OverflowException.</para>
        /// <para>See the documentation for the CLR Decimal Type for additional information about
        /// the value space, and rounding.</para>
        /// </remarks>
        public System.Decimal ValueApproximate
        {
            get
            {
                bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong traceCookie = 0;
                if (bTracing)
                {
                    DB2Trace.PDEntry(446891190u);
                }
                System.Decimal retVal;
                // Null and special values go through Value, which throws for them; the assignment
                // is never used after that.
                if (m_isNull || m_decNumVal.IsSpecial)
                {
                    retVal = this.Value;
                }
                // Precision minus scale is the number of integer digits; more than 28 cannot fit
                // in decimal, so Value is used and overflows. Example: 1E+30 has 31 integer
                // digits.
                if (m_decNumVal.Precision - m_decNumVal.Scale > 28)
                {
                    // Exponent 29
                    retVal = this.Value;
                }
                else if (m_decNumVal.Precision - m_decNumVal.Scale < -27)
                {
                    // Exponent -28
                    retVal = new System.Decimal(0);
                }
                else
                {
                    System.String maxDecStr; // largest CLR Decimal magnitude as a string
                    // 29 is the max number of significant digits we are guaranteed to support
                    int maxAllowed = 29;
                    int signLen;
                    if (m_decNumVal.IsNegative)
                    {
                        signLen = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NegativeSign.Length;
                        // (-1,-1,-1) sets all 96 mantissa bits, giving decimal.MaxValue,
                        // 79228162514264337593543950335 (29 digits).
                        maxDecStr = (new System.Decimal(-1, -1, -1, true, 0)).ToString();
                    }
                    else
                    {
                        signLen = 0;
                        maxDecStr = (new System.Decimal(-1, -1, -1, false, 0)).ToString();
                    }

                    string decimalSep = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                    int decimalLen = 0; // we assume 0 decimal places by default
                    string decStr = m_decNumVal.ToDecimalString();
                    string decStrNoSep = decStr; // decimal string without the decimal place
                    int decimalPos = decStr.IndexOf(decimalSep);
                    // Only a separator after the first character counts; the position is used to
                    // strip it for the digit-length comparison.
                    if (decimalPos > 0)
                    {
                        decimalLen = decimalSep.Length;
                        decStrNoSep = decStr.Remove(decimalPos, decimalLen);
                    }

                    // Need to check whether the string we are currently dealing with is bigger than 28
                    // and is less than 29
                    if (decStrNoSep.Length >= maxDecStr.Length)
                    {
                        if (decStrNoSep.CompareTo(maxDecStr) > 0)
                        {
                            maxAllowed = 28;
                        }
                    }
                    // The limit counts digits only; the sign and separator lengths are added back.
                    // Example: "-1.2345" with limit 3 keeps "-1.23".
                    if (decStr.Length - (signLen + decimalLen) > maxAllowed)
                    {
                        // Substring truncates, it does not round, and it assumes digits start
                        // right after any sign.
                        decStr = decStr.Substring(0, maxAllowed + signLen + decimalLen);
                    }
                    // Culture-sensitive parse, matching the current-culture separator searched
                    // above.
                    retVal = System.Decimal.Parse(decStr);
                }

                if (bTracing)
                {
                    DB2Trace.PDExit1(446891190u, 0, traceCookie, 35u, 0, (object)retVal);
                }
                return retVal;
            }
        } // ValueApproximate


        // -------------------------------------------------------------------
        // Conversions
        // -------------------------------------------------------------------

        /// <summary>
        /// Converts a <see cref="T:double" /> value to a <see cref="T:DB2DecimalFloat" /> value.
        /// </summary>
        /// <param name="source">The <see cref="T:double" /> value to convert.</param>
        /// <returns>The converted <see cref="T:DB2DecimalFloat" />.</returns>
        public static implicit operator DB2DecimalFloat(double source)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry1(446891181u, 35u, 0, (object)source);
            }
            DB2DecimalFloat retVal = new DB2DecimalFloat(source);
            if (bTracing)
            {
                DB2Trace.PDExit1(446891181u, 0, traceCookie, 35u, 0, (object)retVal);
            }
            return retVal;
        } // op_Implicit

        /// <summary>
        /// Converts a <see cref="T:DB2DecimalFloat" /> value to a <see cref="T:double" /> value.
        /// </summary>
        /// <param name="source">The <see cref="T:DB2DecimalFloat" /> value to convert.</param>
        /// <returns>The converted <see cref="T:double" />.</returns>
        /// <exception cref="T:IBM.Data.DB2Types.DB2NullValueException">An attempt was made to use <see cref="P:IBM.Data.DB2Types.DB2DecimalFloat" /> on a <see langword="null" /> instance. Check the value of <see cref="P:IBM.Data.DB2Types.DB2DecimalFloat.IsNull" /> before using this method.</exception>
        public static explicit operator double(DB2DecimalFloat source)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry1(446891182u, 35u, 0, (object)source);
            }
            if (source.m_isNull)
            {
                throw new DB2NullValueException();
            }
            double retVal;
            // The explicit double conversion is a struct parameter, so the caching below only
            // affects this local copy; the next call on the caller's value recomputes.
            if (source.m_isDoubleValSet)
            {
                retVal = source.m_doubleVal;
            }
            else
            {
                // NaN is mapped directly because double parsing may not accept the decimal
                // number's NaN spelling.
                if (source.m_decNumVal.IsNan)
                {
                    source.m_doubleVal = System.Double.NaN;
                }
                else
                {
                    // Infinities fall through to double parsing of their text.
                    source.m_doubleVal = System.Double.Parse(source.ToString());
                }
                source.m_isDoubleValSet = true;
                retVal = source.m_doubleVal;
            }
            if (bTracing)
            {
                DB2Trace.PDExit1(446891182u, 0, traceCookie, 35u, 0, (object)retVal);
            }
            return retVal;
        } // op_Explicit

        /// <summary>
        /// Converts a <see cref="T:decimal" /> value to a <see cref="T:DB2DecimalFloat" /> value.
        /// </summary>
        /// <param name="source">The <see cref="T:decimal" /> value to convert.</param>
        /// <returns>The converted <see cref="T:DB2DecimalFloat" />.</returns>
        public static implicit operator DB2DecimalFloat(decimal source)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry1(446891183u, 35u, 0, (object)source);
            }
            DB2DecimalFloat retVal = new DB2DecimalFloat(source);
            if (bTracing)
            {
                DB2Trace.PDExit1(446891183u, 0, traceCookie, 35u, 0, (object)retVal);
            }
            return retVal;
        } // op_Implicit

        /// <summary>
        /// Converts a <see cref="T:DB2DecimalFloat" /> value to a <see cref="T:decimal" /> value.
        /// </summary>
        /// <param name="source">The <see cref="T:DB2DecimalFloat" /> value to convert.</param>
        /// <returns>The converted <see cref="T:decimal" />.</returns>
        /// <exception cref="T:IBM.Data.DB2Types.DB2NullValueException">An attempt was made to use <see cref="P:IBM.Data.DB2Types.DB2DecimalFloat" /> on a <see langword="null" /> instance. Check the value of <see cref="P:IBM.Data.DB2Types.DB2DecimalFloat.IsNull" /> before using this method.</exception>
        /// <exception cref="T:System.OverflowException">An attempt was made to return the value of a <see cref="T:IBM.Data.DB2Types.DB2DecimalFloat" /> that was out of the range of the <see cref="T:decimal" /> representation. To avoid the exception, explicitly cast the value to <see cref="T:double" />.</exception>
        public static explicit operator decimal(DB2DecimalFloat source)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry1(446891184u, 35u, 0, (object)source);
            }
            if (source.m_isNull)
            {
                throw new DB2NullValueException();
            }
            decimal retVal;
            if (source.m_isDecimalValSet)
            {
                retVal = source.m_decimalVal;
            }
            else
            {
                try
                {
                    // Without AllowExponent, text such as "1E+5" from ToString would fail with
                    // FormatException. NaN and infinity text fail here with FormatException, which
                    // is not caught.
                    source.m_decimalVal = System.Decimal.Parse(source.ToString(),
                                              System.Globalization.NumberStyles.AllowLeadingSign |
                                              System.Globalization.NumberStyles.AllowDecimalPoint |
                                              System.Globalization.NumberStyles.AllowExponent);
                }
                catch (System.OverflowException e)
                {
                    // Only instances built with truncation enabled clamp; all others rethrow the
                    // overflow.
                    if (source.m_bWithTruncate)
                    {
                        // Same integer-digit test as ValueApproximate: too many integer digits
                        // clamps to decimal.MaxValue or MinValue by sign.
                        if (source.m_decNumVal.Precision - source.m_decNumVal.Scale > 28)
                        {
                            // Exponent 29
                            if (source.m_decNumVal.IsNegative)
                            {
                                source.m_decimalVal = new System.Decimal(-1, -1, -1, true, 0);
                            }
                            else
                            {
                                source.m_decimalVal = new System.Decimal(-1, -1, -1, false, 0);
                            }
                        }
                        else if (source.m_decNumVal.Precision - source.m_decNumVal.Scale < -27)
                        {
                            // Exponent -28
                            source.m_decimalVal = new System.Decimal(0);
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
                // Cached on the copy only, like the double conversion.
                source.m_isDecimalValSet = true;
                retVal = source.m_decimalVal;
            }
            if (bTracing)
            {
                DB2Trace.PDExit1(446891184u, 0, traceCookie, 35u, 0, (object)retVal);
            }
            return retVal;
        } // op_Explicit
    } // DB2DecimalFloat
}
