/*
 * Each factory pairs one exception type with one resource key, so the same failure gets the same
 * type and text wherever it is detected. A typical path runs like this: a check fails, a factory
 * builds the exception from Res with the values that explain it, the caller may pass it through
 * TraceException to record it with the stack, and then throws it. Besides the factories, the class
 * holds the shared null and empty checks, 64-bit pointer arithmetic, already completed tasks, and
 * the column renaming that gives schema-table columns unique names. Nothing here keeps per-call
 * state; the only static field that can change is DefaultCommandTimeout.
 */
using System;
using System.Collections;
using System.Data;
using System.Threading;
using System.Threading.Tasks;

namespace IBM.Data.DB2
{
#region ADP

    /// <summary>
    /// Exception factory and small helpers shared by the whole provider. Each factory returns the
    /// exception (the caller throws it); its message comes from Res under the key "ADP_" plus the
    /// method name, with the method's arguments filled in as {0}, {1}, ... The DB2_* and
    /// DB2Types_* factories use their own name as the key, like the provider's other DB2_* and
    /// DB2Types_* messages. ODC derives from this class and uses Argument, InvalidOperation,
    /// ArgumentOutOfRange and DataProvider directly; DB2Double, DB2Int64 and DB2Real reach it
    /// under the alias Res.
    /// </summary>
    internal class ADP
    {
        /// <summary>
        /// Command timeout in seconds given to every new DB2Command. The debugger support in
        /// DB2ConnPool may replace it with a positive value read from shared memory.
        /// </summary>
        internal static int DefaultCommandTimeout = 30;

        // Reasons passed to InitializationFailed as plain numbers; the named ones are in
        // DB2MessageId.
        private const int InitStructureSizeMismatch = 8;
        private const int InitSecurityViolation = 9;
        private const int InitDriverVersionMismatch = 10;

        // TraceID.TraceStr index 98 ("TraceException") as a function ECFID.
        private const uint TraceExceptionId = 446824546u;

        #region Helpers

        /// <summary>
        /// True once the process is exiting or the AppDomain is being unloaded. Tracing is skipped
        /// then, because the objects it needs may already be finalized.
        /// </summary>
        static internal bool IsShutdown()
        {
            // Both flags are read on each call, with nothing cached, so the answer changes as soon
            // as shutdown begins.
            return Environment.HasShutdownStarted || AppDomain.CurrentDomain.IsFinalizingForUnload();
        }

        /// <summary>
        /// Writes the exception and the current stack to the provider trace when tracing is on,
        /// and returns the same exception, so callers can write "throw ADP.TraceException(e)".
        /// </summary>
        static internal Exception TraceException(Exception e)
        {
            // Short-circuit order matters: during shutdown DB2Trace is not called at all, not even
            // IsTraceOn.
            if (!IsShutdown() && DB2Trace.IsTraceOn())
            {
                // The null check keeps a null e from failing on ToString, so TraceException(null)
                // still returns null normally.
                DB2Trace.PDData1(TraceExceptionId, 10u, 6u, 0, (null == e) ? null : e.ToString());
                // The stack is taken here, at the point of tracing, which comes before the
                // caller's throw.
                DB2Trace.PDStackTrace(TraceExceptionId, 20u);
            }
            return e;
        }

        /// <summary>
        /// Address offset bytes past ptr, computed in 64 bits so it also works above 2 GB.
        /// </summary>
        static internal IntPtr IntPtrOffset(IntPtr ptr, int offset)
        {
            // Example: a pointer at 0x7FFFFFF0 plus 32 gives 0x80000010, which 32-bit arithmetic
            // could not hold. A negative offset moves backwards. In a 32-bit process the
            // IntPtr(long) constructor throws OverflowException when the sum does not fit.
            return new IntPtr(ptr.ToInt64() + offset);
        }

        /// <summary>
        /// Only null and a zero length count as empty; " " is not empty.
        /// </summary>
        static internal bool IsEmpty(string str)
        {
            return (null == str) || (0 == str.Length);
        }

