/*
 * Runs testconn.exe end to end. Each fact passes an argument list through a fresh TestConnRoot,
 * then checks the exit code and the captured output text. In these facts, exit code 0 goes with
 * "Test passed.", 255 with a reported failure ending in "Test failed.", and 1 with modes that list
 * or print information without running the numbered steps. The root's files, such as the SQLite
 * database and the cfg folder, are set up per fact and released through Dispose.
 */
using System;
using System.IO;
using Xunit;

namespace Tests.TestConn
{
    // testconn.exe as a user runs it: a child process under Mono in an install root of its own,
    // both providers going through the native driver stand-in to a SQLite file.
    public class TestConnTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for every fact, so each fact gets its own root and no
        /// files carry over from one fact to the next.
        /// </summary>
        private readonly TestConnRoot m_root = new TestConnRoot();
        /// <summary>
        /// Read from m_root.Db on each use. Facts build on it by appending ";PWD=...",
        /// ";server=..." or ".missing".
        /// </summary>
        private string ConnStr => "database=" + m_root.Db;

        /// <summary>
        /// xUnit calls this after each fact, so the root made for that instance is disposed once
        /// its fact finishes.
        /// </summary>
        public void Dispose() => m_root.Dispose();

        /// <summary>
        /// Trims trailing whitespace and newlines first, so a final line such as "Test passed."
        /// still matches when the output ends with a line break.
        /// </summary>
        private static void EndsWith(string line, string output) => Assert.EndsWith(line, output.TrimEnd());

        [Fact]
        public void ConnectionStringRunsEveryStepAndPasses()
        {
            Assert.Equal(0, m_root.Run(out string output, ConnStr));
            Assert.Contains("Factory for invariant name IBM.Data.DB2 verified", output);
            Assert.Contains("Step 2: DB2DSDRIVER_CFG_PATH env var: unset", output);
            Assert.Contains("Step 3: Connecting using \"" + ConnStr + "\"", output);
            Assert.Contains("Server type and version: ", output);
            Assert.Contains("SELECT * FROM SYSIBM.SYSTABLES FETCH FIRST 5 rows only", output);
            Assert.Contains("Step 5: Calling GetSchema for tables", output);
            EndsWith("Test passed.", output);
        }

        [Fact]
        public void WrongDatabaseEndsWithTheProviderErrorAndFails()
        {
            // Appending ".missing" points at a file that does not exist, so the connect fails with
            // SQLSTATE 08001. Because "Step 4" never appears, the run stops at the failed connect.
            Assert.Equal(255, m_root.Run(out string output, "database=" + m_root.Db + ".missing"));
            Assert.Contains("ERROR [08001]", output);
            Assert.DoesNotContain("Step 4", output);
            EndsWith("Test failed.", output);
        }

        [Fact]
        public void IdsRunsTheStepsThroughPrireriaWithThePasswordMasked()
        {
            // The password value must come back as eight x's in the echoed string, and the raw
            // value must appear nowhere in the output.
            Assert.Equal(0, m_root.Run(out string output, "-ids", ConnStr + ";PWD=secret"));
            Assert.Contains("Factory for invariant name IBM.Data.Prireria verified", output);
            Assert.Contains("Connecting using Common Prireria provider \"" + ConnStr + ";PWD=xxxxxxxx\"", output);
            Assert.Contains("SELECT * FROM prireria.systables", output);
            Assert.DoesNotContain("secret", output);
            EndsWith("Test passed.", output);
        }

        [Fact]
        public void MaxStepStopsAfterThatStep()
        {
            // Stopping early still counts as a pass: the exit code is 0, even though step 3 and
            // later never run.
            Assert.Equal(0, m_root.Run(out string output, "-maxstep", "2", ConnStr));
            Assert.Contains("Step 2:", output);
            Assert.DoesNotContain("Step 3:", output);
            EndsWith("Test passed.", output);
        }

