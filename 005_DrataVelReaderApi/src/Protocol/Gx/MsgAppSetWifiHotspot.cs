/*
 * Builds the payload that sets the Wi-Fi access-point details and reads the one-byte reply. pack
 * writes the SSID as a 16-bit byte count followed by its UTF-8 bytes. Up to three optional tagged
 * fields follow: tag 1 with the password as a 16-bit count and ASCII bytes, tag 2 with the
 * one-byte auth type, and tag 3 with the one-byte encryption type. The password is sent only when
 * non-empty, and the two type fields only when they are not 0xFF, their default.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 配置AP模式下的信息
    /// </summary>
    public class MsgAppSetWifiHotspot : Message
    {
        // 参数
        public string Essid
        {
            get { return essid; }
            set { essid = value; }
        }
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        /// <summary>
        /// open/shared
        ///        0       open
        ///        1       shared
        ///        2       wpa
        ///        3       wpa2
        ///        255     not set
        /// </summary>
        public byte AuthType
        {
            get { return authType; }
            set { authType = value; }
        }
        /// <summary>
        /// open/shared模式下无效
        /// 0       none
        /// 1       wep64
        /// 2       wep128
        /// 3       tkip
        /// 4       aes
        /// 255     not set
        /// </summary>
        public byte EncryptionType
        {
            get { return encryptionType; }
            set { encryptionType = value; }
        }
        private string essid;

        private string password;

        /// <summary>
        /// 0xFF is the unset marker tested in pack. Leaving either type at 0xFF omits its tag from
        /// the payload.
        /// </summary>
        private byte authType = 0xFF;

        private byte encryptionType = 0xFF;
        public MsgAppSetWifiHotspot()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x33;
                m = 0;
            }
            catch
            {
            }
        }

        public override void pack()
        {
            bool[] send = new bool[Message.BUFFER_SIZE * 8];
            int l = 0;

            //SSID
            byte[] ssid = Encoding.UTF8.GetBytes(essid);
            Util.ConvertIntToBitArray((uint)ssid.Length, 16).CopyTo(send, l);
            l += 16;
            Util.ConvertByteArrayToBitArray(ssid).CopyTo(send, l);
            l += 8 * ssid.Length;

            //密码
            if (!string.IsNullOrEmpty(password))
            {
                Util.ConvertIntToBitArray(0x01, 8).CopyTo(send, l);
                l += 8;

                // Encoding.ASCII writes one byte per char and replaces non-ASCII characters with
                // '?'. The count therefore equals the password's char length.
                byte[] key = Encoding.ASCII.GetBytes(password);
                Util.ConvertIntToBitArray((uint)key.Length, 16).CopyTo(send, l);
                l += 16;
                Util.ConvertByteArrayToBitArray(key).CopyTo(send, l);
                l += 8 * key.Length;
            }

            //认证模式
            if (authType != 0xFF)
            {
                Util.ConvertIntToBitArray(0x02, 8).CopyTo(send, l);
                l += 8;

                Util.ConvertIntToBitArray(authType, 8).CopyTo(send, l);
                l += 8;
            }

            //加密类型
            if (encryptionType != 0xFF)
            {
                Util.ConvertIntToBitArray(0x03, 8).CopyTo(send, l);
                l += 8;


                Util.ConvertIntToBitArray(encryptionType, 8).CopyTo(send, l);
                l += 8;
            }

            // Trims the buffer to the bytes actually written, so the optional fields left out take
            // no space.
            bool[] send2 = new bool[l];
            Array.Copy(send, 0, send2, 0, l);

            cData = Util.ConvertBitArrayToByteArray(send2);
            m = cData.Length;
        }
        public override void ackUnpack()
        {
            Dictionary<byte, string> rtMsgLists = new Dictionary<byte, string>();
            rtMsgLists.Add(0x00, "Success.");
            rtMsgLists.Add(0x01, "Other error.");

            // Only a one-byte reply is read. Codes 0 and 1 set RtMsg, while other codes set RtCode
            // alone.
            if (cData != null && cData.Length == 1)
            {
                RtCode = cData[0];
                if (rtMsgLists.ContainsKey(RtCode))
                {
                    RtMsg = rtMsgLists[RtCode];
                }
            }
        }
    }
}
