/// @cond ifx_internal
///Class IfxTrace
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using System.Security.Permissions;


namespace IBM.Data.Prireria
{
  /// @exclude   
	[System.Security.SuppressUnmanagedCodeSecurity]
	[System.Security.SecuritySafeCritical]
	internal class IfxTrace {

		/// <summary>
		/// Creates the builder lazily because a [ThreadStatic] field initializer runs only on the
		/// thread that first initializes the type, and every other thread starts with null. Each
		/// thread therefore keeps its own indentation and call-depth state, so trace calls on
		/// different threads do not shift each other's prefix.
		/// </summary>
		internal static IfxStringBuilderTS space {
			get {
                if (spaceBuilder == null)
                    spaceBuilder = new IfxStringBuilderTS();
				return spaceBuilder;
			}
		}
		/// <summary>
		/// Read it through space rather than directly, since on threads other than the one that
		/// initialized the type it stays null until the getter fills it.
		/// </summary>
		[ThreadStatic] internal static IfxStringBuilderTS spaceBuilder = new IfxStringBuilderTS();
		
		/// <summary>
		/// A manual-reset gate, created signaled. WaitOne returns at once while the gate is set and
		/// blocks only while ConsoleTraceSetting or CloseTraceConsole has reset it to swap
		/// Console.Out. Because it is manual-reset, passing WaitOne does not close it again, so it
		/// holds writers back during a swap but does not serialize the writers among themselves.
		/// </summary>
		internal static System.Threading.EventWaitHandle consoleLock = new System.Threading.EventWaitHandle(true, EventResetMode.ManualReset);

		/// <summary>
		/// The switch's default value is the text of TraceLevel.Off, so Level is 0 unless
		/// configuration for the switch name IfxNMPTRACE raises it. Any level above Off turns on
		/// the System.Diagnostics.Trace sink, which only API ecfids reach, and it also counts
		/// toward bAnyNMPTrace.
		/// </summary>
		private static TraceSwitch MSTraceSwitch = new TraceSwitch ("IfxNMPTRACE","System.Diagnostics.Trace switch", TraceLevel.Off.ToString ());
		private static IfxConnPool _gConnPool = new IfxConnPool ();

		private const string szIndent = "| ";
		private const int iIndentSize = 2;

		/// <summary>
		/// Component numbers are compared with bits 19 to 26 of an ecfid (GetCompIDFromECFID), and
		/// each one selects the flag that gates the native call: NMP uses bNMPTrace, VSAI uses
		/// bVSAITrace and EF uses bEFTrace. The PD methods write console lines only for the NMP
		/// component.
		/// </summary>
		private const uint cSQLT_NMP = 84;	/*> NetMgmtProvider component	*/
		private const uint cSQLT_VSAI = 192;	/*> VS AddIn component	*/
		private const uint cSQLT_EF = 193;	/*> Entity Framework component	*/

		/// <summary>
		/// Bases of the NMP ecfids: the high bits every NMP identifier in the code carries, component
		/// cSQLT_NMP in bits 19 to 26, and 3 (API entry point) or 2 (internal function) in bits 16 and
		/// 17. Adding a TraceID constant gives the ecfid of that TraceStr entry: 0x1AA30000 + 16
		/// (IfxCommand.ExecuteReader) is 446890000.
		/// </summary>
		internal const int cNMP_API_ECFID = 0x1AA30000;
		/// <summary>
		/// Differs from the API base only in bit 16, so IsAPIFromECFID returns false for ids built
		/// on it. Such ids skip the Trace sink and print "fnc" instead of "api" in console lines.
		/// </summary>
		internal const int cNMP_FNC_ECFID = 0x1AA20000;

		/// <summary>
		/// Set from nmpTraceOn by CheckIfxTrace, or forced by SetIfxTraceOn and SetIfxTraceOff. It
		/// gates native recording for NMP ecfids, and on its own it gates PDMarker, PDMarker1 and
		/// PDStackTrace whatever component they carry.
		/// </summary>
		private static bool bNMPTrace;
		/// <summary>
		/// Refreshed only by VSAI_CheckIfxTrace, and bEFTrace only by Entity_CheckIfxTrace. Neither
		/// flag feeds bAnyNMPTrace.
		/// </summary>
		private static bool bVSAITrace;
		private static bool bEFTrace;
		/// <summary>
		/// The console sink switch, changed only through ConsoleTraceSetting. The PD methods apply
		/// it to NMP ecfids alone.
		/// </summary>
		private static bool bConsoleTrace;
		/// <summary>
		/// Cached union of bNMPTrace, bConsoleTrace and a non-Off MSTraceSwitch, returned by
		/// IsTraceOn. It is recomputed only in ConsoleTraceSetting, CheckIfxTrace, SetIfxTraceOn
		/// and SetIfxTraceOff, so a switch level that changes in between shows up only after one of
		/// them runs.
		/// </summary>
		private static bool bAnyNMPTrace;
		/// <summary>
		/// Redirect state for the console sink: the file stream and writer opened when
		/// IfxNMPCONSOLE names a file, plus the Console.Out they replaced. CloseTraceConsole, or
		/// the next redirect, restores that writer before closing the file.
		/// </summary>
		private static System.IO.FileStream fsConsole;
		private static System.IO.TextWriter twConsoleOrig;
		private static System.IO.StreamWriter swConsole;

