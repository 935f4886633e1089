using System.Data;
using System.Data.Common;
using IBM.Data.DB2;
using Xunit;

namespace Tests.DB2
{
    // DB2Factory as DbProviderFactories hands it out for its registration row (the row
    // db2nmpcfg writes into machine.config). Alone: the enumerator's diagnostic sits on the
    // driver's one environment handle, which every connect of a test beside it clears.
    [CollectionDefinition(nameof(FactoryTests), DisableParallelization = true)]
    public class FactoryTestsAlone
    {
    }

    [Collection(nameof(FactoryTests))]
    public class FactoryTests : JobDatabase
    {
        private static DbProviderFactory Factory()
        {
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
                Assert.Equal(2, command.ExecuteScalar());
            }
        }

        // The driver knows no catalog of databases: the enumerator passes its diagnostic on.
        [Fact]
        public void EnumeratorReportsTheDriversAnswer()
        {
            DB2Exception error = Assert.Throws<DB2Exception>(() => Factory().CreateDataSourceEnumerator().GetDataSources());
            Assert.Equal("HYC00", error.Errors[0].SQLState);
        }
    }
}
