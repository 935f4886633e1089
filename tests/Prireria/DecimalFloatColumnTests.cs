/*
 * Each test starts from a rates table with a 16-digit and a 34-digit DECFLOAT column. It fills the
 * table through typed parameters and reads every row back in id order. The values sent are
 * IfxDecimalFloat, a plain decimal, the infinity and NaN constants, and DBNull. The reader is
 * checked through GetIfxDecimalFloat, GetDecimal, GetValue and IsDBNull, so one round trip covers
 * both directions of the mapping.
 */
using System;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // IfxDecimalFloat through parameters (DECIMAL64/128) and the reader (DECFLOAT columns, the
    // decimal64/128 encoding in rows). SQLite keeps DECFLOAT values as REAL (15 significant
    // digits) or, for the special values, as text.
    public class DecimalFloatColumnTests : JobDatabase
    {
        public DecimalFloatColumnTests()
        {
            Execute("CREATE TABLE rates (id INTEGER, d16 DECFLOAT(16), d34 DECFLOAT(34))");
        }

        /// <summary>
        /// Command binds the id to the first marker, and the two DECFLOAT parameters are added
        /// after it, so the Add calls must follow the column order of the statement.
        /// </summary>
        private void Insert(int id, object d16, object d34)
        {
            IfxCommand insert = Command("INSERT INTO rates VALUES (?, ?, ?)", id);
            insert.Parameters.Add(new IfxParameter("d16", IfxType.DecimalFloat)).Value = d16;
            insert.Parameters.Add(new IfxParameter("d34", IfxType.DecimalFloat)).Value = d34;
            insert.ExecuteNonQuery();
        }

        [Fact]
        public void ValuesGoInAndComeBack()
        {
            // Each of rows 1 to 4 holds one kind of value, so the reads below check them row by
            // row: finite text, a decimal passed unwrapped, the special values, and a NULL.
            Insert(1, IfxDecimalFloat.Parse("123.45"), IfxDecimalFloat.Parse("-0.001"));
            Insert(2, 19.99m, IfxDecimalFloat.Parse("1.5E+300"));
            Insert(3, IfxDecimalFloat.PositiveInfinity, IfxDecimalFloat.NaN);
            Insert(4, DBNull.Value, IfxDecimalFloat.Parse("-7"));

            using (IfxDataReader reader = Command("SELECT d16, d34 FROM rates ORDER BY id").ExecuteReader())
            {
                Assert.Equal("DECFLOAT", reader.GetDataTypeName(0));
                Assert.True(reader.Read());
                Assert.Equal("123.45", reader.GetIfxDecimalFloat(0).ToString());
                Assert.Equal(-0.001m, reader.GetDecimal(1));
                Assert.True(reader.Read());
                Assert.Equal(19.99m, reader.GetValue(0));
                Assert.Equal("1.5E+300", reader.GetIfxDecimalFloat(1).ToString());
                Assert.True(reader.Read());
                // The special values are read only through GetIfxDecimalFloat, whose ToString
                // gives their names.
                Assert.Equal("Infinity", reader.GetIfxDecimalFloat(0).ToString());
                Assert.Equal("NaN", reader.GetIfxDecimalFloat(1).ToString());
                Assert.True(reader.Read());
                // Row 4 has a NULL d16, yet its d34 still reads as a number.
                Assert.True(reader.IsDBNull(0));
                Assert.Equal(-7m, reader.GetDecimal(1));
            }
        }
    }
}
