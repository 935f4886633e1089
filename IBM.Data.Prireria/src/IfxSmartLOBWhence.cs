/*
 * Public, obsolete seek origins for a LOB: begin, current and end at 0, 1 and 2.
 */
using System;

namespace IBM.Data.Prireria
{
  [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
  public enum IfxSmartLOBWhence
  {
    Begin = 0,
    Current = 1,
    End = 2,
  }
}
