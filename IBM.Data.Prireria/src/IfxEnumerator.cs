using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

namespace IBM.Data.Prireria
{
   /// <summary>
   /// Class IfxEnumerator to enumerate instances and database available in the Prireria network.
   /// </summary>
   public sealed class IfxEnumerator
   {
      /// <summary>
      /// Convert DataTable returned from the data source enumerator to a list of IfxEnumDatabase
      /// </summary>
      /// <param name="dt">DataTable returned from the data source enumerator</param>
      /// <returns>List of IfxEnumDatabase</returns>
      ///
      internal static List<IfxEnumDatabase> DataTableToEnumDatabaseArrayList(DataTable dt)
      {
         // Builds one entry per row, in row order, with no de-duplication; an empty table gives an
         // empty list.
         List<IfxEnumDatabase> alDB = new List<IfxEnumDatabase>();

         foreach (DataRow dr in dt.Rows)
         {
            // The alias and instance casts assume non-null columns; a DBNull there makes the cast
            // throw InvalidCastException.
            IfxEnumDatabase db = new IfxEnumDatabase();

            // DBALIAS (IfxEnumDatabase.Database)
            db.szDatabase = (String)dr[IfxDataSourceEnumerator.DATASOURCE_DBALIAS];

            // SERVERNAME (IfxEnumDatabase.Server)
            if (dr[IfxDataSourceEnumerator.DATASOURCE_SERVERNAME] is DBNull == false)
            {
               // Server starts as the bare server name and gains ":service" only when a service
               // column is present, e.g. "hostA" plus "9088" gives "hostA:9088".
               db.szServer = (String)dr[IfxDataSourceEnumerator.DATASOURCE_SERVERNAME];

               // SERVICE (IfxEnumDatabase.Server)
               if (dr[IfxDataSourceEnumerator.DATASOURCE_SERVICE] is DBNull == false)
               {
                  db.szServer += ":" + (String)dr[IfxDataSourceEnumerator.DATASOURCE_SERVICE];
                  db.szService = (String)dr[IfxDataSourceEnumerator.DATASOURCE_SERVICE];
               }
               // Host keeps the bare server name even after Server has been extended with the
               // service suffix.
               db.szHost = (String)dr[IfxDataSourceEnumerator.DATASOURCE_SERVERNAME];
            }

            //************************************************************************
            // INSTANCE (IfxEnumDatabase.InstanceName)
            //************************************************************************
            db.szInstanceName = (String)dr[IfxDataSourceEnumerator.DATASOURCE_INSTNAME];

            alDB.Add(db);
         }

         return alDB;
      } // DataTableToEnumDatabaseArrayList()

     /// <summary>
     /// Internal Operation 1 for the EnumerateDBs() method
     /// </summary>
     /// <returns></returns>
     public static  List<IfxEnumDatabase> InternalOperation1()
     {
        // Public pass-through so callers outside the assembly can reach the internal enumeration.
        return EnumerateDBs();
     }

      /// <summary>
      ///  Returns a list containing all available Prireria databases in the Prireria network.
      /// </summary>
      /// <returns>List of IfxEnumDatabase</returns>
      internal static List<IfxEnumDatabase> EnumerateDBs()
      {
         // access singleton IfxDataSourceEnumerator object
         IfxDataSourceEnumerator enumerator = IfxDataSourceEnumerator.Instance;
         DataTable dt;

         try
         {
            // The catch below only rethrows, so any enumerator failure reaches the caller
            // unchanged.
            dt = enumerator.GetDataSources(true, 0, false);
         }
         catch
         {
            throw;
         }

         // Row conversion happens only after the data source call succeeded.
         return DataTableToEnumDatabaseArrayList(dt);
      } // EnumerateDBs()

