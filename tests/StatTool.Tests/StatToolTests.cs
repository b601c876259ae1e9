using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Xunit;

namespace StatTool.Tests
{
    public class StatToolTests : IDisposable
    {
        private const string Log =
            "2024-05-02 08:00:00.001 INFO <Main> Main - Server started. Version: 3.1.0.100\n" +
            "2024-05-02 09:00:00.000 INFO <Dev> Device's memory usage: 41%\n" +
            "Distance counters: d0=1200, d1=-35, d2=+7;\nTimers: T0=3600, T1=125;\n" +
            "2024-05-02 17:30:00.000 INFO <Main> Main - Server started. Version: 3.2.1.452\n" +
            "2024-05-02 18:00:00.000 INFO <Dev> Device's memory usage: 43%\n" +
            "Distance counters: d0=1500, d1=-40, d2=+9;\nTimers: T0=7200, T1=250;\n";

        private readonly string _root = Path.Combine(Path.GetTempPath(), "stattool-" + Guid.NewGuid().ToString("N"));

        private string _timeZone;

        public StatToolTests()
        {
            Directory.CreateDirectory(Path.Combine(_root, "logs"));
            File.WriteAllText(Path.Combine(_root, "logs", "device.log.txt"), Log);
        }

        public void Dispose() => Directory.Delete(_root, true);

        /// <summary>Runs StatTool.exe as users do: Main ends the process with Environment.Exit.</summary>
        private (int code, string stdout, string stderr) Run(params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StatTool.exe");
            bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
            var info = new ProcessStartInfo(windows ? exe : "mono")
            {
                Arguments = (windows ? "" : "\"" + exe + "\" ") + string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")),
                WorkingDirectory = _root,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            if (_timeZone != null)
                info.EnvironmentVariables["TZ"] = _timeZone;
            using (Process p = Process.Start(info))
            {
                string stdout = p.StandardOutput.ReadToEnd();
                string stderr = p.StandardError.ReadToEnd();
                p.WaitForExit();
                return (p.ExitCode, stdout.Replace("\r", ""), stderr);
            }
        }

        [Fact]
        public void SearchesFolderAndPrintsHeaderAndLastBlock()
        {
            var (code, stdout, _) = Run("-wdir", "logs", "-fpattern", "*.txt", "-vernew", "3.3.0.1", "-includeheader", "1");

            Assert.Equal(0, code);
            string[] lines = stdout.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, lines.Length);
            Assert.Equal("InstallTime,InstallTimeUnix,VerNew,VerPrev,d2,d1,d0,T1,T0,", lines[0]);
            Assert.EndsWith(",3.3.0.1,3.2.1.452,+9,-40,1500,250,7200,", lines[1]);
        }

        [Fact]
        public void OneArgumentIsTheLogText()
        {
            var (code, stdout, _) = Run("Device's memory usage: 5% Distance counters: d0=10, d1=20; Timers: T0=30;");

            Assert.Equal(0, code);
            Assert.EndsWith(",unknown,unknown,20,10,30,\n", stdout);
        }

        [Fact]
        public void InstallTimeUnixCountsUtcSeconds()
        {
            // UTC+3 (the Etc names have the sign reversed).
            _timeZone = "Etc/GMT-3";

            string[] row = Run("-wdir", "logs").stdout.Split(',');

            DateTime local = DateTime.ParseExact(row[0], "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            Assert.Equal((long)(local.AddHours(-3) - new DateTime(1970, 1, 1)).TotalSeconds, long.Parse(row[1]));
        }

        [Fact]
        public void ExistingCsvHeaderIsNotRepeated()
        {
            File.WriteAllText(Path.Combine(_root, "stats.csv"), "InstallTime,InstallTimeUnix,VerNew,VerPrev,d2,d1,d0,T1,T0,\nold,row,");

            var (code, stdout, _) = Run("-wdir", "logs", "-inpfile", "stats.csv", "-includeheader", "true");

            Assert.Equal(0, code);
            string[] lines = stdout.Split('\n');
            Assert.Equal("old,row,", lines[1]);
            Assert.EndsWith(",unknown,3.2.1.452,+9,-40,1500,250,7200,", lines[2]);
        }

        [Fact]
        public void ExistingCsvRowsAreKeptWithoutTheHeaderSwitch()
        {
            File.WriteAllText(Path.Combine(_root, "stats.csv"), "old,row,");

            var (code, stdout, _) = Run("-wdir", "logs", "-inpfile", "stats.csv");

            Assert.Equal(0, code);
            string[] lines = stdout.Split('\n');
            Assert.Equal("old,row,", lines[0]);
            Assert.EndsWith(",unknown,3.2.1.452,+9,-40,1500,250,7200,", lines[1]);
        }

        [Theory]
        [InlineData(3, "-wdir", "nosuchdir")]
        [InlineData(4, "-wdir", "logs", "-oformat", "txt")]
        [InlineData(4, "-wdir", "logs", "-oformat", "Unknown")]
        public void ErrorPathsGiveTheirExitCodes(int expected, params string[] args)
        {
            Assert.Equal(expected, Run(args).code);
        }

        [Fact]
        public void EmptyLogTextIsAnError()
        {
            Assert.Equal((int)ExitCodes.UnknownError, Run("").code);
        }

        [Fact]
        public void DuplicateCounterKeyFailsTheParse()
        {
            var parser = new DevStatParser();

            Assert.False(parser.TryParse("Device's memory usage: 1% Distance counters: d0=1, d0=2;", out DevStatModel model));
            Assert.Null(model);
        }

        [Fact]
        public void CmdArgsParserRules()
        {
            var parser = new CmdArgsParser(new[] { "-a", "'x'", "--a", "y", "/flag", "-b", "\"z" });

            Assert.Equal("x", parser["a"]);
            Assert.Equal("true", parser["flag"]);
            Assert.Equal("z", parser["b"]);
        }

        [Fact]
        public void VersionIsTakenFromTheLastStartLine()
        {
            Assert.True(new SrvVerSubstringParser().TryParse(Log, out SrvVersion version));
            Assert.Equal("3.2.1.452", version.VerStr);
        }
    }
}
