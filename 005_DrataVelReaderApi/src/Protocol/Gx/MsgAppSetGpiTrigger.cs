/*
 * Builds the request with message ID 11 in group 0001 for one GPI port. The fixed part is GpiPort,
 * TriggerStart, a 16-bit-length-prefixed command byte block and TriggerOver. Three optional tagged
 * fields may follow: OverDelayTime as tag 1, LevelUploadSwitch as tag 2 and Shake as tag 3. Each
 * option is omitted while it still holds its MaxValue default. ackUnpack maps a one-byte reply
 * onto RtCode and RtMsg with three known codes.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;
/// <summary>
/// app layer操作，设置GPI触发代码
/// </summary>
namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 设置GPI触发类
    /// </summary>
    public class MsgAppSetGpiTrigger : Message
    {
        byte gpiPort;
        public byte GpiPort
        {
            get { return gpiPort; }
            set { gpiPort = value; }
        }
        byte triggerStart;
        public byte TriggerStart
        {
            get { return triggerStart; }
            set { triggerStart = value; }
        }
        string triggerCommand;
        public string TriggerCommand
        {
            get { return triggerCommand; }
            set { triggerCommand = value; }
        }
        byte[] btriggerCommand;
        public byte[] BtriggerCommand
        {
            get { return btriggerCommand; }
            set { btriggerCommand = value; }
        }
        byte triggerOver;
        public byte TriggerOver
        {
            get { return triggerOver; }
            set { triggerOver = value; }
        }
        /// <summary>
        /// ushort.MaxValue means unset, so pack omits tag 1 and 65535 cannot be sent as a delay.
        /// </summary>
        ushort overDelayTime = ushort.MaxValue;
        public ushort OverDelayTime
        {
            get { return overDelayTime; }
            set { overDelayTime = value; }
        }
        /// <summary>
        /// byte.MaxValue means unset, so tag 2 is skipped and 255 cannot be sent.
        /// </summary>
        byte levelUploadSwitch = byte.MaxValue;
        public byte LevelUploadSwitch
        {
            get { return levelUploadSwitch; }
            set { levelUploadSwitch = value; }
        }
        /// <summary>
        /// ushort.MaxValue means unset, so tag 3 is skipped.
        /// </summary>
        ushort shake = ushort.MaxValue;
        public ushort Shake
        {
            get { return shake; }
            set { shake = value; }
        }
        /// <summary>
        /// 默认构造函数，消息类型默认为0001，消息ID为11
        /// </summary>
        public MsgAppSetGpiTrigger()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 11;
                this.m = 0;//control message
            }
            catch (Exception ex)
            {
                return;
            }
        }
        /// <summary>
        /// 消息打包
        /// </summary>
        public override void pack()
        {
            bool[] bitTemp = new bool[Message.BUFFER_SIZE * 8];
            int offset = 0;
            Util.ConvertIntToBitArray(gpiPort, 8).CopyTo(bitTemp, offset); offset += 8;
            Util.ConvertIntToBitArray(triggerStart, 8).CopyTo(bitTemp, offset); offset += 8;
            // The command is taken from BtriggerCommand only. Null and empty both encode as a zero
            // length with no bytes, so TriggerOver always lands right after this field.
            if ((btriggerCommand != null) && (btriggerCommand.Length != 0))
            {
                Util.ConvertIntToBitArray((uint)btriggerCommand.Length, 16).CopyTo(bitTemp, offset); offset += 16;
                Util.ConvertByteArrayToBitArray(btriggerCommand).CopyTo(bitTemp, offset); offset += 8 * btriggerCommand.Length;
            }
            else
            {
                Util.ConvertIntToBitArray(0, 16).CopyTo(bitTemp, offset); offset += 16;
            }

            // TriggerOver is a fixed field and sits before the optional tags, so its position
            // depends only on the command length.
            Util.ConvertIntToBitArray(triggerOver, 8).CopyTo(bitTemp, offset); offset += 8;
            // Optional fields are each an 8-bit tag plus the value, written in tag order 1 to 3.
            // For example, OverDelayTime 100 adds 8+16 = 24 bits.
            if (overDelayTime != ushort.MaxValue)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(bitTemp, offset); offset += 8;
                Util.ConvertIntToBitArray(overDelayTime, 16).CopyTo(bitTemp, offset); offset += 16;
            }

            if (levelUploadSwitch != byte.MaxValue)
            {
                Util.ConvertIntToBitArray(2, 8).CopyTo(bitTemp, offset); offset += 8;
                Util.ConvertIntToBitArray(levelUploadSwitch, 8).CopyTo(bitTemp, offset); offset += 8;
            }
            if (shake != ushort.MaxValue)
            {
                Util.ConvertIntToBitArray(3, 8).CopyTo(bitTemp, offset); offset += 8;
                Util.ConvertIntToBitArray(shake, 16).CopyTo(bitTemp, offset); offset += 16;
            }
            // With all options unset and no command, the payload is 8+8+16+8 = 40 bits, or 5
            // bytes. Setting all three options adds 24+16+24 bits, for 13 bytes.
            bool[] bitData = new bool[offset];
            Array.Copy(bitTemp, 0, bitData, 0, offset);
            this.cData = Util.ConvertBitArrayToByteArray(bitData);
            this.m = this.cData.Length;
        }
        /// <summary>
        /// 消息响应解析
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, string> rtMsgDic = new Dictionary<byte, string>()
            {
                {(byte)0, "Success."},
                {(byte)1, "port is not supported."},
                {(byte)2, "paramter error."}
            };
            // The reply must be exactly one byte; codes 0 to 2 also set RtMsg, and any other code
            // sets RtCode alone.
            if ((cData != null) && (cData.Length == 1))
            {
                this.RtCode = cData[0];
                if (rtMsgDic.ContainsKey(this.RtCode))
                {
                    this.RtMsg = rtMsgDic[this.RtCode];
                }
            }
        }

    }
}
