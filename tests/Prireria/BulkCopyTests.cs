/*
 * Copies a ten-row item table into a stock table through the bulk copy class and checks the result
 * with SQL aggregates. The constructor creates the empty destination and fills m_items with code
 * i, label "item"+i and cost i*1.25 for i from 1 to 10. Copy builds a copier on the test
 * connection aimed at stock, with optional source-to-destination name pairs. Tests vary the source
 * (a DataTable, a row array, readers from this or a second database file), the row-state filter,
 * the table lock, notifications and abort.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // IfxBulkCopy.WriteToServer from a DataTable, DataRow[] and an IDataReader, with column
    // mappings and the IfxRowsCopied notification; the rows go through the driver's bulk calls.
    public class BulkCopyTests : JobDatabase
    {
        /// <summary>
        /// Its columns are named unlike stock's, so mappings decide where a value goes; a copy
        /// without mappings relies on the columns lining up by position.
        /// </summary>
        private readonly DataTable m_items = new DataTable();

        public BulkCopyTests()
        {
            Execute("CREATE TABLE stock (id INTEGER, name VARCHAR(20), price DECIMAL(8,2))");
            m_items.Columns.Add("code", typeof(int));
            m_items.Columns.Add("label", typeof(string));
            m_items.Columns.Add("cost", typeof(decimal));
            for (int i = 1; i <= 10; i++)
                m_items.Rows.Add(i, "item" + i, i * 1.25m);
        }

        private IfxBulkCopy Copy(params string[] mappings)
        {
            IfxBulkCopy copy = new IfxBulkCopy(m_conn);
            copy.DestinationTableName = "stock";
            // Names are taken in pairs, source then destination; an odd trailing name is ignored,
            // and no names means no mappings.
            for (int i = 0; i + 1 < mappings.Length; i += 2)
                copy.ColumnMappings.Add(mappings[i], mappings[i + 1]);
            return copy;
        }

        [Fact]
        public void ADataTableIsCopiedThroughItsMappings()
        {
            List<int> notified = new List<int>();
            using (IfxBulkCopy copy = Copy("code", "id", "label", "name", "cost", "price"))
            {
                copy.NotifyAfter = 4;
                copy.IfxRowsCopied += (sender, e) => notified.Add(e.RowsCopied);
                copy.WriteToServer(m_items);
            }
            // With NotifyAfter 4 and 10 rows the event fires after rows 4 and 8; the last 2 rows
            // do not reach another multiple.
            Assert.Equal(new[] { 4, 8 }, notified);
            Assert.Equal(10, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM stock")));
            // The sum of i*1.25 for i from 1 to 10 is 55*1.25 = 68.75, so every cost landed in
            // price.
            Assert.Equal(68.75m, Convert.ToDecimal(Scalar("SELECT SUM(price) FROM stock")));
            Assert.Equal("item7", Scalar("SELECT name FROM stock WHERE id = 7"));
        }

        // Rows and readers: unmapped destination columns stay NULL; a reader is copied whole.
        [Fact]
        public void RowsAndReadersAreCopied()
        {
            using (IfxBulkCopy copy = Copy("code", "id", "label", "name"))
                copy.WriteToServer(new[] { m_items.Rows[2], m_items.Rows[4] });
            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM stock WHERE price IS NULL")));

            using (IfxBulkCopy copy = Copy())
                copy.WriteToServer(m_items.CreateDataReader());
            // 2 rows from the row array plus all 10 from the reader.
            Assert.Equal(12, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM stock")));

            string other = m_db + ".src";
            // An empty file is opened as a fresh second database to serve as a foreign source.
            File.WriteAllBytes(other, new byte[0]);
            try
            {
                using (IfxConnection source = new IfxConnection("Database=" + other))
                {
                    source.Open();
                    IfxCommand command = source.CreateCommand();
                    command.CommandText = "CREATE TABLE src (a INTEGER, b VARCHAR(10), c DECIMAL(8,2))";
                    command.ExecuteNonQuery();
                    command.CommandText = "INSERT INTO src VALUES (99, 'other', 9.5)";
                    command.ExecuteNonQuery();
                    command.CommandText = "SELECT a, b, c FROM src";
                    using (IDataReader reader = command.ExecuteReader())
                    using (IfxBulkCopy copy = Copy())
                        copy.WriteToServer(reader);
                }
            }
            finally
            {
                File.Delete(other);
            }
            // With no mappings, column c reaches price by position.
            Assert.Equal(9.5m, Convert.ToDecimal(Scalar("SELECT price FROM stock WHERE name = 'other'")));
        }

        [Fact]
        public void AnEmptyRowArrayCopiesNothing()
        {
            using (IfxBulkCopy copy = Copy())
                copy.WriteToServer(new DataRow[0]);
            // An empty array gives nothing to send, and the count stays 0.
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM stock")));
        }

        // One copy object, first from an IfxDataReader, then from another kind of reader.
        [Fact]
        public void ACopyTakesAnotherKindOfReaderAfterAnIfxDataReader()
        {
            string other = m_db + ".src";
            File.WriteAllBytes(other, new byte[0]);
            try
            {
                using (IfxConnection source = new IfxConnection("Database=" + other))
                using (IfxBulkCopy copy = Copy())
                {
                    source.Open();
                    IfxCommand command = source.CreateCommand();
                    command.CommandText = "SELECT 99, 'other', 9.5";
                    using (IDataReader reader = command.ExecuteReader())
                        copy.WriteToServer(reader);
                    copy.WriteToServer(m_items.CreateDataReader());
                }
            }
            finally
            {
                File.Delete(other);
            }
            // 1 row from the first reader plus 10 from the second.
            Assert.Equal(11, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM stock")));
        }

        // DataRowState is a set of flags: a row in any of the states named is copied.
        [Fact]
        public void RowsInAnyOfTheStatesNamedAreCopied()
        {
            // AcceptChanges marks all ten rows Unchanged, so only the three edits below carry
            // another state.
            m_items.AcceptChanges();
            m_items.Rows[0]["label"] = "changed";
            m_items.Rows[1].Delete();
            m_items.Rows.Add(11, "new", 1m);
            using (IfxBulkCopy copy = Copy("code", "id", "label", "name"))
                copy.WriteToServer(m_items, DataRowState.Added | DataRowState.Modified | DataRowState.Deleted);
            // Copied are the modified id 1, the deleted id 2 and the added id 11: 3 rows summing
            // to 1+2+11 = 14; the seven unchanged rows are left out.
            Assert.Equal("3:14", Scalar("SELECT COUNT(*) || ':' || SUM(id) FROM stock"));
        }

        // TableLock sends LOCK TABLE stock IN EXCLUSIVE MODE before the rows.
        [Fact]
        public void ACopyWithTableLockCopiesItsRows()
        {
            using (IfxBulkCopy copy = new IfxBulkCopy(m_conn, IfxBulkCopyOptions.TableLock))
            {
                copy.DestinationTableName = "stock";
                // No mappings: the table's three columns go to stock's by position.
                copy.WriteToServer(m_items);
            }
            Assert.Equal(10, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM stock")));
        }

        // Abort from the notification stops the copy and rolls its rows back.
        [Fact]
        public void AnAbortedCopyLeavesNoRows()
        {
            using (IfxBulkCopy copy = Copy())
            {
                copy.NotifyAfter = 3;
                // The first notification comes after 3 rows, so those three rows are written
                // before the abort and are absent afterwards.
                copy.IfxRowsCopied += (sender, e) => e.Abort = true;
                Assert.Throws<InvalidOperationException>(() => copy.WriteToServer(m_items));
            }
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM stock")));
        }
    }
}
