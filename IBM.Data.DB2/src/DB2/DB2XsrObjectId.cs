/*
 * Nullable 64-bit identifier implementing INullable. Its default value is null because m_notNull
 * starts false, and only the internal constructor produces a non-null value. Value throws
 * DB2NullValueException when null, IsNull reports the flag, and ToString prints "Null" for the
 * null case.
 */
using System;
using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
    public struct DB2XsrObjectId : System.Data.SqlTypes.INullable  
    {
        /// <summary>
        /// Meaningful only when m_notNull is true; default(DB2XsrObjectId) holds 0 here but still
        /// reads as null.
        /// </summary>
        Int64 m_value;
        /// <summary>
        /// Stored as "not null" so that default(DB2XsrObjectId) is null without needing a
        /// constructor.
        /// </summary>
        bool m_notNull;
        /// <summary>
        /// The only way to build a non-null instance, so code outside the assembly can obtain
        /// non-null values only from the provider.
        /// </summary>
        internal DB2XsrObjectId(Int64 value)
	    { 
            m_notNull = true;
            m_value = value;
	}
	
	public Int64 Value 
        {
	    get 
            {
                // Tracing runs only when the runtime is not shutting down and tracing is switched
                // on.
                bool f_tracing = ((System.Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn());
                ulong localDefect = 0;

                if (f_tracing)
                { DB2Trace.PDEntry(DB2TraceLoc.XSRObjectIDValue); }

	        // A null value throws before the exit trace, so only non-null reads record an exit.
	        if (!m_notNull)
	            throw ADP.TraceException(new DB2NullValueException());


                if (f_tracing)
                { DB2Trace.PDExit(DB2TraceLoc.XSRObjectIDValue, 0, localDefect); }

	        return (m_value);
	    }
	}
	
	public bool IsNull 
        {
	    get 
            {
                bool f_tracing = ((System.Environment.HasShutdownStarted == false) && DB2Trace.IsTraceOn());
                ulong localDefect = 0;

                if (f_tracing)
                { DB2Trace.PDEntry(DB2TraceLoc.XSRObjectIDIsNull); }


                if (f_tracing)
                { DB2Trace.PDExit1(DB2TraceLoc.XSRObjectIDIsNull, 0, localDefect, 34, 0, !m_notNull); }

		return  !m_notNull; 
            }
	}
	
	public override string ToString()
        {
	    if (m_notNull)
		return (m_value.ToString()); 
	    else
		return "Null";
	}
    }
}
