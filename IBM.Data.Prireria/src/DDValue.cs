/*
 * Public per-value descriptor entry holding extent, length, type, code page, length-field size,
 * string unit bits and flags, ending in four single pad bytes.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace IBM.Data.Prireria
{
  [SecuritySafeCritical]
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
