/*
 * Nullable 64-bit object id. The constructor always makes a non-null value, while
 * default(IfxXsrObjectId) is null because m_notNull starts as false.
 */
using System;

namespace IBM.Data.Prireria
{
    internal struct IfxXsrObjectId : System.Data.SqlTypes.INullable  
    {
        Int64 m_value;
        /// <summary>
        /// Stored as "not null" so that the struct's zero default means null.
        /// </summary>
        bool m_notNull;
        internal IfxXsrObjectId(Int64 value)
	    { 
            m_notNull = true;
            m_value = value;
	}
	
	public Int64 Value 
        {
	    get 
            {
                bool f_tracing = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
                ulong localDefect = 0;

                if (f_tracing)
                { IfxTrace.PDEntry(IfxTraceLoc.XSRObjectIDValue); }

	        // Reading Value on a default instance throws IfxNullValueException.
	        if (!m_notNull)
	            throw ADP.TraceException(new IfxNullValueException());


                if (f_tracing)
                { IfxTrace.PDExit(IfxTraceLoc.XSRObjectIDValue, 0, localDefect); }

	        return (m_value);
	    }
	}
	
	public bool IsNull 
        {
	    get 
            {
                bool f_tracing = ((System.Environment.HasShutdownStarted == false) && IfxTrace.IsTraceOn());
                ulong localDefect = 0;

                if (f_tracing)
                { IfxTrace.PDEntry(IfxTraceLoc.XSRObjectIDIsNull); }


                if (f_tracing)
                { IfxTrace.PDExit1(IfxTraceLoc.XSRObjectIDIsNull, 0, localDefect, 34, 0, !m_notNull); }

		return  !m_notNull; 
            }
	}
	
	public override string ToString()
        {
	    // Unlike Value, ToString does not throw on a null id; it returns "Null".
	    if (m_notNull)
		return (m_value.ToString()); 
	    else
		return "Null";
	}
    }
}
