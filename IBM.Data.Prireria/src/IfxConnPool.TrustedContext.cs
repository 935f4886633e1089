using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Prireria
{
	public sealed partial class IfxConnPool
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
		internal static void SwitchUser(IfxConnWrapper pConn, IfxConnection connection)
		{
			bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();

			IfxConnSettings settings = connection._connSettings;
			string szUserId = settings.userid;
			string szPwd = settings._szPwd;
			string szClearPwd = (settings._bConnStrPwdEncrypt && !String.IsNullOrEmpty(szPwd)) ? DecryptString(szPwd) : szPwd;

			// traced as a probe of Open, the only caller
			if (bTrace)
				IfxTrace.PDData2(0x1aa20054, 951, 6, 0, (object)pConn._szTCEndUserUID, 6, 0, (object)szUserId);

			SetTrustedContextAttribute(pConn, connection, (int)Ifx32.SQL_ATTR.TRUSTED_CONTEXT_USERID, szUserId);
			// Without a password the server authorizes the switch from the trusted context alone.
			if (!String.IsNullOrEmpty(szClearPwd))
			{
				SetTrustedContextAttribute(pConn, connection, (int)Ifx32.SQL_ATTR.TRUSTED_CONTEXT_PASSWORD, szClearPwd);
			}

			pConn._szTCEndUserUID = szUserId;
			pConn._szTCEndUserPwd = szPwd;
		}

		[System.Security.SecuritySafeCritical]
		private static void SetTrustedContextAttribute(IfxConnWrapper pConn, IfxConnection connection, int attribute, string value)
		{
			IntPtr pValue = Marshal.StringToHGlobalUni(value ?? String.Empty);
			try
			{
				Ifx32.RETCODE rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(pConn._hDbc,
					attribute, pValue, Ifx32.SQL_NTS);
				if (rc != Ifx32.RETCODE.SUCCESS)
				{
					connection.HandleError(pConn._hDbc, Ifx32.SQL_HANDLE.DBC, rc);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(pValue);
			}
		}
	}
}
