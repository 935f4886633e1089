using System;
using System.Data.Common;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // The factory through DbProviderFactories, registered in tests/App.config (Tests.dll.config).
    // Alone, with IBM.Data.DB2's (Tests.DB2.FactoryTestsAlone): the enumerator's diagnostic sits
    // on the driver's one environment handle.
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

        // The driver keeps no catalog of databases: its diagnostic comes back as an IfxException.
        [Fact]
        public void TheEnumeratorReportsTheDriversDiagnostic()
        {
            IfxException error = Assert.Throws<IfxException>(() => IfxFactory.Instance.CreateDataSourceEnumerator().GetDataSources());
            Assert.Equal("HYC00", error.Errors[0].SQLState);
            Assert.Contains("database catalog", error.Message);
        }
    }
}
