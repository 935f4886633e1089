namespace IBM.Data.DB2 {
	using System;
	using System.Runtime.InteropServices;
	using System.Security;

	internal sealed class DB2CharacterStream : DB2DataStream {
		/// <summary>
		/// Uses the fixed type code 104 for this stream.
		/// </summary>
		internal DB2CharacterStream(int iCol, DB2Command command) : base(iCol, 
			104, command) {
		}

        internal int Length
        {
            // The base length is in bytes, so it is halved to give UTF-16 characters; 200 bytes
            // give 100 chars.
            get { return ((base.Length) / 2); }
        }

        /// <summary>
        /// This method is used to get the entire characters in the LOB file as a string
        /// This can be used only if neither GetBytes nor GetChar is called before
        /// </summary>
        /// <returns>LOB file Contents as a String.</returns>
        [SecuritySafeCritical]
        internal unsafe string GetString()
        {
            string stringValue = null;

            // GetString expects to be the first read on the stream; a prior read is only traced,
            // not rejected.
            if (m_iBytesRetrieved != 0)
            {
                ADP.TraceException(new Exception("GetString() must be the first call in DB2DataStream"));
            }

            if (m_iLobLength == -1){
					Read(0, null, 0, 1);
				}

            // If the whole value fits in the buffer, the string is built directly from it with no
            // further fetch.
            if (m_iBufferLength >= m_iLobLength)
            {			//All LOB chunks are in the stream buffer itself!
						//We don't need to fetch the LOB file, we can simply marshall the array as a string.
                fixed (Byte* pStreamBuffer = &m_buffer[0])
                {
                    stringValue = Marshal.PtrToStringUni((IntPtr)pStreamBuffer, m_iLobLength / 2);
                }//fixed
            }
            else
            {
                // One extra char beyond the length is allocated; the string is still built from
                // exactly m_iLobLength / 2 chars.
                char[] outBuffer = new char[(m_iLobLength / 2) + 1];
                fixed (char* pBlobBuffer = &outBuffer[0])
                {
                    // The char array is handled as raw bytes so that byte offsets from the buffer
                    // copy and from Read line up.
                    Byte* pBuffer = (Byte*)pBlobBuffer;

                    Marshal.Copy(m_buffer, 0, (IntPtr)pBuffer, m_iBufferLength);
                    m_iBytesRetrieved = m_iBufferLength;
                    // The buffered bytes are marked as used up once they have been moved into the
                    // output.
                    m_iBufferLength = 0;

                    int retBytesRemaining = m_iLobLength - m_iBytesRetrieved;
                    if (retBytesRemaining > 0)
                    {
                        Read(m_iBytesRetrieved, pBuffer, m_iBytesRetrieved, retBytesRemaining);
                    }

                    stringValue = Marshal.PtrToStringUni((IntPtr)pBuffer, m_iLobLength / 2);
                }//fixed
            }
            return stringValue;
        }//GetString

        /// <summary>
        /// Read the chars from Blob File.
        /// </summary>
        /// <param name="iDataIndex">Index to get chars from Blob</param>
        /// <param name="targetBuffer">Array to copy the chars in to</param>
        /// <param name="iTargetIndex">Index of the array to start copy</param>
        /// <param name="iCharsToRead">Length of number of chars to read</param>
        /// <returns>The number of chars read</returns>
        [SecuritySafeCritical]
        internal unsafe int ReadChars(int iDataIndex, Char[] targetBuffer, int iTargetIndex, int iCharsToRead)
        {
            int retBytesRead = 0;
            fixed (Char* pTargetBuffer = &targetBuffer[0])
            {
                Byte* pCharBuffer = (Byte*)pTargetBuffer;
	            // Char positions and counts are doubled into byte units, so reading 10 chars from
	            // char 5 reads 20 bytes from byte 10.
	            retBytesRead = Read(iDataIndex * 2, pCharBuffer, iTargetIndex * 2, iCharsToRead * 2);
            }
			// The byte count is halved back into chars; an odd byte count drops the trailing byte.
			return retBytesRead / 2;
		}
	}//DB2CharStream
}//namespace
