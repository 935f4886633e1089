using System;
using System.Globalization;
using System.Text;

namespace IBM.Data.Prireria
{
/// <summary>
/// An IEEE 754-2008 decimal floating-point number: a sign, a coefficient of decimal digits and an
/// exponent (value = coefficient * 10^exponent), or a special value (NaN, sNaN, Infinity). It
/// reads and writes the decimal64 and decimal128 interchange formats in densely packed decimal
/// (DPD) encoding, and converts from and to text. Apart from the cached m_densePack it does not
/// change after construction, so copies of an IfxDecimalFloat may share one instance.
///
/// Byte layout, for the (byte*, int, ushort) constructor and for m_densePack alike: big-endian,
/// byte 0 holds the sign bit and the start of the combination field. The parameter code reverses
/// the machine-order (little-endian) CLI_C_DECIMAL64/128 buffer before calling the constructor,
/// and IfxDataBuffer passes the row bytes on unchanged, so rows carry DECFLOAT values most
/// significant byte first, and a packed value goes back to a C buffer reversed.
/// </summary>
internal sealed class DecimalNumber
{
    [Flags]
    internal enum Indicators
    {
        NaN = 1,
        sNaN = 2,
        Infinity = 4,
        Negative = 8,
    }

    internal static readonly DecimalNumber Zero = new DecimalNumber(0L, 0);

    /// <summary>
    /// The packed bytes, filled by GetDenselyPackedValue or NumberToDecimal128 and kept for reuse.
    /// </summary>
    internal byte[] m_densePack;

    private Indicators m_flags;

    /// <summary>
    /// Coefficient digits (0 to 9), most significant first, without leading zeros ({0} for zero).
    /// A NaN keeps its payload here; Infinity has {0}.
    /// </summary>
    private byte[] m_digits;

    private int m_exponent;

    /// <summary>
    /// Reads a packed value: length 8 is decimal64, 16 is decimal128, in the byte order described
    /// above.
    /// </summary>
    internal unsafe DecimalNumber(byte* value, int offset, ushort length)
    {
        if (length != 8 && length != 16)
        {
            throw new ArgumentOutOfRangeException("length");
        }

        int digits, bias, exponentBits;
        GetFormat(length == 8, out digits, out bias, out exponentBits);

        byte[] bytes = new byte[length];
        for (int i = 0; i < length; i++)
        {
            bytes[i] = value[offset + i];
        }

        if (GetBits(bytes, 0, 1) == 1)
        {
            m_flags = Indicators.Negative;
        }

        // The trailing digits, three to each 10-bit declet, follow the combination field (5 bits)
        // and the exponent continuation.
        byte[] coefficient = new byte[digits];
        for (int i = 0; i < (digits - 1) / 3; i++)
        {
            DecodeDeclet(GetBits(bytes, 6 + exponentBits + 10 * i, 10), coefficient, 1 + 3 * i);
        }

        int combination = GetBits(bytes, 1, 5);
        if ((combination & 0x1E) == 0x1E)
        {
            if ((combination & 1) == 0)
            {
                m_flags |= Indicators.Infinity;
                m_digits = new byte[] { 0 };
            }
            else
            {
                // The first exponent continuation bit tells a signaling NaN; the trailing digits
                // are its payload.
                m_flags |= GetBits(bytes, 6, 1) == 1 ? Indicators.sNaN : Indicators.NaN;
                m_digits = StripLeadingZeros(coefficient, 1, digits - 1);
            }
            m_exponent = 0;
        }
        else
        {
            int exponentHigh;
            if ((combination & 0x18) == 0x18)
            {
                // 11xxy: the leading digit is 8 or 9 (y), xx are the top exponent bits.
                exponentHigh = (combination >> 1) & 3;
                coefficient[0] = (byte)(8 | (combination & 1));
            }
            else
            {
                // xxddd: xx are the top exponent bits, ddd the leading digit (0 to 7).
                exponentHigh = combination >> 3;
                coefficient[0] = (byte)(combination & 7);
            }
            m_exponent = ((exponentHigh << exponentBits) | GetBits(bytes, 6, exponentBits)) - bias;
            m_digits = StripLeadingZeros(coefficient, 0, digits);
        }
    }

