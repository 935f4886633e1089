/*
 * Wraps one row of an IfxDataReader as an editable record. Most reads and writes go to a
 * per-column IfxDataWrapperCollection taken from that reader, while strings, chars, bytes, binary,
 * row ids, large objects and XML are read straight from the reader. The constructor captures the
 * reader's wrappers, metadata and the quoted name of column 0's base table, keeps the caller's
 * column count, and stops the reader from re-querying key schema. Typed getters and setters index
 * the wrappers by ordinal. The Ifx-typed getters return that type's Null for a null column only
 * when the wrapper type matches, and throw an invalid-cast error otherwise. GetParamInfoList turns
 * the wrappers, metadata and table name into insert parameters and command text, and every public
 * member brackets its work with entry and exit trace records that are written only while tracing
 * is on.
 */
namespace IBM.Data.Prireria {
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using IBM.Data.Prireria;
using PrireriaDbExceptionClass = IBM.Data.Prireria.IfxException;

/// <summary>
/// Implements the typed-get interface, the typed-set interface and IDataRecord over the same
/// wrapper collection, so for a given ordinal the Set calls and the wrapper-backed Get calls work
/// on the same wrapper object. Deriving from MarshalByRefObject means instances cross
/// application-domain boundaries by reference rather than being serialized by value.
/// </summary>
internal class IfxUpdatableRecord : MarshalByRefObject,
	IIfxGetTypedData, IIfxSetTypedData, IDataRecord, IDisposable
{
    /// <summary>
    /// The result set that created this record. It is read only by IsChildOf, which compares it by
    /// reference.
    /// </summary>
    IfxResultSet    m_creator;
    /// <summary>
    /// Reader the record is built on. It supplies the wrappers, metadata and base table name at
    /// construction, answers the name, type and ordinal lookups and the reader-backed getters, and
    /// is disposed when the record is disposed.
    /// </summary>
    IfxDataReader   m_dataReader;
    /// <summary>
    /// Column count supplied by the caller rather than read from the reader. FieldCount reports it,
    /// and it bounds the loops in GetValues, GetIfxValues and SetValues, so it must not exceed the
    /// number of wrappers.
    /// </summary>
    int             m_fieldCount;
    IfxDataDescriptor   m_outputDD;
	/// <summary>
	/// Column metadata taken from the reader. It is used only when GetParamInfoList builds insert
	/// parameters; the getters ask the reader directly for names, types and ordinals.
	/// </summary>
	MetaData []		m_metaData = null;

	/// <summary>
	/// Quoted, qualified base table name resolved from column 0 at construction. It is passed to
	/// the wrapper collection together with ParamsForOp.Insert in GetParamInfoList.
	/// </summary>
	string m_quotedBaseTableName = null;

	/// <summary>
	/// Per-column wrappers obtained from the reader. Reads, writes, the null flag and the default
	/// flag for column i all go through m_dataWrappers[i], and none of the indexing below checks
	/// the range or null first.
	/// </summary>
	IfxDataWrapperCollection m_dataWrappers = null;

    internal IfxUpdatableRecord(IfxResultSet creator, IfxDataReader dataReader, int fieldCount)
    {
        // Every member guards tracing the same way. ADP.IsShutdown is tested first, so no tracing
        // call is made during shutdown, and IfxTrace.IsTraceOn is consulted only after that.
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry(IfxTrace.IfxApi.IfxUpdatableRecord_IfxUpdatableRecord);
        // The try/finally writes the exit trace, including the table name, even if one of the
        // reader calls throws part way. Fields assigned before a failure keep the values they
        // received.
        try {
            m_creator = creator;
            m_dataReader = dataReader;
            m_outputDD = dataReader.sqlddDefColInfo;

			// Wrappers are taken here, before any typed access is possible. Every wrapper-backed
			// getter and setter below depends on this assignment.
			m_dataWrappers = dataReader.DataWrappers;

            //
            // Turn off re-querying of schema
            //
            dataReader.QuerySchemaForKeyInfo = false;

            // Metadata is kept only for GetParamInfoList. Nothing else in the record reads it.
            m_metaData = dataReader.MetaData;
			// The caller's count is stored as given. Nothing checks it against the reader or the
			// wrapper collection.
			m_fieldCount = fieldCount;

			// Only column 0 is asked for its base table. The single name then stands for every
			// column when insert parameters are built.
			m_quotedBaseTableName = dataReader.GetQuotedQualifiedBaseTableName( 0);
		} finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn()) {
                // Logs the resolved base table name as a string member value before the exit
                // record. The value is still null here if the lookup above threw.
                IfxTrace.PDData1(IfxTrace.IfxApi.IfxUpdatableRecord_IfxUpdatableRecord,
                            IfxTrace.IfxScope.MembersScope,
                            IfxTrace.IfxApiData.vc,
                            IfxTrace.IfxApiFlags.Second,
                            m_quotedBaseTableName);
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_IfxUpdatableRecord);
            }
        }
    }

    /// <summary>
    /// Identity check only. Another result set object never matches, even one over the same query,
    /// and a null argument matches only when the creator itself is null.
    /// </summary>
    internal bool IsChildOf(IfxResultSet resultSet)
    {
        return Object.ReferenceEquals(resultSet, m_creator);
    }

    /// <summary>
    /// Disposal goes entirely to the reader passed to the constructor, so any other holder of that
    /// reader sees it disposed too. The wrapper collection, metadata and table name fields are left
    /// as they are.
    /// </summary>
    public void Dispose()
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry(IfxTrace.IfxApi.IfxUpdatableRecord_Dispose);
        ((IDisposable)m_dataReader).Dispose();
        // The exit trace is written only when the reader's Dispose returns normally, because this
        // method has no try/finally around the call.
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_Dispose);
    }

    /// <summary>
    /// Returns the count passed to the constructor. Nothing is recomputed from the reader or the
    /// wrappers.
    /// </summary>
    public int FieldCount {
        get {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDEntry(IfxTrace.IfxApi.IfxUpdatableRecord_FieldCount);
            try {
				return m_fieldCount;
            } finally {
                if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                    IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_FieldCount);
            }
        }
    }

    /// <summary>
    /// Hidden from editor browsing because nested readers are not offered on this record. Every
    /// call throws a not-supported error.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public IDataReader GetData(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry(IfxTrace.IfxApi.IfxUpdatableRecord_GetData);
        try {
            // The finally block still writes the exit trace after this exception leaves the try.
            throw ADP.NotSupported();
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetData);
        }
    }

    /// <summary>
    /// Ordinal indexer on the same path as GetValue(i). The value comes from the wrapper, and an
    /// out-of-range i fails in the collection's own indexer.
    /// </summary>
    public object this[int i] {
        get {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_this,
                        IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
            try {
				return m_dataWrappers[i].GetValue();
            } finally {
                if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                    IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_this);
            }
        }
    }

    /// <summary>
    /// Name indexer. The reader's GetOrdinal turns the name into an ordinal first, so name matching
    /// and the error for an unknown name come from the reader. The value then comes from that
    /// column's wrapper.
    /// </summary>
    public object this[string inValue] {
        get {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_this_2,
                                IfxTrace.IfxApiData.vc,
                                IfxTrace.IfxApiFlags.Second,
                                inValue);
            try {
                return m_dataWrappers[m_dataReader.GetOrdinal(inValue)].GetValue();
            } finally {
                if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                    IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_this_2);
            }
        }
    }

    /// <summary>
    /// The type name comes from the reader, not from the wrapper's DWType. There is no try/finally
    /// here, so the exit trace is skipped if the reader throws.
    /// </summary>
    public String GetDataTypeName(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetDataTypeName,
                        IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        String rc = m_dataReader.GetDataTypeName(i);
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetDataTypeName);
        return rc;
    }

    /// <summary>
    /// Field type is taken from the reader's description of the column.
    /// </summary>
    public Type GetFieldType(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetFieldType,
                        IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            return m_dataReader.GetFieldType(i);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetFieldType);
        }
    }

    /// <summary>
    /// Column name from the reader, which is the same object the string indexer uses for its
    /// name-to-ordinal lookup.
    /// </summary>
    public String GetName(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetName,
                        IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            return m_dataReader.GetName(i);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetName);
        }
    }

    /// <summary>
    /// Delegates to the reader, so it resolves names exactly as the string indexer does.
    /// </summary>
    public int GetOrdinal(string inValue)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetOrdinal,
                        IfxTrace.IfxApiData.vc,
                        IfxTrace.IfxApiFlags.Second,
                        inValue);
        try {
            return m_dataReader.GetOrdinal(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetOrdinal);
        }
    }

    /// <summary>
    /// Boxed value from the wrapper. Whatever a null column yields is decided by the wrapper's
    /// GetValue.
    /// </summary>
    public object GetValue(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetValue,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].GetValue();
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetValue);
        }
    }

    /// <summary>
    /// Fills min(values.Length, field count) slots from the wrappers and returns that count. With 5
    /// fields and a 3-element array, columns 0 to 2 are copied and 3 is returned. With an 8-element
    /// array, columns 0 to 4 are copied, slots 5 to 7 keep their old contents, and 5 is returned.
    /// values must not be null, because Length is read without a guard.
    /// </summary>
    public int GetValues(object[] values)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetValues,
                        IfxTrace.IfxApiData.vc,
                        IfxTrace.IfxApiFlags.Second,
                        values);
        try {
            int min = Math.Min(values.Length, m_fieldCount);
            for (int i = 0; i < min; ++i) {
				values[i] = m_dataWrappers[i].GetValue();
            }
            return min;
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetValues);
        }
    }

    /// <summary>
    /// Provider-typed counterpart of GetValue. The wrapper chooses which Ifx type comes back.
    /// </summary>
    public object GetIfxValue(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxValue,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].GetIfxValue();
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxValue);
        }
    }

    /// <summary>
    /// Uses the same bound and return count as GetValues, but each slot receives the wrapper's
    /// Ifx-typed value instead of its plain value.
    /// </summary>
    public int GetIfxValues(object[] values)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxValues,
                        IfxTrace.IfxApiData.vc,
                        IfxTrace.IfxApiFlags.Second,
                        values);
        try {
            int min = Math.Min(values.Length, m_fieldCount);
            for (int i = 0; i < min; ++i) {
				values[i] = m_dataWrappers[i].GetIfxValue();
            }
            return min;
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxValues);
        }
    }

    /// <summary>
    /// Reads the wrapper's DBNull property, which is the property SetNull assigns. The Ifx getters
    /// call this first to choose between the type's Null and a real value.
    /// </summary>
    public bool IsDBNull(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_IsDBNull,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].DBNull;
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_IsDBNull);
        }
    }

    /// <summary>
    /// Sets only the wrapper's DBNull property. Nothing is sent through the reader here.
    /// </summary>
    public void SetNull(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetNull,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].DBNull = true;
		} finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetNull);
        }
    }

    /// <summary>
    /// Asks the wrapper whether the column is marked to take its default. SetDefault is the
    /// matching call on this record and works on the same wrapper.
    /// </summary>
    public bool IsSetAsDefault(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_IsSetAsDefault,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].IsSetAsDefault();
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_IsSetAsDefault);
        }
    }

    /// <summary>
    /// Byte access is not offered on this record. The call always throws an invalid-cast error,
    /// whatever the column type.
    /// </summary>
    public Byte GetByte(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry(IfxTrace.IfxApi.IfxUpdatableRecord_GetByte);
        try {
            throw ADP.InvalidCast();
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetByte);
        }
    }

	/// <summary>
	/// Character reads go to the reader rather than to the wrapper, while SetChar writes to the
	/// wrapper.
	/// </summary>
	public char GetChar(int i)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetChar,
                        IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            return m_dataReader.GetChar(i);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetChar);
        }
    }

    /// <summary>
    /// Reads the wrapper's Int16Value. Any conversion or type error for a column of another type
    /// comes from the wrapper.
    /// </summary>
    public Int16 GetInt16(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetInt16,
                        IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].Int16Value;
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetInt16);
        }
    }

    /// <summary>
    /// Reads the wrapper's Int32Value, with conversion left to the wrapper as in GetInt16.
    /// </summary>
    public Int32 GetInt32(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetInt32,
                        IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].Int32Value;
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetInt32);
        }
    }

    /// <summary>
    /// Reads the wrapper's Int64Value, with conversion left to the wrapper.
    /// </summary>
    public Int64 GetInt64(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetInt64,
                        IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].Int64Value;
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetInt64);
        }
    }

    /// <summary>
    /// Always throws an invalid-cast error; no column is read as a Boolean here.
    /// </summary>
    public bool GetBoolean(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetBoolean,
                        IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            throw ADP.InvalidCast();
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetBoolean);
        }
    }

    /// <summary>
    /// Reads the wrapper's SingleValue, the same property that GetIfxReal wraps.
    /// </summary>
    public float GetFloat(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetFloat,
                        IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].SingleValue;
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetFloat);
        }
    }

    /// <summary>
    /// Stricter than GetDateTime. The wrapper type must be DWTypes.DateTime, or an invalid-cast
    /// error is thrown before the value is touched. A column whose wrapper type is IfxDateTime
    /// therefore fails here, while GetDateTime still hands it to the wrapper's DateTimeValue.
    /// </summary>
    public DateTime GetDate(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetDate,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			if (m_dataWrappers[i].DWType == DWTypes.DateTime) {
				return m_dataWrappers[i].DateTimeValue;
			} else {
				throw ADP.InvalidCast();
			}
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetDate);
        }
    }

    /// <summary>
    /// No type check here. The wrapper's DateTimeValue decides whether the column can be read as a
    /// DateTime.
    /// </summary>
    public DateTime GetDateTime(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetDateTime,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].DateTimeValue;
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetDateTime);
        }
    }

    /// <summary>
    /// Goes through the wrapper's IfxDecimalValue and takes its Value, so the conversion to
    /// System.Decimal is done by IfxDecimal.
    /// </summary>
    public Decimal GetDecimal(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetDecimal,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].IfxDecimalValue.Value;
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetDecimal);
        }
    }

    /// <summary>
    /// Null handling comes first. A null column returns IfxDecimal.Null only when its wrapper type
    /// is IfxDecimal, and any other type throws an invalid-cast error. A non-null column returns
    /// the wrapper's IfxDecimalValue whatever its type, so any conversion is then up to the
    /// wrapper.
    /// </summary>
    public IfxDecimal GetIfxDecimal(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxDecimal,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.IfxDecimal) {
					return IfxDecimal.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
			return m_dataWrappers[i].IfxDecimalValue;
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxDecimal);
        }
    }

	/// <summary>
	/// Unlike the other Ifx getters, a null column returns IfxDecimalFloat.Null without checking
	/// the wrapper type. Only non-null columns reach the wrapper's IfxDecimalFloatValue.
	/// </summary>
	public IfxDecimalFloat GetIfxDecimalFloat(int i)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxDecimalFloat,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            if (this.IsDBNull(i)) {
                return IfxDecimalFloat.Null;
            }
			return m_dataWrappers[i].IfxDecimalFloatValue;
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxDecimalFloat);
        }
    }

    /// <summary>
    /// Reads the wrapper's DoubleValue, the same property that GetIfxDouble wraps.
    /// </summary>
    public double GetDouble(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetDouble,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].DoubleValue;
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetDouble);
        }
    }

    /// <summary>
    /// Always throws an invalid-cast error; Guid is not read on this record.
    /// </summary>
    public Guid GetGuid(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetGuid,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            throw ADP.InvalidCast();
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetGuid);
        }
    }

	/// <summary>
	/// Strings are read through the reader, not from the wrapper that SetString writes to.
	/// </summary>
	public string GetString(int i)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetString,
                        IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			return m_dataReader.GetString(i);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetString);
        }
    }

    /// <summary>
    /// The provider string type is also read through the reader.
    /// </summary>
    public IfxString GetIfxString(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxString,
                        IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            return m_dataReader.GetIfxString(i);
        }
        finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxString);
        }
    }

	/// <summary>
	/// Reads the same wrapper property as GetTimeSpan, so the two calls return the same value.
	/// </summary>
	public TimeSpan GetTime(int i)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetTime,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].TimeSpanValue;
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetTime);
        }
    }

	/// <summary>
	/// Same wrapper property as GetTime.
	/// </summary>
	public TimeSpan GetTimeSpan(int i)
	{
		if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
			IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetTimeSpan,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].TimeSpanValue;
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetTimeSpan);
        }
    }

	/// <summary>
	/// Chunked byte reads are passed to the reader with every argument unchanged, so the offset,
	/// buffer and length rules are the reader's. Only the ordinal is traced.
	/// </summary>
	public long GetBytes( int i, long dataIndex, byte[] buffer, int bufferIndex, int length)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetBytes,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			return m_dataReader.GetBytes( i, dataIndex, buffer, bufferIndex, length);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetBytes);
        }
    }

    /// <summary>
    /// Binary values are read through the reader, as are the row id, large-object and XML values
    /// below.
    /// </summary>
    public IfxBinary GetIfxBinary(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxBinary,
                        IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            return m_dataReader.GetIfxBinary(i);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxBinary);
        }
    }

    /// <summary>
    /// Row ids come from the reader; no wrapper is consulted.
    /// </summary>
    public IfxRowId GetIfxRowId(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxRowId,
                        IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            return m_dataReader.GetIfxRowId(i);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxRowId);
        }
    }

	/// <summary>
	/// Chunked char reads go to the reader unchanged. All four numeric arguments are traced,
	/// whereas GetBytes traces only the ordinal.
	/// </summary>
	public long GetChars( int i, long dataIndex, char[] buffer, int bufferIndex, int length)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry4(IfxTrace.IfxApi.IfxUpdatableRecord_GetChars,
						IfxTrace.IfxApiData.Int32, IfxTrace.IfxApiFlags.Second, (int) i,
						IfxTrace.IfxApiData.Int32, IfxTrace.IfxApiFlags.Second, dataIndex,
						IfxTrace.IfxApiData.Int32, IfxTrace.IfxApiFlags.Second, (int) bufferIndex,
						IfxTrace.IfxApiData.Int32, IfxTrace.IfxApiFlags.Second, (int) length);
        try {
			return m_dataReader.GetChars( i, dataIndex, buffer, bufferIndex, length);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetChars);
        }
    }

    /// <summary>
    /// XML is read through the reader, and SetIfxXml also writes through the reader.
    /// </summary>
    public IfxXml GetIfxXml(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxXml,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            return m_dataReader.GetIfxXml(i);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxXml);
        }
    }

    /// <summary>
    /// The null case requires DWTypes.DateTime, the same wrapper type that GetDate insists on. A
    /// non-null column is built from the wrapper's DateTimeValue with no type check. For example, a
    /// null column whose wrapper type is IfxDateTime throws here, yet returns IfxDateTime.Null from
    /// GetIfxDateTime.
    /// </summary>
    public IfxDate GetIfxDate(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxDate,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.DateTime) {
					return IfxDate.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
			return new IfxDate(m_dataWrappers[i].DateTimeValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxDate);
        }
    }

	/// <summary>
	/// A null column gives IfxDouble.Null for a Double wrapper and an invalid-cast error for any
	/// other type. A non-null column gives a new IfxDouble built from the wrapper's DoubleValue.
	/// </summary>
	public IfxDouble GetIfxDouble(int i)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxDouble,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.Double) {
					return IfxDouble.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
			return new IfxDouble(m_dataWrappers[i].DoubleValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxDouble);
        }
    }

    /// <summary>
    /// A null column needs wrapper type Int16 to return IfxInt16.Null. A non-null column is wrapped
    /// from Int16Value, which may convert from another type.
    /// </summary>
    public IfxInt16 GetIfxInt16(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxInt16,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.Int16) {
					return IfxInt16.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
			return new IfxInt16(m_dataWrappers[i].Int16Value);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxInt16);
        }
    }

    /// <summary>
    /// The same pattern for Int32. For example, a null column whose wrapper type is Int16 throws
    /// here instead of returning IfxInt32.Null.
    /// </summary>
    public IfxInt32 GetIfxInt32(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxInt32,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.Int32) {
					return IfxInt32.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
			return new IfxInt32(m_dataWrappers[i].Int32Value);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxInt32);
        }
    }

	/// <summary>
	/// The same pattern for Int64. A null column returns IfxInt64.Null only when the wrapper type
	/// is Int64.
	/// </summary>
	public IfxInt64 GetIfxInt64(int i)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxInt64,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.Int64) {
					return IfxInt64.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
			return new IfxInt64(m_dataWrappers[i].Int64Value);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxInt64);
        }
    }

    /// <summary>
    /// Wrapper type Single is the matching type for IfxReal. The non-null value comes from
    /// SingleValue, the same property that GetFloat reads.
    /// </summary>
    public IfxReal GetIfxReal(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxReal,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.Single) {
					return IfxReal.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
			return new IfxReal(m_dataWrappers[i].SingleValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxReal);
        }
    }

	/// <summary>
	/// A null column needs wrapper type IfxReal370. A non-null column returns the wrapper's
	/// IfxReal370Value directly instead of wrapping a primitive.
	/// </summary>
	public IfxReal370 GetIfxReal370(int i)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxReal370,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.IfxReal370) {
                    return IfxReal370.Null;
                } else {
                    throw ADP.InvalidCast();
                }
            }
            return m_dataWrappers[i].IfxReal370Value;
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxReal370);
        }
    }

	/// <summary>
	/// A TimeSpan wrapper yields IfxTime.Null when the column is null. Otherwise the wrapper's
	/// TimeSpanValue is wrapped in a new IfxTime.
	/// </summary>
	public IfxTime GetIfxTime(int i)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxTime,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.TimeSpan) {
					return IfxTime.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
			return new IfxTime(m_dataWrappers[i].TimeSpanValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxTime);
        }
    }

    /// <summary>
    /// Both IfxDateTime and IfxDateTimeExt wrapper types count as a match for the null case. A
    /// non-null column returns the wrapper's IfxDateTimeValue.
    /// </summary>
    public IfxDateTime GetIfxDateTime(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxDateTime,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.IfxDateTime ||
					m_dataWrappers[i].DWType == DWTypes.IfxDateTimeExt) {
					return IfxDateTime.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
            return m_dataWrappers[i].IfxDateTimeValue;
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxDateTime);
        }
    }

	/// <summary>
	/// Large-object values come from the reader, not the wrappers.
	/// </summary>
	public IfxClob GetIfxClob(int i)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxClob,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            return m_dataReader.GetIfxClob(i);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxClob);
        }
    }

    /// <summary>
    /// Same as GetIfxClob: read through the reader.
    /// </summary>
    public IfxBlob GetIfxBlob(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxBlob,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            return m_dataReader.GetIfxBlob(i);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxBlob);
        }
    }

    /// <summary>
    /// There is no try/finally, so the exit trace is written only if the reader returns normally.
    /// </summary>
    public XmlReader GetXmlReader(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry(IfxTrace.IfxApi.IfxUpdatableRecord_GetXmlReader);
        XmlReader rc = m_dataReader.GetXmlReader(i);
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetXmlReader);
        return rc;
    }

    /// <summary>
    /// Same shape as GetXmlReader, but asks the reader for its SAX reader.
    /// </summary>
    public XmlReader GetXmlSaxReader(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry(IfxTrace.IfxApi.IfxUpdatableRecord_GetXmlSaxReader);
        XmlReader rc = m_dataReader.GetXmlSaxReader(i);
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetXmlSaxReader);
        return rc;
    }

    /// <summary>
    /// One of three overloads: by column, by xsr object id as Int64, or by IfxXsrObjectId. All
    /// three delegate to the reader.
    /// </summary>
    public XmlSchemaSet GetXmlSchemaSet(int column)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetXmlSchemaSet,
                        IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        column);
        XmlSchemaSet rc = m_dataReader.GetXmlSchemaSet(column);
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetXmlSchemaSet);
        return rc;
    }

    /// <summary>
    /// The id is traced as a string, so ToString runs only while tracing is on.
    /// </summary>
    public XmlSchemaSet GetXmlSchemaSet(Int64 xsrObjectId)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetXmlSchemaSet_2,
						IfxTrace.IfxApiData.vc,
                        IfxTrace.IfxApiFlags.Second,
                        xsrObjectId.ToString());
        XmlSchemaSet rc = m_dataReader.GetXmlSchemaSet(xsrObjectId);
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetXmlSchemaSet_2);
        return rc;
    }

    /// <summary>
    /// Traces xsrObjectId.Value as a string, again only when tracing is on.
    /// </summary>
    public XmlSchemaSet GetXmlSchemaSet(IfxXsrObjectId xsrObjectId)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetXmlSchemaSet_3,
						IfxTrace.IfxApiData.vc,
						IfxTrace.IfxApiFlags.Second,
			            xsrObjectId.Value.ToString());
        XmlSchemaSet rc = m_dataReader.GetXmlSchemaSet(xsrObjectId);
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetXmlSchemaSet_3);
        return rc;
    }

    /// <summary>
    /// Reads the column's xsr object id from the reader. The result has the type that the
    /// IfxXsrObjectId overload of GetXmlSchemaSet accepts.
    /// </summary>
    public IfxXsrObjectId GetIfxXsrObjectId(int column)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxXsrObjectId,
                        IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        column);
        IfxXsrObjectId rc = m_dataReader.GetIfxXsrObjectId(column);
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_GetIfxXsrObjectId);
        return rc;
    }

    //
    //  IIfxSetTypedData Members
    //  These are implemented using the schema of the rowset
    //  and update buffers.
    //  Note: changes are never held in cache.
    //

    public void SetValue(int i, object inValue)
    {
        // Untyped write. The wrapper's SetValue is left to convert or reject inValue for its
        // column.
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetValue,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetValue(inValue);
		} finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetValue);
        }
    }

    /// <summary>
    /// Writes columns 0 to min(values.Length, field count) - 1 in order. A null entry skips its
    /// column and leaves the wrapper as it was; SetNull is the call that marks a column null. For
    /// example, {5, null, "x"} on a 4-column record writes columns 0 and 2 only, and column 3 is
    /// not reached because the array is shorter.
    /// </summary>
    public void SetValues(object[] values)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry(IfxTrace.IfxApi.IfxUpdatableRecord_SetValues);
        try {
            int min = Math.Min(values.Length, m_fieldCount);
            for (int i = 0; i < min; ++i) {
                if (values[i] == null) {
					//
					// Just leave alone--nothing to do,
					// as assignment is only on request.
					//
                } else {
					// If a wrapper rejects a value, the exception ends the loop. Columns already
					// written keep their new values, because nothing is rolled back here.
					m_dataWrappers[i].SetValue(values[i]);
                }
            }
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetValues);
        }
    }

    /// <summary>
    /// Asks the wrapper to mark the column for its default. IsSetAsDefault queries the same
    /// wrapper.
    /// </summary>
    public void SetDefault(int i)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetDefault,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDefault();
		} finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetDefault);
        }
    }

    /// <summary>
    /// Always throws an invalid-cast error, matching GetByte.
    /// </summary>
    public void SetByte(int i, Byte inValue)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry(IfxTrace.IfxApi.IfxUpdatableRecord_SetByte);
        try {
            throw ADP.InvalidCast();
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetByte);
        }
    }

	/// <summary>
	/// Writes through the wrapper's checked setter, while GetChar reads from the reader.
	/// </summary>
	public void SetChar(int i, char inValue)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry(IfxTrace.IfxApi.IfxUpdatableRecord_SetChar);
        try {
            m_dataWrappers[i].SetCharValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetChar);
        }
    }

    /// <summary>
    /// Each Set...ValueChecked call leaves any type or range rejection to the wrapper; this record
    /// adds no check of its own.
    /// </summary>
    public void SetInt16(int i, Int16 inValue)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetInt16,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetInt16ValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetInt16);
        }
    }

    /// <summary>
    /// Int32 write through the wrapper's checked setter.
    /// </summary>
    public void SetInt32(int i, Int32 inValue)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetInt32,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetInt32ValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetInt32);
        }
    }

    /// <summary>
    /// Int64 write through the wrapper's checked setter.
    /// </summary>
    public void SetInt64(int i, Int64 inValue)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetInt64,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetInt64ValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetInt64);
        }
    }

    /// <summary>
    /// Always throws an invalid-cast error, matching GetBoolean.
    /// </summary>
    public void SetBoolean(int i, Boolean inValue)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetBoolean,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            throw ADP.InvalidCast();
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetBoolean);
        }
    }

    /// <summary>
    /// A float goes to the wrapper's Single setter, the counterpart of GetFloat.
    /// </summary>
    public void SetFloat(int i, float inValue)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetFloat,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetSingleValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetFloat);
        }
    }

    /// <summary>
    /// Accepts only a DWTypes.DateTime wrapper and throws an invalid-cast error for any other type
    /// before writing. SetDateTime instead lets the wrapper decide.
    /// </summary>
    public void SetDate(int i, DateTime inValue)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetDate,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			if (m_dataWrappers[i].DWType == DWTypes.DateTime) {
				m_dataWrappers[i].SetDateTimeValueChecked(inValue);
			} else {
				throw ADP.InvalidCast();
			}
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetDate);
        }
    }

	/// <summary>
	/// No type check here; the wrapper's checked setter decides whether the DateTime fits the
	/// column.
	/// </summary>
	public void SetDateTime(int i, DateTime inValue)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetDateTime,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDateTimeValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetDateTime);
        }
    }

    /// <summary>
    /// A System.Decimal goes to the wrapper's decimal setter; IfxDecimal values use SetIfxDecimal
    /// instead.
    /// </summary>
    public void SetDecimal(int i, Decimal inValue)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetDecimal,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDecimalValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetDecimal);
        }
    }

    /// <summary>
    /// Double write through the wrapper, the counterpart of GetDouble.
    /// </summary>
    public void SetDouble(int i, double inValue)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetDouble,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDoubleValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetDouble);
        }
    }

    /// <summary>
    /// Always throws an invalid-cast error, matching GetGuid.
    /// </summary>
    public void SetGuid(int i, Guid inValue)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetGuid,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            throw ADP.InvalidCast();
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetGuid);
        }
    }

    /// <summary>
    /// Writes to the wrapper, whereas GetString reads through the reader.
    /// </summary>
    public void SetString(int i, string inValue)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetString,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetStringValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetString);
        }
    }

    /// <summary>
    /// Provider string write through the wrapper, whereas GetIfxString reads through the reader.
    /// </summary>
    public void SetIfxString(int i, IfxString inValue)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxString,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
            m_dataWrappers[i].SetIfxStringValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxString);
        }
    }

	/// <summary>
	/// Uses the same wrapper setter as SetTimeSpan.
	/// </summary>
	public void SetTime(int i, TimeSpan inValue)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetTime,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetTimeSpanValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetTime);
        }
    }

	/// <summary>
	/// Same wrapper setter as SetTime.
	/// </summary>
	public void SetTimeSpan(int i, TimeSpan inValue)
	{
		if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
			IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetTimeSpan,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetTimeSpanValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetTimeSpan);
        }
    }

    /// <summary>
    /// Sets the whole array in one call. Unlike GetBytes there is no offset or length, so the array
    /// passed in is the full value given to the wrapper.
    /// </summary>
    public void SetBytes(int i, byte[] buffer)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetBytes,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetBytesValueChecked(buffer);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetBytes);
        }
    }

    /// <summary>
    /// Provider binary write through the wrapper, whereas GetIfxBinary reads through the reader.
    /// </summary>
    public void SetIfxBinary(int i, IfxBinary inValue)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxBinary,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetIfxBinaryValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxBinary);
        }
    }

    /// <summary>
    /// The whole char array goes to the wrapper, with no offsets as there are in GetChars.
    /// </summary>
    public void SetChars(int i, char[] buffer)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetChars,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetCharsValueChecked(buffer);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetChars);
        }
    }

    /// <summary>
    /// IfxDate write through the wrapper. There is no DateTime type check here, unlike SetDate.
    /// </summary>
    public void SetIfxDate(int i, IfxDate inValue)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxDate,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetIfxDateValueChecked(inValue);
		} finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxDate);
        }
    }

    /// <summary>
    /// IfxDecimal write through the wrapper's checked setter.
    /// </summary>
    public void SetIfxDecimal(int i, IfxDecimal inValue)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxDecimal,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetIfxDecimalValueChecked(inValue);
		} finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxDecimal);
        }
    }

	/// <summary>
	/// IfxDecimalFloat write through the wrapper's checked setter.
	/// </summary>
	public void SetIfxDecimalFloat(int i, IfxDecimalFloat inValue)
	{
		if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
			IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxDecimalFloat,
				IfxTrace.IfxApiData.Int32,
				IfxTrace.IfxApiFlags.Second,
				i);
		try {
			m_dataWrappers[i].SetIfxDecimalFloatValueChecked(inValue);
		} finally {
			if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
				IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxDecimalFloat);
		}
	}

    /// <summary>
    /// XML is written through the reader rather than the wrapper, which is the same object
    /// GetIfxXml reads from.
    /// </summary>
    public void SetIfxXml(int i, IfxXml inValue)
    {
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxXml);
        try {
            m_dataReader.SetIfxXml(i, inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxXml);
        }
    }

	/// <summary>
	/// IfxDouble write through the wrapper's checked setter.
	/// </summary>
	public void SetIfxDouble(int i, IfxDouble inValue)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxDouble,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetIfxDoubleValueChecked(inValue);
		} finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxDouble);
        }
    }

	/// <summary>
	/// IfxInt16 write through the wrapper's checked setter.
	/// </summary>
	public void SetIfxInt16(int i, IfxInt16 inValue)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxInt16,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetIfxInt16ValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxInt16);
        }
    }

	/// <summary>
	/// IfxInt32 write through the wrapper's checked setter.
	/// </summary>
	public void SetIfxInt32(int i, IfxInt32 inValue)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxInt32,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetIfxInt32ValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxInt32);
        }
    }

	/// <summary>
	/// IfxInt64 write through the wrapper's checked setter.
	/// </summary>
	public void SetIfxInt64(int i, IfxInt64 inValue)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxInt64,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetIfxInt64ValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxInt64);
        }
    }

	/// <summary>
	/// IfxReal write through the wrapper's checked setter.
	/// </summary>
	public void SetIfxReal(int i, IfxReal inValue)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxReal,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetIfxRealValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxReal);
        }
    }

	/// <summary>
	/// IfxReal370 write through the wrapper's checked setter.
	/// </summary>
	public void SetIfxReal370(int i, IfxReal370 inValue)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxReal370,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetIfxReal370ValueChecked(inValue);
		} finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxReal370);
        }
    }

	/// <summary>
	/// IfxTime write through the wrapper's checked setter.
	/// </summary>
	public void SetIfxTime(int i, IfxTime inValue)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxTime,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetIfxTimeValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxTime);
        }
    }

	/// <summary>
	/// IfxDateTime write through the wrapper's checked setter.
	/// </summary>
	public void SetIfxDateTime(int i, IfxDateTime inValue)
	{
        if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
            IfxTrace.PDEntry1(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxDateTime,
						IfxTrace.IfxApiData.Int32,
                        IfxTrace.IfxApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetIfxDateTimeValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && IfxTrace.IsTraceOn())
                IfxTrace.PDExit(IfxTrace.IfxApi.IfxUpdatableRecord_SetIfxDateTime);
        }
    }

    /// <summary>
    /// Hands the wrapper collection the metadata and base table name captured at construction, with
    /// the operation fixed to ParamsForOp.Insert. The collection returns the parameter count, the
    /// parameter info array and the command text. No tracing is done here.
    /// </summary>
    internal void GetParamInfoList( out int numParams, out IfxParamInfo[] rgParamInfo,
		out StringBuilder outCmdTxt)
	{
		m_dataWrappers.GetParamInfoList( ParamsForOp.Insert, m_metaData, m_quotedBaseTableName,
			out numParams, out rgParamInfo, out outCmdTxt);
	}
}
}