        /// <summary>
        /// Unlike the factories, this throws by itself. Only null is rejected, so an empty string
        /// passes.
        /// </summary>
        static internal void CheckArgumentNull(object value, string parameterName)
        {
            if (null == value)
            {
                throw ArgumentNull(parameterName);
            }
        }

        #endregion

        #region Tasks

        // The async members of DB2DataReader run synchronously and return tasks that are
        // already complete.
        static internal readonly Task<bool> TrueTask = Task.FromResult(true);

        static internal readonly Task<bool> FalseTask = Task.FromResult(false);

        /// <summary>
        /// The token is created already cancelled, so the task starts in the Canceled state;
        /// awaiting it throws TaskCanceledException and no work is scheduled.
        /// </summary>
        static internal Task<T> CreatedTaskWithCancellation<T>()
        {
            return Task.FromCanceled<T>(new CancellationToken(true));
        }

        /// <summary>
        /// The task is already faulted: await rethrows e itself, while Wait or Result wrap it in an
        /// AggregateException.
        /// </summary>
        static internal Task<T> CreatedTaskWithException<T>(Exception e)
        {
            return Task.FromException<T>(e);
        }

        #endregion

        #region Argument

        /// <summary>
        /// The text is used as the message as it is; callers pass finished messages.
        /// </summary>
        static internal Exception Argument(string message)
        {
            return new ArgumentException(message);
        }

        static internal Exception ArgumentNull(string parameterName)
        {
            // parameterName is used twice: as the exception's ParamName and as {0} in the message.
            return new ArgumentNullException(parameterName, Res.GetString("ADP_ArgumentNull", parameterName));
        }

        static internal Exception ArgumentOutOfRange(string parameterName)
        {
            // This constructor leaves ActualValue null; the rejected value does not appear unless
            // the caller puts it in parameterName.
            return new ArgumentOutOfRangeException(parameterName, Res.GetString("ADP_ArgumentOutOfRange", parameterName));
        }

        static internal Exception InvalidConnectionOption(string keyword)
        {
            return new ArgumentException(Res.GetString("ADP_InvalidConnectionOption", keyword));
        }

        static internal Exception EmptyDatabaseName()
        {
            return new ArgumentException(Res.GetString("ADP_EmptyDatabaseName"));
        }

        static internal Exception InvalidCommandTimeout(int value)
        {
            return new ArgumentException(Res.GetString("ADP_InvalidCommandTimeout", value.ToString()));
        }

        static internal Exception InvalidCommandType(CommandType value)
        {
            // ParamName is fixed to the property name CommandType; only the rejected value varies.
            // The next three factories follow the same pattern.
            return new ArgumentOutOfRangeException("CommandType", Res.GetString("ADP_InvalidCommandType", value.ToString()));
        }

        static internal Exception InvalidUpdateRowSource(int value)
        {
            return new ArgumentOutOfRangeException("UpdatedRowSource", Res.GetString("ADP_InvalidUpdateRowSource", value.ToString()));
        }

        static internal Exception InvalidParameterDirection(int value, string parameterName)
        {
            // The value goes in {0} and parameterName in {1}; InvalidDataRowVersion below uses the
            // opposite order.
            return new ArgumentOutOfRangeException("Direction", Res.GetString("ADP_InvalidParameterDirection", value.ToString(), parameterName));
        }

        static internal Exception InvalidDataRowVersion(string parameterName, int value)
        {
            return new ArgumentOutOfRangeException("SourceVersion", Res.GetString("ADP_InvalidDataRowVersion", parameterName, value.ToString()));
        }

        static internal Exception InvalidSizeValue(int value)
        {
            return new ArgumentException(Res.GetString("ADP_InvalidSizeValue", value.ToString()));
        }

        static internal Exception InvalidSourceBufferIndex(int maxLength, long sourceOffset)
        {
            // maxLength fills {0} and sourceOffset {1}; ParamName is fixed to dataIndex whatever
            // the caller's argument is called.
            return new ArgumentOutOfRangeException("dataIndex", Res.GetString("ADP_InvalidSourceBufferIndex", maxLength.ToString(), sourceOffset.ToString()));
        }

