/*
 * Checks how the provider reports database failures and warnings. A failing statement throws a
 * DB2Exception whose Errors entries carry the SQLSTATE, the native code and the message. A warning
 * lets the statement finish and is delivered through the connection's InfoMessage event.
 */
using System;
using System.Collections.Generic;
using IBM.Data.DB2;
using Xunit;

namespace Tests.DB2
{
    // DB2Exception with its Errors (SQLSTATE, native code), and InfoMessage for warnings.
    public class ErrorTests : JobDatabase
    {
        [Fact]
        public void AnErrorCarriesItsStateAndNativeCode()
        {
            Execute("CREATE TABLE t (id INTEGER PRIMARY KEY)");
            Execute("INSERT INTO t VALUES (1)");
            // Key 1 is already in the table, so this second insert breaks the primary key, and
            // Execute lets the DB2Exception escape to Assert.Throws.
            DB2Exception error = Assert.Throws<DB2Exception>(() => Execute("INSERT INTO t VALUES (1)"));
            Assert.Single(error.Errors);
            Assert.Equal("23505", error.Errors[0].SQLState);
            Assert.Equal(-1555, error.Errors[0].NativeError);   // SQLITE_CONSTRAINT_PRIMARYKEY
            Assert.Contains("UNIQUE constraint failed: t.id", error.Errors[0].Message);
        }

        // A warning does not fail the statement; it reaches the InfoMessage handlers.
        [Fact]
        public void AWarningIsAnInfoMessage()
        {
            Execute("CREATE TABLE a (x INTEGER)");
            Execute("CREATE TABLE b (y INTEGER)");
            Execute("INSERT INTO a VALUES (1), (2)");
            Execute("INSERT INTO b VALUES (2), (3)");
            List<DB2Error> infos = new List<DB2Error>();
            // The handler is attached before the join runs so that it catches the warning raised
            // during that query; each DB2Error is copied into a list that outlives the handler
            // call.
            m_conn.InfoMessage += (sender, e) => infos.AddRange(CopyErrors(e.Errors));
            // Only x = 2 is in both tables, so the join yields the single value 2.
            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT a.x FROM a, b WHERE a.x = b.y")));
            DB2Error warning = Assert.Single(infos);
            Assert.Equal("01000", warning.SQLState);
            Assert.Contains("automatic index", warning.Message);
        }

        private static IEnumerable<DB2Error> CopyErrors(DB2ErrorCollection errors)
        {
            foreach (DB2Error error in errors)
                yield return error;
        }
    }
}
