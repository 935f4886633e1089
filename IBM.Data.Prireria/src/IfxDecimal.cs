/*
 * Holds a decimal number of up to 31 digits of precision and 31 of scale, kept as normalised text
 * with precision and scale counts and a null flag, which lets it hold values wider than decimal. A
 * value is built in one of three ways: from a decimal, whose ToString text is used and whose
 * decimal is cached at once; from a string through Parse or the internal string constructor; or
 * from a digit buffer through the internal char[] constructor. Both text constructors strip the
 * sign and leading zeros, count digits, reject more than 31 and leave the decimal uncached. Value
 * and ValueApproximate parse the text on first use: Value refuses anything that cannot fit, and
 * ValueApproximate clamps when the buffer constructor asked for truncation. The arithmetic,
 * comparison and extra conversion members at the end all throw NotImplementedException.
 */
using System;
using System.Globalization;
using System.Data.SqlTypes;
using Microsoft.Win32;

namespace IBM.Data.Prireria
{
    public struct IfxDecimal : IComparable, INullable
    {
      /// <summary>
      /// Static initialisers run in textual order, so MaxPrecision and MaxScale must stay above
      /// MaxValue and MinValue. The string constructor checks against them, and if they were still
      /// 0 the 31-digit strings would fail the limit check and break type initialisation.
      /// </summary>
      public static readonly int MaxPrecision = 31;
      public static readonly int MaxScale = 31;
      /// <summary>
      /// This holds exactly MaxPrecision digits with scale 0, which is wider than decimal, so Value
      /// throws IfxTruncateException for it.
      /// </summary>
      public static readonly IfxDecimal MaxValue = IfxDecimal.Parse("9999999999999999999999999999999");
      public static readonly IfxDecimal MinValue = IfxDecimal.Parse("-9999999999999999999999999999999");
      public static readonly IfxDecimal MinusOne = new IfxDecimal(-1m);
      public static readonly IfxDecimal One = new IfxDecimal(1m);
      public static readonly IfxDecimal Zero = new IfxDecimal(0m);
      /// <summary>
      /// This is built from a double, so it carries only the digits that the double-to-decimal
      /// conversion keeps.
      /// </summary>
      public static readonly IfxDecimal Pi = new IfxDecimal(Convert.ToDecimal(Math.PI));
      public static readonly IfxDecimal E = new IfxDecimal(Convert.ToDecimal(Math.E));
     
      /// <summary>
      /// This is the default struct, with m_notNull false and m_stringvalue null. ToString,
      /// Precision, Scale, Value and ValueApproximate each check m_notNull before touching the
      /// other fields.
      /// </summary>
      public static readonly IfxDecimal Null = new IfxDecimal();
     
      /// <summary>
      /// Only the buffer constructor sets this to true. It makes ValueApproximate clamp to
      /// decimal.MinValue or decimal.MaxValue instead of throwing on overflow.
      /// </summary>
      private bool m_bWithTruncate;
      /// <summary>
      /// This is meaningful only while m_hasdecimal is true. The text constructors leave it at 0
      /// until Value or ValueApproximate parses m_stringvalue.
      /// </summary>
      private decimal m_decimalvalue;
      /// <summary>
      /// The normalised text: an optional '-', integer digits without leading zeros, then the
      /// separator and fraction digits. ToString returns it, and Value and ValueApproximate parse
      /// it.
      /// </summary>
      private string  m_stringvalue;
      private bool m_notNull;
      private bool m_hasdecimal;
      /// <summary>
      /// Counts the digits of the integer and fraction parts, leaving out the sign, the separator
      /// and leading zeros.
      /// </summary>
      private int m_precision;
      /// <summary>
      /// Counts the digits after the separator, trailing zeros included; for example, 12.50 has
      /// scale 2.
      /// </summary>
      private int m_scale;

