/*
 * Holds the DB2Parameter objects of one DB2Command in a list, plus a dictionary from each
 * upper-cased parameter name to its list position. Every add, insert, replace and remove keeps the
 * two in step, and each change clears BindingIsValid; the public mutators also notify the owning
 * command. Before execution, GetParamInfoList builds a cached DB2ParamInfo array in the order of
 * the collection or of a named list, carving one native block into per-parameter buffers and
 * reusing the cache while the count does not grow. GetOutputValues and the cursor methods then
 * read results back by those same positions, and Dispose or the finalizer frees the native memory.
 */
using System;
using System.Collections.Generic;

namespace IBM.Data.DB2
{
   // Summary:
   //     Represents a collection of parameters associated with a DB2Command
   //     and their respective mappings to columns in a DataSet. This class cannot
   //     be inherited.
   [System.ComponentModel.ListBindable(false)]
   [System.Security.SecuritySafeCritical]
   public sealed class DB2ParameterCollection : System.Data.Common.DbParameterCollection
   {
      #region Members

      // The native buffer size used for each parameter normally
      internal const int DEFAULT_BUFFER_SIZE = 512;

      // Bytes of the native block buffer reserved for each parameter
      private const int DEFAULT_TOTAL_NATIVE_BUFFER_SIZE = 528;

      /// <summary>
      /// Owning command; Connection, Command and the DB2TypeOutput default given to new parameters
      /// are all read through it.
      /// </summary>
      private DB2Command parent = null;
      internal bool _bDataAtExecParams = false;

      // Contains the DB2Parameters 
      private List<DB2Parameter> items = null;
      /// <summary>
      /// Key is ParameterName.ToUpperInvariant(), value is the parameter's position in items; for
      /// items [a, B] it holds {"A":0, "B":1}. Every path that moves items must shift these values
      /// too, or name lookups return the wrong parameter.
      /// </summary>
      private Dictionary<string, int> htParams = new Dictionary<string, int>();

      /// <summary>
      /// Reset by Dispose; not otherwise changed within this class.
      /// </summary>
      private bool _collectionIsBound = false;
      /// <summary>
      /// Cleared by every mutation and by Dispose, so the command can tell that the parameter set
      /// changed since it was last bound.
      /// </summary>
      private bool _bindingIsValid = false;
      /// <summary>
      /// Cached native descriptors, where entry i describes the parameter at position i of the list
      /// passed to the last GetParamInfoList call (or of items for the no-argument overload).
      /// GetOutputValues relies on that same ordering.
      /// </summary>
      private DB2ParamInfo[] m_rgParamInfo = null;
      /// <summary>
      /// One native allocation of cParmNoData * DEFAULT_TOTAL_NATIVE_BUFFER_SIZE bytes, handed out
      /// in DEFAULT_BUFFER_SIZE slices to parameters that have no array data.
      /// </summary>
      private IntPtr m_pBlockBuffer = IntPtr.Zero;
      /// <summary>
      /// Used only when the command's ArrayBindCount is 2 or more: first dimension is rows
      /// (ArrayBindCount), second is parameters. It is reallocated only when too small in either
      /// dimension, and reallocation discards its contents.
      /// </summary>
      internal object[,] _oArrayDataAtExec = null;

      #endregion

      #region Properties 

      /// <summary>
      /// A flag to let us know if the collection is still bound.
      /// </summary>
      internal bool CollectionIsBound
      {
         get
         {
            return _collectionIsBound;
         }
         set
         {
            _collectionIsBound = value;
         }
      }

      /// <summary>
      /// A flag to let us know if the binding is still valid.
      /// </summary>
      internal bool BindingIsValid
      {
         get
         {
            return _bindingIsValid;
         }
         set
         {
            _bindingIsValid = value;
         }
      }
      #endregion

      /// <summary>
      /// Internal constructor, will create an instance of DB2ParameterCollection.
      /// </summary>
      internal DB2ParameterCollection(DB2Command parent)
      {
         // The same tracing pattern runs in many members: HasShutdownStarted is tested first, so
         // DB2Trace is not consulted while the runtime is shutting down.
         bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
         const ulong scopeID = 0;

         if (bTraceOn) DB2Trace.PDEntry(446824862u);
         this.parent = parent;
         if (bTraceOn) DB2Trace.PDData1(446824862u, 10u, 6u, 0, parent.DB2TypeOutput);

         if (bTraceOn) DB2Trace.PDExit(446824862u, 0, scopeID);
      }


      /// <summary>
      /// A very important responsibility of this class is freeing unmanaged memory.  We cache unmanaged
      /// memory in each DB2ParameterCollection, on each call to GetParamInfoList.  If the user loses the 
      /// handle on the DB2ParameterCollection, before he ever called Dispose, the finalizer will be called.  The 
      /// finalizer will call Dispose(false), which will clean up unmanaged memory.
      /// </summary>
      ~DB2ParameterCollection()
      {
         bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
         const ulong scopeID = 0;

         if (bTraceOn) DB2Trace.PDEntry(446824864u);
         // Dispose(false) frees only native memory; an ObjectDisposedException is swallowed so the
         // finalizer never throws.
         try { Dispose(false); }
         catch (ObjectDisposedException) { }

         if (bTraceOn) DB2Trace.PDExit(446824864u, 0, scopeID);
      }

      #region Properties 

      public override bool IsSynchronized
      {
         get { return false; }
      }

      public override object SyncRoot
      {
         get { return this; }
      }

      public override bool IsReadOnly
      {
         get { return false; }
      }

      public override bool IsFixedSize
      {
         get { return false; }
      }

      internal DB2Connection Connection
      {
         get
         {
            return this.parent.Connection;
         }
      }

      internal DB2Command Command
      {
         get
         {
            return this.parent;
         }
      }


      [
         System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden),
         System.ComponentModel.Browsable(false)
      ]
      public override int Count
      {
         get
         {
            bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
            const ulong scopeID = 0;
            if (bTraceOn) DB2Trace.PDEntry(446890402u);
            // items is created lazily, so a collection that never had a parameter added reports 0
            // rather than failing.
            int n = this.items != null ? this.items.Count : 0;
            if (bTraceOn) DB2Trace.PDExit1(446890402u, 0, scopeID, 13u, 0, n);
            return n;
         }
      }

