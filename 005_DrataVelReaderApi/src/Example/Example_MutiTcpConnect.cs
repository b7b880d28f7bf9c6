/*
 * Opens a TCP connection to each listed reader address and keeps the clients in a dictionary keyed
 * by address. A running count tracks how many readers are online. Each reader that connects is
 * asked for its info with a synchronous message, and only after that are the tag-report and
 * disconnect handlers attached. The disconnect handler lowers the count and closes and removes
 * that client. Console.ReadKey keeps the process alive so these events can still fire.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Protocol.Gx;

namespace DrataVel.Reader.Api.Example
{
    public class Example_MutiTcpConnect
    {
        /// <summary>
        /// Null or empty entries in this list are skipped by the loop in Main.
        /// </summary>
        static List<string> lsDevices = new List<string>() { ExampleSettings.Address("192.168.1.168:8160"), ExampleSettings.Address("192.168.1.169:8160"), ExampleSettings.Address("192.168.1.170:8160"), ExampleSettings.Address("192.168.1.171:8160") }; 
        static Dictionary<string, GClient> dicClient = new Dictionary<string, GClient>();
        static int totalcount = 0;
        static void Main()
        {
            foreach (string readerip in lsDevices)
            {
                if (!string.IsNullOrEmpty(readerip))
                {
                    GClient client = new GClient();
                    eConnectionAttemptEventStatusType result;
                    if (client.OpenTcp(readerip, 3000, out result))
                    {
                        // A repeated address closes the existing client and puts the new one in
                        // its place. The count still rises, so a repeated address is counted
                        // twice.
                        if (!dicClient.ContainsKey(readerip))
                        {
                            dicClient.Add(readerip, client);
                        }
                        else
                        { 
                            dicClient[readerip].Close();
                            dicClient[readerip] = client;
                        }
                        totalcount++;
                        Console.WriteLine("新的连接建立成功：[" + readerip + "],总在线数量[" + totalcount.ToString() + "]");
                        MsgAppGetReaderInfo msg = new MsgAppGetReaderInfo();
                        client.SendSynMsg(msg);
                        // An RtCode of 0 means the reply came back and Imei holds the reader's
                        // serial number. Any other value is only reported on the console, and the
                        // client is kept.
                        if (msg.RtCode == 0)
                            Console.WriteLine("新的连接通信成功，序列号：[" + msg.Imei + "]");
                        else
                            Console.WriteLine("连接通信失败，请观察是否有掉线事件触发：[" + readerip + "]");

                        client.OnEncapedTagEpcLog += new delegateEncapedTagEpcLog(OnEncapedTagEpcLog);
                        client.OnEncapedTagEpcOver += new delegateEncapedTagEpcOver(OnEncapedTagEpcOver);
                        // The handler indexes dicClient by the name it receives, so it works only
                        // when that name equals the address used as the key. An unknown name
                        // throws KeyNotFoundException.
                        client.OnTcpDisconnected += new delegateTcpDisconnected(delegate(string name)
                        {
                            totalcount--;
                            Console.WriteLine("发现设备断开连接：[" + name + "],总在线数量[" + totalcount.ToString() + "]");
                            dicClient[name].Close();
                            dicClient.Remove(name);
                        });


                    }
                    else
                    {
                        Console.WriteLine("无法建立该连接：[" + readerip + "],总在线数量[" + totalcount.ToString() + "]");
                    }
                }
            }
            Console.ReadKey();
        }

        /// <summary>
        /// 标签上报 从订阅的reader中获取EPC
        /// </summary>
        /// <param name="msg"></param>
        public static void OnEncapedTagEpcLog(EncapedLogBaseEpcInfo msg)
        {
            if (msg != null)
            {
                // Only reports with Result 0 are printed, as the antenna id, then the EPC and the
                // TID separated by '|'.
                if (msg.logBaseEpcInfo.Result == 0)
                {
                    Console.WriteLine(msg.reader + ":ant[" + msg.logBaseEpcInfo.AntId.ToString() + "]" + msg.logBaseEpcInfo.Epc + "|" + msg.logBaseEpcInfo.Tid);
                }
            }
        }

        /// <summary>
        /// 标签上报结束 
        /// </summary>
        /// <param name="msg"></param>
        public static void OnEncapedTagEpcOver(EncapedLogBaseEpcOver msg)
        {
            if (msg != null)
            {
                Console.WriteLine("Epc log over.");
            }
        }
    }
}
