using System.Collections.Generic;
using System.Threading;
using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Entity;
using DrataVel.Reader.Api.Example;
using ReaderDevice;
using Xunit;

namespace PeltaLin.Tests.ReaderApi
{
    [Collection("reader api")]
    public class DiscoveryTests
    {
        [Fact]
        public void AnAnnouncementAndANetworkModuleReplyBecomeGMulticast()
        {
            // App.config points the group (230.1.1.168:8161), the search's broadcast (255.255.255.255:50000)
            // and the receiver (0.0.0.0:60000) at 127.0.0.1:19160, 19161 and 19162.
            Assert.Equal("127.0.0.1:19161", ExampleSettings.Address("255.255.255.255:50000"));
            var announced = new List<GMulticast>();
            var replies = new List<GMulticast>();
            var multicast = new GUdpMulticast();
            multicast.OnUdpMulticast += m => { lock (announced) announced.Add(m); };
            var receiver = new UdpReceiver();
            receiver.OnUdpMulticast += m => { lock (replies) replies.Add(m); };
            using (var device = new Device(ReaderHarness.Epcs))
            using (var discovery = new Discovery(device) { TcpPort = 19010 })
            {
                discovery.ServeModule(19161, 19162);
                multicast.Start();
                receiver.Init();
                try
                {
                    // GUdpMulticast opens its socket on a pool thread: announce until it hears one.
                    for (int i = 0; i < 25 && announced.Count == 0; i++)
                    {
                        discovery.Announce(19160);
                        Thread.Sleep(200);
                    }
                    multicast.getQHUdpString();
                    Assert.True(ReaderHarness.Until(() => replies.Count == 1));
                }
                finally
                {
                    multicast.Over();
                    receiver.Dispose();
                }
            }
            GMulticast a = announced[0];
            Assert.Equal(new[] { "127.0.0.1", "00:1A:2B:3C:4D:5E", "19010", "RDR0123456789", "SERVER" },
                new[] { a.IP, a.MAC, a.ServerPort, a.DeviceType, a.WorkingMode });
            Assert.Equal("127.0.0.1", replies[0].IP);
            Assert.Equal("001A2B3C4D5E", replies[0].MAC);
        }
    }
}
