using System;
using System.Collections;
using System.Data;
using System.Data.Common;

namespace IBM.Data.Prireria
{
	/// <summary>
	/// Specifies the column order between source and destination.
	/// </summary>
	public sealed class IfxBulkCopyColumnMappingCollection : CollectionBase
	{

		/// <summary>
		/// Adds a copy of the specified mapping to the collection.
		/// </summary>
		/// <param name="bulkCopyColumnMapping">The bulkCopyColumnMapping to be added.</param>
		/// <exception cref="ArgumentNullException">If the value is a null reference.
		/// </exception>
		/// <exception cref="ArgumentException">If the Source or the Destination is already mapped
		/// in the collection.
		/// </exception>
		public IfxBulkCopyColumnMapping Add(IfxBulkCopyColumnMapping bulkCopyColumnMapping)
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry1(446890682u, 6u, 0, bulkCopyColumnMapping);
			}
			#endregion

			#region INPUT_VALIDATION
			if(null == bulkCopyColumnMapping)
			{
				throw ADP.CollectionNullValue("bulkCopyColumnMapping"
											 ,typeof(IfxBulkCopyColumnMappingCollection)
											 ,typeof(IfxBulkCopyColumnMapping));
			}
			#endregion
			// A copy is stored so that later changes to the caller's instance cannot change, or
			// create duplicates within, the collection. The returned value is the copy, not the
			// argument.
			IfxBulkCopyColumnMapping clonedMapping = bulkCopyColumnMapping.ShallowCopy();

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDData1(446890682u, 10u, 6u, 0, clonedMapping.ToString());
			}
			#endregion
			((IList)this).Add(clonedMapping);

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit(446890682u, 0, traceContext);
			}
			#endregion
			return clonedMapping;
		}

		/// <summary>
		/// Adds a IfxBulkCopyColumnMapping to the collection given specified source and destination ordinals.
		/// </summary>
		/// <param name="src">A source column ordinal within the IDataReader.</param>
		/// <param name="dest">A destination column ordinal.</param>
		/// <returns>The new IfxBulkCopyColumnMapping.</returns>
		public IfxBulkCopyColumnMapping Add(int src, int dest)
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry2(446890683u, 13u, 0, src, 13u, 0, dest);
			}
			#endregion

			// The constructor validates the arguments, so an invalid ordinal or a null name throws
			// before anything is added.
			IfxBulkCopyColumnMapping newMapping = new IfxBulkCopyColumnMapping(src, dest);

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDData1(446890683u, 10u, 6u, 0, newMapping.ToString());
			}
			#endregion

			((IList)this).Add(newMapping);
			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit(446890683u, 0, traceContext);
			}
			#endregion
			return newMapping;
		}

		/// <summary>
		/// Adds a IfxBulkCopyColumnMapping to the collection given a specified source column 
		/// name and destination column ordinal.
		/// </summary>
		/// <param name="src">A source column Name within the IDataReader.</param>
		/// <param name="dest">A destination column ordinal.</param>
		/// <returns>The new IfxBulkCopyColumnMapping.</returns>
		public IfxBulkCopyColumnMapping Add(string src, int dest)
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry2(446890684u, 6u, 0, src, 13u, 0, dest);
			}
			#endregion

			IfxBulkCopyColumnMapping newMapping = new IfxBulkCopyColumnMapping(src, dest);

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDData1(446890684u, 10u, 6u, 0, newMapping.ToString());
			}
			#endregion

			((IList)this).Add(newMapping);
			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit(446890684u, 0, traceContext);
			}
			#endregion
			return newMapping;
		}

		/// <summary>
		/// Adds a IfxBulkCopyColumnMapping to the collection given a specified source and destination column names.
		/// </summary>
		/// <param name="src">A source column Name within the IDataReader.</param>
		/// <param name="dest">A destination column name.</param>
		/// <returns>The new IfxBulkCopyColumnMapping.</returns>
		public IfxBulkCopyColumnMapping Add(string src, string dest)
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry2(446890685u, 6u, 0, src, 6u, 0, dest);
			}
			#endregion

			IfxBulkCopyColumnMapping newMapping = new IfxBulkCopyColumnMapping(src, dest);

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDData1(446890685u, 10u, 6u, 0, newMapping.ToString());
			}
			#endregion

			((IList)this).Add(newMapping);

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit(446890685u, 0, traceContext);
			}
			#endregion
			return newMapping;
		}

		/// <summary>
		/// Adds a ColumnMapping to the collection given a specified source ordinal 
		/// and destination column name.
		/// </summary>
		/// <param name="src">A source column ordinal within the IDataReader.</param>
		/// <param name="dest">A destination column Name.</param>
		/// <returns>The new IfxBulkCopyColumnMapping.</returns>
		public IfxBulkCopyColumnMapping Add(int src, string dest)
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry2(446890686u, 13u, 0, src, 6u, 0, dest);
			}
			#endregion

			IfxBulkCopyColumnMapping newMapping = new IfxBulkCopyColumnMapping(src, dest);

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDData1(446890686u, 10u, 6u, 0, newMapping.ToString());
			}
			#endregion

			((IList)this).Add(newMapping);
			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit(446890686u, 0, traceContext);
			}
			#endregion
			return newMapping;
		}
		/// <summary>
		/// Returns the ColumnMapping at the specified index.
		/// </summary>
		public IfxBulkCopyColumnMapping this[int index]
		{
			get
			{
				bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceContext = 0ul;

				#region INSTRUMENTATION_FLOW
				if (traceOn)
				{
					IfxTrace.PDEntry1(446890696u, 13u, 0, index);
				}
				#endregion
				IfxBulkCopyColumnMapping tempMapping = (IfxBulkCopyColumnMapping)List[index];
				#region INSTRUMENTATION_FLOW
				if (traceOn)
				{
					IfxTrace.PDExit1(446890696u, 0, traceContext, 6u, 0, tempMapping.ToString());
				}
				#endregion
				return tempMapping;

			}
			set
			{
				bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceContext = 0ul;

				#region INSTRUMENTATION_FLOW
				if (traceOn)
				{
					IfxTrace.PDEntry2(446890695u, 13u, 0, index, 6u, 0, value);
				}
				#endregion

				#region INPUT_VALIDATION
				if (null == value)
				{
					throw ADP.CollectionNullValue("value"
												 ,typeof(IfxBulkCopyColumnMappingCollection)
												 ,typeof(IfxBulkCopyColumnMapping));
				}
				#endregion
				// Assignment by index goes through CollectionBase.OnSet, not OnInsert, so this
				// path does not run the duplicate check in OnInsert.
				List[index] = value;

				#region INSTRUMENTATION_FLOW
				if (traceOn)
				{
					IfxTrace.PDExit(446890695u, 0, traceContext);
				}
				#endregion
			}
		}
		/// <summary>
		/// Determines whether the collection contains the specified ColumnMapping instance.
		/// </summary>
		/// <param name="inValue">Specified instance.</param>
		/// <returns>True if the collection contains the instance.</returns>
		public bool Contains(IfxBulkCopyColumnMapping inValue)
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry1(446891511u, 6u, 0, inValue);
			}
			#endregion

			// Contains uses the overridden Equals, so it reports any mapping that shares a source
			// or a destination, not only this exact instance.
			bool tempBool = (List.Contains(inValue));
			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit1(446891511u, 0, traceContext, 34u, 0, tempBool);
			}
			#endregion
			return tempBool;

		}
		/// <summary>
		/// Copies the IfxBulkCopyColumnMapping collection to an array.
		/// </summary>
		public void CopyTo(IfxBulkCopyColumnMapping[] array, int index)
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry2(446891512u, 6u, 0, array, 13u, 0, index);
			}
			#endregion
			InnerList.CopyTo(array, index);
			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit(446891512u, 0, traceContext);
			}
			#endregion
		}
        
		/// <summary>
		/// Returns the index of the specfied ColumnMapping.
		/// </summary>
		/// <param name="inValue">Specified instance.</param>
		/// <returns>Index of instance.</returns>
		public int IndexOf(IfxBulkCopyColumnMapping inValue)
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry1(446891513u, 6u, 0, inValue);
			}
			#endregion
			// Like Contains, this finds the first mapping that conflicts with inValue, which may
			// be a different instance.
			int tempIndexOf = (List.IndexOf(inValue));
			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit1(446891513u, 0, traceContext, 13u, 0, tempIndexOf);
			}
			#endregion
			return tempIndexOf;

		}

		/// <summary>
		/// Inserts a ColumnMapping at the specified index.
		/// </summary>
		/// <param name="index">The index to be inserted.</param>
		/// <param name="inValue">The bulkCopyColumnMapping to be inserted.</param>
		public void Insert(int index, IfxBulkCopyColumnMapping inValue)
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry2(446890697u, 13u, 0, index, 6u, 0, inValue);
			}
			#endregion

			#region INPUT_VALIDATION
			if (null == inValue)
			{
				throw ADP.CollectionNullValue("bulkCopyColumnMapping"
											 ,typeof(IfxBulkCopyColumnMappingCollection)
											 ,typeof(IfxBulkCopyColumnMapping));
			}
			#endregion
			// The instance is stored as given, not copied, unlike Add; OnInsert still rejects
			// duplicates.
			List.Insert(index, inValue);

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit(446890697u, 0, traceContext);
			}
			#endregion
		}

		/// <summary>
		/// Remove specified ColumnMapping from collection.
		/// </summary>
		/// <param name="inValue">The bulkCopyColumnMapping to be removed.</param>
		public void Remove(IfxBulkCopyColumnMapping inValue)
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry1(446890698u, 13u, 0, inValue);
			}
			#endregion
			// Removal matches via Equals, so it removes the first conflicting mapping, which need
			// not be this instance.
			List.Remove(inValue);

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit(446890698u, 0, traceContext);
			}
			#endregion
		}
		
		/// <summary>
		/// Removes all ColumnMappings from the collection.
		/// </summary>
		public void Clear()
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry(446890687u);
			}
			#endregion

			base.Clear();

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit(446890687u, 0, traceContext);
			}
			#endregion
		}

		/// <summary>
		/// Removes the ColumnMapping at the specified index.
		/// </summary>
		public void RemoveAt(int index)
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry1(446890699u, 13u, 0, index);
			}
			#endregion
			base.RemoveAt(index);

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit(446890699u, 0, traceContext);
			}
			#endregion
		}

		/// <summary>
		/// Returns a string describing this instance.
		/// </summary>
		/// <returns>Returns a string verbose list of the mapping instances in this collection.</returns>
		public override string ToString()
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry(446891514u);
			}
			#endregion

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("{ ");
			foreach(IfxBulkCopyColumnMapping m in this)
			{
				sb.AppendFormat("({0}), ", m.ToString());
			}

			// Only a non-empty list has a trailing ", "; removing just the comma leaves "{ (a),
			// (b) }".
			if(0 != Count)
			{
				sb.Remove(sb.Length - 2, 1);	// remove last ",";
			}
			sb.Append("}");
			string tempToString = sb.ToString();
			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit1(446891514u, 0, traceContext, 6u, 0, tempToString);
			}
			#endregion
			return tempToString;
		}

		/// <summary>
		/// Override CollectionBase..::.OnInsert to reject mappings whose source or destination is already mapped.
		/// </summary>
		protected override void OnInsert(Int32 index, Object inValue)
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry2(446891515u, 13u, 0, index, 6u, 0, inValue);
			}
			#endregion

			// Every Add and Insert path passes through here, so this is the single place where
			// duplicate sources and destinations are rejected. A non-mapping object added through
			// IList fails this cast.
			IfxBulkCopyColumnMapping mapping = (IfxBulkCopyColumnMapping)inValue;
			// A match leaves the conflicting field and value on the mapping, which the exception
			// then reports.
			if (List.Contains(mapping))
			{
				throw ADP.CollectionUniqueValue(typeof(IfxBulkCopyColumnMapping), mapping.MatchingProperty, mapping.MatchingValue);
			}
			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit(446891515u, 0, traceContext);
			}
			#endregion
		}
	}
}
