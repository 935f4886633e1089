using System.Security.Permissions;

namespace IBM.Data.Prireria
{
}