        [Fact]
        public void DsDriverCfgUnderTheInstallRootIsValidatedAgainstItsSchema()
        {
            // Cfg("x") is used only to derive the cfg directory, which must exist before the two
            // files below are written into it.
            Directory.CreateDirectory(Path.GetDirectoryName(m_root.Cfg("x")));
            // The schema types attribute n as xs:int, while the cfg below sets it to "one", so
            // validation is bound to fail.
            File.WriteAllText(m_root.Cfg("db2dsdriver.xsd"),
                "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element name=\"settings\">"
                + "<xs:complexType><xs:attribute name=\"n\" type=\"xs:int\"/></xs:complexType></xs:element></xs:schema>");
            File.WriteAllText(m_root.Cfg("db2dsdriver.cfg"), "<settings n=\"one\"/>");

            // With -maxstep 2 the validation error still shows up, so the cfg is checked no later
            // than step 2, and that error alone turns the exit code into 255.
            Assert.Equal(255, m_root.Run(out string output, "-maxstep", "2", ConnStr));
            Assert.Contains(m_root.Cfg("db2dsdriver.cfg") + " against ", output);
            Assert.Contains("Error, Validation failed", output);
            EndsWith("Test failed.", output);
        }

        [Fact]
        public void DtcOpensAConnectionInsideATransactionScope()
        {
            // -dtc adds a sixth step, which opens a connection inside a transaction scope and
            // reports that connection closing.
            Assert.Equal(0, m_root.Run(out string output, "-dtc", ConnStr));
            Assert.Contains("Step 6: Creating XA connection", output);
            Assert.Contains("DB2TransactionScope: Connection Closed.", output);
            EndsWith("Test passed.", output);
        }

        [Fact]
        public void ValidateEiReportsBeforeConnectingWithTheStringThatFollows()
        {
            // -validateei inserts its own step 3, which moves the connect to step 4 (compare step
            // 3 in the first fact). The database name is reported upper-cased.
            Assert.Equal(0, m_root.Run(out string output, "-validateei", ConnStr));
            Assert.Contains("Step 3: Validating Extended Insight configuration", output);
            Assert.Contains("Extended Insight configuration for database " + m_root.Db.ToUpperInvariant(), output);
            Assert.Contains("Step 4: Connecting using \"" + ConnStr + "\"", output);
            EndsWith("Test passed.", output);

            // A server without a port is reported with the port assumed for it.
            m_root.Run(out output, "-validateei", ConnStr + ";server=localhost");
            // The exit code is not checked here; only the assumed port 50000 in the report
            // matters.
            Assert.Contains(" at localhost:50000", output);
        }

        [Fact]
        public void ValidateEiWithConnectReportsAFailedConnect()
        {
            Assert.Equal(255, m_root.Run(out string output, "-validateeiwithconnect", ConnStr + ".missing"));
            Assert.Contains("Connect with the connection string failed: ERROR [08001]", output);
            EndsWith("Test failed.", output);
        }

