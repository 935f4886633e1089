/*
 * Two tests run statements through the Execute and Scalar helpers and check how the outcome
 * surfaces. A rejected INSERT throws IfxException with exactly one error carrying SQLSTATE, native
 * code and message. A join that only warns succeeds and delivers its warning through the
 * connection's InfoMessage event.
 */
using System;
using System.Collections.Generic;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // Errors as IfxException with the server's diagnostics, warnings as InfoMessage.
    public class ErrorTests : JobDatabase
    {
        [Fact]
        public void AConstraintViolationCarriesItsDiagnostic()
        {
            Execute("CREATE TABLE u (k INTEGER PRIMARY KEY)");
            Execute("INSERT INTO u VALUES (1)");
            // The second INSERT repeats key 1, so the primary key rejects it.
            IfxException error = Assert.Throws<IfxException>(() => Execute("INSERT INTO u VALUES (1)"));
            Assert.Single(error.Errors);
            Assert.Equal("23505", error.Errors[0].SQLState);
            Assert.Equal(-1555, error.Errors[0].NativeError);   // SQLITE_CONSTRAINT_PRIMARYKEY
            Assert.Contains("UNIQUE constraint failed: u.k", error.Errors[0].Message);
            // The exception's own Message includes the text of its first error.
            Assert.Contains(error.Errors[0].Message, error.Message);
        }

        // SQLite warns when its query plan builds an automatic index: the statement runs and the
        // warning comes as InfoMessage.
        [Fact]
        public void AWarningComesAsInfoMessage()
        {
            Execute("CREATE TABLE a (x INTEGER)");
            Execute("CREATE TABLE b (y INTEGER)");
            Execute("INSERT INTO a VALUES (1), (2)");
            Execute("INSERT INTO b VALUES (2), (3)");
            List<IfxError> warnings = new List<IfxError>();
            // The handler is attached before the query so that a warning raised while it runs is
            // captured; one event may carry several errors.
            m_conn.InfoMessage += (sender, e) => warnings.AddRange(System.Linq.Enumerable.Cast<IfxError>(e.Errors));

            // Only x = 2 has a match in b, so the scalar is 2.
            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT a.x FROM a, b WHERE a.x = b.y")));
            IfxError warning = Assert.Single(warnings);
            Assert.Equal("01000", warning.SQLState);
            Assert.Equal(284, warning.NativeError);   // SQLITE_WARNING_AUTOINDEX
            Assert.Contains("automatic index", warning.Message);
        }
    }
}
