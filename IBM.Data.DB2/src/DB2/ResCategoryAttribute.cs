using System;
using System.Diagnostics.CodeAnalysis;

namespace IBM.Data.DB2
{
	[AttributeUsage(AttributeTargets.All)]
    [SuppressMessage("Microsoft.Performance", "CA1813:AvoidUnsealedAttributes")]
	sealed internal class ResCategoryAttribute : System.ComponentModel.CategoryAttribute
	{
		public ResCategoryAttribute(string category)
			: base(category)
		{
		}
		/// <summary>
		/// The category passed to the constructor is a Res key; designers show the text found
		/// under it.
		/// </summary>
		override protected string GetLocalizedString(string value)
		{
			return Res.GetString(value);
		}
	}
}
