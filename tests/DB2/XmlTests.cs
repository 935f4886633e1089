/*
 * Stores one compact document in an XML column three ways: as a string, as an XmlReader, and as a
 * DB2Xml read back from the table. It reads the document back through GetDB2Xml, GetXmlReader and
 * ExecuteXmlReader. A second test turns plain relational rows into XML with FOR XML AUTO and
 * flattens the elements and attributes into one string.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.DB2Types;
using Xunit;

namespace Tests.DB2
{
    // XML values through DB2Type.Xml parameters (text, XmlReader, DB2Xml), DB2Xml, the reader's
    // XmlReader and DB2Command.ExecuteXmlReader.
    public class XmlTests : JobDatabase
    {
        /// <summary>
        /// There is no whitespace or declaration, so plain string equality works against GetString
        /// and OuterXml.
        /// </summary>
        private const string Order = "<order id=\"7\"><item sku=\"A1\">2</item><item sku=\"B2\">5</item></order>";

        /// <summary>
        /// The id goes to Command together with the SQL text. The document is a second parameter
        /// typed DB2Type.Xml, so the value may be a string, an XmlReader or a DB2Xml; the method
        /// returns the affected row count.
        /// </summary>
        private int Insert(int id, object value)
        {
            DB2Command insert = Command("INSERT INTO orders VALUES (?, ?)", id);
            insert.Parameters.Add(new DB2Parameter("doc", DB2Type.Xml)).Value = value;
            return insert.ExecuteNonQuery();
        }

        [Fact]
        public void XmlInAndOut()
        {
            Execute("CREATE TABLE orders (id INTEGER, doc XML)");
            Insert(1, Order);
            Insert(2, XmlReader.Create(new StringReader(Order)));

            DB2Xml xml;
            using (DB2DataReader reader = Command("SELECT doc FROM orders ORDER BY id").ExecuteReader())
            {
                reader.CacheData = true;
                Assert.True(reader.Read());
                xml = reader.GetDB2Xml(0);
                Assert.Equal(Order, xml.GetString());
                XmlReader items = reader.GetXmlReader(0);
                items.MoveToContent();
                Assert.Equal("order", items.Name);
                Assert.Equal("7", items.GetAttribute("id"));
                Assert.True(reader.Read());
                Assert.Equal(Order, reader.GetDB2Xml(0).GetString());
            }

            // A DB2Xml read back goes in again as a parameter value.
            Assert.Equal(1, Insert(3, xml));
            XmlReader fromCommand = Command("SELECT doc FROM orders WHERE id = ?", 3).ExecuteXmlReader();
            XmlDocument doc = new XmlDocument();
            doc.Load(fromCommand);
            // Loading into an XmlDocument adds no declaration or whitespace, so OuterXml equals
            // the inserted text.
            Assert.Equal(Order, doc.OuterXml);
        }

        // FOR XML: the rows as elements named after the table, the non-null columns as attributes.
        [Fact]
        public void ForXmlReadsTheRows()
        {
            Execute("CREATE TABLE orders (id INTEGER, note VARCHAR(10))");
            Execute("INSERT INTO orders VALUES (?, ?)", 1, "a<b");
            Execute("INSERT INTO orders VALUES (?, ?)", 2, DBNull.Value);
            XmlReader rows = Command("SELECT id, note FROM orders ORDER BY id FOR XML AUTO").ExecuteXmlReader();
            StringBuilder seen = new StringBuilder();
            while (rows.Read())
            {
                seen.Append(rows.Name);
                while (rows.MoveToNextAttribute())
                    seen.Append(' ').Append(rows.Name).Append('=').Append(rows.Value);
                seen.Append(';');
            }
            rows.Close();
            // The second row has no note attribute because its value was null. Value returns
            // decoded text, so a<b appears unescaped.
            Assert.Equal("ORDERS id=1 note=a<b;ORDERS id=2;", seen.ToString());
        }
    }
}
