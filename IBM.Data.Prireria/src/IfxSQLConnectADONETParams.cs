using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.EnterpriseServices;
using System.Transactions;

namespace IBM.Data.Prireria
{
	#region sql connection structure

	/// <summary>
	/// Sequential Unicode layout must match the native connect block field for field. Adding,
	/// removing or reordering fields breaks the native side.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	[System.Security.SecuritySafeCritical]
    internal unsafe struct IfxSQLConnectADONETParams
	{
		/// <summary>
		/// This is set from sizeof in the constructor so the native side can tell which layout it
		/// received.
		/// </summary>
		internal Int32 iSize;      // buffer  size of the structure, allow version check by CDO
		internal char* pszConnStrIn;      // IN Param connection string expected for Prireria type (including/excluding DSN)=value;DSN=value;UID=value;PWD=value
		internal Int32 iIfxTrace;      // trace level, passed down from application layer.
		internal Int32 iConnectTimeout;   // connection timeout from Net layer value is overridden to -1, we should use -1 to honor connection timeout set by app layer.
		internal Int32 iServerCP;      // default server side CP used to decode the data into UNICODE
		internal Int32 iIsolationLevel;   // isolation level set by app layer.
		internal Int32 iInXA;        // if the con is to be used in COM transactions, will be added to IfxOpenConnectionStringProperties, passed down to C slayer.
		internal IntPtr pszDBMS;       // Name of physical Object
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
		internal byte bConnStrPwdEncrypt;
		internal IntPtr pARMCorrelator;    // used by ODBC tracing (IfxTrace)
		internal Int32 iARMCorrelatorLength;  // // used by ODBC tracing (IfxTrace)
		internal Int32 iTrusted;
		internal Int32 iDB2Explain;
		internal char* pszSessionTimeZone;
		internal byte* pszPRDID;      // Physical Resource ID. Not currently used.
        internal UInt64 iServerSupportBitMask1; // Server support indictor.
        internal Int32 iRetryParameterBindingOnError;

		/// <summary>
		/// A struct constructor must assign every field. The argument is ignored and exists only to
		/// allow a parameterized constructor.
		/// </summary>
		public IfxSQLConnectADONETParams(bool bInit)
		{
			bInit = true;
			iSize = sizeof(IfxSQLConnectADONETParams);
			pszConnStrIn = null;
			// -99999 marks a setting as not supplied, so the native side can keep its own default
			// for it.
			iIfxTrace = -99999;
			iConnectTimeout = -99999;
			iServerCP = -99999;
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
			// A value of 1 asks the native code to decrypt the connection string password.
			bConnStrPwdEncrypt = 1; // Default value means, decrypt password in the unmanged code
			pARMCorrelator = IntPtr.Zero;
			iARMCorrelatorLength = 0;
			iTrusted = 0;
			// Unlike the other optional integers, this one defaults to -1 rather than -99999.
			iDB2Explain = -1;
			pszSessionTimeZone = null;
			pszPRDID = null;
            iServerSupportBitMask1 = 0;
            // A value of 1 asks the native side to retry parameter binding when a bind fails.
            iRetryParameterBindingOnError = 1; // Defaut signifies to retry parameter binding when bind fails.
		}

	}
	#endregion

}