    /// <summary>
    /// Parses text: an optional sign, digits with an optional decimal separator, and an optional
    /// exponent (E or e, optional sign, digits); or Infinity / Inf, NaN or sNaN (any case, a NaN
    /// may carry payload digits). Signs and the separator are the current culture's, as in the
    /// text ToString writes. The result is rounded to the context's digits with its rounding mode;
    /// an exponent out of range overflows (Infinity, or the largest value where the rounding mode
    /// never rounds away from zero) or underflows (subnormal rounding, down to zero).
    /// </summary>
    internal DecimalNumber(string value, DecimalContext context)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }

        NumberFormatInfo nfi = NumberFormatInfo.CurrentInfo;
        string s = value.Trim();
        int pos = 0;
        if (ReadSign(s, ref pos, nfi))
        {
            m_flags = Indicators.Negative;
        }
        string rest = s.Substring(pos);

        int digits, bias, exponentBits;
        GetFormat(context.IsDecimal64, out digits, out bias, out exponentBits);

        if (string.Equals(rest, "Infinity", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(rest, "Inf", StringComparison.OrdinalIgnoreCase))
        {
            m_flags |= Indicators.Infinity;
            m_digits = new byte[] { 0 };
            m_exponent = 0;
        }
        else if (rest.StartsWith("NaN", StringComparison.OrdinalIgnoreCase) ||
                 rest.StartsWith("sNaN", StringComparison.OrdinalIgnoreCase))
        {
            bool signaling = rest[0] == 's' || rest[0] == 'S';
            int start = signaling ? 4 : 3;
            byte[] payload = new byte[rest.Length - start];
            for (int i = start; i < rest.Length; i++)
            {
                if (rest[i] < '0' || rest[i] > '9')
                {
                    throw new FormatException();
                }
                payload[i - start] = (byte)(rest[i] - '0');
            }
            m_digits = StripLeadingZeros(payload, 0, payload.Length);
            // A payload must leave the leading digit of the coefficient free.
            if (m_digits.Length > digits - 1)
            {
                throw new FormatException();
            }
            m_flags |= signaling ? Indicators.sNaN : Indicators.NaN;
            m_exponent = 0;
        }
        else
        {
            string separator = nfi.NumberDecimalSeparator;
            byte[] coefficient = new byte[rest.Length];
            int count = 0;
            int fractionDigits = 0;
            bool point = false;
            int i = pos;
            while (i < s.Length)
            {
                char c = s[i];
                if (c >= '0' && c <= '9')
                {
                    coefficient[count++] = (byte)(c - '0');
                    if (point)
                    {
                        fractionDigits++;
                    }
                    i++;
                }
                else if (!point && Matches(s, i, separator))
                {
                    point = true;
                    i += separator.Length;
                }
                else
                {
                    break;
                }
            }
            if (count == 0)
            {
                throw new FormatException();
            }

            long exponent = 0;
            if (i < s.Length && (s[i] == 'E' || s[i] == 'e'))
            {
                i++;
                bool exponentNegative = ReadSign(s, ref i, nfi);
                int exponentStart = i;
                while (i < s.Length && s[i] >= '0' && s[i] <= '9')
                {
                    // Past 10^12 the value is out of range anyway; stop growing so it cannot wrap.
                    if (exponent < 1000000000000L)
                    {
                        exponent = exponent * 10 + (s[i] - '0');
                    }
                    i++;
                }
                if (i == exponentStart)
                {
                    throw new FormatException();
                }
                if (exponentNegative)
                {
                    exponent = -exponent;
                }
            }
            if (i != s.Length)
            {
                throw new FormatException();
            }

            m_digits = StripLeadingZeros(coefficient, 0, count);
            exponent -= fractionDigits;
            Fit(ref m_digits, ref exponent, ref m_flags, context);
            m_exponent = (int)exponent;
        }
    }

    /// <summary>
    /// value * 10^-scale, exact (a long has at most 19 digits), in the 34-digit format.
    /// </summary>
    internal DecimalNumber(long value, int scale)
    {
        ulong magnitude;
        if (value < 0)
        {
            m_flags = Indicators.Negative;
            magnitude = (ulong)(-(value + 1)) + 1;
        }
        else
        {
            magnitude = (ulong)value;
        }

        string text = magnitude.ToString(CultureInfo.InvariantCulture);
        m_digits = new byte[text.Length];
        for (int i = 0; i < text.Length; i++)
        {
            m_digits[i] = (byte)(text[i] - '0');
        }

        long exponent = -(long)scale;
        Fit(ref m_digits, ref exponent, ref m_flags, DecimalContext.DecFloat34);
        m_exponent = (int)exponent;
    }

