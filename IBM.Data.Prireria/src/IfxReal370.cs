/*
 * Wraps a double with a separate null flag, so a database value can be carried either as a number
 * or as null. Values enter through Parse, the double constructor or the implicit conversion, and
 * each of these goes through the constructor, which rejects NaN and infinity. Values leave through
 * Value and the explicit double conversion, which both throw IfxNullValueException for a null
 * instance. ToString prints "Null" for a null instance, and Parse accepts that same text back, so
 * the two round-trip.
 */
using System;


namespace IBM.Data.Prireria 
{
	//  Summary:
	//      Represents a variable-length- floating point data type.

	struct IfxReal370 : INullable {

		private double					 m_value;
		/// <summary>
		/// False means null, so default(IfxReal370) and the shared Null instance are both null
		/// because this field starts as false.
		/// </summary>
		private bool					 m_notNull;

		/// <summary>
		/// Turns text into a value through double.Parse, which reads the string using the current
		/// culture's number format.
		/// </summary>
		public static IfxReal370 Parse(string szReal370) 
		{
        	bool            bTraceOn = System.Environment.HasShutdownStarted ? false : IfxTrace.IsTraceOn(); // PERF, You must not do string operations or access other objects if the CLR is in shutdown
            ulong	        lFunctionId = 0;

			if (bTraceOn)
			{
				IfxTrace.PDEntry1(446891649u, 6u, 0, szReal370);
			}

			// A null string is rejected before the try block, so it raises an argument error and
			// is never mapped to IfxFormatException.
			if (szReal370 == null)
			{
				if (bTraceOn)
				{
					IfxTrace.PDExit(446891649u, -3, lFunctionId);
				}

				throw ADP.ArgumentNull("szReal370");
			}

			try
			{
				IfxReal370 retVal = new IfxReal370(double.Parse(szReal370));

				if (bTraceOn)
				{
					IfxTrace.PDExit1(446891649u, 0, lFunctionId, 6u, 0, retVal);
				}

				return retVal;
			}
			catch (Exception e) 
			{
				// The text "Null" makes double.Parse fail, so it is only recognized here in the
				// catch block, and it yields the Null instance rather than an error.
				if (szReal370 == "Null")
				{
					IfxReal370 retVal = IfxReal370.Null;

					if (bTraceOn)
					{
						IfxTrace.PDExit1(446891649u, 0, lFunctionId, 6u, 0, retVal);
					}

					return retVal;
				}

				// Any other unparsable text, such as "abc", is reported as the provider's
				// IfxFormatException instead of the framework's FormatException.
				if (e is FormatException) 
				{
					if (bTraceOn)
					{
						IfxTrace.PDExit(446891649u, -1, lFunctionId);
					}

					throw ADP.TraceException(new IfxFormatException());
				}

				if (bTraceOn)
				{
					IfxTrace.PDExit(446891649u, -2, lFunctionId);
				}

				// All other failures are rethrown through ADP.TraceException, including the
				// constructor's overflow error for a parsed NaN or infinity.
				throw ADP.TraceException(e);
			}
		}

		public IfxReal370(double value) 
		{        
			bool            bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong           lFunctionId = 0;

			if (bTraceOn)
			{
				IfxTrace.PDEntry1(446891650u, 35u, 0, value);
			}

			// Because the implicit conversion from double also comes through here, assigning
			// double.NaN to an IfxReal370 throws instead of storing it.
			if (double.IsNaN(value) || double.IsInfinity(value)) 
				throw ADP.Overflow();

			m_value   = value;
			m_notNull = true;

			if (bTraceOn)
			{
				IfxTrace.PDExit(446891650u, 0, lFunctionId);
			}

			return;
		}

		public double Value 
		{
			get 
			{
				bool            bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong           lFunctionId = 0;

				if (bTraceOn)
				{
					IfxTrace.PDEntry(446891651u);
				}

				if (!m_notNull) 
				{
					if (bTraceOn)
					{
						IfxTrace.PDExit1(446891651u, -1, lFunctionId, 35u, 0, m_value);
					}

					throw ADP.TraceException(new IfxNullValueException());
				}

				if (bTraceOn)
				{
					IfxTrace.PDExit1(446891651u, 0, lFunctionId, 35u, 0, m_value);
				}

				return m_value;
			}
		}

		public bool IsNull 
		{
			get 
			{
				bool            bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong           lFunctionId = 0;

				if (bTraceOn)
				{
					IfxTrace.PDEntry(446891652u);
				}

				if (bTraceOn)
				{
					IfxTrace.PDExit1(446891652u, 0, lFunctionId, 34u, 0, !m_notNull);
				}

				return !m_notNull;
			}
		}

		public static explicit operator double (IfxReal370 source) 
		{
			bool            bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong           lFunctionId = 0;

			if (bTraceOn)
			{
				IfxTrace.PDEntry1(446891653u, 6u, 0, source);
			}

			// Reads through Value, so casting a null instance to double throws
			// IfxNullValueException instead of returning 0.
			double retVal = source.Value;

			if (bTraceOn)
			{
				IfxTrace.PDExit1(446891653u, 0, lFunctionId, 35u, 0, retVal);
			}

			return retVal;
		}

		public static implicit operator IfxReal370(double source) 
		{
			bool            bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong           lFunctionId = 0;

			if (bTraceOn)
			{
				IfxTrace.PDEntry1(446891654u, 35u, 0, source);
			}

			IfxReal370 retVal = new IfxReal370(source);

			if (bTraceOn)
			{
				IfxTrace.PDExit1(446891654u, 0, lFunctionId, 6u, 0, retVal);
			}

			return retVal;
		}

		public override string ToString() 
		{
			bool            bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong           lFunctionId = 0;

			if (bTraceOn)
			{
				IfxTrace.PDEntry(446891655u);
			}

			string retVal;

			if (m_notNull == false) 
			{
				retVal = "Null";
			} 
			else 
			{
				// Uses the default format of the current culture, so the text it produces is not
				// guaranteed to be readable by Parse under a different culture.
				retVal = m_value.ToString();
			}

			if (bTraceOn)
			{
				IfxTrace.PDExit1(446891655u, 0, lFunctionId, 6u, 0, retVal);
			}

			return retVal;
		}


		/// <summary>
		///  Shared Null instance.
		/// </summary>
		static public readonly IfxReal370 Null = new IfxReal370();

		/// <summary>
		///  Shared Zero instance.
		/// </summary>
		static public readonly IfxReal370 Zero = new IfxReal370(0);

		/// <summary>
		///  Max value
		/// </summary>
		static public readonly IfxReal370 MaxValue = new IfxReal370(7.2E75);

		/// <summary>
		///  Min value
		/// </summary>
		static public readonly IfxReal370 MinValue = new IfxReal370(-7.2E75);

	} /* End IfxReal370 */


} /* End namespace IBM.Data.Prireria */
