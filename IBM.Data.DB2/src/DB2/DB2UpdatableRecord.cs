/*
 * Presents one row as an updatable record that can be read and written by column ordinal. The
 * constructor takes the data wrappers, metadata, column descriptor and quoted base-table name from
 * a DB2DataReader, and switches off its key-info schema query. Numeric, date, time and decimal
 * reads go through the per-column wrappers, and so do the typed setters, SetValue, SetNull and
 * SetDefault, so a value stored by a setter is what a later wrapper-backed getter returns.
 * Strings, binaries, LOBs, XML and column metadata are answered by the reader instead.
 * GetParamInfoList then passes the wrappers, metadata and table name to the wrapper collection to
 * build insert parameters and command text. Each public member is wrapped in entry and exit trace
 * calls that run only when shutdown has not begun and tracing is on.
 */
namespace IBM.Data.DB2 {
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using IBM.Data.DB2;
using IBM.Data.DB2Types;
using DB2DbExceptionClass = IBM.Data.DB2.DB2Exception;

/// <summary>
/// A record that holds no column values of its own: every typed get or set is routed either to
/// m_dataWrappers[i] or to m_dataReader. Deriving from MarshalByRefObject means that a caller in
/// another application domain works through a proxy rather than a serialized copy. A few typed
/// members (Byte, Boolean, Guid and GetData) throw whatever the column holds.
/// </summary>
public class DB2UpdatableRecord : MarshalByRefObject,
	IDB2GetTypedData, IDB2SetTypedData, IDataRecord, IDisposable
{
    /// <summary>
    /// The result set passed to the constructor. Within this class it is read only by IsChildOf,
    /// which compares it by reference.
    /// </summary>
    DB2ResultSet    m_creator;
    /// <summary>
    /// The reader this record was built from. It answers the metadata calls, the string, binary,
    /// LOB and XML reads, and SetDB2Xml, and it is disposed by Dispose.
    /// </summary>
    DB2DataReader   m_dataReader;
    /// <summary>
    /// The column count given to the constructor. It bounds GetValues, GetDB2Values and SetValues
    /// and is what FieldCount reports. It is not the reader's own field count.
    /// </summary>
    int             m_fieldCount;
    /// <summary>
    /// The column descriptor read from the reader's sqlddDefColInfo when the record is constructed.
    /// </summary>
    DB2DataDescriptor   m_outputDD;
	/// <summary>
	/// The reader's column metadata, taken in the constructor after key-info re-querying is
	/// switched off. GetParamInfoList passes it to the wrapper collection when it builds insert
	/// parameters.
	/// </summary>
	MetaData []		m_metaData = null;

	/// <summary>
	/// The quoted, qualified base-table name for column 0. GetParamInfoList uses it as the target
	/// table, and the constructor's exit trace logs it. It stays null if the constructor fails
	/// before reaching it.
	/// </summary>
	string m_quotedBaseTableName = null;

	/// <summary>
	/// The per-column value holders taken from the reader. Getters and setters index into this
	/// collection with the caller's ordinal, without first checking that ordinal against
	/// m_fieldCount.
	/// </summary>
	DB2DataWrapperCollection m_dataWrappers = null;

    /// <summary>
    /// fieldCount is taken from the caller, not from the reader. It bounds GetValues, GetDB2Values
    /// and SetValues, so it must not exceed the number of data wrappers.
    /// </summary>
    internal DB2UpdatableRecord(DB2ResultSet creator, DB2DataReader dataReader, int fieldCount)
    {
        // Every trace guard tests ADP.IsShutdown before DB2Trace.IsTraceOn, so the trace state is
        // not queried once shutdown has begun.
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry(DB2Trace.DB2Api.DB2UpdatableRecord_DB2UpdatableRecord);
        // The assignments run inside try so that the finally block still writes the exit trace if
        // a reader property throws part way through.
        try {
            m_creator = creator;
            m_dataReader = dataReader;
            // The descriptor is read before the wrappers and metadata. Any of these reads throws
            // at once if dataReader is null.
            m_outputDD = dataReader.sqlddDefColInfo;

			// The wrappers are fetched once here. Every later Get or Set on this record uses this
			// collection and does not ask the reader again.
			m_dataWrappers = dataReader.DataWrappers;

            //
            // Turn off re-querying of schema
            //
            dataReader.QuerySchemaForKeyInfo = false;

            // Read after QuerySchemaForKeyInfo has been set to false on the reader, so this
            // metadata access runs with re-querying already turned off.
            m_metaData = dataReader.MetaData;
			// Stored as given. If it is larger than the wrapper collection, GetValues and
			// SetValues will index past the end of that collection.
			m_fieldCount = fieldCount;

			// Only ordinal 0 is asked for, so the insert built by GetParamInfoList targets the
			// base table of the first column.
			m_quotedBaseTableName = dataReader.GetQuotedQualifiedBaseTableName( 0);
		} finally {
            // Runs on both success and failure. On failure m_quotedBaseTableName may still be null
            // when it is traced.
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn()) {
                DB2Trace.PDData1(DB2Trace.DB2Api.DB2UpdatableRecord_DB2UpdatableRecord,
                            DB2Trace.DB2Scope.MembersScope,
                            DB2Trace.DB2ApiData.vc,
                            DB2Trace.DB2ApiFlags.Second,
                            m_quotedBaseTableName);
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_DB2UpdatableRecord);
            }
        }
    }

    /// <summary>
    /// Tells whether resultSet is the very instance that created this record. A different result
    /// set with the same content gives false.
    /// </summary>
    internal bool IsChildOf(DB2ResultSet resultSet)
    {
        // ReferenceEquals ignores any Equals override. It returns true when both references are
        // null.
        return Object.ReferenceEquals(resultSet, m_creator);
    }

    /// <summary>
    /// Disposing the record disposes the underlying reader through its IDisposable interface. No
    /// field is cleared, so later calls still go to the disposed reader or to its wrappers.
    /// </summary>
    public void Dispose()
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry(DB2Trace.DB2Api.DB2UpdatableRecord_Dispose);
        ((IDisposable)m_dataReader).Dispose();
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_Dispose);
    }

    /// <summary>
    /// Returns the constructor argument. The reader and the wrapper collection are not consulted.
    /// </summary>
    public int FieldCount {
        get {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDEntry(DB2Trace.DB2Api.DB2UpdatableRecord_FieldCount);
            try {
				return m_fieldCount;
            } finally {
                if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                    DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_FieldCount);
            }
        }
    }

    /// <summary>
    /// Nested readers are not offered. EditorBrowsableState.Never hides the member from
    /// IntelliSense while keeping it on the IDataRecord surface.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public IDataReader GetData(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry(DB2Trace.DB2Api.DB2UpdatableRecord_GetData);
        try {
            // Thrown inside try so that the finally block writes the exit trace before the
            // exception leaves the method.
            throw ADP.NotSupported();
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetData);
        }
    }

    /// <summary>
    /// Behaves like GetValue(i): the value comes from the wrapper, so a value stored by a setter is
    /// returned here before anything is sent to the server.
    /// </summary>
    public object this[int i] {
        get {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_this,
                        DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
            try {
				// The ordinal goes straight to the wrapper collection. An out-of-range index fails
				// there, not in this class.
				return m_dataWrappers[i].GetValue();
            } finally {
                if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                    DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_this);
            }
        }
    }

    /// <summary>
    /// Looks a column up by name, using the reader's ordinal rules, then returns that wrapper's
    /// value.
    /// </summary>
    public object this[string inValue] {
        get {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_this_2,
                                DB2Trace.DB2ApiData.vc,
                                DB2Trace.DB2ApiFlags.Second,
                                inValue);
            try {
                // GetOrdinal is evaluated first. If the name does not resolve, the wrapper
                // collection is never touched.
                return m_dataWrappers[m_dataReader.GetOrdinal(inValue)].GetValue();
            } finally {
                if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                    DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_this_2);
            }
        }
    }

    /// <summary>
    /// Answered by the reader's metadata. This method has no try/finally, so if the reader throws,
    /// no exit trace is written.
    /// </summary>
    public String GetDataTypeName(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDataTypeName,
                        DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        // The reader is asked for the type name, so values stored in the wrappers do not change
        // the answer.
        String rc = m_dataReader.GetDataTypeName(i);
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDataTypeName);
        return rc;
    }

    /// <summary>
    /// The CLR type reported for the column comes from the reader's metadata, not from the
    /// wrapper's DWType.
    /// </summary>
    public Type GetFieldType(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetFieldType,
                        DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            return m_dataReader.GetFieldType(i);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetFieldType);
        }
    }

    /// <summary>
    /// The column name comes from the reader.
    /// </summary>
    public String GetName(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetName,
                        DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            return m_dataReader.GetName(i);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetName);
        }
    }

    /// <summary>
    /// Uses the same lookup as the string indexer, so both resolve a given name to the same
    /// ordinal.
    /// </summary>
    public int GetOrdinal(string inValue)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetOrdinal,
                        DB2Trace.DB2ApiData.vc,
                        DB2Trace.DB2ApiFlags.Second,
                        inValue);
        try {
            return m_dataReader.GetOrdinal(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetOrdinal);
        }
    }

    /// <summary>
    /// Returns the wrapper's object form of the value. GetDB2Value returns the provider-typed form
    /// from the same wrapper.
    /// </summary>
    public object GetValue(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetValue,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			// Reads the wrapper, so an earlier SetValue(i, v) or typed Set on the same ordinal is
			// visible here.
			return m_dataWrappers[i].GetValue();
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetValue);
        }
    }

    /// <summary>
    /// Copies wrapper values into the caller's array up to the smaller of the array length and
    /// m_fieldCount. For example, a 10-slot array with m_fieldCount 4 fills slots 0 to 3, returns 4
    /// and leaves slots 4 to 9 untouched. A 2-slot array fills slots 0 and 1 and returns 2. An
    /// empty array returns 0.
    /// </summary>
    public int GetValues(object[] values)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetValues,
                        DB2Trace.DB2ApiData.vc,
                        DB2Trace.DB2ApiFlags.Second,
                        values);
        try {
            // A null array fails here on values.Length, after the entry trace has already been
            // written.
            int min = Math.Min(values.Length, m_fieldCount);
            for (int i = 0; i < min; ++i) {
				values[i] = m_dataWrappers[i].GetValue();
            }
            // The count of slots actually filled, which is never more than m_fieldCount.
            return min;
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetValues);
        }
    }

    /// <summary>
    /// The provider-typed value of the column, as the wrapper produces it.
    /// </summary>
    public object GetDB2Value(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Value,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].GetDB2Value();
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Value);
        }
    }

    /// <summary>
    /// Uses the same bounds as GetValues, but each slot receives GetDB2Value instead of GetValue.
    /// </summary>
    public int GetDB2Values(object[] values)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Values,
                        DB2Trace.DB2ApiData.vc,
                        DB2Trace.DB2ApiFlags.Second,
                        values);
        try {
            // For example, a 3-slot array with m_fieldCount 5 fills slots 0 to 2 and returns 3.
            int min = Math.Min(values.Length, m_fieldCount);
            for (int i = 0; i < min; ++i) {
				values[i] = m_dataWrappers[i].GetDB2Value();
            }
            return min;
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Values);
        }
    }

    /// <summary>
    /// Reports the wrapper's DBNull flag. This is the flag that SetNull sets, and the typed GetDB2
    /// readers check it before choosing a Null result.
    /// </summary>
    public bool IsDBNull(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_IsDBNull,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			// A column set through SetNull reads as null here even though the server row has not
			// changed.
			return m_dataWrappers[i].DBNull;
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_IsDBNull);
        }
    }

    /// <summary>
    /// Marks the column null in its wrapper. Other wrapper state is left to the wrapper.
    /// </summary>
    public void SetNull(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetNull,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			// Assigning true is the only null-marking done directly by this class. The Set methods
			// that take DB2 types pass their argument on to the wrapper unchanged.
			m_dataWrappers[i].DBNull = true;
		} finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetNull);
        }
    }

    /// <summary>
    /// Reports the state that SetDefault leaves in the wrapper.
    /// </summary>
    public bool IsSetAsDefault(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_IsSetAsDefault,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].IsSetAsDefault();
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_IsSetAsDefault);
        }
    }

    /// <summary>
    /// Always throws an invalid cast. The column and the wrapper are never looked at, and the entry
    /// trace does not record i.
    /// </summary>
    public Byte GetByte(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry(DB2Trace.DB2Api.DB2UpdatableRecord_GetByte);
        try {
            // The same unconditional throw is used by GetBoolean, GetGuid, SetByte, SetBoolean and
            // SetGuid.
            throw ADP.InvalidCast();
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetByte);
        }
    }

	/// <summary>
	/// Reads the character from the reader, not from m_dataWrappers, unlike the numeric getters
	/// that follow.
	/// </summary>
	public char GetChar(int i)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetChar,
                        DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            // A char stored through SetChar goes to the wrapper. This read does not consult that
            // wrapper.
            return m_dataReader.GetChar(i);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetChar);
        }
    }

    /// <summary>
    /// Returns the wrapper's Int16Value. How the property handles null or a wrapper of another type
    /// is decided by the wrapper.
    /// </summary>
    public Int16 GetInt16(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetInt16,
                        DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].Int16Value;
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetInt16);
        }
    }

    /// <summary>
    /// Same routing as GetInt16, but through Int32Value.
    /// </summary>
    public Int32 GetInt32(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetInt32,
                        DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].Int32Value;
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetInt32);
        }
    }

    /// <summary>
    /// Same routing as GetInt16, but through Int64Value.
    /// </summary>
    public Int64 GetInt64(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetInt64,
                        DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].Int64Value;
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetInt64);
        }
    }

    /// <summary>
    /// Always throws an invalid cast, whatever the column type.
    /// </summary>
    public bool GetBoolean(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetBoolean,
                        DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            throw ADP.InvalidCast();
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetBoolean);
        }
    }

    /// <summary>
    /// A float is returned through the wrapper's SingleValue, the same property that GetDB2Real
    /// reads.
    /// </summary>
    public float GetFloat(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetFloat,
                        DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].SingleValue;
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetFloat);
        }
    }

    /// <summary>
    /// Accepts only a wrapper whose DWType is DateTime. For example, a column with a DB2TimeStamp
    /// wrapper throws here, while GetDateTime on the same column reads DateTimeValue without any
    /// check.
    /// </summary>
    public DateTime GetDate(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDate,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			// The type is checked before DateTimeValue is read, so no conversion is attempted for
			// other wrapper kinds.
			if (m_dataWrappers[i].DWType == DWTypes.DateTime) {
				return m_dataWrappers[i].DateTimeValue;
			} else {
				throw ADP.InvalidCast();
			}
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDate);
        }
    }

    /// <summary>
    /// No DWType check: whatever DateTimeValue accepts or rejects decides the result.
    /// </summary>
    public DateTime GetDateTime(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDateTime,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].DateTimeValue;
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDateTime);
        }
    }

    /// <summary>
    /// Returns a System.Decimal by unwrapping the wrapper's DB2Decimal form. There is no separate
    /// plain-decimal property on the wrapper.
    /// </summary>
    public Decimal GetDecimal(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDecimal,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			// This unwraps the DB2Decimal form. Whether a null column throws here depends on
			// DB2Decimal.Value.
			return m_dataWrappers[i].DB2DecimalValue.Value;
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDecimal);
        }
    }

    public DB2Decimal GetDB2Decimal(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Decimal,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            // A null column gives DB2Decimal.Null only when the wrapper really holds a decimal. A
            // null column of any other type still throws InvalidCast.
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.DB2Decimal) {
					return DB2Decimal.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
			// For a non-null column no DWType check is made, so whether the value is accepted is
			// decided by the wrapper's DB2DecimalValue.
			return m_dataWrappers[i].DB2DecimalValue;
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Decimal);
        }
    }

	public DB2DecimalFloat GetDB2DecimalFloat(int i)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2DecimalFloat,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            // Unlike the other GetDB2 readers, a null column returns DB2DecimalFloat.Null without
            // checking the wrapper type.
            if (this.IsDBNull(i)) {
                return DB2DecimalFloat.Null;
            }
			// Non-null values come straight from the wrapper's DB2DecimalFloatValue property.
			return m_dataWrappers[i].DB2DecimalFloatValue;
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2DecimalFloat);
        }
    }

    /// <summary>
    /// Reads the wrapper's DoubleValue, the same property that GetDB2Double wraps for non-null
    /// columns.
    /// </summary>
    public double GetDouble(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDouble,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].DoubleValue;
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDouble);
        }
    }

    /// <summary>
    /// Always throws an invalid cast, whatever the column type.
    /// </summary>
    public Guid GetGuid(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetGuid,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            throw ADP.InvalidCast();
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetGuid);
        }
    }

	public string GetString(int i)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetString,
                        DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			// This reads from the reader rather than the wrapper. The same holds for GetDB2String,
			// GetBytes, GetDB2Binary, GetDB2RowId, GetChars, GetDB2Xml, GetDB2Clob and GetDB2Blob.
			return m_dataReader.GetString(i);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetString);
        }
    }

    public DB2String GetDB2String(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2String,
                        DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            return m_dataReader.GetDB2String(i);
        }
        finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2String);
        }
    }

	/// <summary>
	/// Returns the same TimeSpanValue as GetTimeSpan, so the two methods give the same result for a
	/// given column.
	/// </summary>
	public TimeSpan GetTime(int i)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetTime,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].TimeSpanValue;
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetTime);
        }
    }

	/// <summary>
	/// Identical to GetTime. Both exist because the two interface names map to one wrapper
	/// property.
	/// </summary>
	public TimeSpan GetTimeSpan(int i)
	{
		if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
			DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetTimeSpan,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			return m_dataWrappers[i].TimeSpanValue;
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetTimeSpan);
        }
    }

	/// <summary>
	/// Passes every argument to the reader unchanged. Only the column index is traced.
	/// </summary>
	public long GetBytes( int i, long dataIndex, byte[] buffer, int bufferIndex, int length)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetBytes,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			// Offsets, buffer bounds and the return value follow the reader's GetBytes.
			return m_dataReader.GetBytes( i, dataIndex, buffer, bufferIndex, length);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetBytes);
        }
    }

    public DB2Binary GetDB2Binary(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Binary,
                        DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            return m_dataReader.GetDB2Binary(i);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Binary);
        }
    }

    public DB2RowId GetDB2RowId(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2RowId,
                        DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            return m_dataReader.GetDB2RowId(i);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2RowId);
        }
    }

	/// <summary>
	/// Delegates to the reader with the same arguments, like GetBytes.
	/// </summary>
	public long GetChars( int i, long dataIndex, char[] buffer, int bufferIndex, int length)
	{
        // Traces the column, dataIndex, bufferIndex and length. The buffer itself is not traced.
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry4(DB2Trace.DB2Api.DB2UpdatableRecord_GetChars,
						DB2Trace.DB2ApiData.Int32, DB2Trace.DB2ApiFlags.Second, (int) i,
						DB2Trace.DB2ApiData.Int32, DB2Trace.DB2ApiFlags.Second, dataIndex,
						DB2Trace.DB2ApiData.Int32, DB2Trace.DB2ApiFlags.Second, (int) bufferIndex,
						DB2Trace.DB2ApiData.Int32, DB2Trace.DB2ApiFlags.Second, (int) length);
        try {
			return m_dataReader.GetChars( i, dataIndex, buffer, bufferIndex, length);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetChars);
        }
    }

    public DB2Xml GetDB2Xml(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Xml,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            return m_dataReader.GetDB2Xml(i);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Xml);
        }
    }

    public DB2Date GetDB2Date(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Date,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            // A null column maps to DB2Date.Null only for DateTime wrappers; other types throw. A
            // non-null value is wrapped from DateTimeValue, so the date is taken from a DateTime.
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.DateTime) {
					return DB2Date.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
			// A non-null date is built from the wrapper's DateTimeValue and wrapped in a new
			// DB2Date on every call.
			return new DB2Date(m_dataWrappers[i].DateTimeValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Date);
        }
    }

	public DB2Double GetDB2Double(int i)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Double,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            // A null column maps to DB2Double.Null only for Double wrappers. The same pattern
            // applies to the Int16, Int32, Int64, Single and TimeSpan readers below, each with its
            // own type.
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.Double) {
					return DB2Double.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
			// For a non-null column no DWType check is made, and acceptance is left to
			// DoubleValue. The Int16, Int32, Int64, Real and Time readers below do the same with
			// their own properties.
			return new DB2Double(m_dataWrappers[i].DoubleValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Double);
        }
    }

    public DB2Int16 GetDB2Int16(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Int16,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.Int16) {
					return DB2Int16.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
			// For example, a non-null Int16 wrapper holding 42 yields new DB2Int16(42). A null
			// Int32 wrapper asked for here throws, because only DWTypes.Int16 may give
			// DB2Int16.Null.
			return new DB2Int16(m_dataWrappers[i].Int16Value);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Int16);
        }
    }

    public DB2Int32 GetDB2Int32(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Int32,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.Int32) {
					return DB2Int32.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
			// The non-null path wraps Int32Value, so a value stored by SetInt32 on the same
			// ordinal is returned here.
			return new DB2Int32(m_dataWrappers[i].Int32Value);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Int32);
        }
    }

	public DB2Int64 GetDB2Int64(int i)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Int64,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.Int64) {
					return DB2Int64.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
			// The non-null path wraps Int64Value, the same property that GetInt64 reads.
			return new DB2Int64(m_dataWrappers[i].Int64Value);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Int64);
        }
    }

    public DB2Real GetDB2Real(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Real,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.Single) {
					return DB2Real.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
			// The real is built from SingleValue, so GetFloat and GetDB2Real agree on a non-null
			// column.
			return new DB2Real(m_dataWrappers[i].SingleValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Real);
        }
    }

	public DB2Real370 GetDB2Real370(int i)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Real370,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            if (this.IsDBNull(i)) {
				// DB2Real370 and DB2TimeStamp are returned straight from the wrapper's own typed
				// property instead of being built from a plain value.
				if (m_dataWrappers[i].DWType == DWTypes.DB2Real370) {
                    return DB2Real370.Null;
                } else {
                    throw ADP.InvalidCast();
                }
            }
            // The non-null path returns the wrapper's DB2Real370Value as is. There is no
            // plain-typed getter for this type in this class.
            return m_dataWrappers[i].DB2Real370Value;
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Real370);
        }
    }

	public DB2Time GetDB2Time(int i)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Time,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.TimeSpan) {
					return DB2Time.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
			// Built from TimeSpanValue, the same property that GetTime and GetTimeSpan read.
			return new DB2Time(m_dataWrappers[i].TimeSpanValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Time);
        }
    }

    public DB2TimeStamp GetDB2TimeStamp(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2TimeStamp,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            if (this.IsDBNull(i)) {
				// Both DateTime wrapper kinds count as DB2TimeStamp, so either one can yield
				// DB2TimeStamp.Null.
				if (m_dataWrappers[i].DWType == DWTypes.DB2TimeStamp ||
					m_dataWrappers[i].DWType == DWTypes.DB2TimeStampExt) {
					return DB2TimeStamp.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
            // For a non-null column no DWType check is made. DB2TimeStampValue itself decides
            // whether the wrapper's content can be returned.
            return m_dataWrappers[i].DB2TimeStampValue;
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2TimeStamp);
        }
    }

    /// <summary>
    /// The DATETIME form of GetDB2TimeStamp: a null column gives DB2DateTime.Null only for a
    /// DB2TimeStamp wrapper; any other null column throws an invalid cast.
    /// </summary>
    public DB2DateTime GetDB2DateTime(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2DateTime,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        // Worked case: a null column whose DWType is DB2TimeStampExt makes GetDB2TimeStamp return
        // DB2TimeStamp.Null, but makes this method throw an invalid cast.
        try {
            if (this.IsDBNull(i)) {
				if (m_dataWrappers[i].DWType == DWTypes.DB2TimeStamp) {
					return DB2DateTime.Null;
				} else {
					throw ADP.InvalidCast();
				}
			}
            // The non-null path returns the wrapper's DB2DateTimeValue directly.
            return m_dataWrappers[i].DB2DateTimeValue;
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2DateTime);
        }
    }

	public DB2Clob GetDB2Clob(int i)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Clob,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            // The CLOB comes from the reader, not from a wrapper.
            return m_dataReader.GetDB2Clob(i);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Clob);
        }
    }

    public DB2Blob GetDB2Blob(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Blob,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            // The BLOB also comes from the reader.
            return m_dataReader.GetDB2Blob(i);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2Blob);
        }
    }

    /// <summary>
    /// Delegates to the reader without try/finally, so a reader exception skips the exit trace. The
    /// entry trace does not record the column.
    /// </summary>
    public XmlReader GetXmlReader(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry(DB2Trace.DB2Api.DB2UpdatableRecord_GetXmlReader);
        XmlReader rc = m_dataReader.GetXmlReader(i);
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetXmlReader);
        return rc;
    }

    /// <summary>
    /// The SAX-style XML reader comes from the reader, with the same trace pattern as GetXmlReader.
    /// </summary>
    public XmlReader GetXmlSaxReader(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry(DB2Trace.DB2Api.DB2UpdatableRecord_GetXmlSaxReader);
        XmlReader rc = m_dataReader.GetXmlSaxReader(i);
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetXmlSaxReader);
        return rc;
    }

    /// <summary>
    /// Three overloads fetch an XML schema set: by column ordinal, by a raw Int64 object id, or by
    /// a DB2XsrObjectId. All three delegate to the reader.
    /// </summary>
    public XmlSchemaSet GetXmlSchemaSet(int column)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetXmlSchemaSet,
                        DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        column);
        XmlSchemaSet rc = m_dataReader.GetXmlSchemaSet(column);
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetXmlSchemaSet);
        return rc;
    }

    /// <summary>
    /// The Int64 id is traced as a string because the trace call is given the vc data kind.
    /// </summary>
    public XmlSchemaSet GetXmlSchemaSet(Int64 xsrObjectId)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetXmlSchemaSet_2,
						DB2Trace.DB2ApiData.vc,
                        DB2Trace.DB2ApiFlags.Second,
                        xsrObjectId.ToString());
        XmlSchemaSet rc = m_dataReader.GetXmlSchemaSet(xsrObjectId);
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetXmlSchemaSet_2);
        return rc;
    }

    /// <summary>
    /// Only the Value of the id is converted for tracing, and only when tracing is on.
    /// </summary>
    public XmlSchemaSet GetXmlSchemaSet(DB2XsrObjectId xsrObjectId)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetXmlSchemaSet_3,
						DB2Trace.DB2ApiData.vc,
						DB2Trace.DB2ApiFlags.Second,
			            xsrObjectId.Value.ToString());
        XmlSchemaSet rc = m_dataReader.GetXmlSchemaSet(xsrObjectId);
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetXmlSchemaSet_3);
        return rc;
    }

    /// <summary>
    /// The XML schema repository object id for a column comes from the reader.
    /// </summary>
    public DB2XsrObjectId GetDB2XsrObjectId(int column)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2XsrObjectId,
                        DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        column);
        DB2XsrObjectId rc = m_dataReader.GetDB2XsrObjectId(column);
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_GetDB2XsrObjectId);
        return rc;
    }

    //
    //  IDB2SetTypedData Members
    //  These are implemented using the schema of the rowset
    //  and update buffers.
    //  Note: changes are never held in cache.
    //

    public void SetValue(int i, object inValue)
    {
        // Stores an object into column i's wrapper. How the object is converted and checked is up
        // to the wrapper's SetValue.
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetValue,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			// A later GetValue(i) or typed getter reads back from this same wrapper.
			m_dataWrappers[i].SetValue(inValue);
		} finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetValue);
        }
    }

    /// <summary>
    /// Writes the non-null array entries into the wrappers, up to the smaller of the array length
    /// and m_fieldCount. For example, {5, null, "x"} with m_fieldCount 2 sets wrapper 0 to 5,
    /// leaves wrapper 1 as it was and ignores "x". Unlike GetValues, it returns no count.
    /// </summary>
    public void SetValues(object[] values)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry(DB2Trace.DB2Api.DB2UpdatableRecord_SetValues);
        try {
            // A null array fails here on values.Length. An empty array does nothing.
            int min = Math.Min(values.Length, m_fieldCount);
            for (int i = 0; i < min; ++i) {
                // Only a C# null is skipped. DBNull.Value is a real object, so it reaches the
                // wrapper's SetValue like any other value.
                if (values[i] == null) {
					//
					// Just leave alone--nothing to do,
					// as assignment is only on request.
					//
                } else {
					m_dataWrappers[i].SetValue(values[i]);
                }
            }
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetValues);
        }
    }

    /// <summary>
    /// Marks column i for its default in the wrapper. IsSetAsDefault reads this mark back.
    /// </summary>
    public void SetDefault(int i)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetDefault,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDefault();
		} finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDefault);
        }
    }

    /// <summary>
    /// Always throws an invalid cast. The wrapper is left unchanged.
    /// </summary>
    public void SetByte(int i, Byte inValue)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry(DB2Trace.DB2Api.DB2UpdatableRecord_SetByte);
        try {
            throw ADP.InvalidCast();
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetByte);
        }
    }

	/// <summary>
	/// Stores through the wrapper's SetCharValueChecked. The entry trace does not include the
	/// column index.
	/// </summary>
	public void SetChar(int i, char inValue)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry(DB2Trace.DB2Api.DB2UpdatableRecord_SetChar);
        try {
            m_dataWrappers[i].SetCharValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetChar);
        }
    }

    /// <summary>
    /// Each typed setter from here on calls the matching wrapper method whose name ends in
    /// ValueChecked. Any rejection or conversion happens in that wrapper method.
    /// </summary>
    public void SetInt16(int i, Int16 inValue)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetInt16,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetInt16ValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetInt16);
        }
    }

    /// <summary>
    /// Stores through SetInt32ValueChecked. GetInt32 and GetDB2Int32 then read from the same
    /// wrapper.
    /// </summary>
    public void SetInt32(int i, Int32 inValue)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetInt32,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetInt32ValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetInt32);
        }
    }

    /// <summary>
    /// Stores through SetInt64ValueChecked on the wrapper.
    /// </summary>
    public void SetInt64(int i, Int64 inValue)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetInt64,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetInt64ValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetInt64);
        }
    }

    /// <summary>
    /// Always throws an invalid cast. The wrapper is left unchanged.
    /// </summary>
    public void SetBoolean(int i, Boolean inValue)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetBoolean,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            throw ADP.InvalidCast();
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetBoolean);
        }
    }

    /// <summary>
    /// A float is stored through SetSingleValueChecked, the counterpart of SingleValue.
    /// </summary>
    public void SetFloat(int i, float inValue)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetFloat,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetSingleValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetFloat);
        }
    }

    /// <summary>
    /// Stores only into a wrapper whose DWType is DateTime. For example, a DB2TimeStamp column
    /// throws here, while SetDateTime sends the same value to SetDateTimeValueChecked without
    /// checking.
    /// </summary>
    public void SetDate(int i, DateTime inValue)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetDate,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			// The type test runs before the store, so a rejected call leaves the wrapper
			// untouched.
			if (m_dataWrappers[i].DWType == DWTypes.DateTime) {
				m_dataWrappers[i].SetDateTimeValueChecked(inValue);
			} else {
				throw ADP.InvalidCast();
			}
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDate);
        }
    }

	/// <summary>
	/// No DWType check here. The wrapper's SetDateTimeValueChecked decides what it accepts.
	/// </summary>
	public void SetDateTime(int i, DateTime inValue)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetDateTime,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDateTimeValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDateTime);
        }
    }

    /// <summary>
    /// A System.Decimal goes to SetDecimalValueChecked. SetDB2Decimal uses a separate wrapper entry
    /// point.
    /// </summary>
    public void SetDecimal(int i, Decimal inValue)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetDecimal,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDecimalValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDecimal);
        }
    }

    /// <summary>
    /// Stores through SetDoubleValueChecked. GetDouble and GetDB2Double read from the same wrapper.
    /// </summary>
    public void SetDouble(int i, double inValue)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetDouble,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDoubleValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDouble);
        }
    }

    /// <summary>
    /// Always throws an invalid cast. The wrapper is left unchanged.
    /// </summary>
    public void SetGuid(int i, Guid inValue)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetGuid,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            throw ADP.InvalidCast();
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetGuid);
        }
    }

    /// <summary>
    /// The string, null included, goes to the wrapper unchanged. Note that GetString reads from the
    /// reader, not from this wrapper.
    /// </summary>
    public void SetString(int i, string inValue)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetString,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetStringValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetString);
        }
    }

    /// <summary>
    /// Passes the DB2String to the wrapper. Null handling for a DB2String is the wrapper's.
    /// </summary>
    public void SetDB2String(int i, DB2String inValue)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2String,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
            m_dataWrappers[i].SetDB2StringValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2String);
        }
    }

	/// <summary>
	/// Stores through the same wrapper method as SetTimeSpan, so both setters have the same effect.
	/// </summary>
	public void SetTime(int i, TimeSpan inValue)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetTime,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetTimeSpanValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetTime);
        }
    }

	/// <summary>
	/// Identical to SetTime, since both names map to SetTimeSpanValueChecked.
	/// </summary>
	public void SetTimeSpan(int i, TimeSpan inValue)
	{
		if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
			DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetTimeSpan,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetTimeSpanValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetTimeSpan);
        }
    }

    /// <summary>
    /// Takes the whole array, with no offset or length, unlike GetBytes.
    /// </summary>
    public void SetBytes(int i, byte[] buffer)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetBytes,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetBytesValueChecked(buffer);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetBytes);
        }
    }

    /// <summary>
    /// Passes the DB2Binary to the wrapper unchanged.
    /// </summary>
    public void SetDB2Binary(int i, DB2Binary inValue)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Binary,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDB2BinaryValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Binary);
        }
    }

    /// <summary>
    /// Like SetBytes, stores the whole char array. There is no offset or length.
    /// </summary>
    public void SetChars(int i, char[] buffer)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetChars,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetCharsValueChecked(buffer);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetChars);
        }
    }

    /// <summary>
    /// Passes the DB2Date to the wrapper. Unlike SetDate, no DWType test is made in this class.
    /// </summary>
    public void SetDB2Date(int i, DB2Date inValue)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Date,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDB2DateValueChecked(inValue);
		} finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Date);
        }
    }

    /// <summary>
    /// Passes the DB2Decimal to the wrapper unchanged.
    /// </summary>
    public void SetDB2Decimal(int i, DB2Decimal inValue)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Decimal,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDB2DecimalValueChecked(inValue);
		} finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Decimal);
        }
    }

	/// <summary>
	/// Passes the DB2DecimalFloat to the wrapper unchanged.
	/// </summary>
	public void SetDB2DecimalFloat(int i, DB2DecimalFloat inValue)
	{
		if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
			DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2DecimalFloat,
				DB2Trace.DB2ApiData.Int32,
				DB2Trace.DB2ApiFlags.Second,
				i);
		try {
			m_dataWrappers[i].SetDB2DecimalFloatValueChecked(inValue);
		} finally {
			if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
				DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2DecimalFloat);
		}
	}

    /// <summary>
    /// The only setter that writes through the reader instead of a wrapper. The entry trace omits
    /// the column index.
    /// </summary>
    public void SetDB2Xml(int i, DB2Xml inValue)
    {
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Xml);
        try {
            // Whether this value later appears in the wrapper-based insert from GetParamInfoList
            // depends on the reader, not on this class.
            m_dataReader.SetDB2Xml(i, inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Xml);
        }
    }

	/// <summary>
	/// Passes the DB2Double to the wrapper unchanged.
	/// </summary>
	public void SetDB2Double(int i, DB2Double inValue)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Double,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDB2DoubleValueChecked(inValue);
		} finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Double);
        }
    }

	/// <summary>
	/// Passes the DB2Int16 to the wrapper unchanged.
	/// </summary>
	public void SetDB2Int16(int i, DB2Int16 inValue)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Int16,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDB2Int16ValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Int16);
        }
    }

	/// <summary>
	/// Passes the DB2Int32 to the wrapper unchanged.
	/// </summary>
	public void SetDB2Int32(int i, DB2Int32 inValue)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Int32,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDB2Int32ValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Int32);
        }
    }

	/// <summary>
	/// Passes the DB2Int64 to the wrapper unchanged.
	/// </summary>
	public void SetDB2Int64(int i, DB2Int64 inValue)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Int64,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDB2Int64ValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Int64);
        }
    }

	/// <summary>
	/// Passes the DB2Real to the wrapper unchanged.
	/// </summary>
	public void SetDB2Real(int i, DB2Real inValue)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Real,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDB2RealValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Real);
        }
    }

	/// <summary>
	/// Passes the DB2Real370 to the wrapper unchanged.
	/// </summary>
	public void SetDB2Real370(int i, DB2Real370 inValue)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Real370,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDB2Real370ValueChecked(inValue);
		} finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Real370);
        }
    }

	/// <summary>
	/// Passes the DB2Time to the wrapper unchanged.
	/// </summary>
	public void SetDB2Time(int i, DB2Time inValue)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Time,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDB2TimeValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2Time);
        }
    }

	/// <summary>
	/// Passes the DB2TimeStamp to the wrapper unchanged.
	/// </summary>
	public void SetDB2TimeStamp(int i, DB2TimeStamp inValue)
	{
        if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
            DB2Trace.PDEntry1(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2TimeStamp,
						DB2Trace.DB2ApiData.Int32,
                        DB2Trace.DB2ApiFlags.Second,
                        i);
        try {
			m_dataWrappers[i].SetDB2TimeStampValueChecked(inValue);
        } finally {
            if (!ADP.IsShutdown() && DB2Trace.IsTraceOn())
                DB2Trace.PDExit(DB2Trace.DB2Api.DB2UpdatableRecord_SetDB2TimeStamp);
        }
    }

    /// <summary>
    /// Builds the insert parameter list and command text from the current wrapper state, so it
    /// should be called after the Set calls have been made. It writes no trace and returns nothing
    /// of its own, and all three results come back through out parameters.
    /// </summary>
    internal void GetParamInfoList( out int numParams, out DB2ParamInfo[] rgParamInfo,
		out StringBuilder outCmdTxt)
	{
		// Always asks for ParamsForOp.Insert. It uses the metadata and base-table name captured in
		// the constructor, so the statement targets the table of column 0.
		m_dataWrappers.GetParamInfoList( ParamsForOp.Insert, m_metaData, m_quotedBaseTableName,
			out numParams, out rgParamInfo, out outCmdTxt);
	}
}
}
