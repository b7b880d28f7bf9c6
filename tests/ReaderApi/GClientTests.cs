using System;
using System.Collections.Generic;
using System.Linq;
using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Protocol.Gx;
using DrataVel.Reader.Api.Protocol.GxHub;
using Xunit;

namespace PeltaLin.Tests.ReaderApi
{
    [Collection("reader api")]
    public class GClientTests
    {
        [Fact]
        public void TcpLinkSendsCommandsAndReceivesTagsAndHeartbeats()
        {
            using (var h = new ReaderHarness(19040))
            {
                var epcs = new List<string>();
                int overs = 0;
                h.Client.OnEncapedTagEpcLog += m => { lock (epcs) epcs.Add(m.logBaseEpcInfo.Epc); };
                h.Client.OnEncapedTagEpcOver += m => overs++;

                var stop = new MsgBaseStop();
                h.Client.SendSynMsg(stop);
                Assert.Equal(0, stop.RtCode);

                h.Client.SendUnsynMsg(new MsgBaseInventoryEpc { AntennaEnable = 1, InventoryMode = 0 });
                Assert.True(ReaderHarness.Until(() => overs == 1));
                Assert.Equal(ReaderHarness.Epcs, epcs);

                h.Session.SendHeartbeat(7);
                Assert.True(ReaderHarness.Until(() => h.Session.HeartbeatsAnswered == 1));
            }
        }

        [Fact]
        public void AReaderClosingTheSocketIsReportedAsADisconnect()
        {
            using (var h = new ReaderHarness(19041))
            {
                string dropped = null;
                h.Client.OnTcpDisconnected += name => dropped = name;
                h.Session.Close();
                Assert.True(ReaderHarness.Until(() => dropped != null, 6000));
                Assert.Equal("127.0.0.1:19041", dropped);
            }
        }

        [Fact]
        public void AFailedConnectionIsNoRepeatOnTheNextTry()
        {
            var client = new GClient();
            eConnectionAttemptEventStatusType status;
            Assert.False(client.OpenTcp("127.0.0.1:19046", 1000, out status));
            Assert.False(client.OpenTcp("127.0.0.1:19046", 1000, out status));
            Assert.Equal(eConnectionAttemptEventStatusType.OK, status);
        }

        [Fact]
        public void TheReaderRefusesTheLicence()
        {
            using (var h = new ReaderHarness(19042, open: false))
            {
                eConnectionAttemptEventStatusType status;
                Assert.False(h.Client.CreateTcp("0123456789ABCDEF0123456789ABCDEF", "127.0.0.1:19042", 3000, out status));
                Assert.Equal(eConnectionAttemptEventStatusType.AuthFailed, status);
                Assert.True(h.Logged("device authentication refused"));
            }
        }

        [Fact]
        public void AHubReplyIsReceived()
        {
            using (var h = new ReaderHarness(19043))
            {
                var version = new MsgHubGetVersion();
                h.Client.SendHubSynMsg(version, 2000);
                Assert.Equal(0, version.RtCode);
                Assert.Equal("1.0.0.2", version.Version);
            }
        }

        [Fact]
        public void ReadByTimeCountsEachTagReadInTheTime()
        {
            using (var h = new ReaderHarness(19044))
            {
                // The example's class is private to the library: run its method as its Main does.
                Type example = typeof(GClient).Assembly.GetType("DrataVel.Reader.Api.ExampleReadByTime");
                h.Client.OnEncapedTagEpcLog += (delegateEncapedTagEpcLog)Delegate.CreateDelegate(typeof(delegateEncapedTagEpcLog), example.GetMethod("OnEncapedTagEpcLog"));
                var epcs = (List<string>)example.GetMethod("InventoryEpcByTime").Invoke(null, new object[] { h.Client, 3u, 1000 });
                Assert.Equal(ReaderHarness.Epcs, epcs);
            }
        }

        [Fact]
        public void GetPowerGivesThePowersSetPowerGave()
        {
            using (var h = new ReaderHarness(19045))
            {
                var set = new MsgBaseSetPower { DicPower = new Dictionary<byte, byte> { { 1, 30 }, { 2, 25 } } };
                h.Client.SendSynMsg(set);
                Assert.Equal(0, set.RtCode);
                var get = new MsgBaseGetPower();
                h.Client.SendSynMsg(get);
                Assert.Equal(set.DicPower, get.DicPower);
            }
        }

        [Fact]
        public void UsbHidFailsToOpenOffWindows()
        {
            eConnectionAttemptEventStatusType status;
            Assert.False(new GClient().OpenUsbHid(@"\\?\hid#vid_03eb&pid_2421", IntPtr.Zero, 1000, out status));
        }
    }
}
