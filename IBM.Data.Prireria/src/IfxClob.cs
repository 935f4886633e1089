/*
 * Represents a character large object that either holds its whole text (cached) or reads it on
 * demand from an IfxCharacterStream while the current data row is open. Cached clobs can be read
 * with Value or GetChars any number of times and at any offset, and they keep their text when the
 * row moves on. Uncached clobs allow one kind of read per row: a single Value call, or a series of
 * GetChars and Read calls, with m_getFunctionUsed recording which one began; setting OutOfScope
 * discards their data. RequestCacheData turns an uncached clob into a cached one if no read has
 * happened yet, and m_iLastPos carries the position that Read and the Current whence continue
 * from. Members marked Obsolete throw NotImplementedException.
 */
namespace IBM.Data.Prireria
{
	using System;
	using System.IO;
	using System.Data;
	using System.Data.OleDb;
	using System.Data.SqlTypes;
	using System.Data.SqlClient;

	/// <summary>
	/// Represents an IfxType.Clob
	/// </summary>
	public class IfxClob : IfxSmartLOB, INullable {

		private string m_value = null;             // This Clob value, if data is cached.
		/// <summary>
		/// Source of uncached text. It is set to null once Value has read it fully, once
		/// RequestCacheData has moved it into m_value, or once OutOfScope drops it.
		/// </summary>
		private IfxCharacterStream m_stream = null;
		/// <summary>
		/// Starts true, so any constructor that does not set it, including the parameterless and
		/// connection ones, leaves the clob Null.
		/// </summary>
		private bool   m_IsNull = true;

		// It is only valid to call a single get function:
		private GetFunctions m_getFunctionUsed = GetFunctions.None;

		// This m_bIsOutOfScope is set to false when Clob is created, and set to true
		// when the Clob columns is fully processed e.g. when the next row is read or when IfxDataReader is closed.
		// It is only valid to call a single get function within the scope(datarow).

		private bool m_bIsOutOfScope = false;

		// The last position assumed in StreamReads
		private int m_iLastPos = -1;

		// flag to indicate wether the Clob is to be cached
		private bool m_cacheData = false;

		//this test flag is added for internal operations
		internal short m_testFlag = 0;

		// Class Constructors
		// Used by Field
		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.IfxClob6"]/*' />
		internal IfxClob(IfxCharacterStream stream, bool cacheData) {
			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry1(446825679u, 34u, 0, (object) cacheData);
			}

			// With cacheData, the whole text is read from the stream now and the stream is not
			// kept; otherwise the stream is held for a later read within the row. Either way the
			// result is not Null.
			m_cacheData = cacheData;
			if (!cacheData) {
				m_stream = stream;
			} else {
				m_value = stream.GetString();
			}
			m_IsNull = false;

			if (trace) {
				IfxTrace.PDExit(446825679u, 0, traceFlags);
			}
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.IfxClob1"]/*' />
		public IfxClob(string value) {
			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry1(446891216u, 13u, 0, (object) (value != null ? value.Length : 0));
			}

			// A null string leaves the clob Null. Otherwise the text is cached, so it can be read
			// repeatedly and outlives OutOfScope.
			if (null != value)
			{
				m_value = value;
				m_cacheData = true;
				m_IsNull = false;
			}

			if (trace) {
				IfxTrace.PDExit(446891216u, 0, traceFlags);
			}
		}

		// This constructor is used to support IfxInfo and cast from other types
		// to IfxClob.
		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.IfxClob5"]/*' />
		internal IfxClob(string value, bool cacheData) {
			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry(446825731u);
			}

			// With cacheData false, the text sits in m_value without a stream. GetChars then
			// copies from it forward only, just one Value call succeeds, and OutOfScope clears it.
			if (null != value)
			{
				m_value = value;
				m_cacheData = cacheData;
				m_IsNull = false;
			}

