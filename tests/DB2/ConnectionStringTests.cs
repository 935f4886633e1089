using System;
using System.Data;
using IBM.Data.DB2;
using Xunit;

namespace Tests.DB2
{
    // DB2ConnectionStringBuilder, and the keywords DB2Connection parses itself.
    public class ConnectionStringTests : JobDatabase
    {
        [Theory]
        [InlineData("Max Pool Size=-1", typeof(ArgumentException))]
        [InlineData("Pooling=maybe", typeof(ArgumentException))]
        [InlineData("Connect Timeout=soon", typeof(FormatException))]
        [InlineData("nosuch=1", typeof(ArgumentException))]
        public void BuilderRejectsABadValue(string connectionString, Type exceptionType)
        {
            Exception error = Assert.ThrowsAny<Exception>(() => new DB2ConnectionStringBuilder(connectionString));
            // The expected type arrives as data, so ThrowsAny catches the exception and IsType
            // then requires that exact type.
            Assert.IsType(exceptionType, error);
        }

        [Fact]
        public void ConnectionTakesItsKeywords()
        {
            using (DB2Connection conn = new DB2Connection(ConnectionString + ";Connect Timeout=7;IsolationLevel=ReadUncommitted"))
            {
                Assert.Equal(7, conn.ConnectionTimeout);
                conn.Open();
                // The IsolationLevel keyword becomes the level of a transaction begun without an
                // argument.
                DB2Transaction transaction = conn.BeginTransaction();
                Assert.Equal(IsolationLevel.ReadUncommitted, transaction.IsolationLevel);
                transaction.Rollback();
            }
        }

        // A double-quoted value may hold a ';', and ends at its closing quote.
        [Fact]
        public void ConnectionTakesAQuotedValueWithASemicolon()
        {
            using (DB2Connection conn = new DB2Connection("Database=\"" + m_db + "\";Connect Timeout=7;PWD=\"pa;ss\""))
            {
                conn.Open();
                // Connect Timeout after the quoted password still reads 7, so parsing resumed
                // after the closing quote.
                Assert.Equal(7, conn.ConnectionTimeout);
            }
        }

        // A second database, an unclosed quote and a number that is none are refused.
        [Theory]
        [InlineData(";Database=other")]
        [InlineData(";CurrentSchema='abc")]
        [InlineData(";Connect Timeout=soon")]
        public void ConnectionRejectsABadValue(string extra)
        {
            // These errors are expected at Open, all as ArgumentException, even the bad number the
            // builder reports as FormatException.
            Assert.Throws<ArgumentException>(() => new DB2Connection(ConnectionString + extra).Open());
        }
    }
}
