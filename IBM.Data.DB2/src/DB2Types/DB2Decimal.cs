using System;
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
	/// <summary>
	/// Stores a DB2 DECIMAL as normalized text, as a decimal, or as both. Values built from text
	/// keep only the text, and Value or ValueApproximate parse it into m_decimalvalue on first read
	/// and set m_hasdecimal. In the default struct m_notNull is false, so default(DB2Decimal) is
	/// the null value.
	/// </summary>
	public struct DB2Decimal : INullable
	{
		/// <summary>
		/// Only the char-array constructor sets this. When it is set, ValueApproximate caps
		/// out-of-range text at decimal's limits instead of letting the overflow escape.
		/// </summary>
		private bool m_bWithTruncate;

		private decimal m_decimalvalue;

		/// <summary>
		/// Holds an optional '-', digits with leading zeros removed, and the current culture's
		/// separator when there is a fractional part.
		/// </summary>
		private string m_stringvalue;

		private bool m_notNull;

		private bool m_hasdecimal;

		/// <summary>
		/// Counts digits, leaving out the sign and the separator. For values below one, the single
		/// '0' before the separator is not counted, so 0.50 has precision 2 and scale 2.
		/// </summary>
		private int m_precision;

		private int m_scale;

		public static readonly DB2Decimal Null = default(DB2Decimal);

		public static readonly int MaxPrecision = 31;

		public static readonly int MaxScale = 31;

		/// <summary>
		/// Thirty-one nines: the largest integer that MaxPrecision allows.
		/// </summary>
		public static readonly DB2Decimal MaxValue = Parse("9999999999999999999999999999999");

		public static readonly DB2Decimal MinValue = Parse("-9999999999999999999999999999999");

		public static readonly DB2Decimal MinusOne = new DB2Decimal(-1m);

		public static readonly DB2Decimal One = new DB2Decimal(1m);

		public static readonly DB2Decimal Zero = new DB2Decimal(0m);

		public static readonly DB2Decimal Pi = new DB2Decimal(global::System.Convert.ToDecimal(3.141592653589793));

		public static readonly DB2Decimal E = new DB2Decimal(global::System.Convert.ToDecimal(2.718281828459045));

		public int Precision
		{
			get
			{
				// Read once per call, so a call that traced its entry also traces its exit. While
				// the runtime is shutting down, nothing is traced.
				bool traceOn = !global::System.Environment.HasShutdownStarted && global::IBM.Data.DB2.DB2Trace.IsTraceOn();
				ulong pfCaller = 0uL;
				if (traceOn)
				{
					global::IBM.Data.DB2.DB2Trace.PDEntry(446891599u);
				}
				// Precision, Scale and Value throw on the null value rather than return zero.
				if (!m_notNull)
				{
					if (traceOn)
					{
						global::IBM.Data.DB2.DB2Trace.PDExit(446891599u, -1, pfCaller);
					}
					throw global::IBM.Data.DB2.ADP.TraceException(new global::IBM.Data.DB2Types.DB2NullValueException());
				}
				if (traceOn)
				{
					global::IBM.Data.DB2.DB2Trace.PDExit1(446891599u, 0, pfCaller, 13u, 0, m_precision);
				}
				return m_precision;
			}
		}

		public int Scale
		{
			get
			{
				bool traceOn = !global::System.Environment.HasShutdownStarted && global::IBM.Data.DB2.DB2Trace.IsTraceOn();
				ulong pfCaller = 0uL;
				if (traceOn)
				{
					global::IBM.Data.DB2.DB2Trace.PDEntry(446891600u);
				}
				if (!m_notNull)
				{
					if (traceOn)
					{
						global::IBM.Data.DB2.DB2Trace.PDExit(446891600u, -1, pfCaller);
					}
					throw global::IBM.Data.DB2.ADP.TraceException(new global::IBM.Data.DB2Types.DB2NullValueException());
				}
				if (traceOn)
				{
					global::IBM.Data.DB2.DB2Trace.PDExit1(446891600u, 0, pfCaller, 13u, 0, m_scale);
				}
				return m_scale;
			}
		}

		public bool IsNull
		{
			get
			{
				bool traceOn = !global::System.Environment.HasShutdownStarted && global::IBM.Data.DB2.DB2Trace.IsTraceOn();
				ulong pfCaller = 0uL;
				if (traceOn)
				{
					global::IBM.Data.DB2.DB2Trace.PDEntry(446891603u);
				}
				if (traceOn)
				{
					global::IBM.Data.DB2.DB2Trace.PDExit1(446891603u, 0, pfCaller, 34u, 0, !m_notNull);
				}
				return !m_notNull;
			}
		}

		public decimal Value
		{
			get
			{
				bool traceOn = !global::System.Environment.HasShutdownStarted && global::IBM.Data.DB2.DB2Trace.IsTraceOn();
				ulong pfCaller = 0uL;
				if (traceOn)
				{
					global::IBM.Data.DB2.DB2Trace.PDEntry(446891601u);
				}
				if (!m_notNull)
				{
					if (traceOn)
					{
						global::IBM.Data.DB2.DB2Trace.PDExit(446891601u, -1, pfCaller);
					}
					throw global::IBM.Data.DB2.ADP.TraceException(new global::IBM.Data.DB2Types.DB2NullValueException());
				}
				// Text is parsed here only when it has at most 29 digits. Longer values skip the
				// parse and reach the truncation error below.
				if (!m_hasdecimal && m_precision <= 29)
				{
					m_decimalvalue = decimal.Parse(m_stringvalue);
					m_hasdecimal = true;
				}
				// Above 29 digits the truncation error is raised outright. At exactly 29 digits
				// the text is compared as a string with decimal.MaxValue or decimal.MinValue, and
				// the error is raised if it compares greater.
				if (m_precision >= 29)
				{
					if (m_precision > 29)
					{
						if (traceOn)
						{
							global::IBM.Data.DB2.DB2Trace.PDExit(446891601u, -1, pfCaller);
						}
						throw global::IBM.Data.DB2.ADP.TraceException(new global::IBM.Data.DB2Types.DB2TruncateException());
					}
					if (m_decimalvalue >= 0m)
					{
						if (m_stringvalue.CompareTo(decimal.MaxValue.ToString()) > 0)
						{
							if (traceOn)
							{
								global::IBM.Data.DB2.DB2Trace.PDExit(446891601u, -2, pfCaller);
							}
							throw global::IBM.Data.DB2.ADP.TraceException(new global::IBM.Data.DB2Types.DB2TruncateException());
						}
					}
					else if (m_stringvalue.CompareTo(decimal.MinValue.ToString()) > 0)
					{
						if (traceOn)
						{
							global::IBM.Data.DB2.DB2Trace.PDExit(446891601u, -3, pfCaller);
						}
						throw global::IBM.Data.DB2.ADP.TraceException(new global::IBM.Data.DB2Types.DB2TruncateException());
					}
				}
				if (traceOn)
				{
					global::IBM.Data.DB2.DB2Trace.PDExit1(446891601u, 0, pfCaller, 35u, 0, m_decimalvalue);
				}
				return m_decimalvalue;
			}
		}

		public decimal ValueApproximate
		{
			get
			{
				bool traceOn = !global::System.Environment.HasShutdownStarted && global::IBM.Data.DB2.DB2Trace.IsTraceOn();
				ulong pfCaller = 0uL;
				if (traceOn)
				{
					global::IBM.Data.DB2.DB2Trace.PDEntry(446891602u);
				}
				if (!m_notNull)
				{
					if (traceOn)
					{
						global::IBM.Data.DB2.DB2Trace.PDExit(446891602u, -1, pfCaller);
					}
					throw global::IBM.Data.DB2.ADP.TraceException(new global::IBM.Data.DB2Types.DB2NullValueException());
				}
				// Unlike Value, this getter does no precision check. With m_bWithTruncate set,
				// out-of-range text becomes decimal's extreme value. Without it, decimal.Parse's
				// exception reaches the caller.
				if (!m_hasdecimal)
				{
					if (m_bWithTruncate)
					{
						m_decimalvalue = ValueRound(m_stringvalue);
					}
					else
					{
						m_decimalvalue = decimal.Parse(m_stringvalue);
					}
					m_hasdecimal = true;
				}
				if (traceOn)
				{
					global::IBM.Data.DB2.DB2Trace.PDExit1(446891602u, 0, pfCaller, 35u, 0, m_decimalvalue);
				}
				return m_decimalvalue;
			}
		}

		/// <summary>
		/// Null input throws ArgumentNull. Otherwise the text goes through the string constructor,
		/// which does the validation and normalization.
		/// </summary>
		public static DB2Decimal Parse(string szDecimal)
		{
			bool traceOn = !global::System.Environment.HasShutdownStarted && global::IBM.Data.DB2.DB2Trace.IsTraceOn();
			ulong pfCaller = 0uL;
			if (traceOn)
			{
				global::IBM.Data.DB2.DB2Trace.PDEntry1(446891598u, 6u, 0, (object)szDecimal);
			}
			if (szDecimal != null)
			{
				try
				{
					DB2Decimal parsed = new DB2Decimal(szDecimal);
					if (traceOn)
					{
						global::IBM.Data.DB2.DB2Trace.PDExit1(446891598u, 0, pfCaller, 6u, 0, (object)parsed);
					}
					return parsed;
				}
				catch (global::System.Exception ex)
				{
					// ToString writes "Null" for the null value. The constructor rejects that text
					// because 'N' is not a digit, so it is mapped back to Null here and
					// Parse(Null.ToString()) round-trips.
					if (szDecimal == "Null")
					{
						DB2Decimal nullResult = Null;
						if (traceOn)
						{
							global::IBM.Data.DB2.DB2Trace.PDExit1(446891598u, 0, pfCaller, 6u, 0, (object)nullResult);
						}
						return nullResult;
					}
					// A library FormatException becomes DB2FormatException. Any other failure is
					// rethrown through ADP.TraceException.
					if (ex is global::System.FormatException)
					{
						if (traceOn)
						{
							global::IBM.Data.DB2.DB2Trace.PDExit(446891598u, -1, pfCaller);
						}
						throw global::IBM.Data.DB2.ADP.TraceException(new global::IBM.Data.DB2Types.DB2FormatException());
					}
					if (traceOn)
					{
						global::IBM.Data.DB2.DB2Trace.PDExit(446891598u, -2, pfCaller);
					}
					throw global::IBM.Data.DB2.ADP.TraceException(ex);
				}
			}
			if (traceOn)
			{
				global::IBM.Data.DB2.DB2Trace.PDExit(446891598u, -3, pfCaller);
			}
			throw global::IBM.Data.DB2.ADP.ArgumentNull("szDecimal");
		}

		public DB2Decimal(decimal value)
		{
			bool traceOn = !global::System.Environment.HasShutdownStarted && global::IBM.Data.DB2.DB2Trace.IsTraceOn();
			ulong pfCaller = 0uL;
			if (traceOn)
			{
				global::IBM.Data.DB2.DB2Trace.PDEntry1(446891229u, 35u, 0, (object)value);
			}
			// Precision and scale come from the decimal's text. For example, -12.50m gives
			// "-12.50": length 6, minus the sign gives 5, minus the separator gives 4, and scale
			// is 2.
			m_stringvalue = value.ToString();
			m_decimalvalue = value;
			m_hasdecimal = true;
			m_notNull = true;
			m_bWithTruncate = false;
			// Starts from the whole character count. The sign and the separator are subtracted
			// below.
			m_precision = m_stringvalue.Length;
			if (value < decimal.Zero)
			{
				m_precision--;
			}
			int indexDigitBeforeDecimal = 0;
			int position = m_stringvalue.Length - 1;
			// Walks back over the trailing digits. It stops at the separator, or at index 0 for
			// integers such as "123" or "-5", which then get scale 0.
			while (position > 0 && char.IsDigit(m_stringvalue[position]))
			{
				position--;
			}
			if (position != 0)
			{
				// In "-12.50" the separator sits at index 3, so scale = 6 - 3 - 1 = 2.
				m_scale = m_stringvalue.Length - position - 1;
				m_precision--;
				indexDigitBeforeDecimal = position - 1;
				// A single digit before the separator that is '0' is not counted. For 0.5m, "0.5"
				// first gives precision 2 and scale 1, and this step makes the precision 1.
				if (m_precision - m_scale == 1)
				{
					if (traceOn)
					{
						global::IBM.Data.DB2.DB2Trace.PDData1(446891229u, 10u, 13u, 0, (object)indexDigitBeforeDecimal);
					}
					if (indexDigitBeforeDecimal == -1)
					{
						global::IBM.Data.DB2.ADP.TraceException(new global::System.Exception("indexDigitBeforeDecimal == -1"));
					}
					else if (m_stringvalue[indexDigitBeforeDecimal] == '0')
					{
						m_precision--;
					}
				}
			}
			else
			{
				m_scale = 0;
			}
			if (traceOn)
			{
				global::IBM.Data.DB2.DB2Trace.PDExit3(446891229u, 0, pfCaller, 6u, 0, (object)m_stringvalue, 13u, 0, m_precision, 13u, 0, m_scale);
			}
		}

		internal DB2Decimal(string decValue)
		{
			bool traceOn = !global::System.Environment.HasShutdownStarted && global::IBM.Data.DB2.DB2Trace.IsTraceOn();
			ulong pfCaller = 0uL;
			if (traceOn)
			{
				global::IBM.Data.DB2.DB2Trace.PDEntry1(446825694u, 6u, 0, (object)decValue);
			}
			// Starting from these values means an exception leaves a consistent empty state.
			m_precision = 0;
			m_scale = 0;
			m_stringvalue = "";
			m_bWithTruncate = false;
			try
			{
				if (decValue == null)
				{
					throw global::IBM.Data.DB2.ADP.ArgumentNull("decValue");
				}
				int i = 0;
				int outputLength = 0;
				int inputLength = decValue.Length;
				int repeatedTrailingZeroDigits = 0;
				// Only the first character of the culture's separator is used, and '.' is accepted
				// as well. The output always uses the culture's separator, so a later
				// decimal.Parse under the same culture reads it back.
				char decimalSeparator = global::System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
				if (inputLength == 0)
				{
					throw global::IBM.Data.DB2.ADP.TraceException(new global::IBM.Data.DB2Types.DB2FormatException());
				}
				// One spare slot holds the '0' that is inserted when the input starts at the
				// separator, so ".5" becomes "0.5".
				char[] digits = new char[inputLength + 1];
				if (decValue[0] == '-')
				{
					i++;
					digits[outputLength++] = '-';
					// The -1 offsets the '-' that is later counted as part of the output length.
					m_precision = -1;
				}
				else if (decValue[0] == '+')
				{
					m_precision = 0;
					i++;
				}
				else
				{
					m_precision = 0;
				}
				// Leading zeros are dropped. Input made only of zeros, such as "000" or "-0",
				// reaches the else branch and becomes "0".
				while (i < inputLength && decValue[i] == '0')
				{
					i++;
				}
				if (i != inputLength)
				{
					if (!char.IsDigit(decValue[i]))
					{
						// Input such as ".5" or "0.5" gets one '0' before the separator. The
						// decrement keeps that zero out of the precision.
						if (decValue[i] == decimalSeparator || decValue[i] == '.')
						{
							digits[outputLength++] = '0';
							m_precision--;
							i++;
						}
						else
						{
							throw global::IBM.Data.DB2.ADP.TraceException(new global::IBM.Data.DB2Types.DB2FormatException());
						}
					}
					else
					{
						while (i < inputLength && char.IsDigit(decValue[i]))
						{
							digits[outputLength++] = decValue[i++];
						}
						if (i != inputLength)
						{
							if (decValue[i] == decimalSeparator || decValue[i] == '.')
							{
								i++;
							}
							else
							{
								throw global::IBM.Data.DB2.ADP.TraceException(new global::IBM.Data.DB2Types.DB2FormatException());
							}
						}
					}
					// Fraction part. For example, "-007.250" is built as "-7.250" with precision
					// -1 - 1 + 6 = 4 and scale 3.
					if (i != inputLength)
					{
						int separatorIndex = outputLength;
						digits[outputLength++] = decimalSeparator;
						m_precision--;
						while (i < inputLength && char.IsDigit(decValue[i]))
						{
							digits[outputLength++] = decValue[i++];
							// Every '0' in the fraction is counted, not only trailing ones. The
							// sign test at the end relies on this count.
							if (digits[outputLength - 1] == '0')
							{
								repeatedTrailingZeroDigits++;
							}
						}
						if (i != inputLength)
						{
							throw global::IBM.Data.DB2.ADP.TraceException(new global::IBM.Data.DB2Types.DB2FormatException());
						}
						// The net effect adds the full output length, so precision becomes the
						// character count minus the sign, the separator and any inserted zero.
						// Scale is the index of the last character minus the separator's index.
						outputLength--;
						m_precision += outputLength + 1;
						m_scale = outputLength - separatorIndex;
						if (outputLength != separatorIndex)
						{
							outputLength++;
						}
					}
					else
					{
						m_scale = 0;
						m_precision += outputLength;
					}
				}
				else
				{
					digits[0] = '0';
					m_precision = 1;
					m_scale = 0;
					outputLength = 1;
				}
				// Checked before the zero-precision fix-up, against the 31-digit limit.
				if (m_precision > MaxPrecision || m_scale > MaxScale)
				{
					throw global::IBM.Data.DB2.ADP.DB2Types_DecimalOverflow();
				}
				// Precision stays 0 only for input like "0." or ".", which has no counted digit.
				// That input is stored as "0".
				if (m_precision == 0)
				{
					m_precision = 1;
					outputLength = 1;
				}
				// Negative zero loses its sign. "-." becomes "0", and "-.000" (every fraction
				// digit is zero and there is no integer digit) becomes "0.000".
				if (!((m_precision == 1 && m_scale == 0 && digits[0] == '-' && digits[1] == '0') || (m_precision == m_scale && m_scale == repeatedTrailingZeroDigits && digits[0] == '-')))
				{
					m_stringvalue = new string(digits, 0, outputLength);
				}
				else
				{
					int unsignedLength = ((outputLength != 1) ? (outputLength - 1) : outputLength);
					m_stringvalue = new string(digits, 1, unsignedLength);
				}
				// The decimal form is left unparsed until Value or ValueApproximate is read.
				m_hasdecimal = false;
				m_decimalvalue = 0m;
				m_notNull = true;
			}
			finally
			{
				if (traceOn)
				{
					global::IBM.Data.DB2.DB2Trace.PDExit3(446825694u, 0, pfCaller, 6u, 0, (object)m_stringvalue, 13u, 0, m_precision, 13u, 0, m_scale);
				}
			}
		}

		/// <summary>
		/// Expects the sign character at index 0 and digits with leading zeros after it. The
		/// separator sits at index length - scale - 1 when scale is given, or is found by scanning
		/// when scale is -1. For negative values, '-' is written into the caller's array.
		/// </summary>
		internal DB2Decimal(char[] decValue, int scale, bool bWithTruncate)
		{
			bool traceOn = !global::System.Environment.HasShutdownStarted && global::IBM.Data.DB2.DB2Trace.IsTraceOn();
			ulong pfCaller = 0uL;
			if (traceOn)
			{
				global::IBM.Data.DB2.DB2Trace.PDEntry2(446825695u, 6u, 0, (object)decValue, 13u, 0, scale);
			}
			m_precision = 0;
			m_scale = 0;
			m_stringvalue = "";
			m_bWithTruncate = bWithTruncate;
			try
			{
				int length = decValue.Length;
				if (traceOn)
				{
					global::IBM.Data.DB2.DB2Trace.PDData2(446825695u, 10u, 13u, 0, length, 34u, 0, char.IsDigit(decValue[0]));
				}
				if (length < 4 || char.IsDigit(decValue[0]))
				{
					global::IBM.Data.DB2.ADP.TraceException(new global::System.Exception("len < 4 || Char.IsDigit( decValue[0] )"));
				}
				int position = 1;
				m_precision = 0;
				while (decValue[position] == '0' && position < length)
				{
					position++;
				}
				int start = position;
				// For "+00.50" with scale 2, start and position are both 3, at the separator.
				if (scale != -1)
				{
					position = length - scale - 1;
				}
				else
				{
					while (char.IsDigit(decValue[position]) && position < length)
					{
						position++;
					}
				}
				// With no integer digit left, start steps back to keep one '0', and the precision
				// drops by one so that zero is not counted. "+00.50" gives "0.50" with precision
				// 2.
				if (start == position)
				{
					m_precision--;
					start--;
				}
				// Writes the sign into the slot just before the kept digits, so the string slice
				// below includes it.
				if (decValue[0] == '-')
				{
					m_precision--;
					start--;
					decValue[start] = '-';
				}
				int lastIndex = length - 1;
				m_scale = lastIndex - position;
				m_precision += lastIndex - start;
				// With scale 0 the separator is the last character, so it is left out of the
				// stored text.
				length = ((m_scale != 0) ? (lastIndex + 1) : lastIndex);
				if (m_precision > MaxPrecision || m_scale > MaxScale)
				{
					throw global::IBM.Data.DB2.ADP.DB2Types_DecimalOverflow();
				}
				if (m_precision == 0)
				{
					m_precision = 1;
				}
				m_stringvalue = new string(decValue, start, length - start);
				m_hasdecimal = false;
				m_decimalvalue = 0m;
				m_notNull = true;
			}
			finally
			{
				if (traceOn)
				{
					global::IBM.Data.DB2.DB2Trace.PDExit3(446825695u, 0, pfCaller, 6u, 0, (object)m_stringvalue, 13u, 0, m_precision, 13u, 0, m_scale);
				}
			}
		}

		/// <summary>
		/// Parses normally. On overflow it returns decimal's extreme value with the input's sign,
		/// by setting all 96 bits at scale 0.
		/// </summary>
		private decimal ValueRound(string sval)
		{
			try
			{
				return decimal.Parse(sval);
			}
			catch (global::System.OverflowException)
			{
				string trimmed = sval.Trim();
				if (trimmed.StartsWith("-"))
				{
					return new decimal(-1, -1, -1, isNegative: true, 0);
				}
				return new decimal(-1, -1, -1, isNegative: false, 0);
			}
		}

		public override string ToString()
		{
			bool traceOn = !global::System.Environment.HasShutdownStarted && global::IBM.Data.DB2.DB2Trace.IsTraceOn();
			ulong pfCaller = 0uL;
			if (traceOn)
			{
				global::IBM.Data.DB2.DB2Trace.PDEntry(446891606u);
			}
			string result;
			if (!m_notNull)
			{
				result = "Null";
			}
			else
			{
				// For values built from text, this returns the normalized input rather than a new
				// format of the decimal.
				result = m_stringvalue;
			}
			if (traceOn)
			{
				global::IBM.Data.DB2.DB2Trace.PDExit1(446891606u, 0, pfCaller, 6u, 0, result);
			}
			return result;
		}

		public static explicit operator decimal(DB2Decimal source)
		{
			bool traceOn = !global::System.Environment.HasShutdownStarted && global::IBM.Data.DB2.DB2Trace.IsTraceOn();
			ulong pfCaller = 0uL;
			if (traceOn)
			{
				global::IBM.Data.DB2.DB2Trace.PDEntry1(446891604u, 6u, 0, (object)source);
			}
			// Reads Value, so a null source throws DB2NullValueException and more than 29 digits
			// throws DB2TruncateException.
			decimal value = source.Value;
			if (traceOn)
			{
				global::IBM.Data.DB2.DB2Trace.PDExit1(446891604u, 0, pfCaller, 35u, 0, value);
			}
			return value;
		}

		public static implicit operator DB2Decimal(decimal source)
		{
			bool traceOn = !global::System.Environment.HasShutdownStarted && global::IBM.Data.DB2.DB2Trace.IsTraceOn();
			ulong pfCaller = 0uL;
			if (traceOn)
			{
				global::IBM.Data.DB2.DB2Trace.PDEntry1(446891605u, 35u, 0, (object)source);
			}
			// Always succeeds, because decimal's own text never exceeds MaxPrecision.
			DB2Decimal converted = new DB2Decimal(source);
			if (traceOn)
			{
				global::IBM.Data.DB2.DB2Trace.PDExit1(446891605u, 0, pfCaller, 6u, 0, (object)converted);
			}
			return converted;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
