/*
 * Run stores the connection string in a static field that every job reads, then runs the six jobs
 * one after another through Job. Job turns any exception into a printed failure and a count of 1,
 * so the returned total ranges from 0 to 6. Each job opens its own connection and creates its own
 * uniquely named table on that shared database. Each job also reports what it read back through
 * Print, which keeps a CLR null apart from an SQL NULL.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.DB2Types;

namespace DB2Example
{
    // The rest of what IBM.Data.DB2 offers a caller: large objects, XML, scrollable and
    // updatable result sets, decimal float, routines and the provider value types, each run
    // through the provider's own classes against the native driver stand-in.
    // MoreJobs.Run(connectionString) runs the jobs in order on the database of the connection string
    // and returns how many failed.
    // Bulk copy: IBM.Data.DB2 has no bulk copy class (Db2BulkCopy.cs holds only its option enums,
    // and no caller in the tree copies rows in bulk), so that job is IBM.Data.Prireria's alone.
    internal static class MoreJobs
    {
        /// <summary>
        /// Assigned only by Run, before any job starts. A job called outside Run would open its
        /// connection with a null string.
        /// </summary>
        private static string s_connStr;

        /// <summary>
        /// The jobs are independent of one another. If one fails, it is counted and the next job
        /// still runs.
        /// </summary>
        internal static int Run(string connectionString)
        {
            s_connStr = connectionString;
            int failed = 0;
            failed += Job("large objects", LargeObjects);
            failed += Job("xml", Xml);
            failed += Job("result sets", ResultSets);
            failed += Job("decimal float", DecimalFloat);
            failed += Job("routines", Routines);
            failed += Job("value types", ValueTypes);
            return failed;
        }

        /// <summary>
        /// Writes a header line for the job. Any exception, whatever its type, is printed in full
        /// through Exception.ToString and counted as 1, so a failing job never stops the run.
        /// </summary>
        private static int Job(string name, Action job)
        {
            Console.WriteLine("== " + name);
            try
            {
                job();
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("   FAILED: " + e);
                return 1;
            }
        }

        /// <summary>
        /// A CLR null prints as "null" and DBNull prints as "NULL", so a missing value and an SQL
        /// NULL look different in the output.
        /// </summary>
        private static void Print(string what, object value)
        {
            Console.WriteLine("   " + what + ": " + (value == null ? "null" : value is DBNull ? "NULL" : value.ToString()));
        }

        /// <summary>
        /// Returns an open connection that the caller owns; every job here disposes it with a using
        /// block.
        /// </summary>
        private static DB2Connection Open(string connectionString)
        {
            DB2Connection conn = new DB2Connection(connectionString);
            conn.Open();
            return conn;
        }

        // The values bind to the markers in order.
        private static DB2Command Command(DB2Connection conn, string sql, params object[] values)
        {
            DB2Command command = conn.CreateCommand();
            command.CommandText = sql;
            // The names p0, p1, … only keep the parameters distinct. Typed parameters that callers
            // add afterwards take the markers after these.
            for (int i = 0; i < values.Length; i++)
                command.Parameters.Add(new DB2Parameter("p" + i, values[i]));
            return command;
        }

        // BLOB and CLOB written as byte[]/string and as DB2Blob/DB2Clob; read whole through
        // DB2Blob/DB2Clob (the binary and character streams behind them bring the value from the
        // driver once, unless the reader caches it), in parts, piece by piece with
        // SequentialAccess (SQLGetData), and through the stream and text-reader getters.
        private static void LargeObjects()
        {
            // Builds 200000 bytes in which byte i is i*7 mod 251; for example, byte 40 is 280 mod
            // 251 = 29. Because every result is below 251, the cast to byte never wraps.
            byte[] photo = new byte[200000];
            for (int i = 0; i < photo.Length; i++)
                photo[i] = (byte)(i * 7 % 251);
            // Inserts the 8-character string 18000 times, giving 144000 characters. The non-ASCII
            // letters and the euro sign make any lost encoding show up as a mismatch.
            string body = new StringBuilder().Insert(0, "Grüße € ", 18000).ToString();
            using (DB2Connection conn = Open(s_connStr))
            {
                Command(conn, "CREATE TABLE lob_docs (id INTEGER, photo BLOB, body CLOB)").ExecuteNonQuery();
                // The id 1 becomes p0 for the first marker. The BLOB and CLOB parameters added
                // next take the second and third markers.
                DB2Command insert = Command(conn, "INSERT INTO lob_docs VALUES (?, ?, ?)", 1);
                DB2Parameter blob = insert.Parameters.Add(new DB2Parameter("photo", DB2Type.Blob));
                DB2Parameter clob = insert.Parameters.Add(new DB2Parameter("body", DB2Type.Clob));
                // Row 1 binds plain CLR values, a byte array and a string, under the explicit Blob
                // and Clob types.
                blob.Value = photo;
                clob.Value = body;
                Print("inserted as byte[] and string", insert.ExecuteNonQuery());
                // Reuses the same command for row 2 and only changes the values. Index 0 is the id
                // parameter that Command added.
                insert.Parameters[0].Value = 2;
                // Row 2 binds the provider wrapper types. The values are small (six bytes and ten
                // characters), so offsets can be checked by eye.
                blob.Value = new DB2Blob(new byte[] { 0xCA, 0xFE, 0xBA, 0xBE, 0x00, 0x2A });
                clob.Value = new DB2Clob("short text");
                Print("inserted as DB2Blob and DB2Clob", insert.ExecuteNonQuery());

                // ORDER BY id makes the first Read land on row 1 with the large values and the
                // second on row 2.
                using (DB2DataReader reader = Command(conn, "SELECT photo, body FROM lob_docs ORDER BY id").ExecuteReader())
                {
                    reader.Read();
                    byte[] whole = reader.GetDB2Blob(0).Value;
                    string text = reader.GetDB2Clob(1).Value;
                    // Equal Base64 strings mean the arrays match byte for byte, so this confirms
                    // all 200000 bytes came back intact.
                    Print("DB2Blob.Value", reader.GetDataTypeName(0) + ", " + whole.Length + " bytes, same: " + (Convert.ToBase64String(whole) == Convert.ToBase64String(photo)));
                    Print("DB2Clob.Value", reader.GetDataTypeName(1) + ", " + text.Length + " chars, same: " + (text == body));
                    reader.Read();
                    DB2Blob second = reader.GetDB2Blob(0);
                    byte[] part = new byte[3];
                    // Offsets are zero-based, so this reads bytes 3, 4 and 5, the last three bytes
                    // of the six-byte value.
                    second.GetBytes(3, part, 0, 3);
                    Print("row 2, DB2Blob.GetBytes(3, 3)", BitConverter.ToString(part));
                    char[] chars = new char[4];
                    // In "short text", offset 6 is the first letter of "text", so the four
                    // characters read are "text".
                    reader.GetDB2Clob(1).GetChars(6, chars, 0, 4);
                    Print("row 2, DB2Clob.GetChars(6, 4)", new string(chars));
                    // Reading Value after a partial GetBytes either succeeds or throws
                    // InvalidOperationException. In both cases the result is printed and the job
                    // does not fail.
                    try
                    {
                        Print("row 2, DB2Blob.Value after GetBytes", second.Value.Length);
                    }
                    catch (InvalidOperationException e)
                    {
                        Print("row 2, DB2Blob.Value after GetBytes (not cached)", e.Message);
                    }
                }

                // Selects only row 1, the one holding the 200000 bytes and 144000 characters.
                DB2Command select = Command(conn, "SELECT photo, body FROM lob_docs WHERE id = ?", 1);
                // With SequentialAccess, columns must be read left to right, so all photo bytes
                // are drained before any body characters are read.
                using (DB2DataReader reader = select.ExecuteReader(CommandBehavior.SequentialAccess))
                {
                    reader.Read();
                    // total serves both as the running byte count and as the offset of the next
                    // read. With an 8192-byte buffer, 200000 bytes take 24 full reads and one read
                    // of 3392 bytes, after which GetBytes returns 0 and the loop ends.
                    long total = 0, got, sum = 0;
                    byte[] buffer = new byte[8192];
                    while ((got = reader.GetBytes(0, total, buffer, 0, buffer.Length)) > 0)
                    {
                        // The byte sum is a simple checksum that is printed next to the byte
                        // count.
                        for (int i = 0; i < got; i++)
                            sum += buffer[i];
                        total += got;
                    }
                    StringBuilder text = new StringBuilder();
                    char[] chars = new char[7000];
                    // text.Length doubles as the next character offset. 144000 characters in
                    // 7000-character pieces take 20 full reads and one read of 4000, then a zero
                    // return ends the loop.
                    while ((got = reader.GetChars(1, text.Length, chars, 0, chars.Length)) > 0)
                        text.Append(chars, 0, (int)got);
                    Print("GetBytes in pieces (SequentialAccess)", total + " bytes, sum " + sum);
                    Print("GetChars in pieces (SequentialAccess)", text.Length + " chars, same: " + (text.ToString() == body));
                }
                // Opens a second reader on the same command, because a sequentially read column
                // cannot be read a second time.
                using (DB2DataReader reader = select.ExecuteReader(CommandBehavior.SequentialAccess))
                {
                    reader.Read();
                    MemoryStream copy = new MemoryStream();
                    // CopyTo drains the column's stream, and the length of the copy is the byte
                    // count.
                    reader.GetStream(0).CopyTo(copy);
                    Print("GetStream", copy.Length + " bytes");
                    // Column 1 can still be read here because it comes after column 0 in order.
                    Print("GetTextReader", reader.GetTextReader(1).ReadToEnd().Length + " chars");
                }
            }
        }

        // XML values in (text, XmlReader, XmlDocument, and a DB2Xml read back) and out (DB2Xml,
        // GetXmlReader, ExecuteXmlReader of a column and of FOR XML rows).
        private static void Xml()
        {
            using (DB2Connection conn = Open(s_connStr))
            {
                // Creates the table whose XML column receives a value in each of the three input
                // forms.
                Command(conn, "CREATE TABLE xml_orders (id INTEGER, doc XML)").ExecuteNonQuery();
                // The id 1 becomes p0, and the doc parameter added next fills the second marker as
                // an XML value.
                DB2Command insert = Command(conn, "INSERT INTO xml_orders VALUES (?, ?)", 1);
                DB2Parameter doc = insert.Parameters.Add(new DB2Parameter("doc", DB2Type.Xml));
                doc.Value = "<order id=\"1\"><item qty=\"2\">pen</item><item qty=\"5\">ink</item></order>";
                insert.ExecuteNonQuery();
                insert.Parameters[0].Value = 2;
                // Row 2 passes an XmlReader over text containing a non-ASCII letter.
                doc.Value = XmlReader.Create(new StringReader("<order id=\"2\"><item qty=\"1\">café</item></order>"));
                insert.ExecuteNonQuery();
                // Row 3 is an XmlDocument holding an order with no items, so its quantity sum is
                // 0.
                XmlDocument third = new XmlDocument();
                third.LoadXml("<order id=\"3\"/>");
                insert.Parameters[0].Value = 3;
                doc.Value = third;
                insert.ExecuteNonQuery();

                // Keeps the DB2Xml of the first row so it can be inserted again after the reader
                // is disposed.
                DB2Xml first = null;
                using (DB2DataReader reader = Command(conn, "SELECT id, doc FROM xml_orders ORDER BY id").ExecuteReader())
                {
                    // cached: the DB2Xml stays readable after the reader has moved on
                    reader.CacheData = true;
                    while (reader.Read())
                    {
                        // ReadToFollowing walks from item to item and the qty attributes are
                        // summed: order 1 gives 2 + 5 = 7, order 2 gives 1 and order 3 gives 0.
                        XmlReader xml = reader.GetXmlReader(1);
                        int qty = 0;
                        while (xml.ReadToFollowing("item"))
                            qty += int.Parse(xml.GetAttribute("qty"));
                        Print("order " + reader.GetInt32(0) + " (" + reader.GetDataTypeName(1) + "), DB2Xml", reader.GetDB2Xml(1).GetString() + ", items " + qty);
                        if (first == null)
                            first = reader.GetDB2Xml(1);
                    }
                }
                // Inserts the kept DB2Xml after its reader is gone, so order 4 carries order 1's
                // document.
                insert.Parameters[0].Value = 4;
                doc.Value = first;
                Print("DB2Xml of order 1 inserted as order 4", insert.ExecuteNonQuery());

                // MoveToContent skips to the root element, so that ReadOuterXml returns the whole
                // stored document.
                XmlReader fromColumn = Command(conn, "SELECT doc FROM xml_orders WHERE id = ?", 4).ExecuteXmlReader();
                fromColumn.MoveToContent();
                Print("ExecuteXmlReader, order 4", fromColumn.ReadOuterXml());
                // Neither XmlReader is in a using block, so each one is closed explicitly.
                fromColumn.Close();

                // FOR XML: each row an element named after the table, its non-null columns the
                // attributes.
                XmlReader fromRows = Command(conn, "SELECT id, LENGTH(doc) AS len FROM xml_orders WHERE id < ? ORDER BY id FOR XML AUTO", 3).ExecuteXmlReader();
                // Rebuilds each row as text. Only ids 1 and 2 pass the filter id < 3.
                StringBuilder rows = new StringBuilder();
                while (fromRows.Read())
                {
                    // After Read, Name is the row element's name. MoveToNextAttribute then steps
                    // through its attribute nodes, where Name and Value give each pair.
                    rows.Append('<').Append(fromRows.Name);
                    while (fromRows.MoveToNextAttribute())
                        rows.Append(' ').Append(fromRows.Name).Append("=\"").Append(fromRows.Value).Append('"');
                    // Each row is written as a self-closing element, because only the attributes
                    // are copied.
                    rows.Append("/>");
                }
                fromRows.Close();
                Print("ExecuteXmlReader, FOR XML AUTO", rows);
            }
        }

        // ExecuteResultSet: a scrollable cursor moves first/last/relative/absolute; an updatable
        // one deletes the current row and inserts through the updatable record.
        private static void ResultSets()
        {
            using (DB2Connection conn = Open(s_connStr))
            {
                // Adds five rows, item1 to item5, each with qty equal to ten times its id (10 to
                // 50).
                Command(conn, "CREATE TABLE rs_stock (id INTEGER, name VARCHAR(20), qty INTEGER)").ExecuteNonQuery();
                for (int i = 1; i <= 5; i++)
                    Command(conn, "INSERT INTO rs_stock VALUES (?, ?, ?)", i, "item" + i, i * 10).ExecuteNonQuery();

                // Both result sets below reuse this single SELECT command.
                DB2Command select = Command(conn, "SELECT id, name, qty FROM rs_stock ORDER BY id");
                using (DB2ResultSet rs = select.ExecuteResultSet(DB2ResultSetOptions.Scrollable))
                {
                    Print("Scrollable", rs.CursorType + ", updatable " + rs.Updatable);
                    StringBuilder moves = new StringBuilder();
                    // Each move prints column 1 of the row it reached, or "-" when the move
                    // returns false. The sequence moves in both directions and ends with a
                    // position beyond the five rows.
                    moves.Append("ReadLast ").Append(rs.ReadLast() ? rs.GetString(1) : "-");
                    moves.Append(", ReadFirst ").Append(rs.ReadFirst() ? rs.GetString(1) : "-");
                    moves.Append(", ReadAbsolute(3) ").Append(rs.ReadAbsolute(3) ? rs.GetString(1) : "-");
                    moves.Append(", ReadRelative(-2) ").Append(rs.ReadRelative(-2) ? rs.GetString(1) : "-");
                    moves.Append(", Read ").Append(rs.Read() ? rs.GetString(1) : "-");
                    moves.Append(", ReadPrevious ").Append(rs.ReadPrevious() ? rs.GetString(1) : "-");
                    moves.Append(", ReadAbsolute(9) ").Append(rs.ReadAbsolute(9) ? rs.GetString(1) : "-");
                    Print("moves", moves);
                }

                using (DB2ResultSet rs = select.ExecuteResultSet(DB2ResultSetOptions.Scrollable | DB2ResultSetOptions.Updatable))
                {
                    Print("Scrollable, Updatable", rs.CursorType + ", updatable " + rs.Updatable);
                    // Moves to row 3 and saves its name before Delete removes it.
                    rs.ReadAbsolute(3);
                    string name = rs.GetString(1);
                    rs.Delete();
                    Print("Delete of " + name + ", rows", rs.RecordsAffected);
                    // CreateRecord returns a record laid out like the result set. Ordinals 0, 1
                    // and 2 are id, name and qty.
                    DB2UpdatableRecord record = rs.CreateRecord();
                    record.SetInt32(0, 6);
                    record.SetString(1, "item6");
                    record.SetInt32(2, 60);
                    rs.Insert(record);
                    Print("Insert of item6 through DB2UpdatableRecord, rows", rs.RecordsAffected);
                    // ReadFirst followed by ReadRelative(2) comes back to the third cursor row,
                    // the one just deleted, so its IsDeleted flag can be read.
                    rs.ReadFirst();
                    rs.ReadRelative(2);
                    Print("row 3 in the cursor, IsDeleted", rs.IsDeleted);
                }

                // A plain reader shows the table after the updatable result set has been closed.
                StringBuilder table = new StringBuilder();
                using (DB2DataReader reader = Command(conn, "SELECT name, qty FROM rs_stock ORDER BY id").ExecuteReader())
                    while (reader.Read())
                        table.Append(reader.GetString(0)).Append('=').Append(reader.GetInt32(1)).Append(' ');
                // Trim removes the trailing space left by the last Append.
                Print("rs_stock now", table.ToString().Trim());
            }
        }

        // DB2DecimalFloat through parameters (DECIMAL64/128) and the reader (DECFLOAT columns).
        // SQLite keeps a DECFLOAT column as REAL, so up to 15 digits come back as they went in.
        private static void DecimalFloat()
        {
            using (DB2Connection conn = Open(s_connStr))
            {
                // d16 and d34 are the two DECFLOAT precisions, each bound through its own
                // DecimalFloat parameter.
                Command(conn, "CREATE TABLE decfloat_rates (id INTEGER, d16 DECFLOAT(16), d34 DECFLOAT(34))").ExecuteNonQuery();
                // The 0 is only the first value of p0. The loop below replaces it with ids 1 to 4.
                DB2Command insert = Command(conn, "INSERT INTO decfloat_rates VALUES (?, ?, ?)", 0);
                DB2Parameter d16 = insert.Parameters.Add(new DB2Parameter("d16", DB2Type.DecimalFloat));
                DB2Parameter d34 = insert.Parameters.Add(new DB2Parameter("d34", DB2Type.DecimalFloat));
                // Each row holds one value per column. Row 2 binds a CLR decimal, row 3 binds
                // infinity and NaN, and row 4 binds an SQL NULL next to a value built from an
                // integer.
                object[,] values =
                {
                    { DB2DecimalFloat.Parse("123.45"), DB2DecimalFloat.Parse("-1.23E-7") },
                    { 19.99m, DB2DecimalFloat.Parse("1.5E+300") },
                    { DB2DecimalFloat.PositiveInfinity, DB2DecimalFloat.NaN },
                    { DBNull.Value, new DB2DecimalFloat(-7L) },
                };
                // GetLength(0) counts the rows of the array, which is 4 inserts.
                for (int i = 0; i < values.GetLength(0); i++)
                {
                    insert.Parameters[0].Value = i + 1;
                    d16.Value = values[i, 0];
                    d34.Value = values[i, 1];
                    insert.ExecuteNonQuery();
                }
                using (DB2DataReader reader = Command(conn, "SELECT id, d16, d34 FROM decfloat_rates ORDER BY id").ExecuteReader())
                {
                    // String concatenation calls each DB2DecimalFloat's ToString, so the printed
                    // text is the provider's own formatting.
                    while (reader.Read())
                        Print("row " + reader.GetInt32(0) + " (" + reader.GetDataTypeName(1) + ")",
                              reader.GetDB2DecimalFloat(1) + " | " + reader.GetDB2DecimalFloat(2));
                }
                // Row 1 (123.45) passes the test against 100, while row 2 (19.99) and row 4 (NULL)
                // do not; an SQL comparison with NULL is never true.
                DB2Command query = Command(conn, "SELECT COUNT(*) FROM decfloat_rates WHERE d16 > ?");
                query.Parameters.Add(new DB2Parameter("limit", DB2Type.DecimalFloat)).Value = DB2DecimalFloat.Parse("100");
                Print("rows with d16 > 100", query.ExecuteScalar());
            }
        }

        // CommandType.StoredProcedure and DeriveParameters: the call travels to the stand-in,
        // whose SQLite has no stored procedures, and comes back with its diagnostic; the
        // procedure has no parameters, so only the return value is derived.
        private static void Routines()
        {
            using (DB2Connection conn = Open(s_connStr))
            {
                // The 5 becomes p0. With CommandType.StoredProcedure, CommandText is taken as the
                // procedure's name.
                DB2Command call = Command(conn, "RAISE_PRICES", 5);
                call.CommandType = CommandType.StoredProcedure;
                try
                {
                    call.ExecuteNonQuery();
                }
                catch (DB2Exception e)
                {
                    // Only the first error record is printed.
                    Print("StoredProcedure", e.Errors[0].SQLState + " " + e.Errors[0].Message);
                }
                // A separate command without parameters, so DeriveParameters starts from an empty
                // collection.
                DB2Command derive = Command(conn, "RAISE_PRICES");
                derive.CommandType = CommandType.StoredProcedure;
                try
                {
                    DB2CommandBuilder.DeriveParameters(derive);
                    foreach (DB2Parameter parameter in derive.Parameters)
                        Print("DeriveParameters", parameter.ParameterName + " " + parameter.Direction);
                }
                catch (DB2Exception e)
                {
                    Print("DeriveParameters", e.Errors[0].SQLState + " " + e.Errors[0].Message);
                }
            }
        }

        // The provider value types: parsing, formatting, comparison and arithmetic.
        private static void ValueTypes()
        {
            // Switches to the invariant culture so numbers and dates format the same on every
            // machine. The finally block restores the saved culture even if a parse throws.
            CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                DB2Decimal dec = DB2Decimal.Parse("-1234.5600");
                Print("DB2Decimal.Parse(\"-1234.5600\")", dec + ", precision " + dec.Precision + ", scale " + dec.Scale);
                // A precision of 9 keeps all nine fractional digits of the timestamp.
                DB2TimeStamp ts = DB2TimeStamp.Parse("2024-02-29-23.59.58.123456789", 9);
                Print("DB2TimeStamp.Parse(\"2024-02-29-23.59.58.123456789\", 9)", ts + ", precision " + ts.Precision);
                // Parses the 24.00.00 end-of-day form at precision 0 and prints whatever value it
                // becomes.
                Print("DB2TimeStamp.Parse(\"2024-02-29-24.00.00\", 0)", DB2TimeStamp.Parse("2024-02-29-24.00.00", 0));
                DB2TimeStampOffset tso = DB2TimeStampOffset.Parse("2024-02-29-23.59.58.123456+05:30");
                // The explicit cast converts to DateTimeOffset. Subtracting 05:30 from 23:59:58
                // gives a UTC time of 2024-02-29 18:29:58.123456.
                Print("DB2TimeStampOffset.Parse(\"...+05:30\")", tso + ", UTC " + ((DateTimeOffset)tso).UtcDateTime.ToString("yyyy-MM-dd HH:mm:ss.ffffff"));
                DB2DateTime dt = DB2DateTime.Parse("2024-01-31-23.00.00.123456");
                Print("DB2DateTime.Parse(\"2024-01-31-23.00.00.123456\")", dt + ", precision " + dt.Precision);
                // AddMonths(1) steps from January 31 into the 29-day February of 2024. AddHours(2)
                // from 23:00 crosses midnight to 01:00 on February 1.
                Print("  AddMonths(1), AddHours(2)", dt.AddMonths(1) + ", " + dt.AddHours(2));
                Print("  < AddMilliseconds(1), Compare with Null", (dt < dt.AddMilliseconds(1)) + ", " + DB2DateTime.Compare(dt, DB2DateTime.Null));
                DB2DateTime units = new DB2DateTime(30, 5, DB2TimeUnit.Fraction1);
                Print("DB2DateTime(30, 5, Fraction1)", units + " (" + units.StartTimeUnit + " to " + units.EndTimeUnit + ")");
                Print("DB2Date.Parse(\"2024-05-06\"), DB2Time.Parse(\"24:00:00\")", DB2Date.Parse("2024-05-06") + ", " + DB2Time.Parse("24:00:00"));
                Print("DB2String(\"abc\"), DB2String.Null.IsNull", new DB2String("abc") + ", " + DB2String.Null.IsNull);
                // The 35th digit is a 5 with nothing after it, and the 34th digit is an even 4.
                // Half-even rounding therefore keeps the 4, giving
                // 1.234567890123456789012345678901234.
                DB2DecimalFloat df = DB2DecimalFloat.Parse("1.2345678901234567890123456789012345");
                Print("DB2DecimalFloat.Parse(35 digits)", df + " (34 digits, half even)");
                // 1.25E+3 converted to decimal is 1250.
                Print("  (decimal) of 1.25E+3, (double) of -Infinity", (decimal)DB2DecimalFloat.Parse("1.25E+3") + ", " + (double)DB2DecimalFloat.NegativeInfinity);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
