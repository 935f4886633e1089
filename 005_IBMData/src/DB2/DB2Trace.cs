using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.IO;

namespace IBM.Data.DB2 
{

    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Security.SecuritySafeCritical]
    internal class DB2Trace
    {
        #region P/Invokes

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDEntry")]
        internal static extern void nmpPDEntry(uint fnc);
    
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDEntry1")]
        internal static extern void nmpPDEntry1(
            uint fnc,
            uint t1,
            int s1,
            IntPtr p1);
        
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

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDMarker")]
        internal static extern void nmpPDMarker(uint fnc, uint mType, uint mID);
        
        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpPDMarker1")]
        internal static extern void nmpPDMarker1(
            uint fnc,
            uint mType,
            uint mID,
            uint t1,
            int s1,
            IntPtr p1);
        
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


        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpTraceOn")]
        internal static extern int nmpTraceOn();

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="vsaiTraceOn")]
        internal static extern int vsaiTraceOn();

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="entityTraceOn")]
        internal static extern int entityTraceOn();

        //
        // Entry Point Entry Point Entry Point Entry Point Entry Point 
        // This set of entry points for DB2 Trace Window
        //

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpApiEntry")]
        internal static extern void nmpApiEntry(int iTraceFunction);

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

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpFncDataInt2")]
        internal static extern void nmpFncDataInt2(int iTraceFunction, int iProbe, int iData1, int iData2);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpFncDataStr")]
        internal static extern void nmpFncDataStr(int iTraceFunction, int iProbe, string szData);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpFncDataStr2")]
        internal static extern void nmpFncDataStr2(int iTraceFunction, int iProbe, string szData1, string szData2);

        [System.Runtime.InteropServices.DllImport("db2app64.dll", EntryPoint="nmpFncDataByte")]
        internal static extern void nmpFncDataByte(int iTraceFunction, int iProbe, int iLen, IntPtr pucData);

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
        /// The switch is named DB2NMPTRACE and defaults to Off when no configuration sets it. Any
        /// level other than Off enables API-level output to the .NET trace listeners.
        /// </summary>
        private static TraceSwitch MSTraceSwitch = new TraceSwitch("DB2NMPTRACE", "System.Diagnostics.Trace switch", Enum.GetName(typeof(System.Diagnostics.TraceLevel), TraceLevel.Off));
        private static bool bNMPTrace = false;
        private static bool bVSAITrace = false;
        private static bool bEFTrace = false;
        private static bool bConsoleTrace = false;
        /// <summary>
        /// Cached union of native NMP tracing, console tracing and the .NET switch, so IsTraceOn
        /// can answer without a native call. Every place that changes one of those inputs must
        /// recompute this value.
        /// </summary>
        private static bool bAnyNMPTrace = false;
        private static FileStream fsConsole;
        private static TextWriter twConsoleOrig;
        private static StreamWriter swConsole;

        private const string szIndent = "| ";
        private const int iIndentSize = 2;

        private const uint cSQLT_NMP = 84;	// .Net Managed Provider
        private const uint cSQLT_VSAI = 192;	// Visual Studio .Net AddIn
        private const uint cSQLT_EF = 193;	// Entity framework

        /// <summary>
        /// ThreadStatic fields run their initializer only on the thread that first touches the
        /// class. Every other thread starts with null, which is why the space property re-creates
        /// the builder on demand.
        /// </summary>
        [ThreadStatic]
        internal static DB2StringBuilderTS spaceBuilder = new DB2StringBuilderTS();

        /// <summary>
        /// Per-thread indentation state, so nested calls on one thread indent without disturbing
        /// output from other threads. Always access it through this property rather than the field,
        /// so the builder is never null.
        /// </summary>
        internal static DB2StringBuilderTS space
        {
            get
            {
                if (spaceBuilder == null)
                {
                    spaceBuilder = new DB2StringBuilderTS();
                }
                return spaceBuilder;
            }
        }

        /// <summary>
        /// Starts signalled. Writers only wait on it and never reset it themselves, so console
        /// writes proceed freely except while Console.Out is being swapped, when the setter or
        /// CloseTraceConsole holds it reset.
        /// </summary>
        internal static EventWaitHandle consoleLock = new EventWaitHandle(true, EventResetMode.ManualReset);  // Mutex for console writeline output
        private static DB2ConnPool _gConnPool = new DB2ConnPool();

        #region PDEntry

        /// <summary>
        /// Writes an entry record to up to three sinks. The console receives every NMP-component
        /// call. The .NET listeners receive only the outermost API call. The native library
        /// receives calls whose component has its switch on.
        /// </summary>
        [System.Reflection.Obfuscation(Exclude=true)]
        internal static void PDEntry(uint ecfid)
        {
            try
            {
                uint compID=GetCompIDFromECFID(ecfid);
                uint fncID=GetFncIDFromECFID(ecfid);
                bool bIsAPI=IsAPIFromECFID(ecfid);

                // Console output covers only the NMP component. VSAI and EF calls still reach the
                // native library below.
                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    // This only waits until any in-progress Console.Out redirection finishes. It
                    // does not take exclusive ownership, so lines from different threads can still
                    // interleave.
                    consoleLock.WaitOne();
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api entry ":" fnc entry "));
                }
                if(MSTraceSwitch.Level != TraceLevel.Off && bIsAPI)
                {
                    // Write into .Net trace window is user wants it or we are tracing the API
                    if(space.CallDepth() == 0)
                    {
                        Trace.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+" api entry ");
                    }
                }
                // The indent happens after the entry line is written, so the entry appears at the
                // caller's depth. This condition must stay identical to the one in every PDExit
                // variant, or the per-thread depth drifts and CallDepth() == 0 stops matching
                // outer calls.
                if((bConsoleTrace && compID==cSQLT_NMP) || (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI))
                {
                    space.Indent();
                }
            
                // Each component has its own native switch. Records for an unrecognised component
                // ID are never sent to the native library.
                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    nmpPDEntry(ecfid);
                }
            } catch
            {

            }
        }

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
                    // The console line shows the original value via ToString, before any fixup, so
                    // it can differ from what the native record contains.
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api entry1 - ":" fnc entry1 - ")
                        +(oData1==null?"null":oData1.ToString()));
                }
                if (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI)
                {
                    // Write into .Net trace window is user wants it or we are tracing the API
                    if(space.CallDepth() == 0)
                    {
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
                    // Fix up the value before pinning, because fixup may replace oData with a
                    // string or boxed int. Pinning the original object instead would pass the
                    // wrong buffer or throw for non-blittable types.
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    // The pin keeps the buffer from moving while native code reads it. It is
                    // released in the finally block so an exception in the native call does not
                    // leak a pinned handle.
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
            
                    try
                    {
                        nmpPDEntry1(
                            ecfid,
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

                if ((bConsoleTrace && compID == cSQLT_NMP) || (MSTraceSwitch.Level != TraceLevel.Off && bIsAPI))
                {
                    space.Indent();
                }
            
                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    // Every value is fixed up before any handle is allocated. After that point,
                    // only allocation failures can occur before the try block.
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
                        // Every handle allocated above must be freed here, in the same set, when
                        // adding or removing arguments.
                        handle1.Free();
                        handle2.Free();
                    }
                }
            } catch
            {

            }
        }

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
        /// Marker records are written to the console and the native library only. They are not sent
        /// to the .NET listeners and do not change indentation.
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
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api marker ":" fnc marker "));
                }

                // The native marker depends only on the NMP switch, whatever component the ECFID
                // carries. A VSAI or EF marker is therefore sent only when NMP tracing is on.
                if(bNMPTrace)
                {
                    nmpPDMarker(ecfid, mType, mID);
                }
            } catch
            {

            }
        }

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
        /// Data records do not change indentation and are never sent to the .NET trace listeners.
        /// The probe number is included in the console line.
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
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api data1 ":" fnc data1 ")
                        +probe+": "+(oData1==null?"null":oData1.ToString()));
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
                if(bNMPTrace)
                {
                    // Must revert assert in this method when exiting or we won't be able to block PAL
                    // This method should never be called in PAL anyway so its okay to assert
                    System.Security.Permissions.EnvironmentPermission e = new System.Security.Permissions.EnvironmentPermission(System.Security.Permissions.PermissionState.Unrestricted);
                    // Reading Environment.StackTrace needs environment permission under code
                    // access security. The assert is reverted in the finally block so it does not
                    // outlive this method.
                    e.Assert();
                    // Type 6 is the string code that PDFixUp translates. A size of 0 makes PDFixUp
                    // compute the byte length of the stack text.
                    uint t1=6;
                    int s1=0;  // This will be fixed up in PDFixUp
                    object oData1=Environment.StackTrace;
                    PDFixUp(
                        ref t1,
                        ref s1,
                        ref oData1);
                    GCHandle handle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
        
                    try
                    {
                        // The ECFID is passed straight through here, so this call does not go
                        // through the per-component checks that PDData1 performs.
                        nmpPDData1(fnc, probe, t1, s1, handle1.AddrOfPinnedObject());
                    }
                    finally
                    {
                        handle1.Free();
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
        /// Writes the exit record. The indentation is undone first, so the exit line lines up with
        /// its matching entry line.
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

                // This must mirror the indent condition in the PDEntry variants. An unmatched
                // UnIndent or Indent shifts all later output on this thread.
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
                        Trace.WriteLine(space.ToString() + TraceID.TraceStr[fncID] + " api exit, rc = " + rc);
                    }
                }
                if(bConsoleTrace && compID==cSQLT_NMP)
                {
                    consoleLock.WaitOne();
                    System.Console.WriteLine(space.ToString()+TraceID.TraceStr[fncID]+(bIsAPI?" api exit":" fnc exit")+", rc = "+rc);
                }

                if((bNMPTrace && compID==cSQLT_NMP) ||
                    (bVSAITrace && compID==cSQLT_VSAI) ||
                    (bEFTrace && compID==cSQLT_EF))
                {
                    // The return code and code path values go to the native record unchanged. Only
                    // the return code appears in the console and listener lines.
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
        /// Same sequence as PDExit, with one extra value that is fixed up and pinned for the native
        /// record.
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
        /// Normalises a (type, size, value) triple so the value can be pinned and handed to the
        /// native library as a raw buffer. It must run before GCHandle.Alloc, because it may
        /// replace oData with a different object. Pinned handles only accept blittable data such as
        /// strings, primitive arrays and boxed primitives, which is why every other type ends up as
        /// a string.
        /// </summary>
        private static unsafe void PDFixUp(
            ref uint type, 
            ref int size,
            ref object oData)
        {
            // A null value is traced as the literal text "<NULL>" so there is always something to
            // pin. The branch below then treats it as a string.
            if(oData==null)
            {
                oData="<NULL>";
            }

            if(oData is string)
            {
                // A size below 1 means the caller left the length to be computed. Strings are
                // UTF-16, so "abc" becomes 6 bytes. A positive caller size is kept as is, even if
                // it is shorter than the string.
                if(size<1)
                {
                    size=((string)oData).Length*2;
                }

                // Callers pass type 6 for strings, for example TraceVersion and PDStackTrace. It
                // is translated to the native character type before the call.
                if(type==6) // ICF_String
                {
                    type=4; // PD_CHAR
                }
            }
            else if(oData is IntPtr)
            {
                // The pointer value itself is traced, so the size is the pointer width of the
                // process: 8 bytes in a 64-bit process.
                size=sizeof(IntPtr);
                type=1; // PD_POINTER
            }
            else if(oData is System.Enum)
            {
                // Enums are sent by name rather than by numeric value. The name replaces oData, so
                // the size is its UTF-16 length.
                type=4; // PD_CHAR
                oData=oData.ToString();
                size=((string)oData).Length*2;
            }
            else if(oData is short)
            {
                size=2;
                type=13; //INT16
            }
            else if(oData is int)
            {
                // A 4-byte int is sent with the same type code as short. The size of 4 is what
                // tells the two apart.
                size=4;
                type=13; //INT16 - Special for Ints
            }
            else if(oData is bool)
            {
                // A boxed bool is replaced by a boxed int of 0 or 1, so the native side reads a
                // full 4-byte value.
                int i = (bool)oData?1:0;
                oData=i;
                size=4;
                type=34; //PD_BOOL
            }
            else if(oData is float)
            {
                size=4;
                type=35; //PD_FLOAT
            }
            else if(oData is Double)
            {
                // Double shares the float type code. The size of 8 distinguishes it from a 4-byte
                // float.
                size=8;
                type=35; //PD_FLOAT - special for Doubles
            }
            else if(oData is byte[])
            {
                // For byte arrays a caller size of 1 or more is kept, so only a prefix of the
                // array may be traced. A size below 1 means the whole array.
                if(size<1)
                {
                    size=((byte[])oData).Length;
                }

                type=4; // PD_CHAR
            }
            else if(oData is byte)
            {
                size=1;
                type=4; // PD_CHAR
            }
            else
            {
                // Any other object is traced through ToString so it becomes pinnable text. The
                // size is its UTF-16 byte count, for example 10 for a five-character result.
                oData=oData.ToString();
                size=((string)oData).Length*2;
                type=4; // PD_CHAR
            }
        }

        #region ECFID_Decipher
        /// <summary>
        /// The function ID is the low 16 bits of the ECFID. For example, 44236805 = (84 &lt;&lt;
        /// 19) | (3 &lt;&lt; 16) | 5 gives function 5, and 5 is then used as an index into
        /// TraceID.TraceStr.
        /// </summary>
        private static uint GetFncIDFromECFID(uint ecfID)
        {
            return ecfID & 0xffff;
        }
        /// <summary>
        /// The component ID is the 8 bits starting at bit 19, so ECFID 44236805 yields 84
        /// (cSQLT_NMP). Bit 18 is read by neither this nor the API test.
        /// </summary>
        private static uint GetCompIDFromECFID(uint ecfID)
        {
            return (0xff) & (ecfID>>19);
        }
        /// <summary>
        /// A call counts as an API call only when bits 16 and 17 are both set. A value of 1 or 2 in
        /// that field means an internal function, which decides whether the .NET trace listeners
        /// see it at all.
        /// </summary>
        private static bool IsAPIFromECFID(uint ecfID)
        {
            return (3==((0x3)&(ecfID>>16)));
        }
        #endregion

        #region ConsoleTrace

        /// <summary>
        /// Turning console tracing on redirects Console.Out to a file when the DB2NMPCONSOLE
        /// environment variable names one, and logs the version. Turning it off only clears the
        /// flag. CloseTraceConsole is what restores the original output.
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
                    bool oldConsoleTrace = bConsoleTrace;
                    bConsoleTrace = value;
                    // This is recomputed on every set so IsTraceOn reflects the new console state
                    // straight away.
                    bAnyNMPTrace = (bNMPTrace || bConsoleTrace || (MSTraceSwitch.Level != TraceLevel.Off));
                    // Redirection and version logging happen only on an off-to-on transition.
                    // Setting true twice does not reopen or truncate the file.
                    if (bConsoleTrace && !oldConsoleTrace)
                    {
                        string filename = System.Environment.GetEnvironmentVariable("DB2NMPCONSOLE");
                        if (filename != null)
                        {
                            // Console writers block from here until Set, so none of them writes
                            // while Console.Out is being replaced.
                            consoleLock.Reset();
                            twConsoleOrig = System.Console.Out;
                            // FileMode.Create truncates an existing file, so each switch-on starts
                            // the trace file empty.
                            fsConsole = new System.IO.FileStream(filename, FileMode.Create); 
                            swConsole = new System.IO.StreamWriter(fsConsole);
                            // Finalization is suppressed on the stream, its handle and the writer.
                            // This keeps them from being closed by finalizers at shutdown while
                            // Console.Out still points at them.
                            GC.SuppressFinalize(fsConsole);
                            GC.SuppressFinalize(fsConsole.SafeFileHandle);
                            GC.SuppressFinalize(swConsole);
                            // AutoFlush writes each line to disk immediately, so the trace
                            // survives an abrupt process end.
                            swConsole.AutoFlush = true;
                            System.Console.SetOut(swConsole);
                            consoleLock.Set();
                        }

                        // Only do this when we swtich on console
                        TraceVersion();
                    }
                } catch
                {
                    // If opening the file fails, the lock is released anyway so console writers
                    // are not blocked forever. The trace then continues to the original console.
                    consoleLock.Set();
                }
            }
        }

        /// <summary>
        /// Restores the original Console.Out and closes the trace file. When no file was opened
        /// this does nothing except briefly pulse the lock.
        /// </summary>
        internal static void CloseTraceConsole()
        {
            try
            {
                consoleLock.Reset();
                if (swConsole != null)
                {
                    // Output is switched back before the writer is closed, so no other thread
                    // writes to a closed writer through Console.Out.
                    System.Console.SetOut(twConsoleOrig);
                    swConsole.Close();
                    swConsole = null;
                    fsConsole = null;
                }
            } catch
            {
            }
            finally
            {
                // The lock is released in finally so console writers resume even if closing the
                // file throws.
                consoleLock.Set();
            }
        }

        /// <summary>
        /// Writes directly to the console without checking the console switch or taking
        /// consoleLock. A null string prints as "null".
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
                System.Console.WriteLine(space.ToString() + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + szData);

            } catch
            {

            }
        }
        
        /// <summary>
        /// Prints the Guid in its default format. The buffer argument is not used.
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
        /// Prints each byte as two lowercase hex digits with no separators, so { 0x0A, 0xFF }
        /// prints "0aff". A null array throws inside the try block and is swallowed, leaving a
        /// partial line.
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
        /// Asks the native library whether NMP tracing is on and caches the answer, because the PD
        /// methods only read the cached flag. The version is logged only when tracing turns on.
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
                // This is recomputed because bNMPTrace may have just changed.
                bAnyNMPTrace = (bNMPTrace || bConsoleTrace || (MSTraceSwitch.Level != TraceLevel.Off));
                // The console gets a line showing the new native state every time this check runs.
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
        /// Same as CheckDB2Trace for the VSAI component. It does not affect bAnyNMPTrace, because
        /// that value covers NMP only.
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
        /// Same as CheckDB2Trace for the EF component. It does not affect bAnyNMPTrace either.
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
        /// Logs the provider assembly version and the runtime version as two data records. Each
        /// goes through PDData1, so it reaches the console and native sinks only where they are
        /// enabled for that ECFID's component.
        /// </summary>
        internal static void TraceVersion()
        {
            try
            {
                // Type 6 with size 0 lets PDFixUp translate the type and compute the string
                // length.
                PDData1(446824685, 10, 6, 0, "Version: " + Assembly.GetExecutingAssembly().GetName().Version);
                PDData1(446824685, 11, 6, 0, "Framework: " + Environment.Version);
            } catch
            {

            }
        }

        /// <summary>
        /// True when any NMP sink is active: the native trace, the console or the .NET switch.
        /// Callers can use it to skip building trace arguments.
        /// </summary>
        internal static bool IsTraceOn()
        {
            return bAnyNMPTrace;
        }

        /// <summary>
        /// NMP reports the combined flag. VSAI and EF report only their native switch. Any other
        /// component ID returns false.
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
        /// Forces native NMP tracing on without asking the native library. The version is logged
        /// only if no NMP sink was active before.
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
        /// NMP tracing stays reported as on while console tracing or the .NET switch is still
        /// active.
        /// </summary>
        internal static void SetDB2TraceOff()
        {
            bNMPTrace = false;
            bAnyNMPTrace = (bConsoleTrace || MSTraceSwitch.Level != TraceLevel.Off);
        }
    }  // DB2Trace class
}  // IBM.Data.DB2 namespace
