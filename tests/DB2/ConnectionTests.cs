using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using IBM.Data.DB2;
using IBM.Data.DB2Types;
using Xunit;

namespace Tests.DB2
{
    // Open/Close, the pool, the database of an open connection, StateChange (ServerType and
    // ServerVersion: ProviderTests), creating and dropping a database, the server's values.
    public class ConnectionTests : JobDatabase
    {
        [Fact]
        public void ClosedConnectionGoesBackToThePoolAndComesOutAgain()
        {
            DB2Connection conn = new DB2Connection(ConnectionString);
            List<string> changes = new List<string>();
            // Each transition is logged as "Original>Current", so the final list also proves that
            // closing a pooled connection raises StateChange just as a real disconnect does.
            conn.StateChange += (sender, e) => changes.Add(e.OriginalState + ">" + e.CurrentState);
            conn.Open();
            Assert.Equal(ConnectionState.Open, conn.State);
            // Only the file names are compared, ignoring case, so a different directory form or
            // letter case in Database does not fail the check.
            Assert.Equal(Path.GetFileName(m_db).ToUpperInvariant(), Path.GetFileName(conn.Database).ToUpperInvariant());
            // This handle is taken before Close. The reopen must hand back the same one, showing
            // the pooled connection was reused rather than a new one made.
            IntPtr handle = conn.InternalConnectionHandle;
            conn.Close();
            Assert.Equal(ConnectionState.Closed, conn.State);
            conn.Open();
            Assert.True(conn.IsConnectionFromPool);
            Assert.Equal(handle, conn.InternalConnectionHandle);
            conn.Close();
            Assert.Equal(new[] { "Closed>Open", "Open>Closed", "Closed>Open", "Open>Closed" }, changes);
        }

        [Fact]
        public void WithoutPoolingCloseDisconnects()
        {
            // With pooling off, the second Open has to make a fresh connection, so
            // IsConnectionFromPool stays false.
            DB2Connection conn = new DB2Connection(ConnectionString + ";Pooling=false");
            conn.Open();
            conn.Close();
            conn.Open();
            Assert.False(conn.IsConnectionFromPool);
            conn.Close();
        }

        // The pool keeps the password encrypted; the reopen switches the user with it decrypted.
        [Fact]
        public void APooledTrustedContextConnectionReopens()
        {
            DB2Connection conn = new DB2Connection(ConnectionString + ";TrustedContextSystemUserID=sys;TrustedContextSystemPassword=syspw;UID=user;PWD=secret;Pooling=true");
            conn.Open();
            conn.Close();
            conn.Open();
            Assert.True(conn.IsConnectionFromPool);
            conn.Close();
        }

        [Fact]
        public void ChangeDatabaseGoesThereAndBack()
        {
            // The second database sits beside the first under another extension. An empty file is
            // enough, because an empty file is an empty database.
            string other = Path.ChangeExtension(m_db, ".b");
            File.WriteAllBytes(other, new byte[0]);
            m_conn.ChangeDatabase(other);
            Assert.Equal(other, m_conn.Database);
            m_conn.ChangeDatabase(m_db);
            Assert.Equal(m_db, m_conn.Database);
            File.Delete(other);
        }

        // On an attachment to the server: a database is a SQLite file.
        [Fact]
        public void CreateDatabaseThenDropIt()
        {
            string db = m_db + ".new";
            // The first call on a new path must succeed. The same call on that path below must
            // fail.
            DB2ConnPool.InternalOperation17(db, null, null, null, null, null);
            // Pooling is off and the connection is disposed at once, so the pool keeps no
            // connection to this database while it is dropped.
            using (DB2Connection conn = new DB2Connection("Database=" + db + ";Pooling=false"))
                conn.Open();
            // A second create on a path that already exists is refused with 42710.
            Assert.Equal("42710", Assert.Throws<DB2Exception>(() => DB2ConnPool.InternalOperation17(db, null, null, null, null, null)).Errors[0].SQLState);
            DB2ConnPool.InternalOperation18(db, null, null, null, null);
            Assert.False(File.Exists(db));
        }

        // What the server holds for a connection from the connect on, and the SQLCA of its last call.
        [Fact]
        public void ServerValuesOfTheConnection()
        {
            Assert.Equal(DB2RoundingMode.HalfEven, m_conn.DecimalFloatRoundingMode);
            Assert.Matches(@"^3\.\d+\.\d+$", m_conn.ServerFunctionalLevel);
            // getsqlcaid gives the eight characters "SQLCA   " (SQLCA and three blanks). Joined to
            // the five-character state of a successful last call, 00000, it reads "SQLCA   00000".
            Assert.Equal("SQLCA   00000", m_conn.GetCAInfo().getsqlcaid() + m_conn.GetCAInfo().getsqlstate());
        }

        [Fact]
        public void AClosedConnectionRunsNothing()
        {
            DB2Connection conn = new DB2Connection(ConnectionString);
            // The connection is never opened, so the command is refused with
            // InvalidOperationException rather than a DB2Exception.
            Assert.Throws<InvalidOperationException>(() => new DB2Command("SELECT 1", conn).ExecuteScalar());
        }
    }
}