      #region Constructors

    
      /// <summary>
      /// Null input throws ArgumentNull. Otherwise the string constructor does the work, and only
      /// if it rejects the text is the exact literal "Null" turned into the Null value.
      /// </summary>
      public static IfxDecimal Parse(string szDecimal)
      {
        bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
        ulong tracePoint = 0;
        if (bTrace)
          IfxTrace.PDEntry1(IfxTraceKey.kPDIfxDecimal_Parse_string, IfxTraceCategory.String, IfxTraceCategory.Private, szDecimal);

        if (szDecimal != null)
        {
          IfxDecimal retval;
          try
          {
            retval = new IfxDecimal(szDecimal);
            if (bTrace) IfxTrace.PDExit1(IfxTraceKey.kPDIfxDecimal_Parse_string, IfxTraceCategory.EXIT, tracePoint, IfxTraceCategory.String, IfxTraceCategory.Private, retval);
            return retval;
          }
          catch (Exception e)
          {
            // This is checked only after the constructor has failed. "Null" fails there because
            // 'N' is not a digit, a sign or a separator.
            if (szDecimal == "Null")
            {
              retval = Null;
              if (bTrace) IfxTrace.PDExit1(IfxTraceKey.kPDIfxDecimal_Parse_string, IfxTraceCategory.EXIT, tracePoint, IfxTraceCategory.String, IfxTraceCategory.Private, retval);
              return retval;
            }
            // A failure that is a FormatException becomes a new IfxFormatException, and anything
            // else is passed to ADP.TraceException and thrown. Exit codes -1, -2 and -3 tell the
            // failure paths apart in the trace.
            if (e is FormatException)
            {
              if (bTrace) IfxTrace.PDExit(IfxTraceKey.kPDIfxDecimal_Parse_string, -1, tracePoint);
              throw ADP.TraceException(new IfxFormatException());
            }
            else
            {
              if (bTrace) IfxTrace.PDExit(IfxTraceKey.kPDIfxDecimal_Parse_string, -2, tracePoint);
              throw ADP.TraceException(e);
            }
          }


        }
        else
        {
          if (bTrace) IfxTrace.PDExit(IfxTraceKey.kPDIfxDecimal_Parse_string, -3, tracePoint);
          throw ADP.ArgumentNull("szDecimal");
        }
      }

     /// <summary>
     /// Precision and scale come from value.ToString(), which keeps the decimal's trailing zeros.
     /// For -12.50m the text is "-12.50", length 6; minus one for the sign gives 5, minus one for
     /// the separator gives precision 4, and scale is 2.
     /// </summary>
     public IfxDecimal(decimal value)
      {
        bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
        ulong tracePoint = 0;
        if (bTrace)
          IfxTrace.PDEntry1(IfxTraceKey.kPDIfxDecimal_IfxDecimal_decimal, IfxTraceCategory.Decimal, IfxTraceCategory.Private, value);

        int i;
        int precisionDecimal = -1;
        // decimal.ToString uses the current culture, so the separator in m_stringvalue is that
        // culture's separator.
        m_stringvalue = value.ToString();
        m_decimalvalue = value;
        // The decimal is already known, so Value and ValueApproximate return it without parsing.
        m_hasdecimal = true;
        m_notNull = true;
        m_bWithTruncate = false;
        
        m_precision = m_stringvalue.Length;
        if (value < (decimal)0)
          m_precision--;
        // Scans back from the end for the first non-digit, which is the separator. It stops before
        // index 0, so a leading '-' is never taken for it. If no separator is found, i ends at 0
        // and the value has no fraction.
        for (i = m_stringvalue.Length - 1; i > 0; i--)
        {
          if (!Char.IsDigit(m_stringvalue[i]))
          {
            m_precision--;
            precisionDecimal = i - 1;
            break;
          }
        }

        if (i != 0)
        {
          m_scale = m_stringvalue.Length - i - 1;
          // When exactly one integer digit is left, it may be the lone zero in front of the
          // separator, which is not counted. For "0.5": length 3, minus the separator gives 2, and
          // dropping that zero gives precision 1 with scale 1.
          if ((m_precision - m_scale) == 1)
          {
            if (bTrace)
              IfxTrace.PDData1(IfxTraceKey.kPDIfxDecimal_IfxDecimal_decimal, IfxTraceCategory.Data, IfxTraceCategory.Int32, IfxTraceCategory.Private, precisionDecimal);
            if (precisionDecimal == -1)
              ADP.TraceException(new Exception("indexDigitBeforeDecimal == -1"));
            else if (m_stringvalue[precisionDecimal] == '0')
              m_precision--;
          }
        }
        else
          m_scale = 0;
        if (bTrace)
          IfxTrace.PDExit3(IfxTraceKey.kPDIfxDecimal_IfxDecimal_decimal, IfxTraceCategory.EXIT, tracePoint, IfxTraceCategory.String, IfxTraceCategory.Private, m_stringvalue, IfxTraceCategory.Int32, IfxTraceCategory.Private, m_precision, IfxTraceCategory.Int32,
            IfxTraceCategory.Private, m_scale);
      }

