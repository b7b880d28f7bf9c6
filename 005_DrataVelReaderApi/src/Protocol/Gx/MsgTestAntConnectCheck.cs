using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 天线连接检测
    /// </summary>
    public class MsgTestAntConnectCheck : Message
    {
        #region private property
        /// <summary>
        /// Engineer test, the threshold unit of detection of antenna connection is dB. It is recommended fo use 7 dB.
        /// </summary>
        private byte threshold;
        /// <summary>
        /// Detects the number of antennae that maximum power is about 28 dBm [0-32]. 
        /// </summary>
        private byte antCount;
        /// <summary>
        /// Detects the state of 32 antenna.  0x00000001~0x80000000（representative of antenna 1~32), default is 1. 
        /// </summary>
        private UInt32 antCheckState;
        /// <summary>
        /// Bit array after converting 4-bytes antenna detection status code （from high to low representative of starting from antenna 1）
        /// </summary>
        private BitArray bitState;
        #endregion

        #region public property
        public byte Threshold
        {
            get { return threshold; }
            set { threshold = value; }
        }
        /// <summary>
        /// Detects the number of antennae that maximum power is about 28 dBm [0-32]. 
        /// </summary>
        public byte AntCount
        {
            get { return antCount; }
            set { antCount = value; }
        }
        /// <summary>
        /// Detects the state of 32 antenna.  0x00000001~0x80000000（representative of antenna 1~32), default is 1. 
        /// </summary>
        public UInt32 AntCheckState
        {
            get { return antCheckState; }
            set { antCheckState = value; }
        }
        /// <summary>
        /// Bit array after converting 4-bytes antenna detection status code （from high to low representative of starting from antenna 1）
        /// </summary>
        public BitArray BitState
        {
            get { return bitState; }
            set { bitState = value; }
        }
        #endregion

        public MsgTestAntConnectCheck()
        {
            try
            {
                this.msgType = new MsgType();
                msgType.mt_8_11 = "0101";
                msgType.msgId = 0x19;
                this.m = 0;
            }
            catch
            { }
        }
        #region 消息打包
        public override void pack()
        {
            bool[] booldata = new bool[Message.BUFFER_SIZE * 8];
            int start = 0;

            // A Threshold of 0 means not set, and the payload is then empty. Otherwise it is tag
            // 0x01 and the threshold, for example 01 07 for 7 dB.
            if (threshold != 0x00)
            {
            //Threshold
                Util.ConvertIntToBitArray(0x01, 8).CopyTo(booldata, start);
                start += 8;
                Util.ConvertIntToBitArray(threshold, 8).CopyTo(booldata, start);
                start += 8;
            }


            bool[] bData = new bool[start];
            Array.Copy(booldata, 0, bData, 0, start);
            this.cData = Util.ConvertBitArrayToByteArray(bData);
            this.m = cData.Length;
        }
        #endregion

        #region 消息解包
        public override void ackUnpack()
        {

            // Only a five-byte reply is read: byte 0 is the antenna count and bytes 1 to 4 are the
            // 32-bit check state. Any other length leaves every field unchanged.
            if (null != cData && cData.Length == 0x05)
            {
                int start = 0;
                BitArray barryCdata = Util.ConvertByteArrayToBitArray(cData);
                //EXPECTANT ANT NO.
                antCount = (byte)Util.CalculateVal(ref barryCdata, ref start, 8);
                //ANT CHECK STATE
                antCheckState = (UInt32)Util.CalculateVal(ref barryCdata, ref start, 32);
                //BitState
                byte[] btmpData=new byte[4];
                // BitState is built from the same four bytes as AntCheckState, so both describe
                // the same reply.
                Array.Copy(cData, 1, btmpData, 0, btmpData.Length);
                bitState = Util.ConvertByteArrayToBitArray(btmpData);

                // RtCode is set to 0 for any five-byte reply, since this reply carries no result
                // code.
                this.RtCode = 0;
            }
        }
        #endregion
    }
}
