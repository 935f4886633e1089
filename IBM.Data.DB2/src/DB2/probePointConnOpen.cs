using System;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Branches of DB2ConnPool.Open, ORed into the code-path value of its trace exit record so
  /// the record shows which way the open went. PoolFirstPoolConn shares its bit with
  /// GetWindowsUser.
  /// </summary>
  [Flags]
  internal enum probePointConnOpen : ulong
  {
    CheckTransactions = 0x1,
    GetWindowsUser = 0x4,
    PoolFirstPoolConn = 0x4,
    FindExistingPool = 0x40,
    BXAIsTrueMicrosoftInternalTypeMode = 0x100,
    CreateXAPool = 0x400,
    NewPoolGetUserId = 0x1000,
    UpdatePerfCounters = 0x4000,
    CheckIfConnIsolLevNeedsSet = 0x20000,
    NeedToSetNoneDefaultIsolLeve = 0x40000,
    NeedToSetDefaultIsolLevel = 0x80000,
    FreeConnectionsThereMatchXASettings = 0x100000,
    XAConnectionOrTrustedConnect = 0x200000,
    NoXANoTrust = 0x400000,
    GetNonXAConnection = 0x1000000,
    CheckFreeCons = 0x2000000,
    ConnIsMatchOrTrusted = 0x4000000,
    NoXaNoTrust = 0x8000000,
    NoXATrustMatch = 0x10000000,
    ReachedMaxForPool = 0x40000000,
  }
}