      /// <summary>
      /// Internal Operation 2 for the EnumerateDBs() method
      /// </summary>
      /// <param name="instance"></param>
      /// <param name="szUserid"></param>
      /// <param name="szPswd"></param>
      /// <returns></returns>
      public static List<IfxEnumDatabase> InternalOperation2(IfxEnumInstance instance, String szUserid, String szPswd)
      {
         return EnumerateDBs(instance, szUserid, szPswd);
      }

      /// <summary>
      ///  Returns a list containing all available Prireria databases in the Prireria network.
      ///  Given Prireria instance, host/port combination, userid and password.
      /// </summary>
      /// <param name="instance"></param>
      /// <returns></returns>
      internal static List<IfxEnumDatabase> EnumerateDBs(IfxEnumInstance instance, String szUserid, String szPswd)
      {
         // access singleton IfxDataSourceEnumerator object
         IfxDataSourceEnumerator enumerator = IfxDataSourceEnumerator.Instance;
         DataTable dt;

         try
         {
            // A null or empty host means the local data sources are listed and the credentials are
            // not used.
            if (instance.szHost == null || instance.szHost.Length == 0)
               dt = enumerator.GetLocalDataSources(null, false);
            else
               dt = enumerator.GetDataSources(instance.szHost, instance.szService, szUserid, szPswd, true, false);
         }
         catch
         {
            // Rethrow keeps the original stack trace; no partial list is returned.
            throw;
         }

         return DataTableToEnumDatabaseArrayList(dt);
      } // EnumerateDBs()

      /// <summary>
      /// Internal Operation 3 for the EnumerateInstances() method 
      /// </summary>
      /// <param name="timeout"></param>
      /// <returns></returns>
      public static List<IfxEnumInstance> InternalOperation3(
         int timeout)
      {
        return EnumerateInstances(timeout);
      }

      /// <summary>
      ///  EnumerateInstances.
      /// </summary>
      ///
      /// <param name="iTimeout">
      ///   Time for the Prireria Enumerator to wait for the browse 
      ///   request to return before timing out.
      /// </param>
      /// <returns></returns>
      internal static List<IfxEnumInstance> EnumerateInstances(
         int iTimeout)
      {
         // access singleton IfxDataSourceEnumerator object
         IfxDataSourceEnumerator enumerator = IfxDataSourceEnumerator.Instance;
         DataTable dt;
         try
         {
            // Instances are browsed with the caller's timeout, unlike the database listing which
            // passes zero.
            dt = enumerator.GetDataSources(false, iTimeout, true);
         }
         catch
         {
            throw;
         }

         List<IfxEnumInstance> alInstance = new List<IfxEnumInstance>();

         // Keeps only the first row for each server name, so later rows naming the same server are
         // dropped even if their instance or service differs.
         foreach (DataRow dr in dt.Rows)
         {
            bool bFound = false;
            String szServer;

            // The server name is read again for every list entry; it depends only on the row, not
            // on the entry.
            foreach (IfxEnumInstance instance in alInstance)
            {
               if (dr[IfxDataSourceEnumerator.DATASOURCE_SERVERNAME] is DBNull)
                  szServer = null;
               else
                  szServer = (String)dr[IfxDataSourceEnumerator.DATASOURCE_SERVERNAME];

               // A null server name matches an earlier entry whose host is also null, so rows
               // without a server name collapse into one entry.
               if (instance.szHost == szServer)
                  bFound = true;
            }
            if (bFound == false)
            {
               IfxEnumInstance i = new IfxEnumInstance();
               // The instance name cast throws if that column is DBNull.
               i.szInstanceName = (String)dr[IfxDataSourceEnumerator.DATASOURCE_INSTNAME];
               if (dr[IfxDataSourceEnumerator.DATASOURCE_SERVERNAME] is DBNull == false)
                  i.szHost = (String)dr[IfxDataSourceEnumerator.DATASOURCE_SERVERNAME];
               // Service is copied independently of the server name, so an entry can have a
               // service but no host.
               if (dr[IfxDataSourceEnumerator.DATASOURCE_SERVICE] is DBNull == false)
               i.szService = (String)dr[IfxDataSourceEnumerator.DATASOURCE_SERVICE];
               alInstance.Add(i);
            }
         }

         return alInstance;
      } //EnumerateInstances()

