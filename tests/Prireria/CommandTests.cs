/*
 * Runs statements on the shared connection through the Execute, Scalar and Command helpers and
 * checks the command's execute methods and the data reader. Covered are the typed getters, batches
 * that yield several result sets, key information in the schema table, command behaviours, and
 * stopping a statement by timeout or Cancel. Endless serves where a statement must still be
 * running when it is interrupted.
 */
using System;
using System.Data;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // Commands: ExecuteNonQuery, ExecuteScalar, ExecuteReader and what the reader offers.
    public class CommandTests : JobDatabase
    {
        /// <summary>
        /// The recursive step has no stopping condition, so COUNT(*) never finishes; only a timeout
        /// or a cancel ends it.
        /// </summary>
        private const string Endless = "WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n) SELECT COUNT(*) FROM n";

        [Fact]
        public void TheReaderHandsBackTheRowsTyped()
        {
            // A CREATE TABLE reports -1 affected rows, while the two-row insert below reports 2.
            Assert.Equal(-1, Execute("CREATE TABLE item (id INTEGER, small SMALLINT, big BIGINT, price DECIMAL(10,2), ratio DOUBLE, name VARCHAR(20), made TIMESTAMP)"));
            Assert.Equal(2, Execute("INSERT INTO item VALUES (1, 7, 9000000000, 12.50, 0.25, 'bolt', '2024-05-06 07:08:09.123'), (2, 8, 1, 3.75, 1.5, 'nut', NULL)"));
            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM item")));

            using (IfxDataReader reader = Command("SELECT id, small, big, price, ratio, name, made FROM item ORDER BY id").ExecuteReader())
            {
                Assert.True(reader.HasRows);
                Assert.Equal("price", reader.GetName(3));
                // The name lookup ignores case: "NAME" finds the column name at ordinal 5.
                Assert.Equal(5, reader.GetOrdinal("NAME"));
                Assert.True(reader.Read());
                Assert.Equal(1, reader.GetInt32(0));
                Assert.Equal((short)7, reader.GetInt16(1));
                // 9000000000 is larger than Int32.MaxValue, so it fits only GetInt64.
                Assert.Equal(9000000000L, reader.GetInt64(2));
                Assert.Equal(12.50m, reader.GetDecimal(3));
                Assert.Equal(0.25, reader.GetDouble(4));
                Assert.Equal("bolt", reader.GetString(5));
                // The timestamp text keeps its milliseconds, 123.
                Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9, 123), reader.GetDateTime(6));
                Assert.Equal(12.50m, (decimal)reader.GetIfxDecimal(3));
                Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9, 123), reader.GetIfxDateTime(6).Value);
                Assert.True(reader.Read());
                // The second row's made was inserted as NULL, which shows both through IsDBNull
                // and through the provider type's IsNull.
                Assert.True(reader.IsDBNull(6));
                Assert.True(reader.GetIfxDateTime(6).IsNull);
                Assert.False(reader.Read());
            }
            using (IfxDataReader reader = Command("SELECT id FROM item WHERE id = 99").ExecuteReader())
            {
                Assert.False(reader.HasRows);
            }
        }

        [Fact]
        public void NextResultStepsThroughTheStatementsOfABatch()
        {
            Execute("CREATE TABLE t (i INTEGER)");
            // The INSERT yields no result set, so the reader starts at the first SELECT; t then
            // holds 1, so the second SELECT gives 2.
            using (IfxDataReader reader = Command("INSERT INTO t VALUES (1); SELECT i FROM t; SELECT i + 1 FROM t").ExecuteReader())
            {
                Assert.True(reader.Read());
                Assert.Equal(1, reader.GetInt32(0));
                Assert.True(reader.NextResult());
                Assert.True(reader.Read());
                Assert.Equal(2, reader.GetInt32(0));
                Assert.False(reader.NextResult());
            }
        }

        // The key columns come from the catalog calls behind KeyInfo: the primary key, else the
        // shortest unique index (a single-column one only on a NOT NULL column), else none.
        [Theory]
        [InlineData("CREATE TABLE t (a INTEGER PRIMARY KEY, b INTEGER, c TEXT)", "a")]
        [InlineData("CREATE TABLE t (a INTEGER, b INTEGER, c TEXT, PRIMARY KEY (c, b))", "b c")]
        [InlineData("CREATE TABLE t (a INTEGER, b INTEGER, c TEXT, UNIQUE (a, b), UNIQUE (a, b, c))", "a b")]
        [InlineData("CREATE TABLE t (a INTEGER, b INTEGER NOT NULL UNIQUE, c TEXT)", "b")]
        [InlineData("CREATE TABLE t (a INTEGER, b INTEGER, c TEXT)", "")]
        public void KeyInfoMarksTheKeyColumnsOfTheTable(string create, string keys)
        {
            // Cases: a primary key gives "a"; a composite key gives "b c", in select order rather
            // than its declared (c, b); of two unique indexes the two-column one wins; a NOT NULL
            // single-column unique gives "b"; no constraint gives "".
            Execute(create);
            using (IfxDataReader reader = Command("SELECT a, b, c FROM t").ExecuteReader(CommandBehavior.KeyInfo))
            {
                DataTable schema = reader.GetSchemaTable();
                string found = "";
                foreach (DataRow row in schema.Rows)
                {
                    Assert.Equal("t", row["BaseTableName"]);
                    // Key column names are joined with single spaces in the order of the schema
                    // rows.
                    if ((bool)row["IsKey"])
                        found += (found.Length > 0 ? " " : "") + row["ColumnName"];
                }
                Assert.Equal(keys, found);
            }
        }

        // Key columns that have no base column name (expressions named as the table's columns)
        // take the names of their own index columns.
        [Fact]
        public void KeyInfoNamesEachKeyColumnAfterItsIndexColumn()
        {
            Execute("CREATE TABLE t (a INTEGER NOT NULL, b INTEGER NOT NULL, UNIQUE (a, b))");
            using (IfxDataReader reader = Command("SELECT a + 0 AS a, b + 0 AS b FROM t").ExecuteReader(CommandBehavior.KeyInfo))
            {
                DataTable schema = reader.GetSchemaTable();
                // Both expressions are aliased a and b, matching the columns of the unique index
                // (a, b).
                Assert.Equal("a", schema.Rows[0]["BaseColumnName"]);
                Assert.Equal("b", schema.Rows[1]["BaseColumnName"]);
            }
        }

        [Fact]
        public void GetIfxDateTimeReadsTheTimeOfEachRow()
        {
            Execute("CREATE TABLE t (i INTEGER, at TIME)");
            Execute("INSERT INTO t VALUES (1, '07:08:09'), (2, '10:11:12')");
            using (IfxDataReader reader = Command("SELECT at FROM t ORDER BY i").ExecuteReader())
            {
                Assert.True(reader.Read());
                // Only the time of day is compared; the date part that GetIfxDateTime gives a TIME
                // value is not checked.
                Assert.Equal(new TimeSpan(7, 8, 9), reader.GetIfxDateTime(0).Value.TimeOfDay);
                Assert.True(reader.Read());
                Assert.Equal(new TimeSpan(10, 11, 12), reader.GetIfxDateTime(0).Value.TimeOfDay);
            }
        }

        // Rows read, and the connection's state once the reader is closed.
        [Theory]
        [InlineData(CommandBehavior.SingleRow, 1, ConnectionState.Open)]
        [InlineData(CommandBehavior.SchemaOnly, 0, ConnectionState.Open)]
        [InlineData(CommandBehavior.CloseConnection, 2, ConnectionState.Closed)]
        public void CommandBehaviorShapesTheReader(CommandBehavior behavior, int rows, ConnectionState after)
        {
            Execute("CREATE TABLE t (i INTEGER)");
            Execute("INSERT INTO t VALUES (1), (2)");
            int read = 0;
            using (IfxDataReader reader = Command("SELECT i FROM t").ExecuteReader(behavior))
            {
                // The schema table has one row even under SchemaOnly, where no data row is read.
                Assert.Equal(1, reader.GetSchemaTable().Rows.Count);
                while (reader.Read())
                    read++;
            }
            // SingleRow stops after one of the two rows; CloseConnection closes m_conn when the
            // reader is disposed.
            Assert.Equal(rows, read);
            Assert.Equal(after, m_conn.State);
        }

        [Fact]
        public void CommandTimeoutStopsAStatementThatRunsTooLong()
        {
            IfxCommand command = Command(Endless);
            // The timeout is in seconds; HYT00 is the timeout state, and the Scalar afterwards
            // shows the connection is still usable.
            command.CommandTimeout = 1;
            IfxException error = Assert.Throws<IfxException>(() => command.ExecuteScalar());
            Assert.Equal("HYT00", error.Errors[0].SQLState);
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT 1")));
        }

        [Fact]
        public void ACancelWithNothingRunningLeavesTheNextExecuteAlone()
        {
            IfxCommand command = Command("SELECT 42");
            // With nothing running, this cancel has nothing to stop and must not affect the
            // execute that follows.
            command.Cancel();
            Assert.Equal(42, Convert.ToInt32(command.ExecuteScalar()));
        }

        [Fact]
        public void CancelStopsARunningStatement()
        {
            IfxCommand command = Command(Endless);
            // The timer fires after 200 ms and then every 200 ms until disposed, so a cancel lands
            // while the query runs; HY008 is the operation-cancelled state.
            using (new System.Threading.Timer(_ => command.Cancel(), null, 200, 200))
            {
                IfxException error = Assert.Throws<IfxException>(() => command.ExecuteScalar());
                Assert.Equal("HY008", error.Errors[0].SQLState);
            }
        }
    }
}
