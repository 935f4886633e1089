using System;
using System.Data;
using System.Threading;
using IBM.Data.DB2;
using IBM.Data.DB2Types;
using Xunit;

namespace Tests.DB2
{
    // ExecuteNonQuery / ExecuteScalar / ExecuteReader / ExecutePageReader, the reader's getters
    // and schema, the command behaviors, the command timeout and Cancel.
    public class CommandTests : JobDatabase
    {
        /// <summary>
        /// The recursive query has no stopping condition, so the count never finishes; the timeout
        /// and Cancel tests rely on it running until something interrupts it.
        /// </summary>
        private const string Runaway = "WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n) SELECT COUNT(*) FROM n";

        public CommandTests()
        {
            // xUnit builds a new instance for every test, so each test starts from an empty item
            // table.
            Execute("CREATE TABLE item (id INTEGER PRIMARY KEY, small SMALLINT, big BIGINT, price DECIMAL(10,2), ratio DOUBLE, name VARCHAR(20), made TIMESTAMP)");
        }

        private void AddTwoItems()
        {
            // One multi-row INSERT, so Execute reports 2. The value 9000000000 is beyond Int32
            // range to exercise GetInt64, and only the first timestamp carries milliseconds (123).
            Assert.Equal(2, Execute("INSERT INTO item VALUES (1, 7, 9000000000, 12.50, 0.25, 'bolt', '2024-05-06 07:08:09.123'), (2, 8, 1, 3.75, 1.5, 'nut', '2024-01-02 03:04:05')"));
        }

