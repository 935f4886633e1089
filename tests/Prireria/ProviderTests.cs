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
            Assert.StartsWith("IDS", m_conn.ServerType);
            Assert.False(string.IsNullOrEmpty(m_conn.ServerVersion));
        }

        [Fact]
        public void ParametersGoInAndTheSameValuesComeBackTyped()
        {
            Execute("CREATE TABLE t (i INTEGER, d DECIMAL(10,2), s VARCHAR(20), dt DATE, ts TIMESTAMP, n INTEGER)");
            IfxCommand insert = m_conn.CreateCommand();
            insert.CommandText = "INSERT INTO t VALUES (?, ?, ?, ?, ?, ?)";
            insert.Parameters.Add(new IfxParameter("i", 42));
            insert.Parameters.Add(new IfxParameter("d", 12.34m));
            insert.Parameters.Add(new IfxParameter("s", "héllo"));
            insert.Parameters.Add(new IfxParameter("dt", new DateTime(2024, 5, 6)));
            insert.Parameters.Add(new IfxParameter("ts", new DateTime(2024, 5, 6, 7, 8, 9, 123)));
            IfxParameter missing = new IfxParameter("n", IfxType.Integer);
            missing.Value = DBNull.Value;
            insert.Parameters.Add(missing);
            Assert.Equal(1, insert.ExecuteNonQuery());

            IfxCommand select = m_conn.CreateCommand();
            select.CommandText = "SELECT i, d, s, dt, ts, n FROM t";
            using (IfxDataReader reader = select.ExecuteReader())
            {
                Assert.True(reader.Read());
                Assert.Equal(42, reader.GetInt32(0));
                Assert.Equal(12.34m, reader.GetDecimal(1));
                Assert.Equal("héllo", reader.GetString(2));
                Assert.Equal(new DateTime(2024, 5, 6), reader.GetDateTime(3));
                Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9, 123), reader.GetDateTime(4));
                Assert.True(reader.IsDBNull(5));
                Assert.False(reader.Read());
            }
        }

        [Fact]
        public void BadSqlRaisesTheServersMessage()
        {
            IfxException error = Assert.Throws<IfxException>(() => Scalar("SELECT * FROM nosuch"));
            Assert.Contains("no such table: nosuch", error.Message);
            Assert.Equal("42S02", error.Errors[0].SQLState);
        }

        [Fact]
        public void CommitKeepsAndRollbackDropsAChange()
        {
            Execute("CREATE TABLE t (i INTEGER)");
            IfxCommand insert = Command("INSERT INTO t VALUES (1)");
            insert.Transaction = m_conn.BeginTransaction();
            insert.ExecuteNonQuery();
            insert.Transaction.Commit();
            insert.CommandText = "INSERT INTO t VALUES (2)";
            insert.Transaction = m_conn.BeginTransaction();
            insert.ExecuteNonQuery();
            insert.Transaction.Rollback();
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM t")));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT MAX(i) FROM t")));
        }

        [Fact]
        public void AMissingDatabaseIsRefused()
        {
            IfxConnection other = new IfxConnection("Database=" + m_db + ".missing");
            IfxException error = Assert.Throws<IfxException>(() => other.Open());
            Assert.Contains("unable to open database file", error.Message);
        }

        // The IfxNMPTRACE switch of the application's config sends the API calls to the Trace
        // listeners: a child AppDomain with a config of its own.
        [Fact]
        public void TheTraceSwitchOfTheConfigTracesTheCalls()
        {
            string file = m_db + ".config";
            File.WriteAllText(file, "<configuration><system.diagnostics><switches><add name=\"IfxNMPTRACE\" value=\"4\"/></switches></system.diagnostics></configuration>");
            AppDomain domain = AppDomain.CreateDomain("trace", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = file
            });
            domain.DoCallBack(() =>
            {
                StringWriter log = new StringWriter();
                Trace.Listeners.Add(new TextWriterTraceListener(log));
                new IfxConnection("Database=x").Dispose();
                AppDomain.CurrentDomain.SetData("trace", log.ToString());
            });
            Assert.Contains("IfxConnection.IfxConnection1 api entry", (string)domain.GetData("trace"));
            AppDomain.Unload(domain);
            File.Delete(file);
        }
    }
}
