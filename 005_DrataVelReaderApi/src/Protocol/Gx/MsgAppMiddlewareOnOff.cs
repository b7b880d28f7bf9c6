using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using DrataVel.Reader.Api.Utils;


namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Middleware
    /// </summary>
    public class MsgAppMiddlewareOnOff : Message
    {
        private byte rwType = 0;
        /// <summary>
        /// Parameter read and write type
        /// </summary>
        public byte RwType
        {
            get { return rwType; }
            set { rwType = value; }
        }
        private byte onOff = 0;
        /// <summary>
        /// On and off; 0: on; 1: off;
        /// </summary>
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        private byte type = 0xff;
        /// <summary>
        /// Invalid = 0xff; 0: VxWorks, 1: Windows, 2: Linux, 3: RsynLinux, 4: Android.
        /// </summary>
        public byte Type
        {
            get { return type; }
            set { type = value; }
        }

        private string url;
        /// <summary>
        /// Hub address, url format ip:port
        /// </summary>
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
        private string username;
        /// <summary>
        /// Username (unused)
        /// </summary>
        public string Username
        {
            get { return username; }
            set { username = value; }
        }
        private string password;
        /// <summary>
        /// Password (unused)
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        private string customId;
        /// <summary>
        /// Client Id (reader customer based specify id)
        /// </summary>
        public string CustomId
        {
            get { return customId; }
            set { customId = value; }
        }

        /// <summary>
        /// This is constructor.
        /// </summary>
        public MsgAppMiddlewareOnOff()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = (byte)0x58;
                m = 0;

            }
            catch
            {
            }
        }
        /// <summary>
        /// This is pack.
        /// </summary>
        public override void pack()
        {
            bool[] bufferBit = new bool[Message.BUFFER_SIZE * 8];
            int position = 0;

            Util.ConvertIntToBitArray(rwType, 8).CopyTo(bufferBit, position);
            position = position + 8;

            if (0x01 == rwType)
            {
                Util.ConvertIntToBitArray(1, 8).CopyTo(bufferBit, position);
                position += 8;
                Util.ConvertIntToBitArray(onOff, 8).CopyTo(bufferBit, position);
                position = position + 8;

                if (type != 0xff)
                {
                    Util.ConvertIntToBitArray(2, 8).CopyTo(bufferBit, position);
                    position += 8;
                    Util.ConvertIntToBitArray(type, 8).CopyTo(bufferBit, position);
                    position = position + 8;
                }

                if (!string.IsNullOrEmpty(url))
                {
                    Util.ConvertIntToBitArray(3, 8).CopyTo(bufferBit, position);
                    position += 8;
                    Util.ConvertIntToBitArray((uint)url.Length, 16).CopyTo(bufferBit, position);
                    position = position + 16;
                    byte[] tmp = Encoding.ASCII.GetBytes(url);
                    Util.ConvertByteArrayToBitArray(tmp).CopyTo(bufferBit, position);
                    position = position + tmp.Length * 8;
                }
                else
                {
                    Util.ConvertIntToBitArray(3, 8).CopyTo(bufferBit, position);
                    position += 8;
                    Util.ConvertIntToBitArray(0, 16).CopyTo(bufferBit, position);
                    position = position + 16;
                }

                if (!string.IsNullOrEmpty(username))
                {
                    Util.ConvertIntToBitArray(4, 8).CopyTo(bufferBit, position);
                    position += 8;
                    Util.ConvertIntToBitArray((uint)username.Length, 16).CopyTo(bufferBit, position);
                    position = position + 16;
                    byte[] tmp = Encoding.ASCII.GetBytes(username);
                    Util.ConvertByteArrayToBitArray(tmp).CopyTo(bufferBit, position);
                    position = position + tmp.Length * 8;
                }
                else
                {
                    Util.ConvertIntToBitArray(4, 8).CopyTo(bufferBit, position);
                    position += 8;
                    Util.ConvertIntToBitArray(0, 16).CopyTo(bufferBit, position);
                    position = position + 16;
                }

                if (!string.IsNullOrEmpty(password))
                {
                    Util.ConvertIntToBitArray(5, 8).CopyTo(bufferBit, position);
                    position += 8;
                    Util.ConvertIntToBitArray((uint)password.Length, 16).CopyTo(bufferBit, position);
                    position = position + 16;
                    byte[] tmp = Encoding.ASCII.GetBytes(password);
                    Util.ConvertByteArrayToBitArray(tmp).CopyTo(bufferBit, position);
                    position = position + tmp.Length * 8;
                }
                else
                {
                    Util.ConvertIntToBitArray(5, 8).CopyTo(bufferBit, position);
                    position += 8;
                    Util.ConvertIntToBitArray(0, 16).CopyTo(bufferBit, position);
                    position = position + 16;
                }

                if (!string.IsNullOrEmpty(customId))
                {
                    Util.ConvertIntToBitArray(6, 8).CopyTo(bufferBit, position);
                    position += 8;
                    Util.ConvertIntToBitArray((uint)customId.Length, 16).CopyTo(bufferBit, position);
                    position = position + 16;
                    byte[] tmp = Encoding.ASCII.GetBytes(customId);
                    Util.ConvertByteArrayToBitArray(tmp).CopyTo(bufferBit, position);
                    position = position + tmp.Length * 8;
                }
                else
                {
                    Util.ConvertIntToBitArray(6, 8).CopyTo(bufferBit, position);
                    position += 8;
                    Util.ConvertIntToBitArray(0, 16).CopyTo(bufferBit, position);
                    position = position + 16;
                }
            }

            bool[] retBit = new bool[position];
            System.Array.Copy(bufferBit, 0, retBit, 0, position);
            cData = Util.ConvertBitArrayToByteArray(retBit);

            m = cData.Length;
        }

        /// <summary>
        /// This is ackUnpack.
        /// </summary>
        public override void ackUnpack()
        {
#if WindowsCE
#else
            Dictionary<byte, string> code = new Dictionary<byte, string>()
            {
                {0x00, "Success." },
                {0x01, "Other error." },
            };
#endif
            if (cData != null && cData.Length > 0)
            {
                RtCode = cData[0];
#if WindowsCE
                RtMsg = "Other error.";
                if (RtCode == 0x00)
                {
                    RtMsg = "Success.";
                }
#else
                if (code.ContainsKey(RtCode))
                {
                    RtMsg = code[RtCode];
                }
#endif

                if (cData.Length >= 3)
                {
                    BitArray bitArrayData = Util.ConvertByteArrayToBitArray(cData);
                    int position = 8;
                    while ((position / 8) < cData.Length)
                    {
                        byte option = (byte)Util.CalculateVal(ref bitArrayData, ref position, 8);
                        switch (option)
                        {
                            case 0x01:
                                {
                                    onOff = (byte)Util.CalculateVal(ref bitArrayData, ref position, 8);
                                }
                                break;
                            case 0x02:
                                {
                                    type = (byte)Util.CalculateVal(ref bitArrayData, ref position, 8);
                                }
                                break;
                            case 0x03:
                                {
                                    ushort length = (ushort)Util.CalculateVal(ref bitArrayData, ref position, 16);
                                    if (length > 0)
                                    {
                                        byte[] tmp = new byte[length];
                                        Array.Copy(cData, position / 8, tmp, 0, length);
                                        url = Encoding.ASCII.GetString(tmp);
                                        position = position + 8 * (int)length;
                                    }
                                }
                                break;
                            case 0x04:
                                {
                                    ushort length = (ushort)Util.CalculateVal(ref bitArrayData, ref position, 16);
                                    if (length > 0)
                                    {
                                        byte[] tmp = new byte[length];
                                        Array.Copy(cData, position / 8, tmp, 0, length);
                                        username = Encoding.ASCII.GetString(tmp);
                                        position = position + 8 * (int)length;
                                    }
                                }
                                break;
                            case 0x05:
                                {
                                    ushort length = (ushort)Util.CalculateVal(ref bitArrayData, ref position, 16);
                                    if (length > 0)
                                    {
                                        byte[] tmp = new byte[length];
                                        Array.Copy(cData, position / 8, tmp, 0, length);
                                        password = Encoding.ASCII.GetString(tmp);
                                        position = position + 8 * (int)length;
                                    }
                                }
                                break;
                            case 0x06:
                                {
                                    ushort length = (ushort)Util.CalculateVal(ref bitArrayData, ref position, 16);
                                    if (length > 0)
                                    {
                                        byte[] tmp = new byte[length];
                                        Array.Copy(cData, position / 8, tmp, 0, length);
                                        customId = Encoding.ASCII.GetString(tmp);
                                        position = position + 8 * (int)length;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }


            }
        }

    }
}
