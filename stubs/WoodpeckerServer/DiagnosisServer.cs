// Stand-in for the remote-diagnosis service, on 127.0.0.1. It answers POST woodpecker/login with a login
// certificate (uid, passcode, encryptKey and its own message address), holds the client's TCP connection, sends
// the commands it is given and keeps the replies. Frames are lines of JSON: the client's HEARTBEAT opens the
// session (answered with LOGINED), DATA carries a package both ways (AES with the certificate's key when
// "encrypted" is true).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WoodpeckerServer
{
    public class DiagnosisServer : IDisposable
    {
        private readonly HttpListener http = new HttpListener();
        private readonly TcpListener tcp;
        private readonly object sendLock = new object();
        private readonly BlockingCollection<JObject> replies = new BlockingCollection<JObject>();
        private StreamWriter client;
        private TcpClient clientSocket;
        private int seq;

        public int MessagePort { get; }
        public string Uid { get; set; } = new Random().Next(100000000, 999999999).ToString();
        public string Passcode { get; set; } = new Random().Next(100000, 999999).ToString();
        public string EncryptKey { get; set; } = Guid.NewGuid().ToString("N").Substring(0, 16);
        /// <summary>While true, the login is answered with 403.</summary>
        public bool RefuseLogin { get; set; }
        /// <summary>The login requests received (JSON).</summary>
        public List<string> Logins { get; } = new List<string>();
        /// <summary>How many client sessions were opened (a session opens with the client's first heartbeat).</summary>
        public int Sessions => sessions;
        private int sessions;
        public Action<string> Log { get; set; } = Console.WriteLine;

        /// <param name="loginPrefix">e.g. "http://127.0.0.1:18110/"</param>
        /// <param name="messagePort">the TCP port of the message service on 127.0.0.1</param>
        public DiagnosisServer(string loginPrefix, int messagePort)
        {
            MessagePort = messagePort;
            http.Prefixes.Add(loginPrefix);
            tcp = new TcpListener(IPAddress.Loopback, messagePort);
        }

        /// <summary>The certificate the login answers with (also what a login notice carries).</summary>
        public string LoginAnswer()
        {
            return new JObject { ["uid"] = Uid, ["passcode"] = Passcode, ["encryptKey"] = EncryptKey, ["url"] = "127.0.0.1", ["port"] = MessagePort }
                .ToString(Formatting.None);
        }

        public void Start()
        {
            http.Start();
            tcp.Start();
            new Thread(ServeLogin) { IsBackground = true }.Start();
            new Thread(ServeMessages) { IsBackground = true }.Start();
        }

        /// <summary>Sends a command package to the client; returns its seq, or -1 when no client is connected.</summary>
        public int Send(string commandType, Dictionary<string, string> commandInfos = null)
        {
            int n = Interlocked.Increment(ref seq);
            var package = new JObject { ["seq"] = n, ["commandType"] = commandType };
            if (commandInfos != null)
            {
                package["commandInfos"] = JObject.FromObject(commandInfos);
            }
            var frame = new JObject { ["op"] = "DATA", ["seq"] = n, ["data"] = package.ToString(Formatting.None), ["encrypted"] = false };
            return Write(frame) ? n : -1;
        }

        /// <summary>The next reply package of the client, or null after the timeout.</summary>
        public JObject NextReply(int timeoutMs)
        {
            return replies.TryTake(out var reply, timeoutMs) ? reply : null;
        }

        /// <summary>Closes the client's connection.</summary>
        public void DropClient()
        {
            lock (sendLock)
            {
                clientSocket?.Close();
                clientSocket = null;
                client = null;
            }
        }

        public void Dispose()
        {
            try { http.Close(); } catch (Exception) { }
            tcp.Stop();
            DropClient();
        }

        private bool Write(JObject frame)
        {
            lock (sendLock)
            {
                if (client == null)
                {
                    return false;
                }
                try
                {
                    client.WriteLine(frame.ToString(Formatting.None));
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        private void ServeLogin()
        {
            while (http.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = http.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                int status = 200;
                string answer;
                if (context.Request.HttpMethod != "POST" || !context.Request.Url.AbsolutePath.EndsWith("/woodpecker/login"))
                {
                    status = 404;
                    answer = "{\"message\":\"not found\"}";
                }
                else if (RefuseLogin)
                {
                    status = 403;
                    answer = "{\"message\":\"refused\"}";
                    Log("login refused: " + body);
                }
                else
                {
                    lock (Logins)
                    {
                        Logins.Add(body);
                    }
                    answer = LoginAnswer();
                    Log("login " + context.Request.Url.Query + ": " + body);
                    Log("login answer: " + answer);
                }
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private void ServeMessages()
        {
            while (true)
            {
                TcpClient socket;
                try
                {
                    socket = tcp.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (sendLock)
                {
                    clientSocket?.Close();
                    clientSocket = socket;
                    client = new StreamWriter(socket.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                }
                Log("client connected");
                new Thread(() => Receive(socket)) { IsBackground = true }.Start();
            }
        }

        private void Receive(TcpClient socket)
        {
            bool opened = false;
            try
            {
                var reader = new StreamReader(socket.GetStream(), Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var frame = JObject.Parse(line);
                    switch ((string)frame["op"])
                    {
                        case "HEARTBEAT" when !opened:
                            opened = true;
                            Log(string.Format("session of {0} (device {1}, client type {2})", frame["user"], frame["guid"], frame["clientType"]));
                            Write(new JObject { ["op"] = "LOGINED", ["info"] = Uid });
                            Interlocked.Increment(ref sessions);
                            break;
                        case "DATA":
                            string data = (string)frame["data"];
                            if ((bool?)frame["encrypted"] == true)
                            {
                                data = Decrypt(data);
                            }
                            Log(string.Format("reply seq {0}: {1}", frame["seq"], data));
                            replies.Add(JObject.Parse(data));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log("connection: " + ex.Message);
            }
            Log("client disconnected");
        }

        private string Decrypt(string text)
        {
            byte[] all = Convert.FromBase64String(text);
            using (var aes = Aes.Create())
            using (var md5 = MD5.Create())
            {
                aes.Key = md5.ComputeHash(Encoding.ASCII.GetBytes(EncryptKey));
                byte[] iv = new byte[16];
                Buffer.BlockCopy(all, 0, iv, 0, 16);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(all, 16, all.Length - 16));
                }
            }
        }
    }
}
