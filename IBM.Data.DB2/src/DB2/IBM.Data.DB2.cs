/*
 * Defines support types for the DB2 provider: a settings struct with field-by-field equality,
 * version constants, a per-thread registry that hands out commands on a lazily opened connection,
 * a UTF-16 code-page converter and a wrapper over two native validation calls. DB2Context maps
 * both native thread IDs and managed Thread objects to one shared DB2ContextInternal, so
 * SetupInternalContext must run on a thread before GetCommand. The Clear and Destroy methods then
 * release the tracked readers, the connection and the map entries. ConvertCp works on a Sqlocvcbx
 * control block, prepared by Initialize, that carries a leftover byte from one call to the next so
 * input split across buffers still converts whole code units. Each method that traces reads the
 * trace switch once on entry and skips tracing after process shutdown has begun.
 */
using System;
using System.Collections;
using System.Data.SqlTypes;
using System.Data.Common;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Reflection;
using System.EnterpriseServices;
using System.Transactions;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Runtime.InteropServices;
using System.Reflection.Emit;
using System.Net.Sockets;
using System.Threading;
using System.Runtime.ConstrainedExecution;
using IBM.Data.DB2Types;
using Microsoft.SqlServer.Server;
using System.Collections.Generic;

namespace IBM.Data.DB2
{
  /*****************************************************************
   * Connection Pooling Class
   *****************************************************************/

    public sealed partial class DB2ConnPool
    {
        #region Enumerations

        /// <summary>
        /// Numeric yes/no flag with explicit values 0 and 1, so it can be cast to or from an int.
        /// </summary>
        internal enum YesNoTypes
        {
            NO = 0,
            YES = 1,
        }
        #endregion
    }

    /// <summary>
    /// Holds a set of string filters and switches, with value equality over every field and IsNull
    /// meaning "Initialized is false".
    /// </summary>
    public struct InternalStruct6 : IComparable, IBM.Data.DB2Types.INullable
    {
        #region Fields

        public Boolean ExcludeSystemSchemas;
        public Boolean Initialized;
        public String Version;
        public String SchemaFilter;
        public String TableTypesFilter;
        public Boolean RefreshOnIDELoad;
        public Boolean DiscoverResultSets;
        public String TablesFilter;
        public String ViewsFilter;
        public String ProceduresFilter;
        public String FunctionsFilter;
        public String XMLSchemasFilter;
        public String WebServicesFilter;
        public String DbNameFilter;
        #endregion

