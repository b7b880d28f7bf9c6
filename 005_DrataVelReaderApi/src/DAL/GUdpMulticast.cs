/*
 * Listens for text announcements on one multicast group and sends text to a second group, working
 * across the host's IPv4 adapters one at a time. Start queues two pool tasks that share udpClient
 * and keepReceiving. The first rebuilds the socket on another adapter whenever a receive fails,
 * and raises OnUdpMulticast for each datagram. The second closes the socket every three seconds to
 * force that rebuild. Over clears the flag and closes the socket, which ends both loops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using DrataVel.Reader.Api.Utils;
using DrataVel.Reader.Api.Entity;



namespace DrataVel.Reader.Api.DAL
{
    public class GUdpMulticast
    {

        /// <summary>
        /// Start joins this group, and its socket is bound to _GroupPort on every local address;
        /// the constructors may replace both values.
        /// </summary>
        private string _GroupIP = "230.1.1.168";
        private int _GroupPort = 8161;


        /// <summary>
        /// Send targets this separate group and port, and nothing in this class listens on them.
        /// </summary>
        private string _GroupSendIP = "230.1.1.169";
        private int _GroupSendPort = 8162;
        public delegateUdpMulticast OnUdpMulticast = null;

        bool keepReceiving = false;
        /// <summary>
        /// The receive loop replaces this socket on each rebuild; the rotation task or Over closes
        /// it to break a blocking Receive.
        /// </summary>
        private UdpClient udpClient;
        private int castSendPort = 50000;
        private int castRcvPort = 60000;
        public GUdpMulticast()
        {
            IPEndPoint group = Example.ExampleSettings.EndPoint(_GroupIP + ":" + _GroupPort);
            _GroupIP = group.Address.ToString();
            _GroupPort = group.Port;
        }


        public GUdpMulticast(string groupIp, int groupPort)
            : this()
        {
            // this() runs first, so the given group and port overwrite whatever the default lookup
            // produced.
            this._GroupIP = groupIp;
            this._GroupPort = groupPort;
        }

        /// <summary>
        /// Any exception from a handler is swallowed, so a subscriber cannot end the receive loop.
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
        public void Start()
        {
            // A second Start while the flag is set only logs; it does not queue another pair of
            // tasks.
            if (keepReceiving)
            {
                Log.Info("[udp]udp over.");
                return;
            }
            keepReceiving = true;
            IPAddress[] localAddresses = GetAllIp();
            // The index counts loop passes, not failures. With three addresses, a socket on
            // adapter 0 that receives one packet and then fails is rebuilt on adapter 2.
            int netcardIndex = 0;
            ThreadPool.QueueUserWorkItem(o =>
            {
                bool needRecreate = true;
                IPEndPoint remote = null;
                while (keepReceiving)
                {
                    try
                    {
                        // The socket is rebuilt only at start and after a failure; a successful
                        // receive keeps the same socket and join.
                        if (needRecreate)
                        {
                            udpClient = new UdpClient(_GroupPort);
                            // A group set to this machine (127.0.0.1) is received unicast: no join.
                            if (!IPAddress.IsLoopback(IPAddress.Parse(_GroupIP)))
                            udpClient.JoinMulticastGroup(IPAddress.Parse(_GroupIP), localAddresses[netcardIndex % localAddresses.Length]);
                            remote = new IPEndPoint(IPAddress.Parse(_GroupIP), _GroupPort);
                        }

                        Log.Info("[udp] recvice.");
                        byte[] b = udpClient.Receive(ref remote);
                        if (b != null)
                        {
                            string announcement = ASCIIEncoding.ASCII.GetString(b);
                            Log.Info(announcement);
                            GMulticast multicast = new GMulticast(announcement);
                            TriggerOnUdpMulticast(multicast);

                        }
                        else
                        {
                            Log.Info("[udp] read len: -1.");
                        }
                        needRecreate = false;

                    }
                    catch (Exception)
                    {
                        Log.Info("[udp]next network adapter...");
                        udpClient?.Close();
                        // needRecreate is still true only if the failing socket never delivered a
                        // packet, so only that case pauses one second before the next adapter.
                        if (needRecreate)
                        {
                            Thread.Sleep(1000);
                        }
                        needRecreate = true;
                    }
                    netcardIndex++;
                }
            });

            ThreadPool.QueueUserWorkItem(o =>
            {
                // With one address this loop never runs, and the socket is rebuilt only after an
                // error. With more addresses, closing it makes Receive throw and moves the join to
                // the next adapter.
                while (keepReceiving && localAddresses.Length > 1)
                {
                    Thread.Sleep(3000);
                    if (udpClient != null)
                    {
                        udpClient.Close();
                    }
                }
            });
        }


        public void Over()
        {
            keepReceiving = false;
            // Closing the socket unblocks Receive; after the catch the loop sees keepReceiving
            // false and exits.
            udpClient.Close();
            udpClient = null;
        }

        public void Send(string msg)
        {
            if (string.IsNullOrEmpty(msg))
            {
                return;
            }

            IPAddress[] localAddresses = GetAllIp();
            foreach (IPAddress localAddress in localAddresses)
            {
                // Each IPv4 address gets its own socket bound to it at _GroupSendPort, so one copy
                // leaves through every adapter. The bind is outside the try, so only join and send
                // errors are logged and skipped.
                UdpClient sendClient = new UdpClient(new IPEndPoint(localAddress, _GroupSendPort));
                if (!String.IsNullOrEmpty(msg))
                {
                    try
                    {
                        sendClient.JoinMulticastGroup(IPAddress.Parse(_GroupSendIP));
                        // The text is sent as UTF-8 while the receive loop decodes ASCII; the two
                        // agree only for ASCII text.
                        byte[] data = Encoding.UTF8.GetBytes(msg);
                        IPEndPoint ipend = new IPEndPoint(IPAddress.Parse(_GroupSendIP), _GroupSendPort);
                        //发送

                        int len = sendClient.Send(data, data.Length, ipend);
                        Log.Info("[udp] send len: " + len);
                    }
                    catch (Exception ex)
                    {
                        Log.Info("[udp] send error: " + ex.Message);
                    }
                }
                sendClient.Close();
            }

        }

        /// <summary>
        /// Drops IPv6 addresses from the host's DNS entry; Start and Send build on this list.
        /// </summary>
        private IPAddress[] GetAllIp()
        {
            List<IPAddress> ipAddressList = new List<IPAddress>();
            IPAddress[] ipAddressArray = GetLocalIP();
            if (ipAddressArray != null)
            {
                foreach (IPAddress item in ipAddressArray)
                {
                    if (item.AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6)
                    {
                        ipAddressList.Add(item);
                    }
                }
            }
            return ipAddressList.ToArray();
        }
        private IPAddress[] GetLocalIP()
        {
            return Dns.GetHostEntry(Dns.GetHostName()).AddressList;
        }

        /// <summary>
        /// Sends the fixed payload below once as a limited broadcast from a temporary socket and
        /// reports the outcome on the console. The local udpClient shadows the field, so the
        /// receive loop's socket is untouched.
        /// </summary>
        public string getQHUdpString()
        {
            IPAddress[] localhostIPAddresses = GetAllIp();
            IPAddress broadCastAddress = IPAddress.Parse("255.255.255.255");

            int receiverPort = castSendPort;

            using (UdpClient udpClient = new UdpClient())
            {
                // 设置UDP客户端选项，允许广播
                udpClient.EnableBroadcast = true;

                // 发送数据
                byte[] broadcastData = new byte[] { 67, 72, 57, 49, 50, 49, 95, 67, 70, 71, 95, 70, 76, 65, 71, 0x00, 0x04 };

                try
                {
                    udpClient.Send(broadcastData, broadcastData.Length, Example.ExampleSettings.EndPoint(broadCastAddress + ":" + receiverPort));

                    Console.WriteLine("Broadcast sent.");
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error: " + ex.Message);
                }
            }


            return "";

        }
    }
}
