using System;
using System.Globalization;
using System.Data;
using System.IO;
using System.Text;
using System.Security.Permissions;

namespace IBM.Data.Prireria 
{
	//  Summary:
	//      Represents a variable-length binary string to be stored or retrieved from
	//      a database.
	public class IfxBlob : IfxSmartLOB, INullable {

		// Summary : Holds the Blob Data to be stored in the database
		private byte[]					 m_value = null;

		// The stream over which the data can be retrieved
		private IfxBinaryStream			 m_stream = null;

		// Indicates if the object is null
		private bool					 m_IsNull = true;

		// Indicates the getFunction used to get data

		private GetFunctions             m_getFunctionUsed = GetFunctions.None;

		// Indicates if this object has been marked to be out of scope. If this
		// flag has been set to true, then m_value and m_stream must be null as
		// they will also be set to null.
		private bool					 m_bIsOutOfScope = false;

		// Indicates the last position to which the blob has been read into.
		private int						 m_iLastPos = -1;

		// Indicates if the object has already cached its data. If this
		// flag is set to true, then m_value must not be null
		private bool					 m_cacheData = false;

		/// <summary>
		/// Returned as is by InternalOperation1; nothing else in this class reads or writes it.
		/// </summary>
		internal short					 m_testFlag = 0;

		/// <summary>
		/// Either keeps the stream for a later streamed read, or reads every byte now when
		/// cacheData is true. The stream is never null here, because it is dereferenced on both
		/// paths.
		/// </summary>
		internal IfxBlob(IfxBinaryStream stream, bool cacheData)
		{        
        	bool            bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong	        lFunctionId = 0;
 			
			if (bTraceOn)
			{
				IfxTrace.PDEntry(446825684u);
			}

			m_cacheData = cacheData;
			// Only one of m_stream and m_value is set, so later code can tell whether the data is
			// still on the stream by checking m_stream for null.
			if (!cacheData)
				m_stream = stream;
			else
				m_value = stream.GetBytes();


			m_IsNull = false;

			if (bTraceOn)
			{
				IfxTrace.PDExit(446825684u, 0, lFunctionId);
			}

			return;
		}

        [System.Security.SecuritySafeCritical]
        unsafe internal IfxBlob(byte* value, int byteLen, bool cacheData)
		{        
        	bool       bTraceOn = System.Environment.HasShutdownStarted ? false : IfxTrace.IsTraceOn(); // PERF, You must not do string operations or access other objects if the CLR is in shutdown
            ulong	   lFunctionId = 0;
			
			if (bTraceOn)
			{
				IfxTrace.PDEntry(446825721u);
			}

			if (value != null) 
			{
				m_IsNull = false;
				m_cacheData = cacheData;
				m_value  = new byte[byteLen];
				// The caller must make sure value points to at least byteLen readable bytes;
				// nothing here checks the range.
				for (int i = byteLen-1; 0 <= i; --i)
					m_value[i] = value[i];
			}

			if (bTraceOn)
			{
				IfxTrace.PDExit(446825721u, 0, lFunctionId);
			}

		}

		//
		// publics
		//
		// ------------------------------------------------------
		// CONSTRUCTION
		// ------------------------------------------------------

