/*
 * Declarative attribute form of IfxPermission, which can be applied several times to assemblies,
 * types, constructors and methods but is not inherited. CreatePermission turns the attribute's
 * settings into an IfxPermission through that class's internal attribute constructor.
 */
using System;
using System.Security;
using System.Data.SqlTypes;
using System.Security.Permissions;
using System.Transactions;
using System.EnterpriseServices;
using System.Reflection;
using System.Data.Common;

namespace IBM.Data.Prireria
{
  [Serializable]
  [AttributeUsageAttribute(AttributeTargets.Assembly | AttributeTargets.Class       | AttributeTargets.Struct      | 
                           AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
  public sealed class IfxPermissionAttribute : DBDataPermissionAttribute
  {

    /// <include file='doc\IfxPermissionAttribute.uex' path='docs/ctor/doc/
    //member[@name="IfxPermissionAttribute"]/overloads/*'/>
    public IfxPermissionAttribute(SecurityAction action) : base(action)
    {
    }


    /// <include file='doc\IfxPermissionAttribute.uex' path='docs/CreatePermission/doc/
    //member[@name="CreatePermission"]/overloads/*'/>
    public override IPermission CreatePermission()
    {
      // The attribute itself is passed, so the DBDataPermissionAttribute properties set on it
      // become the permission's state.
      return new IfxPermission(this);
    }


  } // End IfxPermissionAttribute
} // End IBM.Data.Prireria namespace
