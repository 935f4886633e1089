using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using IBM.Data.DB2;
using Xunit;

namespace Tests.DB2
{
    // Open/Close, the pool, the database of an open connection, StateChange (ServerType and
    // ServerVersion: ProviderTests).
    public class ConnectionTests : JobDatabase
    {
        [Fact]
        public void ClosedConnectionGoesBackToThePoolAndComesOutAgain()
        {
            DB2Connection conn = new DB2Connection(ConnectionString);
            List<string> changes = new List<string>();
            conn.StateChange += (sender, e) => changes.Add(e.OriginalState + ">" + e.CurrentState);
            conn.Open();
            Assert.Equal(ConnectionState.Open, conn.State);
            Assert.Equal(Path.GetFileName(m_db).ToUpperInvariant(), Path.GetFileName(conn.Database).ToUpperInvariant());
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
            string other = Path.ChangeExtension(m_db, ".b");
            File.WriteAllBytes(other, new byte[0]);
            m_conn.ChangeDatabase(other);
            Assert.Equal(other, m_conn.Database);
            m_conn.ChangeDatabase(m_db);
            Assert.Equal(m_db, m_conn.Database);
            File.Delete(other);
        }

        [Fact]
        public void AClosedConnectionRunsNothing()
        {
            DB2Connection conn = new DB2Connection(ConnectionString);
            Assert.Throws<InvalidOperationException>(() => new DB2Command("SELECT 1", conn).ExecuteScalar());
        }
    }
}