      /// <summary>
      ///  Public Class IfxEnumInstance implements the members Server and InstanceName
      ///  returned from EnumerateInstances();
      /// </summary>
      public class IfxEnumInstance
      {
         // Local variables to store the SERVERNAME and the INSTANCENAME information.
          internal String szInstanceName = null;
          /// <summary>
          /// Host and service stay null when the enumerator row had DBNull in those columns.
          /// </summary>
          internal String szHost = null;
          internal String szService = null;

          /// <summary>
         ///   Return the host name and the service name separated by a ':'
         /// </summary>
         /// <returns></returns>
         public String Server
         {
            get
            {
               // Only joins with ':' when both parts are set; otherwise returns the host alone,
               // which may itself be null.
               if ((null != szHost) && (null != szService))
                  return(szHost + ":" + szService);
               else
                  return(szHost);    
            }
         }

         /// <summary>
         ///   Return the instance name.
         /// </summary>
         /// <returns></returns>
         public String InstanceName
         {
            get
            {
                  return (szInstanceName);
            }
         }

         /// <summary>
         /// Used by the enumeration code, which fills the fields directly.
         /// </summary>
         internal IfxEnumInstance()
         {
         } //Dummy constructed

         /// <summary>
         /// IfxEnumInstance constructor with two parameters, database server and service.
         /// Two parameters are required to query specific information about databases.
         /// </summary>
         /// <param name="host">host name</param>
         /// <param name="service">service name</param>
         public IfxEnumInstance(
            String host,
            String service)
         {
            szHost = host;
            // Service is kept only with a host; a service given without a host is ignored and
            // Server returns null.
            if (null != host && null != service)
            {
                try
                 {
                    // Translate the incoming service name into a
                    // a port number.
                    Int32 iPort = Int32.Parse(service);
                    // Round-tripping through Int32 normalises the text, e.g. "09088" becomes
                    // "9088"; non-numeric text throws FormatException and out-of-range text throws
                    // OverflowException.
                    szService = iPort.ToString();
                 }
                 catch
                 {
                    throw;
                 }
            }
         }
      }

      /// <summary>
      ///  Public Class IfxEnumDatabase describes a database returned from EnumerateDBs();
      /// </summary>
      public class IfxEnumDatabase
      {
         //
         // local storage
         //

         /// <summary>
         /// Local string to store the database alias name
         /// </summary>
         internal String szDatabase;

         /// <summary>
         /// Local string to store the concatenated host and port name or just the database server alias
         /// </summary>
         internal String szServer;

         /// <summary>
         /// Local string to store the instance name
         /// </summary>
         internal String szInstanceName;

         /// <summary>
         /// Local string to store the host name
         /// </summary>
         internal String szHost;

         // <summary>
         //  Local string to store the service name.
         // </summary>
         internal String szService;

         /// <summary>
         /// Only the enumeration code creates these; fields are filled after construction.
         /// </summary>
         internal IfxEnumDatabase()
         {
         }

         //
         // public properties
         //

         /// <summary>
         /// Public string property to access the database alias name
         /// </summary>
         public String Database
         {
            get
            {
               return szDatabase;
            }
         }

         /// <summary>
         /// Public string property to access the concatenated host and port name or just the database server alias
         /// </summary>
         public String Server
         {
            get
            {
               return szServer;
            }
         }

         /// <summary>
         /// Public string property to access the instance name
         /// </summary>
         public String InstanceName
         {
            get
            {
               return szInstanceName;
            }
         }

         /// <summary>
         ///  Public string property to access the database server name
         /// </summary>
         public String ServerName
         {
            get
            {
               return szHost;
            }
         }
         /// <summary>
         ///  Public string property to access the port number
         /// </summary>
         public String ServiceName
         {
            get
            {
               return szService;
            }
         }
      }
   }
}