        [Fact]
        public void ReaderHandsOutTypedValues()
        {
            AddTwoItems();
            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM item")));
            using (DB2DataReader reader = Command("SELECT id, small, big, price, ratio, name, made FROM item ORDER BY id").ExecuteReader())
            {
                Assert.True(reader.HasRows);
                Assert.Equal("price", reader.GetName(3));
                // Asking for "NAME" finds the column named "name", so ordinal lookup is expected
                // to ignore case.
                Assert.Equal(5, reader.GetOrdinal("NAME"));
                Assert.True(reader.Read());
                Assert.Equal(1, reader.GetInt32(0));
                Assert.Equal((short)7, reader.GetInt16(1));
                Assert.Equal(9000000000L, reader.GetInt64(2));
                Assert.Equal(12.50m, reader.GetDecimal(3));
                Assert.Equal(0.25, reader.GetDouble(4));
                Assert.Equal("bolt", reader.GetString(5));
                Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9, 123), reader.GetDateTime(6));
                // The DB2 provider types must carry the same values as the plain getters above.
                Assert.Equal(12.50m, reader.GetDB2Decimal(3).Value);
                Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9, 123), reader.GetDB2TimeStamp(6).Value);
                Assert.True(reader.Read());
                Assert.Equal("nut", reader.GetString(5));
                Assert.False(reader.Read());
            }
        }

        // The key from the catalog; the declared sizes (the precision, characters).
        [Fact]
        public void KeyInfoSchemaNamesTheKeyFromTheCatalog()
        {
            using (DB2DataReader reader = Command("SELECT id, name, price FROM item").ExecuteReader(CommandBehavior.KeyInfo))
            {
                DataTable schema = reader.GetSchemaTable();
                Assert.Equal(typeof(int), schema.Rows[0]["DataType"]);
                // Only id is declared PRIMARY KEY, so row 0 is a key and row 1 is not.
                Assert.Equal(true, schema.Rows[0]["IsKey"]);
                Assert.Equal(false, schema.Rows[1]["IsKey"]);
                Assert.Equal("item", schema.Rows[1]["BaseTableName"]);
                Assert.Equal("name", schema.Rows[1]["BaseColumnName"]);
                Assert.Equal(20, schema.Rows[1]["ColumnSize"]);
                Assert.Equal(10, schema.Rows[2]["ColumnSize"]);
            }
        }

        // Key columns that have no base column name (expressions named as the table's columns)
        // take the names of their own index columns.
        [Fact]
        public void KeyInfoNamesEachKeyColumnAfterItsIndexColumn()
        {
            Execute("CREATE TABLE t (a INTEGER NOT NULL, b INTEGER NOT NULL, UNIQUE (a, b))");
            using (DB2DataReader reader = Command("SELECT a + 0 AS a, b + 0 AS b FROM t").ExecuteReader(CommandBehavior.KeyInfo))
            {
                DataTable schema = reader.GetSchemaTable();
                Assert.Equal("a", schema.Rows[0]["BaseColumnName"]);
                Assert.Equal("b", schema.Rows[1]["BaseColumnName"]);
            }
        }

        // A comment closed by "**/" ends there; the named markers after it bind by name.
        [Fact]
        public void NamedMarkersAfterABannerCommentBindByName()
        {
            AddTwoItems();
            DB2Command command = Command("SELECT id FROM item /** by name **/ WHERE name = @name AND small = @small");
            // The parameters are added in the opposite order to their markers. Positional binding
            // would compare name with 8 and find no row.
            command.Parameters.Add(new DB2Parameter("@small", 8));
            command.Parameters.Add(new DB2Parameter("@name", "nut"));
            Assert.Equal(2, Convert.ToInt32(command.ExecuteScalar()));
        }

        [Fact]
        public void NextResultMovesToTheNextStatement()
        {
            AddTwoItems();
            using (DB2DataReader reader = Command("SELECT name FROM item WHERE id = 1; SELECT name FROM item WHERE id = 99").ExecuteReader())
            {
                Assert.True(reader.Read());
                Assert.Equal("bolt", reader.GetString(0));
                // The second statement matches no row but still yields a result set, so NextResult
                // is true while HasRows is false.
                Assert.True(reader.NextResult());
                Assert.False(reader.HasRows);
                Assert.False(reader.NextResult());
            }
        }

        [Fact]
        public void BehaviorsLimitWhatTheReaderDoes()
        {
            AddTwoItems();
            // Two rows match, yet SingleRow must stop after the first.
            using (DB2DataReader reader = Command("SELECT name FROM item").ExecuteReader(CommandBehavior.SingleRow))
            {
                Assert.True(reader.Read());
                Assert.False(reader.Read());
            }
            using (DB2DataReader reader = Command("SELECT id, name FROM item").ExecuteReader(CommandBehavior.SchemaOnly))
            {
                Assert.Equal(2, reader.GetSchemaTable().Rows.Count);
                Assert.False(reader.Read());
            }
            DB2Connection other = new DB2Connection(ConnectionString);
            other.Open();
            // Disposing this reader must also close the connection it runs on.
            using (DB2DataReader reader = new DB2Command("SELECT name FROM item", other).ExecuteReader(CommandBehavior.CloseConnection))
            {
                reader.Read();
            }
            Assert.Equal(ConnectionState.Closed, other.State);
        }

        [Fact]
        public void APageReaderPastTheLastRowReadsNothing()
        {
            AddTwoItems();
            // Arguments 3 and 2 place the page beyond the two inserted rows.
            using (DB2DataReader reader = Command("SELECT id FROM item").ExecutePageReader(3, 2))
                Assert.False(reader.Read());
        }

        [Fact]
        public void CommandTimeoutEndsALongStatement()
        {
            DB2Command command = Command(Runaway);
            command.CommandTimeout = 1;
            DB2Exception error = Assert.Throws<DB2Exception>(() => command.ExecuteScalar());
            // HYT00 is the CLI timeout state, telling a timeout apart from the cancel below.
            Assert.Equal("HYT00", error.Errors[0].SQLState);
        }

        [Fact]
        public void ACancelWithNothingRunningLeavesTheNextExecuteAlone()
        {
            DB2Command command = Command("SELECT 42");
            // A Cancel with no statement in flight must not carry over to the next execution.
            command.Cancel();
            Assert.Equal(42, Convert.ToInt32(command.ExecuteScalar()));
        }

        [Fact]
        public void CancelEndsARunningStatement()
        {
            DB2Command command = Command(Runaway);
            // The 10-second timeout is only a backstop. The timer repeats every 300 ms in case one
            // tick lands before execution starts, and HY008 shows Cancel, not the timeout, ended
            // it.
            command.CommandTimeout = 10;
            using (new Timer(_ => command.Cancel(), null, 300, 300))
            {
                DB2Exception error = Assert.Throws<DB2Exception>(() => command.ExecuteScalar());
                Assert.Equal("HY008", error.Errors[0].SQLState);
            }
        }
    }
}
