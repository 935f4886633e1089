using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace IBM.Data.DB2
{
    /// <summary>
    /// Traces the member that creates it, for use in a using block. A Public or ProviderInternal
    /// scope writes the entry of the calling member (an API or an internal-function ecfid) with the
    /// given values as its arguments, and its Dispose writes the exit. A scope opened by the same
    /// member inside its own open scope writes the values as a data record instead. An End scope
    /// writes the exit of the innermost open scope with the given values as its result, and that
    /// scope's Dispose then writes nothing more. Nothing is traced while tracing is off.
    /// </summary>
    internal sealed class DB2TraceAPIScope : IDisposable
    {
        /// <summary>
        /// The innermost scope on this thread that wrote an entry and is not yet disposed.
        /// </summary>
        [ThreadStatic]
        private static DB2TraceAPIScope t_open;

        private DB2TraceAPIScope m_outer;
        private uint m_ecfid;
        private bool m_opened;
        private bool m_exited;

        /// <summary>
        /// TraceID entries of the members that trace through this class, by the calling method's
        /// type, name and parameter types. A caller missing here traces as entry 0,
        /// "UnknownFunction".
        /// </summary>
        private static readonly Dictionary<string, int> s_functionIds = new Dictionary<string, int>
        {
            { "DB2Clob..ctor(DB2CharacterStream,Boolean)", TraceID.SQLT_NMP_DB2Clob_DB2Clob_DB2CharacterStream },
            { "DB2Clob..ctor(String)", TraceID.SQLT_NMP_DB2Clob_DB2Clob_String },
            { "DB2Clob..ctor(String,Boolean)", TraceID.SQLT_NMP_DB2Clob_DB2Clob_String2 },
            { "DB2Clob..ctor(DB2String)", TraceID.SQLT_NMP_DB2Clob_DB2Clob_DB2String },
            { "DB2Clob..ctor()", TraceID.SQLT_NMP_DB2Clob_DB2Clob_Null },
            { "DB2Clob.get_IsNull()", TraceID.SQLT_NMP_DB2Clob_IsNull_get },
            { "DB2Clob.get_CacheData()", TraceID.SQLT_NMP_DB2Clob_CacheData_get },
            { "DB2Clob.ToString()", TraceID.SQLT_NMP_DB2Clob_ToString },
            { "DB2Clob.get_Value()", TraceID.SQLT_NMP_DB2Clob_Value },
            { "DB2Clob.GetChars(Int64,Char[],Int32,Int32)", TraceID.SQLT_NMP_DB2Clob_GetChars },
            { "DB2Binary..ctor(Byte[])", TraceID.SQLT_NMP_DB2Binary_DB2Binary },
            { "DB2Binary.get_Value()", TraceID.SQLT_NMP_DB2Binary_Value_get },
            { "DB2Binary.get_IsNull()", TraceID.SQLT_NMP_DB2Binary_IsNull_get },
            { "DB2Binary.op_Explicit(DB2Binary)", TraceID.SQLT_NMP_DB2Binary_OperatorToByte },
            { "DB2Binary.op_Implicit(Byte[])", TraceID.SQLT_NMP_DB2Binary_OperatorFromByte },
            { "DB2Binary.ToString()", TraceID.SQLT_NMP_DB2Binary_ToString },
        };

        /// <summary>
        /// Not inlined, so frame 1 of the stack is always the member that creates the scope.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DB2TraceAPIScope(DB2TraceAPIType type, params object[] values)
        {
            if (Environment.HasShutdownStarted || !DB2Trace.IsTraceOn())
            {
                return;
            }
            DB2TraceAPIScope open = t_open;
            if (type == DB2TraceAPIType.End)
            {
                if (open != null && !open.m_exited)
                {
                    open.m_exited = true;
                    DB2Trace.PDExit(open.m_ecfid, values);
                }
                return;
            }
            uint ecfid = (uint)(type == DB2TraceAPIType.Public ? DB2Trace.cNMP_API_ECFID : DB2Trace.cNMP_FNC_ECFID)
                + FunctionId(new StackFrame(1, false).GetMethod());
            if (open != null && open.m_ecfid == ecfid)
            {
                DB2Trace.PDData(ecfid, values);
                return;
            }
            m_ecfid = ecfid;
            m_outer = open;
            m_opened = true;
            t_open = this;
            DB2Trace.PDEntry(ecfid, values);
        }

        public void Dispose()
        {
            if (!m_opened)
            {
                return;
            }
            m_opened = false;
            t_open = m_outer;
            if (!m_exited)
            {
                m_exited = true;
                DB2Trace.PDExit(m_ecfid, 0, 0);
            }
        }

        private static uint FunctionId(MethodBase method)
        {
            if (method == null || method.DeclaringType == null)
            {
                return 0;
            }
            StringBuilder key = new StringBuilder(method.DeclaringType.Name);
            key.Append('.').Append(method.Name).Append('(');
            ParameterInfo[] parameters = method.GetParameters();
            for (int i = 0; i < parameters.Length; i++)
            {
                if (i > 0)
                {
                    key.Append(',');
                }
                key.Append(parameters[i].ParameterType.Name);
            }
            key.Append(')');
            int id;
            return s_functionIds.TryGetValue(key.ToString(), out id) ? (uint)id : 0u;
        }
    }
}
