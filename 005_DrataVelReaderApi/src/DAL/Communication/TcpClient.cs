/*
 * Connects to a reader over TCP, either by dialing an "IP:port" string or by adopting a socket
 * accepted by TcpServer. Both Open paths set keepalive, set keepReceiving and start two loops: the
 * receive loop here and the base StartProcess, which share receiveBuffer under lockReceiveBuffer.
 * The receive loop also raises the disconnect event on socket errors. Close stops both loops and
 * releases the socket. CheckServerPort is an optional ICMP reachability test run before dialing.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using DrataVel.Reader.Api.Utils;
using DrataVel.Reader.Api.Protocol.Gx;
using System.Diagnostics;
using System.ComponentModel;

namespace DrataVel.Reader.Api.DAL.Communication
{
    internal class TcpClient : CommunicationInterface
    {
        /// <summary>
        /// Set by Open, and set back to null by Close.
        /// </summary>
        public Socket sConn = null;
        /// <summary>
        /// Filled by Open(string) from its parameter, or by TcpServer from the accepted socket's
        /// remote endpoint.
        /// </summary>
        public IPAddress ip = null;
        public String mac = "";
        public int port = -1;

        private Stopwatch stopwatch = new System.Diagnostics.Stopwatch();

        /// <summary>
        /// Whether to send inspection reception
        /// </summary>
        private bool isSendCheck = false;

        public TcpClient()  
        {
            type = eConnectType.TcpClient;
        }
        /// <summary>
        /// Open connection
        /// </summary>
        /// <param name="connParam">Connection parameter</param>
        public override bool Open(string connParam)//IP:port
        {
            try
            {
                // Unlike Open(Socket), an instance that is already connected reports success here
                // without reconnecting.
                if (sConn != null && sConn.Connected)
                {
                    return true;
                }

                 var arr = connParam.Split(':');
                 // Two fields are read as an IPv4 address and a port.
                 if (arr.Length == 2)
                 {
                     sConn = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);//IPV4
                     this.ip = IPAddress.Parse(arr[0]);
                     this.port = int.Parse(arr[1]);

                 }
                 else if (arr.Length > 2)
                 {
                     //ipv6
                     sConn = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                     sConn.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

                     // For IPv6 the last field is the port, and the other fields are rejoined as
                     // the address. "fe80::1:4001" splits into fe80, empty, 1 and 4001, giving ip
                     // fe80::1 and port 4001.
                     string ipstr = "";
                     string portstr = "";
                     for (int i = 0; i < arr.Length; i++)
                     {
                         if (i < arr.Length - 1)
                         {
                             ipstr += arr[i] + ":";
                         }
                         else
                         {
                             portstr = arr[i];
                         }
                     }
                     ipstr = ipstr.TrimEnd(':');
                     this.ip = IPAddress.Parse(ipstr);
                     this.port = int.Parse(portstr);
                 }

                 // With IsTcpCheckPing set, an address that does not answer one ping within 800 ms
                 // fails Open before any connect attempt.
                 if (this.IsTcpCheckPing)
                 {
                     if (!CheckServerPort(this.ip))
                     {
                         throw new Exception("conntect timeout.");
                     }
                 }

                 // Connect runs while the socket is still blocking. Only afterwards is the socket
                 // switched to non-blocking, when IsBlocking is false.
                 sConn.Connect(this.ip, this.port);
                 if (!IsBlocking)
                 {
                     sConn.Blocking = false;
                 }
              

                 SetIOControl(sConn);
                keepReceiving = true;
                StartReceive();
                StartProcess();
                return true;
            }
            catch
            {
                Close();
                return false;
            }
        }
        /// <summary>
        /// Open socket
        /// </summary>
        /// <param name="conn">Socket instance</param>
        public override bool Open(Socket conn)
        {
            try
            {
                // Used for sockets accepted by TcpServer. It refuses when this instance already
                // holds a connected socket.
                if (sConn != null && sConn.Connected)
                {
                    return false;
                }
                sConn = conn;
                SetIOControl(sConn);
                keepReceiving = true;
                StartReceive();
                StartProcess();
                return true;
            }
            catch
            {
                Close();
                return false;
            }
        }
       
        public   void StartReceive()
        {
            // Reset so that each start of the loop may send one probe on a non-blocking socket.
            isSendCheck = false;
            ThreadPool.QueueUserWorkItem((o) =>
            {
                while (keepReceiving)
                {
                    try
                    {
                        // On a non-blocking socket with no data, Receive throws SocketException,
                        // which derives from Win32Exception and lands in the first catch. While
                        // the socket still reports connected, the loop then polls again after 10
                        // ms.
                        int rcvCount = sConn.Receive(rcvBuff);
                        if (rcvCount > 0)
                        {
                            lock (lockReceiveBuffer)
                            {
                                //Cache is full
                                while ((rcvCount + receiveBuffer.DataCount) > MAX_BUFFER_LEN)
                                {
                                    Monitor.Wait(lockReceiveBuffer, 10000);
                                }

                                receiveBuffer.WriteBuffer(rcvBuff, 0, rcvCount);
                                Monitor.PulseAll(lockReceiveBuffer);
                            }
                        }
                        else
                        {
                            // When zero bytes arrive, the loop sleeps 10 ms and then treats a
                            // socket that reports not connected as lost; on a blocking socket zero
                            // bytes means the reader closed the connection.
                            Thread.Sleep(10);
                            if (sConn == null || !sConn.Connected || IsBlocking)
                            {
                                throw new Exception("socket error.");
                            }
                            else
                            {
                                if (!IsBlocking)
                                {
                                    if (!isSendCheck)
                                    {
                                        //Send empty data to determine whether the connection is normal, non-blocking can not rely on a blocking socket
                                        Send(new byte[1]);
                                        // Only one probe, a single zero byte, is sent per
                                        // StartReceive. A failed send leaves sConn.Connected
                                        // false, so a later pass takes the error path.
                                        isSendCheck = true;
                                    }
                                }
                            }

                        }
                    }
                    catch (Win32Exception e)
                    {
                        //When the network cable out, will be here to catch the exception
                        Thread.Sleep(10);
                        if (sConn == null || !sConn.Connected)
                        {
                            TriggerDisconnected();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any other error, including the "socket error" thrown above, raises the
                        // disconnect event again every 2 s until Close clears keepReceiving.
                        Thread.Sleep(2000);
                        Log.Error("TcpClient-StartReceive() Exception:" + ex.Message);
                        TriggerDisconnected();
                    }
                }
            });
        }

        public override void Send(byte[] data)
        {
            // Serializes concurrent senders, including the probe sent from the receive loop. All
            // failures are swallowed, including a null sConn after Close.
            lock (this)
            {
                try
                {
                    sConn.Send(data);
                }
                catch (Exception ex)
                {

                }
            }
        }

        public override void Close()
        {
            try
            {
                // Cleared before the socket is closed, so the receive loop leaves after its
                // current pass instead of continuing.
                keepReceiving = false;
                if (sConn != null)
                {
                    sConn.Close();
                    sConn = null;
                }

                lock (lockReceiveBuffer)
                {
                    Monitor.PulseAll(lockReceiveBuffer);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// ping gets remote TCP service to achieve fast detection
        /// </summary>
        /// <param name="address">Ip address</param>
        /// <returns></returns>
        public bool CheckServerPort(IPAddress address)
        {
            bool ret = false;

            System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
            System.Net.NetworkInformation.PingOptions options = new System.Net.NetworkInformation.PingOptions();

            options.DontFragment = true;

            byte[] buffer = System.Text.Encoding.ASCII.GetBytes("ffffffff");

            int timeout = 800;
            // Sends one ICMP echo carrying eight ASCII bytes with DontFragment set, and waits at
            // most 800 ms. Any status other than Success gives false. An exception from Ping.Send
            // itself propagates to the caller, where Open's catch returns false.
            System.Net.NetworkInformation.PingReply reply = ping.Send(address, timeout, buffer, options);

            if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
            {
                ret = true;
            }
            else
            {
                ret = false;
            }
            return ret;
        }
    }
}
