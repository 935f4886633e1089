/*
 * Covers connection basics on a fresh database. An open connection reports its state, server type
 * and version. A committed change stays and a rolled-back one goes. Opening a database file that
 * does not exist fails with SQLSTATE 08001.
 */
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
        public void CommitKeepsAndRollbackDropsAChange()
        {
            Execute("CREATE TABLE t (i INTEGER)");
            DB2Command insert = Command("INSERT INTO t VALUES (1)");
            // The same command is reused for both inserts, so its Transaction is set again for
            // each new transaction.
            insert.Transaction = m_conn.BeginTransaction();
            insert.ExecuteNonQuery();
            insert.Transaction.Commit();
            insert.CommandText = "INSERT INTO t VALUES (2)";
            insert.Transaction = m_conn.BeginTransaction();
            insert.ExecuteNonQuery();
            insert.Transaction.Rollback();
            // Only the rolled-back insert of 2 is gone, so one row with i = 1 remains.
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM t")));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT MAX(i) FROM t")));
        }

        [Fact]
        public void AMissingDatabaseIsRefused()
        {
            DB2Connection other = new DB2Connection("Database=" + m_db + ".missing");
            DB2Exception error = Assert.Throws<DB2Exception>(() => other.Open());
            Assert.Equal("08001", error.Errors[0].SQLState);
        }
    }
}
