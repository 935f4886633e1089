/*
 * Header for a block of descriptor values: eye-catcher bytes, an extension pointer, row size,
 * several value counts, SQLAM, flags and four code pages.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace IBM.Data.Prireria
{
  [SecuritySafeCritical]
  internal struct DDHeader
  {
    /// <summary>
    /// Marshalling copies exactly 8 bytes inline; the array field itself makes the struct managed,
    /// so unlike the parameter structs it cannot be used through a pointer.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    internal byte[] eyeCatcher;
    internal System.IntPtr pExtension;
    internal int pad1;
    internal ulong maxRowSize;
    internal uint numAllocVals;
    internal uint numVals;
    internal uint numExtDtaVals;
    internal uint numNonNullExtDtaVals;
    internal uint numSqlArrayVals;
    internal uint numNonDefScaleTS;
    internal int sqlam;
    internal uint pad;
    internal uint typDefNam;
    internal uint flags;
    internal ushort codepage;
    internal ushort singleByteCP;
    internal ushort doubleByteCP;
    internal ushort xmlCP;
  }
}