        static internal Exception InvalidRootTag(string rootTag)
        {
            return new ArgumentException(Res.GetString("ADP_InvalidRootTag", rootTag));
        }

        static internal Exception InvalidXmlCommandText(string commandText)
        {
            return new ArgumentException(Res.GetString("ADP_InvalidXmlCommandText", commandText));
        }

        static internal Exception IdentifierIsNotQuoted()
        {
            return new ArgumentException(Res.GetString("ADP_IdentifierIsNotQuoted"));
        }

        static internal Exception DeriveParametersNotSupported(IDbCommand command)
        {
            // Only the command's CommandType enters the message, and command must not be null
            // because its property is read while the message is built.
            return new ArgumentException(Res.GetString("ADP_DeriveParametersNotSupported", command.CommandType.ToString()));
        }

        static internal Exception UpdatableRecordNotCreatedByResultSet()
        {
            return new ArgumentException(Res.GetString("ADP_UpdatableRecordNotCreatedByResultSet"));
        }

        #endregion

        #region Parameters and collections

        static internal Exception ArrayLength_InvalidParameterDirection(string property)
        {
            return new ArgumentException(Res.GetString("ADP_ArrayLength_InvalidParameterDirection", property));
        }

        static internal Exception ArrayLength_InvalidParameterValue(string parameterName, string property)
        {
            return new ArgumentException(Res.GetString("ADP_ArrayLength_InvalidParameterValue", parameterName, property));
        }

        static internal Exception ArrayLength_InvalidValue(string parameterName, int arrayLength)
        {
            return new ArgumentException(Res.GetString("ADP_ArrayLength_InvalidValue", parameterName, arrayLength.ToString()));
        }

        static internal Exception ArrayLength_InvalidParameterPrecisionOrScale(string parameterName, string property)
        {
            return new ArgumentException(Res.GetString("ADP_ArrayLength_InvalidParameterPrecisionOrScale", parameterName, property));
        }

        static internal Exception CollectionRemoveInvalidObject(Type itemType, ICollection collection)
        {
            // Both names are Type.Name, without namespace, and the collection's runtime type is
            // used, so a subclass reports its own name.
            return new ArgumentException(Res.GetString("ADP_CollectionRemoveInvalidObject", itemType.Name, collection.GetType().Name));
        }

        static internal Exception ParameterNull(string parameterName, ICollection collection, Type parameterType)
        {
            // parameterName becomes only the exception's ParamName; the message is built from the
            // collection and item type names.
            return new ArgumentNullException(parameterName, Res.GetString("ADP_ParameterNull", collection.GetType().Name, parameterType.Name));
        }

        static internal Exception InvalidParameterType(ICollection collection, Type parameterType, object invalidValue)
        {
            // invalidValue must not be null, because its runtime type name fills {2}.
            return new InvalidCastException(Res.GetString("ADP_InvalidParameterType", collection.GetType().Name, parameterType.Name, invalidValue.GetType().Name));
        }

        static internal Exception ParametersIsNotParent(Type parameterType, string parameterName, ICollection collection)
        {
            return new ArgumentException(Res.GetString("ADP_ParametersIsNotParent", parameterType.Name, parameterName, collection.GetType().Name));
        }

        static internal Exception ParametersIsParent(Type parameterType, string parameterName, ICollection collection)
        {
            return new ArgumentException(Res.GetString("ADP_ParametersIsParent", parameterType.Name, parameterName, collection.GetType().Name));
        }

        static internal Exception ParametersMappingIndex(int index, ICollection collection)
        {
            // collection.Count is read at the moment of the call and shown as {2} next to the bad
            // index.
            return new IndexOutOfRangeException(Res.GetString("ADP_ParametersMappingIndex", index.ToString(), collection.GetType().Name, collection.Count.ToString()));
        }

        static internal Exception ParametersSourceIndex(string parameterName, ICollection collection, Type parameterType)
        {
            return new IndexOutOfRangeException(Res.GetString("ADP_ParametersSourceIndex", parameterName, collection.GetType().Name, parameterType.Name));
        }

        #endregion

        #region Types and values

        static internal Exception InvalidCast()
        {
            return new InvalidCastException(Res.GetString("ADP_InvalidCast"));
        }

