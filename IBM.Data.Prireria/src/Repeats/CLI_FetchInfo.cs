/*
 * Holds a fixed-order block of fetch-state fields. Initialize resets the block before use, and
 * scrollability is the only value it takes from the caller.
 */
namespace IBM.Data.Prireria {

	using System.Runtime.InteropServices;
	using System;
    using System.Security;

	/// <summary>
	/// Sequential layout keeps the fields in declared order, so reordering or inserting fields
	/// changes the struct's memory layout.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	[SecuritySafeCritical]
    internal struct CLI_FetchInfo {
		internal IntPtr rgRowHandles;
		internal byte fIsScrollable;
		internal byte fLastCSMPositionRemembered;
		internal int uiRowsFetched;
		internal int bfFlags;
		internal long iRowsLastRequested;
		internal int eLastFetchedBy;
		internal int uiRowsFetchByGetRowsAt;
		internal int uiRowsObtained;
		internal int bfRowStatus;

		/// <summary>
		/// Sets every field to zero except two: fIsScrollable becomes 1 or 0 from the argument, and
		/// bfFlags is set to 1.
		/// </summary>
		internal void Initialize( bool scrollable ) {
			rgRowHandles =IntPtr.Zero;
			fLastCSMPositionRemembered = 0;
			uiRowsFetched = 0;
			iRowsLastRequested = 0;
			eLastFetchedBy = 0;
			uiRowsFetchByGetRowsAt = 0;
			uiRowsObtained = 0;
			bfRowStatus = 0;
			fIsScrollable = (byte)( scrollable ? 1 : 0 );
			bfFlags = 1;
        }
    }
}
