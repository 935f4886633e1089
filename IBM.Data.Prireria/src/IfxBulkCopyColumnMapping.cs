using System;
namespace IBM.Data.Prireria
{
	/// <summary>
	/// This encompasses the relationship between a column in the data source
	/// and a column in the destination.
	/// </summary>
	public sealed class IfxBulkCopyColumnMapping : MarshalByRefObject
	{
		/// <summary>
		/// A null name means no source name was given; StripQuotes keeps null as null.
		/// </summary>
		private string m_srcColName = null;
		/// <summary>
		/// -1 marks "no source ordinal"; the setters reject negative values, so -1 can only come
		/// from this initializer and is the sentinel ToString, SameSource and GetHashCode test for.
		/// </summary>
		private int m_srcOrdinal = -1;

		private string m_destColName = null;
		private int m_destOrdinal = -1;

		/// <summary>
		/// Set by SameSource or SameDestination when a duplicate is found, and read by the
		/// collection to build its uniqueness error message.
		/// </summary>
		private string m_matchingProperty = null;
		private string m_matchingValue = null;

		/// <summary>
		/// The Part enum tells which part(s) of the mapping is set, Name, Ordinal or None.
		/// </summary>
		internal enum Part : int
		{
			None,
			Name,
			Ordinal
		};
		/// <summary>
		/// Default constructor.
		/// </summary>
		public IfxBulkCopyColumnMapping()
		{
			// Tracing is skipped once the runtime has begun shutting down, so no trace calls are
			// made while the process is exiting.
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry(446890688u);
			}
			#endregion

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit(446890688u, 0, traceContext);
			}
			#endregion
		}

		/// <summary>
		/// Constructor for Ordinal-based mappings.
		/// </summary>
		/// <param name="source">Source Ordinal</param>
		/// <param name="destination">Destination Ordinal</param>
		public IfxBulkCopyColumnMapping(int source, int destination)
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry2(446890689u, 13u, 0, source, 13u, 0, destination);
			}
			#endregion

			#region INPUT_VALIDATION
			// Ordinals are validated here before assignment, so the constructor throws with the
			// caller's parameter name rather than the setter's "value".
			if (source < 0)
			{
				throw ADP.ArgumentOutOfRange("source");
			}
			if (destination < 0)
			{
				throw ADP.ArgumentOutOfRange("destination");
			}
			#endregion
			SourceOrdinal = source;
			DestinationOrdinal = destination;
			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit(446890689u, 0, traceContext);
			}
			#endregion
		}

		/// <summary>
		/// Constructor for Source (Ordinal) to Destination (Name) mappings.
		/// </summary>
		/// <param name="source">Source Ordinal</param>
		/// <param name="destination">Destination Name</param>
		public IfxBulkCopyColumnMapping(int source, string destination)
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry2(446890690u, 13u, 0, source, 6u, 0, destination);
			}
			#endregion

			#region INPUT_VALIDATION
			if (source < 0)
			{
				throw ADP.ArgumentOutOfRange("source");
			}
			// Null is rejected here because the setter would accept it and leave the mapping with
			// no destination at all.
			if (null == destination)
			{
				throw ADP.ArgumentNull("destination");
			}
			#endregion
			SourceOrdinal = source;
			DestinationColumn = destination;
			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit(446890690u, 0, traceContext);
			}
			#endregion
		}

		/// <summary>
		/// Constructor for Source (Name) to Destination (Name) mappings.
		/// </summary>
		/// <param name="source">Source Name</param>
		/// <param name="destination">Destination Name</param>
		public IfxBulkCopyColumnMapping(string source, string destination)
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry2(446890691u, 6u, 0, source, 6u, 0, destination);
			}
			#endregion

			#region INPUT_VALIDATION
			if (null == source)
			{
				throw ADP.ArgumentNull("source");
			}
			if (null == destination)
			{
				throw ADP.ArgumentNull("destination");
			}
			#endregion
			SourceColumn = source;
			DestinationColumn = destination;
			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit(446890691u, 0, traceContext);
			}
			#endregion
		}

		/// <summary>
		/// Constructor for Source (Name) to Destination (Ordinal) mappings.
		/// </summary>
		/// <param name="source">Source Name</param>
		/// <param name="destination">Destination Ordinal</param>
		public IfxBulkCopyColumnMapping(string source, int destination)
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry2(446890692u, 6u, 0, source, 13u, 0, destination);
			}
			#endregion

			#region INPUT_VALIDATION
			if (null == source)
			{
				throw ADP.ArgumentNull("source");
			}
			if (destination < 0)
			{
				throw ADP.ArgumentOutOfRange("destination");
			}
			#endregion
			SourceColumn = source;
			DestinationOrdinal = destination;
			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit(446890692u, 0, traceContext);
			}
			#endregion
		}

		/// <summary>
		/// A name wrapped in double quotes is kept exactly as written, without the quotes; any
		/// other name is upper-cased. For example "\"MyCol\"" gives MyCol and mycol gives MYCOL, so
		/// unquoted names match regardless of case. A one-character string that is just a quote is
		/// neither stripped nor rejected, and is upper-cased instead.
		/// </summary>
		internal string StripQuotes(string columnName)
		{
			if(null != columnName)
			{
				if(columnName.StartsWith("\"") && columnName.EndsWith("\""))
				{
					return columnName.Substring(1, columnName.Length - 2);
				}
				else
				{
					return columnName.ToUpper();
				}
			}
			return null;
		}

		/// <summary>
		/// Gets or sets the data source column name. Quotes are stripped from the name.
		/// </summary>
		public string SourceColumn
		{
			get 
			{
				bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceContext = 0ul;

				#region INSTRUMENTATION_FLOW
				if (traceOn)
				{
					IfxTrace.PDEntry(446891504u);
					IfxTrace.PDExit1(446891504u, 0, traceContext, 6u, 0, m_srcColName);
				}
				#endregion
				return m_srcColName;
			}

			set
			{
				bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceContext = 0ul;

				#region INSTRUMENTATION_FLOW
				if (traceOn)
				{
					IfxTrace.PDEntry1(446890700u, 6u, 0, value);
				}
				#endregion

				// The stored name is normalized, so the getter can return a different string from
				// the one that was set.
				m_srcColName = StripQuotes(value);
				
				#region INSTRUMENTATION_FLOW
				if (traceOn)
				{
					IfxTrace.PDExit(446890700u, 0, traceContext);
				}
				#endregion
			}
		}

		/// <summary>
		/// Gets or sets the data source column ordinal. Driver Specific
		/// </summary>
		public int SourceOrdinal
		{
			get 
			{
				bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceContext = 0ul;

				#region INSTRUMENTATION_FLOW
				if (traceOn)
				{
					IfxTrace.PDEntry(446891505u);
					IfxTrace.PDExit1(446891505u, 0, traceContext, 13u, 0, m_srcOrdinal);
				}
				#endregion
				return m_srcOrdinal;
			}
			
			set
			{
				bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceContext = 0ul;

				#region INSTRUMENTATION_FLOW
				if (traceOn)
				{
					IfxTrace.PDEntry1(446890701u, 13u, 0, value);
				}
				#endregion

				#region INPUT_VALIDATION
				// Negative ordinals are refused, which keeps -1 free to mean "not set".
				if (value < 0)
				{
					throw ADP.ArgumentOutOfRange("value");
				}
				#endregion
				m_srcOrdinal = value;

				#region INSTRUMENTATION_FLOW
				if (traceOn)
				{
					IfxTrace.PDExit(446890701u, 0, traceContext);
				}
				#endregion
			}
		}

		/// <summary>
		/// Gets or sets the data destination column name. Quotes are stripped from the name.
		/// </summary>
		public string DestinationColumn
		{
			get 
			{
				bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceContext = 0ul;

				#region INSTRUMENTATION_FLOW
				if (traceOn)
				{
					IfxTrace.PDEntry(446891506u);
					IfxTrace.PDExit1(446891506u, 0, traceContext, 6u, 0, m_destColName);
				}
				#endregion
				return m_destColName;
			}
			
			set
			{
				bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceContext = 0ul;

				#region INSTRUMENTATION_FLOW
				if (traceOn)
				{
					IfxTrace.PDEntry1(446890693u, 6u, 0, value);
				}
				#endregion

				m_destColName = StripQuotes(value);
				
				#region INSTRUMENTATION_FLOW
				if (traceOn)
				{
					IfxTrace.PDExit(446890693u, 0, traceContext);
				}
				#endregion
			}
		}
		
		/// <summary>
		/// Gets or sets the data destination column ordinal.
		/// </summary>
		public int DestinationOrdinal
		{
			get 
			{
				bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceContext = 0ul;

				#region INSTRUMENTATION_FLOW
				if (traceOn)
				{
					IfxTrace.PDEntry(446891507u);
					IfxTrace.PDExit1(446891507u, 0, traceContext, 13u, 0, m_destOrdinal);
				}
				#endregion
				return m_destOrdinal;
			}
			
			set
			{
				bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
				ulong traceContext = 0ul;

				#region INSTRUMENTATION_FLOW
				if (traceOn)
				{
					IfxTrace.PDEntry1(446890694u, 13u, 0, value);
				}
				#endregion

				#region INPUT_VALIDATION
				if (value < 0)
				{
					throw ADP.ArgumentOutOfRange("value");
				}
				#endregion
				m_destOrdinal = value;

				#region INSTRUMENTATION_FLOW
				if (traceOn)
				{
					IfxTrace.PDExit(446890694u, 0, traceContext);
				}
				#endregion
			}
		}

		/// <summary>
		/// Gets the field in the current mapping instance (Name or Ordinal) that matched its
		/// counterpart in another mapping instance and caused the addition to the Mappings collection to fail.
		/// </summary>
		internal string MatchingProperty
		{
			get{return m_matchingProperty;}
		}
    
		/// <summary>
		/// Gets the value in the current mapping instance (Name or Ordinal) that matched its
		/// counterpart in another mapping instance and caused the addition to the Mappings collection to fail.
		/// </summary>
		internal string MatchingValue
		{
			get{return m_matchingValue;}
		}
    
		/// <summary>
		/// Returns a string describing this instance.
		/// </summary>
		/// <returns>A string describing this instance.</returns>
		public override string ToString()
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry(446891508u);
			}
			#endregion

			System.Text.StringBuilder s = new System.Text.StringBuilder();
			s.Append("Source = ");
			// Both a name and an ordinal can be present if both setters were used; in that case
			// both are shown, e.g. "(COL1,2)".
			if(null != m_srcColName && m_srcOrdinal != -1)
			{
				s.Append(String.Format("({0},{1})", m_srcColName, m_srcOrdinal));
			}
			else if(-1 != m_srcOrdinal)
			{
				s.Append(m_srcOrdinal.ToString());
			}
			else if(null != m_srcColName)
			{
				s.Append(m_srcColName);
			}
			else
			{
				s.Append("null");
			}
			s.Append(", Destination = ");
			if(null != m_destColName && m_destOrdinal != -1)
			{
				s.Append(String.Format("({0},{1})", m_destColName, m_destOrdinal));
			}
			else if(-1 != m_destOrdinal)
			{
				s.Append(m_destOrdinal.ToString());
			}
			else if(null != m_destColName)
			{
				s.Append(m_destColName);
			}
			else
			{
				s.Append("null");
			}

			string tempString = s.ToString();

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit1(446891508u, 0, traceContext, 6u, 0, tempString);
			}
			#endregion

			return tempString;
		}

		/// <summary>
		/// Returns true when both mappings name the same source column or the same source ordinal.
		/// The name is checked first. On a match, it records the matching field and value on both
		/// instances so that either one can report the conflict.
		/// </summary>
		internal bool SameSource(IfxBulkCopyColumnMapping other)
		{
			bool result = false;

			// String.Compare is case-sensitive here; case differences among unquoted names are
			// already removed by StripQuotes.
			if(null != m_srcColName && 
					null != other.m_srcColName && 
						0 == String.Compare(m_srcColName, other.m_srcColName))
			{
				result = true;
				m_matchingProperty = "SourceColumn";
				m_matchingValue = m_srcColName;
				other.m_matchingProperty = m_matchingProperty;	// coordinated
				other.m_matchingValue = m_matchingValue;		// coordinated
			}

			if(false == result)
			{
				// An ordinal that is unset on either side (-1) never counts as a match, so a
				// name-only mapping and an ordinal-only mapping are never seen as duplicates.
				if(-1 != m_srcOrdinal && -1 != other.m_srcOrdinal && m_srcOrdinal == other.m_srcOrdinal)
				{
					result = true;
					m_matchingProperty = "SourceOrdinal";
					m_matchingValue = m_srcOrdinal.ToString();
					other.m_matchingProperty = m_matchingProperty;	// coordinated
					other.m_matchingValue = m_matchingValue;		// coordinated
				}
			}
			return result;
		}
		
		/// <summary>
		/// The destination counterpart of SameSource, with the same name-then-ordinal order and the
		/// same recording of the matched field on both instances.
		/// </summary>
		internal bool SameDestination(IfxBulkCopyColumnMapping other)
		{
			bool result = false;

			if(null != m_destColName && 
					null != other.m_destColName && 
						0 == String.Compare(m_destColName, other.m_destColName))
			{
				result = true;
				m_matchingProperty = "DestinationColumn";
				m_matchingValue = m_destColName;
				other.m_matchingProperty = m_matchingProperty;	// coordinated
				other.m_matchingValue = m_matchingValue;		// coordinated
			}

			if(false == result)
			{
				if(-1 != m_destOrdinal && -1 != other.m_destOrdinal && m_destOrdinal == other.m_destOrdinal)
				{
					result = true;
					m_matchingProperty = "DestinationOrdinal";
					m_matchingValue = m_destOrdinal.ToString();
					other.m_matchingProperty = m_matchingProperty;	// coordinated
					other.m_matchingValue = m_matchingValue;		// coordinated
				}
			}
			return result;
		}

		/// <summary>
		/// Compute a hash from the source ordinal followed by the source name, if present.
		/// </summary>
		/// <returns>Returns the hash value for the mapping instance.</returns>
		public override int GetHashCode()
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry(446891509u);
			}
			#endregion

			// The hash uses only the source ordinal and name, e.g. ordinal 3 with name COL gives
			// the hash of "3COL". Equals can also report true for mappings that share only a
			// destination, and those may still hash differently.
			string hashCode = m_srcOrdinal.ToString();
			if(null != m_srcColName)
			{
				hashCode += m_srcColName;
			}
			int hashCodeValue = hashCode.GetHashCode();

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit1(446891509u, 0, traceContext, 13u, 0, hashCodeValue);
			}
			#endregion

			return hashCodeValue;
		}

		/// <summary>
		/// Determines whether 2 ColumnMapping instances share a source or a destination.
		/// </summary>
		/// <param name="inValue">The object to compare with the current ColumnMapping.</param>
		/// <returns>True if the objects have the same source or the same destination.</returns>
		public override bool Equals(object inValue)
		{
			bool traceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
			ulong traceContext = 0ul;

			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDEntry1(446891510u, 6u, 0, inValue);
			}
			#endregion

			// Equality here means the two mappings conflict by sharing a source or a destination,
			// not that they are identical. As a side effect, it records MatchingProperty and
			// MatchingValue. A non-mapping argument fails the cast.
			bool result = (SameSource((IfxBulkCopyColumnMapping)inValue) || SameDestination((IfxBulkCopyColumnMapping)inValue));
			#region INSTRUMENTATION_FLOW
			if (traceOn)
			{
				IfxTrace.PDExit1(446891510u, 0, traceContext, 34u, 0, result);
			}
			#endregion
			return result;
		}

		/// <summary>
		/// Only the fields are copied; the strings are immutable, so the copy never changes when
		/// the original is edited later.
		/// </summary>
		internal IfxBulkCopyColumnMapping ShallowCopy()
		{
			return (IfxBulkCopyColumnMapping)MemberwiseClone();
		}
	}
}
