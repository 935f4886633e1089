/*
 * Checks DB2ResultSet cursors from ExecuteResultSet over a table holding ids 1 to 5. Scrollable
 * alone gives a static, read-only cursor; adding Updatable gives a keyset cursor that can delete
 * and insert; SkipDeleted makes moves pass over deleted rows. The constructor fills the table, and
 * Open runs the same id-ordered query for each test, so row positions equal ids until rows are
 * removed.
 */
using System;
using System.Data;
using System.Text;
using IBM.Data.DB2;
using Xunit;

namespace Tests.DB2
{
    // DB2Command.ExecuteResultSet with the scrollable and updatable options (DB2ResultSet,
    // DB2UpdatableRecord).
    public class ResultSetTests : JobDatabase
    {
        public ResultSetTests()
        {
            Execute("CREATE TABLE t (id INTEGER, name VARCHAR(10))");
            for (int i = 1; i <= 5; i++)
                Execute("INSERT INTO t VALUES (?, ?)", i, "n" + i);
        }

        private DB2ResultSet Open(DB2ResultSetOptions options)
        {
            return Command("SELECT id, name FROM t ORDER BY id").ExecuteResultSet(options);
        }

        // Moves report whether they landed on a row; the value is that row's.
        private static string At(DB2ResultSet rs, bool landed)
        {
            // A missed move writes a dash, so failed moves stay visible in the trace.
            return landed ? rs.GetValue(0).ToString() : "-";
        }

        [Fact]
        public void AScrollableCursorMovesAnywhere()
        {
            using (DB2ResultSet rs = Open(DB2ResultSetOptions.Scrollable))
            {
                Assert.Equal(DB2CursorType.Static, rs.CursorType);
                Assert.False(rs.Updatable);
                StringBuilder visited = new StringBuilder();
                visited.Append(At(rs, rs.ReadLast()));
                visited.Append(At(rs, rs.ReadFirst()));
                visited.Append(At(rs, rs.ReadAbsolute(3)));
                visited.Append(At(rs, rs.ReadRelative(-1)));
                visited.Append(At(rs, rs.Read()));
                visited.Append(At(rs, rs.ReadPrevious()));
                visited.Append(At(rs, rs.ReadAbsolute(9)));
                visited.Append(At(rs, rs.ReadPrevious()));
                // The trace is: last 5, first 1, absolute 3, relative -1 to 2, next 3, previous 2,
                // absolute 9 past the end giving a dash, then previous from beyond the end landing
                // on 5.
                Assert.Equal("513232-5", visited.ToString());
                // A cursor opened without Updatable refuses Delete.
                Assert.Throws<InvalidOperationException>(() => rs.Delete());
            }
        }

        [Fact]
        public void AnUpdatableCursorDeletesAndInserts()
        {
            using (DB2ResultSet rs = Open(DB2ResultSetOptions.Scrollable | DB2ResultSetOptions.Updatable))
            {
                Assert.Equal(DB2CursorType.Keyset, rs.CursorType);
                Assert.True(rs.Updatable);
                Assert.True(rs.ReadAbsolute(2));
                // Deletes id 2 through the cursor, so one row is affected.
                rs.Delete();
                Assert.Equal(1, rs.RecordsAffected);

                DB2UpdatableRecord record = rs.CreateRecord();
                record.SetInt32(0, 42);
                record.SetString(1, "added");
                rs.Insert(record);
                Assert.Equal(1, rs.RecordsAffected);

                // the deleted row stays a hole in the cursor; the inserted one is not in it
                Assert.True(rs.ReadFirst());
                // Next after the first row is the deleted id 2. It stays in the cursor as a hole
                // that reports IsDeleted and refuses reads.
                Assert.True(rs.Read());
                Assert.True(rs.IsDeleted);
                Assert.Throws<InvalidOperationException>(() => rs.GetString(1));
                Assert.True(rs.ReadLast());
                // The last row is still id 5, because the inserted row 42 does not join the
                // keyset.
                Assert.Equal(5, rs.GetInt32(0));
            }
            // The table again holds five rows: four of the originals plus 42. Id 2 is gone, so
            // asking for its name returns null.
            Assert.Equal(5, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM t")));
            Assert.Equal("added", Scalar("SELECT name FROM t WHERE id = 42"));
            Assert.Null(Scalar("SELECT name FROM t WHERE id = 2"));
        }

        // SkipDeleted steps over the holes; a row deleted by another statement meanwhile is a
        // concurrency violation.
        [Fact]
        public void DeletedRowsAreSkippedOrReported()
        {
            using (DB2ResultSet rs = Open(DB2ResultSetOptions.Updatable | DB2ResultSetOptions.SkipDeleted))
            {
                Assert.True(rs.ReadAbsolute(2));
                rs.Delete();
                Assert.True(rs.ReadFirst());
                // With SkipDeleted, next after id 1 passes over the hole at 2 and lands on 3.
                Assert.True(rs.Read());
                Assert.Equal(3, rs.GetInt32(0));

                // This delete runs as a separate statement, outside the cursor.
                Execute("DELETE FROM t WHERE id = 4");
                Assert.True(rs.Read());
                // Read still lands on id 4 even though another statement removed it, and deleting
                // it through the cursor raises DBConcurrencyException.
                Assert.Throws<DBConcurrencyException>(() => rs.Delete());
            }
        }
    }
}
