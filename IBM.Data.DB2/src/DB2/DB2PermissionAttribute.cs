/*
 * Declarative security attribute for DB2 data access: when the security system needs the
 * permission, CreatePermission builds a DB2Permission from this attribute.
 */
using System;
using System.Security;
using System.Data.SqlTypes;
using System.Security.Permissions;
using System.Transactions;
using System.EnterpriseServices;
using System.Reflection;
using System.Data.Common;

namespace IBM.Data.DB2
{
  /// <summary>
  /// AllowMultiple lets several of these attributes, each with its own action, go on one target;
  /// Inherited = false keeps them off derived classes and overrides.
  /// </summary>
  [Serializable]
  [AttributeUsageAttribute(AttributeTargets.Assembly | AttributeTargets.Class       | AttributeTargets.Struct      | 
                           AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
  public sealed class DB2PermissionAttribute : DBDataPermissionAttribute
  {

    /// <include file='doc\DB2PermissionAttribute.uex' path='docs/ctor/doc/
    //member[@name="DB2PermissionAttribute"]/overloads/*'/>
    public DB2PermissionAttribute(SecurityAction action) : base(action)
    {
    }


    /// <include file='doc\DB2PermissionAttribute.uex' path='docs/CreatePermission/doc/
    //member[@name="CreatePermission"]/overloads/*'/>
    public override IPermission CreatePermission()
    {
      // The permission gets this attribute instance, so it can see the settings held in the
      // DBDataPermissionAttribute base.
      return new DB2Permission(this);
    }


  } // End DB2PermissionAttribute
} // End IBM.Data.DB2 namespace
