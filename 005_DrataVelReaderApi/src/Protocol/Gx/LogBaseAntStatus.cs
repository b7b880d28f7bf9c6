/*
 * Decodes an antenna status report of two bytes, the antenna number followed by its status; pack
 * sends nothing.
 */
using System;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    [Serializable]
    public class LogBaseAntStatus:Message
    {
        public byte AntId
        {
            get { return this.antId; }
            set { this.antId = value; }
        }

        public byte AntStatus
        {
            get { return this.antStatus; }
            set { this.antStatus = value; }
        }

        private byte antId;
        private byte antStatus;

        public LogBaseAntStatus()
        {
        }

        /**
        * 发送数据打包
        */
        public override void pack()
        {

        }

        /**
         * 日志上报数据解包
         */
        public override void ackUnpack()
        {
            if (this.cData != null && this.cData.Length != 0)
            {
                int offset = 0;
                var adata = Util.ConvertByteArrayToBitArray(cData);
                antId = (byte)Util.CalculateVal(ref adata, ref offset, 8);
                // The status is read second, so its byte follows the antenna byte; bytes past the
                // second are ignored, and a null or empty payload leaves both values unchanged.
                antStatus = (byte)Util.CalculateVal(ref adata, ref offset, 8);
            }
        }
    }
}
