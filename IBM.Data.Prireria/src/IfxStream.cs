using System;

using System.IO;

namespace IBM.Data.Prireria
{
	// IfxStream implements the abstract method Read by calling the GetBytes mehtod of the IfxDataReader repeatedly. 
	// IfxStreams allows you to access a blob as a stream of bytes, so that you can read the overflow portion of a blob 
	// using byte alignment rather than column alignment

        internal sealed class IfxStream : Stream
        {
		/* constant value */
		private const int INIT_BUFFER_SIZE = 100;

                // member variable
                IfxDataReader m_datareader = null;

                int m_iCol;

                // position of the next byte to read, in the source buffer
                int m_iSourceBufferPos = 0;

                // Root tag start position in m_rootTagStartBytes.  This is used to put xml data on the stack.
                int m_iRootTagStartPos = 0;
                // Root tag end position in m_rootTagEndBytes.  This is used to put xml data on the stack.
                int m_iRootTagEndPos = 0;
				// Position to hold offset in m_initialBuf
				int m_iInitBufPos = 0;

                // cached byte array, not a pointer into the dataReader's cache
                // to fix dotnet problem - OutOfMemoryExceptions
                byte[] m_bytes;

				// Buffer to hold first 100 bytes from GetBytes
				byte[] m_initialBuf;

                // root tag start used for xml documents
                byte[] m_rootTagStartBytes;
                // root tag stop used for xml documents
                byte[] m_rootTagEndBytes;

                // flag indicating if this will close the underlyingdata reader
                bool m_bCloseDataReader;

                // marks whether there are more bytes to read
                bool m_bEOF = false;

                // Mark whether column is of type Xml
                bool m_bIsXml;

                // Mark whether the root tag start remains
                bool m_bRootTagStart;

				// Mark whether the first 100 bytes array is done
				bool m_bInitBufBytesRemain;

                bool _bCanRead = true;
                bool _bCanSeek = false;
                bool _bCanWrite = false;

                // constructor
                internal IfxStream(IfxDataReader reader, int column, bool bCloseDR, bool bIsXml)
                {
			// Tracing is skipped while the runtime is shutting down.
			bool bIfxTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong turnOffBitFlag = 0;

			if ( bIfxTraceOn )
				IfxTrace.PDEntry4(446824651u, 1u, 0, reader, 13u, 0, column, 34u, 0, bCloseDR, 34u, 0, bIsXml);

                        if ( column < 0 )
				throw ADP.IndexOutOfRange(column);

                         if(null == reader)
			       ADP.TraceException(new Exception("DataReader is null"));    

                        // valid column index?
                        if ( column < reader.FieldCount )
                        {
                                m_datareader = reader;
                                m_iCol = column;

                                // verify that the column 
                                if ( (m_datareader.GetFieldType(m_iCol) != typeof(byte[])) && (m_datareader.GetIfxType(m_iCol) != IfxType.Xml))
                                        // client is only allowed to request GetStream( byte[] ) columns
                                        throw(ADP.NotSupported());
                            
                        }
                        else
				throw(ADP.IndexOutOfRange(column));

                        // Wrapping happens only when the reader has both root tags. If either one
                        // is null, the tag byte arrays stay null and every read copies the raw
                        // value.
                        if((null != reader.RootTagStart  ) && (null !=reader.RootTagEnd ))
                        {
                            // convert our tags to bytes
                           	m_rootTagStartBytes = System.Text.Encoding.Unicode.GetBytes( reader.RootTagStart );
                            m_rootTagEndBytes = System.Text.Encoding.Unicode.GetBytes( reader.RootTagEnd );
			}

                      	m_bCloseDataReader = bCloseDR;
                     	m_bIsXml = bIsXml;

			if ( bIfxTraceOn )
				IfxTrace.PDExit(446824651u, 0, turnOffBitFlag);
                }

