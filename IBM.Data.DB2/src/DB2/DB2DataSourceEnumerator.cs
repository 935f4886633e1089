using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Lists the data sources this client knows of, one row per database: the local catalog of
  /// the driver (SQLEnumerateLocalCatalogADONET), or the database a connection string reaches.
  ///
  /// The local catalog comes back from the driver as a linked list of records, released with
  /// SQLEnumerateCleanupADONET; each record is six pointers:
  /// +0 next record (NULL at the end), then ANSI, NUL-terminated strings, each possibly NULL:
  /// database alias, database name, server (host), service (port), instance name.
  /// The call returns 0 with the first record, or 100 (no data) with NULL when the catalog is
  /// empty. A record without a server is a database of this machine (DatabaseLocation LOCAL);
  /// one with a server is catalogued from a remote server (REMOTE).
  /// </summary>
  public sealed class DB2DataSourceEnumerator : DbDataSourceEnumerator
  {
    public const string DATASOURCE_DBALIAS = "DatabaseAlias";
    public const string DATASOURCE_DBNAME = "DatabaseName";
    public const string DATASOURCE_DBLOCATION = "DatabaseLocation";
    public const string DATASOURCE_SERVERNAME = "ServerName";
    public const string DATASOURCE_SERVICE = "Service";

    private const string LocationLocal = "LOCAL";
    private const string LocationRemote = "REMOTE";

    private const uint CtorTraceId = 446824448u + (uint)TraceID.SQLT_NMP_DB2DataSourceEnumerator_DB2DataSourceEnumerator;
    private const uint GetDataSourcesTraceId = 446824448u + (uint)TraceID.SQLT_NMP_DB2DataSourceEnumerator_GetDataSources;
    private const uint GetDataSources1TraceId = 446824448u + (uint)TraceID.SQLT_NMP_DB2DataSourceEnumerator_GetDataSources1;
    private const uint GetDataSources2TraceId = 446824448u + (uint)TraceID.SQLT_NMP_DB2DataSourceEnumerator_GetDataSources2;

    public static readonly DB2DataSourceEnumerator Instance = new DB2DataSourceEnumerator();

    private DB2DataSourceEnumerator()
    {
      bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      if (bTrace)
        DB2Trace.PDEntry(CtorTraceId);
      if (bTrace)
        DB2Trace.PDExit(CtorTraceId, 0, 0);
    }

    /// <summary>
    /// Every database of the local catalog.
    /// </summary>
    public override DataTable GetDataSources()
    {
      bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      if (bTrace)
        DB2Trace.PDEntry(GetDataSourcesTraceId);

      DataTable table = ReadLocalCatalog(false);

      if (bTrace)
        DB2Trace.PDExit1(GetDataSourcesTraceId, 0, 0, 13u, 0, table.Rows.Count);
      return table;
    }

    /// <summary>
    /// The databases of the local catalog; with localOnly only those of this machine, without
    /// the ones catalogued from remote servers.
    /// </summary>
    public DataTable GetDataSources(bool localOnly)
    {
      bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      if (bTrace)
        DB2Trace.PDEntry1(GetDataSources1TraceId, 34u, 0, localOnly);

      DataTable table = ReadLocalCatalog(localOnly);

      if (bTrace)
        DB2Trace.PDExit1(GetDataSources1TraceId, 0, 0, 13u, 0, table.Rows.Count);
      return table;
    }

    /// <summary>
    /// The database reached by a connection string, as one REMOTE row: the alias is the
    /// Database of the string, the name the one the server reports for the open connection,
    /// server and service come from its Server (host:port). database, userId and password,
    /// where not null, replace the string's Database, UID and PWD. The connection is not pooled.
    /// </summary>
    public DataTable GetDataSources(string connectionString, string database, string userId, string password)
    {
      bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
      if (bTrace)
        DB2Trace.PDEntry2(GetDataSources2TraceId, 6u, 0, database, 6u, 0, userId);

      if (connectionString == null || connectionString.Length == 0)
        throw ADP.ArgumentNull("connectionString");

      DB2ConnectionStringBuilder builder = new DB2ConnectionStringBuilder(connectionString);
      if (database != null)
        builder.Database = database;
      if (userId != null)
        builder.UserID = userId;
      if (password != null)
        builder.Password = password;
      builder.Pooling = false;

      string server = builder.Server;
      string service = null;
      if (server != null)
      {
        int colon = server.LastIndexOf(':');
        if (colon >= 0)
        {
          service = server.Substring(colon + 1).Trim();
          server = server.Substring(0, colon);
        }
        server = server.Trim();
        if (server.Length == 0)
          server = null;
      }

      DataTable table = NewDataSourceTable();
      using (DB2Connection connection = new DB2Connection(builder.ConnectionString))
      {
        connection.Open();
        AddRow(table, builder.Database, connection.Database, LocationRemote, server, service);
      }

      if (bTrace)
        DB2Trace.PDExit1(GetDataSources2TraceId, 0, 0, 13u, 0, table.Rows.Count);
      return table;
    }

    private static DataTable NewDataSourceTable()
    {
      DataTable table = new DataTable("DataSources");
      table.Locale = CultureInfo.InvariantCulture;
      table.Columns.Add(DATASOURCE_DBALIAS, typeof(string));
      table.Columns.Add(DATASOURCE_DBNAME, typeof(string));
      table.Columns.Add(DATASOURCE_DBLOCATION, typeof(string));
      table.Columns.Add(DATASOURCE_SERVERNAME, typeof(string));
      table.Columns.Add(DATASOURCE_SERVICE, typeof(string));
      return table;
    }

    /// <summary>
    /// Null or empty values are stored as DBNull.
    /// </summary>
    private static void AddRow(DataTable table, string alias, string name, string location, string server, string service)
    {
      table.Rows.Add(
        String.IsNullOrEmpty(alias) ? DBNull.Value : (object)alias,
        String.IsNullOrEmpty(name) ? DBNull.Value : (object)name,
        location,
        String.IsNullOrEmpty(server) ? DBNull.Value : (object)server,
        String.IsNullOrEmpty(service) ? DBNull.Value : (object)service);
    }

    [System.Security.SecuritySafeCritical]
    private static DataTable ReadLocalCatalog(bool localOnly)
    {
      // Makes sure the driver is loaded and the environment handle exists; the pool object's
      // finalizer releases its reference again.
      DB2ConnPool pool = new DB2ConnPool();
      if (DB2ConnPool._mInitException != null)
        throw DB2ConnPool._mInitException;

      DataTable table = NewDataSourceTable();
      IntPtr pFirst = IntPtr.Zero;
      DB232.RETCODE rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLEnumerateLocalCatalogADONET(DB2ConnPool._hEnv, out pFirst);
      try
      {
        if (rc != DB232.RETCODE.SUCCESS && rc != DB232.RETCODE.SUCCESS_WITH_INFO && rc != DB232.RETCODE.NO_DATA)
        {
          // The driver's diagnostic when it left one on the environment handle.
          Exception e = DB2Connection.HandleErrorStatic(DB2ConnPool._hEnv, DB232.SQL_HANDLE.ENV, rc, null);
          throw (e != null) ? e : ADP.InvalidOperation("SQLEnumerateLocalCatalogADONET returned " + ((int)rc).ToString(CultureInfo.InvariantCulture));
        }

        int size = IntPtr.Size;
        for (IntPtr pRecord = pFirst; pRecord != IntPtr.Zero; pRecord = Marshal.ReadIntPtr(pRecord, 0))
        {
          string alias = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(pRecord, size));
          string database = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(pRecord, 2 * size));
          string server = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(pRecord, 3 * size));
          string service = Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(pRecord, 4 * size));

          bool remote = !String.IsNullOrEmpty(server);
          if (localOnly && remote)
            continue;

          AddRow(table, alias, database, remote ? LocationRemote : LocationLocal, server, service);
        }
      }
      finally
      {
        if (pFirst != IntPtr.Zero)
          UnsafeNativeMethods.DB232.SQLEnumerateCleanupADONET(pFirst);
        GC.KeepAlive(pool);
      }
      return table;
    }
  }
}