		/// <summary>
		/// Native recorders in db2app.dll. Each nmpPD* entry point takes the ecfid and then one
		/// (type code, byte size, pointer) triple per traced value, after PDFixUp has normalized
		/// them. Each pointer addresses a managed object pinned by the calling wrapper, and the
		/// wrapper frees the pin in a finally block as soon as the call returns, so the address is
		/// only meaningful for the duration of the call.
		/// </summary>
		[ DllImport("db2app.dll", EntryPoint = "nmpPDEntry", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDEntry ( uint fnc );
		[ DllImport("db2app.dll", EntryPoint = "nmpPDEntry1", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDEntry1 ( uint fnc, uint t1, int s1, IntPtr p1 ) ;
		[ DllImport("db2app.dll", EntryPoint = "nmpPDEntry2", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDEntry2 ( uint fnc, uint t1, int s1, IntPtr p1,
                                                                 uint t2, int s2, IntPtr p2 ) ;
		[ DllImport("db2app.dll", EntryPoint = "nmpPDEntry3", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDEntry3 ( uint fnc, uint t1, int s1, IntPtr p1,
                                                                 uint t2, int s2, IntPtr p2,
                                                                 uint t3, int s3, IntPtr p3 ) ;
		[ DllImport("db2app.dll", EntryPoint = "nmpPDEntry4", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDEntry4 ( uint fnc, uint t1, int s1, IntPtr p1,
                                                                 uint t2, int s2, IntPtr p2,
                                                                 uint t3, int s3, IntPtr p3,
                                                                 uint t4, int s4, IntPtr p4 );
		[ DllImport("db2app.dll", EntryPoint = "nmpPDEntry5", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDEntry5 ( uint fnc, uint t1, int s1, IntPtr p1,
                                                                 uint t2, int s2, IntPtr p2,
                                                                 uint t3, int s3, IntPtr p3,
                                                                 uint t4, int s4, IntPtr p4,
                                                                 uint t5, int s5, IntPtr p5 ) ;
		[ DllImport("db2app.dll", EntryPoint = "nmpPDEntry6", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDEntry6 ( uint fnc, uint t1, int s1, IntPtr p1,
                                                                 uint t2, int s2, IntPtr p2,
                                                                 uint t3, int s3, IntPtr p3,
                                                                 uint t4, int s4, IntPtr p4,
                                                                 uint t5, int s5, IntPtr p5,
                                                                 uint t6, int s6, IntPtr p6 ) ;
		[ DllImport("db2app.dll", EntryPoint = "nmpPDEntry7", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDEntry7 ( uint fnc, uint t1, int s1, IntPtr p1,
                                                                 uint t2, int s2, IntPtr p2,
                                                                 uint t3, int s3, IntPtr p3,
                                                                 uint t4, int s4, IntPtr p4,
                                                                 uint t5, int s5, IntPtr p5,
                                                                 uint t6, int s6, IntPtr p6,
                                                                 uint t7, int s7, IntPtr p7 ) ;
		/// <summary>
		/// Marker forms carry a marker type and id in place of a probe. They are called only by
		/// PDMarker and PDMarker1, which gate them on bNMPTrace alone.
		/// </summary>
		[ DllImport("db2app.dll", EntryPoint = "nmpPDMarker", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDMarker( uint fnc, uint mType, uint mID );
		[ DllImport("db2app.dll", EntryPoint = "nmpPDMarker1", CallingConvention=CallingConvention.StdCall) ]
		internal static extern  void nmpPDMarker1( uint fnc, uint mType, uint mID,
                                                           uint t1, int s1, IntPtr p1 ) ;
		/// <summary>
		/// Data forms add a probe number after the ecfid, so several records from within one
		/// function can be told apart. PDData1 to PDData5 and PDStackTrace call them.
		/// </summary>
		[ DllImport("db2app.dll", EntryPoint = "nmpPDData1", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDData1 ( uint fnc, uint probe,
                                                             uint t1, int s1, IntPtr p1 );
		[ DllImport("db2app.dll", EntryPoint = "nmpPDData2", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDData2 ( uint fnc, uint probe,
                                                             uint t1, int s1, IntPtr p1,
                                                             uint t2, int s2, IntPtr p2 ) ;
		[ DllImport("db2app.dll", EntryPoint = "nmpPDData3", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDData3 ( uint fnc, uint probe,
                                                             uint t1, int s1, IntPtr p1,
                                                             uint t2, int s2, IntPtr p2,
                                                             uint t3, int s3, IntPtr p3 ) ;
		[ DllImport("db2app.dll", EntryPoint = "nmpPDData4", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDData4 ( uint fnc, uint probe,
                                                             uint t1, int s1, IntPtr p1,
                                                             uint t2, int s2, IntPtr p2,
                                                             uint t3, int s3, IntPtr p3,
                                                             uint t4, int s4, IntPtr p4 );
		[ DllImport("db2app.dll", EntryPoint = "nmpPDData5", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDData5 ( uint fnc, uint probe,
                                                             uint t1, int s1, IntPtr p1,
                                                             uint t2, int s2, IntPtr p2,
                                                             uint t3, int s3, IntPtr p3,
                                                             uint t4, int s4, IntPtr p4,
                                                             uint t5, int s5, IntPtr p5 ) ;
		[ DllImport("db2app.dll", EntryPoint = "nmpPDData6", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDData6 ( uint fnc, uint probe,
                                                             uint t1, int s1, IntPtr p1,
                                                             uint t2, int s2, IntPtr p2,
                                                             uint t3, int s3, IntPtr p3,
                                                             uint t4, int s4, IntPtr p4,
                                                             uint t5, int s5, IntPtr p5,
                                                             uint t6, int s6, IntPtr p6 ) ;
		[ DllImport("db2app.dll", EntryPoint = "nmpPDData7", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDData7 ( uint fnc, uint probe,
                                                             uint t1, int s1, IntPtr p1,
                                                             uint t2, int s2, IntPtr p2,
                                                             uint t3, int s3, IntPtr p3,
                                                             uint t4, int s4, IntPtr p4,
                                                             uint t5, int s5, IntPtr p5,
                                                             uint t6, int s6, IntPtr p6,
                                                             uint t7, int s7, IntPtr p7 );
		/// <summary>
		/// Exit forms carry the return code and a 64-bit code-path value. The C# PDExit overloads
		/// that take no code path pass 0 for it.
		/// </summary>
		[ DllImport("db2app.dll", EntryPoint = "nmpPDExit", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDExit ( uint fnc,
                                                             int rc, ulong pdCodePath );
		[ DllImport("db2app.dll", EntryPoint = "nmpPDExit1", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDExit1 ( uint fnc,
                                                             int rc, ulong pdCodePath,
                                                             uint t1, int s1, IntPtr p1 );
		[ DllImport("db2app.dll", EntryPoint = "nmpPDExit2", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDExit2 ( uint fnc,
                                                             int rc, ulong pdCodePath,
                                                             uint t1, int s1, IntPtr p1,
                                                             uint t2, int s2, IntPtr p2 ) ;
		[ DllImport("db2app.dll", EntryPoint = "nmpPDExit3", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpPDExit3 ( uint fnc,
                                                             int rc, ulong pdCodePath,
                                                             uint t1, int s1, IntPtr p1,
                                                             uint t2, int s2, IntPtr p2,
                                                             uint t3, int s3, IntPtr p3 );

		/// <summary>
		/// Polled by CheckIfxTrace, VSAI_CheckIfxTrace and Entity_CheckIfxTrace. Any nonzero result
		/// counts as on and zero counts as off.
		/// </summary>
		[ DllImport("db2app.dll", EntryPoint = "nmpTraceOn", CallingConvention = CallingConvention.StdCall) ]
		internal static extern int nmpTraceOn ();
		[ DllImport("db2app.dll", EntryPoint = "vsaiTraceOn", CallingConvention=CallingConvention.StdCall) ]
		internal static extern int vsaiTraceOn ();
		[ DllImport("db2app.dll", EntryPoint = "entityTraceOn", CallingConvention=CallingConvention.StdCall) ]
		internal static extern int entityTraceOn ();
		[ DllImport("db2app.dll", EntryPoint = "nmpApiEntry", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpApiEntry ( int iTraceFunction );
		[ DllImport("db2app.dll", EntryPoint = "nmpApiRetcode", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpApiRetcode ( int iTraceFunction, int uiRc );
		[ DllImport("db2app.dll", EntryPoint = "nmpApiDataInt", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpApiDataInt ( int iTraceFunction, int iProbe, int iData );
		[ DllImport("db2app.dll", EntryPoint = "nmpApiDataStr", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpApiDataStr ( int iTraceFunction, int iProbe, String szData );
		[ DllImport("db2app.dll", EntryPoint = "nmpFncEntry", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpFncEntry ( int uiTraceFunction );
		[ DllImport("db2app.dll", EntryPoint = "nmpFncRetcode", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpFncRetcode ( int uiTraceFunction, int uiRc );
		[ DllImport("db2app.dll", EntryPoint = "nmpFncDataInt", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpFncDataInt ( int iTraceFunction, int iProbe, int iData );
		[ DllImport("db2app.dll", EntryPoint = "nmpFncDataInt2", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpFncDataInt2 ( int iTraceFunction, int iProbe, int iData1, int iData2 );
		[ DllImport("db2app.dll", EntryPoint = "nmpFncDataStr", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpFncDataStr ( int iTraceFunction, int iProbe, String szData );
		[ DllImport("db2app.dll", EntryPoint = "nmpFncDataStr2", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpFncDataStr2 ( int iTraceFunction, int iProbe, String szData1, String szData2 );
		[ DllImport("db2app.dll", EntryPoint = "nmpFncDataByte", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpFncDataByte ( int iTraceFunction, int iProbe, int iLen, IntPtr pucData );
		[ DllImport("db2app.dll", EntryPoint = "nmpFncEntryAlt", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpFncEntryAlt ( int uiTraceFunction );
		[ DllImport("db2app.dll", EntryPoint = "nmpFncRetcodeAlt", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpFncRetcodeAlt ( int uiTraceFunction, int uiRc );
		[ DllImport("db2app.dll", EntryPoint = "nmpFncDataAltInt", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpFncDataAltInt ( int iTraceFunction, int iProbe, int iData );
		[ DllImport("db2app.dll", EntryPoint = "nmpFncDataAltInt2", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpFncDataAltInt2 ( int iTraceFunction, int iProbe, int iData1, int iData2 );
		[ DllImport("db2app.dll", EntryPoint = "nmpFncDataAltStr", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpFncDataAltStr ( int iTraceFunction, int iProbe, String szData );
		[ DllImport("db2app.dll", EntryPoint = "nmpFncDataAltByte", CallingConvention=CallingConvention.StdCall) ]
		internal static extern void nmpFncDataAltByte ( int iTraceFunction, int iProbe, int iLen, IntPtr pucData );

		/// <summary>
		/// Records a function entry to up to three sinks, each decided separately from the ecfid.
		/// The console gets it for NMP ecfids while console trace is on; Trace gets it for API
		/// ecfids when the switch is above Off and the call depth is 0; the native recorder gets it
		/// when the component's flag is set. For example, 446890000 splits into function 16,
		/// component 84 and API true, so with only console trace on it prints the name TraceStr[16]
		/// followed by " api entry ".
		/// </summary>
		[Obfuscation (Exclude = true)]
		internal static void PDEntry(uint ecfid) {
			// Any exception in here, such as a function id outside TraceID.TraceStr or a failing
			// native call, is swallowed by the empty catch, so the traced method does not see it.
			// The sinks after the failing step are skipped for that record.
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID(ecfid);
				// The console line is written before Indent, so the entry appears at the caller's
				// depth and everything traced inside the function appears one level deeper.
				if (bConsoleTrace && compid == cSQLT_NMP) {
					// Blocks only while a redirect is being swapped. Once past the gate, the line
					// goes to whichever Console.Out is current at that moment.
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid] + (api ? " api entry " : " fnc entry "));
				}
				if (MSTraceSwitch.Level != 0 && api) {
					// Trace gets the line only when space.CallDepth() is 0 at this point, which is
					// before this call's own Indent. PDExit makes the matching test after its
					// UnIndent.
					if (space.CallDepth() == 0) {
						Trace.WriteLine (space + TraceID.TraceStr[fncid] + " api entry ");
					}	
				}
				// This condition repeats the console and Trace conditions above, and every PDExit
				// form runs UnIndent under the same test. If only one side of that pairing
				// changes, entries and exits no longer balance and the prefix drifts.
				if ((bConsoleTrace && compid == cSQLT_NMP) || (MSTraceSwitch.Level != 0 && api)) {
					space.Indent ();
				}
				// The native gate checks each component against its own flag, so VSAI and EF
				// ecfids reach db2app.dll even though the console sink ignores them.
				if ((bNMPTrace && compid == cSQLT_NMP) || (bVSAITrace && compid == cSQLT_VSAI) || (bEFTrace && compid == cSQLT_EF)) {
					nmpPDEntry(ecfid);
				}
			}
			catch {}
		} // PDEntry

		/// <summary>
		/// Same three sinks as PDEntry, with one traced value. The console and Trace lines use the
		/// value's own ToString (or "null"), taken before PDFixUp, so they can differ from what the
		/// native side receives: a null goes native as the string "&lt;NULL&gt;", and true goes as
		/// the int 1.
		/// </summary>
		[Obfuscation (Exclude = true)]
		internal static void PDEntry1(uint ecfid, uint t1, int s1, object oData1) {
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID(ecfid);
				if (bConsoleTrace && compid == cSQLT_NMP) {
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid] + (api ? " api entry1 - " : " fnc entry1 - ") + (oData1 == null ? "null" : oData1.ToString()));
				}
				if (MSTraceSwitch.Level != 0 && api) {
					if (space.CallDepth() == 0) {
						Trace.WriteLine (space + TraceID.TraceStr[fncid] + " api entry1 - " + (oData1 == null ? "null" : oData1.ToString()));
					}
				}
				if ((bConsoleTrace && compid == cSQLT_NMP) || (MSTraceSwitch.Level != 0 && api)) {
					space.Indent ();
				}
				if ((bNMPTrace && compid == cSQLT_NMP) || (bVSAITrace && compid == cSQLT_VSAI) || (bEFTrace && compid == cSQLT_EF)) {
					// Fix-up runs only on the native path and only changes this method's copies of
					// the type, size and value, so the caller's arguments stay as they were.
					PDFixUp (ref t1, ref s1, ref oData1);
					// PDFixUp leaves a string, a byte array or a boxed primitive, all of which
					// GCHandle can pin. The pin stops the garbage collector from moving the object
					// while db2app.dll reads through the address; for strings and arrays, that
					// address is the first element.
					GCHandle pinnedObj = GCHandle.Alloc (oData1, GCHandleType.Pinned);
					try {
						nmpPDEntry1 (ecfid, t1, s1, pinnedObj.AddrOfPinnedObject ());
					}
					finally {
						// Freed in finally so the object is unpinned even when the native call
						// throws; the outer catch then swallows that exception.
						pinnedObj.Free ();
					}
				}
			}
			catch {}
		} // PDEntry1

		/// <summary>
		/// Two-value entry. The console and Trace lines join the values with ", ", so the values 5
		/// and null print as "5, null". Each value gets its own fix-up and pin, and both pins are
		/// released together after the single native call.
		/// </summary>
		[Obfuscation (Exclude = true)]
		internal static void PDEntry2(uint ecfid, uint t1, int s1, object oData1, uint t2, int s2, object oData2) {
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID(ecfid);
				if (bConsoleTrace && compid == cSQLT_NMP) {
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid] + (api ? " api entry2 - " : " fnc entry2 - ") + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()));
				}
				if (MSTraceSwitch.Level != 0 && api) {
					if (space.CallDepth() == 0) {
						Trace.WriteLine (space + TraceID.TraceStr[fncid] + " api entry2 - " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()));
					}
				}
				if ((bConsoleTrace && compid == cSQLT_NMP) || (MSTraceSwitch.Level != 0 && api)) {
					space.Indent ();
				}
				if ((bNMPTrace && compid == cSQLT_NMP) || (bVSAITrace && compid == cSQLT_VSAI) || (bEFTrace && compid == cSQLT_EF)) {
					PDFixUp (ref t1, ref s1, ref oData1);
					PDFixUp (ref t2, ref s2, ref oData2);
					// Both objects are pinned before the call because nmpPDEntry2 receives both
					// addresses at once.
					GCHandle pinnedObj1 = GCHandle.Alloc (oData1, GCHandleType.Pinned);
					GCHandle pinnedObj2 = GCHandle.Alloc (oData2, GCHandleType.Pinned);
					try {
						nmpPDEntry2 (ecfid, t1, s1, pinnedObj1.AddrOfPinnedObject (), t2, s2, pinnedObj2.AddrOfPinnedObject ());
					}
					finally {
						pinnedObj1.Free ();
						pinnedObj2.Free ();
					}
				}
			}
			catch {}
		} // PDEntry2

		/// <summary>
		/// Three-value entry following the PDEntry2 pattern. Values are listed in argument order on
		/// the console and Trace, each one passes through PDFixUp, and all three stay pinned across
		/// the one nmpPDEntry3 call.
		/// </summary>
		[Obfuscation (Exclude = true)]
		internal static void PDEntry3(uint ecfid, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3) {
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID(ecfid);
				if (bConsoleTrace && compid == cSQLT_NMP) {
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid] + (api ? " api entry3 - " : " fnc entry3 - ") + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()));
				}
				if (MSTraceSwitch.Level != 0 && api) {
					if (space.CallDepth() == 0) {
						Trace.WriteLine (space + TraceID.TraceStr[fncid] + " api entry3 - " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()));
					}
				} 
				if ((bConsoleTrace && compid == cSQLT_NMP) || (MSTraceSwitch.Level != 0 && api)) {
					space.Indent ();
				}
				if ((bNMPTrace && compid == cSQLT_NMP) || (bVSAITrace && compid == cSQLT_VSAI) || (bEFTrace && compid == cSQLT_EF)) {
					// Each fix-up works on one triple independently, so the values may be of
					// different kinds, for example an int, a string and an enum in the same
					// record.
					PDFixUp (ref t1, ref s1, ref oData1);
					PDFixUp (ref t2, ref s2, ref oData2);
					PDFixUp (ref t3, ref s3, ref oData3);
					GCHandle pinnedObj1 = GCHandle.Alloc (oData1, GCHandleType.Pinned);
					GCHandle pinnedObj2 = GCHandle.Alloc (oData2, GCHandleType.Pinned);
					GCHandle pinnedObj3 = GCHandle.Alloc (oData3, GCHandleType.Pinned);
					try {
						nmpPDEntry3 (ecfid, t1, s1, pinnedObj1.AddrOfPinnedObject (), t2, s2, pinnedObj2.AddrOfPinnedObject (), t3, s3, pinnedObj3.AddrOfPinnedObject ());
					}
					finally {
						pinnedObj1.Free ();
						pinnedObj2.Free ();
						pinnedObj3.Free ();
					}
				}
			}
			catch {}
		} // PDEntry3

		/// <summary>
		/// Four-value entry with the same flow. The console and Trace lines grow with every value,
		/// since each value's full ToString text is appended.
		/// </summary>
		[Obfuscation (Exclude = true)]
		internal static void PDEntry4(uint ecfid, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4) {
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID(ecfid);
				if (bConsoleTrace && compid == cSQLT_NMP) {
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid] + (api ? " api entry4 - " : " fnc entry4 - ") + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()));
				}
				if (MSTraceSwitch.Level != 0 && api) {
					if (space.CallDepth() == 0) {
						Trace.WriteLine (space + TraceID.TraceStr[fncid] + " api entry4 - " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()));
					}
				}
				if ((bConsoleTrace && compid == cSQLT_NMP) || (MSTraceSwitch.Level != 0 && api)) {
					space.Indent ();
				}
				if ((bNMPTrace && compid == cSQLT_NMP) || (bVSAITrace && compid == cSQLT_VSAI) || (bEFTrace && compid == cSQLT_EF)) {
					PDFixUp (ref t1, ref s1, ref oData1);
					PDFixUp (ref t2, ref s2, ref oData2);
					PDFixUp (ref t3, ref s3, ref oData3);
					PDFixUp (ref t4, ref s4, ref oData4);
					GCHandle pinnedObj1 = GCHandle.Alloc (oData1, GCHandleType.Pinned);
					GCHandle pinnedObj2 = GCHandle.Alloc (oData2, GCHandleType.Pinned);
					GCHandle pinnedObj3 = GCHandle.Alloc (oData3, GCHandleType.Pinned);
					GCHandle pinnedObj4 = GCHandle.Alloc (oData4, GCHandleType.Pinned);
					try {
						nmpPDEntry4 (ecfid, t1, s1, pinnedObj1.AddrOfPinnedObject (), t2, s2, pinnedObj2.AddrOfPinnedObject (), t3, s3, pinnedObj3.AddrOfPinnedObject (), t4, s4, pinnedObj4.AddrOfPinnedObject ());
					}
					finally {
						pinnedObj1.Free ();
						pinnedObj2.Free ();
						pinnedObj3.Free ();
						pinnedObj4.Free ();
					}
				}
			}
			catch {}
		} // PDEntry4

		/// <summary>
		/// Five-value entry. Like all entry forms, it indents under the same condition that PDExit
		/// tests before its UnIndent.
		/// </summary>
		[Obfuscation (Exclude = true)]
		internal static void PDEntry5(uint ecfid, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5) {
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID(ecfid);
				if (bConsoleTrace && compid == cSQLT_NMP) {
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid] + (api ? " api entry5 - " : " fnc entry5 - ") + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()) + ", " + (oData5 == null ? "null" : oData5.ToString()));
				}
				if (MSTraceSwitch.Level != 0 && api) {
					if (space.CallDepth() == 0) {
						Trace.WriteLine (space + TraceID.TraceStr[fncid] + " api entry5 - " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()) + ", " + (oData5 == null ? "null" : oData5.ToString()));
					}
				}
				if ((bConsoleTrace && compid == cSQLT_NMP) || (MSTraceSwitch.Level != 0 && api)) {
					space.Indent ();
				}
				if ((bNMPTrace && compid == cSQLT_NMP) || (bVSAITrace && compid == cSQLT_VSAI) || (bEFTrace && compid == cSQLT_EF)) {
					PDFixUp (ref t1, ref s1, ref oData1);
					PDFixUp (ref t2, ref s2, ref oData2);
					PDFixUp (ref t3, ref s3, ref oData3);
					PDFixUp (ref t4, ref s4, ref oData4);
					PDFixUp (ref t5, ref s5, ref oData5);
					GCHandle pinnedObj1 = GCHandle.Alloc (oData1, GCHandleType.Pinned);
					GCHandle pinnedObj2 = GCHandle.Alloc (oData2, GCHandleType.Pinned);
					GCHandle pinnedObj3 = GCHandle.Alloc (oData3, GCHandleType.Pinned);
					GCHandle pinnedObj4 = GCHandle.Alloc (oData4, GCHandleType.Pinned);
					GCHandle pinnedObj5 = GCHandle.Alloc (oData5, GCHandleType.Pinned);
					try {
						nmpPDEntry5 (ecfid, t1, s1, pinnedObj1.AddrOfPinnedObject (), t2, s2, pinnedObj2.AddrOfPinnedObject (), t3, s3, pinnedObj3.AddrOfPinnedObject (), t4, s4, pinnedObj4.AddrOfPinnedObject (), t5, s5, pinnedObj5.AddrOfPinnedObject ());
					}
					finally {
						pinnedObj1.Free ();
						pinnedObj2.Free ();
						pinnedObj3.Free ();
						pinnedObj4.Free ();
						pinnedObj5.Free ();
					}
				}
			}
			catch {}
		} // PDEntry5

		/// <summary>
		/// Six-value entry. It is reached directly or from the pairs form of PDEntry with six
		/// pairs.
		/// </summary>
		[Obfuscation (Exclude=true)]
		internal static void PDEntry6( uint ecfid, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5, uint t6, int s6, object oData6 ) {
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID(ecfid);
				if (bConsoleTrace && compid == cSQLT_NMP) {
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid] + (api ? " api entry6 - " : " fnc entry6 - ") + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()) + ", " + (oData5 == null ? "null" : oData5.ToString()) + ", " + (oData6 == null ? "null" : oData6.ToString()));
				}
				if (MSTraceSwitch.Level != 0 && api) {
					if (space.CallDepth() == 0) {
						Trace.WriteLine (space + TraceID.TraceStr[fncid] + " api entry6 - " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()) + ", " + (oData5 == null ? "null" : oData5.ToString()) + ", " + (oData6 == null ? "null" : oData6.ToString()));
					}
				}
				if ((bConsoleTrace && compid == cSQLT_NMP) || (MSTraceSwitch.Level != 0 && api)) {
					space.Indent ();
				}
				if ((bNMPTrace && compid == cSQLT_NMP) || (bVSAITrace && compid == cSQLT_VSAI) || (bEFTrace && compid == cSQLT_EF)) {
					PDFixUp (ref t1, ref s1, ref oData1);
					PDFixUp (ref t2, ref s2, ref oData2);
					PDFixUp (ref t3, ref s3, ref oData3);
					PDFixUp (ref t4, ref s4, ref oData4);
					PDFixUp (ref t5, ref s5, ref oData5);
					PDFixUp (ref t6, ref s6, ref oData6);
					GCHandle pinnedObj1 = GCHandle.Alloc (oData1, GCHandleType.Pinned);
					GCHandle pinnedObj2 = GCHandle.Alloc (oData2, GCHandleType.Pinned);
					GCHandle pinnedObj3 = GCHandle.Alloc (oData3, GCHandleType.Pinned);
					GCHandle pinnedObj4 = GCHandle.Alloc (oData4, GCHandleType.Pinned);
					GCHandle pinnedObj5 = GCHandle.Alloc (oData5, GCHandleType.Pinned);
					GCHandle pinnedObj6 = GCHandle.Alloc (oData6, GCHandleType.Pinned);
					try {
						nmpPDEntry6 (ecfid, t1, s1, pinnedObj1.AddrOfPinnedObject (), t2, s2, pinnedObj2.AddrOfPinnedObject (), t3, s3, pinnedObj3.AddrOfPinnedObject (), t4, s4, pinnedObj4.AddrOfPinnedObject (), t5, s5, pinnedObj5.AddrOfPinnedObject (), t6, s6, pinnedObj6.AddrOfPinnedObject ());
					}
					finally {
						pinnedObj1.Free ();
						pinnedObj2.Free ();
						pinnedObj3.Free ();
						pinnedObj4.Free ();
						pinnedObj5.Free ();
						pinnedObj6.Free ();
					}
				}
			}
			catch {}
		} // PDEntry6

		/// <summary>
		/// The largest entry form. The pairs form of PDEntry ends here when given seven or more
		/// pairs and drops any pairs after the seventh.
		/// </summary>
		[Obfuscation (Exclude = true)]
		internal static void PDEntry7(uint ecfid, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5, uint t6, int s6, object oData6, uint t7, int s7, object oData7) {
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID(ecfid);
				if (bConsoleTrace && compid == cSQLT_NMP) {
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid] + (api ? " api entry7 - " : " fnc entry7 - ") + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()) + ", " + (oData5 == null ? "null" : oData5.ToString()) + ", " + (oData6 == null ? "null" : oData6.ToString()) + ", " + (oData7 == null ? "null" : oData7.ToString()));
				}
				if (MSTraceSwitch.Level != 0 && api) {
					if (space.CallDepth() == 0) {
						Trace.WriteLine (space + TraceID.TraceStr[fncid] + " api entry7 - " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()) + ", " + (oData5 == null ? "null" : oData5.ToString()) + ", " + (oData6 == null ? "null" : oData6.ToString()) + ", " + (oData7 == null ? "null" : oData7.ToString()));
					}
				}
				if ((bConsoleTrace && compid == cSQLT_NMP) || (MSTraceSwitch.Level != 0 && api)) {
					space.Indent ();
				}
				if ((bNMPTrace && compid == cSQLT_NMP) || (bVSAITrace && compid == cSQLT_VSAI) || (bEFTrace && compid == cSQLT_EF)) {
					PDFixUp (ref t1, ref s1, ref oData1);
					PDFixUp (ref t2, ref s2, ref oData2);
					PDFixUp (ref t3, ref s3, ref oData3);
					PDFixUp (ref t4, ref s4, ref oData4);
					PDFixUp (ref t5, ref s5, ref oData5);
					PDFixUp (ref t6, ref s6, ref oData6);
					PDFixUp (ref t7, ref s7, ref oData7);
					GCHandle pinnedObj1 = GCHandle.Alloc (oData1, GCHandleType.Pinned);
					GCHandle pinnedObj2 = GCHandle.Alloc (oData2, GCHandleType.Pinned);
					GCHandle pinnedObj3 = GCHandle.Alloc (oData3, GCHandleType.Pinned);
					GCHandle pinnedObj4 = GCHandle.Alloc (oData4, GCHandleType.Pinned);
					GCHandle pinnedObj5 = GCHandle.Alloc (oData5, GCHandleType.Pinned);
					GCHandle pinnedObj6 = GCHandle.Alloc (oData6, GCHandleType.Pinned);
					GCHandle pinnedObj7 = GCHandle.Alloc (oData7, GCHandleType.Pinned);
					try {
						nmpPDEntry7 (ecfid, t1, s1, pinnedObj1.AddrOfPinnedObject (), t2, s2, pinnedObj2.AddrOfPinnedObject (), t3, s3, pinnedObj3.AddrOfPinnedObject (), t4, s4, pinnedObj4.AddrOfPinnedObject (), t5, s5, pinnedObj5.AddrOfPinnedObject (), t6, s6, pinnedObj6.AddrOfPinnedObject (), t7, s7, pinnedObj7.AddrOfPinnedObject ());
					}
					finally {
						pinnedObj1.Free ();
						pinnedObj2.Free ();
						pinnedObj3.Free ();
						pinnedObj4.Free ();
						pinnedObj5.Free ();
						pinnedObj6.Free ();
						pinnedObj7.Free ();
					}
				}
			}
			catch {}
		} // PDEntry7

		/// <summary>
		/// Records a marker with a type and an id. Unlike the entry and exit forms, it neither
		/// indents nor writes to Trace, and its console line shows no marker values. The native
		/// call is gated on bNMPTrace alone, whatever component the ecfid carries, so VSAI or EF
		/// markers reach db2app.dll only while NMP trace is on.
		/// </summary>
		[Obfuscation (Exclude = true)]
		internal static void PDMarker(uint ecfid, uint mType, uint mID) {
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID(ecfid);
				if (bConsoleTrace && compid == cSQLT_NMP) {
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid] + (api ? " api marker " : " fnc marker "));
				}
				if (bNMPTrace) {
					nmpPDMarker(ecfid, mType, mID);
				}
			} 
			catch {}
		} // PDMarker

		/// <summary>
		/// Marker with one traced value. The value goes only to the native recorder, after fix-up,
		/// and never appears in the console line.
		/// </summary>
		[Obfuscation (Exclude = true)]
		internal static void PDMarker1(uint ecfid, uint mType, uint mID, uint t1, int s1, object oData1) {
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID(ecfid);
				if (bConsoleTrace && compid == cSQLT_NMP) {
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid] + (api ? " api marker1 " : " fnc marker1 "));
				}
				if (bNMPTrace) {
					PDFixUp (ref t1, ref s1, ref oData1);
					GCHandle pinnedObj = GCHandle.Alloc (oData1, GCHandleType.Pinned);
					try {
						nmpPDMarker1 (ecfid, mType, mID, t1, s1, pinnedObj.AddrOfPinnedObject ());
					}
					finally {
						pinnedObj.Free ();
					}
				}
			}
			catch {}
		} // PDMarker1

		/// <summary>
		/// Records a data point inside a function. It leaves the indentation alone, so it prints at
		/// the depth set by the enclosing entry, and it never writes to Trace. The console line
		/// carries the probe number: probe 3 with the value "x" ends in " fnc data1 3: x" for an
		/// internal ecfid.
		/// </summary>
		[Obfuscation (Exclude = true)]
		internal static void PDData1(uint ecfid, uint probe, uint t1, int s1, object oData1) {
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID(ecfid);
				if (bConsoleTrace && compid == cSQLT_NMP) {
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid] + (api ? " api data1 " : " fnc data1 ") + probe + ": " + (oData1 == null ? "null" : oData1.ToString()));
				}
				// Same per-component native gate as the entry forms.
				if ( (bNMPTrace && compid == cSQLT_NMP) || (bVSAITrace && compid == cSQLT_VSAI) || (bEFTrace && compid == cSQLT_EF)) {
					PDFixUp (ref t1, ref s1, ref oData1);
					GCHandle pinnedObj = GCHandle.Alloc (oData1, GCHandleType.Pinned);
					try {
						nmpPDData1 (ecfid, probe, t1, s1, pinnedObj.AddrOfPinnedObject ());
					}
					finally {
						pinnedObj.Free ();
					}
				}
			}
			catch {}
		} // PDData1

		/// <summary>
		/// Two-value data point. On the console the values follow the probe number, separated by ",
		/// ", and both values stay pinned for the one nmpPDData2 call.
		/// </summary>
		[Obfuscation (Exclude = true)]
		internal static void PDData2(uint ecfid, uint probe, uint t1, int s1, object oData1, uint t2, int s2, object oData2) {
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID(ecfid);
				if (bConsoleTrace && compid == cSQLT_NMP) {
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid] + (api ? " api data2 " : " fnc data2 ") + probe + ": " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()));
				}
				if ((bNMPTrace && compid == cSQLT_NMP) || (bVSAITrace && compid == cSQLT_VSAI) || (bEFTrace && compid == cSQLT_EF)) {
					PDFixUp (ref t1, ref s1, ref oData1);
					PDFixUp (ref t2, ref s2, ref oData2);
					GCHandle pinnedObj1 = GCHandle.Alloc (oData1, GCHandleType.Pinned);
					GCHandle pinnedObj2 = GCHandle.Alloc (oData2, GCHandleType.Pinned);
					try {
						nmpPDData2 (ecfid, probe, t1, s1, pinnedObj1.AddrOfPinnedObject (), t2, s2, pinnedObj2.AddrOfPinnedObject ());
					}
					finally {
						pinnedObj1.Free ();
						pinnedObj2.Free ();
					}
				}
			}
			catch {}
		} // PDData2

		/// <summary>
		/// Three-value data point. The probe number is printed once, before all three values.
		/// </summary>
		[Obfuscation (Exclude = true)]
		internal static void PDData3(uint ecfid, uint probe, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3) {
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID(ecfid);
				if (bConsoleTrace && compid == cSQLT_NMP) {
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid] + (api ? " api data3 " : " fnc data3 ") + probe + ": " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()));
				}
				if ((bNMPTrace && compid == cSQLT_NMP) || (bVSAITrace && compid == cSQLT_VSAI) || (bEFTrace && compid == cSQLT_EF)) {
					PDFixUp (ref t1, ref s1, ref oData1);
					PDFixUp (ref t2, ref s2, ref oData2);
					PDFixUp (ref t3, ref s3, ref oData3);
					GCHandle pinnedObj1 = GCHandle.Alloc (oData1, GCHandleType.Pinned);
					GCHandle pinnedObj2 = GCHandle.Alloc (oData2, GCHandleType.Pinned);
					GCHandle pinnedObj3 = GCHandle.Alloc (oData3, GCHandleType.Pinned);
					try {
						nmpPDData3 (ecfid, probe, t1, s1, pinnedObj1.AddrOfPinnedObject (), t2, s2, pinnedObj2.AddrOfPinnedObject (), t3, s3, pinnedObj3.AddrOfPinnedObject ());
					}
					finally {
						pinnedObj1.Free ();
						pinnedObj2.Free ();
						pinnedObj3.Free ();
					}
				}
			}
			catch {}
		} // PDData3

		/// <summary>
		/// Four-value data point, with the same flow as PDData2.
		/// </summary>
		[Obfuscation (Exclude = true)]
		internal static void PDData4(uint ecfid, uint probe, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4) {
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID(ecfid);
				if (bConsoleTrace && compid == cSQLT_NMP) {
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid] + (api ? " api data4 " : " fnc data4 ") + probe + ": " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()));
				}
				if ((bNMPTrace && compid == cSQLT_NMP) || (bVSAITrace && compid == cSQLT_VSAI) || (bEFTrace && compid == cSQLT_EF)) {
					PDFixUp (ref t1, ref s1, ref oData1);
					PDFixUp (ref t2, ref s2, ref oData2);
					PDFixUp (ref t3, ref s3, ref oData3);
					PDFixUp (ref t4, ref s4, ref oData4);
					GCHandle pinnedObj1 = GCHandle.Alloc (oData1, GCHandleType.Pinned);
					GCHandle pinnedObj2 = GCHandle.Alloc (oData2, GCHandleType.Pinned);
					GCHandle pinnedObj3 = GCHandle.Alloc (oData3, GCHandleType.Pinned);
					GCHandle pinnedObj4 = GCHandle.Alloc (oData4, GCHandleType.Pinned);
					try {
						nmpPDData4 (ecfid, probe, t1, s1, pinnedObj1.AddrOfPinnedObject (), t2, s2, pinnedObj2.AddrOfPinnedObject (), t3, s3, pinnedObj3.AddrOfPinnedObject (), t4, s4, pinnedObj4.AddrOfPinnedObject ());
					}
					finally {
						pinnedObj1.Free ();
						pinnedObj2.Free ();
						pinnedObj3.Free ();
						pinnedObj4.Free ();
					}
				}
			}
			catch {}
		} // PDData4

		/// <summary>
		/// The largest data form. The pairs form of PDData ends here when given five or more pairs
		/// and drops any pairs after the fifth.
		/// </summary>
		[Obfuscation (Exclude = true)]
		internal static void PDData5(uint ecfid, uint probe, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5) {
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID(ecfid);
				if (bConsoleTrace && compid == cSQLT_NMP) {
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid] + (api ? " api data5 " : " fnc data5 ") + probe + ": " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()) + ", " + (oData5 == null ? "null" : oData5.ToString()));
				}
				if ((bNMPTrace && compid == cSQLT_NMP) || (bVSAITrace && compid == cSQLT_VSAI) || (bEFTrace && compid == cSQLT_EF)) {
					PDFixUp (ref t1, ref s1, ref oData1);
					PDFixUp (ref t2, ref s2, ref oData2);
					PDFixUp (ref t3, ref s3, ref oData3);
					PDFixUp (ref t4, ref s4, ref oData4);
					PDFixUp (ref t5, ref s5, ref oData5);
					GCHandle pinnedObj1 = GCHandle.Alloc (oData1, GCHandleType.Pinned);
					GCHandle pinnedObj2 = GCHandle.Alloc (oData2, GCHandleType.Pinned);
					GCHandle pinnedObj3 = GCHandle.Alloc (oData3, GCHandleType.Pinned);
					GCHandle pinnedObj4 = GCHandle.Alloc (oData4, GCHandleType.Pinned);
					GCHandle pinnedObj5 = GCHandle.Alloc (oData5, GCHandleType.Pinned);
					try {
						nmpPDData5 (ecfid, probe, t1, s1, pinnedObj1.AddrOfPinnedObject (), t2, s2, pinnedObj2.AddrOfPinnedObject (), t3, s3, pinnedObj3.AddrOfPinnedObject (), t4, s4, pinnedObj4.AddrOfPinnedObject (), t5, s5, pinnedObj5.AddrOfPinnedObject ());
					}
					finally {
						pinnedObj1.Free ();
						pinnedObj2.Free ();
						pinnedObj3.Free ();
						pinnedObj4.Free ();
						pinnedObj5.Free ();
					}
				}
			}
			catch {}
		} // PDData5

		/// <summary>
		/// Sends the current managed stack trace to the native recorder as one string value, under
		/// the given function id and probe. It is gated only on bNMPTrace, writes nothing to the
		/// console or Trace, and passes fnc through without checking its component.
		/// </summary>
		internal static void PDStackTrace (uint fnc, uint probe){
			try {
				if (bNMPTrace) {
          			// This can cause callbacks that duplicate the message, so this message goes to the NMP logs only.
					EnvironmentPermission env = new EnvironmentPermission(PermissionState.Unrestricted);
					// The assert covers reading Environment.StackTrace. RevertAssert in the
					// finally below ends it once the native call is done.
					env.Assert();

					// Type code 6, the code callers use for strings, with size 0 so PDFixUp
					// measures the text: a 500-character trace becomes size 1000, type 4.
					uint t1 = 6;
					int s1 = 0;
					object oData1 = System.Environment.StackTrace;
					PDFixUp (ref t1, ref s1, ref oData1);
					System.Runtime.InteropServices.GCHandle pinnedObj = System.Runtime.InteropServices.GCHandle.Alloc (oData1, System.Runtime.InteropServices.GCHandleType.Pinned);
					try {
						nmpPDData1 (fnc, probe, t1, s1, pinnedObj.AddrOfPinnedObject ());
					}
					finally {
						pinnedObj.Free ();
						System.Security.CodeAccessPermission.RevertAssert();
					}
				}
			} 
			catch {}
		}

		/// <summary>
		/// Records a function exit, mirroring PDEntry. UnIndent runs first, under the same
		/// condition as the entry's Indent, so the exit line prints with the same prefix as its
		/// entry line. The return code is appended as ", rc = " plus its value, and pdCodePath goes
		/// only to the native recorder.
		/// </summary>
		[Obfuscation (Exclude = true)]
		internal static void PDExit(uint ecfid,
                                                      int rc,
                                                      ulong pdCodePath) {
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID(ecfid);
				if ( (bConsoleTrace && compid == cSQLT_NMP) || (MSTraceSwitch.Level != 0 && api) )
					space.UnIndent ();
				// Tested after UnIndent, which is the same point at which the entry tested
				// CallDepth before its Indent.
				if (MSTraceSwitch.Level != 0 && api) {
					if (space.CallDepth() == 0) {
						Trace.WriteLine (space + TraceID.TraceStr[fncid] + " api exit, rc = " + rc);
					}
				}
				if (bConsoleTrace && compid == cSQLT_NMP) {
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid] + (api ? " api exit" : " fnc exit") + ", rc = " + rc);
				}
				// Same per-component native gate as the entry forms.
				if ( (bNMPTrace && compid == cSQLT_NMP) || (bVSAITrace && compid == cSQLT_VSAI) || (bEFTrace && compid == cSQLT_EF)) {
					nmpPDExit(ecfid, rc, pdCodePath);
				}
			} 
			catch {}
		} // PDExit

		/// <summary>
		/// Exit with one traced value. The console and Trace lines append " - " and the value after
		/// the return code, so rc 0 with the value 7 prints ", rc = 0 - 7" on the console.
		/// </summary>
		[Obfuscation (Exclude = true)]
		internal static void PDExit1(uint ecfid, int rc, ulong pdCodePath, uint t1, int s1, object oData1) {
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID(ecfid);
				if ((bConsoleTrace && compid == cSQLT_NMP) || (MSTraceSwitch.Level != 0 && api))
					space.UnIndent ();
				if (MSTraceSwitch.Level != 0 && api) {
					if (space.CallDepth() == 0) {
						Trace.WriteLine (space + TraceID.TraceStr[fncid] + " api exit1, rc = " + rc + " - " + (oData1 == null ? "null" : oData1.ToString()));
					}
				}
				if (bConsoleTrace && compid == cSQLT_NMP) {
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid]
										+ (api ? " api exit1" : " fnc exit1")
										+ ", rc = " + rc + " - " + (oData1 == null ? "null" : oData1.ToString()));
				}
				if ( (bNMPTrace && compid == cSQLT_NMP) || (bVSAITrace && compid == cSQLT_VSAI) || (bEFTrace && compid == cSQLT_EF)) {
					// As on entry, the console and Trace text is built from the value before
					// fix-up, so a null shows as "null" there but goes native as "<NULL>".
					PDFixUp (ref t1, ref s1, ref oData1);
					GCHandle pinnedObj = GCHandle.Alloc (oData1, GCHandleType.Pinned);
					try {
						nmpPDExit1 (ecfid, rc, pdCodePath, t1, s1, pinnedObj.AddrOfPinnedObject ());
					}
					finally {
						pinnedObj.Free ();
					}
				}
			}
			catch {}
		} // PDExit1

		/// <summary>
		/// Two-value exit. The values follow " - ", separated by ", ", and both stay pinned for the
		/// single nmpPDExit2 call.
		/// </summary>
		[Obfuscation (Exclude = true)]
		internal static void PDExit2(uint ecfid, int rc, ulong pdCodePath, uint t1, int s1, object oData1, uint t2, int s2, object oData2) {
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID (ecfid);
				if ((bConsoleTrace && compid == cSQLT_NMP) || (MSTraceSwitch.Level != 0 && api))
					space.UnIndent ();
				if (MSTraceSwitch.Level != 0 && api) {
					if (space.CallDepth() == 0) {
						Trace.WriteLine (space + TraceID.TraceStr[fncid] + " api exit2, rc = " + rc + " - " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()));
					}
				}
				if (bConsoleTrace && compid == cSQLT_NMP) {
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid]
										+ (api ? " api exit2" : " fnc exit2")
										+ ", rc = " + rc
										+ " - " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()));
				}
				if ((bNMPTrace && compid == cSQLT_NMP) || (bVSAITrace && compid == cSQLT_VSAI) || (bEFTrace && compid == cSQLT_EF)) {
					PDFixUp(ref t1, ref s1, ref oData1);
					PDFixUp (ref t2, ref s2, ref oData2);
					GCHandle pinnedObj1 = GCHandle.Alloc (oData1, GCHandleType.Pinned);
					GCHandle pinnedObj2 = GCHandle.Alloc (oData2, GCHandleType.Pinned);
					try {
						nmpPDExit2 (ecfid, rc, pdCodePath, t1, s1, pinnedObj1.AddrOfPinnedObject (), t2, s2, pinnedObj2.AddrOfPinnedObject ());
					}
					finally {
						pinnedObj1.Free ();
						pinnedObj2.Free ();
					}
				}
			}
			catch {}
		} // PDExit2

