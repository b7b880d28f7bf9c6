using System;
using System.Linq;
using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Protocol.Gx;
using System.Text.RegularExpressions;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api
{
    /// <summary>
    /// Encrypts a hex value with DES ECB and writes it, behind a length word, into the tag memory
    /// selected by Area.
    /// </summary>
    public class ExampleWriteEpc_Encry_HT
    {
        static void Main()
        {
            //GClient 类是API最为关键的主类，主要负责全局设置、连接管理、指令发送、日志监视等
            //GClient class is the most critical master class in API. It is mainly responsible for global Settings,
            //connection management, command transmission, log monitor, etc
            GClient clientConn = new GClient();

            eConnectionAttemptEventStatusType attemptEventStatus;
            if (clientConn.OpenSerial(Example.ExampleSettings.Address("COM16:115200"), 3 * 1000, out attemptEventStatus))
            {
                //停止指令类声明，调用此类可构造完整的停止指令
                //Stop command statement class, call this class can construct a complete stop command      
                MsgBaseStop msgStop = new MsgBaseStop();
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

                string hexWrite = "4321";
                Console.WriteLine("Write hex " + hexWrite);
                Console.WriteLine("Enter any character to start wirte.");
                Console.ReadKey();

                //实例化一个epc写入标签类
                //Instantiated a EPC write label
                MsgBaseWriteEpc msgWriteEpc = new MsgBaseWriteEpc();

                msgWriteEpc.AntennaEnable = (uint)1;
                //eBankType.EPC
                msgWriteEpc.Area = (byte)1;
                //Word ptr地址：从哪里开始写，由用户自己设置 如果设置成0会把pc一块写入trim掉pc 起始 不是pc 从第 ptr个word开始
                //Word PRT address: where it starts, set by the user if set to 0 will the PC into a trim of PC lead is not PC, the PTR starting from the third word
                msgWriteEpc.Start = (ushort)1;
                // Whitespace is removed before conversion, so "4321" becomes two bytes.
                byte[] epcP0Encry = Util.ConvertHexStringToByteArray(Regex.Replace(hexWrite, @"\s", ""));
                // If conversion returns null, hexWrite stays the plain text and is written without
                // encryption.
                if (epcP0Encry != null)
                {
                    hexWrite = Util.ConvertByteArrayToHexString(DESUtils.DesEncodeECB(DESUtils.DES_ECB_DEFAULT_KEY, null, epcP0Encry));
                }

                // Four hex digits make one 16-bit word, so 16 digits give 4 words; the division
                // drops any remainder.
                var epcLen = hexWrite.Length / 4;
                // The word count goes into bits 15 to 11 of the prepended word: 4 << 11 = 0x2000,
                // written as "2000". The UInt16 cast drops higher bits, so counts above 31 do not
                // fit.
                hexWrite = Convert.ToString((int)(UInt16)(epcLen << 11), 16).PadLeft(4, '0') + hexWrite;
                msgWriteEpc.HexWriteData = hexWrite.Trim().PadRight(epcLen * 4, '0');
                //阻塞地发送当前指令，msgWriteEpc.RtCode为写入指令执行情况
                //Blocking Send the current command，msgWriteEpc.RtCode write instruction Execution
                clientConn.SendSynMsg(msgWriteEpc);

                //判断写入指令发送情况，0为发送成功
                //Judge the write command send, 0 for the sent successfully
                if (msgWriteEpc.RtCode == 0)
                {
                    Console.WriteLine("Write successful.");
                }
                else
                {
                    // On failure RtMsg is printed instead of a fixed text.
                    Console.WriteLine(msgWriteEpc.RtMsg);
                }
                Console.ReadKey();

            }
            else
            {
                Console.WriteLine("Connect failure.");
            }
            
            Console.ReadKey();
        }

    }
}