      #endregion


      #region Operators
      /// <summary>
      /// Gets the precision of the value. Throws an Exception if the value is Null.
      /// </summary>
      public int Precision
      {
        get
        {
          bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
          ulong tracePoint = 0;
          if (bTrace)
            IfxTrace.PDEntry(IfxTraceKey.kPDIfxDecimal_Precision_get);

          // A null value has no digit count, so this throws instead of returning the 0 held in the
          // default struct.
          if (!m_notNull)
          {
            if (bTrace)
              IfxTrace.PDExit(IfxTraceKey.kPDIfxDecimal_Precision_get, -1, tracePoint);
            throw ADP.TraceException(new IfxNullValueException());
          }
          if (bTrace)
            IfxTrace.PDExit1(IfxTraceKey.kPDIfxDecimal_Precision_get, IfxTraceCategory.EXIT, tracePoint, IfxTraceCategory.Int32, IfxTraceCategory.Private, m_precision);
          return m_precision;
        }
      }

      /// <summary>
      /// Gets the scale of the value. Throws an Exception if the value is Null.
      /// </summary>
      public int Scale
      {
        get
        {
          bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
          ulong tracePoint = 0;
          if (bTrace)
            IfxTrace.PDEntry(IfxTraceKey.kPDIfxDecimal_Scale_get);

          // The same null rule as Precision applies, since default(IfxDecimal) holds scale 0.
          if (!m_notNull)
          {
            if (bTrace)
              IfxTrace.PDExit(IfxTraceKey.kPDIfxDecimal_Scale_get, -1, tracePoint);
            throw ADP.TraceException(new IfxNullValueException());
          }
          if (bTrace)
            IfxTrace.PDExit1(IfxTraceKey.kPDIfxDecimal_Scale_get, IfxTraceCategory.EXIT, tracePoint, IfxTraceCategory.Int32, IfxTraceCategory.Private, m_scale);
          return m_scale;
        }
      }

      /// <summary>
      /// Returns if the IfxDecimal instance is null or not.
      /// </summary>
      public bool IsNull
      {
        get 
        {
          bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
          ulong tracePoint = 0;
          if (bTrace)
            IfxTrace.PDEntry(IfxTraceKey.kPDIfxDecimal_IsNull_get);
          if (bTrace)
            IfxTrace.PDExit1(IfxTraceKey.kPDIfxDecimal_IsNull_get, IfxTraceCategory.EXIT, tracePoint, IfxTraceCategory.Boolean, IfxTraceCategory.Private, !m_notNull);
          // This is the only reader that works on a null instance without throwing.
          return !m_notNull;
        }
       }	

      /// <summary>
      /// Gets the value in local decimal type. Throws an Exception if the value is too small or too
      /// big to fit into a decimal type. Also throws an Exception if the value is Null.
      /// </summary>
      public decimal Value
      {
        get 
        {
           bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
          ulong tracePoint = 0;
          if (bTrace)
            IfxTrace.PDEntry(IfxTraceKey.kPDIfxDecimal_Value_get);


          if(!m_notNull)
          {
            if (bTrace)
              IfxTrace.PDExit(IfxTraceKey.kPDIfxDecimal_Value_get, -1, tracePoint);
            throw ADP.TraceException(new IfxNullValueException());
          }

          // A value built from text is parsed here on first read, and parsing is not tried above
          // 29 digits. Because this is a struct, the cached decimal is kept only in the copy the
          // getter runs on.
          if(!m_hasdecimal && m_precision <= 29)
          {
            m_decimalvalue = decimal.Parse(m_stringvalue);
            m_hasdecimal = true;
          }

          // Fewer than 29 digits always fit in decimal. More than 29 are refused with
          // IfxTruncateException. Exactly 29 may or may not fit, so that case is compared against
          // decimal's limits below.
          if (m_precision < 29)
          {
            // we don't need to check anything

          }
          else if (m_precision > 29)
          {
            if (bTrace)
              IfxTrace.PDExit(IfxTraceKey.kPDIfxDecimal_Value_get, -1, tracePoint);
            throw ADP.TraceException(new IfxTruncateException());
          }
          else
          {
            /*  check for overflow
                when m_precision == 29
                m_decimalvalue is 28 digits as decimal.Parse() rounds up decPart digits, so we have to compare the
                original string with the String from the value read */
            if (m_decimalvalue >= (decimal)0)
            {
              // This compares texts, not numbers: for two digit strings of equal length, the
              // greater text is the greater number. So a 29-digit integer above decimal.MaxValue's
              // 29-digit text is refused.
              if (m_stringvalue.CompareTo(decimal.MaxValue.ToString()) > 0)
              {
                if (bTrace)
                  IfxTrace.PDExit(IfxTraceKey.kPDIfxDecimal_Value_get, -2, tracePoint);
                throw ADP.TraceException(new IfxTruncateException());
              }
            }
            else
            {
              // decimal.MinValue's text starts with the same '-', so a greater text here means a
              // larger magnitude, that is, a value below decimal.MinValue.
              if (m_stringvalue.CompareTo(decimal.MinValue.ToString()) > 0)
              {
                if (bTrace)
                  IfxTrace.PDExit(IfxTraceKey.kPDIfxDecimal_Value_get, -3, tracePoint);
                throw ADP.TraceException(new IfxTruncateException());
              }
            }
          }
          if (bTrace)
            IfxTrace.PDExit1(IfxTraceKey.kPDIfxDecimal_Value_get, IfxTraceCategory.EXIT, tracePoint, IfxTraceCategory.Decimal, IfxTraceCategory.Private, m_decimalvalue);
          return m_decimalvalue; 
        }
      }

