/*
 * Result set option bits; None is zero, the others combine with OR.
 */
using System;

namespace IBM.Data.Prireria
{
  [Flags]
  internal enum IfxResultSetOptions
  {
    None = 0,
    Scrollable = 1,
    Sensitive = 2,
    Updatable = 4,
    SkipDeleted = 8,
  }
}
