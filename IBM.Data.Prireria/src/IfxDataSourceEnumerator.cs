using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Runtime.InteropServices;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// Lists the data sources this client knows of, one row per database: the local catalog of
  /// the driver (SQLEnumerateLocalCatalogADONET), or the databases of one server
  /// (sysmaster:prireria.sysdatabases on a connection to it). IfxEnumerator turns the rows into
  /// its database and instance lists.
  ///
  /// The local catalog comes back from the driver as a linked list of records, released with
  /// SQLEnumerateCleanupADONET; each record is six pointers:
  /// +0 next record (NULL at the end), then ANSI, NUL-terminated strings, each possibly NULL:
  /// database alias, database name, server (host), service (port), instance name.
  /// The call returns 0 with the first record, or 100 (no data) with NULL when the catalog is
  /// empty; an error comes back as an IfxException with the driver's diagnostics.
  /// </summary>
  public sealed class IfxDataSourceEnumerator : DbDataSourceEnumerator
  {
    public const string DATASOURCE_SERVERNAME = "ServerName";
    public const string DATASOURCE_INSTNAME = "InstanceName";
    public const string DATASOURCE_SERVICE = "Service";
    public const string DATASOURCE_DBALIAS = "DatabaseAlias";

    private const uint CtorTraceId = 446824448u + (uint)TraceID.SQLT_NMP_IfxDataSourceEnumerator_IfxDataSourceEnumerator;
    private const uint GetDataSourcesTraceId = 446824448u + (uint)TraceID.SQLT_NMP_IfxDataSourceEnumerator_GetDataSources;
    private const uint GetLocalDataSourcesTraceId = 446824448u + (uint)TraceID.SQLT_NMP_IfxDataSourceEnumerator_GetLocalDataSources;
    private const uint GetRemoteDataSourcesTraceId = 446824448u + (uint)TraceID.SQLT_NMP_IfxDataSourceEnumerator_GetIDSDataSources;

    public static readonly IfxDataSourceEnumerator Instance = new IfxDataSourceEnumerator();

    private IfxDataSourceEnumerator()
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (bTrace)
        IfxTrace.PDEntry(CtorTraceId);
      if (bTrace)
        IfxTrace.PDExit(CtorTraceId, 0, 0);
    }

    /// <summary>
    /// The databases of the local catalog.
    /// </summary>
    public override DataTable GetDataSources()
    {
      return GetDataSources(true, 0, false);
    }

    /// <summary>
    /// The local catalog. With includeDatabases one row per database; otherwise, or with
    /// distinctInstances, one row per server, service and instance (DatabaseAlias is DBNull).
    /// The catalog is read from the local driver at once, so timeout bounds no wait here.
    /// </summary>
    public DataTable GetDataSources(bool includeDatabases, int timeout, bool distinctInstances)
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (bTrace)
        IfxTrace.PDEntry3(GetDataSourcesTraceId, 34u, 0, includeDatabases, 13u, 0, timeout, 34u, 0, distinctInstances);

      DataTable table = ReadLocalCatalog(null, includeDatabases && !distinctInstances);

      if (bTrace)
        IfxTrace.PDExit1(GetDataSourcesTraceId, 0, 0, 13u, 0, table.Rows.Count);
      return table;
    }

    /// <summary>
    /// The local catalog, limited to one instance when instanceName is not null; with
    /// distinctInstances one row per server, service and instance.
    /// </summary>
    public DataTable GetLocalDataSources(string instanceName, bool distinctInstances)
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (bTrace)
        IfxTrace.PDEntry2(GetLocalDataSourcesTraceId, 6u, 0, instanceName, 34u, 0, distinctInstances);

      DataTable table = ReadLocalCatalog(instanceName, !distinctInstances);

      if (bTrace)
        IfxTrace.PDExit1(GetLocalDataSourcesTraceId, 0, 0, 13u, 0, table.Rows.Count);
      return table;
    }

    /// <summary>
    /// The databases of the server at host:service, read over a connection to its sysmaster
    /// database with the given user and password (each may be null). With includeDatabases
    /// false, or distinctInstances, the table holds the one server row once the connection
    /// succeeded. A remote server's instance name is not known here, so InstanceName is empty.
    /// </summary>
    public DataTable GetDataSources(string host, string service, string userId, string password,
                                    bool includeDatabases, bool distinctInstances)
    {
      bool bTrace = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
      if (bTrace)
        IfxTrace.PDEntry4(GetRemoteDataSourcesTraceId, 6u, 0, host, 6u, 0, service, 34u, 0, includeDatabases, 34u, 0, distinctInstances);

      if (host == null || host.Length == 0)
        throw ADP.ArgumentNull("host");

      IfxConnectionStringBuilder builder = new IfxConnectionStringBuilder();
      builder["Server"] = (service != null) ? host + ":" + service : host;
      builder["Database"] = "sysmaster";
      builder["Pooling"] = false;
      if (userId != null)
        builder["UID"] = userId;
      if (password != null)
        builder["PWD"] = password;

      DataTable table = NewDataSourceTable();
      using (IfxConnection connection = new IfxConnection(builder.ConnectionString))
      {
        connection.Open();
        if (includeDatabases && !distinctInstances)
        {
          using (IfxCommand command = connection.CreateCommand())
          {
            command.CommandText = "SELECT name FROM sysmaster:prireria.sysdatabases ORDER BY name";
            using (IfxDataReader reader = command.ExecuteReader())
            {
              while (reader.Read())
              {
                AddRow(table, reader.IsDBNull(0) ? String.Empty : reader.GetString(0).TrimEnd(), host, service, String.Empty);
              }
            }
          }
        }
        else
        {
          AddRow(table, null, host, service, String.Empty);
        }
      }

      if (bTrace)
        IfxTrace.PDExit1(GetRemoteDataSourcesTraceId, 0, 0, 13u, 0, table.Rows.Count);
      return table;
    }

    private static DataTable NewDataSourceTable()
    {
      DataTable table = new DataTable("DataSources");
      table.Locale = CultureInfo.InvariantCulture;
      table.Columns.Add(DATASOURCE_SERVERNAME, typeof(string));
      table.Columns.Add(DATASOURCE_INSTNAME, typeof(string));
      table.Columns.Add(DATASOURCE_SERVICE, typeof(string));
      table.Columns.Add(DATASOURCE_DBALIAS, typeof(string));
      return table;
    }

    /// <summary>
    /// A null alias gives a server row (DatabaseAlias DBNull); a null server or service is
    /// stored as DBNull.
    /// </summary>
    private static void AddRow(DataTable table, string alias, string server, string service, string instance)
    {
      table.Rows.Add(
        (server != null) ? (object)server : DBNull.Value,
        (instance != null) ? instance : String.Empty,
        (service != null) ? (object)service : DBNull.Value,
        (alias != null) ? (object)alias : DBNull.Value);
    }

    [System.Security.SecuritySafeCritical]
    private static DataTable ReadLocalCatalog(string instanceName, bool databases)
    {
      // Makes sure the driver is loaded and the environment handle exists; the pool object's
      // finalizer releases its reference again.
      IfxConnPool pool = new IfxConnPool();
      if (IfxConnPool._mInitException != null)
        throw IfxConnPool._mInitException;

      DataTable table = NewDataSourceTable();
      HashSet<string> seen = new HashSet<string>();
      IntPtr pFirst = IntPtr.Zero;
      Ifx32.RETCODE rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLEnumerateLocalCatalogADONET(IfxConnPool._hEnv, out pFirst);
      try
      {
        if (rc != Ifx32.RETCODE.SUCCESS && rc != Ifx32.RETCODE.SUCCESS_WITH_INFO && rc != Ifx32.RETCODE.NO_DATA)
          throw new IfxException(Ifx32.GetDiagErrors(IfxConnPool._hEnv, Ifx32.SQL_HANDLE.ENV, rc), rc);

        int size = IntPtr.Size;
        for (IntPtr pRecord = pFirst; pRecord != IntPtr.Zero; pRecord = Marshal.ReadIntPtr(pRecord, 0))
        {
          string alias = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(pRecord, size));
          string database = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(pRecord, 2 * size));
          string server = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(pRecord, 3 * size));
          string service = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(pRecord, 4 * size));
          string instance = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(pRecord, 5 * size));

          if (instanceName != null && !String.Equals(instanceName, instance, StringComparison.OrdinalIgnoreCase))
            continue;

          if (databases)
          {
            AddRow(table, (alias != null) ? alias : (database != null ? database : String.Empty), server, service, instance);
          }
          else if (seen.Add(server + "\n" + service + "\n" + instance))
          {
            AddRow(table, null, server, service, instance);
          }
        }
      }
      finally
      {
        if (pFirst != IntPtr.Zero)
          UnsafeNativeMethods.Ifx32.SQLEnumerateCleanupADONET(pFirst);
        GC.KeepAlive(pool);
      }
      return table;
    }
  }
}
