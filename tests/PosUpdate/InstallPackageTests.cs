using System;
using System.IO;
using System.Linq;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using PeltaLin.Domain.Objects;
using PosUpdate;
using StoreApi;
using Xunit;

namespace PeltaLin.Tests.PosUpdate
{
    /// <summary>The upgrade library as the installer calls it, on an old installation made for each test. Its
    /// Windows paths need the MONO_IOMAP shim preloaded (see README); the store API stand-in serves https on 18201.</summary>
    [Collection("store api")]
    public class InstallPackageTests : IDisposable
    {
        private const string Store = "https://127.0.0.1:18201/";
        private static readonly MemoryAppender Log = StartLog();
        private readonly InstallPackage package = new InstallPackage();
        private readonly string appPath = PosClientContext.ApplicationPath;

        public void Dispose()
        {
            PosClientContext.ApplicationPath = appPath;
        }

        private static MemoryAppender StartLog()
        {
            Assert.True(Environment.GetEnvironmentVariable("LD_PRELOAD")?.Contains("libMonoIOMap.so") == true,
                        "the MONO_IOMAP shim is not preloaded: LD_PRELOAD=stubs/MonoIOMap/bin/libMonoIOMap.so");
            var memory = new MemoryAppender();
            BasicConfigurator.Configure(memory);
            return memory;
        }

        private static string[] Logged(Level level)
        {
            return Log.GetEvents().Where(e => e.Level == level).Select(e => e.RenderedMessage).ToArray();
        }

        private static string Received(string folder, string name)
        {
            return File.ReadAllText(Directory.GetFiles(folder, "*-" + name).Single());
        }

        [Fact]
        public void InitCarriesAnOlderInstallationOver()
        {
            using (var install = new OldInstallation("4.66.2.300"))
            {
                PosClientContext.ApplicationPath = install.New;

                Assert.True(package.Init(install.Old, install.New));

                Assert.Equal("new plug-in", File.ReadAllText(Path.Combine(install.New, "Plugins", "Scale.dll")));
                Assert.Equal("cashier", File.ReadAllText(Path.Combine(install.New, "UserInfo", "user.json")));
                Assert.Equal("4.66.2.346", install.Scalar("PosDB/posDB.db", "SELECT version FROM owner"));
                Assert.Equal("Tea", install.Scalar("PosDB/posDB.db", "SELECT name FROM product"));
                Assert.Equal(42L, install.Scalar("PosDB/Sync.db", "SELECT version FROM syncVersion"));
                Assert.False(File.Exists(Path.Combine(install.Old, "PosDB", "posDB.db")));
                var moved = Directory.GetDirectories(install.New + "_PreDB").Single();
                Assert.True(File.Exists(Path.Combine(moved, "posDB.db")));
            }
        }

        [Fact]
        public void InitUpgradesTheHostDatabasesIntoNewOnesAndMovesTheOldAside()
        {
            using (var install = new OldInstallation("4.66.2.300"))
            {
                install.Write("old/host/Data/poscomm.db", "");
                Directory.Move(Path.Combine(install.Old, "PosDB"), Path.Combine(install.Old, "host", "PosDB"));
                PosClientContext.ApplicationPath = install.New;

                Assert.True(package.Init(install.Old, install.New));

                Assert.Equal("4.66.2.346", install.Scalar("host/PosDB/posDB.db", "SELECT version FROM owner"));
                Assert.Equal("Tea", install.Scalar("host/PosDB/posDB.db", "SELECT name FROM product"));
                // created afresh in the new schema (the copied old file was deleted), then filled
                Assert.Equal(1L, install.Scalar("host/PosDB/posDB.db", "SELECT count(*) FROM pragma_table_info('owner') WHERE name = 'email'"));
                var moved = Directory.GetDirectories(install.New + "_PreDB").Single();
                Assert.True(File.Exists(Path.Combine(moved, "host", "PosDB", "posDB.db")));
                Assert.True(File.Exists(Path.Combine(moved, "host", "Data", "poscomm.db")));
            }
        }

        [Theory]
        [InlineData("4.66.2.346")]
        [InlineData("4.66.2.400")]
        public void TheSameOrANewerVersionKeepsTheOldDatabases(string version)
        {
            using (var install = new OldInstallation(version))
            {
                PosClientContext.ApplicationPath = install.New;

                Assert.True(package.TestUpgradeDb(install.Old, install.New, InstallPackage.UpdateDbType.PosTouch));

                Assert.Equal(File.ReadAllBytes(Path.Combine(install.Old, "PosDB", "posDB.db")),
                             File.ReadAllBytes(Path.Combine(install.New, "PosDB", "posDB.db")));
                Assert.Equal(version, install.Scalar("PosDB/posDB.db", "SELECT version FROM owner"));
                Assert.Equal(42L, install.Scalar("PosDB/Sync.db", "SELECT version FROM syncVersion"));
            }
        }