    /// <summary>
    /// A special value (NaN, sNaN, Infinity, with Negative for the sign) with no payload; with no
    /// special flag it is a zero. Specials are alike in every context.
    /// </summary>
    internal DecimalNumber(Indicators flags, DecimalContext context)
    {
        m_flags = flags;
        m_digits = new byte[] { 0 };
        m_exponent = 0;
    }

    internal bool IsNan
    {
        get { return (m_flags & (Indicators.NaN | Indicators.sNaN)) != 0; }
    }

    internal bool IsNegative
    {
        get { return (m_flags & Indicators.Negative) != 0; }
    }

    internal bool IsSpecial
    {
        get { return (m_flags & (Indicators.NaN | Indicators.sNaN | Indicators.Infinity)) != 0; }
    }

    /// <summary>
    /// Number of coefficient digits (1 for zero).
    /// </summary>
    internal byte Precision
    {
        get { return (byte)m_digits.Length; }
    }

    /// <summary>
    /// Digits after the decimal point, that is minus the exponent (negative for a positive exponent).
    /// </summary>
    internal short Scale
    {
        get { return (short)(-m_exponent); }
    }

    /// <summary>
    /// Packs the value in the context's format (rounded to it first if it has more digits or a
    /// wider exponent) and keeps the bytes in m_densePack.
    /// </summary>
    internal byte[] GetDenselyPackedValue(DecimalContext context)
    {
        m_densePack = Encode(context);
        return m_densePack;
    }

    /// <summary>
    /// Packs the value as decimal128 into m_densePack, whatever context it came from.
    /// </summary>
    internal byte[] NumberToDecimal128()
    {
        m_densePack = Encode(DecimalContext.DecFloat34);
        return m_densePack;
    }

