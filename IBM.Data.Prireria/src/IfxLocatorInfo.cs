/*
 * Wraps a pointer to a native CLIENT_LOCATOR_INFO structure and fills its locator list in order.
 * Each Add call writes a locator value and a type bitmask into the slot at index iUsed, then
 * advances iUsed. Reset sets iUsed back to zero so the list is refilled from the start. The
 * pointer given to the constructor must stay valid for as long as this object is used. The caller
 * must make sure the list has room for every entry added, because the index is not checked against
 * any capacity.
 */
using System.Security;
using System;

namespace IBM.Data.Prireria
{
	[SecuritySafeCritical]
	internal sealed class IfxLocatorInfo
   {
      unsafe internal IfxLocatorInfo(CLIENT_LOCATOR_INFO* pLocatorInfo)
      {
         LocatorInfoPtr = pLocatorInfo;
      }

      unsafe internal CLIENT_LOCATOR_INFO* LocatorInfoPtr
      {
         set
         {
            m_pLocatorInfo = value;
         }
      }

      /// <summary>
      /// Always returns SUCCESS, since rc is never changed after it is set.
      /// </summary>
      unsafe internal Ifx32.RETCODE Reset(IntPtr hStmt)
      {
         Ifx32.RETCODE rc = Ifx32.RETCODE.SUCCESS;

         // Only the count is cleared. Earlier entries stay in memory until later Add calls
         // overwrite them.
         m_pLocatorInfo->iUsed = 0;

         return rc;
      }

      unsafe internal void AddNullLocator()
      {
         // A null entry gets value 0 and no flags, so it carries neither a type bit nor the
         // unbound bit.
         m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiLocatorValue = 0; 
         m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiBitmask = 0;
         m_pLocatorInfo->iUsed++;
      }

      unsafe internal void AddBlobLocator(int iLocatorValue)
      {
         // The int is cast to uint, so a negative value wraps around, e.g. -1 is stored as
         // 4294967295.
         m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiLocatorValue = (uint)iLocatorValue; 
         // Flags are OR-ed together: a BLOB entry gets 2 | 8 = 10.
         m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiBitmask = (CLIENT_LOCATOR_BITMASK_BLOB | CLIENT_LOCATOR_BITMASK_UNBOUND);
         m_pLocatorInfo->iUsed++;
      }

      unsafe internal void AddClobLocator(int iLocatorValue)
      {
         m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiLocatorValue = (uint)iLocatorValue; 
         m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiBitmask = (CLIENT_LOCATOR_BITMASK_CLOB | CLIENT_LOCATOR_BITMASK_UNBOUND);
         m_pLocatorInfo->iUsed++;
      }

      unsafe internal void AddDbClobLocator(int iLocatorValue)
      {
         m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiLocatorValue = (uint)iLocatorValue; 
         m_pLocatorInfo->pLocatorList[m_pLocatorInfo->iUsed].uiBitmask = (CLIENT_LOCATOR_BITMASK_DBCLOB | CLIENT_LOCATOR_BITMASK_UNBOUND);
         m_pLocatorInfo->iUsed++;
      }

      private unsafe CLIENT_LOCATOR_INFO* m_pLocatorInfo = null;
      /// <summary>
      /// Each flag is a distinct power of two, so one type bit can be combined with UNBOUND without
      /// overlap.
      /// </summary>
      private const uint CLIENT_LOCATOR_BITMASK_CLOB   = 1;
      private const uint CLIENT_LOCATOR_BITMASK_BLOB   = 2;
      private const uint CLIENT_LOCATOR_BITMASK_DBCLOB = 4;
	  private const uint CLIENT_LOCATOR_BITMASK_UNBOUND = 8;
   }
}
