using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Protocol.Gx;
using DrataVel.Reader.Api.Utils;
using System;
using System.Security.Cryptography;
using System.Text;

namespace DrataVel.Reader.Api
{
    /// <summary>
    /// Starts a continuous EPC inventory with a random DesEcb byte and prints each EPC both as
    /// received and after DES ECB decoding.
    /// </summary>
    static class Example_Read_Encry_HT
    {
        static void Main()
        {
            //GClient 类是API最为关键的主类，主要负责全局设置、连接管理、指令发送、日志监视等
            //GClient class is the most critical master class in API. It is mainly responsible for global Settings,
            //connection management, command transmission, log monitor, etc
            GClient clientConn = new GClient();
                              
            eConnectionAttemptEventStatusType attemptEventStatus;
            if (clientConn.OpenSerial(Example.ExampleSettings.Address("COM16:115200"), 3* 1000,out attemptEventStatus))
            {
                //监听盘存标签的命令响应事件
                //Monitor the command response event of inventory tags
                clientConn.OnEncapedTagEpcLog += new DrataVel.Reader.Api.DAL.delegateEncapedTagEpcLog(OnEncapedTagEpcLog);
                //监听命令响应完成事件
                //Monitor command response completion event
                clientConn.OnEncapedTagEpcOver += new delegateEncapedTagEpcOver(OnEncapedTagEpcOver);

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

                Console.WriteLine("Enter any character to start reading the tag.");
                Console.ReadKey();
                //MsgBaseInventoryEpc为Epc盘存指令的编码对象包括自身参数及基础参数（发送时不需要设置） 
                MsgBaseInventoryEpc msgSend = new MsgBaseInventoryEpc();
                //设置盘存的天线组
                //set inventory antennes
                msgSend.AntennaEnable = (uint)1;//uint
                //盘存模式，0单次，1lunxun
                //inventory mode for 0 standlone，1 loop
                msgSend.InventoryMode =  (byte)1;
                //盘存模式及读tid，发送时不需要设置        
                //inventory mode And read TID ,copy without setting while sending                           
                msgSend.ReadTid = new ParamEpcReadTid();//0为不读取功能TID，1为只读ARM区TID，如果读就是6个字节，2为全部读取，一般为variant（可变的）加修改之后的长度也会变化
                msgSend.ReadTid.Mode = (byte)0;//0 don't read function tid,1 read arm tid only,if you  read,it will be 6 bytes,2 read all,for general variant,after modified the length will also changes
                msgSend.ReadTid.Len =(byte)6;// uint 为读取的字节长度，可设置为4或6(仅在设置为1的情况下)
                                             //uint byte numbers you wanna read，support 4 and 6 (only for mode 1)
                byte[] desKey = new byte[1];
                // The random source is disposed as soon as the byte is drawn.
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                {
                    // Redraws until the byte lies in 1 to 254, so 0 and 255 are never used. Each
                    // of the 254 allowed values stays equally likely, and about 256 / 254 ≈ 1.01
                    // draws are needed on average.
                    do
                    {
                        rng.GetBytes(desKey);
                    } while (desKey[0] < 1 || desKey[0] > 254);
                }
                // The same byte goes to the message and to the client's DesDcbLastKey. Both are
                // set before the send, so the client holds it from the moment the inventory
                // starts.
                msgSend.DesEcb = desKey[0];
                clientConn.DesDcbLastKey = msgSend.DesEcb;
                //阻塞地发送当前指令，msgSend.RtCode为盘存指令执行情况
                //Blocking Send the current command，msgSend.RtCode instruction inventory Execution
                clientConn.SendSynMsg(msgSend);
                // RtCode only reports whether the start was accepted; tags then arrive through
                // OnEncapedTagEpcLog.
                if (msgSend.RtCode == 0)
                {
                    Console.WriteLine("Inventory epc successful.");
                }
                else
                {
                    Console.WriteLine("Inventory epc error.");
                }

                Console.WriteLine("Reading....");
                Console.WriteLine("Enter any character to stop.");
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
                    // The EPC as received is printed first, whether or not decoding below
                    // succeeds.
                    Console.WriteLine("EPC 原文:" + msg.logBaseEpcInfo.Epc);
                    // BEpc is decoded with the library's default key. When the result is null,
                    // only the line above appears.
                    var result = DESUtils.DesDecodeECB(DESUtils.DES_ECB_DEFAULT_KEY, null, msg.logBaseEpcInfo.BEpc);
                    if (result != null)
                    {
                        Console.WriteLine("EPC 明文:" + Util.BytesToHexString(result));
                    }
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
