/*
 * Requests the results of a WIFI hotspot search. pack writes SerialNo into cData as a 32-bit body.
 * ackUnpack reads cData back as the reply: a 32-bit serial number, then an optional
 * length-prefixed UTF-8 block stored in HotsportData. The two methods share cData, and the
 * constructor fixes the message type to mt_8_11 "0001", msgId 50.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 查询WIFI热点搜索结果（单播）
    /// </summary>
    public class MsgAppGetWifiHotspotSearch : Message
    {
        /// <summary>
        /// 查询WIFI热点搜索结果
        /// </summary>
        private uint serialNo = 0;
        /// <summary>
        /// 热点信息
        /// </summary>
        private string hotsportData = null;

        /// <summary>
        /// 查询WIFI热点搜索结果
        /// </summary>
        public uint SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; }
        }
        /// <summary>
        /// 热点信息
        /// </summary>
        public string HotsportData
        {
            get { return hotsportData; }
            set { hotsportData = value; }
        }
        #region construction function

        /// <summary>
        /// message construction function
        /// </summary>
        public MsgAppGetWifiHotspotSearch()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 50;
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
            bool[] bits = new bool[Message.BUFFER_SIZE * 8];
            int offset = 0;
            // The serial number is the only field, so offset ends at 32 and only the first 32 bits
            // of the scratch buffer are used.
            Util.ConvertIntToBitArray(serialNo, 32).CopyTo(bits, offset);
            offset += 32;
            // The scratch buffer holds BUFFER_SIZE bytes; copying just offset bits trims it to
            // what was actually written.
            bool[] a = new bool[offset];
            Array.Copy(bits, 0, a, 0, offset);
            this.cData = Util.ConvertBitArrayToByteArray(a);
            this.m = this.cData.Length;

        }

        /// <summary>
        /// unpack message
        /// </summary>
        public override void ackUnpack()
        {
            if (cData != null && cData.Length != 0)
            {
                int offset = 0;
                BitArray dataBits = Util.ConvertByteArrayToBitArray(cData);
                // The serial number takes the first 32 bits of the reply, so the length prefix of
                // the hotspot block starts at byte 4.
                serialNo = (UInt32)Util.CalculateVal(ref dataBits, ref offset, 32);
                // If the reply ends right after the serial number, HotsportData keeps its previous
                // value.
                if (offset / 8 < cData.Length)
                {
                    // A 16-bit byte count comes next. With a count of 20, bytes 6 to 25 are
                    // decoded, because offset is then 48 and 48 / 8 = 6.
                    UInt16 id = (UInt16)Util.CalculateVal(ref dataBits, ref offset, 16);
                    if (id > 0)
                    {
                        byte[] stringBytes = new byte[id];
                        Array.Copy(cData, offset / 8, stringBytes, 0, id);
                        this.hotsportData = Encoding.UTF8.GetString(stringBytes);
                        offset += 8 * id;
                    }
                }
                // RtCode is set to 0 for any non-empty reply, whether or not a hotspot block
                // followed.
                this.RtCode = 0;
            }
        }
        #endregion
    }
}
