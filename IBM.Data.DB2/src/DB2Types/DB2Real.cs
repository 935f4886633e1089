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
/// Value type for a nullable REAL column value. The default instance is null because m_notNull
/// starts false.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct DB2Real : INullable { // Float, REAL	
	public static DB2Real Parse(String szReal) {
  // Evaluated once so every exit path traces only if entry was traced. Tracing is skipped after
  // shutdown begins.
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry1(446891584, 6, 0, szReal);
	}

		// A null reference is an argument error. A null value needs the text "Null".
		if (szReal == null) {
	if (traceOn)
	{
	  DB2Trace.PDExit(446891584, -3, _traceThreadId);
   };
			throw Res.ArgumentNull("szReal");
		}

		try {
			// The constructor's overflow for NaN or infinity is also thrown inside this try. So
			// text such as "NaN" reaches the catch and is rethrown through the last branch.
			DB2Real dbReal = new DB2Real(Single.Parse(szReal));
	if (traceOn)
	{
	  DB2Trace.PDExit1(446891584, 0, _traceThreadId, 6, 0, dbReal);
	}
			return dbReal;
		}
		catch (Exception e) {
			// Exact, case-sensitive match, checked only after Single.Parse has failed.
			if (szReal == "Null") {
			  DB2Real dbReal = Null;
	if (traceOn)
	{
	  DB2Trace.PDExit1(446891584, 0, _traceThreadId, 6, 0, dbReal);
	}
				return dbReal;
			}
			else if (e is FormatException) {
	if (traceOn)
	{
	  DB2Trace.PDExit(446891584, -1, _traceThreadId);
	}
				throw Res.TraceException(new DB2FormatException());
		  }
			else {
	if (traceOn)
	{
	  DB2Trace.PDExit(446891584, -2, _traceThreadId);
	}
				throw Res.TraceException(e);
			}
		}
	}//Parse method for the FLOAT TYPE


	// Constructor
	// Create a DB2Real with a Float
	public DB2Real(Single value) {
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry1(446891585, 35, 0, value);
	}
	
		// NaN and both infinities are refused as overflow, so a non-null instance always holds a
		// finite value.
		if (Single.IsInfinity(value) || Single.IsNaN(value))
    {
			throw Res.Overflow();
    }
		m_value = value;
		m_notNull = true;
  	if (traceOn)
  	{
  	  DB2Trace.PDExit(446891585, 0, _traceThreadId);
    }
	}//DB2Real constructor

	// INullable
	public bool IsNull {
		get {
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry(446891587);
	}
			bool isNull = !m_notNull;
	if (traceOn){
		  DB2Trace.PDExit1(446891587, 0, _traceThreadId, 34, 0, isNull);
		}
			return isNull;}
	}//Float IsNull : INullable Property


	// property: Value
	// get the fields. Throws an exception if it's null
	public Single Value {
		get {
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry(446891586);
	}
			if (!m_notNull) {
	if (traceOn){
		  // On a null instance m_value is the default 0. That 0 is traced but never returned.
		  DB2Trace.PDExit1(446891586, -1, _traceThreadId, 6, 0, m_value);
		}
				throw Res.TraceException(new DB2NullValueException());
			}
	if (traceOn){
	  DB2Trace.PDExit1(446891586, 0, _traceThreadId, 6, 0, m_value);
	}
			return m_value;
		}
	}//Float Value Property

	// cast operators
	
	// Convert DB2Real to Single
	public static explicit operator Single(DB2Real source) {
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry1(446891588, 6, 0, source);
	}

		// Uses Value, so a null source throws here.
		Single n = source.Value;
	if (traceOn){
	  DB2Trace.PDExit1(446891588, 0, _traceThreadId, 35, 0, n);
	}
		return n;
	}//explicit Type casting opertor from DB2Real to Single


	// Implicit conversion from Single to DB2Real
	public static implicit operator DB2Real(Single source) {
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry1(446891589, 35, 0, source);
	}

		// Even this implicit conversion throws for NaN or infinity, because it calls the checking
		// constructor.
		DB2Real d = new DB2Real(source);
	if (traceOn){
	  DB2Trace.PDExit1(446891589, 0, _traceThreadId, 6, 0, d);
	}
		return d;
	}//Implicit Type casting opertor from Single to DB2Real

	// Overloading object::ToString()
	// Make SQL::ToString() symmetric with SQL::Parse(), while Single::ToString() isn't.
	public override String ToString() {
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry(446891590);
	}
		String ret;
		if (m_notNull) {
			ret = m_value.ToString();
		}
		else
			ret = "Null";
	if (traceOn){
	  DB2Trace.PDExit1(446891590, 0, _traceThreadId, 6, 0, ret);
	}
		return ret;
	}//ToString method


	// Public static readonly properties
	//----------------------------

	// null
	public static readonly DB2Real Null = new DB2Real();

	// zero
	public static readonly DB2Real Zero = new DB2Real(0);

	// Max and min values
	public static readonly DB2Real MaxValue = new DB2Real(Single.MaxValue);
	/// <summary>
	/// Single.MinValue is the most negative finite float, not the smallest positive one.
	/// </summary>
	public static readonly DB2Real MinValue = new DB2Real(Single.MinValue);


	//----------------------------
	// member variables
	//----------------------------
	private float m_value;
	private bool m_notNull; // false if null

} // DB2Real (structure)

} // namespace IBM.Data.DB2Types
