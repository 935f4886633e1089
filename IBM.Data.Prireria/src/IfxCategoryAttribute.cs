/*
 * Marks members with a property-grid category whose text is looked up by key through Res.GetString
 * instead of being shown as given.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace IBM.Data.Prireria
{
	[AttributeUsage(AttributeTargets.All)]
    [SuppressMessage("Microsoft.Performance", "CA1813:AvoidUnsealedAttributes")]
	sealed internal class IfxCategoryAttribute : System.ComponentModel.CategoryAttribute
	{
		public IfxCategoryAttribute(string category)
			: base(category)
		{
		}
		override protected string GetLocalizedString(string value)
		{
			// The key is the string passed to the constructor.
			return Res.GetString(value);
		}
	}
}