			if (trace) {
				IfxTrace.PDExit(446825731u, 0, traceFlags);
			}
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.IfxClob2"]/*' />
		internal IfxClob(IfxString value) {
			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry(446825714u);
			}

			// IsNull is checked first because reading Value from a Null IfxString throws; a
			// non-null string becomes cached text.
			m_IsNull = value.IsNull;
			if (!m_IsNull) {
				m_cacheData = true;
				m_value = value.Value;
			}

			if (trace) {
				IfxTrace.PDExit(446825714u, 0, traceFlags);
			}
		}


		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.IfxClob3"]/*' />
		internal IfxClob() {
			// Sets nothing, so the field initializers make this a Null clob; the static Null
			// instance is created this way.
			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry(446825681u);
			}
			if (trace) {
				IfxTrace.PDExit(446825681u, 0, traceFlags);
			}
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.Length"]/*' />
		internal int Length {
			get {
				if (m_IsNull) {
					throw ADP.TraceException(new IfxNullValueException());
				}
				// While a stream is held, its length is reported; otherwise the length of the held
				// string is reported.
				if (null != m_stream)
				{
					return m_stream.Length;
				}
				else
				{
					return m_value.Length;
				}
			}
		}

		//Prireria Specific Properties
		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.IsNull"]/*' />
		override public bool IsNull {
			get {

				bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceFlags = 0ul;
				if (trace) {
					IfxTrace.PDEntry(446891632u);
				}
				if (trace) {
					IfxTrace.PDExit1(446891632u, 0, traceFlags, 34u, 0, (object) m_IsNull);
				}
				return m_IsNull;
			}
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.RequestCacheData"]/*' />
		internal void RequestCacheData() {
			// Has effect only on an uncached clob before any Value or GetChars call. The remaining
			// stream is read into m_value and released, after which the clob behaves as cached and
			// survives OutOfScope. Once a read has begun, the call does nothing.
			if (!m_cacheData) {
				if (m_getFunctionUsed == GetFunctions.None) {
					this.m_cacheData = true;
					if (null != m_stream) {
						m_value = m_stream.GetString();
						m_stream = null;
					}
				}
			}
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.CacheData"]/*' />
		public bool CacheData {
			get {

				bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceFlags = 0ul;
				if (trace) {
					IfxTrace.PDEntry(446891633u);
				}
				if (trace) {
					IfxTrace.PDExit1(446891633u, 0, traceFlags, 34u, 0, (object) m_cacheData);
				}
				return m_cacheData;
			}
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.OutOfScope"]/*' />
		internal bool OutOfScope {
			get { return this.m_bIsOutOfScope; }
			set {
				m_bIsOutOfScope = value;
				// Leaving scope discards uncached data, so later reads fail with the
				// not-accessible-from-current-row error. Cached text is kept, and setting the flag
				// back to false restores nothing.
				if (m_bIsOutOfScope && !m_cacheData)
				{
					this.m_stream = null;
					this.m_value = null;
				}
			}
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.ToString"]/*' />
		override public string ToString() {

			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry(446891634u);
			}
			if (trace) {
				IfxTrace.PDExit(446891634u, 0, traceFlags);
			}

			// For a non-null clob this calls Value. On an uncached clob it therefore uses up the
			// single non-streaming read, and it throws if another read came first or the row has
			// moved on.
			return m_IsNull ? "Null" : Value;
		}
		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.Value"]/*' />
		public string Value {
			get {

				bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceFlags = 0ul;
				if (trace) {
					IfxTrace.PDEntry(446891218u);
				}
				if (trace) {
					IfxTrace.PDData2(446891218u, 10u, 34u, 0, (object) m_bIsOutOfScope, 34u, 0, (object) m_cacheData);
				}

				try {
					if (this.m_IsNull) {
						throw ADP.TraceException(new IfxNullValueException());
					}

					// Checks run in this order: Null throws, cached text is returned as is, an
					// out-of-scope uncached clob throws, and an in-scope one is read only if no
					// earlier read happened.
					if (this.m_cacheData) {
						return this.m_value;
					} else if (!this.m_bIsOutOfScope)
					{
						if (this.m_getFunctionUsed == GetFunctions.None)
						{
							// Marking the read before fetching means any later Value or GetChars
							// call on this uncached clob fails with no more data.
							this.m_getFunctionUsed = GetFunctions.NonStreaming;
							string retVal = null;

							if (null != this.m_stream)
							{
								retVal = this.m_stream.GetString();
								// The stream is released after its full text is returned; the text
								// itself is not kept in the object.
								this.m_stream = null;
							}
							else if (null != this.m_value)
							{
								// An uncached clob built from a string returns that string without
								// clearing it; a second call still fails because of the mark set
								// above.
								retVal = this.m_value;
							}

							return retVal;
						}
						else
						{
							throw ADP.Ifx_NoMoreData();
						}
					}
					else
					{
						throw ADP.Ifx_ObjectNotAccessibleFromCurrentRow();
					}
				}
				finally {
					if (trace) {
						IfxTrace.PDExit1(446891218u, 0, traceFlags, 6u, 0, m_value != null ? m_value.Length.ToString() : "is null");
					}
				}
			}
		}

		// This method is called by the user.
		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.GetChars"]/*' />
		public long GetChars(long dataIndex, char[] buffer, int bufferIndex, int length) {

			bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceFlags = 0ul;
			if (trace) {
				IfxTrace.PDEntry4(446891219u, 6u, 0, (object) dataIndex, 1u, 0, buffer, 13u, 0, (object) bufferIndex, 13u, 0, (object) length);
			}
			if (trace) {
				IfxTrace.PDData3(446891219u, 10u, 34u, 0, (object) m_bIsOutOfScope, 34u, 0, (object) m_cacheData, 13u, 0, (object) m_iLastPos);
			}

			long ret = 0;

			try {
				if (m_IsNull) {
					throw ADP.TraceException(new IfxNullValueException());
				}

				// Offsets above Int32.MaxValue are rejected here, so the cast to int below cannot
				// overflow.
				if (dataIndex > Int32.MaxValue) {
					throw ADP.InvalidSourceBufferIndex(0, dataIndex);
				}
				if (bufferIndex < 0) {
					throw ADP.ArgumentOutOfRange("bufferIndex");
				}
				if (length < 0) {
					throw ADP.ArgumentOutOfRange("length");
				}

				// A null buffer is a size query: it returns the total length without reading and
				// ignores dataIndex. A zero length returns 0 before the buffer index is checked.
				if (null == buffer) {
					return Length;
				}
				else if (length == 0) {
					return 0;
				}

				if (bufferIndex >= buffer.Length) {
					throw ADP.ArgumentOutOfRange("bufferIndex");
				}

				int ndataIndex = (int) dataIndex;
				if (this.m_cacheData)
				{
					if (trace) {
						// Bits set in traceFlags record which branch ran (1 cached, 2 uncached, 4
						// in scope, and so on). The exit trace in the finally block reports them.
						traceFlags |= 1ul;
					}

					// dataIndex may equal the length, which copies nothing. For example, with 10
					// chars, dataIndex 7 and length 5, ret is min(3, 5) = 3, chars 7 to 9 are
					// copied, and m_iLastPos becomes 10. The count is limited by the remaining
					// text and by length, not by the room left in buffer after bufferIndex.
					if (((ndataIndex < 0) || (ndataIndex > m_value.Length)))
					{
						throw ADP.ArgumentOutOfRange("dataIndex");
					}
					ret = Math.Min(m_value.Length - ndataIndex, length);

					if (trace) {
						IfxTrace.PDData1(446891219u, 50u, 13u, 0, (object) ret);
					}
					m_value.CopyTo(ndataIndex, buffer, bufferIndex, (int) ret);
					m_iLastPos = ndataIndex + (int) ret;
				}
				else
				{
					if (trace) {
						traceFlags |= 2ul;
					}

					if (!m_bIsOutOfScope)
					{
						if (trace) {
							traceFlags |= 4ul;
						}

						// GetChars may be repeated while streaming, but it is refused once Value
						// has read this uncached clob.
						if ((GetFunctions.None == this.m_getFunctionUsed) || (GetFunctions.Streaming == this.m_getFunctionUsed))
						{
							if (trace) {
								traceFlags |= 8ul;
							}
							this.m_getFunctionUsed = GetFunctions.Streaming;
							if (null != this.m_stream)
							{
								if (trace) {
									traceFlags |= 16ul;
								}
								// The stream does the copy and returns the count; m_iLastPos is
								// moved past it so Read can continue from there.
								ret = m_stream.ReadChars(ndataIndex, buffer, bufferIndex, length);
								m_iLastPos = ndataIndex + (int) ret;
							}
							else
							{
								if (trace) {
									traceFlags |= 32ul;
								}
								if (trace) {
									IfxTrace.PDData1(446891219u, 60u, 6u, 0, m_value != null ? m_value.Length.ToString() : "is null");
								}

								if (null != m_value)
								{
									// Without a stream, the held string is read forward only.
									// After a read ends at m_iLastPos 4, dataIndex 2 is refused,
									// while 4 or 6 is allowed. The first read may start at any
									// offset from 0 because m_iLastPos is still -1.
									if (ndataIndex >= m_iLastPos)
									{
										if (trace) {
											traceFlags |= 64ul;
										}
										ret = Math.Min(m_value.Length - ndataIndex, length);

										if (trace) {
											IfxTrace.PDData1(446891219u, 70u, 13u, 0, (object) ret);
										}
										m_value.CopyTo(ndataIndex, buffer, bufferIndex, (int) ret);
										m_iLastPos = ndataIndex + (int) ret;
									}
									else {
										throw ADP.NonSeqByteAccess(ndataIndex, m_iLastPos, "GetChars");
									}
								}
								else
								{
									ADP.TraceException(new Exception("m_value == null"));
								}
							}
						}
						else
						{
							throw ADP.Ifx_NoMoreData();
						}
					}
					else
					{
						throw ADP.Ifx_ObjectNotAccessibleFromCurrentRow();
					}
				}
			}
			finally {
				if (trace) {
					IfxTrace.PDExit1(446891219u, 0, traceFlags, 13u, 0, (object) ret);
				}
			}

			return ret;
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.InternalOperation1"]/*' />
		public short InternalOperation1() {
			return m_testFlag;
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.New"]/*' />
		public static readonly IfxClob Null = new IfxClob();

		// Prireria specific properties
		//
		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.IsOpen"]/*' />
		public override bool IsOpen {
			get { return !this.m_bIsOutOfScope; }
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.Size"]/*' />
		public override long EstimatedSize {
			get {
				// EstimatedSize mirrors Length, so it throws on Null; the setter ignores assigned
				// values.
				return Length;
			}
			set {
			}
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.ExtentSize"]/*' />
		/// <internalonly/>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public override int ExtentSize {
			get {
				// This and the other Obsolete-marked smart-LOB members below throw on every call.
				throw new NotImplementedException();
			}
			set {
				throw new NotImplementedException();
			}
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.MaxBytes"]/*' />
		/// <internalonly/>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public override long MaxBytes {
			get {
				throw new NotImplementedException();
			}
			set {
				throw new NotImplementedException();
			}
		}
		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.SBSpace"]/*' />
		/// <internalonly/>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public override string SBSpace {
			get {
				throw new NotImplementedException();
			}
			set {
				throw new NotImplementedException();
			}
		}
		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.Position"]/*' />
		/// <internalonly/>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public override long Position {
			get {
				throw new NotImplementedException();
			}
			set {
				throw new NotImplementedException();
			}
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.Seek"]/*' />
		/// <internalonly/>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		override public long Seek(long offset, IfxSmartLOBWhence whence) {
			throw new NotImplementedException();
		}


		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.LastAccessTime"]/*' />
		/// <internalonly/>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public override int LastAccessTime {
			get {
				throw new NotImplementedException();
			}
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.LastChangeTime"]/*' />
		/// <internalonly/>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		override public int LastChangeTime {
			get {
				throw new NotImplementedException();
			}
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.LastModificationTime"]/*' />
		/// <internalonly/>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		override public int LastModificationTime {
			get {
				throw new NotImplementedException();
			}
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.ReferenceCount"]/*' />
		/// <internalonly/>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		override public int ReferenceCount {
			get {
				throw new NotImplementedException();
			}
		}
		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.Size"]/*' />
		override public long Size {
			get {
				return Length;
			}
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.Truncate"]/*' />
		/// <internalonly/>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		override public void Truncate(long offset) {
			throw new NotImplementedException();
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.ToFile"]/*' />
		/// <internalonly/>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		override public string ToFile(string filename, System.IO.FileMode mode, IfxSmartLOBFileLocation fileLocation) {
			throw new NotImplementedException();
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.FromFile"]/*' />
		/// <internalonly/>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		override public void FromFile(string filename, bool appendToSmartLOB, IfxSmartLOBFileLocation fileLocation) {
			throw new NotImplementedException();
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.IfxClob4"]/*' />
		/// <internalonly/>
		public IfxClob(IfxConnection connection) {
			// The connection is not used; the result is a Null clob with no data.
			m_IsNull = true;
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.IfxClob"]/*' />
		/// <internalonly/>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public IfxClob(IfxConnection connection, IfxSmartLOBLocator locator) {
			throw new NotImplementedException();
		}

		// Prireria specific smart lob methods
		//
		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.Read"]/*' />
		public long Read(char[] buff) {
			// The first call starts at 0, because m_iLastPos is -1 until a read. For example, a
			// 100-char buffer asks for 100 characters; after m_iLastPos reaches 40 it asks for 100,
			// starting at 40.
			return GetChars(m_iLastPos == -1 ? 0 : m_iLastPos, buff, 0, buff.Length);
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.Read1"]/*' />
		public long Read(char[] buff, long buffOffset, long numCharsToRead, long smartLOBOffset, IfxSmartLOBWhence whence) {
			// Maps whence to an absolute offset for GetChars. Begin uses smartLOBOffset as is,
			// Current adds the position after the last read (0 before any read), and End adds
			// Length. For example, for 50 chars, End with offset -10 gives 40. An unlisted whence
			// leaves 0, and buffOffset and numCharsToRead are narrowed to int.
			long seekPos = 0;
			switch (whence) {
			case IfxSmartLOBWhence.Begin: {
					seekPos = smartLOBOffset;
					break;
				}
			case IfxSmartLOBWhence.Current: {
					seekPos = smartLOBOffset + (m_iLastPos == -1 ? 0 : m_iLastPos);
					break;
				}
			case IfxSmartLOBWhence.End: {
					seekPos = smartLOBOffset + Length;
					break;
				}
			}
			return GetChars(seekPos, buff, (int) buffOffset, (int) numCharsToRead);
		}
		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.Write"]/*' />
		/// <internalonly/>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public long Write(char[] buff) {
			throw new NotImplementedException();
		}

		/// <include file='doc\IfxClob.uex' path='docs/doc[@for="IfxClob.Write1"]/*' />
		/// <internalonly/>
		[Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public long Write(char[] buff, long buffOffset, long numCharsToWrite, long smartLOBOffset, IfxSmartLOBWhence whence) {
			throw new NotImplementedException();
		}
	}
}
