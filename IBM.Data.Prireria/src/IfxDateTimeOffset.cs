using System;
using System.Text.RegularExpressions;

namespace IBM.Data.Prireria
{
	public struct IfxDateTimeOffset : INullable
	{
		/// <summary>
		/// This pattern recognizes text ending in a sign followed by hours, hours:minutes or
		/// hours:minutes:seconds.
		/// </summary>
		internal static Regex rgxMsTimeZoneFmt = new Regex(@"(.*[\+\-]\d{1,2}$)|" +
						"(.*[\\+\\-]\\d{1,2}\\:\\d{1,2}$)|" +
						"(.*[\\+\\-]\\d{1,2}\\:\\d{1,2}:\\d{1,2}$)");

		/// <summary>
		/// Matches "+hh:mm" or "-hh:mm" with exactly two digits each; the match is not anchored.
		/// </summary>
		internal static Regex rgxOffsetFmt = new Regex(	@"[\+\-]\d{2}\:\d{2}");
		
		private IfxDateTime m_TimeStampPart;
		private TimeSpan m_Offset;
		private bool m_notNull ;

		private const uint TrcTypeObject	= 6;
		private const uint TrcTypeInt		= 13;
		private const uint TrcTypeBool		= 34;
		private const uint TrcDataIndex		= 10;

		/// <summary>
		/// The default struct has m_notNull false, which is how Null is told apart from every
		/// constructed value.
		/// </summary>
		public static readonly IfxDateTimeOffset Null = new IfxDateTimeOffset();
		/// <summary>
		/// MaxValue and MinValue both use a zero offset.
		/// </summary>
		public static readonly IfxDateTimeOffset MaxValue = new IfxDateTimeOffset(IfxDateTime.MaxValue, TimeSpan.Zero);
		public static readonly IfxDateTimeOffset MinValue = new IfxDateTimeOffset(IfxDateTime.MinValue, TimeSpan.Zero);


		public bool IsNull
		{
			get 
			{
					bool bATrcOn = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
					if (bATrcOn) IfxTrace.PDEntry(0x1a00c848) ;
					if (bATrcOn) IfxTrace.PDExit1(0x1a00c848,0,(ulong)0,TrcTypeBool,0,!this.m_notNull);
					return (! this.m_notNull);
			}
		}
		
		public int Precision { 
			get 
			{
				bool bATrcOn = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
				if (bATrcOn) IfxTrace.PDEntry(0x1a00c849) ;

				int iPrecision = m_TimeStampPart.Precision;

				if (bATrcOn) IfxTrace.PDExit1(0x1a00c849,0,(ulong)0,TrcTypeInt,0,iPrecision);
				return iPrecision;
			}
		}

		public TimeSpan TimeZoneOffset 
		{
			get 
			{
				bool bATrcOn = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
				if (bATrcOn) IfxTrace.PDEntry(0x1a00c84a) ;
				if (bATrcOn) IfxTrace.PDExit1(0x1a00c84a,0,(ulong)0,TrcTypeObject,0,this.m_Offset);

				return this.m_Offset;
			}
		}
		
		public DateTimeOffset Value 
		{
			get
			{
				bool bATrcOn = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
				if (bATrcOn) IfxTrace.PDEntry(0x1a00c84b);

				// The offset must be whole minutes within ±14 hours or the DateTimeOffset
				// constructor throws, and the timestamp part's Value is taken even when this
				// instance is Null.
				DateTimeOffset datetimeoffset = new DateTimeOffset(this.m_TimeStampPart.Value, this.m_Offset);
				
				if (bATrcOn) IfxTrace.PDExit1(0x1a00c84b,0,(ulong)0,TrcTypeObject,0,datetimeoffset);
				return datetimeoffset;
			}
		}

		internal IfxDateTime IntenalIfxDateTime
		{
			get
			{
				return this.m_TimeStampPart;
			}
		}

		internal string IfxDateTimeOffset_GetStringValue
		{ 
			get 
			{
				// Reading the string value of a Null instance throws instead of formatting
				// defaults.
				if(!m_notNull)
					throw ADP.TraceException(new IfxNullValueException()) ;

				DateTimeOffset datetimeOffsetValue = new DateTimeOffset(this.IntenalIfxDateTime.InternalDateTime, this.TimeZoneOffset);
				return datetimeOffsetValue.ToString();
			}
		}

