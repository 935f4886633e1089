/*
 * Describes one command parameter for native calls and lays out its length, indicator, optional
 * cardinality and data slots in unmanaged memory. UseNativeBuffer places a layout inside a block
 * the caller owns and advances the caller's pointer. EnsureAlloc allocates from a memory pool and
 * sets bHasOwnMemory so that FreeNativeMemory returns the block. The pointer-backed properties
 * need a layout in place before they are used.
 */
using System;
using System.Security;

namespace IBM.Data.Prireria
{
	//-------------------------------------------------------------------------+
	// IfxParamInfo : IfxParamInfo value struct; used with interop calls.      |
	//-------------------------------------------------------------------------+
	[System.Security.SecuritySafeCritical]
	internal struct IfxParamInfo
	{
		/// <summary>
		/// Scalar header size: the data length is at offset 0, the indicator at offset 8, and data
		/// starts at offset 16.
		/// </summary>
		internal const int NATIVE_BUFFER_USE_SIZE = 16;

		internal Int32  iDb2ParamInfoSize;
		internal Byte   iDirection;
		internal Byte   cType;
		internal Int16  ddType;
		internal Int32	iSize;

		internal Byte    iPrecision;
		internal Byte    iScale;

		internal Byte      bHasOwnMemory;
		internal Byte      pad1;

		internal Int32 iBufferSize;
		internal IntPtr piDataLength;
		internal IntPtr piIndicator;
		internal IntPtr pData;

		// bulk api support:
		internal int iCol;
		/// <summary>
		/// Element count of the array layout; 0 means either the scalar layout or a bulk command.
		/// </summary>
		internal int iCardinality;
		IntPtr piCardinality;

		internal Int32 iIndicator
		{
			get { unsafe { return *(Int32*) piIndicator; } }
			set { unsafe { *(Int32*) piIndicator = value; } }
		}

		internal Int32 iDataLength
		{
			get { unsafe { return *(Int32*) piDataLength; } }
			set { unsafe { *(Int32*) piDataLength = value; } }
		}

		internal Int32 Cardinality
		{
			get 
			{
				unsafe
				{
					return *(Int32*)piCardinality;
				}
			}
			set
			{
				unsafe
				{
					*(Int32*)piCardinality = value;
				}
			}
		}

		/// <summary>
		/// Example: with the pointer at P and bufferSize 100, the length is at P, the indicator at
		/// P+8 and the data at P+16, and the pointer ends at P+116. bHasOwnMemory is left as it is.
		/// </summary>
		unsafe internal void UseNativeBuffer(ref byte* pNativeBuffer, int bufferSize)
		{
			unsafe
			{
				piDataLength	= (IntPtr)pNativeBuffer;
				piIndicator		= (IntPtr)pNativeBuffer + 8;
				pData			= (IntPtr)pNativeBuffer + NATIVE_BUFFER_USE_SIZE;
				iBufferSize     = bufferSize;
				pNativeBuffer  += (bufferSize + NATIVE_BUFFER_USE_SIZE);
			}
		}

		/// <summary>
		/// Each 4-byte per-element array is padded to a multiple of 8. Example with 3 elements of 4
		/// bytes: the array size is 16. A fixed-size type keeps one 8-byte length slot, so the
		/// header is 24, indicators are at +8, cardinality at +24 and data at +32, and the pointer
		/// advances 44. Otherwise the header is 32, with indicators at +16.
		/// </summary>
		unsafe internal void UseNativeBuffer (ref byte* pNativeBuffer, int iArrayLength, 
					int elementBufferSize, bool bIsFixedSizeType, bool bBulkCmd)
		{
			unsafe
			{
				// ind/len array occupies array length * 8
				// add paddings
                Int32 iIndLensArraySize  = (iArrayLength * 4) + ((iArrayLength % 2) * 4) ; 

				Int32 iHeaderSize = bIsFixedSizeType ? 
					(8 + iIndLensArraySize) : (iIndLensArraySize * 2);

				piDataLength	= (IntPtr)pNativeBuffer;
				piIndicator		= (IntPtr)pNativeBuffer + (bIsFixedSizeType ? 8 : iIndLensArraySize);
				piCardinality	= (IntPtr)pNativeBuffer + iHeaderSize;
				pData           = (IntPtr)pNativeBuffer + iHeaderSize + 8;
				iBufferSize     = elementBufferSize;
				iCardinality    = bBulkCmd ? 0 : iArrayLength;
				pNativeBuffer  += (iHeaderSize + 8 + (elementBufferSize * iArrayLength));
			}
		}

		/// <summary>
		/// Shares paramInfo's native memory by copying its pointers, buffer size, cardinality and
		/// ownership flag; type, direction and iCol are not copied.
		/// </summary>
		internal void ReUseNativeBuffer(ref IfxParamInfo paramInfo)
		{
			piDataLength    = paramInfo.piDataLength;
			piIndicator     = paramInfo.piIndicator;
			pData           = paramInfo.pData;
			iBufferSize     = paramInfo.iBufferSize;
			bHasOwnMemory   = paramInfo.bHasOwnMemory;
			piCardinality	= paramInfo.piCardinality;
			iCardinality	= paramInfo.iCardinality;
		}

		/// <summary>
		/// The length slot is at offset 0 in both layouts, so its pointer also marks the start of
		/// the block.
		/// </summary>
		internal IntPtr NativeBuffer
		{
			get	{ return (piDataLength); }
			set	{ piDataLength = value; }
		}

