/*
 * Holds a byte array together with a null flag, and can be built from a native pointer, from a
 * managed array or from an IfxBlob. The public Value property and the explicit byte[] conversion
 * hand out copies and throw when the value is null. InternalBytes and the byte[] constructor pass
 * the array itself, so any code using them shares storage with this value. ToString writes the
 * bytes as hex.
 */
using System;
using System.Text;
using System.Security.Permissions;


namespace IBM.Data.Prireria 
{
	//  Summary:
	//      Represents a variable-length binary string to be retrieved,
	//      or inserted, in a database.

	public struct IfxRowId : INullable {

		// Summary : Holds the Blob Data to be stored in the database
		private byte[]					 m_value;

		/// <summary>
		/// False means null, and a default-constructed struct, such as the shared Null instance, is
		/// null.
		/// </summary>
		private bool					 m_notNull;

		//  Summary:
		//      Initializes a new instance of the <see cref="IfxRowId"/> class using a reporting pointer to byte values.
		[System.Security.SecuritySafeCritical]
		unsafe internal IfxRowId(byte * value, int byteLen)
		{        
			if (value != null) 
			{
				m_notNull = true;
				m_value  = new byte[byteLen];
				// Copies byteLen bytes out of native memory; with a byteLen of 0 the result is an
				// empty array that is still not null.
				for (int i = byteLen-1; 0 <= i; --i)
					m_value[i] = value[i];
			}
			else
			{
				m_value = null;
				m_notNull = false;
			}

			return;
		}

		internal IfxRowId(byte[] value) 
		{        
			// Keeps the caller's array without copying it, so later changes the caller makes to
			// that array show through this value.
			m_value = value;
			m_notNull = (value == null ? false : true);
			return;
		}
		internal IfxRowId(IfxBlob value) 
		{        
			m_notNull = !value.IsNull;
			
			// Reading the blob's InternalBytes loads any pending stream data into the blob's own
			// array and clears its stream, so after this the blob can no longer be streamed.
			if (m_notNull)
				m_value = value.InternalBytes;
			else
				m_value = null;

			return;
		}

		/// <summary>
		/// Returns the stored array itself with no null check, so the result is null when the value
		/// is null.
		/// </summary>
		internal byte[] InternalBytes
		{
			get
			{
				return m_value;
			}
		}

      public byte[] Value
      {
        get
        {
          bool           bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
          ulong          lFunctionId = 0;
          int            traceValueReturn = 0;

          if (bTraceOn)
              IfxTrace.PDEntry(446891644u);

          if (!m_notNull)
          {
              if (bTraceOn)
                  IfxTrace.PDExit(446891644u, -1, lFunctionId);
              throw ADP.TraceException(new IfxNullValueException());
          }

          // Value returns a fresh copy each time, so changing the returned array leaves this value
          // untouched.
          traceValueReturn = m_value.Length;
          byte[] safeByteArray = new byte[traceValueReturn];
          Array.Copy(m_value, safeByteArray, traceValueReturn);

          if (bTraceOn)
              IfxTrace.PDExit1(446891644u, 0, lFunctionId, 13u, 0, traceValueReturn);

          return safeByteArray;
        }
      }

		internal int Length 
		{
			get
			{
				if (!m_notNull)
					throw ADP.TraceException(new IfxNullValueException());

				return m_value.Length;
			}
		}

		public bool IsNull 
		{
			get
			{
				bool            bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong           lFunctionId = 0;

				if (bTraceOn)
				{
					IfxTrace.PDEntry(446891645u);
				}
				
				if (bTraceOn)
				{
					IfxTrace.PDExit1(446891645u, 0, lFunctionId, 34u, 0, !m_notNull);
				}

				return !m_notNull;
			}
		}

      public static explicit operator byte[](IfxRowId source)
      {
        bool            bTraceOn = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
        ulong           lFunctionId = 0;

        if (bTraceOn)
        {
          IfxTrace.PDEntry(446891646u);
        }

        // Goes through Value, so casting a null instance to byte[] throws instead of returning
        // null.
        byte[] retVal = source.Value;

        if (bTraceOn)
        {
            IfxTrace.PDExit1(446891646u, 0, lFunctionId, 13u, 0,
                (object)(retVal!=null ? retVal.Length : 0));
        }

        return retVal;
      }

		public override string ToString()
		{
        	bool            bTraceOn = System.Environment.HasShutdownStarted ? false : IfxTrace.IsTraceOn(); // PERF, You must not do string operations or access other objects if the CLR is in shutdown
            ulong	        lFunctionId = 0;

			if (bTraceOn)
			{
				IfxTrace.PDEntry(446891648u);
			}
			int traceValueReturn = 0;
			String retValue;

			if (m_notNull == false) 
			{
				retValue = "Null";
            }
            else
            {
                // Each byte becomes two uppercase hex digits, so the bytes 0x0A and 0xFF give
                // "0AFF", and an empty array gives an empty string.
                int length = m_value.Length;
                StringBuilder strBld = new StringBuilder(m_value.Length*2);

                for (int i = 0; i < length; i++) {
                    strBld.Append(m_value[i].ToString("X2"));
                }
                traceValueReturn = length;
                retValue = strBld.ToString();
            }

			if (bTraceOn)
			{
				IfxTrace.PDExit1(446891648u, 0, lFunctionId, 13u, 0, traceValueReturn);
			}
			return retValue;
		}


		/// <summary>
		///  Shared Null instance.
		/// </summary>
		static public readonly IfxRowId Null = new IfxRowId();
	} /* End IfxRowId */


} /* End namespace IBM.Data.Prireria */
