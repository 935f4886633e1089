using System;
using System.Security.Permissions;

namespace IBM.Data.Prireria 
{

	/// <summary> The exception that is thrown when a type-specific 
	/// exception occurs in IBM.Data.Prireria.NET data provider.
	/// </summary>
	public class IfxTypeException : System.SystemException 
	{

		/// <summary>
		/// Base class for the provider's typed-value errors, so callers can catch all of them with
		/// one handler.
		/// </summary>
		internal IfxTypeException(string message) : base(message) 
		{
		}

	}

	/// <summary>
	/// The exception that is thrown when an attempt is made to 
	/// access a null value without first checking if the 
	/// value is null.
	/// </summary>
	public class IfxNullValueException : IfxTypeException 
	{

		/// <summary>
		///  Default constructor.
		/// </summary>
		internal IfxNullValueException() : base(Res.GetString("Prireria_NullValue")) 
		{
		}

		internal IfxNullValueException(string message) : base(message)
		{
		}

	}

	/// <summary>
	/// The exception that is thrown when the value of an IBM.Data.Prireria.NET Data
	/// type is truncated while being converted to another type.
	/// </summary>
	public class IfxTruncateException : IfxTypeException 
	{

		/// <summary>
		///  Default constructor.
		/// </summary>
		internal IfxTruncateException() : base(Res.GetString("Prireria_TruncateValue")) 
		{
		}

		internal IfxTruncateException(string message) : base(message)
		{
		}

	}

	/// <summary>
	/// The exception that is thrown when the string representation 
	/// of an IBM.Data.Prireria.NET data type is invalid.
	/// </summary>
	public class IfxFormatException : IfxTypeException 
	{

		/// <summary>
		///  Default constructor.
		/// </summary>
		internal IfxFormatException() : base(Res.GetString("Prireria_InvalidFormat")) 
		{
		}

		internal IfxFormatException(string message) : base(message)
		{
		}
	}

}
