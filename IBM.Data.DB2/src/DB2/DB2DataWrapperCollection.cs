/*
 * Holds one value wrapper per column or parameter, and turns the changed ones into INSERT, UPDATE
 * or DELETE text with one native DB2ParamInfo entry per placeholder. Initialize or SetDataType
 * first sets Length and gives each wrapper its provider type. GetParamInfoList then reads the
 * Dirty, default and original-value state of the first Length wrappers, with metaData indexed the
 * same way, to write the statement text and fill the parameter entries in placeholder order.
 * UpdatePostProcessing clears the dirty flags afterwards. Parameter entries without memory of
 * their own borrow from one native block that the collection owns; Dispose or the finalizer
 * releases that block.
 */
namespace IBM.Data.DB2
{
using System;
using System.Text;

    sealed internal class DB2DataWrapperCollection
    {
        /// <summary>
        /// Bytes of native buffer each parameter entry receives when UseNativeBuffer carves it out
        /// of the shared block.
        /// </summary>
        private const int DEFAULT_BUFFER_SIZE = 512;
        
        // If the actual Sizeof(DB2ParamInfo) changes, this value has to change
        // Because we don't have indirect parameters any more, when we change 
        // DB2ParamInfo, we've put padding fields to round it up to sizes similar as before.        
        private const int DEFAULT_TOTAL_NATIVE_BUFFER_SIZE = 528;
        /// <summary>
        /// Number of wrappers the constructor that takes only a connection creates up front.
        /// </summary>
        private const int DB2DATAWRAPPERCOLLECTION_DEFAULT_SIZE = 20;

        /// <summary>
        /// Written instead of a plain ? for RowId columns in SET, VALUES and WHERE text: the bound
        /// value is cast to VARCHAR(40) and passed through ROWID.
        /// </summary>
        private const string CastAsRID = "ROWID( CAST(? AS VARCHAR(40)))";

        private const uint TraceDisposeDataWrappers = 446825225;
        private const uint TraceGetParamInfoList = 446825226;
        private const uint TraceInitForResultSet = 446825227;
        private const uint TraceInitDataWrapperCollection = 446825228;
        private const uint TraceGetNumOriginalValues = 446825230;
        private const uint TraceSetDataType = 446825231;
        private const uint TraceUpdatePostProcessing = 446825232;
        private const uint TraceGetNumDirtyAndSetAsDefault = 446825720;
        private const uint TraceDataTypeInt = 13;
        private const uint TraceAddrVarmarkPtr = 100;

        internal DB2Command m_command;
        
        private bool m_bCacheData;
        /// <summary>
        /// A single native block from nmpAllocMem that holds the buffers of borrowing parameter
        /// entries. It is freed and replaced whenever m_rgParamInfo has to grow, and freed in
        /// Dispose.
        /// </summary>
        private IntPtr m_pBlockBuffer = IntPtr.Zero;
        internal DB2Connection m_typeConn;
        /// <summary>
        /// The capacity, which can exceed m_iUsed. Wrappers past m_iUsed are kept and reused when
        /// Length grows again.
        /// </summary>
        private DB2DataWrapper[] m_rgDataWrappers;
        /// <summary>
        /// Parameter entries reused from one GetParamInfoList call to the next. The array only
        /// grows, so it can be longer than the numParams of the latest call.
        /// </summary>
        private DB2ParamInfo[] m_rgParamInfo;
        /// <summary>
        /// Number of wrappers in use, set through Length. The indexer, the counting methods and the
        /// text builder look at only this many.
        /// </summary>
        private int m_iUsed;

        /// <summary>
        /// Starts with DB2DATAWRAPPERCOLLECTION_DEFAULT_SIZE wrappers already created and counted
        /// as used.
        /// </summary>
        internal DB2DataWrapperCollection( DB2Connection conn ) : this( DB2DataWrapperCollection.DB2DATAWRAPPERCOLLECTION_DEFAULT_SIZE, conn )
        {
            m_typeConn = conn;
        }