      /// <summary>
      /// Gets the value in local decimal type. If value is too big to fit, throws exception.
      /// Rounds of value if it has Decimal Portion is greater than 28. Throws Exception if
      /// value is Null.
      /// </summary>
      public decimal ValueApproximate
      {
        get
        {
           bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
          ulong tracePoint = 0;
          if (bTrace)
            IfxTrace.PDEntry(IfxTraceKey.kPDIfxDecimal_ValueApproximate_get);


          if (!m_notNull)
          {
            if (bTrace)
              IfxTrace.PDExit(IfxTraceKey.kPDIfxDecimal_ValueApproximate_get, -1, tracePoint);
            throw ADP.TraceException(new IfxNullValueException());
          }

          // Unlike Value, this has no 29-digit check. Without truncation, decimal.Parse decides:
          // it may round extra fraction digits and throws its own OverflowException when the
          // integer part is too large. With truncation, ValueRound clamps instead.
          if (!m_hasdecimal)
          {
            if (m_bWithTruncate)
              m_decimalvalue = ValueRound(m_stringvalue);
            else
              m_decimalvalue = decimal.Parse(m_stringvalue);
            m_hasdecimal = true;
          }
          if (bTrace)
            IfxTrace.PDExit1(IfxTraceKey.kPDIfxDecimal_ValueApproximate_get, IfxTraceCategory.EXIT, tracePoint, IfxTraceCategory.Decimal, IfxTraceCategory.Private, m_decimalvalue);
          return m_decimalvalue; 

  
        }
      }

      /// <summary>
      /// Returns the parsed decimal. On overflow it returns decimal.MinValue for text that starts
      /// with '-' after trimming, and decimal.MaxValue otherwise; for example, 31 nines gives
      /// decimal.MaxValue. Parse errors other than overflow are not caught here.
      /// </summary>
      private decimal ValueRound(string sval)
      {
        decimal tmpval = 0;

        try
        {
          tmpval = decimal.Parse(sval);
        }
        catch (OverflowException)
        {
          string tmpstr = sval.Trim();

          if (tmpstr.StartsWith("-"))
            tmpval = decimal.MinValue;
          else
            tmpval = decimal.MaxValue;
        }
      
        return tmpval;
      }

      // converts the given object to its string representation
      public override string ToString()
      {
        bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
        ulong tracePoint = 0;
        if (bTrace)
          IfxTrace.PDEntry(IfxTraceKey.kPDIfxDecimal_ToString);
        string sreturn;
        if(!m_notNull)
        {
          sreturn = "Null";
        }
        else
        {
          // Returns the stored text unchanged, so the trailing zeros and separator kept at
          // construction appear as they were.
          sreturn = m_stringvalue;
        }
        if (bTrace)
          IfxTrace.PDExit1(IfxTraceKey.kPDIfxDecimal_ToString, IfxTraceCategory.EXIT, tracePoint, IfxTraceCategory.String, IfxTraceCategory.Private, sreturn);
        return sreturn;
       }

