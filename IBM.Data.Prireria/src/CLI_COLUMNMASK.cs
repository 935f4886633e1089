/*
 * Pairs a size with one int of mask information, and is reached through a typed pointer in the
 * working-data-set block.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace IBM.Data.Prireria
{
  [SecuritySafeCritical]
  internal struct CLI_COLUMNMASK
  {
    internal int iSize;
    internal int info;
  }
}