        /// <summary>
        /// Every slot gets a wrapper at once, tied to this collection and its index, so no slot
        /// below the capacity is null.
        /// </summary>
        internal DB2DataWrapperCollection(int iSize, DB2Connection conn)
        {
            m_typeConn = conn;
            m_rgDataWrappers = new DB2DataWrapper[iSize];
            m_iUsed = iSize;
            for (int i = 0; i < iSize; ++i)
                m_rgDataWrappers[i] = new DB2DataWrapper(this, i);
        }

        /// <summary>
        /// Runs Dispose so the native block and parameter buffers are released even without an
        /// explicit call. An ObjectDisposedException raised there is swallowed, because an
        /// exception leaving a finalizer ends the process.
        /// </summary>
        ~DB2DataWrapperCollection()
        {
            try {
                Dispose();
            }
            catch ( System.ObjectDisposedException ) {}
        }

        [System.Security.SecuritySafeCritical]
        public void Dispose()
        {
            bool bTrace = ( !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn() );
            ulong pdFillScope = 0;
            if ( bTrace )
                DB2Trace.PDEntry( TraceDisposeDataWrappers );
            try 
            {
                // Each entry frees its own native memory first, then the shared block is freed.
                // Both fields are null or zero afterwards, so a second Dispose, for example from
                // the finalizer after an explicit call, does nothing.
                if (m_rgParamInfo != null)
                {
                    for( int i = m_rgParamInfo.Length - 1; i >= 0; --i )
                        m_rgParamInfo[i].FreeNativeMemory();
                    m_rgParamInfo = null;
                }
                if (m_pBlockBuffer != IntPtr.Zero)
                {
                    UnsafeNativeMethods.DB232.nmpFreeMem(m_pBlockBuffer);
                    m_pBlockBuffer = IntPtr.Zero;
                }
            } 
            catch( Exception e )
            {
                // Failures are rethrown through ADP.TraceException; the trace exit in finally runs
                // either way.
                throw ADP.TraceException(e);
            } 
            finally 
            {
                if ( bTrace )
                    DB2Trace.PDExit( TraceDisposeDataWrappers, 0, pdFillScope );
            }

        }

		/// <summary>
		/// Walks the whole array, not only the first Length wrappers, so wrappers beyond the
		/// current count release their LOB state too.
		/// </summary>
		internal void DisposeLob()
		{
            if(m_rgDataWrappers != null)
            {
                for( int i = m_rgDataWrappers.Length - 1; i >= 0; --i ) 
                {
                    m_rgDataWrappers[i].DisposeLob();
                }
            }
		}

        internal DB2Command Command
        {
            get { return m_command; }
            set { m_command = value; }
        }

        internal  bool CacheData
        {
            get { return m_bCacheData; }
            set { m_bCacheData = value; }
        }