                /// <summary>
                /// This constructor streams a byte array held in memory instead of a reader column.
                /// m_iSourceBufferPos then indexes into m_bytes.
                /// </summary>
                internal IfxStream(byte [] paramvalue)
                {   
			bool bIfxTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong turnOffBitFlag = 0;

			if ( bIfxTraceOn )
				IfxTrace.PDEntry1(446825534u, 1u, 0, paramvalue);

			if ( paramvalue == null )
				ADP.TraceException( new Exception("IfxStream parameter byte[] is null") );

			m_bytes = paramvalue;

			if ( bIfxTraceOn )
				IfxTrace.PDData1(446825534u, 10u, 13u, 0, paramvalue != null? paramvalue.Length:0);

			if ( bIfxTraceOn )
				IfxTrace.PDExit(446825534u, 0, turnOffBitFlag);
		}

 
		// read an array of bytes from a column in the datareader
                // returns the number of bytes filled
                public override int Read(byte[] targetBuffer, int offset, int count)
                {
			bool bIfxTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong turnOffBitFlag = 0;
	
			if ( bIfxTraceOn )
				IfxTrace.PDEntry2(446824660u, 13u, 0, count, 13u, 0, offset);

			// These checks mirror the Stream.Read contract for the buffer, the offset and the
			// count.
			if ( targetBuffer == null )
				throw( ADP.TraceException(new NullReferenceException()) );

			if ( offset < 0 )
				throw ADP.ArgumentOutOfRange("Offset");

			if ( count < 0 )
				throw ADP.ArgumentOutOfRange("Count");
			
			// current position in array
			int totalBytes = 0;

			// bytes retrieved from datareader
			int iletBytes = 0;

			// bytes stored in the outParameter (byte[]) obj
			int storedBytes = 0;
			int dataLength = 0;
			int bytesToCopy = 0;

			string xmlTagStr = "<?";
			string xmlTagEnd = "?>";

			if( m_bEOF == false )
			{
				// Receives the retrieved data from GetData()
				if( m_iSourceBufferPos == 0 && m_rootTagStartBytes != null && m_rootTagEndBytes != null )
				{
					// IDS-91990: It is found that this single read of 100 bytes has made a wronge recognization 
					// of the '<' and '?' bytes with ascii value 60 and 63, and thus resulted in breaking the UTF-8  sequences. 
					// So order to avoid it, altered ...

					int buffLen = Math.Min(count, INIT_BUFFER_SIZE);

					if ( bIfxTraceOn )
						IfxTrace.PDData1(446824660u, 10u, 13u, 0, buffLen);
            	    m_initialBuf = new byte[ buffLen ];

					if ( m_datareader != null )
					{
						if ( bIfxTraceOn )
							turnOffBitFlag |= 0x0000000000000001;

						iletBytes = unchecked((int) m_datareader.GetBytes ( m_iCol, m_iSourceBufferPos, m_initialBuf, 0, buffLen ));
					}
					else
					{
						if ( bIfxTraceOn )
							IfxTrace.PDData1(446824660u, 15u, 1u, 0, m_bytes);

						if ( bIfxTraceOn )
							turnOffBitFlag |= 0x0000000000000002;

						if ( m_bytes == null )
							ADP.TraceException( new Exception("Byte array is null") );

						bytesToCopy = Math.Min(m_bytes.Length, buffLen);

						if ( bIfxTraceOn )
							IfxTrace.PDData1(446824660u, 20u, 13u, 0, bytesToCopy);

						Array.Copy(m_bytes, 0, m_initialBuf, 0, bytesToCopy);
						iletBytes = bytesToCopy;
					}

					if ( iletBytes < m_initialBuf.Length )
						Array.Resize(ref m_initialBuf, iletBytes);
					m_iSourceBufferPos += iletBytes;
					if ( bIfxTraceOn )
						IfxTrace.PDData1(446824660u, 30u, 13u, 0, m_iSourceBufferPos);
                    
              		//Read till we get data back from the data reader
					if ( iletBytes == 0 )
					{
						totalBytes  = 0;
						m_bEOF = true;
						CloseDataReader();

						Array.Copy(m_rootTagStartBytes, 0, targetBuffer, offset, m_rootTagStartBytes.Length);
						Array.Copy(m_rootTagEndBytes, 0, targetBuffer, offset + m_rootTagStartBytes.Length, m_rootTagEndBytes.Length);

						totalBytes = m_rootTagStartBytes.Length + m_rootTagEndBytes.Length;
						count -= (m_rootTagStartBytes.Length + m_rootTagEndBytes.Length);
						m_iRootTagEndPos = m_rootTagEndBytes.Length;

						if ( bIfxTraceOn )
							turnOffBitFlag |= 0x0000000000000010;

						if ( bIfxTraceOn )
							IfxTrace.PDExit(446824660u, totalBytes, turnOffBitFlag);
						return totalBytes;
					}

					// Identifying and converting to UNICODE
					if( iletBytes >= 3)
					{
						if ( m_initialBuf[0] == 0xFF && m_initialBuf[1] == 0xFE )
						{
							/* Matches UCS-2, little endian */
							// No need to convert - as it is in UNICODE encoding, it is the default.
							// Just move the short pointer
							if ( bIfxTraceOn )
								turnOffBitFlag |= 0x0000000000000020;

							// The UTF-16 little-endian byte order mark is two bytes long. The tags
							// were already built in that encoding, so no conversion is needed.
							m_iInitBufPos += 2;
						}
						else if( m_initialBuf[0] == 0xFE && m_initialBuf[1] == 0xFF ) /* Matches UCS-2, big endian */
						{
							if ( bIfxTraceOn )
								turnOffBitFlag |= 0x0000000000000040;

							// A big-endian byte order mark means the content is UTF-16 big endian,
							// so the wrapper tags are re-encoded to match. Otherwise the tags
							// would be spliced in with the wrong byte order.
							m_rootTagStartBytes = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.BigEndianUnicode, m_rootTagStartBytes);
							m_rootTagEndBytes = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.BigEndianUnicode, m_rootTagEndBytes);
							m_iInitBufPos += 2;
						}
						else
						{
							bool isUTF8 = false;
							if ( m_initialBuf[0] == 0xEF && m_initialBuf[1] == 0xBB && m_initialBuf[2] == 0xBF )
							{
								/* Matches UTF-8 ( Start of document ). Unicode - start of heading is not a leagal XML character data */
								if ( bIfxTraceOn )
									turnOffBitFlag |= 0x0000000000000080;	

								isUTF8 = true;
								// The UTF-8 byte order mark is three bytes long, and it is emitted
								// as part of the leading prefix.
								m_iInitBufPos += 3;
							}

							// Content with a UTF-8 byte order mark, or any value from an Xml
							// column, is treated as UTF-8, and the tags are re-encoded to match.
							if (isUTF8 == true || m_bIsXml == true)
							{
								if ( bIfxTraceOn )
									turnOffBitFlag |= 0x0000000000000080;	

								m_rootTagStartBytes = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.UTF8, m_rootTagStartBytes);
								m_rootTagEndBytes = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.UTF8, m_rootTagEndBytes);
							}
						}
					}
					// IDS-91990: Decoded the first 100 bytes from UTF-8 to UNICODE.
					// Searching for the '<?' header, and retrives the bytes from total 100 to this tag.
					byte[] inBuffForXmlHeader = System.Text.Encoding.Convert(System.Text.Encoding.UTF8, System.Text.Encoding.Unicode, m_initialBuf, m_iInitBufPos, iletBytes - m_iInitBufPos);
					String dataStr = System.Text.Encoding.Unicode.GetString(inBuffForXmlHeader);

