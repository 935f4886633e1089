/*
 * Wraps a string as a nullable value: a false m_notNull marks Null, so default(IfxString), which
 * the static Null uses, is Null. A null string becomes Null, while an empty string stays a
 * non-null value. Value throws IfxNullValueException on Null, and the explicit conversion to
 * string goes through Value. IfxClob builds a cached clob from a non-null instance.
 */
namespace IBM.Data.Prireria
{
	using System;
	using System.Data.OleDb;
	using System.Data.SqlTypes;
	using System.Data.SqlClient;

	/// <include file='doc\IfxString.uex' path='docs/doc[@for="IfxString"]/*' />
	public struct IfxString : INullable {

		private string m_value;
		private bool m_notNull;   // represents a Null value if false

		/// <include file='doc\IfxString.uex' path='docs/doc[@for="IfxString.IfxString"]/*' />
		/// <internalonly/>
		public IfxString(string value) {
			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry1(446891626u, 6u, 0, value);
			}

			// The reference is stored as given and nullness is derived from it, so both the
			// constructor and the implicit conversion map null to Null.
			m_value = value;
			m_notNull = (value != null);

			if (trace) {
				IfxTrace.PDExit(446891626u, 0, traceFlags);
			}
		}


		/// <include file='doc\IfxString.uex' path='docs/doc[@for="IfxString.Value"]/*' />
		public string Value {
			get {

				bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceFlags = 0ul;
				if (trace) {
					IfxTrace.PDEntry(446891627u);
				}

				if (!m_notNull)
				{
					if (trace) {
						IfxTrace.PDExit1(446891627u, -1, traceFlags, 6u, 0, m_value);
					}
					// Throws instead of returning null, so callers must test IsNull first to avoid
					// the exception.
					throw ADP.TraceException(new IfxNullValueException());
				}

				if (trace) {
					IfxTrace.PDExit1(446891627u, 0, traceFlags, 6u, 0, m_value);
				}
				return m_value;
			}
		}


		/// <include file='doc\IfxString.uex' path='docs/doc[@for="IfxString.IsNull"]/*' />
		public bool IsNull {
			get {

				bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceFlags = 0ul;
				if (trace) {
					IfxTrace.PDEntry(446891628u);
				}
				if (trace) {
					IfxTrace.PDExit1(446891628u, 0, traceFlags, 34u, 0, (object) !m_notNull);
				}
				return !m_notNull;
			}
		}

		/// <include file='doc\IfxString.uex' path='docs/doc[@for="IfxString.Null"]/*' />
		public static readonly IfxString Null = new IfxString();     // We use a default structure, since it defaults m_notNull to 'false'

		// Explicit
		/// <include file='doc\IfxString.uex' path='docs/doc[@for="IfxString.op_ExplicitIfxStringToString"]/*' />
		public static explicit operator String(IfxString source) {

			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry1(446891629u, 6u, 0, (object) source);
			}

			// Converting Null throws through Value rather than giving a null string.
			string value = source.Value;

			if (trace) {
				IfxTrace.PDExit1(446891629u, 0, traceFlags, 6u, 0, value);
			}
			return value;
		}


		// Implicit
		/// <include file='doc\IfxString.uex' path='docs/doc[@for="IfxString.op_ImplicitStringToIfxString"]/*' />
		public static implicit operator IfxString(String source) {

			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry1(446891630u, 6u, 0, source);
			}

			IfxString ret = new IfxString(source);

			if (trace) {
				IfxTrace.PDExit1(446891630u, 0, traceFlags, 6u, 0, (object) ret);
			}
			return ret;
		}

		// Operators and overrides
		/// <include file='doc\IfxString.uex' path='docs/doc[@for="IfxString.ToString"]/*' />
		public override string ToString() {

			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry(446891631u);
			}

			string ret;
			// A Null value and a non-null string containing the text Null produce the same output.
			if (!m_notNull) {
				ret = "Null";
			} else {
				ret = m_value;
			}

			if (trace) {
				IfxTrace.PDExit1(446891631u, 0, traceFlags, 6u, 0, ret);
			}
			return ret;
		}
	}
}
