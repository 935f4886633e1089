/*
 * Runs the configuration tool end to end and judges it only by the files it leaves behind and its
 * exit code. Each test makes a fresh InstallRoot, runs the tool once or twice with a set of
 * options, then reads machine.config back with XPath helpers. It compares provider invariants,
 * assembly identities, redirects and code bases against expected lists. Mono's own machine.config
 * files serve as the baseline for runs that must change nothing.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using static Tests.DB2NmpCfg.InstallRoot;

namespace Tests.DB2NmpCfg
{
    // Each test runs db2nmpcfg.exe under Mono through its start script, against the machine.config
    // copies of an install root of its own.
    public class DB2NmpCfgTests
    {
        /// <summary>
        /// These are the expected entries in file order: two generic names, then the two
        /// level-specific ones. Skip(2) and Take(2) in later tests pick out one pair.
        /// </summary>
        private static readonly string[] Ours = { "IBM.Data.DB2", "IBM.Data.Prireria", "IBM.Data.DB2.11.5.7", "IBM.Data.Prireria.11.5.7" };

        /// <summary>
        /// Keeps only this family's invariants, in file order, so Mono's own provider entries don't
        /// affect the comparison.
        /// </summary>
        private static string[] OursIn(string[] names) => names.Where(n => n.StartsWith("IBM.Data.")).ToArray();

        [Fact]
        public void RegisterAddsEachEntryOnceAndUnregisterRemovesThem()
        {
            using (var r = new InstallRoot())
            {
                Assert.Equal(0, r.Run("-level", "11.5.7"));
                string fw4 = File.ReadAllText(r.Config(V40));
                // A second registration must leave the 4.0 file text identical, so entries are
                // never added twice.
                Assert.Equal(0, r.Run("-register", "-level", "11.5.7"));
                Assert.Equal(fw4, File.ReadAllText(r.Config(V40)));
                foreach (string v in new[] { V20, V40 })
                {
                    Assert.Equal(Ours, OursIn(Invariants(r.Config(v))));
                    Assert.Equal(Ours, Identities(r.Config(v)));
                }
                Assert.Contains("type=\"IBM.Data.DB2.DB2Factory, IBM.Data.DB2, Version=9.7.4.4, Culture=neutral, PublicKeyToken=7c307b91aa13d208\"", fw4);
                Assert.Contains("<bindingRedirect oldVersion=\"8.0.0.0-9.0.0.4\" newVersion=\"9.7.4.4\" />", fw4);
                Assert.Contains("<codeBase version=\"11.5.7.4\" href=\"" + r.Root + "/bin/netf40_32/specific/IBM.Data.Prireria.11.5.7.dll\" />", fw4);
                // The 2.0 file has no old-version range: its generic entries get no redirect.
                Assert.Empty(Values(r.Config(V20), "//@oldVersion"));

                Assert.Equal(0, r.Run("-unregister", "-level", "11.5.7"));
                foreach (string v in new[] { V20, V40 })
                {
                    // After unregistering, the invariant list matches Mono's original again and no
                    // assembly identities remain.
                    Assert.Equal(Invariants(Original(v)), Invariants(r.Config(v)));
                    Assert.Empty(Identities(r.Config(v)));
                }
            }
        }

        [Fact]
        public void OnlyNetf40RegistersThe40FileAndInfoListsIt()
        {
            using (var r = new InstallRoot())
            {
                Assert.Equal(0, r.Run("-level", "11.5.7", "-onlynetf40"));
                // The 2.0 file must be byte-identical to Mono's copy.
                Assert.Equal(File.ReadAllBytes(Original(V20)), File.ReadAllBytes(r.Config(V20)));

                Assert.Equal(0, r.Run(out string info, "-info"));
                // Splits the info output at the heading for the 4.0 file. Everything before that
                // heading must mention no IBM.Data entry, because only the 4.0 file was
                // registered.
                string fw4Part = info.Substring(info.IndexOf("Examing - " + r.Config(V40)));
                Assert.Contains("invariant=\"IBM.Data.DB2.11.5.7\"", fw4Part);
                Assert.Contains("<assemblyIdentity name=\"IBM.Data.Prireria.11.5.7\"", fw4Part);
                Assert.DoesNotContain("IBM.Data", info.Substring(0, info.Length - fw4Part.Length));
            }
        }

        [Fact]
        public void NoSaveLeavesTheFilesUnchanged()
        {
            using (var r = new InstallRoot())
            {
                // Both files stay byte-identical to Mono's copies, even though the run reports
                // success.
                Assert.Equal(0, r.Run("-level", "11.5.7", "-nosave"));
                foreach (string v in new[] { V20, V40 })
                    Assert.Equal(File.ReadAllBytes(Original(v)), File.ReadAllBytes(r.Config(v)));
            }
        }

        [Theory]
        [InlineData(-11, "-level 11.5")]
        [InlineData(-11, "-level all")]
        [InlineData(-11, "")]
        [InlineData(-11, "-register")]
        [InlineData(-11, "-help")]
        [InlineData(-15, "-level 11.5.7 -db2path /nonexistent")]
        [InlineData(-50, "-level 11.5.7 -logfile /nonexistent/log")]
        public void ErrorsExitWithTheirCodeAndChangeNothing(int code, string args)
        {
            using (var r = new InstallRoot())
            {
                // A process exit status keeps only its low 8 bits, so the tool's -11 is seen as
                // 245, which equals -11 & 0xFF.
                Assert.Equal(code & 0xFF, r.Run(args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)));
                Assert.Equal(File.ReadAllBytes(Original(V40)), File.ReadAllBytes(r.Config(V40)));
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("<system.web><membership /><roleManager><providers><clear />"
            + "<add name=\"r\" type=\"IBM.Data.DB2.ASP.DB2RoleProvider, IBM.Data.DB2.ASP\" /></providers></roleManager></system.web>")]
        public void UnregisterCopesWithASystemWebLackingProvidersOrTypes(string systemWeb)
        {
            using (var r = new InstallRoot())
            {
                r.WriteConfig(V40, "<configuration>" + systemWeb + "<system.data><DbProviderFactories>"
                    + "<add invariant=\"IBM.Data.DB2.11.5.7\" type=\"x\" /></DbProviderFactories></system.data></configuration>");
                Assert.Equal(0, r.Run("-unregister", "-level", "11.5.7", "-onlynetf40"));
                string text = File.ReadAllText(r.Config(V40));
                Assert.DoesNotContain("IBM.Data", text);
                // The membership and clear elements survive only in the case that had them.
                // Unregistering removes the provider entries but keeps the rest of system.web.
                Assert.Equal(systemWeb != "", text.Contains("<membership />") && text.Contains("<clear />"));
            }
        }

        [Fact]
        public void AnotherCopyGetsOnlyTheSpecificEntries()
        {
            using (var r = new InstallRoot())
            {
                Assert.Equal(0, r.Run("-level", "11.5.7", "-onlynetf40", "-copyname", "db2copy2"));
                // A copy name other than the one in the next test gets only the two level-specific
                // entries.
                Assert.Equal(Ours.Skip(2), OursIn(Invariants(r.Config(V40))));
                Assert.Equal(Ours.Skip(2), Identities(r.Config(V40)));
            }
        }

        [Fact]
        public void Db2PathSetsTheCodeBaseAndCopyNameKeepsTheDefaultCopy()
        {
            using (var r = new InstallRoot())
            {
                string sqllib = Path.Combine(r.Root, "sqllib");
                Directory.CreateDirectory(sqllib);
                // With copy name db2copy1, both generic and specific entries are written. The code
                // bases point under the given DB2 path instead of the root.
                Assert.Equal(0, r.Run("-level", "11.5.7", "-onlynetf40", "-db2path", sqllib, "-copyname", "db2copy1"));
                Assert.Equal(Ours, OursIn(Invariants(r.Config(V40))));
                Assert.Equal(new[] { sqllib + "/bin/netf40_32/specific/IBM.Data.DB2.11.5.7.dll", sqllib + "/bin/netf40_32/specific/IBM.Data.Prireria.11.5.7.dll" },
                    Values(r.Config(V40), "//*[local-name()='codeBase']/@href"));
            }
        }

        [Fact]
        public void LevelNoneRegistersOnlyTheGenericEntries()
        {
            using (var r = new InstallRoot())
            {
                // A level of none writes only the two generic entries.
                Assert.Equal(0, r.Run("-level", "none", "-onlynetf40"));
                Assert.Equal(Ours.Take(2), OursIn(Invariants(r.Config(V40))));
                Assert.Equal(Ours.Take(2), Identities(r.Config(V40)));
            }
        }

        [Fact]
        public void MigrateOptionsRedirectOldVersionsIn11FileAndUnmigrateIdsTakesTheIdsOnesBack()
        {
            using (var r = new InstallRoot())
            {
                // An empty 1.1 file is enough for the migrate options to write into, and
                // WriteConfig also seeds its registry policy key.
                r.WriteConfig(V11, "<configuration />");
                Assert.Equal(0, r.Run("-level", "11.5.7", "-migratev8", "-migrateids"));
                // Selects the oldVersion values of the bindingRedirect elements that sit beside an
                // assemblyIdentity of the given name.
                string redirects = "/configuration/runtime/*/*[*[@name='{0}']]/*[local-name()='bindingRedirect']/@oldVersion";
                Assert.Equal(new[] { "8.1.2.0", "8.1.2.1" }, Values(r.Config(V11), string.Format(redirects, "IBM.Data.DB2")));
                Assert.Equal(new[] { "2.81.0.0", "3.0.0.2" }, Values(r.Config(V11), string.Format(redirects, "IBM.Data.Prireria")));

                // Only the IBM.Data.Prireria redirects go away; the IBM.Data.DB2 ones and the
                // IBM.Data.Prireria factory entry stay.
                Assert.Equal(0, r.Run("-unmigrateids"));
                Assert.Empty(Values(r.Config(V11), string.Format(redirects, "IBM.Data.Prireria")));
                Assert.Equal(new[] { "8.1.2.0", "8.1.2.1" }, Values(r.Config(V11), string.Format(redirects, "IBM.Data.DB2")));
                Assert.Equal(new[] { "IBM.Data.Prireria.IfxFactory, IBM.Data.Prireria, Version=3.0.0.2, Culture=neutral, PublicKeyToken=7c307b91aa13d208" },
                    Values(r.Config(V11), "//add[@invariant='IBM.Data.Prireria']/@type"));
            }
        }

        [Fact]
        public void SilentPrintsNothingAndLogFileGetsTheLog()
        {
            using (var r = new InstallRoot())
            {
                string log = Path.Combine(r.Root, "db2nmpcfg.log");
                // Run merges standard error into the output, so the empty string means nothing was
                // written to either stream.
                Assert.Equal(0, r.Run(out string output, "-level", "11.5.7", "-silent", "-logfile", log));
                Assert.Equal("", output);
                string text = File.ReadAllText(log);
                Assert.StartsWith("Start ", text);
                Assert.Contains("Saving " + r.Config(V40), text);
            }
        }
    }
}
