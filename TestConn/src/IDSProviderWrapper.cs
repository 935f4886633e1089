/*
 * Checks the Prireria provider registered with DbProviderFactories and the one loaded by assembly
 * name, then connects with it, runs a small query and fetches table metadata. LoadIDS prints
 * factory, version, build and capability details and ends by calling Program.VerifyAllProviders.
 * ConnectIDS opens a connection from Program.connStr and stores the server details in
 * Program.currentServerInfo. SelectFromTableIDS reads those details to build its query, and
 * GetSchemaTableIDS leaves its result in Program.dt.
 */
using System;
using IBM.Data.Prireria;
using System.Diagnostics;
using System.Data.Common;
using System.Reflection;

namespace TestConn
{
    /// <summary>
    /// Static helpers that load, identify and exercise the Prireria provider. The connection,
    /// command and reader are shared statics, so ConnectIDS must run before SelectFromTableIDS and
    /// GetSchemaTableIDS.
    /// </summary>
    public class IDSProviderWrapper
    {
        /// <summary>
        /// Set and opened by ConnectIDS; while it is still null, SelectFromTableIDS and
        /// GetSchemaTableIDS throw NullReferenceException.
        /// </summary>
        private static IfxConnection iconn;
        /// <summary>
        /// Hold the command and reader from the latest SelectFromTableIDS call; the reader is
        /// already closed when that method returns.
        /// </summary>
        private static IfxCommand icmd;
        private static IfxDataReader idr;

        internal static void LoadIDS()
        {
            int i_maj = 0;
            int i_min = 0;
            int i_build = 0;
            FileVersionInfo fvi = null;


             DbProviderFactory factory;
             try
             {
                 // Looks the provider up by invariant name; if the lookup throws, the outer catch
                 // prints the exception and loading continues with the assembly checks below.
                 factory = DbProviderFactories.GetFactory("IBM.Data.Prireria");
                 if (factory is IfxFactory)
                 {
                     Console.WriteLine("\tFactory for invariant name IBM.Data.Prireria verified");
                     try
                     {
                         // The connection, with a placeholder connection string, exists only to
                         // call InternalOperation1: a normal return is reported as the common
                         // provider, and any exception as it not being so.
                         using (IfxConnection desBuildCheckConn = (IfxConnection)factory.CreateConnection())
                         {
                             desBuildCheckConn.ConnectionString = "database=foo";
                             desBuildCheckConn.InternalOperation1();
                             Console.WriteLine("\tIBM.Data.Prireria from DbFactory is the Common Prireria .NET provider");
                         }
                     }
                     catch (Exception ce)
                     {
                         Console.WriteLine("\tIBM.Data.Prireria from DbFactory does not appear to be the Common Prireria .NET provider");
                         String errmsg = ce.ToString();
                     }
                 }
                 else
                 {
                     Console.WriteLine("\tERROR - Factory lookup failed");
                 }
             }
             catch (Exception fe)
             {
                 // This error message implies that the class which implements IfxFactory could not be loaded
                 // Did the install fail to put the DLL in the GAC.
                 Console.WriteLine("\tERROR - Common Prireria .NET provider Factory lookup failed - exception");
                 Console.WriteLine("\t   " + fe.ToString());
             }

            // Program.bIDSOld picks which assembly version is requested by full name; these loads
            // sit outside the try, so a load failure propagates to the caller.
            if (!Program.bIDSOld)
            {
                Assembly asm = Assembly.Load("IBM.Data.Prireria, Version=" + "9.0.0.2" + ", Culture=neutral, PublicKeyToken=7c307b91aa13d208");
                Console.WriteLine("\tCommon Prireria .NET provider version: " + asm.GetName().Version.ToString());
                // The file version is read from the file the assembly was loaded from, and its
                // major, minor and build parts are kept in locals.
                fvi = FileVersionInfo.GetVersionInfo(asm.Location);
                Console.WriteLine("\tCommon Prireria .NET provider file version: " + fvi.FileVersion);
                i_maj = fvi.FileMajorPart;
                i_min = fvi.FileMinorPart;
                i_build = fvi.FileBuildPart;
                IfxConnPool pool = new IfxConnPool();
                IfxConnPool.IFX_PROV_FUNC capability = IfxConnPool.GetProvFunc();
                Console.WriteLine("\tCapability bits: " + capability.ToString());
                String build = IfxConnPool.InternalOperation9();
                Console.WriteLine("\tBuild: " + build);
            }
            else
            {
                Console.WriteLine("\tLoading CSDK Prireria or redirected to Common Prireria .NET provider version: " + 
           Assembly.Load("IBM.Data.Prireria, Version=" + "3.0.0.2" + ", Culture=neutral, PublicKeyToken=7c307b91aa13d208").GetName().Version.ToString());                
            }
            Program.VerifyAllProviders();
        }

        internal static void ConnectIDS()
        {
            // The post-increment prints the current step number and advances it for the next step;
            // the password is masked before the connection string is printed.
            Console.WriteLine("\nStep " + Program.stepNum++ + ": Connecting using Common Prireria provider \"" + Program.MaskPassword(Program.connStr) + "\"");

            iconn = new IfxConnection(Program.connStr);
            iconn.Open();

            // Stored on Program because SelectFromTableIDS needs the server type and the system
            // table name taken from it.
            Program.currentServerInfo = ServerInfo.GetServerInfo(iconn.ServerType, iconn.ServerVersion);
            Console.WriteLine("\tServer type and version: " + Program.currentServerInfo.serverType + " " + Program.currentServerInfo.serverVersion);
            // When InternalOperation10 returns true only a warning is printed; the connection
            // stays open and the method carries on.
            if (iconn.InternalOperation10())
            {
                Console.WriteLine("\tWarning: The version of the gateway is " + iconn.InternalOperation11() + ". It could potentially limit certain functionalities");
                
            }
        }

        internal static void SelectFromTableIDS()
        {
            icmd = iconn.CreateCommand();
            icmd.CommandText = "SELECT * FROM " + Program.currentServerInfo.systableName;
            // The row limit is appended for every server type except the five listed, e.g. "SELECT
            // * FROM T" becomes "SELECT * FROM T FETCH FIRST 5 rows only".
            if (!((Program.currentServerInfo.serverType == "VM") ||
              (Program.currentServerInfo.serverType == "VSE")||
              (Program.currentServerInfo.serverType == "IDS")||
              (Program.currentServerInfo.serverType == "UNIVERSE")||
              (Program.currentServerInfo.serverType == "UNIDATA")))
            {
                icmd.CommandText = icmd.CommandText + " FETCH FIRST 5 rows only";
            }

            Console.WriteLine("   " + icmd.CommandText);
            // The reader is closed without reading any rows, so this step only checks that the
            // statement executes.
            idr = icmd.ExecuteReader();
            idr.Close();
        }

        internal static void GetSchemaTableIDS()
        {
            // Replaces Program.dt with the Tables metadata collection from the already open
            // connection.
            Program.dt = iconn.GetSchema(IfxMetaDataCollectionNames.Tables);
        }

    }
}
