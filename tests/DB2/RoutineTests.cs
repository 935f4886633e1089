using System.Data;
using System.Linq;
using IBM.Data.DB2;
using Xunit;

namespace Tests.DB2
{
    // CommandType.StoredProcedure and DeriveParameters reach the driver stand-in, whose SQLite has
    // no stored procedures: a call comes back with its diagnostic, a procedure has no parameters.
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
        public void DeriveParametersOfAnUnknownProcedureGivesTheReturnValueOnly()
        {
            DB2Command call = Command("RAISE_PRICES", 5);
            call.CommandType = CommandType.StoredProcedure;
            DB2CommandBuilder.DeriveParameters(call);
            Assert.Equal(ParameterDirection.ReturnValue, Assert.Single(call.Parameters.Cast<DB2Parameter>()).Direction);
        }
    }
}
