/*
 * Holds the version strings and version numbers shared across the provider as compile-time
 * constants, so the compiler copies each value into the code that reads it.
 */
using System;
using System.Reflection;

using System.Configuration.Assemblies;

namespace IBM.Data.Prireria
{
    /// <summary>
    /// Constant values needed throughout the managed provider.  
    /// Not all constants are included in here as some are only used 
    /// in a given class.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true)]
        public sealed class NMPConstants
    {
        /// <summary>
        /// The ASSEMBLY_VERSION and SPECF_ groups each have one entry for every suffix 10, 11, 20,
        /// 35 and 40. The SPECF file and assembly versions use identical strings.
        /// </summary>
        internal const string ASSEMBLY_VERSION10 = "9.0.0.0";
        internal const string ASSEMBLY_VERSION11 = "9.0.0.1";
        internal const string ASSEMBLY_VERSION20 = "9.0.0.2";
        internal const string ASSEMBLY_VERSION35 = "9.0.0.3";
        internal const string ASSEMBLY_VERSION40 = "9.7.4.4";
        internal const string SPECF_ASSEMBLY_FILE_VERSION = "10.5.1";
        internal const string SPECF_ASSEMBLY_FILE_VERSION10 = "10.5.1.0";
        /// <summary>
        /// Because these are public constants, other assemblies that read them keep the value they
        /// were compiled with until they are rebuilt.
        /// </summary>
        public const string SPECF_ASSEMBLY_FILE_VERSION11 = "10.5.1.1";
        public const string SPECF_ASSEMBLY_FILE_VERSION20 = "10.5.1.2";
        public const string SPECF_ASSEMBLY_FILE_VERSION35 = "10.5.1.3";
        public const string SPECF_ASSEMBLY_FILE_VERSION40 = "10.5.1.4";
        internal const string SPECF_ASSEMBLY_VERSION10 = "10.5.1.0";
        internal const string SPECF_ASSEMBLY_VERSION11 = "10.5.1.1";
        internal const string SPECF_ASSEMBLY_VERSION20 = "10.5.1.2";
        internal const string SPECF_ASSEMBLY_VERSION35 = "10.5.1.3";
        internal const string SPECF_ASSEMBLY_VERSION40 = "10.5.1.4";
        // target build version
        internal const string ASSEMBLY_BUILD_LEVEL = "special_31160";
        internal const Int32 ASSEMBLY_BUILD_LEVEL_INT = 20130916;
        // target FixPack
        internal const Int32 FIXPACK_NUM = 1;
        /// <summary>
        /// These equal the first two parts of the SPECF version strings above: 10 and 5.
        /// </summary>
        internal const Int32 MAJOR_VERSION = 10;
        internal const Int32 MINOR_VERSION = 5;
    }
}
