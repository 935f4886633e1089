using System;
using System.Data;
using IBM.Data.DB2;
using Xunit;

namespace Tests.DB2
{
    // DB2ConnectionStringBuilder, and the keywords DB2Connection parses itself.
    public class ConnectionStringTests : JobDatabase
    {
        [Fact]
        public void BuilderSetsReadsAndRoundTrips()
        {
            DB2ConnectionStringBuilder builder = new DB2ConnectionStringBuilder();
            builder.Database = "stores";
            builder.Pooling = false;
            builder["uid"] = "bob";
            builder["Connect Timeout"] = 30;

            DB2ConnectionStringBuilder parsed = new DB2ConnectionStringBuilder(builder.ConnectionString);
            Assert.Equal("stores", parsed.Database);
            Assert.False(parsed.Pooling);
            Assert.Equal("bob", parsed.UserID);
            Assert.Equal("bob", parsed["User ID"]);
            Assert.Equal(30, parsed.Connect_Timeout);
            Assert.Equal(builder.ConnectionString, parsed.ConnectionString);
        }

        [Theory]
        [InlineData("Max Pool Size=-1", typeof(ArgumentException))]
        [InlineData("Pooling=maybe", typeof(ArgumentException))]
        [InlineData("Connect Timeout=soon", typeof(FormatException))]
        [InlineData("nosuch=1", typeof(ArgumentException))]
        public void BuilderRejectsABadValue(string connectionString, Type exceptionType)
        {
            Exception error = Assert.ThrowsAny<Exception>(() => new DB2ConnectionStringBuilder(connectionString));
            Assert.IsType(exceptionType, error);
        }

        [Fact]
        public void ConnectionTakesItsKeywords()
        {
            using (DB2Connection conn = new DB2Connection(ConnectionString + ";Connect Timeout=7;IsolationLevel=ReadUncommitted"))
            {
                Assert.Equal(7, conn.ConnectionTimeout);
                conn.Open();
                DB2Transaction transaction = conn.BeginTransaction();
                Assert.Equal(IsolationLevel.ReadUncommitted, transaction.IsolationLevel);
                transaction.Rollback();
            }
        }

        // A second database, an unclosed quote and a number that is none are refused.
        [Theory]
        [InlineData(";Database=other")]
        [InlineData(";CurrentSchema='abc")]
        [InlineData(";Connect Timeout=soon")]
        public void ConnectionRejectsABadValue(string extra)
        {
            Assert.Throws<ArgumentException>(() => new DB2Connection(ConnectionString + extra).Open());
        }
    }
}