      /// <summary>
      /// This function converts this instance of IfxDecimal type to C# Built In Decimal type. This also throws 
      /// an Exception if isNull is true, as on null value of IfxDecimal instance there is no proper way to convert 
      /// this to a C# built-in decimal type.
      /// </summary>
      public static explicit operator decimal(IfxDecimal source)
      {
        bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
        ulong tracePoint = 0;
        if (bTrace)
          IfxTrace.PDEntry1(IfxTraceKey.kPDIfxDecimal_decimal_IfxDecimal, IfxTraceCategory.String, IfxTraceCategory.Private, source);
        // This uses Value, so a null source, or one wider than decimal, throws instead of losing
        // digits.
        decimal retval = source.Value; 
      if (bTrace)
          IfxTrace.PDExit1(IfxTraceKey.kPDIfxDecimal_decimal_IfxDecimal, IfxTraceCategory.EXIT, tracePoint, IfxTraceCategory.Decimal, IfxTraceCategory.Private, retval);
        return retval;
      }

      public static implicit operator IfxDecimal(decimal source)
      {
        bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
        ulong tracePoint = 0;
        if (bTrace)
          IfxTrace.PDEntry1(446891603u, IfxTraceCategory.Decimal, IfxTraceCategory.Private, source);
        // Any decimal converts without error, and its precision and scale come from its ToString
        // text.
        IfxDecimal retval =  new IfxDecimal(source);
      if (bTrace)
          IfxTrace.PDExit1(446891603u, IfxTraceCategory.EXIT, tracePoint, IfxTraceCategory.String, IfxTraceCategory.Private, retval);
        return retval;
      }