        static internal Exception InvalidDataType(TypeCode typeCode)
        {
            return new ArgumentException(Res.GetString("ADP_InvalidDataType", typeCode.ToString()));
        }

        static internal Exception UnknownDataType(Type dataType)
        {
            // FullName includes the namespace, unlike the Type.Name used in the collection
            // messages.
            return new ArgumentException(Res.GetString("ADP_UnknownDataType", dataType.FullName));
        }

        static internal Exception UnknownDataTypeCode(Type dataType, TypeCode typeCode)
        {
            // typeCode fills {0} and the type {1}, the reverse of the parameter order.
            return new ArgumentException(Res.GetString("ADP_UnknownDataTypeCode", typeCode.ToString(), dataType.FullName));
        }

        static internal Exception DbTypeNotSupported(DbType type, Type enumType)
        {
            return new ArgumentException(Res.GetString("ADP_DbTypeNotSupported", type.ToString(), enumType.Name));
        }

        static internal Exception DDTypeNotSupported(DDTypes type, Type enumType)
        {
            return new ArgumentException(Res.GetString("ADP_DDTypeNotSupported", type.ToString(), enumType.Name));
        }

        static internal Exception Overflow()
        {
            return new OverflowException(Res.GetString("ADP_Overflow"));
        }

        static internal Exception DB2Types_DecimalOverflow()
        {
            return new OverflowException(Res.GetString("DB2Types_DecimalOverflow"));
        }

        static internal Exception SumOverflow(string method, string first, string second, string limit)
        {
            // The caller formats all four pieces; this only places them as {0} to {3}.
            return new OverflowException(Res.GetString("ADP_SumOverflow", method, first, second, limit));
        }

        static internal Exception IndexOutOfRange(int index)
        {
            return new IndexOutOfRangeException(Res.GetString("ADP_IndexOutOfRange", index.ToString()));
        }

        static internal Exception IndexOutOfRange(string name)
        {
            // Uses its own key, not the one of the int overload; the exception type is the same.
            return new IndexOutOfRangeException(Res.GetString("ADP_IndexOutOfRangeName", name));
        }

        #endregion

        #region Operation and state

        /// <summary>
        /// The text is used as the message as it is; ODC passes finished messages.
        /// </summary>
        static internal Exception InvalidOperation(string message)
        {
            return new InvalidOperationException(message);
        }

        static internal Exception InvalidOperation()
        {
            return new InvalidOperationException(Res.GetString("ADP_InvalidOperation"));
        }

        static internal Exception NotSupported()
        {
            return new NotSupportedException(Res.GetString("ADP_NotSupported"));
        }

        static internal Exception NotSupported(string message)
        {
            // Same exception type as the parameterless overload, but with the caller's text
            // instead of ADP_NotSupported.
            return new NotSupportedException(message);
        }

        /// <summary>
        /// A failure reported by the native driver; the text is used as the message as it is.
        /// </summary>
        static internal Exception DataProvider(string message)
        {
            return new InvalidOperationException(message);
        }

        static internal Exception PropertyOrKeywordNotSupported(string name)
        {
            return new NotSupportedException(Res.GetString("ADP_PropertyOrKeywordNotSupported", name));
        }

