using System;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{
	public sealed partial class DB2ConnPool
	{
		//-----------------------------------------------------------------------
		// ConnPool.SwitchUser
		//
		/// <summary>
		/// Switches the end user of a trusted connection to the user id and password of the
		/// connection being opened (trusted context attributes 2562 and 2563), and records them
		/// on the pooled connection so the next open can tell whether a switch is needed. A
		/// password kept encrypted in the settings is decrypted for the driver. Errors are thrown;
		/// the caller then closes the connection as failed.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		internal static void SwitchUser(DB2ConnWrapper pConn, DB2Connection connection)
		{
			bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();

			DB2ConnSettings settings = connection._connSettings;
			string szUserId = settings.userid;
			string szPwd = settings._szPwd;
			string szClearPwd = (settings._bConnStrPwdEncrypt && !String.IsNullOrEmpty(szPwd)) ? DecryptString(szPwd) : szPwd;

			// traced as a probe of Open, the only caller
			if (bTrace)
				DB2Trace.PDData2(446824532u, 951u, 6u, 0, (object)pConn._szTCEndUserUID, 6u, 0, (object)szUserId);

			SetTrustedContextAttribute(pConn, connection, (int)DB232.SQL_ATTR.TRUSTED_CONTEXT_USERID, szUserId);
			// Without a password the server authorizes the switch from the trusted context alone.
			if (!String.IsNullOrEmpty(szClearPwd))
			{
				SetTrustedContextAttribute(pConn, connection, (int)DB232.SQL_ATTR.TRUSTED_CONTEXT_PASSWORD, szClearPwd);
			}

			pConn._szTCEndUserUID = szUserId;
			pConn._szTCEndUserPwd = szPwd;
		}

		[System.Security.SecuritySafeCritical]
		private static void SetTrustedContextAttribute(DB2ConnWrapper pConn, DB2Connection connection, int attribute, string value)
		{
			IntPtr pValue = Marshal.StringToHGlobalUni(value ?? String.Empty);
			try
			{
				DB232.RETCODE rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLSetConnectAttrW(pConn._hDbc,
					attribute, pValue, DB232.SQL_NTS);
				if (rc != DB232.RETCODE.SUCCESS)
				{
					connection.HandleError(pConn._hDbc, DB232.SQL_HANDLE.DBC, rc);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(pValue);
			}
		}

		//-----------------------------------------------------------------------
		// ConnPool.MarshalNativeToManage
		//
		/// <summary>
		/// Returns the iLength bytes a native encryption routine wrote to pOutBuffer as a string,
		/// read back in the same ANSI code page the routine's input was passed in. A return code
		/// other than SUCCESS throws, naming the calling method.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		internal static string MarshalNativeToManage(DB232.RETCODE rc, IntPtr pOutBuffer, int iLength, string szMethod)
		{
			if (DB232.RETCODE.SUCCESS != rc)
			{
				throw new InvalidOperationException(Res.GetString("DB2_ExceptionNoInfoMsg", szMethod));
			}
			return (iLength > 0) ? Marshal.PtrToStringAnsi(pOutBuffer, iLength) : String.Empty;
		}
	}
}
