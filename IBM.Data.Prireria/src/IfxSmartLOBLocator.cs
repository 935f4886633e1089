using System;

namespace IBM.Data.Prireria
{
	/// Summary:
	///      Represents the locator information for a smart large object.The smart large object locator
	///      structure can be created either by Prireria DBMS in conjunction with ifx_lo_stat() function or the user 
	///      can explicitly construct the locator for purposes such as passing the locator information to a stored
	///      procedure. The size of the locator structure can be determined by the static <see cref="IfxSmartLOBLocator.Length"/> 
	///      property. The valid locator instance can be converted to byte array using the ToBytes() method.
    [Obsolete ("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
    public class IfxSmartLOBLocator 
	{

    /// <summary>
    /// Summary:
    ///     Initializes a new instance of the IfxSmartLOBLocator Class using the byte array of the 
    ///     locator information.
    /// </summary>
    /// <param name="locator">
    ///     A valid byte array of the locator obtained by a call to the method <see cref="IfxSmartLOBLocator.ToBytes"/>
    ///     Or By a call to a custom stored procedure implemented by the application.
    /// </param>
    public IfxSmartLOBLocator(byte [] locator)
		{
         // Every member of this class throws NotImplementedException, so an instance can never be
         // constructed and none of its members return.
         throw new NotImplementedException();
		}

    /// <summary>
    /// Summary:
    ///     Initializes a new instance of the IfxSmartLOBLocator Class using the string representation of the 
    ///     locator information.
    /// </summary>
    /// <param name="locator">
    ///     A valid byte array of the string representation of the locator returned by a call to the method <see cref="IfxSmartLOBLocator.ToString"/>
    /// </param>
    public IfxSmartLOBLocator(string locator)
		{
         throw new NotImplementedException();
		}

    /// <summary>
    /// Summary:
    ///     Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    ///     A string representation of the current object
    /// </returns>
    public override string ToString()
		{
         throw new NotImplementedException();
		}

    /// <summary>
    /// Returns the byte [] version of the locator object.
    /// </summary>
    ///     The byte array representation of the locator information.
    ///
    public byte [] ToBytes()
		{
         throw new NotImplementedException();
		}

    /// <summary>
    /// Summary:
    ///     Gets the length of the locator structure. The structure returned is the actual locator structure
    ///     and there is no control information.
    /// </summary>
		public static int Length
		{
			get
			{
				// Calling this static property throws as well, so the locator size cannot be read
				// from it.
				throw new NotImplementedException();
			}
		}
	}

}