        /// <summary>
        /// messageId is one of DB2MessageId, or 8 (structure size), 9 (security) or 10 (driver
        /// version). The result is always an InvalidOperationException: the shared memory checks
        /// in DB2ConnPool let only that type through when its message holds "Security
        /// violation", and for 9 the first argument holds that text.
        /// </summary>
        static internal Exception InitializationFailed(int messageId, string arg1, string arg2)
        {
            string key;
            // The compiler rejects duplicate case labels, so the DB2MessageId constants listed
            // here differ from 8, 9 and 10; any new id must avoid those values too. Example:
            // InitializationFailed(10, a, b) selects the driver-version key.
            switch (messageId)
            {
                case DB2MessageId.ERROR_APPPATH_SHORT_LENGTH:             key = "ADP_InitializationFailed_AppPathShortLength"; break;
                case DB2MessageId.ERROR_INSTALLED_COPY_NOT_FOUND:         key = "ADP_InitializationFailed_InstalledCopyNotFound"; break;
                case DB2MessageId.ERROR_REGISTRY_VALUE_NOT_FOUND:         key = "ADP_InitializationFailed_RegistryValueNotFound"; break;
                case DB2MessageId.ERROR_ADONET_NET_DRIVER_NOT_FOUND:      key = "ADP_InitializationFailed_DriverNotFound"; break;
                case DB2MessageId.ERROR_CANT_LOAD_ADONET_DRIVER:          key = "ADP_InitializationFailed_CantLoadDriver"; break;
                case DB2MessageId.ERROR_CANT_READ_ADONET_DRIVER_TYPE:     key = "ADP_InitializationFailed_CantReadDriverType"; break;
                case DB2MessageId.ERROR_READ_ADONET_DRIVER_TYPE_MISMATCH: key = "ADP_InitializationFailed_DriverTypeMismatch"; break;
                case DB2MessageId.ERROR_CTC_DETECTED_BUT_APP_LOADED:      key = "ADP_InitializationFailed_CtcDetectedButAppLoaded"; break;
                case InitStructureSizeMismatch:                           key = "ADP_InitializationFailed_StructureSizeMismatch"; break;
                case InitSecurityViolation:                               key = "ADP_InitializationFailed_SecurityViolation"; break;
                case InitDriverVersionMismatch:                           key = "ADP_InitializationFailed_DriverVersionMismatch"; break;
                // An id that matches no case still produces a message, and that message carries
                // the raw number as {2}.
                default:                                                  key = "ADP_InitializationFailed"; break;
            }
            // Every key gets the same three arguments: arg1, arg2 and the id as text. Each message
            // can therefore show the id at {2}, whatever its wording.
            return new InvalidOperationException(Res.GetString(key, arg1, arg2, messageId.ToString()));
        }

        static internal Exception ConnectionRequired(string method)
        {
            return new InvalidOperationException(Res.GetString("ADP_ConnectionRequired", method));
        }

        static internal Exception OpenConnectionRequired(string method, ConnectionState state)
        {
            // state.ToString gives the enum member name, such as Closed or Broken.
            return new InvalidOperationException(Res.GetString("ADP_OpenConnectionRequired", method, state.ToString()));
        }

        static internal Exception ConnectionAlreadyOpen(ConnectionState state)
        {
            return new InvalidOperationException(Res.GetString("ADP_ConnectionAlreadyOpen", state.ToString()));
        }

        static internal Exception OpenConnectionPropertySet(string property, ConnectionState state)
        {
            return new InvalidOperationException(Res.GetString("ADP_OpenConnectionPropertySet", property, state.ToString()));
        }

        static internal Exception ClosedConnectionError()
        {
            return new InvalidOperationException(Res.GetString("ADP_ClosedConnectionError"));
        }

        static internal Exception NoConnectionString()
        {
            return new InvalidOperationException(Res.GetString("ADP_NoConnectionString"));
        }

        static internal Exception ConnectionBusyWithUpdateBatch(string method)
        {
            return new InvalidOperationException(Res.GetString("ADP_ConnectionBusyWithUpdateBatch", method));
        }

        static internal Exception PoolFull()
        {
            return new InvalidOperationException(Res.GetString("ADP_PoolFull"));
        }

        static internal Exception CommandTextRequired(string method)
        {
            return new InvalidOperationException(Res.GetString("ADP_CommandTextRequired", method));
        }

        static internal Exception CommandIsActive(IDbCommand command, ConnectionState state)
        {
            // The command's runtime type name fills {0}, not the interface name.
            return new InvalidOperationException(Res.GetString("ADP_CommandIsActive", command.GetType().Name, state.ToString()));
        }

        static internal Exception DB2Command_SelectOnly(string method)
        {
            return new InvalidOperationException(Res.GetString("ADP_DB2Command_SelectOnly", method));
        }

        static internal Exception UpdateNotSupportedWhenChainingOn()
        {
            return new InvalidOperationException(Res.GetString("ADP_UpdateNotSupportedWhenChainingOn"));
        }

        #endregion