		/*+*******************************************************************+
		 Method FreeNativeMemory
		*+*******************************************************************+*/
		[System.Security.SecuritySafeCritical]
		internal void FreeNativeMemory() 
		{
			// Memory is freed only when this parameter owns it and the pool handle is still set;
			// any exception goes to HandleUnknownErrors instead of propagating.
			if ((NativeBuffer != (IntPtr)0) && (0 != bHasOwnMemory)) 
			{
				try 
				{
					if ( IfxConnPool._hEnvMemPool != (IntPtr)0 )
						UnsafeNativeMethods.Ifx32.nmpFreeMem(NativeBuffer);
				}
				catch (Exception e) 
				{
					string stackMessage = "nmpFreeMem trapped freeing NativeBuffer in IfxParamInfo.FreeNativeMemory";
					IfxConnPool.HandleUnknownErrors(stackMessage, e, true);
				}
			}

			// The fields are cleared even for borrowed memory, so a repeated call does nothing.
			piDataLength     = (IntPtr)0;
			piIndicator      = (IntPtr)0;
			pData            = (IntPtr)0;
			iBufferSize      = 0;
			bHasOwnMemory    = 0;
			piCardinality	 = (IntPtr)0;
			iCardinality	 = 0;
		}
		/*+*******************************************************************+
		 Method EnsureAlloc
		*+*******************************************************************+*/
		[System.Security.SecuritySafeCritical]
		unsafe internal void EnsureAlloc(IntPtr memPool, int iByteLength)
		{
			// Also reallocates when an array layout is present, because this call replaces it with
			// the scalar one.
			if ( iBufferSize < iByteLength || iCardinality > 0 )
			{
				Int32 iTmpDataLength = 0;
				Int32 iTmpIndicator = 0;
				Int32 iTmpCardinality = 0;

				if (iCardinality == 0)
				{
				// preserve data length and indicator before
					iTmpDataLength = *(Int32*)piDataLength;
					iTmpIndicator = *(Int32*)piIndicator;
				}

				FreeNativeMemory();

				IntPtr tmp = (System.IntPtr)0;
				// The extra NATIVE_BUFFER_USE_SIZE bytes hold the length and indicator header that
				// UseNativeBuffer places ahead of the data.
				Int32	iRetVal = UnsafeNativeMethods.Ifx32.nmpAllocMem(memPool, iByteLength + NATIVE_BUFFER_USE_SIZE, ref tmp);

				if (0 != iRetVal)
					throw ADP.TraceException(new OutOfMemoryException());

				unsafe{
					byte* tmpPtr = (byte*)tmp;
					UseNativeBuffer(ref tmpPtr, iByteLength);
					bHasOwnMemory = 1;
				}

				// FreeNativeMemory has already reset iCardinality to 0, so this branch always
				// runs; after an array layout the temporaries are still 0.
				if (iCardinality == 0)
				{
				// restore data length and indicator after setting the pointers
					*(Int32*)piDataLength = iTmpDataLength;
					*(Int32*)piIndicator = iTmpIndicator;
				}

				iCardinality = 0;
			}
			
		}

		/*+*******************************************************************+
		 Method EnsureAlloc
		*+*******************************************************************+*/
		[System.Security.SecuritySafeCritical]
		unsafe internal void EnsureAlloc (IntPtr memPool, int iArrayLength, 
		                                  int iElementByteLength, 
																			bool bIsFixedSizeType, 
																			bool bBulkCmd)
		{
			// A bulk command leaves iCardinality at 0, so after one, each later call with a
			// positive array length allocates again.
			if (iCardinality < iArrayLength || iBufferSize < iElementByteLength )
			{
				FreeNativeMemory();

				// ind/len array occupies array length * 4
				Int32 iIndLensArraySize  = (iArrayLength * 4) + ((iArrayLength % 2) * 4) ;

				// Matches the advance in the array UseNativeBuffer overload: 3 variable-size
				// elements of 4 bytes need 16 + 16 + 8 + 12 = 52 bytes.
				Int32 iByteLength = iIndLensArraySize + (bIsFixedSizeType ? 8 : iIndLensArraySize) + 8 
					        + (iArrayLength * iElementByteLength);

				IntPtr tmp = (System.IntPtr)0;
				Int32	iRetVal =  UnsafeNativeMethods.Ifx32.nmpAllocMem(memPool, iByteLength, ref tmp);

				if (0 != iRetVal)
					throw ADP.TraceException(new OutOfMemoryException());

				unsafe{
					byte* tmpPtr = (byte*)tmp;
					UseNativeBuffer (ref tmpPtr, iArrayLength, iElementByteLength, bIsFixedSizeType, bBulkCmd);
					
					bHasOwnMemory = 1;
				}
			}

		}
		/*+*******************************************************************+
		 Method SetDataAtExec

		 Used for data-at-execute; caller is responsible for setting up buffer
		 with binary or string data.
		*+*******************************************************************+*/
		unsafe internal void SetDataAtExec(IfxParameterCollection paramColl, Int32 allocSize)
		{
			// Only a direction value of 2 gets a fresh scalar buffer of allocSize; otherwise the
			// writes below go through the existing pointers.
			if ( iDirection == 2 )
			{
        EnsureAlloc(IfxConnPool._hEnvMemPool, allocSize);
			}
        // iCol is the index to piDataLength and piIndicator
				*(Int32*)pData = iCol;
				// Set the data dependent flag
				iDataLength =  -2;
				// Set the data dependent flag
				iIndicator =  -2;
				// Set the has ddata flag
				paramColl._bDataAtExecParams = true;
		}
	}  // end struct IfxParamInfo
	
}  // namespace
