using System;
using System.Collections.Generic;
using System.Data;
using IBM.Data.DB2;
using Xunit;

namespace Tests.DB2
{
    // DB2DataAdapter Fill / Update with the statements DB2CommandBuilder makes from the key the
    // catalog names (KeyInfo).
    public class DataAdapterTests : JobDatabase
    {
        public DataAdapterTests()
        {
            // xUnit makes a new instance for every test, so every test starts from these three
            // rows in its own file.
            Execute("CREATE TABLE part (id INTEGER NOT NULL PRIMARY KEY, name VARCHAR(20), qty INTEGER)");
            Execute("INSERT INTO part VALUES (1, 'bolt', 10), (2, 'nut', 20), (3, 'washer', 30)");
        }

        private string Parts()
        {
            // The inner ORDER BY id fixes the order of the concatenation. After the setup it gives
            // "1:bolt:10 2:nut:20 3:washer:30".
            return (string)Scalar("SELECT group_concat(id || ':' || name || ':' || qty, ' ') FROM (SELECT * FROM part ORDER BY id)");
        }

        [Fact]
        public void UpdateWritesInsertsUpdatesAndDeletes()
        {
            DB2DataAdapter adapter = new DB2DataAdapter("SELECT id, name, qty FROM part ORDER BY id", m_conn);
            DB2CommandBuilder builder = new DB2CommandBuilder(adapter);
            DataTable table = new DataTable();
            Assert.Equal(3, adapter.Fill(table));
            // KeyInfo names id as the key, so the generated DELETE finds the row by id.
            Assert.Contains("WHERE ( (id = ?)", builder.GetDeleteCommand().CommandText);

            List<string> events = new List<string>();
            adapter.RowUpdating += (sender, e) => events.Add("updating " + e.StatementType);
            adapter.RowUpdated += (sender, e) => events.Add("updated " + e.StatementType + " " + e.RecordsAffected);
            table.Rows[0]["qty"] = 11;
            table.Rows[1].Delete();
            table.Rows.Add(4, "screw", 40);
            // One row written per change gives 3: one update, one delete, one insert.
            Assert.Equal(3, adapter.Update(table));
            Assert.Equal("1:bolt:11 3:washer:30 4:screw:40", Parts());
            // Changes are sent in row order, not grouped by kind: the update of row 0, the delete
            // of row 1, then the added row.
            Assert.Equal(new[] { "updating Update", "updated Update 1", "updating Delete", "updated Delete 1", "updating Insert", "updated Insert 1" }, events);
        }

        [Fact]
        public void ARowChangedMeanwhileIsAConcurrencyViolation()
        {
            DB2DataAdapter adapter = new DB2DataAdapter("SELECT id, name, qty FROM part", m_conn);
            // Constructing the builder is enough. It attaches to the adapter and supplies its
            // UPDATE, INSERT and DELETE.
            new DB2CommandBuilder(adapter);
            DataTable table = new DataTable();
            adapter.Fill(table);
            // The row changes on the server after Fill. The UPDATE still compares the original qty
            // 30, matches no row, and the adapter throws.
            Execute("UPDATE part SET qty = 99 WHERE id = 3");
            table.Rows[2]["qty"] = 31;
            Assert.Throws<DBConcurrencyException>(() => adapter.Update(table));
            Assert.Equal(99, Convert.ToInt32(Scalar("SELECT qty FROM part WHERE id = 3")));
        }

        // Without a key column there is no row to name in UPDATE or DELETE.
        [Fact]
        public void NoKeyNoUpdateCommand()
        {
            Execute("CREATE TABLE loose (name VARCHAR(20))");
            DB2CommandBuilder builder = new DB2CommandBuilder(new DB2DataAdapter("SELECT name FROM loose", m_conn));
            Assert.NotNull(builder.GetInsertCommand());
            Assert.Throws<InvalidOperationException>(() => builder.GetUpdateCommand());
        }

        // Each row of a keyless table is refused on its own; none is deleted by its values.
        [Fact]
        public void NoKeyNoDeleteForAnyRow()
        {
            Execute("CREATE TABLE loose (id INTEGER, name VARCHAR(20))");
            // The two identical rows (2, 'b') could not be told apart by their values, so deleting
            // one by values could remove both.
            Execute("INSERT INTO loose VALUES (1, 'a'), (2, 'b'), (2, 'b')");
            DB2DataAdapter adapter = new DB2DataAdapter("SELECT id, name FROM loose", m_conn);
            new DB2CommandBuilder(adapter);
            // Without this, the first refused row would throw and the second would never be tried.
            adapter.ContinueUpdateOnError = true;
            DataTable table = new DataTable();
            adapter.Fill(table);
            table.Rows[0].Delete();
            table.Rows[1].Delete();
            adapter.Update(table);
            // All three rows remain.
            Assert.Equal(3, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM loose")));
        }
    }
}