		/// <summary>
		/// Constructs an IfxDateTimeOffset object.
		/// </summary>
		/// <param name="value">IfxDateTime value for timestamp part of DateTimeOffset.</param>
		/// <param name="Offset">TimeSPan value for offset part of DateTimeOffset.</param>
		internal IfxDateTimeOffset(IfxDateTime value, TimeSpan Offset)
		{
			// Only this constructor and ToString check the offset range; the public constructors
			// store any TimeSpan, so an out-of-range offset surfaces later when the value is
			// formatted.
			if (! IsValidOffset(Offset))
			{
				// The error message carries the offset in hours, so -5:30 appears as -5.5.
				throw ADP.ArgumentOutOfRange(Offset.TotalHours.ToString()) ;
			}

			this.m_TimeStampPart	= value;
			this.m_Offset			= Offset;
			this.m_notNull			= true;
		}

		public IfxDateTimeOffset(DateTimeOffset value)
		{
			bool bATrcOn = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			if (bATrcOn) IfxTrace.PDEntry1(0x1a00c84c,TrcTypeObject,0,value);

			// The offset is copied without the range check, so a DateTimeOffset with an offset
			// such as +14:00 or -13:00 is stored as given.
			this.m_TimeStampPart	= (IfxDateTime)value.DateTime;
			this.m_Offset			= value.Offset;
			this.m_notNull			= true;

			if (bATrcOn) IfxTrace.PDExit(0x1a00c84c,0,(ulong)0);
		}

		public IfxDateTimeOffset(DateTimeOffset value, int precision)
		{
			bool bATrcOn = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			if (bATrcOn) IfxTrace.PDEntry2(0x1a00c84d,TrcTypeObject,0,value,TrcTypeInt,0,precision);

			// The precision is handed to IfxDateTime, which governs how many fractional digits the
			// timestamp part keeps.
			this.m_TimeStampPart	= new IfxDateTime(value.DateTime, precision);
			this.m_Offset			= value.Offset;
			this.m_notNull			= true;

			if (bATrcOn) IfxTrace.PDExit(0x1a00c84d,0,(ulong)0);
		}

		/// <summary>
		/// Constructor where the input TimeZoneOffset is TimeSpan
		/// of timezone hours and minutes value.
		/// NOTE: Either all the input parameters should have a  '+' sign 
		/// or omit '+' sign in all of these parameters. 
		/// 
		/// Valid Example : IfxDateTimeOffset myDTO = new IfxDateTimeOffset(1999 ,10 , 11, 
		///								07, 50, 59, 100, 6, new TimeSpan(-5,-30,0) );
		/// or
		/// IfxDateTimeOffset myDTO = new IfxDateTimeOffset(1999 ,10 , 11, 
		///								07, 50, 59, 100, new TimeSpan(5,30,0) );
		///</summary>
		/// <param name="year">The year.</param>
		/// <param name="month">The month.</param>
		/// <param name="day">The day.</param>
		/// <param name="hour">The hour.</param>
		/// <param name="minute">The minute.</param>
		/// <param name="second">The second.</param>
		/// <param name="microsecond">The microsecond.</param>
		/// <param name="timezoneOffset">The timezoneoffset.</param>
		public IfxDateTimeOffset(int year, int month, int day, int hour,
				int minute, int second, int microsecond, TimeSpan timezoneOffset)
		{
			bool bATrcOn = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			if (bATrcOn) IfxTrace.PDEntry7(0x1a00c84e,TrcTypeInt,0,year,TrcTypeInt,0,month,TrcTypeInt,0,day,TrcTypeInt,0,hour,TrcTypeInt,0,minute,TrcTypeInt,0,second,TrcTypeInt,0,microsecond);
			if (bATrcOn) IfxTrace.PDData1(0x1a00c84e,TrcDataIndex,TrcTypeObject,0,timezoneOffset);


			this.m_TimeStampPart	= new IfxDateTime(year, month, day, hour,
												 minute, second, microsecond);
			this.m_Offset			= timezoneOffset;
			this.m_notNull			= true;

			if (bATrcOn) IfxTrace.PDExit(0x1a00c84e,0,(ulong)0);
		}

		public IfxDateTimeOffset(int year, int month, int day, int hour,
			int minute, int second, long picosecond, TimeSpan timezoneOffset)
		{
			bool bATrcOn = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			if (bATrcOn) IfxTrace.PDEntry7(0x1a00c84f,TrcTypeInt,0,year,TrcTypeInt,0,month,TrcTypeInt,0,day,TrcTypeInt,0,hour,TrcTypeInt,0,minute,TrcTypeInt,0,second,TrcTypeInt,0,picosecond);
			if (bATrcOn) IfxTrace.PDData1(0x1a00c84f,TrcDataIndex,TrcTypeObject,0,timezoneOffset);

			this.m_TimeStampPart	= new IfxDateTime(year, month, day, hour,
												 minute, second, picosecond);
			this.m_Offset			= timezoneOffset;
			this.m_notNull			= true;

			if (bATrcOn) IfxTrace.PDExit(0x1a00c84f,0,(ulong)0);
		}

