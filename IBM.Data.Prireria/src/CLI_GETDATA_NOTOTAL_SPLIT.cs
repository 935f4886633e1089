/*
 * Stores six bytes of a split string as separate byte fields plus two private int counters; it is
 * nested inside the data-read state struct.
 */
using System.Runtime.CompilerServices;
using System.Security;

namespace IBM.Data.Prireria
{
  [SecuritySafeCritical]
  internal struct CLI_GETDATA_NOTOTAL_SPLIT
  {
    internal byte szSplitString1;
    internal byte szSplitString2;
    internal byte szSplitString3;
    internal byte szSplitString4;
    internal byte szSplitString5;
    internal byte szSplitString6;
    private int iSplitStringSize;
    private int iAlreadyWrittenSize;
  }
}
