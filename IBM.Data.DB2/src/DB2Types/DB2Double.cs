using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlTypes;

using Res = IBM.Data.DB2.ADP;
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
/// <summary>
/// Value type for a nullable DOUBLE PRECISION column value. The default instance is null, since
/// m_notNull is false.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct DB2Double : INullable {
	public static DB2Double Parse(String szDouble) {
  // Computed once so entry and exit tracing stay paired on every path. It is off once shutdown has
  // started.
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry1(446891591, 6, 0, szDouble);
	}

		// A null string throws. Only the literal text "Null" yields a null instance.
		if (szDouble == null) {
	if (traceOn)
	{
	  DB2Trace.PDExit(446891591, -3, _traceThreadId);
  };
			throw Res.ArgumentNull("szDouble");
		}

		try {
  		// If Double.Parse returns NaN or an infinity, the constructor throws inside this try. The
  		// catch then rethrows that exception unchanged.
  		DB2Double dbDouble = new DB2Double(Double.Parse(szDouble));
	if (traceOn)
	{
	  DB2Trace.PDExit1(446891591, 0, _traceThreadId, 6, 0, dbDouble);
	}
			return dbDouble;
		}
		catch (Exception e) {
			// Checked only after parsing fails. The comparison is ordinal and case-sensitive.
			if (szDouble == "Null") {
				DB2Double dbDouble = Null;
				if (traceOn)
				{
				  DB2Trace.PDExit1(446891591, 0, _traceThreadId, 6, 0, dbDouble);
				}
				return dbDouble;
			}
			else if (e is FormatException) {
	if (traceOn)
	{
	  DB2Trace.PDExit(446891591, -1, _traceThreadId);
	}
				throw Res.TraceException(new DB2FormatException());
			}
			else {
	if (traceOn)
	{
	  DB2Trace.PDExit(446891591, -2, _traceThreadId);
	}
			  throw Res.TraceException(e);
      }
		}
	}//Parse method for the DOUBLE PRECISION type


	// constructor
	// construct a DB2Double with a double value
	public DB2Double(double value) {
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry1(446891592, 35, 0, value);
	}

	  // Non-finite values are refused as overflow, so every non-null instance is finite.
	  if (Double.IsNaN(value) || Double.IsInfinity(value)) {
			throw Res.Overflow();
    }

		m_value = value;
		// Only the constructors set this flag. Copies keep it, and nothing clears it afterwards.
		m_notNull = true;
		if (traceOn)
		{
		  DB2Trace.PDExit(446891592, 0, _traceThreadId);
		}
	}//DB2Double constructor

	// INullable
	public bool IsNull {
		get {
   bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry(446891594);
	}
			bool isNull = !m_notNull;
	if (traceOn){
		  DB2Trace.PDExit1(446891594, 0, _traceThreadId, 34, 0, isNull);
		}
			return isNull;}
	}//Double IsNull : INullable Property


	// property: Value
	// get the fields. Throws an exception if it's null
	public Double Value {
		get {
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry(446891593);
	}
			// A null instance throws here rather than return the stored default 0.0.
			if (!m_notNull) {
	if (traceOn){
	  DB2Trace.PDExit1(446891593, -1, _traceThreadId, 35, 0, m_value);
	}
				throw Res.TraceException(new DB2NullValueException());
			}
	if (traceOn){
	  DB2Trace.PDExit1(446891593, 0, _traceThreadId, 35, 0, m_value);
	}
			return m_value;
		}
	}//Double Value Property

	// cast operators	
	// Convert DB2Double to Double
	public static explicit operator Double(DB2Double source) {
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry1(446891595, 6, 0, source);
	}

		// Delegates to Value, so the cast throws for a null instance.
		Double n = source.Value;
	if (traceOn){
	  DB2Trace.PDExit1(446891595, 0, _traceThreadId, 35, 0, n);
	}
		return n;
	}//Explicit Type casting opertor from DB2Double to Double

	// Implicit conversion from Double to DB2Double
	public static implicit operator DB2Double(Double source) {
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry1(446891596, 35, 0, source);
	}

		// This implicit conversion can throw, for NaN or infinity.
		DB2Double d = new DB2Double(source);
	if (traceOn){
	  DB2Trace.PDExit1(446891596, 0, _traceThreadId, 6, 0, d);
	}
		return d;
	}// Implicit Type casting opertor from Double to DB2Double

	// Overloading object::ToString()
	// Make DB2Double::ToString() symmetric with DB2Double::Parse(), while Double::ToString() isn't.
	public override String ToString() {
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry(446891597);
	}
		String ret;
		if (m_notNull) {
			ret = m_value.ToString();
		}
		else
			ret = "Null";
	if (traceOn){
	  DB2Trace.PDExit1(446891597, 0, _traceThreadId, 6, 0, ret);
	}
		return ret;
	}//ToString method

	// Public static readonly properties
	//----------------------------

	// null
	public static readonly DB2Double Null = new DB2Double();

	// zero
	public static readonly DB2Double Zero = new DB2Double(0);

	// Max and min values
	public static readonly DB2Double MaxValue = new DB2Double((Double)Double.MaxValue);
	/// <summary>
	/// Double.MinValue is the most negative finite double. The Double casts have no effect.
	/// </summary>
	public static readonly DB2Double MinValue = new DB2Double((Double)Double.MinValue);


	//----------------------------
	// member variables
	//----------------------------
	private Double m_value;
	private bool m_notNull; // false if null

} // DB2Double (structure)

} // namespace IBM.Data.DB2Types
