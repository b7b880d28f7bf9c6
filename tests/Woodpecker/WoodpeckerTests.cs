using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using PeltaLin.Domain.Objects;
using PeltaLin.PluginManage;
using PeltaLin.Tests.ReaderApi;
using PosBar;
using PosTouch;
using Woodpecker;
using WoodpeckerServer;
using Xunit;

namespace PeltaLin.Tests.Woodpecker
{
    /// <summary>PosTouch loads the plug-in and runs its menu on the UI thread; the window logs in to the
    /// diagnosis-service stand-in (login on 18120, messages on 18121, as tests/App.config names it).</summary>
    public class WoodpeckerHost : IDisposable
    {
        public DiagnosisServer Server { get; } = new DiagnosisServer("http://127.0.0.1:18120/", 18121) { Log = _ => { } };
        public PosTouchHost Host { get; } = new PosTouchHost();
        public UiThread Ui { get; }
        private readonly string applicationPath = PosClientContext.ApplicationPath;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "woodpecker-" + Guid.NewGuid().ToString("N"));
        private readonly ManualResetEventSlim menuReturned = new ManualResetEventSlim();

        public WoodpeckerHost()
        {
            Server.Start();
            // The client's folder with its database, whose owner row is the signed-in store.
            Directory.CreateDirectory(Path.Combine(folder, "PosDB"));
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(folder, "PosDB", "posDB.db")))
            {
                connection.Open();
                using (var command = new SQLiteCommand("CREATE TABLE owner (account TEXT, UserId TEXT); INSERT INTO owner VALUES ('test-store', '10001')", connection))
                {
                    command.ExecuteNonQuery();
                }
            }
            PosClientContext.ApplicationPath = folder;
            Host.Load(new[] { typeof(WoodpeckerPlugin).Assembly.Location });
            Ui = new UiThread();
            Ui.Post(() =>
            {
                Host.RunMenu("远程诊断工具");
                menuReturned.Set();
            });
            WaitConnected();
        }

        public frmWoodpecker Form => frmWoodpecker.GetInstance();

        public WoodPeckerMsgManage Manager => (WoodPeckerMsgManage)typeof(frmWoodpecker)
            .GetField("m_woodPeckerMsgManage", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        /// <summary>A control of the window, read on the UI thread.</summary>
        public T OnUi<T>(string control, Func<Control, T> read)
        {
            return OnUi(() => read(Form.Controls.Find(control, true).Single()));
        }

        /// <summary>Runs the function on the UI thread; fails after 10 s instead of waiting for ever.</summary>
        public T OnUi<T>(Func<T> function)
        {
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Ui.Post(() =>
                {
                    try { result = function(); }
                    catch (Exception ex) { error = ex; }
                    finally { done.Set(); }
                });
                Assert.True(done.Wait(10000), "the UI thread did not answer");
            }
            if (error != null) throw new InvalidOperationException(error.Message, error);
            return result;
        }

        /// <summary>Runs on a thread of its own what waits on the UI thread (the window's Invoke); fails after 20 s
        /// instead of waiting for ever.</summary>
        public static void OffUi(Action action)
        {
            Assert.True(Task.Run(action).Wait(20000), "the UI thread did not answer");
        }

        public static void Wait(Func<bool> condition, string what)
        {
            Wait(condition, () => what);
        }

        public static void Wait(Func<bool> condition, Func<string> what)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 15000, "timed out waiting for " + what());
                Thread.Sleep(50);
            }
        }

        /// <summary>Waits until the window shows a session: the copy button enabled.</summary>
        public void WaitConnected()
        {
            Wait(() => Form != null && OnUi("pbtnCopy", c => c.Enabled && c.Text == "复制ID及动态码"),
                 () => "the session ID; the window shows: " + (Form == null ? "nothing" : OnUi("outDatePanel", c => c.Text)));
        }

        /// <summary>Logs in again when an earlier test left the window in another state.</summary>
        public void EnsureConnected()
        {
            if (!OnUi("pbtnCopy", c => c.Enabled && c.Text == "复制ID及动态码"))
            {
                OffUi(() => Manager.Login());
                WaitConnected();
            }
        }

        public void Dispose()
        {
            // The session ends, the hidden window ends the menu's dialog and goes, then the UI thread ends.
            Manager?.Dispose();
            var form = Form;
            Ui.Post(() => form?.Hide());
            menuReturned.Wait(5000);
            Ui.Post(() => form?.Dispose());
            Ui.Dispose();
            Server.Dispose();
            PosClientContext.ApplicationPath = applicationPath;
            Directory.Delete(folder, true);
        }
    }

    [Collection("pos client services")]
    public class WoodpeckerTests : IClassFixture<WoodpeckerHost>
    {
        private readonly WoodpeckerHost fixture;

        public WoodpeckerTests(WoodpeckerHost fixture)
        {
            this.fixture = fixture;
            fixture.EnsureConnected();
        }

        [Fact]
        public void MenuOpensTheWindowWhichLogsInAndShowsTheSessionToCopy()
        {
            var server = fixture.Server;
            var login = JObject.Parse(server.Logins.Last());
            Assert.Equal(PosClientContext.DeviceId, (string)login["guid"]);
            Assert.Equal(10001, (int)login["userId"]);
            Assert.Equal("test-store", (string)login["loginUser"]);
            Assert.Equal(server.Uid + " " + server.Passcode, fixture.OnUi("pwdTextBox", c => c.Text));

            // The copy button puts ID and code on the clipboard, then confirms in a message box.
            fixture.Ui.Post(() => ((PushButton)fixture.Form.Controls.Find("pbtnCopy", true)[0]).SendClick());
            WoodpeckerHost.Wait(() => fixture.OnUi(() => Application.OpenForms.Count > 1), "the message box");
            Assert.Equal(server.Uid + " " + server.Passcode, fixture.OnUi(() => Clipboard.GetText()));
            fixture.OnUi(() => { Application.OpenForms.Cast<Form>().First(f => f != fixture.Form).Close(); return 0; });
        }

        [Fact]
        public void ServiceCommandsAreAnsweredWithTheirSeq()
        {
            var server = fixture.Server;
            int seq = server.Send("GET_DB_STATE");
            var reply = server.NextReply(10000);
            Assert.Equal(seq, (int)reply["seq"]);
            Assert.Equal("NOP", (string)reply["commandType"]);
            Assert.Equal("IDLE", (string)reply["commandInfos"]["STATE"]);

            seq = server.Send("GET_DEVICES_INFO");
            reply = server.NextReply(10000);
            Assert.Equal(seq, (int)reply["seq"]);
            Assert.Equal(13, JArray.Parse((string)reply["commandInfos"]["TicketSize"]).Count);
            Assert.Equal("微信", (string)JArray.Parse((string)reply["commandInfos"]["WechatPayChannel"])[0]["value"]);
        }

        [Fact]
        public void BaseInfoWithoutARunningPosTouchOrAnUninstallKeySendsNoPath()
        {
            // The tests run in no PosTouch process, and this machine's registry has no 32-bit uninstall key.
            var server = fixture.Server;
            int seq = server.Send("GET_BASE_INFO");
            var reply = server.NextReply(10000);
            Assert.Equal(seq, (int)reply["seq"]);
            Assert.Equal("", (string)reply["commandInfos"]["pathStr"]);
        }

        [Fact]
        public void CommandWhoseHandlerThrowsShowsExecuteError()
        {
            var cashier = Cashier.Current;
            Cashier.Current = null;
            try
            {
                fixture.Server.Send("GET_BASE_INFO");
                WoodpeckerHost.Wait(() => fixture.OnUi("labelX2", c => c.Text.StartsWith("远程协助时出错")), "the error line");
                Assert.True(fixture.OnUi("pbtnCopy", c => c.Enabled));
                Assert.Null(fixture.Server.NextReply(300));
            }
            finally
            {
                Cashier.Current = cashier;
            }
        }

        [Fact]
        public void FailedLoginShowsFailAndRetryLogsInAgain()
        {
            var server = fixture.Server;
            server.RefuseLogin = true;
            WoodpeckerHost.OffUi(() => fixture.Manager.Login());
            WoodpeckerHost.Wait(() => fixture.OnUi("pbtnCopy", c => c.Enabled && c.Text == "点我重试"), "the retry button");
            Assert.Equal("动态码获取失败:请求登录证书失败.", fixture.OnUi("outDatePanel", c => c.Text));

            server.RefuseLogin = false;
            server.Uid = "700000001";
            fixture.Ui.Post(() => ((PushButton)fixture.Form.Controls.Find("pbtnCopy", true)[0]).SendClick());
            fixture.WaitConnected();
            Assert.StartsWith("700000001 ", fixture.OnUi("pwdTextBox", c => c.Text));
        }

        [Fact]
        public void LoginNoticeGivesTheSameLoginAnswer()
        {
            var server = fixture.Server;
            server.Uid = "555000111";
            int sessions = server.Sessions;
            int taken = 0;
            WoodpeckerHost.OffUi(() => taken = fixture.Host.DeliverNotice((int)NotifyTypes.WOODPECKER_LOGINNOTIFY, server.LoginAnswer()));
            Assert.Equal(1, taken);
            WoodpeckerHost.Wait(() => server.Sessions > sessions, "a new session");
            fixture.WaitConnected();
            Assert.StartsWith("555000111 ", fixture.OnUi("pwdTextBox", c => c.Text));
        }

        [Fact]
        public void PluginViewConfigAndVersion()
        {
            var plugin = new WoodpeckerPlugin();
            var config = plugin.LoadPluginViewConfigs().Single();
            Assert.Equal("Woodpecker", config.Key);
            Assert.Same(plugin, plugin.CreatePluginView(config));
            Assert.Null(plugin.CreatePluginView(new PluginViewConfig { Key = "other" }));
            Assert.True(plugin.ConfirmVersion("2.1", "2.0.5"));
            Assert.False(plugin.ConfirmVersion("1.9", "2.0"));
        }
    }

    /// <summary>PosTouch.exe in a process of its own, as a user starts it, with the plug-in on its command line; the
    /// diagnosis-service stand-in on the addresses of PosTouch's settings.</summary>
    public class WoodpeckerBaseInfoTests
    {
        [Fact]
        public void BaseInfoSendsThePathOfTheRunningPosTouch()
        {
            // A copy of PosTouch's folder, with the database whose owner row is the signed-in store.
            string dir = Path.Combine(Path.GetTempPath(), "postouch-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "PosDB"));
            foreach (string file in Directory.GetFiles(SerialExampleTests.RepoFile("stubs/PosTouch/bin/Debug/net48")))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            }
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(dir, "PosDB", "posDB.db")))
            {
                connection.Open();
                new SQLiteCommand("CREATE TABLE owner (account TEXT, UserId TEXT); INSERT INTO owner VALUES ('demo-store', '10001')", connection).ExecuteNonQuery();
            }
            string posTouch = Path.Combine(dir, "PosTouch.exe");
            using (var server = new DiagnosisServer("http://127.0.0.1:18110/", 18111) { Log = _ => { } })
            using (Process p = Process.Start(new ProcessStartInfo("mono", posTouch + " " + SerialExampleTests.RepoFile("001_Woodpecker/bin/Debug/net48/Woodpecker.dll"))
                   { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true }))
            {
                try
                {
                    server.Start();
                    new StreamWriter(p.StandardInput.BaseStream, new UTF8Encoding(false)) { AutoFlush = true }.WriteLine("menu 远程诊断工具");
                    WoodpeckerHost.Wait(() => server.Sessions > 0, "PosTouch's session");
                    int seq = server.Send("GET_BASE_INFO");
                    var reply = server.NextReply(10000);
                    Assert.Equal(seq, (int)reply["seq"]);
                    Assert.Equal(posTouch + "; ", (string)reply["commandInfos"]["pathStr"]);
                }
                finally
                {
                    p.Kill();
                    p.WaitForExit();
                }
            }
            Directory.Delete(dir, true);
        }
    }
}