    /// <summary>
    /// Summary:
    ///     Initializes a new instance of the <see cref="IfxBlob"/> class with the array of bytes as the
    ///     initial value of the object.
    /// </summary>
    /// <param name = "value">
    ///     value is an array of bytes containing the value that this <see cref="IfxBlob"/> instance 
    ///     should have initially. If reference value shows null, the instance of the <see cref="IfxBlob"/> is constructed using the null instance.
    ///     In this case, if you try to access the value, an <see cref="IBM.Data.Prireria.IfxNullValueException"/> is
    ///     launched.
    /// </param>
		public IfxBlob(byte[] value)
		{
        	bool            bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong           lFunctionId = 0;
			
			if (bTraceOn)
			{
				IfxTrace.PDEntry1(446891221u, 13u, 0,
					(object)(value!=null ? value.Length : 0));
			}

			// A null array leaves the instance null. Otherwise the bytes are copied, so later
			// changes to the caller's array do not reach this object.
			if (value != null) 
			{
				m_cacheData = true;
				m_value = new byte[value.Length]; 
				System.Array.Copy(value, m_value, value.Length);
				m_IsNull = false;
			}

			if (bTraceOn)
			{
				IfxTrace.PDExit(446891221u, 0, lFunctionId);
			}
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="IfxBlob"/> class with the default possible value.
        /// </summary>
		internal IfxBlob()
		{
        	bool            bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong           lFunctionId = 0;
			
			if (bTraceOn)
			{
				IfxTrace.PDEntry(446825686u);
			}

			if (bTraceOn)
			{
				IfxTrace.PDExit(446825686u, 0, lFunctionId);
			}
		}

		/// <summary>
		///  Internal constructor for this Data type
		/// </summary>
		internal IfxBlob(IfxBinary db2Binary)
		{
        	bool            bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong           lFunctionId = 0;
			
			if (bTraceOn)
				IfxTrace.PDEntry(446825712u);

			// The bytes are shared, not copied, so this blob and the source value refer to the
			// same array.
			m_IsNull = db2Binary.IsNull;

			if (!m_IsNull)
			{
				m_value = db2Binary.InternalBytes;
				m_cacheData = true;
			}

			if (bTraceOn)
				IfxTrace.PDExit(446825712u, 0, lFunctionId);

		}

		internal IfxBlob(IfxRowId db2RowId)
		{
        	bool            bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong           lFunctionId = 0;
			
			if (bTraceOn)
				IfxTrace.PDEntry(446825713u);

			m_IsNull = db2RowId.IsNull;

			if (!m_IsNull)
			{
				m_value = db2RowId.InternalBytes;
				m_cacheData = true;
			}

			if (bTraceOn)
				IfxTrace.PDExit(446825713u, 0, lFunctionId);

		}

		/// <summary>
		/// Returns -1 when the value is not null but neither a stream nor bytes are held, for
		/// example after an uncached blob has gone out of scope or has been read once through
		/// Value.
		/// </summary>
		internal int Length 
		{
			get
			{
				int length = -1;

				if (m_IsNull)
					throw ADP.TraceException(new IfxNullValueException());

				if (m_stream != null)
					length = m_stream.Length;
				else if (m_value != null)
					length = m_value.Length;

				return length;
			}
		}

		// ------------------------------------------------------
		// GENERAL PROPERTIES
		// ------------------------------------------------------
		/// <summary>
		///  True if this instance has no tangible value
		/// </summary>
		public override bool IsNull 
		{
			get
			{
        	bool            bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong           lFunctionId = 0;
			
				if (bTraceOn)
				{
					IfxTrace.PDEntry(446891641u);
				}

            	if (bTraceOn)
				{
					IfxTrace.PDExit1(446891641u, 0, lFunctionId, 34u, 0, m_IsNull);
				}

				return m_IsNull;
			}
		}

		/// <summary>
		/// Switches to cached mode only if no reader has touched the data yet. Once Value or
		/// GetBytes has been used, the access mode is fixed.
		/// </summary>
		internal void RequestCacheData()
		{
			if (!m_cacheData)
			{
				if (m_getFunctionUsed == GetFunctions.None)
				{
					m_cacheData = true;

					if (m_stream != null)
					{
						// Since the user did request the data..we will evaluate it..
						// it means.. just call the GetData and cache it..
						m_value = m_stream.GetBytes();
						// The stream is dropped once read, so every later access goes through
						// m_value.
						m_stream = null;
					}
				}
			}
		}

		/// <summary>
		///  If true, The data being accessed is cached and can be
		///  accessed multiple times.
		/// </summary>
		public bool CacheData 
		{
			get
			{
		       	bool            bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong           lFunctionId = 0;

				if (bTraceOn)
				{
					IfxTrace.PDEntry(446891642u);
				}
				
				if (bTraceOn)
				{
					IfxTrace.PDExit1(446891642u, 0, lFunctionId, 34u, 0, m_cacheData);
				}

				return m_cacheData;
			}
		}


		// A Blob is Out of Scope when the reader from which it is cached is closed
		/// <summary>
		///  If True, the BLOB is accessible
		/// </summary>
		internal bool OutOfScope
		{
			get
			{
				return m_bIsOutOfScope;
			}

			set
			{
				m_bIsOutOfScope = value;

				// Uncached data comes from the reader's current row, so it is released when the
				// blob leaves scope. Cached bytes stay readable.
				if (m_bIsOutOfScope && !m_cacheData)
				{
					// Reset all the data
					m_stream = null;
					m_value = null;
				}

			}
		}

		/// <summary>
		/// Replaces the contents and the cache mode but leaves m_stream and the out-of-scope state
		/// as they were.
		/// </summary>
		internal void Attach(byte[] inBytes, bool cacheData)
		{
			m_cacheData = cacheData;
			m_value = inBytes;

			if (m_value != null)
				m_IsNull = false;
			else
				m_IsNull = true;
		}

		// ------------------------------------------------------
		// CONVERSIONS
		// ------------------------------------------------------
		/// <summary>
		///  Internal conversions
		/// </summary>
		internal byte[] InternalBytes 
		{
			// Unlike Value, this skips the null, scope and access-mode checks and returns the
			// internal array itself rather than a copy.
			get {
				// Cache data. The implication of calling this function is that it
				// will cache the data and will not allow you to stream the data out.
				if (m_stream != null)
				{
					// Cache the data
					m_value = m_stream.GetBytes();
					m_stream = null;
				}
				return m_value;
			}
		}

		internal IfxBinary ToIfxBinary()
		{
			return new IfxBinary(this);
		}

		internal IfxRowId ToIfxRowId()
		{
			return new IfxRowId(this);
		}

		/// <summary>
		///  Converts to String, the Blob data is encoded as 
		///  hex numbers
		/// </summary>
		public override string ToString()
		{
        	bool            bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong           lFunctionId = 0;

			if (bTraceOn)
			{
				IfxTrace.PDEntry(446891643u);
			}

			int traceValueReturn = 0;

			String retStr;

			// Each byte becomes two uppercase hex digits, so a blob of {0x0A, 0xFF} gives "0AFF".
			if (m_IsNull == true) 
			{
				retStr = "Null";
			} else 
			{
				// This goes through Value, so for an uncached blob it uses up the one permitted
				// non-streaming read.
				byte[] value = this.Value;
				int length = value.Length;
				StringBuilder strBld = new StringBuilder(value.Length * 2);

				for (int i = 0; i < length; i++) 
				{
					strBld.Append(value[i].ToString("X2"));
				}
				
				traceValueReturn = length;
				retStr = strBld.ToString();
			}

			
			if (bTraceOn)
			{
				IfxTrace.PDExit1(446891643u, 0, lFunctionId, 13u, 0, traceValueReturn);
			}

			return retStr;
		}

    /// <summary>
    /// Summary:
    ///     Gets the value of the <see cref="IfxBlob"/> structure as an array of bytes.
    /// </summary>
    /// <return>
    ///     An array of bytes that represents the value of the <see cref="IfxBlob"/> object.
    /// </return>
    /// <exception>
    ///     An <see cref="IBM.Data.Prireria.IfxNullValueException"/> is thrown if the
    ///     value of the Ifx instance is Null.
    /// </exception>
    public byte[] Value 
	{
      get {
        bool						bTraceOn = System.Environment.HasShutdownStarted ? false : IfxTrace.IsTraceOn();       // PERF, You must not do string operations or access other objects if the CLR is in shutdown
        ulong						lFunctionId = 0;
        
        if (bTraceOn)
        {
          IfxTrace.PDEntry(446891223u);
        }

        if (bTraceOn)
        {
          IfxTrace.PDData2(446891223u, 10u, 34u, 0, m_bIsOutOfScope, 34u, 0, m_cacheData);
        }

        try
        {
          // For an uncached blob, Value may be called only once and only before any GetBytes call.
          // A second call throws NoMoreData, and a call after the row has moved on throws
          // ObjectNotAccessibleFromCurrentRow.
          if (m_IsNull == true) {
						throw ADP.TraceException(new IfxNullValueException());
          }

			    if (!m_cacheData)
				{
					if (!m_bIsOutOfScope)
					{
						// This means that the customer is trying to
						// access the data directly, the very first time.
						if (m_getFunctionUsed == GetFunctions.None)
						{
							m_getFunctionUsed = GetFunctions.NonStreaming;

							if (m_stream != null)
							{
								// Evaluate the blob data
								m_value = m_stream.GetBytes();
								m_stream = null;
							}
						}
						else
							throw ADP.Ifx_NoMoreData();
					}
					else
						throw ADP.Ifx_ObjectNotAccessibleFromCurrentRow();
				}

                // dup byte array for 2 purposes
                // 1. clone it
                // 2. don't hold on the 256K in blob case

                int arrayLength = m_value.Length;
                // Returns a copy so callers cannot change the internal buffer.
                byte[] safeByteArray = new byte[arrayLength];
                Array.Copy(m_value, safeByteArray, arrayLength);

			    // Uncached bytes are released after the single read, so they are not kept in
			    // memory.
			    if (!m_cacheData)
				    m_value = null;

                return safeByteArray;
            }
            finally
            {
                if (bTraceOn)
                {
                  IfxTrace.PDExit1(446891223u, 0, lFunctionId, 6u, 0,
                    (m_value!= null ? m_value.Length.ToString(CultureInfo.InvariantCulture) : "is null"));
                }
            }
        }
	}

		/// <summary>
		///  Reads data from the column into the passed contiguous 
		///  byte array starting at dataIndex.
		/// </summary>
		 public long GetBytes(long dataIndex, byte[] buffer, int bufferIndex, int length)
		{

        	bool            bTraceOn = System.Environment.HasShutdownStarted ? false : IfxTrace.IsTraceOn(); // PERF, You must not do string operations or access other objects if the CLR is in shutdown
            ulong	        lFunctionId = 0;

			if (bTraceOn)
			{
				IfxTrace.PDEntry4(446891224u, 
							6u, 0, dataIndex.ToString(CultureInfo.InvariantCulture), 
							1u, 0, buffer!=null ? buffer.ToString() : "is null", 
							13u, 0, bufferIndex, 
							13u, 0, length);
			}

			if (bTraceOn)
			{
				IfxTrace.PDData2(446891224u, 10u,
									34u, 0, m_bIsOutOfScope,
									34u, 0, m_cacheData);
			}

			long retVal = 0;
			
			try
			{
				if (m_IsNull)
					throw ADP.TraceException(new IfxNullValueException());

				// dataIndex is narrowed to int later, so values above Int32.MaxValue are rejected
				// here first.
				if (dataIndex > Int32.MaxValue)
					throw ADP.InvalidSourceBufferIndex(0, dataIndex);
				if (bufferIndex < 0)
					throw ADP.ArgumentOutOfRange("bufferIndex");

				if (length < 0)
					throw ADP.ArgumentOutOfRange("length");


				// If user passes a null buffer, then we return the length of the data
				if (buffer == null)
					return Length;
		
				 // If the length of the data to be copied from the source buffer is zero, just return 0
				if (length == 0)
					return 0;

				// Only the start index is checked against the buffer. If bufferIndex plus the
				// copied count goes past the buffer's end, Array.Copy throws.
				if (!(bufferIndex < buffer.Length))
					throw ADP.ArgumentOutOfRange("bufferIndex");

				int startIndex = (int) dataIndex;

				if (m_cacheData)
				{
					if (bTraceOn) lFunctionId |= (0x1);
					// Return the data from cached buffer
					if (startIndex < 0 || startIndex > m_value.Length)
						throw ADP.ArgumentOutOfRange("dataIndex");

					// For example, 100 cached bytes read from index 90 with length 20 gives
					// min(10, 20) = 10 bytes.
					retVal = Math.Min(m_value.Length - startIndex, length);

					if (bTraceOn)
						IfxTrace.PDData1(446891224u, 50u, 13u, 0, retVal);
            
                    Array.Copy(m_value, startIndex, buffer, bufferIndex, (int)retVal);
                    // m_iLastPos records where the next sequential read starts. Read(byte[]) and
                    // Whence.Current depend on it.
                    m_iLastPos = startIndex + (int) retVal;
				}
				else
				{
					// It is not cached.. 
					// Check if obect is out of scope
					if (bTraceOn) lFunctionId |= (0x2);
                    
					if (!m_bIsOutOfScope)
					{
						if (bTraceOn) lFunctionId |= (0x4);

						// An uncached blob may be streamed any number of times, but only if Value
						// has not been used on it first.
						if (m_getFunctionUsed == GetFunctions.None || 
							m_getFunctionUsed == GetFunctions.Streaming)
						{
							// Mark the BLOB as being accessed through GetBytes

							m_getFunctionUsed = GetFunctions.Streaming;

							if (bTraceOn) lFunctionId |= (0x8);

							if (m_stream != null)
							{
				
								if (bTraceOn) lFunctionId |= (0x10);

								retVal = m_stream.ReadBytes(startIndex, buffer, bufferIndex, length);

								m_iLastPos = startIndex + (int) retVal;
							}
							else
							{
								if (bTraceOn) lFunctionId |= (0x20);

								if (bTraceOn)
									IfxTrace.PDData1(446891224u, 55u, 1u, 0, m_value);
				
								if (m_value != null)
								{
									// Uncached bytes that are already in memory can only be read
									// forward; reading before the last position throws
									// NonSeqByteAccess.
									if (startIndex >= m_iLastPos)
									{
										if (bTraceOn) lFunctionId |= (0x40);
										// Copy the contents
										retVal = Math.Min(m_value.Length - startIndex, length);

										if (bTraceOn)
											IfxTrace.PDData1(446891224u, 60u, 13u, 0, retVal);
            
                        Array.Copy(m_value, startIndex, buffer, bufferIndex, (int)retVal);

										m_iLastPos = startIndex + (int) retVal;
									}
									else
										throw ADP.NonSeqByteAccess(startIndex, m_iLastPos, "GetBytes");
								}
								else
									ADP.TraceException(new Exception("m_value == null"));
							}
            
						}
						else
							throw ADP.Ifx_NoMoreData();
					}
					else
						throw ADP.Ifx_ObjectNotAccessibleFromCurrentRow();
				}

			}
			finally
			{

				if (bTraceOn)
				{
					IfxTrace.PDExit1(446891224u, 0, lFunctionId, 13u, 0, retVal);
				}
						
			}
			return retVal;
		}

        public short InternalOperation1() 
        {
            return m_testFlag;
        }


		#region       IfxSmartLOB Overrides
      /// <summary>
      ///  If True, the BLOB is usable by the program. Else, the 
      ///  objec should not be used to access the data.
      /// </summary>
      public override bool IsOpen
      {
         get
         {
            return !m_bIsOutOfScope;
         }
      }

      public override long EstimatedSize
      {
         get
         {
            return Length;
         }
         set
         {
            // Do NO-OP
         }
      }

      [Obsolete ("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override int ExtentSize
      {
         get
         {
            throw new NotImplementedException();
         }
         set
         {
            throw new NotImplementedException();
         }
      }

      [Obsolete ("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override long MaxBytes
      {
         get
         {
            throw new NotImplementedException();
         }
         set
         {
            throw new NotImplementedException();
         }
      }

      [Obsolete ("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override string SBSpace
      {
         get
         {
            throw new NotImplementedException();
         }
         set
         {
            throw new NotImplementedException();
         }
      }

      [Obsolete ("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override long Position
      {
         get
         {
            throw new NotImplementedException();
         }
         set
         {
            throw new NotImplementedException();
         }
      }

      [Obsolete ("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override long Seek(long offset, IfxSmartLOBWhence whence)
      {
         throw new NotImplementedException();
      }

      [Obsolete ("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override int LastAccessTime
      {
         get
         {
            throw new NotImplementedException();
         }
      }

      [Obsolete ("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override int LastChangeTime
      {
         get
         {
            throw new NotImplementedException();
         }
      }

      [Obsolete ("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override int LastModificationTime
      {
         get
         {
            throw new NotImplementedException();
         }
      }

      [Obsolete ("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override int ReferenceCount
      {
         get
         {
            throw new NotImplementedException();
         }
      }

      public override long Size
      {
         get
         {
            return Length;
         }
      }

      [Obsolete ("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override void Truncate(long offset)
      {
         throw new NotImplementedException();
      }

      [Obsolete ("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override string ToFile(string filename, FileMode mode, IfxSmartLOBFileLocation fileLocation)
      {
         throw new NotImplementedException();
      }

      [Obsolete ("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public override void FromFile(string filename, bool appendToSmartLOB, IfxSmartLOBFileLocation fileLocation)
      {
         throw new NotImplementedException();
      }

      #endregion

      #region IfxBlob Constructors
      /// <summary>
      /// The connection is ignored; the result is always a null blob.
      /// </summary>
      public IfxBlob(IfxConnection connection)
      {
         m_IsNull = true;
      }

      [Obsolete ("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public IfxBlob(IfxConnection connection, IfxSmartLOBLocator locator)
      {
         throw new NotImplementedException();
      }
      #endregion

      #region Read/Write Methods
      public long Read(byte[] buff)
      {
         // This reads from the last position up to the size of buff. Fewer bytes are read when
         // less data remains. With a last position of -1 it reads the
         // full buffer length from 0.
         long k = buff.Length;
         return GetBytes(m_iLastPos == -1 ? 0 : m_iLastPos, buff, 0, (int) k);
      }

      public long Read(byte[] buff, long buffOffset, long numBytesToRead, long smartLOBOffset,  IfxSmartLOBWhence whence)
      {
         long startIndex = 0;

         // Any whence value not handled below starts reading at 0.
         switch(whence)
         {
            case IfxSmartLOBWhence.Begin:
                startIndex = smartLOBOffset;
                break;
            case IfxSmartLOBWhence.Current:
                startIndex = smartLOBOffset + (m_iLastPos==-1 ? 0: m_iLastPos);
                break;
            case IfxSmartLOBWhence.End:
                // For End, smartLOBOffset would normally be zero or negative; an offset that lands
                // past the data is rejected by GetBytes.
                startIndex = smartLOBOffset + Length;
                break;
         }
         // The offsets and counts are narrowed to int without range checks, so values above
         // Int32.MaxValue wrap before GetBytes validates them.
         return GetBytes(startIndex, buff, (int)buffOffset, (int)numBytesToRead);
      }

      [Obsolete ("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public long Write(byte[] buff)
      {
         throw new NotImplementedException();
      }

      [Obsolete ("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
      public long Write(byte[] buff, long buffOffset, long numBytesToWrite, long smartLOBOffset, IfxSmartLOBWhence whence)
      {
         throw new NotImplementedException();
      }
      #endregion
	  /// <summary>
	  ///  Shared Null instance.
	  /// </summary>
	  static public readonly IfxBlob Null = new IfxBlob();

	} /* End IfxBlob */

} /* End namespace IBM.Data.Prireria */
