using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Plus;
using Xunit;

namespace PeltaLin.Tests.ReaderApi
{
    [Collection("reader api")]
    public class GServerAndPlusTests
    {
        [Fact]
        public void AReaderDiallingInIsHandedOnWithItsSerialNumber()
        {
            var server = new GServer();
            GClient connected = null;
            server.OnGClientConnected += c => connected = c;
            Assert.True(server.Open("127.0.0.1", 19060));
            using (var device = new ReaderDevice.Device(ReaderHarness.Epcs) { Imei = "RDR-DIAL-IN" })
            {
                device.DialIn("127.0.0.1", 19060);
                Assert.True(ReaderHarness.Until(() => connected != null));
                Assert.Equal("RDR-DIAL-IN", connected.SerialNo);
                server.CloseAllClient();
            }
            server.Close();
        }

        [Fact]
        public void InventoryByTimeGivesEachEpcOnceWithItsAntennaCounts()
        {
            using (var h = new ReaderHarness(19061))
            {
                var manager = new InventoryClientManager(h.Client) { AntEnable = 0x3 };
                string err;
                var rows = manager.Inventory6cByTime(700, out err);
                Assert.Equal(ReaderHarness.Epcs, rows.Select(r => r.Epc).OrderBy(e => e));
                Assert.All(rows, r => Assert.True(r.Ant1 > 0 && r.Ant2 > 0 && r.Ant3 == 0, r.Epc));
            }
        }

        [Fact]
        public void KeepAlarmPulsesTheGpoOutput()
        {
            using (var h = new ReaderHarness(19062))
            {
                var gout = new GoutManager(h.Client);
                gout.KeepAlarm(new Dictionary<byte, byte> { { 1, 1 } }, 300);
                Assert.True(ReaderHarness.Until(() => h.Logged("GPO [0100]")));
                Assert.True(h.Logged("GPO [0101]"));

                // GoutManager offers no way to end its worker, and under Mono a worker left waiting
                // keeps the test domain from unloading: end its loop and wake it.
                typeof(GoutManager).GetField("keepRunKeepAlarm", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(gout, false);
                gout.KeepAlarm(null, 0);
            }
        }
    }
}