					int startXmlTagIndex = dataStr.IndexOf( xmlTagStr );
					int endXmlTagIndex = dataStr.IndexOf( xmlTagEnd );

					if ( startXmlTagIndex != -1 && endXmlTagIndex != -1 )
					{
						m_iInitBufPos += ( endXmlTagIndex + xmlTagEnd.Length );
					}

					// if here then we had to have read some bytes -  copy it into the outbuffer
					Array.Copy(m_initialBuf, 0, targetBuffer, offset, m_iInitBufPos);
					offset += m_iInitBufPos;

					// track # of bytes read
					totalBytes += m_iInitBufPos;
					count -= m_iInitBufPos;

					if ( bIfxTraceOn )
						IfxTrace.PDData1(446824660u, 40u, 13u, 0, totalBytes);

					//copy the rootTag bytes in case the entire buffer hasn't been read
					// THIS SHOULD NEVER HAPPEN SINCE THE PREV ARRAY IS A 100 - but leave it there for safety..
					storedBytes = Math.Min( count, m_rootTagStartBytes.Length );
                         
					Array.Copy(m_rootTagStartBytes, m_iRootTagStartPos, targetBuffer, offset, storedBytes);

					m_iRootTagStartPos += storedBytes;
					offset += storedBytes;

					// track # of bytes read
					totalBytes += storedBytes;
					count -= storedBytes;

					if ( bIfxTraceOn )
						IfxTrace.PDData1(446824660u, 50u, 13u, 0, totalBytes);
				
					// did we read all the bytes ( m_rootTagStartBytes )?
					if ( storedBytes < m_rootTagStartBytes.Length )
						m_bRootTagStart = true;
 
