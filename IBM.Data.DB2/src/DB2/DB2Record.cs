/*
 * Exposes one row of a DB2DataReader through the IDataRecord and IDB2GetTypedData interfaces. The
 * record keeps the reader and the reader's per-column data wrapper collection. Numeric, date/time,
 * decimal and null checks read the wrappers directly. Names, metadata, strings, characters, large
 * objects, XML and DB2Values go through the reader instead. Every member uses the same tracing
 * pattern: it decides once whether tracing is on, calls PDEntry, then calls PDExit with the same
 * id, mostly from a finally block. The DB2-typed getters check IsDBNull first and return the
 * type's Null value only when the wrapper's DWType matches, and throw otherwise.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Xml;
using System.Xml.Schema;
using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
    /// <summary>
    /// Deriving from MarshalByRefObject means a record handed across an application domain boundary
    /// is reached through a proxy, not serialized by value. The column-index parameter i is passed
    /// unchecked to the wrappers or the reader, so an out-of-range index fails in whichever of
    /// those handles the call.
    /// </summary>
    public sealed class DB2Record : MarshalByRefObject, IDB2GetTypedData, IDataRecord, IDisposable
    {
        // fields
        private DB2DataReader m_dataReader;
        /// <summary>
        /// Column wrappers indexed by ordinal, taken from the reader's DataWrappers property at
        /// construction. GetValue, the indexers, IsDBNull and the typed numeric and date/time
        /// getters read values and DWType from these wrappers without going through the reader.
        /// </summary>
        private DB2DataWrapperCollection m_dataWrappers;
        /// <summary>
        /// Column count supplied by the constructor's caller, not counted from the wrapper
        /// collection. It is returned by FieldCount and is the upper bound GetValues uses when
        /// copying values.
        /// </summary>
        private int m_fieldCount;

        // constructors
        internal DB2Record(DB2DataReader dataReader, int fieldCount)
        {
            // The && short-circuits, so DB2Trace.IsTraceOn is not consulted once the runtime has
            // begun shutting down. The result is kept in a local so the later PDExit check uses
            // the same decision as PDEntry, which keeps entry and exit records paired even if
            // tracing is switched during the call.
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry (446825237u);
            }

            m_dataReader = dataReader;
            // The wrapper collection reference is read once here. Every later wrapper-based getter
            // uses this stored reference rather than asking the reader again.
            m_dataWrappers = dataReader.DataWrappers;

            // The count is stored as given and is not compared with the wrapper collection here.
            // GetValues relies on it as the limit of its loop.
            m_fieldCount = fieldCount;

            if (traceOn)
            {
                DB2Trace.PDExit (446825237u, 0, 0UL);
            }
        }

        // dispose
        public void Dispose ()
        {
            // Disposing a record disposes the entire reader through its IDisposable
            // implementation, so the reader and every record built from it stop being usable
            // together. This method has no try/finally, so if the reader's Dispose throws, PDExit
            // is not reached.
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry (446890774u);
            }

            ((IDisposable)m_dataReader).Dispose ();

            if (traceOn)
            {
                DB2Trace.PDExit (446890774u, 0, 0UL);
            }
        }

        // properties
        public int FieldCount
        {
            get
            {
                bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                if (traceOn)
                {
                    DB2Trace.PDEntry (446890775u);
                }

                // The return value is read before the finally block runs, so PDExit is traced
                // after the value has been obtained but before the caller receives it.
                try
                {
                    return m_fieldCount;
                }
                finally
                {
                    if (traceOn)
                    {
                        DB2Trace.PDExit (446890775u, 0, 0UL);
                    }
                }
            }
        }

        /// <summary>
        /// The attribute hides this member from editor completion. The body always throws the
        /// exception built by ADP.NotSupported, so nested data readers cannot be obtained from a
        /// record. The finally block still emits PDExit as the exception leaves.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IDataReader GetData (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry (446890796u);
            }

            try
            {
                throw ADP.NotSupported ();
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890796u, 0, 0UL);
                }
            }
        }

        // indexers
        public object this[int i]
        {
            get
            {
                bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                if (traceOn)
                {
                    // PDEntry1 also records the requested column index, boxed as an object. Every
                    // index-taking getter below follows this same pattern.
                    DB2Trace.PDEntry1 (446890825u, 13u, 0, (object)i);
                }
            
                try
                {
                    // This is the same wrapper read as GetValue(i). The object returned, and how a
                    // null column is represented, is decided by the wrapper's GetValue.
                    return m_dataWrappers[i].GetValue ();
                }
                finally
                {
                    if (traceOn)
                    {
                        DB2Trace.PDExit (446890825u, 0, 0UL);
                    }
                }
            }
        }

        public object this[string value]
        {
            get
            {
                bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                if (traceOn)
                {
                    DB2Trace.PDEntry (446890826u);
                }

                try
                {
                    // The name is resolved to an ordinal by the reader first, and then the wrapper
                    // at that ordinal is read. An unknown name fails inside the reader's
                    // GetOrdinal before any wrapper is touched.
                    return m_dataWrappers[m_dataReader.GetOrdinal (value)].GetValue ();
                }
                finally
                {
                    if (traceOn)
                    {
                        DB2Trace.PDExit (446890826u, 0, 0UL);
                    }
                }
            }
        }

        // methods
        public string GetDataTypeName (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890797u, 13u, 0, (object)i);
            }

            try
            {
                // The type name comes from the reader's column metadata, not from the wrapper, so
                // it does not depend on which typed getter is later used.
                return m_dataReader.GetDataTypeName (i);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890797u, 0, 0UL);
                }
            }
        }

        public Type GetFieldType (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890802u, 13u, 0, (object)i);
            }

            try
            {
                // Reported by the reader. This reported type is separate from the wrapper's
                // DWType, which governs the Null checks in the DB2-typed getters below.
                return m_dataReader.GetFieldType (i);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890802u, 0, 0UL);
                }
            }
        }

        public string GetName (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890808u, 13u, 0, (object)i);
            }

            try
            {
                // The column name is looked up by the reader. It is the inverse of GetOrdinal for
                // names the reader can resolve.
                return m_dataReader.GetName (i);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890808u, 0, 0UL);
                }
            }
        }

        public int GetOrdinal (string value)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry (446890809u);
            }

            try
            {
                // Exposed directly so callers can resolve a name once and then use the faster
                // index-based getters.
                return m_dataReader.GetOrdinal (value);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890809u, 0, 0UL);
                }
            }
        }

        public object GetValue (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890813u, 13u, 0, (object)i);
            }

            try
            {
                // This is the same wrapper call the integer indexer makes. Converting or boxing
                // the value is left to the wrapper.
                return m_dataWrappers[i].GetValue ();
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890813u, 0, 0UL);
                }
            }
        }

        public int GetValues (object[] values)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry (446890814u);
            }

            try
            {
                // Copies only as many columns as both the array and m_fieldCount allow. For
                // example, with 5 fields a 3-element array gets columns 0 to 2 and 3 is returned.
                // An 8-element array gets columns 0 to 4, slots 5 to 7 are left untouched, and 5
                // is returned. An empty array returns 0, and a null array throws on values.Length.
                int min = Math.Min (values.Length, m_fieldCount);
                for (int i = 0; i < min; i++)
                {
                    values[i] = m_dataWrappers[i].GetValue ();
                }
                return min;
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890814u, 0, 0UL);
                }
            }
        }

        public bool IsDBNull (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890823u, 13u, 0, (object)i);
            }

            try
            {
                // Reads the wrapper's DBNull flag. The DB2-typed getters below call this first so
                // that a null column is mapped to the matching type's Null value instead of being
                // converted.
                return m_dataWrappers[i].DBNull;
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890823u, 0, 0UL);
                }
            }
        }

        public byte GetByte (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890777u, 13u, 0, (object)i);
            }

            try
            {
                // Always throws the exception built by ADP.InvalidCast, whatever the column type,
                // so no column can be read as a byte through a record. The index is only traced.
                throw ADP.InvalidCast ();
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890777u, 0, 0UL);
                }
            }
        }

        public char GetChar (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890779u, 13u, 0, (object)i);
            }

            try
            {
                // Character reads go through the reader rather than a wrapper, so any conversion
                // or error for non-character columns comes from the reader.
                return m_dataReader.GetChar (i);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890779u, 0, 0UL);
                }
            }
        }

        public short GetInt16 (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890805u, 13u, 0, (object)i);
            }

            try
            {
                // The Int16Value property of the wrapper decides what happens when the column
                // holds another type or is null. No DWType check is made here.
                return m_dataWrappers[i].Int16Value;
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890805u, 0, 0UL);
                }
            }
        }

        public int GetInt32 (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890806u, 13u, 0, (object)i);
            }

            try
            {
                // As with GetInt16, conversion and null handling are left to the wrapper's
                // Int32Value.
                return m_dataWrappers[i].Int32Value;
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890806u, 0, 0UL);
                }
            }
        }

        public long GetInt64 (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890807u, 13u, 0, (object)i);
            }

            try
            {
                // As with the other integer getters, conversion and null handling are left to the
                // wrapper's Int64Value.
                return m_dataWrappers[i].Int64Value;
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890807u, 0, 0UL);
                }
            }
        }

        public bool GetBoolean (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890776u, 13u, 0, (object)i);
            }

            try
            {
                // Always throws the exception built by ADP.InvalidCast, the same way GetByte does,
                // so boolean reads are not offered through a record.
                throw ADP.InvalidCast ();
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890776u, 0, 0UL);
                }
            }
        }

        public float GetFloat (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890803u, 13u, 0, (object)i);
            }

            try
            {
                // The float is read from the wrapper's SingleValue. GetDB2Real below uses the same
                // property when the column is not null.
                return m_dataWrappers[i].SingleValue;
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890803u, 0, 0UL);
                }
            }
        }

        public DateTime GetDate (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890798u, 13u, 0, (object)i);
            }

            try
            {
                // Stricter than GetDateTime: only a wrapper whose DWType is DateTime is accepted,
                // and every other wrapper type throws the exception built by ADP.InvalidCast
                // without touching DateTimeValue.
                if (m_dataWrappers [i].DWType == DWTypes.DateTime)
                {
                    return m_dataWrappers [i].DateTimeValue;
                }

                throw ADP.InvalidCast ();
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890798u, 0, 0UL);
                }
            }
        }

        public DateTime GetDateTime (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890799u, 13u, 0, (object)i);
            }

            try
            {
                // No DWType check is made here, so whether a non-date column converts or throws is
                // up to the wrapper's DateTimeValue.
                return m_dataWrappers[i].DateTimeValue;
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890799u, 0, 0UL);
                }
            }
        }

        public decimal GetDecimal (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890800u, 13u, 0, (object)i);
            }

            try
            {
                // Reads the wrapper's DB2Decimal and then its Value. A null column's behaviour is
                // therefore decided by DB2Decimal.Value, not by IsDBNull here.
                return m_dataWrappers[i].DB2DecimalValue.Value;
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890800u, 0, 0UL);
                }
            }
        }

        public double GetDouble (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890801u, 13u, 0, (object)i);
            }

            try
            {
                return m_dataWrappers[i].DoubleValue;
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890801u, 0, 0UL);
                }
            }
        }

        public Guid GetGuid (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890804u, 13u, 0, (object)i);
            }

            try
            {
                // Always throws the exception built by ADP.InvalidCast, so GUID reads are not
                // offered through a record.
                throw ADP.InvalidCast ();
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890804u, 0, 0UL);
                }
            }
        }

        public string GetString (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890810u, 13u, 0, (object)i);
            }

            try
            {
                // Strings come from the reader, unlike the numeric getters, so character
                // conversion is handled in one place with the reader's own GetString.
                return m_dataReader.GetString (i);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890810u, 0, 0UL);
                }
            }
        }

        public TimeSpan GetTime (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890811u, 13u, 0, (object)i);
            }

            try
            {
                // This returns the same wrapper property as GetTimeSpan. The two names are
                // interchangeable here.
                return m_dataWrappers[i].TimeSpanValue;
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890811u, 0, 0UL);
                }
            }
        }

        public TimeSpan GetTimeSpan (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890812u, 13u, 0, (object)i);
            }

            try
            {
                // This is identical to GetTime. Both read the wrapper's TimeSpanValue with no
                // DWType check.
                return m_dataWrappers[i].TimeSpanValue;
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890812u, 0, 0UL);
                }
            }
        }

        public long GetBytes (int i, long dataIndex, byte[] buffer, int bufferIndex, int length)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry (446890778u);
            }

            try
            {
                // All chunking arguments are forwarded unchanged. The offset, buffer bounds and
                // the returned count follow the reader's GetBytes.
                return m_dataReader.GetBytes(i, dataIndex, buffer, bufferIndex, length);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890778u, 0, 0UL);
                }
            }
        }

        public long GetChars (int i, long dataIndex, char[] buffer, int bufferIndex, int length)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry (446890780u);
            }

            try
            {
                // All chunking arguments are forwarded unchanged. The offsets and the returned
                // character count follow the reader's GetChars.
                return m_dataReader.GetChars(i, dataIndex, buffer, bufferIndex, length);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890780u, 0, 0UL);
                }
            }
        }

        public object GetDB2Value (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890792u, 13u, 0, (object)i);
            }

            try
            {
                // The DB2-typed value object is built by the reader, not from the wrapper that
                // GetValue uses.
                return m_dataReader.GetDB2Value(i);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890792u, 0, 0UL);
                }
            }
        }

        public int GetDB2Values (object[] values)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry (446890793u);
            }

            try
            {
                // Delegates the whole copy to the reader, so the count returned follows the
                // reader's rules and is not limited by m_fieldCount, unlike GetValues.
                return m_dataReader.GetDB2Values (values);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890793u, 0, 0UL);
                }
            }
        }

        public DB2Binary GetDB2Binary (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890781u, 13u, 0, (object)i);
            }

            try
            {
                return m_dataReader.GetDB2Binary(i);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890781u, 0, 0UL);
                }
            }
        }

        public DB2RowId GetDB2RowId (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446891093u, 13u, 0, (object)i);
            }

            try
            {
                return m_dataReader.GetDB2RowId(i);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446891093u, 0, 0UL);
                }
            }
        }

        public DB2Decimal GetDB2Decimal (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890783u, 13u, 0, (object)i);
            }

            try
            {
                // A null column is accepted only when the wrapper's DWType is DB2Decimal. For
                // example, a null DB2Decimal column returns DB2Decimal.Null, while a null column
                // whose DWType is Int32 throws. A non-null column returns the wrapper's value
                // without a DWType check.
                if (IsDBNull (i))
                {
                    if (m_dataWrappers [i].DWType == DWTypes.DB2Decimal)
                    {
                        return DB2Decimal.Null;
                    }
                    throw ADP.InvalidCast ();
                }
                return m_dataWrappers[i].DB2DecimalValue;
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890783u, 0, 0UL);
                }
            }
        }

        public DB2DecimalFloat GetDB2DecimalFloat (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446891262u, 13u, 0, (object)i);
            }

            try
            {
                // Unlike the neighbouring typed getters, a null column returns
                // DB2DecimalFloat.Null whatever the wrapper's DWType is. Only non-null columns go
                // through the wrapper's DB2DecimalFloatValue.
                if (IsDBNull (i))
                {
                    return DB2DecimalFloat.Null;
                }
                return m_dataWrappers[i].DB2DecimalFloatValue;
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446891262u, 0, 0UL);
                }
            }
        }

        public DB2String GetDB2String (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890789u, 13u, 0, (object)i);
            }

            try
            {
                return m_dataReader.GetDB2String (i);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890789u, 0, 0UL);
                }
            }
        }

        public DB2Xml GetDB2Xml (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890794u, 13u, 0, (object)i);
            }

            try
            {
                return m_dataReader.GetDB2Xml(i);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890794u, 0, 0UL);
                }
            }
        }

        public DB2Date GetDB2Date (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890782u, 13u, 0, (object)i);
            }

            try
            {
                if (IsDBNull (i))
                {
                    // A null date is accepted only for DateTime wrappers. A non-null date is built
                    // from the wrapper's timestamp value, so the conversion from timestamp to date
                    // happens in the DB2Date constructor.
                    if (m_dataWrappers [i].DWType == DWTypes.DateTime)
                    {
                        return IBM.Data.DB2Types.DB2Date.Null;
                    }
                    throw ADP.InvalidCast ();
                }
                return new IBM.Data.DB2Types.DB2Date(m_dataWrappers[i].DB2TimeStampValue.Value);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890782u, 0, 0UL);
                }
            }
        }

        public DB2Double GetDB2Double (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890784u, 13u, 0, (object)i);
            }

            try
            {
                if (IsDBNull (i))
                {
                    // A null column returns DB2Double.Null only when the DWType is Double.
                    // Otherwise the plain double from DoubleValue is wrapped in a new DB2Double.
                    if (m_dataWrappers [i].DWType == DWTypes.Double)
                    {
                        return DB2Double.Null;
                    }
                    throw ADP.InvalidCast ();
                }
                return new IBM.Data.DB2Types.DB2Double(m_dataWrappers[i].DoubleValue);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890784u, 0, 0UL);
                }
            }
        }

        public DB2Int16 GetDB2Int16 (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890785u, 13u, 0, (object)i);
            }

            try
            {
                if (IsDBNull (i))
                {
                    // A null column maps to DB2Int16.Null only for Int16 wrappers. A non-null
                    // column is read through Int16Value and wrapped, so conversion from other
                    // types is left to the wrapper.
                    if (m_dataWrappers [i].DWType == DWTypes.Int16)
                    {
                        return DB2Int16.Null;
                    }
                    throw ADP.InvalidCast ();
                }
                return new IBM.Data.DB2Types.DB2Int16(m_dataWrappers[i].Int16Value);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890785u, 0, 0UL);
                }
            }
        }

        public DB2Int32 GetDB2Int32 (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890786u, 13u, 0, (object)i);
            }

            try
            {
                if (IsDBNull (i))
                {
                    // A null column maps to DB2Int32.Null only for Int32 wrappers. A non-null
                    // column is read through Int32Value and wrapped in a new DB2Int32.
                    if (m_dataWrappers [i].DWType == DWTypes.Int32)
                    {
                        return DB2Int32.Null;
                    }
                    throw ADP.InvalidCast ();
                }
                return new IBM.Data.DB2Types.DB2Int32(m_dataWrappers[i].Int32Value);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890786u, 0, 0UL);
                }
            }
        }

        public DB2Int64 GetDB2Int64 (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890787u, 13u, 0, (object)i);
            }

            try
            {
                if (IsDBNull (i))
                {
                    // A null column maps to DB2Int64.Null only for Int64 wrappers. A non-null
                    // column is read through Int64Value and wrapped in a new DB2Int64.
                    if (m_dataWrappers [i].DWType == DWTypes.Int64)
                    {
                        return DB2Int64.Null;
                    }
                    throw ADP.InvalidCast ();
                }
                return new IBM.Data.DB2Types.DB2Int64(m_dataWrappers[i].Int64Value);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890787u, 0, 0UL);
                }
            }
        }

        public DB2Real GetDB2Real (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890788u, 13u, 0, (object)i);
            }

            try
            {
                if (IsDBNull (i))
                {
                    // A null column maps to DB2Real.Null only when the DWType is Single. A
                    // non-null column is built from SingleValue, the same property GetFloat
                    // returns.
                    if (m_dataWrappers [i].DWType == DWTypes.Single)
                    {
                        return DB2Real.Null;
                    }
                    throw ADP.InvalidCast ();
                }
                return new IBM.Data.DB2Types.DB2Real(m_dataWrappers[i].SingleValue);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890788u, 0, 0UL);
                }
            }
        }

        public DB2Real370 GetDB2Real370 (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446891085u, 13u, 0, (object)i);
            }

            try
            {
                if (IsDBNull (i))
                {
                    // A null column is accepted only for DB2Real370 wrappers. A non-null column
                    // returns the wrapper's ready-made DB2Real370 value instead of constructing
                    // one here.
                    if (m_dataWrappers [i].DWType == DWTypes.DB2Real370)
                    {
                        return DB2Real370.Null;
                    }
                    throw ADP.InvalidCast ();
                }
                return m_dataWrappers[i].DB2Real370Value;
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446891085u, 0, 0UL);
                }
            }
        }

        public DB2Time GetDB2Time (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890790u, 13u, 0, (object)i);
            }

            try
            {
                if (IsDBNull (i))
                {
                    // A null time is accepted only for TimeSpan wrappers. A non-null column wraps
                    // TimeSpanValue, the same value GetTime and GetTimeSpan return.
                    if (m_dataWrappers [i].DWType == DWTypes.TimeSpan)
                    {
                        return DB2Time.Null;
                    }
                    throw ADP.InvalidCast ();
                }
                return new IBM.Data.DB2Types.DB2Time(m_dataWrappers[i].TimeSpanValue);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890790u, 0, 0UL);
                }
            }
        }

        public DB2TimeStamp GetDB2TimeStamp (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890791u, 13u, 0, (object)i);
            }

            try
            {
                if (IsDBNull (i))
                {
                    // A null column is accepted only for DB2TimeStamp wrappers. A non-null column
                    // returns the wrapper's DB2TimeStamp value, the same value GetDB2Date
                    // converts.
                    if (m_dataWrappers [i].DWType == DWTypes.DB2TimeStamp)
                    {
                        return DB2TimeStamp.Null;
                    }
                    throw ADP.InvalidCast ();
                }
                return m_dataWrappers[i].DB2TimeStampValue;
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890791u, 0, 0UL);
                }
            }
        }

        public DB2DateTime GetDB2DateTime (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890791u, 13u, 0, (object)i);
            }

            try
            {
                if (IsDBNull (i))
                {
                    // Null acceptance checks for a DB2TimeStamp wrapper, as GetDB2TimeStamp does.
                    // A non-null column returns the wrapper's separate DB2DateTimeValue.
                    if (m_dataWrappers [i].DWType == DWTypes.DB2TimeStamp)
                    {
                        return DB2DateTime.Null;
                    }
                    throw ADP.InvalidCast ();
                }
                return m_dataWrappers[i].DB2DateTimeValue;
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446890791u, 0, 0UL);
                }
            }
        }

        public DB2Clob GetDB2Clob (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446891214u, 13u, 0, (object)i);
            }

            try
            {
                // Large-object values are produced by the reader, not by the wrappers.
                return m_dataReader.GetDB2Clob(i);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446891214u, 0, 0UL);
                }
            }
        }

        public DB2Blob GetDB2Blob (int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446891213u, 13u, 0, (object)i);
            }

            try
            {
                // As with CLOBs, the reader builds the binary large-object value.
                return m_dataReader.GetDB2Blob(i);
            }
            finally
            {
                if (traceOn)
                {
                    DB2Trace.PDExit (446891213u, 0, 0UL);
                }
            }
        }

        public XmlReader GetXmlReader(int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890815u, 13u, 0, (object)i);
            }

            // These XML members have no try/finally, so if the reader call throws, PDExit is not
            // recorded for this entry.
            XmlReader xmlReader = m_dataReader.GetXmlReader(i);

            if (traceOn)
            {
                DB2Trace.PDExit (446890815u, 0, 0UL);
            }

            return xmlReader;
        }

        public XmlReader GetXmlSaxReader(int i)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890816u, 13u, 0, (object)i);
            }

            // Same shape as GetXmlReader, but the reader supplies its SAX-style XML reader for the
            // column.
            XmlReader xmlReader = m_dataReader.GetXmlSaxReader(i);

            if (traceOn)
            {
                DB2Trace.PDExit (446890816u, 0, 0UL);
            }

            return xmlReader;
        }

        public XmlSchemaSet GetXmlSchemaSet (int column)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890820u, 13u, 0, (object)column);
            }

            // This overload takes a column index and traces it boxed, like the other column
            // getters.
            XmlSchemaSet xss = m_dataReader.GetXmlSchemaSet(column);

            if (traceOn)
            {
                DB2Trace.PDExit (446890820u, 0, 0UL);
            }

            return xss;
        }

        public XmlSchemaSet GetXmlSchemaSet (long xsrObjectId)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                // The schema object id is traced as a string together with a different PDEntry1
                // argument from the column-index overloads. The ToString call runs only when
                // tracing is on.
                DB2Trace.PDEntry1 (446890821u, 6u, 0, xsrObjectId.ToString ());
            }

            XmlSchemaSet xss = m_dataReader.GetXmlSchemaSet(xsrObjectId);

            if (traceOn)
            {
                DB2Trace.PDExit (446890821u, 0, 0UL);
            }

            return xss;
        }

        public XmlSchemaSet GetXmlSchemaSet(DB2XsrObjectId xsrObjectId)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                // The id's Value is read and formatted only when tracing is on. Resolving the
                // schema set is left entirely to the reader.
                DB2Trace.PDEntry1 (446890822u, 6u, 0, xsrObjectId.Value.ToString ());
            }

            XmlSchemaSet xss = m_dataReader.GetXmlSchemaSet(xsrObjectId);

            if (traceOn)
            {
                DB2Trace.PDExit (446890822u, 0, 0UL);
            }

            return xss;
        }

        public DB2XsrObjectId GetDB2XsrObjectId (int column)
        {
            bool traceOn = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            if (traceOn)
            {
                DB2Trace.PDEntry1 (446890795u, 13u, 0, (object)column);
            }

            // The XML schema object id for the column comes from the reader. It can then be passed
            // to the GetXmlSchemaSet(DB2XsrObjectId) overload above.
            DB2XsrObjectId xsrObjectId = m_dataReader.GetDB2XsrObjectId(column);

            if (traceOn)
            {
                DB2Trace.PDExit (446890795u, 0, 0UL);
            }

            return xsrObjectId;
        }
    }
} // namespace IBM.Data.DB2
