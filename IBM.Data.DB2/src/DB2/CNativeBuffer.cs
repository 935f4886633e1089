using System;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{
    /// <summary>
    /// A block of unmanaged memory that native driver calls read from or write into. The block is
    /// zeroed when allocated and freed by Dispose, or by the finalizer when a caller drops the
    /// buffer without disposing it.
    /// </summary>
    internal sealed class CNativeBuffer : IDisposable
    {
        private IntPtr _ptr;

        /// <summary>
        /// Start of the block, kept equal to Ptr by this class; DB232.GetDiagField sets it from
        /// Ptr again before it clears _bufferlen bytes there.
        /// </summary>
        internal IntPtr _buffer;

        /// <summary>
        /// Size of the block in bytes (Length).
        /// </summary>
        internal int _bufferlen;

        internal CNativeBuffer(int initialSize)
        {
            bool trace = !ADP.IsShutdown() && DB2Trace.IsTraceOn();
            if (trace) DB2Trace.PDEntry1(446824696u, 13u, 0, initialSize);
            if (initialSize < 0)
            {
                throw ADP.ArgumentOutOfRange("initialSize");
            }
            _ptr = Marshal.AllocHGlobal(initialSize);
            _buffer = _ptr;
            _bufferlen = initialSize;
            SafeNativeMethods.ZeroMemory(_ptr, _bufferlen);
            if (trace) DB2Trace.PDExit1(446824696u, 0, 0, 1u, 0, _ptr);
        }

        ~CNativeBuffer()
        {
            Free();
        }

        /// <summary>
        /// Start of the block; IntPtr.Zero after Dispose. EnsureAlloc may move the block.
        /// </summary>
        internal IntPtr Ptr
        {
            get { return _ptr; }
        }

        /// <summary>
        /// Size of the block in bytes.
        /// </summary>
        internal int Length
        {
            get { return _bufferlen; }
        }

        /// <summary>
        /// Grows the block to at least size bytes, keeping its content; a block that is already
        /// large enough stays where it is.
        /// </summary>
        internal void EnsureAlloc(int size)
        {
            bool trace = !ADP.IsShutdown() && DB2Trace.IsTraceOn();
            if (trace) DB2Trace.PDEntry2(446824695u, 13u, 0, _bufferlen, 13u, 0, size);
            if (size > _bufferlen)
            {
                _ptr = (IntPtr.Zero == _ptr) ? Marshal.AllocHGlobal(size) : Marshal.ReAllocHGlobal(_ptr, new IntPtr(size));
                _buffer = _ptr;
                SafeNativeMethods.ZeroMemory(ADP.IntPtrOffset(_ptr, _bufferlen), size - _bufferlen);
                _bufferlen = size;
            }
            if (trace) DB2Trace.PDExit1(446824695u, 0, 0, 1u, 0, _ptr);
        }

        public void Dispose()
        {
            bool trace = !ADP.IsShutdown() && DB2Trace.IsTraceOn();
            if (trace) DB2Trace.PDEntry1(446824698u, 1u, 0, _ptr);
            Free();
            GC.SuppressFinalize(this);
            if (trace) DB2Trace.PDExit(446824698u, 0, 0);
        }

        private void Free()
        {
            IntPtr ptr = _ptr;
            _ptr = IntPtr.Zero;
            _buffer = IntPtr.Zero;
            _bufferlen = 0;
            if (IntPtr.Zero != ptr)
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// Reads the start of the block as a value of the given C type. For WCHAR and BINARY
        /// cb is the length in bytes, cut to the block's size; SQL_NTS reads a string up to its
        /// terminating zero.
        /// </summary>
        internal object MarshalToManaged(DB232.SQL_C sqlctype, int cb)
        {
            switch (sqlctype)
            {
                case DB232.SQL_C.WCHAR:
                    if (DB232.SQL_NTS == cb)
                    {
                        return Marshal.PtrToStringUni(_ptr);
                    }
                    return Marshal.PtrToStringUni(_ptr, ByteCount(cb) / 2);
                case DB232.SQL_C.BINARY:
                    byte[] bytes = new byte[ByteCount(cb)];
                    Marshal.Copy(_ptr, bytes, 0, bytes.Length);
                    return bytes;
                case DB232.SQL_C.SLONG:
                    CheckSize(4);
                    return Marshal.ReadInt32(_ptr);
                default:
                    throw ODC.UnknownSQLCType(sqlctype);
            }
        }

        /// <summary>
        /// Writes value at the start of the block as the given C type. For WCHAR and BINARY
        /// cb bytes of the value are written, or all of it when cb is 0 or SQL_NTS; strings get a
        /// terminating zero. The block grows when the value does not fit.
        /// </summary>
        internal void MarshalToNative(object value, DB232.SQL_C sqlctype, int cb)
        {
            switch (sqlctype)
            {
                case DB232.SQL_C.WCHAR:
                {
                    char[] chars = ((string)value).ToCharArray();
                    int count = (cb > 0) ? Math.Min(cb / 2, chars.Length) : chars.Length;
                    EnsureAlloc(2 * count + 2);
                    Marshal.Copy(chars, 0, _ptr, count);
                    Marshal.WriteInt16(_ptr, 2 * count, 0);
                    break;
                }
                case DB232.SQL_C.BINARY:
                {
                    byte[] bytes = (byte[])value;
                    int count = (cb > 0) ? Math.Min(cb, bytes.Length) : bytes.Length;
                    EnsureAlloc(count);
                    Marshal.Copy(bytes, 0, _ptr, count);
                    break;
                }
                case DB232.SQL_C.SLONG:
                    EnsureAlloc(4);
                    Marshal.WriteInt32(_ptr, Convert.ToInt32(value));
                    break;
                default:
                    throw ODC.UnknownSQLCType(sqlctype);
            }
        }

        // A byte count for reading: negative counts read nothing, and reads stop at the block's
        // end.
        private int ByteCount(int cb)
        {
            return Math.Min(Math.Max(cb, 0), _bufferlen);
        }

        private void CheckSize(int size)
        {
            if (_bufferlen < size)
            {
                throw ADP.ArgumentOutOfRange("sqlctype");
            }
        }
    }
}