		public IfxDateTimeOffset(int year, int month, int day, int hour,
			int minute, int second, long picosecond, int precision, 
			TimeSpan timezoneOffset)
		{
			bool bATrcOn = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			if (bATrcOn) IfxTrace.PDEntry7(0x1a00c850,TrcTypeInt,0,year,TrcTypeInt,0,month,TrcTypeInt,0,day,TrcTypeInt,0,hour,TrcTypeInt,0,minute,TrcTypeInt,0,second,TrcTypeInt,0,picosecond);
			if (bATrcOn) IfxTrace.PDData2(0x1a00c850,TrcDataIndex,TrcTypeInt,0,precision,TrcTypeObject,0,timezoneOffset);

			this.m_TimeStampPart	= new IfxDateTime(year, month, day, hour,
												 minute, second, picosecond, precision);
			this.m_Offset			= timezoneOffset;
			this.m_notNull			= true;

			if (bATrcOn) IfxTrace.PDExit(0x1a00c850,0,(ulong)0);
		}

		/// <summary>
		/// Converts the specified string to equivalent IfxDateTimeOffset value.
		/// </summary>
		/// <param name="value">The string to convert</param>
		/// <returns>A IfxDateTimeOffset value of the string passed.</returns>
		public static IfxDateTimeOffset Parse(string value)
		{
			bool bATrcOn = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			if (bATrcOn) IfxTrace.PDEntry1(0x1a00c851,TrcTypeObject,0,value);

			// The last six characters are taken as the offset, so the text must end in "+hh:mm" or
			// "-hh:mm"; input shorter than six characters makes Substring throw before any format
			// check.
			int valuelen					= value.Length ;
			// Whatever precedes the offset, including any separating space, is handed unchanged to
			// IfxDateTime.Parse.
			string szTimeStampPart			= value.Substring(0, valuelen-6) ;
			string szTZoneOffsetPart		= value.Substring(valuelen-6) ;

			TimeSpan tzoffset				= TimeZoneOffset2TimeSpan(szTZoneOffsetPart) ;

			IfxDateTimeOffset dtoffset		= new IfxDateTimeOffset(IfxDateTime.Parse(szTimeStampPart), tzoffset) ;

			if (bATrcOn) IfxTrace.PDExit1(0x1a00c851,0,(ulong)0,TrcTypeObject,0,dtoffset);
			return dtoffset ;
		}

		/// <summary>
		/// Converts the specified string to equivalent IfxDateTimeOffset value.
		/// </summary>
		/// <param name="value">The string to convert</param>
		/// <param name="precision">The precision</param>
		/// <returns>A IfxDateTimeOffset value equal to the string passed.</returns>
		public static IfxDateTimeOffset Parse(string value, int precision)
		{
			bool bATrcOn = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			if (bATrcOn) IfxTrace.PDEntry2(0x1a00c852,TrcTypeObject,0,value,TrcTypeInt,0,precision);

			int valuelen					= value.Length ;
			string szTimeStampPart			= value.Substring(0, valuelen-6) ;
			string szTZoneOffsetPart		= value.Substring(valuelen-6) ;
			TimeSpan tzoffset				= TimeZoneOffset2TimeSpan(szTZoneOffsetPart) ;

			IfxDateTimeOffset dtoffset		= new IfxDateTimeOffset(IfxDateTime.Parse(szTimeStampPart, precision), tzoffset) ;

			if (bATrcOn) IfxTrace.PDExit1(0x1a00c852,0,(ulong)0,TrcTypeObject,0,dtoffset);
			return dtoffset ;
		}


		public static explicit operator DateTimeOffset(IfxDateTimeOffset source)
		{
			bool bATrcOn = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			if (bATrcOn) IfxTrace.PDEntry1(0x1a00c854,TrcTypeObject,0,source);

			DateTimeOffset returnValue		= source.Value ;

			if (bATrcOn) IfxTrace.PDExit1(0x1a00c854,0,(ulong)0,TrcTypeObject,0,returnValue);
			return returnValue;

		}

