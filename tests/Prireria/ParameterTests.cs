/*
 * One table-driven theory creates a one-column table of a given type and inserts a single value
 * through a parameter. The parameter's type is either given or picked from the value, and the
 * value is read back with GetValue. Further tests check three things. Named markers bind by name,
 * whatever the order of the collection. A cloned command sends its parameters' values again.
 * Output and input-output directions are rejected with SQLSTATE HYC00.
 */
using System;
using System.Data;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // Parameters: the values of each C type TypeMap picks, NULL, named markers, output directions.
    public class ParameterTests : JobDatabase
    {
        // Column type, the parameter's IfxType (null: TypeMap picks the type from the value), the
        // value sent, and the value read back.
        public static TheoryData<string, IfxType?, object, object> Values => new TheoryData<string, IfxType?, object, object>
        {
            { "SMALLINT", null, (short)-5, (short)-5 },                                   // SHORT
            { "SMALLINT", null, true, (short)1 },                                         // SHORT (Boolean)
            { "INTEGER", null, (ushort)65535, 65535 },                                    // USHORT
            { "INTEGER", null, -123456, -123456 },                                        // LONG
            { "BIGINT", null, 4000000000u, 4000000000L },                                 // ULONG
            { "BIGINT", null, -(1L << 40), -(1L << 40) },                                 // BIGINT
            { "BIGINT", null, 9000000000000000000ul, 9000000000000000000L },              // UBIGINT
            { "REAL", null, 1.5f, 1.5f },                                                 // FLOAT
            { "DOUBLE", null, Math.PI, Math.PI },                                         // DOUBLE
            { "DECIMAL(12,3)", null, -1234.567m, -1234.567m },                            // DECIMAL_OLEDB
            { "DECIMAL(12,3)", null, new IfxDecimal(98.765m), 98.765m },                  // WCHAR (IfxDecimal)
            { "DATE", IfxType.Date, new DateTime(2024, 2, 29), new DateTime(2024, 2, 29) }, // TYPE_DATE
            { "TIME", null, new TimeSpan(13, 14, 15), new TimeSpan(13, 14, 15) },         // TYPE_TIME
            { "TIMESTAMP", null, new DateTime(2024, 2, 29, 13, 14, 15, 678), new DateTime(2024, 2, 29, 13, 14, 15, 678) }, // TYPE_TIMESTAMP
            { "VARCHAR(20)", null, "grüße", "grüße" },                                    // WCHAR
            { "VARBINARY(8)", null, new byte[] { 1, 2, 255 }, new byte[] { 1, 2, 255 } }, // BINARY
            { "DECFLOAT(34)", null, new IfxDecimalFloat(1.25m), 1.25m },                  // DECIMAL128
            { "INTEGER", IfxType.Integer, DBNull.Value, DBNull.Value },                   // NULL indicator
        };

        /// <summary>
        /// xUnit creates a new instance for each data row, so every case has its own database and
        /// creates table t afresh.
        /// </summary>
        [Theory]
        [MemberData(nameof(Values))]
        public void AValueGoesInThroughAParameterAndComesBack(string columnType, IfxType? type, object value, object expected)
        {
            Execute("CREATE TABLE t (c " + columnType + ")");
            IfxCommand insert = m_conn.CreateCommand();
            insert.CommandText = "INSERT INTO t VALUES (?)";
            // With no type given, the constructor taking the value lets the provider choose the
            // type from the value's .NET type; with a type given, the value is first set on the
            // next line, which is how DBNull reaches the typed INTEGER case.
            IfxParameter parameter = type.HasValue ? new IfxParameter("c", type.Value) : new IfxParameter("c", value);
            parameter.Value = value;
            insert.Parameters.Add(parameter);
            // ExecuteNonQuery returns the number of affected rows, so 1 means the row was
            // inserted.
            Assert.Equal(1, insert.ExecuteNonQuery());

            using (IfxDataReader reader = Command("SELECT c FROM t").ExecuteReader())
            {
                Assert.True(reader.Read());
                // The expected value may differ from the one sent: a Boolean comes back as short
                // 1, ushort 65535 as an int, a uint as a long, and IfxDecimal and IfxDecimalFloat
                // as decimal.
                Assert.Equal(expected, reader.GetValue(0));
            }
        }

        [Fact]
        public void NamedMarkersBindByNameWhateverTheOrderOfTheCollection()
        {
            Execute("CREATE TABLE t (i INTEGER, s VARCHAR(10))");
            Execute("INSERT INTO t VALUES (1, 'one'), (2, 'two')");
            IfxCommand command = m_conn.CreateCommand();
            // The markers appear as @s then @i, but the parameters are added as @i then @s, so a
            // count of 1 shows that each binds by its name.
            command.CommandText = "SELECT COUNT(*) FROM t WHERE s = @s AND i = @i";
            command.Parameters.Add(new IfxParameter("@i", 2));
            command.Parameters.Add(new IfxParameter("@s", "two"));
            Assert.Equal(1, Convert.ToInt32(command.ExecuteScalar()));
        }

        // A clone of an executed command binds the values its parameters hold.
        [Fact]
        public void AClonedCommandSendsTheSameValue()
        {
            Execute("CREATE TABLE t (s VARCHAR(10))");
            IfxCommand insert = Command("INSERT INTO t VALUES (?)", "one");
            Assert.Equal(1, insert.ExecuteNonQuery());
            // The clone is made through ICloneable after the first execution and is given no new
            // value, so the second row comes only from the parameter values it copied.
            Assert.Equal(1, ((IfxCommand)((ICloneable)insert).Clone()).ExecuteNonQuery());
            // Both inserts wrote 'one', so the count is 2.
            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM t WHERE s = 'one'")));
        }

        // SQLite has no statement that writes to a host variable: the driver refuses the records.
        [Theory]
        [InlineData(ParameterDirection.InputOutput)]
        [InlineData(ParameterDirection.Output)]
        public void OutputParametersAreRefusedByTheServer(ParameterDirection direction)
        {
            Execute("CREATE TABLE t (i INTEGER)");
            IfxCommand command = m_conn.CreateCommand();
            command.CommandText = "UPDATE t SET i = ?";
            // Parameters.Add with a name and an IfxType creates and returns the parameter, so its
            // direction and value are set on it afterwards.
            IfxParameter parameter = command.Parameters.Add("i", IfxType.Integer);
            parameter.Direction = direction;
            parameter.Value = 7;
            IfxException error = Assert.Throws<IfxException>(() => command.ExecuteNonQuery());
            // HYC00 is the ODBC SQLSTATE for an optional feature that is not implemented.
            Assert.Equal("HYC00", error.Errors[0].SQLState);
        }
    }
}
