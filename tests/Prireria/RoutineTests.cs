using System.Data;
using System.Linq;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // CommandType.StoredProcedure and DeriveParameters reach the driver stand-in, whose SQLite has
    // no stored procedures: a call comes back with its diagnostic, a procedure has no parameters.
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
        public void DeriveParametersOfAnUnknownProcedureGivesTheReturnValueOnly()
        {
            IfxCommand call = Command("raise_prices", 5);
            call.CommandType = CommandType.StoredProcedure;
            IfxCommandBuilder.DeriveParameters(call);
            Assert.Equal(ParameterDirection.ReturnValue, Assert.Single(call.Parameters.Cast<IfxParameter>()).Direction);
        }
    }
}
