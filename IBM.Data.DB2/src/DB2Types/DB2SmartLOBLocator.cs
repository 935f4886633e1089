/*
 * Placeholder locator type. Both constructors, ToString, ToBytes and the static Length throw
 * NotImplementedException, so no instance can ever be created.
 */
using System;

namespace IBM.Data.DB2Types
{
  [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")] 
  public class DB2SmartLOBLocator 
  {
    public DB2SmartLOBLocator(byte[] locator)
    {
        throw new NotImplementedException();
    }
    
    public DB2SmartLOBLocator(string locator)
    {
        throw new NotImplementedException();
    }

    public override string ToString()
    {
      throw new NotImplementedException();
    }

    public byte[] ToBytes()
    {
      throw new NotImplementedException();
    }
    
    public static int Length 
    {
      get {throw new NotImplementedException();}
    }
} // DB2SmartLOBLocator
} // namespace
