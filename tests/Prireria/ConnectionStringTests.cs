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

        // A double-quoted value may hold a ';', and ends at its closing quote.
        [Fact]
        public void TheConnectionTakesAQuotedValueWithASemicolon()
        {
            using (IfxConnection conn = new IfxConnection("Database=\"" + m_db + "\";Connect Timeout=7;PWD=\"pa;ss\""))
            {
                conn.Open();
                Assert.Equal(7, conn.ConnectionTimeout);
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
