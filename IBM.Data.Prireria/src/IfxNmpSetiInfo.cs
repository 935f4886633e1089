/*
 * Client-information block passed with raw pointers: each string is an IntPtr paired with the int
 * length declared just before it, next to an int bitMask. The seven flags of
 * IfxNmpSetiInfoSettings line up by name one to one with the seven strings.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace IBM.Data.Prireria
{
  [SecuritySafeCritical]
  internal struct IfxNmpSetiInfo
  {
    internal int bitMask;
    internal int ClientUserLen;
    internal System.IntPtr ClientUser;
    internal int WkstnNameLen;
    internal System.IntPtr WkstnName;
    internal int AccStrLen;
    internal System.IntPtr AccStr;
    internal int ApplNameLen;
    internal System.IntPtr ApplName;
    internal int PrgNameLen;
    internal System.IntPtr PrgName;
    internal int PrgIdLen;
    internal System.IntPtr PrgId;
    internal int ClientCorrelationTokenLen;
    internal System.IntPtr ClientCorrelationToken;
  }
}
