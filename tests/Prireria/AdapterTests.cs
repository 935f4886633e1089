/*
 * Exercises a data adapter whose insert, update and delete statements come from a command builder
 * attached to it. Adapter creates a part table, fills it with three rows and selects them ordered
 * by id. Tests fill a DataTable, change it, call Update, and then read the table back as one
 * "id:name:qty" string to compare with what they expect. Row-by-row and batched updates,
 * concurrency checks, FillSchema and keyless tables are covered.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // IfxDataAdapter with the statements IfxCommandBuilder generates from the key columns.
    public class AdapterTests : JobDatabase
    {
        /// <summary>
        /// id is NOT NULL PRIMARY KEY, which gives the builder a key for the WHERE clauses of its
        /// update and delete statements.
        /// </summary>
        private const string Part = "CREATE TABLE part (id INTEGER NOT NULL PRIMARY KEY, name VARCHAR(20), qty INTEGER)";

        private IfxDataAdapter Adapter(string create)
        {
            Execute(create);
            Execute("INSERT INTO part VALUES (1, 'bolt', 10), (2, 'nut', 20), (3, 'washer', 30)");
            IfxDataAdapter adapter = new IfxDataAdapter("SELECT id, name, qty FROM part ORDER BY id", m_conn);
            // The builder is not kept: constructing it with the adapter is what supplies the
            // adapter's generated commands.
            new IfxCommandBuilder(adapter);
            return adapter;
        }

        private string Contents()
        {
            // The inner ORDER BY sets the order the rows are concatenated in, e.g. "1:bolt:11
            // 3:washer:30 4:screw:40".
            return Convert.ToString(Scalar("SELECT group_concat(id || ':' || name || ':' || qty, ' ') FROM (SELECT * FROM part ORDER BY id)"));
        }

        [Fact]
        public void UpdateWritesBackInsertedChangedAndDeletedRows()
        {
            IfxDataAdapter adapter = Adapter(Part);
            List<string> events = new List<string>();
            adapter.RowUpdating += (sender, e) => events.Add("updating " + e.StatementType);
            adapter.RowUpdated += (sender, e) => events.Add("updated " + e.StatementType + " " + e.RecordsAffected);
            DataTable table = new DataTable();
            Assert.Equal(3, adapter.Fill(table));

            table.Rows[0]["qty"] = 11;
            table.Rows[1].Delete();
            table.Rows.Add(4, "screw", 40);
            // One modified, one deleted and one added row give 3; the events show the rows handled
            // in table order, update, delete, insert, each affecting one record.
            Assert.Equal(3, adapter.Update(table));

            Assert.Equal("1:bolt:11 3:washer:30 4:screw:40", Contents());
            Assert.Equal(new[] { "updating Update", "updated Update 1", "updating Delete", "updated Delete 1", "updating Insert", "updated Insert 1" }, events);
        }

        // In batches the rows go through the connection's chain (BeginChain, EndChain): a
        // statement's error comes at the end of its batch, and the chain is closed.
        [Fact]
        public void UpdateSendsTheRowsInBatches()
        {
            IfxDataAdapter adapter = Adapter(Part);
            DataTable table = new DataTable();
            adapter.Fill(table);
            adapter.UpdateBatchSize = 2;
            table.Rows[0]["qty"] = 11;
            table.Rows[1].Delete();
            table.Rows.Add(4, "screw", 40);
            Assert.Equal(3, adapter.Update(table));
            Assert.Equal("1:bolt:11 3:washer:30 4:screw:40", Contents());

            // Id 3 is already taken, so this insert breaks the primary key; 23505 is the standard
            // unique-violation state.
            table.Rows.Add(3, "copy", 0);
            Assert.Equal("23505", Assert.Throws<IfxException>(() => adapter.Update(table)).Errors[0].SQLState);
            Assert.False(m_conn.Chaining);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void ARowChangedMeanwhileIsAConcurrencyViolation(int batchSize)
        {
            IfxDataAdapter adapter = Adapter(Part);
            DataTable table = new DataTable();
            adapter.Fill(table);
            adapter.UpdateBatchSize = batchSize;
            // Row 2 now differs from the original qty 20 the adapter holds, so its update matches
            // no row and counts as a violation; row 1, which comes first, is still written at both
            // batch sizes.
            Execute("UPDATE part SET qty = 99 WHERE id = 2");

            table.Rows[0]["qty"] = 11;
            table.Rows[1]["qty"] = 21;
            Assert.Throws<DBConcurrencyException>(() => adapter.Update(table));
            Assert.Equal("1:bolt:11 2:nut:99 3:washer:30", Contents());
        }

        // FillSchema from what the table declares; a column on the outer side of a join can be NULL.
        [Fact]
        public void FillSchemaTakesTheDeclaredColumns()
        {
            // AUTOINCREMENT, a length of 20 and DECIMAL(9,2) NOT NULL give FillSchema an
            // auto-increment key, a maximum length and a non-nullable column to report.
            IfxDataAdapter adapter = Adapter("CREATE TABLE part (id INTEGER PRIMARY KEY AUTOINCREMENT, name VARCHAR(20), qty DECIMAL(9,2) NOT NULL)");
            DataTable table = new DataTable();
            adapter.FillSchema(table, SchemaType.Source);
            Assert.Equal(new[] { table.Columns["id"] }, table.PrimaryKey);
            Assert.True(table.Columns["id"].AutoIncrement);
            Assert.Equal(new[] { true, false }, new[] { table.Columns["name"].AllowDBNull, table.Columns["qty"].AllowDBNull });
            Assert.Equal(20, table.Columns["name"].MaxLength);
            // ON 0 never matches, so p.qty comes only from the outer side of the join and can be
            // NULL despite its NOT NULL; ColumnSize 9 is the declared precision.
            using (IfxDataReader reader = Command("SELECT p.qty FROM part LEFT JOIN part p ON 0").ExecuteReader())
            {
                DataRow column = reader.GetSchemaTable().Rows[0];
                Assert.Equal(9, column["ColumnSize"]);
                Assert.Equal(true, column["AllowDBNull"]);
            }
        }

        [Fact]
        public void WithoutAKeyNoUpdateCommandIsGenerated()
        {
            // No primary key or unique index: the INSERT can still be built, but an UPDATE has no
            // key for its WHERE clause.
            IfxDataAdapter adapter = Adapter("CREATE TABLE part (id INTEGER, name VARCHAR(20), qty INTEGER)");
            IfxCommandBuilder builder = new IfxCommandBuilder(adapter);
            adapter.Fill(new DataTable());
            Assert.StartsWith("INSERT INTO", builder.GetInsertCommand().CommandText);
            Assert.Throws<InvalidOperationException>(() => builder.GetUpdateCommand());
        }

        // Each row of a keyless table is refused on its own; none is deleted by its values.
        [Fact]
        public void WithoutAKeyNoRowIsDeleted()
        {
            IfxDataAdapter adapter = Adapter("CREATE TABLE part (id INTEGER, name VARCHAR(20), qty INTEGER)");
            // Lets Update go on to the second refused row after the first instead of throwing.
            adapter.ContinueUpdateOnError = true;
            Execute("INSERT INTO part VALUES (2, 'nut', 20)");
            DataTable table = new DataTable();
            adapter.Fill(table);
            table.Rows[0].Delete();
            table.Rows[1].Delete();
            adapter.Update(table);
            // 3 rows from Adapter plus the second id 2 give 4, so neither deletion removed
            // anything.
            Assert.Equal(4, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM part")));
        }
    }
}
