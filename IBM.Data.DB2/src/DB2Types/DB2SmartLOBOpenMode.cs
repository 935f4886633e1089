/*
 * Obsolete-marked enum of distinct single-bit values that can be ORed, though it lacks Flags; zero
 * names no member.
 */
using System;

namespace IBM.Data.DB2Types
{
  [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
  public enum DB2SmartLOBOpenMode
  {
    ReadOnly = 4,
    DirtyRead = 16,
    WriteOnly = 2,
    Append = 1,
    ReadWrite = 8,
    Buffer = 512,
    Nobuffer = 1024,
    LockAll = 4096,
    LockRange = 8192,
  }
}
