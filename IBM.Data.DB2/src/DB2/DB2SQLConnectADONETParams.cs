/*
 * Defines two sequential-layout structs for native interop. The first gathers connection options
 * for native code at connect time. The second mirrors a SQL communication area whose getters turn
 * fixed-length char arrays into strings. A default-constructed parameter struct leaves iSize and
 * every option at zero, so only the bool constructor fills in the size and the non-zero defaults.
 */
using System;
using System.Data.Common;
using System.Diagnostics;   // Conditional
using System.Runtime.InteropServices;
using System.Security;


namespace IBM.Data.DB2
{
    /// <summary>
    /// Field order and types here define the unmanaged layout, so adding, removing or reordering a
    /// field shifts every offset after it and changes the value iSize reports.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [StructLayoutAttribute(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    internal struct DB2SQLConnectADONETParams
    {
        internal Int32 iSize;
        /// <summary>
        /// Pointer and IntPtr fields are 4 or 8 bytes depending on process bitness, so the struct's
        /// size and offsets differ between 32-bit and 64-bit processes.
        /// </summary>
        unsafe internal char* pszConnStrIn;
        internal Int32 iDB2Trace;
        internal Int32 iConnectTimeout;
        internal Int32 iServerCP;
        internal Int32 iIsolationLevel;
        internal Int32 iInXA;
        internal IntPtr pszDBMS;
        internal IntPtr pCLISchema;
        internal IntPtr pSysSchema;
        internal IntPtr pDbName;
        internal IntPtr pTableType;
        internal IntPtr pSchemaList;
        internal Int32 iConvertToLong;
        internal Int32 iGraphic;
        internal Int32 iMapDate;
        internal Int32 iMapTime;
        internal Int32 iMapTimeStamp;
        /// <summary>
        /// As a single byte, this field is followed by alignment padding before the next IntPtr,
        /// and that padding counts toward sizeof.
        /// </summary>
        internal byte bConnStrPwdEncrypt;
        internal IntPtr pARMCorrelator;
        internal Int32 iARMCorrelatorLength;
        internal Int32 iTrusted;
        internal Int32 iDB2Explain;
        unsafe internal char* pszSessionTimeZone;
        unsafe internal byte* pszPRDID;
        internal UInt64 iServerSupportBitMask1;
        internal IntPtr pLibraryList;



        // Constructor
        public unsafe DB2SQLConnectADONETParams(Boolean bInit)
        {
            bInit = true;

            // sizeof on a struct with pointer fields needs an unsafe context; the result includes
            // alignment padding, not just the sum of field sizes.
            iSize = sizeof(DB2SQLConnectADONETParams);
            pszConnStrIn = null;
            // Several integer options share this same marker value, while flags such as iInXA and
            // iTrusted start at zero instead.
            iDB2Trace = -99999;               // use the value from the configuration file
            iConnectTimeout = -99999;
            iServerCP = -99999;               // use current locale
            iIsolationLevel = -99999;
            iInXA = 0;
            pszDBMS = IntPtr.Zero;
            pCLISchema = IntPtr.Zero;
            pSysSchema = IntPtr.Zero;
            pDbName = IntPtr.Zero;
            pTableType = IntPtr.Zero;
            pSchemaList = IntPtr.Zero;
            iConvertToLong = -99999;
            iGraphic = -99999;
            iMapDate = -99999;
            iMapTime = -99999;
            iMapTimeStamp = -99999;
            bConnStrPwdEncrypt = 1;                   // by default the input connstr pwd is encrypted
            pARMCorrelator = IntPtr.Zero;
            iARMCorrelatorLength = 0;
            iTrusted = 0;
            // iDB2Explain starts at -1 rather than the marker used by the other integer options.
            iDB2Explain = -1;
            pszSessionTimeZone = null;
            pszPRDID = null;
            iServerSupportBitMask1 = 0;
            pLibraryList = IntPtr.Zero;
        }
    }


    // Naming convention : PWSZ - pointer to a wide string ending with terminating character
    //                     PSZ - pointer to a narrow string terminatint with '\0'
    //                     RWSZ - reference to a wide string ending with terminating character
    //                     SZ - a narrow string ending with '\0'
    //----------------------------------------------------------------------------------
    /// <include file='doc/DB2Parameter.doc.xml' path='docs/member[@name="sqlca"]/*'/> 
    /// <include file='doc/DB2Parameter.doc.xml' path='docs/member[@name="getsqlcaid"]/*'/> 
    /// <include file='doc/DB2Parameter.doc.xml' path='docs/member[@name="getsqlerrmc"]/*'/> 
    /// <include file='doc/DB2Parameter.doc.xml' path='docs/member[@name="getsqlerrp"]/*'/> 
    /// <include file='doc/DB2Parameter.doc.xml' path='docs/member[@name="getsqlstate"]/*'/> 
    /// <include file='doc/DB2Parameter.doc.xml' path='docs/member[@name="getsqlwarn"]/*'/> 
    [System.Security.SecuritySafeCritical]
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
	public struct sqlca
	{		

		/// <summary>
		/// Each ByValArray is marshaled inline with exactly SizeConst elements, so after
		/// unmarshaling the getters see arrays of fixed length, for example 5 chars for sqlstate.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
		public char[] sqlcaid;		
		public int sqlcabc;
		public int sqlcode;
		public short sqlerrml;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=70)]
		public char[] sqlerrmc;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
		public char[] sqlerrp;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=6)]
		public int[] sqlerrd;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=11)]
		public char[] sqlwarn;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
		public char[] sqlstate;

		/// <summary>
		/// new string(char[]) copies every element, including trailing blanks or null chars, so
		/// callers may need to trim; a null array, as in a default struct, yields an empty string.
		/// </summary>
		public string getsqlcaid() 
		{
			return new string(sqlcaid);
		}
		
		public string getsqlerrmc(bool format)
		{
			string messageString = new string(sqlerrmc);
            
			// Replace all (\u00ff) with a ' ' - helps logging
			if (format)
				messageString = messageString.Replace('\u00ff',' ');

			return messageString;
		}

		public string getsqlerrp() 
		{
			return new string(sqlerrp);			
		}

		public string getsqlstate() 
		{
			return new string(sqlstate);			
		}

		public string getsqlwarn() 
		{
			return new string(sqlwarn);			
		}				
    } // sqlca

} // namespace IBM.Data.DB2