        #region Initializing wrappers
        /// <summary>
        /// Sets Length to outputDD.numVals, growing the array if needed, and maps each descriptor
        /// type to a wrapper type. Columns whose descriptor type is long never keep an original
        /// value, whatever keepOriginal says, so GetNumOriginalValues and the WHERE clause of
        /// GetParamInfoList skip them.
        /// </summary>
        internal void Initialize( DB2DataDescriptor outputDD, bool keepOriginal )
        {
            bool bTrace = ( !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn() );
            ulong pdFillScope = 0;

            if ( bTrace )
                DB2Trace.PDEntry( TraceInitDataWrapperCollection );
            Length = outputDD.numVals;
            for (int x=0; x < outputDD.numVals; x++)
            {
                m_rgDataWrappers[x].DWType = DB2DataDescriptor.DDTypeToDWType((DDTypes) outputDD[x].DDtype );
                // A plain timestamp becomes DB2TimeStampExt only when a connection is known and
                // its server supports variable-length timestamps. Without m_typeConn it stays
                // DB2TimeStamp.
                if (m_rgDataWrappers[x].DWType == DWTypes.DB2TimeStamp)
                {
                    if (m_typeConn != null)
                    {
                        if (m_typeConn.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
                        {
                            m_rgDataWrappers[x].DWType =  DWTypes.DB2TimeStampExt;
                        }           
                    }
                }
                if (DB2DataDescriptor.GetDDTypeInfo(outputDD[x].DDtype).IsLong() == true)
                {
                    m_rgDataWrappers[x].KeepOriginal = false;
                }
                else
                {
                    m_rgDataWrappers[x].KeepOriginal = keepOriginal;
                }
            }
            if (bTrace)  
                DB2Trace.PDExit(TraceInitDataWrapperCollection, 0, pdFillScope);        
        }

        /// <summary>
        /// Resets every wrapper in the array, including those beyond Length. A Dynamic cursor uses
        /// the wrappers' separate InitForResultSetDynCursor path.
        /// </summary>
        internal void InitForResultSet(DB2CursorType cursorType)
        {
            bool bTrace = ( !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn() );
            ulong pdFillScope = 0;

            if( bTrace )
                DB2Trace.PDEntry( TraceInitForResultSet );

            if (cursorType != DB2CursorType.Dynamic)
            {
                for (int x = m_rgDataWrappers.Length - 1; x >= 0; --x)
                   m_rgDataWrappers[x].InitForResultSet();
            }
            else
            {
                for (int x = m_rgDataWrappers.Length - 1; x >= 0; --x)
                    m_rgDataWrappers[x].InitForResultSetDynCursor();
            }

            if( bTrace )
                DB2Trace.PDExit( TraceInitForResultSet, 0, pdFillScope  );
        }

        /// <summary>
        /// Sets the types as Initialize does, including the timestamp upgrade, but leaves
        /// KeepOriginal untouched. SetDefault runs on each wrapper after its type is set, so the
        /// default follows the new type.
        /// </summary>
        internal void SetDataType(DB2DataDescriptor colInfoDD)
        {
            bool bTrace = ( !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn() );
            ulong pdFillScope = 0;

            if( bTrace )
                DB2Trace.PDEntry( TraceSetDataType );
            Length = colInfoDD.numVals;
            for (int x = 0; x < colInfoDD.numVals; x++)
            {
                m_rgDataWrappers[x].DWType = DB2DataDescriptor.DDTypeToDWType((DDTypes) colInfoDD[x].DDtype);
                if (m_rgDataWrappers[x].DWType == DWTypes.DB2TimeStamp)
                {
                    if (m_typeConn != null)
                    {
                        if (m_typeConn.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
                        {
                            m_rgDataWrappers[x].DWType = DWTypes.DB2TimeStampExt;
                        }           
                    }
                }
                m_rgDataWrappers[x].SetDefault();
            }
            if( bTrace )
                DB2Trace.PDExit( TraceSetDataType, 0, pdFillScope );
        }
        #endregion

        #region Accessors
        internal int Length
        {
            get { return m_iUsed; }
            // Shrinking, or growing within the capacity, only moves m_iUsed, and wrappers past it
            // keep their state. Growing past the capacity builds a larger array: existing wrappers
            // move over unchanged, and new ones copy KeepOriginal from wrapper 0. Example: with
            // capacity 20, Length = 25 keeps wrappers 0 to 19 and creates 20 to 24.
            set
            {
                // Number of elements in the array is greater than the requested size.
                // Only update the m_iUsed member.
                if (m_rgDataWrappers.Length >= value)
                    m_iUsed = value;

                else
                {
                    bool bFirstElementKeepOriginal = m_rgDataWrappers[0].KeepOriginal;
                    
                    DB2DataWrapper[] rgDataWrappersTmp = new DB2DataWrapper[value];
                    
                    int i;
                    for (i = 0; i < m_rgDataWrappers.Length; i++)
                        rgDataWrappersTmp[i] = m_rgDataWrappers[i];
                    for (; i < value; i++)
                    {
                        rgDataWrappersTmp[i] = new DB2DataWrapper( this, i );
                        rgDataWrappersTmp[i].KeepOriginal = bFirstElementKeepOriginal;
                    }
                    m_rgDataWrappers = rgDataWrappersTmp;
                    m_iUsed = value;
                }
            }
        }

        /// <summary>
        /// An index at or above Length throws ADP.IndexOutOfRange, even when the array holds a
        /// wrapper at that index.
        /// </summary>
        internal DB2DataWrapper this[int i]
        {
            get
            {
                // If the index is larger than the number of elements, an exception is thrown.
                if (i > m_iUsed - 1)
                    throw ADP.IndexOutOfRange(i);
                return m_rgDataWrappers[i];
            }
        }
        #endregion

        /// <summary>
        /// Counts the used columns that are dirty and not generated, and, among them, those marked
        /// to take the column default. metaData must have at least Length entries, indexed like the
        /// wrappers. Unlike the text builder, this count does not check baseColumnName, so it can
        /// exceed the placeholders actually written.
        /// </summary>
        internal void GetNumDirtyAndSetAsDefault(MetaData[] metaData, out int numDirty, out int numDefaults)
        {
            bool bTrace = ( !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn() );
            ulong pdFillScope = 0;

            if( bTrace )
                DB2Trace.PDEntry( TraceGetNumDirtyAndSetAsDefault );
            numDirty = numDefaults = 0;
            for (int i = 0; i < m_iUsed; i++) 
            {
                if (m_rgDataWrappers[i].Dirty && (!metaData[i].isGenerated))
                {
                    numDirty++;
                    if (m_rgDataWrappers[i].IsSetAsDefault())
                       numDefaults++;
                }
            }
            if( bTrace )
                DB2Trace.PDExit2( TraceGetNumDirtyAndSetAsDefault, 0, pdFillScope, TraceDataTypeInt, 0, (object) numDirty, TraceDataTypeInt, 0, (object) numDefaults );
        }

        /// <summary>
        /// A column counts as a WHERE placeholder only with KeepOriginal, a non-null original and
        /// ColumnCanBeUsedInWhereClause. A null original becomes IS NULL in the text and takes no
        /// parameter, so it is not counted.
        /// </summary>
        internal int GetNumOriginalValues(MetaData[] metaData)
        {
            bool bTrace = ( !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn() );
            ulong pdFillScope = 0;

            if( bTrace )
                DB2Trace.PDEntry( TraceGetNumOriginalValues );

            int i =0;
            for (int x = 0; x < m_iUsed; x++)
            {
                if (m_rgDataWrappers[x].KeepOriginal && 
                    !m_rgDataWrappers[x].OriginalValue.DBNull && 
                    metaData[x].ColumnCanBeUsedInWhereClause) 
                    i++;
            }
            if( bTrace )
                DB2Trace.PDExit( TraceGetNumOriginalValues, 0, pdFillScope );

            return(i);
        }

        // NOTE: do not overload because they appear ambigous to C# compiler when not linked with frameworks
        [System.Security.SecuritySafeCritical]
        internal unsafe void
        GetParamInfoList(ParamsForOp operation,
                         MetaData[] metaData,
                         string tableName,
                         out int numParams,
                         out DB2ParamInfo[] rgParamInfo,
                         out StringBuilder outCmdTxt)
        {
            // Writes the statement text and fills m_rgParamInfo in the order its placeholders
            // appear: SET or VALUES parameters first, WHERE parameters after them. The returned
            // rgParamInfo is the collection's own array; only its first numParams entries belong
            // to this statement, and a later call or Dispose may replace or free it.
            StringBuilder generatedCmdTxt = new StringBuilder();
            StringBuilder valuesCmdTxt = null;
            int numDirty = 0, numDefaults = 0 , numOriginal = 0;
            numParams = 0;
            rgParamInfo = null;
            outCmdTxt = null;

            bool bTrace = ( !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn() );
            ulong pdFillScope = 0;
            if( bTrace )
                DB2Trace.PDEntry1( TraceGetParamInfoList, TraceDataTypeInt, 0, (object) (int) operation );
            try
            {
                // Build the SQL Statement
                // Note: will overallocate the rgParamInfo array a little, when sql is a mixture of default and parameters
                if (operation == ParamsForOp.Insert || operation == ParamsForOp.UpdateWCO || operation == ParamsForOp.UpdateDynamic)
                {
                    GetNumDirtyAndSetAsDefault(metaData, out numDirty, out numDefaults);
                    // With no dirty column, Insert, UpdateWCO and UpdateDynamic return here,
                    // leaving numParams 0 and both the array and the text null.
                    if (numDirty == 0)
                        return;
                }

                // Get num the number of original values needed
                //if needed, reallocate the ParamInfo[] array
                if (operation == ParamsForOp.UpdateDynamic || operation == ParamsForOp.DeleteDynamic)
                    numOriginal = GetNumOriginalValues(metaData);

                // Defaults are written as the keyword default and take no placeholder. Example:
                // UpdateDynamic with 5 dirty columns, 1 of them default, and 3 usable originals
                // gives 5 - 1 + 3 = 7 entries. DeleteDynamic counts no dirty columns, so its count
                // is the originals alone; Insert and UpdateWCO count no originals.
                numParams = numDirty - numDefaults + numOriginal;
                if (numParams != 0)
                {
                    // An array that is large enough is reused with its native buffers; only a
                    // shortage triggers reallocation.
                    if (m_rgParamInfo == null || numParams > m_rgParamInfo.Length)
                    {
                        DB2ParamInfo[] rgParamInfoNew = new DB2ParamInfo[numParams];
                        if (m_pBlockBuffer != IntPtr.Zero)
                        {
                            // The old block is freed before the new one is allocated, so every
                            // entry that borrowed from it must get fresh space below.
                            UnsafeNativeMethods.DB232.nmpFreeMem(m_pBlockBuffer);
                            m_pBlockBuffer = IntPtr.Zero;
                        }
                        // Each entry is given DEFAULT_TOTAL_NATIVE_BUFFER_SIZE bytes of the block,
                        // so 7 entries ask for 7 * 528 = 3696 bytes. A nonzero return code is
                        // reported as an OutOfMemoryException.
                        int rc = UnsafeNativeMethods.DB232.nmpAllocMem(IntPtr.Zero, (numParams * DB2DataWrapperCollection.DEFAULT_TOTAL_NATIVE_BUFFER_SIZE),
                            ref m_pBlockBuffer);
                        if (rc != 0)
                            throw ADP.TraceException(new System.OutOfMemoryException());

                        if (m_rgParamInfo != null)
                        {
                            // pIndex starts at the new block and is passed by ref to each
                            // UseNativeBuffer call that takes space from it.
                            byte* pIndex = (byte*)(void*)(IntPtr)m_pBlockBuffer;
                            // Slots beyond the old length are new, so each takes a buffer from the
                            // block.
                            for (int i = rgParamInfoNew.Length - 1; i >= m_rgParamInfo.Length; --i)
                            {
                                rgParamInfoNew[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);
                                rgParamInfoNew[i].UseNativeBuffer(ref pIndex, DEFAULT_BUFFER_SIZE);
                                // older clientSDKs had the Set/Get functions check this flag before disposing
                                // because all their parameters were borrowers of the memory allocated for the collection
                                // this value is not used anywhere, but it was used in Set/Get. Lets make sure we always
                                // set it to 0, cause the collection owns the memory for all parameters now.
                                rgParamInfoNew[i].bHasOwnMemory = 0;
                            }

                            for (int i = m_rgParamInfo.Length - 1; i >= 0; --i)
                            {
                                rgParamInfoNew[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);
                                // An old entry that owns native memory hands its buffer to the new
                                // entry. One that borrowed from the freed block gets new space
                                // from the new block instead.
                                if (m_rgParamInfo[i].NativeBuffer != IntPtr.Zero && m_rgParamInfo[i].bHasOwnMemory != 0)
                                    rgParamInfoNew[i].ReUseNativeBuffer(ref m_rgParamInfo[i]);
                                else
                                {
                                    rgParamInfoNew[i].UseNativeBuffer(ref pIndex, DEFAULT_BUFFER_SIZE);
                                    // see above, older SDKs check it before disposing on resize
                                    // but not required anymore
                                    rgParamInfoNew[i].bHasOwnMemory = 0;
                                }
                            }
                        }
                        else
                        {
                            byte* pIndex = (byte*)(void*)(IntPtr)m_pBlockBuffer;
                            // First allocation: every entry takes its buffer from the block.
                            for (int i = rgParamInfoNew.Length - 1; i >= 0; --i)
                            {
                                rgParamInfoNew[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);
                                rgParamInfoNew[i].UseNativeBuffer(ref pIndex, DEFAULT_BUFFER_SIZE);
                                rgParamInfoNew[i].bHasOwnMemory = 0;
                            }
                        }
                        m_rgParamInfo = rgParamInfoNew;
                    }
                }

                // Only these four operations write a statement head; for any other value the text
                // stays empty.
                switch (operation)
                {
                    case ParamsForOp.Insert:
                        generatedCmdTxt.Append("INSERT INTO ");
                        generatedCmdTxt.Append(tableName);
                        valuesCmdTxt = new StringBuilder(" VALUES (");
                        break;
                    case ParamsForOp.UpdateWCO:
                    case ParamsForOp.UpdateDynamic:
                        generatedCmdTxt.Append("UPDATE ");
                        generatedCmdTxt.Append(tableName);
                        generatedCmdTxt.Append(" SET ");
                        break;
                    case ParamsForOp.DeleteDynamic:
                        generatedCmdTxt.Append("DELETE FROM ");
                        generatedCmdTxt.Append(tableName);
                        break;
                }

                // curParam is the next free entry in m_rgParamInfo. It carries on into the WHERE
                // loop, so entries stay in placeholder order.
                int curParam = 0;
                if (operation == ParamsForOp.Insert || operation == ParamsForOp.UpdateWCO || operation == ParamsForOp.UpdateDynamic)
                {
                    if (operation == ParamsForOp.Insert)
                        generatedCmdTxt.Append(" ( ");
                    
                    for (int i = 0; i < m_iUsed; i++)
                    {
                        // Build the Sql string for passed columns.
                        if (m_rgDataWrappers[i].Dirty && (!metaData[i].isGenerated) &&
                            (metaData[i].baseColumnName != null && metaData[i].baseColumnName.Length != 0))
                        {

                            if (m_rgDataWrappers[i].IsSetAsDefault() == false)
                            {
                                switch (operation)
                                {
                                    case ParamsForOp.Insert:
                                        generatedCmdTxt.Append(string.Format("{0}, ", metaData[i].baseColumnName ));
                                        if (metaData[i].typemap._db2Type != DB2Type.RowId)
                                        {
                                            valuesCmdTxt.Append(" ?, ");
                                        }
                                        else
                                        {
                                            valuesCmdTxt.Append(string.Format(" {0}, ", DB2DataWrapperCollection.CastAsRID));
                                        }
                                        break;
                                    case ParamsForOp.UpdateWCO:
                                    case ParamsForOp.UpdateDynamic:
                                        generatedCmdTxt.Append(metaData[i].baseColumnName);
                                        if (metaData[i].typemap._db2Type != DB2Type.RowId)
                                        {
                                            generatedCmdTxt.Append("=?,");
                                        }
                                        else
                                        {
                                            generatedCmdTxt.Append(string.Format("={0},", DB2DataWrapperCollection.CastAsRID));
                                        }
                                        break;
                                }

                                // Fills the entry from the wrapper's current value and the
                                // column's metadata. iCol records the wrapper index, and only SET
                                // and VALUES parameters set it.
                                DB2DataWrapper.FillParamInfo(m_rgDataWrappers[i], metaData[i], ref m_rgParamInfo[curParam]);
                                m_rgParamInfo[curParam].iCol = i;
                                curParam++;

                            }
                            else
                            {
                                switch (operation)
                                {
                                    case ParamsForOp.Insert:
                                        generatedCmdTxt.Append(string.Format("{0}, ", metaData[i].baseColumnName ));
                                        valuesCmdTxt.Append(" default, ");
                                        break;
                                    case ParamsForOp.UpdateWCO:
                                    case ParamsForOp.UpdateDynamic:
                                        generatedCmdTxt.Append(metaData[i].baseColumnName);
                                        generatedCmdTxt.Append("=default,");
                                        break;
                                }
                            }
                        }
                    }
                    // Removes the trailing ", " from both lists before closing them. For example,
                    // a dirty C1 with a value and a dirty C2 set to default give INSERT INTO T (
                    // C1, C2 ) VALUES ( ?, default ), up to spacing, once the VALUES part is
                    // appended below.
                    if( operation == ParamsForOp.Insert )
                    {
                        generatedCmdTxt.Remove( generatedCmdTxt.Length - 2, 2 );
                        valuesCmdTxt.Remove( valuesCmdTxt.Length - 2, 2 );
                        generatedCmdTxt.Append(" )");
                        valuesCmdTxt.Append(" )");
                    }
                    else
                        generatedCmdTxt.Remove( generatedCmdTxt.Length - 1, 1 );
                }

                if( operation == ParamsForOp.DeleteDynamic || operation == ParamsForOp.UpdateDynamic )
                {
                    // Each usable column adds one parenthesized predicate followed by " AND ( ".
                    generatedCmdTxt.Append(" WHERE ( ");
                    for (int i = 0; i < m_iUsed; i++)
                    {
                        if (m_rgDataWrappers[i].KeepOriginal)
                        {
                            if ( metaData[i].ColumnCanBeUsedInWhereClause ) 
                            {
                                // set the sqlStr_ with the actual column names of database
                                generatedCmdTxt.Append( metaData[i].baseColumnName );
                                // A null original is matched with IS NULL, since comparing with =
                                // to a null is never true in SQL.
                                if (!m_rgDataWrappers[i].OriginalValue.DBNull)
                                {
                                    if( metaData[i].typemap._db2Type != DB2Type.RowId )
                                    {
                                        generatedCmdTxt.Append( " = ? ) AND ( ");
                                    }
                                    else
                                    {
                                        generatedCmdTxt.Append(string.Format(" = {0} ) AND ( ", DB2DataWrapperCollection.CastAsRID));
                                    }

                                    // WHERE parameters take the OriginalValue wrapper, not the
                                    // current value, and leave iCol unset.
                                    DB2DataWrapper.FillParamInfo( m_rgDataWrappers[i].OriginalValue, metaData[i], ref m_rgParamInfo[curParam] );
                                    curParam++;
                                }
                                else // IsNull
                                {
                                    generatedCmdTxt.Append( " IS NULL ) AND ( ");
                                }
                            }
                        }
                    }
                    // Cuts the final seven-character " AND ( ". For example, C1 with an original
                    // of 5 and C2 with a null original leave WHERE ( C1 = ? ) AND ( C2 IS NULL ).
                    generatedCmdTxt.Remove( generatedCmdTxt.Length - 7, 7 );
                    // so Append( WHERE predicate ) does not double append parenthesis
                }

                if( operation == ParamsForOp.Insert )
                    generatedCmdTxt.Append( valuesCmdTxt );
                else if( operation == ParamsForOp.UpdateWCO )
                    generatedCmdTxt.Append(" WHERE CURRENT OF ");
                rgParamInfo = m_rgParamInfo;
                outCmdTxt = generatedCmdTxt;
            }
            catch( Exception e )
            {
                throw ADP.TraceException( e );
            }
            finally
            {
                if( DB2Trace.IsTraceOn() )
                {
                    if( bTrace )
                        DB2Trace.PDData3( TraceGetParamInfoList, TraceAddrVarmarkPtr, TraceDataTypeInt, 0, (object) numDirty, TraceDataTypeInt, 0, (object) numDefaults, TraceDataTypeInt, 0, (object) numOriginal );
                    if( bTrace )
                        DB2Trace.PDExit( TraceGetParamInfoList, 0, pdFillScope );
                }
            }
        }
        
        #region perform ExecUpdate only in dirty parameters
        /// <summary>
        /// Clears Dirty on each used wrapper that has it set. Among those, wrappers with
        /// KeepOriginal call SaveOriginal; this is the same flag that decides whether
        /// GetParamInfoList puts OriginalValue in a WHERE clause. Wrappers that were not dirty are
        /// left as they are.
        /// </summary>
        internal void UpdatePostProcessing()
        {
            bool bTrace = ( !System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn() );
            ulong pdFillScope = 0;

            if( bTrace )
                DB2Trace.PDEntry( TraceUpdatePostProcessing );
            try {
                for (int i = 0; i < m_iUsed; i++)
                {
                    DB2DataWrapper idw = m_rgDataWrappers[i];
                    if (idw.Dirty)
                    {
                        idw.Dirty = false;
                        if (idw.KeepOriginal)
                        {
                            idw.SaveOriginal();
                        }
                    }
                }
            }
            finally {
                if( bTrace )
                    DB2Trace.PDExit( TraceUpdatePostProcessing, 0, pdFillScope );
            }
        }
        #endregion
    }
}
