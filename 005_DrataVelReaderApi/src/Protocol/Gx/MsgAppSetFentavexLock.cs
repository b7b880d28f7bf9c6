using System;
using System.Collections.Generic;
using System.Linq;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Sets one cabinet lock. The payload is always three bytes: cabinet, lock and delay.
    /// </summary>
    public class MsgAppSetFentavexLock : Message
    {
        #region private property
        /// <summary>
        /// Cabinet NO. (If it is a stand-alone variant, set the box number to 0.)[0-200] 
        /// </summary>
        private UInt32 cabinetNo;
        /// <summary>
        ///  Lock NO. (1~12 represents from left to right and from top to bottom.) [1-12] 
        /// </summary>
        private UInt32 lockNo;
        /// <summary>
        /// Delay time. [0-0xFF] 
        /// </summary>
        private UInt32 delay;
        #endregion

        #region public property
        /// <summary>
        /// Cabinet NO. (If it is a stand-alone variant, set the box number to 0.)[0-200] 
        /// </summary>
        public UInt32 CabinetNo
        {
            get { return cabinetNo; }
            set { cabinetNo = value; }
        }
        /// <summary>
        ///  Lock NO. (1~12 represents from left to right and from top to bottom.) [1-12]
        /// </summary>
        public UInt32 LockNo
        {
            get { return lockNo; }
            set { lockNo = value; }
        }
        /// <summary>
        /// Delay time. [0-0xFF]
        /// </summary>
        public UInt32 Delay
        {
            get { return delay; }
            set { delay = value; }
        }
        #endregion
        public MsgAppSetFentavexLock()
        {
            try
            {
                this.msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = (0x80);
                this.m = 0;
            }
            catch
            { }
        }
        #region 消息打包
        /// <summary>
        /// Each UInt32 goes into an 8-bit field, so only values up to 0xFF fit; the documented
        /// ranges stay within that. Example: cabinet 0, lock 3 and delay 5 give the bytes 00 03 05.
        /// </summary>
        public override void pack()
        {
            bool[] booldata = new bool[Message.BUFFER_SIZE * 8];
            int  start = 0;

            //写入Cabinet NO
            Util.ConvertIntToBitArray(this.cabinetNo, 8).CopyTo(booldata, start);
            start += 8;
            //写入Lock NO
            Util.ConvertIntToBitArray(this.lockNo, 8).CopyTo(booldata, start);
            start += 8;
            //写入Delay
            Util.ConvertIntToBitArray(this.delay, 8).CopyTo(booldata, start);
            start += 8;

            bool[] data = new bool[start];
            Array.Copy(booldata, 0, data, 0, start);
            this.cData = Util.ConvertBitArrayToByteArray(data);
            this.m = cData.Length;
        }
        #endregion

        #region 消息解包
        public override void ackUnpack()
        {
            Dictionary<byte, String> dicErrorOrigin = new Dictionary<byte, string>() { { (byte)0, "Success." }, { (byte)1, "parameter error." } };
            // Only a reply of exactly one byte is read. Any other length leaves RtCode and RtMsg
            // as they were.
            if (null != cData && cData.Length == 1)
            {
                this.RtCode = cData[0];
                if (dicErrorOrigin.ContainsKey(this.RtCode))
                {
                    this.RtMsg = dicErrorOrigin[this.RtCode];
                }
            }
        }
        #endregion
    }
}
