/*
 * Declares a column mask and a locator list header whose pLocatorList points at elements of two
 * 32-bit values. Every field is primitive or a pointer, so all three structs are blittable.
 */
using IBM.Data.DB2;

namespace IBM.Data.DB2
{
  [System.Security.SecuritySafeCritical]
  internal struct CLI_COLUMNMASK
  {
    internal long iSize;
    internal int info;
  }

  [System.Security.SecuritySafeCritical]
  unsafe internal struct CLIENT_LOCATOR_INFO
  {
    internal long iLocatorsPerRow;
    internal long iAlloc;
    internal long iUsed;
    internal CLI_LOCATOR_ELEMENT* pLocatorList;
  }

  [System.Security.SecuritySafeCritical]
  internal struct CLI_LOCATOR_ELEMENT
  {
    internal uint uiLocatorValue;
    internal uint uiBitmask;
  }
}
