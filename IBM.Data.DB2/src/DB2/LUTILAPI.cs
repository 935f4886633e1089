namespace IBM.Data.DB2
{
  using System;


  // Internal class for List.
  // Doubly linked list
  // bitwise C# class representation that maps to the native structure.
  internal sealed class LLIST
  {
    /// <summary>
    /// Byte offsets into one native list item: next pointer at 0, previous at 8, value at 16, so
    /// each field takes eight bytes.
    /// </summary>
    internal const Int32 opNext = 0x0;
    internal const Int32 opPrev = 0x8;

    internal const Int32 oValue = 0x10;
    
    /// <summary>
    /// Item size 0x18 (24) equals three eight-byte fields.
    /// </summary>
    internal const Int32 listItemSize = 0x18;
  }


  // Class used to do List operations.
  // bitwise C# class representation that maps to the native structure.
  internal sealed class LISTLOCK
  {
    internal const Int32 oRefcount = 0x0;      // Ref counter.  Protected by list lock
    internal const Int32 oListLock = 0x8;      // The lock used to protect the list structure
    internal const Int32 oDisposeConnFlag = 0x10;
    /// <summary>
    /// Size 0x18 (24) covers three eight-byte fields ending after oDisposeConnFlag.
    /// </summary>
    internal const Int32 Size = 0x18;
  }
}
