using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Protocol.Gx;
using System;

namespace DrataVel.Reader.Api
{
    /// <summary>
    /// Console example that connects over serial, stops any running inventory, starts a continuous
    /// EPC inventory and prints tags through events until a key is pressed, then stops again.
    /// </summary>
    static class Example1
    {
        static void Main()
        {
            //GClient 类是API最为关键的主类，主要负责全局设置、连接管理、指令发送、日志监视等
            //GClient class is the most critical master class in API. It is mainly responsible for global Settings,
            //connection management, command transmission, log monitor, etc
            GClient clientConn = new GClient();
            eConnectionAttemptEventStatusType attemptEventStatus;

            // Everything below needs the open connection. On failure only "Connect failure." is
            // printed and the final ReadKey still runs. The handlers are attached before any
            // command is sent, so reports raised right after the inventory starts already have a
            // receiver.
            if (clientConn.OpenSerial(Example.ExampleSettings.Address("COM18:115200"), 3 * 1000, out attemptEventStatus ))
            {
                //监听盘存标签的命令响应事件
                //Monitor the command response event of inventory tags
                clientConn.OnEncapedTagEpcLog += new DrataVel.Reader.Api.DAL.delegateEncapedTagEpcLog(OnEncapedTagEpcLog);
                //监听命令响应完成事件
                //Monitor command response completion event
                clientConn.OnEncapedTagEpcOver += new delegateEncapedTagEpcOver(OnEncapedTagEpcOver);

                // A stop goes out first so the reader is idle before the new inventory parameters
                // arrive.
                MsgBaseStop msgSend = new MsgBaseStop();
                //停止指令一般不需要设置附加的参数，只包含了基本的MsgSend基础类
                //The stop command does not generally need to set additional parameters that contains only the basic MsgSend base class
                clientConn.SendSynMsg(msgSend);
                // A failed stop is only printed; the example still goes on to start the inventory.
                if (msgSend.RtCode == 0)
                {
                    Console.WriteLine("Stop successful.");
                }
                else
                {
                    Console.WriteLine("Stop error.");
                }
                MsgBaseInventoryEpc msgSend1 = new MsgBaseInventoryEpc();
                //MsgBaseInventoryEpc是Epc盘存指令的编码对象包括自身参数及基础参数（发送时不需要设置）
                //MsgBaseInventoryEpc is the Epc inventory to encode the object instruction includes the parameters and the basic parameters (when you send you do not need to set)
                msgSend1.AntennaEnable = (uint)15;
                // Mode 1 keeps reading until stopped, which is why a second stop is sent after the
                // key press.
                msgSend1.InventoryMode = 1;
                // RtCode only reports whether the start was accepted; tags arrive later through
                // OnEncapedTagEpcLog.
                clientConn.SendSynMsg(msgSend1);
                if (msgSend1.RtCode == 0)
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
                // The same stop object is sent again, so its RtCode now holds the second result.
                clientConn.SendSynMsg(msgSend);
                if (msgSend.RtCode == 0)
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
            // Null messages and tags with a non-zero Result are skipped; each good read prints
            // reader, antenna, EPC and TID.
            if (msg != null)
            {
                if (msg.logBaseEpcInfo.Result == 0)
                {
                    Console.WriteLine(msg.reader + ":ant[" + msg.logBaseEpcInfo.AntId.ToString() + "]" + msg.logBaseEpcInfo.Epc + "|" + msg.logBaseEpcInfo.Tid);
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
            // Same filter as above, but the line ends after the EPC, without a TID.
            if (msg != null)
            {
                if (msg.logBaseEpcInfo.Result == 0)
                {
                    Console.WriteLine(msg.reader+":ant["+ msg.logBaseEpcInfo.AntId.ToString() + "]" + msg.logBaseEpcInfo.Epc + "|");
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
            // Raised when a round of tag reports ends; here it only logs.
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