        #region Public static members
        /// <summary>
        /// Gives a blank instance with Initialized false, SchemaFilter and DbNameFilter set to
        /// empty strings, and the other filters null; SetDefault later fills in the rest.
        /// </summary>
        public static InternalStruct6 GetNew()
        {
            return new InternalStruct6
            {
                Version = "1.0",
                Initialized = false,
                ExcludeSystemSchemas = false,
                RefreshOnIDELoad = false,
                DiscoverResultSets = false,
                SchemaFilter = "",
                TableTypesFilter = null,
                TablesFilter = null,
                ViewsFilter = null,
                ProceduresFilter = null,
                FunctionsFilter = null,
                XMLSchemasFilter = null,
                WebServicesFilter = null,
                DbNameFilter = ""
            };
        }
        /// <summary>
        /// Fills the table-type filter and sets the object filters to empty strings, turns on
        /// ExcludeSystemSchemas and marks the struct Initialized. Version, SchemaFilter,
        /// DbNameFilter, XMLSchemasFilter and WebServicesFilter are left as they were.
        /// </summary>
        internal void SetDefault()
        {
            TableTypesFilter = "T,H,S,U,N(LUW),T(iSeries),T,G,X,N(zOS)";
            TablesFilter = "";
            ViewsFilter = "";
            ProceduresFilter = "";
            FunctionsFilter = "";
            ExcludeSystemSchemas = true;
            Initialized = true;
        }
        /// <summary>
        /// Static two-argument overload; CompareTo, Equals(Object) and both operators all reach
        /// this method.
        /// </summary>
        public static bool Equals(InternalStruct6 x, InternalStruct6 y)
        {
            // traceOn is evaluated once so entry and exit tracing stay paired even if the trace
            // switch changes mid-call.
            bool traceOn = (!System.Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
            TRC_OTHERS otherTypes = default(TRC_OTHERS);
            if (traceOn)
                DB2Trace.PDEntry(TraceID.TRC_INTERNALSTRUCT6_EQUALS_ENTRY);
            // The Initialized check stands apart from the else-if chain, and the chain stops at
            // the first field that differs. String fields use value comparison, where null and ""
            // count as different: a GetNew instance has TablesFilter null, and after SetDefault it
            // is "", so the two are not equal.
            bool result = true;
            if (x.Initialized != y.Initialized)
                result = false;

            if (x.Version != y.Version)
                result = false;
            else if (x.ExcludeSystemSchemas != y.ExcludeSystemSchemas)
                result = false;
            else if (x.SchemaFilter != y.SchemaFilter)
                result = false;
            else if (x.TableTypesFilter != y.TableTypesFilter)
                result = false;
            else if (x.RefreshOnIDELoad != y.RefreshOnIDELoad)
                result = false;
            else if (x.DiscoverResultSets != y.DiscoverResultSets)
                result = false;
            else if (x.TablesFilter != y.TablesFilter)
                result = false;
            else if (x.ViewsFilter != y.ViewsFilter)
                result = false;
            else if (x.ProceduresFilter != y.ProceduresFilter)
                result = false;
            else if (x.FunctionsFilter != y.FunctionsFilter)
                result = false;
            else if (x.XMLSchemasFilter != y.XMLSchemasFilter)
                result = false;
            else if (x.WebServicesFilter != y.WebServicesFilter)
                result = false;
            else if (x.DbNameFilter != y.DbNameFilter)
                result = false;

            if (traceOn)
                DB2Trace.PDExit(TraceID.TRC_INTERNALSTRUCT6_EQUALS_ENTRY, otherTypes, result);
            return result;
        }


        /// <summary>
        /// Reports only equality: 0 when Equals holds and 1 otherwise, never a negative value.
        /// Unboxing throws when obj is null or is not an InternalStruct6.
        /// </summary>
        public int CompareTo(Object obj)
        {
            InternalStruct6 x = (InternalStruct6)obj;
            Int32 returnValue = 1;
            if (Equals(this, x))
            {
                returnValue = 0;
            }
            return returnValue;
        }
        /// <summary>
        /// Unboxes obj, so a null argument or an argument of another type throws instead of
        /// returning false.
        /// </summary>
        public override bool Equals(Object obj)
        {
            InternalStruct6 x = (InternalStruct6)obj;
            return this == x;
        }
        public static bool operator ==(InternalStruct6 x, InternalStruct6 y)
        {
            return Equals(x, y);
        }
        public static bool operator !=(InternalStruct6 x, InternalStruct6 y)
        {
            return !Equals(x, y);
        }
        /// <summary>
        /// Hashing is left to the base ValueType implementation rather than being built from the
        /// fields compared in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// returns true if struct is NULL or uninitialized, else false
        /// </summary>
        public bool IsNull
        {
            get { return !Initialized; }
        }

        /// <summary>
        /// Returns the string representation.
        /// </summary>   
        public override string ToString()
        {
            // Writes one field per line and shows null strings as <NULL>, so a null filter can be
            // told apart from an empty one.
            StringBuilder sb = new StringBuilder();
            sb.Append("InternalStruct6").Append("\n{\n");
            sb.Append("  Version = ").Append(Version).Append("\n");
            sb.Append("  Initialized = ").Append(Initialized).Append("\n");
            sb.Append("  ExcludeSystemSchemas = ").Append(ExcludeSystemSchemas).Append("\n");
            sb.Append("  RefreshOnIDELoad = ").Append(RefreshOnIDELoad).Append("\n");
            sb.Append("  DiscoverResultSets = ").Append(DiscoverResultSets).Append("\n");
            sb.Append("  SchemaFilter = ").Append(SchemaFilter == null ? "<NULL>" : SchemaFilter).Append("\n");
            sb.Append("  TableTypesFilter = ").Append(TableTypesFilter == null ? "<NULL>" : TableTypesFilter).Append("\n");
            sb.Append("  TablesFilter = ").Append(TablesFilter == null ? "<NULL>" : TablesFilter).Append("\n");
            sb.Append("  ViewsFilter = ").Append(ViewsFilter == null ? "<NULL>" : ViewsFilter).Append("\n");
            sb.Append("  ProceduresFilter = ").Append(ProceduresFilter == null ? "<NULL>" : ProceduresFilter).Append("\n");
            sb.Append("  FunctionsFilter = ").Append(FunctionsFilter == null ? "<NULL>" : FunctionsFilter).Append("\n");
            sb.Append("  XMLSchemasFilter = ").Append(XMLSchemasFilter == null ? "<NULL>" : XMLSchemasFilter).Append("\n");
            sb.Append("  WebServicesFilter = ").Append(WebServicesFilter == null ? "<NULL>" : WebServicesFilter).Append("\n");
            sb.Append("  DbNameFilter = ").Append(DbNameFilter == null ? "<NULL>" : DbNameFilter).Append("\n");
            sb.Append("}");
            return sb.ToString();
        }
        #endregion
    }

