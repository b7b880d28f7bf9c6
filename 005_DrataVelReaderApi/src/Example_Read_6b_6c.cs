using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Protocol.Gx;
using System;

namespace DrataVel.Reader.Api
{
    /// <summary>
    /// Starts a hybrid inventory and prints 6c EPC reads and 6b reads through separate events until
    /// a key is pressed.
    /// </summary>
    static class Example_Read_6b_6c
    {
        static void Main()
        {
            //GClient 类是API最为关键的主类，主要负责全局设置、连接管理、指令发送、日志监视等
            //GClient class is the most critical master class in API. It is mainly responsible for global Settings,
            //connection management, command transmission, log monitor, etc
            GClient clientConn = new GClient();
                              
            eConnectionAttemptEventStatusType attemptEventStatus;
            if (clientConn.OpenSerial(Example.ExampleSettings.Address("COM6:115200"), 3* 1000,out attemptEventStatus))
            {
                //监听盘存标签的命令响应事件
                //Monitor the command response event of inventory tags
                clientConn.OnEncapedTagEpcLog += new DrataVel.Reader.Api.DAL.delegateEncapedTagEpcLog(OnEncapedTagEpcLog);                
                 // No over handler is attached here, so the end of a round is not printed.
                 clientConn.OnEncapedTag6bLog += new delegateEncapedTag6bLog(OnEncapedTag6bLog);

                //停止指令类声明，调用此类可构造完整的停止指令
                //Stop command statement class, call this class can construct a complete stop command                
                MsgBaseStop msgStop =new MsgBaseStop();

                //阻塞发送停止指令，msgStop.RtCode为停止指令执行情况
                //Block sent stop command, msgStop.RtCode stop command execution
                clientConn.SendSynMsg(msgStop);
                //判断停止指令发送情况，0为发送成功
                //Judge the stop command send, 0 for the sent successfully
                if (msgStop.RtCode == 0)
                {
                    Console.WriteLine("Stop successful.");
                }
                else
                {
                    Console.WriteLine("Stop error.");
                }
               

                // Only AntennaEnable and Inventory6b are set before the send.
                MsgBaseInventoryHybridOld msgSend = new MsgBaseInventoryHybridOld();
                msgSend.AntennaEnable = (uint)1;//uint
               
               msgSend.Inventory6b = (byte)1;   
                // RtCode only reports whether the start was accepted; reads then arrive through
                // the two handlers.
                clientConn.SendSynMsg(msgSend);
                if (msgSend.RtCode == 0)
                {

                    Console.WriteLine("Inventory 6b & 6c epc successful.");
                }
                else
                {


                    // Any non-zero RtCode prints this one message; RtMsg is not shown.
                    Console.WriteLine("Inventory epc error.");
                }

                Console.WriteLine("Reading....");               
                Console.WriteLine("按任意键停止循环读卡(Enter any character to stop).");
                Console.ReadKey();
                // The same stop object is reused, so its RtCode now holds the second result.
                clientConn.SendSynMsg(msgStop);
                if (msgStop.RtCode == 0)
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
        //盘存标签时消息事件
        //Tag epc OnEncapedTagEpcLog/EncapedLogBaseEpcInfo class
        public static void OnEncapedTagEpcLog(DrataVel.Reader.Api.DAL.EncapedLogBaseEpcInfo msg)
        {
            if (msg != null)
            {
                if (msg.logBaseEpcInfo.Result == 0)
                {
                    // The "6c" text separates these lines from the 6b ones.
                    Console.WriteLine(msg.reader+"6c:ant["+ msg.logBaseEpcInfo.AntId.ToString() + "]" + msg.logBaseEpcInfo.Epc + "|" + msg.logBaseEpcInfo.Tid);
                }
            }
        }


        public static void OnEncapedTag6bLog(DrataVel.Reader.Api.DAL.EncapedLogBase6bInfo msg)
        {
            if (msg != null)
            {
                // Guard clause: a read with a non-zero Result is not printed, the same filter the
                // EPC handler uses.
                if (msg.logBase6bInfo.Result != 0)
                {
                    return;
                }
                // Only the Tid is printed for 6b reads.
                Console.WriteLine(msg.reader+"6b:ant["+ msg.logBase6bInfo.AntId.ToString()+ "]" + msg.logBase6bInfo.Tid + "|");
            }
        }

        #endregion
    }
}
