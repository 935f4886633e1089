/*
 * Bundles the parameters for a fetch in a sequential layout and embeds a CLI_FetchInfo block
 * inline. IsEOF derives a 1-or-0 flag from the fetch type and the row offset.
 */
namespace IBM.Data.Prireria {

	using System.Runtime.InteropServices;
	using System;
    using System.Security;

    [StructLayout(LayoutKind.Sequential)]
    [SecuritySafeCritical]
    internal unsafe struct IfxFetchScrollParameters {
		internal int iSize;
		internal byte bSkipDeleted;
		internal short sFetchType;
		internal int iRowsToFetch;
		internal uint iDataBufferSize;	
		internal IntPtr hStmt;
		internal byte* pDataBuffer;
		internal IntPtr hRow;
		internal long lRowsOffset;
		/// <summary>
		/// Embedded by value, so its fields sit inline at the end of this struct's layout.
		/// </summary>
		internal CLI_FetchInfo fetchInfo;

		/// <summary>
		/// Returns 1 for Absolute, and for Relative when the offset is non-negative. For example,
		/// an offset of 5 gives 1 and an offset of -3 gives 0. First, Last and any other type give
		/// 0.
		/// </summary>
		internal int IsEOF {
			get {
                switch ( (FetchType)sFetchType ) {
					case FetchType.First:
					case FetchType.Last:
						return 0;

					case FetchType.Absolute:
						return 1;

					case FetchType.Relative:
						if ( lRowsOffset < 0 ) {
							return 0;
						}
						return 1;
				
					default:
						return 0;
				}
			}
		}
    }
}
