/*
 * Gives the partial TraceID class a public constructor that takes no arguments and whose body is
 * empty.
 */
using System.Data.Common;
using System.Resources;
using System.Security.Permissions;
using System.Security.Cryptography;

namespace IBM.Data.Prireria
{
    using System.Data.Common;
    using System.Diagnostics.CodeAnalysis;

    public partial class TraceID
    {
        public TraceID()
        {
        }

    }
}
