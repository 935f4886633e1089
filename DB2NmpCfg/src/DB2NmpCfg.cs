/*
 * Registers or unregisters the DB2 and Prireria data providers in the .NET Framework
 * machine.config files, and optionally in report-server and designer config files. ProcessArgs
 * turns the command line into instance flags; Run then finds the 1.1, 2.0 and 4.0 machine.config
 * files through the registry, resolves the SQLLIB path and whether this copy is the default copy,
 * and passes each file to ProcessConfigFile. Each file is loaded into an XmlDocument, its runtime
 * binding redirects, DbProviderFactories entries and ASP.NET provider sections are edited in
 * memory, and it is saved once. Every fatal condition goes through ProgramExit, which ends the
 * process, so helpers return only on success.
 */
using System;
using System.IO;
using System.Xml;                           // MACHINE.CONFIG manipulation
using System.Text;
using System.Runtime.InteropServices;       // RuntimeEnvironment; [DllImport]
using System.Diagnostics;                   // Debugger.Break()
using System.Reflection;                    // Assembly Information
using Microsoft.Win32;                      // Registry

namespace IBM.Data.DB2
{
    /// <summary>
    /// This program configures the MACHINE.CONFIG to support DB2ProviderFactory.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity]
    public sealed class DB2NmpCfg
    {
        /// <summary>
        /// Win32 SetEnvironmentVariable changes the variable in this process's own environment
        /// block. Main uses it to set COMPLUS_NoGuiFromShim and later put it back; a null value
        /// passed through it deletes the variable instead of setting it.
        /// </summary>
        [DllImport("Kernel32.dll")]
        public static extern int SetEnvironmentVariable(string name, string value);
     
        /// <summary>
        /// Holds the value COMPLUS_NoGuiFromShim had at start-up so it can be put back. The "0"
        /// initial value is replaced in Main before it is ever used, and it becomes null when the
        /// variable was not set.
        /// </summary>
        private static string _NOGUIFROMSHIM = "0";
        
        /// <summary>
        /// Entry point for the DB2NmpCfg program.
        /// </summary>
        /// <param name="rgArgs">Command line arguments for this program.</param>
        [STAThread]
        static private void Main ( string[] rgArgs) 
        {
            // Any exception that escapes Run, including the one ProcessArgs rethrows after
            // logging, lands in this catch. Exits made through ProgramExit never reach it, because
            // Environment.Exit ends the process inside that call.
            try 
            {
                // The instance carries all parsed options and discovered paths; nothing is static
                // except the saved environment value.
                DB2NmpCfg db2Cfg = new DB2NmpCfg();
                // Read before the override below so the original setting can be restored later;
                // null here means the variable did not exist.
                _NOGUIFROMSHIM = db2Cfg.GetEnvironmentVariable("COMPLUS_NoGuiFromShim");
                // Set to "1" before any parsing or file work. Run puts the saved value back right
                // after parsing unless -silent was given, so only silent runs keep the override
                // for their whole length.
                SetEnvVariable("COMPLUS_NoGuiFromShim", "1");
 
                // Parsing, discovery and every file edit happen inside Run; it returns normally
                // only when no ProgramExit was reached.
                db2Cfg.Run(rgArgs);
              
                // Reached only on normal completion. In a silent run this is the first time the
                // saved value is restored; in other runs it repeats the restore Run already did.
                SetEnvVariable( "COMPLUS_NoGuiFromShim", _NOGUIFROMSHIM);
                
            } 
            catch ( Exception ex ) 
            {
                // The full exception text, stack trace included, goes to the console even in
                // silent mode, because this bypasses Log.
                Console.WriteLine (ex);
                // Exits directly with EXIT_UNKNOWN_ERROR instead of through ProgramExit, so no
                // exit-code message is printed and the log writer is not closed here.
                Environment.Exit((int)EXITRC.EXIT_UNKNOWN_ERROR); //Closes the Application
            }
        }


        /////////////////////////////////////////////////////////////////////////////

        //Start - DB2 ReportServer 
        private Boolean _bReportServerAction = false;
        /// <summary>
        /// _bReportServerAction decides whether report-server files are touched at all, and this
        /// flag picks add or remove for them. -register and -unregister set both, so a plain
        /// register or unregister also edits the report-server and designer files.
        /// </summary>
        private Boolean _bRegisterReportServer = false;
        //end - DB2 ReportServer 
        
        private Boolean _bRegister = true;        // registering or unregistering?
        /// <summary>
        /// True by default, so Log prints nothing to the console unless -v or -info clears it.
        /// Writing to the log file does not depend on this flag.
        /// </summary>
        private Boolean _bSilent = true;            // display info messages
        /// <summary>
        /// Cleared by -nosave; ProcessConfigFile then edits the machine.config documents in memory
        /// and never writes them back.
        /// </summary>
        private Boolean _bSave = true;              // save changes to machine.config
        /// <summary>
        /// Set only by -silent. When true, argument errors that would show usage are only logged
        /// and the run continues, ProgramExit prints no message, and COMPLUS_NoGuiFromShim keeps
        /// its override until Main restores it.
        /// </summary>
        private Boolean _bSilentSpecifiedExplictly = false;   // To Suppress any message irrespective of the verbose mode setting
        /// <summary>
        /// Taken from -db2path only when _bRegister is true, otherwise filled by GetDB2Path, which
        /// caches its result here. AddRSConfigPolicyFile builds its code-group URL from this value.
        /// </summary>
        private String  _DB2Path = String.Empty;    // location of the SQLLIB
        /// <summary>
        /// Raw -level value, trimmed after parsing. A level starting with "all" (with unregister)
        /// sets _bUninstallAll, "none" skips the x.y.z format check, and an empty level with
        /// -migrateids or -unmigrateids sets _bOnlyMigrateIDS.
        /// </summary>
        private String  _FPLevel = String.Empty;    // major/minor/fixpack 
        /// <summary>
        /// Set by -info, which also clears _bSilent and _bRegister; Run then calls DisplayInfo
        /// instead of editing any file.
        /// </summary>
        private Boolean _bDisplayInfo = false;      // Information mode?           
        /// <summary>
        /// -onlynetf20 skips the 1.1 and 4.0 files and -onlynetf40 skips the 1.1 and 2.0 files;
        /// with both given, Run processes no machine.config at all.
        /// </summary>
        private Boolean _bConfig20Only = false;     // Configure the 2.0 framework only
        /// <summary>
        /// Checked together with _bConfig20Only in Run to choose which machine.config files are
        /// edited.
        /// </summary>
        private Boolean _bConfig40Only = false;     // Configure the 4.0 framework only
        /// <summary>
        /// When set, generic DB2 redirects start at index 0 of DB2_RED_VERSIONS instead of 2; the
        /// Prireria generic redirects always start at 2 and ignore this flag.
        /// </summary>
        private Boolean _bMigrateV8 = false;		// Migrate v8.1 to v9.1 providers? 
        /// <summary>
        /// Set by both -migrateids and -unmigrateids. It adds IFX_RED_VERSIONS redirects to the
        /// generic Prireria entry below FW2, and makes SupportFactoryInMachineConfig drop the
        /// generic Prireria factory entry before any re-adding.
        /// </summary>
        private Boolean _bMigrateIDS = false;       // Migrate IDS.NET to IDS common .NET provider
        /// <summary>
        /// This is derived in ProcessArgs and not set directly: -migrateids or -unmigrateids with
        /// no -level turns it on. It limits the edits to the Prireria generic redirects.
        /// </summary>
        private Boolean _bOnlyMigrateIDS = false;   // Only migrate IDS .NET to IDS common .NET provider
        /// <summary>
        /// Set only for -unregister with a level starting "all". Removal then uses the Prireria
        /// prefixes, removes generic entries whether or not this is the default copy, and clears
        /// every matching DbProviderFactories entry.
        /// </summary>
        private Boolean _bUninstallAll = false;     // Uninstall all providers
        /// <summary>
        /// When empty, GetDB2CopyName finds the copy by matching the SQLLIB path against the
        /// installed copies recorded in the registry.
        /// </summary>
        private String  _db2CopyName = String.Empty;   // Name of the db2 copy whose db2nmpcfg is going to be ran
		/// <summary>
		/// Computed once in Run after the SQLLIB path is known. The generic (not level-bound)
		/// bindings and factory entries are only written or removed for the default copy.
		/// </summary>
		private Boolean _bIsDefaultCopy = false;		// Copy being Configured as Default?
        
        // A file to write when you need to debug
        private StreamWriter _LogWriter = null;

        /// <summary>
        /// The registry InstallRoot of the framework, always ending with a separator once
        /// AnalyzeMachine confirms the directory exists; stays empty when the directory was not
        /// found.
        /// </summary>
        private String _FWInstallRoot = String.Empty;
        /// <summary>
        /// Each of these three stays empty when the framework's registry policy key or its
        /// machine.config file is missing, and an empty value makes Run and DisplayInfo skip that
        /// framework.
        /// </summary>
        private String _FW11ConfigFile = String.Empty;
        private String _FW20ConfigFile = String.Empty;
        private String _FW40ConfigFile = String.Empty;
       
        //Start - DB2 ReportServer
        private String _RS_rsreportserver_config = String.Empty;
        /// <summary>
        /// Per-instance report-server config paths, overwritten for each instance
        /// ProcessRSServerConfigFile visits; empty when the file was not found.
        /// </summary>
        private String _RS_rssrvpolicy_config = String.Empty;
        
        //For SQL2008
        private String _RS2008_RSPreviewPolicy_config = String.Empty;
        /// <summary>
        /// Filled by the 9.0 package key pass of ProcessRSClientConfigFile.
        /// </summary>
        private String _RS2008_RSReportDesigner_config = String.Empty;
        
	    //For SQL2010
        private String _RS2010_RSReportDesigner_config = String.Empty;
        /// <summary>
        /// Filled by the 10.0 package key pass of ProcessRSClientConfigFile.
        /// </summary>
        private String _RS2010_RSPreviewPolicy_config = String.Empty;
        // to be used for modifying binding redirect entries
        private String _2010_devenv_config = String.Empty;
        /// <summary>
        /// Binding-redirect target files; GetRSClientConfigFiles only looks these up for keys
        /// ending in 10.0 or 11.0, so they stay empty otherwise.
        /// </summary>
        private String _2010_preview_Processing_Service_config = String.Empty;
        private String _2010_RSReportHost_config = String.Empty;
        
        //For SQL2012
        private String _RS2012_RSReportDesigner_config = String.Empty;
        /// <summary>
        /// Filled by the 11.0 package key pass of ProcessRSClientConfigFile.
        /// </summary>
        private String _RS2012_RSPreviewPolicy_config = String.Empty;
        // to be used for modifying binding redirect entries
        private String _2012_devenv_config = String.Empty;
        /// <summary>
        /// Binding-redirect targets for the 11.0 pass, found under the same install folder as the
        /// designer file.
        /// </summary>
        private String _2012_preview_Processing_Service_config = String.Empty;
        private String _2012_RSReportHost_config = String.Empty;        
        //End - DB2 ReportServer

        /// <summary>
        /// Constructor for the program.
        /// </summary>
        public DB2NmpCfg() 
        {

        }

        /// <summary>
        /// Run the program.
        /// </summary>
        private void Run( String[] rgArgs ) 
        {
            // Must run first: it sets the silence flags, opens the log file and fixes the
            // register, level and path settings that every later step reads.
            ProcessArgs( rgArgs );

            // For a non-silent run the GUI suppression set in Main is undone right after parsing,
            // so the rest of the run behaves as it did before start-up.
            if ( ! _bSilentSpecifiedExplictly )
            {
                SetEnvVariable( "COMPLUS_NoGuiFromShim", _NOGUIFROMSHIM);
            }
          
            // These diagnostics only show up with -v, -info or -logfile, since Log otherwise
            // discards them.
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            
            Log( executingAssembly.FullName );
            Log( executingAssembly.CodeBase );

            Log( "Environment: " + Environment.Version);
            Log( "CLR Dir    : " + GetFrameworkDirectory());
            Log( "UserName   : " + Environment.UserName );
            Log( "UserDomain : " + Environment.UserDomainName );
            Log( "Machine    : " + Environment.MachineName );
            Log( "OSVersion  : " + Environment.OSVersion.ToString() );
            Log( "CurrentDir : " + Environment.CurrentDirectory );
            Log( "CommandLine: " + Environment.CommandLine );
            Log( "UserInteractive : " + Environment.UserInteractive );
            Log( "Runtime Dir: " + RuntimeEnvironment.GetRuntimeDirectory() );
            Log( "Runtime Ver: " + RuntimeEnvironment.GetSystemVersion() );

            // The parsed flags are logged so a log file shows which branch each later step took.
            Log( "_bRegister  : " + _bRegister );
            Log( "_bSilentSpecifiedExplictly : " + _bSilentSpecifiedExplictly);
            Log( "_bMigrateV8 : " + _bMigrateV8);
            Log( "_bMigrateIDS : " + _bMigrateIDS );
            Log( "_FPLevel    : " + _FPLevel );
            Log( "_bUninstallAll : " + _bUninstallAll );
            Log( "_bRegisterReportServer  : " + _bRegisterReportServer );
            
            // Where is the  MACHINE.CONFIG files?
            AnalyzeMachine();

            // Where is the SQLLIB?
            if (_bRegister || _bRegisterReportServer)
            {
                // Registering needs the SQLLIB path up front; GetDB2Path ends the program if it
                // cannot find one. Unregister runs can still reach GetDB2Path through
                // IsDefaultCopy.
                GetDB2Path();

                Log( "_DB2Path  : " + _DB2Path );
            }

            // Must follow GetDB2Path: when no -copyname was given and a default copy is recorded,
            // GetDB2CopyName compares the SQLLIB path with each installed copy.
            _bIsDefaultCopy = IsDefaultCopy();

            // Do any class initialization
            DB2NMPCFGDerived.Init(_DB2Path, _FPLevel);

            // These show which machine.config files AnalyzeMachine found; an empty path means that
            // framework is skipped.
            Log( "Framework 1.1 config file : " + _FW11ConfigFile );
            Log( "Framework 2.0 config file : " + _FW20ConfigFile );
            Log( "Framework 4.0 config file : " + _FW40ConfigFile );

            // Info mode never edits anything; otherwise report-server files are handled before the
            // machine.config files.
            if ( ! _bDisplayInfo ) 
            {
                //Start - DB2 ReportServer 
                if (_bReportServerAction)
                {
                    // Report-server exceptions are logged and do not stop the machine.config pass,
                    // though failures routed through ProgramExit, such as a config file that will
                    // not load, still end the process.
                    try
                    {
                        ProcessReportServer(_DB2Path, _FPLevel, _bRegisterReportServer);
                    }
                    catch (Exception ex)
                    {
                        Log("Report Server Exception" + ex.Message);
                    }
                }
                //End - DB2 Reportserver

                if( ( !_bConfig20Only && !_bConfig40Only ) && ( _FW11ConfigFile != String.Empty ) ) 
                {
                    // The 1.1 file is edited only when neither -onlynetf20 nor -onlynetf40 was
                    // given. Each call loads, edits and saves one file on its own, so a failure in
                    // a later file leaves earlier files already saved.
                    ProcessConfigFile( _FW11ConfigFile, _DB2Path, _FPLevel, _bRegister, FrameWorks.FW1);
                }

                if( ( !_bConfig40Only ) && ( _FW20ConfigFile != String.Empty ) ) 
                {
                    // The 2.0 file, skipped only by -onlynetf40.
                    ProcessConfigFile( _FW20ConfigFile, _DB2Path, _FPLevel, _bRegister, FrameWorks.FW2);
                }

                if( ( !_bConfig20Only ) && ( _FW40ConfigFile != String.Empty ) ) 
                {
                    // The 4.0 file, skipped only by -onlynetf20.
                    ProcessConfigFile(_FW40ConfigFile, _DB2Path, _FPLevel, _bRegister, FrameWorks.FW4);
                }

            }
            else 
            {
                // Info mode replaces the edit pass entirely; DisplayInfo only reads files.
                DisplayInfo();
            }

            if (!_bSilentSpecifiedExplictly)
            {
                // Printed only when no ProgramExit occurred and -silent was not given.
                Console.WriteLine("Program completed successfully");
            }
        }


        /// <summary>
        /// Display our provider configuration information
        /// </summary>
        private void DisplayInfo() 
        {

            // Read-only report: lists provider files under the global assembly cache folders, then
            // prints the runtime children and, for 2.0 and 4.0, the DbProviderFactories children
            // of each machine.config AnalyzeMachine found. Exceptions are logged and swallowed.
            Log( "_______________________________________________________" );
            Log( "DisplayInfo()" );
            Log( "_______________________________________________________" );

            try 
            {
                Char separator = Path.DirectorySeparatorChar;

                // The GAC is under the SYSTEMROOT or WINDIR
                String systemroot = GetEnvironmentVariable( "SYSTEMROOT" );
                // When SYSTEMROOT is missing, the Windows folder is derived from the framework
                // install root: everything before the "Microsoft" segment, minus the separator.
                // Example: "X:\W\Microsoft.NET\Framework\" has "Microsoft" at index 5, so
                // Substring(0, 4) gives "X:\W".
                if ( ( systemroot == null ) || ( systemroot == String.Empty ) ) 
                {
                    Log( "Environment variable SYSTEMROOT not set" );
                    if ( _FWInstallRoot != String.Empty ) 
                    {
                        systemroot = _FWInstallRoot.Substring( 0 , _FWInstallRoot.IndexOf("Microsoft") - 1);

                        // A derived directory that does not exist ends the program with
                        // EXIT_UNABLE_TO_LOCATE_WINDIR.
                        if ( ! Directory.Exists( systemroot ) ) 
                        {
                            Log( "Windir of "+ systemroot +" does not exist" );
                            ProgramExit( EXITRC.EXIT_UNABLE_TO_LOCATE_WINDIR );
                        }

                    }
                }
                // If SYSTEMROOT is unset and no install root is known, systemroot is still null or
                // empty here and these paths begin with the separator.
                String gac = systemroot + separator + "Assembly" + separator + "GAC";
                String providerDir = gac + separator + "IBM.Data.DB2";
                String policyDir = gac + separator + "policy.8.1.IBM.data.DB2";

                // The MSIL cache folders are listed separately from the older GAC folders, for
                // both the provider and its policy assembly.
                String gacMsil = systemroot + separator + "Assembly" + separator + "GAC_MSIL" + separator + "IBM.Data.DB2";
                String policyMsilDir = systemroot + separator + "Assembly" + separator + "GAC_MSIL" + separator + "policy.9.1.IBM.data.DB2";

                //  Display info about the GAC
                DisplayDirectory( providerDir );
                // DisplayDirectory skips folders that do not exist without logging, so missing
                // cache entries simply produce no output.
                DisplayDirectory( policyDir );
                DisplayDirectory( gacMsil );
                DisplayDirectory( policyMsilDir );


                //  Display info abot the Framework v1.1
                if ( _FW11ConfigFile != String.Empty ) 
                {
                    Log("");
                    Log("Examiningg - " + _FW11ConfigFile );
                    // Only the direct children of runtime are printed, each split one tag per line
                    // by Log's XML mode.
                    String nodePath = "/configuration/runtime/*";

                    // LoadMachineConfig ends the program on a load failure rather than throwing
                    // into the catch below.
                    XmlDocument configDoc = LoadMachineConfig( _FW11ConfigFile );
                    XmlNodeList runtimeNodeList = configDoc.SelectNodes( nodePath );
                    foreach (XmlNode runtimeNodeListItem in runtimeNodeList) 
                        Log( runtimeNodeListItem.OuterXml, true);
                }

                // Display info about the Framework v2.0
                if ( _FW20ConfigFile != String.Empty ) 
                {
                    Log("");
                    Log("Examing - " + _FW20ConfigFile );
                    String nodePath = "/configuration/runtime/*";

                    XmlDocument configDoc = LoadMachineConfig( _FW20ConfigFile );
                    XmlNodeList runtimeNodeList = configDoc.SelectNodes( nodePath );
                    foreach (XmlNode runtimeNodeListItem in runtimeNodeList) 
                        Log( runtimeNodeListItem.OuterXml, true);

                    //
                    //  Also display information about any provider factories (from .NET Data Provider).
                    Log("Checking Provider Factory Support: ");
                    // Factory entries are listed only for the 2.0 and 4.0 files; the 1.1 file's
                    // DbProviderFactories section is not shown.
                    String factoryPath = "/configuration/system.data/DbProviderFactories/*";
                    XmlNodeList dbProviderFactoriesList = configDoc.SelectNodes( factoryPath );

                    foreach (XmlNode dbProviderFactoriesListItem in dbProviderFactoriesList) 
                        Log( dbProviderFactoriesListItem.OuterXml, true);
                }

                // Display info about the Framework v4.0
                if ( _FW40ConfigFile != String.Empty ) 
                {
                    Log("");
                    Log("Examing - " + _FW40ConfigFile );
                    String nodePath = "/configuration/runtime/*";

                    // Same dump as for 2.0, against the 4.0 file.
                    XmlDocument configDoc = LoadMachineConfig( _FW40ConfigFile );
                    XmlNodeList runtimeNodeList = configDoc.SelectNodes( nodePath );
                    foreach (XmlNode runtimeNodeListItem in runtimeNodeList) 
                        Log( runtimeNodeListItem.OuterXml, true);
                    
                    //
                    //  Also display information about any provider factories (from .NET Data Provider).
                    Log("Checking Provider Factory Support: ");
                    String factoryPath = "/configuration/system.data/DbProviderFactories/*";
                    XmlNodeList dbProviderFactoriesList = configDoc.SelectNodes( factoryPath );

                    foreach (XmlNode dbProviderFactoriesListItem in dbProviderFactoriesList) 
                        Log( dbProviderFactoriesListItem.OuterXml, true);

                }

            }
            catch ( Exception ex ) 
            {
                // Catches errors such as a failed Substring or a directory that cannot be read;
                // XML load and Windows folder failures have already ended the program before
                // reaching here.
                Log( ex.ToString() );
            }
        }


