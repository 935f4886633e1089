/*
 * Uses the provider through the generic ADO.NET factory. A registration row built by hand goes to
 * DbProviderFactories.GetFactory, and the factory's connection, command and data-source enumerator
 * are used the way any DbProviderFactory consumer would use them. Catalog writes a temporary
 * driver configuration file and points DB2DSDRIVER_CFG_PATH at it for the length of a using block,
 * so the enumerator and alias resolution read that file. The variable is process-wide, so these
 * tests join a collection whose parallelization is disabled.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using IBM.Data.DB2;
using Xunit;

namespace Tests.DB2
{
    // DB2Factory as DbProviderFactories hands it out for its registration row (the row
    // db2nmpcfg writes into machine.config). Alone: the tests name the driver's catalog file in
    // the environment of the process.
    [CollectionDefinition(nameof(FactoryTests), DisableParallelization = true)]
    public class FactoryTestsAlone
    {
    }

    [Collection(nameof(FactoryTests))]
    public class FactoryTests : JobDatabase
    {
        private static DbProviderFactory Factory()
        {
            // A row made from the table of registered classes has the column layout GetFactory
            // reads; the row is never added to that table.
            DataTable classes = DbProviderFactories.GetFactoryClasses();
            DataRow row = classes.NewRow();
            row["Name"] = "IBM DB2 .NET Data Provider";
            row["InvariantName"] = "IBM.Data.DB2";
            row["AssemblyQualifiedName"] = typeof(DB2Factory).AssemblyQualifiedName;
            return DbProviderFactories.GetFactory(row);
        }

        [Fact]
        public void FactoryMakesTheProvidersClasses()
        {
            DbProviderFactory factory = Factory();
            using (DbConnection conn = factory.CreateConnection())
            {
                conn.ConnectionString = ConnectionString;
                conn.Open();
                DbCommand command = conn.CreateCommand();
                command.CommandText = "SELECT 1 + 1";
                // ExecuteScalar returns an object, so the comparison with the int 2 also requires
                // the result to be boxed as an Int32.
                Assert.Equal(2, command.ExecuteScalar());
            }
        }

        // The driver's catalog: the <dsn> entries of db2dsdriver.cfg, one of this machine, one
        // of a server.
        [Fact]
        public void EnumeratorListsTheCataloguedDatabases()
        {
            using (new Catalog(m_db))
            {
                DataTable sources = Factory().CreateDataSourceEnumerator().GetDataSources();
                // Each row's items are joined with single spaces, so the empty host and port of
                // the local entry leave trailing spaces; the entry inside the XML comment is not
                // listed.
                Assert.Equal(new[] { "LOCALDB " + m_db + " LOCAL  ", "SALES sales REMOTE db.example.com 50000" },
                             sources.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray());
            }
        }

        [Fact]
        public void ACataloguedAliasOpensItsDatabase()
        {
            Execute("CREATE TABLE t (x INTEGER)");
            Execute("INSERT INTO t VALUES (7)");
            // The connection string names the alias in lower case while the file lists LOCALDB;
            // the alias must lead to this test's own database file, where 7 was inserted.
            using (new Catalog(m_db))
            using (DB2Connection conn = new DB2Connection("Database=localdb"))
            {
                conn.Open();
                Assert.Equal(7, new DB2Command("SELECT x FROM t", conn).ExecuteScalar());
            }
        }
    }

    // A db2dsdriver.cfg named by DB2DSDRIVER_CFG_PATH while a test of the collection runs alone.
    internal sealed class Catalog : IDisposable
    {
        /// <summary>
        /// The temporary file is created when the Catalog is constructed and is deleted by Dispose.
        /// </summary>
        private readonly string m_file = Path.GetTempFileName();

        public Catalog(string localDb)
        {
            File.WriteAllText(m_file, "<configuration><dsncollection><dsn alias=\"LOCALDB\" name=\"" + localDb + "\"/>"
                + "<!-- <dsn alias=\"OLD\" name=\"old\"/> --><dsn alias=\"SALES\" name=\"sales\" host=\"db.example.com\" port=\"50000\"/>"
                + "</dsncollection></configuration>");
            // This sets the variable for the whole process, which is why the collection runs
            // alone.
            Environment.SetEnvironmentVariable("DB2DSDRIVER_CFG_PATH", m_file);
        }

        public void Dispose()
        {
            // The variable is cleared before the file is deleted, so later tests find no catalog.
            Environment.SetEnvironmentVariable("DB2DSDRIVER_CFG_PATH", null);
            File.Delete(m_file);
        }
    }
}
