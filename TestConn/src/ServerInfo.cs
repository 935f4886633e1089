using System;

namespace TestConn
{
	internal class ServerInfo
	{
		internal  string serverTypeReportedByProvider = null;
		internal  string serverType = null;
		internal  string bndFile = null;
		internal  string serverVersion = null;
		internal string systableName = null;// systemtable name used for querying purpose 
		internal ServerInfo(string serverTypeReportedByProviderVal,
			            string serverTypeVal,
						string bndFileVal,
						string systableNameVal)
		{
			serverTypeReportedByProvider = serverTypeReportedByProviderVal;
			serverType = serverTypeVal;
			bndFile = bndFileVal;
			serverVersion = ""; // dummy value which will be got filled after connecting with the server successfully.	
			systableName = systableNameVal; 
		}
		
		/**
		'Return a static ServerInfo instance that is customized for the ServerType
		'passed in.
		'@param serverTypeReportedByProvider one of "DB2", "AS", "SQLDS/VM",
		'                                    "SQLDS/VSE", "IDS" or ""
		'@param serverVersionVal - for server version testing.
		*/
		

		static  ServerInfo os390 = new ServerInfo ("DB2",  "OS/390", "ddcsmvs.lst", "SYSIBM.systables");
		static  ServerInfo as400 = new ServerInfo("AS",  "AS/400",  "ddcs400.lst", "QSYS2.SYSTABLES");
		static  ServerInfo vm = new ServerInfo ("SQLDS/VM",  "VM","ddcsvm.lst", "SYSTEM.SYSCOLUMNS");
		static  ServerInfo vse = new ServerInfo ("SQLDS/VSE",  "VSE",  "ddcsvse.lst", "SYSTEM.SYSCOLUMNS");
		/// <summary>
		/// IDS has no bind list file, so bndFile is empty.
		/// </summary>
		static  ServerInfo ids = new ServerInfo("IDS",  "IDS", "", "prireria.systables");
		static  ServerInfo luw = new ServerInfo("",  "","db2cli.lst", "SYSIBM.SYSTABLES");

		/// <summary>
		/// Maps the server type the provider reports to one of six shared instances. Every caller
		/// gets the same object for a type, so the fields set here overwrite what earlier callers
		/// saw.
		/// </summary>
		internal static ServerInfo GetServerInfo(string serverTypeReportedByProviderVal, string serverVersionVal)
		{
			ServerInfo serverInfo = null;
			// The first four types must match exactly, while any value starting with "IDS" maps to
			// ids. A null value passes the equality tests and then throws at the StartsWith call.
			if (serverTypeReportedByProviderVal == "DB2")
				serverInfo = os390;
			else if (serverTypeReportedByProviderVal == "AS")
				serverInfo = as400; 
			else if (serverTypeReportedByProviderVal == "SQLDS/VM")
				serverInfo = vm; 
			else if (serverTypeReportedByProviderVal == "SQLDS/VSE")
				serverInfo = vse; 
			else if (serverTypeReportedByProviderVal.StartsWith ("IDS", StringComparison.Ordinal))
				serverInfo = ids;
			else {
				// Any other value, including "", falls back to luw. Its type fields are then
				// replaced by the reported value, so luw keeps the last unmatched type.
				serverInfo = luw;
				serverInfo.serverTypeReportedByProvider = serverTypeReportedByProviderVal;
				serverInfo.serverType = serverTypeReportedByProviderVal;
			}

			serverInfo.serverVersion = serverVersionVal;
			return serverInfo;
		}
	}
}