        #region Transactions

        static internal Exception TransactionRequired()
        {
            return new InvalidOperationException(Res.GetString("ADP_TransactionRequired"));
        }

        static internal Exception TransactionConnectionMismatch()
        {
            return new InvalidOperationException(Res.GetString("ADP_TransactionConnectionMismatch"));
        }

        static internal Exception TransactionZombied(IDbTransaction transaction)
        {
            return new InvalidOperationException(Res.GetString("ADP_TransactionZombied", transaction.GetType().Name));
        }

        static internal Exception ParallelTransactionsNotSupported(IDbConnection connection)
        {
            return new InvalidOperationException(Res.GetString("ADP_ParallelTransactionsNotSupported", connection.GetType().Name));
        }

        static internal Exception Reenlist()
        {
            return new InvalidOperationException(Res.GetString("ADP_Reenlist"));
        }

        #endregion

        #region Readers, cursors and rows

        static internal Exception DataReaderNoData()
        {
            return new InvalidOperationException(Res.GetString("ADP_DataReaderNoData"));
        }

        static internal Exception DataReaderClosed(string method)
        {
            return new InvalidOperationException(Res.GetString("ADP_DataReaderClosed", method));
        }

        static internal Exception CursorClosed(string method)
        {
            return new InvalidOperationException(Res.GetString("ADP_CursorClosed", method));
        }

        static internal Exception NeedsScrollableCursor(string method)
        {
            return new InvalidOperationException(Res.GetString("ADP_NeedsScrollableCursor", method));
        }

        static internal Exception NeedsUpdatableCursor(string method)
        {
            return new InvalidOperationException(Res.GetString("ADP_NeedsUpdatableCursor", method));
        }

        static internal Exception RowsHasBeenDeleted(string method)
        {
            return new InvalidOperationException(Res.GetString("ADP_RowsHasBeenDeleted", method));
        }

        static internal Exception CanNotUpdateNewRow(string method)
        {
            return new InvalidOperationException(Res.GetString("ADP_CanNotUpdateNewRow", method));
        }

        static internal Exception ColumnNotUpdatable(string columnName)
        {
            return new InvalidOperationException(Res.GetString("ADP_ColumnNotUpdatable", columnName));
        }

        /// <summary>
        /// Raised when a positioned update or delete matched no row; DBConcurrencyException is the
        /// type data adapters use for the same case.
        /// </summary>
        static internal Exception UpdateDeleteConcurrencyViolation(string method)
        {
            // DBConcurrencyException derives from SystemException, not InvalidOperationException,
            // so a catch for InvalidOperationException will not see this one.
            return new DBConcurrencyException(Res.GetString("ADP_UpdateDeleteConcurrencyViolation", method));
        }

        static internal Exception NonSeqByteAccess(long badIndex, long currentIndex, string method)
        {
            // badIndex fills {0}, currentIndex {1} and method {2}.
            return new InvalidOperationException(Res.GetString("ADP_NonSeqByteAccess", badIndex.ToString(), currentIndex.ToString(), method));
        }

        /// <summary>
        /// DB2DataReader recognises this message by its start (Res.GetString("DB2_NoMoreData")),
        /// so the key is that name.
        /// </summary>
        static internal Exception DB2_NoMoreData()
        {
            return new InvalidOperationException(Res.GetString("DB2_NoMoreData"));
        }

        static internal Exception DB2_ObjectNotAccessibleFromCurrentRow()
        {
            return new InvalidOperationException(Res.GetString("DB2_ObjectNotAccessibleFromCurrentRow"));
        }

        #endregion

        #region Command builder

        static internal Exception MissingSourceCommand()
        {
            return new InvalidOperationException(Res.GetString("ADP_MissingSourceCommand"));
        }

        static internal Exception MissingSourceCommandConnection()
        {
            return new InvalidOperationException(Res.GetString("ADP_MissingSourceCommandConnection"));
        }

        static internal Exception NoQuoteChange()
        {
            return new InvalidOperationException(Res.GetString("ADP_NoQuoteChange"));
        }

