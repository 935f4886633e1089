/*
 * Declares part of TraceID: a public parameterless constructor that does nothing, plus
 * compile-time uint trace identifiers for InternalStruct6.Equals and the DB2Context and
 * DB2ContextInternal members. Each identifier is a component base added to a per-member constant
 * of the class. The sums are fixed when compiling and copied into every place that reads them.
 */
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using System.Runtime;
using System.Security.Cryptography;
using System.EnterpriseServices;
using System.Transactions;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Security.Principal;

namespace IBM.Data.DB2
{
	#region TraceID
	public partial class TraceID
	{
		/// <summary>
		/// Sets no state; the identifiers below are constants, so they are read through the type
		/// and never need an instance.
		/// </summary>
		public TraceID()
			{
			}

		/// <summary>
		/// Trace identifiers (ecfids) of InternalStruct6.Equals and the DB2Context members: the
		/// component base (DB2Trace.cNMP_API_ECFID for the public DB2Context members,
		/// DB2Trace.cNMP_FNC_ECFID for the others) plus the constant above that names the member.
		/// </summary>
		internal const uint TRC_INTERNALSTRUCT6_EQUALS_ENTRY = DB2Trace.cNMP_FNC_ECFID + SQLT_NMP_InternalStruct6_Equals;
		/// <summary>
		/// The values are constant expressions, so a sum past uint.MaxValue is a compile error
		/// rather than a silent wrap.
		/// </summary>
		internal const uint TRC_DB2CONTEXT_SETUPINTERNALCONTEXT = DB2Trace.cNMP_API_ECFID + SQLT_NMP_DB2Context_SetupInternalContext;
		internal const uint TRC_DB2CONTEXT_NEEDGCONEXIT = DB2Trace.cNMP_API_ECFID + SQLT_NMP_DB2Context_NeedGCOnExit;
		internal const uint TRC_DB2CONTEXT_FORCEGCONEXIT = DB2Trace.cNMP_API_ECFID + SQLT_NMP_DB2Context_ForceGCOnExit;
		internal const uint TRC_DB2CONTEXT_CLEARMANAGEDINTERNALCONTEXT = DB2Trace.cNMP_API_ECFID + SQLT_NMP_DB2Context_ClearManagedInternalContext;
		internal const uint TRC_DB2CONTEXT_CLEARNATIVEINTERNALCONTEXT = DB2Trace.cNMP_API_ECFID + SQLT_NMP_DB2Context_ClearNativeInternalContext;
		internal const uint TRC_DB2CONTEXT_DESTROYINTERNALCONTEXT = DB2Trace.cNMP_API_ECFID + SQLT_NMP_DB2Context_DestroyInternalContext;
		internal const uint TRC_DB2CONTEXT_GETCOMMAND = DB2Trace.cNMP_API_ECFID + SQLT_NMP_DB2Context_GetCommand;
		/// <summary>
		/// DB2ContextInternal identifiers use the same cNMP_FNC_ECFID base as the
		/// InternalStruct6.Equals entry, not the API base of the DB2Context group above.
		/// </summary>
		internal const uint TRC_DB2CONTEXTINTERNAL_CONSTRUCTOR = DB2Trace.cNMP_FNC_ECFID + SQLT_NMP_DB2ContextInternal;
		internal const uint TRC_DB2CONTEXTINTERNAL_GETCOMMAND = DB2Trace.cNMP_FNC_ECFID + SQLT_NMP_DB2ContextInternal_GetCommand;
		internal const uint TRC_DB2CONTEXTINTERNAL_CLOSE = DB2Trace.cNMP_FNC_ECFID + SQLT_NMP_DB2ContextInternal_Close;
		internal const uint TRC_DB2CONTEXTINTERNAL_CLEAR = DB2Trace.cNMP_FNC_ECFID + SQLT_NMP_DB2ContextInternal_Clear;
		internal const uint TRC_DB2CONTEXTINTERNAL_ADDRESULT = DB2Trace.cNMP_FNC_ECFID + SQLT_NMP_DB2ContextInternal_AddResult;
		internal const uint TRC_DB2CONTEXTINTERNAL_DELRESULT = DB2Trace.cNMP_FNC_ECFID + SQLT_NMP_DB2ContextInternal_DelResult;
	}
	#endregion 
}