 			  		// IDS-91990: Copy the remaining part of the initial bytes read
					if ( iletBytes > m_iInitBufPos )
					{
						// the remaining bytes
						dataLength = iletBytes - m_iInitBufPos;
						storedBytes = Math.Min( count, dataLength );
						Array.Copy(m_initialBuf, m_iInitBufPos, targetBuffer, offset, storedBytes);

						m_iInitBufPos += storedBytes;
						totalBytes += storedBytes;
						offset += storedBytes;
						count -= storedBytes;
						
						if ( bIfxTraceOn )
							IfxTrace.PDData1(446824660u, 60u, 13u, 0, totalBytes);
						
						if ( storedBytes < dataLength)
							m_bInitBufBytesRemain = true;
					}
				}
 
				// in case we haven't read all the bytes yet
				if ( m_bRootTagStart == true && count > 0 )
				{
					dataLength = m_rootTagStartBytes.Length - m_iRootTagStartPos;
					storedBytes = Math.Min( count, dataLength );
                         
					// move the rootTag bytes
					Array.Copy(m_rootTagStartBytes, m_iRootTagStartPos, targetBuffer, offset, storedBytes);

					m_iRootTagStartPos += storedBytes;

					// track # of bytes read
					totalBytes += storedBytes;
					count -= storedBytes;
					offset += storedBytes;

					if ( bIfxTraceOn )
						IfxTrace.PDData1(446824660u, 70u, 13u, 0, totalBytes);

					if ( storedBytes == dataLength )
						m_bRootTagStart = false;
				}                      

				// IDS-91990: Copy the remaining part of the initial bytes read remained	unprocessed
				if ( m_bInitBufBytesRemain == true && count > 0 )
				{
					// the remaining bytes
					dataLength = m_initialBuf.Length - m_iInitBufPos;
					storedBytes = Math.Min( count, dataLength );
                    Array.Copy(m_initialBuf, m_iInitBufPos, targetBuffer, offset, storedBytes);
                    
					m_iInitBufPos += storedBytes;
					totalBytes += storedBytes;
					count -= storedBytes;
					offset += storedBytes;

					if ( bIfxTraceOn )
						IfxTrace.PDData1(446824660u, 80u, 13u, 0, totalBytes);

					if ( storedBytes == dataLength )
						m_bInitBufBytesRemain = false;
				}
				
				// Fresh source bytes are written right after whatever this call has already
				// produced, starting at m_iSourceBufferPos, which counts bytes already consumed
				// from the source.
				if ( m_datareader != null )
					iletBytes = unchecked((int) m_datareader.GetBytes ( m_iCol, m_iSourceBufferPos, targetBuffer, offset, count ));
				else
				{
					if ( bIfxTraceOn )
						IfxTrace.PDData1(446824660u, 85u, 1u, 0, m_bytes);
					if ( m_bytes == null )
						ADP.TraceException( new Exception("Byte array is null") );

					// For the byte-array source, the copy is limited both to what remains in
					// m_bytes and to the room left in the caller's buffer.
					dataLength = m_bytes.Length - m_iSourceBufferPos;
					bytesToCopy = Math.Min(dataLength, count);

					Array.Copy(m_bytes, m_iSourceBufferPos, targetBuffer, offset, bytesToCopy);
					iletBytes = bytesToCopy; 
				}

				m_iSourceBufferPos += iletBytes;
				totalBytes += iletBytes;
				offset += iletBytes;
				count -= iletBytes;

				if ( bIfxTraceOn )
					IfxTrace.PDData1(446824660u, 90u, 13u, 0, totalBytes);

				if ( iletBytes < count )
				{
					// Once the source is exhausted, the stream is marked at end, and the data
					// reader is closed if this stream owns it.
					m_bEOF = true;
					CloseDataReader();
				}
			}

			// If EOF, add the xml end tag !
			if ( m_rootTagEndBytes != null && count > 0 && m_rootTagEndBytes.Length > m_iRootTagEndPos )
			{
				dataLength = m_rootTagEndBytes.Length - m_iRootTagEndPos;
				storedBytes = Math.Min( count, dataLength );

				Array.Copy(m_rootTagEndBytes, m_iRootTagEndPos, targetBuffer, offset, storedBytes);

				m_iRootTagEndPos += storedBytes;
				totalBytes += storedBytes;
				count -= storedBytes;
				offset += storedBytes;

				if ( bIfxTraceOn )
					IfxTrace.PDData1(446824660u, 90u, 13u, 0, totalBytes);
			}

			if ( bIfxTraceOn )
				IfxTrace.PDExit(446824660u, totalBytes, turnOffBitFlag);

			return totalBytes;
		}

		// property CanRead
		public override bool CanRead
		{
			get
			{
				bool bIfxTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong turnOffBitFlag = 0;

				if ( bIfxTraceOn )
					IfxTrace.PDEntry1(446824652u, 34u, 0, _bCanRead);

				if ( bIfxTraceOn )
					IfxTrace.PDExit(446824652u, 0, turnOffBitFlag);

				return _bCanRead;
			}
		}

		// property CanSeek
		public override bool CanSeek
		{
			get
			{
				bool bIfxTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong turnOffBitFlag = 0;

				if ( bIfxTraceOn )
					IfxTrace.PDEntry1(446824653u, 34u, 0, _bCanSeek);

				if ( bIfxTraceOn )
					IfxTrace.PDExit(446824653u, 0, turnOffBitFlag);

				return _bCanSeek;
			}
		}

		// property CanWrite
		public override bool CanWrite
		{
			get
			{
				bool bIfxTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong turnOffBitFlag = 0;

				if ( bIfxTraceOn )
					IfxTrace.PDEntry1(446824654u, 34u, 0, _bCanWrite);

				if ( bIfxTraceOn )
					IfxTrace.PDExit(446824654u, 0, turnOffBitFlag);

				return _bCanWrite;
			}
		}

		// property Length
		public override long Length
		{
			get
			{
				long size = 0;
				bool bIfxTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong turnOffBitFlag = 0;

				if ( bIfxTraceOn )
					IfxTrace.PDEntry(446824655u);

				if ( bIfxTraceOn )
					IfxTrace.PDExit1(446824655u, 0, turnOffBitFlag, 13u, 0, (int)size );

				return size;
			}
		}

		// property Position

		public override long Position
		{
			get
			{
				bool bIfxTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong turnOffBitFlag = 0;

				if ( bIfxTraceOn )
					IfxTrace.PDEntry(446824656u);

				if ( bIfxTraceOn )
					IfxTrace.PDExit(446824656u, 0, turnOffBitFlag);

				return 0;
			}
			set
			{
				bool bIfxTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong turnOffBitFlag = 0;

				if ( bIfxTraceOn )
					IfxTrace.PDEntry(446824657u);

				if ( bIfxTraceOn )
					IfxTrace.PDExit(446824657u, 0, turnOffBitFlag);
			}
		}

		// method FLush
		public override void Flush()
		{
			bool bIfxTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong turnOffBitFlag = 0;

			if ( bIfxTraceOn )
				IfxTrace.PDEntry(446824658u);

			if ( bIfxTraceOn )
				IfxTrace.PDExit(446824658u, 0, turnOffBitFlag);
		}

		// method Seek
		public override long Seek(long l, SeekOrigin so)
		{
			long size = 0;
			bool bIfxTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong turnOffBitFlag = 0;

			if ( bIfxTraceOn )
			IfxTrace.PDEntry(446824659u);

			if ( bIfxTraceOn )
				IfxTrace.PDExit(446824659u, (int)size, turnOffBitFlag );

			return size;
		}


		// method Write
		public override void Write(byte [] buf, int x, int y)
		{
			bool bIfxTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong turnOffBitFlag = 0;

			if ( bIfxTraceOn )
				IfxTrace.PDEntry(446824661u);
 
			if ( bIfxTraceOn )
				IfxTrace.PDExit(446824661u, 0, turnOffBitFlag);
		}

		// method SetLength
		public override void SetLength(long length)
		{
			bool bIfxTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong turnOffBitFlag = 0;

			if ( bIfxTraceOn )
				IfxTrace.PDEntry(446824662u);

			if ( bIfxTraceOn )
				IfxTrace.PDExit(446824662u, 0, turnOffBitFlag);
		}

		/// <summary>
		/// The reader is closed only when the stream was created to own it. Setting the field to
		/// null makes a second call do nothing.
		/// </summary>
		private void CloseDataReader()
		{
			if ( m_bCloseDataReader == true && m_datareader != null )
			{
				m_datareader.Close();
				m_datareader = null;
			} 
		}
	}

	// This class provides a type to store the bytes of an xml. Since alot of things do not accept Streams,
	// we provide the reader, cause we 'know' that its always at position zero, and XmlReader accepts a textreader as
	//An input
	// This class uses the internal IfxTextReader class that provides a textreader 
	//for the XSqlXmlReader.
	internal sealed class IfxXmlTextReader : System.Xml.XmlTextReader
	{
		internal IfxXmlTextReader( IfxStream stream ): base (stream)
		{
			bool bIfxTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong turnOffBitFlag = 0;

			if ( bIfxTraceOn )
				IfxTrace.PDEntry(446824741u);

			if ( bIfxTraceOn )
				IfxTrace.PDExit(446824741u, 0, turnOffBitFlag);
		}

		internal IfxXmlTextReader( IfxTextReader treader ): base (treader)
		{
			bool bIfxTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong turnOffBitFlag = 0;

			if ( bIfxTraceOn )
				IfxTrace.PDEntry(446824742u);

			if ( bIfxTraceOn )
				IfxTrace.PDExit(446824742u, 0, turnOffBitFlag);
		}
	}
}
