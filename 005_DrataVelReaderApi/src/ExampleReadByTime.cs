/*
 * Runs one timed EPC inventory on a serial reader and collects the distinct EPCs seen. Main opens
 * the port, subscribes the tag and completion handlers, then calls InventoryEpcByTime. That method
 * stops any running inventory, starts a looping one, sleeps for the timeout and stops again.
 * Meanwhile OnEncapedTagEpcLog, raised by GClient, adds each new EPC to the static waitTag list,
 * which is the list InventoryEpcByTime returns.
 */
using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Protocol.Gx;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DrataVel.Reader.Api
{
    static class ExampleReadByTime
    {
        /// <summary>
        /// Lock object pulsed by OnEncapedTagEpcLog after each successful tag report.
        /// </summary>
        static object waitReadSingle = new object();
        /// <summary>
        /// Stays null until InventoryEpcByTime runs, so tag reports arriving before that are not
        /// collected. Each call replaces it with a fresh list.
        /// </summary>
        private static List<string> waitTag = null;
        static void Main()
        {
            GClient clientConn = new GClient();
            eConnectionAttemptEventStatusType attemptEventStatus;

            if (clientConn.OpenSerial(Example.ExampleSettings.Address("COM11:115200"), 3* 1000,out attemptEventStatus))
            {
                clientConn.OnEncapedTagEpcLog += new DrataVel.Reader.Api.DAL.delegateEncapedTagEpcLog(OnEncapedTagEpcLog);
                clientConn.OnEncapedTagEpcOver += new delegateEncapedTagEpcOver(OnEncapedTagEpcOver);

                Console.WriteLine("Enter any character to start reading the tag.");
                Console.ReadKey();

                Console.WriteLine("Reading....");
                // Antenna mask 3 with a 5000 ms window, so the method blocks about five seconds
                // before returning.
                List<string> epcs = InventoryEpcByTime(clientConn, 3, 5000);
                if (epcs != null)
                {
                    Console.WriteLine("盘存到的标签张数：" + epcs.Count.ToString());
                }
                Console.ReadKey();
            }
            else
            {
                Console.WriteLine("Connect failure.");
            }
            
            Console.ReadKey();
        }

        /// <summary>
        /// 按时间盘存
        /// inventory by time
        /// </summary>
        /// <param name="clientConn">client connect genernal class</param>
        /// <param name="antEnable">天线</param>
        /// <param name="timeout">超时时间</param>
        /// <returns>返回列表</returns>
        public static List<string> InventoryEpcByTime(GClient clientConn, uint antEnable, int timeout)
        {
            // Created before the start command so no report from this run is missed.
            waitTag = new List<string>();
            MsgBaseStop msgStop = new MsgBaseStop();
            // Ends any inventory still running. It is sent without waiting, so no RtCode is
            // checked.
            clientConn.SendUnsynMsg(msgStop);
            MsgBaseInventoryEpc msgSend = new MsgBaseInventoryEpc();
            msgSend.AntennaEnable = antEnable;
            // Mode 1 keeps the inventory looping until the stop sent after the sleep.
            msgSend.InventoryMode = (byte)1;
            msgSend.ReadTid = new ParamEpcReadTid();
            msgSend.ReadTid.Mode = (byte)0;
            msgSend.ReadTid.Len = (byte)6;

            clientConn.SendUnsynMsg(msgSend);

            //inventory instruct.timeout milisecond. wait until read completed.
            System.Threading.Thread.Sleep(timeout);

            msgStop = new MsgBaseStop();
            clientConn.SendUnsynMsg(msgStop);

            // The handler keeps this same list, so reports that arrive after the stop can still be
            // added to it.
            return waitTag;
        }

        #region Events
        //盘存标签时消息事件
        //Tag epc OnEncapedTagEpcLog/EncapedLogBaseEpcInfo class 
        public static void OnEncapedTagEpcLog(DrataVel.Reader.Api.DAL.EncapedLogBaseEpcInfo msg)
        {
            if (msg != null)
            {
                if (msg.logBaseEpcInfo.Result == 0)
                {
                    if (waitTag != null)
                    { 
                        // Each EPC is kept only once; a repeat read of the same tag is ignored.
                        if(! waitTag.Contains(msg.logBaseEpcInfo.Epc))
                        waitTag.Add(msg.logBaseEpcInfo.Epc); 
                    }
                    try
                    {
                        lock (waitReadSingle)
                        {
                            System.Threading.Monitor.Pulse(waitReadSingle);
                        }
                    }
                    catch { }
                }
            }
        }


        public static void OnEncapedTagEpcOver(EncapedLogBaseEpcOver msg)
        {
            if (msg != null)
            {
                Console.WriteLine("Epc log over.");
            }
        }

        #endregion
    }
}