        static internal Exception DynamicSQLNoTableInfo()
        {
            return new InvalidOperationException(Res.GetString("ADP_DynamicSQLNoTableInfo"));
        }

        static internal Exception DynamicSQLJoinUnsupported()
        {
            return new InvalidOperationException(Res.GetString("ADP_DynamicSQLJoinUnsupported"));
        }

        static internal Exception DynamicSQLNestedQuote(string name, string quote)
        {
            return new InvalidOperationException(Res.GetString("ADP_DynamicSQLNestedQuote", name, quote));
        }

        static internal Exception DynamicSQLReadOnly(string command)
        {
            return new InvalidOperationException(Res.GetString("ADP_DynamicSQLReadOnly", command));
        }

        static internal Exception DynamicSQLNoKeyInfo(string command)
        {
            return new InvalidOperationException(Res.GetString("ADP_DynamicSQLNoKeyInfo", command));
        }

        /// <summary>
        /// Compares names of source tables, schemas, catalogs and servers; names that differ only
        /// in case are different objects on the server.
        /// </summary>
        static internal int SrcCompare(string strA, string strB)
        {
            // Ordinal order is independent of the thread culture. The result is negative, zero or
            // positive as with String.Compare, and null sorts before any string.
            return String.Compare(strA, strB, StringComparison.Ordinal);
        }

        /// <summary>
        /// Renames the source columns the way a data adapter's Fill names the columns it adds to
        /// a DataTable, so the names match the table's column mappings: an empty name becomes
        /// Column1, Column2, ...; a name already used by an earlier column (ignoring case) gets 1,
        /// 2, ... appended until it is unique. Null slots stay null.
        /// </summary>
        static internal void BuildSchemaTableInfoTableNames(string[] columnNameArray)
        {
            // Keys compare without regard to case, so Name and NAME are one column name. Each
            // value is the index of the column that owns the name.
            Hashtable used = new Hashtable(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < columnNameArray.Length; ++i)
            {
                string name = columnNameArray[i];
                // The first pass records every original non-empty name at its first position
                // before anything is renamed. As a result, a generated name can never take a name
                // that a later original column already uses.
                if (!IsEmpty(name) && !used.ContainsKey(name))
                {
                    used.Add(name, i);
                }
            }
            // One counter serves all unnamed columns across the loop. The first blank becomes
            // Column1 and the next Column2, even when other columns lie between them.
            int unnamed = 1;
            for (int i = 0; i < columnNameArray.Length; ++i)
            {
                string name = columnNameArray[i];
                // A null slot is left as it is and does not use up a Column number; only "" counts
                // as unnamed.
                if (null == name)
                {
                    continue;
                }
                if (0 == name.Length)
                {
                    // Taken names are skipped. For example, ["Column1", ""] turns the blank into
                    // Column2, because Column1 is already in used.
                    name = GenerateUniqueName(used, "Column", ref unnamed);
                }
                else if ((int)used[name] != i)
                {
                    // This position is not the name's owner, so it is a duplicate. The suffix
                    // restarts at 1 for each duplicate, and taken names are skipped. Example:
                    // ["ID", "id", "", "Id"] becomes ["ID", "id1", "Column1", "Id2"]: for "Id",
                    // the first try Id1 collides with id1 without regard to case, so the result is
                    // Id2.
                    int suffix = 1;
                    name = GenerateUniqueName(used, name, ref suffix);
                }
                else
                {
                    continue;
                }
                // Registering the new name keeps later generated names from repeating it. Add
                // cannot collide here, because GenerateUniqueName only returns a name absent from
                // used.
                used.Add(name, i);
                columnNameArray[i] = name;
            }
        }

        // The first of baseName + next, baseName + (next + 1), ... that is not used yet.
        static private string GenerateUniqueName(Hashtable used, string baseName, ref int next)
        {
            string name;
            do
            {
                // InvariantCulture keeps the number text independent of the thread culture. next
                // is advanced past the returned number too, so the caller's counter continues
                // after it.
                name = baseName + next.ToString(System.Globalization.CultureInfo.InvariantCulture);
                ++next;
            } while (used.ContainsKey(name));
            return name;
        }

        #endregion
    }
#endregion
}
