using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;

namespace Tests.DB2NmpCfg
{
    // A fresh install root in the temp folder: bin/ holds db2nmpcfg.exe, its .config and
    // libkernel32.so; the start script (DB2NmpCfg/db2nmpcfg.sh) seeds the registry and the
    // machine.config copies below it on the first run, as it does for out/.
    internal sealed class InstallRoot : IDisposable
    {
        public const string V11 = "v1.1.4322", V20 = "v2.0.50727", V40 = "v4.0.30319";

        public readonly string Root = Path.Combine(Path.GetTempPath(), "db2nmpcfg-" + Guid.NewGuid().ToString("N"));
        private readonly string _repo;

        public InstallRoot([CallerFilePath] string source = "")
        {
            _repo = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", ".."));
            string exe = new Uri(typeof(global::IBM.Data.DB2.DB2NmpCfg).Assembly.CodeBase).LocalPath;   // not a shadow copy
            string bin = Path.Combine(Root, "bin");
            Directory.CreateDirectory(bin);
            File.Copy(exe, Path.Combine(bin, "db2nmpcfg.exe"));
            foreach (string file in new[] { "db2nmpcfg.exe.config", "libkernel32.so" })
            {
                string found = new[] { Path.GetDirectoryName(exe), Path.Combine(_repo, "DB2NmpCfg"), Path.Combine(_repo, "out", "bin") }
                    .Select(dir => Path.Combine(dir, file)).First(File.Exists);
                File.Copy(found, Path.Combine(bin, file));
            }
        }

        public string Config(string version) => Path.Combine(Root, "Microsoft.NET", "Framework", version, "CONFIG", "machine.config");

        // Mono's own file the start script copies for that version.
        public static string Original(string version) => version == V20 ? "/etc/mono/2.0/machine.config" : "/etc/mono/4.5/machine.config";

        // Puts a machine.config of its own in place before the first run (the script copies only
        // missing files); a 1.1 file also gets its registry policy key, which the script never seeds.
        public void WriteConfig(string version, string xml)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Config(version)));
            File.WriteAllText(Config(version), xml);
            if (version == V11)
                Directory.CreateDirectory(Path.Combine(Root, "registry", "LocalMachine", "software", "microsoft", ".netframework", "policy", "v1.1"));
        }

        // Runs the start script with DB2PATH = this root; returns the exit code (8 bits).
        public int Run(out string output, params string[] args)
        {
            var psi = new ProcessStartInfo("bash", string.Join(" ", new[] { Path.Combine(_repo, "DB2NmpCfg", "db2nmpcfg.sh") }
                .Concat(args).Select(a => "'" + a + "'")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            psi.EnvironmentVariables["DB2PATH"] = Root;
            var text = new StringBuilder();
            using (Process p = Process.Start(psi))
            {
                p.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (text) text.AppendLine(e.Data); };
                p.BeginErrorReadLine();
                string stdout = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                lock (text) output = stdout + text;
                return p.ExitCode;
            }
        }

        public int Run(params string[] args) => Run(out _, args);

        public static string[] Invariants(string file) => Values(file, "/configuration/system.data/DbProviderFactories/add/@invariant");

        public static string[] Identities(string file) => Values(file, "/configuration/runtime/*/*/*[local-name()='assemblyIdentity']/@name");

        public static string[] Values(string file, string xpath)
        {
            var doc = new XmlDocument();
            doc.Load(file);
            return doc.SelectNodes(xpath).Cast<XmlNode>().Select(n => n.Value).ToArray();
        }

        public void Dispose() => Directory.Delete(Root, true);
    }
}
