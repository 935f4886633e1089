/*
 * Public bulk copy switches; each is its own bit, so they combine with OR.
 */
using System;

namespace IBM.Data.Prireria
{
  [Flags]
  public enum IfxBulkCopyOptions
  {
    Default = 0,
    KeepIdentity = 1,
    TableLock = 2,
    Truncate = 4,
  }
}
