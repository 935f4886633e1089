using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // The factory through DbProviderFactories, registered in tests/App.config (Tests.dll.config).
    // Alone, with IBM.Data.DB2's (Tests.DB2.FactoryTestsAlone): the enumerator's test names the
    // driver's catalog file in the environment of the process.
    [Collection("FactoryTests")]
    public class FactoryTests : JobDatabase
    {
        [Fact]
        public void TheRegisteredFactoryMakesTheProvidersObjects()
        {
            DbProviderFactory factory = DbProviderFactories.GetFactory("IBM.Data.Prireria");
            using (DbConnection conn = factory.CreateConnection())
            {
                conn.ConnectionString = ConnectionString;
                conn.Open();
                DbCommand command = factory.CreateCommand();
                command.Connection = conn;
                command.CommandText = "SELECT 6 * 7";
                Assert.Equal(42, Convert.ToInt32(command.ExecuteScalar()));
            }
        }

        // The driver's catalog (db2dsdriver.cfg, Tests.DB2.Catalog): server, instance, service, alias.
        [Fact]
        public void TheEnumeratorListsTheCataloguedDatabases()
        {
            using (new Tests.DB2.Catalog(m_db))
            {
                DataTable sources = IfxFactory.Instance.CreateDataSourceEnumerator().GetDataSources();
                Assert.Equal(new[] { "   LOCALDB", "db.example.com  50000 SALES" },
                             sources.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray());
            }
        }
    }
}
