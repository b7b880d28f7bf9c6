/*
 * Requests the SJC values from the reader and decodes them. When IsGetSJC is true, pack sends a
 * single 0x01 byte; when false, it writes nothing and keeps the existing cData and m. ackUnpack
 * reads three bytes into ValueI, ValueQ and ValueS. If the reply is longer, it also reads a status
 * byte that decides whether a 32-bit SjcValue follows. RtCode is set to 0 whenever the reply is
 * non-empty, whatever that status.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestSJCCapacity : Message
    {
        #region private property
        /// <summary>
        /// 自动搜索SJC值标识 0-关闭，1-开启
        /// </summary>
        private bool isGetSJC;
        /// <summary>
        ///  Value I get
        /// </summary>
        private byte valueI;
        /// <summary>
        ///  Value Q get
        /// </summary>
        private byte valueQ;
        /// <summary>
        ///  Value S get
        /// </summary>
        private byte valueS;
        /// <summary>
        ///  SJCsicence access value,SJC value' search succssful.
        /// </summary>
        private UInt32 sjcValue;
        #endregion

        #region public property
        /// <summary>
        /// 自动搜索SJC值标识 0-关闭，1-开启
        /// </summary>
        public bool IsGetSJC
        {
            get { return isGetSJC; }
            set { isGetSJC = value; }
        }
        /// <summary>
        ///  Value I get
        /// </summary>
        public byte ValueI
        {
            get { return valueI; }
            set { valueI = value; }
        }
        /// <summary>
        ///  Value Q get
        /// </summary>
        public byte ValueQ
        {
            get { return valueQ; }
            set { valueQ = value; }
        }
        /// <summary>
        ///  Value S get
        /// </summary>
        public byte ValueS
        {
            get { return valueS; }
            set { valueS = value; }
        }
        /// <summary>
        ///  SJCsicence access value,SJC value' search succssful.
        /// </summary>
        public UInt32 SjcValue
        {
            get { return sjcValue; }
            set { sjcValue = value; }
        }
        #endregion

        public MsgTestSJCCapacity()
        {
            try
            {
                this.msgType = new MsgType();
                msgType.mt_8_11 = "0101";
                msgType.msgId = 0x17;
                this.m = 0;
            }
            catch
            { }
        }
        #region 消息打包
        public override void pack()
        {
            if (isGetSJC)
            {
                bool[] booldata = new bool[8 * Message.BUFFER_SIZE];
                int start = 0;

                // The single byte 0x01 is the whole body, so m becomes 1.
                Util.ConvertIntToBitArray(0x01, 8).CopyTo(booldata, start);
                start += 8;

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
            if (null != cData && cData.Length != 0x00)
            {
                // The bit cursor runs through the reply in order: bytes 0, 1 and 2 go to I, Q and
                // S.
                int start = 0;
                BitArray binaryData = Util.ConvertByteArrayToBitArray(cData);
                //value i get
                valueI = (byte)Util.CalculateVal(ref binaryData, ref start, 8);
                //value q get
                valueQ = (byte)Util.CalculateVal(ref binaryData, ref start, 8);
                //value s get
                valueS = (byte)Util.CalculateVal(ref binaryData, ref start, 8);

                // A reply of exactly three bytes ends here, leaving SjcValue unchanged.
                if (cData.Length > 3)
                {
                    byte nSJCReadOk = (byte)Util.CalculateVal(ref binaryData, ref start, 8);
                    // Only a status of 1 reads the next four bytes, so in an eight-byte reply with
                    // status 1, bytes 4 to 7 form SjcValue. Any other status keeps the previous
                    // SjcValue.
                    if (0x01 == nSJCReadOk)
                    {
                        sjcValue = (UInt32)Util.CalculateVal(ref binaryData, ref start, 32);
                    }
                }

                this.RtCode = 0;

            }
        }
        #endregion
    }
}
