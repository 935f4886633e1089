/*
 * Holds a list of locator elements reached through a raw pointer, with int fields for per-row,
 * allocated and used counts; the struct has no methods, so it neither allocates nor frees that
 * memory.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace IBM.Data.Prireria
{
  [SecuritySafeCritical]
  internal struct CLIENT_LOCATOR_INFO
  {
    internal int iLocatorsPerRow;
    internal int iAlloc;
    internal int iUsed;
    internal unsafe CLI_LOCATOR_ELEMENT* pLocatorList;
  }
}
