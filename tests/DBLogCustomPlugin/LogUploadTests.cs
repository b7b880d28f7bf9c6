using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using PeltaLin.Domain.Objects;
using PosTouch;
using StoreApi;
using Xunit;

namespace PeltaLin.Tests.DBLogCustomPlugin
{
    /// <summary>The host loads the plug-in once, as PosTouch does.</summary>
    public class LogUploadHost
    {
        public PosTouchHost Host { get; } = new PosTouchHost();

        public LogUploadHost()
        {
            Host.Load(new[] { typeof(global::DBLogCustomPlugin.DBLogCustomPlugin).Assembly.Location });
            Host.Start();
        }
    }

    [Collection("store api")]
    public class LogUploadTests : IClassFixture<LogUploadHost>, IDisposable
    {
        private readonly LogUploadHost fixture;
        private readonly string appPath = Path.Combine(Path.GetTempPath(), "dblog-" + Guid.NewGuid().ToString("N"));
        private readonly string clientPath = PosClientContext.ApplicationPath;

        public LogUploadTests(LogUploadHost fixture)
        {
            this.fixture = fixture;
            PosClientContext.ApplicationPath = appPath;
            Directory.CreateDirectory(Path.Combine(appPath, "Logs"));
            File.WriteAllText(Path.Combine(appPath, "Logs", "a.log"), "first");
            File.WriteAllText(Path.Combine(appPath, "Logs", "b.log"), "second");
        }

        public void Dispose()
        {
            PosClientContext.ApplicationPath = clientPath;
            Directory.Delete(appPath, true);
        }

        [Fact]
        public void Notice4000UploadsTheZippedLogsToTheStoreApi()
        {
            var received = Path.Combine(appPath, "received");
            using (var server = new StoreApiServer("http://127.0.0.1:18081/", received))
            {
                server.Start();
                Assert.Equal(1, fixture.Host.DeliverNotice(4000, ""));
            }

            var zip = Directory.GetFiles(received, "*temp.zip").Single();
            using (var archive = ZipFile.OpenRead(zip))
            {
                Assert.Equal(new[] { "a.log", "b.log" }, archive.Entries.Select(e => e.FullName).OrderBy(n => n));
            }
            Assert.Contains("clientType=pc_touch&fileType=0", File.ReadAllText(zip + ".query"));
            Assert.False(File.Exists(Path.Combine(appPath, "temp.zip")));
        }

        [Fact]
        public void AFailedUploadIsLoggedAndNotThrown()
        {
            fixture.Host.DeliverNotice(4000, "");

            var log = Directory.GetFiles(Path.Combine(appPath, "Logs"), "*.log").Select(File.ReadAllText).Single(t => t.Contains("ERROR"));
            Assert.Contains("DB和日志文件上传失败！", log);
            Assert.True(File.Exists(Path.Combine(appPath, "temp.zip")));
        }
    }
}
