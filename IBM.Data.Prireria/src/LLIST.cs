namespace IBM.Data.Prireria {
    // A doubly linked list
    // implements a list of void* pointers
    internal sealed class LLIST {
        // Offsets For the Fields In a double linked List Item
        internal const int opNext = 0; // Next Link
        /// <summary>
        /// Each field takes 8 bytes, so pointers are assumed 64-bit; offsets must stay in step with
        /// the native layout.
        /// </summary>
        internal const int opPrev = 8; // Previous Link
        internal const int oValue = 16; // Value in this link
        internal const int listItemSize = 24; // Size Of this structure
    }
}
