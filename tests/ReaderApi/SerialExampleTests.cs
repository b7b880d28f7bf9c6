using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace PeltaLin.Tests.ReaderApi
{
    /// <summary>
    /// The serial link, as a user runs it: the ReaderExamples launcher runs an example in its own
    /// Mono process (which needs ptyshim.so preloaded to open a pty) against the stand-in's socat pty.
    /// </summary>
    [Collection("reader api")]
    public class SerialExampleTests
    {
        /// <summary>A file of the repository, found upward from the test assembly.</summary>
        internal static string RepoFile(string relative)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "PeltaLin.sln")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            Assert.NotNull(dir);
            return Path.Combine(dir, relative);
        }

        [Fact]
        public void ThePingPongExampleReadsTheTagsOverSerialTwiceInARow()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dvreader-" + Guid.NewGuid().ToString("N"));
            string pty = Path.Combine(dir, "COM");
            using (var device = new ReaderDevice.Device(ReaderHarness.Epcs))
            {
                device.ServeSerial(pty);
                Assert.True(ReaderHarness.Until(() => File.Exists(pty)));
                string bin = RepoFile("examples/ReaderExamples/bin/Debug/net48");
                foreach (string f in new[] { "ReaderExamples.exe", "DrataVel.Reader.Api.dll" })
                {
                    File.Copy(Path.Combine(bin, f), Path.Combine(dir, f));
                }
                File.WriteAllText(Path.Combine(dir, "ReaderExamples.exe.config"),
                    "<configuration><appSettings><add key=\"COM14:115200\" value=\"" + pty + ":115200\" /></appSettings></configuration>");

                var start = new ProcessStartInfo("mono", Path.Combine(dir, "ReaderExamples.exe") + " ExamplePingPongRead")
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                };
                start.EnvironmentVariables["LD_PRELOAD"] = RepoFile("stubs/ReaderDevice/bin/Debug/net48/ptyshim.so");
                // Run after run, each opens the serial port afresh.
                for (int run = 0; run < 2; run++)
                {
                    using (Process p = Process.Start(start))
                    {
                        Task<string> read = p.StandardOutput.ReadToEndAsync();
                        bool exited = p.WaitForExit(30000);
                        if (!exited) p.Kill();
                        string output = read.Result;
                        Assert.True(exited, output);
                        foreach (string epc in ReaderHarness.Epcs)
                        {
                            Assert.Contains(pty + ":115200:ant[1]" + epc, output);
                            Assert.Contains(pty + ":115200:ant[4]" + epc, output);
                        }
                        Assert.Contains("Epc log over.", output);
                    }
                }
            }
            Directory.Delete(dir, true);
        }
    }
}