        /// <summary>
        /// Display files in a directory via recursion.
        /// </summary>
        /// <param name="dir">Target Directory</param>
        private void DisplayDirectory( String dir )
        {
            // Missing directories produce no output, which also stops the recursion for them.
            if ( !Directory.Exists( dir ) ) return;

            Log( "Directory: " + dir );

            DirectoryInfo dirInfo = new DirectoryInfo(dir);

            if ( dirInfo.Exists ) 
            {
                // Files of a directory are logged before its subdirectories are visited, giving a
                // depth-first listing. An access error in any directory propagates to
                // DisplayInfo's catch and stops the whole listing.
                FileInfo[] fileInfo = dirInfo.GetFiles();
                foreach ( FileInfo itemInfo in fileInfo ) 
                    Log( itemInfo.FullName );

                DirectoryInfo[] dirInfos = dirInfo.GetDirectories();
                foreach ( DirectoryInfo subDirInfo in dirInfos ) 
                    DisplayDirectory ( subDirInfo.FullName );
            }
        }

        /// <summary>
        /// Determine the paths to the MACHINE.CONFIG files.
        /// </summary>
        private void AnalyzeMachine() 
        {
            // Version 1.1
            //  MACHINE.CONFIG can be found at either of these:
            //      %SYSTEMROOT%\Microsoft.NET\Framework\v1.1.4322\Config
            //      %SYSTEMROOT%\Microsoft.NET\Framework64\v1.1.4322\Config - NOT SUPPORTED
            const string FW11KeyName         = "SOFTWARE\\MICROSOFT\\.NETFRAMEWORK";
            // Only the presence of these Policy keys is tested; the config file paths themselves
            // come from InstallRoot plus a fixed version folder name.
            const string FW11SubKeyPolicy11  = "SOFTWARE\\MICROSOFT\\.NETFRAMEWORK\\POLICY\\v1.1";
            
            // Version 2.0
            //      %SYSTEMROOT%\Microsoft.NET\Framework\v2.0.50727\CONFIG
            //      %SYSTEMROOT%\Microsoft.NET\Framework64\v2.0.50727\CONFIG
            const string FW20SubKeyPolicy20  = "SOFTWARE\\MICROSOFT\\.NETFRAMEWORK\\POLICY\\v2.0";
            
            //Version 4.0
            //      %SYSTEMROOT%\Microsoft.NET\Framework\v4.0.30319\CONFIG
            //      %SYSTEMROOT%\Microsoft.NET\Framework64\v4.0.30319\CONFIG
            const string FW40SubKeyPolicy40  = "SOFTWARE\\MICROSOFT\\.NETFRAMEWORK\\POLICY\\v4.0";
            

            // Get the installation root
            RegistryKey rkLocalMachine = Registry.LocalMachine;
            // RegistryOpenSubKey returns null when the key is missing and ends the program on any
            // registry error.
            RegistryKey rkNetFrameWorkKey = null;
            rkNetFrameWorkKey = RegistryOpenSubKey( rkLocalMachine, FW11KeyName );
            if (rkNetFrameWorkKey != null) 
            {
                //  %SYSTEMROOT%\Microsoft.NET\Framework\v1.1.4322
                //  %SYSTEMROOT%\Microsoft.NET\Framework64\v1.1.4322
                String fwInstallLoc = RegistryGetValue( rkNetFrameWorkKey, "InstallRoot" );

                //  Found it - is that where the directory really exists?
                DirectoryInfo di = new DirectoryInfo(fwInstallLoc);

                // InstallRoot is kept only when that directory exists. Otherwise _FWInstallRoot
                // stays empty and the candidate paths built below are relative, resolved against
                // the current directory.
                if ( di.Exists ) 
                {
                    _FWInstallRoot = fwInstallLoc;
                    // A separator is appended when missing so the version folder can be
                    // concatenated directly. Example: "X:\W\Microsoft.NET\Framework" becomes
                    // "X:\W\Microsoft.NET\Framework\".
                    string trimmedInstallRoot = _FWInstallRoot.Trim();
                    if ( ! trimmedInstallRoot.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
                    {
                        _FWInstallRoot = _FWInstallRoot + Path.DirectorySeparatorChar;
                    }                   
                }
            } 
            else 
            {
                // couldn't even find the %SYSTEMROOT%\Microsoft.NET\Framework\NetFrameWorkKey
                // so, no sense in continuiting
                return;
            }


            // Version 1.1  - Does this version even exist (use %SYSTEMROOT%\..WINDIR) 
            rkNetFrameWorkKey = RegistryOpenSubKey( rkLocalMachine, FW11SubKeyPolicy11 );
            // Framework 1.1 counts as installed when the Policy\v1.1 key exists; the
            // machine.config file must also exist for _FW11ConfigFile to be set.
            if ( rkNetFrameWorkKey != null )
            {
                Log( "Registry says Framework v1.1 is installed");

                // Example: root "X:\F\" gives "X:\F\v1.1.4322\CONFIG\machine.config".
                string fw11Provider = _FWInstallRoot + "v1.1.4322" + Path.DirectorySeparatorChar + "CONFIG" + 
                    Path.DirectorySeparatorChar + "machine.config" ;

                if ( File.Exists( fw11Provider ) ) 
                {
                    _FW11ConfigFile = fw11Provider ;
                } 
                else 
                {
                    // A present key with a missing file is only logged; the framework is then
                    // skipped.
                    Log( "File does not exist: " + fw11Provider );
                }
            }

            // Version 2.0
            rkNetFrameWorkKey = RegistryOpenSubKey( rkLocalMachine, FW20SubKeyPolicy20 );
            // Same two-step test for 2.0, using the v2.0.50727 folder.
            if ( rkNetFrameWorkKey != null )
            {
                Log( "Registry says Framework v2.0 is installed");

                string fw20Provider = _FWInstallRoot + "v2.0.50727" + Path.DirectorySeparatorChar + "CONFIG" + 
                                                Path.DirectorySeparatorChar + "machine.config" ;

                if ( File.Exists( fw20Provider ) ) 
                {
                    _FW20ConfigFile = fw20Provider ;
                } 
                else 
                {
                    Log( "File does not exist: " + fw20Provider );
                }
            }

            // Version 4.0
            rkNetFrameWorkKey = RegistryOpenSubKey(rkLocalMachine, FW40SubKeyPolicy40);
            // Same two-step test for 4.0, using the v4.0.30319 folder.
            if ( rkNetFrameWorkKey != null )
            {
                Log("Registry says Framework v4.0 is installed");

                string fw40Provider = _FWInstallRoot + "v4.0.30319" + Path.DirectorySeparatorChar + "CONFIG" + Path.DirectorySeparatorChar + "machine.config";

                if ( File.Exists(fw40Provider) ) 
                {
                    _FW40ConfigFile = fw40Provider ;
                } 
                else 
                {
                    Log("File does not exist: " + fw40Provider);
                }
            }
        }

        /// <summary>
        /// Wrapper for safe registry subkey opening.
        /// </summary>
        private RegistryKey RegistryOpenSubKey(RegistryKey rootkey, string subkey)
        {
            RegistryKey targetKey = null;

            try 
            {
                // OpenSubKey opens the key read-only and returns null for a missing key, so
                // callers see null only in that case; any exception ends the program below.
                targetKey = rootkey.OpenSubKey(subkey);
            }
            catch (System.Security.SecurityException e)
            {
                Log( e.ToString() );
                // A permissions failure ends the program with REGISTRY_SECURITY_EXCEPTION instead
                // of returning to the caller.
                ProgramExit( EXITRC.REGISTRY_SECURITY_EXCEPTION );
            }
            catch ( Exception e )
            {
                Log( e.ToString() );
                ProgramExit( EXITRC.REGISTRY_UNABLE_TO_OPEN_SUBKEY );
            }

            return targetKey;
        }

        /// <summary>
        /// Wrapper for safe registry value retrieval.
        /// </summary>
        private String RegistryGetValue(RegistryKey key, String value)
        {
            // A null key yields the empty string; a missing value yields null, because GetValue
            // returns null and the cast keeps it.
            string installRoot = String.Empty;

            if ( key != null ) 
            {
                try 
                {
                    // A value stored as a non-string type makes this cast throw, which lands in
                    // the generic catch and ends the program with REGISTRY_UNABLE_TO_GET_VALUE.
                    installRoot = (String)key.GetValue( value );
                }
                catch (System.Security.SecurityException e)
                {
                    Log( e.ToString() );
                    ProgramExit( EXITRC.REGISTRY_SECURITY_EXCEPTION );
                }
                catch ( Exception e ) 
                {
                    Log( e.ToString() );
                    ProgramExit( EXITRC.REGISTRY_UNABLE_TO_GET_VALUE );
                }
            }

            return installRoot;
        }

        /// <summary>
        /// Wrapper for setting an environment variable.
        /// </summary>
        private static void SetEnvVariable(string name, string value)
        {
            // The Win32 call's result is not checked, so a failure to set the variable passes
            // without notice.
            SetEnvironmentVariable(name, value);
        }


        /// <summary>
        /// Test for the machine.config file, load the file, and call methods for actual file modification.
        /// </summary>
        /// <param name="configFile">The file to process (MACHINE.CONFIG)</param>
        /// <param name="db2Path">The SQLLIB location</param>
        /// <param name="provLevel">The level to process as</param>
        /// <param name="bRegister">True to register, false to unregister</param>
        private void ProcessConfigFile(String configFile, String db2Path, String provLevel, Boolean bRegister, FrameWorks iFWVersion) 
        {
            // Load, edit in memory, then save: the register or unregister pass over runtime
            // bindings runs first, then the DbProviderFactories pass, then, on unregister, the
            // ASP.NET provider cleanup, and the file is written once at the end.
            Log( "_______________________________________________________" );
            Log( "ProcessConfigFile" );
            Log( "   configFile = " + configFile );
            Log( "   db2Path    = " + db2Path );
            Log( "   provLevel  = " + provLevel );
            Log( "   bRegister  = " + bRegister );
            Log( "   iFWVersion = " + iFWVersion );
            Log( "_______________________________________________________" );

            // An empty path, meaning the framework was not found, does nothing beyond the log
            // lines above.
            if ( ( configFile == null ) || ( configFile == String.Empty ) ) 
                return;

            //
            // Load the file
            //
            XmlDocument machineConfig = LoadMachineConfig( configFile );

            //
            //  If we are to register, test to see if we have to add (if we don't already have
            //  the assembly binding).  If we are unregistering, remove any matching assembly bindings.
            if (bRegister && iFWVersion >= FrameWorks.FW1)
            {
                // Registration needs a framework at or above FW1; for a lower value nothing is
                // added to the bindings.
                AddProviderToMachineConfig(machineConfig, db2Path, provLevel, iFWVersion);
            }
            else 
            {
                if ( !bRegister )
                {
                    // Unregistration runs for any framework value.
                    RemoveProviderFromMachineConfig( machineConfig, provLevel, iFWVersion);
                }
            }

            // The factory and ASP steps are skipped only for FrameWorks.Invalid and anything at or
            // below it.
            if ( iFWVersion > FrameWorks.Invalid ) 
            {
                //
                //  Do the DbProviderFactories supporting.
                SupportFactoryInMachineConfig( machineConfig, provLevel, bRegister, iFWVersion);

                //
                // Configure ASP settings
                if( bRegister == false ) 
                {
                    // Inside this branch bRegister is false, so the argument is always false and
                    // only the removal side of ConfigureASPProviderInMachineConfig runs.
                    ConfigureASPProviderInMachineConfig(machineConfig, bRegister && !_bUninstallAll);
                }

            }


            //
            //  Persist it.
            if( _bSave ) 
            { 
                // With -nosave this block is skipped and every edit above is lost when the
                // document goes out of scope.
                Log( "Saving " + configFile );

                try 
                {
                    // Overwrites the file in place. A write failure ends the program with
                    // EXIT_UNABLE_TO_SAVE_MACHINE_CONFIG, so frameworks after this one are not
                    // processed.
                    machineConfig.Save( configFile );
                } 
                catch ( Exception ex ) 
                {
                    Log( ex.ToString() );
                    ProgramExit( EXITRC.EXIT_UNABLE_TO_SAVE_MACHINE_CONFIG );
                }
            }
        }

        ///         
        /// Method to Add/Remove the ASP configuration for database ASP extensions support.  This does not make the config file ASP extension enabled
        /// it only creates the configuration entries for the ASP extensions.     
        ///  
        private void ConfigureASPProviderInMachineConfig(XmlDocument configDoc, Boolean register)
        {
            char separator = Path.DirectorySeparatorChar;
            
            // Works on the first system.web under the root, then on six section elements inside
            // it, and hands each section to ConfigureEachProviderEntry; with register false,
            // sections that do not exist are left alone.
            XmlElement root = configDoc.DocumentElement;

            Log("The document root element is " + root.Name );

            // resolves to <configuration><system.web/></configuration>     
            XmlElement systemWebElem = null;      

            // Matched by qualified Name, case-insensitively after trimming; the first match wins.
            XmlNodeList systemWebNodes = root.ChildNodes;
            for ( int i = 0; i < systemWebNodes.Count; i++ )
            {
                XmlElement elem = systemWebNodes[i] as XmlElement;

                if ( elem != null )
                {
                    Log("Root child element: " + elem.Name );
                    
                    if (elem.Name.Trim().ToLowerInvariant() == "system.web") 
                    {
                        systemWebElem = elem;
                        break;
                    }
                }
            }

            // On removal a missing system.web is not created, and there is nothing to remove from
            // it.
            if ((systemWebElem == null) && register )
            {                
                // Only reached when registering. The new element takes the root's namespace so it
                // serializes without an xmlns override.
                Log("Unable to locate runtime element. Creating one.");
		        systemWebElem = configDoc.CreateElement("system.web", root.NamespaceURI);
                root.AppendChild(systemWebElem);
            }
            // Unregistering with no system.web leaves nothing to clean.
            if (systemWebElem == null)
                return;
                       
            XmlElement membershipElem = null;
            XmlElement profileElem = null;
            XmlElement webPartsElem = null;
            XmlElement personalizationElem = null;
            XmlElement roleManagerElem = null;
            XmlElement siteMapElem = null;
            XmlElement healthMonitoringElem = null;
            XmlNodeList systemWebElemList = systemWebElem.ChildNodes;

            
            // There is no break, so if a section name occurs twice the last occurrence is kept in
            // the variable and only that one is cleaned or filled.
            for (int j = 0; j < systemWebElemList.Count; j++ )
            {
                XmlElement elem = systemWebElemList[j] as XmlElement;

                if ( elem != null )
                {
                    String elemName = elem.LocalName.Trim().ToLowerInvariant();
                    
                    if (elemName == "membership") 
                    {
                        membershipElem = elem;
                    }
                    else if (elemName == "profile") 
                    {
                        profileElem = elem;
                    }
                    else if (elemName == "webparts")
                    {
                        webPartsElem = elem;
                    }
                    else if (elemName == "rolemanager")
                    {
                        roleManagerElem = elem;
                    }
                    else if (elemName == "sitemap")
                    {
                        siteMapElem = elem;
                    }
                    else if (elemName == "healthmonitoring")
                    {
                        healthMonitoringElem = elem;
                    }                
                }            
            }

            // webParts is only created when registering; personalization is looked for only inside
            // an existing webParts.
            if (webPartsElem == null)
            {                
                if (register)
                {                    
                    webPartsElem = configDoc.CreateElement("webParts", systemWebElem.NamespaceURI);
                    systemWebElem.AppendChild(webPartsElem);
                }
            }
            else
            {
                // within webParts element, find the personalization element.
                XmlNodeList webPartsElemList = webPartsElem.ChildNodes;
                // The first personalization child of webParts wins.
                for (int k = 0; k < webPartsElemList.Count; k++)
                {
                    XmlElement elem = webPartsElemList[k] as XmlElement;

                    if ( elem != null )
                    {   
                        if(elem.LocalName.Trim().ToLowerInvariant() == "personalization") 
                        {
                            personalizationElem = elem;
                            break;
                        }                
                    }            
                }
                
            }
                   
            // On register every missing section is created empty, in system.web's namespace, so
            // each can receive a providers list afterwards.
            if (register)
            {
                if (membershipElem == null)
                {                
                    membershipElem = configDoc.CreateElement("membership", systemWebElem.NamespaceURI);
                    systemWebElem.AppendChild(membershipElem);
                }

                if (profileElem == null)
                {                
                    profileElem = configDoc.CreateElement("profile", systemWebElem.NamespaceURI);
                    systemWebElem.AppendChild(profileElem);
                }

                if (personalizationElem == null)
                {                
                    // webPartsElem is non-null here: it was either found or created above.
                    personalizationElem = configDoc.CreateElement("personalization", webPartsElem.NamespaceURI);
                    webPartsElem.AppendChild(personalizationElem);
                }

                if (roleManagerElem == null)
                {                
                    roleManagerElem = configDoc.CreateElement("roleManager", systemWebElem.NamespaceURI);
                    systemWebElem.AppendChild(roleManagerElem);
                }
               
                if (siteMapElem == null)
                {                
                    siteMapElem = configDoc.CreateElement("siteMap", systemWebElem.NamespaceURI);
                    systemWebElem.AppendChild(siteMapElem);
                }
                
                if (healthMonitoringElem == null)
                {                
                    healthMonitoringElem = configDoc.CreateElement("healthMonitoring", systemWebElem.NamespaceURI);
                    systemWebElem.AppendChild(healthMonitoringElem);
                }
            }            

            // Each call first removes old entries whose type names the ASP assembly, then either
            // adds one fresh add element or prunes emptied containers. Personalization goes
            // through the five-argument overload so its webParts parent can be pruned too.
            ConfigureEachProviderEntry(configDoc, systemWebElem, membershipElem, register);
            ConfigureEachProviderEntry(configDoc, systemWebElem, profileElem, register);
            ConfigureEachProviderEntry(configDoc, systemWebElem, webPartsElem, personalizationElem, register);
            ConfigureEachProviderEntry(configDoc, systemWebElem, roleManagerElem, register);
            ConfigureEachProviderEntry(configDoc, systemWebElem, siteMapElem, register);
            ConfigureEachProviderEntry(configDoc, systemWebElem, healthMonitoringElem, register);
            
        }

        /// <summary>
        /// webPartsElem is non-null only for the personalization section, which sits one level
        /// deeper; it decides which parent gets pruned on unregister.
        /// </summary>
        private void ConfigureEachProviderEntry(XmlDocument configDoc, XmlElement systemWebElem, XmlElement webPartsElem, XmlElement aspProviderTypeEntry, Boolean register)
        {
            // A section that was missing during an unregister arrives as null and is skipped.
            if (aspProviderTypeEntry == null)
                return;

            // The lowercase local name selects the attribute set for the add element built below.
            String aspProvTypeName = aspProviderTypeEntry.LocalName.Trim().ToLowerInvariant();
            // {0} is replaced by the provider class name, for example DB2RoleProvider, to form the
            // assembly-qualified type string.
            String fmtAspProvType = "IBM.Data.DB2.ASP.{0}, IBM.Data.DB2.ASP, Version= 9.5.2.2, Culture=neutral, PublicKeyToken=7c307b91aa13d208";

            // resolves to <configuration><system.web><membership or profile/rolemananger/sitemap/healtmonitoring><providers></providers></membership or profile/rolemanager</system.web></configuration>          
            XmlElement providers = null;
            
            // Only the first providers child of the section is used.
            XmlNodeList aspProvTypeChildElems = aspProviderTypeEntry.ChildNodes;
            for (int i = 0; i < aspProvTypeChildElems.Count; i++ )
            {
                XmlElement elem = aspProvTypeChildElems[i] as XmlElement;

                if ( elem != null )
                {
                    if (elem.LocalName.Trim().ToLowerInvariant() == "providers")
                    {
                        providers = elem;
                        break;
                    }
                }
            }
            
            // A providers element is created only when registering; on unregister a section
            // without one has nothing to clean.
            if ((providers == null) && register)
            {                
                providers = configDoc.CreateElement("providers", aspProviderTypeEntry.NamespaceURI);
                aspProviderTypeEntry.AppendChild(providers);
            }
            if (providers == null)
                return;
  
            // delete existing entries.
            XmlNodeList providerList = providers.ChildNodes;
            // This goes backward while removing, so no sibling moves past the index.
            for ( int i = providerList.Count - 1; i >= 0; i-- )
            {
                // Any element whose type attribute contains the ASP assembly name is removed,
                // whichever provider class it names, so re-registering replaces the entry rather
                // than duplicating it.
                XmlElement elem = providerList[i] as XmlElement;

                if ( elem != null )
                {
                    // An element without a type attribute (clear, remove) reads as "".
                    if (elem.GetAttribute("type").IndexOf("IBM.Data.DB2.ASP") != -1) {
                        providers.RemoveChild(elem);
                    }
                }
            }
            
            // add entries.
            if (register)
            {
                // One add element per section, in the providers element's namespace; every
                // section's entry points at the same connection string name.
                XmlElement add = configDoc.CreateElement("add", providers.NamespaceURI);
                
                // Attributes differ by section: membership gets the password policy settings,
                // personalization reuses the profile provider's name and type, and siteMap has no
                // applicationName.
                if (aspProvTypeName == "membership" )
                {                    
                    add.SetAttribute("name", "myDB2MembershipProvider" );                                                            
                    add.SetAttribute("type", String.Format(fmtAspProvType, "DB2MembershipProvider") );
                    add.SetAttribute("connectionStringName", "db2_connection_string" );
                    add.SetAttribute("enablePasswordRetrieval", "false" );
                    add.SetAttribute("enablePasswordReset", "true" );
                    add.SetAttribute("requiresQuestionAndAnswer", "true" );
                    add.SetAttribute("applicationName", "myApp" );
                    add.SetAttribute("requiresUniqueEmail", "false" );
                    add.SetAttribute("passwordFormat", "Hashed" );
                    add.SetAttribute("maxInvalidPasswordAttempts", "5" );
                    add.SetAttribute("minRequiredPasswordLength", "7" );
                    add.SetAttribute("minRequiredNonalphanumericCharacters", "1" );
                    add.SetAttribute("passwordAttemptWindow", "10" );
                    add.SetAttribute("passwordStrengthRegularExpression", "" );
                }
                else if ( aspProvTypeName == "profile" )
                {                    
                    add.SetAttribute("name", "myDB2ProfileProvider" );                                                            
                    add.SetAttribute("type", String.Format(fmtAspProvType, "DB2ProfileProvider") );
                    add.SetAttribute("connectionStringName", "db2_connection_string" );
                    add.SetAttribute("applicationName", "myApp");                    
                }
                else if ( aspProvTypeName == "personalization" )
                {                    
                    add.SetAttribute("name", "myDB2ProfileProvider" );                                                            
                    add.SetAttribute("type", String.Format(fmtAspProvType, "DB2ProfileProvider") );
                    add.SetAttribute("connectionStringName", "db2_connection_string" );
                    add.SetAttribute("applicationName", "myApp");                    
                }
                else if (aspProvTypeName == "rolemanager" )
                {                    
                    add.SetAttribute("name", "myDB2RoleProvider" );                                                            
                    add.SetAttribute("type", String.Format(fmtAspProvType, "DB2RoleProvider") );
                    add.SetAttribute("connectionStringName", "db2_connection_string" );
                    add.SetAttribute("applicationName", "myApp");                    
                }
                else if (aspProvTypeName == "sitemap" )
                {                    
                    add.SetAttribute("name", "myDB2SiteMapProvider" );                                                            
                    add.SetAttribute("type", String.Format(fmtAspProvType, "DB2SiteMapProvider") );
                    add.SetAttribute("connectionStringName", "db2_connection_string" );                    
                }
                else if (aspProvTypeName == "healthmonitoring" )
                {                    
                    add.SetAttribute("name", "myDB2WebEventProvider" );                                                            
                    add.SetAttribute("type", String.Format(fmtAspProvType, "DB2WebEventProvider") );
                    add.SetAttribute("connectionStringName", "db2_connection_string" );
                    add.SetAttribute("applicationName", "myApp");
                }
		        // Appended after any entries that were not removed, so existing unrelated
		        // providers keep their order ahead of it.
		        providers.AppendChild(add);
            }
            else // unregister
            {
                // if there are no child nodes, remove the empty providers node
                if (providers.ChildNodes.Count == 0)
                {
                    // Comment nodes or remaining third-party providers still count as children and
                    // keep the element.
                    aspProviderTypeEntry.RemoveChild(providers);
                }

                // for webpart-personalization do the clean-up accordingly
                if (webPartsElem == null)
                {
                    // if providers has no children & aspProviderTypeEntry(membership/roleprovider/sitemap etc) has no children
                    // remove auto-generated aspProviderEntries directly (membership, profile, rolemanager etc).
                    if (aspProviderTypeEntry.ChildNodes.Count == 0)
                    {
                        // Only a section left completely empty is removed, so other content placed
                        // in it survives.
                        systemWebElem.RemoveChild(aspProviderTypeEntry);                        
                    }
                }
                else
                {
                    // for personlization we need to clean up the parent node webparts as well. 
                    // Nodes will look like webparts (parent) -> personalization -> providers/other nodes. 
                    // Remove provdiers node and personalization node. 
                    // check if personalization is empty and remove it.

                    if (aspProviderTypeEntry.ChildNodes.Count == 0)
                    {
                        // For personalization the chain is pruned bottom-up: providers, then
                        // personalization, then webParts, each only when it has no children left.
                        webPartsElem.RemoveChild(aspProviderTypeEntry);                        
                    }

                    // if webParts is empty remove it too.
                    if (webPartsElem.ChildNodes.Count == 0)
                    {
                        // webParts goes only when nothing else remains inside it.
                        systemWebElem.RemoveChild(webPartsElem);                        
                    }
                }               
                
            } 

        }
            
       
        ///
        /// overload for other elements not falling under webparts.personalization section
        /// 
        private void ConfigureEachProviderEntry(XmlDocument configDoc, XmlElement systemWebElem, XmlElement aspProviderTypeEntry, Boolean register)
        {
            // Sections outside webParts have no extra parent, so null selects the system.web
            // pruning branch.
            ConfigureEachProviderEntry( configDoc, systemWebElem, null, aspProviderTypeEntry, register);
        }

        /// <summary>
        /// Modify the assembly binding redirect(s) to include DB2.
        /// </summary>
        /// <param name="configDoc">The XML representing the final machine.config</param>
        /// <param name="db2Path">The target SQLLIB</param>
        /// <param name="provLevel">The target level</param>
        private void AddProviderToMachineConfig( XmlDocument configDoc, String db2Path, String provLevel, FrameWorks iFWVersion) 
        {
            // Makes sure each assemblyBinding in <runtime> has the generic and specific DB2 and
            // Prireria dependentAssembly entries. If there is no binding without appliesTo, a new
            // one is added for the current framework.
            XmlElement root = configDoc.DocumentElement;

            // Ensures each assemblyBinding under runtime holds up-to-date generic and specific DB2
            // and Prireria dependentAssembly entries, then adds a fresh unscoped assemblyBinding
            // when none existed.
            Log("The document root element is " + root.Name );

            // resolves to <configuration><runtime/></configuration>
            XmlElement runTimeElem = null;      

            // The runtime element is found by qualified Name, so a prefixed runtime would not
            // match and a new one would be appended.
            XmlNodeList runtimeNodes = root.ChildNodes;
            for ( int i = 0; i < runtimeNodes.Count; i++ )
            {
                XmlElement elem = runtimeNodes[i] as XmlElement;

                if ( elem != null )
                {
                    Log("Root child element: " + elem.Name );
                    
                    if (elem.Name.Trim().ToLowerInvariant() == "runtime") 
                    {
                        runTimeElem = elem;
                        break;
                    }
                }
            }

            if (runTimeElem == null)
            {                
                // Created in the root's namespace when absent, so the rest of the method always
                // has a runtime element to work in.
                Log("Unable to locate runtime element. Creating one.");
		        runTimeElem = configDoc.CreateElement("runtime", root.NamespaceURI);
                root.AppendChild(runTimeElem);
            }

            // Set when an assemblyBinding without appliesTo already exists
            Boolean bAssemblyBindingExisted = false;

            // Start and end are indexes into DB2_RED_VERSIONS; generic redirects go from each
            // index in [start, end) to the version at end.
            int iFX_GenericRedirectStart = -1;
            int iFX_GenericRedirectEnd = -1;
            // Framework of the assemblyBinding currently examined; Invalid means its appliesTo is
            // not recognised, so nothing new is created inside it.
            FrameWorks iFWVersionLocal = FrameWorks.Invalid;

            //  Generic Redirect start - 
            //      if the v8 providers are migrated, start with the oldest version,
            //      otherwise skip the two oldest versions
            if (_bMigrateV8) 
            {
                iFX_GenericRedirectStart = 0;
            } 
            else 
            {
                iFX_GenericRedirectStart = 2;
            }
           
            XmlNodeList runTimeList = runTimeElem.ChildNodes;
            // Each direct child of runtime is examined; comment and text nodes become null and are
            // skipped after the end index is reset.
            for ( int i = 0; i < runTimeList.Count; i++ )
            { 
                XmlElement elem = runTimeList[i] as XmlElement;

                //  Generic Redirect end - depends on the framework being configured
                if ((iFWVersion == FrameWorks.FW1)) 
                {
                    iFX_GenericRedirectEnd = 2;
                }   
                else if ((iFWVersion == FrameWorks.FW2)) 
                {
                    iFX_GenericRedirectEnd = 3;
                }
                else if ((iFWVersion == FrameWorks.FW4)) 
                {
                    iFX_GenericRedirectEnd = 4;
                }
                else 
                {
                    iFX_GenericRedirectEnd = -1;
                }

                if( elem != null )
                {
                    if ( elem.LocalName.Trim().ToLowerInvariant() == "assemblybinding" ) 
                    {
                        // <assemblyBinding>
                        String xmlns = GetAttributeNonCaseSensitive( elem , "xmlns" );
                        // GetAttributeNonCaseSensitive returns "" for a missing attribute, so a
                        // binding without appliesTo takes the empty-string branch below.
                        String appliesTo = GetAttributeNonCaseSensitive( elem , "appliesTo" );

                        Log("Found assemblyBinding xmlns=" + xmlns + " appliesTo=" + appliesTo );

                        iFWVersionLocal = FrameWorks.Invalid;
                        // Bindings scoped to 1.1 are left untouched.
                        if ( appliesTo.StartsWith( "v1.1") ) 
                        {
                            continue;
                        }

                        // Example: appliesTo="v3.5" is treated like the 2.0 runtime, giving end
                        // index 3 and specific entries built from the FW2 slots.
                        if ( ( appliesTo.StartsWith( "v2.0" ) ) || ( appliesTo.StartsWith("v3.5") ) )
                        {
                            iFX_GenericRedirectEnd = 3;
                            iFWVersionLocal = FrameWorks.FW2;
                        } 
                        else if ( appliesTo.StartsWith( "v4.0" ) )
                        {
                            iFX_GenericRedirectEnd = 4;
                            iFWVersionLocal = FrameWorks.FW4;
                        } 
                        else if ( appliesTo == String.Empty ) 
                        {
                            // An unscoped binding serves the framework whose file is being edited;
                            // a value below FW1 leaves it Invalid.
                            if ( iFWVersion >= FrameWorks.FW1 )
                            {
                                iFWVersionLocal = iFWVersion;
                            }

                            // Drops an empty appliesTo attribute if one was written, and records
                            // that an unscoped binding exists so no new one is added at the end.
                            elem.RemoveAttribute("appliesTo");
                            bAssemblyBindingExisted = true;
                        }
                        else 
                        {                                
                            // The framework stays Invalid: existing generic entries are still
                            // refreshed for the default copy, but existing specific entries are
                            // not refreshed and nothing new is created in this binding.
                            Log("Warning: Unrecognized assemblyBinding appliesTo=" + appliesTo );                    
                        }

                        // ChildNodes includes comments; those become null in the loop below
                        // through the XmlElement cast and are skipped.
                        XmlNodeList dependentAssemblyList = elem.ChildNodes; 
                        int assemblyCount;
                        if ( ( dependentAssemblyList == null )
                             || ( dependentAssemblyList.Count == 0 ) )
                        {
                            assemblyCount = 0;      // nothing to test
                            Log("There are no dependentAssembly.");
                        }
                        else 
                        {
                            assemblyCount = dependentAssemblyList.Count;
                            Log("There are " + assemblyCount + " existing dependentAssembly nodes"); 
                        }

                        // Flags indicating the existence of redirections                       
                        Boolean bRedirectExistsDb2 = false;
                        Boolean bRedirectExistsIfx = false;
                        Boolean bSpecExistsDb2 = false;
                        Boolean bSpecExistsIfx = false;
                    
                        // process ALL dependent assemblies
                        for (int j = 0; j < assemblyCount; j++) 
                        {
                            XmlElement depAssembly = dependentAssemblyList[j] as XmlElement;

                            if ( depAssembly != null ) 
                            {               
                                // The name of the first assemblyIdentity child, or "" when there
                                // is none.
                                String depAssmIdentity = GetDependentAssemblyIdentity( depAssembly );

                                if ( String.Compare( depAssmIdentity, DB2NMPCFGConstants.DB2_GEN_NAME, true ) == 0 )
                                {
                                    bRedirectExistsDb2 = true;
                                    Log("Found existing dependentAssembly for our generic provider");

                                    //  Apply for default copy only
                                    if ( _bIsDefaultCopy )                        
                                    {
                                        // Refreshes identity and redirects in place. It passes the
                                        // framework of the file being edited, not iFWVersionLocal,
                                        // so the redirect style follows the file.
                                        PopulateDependentAssemblyGeneric ( 
                                            configDoc, depAssembly, DB2NMPCFGConstants.DB2_GEN_NAME, iFX_GenericRedirectStart, iFX_GenericRedirectEnd, iFWVersion );
                                    }
                                }
                                else if ( String.Compare( depAssmIdentity, DB2NMPCFGConstants.IFX_GEN_NAME, true ) == 0 ) 
                                {
                                    bRedirectExistsIfx = true;
                                    Log("Found existing dependentAssembly for our generic provider");

                                    //  Apply for default copy only
                                    if ( _bIsDefaultCopy )                        
                                    {                        
                                        // Prireria generic redirects always start at index 2,
                                        // whatever -migratev8 says.
                                        PopulateDependentAssemblyGeneric ( 
                                            configDoc, depAssembly, DB2NMPCFGConstants.IFX_GEN_NAME, 2, iFX_GenericRedirectEnd, iFWVersion );
                                    }
                                }

                                else if ( ( String.Compare( depAssmIdentity, DB2NMPCFGDerived.DB2_SPEC_NAME, true ) == 0 ) && !_bOnlyMigrateIDS) 
                                {
                                    // Existing specific entries are not even counted in only-IDS
                                    // mode; otherwise one is refreshed with the version and
                                    // codebase for the binding's framework when that framework is
                                    // known.
                                    bSpecExistsDb2 = true;
                                    Log("Found existing dependentAssemby for our specific provider: " + DB2NMPCFGDerived.DB2_SPEC_NAME);

                                    if ( iFWVersionLocal != FrameWorks.Invalid )                        
                                    {       
                                        // SPEC_VERSIONS and FW_FULL_SPEC_PATHS are indexed by the
                                        // FrameWorks value, giving each framework its own version
                                        // and folder; the file name is the specific assembly name
                                        // plus ".dll".
                                        PopulateDependentAssembly ( 
                                            configDoc, depAssembly, DB2NMPCFGDerived.DB2_SPEC_NAME, 
                                            (DB2NMPCFGDerived.SPEC_VERSIONS[(int)iFWVersionLocal]),
                                            DB2NMPCFGDerived.FW_FULL_SPEC_PATHS[(int)iFWVersionLocal] + DB2NMPCFGDerived.DB2_SPEC_NAME + ".dll", 
                                            iFWVersionLocal );
                                    }

                                    // The node is logged after any refresh, one tag per line.
                                    Log( depAssembly.OuterXml, true );
                                }
                                else if ( ( String.Compare( depAssmIdentity, DB2NMPCFGDerived.IFX_SPEC_NAME, true ) == 0 ) && !_bOnlyMigrateIDS ) 
                                {
                                    bSpecExistsIfx = true;
                                    Log("Found existing dependentAssemby for our specific provider: " + DB2NMPCFGDerived.IFX_SPEC_NAME);

                                    if ( iFWVersionLocal != FrameWorks.Invalid )                        
                                    {       
                                        // Same refresh for the specific Prireria entry, sharing
                                        // the DB2 version slot.
                                        PopulateDependentAssembly ( 
                                            configDoc, depAssembly, DB2NMPCFGDerived.IFX_SPEC_NAME, 
                                            (DB2NMPCFGDerived.SPEC_VERSIONS[(int)iFWVersionLocal]),
                                            DB2NMPCFGDerived.FW_FULL_SPEC_PATHS[(int)iFWVersionLocal] + DB2NMPCFGDerived.IFX_SPEC_NAME + ".dll",
                                            iFWVersionLocal );
                                    }

                                    Log( depAssembly.OuterXml, true );
                                }

                            } // depAssembly != null
                        }

                        // Take care of the flags, which indicate if we found the generic bindings from above.
                        if ( ( !bRedirectExistsDb2 ) && ( _bIsDefaultCopy ) ) 
                        {
                            // A missing generic entry is only created for the default copy and
                            // only inside a binding whose framework is known.
                            Log("Did not find dependentAssembly node for generic provider ");
                            if ( iFWVersionLocal != FrameWorks.Invalid )    
                            {
                                CreateDependentAssemblyGeneric ( 
                                    configDoc, elem , DB2NMPCFGConstants.DB2_GEN_NAME, iFX_GenericRedirectStart, iFX_GenericRedirectEnd, iFWVersionLocal );
                            }
                            Log( elem.OuterXml, true );
                        }


                        if ( ( !bRedirectExistsIfx ) && ( _bIsDefaultCopy )) 
                        {
                            Log("Did not find dependentAssembly node for generic provider ");
                            if ( iFWVersionLocal != FrameWorks.Invalid )                                
                            {
                                // The Prireria generic entry uses start index 2 here as well,
                                // whatever -migratev8 says.
                                CreateDependentAssemblyGeneric ( 
                                    configDoc, elem , DB2NMPCFGConstants.IFX_GEN_NAME, 2, iFX_GenericRedirectEnd, iFWVersionLocal );
                            }
                            Log( elem.OuterXml, true );
                        }

                        // Take care of the flags, which indicate if we found the specific bindings from above.
                        if ( !bSpecExistsDb2 && !_bOnlyMigrateIDS ) 
                        {
                            // Specific entries are created whether or not this is the default
                            // copy, unless only IDS is being migrated.
                            Log("Did not find dependentAssembly node for specific provider " + (DB2NMPCFGDerived.DB2_SPEC_NAME) );
                            if ( iFWVersionLocal != FrameWorks.Invalid ) 
                            {
                                CreateDependentAssembly ( 
                                    configDoc, elem, DB2NMPCFGDerived.DB2_SPEC_NAME, 
                                    (DB2NMPCFGDerived.SPEC_VERSIONS[(int)iFWVersionLocal]),
                                    DB2NMPCFGDerived.FW_FULL_SPEC_PATHS[(int)iFWVersionLocal] + DB2NMPCFGDerived.DB2_SPEC_NAME + ".dll",
                                    iFWVersionLocal );
                            }

                            Log( elem.OuterXml, true );
                        }

                        if ( !bSpecExistsIfx && !_bOnlyMigrateIDS ) 
                        {
                            Log("Did not find dependentAssembly node for specific provider " + DB2NMPCFGDerived.IFX_SPEC_NAME);
                            if ( iFWVersionLocal != FrameWorks.Invalid )                                
                            {
                                CreateDependentAssembly ( 
                                    configDoc, elem, DB2NMPCFGDerived.IFX_SPEC_NAME, 
                                    (DB2NMPCFGDerived.SPEC_VERSIONS[(int)iFWVersionLocal]),
                                    DB2NMPCFGDerived.FW_FULL_SPEC_PATHS[(int)iFWVersionLocal] + DB2NMPCFGDerived.IFX_SPEC_NAME + ".dll",
                                    iFWVersionLocal );
                            }
                            Log( elem.OuterXml, true );
                        }
                    }
                }
            }

            //  Populate the VERSION configuration if it did not already exist.
            //  The generic redirect end depends on the framework being configured.
            iFWVersionLocal = iFWVersion;
            
            // Recomputed from the target framework, because the loop may have left the values of
            // the last binding it looked at.
            if ( iFWVersion == FrameWorks.FW1 ) 
            {
                iFX_GenericRedirectEnd = 2;
            }   
            else if ( iFWVersion == FrameWorks.FW2 ) 
            {
                iFX_GenericRedirectEnd = 3;
            }
            else if ( iFWVersion == FrameWorks.FW4 ) 
            {
                iFX_GenericRedirectEnd = 4;
            }
            else 
            {
                iFX_GenericRedirectEnd   = -1;
                iFWVersionLocal       = FrameWorks.Invalid;
            }
                
            // If this flag is still false, we never found an EXISTING assembly to anyone 
            if ( ! bAssemblyBindingExisted ) 
            {
                // Reached when no unscoped assemblyBinding existed: a new one is built for this
                // file's framework in the asm.v1 namespace, which is the namespace the runtime
                // reads binding elements from.
                Log("Create assemblyBinding for default version");

                XmlElement newAssemblyBinding = configDoc.CreateElement("assemblyBinding", "urn:schemas-microsoft-com:asm.v1");
                // Appended as the last child of runtime, after any scoped bindings.
                runTimeElem.AppendChild( newAssemblyBinding );  // </configuration/runtime/assemblyBinding>

                // Generic entries only for the default copy, as in the loop above.
                if ( _bIsDefaultCopy )
                {
                    CreateDependentAssemblyGeneric( configDoc, newAssemblyBinding, 
                        DB2NMPCFGConstants.DB2_GEN_NAME, iFX_GenericRedirectStart, iFX_GenericRedirectEnd, iFWVersionLocal );

                    CreateDependentAssemblyGeneric( configDoc, newAssemblyBinding, 
                        DB2NMPCFGConstants.IFX_GEN_NAME, 2, iFX_GenericRedirectEnd, iFWVersionLocal );
                }
                
                // Specific entries need a known framework; CreateDependentAssembly further skips
                // "none" versions and only-IDS runs.
                if ( iFWVersionLocal != FrameWorks.Invalid ) {
                    CreateDependentAssembly( configDoc, newAssemblyBinding, 
                        DB2NMPCFGDerived.DB2_SPEC_NAME, 
                        DB2NMPCFGDerived.SPEC_VERSIONS[(int)iFWVersionLocal],
                        DB2NMPCFGDerived.FW_FULL_SPEC_PATHS[(int)iFWVersionLocal] + DB2NMPCFGDerived.DB2_SPEC_NAME + ".dll",
                        iFWVersionLocal );

                    CreateDependentAssembly( configDoc, newAssemblyBinding, 
                        DB2NMPCFGDerived.IFX_SPEC_NAME,
                        DB2NMPCFGDerived.SPEC_VERSIONS[(int)iFWVersionLocal],
                        DB2NMPCFGDerived.FW_FULL_SPEC_PATHS[(int)iFWVersionLocal] + DB2NMPCFGDerived.IFX_SPEC_NAME + ".dll",
                        iFWVersionLocal );
                }

                Log( newAssemblyBinding.OuterXml, true );
            }
        }

        /// <summary>
        /// Create a new dependentAssembly for a specific provider (based off of the codebase information).
        /// </summary>
        /// <param name="configDoc">XML document representing the final machine.config</param>
        /// <param name="assemblyBindingElement">ASSEMBLYBINDING element</param>
        /// <param name="provIdentityName">IBM.Data.DB2.9.1.0 / IBM.Data.DB2.9.1.1 etc</param>
        /// <param name="provSpecificVersion">9.1.0.x etc</param>
        /// <param name="provSpecificCodebase">DB2 .NET Provider 9.1.0</param>
        /// <param name="iFWVersion">FW1 "1.1.4322" eval FW2 "2.0.50727" ...</param>
        private void CreateDependentAssembly(XmlDocument configDoc, XmlElement assemblyBindingElement, String provIdentityName, 
                                            String provSpecificVersion, String provSpecificCodebase, FrameWorks iFWVersion)
        {
            // A SPEC_VERSIONS slot starting with "none" means no specific provider for that
            // framework, so no element is created at all.
            if ( provSpecificVersion.StartsWith("none") || _bOnlyMigrateIDS )
                return;

            // Created in the binding's namespace so it serializes without xmlns="", the form the
            // Add helpers otherwise repair.
            XmlElement dependentAssemblyElem = configDoc.CreateElement("dependentAssembly", assemblyBindingElement.NamespaceURI);
            
            PopulateDependentAssembly ( 
                configDoc, dependentAssemblyElem, provIdentityName, provSpecificVersion,
                provSpecificCodebase, 
                iFWVersion);

            // Appended only after it is fully populated.
            assemblyBindingElement.AppendChild( dependentAssemblyElem );    //  </configuration/runtime/assemblyBinding/dependentAssembly>
        }

        /// <summary>
        /// Create a new dependentAssembly for the given provider.  Created dependentassembly elements
        /// have bindingRedirect and codebase children elements.
        /// </summary>
        /// <param name="configDoc">XML document representing the final machine.config</param>
        /// <param name="assemblyBindingElement">ASSEMBLYBINDING element</param>
        /// <param name="providerName">DB2 / Prireria</param>
        /// <param name="iRedirectStart">From version</param>
        /// <param name="iRedirectEnd">To version</param>
        /// <param name="iFWVersion">FW1 "1.1.4322" eval FW2 "2.0.50727" ...</param>
        private void CreateDependentAssemblyGeneric(XmlDocument configDoc, XmlElement assemblyBindingElement, 
                                                    String providerName, int iRedirectStart, int iRedirectEnd, FrameWorks iFWVersion)
        {
            // Generic counterpart of CreateDependentAssembly, with no "none" or only-IDS check, so
            // callers decide whether the entry is wanted.
            XmlElement dependentAssemblyElem = configDoc.CreateElement("dependentAssembly", assemblyBindingElement.NamespaceURI);
            
            PopulateDependentAssemblyGeneric( configDoc, dependentAssemblyElem,  
                                            providerName, iRedirectStart, iRedirectEnd,
                                             iFWVersion );

            assemblyBindingElement.AppendChild( dependentAssemblyElem );    //  </configuration/runtime/assemblyBinding/dependentAssembly>
        }

        /// <summary>
        /// Helper function to create a specific provider mapping.  All given code and fx version
        /// will only have one entry.  That is, they will not coexist with other entries
        /// (ie, if using spec v9.1.0, there will not be another v9.1.0 and v9.5.0, only v9.5.0)
        /// </summary>
        /// <param name="configDoc">XML document representing the final machine.config</param>
        /// <param name="dependentAssembly">DEPENDANTASSEMBLER element</param>
        /// <param name="provIdentityName">IBM.Data.DB2</param>
        /// <param name="provSpecificVersion">VERSION</param>
        /// <param name="provSpecificCodebase">CODEBASE</param>
        /// <param name="iFWVersion">Framework</param>
        private void PopulateDependentAssembly ( 
            XmlDocument configDoc, XmlElement dependentAssembly, String provIdentityName, 
            String provSpecificVersion, String provSpecificCodebase, FrameWorks iFWVersion )
        {
            // Adds the identity with key NTK_127 and an empty culture unless an identical identity
            // is already present.
            AddAssemblyIdentity( configDoc, dependentAssembly, 
                            provIdentityName, DB2NMPCFGConstants.NTK_127, "" );  

            //  Redirection only applies to .NET v2.0 (or above) configurations
            if  (iFWVersion >= FrameWorks.Invalid && iFWVersion > FrameWorks.FW1) 
            {
                if (iFWVersion >= FrameWorks.FW4) 
                {
                    iFWVersion = FrameWorks.Invalid;
                }
                
                if (iFWVersion < FrameWorks.FW2) 
                {
                    // Each SPEC_VERSIONS entry from index 1 up to, but not including, the
                    // framework's own index is redirected to that index's version. Example: with
                    // an index of 3, redirects 1→3 and 2→3 are added.
                    for (int i = 1; i < (int)iFWVersion; i++) 
                    {
                        AddBindingRedirect( configDoc, dependentAssembly,  
                            DB2NMPCFGDerived.SPEC_VERSIONS[i], DB2NMPCFGDerived.SPEC_VERSIONS[(int)iFWVersion] );
                    }
                } 
                
            }
            // The codeBase is ensured for every framework; AddCodeBase repoints an existing entry
            // with the same version instead of adding a second one.
            AddCodeBase( configDoc, dependentAssembly, provSpecificVersion,  provSpecificCodebase);
        }

        /// <summary>
        /// Helper function to create a generic provider mapping.  All redirection to the 
        /// generic provider are all mapped to the latest, final, version.
        /// </summary>
        /// <param name="configDoc">The XML document representing the final machine.config.</param>
        /// <param name="dependentAssembly">DEPENDANTASSEMBLY element</param>
        /// <param name="providerName">DB2 or Ifx</param>
        /// <param name="iRedirectStart">From version</param>
        /// <param name="iRedirectEnd">To version</param>
        /// <param name="iFWVersion">Framework</param>
        private void PopulateDependentAssemblyGeneric ( 
            XmlDocument configDoc, XmlElement dependentAssembly, String providerName, 
            int iRedirectStart, int iRedirectEnd, FrameWorks iFWVersion )
        {
            // Identity first, then redirects: one per old version below FW2, a single range
            // redirect from FW2 on.
            AddAssemblyIdentity( configDoc, dependentAssembly, providerName, DB2NMPCFGConstants.NTK_127, "" );

            //  End version specified?
            //  If the app is using a version where redirection does not apply; ignore it
            if (iFWVersion < FrameWorks.FW2) 
            {
                // Nothing is added unless the range is non-empty. Example: start 2 and end 4 add
                // DB2_RED_VERSIONS[2]→[4] and [3]→[4].
                if ((iRedirectEnd > iRedirectStart) && 
                    (iRedirectEnd >= 0) ) 
                {
                    // DB2DotNetProvider generic redirect getting populated
                    if (iRedirectEnd >= DB2NMPCFGConstants.DB2_RED_VERSIONS.Length) 
                    {
                        // An end past the table becomes -1, which makes the loop below run zero
                        // times.
                        iRedirectEnd = -1;
                    }

                    for (int i = iRedirectStart; i < iRedirectEnd; i++) 
                    {
                        AddBindingRedirect( configDoc, dependentAssembly, 
                            DB2NMPCFGConstants.DB2_RED_VERSIONS[i], DB2NMPCFGConstants.DB2_RED_VERSIONS[iRedirectEnd] );
                    }
                }

                // Only for the Prireria generic entry and only with -migrateids or -unmigrateids.
                if ((_bMigrateIDS && (providerName == DB2NMPCFGConstants.IFX_GEN_NAME))) 
                {
                    // IDS.NET.Provider redirection getting populated
                    for (int i = 0; i < DB2NMPCFGConstants.IFX_RED_VERSIONS.Length; i++) 
                    {
                        // Every IDS.NET version is pointed at DB2_RED_VERSIONS[iRedirectEnd]. This
                        // path is only taken when -migrateids targets the Prireria generic
                        // provider.
                        AddBindingRedirect( configDoc, dependentAssembly, 
                            DB2NMPCFGConstants.IFX_RED_VERSIONS[i], DB2NMPCFGConstants.DB2_RED_VERSIONS[iRedirectEnd] );
                    } 
                }
            } 
            else if (DB2NMPCFGConstants.DB2_REDIRECT_OLD_VERS[(int)iFWVersion] != "Invalid")
            {
                // From FW2 on, one redirect maps the provider's old-version string for this
                // framework (from IFX_ or DB2_REDIRECT_OLD_VERS) to FW_GEN_VERSIONS; it is skipped
                // when the DB2 table holds "Invalid" for this framework, even for the Prireria
                // entry.
                AddBindingRedirect( configDoc, dependentAssembly, 
                    (providerName == DB2NMPCFGConstants.IFX_GEN_NAME) ? 
                         DB2NMPCFGConstants.IFX_REDIRECT_OLD_VERS[(int)iFWVersion] :  DB2NMPCFGConstants.DB2_REDIRECT_OLD_VERS[(int)iFWVersion], 
                    DB2NMPCFGConstants.FW_GEN_VERSIONS[(int)iFWVersion] );
            }
        }

        /// <summary>
        /// Extract the dependent assembly identifier from a dependentAssembly node.
        /// </summary>
        /// <param name="depAssembly">XML dependentAssembly node</param>
        /// <returns>The identifier for this assembly</returns>
        private String GetDependentAssemblyIdentity(XmlNode depAssembly) 
        {
            // XmlNode overload, used where runtime children are walked as plain nodes; a node
            // without children, such as a comment, yields "".
            String ident = String.Empty;

            if ( depAssembly.HasChildNodes ) 
            {
                XmlNodeList depNodesList = depAssembly.ChildNodes;
                ident = GetDependentAssemblyIdentity( depNodesList );
            }

            return ident;
        }

        /// <summary>
        /// Extract the dependent assembly identifier from a dependentAssembly node.
        /// </summary>
        /// <param name="depAssembly">XML dependentAssembly node</param>
        /// <returns>The identifier for this assembly</returns>
        private String GetDependentAssemblyIdentity(XmlElement depAssembly) 
        {
            // Same logic as the XmlNode overload; C# picks this one for XmlElement arguments.
            String ident = String.Empty;

            if ( depAssembly.HasChildNodes ) 
            {
                XmlNodeList depNodesList = depAssembly.ChildNodes;
                ident = GetDependentAssemblyIdentity( depNodesList );
            }

            return ident;
        }

        /// <summary>
        /// Extract the dependent assembly identifier from a list of child nodes for a dependentAssembly node.
        /// </summary>
        /// <param name="depNodes">Child nodes of an assemblyIdentity node</param>
        /// <returns>The identifier for this assembly</returns>
        private String GetDependentAssemblyIdentity( XmlNodeList depNodes ) 
        {
            String ident = String.Empty;

            // The first assemblyIdentity element decides the result; a missing name attribute
            // comes back from GetAttributeNonCaseSensitive as "", so that element yields "".
            for (int i = 0; i < depNodes.Count; i++) 
            {
                XmlElement elem = depNodes[i] as XmlElement;

                if( elem != null )
                {
                    String lowElemName = elem.LocalName.Trim().ToLowerInvariant();

                    // The element is matched by local name, so a prefixed assemblyIdentity counts
                    // as well.
                    if ( String.Compare( lowElemName , "assemblyidentity" , true ) == 0 ) 
                    {                                
                        String name = GetAttributeNonCaseSensitive( elem, "name");

                        if ( name != null ) 
                        {
                            ident = name;
                            break;
                        }
                    }
                }
            }

            return ident;
        }

        /// <summary>
        /// Create an assemblyIdentity element.
        /// </summary>
        /// <param name="doc">The XML document representing the final machine.config</param>
        /// <param name="asmDependent">The parent dependentAssembly element</param>
        /// <param name="name">assemblyIdentity/name</param>
        /// <param name="key">assemblyIdentity/publicKeyToken</param>
        /// <param name="culture">assemblyIdentity/culture</param>
        private void AddAssemblyIdentity(XmlDocument doc, XmlElement asmDependent, 
                    String name, String key, String culture) 
        {
            // ChildNodes is live, so replacements made below are visible on the next pass.
            XmlNodeList list = asmDependent.ChildNodes;

            // bAdd means a matching identity was found, so nothing new is added.
            Boolean bAdd = false;

            Boolean bNamespaceChange = true;
            // A child carrying an explicit xmlns="" is rebuilt in the parent's namespace,
            // attributes copied and children dropped, and the scan restarts because the list
            // changed; the loop ends after a pass with no such child.
            while (bNamespaceChange)
            {
                bNamespaceChange = false;

                for (int i = 0; i < list.Count; i++) 
                {
                    XmlElement elem = list[i] as XmlElement;

                    if (elem != null) 
                    {
                        if ( elem.LocalName.Trim().ToLowerInvariant() == "assemblyidentity" ) 
                        {
                            if (elem.HasAttribute("xmlns") && (elem.GetAttribute("xmlns") == String.Empty) )
                            {
                                bNamespaceChange = true;
                                XmlElement elemNew = doc.CreateElement("assemblyIdentity", asmDependent.NamespaceURI);

                                for (int j=0; j < elem.Attributes.Count; j++)
                                {
                                    XmlAttribute attr = elem.Attributes[j];
                                    if (attr == null || attr.Name == "xmlns")
                                    {
                                        continue;
                                    }
                                    elemNew.SetAttribute( attr.Name, attr.Value );
                                }
                                if (elem.ChildNodes.Count > 0)
                                {
                                    Log("Warning: assemblyIdentity has children");
                                }
                                asmDependent.ReplaceChild(elemNew,elem);
                                break;
                            }
                            
                            // Name, public key token and culture must all match,
                            // case-insensitively. A missing culture attribute reads as "" and so
                            // matches the callers' empty culture, while culture="neutral" does
                            // not.
                            String nameAttrib = GetAttributeNonCaseSensitive( elem , "name" );
                            String pkt = GetAttributeNonCaseSensitive( elem , "publickeytoken" );
                            String cult = GetAttributeNonCaseSensitive( elem , "culture" );

                            if ( ( String.Compare( nameAttrib, name, true) == 0 )
                                    && ( String.Compare( pkt, key, true) == 0 )
                                    && ( String.Compare( cult, culture,true) == 0 ) ) 
                            {
                                bAdd = true;
                                Log( "Found existing assemblyIdentity - " + elem.OuterXml );
                                break;
                            }
                        }
                    }
                }
            }

            if ( ! bAdd ) 
            {
                // The new identity uses the parent's namespace so it serializes without an xmlns
                // override.
                XmlElement assemblyIdnElem = doc.CreateElement("assemblyIdentity", asmDependent.NamespaceURI);
                assemblyIdnElem.SetAttribute("name", name );
                assemblyIdnElem.SetAttribute("publicKeyToken", key);
                assemblyIdnElem.SetAttribute("culture", culture);

                asmDependent.AppendChild( assemblyIdnElem ); //  <dependentAssembly>
            }

        }

        /// <summary>
        /// Create (or modify an existing bindingRedirect) element.
        /// </summary>
        /// <param name="doc">The XML document representing the final machine.config.</param>
        /// <param name="asmDependent">The XML associated with the dependentAssembly element</param>
        /// <param name="oldVersion">Original AssemblyVersion</param>
        /// <param name="newVersion">Target AssemblyVersion</param>
        private void AddBindingRedirect(XmlDocument doc, XmlElement asmDependent, String oldVersion, String newVersion) 
        {
            // Same namespace repair loop as AddAssemblyIdentity, followed by a scan for an
            // oldVersion/newVersion pair equal to the requested one.
            Boolean bAdd = false;
            Boolean bNamespaceChange = true;
            while (bNamespaceChange)
            {
                bNamespaceChange = false;
                XmlNodeList list = asmDependent.ChildNodes;

                for (int i = 0; i < list.Count; i++) 
                {
                    XmlElement elem = list[i] as XmlElement;

                    if (elem != null) 
                    {
                        // Matched on the qualified name, lowered with the current culture, unlike
                        // the invariant lowering of local names in the other helpers.
                        if (elem.Name.Trim().ToLower() == "bindingredirect") 
                        {
                            if (elem.HasAttribute("xmlns") && (elem.GetAttribute("xmlns") == String.Empty) )
                            {
                                bNamespaceChange = true;
                                XmlElement elemNew = doc.CreateElement("bindingRedirect", asmDependent.NamespaceURI);

                                for (int j=0; j < elem.Attributes.Count; j++)
                                {
                                    XmlAttribute attr = elem.Attributes[j];
                                    if (attr == null || attr.Name == "xmlns")
                                    {
                                        continue;
                                    }
                                    elemNew.SetAttribute( attr.Name, attr.Value );
                                }
                                if (elem.ChildNodes.Count > 0)
                                {
                                    Log("Warning: bindingRedirect has children");
                                }
                                asmDependent.ReplaceChild(elemNew,elem);
                                break;
                            }

                            String oldV = GetAttributeNonCaseSensitive( elem , "oldversion" );
                            String newV = GetAttributeNonCaseSensitive( elem , "newversion" );
                            
                            // found a bad version; fix it and continue;
                            if ( ((oldV == "8.1.2.0") || (oldV == "8.1.2.1")) && (newV == "9.0.0.1")) 
                            {
                                elem.SetAttribute("newVersion", "9.0.0.2");
                                newV = "9.0.0.2";
                            }

                            // There is no break, so the scan continues and every redirect in the
                            // element gets the rewrite above.
                            if  ( (String.Compare( oldV, oldVersion, true ) == 0)
                               && (String.Compare( newV, newVersion, true ) == 0) ) 
                            {                            
                                bAdd = true;
                                Log("Found existing BindingRedirect " + elem.OuterXml );
                            }   
                        }
                    }
                }
            }

            if ( ! bAdd ) 
            {
                // Added in the dependentAssembly's namespace, after all existing children.
                XmlElement assemblyIdnElem = doc.CreateElement("bindingRedirect", asmDependent.NamespaceURI);
                assemblyIdnElem.SetAttribute("oldVersion", oldVersion );
                assemblyIdnElem.SetAttribute("newVersion", newVersion);

                asmDependent.AppendChild( assemblyIdnElem ); //  <dependentAssembly>
            } 
        }

        /// <summary>
        /// Create a codeBase element.
        /// </summary>
        /// <param name="doc">The XML document representing the final machine.config</param>
        /// <param name="asmDependent">The parent dependentAssmeby element</param>
        /// <param name="version">version of the codeBase element</param>
        /// <param name="href">path to the assembly</param>
        private void AddCodeBase(XmlDocument doc, XmlElement asmDependent, String version, String href) 
        {
            // Same namespace repair loop as the other Add helpers; codeBase entries are keyed by
            // their version attribute.
            XmlNodeList list = asmDependent.ChildNodes;

            Boolean bAdd = false;

            Boolean bNamespaceChange = true;
            while (bNamespaceChange)
            {
                bNamespaceChange = false;

                for (int i = 0; i < list.Count; i++) 
                {
                    XmlElement elem = list[i] as XmlElement;

                    if (elem != null) 
                    {
                        if ( elem.Name.Trim().ToLowerInvariant() == "codebase" ) 
                        {
                            if (elem.HasAttribute("xmlns") && (elem.GetAttribute("xmlns") == String.Empty) )
                            {
                                bNamespaceChange = true;
                                XmlElement elemNew = doc.CreateElement("codeBase", asmDependent.NamespaceURI);

                                for (int j=0; j < elem.Attributes.Count; j++)
                                {
                                    XmlAttribute attr = elem.Attributes[j];
                                    if (attr == null || attr.Name == "xmlns")
                                    {
                                        continue;
                                    }
                                    elemNew.SetAttribute( attr.Name, attr.Value );
                                }
                                if (elem.ChildNodes.Count > 0)
                                {
                                    Log("Warning: codeBase has children");
                                }
                                asmDependent.ReplaceChild(elemNew,elem);
                                break;
                            }
                            
                            String codebaseversion = GetAttributeNonCaseSensitive( elem , "version" );

                            // Same version and same href, compared case-insensitively, leaves the
                            // entry alone; same version with another href gets the new href in
                            // place. Example: a codeBase for the same version pointing at an old
                            // folder is repointed to provSpecificCodebase.
                            if ( String.Compare( codebaseversion, version, true) == 0 ) 
                            {
                                String codebaseHref = GetAttributeNonCaseSensitive( elem , "href" );

                                if ( String.Compare( codebaseHref, href, true) == 0 ) 
                                {
                                    bAdd = true;
                                    Log( "Found existing codebase - " + elem.OuterXml );
                                    break;
                                }
                                else 
                                {
                                    // The loop does not stop here, so a second codeBase with the
                                    // same version is repointed too.
                                    elem.SetAttribute("href", href);
                                    bAdd = true;
                                }
                            }
                        }
                    }
                }
            }

            if ( ! bAdd ) 
            {
                // Created only when no codeBase with this version existed.
                XmlElement cbElem = doc.CreateElement("codeBase", asmDependent.NamespaceURI);
                cbElem.SetAttribute("version", version);
                cbElem.SetAttribute("href", href);

                asmDependent.AppendChild( cbElem ); //  <dependentAssembly>
            }
        }

        /// <summary>
        /// Unregister a provider (by removal of XML nodes for the givev provider, newVersion).
        /// </summary>
        /// <param name="configDoc">The XML document representing the final machine.config</param>
        /// <param name="provLevel">The target level of the DB2.NET provider</param>
        /// <param name="iFWVersion">The framework being configured</param>
        private void RemoveProviderFromMachineConfig(XmlDocument configDoc, String provLevel, 
            FrameWorks iFWVersion) 
        {
            // Removes DB2 and Prireria dependentAssembly nodes from every assemblyBinding in
            // <runtime>, then drops assemblyBinding elements left with no children.
            const String path = "/configuration/runtime/*";

            // Removes DB2 and Prireria dependentAssembly nodes from each child of runtime; the
            // selection is made once, and empty assemblyBinding elements are dropped in a second
            // pass at the end.
            XmlNodeList nodesList = configDoc.SelectNodes( path );

            if ( nodesList == null ) 
                return;

            // Three match targets: the exact specific DB2 name and two Prireria prefixes, chosen
            // by mode below.
            String provSpecificIdentityName         = String.Empty;
            String provSpecificIdentityNameIfx      = String.Empty;
            String provSpecificIdentityNameIfxForIDS11 = String.Empty;
            
            // Remove either just the legacy nodes only, or ALL nodes
            if ( _bUninstallAll || _bOnlyMigrateIDS ) 
            {
                // These are prefixes; any dependentAssembly whose identity starts with one of them is removed.
                provSpecificIdentityNameIfx = "IBM.Data.Prireria.9";
                // The "IBM.Data.Prireria.10" prefix also removes identities that start with .10
                // followed by more digits.
                provSpecificIdentityNameIfxForIDS11 = "IBM.Data.Prireria.10";
            }
            else 
            {
                // On a normal unregister both Prireria prefixes are the specific name itself, so
                // only that exact name and names starting with it are removed.
                provSpecificIdentityName = DB2NMPCFGDerived.DB2_SPEC_NAME;
                provSpecificIdentityNameIfx = DB2NMPCFGDerived.IFX_SPEC_NAME;
                provSpecificIdentityNameIfxForIDS11 = DB2NMPCFGDerived.IFX_SPEC_NAME;
                Log( "provSpecificIdentityName=" + provSpecificIdentityName );
            }

            for ( int i = 0; i < nodesList.Count; ++i ) 
            {
                XmlNode runNode = nodesList[i];
                XmlNodeList depNodes = runNode.ChildNodes;

                // After each removal the scan of this binding restarts from the first child,
                // because the live child list has shifted; the loop ends after a pass that removes
                // nothing.
                while (true)
                {
                    Boolean bFound = false;

                    for (int j = 0; j < depNodes.Count; j++) 
                    {
                        XmlNode depNode = depNodes[j];
                        // Children without an assemblyIdentity give "".
                        String name = GetDependentAssemblyIdentity( depNode );

                        name = name.Trim().ToLowerInvariant();                    
                        Log( "AssemblyIdentity[" + j + "]=" + name );

                        // A DB2 node goes when its name starts with the generic DB2 name (default
                        // copy or uninstall-all) or equals the specific name. In only-IDS mode DB2
                        // nodes are never touched.
                        if ( !_bOnlyMigrateIDS && 
                            ( ( ( _bUninstallAll || _bIsDefaultCopy ) && name.StartsWith( DB2NMPCFGConstants.DB2_GEN_NAME.ToLowerInvariant() ) ) ||
                              ( String.Compare( name, provSpecificIdentityName, true ) == 0 ) ) )
                        {
                            bFound = true;
                            Log( " Removing dependentAssemblyNode for " + name );

                            runNode.RemoveChild( depNode );

                            Log(" After removal, dependentAssemblyList.Count=" + depNodes.Count);
                            break;
                        }

                        if ( ( ( _bOnlyMigrateIDS && ( iFWVersion < FrameWorks.FW2 ) ) || ( _bUninstallAll || _bIsDefaultCopy ) )
                               && (name == DB2NMPCFGConstants.IFX_GEN_NAME.ToLowerInvariant()) ) 
                        {
                            // Inside the generic Prireria node, redirects whose newVersion is one
                            // of the listed values are stripped one at a time, restarting after
                            // each removal; in only-IDS mode the oldVersion must also be one of
                            // the two listed values. The node itself is judged further down.
                            XmlNodeList bindingRedirectList = depNode.ChildNodes;
                            String oldV = null;
                            String newV = null;
                                
                            while (true)
                            {  
                                Boolean brFound = false;
                                for (int k = 0; k < bindingRedirectList.Count; k++)  
                                {
                                    XmlNode bindingRedirectElem = bindingRedirectList[k];
                                    XmlElement bindingRedirectNode = bindingRedirectElem as XmlElement;
                                    
                                    if (bindingRedirectNode != null && bindingRedirectNode.LocalName.Trim().ToLowerInvariant() == "bindingredirect") 
                                    {
                                        oldV = GetAttributeNonCaseSensitive( bindingRedirectNode, "oldversion" );
                                        newV = GetAttributeNonCaseSensitive( bindingRedirectNode, "newversion" );
                                    
                                        if ( ( _bOnlyMigrateIDS && ( ( oldV == "2.81.0.0" || oldV == "3.0.0.2") && (newV == "9.0.0.1" || newV == "9.0.0.2" || newV =="9.7.4.4") ) ) 
                                            || ( (!_bOnlyMigrateIDS) && ((newV == "9.0.0.1" || newV == "9.0.0.2" || newV =="9.7.4.4"))  ) ) 
                                        {
                                            depNode.RemoveChild( bindingRedirectElem );
                                            brFound = true;
                                            break;          // for-k
                                        }
                                    }
                                }

                                if (!brFound)
                                {
                                    break;                  // while-k
                                }
                            }
                        }
                        
                        // IDS-only never removes whole Prireria nodes.
                        if ( (name.StartsWith( provSpecificIdentityNameIfx.ToLowerInvariant() ) || 
                             name.StartsWith( provSpecificIdentityNameIfxForIDS11.ToLowerInvariant() )) && !_bOnlyMigrateIDS) 
                        {
                            // With -level all, Prireria nodes whose names start with either prefix
                            // go; on a normal unregister both prefixes are IFX_SPEC_NAME, so only
                            // names starting with it go.
                            bFound = true;
                            Log( " Removing dependentAssemblyNode for " + name );

                            runNode.RemoveChild( depNode );

                            Log(" After removal, dependentAssemblyList.Count=" + depNodes.Count);
                            break;
                        }

                        if ( ( name == DB2NMPCFGConstants.DB2_GEN_NAME.ToLowerInvariant() ) 
                            || ( name == DB2NMPCFGConstants.IFX_GEN_NAME.ToLowerInvariant() ) )
                        {
                            // A generic node left holding at most its assemblyIdentity, one child,
                            // is removed. This check also runs in only-IDS mode, so the Prireria
                            // generic node disappears once its redirects are stripped.
                            if (depNode.ChildNodes.Count<=1)
                            {
                                Log( " Removing dependentAssemblyNode for " + name );
                                bFound = true;
                                runNode.RemoveChild( depNode );

                                Log(" After removal, dependentAssemblyList.Count=" + depNodes.Count);
                                break;
                            }
                        }
                    }

                    if (!bFound)
                    {
                        break;                  // while (true)
                    }
                    
                }   // assemblyBinding
            }   // runtime 

            // Second pass: assemblyBinding elements left with no child at all are removed, matched
            // by qualified name case-insensitively; one still holding a comment or another entry
            // stays.
            String runtimePath = "/configuration/runtime";
            XmlNode configNode = configDoc.SelectSingleNode(runtimePath);
            if (configNode != null)
            {
                XmlNodeList bindingList = configNode.ChildNodes;
                // Restarts after each removal for the same live-list reason as above.
                while (true)
                {
                    bool bFound = false;
                    for (int j=0; j < bindingList.Count; j++)
                    {
                        XmlNode bindingNode = bindingList[j];
                        Log("bindingNode " + j);
                        if (!bindingNode.HasChildNodes && bindingNode.Name.Equals("AssemblyBinding",StringComparison.InvariantCultureIgnoreCase) )
                        {
                            bFound=true;
                            configNode.RemoveChild(bindingNode);
                            Log("removed " + j);
                            break;
                        }
                    }
                    if (!bFound)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Get the MACHINE.CONFIG file from the Runtime Environment, or exit with failure code if not found.
        /// </summary>
        /// <returns>Path to MACHINE.CONFIG</returns>
        private String GetMachineConfigFile() 
        {
            string machineConfig = String.Empty;

            try 
            {
                // RuntimeEnvironment.SystemConfigurationFile is the machine.config path of the
                // runtime running this program.
                machineConfig = RuntimeEnvironment.SystemConfigurationFile;
            } 
            catch ( Exception ex ) 
            {
                Log( ex.ToString() );
                ProgramExit( EXITRC.EXIT_UNABLE_TO_OPEN_MACHINE_CONFIG );
            }

            return machineConfig;
        }

        /// <summary>
        /// Create an XmlDocument and load a file into memory or exit with failure result.
        /// </summary>
        /// <param name="machineConfig">File to load into memory</param>
        /// <returns>Loaded file</returns>
        private XmlDocument LoadMachineConfig( String machineConfig ) 
        {
            // Shared by machine.config and report-server files, so a load failure in either ends
            // the program with EXIT_UNABLE_TO_LOAD_MACHINE_CONFIG.
            Log( "Loading " + machineConfig + " ..." );

            XmlDocument configDoc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            configDoc.XmlResolver = null;
            try 
            {
                // PreserveWhitespace stays false, so whitespace-only text is not kept and Save
                // later writes the file with its own indentation.
                configDoc.Load( machineConfig );
            } 
            catch ( Exception ex ) 
            {
                Log( ex.ToString() );
                ProgramExit( EXITRC.EXIT_UNABLE_TO_LOAD_MACHINE_CONFIG );
            }

            Log( "File loaded into memory." );

            return configDoc;
        }

        /// <summary>
        /// Search an XML element for a target attribute.  String values are compared 
        /// in a case insensitive manner.
        /// </summary>
        /// <param name="elem">XML element with attributes</param>
        /// <param name="targetAttrib">The attribute to find</param>
        /// <returns>The attribute's value</returns>
        private String GetAttributeNonCaseSensitive(XmlElement elem, String targetAttrib ) 
        {
            // Compares local names, so a prefixed attribute matches too and a default namespace
            // declaration answers to "xmlns". The first match wins and a missing attribute gives
            // "" rather than null.
            targetAttrib = targetAttrib.Trim().ToLowerInvariant();

            XmlAttributeCollection attribList = elem.Attributes;

            foreach (XmlAttribute attrib in attribList) 
            {
                String attribLowName = attrib.LocalName.Trim().ToLowerInvariant();

                if (String.Compare( attribLowName, targetAttrib, true ) == 0) 
                {
                    return attrib.Value;
                }
            }

            return String.Empty;
        }
        
        /// <summary>
        /// Getter for the .NET Framework directory.
        /// </summary>
        /// <returns>.NET Framework directory</returns>
        private static String GetFrameworkDirectory()
        {
            // The folder of the assembly that defines Object, that is, the running runtime's
            // directory; used only for logging.
            return Path.GetDirectoryName(typeof(Object).Assembly.Location);
        }

        /// <summary>
        /// Wrapper for environment variable retrieval.
        /// </summary>
        private String GetEnvironmentVariable( String var ) 
        {
            // Returns null when the variable is unset, which is why callers check for both null
            // and empty; a security or other failure ends the program.
            String envVar = String.Empty;

            try 
            {
                envVar = Environment.GetEnvironmentVariable( var );
            } 
            catch (System.Security.SecurityException e)
            {
                Log( e.ToString() );
                ProgramExit( EXITRC.EXIT_UNABLE_TO_GET_ENV_VAR_SEC );
            }
            catch ( Exception e ) 
            {               
                Log( e.ToString() );
                ProgramExit( EXITRC.EXIT_UNABLE_TO_GET_ENV_VAR );
            }

            return envVar;
        }

        /// <summary>
        /// Wrapper to retrieve a (hopefully) DB2 assembly that will give us an indication
        /// where the DB2 SQLLIB is located.
        /// </summary>
        /// <returns>Path to DB2 SQLLIB</returns>
        private String GetDB2Path( )
        {
            String strDB2Path = String.Empty;
            DirectoryInfo dirInfo = null;

            Log( "GetDB2Path" );

            //
            //  This should exist if we have already been here
            if ( _DB2Path != String.Empty)
            {
                // A path from -db2path or an earlier call is reused without further checks.
                return _DB2Path;
            }

            // First choice: DB2PATH, accepted only when that directory exists.
            strDB2Path = GetEnvironmentVariable( "DB2PATH" );
            if ( ( strDB2Path != null ) && ( strDB2Path != String.Empty ) ) 
            {
                dirInfo = new DirectoryInfo( strDB2Path );

                if ( dirInfo.Exists ) 
                {
                    Log( "DB2PATH found via environment variable DB2PATH");
                    _DB2Path = strDB2Path;
                    return _DB2Path;
                }
            }

            // Environment variable was not set or did not exist
            // Try and see if we are in the SQLLIB\bin or SQLLIB\lib directory
            try 
            {
                // Second choice: the grandparent of this executable, accepted when it holds
                // bin\db2level.exe. Example: running X:\S\bin\db2nmpcfg.exe tests
                // X:\S\bin\db2level.exe and yields X:\S.
                DirectoryInfo dirOfCurrentCodeBase = new DirectoryInfo( Assembly.GetExecutingAssembly().Location );

                //  Go up two levels then check for SQLLIB
                DirectoryInfo db2Parent = dirOfCurrentCodeBase.Parent.Parent;
                if ( db2Parent.Exists ) 
                {
                    String db2level = db2Parent.FullName + Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar + "db2level.exe";
                    if ( File.Exists ( db2level ) ) 
                    {  
                        Log( "DB2PATH found via current codebase");
                        _DB2Path = db2Parent.FullName;
                        return _DB2Path;
                    }
                }
            }
            catch( Exception ex ) 
            {
                // Errors here, such as a null Parent near a drive root, are logged and fall
                // through to the failure exit below.
                Log( ex.ToString() );
                Log( "Let's try again");
            }

            // No source worked: the program ends with EXIT_UNABLE_TO_GET_DB2PATH, so a normal
            // return always carries a non-empty path.
            if ( _DB2Path == String.Empty )         
            {           
                Log( "Unable to get DB2PATH" );
                ProgramExit( EXITRC.EXIT_UNABLE_TO_GET_DB2PATH );   
            }

            return _DB2Path;
        }

        /// <summary>
        /// Update MACHINE.CONFIG with information about the DB2 .NET Data Provider.
        /// </summary>
        /// <param name="configDoc">The machine.config document</param>
        /// <param name="provLevel">The target level</param>
        /// <param name="bRegister">True to register, false to unregister</param>
        /// <param name="iFWVersion">The framework being configured</param>
        private void SupportFactoryInMachineConfig(XmlDocument configDoc, String provLevel, Boolean bRegister,
            FrameWorks iFWVersion) 
        {
            // Rebuilds the DbProviderFactories entries for this framework: generic DB2 and
            // Prireria for the default copy, plus the specific pair for the level.
            Log( "_______________________________________________________" );
            // Rebuilds the DbProviderFactories entries for one framework: matching entries are
            // removed first, then the wanted ones are appended, so the section never holds two
            // entries for the same invariant written by this method.
            Log( "SupportFactoryInMachineConfig( provLevel = " + provLevel + " bRegister = " + bRegister + ")");
            Log( "_______________________________________________________" );

            try
            {
                //  Generic version
                StringBuilder sb = new StringBuilder(110);
                sb.Append("IBM.Data.DB2.DB2Factory, ");
                sb.Append(DB2NMPCFGConstants.DB2_GEN_NAME);
                sb.Append(", Version=");
                sb.Append(DB2NMPCFGConstants.FW_GEN_VERSIONS[(int)iFWVersion]);
                sb.Append(", Culture=");
                sb.Append(DB2NMPCFGConstants.CULTURE);
                sb.Append(", PublicKeyToken=");
                sb.Append(DB2NMPCFGConstants.NTK_127);                    
                String providerGenStrongName = sb.ToString();
                // The builder is cleared so that the Prireria name can be built into it next.
                sb.Length = 0;

                //  Generic Prireria version
                sb.Append("IBM.Data.Prireria.IfxFactory, ");
                sb.Append(DB2NMPCFGConstants.IFX_GEN_NAME);
                sb.Append(", Version=");
                sb.Append(DB2NMPCFGConstants.FW_GEN_VERSIONS[(int)iFWVersion]);
                sb.Append(", Culture=");
                sb.Append(DB2NMPCFGConstants.CULTURE);
                sb.Append(", PublicKeyToken=");
                sb.Append(DB2NMPCFGConstants.NTK_127);                    
                String providerIfxGenStrongName = sb.ToString();

                String providerGenName      = DB2NMPCFGConstants.DB2_GEN_NAME;
                String providerIfxGenName   = DB2NMPCFGConstants.IFX_GEN_NAME;

                // Generic display names are fixed; the description picks the 4.0 text only for FW4
                // and the 2.0 text for every other framework, FW1 included.
                String providerGenDesc      = "IBM DB2 .NET Data Provider";
                String providerIfxGenDesc   = "IBM Prireria .NET Data Provider";

                String providerGenDescFw20  = "IBM DB2 Data Provider for .NET Framework 2.0";
                String providerGenDescFw40  = "IBM DB2 Data Provider for .NET Framework 4.0";
                
                String providerIfxGenDescFw20  = "IBM Prireria Data Provider for .NET Framework 2.0";
                String providerIfxGenDescFw40  = "IBM Prireria Data Provider for .NET Framework 4.0";

                String providerSpecName     = DB2NMPCFGDerived.DB2_SPEC_NAME;
                String providerIfxSpecName  = DB2NMPCFGDerived.IFX_SPEC_NAME;

                // The specific version comes from the same FrameWorks-indexed table used for
                // codeBase entries.
                String providerSpecVersion  = DB2NMPCFGDerived.SPEC_VERSIONS[(int)iFWVersion];

                // The level text from -level appears only in the display names and descriptions,
                // never in the invariant names.
                String providerSpecDesc = "IBM DB2 .NET Data Provider " + provLevel;
                String providerSpecIfxDesc = "IBM Prireria .NET Data Provider " + provLevel;
                
                // Despite their names, these two hold the DB2 and Prireria descriptions for
                // whichever framework this is. For FW1 they stay empty.
                String providerSpecDescFw20 = String.Empty;
                String providerSpecDescFw40 = String.Empty;
                if ( iFWVersion == FrameWorks.FW2) 
                {
                    providerSpecDescFw20 = "IBM DB2 Data Provider " + provLevel + " for .NET Framework 2.0";
                    providerSpecDescFw40 = "IBM Prireria Data Provider " + provLevel + " for .NET Framework 2.0";
                }
                if ( iFWVersion == FrameWorks.FW4) 
                {
                    providerSpecDescFw20 = "IBM DB2 Data Provider " + provLevel + " for .NET Framework 4.0";
                    providerSpecDescFw40 = "IBM Prireria Data Provider " + provLevel + " for .NET Framework 4.0";
                }

                String providerSpecStrongName = String.Empty;
                String providerSpecIfxStrongName = String.Empty;

                providerSpecStrongName = "IBM.Data.DB2.DB2Factory, " + providerSpecName
                    + ", Version=" + providerSpecVersion
                    + ", Culture=" + DB2NMPCFGConstants.CULTURE
                    + ", PublicKeyToken=" + DB2NMPCFGConstants.NTK_127;

                providerSpecIfxStrongName = "IBM.Data.Prireria.IfxFactory, " + providerIfxSpecName
                    + ", Version=" + providerSpecVersion
                    + ", Culture=" + DB2NMPCFGConstants.CULTURE
                    + ", PublicKeyToken=" + DB2NMPCFGConstants.NTK_127;

                XmlElement root = configDoc.DocumentElement;

                // Seek the <system.data>
                XmlElement systemDataElem = null; 
                // system.data is matched by qualified Name; an unregister that finds no such
                // section has nothing to remove and returns without changes.
                XmlNodeList systemDataElemList = root.ChildNodes;
                for ( int i = 0; i < systemDataElemList.Count; i++ )
                {
                    XmlElement elem = systemDataElemList[i] as XmlElement;

                    if ( elem != null )
                    {
                        if (elem.Name.Trim().ToLowerInvariant() == "system.data") 
                        {
                            systemDataElem = elem;
                            break;
                        }
                    }
                }

                if ( systemDataElem == null ) 
                {
                    if ( !bRegister ) 
                        return;

                    // Created only when registering, in the root's namespace.
                    systemDataElem = configDoc.CreateElement("system.data", root.NamespaceURI);
                    root.AppendChild( systemDataElem );                
                }

                // Seek the <system.data> <DbProviderFactories> element
                XmlElement dbProvFactsElem = null;
                // DbProviderFactories is matched by local name, with the same unregister-returns,
                // register-creates rule.
                XmlNodeList sysDataElemList = systemDataElem.ChildNodes;
                for ( int i = 0; i < sysDataElemList.Count; i++ )
                {
                    XmlElement elem = sysDataElemList[i] as XmlElement;

                    if ( elem != null )
                    {
                        if ( elem.LocalName.Trim().ToLowerInvariant() == "dbproviderfactories" ) 
                        {
                            dbProvFactsElem = elem;
                            break;
                        }
                    }
                }
                if ( dbProvFactsElem == null ) 
                {
                    if ( !bRegister ) 
                        return;

                    dbProvFactsElem = configDoc.CreateElement("DbProviderFactories", systemDataElem.NamespaceURI);
                    systemDataElem.AppendChild( dbProvFactsElem );                
                }

                //  Remove everything!
                if ( _bUninstallAll ) 
                {
                    // Uninstall-all clears every matching DB2 and Prireria entry and adds nothing,
                    // whatever bRegister says.
                    RemoveAllProviderFactorySupport( dbProvFactsElem );
                    return;
                }

                // If it's IDS only, we don't need to do the DB2 part
                if ( _bOnlyMigrateIDS && ( iFWVersion >= FrameWorks.FW2 ) )
                {
                    // In only-IDS mode the factories of 2.0 and later are left alone; below FW2
                    // the run continues to the IDS handling further down.
                    return;
                }

                if (!_bOnlyMigrateIDS && _bIsDefaultCopy )
                {
                    // RemoveProviderFactorySupport removes every add whose invariant equals the
                    // given name exactly, so the generic DB2 entry re-added below replaces the old
                    // one instead of duplicating it.
                    RemoveProviderFactorySupport( 
                        dbProvFactsElem, providerGenName, 
                        DB2NMPCFGConstants.FW_GEN_VERSIONS[ (int)iFWVersion ] ); 
                }

                if (_bIsDefaultCopy)
                {
                    // The generic Prireria entry is removed for the default copy on both register
                    // and unregister.
                    RemoveProviderFactorySupport( 
                        dbProvFactsElem, providerIfxGenName, 
                        DB2NMPCFGConstants.FW_GEN_VERSIONS[ (int)iFWVersion ] ); 
                }
                
                if ( _bMigrateIDS )
                {
                    // With IDS migration the generic Prireria factory is dropped here too, whether
                    // or not this is the default copy.
                    RemoveProviderFactorySupport( 
                        dbProvFactsElem, providerIfxGenName, 
                        "3.0.0.2" );
                }

                // Remove the specific support unless only unmigrating IDS
                if (!(_bOnlyMigrateIDS && !bRegister)) 
                {
                    // Specific entries are removed on both register and unregister, so a register
                    // leaves exactly one of each; the invariants come from DB2NMPCFGDerived, not
                    // from provLevel.
                    RemoveProviderFactorySupport( 
                        dbProvFactsElem, providerSpecName, provLevel );

                    RemoveProviderFactorySupport( 
                        dbProvFactsElem, providerIfxSpecName, provLevel );
                }
                
                if (_bOnlyMigrateIDS && !bRegister) 
                {
                    // -unmigrateids below FW2 puts back a generic Prireria factory whose type
                    // names version 3.0.0.2.
                    sb.Length = 0;
                    sb.Append("IBM.Data.Prireria.IfxFactory, ");
                    sb.Append(DB2NMPCFGConstants.IFX_GEN_NAME);
                    sb.Append(", Version=");
                    sb.Append("3.0.0.2");
                    sb.Append(", Culture=");
                    sb.Append(DB2NMPCFGConstants.CULTURE);
                    sb.Append(", PublicKeyToken=");
                    sb.Append(DB2NMPCFGConstants.NTK_127);                    
                    String providerIfxGenStrongNameIDS = sb.ToString();

                    AddProviderFactorySupportElement( configDoc, dbProvFactsElem, 
                        providerIfxGenDesc, providerIfxGenName, (iFWVersion == FrameWorks.FW4)? providerIfxGenDescFw40 : providerIfxGenDescFw20, 
                        providerIfxGenStrongNameIDS );
                } 

                // Adds run only when registering; an unregister ends after the removals above.
                if ( bRegister ) 
                {
                    //  Provide the generic support
                    if (!_bOnlyMigrateIDS && _bIsDefaultCopy)
                    {
                        AddProviderFactorySupportElement( configDoc, dbProvFactsElem, 
                            providerGenDesc, providerGenName, (iFWVersion == FrameWorks.FW4)? providerGenDescFw40 : providerGenDescFw20, 
                            providerGenStrongName );
                    }

                    if (!IsFactorySupported(dbProvFactsElem, providerIfxGenName, "3.0.0.2") && _bIsDefaultCopy)
                    {
                        AddProviderFactorySupportElement( configDoc, dbProvFactsElem, 
                            providerIfxGenDesc, providerIfxGenName, (iFWVersion == FrameWorks.FW4)? providerIfxGenDescFw40 : providerIfxGenDescFw20, 
                            providerIfxGenStrongName );
                    }

                    //  Provider the specific support (if not IDS only, and we ARE registering)
                    if ( !(_bOnlyMigrateIDS || (bRegister == false) ) && ( provLevel.Equals("none") == false ) ) 
                    {
                        // Specific DB2 and Prireria factories for this level, skipped for -level
                        // none and in only-IDS mode.
                        AddProviderFactorySupportElement( configDoc, dbProvFactsElem, 
                            providerSpecDesc, providerSpecName, providerSpecDescFw20, 
                            providerSpecStrongName );

                        AddProviderFactorySupportElement( configDoc, dbProvFactsElem, 
                            providerSpecIfxDesc, providerIfxSpecName, providerSpecDescFw40,
                            providerSpecIfxStrongName );
                    }
                }
            } 
            catch ( Exception ex ) 
            {
                // Any failure in this method ends the program with EXIT_SUPPORT_FACTORIES_FAILED
                // before the file is saved.
                Log( ex.ToString() );
                ProgramExit( EXITRC.EXIT_SUPPORT_FACTORIES_FAILED );
            }
        }

        private void RemoveAllProviderFactorySupport( XmlElement dbProviderFactoriesElem ) 
        {
            // Removes one matching add per pass and rescans from the start until a pass finds
            // nothing, since each removal shifts the live child list.
            Log( "Removing all provider factories from DbProviderFactories" );

            XmlNodeList dbProviderFactoryChildren = dbProviderFactoriesElem.ChildNodes;

            if ( dbProviderFactoryChildren == null )
                return;

            while ( true )
            {
                bool bFound = false;
                for (int i = 0; i < dbProviderFactoryChildren.Count; i++ ) 
                {
                    XmlElement elem = dbProviderFactoryChildren[i] as XmlElement;

                    if ( elem != null ) 
                    {
                        if ((elem.LocalName.Trim().ToLowerInvariant() == "add")) 
                        {
                            string invariant = GetAttributeNonCaseSensitive(elem, "invariant");
                            string providerType = GetAttributeNonCaseSensitive(elem, "type");

                            if ( invariant != null )
                            {
                                invariant = invariant.Trim().ToLowerInvariant();
                                // Any invariant starting with the generic DB2 name goes, which
                                // also covers specific DB2 invariants that extend it.
                                if (invariant.StartsWith(DB2NMPCFGConstants.DB2_GEN_NAME.ToLowerInvariant())) 
                                {
                                    bFound = true;
                                    Log( "Removing DbProviderFactory for " + invariant );
                                    dbProviderFactoriesElem.RemoveChild( dbProviderFactoryChildren[i] );
                                    break;
                                }

                                // The generic Prireria invariant is only removed when its type
                                // names one of this tool's versions. Other Prireria factories
                                // survive.
                                if (( invariant == DB2NMPCFGConstants.IFX_GEN_NAME.ToLowerInvariant() ) 
                                        && ( (providerType.IndexOf("Version=9.0.0.2") != -1 
                                                || providerType.IndexOf("Version=9.7.4.4") != -1 ))) 
                                {
                                    bFound = true;
                                    Log( "Removing DbProviderFactory for " + invariant +  providerType );
                                    dbProviderFactoriesElem.RemoveChild( dbProviderFactoryChildren[i] );
                                    break;
                                }
                                
                                //  Remove old nodes
                                if (( invariant.StartsWith(DB2NMPCFGConstants.IFX_GEN_NAME.ToLowerInvariant() + ".9") ) 
                                    || ( invariant.StartsWith(DB2NMPCFGConstants.IFX_GEN_NAME.ToLowerInvariant() + ".10") ))                                    
                                { 
                                    bFound = true;
                                    Log( "Removing DbProviderFactory for " + invariant +  providerType );
                                    dbProviderFactoriesElem.RemoveChild( dbProviderFactoryChildren[i] );
                                    break;
                                }                                
                            }
                        }
                    }
                }

                if (!bFound)
                {
                    return;
                }
            }
        }

        private bool IsFactorySupported(XmlElement dbProviderFactoriesElem,
            String invariant, String version)
        {
            // True when an add has exactly this invariant, compared case-sensitively, and a type
            // attribute containing "Version=" plus the version as a substring.
            XmlNodeList dbProviderFactoryChildren = dbProviderFactoriesElem.ChildNodes;

            for (int i = 0; i < dbProviderFactoryChildren.Count; i++ ) 
            {
                XmlElement elem = dbProviderFactoryChildren[i] as XmlElement;

                if ( elem != null ) 
                {
                    if ((elem.LocalName.Trim().ToLowerInvariant() == "add")) 
                    {
                        string invar = GetAttributeNonCaseSensitive(elem, "invariant");
                        string providerType = GetAttributeNonCaseSensitive(elem, "type");

                        if ( (invar == invariant)
                            && ( providerType.Contains("Version=" + version ) ) )
                        {
                            return true;
                        }
                                
                    }
                }
            }
            return false;
        }

        private void RemoveProviderFactorySupport (XmlElement dbProviderFactoriesElem,
            String invariant, String version) 
        {
            // Removes every add element whose invariant attribute equals the given invariant
            // exactly and case-sensitively.
            Log( "Removing provider factory support for " + invariant );

            XmlNodeList dbProviderFactoryChildren = dbProviderFactoriesElem.ChildNodes;

            for (int i = 0; i < dbProviderFactoryChildren.Count; i++ ) 
            {
                XmlElement elem = dbProviderFactoryChildren[i] as XmlElement;

                if ( elem != null ) 
                {
                    if ((elem.LocalName.Trim().ToLowerInvariant() == "add")) 
                    {
                        string invar = GetAttributeNonCaseSensitive(elem, "invariant");
                        string providerType = GetAttributeNonCaseSensitive(elem, "type");

                        if ( invar == invariant )
                        {
                            Log( "Found factory: " );  Log( elem.OuterXml , true);
                            // After a removal the index is set to -1, so the loop's increment
                            // restarts the scan at 0 over the shifted list.
                            dbProviderFactoriesElem.RemoveChild( elem );

                            //  Back to the beginning; modifying the collection
                            i = -1;

                            Log( "Node removed.");
                        }
                                
                    }
                }
            }
        }

        private void AddProviderFactorySupportElement (XmlDocument configDoc, XmlElement dbProviderFactoriesElem,
            String displayName, String invariant, String description, String strongName ) 
        {
            // Appends a new add element at the end without looking for an existing one;
            // SupportFactoryInMachineConfig performs its removals before adding.
            XmlElement add = configDoc.CreateElement("add", dbProviderFactoriesElem.NamespaceURI);
            add.SetAttribute("name", displayName );
            add.SetAttribute("invariant", invariant);
            add.SetAttribute("description", description);
            add.SetAttribute("type", strongName );
            dbProviderFactoriesElem.AppendChild(add);

            Log( "Appended factory node: " );
            Log( add.OuterXml , true);            
        }

        /// <summary>
        /// Display an informative message.
        /// </summary>
        /// <param name="msg">The message to display</param>
        private void Log( String msg ) 
        {
            // Plain-text form; the two-argument form also handles XML splitting.
            Log( msg, false );
        }

        /// <summary>
        /// Display an informative message.
        /// </summary>
        /// <param name="msg">The message to display</param>
        /// <param name="bXmlData">Is this an XML element?</param>
        private void Log( String msg, Boolean bXmlData ) 
        {
            // Console output only when not silent; the log file, once ProcessArgs has opened it,
            // receives every message regardless of silence.
            if ( ! _bSilent ) 
            {
                if ( ! bXmlData ) 
                {
                    Console.WriteLine ( msg );
                }
                else 
                {
                    // XML mode splits on '>' and puts it back, one tag per line. Example: "<a
                    // x="1"><b /></a>" prints "<a x="1">", "<b />" and "</a>"; a '>' inside an
                    // attribute value would split there as well.
                    String[] xmlParts = msg.Split('>');
                    foreach ( String xmlPartsItem in xmlParts ) 
                        if (xmlPartsItem.Trim() != "")
                            Console.WriteLine( xmlPartsItem + ">" );

                    Console.WriteLine();
                }
                
            }

            if ( _LogWriter != null ) 
            {
                if ( ! bXmlData ) 
                {
                    _LogWriter.WriteLine ( msg );
                }
                else 
                {
                    String[] xmlParts = msg.Split('>');
                    foreach ( String xmlPartsItem in xmlParts ) 
                        if (xmlPartsItem.Trim() != "")
                            _LogWriter.WriteLine( xmlPartsItem + ">" );

                    _LogWriter.WriteLine();
                }
            }
        }

        /// <summary>
        /// Always exit via this program point.
        /// </summary>
        /// <param name="exitCode">The exit code to pass back to the command console</param>
        private void ProgramExit( EXITRC exitCode ) 
        {

            //  Unless silent or just showing the usage, tell the user what went down.
            if ( ( ! _bSilentSpecifiedExplictly ) && ( exitCode != EXITRC.EXIT_DISPLAYED_USAGE ) )   
            {
                // The code and its message are printed unless -silent was given or usage has just
                // been shown.
                Console.WriteLine( "Program exited with error code {0} [{1}]" , (int)exitCode, exitCode);
                Console.WriteLine( ExitCodeMessage( exitCode ) );
            }


            if ( _LogWriter != null ) 
            {
                try 
                {
                    // Errors while closing the log are ignored so the exit still happens.
                    _LogWriter.Flush();
                    _LogWriter.Close();
                }
                catch ( Exception ) 
                {
                }
            }

            // Environment.Exit ends the process here, so no caller code after a ProgramExit call
            // runs and Main's environment restore is skipped.
            Environment.Exit( (int)exitCode );
        }

        /// <summary>
        /// Translate the enumeration exit code into a more human readable format.
        /// </summary>
        /// <param name="exitCode">See EXITRC enumeration for values.</param>
        /// <returns>String describing the given error code</returns>
        private String ExitCodeMessage( EXITRC exitCode ) 
        {
            StringBuilder message = new StringBuilder();
            string endl = Environment.NewLine;

            // Codes without a case here, such as EXIT_INVALID_DB2PATH_SPECIFIED or
            // REGISTRY_UNABLE_TO_OPEN_SUBKEY, get only the closing -verbose note.
            switch( exitCode ) 
            {

                case EXITRC.EXIT_UNABLE_TO_OPEN_MACHINE_CONFIG:
                    message.Append( "Unable to open MACHINE.CONFIG file." + endl );
                    message.Append( "Please ensure no other program is using MACHINE.CONFIG." + endl );
                    break;

                case EXITRC.EXIT_UNABLE_TO_LOCATE_WINDIR:
                    message.Append( "Unable to locate the Windows directory." );
                    message.Append( "Set the environment variable SYSTEMROOT to the windows location" );
                    message.Append( "For example: set SYSTEMROOT=C:\\WINDOWS" );
                    break;

                case EXITRC.EXIT_UNABLE_TO_SAVE_MACHINE_CONFIG:
                    message.Append( "Unable to save MACHINE.CONFIG file." + endl );
                    message.Append( "Please ensure no other program is using MACHINE.CONFIG." + endl );
                    break;

                case EXITRC.EXIT_INCORRECT_CLR_VERSION:
                    message.Append( "Incorrect CLR version." + endl );
                    break;

                case EXITRC.EXIT_DISPLAYED_USAGE:
                    break;

                case EXITRC.EXIT_UNABLE_TO_GET_ENV_VAR:
                    message.Append( "Unable to get environment variable." + endl );
                    break;

                case EXITRC.EXIT_UNABLE_TO_GET_DB2PATH:
                    message.Append( "Unable to get DB2PATH." + endl );
                    message.Append( "Re-run program with -db2path specified, or " );
                    message.Append( "run inside a DB2 Command Window, or " );
                    message.Append( "set DB2PATH to the location of DB2." + endl );
                    break;

                case EXITRC.EXIT_UNABLE_TO_VERIFY_CLR:
                    message.Append( "Unable to verify CLR version" + endl );
                    break;

                case EXITRC.EXIT_SUPPORT_FACTORIES_FAILED:
                    message.Append( "Failed to add DB2ProviderFactory support to MACHINE.CONFIG." + endl );
                    break;

                case EXITRC.EXIT_UNABLE_TO_REMOVE_PROVIDER_FROM_GAC:
                    message.Append( "Unable to remove provider from GAC." + endl );
                    break;

                case EXITRC.REGISTRY_SECURITY_EXCEPTION:
                    message.Append( "Unable to read from registry because of security constraints" );
                    message.Append( "Grant registry permissions to this assembly or " );
                    message.Append( "run with a user that has more privileges" );
                    break;

                case EXITRC.EXIT_UNKNOWN_ERROR:
                    message.Append( "Unknown error occurred." + endl );
                    break;
            } // switch on final exit code
            
            // Appended for every code, including those with no case above.
            message.Append( endl + "NOTE: Re-running program with the -verbose option will show more detail." + endl );

            return message.ToString();
        }

        /// <summary>
        /// Display usage information for this program.
        /// </summary>
        private void DisplayUsage() 
        {
            String endl = Environment.NewLine;
            String usage = " db2nmpcfg [options]         " + endl +
                           "                             " + endl +              
                           " options:                    " + endl +
                           "   -level  <LEVEL>     (Mandatory) Specifies the level of the provider. (ex: 9.1.0 or 9.1.1, etc,  or all) " + endl +
			               "   -db2path <DB2DIR>   (Recommended.  Needed for non-default install) Specifies the location of the SQLLIB. (ex: \"C:\\program files\\ibm\\sqllib\").  " + endl +
                           "                        This directory MUST exist. " + endl +
                           "   -copyname <COPY>     Name of the copy being registered or unregistered.  By default set to the copy installed in <DB2DIR>, if -db2path is specified, " + endl +
                           "                        or, in same location as db2nmpcfg being run, if -db2path is not specified." + endl +
                           "   -register           (Default) Registers the provider." + endl +
                           "   -unregister          Unregisters the provider for the given level." + endl +
                           "   -migratev8           Adds redirection for v8.1 providers to v9.1 providers. " + endl +
                           "   -migrateids          Adds redirection for IDS.NET providers to IDS .NET common provider " + endl +
                           "   -unmigrateids        (No other options allowed) Removes redirection for IDS.NET providers to IDS .NET common provider " + endl +
                           "   -silent              Silent mode. " + endl +
                           "   -v[erbose]           Verbose mode. " + endl +
                           "   -logfile <LOGFILE>   Specifies the file to log the outputs." + endl +
                           "   -onlynetf20          Only config the 2.0 provider (ie. update only v2.0 machine.config) " + endl +
                           "   -info                Displays current configuration. " + endl +
                           "   -?|help              Displays this usage text." + endl +
                           " " + endl +
                           " " + endl +
                           "Examples: " + endl +
                           "  1. Register the 9.1.0 (GA specific) level of the provider specifying " + endl +
                           "     the DB2PATH and do v8 migration: " + endl +
                           "                                      " + endl +
                           "      db2nmpcfg -register -level 9.1.0 -db2path \"c:\\program files\\ibm\\sqllib\" -migratev8 " + endl +
                           "                                                                           " + endl +
                           "  2. Unregister the 9.1.0 (GA specific) level of the provider: " + endl +
                           "                                                               " + endl +
                           "      db2nmpcfg -unregister -level 9.1.0                       " + endl +
                           "                                                               " + endl +
                           "  3. Unregister all providers (used when uninstalling all DB2 from the system) " + endl +
                           "                                                               " + endl +
                           "      db2nmpcfg -unregister -level all                         " + endl +
                           "                                                               ";
            Console.WriteLine( usage );
            Console.WriteLine();

            // Always ends the program, so every DisplayUsage call inside ProcessArgs is final.
            ProgramExit( EXITRC.EXIT_DISPLAYED_USAGE );
        } // DisplayUsage()


        /// <summary>
        /// Retrieve all command line arguments.
        /// </summary>
        /// <param name="rgArgs">Command line parameters</param>
        private void ProcessArgs( String[] rgArgs ) 
        {
            String strParam = String.Empty;
            String strLogFile = String.Empty;
            Boolean bLevelRequired = false;
            String strDB2Path = String.Empty;

            // At this point _bSilent is still its default true and no log file is open, so this
            // message has no visible output.
            Log("Process command line arguments" );

            try 
            {
                // Main loop over the args
                for( int i = 0; i < rgArgs.Length; i++ ) 
                {
                    // Every argument must start with '-' unless it was consumed as the value of
                    // the option before it; anything else shows usage and ends the program.
                    if( (rgArgs[i]).StartsWith("-") ) 
                    {
                        // Options are matched by prefix after lowercasing, in the order below.
                        // Example: "-verbose" and "-v" both hit "v", "-help" hits "h" and
                        // "-logfile" hits "log"; "-registerx" still counts as register.
                        strParam = rgArgs[i].Substring( 1 ).ToLowerInvariant();

                        // -register also turns on report-server registration and makes a level
                        // mandatory.
                        if ( strParam.StartsWith ("register") ) 
                        {
                            _bRegister = true;
                            bLevelRequired = true;
							_bReportServerAction = true;
							_bRegisterReportServer = true;
                        }
                        //Start - DB2 ReportServer 
                        else if (strParam.StartsWith("reportserver_register"))
                        {
                          // Report-server only, with no level required; _bRegister false sends the
                          // later machine.config pass into its unregister branch.
                          _bReportServerAction = true;
                          _bRegisterReportServer = true;
                          _bRegister = false;
                        }
                        //End - DB2 ReportServer 
                        else if ( strParam.StartsWith( "unregister" ) ) 
                        {
                            // -unregister removes report-server entries too and makes a level
                            // mandatory.
                            _bRegister = false;
                            bLevelRequired = true;
							_bReportServerAction = true;
							_bRegisterReportServer = false;                             
                        }
                        //Start - DB2 ReportServer 
                        else if (strParam.StartsWith("reportserver_unregister"))
                        {
                           _bReportServerAction = true;
                          _bRegisterReportServer = false;
                          _bRegister = false;
                        }
                        //End - DB2 ReportServer 
                        else if ( strParam.StartsWith( "nosave" ) ) 
                        {
                            _bSave = false;
                        }
                        else if ( strParam.StartsWith( "level" ) ) 
                        {
                            try 
                            {
                                // A missing value throws IndexOutOfRangeException, which the catch
                                // below turns into a usage exit.
                                String value = rgArgs[i+1];
                                if ( value != null ) 
                                {
                                    _FPLevel = value;
                                    // Skips over the value just consumed so it is not read as an
                                    // option.
                                    i++;
                                }
                            }
                            catch ( Exception ) 
                            {
                                Log( strParam + " needs to be followed by the provider level.");
                                DisplayUsage();
                            }
                        }
                        else if ( strParam.StartsWith ( "migratev8" )) 
                        {
                            _bMigrateV8 = true;
                        }
                        else if ( strParam.StartsWith ( "onlynetf20") )
                        {
                            _bConfig20Only = true;
                        }
                        else if ( strParam.StartsWith ( "onlynetf40") ) 
                        {
                            _bConfig40Only = true;
                        }
                        else if ( strParam.StartsWith( "migrateids" ) ) 
                        {
                            _bMigrateIDS = true;
                        }
                        else if ( strParam.StartsWith( "unmigrateids" ) ) 
                        {
                            // -unmigrateids must be the only argument; anything alongside it shows
                            // usage and ends the program. With no level it then sets
                            // _bOnlyMigrateIDS in the checks after the loop.
                            _bRegister = false;
                            _bMigrateIDS = true;

                            if (rgArgs.Length > 1) 
                            {
                                Console.WriteLine("ERROR: -unmigrateids is not compatible with any other options");
                                Console.WriteLine();
                                DisplayUsage();
                            }
                        } 
                        else if ( strParam.StartsWith( "silent" ) ) 
                        {
                            // -silent sets both flags; a later -v clears _bSilent again but
                            // _bSilentSpecifiedExplictly stays true.
                            _bSilent = true;
                            _bSilentSpecifiedExplictly = true;
                        }
                        else if ( strParam.StartsWith( "v" ) ) 
                        {
                            _bSilent = false;
                        }
                        else if ( strParam.StartsWith( "db2path" ) ) 
                        {
                            try 
                            {
                                String value = rgArgs[i+1];
                                if ( value != null ) 
                                {
                                    i++; // read the next param and point over it.
                                    // Stored locally and applied after parsing, and only when
                                    // registering.
                                    strDB2Path = value;
                                }
                            }
                            catch ( Exception ) 
                            {
                                Log( strParam + " needs to be followed by the location of the SQLLIB");
                                DisplayUsage();
                            }
                        }
                        else if ( strParam.StartsWith( "info" ) ) 
                        {
                            // -info forces console output and turns registration off; the level
                            // checks after the loop are skipped for it.
                            _bSilent = false;
                            _bDisplayInfo = true;
                            _bRegister = false;
                        }
                        else if ( strParam.StartsWith( "log" ) ) 
                        {
                            //  -logfile is getting utilized
                            String value = rgArgs[i+1];
                            // Unlike -level, a missing value here is not caught locally: the
                            // IndexOutOfRangeException reaches the outer catch and is rethrown to
                            // Main, which exits with EXIT_UNKNOWN_ERROR.
                            if ( value != null ) 
                            {
                                strLogFile = value;
                                i++; // read the next param and point over it.
                            }
                        }
                        else if ( strParam.StartsWith( "break" ) ) 
                        {
                            // Debugger.Break signals a breakpoint so a debugger can stop at this
                            // point of parsing.
                            Debugger.Break();
                        }
                        else if ( ( strParam.StartsWith( "?" ) ) || ( strParam.StartsWith("h") ) )  
                        {
                            //  just display the usage
                            DisplayUsage();
                        }
                        else if ( strParam.StartsWith( "copyname" ) ) 
                        {
                            try 
                            {
                                String value = rgArgs[i+1];
                                if ( value != null ) 
                                {
                                    i++; // read the next param and point over it.
                                    _db2CopyName = value;
                                }
                            }
                            catch ( Exception ) 
                            {
                                Log( strParam + " needs to be followed by the name of the copy");
                                DisplayUsage();
                            }
                        }
                        else 
                        {
                            // Unknown options show usage and end the program.
                            DisplayUsage();
                        }
                    }
                    else 
                    {
                        DisplayUsage();
                    }      
                }
            } // try
            catch ( Exception ex ) 
            {
                Log( ex.ToString() );
                // The exception, already logged, is rethrown to Main, whose catch prints it and
                // exits with EXIT_UNKNOWN_ERROR.
                throw ex;
            }        

            //  User can request display info without specifying a level.
            //  For all else, they need to tell us a level.
            if ( !_bDisplayInfo ) 
            {
                // Missing level: IDS migration switches to only-IDS mode; otherwise it is an error
                // unless this is a report-server-only run without -register or -unregister.
                if ( ( _FPLevel == null ) || ( _FPLevel == String.Empty ) )
                {
                    if ( _bMigrateIDS )
                    {
                        _bOnlyMigrateIDS = true;
                    }
                    else if ( !_bReportServerAction || bLevelRequired )
                    {
                        // Under -silent the error is only logged and the run continues with an
                        // empty level.
                        if ( _bSilentSpecifiedExplictly )
                        {
                            Log("The mandatory argument, -level, was not specified");
                        }
                        else
                        {
                            Console.WriteLine("ERROR: The mandatory argument, -level, was not specified");
                            Console.WriteLine();
						    DisplayUsage();                            
                        }
                    }
                }
                else 
                {
                    _FPLevel = _FPLevel.Trim();

                    // Any level starting with "all", in any case, counts; it is valid only
                    // together with an unregister.
                    if ( _FPLevel.ToLowerInvariant().StartsWith("all") )
                    {
                        if ( !_bRegister ) 
                        {
                            _bUninstallAll = true;
                        }
                        else 
                        { 
                            if ( _bSilentSpecifiedExplictly )
                            {
                                Log("The level 'ALL' specified is only valid when used with -unregister");
                            }
                            else
                            {
                                Console.WriteLine("ERROR: The level 'ALL' specified is only valid when used with -unregister");
                                Console.WriteLine();
						        DisplayUsage();                            
                            }
                        }
                    }
                    else if ( !_FPLevel.ToLowerInvariant().StartsWith("none")) 
                    {
                        //  This may eventually contain more info, but for now, we just need it to contain
                        //  two periods (x.y.z)
                        int countPeriods = 0;

                        for (int c = 0; c < _FPLevel.Length; ++c)
                        {
                            if (_FPLevel[c] =='.') 
                            {
                                ++countPeriods;
                            }
                        }

                        if ( countPeriods != 2) 
                        {
                            if ( _bSilentSpecifiedExplictly )
                            {
                                Log("The level specified is not a valid release level (eg. 9.1.0)");
                            }
                            else
                            {
                                Console.WriteLine("ERROR: The level specified is not a valid release level (eg. 9.1.0)");
                                Console.WriteLine();
						        DisplayUsage();                            
                            }
                        }
                    }
                }
            }

            // The log file is opened only after parsing, so messages from parsing never reach it;
            // AutoFlush keeps it current up to any exit.
            if ( ( strLogFile != null ) && ( strLogFile != String.Empty ) ) 
            {
                try 
                {
                    _LogWriter = new StreamWriter(strLogFile);
                    _LogWriter.AutoFlush = true;
                    _LogWriter.WriteLine( "Start " + DateTime.Now );
                }
                catch ( Exception ex ) 
                {
                    Log( ex.ToString() );
                    ProgramExit( EXITRC.EXIT_UNABLE_TO_WRITE_TO_LOGILE );
                }
            }

            // -db2path is honoured only when registering; a directory that does not exist ends the
            // program with EXIT_INVALID_DB2PATH_SPECIFIED.
            if ( _bRegister && ( strDB2Path != null ) && ( strDB2Path != String.Empty ) )
            {
                DirectoryInfo db2Info = new DirectoryInfo( strDB2Path );

                if ( db2Info.Exists ) 
                {
                    _DB2Path = strDB2Path;
                }
                else 
                {
                    Log( "The DB2PATH specified, " + strDB2Path + ", does not exist" );
                    ProgramExit ( EXITRC.EXIT_INVALID_DB2PATH_SPECIFIED );
                }
            }
        }


        //Start - DB2 ReportServer 
        private void ProcessReportServer(String _DB2Path, String _FPLevel, Boolean _bRegisterReportServer)
        {
            // Client designer files are handled first, then each report-server instance; the add
            // or remove direction comes from _bRegisterReportServer.
            ProcessRSClientConfigFile();
            ProcessRSServerConfigFile();
        }

        private void GetRSServerConfigFile(String pSqlServerVersion, out String pReportServerConfig, out String pSrvpolicyConfig)
        {
            // Both outputs start empty and are set only for files that exist, so callers can pass
            // empty paths straight to the add and remove helpers, which skip them.
            pReportServerConfig = String.Empty;
            pSrvpolicyConfig = String.Empty;
            String RSPathPattern = @"Reporting Services\ReportServer";
            String reportserver_config = String.Empty;
            String rssrvpolicy_config = String.Empty;
                    
            String RequiredSQLServerVersion = pSqlServerVersion;
            // The install folder comes from the instance's Setup key, with a fixed default folder
            // as the fallback when the key or value is missing.
            String rsInstallDir = GetSqlServerInstallDir(RequiredSQLServerVersion);
            if ((rsInstallDir == null) || (rsInstallDir == String.Empty))
            {
                rsInstallDir = GetSqlServerInstallDir();
            }
            // Example: install folder X:\P and instance INST give X:\P\INST\Reporting
            // Services\ReportServer.
            String absolutePath = rsInstallDir + Path.DirectorySeparatorChar + RequiredSQLServerVersion + Path.DirectorySeparatorChar + RSPathPattern;
            DirectoryInfo rsInstallLoc = new DirectoryInfo(absolutePath);
            if (rsInstallLoc.Exists)
            {
                reportserver_config = absolutePath + Path.DirectorySeparatorChar + "rsreportserver.config";
                rssrvpolicy_config = absolutePath + Path.DirectorySeparatorChar + "rssrvpolicy.config";
                    
                if ( File.Exists(reportserver_config))
                {
                    pReportServerConfig = reportserver_config;
                }
                else
                {
                    Log("File does not exist: " + reportserver_config);
                }       
                    
                if ( File.Exists(rssrvpolicy_config))
                {
                    pSrvpolicyConfig = rssrvpolicy_config;
                }
                else
                {
                    Log("File does not exist: " + rssrvpolicy_config);
                }
                    
                if ((pReportServerConfig == null) || (pReportServerConfig == String.Empty) )
                {
                    //No Report server found
                    return;
                }
                if ((pSrvpolicyConfig == null) || (pSrvpolicyConfig == String.Empty) )
                {
                    //No Report server found
                    return;
                }
            }
            else
            {
                return;
            }       
        }
        private void GetRSClientConfigFiles(String pVisualStudioVersion, out String pDesginerFile,  out String pPreviewPolicyConfigFile,
                                            out String pDevenvexeConfigFile,
                                            out String  pPreviewProcessingServiceConfigFile,
                                            out String  pRSReportHostConfigFile)
        {
                
            pDesginerFile = String.Empty;
            pPreviewPolicyConfigFile = String.Empty;
            pDevenvexeConfigFile = String.Empty;
            pPreviewProcessingServiceConfigFile = String.Empty;
            pRSReportHostConfigFile = String.Empty;
             
            String  PrivateAssembliesPath = String.Empty;
                    
            String RequiredVisualStudioVersion = pVisualStudioVersion;
            RegistryKey rkLocalMachine = Registry.LocalMachine;
            RegistryKey rkPackageKey = null;
            // The argument is a full registry path under HKLM; a missing key leaves every output
            // empty.
            rkPackageKey = RegistryOpenSubKey(rkLocalMachine, RequiredVisualStudioVersion);
                    
            if (rkPackageKey != null)
            {
                String packagefilepath = RegistryGetValue(rkPackageKey, "InstallDir");
                // InstallDir is joined to "PrivateAssemblies" without a separator, so the value is
                // expected to end with one.
                String RSDesgigner = packagefilepath + @"PrivateAssemblies" + Path.DirectorySeparatorChar + "RSReportDesigner.config";
                if (File.Exists(RSDesgigner))
                {
                    pDesginerFile = RSDesgigner;
                }
                else
                {
                    Log("File does not exist: " + RSDesgigner);
                    // Files are checked in a fixed order and the method returns at the first
                    // missing one, leaving the later outputs empty.
                    return;
                }
                String PreviewPolicyConfigFile = packagefilepath + @"PrivateAssemblies" + Path.DirectorySeparatorChar + "RSPreviewPolicy.config";
                if (File.Exists(PreviewPolicyConfigFile))
                {
                    pPreviewPolicyConfigFile = PreviewPolicyConfigFile;
                }
                else
                {
                    Log("File does not exist: " + PreviewPolicyConfigFile);
                    return;
                }
                        
                //Applicable for binding redirects
                if (pVisualStudioVersion.EndsWith("10.0") || pVisualStudioVersion.EndsWith("11.0"))
                {
                    //devenv.exe.config
                    String devenvconfig = packagefilepath  + Path.DirectorySeparatorChar + "devenv.exe.config";
                            
                    // The binding-redirect targets are only looked up for keys ending in 10.0 or
                    // 11.0.
                    if (File.Exists(devenvconfig))
                    {
                        pDevenvexeConfigFile = devenvconfig;
                    }
                    else
                    {
                        Log("File does not exist: " + devenvconfig);
                        return;
                    }

                    String PreviewProcessingService = packagefilepath + @"PrivateAssemblies" + Path.DirectorySeparatorChar + "PreviewProcessingService.exe.config";
                    if (File.Exists(PreviewProcessingService))
                    {
                        pPreviewProcessingServiceConfigFile = PreviewProcessingService;
                    }
                    else
                    {
                        Log("File does not exist: " + PreviewProcessingService);
                        return;
                    }

                    String RSReportHostConfig = packagefilepath + @"PrivateAssemblies" + Path.DirectorySeparatorChar + "RSReportHost.exe.config";
                    if (File.Exists(RSReportHostConfig))
                    {
                        pRSReportHostConfigFile = RSReportHostConfig;
                    }
                    else
                    {
                        // The report-host file is the last check, so a missing one is only logged.
                        Log("File does not exist: " + RSReportHostConfig);
                    }
                }//end if (pVisualStudioVersion.EndsWith("10.0") || pVisualStudioVersion.EndsWith("11.0"))                     
            }
        }

        private void ProcessRSServerConfigFile()
        {
            string SQLServerRSInstancePath = "SOFTWARE\\Microsoft\\Microsoft SQL Server\\Instance Names\\RS";

            RegistryKey rkLocalMachine = Registry.LocalMachine;
            RegistryKey rkPackageKey = null;
            // The data of each value under this key is used as the instance's folder name and
            // Setup key name.
            rkPackageKey = RegistryOpenSubKey(rkLocalMachine, SQLServerRSInstancePath);
            if (rkPackageKey != null)
            {
                string RSInstance;
                string[] rsINames = rkPackageKey.GetValueNames();
                for (int i = 0; i < rsINames.Length; i++)
                {
                    RSInstance = RegistryGetValue(rkPackageKey, rsINames[i]);

                    // The same two fields are overwritten for each instance; a missing file leaves
                    // an empty path that the helpers skip.
                    GetRSServerConfigFile(RSInstance, out _RS_rsreportserver_config, out _RS_rssrvpolicy_config);
                    Log("RS Server File for Sql Server rsreportserver.config" + _RS_rsreportserver_config);
                    Log("RS Server File for Sql Server rssrvpolicy.config" + _RS_rssrvpolicy_config);

                    if (_bRegisterReportServer)
                    {  
                        AddRSConfigFile(_RS_rsreportserver_config);
                        AddRSConfigPolicyFile(_RS_rssrvpolicy_config);
                    }
                    else
                    {   
                        RemoveRSConfigFile(_RS_rsreportserver_config);
                        RemoveRSConfigPolicyFile(_RS_rssrvpolicy_config);
                    }              
                }
            }
        }

        private void ProcessRSClientConfigFile()
        {   
            // Three package keys are processed in turn, 10.0, 11.0, then 9.0; for each, the
            // designer and preview-policy files are edited, and for the first two the
            // binding-redirect files as well.
            string VisualStudioVersion = @"SOFTWARE\Microsoft\VisualStudio\10.0";

            //Get the Designer config file for review services for sql 2010, 
            GetRSClientConfigFiles(VisualStudioVersion, out _RS2010_RSReportDesigner_config, out _RS2010_RSPreviewPolicy_config, 
                                    out _2010_devenv_config, out _2010_preview_Processing_Service_config, out _2010_RSReportHost_config);
            Log("RS Client File for VS2010 RSReportDesigner.config" + _RS2010_RSReportDesigner_config);
            Log("RS Client File for VS2010 RSPreviewPolicy.config" + _RS2010_RSPreviewPolicy_config);
            
            if (_bRegisterReportServer)
            {  
                AddRSConfigFile(_RS2010_RSReportDesigner_config);
                // false means add: both ReportingServices.Interfaces redirects are ensured in this
                // file.
                AddorRemoveRSbindingRedirect(_2010_devenv_config, false);
                AddorRemoveRSbindingRedirect(_2010_preview_Processing_Service_config, false);
                AddorRemoveRSbindingRedirect(_2010_RSReportHost_config, false);
                AddRSConfigPolicyFile(_RS2010_RSPreviewPolicy_config); 
            }
            else
            {  
                RemoveRSConfigFile(_RS2010_RSReportDesigner_config);
                // true means remove; AddorRemoveRSbindingRedirect decides per file which of the
                // two redirects goes.
                AddorRemoveRSbindingRedirect(_2010_devenv_config, true);
                AddorRemoveRSbindingRedirect(_2010_preview_Processing_Service_config, true);
                AddorRemoveRSbindingRedirect(_2010_RSReportHost_config, true);                
                RemoveRSConfigPolicyFile(_RS2010_RSPreviewPolicy_config);
            }

            //Get the Designer config file for review services for sql 2012
            VisualStudioVersion = @"SOFTWARE\Microsoft\VisualStudio\11.0";
            GetRSClientConfigFiles(VisualStudioVersion, out _RS2012_RSReportDesigner_config, out _RS2012_RSPreviewPolicy_config,
                                    out _2012_devenv_config, out _2012_preview_Processing_Service_config, out _2012_RSReportHost_config);
            Log("RS Client File for VS2012 RSReportDesigner.config" + _RS2012_RSReportDesigner_config);
            Log("RS Client File for VS2012 RSPreviewPolicy.config" + _RS2012_RSPreviewPolicy_config);
            
            if (_bRegisterReportServer)
            {  
                AddRSConfigFile(_RS2012_RSReportDesigner_config);
                AddorRemoveRSbindingRedirect(_2012_devenv_config, false);
                AddorRemoveRSbindingRedirect(_2012_preview_Processing_Service_config, false);
                AddorRemoveRSbindingRedirect(_2012_RSReportHost_config, false); 
                AddRSConfigPolicyFile(_RS2012_RSPreviewPolicy_config); 
            }
            else
            {  
                RemoveRSConfigFile(_RS2012_RSReportDesigner_config);
                AddorRemoveRSbindingRedirect(_2012_devenv_config, true);
                AddorRemoveRSbindingRedirect(_2012_preview_Processing_Service_config, true);
                AddorRemoveRSbindingRedirect(_2012_RSReportHost_config, true);
                RemoveRSConfigPolicyFile(_RS2012_RSPreviewPolicy_config);
            }

            //Get the Designer config file for review services for sql 2008
            VisualStudioVersion = @"SOFTWARE\Microsoft\VisualStudio\9.0";
            // The 9.0 pass has no binding-redirect step, so its last three outputs are not used
            // afterwards.
            GetRSClientConfigFiles(VisualStudioVersion, out _RS2008_RSReportDesigner_config, out _RS2008_RSPreviewPolicy_config,
                                    out _2010_devenv_config, out _2010_preview_Processing_Service_config, out _2010_RSReportHost_config);
            Log("RS Client File for VS2008 RSReportDesigner.config" + _RS2008_RSReportDesigner_config);
            Log("RS Client File for VS2008 RSPreviewPolicy.config" + _RS2008_RSPreviewPolicy_config);
           
           
            if (_bRegisterReportServer)
            {  
                AddRSConfigFile(_RS2008_RSReportDesigner_config);               
                AddRSConfigPolicyFile(_RS2008_RSPreviewPolicy_config);             
            }
            else
            {  
                RemoveRSConfigFile(_RS2008_RSReportDesigner_config);                
                RemoveRSConfigPolicyFile(_RS2008_RSPreviewPolicy_config);            
            }
           
            
        }

        private void RemoveRSConfigFile(string configFile)
        {
            //**********************remove the entries and save it to the file*      
            if ((configFile == null) || (configFile == String.Empty))
            {
                //No designer file found
                return;
            }

            // A load failure ends the program through LoadMachineConfig.
            XmlDocument configDoc = LoadMachineConfig(configFile);

            XmlElement root = configDoc.DocumentElement;
            // XPath names are case-sensitive, so Configuration, Data and Extension must be spelled
            // exactly like this in the file.
            string query = @"//Configuration//Data//Extension";
            string parentElem = @"//Configuration//Data";

            XmlNodeList FirstDataList = root.SelectNodes(query);
            // Removal is made through the first Data element found.
            XmlElement FirstParentDataElem = (XmlElement)root.SelectSingleNode(parentElem);
            bool bFound = false;
            //find out if there is already an element
            for (int i = 0; i < FirstDataList.Count; i++)
            {
                XmlElement elem = FirstDataList[i] as XmlElement;
                if (elem != null)
                {
                    string name = GetAttributeNonCaseSensitive(elem, "Name");
                    if (elem != null)
                    {
                        // Data extensions whose Name attribute trims to exactly "DB2" are removed.
                        if (name.Trim() == "DB2".Trim())
                        {
                            FirstParentDataElem.RemoveChild(elem);
                            bFound = true;
                        }
                    }
                }
            }

            // Each section is saved separately and only when something was removed from it.
            if (bFound)
            {
                configDoc.Save(configFile);
            }
            //----2nd set
            query = @"//Configuration//Designer//Extension";
            parentElem = @"//Configuration//Designer";

            FirstDataList = root.SelectNodes(query);
            FirstParentDataElem = (XmlElement)root.SelectSingleNode(parentElem);
            bFound = false;
            //find out if there is already an element
            for (int i = 0; i < FirstDataList.Count; i++)
            {
                XmlElement elem = FirstDataList[i] as XmlElement;
                if (elem != null)
                {
                    string name = GetAttributeNonCaseSensitive(elem, "Name");
                    if (elem != null)
                    {
                        // Designer extensions are matched against a different fixed Name value
                        // than the data extensions above.
                        if (name.Trim() == "IBM")
                        {
                            FirstParentDataElem.RemoveChild(elem);
                            bFound = true;
                        }
                    }
                }
            }

            if (bFound)
            {
                configDoc.Save(configFile);
            }
        }

        private void RemoveRSConfigPolicyFile(string configFile)
        {
            //**********************remove the entries and save it to the file         
            if ((configFile == null) || (configFile == String.Empty))
            {
                //No designer file found
                return;
            }

            XmlDocument configDoc = LoadMachineConfig(configFile);

            XmlElement root = configDoc.DocumentElement;

            string query = @"//configuration//mscorlib//security//policy//PolicyLevel//CodeGroup";
            string parentElem = @"//configuration//mscorlib//security//policy//PolicyLevel";

            XmlNodeList FirstDataList = root.SelectNodes(query);
            XmlElement FirstParentDataElem = (XmlElement)root.SelectSingleNode(parentElem);
            bool bFound = false;
            //find out if there is already an element
            for (int i = 0; i < FirstDataList.Count; i++)
            {
                XmlElement elem = FirstDataList[i] as XmlElement;
                if (elem != null)
                {
                    string name = GetAttributeNonCaseSensitive(elem, "Name");
                    if (elem != null)
                    {
                        // Only code groups named exactly IBM.Data.DB2 under the PolicyLevel path
                        // are removed; the file is saved only when one was.
                        if (name.Trim() == "IBM.Data.DB2")
                        {
                            FirstParentDataElem.RemoveChild(elem);
                            bFound = true;
                        }
                    }
                }
            }

            if (bFound)
            {
                configDoc.Save(configFile);
            }
        }

        private void AddRSConfigFile(string configFile)
        {
            //**********************add the new entries and save it to the file     
            if ((configFile == null) || (configFile == String.Empty))
            {
                //No designer file found
                return;
            }

            // A load failure ends the program through LoadMachineConfig.
            XmlDocument configDoc = LoadMachineConfig(configFile);

            //**********************add the new entries and save it to the file     
            string query = @"//Configuration//Data//Extension";
            string parentElem = @"//Configuration//Data";

            // Both lists are selected before the new element is appended, so the comparison below
            // never sees the new element itself.
            XmlNodeList FirstDataList = configDoc.SelectNodes(query);
            XmlNodeList FirstParentDataElem = configDoc.SelectNodes(parentElem);
            string firstPotentialName = "DB2".Trim();
            // Type string of the data extension; its version literal is fixed here rather than
            // taken from -level.
            string firstPotentialValue = ("IBM.Data.DB2.DB2ConnExtn, IBM.Data.DB2, " + "Version=9.0.0.2" + ", Culture=" + DB2NMPCFGConstants.CULTURE + ", PublicKeyToken=" + DB2NMPCFGConstants.NTK_127).Trim();
            bool bFound = false;
            XmlElement myDB2DataSection = configDoc.CreateElement("Data");
            XmlElement myDB2data25Ext = configDoc.CreateElement("Extension");
            myDB2data25Ext.SetAttribute("Name", firstPotentialName);
            myDB2data25Ext.SetAttribute("Type", firstPotentialValue);
            // The new Extension goes into the last Data element in document order.
            XmlElement FirstParentDataElem2 = FirstParentDataElem[FirstParentDataElem.Count - 1] as XmlElement;
            FirstParentDataElem2.AppendChild(myDB2data25Ext);

            //find out if there is already an element (i.e. any ds for DB2Connection is present)
            for (int i = 0; i < FirstDataList.Count; i++)
            {
                XmlElement elem = FirstDataList[i] as XmlElement;
                if (elem != null)
                {
                    //***Case 1: if found match for entire node then match will be true              
                    if ((myDB2data25Ext.InnerXml == elem.InnerXml) && ((myDB2data25Ext.OuterXml == elem.OuterXml)))
                    {
                        // Only an element with the identical serialized form counts, so a
                        // different attribute order, extra attribute or changed spacing makes the
                        // entry look absent.
                        bFound = true;
                        Log("Found entry for our generic provider in " + _RS2008_RSReportDesigner_config);
                    }
                }
            }

            // The file is saved only when no identical data extension existed.
            if (!bFound)
            {
                configDoc.Save(configFile);
            }

            //----2nd set
            query = @"//Configuration//Designer//Extension";
            parentElem = @"//Configuration//Designer";

            FirstDataList = configDoc.SelectNodes(query);
            FirstParentDataElem = configDoc.SelectNodes(parentElem);
            // Second set: a designer extension named "DB2" is added to the last Designer element,
            // with the same compare-then-save rule.
            firstPotentialName = "DB2".Trim();
            firstPotentialValue = ("Microsoft.ReportingServices.QueryDesigners.VDTQueryDesigner,Microsoft.ReportingServices.QueryDesigners").Trim();
            bFound = false;
            XmlElement myDB2DesignerSection = configDoc.CreateElement("Designer");
            XmlElement myDB2designerExt = configDoc.CreateElement("Extension");
            myDB2designerExt.SetAttribute("Name", firstPotentialName);
            myDB2designerExt.SetAttribute("Type", firstPotentialValue);
            XmlElement FirstParentDataElemDesigner2 = FirstParentDataElem[FirstParentDataElem.Count - 1] as XmlElement;
            // Without any Designer element the method stops; the data section may already have
            // been saved above.
            if (FirstParentDataElemDesigner2 == null)
            {
                return;
            }

            FirstParentDataElemDesigner2.AppendChild(myDB2designerExt);

            for (int i = 0; i < FirstDataList.Count; i++)
            {
                XmlElement elem = FirstDataList[i] as XmlElement;
                if (elem != null)
                {
                    //***Case 1: if found match for entire node then match will be true              
                    if ((myDB2designerExt.InnerXml == elem.InnerXml) && ((myDB2designerExt.OuterXml == elem.OuterXml)))
                    {
                        bFound = true;
                        Log("Found entry for our generic provider in " + _RS2008_RSReportDesigner_config);
                    }
                }
            }

            if (!bFound)
            {
                configDoc.Save(configFile);
            }
        }

        private void AddRSConfigPolicyFile(string configFile)
        {
            //**********************add the new entries and save it to the file    
            if ((configFile == null) || (configFile == String.Empty))
            {
                //No designer file found
                return;
            }

            Boolean bFound = false;
            XmlDocument configDoc = LoadMachineConfig(configFile);

            string query = @"//configuration//mscorlib//security//policy//PolicyLevel//CodeGroup";
            string parentElem = @"//configuration//mscorlib//security//policy//PolicyLevel";

            XmlNodeList FirstPolicyList = configDoc.SelectNodes(query);
            XmlNodeList FirstParentPolicyElem = configDoc.SelectNodes(parentElem);

            XmlElement policyMachineSections = configDoc.CreateElement("PolicyLevel");
            XmlElement policycode25Group = configDoc.CreateElement("CodeGroup");
            // A full-trust UnionCodeGroup whose membership is a URL condition naming the provider
            // DLL under the SQLLIB bin\netf20_32 folder.
            policycode25Group.SetAttribute("class", "UnionCodeGroup");
            policycode25Group.SetAttribute("version", "1");
            policycode25Group.SetAttribute("PermissionSetName", "FullTrust");
            policycode25Group.SetAttribute("Name", "IBM.Data.DB2");
            string desc = @"This code group grants IBM.Data.DB2 code full trust.";
            policycode25Group.SetAttribute("Description", desc);

            XmlElement myDB2policycode25 = configDoc.CreateElement("IMembershipCondition");
            myDB2policycode25.SetAttribute("class", "UrlMembershipCondition");
            myDB2policycode25.SetAttribute("version", "1");
            char separator = Path.DirectorySeparatorChar;
            // Example: _DB2Path X:\S gives X:\S\bin\netf20_32\IBM.Data.DB2.dll. _DB2Path comes
            // from GetDB2Path, which Run calls whenever report-server registration is on.
            String sUrl = _DB2Path + separator + "bin" + separator + "netf20_32" + separator + "IBM.Data.DB2.dll";
            myDB2policycode25.SetAttribute("Url", sUrl);
            policycode25Group.AppendChild(myDB2policycode25);
            // The code group goes into the last PolicyLevel element in document order.
            XmlElement FirstParentPolicyElem2 = FirstParentPolicyElem[FirstParentPolicyElem.Count - 1] as XmlElement;
            FirstParentPolicyElem2.AppendChild(policycode25Group);

            for (int i = 0; i < FirstPolicyList.Count; i++)
            {
                XmlElement elem = FirstPolicyList[i] as XmlElement;
                if (elem != null)
                {
                    //***Case 1: if found match for entire node then match will be true              
                    if ((policycode25Group.InnerXml == elem.InnerXml) && ((policycode25Group.OuterXml == elem.OuterXml)))
                    {
                        // An identical code group means the file is left unchanged on disk.
                        bFound = true;
                        Log("Found entry for our generic provider in " + configFile);
                    }
                }
            }

            if (!bFound)
            {
                configDoc.Save(configFile);
            }
        }

        private string GetSqlServerInstallDir()
        {
            // Fixed fallback folder used when the instance's Setup key gives no install folder.
            String rsInstallLoc = String.Empty;
            //RSInstyallDir path : ,"C:\Program Files\Microsoft SQL Server\100", "C:\Program Files\Microsoft SQL Server\110"
            rsInstallLoc = "C:\\Program Files\\Microsoft SQL Server";

            return rsInstallLoc;
        }

        private string GetSqlServerInstallDir(String pInstanceName)
        {
            string sqlServerInstyallDir = String.Empty;
            //RSVersionPath : , pattern = @"SOFTWARE\Microsoft\Microsoft SQL Server\100\Setup", @"SOFTWARE\Microsoft\Microsoft SQL Server\110\Setup"
            string SQLServerVersionPath = "SOFTWARE\\Microsoft\\Microsoft SQL Server\\" + pInstanceName + "\\Setup";

            RegistryKey rkLocalMachine = Registry.LocalMachine;
            RegistryKey rkPackageKey = null;
            // Returns "" when the key is missing and null when the SqlProgramDir value is missing;
            // the caller treats both the same way.
            rkPackageKey = RegistryOpenSubKey(rkLocalMachine, SQLServerVersionPath);

            if (rkPackageKey != null)
            {
                sqlServerInstyallDir = RegistryGetValue(rkPackageKey, "SqlProgramDir");
            }

            return sqlServerInstyallDir;
        }        
       
        /// <summary>
        /// The the name of the current db2 copy
        /// </summary>
        /// <returns></returns>
        private String GetDB2CopyName()
        {
            String db2CopyName = String.Empty;
            
            // An explicit -copyname wins and no registry lookup is made.
            if ( _db2CopyName != String.Empty )
            {
                // get the copy name from user input
                db2CopyName = _db2CopyName;
            }
            else 
            {
                // try to identify the copy name from the DB2 path
                String db2PathName = GetDB2Path();

                // get the installed copies
                RegistryKey rkInstalledCopies = RegistryOpenSubKey(Registry.LocalMachine, "SOFTWARE\\IBM\\DB2\\InstalledCopies");
                // Each installed copy is a subkey whose "DB2 Path Name" value is compared with the
                // SQLLIB path.
                String[] subKeys = rkInstalledCopies.GetSubKeyNames();

                foreach (String clientCopy in subKeys)
                {
                    RegistryKey clientKeyCopy = RegistryOpenSubKey(rkInstalledCopies,clientCopy);

                    String clientLocPath = RegistryGetValue(clientKeyCopy, "DB2 Path Name");

                    // Both paths are normalised with GetFullPath and trailing backslashes are
                    // trimmed before a case-insensitive compare. Example: "X:\S\" and "x:\s"
                    // match.
                    if (string.Equals(Path.GetFullPath(db2PathName).TrimEnd('\\'), 
                                      Path.GetFullPath(clientLocPath).TrimEnd('\\'), StringComparison.InvariantCultureIgnoreCase) )
                    {
                        db2CopyName = clientCopy;
                        break;
                    }
                }
            }

            // An empty result means no installed copy sits at the SQLLIB path, which makes
            // IsDefaultCopy return false.
            Log( "Identified current copy as " + db2CopyName );
            return db2CopyName;

        }
        /// <summary>
        /// The the db2 copy configured to be default entry point clients
        /// </summary>
        /// <returns></returns>
        private bool IsDefaultCopy()
        {
            // A missing key or value gives no default, so the answer is false and GetDB2CopyName
            // is not called.
            RegistryKey rkInstalledCopies = RegistryOpenSubKey(Registry.LocalMachine, "SOFTWARE\\IBM\\DB2\\InstalledCopies");
            String defaultClientCopy = RegistryGetValue(rkInstalledCopies, "DefaultClientInterfaceCopy");

            Log( "DefaultClientInterfaceCopy is set to " + defaultClientCopy );
            // The names must match exactly, case included. GetDB2CopyName, and through it
            // GetDB2Path, runs only when a default is recorded, and can end the program if no
            // SQLLIB path is found.
            if (!String.IsNullOrEmpty(defaultClientCopy)
                && defaultClientCopy.Equals(GetDB2CopyName()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applicable for Visual Studio 2010 and later. Devenv.exe.config needs to be updated as the Microsoft.ReportingServices.Interfaces
        /// which was 9.0.0.0 in Visual Studio 2008 is now 10.0.0.0 referenced by the MSChart controls
        /// </summary>
        private void AddorRemoveRSbindingRedirect(string configFile, bool bRemove)
        {
            //**********************add the new entries and save it to the file    
            if ((configFile == null) || (configFile == String.Empty))
            {
                //No designer file found
                return;
            }

            // A load failure ends the program through LoadMachineConfig.
            XmlDocument configDoc = LoadMachineConfig(configFile);

            // BIND- Create an XmlNamespaceManager for resolving namespaces.
            XmlNamespaceManager manager = new XmlNamespaceManager(configDoc.NameTable);
            // BIND- Map the "bindings" prefix to the assembly binding namespace.
            manager.AddNamespace("bindings", "urn:schemas-microsoft-com:asm.v1");

            // BIND- Select the assemblyBinding and dependentAssembly nodes.
            XmlNodeList assemblyBindingNodes = configDoc.SelectNodes("//bindings:assemblyBinding",manager);
            // Both lists cover the whole document, not just one assemblyBinding.
            XmlNodeList dependentBindingNodes = configDoc.SelectNodes("//bindings:dependentAssembly",manager);

            Boolean bFoundBinding = false;
            Boolean bFoundBindingOld = false;

            // The file is written only when something was added or removed.
            bool bSaveChanges = false;

            //if already not present binding redirect for Microsoft.ReportingServices.Interfaces from 10.0.0.0 to 11.0.0.0
            XmlElement dependentAssemblyMicrosoftReportingServicesInterfacesV110 = configDoc.CreateElement("dependentAssembly", "urn:schemas-microsoft-com:asm.v1");
            // These detached elements serve both as templates for comparison and as the nodes
            // appended when adding.
            XmlElement assemblyIdentityMicrosoftReportingServicesInterfacesV110 = configDoc.CreateElement("assemblyIdentity", "urn:schemas-microsoft-com:asm.v1");
            assemblyIdentityMicrosoftReportingServicesInterfacesV110.SetAttribute("name", "Microsoft.ReportingServices.Interfaces");
            assemblyIdentityMicrosoftReportingServicesInterfacesV110.SetAttribute("publicKeyToken", "89845dcd8080cc91");
            assemblyIdentityMicrosoftReportingServicesInterfacesV110.SetAttribute("culture", "neutral");

            XmlElement bindingRedirectChartV110 = configDoc.CreateElement("bindingRedirect", "urn:schemas-microsoft-com:asm.v1");
            bindingRedirectChartV110.SetAttribute("oldVersion", "10.0.0.0");
            bindingRedirectChartV110.SetAttribute("newVersion", "11.0.0.0");

            // Edits go to the last assemblyBinding in document order.
            XmlElement FirstParentBindingElem = assemblyBindingNodes[assemblyBindingNodes.Count - 1] as XmlElement;

            dependentAssemblyMicrosoftReportingServicesInterfacesV110.AppendChild(assemblyIdentityMicrosoftReportingServicesInterfacesV110);
            dependentAssemblyMicrosoftReportingServicesInterfacesV110.AppendChild(bindingRedirectChartV110);

            XmlElement dependentAssemblyMicrosoftReportingServicesInterfaces = configDoc.CreateElement("dependentAssembly", "urn:schemas-microsoft-com:asm.v1");
            XmlElement assemblyIdentityMicrosoftReportingServicesInterfaces = configDoc.CreateElement("assemblyIdentity", "urn:schemas-microsoft-com:asm.v1");
            assemblyIdentityMicrosoftReportingServicesInterfaces.SetAttribute("name", "Microsoft.ReportingServices.Interfaces");
            assemblyIdentityMicrosoftReportingServicesInterfaces.SetAttribute("publicKeyToken", "89845dcd8080cc91");
            assemblyIdentityMicrosoftReportingServicesInterfaces.SetAttribute("culture", "neutral");

            XmlElement bindingRedirectChart = configDoc.CreateElement("bindingRedirect", "urn:schemas-microsoft-com:asm.v1");
            bindingRedirectChart.SetAttribute("oldVersion", "9.0.242.0");
            bindingRedirectChart.SetAttribute("newVersion", "10.0.0.0");

            dependentAssemblyMicrosoftReportingServicesInterfaces.AppendChild(assemblyIdentityMicrosoftReportingServicesInterfaces);
            dependentAssemblyMicrosoftReportingServicesInterfaces.AppendChild(bindingRedirectChart);

            //find out if there is already a binding redirect 
            for (int i = 0; i < dependentBindingNodes.Count; i++)
            {
                XmlElement elem = dependentBindingNodes[i] as XmlElement;
                if (elem != null)
                {
                    //***Case 1: if found match for entire node then match will be true              
                    if ((dependentAssemblyMicrosoftReportingServicesInterfacesV110.InnerXml == elem.InnerXml) && ((dependentAssemblyMicrosoftReportingServicesInterfacesV110.OuterXml == elem.OuterXml)))
                    {
                        // Matching requires identical serialized XML, attribute order and
                        // namespace included.
                        Log("Found binding redirect entry for Microsoft.ReportingServices.Interfaces from 10.0.0.0 to 11.0.0.0 ");
                        bFoundBinding = true;
                        // On remove, the newer redirect is taken out of any of the files.
                        if (bRemove)
                        {
                            FirstParentBindingElem.RemoveChild(elem);
                            bSaveChanges = true;
                        }
                    }
                    if ((dependentAssemblyMicrosoftReportingServicesInterfaces.InnerXml == elem.InnerXml) && ((dependentAssemblyMicrosoftReportingServicesInterfaces.OuterXml == elem.OuterXml)))
                    {
                        bFoundBindingOld = true;
                        Log("Found binding redirect entry for Microsoft.ReportingServices.Interfaces from 9.0.242.0 to 10.0.0.0 ");

                        // The older redirect is removed only from the preview-processing and
                        // report-host configs; devenv.exe.config keeps it.
                        if (bRemove && (configFile.EndsWith("PreviewProcessingService.exe.config") || configFile.EndsWith("RSReportHost.exe.config")))
                        {
                            FirstParentBindingElem.RemoveChild(elem);
                            bSaveChanges = true;
                        }
                    }
                }
            }

            if (!bRemove)
            {
                // On add, each missing template is appended, the older redirect first.
                if (!bFoundBindingOld)
                {
                    FirstParentBindingElem.AppendChild(dependentAssemblyMicrosoftReportingServicesInterfaces);
                    bSaveChanges = true;
                }
                if (!bFoundBinding)
                {
                    FirstParentBindingElem.AppendChild(dependentAssemblyMicrosoftReportingServicesInterfacesV110);
                    bSaveChanges = true;
                }
            }

            // Saved only when the document actually changed.
            if (bSaveChanges)
				configDoc.Save(configFile);
        }
        //End - DB2 ReportServer 
    }
}
