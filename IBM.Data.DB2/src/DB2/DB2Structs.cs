/*
 * Defines a header and a per-value descriptor laid out for interop, with explicit pad fields.
 */
using System;
using System.Runtime.InteropServices;
using IBM.Data.DB2;

namespace IBM.Data.DB2
{
  [System.Security.SecuritySafeCritical]
  internal struct DDHeader
  {
    /// <summary>
    /// ByValArray with SizeConst 8 marshals the eye catcher inline as 8 bytes, not as a pointer. A
    /// default DDHeader holds null here.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    internal byte[] eyeCatcher;
    internal IntPtr pExtension;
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

  [System.Security.SecuritySafeCritical]
  public struct DDValue
  {
    internal int DDExtent;
    internal uint DDlen;
    internal ushort DDtype;
    internal ushort DDcodepage;
    internal ushort DDExtDtaLenSize;
    internal ushort DDstringUnitBits;
    internal uint DDflags;
    internal byte pad1;
    internal byte pad2;
    internal byte pad3;
    internal byte pad4;
  }
}
