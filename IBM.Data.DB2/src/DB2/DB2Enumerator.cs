using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{
   /// <summary>
   /// Class DB2Enumerator to enumerate the instances this client knows of.
   /// </summary>
   public sealed class DB2Enumerator
   {
      /// <summary>
      /// Internal Operation 3 for the EnumerateInstances() method
      /// </summary>
      /// <param name="timeout"></param>
      /// <returns></returns>
      public static List<DB2EnumInstance> InternalOperation3(
         int timeout)
      {
        return EnumerateInstances(timeout);
      }

      /// <summary>
      ///  EnumerateInstances: one entry per server of the driver's local catalog
      ///  (SQLEnumerateLocalCatalogADONET, record layout in DB2DataSourceEnumerator), in catalog
      ///  order; databases of this machine have no server and share one entry.
      /// </summary>
      ///
      /// <param name="iTimeout">
      ///   Time to wait for the browse request. The catalog is read from the local driver at
      ///   once, so it bounds no wait here.
      /// </param>
      /// <returns></returns>
      [System.Security.SecuritySafeCritical]
      internal static List<DB2EnumInstance> EnumerateInstances(
         int iTimeout)
      {
         // Makes sure the driver is loaded and the environment handle exists.
         DB2ConnPool pool = new DB2ConnPool();
         if (DB2ConnPool._mInitException != null)
            throw DB2ConnPool._mInitException;

         List<DB2EnumInstance> alInstance = new List<DB2EnumInstance>();
         IntPtr pFirst = IntPtr.Zero;
         DB232.RETCODE rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLEnumerateLocalCatalogADONET(DB2ConnPool._hEnv, out pFirst);
         try
         {
            if (rc != DB232.RETCODE.SUCCESS && rc != DB232.RETCODE.SUCCESS_WITH_INFO && rc != DB232.RETCODE.NO_DATA)
            {
               Exception e = DB2Connection.HandleErrorStatic(DB2ConnPool._hEnv, DB232.SQL_HANDLE.ENV, rc, null);
               throw (e != null) ? e : ADP.InvalidOperation("SQLEnumerateLocalCatalogADONET returned " + ((int)rc).ToString());
            }

            int size = IntPtr.Size;
            for (IntPtr pRecord = pFirst; pRecord != IntPtr.Zero; pRecord = Marshal.ReadIntPtr(pRecord, 0))
            {
               String szServer = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(pRecord, 3 * size));
               if (szServer != null && szServer.Length == 0)
                  szServer = null;

               // Keeps only the first record for each server name, as the Prireria enumerator
               // does.
               bool bFound = false;
               foreach (DB2EnumInstance instance in alInstance)
               {
                  if (instance.szHost == szServer)
                     bFound = true;
               }
               if (bFound == false)
               {
                  DB2EnumInstance i = new DB2EnumInstance();
                  i.szInstanceName = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(pRecord, 5 * size));
                  i.szHost = szServer;
                  i.szService = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(pRecord, 4 * size));
                  alInstance.Add(i);
               }
            }
         }
         finally
         {
            if (pFirst != IntPtr.Zero)
               UnsafeNativeMethods.DB232.SQLEnumerateCleanupADONET(pFirst);
            GC.KeepAlive(pool);
         }

         return alInstance;
      } //EnumerateInstances()

      /// <summary>
      ///  Public Class DB2EnumInstance implements the members Server and InstanceName
      ///  returned from EnumerateInstances();
      /// </summary>
      public class DB2EnumInstance
      {
         // Local variables to store the SERVERNAME and the INSTANCENAME information.
         internal String szInstanceName = null;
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

         internal DB2EnumInstance()
         {
         }
      }
   }
}
