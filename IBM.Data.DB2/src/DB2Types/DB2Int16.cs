using System;
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
	/// <summary>
	/// Represents a signed 16-bit integer to be stored in or retrieved from a database.  Mirrors
	/// the <see cref="T:short" /> type.
	/// </summary>
	/// <ilevel>Advanced</ilevel>
	public struct DB2Int16	 : System.Data.SqlTypes.INullable
	{
		// Member variables
		private System.Int16 m_value;
		/// <summary>
		/// Named as "not null" so the default struct, all zeros, is null; this is why Null is built
		/// with the parameterless constructor.
		/// </summary>
		private bool m_notNull;


		// -------------------------------------------------------------------
		// Fields
		// -------------------------------------------------------------------

		/// <summary>
		/// Represents a <see cref="T:IBM.Data.DB2Types.DB2Int16" /> that is null.
		/// </summary>
		/// <returns>A <see cref="T:IBM.Data.DB2Types.DB2Int16" /> that is null.</returns>
		public static readonly DB2Int16 Null = new DB2Int16();

		/// <summary>
		/// Represents 0 as a <see cref="T:IBM.Data.DB2Types.DB2Int16" />.
		/// </summary>
		/// <returns>0 as a <see cref="T:IBM.Data.DB2Types.DB2Int16" />.</returns>
		public static readonly DB2Int16 Zero = new DB2Int16(0);

		/// <summary>
		/// Represents the largest value that can be stored into a <see cref="T:IBM.Data.DB2Types.DB2Int16" />.
		/// </summary>
		/// <returns>The largest value that can stored into a <see cref="T:IBM.Data.DB2Types.DB2Int16" />.</returns>
		public static readonly DB2Int16 MaxValue = new DB2Int16(System.Int16.MaxValue);

		/// <summary>
		/// Represents the smallest value that can be stored into a <see cref="T:IBM.Data.DB2Types.DB2Int16" />.
		/// </summary>
		/// <returns>The smallest value that can stored into a <see cref="T:IBM.Data.DB2Types.DB2Int16" />.</returns>
		public static readonly DB2Int16 MinValue = new DB2Int16(System.Int16.MinValue);



        /// <summary>Converts the string representation of a number to its DB2 equivalent.</summary>
        /// <param name="szInt16">A string containing a number to convert. This value is not allowed to contain any decimals.</param>
        /// <returns>An object that is equivalent to the number specified in the <i>szInt16</i> parameter.</returns>
        /// <exception cref="T:System.FormatException"><i>szInt16</i> parameter does not have a valid format.</exception>
        /// <exception cref="T:System.OverflowException"><i>szInt16</i> parameter is too long.</exception>
        /// <exception cref="T:System.ArgumentException"><i>szInt16</i> parameter contains incorrect values.</exception>
        /// <exception cref="T:IBM.Data.DB2Types.DB2Exception"><i>szInt16</i> parameter is null.</exception>
        public static DB2Int16 Parse(string szInt16)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry1(446891563u, 6u, 0, szInt16);
            }
            // Null input is rejected before parsing, so the "Null" text check below never sees
            // null.
            if (null != szInt16)
            {
                try
                {
                    // Int16.Parse uses the current culture and rejects fractions, giving
                    // FormatException, and values outside -32768..32767, giving OverflowException.
                    DB2Int16 retVal = new DB2Int16(System.Int16.Parse(szInt16));
                    if (bTracing)
                    {
                        DB2Trace.PDExit1(446891563u, 0, traceCookie, 6u, 0, (object)retVal);
                    }
                    return retVal;
                }
                catch(System.Exception e) 
                {
                    // The literal "Null" is checked only after parsing fails and is
                    // case-sensitive: "null" becomes a format error.
                    if (szInt16 == "Null")
                    {
                        DB2Int16 retVal = DB2Int16.Null;
                        if (bTracing)
                        {
                            DB2Trace.PDExit1(446891563u, 0, traceCookie, 6u, 0, (object)retVal);
                        }
                        return retVal;
                    }
                    else if (e is System.FormatException)
                    {
                        if (bTracing)
                        {
                            DB2Trace.PDExit(446891563u, -1, traceCookie);
                        }
                        // FormatException is replaced by the library's own format exception; other
                        // failures, such as overflow, are rethrown as they are.
                        throw ADP.TraceException(new DB2FormatException());
                    }
                    else
                    {
                        if (bTracing)
                        {
                            DB2Trace.PDExit(446891563u, -2, traceCookie);
                        }
                        throw ADP.TraceException(e);
                    }
                }
            }
            else
            {
                if (bTracing)
                {
                    DB2Trace.PDExit(446891563u, -3, traceCookie);
                }
                // Distinct trace exit code -3 marks the null-argument path.
                throw ADP.ArgumentNull("szInt16");
            }
        } // Parse

		// -------------------------------------------------------------------
		// Constructors
		// -------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="T:IBM.Data.DB2Types.DB2Int16" />.
        /// </summary>
		/// <param name="value">
        /// The 16-bit integer that the <see cref="T:IBM.Data.DB2Types.DB2Int16" /> is to represent.
        /// </param>
        public DB2Int16(System.Int16 value)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry1(446891564u, 13u, 0, (object)value);
            }
            m_value = value;
            m_notNull = true;
            if (bTracing)
            {
                DB2Trace.PDExit(446891564u, 0, traceCookie);
            }
        }

		// -------------------------------------------------------------------
		// Properties
		// -------------------------------------------------------------------

        /// <summary>
        /// Gets the value of this <see cref="T:IBM.Data.DB2Types.DB2Int16" />.
        /// </summary>
        /// <value>A 16-bit signed integer.</value>
        public System.Int16 Value
        {
            get
            {
                bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong traceCookie = 0;
                if (bTracing)
                {
                    DB2Trace.PDEntry(446891565u);
                }
                // The default instance has m_notNull false, so reading Value on default(DB2Int16)
                // throws.
                if (!m_notNull)
                {
                    if (bTracing)
                    {
                        DB2Trace.PDExit1(446891565u, -1, traceCookie,
                                         13u, 0, null);
                    }
                    throw ADP.TraceException(new DB2NullValueException());
                }
                if (bTracing)
                {
                    DB2Trace.PDExit1(446891565u, 0, traceCookie, 13u, 0, (object)(this.m_value));
                }
                return m_value;
            }
        }

        /// <summary>
        /// Indicates if this <see cref="T:IBM.Data.DB2Types.DB2Int16" /> is null.
        /// </summary>
        /// <value>true if <see cref="P:IBM.Data.DB2Types.DB2Int16.IsNull" />, otherwise false.</value>
        /// <remarks>This property is required by the <see cref="T:System.Data.SqlTypes.INullable" /> value.</remarks>
        public bool IsNull
        {
            get
            {
                bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong traceCookie = 0;
                if (bTracing)
                {
                    DB2Trace.PDEntry(446891566u);
                }
                if (bTracing)
                {
                    DB2Trace.PDExit1(446891566u, 0, traceCookie, 34u, 0, (object)!(m_notNull));
                }
                return !m_notNull;
            }
        }

		// -------------------------------------------------------------------
		// Conversions
		// -------------------------------------------------------------------

        /// <summary>
        /// Converts from <see cref="T:IBM.Data.DB2Types.DB2Int16" /> to <see cref="T:short" />.
        /// </summary>
        /// <param name="source">The value to convert.</param>
        /// <returns>A 16-bit signed integer.</returns>
        public static explicit operator System.Int16(DB2Int16 source)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry1(446891567u, 6u, 0, (object)source);
            }
            // Goes through Value, so converting a null instance throws DB2NullValueException.
            System.Int16 retVal = source.Value;
            if (bTracing)
            {
                DB2Trace.PDExit1(446891567u, 0, traceCookie, 13u, 0, (object)retVal);
            }
            return retVal;
        }

        /// <summary>
        /// Converts a 16-bit integer to a <see cref="T:IBM.Data.DB2Types.DB2Int16" /> structure.
        /// </summary>
        /// <param name="source">The value to convert.</param>
        /// <returns>A <see cref="T:IBM.Data.DB2Types.DB2Int16" />.</returns>
        public static implicit operator DB2Int16(System.Int16 source)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry1(446891568u, 13u, 0, (object)source);
            }
            DB2Int16 retVal = new DB2Int16(source);
            if (bTracing)
            {
                DB2Trace.PDExit1(446891568u, 0, traceCookie, 6u, 0, (object)retVal);
            }
            return retVal;
        }

		// -------------------------------------------------------------------
		// Methods
		// -------------------------------------------------------------------

        /// <summary>
        /// Converts an object to its DB2 equivalent.
        /// </summary>
        /// <returns>A <see cref="T:string" /> that is the same as its DB2 representation.</returns>
        public override string ToString()
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry(446891569u);
            }
            string retStr;
            if (!m_notNull)
            {
                // Matches the literal Parse accepts, so ToString output of Null parses back to
                // Null.
                retStr = "Null";
            }
            else
            {
                retStr = m_value.ToString();
            }
            if (bTracing)
            {
                DB2Trace.PDExit1(446891569u, 0, traceCookie, 6u, 0, retStr);
            }
            return retStr;
        }
	}
}
