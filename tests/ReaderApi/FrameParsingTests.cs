using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DrataVel.Reader.Api.Protocol.Gx;
using ReaderDevice;
using Xunit;

namespace PeltaLin.Tests.ReaderApi
{
    /// <summary>Frames as GClient's receive buffer meets them: cut, joined, damaged, empty, interleaved.</summary>
    [Collection("reader api")]
    public class FrameParsingTests
    {
        private static byte[] EpcLog(int tag)
        {
            byte[] epc = DrataVel.Reader.Api.Utils.Util.ConvertHexStringToByteArray(ReaderHarness.Epcs[tag]);
            return DeviceFrame.Upload("0010", 0x00, TagReports.EpcLog(epc, 1, 0)).Bytes();
        }

        private static List<string> Collect(ReaderHarness h)
        {
            var epcs = new List<string>();
            h.Client.OnEncapedTagEpcLog += m => { lock (epcs) epcs.Add(m.logBaseEpcInfo.Epc); };
            return epcs;
        }

        [Fact]
        public void AFrameWithABadCrcIsDroppedAndTheNextIsRead()
        {
            using (var h = new ReaderHarness(19050))
            {
                var epcs = Collect(h);
                byte[] bad = EpcLog(0);
                bad[bad.Length - 1] ^= 0xFF;
                h.Session.Write(bad.Concat(EpcLog(1)).ToArray());
                Assert.True(ReaderHarness.Until(() => epcs.Count == 1));
                Thread.Sleep(200);
                Assert.Equal(new[] { ReaderHarness.Epcs[1] }, epcs);
            }
        }

        [Fact]
        public void AFrameSplitAcrossTwoReadsAndTwoFramesInOneReadAreRead()
        {
            using (var h = new ReaderHarness(19051))
            {
                var epcs = Collect(h);
                byte[] first = EpcLog(0);
                h.Session.Write(first.Take(6).ToArray());
                Thread.Sleep(300);
                h.Session.Write(first.Skip(6).ToArray());
                h.Session.Write(EpcLog(1).Concat(EpcLog(2)).ToArray());
                Assert.True(ReaderHarness.Until(() => epcs.Count == 3));
                Assert.Equal(ReaderHarness.Epcs, epcs);
            }
        }

        [Fact]
        public void AFrameWithAnEmptyBodyIsReadAtOnce()
        {
            using (var h = new ReaderHarness(19052))
            {
                string over = null;
                h.Client.OnEncapedCacheOver += name => over = name;
                h.Session.Write(DeviceFrame.Upload("0001", 0x1B, new byte[0]).Bytes());
                Assert.True(ReaderHarness.Until(() => over != null, 2000));
            }
        }

        [Fact]
        public void AGroupReportReadsTheCountsOfAntennas17To32AndTheFieldsAfterThem()
        {
            using (var h = new ReaderHarness(19054))
            {
                LogBaseEpcGroupReport report = null;
                h.Client.OnEncapedTagEpcGroupReport += m => report = m.logBaseEpcGroupReport;
                // EPC 3000, PC 3000, antenna 17 read 7 times (type 0x30), antenna 32 read 9 times (0x3F), RSSI 0x42 (0x01).
                byte[] body = { 0, 2, 0x30, 0x00, 0x30, 0x00, 0x30, 0, 0, 0, 7, 0x3F, 0, 0, 0, 9, 0x01, 0x42 };
                h.Session.Write(DeviceFrame.Upload("0010", 0x10, body).Bytes());
                Assert.True(ReaderHarness.Until(() => report != null, 2000));
                Assert.Equal(7u, report.Ant17);
                Assert.Equal(9u, report.Ant32);
                Assert.Equal(0x42, report.Rssi);
            }
        }

        [Fact]
        public void AReplyIsMatchedToItsRequestAmongUploads()
        {
            using (var h = new ReaderHarness(19053))
            {
                var epcs = Collect(h);
                h.Client.SendUnsynMsg(new MsgBaseInventoryEpc { AntennaEnable = 0xF, InventoryMode = 1 });
                Assert.True(ReaderHarness.Until(() => epcs.Count > 0));

                var info = new MsgAppGetReaderInfo();
                h.Client.SendSynMsg(info);
                Assert.Equal(0, info.RtCode);
                Assert.Equal(h.Device.Imei, info.Imei);

                var stop = new MsgBaseStop();
                h.Client.SendSynMsg(stop);
                Assert.Equal(0, stop.RtCode);
            }
        }
    }
}
