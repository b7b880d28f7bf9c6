/*
 * Builds the payload of the command with message id 0x43, which carries seven strings and one
 * 32-bit product number, and reads the one-byte result. pack writes every field in declared order.
 * Strings go out as a 16-bit length followed by their ASCII bytes, and a null or empty string
 * still sends a zero length. Because of that, the field order and positions stay fixed whatever is
 * set. ackUnpack maps the reply code to text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetSfFork : Message
    {
        #region property
        private string buildingId;
        public string BuildingId
        {
            get { return buildingId; }
            set { buildingId = value; }
        }

        private string forkId;
        public string ForkId
        {
            get { return forkId; }
            set { forkId = value; }
        }

        /// <summary>
        /// Sent as a plain 32-bit value, with no length prefix, unlike every string field.
        /// </summary>
        private uint productId;
        public uint ProductId
        {
            get { return productId; }
            set { productId = value; }
        }

        private string productKey;
        public string ProductKey
        {
            get { return productKey; }
            set { productKey = value; }
        }

        private string productPwd;
        public string ProductPwd
        {
            get { return productPwd; }
            set { productPwd = value; }
        }

        private string deviceImei;
        public string DeviceImei
        {
            get { return deviceImei; }
            set { deviceImei = value; }
        }

        private string devicePwd;
        public string DevicePwd
        {
            get { return devicePwd; }
            set { devicePwd = value; }
        }

        private string mqttServerLink;
        public string MqttServerLink
        {
            get { return mqttServerLink; }
            set { mqttServerLink = value; }
        }
        #endregion

        public MsgAppSetSfFork()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 0x43;
                this.m = 0;
            }
            catch { }
        }

        public override void pack()
        {
            // All fields together must fit in BUFFER_SIZE bytes; otherwise CopyTo into temp throws
            // for lack of room.
            bool[] temp = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;

            // Every string field takes this shape. BuildingId "B7" becomes a length of 2 and then
            // two ASCII bytes, four bytes in all.
            if (!String.IsNullOrEmpty(this.buildingId))
            {
                Util.ConvertIntToBitArray((uint)this.buildingId.Length, 16).CopyTo(temp, index);
                index += 16;
                byte[] t = ASCIIEncoding.ASCII.GetBytes(this.buildingId);
                Util.ConvertByteArrayToBitArray(t).CopyTo(temp, index);
                index += (t.Length * 8);
            }
            else
            {
                // Writing a zero length instead of skipping the field keeps every later field at
                // the same position. Leaving it out would shift ForkId, ProductId and everything
                // after.
                Util.ConvertIntToBitArray(0, 16).CopyTo(temp, index);
                index += 16;
            }

            if (!String.IsNullOrEmpty(this.forkId))
            {
                Util.ConvertIntToBitArray((uint)this.forkId.Length, 16).CopyTo(temp, index);
                index += 16;
                byte[] t = ASCIIEncoding.ASCII.GetBytes(this.forkId);
                Util.ConvertByteArrayToBitArray(t).CopyTo(temp, index);
                index += (t.Length * 8);
            }
            else
            {
                Util.ConvertIntToBitArray(0, 16).CopyTo(temp, index);
                index += 16;
            }

            // The only fixed-width field. It sits between the fork ID and the product key, so it
            // starts right after the first two strings.
            Util.ConvertIntToBitArray(this.productId, 32).CopyTo(temp, index);
            index += 32;

            if (!String.IsNullOrEmpty(this.productKey))
            {
                Util.ConvertIntToBitArray((uint)this.productKey.Length, 16).CopyTo(temp, index);
                index += 16;
                byte[] t = ASCIIEncoding.ASCII.GetBytes(this.productKey);
                Util.ConvertByteArrayToBitArray(t).CopyTo(temp, index);
                index += (t.Length * 8);
            }
            else
            {
                Util.ConvertIntToBitArray(0, 16).CopyTo(temp, index);
                index += 16;
            }

            if (!String.IsNullOrEmpty(this.productPwd))
            {
                Util.ConvertIntToBitArray((uint)this.productPwd.Length, 16).CopyTo(temp, index);
                index += 16;
                byte[] t = ASCIIEncoding.ASCII.GetBytes(this.productPwd);
                Util.ConvertByteArrayToBitArray(t).CopyTo(temp, index);
                index += (t.Length * 8);
            }
            else
            {
                Util.ConvertIntToBitArray(0, 16).CopyTo(temp, index);
                index += 16;
            }

            if (!String.IsNullOrEmpty(this.deviceImei))
            {
                Util.ConvertIntToBitArray((uint)this.deviceImei.Length, 16).CopyTo(temp, index);
                index += 16;
                byte[] t = ASCIIEncoding.ASCII.GetBytes(this.deviceImei);
                Util.ConvertByteArrayToBitArray(t).CopyTo(temp, index);
                index += (t.Length * 8);
            }
            else
            {
                Util.ConvertIntToBitArray(0, 16).CopyTo(temp, index);
                index += 16;
            }

            if (!String.IsNullOrEmpty(this.devicePwd))
            {
                Util.ConvertIntToBitArray((uint)this.devicePwd.Length, 16).CopyTo(temp, index);
                index += 16;
                byte[] t = ASCIIEncoding.ASCII.GetBytes(this.devicePwd);
                Util.ConvertByteArrayToBitArray(t).CopyTo(temp, index);
                index += (t.Length * 8);
            }
            else
            {
                Util.ConvertIntToBitArray(0, 16).CopyTo(temp, index);
                index += 16;
            }

            if (!String.IsNullOrEmpty(this.mqttServerLink))
            {
                Util.ConvertIntToBitArray((uint)this.mqttServerLink.Length, 16).CopyTo(temp, index);
                index += 16;
                byte[] t = ASCIIEncoding.ASCII.GetBytes(this.mqttServerLink);
                Util.ConvertByteArrayToBitArray(t).CopyTo(temp, index);
                index += (t.Length * 8);
            }
            else
            {
                Util.ConvertIntToBitArray(0, 16).CopyTo(temp, index);
                index += 16;
            }

            // With every string empty the payload is 7 × 2 + 4 = 18 bytes, and each non-empty
            // string adds its character count.
            bool[] temp2 = new bool[index];
            Array.Copy(temp, 0, temp2, 0, index);
            this.cData = Util.ConvertBitArrayToByteArray(temp2);
            this.m = cData.Length;
        }

        public override void ackUnpack()
        {
            // Only codes 0 and 1 get text. A reply that is not exactly one byte leaves RtCode and
            // RtMsg unchanged.
            Dictionary<byte, string> rtTemp = new Dictionary<byte, string>() { { 0x00, "Success." }, { 0x01, "Other error." } };

            if (cData != null && cData.Length == 1)
            {
                this.RtCode = cData[0];
                if (rtTemp.ContainsKey(this.RtCode)) this.RtMsg = rtTemp[this.RtCode];
            }
        }
    }
}