		public static implicit operator IfxDateTimeOffset(DateTimeOffset source)
		{
			bool bATrcOn = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			if (bATrcOn) IfxTrace.PDEntry1(0x1a00c855,TrcTypeObject,0,source);

			IfxDateTimeOffset returnValue	= new IfxDateTimeOffset(source) ;

			if (bATrcOn) IfxTrace.PDExit1(0x1a00c855,0,(ulong)0,TrcTypeObject,0,returnValue);
			return returnValue;
		}

		/// <summary>
		/// Converts IfxDateTimeOffset value to String.
		/// </summary>
		/// <returns>A System.String which represents the value of this
		///	IfxDateTimeOffset instance.</returns>
		public override string ToString()
		{
			bool bATrcOn = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			if (bATrcOn) IfxTrace.PDEntry(0x1a00c853) ;

			// For a Null value this returns "Null" before the exit trace, so no exit record is
			// written in that case.
			string returnValue			= null;
			if (!m_notNull)
				return "Null";
			
			// The offset is written as "+hh:mm" or "-hh:mm", the form Parse reads back, so
			// ToString output round-trips through Parse.
			returnValue					= this.m_TimeStampPart.ToString() + 
							   			  TimeSpan2TimeZoneOffset(this.m_Offset) ;

			if (bATrcOn) IfxTrace.PDExit1(0x1a00c853,0,(ulong)0,TrcTypeObject,0,returnValue);

			return returnValue ;
		}

		/// <summary>
		/// Converts timezoneoffset part of the string (represented as
		/// '+hh:mm' or '-hh:mm') to equivalent TimeSpan value.
		/// </summary>
		/// <param name="szTZoneOffsetPart">The timezoneoffset.</param>
		/// <returns>
		/// A System.TimeSpan value equal to timezoneoffset passed. 
		///
		///	NOTE: The value is returned 
		/// as Utc+hh:mm or Utc-hh:mm form so as to add back this TimeSpan
		/// to timestamp before storing it in database.
		/// </returns> 
		static	private TimeSpan TimeZoneOffset2TimeSpan(string szTZoneOffsetPart)
		{
			// The pattern is not anchored, but because the caller passes exactly six characters a
			// match here means the whole string is "+hh:mm" or "-hh:mm", so the fixed positions 1
			// and 4 below are the hours and minutes.
			if (! IsValidOffsetFormat(szTZoneOffsetPart))
			{
				throw ADP.TraceException(new IfxFormatException()) ;
			}

			int sign			= 1 ;
			if (szTZoneOffsetPart.Substring(0,1) == "-")
			{
				sign			= -1 ;
			}

			int hh				= Int32.Parse(szTZoneOffsetPart.Substring(1,2)) ; 
			int mm				= Int32.Parse(szTZoneOffsetPart.Substring(4,2)) ; 

			if (! IsValidOffsetValues(sign, (uint)hh, (uint)mm) )
			{
				throw ADP.ArgumentOutOfRange(szTZoneOffsetPart) ;
			}
			
			// Both parts take the sign, so "-05:30" gives a TimeSpan of -5:30 rather than -4:30.
			TimeSpan offset		= new TimeSpan(hh*sign, mm*sign, 0) ;

			return offset ;
		}
		
		/// <summary>
		/// Checks whether the passed string is in the standard format.
		/// The format should be '+/-hh:mm'
		/// </summary>
		/// <param name="szTZoneOffsetPart">The input string</param>
		/// <returns>True if string is in approriate format, else false.</returns>
		private static bool IsValidOffsetFormat(string szTZoneOffsetPart)
		{
			bool validFormat	= false ;
			// The shared Regex instance is used under a lock on itself, so every caller of the
			// format check is serialized.
			lock(rgxOffsetFmt)
			{	
				validFormat	= rgxOffsetFmt.IsMatch(szTZoneOffsetPart) ;
			}

			return validFormat ;
		}

		/// <summary>
		/// Checks whether the passed string is valid TimeZone Offset.
		/// </summary>
		/// <param name="szTZoneOffsetPart">The input string.</param>
		/// <returns>True if the string represents a valid Timezone Offset.</returns>
		static internal bool IsValidOffset(string szTZoneOffsetPart)
		{
			// Returns false for a string that is not "+hh:mm" or "-hh:mm" in form or lies outside
			// -12:00 to +14:00, without throwing.
			bool isValidOTZ		= true ;
			
			if (! IsValidOffsetFormat(szTZoneOffsetPart) )
			{
				isValidOTZ		= false ;
			}
			else
			{
				int sign			= 1 ;
				if (szTZoneOffsetPart.Substring(0,1) == "-")
				{	
					sign			= -1 ;
				}
				int hh				= Int32.Parse(szTZoneOffsetPart.Substring(1,2)) ; 
				int mm				= Int32.Parse(szTZoneOffsetPart.Substring(4,2)) ; 
				isValidOTZ			= IsValidOffsetValues(sign, (uint)hh, (uint)mm);
			}

			return isValidOTZ ;
		}

