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

        [Fact]
        public void ASecondTransactionOnTheConnectionIsRefused()
        {
            IfxTransaction first = m_conn.BeginTransaction();
            Assert.Throws<InvalidOperationException>(() => m_conn.BeginTransaction());
            first.Rollback();
        }
    }
}
