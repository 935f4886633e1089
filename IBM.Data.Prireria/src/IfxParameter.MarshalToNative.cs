/*
 * Puts an IfxParameter's value into its native parameter buffer in the layout of the bound C type,
 * or sets it aside to be sent at execution with SQLPutData. MarshalToNative chooses the path:
 * MarshalToNativeForArrayInput for arrays, SetDataAtExec for values to be streamed, and
 * MarshalValueToNative for everything else. The array and copy paths share one pipeline:
 * ToNativeForm converts the value, NativeLength measures it, the buffer is sized, and
 * WriteNativeForm writes the bytes. StreamData later sends the set-aside values in chunks through
 * PutData. The paths read the value, array length, byte length and PutData settings from instance
 * state, and the array path also writes into the parent command's per-row table.
 */
namespace IBM.Data.Prireria
{
   using System;
   using System.Data;
   using System.Globalization;
   using System.IO;
   using System.Runtime.InteropServices;
   using System.Text;
   using System.Xml;

    /// <summary>
    /// The input half of the parameter binding: the value is written into the parameter's native
    /// buffer in the layout of its C type (the mirror of MarshalToManaged; see the contract at the
    /// top of stubs/db2app/db2app.h), or left to be streamed at execution.
    /// </summary>
    public sealed partial class IfxParameter
    {
        /// <summary>
        /// Assigned as a parameter value, leaves the column as if it were not named in the
        /// statement (needs IfxCommand.EnableExtendedIndicators).
        /// </summary>
        public static readonly IfxParameter Unassigned = new IfxParameter(true);

        /// <summary>
        /// Only the private constructor and the IsUnassigned setter write this flag; the static
        /// Unassigned instance is created with it set to true.
        /// </summary>
        private bool m_bUseUnassigned = false;

        /// <summary>
        /// Used only to build the Unassigned sentinel; it leaves all other state at its defaults.
        /// </summary>
        private IfxParameter(bool useUnassigned)
        {
            m_bUseUnassigned = useUnassigned;
        }

