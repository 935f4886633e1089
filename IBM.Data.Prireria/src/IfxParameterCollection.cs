/*
 * Holds the ordered parameters of one IfxCommand and turns them into an array of IfxParamInfo
 * entries for native binding. A list keeps the parameters in order, and htParams maps each
 * upper-cased name to its list position; every add, insert, remove, replace, rename and clear
 * keeps the two in step. GetParamInfoList builds or refreshes the info array, carving fixed-size
 * native slots for scalar parameters out of one pooled block. After execution, GetOutputValues
 * reads results back through the same array positions. Any change to the contents clears
 * BindingIsValid and notifies the parent command, and Dispose or the finalizer releases the native
 * memory.
 */
namespace IBM.Data.Prireria {
    using System;
    using System.Runtime.Versioning;
    using System.Security.Permissions;
    using System.Collections;
    using System.ComponentModel;
    using System.Data.Common;
    using System.Collections.Generic;


    /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection"]/*' />
    [System.Security.SecuritySafeCritical]
    [System.ComponentModel.ListBindable(false)]
    sealed public class IfxParameterCollection : DbParameterCollection {
        /// <summary>
        /// Size in bytes of the native data slot that each non-array parameter receives from the
        /// shared block.
        /// </summary>
        internal const int DEFAULT_BUFFER_SIZE = 512;
        /// <summary>
        /// Bytes reserved per parameter when the block is allocated: the 512-byte slot plus 16
        /// more, so three scalar parameters ask for 3 * 528 = 1584 bytes.
        /// </summary>
        const int DEFAULT_TOTAL_NATIVE_BUFFER_SIZE = (DEFAULT_BUFFER_SIZE + 16);

        /// <summary>
        /// Owning command. It supplies the connection, ArrayBindCount and the default IfxTypeOutput
        /// for new parameters, and it receives schema-change notices.
        /// </summary>
        private IfxCommand parent;
        /// <summary>
        /// Created lazily by ArrayList(), so it stays null until the first add; readers such as
        /// Count treat null as empty.
        /// </summary>
        private List<IfxParameter> items;
        /// <summary>
        /// Maps each parameter name, upper-cased, to its position in items. It must change with
        /// every change to items, since IndexOf(string) answers from this map alone.
        /// </summary>
        private Dictionary<string, int> htParams = new Dictionary<string, int>();
        /// <summary>
        /// Cleared by Dispose; within this class it is only ever set to false.
        /// </summary>
        private bool _collectionIsBound; // parameter collection for take and release memory as needed
        internal bool CollectionIsBound {
            get {
                return _collectionIsBound;
            }
            set {
                _collectionIsBound = value;
            }
        }
        /// <summary>
        /// Cleared by every add, insert, remove, replace, clear, schema change and Dispose, so a
        /// binding is not reused after the parameter set changes.
        /// </summary>
        private bool _bindingIsValid; // reuse the existing binding as needed, for example, repeated execution with same SQL but diff parameter values
        internal bool BindingIsValid {
            get {
                return _bindingIsValid;
            }
            set {
                _bindingIsValid = value;
            }
        }

        /// <summary>
        /// Per-position binding info built by GetParamInfoList. It may be longer than the current
        /// parameter count, since it is only reallocated when it must grow.
        /// </summary>
        private IfxParamInfo [] m_rgParamInfo;    // array used when binding parms
        /// <summary>
        /// One native allocation split into DEFAULT_BUFFER_SIZE slots for scalar parameters; it is
        /// freed and reallocated whenever m_rgParamInfo grows.
        /// </summary>
        private IntPtr m_pBlockBuffer = IntPtr.Zero;      // native block holding the parameter buffers
        internal bool _bDataAtExecParams = false;
        /// <summary>
        /// Grown but never shrunk by GetParamInfoList when ArrayBindCount is at least 2;
        /// reallocating it discards its earlier contents.
        /// </summary>
        internal object [,] _oArrayDataAtExec = null;        // N x M array to save the values that might get altered for the N thread array-bind parameters with M PUT/GETData Blob/Clob parameters.


        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.IfxParameterCollection"]/*' />
        internal
            IfxParameterCollection(IfxCommand parent) {
            // Tracing is skipped once runtime shutdown has begun; the same check opens each traced
            // member below.
            bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
            ulong trcParms = 0;
            if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.PD_IFXPARMCOLLT_IFXPARMCOLLT_02);

            // Only the parent is stored here; the item list and the name map are filled by later
            // adds.
            this.parent = parent;

            if (bTrace) IfxTrace.PDData1(IfxTraceEvent.PD_IFXPARMCOLLT_IFXPARMCOLLT_02,  IfxTraceCatagory.Property, IfxTraceCatagory.Parameter,
                    0, parent.IfxTypeOutput);


            if (bTrace) IfxTrace.PDExit (IfxTraceEvent.PD_IFXPARMCOLLT_IFXPARMCOLLT_02, 0, trcParms);
        }

