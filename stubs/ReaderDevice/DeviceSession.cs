// Stands in for the RFID reader device: one link to the API (a TCP connection, a dial-in to a GServer or
// a serial pty). It reads request frames, answers them, and uploads tag reports while an inventory runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using DrataVel.Reader.Api.Protocol.Gx;
using DrataVel.Reader.Api.Protocol.GxHub;
using DrataVel.Reader.Api.Utils;

namespace ReaderDevice
{
    public class DeviceSession
    {
        private readonly Device device;
        private readonly Stream stream;
        private readonly object writeLock = new object();
        private readonly object invLock = new object();
        private readonly List<byte> buffer = new List<byte>();
        private int generation;
        private bool inventoryRunning;
        private volatile bool closed;

        public bool Closed { get { return closed; } }
        public string Name { get; private set; }
        /// <summary>Heartbeats the API echoed back.</summary>
        public int HeartbeatsAnswered;
        /// <summary>Frames dropped for a bad CRC.</summary>
        public int BadCrcFrames;

        public DeviceSession(Device device, Stream stream, string name)
        {
            this.device = device;
            this.stream = stream;
            Name = name;
        }

        public void Start()
        {
            Thread t = new Thread(ReadLoop) { IsBackground = true, Name = "reader " + Name };
            t.Start();
        }

        private void ReadLoop()
        {
            byte[] rcv = new byte[2048];
            try
            {
                int n;
                while (!closed && (n = stream.Read(rcv, 0, rcv.Length)) > 0)
                {
                    for (int i = 0; i < n; i++)
                    {
                        buffer.Add(rcv[i]);
                    }
                    ExtractFrames();
                }
            }
            catch (Exception ex)
            {
                if (!closed)
                {
                    device.Log(Name + ": read ended: " + ex.Message);
                }
            }
            device.Log(Name + ": link closed");
            Close();
        }

        private void ExtractFrames()
        {
            while (buffer.Count > 0)
            {
                if (buffer[0] != Message.head && buffer[0] != HubMessage.head)
                {
                    buffer.RemoveAt(0);
                    continue;
                }
                if (buffer.Count < Message.HEAD_PACKAGE_COUNT)
                {
                    return;
                }
                int header = Message.HEAD_PACKAGE_COUNT + ((buffer[3] & 0x20) != 0 ? 1 : 0);
                if (buffer.Count < header)
                {
                    return;
                }
                int len = (buffer[header - 2] << 8) | buffer[header - 1];
                if (len > Message.BUFFER_SIZE)
                {
                    buffer.RemoveAt(0);
                    continue;
                }
                int total = header + len + 2;
                if (buffer.Count < total)
                {
                    return;
                }
                byte[] frame = buffer.GetRange(0, total).ToArray();
                buffer.RemoveRange(0, total);
                Handle(frame);
            }
        }

        private void Handle(byte[] frame)
        {
            Message req = new Message(frame);
            if (!req.checkCRC())
            {
                BadCrcFrames++;
                device.Log(Name + ": bad CRC, dropped [" + Util.ConvertByteArrayToHexString(frame) + "]");
                return;
            }
            byte[] body = req.cData ?? new byte[0];
            if (req.msgType.pType == (byte)eTypeMark.HubManage)
            {
                HandleHub(frame, req, body);
                return;
            }
            string cat = req.msgType.mt_8_11;
            byte mid = req.msgType.msgId;
            if (cat == "0010")
            {
                HandleBase(req, mid, body);
            }
            else if (cat == "0001")
            {
                HandleApp(req, mid, body);
            }
            else if (cat == "0101" && mid == 0x1B)
            {
                // Device authentication (the licence): this stand-in never grants it.
                device.Log(Name + ": device authentication refused");
                Reply(req, new byte[] { 1 });
            }
            else
            {
                Reply(req, new byte[] { 0 });
            }
        }

