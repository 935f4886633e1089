/*
 * Code access permission for the provider, built on DBDataPermission, which stores the allowed
 * connection strings and restrictions and does the permission set algebra. Each override calls the
 * base member between an entry trace and an exit trace, and tracing is skipped once runtime
 * shutdown has begun. Add rewrites both strings through IfxConnectionStringBuilder before storing
 * them, while AddWithSkipSynonymProcessing stores them as given. Connection strings reach the
 * trace only after RemoveConnectionStringPassword.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Security;
using System.Security.Permissions;
using System.Transactions;
using System.EnterpriseServices;
using System.Data.Common;

namespace IBM.Data.Prireria
{
	[Serializable]
	public sealed class IfxPermission : DBDataPermission
	{
		/******************************************************************** 
		 *                METHODS: CONSTRUCTORS
		 ********************************************************************/

		/// <include file='doc\IfxPermission.uex' path='docs/ctor1/doc/
		//member[@name="IfxPermission1"]/overloads/*'/>
		internal IfxPermission() : base(PermissionState.None)
		{
			// Starts from PermissionState.None, so nothing is granted until Add is called; the
			// body only traces.
			bool isTraceOn    = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				IfxTrace.PDEntry(
					446825612u
					);
			}

			if (isTraceOn)
			{
				IfxTrace.PDExit(
					446825612u, 
					0, 
					traceSeqNum
					);
			}
		}


		/// <include file='doc\IfxPermission.uex' path='docs/ctor2/doc/
		//member[@name="IfxPermission2"]/overloads/*'/>
		public IfxPermission(PermissionState state) : base(state)
		{
			// The state goes straight to the base: Unrestricted grants every connection string,
			// and None grants none until entries are added.
			bool isTraceOn    = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				IfxTrace.PDEntry1(
					446891149u, 
					6u, 
					0, 
					state.ToString()
					);
			}


			if (isTraceOn)
			{
				IfxTrace.PDExit(
					446891149u, 
					0, 
					traceSeqNum
					);
			}
		}


		/// <include file='doc\IfxPermission.uex' path='docs/clonector/doc/
		//member[@name="IfxPermission2"]/overloads/*'/>
		private IfxPermission (IfxPermission permission) : base (permission)
		{
			// Used by Copy; the base constructor copies the other permission's state.
			bool isTraceOn    = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				IfxTrace.PDEntry1(
					446825614u, 
					6u, 
					0, 
					permission.ToString()
					);
			}


			if (isTraceOn)
			{
				IfxTrace.PDExit(
					446825614u, 
					0, 
					traceSeqNum
					);
			}
		}


		/// <include file='doc\IfxPermission.uex' path='docs/ctor3/doc/
		//member[@name="IfxPermission3"]/overloads/*'/>
		internal IfxPermission (
			IfxPermissionAttribute permissionAttribute
			) : base (permissionAttribute)
		{
			// Used by IfxPermissionAttribute.CreatePermission; the base constructor reads the
			// attribute's settings.
			bool isTraceOn    = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				IfxTrace.PDEntry1(
					446825615u, 
					6u, 
					0, 
					permissionAttribute
					);
			}

			if (isTraceOn)
			{
				IfxTrace.PDExit(
					446825615u, 
					0, 
					traceSeqNum
					);
			}
		}

		/******************************************************************** 
		 *                METHODS: base overrides
		 ********************************************************************/


		/// <include file='doc\IfxPermission.uex' path='docs/add/doc/
		//member[@name="Add"]/overloads/*'/>
		public override void Add(string connectionString, string restrictions, KeyRestrictionBehavior behavior)
		{
      
			// Display copies are kept separate so that only password-stripped text is traced,
			// while the real strings go to the builder.
			string connectionStringDisplay = null;
      string restrictionsDisplay = null;

			bool isTraceOn    = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			// Checks IfxTrace directly rather than isTraceOn, so the stripped copies are built
			// whenever tracing is on, even during shutdown when no entry trace is written.
			if (IfxTrace.IsTraceOn())
			{      
				connectionStringDisplay = IfxConnection.RemoveConnectionStringPassword (
                                       connectionString,
                                       false);
				restrictionsDisplay = IfxConnection.RemoveConnectionStringPassword (
                                      restrictions,
                                      false);  
			}

			if (isTraceOn)
			{      
				IfxTrace.PDEntry3(
					446891152u, 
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
      
			// Both strings are parsed and re-emitted by the builder, so base.Add stores the
			// builder's ConnectionString form rather than the caller's text.
			IfxConnectionStringBuilder  connBuilder = new IfxConnectionStringBuilder(connectionString);
			IfxConnectionStringBuilder  restBuilder = new IfxConnectionStringBuilder(restrictions);

			// Traces the rebuilt forms, stripped of passwords, after the given forms were traced
			// on entry.
			if (IfxTrace.IsTraceOn())
			{
				connectionStringDisplay = IfxConnection.RemoveConnectionStringPassword(connBuilder.ConnectionString, false);
				restrictionsDisplay = IfxConnection.RemoveConnectionStringPassword(restBuilder.ConnectionString, false);

				if (isTraceOn)
				{
					IfxTrace.PDData2(
						446891152u, 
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

			base.Add(connBuilder.ConnectionString, restBuilder.ConnectionString, behavior);


			if (isTraceOn)
			{
				IfxTrace.PDExit(
					446891152u, 
					0, 
					traceSeqNum
					);
			}
		}

		/// <include file='doc\IfxPermission.uex' path='docs/add/doc/
		//member[@name="Add"]/overloads/*'/>
		internal void AddWithSkipSynonymProcessing(string connectionString, string restrictions, KeyRestrictionBehavior behavior)
		{
      
			// Same contract as Add, but the strings reach base.Add without the
			// IfxConnectionStringBuilder round trip, so they are stored exactly as passed.
			string connectionStringDisplay = null;
			string restrictionsDisplay = null;

			bool isTraceOn    = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (IfxTrace.IsTraceOn())
			{      
				connectionStringDisplay = IfxConnection.RemoveConnectionStringPassword (
					                        connectionString,
					                        false);
				restrictionsDisplay = IfxConnection.RemoveConnectionStringPassword (
					                        restrictions,
					                        false);  
			}

			if (isTraceOn)
			{      
				IfxTrace.PDEntry3(
					446825886u, 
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

			base.Add(connectionString, restrictions, behavior);


			if (isTraceOn)
			{
				IfxTrace.PDExit(
					446825886u, 
					0, 
					traceSeqNum
					);
			}
		}


		/// <include file='doc\IfxPermission.uex' path='docs/Copy/doc/
		//member[@name="Copy"]/overloads/*'/>
		public override System.Security.IPermission Copy()
		{
			bool isTraceOn    = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				IfxTrace.PDEntry(
					446891153u
					);
			}

			// The private copy constructor lets the base copy the stored entries into the new
			// instance.
			System.Security.IPermission  ipRetVal = new IfxPermission (this);

			if (isTraceOn)
			{
				IfxTrace.PDExit(
					446891153u, 
					0, 
					traceSeqNum
					);
			}
			return ipRetVal;
		}


		/// <include file='doc\IfxPermission.uex' path='docs/union/doc/
		//member[@name="Union"]/overloads/*'/>
		public override System.Security.IPermission Union(System.Security.IPermission target)
		{
			bool isTraceOn    = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				IfxTrace.PDEntry(
					446891154u
					);
			}

			// The union is computed entirely by the base class; this override only adds tracing.
			System.Security.IPermission  ipRetVal = base.Union(target);

			if (isTraceOn)
			{
				IfxTrace.PDExit(
					446891154u, 
					0, 
					traceSeqNum
					);
			}
			return ipRetVal;
		}


		/// <include file='doc\IfxPermission.uex' path='docs/ToXml/doc/
		//member[@name="ToXml"]/overloads/*'/>
		public override System.Security.SecurityElement ToXml()
		{
			bool isTraceOn    = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				IfxTrace.PDEntry(
					446891155u
					);
			}

			// The base class produces the XML; FromXml below reads the same form back.
			System.Security.SecurityElement  seRetVal = base.ToXml();

			if (isTraceOn)
			{
				IfxTrace.PDExit(
					446891155u, 
					0, 
					traceSeqNum
					);
			}
			return seRetVal;
		}


		/// <include file='doc\IfxPermission.uex' path='docs/IsSubsetOf/doc/
		//member[@name="IsSubsetOf"]/overloads/*'/>
		public override bool IsSubsetOf(System.Security.IPermission target)
		{
			bool isTraceOn    = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				IfxTrace.PDEntry(
					446891156u
					);
			}

			// The result is traced as a boolean before it is returned.
			bool bRetVal = base.IsSubsetOf(target);

			if (isTraceOn)
			{
				IfxTrace.PDExit1(
					446891156u, 
					0, 
					traceSeqNum, 
					34u,
					0,
					bRetVal
					);
			}

			return bRetVal;
		}


		/// <include file='doc\IfxPermission.uex' path='docs/intersect/doc/
		//member[@name="intersect"]/overloads/*'/>
		public override System.Security.IPermission Intersect(System.Security.IPermission target)
		{
			bool isTraceOn    = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				IfxTrace.PDEntry(
					446891157u
					);
			}

			// The intersection is left to the base, and its result is returned unchanged.
			System.Security.IPermission  ipRetVal = base.Intersect (target);

			if (isTraceOn)
			{
				IfxTrace.PDExit(
					446891157u, 
					0, 
					traceSeqNum
					);
			}
			return ipRetVal;
		}

		/// <include file='doc\IfxPermission.uex' path='docs/FromXml/doc/
		//member[@name="FromXml"]/overloads/*'/>
		public override void FromXml(SecurityElement securityElement)
		{
			bool isTraceOn    = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{      
				IfxTrace.PDEntry(
					446891158u
					);
			}

			// Restores the state written by ToXml through the base implementation.
			base.FromXml(securityElement);

			if (isTraceOn)
			{
				IfxTrace.PDExit(
					446891158u, 
					0, 
					traceSeqNum
					);
			}
		}


		} // End IfxPermission
	} // End IBM.Data.Prireria namespace