		/// <summary>
		/// Three-value exit, the largest exit form. There is no pairs-style overload that leads
		/// here.
		/// </summary>
		[Obfuscation (Exclude = true)]
		internal static void PDExit3(uint ecfid, int rc, ulong pdCodePath, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3) {
			try {
				uint compid = GetCompIDFromECFID(ecfid);
				uint fncid = GetFncIDFromECFID(ecfid);
				bool api = IsAPIFromECFID (ecfid);
				if ((bConsoleTrace && compid == cSQLT_NMP) || (MSTraceSwitch.Level != 0 && api))
					space.UnIndent();
				if (MSTraceSwitch.Level != 0 && api) {
					if (space.CallDepth() == 0) {
						Trace.WriteLine (space + TraceID.TraceStr[fncid] + " api exit3, rc = " + rc + " - " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()));
					}
				}
				if (bConsoleTrace && compid == cSQLT_NMP) {
					consoleLock.WaitOne();
					Console.WriteLine(space + TraceID.TraceStr[fncid]
										+ (api ? " api exit3" : " fnc exit3")
										+ ", rc = " + rc
										+ " - " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()));
				}
				if ((bNMPTrace && compid == cSQLT_NMP) || (bVSAITrace && compid == cSQLT_VSAI) || (bEFTrace && compid == cSQLT_EF)) {
					PDFixUp(ref t1, ref s1, ref oData1);
					PDFixUp (ref t2, ref s2, ref oData2);
					PDFixUp (ref t3, ref s3, ref oData3);
					GCHandle pinnedObj1 = GCHandle.Alloc (oData1, GCHandleType.Pinned);
					GCHandle pinnedObj2 = GCHandle.Alloc (oData2, GCHandleType.Pinned);
					GCHandle pinnedObj3 = GCHandle.Alloc (oData3, GCHandleType.Pinned);
					try {
						nmpPDExit3 (ecfid, rc, pdCodePath, t1, s1, pinnedObj1.AddrOfPinnedObject (), t2, s2, pinnedObj2.AddrOfPinnedObject (), t3, s3, pinnedObj3.AddrOfPinnedObject ());
					}
					finally {
						pinnedObj1.Free ();
						pinnedObj2.Free ();
						pinnedObj3.Free ();
					}
				}
			}
			catch {}
		} // PDExit3

		/// <summary>
		/// Normalizes one traced value into what the native recorder reads: a value that can be
		/// pinned, its size in bytes and a type code. Strings and byte arrays keep a positive
		/// caller size and otherwise get a measured one, primitives get fixed sizes, and any type
		/// not listed (for example long, char or DateTime) becomes its ToString text, measured at 2
		/// bytes per char.
		/// </summary>
		private static unsafe
			 void PDFixUp (ref uint type, ref int size, ref object oData) {
			// A null becomes the six-character string "<NULL>", so with size 0 and type 6 it
			// leaves as size 12, type 4.
			if (oData == null)
				oData = "<NULL>";
			// Strings are measured in UTF-16 bytes, 2 per char, so "abc" with size 0 gets size 6.
			// Type 6 is rewritten to 4, and any other type the caller passed is kept.
			if (oData is string) {

				if (size < 1)
					size = ((string) oData).Length * 2;
				if (type == 6)
					type = 4;
			} else if (oData is IntPtr)	{
					// Pointer-sized: 8 bytes in a 64-bit process and 4 in a 32-bit one.
					size = IntPtr.Size;
					type = 1;
			} else if (oData is Enum) { // convert to string
					// An enum goes as its ToString text, replacing any size the caller passed; a
					// value named Open becomes "Open" with size 8.
					type = 4;
					oData = oData.ToString ();
					size = ((string)oData).Length * 2;
			} else if (oData is short) {
				size = 2;
				type = 13;
			} else if (oData is int) {
				size = 4;
				type = 13; 
			} else if (oData is bool) {
				// A boolean is replaced by a boxed int, 1 for true and 0 for false, so the native
				// side reads a 4-byte value.
				int v = (bool) oData ? 1 : 0;
				oData = v;
				size = 4;
				type = 34; 
			} else if (oData is float) {
				// float and double share type 35 and are told apart by size: 4 for float, 8 for
				// double.
				size = 4;
				type = 35;
			} else if (oData is double) {
				size = 8;
				type = 35; 
			} else if (oData is byte []) {
				// A byte array keeps a positive caller size and otherwise takes its length, so 16
				// bytes with size 0 gives size 16.
				if (size < 1)
					size = ((byte[]) oData).Length;
				type = 4; 
			} else if (oData is byte) {
				size = 1;
				type = 4;  
			} else {
				// The fallback also covers types such as long or decimal: 12345L goes as the
				// string "12345", size 10, type 4.
				oData = oData.ToString ();
				size = ((string)oData).Length * 2;
				type = 4;
			} 
		}

		private static uint GetFncIDFromECFID(uint ecfID) {
			// The low 16 bits are the TraceID.TraceStr index: 446890000 & 65535 is 16.
			return ecfID & 65535;
		}

		private static uint GetCompIDFromECFID(uint ecfID) {
			// Bits 19 to 26 hold the component: 0x1AA30010 >> 19 is 0x354, and masked with 0xFF
			// that is 0x54, which is 84, cSQLT_NMP.
			return (ecfID >> 19) & 0xFF;
		}

		private static bool IsAPIFromECFID(uint ecfID) {
			// Bits 16 and 17 both set marks an API entry point: the API base's high half 0x1AA3 &
			// 3 is 3, while the FNC base's 0x1AA2 gives 2.
			return ((ecfID >> 16) & 3) == 3;
		}

		/// <summary>
		/// Turns the console sink on or off. Only an off-to-on change does more than flip the flag:
		/// if IfxNMPCONSOLE names a file, Console.Out is redirected into a newly created or
		/// truncated file at that path, and the version records are traced. Turning the sink off
		/// leaves any redirect in place until CloseTraceConsole or the next redirect.
		/// </summary>
		internal static bool ConsoleTraceSetting {
			get { return bConsoleTrace; }
			set {
				try {
					bool bOldConsoleTrace = bConsoleTrace;
					bConsoleTrace = value;
					// Recomputed on both on and off, so IsTraceOn reflects the console state at
					// once.
					bAnyNMPTrace = bNMPTrace || bConsoleTrace || (MSTraceSwitch.Level != TraceLevel.Off);
					if (bConsoleTrace && bOldConsoleTrace == false) {
						String fileName = Environment.GetEnvironmentVariable("IfxNMPCONSOLE");
						if (fileName != null) {
							// Closing the gate makes any writer that reaches consoleLock.WaitOne
							// wait until the old writer is closed and the new one is installed. A
							// writer already past the gate is not held back.
							consoleLock.Reset();
							// A redirect from an earlier on period is undone first, restoring the
							// Console.Out saved then, so twConsoleOrig below captures the writer
							// in place before any redirect rather than the old file writer.
							if (swConsole != null) {
								Console.SetOut(twConsoleOrig);
								swConsole.Close();
								swConsole = null;
								fsConsole = null;
							}
							twConsoleOrig = Console.Out;
							fsConsole = new FileStream(fileName, System.IO.FileMode.Create);
							swConsole = new StreamWriter(fsConsole);
							// Finalization is suppressed on the stream, its handle and the writer,
							// so no finalizer closes the file. Only CloseTraceConsole or the next
							// redirect does.
							GC.SuppressFinalize (fsConsole);
							GC.SuppressFinalize (fsConsole.SafeFileHandle);
							GC.SuppressFinalize (swConsole);
							// AutoFlush pushes every console line through to the file at once, so
							// the file holds everything up to the last traced line even if the
							// process ends without closing it.
							swConsole.AutoFlush = true;
							Console.SetOut(swConsole);
							consoleLock.Set();
						}

						// Runs on every off-to-on change, with or without a redirect, so each
						// console session starts with the version records.
						TraceVersion();
					}
				}
				catch {
					// If the redirect fails partway, the gate is reopened so console writers are
					// not blocked forever. The flag stays set, and output goes to whatever
					// Console.Out is at that point.
					consoleLock.Set();
				}
			}
		}

		/// <summary>
		/// Undoes the console redirect: it restores the saved Console.Out and closes the writer,
		/// which also closes the file stream under it. Errors are swallowed, and the outer finally
		/// reopens the gate in every case. Without a redirect it only closes and reopens the gate,
		/// and bConsoleTrace is left as it is.
		/// </summary>
		internal static void CloseTraceConsole() {
			try {
				try {
					consoleLock.Reset();
					if (swConsole != null) {
						Console.SetOut(twConsoleOrig);
						swConsole.Close();
						swConsole = null;
						fsConsole = null;
					}
				} catch {
				}
			} finally {
				consoleLock.Set();
			}
		} // CloseTraceConsole


		/// <summary>
		/// Writes a data line straight to the console without checking bConsoleTrace and without
		/// waiting on consoleLock, so callers decide when it runs. The line matches the shape of
		/// the PD console lines with " fnc data ", and a null string prints as "null".
		/// </summary>
		internal static void FncData_nc(int uiTraceFunction, int uiProbe, String szData) {
			try {
				if (szData == null)
					szData = "null";
				Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + szData); 
            } catch {
			}
		} // FncData_nc(String)

		/// <summary>
		/// Prints the Guid in its default text form: 32 hex digits in hyphenated groups.
		/// </summary>
		internal static void FncData_nc(int uiTraceFunction, int uiProbe, System.Guid gData, CNativeBuffer buffer) {
			try {
				Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + gData);
			} catch {
			}
		} // FncData_nc (Guid)

		/// <summary>
		/// Prints each byte as two lowercase hex digits with no separator, so {0x0A, 0xFF} prints
		/// 0aff, and ends the line after the last byte. An empty array prints only the prefix and
		/// the line end.
		/// </summary>
		internal static void FncData_nc(int uiTraceFunction, int uiProbe, byte[] ucData, CNativeBuffer buffer) {
			try {
				int i;
				Console.Write(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": ");
				for (i = 0; i < ucData.Length; i++) {
					Console.Write(String.Format("{0:x2}", ucData[i]));
				}
				Console.WriteLine();
			} catch {
			}
		} // FncData_nc (byte[])

    /// <summary>
    /// Re-reads the native NMP trace state and updates bNMPTrace and bAnyNMPTrace from it. With
    /// console trace on, it echoes the new state, for example "db2trace True".
    /// </summary>
    internal static void CheckIfxTrace ( )
		{
      try {
				// The previous value is kept so the version records are traced only when trace
				// goes from off to on, and repeated checks while trace stays on add nothing to the
				// log.
				bool wasOn = bNMPTrace;
			  if (nmpTraceOn() != 0)
				  bNMPTrace = true;
			  else
				  bNMPTrace = false;

				bAnyNMPTrace = bNMPTrace || bConsoleTrace || (MSTraceSwitch.Level != TraceLevel.Off);
				if (bConsoleTrace) {
					consoleLock.WaitOne();
					System.Console.WriteLine("db2trace " + bNMPTrace);
				}
				if (bNMPTrace && !wasOn)
					TraceVersion();
      } catch {
      }
	} // CheckIfxTrace

  	/// <summary>
  	/// The same polling for the VSAI flag. It does not update bAnyNMPTrace, so IsTraceOn() ignores
  	/// VSAI state, while IsTraceOn(cSQLT_VSAI) reads this flag.
  	/// </summary>
  	internal static void VSAI_CheckIfxTrace ( )
	{
      try {
				bool wasOn = bVSAITrace;
			  if (vsaiTraceOn() != 0)
				  bVSAITrace = true;
			  else
				  bVSAITrace = false;
				
				if (bVSAITrace && !wasOn)
					TraceVersion();
      } catch {
      }
	} // VSAI_CheckIfxTrace

	    /// <summary>
	    /// The same polling for the EF flag. It traces the version records on an off-to-on change
	    /// and leaves bAnyNMPTrace untouched.
	    /// </summary>
	    internal static void Entity_CheckIfxTrace()
		{
	        try
	        {
	            bool wasOn = bEFTrace;
	            if (entityTraceOn() != 0)
	                bEFTrace = true;
	            else
	                bEFTrace = false;

	            if (bEFTrace && !wasOn)
	                TraceVersion();
	        }
	        catch
	        {
	        }
	} // Entity_CheckIfxTrace


	/// <summary>
	/// Records two data points under a fixed ecfid, at probes 10 and 11: the executing assembly's
	/// version and the runtime version, as strings with size 0 so PDFixUp measures them. They pass
	/// through PDData1's usual gates, so which sinks receive them depends on that ecfid's component
	/// and on the flags at that moment.
	/// </summary>
	internal static void TraceVersion () {
		try {
			PDData1(446824683, 10, 6, 0, "Version: " + Assembly.GetExecutingAssembly().GetName().Version);
			PDData1(446824683, 11, 6, 0, "Framework: " + System.Environment.Version);
		} catch {
		}
	} // TraceVersion


	/// <summary>
	/// A cheap check callers can make before building trace arguments. It is true if native NMP,
	/// console or Trace output may be on, as of the last time bAnyNMPTrace was recomputed.
	/// </summary>
	internal static bool IsTraceOn() {
		return bAnyNMPTrace;
	}

	/// <summary>
	/// Per-component form: NMP uses the combined flag, VSAI and EF use their own flags, and any
	/// other id gives false.
	/// </summary>
	internal static bool IsTraceOn(uint componentID) {
		if (componentID == cSQLT_NMP) {
			return bAnyNMPTrace;
		}else if (componentID == cSQLT_VSAI) {
			return bVSAITrace;
		}else if (componentID == cSQLT_EF) {
			return bEFTrace;
		}else {
			return false;
		}
	}

	/// <summary>
	/// Forces NMP native trace on without asking db2app.dll. The version records are traced only
	/// when nothing was on before, and a later CheckIfxTrace turns bNMPTrace off again if
	/// nmpTraceOn returns 0.
	/// </summary>
	internal static void SetIfxTraceOn() {
		bNMPTrace = true;
		if (!bAnyNMPTrace) {
			bAnyNMPTrace = true;
			TraceVersion();
		}
	}

	/// <summary>
	/// Forces NMP native trace off. bAnyNMPTrace stays true while console trace or the switch is
	/// still on.
	/// </summary>
	internal static void SetIfxTraceOff() {
		bNMPTrace = false;
		bAnyNMPTrace = bConsoleTrace || MSTraceSwitch.Level != TraceLevel.Off;
	}

	/// <summary>
	/// Type codes for the (type, value) pairs of the PDEntry, PDData and PDExit forms below.
	/// Objects and strings go as strings (PDFixUp turns objects into their text).
	/// </summary>
	internal const uint DataObjParam = 6;
	internal const uint StrParam = 6;
	/// <summary>
	/// IntParam is the type PDFixUp assigns to short and int values, and BooleanParam is the one it
	/// assigns to bool, so passing them gives the same type code the fix-up would.
	/// </summary>
	internal const uint IntParam = 13;
	internal const uint BooleanParam = 34;

	/// <summary>
	/// Entry with (type, value) pairs: PDEntry(id, IntParam, i, StrParam, s) is
	/// PDEntry2(id, IntParam, 0, i, StrParam, 0, s). Sizes are left to PDFixUp. Seven pairs at most
	/// are recorded, as in PDEntry7; an unpaired last element is ignored.
	/// </summary>
	[Obfuscation (Exclude = true)]
	internal static void PDEntry(uint ecfid, params object[] typeValuePairs) {
		// Pairs are counted as Length / 2, so 5 elements make 2 pairs and the fifth is ignored. A
		// null array, or a type element that Convert.ToUInt32 cannot convert (such as a negative
		// int or a non-numeric string), throws before anything is traced, and the catch drops the
		// record.
		try {
			object[] p = typeValuePairs;
			switch (p.Length / 2) {
				// Reached with fewer than two elements, such as a single unpaired argument.
				// PDEntry(ecfid) here binds to the plain PDEntry(uint), because C# prefers the
				// normal form over the expanded params form, so it does not recurse.
				case 0: PDEntry(ecfid); break;
				case 1: PDEntry1(ecfid, PairType(p, 0), 0, p[1]); break;
				case 2: PDEntry2(ecfid, PairType(p, 0), 0, p[1], PairType(p, 1), 0, p[3]); break;
				case 3: PDEntry3(ecfid, PairType(p, 0), 0, p[1], PairType(p, 1), 0, p[3], PairType(p, 2), 0, p[5]); break;
				case 4: PDEntry4(ecfid, PairType(p, 0), 0, p[1], PairType(p, 1), 0, p[3], PairType(p, 2), 0, p[5], PairType(p, 3), 0, p[7]); break;
				case 5: PDEntry5(ecfid, PairType(p, 0), 0, p[1], PairType(p, 1), 0, p[3], PairType(p, 2), 0, p[5], PairType(p, 3), 0, p[7], PairType(p, 4), 0, p[9]); break;
				case 6: PDEntry6(ecfid, PairType(p, 0), 0, p[1], PairType(p, 1), 0, p[3], PairType(p, 2), 0, p[5], PairType(p, 3), 0, p[7], PairType(p, 4), 0, p[9], PairType(p, 5), 0, p[11]); break;
				// Seven or more pairs: only the first seven are traced, so 16 elements record
				// pairs 1 to 7 and drop the eighth.
				default: PDEntry7(ecfid, PairType(p, 0), 0, p[1], PairType(p, 1), 0, p[3], PairType(p, 2), 0, p[5], PairType(p, 3), 0, p[7], PairType(p, 4), 0, p[9], PairType(p, 5), 0, p[11], PairType(p, 6), 0, p[13]); break;
			}
		}
		catch {}
	} // PDEntry(pairs)

	/// <summary>
	/// Data record with (type, value) pairs and no probe number of its own: it goes out as probe 0.
	/// Five pairs at most are recorded, as in PDData5.
	/// </summary>
	[Obfuscation (Exclude = true)]
	internal static void PDData(uint ecfid, params object[] typeValuePairs) {
		// Pair counting, size handling and error handling are as in the pairs form of PDEntry, and
		// every record uses probe 0.
		try {
			object[] p = typeValuePairs;
			switch (p.Length / 2) {
				// With no pairs, PD writes the probe-only record, still at probe 0.
				case 0: PD(ecfid, 0); break;
				case 1: PDData1(ecfid, 0, PairType(p, 0), 0, p[1]); break;
				case 2: PDData2(ecfid, 0, PairType(p, 0), 0, p[1], PairType(p, 1), 0, p[3]); break;
				case 3: PDData3(ecfid, 0, PairType(p, 0), 0, p[1], PairType(p, 1), 0, p[3], PairType(p, 2), 0, p[5]); break;
				case 4: PDData4(ecfid, 0, PairType(p, 0), 0, p[1], PairType(p, 1), 0, p[3], PairType(p, 2), 0, p[5], PairType(p, 3), 0, p[7]); break;
				// Five or more pairs: only the first five are traced.
				default: PDData5(ecfid, 0, PairType(p, 0), 0, p[1], PairType(p, 1), 0, p[3], PairType(p, 2), 0, p[5], PairType(p, 3), 0, p[7], PairType(p, 4), 0, p[9]); break;
			}
		}
		catch {}
	} // PDData(pairs)

	/// <summary>
	/// Reads the type element of a pair at index 2 * pair, so pair 2 reads element 4.
	/// Convert.ToUInt32 accepts any in-range numeric type or numeric string, so an int literal
	/// works as well as the uint constants.
	/// </summary>
	private static uint PairType(object[] typeValuePairs, int pair) {
		return Convert.ToUInt32(typeValuePairs[2 * pair]);
	}

	/// <summary>
	/// A probe point with no data, written the way the code writes such probes elsewhere:
	/// PDData1(id, probe, 6, 0, "PROBE ONLY").
	/// </summary>
	[Obfuscation (Exclude = true)]
	internal static void PD(uint ecfid, int probe) {
		// A negative probe wraps in the uint cast, so -1 becomes 4294967295. The text goes through
		// PDFixUp like any other string: type 6 becomes 4, and size 0 becomes 20.
		PDData1(ecfid, (uint)probe, 6, 0, "PROBE ONLY");
	} // PD

	/// <summary>
	/// Exit forms without a code path: PDExit(id) exits with rc 0, PDExit(id, rc) with the given
	/// rc, and PDExit(id, type, value) with rc 0 and one traced value, as PDExit1.
	/// </summary>
	[Obfuscation (Exclude = true)]
	internal static void PDExit(uint ecfid) {
		// The literals bind to PDExit(uint, int, ulong) rather than PDExit(uint, uint, object):
		// int is an exact match for the second argument, and ulong is a better target than object
		// for the third.
		PDExit(ecfid, 0, 0);
	} // PDExit(id)

	[Obfuscation (Exclude = true)]
	internal static void PDExit(uint ecfid, int rc) {
		// rc passes through unchanged, with its sign, and the code path is 0.
		PDExit(ecfid, rc, 0);
	} // PDExit(id, rc)

	[Obfuscation (Exclude = true)]
	internal static void PDExit(uint ecfid, uint t1, object oData1) {
		// Traces one value with rc 0 and code path 0. The size is 0 so PDFixUp measures the value;
		// PDExit(id, StrParam, "ok") sends size 4, type 4.
		PDExit1(ecfid, 0, 0, t1, 0, oData1);
	} // PDExit(id, type, value)

	/// <summary>
	/// What a name passed to traceCodeString denotes; ToMethod: a public method.
	/// </summary>
	internal enum TRACE_TYPE {
		ToMethod
	}

	/// <summary>
	/// This returns the API ecfid of the TraceID.TraceStr entry with the given name, for example
	/// "IfxReal.Parse". A name missing from the table gives entry 0, "UnknownFunction".
	/// </summary>
	internal static uint traceCodeString(TRACE_TYPE traceType, string traceString) {
		// Array.IndexOf compares with string equality, so the name must match a TraceStr entry
		// exactly, case included. The result is built on the API base, so the returned id counts
		// as an API entry point for the Trace and console sinks.
		int fncid = Array.IndexOf(TraceID.TraceStr, traceString);
		return (uint)(cNMP_API_ECFID + (fncid < 0 ? 0 : fncid));
	}

	/// <summary>
	/// IfxResultSet members. Each is an ecfid built as described at cNMP_API_ECFID; the
	/// constructor is internal, the others are public members.
	/// </summary>
	internal const uint RESULTSET_CONSTRUCTOR = cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxResultSet_IfxResultSet;
	/// <summary>
	/// Each TraceID value must stay below 65536 for GetFncIDFromECFID to recover it; a larger value
	/// would spill into the API and component bits of the id.
	/// </summary>
	internal const uint RESULTSET_DISPOSE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_Dispose;
	internal const uint RESULTSET_GET_CACHE_DATA = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_CacheData_get;
	internal const uint RESULTSET_SET_CACHE_DATA = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_CacheData_set;
	internal const uint RESULTSET_CREATE_RECORD = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_CreateRecord;
	internal const uint RESULTSET_GET_DEPTH = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_Depth;
	internal const uint RESULTSET_GET_HAS_ROWS = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_HasRows;
	internal const uint RESULTSET_GET_IS_CLOSED = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_IsClosed;
	internal const uint RESULTSET_GET_RECORDS_AFFECTED = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_RecordsAffected;
	internal const uint RESULTSET_GET_SCROLLABLE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_Scrollable;
	internal const uint RESULTSET_GET_IS_SENSITIVE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_Sensitive;
	internal const uint RESULTSET_GET_UPDATEABLE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_Updatable;
	internal const uint RESULTSET_GET_CURSORTYPE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_CursorType;
	internal const uint RESULTSET_GET_ISDELETED = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_IsDeleted;
	internal const uint RESULTSET_GET_SKIPDELETED = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SkipDeleted;
	internal const uint RESULTSET_GET_FIELDCOUNT = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_FieldCount;
	internal const uint RESULTSET_CLOSE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_Close;
	internal const uint RESULTSET_GET_DATA = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetData;
	internal const uint RESULTSET_GET_ITEM_INT = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_Item;
	internal const uint RESULTSET_GET_ITEM_STRING = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_Item2;
	internal const uint RESULTSET_GET_DATA_TYPE_NAME = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetDataTypeName;
	internal const uint RESULTSET_GET_FIELD_TYPE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetFieldType;
	internal const uint RESULTSET_GET_NAME = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetName;
	internal const uint RESULTSET_GET_ORDINAL = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetOrdinal;
	internal const uint RESULTSET_GET_VALUE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetValue;
	internal const uint RESULTSET_GET_VALUES = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetValues;
	internal const uint RESULTSET_GET_IFX_VALUE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxValue;
	internal const uint RESULTSET_GET_IFX_VALUES = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxValues;
	internal const uint RESULTSET_GET_IS_DB_NULL = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_IsDBNull;
	internal const uint RESULTSET_SET_NULL = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetNull;
	internal const uint RESULTSET_IS_SET_AS_DEFAULT = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_IsSetAsDefault;
	internal const uint RESULTSET_GET_BYTE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetByte;
	internal const uint RESULTSET_GET_CHAR = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetChar;
	internal const uint RESULTSET_GET_INT16 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetInt16;
	internal const uint RESULTSET_GET_INT32 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetInt32;
	internal const uint RESULTSET_GET_INT64 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetInt64;
	internal const uint RESULTSET_GET_BOOLEAN = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetBoolean;
	internal const uint RESULTSET_GET_FLOAT = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetFloat;
	internal const uint RESULTSET_GET_DATE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetDate;
	internal const uint RESULTSET_GET_DATETIME = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetDateTime;
	internal const uint RESULTSET_GET_DECIMAL = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetDecimal;
	internal const uint RESULTSET_GET_IFX_DECIMAL = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxDecimal;
	internal const uint RESULTSET_GET_IFX_DECIMALFLOAT = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxDecimalFloat;
	internal const uint RESULTSET_GET_DOUBLE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetDouble;
	internal const uint RESULTSET_GET_GUID = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetGuid;
	internal const uint RESULTSET_GET_STRING = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetString;
	internal const uint RESULTSET_GET_IFX_STRING = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxString;
	internal const uint RESULTSET_GET_TIME = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetTime;
	internal const uint RESULTSET_GET_TIMESPAN = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetTimeSpan;
	internal const uint RESULTSET_GET_BYTES = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetBytes;
	internal const uint RESULTSET_GET_IFX_BINARY = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxBinary;
	internal const uint RESULTSET_GET_IFX_ROWID = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxRowId;
	internal const uint RESULTSET_GET_CHARS = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetChars;
	internal const uint RESULTSET_GET_IFX_XML = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxXml;
	internal const uint RESULTSET_GET_IFX_DATE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxDate;
	internal const uint RESULTSET_GET_IFX_DOUBLE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxDouble;
	internal const uint RESULTSET_GET_IFX_INT16 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxInt16;
	internal const uint RESULTSET_GET_IFX_INT32 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxInt32;
	internal const uint RESULTSET_GET_IFX_INT64 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxInt64;
	internal const uint RESULTSET_GET_IFX_REAL = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxReal;
	internal const uint RESULTSET_GET_IFX_REAL370 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxReal370;
	internal const uint RESULTSET_GET_IFX_TIME = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxTime;
	internal const uint RESULTSET_GET_IFX_DATETIME = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxDateTime;
	internal const uint RESULTSET_GET_IFX_CLOB = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxClob;
	internal const uint RESULTSET_GET_IFX_BLOB = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxBlob;
	internal const uint RESULTSET_GET_XML_READER = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetXmlReader;
	internal const uint RESULTSET_GET_XML_SAX_READER = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetXmlSaxReader;
	internal const uint RESULTSET_GET_XML_SCHEMA_SET = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetXmlSchemaSet;
	internal const uint RESULTSET_GET_IFX_XSROBJECTID = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetIfxXsrObjectId;
	internal const uint RESULTSET_SET_VALUE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetValue;
	internal const uint RESULTSET_SET_VALUES = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetValues;
	internal const uint RESULTSET_SET_DEFAULT = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetDefault;
	internal const uint RESULTSET_SET_BYTE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetByte;
	internal const uint RESULTSET_SET_CHAR = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetChar;
	internal const uint RESULTSET_SET_INT16 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetInt16;
	internal const uint RESULTSET_SET_INT32 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetInt32;
	internal const uint RESULTSET_SET_INT64 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetInt64;
	internal const uint RESULTSET_SET_BOOLEAN = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetBoolean;
	internal const uint RESULTSET_SET_FLOAT = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetFloat;
	internal const uint RESULTSET_SET_DATE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetDate;
	internal const uint RESULTSET_SET_DATETIME = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetDateTime;
	internal const uint RESULTSET_SET_DECIMAL = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetDecimal;
	internal const uint RESULTSET_SET_DOUBLE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetDouble;
	internal const uint RESULTSET_SET_GUID = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetGuid;
	internal const uint RESULTSET_SET_STRING = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetString;
	internal const uint RESULTSET_SET_IFX_STRING = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetIfxString;
	internal const uint RESULTSET_SET_TIME = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetTime;
	internal const uint RESULTSET_SET_TIMESPAN = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetTimeSpan;
	internal const uint RESULTSET_SET_BYTES = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetBytes;
	internal const uint RESULTSET_SET_IFX_BINARY = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetIfxBinary;
	internal const uint RESULTSET_SET_CHARS = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetChars;
	internal const uint RESULTSET_SET_IFX_DATE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetIfxDate;
	internal const uint RESULTSET_SET_IFX_DECIMAL = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetIfxDecimal;
	internal const uint RESULTSET_SET_IFX_DECIMALFLOAT = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetIfxDecimalFloat;
	internal const uint RESULTSET_SET_IFX_XML = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetIfxXml;
	internal const uint RESULTSET_SET_IFX_DOUBLE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetIfxDouble;
	internal const uint RESULTSET_SET_IFX_INT16 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetIfxInt16;
	internal const uint RESULTSET_SET_IFX_INT32 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetIfxInt32;
	internal const uint RESULTSET_SET_IFX_INT64 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetIfxInt64;
	internal const uint RESULTSET_SET_IFX_REAL = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetIfxReal;
	internal const uint RESULTSET_SET_IFX_REAL370 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetIfxReal370;
	internal const uint RESULTSET_SET_IFX_TIME = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetIfxTime;
	internal const uint RESULTSET_SET_IFX_DATETIME = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_SetIfxDateTime;
	internal const uint RESULTSET_DELETE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_Delete;
	internal const uint RESULTSET_INSERT = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_Insert;
	internal const uint RESULTSET_GET_SCHEMA_TABLE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_GetSchemaTable;
	internal const uint RESULTSET_READ = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_Read;
	internal const uint RESULTSET_NEXT_RESULT = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_NextResult;
	internal const uint RESULTSET_READ_ABSOLUTE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_ReadAbsolute;
	internal const uint RESULTSET_READ_FIRST = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_ReadFirst;
	internal const uint RESULTSET_READ_LAST = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_ReadLast;
	internal const uint RESULTSET_READ_PREVIOUS = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_ReadPrevious;
	internal const uint RESULTSET_READ_RELATIVE = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxResultSet_ReadRelative;

	/// <summary>
	/// IfxUpdatableRecord members (this and this_2 are the int and string indexers,
	/// GetXmlSchemaSet_2 and _3 the Int64 and IfxXsrObjectId overloads).
	/// </summary>
	internal static class IfxApi {
		/// <summary>
		/// As in the IfxResultSet list, the constructor uses the FNC base and the other members use
		/// the API base. Each id's TraceStr entry is recovered from its low 16 bits.
		/// </summary>
		internal const uint IfxUpdatableRecord_IfxUpdatableRecord = cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_IfxUpdatableRecord;
		internal const uint IfxUpdatableRecord_Dispose = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_Dispose;
		internal const uint IfxUpdatableRecord_FieldCount = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_FieldCount;
		internal const uint IfxUpdatableRecord_GetData = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetData;
		internal const uint IfxUpdatableRecord_this = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_Item;
		internal const uint IfxUpdatableRecord_this_2 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_Item2;
		internal const uint IfxUpdatableRecord_GetDataTypeName = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetDataTypeName;
		internal const uint IfxUpdatableRecord_GetFieldType = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetFieldType;
		internal const uint IfxUpdatableRecord_GetName = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetName;
		internal const uint IfxUpdatableRecord_GetOrdinal = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetOrdinal;
		internal const uint IfxUpdatableRecord_GetValue = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetValue;
		internal const uint IfxUpdatableRecord_GetValues = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetValues;
		internal const uint IfxUpdatableRecord_GetIfxValue = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxValue;
		internal const uint IfxUpdatableRecord_GetIfxValues = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxValues;
		internal const uint IfxUpdatableRecord_IsDBNull = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_IsDBNull;
		internal const uint IfxUpdatableRecord_SetNull = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetNull;
		internal const uint IfxUpdatableRecord_IsSetAsDefault = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_IsSetAsDefault;
		internal const uint IfxUpdatableRecord_GetByte = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetByte;
		internal const uint IfxUpdatableRecord_GetChar = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetChar;
		internal const uint IfxUpdatableRecord_GetInt16 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetInt16;
		internal const uint IfxUpdatableRecord_GetInt32 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetInt32;
		internal const uint IfxUpdatableRecord_GetInt64 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetInt64;
		internal const uint IfxUpdatableRecord_GetBoolean = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetBoolean;
		internal const uint IfxUpdatableRecord_GetFloat = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetFloat;
		internal const uint IfxUpdatableRecord_GetDate = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetDate;
		internal const uint IfxUpdatableRecord_GetDateTime = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetDateTime;
		internal const uint IfxUpdatableRecord_GetDecimal = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetDecimal;
		internal const uint IfxUpdatableRecord_GetIfxDecimal = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxDecimal;
		internal const uint IfxUpdatableRecord_GetIfxDecimalFloat = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxDecimalFloat;
		internal const uint IfxUpdatableRecord_GetDouble = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetDouble;
		internal const uint IfxUpdatableRecord_GetGuid = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetGuid;
		internal const uint IfxUpdatableRecord_GetString = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetString;
		internal const uint IfxUpdatableRecord_GetIfxString = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxString;
		internal const uint IfxUpdatableRecord_GetTime = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetTime;
		internal const uint IfxUpdatableRecord_GetTimeSpan = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetTimeSpan;
		internal const uint IfxUpdatableRecord_GetBytes = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetBytes;
		internal const uint IfxUpdatableRecord_GetIfxBinary = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxBinary;
		internal const uint IfxUpdatableRecord_GetIfxRowId = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxRowId;
		internal const uint IfxUpdatableRecord_GetChars = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetChars;
		internal const uint IfxUpdatableRecord_GetIfxXml = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxXml;
		internal const uint IfxUpdatableRecord_GetIfxDate = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxDate;
		internal const uint IfxUpdatableRecord_GetIfxDouble = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxDouble;
		internal const uint IfxUpdatableRecord_GetIfxInt16 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxInt16;
		internal const uint IfxUpdatableRecord_GetIfxInt32 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxInt32;
		internal const uint IfxUpdatableRecord_GetIfxInt64 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxInt64;
		internal const uint IfxUpdatableRecord_GetIfxReal = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxReal;
		internal const uint IfxUpdatableRecord_GetIfxReal370 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxReal370;
		internal const uint IfxUpdatableRecord_GetIfxTime = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxTime;
		internal const uint IfxUpdatableRecord_GetIfxDateTime = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxDateTime;
		internal const uint IfxUpdatableRecord_GetIfxClob = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxClob;
		internal const uint IfxUpdatableRecord_GetIfxBlob = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxBlob;
		internal const uint IfxUpdatableRecord_GetXmlReader = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetXmlReader;
		internal const uint IfxUpdatableRecord_GetXmlSaxReader = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetXmlSaxReader;
		internal const uint IfxUpdatableRecord_GetXmlSchemaSet = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetXmlSchemaSet;
		internal const uint IfxUpdatableRecord_GetXmlSchemaSet_2 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetXmlSchemaSet1;
		internal const uint IfxUpdatableRecord_GetXmlSchemaSet_3 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetXmlSchemaSet2;
		internal const uint IfxUpdatableRecord_GetIfxXsrObjectId = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_GetIfxXsrObjectId;
		internal const uint IfxUpdatableRecord_SetValue = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetValue;
		internal const uint IfxUpdatableRecord_SetValues = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetValues;
		internal const uint IfxUpdatableRecord_SetDefault = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetDefault;
		internal const uint IfxUpdatableRecord_SetByte = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetByte;
		internal const uint IfxUpdatableRecord_SetChar = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetChar;
		internal const uint IfxUpdatableRecord_SetInt16 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetInt16;
		internal const uint IfxUpdatableRecord_SetInt32 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetInt32;
		internal const uint IfxUpdatableRecord_SetInt64 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetInt64;
		internal const uint IfxUpdatableRecord_SetBoolean = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetBoolean;
		internal const uint IfxUpdatableRecord_SetFloat = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetFloat;
		internal const uint IfxUpdatableRecord_SetDate = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetDate;
		internal const uint IfxUpdatableRecord_SetDateTime = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetDateTime;
		internal const uint IfxUpdatableRecord_SetDecimal = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetDecimal;
		internal const uint IfxUpdatableRecord_SetDouble = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetDouble;
		internal const uint IfxUpdatableRecord_SetGuid = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetGuid;
		internal const uint IfxUpdatableRecord_SetString = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetString;
		internal const uint IfxUpdatableRecord_SetIfxString = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetIfxString;
		internal const uint IfxUpdatableRecord_SetTime = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetTime;
		internal const uint IfxUpdatableRecord_SetTimeSpan = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetTimeSpan;
		internal const uint IfxUpdatableRecord_SetBytes = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetBytes;
		internal const uint IfxUpdatableRecord_SetIfxBinary = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetIfxBinary;
		internal const uint IfxUpdatableRecord_SetChars = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetChars;
		internal const uint IfxUpdatableRecord_SetIfxDate = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetIfxDate;
		internal const uint IfxUpdatableRecord_SetIfxDecimal = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetIfxDecimal;
		internal const uint IfxUpdatableRecord_SetIfxDecimalFloat = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetIfxDecimalFloat;
		internal const uint IfxUpdatableRecord_SetIfxXml = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetIfxXml;
		internal const uint IfxUpdatableRecord_SetIfxDouble = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetIfxDouble;
		internal const uint IfxUpdatableRecord_SetIfxInt16 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetIfxInt16;
		internal const uint IfxUpdatableRecord_SetIfxInt32 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetIfxInt32;
		internal const uint IfxUpdatableRecord_SetIfxInt64 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetIfxInt64;
		internal const uint IfxUpdatableRecord_SetIfxReal = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetIfxReal;
		internal const uint IfxUpdatableRecord_SetIfxReal370 = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetIfxReal370;
		internal const uint IfxUpdatableRecord_SetIfxTime = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetIfxTime;
		internal const uint IfxUpdatableRecord_SetIfxDateTime = cNMP_API_ECFID + TraceID.SQLT_NMP_IfxUpdatableRecord_SetIfxDateTime;
	}

	/// <summary>
	/// Type codes, size argument and probe number for the IfxUpdatableRecord trace calls. Second is
	/// the size: 0 lets PDFixUp take it from the value.
	/// </summary>
	internal static class IfxApiData {
		/// <summary>
		/// The same codes as IntParam and StrParam: 13 passes through PDFixUp unchanged for int
		/// values, and 6 becomes 4 for strings.
		/// </summary>
		internal const uint Int32 = 13;
		internal const uint vc = 6;
	}

	internal static class IfxApiFlags {
		/// <summary>
		/// Size 0 is the value that makes PDFixUp measure strings and byte arrays; for primitives,
		/// PDFixUp sets a fixed size anyway.
		/// </summary>
		internal const int Second = 0;
	}

	internal static class IfxScope {
		internal const uint MembersScope = 10;
	}

  }
}
/// @endcond
