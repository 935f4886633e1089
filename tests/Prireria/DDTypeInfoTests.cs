using System;
using System.Data;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // The DD type table (IfxDataDescriptor.g_DDTypeInfo, rows of DDTypeInfo) as a reader reports
    // it: each declared SQL type comes back from the stand-in as one DD type code, and the row
    // code/2 gives its .NET type, its name and, in the schema table, its precision, scale and
    // long flag (ProviderType is TypeMap's IfxType for the same code).
    public class DDTypeInfoTests : JobDatabase
    {
        // The names are those an IDS server reports (the stand-in's server type), which renames
        // DOUBLE PRECISION and TIMESTAMP, and BIGINT while the server lacks BIGSERIAL. Precision and scale of strings are their lengths, not
        // table rows, so they are not checked (-1).
        [Theory]
        [InlineData("INTEGER", typeof(int), "INTEGER", IfxType.Integer, 10, 0)]
        [InlineData("SMALLINT", typeof(short), "SMALLINT", IfxType.SmallInt, 5, 0)]
        [InlineData("BIGINT", typeof(long), "INT8", IfxType.BigInt, 19, 0)]
        [InlineData("DOUBLE", typeof(double), "DOUBLE", IfxType.Double, 15, 0)]
        [InlineData("REAL", typeof(float), "REAL", IfxType.SmallFloat, 7, 0)]
        [InlineData("DECIMAL(12,3)", typeof(decimal), "DECIMAL", IfxType.Decimal, 12, 3)]
        [InlineData("DATE", typeof(DateTime), "DATE", IfxType.Date, 10, 0)]
        [InlineData("TIME", typeof(TimeSpan), "TIME", IfxType.Time, 8, 0)]
        [InlineData("TIMESTAMP", typeof(DateTime), "DATETIME YEAR TO FRACTION(5)", IfxType.Timestamp, 23, 3)]
        [InlineData("VARBINARY(16)", typeof(byte[]), "VARCHAR () FOR BIT DATA", IfxType.VarBinary, 0, 0)]
        [InlineData("CHAR(5)", typeof(string), "CHAR", IfxType.Char, -1, -1)]
        [InlineData("VARCHAR(20)", typeof(string), "VARCHAR", IfxType.VarChar, -1, -1)]
        public void EachColumnTypeMapsToItsRow(string sqlType, Type fieldType, string typeName, IfxType ifxType, int precision, int scale)
        {
            IfxCommand command = m_conn.CreateCommand();
            command.CommandText = "CREATE TABLE t (c " + sqlType + ")";
            command.ExecuteNonQuery();
            command.CommandText = "SELECT c FROM t";
            using (IfxDataReader reader = command.ExecuteReader())
            {
                Assert.Equal(fieldType, reader.GetFieldType(0));
                Assert.Equal(typeName, reader.GetDataTypeName(0));

                DataRow row = reader.GetSchemaTable().Rows[0];
                Assert.Equal((int)ifxType, (int)row["ProviderType"]);
                Assert.False((bool)row["IsLong"]);
                if (precision >= 0)
                {
                    Assert.Equal((short)precision, Convert.ToInt16(row["NumericPrecision"]));
                    Assert.Equal((short)scale, Convert.ToInt16(row["NumericScale"]));
                }
            }
        }
    }
}
