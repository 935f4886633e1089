using System;
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
	/// <summary>
	/// Represents a 32-bit signed integer to be stored in or retrieved from a database.  Mirrors
	/// the <see cref="T:int" /> type.
	/// </summary>
	/// <ilevel>Advanced</ilevel>
	public struct DB2Int32 : System.Data.SqlTypes.INullable
	{
		// Member variables
		private System.Int32 m_value;
		/// <summary>
		/// Named as "not null" so the default all-zero struct is null; Null relies on the
		/// parameterless constructor.
		/// </summary>
		private bool m_notNull;

		// -------------------------------------------------------------------
		// Fields
		// -------------------------------------------------------------------

		/// <summary>
		/// Represents a <see cref="T:DB2Int32" /> that is null.
		/// </summary>
		/// <returns>A <see cref="T:DB2Int32" /> that is null.</returns>
		public static readonly DB2Int32 Null = new DB2Int32();

		/// <summary>
		/// Represents 0 as a <see cref="T:DB2Int32" />.
		/// </summary>
		/// <returns>0 as a <see cref="T:DB2Int32" />.</returns>
		public static readonly DB2Int32 Zero = new DB2Int32(0);

		/// <summary>
		/// Represents the largest value that can be stored into a <see cref="T:DB2Int32" />.
		/// </summary>
		/// <returns>The largest value that can stored into a <see cref="T:DB2Int32" />.</returns>
		public static readonly DB2Int32 MaxValue = new DB2Int32(System.Int32.MaxValue);

		/// <summary>
		/// Represents the smallest value that can be stored into a <see cref="T:DB2Int32" />.
		/// </summary>
		/// <returns>The smallest value that can stored into a <see cref="T:DB2Int32" />.</returns>
		public static readonly DB2Int32 MinValue = new DB2Int32(System.Int32.MinValue);


        /// <summary>Converts the string representation of a number to its DB2 equivalent.</summary>
        /// <param name="szInt32">A string containing a number to convert. This value is not allowed to contain any decimals.</param>
        /// <returns>An <see cref="T:IBM.Data.DB2Types.DB2Int32"/> that is equivalent to the number specified in the <i>szInt32</i> parameter.</returns>
        /// <exception cref="T:System.FormatException"><i>szInt32</i> parameter does not have a valid format.</exception>
        /// <exception cref="T:System.OverflowException"><i>szInt32</i> parameter is too long.</exception>
        /// <exception cref="T:System.ArgumentException"><i>szInt32</i> parameter contains incorrect values.</exception>
        /// <exception cref="T:IBM.Data.DB2Types.DB2Exception"><i>szInt32</i> parameter is null.</exception>
        public static DB2Int32 Parse(string szInt32)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry1(446891570u, 6u, 0, szInt32);
            }
            // Null input is rejected before parsing; the "Null" literal is only considered after
            // numeric parsing fails.
            if (null != szInt32)
            {
                try
                {
                    // Int32.Parse uses the current culture; fractions give FormatException, values
                    // outside the int range give OverflowException.
                    DB2Int32 retVal = new DB2Int32(System.Int32.Parse(szInt32));
                    if (bTracing)
                    {
                        DB2Trace.PDExit1(446891570u, 0, traceCookie, 6u, 0, (object)retVal);
                    }
                    return retVal;
                }
                catch (System.Exception e)
                {
                    // Case-sensitive: only exactly "Null" yields the null value; "null" is
                    // reported as a format error.
                    if (szInt32 == "Null")
                    {
                        DB2Int32 retVal = Null;
                        if (bTracing)
                        {
                            DB2Trace.PDExit1(446891570u, 0, traceCookie, 6u, 0, (object)retVal);
                        }
                        return retVal;
                    }
                    else if (e is System.FormatException)
                    {
                        if (bTracing)
                        {
                            DB2Trace.PDExit(446891570u, -1, traceCookie);
                        }
                        // Only FormatException is translated to the library's format exception;
                        // overflow and other errors are rethrown unchanged.
                        throw ADP.TraceException(new DB2FormatException());
                    }
                    else
                    {
                        if (bTracing)
                        {
                            DB2Trace.PDExit(446891570u, -2, traceCookie);
                        }
                        throw ADP.TraceException(e);
                    }
                }
            }
            else
            {
                if (bTracing)
                {
                    DB2Trace.PDExit(446891570u, -3, traceCookie);
                }
                throw ADP.ArgumentNull("szInt32");
            }
        } // Parse

		// -------------------------------------------------------------------
		// Constructors
		// -------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="T:IBM.Data.DB2Types.DB2Int32" />.
        /// </summary>
		/// <param name="value">
        /// The 32-bit integer that the <see cref="T:IBM.Data.DB2Types.DB2Int32" /> is to represent.
        /// </param>
        public DB2Int32(System.Int32 value)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry1(446891571u, 13u, 0, (object)value);
            }
            m_value = value;
            m_notNull = true;
            if (bTracing)
            {
                DB2Trace.PDExit(446891571u, 0, traceCookie);
            }
        }

		// -------------------------------------------------------------------
		// Properties
		// -------------------------------------------------------------------

        /// <summary>
        /// Gets the value of this <see cref="T:IBM.Data.DB2Types.DB2Int32" />.
        /// </summary>
        /// <value>A 32-bit signed integer.</value>
        public System.Int32 Value
        {
            get
            {
                bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong traceCookie = 0;
                if (bTracing)
                {
                    DB2Trace.PDEntry(446891572u);
                }
                // The default instance is null, so default(DB2Int32).Value throws; the trace
                // records the unused zero value.
                if (!m_notNull)
                {
                    if (bTracing)
                    {
                        DB2Trace.PDExit1(446891572u, -1, traceCookie,
                                         13u, 0, (object)m_value);
                    }
                    throw ADP.TraceException(new DB2NullValueException());
                }
                if (bTracing)
                {
                    DB2Trace.PDExit1(446891572u, 0, traceCookie, 13u, 0, (object)this.m_value);
                }
                return m_value;
            }
        }

        /// <summary>
        /// Indicates if this <see cref="T:IBM.Data.DB2Types.DB2Int32" /> is null.
        /// </summary>
        /// <value>true if <see cref="P:IBM.Data.DB2Types.DB2Int32.IsNull" />, otherwise false.</value>
        /// <remarks>
        /// <para>This property is required by the <see cref="T:System.Data.SqlTypes.INullable" /> value.</para>
        /// </remarks>
        public bool IsNull
        {
            get
            {
                bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong traceCookie = 0;
                if (bTracing)
                {
                    DB2Trace.PDEntry(446891573u);
                }
                if (bTracing)
                {
                    DB2Trace.PDExit1(446891573u, 0, traceCookie, 34u, 0, (object)!(m_notNull));
                }
                return !m_notNull;
            }
        }

		// -------------------------------------------------------------------
		// Conversions
		// -------------------------------------------------------------------

        /// <summary>
        /// Converts from <see cref="T:IBM.Data.DB2Types.DB2Int32" /> to <see cref="T:int" />.
        /// </summary>
        /// <param name="source">The value to convert.</param>
        /// <returns>A 32-bit Signed Integer.</returns>
        public static explicit operator System.Int32(DB2Int32 source)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry1(446891574u, 6u, 0, (object)source);
            }
            // Uses Value, so converting a null instance throws rather than returning 0.
            System.Int32 retVal = source.Value;
            if (bTracing)
            {
                DB2Trace.PDExit1(446891574u, 0, traceCookie, 13u, 0, (object)retVal);
            }
            return retVal;
        }

        /// <summary>
        /// Converts a 32-bit integer to a <see cref="T:IBM.Data.DB2Types.DB2Int32" /> structure.
        /// </summary>
        /// <param name="source">The value to convert.</param>
        /// <returns>A <see cref="T:IBM.Data.DB2Types.DB2Int32" />.</returns>
        public static implicit operator DB2Int32(System.Int32 source)
        {
            bool bTracing = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong traceCookie = 0;
            if (bTracing)
            {
                DB2Trace.PDEntry1(446891575u, 13u, 0, (object)source);
            }
            DB2Int32 retVal = new DB2Int32(source);
            if (bTracing)
            {
                DB2Trace.PDExit1(446891575u, 0, traceCookie, 6u, 0, (object)retVal);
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
                DB2Trace.PDEntry(446891576u);
            }
            string retStr;
            if (!m_notNull)
            {
                // Same literal Parse accepts, so Null round-trips through its text.
                retStr = "Null";
            }
            else
            {
                retStr = m_value.ToString();
            }
            if (bTracing)
            {
                DB2Trace.PDExit1(446891576u, 0, traceCookie, 6u, 0, retStr);
            }
            return retStr;
        }
	}
}
