/*
 * Decodes an antenna change report whose first byte is the antenna number; pack sends nothing.
 */
using System;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    [Serializable]
    public class LogBaseAntChange : Message
    {
        private byte antId;

        /**
         * 对应的天线编号
        */
        public byte AntId
        {
            get { return this.antId; }
            set { this.antId = value; }
        }

        /**
         * 构造函数
         */
        public LogBaseAntChange()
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
                // Only the first byte is read and later bytes are ignored; a null or empty payload
                // leaves AntId at its previous value.
                antId = (byte)Util.CalculateVal(ref adata, ref offset, 8);
            }
        }
    }
}