        /// <summary>
        /// Runs only if Dispose() was not called, since Dispose suppresses finalization; an
        /// ObjectDisposedException from the release is swallowed so the finalizer does not throw.
        /// </summary>
        ~IfxParameterCollection () {
            bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
            ulong trcParms = 0;

            if (bTrace) IfxTrace.PDEntry (IfxTraceEvent.PD_IFXPARAMCOLLEC_DESTROY);

            try { Dispose(false); } catch (ObjectDisposedException) {}

            if (bTrace) IfxTrace.PDExit (IfxTraceEvent.PD_IFXPARAMCOLLEC_DESTROY, 0, trcParms);
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.IsSynchronized"]/*' />
        override public bool IsSynchronized {
            get {
                return false;
            }
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.SyncRoot"]/*' />
        override public Object SyncRoot {
            get {
                // The collection itself serves as the lock object; IsSynchronized is false, so
                // callers must lock it themselves.
                return this;
            }
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.IsReadOnly"]/*' />
        override public bool IsReadOnly {
            get {
                return false;
            }
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.IsFixedSize"]/*' />
        override public bool IsFixedSize {
            get {
                return false;
            }
        }

        // helper properties
        internal IfxConnection Connection {
            // Read through the parent on each access, so it follows any connection change on the
            // command.
            get {
                return parent.Connection;
            }
        }

        internal IfxCommand Command {
            get {
                return parent;
            }
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.Count"]/*' />
        [System.ComponentModel.Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        override public int Count {    
            get {
                bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
                ulong trcParms = 0;

                if(bTrace) IfxTrace.PDEntry(IfxTraceEvent.PD_IFXPARAMCOLLEC_COUNT);

                // items is created lazily, so an untouched collection reports zero.
                int count = ((null != items) ? items.Count : 0);

                if(bTrace) IfxTrace.PDExit1(IfxTraceEvent.PD_IFXPARAMCOLLEC_COUNT, 0, trcParms, IfxTraceCatagory.Data, 0, count);

                return count;
            }
        }

        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxParameter.IfxTypeOutput"]/*' />
        internal bool IfxTypeOutput {
            set {
                bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
                ulong trcParms = 0;

                if(bTrace) IfxTrace.PDEntry1(IfxTraceEvent.PD_PARMCOLL_NAME,  IfxTraceCatagory.Args, 0, value);

                // Pushes the new setting to every current parameter. Parameters added later pick
                // up the command's value in AddWithoutEvents, and only when their own flag was
                // never set.
                for (int i = (Count - 1); 0<=i; --i)
                    items[i].IfxTypeOutput = value;

                if(bTrace) IfxTrace.PDExit(IfxTraceEvent.PD_PARMCOLL_NAME, 0, trcParms);
            }
        }


        /// <summary>
        /// Used for the type check in ValidateType and in the validation errors.
        /// </summary>
        private Type ItemType {
            get {
                return typeof(IfxParameter);
            }
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.Item"]/*' />
        [System.ComponentModel.Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        new public IfxParameter this[int index] {
            get {
                bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
                ulong trcParms = 0;
            
                if(bTrace) IfxTrace.PDEntry1(IfxTraceEvent.PD_IFXPARAMCOLLEC_ITEM,  IfxTraceCatagory.Data, 0, index);
				
                // Throws for a negative index or for one at or past Count.
                RangeCheck(index);

                if(bTrace) IfxTrace.PDExit(IfxTraceEvent.PD_IFXPARAMCOLLEC_ITEM, 0, trcParms);                  

                return items[index];
            }
            set {
                bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
                ulong trcParms = 0;
            
                if(bTrace) IfxTrace.PDEntry2(IfxTraceEvent.PD_IFXPARAMCOLLEC_ITEM_02, IfxTraceCatagory.Data, 0,
                    index, IfxTraceCatagory.Parameter, 0, value);

                // force Inserted and Deleted tables to be read with new type definitions
                OnSchemaChanging();

                // The schema-change notice is raised before the index is checked, so an
                // out-of-range set still invalidates the binding.
                RangeCheck(index);
                // Replace validates the new parameter against this slot, detaches the old one and
                // moves the name mapping.
                Replace(index, value);

                if(bTrace) IfxTrace.PDExit(IfxTraceEvent.PD_IFXPARAMCOLLEC_ITEM_02, 0, trcParms);
            }
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.Item1"]/*' />
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        new public IfxParameter this[string parameterName] {    
            get {
                bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
                ulong trcParms = 0;
            
                if(bTrace) IfxTrace.PDEntry1(IfxTraceEvent.PD_IFXPARAMCOLLEC_ITEM1,  IfxTraceCatagory.Parameter, 0, parameterName);
                
                // Name lookup ignores case and accepts a leading @ or :, and it throws when
                // nothing matches.
                int index = RangeCheck(parameterName);

                if(bTrace) IfxTrace.PDExit1(IfxTraceEvent.PD_IFXPARAMCOLLEC_ITEM1, 0, trcParms, IfxTraceCatagory.Data, 0, index);

                return items[index];
            }
            set {
                bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
                ulong trcParms = 0;
            
                if(bTrace) IfxTrace.PDEntry2(IfxTraceEvent.PD_IFXPARAMCOLLEC_ITEM1_02, IfxTraceCatagory.Parameter, 0,
                    parameterName, IfxTraceCatagory.Parameter, 0, value);

                // Here the name is resolved before the schema-change notice, so an unknown name
                // throws without invalidating the binding.
                int index = RangeCheck (parameterName);

                // force Inserted and Deleted tables to be read with new type definitions
                OnSchemaChanging ();

                Replace(index, value);

                if(bTrace) IfxTrace.PDExit1(IfxTraceEvent.PD_IFXPARAMCOLLEC_ITEM1_02, 0, trcParms, IfxTraceCatagory.Data, 0, index);
            }
        }


        /// <summary>
        /// Builds the binding array in the order of namedParamList rather than in collection order:
        /// entry i describes the parameter named namedParamList[i], found by name, so a name
        /// missing from the collection throws. A name listed twice yields two entries for the same
        /// parameter.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal unsafe
            IfxParamInfo[] GetParamInfoList (List<string> namedParamList) {

            // For array binding, keeps a rows-by-parameters scratch array. For example,
            // ArrayBindCount 3 with 4 names needs at least 3 x 4; an array smaller in either
            // dimension is replaced by a fresh one, losing its contents.
            if ( (null != Command) && (Command.ArrayBindCount >= 2)) {
                if ( (null == _oArrayDataAtExec) ||
                     (_oArrayDataAtExec.GetLength(0) < Command.ArrayBindCount) ||
                     (_oArrayDataAtExec.GetLength(1) < namedParamList.Count)) {
                    _oArrayDataAtExec = new Object [Command.ArrayBindCount, namedParamList.Count];		// resize the 2d array
                }
            }

            // Rebuild only when there is no array yet or it is too short; an array at least as
            // long is refreshed in place by the else branch.
            if (m_rgParamInfo == null || namedParamList.Count > m_rgParamInfo.Length) {
                // m_rgParamInfo can be null in the following two scenarios:
                // Scenario 1: arrays have not yet been allocated
                // Scenario 2: this method is called recursively. In this case, there are parameters with
                // custom object type
                //
                // In the second scenario, the m_rgParamInfo array is reallocated (which results in
                // the variable length data buffers being reallocated, and the data is lost).  To prevent
                // this, in the second scenario a temporary m_rgParamInfo is allocated and then
                // the data is copied to the real m_rgParamInfo array.

                // we need to allocate more elements
                IfxParamInfo[] tmp = new IfxParamInfo[namedParamList.Count];

                // Freeing first means every entry that used a slot in the old block must get a new
                // slot below; entries with their own memory are not affected.
                if (m_pBlockBuffer != IntPtr.Zero) {
                    // free the block buffer since we will discard all the storage
                    UnsafeNativeMethods.Ifx32.nmpFreeMem(m_pBlockBuffer);
                    m_pBlockBuffer = IntPtr.Zero;
                }


                // With array binding (ArrayBindCount 2 or more) the count starts at 0 and may go
                // negative, so no block is allocated and no entry takes a slot. Otherwise it
                // starts at the name count and drops by one for each parameter with ArrayLength >
                // 0; for example, 4 names with one array parameter leave 3 slots.
                int numParamsInBlock = (null != Command && Command.ArrayBindCount >= 2) ? 0 : namedParamList.Count;		// if there are Arrays in the request/query, exclude them, as they allocate separately.
                for (int j = 0; j < namedParamList.Count; ++j) {
                    // Throws if a listed name is not in the collection.
                    int index = RangeCheck(namedParamList[j]);
                    if (items[index].ArrayLength > 0)
                        --numParamsInBlock;		// This one allocates its own separate array.
                }


                // A count of zero or less means there are no scalar parameters, so m_pBlockBuffer
                // stays IntPtr.Zero.
                if (numParamsInBlock > 0) {
                    // allocate memory for the block buffer
                    int sqlReturn = UnsafeNativeMethods.Ifx32.nmpAllocMem (IfxConnPool._hEnvMemPool,
                        numParamsInBlock * DEFAULT_TOTAL_NATIVE_BUFFER_SIZE, ref m_pBlockBuffer);
                    // A non-zero return from the pool allocator is reported as out of memory.
                    if (sqlReturn != 0) { // oops
                        throw ADP.TraceException (new OutOfMemoryException ());
                    }
                }

                // Growing an existing array: new positions are filled first, then each old
                // position either keeps memory it owns or takes a fresh slot from the new block.
                if (m_rgParamInfo != null) {
                    // custom object retrieved and the memory reallocation
                    // of m_rgParamInfo has been blocked to prevent the loss
                    // of data.  copy the data already retrieved into tmp.
                    byte * block = (byte*)m_pBlockBuffer;
                    // Positions past the old length have no earlier state, so they are set up as
                    // in a fresh build.
                    for (int i = tmp.Length - 1; i >= m_rgParamInfo.Length; --i) {
                        tmp[i].iDb2ParamInfoSize = sizeof(IfxParamInfo);

                        int index = RangeCheck(namedParamList[i]);
                        // Only scalar parameters in non-array execution take a slot. This matches
                        // how numParamsInBlock was counted, so the block holds exactly enough
                        // slots.
                        if (items[index].ArrayLength == 0 && Command.ArrayBindCount < 2) {		// B131792: only use the nativeBuffer when it is not an array
                            tmp[i].UseNativeBuffer(ref block, DEFAULT_BUFFER_SIZE);
                            tmp[i].bHasOwnMemory = 0;
                        }
                        // The parameter fills in its entry for position i after any native buffer
                        // has been attached.
                        items[index].GetParamInfo(i, ref tmp[i]);
                    }
                    for (int i = m_rgParamInfo.Length - 1; i >= 0; --i) {
                        int index = RangeCheck(namedParamList[i]);
                        tmp[i].iDb2ParamInfoSize = sizeof(IfxParamInfo);
                        // An entry that owns its native buffer keeps it via ReUseNativeBuffer; any
                        // other entry pointed into the block just freed and needs a new slot.
                        if (m_rgParamInfo[i].NativeBuffer != IntPtr.Zero && m_rgParamInfo[i].bHasOwnMemory != 0) {
                            tmp[i].ReUseNativeBuffer(ref m_rgParamInfo[i]);
                        } else {
                            if (items[index].ArrayLength == 0 && Command.ArrayBindCount < 2) {		// B131792: only use the nativeBuffer when it is not an array
                                tmp[i].UseNativeBuffer(ref block, DEFAULT_BUFFER_SIZE);
                                tmp[i].bHasOwnMemory = 0;
                            }
                        }
                        items[index].GetParamInfo(i, ref tmp[i]);
                    }
                } else {
                    // Fresh build: each scalar entry gets a block slot and is marked as not owning
                    // its memory, so a later growth gives it a new slot instead of keeping the
                    // freed one.
                    byte * block = (byte*)m_pBlockBuffer;
                    for (int i = tmp.Length - 1; i >= 0; --i) {
                        tmp[i].iDb2ParamInfoSize = sizeof(IfxParamInfo);

                        int index = RangeCheck(namedParamList[i]);
                        if (items[index].ArrayLength == 0 && Command.ArrayBindCount < 2) {		// B131792: only use the nativeBuffer when it is not an array
                            tmp[i].UseNativeBuffer(ref block, DEFAULT_BUFFER_SIZE);
                            tmp[i].bHasOwnMemory = 0;
                        }
                        items[index].GetParamInfo(i, ref tmp[i]);
                    }
                }

                // assign the new list to the member variable
                m_rgParamInfo = tmp;
            } else {
                // reuse previously allocated arrays
                for (int i = namedParamList.Count - 1; i >= 0; --i) {
                    // The array is long enough, so entries keep their native buffers and each
                    // parameter only refreshes its info; entries past the list count are left as
                    // they are.
                    int index = RangeCheck(namedParamList[i]);
                    items[index].GetParamInfo(i, ref m_rgParamInfo[i]);
                }
            }

            // The same array stays in m_rgParamInfo for GetOutputValues and Dispose.
            return m_rgParamInfo;
        }

        // summary:
        // Calls GetParamInfo on each IfxParameter in the collection with the corresponding IfxParamInfo structure.
        [System.Security.SecuritySafeCritical]
        internal unsafe IfxParamInfo[] GetParamInfoList() {
            // Collection-order counterpart of the name-based overload: entry i is built from
            // items[i], and the scratch array is sized by items.Count.
            if ( (null != Command) && (Command.ArrayBindCount >= 2)) {
                if ( (null == _oArrayDataAtExec) ||
                     (_oArrayDataAtExec.GetLength(0) < Command.ArrayBindCount) ||
                     (_oArrayDataAtExec.GetLength(1) < items.Count)) {
                    _oArrayDataAtExec = new Object [Command.ArrayBindCount, items.Count];		// resize the 2d array
                }
            }

            // Same grow-or-reuse rule as the name-based overload, with items.Count as the required
            // length.
            if (m_rgParamInfo == null || items.Count > m_rgParamInfo.Length) {
                // m_rgParamInfo can be null in the following two scenarios:
                // Scenario 1: arrays have not yet been allocated
                // Scenario 2: this method is called recursively. In this case, there are parameters with
                // custom object type
                //
                // In the second scenario, the m_rgParamInfo array is reallocated (which results in
                // the variable length data buffers being reallocated, and the data is lost).  To prevent
                // this, in the second scenario a temporary m_rgParamInfo is allocated and then
                // the data is copied to the real m_rgParamInfo array.

                // we need to allocate more elements
                IfxParamInfo[] tmp = new IfxParamInfo[items.Count];

                if (m_pBlockBuffer != IntPtr.Zero) {
                    // free the block buffer since we will discard all the storage
                    UnsafeNativeMethods.Ifx32.nmpFreeMem(m_pBlockBuffer);
                    m_pBlockBuffer = IntPtr.Zero;
                }


                // Counted over the whole collection; for example, 5 parameters with two having
                // ArrayLength > 0 need 3 slots of 528 bytes.
                int numParamsInBlock = (null != Command && Command.ArrayBindCount >= 2)?0:items.Count;		// if there are Arrays in the request/query, exclude them, as they allocate separately.
                for (int j = 0; j < items.Count; ++j)
                    if(items[j].ArrayLength > 0)
                        --numParamsInBlock;		// This one allocates its own separate array.


                if (numParamsInBlock > 0) {
                    // allocate memory for the block buffer
                    int sqlReturn = UnsafeNativeMethods.Ifx32.nmpAllocMem (IfxConnPool._hEnvMemPool,
                        numParamsInBlock * DEFAULT_TOTAL_NATIVE_BUFFER_SIZE, ref m_pBlockBuffer);
                    if (sqlReturn != 0) { // oops
                        throw ADP.TraceException (new OutOfMemoryException ());
                    }
                }

                // Old entries stay at the same positions, since both arrays follow collection
                // order.
                if (m_rgParamInfo != null) {
                    // custom object retrieved and the memory reallocation
                    // of m_rgParamInfo has been blocked to prevent the loss
                    // of data.  copy the data already retrieved into tmp.
                    byte * block = (byte*)m_pBlockBuffer;
                    for (int i = tmp.Length - 1; i >= m_rgParamInfo.Length; --i) {
                        tmp[i].iDb2ParamInfoSize = sizeof(IfxParamInfo);

                        if (items[i].ArrayLength == 0 && Command.ArrayBindCount < 2) {		// B131792: only use the nativeBuffer when it is not an array
                            tmp[i].UseNativeBuffer(ref block, DEFAULT_BUFFER_SIZE);
                            tmp[i].bHasOwnMemory = 0;
                        }
                        items[i].GetParamInfo(i, ref tmp[i]);
                    }
                    for (int i = m_rgParamInfo.Length - 1; i >= 0; --i) {
                        tmp[i].iDb2ParamInfoSize = sizeof(IfxParamInfo);
                        // Owned buffers carry over; entries that used the freed block take a new
                        // slot.
                        if (m_rgParamInfo[i].NativeBuffer != IntPtr.Zero && m_rgParamInfo[i].bHasOwnMemory != 0) {
                            tmp[i].ReUseNativeBuffer(ref m_rgParamInfo[i]);
                        } else {
                            if (items[i].ArrayLength == 0 && Command.ArrayBindCount < 2) {		// B131792: only use the nativeBuffer when it is not an array
                                tmp[i].UseNativeBuffer(ref block, DEFAULT_BUFFER_SIZE);
                                tmp[i].bHasOwnMemory = 0;
                            }
                        }
                        items[i].GetParamInfo(i, ref tmp[i]);
                    }
                } else {
                    byte * block = (byte*)m_pBlockBuffer;
                    // Each scalar entry takes a block slot and is marked as not owning it.
                    for (int i = tmp.Length - 1; i >= 0; --i) {
                        tmp[i].iDb2ParamInfoSize = sizeof(IfxParamInfo);

                        if (items[i].ArrayLength == 0 && Command.ArrayBindCount < 2) {		// B131792: only use the nativeBuffer when it is not an array
                            tmp[i].UseNativeBuffer(ref block, DEFAULT_BUFFER_SIZE);
                            tmp[i].bHasOwnMemory = 0;
                        }
                        items[i].GetParamInfo(i, ref tmp[i]);
                    }
                }

                // assign the new list to the member variable
                m_rgParamInfo = tmp;
            } else {
                // reuse previously allocated arrays
                for (int i = items.Count - 1; i >= 0; --i) {
                    // Reuse path: no native memory is allocated or freed; each parameter only
                    // rewrites its entry.
                    items[i].GetParamInfo(i, ref m_rgParamInfo[i]);
                }
            }

            return m_rgParamInfo;
        }

        // summary:
        // Retrieves the output value of each parameter in the collection.
        internal void GetOutputValues () {

            // Reads each parameter's output from the entry at the same position, so it pairs with
            // the collection-order GetParamInfoList and needs m_rgParamInfo to be at least
            // items.Count long.
            for (int i = (items.Count - 1); 0<=i; --i)
                items[i].GetOutputValue (ref m_rgParamInfo[i]);
        }

        internal void GetOutputValues (List<string> namedParamList) {

            // Position i must match the list that was given to the name-based GetParamInfoList, so
            // the same name list has to be passed to both.
            for (int i = (namedParamList.Count - 1); 0<=i; --i) {
                int index = RangeCheck (namedParamList[i]);
                items[index].GetOutputValue (ref m_rgParamInfo[i]);
            }
        }

        [System.Security.SecuritySafeCritical]
        internal void Dispose (bool disposing) {

            // Both flags are cleared first, so no later execution treats the released memory as
            // still bound.
            CollectionIsBound = false;		// use this flag for take and release memory, resources as needed by IfxParameters
            BindingIsValid = false;

            if (m_rgParamInfo != null) {
                // Each entry is asked to release its native memory before the array is dropped.
                for (int i = (m_rgParamInfo.Length - 1); 0<=i; --i) {
                    m_rgParamInfo[i].FreeNativeMemory ();
                }
                m_rgParamInfo = null;
            }

            // release unmanaged memory
            if (IfxConnPool._hEnvMemPool != IntPtr.Zero) 
            {
                // The block is freed only while the shared memory pool handle is non-zero;
                // otherwise the pointer is left unchanged.
                if (m_pBlockBuffer != IntPtr.Zero) {
                    UnsafeNativeMethods.Ifx32.nmpFreeMem(m_pBlockBuffer);
                }
                m_pBlockBuffer = IntPtr.Zero;
            }
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.Dispose"]/*' />
        public void Dispose() {
            bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
            ulong trcParms = 0;

            if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.PD_IFXPARAMCOLLEC_DISPOSE);

            Dispose (true);

            // Native memory has already been released, so the finalizer is not needed.
            GC.SuppressFinalize (this);

            if (bTrace) IfxTrace.PDExit (IfxTraceEvent.PD_IFXPARAMCOLLEC_DISPOSE, 0, trcParms);
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.Add"]/*' />
        override public Int32 Add (Object value) {
            // A null or non-IfxParameter value throws before any change.
            ValidateType(value);
            Add((IfxParameter)value);
            // The new parameter is appended, so its index is the last one.
            return this.Count - 1;
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.Add2"]/*' />
        public IfxParameter Add(IfxParameter value) {
            bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
            ulong trcParms = 0;
            
            if(bTrace) IfxTrace.PDEntry1(IfxTraceEvent.PD_IFXPARAMCOLLEC_ADD, IfxTraceCatagory.Parameter, 0, value);

            // force Inserted and Deleted tables to be read with new type definitions
            OnSchemaChanging();
            // The schema change is raised first; then the parameter is validated, named and
            // recorded.
            AddWithoutEvents(value);

            if(bTrace) IfxTrace.PDExit(IfxTraceEvent.PD_IFXPARAMCOLLEC_ADD, 0, trcParms);

            return value;
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.Add.Item"]/*' />
        public IfxParameter Add (String parameterName, Object value) {
            return Add ( new IfxParameter (parameterName, value));
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.Add.Item1"]/*' />
        public IfxParameter Add (String parameterName, IfxType db2Type) {
            return Add ( new IfxParameter (parameterName, db2Type));
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.Add.Item2"]/*' />
        public IfxParameter Add (String parameterName, IfxType db2Type, Int32 size) {
            return Add ( new IfxParameter (parameterName, db2Type, size));
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.Add.Item3"]/*' />
        public IfxParameter Add (String parameterName, IfxType db2Type, Int32 size, String sourceColumn) {
            return Add (new IfxParameter(parameterName, db2Type, size, sourceColumn));
        }

        private void AddWithoutEvents(IfxParameter value) {
            // Passing -1 means the parameter must not already be in this collection; an empty or
            // "?" name is replaced here.
            Validate(-1, value);
            value = HandleDefaultOrUnassigned(value);
            value.Parent = this;
            // Only a parameter whose own setting was never made inherits the command's
            // IfxTypeOutput.
            if (value.IfxTypeOutputNotSet) {
                value.IfxTypeOutput = this.parent.IfxTypeOutput;
            }

            // IList.Add returns the new position, which becomes the name map's value; for example,
            // the third parameter maps to 2.
            int index = ((IList)ArrayList()).Add(value);
            // Validate has already rejected names that IndexOf resolves, so the dictionary never
            // receives a key it already holds.
            htParams.Add(value.ParameterName.ToUpper(), index);
            BindingIsValid = false;
        }

        /// <summary>
        /// Creates the list on first use, so every writer and enumerator sees a non-null list.
        /// </summary>
        private List<IfxParameter> ArrayList() {
            if (null == items) {
                items = new List<IfxParameter>();

            }
            return items;
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.Contains"]/*' />
        override public bool Contains(String value) {
            bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
            ulong trcParms = 0;
            
            if(bTrace) IfxTrace.PDEntry1(IfxTraceEvent.PD_IFXPARAMCOLLEC_CONTAIN, IfxTraceCatagory.Parameter, 0, value);
                
            // Delegates to the name lookup, so matching ignores case and a leading @ or : is
            // accepted.
            bool contain = (-1 != IndexOf(value));

            if(bTrace) IfxTrace.PDExit1(IfxTraceEvent.PD_IFXPARAMCOLLEC_CONTAIN, 0, trcParms, IfxTraceCatagory.Args, 0, contain);

            return contain;
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.Contains1"]/*' />
        override public bool Contains(Object value) {
            bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
            ulong trcParms = 0;
            
            if(bTrace) IfxTrace.PDEntry1(IfxTraceEvent.PD_IFXPARAMCOLLEC_CONTAIN, IfxTraceCatagory.Parameter, 0, value);
                
            // Matches by reference, not by name.
            bool contain = (-1 != IndexOf(value));

            if(bTrace) IfxTrace.PDExit1(IfxTraceEvent.PD_IFXPARAMCOLLEC_CONTAIN, 0, trcParms, IfxTraceCatagory.Args, 0, contain);

            return contain;
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.Clear"]/*' />
        override public void Clear() {
            bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
            ulong trcParms = 0;
            
            if(bTrace) IfxTrace.PDEntry(IfxTraceEvent.PD_IFXPARAMCOLLEC_CLEAR);
                
            // An empty collection raises no schema-change notice.
            if (0 < Count) {
                // Uses the parent's OnSchemaChangingAllowActiveCommand notice rather than
                // OnSchemaChanging.
                OnSchemaChangingAllowActiveCommand();
                ClearWithoutEvents();
            }
                
            if(bTrace) IfxTrace.PDExit(IfxTraceEvent.PD_IFXPARAMCOLLEC_CLEAR, 0, trcParms);
        }

        private void ClearWithoutEvents() {
            if (null != items) {
                for (int i = items.Count, j = 0; j < i; j++) {
                    // Detaching each parameter lets it be added to another collection, since
                    // Validate rejects a parameter whose Parent is a different collection.
                    items[j].Parent = null;
                }
                items.Clear();
                htParams.Clear();
                BindingIsValid = false;
            }
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.CopyTo"]/*' />
        override public void CopyTo(Array array, int index) {
            bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
            ulong trcParms = 0;
            
            if(bTrace) IfxTrace.PDEntry(IfxTraceEvent.PD_IFXPARAMCOLLEC_COPYT);
                
            ((ICollection)ArrayList()).CopyTo(array, index);

            if(bTrace) IfxTrace.PDExit(IfxTraceEvent.PD_IFXPARAMCOLLEC_COPYT, 0, trcParms);
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.GetEnumerator"]/*' />
        override public IEnumerator GetEnumerator () {
            // Enumerates the live list, creating it if it is still null, so an empty collection
            // yields no items.
            return ((ICollection)ArrayList()).GetEnumerator();
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.IndexOf"]/*' />
        override public Int32 IndexOf(String parameterName) {
            bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
            ulong trcParms = 0;
            
            if(bTrace) IfxTrace.PDEntry1(IfxTraceEvent.PD_IFXPARAMCOLLEC_META_INDEX, IfxTraceCatagory.Parameter, 0, parameterName);
                
            int ri;

            if (null != parameterName) {
                // Names are stored upper-cased, so lookups ignore case.
                string parameterName1 = parameterName.ToUpper();

                if (htParams.ContainsKey(parameterName1))
                {
                    ri = htParams[parameterName1];
                }
                else
                {
                    // Fallback for prefixed names: for example, ":CustId" becomes ":CUSTID", is
                    // not found, and is retried as "CUSTID". A lone "@" or ":" is not stripped.
                    if ((parameterName1.Length > 1) && ((parameterName1.Substring(0, 1) == "@") || (parameterName1.Substring(0, 1) == ":")))
                    {
                        if (htParams.ContainsKey(parameterName1.Substring(1)))
                        {
                            ri = htParams[parameterName1.Substring(1)];
                        }
                        else
                        {
                            ri = -1;
                        }   
                    }
                    else
                    {
                        ri = -1;
                    }
                }
            } 
            else
            {
                ri = -1;
            }

            if(bTrace) IfxTrace.PDExit1(IfxTraceEvent.PD_IFXPARAMCOLLEC_META_INDEX, 0, trcParms, IfxTraceCatagory.Data, 0, ri);

            return ri;
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.IndexOf1"]/*' />
        override public Int32 IndexOf (Object value) {
            bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
            ulong trcParms = 0;
            
            if(bTrace) IfxTrace.PDEntry1(IfxTraceEvent.PD_IFXPARAMCOLLEC_INDEX, IfxTraceCatagory.Parameter, 0, value);
                
            int index = -1;
            if (null != value) {
                // A non-null value of another type throws instead of returning -1.
                ValidateType(value);
                if (null != items) {
                    for (int i = items.Count, j = 0; j < i; j++) {
                        // Reference comparison: a different parameter with the same name is not
                        // found.
                        if (value == items[j]) {
                            index = j;
                            break;
                        }
                    }
                }
            }

            if(bTrace) IfxTrace.PDExit1(IfxTraceEvent.PD_IFXPARAMCOLLEC_INDEX, 0, trcParms, IfxTraceCatagory.Data, 0, index);

            return index;
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.Insert"]/*' />
        override public void Insert(Int32 index, Object value) {
            bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
            ulong trcParms = 0;
            
            if(bTrace) IfxTrace.PDEntry2(IfxTraceEvent.PD_IFXPARAMCOLLEC_INSERT, IfxTraceCatagory.Data, 0, 
                index, IfxTraceCatagory.Parameter, 0, value);
                
            // force Inserted and Deleted tables to be read with new type definitions
            OnSchemaChanging();
            ValidateType(value);
            IfxParameter parameter = (IfxParameter)value;
            // Same checks and defaults as AddWithoutEvents, with -1 meaning the parameter must be
            // new to this collection.
            Validate(-1, parameter);
            parameter = HandleDefaultOrUnassigned(parameter);
            parameter.Parent = this;
            if (parameter.IfxTypeOutputNotSet) {
                parameter.IfxTypeOutput = this.parent.IfxTypeOutput;
            }

            ArrayList().Insert(index, parameter);
            // The new name maps to the insert position, and every later parameter then moves up
            // one; for example, inserting X at 1 into A,B,C gives X=1, B=2, C=3.
            htParams.Add(parameter.ParameterName.ToUpper(), index);
            // Starts after index, so the entry just added is not shifted.
            for (int ijk = index + 1; ijk < items.Count; ijk++)
            {
                string param_name_hold = items[ijk].ParameterName.ToUpper();
                htParams[param_name_hold] = htParams[param_name_hold] + 1;
            }

            BindingIsValid = false;

            if(bTrace) IfxTrace.PDExit(IfxTraceEvent.PD_IFXPARAMCOLLEC_INSERT, 0, trcParms);
        }

        internal void OnSchemaChanging() {
            // Any schema change invalidates the binding before the parent command is told.
            BindingIsValid = false;
            if (null != this.parent) {
                parent.OnSchemaChanging();
            }
        }

        internal void OnSchemaChangingAllowActiveCommand() {
            BindingIsValid = false;
            if (null != this.parent) {
                parent.OnSchemaChangingAllowActiveCommand();
            }
        }

        /// <summary>
        /// The valid range is 0 to Count - 1; Count is zero while the list is null.
        /// </summary>
        private void RangeCheck(int index) {
            if ((index < 0) || (Count <= index)) {
                throw ADP.ParametersMappingIndex(index, this);
            }
        }

        private int RangeCheck(String parameterName) {
            // Returns the index for a name, throwing instead of returning -1 when the name is
            // absent.
            int index = IndexOf(parameterName);

            if (index < 0) {
                throw ADP.ParametersSourceIndex(parameterName, this, ItemType);
            }

            return index;
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.RemoveAt"]/*' />
        override public void RemoveAt (Int32 index) {
            bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
            ulong trcParms = 0;
            
            if(bTrace) IfxTrace.PDEntry1(IfxTraceEvent.PD_IFXPARAMCOLLEC_REMOVE_INDEX, IfxTraceCatagory.Data, 0, index);
                
            // force Inserted and Deleted tables to be read with new type definitions
            OnSchemaChanging();

            // As with the indexer setter, the notice goes out before the range check.
            RangeCheck(index);
            RemoveIndex(index);

            if(bTrace) IfxTrace.PDExit(IfxTraceEvent.PD_IFXPARAMCOLLEC_REMOVE_INDEX, 0, trcParms);
        }

        private void RemoveIndex (int index) {
            if ((null == items) || (0 > index) || (index >= Count)) {
                ADP.TraceException(new Exception("RemoveIndex, invalid"));
            }
            // Parent is cleared so the removed parameter can join another collection.
            items[index].Parent = null;
            htParams.Remove(items[index].ParameterName.ToUpper());
            // Later entries are shifted down while items still holds them, since their names are
            // read from the list; for example, removing B from A,B,C leaves C mapped to 1.
            for (int ijk = index + 1; ijk < items.Count; ijk++)
            {
                string param_name_hold = items[ijk].ParameterName.ToUpper();
                htParams[param_name_hold] = htParams[param_name_hold] - 1;
            }
            items.RemoveAt(index); // may throw argument exception
            BindingIsValid = false;
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.RemoveAt1"]/*' />
        override public void RemoveAt(String parameterName) {
            bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
            ulong trcParms = 0;
            
            if(bTrace) IfxTrace.PDEntry1(IfxTraceEvent.PD_IFXPARAMCOLLEC_REMOVE_INDEX, IfxTraceCatagory.Parameter, 0, parameterName);
                
            // force Inserted and Deleted tables to be read with new type definitions
            OnSchemaChanging();

            int index = RangeCheck(parameterName);

            RemoveIndex(index);

            if(bTrace) IfxTrace.PDExit1(IfxTraceEvent.PD_IFXPARAMCOLLEC_REMOVE_INDEX, 0, trcParms, IfxTraceCatagory.Data, 0, index);
        }

        internal void RemoveAt_NoSchemaChanging(string parameterName) {
            // Same removal as RemoveAt(string), without OnSchemaChanging or a notice to the
            // parent; RemoveIndex still clears BindingIsValid.
            int index = RangeCheck (parameterName);
            RemoveIndex (index);
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.Remove"]/*' />
        override public void Remove(Object value) {
            bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
            ulong trcParms = 0;
            
            if(bTrace) IfxTrace.PDEntry1(IfxTraceEvent.PD_IFXPARAMCOLLEC_REMOVE, IfxTraceCatagory.Parameter, 0, value);
                
            // force Inserted and Deleted tables to be read with new type definitions
            OnSchemaChanging();
            ValidateType(value);
            // Reference match; a parameter not in this collection throws rather than being
            // ignored.
            int index = IndexOf((IfxParameter)value);
            if (-1 != index) {
                RemoveIndex(index);
            } else {
                if(bTrace) IfxTrace.PDExit(IfxTraceEvent.PD_IFXPARAMCOLLEC_REMOVE, -1, trcParms);
                throw ADP.CollectionRemoveInvalidObject(ItemType, this);
            }

            if(bTrace) IfxTrace.PDExit(IfxTraceEvent.PD_IFXPARAMCOLLEC_REMOVE, 0, trcParms);
        }

        internal void Rename (string szOldName, string szNewName) {
            // Renaming to a name held by another parameter throws. Renaming to a name that
            // resolves to the same position, such as a change only in case, is allowed.
            if (-1 != IndexOf (szNewName) && IndexOf (szNewName) != IndexOf(szOldName))
                throw ADP.ParametersIsParent (typeof (IfxParameter), szNewName, this);
            int i = IndexOf (szOldName);
            // Only the name map changes; the parameter keeps its position in items.
            htParams.Remove (szOldName.ToUpper());
            htParams.Add (szNewName.ToUpper(), i);
        }

        private void Replace(int index, IfxParameter newValue) {
            if ((null == items) || (0 > index) || (index >= Count)) {
                ADP.TraceException(new Exception("Replace, invalid"));
            }

            // index is passed so that the parameter already in this slot, or one reusing this
            // slot's name, passes validation.
            Validate(index, newValue);
            newValue = HandleDefaultOrUnassigned(newValue);
            IfxParameter item = (IfxParameter)items[index];

            // The old parameter is detached before the new one is attached, so it can be reused
            // elsewhere.
            item.Parent = null;
            newValue.Parent = this;
            if (newValue.IfxTypeOutputNotSet)
                newValue.IfxTypeOutput = this.parent.IfxTypeOutput;

            // The old name is removed before the new one is added, so replacing with a same-named
            // parameter does not hit a duplicate key.
            htParams.Remove(item.ParameterName.ToUpper());
            htParams.Add(newValue.ParameterName.ToUpper(), index);
            items[index] = newValue;
            BindingIsValid = false;
        }

        private void ValidateType(object value) 
        {
            if (null == value) {
                throw ADP.ParameterNull("value", this, ItemType);
            } else  if (!ItemType.IsInstanceOfType(value)) {
                throw ADP.InvalidParameterType(this, ItemType, value);
            }
        }

        private void Validate(int index, IfxParameter value) 
        {
            if (null == value) {
                throw ADP.ParameterNull("value", this, ItemType);
            }
            // A parameter already owned by this collection passes only when it sits at the given
            // index, so the -1 used by adds rejects adding it twice.
            if (null != value.Parent) {
                if (this != value.Parent) {
                    throw ADP.ParametersIsNotParent(typeof(IfxParameter), value.ParameterName, this);
                }
                if (index != IndexOf(value)) {
                    throw ADP.ParametersIsParent(typeof(IfxParameter), value.ParameterName, this);
                }
            }
            String name = value.ParameterName;
            // Generates the first free name among Parameter1, Parameter2 and so on; for example,
            // with Parameter1 taken the new one becomes Parameter2.
            if (ADP.IsEmpty(name) || (name == "?")) {    // generate a new parameter name if the name is empty or ?
                for (int i = 1;  ; ++i) {
                    name = "Parameter" + i.ToString();
                    if (-1 == IndexOf(name)) {
                        break;
                    }
                }
                value.ParameterName = name;
            }
            else {
                int exists = IndexOf(name);
                // A name clash is allowed only with the slot being replaced.
                if ((-1 != exists) && (exists != index)) {
                    throw ADP.ParametersIsParent(typeof(IfxParameter), value.ParameterName, this);
                }
            }
        }


		/// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.AddRange"]/*' />
		public override void AddRange(Array values) {
			bool bTrace = !(Environment.HasShutdownStarted) && IfxTrace.IsTraceOn();
			ulong trcParms = 0;
            
			if(bTrace) IfxTrace.PDEntry(IfxTraceEvent.PD_IFXPARAMCOLLEC_ADDR);
                
			if (null == values) {
				throw ADP.ArgumentNull("values");
			}
			// All values are type-checked before any is added, so a wrong-typed element leaves the
			// collection unchanged; a name clash in the second loop stops after the earlier values
			// were added.
			foreach(object value in values) {
				ValidateType(value);
			}

                
			// These adds skip OnSchemaChanging; each add still clears BindingIsValid.
			foreach(IfxParameter value in values) {
				AddWithoutEvents(value);
			}
            
			if(bTrace) IfxTrace.PDExit(IfxTraceEvent.PD_IFXPARAMCOLLEC_ADDR, 0, trcParms);
		}

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.GetParameter"]/*' />
        protected override DbParameter GetParameter(int index)
        {
            RangeCheck(index);
            return items[index];
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.SetParameter"]/*' />
        protected override void SetParameter(int index, DbParameter value)
        {
            RangeCheck(index);
            // Goes through the public indexer, so the schema-change notice and Replace both run.
            this[index] = (IfxParameter)value;
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.GetParameter1"]/*' />
        protected override DbParameter GetParameter(string parameterName)
        {
            int index = RangeCheck(parameterName);
            // The name is resolved once here, and GetParameter(int) range-checks the index again.
            return GetParameter(index);
        }

        /// <include file='doc\Ifx.uex' path='docs/doc[@for="IfxParameterCollection.SetParameter1"]/*' />
        protected override void SetParameter(string parameterName, DbParameter value)
        {
            int index = RangeCheck(parameterName);
            this[index] = (IfxParameter)value;
        }

        internal IfxParameter GetIfxParameter(String parameterName) {
            return (IfxParameter) GetParameter(parameterName);
        }

        internal IfxParameter GetIfxParameter(Int32 index) {
            return (IfxParameter) GetParameter(index);
        }

        // Helper functions
        private IfxParameter HandleDefaultOrUnassigned(IfxParameter value) {
            // Returns the given parameter unchanged, so callers keep working with the same
            // instance.
            return value;
        }

    }
}
