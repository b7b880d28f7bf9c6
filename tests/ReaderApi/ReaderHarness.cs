using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Protocol.Gx;
using ReaderDevice;
using Xunit;

namespace PeltaLin.Tests.ReaderApi
{
    /// <summary>A reader stand-in on 127.0.0.1 with three tags, and a GClient linked to it by TCP.</summary>
    public sealed class ReaderHarness : IDisposable
    {
        public static readonly string[] Epcs = { "E20000000000000000000001", "E20000000000000000000002", "E20000000000000000000003" };

        public Device Device { get; } = new Device(Epcs);
        public GClient Client { get; } = new GClient();
        public List<string> DeviceLog { get; } = new List<string>();

        public ReaderHarness(int port, bool open = true)
        {
            Device.OnLog += t => { lock (DeviceLog) DeviceLog.Add(t); };
            Device.ListenTcp(port);
            if (open)
            {
                eConnectionAttemptEventStatusType status;
                Assert.True(Client.OpenTcp("127.0.0.1:" + port, 3000, out status), status.ToString());
                Until(() => Device.Sessions.Count == 1);
            }
        }

        public DeviceSession Session => Device.Sessions.Single();

        public bool Logged(string text)
        {
            lock (DeviceLog) return DeviceLog.Any(l => l.Contains(text));
        }

        public static bool Until(Func<bool> done, int ms = 5000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                if (sw.ElapsedMilliseconds > ms) return false;
                Thread.Sleep(20);
            }
            return true;
        }

        public void Dispose()
        {
            Client.Close();
            Device.Dispose();
        }
    }
}
