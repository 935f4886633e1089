namespace IBM.Data.Prireria
{
	using System;
	using System.Globalization;
	using System.Data.OleDb;
	using System.Data.SqlTypes;
	using System.Data.SqlClient;

	/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime"]/*' />
	public struct IfxTime : INullable {

		// we keep the TimeSpan internally but create a string format when needed
		private TimeSpan m_value;
		private bool m_notNull;   // represents a Null value if false

		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.Parse"]/*' />
		public static IfxTime Parse(string szTime) {

			// Tracing is skipped once the runtime has begun shutting down, and the same test opens
			// every traced member in these files.
			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry1(446891612u, 6u, 0, szTime);
			}

			if (null != szTime)
			{
				// TimeSpan.Parse also accepts day and fraction forms such as "0.12:30:00" or
				// "12:30:00.5". They pass only if they land inside 00:00:00 to 24:00:00.
				TimeSpan value;
				IfxTime ret;

				try
				{
					value = TimeSpan.Parse(szTime);

					// 00:00:00 - 24:00:00 - we own the range
					if ((value<IfxTime.MinValue.Value)||(value>IfxTime.MaxValue.Value))
					{
						if (trace) {
							IfxTrace.PDExit(446891612u, -1, traceFlags);
						}
						// This throw is inside the try, so the catch below sees it too and
						// rethrows it unless the text is exactly "Null" or "24:00:00".
						throw ADP.TraceException(new IfxFormatException());
					}
					ret = new IfxTime(value);
					if (trace) {
						IfxTrace.PDExit1(446891612u, 0, traceFlags, 6u, 0, (object) ret);
					}
					return ret;
				}
				catch (Exception exception)
				{
					// against our conventions, but save the check
					if (szTime == "Null") {
						ret = IfxTime.Null;
						if (trace) {
							IfxTrace.PDExit1(446891612u, 0, traceFlags, 6u, 0, (object) ret);
						}
						return ret;
					}

					// In addition to 00:00:00, support 24:00:00
					if (szTime == "24:00:00")
					{
						ret = IfxTime.MaxValue;
						if (trace) {
							IfxTrace.PDExit1(446891612u, 0, traceFlags, 6u, 0, (object) ret);
						}
						return ret;
					}

					// check to see if it was a format exception failure
					if (exception is FormatException) {
						if (trace) {
							IfxTrace.PDExit(446891612u, -2, traceFlags);
						}
						throw ADP.TraceException(new IfxFormatException());
					}
					else {
						if (trace) {
							IfxTrace.PDExit(446891612u, -3, traceFlags);
						}
						throw ADP.TraceException(exception);
					}
				}
			}
			else
			{
				if (trace) {
					IfxTrace.PDExit(446891612u, -4, traceFlags);
				}
				throw ADP.ArgumentNull("szTime");
			}
		}

		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.IfxTime"]/*' />
		/// <internalonly/>
		public IfxTime(TimeSpan value) {

			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry1(446891613u, 6u, 0, (object) value);
			}

			// 864000000000 ticks is 24 h (24 × 3600 × 10,000,000 ticks per second). Both ends are
			// inclusive, so 24:00:00 is allowed and any negative span is refused.
			if ((value.Ticks<0)||(value.Ticks>864000000000))
			{
				if (trace) {
					IfxTrace.PDExit(446891613u, -1, traceFlags);
				}
				throw ADP.TraceException(new IfxFormatException());
			}

			m_value = value;
			m_notNull = true;

			if (trace) {
				IfxTrace.PDExit(446891613u, 0, traceFlags);
			}
		}


		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.Value"]/*' />
		public TimeSpan Value {
			get {

				bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceFlags = 0ul;
				if (trace) {
					IfxTrace.PDEntry(446891614u);
				}

				// The default struct, and so Null, has m_notNull false and throws here instead of
				// returning TimeSpan.Zero.
				if (!m_notNull)
				{
					if (trace) {
						IfxTrace.PDExit1(446891614u, -1, traceFlags, 6u, 0, (object) m_value);
					}
					throw ADP.TraceException(new IfxNullValueException());
				}

				if (trace) {
					IfxTrace.PDExit1(446891614u, 0, traceFlags, 6u, 0, (object) m_value);
				}
				return m_value;
			}
		}


		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.IsNull"]/*' />
		public bool IsNull {
			get {

				bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceFlags = 0ul;
				if (trace) {
					IfxTrace.PDEntry(446891615u);
				}
				if (trace) {
					IfxTrace.PDExit1(446891615u, 0, traceFlags, 34u, 0, (object) !m_notNull);
				}
				return !m_notNull;
			}
		}

		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.Null"]/*' />
		public static readonly IfxTime Null = new IfxTime();     // We use a default structure, since it defaults m_notNull to 'false'

		// default to the full time
		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.MaxValue"]/*' />
		public static readonly IfxTime MaxValue = new IfxTime(new TimeSpan(24, 0, 0));

		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.MinValue"]/*' />
		public static readonly IfxTime MinValue = new IfxTime(TimeSpan.Zero);

		// Explicit
		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.op_ExplicitIfxTimeToTimeSpan"]/*' />
		public static explicit operator TimeSpan(IfxTime source) {

			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry1(446891616u, 6u, 0, (object) source);
			}

			// Casting Null throws IfxNullValueException through Value.
			TimeSpan value = source.Value;

			if (trace) {
				IfxTrace.PDExit1(446891616u, 0, traceFlags, 6u, 0, (object) value);
			}
			return value;
		}

		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.op_ImplicitTimeSpanToIfxTime"]/*' />
		public static implicit operator IfxTime(TimeSpan source) {

			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry1(446891617u, 6u, 0, (object) source);
			}

			// This implicit conversion can throw when the TimeSpan is negative or longer than 24
			// h.
			IfxTime ret = new IfxTime(source);

			if (trace) {
				IfxTrace.PDExit1(446891617u, 0, traceFlags, 6u, 0, (object) ret);
			}
			return ret;
		}


		// Operators and overrides
		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.ToString"]/*' />
		public override string ToString() {

			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry(446891618u);
			}

			string ret;
			if (!m_notNull) {
				ret = "Null";
			} else {

				// Below we've hardcoded the string format because this is the format that we want.
				// we cannot easily use the .NET formatter, unless we override it.
				// any call to the .NET formatter will be locale/platform dependant, and thus will be incorrect.
				// with this, we have hardcoded the output to the exact for we want.
				// we ensure to use the time seperator specific to the string though, to fill in the proper chr.

				// <HOUR> <TIME SEPERATOR> <MIN> <TIME SEPERATOR> <SEC>

				DateTimeFormatInfo dtf = CultureInfo.CurrentCulture.DateTimeFormat;
				string timeSeperator = dtf.TimeSeparator;

				// A 24 h span has Days 1 and Hours 0, so the general format below would print it
				// as 00:00:00. It is special-cased to keep it apart from MinValue.
				if (m_value == MaxValue.Value) {
					ret = String.Format("24{0}00{0}00", timeSeperator);
				} else {
					// Only whole hours, minutes and seconds are printed and fractions are dropped.
					// For example, 9:05:07.5 prints as "09:05:07" with ":" or "09.05.07" with ".".
					ret = String.Format("{0:D2}{3}{1:D2}{3}{2:D2}", m_value.Hours, m_value.Minutes, m_value.Seconds, timeSeperator);
				}
			}

			if (trace) {
				IfxTrace.PDExit1(446891618u, 0, traceFlags, 6u, 0, ret);
			}
			return ret;
		}
	}
}
