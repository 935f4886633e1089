/*
 * Exposes one row read by an IfxDataReader through the IDataRecord contract and the provider's
 * typed getters. The constructor keeps three things: the reader, the wrapper collection the reader
 * exposes through DataWrappers, and a field count. Plain values, null flags and most typed values
 * are then read straight from the wrapper at the requested ordinal. Names, type metadata, strings,
 * character and byte streams, large objects and XML access are forwarded to the reader instead.
 * Every member records a trace entry and exit around its work when tracing is on, and disposing
 * the record disposes the reader it was built from.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.ComponentModel;

namespace IBM.Data.Prireria
{
    using System.Xml;
    using System.Xml.Schema;

    /// <summary>
    /// Use this class to hold a row of an Prireria database.
    /// </summary>
    internal sealed class IfxRecord : MarshalByRefObject, IIfxGetTypedData, IDataRecord, IDisposable
    {
        /// <summary>
        /// The data reader that's read this
        /// </summary>
        private IfxDataReader m_dataReader;

        /// <summary>
        /// The data wrappers
        /// </summary>
        private IfxDataWrapperCollection m_dataWrappers;

        /// <summary>
        /// The field count
        /// </summary>
        private int m_fieldCount;

        /// <summary>
        /// Initializes a new instance of the <see cref="IfxRecord"/> class.
        /// </summary>
        /// <param name="dataReader">The data reader.</param>
        /// <param name="fieldCount">The field count.</param>
        internal IfxRecord(IfxDataReader dataReader , int fieldCount)
        {
            // Whether to trace is decided once per call and held in a local. It is skipped once
            // the runtime has begun shutting down, and otherwise follows IfxTrace.IsTraceOn, so
            // one flag guards both the entry record and the exit record.
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            // traceData is never changed in this constructor, so the exit record below receives
            // zero.
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry(446825235u);
            }

            // The reader is kept for the members that forward to it (names, ordinals, type
            // metadata, strings, streams, large objects and XML) and for Dispose. Because the
            // class derives from MarshalByRefObject, callers in another application domain work
            // through a proxy to this instance, and so to this reader.
            m_dataReader = dataReader;
            // The wrapper collection is fetched once here and never re-read. Every ordinal-based
            // getter below indexes the collection that DataWrappers returned at construction time,
            // and this class does not range-check those ordinals itself.
            m_dataWrappers = dataReader.DataWrappers;
            // The field count comes from the caller, not from the wrapper collection. GetValues
            // uses it as the upper bound of the wrappers it reads, so it is expected not to exceed
            // the number of wrappers the collection holds.
            m_fieldCount = fieldCount;

            // The exit record is written only when the entry record was, which keeps entry and
            // exit records paired in the trace.
            if (trace)
            {
                IfxTrace.PDExit(446825235u, 0, traceData);
            }
        }

        /// <summary>
        /// Dispose the record object
        /// </summary>
        public void Dispose()
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry(446890772u);
            }

            // This disposes the whole reader, not just this view of one row. After this call, any
            // use of the reader, or of another record built from the same reader, depends on how
            // IfxDataReader behaves once disposed.
            m_dataReader.Dispose();

            if (trace)
            {
                IfxTrace.PDExit(446890772u, 0, traceData);
            }
        }

        /// <summary>
        /// Returns the number of elements in the row.
        /// </summary>
        /// <value></value>
        public int FieldCount
        {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;
                if (trace)
                {
                    IfxTrace.PDEntry(446890773u);
                }

                // The try/finally exists only so that the exit trace is written on the way out of
                // the getter.
                try
                {
                    // This is the count passed at construction, not a live count taken from the
                    // reader or the wrappers.
                    return m_fieldCount;
                }
                finally
                {
                    // A finally block writes the exit trace even if the body throws. This matters
                    // for the getters below, whose bodies can fail on a bad ordinal or an invalid
                    // cast.
                    if (trace)
                    {
                        IfxTrace.PDExit(446890773u, 0, traceData);
                    }
                }
            }
        }

        /// <summary>
        /// Returns an <see cref="T:System.Data.IDataReader"></see> for the specified column index.
        /// </summary>
        /// <param name="i">The index to find.</param>
        /// <returns>The IDataReader for the given index.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IDataReader GetData(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry(446890794u);
            }

            try
            {
                // GetData is not supported on this record: the body only throws the exception
                // built by ADP.NotSupported, and the finally block still writes the exit trace.
                // The EditorBrowsable(Never) attribute keeps the member out of editor completion
                // lists.
                throw ADP.NotSupported();
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890794u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Indexes the specified i.
        /// </summary>
        /// <value></value>
        public object this[int i]
        {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;
                if (trace)
                {
                    // Entry tracing for ordinal-based members passes the ordinal i along with the
                    // trace identifier, so the trace shows which column was requested.
                    IfxTrace.PDEntry1(446890823u, 13u, 0, i);
                }

                try
                {
                    // This takes the same path as GetValue: the wrapper at ordinal i produces the
                    // value, so record[i] and GetValue(i) give the same result for the same
                    // column.
                    return m_dataWrappers[i].GetValue();
                }
                finally
                {
                    if (trace)
                    {
                        IfxTrace.PDExit(446890823u, 0, traceData);
                    }
                }
            }
        }

        /// <summary>
        /// Indexes the specified column.
        /// </summary>
        /// <value></value>
        public object this[string value]
        {
            get
            {
                bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong traceData = 0;
                if (trace)
                {
                    // Unlike the integer indexer, this entry record carries no argument, so the
                    // requested column name does not appear in the trace.
                    IfxTrace.PDEntry(446890824u);
                }

                try
                {
                    // The name is first resolved to an ordinal by the reader's GetOrdinal, and the
                    // value is then read from the wrapper at that ordinal. Whatever happens for an
                    // unknown name is therefore decided by the reader before any wrapper is
                    // touched.
                    return m_dataWrappers[m_dataReader.GetOrdinal(value)].GetValue();
                }
                finally
                {
                    if (trace)
                    {
                        IfxTrace.PDExit(446890824u, 0, traceData);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the data type name.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public string GetDataTypeName(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890795u, 13u, 0, i);
            }

            try
            {
                // Type names come from the reader, not from the wrapper's DWType, which only the
                // checked Ifx getters and GetDate consult.
                return m_dataReader.GetDataTypeName(i);
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890795u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the type of the field.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public Type GetFieldType(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890800u, 13u, 0, i);
            }

            try
            {
                // The field type is also taken from the reader. It is not derived from the
                // wrapper's DWType.
                return m_dataReader.GetFieldType(i);
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890800u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public string GetName(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890806u, 13u, 0, i);
            }

            try
            {
                // Column names come from the reader. GetOrdinal below is the reverse lookup, and
                // it is the same lookup the string indexer uses.
                return m_dataReader.GetName(i);
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890806u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the ordinal.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public int GetOrdinal(string value)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry(446890807u);
            }

            try
            {
                // This is the same lookup that the string indexer performs before reading a
                // wrapper.
                return m_dataReader.GetOrdinal(value);
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890807u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the value at the given index.
        /// </summary>
        /// <param name="i">The int to get the value from.</param>
        /// <returns></returns>
        public object GetValue(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890811u, 13u, 0, i);
            }

            try
            {
                // The value comes from the wrapper captured at construction. A bad ordinal is
                // handled by the wrapper collection's indexer, not checked here.
                return m_dataWrappers[i].GetValue();
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890811u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets all the values.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns></returns>
        public int GetValues(object[] values)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry(446890812u);
            }

            try
            {
                // At most as many values are copied as both the array and the record allow. For
                // example, with m_fieldCount 5, an array of length 3 receives columns 0 to 2 and
                // the method returns 3. An array of length 8 receives columns 0 to 4, returns 5
                // and leaves slots 5 to 7 as they were. An empty array returns 0, and a null array
                // throws NullReferenceException at values.Length.
                int returnLen = Math.Min(values.Length, m_fieldCount);

                for (int j = 0; j < returnLen; j++)
                {
                    // Each slot receives the same value that GetValue(j) would return, filled in
                    // ascending ordinal order.
                    values[j] = m_dataWrappers[j].GetValue();
                }

                return returnLen;
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890812u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Reads the DB null value.
        /// </summary>
        /// <param name="i">The value to read.</param>
        /// <returns></returns>
        public bool IsDBNull(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890821u, 13u, 0, i);
            }

            try
            {
                // The null flag is the wrapper's DBNull property. The checked Ifx getters below
                // call this method first and choose between their Null result and a cast error
                // based on it.
                return m_dataWrappers[i].DBNull;
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890821u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the byte.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public byte GetByte(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890775u, 13u, 0, i);
            }

            try
            {
                // For any ordinal, the body only throws the exception built by ADP.InvalidCast.
                // The finally block still writes the exit trace.
                throw ADP.InvalidCast();
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890775u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the char.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public char GetChar(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890777u, 13u, 0, i);
            }

            try
            {
                // A single character is read through the reader, unlike the numeric getters, which
                // read the wrapper directly.
                return m_dataReader.GetChar(i);
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890777u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the I int16.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public Int16 GetInt16(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890803u, 13u, 0, i);
            }

            try 
            {
                // Int16Value is read without checking IsDBNull or DWType first, so null handling
                // and any conversion are left to that wrapper property. GetIfxInt16 is the variant
                // that checks for null.
                return m_dataWrappers[i].Int16Value;
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890803u, 0, traceData);
                }
            }

        }

        /// <summary>
        /// Gets the I int32.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public Int32 GetInt32(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890804u, 13u, 0, i);
            }

            try
            {
                // This follows the GetInt16 pattern using Int32Value. GetIfxInt32 adds the null
                // and type check.
                return m_dataWrappers[i].Int32Value;
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890804u, 0, traceData);
                }
            }

        }

        /// <summary>
        /// Gets the I int64.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public Int64 GetInt64(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890805u, 13u, 0, i);
            }

            try
            {
                // This follows the same pattern using Int64Value. GetIfxInt64 adds the null and
                // type check.
                return m_dataWrappers[i].Int64Value;
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890805u, 0, traceData);
                }
            }

        }

        /// <summary>
        /// Gets the boolean value.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public bool GetBoolean(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890774u, 13u, 0, i);
            }

            try
            {
                // As in GetByte, the body only throws the ADP.InvalidCast exception, whatever the
                // ordinal.
                throw ADP.InvalidCast();
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890774u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the float.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public float GetFloat(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890801u, 13u, 0, i);
            }

            try
            {
                // A float is read from the wrapper's SingleValue, the same property GetIfxReal
                // wraps after its null check.
                return m_dataWrappers[i].SingleValue;
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890801u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the date.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public DateTime GetDate(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890796u, 13u, 0, i);
            }

            try
            {
                // GetDate accepts only columns whose wrapper type is DWTypes.DateTime and throws
                // the ADP.InvalidCast exception for any other type. GetDateTime below reads
                // DateTimeValue with no type check. For example, a TimeSpan column fails here
                // before DateTimeValue is touched.
                if (m_dataWrappers[i].DWType == DWTypes.DateTime)
                {
                    return m_dataWrappers[i].DateTimeValue;
                }
                else
                {
                    throw ADP.InvalidCast();
                }
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890796u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the date time.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public DateTime GetDateTime(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890797u, 13u, 0, i);
            }

            try
            {
                // There is no DWType or null check here, so which column types succeed is decided
                // by the wrapper's DateTimeValue property.
                return m_dataWrappers[i].DateTimeValue;
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890797u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the decimal.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public Decimal GetDecimal(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890798u, 13u, 0, i);
            }

            try
            {
                // The decimal is read through the wrapper's IfxDecimalValue and then its Value,
                // with no IsDBNull check first. For a null column, the outcome therefore depends
                // on that property and on IfxDecimal.Value.
                return m_dataWrappers[i].IfxDecimalValue.Value;
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890798u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the double.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public double GetDouble(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890799u, 13u, 0, i);
            }

            try
            {
                // DoubleValue is read directly. GetIfxDouble is the checked variant that reads the
                // same property.
                return m_dataWrappers[i].DoubleValue;
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890799u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the GUID.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public Guid GetGuid(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890802u, 13u, 0, i);
            }

            try
            {
                // As in GetByte, the body only throws the ADP.InvalidCast exception, whatever the
                // ordinal.
                throw ADP.InvalidCast();
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890802u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public string GetString(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890808u, 13u, 0, i);
            }

            try
            {
                // Strings come from the reader rather than the wrapper, so any string conversion
                // is handled in the reader's GetString.
                return m_dataReader.GetString(i);
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890808u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the time.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public TimeSpan GetTime(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890809u, 13u, 0, i);
            }

            try
            {
                // GetTime and GetTimeSpan perform the same read of the wrapper's TimeSpanValue and
                // return identical results for the same column.
                return m_dataWrappers[i].TimeSpanValue;
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890809u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the time span.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public TimeSpan GetTimeSpan(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890810u, 13u, 0, i);
            }

            try
            {
                return m_dataWrappers[i].TimeSpanValue;
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890810u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the bytes.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <param name="dataIndex">Index of the data.</param>
        /// <param name="buffer">The buffer.</param>
        /// <param name="bufferIndex">Index of the buffer.</param>
        /// <param name="length">The length.</param>
        /// <returns></returns>
        public long GetBytes(int i, long dataIndex, byte[] buffer, int bufferIndex, int length)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry(446890776u);
            }

            try
            {
                // Chunked byte reads are forwarded with every argument unchanged, so the offset,
                // the buffer bounds and the returned count follow the reader's rules.
                return m_dataReader.GetBytes(i, dataIndex, buffer, bufferIndex, length);
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890776u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the chars.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <param name="dataIndex">Index of the data.</param>
        /// <param name="buffer">The buffer.</param>
        /// <param name="bufferIndex">Index of the buffer.</param>
        /// <param name="length">The length.</param>
        /// <returns></returns>
        public long GetChars(int i, long dataIndex, char[] buffer, int bufferIndex, int length)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry(446890778u);
            }

            try
            {
                // Chunked character reads are forwarded unchanged in the same way as GetBytes.
                return m_dataReader.GetChars(i, dataIndex, buffer, bufferIndex, length);
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890778u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the Prireria value.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public object GetIfxValue(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890790u, 13u, 0, i);
            }

            try
            {
                // Provider-typed boxed values come from the reader, unlike GetValue and the
                // indexers, which go through the wrapper.
                return m_dataReader.GetIfxValue(i);
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890790u, 0, traceData);
                }
            }

        }

        /// <summary>
        /// Gets the Prireria values.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns></returns>
        public int GetIfxValues(object[] values)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry(446890791u);
            }

            try
            {
                // Unlike GetValues, the reader decides how many slots are filled and what count is
                // returned; m_fieldCount plays no part here.
                return m_dataReader.GetIfxValues(values);
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890791u, 0, traceData);
                }
            }

        }

        /// <summary>
        /// Gets the Prireria binary value.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public IfxBinary GetIfxBinary(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890779u, 13u, 0, i);
            }

            try
            {
                // Binary values are obtained entirely from the reader, with no IsDBNull or DWType
                // check in this class.
                return m_dataReader.GetIfxBinary(i);
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890779u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the Prireria rowid value.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public IfxRowId GetIfxRowId(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446891091u, 13u, 0, i);
            }

            try
            {
                // Row ids are likewise obtained entirely from the reader.
                return m_dataReader.GetIfxRowId(i);
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446891091u, 0, traceData);
                }
            }
        }
        
        /// <summary>
        /// Gets the Prireria decimal value.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public IfxDecimal GetIfxDecimal(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890781u, 13u, 0, i);
            }

            try
            {
                // The checked Ifx getters follow this order. IsDBNull is tested first. Only for a
                // null value must the wrapper's DWType match the getter's own type to return the
                // Null value; a null in a column of another type throws the ADP.InvalidCast
                // exception. A non-null value is read from the wrapper property without a DWType
                // test, so converting a mismatched non-null value is left to that property.
                if (IsDBNull(i))
                {
                    // For example, a null column whose DWType is IfxDecimal gives IfxDecimal.Null,
                    // while a null Int32 column requested here throws.
                    if (m_dataWrappers[i].DWType == DWTypes.IfxDecimal)
                    {
                        return IfxDecimal.Null;
                    }
                    else
                    {
                        throw ADP.InvalidCast();
                    }
                }
                else
                {
                    // The wrapper's own IfxDecimal is returned as it is, not rebuilt from a
                    // decimal.
                    return m_dataWrappers[i].IfxDecimalValue;
                }
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890781u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the Prireria decimalfloat value.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public IfxDecimalFloat GetIfxDecimalFloat(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446891260u, 13u, 0, i);
            }

            try
            {
                // Unlike the other checked getters, a null value returns IfxDecimalFloat.Null for
                // any DWType. No type test is made on either path.
                if (IsDBNull(i))
                {
                    return IfxDecimalFloat.Null;
                }
                else
                {
                    return m_dataWrappers[i].IfxDecimalFloatValue;
                }
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446891260u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// This forwards to the reader's GetIfxString, adding only tracing around the call.
        /// </summary>
        public IfxString GetIfxString(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890787u, 13u, 0, i);
            }

            try
            {
                return m_dataReader.GetIfxString(i);
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890787u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// This forwards to the reader's GetIfxXml, adding only tracing around the call.
        /// </summary>
        public IfxXml GetIfxXml(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890792u, 13u, 0, i);
            }

            try
            {
                return m_dataReader.GetIfxXml(i);
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890792u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the Prireria date value.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public IfxDate GetIfxDate(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890780u, 13u, 0, i);
            }

            try
            {
                if (IsDBNull(i))
                {
                    // The null test matches DWTypes.DateTime, the same type GetDate requires, not
                    // DWTypes.IfxDateTime. A null DateTime column therefore gives IfxDate.Null
                    // here, while GetIfxDateTime would throw for it.
                    if (m_dataWrappers[i].DWType == DWTypes.DateTime)
                    {
                        return IfxDate.Null;
                    }
                    else
                    {
                        throw ADP.InvalidCast();
                    }
                }
                else
                {
                    // The IfxDate is built from IfxDateTimeValue.Value, the DateTime held by the
                    // wrapper's IfxDateTime, rather than from DateTimeValue.
                    return new IfxDate(m_dataWrappers[i].IfxDateTimeValue.Value);
                }
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890780u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the Prireria double value.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public IfxDouble GetIfxDouble(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890782u, 13u, 0, i);
            }

            try
            {
                if (IsDBNull(i))
                {
                    // Null is accepted only for DWTypes.Double columns.
                    if (m_dataWrappers[i].DWType == DWTypes.Double)
                    {
                        return IfxDouble.Null;
                    }
                    else
                    {
                        throw ADP.InvalidCast();
                    }
                }
                else
                {
                    // A non-null value is wrapped from DoubleValue, so GetIfxDouble and GetDouble
                    // read the same property.
                    return new IfxDouble(m_dataWrappers[i].DoubleValue);
                }
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890782u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the Prireria Int16 value.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public IfxInt16 GetIfxInt16(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890783u, 13u, 0, i);
            }

            try
            {
                if (IsDBNull(i))
                {
                    // Only a null Int16 column gives IfxInt16.Null. For example, a null Int32
                    // column requested with GetIfxInt16 throws, although GetIfxInt32 would return
                    // IfxInt32.Null for it.
                    if (m_dataWrappers[i].DWType == DWTypes.Int16)
                    {
                        return IfxInt16.Null;
                    }
                    else
                    {
                        throw ADP.InvalidCast();
                    }
                }
                else
                {
                    // A non-null value is wrapped from Int16Value, the same property GetInt16
                    // returns unwrapped.
                    return new IfxInt16(m_dataWrappers[i].Int16Value);
                }
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890783u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the Prireria int value.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public IfxInt32 GetIfxInt32(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890784u, 13u, 0, i);
            }

            try
            {
                if (IsDBNull(i))
                {
                    // Null is accepted only for DWTypes.Int32 columns.
                    if (m_dataWrappers[i].DWType == DWTypes.Int32)
                    {
                        return IfxInt32.Null;
                    }
                    else
                    {
                        throw ADP.InvalidCast();
                    }
                }
                else
                {
                    // A non-null value is wrapped from Int32Value, the same property GetInt32
                    // returns unwrapped.
                    return new IfxInt32(m_dataWrappers[i].Int32Value);
                }
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890784u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the Prireria Int64 value.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public IfxInt64 GetIfxInt64(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890785u, 13u, 0, i);
            }

            try
            {
                if (IsDBNull(i))
                {
                    // Null is accepted only for DWTypes.Int64 columns.
                    if (m_dataWrappers[i].DWType == DWTypes.Int64)
                    {
                        return IfxInt64.Null;
                    }
                    else
                    {
                        throw ADP.InvalidCast();
                    }
                }
                else
                {
                    // A non-null value is wrapped from Int64Value, the same property GetInt64
                    // returns unwrapped.
                    return new IfxInt64(m_dataWrappers[i].Int64Value);
                }
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890785u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the Prireria real value.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public IfxReal GetIfxReal(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890786u, 13u, 0, i);
            }

            try
            {
                if (IsDBNull(i))
                {
                    // This getter maps to DWTypes.Single for the null test.
                    if (m_dataWrappers[i].DWType == DWTypes.Single)
                    {
                        return IfxReal.Null;
                    }
                    else
                    {
                        throw ADP.InvalidCast();
                    }
                }
                else
                {
                    // A non-null value is wrapped from SingleValue, the same property GetFloat
                    // reads.
                    return new IfxReal(m_dataWrappers[i].SingleValue);
                }
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890786u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the Prireria real370 value.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public IfxReal370 GetIfxReal370(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446891083u, 13u, 0, i);
            }

            try
            {
                if (IsDBNull(i))
                {
                    // The wrapper already holds an IfxReal370, which is returned as it is for a
                    // non-null value.
                    if (m_dataWrappers[i].DWType == DWTypes.IfxReal370)
                    {
                        return IfxReal370.Null;
                    }
                    else
                    {
                        throw ADP.InvalidCast();
                    }
                }
                else
                {
                    return m_dataWrappers[i].IfxReal370Value;
                }
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446891083u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// The same null rule as the other checked getters applies here, keyed on DWTypes.TimeSpan.
        /// A non-null value is wrapped from TimeSpanValue, the property that GetTime and
        /// GetTimeSpan return unwrapped.
        /// </summary>
        public IfxTime GetIfxTime(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890788u, 13u, 0, i);
            }

            try
            {
                if (IsDBNull(i))
                {
                    if (m_dataWrappers[i].DWType == DWTypes.TimeSpan)
                    {
                        return IfxTime.Null;
                    }
                    else
                    {
                        throw ADP.InvalidCast();
                    }
                }
                else
                {
                    return new IfxTime(m_dataWrappers[i].TimeSpanValue);
                }
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890788u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Gets the Prireria date time value.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <returns></returns>
        public IfxDateTime GetIfxDateTime(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890789u, 13u, 0, i);
            }

            try
            {
                if (IsDBNull(i))
                {
                    // The Null value requires DWTypes.IfxDateTime, which is a different type from
                    // the DWTypes.DateTime test in GetIfxDate and GetDate.
                    if (m_dataWrappers[i].DWType == DWTypes.IfxDateTime)
                    {
                        return IfxDateTime.Null;
                    }
                    else
                    {
                        throw ADP.InvalidCast();
                    }
                }
                else
                {
                    // The wrapper's own IfxDateTime is returned as it is; GetIfxDate reads the
                    // DateTime inside this same property.
                    return m_dataWrappers[i].IfxDateTimeValue;
                }
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446890789u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Character large objects are obtained entirely from the reader, with tracing added around
        /// the call.
        /// </summary>
        public IfxClob GetIfxClob(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446891212u, 13u, 0, i);
            }

            try
            {
                return m_dataReader.GetIfxClob(i);
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446891212u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// Binary large objects are obtained entirely from the reader, with tracing added around
        /// the call.
        /// </summary>
        public IfxBlob GetIfxBlob(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446891211u, 13u, 0, i);
            }

            try
            {
                return m_dataReader.GetIfxBlob(i);
            }
            finally
            {
                if (trace)
                {
                    IfxTrace.PDExit(446891211u, 0, traceData);
                }
            }
        }

        /// <summary>
        /// The XML members from here down call the reader without try/finally. If the reader
        /// throws, the exit record is not written and only the entry record appears in the trace.
        /// </summary>
        public XmlReader GetXmlReader(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890813u, 13u, 0, i);
            }

            // The result is held in a local so that the exit trace can be written between the
            // reader call and the return.
            XmlReader retReader = m_dataReader.GetXmlReader(i);

            if (trace)
            {
                IfxTrace.PDExit(446890813u, 0, traceData);
            }

            return retReader;
        }

        /// <summary>
        /// This has the same shape as GetXmlReader, forwarding to the reader's GetXmlSaxReader.
        /// </summary>
        public XmlReader GetXmlSaxReader(int i)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890814u, 13u, 0, i);
            }

            XmlReader retReader = m_dataReader.GetXmlSaxReader(i);

            if (trace)
            {
                IfxTrace.PDExit(446890814u, 0, traceData);
            }

            return retReader;
        }

        /// <summary>
        /// Three overloads fetch a schema set: by column ordinal, by a long object id, and by an
        /// IfxXsrObjectId. Each one forwards to the matching reader overload.
        /// </summary>
        public XmlSchemaSet GetXmlSchemaSet(int column)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890818u, 13u, 0, column);
            }

            XmlSchemaSet retReader = m_dataReader.GetXmlSchemaSet(column);

            if (trace)
            {
                IfxTrace.PDExit(446890818u, 0, traceData);
            }

            return retReader;
        }

        public XmlSchemaSet GetXmlSchemaSet(long xsrObjectId)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                // The long id is traced in its string form.
                IfxTrace.PDEntry1(446890819u, 6u, 0, xsrObjectId.ToString());
            }

            XmlSchemaSet retReader = m_dataReader.GetXmlSchemaSet(xsrObjectId);

            if (trace)
            {
                IfxTrace.PDExit(446890819u, 0, traceData);
            }

            return retReader;
        }

        public XmlSchemaSet GetXmlSchemaSet(IfxXsrObjectId xsrObjectId)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                // The id is traced through its Value converted to a string, so Value is read
                // before the reader is called.
                IfxTrace.PDEntry1(446890820u, 6u, 0, xsrObjectId.Value.ToString());
            }

            XmlSchemaSet retReader = m_dataReader.GetXmlSchemaSet(xsrObjectId);

            if (trace)
            {
                IfxTrace.PDExit(446890820u, 0, traceData);
            }

            return retReader;
        }

        /// <summary>
        /// This returns the column's IfxXsrObjectId from the reader, which is the type that the
        /// last GetXmlSchemaSet overload accepts.
        /// </summary>
        public IfxXsrObjectId GetIfxXsrObjectId(int column)
        {
            bool trace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong traceData = 0;
            if (trace)
            {
                IfxTrace.PDEntry1(446890793u, 13u, 0, column);
            }

            IfxXsrObjectId retObjId = m_dataReader.GetIfxXsrObjectId(column);

            if (trace)
            {
                IfxTrace.PDExit(446890793u, 0, traceData);
            }

            return retObjId;
        }
    }

}
