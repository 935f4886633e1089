/*
 * Routes trace events from the provider to up to three outputs: a native trace library reached
 * through P/Invoke, the process console (optionally redirected to a file), and
 * System.Diagnostics.Trace. Each entry, data, marker and exit wrapper splits its 32-bit identifier
 * into a function number, a component number and an API flag, and uses them to pick the outputs.
 * Console text is built from each value's ToString. For the native call, each value is first
 * converted by PDFixUp, then pinned, and its address is passed. Entry wrappers call Indent on a
 * per-thread builder after writing, and exit wrappers call UnIndent before writing, so entries and
 * exits must pair up on one thread. The flags behind these choices are set by the CheckDB2Trace
 * methods, SetDB2TraceOn/Off and ConsoleTraceSetting, and the wrappers swallow their own
 * exceptions so tracing never alters the traced member's outcome.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.IO;

namespace IBM.Data.DB2 
{

    /// <summary>
    /// SuppressUnmanagedCodeSecurity on the class removes the runtime's unmanaged-code permission
    /// stack walk for every P/Invoke declared below, which these wrappers can make on each traced
    /// entry, exit and data record.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Security.SecuritySafeCritical]
    internal class DB2Trace
    {
        #region P/Invokes

        /// <summary>
        /// Each native trace function takes the complete 32-bit identifier as fnc; the managed
        /// wrappers decode it only to choose outputs and pass it through unchanged. This zero-value
        /// form is called by PDEntry(uint) when only the entry itself is recorded.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDEntry")]
        internal static extern void nmpPDEntry(uint fnc);
    
        /// <summary>
        /// Every value travels as a triplet: tN is the type code and sN the byte count, both as
        /// rewritten by PDFixUp, and pN is the address of the pinned managed object. The native
        /// side receives only that address, so the object must stay pinned until the call returns,
        /// which is why each wrapper frees its handles in a finally block after the call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDEntry1")]
        internal static extern void nmpPDEntry1(
            uint fnc,
            uint t1,
            int s1,
            IntPtr p1);
        
        /// <summary>
        /// The numbered forms differ only in how many triplets follow the identifier; no count
        /// argument is passed, so a wrapper holding N values has to call the entry point whose
        /// number is N.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDEntry2")]
        internal static extern void nmpPDEntry2(
            uint fnc,
            uint t1,
            int s1,
            IntPtr p1,
            uint t2,
            int s2,
            IntPtr p2);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDEntry3")]
        internal static extern void nmpPDEntry3(
            uint fnc,
            uint t1,
            int s1,
            IntPtr p1,
            uint t2,
            int s2,
            IntPtr p2,
            uint t3,
            int s3,
            IntPtr p3);

         [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDEntry4")]
        internal static extern void nmpPDEntry4(
            uint fnc,
            uint t1,
            int s1,
            IntPtr p1,
            uint t2,
            int s2,
            IntPtr p2,
            uint t3,
            int s3,
            IntPtr p3,
            uint t4,
            int s4,
            IntPtr p4);

         [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDEntry5")]
        internal static extern void nmpPDEntry5(
            uint fnc,
            uint t1,
            int s1,
            IntPtr p1,
            uint t2,
            int s2,
            IntPtr p2,
            uint t3,
            int s3,
            IntPtr p3,
            uint t4,
            int s4,
            IntPtr p4,
            uint t5,
            int s5,
            IntPtr p5);

         [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDEntry6")]
        internal static extern void nmpPDEntry6(
            uint fnc,
            uint t1,
            int s1,
            IntPtr p1,
            uint t2,
            int s2,
            IntPtr p2,
            uint t3,
            int s3,
            IntPtr p3,
            uint t4,
            int s4,
            IntPtr p4,
            uint t5,
            int s5,
            IntPtr p5,
            uint t6,
            int s6,
            IntPtr p6);

        /// <summary>
        /// Seven triplets is the widest entry form; the params PDEntry overload stops its split at
        /// seven values so its default branch lands on this one.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDEntry7")]
        internal static extern void nmpPDEntry7(
            uint fnc,
            uint t1,
            int s1,
            IntPtr p1,
            uint t2,
            int s2,
            IntPtr p2,
            uint t3,
            int s3,
            IntPtr p3,
            uint t4,
            int s4,
            IntPtr p4,
            uint t5,
            int s5,
            IntPtr p5,
            uint t6,
            int s6,
            IntPtr p6,
            uint t7,
            int s7,
            IntPtr p7);

        /// <summary>
        /// Markers send a marker type and id in place of value data. PDMarker reaches this whenever
        /// bNMPTrace is set, without the component test that the entry and data wrappers apply.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDMarker")]
        internal static extern void nmpPDMarker(uint fnc, uint mType, uint mID);
        
        /// <summary>
        /// The one-value marker form adds a single triplet after the marker type and id, produced
        /// by PDFixUp the same way as entry values.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDMarker1")]
        internal static extern void nmpPDMarker1(
            uint fnc,
            uint mType,
            uint mID,
            uint t1,
            int s1,
            IntPtr p1);
        
        /// <summary>
        /// The data forms place a probe number between the identifier and the triplets. PDData1 is
        /// also the route taken by PDStackTrace, TraceVersion and PD, so this is the most widely
        /// reached data entry point here.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDData1")]
        internal static extern void nmpPDData1(
            uint fnc,
            uint probe,
            uint t1,
            int s1,
            IntPtr p1);
        
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDData2")]
        internal static extern void nmpPDData2(
            uint fnc,
            uint probe,
            uint t1,
            int s1,
            IntPtr p1,
            uint t2,
            int s2,
            IntPtr p2);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDData3")]
        internal static extern void nmpPDData3(
            uint fnc,
            uint probe,
            uint t1,
            int s1,
            IntPtr p1,
            uint t2,
            int s2,
            IntPtr p2,
            uint t3,
            int s3,
            IntPtr p3);

         [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDData4")]
        internal static extern void nmpPDData4(
            uint fnc,
            uint probe,
            uint t1,
            int s1,
            IntPtr p1,
            uint t2,
            int s2,
            IntPtr p2,
            uint t3,
            int s3,
            IntPtr p3,
            uint t4,
            int s4,
            IntPtr p4);

         /// <summary>
         /// Five triplets is the widest data form the managed wrappers in this class call, matching
         /// the five-value cap in the params PDData overload.
         /// </summary>
         [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDData5")]
        internal static extern void nmpPDData5(
            uint fnc,
            uint probe,
            uint t1,
            int s1,
            IntPtr p1,
            uint t2,
            int s2,
            IntPtr p2,
            uint t3,
            int s3,
            IntPtr p3,
            uint t4,
            int s4,
            IntPtr p4,
            uint t5,
            int s5,
            IntPtr p5);

         [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDData6")]
        internal static extern void nmpPDData6(
            uint fnc,
            uint probe,
            uint t1,
            int s1,
            IntPtr p1,
            uint t2,
            int s2,
            IntPtr p2,
            uint t3,
            int s3,
            IntPtr p3,
            uint t4,
            int s4,
            IntPtr p4,
            uint t5,
            int s5,
            IntPtr p5,
            uint t6,
            int s6,
            IntPtr p6);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDData7")]
        internal static extern void nmpPDData7(
            uint fnc,
            uint probe,
            uint t1,
            int s1,
            IntPtr p1,
            uint t2,
            int s2,
            IntPtr p2,
            uint t3,
            int s3,
            IntPtr p3,
            uint t4,
            int s4,
            IntPtr p4,
            uint t5,
            int s5,
            IntPtr p5,
            uint t6,
            int s6,
            IntPtr p6,
            uint t7,
            int s7,
            IntPtr p7);


        /// <summary>
        /// Exit records carry the return code and a 64-bit code-path value ahead of any triplets;
        /// the params PDExit overload passes 0 for both.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDExit")]
        internal static extern void nmpPDExit(
            uint fnc,
            int rc,
            ulong pdCodePath);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDExit1")]
        internal static extern void nmpPDExit1(
            uint fnc,
            int rc,
            ulong pdCodePath,
            uint t1,
            int s1,
            IntPtr p1);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDExit2")]
        internal static extern void nmpPDExit2(
            uint fnc,
            int rc,
            ulong pdCodePath,
            uint t1,
            int s1,
            IntPtr p1,
            uint t2,
            int s2,
            IntPtr p2);

        /// <summary>
        /// Three triplets is the widest exit form, matching the three-value cap of the params
        /// PDExit overload.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDExit3")]
        internal static extern void nmpPDExit3(
            uint fnc,
            int rc,
            ulong pdCodePath,
            uint t1,
            int s1,
            IntPtr p1,
            uint t2,
            int s2,
            IntPtr p2,
            uint t3,
            int s3,
            IntPtr p3);


        /// <summary>
        /// Returns nonzero while native tracing for the provider component is active; CheckDB2Trace
        /// maps nonzero to true and zero to false in bNMPTrace each time it runs, so that flag only
        /// follows the native state when the method is called.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpTraceOn")]
        internal static extern int nmpTraceOn();

        /// <summary>
        /// Polled by VSAI_CheckDB2Trace into bVSAITrace with the same nonzero-means-on rule.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="vsaiTraceOn")]
        internal static extern int vsaiTraceOn();

        /// <summary>
        /// Polled by Entity_CheckDB2Trace into bEFTrace with the same nonzero-means-on rule.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="entityTraceOn")]
        internal static extern int entityTraceOn();

        //
        // Entry Point Entry Point Entry Point Entry Point Entry Point 
        // This set of entry points for DB2 Trace Window
        //

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpApiEntry")]
        internal static extern void nmpApiEntry(int iTraceFunction);

        /// <summary>
        /// These entry points take an int function number and plain int or string data instead of
        /// typed pinned buffers, so a string argument goes through default P/Invoke string
        /// marshalling rather than through PDFixUp and GCHandle pinning.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpApiRetcode")]
        internal static extern void nmpApiRetcode(int iTraceFunction, int uiRc);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpApiDataInt")]
        internal static extern void nmpApiDataInt(int iTraceFunction, int iProbe, int iData);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpApiDataStr")]
        internal static extern void nmpApiDataStr(int iTraceFunction, int iProbe, string szData);

        //
        // This set of entry point for DB2 Client profiling
        //

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpFncEntry")]
        internal static extern void nmpFncEntry(int uiTraceFunction);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpFncRetcode")]
        internal static extern void nmpFncRetcode(int uiTraceFunction, int uiRc);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpFncDataInt")]
        internal static extern void nmpFncDataInt(int iTraceFunction, int iProbe, int iData);

        /// <summary>
        /// The Int2 form carries two integers under one probe number in a single call, as the Str2
        /// form does for two strings.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpFncDataInt2")]
        internal static extern void nmpFncDataInt2(int iTraceFunction, int iProbe, int iData1, int iData2);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpFncDataStr")]
        internal static extern void nmpFncDataStr(int iTraceFunction, int iProbe, string szData);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpFncDataStr2")]
        internal static extern void nmpFncDataStr2(int iTraceFunction, int iProbe, string szData1, string szData2);

        /// <summary>
        /// The byte form takes an explicit length and a raw pointer, so the caller has to keep the
        /// memory fixed for the duration of the call and supply the length itself.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpFncDataByte")]
        internal static extern void nmpFncDataByte(int iTraceFunction, int iProbe, int iLen, IntPtr pucData);

        /// <summary>
        /// The Alt entry points repeat the parameter lists of the nmpFnc set above one for one;
        /// which set a caller uses decides only which native function is reached.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpFncEntryAlt")]
        internal static extern void nmpFncEntryAlt(int uiTraceFunction);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpFncRetcodeAlt")]
        internal static extern void nmpFncRetcodeAlt(int uiTraceFunction, int uiRc);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpFncDataAltInt")]
        internal static extern void nmpFncDataAltInt(int iTraceFunction, int iProbe, int iData);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpFncDataAltInt2")]
        internal static extern void nmpFncDataAltInt2(int iTraceFunction, int iProbe, int iData1, int iData2);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpFncDataAltStr")]
        internal static extern void nmpFncDataAltStr(int iTraceFunction, int iProbe, string szData);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpFncDataAltByte")]
        internal static extern void nmpFncDataAltByte(int iTraceFunction, int iProbe, int iLen, IntPtr pucData);

        #endregion


        /// <summary>
        /// Read from configuration under the name DB2NMPTRACE and Off by default through the
        /// default-value string. The wrappers only test whether the level differs from Off, so
        /// every level from Error to Verbose has the same effect: API entries and exits are written
        /// to System.Diagnostics.Trace.
        /// </summary>
        private static TraceSwitch MSTraceSwitch = new TraceSwitch("DB2NMPTRACE", "System.Diagnostics.Trace switch", Enum.GetName(typeof(System.Diagnostics.TraceLevel), TraceLevel.Off));
        /// <summary>
        /// Native-trace flag for the provider component, 84. Only CheckDB2Trace, SetDB2TraceOn and
        /// SetDB2TraceOff change it; it gates the native calls of the entry, data and exit wrappers
        /// for that component, and every native marker and stack-trace call.
        /// </summary>
        private static bool bNMPTrace = false;
        /// <summary>
        /// Native-trace flag for component 192, set only by VSAI_CheckDB2Trace; it affects nothing
        /// but native calls for identifiers of that component and the answer of IsTraceOn(192).
        /// </summary>
        private static bool bVSAITrace = false;
        /// <summary>
        /// Native-trace flag for component 193, set only by Entity_CheckDB2Trace, with the same
        /// scope as bVSAITrace has for 192.
        /// </summary>
        private static bool bEFTrace = false;
        /// <summary>
        /// Console output flag, changed only through ConsoleTraceSetting. The wrappers apply it to
        /// component 84 alone, so identifiers of the other components never produce console lines
        /// from them.
        /// </summary>
        private static bool bConsoleTrace = false;
        /// <summary>
        /// Cached OR of bNMPTrace, bConsoleTrace and a switch level other than Off, recomputed by
        /// ConsoleTraceSetting, CheckDB2Trace and SetDB2TraceOff and set outright by SetDB2TraceOn.
        /// IsTraceOn returns it without reading the switch again, so a switch level changed later
        /// only shows up after one of those runs.
        /// </summary>
        private static bool bAnyNMPTrace = false;
        /// <summary>
        /// The file behind the redirected console. It is used only to suppress finalization and is
        /// cleared together with swConsole, since closing swConsole also closes the stream it
        /// wraps.
        /// </summary>
        private static FileStream fsConsole;
        /// <summary>
        /// Console.Out as it was just before the redirect, put back by CloseTraceConsole and by a
        /// second redirect; its value only matters while swConsole is non-null.
        /// </summary>
        private static TextWriter twConsoleOrig;
        /// <summary>
        /// The redirect writer, set just before Console.Out is replaced and cleared right after it
        /// is restored; both the setter and CloseTraceConsole test it for null before restoring.
        /// </summary>
        private static StreamWriter swConsole;

        private const string szIndent = "| ";
        private const int iIndentSize = 2;

        /// <summary>
        /// The three component numbers the wrappers compare against GetCompIDFromECFID. 84 is what
        /// bits 19 to 26 of both cNMP bases decode to: (0x1AA30000 &gt;&gt; 19) is 852, and 852
        /// &amp; 0xff is 84.
        /// </summary>
        private const uint cSQLT_NMP = 84;	// .Net Managed Provider
        /// <summary>
        /// Identifiers carrying 192 or 193 never produce console lines; they get native records
        /// while their own flag is set and, when their API bits are set, Trace lines like any other
        /// API identifier.
        /// </summary>
        private const uint cSQLT_VSAI = 192;	// Visual Studio .Net AddIn
        private const uint cSQLT_EF = 193;	// Entity framework

        /// <summary>
        /// Bases of the NMP ecfids: the high bits every NMP identifier in the code carries, component
        /// cSQLT_NMP in bits 19 to 26, and 3 (API entry point) or 2 (internal function) in bits 16 and
        /// 17. Adding a TraceID constant gives the ecfid of that TraceStr entry: 0x1AA20000 + 237 is
        /// 446824685, the identifier TraceVersion writes under.
        /// </summary>
        internal const int cNMP_API_ECFID = 0x1AA30000;
        /// <summary>
        /// Differs from the API base only in bit 16, so IsAPIFromECFID reads 2 in bits 16 and 17
        /// for identifiers built on it, and they neither reach System.Diagnostics.Trace nor count
        /// toward its indentation. A TraceID number of 0x10000 or more would carry into bit 16:
        /// 0x1AA20000 + 0x10000 is 0x1AA30000, an API identifier with function number 0.
        /// </summary>
        internal const int cNMP_FNC_ECFID = 0x1AA20000;

        /// <summary>
        /// ThreadStatic gives each thread its own builder, so indentation from concurrent calls
        /// does not mix. The static initializer runs only on the thread that first initializes the
        /// class; on every other thread the field starts as null, which the space property handles.
        /// </summary>
        [ThreadStatic]
        internal static DB2StringBuilderTS spaceBuilder = new DB2StringBuilderTS();

        /// <summary>
        /// Use this instead of spaceBuilder directly: it creates the builder on a thread's first
        /// use, so every wrapper sees a non-null per-thread instance.
        /// </summary>
        internal static DB2StringBuilderTS space
        {
            get
            {
                // Null on any thread other than the one that ran the static initializer, until the
                // first trace call made on that thread.
                if (spaceBuilder == null)
                {
                    spaceBuilder = new DB2StringBuilderTS();
                }
                return spaceBuilder;
            }
        }

        /// <summary>
        /// Starts signaled and stays signaled except while ConsoleTraceSetting or CloseTraceConsole
        /// swaps Console.Out. WaitOne on a manual-reset event returns without resetting it, so it
        /// holds console writers back only during a swap and does not keep two writers apart from
        /// each other.
        /// </summary>
        internal static EventWaitHandle consoleLock = new EventWaitHandle(true, EventResetMode.ManualReset);  // Mutex for console writeline output
        private static DB2ConnPool _gConnPool = new DB2ConnPool();

        #region PDEntry

        /// <summary>
        /// Records entry into a member with no values. The identifier can lead to three independent
        /// outputs: a console line for component 84 while console tracing is on, a Trace line for
        /// API identifiers of any component while the switch is not Off and space.CallDepth()
        /// returns 0, and a native record when the flag for the decoded component is set. Each test
        /// is separate, so any combination can occur in one call.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDEntry(uint ecfid)
        {
            // The catch around the whole body swallows everything, a failed TraceStr lookup
            // included, so tracing cannot change what the traced member does; an exception in an
            // early step does skip the remaining outputs of that call.
            try
            {
                // Worked decode for 0x1AA30005: compID is (0x1AA30005 >> 19) & 0xff = 84, fncID is
                // 0x0005 = 5, and bIsAPI is true because bits 16 and 17 hold 3.
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                // Console output ignores the API flag: internal-function identifiers of component
                // 84 print too, labelled fnc instead of api.
                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    // Blocks only while a console swap has the event reset; once it is set again
                    // the call returns at once and leaves the event set.
                    consoleLock.WaitOne();
                    // TraceStr is indexed by the low 16 bits; if it has no entry at that index the
                    // lookup throws, and the catch then skips the indent and the native call of
                    // this invocation as well.
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api entry ":" fnc entry "));
                }
                if(MSTraceSwitch.Level != TraceLevel.Off && bIsAPI)
                {
                    // Write into .Net trace window is user wants it or we are tracing the API
                    if(space.CallDepth() == 0)
                    {
                        // The console line has no depth test, so a call can be printed to the
                        // console and left out here. Both lines use the space text from before
                        // this call's Indent.
                        Trace.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+" api entry ");
                    }
                }
                // The indent condition is the OR of the two text conditions and matches the
                // UnIndent condition in the exit wrappers; changing it here without changing it
                // there leaves the per-thread indentation drifting from one call to the next.
                if((bConsoleTrace && compID==cSQLT_NMP) || (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI))
                {
                    // Indent runs after the text is written, so the entry line uses the
                    // indentation the caller had and anything traced before the matching exit sees
                    // the state after Indent.
                    space.Indent();
                }
            
                // The native call is decided by component alone: 84 needs bNMPTrace, 192 needs
                // bVSAITrace and 193 needs bEFTrace, and any other component number is never sent,
                // whatever the flags.
                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    // No value travels with this entry, so nothing is pinned; the identifier goes
                    // to native code unchanged.
                    nmpPDEntry(ecfid);
                }
            } catch
            {

            }
        }

        /// <summary>
        /// Entry with one value. The text outputs print oData1 with ToString, or the word null,
        /// before any conversion; the native record gets what PDFixUp makes of it, so the two can
        /// differ: a bool true prints as True but is sent as the int 1 with type 34.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDEntry1(
            uint ecfid,
            uint t1,
            int s1,
            object oData1)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    // Only the value itself is printed; t1 and s1 play no part in the console or
                    // Trace text.
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api entry1 - ":" fnc entry1 - ")
                        +(oData1==null?"null":oData1.ToString()));
                }
                if (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI)
                {
                    // Write into .Net trace window is user wants it or we are tracing the API
                    if(space.CallDepth() == 0)
                    {
                        // The Trace text has no api or fnc choice because only API identifiers get
                        // this far.
                        Trace.WriteLine(space.ToString() + TraceID.TraceStr[fncID] + " api entry1 - "
                         + (oData1 == null ? "null" : oData1.ToString()));
                    }
                }
                if ((bConsoleTrace && compID == cSQLT_NMP) || (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI))
                {
                    space.Indent();
                }
            
                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    // PDFixUp works on this method's own copies passed by ref, so the caller's
                    // variables are untouched. For a string "abc" with t1 = 6 and s1 = 0 it yields
                    // type 4 and size 6, three UTF-16 characters of two bytes each.
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    // After PDFixUp the value is a string, a byte array or a boxed primitive, all
                    // of which can be pinned. Pinning keeps the collector from moving the object,
                    // and AddrOfPinnedObject then gives the first character, the first array
                    // element or the boxed value.
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
            
                    try
                    {
                        // The address is valid for the native side only while this call runs;
                        // nothing here keeps the data reachable afterwards.
                        nmpPDEntry1(
                            ecfid,
                            t1,
                            s1,
                            handle1.AddrOfPinnedObject());
            
                    }
                    finally
                    {
                        // Freed in finally so a throwing native call still unpins the object; a
                        // handle that is never freed keeps its object pinned and uncollectable for
                        // as long as the process runs.
                        handle1.Free();
                    }
                }
            } catch
            {

            }
        }

        /// <summary>
        /// Entry with two values, printed comma-separated. With oData1 = "db", oData2 = null and t2
        /// = 6, the console text ends "entry2 - db, null", while natively the second value becomes
        /// the string "&lt;NULL&gt;", sized 12 bytes with type 4.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDEntry2(
            uint ecfid,
            uint t1,
            int s1,
            object oData1,
            uint t2,
            int s2,
            object oData2)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    // Each value is rendered on its own, and a null prints as null, so every
                    // argument keeps its position in the text.
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api entry2 - ":" fnc entry2 - ")
                        +(oData1==null?"null":oData1.ToString())+", "
                        +(oData2==null?"null":oData2.ToString()));
                }

                if(MSTraceSwitch.Level != TraceLevel.Off && bIsAPI)
                {
                    // Write into trace window ir user wants it or we are tracing the API
                    if(space.CallDepth() == 0)
                    {
                        Trace.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+" api entry2 - "
                            +(oData1==null?"null":oData1.ToString())+", "
                            +(oData2==null?"null":oData2.ToString()));
                    }
                }

                // Indentation grows once per entry call, however many values it carries.
                if ((bConsoleTrace && compID == cSQLT_NMP) || (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI))
                {
                    space.Indent();
                }
            
                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    // Each value is converted on its own; one value's type code or size has no
                    // effect on another's.
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    PDFixUp(
                        ref t2,
                        ref s2,
                        ref oData2);
                    // Both objects are pinned before the call and stay pinned together for its
                    // whole duration, since the native side receives both addresses at once.
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
                    GCHandle handle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
                
                    try
                    {
                        nmpPDEntry2(
                            ecfid,
                            t1,
                            s1,
                            handle1.AddrOfPinnedObject(),
                            t2,
                            s2,
                            handle2.AddrOfPinnedObject());
        
                    }
                    finally
                    {
                        handle1.Free();
                        handle2.Free();
                    }
                }
            } catch
            {

            }
        }

        /// <summary>
        /// Entry with three values. A boxed int 42 with t = 13 and s = 0 keeps type 13 and gets
        /// size 4, and the pinned box's address points at those four bytes.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDEntry3(
            uint ecfid,
            uint t1,
            int s1,
            object oData1,
            uint t2,
            int s2,
            object oData2,
            uint t3,
            int s3,
            object oData3)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api entry3 - ":" fnc entry3 - ")
                        +(oData1==null?"null":oData1.ToString())+", "
                        +(oData2==null?"null":oData2.ToString())+", "
                        +(oData3==null?"null":oData3.ToString()));
                }
                if(MSTraceSwitch.Level != TraceLevel.Off && bIsAPI)
                {
                    // Write into .Net trace window is user wants it or we are tracing the API
                    if(space.CallDepth() == 0)
                    {
                        // Values are joined with ", " and carry no type codes, so a string value
                        // containing ", " looks the same here as two separate values.
                        Trace.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+" api entry3 - "
                        +(oData1==null?"null":oData1.ToString())+", "
                        +(oData2==null?"null":oData2.ToString())+", "
                        +(oData3==null?"null":oData3.ToString()));
                    }
                }
                if ((bConsoleTrace && compID == cSQLT_NMP) || (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI))
                {
                    space.Indent();
                }
            
                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    // The conversions run in value order. Only PDFixUp's ToString calls can throw;
                    // if one does, the outer catch ends the call before anything is pinned.
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    PDFixUp(
                        ref t2,
                        ref s2,
                        ref oData2);
                    PDFixUp(
                        ref t3,
                        ref s3,
                        ref oData3);
                    // Pinning comes after all conversions, so the objects pinned are the converted
                    // ones, such as the string made from an enum or the int made from a bool, not
                    // the caller's originals.
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
                    GCHandle handle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
                    GCHandle handle3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
                
                    try
                    {
                        nmpPDEntry3(
                            ecfid,
                            t1,
                            s1,
                            handle1.AddrOfPinnedObject(),
                            t2,
                            s2,
                            handle2.AddrOfPinnedObject(),
                            t3,
                            s3,
                            handle3.AddrOfPinnedObject());
        
                    }
                    finally
                    {
                        handle1.Free();
                        handle2.Free();
                        handle3.Free();
                    }
                }
            } catch
            {

            }
        }

        /// <summary>
        /// Entry with four values. A double 2.5 with t = 6 leaves PDFixUp as type 35 with size 8,
        /// while a float gets type 35 with size 4, so the size is what separates the two.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDEntry4(
            uint ecfid,
            uint t1,
            int s1,
            object oData1,
            uint t2,
            int s2,
            object oData2,
            uint t3,
            int s3,
            object oData3,
            uint t4,
            int s4,
            object oData4)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    // Values are printed in argument order; the type codes and sizes passed with
                    // them do not appear in the text.
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api entry4 - ":" fnc entry4 - ")
                        +(oData1==null?"null":oData1.ToString())+", "
                        +(oData2==null?"null":oData2.ToString())+", "
                        +(oData3==null?"null":oData3.ToString())+", "
                        +(oData4==null?"null":oData4.ToString()));
                }
                if(MSTraceSwitch.Level != TraceLevel.Off && bIsAPI)
                {
                    // Write into .Net trace window is user wants it or we are tracing the API
                    if (space.CallDepth() == 0)
                    {
                        Trace.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+" api entry4 - "
                        +(oData1==null?"null":oData1.ToString())+", "
                        +(oData2==null?"null":oData2.ToString())+", "
                        +(oData3==null?"null":oData3.ToString())+", "
                        +(oData4==null?"null":oData4.ToString()));
                    }
                }
                if ((bConsoleTrace && compID == cSQLT_NMP) || (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI))
                {
                    space.Indent();
                }
            
                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    PDFixUp(
                        ref t2,
                        ref s2,
                        ref oData2);
                    PDFixUp(
                        ref t3,
                        ref s3,
                        ref oData3);
                    PDFixUp(
                        ref t4,
                        ref s4,
                        ref oData4);
                    // Each Alloc pins its own object; the same object passed in two positions is
                    // pinned twice, which GCHandle permits, and each handle is released separately
                    // below.
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
                    GCHandle handle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
                    GCHandle handle3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
                    GCHandle handle4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
                
                    try
                    {
                        nmpPDEntry4(
                            ecfid,
                            t1,
                            s1,
                            handle1.AddrOfPinnedObject(),
                            t2,
                            s2,
                            handle2.AddrOfPinnedObject(),
                            t3,
                            s3,
                            handle3.AddrOfPinnedObject(),
                            t4,
                            s4,
                            handle4.AddrOfPinnedObject());
        
                    }
                    finally
                    {
                        handle1.Free();
                        handle2.Free();
                        handle3.Free();
                        handle4.Free();
                    }
                }
            } catch
            {

            }
        }

        /// <summary>
        /// Entry with five values. An enum is sent as its name: a value whose ToString is "Open"
        /// becomes a four-character string of size 8 and type 4, and the console shows the same
        /// name.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDEntry5(
            uint ecfid,
            uint t1,
            int s1,
            object oData1,
            uint t2,
            int s2,
            object oData2,
            uint t3,
            int s3,
            object oData3,
            uint t4,
            int s4,
            object oData4,
            uint t5,
            int s5,
            object oData5)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    // Each non-null value's ToString runs here for the text, and runs again inside
                    // PDFixUp for the types it turns into text for the native record.
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api entry5 - ":" fnc entry5 - ")
                        +(oData1==null?"null":oData1.ToString())+", "
                        +(oData2==null?"null":oData2.ToString())+", "
                        +(oData3==null?"null":oData3.ToString())+", "
                        +(oData4==null?"null":oData4.ToString())+", "
                        +(oData5==null?"null":oData5.ToString()));
                }
                if(MSTraceSwitch.Level != TraceLevel.Off && bIsAPI)
                {
                    // Write into .Net trace window is user wants it or we are tracing the API
                    if(space.CallDepth() == 0)
                    {
                        Trace.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+" api entry5 - "
                        +(oData1==null?"null":oData1.ToString())+", "
                        +(oData2==null?"null":oData2.ToString())+", "
                        +(oData3==null?"null":oData3.ToString())+", "
                        +(oData4==null?"null":oData4.ToString())+", "
                        +(oData5==null?"null":oData5.ToString()));
                    }
                }
                if ((bConsoleTrace && compID == cSQLT_NMP) || (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI))
                {
                    space.Indent();
                }
            
                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    PDFixUp(
                        ref t2,
                        ref s2,
                        ref oData2);
                    PDFixUp(
                        ref t3,
                        ref s3,
                        ref oData3);
                    PDFixUp(
                        ref t4,
                        ref s4,
                        ref oData4);
                    PDFixUp(
                        ref t5,
                        ref s5,
                        ref oData5);
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
                    GCHandle handle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
                    GCHandle handle3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
                    GCHandle handle4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
                    GCHandle handle5 = GCHandle.Alloc(oData5, GCHandleType.Pinned);
                
                    try
                    {
                        nmpPDEntry5(
                            ecfid,
                            t1,
                            s1,
                            handle1.AddrOfPinnedObject(),
                            t2,
                            s2,
                            handle2.AddrOfPinnedObject(),
                            t3,
                            s3,
                            handle3.AddrOfPinnedObject(),
                            t4,
                            s4,
                            handle4.AddrOfPinnedObject(),
                            t5,
                            s5,
                            handle5.AddrOfPinnedObject());
        
                    }
                    finally
                    {
                        handle1.Free();
                        handle2.Free();
                        handle3.Free();
                        handle4.Free();
                        handle5.Free();
                    }
                }
            } catch
            {

            }
        }

        /// <summary>
        /// Entry with six values. A byte array keeps a positive caller size: s = 2 with a five-byte
        /// array sends size 2, while s = 0 sends 5; its type code is always 4.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDEntry6(
            uint ecfid,
            uint t1,
            int s1,
            object oData1,
            uint t2,
            int s2,
            object oData2,
            uint t3,
            int s3,
            object oData3,
            uint t4,
            int s4,
            object oData4,
            uint t5,
            int s5,
            object oData5,
            uint t6,
            int s6,
            object oData6)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    // A byte array prints here as its type name, System.Byte[], since array
                    // ToString does not show contents; only the native record carries the bytes.
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api entry6 - ":" fnc entry6 - ")
                        +(oData1==null?"null":oData1.ToString())+", "
                        +(oData2==null?"null":oData2.ToString())+", "
                        +(oData3==null?"null":oData3.ToString())+", "
                        +(oData4==null?"null":oData4.ToString())+", "
                        +(oData5==null?"null":oData5.ToString())+", "
                        +(oData6==null?"null":oData6.ToString()));
                }
                if(MSTraceSwitch.Level != TraceLevel.Off && bIsAPI)
                {
                    // Write into .Net trace window is user wants it or we are tracing the API
                    if(space.CallDepth() == 0)
                    {
                        Trace.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+" api entry6 - "
                        +(oData1==null?"null":oData1.ToString())+", "
                        +(oData2==null?"null":oData2.ToString())+", "
                        +(oData3==null?"null":oData3.ToString())+", "
                        +(oData4==null?"null":oData4.ToString())+", "
                        +(oData5==null?"null":oData5.ToString())+", "
                        +(oData6==null?"null":oData6.ToString()));
                    }
                }
                if ((bConsoleTrace && compID == cSQLT_NMP) || (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI))
                {
                    space.Indent();
                }
            
                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    PDFixUp(
                        ref t2,
                        ref s2,
                        ref oData2);
                    PDFixUp(
                        ref t3,
                        ref s3,
                        ref oData3);
                    PDFixUp(
                        ref t4,
                        ref s4,
                        ref oData4);
                    PDFixUp(
                        ref t5,
                        ref s5,
                        ref oData5);
                    PDFixUp(
                        ref t6,
                        ref s6,
                        ref oData6);
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
                    GCHandle handle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
                    GCHandle handle3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
                    GCHandle handle4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
                    GCHandle handle5 = GCHandle.Alloc(oData5, GCHandleType.Pinned);
                    GCHandle handle6 = GCHandle.Alloc(oData6, GCHandleType.Pinned);
                
                    try
                    {
                        nmpPDEntry6(
                            ecfid,
                            t1,
                            s1,
                            handle1.AddrOfPinnedObject(),
                            t2,
                            s2,
                            handle2.AddrOfPinnedObject(),
                            t3,
                            s3,
                            handle3.AddrOfPinnedObject(),
                            t4,
                            s4,
                            handle4.AddrOfPinnedObject(),
                            t5,
                            s5,
                            handle5.AddrOfPinnedObject(),
                            t6,
                            s6,
                            handle6.AddrOfPinnedObject());
        
                    }
                    finally
                    {
                        handle1.Free();
                        handle2.Free();
                        handle3.Free();
                        handle4.Free();
                        handle5.Free();
                        handle6.Free();
                    }
                }
            } catch
            {

            }
        }

        /// <summary>
        /// Entry with seven values, the most any entry record carries; the params PDEntry overload
        /// falls through to this one for seven or more values and drops everything after the
        /// seventh.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDEntry7(
            uint ecfid,
            uint t1,
            int s1,
            object oData1,
            uint t2,
            int s2,
            object oData2,
            uint t3,
            int s3,
            object oData3,
            uint t4,
            int s4,
            object oData4,
            uint t5,
            int s5,
            object oData5,
            uint t6,
            int s6,
            object oData6,
            uint t7,
            int s7,
            object oData7)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    // An IntPtr prints as its numeric value here; natively PDFixUp sends the
                    // pointer-sized value itself with type 1.
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api entry7 - ":" fnc entry7 - ")
                        +(oData1==null?"null":oData1.ToString())+", "
                        +(oData2==null?"null":oData2.ToString())+", "
                        +(oData3==null?"null":oData3.ToString())+", "
                        +(oData4==null?"null":oData4.ToString())+", "
                        +(oData5==null?"null":oData5.ToString())+", "
                        +(oData6==null?"null":oData6.ToString())+", "
                        +(oData7==null?"null":oData7.ToString()));
                }
                if(MSTraceSwitch.Level != TraceLevel.Off && bIsAPI)
                {
                    // Write into .Net trace window is user wants it or we are tracing the API
                    if(space.CallDepth() == 0)
                    {
                        Trace.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+" api entry7 - "
                        +(oData1==null?"null":oData1.ToString())+", "
                        +(oData2==null?"null":oData2.ToString())+", "
                        +(oData3==null?"null":oData3.ToString())+", "
                        +(oData4==null?"null":oData4.ToString())+", "
                        +(oData5==null?"null":oData5.ToString())+", "
                        +(oData6==null?"null":oData6.ToString())+", "
                        +(oData7==null?"null":oData7.ToString()));
                    }
                }
                if ((bConsoleTrace && compID == cSQLT_NMP) || (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI))
                {
                    space.Indent();
                }
            
                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    PDFixUp(
                        ref t2,
                        ref s2,
                        ref oData2);
                    PDFixUp(
                        ref t3,
                        ref s3,
                        ref oData3);
                    PDFixUp(
                        ref t4,
                        ref s4,
                        ref oData4);
                    PDFixUp(
                        ref t5,
                        ref s5,
                        ref oData5);
                    PDFixUp(
                        ref t6,
                        ref s6,
                        ref oData6);
                    PDFixUp(
                        ref t7,
                        ref s7,
                        ref oData7);
        
                    // Seven pinned objects held across one call is the most any wrapper in this
                    // class pins at once.
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
                    GCHandle handle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
                    GCHandle handle3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
                    GCHandle handle4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
                    GCHandle handle5 = GCHandle.Alloc(oData5, GCHandleType.Pinned);
                    GCHandle handle6 = GCHandle.Alloc(oData6, GCHandleType.Pinned);
                    GCHandle handle7 = GCHandle.Alloc(oData7, GCHandleType.Pinned);
                
                    try
                    {
                        nmpPDEntry7(
                            ecfid,
                            t1,
                            s1,
                            handle1.AddrOfPinnedObject(),
                            t2,
                            s2,
                            handle2.AddrOfPinnedObject(),
                            t3,
                            s3,
                            handle3.AddrOfPinnedObject(),
                            t4,
                            s4,
                            handle4.AddrOfPinnedObject(),
                            t5,
                            s5,
                            handle5.AddrOfPinnedObject(),
                            t6,
                            s6,
                            handle6.AddrOfPinnedObject(),
                            t7,
                            s7,
                            handle7.AddrOfPinnedObject());
        
                    }
                    finally
                    {
                        handle1.Free();
                        handle2.Free();
                        handle3.Free();
                        handle4.Free();
                        handle5.Free();
                        handle6.Free();
                        handle7.Free();
                    }
                }
            } catch
            {

            }
        }
        #endregion

        #region PDMarker
        /// <summary>
        /// Records a marker. Unlike the entry wrappers it writes nothing to
        /// System.Diagnostics.Trace and leaves the indentation alone. It sends the native record
        /// whenever bNMPTrace is set, whatever component the identifier carries.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDMarker(uint ecfid, uint mType, uint mID)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    // The marker type and id do not appear in the console text, which shows only
                    // the member name and whether it is an API.
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api marker ":" fnc marker "));
                }

                if(bNMPTrace)
                {
                    nmpPDMarker(ecfid, mType, mID);
                }
            } catch
            {

            }
        }

        /// <summary>
        /// One-value marker. As with PDMarker, the console line leaves out the value, and only the
        /// native record carries it, after PDFixUp.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDMarker1(
            uint ecfid,
            uint mType,
            uint mID,
            uint t1,
            int s1,
            object oData1)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api marker1 ":" fnc marker1 "));
                }

                if(bNMPTrace)
                {
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
        
                    try
                    {
                        nmpPDMarker1(
                            ecfid,
                            mType,
                            mID,
                            t1,
                            s1,
                            handle1.AddrOfPinnedObject());
        
                    }
                    finally
                    {
                        handle1.Free();
                    }
                }
            } catch
            {

            }
        }
        #endregion

        #region PDData
        /// <summary>
        /// Records one value under a probe number inside a member. Data records go to the console
        /// and to native code only: there is no Trace output and no indentation change, so they
        /// print with whatever indentation the thread currently has.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDData1(
            uint ecfid,
            uint probe,
            uint t1,
            int s1,
            object oData1)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    // The probe number sits between data1 and a colon; the first TraceVersion
                    // record, for instance, prints as "... fnc data1 10: Version: ..." because its
                    // identifier is not an API.
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api data1 ":" fnc data1 ")
                        +probe+": "+(oData1==null?"null":oData1.ToString()));
                }

                // Unlike PDMarker and PDStackTrace, this tests the component, so a component-193
                // identifier reaches native code here only under bEFTrace.
                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
        
                    try
                    {
                        nmpPDData1(
                            ecfid,
                            probe,
                            t1,
                            s1,
                            handle1.AddrOfPinnedObject());
        
                    }
                    finally
                    {
                        handle1.Free();
                    }
                }
            } catch
            {

            }
        }

        /// <summary>
        /// Two values under one probe, printed as "probe: first, second"; each is sent natively as
        /// its own triplet under that single probe.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDData2(
            uint ecfid,
            uint probe,
            uint t1,
            int s1,
            object oData1,
            uint t2,
            int s2,
            object oData2)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api data2 ":" fnc data2 ")
                        +probe+": "+(oData1==null?"null":oData1.ToString())+", "+(oData2==null?"null":oData2.ToString()));
                }

                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    PDFixUp(
                        ref t2,
                        ref s2,
                        ref oData2);
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
                    GCHandle handle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
                
                    try
                    {
                        nmpPDData2(
                            ecfid,
                            probe,
                            t1,
                            s1,
                            handle1.AddrOfPinnedObject(),
                            t2,
                            s2,
                            handle2.AddrOfPinnedObject());
        
                    }
                    finally
                    {
                        handle1.Free();
                        handle2.Free();
                    }
                }
            } catch
            {

            }
        }

        /// <summary>
        /// Three values under one probe. A long has no branch of its own in PDFixUp, so a long 5
        /// passed here is sent as the one-character string "5", with size 2 and type 4, even when
        /// its type code is 13.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDData3(
            uint ecfid,
            uint probe,
            uint t1,
            int s1,
            object oData1,
            uint t2,
            int s2,
            object oData2,
            uint t3,
            int s3,
            object oData3)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api data3 ":" fnc data3 ")
                        +probe+": "+(oData1==null?"null":oData1.ToString())+", "
                        +(oData2==null?"null":oData2.ToString())+", "
                        +(oData3==null?"null":oData3.ToString()));
                }

                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    PDFixUp(
                        ref t2,
                        ref s2,
                        ref oData2);
                    PDFixUp(
                        ref t3,
                        ref s3,
                        ref oData3);
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
                    GCHandle handle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
                    GCHandle handle3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
                
                    try
                    {
                        nmpPDData3(
                            ecfid,
                            probe,
                            t1,
                            s1,
                            handle1.AddrOfPinnedObject(),
                            t2,
                            s2,
                            handle2.AddrOfPinnedObject(),
                            t3,
                            s3,
                            handle3.AddrOfPinnedObject());
        
                    }
                    finally
                    {
                        handle1.Free();
                        handle2.Free();
                        handle3.Free();
                    }
                }
            } catch
            {

            }
        }

        /// <summary>
        /// Four values under one probe. A DateTime, Guid or decimal likewise reaches PDFixUp's last
        /// branch and is sent as its ToString text with type 4, sized from that text whatever the
        /// caller passed.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDData4(
            uint ecfid,
            uint probe,
            uint t1,
            int s1,
            object oData1,
            uint t2,
            int s2,
            object oData2,
            uint t3,
            int s3,
            object oData3,
            uint t4,
            int s4,
            object oData4)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api data4 ":" fnc data4 ")
                        +probe+": "+(oData1==null?"null":oData1.ToString())+", "
                        +(oData2==null?"null":oData2.ToString())+", "
                        +(oData3==null?"null":oData3.ToString())+", "
                        +(oData4==null?"null":oData4.ToString()));
                }

                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    PDFixUp(
                        ref t2,
                        ref s2,
                        ref oData2);
                    PDFixUp(
                        ref t3,
                        ref s3,
                        ref oData3);
                    PDFixUp(
                        ref t4,
                        ref s4,
                        ref oData4);
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
                    GCHandle handle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
                    GCHandle handle3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
                    GCHandle handle4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
                
                    try
                    {
                        nmpPDData4(
                            ecfid,
                            probe,
                            t1,
                            s1,
                            handle1.AddrOfPinnedObject(),
                            t2,
                            s2,
                            handle2.AddrOfPinnedObject(),
                            t3,
                            s3,
                            handle3.AddrOfPinnedObject(),
                            t4,
                            s4,
                            handle4.AddrOfPinnedObject());
        
                    }
                    finally
                    {
                        handle1.Free();
                        handle2.Free();
                        handle3.Free();
                        handle4.Free();
                    }
                }
            } catch
            {

            }
        }

        /// <summary>
        /// Five values, the widest data record here; the params PDData overload sends five or more
        /// values through this call under probe 0 and drops any after the fifth.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDData5(
            uint ecfid,
            uint probe,
            uint t1,
            int s1,
            object oData1,
            uint t2,
            int s2,
            object oData2,
            uint t3,
            int s3,
            object oData3,
            uint t4,
            int s4,
            object oData4,
            uint t5,
            int s5,
            object oData5)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api data5 ":" fnc data5 ")
                        +probe+": "+(oData1==null?"null":oData1.ToString())+", "
                        +(oData2==null?"null":oData2.ToString())+", "
                        +(oData3==null?"null":oData3.ToString())+", "
                        +(oData4==null?"null":oData4.ToString())+", "
                        +(oData5==null?"null":oData5.ToString()));
                }

                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    PDFixUp(
                        ref t2,
                        ref s2,
                        ref oData2);
                    PDFixUp(
                        ref t3,
                        ref s3,
                        ref oData3);
                    PDFixUp(
                        ref t4,
                        ref s4,
                        ref oData4);
                    PDFixUp(
                        ref t5,
                        ref s5,
                        ref oData5);
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
                    GCHandle handle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
                    GCHandle handle3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
                    GCHandle handle4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
                    GCHandle handle5 = GCHandle.Alloc(oData5, GCHandleType.Pinned);
                
                    try
                    {
                        nmpPDData5(
                            ecfid,
                            probe,
                            t1,
                            s1,
                            handle1.AddrOfPinnedObject(),
                            t2,
                            s2,
                            handle2.AddrOfPinnedObject(),
                            t3,
                            s3,
                            handle3.AddrOfPinnedObject(),
                            t4,
                            s4,
                            handle4.AddrOfPinnedObject(),
                            t5,
                            s5,
                            handle5.AddrOfPinnedObject());
        
                    }
                    finally
                    {
                        handle1.Free();
                        handle2.Free();
                        handle3.Free();
                        handle4.Free();
                        handle5.Free();
                    }
                }
            } catch
            {

            }
        }

        // PD Stack Trace
        internal static void PDStackTrace(uint fnc, uint probe)
        {
            try
            {
                // Records the current managed call stack as one string value under the given
                // probe. The only gate is bNMPTrace: there is no component test and no console or
                // Trace line, and fnc reaches the native call exactly as passed.
                if(bNMPTrace)
                {
                    // Must revert assert in this method when exiting or we won't be able to block PAL
                    // This method should never be called in PAL anyway so its okay to assert
                    System.Security.Permissions.EnvironmentPermission e = new System.Security.Permissions.EnvironmentPermission(System.Security.Permissions.PermissionState.Unrestricted);
                    // Asserting unrestricted EnvironmentPermission stops the permission stack walk
                    // at this frame, so reading Environment.StackTrace works even for callers
                    // without that permission; the assert lasts until RevertAssert below.
                    e.Assert();
                    // Code 6, which PDFixUp turns into 4 for the stack text.
                    uint t1=6;
                    int s1=0;  // This will be fixed up in PDFixUp
                    // The captured text includes this method's own frame as well as those of the
                    // code that called it.
                    object oData1=Environment.StackTrace;
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
        
                    try
                    {
                        nmpPDData1(fnc, probe, t1, s1, handle1.AddrOfPinnedObject());
                    }
                    finally
                    {
                        handle1.Free();
                        // Reverting in the same finally keeps the assert from outliving this call,
                        // even when the native call throws.
                        System.Security.CodeAccessPermission.RevertAssert();
                    }
                }
            } catch
            {

            }
        }
        #endregion

        #region PDExit
        /// <summary>
        /// Records leaving a member, with its return code. UnIndent runs before any text is
        /// written, the reverse of the entry order, so when Indent and UnIndent balance, the exit
        /// line uses the same space state the entry line used. Its condition repeats the entry
        /// wrappers' indent condition, so the two balance only if the flags and identifier are the
        /// same at entry and exit.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDExit(
            uint ecfid,
            int rc,
            ulong pdCodePath)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                if((bConsoleTrace && compID==cSQLT_NMP) ||
                    (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI))
                {
                    space.UnIndent();
                }

                if (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI)
                {
                    // Write into .Net trace window is user wants it or we are tracing the API
                    if (space.CallDepth() == 0)
                    {
                        // rc is appended with default int formatting, as in " api exit, rc = -1".
                        Trace.WriteLine(space.ToString() + TraceID.TraceStr[fncID] + " api exit, rc = " + rc);
                    }
                }
                // The console line follows the Trace line here, while the entry wrappers write the
                // console first; both use the indentation after UnIndent.
                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api exit":" fnc exit")+", rc = "+rc);
                }

                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    // pdCodePath is passed through untouched; no managed code in this class reads
                    // it.
                    nmpPDExit(
                        ecfid,
                        rc,
                        pdCodePath);
                }
            } catch
            {

            }
        }

        /// <summary>
        /// Exit with one value, printed after the return code, as in ", rc = 0 - value".
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDExit1(
            uint ecfid,
            int rc,
            ulong pdCodePath,
            uint t1,
            int s1,
            object oData1)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                if((bConsoleTrace && compID==cSQLT_NMP) ||
                    (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI))
                {
                    space.UnIndent();
                }
                if (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI)
                {
                    // Write into .Net trace window is user wants it or we are tracing the API
                    if (space.CallDepth() == 0)
                    {
                        Trace.WriteLine(space.ToString() + TraceID.TraceStr[fncID] + " api exit1, rc = " + rc + " - "
                            + (oData1 == null ? "null" : oData1.ToString()));
                    }
                }

                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api exit1":" fnc exit1")+", rc = "+rc
                        +" - "+(oData1==null?"null":oData1.ToString()));
                }

                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
        
                    try
                    {
                        nmpPDExit1(
                            ecfid,
                            rc,
                            pdCodePath,
                            t1,
                            s1,
                            handle1.AddrOfPinnedObject());
        
                    }
                    finally
                    {
                        handle1.Free();
                    }
                }
            } catch
            {

            }
        }

        /// <summary>
        /// Exit with two values. Pinning and release follow the entry wrappers, with rc and
        /// pdCodePath placed ahead of the triplets.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDExit2(
            uint ecfid,
            int rc,
            ulong pdCodePath,
            uint t1,
            int s1,
            object oData1,
            uint t2,
            int s2,
            object oData2)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                if((bConsoleTrace && compID==cSQLT_NMP) ||
                    (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI))
                {
                    space.UnIndent();
                }
                
                if (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI)
                {
                    // Write into .Net trace window is user wants it or we are tracing the API
                    if (space.CallDepth() == 0)
                    {
                        Trace.WriteLine(space.ToString() + TraceID.TraceStr[fncID] + " api exit2, rc = " + rc + " - "
                            + (oData1 == null ? "null" : oData1.ToString()) + ", "
                            + (oData2 == null ? "null" : oData2.ToString()));
                    }
                }
                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api exit2":" fnc exit2")+", rc = "+rc
                        +" - "+(oData1==null?"null":oData1.ToString())+", "+(oData2==null?"null":oData2.ToString()));
                }

                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    PDFixUp(
                        ref t2,
                        ref s2,
                        ref oData2);
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
                    GCHandle handle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
                
                    try
                    {
                        nmpPDExit2(
                            ecfid,
                            rc,
                            pdCodePath,
                            t1,
                            s1,
                            handle1.AddrOfPinnedObject(),
                            t2,
                            s2,
                            handle2.AddrOfPinnedObject());
        
                    }
                    finally
                    {
                        handle1.Free();
                        handle2.Free();
                    }
                }
            } catch
            {

            }
        }

        /// <summary>
        /// Exit with three values, the most an exit record carries; the params PDExit overload
        /// sends three or more values through here with rc and pdCodePath both 0.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDExit3(
            uint ecfid,
            int rc,
            ulong pdCodePath,
            uint t1,
            int s1,
            object oData1,
            uint t2,
            int s2,
            object oData2,
            uint t3,
            int s3,
            object oData3)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                if((bConsoleTrace && compID==cSQLT_NMP) ||
                    (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI))
                {
                    space.UnIndent();
                }

                if (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI)
                {
                    // Write into .Net trace window is user wants it or we are tracing the API
                    if (space.CallDepth() == 0)
                    {
                        Trace.WriteLine(space.ToString() + TraceID.TraceStr[fncID] + " api exit3, rc = " + rc + " - "
                            + (oData1 == null ? "null" : oData1.ToString()) + ", "
                            + (oData2 == null ? "null" : oData2.ToString()) + ", "
                            + (oData3 == null ? "null" : oData3.ToString()));
                    }
                }
                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api exit3":" fnc exit3")+", rc = "+rc
                        +" - "+(oData1==null?"null":oData1.ToString())+", "+(oData2==null?"null":oData2.ToString())
                        +", "+(oData3==null?"null":oData3.ToString()));
                }

                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    PDFixUp(
                        ref t2,
                        ref s2,
                        ref oData2);
                    PDFixUp(
                        ref t3,
                        ref s3,
                        ref oData3);
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
                    GCHandle handle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
                    GCHandle handle3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
        
                    try
                    {
                        nmpPDExit3(
                            ecfid,
                            rc,
                            pdCodePath,
                            t1,
                            s1,
                            handle1.AddrOfPinnedObject(),
                            t2,
                            s2,
                            handle2.AddrOfPinnedObject(),
                            t3,
                            s3,
                            handle3.AddrOfPinnedObject());
        
                    }
                    finally
                    {
                        handle1.Free();
                        handle2.Free();
                        handle3.Free();
                    }
                }
            } catch
            {

            }
        }

        #endregion
        /// <summary>
        /// Rewrites one value in place into something the native call can read: an object that can
        /// be pinned, a byte count and a type code. A null becomes the string "&lt;NULL&gt;" first,
        /// so the later branches never see null. Branches are tried in order and the first match
        /// wins; anything not listed is sent as its ToString text with type 4. A caller's size is
        /// kept only for strings and byte arrays with a size of at least 1, and a caller's type
        /// only for strings whose code is not 6.
        /// </summary>
        private static unsafe void PDFixUp(
            ref uint type, 
            ref int size,
            ref object oData)
        {
            if(oData==null)
            {
                // A null therefore has length 6, so with size 0 it is sent as 12 bytes.
                oData="<NULL>";
            }

            if(oData is string)
            {
                // A caller size of 1 or more is kept, and it can cover less than the whole string:
                // "abcdef" with size 4 sends only the first two characters.
                if(size<1)
                {
                    // Two bytes per character because .NET strings are UTF-16; an empty string
                    // gives size 0.
                    size=((string)oData).Length*2;
                }

                // Only code 6 is translated; a string that arrives with 13 or 34 keeps that code,
                // and its size is still twice its character count.
                if(type==6) // ICF_String
                {
                    type=4; // PD_CHAR
                }
            }
            else if(oData is IntPtr)
            {
                // Caller size and type are both replaced. sizeof(IntPtr) is 8 in a 64-bit process
                // and 4 in a 32-bit one, and the unsafe modifier on this method is what lets
                // sizeof be applied to IntPtr.
                size=sizeof(IntPtr);
                type=1; // PD_POINTER
            }
            else if(oData is System.Enum)
            {
                // Enum values are sent as their name text rather than their number, so the native
                // record and the console line show the same name.
                type=4; // PD_CHAR
                oData=oData.ToString();
                size=((string)oData).Length*2;
            }
            else if(oData is short)
            {
                // short and int share type 13; only the size, 2 or 4, tells them apart.
                size=2;
                type=13; //INT16
            }
            else if(oData is int)
            {
                size=4;
                type=13; //INT16 - Special for Ints
            }
            else if(oData is bool)
            {
                // The bool is replaced by a new boxed int, so four bytes holding 1 or 0 are pinned
                // in place of the one-byte bool.
                int i = (bool)oData?1:0;
                oData=i;
                size=4;
                type=34; //PD_BOOL
            }
            else if(oData is float)
            {
                // float and double share type 35; only the size, 4 or 8, tells them apart.
                size=4;
                type=35; //PD_FLOAT
            }
            else if(oData is Double)
            {
                size=8;
                type=35; //PD_FLOAT - special for Doubles
            }
            else if(oData is byte[])
            {
                // As with strings, a caller size of 1 or more is kept and anything lower is
                // replaced by the array length, so an empty array gives size 0.
                if(size<1)
                {
                    size=((byte[])oData).Length;
                }

                // Byte arrays always get the character code, whatever code the caller gave.
                type=4; // PD_CHAR
            }
            else if(oData is byte)
            {
                // A single byte is pinned in its box and sent as a one-byte character value.
                size=1;
                type=4; // PD_CHAR
            }
            else
            {
                // Every other type, long, uint, decimal, DateTime and Guid among them, is sent as
                // text, and the caller's size and type are ignored. For a long 1234 the text is
                // "1234", with size 8 and type 4.
                oData=oData.ToString();
                size=((string)oData).Length*2;
                type=4; // PD_CHAR
            }
        }

        #region ECFID_Decipher
        /// <summary>
        /// The low 16 bits select the TraceStr entry, so function numbers run from 0 to 65535;
        /// 446824685, which is 0x1AA200ED, gives 237.
        /// </summary>
        private static uint GetFncIDFromECFID(uint ecfID)
        {
            return ecfID & 0xffff;
        }
        /// <summary>
        /// Bits 19 to 26 form the component: for 0x1AA200ED, shifting right by 19 gives 852, and
        /// masking with 0xff leaves 84. Bit 18 is read neither here nor by IsAPIFromECFID.
        /// </summary>
        private static uint GetCompIDFromECFID(uint ecfID)
        {
            return (0xff) & (ecfID>>19);
        }
        /// <summary>
        /// True only when bits 16 and 17 are both set: 0x1AA3xxxx gives 3 and counts as an API,
        /// while 0x1AA2xxxx gives 2 and does not, and 0 and 1 do not either.
        /// </summary>
        private static bool IsAPIFromECFID(uint ecfID)
        {
            return (3==((0x3)&(ecfID>>16)));
        }
        #endregion

        #region ConsoleTrace

        /// <summary>
        /// Turns console tracing on or off. Switching it on from off may redirect Console.Out to
        /// the file named by the DB2NMPCONSOLE environment variable, and writes the version
        /// records. Switching it off only clears the flag and leaves any redirect in place until
        /// CloseTraceConsole runs.
        /// </summary>
        internal static bool ConsoleTraceSetting
        {
            get
            {
                return bConsoleTrace;
            }
            set
            {
                try
                {
                    // The old value is kept so that work happens only on the off-to-on change;
                    // setting true while already true repeats neither the redirect nor the version
                    // records.
                    bool oldConsoleTrace = bConsoleTrace;
                    bConsoleTrace = value;
                    // Recomputed here because the cached flag depends on bConsoleTrace.
                    bAnyNMPTrace = (bNMPTrace || bConsoleTrace || (MSTraceSwitch.Level != TraceLevel.Off));
                    if (bConsoleTrace && !oldConsoleTrace)
                    {
                        // When the variable is not set, output stays on the current Console.Out,
                        // and only the version records are written.
                        string filename = System.Environment.GetEnvironmentVariable("DB2NMPCONSOLE");
                        if (filename != null)
                        {
                            // Resetting the event makes the wrappers' WaitOne block, so no trace
                            // line is written while Console.Out is being swapped.
                            consoleLock.Reset();
                            // A redirect still open from an earlier switch-on is undone first,
                            // since switching off does not close it. Without this, twConsoleOrig
                            // below would capture the old redirect writer instead of the real
                            // console, and that writer would never be closed.
                            if (swConsole != null)
                            {
                                System.Console.SetOut(twConsoleOrig);
                                swConsole.Close();
                                swConsole = null;
                                fsConsole = null;
                            }
                            twConsoleOrig = System.Console.Out;
                            // FileMode.Create truncates an existing file, so each switch-on starts
                            // the file empty. If the file cannot be created, the catch below sets
                            // the event again and output carries on to the unchanged Console.Out.
                            fsConsole = new System.IO.FileStream(filename, FileMode.Create); 
                            swConsole = new System.IO.StreamWriter(fsConsole);
                            // With finalization suppressed for the stream, its handle and the
                            // writer, the garbage collector does not close the file; only the
                            // Close calls in this setter and in CloseTraceConsole do.
                            GC.SuppressFinalize(fsConsole);
                            GC.SuppressFinalize(fsConsole.SafeFileHandle);
                            GC.SuppressFinalize(swConsole);
                            // AutoFlush pushes each line to the file as it is written, so the file
                            // is complete even if the writer is never closed.
                            swConsole.AutoFlush = true;
                            // Console.SetOut replaces output for the whole process, so the
                            // application's own Console writes also land in the trace file while
                            // the redirect lasts.
                            System.Console.SetOut(swConsole);
                            consoleLock.Set();
                        }

                        // Only do this when we swtich on console
                        TraceVersion();
                    }
                } catch
                {
                    // Without this, a failure after Reset would leave the event unsignaled and
                    // every later console trace line stuck at WaitOne.
                    consoleLock.Set();
                }
            }
        }

        /// <summary>
        /// Restores the console writer saved at redirect time and closes the file. bConsoleTrace is
        /// left as it is, so if console tracing is still on, later lines go to the restored writer.
        /// </summary>
        internal static void CloseTraceConsole()
        {
            try
            {
                consoleLock.Reset();
                // With no redirect active, nothing is restored, so calling this twice, or before
                // any redirect, does nothing beyond a brief reset of the event.
                if (swConsole != null)
                {
                    System.Console.SetOut(twConsoleOrig);
                    // Closing the writer also closes fsConsole, which it wraps.
                    swConsole.Close();
                    swConsole = null;
                    fsConsole = null;
                }
            } catch
            {
            }
            finally
            {
                // Set in finally, so even a failing Close leaves console writers able to proceed.
                consoleLock.Set();
            }
        }

        /// <summary>
        /// Writes a data line straight to Console.Out, using an int function number instead of a
        /// full identifier. It checks no flag and does not wait on consoleLock, so callers decide
        /// whether console tracing is on; the text follows the wrappers' layout with "fnc data" and
        /// the probe.
        /// </summary>
        internal static void FncData_nc(
            int uiTraceFunction,
            int uiProbe,
            String szData)
        {
            try
            {
                if (szData == null)
                {
                    szData = "null";
                }
                // uiTraceFunction has to be a valid TraceStr index; otherwise the lookup throws
                // and the catch drops the line.
                System.Console.WriteLine(space.ToString() + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + szData);

            } catch
            {

            }
        }
        
        /// <summary>
        /// Guid form: the Guid prints in its default ToString format, 32 hex digits in
        /// hyphen-separated groups.
        /// </summary>
        internal static void FncData_nc(
            int uiTraceFunction,
            int uiProbe,
            System.Guid gData,
            CNativeBuffer buffer)
        {
            try
            {
                System.Console.WriteLine(space.ToString() + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + gData);

            } catch
            {

            }

        }

        /// <summary>
        /// Byte-array form: the header and each byte are separate Write calls, each byte as two
        /// lowercase hex digits with no separator, followed by one line break, so { 0x0A, 0xFF }
        /// prints 0aff.
        /// </summary>
        internal static void FncData_nc(
            int uiTraceFunction,
            int uiProbe,
            byte[] ucData,
            CNativeBuffer buffer)
        {
            try
            {
                System.Console.Write(space.ToString() + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " );
                for (int index = 0; index < ucData.Length; index++)
                {
                    System.Console.Write(String.Format("{0:x2}", ucData[index]));
                }
                System.Console.WriteLine();

            } catch
            {

            }
        }

        #endregion

        /// <summary>
        /// Polls the native library for the provider component's trace state and brings bNMPTrace
        /// and bAnyNMPTrace in line with it. Version records are written only on an off-to-on
        /// change, so repeated polling while tracing stays on does not repeat them.
        /// </summary>
        internal static void CheckDB2Trace()
        {
            try
            {
                bool oldBNMPTrace = bNMPTrace;
                if (nmpTraceOn() != 0)
                {
                    bNMPTrace = true;
                }
                else
                {
                    bNMPTrace = false;
                }
                bAnyNMPTrace = (bNMPTrace || bConsoleTrace || (MSTraceSwitch.Level != TraceLevel.Off));
                // With console tracing on, each poll prints the state without indentation, as
                // "db2trace True" or "db2trace False".
                if(bConsoleTrace)
                {
                    consoleLock.WaitOne();
                    System.Console.WriteLine("db2trace "+bNMPTrace);
                }
                if(bNMPTrace && !oldBNMPTrace)
                {
                    TraceVersion();
                }
            } catch
            {

            }
        }

        /// <summary>
        /// Polls component 192's trace state into bVSAITrace and leaves bAnyNMPTrace alone. The
        /// version records written on an off-to-on change carry the component-84 identifier, so
        /// they reach native code only when bNMPTrace is also set, and the console only under
        /// bConsoleTrace.
        /// </summary>
        internal static void VSAI_CheckDB2Trace()
        {
            try
            {
                bool oldVSAITrace = bVSAITrace;
                if (vsaiTraceOn() != 0)
                {
                    bVSAITrace = true;
                }
                else
                {
                    bVSAITrace = false;
                }
                if(bVSAITrace && !oldVSAITrace)
                {
                    TraceVersion();
                }
            } catch
            {

            }
        }

        /// <summary>
        /// Same as VSAI_CheckDB2Trace, for component 193 and bEFTrace, including the rule that the
        /// version records it triggers are gated by bNMPTrace and bConsoleTrace rather than by
        /// bEFTrace.
        /// </summary>
        internal static void Entity_CheckDB2Trace()
        {
            try
            {
                bool oldEFTrace = bEFTrace;
                if (entityTraceOn() != 0)
                {
                    bEFTrace = true;
                }
                else
                {
                    bEFTrace = false;
                }
                if (bEFTrace && !oldEFTrace)
                {
                    TraceVersion();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Writes two data records under identifier 446824685, a non-API component-84 identifier
        /// with function number 237, using probes 10 and 11. Each value is a string with code 6 and
        /// size 0, so PDFixUp sends it as type 4 sized at twice its length: a 20-character line
        /// goes as 40 bytes.
        /// </summary>
        internal static void TraceVersion()
        {
            try
            {
                // GetExecutingAssembly returns the assembly holding this class, so the first
                // record carries its version, while Environment.Version in the second is the
                // runtime's.
                PDData1(446824685, 10, 6, 0, "Version: " + Assembly.GetExecutingAssembly().GetName().Version);
                PDData1(446824685, 11, 6, 0, "Framework: " + Environment.Version);
            } catch
            {

            }
        }

        /// <summary>
        /// Answers from the cached flag whether any provider-component output is active.
        /// </summary>
        internal static bool IsTraceOn()
        {
            return bAnyNMPTrace;
        }

        /// <summary>
        /// For component 84 this reports native, console or Trace output alike, while 192 and 193
        /// report only their native flags; any other number gives false.
        /// </summary>
        internal static bool IsTraceOn(uint componentID)
        {
            if (componentID == cSQLT_NMP)
            {
                return bAnyNMPTrace;
            }
            else if (componentID == cSQLT_VSAI)
            {
                return bVSAITrace;
            }
            else if (componentID == cSQLT_EF)
            {
                return bEFTrace;
            }
            return false;
        }

        /// <summary>
        /// Forces native tracing for component 84 without polling. The version records are written
        /// only if no provider output was on before; if console or Trace output was already active
        /// they are not, even though native tracing has just begun.
        /// </summary>
        internal static void SetDB2TraceOn()
        {
            bNMPTrace = true;
            if (!bAnyNMPTrace)
            {
                bAnyNMPTrace = true;
                TraceVersion();
            }
        }

        /// <summary>
        /// Clears the native flag without polling and recomputes the cached flag from the other two
        /// sources, so IsTraceOn stays true while console tracing or the switch is active.
        /// </summary>
        internal static void SetDB2TraceOff()
        {
            bNMPTrace = false;
            bAnyNMPTrace = (bConsoleTrace || MSTraceSwitch.Level != TraceLevel.Off);
        }

        #region Call forms with a variable argument list

        /// <summary>
        /// Type codes for the PDEntry, PDData and PDExit forms below, given before the value they
        /// describe. Objects and strings go as strings (PDFixUp turns objects into their text).
        /// </summary>
        internal const TRC_OTHERS DataObjParam = (TRC_OTHERS)6;
        /// <summary>
        /// Same code as DataObjParam; both rely on PDFixUp, which turns code 6 into 4 for strings
        /// and replaces it for everything else.
        /// </summary>
        internal const TRC_OTHERS StrParam = (TRC_OTHERS)6;
        /// <summary>
        /// Code 13 is what PDFixUp gives short and int anyway; before a string it is kept as 13,
        /// since only code 6 is translated for strings.
        /// </summary>
        internal const TRC_OTHERS IntParam = (TRC_OTHERS)13;
        /// <summary>
        /// A bool preceded by this is sent as a four-byte int 1 or 0 with code 34, exactly as
        /// without it, because PDFixUp sets both for every bool.
        /// </summary>
        internal const TRC_OTHERS BooleanParam = (TRC_OTHERS)34;

        /// <summary>
        /// Splits a variable argument list into at most max (type, value) pairs. A TRC_OTHERS
        /// element gives the type code of the value after it; any other element is a value, of
        /// type 6 when no code precedes it (PDFixUp replaces that code for everything that is not a
        /// string). A code with no value after it is ignored, and a null list is one null value.
        /// </summary>
        private static int SplitTraceValues(object[] args, int max, uint[] types, object[] values)
        {
            // A single null argument reaches a params method as a null array rather than as an
            // array holding null, so PDEntry(id, null) lands here; it is recorded as one value,
            // printed as null and sent as "<NULL>".
            if (args == null)
            {
                args = new object[] { null };
            }
            int n = 0;
            // The pending code starts at 6 and returns to 6 after each value is stored, so a code
            // applies only to the value right after it.
            uint type = 6;
            // The loop ends once max values are stored, and later elements are not examined: nine
            // values passed with max 7 record the first seven.
            for (int i = 0; i < args.Length && n < max; i++)
            {
                // A TRC_OTHERS element is always read as a code, so a TRC_OTHERS value cannot
                // itself be recorded through these forms; with two codes in a row only the second
                // takes effect.
                if (args[i] is TRC_OTHERS)
                {
                    type = (uint)(TRC_OTHERS)args[i];
                    // 0 maps to 6, so default(TRC_OTHERS) before a value means the same as no code
                    // at all.
                    if (type == 0)
                    {
                        type = 6;
                    }
                    continue;
                }
                // For { IntParam, 42, "x", BooleanParam } this stores types 13 and 6 with values
                // 42 and "x" and returns 2; the trailing BooleanParam has no value after it and is
                // dropped.
                types[n] = type;
                values[n] = args[i];
                n++;
                type = 6;
            }
            return n;
        }

        /// <summary>
        /// Entry with the member's arguments: PDEntry(id, keyword, value) is
        /// PDEntry2(id, 6, 0, keyword, 6, 0, value), and PDEntry(id, IntParam, i) is
        /// PDEntry1(id, 13, 0, i). Sizes are left to PDFixUp. Seven values at most are recorded, as
        /// in PDEntry7.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDEntry(uint ecfid, params object[] args)
        {
            try
            {
                // Arrays sized to the cap; only the first n slots returned by the split are read.
                uint[] t = new uint[7];
                object[] v = new object[7];
                // The count selects the fixed-arity wrapper, and every size goes in as 0 so
                // PDFixUp derives it from the value.
                switch (SplitTraceValues(args, 7, t, v))
                {
                    // With no values this calls the one-argument PDEntry overload, which has no
                    // params array.
                    case 0: PDEntry(ecfid); break;
                    case 1: PDEntry1(ecfid, t[0], 0, v[0]); break;
                    case 2: PDEntry2(ecfid, t[0], 0, v[0], t[1], 0, v[1]); break;
                    case 3: PDEntry3(ecfid, t[0], 0, v[0], t[1], 0, v[1], t[2], 0, v[2]); break;
                    case 4: PDEntry4(ecfid, t[0], 0, v[0], t[1], 0, v[1], t[2], 0, v[2], t[3], 0, v[3]); break;
                    case 5: PDEntry5(ecfid, t[0], 0, v[0], t[1], 0, v[1], t[2], 0, v[2], t[3], 0, v[3], t[4], 0, v[4]); break;
                    case 6: PDEntry6(ecfid, t[0], 0, v[0], t[1], 0, v[1], t[2], 0, v[2], t[3], 0, v[3], t[4], 0, v[4], t[5], 0, v[5]); break;
                    // default covers exactly seven, since the split never returns more than its
                    // max.
                    default: PDEntry7(ecfid, t[0], 0, v[0], t[1], 0, v[1], t[2], 0, v[2], t[3], 0, v[3], t[4], 0, v[4], t[5], 0, v[5], t[6], 0, v[6]); break;
                }
            } catch
            {

            }
        }

        /// <summary>
        /// Entry with the one argument of a setter or method, recorded as PDEntry1 records it.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDEntryArg(uint ecfid, object arg)
        {
            // Code 6 leaves the choice to PDFixUp, so the argument is typed by its runtime type;
            // an array passed here is one value, printed and sent as its ToString text, unlike in
            // the params forms.
            PDEntry1(ecfid, 6, 0, arg);
        }

        /// <summary>
        /// Data record with no probe number of its own (it goes out as probe 0), for example
        /// PDData(id, "Authentication", DB2TraceDataDirection.IN, value). Five values at most are
        /// recorded, as in PDData5; with none it is a probe point, as PD writes it.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDData(uint ecfid, params object[] args)
        {
            try
            {
                uint[] t = new uint[5];
                object[] v = new object[5];
                // Every record made through this form has probe 0, so records from different calls
                // of it under one identifier differ only in their values.
                switch (SplitTraceValues(args, 5, t, v))
                {
                    // With no values the record is the PROBE ONLY text, also under probe 0.
                    case 0: PD(ecfid, 0); break;
                    case 1: PDData1(ecfid, 0, t[0], 0, v[0]); break;
                    case 2: PDData2(ecfid, 0, t[0], 0, v[0], t[1], 0, v[1]); break;
                    case 3: PDData3(ecfid, 0, t[0], 0, v[0], t[1], 0, v[1], t[2], 0, v[2]); break;
                    case 4: PDData4(ecfid, 0, t[0], 0, v[0], t[1], 0, v[1], t[2], 0, v[2], t[3], 0, v[3]); break;
                    default: PDData5(ecfid, 0, t[0], 0, v[0], t[1], 0, v[1], t[2], 0, v[2], t[3], 0, v[3], t[4], 0, v[4]); break;
                }
            } catch
            {

            }
        }

        /// <summary>
        /// A probe point with no data, written the way the code writes such probes elsewhere:
        /// PDData1(id, probe, 6, 0, "PROBE ONLY").
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PD(uint ecfid, int probe)
        {
            // The int probe is cast to uint; in an unchecked build a negative value wraps, so -1
            // becomes 4294967295. The console line reads "... data1 probe: PROBE ONLY", and the
            // native value is that 10-character text, 20 bytes with type 4.
            PDData1(ecfid, (uint)probe, 6, 0, "PROBE ONLY");
        }

        /// <summary>
        /// Exit with rc 0 and the member's result values, if any: PDExit(id) is PDExit(id, 0, 0),
        /// PDExit(id, result) is PDExit1(id, 0, 0, 6, 0, result), and a type code may precede a
        /// value, as in PDExit(id, DataObjParam, command) or PDExit(id, default(TRC_OTHERS), flag).
        /// Three values at most are recorded, as in PDExit3.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDExit(uint ecfid, params object[] args)
        {
            try
            {
                // Two integer constants after the identifier bind to PDExit(uint, int, ulong)
                // instead of this form, because C# prefers that overload's exact parameter types,
                // so PDExit(id, 5, 7) records rc 5 and code path 7 rather than two values;
                // non-constant ints or a leading type code reach this form.
                uint[] t = new uint[3];
                object[] v = new object[3];
                switch (SplitTraceValues(args, 3, t, v))
                {
                    // rc and pdCodePath are 0 in every record made through this form.
                    case 0: PDExit(ecfid, 0, 0); break;
                    case 1: PDExit1(ecfid, 0, 0, t[0], 0, v[0]); break;
                    case 2: PDExit2(ecfid, 0, 0, t[0], 0, v[0], t[1], 0, v[1]); break;
                    default: PDExit3(ecfid, 0, 0, t[0], 0, v[0], t[1], 0, v[1], t[2], 0, v[2]); break;
                }
            } catch
            {

            }
        }

        #endregion

        #region Identifiers and codes

        /// <summary>
        /// Type codes the connection code casts to int: CHAR is the native character code PDFixUp
        /// also gives strings, STRING the string code it translates to it.
        /// </summary>
        internal enum DataTypeIds
        {
            /// <summary>
            /// BIGINT shares 13 with UINT32, but PDFixUp has no branch for long or uint, so such
            /// values reach native code as text with type 4 whatever code they carry; only short
            /// and int keep 13.
            /// </summary>
            BIGINT = 13,
            BOOL = 34,
            /// <summary>
            /// BYTE_ARRAY and CHAR are both 4; with duplicate values in the enum, turning 4 back
            /// into a name can give either one.
            /// </summary>
            BYTE_ARRAY = 4,
            CHAR = 4,
            /// <summary>
            /// STRING is the code PDFixUp replaces: passed with a string it yields 4 in the native
            /// record.
            /// </summary>
            STRING = 6,
            UINT32 = 13,
        }

        /// <summary>
        /// Probe numbers of the connection code's data records (ProbeOnly21 is probe 21).
        /// </summary>
        internal enum Probes
        {
            /// <summary>
            /// Cast to uint for the probe argument of the data wrappers; the number appears between
            /// the data label and the colon in console lines.
            /// </summary>
            Probe5 = 5,
            Probe10 = 10,
            Probe15 = 15,
            Probe20 = 20,
            ProbeOnly21 = 21,
            Probe30 = 30,
            Probe50 = 50,
            Probe88 = 88,
            Probe89 = 89,
            Probe100 = 100,
            Probe105 = 105,
            Probe200 = 200,
        }

        /// <summary>
        /// Type codes for ConnSettingsFromXmlConfig: character, 32-bit integer, floating point and
        /// boolean.
        /// </summary>
        internal const uint PD_DB2_PDT_CHAR = 4;
        /// <summary>
        /// Matches the 13 PDFixUp gives an int, so an int is sent with the same code whether or not
        /// this is passed.
        /// </summary>
        internal const uint PD_DB2_PDT_INT32 = 13;
        /// <summary>
        /// 35 is the code PDFixUp uses for both float and double, and a double's eight bytes are
        /// pinned as they are.
        /// </summary>
        internal const uint PD_DB2_PDT_DOUBLE = 35;
        /// <summary>
        /// With a bool, PDFixUp converts to an int and sets 34 itself, so this code agrees with
        /// that conversion.
        /// </summary>
        internal const uint PD_DB2_PDT_BOOL = 34;

        /// <summary>
        /// DB2Connection members, as the int the callers cast them to. BeginTransaction,
        /// CreateCommand and GetSchema overloads take the numbered TraceStr entries in declaration
        /// order; InternalOperation1 is traced as ConnectionStringReplaced.get and ParameterStreaming
        /// as EnableParameterStreaming.
        /// </summary>
        internal enum MethodIds
        {
            /// <summary>
            /// Enum members are ints, so each sum has to stay within int range; it does, because
            /// the bases are below 0x20000000 and the TraceID numbers must stay below 0x10000
            /// anyway for GetFncIDFromECFID to recover them. Members built on the API base get
            /// Trace lines while the switch is on; those on the function base get console and
            /// native output only.
            /// </summary>
            DB2ConnectionCtr1 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_DB2Connection,
            DB2ConnectionCtr2 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_DB2Connection1,
            ARMCorrelatorSet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ARMCorrelator_set,
            DB2ConnectionProp1 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ConnectionString_get,
            DB2ConnectionProp2 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ConnectionString_set,
            IsConnFromPoolGet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_IsConnectionFromPool,
            DB2ConnectionSetCS = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_SetConnectionString,
            /// <summary>
            /// Built on the function base, so although it names a property getter it is never
            /// written to System.Diagnostics.Trace and does not move the Trace-driven indentation.
            /// </summary>
            DB2ConnectionInternalOperation1 = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_ConnectionStringReplaced_get,
            DB2ConnectionHidePW = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_HidePassword,
            MetaDataFactoryGet = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_MetaDataFactory_Get,
            DB2ConnectionProp3 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_DebugOn_get,
            DB2ConnectionProp4 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_DebugOn_set,
            DB2ConnectionProp5 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ConnectionTimeout_get,
            DB2ConnectionProp6 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_Database_get,
            DB2ConnectionProp7n = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_IsOpen_get,
            DB2ConnectionProp8 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_CacheData_get,
            DB2ConnectionProp9 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_CacheData_set,
            DB2ConnectionProp10 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ExpressionColumnNameAsEmptyString_get,
            DB2ConnectionProp11 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ExpressionColumnNameAsEmptyString_set,
            DB2ConnectionProp12 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_EnableParameterStreaming_get,
            DB2ConnectionProp13 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_EnableParameterStreaming_set,
            DB2ConnectionProp14 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_DecimalFloatRoundingMode_get,
            DB2ConnectionProp15 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_DecimalFloatRoundingMode_set,
            DB2ConnectionProp16 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ServerVersion_get,
            SvrFunctionalLevel = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ServerFunctionalLevel_get,
            DB2ConnectionProp17 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ServerType_get,
            DB2ConnectionProp18 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ServerMajorVersion_get,
            DB2ConnectionProp19 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ServerMinorVersion_get,
            DB2ConnectionProp20 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ServerBuildVersion_get,
            DB2ConnectionProp21 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ServerRevisionVersion_get,
            DB2ConnectionDataSourceProp = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_DataSource_get,
            UserIdProp = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_UserID_get,
            DB2ConnectionProp22 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ClientUser_get,
            DB2ConnectionProp23 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ClientUser_set,
            DB2ConnectionProp24 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ClientWorkStation_get,
            DB2ConnectionProp25 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ClientWorkStation_set,
            DB2ConnectionProp26 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ClientAccountingInformation_get,
            DB2ConnectionProp27 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ClientAccountingInformation_set,
            DB2ConnectionProp28 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ClientApplicationInformation_get,
            DB2ConnectionProp29 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ClientApplicationInformation_set,
            CliientPrgNameGet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ClientProgramName_get,
            CliientPrgNameSet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ClientProgramName_set,
            DB2ConnectionProp30 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ClientProgramID_get,
            DB2ConnectionProp31 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ClientProgramID_set,
            DB2ConnectionProp32 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ClientCorrelationToken_get,
            DB2ConnectionProp33 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ClientCorrelationToken_set,
            DB2ConnectionProp34 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_State_get,
            DB2InfoMessageAdd = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_InfoMessage_Add,
            DB2InfoMessageRemove = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_InfoMessage_Remove,
            UseLocalTransGet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_UseLocalTransaction_get,
            UseLocalTransSet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_UseLocalTransaction_set,
            StateChangeAdd = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_StateChange_Add,
            StateChangeRemove = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_StateChange_Remove,
            RSaRValGet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ResultSetAsReturnValue_get,
            RSaRValSet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ResultSetAsReturnValue_set,
            SysNamingGet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_SystemNaming_get,
            SysNamingSet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_SystemNaming_set,
            BatchCommandTimeoutGet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_BatchCommandTimeout_get,
            BatchCommandTimeoutSet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_BatchCommandTimeout_set,
            RetryPBOnErrorGet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_RetryParameterBindingOnError_get,
            RetryPBOnErrorSet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_RetryParameterBindingOnError_set,
            ChainingGet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_Chaining_get,
            BeginChain = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_BeginChain,
            EndChain = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_EndChain,
            /// <summary>
            /// UpdateChain and the other function-based members of this enum produce nothing when
            /// only the switch is on; console tracing still prints them, labelled fnc, and native
            /// tracing records them.
            /// </summary>
            UpdateChain = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_UpdateChain,
            BeginDbTrans = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_BeginDbTransaction,
            BeginTransaction = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_BeginTransaction,
            DbConnectionBeginTrans = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_BeginTransaction1,
            BeginTransactionIL = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_BeginTransaction2,
            DbConnectionBeginTrans1 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_BeginTransaction3,
            BeginTransactionObject = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_BeginTransactionObject,
            ChangeDB = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ChangeDatabase,
            CloneIClone = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_Clone,
            DbConnectionClose = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_Close,
            ConnIsAlive = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_ConnectionIsAlive,
            CreateDBCommand = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_CreateDbCommand,
            DB2ConnectionCreateCommand = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_CreateCommand,
            DbConnCreateCommand = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_CreateCommand1,
            Dispose = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_Dispose,
            DisposeClose = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_DisposeClose,
            GetInfo = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_GetInfo,
            HandleErrorNoThrow = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_HandleErrorNoThrow,
            DB2ConnStaticHandleError = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_HandleErrorStatic,
            DB2ConnectionInternalOperation19 = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_HandleError,
            DB2ConnectionOpen = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_Open,
            OpenNull = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_OpenNull,
            EnlistDistributedTransaction = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_EnlistDisTran,
            AddRsRef = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_AddRsRef,
            DelRsRef = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_DelRsRef,
            ReleaseObject = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ReleaseObjectPool,
            PoolReleaseReset = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_ResetConnPoolRef,
            SetIsoLevel = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_SetIsolationLevel,
            ConnSetiInfoSet = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_SetiInfoSet,
            DbGetSchema = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_GetSchema,
            DbGetSchema1 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_GetSchema2,
            DbGetSchema2 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_GetSchema3,
            RegisterXsd1 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_RegisterXmlSchema,
            GetXsdSet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_GetXmlSchemaSet,
            GetXsdorClnSet = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_GetXmlSchemaSetOrCollection,
            AddXsrCmpnt = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_AddXsrComponent,
            RegDtd = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_RegisterDTD,
            GetDtd = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_GetDTD,
            DropDtd = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_DropDTD,
            DropXsd = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_DropXmlSchema,
            GetLatchIf = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_GetLatchIfConfigured,
            GetLatch = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_GetLatch,
            RelLatchIf = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_ReleaseLatchIfConfigured,
            RelLatch = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2Connection_ReleaseLatch,
            EEIndGet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_EnableExtendedIndicators_get,
            EEIndSet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_EnableExtendedIndicators_set,
            SCacheDataGet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_CacheUSRLIBLValue_get,
            SCacheDataSet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_CacheUSRLIBLValue_set,
            ClearUSRLIBLCacheMethod = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2Connection_ClearUSRLIBLCache,
        }

        /// <summary>
        /// DB2UpdatableRecord members (this and this_2 are the int and string indexers,
        /// GetXmlSchemaSet_2 and _3 the Int64 and DB2XsrObjectId overloads).
        /// </summary>
        internal static class DB2Api
        {
            /// <summary>
            /// The constructor's identifier is the only function-based one in this class; every
            /// other DB2UpdatableRecord member uses the API base and so also reaches
            /// System.Diagnostics.Trace while the switch is on.
            /// </summary>
            internal const uint DB2UpdatableRecord_DB2UpdatableRecord = cNMP_FNC_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_DB2UpdatableRecord;
            internal const uint DB2UpdatableRecord_Dispose = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_Dispose;
            internal const uint DB2UpdatableRecord_FieldCount = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_FieldCount;
            internal const uint DB2UpdatableRecord_GetData = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetData;
            internal const uint DB2UpdatableRecord_this = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_Item;
            internal const uint DB2UpdatableRecord_this_2 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_Item2;
            internal const uint DB2UpdatableRecord_GetDataTypeName = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDataTypeName;
            internal const uint DB2UpdatableRecord_GetFieldType = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetFieldType;
            internal const uint DB2UpdatableRecord_GetName = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetName;
            internal const uint DB2UpdatableRecord_GetOrdinal = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetOrdinal;
            internal const uint DB2UpdatableRecord_GetValue = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetValue;
            internal const uint DB2UpdatableRecord_GetValues = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetValues;
            internal const uint DB2UpdatableRecord_GetDB2Value = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2Value;
            internal const uint DB2UpdatableRecord_GetDB2Values = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2Values;
            internal const uint DB2UpdatableRecord_IsDBNull = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_IsDBNull;
            internal const uint DB2UpdatableRecord_SetNull = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetNull;
            internal const uint DB2UpdatableRecord_IsSetAsDefault = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_IsSetAsDefault;
            internal const uint DB2UpdatableRecord_GetByte = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetByte;
            internal const uint DB2UpdatableRecord_GetChar = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetChar;
            internal const uint DB2UpdatableRecord_GetInt16 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetInt16;
            internal const uint DB2UpdatableRecord_GetInt32 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetInt32;
            internal const uint DB2UpdatableRecord_GetInt64 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetInt64;
            internal const uint DB2UpdatableRecord_GetBoolean = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetBoolean;
            internal const uint DB2UpdatableRecord_GetFloat = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetFloat;
            internal const uint DB2UpdatableRecord_GetDate = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDate;
            internal const uint DB2UpdatableRecord_GetDateTime = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDateTime;
            internal const uint DB2UpdatableRecord_GetDecimal = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDecimal;
            internal const uint DB2UpdatableRecord_GetDB2Decimal = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2Decimal;
            internal const uint DB2UpdatableRecord_GetDB2DecimalFloat = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2DecimalFloat;
            internal const uint DB2UpdatableRecord_GetDouble = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDouble;
            internal const uint DB2UpdatableRecord_GetGuid = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetGuid;
            internal const uint DB2UpdatableRecord_GetString = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetString;
            internal const uint DB2UpdatableRecord_GetDB2String = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2String;
            internal const uint DB2UpdatableRecord_GetTime = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetTime;
            internal const uint DB2UpdatableRecord_GetTimeSpan = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetTimeSpan;
            internal const uint DB2UpdatableRecord_GetBytes = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetBytes;
            internal const uint DB2UpdatableRecord_GetDB2Binary = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2Binary;
            internal const uint DB2UpdatableRecord_GetDB2RowId = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2RowId;
            internal const uint DB2UpdatableRecord_GetChars = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetChars;
            internal const uint DB2UpdatableRecord_GetDB2Xml = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2Xml;
            internal const uint DB2UpdatableRecord_GetDB2Date = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2Date;
            internal const uint DB2UpdatableRecord_GetDB2Double = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2Double;
            internal const uint DB2UpdatableRecord_GetDB2Int16 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2Int16;
            internal const uint DB2UpdatableRecord_GetDB2Int32 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2Int32;
            internal const uint DB2UpdatableRecord_GetDB2Int64 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2Int64;
            internal const uint DB2UpdatableRecord_GetDB2Real = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2Real;
            internal const uint DB2UpdatableRecord_GetDB2Real370 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2Real370;
            internal const uint DB2UpdatableRecord_GetDB2Time = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2Time;
            internal const uint DB2UpdatableRecord_GetDB2TimeStamp = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2TimeStamp;
            internal const uint DB2UpdatableRecord_GetDB2DateTime = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2DateTime;
            internal const uint DB2UpdatableRecord_GetDB2Clob = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2Clob;
            internal const uint DB2UpdatableRecord_GetDB2Blob = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2Blob;
            internal const uint DB2UpdatableRecord_GetXmlReader = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetXmlReader;
            internal const uint DB2UpdatableRecord_GetXmlSaxReader = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetXmlSaxReader;
            internal const uint DB2UpdatableRecord_GetXmlSchemaSet = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetXmlSchemaSet;
            internal const uint DB2UpdatableRecord_GetXmlSchemaSet_2 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetXmlSchemaSet1;
            internal const uint DB2UpdatableRecord_GetXmlSchemaSet_3 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetXmlSchemaSet2;
            internal const uint DB2UpdatableRecord_GetDB2XsrObjectId = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_GetDB2XsrObjectId;
            internal const uint DB2UpdatableRecord_SetValue = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetValue;
            internal const uint DB2UpdatableRecord_SetValues = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetValues;
            internal const uint DB2UpdatableRecord_SetDefault = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDefault;
            internal const uint DB2UpdatableRecord_SetByte = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetByte;
            internal const uint DB2UpdatableRecord_SetChar = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetChar;
            internal const uint DB2UpdatableRecord_SetInt16 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetInt16;
            internal const uint DB2UpdatableRecord_SetInt32 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetInt32;
            internal const uint DB2UpdatableRecord_SetInt64 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetInt64;
            internal const uint DB2UpdatableRecord_SetBoolean = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetBoolean;
            internal const uint DB2UpdatableRecord_SetFloat = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetFloat;
            internal const uint DB2UpdatableRecord_SetDate = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDate;
            internal const uint DB2UpdatableRecord_SetDateTime = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDateTime;
            internal const uint DB2UpdatableRecord_SetDecimal = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDecimal;
            internal const uint DB2UpdatableRecord_SetDouble = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDouble;
            internal const uint DB2UpdatableRecord_SetGuid = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetGuid;
            internal const uint DB2UpdatableRecord_SetString = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetString;
            internal const uint DB2UpdatableRecord_SetDB2String = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDB2String;
            internal const uint DB2UpdatableRecord_SetTime = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetTime;
            internal const uint DB2UpdatableRecord_SetTimeSpan = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetTimeSpan;
            internal const uint DB2UpdatableRecord_SetBytes = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetBytes;
            internal const uint DB2UpdatableRecord_SetDB2Binary = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDB2Binary;
            internal const uint DB2UpdatableRecord_SetChars = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetChars;
            internal const uint DB2UpdatableRecord_SetDB2Date = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDB2Date;
            internal const uint DB2UpdatableRecord_SetDB2Decimal = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDB2Decimal;
            internal const uint DB2UpdatableRecord_SetDB2DecimalFloat = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDB2DecimalFloat;
            internal const uint DB2UpdatableRecord_SetDB2Xml = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDB2Xml;
            internal const uint DB2UpdatableRecord_SetDB2Double = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDB2Double;
            internal const uint DB2UpdatableRecord_SetDB2Int16 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDB2Int16;
            internal const uint DB2UpdatableRecord_SetDB2Int32 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDB2Int32;
            internal const uint DB2UpdatableRecord_SetDB2Int64 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDB2Int64;
            internal const uint DB2UpdatableRecord_SetDB2Real = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDB2Real;
            internal const uint DB2UpdatableRecord_SetDB2Real370 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDB2Real370;
            internal const uint DB2UpdatableRecord_SetDB2Time = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDB2Time;
            internal const uint DB2UpdatableRecord_SetDB2TimeStamp = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2UpdatableRecord_SetDB2TimeStamp;
        }

        /// <summary>
        /// ConnSettingsFromXmlConfig methods. GetXmlConfigConnAttrib1 and 2 are traced under the
        /// TraceStr names GetConnAttrValueFromXmlConfig1 and 2.
        /// </summary>
        internal const uint PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET = cNMP_FNC_ECFID + TraceID.SQLT_NMP_ConnSettingsFromXmlConfig_GetConnAttrValueFromXmlConfig1;
        /// <summary>
        /// All eight ConnSettingsFromXmlConfig identifiers use the function base, so none of them
        /// appears in System.Diagnostics.Trace output.
        /// </summary>
        internal const uint PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_2 = cNMP_FNC_ECFID + TraceID.SQLT_NMP_ConnSettingsFromXmlConfig_GetConnAttrValueFromXmlConfig2;
        internal const uint PD_DB2_CONNSETTINGSFROMXMLCONFIG_GET_3 = cNMP_FNC_ECFID + TraceID.SQLT_NMP_ConnSettingsFromXmlConfig_GetXmlConfigConnAttrib3;
        internal const uint PD_DB2_CONNSETTINGSFROMXMLCONFIG_SETCONNSTRMASK1 = cNMP_FNC_ECFID + TraceID.SQLT_NMP_ConnSettingsFromXmlConfig_SetConnStrBitmask1;
        internal const uint PD_DB2_CONNSETTINGSFROMXMLCONFIG_SETCONNSTRMASK3 = cNMP_FNC_ECFID + TraceID.SQLT_NMP_ConnSettingsFromXmlConfig_SetConnStrBitmask3;
        internal const uint PD_DB2_CONNSETTINGSFROMXMLCONFIG_ISCONNSTRSET = cNMP_FNC_ECFID + TraceID.SQLT_NMP_ConnSettingsFromXmlConfig_IsConnStrSet;
        internal const uint PD_DB2_CONNSETTINGSFROMXMLCONFIG_ISDSDRVCFGATTRSET = cNMP_FNC_ECFID + TraceID.SQLT_NMP_ConnSettingsFromXmlConfig_IsDSDriverCfgAttrSet;
        internal const uint PD_DB2_CONNSETTINGSFROMXMLCONFIG_PROCESSFROMXMLCONFIG = cNMP_FNC_ECFID + TraceID.SQLT_NMP_ConnSettingsFromXmlConfig_ProcessFromXmlConfig;

        /// <summary>
        /// DB2DateTime members: ENTRY is the (DateTime, int) constructor, PARSE3 Parse(string, int),
        /// DATETIME and DATETIME2 the conversions to and from DateTime, DB2TIMESTAMP and
        /// DB2TIMESTAMP2 those to and from DB2TimeStamp.
        /// </summary>
        internal const uint IFX_IDS_DB2DATETIME_PARSE3 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DateTime_Parse;
        /// <summary>
        /// All ten DB2DateTime identifiers use the API base, so they reach System.Diagnostics.Trace
        /// while the switch is on and space.CallDepth() returns 0.
        /// </summary>
        internal const uint IFX_IDS_DB2DATETIME_ENTRY = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DateTime_DB2DateTime_DateTime;
        internal const uint IFX_IDS_DB2DATETIME_VALUE = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DateTime_Value_get;
        internal const uint IFX_IDS_DB2DATETIME_ISNULL = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DateTime_IsNull_get;
        internal const uint IFX_IDS_DB2DATETIME_PRECISION = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DateTime_Precision;
        internal const uint IFX_IDS_DB2DATETIME_DATETIME = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DateTime_OperatorToDateTime;
        internal const uint IFX_IDS_DB2DATETIME_DATETIME2 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DateTime_OperatorFromDateTime;
        internal const uint IFX_IDS_DB2DATETIME_DB2TIMESTAMP = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DateTime_OperatorToDB2TimeStamp;
        internal const uint IFX_IDS_DB2DATETIME_DB2TIMESTAMP2 = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DateTime_OperatorFromDB2TimeStamp;
        internal const uint IFX_IDS_DB2DATETIME_TOSTRING = cNMP_API_ECFID + TraceID.SQLT_NMP_DB2DateTime_ToString;

        /// <summary>
        /// Type codes, size argument and probe number for the DB2UpdatableRecord trace calls. Second
        /// is the size: 0 lets PDFixUp take it from the value.
        /// </summary>
        internal static class DB2ApiData
        {
            /// <summary>
            /// 13, the code PDFixUp also gives a boxed int, so with an int value this changes
            /// nothing in the record.
            /// </summary>
            internal const uint Int32 = 13;
            /// <summary>
            /// Holds 6, the code PDFixUp rewrites to 4 for strings and replaces for every value
            /// that is not a string.
            /// </summary>
            internal const uint vc = 6;
        }

        internal static class DB2ApiFlags
        {
            /// <summary>
            /// Any value below 1 has the same effect for strings and byte arrays, and for every
            /// other type PDFixUp recomputes the size whatever is passed.
            /// </summary>
            internal const int Second = 0;
        }

        internal static class DB2Scope
        {
            internal const uint MembersScope = 10;
        }

        #endregion
    }  // DB2Trace class
}  // IBM.Data.DB2 namespace
