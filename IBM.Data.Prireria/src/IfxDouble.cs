using System; 
using System.Data.Common; 
#if _NET_1_1
#else
using System.Data.Sql;

using System.Data.SqlTypes;
#endif

namespace IBM.Data.Prireria 
{ 
	/// <include file='Xml/IfxDouble.xml' path='IfxDouble/Full/*'/>
	public struct IfxDouble : INullable
	{
		/// <include file='Xml/IfxDouble.xml' path='IfxDouble/PdbStmtWriter/Parse/*'/>
		public static IfxDouble Parse(String szDouble)
		{
            bool bTrace = (!System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
            ulong iTraceScopeId = 0;
                                    
            if (bTrace)
            {
                      IfxTrace.PDEntry1(IfxTrace.traceCodeString(IfxTrace.TRACE_TYPE.ToMethod,
                                                                 "IfxDouble.Parse"),
                                        6,
                                        0, szDouble);
            }
			if (szDouble != null) 
			{
				try 
				{	
					IfxDouble retVal = new IfxDouble(double.Parse(szDouble));

                    if (bTrace)
                    {
                          IfxTrace.PDExit1(IfxTrace.traceCodeString(IfxTrace.TRACE_TYPE.ToMethod,
                                                                    "IfxDouble.Parse"),
                                           0,	// IFxTrace.PDExit
                                           iTraceScopeId, 
                                           6,
                                           0, retVal);
                    }

					return retVal;
				}
				catch (Exception e) 
				{
					if (szDouble == "Null") 
					{
						IfxDouble retVal = Null;

                        if (bTrace)
                    {
                          IfxTrace.PDExit1(IfxTrace.traceCodeString(IfxTrace.TRACE_TYPE.ToMethod,
                                                                    "IfxDouble.Parse"),
                                           0,	// IFxTrace.PDExit
                                           iTraceScopeId, 
                                           6,
                                           0, retVal);
                    }
						return retVal;						
					}
					else if (e is FormatException) 
					{

                            if (bTrace) {  IfxTrace.PDExit(IfxTrace.traceCodeString(IfxTrace.TRACE_TYPE.ToMethod, "IfxDouble.Parse"), -1, iTraceScopeId);}

						throw ADP.TraceException (new IfxFormatException());
					}

                    if (bTrace)
                    {
                        IfxTrace.PDExit(IfxTrace.traceCodeString(IfxTrace.TRACE_TYPE.ToMethod,
                                                                 "IfxDouble.Parse"),
                                        -2,	// IFxTrace.PDExit
                                        iTraceScopeId);
                    }
					throw ADP.TraceException(e);
				}
			}
			
            if (bTrace)
            {
                  IfxTrace.PDExit(IfxTrace.traceCodeString(IfxTrace.TRACE_TYPE.ToMethod,
                                                           "IfxDouble.Parse"),
                                  -3,	// IFxTrace.PDExit
                                  iTraceScopeId);
            }
			throw ADP.ArgumentNull("szDouble");
		}

		/// <include file='Xml/IfxDouble.xml' path='IfxDouble/FxCopPassRegion/IfxDouble/*'/>
		public static readonly IfxDouble Null = new IfxDouble();
		/// <include file='Xml/IfxDouble.xml' path='IfxDouble/FxCopPassRegion/Zero/*'/>
		public static readonly IfxDouble Zero = new IfxDouble(0);
        /// <include file='Xml/IfxDouble.xml' path='IfxDouble/FxCopPassRegion/MaxValue/*'/>
        public static readonly IfxDouble MaxValue = new IfxDouble(Double.MaxValue);
        /// <include file='Xml/IfxDouble.xml' path='IfxDouble/FxCopPassRegion/MinValue/*'/>
        public static readonly IfxDouble MinValue = new IfxDouble(Double.MinValue);

		double m_value;
		bool m_notNull;

		/// <include file='Xml/IfxDouble.xml' path='IfxDouble/PdbReader/IfxDouble/*'/>
		public IfxDouble(double value)
		{
            bool bTrace = (!System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
            ulong iTraceScopeId = 0;

            if (bTrace)
            {
                IfxTrace.PDEntry1(446891590u, 0x23, 0, value);
            }

			if (double.IsNaN(value) || double.IsInfinity(value))
			{
				throw ADP.Overflow ();
			}
			m_value = value;			
			m_notNull = true;

            if (bTrace)
            {
                IfxTrace.PDExit(446891590u, 0, iTraceScopeId);
            }
		}

		/// <include file='Xml/IfxDouble.xml' path='IfxDouble/PdbReader/Value/*'/>
		public double Value
		{
			get 
			{
                bool bTrace = (!System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
                ulong iTraceScopeId = 0;

                if (bTrace)
                {
                    IfxTrace.PDEntry(446891591u);
                }

			if (!m_notNull)
			{
				if (bTrace) {IfxTrace.PDExit1(446891591u, -1, iTraceScopeId, 35, 0, m_value);}

				throw ADP.TraceException(new IfxNullValueException());
			}
			if (bTrace) {IfxTrace.PDExit1(446891591u, 0, iTraceScopeId, 35, 0, m_value);}
			return (m_value);
		}
		}

		// INullable
		/// <include file='Xml/IfxDouble.xml' path='IfxDouble/PdbReader/IsNull/*'/>
		public bool IsNull
		{
			get 
			{
                bool bTrace = (!System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
                ulong iTraceScopeId = 0;

                if (bTrace)
                {
                    IfxTrace.PDEntry(446891592u);
                }

                if (bTrace) {IfxTrace.PDExit1(446891592u, 0, iTraceScopeId, 
                                            0x22, 0, !m_notNull);}
                return (!m_notNull);
			}		
		}

		// casts

		// Explicit cast from IfxDouble to double
		/// <include file='Xml/IfxDouble.xml' path='IfxDouble/PdbReader/Double/*'/>
		public static explicit operator double (IfxDouble source)
		{
            bool bTrace = (!System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
            ulong iTraceScopeId = 0;

            if (bTrace)
            {
                IfxTrace.PDEntry1(446891593u, 0x6, 0, source);
            }

            double retVal = source.Value;

            if (bTrace)
            {
                IfxTrace.PDExit1(446891593u, 0, iTraceScopeId, 
                                 0x23, 0, retVal);
            }

            return retVal;
		}

		// Implicit cast from double to IfxDouble
		/// <include file='Xml/IfxDouble.xml' path='IfxDouble/PdbReader/DoubleImplicit/*'/>
		public static implicit operator IfxDouble (double source)
		{
            bool bTrace = (!System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
            ulong iTraceScopeId = 0;

            if (bTrace)
            {
            IfxTrace.PDEntry1(446891594u, 0x23, 0, source);
            }

                IfxDouble retVal = new IfxDouble(source);

                if (bTrace)
                {
                    IfxTrace.PDExit1(446891594u, 0, iTraceScopeId, 0x6, 0,
                                  retVal);
                }

                return retVal;
		}

		/// <include file='Xml/IfxDouble.xml' path='IfxDouble/PdbReader/ToString/*'/>
		public override String ToString()
		{
            bool bTrace = (!System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
            ulong iTraceScopeId = 0;

            if (bTrace)
            {
                IfxTrace.PDEntry(446891595u);
            }

            String retVal;

                if (!m_notNull)
                    retVal = "Null";
                else
                    retVal = m_value.ToString();

            if (bTrace)
            {
                IfxTrace.PDExit1(446891595u, 0, iTraceScopeId, 0x6, 0, retVal);
            }

            return retVal;
		}
	}
}
