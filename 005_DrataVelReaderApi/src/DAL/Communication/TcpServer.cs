/*
 * Accepts TCP connections from readers that dial in. Open binds and listens, and then StartListen
 * runs an accept loop on a pool thread. Each accepted socket is wrapped in a TcpClient marked
 * TcpServer and opened through Open(Socket). The wrapper is then given the remote address and port
 * and handed to OnClientConnected on another pool thread. Close clears keepListen and closes the
 * listening socket, which ends the loop.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;

using DrataVel.Reader.Api.Utils;
using DrataVel.Reader.Api.APDU;
using DrataVel.Reader.Api.Protocol.Gx;
using DrataVel.Reader.Api.Protocol.GxHub;

namespace DrataVel.Reader.Api.DAL.Communication
{
    /// <summary>
    /// TCPServer is a device to receive the client connection,when the device to make TcpServer connections, 
    /// Need to know the IP and port of the device
    /// </summary>
    internal class TcpServer
    {

        /// <summary>
        /// Backlog passed to Listen: how many pending connections may queue before Accept takes
        /// them.
        /// </summary>
        public static int LISTEN_COUNT = 100;
        private Socket listenSocket;

        /// <summary>
        /// Start listening
        /// </summary>
        public bool keepListen = false;
        public bool isIpV6 = false;

        /// <summary>
        ///  Listening port
        /// </summary>
        public int listenPort = 8160;

        /// <summary>
        /// Listening IP address
        /// </summary>
        public IPAddress listenIP = null;

        /// <summary>
        /// Device connection event
        /// </summary>
        public delegateClientConnected OnClientConnected = null;

        public TcpServer()
        {
        }
        public TcpServer(bool isIpV6)
            : this()
        {
            this.isIpV6 = isIpV6;
        }
        /// <summary>
        /// Trigger a device connection event
        /// </summary>
        /// <param name="client"></param>
        public void TriggerOnClientConnected(TcpClient client)
        {
            try
            {
                if (OnClientConnected != null)
                {
                    // The handler runs on a pool thread, so a slow handler does not hold up
                    // Accept. The catch here only covers queuing, not the handler's own errors.
                    ThreadPool.QueueUserWorkItem((o) =>
                    {
                        OnClientConnected(client);
                    });
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Open listening
        /// </summary>
        /// <param name="param">port</param>
        /// <returns>Whether to open success</returns>
        public bool Open(int param)
        {
            // A server instance listens on one socket at a time. A second Open fails until Close
            // sets listenSocket back to null.
            if (listenSocket != null)
            {
                return false;
            }

            // Set before the accept loop starts. When binding or listening fails, the catch resets
            // it through Close.
            keepListen = true;
            try
            {
                if (isIpV6)
                {
                    listenPort = param;
                    listenSocket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                    listenSocket.Bind(new IPEndPoint(IPAddress.IPv6Any, listenPort));
                }
                else
                {
                    this.listenPort = param;
                    this.listenIP = new IPAddress(new byte[] { 0, 0, 0, 0 });
                    listenSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    listenSocket.Bind(new IPEndPoint(listenIP, listenPort));

                }
                listenSocket.Listen(LISTEN_COUNT);
                StartListen();
                return true;
            }
            catch
            {
                Close();
            }
            return false;
        }


        /// <summary>
        /// Open listening
        /// </summary>
        /// <param name="ip">Local IP address</param>
        /// <param name="port">local port</param>
        /// <returns>Whether to open success</returns>
        public bool Open(string ip, int port)
        {
            if (listenSocket != null)
            {
                return false;
            }

            keepListen = true;
            try
            {
                this.listenPort = port;
                // This overload always creates an IPv4 socket, whatever isIpV6 says. An IPv6
                // address therefore makes Bind throw, and Open returns false.
                this.listenIP = IPAddress.Parse(ip);
                listenSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                listenSocket.Bind(new IPEndPoint(listenIP, listenPort));
                listenSocket.Listen(LISTEN_COUNT);
                StartListen();
                return true;
            }
            catch
            {
                Close();
            }
            return false;
        }

        /// <summary>
        /// Start listening
        /// </summary>
        public void StartListen()
        {
            ThreadPool.QueueUserWorkItem((o) =>
            {
                while (keepListen)
                {
                    try
                    {
                        // Accept blocks. After Close shuts listenSocket, Accept throws, the error
                        // is logged, and the loop ends because keepListen is false.
                        Socket sConn = listenSocket.Accept();
                        TcpClient client = new TcpClient();
                        client.type = eConnectType.TcpServer;
                        if (client.Open(sConn))
                        {
                            // Address and port are set after Open, so they are in place before the
                            // connected event fires. The client's receive and processing threads
                            // are already running by then.
                            IPEndPoint remote = (IPEndPoint)sConn.RemoteEndPoint;
                            client.ip = remote.Address;
                            client.port = remote.Port;
                            TriggerOnClientConnected(client);
                        }
                        else
                        {
                            // On failure both the raw socket and the wrapper are closed, so
                            // nothing keeps the connection open.
                            sConn.Close();
                            client.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Accept exception :" + ex.Message);
                    }
                }
            });
        }

        /// <summary>
        /// Close monitor
        /// </summary>
        public void Close()
        {
            try
            {
                keepListen = false;

                if (listenSocket != null)
                {
                    listenSocket.Close();
                    listenSocket = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Close monitor
        /// </summary>
        public void Dispose()
        {
            Close();
        }
    }
}
