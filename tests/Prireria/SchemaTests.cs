/*
 * Each test starts from two related tables, cust and ord, with a primary key, a foreign key and a
 * two-column index. It then calls GetSchema and reads chosen columns of the answer. The Column
 * helper turns one column of a DataTable into strings. The tests compare those strings with the
 * names the catalog should list, and expect empty tables for catalogs SQLite lacks. Unknown
 * collections and too many restrictions must throw ArgumentException.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // IfxConnection.GetSchema: the collections the provider builds itself, and the catalog queries.
    public class SchemaTests : JobDatabase
    {
        public SchemaTests()
        {
            Execute("CREATE TABLE cust (id INTEGER NOT NULL PRIMARY KEY, name VARCHAR(30))");
            Execute("CREATE TABLE ord (id INTEGER PRIMARY KEY, cust INTEGER REFERENCES cust(id), note VARCHAR(5))");
            // The index lists cust before id, and the Indexes case expects its columns in that
            // order.
            Execute("CREATE INDEX ord_cust ON ord (cust DESC, id)");
        }

        private static string[] Column(DataTable table, string column)
        {
            // Convert.ToString turns DBNull into an empty string, so null catalog entries compare
            // as empty instead of throwing.
            return table.Rows.Cast<DataRow>().Select(row => Convert.ToString(row[column])).ToArray();
        }

        [Fact]
        public void EveryCollectionIsListedWithItsRestrictions()
        {
            DataTable collections = m_conn.GetSchema(DbMetaDataCollectionNames.MetaDataCollections);
            // Each public field of IfxMetaDataCollectionNames is read by reflection with a null
            // target, and its value must appear among the listed collection names.
            foreach (System.Reflection.FieldInfo field in typeof(IfxMetaDataCollectionNames).GetFields())
            {
                Assert.Contains((string)field.GetValue(null), Column(collections, "CollectionName"));
            }
            DataTable restrictions = m_conn.GetSchema(DbMetaDataCollectionNames.Restrictions);
            // DataTable.Select keeps the rows for Columns and sorts them by RestrictionNumber, so
            // the four names must come in restriction order.
            Assert.Equal(new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "COLUMN_NAME" },
                         restrictions.Select("CollectionName = 'Columns'", "RestrictionNumber").Select(row => (string)row["RestrictionName"]).ToArray());
        }

        // Collection, restrictions, a column of the answer and its values.
        [Theory]
        [InlineData("Catalogs", new string[0], "CATALOG_NAME", "{db}")]
        [InlineData("Schemas", new[] { null, "main" }, "TABLE_SCHEMA", "main")]
        [InlineData("Tables", new[] { null, null, null, "TABLE" }, "TABLE_NAME", "cust ord")]
        [InlineData("Columns", new[] { null, null, "ord" }, "COLUMN_NAME", "id cust note")]
        [InlineData("PrimaryKeys", new[] { null, null, "ord" }, "COLUMN_NAME", "id")]
        [InlineData("ForeignKeys", new[] { null, null, "cust" }, "FKTABLE_NAME", "ord")]
        [InlineData("Indexes", new[] { null, null, "ord", "ord_cust" }, "COLUMN_NAME", "cust id")]
        public void ACatalogCollectionAnswersForItsRestrictions(string collection, string[] restrictions, string column, string values)
        {
            // A null entry leaves that restriction open, and a filled entry applies at its
            // position: for example, the third is the table name and the fourth of Tables is the
            // table type.
            DataTable table = m_conn.GetSchema(collection, restrictions);
            // For Catalogs, {db} is replaced with the file path, so the single catalog is named
            // after the database file.
            Assert.Equal(values.Replace("{db}", m_db), string.Join(" ", Column(table, column)));
        }

        // SQLite keeps no privileges and has no procedures: those catalog tables have no rows.
        [Theory]
        [InlineData("ColumnPrivileges", "GRANTEE")]
        [InlineData("TablePrivileges", "PRIVILEGE")]
        [InlineData("Procedures", "PROCEDURE_NAME")]
        [InlineData("ProcedureParameters", "COLUMN_NAME")]
        public void ACatalogSQLiteLacksIsEmpty(string collection, string column)
        {
            DataTable table = m_conn.GetSchema(collection);
            Assert.Empty(table.Rows);
            Assert.Contains(column, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        }

        [Fact]
        public void AnotherCatalogHasNoRows()
        {
            // A catalog other than this database's matches nothing, but the answer still has its
            // columns.
            DataTable table = m_conn.GetSchema("Tables", new[] { "elsewhere" });
            Assert.Equal(0, table.Rows.Count);
            Assert.Contains("TABLE_NAME", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        }

        [Theory]
        [InlineData("Tables", 5)]
        [InlineData("NoSuchCollection", 0)]
        public void AnUnknownCollectionOrTooManyRestrictionsAreRefused(string collection, int restrictions)
        {
            // Tables is given 5 restrictions, more than it takes, while NoSuchCollection is
            // refused even with none.
            Assert.Throws<ArgumentException>(() => m_conn.GetSchema(collection, new string[restrictions]));
        }
    }
}