        private void HandleBase(Message req, byte mid, byte[] body)
        {
            switch (mid)
            {
                case 0xFF:
                    device.Log(Name + ": stop");
                    bool wasRunning;
                    lock (invLock)
                    {
                        wasRunning = inventoryRunning;
                        inventoryRunning = false;
                        generation++;
                    }
                    Reply(req, new byte[] { 0 });
                    if (wasRunning)
                    {
                        Send(DeviceFrame.Upload("0010", 0x01, new byte[] { 1 }));
                    }
                    break;
                case 0x01:
                    // Set power: antenna and power byte pairs; 0xFF (persistence) and 0xFE (flag) are options.
                    device.Log(Name + ": set power [" + Util.ConvertByteArrayToHexString(body) + "]");
                    lock (device.Powers)
                    {
                        for (int i = 0; i + 1 < body.Length; i += 2)
                        {
                            if (body[i] < 0xFE) device.Powers[body[i]] = body[i + 1];
                        }
                    }
                    Reply(req, new byte[] { 0 });
                    break;
                case 0x02:
                    // Get power: the antenna and power pairs set power gave.
                    List<byte> powers = new List<byte>();
                    lock (device.Powers)
                    {
                        foreach (KeyValuePair<byte, byte> kv in device.Powers)
                        {
                            powers.Add(kv.Key);
                            powers.Add(kv.Value);
                        }
                    }
                    Reply(req, powers.ToArray());
                    break;
                case 0x10:
                    InventoryJob job = InventoryJob.ParseInventoryEpc(body);
                    device.Log(Name + ": inventory EPC, antennas 0x" + job.AntennaMask.ToString("X") + (job.Once ? ", once" : ", continuous")
                        + (job.TimeoutMs > 0 ? ", " + job.TimeoutMs + " ms" : ""));
                    Reply(req, new byte[] { 0 });
                    StartInventory(job);
                    break;
                case 0xA0:
                    InventoryJob hybrid = InventoryJob.ParseHybrid(body);
                    device.Log(Name + ": inventory hybrid (6C" + (hybrid.With6b ? "+6B" : "") + ")");
                    Reply(req, new byte[] { 0 });
                    StartInventory(hybrid);
                    break;
                case 0xA3:
                    InventoryJob access = InventoryJob.ParseInventoryAndAccess(body);
                    device.Log(Name + ": inventory and access");
                    Reply(req, new byte[] { 0 });
                    StartInventory(access);
                    break;
                case 0x11:
                    // Write EPC: u32 antennas, u8 area, u16 start word, u16 length + data. Written
                    // from word 1 of the EPC bank (PC + EPC), it gives the first tag a new EPC.
                    device.Log(Name + ": write EPC [" + Util.ConvertByteArrayToHexString(body) + "]");
                    if (body.Length >= 11 && body[4] == 1 && body[5] == 0 && body[6] == 1)
                    {
                        int len = (body[7] << 8) | body[8];
                        int epcLen = Math.Min((body[9] >> 3) * 2, len - 2);
                        if (epcLen > 0 && device.Tags.Count > 0 && body.Length >= 11 + epcLen)
                        {
                            byte[] epc = new byte[epcLen];
                            Array.Copy(body, 11, epc, 0, epcLen);
                            device.Tags[0] = epc;
                            device.Log(Name + ": tag 1 is now " + Util.ConvertByteArrayToHexString(epc));
                        }
                    }
                    Reply(req, new byte[] { 0 });
                    break;
                default:
                    device.Log(Name + ": base command 0x" + mid.ToString("X2") + " [" + Util.ConvertByteArrayToHexString(body) + "]");
                    Reply(req, new byte[] { 0 });
                    break;
            }
        }

        private void HandleApp(Message req, byte mid, byte[] body)
        {
            switch (mid)
            {
                case 0x00:
                    device.Log(Name + ": reader info asked");
                    Reply(req, device.ReaderInfoBody());
                    break;
                case 0x09:
                    device.Log(Name + ": GPO [" + Util.ConvertByteArrayToHexString(body) + "]");
                    Reply(req, new byte[] { 0 });
                    break;
                case 0x12:
                    // The API echoes the heartbeat the reader uploaded.
                    Interlocked.Increment(ref HeartbeatsAnswered);
                    device.Log(Name + ": heartbeat answered [" + Util.ConvertByteArrayToHexString(body) + "]");
                    break;
                case 0x1D:
                    device.Log(Name + ": cache ack [" + Util.ConvertByteArrayToHexString(body) + "]");
                    break;
                default:
                    device.Log(Name + ": app command 0x" + mid.ToString("X2"));
                    Reply(req, new byte[] { 0 });
                    break;
            }
        }

