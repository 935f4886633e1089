/*
 * Round-trips large binary and character values and reads them back through each access path the
 * reader offers. The constructor inserts row 1 with a 150000-byte pattern and a long non-ASCII
 * string, both bound as typed Blob and Clob parameters. It inserts row 2 with small DB2Blob and
 * DB2Clob values. The tests read the values whole, in chunks under sequential access, as a stream
 * or text reader, and by repeated DB2Blob reads. They also check that an uncached DB2Blob value
 * can be taken only once unless the reader caches data.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using IBM.Data.DB2;
using IBM.Data.DB2Types;
using Xunit;

namespace Tests.DB2
{
    // BLOB and CLOB values through DB2Parameter, DB2Blob/DB2Clob, GetBytes/GetChars, GetStream and
    // GetTextReader; the driver hands the values out piece by piece (SQLGetData), so they are
    // larger than one piece.
    public class LargeObjectTests : JobDatabase
    {
        /// <summary>
        /// These values are shared by every test; both are deterministic, so read-back values
        /// compare exactly.
        /// </summary>
        private static readonly byte[] s_photo = Pattern(150000);
        /// <summary>
        /// The 15-character phrase is inserted 6000 times at position 0, which gives 90000
        /// characters, including letters outside ASCII.
        /// </summary>
        private static readonly string s_body = new StringBuilder().Insert(0, "Grüße, Ünïcode ", 6000).ToString();

        private static byte[] Pattern(int length)
        {
            byte[] bytes = new byte[length];
            // i * 7 mod 251 stays below 251. For example, i = 40 gives 280 % 251 = 29.
            for (int i = 0; i < length; i++)
                bytes[i] = (byte)(i * 7 % 251);
            return bytes;
        }

        public LargeObjectTests()
        {
            Execute("CREATE TABLE docs (id INTEGER, photo BLOB, body CLOB)");
            // Command binds only the id. The two large values are added afterwards as typed
            // parameters, in marker order.
            DB2Command insert = Command("INSERT INTO docs VALUES (?, ?, ?)", 1);
            insert.Parameters.Add(new DB2Parameter("photo", DB2Type.Blob)).Value = s_photo;
            insert.Parameters.Add(new DB2Parameter("body", DB2Type.Clob)).Value = s_body;
            insert.ExecuteNonQuery();
            // Row 2 passes the provider's own value types, so no DB2Type is given and the type is
            // picked from the value.
            Execute("INSERT INTO docs VALUES (?, ?, ?)", 2, new DB2Blob(new byte[] { 1, 2, 3 }), new DB2Clob("short"));
        }

        [Fact]
        public void ValuesComeBackWhole()
        {
            using (DB2DataReader reader = Command("SELECT photo, body FROM docs ORDER BY id").ExecuteReader())
            {
                Assert.True(reader.Read());
                Assert.Equal(s_photo, reader.GetDB2Blob(0).Value);
                Assert.Equal(s_body, reader.GetDB2Clob(1).Value);
                Assert.True(reader.Read());
                // GetValue returns a BLOB as a byte array.
                Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])reader.GetValue(0));
                Assert.Equal("short", reader.GetString(1));
            }
        }

        [Fact]
        public void SequentialAccessReadsInPieces()
        {
            using (DB2DataReader reader = Command("SELECT photo, body FROM docs WHERE id = 1").ExecuteReader(CommandBehavior.SequentialAccess))
            {
                Assert.True(reader.Read());
                // A null buffer asks only for the length of the value.
                Assert.Equal(s_photo.Length, reader.GetBytes(0, 0, null, 0, 0));
                MemoryStream bytes = new MemoryStream();
                byte[] buffer = new byte[7000];
                long got;
                // The data offset is the number of bytes copied so far, so each call continues
                // where the last ended. 150000 bytes take 21 full reads of 7000 and one of 3000,
                // and then a 0 ends the loop.
                while ((got = reader.GetBytes(0, bytes.Length, buffer, 0, buffer.Length)) > 0)
                    bytes.Write(buffer, 0, (int)got);
                Assert.Equal(s_photo, bytes.ToArray());

                StringBuilder text = new StringBuilder();
                char[] chars = new char[5000];
                // Column 1 is read after column 0, as sequential access requires. The offset
                // counts characters, so 90000 take 18 reads of 5000.
                while ((got = reader.GetChars(1, text.Length, chars, 0, chars.Length)) > 0)
                    text.Append(chars, 0, (int)got);
                Assert.Equal(s_body, text.ToString());
            }
        }

        [Fact]
        public void StreamAndTextReaderGetters()
        {
            using (DB2DataReader reader = Command("SELECT photo, body FROM docs WHERE id = 1").ExecuteReader(CommandBehavior.SequentialAccess))
            {
                Assert.True(reader.Read());
                MemoryStream copy = new MemoryStream();
                // The stream of column 0 is drained before column 1 is touched, which keeps the
                // sequential order.
                reader.GetStream(0).CopyTo(copy);
                Assert.Equal(s_photo, copy.ToArray());
                Assert.Equal(s_body, reader.GetTextReader(1).ReadToEnd());
            }
        }

        // Read with one buffer goes on where the last read ended, up to the end of the value.
        [Fact]
        public void ReadWithOneBufferReadsTheWholeValue()
        {
            using (DB2DataReader reader = Command("SELECT photo FROM docs WHERE id = 1").ExecuteReader())
            {
                Assert.True(reader.Read());
                DB2Blob blob = reader.GetDB2Blob(0);
                MemoryStream bytes = new MemoryStream();
                byte[] buffer = new byte[7000];
                long got;
                // Read takes no offset: the blob keeps its own position and returns 0 once the
                // value is exhausted.
                while ((got = blob.Read(buffer)) > 0)
                    bytes.Write(buffer, 0, (int)got);
                Assert.Equal(s_photo, bytes.ToArray());
            }
        }

        // Not cached, a value read from the driver can be taken whole only once; cached
        // (DB2DataReader.CacheData), it stays readable.
        [Fact]
        public void AnUncachedValueIsReadOnce()
        {
            using (DB2DataReader reader = Command("SELECT photo FROM docs WHERE id = 1").ExecuteReader())
            {
                Assert.True(reader.Read());
                DB2Blob blob = reader.GetDB2Blob(0);
                Assert.False(blob.CacheData);
                Assert.Equal(s_photo.Length, blob.Value.Length);
                // The first Value took the data from the driver, so a second one throws.
                Assert.Throws<InvalidOperationException>(() => blob.Value);
            }
            using (DB2DataReader reader = Command("SELECT photo FROM docs WHERE id = 1").ExecuteReader())
            {
                // CacheData is set before Read, so the blob fetched for this row keeps its data
                // between reads.
                reader.CacheData = true;
                Assert.True(reader.Read());
                DB2Blob blob = reader.GetDB2Blob(0);
                Assert.Equal(s_photo, blob.Value);
                Assert.Equal(s_photo, blob.Value);
            }
        }
    }
}
