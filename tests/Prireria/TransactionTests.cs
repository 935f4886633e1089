using System;
using System.Data;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // Transactions: the isolation levels a transaction may ask for (commit and rollback are in
    // ProviderTests).
    public class TransactionTests : JobDatabase
    {
        [Theory]
        [InlineData(IsolationLevel.Chaos)]
        [InlineData(IsolationLevel.Snapshot)]
        public void ALevelTheServerDoesNotKnowIsRefused(IsolationLevel level)
        {
            Assert.Throws<ArgumentException>(() => m_conn.BeginTransaction(level));
        }

        // The IDS form: SAVEPOINT s UNIQUE.
        [Fact]
        public void RollbackToASavepointDropsWhatCameAfterIt()
        {
            Execute("CREATE TABLE t (i INTEGER)");
            IfxTransaction transaction = m_conn.BeginTransaction();
            transaction.SetSavepoint("s1", true);
            IfxCommand insert = Command("INSERT INTO t VALUES (1)");
            insert.Transaction = transaction;
            insert.ExecuteNonQuery();
            transaction.Rollback("s1");
            transaction.Commit();
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM t")));
        }

        // A savepoint set by a statement of the transaction, not by SetSavepoint.
        [Fact]
        public void RollbackToASavepointTheTransactionDidNotSet()
        {
            Execute("CREATE TABLE t (i INTEGER)");
            IfxTransaction transaction = m_conn.BeginTransaction();
            foreach (string sql in new[] { "SAVEPOINT s1", "INSERT INTO t VALUES (1)" })
            {
                IfxCommand command = Command(sql);
                command.Transaction = transaction;
                command.ExecuteNonQuery();
            }
            transaction.Rollback("s1");
            transaction.Commit();
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM t")));
        }

        [Fact]
        public void ASecondTransactionOnTheConnectionIsRefused()
        {
            IfxTransaction first = m_conn.BeginTransaction();
            Assert.Throws<InvalidOperationException>(() => m_conn.BeginTransaction());
            first.Rollback();
        }
    }
}
