using System.IO;
using System.Xml;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // XML values in (text, an XmlReader, an XmlDocument) and out (GetString, GetXmlReader,
    // ExecuteXmlReader), through an XML column.
    public class XmlTests : JobDatabase
    {
        private const string Order = "<order id=\"1\"><item>pen</item><item>encre</item></order>";

        public XmlTests()
        {
            Execute("CREATE TABLE orders (id INTEGER, doc XML)");
            IfxCommand insert = Command("INSERT INTO orders VALUES (?, ?)", 1);
            insert.Parameters.Add(new IfxParameter("doc", IfxType.Xml)).Value = Order;
            insert.ExecuteNonQuery();
        }

        [Fact]
        public void DocumentsGoInAndComeBack()
        {
            IfxCommand insert = Command("INSERT INTO orders VALUES (?, ?)", 2);
            insert.Parameters.Add(new IfxParameter("doc", IfxType.Xml)).Value =
                XmlReader.Create(new StringReader("<order id=\"2\"><item>café</item></order>"));
            insert.ExecuteNonQuery();
            XmlDocument third = new XmlDocument();
            third.LoadXml("<order id=\"3\"/>");
            insert.Parameters[0].Value = 3;
            insert.Parameters[1].Value = third;
            insert.ExecuteNonQuery();

            using (IfxDataReader reader = Command("SELECT doc FROM orders ORDER BY id").ExecuteReader())
            {
                Assert.True(reader.Read());
                Assert.Equal("XML", reader.GetDataTypeName(0));
                Assert.Equal(Order, reader.GetString(0));
                Assert.True(reader.Read());
                XmlReader xml = reader.GetXmlReader(0);
                xml.MoveToContent();
                Assert.Equal("<order id=\"2\"><item>café</item></order>", xml.ReadOuterXml());
                Assert.True(reader.Read());
                Assert.Equal("<order id=\"3\" />", reader.GetString(0));
            }
        }

        // The first column of the first row, or, when there is none, an empty document (no root
        // element: the command has no root tag set).
        [Fact]
        public void ExecuteXmlReaderReadsTheFirstValue()
        {
            XmlReader xml = Command("SELECT doc FROM orders").ExecuteXmlReader();
            xml.MoveToContent();
            Assert.Equal(Order, xml.ReadOuterXml());
            xml.Close();

            XmlReader none = Command("SELECT doc FROM orders WHERE id = 9").ExecuteXmlReader();
            Assert.Throws<XmlException>(() => none.Read());
        }

        // A consumer copying an attribute (XmlWriter.WriteAttributes) reads its value until
        // ReadAttributeValue returns false.
        [Fact]
        public void ForXmlAttributeValueIsReadOnce()
        {
            XmlReader rows = Command("SELECT id FROM orders FOR XML AUTO").ExecuteXmlReader();
            Assert.True(rows.Read());
            Assert.True(rows.MoveToFirstAttribute());
            Assert.True(rows.ReadAttributeValue());
            Assert.Equal("1", rows.Value);
            Assert.False(rows.ReadAttributeValue());
            rows.Close();
        }

        [Fact]
        public void ForXmlReadOuterXmlEscapesTheValues()
        {
            Execute("CREATE TABLE notes (id INTEGER, note VARCHAR(10))");
            Execute("INSERT INTO notes VALUES (?, ?)", 1, "a\"b<c&");
            XmlReader rows = Command("SELECT id, note FROM notes FOR XML AUTO").ExecuteXmlReader();
            Assert.True(rows.Read());
            XmlDocument row = new XmlDocument();
            row.LoadXml(rows.ReadOuterXml());
            Assert.Equal("a\"b<c&", row.DocumentElement.GetAttribute("note"));
            rows.Close();
        }
    }
}
