/*
 * Runs a console check of a DB2 .NET client setup and ends with "Test passed" or "Test failed".
 * ProcessArgs turns the arguments into static switches and a connection string. It can instead run
 * a one-off action, such as discovery, database enumeration, binding or printing ASP.NET tips, and
 * return 1 so Main stops quietly. Otherwise RunSteps calls numbered steps in a fixed order: load
 * and version the provider, validate db2dsdriver.cfg, optionally check Extended Insight, connect,
 * select from the server's catalog table, call GetSchema, and optionally open a transaction scope.
 * The steps share the static connection, the server info stored at connect time and the stepNum
 * counter that -maxstep is compared against, and with -ids the load, connect, select and schema
 * steps go to IDSProviderWrapper instead.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data;
using System.EnterpriseServices;
using System.Diagnostics;
using IBM.Data.DB2;
using System.Data.Common;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using Microsoft.Win32;
using System.Reflection;
using System.Security.Permissions;
using System.Security;
using System.Transactions;
using IBM.Data.Prireria;

namespace TestConn
{
    /// <summary>
    /// All state lives in static fields, so steps pass results to each other only through them.
    /// Each step method prints a "Step n" heading and returns 0 on success or -1 on failure.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Shared step counter, post-incremented whenever a step heading is printed, so after a
        /// step finishes it already holds the next step's number. RunSteps compares it with maxStep
        /// to stop early. It is internal, so other classes in the assembly can read or advance it.
        /// </summary>
        internal static int stepNum = 1;
        /// <summary>
        /// Limit set by -maxstep. Zero or below, including this default of -1, means no limit. With
        /// -maxstep 2 the run stops after the cfg validation step, because stepNum is then 3.
        /// </summary>
        private static int maxStep = -1;
        /// <summary>
        /// Set by -nocatch. Main and PrintVersionInfo then call without try/catch, so an exception
        /// leaves Main and the runtime reports it with its full stack trace.
        /// </summary>
        private static bool bNocatch = false;
        /// <summary>
        /// Set by -ids or -idsold. It routes provider loading, connecting, selecting and GetSchema
        /// to IDSProviderWrapper instead of the DB2 classes.
        /// </summary>
        private static bool bIDS = false;
        /// <summary>
        /// Set only by -idsold, which also sets bIDS.
        /// </summary>
        internal static bool bIDSOld = false;
        /// <summary>
        /// Set by -dtc, which adds the RunTransactionScope stage at the end of RunSteps.
        /// </summary>
        private static bool bDTC = false;
        private static bool bASP = false;
        /// <summary>
        /// conn, cmd and dr are filled by Connect and SelectFromTable on the DB2 path.
        /// SelectFromTable and GetSchemaTable use conn, so they depend on a successful Connect
        /// first.
        /// </summary>
        private static DB2Connection conn;
        private static DB2Command cmd;
        private static DB2DataReader dr;
        /// <summary>
        /// Starts true and is cleared by ValidateDSDriverCfgHandler on any validation event.
        /// ValidateDsDriverCfg reads it after parsing to decide its result.
        /// </summary>
        private static bool isDSdCfgValid = true;
        /// <summary>
        /// Receives the Tables schema collection from GetSchemaTable.
        /// </summary>
        internal static DataTable dt;
        /// <summary>
        /// Set by either Extended Insight option, which adds the ValidateEI stage.
        /// bValidateEIConnect below is true only for the "withconnect" spellings and is passed on
        /// to the validation call.
        /// </summary>
        private static bool bValidateEI = false;
        private static bool bValidateEIConnect = false;
        /// <summary>
        /// Raw connection string, taken with its original casing from the first argument that
        /// matches no option. Any later unmatched argument is an error. It is printed only through
        /// MaskPassword.
        /// </summary>
        internal static string connStr = null;
        private static string szVersion = "9.0.0";
        private static string szSpecific = "";
        /// <summary>
        /// Name of the environment variable whose value is printed in the heading of the cfg
        /// validation step.
        /// </summary>
        private static string szDSDriverCFGPthEnvVar = "DB2DSDRIVER_CFG_PATH";
        /// <summary>
        /// Set by Connect on the DB2 path from the server type and version the connection reports.
        /// Later steps read its type, catalog table name and bind file name from it.
        /// </summary>
        internal static ServerInfo currentServerInfo = null;

        // Main method for C# DB2 .NET routine. This sample shows how to connect,
        // create a command and read from a database.
        [STAThread]
        static int Main(string[] args)
        {
            // Exit code convention used throughout: 0 prints "Test passed", 1 prints nothing, and
            // any other value prints "Test failed". The value is also the process exit code.
            int rc = 0;

            try
            {
                // parse the arguments and set some run-time switches
                rc = ProcessArgs(args);

                // Any nonzero result skips the steps. This includes 1 from a one-off action such
                // as -discover.
                if (rc != 0) { goto end; }
            }
            catch (Exception e)
            {
                // Argument errors that throw land here and count as failure, for example a missing
                // or non-numeric value after -maxstep.
                Console.WriteLine(e.ToString());
                rc = -1;
                goto end;
            }

            // With -nocatch, RunSteps runs unguarded, so an exception ends the process instead of
            // being printed here.
            if (bNocatch)
            {
                // run the functions - the skelcde for the DB2 .NET sample.
                rc = RunSteps();
            }
            else
            {
                try
                {
                    // run the functions - the skelcde for the DB2 .NET sample.
                    rc = RunSteps();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    rc = -1;
                }
            }
        end:
            if (0 == rc)
            {
                Console.WriteLine("\n\nTest passed.");
            }
            else if (1 == rc)
            {
                // used to skip some output like app didn't find a -NoCatch flag
                // or connection string in ProcessArgs
            }
            else
            {
                Console.WriteLine("\n\nTest failed.");
            }

            return (rc);
        }

        /// <summary>
        /// Each stage is timed with DateTime.Now and followed by an "Elapsed" line in seconds. A
        /// failing stage jumps to the end with its -1, and after most stages the maxStep check can
        /// end the run with the last stage's rc. The cfg validation result is printed, but it does
        /// not end the run by itself.
        /// </summary>
        private static int RunSteps()
        {
            DateTime timer = DateTime.Now;
            DateTime tCurrent;
            TimeSpan elapsed;
            int rc;
            rc = PrintVersionInfo();
            if (0 != rc) { goto end; }

            tCurrent = DateTime.Now;
            elapsed = tCurrent.Subtract(timer);
            Console.WriteLine(System.Convert.ToString("        Elapsed: " + elapsed.TotalSeconds));

            // stepNum already holds the next step number, so stepNum > maxStep means maxStep steps
            // have run. With -maxstep 1, stepNum is 2 here and the run stops after the version
            // step.
            if ((maxStep > 0) && (stepNum > maxStep)) { goto end; }

            timer = DateTime.Now;
            rc = ValidateDsDriverCfg();

            tCurrent = DateTime.Now;
            elapsed = tCurrent.Subtract(timer);
            Console.WriteLine(System.Convert.ToString("        Elapsed: " + elapsed.TotalSeconds));

            if ((maxStep > 0) && (stepNum > maxStep)) { goto end; }

            // EI validation runs before Connect and works from connStr directly, not from conn.
            if (bValidateEI)
            {
                timer = DateTime.Now;
                rc = ValidateEI();
                if (0 != rc)
                {
                    goto end;
                }
                tCurrent = DateTime.Now;
                elapsed = tCurrent.Subtract(timer);
                Console.WriteLine(System.Convert.ToString("        Elapsed: " + elapsed.TotalSeconds));

                if ((maxStep > 0) && (stepNum > maxStep))
                {
                    goto end;
                }
            }

            // Connect must succeed before the select and schema stages, because they use conn and
            // currentServerInfo.
            timer = DateTime.Now;
            rc = Connect();
            if (0 != rc) { goto end; }

            tCurrent = DateTime.Now;
            elapsed = tCurrent.Subtract(timer);
            Console.WriteLine(System.Convert.ToString("        Elapsed: " + elapsed.TotalSeconds));

            if ((maxStep > 0) && (stepNum > maxStep)) { goto end; }

            timer = DateTime.Now;
            rc = SelectFromTable();
            if (0 != rc) { goto end; }

            tCurrent = DateTime.Now;
            elapsed = tCurrent.Subtract(timer);
            Console.WriteLine(System.Convert.ToString("        Elapsed: " + elapsed.TotalSeconds));

            if ((maxStep > 0) && (stepNum > maxStep)) { goto end; }

            // Only VM and VSE servers skip GetSchema. Other types, including those that get no
            // FETCH FIRST clause in SelectFromTable, still run it.
            if ((currentServerInfo.serverType != "VM")
                && (currentServerInfo.serverType != "VSE"))
            {
                timer = DateTime.Now;
                rc = GetSchemaTable();
                if (0 != rc) { goto end; }

                tCurrent = DateTime.Now;
                elapsed = tCurrent.Subtract(timer);
                Console.WriteLine(System.Convert.ToString("        Elapsed: " + elapsed.TotalSeconds));

                if ((maxStep > 0) && (stepNum > maxStep)) { goto end; }
            }
            else
            {
                Console.WriteLine("\n\nSkipping schema functions for this server");
            }

            // The transaction scope stage is given connStr rather than the already open conn.
            if (true == bDTC)
            {
                timer = DateTime.Now;
                rc = RunTransactionScope();
                if (0 != rc) { goto end; }

                tCurrent = DateTime.Now;
                elapsed = tCurrent.Subtract(timer);
                Console.WriteLine(System.Convert.ToString("        Elapsed: " + elapsed.TotalSeconds));
            }

            // RunASP only prints text and returns 0, so this stage does not change the outcome.
            if (true == bASP)
            {
                rc = RunASP();
                if (0 != rc) { goto end; }
            }

        end:


            return (rc);
        }

        /// <summary>
        /// Prints the same XA heading as RunTransactionScope, passes connStr to SubCOM.Open and
        /// returns its code unchanged.
        /// </summary>
        internal static int RunCOM()
        {
            int rc = 0;

            Console.WriteLine("\nStep " + stepNum++.ToString() + ": Creating XA connection");
            SubCOM com = new SubCOM();
            rc = com.Open(connStr);

            return (rc);
        }

        /// <summary>
        /// Advances stepNum and returns the code from DB2TransactionScope.Open for connStr
        /// unchanged.
        /// </summary>
        internal static int RunTransactionScope()
        {
            int rc = 0;

            Console.WriteLine("\nStep " + stepNum++.ToString() + ": Creating XA connection");
            DB2TransactionScope scope = new DB2TransactionScope();
            rc = scope.Open(connStr);

            return (rc);
        }

        /// <summary>
        /// Reads the arguments left to right and stops at the first nonzero rc, so anything after a
        /// one-off action or an error is ignored. Options are matched after lowering. An option
        /// that takes values consumes the following arguments by advancing i. Returns -1 when there
        /// are no arguments or on error, 1 when an action already ran, and 0 when the steps should
        /// run.
        /// </summary>
        internal static int ProcessArgs(String[] args)
        {
            int rc = 0;
            int i;
            String arg, cmdarg, host, port, dbName, uid;
            String pwd;

            if (args.Length == 0)
            {
                Console.WriteLine("Pass the connection string as an argument. If working with Visual Studio "
                               + "Tools, the connection string can be found in the 'Advanced Properties' tab of DB2Connection");
                rc = -1;
                goto end;
            }

            for (i = 0; i < args.Length && 0 == rc; i++)
            {
                // The lowered copy is used only for matching. The connection string is taken from
                // args[i] as typed.
                arg = args[i].ToLowerInvariant();

                if (arg.Equals("-discover"))
                {
                    Discover();
                    rc = 1;// no failures, but skip processing, skip printing success/fail
                }
                // local database enumeration
                else if (arg.Equals("-enumeratelocaldbs") || arg.Equals("-enumlocaldbs"))
                {
                    // check to see if user specified a connection string
                    if (null != connStr)
                    {
                        Console.WriteLine("connection string not valid for local db enum");
                        rc = -1;
                        connStr = null;
                    }

                    EnumerateDBs(false);
                    rc = 1;// no failures, but skip processing, skip printing success/fail
                }
                // remote database enumeration
                else if (arg.Equals("-enumerateremotedbs") || arg.Equals("-enumremotedbs"))
                {
                    // Make sure user is using an appropriate connection string
                    if (null != connStr)
                    {
                        // Remote enumeration needs connStr, so the connection string must come
                        // before this option on the command line. EnumerateDBs(false) then takes
                        // its remote branch.
                        EnumerateDBs(false);
                        rc = 1;// no failures, but skip processing, skip printing success/fail
                    }
                    else
                    {
                        Console.WriteLine("connection string needs to be specified for remote dbs");
                        rc = -1;
                    }
                }
                // database enumeration
                else if (arg.Equals("-enumeratedbs") || arg.Equals("-enumdbs"))
                {
                    // Passing true makes EnumerateDBs ask for its default list, neither forced
                    // local nor sent to a server.
                    EnumerateDBs(true);
                    rc = 1;// no failures, but skip processing, skip printing success/fail
                }
                else if (arg.Equals("-nocatch"))
                {
                    // used to skip the try/catch so line number appears in output
                    Console.WriteLine("skipping try / catch");
                    bNocatch = true;
                }
                else if (arg.Equals("-dtc"))
                {
                    Console.WriteLine("adding MSDTC step");
                    bDTC = true;
                }
                else if (arg.Equals("-asp"))
                {
                    Console.WriteLine("printing ASP.NET tips");
                    bASP = true;
                    // The tips are printed right away. Because rc becomes 1, RunSteps is not
                    // reached.
                    RunASP();

                    rc = 1;// no failures, but skip processing, skip printing success/fail
                }
                else if (arg.Equals("-ids"))
                {
                    Console.WriteLine("using Common Prireria .NET provider");
                    bIDS = true;
                }
                else if (arg.Equals("-idsold"))
                {
                    Console.WriteLine("trying to load Client SDK Prireria provider");
                    bIDSOld = true;
                    bIDS = true;
                }
                else if (arg.Equals("-specific"))
                {
                    // Takes the next argument as the version and skips it. "-specific v" gives
                    // szSpecific ".v". If no argument follows, the indexing throws and Main
                    // reports failure.
                    szVersion = args[i + 1];
                    szSpecific = "." + szVersion;
                    i++;
                }
                else if (arg.Equals("-validateextendedinsight") || arg.Equals("-validateei"))
                {
                    bValidateEI = true;
                    bValidateEIConnect = false;
                }
                else if (arg.Equals("-validateextendedinsightwithconnect") || arg.Equals("-validateeiwithconnect"))
                {
                    bValidateEI = true;
                    bValidateEIConnect = true;
                }
                else if (arg.Equals("-maxstep"))
                {
                    // Int32.Parse throws on a non-number, and Main reports that as failure. As
                    // with -specific, the value argument is skipped by i++.
                    cmdarg = args[i + 1];
                    maxStep = Int32.Parse(cmdarg);

                    Console.WriteLine("max step " + maxStep);
                    i++;
                }
                else if (arg.Equals("-bind"))
                {
                    // Accepts only whole command lines of exactly 3 or 7 arguments: -bind, the
                    // database name and the bind file, optionally followed by host, port, user and
                    // password.
                    if ((7 != args.Length) && (3 != args.Length))
                    {
                        Console.WriteLine("-bind usage:");
                        Console.WriteLine("\t-bind <dbname> <bndFile> [<host> <port> <UID> <PWD>]");
                        rc = -1;
                    }
                    else
                    {
                        dbName = args[i + 1];
                        cmdarg = args[i + 2];
                        host = null;
                        port = null;
                        uid = null;
                        pwd = null;
                        if (3 < args.Length)
                        {
                            host = args[i + 3];
                            port = args[i + 4];
                            uid = args[i + 5];
                            pwd = args[i + 6];
                            // i moves past every value consumed, 2 without the remote part and 6
                            // with it, so the loop's increment lands after them.
                            i += 4;
                        }
                        i += 2;

                        try
                        {
                            // A successful bind ends quietly with rc 1. A thrown exception becomes
                            // -1 and its text is printed.
                            DB2ConnPool.InternalOperation16(dbName, cmdarg, host, port, uid, pwd);
                            rc = 1;// no failures, but skip processing, skip printing success/fail
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("Bind Failed with this exception:\n");
                            Console.WriteLine(e.ToString());
                            rc = -1;
                        }
                    }
                }
                else if (null == connStr)
                {
                    connStr = args[i];
                }
                else
                {
                    // Both values pass through MaskPassword. The argument is shown lowercased
                    // because arg is the lowered copy.
                    Console.WriteLine("ERROR unknown arg " + MaskPassword(arg) + ", conn string already set as " + MaskPassword(connStr));
                    rc = -1;
                }
            }

        end:
            return (rc);
        }

        /// <summary>
        /// Prints the runtime version, then loads either the DB2 or the IDS provider. Returns -1
        /// only when loading throws on the guarded path. With -nocatch, the same exception
        /// propagates instead.
        /// </summary>
        internal static int PrintVersionInfo()
        {
            int rc;

            rc = 0;
            Console.WriteLine("\nStep " + stepNum++.ToString() + ": Printing version info");
            Console.WriteLine("\t.NET Framework version: " + System.Environment.Version.ToString());
            Console.WriteLine("\t64-bit");

            if (bNocatch)
            {
                if (!bIDS)
                {
                    LoadDB2();
                }
                else
                {
                    IDSProviderWrapper.LoadIDS();
                }
            }
            else
            {
                try
                {
                    if (!bIDS)
                    {
                        LoadDB2();
                    }
                    else
                    {
                        IDSProviderWrapper.LoadIDS();
                    }
                }
                catch (Exception e)
                {
                    rc = -1;

                    // A message containing "was not found" also gets the -nocatch hint before the
                    // exception text.
                    if (e.Message.IndexOf("was not found") != -1)
                    {
                        Console.WriteLine("\nUnable to load assembly error");
                        Console.WriteLine("To get extra output, try running with the -nocatch flag\n");
                    }

                    Console.WriteLine("\t" + e.ToString());
                }
            }

            return (rc);
        }

        /// <summary>
        /// Loads the provider assembly by strong name and prints its assembly version, its file
        /// version, the capability bits from GetProvFunc and the build string from
        /// InternalOperation9. It then checks the factory registration and tries every registered
        /// provider. Load failures throw to PrintVersionInfo. Factory lookup failures are printed
        /// here and do not throw.
        /// </summary>
        internal static void LoadDB2()
        {
            int major = 0;
            int minor = 0;
            int build = 0;
            Assembly assembly;
            FileVersionInfo info;
            DB2ConnPool ConnPool;
            DB2ConnPool.DB2_PROV_FUNC ProvFunc;
            String cliBuildVersion;
            DbProviderFactory factory;

            // we don't need the AssemblyResolve hook, but want to be able to
            // inspect the assembly so we can print the informational version attrib.
            // Can't get this from info.FileVersion or info.ProductVersion
            assembly = Assembly.Load("IBM.Data.DB2" + szSpecific + ", Version=" + szVersion + ".2, Culture=neutral, PublicKeyToken=7c307b91aa13d208");
            Console.WriteLine("\tIBM DB .NET provider version: " + assembly.GetName().Version.ToString() );

            // load the DLL
            info = FileVersionInfo.GetVersionInfo(assembly.Location);
            Console.WriteLine("\tIBM DB .NET file version: " + info.FileVersion );
            major = info.FileMajorPart;
            minor = info.FileMinorPart;
            build = info.FileBuildPart;

            ConnPool = new DB2ConnPool();
            ProvFunc = DB2ConnPool.GetProvFunc();
            Console.WriteLine("\tCapability bits: " + ProvFunc.ToString() );

            // Call a method to get the build version of the CLI
            cliBuildVersion = DB2ConnPool.InternalOperation9();
            Console.WriteLine("\tBuild: " + cliBuildVersion);

            // Create a provider factory - ensure factory is correct variety
            try
            {
                // The invariant name must be registered, and the check confirms that the
                // registered factory is a DB2Factory and not some other type.
                factory = DbProviderFactories.GetFactory("IBM.Data.DB2");
                if (factory is DB2Factory)
                {
                    Console.WriteLine("\tFactory for invariant name IBM.Data.DB2 verified");
                }
                else
                {
                    Console.WriteLine("\tERROR - Factory lookup failed");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("\tERROR - DB2.NET Factory lookup failed - exception");
                Console.WriteLine("\t   " + e.ToString());
            }

            // Attempt to create an instance of the factory referenced by the invariant name for
            // each of the providers.
            VerifyAllProviders();
        }

        /// <summary>
        /// Asks for every registered factory. Each row has its own try, so a failing provider
        /// prints a warning and the loop goes on. If GetFactoryClasses itself throws, the outer
        /// warning shows an empty name, because no row was reached.
        /// </summary>
        internal static void VerifyAllProviders()
        {
            string name = string.Empty;

            try
            {
                DataTable providers = DbProviderFactories.GetFactoryClasses();

                foreach (DataRow provider in providers.Rows)
                {
                    try
                    {
                        // Assigned before GetFactory, so the catch can report which provider
                        // failed.
                        name = (string)provider["InvariantName"];
                        DbProviderFactory factory = DbProviderFactories.GetFactory(name);

                        if (null == factory)
                        {
                            Console.WriteLine("\tWarning, failed load of DbFactory for:" + name);
                        }
                    }
                    catch (Exception )
                    {
                        Console.WriteLine("\tWarning, failed load of DbFactory for:" + name);
                    }
                }
            }
            catch (Exception )
            {
                Console.WriteLine("\tWarning, failed load of DbFactory for:" + name);
            }
        }

        /// <summary>
        /// Prints each instance from InternalOperation3(0) as its name and host, separated by a
        /// tab. An instance with a null Server is shown as LocalHost.
        /// </summary>
        internal static void Discover()
        {
            Console.WriteLine("Running discover ...");

            int instanceCount = 0;

            List<DB2Enumerator.DB2EnumInstance> insts = DB2Enumerator.InternalOperation3(0);

            foreach (DB2Enumerator.DB2EnumInstance inst in insts)
            {
                // instanceCount only counts the instances found, so that the "no instances found"
                // line can be printed.
                instanceCount++;
                Console.Write(inst.InstanceName + "\t");
                if (null == inst.Server)
                {
                    Console.WriteLine("LocalHost");
                }
                else
                {
                    Console.WriteLine(inst.Server);
                }
            }

            if (0 == instanceCount)
            {
                Console.WriteLine("   no instances found");
            }
        }

        // os390: always local (bDefault )
        // LUW: use CLI API if local
        //      use VB6-like calls of remote (pseudo) machine
        internal static void EnumerateDBs(bool bDefault)
        {
            bool bLoc = false;
            bool bRem = false;
            string Server = null;
            DB2DataSourceEnumerator instance;
            DataTable Dt;

            // Branch choice: bDefault true calls GetDataSources(false). False with connStr set
            // sends connStr as the server, with nulls for the other arguments. False without
            // connStr calls GetDataSources(true).
            instance = DB2DataSourceEnumerator.Instance;

            if (!bDefault)
            {
                if (null != connStr)
                {
                    bRem = true;
                    Server = connStr;
                    Console.WriteLine("Enumerating dbs on " + MaskPassword(Server) + ":");
                }
                else
                {
                    bLoc = true;
                    Console.WriteLine("Enumerating local dbs:");
                }
            }
            else
            {
                Console.WriteLine("Enumerating dbs:");
            }

            try
            {
                if (bRem)
                {
                    Dt = instance.GetDataSources(Server, null, null, null);
                }
                else
                {
                    Dt = instance.GetDataSources(bLoc);
                }
            }
            catch (Exception eDB)
            {
                // On failure only the exception is printed. No rows and no "no databases found"
                // line follow.
                Console.WriteLine(eDB.ToString());
                return;
            }

            int dbCount = 0;

            // print the results
            foreach (DataRow row in Dt.Rows)
            {
                // Each row prints five tab-separated columns: alias, name, location, server and
                // service. A DBNull column shows as "Null".
                dbCount++;

                if (row[DB2DataSourceEnumerator.DATASOURCE_DBALIAS] is System.DBNull)
                    Console.Write("Null" + "\t");
                else
                    Console.Write(row[DB2DataSourceEnumerator.DATASOURCE_DBALIAS] + "\t");

                if (row[DB2DataSourceEnumerator.DATASOURCE_DBNAME] is System.DBNull)
                    Console.Write("Null" + "\t");
                else
                    Console.Write(row[DB2DataSourceEnumerator.DATASOURCE_DBNAME] + "\t");

                if (row[DB2DataSourceEnumerator.DATASOURCE_DBLOCATION] is System.DBNull)
                    Console.Write("Null" + "\t");
                else
                    Console.Write(row[DB2DataSourceEnumerator.DATASOURCE_DBLOCATION] + "\t");

                if (row[DB2DataSourceEnumerator.DATASOURCE_SERVERNAME] is System.DBNull)
                    Console.Write("Null" + "\t");
                else
                    Console.Write(row[DB2DataSourceEnumerator.DATASOURCE_SERVERNAME] + "\t");

                if (row[DB2DataSourceEnumerator.DATASOURCE_SERVICE] is System.DBNull)
                    Console.WriteLine("Null");
                else
                    Console.WriteLine(row[DB2DataSourceEnumerator.DATASOURCE_SERVICE]);
            }

            if (0 == dbCount)
            {
                Console.WriteLine("   no databases found");
            }
        }

        /// <summary>
        /// Prints the environment variable, then takes the cfg path from InternalProperty1 and
        /// builds the schema path from InternalOperation7. A null cfg path fails with -1. A missing
        /// cfg or schema file returns 0, because there is nothing to check. Otherwise it reads the
        /// schema, parses the whole cfg with schema validation, and returns -1 if any validation
        /// event cleared isDSdCfgValid or anything threw.
        /// </summary>
        internal static int ValidateDsDriverCfg()
        {
            int rc = 0;
            FileStream fs = null;
            String db2dsdriverCfgPth;
            String db2xsdPth;

            try
            {
                Console.WriteLine("\nStep " + stepNum++.ToString() + ": {0} env var: {1}"
                                    , szDSDriverCFGPthEnvVar
                                    , GetDSDrvCfgPthEnvVarVal(szDSDriverCFGPthEnvVar));
                Console.WriteLine("\tValidating db2dsdriver.cfg against db2dsdriver.xsd schema file");

                db2dsdriverCfgPth = DB2ConnPool.InternalProperty1;
                if (null == db2dsdriverCfgPth)
                {
                    Console.WriteLine("\n\tUnable to determine the db2dsdriver.cfg file location");
                    rc = -1;
                    goto end;
                }
                else if (!File.Exists(db2dsdriverCfgPth))
                {
                    Console.WriteLine("\tFile searched at " + db2dsdriverCfgPth + "  missing. Nothing to validate");
                    goto end;
                }

                // Trailing backslashes are trimmed so exactly one separator precedes the suffix.
                // Both "X\" and "X" give "X\cfg\db2dsdriver.xsd".
                db2xsdPth = DB2ConnPool.InternalOperation7().TrimEnd(new Char[] { '\\' }) + "\\cfg\\db2dsdriver.xsd";

                if (!File.Exists(db2xsdPth))
                {
                    Console.WriteLine("\tSchema file " + db2xsdPth + " missing. Nothing to validate against");
                    goto end;
                }

                Console.WriteLine("\t" + db2dsdriverCfgPth + " against " + db2xsdPth);

                ValidationEventHandler eventHandler = new ValidationEventHandler(ValidateDSDriverCfgHandler);

                // Note: If the XmlTextReader URL is relative,
                // it is relative to the application base directory.
                XmlTextReader tr = new XmlTextReader(db2xsdPth);
                // With a null resolver, external references in the schema are not fetched.
                tr.XmlResolver = null;
                XmlParserContext context = new XmlParserContext(null, null, "", XmlSpace.None);
                // The same handler receives schema errors, so a broken schema file also clears
                // isDSdCfgValid.
                XmlSchema xsd = XmlSchema.Read(tr, eventHandler);

                XmlSchemaSet xsdset = new XmlSchemaSet();
                xsdset.Add(xsd);

                fs = new FileStream(db2dsdriverCfgPth, FileMode.Open);

                // Create the XmlReader object.
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.ValidationType = ValidationType.Schema;
                // Fragment conformance lets the reader accept content that is not a single-rooted
                // document.
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                settings.Schemas = xsdset;
                settings.XmlResolver = null;

                // With a handler attached, validation errors are reported to it instead of being
                // thrown, so parsing continues to the end of the file.
                settings.ValidationEventHandler += new ValidationEventHandler(eventHandler);

                XmlReader reader = XmlReader.Create(fs, settings, context);

                // Parse the file.
                while (reader.Read()) ;
                reader.Close();

                if (false == isDSdCfgValid)
                {
                    Console.WriteLine("\tError, Validation failed");
                    rc = -1;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("\tError, " + e.Message);
                rc = -1;
            }
            finally
            {
                // The stream is closed in finally, so the file handle is released on exceptions
                // too.
                if (fs != null)
                {
                    // Close the Stream.
                    fs.Close();
                }
            }

        end:
            return (rc);
        }

        // Record any validation errors.
        public static void ValidateDSDriverCfgHandler(object sender, ValidationEventArgs args)
        {
            // Severity and message are not inspected, so warnings count as failures just like
            // errors.
            isDSdCfgValid = false;
        } // ValidateDSDriverCfgHandler

        /// <summary>
        /// Returns "unset" when the variable is undefined, so the step heading always shows a
        /// value.
        /// </summary>
        private static string GetDSDrvCfgPthEnvVarVal(string DSDriverCFGPth)
        {
            string pthEnvVarValue = Environment.GetEnvironmentVariable(DSDriverCFGPth);
            if (null == pthEnvVarValue)
            {
                pthEnvVarValue = "unset";
            }

            return pthEnvVarValue;
        }

        // Hides the password value of a connection string before it is printed.
        internal static string MaskPassword(string connectionString)
        {
            if (null == connectionString)
            {
                return connectionString;
            }

            // The flags make the match case-insensitive and keep only named groups. Group a keeps
            // the keyword and "=", and the value up to the next ';' is replaced. "Database=d; pwd
            // = s3;Server=h" becomes "Database=d; pwd =xxxxxxxx;Server=h".
            return Regex.Replace(connectionString, "(?in:(?<a>\\s*(password|pwd)\\s*=)[^;]*)", "${a}xxxxxxxx");
        }

        internal static int Connect()
        {
            // These regexes are not a perfect check of whether or not these keywords
            // are present in our connection string.  The reason for this could be
            // if our connection string contained a db2 sql such as:
            //   insert into mytable values ('server= testserver');
            string szServerRegex = "(?in:" + "(?<a>\\s*server\\s*=)" + "(?<b>[^;]*);?" + ")";
            string szDatabaseRegex = "(?in:" + "(?<a>\\s*database\\s*=)" + "(?<b>[^;]*);?" + ")";
            string szUserIDRegex = "(?in:" + "(?<a>\\s*user id\\s*=)" + "(?<b>[^;]*);?" + ")";
            string szUserID2Regex = "(?in:" + "(?<a>\\s*userid\\s*=)" + "(?<b>[^;]*);?" + ")";
            string szPasswordRegex = "(?in:" + "(?<a>\\s*password\\s*=)" + "(?<b>[^;]*);?" + ")";
            Regex szServer = new Regex(szServerRegex);
            Regex szDatabase = new Regex(szDatabaseRegex);
            Regex szUserID = new Regex(szUserIDRegex);
            Regex szUserID2 = new Regex(szUserID2Regex);
            Regex szPassword = new Regex(szPasswordRegex);

            // Worked case for the hints below: "Database=d;Server=h:50000;UID=u;PWD=p" matches the
            // server and database patterns but neither user id pattern nor the password pattern.
            // An "Invalid argument" error would therefore print the USERID and Password hints.
            int rc = 0;

            try
            {
                if (!bIDS)
                {
                    Console.WriteLine("\nStep " + stepNum++.ToString() + ": Connecting using \"" + MaskPassword(connStr) + "\"");
                    conn = new DB2Connection(connStr);
                    conn.Open();

                    // Stored for the later steps. The printed type and version come from the
                    // ServerInfo object, not straight from the connection.
                    currentServerInfo = ServerInfo.GetServerInfo(conn.ServerType, conn.ServerVersion);
                    Console.WriteLine("\tServer type and version: " + currentServerInfo.serverType + " " + currentServerInfo.serverVersion);

                    if (conn.InternalOperation10())
                    {
                        // When InternalOperation10 returns true, the warning shows whatever string
                        // InternalOperation11 returns.
                        Console.WriteLine("\tWarning: The version of the gateway is " + conn.InternalOperation11() + ". It could potentially limit certain functionalities");
                    }
                }
                else
                {
                    IDSProviderWrapper.ConnectIDS();
                }
            }
            catch (Exception e)
            {
                // Hints are chosen by substrings of the provider message. Prireria failures caught
                // here get the same hints.
                if (e.Message.IndexOf("Invalid argument") != -1)
                {
                    bool bServer = szServer.IsMatch(connStr);
                    bool bDatabase = szDatabase.IsMatch(connStr);
                    bool bUserID = (szUserID.IsMatch(connStr) || szUserID2.IsMatch(connStr));
                    bool bPassword = szPassword.IsMatch(connStr);

                    Console.WriteLine("Invalid Argument Exception:");
                    if (!bServer) Console.WriteLine("\tServer keyword likely missing.");
                    if (!bDatabase) Console.WriteLine("\tDatabase keyword likely missing.");
                    if (!bUserID) Console.WriteLine("\tUSERID keyword likely missing.");
                    if (!bPassword) Console.WriteLine("\tPassword keyword likely missing.");

                    Console.WriteLine("\tConnection string should be of the type \"" +
                                  "Database=db2db; Server=mymachine:60000; User ID=db2user; Password=xxxxxxxx\"");
                }
                else if (e.Message.IndexOf("30081") != -1)
                {
                    Console.WriteLine("\nUnable to open socket to server:\n");
                    Console.WriteLine(e.Message);

                    Console.WriteLine("\nSome things to consider:");
                    Console.WriteLine("- is the port number correctly specified");
                    Console.WriteLine("  50000 is the default for LUW servers");
                    Console.WriteLine("    svcename dbm cfg parm for LUW servers");
                    Console.WriteLine("  446 is the only port for iSeries servers, default for zSeries");
                    Console.WriteLine("- for a LUW server, is the TCPIP listener started");
                    Console.WriteLine("  db2set DB2COMM=TCPIP, db2stop / db2start");
                    Console.WriteLine("- for an Prireria server, ensure DRDA listener is started");
                    Console.WriteLine("  and you are using DRDA port vs the SQLI port");
                }
                else if (e.Message.IndexOf("30082") != -1)
                {
                    Console.WriteLine("\nServer located, but security error:\n");
                    Console.WriteLine(e.Message);

                    Console.WriteLine("\nSome things to consider:");
                    Console.WriteLine("- is the userid / password combination correct");
                    Console.WriteLine("- for a LUW server, is the authentication set");
                    Console.WriteLine("  typically this is authentcation server");
                }
                else
                {
                    Console.WriteLine("\t" + e.Message);
                }
                // Every failure path returns -1, whichever hint was printed.
                rc = -1;
            }
            return (rc);
        }

        /// <summary>
        /// Runs SELECT * against the catalog table named by currentServerInfo and closes the reader
        /// without reading any rows. Running the statement is the check. For a type not excluded
        /// below, the text becomes "SELECT * FROM &lt;table&gt; FETCH FIRST 5 rows only". VM, VSE,
        /// IDS, UNIVERSE and UNIDATA get no clause.
        /// </summary>
        internal static int SelectFromTable()
        {
            int rc = 0;

            Console.WriteLine("\nStep " + stepNum++.ToString() + ": Selecting rows from " + Program.currentServerInfo.systableName + " to validate existence of packages");

            try
            {
                if (!bIDS)
                {
                    cmd = conn.CreateCommand();
                    cmd.CommandText = "SELECT * FROM " + Program.currentServerInfo.systableName;
                    // add a fetch first x rows to decrease the time this takes. We
                    // only want to load the pkg if there's not one already loaded
                    if ((Program.currentServerInfo.serverType != "VM") && (Program.currentServerInfo.serverType != "VSE")
                        && (Program.currentServerInfo.serverType != "IDS") && (Program.currentServerInfo.serverType != "UNIVERSE")
                        && (Program.currentServerInfo.serverType != "UNIDATA"))
                    {
                        cmd.CommandText += " FETCH FIRST 5 rows only";
                    }
                    Console.WriteLine("   " + cmd.CommandText);
                    dr = cmd.ExecuteReader();

                    dr.Close();
                }
                else
                {
                    IDSProviderWrapper.SelectFromTableIDS();
                }
            }
            catch (Exception e)
            {
                rc = -1;

                Console.WriteLine(e.ToString());

                // Both words must appear before the bind hints print. The hints name the bind file
                // taken from currentServerInfo.
                if (e.Message.IndexOf("Package") != -1 && e.Message.IndexOf("NULLID") != -1)
                {
                    Console.WriteLine("Packages not bound. To resolve the problem, try the following:");
                    Console.WriteLine("\t testconn -bind <dbname> @" + currentServerInfo.bndFile + " <host> <port> <UID> <PWD>");
                    Console.WriteLine("or try:");
                    Console.WriteLine("\topen a db2 command window (db2cmd)");
                    Console.WriteLine("\tconnect to the server (this may involve catalog node, catalog database)");
                    Console.WriteLine("\t   catalog tcpip node remnode remote <remote ip or address> server 446");
                    Console.WriteLine("\t   catalog dcs database remdb as <remote db name>");
                    Console.WriteLine("\t   catalog database remdb as remdb at node remnode authentication DCS");
                    Console.WriteLine("\tcd %db2path%\\bnd");
                    Console.WriteLine("\tdb2 bind @" + currentServerInfo.bndFile + " sqlerror continue grant public");
                    Console.WriteLine("\tdb2 commit");
                    Console.WriteLine("\tdb2 disconnect all");
                }
            }

            return (rc);
        }

        /// <summary>
        /// Stores the Tables collection in dt. A failure returns -1, and hints are chosen by
        /// substrings of the message.
        /// </summary>
        internal static int GetSchemaTable()
        {
            int rc = 0;

            Console.WriteLine("\nStep " + stepNum++.ToString() + ": Calling GetSchema for tables to validate existence of schema functions");

            try
            {
                if (!bIDS)
                {
                    dt = conn.GetSchema(DB2MetaDataCollectionNames.Tables);
                }
                else
                {
                    IDSProviderWrapper.GetSchemaTableIDS();
                }
            }
            catch (Exception e)
            {
                rc = -1;

                Console.WriteLine(e.ToString());
                if (e.Message.IndexOf("GetSchema is unable to determine the complete describe information for the result set") != -1)
                {
                    Console.WriteLine("\n           Schema info not reported by the server. For zOS, check if DESCSTAT=no");
                }
                // Message: IBM.Data.DB2.DB2Exception: SQL0444N  Routine "SYSIBM.SYSTABLES" (specific name "SYSTABLES") in schema "SYSIBM" is invalid.  SQLSTATE=56098
                if ((e.Message.IndexOf("444") != -1) || (e.Message.IndexOf("204") != -1))
                {
                    // Message: CLI Driver: CLI0001E  Function Sequence Error.  SQLCODE: -204
                    Console.WriteLine("\nSchema routines or a component of them are missing");

                    // The type as reported by the provider, not the normalized serverType, decides
                    // whether the PTF list is printed.
                    if (currentServerInfo.serverTypeReportedByProvider == "AS")
                    {
                        Console.WriteLine("For iSeries, the following PTFs are required:");
                        Console.WriteLine("\tV5R1 - SI08452, SI07944");
                        Console.WriteLine("\tV5R2 - SI08451, SI08479, SI08478, SI07989 ");
                    }
                    else
                    {
                        Console.WriteLine("\tContact your system support staff");
                    }
                }
            }

            return (rc);
        }

        /// <summary>
        /// Prints fixed text and always returns 0. It is reached from -asp in ProcessArgs and from
        /// RunSteps when bASP is set.
        /// </summary>
        internal static int RunASP()
        {
            int rc = 0;

            Console.WriteLine("\nHere is a series of ASP.NET debuggng tips:");
            Console.WriteLine("   SQL1224N received when an ASP.NET application attempts to connect");
            Console.WriteLine("      Add ASPNET and/or IUSR userid to the DB2USERS group");
            Console.WriteLine("   SQL30082N received when an ASP.NET application attempts to connect");
            Console.WriteLine("      Start the DB2 Security Service");
            Console.WriteLine("   SQL1159 with reason code 10 received");
            Console.WriteLine("      Add the process owner mentioned in the end of the message to the DB2USERS group and restart IIS using the 'iisreset /restart' command.");
            Console.WriteLine("   Type initializer for DB2Connection threw an exception about registry access");
            Console.WriteLine("   within the SOAP Protocol");
            Console.WriteLine("      This is a MS issue and doing the following may assist");
            Console.WriteLine("         Run regedit and locate the key");
            Console.WriteLine("         HKLM\\SYSTEM\\CurrentControlSet\\Services\\Eventlog\\Application");
            Console.WriteLine("         Add a new key under Application with a name of TEST");
            Console.WriteLine("   BC30002: Type 'DB2Connection' is not defined.");
            Console.WriteLine("      Add the following to web.config so IBM.Data.DB2.dll is loaded from the GAC:");
            Console.WriteLine("      <system.web>");
            Console.WriteLine("          <compilation debug=\"false\">");
            Console.WriteLine("            <assemblies>");
            Console.WriteLine("              <add assembly=\"IBM.Data.DB2, Version=9.0.0.2, Culture=neutral, PublicKeyToken=7c307b91aa13d208\" />");
            Console.WriteLine("            </assemblies>");
            Console.WriteLine("          </compilation>");
            Console.WriteLine("      </system.web>");
            Console.WriteLine("   For IIS versions < 6 this MS article may fix some permission problems:");
            Console.WriteLine("   http://msdn.microsoft.com/library/default.asp?url=/library/en-us/dnnetsec/html/SecNetHT01.asp?frame=true");
            Console.WriteLine("\n   If the above do not work, check the event log for additional details");

            return (rc);
        }

        /// <summary>
        /// Passes connStr and bValidateEIConnect to InternalOperation27 and prints the string it
        /// returns. Only an exception gives -1, so a returned message that reports a problem still
        /// yields 0.
        /// </summary>
        internal static int ValidateEI()
        {
            int rc = 0;

            try
            {
                Console.WriteLine("\nStep " + stepNum++.ToString() + ": Validating Extended Insight configuration");
                string szErrMsg = DB2ConnPool.InternalOperation27(connStr, bValidateEIConnect);
                
                Console.WriteLine(szErrMsg);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                rc = -1;
                goto end;
            }

        end:
            return (rc);
        }

        /// <summary>
        /// Asserts read permission on the HKLM subkey for the lookup and reverts it in finally, so
        /// the assertion ends with the call even if reading throws. Returns null when the key or
        /// value is missing. A value that is not a string makes the cast throw.
        /// </summary>
        internal static String GetRegistryValue(string subKey, string keyName)
        {
            RegistryKey localMachine = Registry.LocalMachine;
            RegistryKey regKey = null;
            String szValue = null;
            // The permission path starts with the hive name, so subKey "A\B" gives
            // "HKEY_LOCAL_MACHINE\A\B".
            string KeyAccessStr = localMachine.Name + "\\" + subKey;

            RegistryPermission regPerm = new RegistryPermission(RegistryPermissionAccess.Read, KeyAccessStr);
            regPerm.Assert();

            try
            {
                regKey = localMachine.OpenSubKey(subKey);

                if (regKey != null)
                {
                    szValue = (String)regKey.GetValue(keyName);
                    regKey.Close();
                }
            }
            finally
            {
                CodeAccessPermission.RevertAssert();
            }

            return szValue;
        }

        /// <summary>
        /// Uses the same assert-and-revert pattern as GetRegistryValue. Returns the subkey names,
        /// or null when the key is missing.
        /// </summary>
        internal static String[] GetRegistryKeys(string subKey)
        {
            RegistryKey localMachine = Registry.LocalMachine;
            RegistryKey regKey = null;
            String[] keys = null;
            string KeyAccessStr = localMachine.Name + "\\" + subKey;

            RegistryPermission regPerm = new RegistryPermission(RegistryPermissionAccess.Read, KeyAccessStr);
            regPerm.Assert();

            try
            {
                regKey = localMachine.OpenSubKey(subKey);

                if (regKey != null)
                {
                    keys = regKey.GetSubKeyNames();

                    regKey.Close();
                }
            }
            finally
            {
                CodeAccessPermission.RevertAssert();
            }

            return keys;
        }
    }
}
