/*
 * Runs the ComOn tool as its own mono process against a port table written into a new temporary
 * folder, then checks two outputs: the table the tool leaves behind and the HTML report it writes
 * under that folder's RentavanLogs. Each test builds the table text, hands it to RunComOn and
 * asserts on both returned strings.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class ComOnTests
    {
        // Runs ComOn.exe as a user would, with its home folder and SPR port table in a new folder.
        static (string report, string table) RunComOn(string table)
        {
            string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(home);
            string state = Path.Combine(home, "ftspr.state");
            File.WriteAllText(state, table);
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ComOn.exe") + "\"")
            {
                UseShellExecute = false,
            };
            // HOME and FTSPR_STATE point the tool at the new folder and table, so every run starts
            // from its own files.
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["FTSPR_STATE"] = state;
            // MONO_IOMAP=all lets mono match Windows-style paths regardless of case and
            // backslashes.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
                Assert.True(process.WaitForExit(60000));
            return (File.ReadAllText(Path.Combine(home, "RentavanLogs", "ComOn.html")), File.ReadAllText(state));
        }

        [Fact]
        public void EnablesTheListedPortAndCreatesTheMissingOnes()
        {
            var (report, table) = RunComOn("physical 1\nphysical 2\nvirtual 3 disabled 127.0.0.1 11182 disconnected\n");

            // Virtual 3 goes from disabled to enabled, and virtual 4 and 5 are added, each taking
            // the next number after 11182: COM3, 4 and 5 map to 11182, 11183 and 11184.
            Assert.Equal(new[] {
                "physical 1", "physical 2",
                "virtual 3 enabled 127.0.0.1 11182 disconnected",
                "virtual 4 enabled 127.0.0.1 11183 disconnected",
                "virtual 5 enabled 127.0.0.1 11184 disconnected" }, table.Split('\n').Where(l => l != ""));
            Assert.Contains("1 ports found", report);
            Assert.Contains("Created new virtual COM5", report);
            Assert.EndsWith("</html>", report.TrimEnd());
        }

        [Fact]
        public void UnreadableTableIsReportedAndEndsTheTool()
        {
            var (report, table) = RunComOn("virtual three\n");

            Assert.Contains("Error  : Unreadable port table line: virtual three", report);
            Assert.DoesNotContain("Created", report);
            Assert.EndsWith("</html>", report.TrimEnd());
            Assert.Equal("virtual three\n", table);
        }

        [Fact]
        public void NoFreeComNumberIsReported()
        {
            // All 255 COM numbers are already physical, so the tool has no number for a new
            // virtual port and adds none.
            var (report, table) = RunComOn(string.Join("\n", Enumerable.Range(1, 255).Select(n => "physical " + n)));

            Assert.Contains("Error  : Out of free physical port sockes", report);
            Assert.DoesNotContain("virtual", table);
        }
    }
}
