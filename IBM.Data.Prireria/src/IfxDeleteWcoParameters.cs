/*
 * Parameter block for a WCO delete: rebuild flag, command timeout, and statement and row handles.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace IBM.Data.Prireria
{
  [SecuritySafeCritical]
  internal struct IfxDeleteWcoParameters
  {
    internal int iSize;
    internal byte fRebuildStmt;
    internal int iCommandTimeout;
    internal System.IntPtr hStmt;
    internal System.IntPtr hRow;
  }
}
