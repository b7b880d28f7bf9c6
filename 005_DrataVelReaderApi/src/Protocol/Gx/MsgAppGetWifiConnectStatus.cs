/*
 * Queries a text value from the device. The constructor sets the message type: mt_8_11 "0001",
 * msgId 52. pack leaves the body alone. ackUnpack reads a 16-bit byte count from the reply, then
 * that many UTF-8 bytes, and stores them in Essid.
 */
using System;
using System.Collections;
using System.Text;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 查询WIFI链接状态（单播）
    /// </summary>
    public class MsgAppGetWifiConnectStatus : Message
    {
        /// <summary>
        /// essid
        /// </summary>
        private string essid = null;
        /// <summary>
        /// essid
        /// </summary>
        public string Essid
        {
            get { return essid; }
            set { essid = value; }
        }

        #region construction function

        /// <summary>
        /// message construction function
        /// </summary>
        public MsgAppGetWifiConnectStatus()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 52;
                m = 0;
            }
            catch { }
        }
        #endregion 
        #region method
        /// <summary>
        /// pack message
        /// </summary>
        public override void pack()
        {
        }

        /// <summary>
        /// unpack message
        /// </summary>
        public override void ackUnpack()
        {
            // A null or empty reply leaves Essid at its previous value, which is null for a new
            // instance.
            if ((cData != null) && (cData.Length != 0))
            {
                int offset = 0;
                BitArray dataBits = Util.ConvertByteArrayToBitArray(cData);
                if (offset / 8 < cData.Length)
                {
                    // The first two bytes give the string length in bytes. For example, a length
                    // of 4 leaves offset at 16, so bytes 2 to 5 are copied (16 / 8 = 2).
                    UInt16 id = (UInt16)Util.CalculateVal(ref dataBits, ref offset, 16);
                    // A zero length leaves Essid unchanged instead of setting it to an empty
                    // string.
                    if (id > 0)
                    {
                        byte[] stringBytes = new byte[id];
                        Array.Copy(cData, offset / 8, stringBytes, 0, id);
                        this.essid = Encoding.UTF8.GetString(stringBytes);
                        offset += 8 * id;
                    }
                }
            }
        }
        #endregion
    }
}
