/*
 * Sends a byte payload as a limited broadcast once per local address by rebinding one shared
 * socket to each address in turn. SendBroadcast calls BindIP for every address the host resolves
 * to, and Close releases whichever socket was bound last.
 */
using System;
using System.Net;
using System.Net.Sockets;
using DrataVel.Reader.Api.Entity;

namespace DrataVel.Reader.Api.DAL {
    public class UdpBroadcaster {
        private Socket socket;

        private IPEndPoint localEndPoint;

        private static UdpClient udpReceive;

        /// <summary>
        /// 单件
        /// </summary>
        private static UdpBroadcaster instance;
        public static UdpBroadcaster Instance {
            get {
                // Created on first access; the public constructors still allow other instances.
                if (instance == null) {
                    instance = new UdpBroadcaster();
                }
                return instance;
            }
        }




        public UdpBroadcaster()
        {
        }

        public UdpBroadcaster(IPAddress networkInterfaceIP) {
        }

        /// <summary>
        /// Returns false for null or IPv6 input without touching the current socket. Otherwise it
        /// closes that socket and binds a new IPv4 socket to the address with port 0, so the system
        /// picks the source port.
        /// </summary>
        public bool BindIP(IPAddress networkInterfaceIP) {
            if (networkInterfaceIP == null || networkInterfaceIP.AddressFamily== AddressFamily.InterNetworkV6)
            {
                return false;
            }
            if (socket != null)
            {
                socket.Close();
            }
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            localEndPoint = new IPEndPoint(networkInterfaceIP.Address, 0);
            socket.Bind(localEndPoint);



            return true;
        }

        /// <summary>
        /// 发送广播 
        /// </summary>
        /// <param name="message">要发送的广播内容</param>
        /// <param name="broadcastAddress">广播地址</param>
        public string SendBroadcast(byte[] message, String broadcastAddress, int sendPort) {
           string result= "";
            try
            {
                // An exception from DNS or from any send ends the loop for the remaining addresses
                // and is swallowed.
                IPAddress[] networkInterfaceIPs = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
                foreach (IPAddress item in networkInterfaceIPs)
                {
                    if (BindIP(item))
                    {
                        IPEndPoint remoteEndPoint = new IPEndPoint(IPAddress.Broadcast, sendPort);
                        socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
                        socket.SendTo(message, SocketFlags.None, remoteEndPoint);
                    }

                }
            }
            catch (Exception)
            {

            }

            return result;
        }

        public void Close() {
            socket.Close();
        }
    }
}
