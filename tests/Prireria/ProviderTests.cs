/*
 * Four tests cover the connection itself. Open must leave the connection open and report a server
 * type and version. A committed insert must stay and a rolled-back one must be undone. A database
 * file that does not exist must fail to open with SQLSTATE 08001. A trace switch in an application
 * config file must make the provider write API entry lines to the Trace listeners.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // IBM.Data.Prireria through the native driver stand-in (stubs/db2app): each test gets a fresh
    // SQLite file (JobDatabase).
    public class ProviderTests : JobDatabase
    {
        [Fact]
        public void OpenReportsTheServerOfTheDatabase()
        {
            Assert.Equal(ConnectionState.Open, m_conn.State);
            Assert.False(string.IsNullOrEmpty(m_conn.ServerType));
            Assert.False(string.IsNullOrEmpty(m_conn.ServerVersion));
        }

        [Fact]
        public void CommitKeepsAndRollbackDropsAChange()
        {
            Execute("CREATE TABLE t (i INTEGER)");
            IfxCommand insert = Command("INSERT INTO t VALUES (1)");
            // The transaction is assigned to the command so that it runs inside it; the same
            // command is reused for the second insert with a new transaction, which is rolled
            // back.
            insert.Transaction = m_conn.BeginTransaction();
            insert.ExecuteNonQuery();
            insert.Transaction.Commit();
            insert.CommandText = "INSERT INTO t VALUES (2)";
            insert.Transaction = m_conn.BeginTransaction();
            insert.ExecuteNonQuery();
            insert.Transaction.Rollback();
            // Only the first row remains, so the count and the maximum are both 1.
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM t")));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT MAX(i) FROM t")));
        }

        [Fact]
        public void AMissingDatabaseIsRefused()
        {
            // JobDatabase creates the file at m_db, so appending .missing names a path where no
            // file was created.
            IfxConnection other = new IfxConnection("Database=" + m_db + ".missing");
            IfxException error = Assert.Throws<IfxException>(() => other.Open());
            Assert.Equal("08001", error.Errors[0].SQLState);
        }

        // The IfxNMPTRACE switch of the application's config sends the API calls to the Trace
        // listeners: a child AppDomain with a config of its own.
        [Fact]
        public void TheTraceSwitchOfTheConfigTracesTheCalls()
        {
            string file = m_db + ".config";
            // The switch value 4 is written into an XML file that the child AppDomain loads as its
            // configuration.
            File.WriteAllText(file, "<configuration><system.diagnostics><switches><add name=\"IfxNMPTRACE\" value=\"4\"/></switches></system.diagnostics></configuration>");
            AppDomain domain = AppDomain.CreateDomain("trace", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = file
            });
            // DoCallBack runs the lambda inside the child domain, so the listener and the
            // connection belong to that domain; the log comes back as a string through SetData,
            // and GetData reads it from here.
            domain.DoCallBack(() =>
            {
                StringWriter log = new StringWriter();
                Trace.Listeners.Add(new TextWriterTraceListener(log));
                // Creating and disposing a connection, without opening it, is enough to produce
                // the constructor's entry line.
                new IfxConnection("Database=x").Dispose();
                AppDomain.CurrentDomain.SetData("trace", log.ToString());
            });
            Assert.Contains("IfxConnection.IfxConnection1 api entry", (string)domain.GetData("trace"));
            // The domain is unloaded before its config file is deleted.
            AppDomain.Unload(domain);
            File.Delete(file);
        }
    }
}
