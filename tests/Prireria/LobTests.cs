/*
 * Before each test, a docs row is inserted with a 150000-byte patterned BLOB and a long CLOB of
 * repeated non-ASCII text. The tests read that row back whole through GetIfxBlob and GetIfxClob,
 * and in pieces through GetBytes and GetChars under SequentialAccess. They also read it as a
 * Stream and a TextReader, and through IfxBlob.Read and IfxClob.Read. Two more cases check that a
 * blob read past its first piece cannot be bound again, and that a value sent with its row reads
 * from any offset, with a NULL row read as DBNull.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using IBM.Data.Prireria;
using Xunit;

namespace Tests.Prireria
{
    // BLOB and CLOB values through IfxParameter, IfxBlob/IfxClob, GetBytes/GetChars, GetStream and
    // GetTextReader. Without SequentialAccess the driver sends a value with its row; with it, the
    // value stays with the driver and is read piece by piece (SQLGetData), larger than one piece.
    public class LobTests : JobDatabase
    {
        /// <summary>
        /// Both values are larger than the 7000-byte and 5000-char buffers used below, so every
        /// piecewise loop takes several rounds.
        /// </summary>
        private static readonly byte[] s_photo = Pattern(150000);
        /// <summary>
        /// StringBuilder.Insert with a count repeats the 8-character text 9000 times, giving 72000
        /// chars that include ü, ß and €.
        /// </summary>
        private static readonly string s_body = new StringBuilder().Insert(0, "Grüße € ", 9000).ToString();

        /// <summary>
        /// Byte i is i*7 mod 251, so byte 13 is 91 and byte 40 is 280 - 251 = 29; an offset error
        /// therefore shows up as a mismatch.
        /// </summary>
        private static byte[] Pattern(int length)
        {
            byte[] bytes = new byte[length];
            for (int i = 0; i < length; i++)
                bytes[i] = (byte)(i * 7 % 251);
            return bytes;
        }

        public LobTests()
        {
            Execute("CREATE TABLE docs (id INTEGER, photo BLOB, body CLOB)");
            // Command binds id 1 to the first marker, and the photo and body parameters follow in
            // marker order.
            IfxCommand insert = Command("INSERT INTO docs VALUES (?, ?, ?)", 1);
            insert.Parameters.Add(new IfxParameter("photo", IfxType.Blob)).Value = new IfxBlob(s_photo);
            insert.Parameters.Add(new IfxParameter("body", IfxType.Clob)).Value = new IfxClob(s_body);
            insert.ExecuteNonQuery();
        }

        [Fact]
        public void ValuesComeBackWhole()
        {
            using (IfxDataReader reader = Command("SELECT photo, body FROM docs").ExecuteReader())
            {
                Assert.True(reader.Read());
                Assert.Equal("BLOB", reader.GetDataTypeName(0));
                Assert.Equal(s_photo, reader.GetIfxBlob(0).Value);
                Assert.Equal(s_body, reader.GetIfxClob(1).Value);
            }
        }

        [Fact]
        public void SequentialAccessReadsInPieces()
        {
            using (IfxDataReader reader = Command("SELECT photo, body FROM docs").ExecuteReader(CommandBehavior.SequentialAccess))
            {
                Assert.True(reader.Read());
                // A null buffer makes GetBytes return the full length of the value without copying
                // anything.
                Assert.Equal(s_photo.Length, reader.GetBytes(0, 0, null, 0, 0));
                MemoryStream bytes = new MemoryStream();
                byte[] buffer = new byte[7000];
                long got;
                // The data offset is the count written so far, so each call goes on where the last
                // one ended; the loop stops when GetBytes returns 0 at the end of the value.
                while ((got = reader.GetBytes(0, bytes.Length, buffer, 0, buffer.Length)) > 0)
                    bytes.Write(buffer, 0, (int)got);
                Assert.Equal(s_photo, bytes.ToArray());
                // forward only: the first piece is gone
                Assert.Throws<InvalidOperationException>(() => reader.GetBytes(0, 0, buffer, 0, 10));

                StringBuilder text = new StringBuilder();
                char[] chars = new char[5000];
                // Column 1 is read only after column 0 is finished, as SequentialAccess reads
                // columns in order; the char offset follows text.Length in the same way.
                while ((got = reader.GetChars(1, text.Length, chars, 0, chars.Length)) > 0)
                    text.Append(chars, 0, (int)got);
                Assert.Equal(s_body, text.ToString());
            }
        }

        [Fact]
        public void StreamAndTextReaderGetters()
        {
            using (IfxDataReader reader = Command("SELECT photo, body FROM docs").ExecuteReader(CommandBehavior.SequentialAccess))
            {
                Assert.True(reader.Read());
                MemoryStream copy = new MemoryStream();
                // The stream and the text reader are taken in column order, 0 then 1.
                reader.GetStream(0).CopyTo(copy);
                Assert.Equal(s_photo, copy.ToArray());
                Assert.Equal(s_body, reader.GetTextReader(1).ReadToEnd());
            }
        }

        // Read with one buffer goes on where the last read ended, up to the end of the value.
        [Fact]
        public void ReadWithOneBufferReadsTheWholeValue()
        {
            using (IfxDataReader reader = Command("SELECT photo, body FROM docs").ExecuteReader())
            {
                Assert.True(reader.Read());
                // Without SequentialAccess both values came with the row, and Read takes no
                // offset: the blob and the clob each keep their own position between calls.
                IfxBlob blob = reader.GetIfxBlob(0);
                MemoryStream bytes = new MemoryStream();
                byte[] buffer = new byte[7000];
                long got;
                while ((got = blob.Read(buffer)) > 0)
                    bytes.Write(buffer, 0, (int)got);
                Assert.Equal(s_photo, bytes.ToArray());

                IfxClob clob = reader.GetIfxClob(1);
                StringBuilder text = new StringBuilder();
                char[] chars = new char[5000];
                while ((got = clob.Read(chars)) > 0)
                    text.Append(chars, 0, (int)got);
                Assert.Equal(s_body, text.ToString());
            }
        }

        // Once a blob is read past its first piece, that piece is gone: binding the blob is refused.
        [Fact]
        public void ABlobReadPastItsFirstPieceIsNotBound()
        {
            using (IfxDataReader reader = Command("SELECT photo FROM docs").ExecuteReader(CommandBehavior.SequentialAccess))
            {
                Assert.True(reader.Read());
                IfxBlob blob = reader.GetIfxBlob(0);
                // 70000 bytes goes past the first piece, so the insert below binds a blob whose
                // start is already gone.
                blob.Read(new byte[70000]);
                IfxCommand insert = Command("INSERT INTO docs VALUES (?, ?, NULL)", 2);
                insert.Parameters.Add(new IfxParameter("photo", IfxType.Blob)).Value = blob;
                Assert.Throws<InvalidOperationException>(() => insert.ExecuteNonQuery());
            }
        }

        // A value sent with its row may be read again from any offset; a null one is DBNull.
        [Fact]
        public void AValueSentWithItsRowReadsFromAnyOffset()
        {
            Execute("INSERT INTO docs VALUES (2, NULL, NULL)");
            using (IfxDataReader reader = Command("SELECT photo FROM docs ORDER BY id").ExecuteReader())
            {
                Assert.True(reader.Read());
                byte[] piece = new byte[4];
                // Offset 1000 lies inside the 150000 bytes, so four bytes come back; the next call
                // moves back to offset 10, which works because the value arrived with its row.
                Assert.Equal(4, reader.GetBytes(0, 1000, piece, 0, 4));
                Assert.Equal(4, reader.GetBytes(0, 10, piece, 0, 4));
                // piece now holds bytes 10 to 13, so piece[3] is byte 13, which is 91 in the
                // pattern.
                Assert.Equal(s_photo[13], piece[3]);
                Assert.True(reader.Read());
                Assert.True(reader.IsDBNull(0));
                // The NULL row still yields an IfxBlob object, and its IsNull is true.
                Assert.True(reader.GetIfxBlob(0).IsNull);
            }
        }
    }
}
