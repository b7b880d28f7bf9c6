using System;
using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Protocol.Gx;

namespace DrataVel.Reader.Api
{
    /// <summary>
    /// Writes a hex value, prefixed by a word-count word, to area 16 starting at word 0.
    /// </summary>
    public class ExampleWriteGJbEpc
    {
        static void Main()
        {
            //GClient 类是API最为关键的主类，主要负责全局设置、连接管理、指令发送、日志监视等
            //GClient class is the most critical master class in API. It is mainly responsible for global Settings,
            //connection management, command transmission, log monitor, etc
            GClient clientConn = new GClient();

            eConnectionAttemptEventStatusType attemptEventStatus;
            if (clientConn.OpenSerial(Example.ExampleSettings.Address("COM6:115200"), 3 * 1000, out attemptEventStatus))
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

                // The length should be a multiple of four. wordCount divides by four and drops the
                // remainder, so 6 digits count as 1 word.
                string hexWrite = "4321";
                Console.WriteLine("Write hex " + hexWrite);
                Console.WriteLine("Enter any character to start wirte.");
                Console.ReadKey();

                //实例化一个epc写入标签类
                //Instantiated a EPC write label
                MsgBaseWriteGJb msgWriteEpc = new MsgBaseWriteGJb();

                // (hexWrite).Length / 4 表示word数（1个word等于两个字节，四个十六进制数）
                // (hexWrite).Length / 4 representative of word Count (a word is two bytes, four hexadecimal number)
                uint wordCount = (uint)(hexWrite).Length / 4;
                // The count goes into the high byte: 1 word gives 1 << 8 = 0x100, written as
                // "0100".
                String strEpcCount = Convert.ToString((wordCount << 8), 16).PadLeft(4, '0');
                // With "4321" the data becomes "01004321".
                msgWriteEpc.HexWriteData = hexWrite = strEpcCount + hexWrite;
                // PadRight only pads a string shorter than wordCount * 4. Here 4 is below the 8
                // characters, so "01004321" is sent unchanged.
                msgWriteEpc.HexWriteData = hexWrite.Trim().PadRight((int)wordCount * 4, '0');


                msgWriteEpc.AntennaEnable = (uint)1;
                msgWriteEpc.Area = (byte)16;
                //Word ptr地址：从哪里开始写，由用户自己设置
                //Word PRT address: where it starts, set by the user
                msgWriteEpc.Start = (ushort)0;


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
