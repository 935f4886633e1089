/*
 * One locator entry: an unsigned 32-bit value and its unsigned 32-bit bitmask.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace IBM.Data.Prireria
{
  [SecuritySafeCritical]
  internal struct CLI_LOCATOR_ELEMENT
  {
    internal uint uiLocatorValue;
    internal uint uiBitmask;
  }
}
