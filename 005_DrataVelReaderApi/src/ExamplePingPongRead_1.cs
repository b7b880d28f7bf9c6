using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Protocol.Gx;
using System;
using System.Collections.Generic;
using System.Threading;

namespace DrataVel.Reader.Api
{
    /// <summary>
    /// Each antenna value reads continuously for about two seconds and is then stopped; the loop
    /// waits for the over event before switching.
    /// </summary>
    static class ExamplePingPongRead_1
    {
        static object waitRead = new object();
        static bool readOver = false;
        static void Main()
        {
            GClient clientConn = new GClient();
            eConnectionAttemptEventStatusType attemptEventStatus;

            if (clientConn.OpenSerial(Example.ExampleSettings.Address("COM14:115200"), 3* 1000,out attemptEventStatus))
            {               
                clientConn.OnEncapedTagEpcLog += new DrataVel.Reader.Api.DAL.delegateEncapedTagEpcLog(OnEncapedTagEpcLog);
                clientConn.OnEncapedTagEpcOver += new delegateEncapedTagEpcOver(OnEncapedTagEpcOver);

                Console.WriteLine("ping-pong Reading....");
                //双通道轮询（Ant1+Ant4）
                //Double channel polling (ant1 + ant4)
                List<uint> antList = new List<uint>() { 3 , 12};
                MsgBaseInventoryEpc msgSend1 = new MsgBaseInventoryEpc();
                // Mode 1 reads until stopped, so the loop sends the stop itself after the sleep.
                msgSend1.InventoryMode = 1;

                //double 通道轮询读的次数
                //Double channel polling read times
                int numCount = 20;
                // 20 passes with a 2000 ms sleep each take at least 40 seconds.
                for (int i = 0; i < numCount; i++)
                {
                    //轮询数组index
                    //Polling Array Index
                    var antIndex = i % 2;

                    //反复读设置天线，共20次 Reading Settings antenna  repeatedly，20 times
                    //改变开始 Ant changed start
                    msgSend1.AntennaEnable = antList[antIndex];
                    // This is not the blocking send; the Sleep that follows sets how long this
                    // antenna value reads.
                    clientConn.SendUnsynMsg(msgSend1);

                    //指定时间盘点 Specifies the time count
                    Thread.Sleep(2000);

                    //每次盘存时间2秒，到时间自动停止，再切换天线发送盘存
                    //Each 2 seconds, automatically stop when the deadline, switch antenna send the next time
                    MsgBaseStop msgSend2 = new MsgBaseStop();
                    // The flag is cleared before the stop goes out. Clearing it after sending
                    // could erase an over event the handler had already recorded, and the wait
                    // below would then never return.
                    lock (waitRead)
                    {
                        readOver = false;
                    }
                    // The wait below relies on an over event following this stop.
                    clientConn.SendUnsynMsg(msgSend2);

                    //当前的ant改变结束 Current Ant changed Stop.
                    Console.WriteLine("Ant changed. Ant group Index[" + antIndex.ToString() + "]");

                    //等待读完一个通道参数相应后继续
                    //Wait until the reading channel parameter response completed and continue
                    lock (waitRead)
                    {
                        // There is no reset after waking; the clear before the next stop does
                        // that.
                        while (!readOver)
                        {
                            System.Threading.Monitor.Wait(waitRead);
                        }
                    }
                }
               
            }           
            else
            {
                Console.WriteLine("Connect failure.");               
            }          
            Console.ReadKey();
        }

       #region Events
       #region 继续时间参走 Continue time By Event

        //盘存标签时消息事件
        //Tag epc OnEncapedTagEpcLog/EncapedLogBaseEpcInfo class
        public static void OnEncapedTagEpcLog(DrataVel.Reader.Api.DAL.EncapedLogBaseEpcInfo msg)
        {
            if (msg != null)
            {
                if (msg.logBaseEpcInfo.Result == 0)
                {
                    Console.WriteLine(msg.reader+":ant["+ msg.logBaseEpcInfo.AntId.ToString() + "]" + msg.logBaseEpcInfo.Epc + "|" + msg.logBaseEpcInfo.Tid);
                }
            }
        }

        //监听读标签结束事件
        //Monitor the end of the tag event
        public static void OnEncapedTagEpcOver(EncapedLogBaseEpcOver msg)
        {
            if (msg != null)
            {
                Console.WriteLine("Epc log over.");
                //读取标签完成，可以马上进行下一次开始盘存的操作或其他操作，也可以进行相关控制
                //the current time reading labels are completed,you can immediately proceed with
                //the next operation of starts to take stock of or other operations
                lock (waitRead)
                {
                    // Uses the same lock as the waits in Main, so setting the flag and pulsing
                    // happen together from their point of view.
                    readOver = true;
                    System.Threading.Monitor.Pulse(waitRead);
                }
            }
        }
        #endregion
        #endregion
    }
}
