/*
 * Requests the current DC bias value with no body and reads it back as a signed byte into Param.
 */
using System;
using System.Collections;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgTestDCbiasGet : Message
    {
        #region private property
        private SByte param;
        #endregion

        #region public property
        /// <summary>
        /// the parameters for searching the best dc bias.
        /// </summary>
        public SByte Param
        {
            get { return param; }
            set { param = value; }
        }
        #endregion
        public MsgTestDCbiasGet()
        {
            try
            {
                this.msgType = new MsgType();
                msgType.mt_8_11 = "0101";
                msgType.msgId = 0x02;
                this.m = 0;
            }
            catch
            { }
        }
        #region 消息打包
        public override void pack()
        {

        }
        #endregion

        #region 消息解包
        public override void ackUnpack()
        {
            if (null != cData && cData.Length != 0x00)
            {
                int start = 0;
                BitArray barryCdata = Util.ConvertByteArrayToBitArray(cData);
                // Only the first reply byte is read; extra bytes are ignored. The double cast
                // reinterprets it as signed, so 0xFD becomes -3 and 0x05 stays 5. RtCode is set to
                // 0 for any non-empty reply.
                param = (SByte)(Byte)Util.CalculateVal(ref barryCdata, ref start, 8);

                this.RtCode = 0;
            }
        }
        #endregion
    }
}