        private void HandleHub(byte[] frame, Message req, byte[] body)
        {
            byte[] typeBytes = new byte[4];
            Array.Copy(frame, 1, typeBytes, 0, 4);
            HubMsgType t = new HubMsgType(typeBytes);
            byte[] reply;
            switch (t.msgId)
            {
                case 0: reply = new byte[] { 1, 0, 0, 2 }; break;  // version 1.0.0.2
                case 1: reply = new byte[] { 4 }; break;           // baud rate index
                default: reply = new byte[] { 0 }; break;
            }
            device.Log(Name + ": hub command " + t.msgId);
            Write(new DeviceHubFrame(t, req.Rs485Address, reply).Bytes());
        }

        private void StartInventory(InventoryJob job)
        {
            int gen;
            lock (invLock)
            {
                generation++;
                gen = generation;
                inventoryRunning = true;
            }
            Thread t = new Thread(() => RunInventory(job, gen)) { IsBackground = true };
            t.Start();
        }

        private bool Current(int gen)
        {
            lock (invLock)
            {
                return gen == generation && !closed;
            }
        }

        private void RunInventory(InventoryJob job, int gen)
        {
            DateTime start = DateTime.Now;
            while (Current(gen))
            {
                foreach (int ant in job.Antennas())
                {
                    foreach (byte[] epc in device.Tags)
                    {
                        if (!Current(gen))
                        {
                            return;
                        }
                        if (job.Access)
                        {
                            Send(DeviceFrame.Upload("0010", 0x80, TagReports.InventoryAndAccessLog(epc, ant)));
                        }
                        else
                        {
                            Send(DeviceFrame.Upload("0010", 0x00, job.Protect(TagReports.EpcLog(epc, ant, job.TidLen))));
                            if (job.With6b)
                            {
                                Send(DeviceFrame.Upload("0010", 0x20, TagReports.Iso6bLog(epc, ant)));
                            }
                        }
                    }
                }
                if (job.Once || (job.TimeoutMs > 0 && (DateTime.Now - start).TotalMilliseconds >= job.TimeoutMs))
                {
                    break;
                }
                Thread.Sleep(200);
            }
            lock (invLock)
            {
                if (gen != generation || closed)
                {
                    return;
                }
                inventoryRunning = false;
            }
            Send(DeviceFrame.Upload("0010", 0x01, new byte[] { 0 }));
        }

        /// <summary>Uploads a heartbeat (App 0x12, 4-byte counter); the API should echo it.</summary>
        public void SendHeartbeat(uint counter)
        {
            Send(DeviceFrame.Upload("0001", 0x12, new byte[] { (byte)(counter >> 24), (byte)(counter >> 16), (byte)(counter >> 8), (byte)counter }));
        }

        private void Reply(Message req, byte[] body)
        {
            // A reply echoes the request's four type bytes (mt_12 = 0) and its RS-485 address.
            Send(new DeviceFrame(req.msgType, req.Rs485Address, body));
        }

        public void Send(DeviceFrame frame)
        {
            Write(frame.Bytes());
        }

        public void Write(byte[] data)
        {
            lock (writeLock)
            {
                if (closed)
                {
                    return;
                }
                try
                {
                    stream.Write(data, 0, data.Length);
                    stream.Flush();
                }
                catch (Exception ex)
                {
                    device.Log(Name + ": write failed: " + ex.Message);
                }
            }
        }

        public void Close()
        {
            lock (invLock)
            {
                if (closed)
                {
                    return;
                }
                closed = true;
                generation++;
            }
            try
            {
                stream.Close();
            }
            catch
            {
            }
            device.Remove(this);
        }
    }
}