    /// <summary>
    /// Holds assembly and file version strings plus the numeric parts of the product level as
    /// compile-time constants.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public sealed class NMPConstants
    {
        #region Constants
        internal const string ASSEMBLY_VERSION10 = "9.0.0.0";
        internal const string ASSEMBLY_VERSION11 = "9.0.0.1";
        internal const string ASSEMBLY_VERSION20 = "9.0.0.2";
        internal const string ASSEMBLY_VERSION35 = "9.0.0.3";
        internal const string ASSEMBLY_VERSION40 = "9.7.4.4";
        internal const string EF_V60_ASSEMBLY_VERSION40 = "10.5.5.6";
        internal const string SPECF_ASSEMBLY_FILE_VERSION = "11.5.9000";
        internal const string SPECF_ASSEMBLY_FILE_VERSION10 = "11.5.9000.024999";
        public const string SPECF_ASSEMBLY_FILE_VERSION11 = "11.5.9000.124999";
        public const string SPECF_ASSEMBLY_FILE_VERSION20 = "11.5.9000.224999";
        public const string SPECF_ASSEMBLY_FILE_VERSION35 = "11.5.9000.324999";
        public const string SPECF_ASSEMBLY_FILE_VERSION40 = "11.5.9000.424999";
        internal const string SPECF_ASSEMBLY_VERSION10 = "11.5.9000.0";
        internal const string SPECF_ASSEMBLY_VERSION11 = "11.5.9000.1";
        internal const string SPECF_ASSEMBLY_VERSION20 = "11.5.9000.2";
        internal const string SPECF_ASSEMBLY_VERSION35 = "11.5.9000.3";
        internal const string SPECF_ASSEMBLY_VERSION40 = "11.5.9000.4";
        internal const string ASSEMBLY_BUILD_LEVEL = "special_90467";
        internal const int ASSEMBLY_BUILD_LEVEL_INT = 20260820;
        internal const int MODLEVEL = 9;
        internal const int FIXPACK_NUM = 0;
        internal const int MAJOR_VERSION = 11;
        internal const int MINOR_VERSION = 5;
        #endregion
    }

/*****************************************************************
 * DB2Context class
 * This class is created for the purpose of managing IDP instance
 * context. It stores unmanaged resources, specifically DBC objects. 
 * Since we can not rely on what RTE does (pthread destructor invocation,
 * TLS support, we have to manage it on our own.
 *****************************************************************/

    public sealed class DB2Context
    {
        // This is the placeholder for the DB2 CLI/XML objects
        internal sealed class DB2ContextInternal
        {
            #region Fields
            /// <summary>
            /// Created on the first GetCommand and kept after Clear, so later calls reopen this
            /// same object; only Close drops it.
            /// </summary>
            DB2Connection conn;
            DB2ConnPool poolhdl;
            /// <summary>
            /// Readers recorded by AddResult while trackReaders is true; created on the first add
            /// and set back to null by Clear.
            /// </summary>
            ArrayList drList = null;
            bool trackReaders = false;
            /// <summary>
            /// Tracks whether OpenNull has run on conn since the last Clear, so a command request
            /// opens the connection at most once.
            /// </summary>
            bool connIsOpen = false;
            #endregion

