/*
 * Builds provider names, version strings and install paths for three framework slots from an
 * install root and a provider level. The static arrays hold null until Init runs, and index i in
 * every array refers to the same framework directory.
 */
using System.IO;

namespace IBM.Data.DB2
{
  internal class DB2NMPCFGDerived
  {
    internal static string[] FW_SUFFIXES = new string [3];
    internal static string[] FW_NETF_DIRS = new string [3];
    internal static string[] SPEC_VERSIONS = new string [3];
    internal static string[] FW_FULL_PATHS = new string [3];
    internal static string[] FW_FULL_SPEC_PATHS = new string [3];
    internal static string[] FW_FULL_SPEC_CODEPATHS = new string [3];
    internal static string DB2_SPEC_NAME;
    internal static string IFX_SPEC_NAME;

    internal static void Init(string db2Path, string provLevel)
    {
      FW_SUFFIXES [0] = "1";
      FW_SUFFIXES [1] = "2";
      FW_SUFFIXES [2] = "4";
      FW_NETF_DIRS [0] = "netf11";
      FW_NETF_DIRS [1] = "netf20_32";
      FW_NETF_DIRS [2] = "netf40_32";
      DB2_SPEC_NAME = "IBM.Data.DB2." + provLevel;
      IFX_SPEC_NAME = "IBM.Data.Prireria." + provLevel;
	  for (int i = 0; i < DB2NMPCFGConstants.FW_GEN_VERSIONS.Length; i++)
      {
        SPEC_VERSIONS [i] = provLevel + "." + FW_SUFFIXES [i];
        // With db2Path D and provLevel 9.7 on Windows, index 1 gives SPEC_VERSIONS 9.7.2,
        // FW_FULL_PATHS D\bin\netf20_32\ and FW_FULL_SPEC_PATHS D\bin\netf20_32\specific\.
        FW_FULL_PATHS [i] =
          db2Path + Path.DirectorySeparatorChar +
          "bin" + Path.DirectorySeparatorChar + FW_NETF_DIRS [i] +
          Path.DirectorySeparatorChar;
        FW_FULL_SPEC_PATHS [i] =
          FW_FULL_PATHS [i] + DB2NMPCFGConstants.PROVIDER_SPECIFIC_DIR
          + Path.DirectorySeparatorChar;
      }
	}
  }
}