      /// <summary>
      /// Normalises the input into retbuff while counting precision and scale. The accepted form is
      /// an optional sign, digits, at most one separator (the culture's first separator char or
      /// '.'), then digits; anything else throws IfxFormatException. For example, "-0012.50"
      /// becomes "-12.50" with precision 4 and scale 2.
      /// </summary>
      internal IfxDecimal(string decValue)
      {
      bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
      ulong tracePoint = 0;
        if (bTrace)
          IfxTrace.PDEntry1(IfxTraceKey.kPDIfxDecimal_IfxDecimal_string, IfxTraceCategory.String, IfxTraceCategory.Private, decValue);
        m_precision = 0;
        m_scale = 0;
        m_stringvalue = "";
        m_bWithTruncate = false;
        try
        {
          if (decValue == null)
            throw ADP.ArgumentNull("decValue");
          int digcnt = 0;
          int retstrlen = 0;
          int decvallen = decValue.Length;
          int trailingZeroCount = 0;
          // Only the first character of the culture's separator is used, and the output text
          // always uses this character, even when the input used '.'.
          char decimalChar = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];

          if (decvallen == 0)
            throw ADP.TraceException(new IfxFormatException());
          // The one extra slot leaves room for the '0' inserted before a separator that has no
          // integer digits, as when ".5" becomes "0.5".
          char[] retbuff = new char[decvallen + 1]; // max char length of the new string to return
          if (decValue[0] == '-')
          {
            digcnt++;
            retbuff[retstrlen++] = '-';
            // Starting at -1 cancels the '-' that will be counted when precision is later taken
            // from the buffer length.
            m_precision = -1;
          }
          else if (decValue[0] == '+')
          {
            // m_precision is 0
            digcnt++;
          }
          else
          {
            //m_precision is 0
            // no sign in the string
          }

          // Remove the leading zeroes 
          while ((digcnt < decvallen) && (decValue[digcnt] == '0'))
          {
            digcnt++;
          }
          // The input held only zeros after an optional sign, so the result is "0" with precision
          // 1, scale 0 and no sign kept.
          if (digcnt == decvallen)
          {
            //we have 0 as input and sign
            retbuff[0] = '0';
            m_precision = 1;
            m_scale = 0;
            retstrlen = 1;

          }
          else
          {
            //if its not any of the valid characters
            if (!Char.IsDigit(decValue[digcnt]))
            {
              if ((decValue[digcnt] == decimalChar) || (decValue[digcnt] == '.'))
              {
                // A separator with no integer digits gets a '0' in front of it, and precision is
                // lowered so this placeholder digit is not counted.
                retbuff[retstrlen++] = '0';
                m_precision--;
                digcnt++;
              }
              else
                throw ADP.TraceException(new IfxFormatException());
            }
            else
            {
              // move till we have only indigit chars
              while ((digcnt < decvallen) && (Char.IsDigit(decValue[digcnt])))
              {
                // Integer digits are copied as they are, since the leading zeros were already
                // skipped.
                retbuff[retstrlen++] = decValue[digcnt++];
              }
              // if we have reached the end of the decValue -> max numbers in the ip str
              if (digcnt == decvallen)
              {
              }
              else
              {
                // The first non-digit after the integer part must be a separator, so "12a" throws
                // IfxFormatException.
                if ((decValue[digcnt] == decimalChar) || (decValue[digcnt] == '.'))
                {
                  // handle the case integerpart.
                  digcnt++;
                }
                else
                  throw ADP.TraceException(new IfxFormatException());
              }
            }

            // A separator and fraction digits remain. An input like "12." ends before this point
            // and gets scale 0.
            if (digcnt != decvallen)
            {
              // write into the return buffer and add to both as the first digit was read
              int post_integer_part = retstrlen;
              retbuff[retstrlen++] = decimalChar;
              // Lowered so the separator character is not counted as a digit.
              m_precision--;

              // Stops at the first non-digit. If that is not the end of the input, as in "1.2.3",
              // a format error follows.
              while (digcnt < decvallen && Char.IsDigit(decValue[digcnt]))
              {
                retbuff[retstrlen++] = decValue[digcnt++];
                // Counts every '0' in the fraction, not only the trailing ones; below, this count
                // is used to spot a negative zero.
                if (retbuff[retstrlen - 1] == '0')
                  trailingZeroCount++;
              }
              if (digcnt == decvallen)
              {
                // retstrlen is briefly the index of the last written char, so adding one gives the
                // buffer length. With "12.50", precision goes from -1 to -1+4+1 = 4, and scale is
                // 4 minus the 2 integer characters, giving 2.
                retstrlen--;
                m_precision += retstrlen + 1;
                m_scale = retstrlen - post_integer_part;
                if (retstrlen != post_integer_part)
                  retstrlen++;
              }
              else
                throw ADP.TraceException(new IfxFormatException());
            }
            else
            {
              // With no fraction, every character in the buffer, including a '-', is added, and
              // the earlier -1 cancels the sign. For "-120" this gives -1+4 = 3.
              m_scale = 0;
              m_precision += retstrlen;
            }

          }

          // More than 31 digits overall, or more than 31 in the fraction, throws the error from
          // ADP.Prireria_DecimalOverflow rather than a format error.
          if ((m_precision <= MaxPrecision) && (m_scale <= MaxScale))
          {
            // for the degenerate case (e.g. passing in multiple '0'), we will have 
            // m_precision = m_scale = 0

            if (m_precision == 0)
            {
              // This is reached by inputs such as "0." or "-.", whose only digit is the inserted
              // '0'. Precision becomes 1 and the text is cut to that one character.
              m_precision = 1;
              retstrlen = 1;
            }

            // A negative zero loses its sign. "-0." is caught by the first test. "-0.00" is caught
            // by the second, because both of its 2 digits are fraction zeros, and it becomes
            // "0.00".
            if ( (m_precision == 1) && (m_scale == 0) && (retbuff[0] == '-') && (retbuff[1] == '0') ||
                 (m_precision == trailingZeroCount) && (m_scale == trailingZeroCount) && (retbuff[0] == '-') )
            {
                m_stringvalue = new string(retbuff, 1, (retstrlen == 1) ? retstrlen : retstrlen-1);
            }
            else
            {
                m_stringvalue = new string(retbuff, 0, retstrlen);    
            }

            // The decimal is not computed here; Value or ValueApproximate parses m_stringvalue on
            // first use.
            m_hasdecimal = false;
            m_decimalvalue = 0;
            m_notNull = true;

          }
          else
            throw ADP.Prireria_DecimalOverflow();
        }
        finally
        {
          // This runs on failure too, tracing whatever fields were set before the throw.
          if (bTrace)
          IfxTrace.PDExit3(IfxTraceKey.kPDIfxDecimal_IfxDecimal_string, IfxTraceCategory.EXIT, tracePoint, IfxTraceCategory.String, IfxTraceCategory.Private, m_stringvalue, IfxTraceCategory.Int32, IfxTraceCategory.Private, m_precision, IfxTraceCategory.Int32,
			      IfxTraceCategory.Private, m_scale);
        }

      }

