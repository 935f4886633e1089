using System;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // Connection strings: IfxConnectionStringBuilder, and the keywords IfxConnection parses when its
    // ConnectionString is set.
    public class ConnectionStringTests : JobDatabase
    {
        [Fact]
        public void TheBuilderKeepsItsKeywordsThroughItsConnectionString()
        {
            IfxConnectionStringBuilder builder = new IfxConnectionStringBuilder();
            builder.Database = "stores";
            builder.Pooling = false;
            builder.MaxPoolSize = 10;
            builder["Connect Timeout"] = 30;

            IfxConnectionStringBuilder parsed = new IfxConnectionStringBuilder(builder.ConnectionString);
            Assert.Equal("stores", parsed.Database);
            Assert.False(parsed.Pooling);
            Assert.Equal(10, parsed.MaxPoolSize);
            Assert.Equal(30, parsed.Connect_Timeout);
            Assert.Equal(builder.ConnectionString, parsed.ConnectionString);
        }

        [Fact]
        public void TheBuilderRejectsANegativePoolSize()
        {
            IfxConnectionStringBuilder builder = new IfxConnectionStringBuilder();
            Assert.Throws<ArgumentException>(() => builder.MaxPoolSize = -1);
        }

        [Fact]
        public void TheConnectionTakesItsTimeoutFromTheString()
        {
            using (IfxConnection conn = new IfxConnection(ConnectionString + ";Connect Timeout=7"))
            {
                conn.Open();
                Assert.Equal(7, conn.ConnectionTimeout);
                Assert.Equal(m_db, conn.Database);
            }
        }

        // A number that does not parse, a negative pool size, a keyword the provider does not know.
        [Theory]
        [InlineData("Connect Timeout=soon")]
        [InlineData("Max Pool Size=-3")]
        [InlineData("Colour=blue")]
        public void TheConnectionRejectsABadKeywordOrValue(string keyword)
        {
            IfxConnection conn = new IfxConnection();
            Assert.Throws<ArgumentException>(() => conn.ConnectionString = ConnectionString + ";" + keyword);
        }
    }
}
