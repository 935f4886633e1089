/*
 * Public, obsolete choice of where a LOB file lives: server or client.
 */
using System;

namespace IBM.Data.Prireria
{
  [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
  public enum IfxSmartLOBFileLocation
  {
    Server = 1,
    Client = 2,
  }
}
