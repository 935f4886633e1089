/*
 * Checks GetSchema against a small catalog built by the constructor: two tables linked by a
 * foreign key, an index on the referencing column, and a view. Column flattens one column of a
 * result table to strings, so whole results compare as arrays. The tests check that each
 * collection listed by the parameterless GetSchema answers, that restrictions filter by table,
 * type, column pattern and key side, and that bad calls throw ArgumentException.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using IBM.Data.DB2;
using Xunit;

namespace Tests.DB2
{
    // GetSchema for each collection of DB2MetaDataCollectionNames, with restrictions.
    public class SchemaTests : JobDatabase
    {
        public SchemaTests()
        {
            Execute("CREATE TABLE cust (id INTEGER NOT NULL PRIMARY KEY, name VARCHAR(30))");
            Execute("CREATE TABLE ord (id INTEGER PRIMARY KEY, cust INTEGER REFERENCES cust(id))");
            Execute("CREATE INDEX ord_cust ON ord (cust)");
            Execute("CREATE VIEW names AS SELECT name FROM cust");
        }

        private static string[] Column(DataTable table, string column)
        {
            // Convert.ToString turns numbers into text, so numeric columns such as COLUMN_SIZE
            // compare as strings.
            return table.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[column])).ToArray();
        }

        // Collections that SQLite has something for answer with rows; the others (privileges,
        // procedures) with their columns and no rows.
        [Fact]
        public void EveryCollectionAnswers()
        {
            string[] empty = { "ColumnPrivileges", "TablePrivileges", "Procedures", "ProcedureParameters" };
            DataTable collections = m_conn.GetSchema();
            // Sixteen collections are listed. The four named in empty answer with columns but no
            // rows; every other collection must have at least one row.
            Assert.Equal(16, collections.Rows.Count);
            foreach (string name in Column(collections, DbMetaDataColumnNames.CollectionName))
            {
                if (empty.Contains(name))
                    Assert.Empty(m_conn.GetSchema(name).Rows);
                else
                    Assert.True(m_conn.GetSchema(name).Rows.Count > 0, name);
            }
        }

        [Fact]
        public void RestrictionsFilterTheCatalog()
        {
            // The restrictions are positional, and the fourth here filters on table type, so only
            // the view names matches VIEW.
            Assert.Equal(new[] { "names" }, Column(m_conn.GetSchema(DB2MetaDataCollectionNames.Tables, new[] { null, null, null, "VIEW" }), "TABLE_NAME"));
            // The upper-case restriction CUST still finds the table created as cust.
            DataTable columns = m_conn.GetSchema(DB2MetaDataCollectionNames.Columns, new[] { null, null, "CUST" });
            Assert.Equal(new[] { "id", "name" }, Column(columns, "COLUMN_NAME"));
            Assert.Equal(new[] { "INTEGER", "VARCHAR" }, Column(columns, "TYPE_NAME"));
            Assert.Equal(new[] { "10", "30" }, Column(columns, "COLUMN_SIZE"));
            // id is declared NOT NULL, so its NULLABLE is 0, while name gets 1.
            Assert.Equal(new[] { "0", "1" }, Column(columns, "NULLABLE"));
            // The fourth restriction is a column-name pattern, and n% matches only name.
            Assert.Equal(new[] { "name" }, Column(m_conn.GetSchema(DB2MetaDataCollectionNames.Columns, new[] { null, null, "cust", "n%" }), "COLUMN_NAME"));
            Assert.Equal(new[] { "id" }, Column(m_conn.GetSchema(DB2MetaDataCollectionNames.PrimaryKeys, new[] { null, null, "ord" }), "COLUMN_NAME"));
            DataTable keys = m_conn.GetSchema(DB2MetaDataCollectionNames.ForeignKeys, new[] { null, null, "cust" });
            Assert.Equal(new[] { "ord.cust>cust.id" }, keys.Rows.Cast<DataRow>().Select(r => r["FKTABLE_NAME"] + "." + r["FKCOLUMN_NAME"] + ">" + r["PKTABLE_NAME"] + "." + r["PKCOLUMN_NAME"]).ToArray());
            // The table restriction picks the table being referred to: cust lists the key from
            // ord, while ord, which nothing refers to, lists none.
            Assert.Empty(m_conn.GetSchema(DB2MetaDataCollectionNames.ForeignKeys, new[] { null, null, "ord" }).Rows);
            Assert.Equal(new[] { "ord_cust" }, Column(m_conn.GetSchema(DB2MetaDataCollectionNames.Indexes, new[] { null, null, "ord" }), "INDEX_NAME"));
        }

        [Theory]
        [InlineData("nosuch", 0)]
        [InlineData("Tables", 5)]
        public void AnUnknownCollectionOrTooManyRestrictionsIsRefused(string collection, int restrictions)
        {
            // An unknown collection name and five restrictions for Tables both throw
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => m_conn.GetSchema(collection, new string[restrictions]));
        }
    }
}
