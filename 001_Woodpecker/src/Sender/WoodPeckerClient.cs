using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Woodpecker.Sender
{
    /// <summary>
    /// 消息队列服务客户端: holds one TCP connection to the message service. Every frame is one line
    /// of JSON with an "op":
    /// <list type="bullet">
    /// <item>HEARTBEAT (client): {user, guid, clientType}, every sessionKeepTime ms; the first one
    /// opens the session, which the service confirms with LOGINED.</item>
    /// <item>DATA (both ways): {seq, data, encrypted}; data is the JSON text of a package, or with
    /// encrypted true its AES-CBC form (key MD5 of the session key, IV first) in Base64.</item>
    /// </list>
    /// Status changes and received data are raised on the client's own threads.
    /// </summary>
    public class WoodPeckerClient : IDisposable
    {
        /// <summary>
        /// 客户端状态
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// 连接失败
            /// </summary>
            FAIL = -2,
            /// <summary>
            /// 连接断开
            /// </summary>
            DISCONNECTED = -1,
            /// <summary>
            /// 未连接
            /// </summary>
            IDLE = 0,
            /// <summary>
            /// 已连接到服务
            /// </summary>
            CONNECTED = 1,
            /// <summary>
            /// 服务已接受会话
            /// </summary>
            LOGINED = 2,
        }

        public delegate void StatusUpdate(int status, object data);
        public delegate void Receiver(string data);

        /// <summary>
        /// 状态变化 (the int is a Status)
        /// </summary>
        public event StatusUpdate StatusUpdateHandler;
        /// <summary>
        /// 收到服务端数据 (the package's JSON text)
        /// </summary>
        public event Receiver ReceiverHandler;

        private const int CONNECT_TIMEOUT = 5000;

        private readonly object m_lock = new object();
        private readonly List<KeyValuePair<string, int>> m_servers = new List<KeyValuePair<string, int>>();
        private string m_userName;
        private int m_sessionKeepTime = 1000;
        private int m_clientType;
        private string m_guid;
        private byte[] m_key;
        private object m_sender;
        private TcpClient m_tcp;
        private StreamWriter m_writer;
        private Timer m_heartBeat;

        public Status State { get; private set; } = Status.IDLE;

        /// <summary>
        /// Sets who the client is; any earlier connection is closed. The session key, when given,
        /// encrypts the data instead of the static key.
        /// </summary>
        public void Init(string userName, int sessionKeepTime, int clientType, string guid, byte[] sessionKey,
            object sender, byte[] staticKey)
        {
            Close();
            lock (m_lock)
            {
                m_userName = userName;
                m_sessionKeepTime = sessionKeepTime > 0 ? sessionKeepTime : 1000;
                m_clientType = clientType;
                m_guid = guid;
                m_key = sessionKey ?? staticKey;
                m_sender = sender;
                m_servers.Clear();
                State = Status.IDLE;
            }
        }

        /// <summary>
        /// 添加服务地址; BeginConnect tries them in the order added.
        /// </summary>
        public void AddServer(string url, int port)
        {
            lock (m_lock)
            {
                m_servers.Add(new KeyValuePair<string, int>(url, port));
            }
        }

        /// <summary>
        /// Connects to the first server that answers and starts receiving. True once connected
        /// (Status CONNECTED); false, with Status FAIL, when no server answers.
        /// </summary>
        public bool BeginConnect()
        {
            List<KeyValuePair<string, int>> servers;
            lock (m_lock)
            {
                servers = new List<KeyValuePair<string, int>>(m_servers);
            }
            string error = "没有可用的服务地址";
            foreach (KeyValuePair<string, int> server in servers)
            {
                TcpClient tcp = new TcpClient();
                try
                {
                    IAsyncResult connecting = tcp.BeginConnect(server.Key, server.Value, null, null);
                    if (!connecting.AsyncWaitHandle.WaitOne(CONNECT_TIMEOUT))
                    {
                        throw new TimeoutException("连接超时");
                    }
                    tcp.EndConnect(connecting);
                }
                catch (Exception e)
                {
                    tcp.Close();
                    error = string.Format("{0}:{1} {2}", server.Key, server.Value, e.Message);
                    continue;
                }
                StreamWriter writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                lock (m_lock)
                {
                    m_tcp = tcp;
                    m_writer = writer;
                }
                Thread receiver = new Thread(() => ReceiveLoop(tcp)) { IsBackground = true, Name = "WoodPeckerClient" };
                receiver.Start();
                SetStatus(Status.CONNECTED, server.Key + ":" + server.Value);
                return true;
            }
            SetStatus(Status.FAIL, error);
            return false;
        }

        /// <summary>
        /// Sends a heartbeat every sessionKeepTime ms, the first one after sessionKeepTime.
        /// </summary>
        public void StartHeartBeat()
        {
            lock (m_lock)
            {
                m_heartBeat?.Dispose();
                m_heartBeat = new Timer(o => SendHeartBeat(), null, m_sessionKeepTime, m_sessionKeepTime);
            }
        }

        /// <summary>
        /// 发送数据: the data (a string as it is, anything else as JSON) under the seq. True when it
        /// was written to the connection.
        /// </summary>
        public bool SendRemoteData(int seq, object data, bool encrypt)
        {
            string text = data as string ?? JsonConvert.SerializeObject(data);
            if (encrypt)
            {
                text = Encrypt(text);
            }
            return Write(new JObject { ["op"] = "DATA", ["seq"] = seq, ["data"] = text, ["encrypted"] = encrypt });
        }

        public void Dispose()
        {
            Close();
        }

        private void SendHeartBeat()
        {
            Write(new JObject { ["op"] = "HEARTBEAT", ["user"] = m_userName, ["guid"] = m_guid, ["clientType"] = m_clientType });
        }

        private bool Write(JObject frame)
        {
            TcpClient tcp;
            lock (m_lock)
            {
                if (m_writer == null)
                {
                    return false;
                }
                tcp = m_tcp;
                try
                {
                    m_writer.WriteLine(frame.ToString(Formatting.None));
                    return true;
                }
                catch (Exception e)
                {
                    LogHelper.LogError("## 发送失败", e);
                }
            }
            Lost(tcp, "发送失败");
            return false;
        }

        private void ReceiveLoop(TcpClient tcp)
        {
            string reason = "服务已断开连接";
            try
            {
                StreamReader reader = new StreamReader(tcp.GetStream(), Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0)
                    {
                        continue;
                    }
                    JObject frame = JObject.Parse(line);
                    switch ((string)frame["op"])
                    {
                        case "LOGINED":
                            SetStatus(Status.LOGINED, (string)frame["info"]);
                            break;
                        case "DATA":
                            string text = (string)frame["data"];
                            if ((bool?)frame["encrypted"] == true)
                            {
                                text = Decrypt(text);
                            }
                            ReceiverHandler?.Invoke(text);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                reason = e.Message;
            }
            Lost(tcp, reason);
        }

        /// <summary>
        /// The connection ended: unless it was closed on purpose, Status DISCONNECTED.
        /// </summary>
        private void Lost(TcpClient tcp, string reason)
        {
            lock (m_lock)
            {
                if (tcp == null || m_tcp != tcp)
                {
                    return;
                }
                CloseLocked();
            }
            SetStatus(Status.DISCONNECTED, reason);
        }

        private void Close()
        {
            lock (m_lock)
            {
                CloseLocked();
                State = Status.IDLE;
            }
        }

        private void CloseLocked()
        {
            m_heartBeat?.Dispose();
            m_heartBeat = null;
            m_writer = null;
            m_tcp?.Close();
            m_tcp = null;
        }

        private void SetStatus(Status status, object data)
        {
            State = status;
            StatusUpdateHandler?.Invoke((int)status, data);
        }

        private string Encrypt(string text)
        {
            using (Aes aes = CreateAes())
            {
                aes.GenerateIV();
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text);
                    byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    byte[] all = new byte[aes.IV.Length + cipher.Length];
                    Buffer.BlockCopy(aes.IV, 0, all, 0, aes.IV.Length);
                    Buffer.BlockCopy(cipher, 0, all, aes.IV.Length, cipher.Length);
                    return Convert.ToBase64String(all);
                }
            }
        }

        private string Decrypt(string text)
        {
            byte[] all = Convert.FromBase64String(text);
            using (Aes aes = CreateAes())
            {
                byte[] iv = new byte[16];
                Buffer.BlockCopy(all, 0, iv, 0, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(all, iv.Length, all.Length - iv.Length));
                }
            }
        }

        private Aes CreateAes()
        {
            if (m_key == null || m_key.Length == 0)
            {
                throw new InvalidOperationException("没有会话密钥");
            }
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            using (MD5 md5 = MD5.Create())
            {
                aes.Key = md5.ComputeHash(m_key);
            }
            return aes;
        }
    }
}
