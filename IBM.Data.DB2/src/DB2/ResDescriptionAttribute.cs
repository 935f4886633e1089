#region Using Directives

using System;
using System.ComponentModel;

#endregion Using Directives

namespace IBM.Data.DB2
{
	/// <summary>
	/// Description attribute whose argument is a Res key; designers show the text found under it.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class ResDescriptionAttribute : DescriptionAttribute
	{
		public ResDescriptionAttribute(string description)
			: base(description)
		{
			// Replacing DescriptionValue makes Description return the text from Res instead of
			// the key.
			DescriptionValue = Res.GetString(this.Description);
		}
	} // ResDescriptionAttribute
}
