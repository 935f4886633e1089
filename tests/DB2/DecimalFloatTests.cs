using System;
using IBM.Data.DB2;
using IBM.Data.DB2Types;
using Xunit;

namespace Tests.DB2
{
    // DB2DecimalFloat through parameters and the reader (DECFLOAT(34) as decimal128, DECFLOAT(16)
    // as decimal64). SQLite keeps a DECFLOAT column as REAL, so the values have at most 15 digits.
    public class DecimalFloatTests : JobDatabase
    {
        [Fact]
        public void DecimalFloatsInAndOut()
        {
            Execute("CREATE TABLE rates (id INTEGER, r34 DECFLOAT(34), r16 DECFLOAT(16))");
            Execute("INSERT INTO rates VALUES (?, ?, ?)", 1, DB2DecimalFloat.Parse("12345.6789"), DB2DecimalFloat.Parse("-1.23E-7"));
            Execute("INSERT INTO rates VALUES (?, ?, ?)", 2, new DB2DecimalFloat(12.5m), DBNull.Value);

            using (DB2DataReader reader = Command("SELECT r34, r16 FROM rates ORDER BY id").ExecuteReader())
            {
                Assert.True(reader.Read());
                Assert.Equal("12345.6789", reader.GetDB2DecimalFloat(0).ToString());
                Assert.Equal("-1.23E-7", reader.GetDB2DecimalFloat(1).ToString());
                Assert.True(reader.Read());
                Assert.Equal(12.5m, reader.GetDecimal(0));
                Assert.True(reader.GetDB2DecimalFloat(1).IsNull);
            }
            Assert.Equal(1, Convert.ToInt32(Command("SELECT COUNT(*) FROM rates WHERE r34 > ?", DB2DecimalFloat.Parse("100")).ExecuteScalar()));
        }
    }
}
