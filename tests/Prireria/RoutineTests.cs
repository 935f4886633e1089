using System.Data;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // CommandType.StoredProcedure and DeriveParameters reach the driver stand-in, whose SQLite has
    // no stored procedures: each comes back with the stand-in's diagnostic.
    public class RoutineTests : JobDatabase
    {
        [Fact]
        public void ACallComesBackWithTheDiagnostic()
        {
            IfxCommand call = Command("raise_prices", 5);
            call.CommandType = CommandType.StoredProcedure;
            IfxException error = Assert.Throws<IfxException>(() => call.ExecuteNonQuery());
            Assert.Equal("HYC00", error.Errors[0].SQLState);
        }

        [Fact]
        public void DeriveParametersComesBackWithTheDiagnostic()
        {
            IfxCommand call = Command("raise_prices");
            call.CommandType = CommandType.StoredProcedure;
            IfxException error = Assert.Throws<IfxException>(() => IfxCommandBuilder.DeriveParameters(call));
            Assert.Equal("HYC00", error.Errors[0].SQLState);
            Assert.Contains("stored procedures", error.Message);
        }
    }
}
