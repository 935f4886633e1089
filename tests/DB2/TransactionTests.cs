using System;
using System.Data;
using IBM.Data.DB2;
using Xunit;

namespace Tests.DB2
{
    // Isolation levels of BeginTransaction (commit and rollback: ProviderTests).
    public class TransactionTests : JobDatabase
    {
        [Fact]
        public void ACommandOutsideThePendingTransactionIsRefused()
        {
            DB2Transaction transaction = m_conn.BeginTransaction();
            Assert.Throws<InvalidOperationException>(() => Scalar("SELECT 1"));
            transaction.Rollback();
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT 1")));
        }

        // SetSavepoint sends SAVEPOINT s ON ROLLBACK RETAIN CURSORS (with UNIQUE and RETAIN LOCKS
        // when asked); releasing a savepoint ends no transaction.
        [Fact]
        public void RollbackToASavepointDropsOnlyWhatCameAfterIt()
        {
            Execute("CREATE TABLE t (x INTEGER)");
            DB2Transaction transaction = m_conn.BeginTransaction();
            Func<string, object> run = sql => { DB2Command c = Command(sql); c.Transaction = transaction; return c.ExecuteScalar(); };
            transaction.SetSavepoint("s1");
            run("INSERT INTO t VALUES (1)");
            transaction.SetSavepoint("s2", true, true);
            run("INSERT INTO t VALUES (2)");
            transaction.Rollback("s2");
            Assert.Equal(1, Convert.ToInt32(run("SELECT COUNT(*) FROM t")));
            transaction.ReleaseSavepoint("s1");
            transaction.Rollback();
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM t")));
        }

        // Chaos (no commit) is for DB2 for i servers only.
        [Fact]
        public void ChaosIsRefused()
        {
            Assert.Throws<ArgumentException>(() => m_conn.BeginTransaction(IsolationLevel.Chaos));
        }
    }
}
