/*
 * Asks the device for one GPS-related item, chosen by ItemType, and holds the returned value as a
 * string. pack sends the item type as a single byte. ackUnpack reads a 16-bit length and that many
 * ASCII bytes into ItemValue, and sets RtCode to 0 for a non-empty reply.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DrataVel.Reader.Api.Utils;
using System.Collections;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// GPS设备信息
    /// </summary>
   public class MsgAppGetGpsItem:Message
    {
       byte itemType;
        /// <summary>
        /// 参数类型
        /// </summary>
        public byte ItemType
        {
            get { return itemType; }
            set { itemType = value; }
        }
        string itemValue;
        /// <summary>
        /// 参数值
        /// </summary>
         public string ItemValue
        {
            get { return itemValue; }
            set { itemValue = value; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public MsgAppGetGpsItem()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 77;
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
            bool[] bitBuffer = new bool[Message.BUFFER_SIZE * 8];
            int totalSize = 0;
            // The item type is the only request parameter, so the payload is one byte and m
            // becomes 1.
            Util.ConvertIntToBitArray((int)itemType, 8).CopyTo(bitBuffer, totalSize);
            totalSize = totalSize + 8;

            bool[] usedBits = new bool[totalSize];
            Array.Copy(bitBuffer, 0, usedBits, 0, totalSize);
            this.cData = Util.ConvertBitArrayToByteArray(usedBits);
            this.m = cData.Length;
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
                // start is 0 here, so this check holds for any non-empty payload.
                if ((start / 8) < this.cData.Length)
                {
                    ushort valLen = (ushort)Util.CalculateVal(ref ba, ref start, 16);
                    // A zero length leaves ItemValue at its previous value (null on a fresh
                    // object).
                    if (valLen > 0)
                    {
                        byte[] btValue = new byte[valLen];
                        Array.Copy(this.cData, start / 8, btValue, 0, valLen);
                        // The reply does not include the item type, so ItemType keeps whatever the
                        // caller set before sending.
                        itemValue = Encoding.ASCII.GetString(btValue);
                        start += 8 * valLen;
                    }
                }
                this.RtCode = 0;
            }
        }

    }
}
