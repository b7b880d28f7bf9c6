using System;
using System.Collections.Generic;
using System.Linq;
using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Protocol.Gx;

namespace DrataVel.Reader.Api
{
    /// <summary>
    /// Runs a continuous inventory with one read access attached and prints results through the
    /// inventory-and-access event until a key is pressed.
    /// </summary>
    static class ExampleZensaVio
    {
        static void Main()
        {
            //GClient 类是API最为关键的主类，主要负责全局设置、连接管理、指令发送、日志监视等
            //GClient class is the most critical master class in API. It is mainly responsible for global Settings,
            //connection management, command transmission, log monitor, etc
            GClient clientConn = new GClient();
            eConnectionAttemptEventStatusType attemptEventStatus;

            if (clientConn.OpenSerial(Example.ExampleSettings.Address("COM3:115200"), 3* 1000,out attemptEventStatus))
            {
                //监听盘存标签的命令响应事件
                //Monitor the command response event of inventory tags
                clientConn.OnEncapedTagEpcLog += new DrataVel.Reader.Api.DAL.delegateEncapedTagEpcLog(OnEncapedTagEpcLog);
                //监听命令响应完成事件
                //Monitor command response completion event
                clientConn.OnEncapedTagEpcOver += new delegateEncapedTagEpcOver(OnEncapedTagEpcOver);
                //监听盘存并访问标签的命令响应事件
                //Monitor the command response event of inventory tags
                clientConn.OnEncapedTagEpcInventoryAndAccessLog += new delegateEncapedTagEpcInventoryAndAccessLog(OnEncapedTagEpcInventoryAndAccessLog);

                // All parameters, including the access list, are filled in before this message is
                // sent after the stop below.
                MsgBaseInventoryAndAccess msgSend = new MsgBaseInventoryAndAccess();
                msgSend.AntennaEnable = (uint)1;
                // Mode 1 reads until the second stop after the key press.
                msgSend.InventoryMode = 1;
                // AccessList must exist before Add; here it holds a single read action.
                msgSend.AccessList = new List<ParamEpcAccess>();
                ParamEpcAccess accessRead = new ParamEpcAccess();
                accessRead.Type = 0;
                accessRead.Interval = 0;
                ParamEpcAccessRead read = new ParamEpcAccessRead();
                read.Area = (byte)1;
                read.Index = (byte)1;//从1开始 Start from 1
                read.ReadLen = (byte)1;
                accessRead.Action = read;
                msgSend.AccessList.Add(accessRead);
                // The stop object is built once and sent both before the inventory and after the
                // key press.
                MsgBaseStop msgSend1 = new MsgBaseStop();
                clientConn.SendSynMsg(msgSend1);
                // A failed stop is only printed; the inventory is still sent.
                if (msgSend1.RtCode == 0)
                {
                    Console.WriteLine("Stop successful.");
                }
                else
                {
                    Console.WriteLine("Stop error.");
                }

                // RtCode only tells whether the start was accepted; results then arrive through
                // the handlers.
                clientConn.SendSynMsg(msgSend);
                if (msgSend.RtCode == 0)
                {
                    Console.WriteLine("Inventory epc successful.");
                }
                else
                {
                    Console.WriteLine("Inventory epc error.");
                }

                Console.WriteLine("Reading....");               
                Console.WriteLine("按任意键停止循环读卡(Enter any character to stop).");
                Console.ReadKey();
                // Resending overwrites msgSend1.RtCode with the second result.
                clientConn.SendSynMsg(msgSend1);
                if (msgSend1.RtCode == 0)
                {
                    Console.WriteLine("Stop successful.");
                }
                else
                {
                    Console.WriteLine("Stop error.");
                }
            }           
            else
            {
                Console.WriteLine("Connect failure.");               
            }
            Console.ReadKey();
        }


        #region Events
        /// <summary>
        /// 盘存标签时消息事件
        /// Tag epc OnEncapedTagEpcLog/EncapedLogBaseEpcInfo class
        /// </summary>
        /// <param name="msg">盘存标签encapsulated class</param>
        public static void OnEncapedTagEpcLog(DrataVel.Reader.Api.DAL.EncapedLogBaseEpcInfo msg)
        {
            if (msg != null)
            {
                if (msg.logBaseEpcInfo.Result == 0)
                {
                }
            }
        }

        /// <summary>
        /// 盘存标签时消息事件
        /// Tag epc log event
        /// </summary>
        /// <param name="msg"></param>
        public static void OnEncapedTagEpcInventoryAndAccessLog(DrataVel.Reader.Api.DAL.EncapedLogBaseEpcInventoryAndAccessInfo msg)
        {
            // Null messages and non-zero Result values are skipped. The line ends after the EPC,
            // without a TID.
            if (msg != null)
            {
                if (msg.logBaseEpcInfo.Result == 0)
                {
                    Console.WriteLine(msg.reader + ":ant[" + msg.logBaseEpcInfo.AntId.ToString() + "]" + msg.logBaseEpcInfo.Epc + "|");
                }
            }
        }

        /// <summary>
        /// 盘存标签完成消息事件
        /// Epc over event.
        /// </summary>
        /// <param name="msg"></param>
        public static void OnEncapedTagEpcOver(EncapedLogBaseEpcOver msg)
        {
            // Only logs the end of a round.
            if (msg != null)
            {
                //读取标签完成，可以马上进行下一次开始盘存的操作或其他操作，也可以进行相关控制
                //the current time reading labels are completed,you can immediately proceed with
                //the next operation of starts to take stock of or other operations
                Console.WriteLine("Epc log over.");
            }
        }

        #endregion

    }
}
