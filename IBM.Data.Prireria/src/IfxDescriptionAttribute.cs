#region Using Directives

using System;
using System.ComponentModel;

#endregion Using Directives

namespace IBM.Data.Prireria
{
	/// <summary>
	/// Allows us to mark descriptions as needing localization
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class IfxDescriptionAttribute : DescriptionAttribute
	{
		/// <summary>
		/// The constructor argument is a resource key, and base stores it so Description returns
		/// the key before lookup.
		/// </summary>
		public IfxDescriptionAttribute(string description)
			: base(description)
		{
			// Replacing DescriptionValue makes Description return the localized text from Res
			// instead of the key.
			DescriptionValue = Res.GetString(this.Description);
		}
	} // IfxDescriptionAttribute
}
