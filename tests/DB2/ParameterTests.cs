/*
 * Checks how DB2Parameter values are bound. A table-driven theory sends one value per C type
 * through a one-column table and reads it back with Scalar. Other tests cover decimal floats,
 * timestamps with an offset, named and repeated markers, a missing parameter, array binding,
 * cloned commands and refused output directions. Each test makes its own table t on the fresh
 * database the base class opens, so tests never share rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IBM.Data.DB2;
using IBM.Data.DB2Types;
using Xunit;

namespace Tests.DB2
{
    // Input parameters by position and by name, each C type TypeMap picks for a value, and the
    // output directions the driver refuses.
    public class ParameterTests : JobDatabase
    {
        // C type, DB2Type (null: picked from the value), column, value, value read back.
        public static IEnumerable<object[]> CTypes()
        {
            yield return new object[] { "SHORT", DB2Type.SmallInt, "SMALLINT", (short)-5, (short)-5 };
            // With no DB2Type, the type is picked from the value. Unsigned values come back as a
            // wider signed type: 65535 comes back as an int and 4000000000 as a long.
            yield return new object[] { "USHORT", null, "INTEGER", (ushort)65535, 65535 };
            yield return new object[] { "LONG", DB2Type.Integer, "INTEGER", int.MinValue, int.MinValue };
            yield return new object[] { "ULONG", null, "BIGINT", 4000000000u, 4000000000L };
            yield return new object[] { "BIGINT", DB2Type.BigInt, "BIGINT", long.MaxValue, long.MaxValue };
            // 9000000000000000000 is below long.MaxValue, so it fits a BIGINT and comes back as a
            // long.
            yield return new object[] { "UBIGINT", null, "BIGINT", 9000000000000000000UL, 9000000000000000000L };
            yield return new object[] { "FLOAT", DB2Type.Real, "REAL", 1.5f, 1.5f };
            yield return new object[] { "DOUBLE", DB2Type.Double, "DOUBLE", Math.PI, Math.PI };
            yield return new object[] { "DECIMAL_OLEDB", DB2Type.Decimal, "DECIMAL(12,4)", -1234.5678m, -1234.5678m };
            yield return new object[] { "DECIMAL128", DB2Type.DecimalFloat, "DECFLOAT(34)", 12.25m, 12.25m };
            yield return new object[] { "WCHAR", DB2Type.VarChar, "VARCHAR(20)", "grüße", "grüße" };
            yield return new object[] { "BINARY", DB2Type.VarBinary, "VARBINARY(8)", new byte[] { 1, 2, 255 }, new byte[] { 1, 2, 255 } };
            yield return new object[] { "TYPE_DATE", DB2Type.Date, "DATE", new DateTime(2024, 2, 29), new DateTime(2024, 2, 29) };
            yield return new object[] { "TYPE_TIME", DB2Type.Time, "TIME", new TimeSpan(13, 14, 15), new TimeSpan(13, 14, 15) };
            // The value has 678 milliseconds, so the round trip must keep fractional seconds.
            yield return new object[] { "TYPE_TIMESTAMP", DB2Type.Timestamp, "TIMESTAMP", new DateTime(2024, 2, 29, 13, 14, 15, 678), new DateTime(2024, 2, 29, 13, 14, 15, 678) };
        }

        [Theory]
        [MemberData(nameof(CTypes))]
        public void EachCTypeGoesInAndComesBack(string cType, DB2Type? type, string column, object value, object expected)
        {
            Execute("CREATE TABLE t (v " + column + ")");
            DB2Command insert = m_conn.CreateCommand();
            insert.CommandText = "INSERT INTO t VALUES (?)";
            // The type-only constructor leaves no value, and the value constructor picks the type
            // itself; Value is set afterwards in both cases.
            DB2Parameter parameter = type.HasValue ? new DB2Parameter("v", type.Value) : new DB2Parameter("v", value);
            parameter.Value = value;
            insert.Parameters.Add(parameter);
            Assert.Equal(1, insert.ExecuteNonQuery());
            object actual = Scalar("SELECT v FROM t");
            // Equals on arrays compares references, so byte arrays are compared element by
            // element. The failure message names the C type and the value actually read.
            Assert.True(expected is byte[] ? ((byte[])expected).SequenceEqual((byte[])actual) : expected.Equals(actual),
                        cType + ": " + actual);
        }

        // DECIMAL64: a decimal float keeps its precision, and only one read from a DECFLOAT(16)
        // column has 16 digits.
        [Fact]
        public void ADecimalFloatOf16DigitsGoesAsDecimal64()
        {
            Execute("CREATE TABLE t (v DECFLOAT(16))");
            Execute("INSERT INTO t VALUES (-0.125)");
            DB2DecimalFloat value;
            using (DB2DataReader reader = Command("SELECT v FROM t").ExecuteReader())
            {
                reader.Read();
                // The value read from the DECFLOAT(16) column is sent straight back as the
                // parameter, so a count of 1 shows that no digits were lost either way.
                value = reader.GetDB2DecimalFloat(0);
            }
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM t WHERE v = ?", value)));
        }

        // TIMESTAMP_EXT_TZ: the clock time and its offset both arrive (SQLite gives UTC).
        [Fact]
        public void ATimestampWithOffsetArrivesWithItsZone()
        {
            DateTimeOffset value = new DateTimeOffset(2024, 2, 29, 13, 14, 15, 678, new TimeSpan(-5, -30, 0));
            // An offset of -05:30 means UTC is 5:30 later, so 13:14:15 becomes 18:44:15; %f keeps
            // the .678 seconds.
            Assert.Equal("2024-02-29 18:44:15.678", Scalar("SELECT strftime('%Y-%m-%d %H:%M:%f', ?)", value));
        }

        [Fact]
        public void NamedMarkersBindByName()
        {
            Execute("CREATE TABLE t (i INTEGER, v VARCHAR(10))");
            Execute("INSERT INTO t VALUES (?, ?)", 7, "seven");
            DB2Command select = m_conn.CreateCommand();
            select.CommandText = "SELECT COUNT(*) FROM t WHERE i = @i AND v = @v";
            // The parameters are added in the reverse order of their markers, so a count of 1
            // shows binding by name rather than by position.
            select.Parameters.Add(new DB2Parameter("@v", "seven"));
            select.Parameters.Add(new DB2Parameter("@i", 7));
            Assert.Equal(1, Convert.ToInt32(select.ExecuteScalar()));
        }

        [Fact]
        public void ANameUsedTwiceBindsTwice()
        {
            DB2Command command = m_conn.CreateCommand();
            command.CommandText = "SELECT @x + @x";
            command.Parameters.Add(new DB2Parameter("@x", 21));
            // Both markers take the one parameter, so the query computes 21 + 21 = 42.
            Assert.Equal(42, Convert.ToInt32(command.ExecuteScalar()));
        }

        // A marker left without a parameter is refused (07002), not taken as NULL.
        [Fact]
        public void AMarkerWithoutAParameterIsRefused()
        {
            Execute("CREATE TABLE t (a INTEGER, b INTEGER, c INTEGER)");
            DB2Exception error = Assert.Throws<DB2Exception>(() => Execute("INSERT INTO t VALUES (?, ?, ?)"));
            Assert.Equal("07002", error.Errors[0].SQLState);
            // The count of 0 shows the refusal came before any row reached the table.
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM t")));
        }

        // ArrayBindCount 3, a duplicate key in row 2: atomic (the default) keeps no row; otherwise
        // every row is tried and the failing one is reported by its row number.
        [Theory]
        [InlineData(true, 0)]
        [InlineData(false, 2)]
        public void ArrayInputIsAllOrNoneOrRowByRow(bool atomic, int kept)
        {
            Execute("CREATE TABLE t (id INTEGER PRIMARY KEY)");
            // The int array is one parameter holding three rows. Keys 1, 1, 2 make row 2 the
            // duplicate.
            DB2Command insert = Command("INSERT INTO t VALUES (?)", new[] { 1, 1, 2 });
            insert.ArrayBindCount = 3;
            insert.AtomicArrayInput = atomic;
            DB2Exception error = Assert.Throws<DB2Exception>(() => insert.ExecuteNonQuery());
            Assert.Equal("23505", error.Errors[0].SQLState);
            Assert.Equal(2, error.Errors[0].RowNumber);
            // Atomic input keeps none of the rows (0). Row by row keeps rows 1 and 3 (2).
            Assert.Equal(kept, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM t")));
        }

        // A clone of an executed command binds the values its parameters hold.
        [Fact]
        public void AClonedCommandSendsTheSameValue()
        {
            Execute("CREATE TABLE t (s VARCHAR(10))");
            DB2Command insert = Command("INSERT INTO t VALUES (?)", "one");
            Assert.Equal(1, insert.ExecuteNonQuery());
            // Clone is reached through ICloneable. The clone inserts 'one' again, so two rows
            // match.
            Assert.Equal(1, ((DB2Command)((ICloneable)insert).Clone()).ExecuteNonQuery());
            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM t WHERE s = 'one'")));
        }

        // SQLite has no routines to hand values back: the driver refuses output directions.
        [Theory]
        [InlineData(ParameterDirection.Output)]
        [InlineData(ParameterDirection.InputOutput)]
        public void OutputDirectionsAreRefused(ParameterDirection direction)
        {
            DB2Command command = m_conn.CreateCommand();
            command.CommandText = "SELECT ? * 2";
            DB2Parameter parameter = command.Parameters.Add("x", DB2Type.Integer);
            parameter.Direction = direction;
            parameter.Value = 21;
            // The refusal comes when the command executes, not when Direction is set.
            DB2Exception error = Assert.Throws<DB2Exception>(() => command.ExecuteNonQuery());
            Assert.Equal("HYC00", error.Errors[0].SQLState);
        }
    }
}