            #region Constructor/Destructor
            /// <summary>
            /// Writes process-wide static fields of DB2ConnPool, turning pooling and its timer off
            /// for every connection and not only this context, and then creates a pool handle.
            /// </summary>
            internal DB2ContextInternal()
            {
                bool traceOn = (!System.Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
                TRC_OTHERS otherTypes = default(TRC_OTHERS);
                if (traceOn)
                    DB2Trace.PDEntry(TraceID.TRC_DB2CONTEXTINTERNAL_CONSTRUCTOR);
                DB2ConnPool._bTimerNotNeeded = true;
                DB2ConnPool._bPooling = false;
                DB2ConnPool._bPoolingDisable = true;
                poolhdl = new DB2ConnPool();
                if (traceOn)
                    DB2Trace.PDExit(TraceID.TRC_DB2CONTEXTINTERNAL_CONSTRUCTOR, otherTypes);
            }
            #endregion

            #region Public Methods
            public Boolean TrackReaders
            {
                get { return trackReaders; }
                set { trackReaders = value; }
            }

            public DB2Command GetCommand()
            {
                bool traceOn = (!System.Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
                TRC_OTHERS otherTypes = default(TRC_OTHERS);
                if (traceOn)
                    DB2Trace.PDEntry(TraceID.TRC_DB2CONTEXTINTERNAL_GETCOMMAND);
                // Opens the connection lazily, on the first request or the first request after
                // Clear; later calls reuse the open connection.
                if (!connIsOpen)
                {
                    if (conn == null)
                    {
                        conn = new DB2Connection();

                        // An initialization failure recorded by the pool is thrown here, after the
                        // connection object already exists; conn is reset to null so the next
                        // call checks again instead of going straight to OpenNull.
                        if (null != DB2ConnPool._mInitException)
                        {
                            conn = null;
                            throw DB2ConnPool._mInitException;
                        }

                        // The DBC wrapper is initialized only when a new DB2Connection object is
                        // made, not each time an existing one is reopened.
                        conn._dbcWrapper.InitDBCWrapper();
                    }
                    // Passes this context to OpenNull, which ties the connection to this
                    // per-thread context.
                    conn.OpenNull(this);
                    connIsOpen = true;
                }
                DB2Command cmd = conn.CreateCommand();
                // Any command request clears the static flag that ForceGCOnExit sets, so
                // NeedGCOnExit then reports false until the next force.
                DB2Context._bGCOnExit = false;
                if (traceOn)
                    DB2Trace.PDExit(TraceID.TRC_DB2CONTEXTINTERNAL_GETCOMMAND, otherTypes);
                return cmd;
            }

            /// <summary>
            /// Does everything Clear does and also drops the connection object, so the next
            /// GetCommand builds and initializes a fresh one.
            /// </summary>
            public void Close()
            {
                bool traceOn = (!System.Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
                TRC_OTHERS otherTypes = default(TRC_OTHERS);
                if (traceOn)
                    DB2Trace.PDEntry(TraceID.TRC_DB2CONTEXTINTERNAL_CLOSE);
                Clear();
                if (null != conn)
                {
                    conn = null;
                }
                if (traceOn)
                    DB2Trace.PDExit(TraceID.TRC_DB2CONTEXTINTERNAL_CLOSE, otherTypes);
            }

            /// <summary>
            /// Closes each tracked reader with CloseSP before closing the connection, so readers
            /// are done before their connection goes away. connIsOpen is reset before conn.Close,
            /// so the flag is already false if Close throws.
            /// </summary>
            public void Clear()
            {
                bool traceOn = (!System.Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
                TRC_OTHERS otherTypes = default(TRC_OTHERS);
                if (traceOn)
                    DB2Trace.PDEntry(TraceID.TRC_DB2CONTEXTINTERNAL_CLEAR);
                if (null != drList)
                {
                    IEnumerator en = drList.GetEnumerator();
                    en.Reset();
                    while (en.MoveNext())
                    {
                        ((DB2DataReader)en.Current).CloseSP();
                    }
                    drList.Clear();
                    drList = null;
                }
                if (connIsOpen)
                {
                    connIsOpen = false;
                    conn.Close();
                }
                if (traceOn)
                    DB2Trace.PDExit(TraceID.TRC_DB2CONTEXTINTERNAL_CLEAR, otherTypes);
            }

            /// <summary>
            /// Records a reader only when tracking is on; otherwise the call has no effect and
            /// Clear will not close that reader.
            /// </summary>
            public void AddResult(DB2DataReader dr)
            {
                bool traceOn = (!System.Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
                TRC_OTHERS otherTypes = default(TRC_OTHERS);
                if (traceOn)
                    DB2Trace.PDEntry(TraceID.TRC_DB2CONTEXTINTERNAL_ADDRESULT);
                if (trackReaders)
                {
                    if (null == drList)
                    {
                        drList = new ArrayList();
                    }
                    drList.Add(dr);
                }
                if (traceOn)
                    DB2Trace.PDExit(TraceID.TRC_DB2CONTEXTINTERNAL_ADDRESULT, otherTypes);
            }

            /// <summary>
            /// Untracks a reader; when no list exists or the reader is not in it, nothing changes.
            /// </summary>
            public void DelResult(DB2DataReader dr)
            {
                bool traceOn = (!System.Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
                TRC_OTHERS otherTypes = default(TRC_OTHERS);
                if (traceOn)
                    DB2Trace.PDEntry(TraceID.TRC_DB2CONTEXTINTERNAL_DELRESULT);
                if (null != drList)
                {
                    drList.Remove(dr);
                }
                if (traceOn)
                    DB2Trace.PDExit(TraceID.TRC_DB2CONTEXTINTERNAL_DELRESULT, otherTypes);
            }
            #endregion
        }

        #region Static fields
        /// <summary>
        /// Keyed by native thread ID; holds the owning entry for each context and outlives
        /// managed-thread bindings.
        /// </summary>
        private static Dictionary<IntPtr, DB2ContextInternal> hashNativeContext;
        /// <summary>
        /// Keyed by managed Thread; points at the same DB2ContextInternal objects as
        /// hashNativeContext and is what GetCommand looks up.
        /// </summary>
        private static Dictionary<Thread, DB2ContextInternal> hashManagedContext;

        /// <summary>
        /// Set by ForceGCOnExit, read by NeedGCOnExit and cleared by DB2ContextInternal.GetCommand.
        /// </summary>
        private static bool _bGCOnExit;
        #endregion

        #region Constructor
        // This static constructor is triggered exactly ONCE, before any other op performed against this class OR its derivatives

        static DB2Context()
        {
            _bGCOnExit = false;
            hashNativeContext = new Dictionary<IntPtr, DB2ContextInternal>();
            hashManagedContext = new Dictionary<Thread, DB2ContextInternal>();
        }
        #endregion

        #region Static methods
        /// <summary>
        /// Reuses the context already stored for this native thread ID or creates one, then binds
        /// the calling managed thread to it. The two locks are taken one after the other, never
        /// nested. The trackReaders value overwrites any earlier setting on a reused context.
        /// </summary>
        public static void SetupInternalContext(IntPtr nativeThreadID, bool trackReaders)
        {
            bool traceOn = (!System.Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
            TRC_OTHERS otherTypes = default(TRC_OTHERS);
            if (traceOn)
                DB2Trace.PDEntry(TraceID.TRC_DB2CONTEXT_SETUPINTERNALCONTEXT, nativeThreadID, trackReaders);
            DB2ContextInternal ic = null;
            lock (((System.Collections.ICollection)hashNativeContext).SyncRoot)
            {
                if (hashNativeContext.ContainsKey(nativeThreadID))
                {
                    ic = hashNativeContext[nativeThreadID];
                }
                if (null == ic)
                {
                    ic = new DB2ContextInternal();
                    hashNativeContext[nativeThreadID] = ic;
                }
            }
            lock (((System.Collections.ICollection)hashManagedContext).SyncRoot)
            {
                hashManagedContext[Thread.CurrentThread] = ic;
            }
            ic.TrackReaders = trackReaders;
            if (traceOn)
                DB2Trace.PDExit(TraceID.TRC_DB2CONTEXT_SETUPINTERNALCONTEXT, otherTypes);
        }

        public static bool NeedGCOnExit()
        {
            bool traceOn = (!System.Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
            TRC_OTHERS otherTypes = default(TRC_OTHERS);
            if (traceOn)
                DB2Trace.PDEntry(TraceID.TRC_DB2CONTEXT_NEEDGCONEXIT);
            if (traceOn)
                DB2Trace.PDExit(TraceID.TRC_DB2CONTEXT_NEEDGCONEXIT, otherTypes, _bGCOnExit);
            return _bGCOnExit;
        }

        public static void ForceGCOnExit()
        {
            bool traceOn = (!System.Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
            TRC_OTHERS otherTypes = default(TRC_OTHERS);
            if (traceOn)
                DB2Trace.PDEntry(TraceID.TRC_DB2CONTEXT_FORCEGCONEXIT);
            _bGCOnExit = true;
            if (traceOn)
                DB2Trace.PDExit(TraceID.TRC_DB2CONTEXT_FORCEGCONEXIT, otherTypes);
        }

        /// <summary>
        /// Unbinds only the calling managed thread. The context is cleared only if it is not
        /// tracking readers, so tracked readers and the connection stay alive for the native entry
        /// to release later.
        /// </summary>
        public static void ClearManagedInternalContext()
        {
            bool traceOn = (!System.Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
            TRC_OTHERS otherTypes = default(TRC_OTHERS);
            if (traceOn)
                DB2Trace.PDEntry(TraceID.TRC_DB2CONTEXT_CLEARMANAGEDINTERNALCONTEXT);
            DB2ContextInternal ic;
            lock (((System.Collections.ICollection)hashManagedContext).SyncRoot)
            {
                if (hashManagedContext.ContainsKey(Thread.CurrentThread))
                {
                    ic = (DB2ContextInternal)hashManagedContext[Thread.CurrentThread];
                    if (!ic.TrackReaders)
                    {
                        ic.Clear();
                    }
                    hashManagedContext.Remove(Thread.CurrentThread);
                    ic = null;
                }
            }
            if (traceOn)
                DB2Trace.PDExit(TraceID.TRC_DB2CONTEXT_CLEARMANAGEDINTERNALCONTEXT, otherTypes);
        }

        /// <summary>
        /// Closes readers and the connection but keeps the native map entry and the conn object, so
        /// a later Setup on this ID reuses the same context. An unknown ID does nothing.
        /// </summary>
        public static void ClearNativeInternalContext(IntPtr nativeThreadID)
        {
            bool traceOn = (!System.Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
            TRC_OTHERS otherTypes = default(TRC_OTHERS);
            if (traceOn)
                DB2Trace.PDEntry(TraceID.TRC_DB2CONTEXT_CLEARNATIVEINTERNALCONTEXT);
            DB2ContextInternal ic;
            lock (((System.Collections.ICollection)hashNativeContext).SyncRoot)
            {
                if (hashNativeContext.ContainsKey(nativeThreadID))
                {
                    ic = (DB2ContextInternal)hashNativeContext[nativeThreadID];
                    ic.Clear();
                    ic.TrackReaders = false;
                }
            }
            if (traceOn)
                DB2Trace.PDExit(TraceID.TRC_DB2CONTEXT_CLEARNATIVEINTERNALCONTEXT, otherTypes);
        }

        /// <summary>
        /// Closes and drops the connection, then removes the native entry. Managed-thread bindings
        /// that still point to this context are not touched here.
        /// </summary>
        public static void DestroyInternalContext(IntPtr nativeThreadID)
        {
            bool traceOn = (!System.Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
            TRC_OTHERS otherTypes = default(TRC_OTHERS);
            if (traceOn)
                DB2Trace.PDEntry(TraceID.TRC_DB2CONTEXT_DESTROYINTERNALCONTEXT, nativeThreadID);
            DB2ContextInternal ic;
            lock (((System.Collections.ICollection)hashNativeContext).SyncRoot)
            {
                if (hashNativeContext.ContainsKey(nativeThreadID))
                {
                    ic = (DB2ContextInternal)hashNativeContext[nativeThreadID];
                    ic.Close();
                    ic.TrackReaders = false;
                    // remove this internal context from the hashtable
                    hashNativeContext.Remove(nativeThreadID);
                    ic = null;
                }
            }
            if (traceOn)
                DB2Trace.PDExit(TraceID.TRC_DB2CONTEXT_DESTROYINTERNALCONTEXT, otherTypes);
        }
        /// <summary>
        /// Reads the managed map under its lock and throws KeyNotFoundException if
        /// SetupInternalContext was not called on this thread.
        /// </summary>
        public static DB2Command GetCommand()
        {
            bool traceOn = (!System.Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
            TRC_OTHERS otherTypes = default(TRC_OTHERS);
            if (traceOn)
                DB2Trace.PDEntry(TraceID.TRC_DB2CONTEXT_GETCOMMAND);
            DB2ContextInternal ic;
            lock (((System.Collections.ICollection)hashManagedContext).SyncRoot)
            {
                // The lookup runs under the lock, but ic.GetCommand below runs outside it.
                ic = hashManagedContext[Thread.CurrentThread];
            }
            DB2Command cmd = ic.GetCommand();
            if (traceOn)
                DB2Trace.PDExit(TraceID.TRC_DB2CONTEXT_GETCOMMAND, otherTypes);
            return cmd;
        }
        #endregion

    }
    /*****************************************************************
     * Sqlocvcbx class
     * This is a copy of _Sqlocvcbx in sqlocci.h located at BTE.  
     *****************************************************************/
    [System.Security.SecuritySafeCritical]
    struct Sqlocvcbx
    {
        /// <summary>
        /// dng_str0 to dng_str7 hold input bytes kept between calls, with their count in
        /// dng_str_len; the UTF-16 swap path in ConvertCp uses only dng_str0 to keep one odd
        /// trailing byte.
        /// </summary>
        internal byte dng_str0;
        internal byte dng_str1;
        internal byte dng_str2;
        internal byte dng_str3;
        internal byte dng_str4;
        internal byte dng_str5;
        internal byte dng_str6;
        internal byte dng_str7;
        /// <summary>
        /// Passed by pointer to sqlocpcv, so the field order and types make up the layout the
        /// native side reads.
        /// </summary>
        internal unsafe byte* data_out;       /* Pptr to output location          */
        internal uint out_len;      /* Number of output bytes left      */
        internal ushort dng_str_len;
        internal ushort out_len_needed; /* Number of buffer bytes needed    */
        internal byte bEBCDICisDBCS;
        internal byte bOutputIncludeBOM;
        internal byte bNoMoreInput;
        internal byte bPreserveSurrogate;
        internal byte bTraceData;
        internal byte bConvertLastChar;
        internal short sInputEndian;
        internal ulong  flags;

        /// <summary>
        /// Leaves data_out and out_len unset; ConvertCp sets them just before the native call.
        /// </summary>
        internal unsafe static void Initialize(Sqlocvcbx* pConvCB)
        {
            (*pConvCB).bEBCDICisDBCS = 0;
            (*pConvCB).dng_str_len = 0;
            (*pConvCB).bOutputIncludeBOM = 0;
            (*pConvCB).bNoMoreInput = 1; //  default as 1,to treat each input incomplete as ill formed byte-oriented input
            (*pConvCB).bPreserveSurrogate = 1;
            (*pConvCB).bTraceData = 1;
            (*pConvCB).bConvertLastChar = 0; //DONT_CONVERT_LAST_CHAR;
            (*pConvCB).sInputEndian = -1;
            (*pConvCB).flags = 0x01; // by default, we partially enable the function to detect UC with 1 surrogate only
        }
    }
    /*****************************************************************
     * DB2ConvUtil class
     * Provides the API to do conversion of char <--> UTF16.  
     *****************************************************************/

    internal class DB2ConvUtil
    {
        /// <summary>
        /// Code page numbers tested by ConvertCp to choose the in-place byte-swap path over the
        /// native converter.
        /// </summary>
        internal const uint SQL_CP_UTF16BE = 1200;
        internal const uint SQL_CP_13488 = 13488;
        internal const uint SQL_CP_UTF16LE = 1202;
        internal const uint SQL_CP_1208 = 1208;
        const uint SQLO_CDRA = 0;

        internal DB2ConvUtil()
        {
        }

        /// <summary>
        /// Swaps each byte pair; an odd iSourceLen would read and write one byte past the end, so
        /// callers pass an even count.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal unsafe static void CopyAndSwap2(byte* pSource, int iSourceLen, byte* pTarget)
        {
            for (int i = 0; i < iSourceLen; i += 2)
            {
                pTarget[i] = pSource[i + 1];
                pTarget[i + 1] = pSource[i];
            }
        }

        /// <summary>
        /// Converts iSourceBytes from one code page to another. The count of bytes consumed goes to
        /// piSourceBytesProcessed and the count written to piTargetBytesReturned, and the return
        /// value is 0 or a native status code. State left in pConvCB carries over into the next
        /// call on the same stream.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal unsafe static int ConvertCp(byte* pSource, byte* pTarget,
            int iSourceBytes, int iTargetSize,
            int* piSourceBytesProcessed, int* piTargetBytesReturned,
            uint uiSourceCodePage, uint uiTargetCodePage, Sqlocvcbx* pConvCB)
        {
            int RC = 0; // Assume success.

            // Big-endian UTF-16 or 13488 into little-endian UTF-16 only needs each byte pair
            // swapped, so it skips the native converter.
            if (((uiSourceCodePage == SQL_CP_UTF16BE) || (uiSourceCodePage == SQL_CP_13488))
                && (uiTargetCodePage == SQL_CP_UTF16LE))
            {
                // Fast path: even input and no byte pending. Example: 10 source bytes into a
                // 7-byte target; 7 is odd, so 6 bytes are swapped, both counts are 6 and the
                // buffer-overflow code is returned.
                if (((iSourceBytes & 1) != 1) && (pConvCB->dng_str_len == 0))
                {
                    if (iSourceBytes > iTargetSize)
                    {
                        if ((iTargetSize & 1) == 1)
                            iSourceBytes = iTargetSize - 1;
                        else
                            iSourceBytes = iTargetSize;

                        RC = -2029059908;   //-2029059908==SQLO_BUFF_OVERFLOW 
                    }

                    CopyAndSwap2(pSource, iSourceBytes, pTarget);

                    *piSourceBytesProcessed = iSourceBytes;
                    *piTargetBytesReturned = iSourceBytes;
                }
                else
                {
                    int iBytesToConvert = iSourceBytes;

                    *piSourceBytesProcessed = 0;
                    *piTargetBytesReturned = 0;

                    // Completes the unit held back by the previous call: the saved byte is the
                    // high byte, so it lands at pTarget[1] and the first new byte at pTarget[0].
                    // Example: 1 byte saved and 3 new bytes give 2 output bytes here with 1 source
                    // byte consumed, and the next 2 bytes are swapped below, for totals of 3
                    // consumed and 4 written.
                    if (pConvCB->dng_str_len > 0 && iTargetSize > 1)
                    {
                        pTarget[1] = pConvCB->dng_str0;
                        pConvCB->dng_str_len = 0;
                        pTarget[0] = pSource[0];
                        pTarget += 2;
                        pSource += 1;
                        iTargetSize -= 2;
                        iSourceBytes -= 1;
                        *piTargetBytesReturned += 2;
                        *piSourceBytesProcessed += 1;
                    }

                    iBytesToConvert = iSourceBytes;

                    if (iBytesToConvert > iTargetSize)
                    {
                        iBytesToConvert = iTargetSize;
                        RC = -2029059908;   //-2029059908==SQLO_BUFF_OVERFLOW 
                    }

                    // Only whole 2-byte units are swapped; an odd last byte is either saved below
                    // or left for the caller when the output was short.
                    if ((iBytesToConvert & 1) == 1)
                        iBytesToConvert -= 1;

                    CopyAndSwap2(pSource, iBytesToConvert, pTarget);

                    // On overflow only the swapped bytes count as consumed, so the caller
                    // resubmits the rest. Without overflow an odd last byte is stored in dng_str0
                    // yet still counted as consumed. Example: 7 bytes into a 10-byte target swap
                    // 6, save byte 6, report 7 consumed and 6 written.
                    if ((iBytesToConvert == iSourceBytes) || (RC != 0)) // RC!=0 means its buffer overflow, we dont need to store anything in this case
                    {
                        if (RC == -2029059908)
                            *piSourceBytesProcessed += iBytesToConvert;
                        else
                            *piSourceBytesProcessed += iSourceBytes;
                    }
                    else
                    {
                        pConvCB->dng_str0 = pSource[iSourceBytes - 1];
                        pConvCB->dng_str_len = 1;
                        *piSourceBytesProcessed += iSourceBytes;
                    }

                    *piTargetBytesReturned += iBytesToConvert;
                }
            }
            else
            {
                byte* pSrc;           /* Source pointer                   */
                uint diagnostic = 0;                   /* Backtracking diagnostic from
                                              * sqlocpcv                         */

                pSrc = pSource;                        /* Setup for CCSID conversion       */
                // The native routine writes through data_out and advances it, so data_out minus
                // pTarget gives the bytes written.
                pConvCB->data_out = pTarget;        /* Output buffer(set in SQLTBase.cxx)*/
                pConvCB->out_len = (uint)iTargetSize;          /* Output buffer length             */

                RC = (int)UnsafeNativeMethods.DB2Sys.sqlocpcv(&pSrc,           /* Source, Target pointers          */
                        (uint)iSourceBytes,
                        (uint)uiSourceCodePage,                /* Source, Target CCSIDs            */
                        (uint)uiTargetCodePage,
                        SQLO_CDRA,
                        pConvCB,
                        &diagnostic);                /* Conversion CB pointer, diagn.    */

                // For these three codes the whole input counts as consumed; any other code reports
                // only how far sqlocpcv advanced pSrc, so the caller can resume from that byte.
                if ((RC == 0) || (RC == -2029059904) || (RC == -2029059894))
                { // SQLO_OK, SQLO_BUFF_UNDERFLOW, SQLO_ILL_FORMED_BYTE_SQUENCE
                    *piSourceBytesProcessed = iSourceBytes;
                }
                else
                {
                    *piSourceBytesProcessed = (int)(pSrc - pSource);
                }
                *piTargetBytesReturned = (int)(pConvCB->data_out - pTarget);
            }

            return RC;
        }

        /// <summary>
        /// Code page numbers checked for membership only; the comment below notes the order is not
        /// sorted.
        /// </summary>
        internal static ushort[] EBCDIC_CP = {
        0037, 0273, 0274, 0277, 0278, 0280, 0284, 0285, 0290, 0297, 0300, 0420, 0423, 0424, 0425, 0500, 0803, 0833, 0834, 0835, 0836, 0837, 0838, 0870, 0871, 0875, 0924, 0930,
        0933, 0935, 0937, 0939, 1025, 1026, 1027, 1047, 1112, 1122, 1123, 1130, 1137, 1140, 1141, 1142, 1143, 1144, 1145, 1146, 1147,
        1148, 1149, 1153, 1154, 1155, 1156, 1157, 1158, 1159, 1160, 1164, 1364, 1371, 1388, 1390, 1399, 4369, 4396, 4899, 4930,
        4933, 4971, 5026, 5035, 5123, 8482, 8616, 9027, 12708, 12712, 13121, 13124, 16804, 16684, 28709, 62211, 62224, 62229, 62233,
        62234, 62235, 62240, 62245, 62250, 62251
        };
        // Use this method instead of search or other logic as this table is not sorted
        internal static List<ushort> isEBCDICcp =new List<ushort>(EBCDIC_CP);
    }

    /*****************************************************************
     * DB2CscValidateEIInfo class
     * For return BeginValidateInfo and EndValidateInfo in CSC
     *****************************************************************/
    internal class DB2CscValidateEIInfo
    {
        internal DB2Connection conn = null;
        internal string dbName = null;
        internal string server = null;
        internal string port = null;
        internal Boolean bValidateEIForTestconn = false;
        internal Boolean bDoConnect = false;

        /// <summary>
        /// Holds the connection whose DBC handle EndValidateInfo passes to the native call;
        /// BeginValidateInfo uses the shared environment handle instead.
        /// </summary>
        internal DB2CscValidateEIInfo(DB2Connection _conn)
        {
            conn = _conn;
        }

        [System.Security.SecuritySafeCritical]
        internal String BeginValidateInfo()
        {
            String result;
            // The native side writes a null-terminated ANSI string into this 2048-byte buffer,
            // which PtrToStringAnsi then reads back.
            CNativeBuffer outputBuffer = new CNativeBuffer(2048);
            DB232.RETCODE rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.CSCBeginValidateInfoADONET(DB2ConnPool._hEnv,
                                                                            outputBuffer.Ptr,
                                                                            outputBuffer.Length);
            result = Marshal.PtrToStringAnsi(outputBuffer.Ptr);
            return result;

        }

        [System.Security.SecuritySafeCritical]
        internal String EndValidateInfo(Boolean connectStatus)
        {
            String result;
            CNativeBuffer outputBuffer = new CNativeBuffer(2048);
            // bDoConnect is passed as 1 or 0, and connectStatus as 0 for success or -1 for
            // failure.
            DB232.RETCODE rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.CSCEndValidateInfoADONET(conn._dbcWrapper._dbc,
                                                                          (bDoConnect ? (short)1 : (short)0),
                                                                          (connectStatus ? (short)0 : (short)(-1)),
                                                                          outputBuffer.Ptr,
                                                                          outputBuffer.Length);
            result = Marshal.PtrToStringAnsi(outputBuffer.Ptr);
            return result;
        }
    }
}
