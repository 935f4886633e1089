/*
 * Provides the DB2 provider factory as a single shared instance. It hands out new DB2 connection,
 * command, adapter, command builder, connection string builder, parameter and permission objects,
 * plus the shared data source enumerator. Each call is wrapped in trace entry and exit calls that
 * run only when the process is not shutting down and tracing is on. As an IServiceProvider it
 * answers one request: asked for the framework's DbProviderServices type, it loads the Entity
 * Framework provider type by name, caches its static field through reflection and returns that
 * field's value. It returns null when either type cannot be loaded.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Security;
using System.Security.Permissions;

using System.Transactions;

namespace IBM.Data.DB2
{
   /// <summary>
   /// DB2 implementation of the <see cref="System.Data.Common.DbProviderFactory"/> class.
   /// </summary>
   public sealed class DB2Factory : DbProviderFactory, IServiceProvider
   {
      /// <summary>
      /// Each method passes its own ID to both PDEntry and PDExit, so a trace entry and its exit
      /// share the same ID.
      /// </summary>
      private const uint CreateConnectionTraceId = 446890558u;
      private const uint CreateCommandTraceId = 446890559u;
      private const uint CreateDataAdapterTraceId = 446890560u;
      private const uint CreateCommandBuilderTraceId = 446890561u;
      private const uint CreateConnectionStringBuilderTraceId = 446890562u;
      private const uint CreateParameterTraceId = 446890563u;
      private const uint CreateDataSourceEnumeratorTraceId = 446890564u;
      private const uint CreatePermissionTraceId = 446890565u;
      private const uint CanCreateDataSourceEnumeratorTraceId = 446890566u;

      /// <summary>
      /// Specifies the <see cref="Type.GetType(System.String)"/> for the System.Data.Common.DbProviderServices
      /// class that is defined in the .Net Framework 4.0
      /// </summary>
      private const string DbProviderServices_TypeName = "System.Data.Common.DbProviderServices, System.Data.Entity, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";

      /// <summary>
      /// Specifies the <see cref="Type.GetType(System.String)"/> for the DB2ProviderServices
      /// class of the Entity Framework provider
      /// </summary>
      private const string DB2ProviderServices_TypeName = "IBM.Data.DB2.Entity.DB2ProviderServices, IBM.Data.DB2.Entity, Version=9.7.4.4, Culture=neutral, PublicKeyToken=7c307b91aa13d208";

      /// <summary>
      /// Made once in the private constructor, so the single Instance owns the only pool this
      /// factory creates.
      /// </summary>
      private DB2ConnPool _connPool = null;

      private DB2Factory()
      {
         if (_connPool == null)
         {
             _connPool = new DB2ConnPool();
         }
      }

      /// <summary>
      /// Singleton instance of the factory.
      /// </summary>
      public static readonly DB2Factory Instance = new DB2Factory();

      /// <summary>
      /// Resolved once during static initialization; with throwOnError false a missing assembly
      /// leaves this null instead of throwing.
      /// </summary>
      private static Type DbProviderServices_Type = Type.GetType(DbProviderServices_TypeName, false);

      /// <summary>
      /// Stays null until the provider type and its field are found, so failed lookups are retried
      /// on every later call.
      /// </summary>
      private static System.Reflection.FieldInfo DB2ProviderServices_Instance_FieldInfo = null;

       //
       // IServiceProvider methods
       //

       object IServiceProvider.GetService(Type serviceType)
       {
           // Any other requested type falls through and yields null, the usual IServiceProvider
           // answer for an unsupported service.
           object service = null;

           // For Entity SQL
           if (serviceType == DbProviderServices_Type)
           {
               // Exact Type equality is used, so only the DbProviderServices type resolved above
               // matches, not a subclass.
               service = DB2ProviderServices_Instance();
           }

           return service;
       }

       /// <summary>
       /// use reflection to create instance of DB2ProviderServices
       /// </summary>
       private static object DB2ProviderServices_Instance()
       {
           // The name lookup and field binding run only while nothing is cached; after the first
           // success later calls just read the field value.
           if (null == DB2ProviderServices_Instance_FieldInfo)
           {
              // use reflection to get Type object ref from string
              Type DB2ProviderServices_Type = Type.GetType(DB2ProviderServices_TypeName, false);

              // If the Entity Framework assembly cannot be loaded, the FieldInfo stays null and
              // the value read below returns null.
              if (null != DB2ProviderServices_Type)
              {
                 // use reflection to bind to the Instance field
                 DB2ProviderServices_Instance_FieldInfo = DB2ProviderServices_Type.GetField("Instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
              }
           }
         
           // The read goes through a separate method that carries the reflection permission
           // assert, so the assert covers only this field read.
           object instance = DB2ProviderServices_Instance_GetValue();
           return instance;
       } // DB2ProviderServices_Instance()

       /// <summary>
       /// use reflection to get the value
       /// </summary>
       [SecuritySafeCritical]
       [ReflectionPermission(SecurityAction.Assert, MemberAccess = true)]
       private static object DB2ProviderServices_Instance_GetValue()
       {
           object v = null;
           // When no field was bound, null is returned, and GetService passes that null back to
           // the caller.
           if (null != DB2ProviderServices_Instance_FieldInfo)
           {
               // A null target reads the field as static.
               v = DB2ProviderServices_Instance_FieldInfo.GetValue(null);
           }
           return v;
       } // DB2ProviderServices_Instance_GetValue()

      /// <summary>
      /// Return a boolean value
      /// </summary>
      public override bool CanCreateDataSourceEnumerator
      {
        get
        {
         // The shutdown check comes first, so IsTraceOn is not consulted once the process has
         // begun shutting down. apiID stays 0 and is only handed to PDExit.
         bool tracingEnabled = (false == Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
         ulong apiID = 0;

         if (tracingEnabled)
         {
           DB2Trace.PDEntry(CanCreateDataSourceEnumeratorTraceId);
         }

         if (tracingEnabled)
         {
           DB2Trace.PDExit(CanCreateDataSourceEnumeratorTraceId, 0, apiID);
         }

         // The result is a constant true, so callers may always call CreateDataSourceEnumerator.
         return true;
        }
      }

      /// <summary>
      /// Returns a strongly typed DbConnection instance.
      /// </summary>
      /// <returns></returns>
      public override DbConnection CreateConnection()
      {
         bool tracingEnabled = (false == Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
         ulong apiID = 0;

         if (tracingEnabled)
         {
            DB2Trace.PDEntry(CreateConnectionTraceId);
         }

         // A new unopened connection is returned on each call. Callers set its connection string
         // themselves.
         DbConnection db = new DB2Connection();

         if (tracingEnabled)
         {
            DB2Trace.PDExit(CreateConnectionTraceId, 0, apiID);
         }

         return db;
      }

      /// <summary>
      /// Returns a strongly typed DbCommand instance.
      /// </summary>
      /// <returns></returns>
      public override DbCommand CreateCommand()
      {
         bool tracingEnabled = (false == Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
         ulong apiID = 0;

         if (tracingEnabled)
         {
            DB2Trace.PDEntry(CreateCommandTraceId);
         }

         // A new command with no connection or text is returned; each call gives a distinct
         // object.
         DbCommand cmd = new DB2Command();

         if (tracingEnabled)
         {
            DB2Trace.PDExit(CreateCommandTraceId, 0, apiID);
         }

         return cmd;
      }

      /// <summary>
      /// Returns a strongly typed DbDataAdapter instance.
      /// </summary>
      /// <returns></returns>
      public override DbDataAdapter CreateDataAdapter() 
      {
         bool tracingEnabled = (false == Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
         ulong apiID = 0;

         if (tracingEnabled)
         {
           DB2Trace.PDEntry(CreateDataAdapterTraceId);
         }

         // A new adapter with none of its commands set is returned on each call.
         DbDataAdapter adapter = new DB2DataAdapter();

         if (tracingEnabled)
         {
           DB2Trace.PDExit(CreateDataAdapterTraceId, 0, apiID);
         }

         return adapter;
      }

      /// <summary>
      /// Returns a strongly typed command builder instance.
      /// </summary>
      /// <returns></returns>
      public override DbCommandBuilder CreateCommandBuilder() 
      {
         bool tracingEnabled = (false == Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
         ulong apiID = 0;

         if (tracingEnabled)
         {
           DB2Trace.PDEntry(CreateCommandBuilderTraceId);
         }

         // A new builder is returned, and the caller must attach a data adapter before it can
         // generate commands.
         DbCommandBuilder builder = new DB2CommandBuilder();

         if (tracingEnabled)
         {
           DB2Trace.PDExit(CreateCommandBuilderTraceId, 0, apiID);
         }

         return builder;
      }

      /// <summary>
      /// Returns a strongly typed connection string builder instance.
      /// </summary>
      /// <returns></returns>
      public override DbConnectionStringBuilder CreateConnectionStringBuilder() 
      {
         bool tracingEnabled = (false == Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
         ulong apiID = 0;

         if (tracingEnabled)
         {
           DB2Trace.PDEntry(CreateConnectionStringBuilderTraceId);
         }

         // A new, empty DB2 connection string builder is returned on each call.
         DbConnectionStringBuilder cnnString = new DB2ConnectionStringBuilder();

         if (tracingEnabled)
         {
           DB2Trace.PDExit(CreateConnectionStringBuilderTraceId, 0, apiID);
         }

         return cnnString;
      }

      /// <summary>
      /// Returns a strongly typed parameter instance.
      /// </summary>
      /// <returns></returns>
      public override DbParameter CreateParameter() 
      {
         bool tracingEnabled = (false == Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
         ulong apiID = 0;

         if (tracingEnabled)
         {
            DB2Trace.PDEntry(CreateParameterTraceId);
         }

         // A new parameter is returned; name, type and value are left for the caller.
         DbParameter p = new DB2Parameter();

         if (tracingEnabled)
         {
            DB2Trace.PDExit(CreateParameterTraceId, 0, apiID);
         }

         return p;
      }

      /// <summary>
      /// Returns a strongly typed DataSourceEnumerator instance.
      /// </summary>
      /// <returns></returns>
      public override DbDataSourceEnumerator CreateDataSourceEnumerator()
      {
        bool tracingEnabled = (false == Environment.HasShutdownStarted && 
          DB2Trace.IsTraceOn());
        ulong apiID = 0;

        if (tracingEnabled)
        {
          DB2Trace.PDEntry(CreateDataSourceEnumeratorTraceId);
        }

        // Unlike the other Create methods, this returns the shared enumerator Instance, so
        // repeated calls yield the same object.
        DbDataSourceEnumerator enumerator = DB2DataSourceEnumerator.Instance;

        if (tracingEnabled)
        {
          DB2Trace.PDExit(CreateDataSourceEnumeratorTraceId, 0, apiID);
        }

        return enumerator;
      }

      /// <summary>
      /// Returns a strongly typed security permission instance.
      /// </summary>
      /// <param name="state"></param>
      /// <returns></returns>
      public override CodeAccessPermission CreatePermission(PermissionState state) 
      {
         bool tracingEnabled = (false == Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
         ulong apiID = 0;

         if (tracingEnabled)
         {
            DB2Trace.PDEntry(CreatePermissionTraceId);
         }

         // The requested PermissionState is passed straight to DB2Permission, so None and
         // Unrestricted give the matching empty or full permission.
         CodeAccessPermission p = new DB2Permission(state);

         if (tracingEnabled)
         {
            DB2Trace.PDExit(CreatePermissionTraceId, 0, apiID);
         }

         return p;
      }
    }// class DB2Factory
}