      /// <summary>
      /// Constructor with decValue in char[], which is basically readily broken up digit array read by 
      /// the IfxDataReader with the scale value. If scale is -1, the position of the decimal point
      /// is found by scanning the digits of decValue.
      /// </summary>
      /// <param name="decValue">The decimal value's digits in a char array</param>
      /// <param name="scale">The scale of the char array</param>
      /// <param name="bWithTruncate">A bool value to indicate truncate the value before conversion.</param>
      internal IfxDecimal(char[] decValue, int scale, bool bWithTruncate)
      {
      bool bTrace = (!System.Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
          ulong tracePoint = 0;
          if (bTrace)
          IfxTrace.PDEntry2(IfxTraceKey.kPDIfxDecimal_IfxDecimal_byte_int, IfxTraceCategory.String, IfxTraceCategory.Private, decValue, IfxTraceCategory.Int32,
                          IfxTraceCategory.Private, scale);
  
    
        m_precision = 0;
        m_scale = 0;
        m_stringvalue = "";
        // Stored so that ValueApproximate later clamps to decimal's limits instead of throwing on
        // overflow.
        m_bWithTruncate = bWithTruncate;

        try
        {
          int decimalIndex;
          int len = decValue.Length;

          if (bTrace)
          IfxTrace.PDData2(IfxTraceKey.kPDIfxDecimal_IfxDecimal_byte_int, IfxTraceCategory.Data, IfxTraceCategory.Int32, IfxTraceCategory.Private, len, IfxTraceCategory.Boolean, IfxTraceCategory.Private, Char.IsDigit(decValue[0]));

          if ( len < 4 || Char.IsDigit(decValue[0]) )
            ADP.TraceException(new Exception( "len < 4 || Char.IsDigit( decValue[0] )" ));

          /* cleanup the byte buffer ( remove leading '0's and '-' if any; 
          count the precision ) and recover the actual value; ex: {"-0123.4500"}*/

          int start = 1;
          // Index 0 is the sign slot, so the zero skip starts at index 1, and decimalIndex marks
          // the first character kept after it.
          m_precision = 0;
          while ( decValue[start] == '0' && start < len )
            start++;

          decimalIndex = start;

          // With a given scale, the separator sits scale places before the last char. With -1 it
          // is the first non-digit after the integer digits: for "-0123.4500" the scan gives start
          // 5.
          if( scale != -1 )
            start = len - 1 - scale;
          else
            while ( Char.IsDigit( decValue[start] ) && start < len )
              start++;

          // No integer digits survived the zero skip, so decimalIndex steps back to keep one zero
          // before the separator, and precision is lowered so that zero is not counted.
          if ( decimalIndex == start )
          {
            m_precision--;
            decimalIndex--; 
          }

          // The '-' is written into the slot just before the first kept char, overwriting a zero
          // or the sign slot in the caller's array, so the text can be cut out in one piece.
          if ( decValue[0] == '-' )
          {
            m_precision--;
            decimalIndex--;
            decValue[decimalIndex] = '-';
          }

          int endindex = len - 1;
          m_scale = endindex - start;
          // For "-0123.4500": decimalIndex is 1 and endindex is 9, so precision is -1+9-1 = 7,
          // scale is 9-5 = 4, and the text is "-123.4500".
          m_precision = m_precision + endindex - decimalIndex;

          // With scale 0 the last char is the separator slot and is dropped from the text;
          // otherwise the text runs to the end of the buffer.
          len = (m_scale == 0) ? endindex : endindex + 1;

          if ( m_precision <= MaxPrecision && m_scale <= MaxScale )
          {
            if (m_precision == 0)
            {
              m_precision = 1;
            }
            // The text keeps whatever separator char the buffer holds.
            m_stringvalue = new String( decValue, decimalIndex, len - decimalIndex );
            m_hasdecimal = false;
            m_decimalvalue = 0;
            m_notNull = true;
          }
          else
            throw ADP.Prireria_DecimalOverflow();
        }
        finally
        {
          if (bTrace)
          IfxTrace.PDExit3(IfxTraceKey.kPDIfxDecimal_IfxDecimal_byte_int, IfxTraceCategory.EXIT, tracePoint, IfxTraceCategory.String, IfxTraceCategory.Private, m_stringvalue, IfxTraceCategory.Int32, IfxTraceCategory.Private, m_precision, IfxTraceCategory.Int32,
			      IfxTraceCategory.Private, m_scale);
        }
      }
      #endregion

      //Not Supported Members

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public bool IsFloating
      {
        // Every member from here through Equals is marked Obsolete, so callers get a compiler
        // warning, and each one throws NotImplementedException when called.
        get
        {
          throw new NotImplementedException();
        }
      }

      /// <summary>
      /// The int, long and double constructors all throw, so only a decimal, a string or a digit
      /// buffer can build a value.
      /// </summary>
      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public IfxDecimal(int i32)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public IfxDecimal(long d)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public IfxDecimal(double d)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public bool IsPositive
      {
        get
        {
          throw new NotImplementedException();
        }
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public int Compare(IfxDecimal IfxDec1, IfxDecimal IfxDec2)
      {
        throw new NotImplementedException();
      }

      /// <summary>
      /// IComparable.CompareTo throws, so sorting or ordering IfxDecimal values through IComparable
      /// fails at run time.
      /// </summary>
      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public int CompareTo(Object obj)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public IfxDecimal Clone()
      {
        throw new NotImplementedException();
      }
      // Math operations on IfxDecimals
      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal Abs(IfxDecimal IfxDec_)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal Add(IfxDecimal IfxDec1, IfxDecimal IfxDec2)
      {
        throw new NotImplementedException();
      }
      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal Subtract(IfxDecimal IfxDec1, IfxDecimal IfxDec2)
      {
        throw new NotImplementedException();
      }
      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal Modulo(IfxDecimal a, IfxDecimal b)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal Remainder(IfxDecimal a, IfxDecimal b)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal Divide(IfxDecimal Dividend, IfxDecimal Divisor)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal Multiply(IfxDecimal IfxDec1, IfxDecimal IfxDec2)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal Round(IfxDecimal IfxDec1, int FractionDigits)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal Truncate(IfxDecimal IfxDec1, int FractionDigits)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal Min(IfxDecimal IfxDec1, IfxDecimal IfxDec2)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal Max(IfxDecimal IfxDec1, IfxDecimal IfxDec2)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal Negate(IfxDecimal IfxDec)
      {
        throw new NotImplementedException();
      }

      /// <summary>
      /// Negation throws, like every arithmetic member in this block.
      /// </summary>
      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal operator -(IfxDecimal IfxDec)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public bool Equals(IfxDecimal IfxDec1, IfxDecimal IfxDec2)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public bool NotEquals(IfxDecimal IfxDec1, IfxDecimal IfxDec2)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public bool GreaterThan(IfxDecimal IfxDec1, IfxDecimal IfxDec2)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public bool GreaterThanOrEqual(IfxDecimal IfxDec1, IfxDecimal IfxDec2)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public bool LessThan(IfxDecimal IfxDec1, IfxDecimal IfxDec2)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public bool LessThanOrEqual(IfxDecimal IfxDec1, IfxDecimal IfxDec2)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public string ToString(string format)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal Ceiling(IfxDecimal IfxDec)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal Floor(IfxDecimal IfxDec)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public explicit operator double(IfxDecimal IfxDec)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public explicit operator IfxDecimal(double d)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public explicit operator int(IfxDecimal IfxDec)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public explicit operator long(IfxDecimal IfxDec)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public explicit operator IfxDecimal(int d)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public explicit operator IfxDecimal(long d)
      {
        throw new NotImplementedException();
      }

      /// <summary>
      /// There is no working string conversion here; Parse is the public way to build a value from
      /// text.
      /// </summary>
      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public explicit operator IfxDecimal(String s)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal operator +(IfxDecimal x, IfxDecimal y)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal operator -(IfxDecimal x, IfxDecimal y)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public static IfxDecimal operator *(IfxDecimal x, IfxDecimal y)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal operator /(IfxDecimal x, IfxDecimal y)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public IfxDecimal operator %(IfxDecimal x, IfxDecimal y)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public bool operator >(IfxDecimal x, IfxDecimal y)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public bool operator >=(IfxDecimal x, IfxDecimal y)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public bool operator <(IfxDecimal x, IfxDecimal y)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public bool operator <=(IfxDecimal x, IfxDecimal y)
      {
        throw new NotImplementedException();
      }

      /// <summary>
      /// == and != throw for every pair of operands, Null included.
      /// </summary>
      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public static bool operator ==(IfxDecimal x, IfxDecimal y)
      {
        throw new NotImplementedException();
      }

      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      static public bool operator !=(IfxDecimal x, IfxDecimal y)
      {
        throw new NotImplementedException();
      }

      /// <summary>
      /// Equals(object) throws too, so any collection that calls Equals on a match fails.
      /// </summary>
      [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override bool Equals(object obj)
      {
        throw new NotImplementedException();
      }

      /// <summary>
      /// Unlike the members above, this works; it returns ValueType's default hash for the struct.
      /// </summary>
      public override int GetHashCode()
      {
        return base.GetHashCode();
      }

      //End Not Supported Members...
    }
}
