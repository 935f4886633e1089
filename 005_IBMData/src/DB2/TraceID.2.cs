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
		/// Parameterless and empty; this part of the partial class gives instances no state of
		/// their own.
		/// </summary>
		public TraceID()
			{
			}
	}
	#endregion 
}
