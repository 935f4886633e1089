/*
 * Holds the fixed provider names, key string, version strings, framework directory names and
 * config file names for provider configuration, plus static arrays grouped from those constants.
 * Several constants alias others, so changing a source constant also changes every alias built
 * from it.
 */
namespace IBM.Data.DB2
{
  internal class DB2NMPCFGConstants
  {
    internal const string PROVIDER_NAME      = "IBM.Data.DB2";
    internal const string PROVIDER_IFX_NAME  = "IBM.Data.Prireria";
    internal const string PROVIDER_KEY       = "7c307b91aa13d208";
    internal const string PROVIDER_CULTURE   = "";
    /// <summary>
    /// These generic names and NTK_127 alias the provider constants above, so they change with
    /// them.
    /// </summary>
    internal const string DB2_GEN_NAME       = PROVIDER_NAME;
    internal const string IFX_GEN_NAME       = PROVIDER_IFX_NAME;
    internal const string NTK_127            = PROVIDER_KEY;
    internal const string CULTURE            = "neutral";

    internal const string PROVIDERV8_FW10    = "8.1.2.0";
    internal const string PROVIDERV8_FW11    = "8.1.2.1";
    internal const string PROVIDER_CSDK_IFX_FW11 = "2.81.0.0";
    internal const string PROVIDER_CSDK_IFX_FW20 = "3.0.0.2";

    /// <summary>
    /// DB2NMPCFGDerived.Init repeats these three directory names as its own literals, so editing
    /// them here does not change the paths it builds.
    /// </summary>
    internal const string VER11_DIR          = "netf11";
    internal const string VER20_DIR          = "netf20_32";
    internal const string VER40_DIR          = "netf40_32";
    internal const string PROVIDER_SPECIFIC_DIR = "specific";
    internal const string FW11_VERSION       = "1.1.4322";
    internal const string FW20_VERSION       = "2.0.50727";
    internal const string FW40_VERSION       = "4.0.30319";
    internal const string PROVIDERV9_GENERIC11 = "9.0.0.1";
    internal const string PROVIDERV9_GENERIC20 = "9.0.0.2";
    internal const string PROVIDERV9_GENERIC40 = "9.7.4.4";
    internal const string DB2_ASP_PROV_VER = "9.5.2.2";

    internal const string NAME_REPORTSERVER       = "DB2";
    internal const string CONNECTION_REPORTSERVER = "IBM.Data.DB2.DB2Connection";
    internal const string CONNECTION_IFX_REPORTSERVER = "IBM.Data.DB2.IfxConnection";
    internal const string RS_CONFIG_FILE          = "rsreportserver.config";
    internal const string RS_POLICY_CONFIG_FILE    = "rssrvpolicy.config";
    internal const string RS_PREVIEW_POLICY_CONFIG_FILE = "RSPreviewPolicy.config";
    internal const string RS_DESIGNER_CONFIG_FILE = "RSReportDesigner.config";
    internal const string DEVENVEXE_CONFIG_FILE = "devenv.exe.config";
    internal const string PREVIEW_PROCESSING_SERVICE_CONFIG_FILE = "PreviewProcessingService.exe.config";
    internal const string REPORT_HOST_CONFIG_FILE = "RSReportHost.exe.config";
    internal const FrameWorks MIN_FRAMEWORK       = FrameWorks.FW2;

    /// <summary>
    /// Holds all five V8 and V9 DB2 version constants; the IFX list below holds the two CSDK
    /// versions.
    /// </summary>
    internal static string[] DB2_RED_VERSIONS = {
      PROVIDERV8_FW10 ,
      PROVIDERV8_FW11 ,
      PROVIDERV9_GENERIC11 ,
      PROVIDERV9_GENERIC20 ,
      PROVIDERV9_GENERIC40
    };

    internal static string[] IFX_RED_VERSIONS = {
      PROVIDER_CSDK_IFX_FW11 ,
      PROVIDER_CSDK_IFX_FW20
    };

    /// <summary>
    /// Its length, three, sets the loop count in DB2NMPCFGDerived.Init, whose arrays have three
    /// slots, so a fourth entry would make Init throw IndexOutOfRangeException.
    /// </summary>
    internal static string[] FW_GEN_VERSIONS = {
      PROVIDERV9_GENERIC11 ,
      PROVIDERV9_GENERIC20 ,
      PROVIDERV9_GENERIC40
    };

    /// <summary>
    /// Only the third entry holds a version range, written as low and high versions joined by a
    /// hyphen; the first two hold the text Invalid.
    /// </summary>
    internal static string[] DB2_REDIRECT_OLD_VERS = { "Invalid",
                                                       "Invalid",
                                                       "8.0.0.0-9.0.0.4"
                                                     };

    /// <summary>
    /// Same layout as the DB2 array, with a range that starts at 9.0.0.0.
    /// </summary>
    internal static string[] IFX_REDIRECT_OLD_VERS = { "Invalid",
                                                       "Invalid",
                                                       "9.0.0.0-9.0.0.4"
                                                     };


  }
}
