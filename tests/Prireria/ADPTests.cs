using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // The provider's own exceptions (ADP) through the public members that raise them: each has
    // its type and a message from the embedded Res.xml with the call's arguments filled in. A
    // missing text would leave the bare "ADP_..." key without the arguments.
    public class ADPTests : JobDatabase
    {
        private static IfxDataReader OpenReader(IfxConnection connection)
        {
            IfxCommand command = connection.CreateCommand();
            command.CommandText = "SELECT 1 AS one";
            return command.ExecuteReader();
        }

        public static IEnumerable<object[]> Failures()
        {
            yield return new object[] { "bad CommandType", typeof(ArgumentOutOfRangeException), new[] { "99" },
                new Action<IfxConnection>(c => c.CreateCommand().CommandType = (CommandType)99) };
            yield return new object[] { "bad Direction", typeof(ArgumentOutOfRangeException), new[] { "77", "p1" },
                new Action<IfxConnection>(c => new IfxParameter("p1", 1).Direction = (ParameterDirection)77) };
            yield return new object[] { "unknown parameter name", typeof(IndexOutOfRangeException), new[] { "nosuch" },
                new Action<IfxConnection>(c => { object p = c.CreateCommand().Parameters["nosuch"]; }) };
            yield return new object[] { "closed connection", typeof(InvalidOperationException), new[] { "ExecuteReader", "Closed" },
                new Action<IfxConnection>(c => new IfxCommand("SELECT 1", new IfxConnection(c.ConnectionString)).ExecuteReader()) };
            yield return new object[] { "closed reader", typeof(InvalidOperationException), new[] { "Read" },
                new Action<IfxConnection>(c => { IfxDataReader r = OpenReader(c); r.Close(); r.Read(); }) };
            yield return new object[] { "unknown column name", typeof(IndexOutOfRangeException), new[] { "nosuch" },
                new Action<IfxConnection>(c => { using (IfxDataReader r = OpenReader(c)) { r.Read(); object v = r["nosuch"]; } }) };
        }

        [Theory]
        [MemberData(nameof(Failures))]
        public void MessageCarriesTheArguments(string failure, Type exceptionType, string[] arguments, Action<IfxConnection> act)
        {
            Exception error = Assert.ThrowsAny<Exception>(() => act(m_conn));
            Assert.True(exceptionType == error.GetType(), failure + ": " + error);
            Assert.DoesNotContain("ADP_", error.Message);
            foreach (string argument in arguments)
            {
                Assert.Contains(argument, error.Message);
            }
        }

        // FitHighPrecisionType takes a member name in any case with blanks around it, and gives
        // it back as the member name; blank clears it.
        [Theory]
        [InlineData(" withtruncate ", "WithTruncate")]
        [InlineData("", "")]
        public void FitHighPrecisionTypeTakesAName(string value, string expected)
        {
            IfxCommand command = new IfxCommand();
            command.FitHighPrecisionType = "ReturnException";
            command.FitHighPrecisionType = value;
            Assert.Equal(expected, command.FitHighPrecisionType);
        }

        // Text naming no member (a list, like a number) and the "not set" member name no setting.
        [Theory]
        [InlineData("WithTruncate,AsString")]
        [InlineData("UnInitialized")]
        public void FitHighPrecisionTypeRefusesOtherText(string value)
        {
            IfxCommand command = new IfxCommand();
            ArgumentException error = Assert.Throws<ArgumentException>(() => command.FitHighPrecisionType = value);
            Assert.Contains("FitHighPrecisionType", error.Message);
            Assert.DoesNotContain("ADP_", error.Message);
        }

        // The built command's source columns are named as a data adapter's Fill names the table's
        // columns: a repeated name gets 1, 2, ... appended, an empty one becomes Column1, ...
        [Fact]
        public void BuiltCommandNamesSourceColumnsLikeFill()
        {
            IfxCommand create = m_conn.CreateCommand();
            create.CommandText = "CREATE TABLE t (k INTEGER PRIMARY KEY, a INTEGER, b INTEGER, x VARCHAR(10))";
            create.ExecuteNonQuery();
            IfxDataAdapter adapter = new IfxDataAdapter("SELECT k, a, b AS a, x AS \"\" FROM t", m_conn);
            IfxCommand insert = new IfxCommandBuilder(adapter).GetInsertCommand();
            Assert.Equal(new[] { "k", "a", "a1", "Column1" }, insert.Parameters.Cast<IfxParameter>().Select(p => p.SourceColumn));
        }
    }
}
