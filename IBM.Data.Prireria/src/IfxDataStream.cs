namespace IBM.Data.Prireria {
	using System;
	using System.Runtime.InteropServices;
	using System.Security;

	internal partial class IfxDataStream {
		private enum SQLCTypes : int {
			SQL_C_BINARY = -2,
			SQL_C_WCHAR = -8,
			SQL_C_BINARYXML = -363
		}

		/// <summary>
		/// Default chunk size in bytes for LOB reads, 64 KB.
		/// </summary>
		private const int NMP_LOB_BUFFER_SIZE = 65536;

		private IfxConnection m_connection;
		private IntPtr m_hStmt = IntPtr.Zero;

		private const short SQL_DIAG_BYTES_PROCESSED = 2477;

		private int m_iCol;	            	// Column number
		private SQLCTypes m_cType;       	// C data type		
		private int m_iBufferSize = NMP_LOB_BUFFER_SIZE;

		/// <summary>
		/// The buffer.
		/// </summary>
		protected Byte[] m_buffer = null;
		/// <summary>
		/// Length of the buffer.
		/// </summary>
		protected int m_iBufferLength;				// Buffer length
		/// <summary>
		/// Current buffer position.
		/// </summary>
		protected int m_iBufferPos;					// Current buffer position
		/// <summary>
		/// The total number of bytes retrieved from the stream.
		/// </summary>
		protected int m_iBytesRetrieved;
		/// <summary>
		/// The length in bytes of the BLOB file, in case of DSTRING type this is twice the string length.
		/// </summary>
		protected int m_iLobLength = -1;			// Length in bytes of the Blob. In case of DSTRING types this is 2 * stringLen.

		/// <summary>
		/// Initialize the IfxDataStream.
		/// </summary>
		protected IfxDataStream(int iCol, UInt16 ddTypeIn, IfxCommand command) {
			// Stored one-based, so a zero-based column index of 2 becomes column 3.
			this.m_iCol = iCol + 1;
			m_connection = command.Connection;
			m_hStmt = command.GetStatementHandle();

			// Masking with 0xFFFE clears the lowest bit, so two type codes that differ only in
			// that bit select the same C type.
			DDTypes type = (DDTypes)(ddTypeIn & 0xFFFE);
			if (type == DDTypes.SQLDD_LOBBYTES || type == DDTypes.SQLDD_XMLSTR_EXTENC) {
				m_cType = SQLCTypes.SQL_C_BINARY;
			}
            else if (type == DDTypes.SQLDD_XMLBIN ||
                type == DDTypes.SQLDD_NXMLBIN) {
                m_cType = SQLCTypes.SQL_C_BINARYXML;
            }
			else {
				// Every type not matched above is read as wide characters, two bytes per char.
				m_cType = SQLCTypes.SQL_C_WCHAR;
			}
		}


		/// <summary>
		/// Minus one means the LOB length is still unknown; a one-byte read with a null target is
		/// issued only to learn it.
		/// </summary>
		internal unsafe int Length {
			[SecuritySafeCritical]
		get {
				if (this.m_iLobLength == -1) {
					Read(0, null, 0, 1);
				}
				return this.m_iLobLength;
			}
		}
	
		[SecuritySafeCritical]
		internal void Close()
		
		{
            // Only the buffer is released; the statement handle and the counters keep their
            // values.
            this.m_buffer = null;
        }

    }//IfxDataStream
}//namespace IBM.Data.Prireria
