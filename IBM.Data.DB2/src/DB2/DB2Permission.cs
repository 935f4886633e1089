/*
 * Code-access permission for DB2 connections, built on DBDataPermission. Each member passes its
 * work to the base class and wraps the call in trace entry and exit calls. None of the
 * constructors add state of their own. Add first reparses both the connection string and the
 * restrictions through DB2ConnectionStringBuilder, so the base class stores the builder's form.
 * AddWithSkipSynonymProcessing stores the caller's strings as given. Passwords are stripped from
 * both strings before they reach any trace record.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Security;
using System.Security.Permissions;
using System.Transactions;
using System.EnterpriseServices;
using System.Data.Common;

namespace IBM.Data.DB2
{
	/// <summary>
	/// Serializable, as the permission object may be serialized along with its base-class state.
	/// </summary>
	[Serializable]
	public sealed class DB2Permission : DBDataPermission
	{
		/******************************************************************** 
		 *                METHODS: CONSTRUCTORS
		 ********************************************************************/

		/// <include file='doc\DB2Permission.uex' path='docs/ctor1/doc/
		//member[@name="DB2Permission1"]/overloads/*'/>
		internal DB2Permission() : base(PermissionState.None)
		{
			// PermissionState.None makes this permission grant nothing until entries are added;
			// the body only traces.
			bool isTraceOn    = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				DB2Trace.PDEntry(
					446825614u
					);
			}

			if (isTraceOn)
			{
				DB2Trace.PDExit(
					446825614u, 
					0, 
					traceSeqNum
					);
			}
		}


		/// <include file='doc\DB2Permission.uex' path='docs/ctor2/doc/
		//member[@name="DB2Permission2"]/overloads/*'/>
		public DB2Permission(PermissionState state) : base(state)
		{
			// The given state, such as Unrestricted or None, is passed unchanged to the base; only
			// its string form is traced.
			bool isTraceOn    = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				DB2Trace.PDEntry1(
					446891151u, 
					6u, 
					0, 
					state.ToString()
					);
			}


			if (isTraceOn)
			{
				DB2Trace.PDExit(
					446891151u, 
					0, 
					traceSeqNum
					);
			}
		}


		/// <include file='doc\DB2Permission.uex' path='docs/clonector/doc/
		//member[@name="DB2Permission2"]/overloads/*'/>
		private DB2Permission (DB2Permission permission) : base (permission)
		{
			// Copy constructor reached only through Copy; the base constructor carries over the
			// source permission's entries and settings.
			bool isTraceOn    = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				DB2Trace.PDEntry1(
					446825616u, 
					6u, 
					0, 
					permission.ToString()
					);
			}


			if (isTraceOn)
			{
				DB2Trace.PDExit(
					446825616u, 
					0, 
					traceSeqNum
					);
			}
		}


		/// <include file='doc\DB2Permission.uex' path='docs/ctor3/doc/
		//member[@name="DB2Permission3"]/overloads/*'/>
		internal DB2Permission (
			DB2PermissionAttribute permissionAttribute
			) : base (permissionAttribute)
		{
			// Builds the permission from the matching attribute's declared values through the base
			// constructor.
			bool isTraceOn    = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				DB2Trace.PDEntry1(
					446825617u, 
					6u, 
					0, 
					permissionAttribute
					);
			}

			if (isTraceOn)
			{
				DB2Trace.PDExit(
					446825617u, 
					0, 
					traceSeqNum
					);
			}
		}

		/******************************************************************** 
		 *                METHODS: base overrides
		 ********************************************************************/


		/// <include file='doc\DB2Permission.uex' path='docs/add/doc/
		//member[@name="Add"]/overloads/*'/>
		public override void Add(string connectionString, string restrictions, KeyRestrictionBehavior behavior)
		{
      
			string connectionStringDisplay = null;
      string restrictionsDisplay = null;

			bool isTraceOn    = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			// Password-free copies are built whenever tracing is on, even though only the
			// shutdown-aware flag gates the trace call that uses them. This keeps raw passwords
			// out of trace records.
			if (DB2Trace.IsTraceOn())
			{      
				connectionStringDisplay = DB2Connection.RemoveConnectionStringPassword (
                                       connectionString,
                                       false);
				restrictionsDisplay = DB2Connection.RemoveConnectionStringPassword (
                                      restrictions,
                                      false);  
			}

			if (isTraceOn)
			{      
				DB2Trace.PDEntry3(
					446891154u, 
					6u, 
					0,
					connectionStringDisplay, 
					6u, 
					0, 
					restrictionsDisplay, 
					6u, 
					0, 
					behavior
					);
			}
      
			// Round-tripping through the builder means the base class compares keys in the
			// builder's form rather than the caller's spelling.
			DB2ConnectionStringBuilder  connBuilder = new DB2ConnectionStringBuilder(connectionString);
			DB2ConnectionStringBuilder  restBuilder = new DB2ConnectionStringBuilder(restrictions);

			// A second trace record shows the reparsed strings, again with passwords removed, so
			// both forms can be compared in the log.
			if (DB2Trace.IsTraceOn())
			{
				connectionStringDisplay = DB2Connection.RemoveConnectionStringPassword(connBuilder.ConnectionString, false);
				restrictionsDisplay = DB2Connection.RemoveConnectionStringPassword(restBuilder.ConnectionString, false);

				if (isTraceOn)
				{
					DB2Trace.PDData2(
						446891154u, 
						10u, 
						6u, 
						0, 
						connectionStringDisplay, 
						6u, 
						0, 
						restrictionsDisplay
						);
				}
			}

			// The builder output, not the caller's text, is what the permission stores and later
			// matches against.
			base.Add(connBuilder.ConnectionString, restBuilder.ConnectionString, behavior);


			if (isTraceOn)
			{
				DB2Trace.PDExit(
					446891154u, 
					0, 
					traceSeqNum
					);
			}
		}

		/// <include file='doc\DB2Permission.uex' path='docs/add/doc/
		//member[@name="Add"]/overloads/*'/>
		internal void AddWithSkipSynonymProcessing(string connectionString, string restrictions, KeyRestrictionBehavior behavior)
		{
      
			string connectionStringDisplay = null;
			string restrictionsDisplay = null;

			bool isTraceOn    = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (DB2Trace.IsTraceOn())
			{      
				connectionStringDisplay = DB2Connection.RemoveConnectionStringPassword (
					                        connectionString,
					                        false);
				restrictionsDisplay = DB2Connection.RemoveConnectionStringPassword (
					                        restrictions,
					                        false);  
			}

			if (isTraceOn)
			{      
				DB2Trace.PDEntry3(
					446825888u, 
					6u, 
					0,
					connectionStringDisplay, 
					6u, 
					0, 
					restrictionsDisplay, 
					6u, 
					0, 
					behavior
					);
			}

			// Unlike Add, the strings skip the builder round trip, so callers must supply them in
			// the form the base class should store.
			base.Add(connectionString, restrictions, behavior);


			if (isTraceOn)
			{
				DB2Trace.PDExit(
					446825888u, 
					0, 
					traceSeqNum
					);
			}
		}


		/// <include file='doc\DB2Permission.uex' path='docs/Copy/doc/
		//member[@name="Copy"]/overloads/*'/>
		public override System.Security.IPermission Copy()
		{
			bool isTraceOn    = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				DB2Trace.PDEntry(
					446891155u
					);
			}

			// Built through the private copy constructor, so the result has the same entries but
			// is a separate instance.
			System.Security.IPermission  ipRetVal = new DB2Permission (this);

			if (isTraceOn)
			{
				DB2Trace.PDExit(
					446891155u, 
					0, 
					traceSeqNum
					);
			}
			return ipRetVal;
		}


		/// <include file='doc\DB2Permission.uex' path='docs/union/doc/
		//member[@name="Union"]/overloads/*'/>
		public override System.Security.IPermission Union(System.Security.IPermission target)
		{
			bool isTraceOn    = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				DB2Trace.PDEntry(
					446891156u
					);
			}

			// The base class computes the union; the override only adds tracing.
			System.Security.IPermission  ipRetVal = base.Union(target);

			if (isTraceOn)
			{
				DB2Trace.PDExit(
					446891156u, 
					0, 
					traceSeqNum
					);
			}
			return ipRetVal;
		}


		/// <include file='doc\DB2Permission.uex' path='docs/ToXml/doc/
		//member[@name="ToXml"]/overloads/*'/>
		public override System.Security.SecurityElement ToXml()
		{
			bool isTraceOn    = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				DB2Trace.PDEntry(
					446891157u
					);
			}

			// Serialization to XML is left entirely to the base class.
			System.Security.SecurityElement  seRetVal = base.ToXml();

			if (isTraceOn)
			{
				DB2Trace.PDExit(
					446891157u, 
					0, 
					traceSeqNum
					);
			}
			return seRetVal;
		}


		/// <include file='doc\DB2Permission.uex' path='docs/IsSubsetOf/doc/
		//member[@name="IsSubsetOf"]/overloads/*'/>
		public override bool IsSubsetOf(System.Security.IPermission target)
		{
			bool isTraceOn    = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				DB2Trace.PDEntry(
					446891158u
					);
			}

			// The base decides the subset test, and the boolean result is logged on exit.
			bool bRetVal = base.IsSubsetOf(target);

			if (isTraceOn)
			{
				DB2Trace.PDExit1(
					446891158u, 
					0, 
					traceSeqNum, 
					34u,
					0,
					bRetVal
					);
			}

			return bRetVal;
		}


		/// <include file='doc\DB2Permission.uex' path='docs/intersect/doc/
		//member[@name="intersect"]/overloads/*'/>
		public override System.Security.IPermission Intersect(System.Security.IPermission target)
		{
			bool isTraceOn    = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				DB2Trace.PDEntry(
					446891159u
					);
			}

			// The intersection is computed by the base; tracing logs no details of the target or
			// the result.
			System.Security.IPermission  ipRetVal = base.Intersect (target);

			if (isTraceOn)
			{
				DB2Trace.PDExit(
					446891159u, 
					0, 
					traceSeqNum
					);
			}
			return ipRetVal;
		}

		/// <include file='doc\DB2Permission.uex' path='docs/FromXml/doc/
		//member[@name="FromXml"]/overloads/*'/>
		public override void FromXml(SecurityElement securityElement)
		{
			bool isTraceOn    = (!Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				DB2Trace.PDEntry(
					446891160u
					);
			}

			// Restores state from XML through the base class, which is the reverse of ToXml.
			base.FromXml(securityElement);

			if (isTraceOn)
			{
				DB2Trace.PDExit(
					446891160u, 
					0, 
					traceSeqNum
					);
			}
		}


		} // End DB2Permission
	} // End IBM.Data.DB2 namespace
