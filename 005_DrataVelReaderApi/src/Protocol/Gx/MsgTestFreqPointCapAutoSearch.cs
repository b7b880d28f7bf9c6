/*
 * Starts an automatic frequency point capacitor search on the antennas in a 32-bit mask and reads
 * a one-byte pass or fail result. The body is a 0x01 tag then the mask, five bytes in all; for
 * example, a mask of 3 packs as 01 followed by four mask bytes.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestFreqPointCapAutoSearch : Message
    {
        #region private property
        /// <summary>
        ///  Antenna is enabled.
        /// </summary>
        private UInt32 antennaEnable;
        #endregion

        #region public property
        /// <summary>
        ///  Antenna is enabled.
        /// </summary>
        public UInt32 AntennaEnable
        {
            get { return antennaEnable; }
            set { antennaEnable = value; }
        }
        #endregion

        public MsgTestFreqPointCapAutoSearch()
        {
            try
            {
                this.msgType = new MsgType();
                msgType.mt_8_11 = "0101";
                msgType.msgId = 0x1C;
                this.m = 0;
            }
            catch
            { }
        }
        #region 消息打包
        public override void pack()
        {
            // A zero mask skips packing altogether, so cData and m are left as they were rather
            // than set to an empty body.
            if (0 < antennaEnable)
            {
                bool[] booldata = new bool[8 * Message.BUFFER_SIZE];
                int start = 0;

                //写入分隔符0x01
                Util.ConvertIntToBitArray(0x01, 8).CopyTo(booldata, start);
                start += 8;
                //写入天线使能组
                Util.ConvertIntToBitArray(antennaEnable, 32).CopyTo(booldata, start);
                start += 32;

                bool[] data = new bool[start];
                Array.Copy(booldata, 0, data, 0, start);
                this.cData = Util.ConvertBitArrayToByteArray(data);
                this.m = cData.Length;
            }
        }
        #endregion

        #region 消息解包
        public override void ackUnpack()
        {
            Dictionary<byte, String> dicErrorOrigin = new Dictionary<byte, string>() { { (byte)0, "Success." }, { (byte)1, "Failure." } };
            // Any reply that is not exactly one byte long leaves RtCode and RtMsg as they were;
            // codes above 1 set RtCode only.
            if (null != cData && cData.Length == 0x01)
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
