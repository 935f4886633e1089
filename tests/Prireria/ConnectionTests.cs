/*
 * Checks connection behaviour on the shared test database: a pooled reopen that returns the same
 * handle, switching databases and back, creating and dropping a database file through the pool
 * class, and the decimal rounding mode the connection reports.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // Connections and pooling, creating and dropping a database.
    public class ConnectionTests : JobDatabase
    {
        [Fact]
        public void AClosedConnectionIsHandedOutAgainFromThePool()
        {
            // Pooling=true: a Pooling=false seen earlier turns pooling off for the process (IfxConnPool._bPooling).
            IfxConnection conn = new IfxConnection(ConnectionString + ";Pooling=true;Connect Timeout=15");
            List<string> changes = new List<string>();
            // Each state change is recorded as "old>new", so the list shows two full open and
            // close cycles.
            conn.StateChange += (sender, e) => changes.Add(e.OriginalState + ">" + e.CurrentState);

            conn.Open();
            // The first open makes a new connection; after Close, the second open takes it back
            // from the pool with the same internal handle.
            Assert.False(conn.IsConnectionFromPool);
            Assert.Equal(m_db, conn.Database);
            IntPtr handle = conn.InternalConnectionHandle;
            conn.Close();
            conn.Open();
            Assert.True(conn.IsConnectionFromPool);
            Assert.Equal(handle, conn.InternalConnectionHandle);
            conn.Close();

            Assert.Equal(new[] { "Closed>Open", "Open>Closed", "Closed>Open", "Open>Closed" }, changes);
        }

        [Fact]
        public void ChangeDatabaseGoesThereAndBack()
        {
            string other = Path.ChangeExtension(m_db, ".b");
            // An empty file gives ChangeDatabase an existing target; it is deleted only after
            // switching back to m_db.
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
            // The file's existence is the only check of what InternalOperation17 did, and its
            // absence the only check of InternalOperation18.
            IfxConnPool.InternalOperation17(db, null, null, null, null, null);
            Assert.True(File.Exists(db));
            IfxConnPool.InternalOperation18(db, null, null, null, null);
            Assert.False(File.Exists(db));
        }

        [Fact]
        public void TheServerRoundsDecimalFloatsHalfEvenFromTheConnectOn() => Assert.Equal(IfxRoundingMode.HalfEven, m_conn.DecimalFloatRoundingMode);
    }
}
