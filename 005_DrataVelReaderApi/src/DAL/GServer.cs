using DrataVel.Reader.Api.Entity;
using System.Collections.Generic;
using DrataVel.Reader.Api.TcpReader;
using DrataVel.Reader.Api.Utils;
using DrataVel.Reader.Api.Protocol.Gx;
using System;
using DrataVel.Reader.Api.DAL.Communication;
#if ANDROID
using Java.Lang;
using Java.Net;
using Java.Text;
#else
#endif




namespace DrataVel.Reader.Api.DAL
{
    public class GServer
    {
        int MSG_TIME_OUT = 3000;

        private TcpServer ts;
        private bool isIpV6 = false;

        private string prefixFilter = "";
        private string prefixMac = "";
        private string prefixSerialNo = "";
        private string mInventoryLicense = "";
        private Dictionary<string, GClient> dicClient = new Dictionary<string, GClient>();

        public delegateGClientConnected OnGClientConnected = null;

        public bool IsListend { get { if (ts == null) { return false; } return ts.keepListen; } }


        public string PrefixFilter
        {
            get
            {
                return prefixFilter;
            }

            set
            {
                prefixFilter = value;
            }
        }

        public string PrefixMac
        {
            get
            {
                return prefixMac;
            }

            set
            {
                prefixMac = value;
            }
        }


        public string PrefixSerialNo
        {
            get
            {
                return prefixSerialNo;
            }

            set
            {
                prefixSerialNo = value;
            }
        }

        public bool IsIpV6 { get => isIpV6; set => isIpV6 = value; }
        public string MInventoryLicense { get => mInventoryLicense; set => mInventoryLicense = value; }

        public void TriggerOnGClientConnected(GClient gClient)
        {
            if (OnGClientConnected != null)
            {
                OnGClientConnected(gClient);
            }
        }

        public GServer()
        {

        }

        public GServer(bool isIpV6) : this()
        {
            this.isIpV6 = isIpV6;
        }


        /// <summary>
        /// 打开一个端口等待客户端接入
        /// </summary>
        /// <param name="param">端口号</param>
        /// <returns></returns>
        public bool Open(int param)
        {
            if (ts != null)
            {
                return false;
            }
            ts = new TcpServer(isIpV6);
            ts.OnClientConnected += ProcessConnect;
            if (!ts.Open(param))
            {
                Close();
                return false;
            }

            return true;
        }

        /// <summary>
        /// 打开一个端口等待客户端接入
        /// </summary>
        /// <param name="param">端口号</param>
        /// <param name="initParam">万能的字符串</param>
        /// <returns></returns>
        public bool Open(int param, string initParam)
        {
            if (!string.IsNullOrEmpty(initParam))
            {
                this.mInventoryLicense = initParam;
            }
            return Open(param);
        }

        /// <summary>
        /// 关闭端口
        /// </summary>
        public void Close()
        {
            if (ts != null)
            {
                ts.Close();
                ts = null;
            }
        }

        public bool Open(string ip, int port)
        {
            if (ts != null)
            {
                return false;
            }
            ts = new TcpServer(isIpV6);
            ts.OnClientConnected += ProcessConnect;
            if (!ts.Open(ip, port))
            {
                Close();
                return false;
            }

            return true;
        }

        /// <summary>
        /// 关掉特定的客户端，如没有则无动作
        /// </summary>
        /// <param name="readerName"></param>
        public void CloseClient(string readerName)
        {
            if (string.IsNullOrEmpty(readerName))
            {
                return;
            }
            string[] parts = readerName.Split(':');
            lock (dicClient)
            {
                string found = null;
                foreach (var item in dicClient)
                {
                    if (item.Value.Name == readerName)
                    {
                        found = item.Key;
                        break;
                    }
                }
                if (found == null && parts != null && parts.Length == 2 && dicClient.ContainsKey(parts[0]))
                {
                    found = parts[0];
                }
                if (found != null)
                {
                    dicClient[found].Close();
                    dicClient.Remove(found);
                }
            }



        }

        /// <summary>
        /// 关掉全部已连接客户端
        /// </summary>
        public void CloseAllClient()
        {
            lock (dicClient)
            {
                foreach (var item in dicClient)
                {
                    item.Value.Close();
                }
                dicClient.Clear();
            }
        }

        internal void ProcessConnect(TcpClient client)
        {

            if (client == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(prefixFilter))
            {
                if (!(client.ip.ToString() + ":" + client.port.ToString()).StartsWith(prefixFilter))
                {
                    client.Close();
                    return;
                }
            }
            GClient gClient = new GClient();

            eConnectionAttemptEventStatusType reportStatus;
            string key = client.ip.ToString() + ":" + client.port.ToString();
            if (gClient.Open(key, client, MSG_TIME_OUT, out reportStatus))
            {
                gClient.Name = key;
                /////添加特定许可
                if (!string.IsNullOrEmpty(mInventoryLicense))
                {
                    gClient.MInventoryLicense = mInventoryLicense;
                }

                string dicKey = client.ip.ToString();
                MsgAppGetReaderInfo cmd1 = new MsgAppGetReaderInfo();
                gClient.SendSynMsgRetry(cmd1, 1000, 3);
                if (cmd1.RtCode != 0)
                {
                    gClient.Close();
                    return;
                }
                if (!string.IsNullOrEmpty(cmd1.Imei))
                {
                    dicKey = cmd1.Imei;
                    gClient.SerialNo = cmd1.Imei; ;
                    if (!string.IsNullOrEmpty(prefixSerialNo))
                    {
                        if (!gClient.SerialNo.StartsWith(prefixSerialNo))
                        {
                            client.Close();
                            return;
                        }
                    }
                }

                TriggerOnGClientConnected(gClient);


                lock (dicClient)
                {
                    if (!dicClient.ContainsKey(dicKey))
                    {
                        dicClient.Add(dicKey, gClient);
                    }
                    else
                    {
                        dicClient[dicKey].Close();
                        dicClient[dicKey] = gClient;
                    }
                }
            }
            else
            {
                gClient.Close();
                client.Close();
            }
        }

    }
}
