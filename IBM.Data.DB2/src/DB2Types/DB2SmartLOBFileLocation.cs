/*
 * Obsolete-marked enum with two values, 1 and 2; its default, zero, names neither member.
 */
using System;

namespace IBM.Data.DB2Types
{
  [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
  public enum DB2SmartLOBFileLocation
  {
    Server = 1,
    Client = 2,
  }
}