    /// <summary>
    /// The to-scientific-string form: plain notation when the exponent is not positive and the
    /// adjusted exponent is at least -6 ("7.50", "0.000001"), else one digit before the separator
    /// and an exponent ("1E+3", "1.23E-7"). Specials read "Infinity", "NaN", "sNaN" (a NaN payload
    /// follows), with a minus sign when negative.
    /// </summary>
    public override string ToString()
    {
        NumberFormatInfo nfi = NumberFormatInfo.CurrentInfo;
        StringBuilder sb = new StringBuilder();
        if (IsNegative)
        {
            sb.Append(nfi.NegativeSign);
        }
        if (!AppendSpecial(sb))
        {
            long adjusted = (long)m_exponent + m_digits.Length - 1;
            if (m_exponent <= 0 && adjusted >= -6)
            {
                AppendPlain(sb, nfi);
            }
            else
            {
                sb.Append((char)('0' + m_digits[0]));
                if (m_digits.Length > 1)
                {
                    sb.Append(nfi.NumberDecimalSeparator);
                    AppendDigits(sb, 1, m_digits.Length - 1);
                }
                sb.Append('E');
                sb.Append(adjusted >= 0 ? nfi.PositiveSign : nfi.NegativeSign);
                sb.Append(Math.Abs(adjusted).ToString(CultureInfo.InvariantCulture));
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Plain notation with no exponent: "1000" for 1E+3, "0.00000012" for 1.2E-7. Specials read as
    /// in ToString.
    /// </summary>
    internal string ToDecimalString()
    {
        NumberFormatInfo nfi = NumberFormatInfo.CurrentInfo;
        StringBuilder sb = new StringBuilder();
        if (IsNegative)
        {
            sb.Append(nfi.NegativeSign);
        }
        if (!AppendSpecial(sb))
        {
            AppendPlain(sb, nfi);
        }
        return sb.ToString();
    }

    private bool AppendSpecial(StringBuilder sb)
    {
        if ((m_flags & Indicators.Infinity) != 0)
        {
            sb.Append("Infinity");
        }
        else if (IsNan)
        {
            sb.Append((m_flags & Indicators.sNaN) != 0 ? "sNaN" : "NaN");
            if (m_digits.Length > 1 || m_digits[0] != 0)
            {
                AppendDigits(sb, 0, m_digits.Length);
            }
        }
        else
        {
            return false;
        }
        return true;
    }

    private void AppendPlain(StringBuilder sb, NumberFormatInfo nfi)
    {
        if (m_exponent >= 0)
        {
            AppendDigits(sb, 0, m_digits.Length);
            if (m_digits.Length > 1 || m_digits[0] != 0)
            {
                sb.Append('0', m_exponent);
            }
        }
        else
        {
            int point = m_digits.Length + m_exponent;
            if (point > 0)
            {
                AppendDigits(sb, 0, point);
                sb.Append(nfi.NumberDecimalSeparator);
                AppendDigits(sb, point, m_digits.Length - point);
            }
            else
            {
                sb.Append('0');
                sb.Append(nfi.NumberDecimalSeparator);
                sb.Append('0', -point);
                AppendDigits(sb, 0, m_digits.Length);
            }
        }
    }

    private void AppendDigits(StringBuilder sb, int start, int count)
    {
        for (int i = start; i < start + count; i++)
        {
            sb.Append((char)('0' + m_digits[i]));
        }
    }

    private byte[] Encode(DecimalContext context)
    {
        int digits, bias, exponentBits;
        GetFormat(context.IsDecimal64, out digits, out bias, out exponentBits);

        byte[] coefficient = m_digits;
        long exponent = m_exponent;
        Indicators flags = m_flags;
        Fit(ref coefficient, ref exponent, ref flags, context);

        byte[] result = new byte[context.IsDecimal64 ? 8 : 16];
        byte[] full = new byte[digits];
        Array.Copy(coefficient, 0, full, digits - coefficient.Length, coefficient.Length);

        if ((flags & Indicators.Negative) != 0)
        {
            SetBits(result, 0, 1, 1);
        }

        if ((flags & Indicators.Infinity) != 0)
        {
            SetBits(result, 1, 5, 0x1E);
            return result;
        }

        if ((flags & (Indicators.NaN | Indicators.sNaN)) != 0)
        {
            SetBits(result, 1, 5, 0x1F);
            if ((flags & Indicators.sNaN) != 0)
            {
                SetBits(result, 6, 1, 1);
            }
        }
        else
        {
            int biased = (int)exponent + bias;
            int exponentHigh = biased >> exponentBits;
            int combination;
            if (full[0] < 8)
            {
                combination = (exponentHigh << 3) | full[0];
            }
            else
            {
                combination = 0x18 | (exponentHigh << 1) | (full[0] & 1);
            }
            SetBits(result, 1, 5, combination);
            SetBits(result, 6, exponentBits, biased & ((1 << exponentBits) - 1));
        }

        for (int i = 0; i < (digits - 1) / 3; i++)
        {
            SetBits(result, 6 + exponentBits + 10 * i, 10,
                EncodeDeclet(full[1 + 3 * i], full[2 + 3 * i], full[3 + 3 * i]));
        }
        return result;
    }

    /// <summary>
    /// decimal64: 16 digits, bias 398, 8 exponent continuation bits; decimal128: 34 digits, bias
    /// 6176, 12 bits.
    /// </summary>
    private static void GetFormat(bool decimal64, out int digits, out int bias, out int exponentBits)
    {
        if (decimal64)
        {
            digits = 16;
            bias = 398;
            exponentBits = 8;
        }
        else
        {
            digits = 34;
            bias = 6176;
            exponentBits = 12;
        }
    }

    /// <summary>
    /// Brings a value into the context's format: at most its digits, the exponent between -bias
    /// and the largest one (3 * 2^exponentBits - 1 - bias), rounding with the context's mode. A
    /// value too large becomes Infinity, or the largest finite value where the rounding mode
    /// does not round away from zero; a value too small for the smallest exponent is rounded at
    /// that exponent (possibly to zero); an exponent above the largest one is lowered by padding
    /// the coefficient with zeros. A NaN payload keeps its lowest digits - 1 digits.
    /// </summary>
    private static void Fit(ref byte[] coefficient, ref long exponent, ref Indicators flags, DecimalContext context)
    {
        int digits, bias, exponentBits;
        GetFormat(context.IsDecimal64, out digits, out bias, out exponentBits);

        if ((flags & (Indicators.NaN | Indicators.sNaN)) != 0)
        {
            if (coefficient.Length > digits - 1)
            {
                coefficient = StripLeadingZeros(coefficient, coefficient.Length - (digits - 1), digits - 1);
            }
            exponent = 0;
            return;
        }
        if ((flags & Indicators.Infinity) != 0)
        {
            coefficient = new byte[] { 0 };
            exponent = 0;
            return;
        }

        long minExponent = -bias;
        long maxExponent = (3L << exponentBits) - 1 - bias;
        long maxAdjusted = maxExponent + digits - 1;

        if (!IsZero(coefficient))
        {
            long drop = Math.Max(coefficient.Length - digits, minExponent - exponent);
            if (drop > 0)
            {
                coefficient = RoundOff(coefficient, drop, context.m_round, (flags & Indicators.Negative) != 0);
                exponent += drop;
                if (coefficient.Length > digits)
                {
                    // The carry out of 99..9 gave one digit too many; the last one is a zero.
                    Array.Resize(ref coefficient, coefficient.Length - 1);
                    exponent++;
                }
            }
        }

        if (IsZero(coefficient))
        {
            coefficient = new byte[] { 0 };
            exponent = Math.Min(Math.Max(exponent, minExponent), maxExponent);
            return;
        }

        if (exponent + coefficient.Length - 1 > maxAdjusted)
        {
            bool negative = (flags & Indicators.Negative) != 0;
            IfxRoundingMode mode = context.m_round;
            if (mode == IfxRoundingMode.Down || (mode == IfxRoundingMode.Ceiling && negative) ||
                (mode == IfxRoundingMode.Floor && !negative))
            {
                coefficient = new byte[digits];
                for (int i = 0; i < digits; i++)
                {
                    coefficient[i] = 9;
                }
                exponent = maxExponent;
            }
            else
            {
                flags |= Indicators.Infinity;
                coefficient = new byte[] { 0 };
                exponent = 0;
            }
            return;
        }

        if (exponent > maxExponent)
        {
            Array.Resize(ref coefficient, coefficient.Length + (int)(exponent - maxExponent));
            exponent = maxExponent;
        }
    }

    /// <summary>
    /// Removes the last drop digits (drop may exceed the length: then nothing is kept), rounding
    /// the kept ones by the mode.
    /// </summary>
    private static byte[] RoundOff(byte[] coefficient, long drop, IfxRoundingMode mode, bool negative)
    {
        int keep = drop >= coefficient.Length ? 0 : coefficient.Length - (int)drop;

        // The first dropped digit, and whether anything after it is nonzero, tell how the
        // dropped part compares with half a unit of the last kept digit.
        int first = drop > coefficient.Length ? 0 : coefficient[keep];
        bool restNonZero = false;
        for (int i = drop > coefficient.Length ? 0 : keep + 1; i < coefficient.Length; i++)
        {
            if (coefficient[i] != 0)
            {
                restNonZero = true;
                break;
            }
        }
        bool droppedNonZero = first != 0 || restNonZero;
        int lastKept = keep > 0 ? coefficient[keep - 1] : 0;

        bool up;
        switch (mode)
        {
            case IfxRoundingMode.HalfUp:
                up = first >= 5;
                break;
            case IfxRoundingMode.Down:
                up = false;
                break;
            case IfxRoundingMode.Ceiling:
                up = droppedNonZero && !negative;
                break;
            case IfxRoundingMode.Floor:
                up = droppedNonZero && negative;
                break;
            default:
                up = first > 5 || (first == 5 && (restNonZero || (lastKept & 1) == 1));
                break;
        }

        byte[] result = new byte[keep];
        Array.Copy(coefficient, result, keep);
        if (up)
        {
            int i = keep - 1;
            while (i >= 0 && result[i] == 9)
            {
                result[i] = 0;
                i--;
            }
            if (i >= 0)
            {
                result[i]++;
            }
            else
            {
                byte[] longer = new byte[keep + 1];
                longer[0] = 1;
                Array.Copy(result, 0, longer, 1, keep);
                result = longer;
            }
        }
        return result.Length == 0 ? new byte[] { 0 } : result;
    }

    private static bool IsZero(byte[] coefficient)
    {
        for (int i = 0; i < coefficient.Length; i++)
        {
            if (coefficient[i] != 0)
            {
                return false;
            }
        }
        return true;
    }

    private static byte[] StripLeadingZeros(byte[] source, int start, int count)
    {
        if (count <= 0)
        {
            return new byte[] { 0 };
        }
        int first = start;
        while (first < start + count - 1 && source[first] == 0)
        {
            first++;
        }
        byte[] result = new byte[start + count - first];
        Array.Copy(source, first, result, 0, result.Length);
        return result;
    }

    private static bool ReadSign(string s, ref int pos, NumberFormatInfo nfi)
    {
        if (Matches(s, pos, nfi.NegativeSign))
        {
            pos += nfi.NegativeSign.Length;
            return true;
        }
        if (Matches(s, pos, nfi.PositiveSign))
        {
            pos += nfi.PositiveSign.Length;
        }
        return false;
    }

    private static bool Matches(string s, int pos, string part)
    {
        return part.Length > 0 && pos + part.Length <= s.Length &&
               string.CompareOrdinal(s, pos, part, 0, part.Length) == 0;
    }

    /// <summary>
    /// Bits of a packed value, counted from the most significant bit of byte 0.
    /// </summary>
    private static int GetBits(byte[] bytes, int start, int count)
    {
        int result = 0;
        for (int i = start; i < start + count; i++)
        {
            result = (result << 1) | ((bytes[i >> 3] >> (7 - (i & 7))) & 1);
        }
        return result;
    }

    private static void SetBits(byte[] bytes, int start, int count, int value)
    {
        for (int i = 0; i < count; i++)
        {
            if (((value >> (count - 1 - i)) & 1) != 0)
            {
                bytes[(start + i) >> 3] |= (byte)(0x80 >> ((start + i) & 7));
            }
        }
    }

    // A declet holds three digits in 10 bits, named p q r s t u v w x y from the top. A digit of
    // 8 or 9 ("large") keeps only its low bit. With v = 0 no digit is large: pqr, stu and wxy
    // are the three digits. With v = 1, wx = 00, 01 or 10 says the last, middle or first digit is
    // the only large one; with wx = 11, st = 00, 01 or 10 says the first two, the outer two or
    // the last two are large, and st = 11 all three. Bits left over carry the low bits of the
    // small digits.

    private static int EncodeDeclet(int d2, int d1, int d0)
    {
        int large = ((d2 >> 3) << 2) | ((d1 >> 3) << 1) | (d0 >> 3);
        switch (large)
        {
            case 0:
                return (d2 << 7) | (d1 << 4) | d0;
            case 1:
                return (d2 << 7) | (d1 << 4) | 0x8 | (d0 & 1);
            case 2:
                return (d2 << 7) | ((d0 & 6) << 4) | ((d1 & 1) << 4) | 0xA | (d0 & 1);
            case 4:
                return ((d0 & 6) << 7) | ((d2 & 1) << 7) | (d1 << 4) | 0xC | (d0 & 1);
            case 6:
                return ((d0 & 6) << 7) | ((d2 & 1) << 7) | ((d1 & 1) << 4) | 0xE | (d0 & 1);
            case 5:
                return ((d1 & 6) << 7) | ((d2 & 1) << 7) | 0x20 | ((d1 & 1) << 4) | 0xE | (d0 & 1);
            case 3:
                return (d2 << 7) | 0x40 | ((d1 & 1) << 4) | 0xE | (d0 & 1);
            default:
                return ((d2 & 1) << 7) | 0x60 | ((d1 & 1) << 4) | 0xE | (d0 & 1);
        }
    }

    private static void DecodeDeclet(int declet, byte[] digits, int at)
    {
        int pqr = declet >> 7;
        int stu = (declet >> 4) & 7;
        int y = declet & 1;
        int d2, d1, d0;
        if ((declet & 8) == 0)
        {
            d2 = pqr;
            d1 = stu;
            d0 = declet & 7;
        }
        else
        {
            switch ((declet >> 1) & 3)
            {
                case 0:
                    d2 = pqr;
                    d1 = stu;
                    d0 = 8 | y;
                    break;
                case 1:
                    d2 = pqr;
                    d1 = 8 | (stu & 1);
                    d0 = (stu & 6) | y;
                    break;
                case 2:
                    d2 = 8 | (pqr & 1);
                    d1 = stu;
                    d0 = (pqr & 6) | y;
                    break;
                default:
                    switch (stu >> 1)
                    {
                        case 0:
                            d2 = 8 | (pqr & 1);
                            d1 = 8 | (stu & 1);
                            d0 = (pqr & 6) | y;
                            break;
                        case 1:
                            d2 = 8 | (pqr & 1);
                            d1 = (pqr & 6) | (stu & 1);
                            d0 = 8 | y;
                            break;
                        case 2:
                            d2 = pqr;
                            d1 = 8 | (stu & 1);
                            d0 = 8 | y;
                            break;
                        default:
                            d2 = 8 | (pqr & 1);
                            d1 = 8 | (stu & 1);
                            d0 = 8 | y;
                            break;
                    }
                    break;
            }
        }
        digits[at] = (byte)d2;
        digits[at + 1] = (byte)d1;
        digits[at + 2] = (byte)d0;
    }
}
}
