// Stands in for the RFID reader device: one reader with its tags and serial number, reachable on
// 127.0.0.1 by TCP (it listens), by dialling in to a GServer, or by serial over a socat pty pair.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DrataVel.Reader.Api.Utils;

namespace ReaderDevice
{
    public class Device : IDisposable
    {
        public readonly List<byte[]> Tags = new List<byte[]>();
        public string Imei = "RDR0123456789";
        public event Action<string> OnLog;

        private readonly List<DeviceSession> sessions = new List<DeviceSession>();
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly DateTime powerOn = DateTime.Now;
        private volatile bool disposed;
        private Process socat;

        public Device(IEnumerable<string> epcs)
        {
            foreach (string epc in epcs)
            {
                Tags.Add(Util.ConvertHexStringToByteArray(epc));
            }
        }

        public List<DeviceSession> Sessions
        {
            get { lock (sessions) { return new List<DeviceSession>(sessions); } }
        }

        public void Log(string text)
        {
            Action<string> h = OnLog;
            if (h != null)
            {
                h(text);
            }
        }

        /// <summary>Listens on 127.0.0.1:port; each connection is one link.</summary>
        public void ListenTcp(int port)
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            lock (listeners) { listeners.Add(l); }
            Log("listening on 127.0.0.1:" + port);
            Thread t = new Thread(() =>
            {
                while (!disposed)
                {
                    Socket s;
                    try { s = l.AcceptSocket(); }
                    catch { break; }
                    Add(new NetworkStream(s, true), "tcp " + s.RemoteEndPoint);
                }
            }) { IsBackground = true };
            t.Start();
        }

        /// <summary>Dials in to a GServer (client mode), trying for up to 10 s.</summary>
        public DeviceSession DialIn(string host, int port)
        {
            for (int i = 0; i < 50 && !disposed; i++)
            {
                try
                {
                    Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    s.Connect(IPAddress.Parse(host), port);
                    Log("dialled in to " + host + ":" + port);
                    return Add(new NetworkStream(s, true), "dial-in " + host + ":" + port);
                }
                catch
                {
                    Thread.Sleep(200);
                }
            }
            Log("could not dial in to " + host + ":" + port);
            return null;
        }

        /// <summary>
        /// Serves a serial link: socat makes a pty pair, the API opens `appPath` (Mono's SerialPort needs
        /// ptyshim.so in LD_PRELOAD for that), the device reads and writes the other end. socat ends when
        /// the API closes its end, so it is started again for the next run.
        /// </summary>
        public void ServeSerial(string appPath)
        {
            string devPath = appPath + ".device";
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(appPath)));
            Thread t = new Thread(() =>
            {
                while (!disposed)
                {
                    try
                    {
                        File.Delete(devPath);
                        socat = Process.Start(new ProcessStartInfo("socat",
                            "pty,raw,echo=0,link=" + devPath + " pty,raw,echo=0,wait-slave,link=" + appPath)
                        { UseShellExecute = false });
                        for (int i = 0; i < 100 && !File.Exists(devPath); i++)
                        {
                            Thread.Sleep(50);
                        }
                        Log("serial link on " + appPath);
                        FileStream fs = new FileStream(devPath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
                        DeviceSession s = Add(fs, "serial " + appPath);
                        socat.WaitForExit();
                        s.Close();
                    }
                    catch (Exception ex)
                    {
                        Log("serial: " + ex.Message);
                        Thread.Sleep(1000);
                    }
                }
            }) { IsBackground = true };
            t.Start();
        }

        private DeviceSession Add(Stream stream, string name)
        {
            DeviceSession s = new DeviceSession(this, stream, name);
            lock (sessions) { sessions.Add(s); }
            Log(name + ": link open");
            s.Start();
            return s;
        }

        internal void Remove(DeviceSession s)
        {
            lock (sessions) { sessions.Remove(s); }
        }

        /// <summary>
        /// App 0x00 reply: u16 length + serial number (ASCII), u32 seconds since power-on, u16 length +
        /// build date, then the app version (tag 0x01, 4 bytes).
        /// </summary>
        public byte[] ReaderInfoBody()
        {
            List<byte> b = new List<byte>();
            byte[] imei = Encoding.ASCII.GetBytes(Imei);
            b.Add((byte)(imei.Length >> 8)); b.Add((byte)imei.Length);
            b.AddRange(imei);
            uint up = (uint)(DateTime.Now - powerOn).TotalSeconds;
            b.Add((byte)(up >> 24)); b.Add((byte)(up >> 16)); b.Add((byte)(up >> 8)); b.Add((byte)up);
            byte[] date = Encoding.ASCII.GetBytes("2026.01.01");
            b.Add(0); b.Add((byte)date.Length);
            b.AddRange(date);
            b.Add(0x01); b.Add(1); b.Add(0); b.Add(0); b.Add(5);
            return b.ToArray();
        }

        public void Dispose()
        {
            disposed = true;
            lock (listeners)
            {
                foreach (TcpListener l in listeners)
                {
                    try { l.Stop(); } catch { }
                }
            }
            foreach (DeviceSession s in Sessions)
            {
                s.Close();
            }
            try
            {
                if (socat != null && !socat.HasExited)
                {
                    socat.Kill();
                }
            }
            catch
            {
            }
        }
    }
}
