using System.Data;
using IBM.Data.DB2;
using Xunit;

namespace Tests.DB2
{
    // CommandType.StoredProcedure and DeriveParameters reach the driver stand-in, whose SQLite has
    // no stored procedures: each comes back with the stand-in's diagnostic.
    public class RoutineTests : JobDatabase
    {
        [Fact]
        public void ACallComesBackWithTheDiagnostic()
        {
            DB2Command call = Command("RAISE_PRICES", 5);
            call.CommandType = CommandType.StoredProcedure;
            DB2Exception error = Assert.Throws<DB2Exception>(() => call.ExecuteNonQuery());
            Assert.Equal("HYC00", error.Errors[0].SQLState);
        }

        [Fact]
        public void DeriveParametersComesBackWithTheDiagnostic()
        {
            DB2Command call = Command("RAISE_PRICES");
            call.CommandType = CommandType.StoredProcedure;
            DB2Exception error = Assert.Throws<DB2Exception>(() => DB2CommandBuilder.DeriveParameters(call));
            Assert.Equal("HYC00", error.Errors[0].SQLState);
            Assert.Contains("stored procedures", error.Message);
        }
    }
}
