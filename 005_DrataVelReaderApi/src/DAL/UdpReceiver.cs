/*
 * Decodes device replies from a UDP socket into GMulticast objects on a thread-pool loop. Init
 * creates the static socket once and starts the loop; Dispose clears keepReceiving and closes that
 * socket. Parsing moves a bit cursor, startbit: the code relies on Util.CalculateVal advancing it
 * through the ref argument, while Array.Copy reads use startbit / 8 and advance it by hand.
 */
using DrataVel.Reader.Api.Entity;
using DrataVel.Reader.Api.Utils;
using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DrataVel.Reader.Api.DAL {
    /// <summary>
    /// Listens on UDP port 60000 on all interfaces (the appSettings key "0.0.0.0:60000" moves it) and
    /// turns packets with command 0x84 or 0x82 into GMulticast events.
    /// </summary>
    public class UdpReceiver {


        /// <summary>
        /// Receive fills this with the sender of each datagram.
        /// </summary>
        private IPEndPoint localRemotePoint;
        /// <summary>
        /// The field is static, so one socket serves every UdpReceiver, and Dispose on any instance
        /// closes it for all.
        /// </summary>
        private static UdpClient udpReceive;

        public delegateUdpMulticast OnUdpMulticast = null;

        /// <summary>
        /// This flag is per instance and stops runReciveCast from queuing a second loop, while the
        /// socket is shared.
        /// </summary>
        bool keepReceiving = false;


        public UdpReceiver()
        {
        }

        /// <summary>
        /// Handler exceptions are swallowed so they cannot stop the receive loop.
        /// </summary>
        public void TriggerOnUdpMulticast(GMulticast msg)
        {
            try
            {
                if (OnUdpMulticast != null)
                {
                    OnUdpMulticast(msg);
                }
            }
            catch { }

        }

        public void Init()
        {
            // A second Init reuses the existing socket and, with the loop already running, starts
            // nothing new.
            if (udpReceive == null)
            {
                udpReceive = new UdpClient(Example.ExampleSettings.EndPoint("0.0.0.0:60000"));
            }
            runReciveCast();
        }

        public void runReciveCast()
        {
            if (keepReceiving)
            {
                return;
            }
            keepReceiving = true;
            ThreadPool.QueueUserWorkItem(o =>
            {
                while (keepReceiving)
                {

                    try
                    {
                        Byte[] receivedData = null;
                        receivedData = udpReceive.Receive(ref localRemotePoint);
                        if (receivedData == null)
                        {
                            continue;
                        }

                        // Packets under 36 bytes are dropped. The 0x82 layout reads through byte
                        // 180, so it needs at least 181 bytes for every field.
                        if (receivedData.Length < 36)
                        {
                            continue;
                        }
                        string data = Util.ConvertByteArrayToHexString(receivedData);
                        // The 32 hex digits cover the first 16 bytes; lower-casing keeps the match
                        // independent of the converter's letter case.
                        if (data.ToLower().StartsWith("4348393132315f4346475f464c414700"))
                        {

                            BitArray bitArr = Util.ConvertByteArrayToBitArray(receivedData);
                            int startbit = 0;
                            // Skips the 16 header bytes: the command is byte 16, and reading it
                            // leaves startbit at 136, byte 17.
                            startbit += 8 * 16;
                            byte command = (byte)Util.CalculateVal(ref bitArr, ref startbit, 8);
                            if ((byte)0x84 == command)
                            {
                                byte[] mac = new byte[6];
                                Array.Copy(receivedData, startbit / 8, mac, 0, mac.Length);
                                // Advances 96 bits, twice the MAC length, so the cursor moves from
                                // byte 17 to byte 29 and leaves six bytes after the MAC unread.
                                startbit += 8 * mac.Length * 2;

                                // Unlike the 0x82 branch, this MAC string has no colons.
                                string macStr = Util.ConvertByteArrayToHexString(mac);


                                // The description length is taken as disLen - 4, since the four
                                // address bytes that follow are counted in it. With disLen 10, the
                                // address is bytes 30 to 33 and the description bytes 34 to 39.
                                byte disLen = (byte)Util.CalculateVal(ref bitArr, ref startbit, 8);

                                string ip = ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString() + "." + ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString() + "." + ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString() + "." + ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString();
                                byte[] description = new byte[disLen - 4];
                                Array.Copy(receivedData, startbit / 8, description, 0, description.Length);
                                startbit += (8 * description.Length);
                                string descriptionText = System.Text.ASCIIEncoding.ASCII.GetString(description);


                                // Only the address and MAC are set on the event for a 0x84 packet.
                                GMulticast msg = new GMulticast();
                                msg.IP = ip;
                                msg.MAC = macStr;

                                TriggerOnUdpMulticast(msg);
                            }
                            else if ((byte)0x82 == command)
                            {
                                byte[] mac = new byte[6];

                                Array.Copy(receivedData, startbit / 8, mac, 0, mac.Length);
                                // Same jump as in the 0x84 branch: the MAC is bytes 17 to 22 and
                                // the cursor is now at byte 29.
                                startbit += 8 * mac.Length * 2;

                                string macStr = Util.ConvertByteArrayToHexString(mac);
                                // Inserts a colon every two hex digits, so "001122334455" becomes
                                // "00:11:22:33:44:55".
                                string macStr2 = macStr.Substring(0, 2) + ":" + macStr.Substring(2, 2) + ":" + macStr.Substring(4, 2) + ":" + macStr.Substring(6, 2) + ":" + macStr.Substring(8, 2) + ":" + macStr.Substring(10, 2);

                                byte disLen = (byte)Util.CalculateVal(ref bitArr, ref startbit, 8);
                                // After the byte at 29, five more bytes are skipped, so the
                                // 21-byte device text runs from byte 35 to 55.
                                startbit += 8 * 5;

                                byte[] description = new byte[21];
                                Array.Copy(receivedData, startbit / 8, description, 0, description.Length);
                                startbit += (8 * description.Length);

                                string descriptionText = System.Text.ASCIIEncoding.ASCII.GetString(description);

                                // Skips bytes 56 to 61. The address is then bytes 62 to 65, the
                                // mask 66 to 69, the gateway 70 to 73 and the DHCP flag byte 74.
                                startbit += 48;
                                string ip = ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString() + "." + ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString() + "." + ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString() + "." + ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString();

                                string mask = ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString() + "." + ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString() + "." + ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString() + "." + ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString();
                                string gateway = ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString() + "." + ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString() + "." + ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString() + "." + ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString();
                                byte dhcpb = (byte)Util.CalculateVal(ref bitArr, ref startbit, 8);
                                string dhcpstr = "";
                                // A flag other than 1 or 0 leaves DHCP empty.
                                if (dhcpb == 1)
                                {
                                    dhcpstr = "DHCP";
                                }
                                else if (dhcpb == 0)
                                {
                                    dhcpstr = "STATIC";
                                }


                                // Skips 96 bytes in all (752 + 16 bits), from byte 75 to the mode
                                // byte at 171.
                                startbit += 752;
                                startbit += 16;

                                byte mode = (byte)Util.CalculateVal(ref bitArr, ref startbit, 8);
                                string modestr = "";
                                // A mode other than 0 or 1 leaves WorkingMode empty.
                                if (mode == 0)
                                {
                                    modestr = "SERVER";
                                }
                                else if (1 == mode)
                                {
                                    modestr = "CLIENT";
                                }
                                // The byte after the mode is skipped, so the server port is bytes
                                // 173 and 174.
                                startbit += 8;


                                byte[] serverPortBytes = new byte[2];
                                Array.Copy(receivedData, startbit / 8, serverPortBytes, 0, serverPortBytes.Length);

                                startbit += (8 * serverPortBytes.Length);
                                // BitConverter uses the machine's byte order; on a little-endian
                                // host, bytes 0x90 0x1F give 0x1F90, which is 8080.
                                ushort serverPort = BitConverter.ToUInt16(serverPortBytes, 0);


                                // The remote address is bytes 175 to 178, and the remote port is
                                // bytes 179 and 180, read the same way as the server port.
                                string remoteIP = ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString() + "." + ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString() + "." + ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString() + "." + ((byte)Util.CalculateVal(ref bitArr, ref startbit, 8)).ToString();
                                byte[] remotePortBytes = new byte[2];
                                Array.Copy(receivedData, startbit / 8, remotePortBytes, 0, remotePortBytes.Length);

                                startbit += (8 * remotePortBytes.Length);
                                ushort remotePort = BitConverter.ToUInt16(remotePortBytes, 0);

                                GMulticast msg = new GMulticast();
                                msg.IP = ip;
                                msg.MAC = macStr2;
                                msg.WorkingMode = modestr;
                                msg.DHCP = dhcpstr;
                                msg.ServerPort = serverPort + "";
                                msg.Gateway = gateway;
                                msg.Mask = mask;
                                msg.RemoteIP = remoteIP;
                                msg.RemotePort = remotePort + "";
                                // This branch always reports NORMAL, and DeviceType carries the
                                // 21-byte description text.
                                msg.ConnectMode = "NORMAL";
                                msg.DeviceType = descriptionText;

                                TriggerOnUdpMulticast(msg);
                            }
                        }

                        continue;

                    }
                    catch
                    {
                        // A failed receive or an Array.Copy past the end of a short packet lands
                        // here. The one-second pause stops a closed socket from spinning the loop
                        // until keepReceiving is cleared.
                        try
                        {
                            Thread.Sleep(1000);
                        }
                        catch { }
                    }
                }

            });
        }



        public void Dispose()
        {
            // Closing the shared socket makes the blocking Receive throw; after the one-second
            // pause the loop sees keepReceiving false and ends.
            keepReceiving = false;
            if (udpReceive != null)
            {
                udpReceive.Close();
                udpReceive = null;
            }
        }



    }
}
