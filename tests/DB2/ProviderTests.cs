using System;
using System.Data;
using IBM.Data.DB2;
using Xunit;

namespace Tests.DB2
{
    // IBM.Data.DB2 through the native driver stand-in (stubs/db2app): each test gets a fresh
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
        public void ParametersGoInAndTheSameValuesComeBackTyped()
        {
            Execute("CREATE TABLE t (i INTEGER, d DECIMAL(10,2), s VARCHAR(20), dt DATE, ts TIMESTAMP, n INTEGER)");
            DB2Command insert = m_conn.CreateCommand();
            insert.CommandText = "INSERT INTO t VALUES (?, ?, ?, ?, ?, ?)";
            insert.Parameters.Add(new DB2Parameter("i", 42));
            insert.Parameters.Add(new DB2Parameter("d", 12.34m));
            insert.Parameters.Add(new DB2Parameter("s", "héllo"));
            insert.Parameters.Add(new DB2Parameter("dt", new DateTime(2024, 5, 6)));
            insert.Parameters.Add(new DB2Parameter("ts", new DateTime(2024, 5, 6, 7, 8, 9, 123)));
            DB2Parameter missing = new DB2Parameter("n", DB2Type.Integer);
            missing.Value = DBNull.Value;
            insert.Parameters.Add(missing);
            Assert.Equal(1, insert.ExecuteNonQuery());

            DB2Command select = m_conn.CreateCommand();
            select.CommandText = "SELECT i, d, s, dt, ts, n FROM t";
            using (DB2DataReader reader = select.ExecuteReader())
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
            DB2Exception error = Assert.Throws<DB2Exception>(() => Scalar("SELECT * FROM nosuch"));
            Assert.Contains("no such table: nosuch", error.Message);
            Assert.Equal("42S02", error.Errors[0].SQLState);
        }

        [Fact]
        public void CommitKeepsAndRollbackDropsAChange()
        {
            Execute("CREATE TABLE t (i INTEGER)");
            DB2Command insert = Command("INSERT INTO t VALUES (1)");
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
            DB2Connection other = new DB2Connection("Database=" + m_db + ".missing");
            DB2Exception error = Assert.Throws<DB2Exception>(() => other.Open());
            Assert.Contains("unable to open database file", error.Message);
        }
    }
}
