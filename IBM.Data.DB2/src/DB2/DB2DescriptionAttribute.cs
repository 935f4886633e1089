/*
 * Attribute that replaces the given description with whatever Res.GetString returns for it.
 */
using System;
using System.ComponentModel;

namespace IBM.Data.DB2
{
    [AttributeUsage(AttributeTargets.All)]
    sealed class DB2DescriptionAttribute : DescriptionAttribute
    {
        public DB2DescriptionAttribute(string description)
            : base(description)
        {
            // Description still holds the constructor argument set by base, so it serves as the
            // lookup key.
            DescriptionValue = Res.GetString(Description);
        }
    }
}
