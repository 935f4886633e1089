using System;

namespace IBM.Data.DB2Types
{
  [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
  public enum DB2SmartLOBWhence
  {
    /// <summary>
    /// Begin is zero, so it is default(DB2SmartLOBWhence).
    /// </summary>
    Begin = 0,
    Current = 1,
    End = 2,
  }
}
