// Stands in for the RFID reader's UDP discovery: the announcement the reader sends to the API's
// GUdpMulticast ("^KEY:VALUE,...$"), and its network module, which answers the API's search
// (GUdpMulticast.getQHUdpString: the module flag and command 0x04) with a 0x84 reply for UdpReceiver.
// Both go unicast to 127.0.0.1 only, to the ports the API's appSettings point the group, the search's
// broadcast and the receiver at.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DrataVel.Reader.Api.Utils;

namespace ReaderDevice
{
    public class Discovery : IDisposable
    {
        /// <summary>The first 16 bytes of every network-module packet, as UdpReceiver checks them.</summary>
        private static readonly byte[] ModuleFlag = Util.ConvertHexStringToByteArray("4348393132315f4346475f464c414700");

        private readonly Device device;
        private UdpClient module;
        public string Mac = "00-1A-2B-3C-4D-5E";
        /// <summary>The port the reader announces it listens on.</summary>
        public int TcpPort = 8160;

        public Discovery(Device device)
        {
            this.device = device;
        }

        public string Announcement()
        {
            return "^RFID_READER_INFORMATION:" + device.Imei + ",IP:127.0.0.1,MASK:255.0.0.0,GATEWAY:127.0.0.1,MAC:" + Mac
                + ",PORT:" + TcpPort + ",MODE:SERVER,NET_STATE:NORMAL,DHCP_SW:OFF$";
        }

        /// <summary>Sends the announcement to 127.0.0.1:port.</summary>
        public void Announce(int port)
        {
            byte[] b = Encoding.ASCII.GetBytes(Announcement());
            using (UdpClient u = new UdpClient())
            {
                u.Send(b, b.Length, new IPEndPoint(IPAddress.Loopback, port));
            }
            device.Log("announced to 127.0.0.1:" + port);
        }

        /// <summary>
        /// The network module: listens on 127.0.0.1:searchPort and answers each search (command 0x04)
        /// with a 0x84 reply to 127.0.0.1:replyPort.
        /// </summary>
        public void ServeModule(int searchPort, int replyPort)
        {
            module = new UdpClient(new IPEndPoint(IPAddress.Loopback, searchPort));
            device.Log("network module on 127.0.0.1:" + searchPort);
            new Thread(() =>
            {
                IPEndPoint from = null;
                while (true)
                {
                    byte[] b;
                    try { b = module.Receive(ref from); }
                    catch { break; }
                    if (b.Length > 16 && b.Take(16).SequenceEqual(ModuleFlag) && b[16] == 0x04)
                    {
                        byte[] reply = ModuleReply();
                        module.Send(reply, reply.Length, new IPEndPoint(IPAddress.Loopback, replyPort));
                        device.Log("search answered to 127.0.0.1:" + replyPort);
                    }
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// 0x84: the flag, 0x84, the module's MAC, 6 bytes of the searcher's MAC (left 0), the length of
        /// IP and name, the IP (127.0.0.1) and the name.
        /// </summary>
        public byte[] ModuleReply()
        {
            byte[] name = Encoding.ASCII.GetBytes("RFID READER");
            return ModuleFlag.Concat(new byte[] { 0x84 })
                .Concat(Util.ConvertHexStringToByteArray(Mac.Replace("-", "")))
                .Concat(new byte[6])
                .Concat(new byte[] { (byte)(4 + name.Length), 127, 0, 0, 1 })
                .Concat(name).ToArray();
        }

        public void Dispose()
        {
            if (module != null)
            {
                module.Close();
            }
        }
    }
}
