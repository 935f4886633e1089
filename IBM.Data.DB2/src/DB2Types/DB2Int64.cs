/*
 * Holds a 64-bit integer for a BIGINT column, together with a flag that marks it as SQL null.
 * Building from a long, by the constructor or the implicit conversion, sets the flag; the default
 * struct and Null leave it clear. Value and the explicit cast throw when the value is null.
 * ToString writes "Null" for a null value and Parse reads that back, so the two round-trip. Each
 * method and accessor brackets its work with DB2Trace entry and exit calls, but only when tracing
 * is on and the runtime is not shutting down.
 */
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
[StructLayout(LayoutKind.Sequential)]
public struct DB2Int64 : INullable { // 64-bit int, column is BIGINT.
	public static DB2Int64 Parse(String szInt64) {
  // HasShutdownStarted is tested first, so IsTraceOn is never called during shutdown; the result
  // is computed once and reused for every trace call in the method.
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry1(446891577, 6, 0, szInt64);
	}

		if (szInt64 == null) {
	if (traceOn)
	{
	  DB2Trace.PDExit(446891577, -3, _traceThreadId);
   };
			throw Res.ArgumentNull("szInt64");
  }

    // The "Null" text is only checked after Int64.Parse fails, since "Null" is not numeric and
    // always lands in the catch block.
    try {
			DB2Int64 dbInt64 = new DB2Int64(Int64.Parse(szInt64));
	if (traceOn)
	{
	  DB2Trace.PDExit1(446891577, 0, _traceThreadId, 6, 0, dbInt64);
	}
			return dbInt64;
		}
		catch (Exception e) {
			if (szInt64 == "Null") {
				DB2Int64 dbInt64 = Null;
	if (traceOn)
	{
	  DB2Trace.PDExit1(446891577, 0, _traceThreadId, 6, 0, dbInt64);
	}
				return dbInt64;
		  }
			else if (e is FormatException) {
	if (traceOn)
	{
	  DB2Trace.PDExit(446891577, -1, _traceThreadId);
	}
			  throw Res.TraceException(new DB2FormatException()); 
			}
			else {
	if (traceOn)
	{
	  DB2Trace.PDExit(446891577, -2, _traceThreadId);
	}
			  throw Res.TraceException(e);
      }

		}
	}//Parse method for the INT64 type


	// constructor
	// construct a DB2Int64 with a long value
	public DB2Int64(long value) {
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry1(446891578, 6, 0, value);
	}
		
		// Any long is accepted, because every long fits a BIGINT; setting the flag is what
		// separates a real value from Null.
		m_value = value;
		m_notNull = true;
	if (traceOn){
	  DB2Trace.PDExit(446891578, 0, _traceThreadId);
	}
	}//DB2Int64 constructor

	// INullable
	public bool IsNull {
		get {
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry(446891580);
	}
			bool isNull = !m_notNull;
	if (traceOn){
		  DB2Trace.PDExit1(446891580, 0, _traceThreadId, 34, 0, isNull);
		}
			return isNull;}
	}

	// property: Value
	// get the fields. Throws an exception if it's null
	public long Value {
		get {
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry(446891579);
	}
			// A default(DB2Int64) has m_notNull false, so reading Value on it throws instead of
			// returning 0.
			if (!m_notNull) {
	if (traceOn){
		  DB2Trace.PDExit1(446891579, -1, _traceThreadId, 6, 0, m_value);
		}
				throw Res.TraceException(new DB2NullValueException());
			}
	if (traceOn){
	  DB2Trace.PDExit1(446891579, 0, _traceThreadId, 6, 0, m_value);
	}
			return m_value;
		}
	}

	// cast operators
	
	// Convert DB2Int64 to Int64
	public static explicit operator long(DB2Int64 source) {
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry1(446891581, 6, 0, source);
	}

		long n = source.Value;
	if (traceOn){
	  DB2Trace.PDExit1(446891581, 0, _traceThreadId, 6, 0, n);
	}
	  return n;
	}

	// Implicit conversion from long to DB2Int64
	public static implicit operator DB2Int64(long source) {
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry1(446891582, 6, 0, source);
	}

		DB2Int64 i = new DB2Int64(source);
	if (traceOn){
	  DB2Trace.PDExit1(446891582, 0, _traceThreadId, 6, 0, i);
	}
	  return i;
	}

	// Overloading object::ToString()
	// Make SQL::ToString() symmetric with SQL::Parse(), while Int64::ToString() isn't.
	public override String ToString() {
  bool traceOn = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
  ulong _traceThreadId = 0; 
	if (traceOn){
	  DB2Trace.PDEntry(446891583);
	}
		String ret;
		if (m_notNull) {
			ret = m_value.ToString();
		}
		else
			ret = "Null";
	if (traceOn){
	  DB2Trace.PDExit1(446891583, 0, _traceThreadId, 6, 0, ret);
	}
		return ret;
	}

	// Public static readonly properties
	//----------------------------

	// null
	public static readonly DB2Int64 Null = new DB2Int64();

	// zero
	public static readonly DB2Int64 Zero = new DB2Int64(0);

	// Max and min values
	public static readonly DB2Int64 MaxValue = new DB2Int64((long)0x7fffffffffffffff);
	/// <summary>
	/// unchecked is needed because 0x8000000000000000 is a ulong literal above long.MaxValue; the
	/// cast wraps it to long.MinValue, -9223372036854775808.
	/// </summary>
	public static readonly DB2Int64 MinValue = new DB2Int64(unchecked((long)0x8000000000000000));


	//----------------------------
	// member variables
	//----------------------------
	private long m_value;
	/// <summary>
	/// The flag is stored as "not null" so that a zero-initialised struct reads as null.
	/// </summary>
	private bool m_notNull; // false if null

} // DB2Int64 (structure)

} // namespace IBM.Data.DB2Types
