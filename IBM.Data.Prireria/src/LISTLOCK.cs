namespace IBM.Data.Prireria {
    // A structure for managing locks
    internal sealed class LISTLOCK {
        // Offsets For The Fields In The Locks Structure
        internal const int oRefcount = 0; //Number Of Pending Locks
        /// <summary>
        /// Fields sit 8 bytes apart; Size must equal the last offset plus 8.
        /// </summary>
        internal const int oListLock = 8; // Pointer To Lock Structure
        internal const int oDisposeConnFlag = 16; // Dispose connection flag.
        internal const int Size = 24; // Size Of The Locks Structure
    }
}