		/// <summary>
		/// Checks whether the passed TimeSpan is valid TimeZone Offset.
		/// Used by IfxDateTimeOffset constructor to check the input TimeSpan value.
		/// </summary>
		/// <param name="Offset">The input TimeSpan.</param>
		/// <returns>True if the TimeSpan represents a valid Timezone Offset.</returns>
		static internal bool IsValidOffset(TimeSpan Offset)
		{
			bool bReturnValue = true ;
			int sign			= 1 ;

			// TotalHours truncates toward zero, so -5:30 gives hh -5 and mm -30, and 5:30 gives hh
			// 5 and mm 30; a mixed sign such as -5 hours with +30 minutes is refused below.
			int hh				= (int)Offset.TotalHours ;
			int mm				= Offset.Minutes ;

			// With zero whole hours the sign comes from the minutes alone, so -0:30 becomes sign
			// -1 and is checked against the -12:00 limit.
			if (hh == 0)
			{
				if (mm < 0)
					sign = -1 ;
			}
			else
				if (hh < 0)
				{
					if (mm > 0)
					{
						bReturnValue = false ;
						return false ;
					}
					else
						sign = -1 ;
				}

			// Both parts are made non-negative here so the unsigned casts below hold the
			// magnitude, for example -12:00 gives sign -1, hh 12 and mm 0.
			hh = hh * sign ;
			mm = mm * sign ;

			bReturnValue				= IsValidOffsetValues(sign, (uint)hh, (uint)mm);

			return bReturnValue ;
		}

		/// <summary>
		/// Checks whether the timezoneoffset is in valid range which is
		/// between -12:00 to +14:00
		/// </summary>
		/// <param name="sign">The sign of TZO.</param>
		/// <param name="hh">The number of hours.</param>
		/// <param name="mm">The number of minutes</param>
		/// <returns>True if valid, else false.</returns>
		static private bool IsValidOffsetValues(int sign, uint hh, uint mm)
		{
			// Offsets accepted are -12:59 through -12:00 down to +14:00; a negative offset may
			// carry minutes at 12 hours but a positive one may not pass 14:00 exactly.
			bool isValidValue		= true ;

			if (mm > (uint)59)
			{
				isValidValue		= false ;
			}
			else
			{
				if (sign == -1)
				{
					if (hh > (uint)12)
					{
						isValidValue	= false ;
					}
				}
				else
					if (sign == 1)
					{
						if (hh > (uint)14)
						{
							isValidValue = false ;
						}
						else
							if (hh == (uint)14)
							{
								if (mm != (uint)0)
								{
									isValidValue	= false ;
								}
							}
					}
					else
					{
						// Any sign other than 1 or -1 is refused.
						isValidValue	= false ;
					}
			}
			
			return isValidValue ;
		}

		/// <summary>
		/// Converts TimeSpan value to timezone offset representation.
		/// E.g. my input is time1 = new TimeSpan(5,30,0)
		/// it will be converted to "+05:30" string.
		/// Returned string is always in correct format as per TimeSpan instance.
		/// </summary>
		/// <param name="Offset">A TimeSpan which represents the time zone offset.</param>
		/// <returns>A System.String in corrct format</returns>
		static private string TimeSpan2TimeZoneOffset(TimeSpan Offset)
		{
			// Throws for an offset outside the valid range even though ToString itself does not
			// check.
			if (! IsValidOffset(Offset))
			{
				throw ADP.ArgumentOutOfRange(Offset.TotalHours.ToString()) ;
			}

			// Hours and Minutes carry the same sign for a TimeSpan, so one negative part marks the
			// whole offset negative; -5:30 becomes "-05:30".
			int hh				= Offset.Hours ;
			int mm				= Offset.Minutes ;

			int sign			= 1 ; 
			if (hh < 0 || mm < 0)
				sign			= -1 ;

			hh					= hh * sign;
			mm					= mm * sign;

			string returnValue	= string.Format("{0}{1:00}:{2:00}", 
												sign == 1 ? "+" : "-",
												hh, mm) ;

			return returnValue ;
		}

	}
}
