// Stands in for the RFID reader device: a console reader on 127.0.0.1.
//   ReaderDevice.exe --epc E1,E2,E3 [--tcp 19010[,19011...]] [--dial 127.0.0.1:19020] [--serial /tmp/dvreader/COM]
//                    [--imei SN] [--heartbeat ms] [--announce 19151] [--module 19153:19154]
// --announce sends the reader's UDP announcement to 127.0.0.1:PORT every 2 s; --module answers the API's
// network-module search on 127.0.0.1:SEARCH with a reply to 127.0.0.1:REPLY.
// Commands on stdin: "heartbeat" uploads one heartbeat on every link, "close" drops every link, "quit".
using System;
using System.Collections.Generic;
using System.Threading;

namespace ReaderDevice
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            List<string> epcs = new List<string>();
            List<int> tcp = new List<int>();
            string dial = null, serial = null, imei = null, module = null;
            int heartbeat = 0, announce = 0;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string v = args[i + 1];
                switch (args[i])
                {
                    case "--epc": epcs.AddRange(v.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)); break;
                    case "--tcp": foreach (string p in v.Split(',')) tcp.Add(int.Parse(p)); break;
                    case "--dial": dial = v; break;
                    case "--serial": serial = v; break;
                    case "--imei": imei = v; break;
                    case "--heartbeat": heartbeat = int.Parse(v); break;
                    case "--announce": announce = int.Parse(v); break;
                    case "--module": module = v; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            if (tcp.Count == 0 && dial == null && serial == null && announce == 0 && module == null)
            {
                Console.Error.WriteLine("usage: ReaderDevice --epc E1,E2,E3 [--tcp port[,port]] [--dial host:port] [--serial path] [--imei SN] [--heartbeat ms] [--announce port] [--module search:reply]");
                return 2;
            }
            Device device = new Device(epcs);
            if (imei != null) device.Imei = imei;
            Discovery discovery = new Discovery(device) { TcpPort = tcp.Count > 0 ? tcp[0] : 8160 };
            // Ctrl+C (SIGINT) ends the stand-in and the socat it started.
            Console.CancelKeyPress += (o, e) => { device.Dispose(); Environment.Exit(0); };
            AppDomain.CurrentDomain.ProcessExit += (o, e) => device.Dispose();
            device.OnLog += t => Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + t);
            Console.WriteLine("reader stand-in, serial number " + device.Imei + ", tags " + string.Join(" ", epcs));
            foreach (int p in tcp) device.ListenTcp(p);
            if (serial != null) device.ServeSerial(serial);
            if (module != null)
            {
                string[] sr = module.Split(':');
                discovery.ServeModule(int.Parse(sr[0]), int.Parse(sr[1]));
            }
            if (announce > 0)
            {
                new Thread(() =>
                {
                    while (true)
                    {
                        discovery.Announce(announce);
                        Thread.Sleep(2000);
                    }
                }) { IsBackground = true }.Start();
            }
            if (dial != null)
            {
                string[] hp = dial.Split(':');
                device.DialIn(hp[0], int.Parse(hp[1]));
            }
            uint beat = 0;
            if (heartbeat > 0)
            {
                new Thread(() =>
                {
                    while (true)
                    {
                        Thread.Sleep(heartbeat);
                        foreach (DeviceSession s in device.Sessions) s.SendHeartbeat(++beat);
                    }
                }) { IsBackground = true }.Start();
            }
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "quit") break;
                if (line == "heartbeat") foreach (DeviceSession s in device.Sessions) s.SendHeartbeat(++beat);
                if (line == "close") foreach (DeviceSession s in device.Sessions) s.Close();
            }
            if (line == null)
            {
                // No console (started in the background): run until killed.
                Thread.Sleep(Timeout.Infinite);
            }
            device.Dispose();
            discovery.Dispose();
            // A link thread blocked in a read would keep Mono from exiting.
            Environment.Exit(0);
            return 0;
        }
    }
}
