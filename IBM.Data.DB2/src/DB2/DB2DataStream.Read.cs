namespace IBM.Data.DB2 {
	using System;
	using System.Runtime.InteropServices;
	using System.Security;

	internal partial class DB2DataStream {
		private const uint TraceRead = DB2Trace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2DataStream_Read;

		// SQLGetData reports a length it does not know yet as SQL_NO_TOTAL.
		private const int SQL_NO_TOTAL = -4;

		/// <summary>
		/// Stream offset of m_buffer[0].
		/// </summary>
		private long m_iBufferStart;

		/// <summary>
		/// Bytes taken from the driver so far; the next SQLGetData piece starts here.
		/// </summary>
		private long m_iFetched;

		/// <summary>
		/// The driver has returned the last piece.
		/// </summary>
		private bool m_bEndOfData;

		/// <summary>
		/// Copies up to iBytesToRead bytes of the LOB, from stream offset iDataIndex, to
		/// pTargetBuffer + iTargetIndex and returns the number copied (0 at the end). The value
		/// is read forward only, piece by piece with SQLGetData; the last piece stays in m_buffer,
		/// so offsets inside it can be read again. A null target only makes sure the first piece
		/// and the length (m_iLobLength) are known.
		/// </summary>
		[SecuritySafeCritical]
		internal unsafe int Read(long iDataIndex, byte* pTargetBuffer, int iTargetIndex, int iBytesToRead) {
			Boolean isUdaTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			UInt64 retVal = 0;
			if (isUdaTracingEnabled) {
				DB2Trace.PDEntry3(TraceRead, 13u, 0, (int)iDataIndex, 13u, 0, iTargetIndex, 13u, 0, iBytesToRead);
			}

			int iCopied = 0;
			if (-1 == m_iLobLength) {
				FetchFirstPiece();
			}

			if (null != pTargetBuffer && iDataIndex < m_iLobLength) {
				if (iDataIndex < m_iBufferStart) {
					throw ADP.NonSeqByteAccess(iDataIndex, m_iBufferStart, "Read");
				}

				long iWanted = Math.Min((long)iBytesToRead, m_iLobLength - iDataIndex);
				while (iCopied < iWanted) {
					long iPos = iDataIndex + iCopied;
					if (iPos >= m_iBufferStart && iPos < m_iBufferStart + m_iBufferLength) {
						int iOffset = (int)(iPos - m_iBufferStart);
						int iChunk = (int)Math.Min(iWanted - iCopied, (long)(m_iBufferLength - iOffset));
						Marshal.Copy(m_buffer, iOffset, (IntPtr)(pTargetBuffer + iTargetIndex + iCopied), iChunk);
						iCopied += iChunk;
						m_iBufferPos = iOffset + iChunk;
					}
					else if (!FetchNextPiece()) {
						break;
					}
				}
				if (iDataIndex + iCopied > m_iBytesRetrieved) {
					m_iBytesRetrieved = (int)(iDataIndex + iCopied);
				}
			}

			if (isUdaTracingEnabled) {
				DB2Trace.PDExit1(TraceRead, 0, retVal, 13u, 0, iCopied);
			}
			return iCopied;
		}

		/// <summary>
		/// Reads the first piece and learns the length; when the driver cannot tell it, the whole
		/// value is read into the buffer.
		/// </summary>
		[SecuritySafeCritical]
		private void FetchFirstPiece() {
			int iTotal = GetDataPiece(0);
			if (iTotal >= 0) {
				m_iLobLength = iTotal;
			}
			else {
				while (!m_bEndOfData) {
					GetDataPiece(m_iBufferLength);
				}
				m_iLobLength = (int)m_iFetched;
			}
		}

		/// <summary>
		/// Replaces the buffer with the next piece. False when no data is left.
		/// </summary>
		[SecuritySafeCritical]
		private bool FetchNextPiece() {
			if (m_bEndOfData) {
				return false;
			}
			m_iBufferStart = m_iFetched;
			m_iBufferLength = 0;
			m_iBufferPos = 0;
			GetDataPiece(0);
			return 0 < m_iBufferLength;
		}

		/// <summary>
		/// Calls SQLGetData for the next piece, storing it at m_buffer[iAt] (the buffer grows when
		/// pieces are appended). Returns the total length the driver reports for what was left
		/// before the call, or SQL_NO_TOTAL.
		/// </summary>
		[SecuritySafeCritical]
		private unsafe int GetDataPiece(int iAt) {
			// a character piece ends with a two-byte terminator that is not data
			int iTerminator = (SQLCTypes.SQL_C_WCHAR == m_cType) ? 2 : 0;
			if (null == m_buffer) {
				m_buffer = new Byte[m_iBufferSize + iTerminator];
			}
			if (m_buffer.Length < iAt + m_iBufferSize + iTerminator) {
				Byte[] grown = new Byte[Math.Max(m_buffer.Length * 2, iAt + m_iBufferSize + iTerminator)];
				Buffer.BlockCopy(m_buffer, 0, grown, 0, iAt);
				m_buffer = grown;
			}

			int iIndicator = 0;
			DB232.RETCODE rc = DB232.RETCODE.ERROR;
			fixed (Byte* pBuffer = &m_buffer[iAt]) {
				rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetData(m_hStmt, (short)m_iCol, (short)m_cType,
								(IntPtr)pBuffer, m_iBufferSize + iTerminator, out iIndicator);
			}

			int iPiece;
			int iTotal = iIndicator;
			if (DB232.RETCODE.NO_DATA == rc) {
				m_bEndOfData = true;
				iPiece = 0;
				iTotal = 0;
			}
			else if (DB232.RETCODE.SUCCESS == rc) {
				// the last piece (or a null value)
				m_bEndOfData = true;
				iPiece = (iIndicator > 0) ? Math.Min(iIndicator, m_iBufferSize) : 0;
				iTotal = Math.Max(iIndicator, 0);
			}
			else if (DB232.RETCODE.SUCCESS_WITH_INFO == rc) {
				// truncated: the buffer is full and more follows
				iPiece = m_iBufferSize;
				if (iIndicator >= 0 && iIndicator <= m_iBufferSize) {
					iPiece = iIndicator;
					m_bEndOfData = true;
				}
				else if (iIndicator < 0) {
					iTotal = SQL_NO_TOTAL;
				}
			}
			else {
				m_connection.HandleError(m_hStmt, DB232.SQL_HANDLE.STMT, rc);
				iPiece = 0;
				m_bEndOfData = true;
			}

			m_iBufferLength = iAt + iPiece;
			m_iFetched += iPiece;
			return iTotal;
		}
	}//DB2DataStream
}//namespace IBM.Data.DB2