      internal bool DB2TypeOutput
      {
         set
         {
            bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
            const ulong scopeID = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446825696u, 34u, 0, value);

            // Pushes the command's setting to every current parameter. Parameters added later pick
            // up the command's value only when their own DB2TypeOutputNotSet is true.
            for (int i = Count - 1; i >= 0; --i)
            {
               this.items[i].DB2TypeOutput = value;
            }

            if (bTraceOn) DB2Trace.PDExit(446825696u, 0, scopeID);
         }
      }

      private
      Type ItemType
      {
         get
         {
            return typeof(DB2Parameter);
         }
      }
      #endregion

      #region Indexer

      [
         System.ComponentModel.Browsable(false),
         System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)
      ]
#pragma warning disable 109
      public new DB2Parameter this[int index]
#pragma warning restore 109      
      {
         get
         {
            bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
            const ulong scopeID = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446890403u, 13u, 0, index);
            // Throws through ADP for any index outside 0..Count-1, so an empty collection rejects
            // every index.
            RangeCheck(index);
            if (bTraceOn) DB2Trace.PDExit(446890403u, 0, scopeID);

            return this.items[index];
         }

         set
         {
            bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
            const ulong scopeID = 0;
            if (bTraceOn) DB2Trace.PDEntry2(446890404u, 13u, 0, index, 6u, 0, value);

            // The command is notified and the binding invalidated before the index is checked, so
            // this happens even when RangeCheck then throws.
            OnSchemaChanging();
            RangeCheck(index);
            this.Replace(index, value);

            if (bTraceOn) DB2Trace.PDExit(446890404u, 0, scopeID);
         }
      }


      /// <summary>
      /// Will return a <code>DB2Parameter</code> given a parameter name.  Name is case-insensitive.
      /// </summary>
      [
         System.ComponentModel.Browsable(false),
         System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)
      ]
      public new DB2Parameter this[string parameterName]
      {
         get
         {
            bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
            const ulong scopeID = 0;
            if (bTraceOn) DB2Trace.PDEntry1(446890405u, 6u, 0, parameterName);
            // Lookup is case-insensitive and also accepts the name with a leading "@" or ":", as
            // IndexOf(string) allows; an unknown name throws.
            int index = this.RangeCheck(parameterName);
            if (bTraceOn) DB2Trace.PDExit1(446890405u, 0, scopeID, 13u, 0, index);
            return this.items[index];
         }

         set
         {
            bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
            const ulong scopeID = 0;
            if (bTraceOn) DB2Trace.PDEntry2(446890406u, 6u, 0, parameterName, 6u, 0, value);

            // Here the name is resolved before notifying, so an unknown name throws without
            // touching the command or the binding flag.
            int index = this.RangeCheck(parameterName);

            this.OnSchemaChanging();
            Replace(index, value);

            if (bTraceOn) DB2Trace.PDExit1(446890406u, 0, scopeID, 13u, 0, index);
         }
      }

      #endregion

      #region Methods

      /// <summary>
      /// Returns a value indicating whether a parameter exists in the collection.
      /// </summary>
      public override bool Contains (string value)
      {
         bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
         const ulong scopeID = 0;
         if (bTraceOn) DB2Trace.PDEntry1(446891713u, 6u, 0, value);
         // Matches by name, using the same case and prefix rules as IndexOf(string).
         bool fContains = (-1 != this.IndexOf (value));
         if (bTraceOn) DB2Trace.PDExit1(446891713u, 0, scopeID, 34u, 0, fContains);
         return fContains;
      }

      /// <summary>
      /// Returns a value indicating whether a parameter exists in the collection.
      /// </summary>
      public override bool Contains (object value)
      {
         bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
         const ulong scopeID = 0;
         if (bTraceOn) DB2Trace.PDEntry1(446891713u, 6u, 0, value);
         // Matches by reference, or for the Default and Unassigned sentinels by the stored
         // parameter's flags, not by name.
         bool fContains = (-1 != this.IndexOf (value));
         if (bTraceOn) DB2Trace.PDExit1(446891713u, 0, scopeID, 34u, 0, fContains);
         return fContains;
      }

      /// <summary>
      /// Removes all the <code>DB2Parameters</code> from the collection.
      /// </summary>
      public override void Clear()
      {
         bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
         const ulong scopeID = 0;
         if (bTraceOn) DB2Trace.PDEntry(446891333u);

         // Clearing an empty collection raises no notification. A non-empty one notifies through
         // the AllowActiveCommand variant instead of OnSchemaChanging.
         if (0 < Count)
         {
            this.OnSchemaChangingAllowActiveCommand();
            ClearWithoutEvents();
         }

         if (bTraceOn) DB2Trace.PDExit(446891333u, 0, scopeID);
      }

      /// <summary>
      /// Clears the collection without raising schema change notifications.
      /// </summary>
      private void ClearWithoutEvents()
      {
         // Each removed parameter has its Parent reset, so Validate will later accept it for
         // another collection.
         if (null != items)
         {
            int count = items.Count;
            for (int i = 0; i < count; ++i)
            {
               items[i].Parent = null;
            }
            items.Clear();
            htParams.Clear();
            this.BindingIsValid = false;
         }
      }

      /// <summary>
      ///  Copies <code>DB2Parameters</code> from the collection to an <code>Array</code>
      ///  starting from index.
      /// </summary>
      public override void CopyTo (Array array, int index)
      {
         bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
         const ulong scopeID = 0;
         if (bTraceOn) DB2Trace.PDEntry(446891714u);

         ((System.Collections.ICollection) this.ArrayList ()).CopyTo (array, index);

         if (bTraceOn) DB2Trace.PDExit(446891714u, 0, scopeID);
      }

      /// <summary>
      /// Returns an IEnumerator for the Collection.
      /// </summary>
      public override System.Collections.IEnumerator GetEnumerator ()
      {
         // Enumerates the underlying List directly, so adding or removing parameters during
         // enumeration makes the List enumerator throw.
         return this.ArrayList ().GetEnumerator ();
      }

      /// <summary>
      /// Returns the index of the <code>DB2Parameter</code> within the collection.
      /// </summary>
      public override int IndexOf (string parameterName)
      {
         bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
         const ulong scopeID = 0;
         if (bTraceOn) DB2Trace.PDEntry1(446891715u, 6u, 0, parameterName);
         int index;
         if (parameterName != null)
         {
            // Keys are stored upper-cased, so the probe is too. Example: "@id" becomes "@ID"; if
            // that key is absent and the first character is "@" or ":", the lookup retries with
            // "ID". A lone "@" is not stripped because the length must exceed 1.
            string paramName_UpperCase = parameterName.ToUpperInvariant();

            if (htParams.ContainsKey(paramName_UpperCase))
            {
               index = htParams[paramName_UpperCase];
            }
            else if (paramName_UpperCase.Length > 1 && (paramName_UpperCase.Substring(0, 1) == "@" || paramName_UpperCase.Substring(0, 1) == ":") && htParams.ContainsKey(paramName_UpperCase.Substring(1)))
            {
               index = htParams[paramName_UpperCase.Substring(1)];
            }
            else
            {
               index = -1;
            }

         }
         else
         {
            // A null name is reported as not found rather than raising an error.
            index = -1;
         }

         if (bTraceOn) DB2Trace.PDExit1(446891715u, 0, scopeID, 13u, 0, index);

         return index;
      }

      /// <summary>
      /// Returns the index of the <code>DB2Parameter</code> within the collection.
      /// </summary>
      public override int IndexOf (object value)
      {
         bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
         const ulong scopeID = 0;
         if (bTraceOn) DB2Trace.PDEntry1(446891716u, 6u, 0, value);
         int index = -1;
         if (null != value)
         {
            // A null value returns -1 before this check, while a non-DB2Parameter throws here.
            this.ValidateType (value);
            if (null != this.items)
            {
               int count = this.items.Count;
               for (int i = 0; i < count; ++i)
               {
                  // Compares references, so a different parameter object with the same name is not
                  // found. The sentinel branch returns the first stored parameter whose IsDefault
                  // or IsUnassigned flag matches.
                  if (value == (object) this.items[i])
                  {
                     index = i;
                     break;
                  }
                  else if (((value == (object) DB2Parameter.Default) && this.items[i].IsDefault) || ((value == (object) DB2Parameter.Unassigned) && this.items[i].IsUnassigned))
                  {
                     index = i;
                     break;
                  }
               }
            }
         }
         if (bTraceOn) DB2Trace.PDExit1(446891716u, 0, scopeID, 13u, 0, index);
         return index;
      }

      /// <summary>
      /// Inserts a <code>DB2Parameter</code> into the collection as the zero-based index.
      /// </summary>
      public override void Insert(int index, object value)
      {
         bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
         const ulong scopeID = 0;
         if (bTraceOn) DB2Trace.PDEntry2(446891717u, 13u, 0, index, 6u, 0, value);

         // Steps run in order: notify, type check, name validation (index -1 means new), sentinel
         // replacement, attaching to this collection, inheriting the command's DB2TypeOutput, then
         // list and dictionary updates.
         this.OnSchemaChanging();
         this.ValidateType(value);
         DB2Parameter ParmValue = (DB2Parameter)value;

         this.Validate(-1, ParmValue);

         ParmValue = this.HandleDefaultOrUnassigned(ParmValue);
         ParmValue.Parent = this;
         if (ParmValue.DB2TypeOutputNotSet)
            ParmValue.DB2TypeOutput = parent.DB2TypeOutput;
         // List.Insert rejects an index greater than Count; that happens before the dictionary is
         // touched, so the map stays consistent.
         ArrayList().Insert(index, ParmValue);

         // Later parameters move one place right, so their stored positions are raised. Example:
         // [A, B, C] with X inserted at 1 becomes [A, X, B, C]; X maps to 1, B goes from 1 to 2
         // and C from 2 to 3.
         htParams.Add(ParmValue.ParameterName.ToUpperInvariant(), index);
         for (int i = index + 1; i < items.Count; i++)
         {
            string szParmName = items[i].ParameterName.ToUpperInvariant();
            htParams[szParmName] = htParams[szParmName] + 1;
         }

         this.BindingIsValid = false;
         if (bTraceOn) DB2Trace.PDExit(446891717u, 0, scopeID);
      }

      internal void OnSchemaChanging()
      {
         // Invalidates the local binding and forwards the change to the owning command when there
         // is one.
         this.BindingIsValid = false;

         if (parent != null)
            parent.OnSchemaChanging();
      }
      internal void OnSchemaChangingAllowActiveCommand()
      {
         // Same as OnSchemaChanging except for which command method it forwards to; Clear uses
         // this one.
         this.BindingIsValid = false;

         if (parent != null)
            parent.OnSchemaChangingAllowActiveCommand();
      }

      private void RangeCheck(int index)
      {
         // Accepted range is 0 to Count-1 inclusive.
         if ((index < 0) || (Count <= index))
         {
            throw ADP.ParametersMappingIndex(index, this);
         }
      }

      private int RangeCheck(string parameterName)
      {
         // Turns the -1 "not found" result of IndexOf into an ADP exception, so callers can index
         // items directly with the result.
         int index = this.IndexOf(parameterName);
         if (index < 0)
         {
            throw ADP.ParametersSourceIndex(parameterName, this, typeof(DB2Parameter));
         }
         return index;
      }

      /// <summary>
      /// Removes the specified <code>DB2Parameter</code> from the collection.
      /// </summary>
      public override void RemoveAt(int index)
      {
         bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
         const ulong scopeID = 0;
         if (bTraceOn) DB2Trace.PDEntry1(446891718u, 13u, 0, index);

         // Notification happens before the index check, as in the int indexer setter.
         this.OnSchemaChanging();
         this.RangeCheck(index);
         RemoveIndex(index);

         if (bTraceOn) DB2Trace.PDExit(446891718u, 0, scopeID);
      }

      private void RemoveIndex(int index)
      {
         if (items == null || 0 > index || index >= Count)
         {
            ADP.TraceException(new System.Exception("RemoveIndex, invalid"));
         }
         // Detaching lets the removed parameter be added to another collection.
         items[index].Parent = null;

         // The removed key is dropped and every later position shifted down while items still
         // holds the old layout. Example: [A, X, B, C] removing 1 drops "X", moves B from 2 to 1
         // and C from 3 to 2, and only then removes X from the list.
         htParams.Remove(items[index].ParameterName.ToUpperInvariant());
         for (int i = index + 1; i < items.Count; i++)
         {
            string szParmName = items[i].ParameterName.ToUpperInvariant();
            htParams[szParmName] = htParams[szParmName] - 1;
         }

         items.RemoveAt(index);
         this.BindingIsValid = false;
      }

      /// <summary>
      /// Removes a <code>DB2Parameter</code> from the collection.
      /// </summary>
      public override void RemoveAt(string parameterName)
      {
         bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
         const ulong scopeID = 0;
         if (bTraceOn) DB2Trace.PDEntry1(446891718u, 6u, 0, parameterName);

         this.OnSchemaChanging();
         int index = this.RangeCheck(parameterName);
         RemoveIndex(index);

         if (bTraceOn) DB2Trace.PDExit1(446891718u, 0, scopeID, 13u, 0, index);
      }

      /// <summary>
      /// Removes a parameter by name without raising schema change notifications.
      /// </summary>
      internal void RemoveAt_NoSchemaChanging(string parameterName)
      {
         // The command is not notified here, but RemoveIndex still clears BindingIsValid.
         int index = RangeCheck(parameterName);
         RemoveIndex(index);
      }

      /// <summary>
      /// Removes the specified <code>DB2Parameter</code> from the collection.
      /// </summary>
      public override void Remove(object value)
      {
         bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
         const ulong scopeID = 0;
         if (bTraceOn) DB2Trace.PDEntry1(446891719u, 6u, 0, value);

         this.OnSchemaChanging();
         this.ValidateType(value);
         // Lookup is by reference via IndexOf(object); a parameter that is not in this collection
         // throws after the trace exit is written.
         int index = this.IndexOf((DB2Parameter)value);
         if (-1 != index)
         {
            RemoveIndex(index);
         }
         else
         {
            if (bTraceOn) DB2Trace.PDExit(446891719u, -1, scopeID);
            throw ADP.CollectionRemoveInvalidObject(this.ItemType, this);
         }

         if (bTraceOn) DB2Trace.PDExit(446891719u, 0, scopeID);
      }

      /// <summary>
      /// Renames the key of a parameter in the name lookup table without calling OnSchemaChanging.
      /// </summary>
      internal void Rename(string szOldName, string szNewName)
      {
         // Rejects a new name already held by a different parameter. Renaming to a name that
         // resolves to the same slot is allowed, e.g. "p1" to "P1": both look up the same index,
         // so the key is removed and added back.
         if ((-1 != this.IndexOf(szNewName)) && (IndexOf(szNewName) != IndexOf(szOldName)))
         {
            throw ADP.ParametersIsParent(typeof(DB2Parameter), szNewName, this);
         }

         int index = this.IndexOf(szOldName);

         // Only the name map changes; the list and the parameter itself are untouched.
         htParams.Remove(szOldName.ToUpperInvariant());
         htParams.Add(szNewName.ToUpperInvariant(), index);
      }

      private void Replace(int index, DB2Parameter newValue)
      {
         if (items == null || 0 > index || index >= Count)
         {
            ADP.TraceException(new System.Exception("Replace, invalid"));
         }
         // Passing the slot's index lets the new value reuse the replaced parameter's name, or
         // already sit in this collection at this same slot.
         this.Validate(index, newValue);

         newValue = HandleDefaultOrUnassigned(newValue);

         DB2Parameter parameter = this.items[index];

         // The old parameter is detached and the new one attached before the name map is updated.
         parameter.Parent = null;
         newValue.Parent = this;
         if (newValue.DB2TypeOutputNotSet)
            newValue.DB2TypeOutput = parent.DB2TypeOutput;

         // The old key is removed before the new one is added, so replacing with a parameter of
         // the same name does not collide in Dictionary.Add.
         this.htParams.Remove(parameter.ParameterName.ToUpperInvariant());
         this.htParams.Add(newValue.ParameterName.ToUpperInvariant(), index);

         this.items[index] = newValue;

         this.BindingIsValid = false;

      }

      private void ValidateType (object value)
      {
         // Null and non-DB2Parameter values each raise their own ADP exception.
         if (null == value)
         {
            throw ADP.ParameterNull("value", this, this.ItemType);
         }
         else if (!this.ItemType.IsInstanceOfType(value))
         {
            throw ADP.InvalidParameterType(this, this.ItemType, value);
         }
      }

      private void Validate(int index, DB2Parameter value)
      {
         if (null == value)
         {
            throw ADP.ParameterNull("value", this, this.ItemType);
         }
         // A parameter owned by another collection is refused. One owned by this collection must
         // sit exactly at index; for Add and Insert index is -1, so a parameter already in this
         // collection is always refused.
         object parent = value.Parent;
         if (null != parent)
         {
            if ((DB2ParameterCollection)this != parent)
            {
               throw ADP.ParametersIsNotParent(typeof(DB2Parameter), value.ParameterName, this);
            }
            if (index != this.IndexOf(value))
            {
               throw ADP.ParametersIsParent(typeof(DB2Parameter), value.ParameterName, this);
            }
         }

         // The sentinels skip naming here; HandleDefaultOrUnassigned names them later.
         if ((value != DB2Parameter.Default) && (value != DB2Parameter.Unassigned))
         {
            string parameterName = value.ParameterName;
            // Unnamed parameters (empty per ADP.IsEmpty, or "?") get the first free "ParameterN".
            // Example: with Parameter1 and Parameter2 present, the loop tries 1, 2, then settles
            // on Parameter3.
            if (ADP.IsEmpty(parameterName) || parameterName == "?")
            {
               int i = 1;
               do
               {
                  parameterName = "Parameter" + i.ToString();
                  ++i;
               }
               while (-1 != this.IndexOf(parameterName));
               value.ParameterName = parameterName;
            }
            else
            {
               // A name that already resolves to another slot, ignoring case and a leading "@" or
               // ":", is a duplicate and throws.
               int j = this.IndexOf(parameterName);
               if ((-1 != j) && (j != index))
               {
                  throw ADP.ParametersIsParent(typeof(DB2Parameter), value.ParameterName, this);
               }
            }
         }
      }

      /// <summary>
      /// Add an array to the <code>DB2ParameterCollection</code> .
      /// </summary>
      public override void AddRange (Array values)
      {
         bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
         const ulong scopeID = 0;
         if (bTraceOn) DB2Trace.PDEntry(446891720u);
         // A null array throws before anything is added.
         if (null == values)
         {
            throw ADP.ArgumentNull("values");
         }
         // All elements are type-checked first, so a wrong-typed element fails before any is
         // added. A name conflict found later in AddWithoutEvents still leaves the earlier
         // elements added. No command notification is raised, though BindingIsValid is cleared.
         foreach (object value in values)
         {
            ValidateType(value);
         }
         foreach (DB2Parameter value in values)
         {
            AddWithoutEvents(value);
         }
         if (bTraceOn) DB2Trace.PDExit(446891720u, 0, scopeID);
      }

      /// <summary>
      /// Adds a <code>DB2Parameter</code> to the collection and returns its position.
      /// </summary>
      public override int Add(object value)
      {
         ValidateType(value);
         Add((DB2Parameter)value);
         // Add appends, so the new parameter's position is Count - 1.
         return Count - 1;
      }

      /// <summary>
      /// Adds a <code>DB2Parameter</code> to the <code>DB2ParameterCollection</code> given the specified
      /// parameter name and value.
      /// </summary>
      public DB2Parameter Add(string parameterName, object value)
      {
         // These overloads build a DB2Parameter and route it through Add(DB2Parameter), so they
         // get the same validation and notification.
         return this.Add(new DB2Parameter(parameterName, value));
      }

      /// <summary>
      /// Adds a <code>DB2Parameter</code> to the <code>DB2ParameterCollection</code> given the specified
      /// parameter name and <code>DB2Type</code>.
      /// </summary>
      public DB2Parameter Add(string parameterName, DB2Type db2Type)
      {
         return this.Add(new DB2Parameter(parameterName, db2Type));
      }

      /// <summary>
      /// Adds a <code>DB2Parameter</code> to the <code>DB2ParameterCollection</code> given the specified
      /// parameter name and <code>DB2Type</code> and size.
      /// </summary>
      public DB2Parameter Add(string parameterName, DB2Type db2Type, int size)
      {
         return this.Add(new DB2Parameter(parameterName, db2Type, size));
      }

      /// <summary>
      /// Adds a <code>DB2Parameter</code> to the <code>DB2ParameterCollection</code> given the specified
      /// parameter name, <code>DB2Type</code>, size, and source column name.
      /// </summary>
      public DB2Parameter Add(string parameterName, DB2Type db2Type, int size, string sourceColumn)
      {
         return this.Add(new DB2Parameter(parameterName, db2Type, size, sourceColumn));
      }

      /// <summary>
      /// Adds a <code>DB2Parameter</code> to the collection when it has been created.
      /// </summary>
      public DB2Parameter Add(DB2Parameter value)
      {
         bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
         const ulong scopeID = 0;
         if (bTraceOn) DB2Trace.PDEntry1(446891334u, 6u, 0, value);

         // Returns the argument as passed. For a Default or Unassigned sentinel, the stored
         // parameter is the new one made by HandleDefaultOrUnassigned, not the returned object.
         this.OnSchemaChanging();
         this.AddWithoutEvents(value);

         if (bTraceOn) DB2Trace.PDExit(446891334u, 0, scopeID);
         return value;
      }

      private void AddWithoutEvents(DB2Parameter value)
      {
         // Validate may rename an unnamed parameter, so the name used for the dictionary key is
         // read only after this call.
         Validate(-1, value);

         value = HandleDefaultOrUnassigned(value);

         value.Parent = this;
         if (value.DB2TypeOutputNotSet)
            value.DB2TypeOutput = parent.DB2TypeOutput;

         // IList.Add returns the position of the appended item, which becomes the dictionary
         // value.
         int ordinalIndex = ((System.Collections.IList)ArrayList()).Add(value);

         htParams.Add(value.ParameterName.ToUpperInvariant(), ordinalIndex);

         this.BindingIsValid = false;

      }

      /// <summary>
      /// Creates the list on first use; all mutating paths go through here, so items is never null
      /// after the first add.
      /// </summary>
      private List<DB2Parameter> ArrayList()
      {
         if (null == this.items)
         {
            this.items = new List<DB2Parameter>();
         }
         return this.items;
      }

      // Equivalent ADO.NET 2.0 Interface methods below 
      #region GetParameter/SetParameter

      protected override System.Data.Common.DbParameter GetParameter(int index)
      {
         // ADO.NET base-class hooks; the setters go through the typed indexer, so notification,
         // validation and map updates all apply.
         RangeCheck(index);
         return items[index];
      }

      protected override void SetParameter(int index, System.Data.Common.DbParameter value)
      {
         RangeCheck(index);
         this[index] = (DB2Parameter)value;
      }

      protected override System.Data.Common.DbParameter GetParameter(string parameterName)
      {
         int index = RangeCheck(parameterName);
         return GetParameter(index);
      }

      protected override void SetParameter(string parameterName, System.Data.Common.DbParameter value)
      {
         int index = RangeCheck(parameterName);
         this[index] = (DB2Parameter)value;
      }

      // following two methods are for internal usage and so no interception validation
      internal DB2Parameter GetDB2Parameter(string parameterName)
      {
         return (DB2Parameter)GetParameter(parameterName);
      }
      internal DB2Parameter GetDB2Parameter(int index)
      {
         return (DB2Parameter)GetParameter(index);
      }
      #endregion GetParameter/SetParameter
      
      private DB2Parameter HandleDefaultOrUnassigned(DB2Parameter value)
      {
         // A sentinel is wrapped in a new DB2Parameter named with the first free "ParameterN",
         // with the sentinel passed as its value; the new object is what gets stored.
         if (value == DB2Parameter.Default || value == DB2Parameter.Unassigned)
         {
            int newIndex = 1;
            string parameterName;

            do
            {
               parameterName = "Parameter" + newIndex.ToString();
               newIndex++;
            }
            while (-1 != this.IndexOf(parameterName));

            return new DB2Parameter(parameterName, value);
         }
         else
            return value;
      }

      #region Dispose
      /// <summary>
      /// This is NOT equivalent to dispose on other ADO.NET classes, use with care!
      /// This method will cleanup unmanaged memory and reset the collection.  NOTE: Do not call this
      /// method on the DB2ParameterCollection objects associated with any Commands that are still
      /// potentially in use.
      /// </summary>
      [System.Security.SecuritySafeCritical]
      internal void Dispose(bool disposing)
      {
         /// Get rid of the cache
         this.CollectionIsBound = false;
         // Resetting the flags and nulling m_rgParamInfo forces the next GetParamInfoList call to
         // rebuild from scratch.
         this.BindingIsValid = false;
         
         if (this.m_rgParamInfo != null)
         {
            // Each descriptor frees whatever native memory it holds itself; slices of the shared
            // block are released with the block below.
            for (int i = this.m_rgParamInfo.Length - 1; i >= 0; --i)
            {
               this.m_rgParamInfo[i].FreeNativeMemory();
            }
            this.m_rgParamInfo = null;
         }

         /// Get rid of the large buffer we usually use
         if (DB2ConnPool._hEnvMemPool != IntPtr.Zero)
         {
            // The block is freed through the environment memory pool and only while that pool
            // handle is set.
            if (this.m_pBlockBuffer != IntPtr.Zero)
            {
               UnsafeNativeMethods.DB232.nmpFreeMem(this.m_pBlockBuffer, "e:\\db2\\engn\\nmp\\NT_AMD64\\prepf40\\nmpParameterCollection.cs", 1252u);
            }
            this.m_pBlockBuffer = IntPtr.Zero;
         }
      }
      #endregion

      /// <summary>
      /// Releases the unmanaged memory held by this collection.  If this is not called,
      /// the finalizer releases it when the GC runs.
      /// </summary>
      public new void Dispose()
      {
         bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
         const ulong scopeID = 0;
         if (bTraceOn) DB2Trace.PDEntry(446891712u);

         // SuppressFinalize stops the finalizer from running Dispose again after this explicit
         // call.
         Dispose(true);
         System.GC.SuppressFinalize(this);

         if (bTraceOn) DB2Trace.PDExit(446891712u, 0, scopeID);
      }

      #region GetParamInfoList methods
      /// <summary>
      /// Builds the native parameter info array for the named parameters, reusing native buffers
      /// where possible.
      /// </summary>
      [System.Security.SecuritySafeCritical]
      internal unsafe DB2ParamInfo[] GetParamInfoList( List <String> namedParamList)
      {
         // With array binding (ArrayBindCount of 2 or more), the data-at-exec matrix is sized rows
         // by named parameters. Example: ArrayBindCount 10 and 3 names gives [10, 3]; a later call
         // with 5 rows and 3 names keeps it.
         if (this.Command != null && this.Command.ArrayBindCount >= 2)
         {
            if (this._oArrayDataAtExec == null || 
                this._oArrayDataAtExec.GetLength(0) < this.Command.ArrayBindCount || 
                this._oArrayDataAtExec.GetLength(1) < namedParamList.Count)
               this._oArrayDataAtExec = new object[this.Command.ArrayBindCount, namedParamList.Count];
         }

         // The descriptor array is rebuilt only on the first call or when more names are bound
         // than are cached. Otherwise the existing entries are refreshed in place, keeping their
         // native buffers.
         int i;
         int index;
         /// This call has never been made before, or the structure has grown since the last call to this method
         if (null == this.m_rgParamInfo || namedParamList.Count > this.m_rgParamInfo.Length)
         {
            /// Build new array of ParamInfo
            DB2ParamInfo[] rgParamInfoNew = new DB2ParamInfo[namedParamList.Count];

            /// Free the old block buffer, and re-allocate
            if (this.m_pBlockBuffer != IntPtr.Zero)
            {
               // The whole shared block is released and reallocated on rebuild, because its size
               // depends on the new parameter count.
               UnsafeNativeMethods.DB232.nmpFreeMem(this.m_pBlockBuffer, "e:\\db2\\engn\\nmp\\NT_AMD64\\prepf40\\nmpParameterCollection.cs", 816u);
               this.m_pBlockBuffer = IntPtr.Zero;
            }

            int rc;
            // Counts the parameters that need a slice of the shared block: those without
            // ArrayLength, and none under array binding. Example: 4 names, one with ArrayLength 3
            // and no array binding, gives 3 and 3 * 528 = 1584 bytes. Under array binding the
            // count starts at 0 and only decreases, so nothing is allocated.
            int cParmNoData = (this.Command != null && this.Command.ArrayBindCount >= 2) ? 0 : namedParamList.Count;
            for (i = 0; i < namedParamList.Count; i++)
            {
               index = RangeCheck(namedParamList[i]);
               if (items[index].ArrayLength > 0)
                  cParmNoData--;
            }
            if (cParmNoData > 0)
            {
               // A nonzero return code from the pool allocation is reported as
               // OutOfMemoryException.
               rc = UnsafeNativeMethods.DB232.nmpAllocMem(DB2ConnPool._hEnvMemPool, (cParmNoData * DEFAULT_TOTAL_NATIVE_BUFFER_SIZE), ref this.m_pBlockBuffer, "e:\\db2\\engn\\nmp\\NT_AMD64\\prepf40\\nmpParameterCollection.cs", 841u);
               if (0 != rc)
               {
                  throw ADP.TraceException(new OutOfMemoryException());   // Out of memory
               }
            }

            /// Distribute the block buffer evenly across unmanaged parameters
            Byte* pNextMemory;
            if (m_rgParamInfo != null)
            {
               pNextMemory = (byte*)this.m_pBlockBuffer;
               // Entries beyond the old cache length are new and are filled first, from the
               // highest position down. Each eligible one gets a DEFAULT_BUFFER_SIZE slice from
               // the running pointer and is marked as not owning its memory.
               for (i = rgParamInfoNew.Length - 1; i >= m_rgParamInfo.Length; --i)
               {
                  rgParamInfoNew[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);

                  index = RangeCheck(namedParamList[i]);
                  if (items[index].ArrayLength == 0 && this.Command.ArrayBindCount < 2)
                  {
                     rgParamInfoNew[i].UseNativeBuffer(ref pNextMemory, DEFAULT_BUFFER_SIZE);
                     //This is a subset flag to say that the rgParamInfoNew[i].pNativeBufferMemeory
                     //does not not point to individual memory. This is a pointer to an array
                     rgParamInfoNew[i].bHasOwnMemory = 0;
                  }
                  // GetParamInfo fills descriptor i from the parameter that the name resolves to,
                  // so entry order follows namedParamList, not the collection.
                  items[index].GetParamInfo(i, ref rgParamInfoNew[i]);
               }

               for (i = m_rgParamInfo.Length - 1; i >= 0; --i)
               {
                  index = RangeCheck(namedParamList[i]);
                  rgParamInfoNew[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);
                  // Positions covered by the old cache keep a buffer they own themselves;
                  // otherwise they take a fresh slice, because the old block has just been freed.
                  if (m_rgParamInfo[i].NativeBuffer != IntPtr.Zero && m_rgParamInfo[i].bHasOwnMemory != 0)
                  {
                     rgParamInfoNew[i].ReUseNativeBuffer(ref m_rgParamInfo[i]);
                  }
                  else
                  {
                     if (items[index].ArrayLength == 0 && this.Command.ArrayBindCount < 2)
                     {
                        rgParamInfoNew[i].UseNativeBuffer(ref pNextMemory, DEFAULT_BUFFER_SIZE);
                        rgParamInfoNew[i].bHasOwnMemory = 0;
                     }
                  }
                  items[index].GetParamInfo(i, ref rgParamInfoNew[i]);
               }
            }
            else
            {
               pNextMemory = (byte*)this.m_pBlockBuffer;
               for (i = rgParamInfoNew.Length - 1; i >= 0; --i)
               {
                  rgParamInfoNew[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);
                  index = RangeCheck(namedParamList[i]);
                  if (items[index].ArrayLength == 0 && this.Command.ArrayBindCount < 2)
                  {
                     rgParamInfoNew[i].UseNativeBuffer(ref pNextMemory, DEFAULT_BUFFER_SIZE);
                     rgParamInfoNew[i].bHasOwnMemory = 0;
                  }
                  items[index].GetParamInfo(i, ref rgParamInfoNew[i]);
               }
            }

            // The new array replaces the cache, and its order is what
            // GetOutputValues(namedParamList) assumes.
            this.m_rgParamInfo = rgParamInfoNew;
         }
         else
         {
            // When the count did not grow, descriptors are refreshed in place. With 5 cached and 3
            // named, entries 0 to 2 are refreshed and the returned array still has length 5.
            for (i = namedParamList.Count - 1; i >= 0; --i)
            {
               index = RangeCheck(namedParamList[i]);
               items[index].GetParamInfo(i, ref this.m_rgParamInfo[i]);
            }
         }

         return this.m_rgParamInfo;
      }

      [System.Security.SecuritySafeCritical]
      internal unsafe DB2ParamInfo[] GetParamInfoList()
      {
         // Same procedure as the named overload, but descriptor i always describes items[i], in
         // collection order.
         if (this.Command != null && this.Command.ArrayBindCount >= 2)
         {
            if (this._oArrayDataAtExec == null || this._oArrayDataAtExec.GetLength(0) < this.Command.ArrayBindCount || this._oArrayDataAtExec.GetLength(1) < items.Count)
               this._oArrayDataAtExec = new object[this.Command.ArrayBindCount, items.Count];
         }

         int i;

         /// This call has never been made before, or the structure has grown since the last call to this method
         if (null == this.m_rgParamInfo || items.Count > this.m_rgParamInfo.Length)
         {
            /// Build new array of ParamInfo
            DB2ParamInfo[] rgParamInfoNew = new DB2ParamInfo[items.Count];

            /// Free the old block buffer, and re-allocate
            if (this.m_pBlockBuffer != IntPtr.Zero)
            {
               UnsafeNativeMethods.DB232.nmpFreeMem(this.m_pBlockBuffer, "e:\\db2\\engn\\nmp\\NT_AMD64\\prepf40\\nmpParameterCollection.cs", 976u);
               this.m_pBlockBuffer = IntPtr.Zero;
            }
            int rc;
            // Same counting as the named overload, over every parameter in the collection.
            int cParmNoData = (this.Command != null && this.Command.ArrayBindCount >= 2) ? 0 : items.Count;
            for (i = 0; i < items.Count; i++)
            {
               /// For Single-Row Insert
               if (items[i].ArrayLength > 0)
                  cParmNoData--;
            }
            if (cParmNoData > 0)
            {
               rc = UnsafeNativeMethods.DB232.nmpAllocMem(DB2ConnPool._hEnvMemPool, (cParmNoData * DEFAULT_TOTAL_NATIVE_BUFFER_SIZE), ref this.m_pBlockBuffer, "e:\\db2\\engn\\nmp\\NT_AMD64\\prepf40\\nmpParameterCollection.cs", 1001u);
               if (0 != rc)
               {
                  throw ADP.TraceException(new OutOfMemoryException());   // Out of memory
               }
            }

            /// Distribute the block buffer evenly across unmanaged parameters
            Byte* pNextMemory;

            if (m_rgParamInfo != null)
            {
               pNextMemory = (byte*)this.m_pBlockBuffer;
               // New tail positions first, each taking a slice when it has no array data and array
               // binding is off.
               for (i = rgParamInfoNew.Length - 1; i >= m_rgParamInfo.Length; --i)
               {
                  rgParamInfoNew[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);
                  /// For Single-Row Insert
                  if (items[i].ArrayLength == 0 && this.Command.ArrayBindCount < 2)
                  {
                     rgParamInfoNew[i].UseNativeBuffer(ref pNextMemory, DEFAULT_BUFFER_SIZE);
                     rgParamInfoNew[i].bHasOwnMemory = 0;
                  }

                  items[i].GetParamInfo(i, ref rgParamInfoNew[i]);
               }

               for (i = m_rgParamInfo.Length - 1; i >= 0; --i)
               {
                  rgParamInfoNew[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);              
                  // A position that owns its buffer keeps it; others take a slice of the newly
                  // allocated block.
                  if (m_rgParamInfo[i].NativeBuffer != IntPtr.Zero && m_rgParamInfo[i].bHasOwnMemory != 0)
                  {
                     rgParamInfoNew[i].ReUseNativeBuffer(ref m_rgParamInfo[i]);
                  }
                  else
                  {
                     if (items[i].ArrayLength == 0 && this.Command.ArrayBindCount < 2)
                     {
                        rgParamInfoNew[i].UseNativeBuffer(ref pNextMemory, DEFAULT_BUFFER_SIZE);
                        rgParamInfoNew[i].bHasOwnMemory = 0;
                     }
                  }
                  items[i].GetParamInfo(i, ref rgParamInfoNew[i]);
               }
            }
            else
            {
               pNextMemory = (byte*)this.m_pBlockBuffer;
               for (i = rgParamInfoNew.Length - 1; i >= 0; --i)
               {
                  rgParamInfoNew[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);
                  if (items[i].ArrayLength == 0 && this.Command.ArrayBindCount < 2)
                  {
                     rgParamInfoNew[i].UseNativeBuffer(ref pNextMemory, DEFAULT_BUFFER_SIZE);
                     rgParamInfoNew[i].bHasOwnMemory = 0;
                  }
                  items[i].GetParamInfo(i, ref rgParamInfoNew[i]);
               }
            }
            this.m_rgParamInfo = rgParamInfoNew;
         }
         else
         {
            // No growth: each cached descriptor is refreshed from the parameter at the same
            // position.
            for (i = items.Count - 1; i >= 0; --i)
            {
               items[i].GetParamInfo(i, ref this.m_rgParamInfo[i]);
            }
         }

         return this.m_rgParamInfo;
      }
      #endregion

      #region GetOutputValues methods
      internal void GetOutputValues()
      {
         // Reads each parameter's output from the descriptor at the same position, so this must
         // follow a no-argument GetParamInfoList on an unchanged collection.
         for (int i = items.Count - 1; i >= 0; --i)
         {
            items[i].GetOutputValue(ref m_rgParamInfo[i]);
         }
      }

      internal void GetOutputValues(List<String> namedParamList)
      {
         int index;
         for (int i = namedParamList.Count - 1; i >= 0; --i)
         {
            // The name-to-position mapping must match the namedParamList passed to
            // GetParamInfoList, since descriptor i belongs to name i.
            index = RangeCheck(namedParamList[i]);
            items[index].GetOutputValue(ref m_rgParamInfo[i]);
         }
      }
      #endregion

      /// <summary>
      /// Counts output parameters of DB2Type.Cursor whose value is DBNull. A null list means every
      /// parameter in collection order; otherwise only the named ones, in list order.
      /// </summary>
      internal int GetNullCursorOutputParamCount(List<String> namedParamList)
      {
         DB2Parameter param;
         int count = 0;

         if (namedParamList == null)
         {
            for (int i = 0; i < items.Count; i++)
            {
               param = items[i];
               if (param.Direction == System.Data.ParameterDirection.Output && 
                   param.DB2Type == DB2Type.Cursor && 
                   param.m_oValue is System.DBNull)
                  count++;
            }

         }
         else
         {
            for (int i = 0; i < namedParamList.Count; i++)
            {
               int index = RangeCheck(namedParamList[i]);
               param = items[index];
               if (param.Direction == System.Data.ParameterDirection.Output && 
                   param.DB2Type == DB2Type.Cursor && 
                   param.m_oValue is System.DBNull)
                  count++;
            }
         }
         return count;
      }

      /** Attaches the given data readers, in order, to the cursor output parameters
       * whose value is not DBNull.
       *
       * Must only be called after a valid call to DB2DataReader.NextResult()
       */
      internal void SetCursorOutputParams(List<String> namedParamList, DB2DataReader[] readers)
      {
         bool bTraceOn = (!Environment.HasShutdownStarted) && DB2Trace.IsTraceOn();
         const ulong scopeID = 0;
         if (bTraceOn) DB2Trace.PDEntry(446825926u);

         DB2Parameter param;
         int readerCount = 0;

         // Readers are handed out in order to output cursor parameters whose value is not DBNull.
         // The readers array needs at least as many entries as such parameters, or indexing it
         // throws.
         if (namedParamList == null)
         {
            for (int i = 0; i < items.Count; i++)
            {
               param = items[i];
               if (param.Direction == System.Data.ParameterDirection.Output && 
                   param.DB2Type == DB2Type.Cursor &&
                   !(param.m_oValue is System.DBNull))
               {
                  if (bTraceOn) DB2Trace.PDData1(446825926u, 1u, 6u, 0, "PROBE ONLY");
                  param.m_dr = readers[readerCount];
                  readerCount++;
               }
            }
         }
         else
         {
            for (int i = 0; i < namedParamList.Count; i++)
            {
               int index = RangeCheck(namedParamList[i]);
				param = items[index];
               if (param.Direction == System.Data.ParameterDirection.Output && 
               param.DB2Type == DB2Type.Cursor &&
               !(param.m_oValue is System.DBNull))
               {

                  if (bTraceOn) DB2Trace.PDData1(446825926u, 2u, 6u, 0, "PROBE ONLY");
                  param.m_dr = readers[readerCount];
                  readerCount++;
               }
            }
         }
         if (bTraceOn) DB2Trace.PDExit(446825926u, 0, scopeID);
      }

      /** Clears the data readers attached to the parameters.
       */
      internal void ResetCursorOutputParamDR(List<String> namedParamList)
      {
         DB2Parameter param;

         // Drops the attached data reader from every parameter, or only from the named ones when a
         // list is given.
         if (namedParamList == null)
         {
            for (int i = items.Count - 1; i >= 0; i--)
            {
               param = items[i];
               param.m_dr = null;
            }
         }
         else
         {
            int index;
            for (int i = namedParamList.Count - 1; i >= 0; i--)
            {
               index = RangeCheck(namedParamList[i]);
               param = items[index];
               param.m_dr = null;
            }
         }
      }
      #endregion
   }
}
