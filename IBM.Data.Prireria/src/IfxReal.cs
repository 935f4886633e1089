using System; 
using System.Data.Common; 
#if _NET_1_1
#else
using System.Data.Sql;

using System.Data.SqlTypes;
#endif

namespace IBM.Data.Prireria 
{ 
	/// <include file='Xml/IfxReal.xml' path='IfxReal/Full/*'/>
	public struct IfxReal : INullable
	{
		/// <include file='Xml/IfxReal.xml' path='IfxReal/PdbStmtWriter/Parse/*'/>
		public static IfxReal Parse ( String szReal)
		{
            bool bTrace = (!System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
            ulong iTraceScopeId = 0;
                                    
            if (bTrace)
            {
                      IfxTrace.PDEntry1(IfxTrace.traceCodeString(IfxTrace.TRACE_TYPE.ToMethod,
                                                                 "IfxReal.Parse"),
                                        6,
                                        0, szReal);
            }

			if (szReal != null) 
			{
				try 
				{	
					IfxReal retVal = new IfxReal(float.Parse(szReal));

                    if (bTrace)
                    {
                          IfxTrace.PDExit1(IfxTrace.traceCodeString(IfxTrace.TRACE_TYPE.ToMethod,
                                                                    "IfxReal.Parse"),
                                           0,	// IFxTrace.PDExit
                                           iTraceScopeId, 
                                           6,
                                           0, retVal);
                    }

					return retVal;
				}
				catch (Exception e) 
				{
					if (szReal == "Null") 
					{
						IfxReal retVal = Null;

                        if (bTrace)
                        {
                              IfxTrace.PDExit1(IfxTrace.traceCodeString(IfxTrace.TRACE_TYPE.ToMethod,
                                                                        "IfxReal.Parse"),
                                               0,	// IFxTrace.PDExit
                                               iTraceScopeId, 
                                               6,
                                               0, retVal);
                        }

						return retVal;						
					}
					else if (e is FormatException) 
					{
						
                            if (bTrace) {  IfxTrace.PDExit(IfxTrace.traceCodeString(IfxTrace.TRACE_TYPE.ToMethod, "IfxReal.Parse"), -1, iTraceScopeId);}

						throw ADP.TraceException (new IfxFormatException());
					}

                    if (bTrace)
                    {
                        IfxTrace.PDExit(IfxTrace.traceCodeString(IfxTrace.TRACE_TYPE.ToMethod,
                                                                 "IfxReal.Parse"),
                                        -2,	// IFxTrace.PDExit
                                        iTraceScopeId);
                    }

					throw ADP.TraceException(e);
				}
			}
			
            if (bTrace)
            {
                  IfxTrace.PDExit(IfxTrace.traceCodeString(IfxTrace.TRACE_TYPE.ToMethod,
                                                           "IfxReal.Parse"),
                                  -3,	// IFxTrace.PDExit
                                  iTraceScopeId);
            }
		
            throw ADP.ArgumentNull("szReal");
		}

		/// <include file='Xml/IfxReal.xml' path='IfxReal/FxCopPassRegion/IfxReal/*'/>
		public static readonly IfxReal Null = new IfxReal();
		/// <include file='Xml/IfxReal.xml' path='IfxReal/FxCopPassRegion/Zero/*'/>
		public static readonly IfxReal Zero = new IfxReal(0);
        /// <include file='Xml/IfxReal.xml' path='IfxReal/FxCopPassRegion/MaxValue/*'/>
		public static readonly IfxReal MaxValue = new IfxReal(float.MaxValue);
        /// <include file='Xml/IfxReal.xml' path='IfxReal/FxCopPassRegion/MinValue/*'/>
		public static readonly IfxReal MinValue = new IfxReal(float.MinValue);

		float m_value;
		bool m_notNull;

		/// <include file='Xml/IfxReal.xml' path='IfxReal/PdbReader/IfxReal/*'/>
		public IfxReal(float value)
		{
            bool bTrace = (!System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
            ulong iTraceScopeId = 0;

            if (bTrace)
            {
                IfxTrace.PDEntry1(446891583u, 0x23, 0, value);
            }

            
			if (float.IsInfinity(value) || float.IsNaN(value))
			{
				throw ADP.Overflow ();
			}
			m_value = value;			
			m_notNull = true;

            if (bTrace)
            {
                IfxTrace.PDExit(446891583u, 0, iTraceScopeId);
            }
		}


		/// <include file='Xml/IfxReal.xml' path='IfxReal/PdbReader/Value/*'/>
		public float Value
		{
			get 
			{
                bool bTrace = (!System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
                ulong iTraceScopeId = 0;

                if (bTrace)
                {
                    IfxTrace.PDEntry(446891584u);
                }

				if (!m_notNull)
				{
					if (bTrace) {IfxTrace.PDExit1(446891584u, -1, iTraceScopeId, 6, 0, m_value);}
					throw ADP.TraceException(new IfxNullValueException());
				}
				if (bTrace) {IfxTrace.PDExit1(446891584u, 0, iTraceScopeId, 6, 0, m_value);}
				return (m_value);
			}
		}

		// INullable
		/// <include file='Xml/IfxReal.xml' path='IfxReal/PdbReader/IsNull/*'/>
		public bool IsNull
		{
			get 
			{
                bool bTrace = (!System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
                ulong iTraceScopeId = 0;

                if (bTrace)
                {
                    IfxTrace.PDEntry(446891585u);
                }

                if (bTrace) {IfxTrace.PDExit1(446891585u, 0, iTraceScopeId, 
                                            0x22, 0, !m_notNull);}
                return (!m_notNull);
			}		

		}

		// casts

		// Explicit cast from IfxReal to float
		/// <include file='Xml/IfxReal.xml' path='IfxReal/PdbReader/Float/*'/>
		public static explicit operator float (IfxReal source)
		{
            bool bTrace = (!System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
            ulong iTraceScopeId = 0;

            if (bTrace)
            {
                IfxTrace.PDEntry1(446891586u, 0x6, 0, source);
            }

            float retVal = source.Value;

            if (bTrace)
            {
                IfxTrace.PDExit1(446891586u, 0, iTraceScopeId, 0x23, 0, retVal);
            }
            return retVal;
		}

		// Implicit Cast from float to IfxReal
		/// <include file='Xml/IfxReal.xml' path='IfxReal/PdbReader/FloatImplicit/*'/>
		public static implicit operator IfxReal (float source)
		{
            bool bTrace = (!System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
            ulong iTraceScopeId = 0;

            if (bTrace)
            {
            IfxTrace.PDEntry1(446891587u, 0x23, 0, source);
            }

            IfxReal retVal = new IfxReal(source);

            if (bTrace)
            {
                IfxTrace.PDExit1(446891587u, 0, iTraceScopeId, 0x6, 0,
                                  retVal);
            }

            return retVal;
		}

		/// <include file='Xml/IfxReal.xml' path='IfxReal/PdbReader/ToString/*'/>
		public override String ToString()
		{
            bool bTrace = (!System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
            ulong iTraceScopeId = 0;

            if (bTrace)
            {
                IfxTrace.PDEntry(446891588u);
            }

            String retVal;

                if (!m_notNull)
                    retVal = "Null";
                else
                    retVal = m_value.ToString();

            if (bTrace)
            {
                IfxTrace.PDExit1(446891588u, 0, iTraceScopeId, 0x6, 0, retVal);
            }

            return retVal;
		}
	}
}