        /// <summary>
        /// True when the value is IfxParameter.Unassigned.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool IsUnassigned
        {
            get
            {
                // HasShutdownStarted is checked first, so no tracing happens once the runtime
                // begins shutting down; traceData stays 0 and is only passed through to the exit
                // trace.
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;
                if (bTrace)
                {
                    IfxTrace.PDEntry(TraceIsUnassignedGet);
                }
                if (bTrace)
                {
                    IfxTrace.PDExit1(TraceIsUnassignedGet, 0, traceData, 34u, 0, m_bUseUnassigned);
                }
                return m_bUseUnassigned;
            }
            set
            {
                bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;
                if (bTrace)
                {
                    IfxTrace.PDEntry1(TraceIsUnassignedSet, 34u, 0, value);
                }
                m_bUseUnassigned = value;
                if (bTrace)
                {
                    IfxTrace.PDExit(TraceIsUnassignedSet, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Each trace id is a category base (API for public members, FNC for internal functions)
        /// plus the member's own id, so each member's entry and exit records share one id.
        /// </summary>
        private const uint TraceIsUnassignedGet = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxParameter_IsUnassigned_get;
        private const uint TraceIsUnassignedSet = IfxTrace.cNMP_API_ECFID + TraceID.SQLT_NMP_IfxParameter_IsUnassigned_set;
        private const uint TraceMarshalToNative = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxParameter_MarshalToNative;
        private const uint TraceMarshalToNativeForArrayInput = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxParameter_MarshalToNativeForArrayInput;
        private const uint TraceStreamData = IfxTrace.cNMP_FNC_ECFID + TraceID.SQLT_NMP_IfxParamter_StreamData;

        /// <summary>
        /// Bytes handed to one SQLPutData call.
        /// </summary>
        private const int PUTDATA_CHUNK_SIZE = 32768;

        #region Input marshalling

        /// <summary>
        /// Writes the (non-null) value into the native buffer of paramInfo in the layout of
        /// paramInfo.cType. Values of unknown length (streams, readers) and, when PutData is
        /// enabled, values longer than USEPUTDATA_THRESHOLD bytes are sent at execution instead.
        /// Arrays (ArrayLength, or IfxCommand.ArrayBindCount of 2 or more) use the array layout.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private unsafe void MarshalToNative(ref IfxParamInfo paramInfo, int arrayBindCount)
        {
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;

            if (bTrace)
            {
                IfxTrace.PDEntry2(TraceMarshalToNative, 13u, 0, (int)paramInfo.cType, 13u, 0, arrayBindCount);
            }

            // A nonzero ArrayLength wins over the command's bind count. For example, ArrayLength 0
            // with a bind count of 5 gives 5 rows, and both 0 gives the scalar path. bArrayBind
            // depends only on the bind count, so ArrayLength 3 with a bind count of 5 uses 3 rows
            // but still allows rows to be sent at execution.
            int arrayLength = (m_iArrayLength > 0) ? m_iArrayLength : arrayBindCount;
            if (arrayLength > 0)
            {
                MarshalToNativeForArrayInput(ref paramInfo, arrayLength, arrayBindCount > 0);
            }
            else
            {
                object value = m_oValue;
                // Only variable-length C types (CHAR, WCHAR, BINARY and any type FixedSizeOfCType
                // does not list) can be streamed; fixed-size values are always copied into the
                // buffer.
                if (IsVariableLengthCType(paramInfo.cType) && SendAtExecution(value, paramInfo.cType))
                {
                    // The value goes by SQLParamData/SQLPutData; for an InputOutput parameter the
                    // buffer must still take the value coming back.
                    int allocSize = Math.Max(sizeof(int), m_iSize * ((3 == paramInfo.cType) ? sizeof(char) : sizeof(byte)));
                    // An existing buffer is kept as it is; allocSize is only used to create a
                    // buffer when none exists yet.
                    if (IntPtr.Zero == paramInfo.NativeBuffer)
                    {
                        EnsureScalarBuffer(ref paramInfo, allocSize);
                    }
                    // Hands the record to the parent command as a data-at-execution parameter,
                    // passing the reserved size; no value bytes are written here.
                    paramInfo.SetDataAtExec(m_parent, allocSize);
                }
                else
                {
                    // The value is converted, and the buffer is grown if needed and filled, with
                    // indicator 0 (not null).
                    MarshalValueToNative(value, ref paramInfo);
                }
            }

            if (bTrace)
            {
                IfxTrace.PDExit(TraceMarshalToNative, 0, traceData);
            }
        }

        /// <summary>
        /// True when the value is to be streamed at execution rather than copied into the buffer.
        /// </summary>
        private bool SendAtExecution(object value, byte cType)
        {
            // A byte length of -2, or the force flag, streams the value whatever its type.
            if (-2 == m_iValueByteLength || _bForceStream)
            {
                return true;
            }
            // Streams and readers have no length known ahead, so they can never be copied into a
            // buffer sized in advance.
            if (value is Stream || value is TextReader || value is XmlReader)
            {
                return true;
            }
            // Otherwise a value is streamed only when PutData is enabled and it is strictly longer
            // than the threshold; a value exactly at the threshold is still copied.
            return m_bEnablePutData && (m_iValueByteLength > USEPUTDATA_THRESHOLD);
        }

        /// <summary>
        /// Fills the array layout: one element per row, with per-row indicators (and per-row
        /// lengths for the variable-length C types). Under ArrayBindCount, elements too long for
        /// the buffer are sent at execution, kept in the collection's per-row table.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private unsafe void MarshalToNativeForArrayInput(ref IfxParamInfo paramInfo, int arrayLength, bool bArrayBind)
        {
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;

            if (bTrace)
            {
                IfxTrace.PDEntry2(TraceMarshalToNativeForArrayInput, 13u, 0, arrayLength, 34u, 0, bArrayBind);
            }

            // The value must be an Array with at least arrayLength elements; the cast and GetValue
            // throw otherwise.
            Array values = (Array)m_oValue;
            byte cType = paramInfo.cType;
            // iFixedSize is 0 for the variable-length types; for those, the row stride is worked
            // out from the longest element below.
            int iFixedSize = FixedSizeOfCType(cType);
            bool bFixed = (iFixedSize > 0);

            // native forms first, so the element size is known before the buffer is allocated
            object[] nativeForms = new object[arrayLength];
            bool[] atExec = new bool[arrayLength];
            // For variable types the element size starts at 1 and grows to the longest native
            // form, so every row fits in one stride. For example, elements of 3, 10 and 7 bytes
            // give 10.
            int iElementSize = bFixed ? iFixedSize : 1;
            for (int i = 0; i < arrayLength; i++)
            {
                object element = values.GetValue(i);
                // Null elements leave nativeForms[i] null; the second loop marks them
                // SQL_NULL_DATA.
                if (IsNullValue(element))
                {
                    continue;
                }
                // Streams and readers are moved to execution time only under array binding with a
                // variable type; in every other case they fall through to ToNativeForm.
                if (!bFixed && bArrayBind &&
                    ((element is Stream) || (element is TextReader) || (element is XmlReader)))
                {
                    atExec[i] = true;
                    continue;
                }
                object nativeForm = ToNativeForm(element, cType, paramInfo.iScale);
                if (!bFixed)
                {
                    int iLength = NativeLength(nativeForm, cType);
                    // Long elements sent at execution do not count toward iElementSize, so one
                    // large element does not make every row's slot that size.
                    if (bArrayBind && m_bEnablePutData && (iLength > USEPUTDATA_THRESHOLD))
                    {
                        atExec[i] = true;
                        continue;
                    }
                    iElementSize = Math.Max(iElementSize, iLength);
                }
                nativeForms[i] = nativeForm;
            }

            // The buffer holds arrayLength rows of at least iElementSize bytes; the rows are
            // addressed below with paramInfo.iBufferSize as the stride, not with iElementSize.
            paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, arrayLength, iElementSize, bFixed, false);
            // Both cardinality fields are set to the row count.
            paramInfo.iCardinality = arrayLength;
            paramInfo.Cardinality = arrayLength;

            // Indicators and data lengths are int arrays with one slot per row, apart from the
            // fixed-size case noted next.
            int* piIndicator = (int*)paramInfo.piIndicator;
            int* piDataLength = (int*)paramInfo.piDataLength;
            byte* pData = (byte*)paramInfo.pData;
            // Fixed-size types write a single data length into the first slot only; the loop below
            // writes per-row lengths only for variable types.
            if (bFixed)
            {
                *piDataLength = iFixedSize;
            }

            for (int i = 0; i < arrayLength; i++)
            {
                // Casting to long keeps the offset from overflowing int. For example, 70000 rows
                // of 40000 bytes is past int.MaxValue.
                byte* pElement = pData + ((long)i * paramInfo.iBufferSize);
                // A row sent at execution keeps its original element (not its native form) in the
                // parent's table by row and column, and sets the flag that makes the command
                // stream. Its indicator and length become SQL_DATA_AT_EXEC, and the element slot
                // holds the column number as an int.
                if (atExec[i])
                {
                    // streamed by IfxCommand.StreamInputParameters, row by row
                    m_parent._oArrayDataAtExec[i, paramInfo.iCol] = values.GetValue(i);
                    m_parent._bDataAtExecParams = true;
                    piIndicator[i] = Ifx32.SQL_DATA_AT_EXEC;
                    piDataLength[i] = Ifx32.SQL_DATA_AT_EXEC;
                    *(int*)pElement = paramInfo.iCol;
                }
                else if (null == nativeForms[i])
                {
                    piIndicator[i] = Ifx32.SQL_NULL_DATA;
                    if (!bFixed)
                    {
                        piDataLength[i] = 0;
                    }
                }
                else
                {
                    // WriteNativeForm throws if an element's native length exceeds iBufferSize;
                    // otherwise the row is marked not-null with indicator 0.
                    int iLength = WriteNativeForm(nativeForms[i], cType, pElement, paramInfo.iBufferSize);
                    piIndicator[i] = 0;
                    if (!bFixed)
                    {
                        piDataLength[i] = iLength;
                    }
                }
            }

            if (bTrace)
            {
                IfxTrace.PDExit(TraceMarshalToNativeForArrayInput, 0, traceData);
            }
        }

        /// <summary>
        /// Writes one value into the scalar buffer of paramInfo, growing the buffer when needed,
        /// and sets the data length. Used for parameters and for IfxDataWrapper values.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal static unsafe void MarshalValueToNative(object value, ref IfxParamInfo paramInfo)
        {
            // Works as a static method so it can fill any IfxParamInfo record, not only this
            // parameter's own.
            byte cType = paramInfo.cType;
            object nativeForm = ToNativeForm(value, cType, paramInfo.iScale);
            int iLength = NativeLength(nativeForm, cType);
            // an InputOutput value comes back in this buffer: room for Size, as for Output
            int iOutput = (2 != paramInfo.iDirection) ? 0 : (3 == cType) ? paramInfo.iSize * sizeof(char) : (2 == cType) ? paramInfo.iSize : 0;

            EnsureScalarBuffer(ref paramInfo, Math.Max(iLength, iOutput));
            // The length written equals the measured one, so iDataLength is the number of value
            // bytes and does not include any room kept for output.
            iLength = WriteNativeForm(nativeForm, cType, (byte*)paramInfo.pData, paramInfo.iBufferSize);
            paramInfo.iDataLength = iLength;
            paramInfo.iIndicator = 0;
        }

        /// <summary>
        /// Makes the scalar buffer hold at least iByteLength bytes. A record without any buffer yet
        /// gets its own.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private static unsafe void EnsureScalarBuffer(ref IfxParamInfo paramInfo, int iByteLength)
        {
            // With no buffer yet, it allocates iByteLength plus NATIVE_BUFFER_USE_SIZE from the
            // environment's memory pool, and a nonzero return code becomes an
            // OutOfMemoryException. The record is then marked as owning its memory, with
            // cardinality 0 for a scalar.
            if (IntPtr.Zero == paramInfo.NativeBuffer)
            {
                IntPtr tmp = IntPtr.Zero;
                if (0 != UnsafeNativeMethods.Ifx32.nmpAllocMem(IfxConnPool._hEnvMemPool,
                            iByteLength + IfxParamInfo.NATIVE_BUFFER_USE_SIZE, ref tmp))
                {
                    throw ADP.TraceException(new OutOfMemoryException());
                }
                byte* tmpPtr = (byte*)tmp;
                paramInfo.UseNativeBuffer(ref tmpPtr, iByteLength);
                paramInfo.bHasOwnMemory = 1;
                paramInfo.iCardinality = 0;
            }
            else
            {
                // An existing buffer is grown in place by EnsureAlloc when it is too small.
                paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, iByteLength);
            }
        }

        /// <summary>
        /// Covers null, DBNull and any INullable that reports IsNull, including the provider's own
        /// types.
        /// </summary>
        private static bool IsNullValue(object value)
        {
            return (null == value) || (DBNull.Value == value) ||
                   ((value is INullable) && ((INullable)value).IsNull);
        }

        /// <summary>
        /// Any C type without a listed fixed size counts as variable-length, including types that
        /// ToNativeForm would reject.
        /// </summary>
        private static bool IsVariableLengthCType(byte cType)
        {
            return FixedSizeOfCType(cType) <= 0;
        }

        /// <summary>
        /// Bytes taken by a value of a fixed-size C type, or 0 for CHAR, WCHAR and BINARY.
        /// </summary>
        private static int FixedSizeOfCType(byte cType)
        {
            // The sizes match the layouts in WriteNativeForm. DATE and TIME are three shorts (6
            // bytes). TIMESTAMP is six shorts plus a uint fraction (16). The EXT form adds a uint
            // at offset 16 (20), and the TZ form adds two offset shorts (24).
            switch ((CTypes)cType)
            {
                case CTypes.CLI_C_SHORT:
                case CTypes.CLI_C_USHORT:
                    return 2;
                case CTypes.CLI_C_LONG:
                case CTypes.CLI_C_ULONG:
                case CTypes.CLI_C_FLOAT:
                    return 4;
                case CTypes.CLI_C_BIGINT:
                case CTypes.CLI_C_UBIGINT:
                case CTypes.CLI_C_DOUBLE:
                case CTypes.CLI_C_DECIMAL64:
                    return 8;
                case CTypes.CLI_C_DECIMAL_OLEDB:
                case CTypes.CLI_C_DECIMAL128:
                    return 16;
                case CTypes.CLI_C_TYPE_DATE:
                case CTypes.CLI_C_TYPE_TIME:
                    return 6;
                case CTypes.CLI_C_TYPE_TIMESTAMP:
                    return 16;
                case CTypes.CLI_C_TYPE_TIMESTAMP_EXT:
                    return 20;
                case CTypes.CLI_C_TYPE_TIMESTAMP_EXT_TZ:
                    return 24;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Converts a value to the form its C type carries: string (WCHAR), byte[] (CHAR, BINARY,
        /// and the packed DECIMAL64/128 bytes, most significant first), or the CLR value of the
        /// fixed-size types (timestamps as long[] {ticks of the clock time without fraction,
        /// nanoseconds, picoseconds below the nanosecond, offset minutes}).
        /// </summary>
        private static object ToNativeForm(object value, byte cType, byte iScale)
        {
            // Using the invariant culture means strings such as "1.5" convert the same way on
            // every machine.
            IFormatProvider invariant = CultureInfo.InvariantCulture;
            switch ((CTypes)cType)
            {
                case CTypes.CLI_C_SHORT:
                    return Convert.ToInt16(ClrValue(value), invariant);
                case CTypes.CLI_C_USHORT:
                    return Convert.ToUInt16(ClrValue(value), invariant);
                case CTypes.CLI_C_LONG:
                    return Convert.ToInt32(ClrValue(value), invariant);
                case CTypes.CLI_C_ULONG:
                    return Convert.ToUInt32(ClrValue(value), invariant);
                case CTypes.CLI_C_BIGINT:
                    return Convert.ToInt64(ClrValue(value), invariant);
                case CTypes.CLI_C_UBIGINT:
                    return Convert.ToUInt64(ClrValue(value), invariant);
                case CTypes.CLI_C_FLOAT:
                    return Convert.ToSingle(ClrValue(value), invariant);
                case CTypes.CLI_C_DOUBLE:
                    return Convert.ToDouble(ClrValue(value), invariant);
                case CTypes.CLI_C_DECIMAL_OLEDB:
                    if (value is IfxDecimalFloat)
                    {
                        return ((IfxDecimalFloat)value).Value;
                    }
                    return Convert.ToDecimal(ClrValue(value), invariant);
                case CTypes.CLI_C_DECIMAL64:
                    // The 16-digit and 34-digit contexts give the 8-byte and 16-byte packed forms
                    // that FixedSizeOfCType expects.
                    return DecimalFloatBytes(value, DecimalContext.DecFloat16);
                case CTypes.CLI_C_DECIMAL128:
                    return DecimalFloatBytes(value, DecimalContext.DecFloat34);
                case CTypes.CLI_C_TYPE_DATE:
                    // .Date drops the time of day, so only year, month and day are written.
                    return ToDateTime(value).Date;
                case CTypes.CLI_C_TYPE_TIME:
                    return ToTimeSpan(value);
                case CTypes.CLI_C_TYPE_TIMESTAMP:
                case CTypes.CLI_C_TYPE_TIMESTAMP_EXT:
                case CTypes.CLI_C_TYPE_TIMESTAMP_EXT_TZ:
                    // All three timestamp types share one form; WriteNativeForm decides how much
                    // of it each type writes.
                    return ToTimestampParts(value);
                case CTypes.CLI_C_WCHAR:
                    return ToNativeString(value);
                case CTypes.CLI_C_BINARY:
                case CTypes.CLI_C_CHAR:
                    return ToNativeBytes(value);
                default:
                    // C types not listed here cannot carry a parameter value.
                    throw ADP.InvalidCast();
            }
        }

        /// <summary>
        /// The CLR value inside a provider type (IfxInt32 and the like); other values unchanged.
        /// </summary>
        private static object ClrValue(object value)
        {
            // Provider wrappers are unwrapped to their CLR value and char[] becomes a string;
            // anything else is returned unchanged, so Convert handles plain CLR values and
            // strings.
            if (value is IfxInt16) return ((IfxInt16)value).Value;
            if (value is IfxInt32) return ((IfxInt32)value).Value;
            if (value is IfxInt64) return ((IfxInt64)value).Value;
            if (value is IfxReal) return ((IfxReal)value).Value;
            if (value is IfxReal370) return ((IfxReal370)value).Value;
            if (value is IfxDouble) return ((IfxDouble)value).Value;
            if (value is IfxDecimal) return ((IfxDecimal)value).Value;
            if (value is IfxDecimalFloat) return ((IfxDecimalFloat)value).Value;
            if (value is IfxString) return ((IfxString)value).Value;
            if (value is IfxClob) return ((IfxClob)value).Value;
            if (value is IfxDate) return ((IfxDate)value).Value;
            if (value is IfxTime) return ((IfxTime)value).Value;
            if (value is IfxDateTime) return ((IfxDateTime)value).Value;
            if (value is IfxDateTimeOffset) return ((IfxDateTimeOffset)value).Value;
            if (value is char[]) return new string((char[])value);
            return value;
        }

        private static DateTime ToDateTime(object value)
        {
            object clr = ClrValue(value);
            // For a DateTimeOffset the clock time is kept and the offset dropped.
            if (clr is DateTimeOffset)
            {
                return ((DateTimeOffset)clr).DateTime;
            }
            if (clr is string)
            {
                return DateTime.Parse((string)clr, CultureInfo.InvariantCulture);
            }
            return Convert.ToDateTime(clr, CultureInfo.InvariantCulture);
        }

        private static TimeSpan ToTimeSpan(object value)
        {
            object clr = ClrValue(value);
            // A TimeSpan passes through, a string is parsed as a TimeSpan, and anything else gives
            // the time of day of its date conversion.
            if (clr is TimeSpan)
            {
                return (TimeSpan)clr;
            }
            if (clr is string)
            {
                return TimeSpan.Parse((string)clr, CultureInfo.InvariantCulture);
            }
            return ToDateTime(clr).TimeOfDay;
        }

        /// <summary>
        /// {ticks of the value without its fraction, nanoseconds, picoseconds below the
        /// nanosecond, offset in minutes}. An IfxDateTime keeps all of its fraction digits.
        /// </summary>
        private static long[] ToTimestampParts(object value)
        {
            long[] parts = new long[4];
            DateTime dt;
            if (value is IfxDateTime)
            {
                IfxDateTime idt = (IfxDateTime)value;
                // The DateTime is built to the second; the fraction is carried separately as a
                // digit string, so no precision is lost to ticks.
                dt = new DateTime(idt.Year, idt.Month, idt.Day, idt.Hour, idt.Minute, idt.Second);
                string fraction = (idt.Fraction ?? "0");
                // A short fraction is left-padded to the precision and then right-padded to 12
                // digits. For example, "5" with precision 3 becomes "005000000000": 5000000 ns and
                // 0 ps. Digits past the 12th are cut off, and the offset part stays 0.
                if (idt.Precision > 0 && fraction.Length < idt.Precision)
                {
                    fraction = fraction.PadLeft(idt.Precision, '0');
                }
                fraction = fraction.PadRight(12, '0').Substring(0, 12);
                parts[1] = long.Parse(fraction.Substring(0, 9), CultureInfo.InvariantCulture);
                parts[2] = long.Parse(fraction.Substring(9, 3), CultureInfo.InvariantCulture);
                parts[0] = dt.Ticks;
                return parts;
            }

            object clr = ClrValue(value);
            if (clr is string)
            {
                // A string is parsed as a DateTimeOffset; a string without an offset gets the
                // local offset from DateTimeOffset.Parse.
                clr = DateTimeOffset.Parse((string)clr, CultureInfo.InvariantCulture);
            }
            if (clr is DateTimeOffset)
            {
                DateTimeOffset dto = (DateTimeOffset)clr;
                dt = dto.DateTime;
                // The offset is kept in whole minutes. For example, +05:30 gives 330 and -03:30
                // gives -210.
                parts[3] = (long)dto.Offset.TotalMinutes;
            }
            else
            {
                dt = Convert.ToDateTime(clr, CultureInfo.InvariantCulture);
            }
            // One tick is 100 ns. For example, a fraction of .1234567 s is 1234567 ticks, which
            // gives 123456700 ns, with picoseconds left at 0.
            long fractionTicks = dt.Ticks % TimeSpan.TicksPerSecond;
            parts[0] = dt.Ticks - fractionTicks;
            parts[1] = fractionTicks * 100;
            return parts;
        }

        private static string ToNativeString(object value)
        {
            if (value is string) return (string)value;
            if (value is char[]) return new string((char[])value);
            if (value is IfxString) return ((IfxString)value).Value;
            if (value is IfxClob) return ((IfxClob)value).Value;
            if (value is XmlDocument) return ((XmlDocument)value).OuterXml;
            if (value is IfxXml) return ((IfxXml)value).GetString();
            // Formattable values print with the invariant culture, so 1.5 becomes "1.5" and never
            // "1,5".
            if (value is IFormattable)
            {
                return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            }
            // IfxDecimal, IfxDateTime and the other provider types print their full value
            return value.ToString();
        }

        private static byte[] ToNativeBytes(object value)
        {
            if (value is byte[]) return (byte[])value;
            if (value is IfxBinary) return ((IfxBinary)value).Value;
            if (value is IfxBlob) return ((IfxBlob)value).InternalBytes;
            if (value is IfxRowId) return ((IfxRowId)value).Value;
            // A single byte becomes a one-byte array, and an sbyte keeps its bit pattern, so -1
            // becomes 0xFF.
            if (value is byte) return new byte[] { (byte)value };
            if (value is sbyte) return new byte[] { (byte)(sbyte)value };
            if (value is IfxXml)
            {
                IfxXml xml = (IfxXml)value;
                byte[] bytes = xml.InternalBytes;
                // Uses the XML's stored bytes when present, and otherwise asks it to produce them.
                return (null != bytes) ? bytes : xml.GetBytes();
            }
            // text (XML documents included) goes as UTF-8
            return Encoding.UTF8.GetBytes(ToNativeString(value));
        }

        /// <summary>
        /// The packed decimal-float bytes (most significant first) of the value in the format of
        /// the context.
        /// </summary>
        private static byte[] DecimalFloatBytes(object value, DecimalContext context)
        {
            if (value is IfxDecimalFloat)
            {
                IfxDecimalFloat decFloat = (IfxDecimalFloat)value;
                // When the digit counts match, the raw packed bytes are reused as they are;
                // otherwise the value goes through its string form and is parsed again in the
                // target context.
                if (decFloat.m_context.m_digits == context.m_digits)
                {
                    return decFloat.RawValue;
                }
                value = decFloat.ToString();
            }
            object clr = ClrValue(value);
            string text = (clr is IFormattable) ? ((IFormattable)clr).ToString(null, CultureInfo.InvariantCulture)
                                                : clr.ToString();
            return new DecimalNumber(text, context).GetDenselyPackedValue(context);
        }

        /// <summary>
        /// Bytes the native form takes in the buffer.
        /// </summary>
        private static int NativeLength(object nativeForm, byte cType)
        {
            // Fixed types report their fixed size whatever the value. Strings count 2 bytes per
            // char, so "abc" is 6. Any other form must be a byte[], or the cast throws.
            int iFixed = FixedSizeOfCType(cType);
            if (iFixed > 0)
            {
                return iFixed;
            }
            if (nativeForm is string)
            {
                return ((string)nativeForm).Length * sizeof(char);
            }
            return ((byte[])nativeForm).Length;
        }

        /// <summary>
        /// Writes the native form at p (room for iBufferSize bytes) and returns the bytes written.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private static unsafe int WriteNativeForm(object nativeForm, byte cType, byte* p, int iBufferSize)
        {
            int iLength = NativeLength(nativeForm, cType);
            // The size check runs before anything is written, so an oversized value leaves the
            // buffer untouched.
            if (iLength > iBufferSize)
            {
                throw ADP.TraceException(new InvalidOperationException("parameter buffer too small: " + iLength + " > " + iBufferSize));
            }

            switch ((CTypes)cType)
            {
                case CTypes.CLI_C_SHORT:
                    *(short*)p = (short)nativeForm;
                    break;
                case CTypes.CLI_C_USHORT:
                    *(ushort*)p = (ushort)nativeForm;
                    break;
                case CTypes.CLI_C_LONG:
                    *(int*)p = (int)nativeForm;
                    break;
                case CTypes.CLI_C_ULONG:
                    *(uint*)p = (uint)nativeForm;
                    break;
                case CTypes.CLI_C_BIGINT:
                    *(long*)p = (long)nativeForm;
                    break;
                case CTypes.CLI_C_UBIGINT:
                    *(ulong*)p = (ulong)nativeForm;
                    break;
                case CTypes.CLI_C_FLOAT:
                    *(float*)p = (float)nativeForm;
                    break;
                case CTypes.CLI_C_DOUBLE:
                    *(double*)p = (double)nativeForm;
                    break;
                case CTypes.CLI_C_DECIMAL_OLEDB:
                    *(decimal*)p = (decimal)nativeForm;
                    break;
                case CTypes.CLI_C_DECIMAL64:
                case CTypes.CLI_C_DECIMAL128:
                    {
                        // machine order: the packed bytes reversed
                        byte[] packed = (byte[])nativeForm;
                        for (int i = 0; i < iLength; i++)
                        {
                            p[i] = packed[iLength - 1 - i];
                        }
                    }
                    break;
                case CTypes.CLI_C_TYPE_DATE:
                    {
                        // Year, month and day go in as shorts at offsets 0, 2 and 4.
                        DateTime date = (DateTime)nativeForm;
                        short* ps = (short*)p;
                        ps[0] = (short)date.Year;
                        ps[1] = (short)date.Month;
                        ps[2] = (short)date.Day;
                    }
                    break;
                case CTypes.CLI_C_TYPE_TIME:
                    {
                        TimeSpan time = (TimeSpan)nativeForm;
                        short* ps = (short*)p;
                        // Hours excludes whole days, so a TimeSpan of 1.02:03:04 is written as
                        // 02:03:04.
                        ps[0] = (short)time.Hours;
                        ps[1] = (short)time.Minutes;
                        ps[2] = (short)time.Seconds;
                    }
                    break;
                case CTypes.CLI_C_TYPE_TIMESTAMP:
                case CTypes.CLI_C_TYPE_TIMESTAMP_EXT:
                case CTypes.CLI_C_TYPE_TIMESTAMP_EXT_TZ:
                    {
                        long[] parts = (long[])nativeForm;
                        // parts[0] holds ticks without the fraction. The six shorts fill bytes 0
                        // to 11 and nanoseconds go at 12. The EXT types add picoseconds at 16, and
                        // the TZ type adds the offset hours and minutes at 20 and 22. Because C#
                        // division and remainder keep the sign, -210 minutes becomes -3 and -30.
                        DateTime ts = new DateTime(parts[0]);
                        short* ps = (short*)p;
                        ps[0] = (short)ts.Year;
                        ps[1] = (short)ts.Month;
                        ps[2] = (short)ts.Day;
                        ps[3] = (short)ts.Hour;
                        ps[4] = (short)ts.Minute;
                        ps[5] = (short)ts.Second;
                        *(uint*)(p + 12) = (uint)parts[1];
                        if (CTypes.CLI_C_TYPE_TIMESTAMP != (CTypes)cType)
                        {
                            *(uint*)(p + 16) = (uint)parts[2];
                        }
                        if (CTypes.CLI_C_TYPE_TIMESTAMP_EXT_TZ == (CTypes)cType)
                        {
                            *(short*)(p + 20) = (short)(parts[3] / 60);
                            *(short*)(p + 22) = (short)(parts[3] % 60);
                        }
                    }
                    break;
                case CTypes.CLI_C_WCHAR:
                    {
                        string s = (string)nativeForm;
                        // An empty string writes nothing and returns 0; the chars are copied with
                        // no terminator.
                        if (0 < s.Length)
                        {
                            Marshal.Copy(s.ToCharArray(), 0, (IntPtr)p, s.Length);
                        }
                    }
                    break;
                case CTypes.CLI_C_BINARY:
                case CTypes.CLI_C_CHAR:
                    {
                        byte[] bytes = (byte[])nativeForm;
                        if (0 < bytes.Length)
                        {
                            Marshal.Copy(bytes, 0, (IntPtr)p, bytes.Length);
                        }
                    }
                    break;
                default:
                    throw ADP.InvalidCast();
            }
            return iLength;
        }

        #endregion

        #region Data at execution

        /// <summary>
        /// Sends a value asked for by SQLParamDataADONET with SQLPutData calls on the command's
        /// statement: text as UTF-16 (XML as UTF-8), binary data and streams as they are, in
        /// chunks. A null value is sent as NULL.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal static unsafe void StreamData(IfxConnection connection, IfxCommand command, object value)
        {
            bool bTrace = !System.Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;

            if (bTrace)
            {
                IfxTrace.PDEntry1(TraceStreamData, 6u, 0, (null == value) ? "null" : value.GetType().ToString());
            }

            // Every PutData call for this value goes to the command's statement handle.
            IntPtr stmt = command.StatementHandle;

            // A null value is sent as one PutData call with SQL_NULL_DATA as the length.
            if (IsNullValue(value))
            {
                PutData(connection, stmt, IntPtr.Zero, Ifx32.SQL_NULL_DATA);
            }
            else if (value is Stream)
            {
                // The command's streaming buffer is pinned once, and each nonzero read becomes one
                // PutData call, so the buffer length sets the chunk size. An empty stream makes no
                // call.
                Stream stream = (Stream)value;
                byte[] buffer = command.InputStreamingBuffer;
                int read;
                fixed (byte* pBuffer = buffer)
                {
                    while (0 < (read = stream.Read(buffer, 0, buffer.Length)))
                    {
                        PutData(connection, stmt, (IntPtr)pBuffer, read);
                    }
                }
            }
            else if (value is TextReader)
            {
                TextReader reader = (TextReader)value;
                char[] buffer = command.InputStreamingCharBuffer;
                int read;
                fixed (char* pBuffer = buffer)
                {
                    // The reader's chars go out as UTF-16, 2 bytes per char.
                    while (0 < (read = reader.Read(buffer, 0, buffer.Length)))
                    {
                        PutData(connection, stmt, (IntPtr)pBuffer, read * sizeof(char));
                    }
                }
            }
            else if (value is XmlReader)
            {
                // the document as UTF-8, the form of the XML C type
                MemoryStream ms = new MemoryStream();
                XmlWriterSettings settings = new XmlWriterSettings();
                // UTF8Encoding(false) writes no byte order mark, so only the document's own bytes
                // are sent.
                settings.Encoding = new UTF8Encoding(false);
                // the value is the document itself, as for XmlDocument (OuterXml): no declaration
                settings.OmitXmlDeclaration = true;
                using (XmlWriter writer = XmlWriter.Create(ms, settings))
                {
                    writer.WriteNode((XmlReader)value, true);
                }
                PutBytes(connection, stmt, ms.ToArray());
            }
            else if (value is XmlDocument || value is IfxXml)
            {
                // An XmlDocument goes as its OuterXml in UTF-8; an IfxXml goes as its stored or
                // produced bytes.
                PutBytes(connection, stmt, ToNativeBytes(value));
            }
            else if (value is byte[] || value is IfxBinary || value is IfxBlob || value is IfxRowId)
            {
                PutBytes(connection, stmt, ToNativeBytes(value));
            }
            else
            {
                // Any other value is sent as UTF-16 text in 32768-byte chunks. For example, 20000
                // chars (40000 bytes) go as 32768 and then 7232. The do-while sends one
                // zero-length call for an empty string.
                string text = ToNativeString(value);
                fixed (char* pText = text)
                {
                    int iTotal = text.Length * sizeof(char);
                    int iSent = 0;
                    do
                    {
                        int iChunk = Math.Min(PUTDATA_CHUNK_SIZE, iTotal - iSent);
                        PutData(connection, stmt, (IntPtr)((byte*)pText + iSent), iChunk);
                        iSent += iChunk;
                    }
                    while (iSent < iTotal);
                }
            }

            if (bTrace)
            {
                IfxTrace.PDExit(TraceStreamData, 0, traceData);
            }
        }

        [System.Security.SecuritySafeCritical]
        private static unsafe void PutBytes(IfxConnection connection, IntPtr stmt, byte[] bytes)
        {
            // Uses the same chunking as the text path; an empty array gives one call with length
            // 0, and fixed on an empty array yields a null pointer.
            fixed (byte* pBytes = bytes)
            {
                int iSent = 0;
                do
                {
                    int iChunk = Math.Min(PUTDATA_CHUNK_SIZE, bytes.Length - iSent);
                    PutData(connection, stmt, (IntPtr)(pBytes + iSent), iChunk);
                    iSent += iChunk;
                }
                while (iSent < bytes.Length);
            }
        }

        [System.Security.SecuritySafeCritical]
        private static void PutData(IfxConnection connection, IntPtr stmt, IntPtr data, int cb)
        {
            // retcode starts as ERROR, so if SQLPutData throws and the handler returns, the
            // failure still reaches connection.HandleError.
            Ifx32.RETCODE retcode = Ifx32.RETCODE.ERROR;
            try
            {
                retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLPutData(stmt, data, cb);
            }
            catch (Exception ex)
            {
                IfxConnPool.HandleUnknownErrors("SQLPutData", ex, true);
            }
            // Any return code other than SUCCESS goes to the connection's error handling for the
            // statement handle.
            if (Ifx32.RETCODE.SUCCESS != retcode)
            {
                connection.HandleError(stmt, Ifx32.SQL_HANDLE.STMT, retcode);
            }
        }

        #endregion
    }
}