        // The driver's catalog: the <dsn> entries of <install root>/cfg/db2dsdriver.cfg.
        [Fact]
        public void DiscoverAndLocalEnumerationListTheCatalogWithoutRunningTheSteps()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(m_root.Cfg("x")));
            // There are two catalog entries: HERE names the local database and has no host, while
            // THERE carries a host and a port.
            File.WriteAllText(m_root.Cfg("db2dsdriver.cfg"), "<configuration><dsncollection><dsn alias=\"HERE\" name=\"" + m_root.Db
                + "\"/><dsn alias=\"THERE\" name=\"sales\" host=\"db.example.com\" port=\"50000\"/></dsncollection></configuration>");

            // -discover exits with 1 and lists one line per entry. The entry without a host is
            // shown as LocalHost.
            Assert.Equal(1, m_root.Run(out string output, "-discover"));
            Assert.Contains("\tLocalHost\n\tdb.example.com:50000", output);
            Assert.DoesNotContain("Step 1", output);

            // The connection string comes before the flag here. It is reported as not valid for
            // local enumeration, yet the listing still runs and shows only the host-less HERE
            // entry, with LOCAL and Null fields.
            Assert.Equal(1, m_root.Run(out output, ConnStr, "-enumlocaldbs"));
            Assert.Contains("connection string not valid for local db enum", output);
            Assert.Contains("HERE\t" + m_root.Db + "\tLOCAL\tNull\tNull", output);
            Assert.DoesNotContain("THERE", output);
            Assert.DoesNotContain("Test ", output);
        }

        [Fact]
        public void RemoteEnumerationListsTheDatabaseOfTheConnectionString()
        {
            // Remote enumeration echoes the connection string with the password masked, lists the
            // string's own database as REMOTE, and exits with 1.
            Assert.Equal(1, m_root.Run(out string output, ConnStr + ";PWD=secret", "-enumerateremotedbs"));
            Assert.Contains("Enumerating dbs on " + ConnStr + ";PWD=xxxxxxxx:", output);
            Assert.Contains(m_root.Db + "\t", output);
            Assert.Contains("\tREMOTE\t", output);
            Assert.DoesNotContain("Test ", output);

            Assert.Equal(255, m_root.Run(out output, "-enumerateremotedbs"));
            Assert.Contains("connection string needs to be specified for remote dbs", output);
        }

        [Fact]
        public void BindTakesThreeOrSevenArgumentsAndReportsTheDriver()
        {
            // Counting the flag, two arguments trigger the usage text, while three get past it to
            // the driver, which answers HYC00.
            Assert.Equal(255, m_root.Run(out string output, "-bind", m_root.Db));
            Assert.Contains("-bind usage:", output);

            Assert.Equal(255, m_root.Run(out output, "-bind", m_root.Db, "db2cli.lst"));
            Assert.Contains("Bind Failed with this exception:", output);
            Assert.Contains("DB2Exception (0x80004005): ERROR [HYC00]", output);
            EndsWith("Test failed.", output);
        }

        [Fact]
        public void ArgumentErrorsFailWithoutRunningTheSteps()
        {
            Assert.Equal(255, m_root.Run(out string output));
            Assert.Contains("Pass the connection string as an argument.", output);

            // When -specific is the last argument, reading the value that should follow it throws
            // IndexOutOfRangeException before any step starts.
            Assert.Equal(255, m_root.Run(out output, ConnStr, "-specific"));
            Assert.Contains("IndexOutOfRangeException", output);
            Assert.DoesNotContain("Step 1", output);

            // An unknown argument is echoed back with its "password=" value masked too, not only a
            // value given as PWD.
            Assert.Equal(255, m_root.Run(out output, ConnStr, "database=x;password=secret"));
            Assert.Contains("ERROR unknown arg database=x;password=xxxxxxxx", output);
            EndsWith("Test failed.", output);
        }

        [Fact]
        public void SpecificLoadsTheNamedAssemblyAndNoCatchLetsItsFailureThrough()
        {
            // -specific 11.5.7 asks for an assembly with that suffix and version 11.5.7.2. It is
            // absent, and the caught FileNotFoundException ends the run with 255.
            Assert.Equal(255, m_root.Run(out string output, "-specific", "11.5.7", ConnStr));
            Assert.Contains("FileNotFoundException", output);
            Assert.Contains("IBM.Data.DB2.11.5.7, Version=11.5.7.2", output);
            EndsWith("Test failed.", output);

            // With -nocatch the same exception goes unhandled, so the exit code is only known to
            // be nonzero and no "Test failed." line is written.
            Assert.NotEqual(0, m_root.Run(out output, "-nocatch", "-specific", "11.5.7", ConnStr));
            Assert.Contains("skipping try / catch", output);
            Assert.Contains("Unhandled Exception", output);
            Assert.DoesNotContain("Test failed.", output);
        }

        [Fact]
        public void AspPrintsTheTipsOnly()
        {
            // -asp prints the tips and exits with 1 without running any step.
            Assert.Equal(1, m_root.Run(out string output, ConnStr, "-asp"));
            Assert.Contains("Here is a series of ASP.NET debuggng tips:", output);
            Assert.DoesNotContain("Step 1", output);
            Assert.DoesNotContain("Test ", output);
        }
    }
}
