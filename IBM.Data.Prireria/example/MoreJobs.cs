/*
 * Runs six independent jobs against one database and returns how many of them threw. Run stores
 * the connection string in a static field that the jobs read, so it must be set before any job
 * runs. Job runs each one, catches and prints any exception and returns 1, so a failing job never
 * stops the later ones. Each job opens its own connection with Open, builds commands with Command,
 * which binds positional values as parameters, and prints results with Print.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using IBM.Data.Prireria;

namespace PrireriaExample
{
    // The rest of what IBM.Data.Prireria offers a caller: large objects, XML, bulk
    // copy, decimal float, routines and the provider value types, each run through the provider's
    // own classes against the native driver stand-in. MoreJobs.Run(connectionString) runs the jobs
    // in order on the database of the connection string and returns how many failed.
    // Result sets: IBM.Data.Prireria keeps IfxCommand.ExecuteResultSet, IfxResultSet and
    // IfxResultSetOptions internal, so a caller cannot reach them; IBM.Data.DB2's example runs
    // the same job through its public DB2ResultSet.
    internal static class MoreJobs
    {
        /// <summary>
        /// Set only by Run and read by every job; nothing else assigns it.
        /// </summary>
        private static string s_connStr;

        internal static int Run(string connectionString)
        {
            s_connStr = connectionString;
            // Each Job call adds 0 or 1, so two failing jobs out of six make Run return 2.
            int failed = 0;
            failed += Job("large objects", LargeObjects);
            failed += Job("xml", Xml);
            failed += Job("bulk copy", BulkCopy);
            failed += Job("decimal float", DecimalFloat);
            failed += Job("routines", Routines);
            failed += Job("value types", ValueTypes);
            return failed;
        }

        /// <summary>
        /// Prints the header, then turns any exception from the job into a printed message and a
        /// count of 1.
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

        private static void Print(string what, object value)
        {
            // A C# null prints as "null" and a database DBNull as "NULL", so the two cases stay
            // distinguishable in the output.
            Console.WriteLine("   " + what + ": " + (value == null ? "null" : value is DBNull ? "NULL" : value.ToString()));
        }

        private static IfxConnection Open(string connectionString)
        {
            IfxConnection conn = new IfxConnection(connectionString);
            // The caller owns the returned open connection; every caller here disposes it with a
            // using block.
            conn.Open();
            return conn;
        }

        // The values bind to the markers in order.
        private static IfxCommand Command(IfxConnection conn, string sql, params object[] values)
        {
            IfxCommand command = conn.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
                command.Parameters.Add(new IfxParameter("p" + i, values[i]));
            return command;
        }

        // BLOB and CLOB through IfxBlob/IfxClob; piece by piece with SequentialAccess (the value
        // stays with the driver and comes by SQLGetData); the stream and text-reader getters.
        private static void LargeObjects()
        {
            // The bytes repeat 0 through 250, so the piecewise read below has a known pattern to
            // add up.
            byte[] photo = new byte[100000];
            for (int i = 0; i < photo.Length; i++)
                photo[i] = (byte)(i % 251);
            // Inserts the 8-character string 5000 times at position 0, giving 40000 characters
            // with non-ASCII letters to exercise character conversion.
            string body = new StringBuilder().Insert(0, "Grüße € ", 5000).ToString();
            using (IfxConnection conn = Open(s_connStr))
            {
                Command(conn, "CREATE TABLE lob_docs (id INTEGER, photo BLOB, body CLOB)").ExecuteNonQuery();
                // The id 1 becomes p0 for the first marker; the BLOB and CLOB added next fill the
                // second and third.
                IfxCommand insert = Command(conn, "INSERT INTO lob_docs VALUES (?, ?, ?)", 1);
                insert.Parameters.Add(new IfxParameter("photo", IfxType.Blob)).Value = new IfxBlob(photo);
                insert.Parameters.Add(new IfxParameter("body", IfxType.Clob)).Value = new IfxClob(body);
                Print("inserted", insert.ExecuteNonQuery());

                IfxCommand select = Command(conn, "SELECT photo, body FROM lob_docs");
                using (IfxDataReader reader = select.ExecuteReader())
                {
                    reader.Read();
                    byte[] blob = reader.GetIfxBlob(0).Value;
                    string clob = reader.GetIfxClob(1).Value;
                    // Comparing the Base64 text compares the two arrays byte for byte.
                    Print("IfxBlob", reader.GetDataTypeName(0) + ", " + blob.Length + " bytes, same: " + (Convert.ToBase64String(blob) == Convert.ToBase64String(photo)));
                    Print("IfxClob", reader.GetDataTypeName(1) + ", " + clob.Length + " chars, same: " + (clob == body));
                }
                // Under SequentialAccess, columns are read in ordinal order, so column 0 is read
                // to its end before column 1.
                using (IfxDataReader reader = select.ExecuteReader(CommandBehavior.SequentialAccess))
                {
                    reader.Read();
                    long total = 0, got, sum = 0;
                    byte[] buffer = new byte[8192];
                    // GetBytes returns how many bytes it copied, and total is the offset for the
                    // next piece. For 100000 bytes and an 8192-byte buffer, that is 12 full pieces
                    // plus 1696 bytes, then 0 ends the loop.
                    while ((got = reader.GetBytes(0, total, buffer, 0, buffer.Length)) > 0)
                    {
                        for (int i = 0; i < got; i++)
                            sum += buffer[i];
                        total += got;
                    }
                    StringBuilder text = new StringBuilder();
                    char[] chars = new char[4000];
                    // The builder's length is the character offset for the next piece, so 40000
                    // characters arrive in ten 4000-character pieces.
                    while ((got = reader.GetChars(1, text.Length, chars, 0, chars.Length)) > 0)
                        text.Append(chars, 0, (int)got);
                    Print("GetBytes in pieces (SequentialAccess)", total + " bytes, sum " + sum);
                    // Takes the last 8 characters, which are one full repetition of the inserted
                    // text. This would throw if fewer than 8 characters had arrived.
                    Print("GetChars in pieces (SequentialAccess)", text.Length + " chars, ends with \"" + text.ToString(text.Length - 8, 8) + "\"");
                }
                // A new reader is needed because the sequential reader above has already consumed
                // both values.
                using (IfxDataReader reader = select.ExecuteReader(CommandBehavior.SequentialAccess))
                {
                    reader.Read();
                    MemoryStream copy = new MemoryStream();
                    // The stream for column 0 is copied to the end before column 1 is requested,
                    // which keeps the sequential order.
                    reader.GetStream(0).CopyTo(copy);
                    Print("GetStream", copy.Length + " bytes");
                    Print("GetTextReader", reader.GetTextReader(1).ReadToEnd().Length + " chars");
                }
            }
        }

        // XML values in (text, XmlReader, XmlDocument) and out (GetString, GetXmlReader,
        // ExecuteXmlReader).
        private static void Xml()
        {
            using (IfxConnection conn = Open(s_connStr))
            {
                Command(conn, "CREATE TABLE xml_orders (id INTEGER, doc XML)").ExecuteNonQuery();
                // The id 1 becomes p0, and the XML parameter added next takes the second marker.
                IfxCommand insert = Command(conn, "INSERT INTO xml_orders VALUES (?, ?)", 1);
                IfxParameter doc = insert.Parameters.Add(new IfxParameter("doc", IfxType.Xml));
                doc.Value = "<order id=\"1\"><item>pen</item><item>ink</item></order>";
                insert.ExecuteNonQuery();
                // The same command and parameters are reused; only the values change between
                // executions.
                insert.Parameters[0].Value = 2;
                doc.Value = XmlReader.Create(new StringReader("<order id=\"2\"><item>café</item></order>"));
                insert.ExecuteNonQuery();
                XmlDocument third = new XmlDocument();
                third.LoadXml("<order id=\"3\"/>");
                insert.Parameters[0].Value = 3;
                doc.Value = third;
                insert.ExecuteNonQuery();

                using (IfxDataReader reader = Command(conn, "SELECT id, doc FROM xml_orders ORDER BY id").ExecuteReader())
                {
                    while (reader.Read())
                    {
                        XmlReader xml = reader.GetXmlReader(1);
                        // Moves past any declaration to the root element, so ReadOuterXml returns
                        // the whole order element.
                        xml.MoveToContent();
                        Print("order " + reader.GetInt32(0) + " (" + reader.GetDataTypeName(1) + ")", xml.ReadOuterXml());
                    }
                }
                // The query returns a single XML column, and the reader is positioned on that
                // document.
                XmlReader first = Command(conn, "SELECT doc FROM xml_orders WHERE id = 2").ExecuteXmlReader();
                first.MoveToContent();
                // Moves to the first item element of order 2, whose content is "café".
                first.ReadToFollowing("item");
                Print("ExecuteXmlReader, first item", first.ReadElementContentAsString());
                // The reader is not in a using block, so it is closed explicitly.
                first.Close();
            }
        }

        // IfxBulkCopy.WriteToServer from a DataTable (column mappings, IfxRowsCopied every 4
        // rows), DataRow[] and IDataReader (a DataTableReader, and a reader on another database);
        // an abort from the notification rolls the copy back.
        private static void BulkCopy()
        {
            using (IfxConnection conn = Open(s_connStr))
            {
                Command(conn, "CREATE TABLE bulk_stock (id INTEGER, name VARCHAR(20), price DECIMAL(8,2))").ExecuteNonQuery();
                DataTable items = new DataTable();
                // The source column names differ from the table's, so the copy below needs name
                // mappings.
                items.Columns.Add("code", typeof(int));
                items.Columns.Add("label", typeof(string));
                items.Columns.Add("cost", typeof(decimal));
                // The prices are i × 1.25, so the ten rows sum to 1.25 × 55 = 68.75.
                for (int i = 1; i <= 10; i++)
                    items.Rows.Add(i, "item" + i, i * 1.25m);

                using (IfxBulkCopy copy = new IfxBulkCopy(conn))
                {
                    copy.DestinationTableName = "bulk_stock";
                    copy.ColumnMappings.Add("code", "id");
                    copy.ColumnMappings.Add("label", "name");
                    copy.ColumnMappings.Add("cost", "price");
                    // With 10 rows and an interval of 4, the row counts that reach a multiple of 4
                    // are 4 and 8.
                    copy.NotifyAfter = 4;
                    copy.IfxRowsCopied += (sender, e) => Print("IfxRowsCopied", e.RowsCopied);
                    copy.WriteToServer(items);
                }
                Print("DataTable copied, rows / sum of price", Command(conn, "SELECT COUNT(*) FROM bulk_stock").ExecuteScalar()
                      + " / " + Command(conn, "SELECT SUM(price) FROM bulk_stock").ExecuteScalar());

                using (IfxBulkCopy copy = new IfxBulkCopy(conn))
                {
                    copy.DestinationTableName = "bulk_stock";
                    // Only the first two columns are mapped by ordinal, so price gets no value and
                    // the count below should be 2.
                    copy.ColumnMappings.Add(0, 0);
                    copy.ColumnMappings.Add(1, 1);
                    copy.WriteToServer(new DataRow[] { items.Rows[0], items.Rows[1] });
                }
                Print("DataRow[] copied, rows without price", Command(conn, "SELECT COUNT(*) FROM bulk_stock WHERE price IS NULL").ExecuteScalar());

                using (IfxBulkCopy copy = new IfxBulkCopy(conn))
                {
                    copy.DestinationTableName = "bulk_stock";
                    // No mappings are given here; all ten rows of the table are read through a
                    // DataTableReader, which takes the count to 22.
                    copy.WriteToServer(items.CreateDataReader());
                }
                Print("DataTableReader copied, rows", Command(conn, "SELECT COUNT(*) FROM bulk_stock").ExecuteScalar());

                // Builds a file path from the Database key, creates an empty file there and opens
                // it as a second database. The finally block deletes it whether or not the copy
                // succeeds.
                string other = new IfxConnectionStringBuilder(s_connStr).Database + ".source";
                File.WriteAllBytes(other, new byte[0]);
                try
                {
                    using (IfxConnection source = Open("Database=" + other))
                    {
                        Command(source, "CREATE TABLE src (a INTEGER, b VARCHAR(10), c DECIMAL(8,2))").ExecuteNonQuery();
                        Command(source, "INSERT INTO src VALUES (?, ?, ?)", 99, "other", 9.5m).ExecuteNonQuery();
                        // The reader belongs to the source connection while the copy writes
                        // through conn, so both connections are open at once.
                        using (IDataReader reader = Command(source, "SELECT a, b, c FROM src").ExecuteReader())
                        using (IfxBulkCopy copy = new IfxBulkCopy(conn))
                        {
                            copy.DestinationTableName = "bulk_stock";
                            copy.WriteToServer(reader);
                        }
                    }
                }
                finally
                {
                    File.Delete(other);
                }
                // The one copied row carries 9.5 from the source table.
                Print("reader on another database copied, price of 'other'", Command(conn, "SELECT price FROM bulk_stock WHERE name = 'other'").ExecuteScalar());

                using (IfxBulkCopy copy = new IfxBulkCopy(conn))
                {
                    copy.DestinationTableName = "bulk_stock";
                    copy.NotifyAfter = 3;
                    // Setting Abort in the first notification, after 3 rows, stops the copy;
                    // WriteToServer then throws the InvalidOperationException caught below.
                    copy.IfxRowsCopied += (sender, e) => e.Abort = true;
                    try
                    {
                        copy.WriteToServer(items);
                    }
                    catch (InvalidOperationException e)
                    {
                        Print("aborted", e.Message);
                    }
                }
                // If the aborted copy was rolled back, the count here matches the 23 rows present
                // before it.
                Print("rows after the aborted copy", Command(conn, "SELECT COUNT(*) FROM bulk_stock").ExecuteScalar());
            }
        }

        // IfxDecimalFloat through parameters (DECIMAL64/128) and the reader (DECFLOAT columns).
        private static void DecimalFloat()
        {
            using (IfxConnection conn = Open(s_connStr))
            {
                Command(conn, "CREATE TABLE decfloat_rates (id INTEGER, d16 DECFLOAT(16), d34 DECFLOAT(34))").ExecuteNonQuery();
                // The 0 only fills the id slot at p0; the loop overwrites it with 1 to 4.
                IfxCommand insert = Command(conn, "INSERT INTO decfloat_rates VALUES (?, ?, ?)", 0);
                IfxParameter d16 = insert.Parameters.Add(new IfxParameter("d16", IfxType.DecimalFloat));
                IfxParameter d34 = insert.Parameters.Add(new IfxParameter("d34", IfxType.DecimalFloat));
                // Each row holds the d16 and d34 values. Row 2 passes a System.Decimal, row 3
                // passes infinity and NaN, and row 4 passes a NULL for d16.
                object[,] values =
                {
                    { IfxDecimalFloat.Parse("123.45"), IfxDecimalFloat.Parse("-0.001") },
                    { 19.99m, IfxDecimalFloat.Parse("1.5E+300") },
                    { IfxDecimalFloat.PositiveInfinity, IfxDecimalFloat.NaN },
                    { DBNull.Value, IfxDecimalFloat.Parse("-7") },
                };
                for (int i = 0; i < values.GetLength(0); i++)
                {
                    insert.Parameters[0].Value = i + 1;
                    d16.Value = values[i, 0];
                    d34.Value = values[i, 1];
                    insert.ExecuteNonQuery();
                }
                using (IfxDataReader reader = Command(conn, "SELECT id, d16, d34 FROM decfloat_rates ORDER BY id").ExecuteReader())
                {
                    while (reader.Read())
                        Print("row " + reader.GetInt32(0) + " (" + reader.GetDataTypeName(1) + ")",
                              (reader.IsDBNull(1) ? "NULL" : reader.GetIfxDecimalFloat(1).ToString()) + " | " + reader.GetIfxDecimalFloat(2));
                }
                IfxCommand query = Command(conn, "SELECT COUNT(*) FROM decfloat_rates WHERE d16 > ?");
                // Of the d16 values 123.45, 19.99, positive infinity and NULL, the two expected to
                // exceed 100 are 123.45 and infinity; NULL does not compare.
                query.Parameters.Add(new IfxParameter("limit", IfxType.DecimalFloat)).Value = IfxDecimalFloat.Parse("100");
                Print("rows with d16 > 100", query.ExecuteScalar());
            }
        }

        // CommandType.StoredProcedure and DeriveParameters: the call travels to the stand-in,
        // whose SQLite has no stored procedures, and comes back with its diagnostic; the
        // procedure has no parameters, so only the return value is derived.
        private static void Routines()
        {
            using (IfxConnection conn = Open(s_connStr))
            {
                // Binds 5 as p0, so the procedure call carries one argument.
                IfxCommand call = Command(conn, "raise_prices", 5);
                call.CommandType = CommandType.StoredProcedure;
                try
                {
                    call.ExecuteNonQuery();
                }
                catch (IfxException e)
                {
                    // Errors[0] is the first diagnostic the provider returned.
                    Print("StoredProcedure", e.Errors[0].SQLState + " " + e.Errors[0].Message);
                }
                IfxCommand derive = Command(conn, "raise_prices");
                derive.CommandType = CommandType.StoredProcedure;
                try
                {
                    // The command was built with no values, so every parameter listed afterwards
                    // comes from the derivation.
                    IfxCommandBuilder.DeriveParameters(derive);
                    foreach (IfxParameter parameter in derive.Parameters)
                        Print("DeriveParameters", parameter.ParameterName + " " + parameter.Direction);
                }
                catch (IfxException e)
                {
                    Print("DeriveParameters", e.Errors[0].SQLState + " " + e.Errors[0].Message);
                }
            }
        }

        // The provider value types: parsing, formatting, comparison and arithmetic.
        private static void ValueTypes()
        {
            // The thread culture is saved and set to invariant so that parsing and formatting
            // below do not depend on the machine. The finally block restores it even if a step
            // throws.
            CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // The sign and leading zeros test how parsing sets the precision and scale.
                IfxDecimal dec = IfxDecimal.Parse("+007.50");
                Print("IfxDecimal.Parse(\"+007.50\")", dec + ", precision " + dec.Precision + ", scale " + dec.Scale);
                // The date and time are joined by a hyphen with dots between time parts, and the
                // fraction has six digits.
                IfxDateTime ts = IfxDateTime.Parse("2024-01-31-23.00.00.123456");
                Print("IfxDateTime.Parse(\"2024-01-31-23.00.00.123456\")", ts + ", precision " + ts.Precision);
                // Adding a month to January 31 exercises a target month that has no 31st day.
                Print("  AddMonths(1), AddHours(2)", ts.AddMonths(1) + ", " + ts.AddHours(2));
                Print("  < AddMilliseconds(1), Compare with Null", (ts < ts.AddMilliseconds(1)) + ", " + IfxDateTime.Compare(ts, IfxDateTime.Null));
                Print("IfxDateTime(15, 30, Minute)", new IfxDateTime(15, 30, IfxTimeUnit.Minute) + " (HOUR TO MINUTE)");
                Print("IfxDate.Parse(\"2024-05-06 13:14:15\")", IfxDate.Parse("2024-05-06 13:14:15"));
                // 24:00:00 tests the end-of-day edge, and 12:30:00.5 tests a one-digit fraction.
                Print("IfxTime.Parse(\"24:00:00\"), (\"12:30:00.5\")", IfxTime.Parse("24:00:00") + ", " + IfxTime.Parse("12:30:00.5"));
                // Compares a null reference with an empty string to see which one the type treats
                // as null.
                Print("IfxString(null).IsNull, IfxString(\"\").IsNull", new IfxString(null).IsNull + ", " + new IfxString("").IsNull);
                // 35 significant digits exceed the 34-digit precision, so parsing must round once.
                IfxDecimalFloat df = IfxDecimalFloat.Parse("1.2345678901234567890123456789012345");
                Print("IfxDecimalFloat.Parse(35 digits)", df + " (34 digits, half even)");
                // 1.25E+3 converts to the decimal 1250.
                Print("  (decimal) of 1.25E+3", (decimal)IfxDecimalFloat.Parse("1.25E+3"));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