        [Fact]
        public void AFileThatCannotBeCopiedFailsInitAfterCopyingTheRest()
        {
            using (var install = new OldInstallation("4.66.2.300"))
            using (new FileStream(Path.Combine(install.Old, "Logs", "PosUpdate-old.log"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                PosClientContext.ApplicationPath = install.New;

                Assert.False(package.Init(install.Old, install.New));

                Assert.True(File.Exists(Path.Combine(install.New, "UserInfo", "user.json")));
                Assert.False(Directory.Exists(Path.Combine(install.New, "PosDB")));
            }
        }

        [Fact]
        public void TheAccountAndDomainsAreReadFromTheOldDatabase()
        {
            using (var install = new OldInstallation("4.66.2.300"))
            using (var bare = new OldInstallation("4.66.2.300", withDomains: false))
            {
                string userId = null, account = null, fromVersion = null;
                package.GetCustomerInfo(install.Old, install.New, ref userId, ref account, ref fromVersion);

                Assert.Equal(new[] { "20001", "shop01", "4.66.2.300" }, new[] { userId, account, fromVersion });
                Assert.Equal("127.0.0.1:18201/store", package.GetDomain(install.Old));
                Assert.Equal("127.0.0.1:18201", package.GetNewUpgradeDomain(install.Old));
                Assert.Equal("storeapi-area2.example", package.GetDomain(bare.Old));
                Assert.Equal("newupgrade2.example", package.GetNewUpgradeDomain(bare.Old));
            }
        }

        [Fact]
        public void UploadPendingDataSendsTheTablesWithRows()
        {
            using (var install = new OldInstallation("4.66.2.300"))
            using (var server = new StoreApiServer(Store, Path.Combine(install.Root, "received")))
            {
                server.Start();
                package.UploadPendingData(install.Old, "127.0.0.1:18201", "20001", "4.66.2.300", "4.66.2.346");

                var sent = Received(Path.Combine(install.Root, "received"), "uploadTableData.json");
                Assert.Contains("\"tableName\":\"hangOrder\"", sent);
                Assert.Contains("\"value\":\"{'1','A1','7'}\\r\\n{'2','B2','2'}\\r\\n\"", sent);
                Assert.Contains("\"userId\":\"20001\"", sent);
            }
        }

        [Fact]
        public void AnUploadTheStoreApiRefusesIsLogged()
        {
            using (var install = new OldInstallation("4.66.2.300"))
            using (var server = new StoreApiServer(Store, Path.Combine(install.Root, "received")))
            {
                server.Start();
                package.UploadPendingData(install.Old, "127.0.0.1:18201", "", "4.66.2.300", "4.66.2.346");

                Assert.Empty(Directory.GetFiles(Path.Combine(install.Root, "received")));
                Assert.Contains(Logged(Level.Error), m => m.Contains("hangOrder") && m.Contains("服务器返回错误，错误原因：userId is required"));
            }
        }

        [Fact]
        public void UploadPosUpdateStepDataPostsToTheUpgradeLogAddress()
        {
            using (var install = new OldInstallation("4.66.2.300"))
            using (var server = new StoreApiServer(Store, Path.Combine(install.Root, "received")))
            {
                server.Start();
                package.UploadPosUpdateStepData("shop01", "4.66.2.300", "4.66.2.346", 1, 0, 120, "2026-12-13 10:00:00", "r1", "done", 2);

                var sent = Received(Path.Combine(install.Root, "received"), "uploadUpgradeLog.json");
                Assert.Contains("\"account\":\"shop01\"", sent);
                Assert.Contains("\"remark\":\"PosUpdate分步日志：done\"", sent);
                Assert.Contains("\"migrateCost\":120", sent);
            }
        }

        [Fact]
        public void UploadFileSendsTheUpdateLog()
        {
            using (var install = new OldInstallation("4.66.2.300"))
            using (var server = new StoreApiServer(Store, Path.Combine(install.Root, "received")))
            {
                server.Start();
                package.UploadFile(install.Old, install.Old, "127.0.0.1:18201/store", "4.66.2.346", "20001", "shop01", "4.66.2.300", "r1");

                var received = Path.Combine(install.Root, "received");
                Assert.Equal("last update's log", Received(received, "copyUpdateLog.txt"));
                Assert.Contains("&account=20001", Received(received, "copyUpdateLog.txt.query"));
                Assert.Contains(Directory.GetFiles(received, "*-uploadUpgradeLog.json").Select(File.ReadAllText),
                                t => t.Contains("上传文件返回结果：" + Path.GetFileName(Directory.GetFiles(received, "*-copyUpdateLog.txt").Single())));
            }
        }
    }
}
