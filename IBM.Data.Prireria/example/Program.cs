/*
 * Runs a fixed list of jobs against IBM.Data.Prireria, one after another, on a single database
 * file that Main truncates first. Each job is a parameterless method passed to Job, which prints a
 * header, runs it and turns any exception into a count of 1. Jobs share only s_connStr and the
 * file. Each job creates tables under its own names (item, p, tx, part, cust, ord, u, a, b), so
 * running them in sequence on the same file never hits an existing table. The helpers Open,
 * Execute, Error and Print keep each job down to the calls it shows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Threading;
using IBM.Data.Prireria;

namespace PrireriaExample
{
    // The jobs IBM.Data.Prireria offers a caller, run in order on a fresh SQLite file (the first
    // argument) through the native driver stand-in; each prints what came back. The exit code is
    // the number of jobs that failed.
    internal static class Program
    {
        /// <summary>
        /// Set once in Main before any job runs; Open and the jobs read it, and some append
        /// ";Connect Timeout=..." to get a connection string that differs from it.
        /// </summary>
        private static string s_connStr;

        /// <summary>
        /// The return value is the sum of Job's 0-or-1 results, so three failing jobs give exit
        /// code 3.
        /// </summary>
        private static int Main(string[] args)
        {
            // Without an argument the file goes in the temp directory, so repeated runs reuse the
            // same path.
            string db = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "prireria-example.db");
            // Writing zero bytes also truncates a file left by an earlier run, so the CREATE TABLE
            // statements in the jobs never meet tables that already exist.
            File.WriteAllBytes(db, new byte[0]);   // an empty file is an empty database
            s_connStr = "Database=" + db;
            int failed = 0;
            failed += Job("connection strings", ConnectionStrings);
            failed += Job("factory", Factory);
            failed += Job("connections and pooling", ConnectionsAndPooling);
            failed += Job("commands", Commands);
            failed += Job("parameters", Parameters);
            failed += Job("transactions", Transactions);
            failed += Job("data adapter", DataAdapter);
            failed += Job("schema", Schema);
            failed += Job("errors", Errors);
            failed += MoreJobs.Run(s_connStr);   // the jobs of MoreJobs.cs
            return failed;
        }

        /// <summary>
        /// Every exception is caught here, including unexpected ones, so one failing job never
        /// stops the jobs after it.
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
            // Keeps a C# null ("null") apart from a database NULL arriving as DBNull ("NULL").
            Console.WriteLine("   " + what + ": " + (value == null ? "null" : value is DBNull ? "NULL" : value.ToString()));
        }

        /// <summary>
        /// The caller owns the returned open connection and has to close or dispose it.
        /// </summary>
        private static IfxConnection Open()
        {
            IfxConnection conn = new IfxConnection(s_connStr);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// Builds a fresh command on each call and returns ExecuteNonQuery's count.
        /// </summary>
        private static int Execute(IfxConnection conn, string sql)
        {
            IfxCommand command = conn.CreateCommand();
            command.CommandText = sql;
            return command.ExecuteNonQuery();
        }

        private static string Error(IfxException e)
        {
            // Reports only the first entry of the exception's error collection.
            return e.Errors[0].SQLState + " " + e.Errors[0].Message;
        }

        private static void ConnectionStrings()
        {
            IfxConnectionStringBuilder builder = new IfxConnectionStringBuilder();
            builder.Database = "stores";
            builder.Pooling = false;
            builder.MaxPoolSize = 10;
            // Set through the indexer by key string, then read back through the Connect_Timeout
            // property after parsing.
            builder["Connect Timeout"] = 30;
            Print("built", builder.ConnectionString);
            // Parsing the built string back checks that every value set above survives the round
            // trip.
            IfxConnectionStringBuilder parsed = new IfxConnectionStringBuilder(builder.ConnectionString);
            Print("read back", "Database=" + parsed.Database + ", Pooling=" + parsed.Pooling + ", Max Pool Size=" + parsed.MaxPoolSize + ", Connect Timeout=" + parsed.Connect_Timeout);
            try
            {
                // The catch prints a message only if the setter throws; if it accepts -1, nothing
                // is printed.
                builder.MaxPoolSize = -1;
            }
            catch (ArgumentException e)
            {
                Print("Max Pool Size=-1 rejected", e.Message);
            }
            using (IfxConnection conn = new IfxConnection(s_connStr + ";Connect Timeout=7"))
            {
                conn.Open();
                // GetFileName drops the temp directory, so the output does not depend on where the
                // file lives.
                Print("connection string with Connect Timeout=7", "ConnectionTimeout " + conn.ConnectionTimeout + ", Database " + Path.GetFileName(conn.Database));
            }
            try
            {
                // A non-numeric timeout is expected to fail while the constructor parses the
                // string, before any Open.
                new IfxConnection(s_connStr + ";Connect Timeout=soon");
            }
            catch (ArgumentException e)
            {
                Print("connection string with Connect Timeout=soon rejected", e.Message);
            }
        }

        private static void Factory()
        {
            // Registered in App.config (PrireriaExample.exe.config).
            DbProviderFactory factory = DbProviderFactories.GetFactory("IBM.Data.Prireria");
            Print("IBM.Data.Prireria", factory.GetType().FullName);
            // One line shows which concrete type each factory method returns.
            Print("creates", factory.CreateConnection().GetType().Name + ", " + factory.CreateCommand().GetType().Name + ", "
                  + factory.CreateParameter().GetType().Name + ", " + factory.CreateDataAdapter().GetType().Name + ", "
                  + factory.CreateCommandBuilder().GetType().Name + ", " + factory.CreateConnectionStringBuilder().GetType().Name + ", "
                  + factory.CreateDataSourceEnumerator().GetType().Name);
            // A failure to list data sources is printed and the job goes on to the connection
            // test.
            try
            {
                // The driver's catalog: the <dsn> entries of db2dsdriver.cfg (README, stand-ins).
                DataTable sources = factory.CreateDataSourceEnumerator().GetDataSources();
                Print("data sources", sources.Rows.Count);
                foreach (DataRow row in sources.Rows)
                    Print("data source", string.Join(" | ", row.ItemArray));
            }
            catch (IfxException e)
            {
                Print("data sources", Error(e));
            }
            using (DbConnection conn = factory.CreateConnection())
            {
                // The string has to be set on the generic DbConnection before Open, because
                // CreateConnection takes no argument.
                conn.ConnectionString = s_connStr;
                conn.Open();
                DbCommand command = conn.CreateCommand();
                command.CommandText = "SELECT 6 * 7";
                // Should print 42 if the generic path reaches the same database.
                Print("SELECT 6 * 7 on the factory's connection", command.ExecuteScalar());
            }
        }

        private static void ConnectionsAndPooling()
        {
            // A connection string of its own: a pool of its own.
            IfxConnection conn = new IfxConnection(s_connStr + ";Connect Timeout=15");
            // Collects one "Original->Current" entry for each StateChange event raised during the
            // two Open/Close pairs below.
            List<string> changes = new List<string>();
            conn.StateChange += (sender, e) => changes.Add(e.OriginalState + "->" + e.CurrentState);
            conn.Open();
            Print("State / ServerType / ServerVersion", conn.State + " / " + conn.ServerType + " / " + conn.ServerVersion);
            Print("Database", Path.GetFileName(conn.Database));
            Print("first Open: from the pool", conn.IsConnectionFromPool);
            // The native handle is saved before Close, so after the second Open equal handles show
            // that the pool gave back the same native connection.
            IntPtr handle = conn.InternalConnectionHandle;
            conn.Close();
            conn.Open();
            Print("second Open: from the pool, same native connection", conn.IsConnectionFromPool + ", " + (conn.InternalConnectionHandle == handle));
            conn.Close();
            Print("state changes", string.Join(", ", changes));
        }

        private static void Commands()
        {
            using (IfxConnection conn = Open())
            {
                // Columns cover the types read back with typed getters below.
                Print("ExecuteNonQuery CREATE TABLE", Execute(conn, "CREATE TABLE item (id INTEGER PRIMARY KEY, small SMALLINT, big BIGINT, price DECIMAL(10,2), ratio DOUBLE, name VARCHAR(20), made TIMESTAMP)"));
                // A single statement inserts two rows; the big value of 9000000000 exceeds
                // Int32.MaxValue, so it is read with GetInt64.
                Print("ExecuteNonQuery INSERT", Execute(conn, "INSERT INTO item VALUES (1, 7, 9000000000, 12.50, 0.25, 'bolt', '2024-05-06 07:08:09.123'), (2, 8, 1, 3.75, 1.5, 'nut', '2024-01-02 03:04:05')"));
                IfxCommand command = conn.CreateCommand();
                command.CommandText = "SELECT COUNT(*) FROM item";
                Print("ExecuteScalar COUNT(*)", command.ExecuteScalar());

                // The column order fixes the ordinals used below: 0 id, 1 small, 2 big, 3 price, 4
                // ratio, 5 name, 6 made.
                command.CommandText = "SELECT id, small, big, price, ratio, name, made FROM item ORDER BY id";
                using (IfxDataReader reader = command.ExecuteReader())
                {
                    Print("HasRows / FieldCount", reader.HasRows + " / " + reader.FieldCount);
                    // GetOrdinal is given upper-case "PRICE" for the column created as price, so a
                    // case-insensitive match returns 3.
                    Print("GetName(5) / GetOrdinal(\"PRICE\")", reader.GetName(5) + " / " + reader.GetOrdinal("PRICE"));
                    // Read has to come before any getter; ORDER BY id makes this the bolt row.
                    reader.Read();
                    Print("row 1", reader.GetInt32(0) + ", " + reader.GetInt16(1) + ", " + reader.GetInt64(2) + ", " + reader.GetDecimal(3) + ", "
                          + reader.GetDouble(4) + ", " + reader.GetString(5) + ", " + reader.GetDateTime(6).ToString("yyyy-MM-dd HH:mm:ss.fff"));
                    Print("GetIfxDecimal / GetIfxDateTime", reader.GetIfxDecimal(3) + " / " + reader.GetIfxDateTime(6));
                    Print("types of price, made", reader.GetDataTypeName(3) + ", " + reader.GetDataTypeName(6));
                }

                command.CommandText = "SELECT id, name FROM item";
                // KeyInfo asks for key and base-table information, which fills IsKey and
                // BaseTableName in the schema table.
                using (IfxDataReader reader = command.ExecuteReader(CommandBehavior.KeyInfo))
                {
                    foreach (DataRow row in reader.GetSchemaTable().Rows)
                    {
                        Print("GetSchemaTable " + row["ColumnName"], row["DataType"] + ", size " + row["ColumnSize"] + ", key " + row["IsKey"] + ", table " + row["BaseTableName"]);
                    }
                }

                // Two statements in one CommandText give two result sets; the reader starts on the
                // first.
                command.CommandText = "SELECT name FROM item WHERE id = 1; SELECT name FROM item WHERE id = 2";
                using (IfxDataReader reader = command.ExecuteReader())
                {
                    reader.Read();
                    string first = reader.GetString(0);
                    bool next = reader.NextResult();
                    reader.Read();
                    // The last NextResult shows what the reader reports once no third result set
                    // exists.
                    Print("NextResult over two SELECTs", first + ", " + next + ", " + reader.GetString(0) + ", then " + reader.NextResult());
                }

                command.CommandText = "SELECT name FROM item WHERE id = 99";
                using (IfxDataReader reader = command.ExecuteReader())
                {
                    // id 99 matches no row, and HasRows is read without calling Read.
                    Print("HasRows of an empty result", reader.HasRows);
                }

                command.CommandText = "SELECT name FROM item ORDER BY id";
                using (IfxDataReader reader = command.ExecuteReader(CommandBehavior.SingleRow))
                {
                    int rows = 0;
                    while (reader.Read())
                        rows++;
                    // The table has two rows, so the count shows whether SingleRow stops the
                    // reader after the first.
                    Print("SingleRow: rows read", rows);
                }
                using (IfxDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
                {
                    // With SchemaOnly, Read shows whether any row comes back, while the schema
                    // table should still list the one column.
                    Print("SchemaOnly: Read / columns", reader.Read() + " / " + reader.GetSchemaTable().Rows.Count);
                }
                // A separate connection, so the close caused by CloseConnection does not touch
                // conn, which the rest of this job keeps using.
                IfxConnection other = Open();
                IfxCommand closing = other.CreateCommand();
                closing.CommandText = command.CommandText;
                using (IfxDataReader reader = closing.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    reader.Read();
                }
                // Read after the using block, once disposing the reader has had its chance to
                // close the connection.
                Print("CloseConnection: connection after the reader", other.State);

                // A statement that never ends: Cancel from another thread, then the timeout.
                command.CommandText = "WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n) SELECT COUNT(*) FROM n";
                IfxCommand running = command;
                // The timer calls Cancel on a thread-pool thread after 300 ms and then every 300
                // ms, so a Cancel that arrives before execution starts is followed by another.
                // Disposing it after the call stops the Cancels before the timeout test.
                using (new Timer(_ => running.Cancel(), null, 300, 300))
                {
                    try
                    {
                        command.ExecuteScalar();
                    }
                    catch (IfxException e)
                    {
                        Print("Cancel after 0.3 s", Error(e));
                    }
                }
                // CommandTimeout is in seconds; the same endless statement runs again with no
                // timer.
                command.CommandTimeout = 1;
                DateTime start = DateTime.Now;
                try
                {
                    command.ExecuteScalar();
                }
                catch (IfxException e)
                {
                    // Elapsed time is rounded to whole seconds, so a timeout that works prints
                    // about 1.
                    Print("CommandTimeout 1", Error(e) + " (after " + Math.Round((DateTime.Now - start).TotalSeconds) + " s)");
                }
            }
        }

        private static void Parameters()
        {
            using (IfxConnection conn = Open())
            {
                // Thirteen columns, one for each parameter added below, in the same order.
                Execute(conn, "CREATE TABLE p (s SMALLINT, i INTEGER, b BIGINT, r REAL, d DOUBLE, m DECIMAL(12,3), c CHAR(4), v VARCHAR(20), bin VARBINARY(8), dt DATE, t TIME, ts TIMESTAMP, n INTEGER)");
                IfxCommand insert = conn.CreateCommand();
                // With ? markers, parameters bind by the order they are added; the names s, i, ...
                // do not take part in matching.
                insert.CommandText = "INSERT INTO p VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
                insert.Parameters.Add("s", IfxType.SmallInt).Value = (short)-5;
                insert.Parameters.Add("i", IfxType.Integer).Value = 123456;
                // 1L << 40 is 1099511627776, beyond the INTEGER range.
                insert.Parameters.Add("b", IfxType.BigInt).Value = 1L << 40;
                insert.Parameters.Add("r", IfxType.SmallFloat).Value = 1.5f;
                insert.Parameters.Add("d", IfxType.Double).Value = Math.PI;
                insert.Parameters.Add("m", IfxType.Decimal).Value = -1234.567m;
                // "ab" goes into CHAR(4); the quotes added when printing make any padding spaces
                // visible.
                insert.Parameters.Add("c", IfxType.Char).Value = "ab";
                // Non-ASCII text checks that the characters survive the round trip.
                insert.Parameters.Add("v", IfxType.VarChar).Value = "grüße";
                // Printed by BitConverter as 01-02-FF.
                insert.Parameters.Add("bin", IfxType.VarBinary).Value = new byte[] { 1, 2, 255 };
                // A leap day, valid only because 2024 is a leap year.
                insert.Parameters.Add("dt", IfxType.Date).Value = new DateTime(2024, 2, 29);
                insert.Parameters.Add("t", IfxType.Time).Value = new TimeSpan(13, 14, 15);
                insert.Parameters.Add("ts", IfxType.Timestamp).Value = new DateTime(2024, 2, 29, 13, 14, 15, 678);
                // DBNull.Value sends a SQL NULL, which reads back as DBNull and prints as NULL.
                insert.Parameters.Add("n", IfxType.Integer).Value = DBNull.Value;
                Print("INSERT with 13 positional parameters", insert.ExecuteNonQuery());
                IfxCommand select = conn.CreateCommand();
                select.CommandText = "SELECT s, i, b, r, d, m, c, v, bin, dt, t, ts, n FROM p";
                using (IfxDataReader reader = select.ExecuteReader())
                {
                    reader.Read();
                    for (int k = 0; k < reader.FieldCount; k++)
                    {
                        object v = reader.GetValue(k);
                        // DateTime gets an explicit format to show milliseconds; a TimeSpan or
                        // number falls through to Convert.ToString inside quotes.
                        string text = v is byte[] ? BitConverter.ToString((byte[])v)
                                    : v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff")
                                    : v is DBNull ? "NULL" : "'" + Convert.ToString(v) + "'";
                        // The printed type name shows which CLR type the reader returns for each
                        // column.
                        Print("  " + reader.GetName(k) + " (" + v.GetType().Name + ")", text);
                    }
                }

                IfxCommand named = conn.CreateCommand();
                named.CommandText = "SELECT COUNT(*) FROM p WHERE i = @i AND v = @v";
                // Added in the opposite order to their use in the SQL. Bound by name, both match
                // the inserted row and the count is 1. Bound by position, i would get "grüße" and
                // v would get 123456, which matches no row and gives 0.
                named.Parameters.Add(new IfxParameter("@v", "grüße"));
                named.Parameters.Add(new IfxParameter("@i", 123456));
                Print("named parameters, added in another order: rows matched", named.ExecuteScalar());

                // The first pass may set i from 123456 to 7, and then the second pass's WHERE
                // matches no row; the value printed still shows what the driver does with the
                // parameter.
                foreach (ParameterDirection direction in new[] { ParameterDirection.InputOutput, ParameterDirection.Output })
                {
                    IfxCommand output = conn.CreateCommand();
                    output.CommandText = "UPDATE p SET i = ? WHERE i = 123456";
                    IfxParameter parameter = output.Parameters.Add("x", IfxType.Integer);
                    parameter.Direction = direction;
                    parameter.Value = 7;
                    try
                    {
                        output.ExecuteNonQuery();
                        // An UPDATE returns nothing into the parameter, so this shows whether
                        // Value stays 7 or is changed.
                        Print(direction + " parameter", parameter.Value);
                    }
                    catch (IfxException e)
                    {
                        Print(direction + " parameter", Error(e));
                    }
                }
            }
        }

        private static void Transactions()
        {
            using (IfxConnection conn = Open())
            {
                Execute(conn, "CREATE TABLE tx (i INTEGER)");
                IfxCommand command = conn.CreateCommand();
                IfxTransaction kept = conn.BeginTransaction();
                // The command must point at the current transaction; it is moved to the second
                // transaction below and cleared before the final SELECT.
                command.Transaction = kept;
                command.CommandText = "INSERT INTO tx VALUES (1)";
                command.ExecuteNonQuery();
                kept.Commit();
                IfxTransaction dropped = conn.BeginTransaction();
                command.Transaction = dropped;
                command.CommandText = "INSERT INTO tx VALUES (2)";
                command.ExecuteNonQuery();
                dropped.Rollback();
                command.Transaction = null;
                command.CommandText = "SELECT group_concat(i) FROM tx";
                // Prints "1" if the commit kept row 1 and the rollback dropped row 2.
                Print("rows after committing 1 and rolling back 2", command.ExecuteScalar());
                // Chaos is included to reach the ArgumentException branch if the driver refuses a
                // level.
                foreach (IsolationLevel level in new[] { IsolationLevel.ReadUncommitted, IsolationLevel.ReadCommitted, IsolationLevel.RepeatableRead,
                                                         IsolationLevel.Serializable, IsolationLevel.Chaos })
                {
                    try
                    {
                        IfxTransaction transaction = conn.BeginTransaction(level);
                        // Shows the level the transaction reports, which can differ from the one
                        // asked for.
                        Print("BeginTransaction(" + level + ").IsolationLevel", transaction.IsolationLevel);
                        // Rolled back at once, so the next BeginTransaction does not start while
                        // this one is still open.
                        transaction.Rollback();
                    }
                    catch (ArgumentException e)
                    {
                        Print("BeginTransaction(" + level + ")", e.Message);
                    }
                }
            }
        }

        private static void DataAdapter()
        {
            using (IfxConnection conn = Open())
            {
                // The primary key lets the command builder generate UPDATE and DELETE statements
                // that find rows by key.
                Execute(conn, "CREATE TABLE part (id INTEGER NOT NULL PRIMARY KEY, name VARCHAR(20), qty INTEGER)");
                Execute(conn, "INSERT INTO part VALUES (1, 'bolt', 10), (2, 'nut', 20), (3, 'washer', 30)");
                IfxDataAdapter adapter = new IfxDataAdapter("SELECT id, name, qty FROM part ORDER BY id", conn);
                // The builder derives the insert, update and delete commands from the adapter's
                // SELECT, so it has to be attached before the Get calls.
                IfxCommandBuilder builder = new IfxCommandBuilder(adapter);
                DataTable table = new DataTable();
                Print("Fill", adapter.Fill(table) + " rows");
                Print("INSERT", builder.GetInsertCommand().CommandText);
                Print("UPDATE", builder.GetUpdateCommand().CommandText);
                Print("DELETE", builder.GetDeleteCommand().CommandText);
                List<string> events = new List<string>();
                adapter.RowUpdating += (sender, e) => events.Add("RowUpdating " + e.StatementType);
                adapter.RowUpdated += (sender, e) => events.Add("RowUpdated " + e.StatementType + " " + e.RecordsAffected);
                // One change of each kind: row id 1 modified, row id 2 marked Deleted, and row id
                // 4 added, so Update should report 3.
                table.Rows[0]["qty"] = 11;
                table.Rows[1].Delete();
                table.Rows.Add(4, "screw", 40);
                Print("Update", adapter.Update(table) + " rows");
                Print("events", string.Join(", ", events));
                IfxCommand check = conn.CreateCommand();
                // The inner ORDER BY fixes the concatenation order; after the update the expected
                // text is "1:bolt:11 3:washer:30 4:screw:40".
                check.CommandText = "SELECT group_concat(id || ':' || name || ':' || qty, ' ') FROM (SELECT * FROM part ORDER BY id)";
                Print("table now", check.ExecuteScalar());
                // Changes row 3 in the database behind the DataTable, which still holds the
                // original qty of 30.
                Execute(conn, "UPDATE part SET qty = 99 WHERE id = 3");
                // After the first Update accepted the changes, the deleted row is gone, so Rows[1]
                // is now the row with id 3.
                table.Rows[1]["qty"] = 31;
                try
                {
                    // If the generated UPDATE compares the original qty of 30 in its WHERE, it
                    // matches 0 rows, and the adapter raises DBConcurrencyException.
                    adapter.Update(table);
                }
                catch (DBConcurrencyException e)
                {
                    Print("row 3 changed by another command, then Update", e.Message);
                }
            }
        }

        private static void Schema()
        {
            using (IfxConnection conn = Open())
            {
                Execute(conn, "CREATE TABLE cust (id INTEGER NOT NULL PRIMARY KEY, name VARCHAR(30))");
                Execute(conn, "CREATE TABLE ord (id INTEGER PRIMARY KEY, cust INTEGER REFERENCES cust(id))");
                Execute(conn, "CREATE INDEX ord_cust ON ord (cust)");
                // Lists each collection the connection names, then queries every one without
                // restrictions.
                foreach (DataRow collection in conn.GetSchema(DbMetaDataCollectionNames.MetaDataCollections).Rows)
                {
                    string name = (string)collection[0];
                    try
                    {
                        Print(name, conn.GetSchema(name).Rows.Count + " rows");
                    }
                    catch (IfxException e)
                    {
                        // A collection that fails is printed and the loop moves on to the rest.
                        Print(name, Error(e));
                    }
                }
                // The third restriction is the table name; the nulls leave the first two positions
                // unrestricted.
                foreach (DataRow row in conn.GetSchema(IfxMetaDataCollectionNames.Columns, new string[] { null, null, "cust" }).Rows)
                {
                    Print("Columns of cust", row["COLUMN_NAME"] + ", DATA_TYPE " + row["DATA_TYPE"] + ", COLUMN_SIZE " + row["COLUMN_SIZE"]);
                }
                foreach (DataRow row in conn.GetSchema(IfxMetaDataCollectionNames.PrimaryKeys, new string[] { null, null, "ord" }).Rows)
                {
                    Print("PrimaryKeys of ord", row["COLUMN_NAME"] + ", KEY_SEQ " + row["KEY_SEQ"] + ", PK_NAME " + row["PK_NAME"]);
                }
                foreach (DataRow row in conn.GetSchema(IfxMetaDataCollectionNames.ForeignKeys, new string[] { null, null, "cust" }).Rows)
                {
                    Print("ForeignKeys to cust", row["FK_NAME"] + ": " + row["FKTABLE_NAME"] + " -> " + row["PKTABLE_NAME"] + " (" + row["PK_NAME"] + ")");
                }
                foreach (DataRow row in conn.GetSchema(IfxMetaDataCollectionNames.Indexes, new string[] { null, null, "ord" }).Rows)
                {
                    Print("Indexes of ord", row["INDEX_NAME"] + " on " + row["COLUMN_NAME"] + ", unique " + row["IS_UNIQUE"]);
                }
            }
        }

        private static void Errors()
        {
            using (IfxConnection conn = Open())
            {
                // The primary key on k makes a second insert of 1 fail.
                Execute(conn, "CREATE TABLE u (k INTEGER PRIMARY KEY)");
                Execute(conn, "INSERT INTO u VALUES (1)");
                try
                {
                    Execute(conn, "INSERT INTO u VALUES (1)");
                }
                catch (IfxException e)
                {
                    // Prints how many entries the error collection holds, and then the first one's
                    // details.
                    Print("duplicate key: Errors.Count", e.Errors.Count);
                    Print("SQLState / NativeError", e.Errors[0].SQLState + " / " + e.Errors[0].NativeError);
                    Print("Message", e.Errors[0].Message);
                }
                // A warning of SQLite's (its query planner builds an index for the join).
                List<string> infos = new List<string>();
                // Registered after the duplicate-key test, so it collects only messages from the
                // statements below.
                conn.InfoMessage += (sender, e) => infos.Add(e.Errors[0].SQLState + " " + e.Errors[0].NativeError + " " + e.Errors[0].Message);
                Execute(conn, "CREATE TABLE a (x INTEGER)");
                Execute(conn, "CREATE TABLE b (y INTEGER)");
                Execute(conn, "INSERT INTO a VALUES (1), (2)");
                Execute(conn, "INSERT INTO b VALUES (2), (3)");
                // The SELECT goes through ExecuteNonQuery, so its rows are thrown away; it runs
                // only for the messages the join may raise.
                Execute(conn, "SELECT a.x FROM a, b WHERE a.x = b.y");
                // Prints an empty text if no InfoMessage event fired.
                Print("InfoMessage", string.Join(" | ", infos));
            }
        }
    }
}
