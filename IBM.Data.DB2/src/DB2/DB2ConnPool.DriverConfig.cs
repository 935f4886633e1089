using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{
	public sealed partial class DB2ConnPool
	{
		/// <summary>
		/// The name of the driver's db2dsdriver.cfg configuration file, as the driver reports it.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string InternalProperty1
		{
			[System.Security.SecuritySafeCritical]
			get
			{
				string szCfgFileName = null;
				// The native call writes an ANSI zero-terminated name into a 1024-byte buffer; its
				// return code is not checked.
				CNativeBuffer buffer = new CNativeBuffer(1024);
				UnsafeNativeMethods.DB232.SQLGetCfgFileName(buffer.Ptr, buffer.Length);
				szCfgFileName = Marshal.PtrToStringAnsi(buffer.Ptr);
				return szCfgFileName;
			}
		}

		/// <summary>
		/// Validates the Extended Insight (client-side monitoring) set-up for a connection string
		/// (TestConn -validateei). The string is parsed as for an Open, which records the database,
		/// server and port it names; the monitoring layer then reports on its configuration and,
		/// with bDoConnect, on a connect made with the string. The report is returned, problems
		/// included; a string that cannot be parsed, or a driver that failed to load, throws.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		public static string InternalOperation27(string connStr, bool bDoConnect)
		{
			DB2Connection connection = new DB2Connection();
			try
			{
				if (_mInitException != null)
					throw _mInitException;

				DB2CscValidateEIInfo info = new DB2CscValidateEIInfo(connection);
				info.bValidateEIForTestconn = true;
				info.bDoConnect = bDoConnect;
				connection.cscValidateEIInfo = info;
				connection.ConnectionString = connStr;

				string szReport = "\t" + ((info.server == null) ?
					Res.GetString("DB2_ValidateEITarget", info.dbName) :
					Res.GetString("DB2_ValidateEITargetServer", info.dbName, info.server, info.port));
				// Without an initialized monitoring layer no CSC call is made.
				if (IsCscInitialized)
					szReport += Environment.NewLine + info.BeginValidateInfo();
				else
					szReport += Environment.NewLine + "\t" + Res.GetString("DB2_ValidateEINoCsc");

				bool bConnected = false;
				if (bDoConnect)
				{
					// A failed connect is part of the report, not an error of the validation.
					try
					{
						connection.Open();
						bConnected = true;
						szReport += Environment.NewLine + "\t" + Res.GetString("DB2_ValidateEIConnected");
					}
					catch (DB2Exception e)
					{
						szReport += Environment.NewLine + "\t" + Res.GetString("DB2_ValidateEIConnectFailed", e.Message);
					}
				}
				if (IsCscInitialized)
					szReport += Environment.NewLine + info.EndValidateInfo(bConnected);
				return szReport;
			}
			finally
			{
				connection.Dispose();
			}
		}
	}
}
