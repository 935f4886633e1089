/*
 * Holds a nullable binary value for the provider. A false m_notNull marks Null, so
 * default(IfxBinary), which the static Null uses, is Null. The public constructor and the implicit
 * conversion from byte[] copy the caller's array, and Value hands out a fresh copy on each read,
 * so outside code never shares the stored bytes; the internal constructors from IfxBlob and
 * IfxRowId, and InternalBytes, skip that copy. Value and Length throw IfxNullValueException on
 * Null, and ToString gives uppercase hex or the text Null.
 */
namespace IBM.Data.Prireria
{
	using System;
	using System.Data.OleDb;
	using System.Data.SqlTypes;
	using System.Data.SqlClient;
	using System.Runtime.ConstrainedExecution;
	using System.Security.Permissions;
	using Microsoft.Win32.SafeHandles;

	/// <include file='doc\IfxBinary.uex' path='docs/doc[@for="IfxBinary"]/*' />
	public struct IfxBinary : INullable {

		private byte[] m_value;
		private bool  m_notNull; // represents a Null value if false.


		/// <internalonly/>
		[System.Security.SecuritySafeCritical]
		unsafe internal IfxBinary(byte* value, int byteLen) {
			// A null pointer yields Null. Otherwise exactly byteLen bytes are copied from value,
			// which must point to at least that many readable bytes, and byteLen 0 gives an empty,
			// non-null value.
			if (value != null) {
				m_notNull = true;
				m_value = new byte[byteLen];
				for (int i = byteLen - 1; i >= 0; i--) {
					m_value[i] = value[i];
				}
			} else {
				m_value = null;
				m_notNull = false;
			}
		}


		/// <include file='doc\IfxBinary.uex' path='docs/doc[@for="IfxBinary.IfxBinary"]/*' />
		public IfxBinary(byte[] value) {
			// Trace entry and exit records are written only when tracing is on and process
			// shutdown has not begun; the same guard opens every other traced member.
			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry1(446891635u, 13u, 0, (object) (value != null ? value.Length : 0));
			}

			// A null array gives Null, while an empty array gives a non-null value of length 0.
			this.m_notNull = (null != value);
			if (null != value)
			{
				m_value = new byte[value.Length];
				Array.Copy(value, m_value, value.Length);
			}
			else
			{
				this.m_value = null;
			}

			if (trace) {
				IfxTrace.PDExit(446891635u, 0, traceFlags);
			}
		}

		// Internal constructors to promote types
		//
		/// <internalonly/>
		internal IfxBinary(IfxBlob value) {
			m_notNull = !value.IsNull;
			if (m_notNull) {
				// The array returned by InternalBytes is stored without a further copy here.
				this.m_value = value.InternalBytes;
			}
			else {
				this.m_value = null;
			}
		}


		/// <internalonly/>
		internal IfxBinary(IfxRowId value) {
			m_notNull = !value.IsNull;
			if (m_notNull) {
				this.m_value = value.InternalBytes;
			}
			else {
				this.m_value = null;
			}
		}

		/// <internalonly/>
		internal byte[] InternalBytes {
			// Returns the stored array itself rather than a copy, or null when the value is Null,
			// so callers must not modify it.
			get { return this.m_value; }
		}

		/// <include file='doc\IfxBinary.uex' path='docs/doc[@for="IfxBinary.Value"]/*' />
		public byte[] Value {
			get {
				bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceFlags = 0ul;
				if (trace) {
					IfxTrace.PDEntry(446891636u);
				}

				// The exit record is traced with status -1 before the throw, so the trace still
				// shows the failed read.
				if (!this.m_notNull) {
					if (trace) {
						IfxTrace.PDExit(446891636u, -1, traceFlags);
					}
					throw ADP.TraceException(new IfxNullValueException());
				}

				int nLen = this.m_value.Length;

				// A new array is returned on every read, so a caller cannot change the stored
				// bytes through it.
				byte[] ret = new byte[nLen];
				Array.Copy(this.m_value, ret, nLen);

				if (trace) {
					IfxTrace.PDExit1(446891636u, 0, traceFlags, 13u, 0, (object) nLen);
				}
				return ret;
			}
		}

		/// <internalonly/>
		internal int Length {
			get {
				if (!this.m_notNull) {
					throw ADP.TraceException(new IfxNullValueException());
				}
				return this.m_value.Length;
			}
		}


		/// <include file='doc\IfxBinary.uex' path='docs/doc[@for="IfxBinary.IsNull"]/*' />
		public bool IsNull {
			get {
				bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceFlags = 0ul;
				if (trace) {
					IfxTrace.PDEntry(446891637u);
				}
				if (trace) {
					IfxTrace.PDExit1(446891637u, 0, traceFlags, 34u, 0, (object) !this.m_notNull);
				}
				return !this.m_notNull;
			}
		}

		/// <include file='doc\IfxBinary.uex' path='docs/doc[@for="IfxBinary.Null"]/*' />
		public static readonly IfxBinary Null = new IfxBinary();     // We use a default structure, since it defaults m_notNull to 'false'


		// Explicit
		/// <include file='doc\IfxBinary.uex' path='docs/doc[@for="IfxBinary.op_ExplicitIfxBinaryToByteArray"]/*' />
		public static explicit operator byte[](IfxBinary source) {

			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry(446891638u);
			}

			// Goes through Value, so converting Null throws, and the resulting array is a copy.
			byte[] value = source.Value;

			if (trace) {
				IfxTrace.PDExit1(446891638u, 0, traceFlags, 13u, 0, (object) (value != null ? value.Length : 0));
			}
			return value;
		}


		// Implicit
		/// <include file='doc\IfxBinary.uex' path='docs/doc[@for="IfxBinary.op_ImplicitByteArrayToIfxBinary"]/*' />
		public static implicit operator IfxBinary(byte[] source) {

			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry1(446891639u, 13u, 0, (object) (source != null ? source.Length : 0));
			}

			// A null source array converts to Null rather than throwing.
			IfxBinary ret = new IfxBinary(source);

			if (trace) {
				IfxTrace.PDExit1(446891639u, 0, traceFlags, 6u, 0, (object) ret);
			}
			return ret;
		}

		// Operators and overrides
		/// <include file='doc\IfxBinary.uex' path='docs/doc[@for="IfxBinary.ToString"]/*' />
		public override string ToString() {

			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry(446891640u);
			}

			string ret;

			if (!m_notNull) {
				ret = "Null";
			}
			else {
				// Our string version is it's hex format
				int nLen = m_value.Length;
				// Each byte becomes two uppercase hex digits, hence the capacity of twice the
				// length. For example, bytes 0x0A, 0xFF give 0AFF, and an empty non-null value
				// gives an empty string.
				System.Text.StringBuilder sb = new System.Text.StringBuilder(m_value.Length * 2);
				for (int i = 0; i < nLen; i++) {
					sb.Append(m_value[i].ToString("X2"));
				}
				ret = sb.ToString();
			}

			if (trace) {
				IfxTrace.PDExit1(446891640u, 0, traceFlags, 6u, 0, ret);
			}
			return ret;
		}
	}
}
