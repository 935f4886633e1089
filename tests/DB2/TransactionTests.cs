using System;
using System.Data;
using IBM.Data.DB2;
using Xunit;

namespace Tests.DB2
{
    // Isolation levels of BeginTransaction (commit and rollback: ProviderTests).
    public class TransactionTests : JobDatabase
    {
        // While a transaction is pending, a command must run in it.
        [Fact]
        public void ACommandOutsideThePendingTransactionIsRefused()
        {
            DB2Transaction transaction = m_conn.BeginTransaction();
            Assert.Throws<InvalidOperationException>(() => Scalar("SELECT 1"));
            transaction.Rollback();
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT 1")));
        }

        // Chaos (no commit) is for DB2 for i servers only.
        [Fact]
        public void ChaosIsRefused()
        {
            Assert.Throws<ArgumentException>(() => m_conn.BeginTransaction(IsolationLevel.Chaos));
        }
    }
}
