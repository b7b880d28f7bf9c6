/*
 * Holds the device host name read from a reply. The request has no parameters, so pack is empty
 * and m stays 0. ackUnpack decodes a 16-bit length followed by that many ASCII bytes into Name.
 */
using System;
using System.Text;
using DrataVel.Reader.Api.Utils;
using System.Collections;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 主机名
    /// </summary>
    public class MsgAppGetHostName:Message
    {
        private string name;
        /// <summary>
        /// 主机名,名称不会区分大小写。
        ///      字符范围： A-Z，a-z，0-9。
        ///      最大长度（字符数）： NAME_MAX=64.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public MsgAppGetHostName()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 62;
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
                // start is still 0, so this check passes whenever the payload is non-empty.
                if ((start / 8) < this.cData.Length)
                {
                    ushort valLen = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                    // With a zero length, Name is not assigned and keeps its previous value.
                    if (valLen > 0)
                    {
                        byte[] btValue = new byte[valLen];
                        Array.Copy(this.cData, start / 8, btValue, 0, valLen);
                        // Bytes outside the ASCII range decode as '?' with Encoding.ASCII.
                        name = Encoding.ASCII.GetString(btValue);
                        start += 8 * valLen;
                    }
                }
                // RtCode changes only when the reply has a payload.
                this.RtCode = 0;
            }
        }
    }
}
