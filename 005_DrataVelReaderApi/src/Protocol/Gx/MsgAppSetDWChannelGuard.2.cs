/*
 * Builds the channel-guard configuration request (message id 69) and reads the result of its
 * reply. The request carries the switch, scan cycle, tag timeout, backend URL, in and out GPI
 * numbers, their timeout and the channel number. pack writes these fields in a fixed order, each
 * string preceded by a 16-bit length, into a bit buffer, then trims it and stores the bytes in
 * cData with their count in ag. ackUnpack reads only a one-byte reply and maps result 1 to
 * ReturnResult7. lsUrl and channelNo must be non-null before pack, because their Length is read
 * directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 设置/读取云化场景上下通道相关参数配置
    /// </summary>
    public class MsgAppSetDWChannelGuard : Message
    {
        private byte onOff;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        private ushort cycle;
        /// <summary>
        /// 扫描周期，单位：毫秒，默认为1800*6，其余情况应用，例如0时，系统默认为1800*6；2222时，系统强制为2222；
        /// </summary>
        public ushort Cycle
        {
            get { return cycle; }
            set { cycle = value; }
        }
        private ushort timeout;
        /// <summary>
        /// 标签超时时间，单位：毫秒，默认为15000，用策略为匹配阈值2，触发阈值2，既标签离开该时间时，报上线事件；
        /// </summary>
        public ushort Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }
        /// <summary>
        /// Must not be null when pack runs, because its Length is read for the length prefix.
        /// </summary>
        private string lsUrl;
        /// <summary>
        /// 后台地址
        /// </summary>
        public string LsUrl
        {
            get { return lsUrl; }
            set { lsUrl = value; }
        }
        /// <summary>
        /// Backing field for InGpiIndex; pack writes it right after the URL bytes.
        /// </summary>
        private byte tinGpiIndex;
        /// <summary>
        /// 上线ＧＰＩ，注意：当使用二维码时，该GPI已默认开启为上线GPI，无需单独开启或使用各种模式设置，各个模式需要设置该特性。
        /// </summary>
        public byte InGpiIndex
        {
            get { return tinGpiIndex; }
            set { tinGpiIndex = value; }
        }
        private byte outGpiIndex;
        /// <summary>
        /// 下线ＧＰＩ，注意：当使用二维码时，该GPI已默认开启为下线GPI，无需单独开启或使用各种模式设置，各个模式需要设置该特性。
        /// </summary>
        public byte OutGpiIndex
        {
            get { return outGpiIndex; }
            set { outGpiIndex = value; }
        }
        private ushort inOutTimeout;
        /// <summary>
        /// 上下线GPI超时时间，单位：毫秒，设置该时间内方有效，否则没有该GPI
        /// </summary>
        public ushort InOutTimeout
        {
            get { return inOutTimeout; }
            set { inOutTimeout = value; }
        }
        /// <summary>
        /// Must not be null when pack runs; it is sent last, after its 16-bit length.
        /// </summary>
        private string channelNo;
        /// <summary>
        /// ChannelNo：通道编号。注：其字节长度决定了二维码的大小和权限。
        /// </summary>
        public string ChannelNo
        {
            get { return channelNo; }
            set { channelNo = value; }
        }

      

        public MsgAppSetDWChannelGuard()
        {
            try
            {
            msgType = new MsgType();
            msgType.mt_8_11 = (int)StaticClassInfo.MsgType;  
            msgType.msgId = 69; 
            this.ag = 0;
            }
            catch(Exception e)
            {
            }
        }
        public override void pack()
        {
            // Bit buffer for the whole payload; the two strings make the length variable, and a
            // payload longer than this buffer makes CopyTo throw.
            bool[] transferArray = new bool[Message.BUFFER_SIZE * 8];
            int madeBits = 0;
            BitArray tempBitArray1;
            tempBitArray1 = Util.ConvertIntToBitArray(this.onOff, 8);
            tempBitArray1.CopyTo(transferArray, madeBits);
            madeBits += 8;
            tempBitArray1 = Util.ConvertIntToBitArray( this.cycle, 16);
            tempBitArray1.CopyTo(transferArray, madeBits);
            madeBits += 16;
            tempBitArray1 = Util.ConvertIntToBitArray(this.timeout, 16);
            tempBitArray1.CopyTo(transferArray, madeBits);
            madeBits += 16;
            // The length prefix uses the character count; Encoding.ASCII emits one byte per
            // character (non-ASCII characters become '?'), so the prefix equals the number of
            // bytes that follow.
            tempBitArray1 = Util.ConvertIntToBitArray((UInt32)this.lsUrl.Length, 16);
            tempBitArray1.CopyTo(transferArray, madeBits);
            madeBits += 16;
            byte[] lsUrlBytes = Encoding.ASCII.GetBytes(this.lsUrl);
            tempBitArray1 = Util.ConvertByteArrayToBitArray(lsUrlBytes);
            tempBitArray1.CopyTo(transferArray, madeBits);
            // Advance by the number of bytes actually encoded rather than a fixed width, since the
            // URL length varies.
            madeBits += 8 * (lsUrlBytes.Length);
            tempBitArray1 = Util.ConvertIntToBitArray(this.tinGpiIndex, 8);
            tempBitArray1.CopyTo(transferArray, madeBits);
            madeBits += 8;
            tempBitArray1 = Util.ConvertIntToBitArray(this.outGpiIndex, 8);
            tempBitArray1.CopyTo(transferArray, madeBits);
            madeBits += 8;
            tempBitArray1 = Util.ConvertIntToBitArray(this.inOutTimeout, 16);
            tempBitArray1.CopyTo(transferArray, madeBits);
            madeBits += 16;
            // Same length-prefix scheme as the URL: 16-bit character count, then the ASCII bytes.
            tempBitArray1 = Util.ConvertIntToBitArray((UInt32)this.channelNo.Length, 16);
            tempBitArray1.CopyTo(transferArray, madeBits);
            madeBits += 16;
            byte[] channelNoBytes = Encoding.ASCII.GetBytes(this.channelNo);
            tempBitArray1 = Util.ConvertByteArrayToBitArray(channelNoBytes);
            tempBitArray1.CopyTo(transferArray, madeBits);
            madeBits += 8 * (channelNoBytes.Length);
            
            // Example: an lsUrl of 3 characters and a channelNo of 4 give
            // 8+16+16+16+24+8+8+16+16+32 = 160 bits, so cData is 20 bytes and ag is 20.
            bool[] newMessageTransferArray = new bool[madeBits];
            Array.Copy(transferArray, 0, newMessageTransferArray, 0, madeBits);
            this.cData = Util.ConvertBitArrayToByteArray(newMessageTransferArray);
            this.ag = this.cData.Length;
        }
        public override void ackUnpack()
        {
            //Result
            Dictionary<byte, string> dicResult = new Dictionary<byte, string>
                                                     {
                                                         { 0, StaticClassInfo.ReturnResult1},
                                                         { 1, StaticClassInfo.ReturnResult7},
                                                     };
            // Any reply that is not exactly one byte is ignored; a code outside 0 and 1 sets
            // RtCode only.
            if (this.cData != null && this.cData.Length == 1)
            {
                this.RtCode = cData[0];
                if (dicResult.ContainsKey(this.RtCode))
                {
                    this.RtMsg = dicResult[this.RtCode];
                }
            }
        }
      
    }
}
