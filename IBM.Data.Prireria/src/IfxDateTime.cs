namespace IBM.Data.Prireria
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Versioning;
	using System.Security;
	using System.Security.Permissions;

	public struct IfxDateTime : IComparable, INullable
	{
		#region Private Members and Initialization Routines

		private String m_value;

		// timestamp member variables
		private DateTime m_dtvalue_;
		private bool m_notNull;
		private bool m_isTimeStamp;
		private bool m_is24hrFormat;
		private bool m_InvalidData;
		private int m_precision;
		private String m_fraction;
		private bool m_bWithTruncate;

		// Datetime variables
		private IfxTimeUnit startTU;
		private IfxTimeUnit endTU;

		#endregion

		////////////////////////////////////////////////////////////////////////
		// STATIC CREATORS:

		#region Static Creation Functions

		///<summary>
		///<para>Converts data from a String object into an IfxDateTime object.</para>
		///<para>This function throws an IfxException exception if the input
		///cannot be parsed into an IfxDateTime object.</para>
		///</summary>
		///<param name="szTimestamp">A String representing the string to convert in to an IfxDateTime object.</param>
		///<param name="precision">An Int representing the fraction precision desired.</param>
		///<returns>An IfxDateTime object.</returns>
		public static IfxDateTime Parse(String szTimestamp, int precision)
		{
			// Tracing is skipped once runtime shutdown has begun, so no trace call runs while the
			// process is being torn down. The same guard appears in every traced member.
			bool	tracing		= !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			// The scope id is never assigned, so every exit trace reports scope zero.
			ulong	scopeID		= 0;
			if(tracing)
			{
				IfxTrace.PDEntry2(446891252u, 6, 0, 
					szTimestamp, 13u, 0,
					precision);
			}
			try
			{
				if(null == szTimestamp) 
				{
					throw ADP.TraceException(new System.ArgumentNullException());
				}


				// Twelve digits is the longest fraction tsPOW can scale, because its last entry is
				// ten to the twelfth.
				if(precision < 0 || precision > 12)
				{
					throw ADP.TraceException(new ArgumentOutOfRangeException());
				}

				// Check for "NULL" string
				if(szTimestamp.Equals("Null"))
				{
					return IfxDateTime.Null;
				}

				DateTime tempdt;

				// DateTime holds seven fraction digits (100 ns ticks), so for precision up to 7
				// the framework parser is tried first. Its culture-aware formats win over the
				// dash-and-dot layout below.
				if (precision <= 7)
				{
					if (DateTime.TryParse(szTimestamp, out tempdt))
					{
					    return new IfxDateTime(tempdt, precision);
					}
				}
					
				// Timestamp Qualifier
				int year		= 0;
				int month		= 0;
				int day			= 0;
				int hour		= 0;
				int minute		= 0;
				int second		= 0;
				long fraction = 0;

				// Input parsing
				int intParse	= 0;
				int count		= 0;
				int strStart	= 0;
				String strParse;

				int strLength = szTimestamp.Length;

				// This hand parser reads year-month-day-hour.minute.second.fraction. The first
				// three separators are '-' and the rest are '.'. count is the 1-based index of the
				// field being read.
				while(intParse != -1)
				{
					count++;

					if(count <= 3)
					{
						intParse = szTimestamp.IndexOf('-', strStart);
					}
					else
					{
						intParse = szTimestamp.IndexOf('.', strStart);
					}

					if(intParse != -1)
					{
						// IndexOf returns at most Length - 1, so this check never matches. A
						// trailing separator instead leaves an empty last field, which fails
						// TryParse below.
						if(strLength == intParse)
						{
							throw ADP.TraceException(new IfxFormatException());
						}

						strParse = szTimestamp.Substring(strStart, intParse - strStart);

						strStart = intParse + 1;

						long temp;
						if(!long.TryParse(strParse, out temp))
						{
							throw ADP.TraceException(new IfxFormatException());
						}

						// A separator after the sixth field means there are too many fields, so
						// the default case rejects it.
						switch (count)
						{

							case 1:
								year = (int)temp;
								break;

							case 2:
								month = (int)temp;
								break;

							case 3:
								day = (int)temp;
								break;

							case 4:
								hour = (int)temp;
								break;

							case 5:
								minute = (int)temp;
								break;

							case 6:
								second = (int)temp;
								break;

							// More than six separated fields is a format error.
							default:
								throw ADP.TraceException(new IfxFormatException());
						}
					}
					else
					{
						// This is the last field, the text after the final separator. The string
						// must end with seconds (six fields) or a fraction (seven fields).
						// Anything shorter is rejected.
						strParse = szTimestamp.Substring(strStart, (strLength - strStart));

						long temp;
						if(!long.TryParse(strParse, out temp))
							throw ADP.TraceException(new IfxFormatException());

						switch(count)
						{

							case 6:
								second = (int)temp;
								break;

							// The fraction is cut to precision digits, then right-padded with
							// zeros up to precision. For example, "5" at precision 6 becomes 5 *
							// 10^5 = 500000, and "1234567" at precision 3 becomes 123.
							case 7:
								int strLen_temp = strParse.Length;
								if(strLen_temp > precision)
								{
									strParse = strParse.Substring(0, precision);
								}

                                // At precision 0 the fraction is cut to an empty string, which
                                // TryParse rejects. That case is treated as a zero fraction
                                // instead of an error.
                                if (long.TryParse(strParse, out temp) == false)
                                {
									if(precision == 0)
									{
										temp = 0;
									}
									else
									{
										throw ADP.TraceException(new IfxFormatException());
									}
                                }

								// strLen_temp is the length before truncation, so padding only
								// happens when fewer digits than the precision were given.
								if(strLen_temp < precision)
								{
									int diffLen = precision - strLen_temp;

									temp = temp * IfxDateTime.tsPOW[diffLen];
								}

								fraction = temp;

								break;

							default:
								throw ADP.TraceException(new IfxFormatException());
						}
					}
				}
				IfxDateTime idt2;

				// Range failures from the field constructor, such as month 13 or day 31 in a
				// 30-day month, are all reported to the caller as a format error.
				try
				{
					idt2 = new IfxDateTime(year, month, day, hour, minute, second, fraction,
						precision, true, false);
				}
				catch
				{
					throw ADP.TraceException(new IfxFormatException());
				}
				return idt2;
			}
			finally
			{
				if(tracing)
					IfxTrace.PDExit(446891252u, 0, scopeID);
			}}
		///<summary>
		///<para>Converts data from a String object into an IfxDateTime object.</para>
		///<para>This function throws an IfxException exception if the input
		///cannot be parsed into an IfxDateTime object.</para>
		///</summary>
		///<param name="szTimestamp">A String representing the string to convert in to an IfxDateTime object.</param>
		///<returns>An IfxDateTime object.</returns>
		public static IfxDateTime Parse(String szTimestamp)
		{
			// The default precision of 6 matches the six-digit fraction used by the other
			// DateTime-based constructors.
			return Parse(szTimestamp, 6);
		}

		///<summary>
		///<para>Creates an IfxDateTime instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="year">An Int representing the year.</param>
		///<param name="month">An Int representing the month (January == 1).</param>
		///<param name="day">An Int representing the day.</param>
		///<param name="hour">An Int representing the hour in a 24-hour time system (12 midnight for both a.m. and p.m. == 12).</param>
		///<param name="minute">An Int representing the minute.</param>
		///<param name="second">An Int representing the second.</param>
		///<param name="microsecond">A Long representing the microseconds.</param>
		///<returns>An IfxDateTime instance.</returns>
		public IfxDateTime(int year, int month, int day, int hour, int minute, int second, int microsecond)
			: this(year, month, day, hour, minute, second, microsecond, 6, true, false) { }

		///<summary>
		///<para>Creates an IfxDateTime instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="year">An Int representing the year.</param>
		///<param name="month">An Int representing the month (January == 1).</param>
		///<param name="day">An Int representing the day.</param>
		///<param name="hour">An Int representing the hour in a 24-hour time system (12 midnight for both a.m. and p.m. == 12).</param>
		///<param name="minute">An Int representing the minute.</param>
		///<param name="second">An Int representing the second.</param>
		///<param name="fraction">A Long representing the fraction</param>
		///<param name="precision">An Int representing the fraction precision desired.</param>
		///<param name="bTException">A bool defines whether an exception should be thrown.
		///If false exception is not thrown</param>
		///<param name="WithTruncate">A bool defines whether or not to allow truncating
		///data loss when retreiving timestamp as .NET datetime object</param>
		///<returns>An IfxDateTime instance.</returns>
		internal IfxDateTime(int year, int month, int day, int hour, int minute, int second, long fraction,
			int precision, bool bTException, bool WithTruncate)
		{
			// Ensure that the input is legal.

			if (year < 1 || year > 9999)
			{
				throw new ArgumentOutOfRangeException();
			}

			if (month < 1 || month > 12)
			{
				throw new ArgumentOutOfRangeException();
			}

			if (day < 1 || day > 31)
			{
				throw new ArgumentOutOfRangeException();
			}

			if (hour < 0 || hour > 24)
			{
				throw new ArgumentOutOfRangeException();
			}

			if (minute < 0 || minute > 59)
			{
				throw new ArgumentOutOfRangeException();
			}

			if (second < 0 || second > 59)
			{
				throw new ArgumentOutOfRangeException();
			}

			// The fraction is the raw digit value at the given precision, not ticks. Twelve nines
			// is the largest twelve-digit value.
			if (fraction < 0 || fraction > 999999999999)
			{
				throw new ArgumentOutOfRangeException();
			}

			// At precision 0 any fraction up to twelve digits gets past this check, because the
			// digit-count test only runs for positive precision.
			if (precision < 0 || precision > 12)
			{
				throw new ArgumentOutOfRangeException();
			}
			else if(precision > 0)
			{
				// The fraction may not have more digits than the precision. For example, 1234 at
				// precision 3 is rejected, while 12 at precision 3 is accepted and means .012.
				if(fraction.ToString().Length > precision)
				{
					throw new ArgumentOutOfRangeException();
				}
			}

			// A value built from fields always spans YEAR TO FRACTION(5), whatever precision was
			// asked for.
			startTU = IfxTimeUnit.Year;
			endTU = IfxTimeUnit.Fraction5;

			m_precision = precision;
			m_fraction = "0";
			m_InvalidData = false;
			m_isTimeStamp = true;
			m_notNull = true;
			m_bWithTruncate = WithTruncate;

			string strpc_2 = "D" + precision;
			string format;

			// DateTime cannot hold hour 24. This branch keeps only the date in m_dtvalue_ and
			// keeps the exact text in m_value. Value and the string getter refuse instances in
			// this form.
			if((hour == 24) && (minute == 0) && (second == 0) && (fraction == 0))
			{
				m_is24hrFormat = true;

				// The layout is the same dash-and-dot form that Parse reads, with the fraction
				// zero-padded to the precision.
				format = "{0:D4}-{1:D2}-{2:D2}-{3:D2}.{4:D2}.{5:D2}.{6:D" + precision + "}";

				m_value = String.Format(format, year, month, day, hour, minute, second, fraction);
				m_dtvalue_ = new DateTime(year, month, day);

				m_fraction = precision.ToString(strpc_2);
			}
			else
			{
				m_is24hrFormat = false;
				try
				{
					m_dtvalue_ = new DateTime(year, month, day, hour, minute, second);
				}
				catch(Exception ex)
				{
					// Rethrowing with "throw ex" resets the stack trace to this line.
					if(bTException)
						throw ex;
					else
					{
						// In the non-throwing path the instance is marked invalid instead. It
						// still counts as not null, but any read through m_dtvalue raises a format
						// error.
						m_dtvalue_ = DateTime.MaxValue;
						m_InvalidData = true;
						m_value = null;
						m_fraction = "0";
						m_precision = 0;
						m_bWithTruncate = false;
						return;						
					}
				}
				int intFraction = 0;
				int diffValue = 0;

				// Calculate how many ticks to add to the DateTime.
				if(precision > 7)
				{
					diffValue = precision - 7;
					// At precision 12 the largest fraction divided by 10^5 is 9999999, so the int
					// cast cannot overflow.
					intFraction = (int)(fraction / (int)tsPOW[diffValue]);
				}
				else
				{
					diffValue = 7 - precision;
					intFraction = (int)(fraction * (int)tsPOW[diffValue]);
				}

				// m_fraction keeps every digit at the stated precision, including ones finer than
				// a tick. The Value getter reads those extra digits to detect truncation.
				m_fraction = fraction.ToString(strpc_2);

				// Calculate how many ticks to add to the DateTime.
				m_dtvalue_ = m_dtvalue_.AddTicks(intFraction);
				// m_value stays null so that ToString builds the text from the DateTime when it is
				// first needed.
				m_value = null;
			}
		}

		///<summary>
		///<para>Creates an IfxDateTime instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="year">An Int representing the year.</param>
		///<param name="month">An Int representing the month (January == 1).</param>
		///<param name="day">An Int representing the day.</param>
		///<param name="hour">An Int representing the hour in a 24-hour time system (12 midnight for both a.m. and p.m. == 12).</param>
		///<param name="minute">An Int representing the minute.</param>
		///<param name="second">An Int representing the second.</param>
		///<param name="picosecond">A Long representing the picoseconds.</param>
		///<returns>An IfxDateTime instance.</returns>
		public IfxDateTime(int year, int month, int day, int hour, int minute,
		                   int second, long picosecond)
			: this(year, month, day, hour, minute, second, picosecond, 12, false, false) { }



		/// <summary>
		/// This form takes the fraction as picoseconds and keeps only precision digits of it. Any
		/// nonzero digits below that precision are rejected instead of dropped.
		/// </summary>
		public IfxDateTime(int year, int month, int day, int hour, int minute,
		                   int second, long picosecond, int precision)
		{
			if(picosecond < 0 || picosecond > 999999999999)
			{
				throw new ArgumentOutOfRangeException();
			}

			// Precision must be within 0..12 here, because it indexes tsPOW[12 - precision]. For
			// example, precision 6 with 500000000000 ps gives a remainder of 0 and a fraction of
			// 500000.
			long remainder = picosecond % tsPOW[12 - precision];

			if(remainder == 0)
			{
				long val = picosecond / tsPOW[12 - precision];

				// Assigning to this from a struct constructor copies every field of the fully
				// built instance. The inner constructor is non-throwing, so an impossible date
				// gives an invalid-data instance.
				this = new IfxDateTime(year,
				month,
				day,
				hour,
				minute, second,
				val, precision, false, false);
			}
			else
			{
				throw new ArgumentOutOfRangeException();
			}
		}


		///<summary>
		///<para>Creates an IfxDateTime instance.</para>
		///</summary>
		///<param name="dtvalue">An DateTime representing the input datetime value.</param>
		///<returns>An IfxDateTime instance.</returns>
		public IfxDateTime(DateTime dtvalue) : this(dtvalue, 6) { }


		///<summary>
		///<para>Creates an IfxDateTime instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="dtvalue">A DateTime representing the input value.</param>
		///<param name="precision">An Int representing the fraction precision desired.</param>
		///<returns>An IfxDateTime instance.</returns>
		public IfxDateTime(DateTime dtvalue, int precision)
		{
			bool	tracing		= !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong	scopeID		= 0;
			if(tracing)
			{
				IfxTrace.PDEntry2(446891253u, 6, 0, 
					(object)dtvalue, 13u, 0,
					precision);
			}
			
			if(precision < 0 || precision > 12)
				throw new ArgumentOutOfRangeException();

			startTU = IfxTimeUnit.Year;
			endTU = IfxTimeUnit.Fraction5;
			m_InvalidData = false;

			m_isTimeStamp = true;
			m_is24hrFormat = false;
			m_dtvalue_ = dtvalue;
			m_value = null;
			m_notNull = true;
			m_precision = precision;
			m_fraction = "";
			m_bWithTruncate = false;

			// Rebuilding from the fields drops all sub-second ticks. Only the part kept by the
			// precision is added back below.
			DateTime  dt = new DateTime(dtvalue.Year, dtvalue.Month, dtvalue.Day,
				dtvalue.Hour, dtvalue.Minute, dtvalue.Second);
			// Ticks % 10^7 is the sub-second part in 100 ns ticks, in the range 0..9999999.
			long Ticks = dtvalue.Ticks % tsPOW[7];
			
			long ticksValue = Ticks;
			
			// Precisions above 7 only append zeros. For example, 1234567 ticks at precision 9
			// gives fraction 123456700.
			if(precision >= 7)
			{
				ticksValue = ticksValue * tsPOW[(precision - 7)];
			}
			else if(precision < 7)
			{
				long temp = Ticks % tsPOW[(7 - precision)];
				Ticks = Ticks - temp;
				ticksValue = ticksValue / tsPOW[(7 - precision)]; 
			}
					
			// The private setter writes m_dtvalue_, so this replaces the full-precision value
			// stored above.
			m_dtvalue = dt.AddTicks(Ticks);

			// This is zero-padded to exactly precision digits. At precision 0 the "D0" format
			// gives "0".
			m_fraction = ticksValue.ToString("D"+precision.ToString());

			// The exit trace records m_value, which is always null at this point.
			if(tracing)
				IfxTrace.PDExit1(446891253u, 0, scopeID,
					6u, 0, m_value);
		}

        [SecuritySafeCritical]
        internal unsafe IfxDateTime(byte* pInputBuffer, DateTime dtvalue, bool timestamp)
		{
			startTU = IfxTimeUnit.Year;
			endTU = IfxTimeUnit.Fraction5;
			m_InvalidData = false;

			// Only when the timestamp flag is set are sub-second digits read from the buffer. A
			// date-only value keeps a fraction of "0".
			m_isTimeStamp = timestamp;
			m_is24hrFormat = false;
			m_dtvalue_ = dtvalue;
			m_value = null;
			m_precision = 6;
			m_fraction = "0";
			m_bWithTruncate = false;

			if(timestamp)
			{
				long temp;
				// These are three ASCII digits at buffer offsets 23..25. Subtracting 48 turns each
				// character into its digit, and each digit is scaled by its tick place value.
				temp = (pInputBuffer[23] - 48) * 10000;
				temp += (pInputBuffer[24] - 48) * 1000;
				temp += (pInputBuffer[25] - 48) * 100;

				m_dtvalue_ = m_dtvalue_.AddTicks(temp);
				string mfmat = "D6";
				// The fraction text is padded to six digits to match the fixed precision of 6.
				m_fraction = temp.ToString(mfmat);
			}
			m_notNull = true;
		}

		#endregion

		////////////////////////////////////////////////////////////////////////
		// PROPERTIES:
		#region Public and Internal Properties

		///<summary>
		///<para>Gets the IfxDateTime object's internal DateTime value.</para>
		///<para>This property throws an IfxException if this property cannot be accessed.</para>
		///</summary>
		///<value>
		///Gets the IfxDateTime object's internal DateTime value.
		///</value>
		internal DateTime InternalDateTime
		{
			get
			{
				// This reads through m_dtvalue, so an instance marked invalid throws a format
				// error here as well.
				return m_dtvalue;
			}
		}

		///<summary>
		///<para>Gets the IfxDateTime object's internal DateTime value.</para>
		///<para>This property throws an IfxException if this property cannot be accessed.</para>
		///</summary>
		///<value>
		///Gets the IfxDateTime object's internal DateTime value.
		///</value>
		public DateTime Value
		{
			get
			{
				bool	tracing		= !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong	scopeID		= 0;
				if(tracing)
				{					IfxTrace.PDEntry(446891620u);
				}
				
				if(!m_notNull)
				{
					if(tracing)
						IfxTrace.PDExit(446891620u, -1, scopeID);
					throw ADP.TraceException(new IfxNullValueException());
				}

				if(m_is24hrFormat)
				{
					if(tracing)
						IfxTrace.PDExit(446891620u, -2, scopeID);
					throw ADP.TraceException(new InvalidCastException());
				}

				// DateTime keeps seven fraction digits. At precision 8 or more, any nonzero digit
				// past the seventh would be lost. For example, fraction "123456789" has the extra
				// digits "89", so the getter throws unless the instance allows truncation.
				int intFraction;
				if(m_precision > 7)
				{
					// This assumes m_fraction has more than seven digits whenever m_precision is
					// above 7. The field and DateTime constructors pad it to precision digits.
					String strFraction = m_fraction.Substring(7,(m_fraction.Length - 7));
					intFraction = int.Parse(strFraction);
					if(intFraction != 0 && !m_bWithTruncate)
					{
						if(tracing)
							IfxTrace.PDExit(446891620u, -3, scopeID);
						throw ADP.TraceException(new IfxTruncateException());
					}
				}


				DateTime val = this.m_dtvalue;

				if(tracing)
					IfxTrace.PDExit1(446891620u, 0, scopeID,
						6u, 0, val);

				return val;
			}
		}

		internal bool Is24hrFormat
		{
			get
			{
				return m_is24hrFormat;
			}
		}

		///<summary>
		///<para>Indicates if the IfxDateTime object that received the call is null.</para>
		///</summary>
		///<value>
		///Indicates if the IfxDateTime object that received the call is null.
		///</value>
		public bool IsNull  
		{
			get  
			{
				bool	tracing		= !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong	scopeID		= 0;
				if(tracing)
				{					IfxTrace.PDEntry(446891621u);
				}
				if(tracing)
					IfxTrace.PDExit1(446891621u, 0, scopeID,
						34u, 0, !m_notNull);

				// A default-constructed struct has m_notNull false, so default(IfxDateTime) and
				// Null both read as null.
				return (!m_notNull);
			}
		}

		internal String Fraction
		{
			get
			{
				return this.m_fraction;
			}
		}

		///<summary>
		///<para>Indicates the fraction precision.</para>
		///</summary>
		///<value>
		///Gets the fraction precision.
		///</value>
		public int Precision
		{
			get
			{
				bool	tracing		= !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong	scopeID		= 0;
				if(tracing)
				{
					IfxTrace.PDEntry(446891622u);
				}
				if(tracing)
					IfxTrace.PDExit1(446891622u, 0, scopeID,
						13u, 0, m_precision);

				return m_precision;
			}
		}

		/// <summary>
		/// Every read of the stored DateTime goes through this getter, so an instance built from an
		/// impossible date throws a format error on any use. Constructors write m_dtvalue_
		/// directly, so they do not trip it.
		/// </summary>
		private DateTime m_dtvalue
		{
			get
			{
				if(m_InvalidData)
				{
					throw ADP.TraceException(new IfxFormatException());
				}
				return m_dtvalue_;
			}
			set	{m_dtvalue_ = value;}
		}

		#endregion

		#region Overloaded operators and overrides

		///<summary>
		///<para>IfxDateTime cast to DateTime.</para>
		///<para>This operator throws an IfxException if the input is invalid.</para>
		///</summary>
		///<returns>A DataTime.</returns>
		public static explicit operator DateTime(IfxDateTime source)
		{
			bool	tracing		= !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong	scopeID		= 0;
			if(tracing)
			{
				IfxTrace.PDEntry1(446891623u, 6, 0, 
					(object)source);
			}
			// The Value getter applies its null, end-of-day and truncation checks here as well.
			DateTime retval = source.Value;
			
			if(tracing)
				IfxTrace.PDExit1(446891623u, 0, scopeID,
					6u, 0, (object)retval);

			return retval;
		}

		///<summary>
		///<para>A DateTime cast to IfxDateTime.</para>
		///<para>This operator throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="source">A DateTime to convert.</param>
		///<returns>A IfxDateTime.</returns>
		public static implicit operator IfxDateTime(DateTime source)
		{
			bool	tracing		= !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong	scopeID		= 0;
			if(tracing)
			{
				IfxTrace.PDEntry1(446891624u, 6, 0, 
					(object)source);
			}
			IfxDateTime idt = new IfxDateTime(source);
			
			if(tracing)
				IfxTrace.PDExit1(446891624u, 0, scopeID,
					6u, 0, (object)idt);

			return idt;
		}

		///<summary>
		///<para>Converts the IfxDateTime object to a String.</para>
		///</summary>
		///<returns>A String representing the IfxDateTime object.</returns>
		public override string ToString()
		{
			bool	tracing		= !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong	scopeID		= 0;
			if(tracing)
			{
				IfxTrace.PDEntry(446891625u);
			}
			String ret_val;
			// A null instance prints as "Null", the same text that Parse turns back into Null.
			if(!m_notNull)
			{
				ret_val = "Null";
			}
			else
			{
				// The text is cached in m_value. Because this is a struct, only the copy this call
				// runs on keeps the cache.
				if(m_value == null)
				{
					// Five fraction digits are printed whatever the precision is, so higher
					// precisions are cut short in the text. The 24:00 form never reaches here,
					// because its m_value is set at construction.
					m_value = m_dtvalue.ToString("yyyy-MM-dd HH:mm:ss.fffff");
				}
				ret_val = m_value;
			}
			
			if(tracing)
				IfxTrace.PDExit1(446891625u, 0, scopeID,
					6u, 0, ret_val);

			return ret_val;
		}

		#endregion

		////////////////////////////////////////////////////////////////////////
		// CONSTRUCTORS:
		#region Public Constructors

		///<summary>
		///<para>Creates an IfxDateTime instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ticks">A long representing the DateTime ticks.</param>
		public IfxDateTime(long ticks)
		{
			m_InvalidData = false;

			DateTime dtvalue = new DateTime(ticks);
			m_isTimeStamp = true;
			m_is24hrFormat = false;
			m_dtvalue_ = dtvalue;
			m_value = null;
			m_notNull = true;

			startTU = IfxTimeUnit.Year;
			endTU = IfxTimeUnit.Fraction5;
			m_precision = 6;
			m_fraction = null;
			m_bWithTruncate = false;
		}

		///<summary>
		///<para>Creates an IfxDateTime instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="numUnits">An Int representing the number of units.</param>
		///<param name="unit">An IfxTimeUnit representing the time unit.</param>
		public IfxDateTime(int numUnits, IfxTimeUnit unit)
		{
			m_InvalidData = false;

			startTU = endTU = unit;
			//A fraction unit starts at the fraction qualifier.
			if(unit >= IfxTimeUnit.Fraction1)
			{
				startTU = IfxTimeUnit.Fraction;
				//Fraction to Fraction* is the same as just Fraction
				//because the start and end are the same.
				if(unit == IfxTimeUnit.Fraction)
					endTU = IfxTimeUnit.Fraction3;
			}

			//Validate.
			IfxDateTimeQualifier.Validate(IfxTimeUnit.Year, IfxTimeUnit.Fraction5,
				startTU, endTU);

			//Construct the datetime.
			m_isTimeStamp = true;
			m_is24hrFormat = false;
			m_value = null;
			m_notNull = true;
			m_dtvalue_ = CreateDateTime(startTU, endTU, numUnits);

			m_precision = 6;
			m_fraction = null;
			m_bWithTruncate = false;
		}

		///<summary>
		///<para>Creates an IfxDateTime instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="numUnits1">An Int representing the number of units.</param>
		///<param name="numUnits2">An Int representing the number of units.</param>
		///<param name="end">An IfxTimeUnit representing the final time unit.</param>
		public IfxDateTime(int numUnits1, int numUnits2, IfxTimeUnit end)
		{
			// The units constructors below have the same shape. The end unit and the number of
			// values fix the start unit. For example, two values ending at Minute give HOUR TO
			// MINUTE.
			m_InvalidData = false;

			endTU = end;
			// A bare Fraction end is taken as three digits, which CalculateTicks scales as
			// milliseconds.
			if(end == IfxTimeUnit.Fraction)
				endTU = IfxTimeUnit.Fraction3;

			//Ensures that 'numUnits' and 'endTU' are compatible, and determines
			//the syntax of the new IfxDateTime.
			startTU = IfxDateTimeQualifier.ValidateEndTUDetermineStartTU(
				IfxTimeUnit.Year, IfxTimeUnit.Fraction5, 2, endTU);

			//Construct the datetime.
			m_isTimeStamp = true;
			m_is24hrFormat = false;
			m_value = null;
			m_notNull = true;
			m_dtvalue_ = CreateDateTime(startTU, endTU, numUnits1, numUnits2);

			m_precision = 6;
			m_fraction = null;
			m_bWithTruncate = false;
		}

		///<summary>
		///<para>Creates an IfxDateTime instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="numUnits1">An Int representing the number of units.</param>
		///<param name="numUnits2">An Int representing the number of units.</param>
		///<param name="numUnits3">An Int representing the number of units.</param>
		///<param name="end">An IfxTimeUnit representing the final time unit.</param>
		public IfxDateTime(int numUnits1, int numUnits2, int numUnits3, IfxTimeUnit end)
		{
			m_InvalidData = false;

			endTU = end;
			//Take as the default precision.
			if(end == IfxTimeUnit.Fraction)
				endTU = IfxTimeUnit.Fraction3;

			//Ensures that 'numUnits' and 'endTU' are compatible, and determines
			//the syntax of the new IfxDateTime.
			startTU = IfxDateTimeQualifier.ValidateEndTUDetermineStartTU(
				IfxTimeUnit.Year, IfxTimeUnit.Fraction5, 3, endTU);

			//Construct the datetime.
			m_isTimeStamp = true;
			m_is24hrFormat = false;
			m_value = null;
			m_notNull = true;
			m_dtvalue_ = CreateDateTime(startTU, endTU, numUnits1, numUnits2, numUnits3);

			m_precision = 6;
			m_fraction = null;
			m_bWithTruncate = false;
		}

		///<summary>
		///<para>Creates an IfxDateTime instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="numUnits1">An Int representing the number of units.</param>
		///<param name="numUnits2">An Int representing the number of units.</param>
		///<param name="numUnits3">An Int representing the number of units.</param>
		///<param name="numUnits4">An Int representing the number of units.</param>
		///<param name="end">An IfxTimeUnit representing the final time unit.</param>
		public IfxDateTime(
			int numUnits1,
			int numUnits2,
			int numUnits3,
			int numUnits4,
			IfxTimeUnit end)
		{
			m_InvalidData = false;

			endTU = end;
			//Take as the default precision.
			if(end == IfxTimeUnit.Fraction)
				endTU = IfxTimeUnit.Fraction3;

			//Ensures that 'numUnits' and 'endTU' are compatible, and determines
			//the syntax of the new IfxDateTime.
			startTU = IfxDateTimeQualifier.ValidateEndTUDetermineStartTU(
				IfxTimeUnit.Year, IfxTimeUnit.Fraction5, 4, endTU);

			//Construct the datetime.
			m_isTimeStamp = true;
			m_is24hrFormat = false;
			m_value = null;
			m_notNull = true;
			m_dtvalue_ = CreateDateTime(startTU, endTU, numUnits1, numUnits2, numUnits3,
				numUnits4);

			m_precision = 6;
			m_fraction = null;
			m_bWithTruncate = false;
		}

		///<summary>
		///<para>Creates an IfxDateTime instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="numUnits1">An Int representing the number of units.</param>
		///<param name="numUnits2">An Int representing the number of units.</param>
		///<param name="numUnits3">An Int representing the number of units.</param>
		///<param name="numUnits4">An Int representing the number of units.</param>
		///<param name="numUnits5">An Int representing the number of units.</param>
		///<param name="end">An IfxTimeUnit representing the final time unit.</param>
		public IfxDateTime(
			int numUnits1,
			int numUnits2,
			int numUnits3,
			int numUnits4,
			int numUnits5,
			IfxTimeUnit end)
		{
			m_InvalidData = false;

			endTU = end;
			//Take as the default precision.
			if(end == IfxTimeUnit.Fraction)
				endTU = IfxTimeUnit.Fraction3;

			//Ensures that 'numUnits' and 'endTU' are compatible, and determines
			//the syntax of the new IfxDateTime.
			startTU = IfxDateTimeQualifier.ValidateEndTUDetermineStartTU(
				IfxTimeUnit.Year, IfxTimeUnit.Fraction5, 5, endTU);

			//Construct the datetime.
			m_isTimeStamp = true;
			m_is24hrFormat = false;
			m_value = null;
			m_notNull = true;
			m_dtvalue_ = CreateDateTime(startTU, endTU,
				numUnits1, numUnits2, numUnits3, numUnits4, numUnits5);

			m_precision = 6;
			m_fraction = null;
			m_bWithTruncate = false;
		}

		///<summary>
		///<para>Creates an IfxDateTime instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="numUnits1">An Int representing the number of units.</param>
		///<param name="numUnits2">An Int representing the number of units.</param>
		///<param name="numUnits3">An Int representing the number of units.</param>
		///<param name="numUnits4">An Int representing the number of units.</param>
		///<param name="numUnits5">An Int representing the number of units.</param>
		///<param name="numUnits6">An Int representing the number of units.</param>
		///<param name="end">An IfxTimeUnit representing the final time unit.</param>
		public IfxDateTime(
			int numUnits1,
			int numUnits2,
			int numUnits3,
			int numUnits4,
			int numUnits5,
			int numUnits6,
			IfxTimeUnit end)
		{
			m_InvalidData = false;

			endTU = end;
			//Take as the default precision.
			if(end == IfxTimeUnit.Fraction)
				endTU = IfxTimeUnit.Fraction3;

			//Ensures that 'numUnits' and 'endTU' are compatible, and determines
			//the syntax of the new IfxDateTime.
			startTU = IfxDateTimeQualifier.ValidateEndTUDetermineStartTU(
				IfxTimeUnit.Year, IfxTimeUnit.Fraction5, 6, endTU);

			//Construct the datetime.
			m_isTimeStamp = true;
			m_is24hrFormat = false;
			m_value = null;
			m_notNull = true;
			m_dtvalue_ = CreateDateTime(startTU, endTU,
				numUnits1, numUnits2, numUnits3, numUnits4, numUnits5, numUnits6);

			m_precision = 6;
			m_fraction = null;
			m_bWithTruncate = false;
		}

		///<summary>
		///<para>Creates an IfxDateTime instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="numUnits1">An Int representing the number of units.</param>
		///<param name="numUnits2">An Int representing the number of units.</param>
		///<param name="numUnits3">An Int representing the number of units.</param>
		///<param name="numUnits4">An Int representing the number of units.</param>
		///<param name="numUnits5">An Int representing the number of units.</param>
		///<param name="numUnits6">An Int representing the number of units.</param>
		///<param name="numUnits7">An Int representing the number of units.</param>
		///<param name="end">An IfxTimeUnit representing the final time unit.</param>
		public IfxDateTime(
			int numUnits1, 
			int numUnits2, 
			int numUnits3, 
			int numUnits4,
			int numUnits5, 
			int numUnits6, 
			int numUnits7,
			IfxTimeUnit end)
		{
			m_InvalidData = false;

			endTU = end;
			//Take as the default precision.
			if(end == IfxTimeUnit.Fraction)
				endTU = IfxTimeUnit.Fraction3;

			//Ensures that 'numUnits' and 'endTU' are compatible, and determines
			//the syntax of the new IfxDateTime.
			startTU = IfxDateTimeQualifier.ValidateEndTUDetermineStartTU(
				IfxTimeUnit.Year, IfxTimeUnit.Fraction5, 7, endTU);

			//Construct the datetime.
			m_isTimeStamp = true;
			m_is24hrFormat = false;
			m_value = null;
			m_notNull = true;
			m_dtvalue_ = CreateDateTime(startTU, endTU,
				numUnits1, numUnits2, numUnits3, numUnits4, numUnits5, numUnits6, numUnits7);

			m_precision = 6;
			m_fraction = null;
			m_bWithTruncate = false;
		}

		#endregion

		////////////////////////////////////////////////////////////////////////
		// PROPERTIES:
		#region Public Properties

		///<summary>
		///<para>Gets an IfxDateTime based on the year, month, and day of this instance.</para>
		///<para>This property throws an IfxException if the input is invalid.</para>
		///</summary>
		///<value>
		///Gets this datetime's date.
		///</value>
		public IfxDateTime Date
		{
			get
			{
				// Like the other field getters, this rejects null with InvalidOperationException,
				// not the null-value exception that Value uses.
				if(!m_notNull)
					throw new InvalidOperationException();
				
				IfxDateTime date;
				
				// The result is always a YEAR TO DAY value with precision 6, whatever the
				// qualifier of this instance is.
				date = new IfxDateTime(m_dtvalue.Year, m_dtvalue.Month,
					m_dtvalue.Day, IfxTimeUnit.Day);

				return date;
			}
		}

		///<summary>
		///<para>Gets the day portion of a IfxDateTime object as an Int that falls in the range [1..31].</para>
		///</summary>
		///<value>
		///Gets the day portion of the IfxDateTime.
		///</value>
		public int Day
		{
			get
			{
				if(!m_notNull)
					throw new InvalidOperationException();
				else
					return m_dtvalue.Day;
			}
		}

		///<summary>
		///<para>Gets the end time unit of the IfxDateTime.</para>
		///</summary>
		///<value>
		///Gets the end time unit of the IfxDateTime.
		///</value>
		public IfxTimeUnit EndTimeUnit
		{
			get
			{
				if(!m_notNull)
					throw new InvalidOperationException();
				else
					return endTU;
			}
		}

		///<summary>
		///<para>Gets the hour portion of a IfxDateTime object as an Int that falls in the range [0..23].</para>
		///</summary>
		///<value>
		///Gets the hour portion of the IfxDateTime.
		///</value>
		public int Hour
		{
			get
			{
				if(!m_notNull)
					throw new InvalidOperationException();
				else
					return m_dtvalue.Hour;
			}
		}

		///<summary>
		///<para>Gets the milliseconds of the IfxDateTime.</para>
		///</summary>
		///<value>
		///Gets the milliseconds portion of the IfxDateTime.
		///</value>
		public int Millisecond
		{
			get
			{
				if(!m_notNull)
					throw new InvalidOperationException();
				else
					return m_dtvalue.Millisecond;
			}
		}

		///<summary>
		///<para>Gets the minute portion of a IfxDateTime object as an Int that falls in the range [0..59].</para>
		///</summary>
		///<value>
		///Gets the minute portion of the IfxDateTime.
		///</value>
		public int Minute
		{
			get
			{
				if(!m_notNull)
					throw new InvalidOperationException();
				else
					return m_dtvalue.Minute;
			}
		}

		///<summary>
		///<para>Gets the month portion of a IfxDateTime object as an Int that falls in the range [1..12].</para>
		///</summary>
		///<value>
		///Gets the month portion of the IfxDateTime.
		///</value>
		public int Month
		{
			get
			{
				if(!m_notNull)
					throw new InvalidOperationException();
				else
					return m_dtvalue.Month;
			}
		}

		///<summary>
		///<para>Gets an IfxDateTime representing an IfxDateTime whose year,month,day,hour, minute, second subcomponents are those of the current time.</para>
		///</summary>
		///<value>
		///Gets an IfxDateTime representing an IfxDateTime whose year,month,hour, minute, second subcomponents are those of the current time.
		///</value>
		public static IfxDateTime Now
		{
			get
			{
				// This goes through the DateTime constructor, so the sub-microsecond ticks of the
				// clock are dropped.
				return new IfxDateTime(DateTime.Now);
			}
		}

		///<summary>
		///<para>Gets the number of seconds in the minute component of this instance.</para>
		///</summary>
		///<value>
		///Gets the number of seconds in the minute component of this instance.
		///</value>
		public int Second
		{
			get
			{
				if(!m_notNull)
					throw new InvalidOperationException();
				else
					return m_dtvalue.Second;
			}
		}

		///<summary>
		///<para>Gets the start time unit of the IfxDateTime.</para>
		///</summary>
		///<value>
		///Gets the start time unit of the IfxDateTime.
		///</value>
		public IfxTimeUnit StartTimeUnit
		{
			get
			{
				if(!m_notNull)
					throw new InvalidOperationException();
				else
					return startTU;
			}
		}

		///<summary>
		///<para>Gets the number of ticks that represent the date and time of this instance. An IfxDateTime.</para>
		///</summary>
		///<value>
		///Gets the date-and-time value of the current IfxDateTime object expressed as the number of ticks since midnight, January 1, 0001.
		///</value>
		public long Ticks
		{
			get
			{
				if(!m_notNull)
					throw new InvalidOperationException();
				else
					return m_dtvalue.Ticks;
			}
		}

		///<summary>
		///<para>Gets an IfxDateTime representing an IfxDateTime whose year,month and day subcomponents are those of the current day.</para>
		///</summary>
		///<value>
		///Gets an IfxDateTime representing an IfxDateTime whose year, month and day subcomponents are those of the current day.
		///</value>
		public static IfxDateTime Today
		{
			get
			{
				DateTime im_today = DateTime.Today;

				IfxDateTime today;

				// The result is a YEAR TO DAY value.
				today = new IfxDateTime(im_today.Year, im_today.Month,
					im_today.Day, IfxTimeUnit.Day);
				
				return today;
			}
		}

		///<summary>
		///<para>Gets the year portion of a IfxDateTime object as an Int that falls in the range [1..9999].</para>
		///</summary>
		///<value>
		///Gets the year portion of the IfxDateTime object.
		///</value>
		public int Year
		{
			get
			{
				if(!m_notNull)
					throw new InvalidOperationException();
				else
					return m_dtvalue.Year;
			}
		}

		#endregion

		////////////////////////////////////////////////////////////////////////
		// METHODS:
		#region Public Methods


		///<summary>
		///<para>Adds an IfxTimeSpan to an IfxDateTime.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxTS">An IfxTimeSpan object to add.</param>
		///<returns>An IfxDateTime object.</returns>
		///<overload>
		///<para>Adds an time span (IfxTimeSpan or IfxMonthSpan) to an IfxDateTime.</para>
		///<para>These functions throw an IfxException if the input is invalid.</para>
		///</overload>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public IfxDateTime Add(IfxTimeSpan ifxTS)
		{
			throw new NotImplementedException();
		}

		///<summary>
		///<para>Adds an IfxMonthSpan to an IfxDateTime.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxMS">An IfxMonthSpan object to add.</param>
		///<returns>An IfxDateTime object.</returns>
		///<overload>
		///<para>Adds an time span (IfxTimeSpan or IfxMonthSpan) to an IfxDateTime.</para>
		///<para>These functions throw an IfxException if the input is invalid.</para>
		///</overload>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public IfxDateTime Add(IfxMonthSpan ifxMS)
		{
			throw new NotImplementedException();
		}

		///<summary>
		///<para>Returns a new IfxDateTime that adds the specified number of days to the value of this instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="days">A double representing the number of days to add.</param>
		///<returns>A new IfxDateTime object.</returns>
		public IfxDateTime AddDays
			(double days)
		{
			if(!m_notNull)
				throw new InvalidOperationException();
			
			IfxDateTime tempIDT;

			tempIDT = new IfxDateTime(m_dtvalue.AddDays(days));

			return tempIDT;
		}

		///<summary>
		///<para>Returns a new IfxDateTime that adds the specified number of hours to the value of this instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="hours">A double representing the number of hours to add.</param>
		///<returns>A new IfxDateTime object.</returns>
		public IfxDateTime AddHours
			(double hours)
		{
			if(!m_notNull)
				throw new InvalidOperationException();
			
			IfxDateTime tempIDT;

			tempIDT = new IfxDateTime(m_dtvalue.AddHours(hours));

			return tempIDT;
		}

		///<summary>
		///<para>Returns a new IfxDateTime that adds the specified number of milliseconds to the value of this instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="milliseconds">A double representing the number of milliseconds to add.</param>
		///<returns>A new IfxDateTime object.</returns>
		public IfxDateTime AddMilliseconds
			(double milliseconds)
		{
			if(!m_notNull)
				throw new InvalidOperationException();
			
			IfxDateTime tempIDT;

			tempIDT = new IfxDateTime(m_dtvalue.AddMilliseconds(milliseconds));

			return tempIDT;
		}

		///<summary>
		///<para>Returns a new IfxDateTime that adds the specified number of minutes to the value of this instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="minutes">A double representing the number of minutes to add.</param>
		///<returns>A new IfxDateTime object.</returns>
		public IfxDateTime AddMinutes
			(double minutes)
		{
			if(!m_notNull)
				throw new InvalidOperationException();
			
			IfxDateTime tempIDT;

			tempIDT = new IfxDateTime(m_dtvalue.AddMinutes(minutes));

			return tempIDT;
		}

		///<summary>
		///<para>Returns a new IfxDateTime object, adding the months (specified as an Int) onto
		///the current IfxDateTime.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="months">An Int representing the number of months to add.</param>
		///<returns>A new IfxDateTime object.</returns>
		public IfxDateTime AddMonths(int months)
		{
			if(!m_notNull)
				throw new InvalidOperationException();
			
			IfxDateTime tempIDT;

			tempIDT = new IfxDateTime(m_dtvalue.AddMonths(months));

			return tempIDT;
		}

		///<summary>
		///<para>Returns a new IfxDateTime that adds the specified number of seconds to the value of this instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="seconds">A double representing the number of seconds to add.</param>
		///<returns>A new IfxDateTime object.</returns>
		public IfxDateTime AddSeconds(double seconds)
		{
			if(!m_notNull)
				throw new InvalidOperationException();
			
			IfxDateTime tempIDT;

			tempIDT = new IfxDateTime(m_dtvalue.AddSeconds(seconds));

			return tempIDT;
		}

		///<summary>
		///<para>Returns a new IfxDateTime that adds the specified number of ticks to the value of this instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ticks">A long representing the number of ticks to add.</param>
		///<returns>A new IfxDateTime object.</returns>
		public IfxDateTime AddTicks(long ticks)
		{
			if(!m_notNull)
				throw new InvalidOperationException();
			
			IfxDateTime tempIDT;

			tempIDT = new IfxDateTime(m_dtvalue.AddTicks(ticks));

			return tempIDT;
		}

		///<summary>
		///<para>Returns a new IfxDateTime that adds the specified number of years to the value of this instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="years">An Int representing the number of years to add.</param>
		///<returns>A new IfxDateTime object.</returns>
		public IfxDateTime AddYears(int years)
		{
			if(!m_notNull)
				throw new InvalidOperationException();
			
			IfxDateTime tempIDT;

			tempIDT = new IfxDateTime(m_dtvalue.AddYears(years));

			return tempIDT;
		}

		///<summary>
		///<para>Compares two IfxDateTime instances.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxDT1">An IfxDateTime object to compare.</param>
		///<param name="ifxDT2">An IfxDateTime object to compare.</param>
		///<returns>An Int representing if the input objects are comparable.</returns>
		public static int Compare(IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			int retVal;
			
			retVal = internalCompare (ifxDT1,ifxDT2);
			
			return (retVal);
		}

		///<summary>
		///<para>Compares the value of this instance to the specified ojbect.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="obj">An IfxDateTime object to compare.</param>
		///<returns>An Int representing if the input objects are comparable.</returns>
		public int CompareTo(object obj)
		{
			// Only an exact IfxDateTime is accepted. A boxed DateTime is rejected even though an
			// implicit conversion exists.
			if(obj.GetType() != typeof(IfxDateTime))
				throw new ArgumentException();

			int retVal;

			retVal = internalCompare (this, (IfxDateTime) obj);

			return(retVal);
		}

		///<summary>
		///<para>Returns the number of days in the given month year combination.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="year">An Int to be used to extract the year.</param>
		///<param name="month">An Int representing a month which is the 
		///base of the computation.</param>
		///<returns>An Int representing the number of days in the input month year combination.</returns>
		public static int DaysInMonth(int year, int month)
		{
			return(DateTime.DaysInMonth(year,month));
		}

		///<summary>
		///<para>Determine whether the value of this instance is equal to a specified object.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="obj">An IfxDateTime object to compare to the current IfxDateTime.</param>
		///<returns>true if the specified object is equal to the current IfxDateTime; otherwise, false.</returns>
		public override bool Equals (object obj)
		{
			int    retVal;
			bool   ret;

			// Equality compares only the stored DateTime. Values with different precisions or
			// qualifiers are equal when their ticks match.
			if(obj == null || typeof(IfxDateTime) != obj.GetType())
			{
				ret = false;
			}
			else
			{
				retVal = internalCompare ( this , ((IfxDateTime) obj));

				ret = (retVal == 0) ? true : false;
			}
			return ret;
		}


		///<summary>
		///<para>Determine whether the values of two IfxDateTime instances are equal.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxDT1">An IfxDateTime to compare.</param>
		///<param name="ifxDT2">An IfxDateTime to compare.</param>
		///<returns>true if ifxDT1 and ifxDT2 are equal; otherwise, false.</returns>
		public static bool Equals(IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			int    retVal;
			bool   ret;
			
			retVal = internalCompare (ifxDT1,ifxDT2);
			
			ret = (retVal == 0 ) ? true : false;

			return(ret);
		}

		///<summary>
		///<para>Determine whether one specified IfxDateTime is later than another.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxDT1">An IfxDateTime to compare.</param>
		///<param name="ifxDT2">An IfxDateTime to compare.</param>
		///<returns>true if ifxDT1 is later than ifxDT2; otherwise, false.</returns>
		public static bool GreaterThan(IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			bool retVal = false;

			int val = internalCompare ( ifxDT1, ifxDT2 ) ;
			// This relies on DateTime.Compare returning exactly -1, 0 or 1, which also holds for
			// the null ordering in internalCompare.
			retVal = (val == 1) ? true : false;

			return(retVal);
		}

		///<summary>
		///<para>Determine whether one specified IfxDateTime is later than or in the same time as another.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxDT1">An IfxDateTime to compare.</param>
		///<param name="ifxDT2">An IfxDateTime to compare.</param>
		///<returns>true if ifxDT1 is later than or in the same time as ifxDT2; otherwise, false.</returns>
		public static bool GreaterThanOrEqual(IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			bool retVal = false;

			int val = internalCompare ( ifxDT1, ifxDT2 ) ;
			retVal = (val == -1) ? false : true;

			return(retVal);
		}

		///<summary>
		///<para>Determine whether one specified IfxDateTime is earlier than another.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxDT1">An IfxDateTime to compare.</param>
		///<param name="ifxDT2">An IfxDateTime to compare.</param>
		///<returns>true if ifxDT1 is earlier than ifxDT2; otherwise, false.</returns>
		public static bool LessThan (IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			bool retVal = false;

			int val = internalCompare ( ifxDT1 , ifxDT2) ;
			retVal = ( val == -1) ? true : false;

			return(retVal);
		}

		///<summary>
		///<para>Determine whether one specified IfxDateTime is earlier than or in the same time as another.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxDT1">An IfxDateTime to compare.</param>
		///<param name="ifxDT2">An IfxDateTime to compare.</param>
		///<returns>true if ifxDT1 is earlier than or in the same time as ifxDT2; otherwise, false.</returns>
		public static bool LessThanOrEqual (IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			bool retVal = false;

			int val = internalCompare ( ifxDT1 , ifxDT2) ;
			retVal = ( val == 1) ? false : true;

			return(retVal);
		}

		///<summary>
		///<para>Determine whether two IfxDateTime instances are not equal.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxDT1">An IfxDateTime to compare.</param>
		///<param name="ifxDT2">An IfxDateTime to compare.</param>
		///<returns>true if ifxDT1 and ifxDT2 are not equal; otherwise, false.</returns>
		public static bool NotEquals (IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			bool retVal = false;

			int val = internalCompare ( ifxDT1 , ifxDT2) ;
			retVal = ( val == 0) ? false : true;

			return(retVal);
		}

		///<summary>
		///<para>Returns the hash code for this instance.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<returns>An Int representing the hash code.</returns>
		public override int GetHashCode()
		{
			int hashcode;

			// A null instance hashes to 0, as two nulls compare equal.
			hashcode = m_notNull ? this.Ticks.GetHashCode() : 0;

			return (hashcode);
		}

		///<summary>
		///<para>Converts the specified string representation for an Prireria datetime object into an equivalent IfxDateTime object.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="dateTimeString">A String representing the data to convert.</param>
		///<param name="start">An IfxTimeUnit representing the start time.</param>
		///<param name="end">An IfxTimeUnit representing the end time.</param>
		///<returns>A new IfxDateTime object.</returns>
		///<overload>
		///<para>Converts the specified string representation for an Prireria datetime object into an equivalent IfxDateTime object based on .NET framework 
		///conventions, or a specified format.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</overload>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public static IfxDateTime Parse(String dateTimeString, IfxTimeUnit start, IfxTimeUnit end)
		{
			throw new NotImplementedException();
		}

		///<summary>
		///<para>Converts the specified string representation for an Prireria datetime object into an equivalent IfxDateTime object.</para>
		///<para>This function throws an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="dateTimeString">A String representing the data to convert.</param>
		///<param name="format">A String representing the format of the data.</param>
		///<param name="start">An IfxTimeUnit representing the start time.</param>
		///<param name="end">An IfxTimeUnit representing the end time.</param>
		///<returns>A new IfxDateTime object.</returns>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public static IfxDateTime Parse(String dateTimeString, String format, IfxTimeUnit start, 
			IfxTimeUnit end)
		{
			throw new NotImplementedException();
		}

		/// <overloads>
		/// <summary>Subtracts an IfxDateTime or time span (IfxTimeSpan or IfxMonthSpan) from an IfxDateTime.</summary>
		/// <remarks>These functions throw an IfxException if the input is invalid.</remarks>
		/// </overloads>
        [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public IfxTimeSpan Subtract(IfxDateTime ifxDT)
		{
			throw new NotImplementedException();
		}

        [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public IfxMonthSpan SubtractYearMonth(IfxDateTime ifxDT)
		{
			throw new NotImplementedException();
		}

		///<summary>
		///<para>Subtracts an IfxTimeSpan from an IfxDateTime.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxTS">An IfxTimeSpan object to subtract.</param>
		///<returns>An IfxDateTime object.</returns>
		/// <overloads>
		/// <summary>Subtracts an IfxDateTime or time span (IfxTimeSpan or IfxMonthSpan) from an IfxDateTime.</summary>
		/// <remarks>These functions throw an IfxException if the input is invalid.</remarks>
		/// </overloads>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public IfxDateTime Subtract(IfxTimeSpan ifxTS)
		{
			throw new NotImplementedException();
		}
		
		///<summary>
		///<para>Subtracts an IfxMonthSpan from an IfxDateTime.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxMS">An IfxMonthSpan object to subtract.</param>
		///<returns>An IfxDateTime object.</returns>
		/// <overloads>
		/// <summary>Subtracts an IfxDateTime or time span (IfxTimeSpan or IfxMonthSpan) from an IfxDateTime.</summary>
		/// <remarks>These functions throw an IfxException if the input is invalid.</remarks>
		/// </overloads>
        [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public IfxDateTime Subtract(IfxMonthSpan ifxMS)
		{
			throw new NotImplementedException();
		}

		///<summary>
		///<para>Formatting with a format string is not supported.</para>
		///<para>This function always throws an InvalidOperationException.</para>
		///</summary>
		///<param name="format">A string representing the format of the output.</param>
		///<returns>Does not return.</returns>
		public String ToString(String format)
		{
			throw new InvalidOperationException();		
		}

		///<summary>
		///<para>Compares two IfxDateTime instances.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxDT1">An IfxDateTime object to compare.</param>
		///<param name="ifxDT2">An IfxDateTime object to compare.</param>
		///<returns>true if ifxDT1 and ifxDT2 are equal; otherwise, false.</returns>
		public static bool operator == (IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			int retVal;
			bool ret;

			retVal = internalCompare (ifxDT1,ifxDT2);

			ret = (retVal == 0) ? true : false ;

			return (ret);
		}

		///<summary>
		///<para>Compares two IfxDateTime instances.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxDT1">An IfxDateTime object to compare.</param>
		///<param name="ifxDT2">An IfxDateTime object to compare.</param>
		///<returns>true if the ifxDT1 and ifxDT2 does not equal; otherwise, false.</returns>
		public static bool operator != (IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			int retVal;
			bool ret;
			
			retVal = internalCompare (ifxDT1,ifxDT2);
			
			ret = (retVal == 0) ? false : true ;
			
			return (ret);
		}

		///<summary>
		///<para>Determine whether the IfxDateTime on the left hand side is later then the IfxDateTime on the right hand side.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxDT1">An IfxDateTime object to compare.</param>
		///<param name="ifxDT2">An IfxDateTime object to compare.</param>
		///<returns>true if ifxDT1(LHS) is later than ifxDT2(RHS); otherwise, false.</returns>
		public static bool operator > (IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			int retVal;          
			bool ret;
			
			retVal = internalCompare (ifxDT1,ifxDT2);
			
			ret = (retVal == 1) ? true : false ;
			
			return (ret);
		}

		///<summary>
		///<para>Determine whether the IfxDateTime on the left hand side is later then or in the same time as the IfxDateTime on the right hand side.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxDT1">An IfxDateTime object to compare.</param>
		///<param name="ifxDT2">An IfxDateTime object to compare.</param>
		///<returns>true if ifxDT1(LHS) is later than or in the same time as ifxDT2(RHS); otherwise, false.</returns>
		public static bool operator >= (IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			int retVal;          
			bool ret;
			
			retVal = internalCompare (ifxDT1,ifxDT2);
			
			ret = (retVal == -1 ) ? false : true ;
			
			return (ret);
		}

		///<summary>
		///<para>Determine whether the IfxDateTime on the left hand side is earlier then the IfxDateTime on the right hand side.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxDT1">An IfxDateTime object to compare.</param>
		///<param name="ifxDT2">An IfxDateTime object to compare.</param>
		///<returns>true if ifxDT1(LHS) is earlier than ifxDT2(RHS); otherwise, false.</returns>
		public static bool operator < (IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			int retVal;          
			bool ret;
			
			retVal = internalCompare (ifxDT1,ifxDT2);
			
			ret = (retVal == -1 ) ? true : false ;
			
			return (ret);
		}

		///<summary>
		///<para>Determine whether the IfxDateTime on the left hand side is earlier then or in the same time as the IfxDateTime on the right hand side.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxDT1">An IfxDateTime object to compare.</param>
		///<param name="ifxDT2">An IfxDateTime object to compare.</param>
		///<returns>true if ifxDT1(LHS) is earlier than or in the same time as ifxDT2(RHS); otherwise, false.</returns>
		public static bool operator <= (IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			int retVal;          
			bool ret;
			
			retVal = internalCompare(ifxDT1,ifxDT2);
			
			ret =(retVal == 1) ? false : true ;
			
			return (ret);		
		}

		///<summary>
		///<para>Adds an IfxTimeSpan to the value of an IfxDateTime.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxDT">An IfxDateTime object to add.</param>
		///<param name="ifxTS">An IfxTimeSpan object to add.</param>
		///<returns>An IfxDateTime object.</returns>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public static IfxDateTime operator + (IfxDateTime ifxDT, IfxTimeSpan ifxTS)
		{
			throw new NotImplementedException();		
		}
			
		///<summary>
		///<para>Adds an IfxTimeSpan to an IfxDateTime.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxTS">An IfxTimeSpan object to add.</param>
		///<param name="ifxDT">An IfxDateTime object to add.</param>
		///<returns>An IfxDateTime object.</returns>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public static IfxDateTime operator + (IfxTimeSpan ifxTS, IfxDateTime ifxDT)
		{
			throw new NotImplementedException();
		}
		
		///<summary>
		///<para>Adds an IfxMonthSpan to an IfxDateTime.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxDT">An IfxDateTime object to add.</param>
		///<param name="ifxMS">An IfxMonthSpan object to add.</param>
		///<returns>An IfxDateTime object.</returns>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public static IfxDateTime operator + (IfxDateTime ifxDT, IfxMonthSpan ifxMS)
		{
			throw new NotImplementedException();			
		}
		
		///<summary>
		///<para>Adds an IfxMonthSpan to an IfxDateTime.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxMS">An IfxMonthSpan object to add.</param>
		///<param name="ifxDT">An IfxDateTime object to add.</param>
		///<returns>An IfxDateTime object.</returns>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public static IfxDateTime operator + (IfxMonthSpan ifxMS, IfxDateTime ifxDT)
		{
			throw new NotImplementedException();							
		}

		///<summary>
		///<para>Subtracts an IfxDateTime from an IfxDateTime</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxDT1">An IfxDateTime object to subtract.</param>
		///<param name="ifxDT2">An IfxDateTime object to subtract.</param>
		///<returns>An IfxTimeSpan object.</returns>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public static IfxTimeSpan operator - (IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			throw new NotImplementedException();						
		}

		///<summary>
		///<para>Subtracts an IfxTimeSpan from an IfxDateTime.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxDT">An IfxDateTime object to subtract.</param>
		///<param name="ifxTS">An IfxTimeSpan object to subtract.</param>
		///<returns>An IfxDateTime object.</returns>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public static IfxDateTime operator - (IfxDateTime ifxDT, IfxTimeSpan ifxTS)
		{
			throw new NotImplementedException();			
		}

		///<summary>
		///<para>Subtracts an IfxMonthSpan from an IfxDateTime.</para>
		///<para>This function throws  an IfxException if the input is invalid.</para>
		///</summary>
		///<param name="ifxDT">An IfxDateTime object to subtract.</param>
		///<param name="ifxMS">An IfxMonthSpan object to subtract.</param>
		///<returns>An IfxDateTime object.</returns>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public static IfxDateTime operator - (IfxDateTime ifxDT, IfxMonthSpan ifxMS)
		{
			throw new NotImplementedException();
		}

		#endregion

		////////////////////////////////////////////////////////////////////////
		// INTERNAL and PRIVATE HELPERS:
		#region Private Helpers

		/// <summary>
		/// This function creates a new DateTime .Net Datatype after mapping the
		/// given Prireria datetime objects to the .Net DateTime object represantions
		/// </summary>
		/// <param name="start">A IfxTimeUnit representing the start unit in the
		/// Prireria datetime data</param>
		/// <param name="end">A IfxTimeUnit representing the end unit in the 
		/// Prireria datetime</param>
		/// <param name="obj">A params array of objects representing the
		/// Prireria time units</param>
		/// <returns>A DateTime datatype</returns>
		internal static DateTime CreateDateTime(IfxTimeUnit start, IfxTimeUnit end,
			params Object[] obj)
		{
			int year = 1200;
			int month = 1;
			int day = 1;
			int hour = 0;
			int minute = 0;
			int second = 0;
			int frac = 0;
			DateTime dtret;
			short i;

			// TimeUnitToOffset maps a unit to its field slot. The switch below expects year 0
			// through second 5, with slot 6 for every fraction unit.
			short startlen = IfxDateTimeQualifier.TimeUnitToOffset[(short)start];
			short endlen = IfxDateTimeQualifier.TimeUnitToOffset[(short)end];

			// There must be exactly one value per unit in the qualifier. For example, YEAR TO DAY
			// needs three values.
			if(obj.Length != endlen - startlen + 1)
			{
				throw new ArgumentException();
			}

			for(i = 0; i < obj.Length ; i++, startlen++)
			{
				switch(startlen)
				{
					case 0:
						// The values are boxed ints. The unboxing cast throws if a different
						// numeric type is passed.
						year = (int)obj.GetValue(i);
						break;
					case 1:
						month = (int)obj.GetValue(i);
						break;
					case 2:
						day = (int)obj.GetValue(i);
						break;
					case 3:
						hour = (int)obj.GetValue(i);
						break;
					case 4:
						minute = (int)obj.GetValue(i);
						break;
					case 5:
						second = (int)obj.GetValue(i);
						break;
					case 6:
						// Only the end unit decides the fraction scale, because a single fraction
						// field is read.
						frac = CalculateTicks((int)obj.GetValue(i),end);
						break;
				}
			}

			// DateTime validates the fields together, so a day the month does not have, or hour
			// 24, throws here.
			dtret = new DateTime(year,month,day,hour,minute,second);
			dtret = dtret.AddTicks(frac);

			return dtret;
		}

		/// <summary>
		/// This turns a fraction of n digits into 100 ns ticks, using 10^(7-n). For example,
		/// Fraction3 with a value of 5 (.005 s) gives 5 * 10000 = 50000 ticks. Any other end unit
		/// gives zero ticks.
		/// </summary>
		private static int CalculateTicks (int Fraction_, IfxTimeUnit endTU_)
		{
			int frac = 0;
			switch((short)endTU_)
			{
				case (short)IfxTimeUnit.Fraction1:
					frac = Fraction_ * 1000000;
					break;
				case (short)IfxTimeUnit.Fraction2:
					frac = Fraction_ * 100000;
					break;
				case (short)IfxTimeUnit.Fraction3:
				case (short)IfxTimeUnit.Fraction:
				     frac = Fraction_ * 10000;
					 break;
				case (short)IfxTimeUnit.Fraction4:
					frac = Fraction_ * 1000;
					break;
				case (short)IfxTimeUnit.Fraction5:
					frac = Fraction_ * 100;
					break;
			}

			return frac;
		}

		/// <summary>
		/// This function Compares two IfxDateTime instances.
		/// </summary>
		/// <param name="idt1">An IfxDateTime object to compare.</param>
		/// <param name="idt2">An IfxDateTime object to compare.</param>
		/// <returns>An Int representing if the input objects are comparable.</returns>
		private static int internalCompare(IfxDateTime idt1, IfxDateTime idt2)
		{
			int returnResult = 0;
			// If both datetime instances hold Null value, return them as equal
			if(!idt1.m_notNull && !idt2.m_notNull)
			{
				returnResult = 0;
			}
				// If the first datetime instance holds Null value , always consider it to be lesser than the second not-null value datetime instance
			else if(!idt1.m_notNull)
			{
				returnResult = -1;
			}
				// If the second datetime instance holds Null value, always consider it to be lesser than the first not-null value datetime instance
			else if(!idt2.m_notNull)
			{
				returnResult = 1;
			}
				// If both datetime instances are of non-null value, compare them.
			else
				returnResult = DateTime.Compare (idt1.m_dtvalue, idt2.m_dtvalue);

			return (returnResult);
		}

		#endregion
		////////////////////////////////////////////////////////////////////////
		//Constants & static variables.
		//
		#region Public Constants and Internal Static Variables
		internal static long[] tsPOW = {1L, 10L, 100L, 1000L, 10000L, 100000L,
										 1000000L, 10000000L, 100000000L, 1000000000L,
										 10000000000L, 100000000000L, 1000000000000L};

		///<summary>
		///<para>A read-only instance of the IfxDateTime structure whose value is null.</para>
		///</summary>
		///<seealso cref="IfxDateTime.IsNull"/>
		public static readonly IfxDateTime Null  = new IfxDateTime();

		///<summary>
		///<para>Represents the largest possible value of IfxDateTime. This field is read-only.</para>
		///</summary>
		///<seealso cref="IfxDateTime.MinValue"/>
		public static readonly IfxDateTime MaxValue = 
													   new IfxDateTime(
													   9999, 12, 31, 23, 59,
													   59, 99999, IfxTimeUnit.Fraction5);

		///<summary>
		///<para>Represents the smallest possible value of IfxDateTime. This field is read-only.</para>
		///</summary>
		///<seealso cref="IfxDateTime.MaxValue"/>
		public static readonly IfxDateTime MinValue = 
													   new IfxDateTime(1, 1, 1, 0, 0, 0, 0L, 12);

		internal String IfxDateTime_GetStringValue
		{
			get
			{
				if(!m_notNull)
				{
					throw ADP.TraceException(new IfxNullValueException());
				}
				if(m_is24hrFormat)
				{
					throw ADP.TraceException(new InvalidCastException());
				}

				// This formats with the current culture's default DateTime pattern, not the fixed
				// layout that ToString uses.
				return m_dtvalue.ToString();
			}
		}
		#endregion
	}
}
