using System;
using System.Diagnostics.CodeAnalysis;
using System.Data;
using System.Runtime.InteropServices;
using System.Security;

// For FxCop
[module: SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Scope="member", Target="IBM.Data.Prireria.IfxDriverCLI.#IfxGetRowOnRowsetById(System.IntPtr,System.Int64,System.Int64&,System.Data.CommandBehavior,System.Int32,System.Int32,System.Byte*,System.Int32,System.Int32,System.IntPtr&,System.Byte&,System.Int32&,System.Int32&)")]
// Disable false positive warning
#pragma warning disable 169
#pragma warning disable 414

// Definitions of parameters used by driver api calls
namespace IBM.Data.Prireria
{
	/// <summary>
	/// Sequential layout with Pack=8 fixes the field order and alignment, so fields must not be
	/// reordered, added or retyped without matching the native side.
	/// </summary>
	[SecuritySafeCritical]
	[StructLayout(LayoutKind.Sequential, Pack=8)]
	internal unsafe struct CLI_FetchInfo
	{	internal IntPtr	rgRowHandles;

		internal byte   fIsScrollable;          // true if scrollable featur is turned on
		internal byte   fLastCSMPositionRemembered; // set to false from within the ctor and true when the position can be derived using other attributes
		internal int	uiRowsFetched;

		// remaining attributes will remain zero when scrollable is FALSE
		internal int	bfFlags;
		internal long   iRowsLastRequested;		// valid only for forward fetches that are request driven
		                                        // preserve the fetchObject attribute - used in optimizing 
												// getValues after fetchAbsolute/Prior
		internal int	eLastFetchedBy;			// use enum FetchType
		internal int	uiRowsFetchByGetRowsAt;	// RowsToFetch on getRowsAt call
		internal int	uiRowsObtained;			// RowsObtainedOnFetchRelative

		internal int	bfRowStatus;


		/// <summary>
		/// Resets every field, so a reused struct carries nothing over from an earlier fetch; only
		/// the scrollable flag comes from the caller.
		/// </summary>
		internal void	Initialize (bool scrollable)
		{
			rgRowHandles               = IntPtr.Zero;  // reference to array of row handles
			fLastCSMPositionRemembered = 0; 
			uiRowsFetched              = 0;
			iRowsLastRequested         = 0;
			eLastFetchedBy             = 0;
			uiRowsFetchByGetRowsAt     = 0;
			uiRowsObtained             = 0;
			bfRowStatus                = 0;

			// Stored as a byte, 1 or 0, to keep the one-byte field width in the sequential layout.
			fIsScrollable              = scrollable? (byte)1: (byte)0; // true if scrollable featur is turned on
			// bfFlags starts at 1 rather than 0, unlike every other field reset here.
			bfFlags                    = 1;
		}
	}

	[SecuritySafeCritical]
	[StructLayout(LayoutKind.Sequential, Pack=8)]
	internal unsafe struct IfxFetchScrollParameters
	{	internal int    iSize;                      // Size of this structure: used for version check

		internal byte   bSkipDeleted;               // yet to be implemented
		internal short  sFetchType;                 // Forward, Backward, Absolute, Relative
		internal int    iRowsToFetch;               // Rows to fetch in a request driven rowset
		internal ulong  iDataBufferSize;            // length of the data buffer containing fetched rows
		internal IntPtr hStmt;                      // Handle of the statement from which the rows are fetched
		internal byte*  pDataBuffer;                // buffer where driver returns data fetched
		internal IntPtr hRow;                       // Handle of row for position based fetch
		internal long   lRowsOffset;                // Rows to offset the fetch from a position
		internal CLI_FetchInfo fetchInfo; 


		/// <summary>
		/// Returns an int rather than a bool, 1 or 0, chosen only from the fetch type and the row
		/// offset.
		/// </summary>
		internal int IsEOF
		{	get
			{	switch ((FetchType) sFetchType)
				{	case FetchType.First:
					case FetchType.Last:
						// First and Last report 0 here, the same as any fetch type not listed in
						// the switch.
						return 0;
					case FetchType.Absolute:
						return 1;
					case FetchType.Relative:
						// Absolute fetches and relative fetches with a non-negative offset report
						// 1; a negative relative offset falls through and reports 0.
						if (lRowsOffset >= 0)
							return 1;
						break;
				}
				return 0;
			}
		}
	}
} // End of namespace
#pragma warning restore 169
#pragma warning restore 414
