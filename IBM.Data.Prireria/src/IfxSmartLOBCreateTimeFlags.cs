/*
 * Public LOB creation flags, each its own bit; marked obsolete, so any use is flagged at build
 * time.
 */
using System;

namespace IBM.Data.Prireria
{
  [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
  public enum IfxSmartLOBCreateTimeFlags
  {
    Log = 1,
    NoLog = 2,
    KeepAccessTime = 8,
    DontKeepAccessTime = 16,
  }
}
