/*
 * Queries the trigger configuration of one GPI port and holds the parsed reply. pack sends only
 * the port number. ackUnpack fills the start-trigger byte, the start command bytes and their hex
 * string, the end-trigger byte, an optional delay and upload switch, and a debounce value found
 * among trailing flagged items. Fields missing from a short reply keep their defaults or their
 * previous values.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;
using System.Collections;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 获取GPI触发配置
    /// </summary>
    public class MsgAppGetGpiTrigger:Message
    {
        byte gpiPort;
        /// <summary>
        /// GPI端口
        /// </summary>
        public byte GpiPort
        {
            get { return gpiPort; }
            set { gpiPort = value; }
        }
        byte triggerStart;
        /// <summary>
        /// 外部触发开始指令
        /// </summary>
        public byte TriggerStart
        {
            get { return triggerStart; }
            set { triggerStart = value; }
        }

        string triggerCommand;
        /// <summary>
        /// 外部触发开始指令16进制串
        /// </summary>
        public string TriggerCommand
        {
            get { return triggerCommand; }
            // Setting the hex string also refreshes BtriggerCommand. A conversion error is
            // swallowed and leaves the previous byte array unchanged. A null or empty string
            // leaves the bytes untouched.
            set { triggerCommand = value;
            try
            {
                if (!string.IsNullOrEmpty(triggerCommand))
                {
                    btriggerCommand = Util.ConvertHexStringToByteArray(triggerCommand);
                }
            }
            catch { } }
        }
        private byte[] btriggerCommand;

        public byte[] BtriggerCommand
        {
            get { return btriggerCommand; }
            set { btriggerCommand = value; }
        }
        byte triggerOver;
        /// <summary>
        /// 外部触发 结束指令
        /// </summary>
        public byte TriggerOver
        {
            get { return triggerOver; }
            set { triggerOver = value; }
        }

        /// <summary>
        /// 65535 and 0xFF are the values kept when the reply ends before these optional fields.
        /// </summary>
        ushort overDelayTime = 65535;
        /// <summary>
        /// 触发开始后,作废 
        /// </summary>
        public ushort OverDelayTime
        {
            get { return overDelayTime; }
            set { overDelayTime = value; }
        }

        byte levelUploadSwitch=0xFF;
        /// <summary>
        /// 高低电平上报开关
        /// </summary>
        public byte LevelUploadSwitch
        {
            get { return levelUploadSwitch; }
            set { levelUploadSwitch = value; }
        }

        ushort shake;

        /// <summary>
        /// 去抖动
        /// </summary>
        public ushort Shake
        {
            get { return shake; }
            set { shake = value; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public MsgAppGetGpiTrigger()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 12;
                this.m = 0;
            }
            catch
            {
                 
            }
        }

        /// <summary>
        /// pack params
        /// </summary>
        public override void pack()
        {
            // Bits are collected in a buffer sized to Message.BUFFER_SIZE, and only the used
            // prefix is kept. Here that is the 8 bits of gpiPort, so the payload is one byte and m
            // becomes 1.
            bool[] bitBuffer = new bool[Message.BUFFER_SIZE * 8];
            int totalSize = 0;
            Util.ConvertIntToBitArray((int)gpiPort, 8).CopyTo(bitBuffer, totalSize);
            totalSize = totalSize + 8;

            bool[] usedBits = new bool[totalSize];
            Array.Copy(bitBuffer, 0, usedBits, 0, totalSize);
            this.cData = Util.ConvertBitArrayToByteArray(usedBits);
            this.m = cData.Length;
        }


        /// <summary>
        ///  unpack params
        /// </summary>
        public override void ackUnpack()
        {
            if ((this.cData != null) && (this.cData.Length != 0))
            {
                int start = 0;
                BitArray ba = Util.ConvertByteArrayToBitArray(this.cData);
                // The reply does not echo the port number, so gpiPort keeps the value the caller
                // set.
                triggerStart = (byte)Util.CalculateVal(ref ba, ref start, 8);
                ushort len = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                if (len > 0)
                {
                    btriggerCommand = new byte[len];
                    Array.Copy(this.cData, start / 8, btriggerCommand, 0, len);

                    // The hex string is rebuilt from the copied bytes, so the two properties stay
                    // consistent after unpacking.
                    triggerCommand = Util.BytesToHexString(btriggerCommand); 
                }
                // Array.Copy does not move the bit cursor, so the command length is added here.
                // When len is 0, start does not move.
                start += 8 * len;
                triggerOver = (byte)Util.CalculateVal(ref ba, ref start, 8);
                // These bit-level checks let the optional fields be absent. Example: a reply of 1
                // + 2 + 3 + 1 = 7 bytes with a 3-byte command stops right after triggerOver.
                if (start < this.cData.Length * 8)
                {
                    overDelayTime = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                }
                if (start < this.cData.Length * 8)
                {
                    levelUploadSwitch = (byte)Util.CalculateVal(ref ba, ref start, 8);
                }

                while ((start / 8) < this.cData.Length)
                {
                    // Each trailing item starts with a flag byte. Only flag 3 is followed by a
                    // 16-bit debounce value; any other flag consumes just its own byte.
                    int flag = (byte)Util.CalculateVal(ref ba, ref start, 8);
                    if (flag == 3)
                    {
                        shake = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                    }
 
                }
                this.RtCode = 0;
            }
        }
    }
}
