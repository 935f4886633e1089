/*
 * Public, obsolete lock modes for a LOB: shared or exclusive, numbered 1 and 2.
 */
using System;

namespace IBM.Data.Prireria
{
  [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
  public enum IfxSmartLOBLockMode
  {
    Shared = 1,
    Exclusive = 2,
  }
}
