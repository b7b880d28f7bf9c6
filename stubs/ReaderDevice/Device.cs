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
        /// <summary>Antenna power by antenna, as set power gave it.</summary>
        public readonly Dictionary<byte, byte> Powers = new Dictionary<byte, byte>();
        public string Imei = "RDR0123456789";
        public event Action<string> OnLog;

        private readonly List<DeviceSession> sessions = new List<DeviceSession>();
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly DateTime powerOn = DateTime.Now;
        private volatile bool disposed;
        private readonly List<Process> socats = new List<Process>();
        private int serialLinks;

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
        /// ptyshim.so in LD_PRELOAD for that), the device reads and writes the other end. As soon as an API
        /// has opened it (socat starts its transfer), a fresh pair takes `appPath` for the next opener. A
        /// pair ends with its link (the API closes it, or `close`); one no API opened is made again.
        /// </summary>
        public void ServeSerial(string appPath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(appPath)));
            Thread t = new Thread(() =>
            {
                bool opened = false;
                while (!disposed && !opened)
                {
                    string devPath = appPath + ".device" + Interlocked.Increment(ref serialLinks);
                    try
                    {
                        File.Delete(devPath);
                        // unlink-close=0: this pair's end must not remove the link a fresh pair made.
                        Process socat = Process.Start(new ProcessStartInfo("socat",
                            "-d -d pty,raw,echo=0,link=" + devPath + " pty,raw,echo=0,wait-slave,unlink-close=0,link=" + appPath)
                        { UseShellExecute = false, RedirectStandardError = true });
                        lock (socats) { socats.Add(socat); }
                        socat.ErrorDataReceived += (o, e) =>
                        {
                            if (!opened && e.Data != null && e.Data.Contains("starting data transfer loop"))
                            {
                                opened = true;
                                ServeSerial(appPath);
                            }
                        };
                        socat.BeginErrorReadLine();
                        for (int i = 0; i < 100 && !File.Exists(devPath); i++)
                        {
                            Thread.Sleep(50);
                        }
                        Log("serial link on " + appPath);
                        FileStream fs = new FileStream(devPath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
                        DeviceSession s = Add(fs, "serial " + appPath);
                        while (!socat.WaitForExit(200) && !s.Closed)
                        {
                        }
                        s.Close();
                        if (!socat.HasExited)
                        {
                            socat.Kill();
                        }
                        lock (socats) { socats.Remove(socat); }
                        File.Delete(devPath);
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
            lock (socats)
            {
                foreach (Process socat in socats)
                {
                    try { socat.Kill(); } catch { }
                }
            }
        }
    }
}
