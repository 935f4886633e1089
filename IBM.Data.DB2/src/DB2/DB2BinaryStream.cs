namespace IBM.Data.DB2 {
	using System;
	using System.Runtime.InteropServices;
	using System.Security;

	internal sealed class DB2BinaryStream : DB2DataStream {

		/// <summary>
		/// Uses the fixed type code 102 for callers that pass no type code.
		/// </summary>
		internal DB2BinaryStream(int iCol, DB2Command command) : base (iCol, 102, command) {
			}

		internal DB2BinaryStream(int iCol, UInt16 ddTypeIn, DB2Command command) : base(iCol, ddTypeIn, command) {
		}

		/// <summary>
		/// Length in bytes, taken straight from the base class.
		/// </summary>
		internal int Length {
			get { return base.Length;}
			}

        /// <summary>
        /// This method is used to get all the BLOB bytes from the buffered LOB column. 
        /// If the LOB file is potentially big or if the network bandwidth is low 
        /// then better use DB2DataStream to get the LOB chunk by chunk. 
        /// </summary>
		[SecuritySafeCritical]
		internal unsafe byte[] GetBytes()
		{
            Boolean isUdaTracingEnabled = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
			if (isUdaTracingEnabled) {
				DB2Trace.PDEntry(446825633u);
			}

			UInt64 retVal = 0;
			if (isUdaTracingEnabled) {
				DB2Trace.PDData2(446825633u, 10u, 13u, 0, m_iLobLength, 13u, 0, m_iBytesRetrieved);
			}

            #region ZeroBytesRead case
            // GetBytes copies the value from its first piece on; if bytes past the buffered piece
            // were already retrieved, that piece is gone and the exception is traced and thrown.
            if (m_iBytesRetrieved > m_iBufferLength)
            {
                throw ADP.TraceException(new InvalidOperationException("GetBytes() must be the first call in DB2DataStream"));
            }

            if (m_iLobLength == -1)
            {
                Read(0, null, 0, 1);
            }

            // When the length is zero this gives an empty array, and the copy block below is
            // skipped because taking &blobData[0] would fail.
            Byte[] blobData = new Byte[m_iLobLength];
            #endregion ZeroBytesRead case

            if (m_iLobLength > 0)
            {
                fixed (Byte* pBlobData = &blobData[0])
                {
                    // The first chunk is already in m_buffer. Only the remainder is fetched: for a
                    // 100000-byte LOB with 65536 bytes buffered, 34464 bytes are read starting at
                    // offset 65536.
                    Marshal.Copy(m_buffer, 0, (IntPtr)pBlobData, m_iBufferLength);
                    m_iBytesRetrieved = m_iBufferLength;
                    m_iBufferPos = m_iBufferLength;

                    int retBytesRemaining = m_iLobLength - m_iBytesRetrieved;
                    if (retBytesRemaining > 0)
                    {
                        Read(m_iBytesRetrieved, pBlobData, m_iBytesRetrieved, retBytesRemaining);
                    }

                }//fixed
            }
			
            if (isUdaTracingEnabled) {
				DB2Trace.PDExit(446825633u, 0, retVal);
			}

			return blobData;
		} //GetBytes

        /// <summary>
        /// Read the bytes from Blob File.
        /// </summary>
        /// <param name="iDataIndex">Index to get Bytes from Blob</param>
        /// <param name="targetBuffer">Array to copy the Blob bytes in to</param>
        /// <param name="iTargetIndex">Index on the array to Start Copy</param>
        /// <param name="iBytesToRead">Length of number of Bytes to read</param>
		/// <returns>The number of bytes read</returns>		
        [SecuritySafeCritical]
        internal unsafe int ReadBytes(int iDataIndex, Byte[] targetBuffer, int iTargetIndex, int iBytesToRead)
        {
			int retBytesRead = 0;
            // Pinning element 0 throws on an empty array, so targetBuffer must hold at least one
            // element.
            fixed (Byte* pTargetBuffer = &targetBuffer[0]) {
                retBytesRead = Read(iDataIndex, pTargetBuffer, iTargetIndex, iBytesToRead);
            }
			return retBytesRead;
		}

	}//DB2BinaryStream
}//namespace IBM.Data.DB2
