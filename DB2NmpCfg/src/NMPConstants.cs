//-----------------------------------------------------------------------------
//
//  File:       NMPConstants.cs
//
//  Description:
//              This file declares various constants that are used by the db2nmpcfg utility and installer
//
//  Classes:    NMPConstants
//
//-----------------------------------------------------------------------------

namespace IBM.Data.DB2
{
  using System;

  /// <summary>
  /// NMPConstants: Various constants used by the db2nmpcfg utility and installer
  /// </summary>
  public sealed class NMPConstants
  {
    /// <summary>
    /// Assembly versions per runtime generation, matching the suffixes used below.
    /// </summary>
    internal const string ASSEMBLY_VERSION10 = "9.0.0.0";
    internal const string ASSEMBLY_VERSION11 = "9.0.0.1";
    internal const string ASSEMBLY_VERSION20 = "9.0.0.2";
    internal const string ASSEMBLY_VERSION35 = "9.0.0.3";
    internal const string ASSEMBLY_VERSION40 = "9.7.4.4" ;
	internal const string EF_V60_ASSEMBLY_VERSION40 = "10.5.5.6";

    /// <summary>
    /// This equals the expected SpecificationVersion for the New .NET Data Provider for DB2 (All Platforms) assembly
    /// </summary>
    internal const string SPECF_ASSEMBLY_FILE_VERSION = "11.5.7000";           
    /// <summary>
    /// The last part of each four-part version selects the runtime generation: .0 for 1.0, .1 for
    /// 1.1, .2 for 2.0, .3 for 3.5, .4 for 4.0.
    /// </summary>
    internal const string SPECF_ASSEMBLY_FILE_VERSION10 = "11.5.7000.0";                      
    public  const string SPECF_ASSEMBLY_FILE_VERSION11 = "11.5.7000.1";
    public  const string SPECF_ASSEMBLY_FILE_VERSION20 = "11.5.7000.2";
    public  const string SPECF_ASSEMBLY_FILE_VERSION35 = "11.5.7000.3";
    public  const string SPECF_ASSEMBLY_FILE_VERSION40 = "11.5.7000.4";

    /// <summary>
    /// These repeat the file versions above, so both sets need to change together.
    /// </summary>
    internal const string SPECF_ASSEMBLY_VERSION10 = "11.5.7000.0";
    internal const string SPECF_ASSEMBLY_VERSION11 = "11.5.7000.1";
    internal const string SPECF_ASSEMBLY_VERSION20 = "11.5.7000.2";
    internal const string SPECF_ASSEMBLY_VERSION35 = "11.5.7000.3";
    internal const string SPECF_ASSEMBLY_VERSION40 = "11.5.7000.4";

    internal const string ASSEMBLY_BUILD_LEVEL = "s2111221000";
    /// <summary>
    /// Numeric form of the build date, for comparisons the build string cannot give.
    /// </summary>
    internal const int ASSEMBLY_BUILD_LEVEL_INT = 20211123;
    internal const int MODLEVEL = 7;
    internal const int FIXPACK_NUM = 0;
    internal const int MAJOR_VERSION = 11;
    internal const int MINOR_VERSION = 5;
  }

  /// <summary>
  /// Console Error Codes returned back to the caller
  /// </summary>
  internal enum EXITRC : int
  {
    /// <summary>Successful console run</summary>
    EXIT_SUCCESS                       = 0,
                 
    /// <summary>
    /// Every failure is negative and only success is 0, so a caller can test the result against
    /// zero; values here are seen by installers and scripts and must not be renumbered.
    /// </summary>
    EXIT_UNABLE_TO_OPEN_MACHINE_CONFIG  = -1,
    EXIT_UNABLE_TO_SAVE_MACHINE_CONFIG  = -2,
    EXIT_UNABLE_TO_LOAD_MACHINE_CONFIG  = -3,
    EXIT_PROVIDER_LEVEL_NOT_SUPPLIED    = -5,
    EXIT_INCORRECT_CLR_VERSION          = -10,
    EXIT_DISPLAYED_USAGE                = -11,
    EXIT_UNABLE_TO_GET_ENV_VAR          = -12,
    EXIT_UNABLE_TO_GET_DB2PATH          = -13,
    EXIT_UNABLE_TO_VERIFY_CLR           = -14,
    EXIT_INVALID_DB2PATH_SPECIFIED      = -15,
    EXIT_UNABLE_TO_GET_ENV_VAR_SEC      = -16,
    EXIT_UNABLE_TO_REMOVE_PROVIDER_FROM_GAC      = -20,
    EXIT_SUPPORT_FACTORIES_FAILED       = -30,
    EXIT_UNABLE_TO_LOCATE_WINDIR        = -40,
    EXIT_UNABLE_TO_WRITE_TO_LOGILE      = -50, 
   
    /// <summary>
    /// Unable to Verify .NET Data Provider against the registry
    /// This error can be caused because the given OLE DB Definition setting
    /// does not exist on the client
    /// </summary>
    REGISTRY_UNABLE_TO_OPEN_SUBKEY     = -100,

    /// <summary>
    /// Unable to Verify .NET Data Provider against the registry
    /// This error can be caused by incorrect permission of the user on the key 
    /// that needs to be verified.
    /// </summary>
    REGISTRY_SECURITY_EXCEPTION        = -101,

    /// <summary>
    /// Unable to Verify .NET Data Provider against the registry
    /// This error can be caused by the non existence of the value
    /// that needs to be verified.
    /// </summary>
    REGISTRY_UNABLE_TO_GET_VALUE       = -102,

    /// <summary>
    /// Kept far below the other codes so a new specific error code can never collide with it.
    /// </summary>
    EXIT_UNKNOWN_ERROR                    = -9999
  }

  internal enum FrameWorks
  {
    /// <summary>
    /// Explicit -1 keeps the invalid marker outside the index range, so FW1 starts at 0.
    /// </summary>
    Invalid = -1,
    FW1,
    FW2,
    FW4,
    /// <summary>
    /// Declared last, so it equals the count of real generations (3 here) and can size arrays
    /// indexed by FrameWorks; new generations must be added before it.
    /// </summary>
    NumFWs
  }
}
