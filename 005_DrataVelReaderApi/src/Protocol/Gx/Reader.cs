/*
 * Builds request bodies and parses reply bodies for a set of reader settings, one class per
 * setting, each deriving from Message. Each constructor puts mt_8_11 and a msgId on a new MsgType
 * and sets the body length m to zero. Each pack() writes its fields bit by bit into a scratch bool
 * array of Message.BUFFER_SIZE * 8 entries. It then trims the array to the bits written, converts
 * them to the byte array cData and stores that length in m. Most ackUnpack() methods take the
 * first byte of cData as RtCode, with a text in RtMsg when the code is known, and some also decode
 * tagged values after it. The temperature reader instead reads values from the first byte and sets
 * RtCode to zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Protocol;
using DrataVel.Reader.Api.Protocol.Gx;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Reads or sets a group of network and device parameters in one message. In a set body, only
    /// parameters that differ from their "not given" defaults are sent, each as a one-byte tag
    /// followed by its value. The reply uses the same tags, so ackUnpack fills whichever properties
    /// the reader reports.
    /// </summary>
    public class MsgAppSzszOnOff : Message
    {
        /// <summary>
        /// Becomes the first body byte. Only the value 1 makes pack append parameters; any other
        /// value sends a one-byte body.
        /// </summary>
        private byte rwType;
        /// <summary>
        /// 设置/读取 0x00 读取 1 设置
        /// </summary>
        public byte RwType
        {
            get { return rwType; }
            set { rwType = value; }
        }
        /// <summary>
        /// 0xFF marks the value as not given and keeps tag 1 out of the set body. A reply carrying
        /// tag 1 overwrites it.
        /// </summary>
        private byte onOff = 0xFF;
        /// <summary>
        /// 设置/读取 0x00 关闭 0x01 打开 其他 忽略
        /// </summary>
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        /// <summary>
        /// Null or empty keeps tag 2 out of the set body. Otherwise pack writes one byte per
        /// dot-separated part.
        /// </summary>
        private string remoteIp;
        /// <summary>
        /// 设置/读取 eg:192.168.0.1 socket
        /// </summary>
        public string RemoteIp
        {
            get { return remoteIp; }
            set { remoteIp = value; }
        }
        /// <summary>
        /// 0xFFFF marks the port as not given and keeps tag 3 out of the set body.
        /// </summary>
        private UInt16 remotePort = 0xFFFF;
        /// <summary>
        /// 设置/读取 [1,65535] socket
        /// </summary>
        public UInt16 RemotePort
        {
            get { return remotePort; }
            set { remotePort = value; }
        }
        /// <summary>
        /// 0xFFFF marks the channel as not given and keeps tag 4 out of the set body.
        /// </summary>
        private UInt16 channelNo = 0xFFFF;
        /// <summary>
        /// 设置/读取 频道号
        /// </summary>
        public UInt16 ChannelNo
        {
            get { return channelNo; }
            set { channelNo = value; }
        }

        /// <summary>
        /// Null or empty keeps tag 5 out. Otherwise it is sent as a 16-bit length followed by its
        /// ASCII bytes.
        /// </summary>
        private String cipher;
        /// <summary>
        /// 设置/读取 字符串
        /// </summary>
        public string Cipher
        {
            get { return cipher; }
            set { cipher = value; }
        }
        
        /// <summary>
        /// Null or empty keeps tag 6 out. Otherwise it is sent like the cipher: a 16-bit length,
        /// then its ASCII bytes.
        /// </summary>
        private string serialNo;
        /// <summary>
        /// 设置/读取 string 设备序列号
        /// </summary>
        public string SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; }
        }

        /// <summary>
        /// 0xFFFFFFFF means "not given": pack skips tag 16 then, like the other defaults.
        /// </summary>
        private UInt32 rebootTimer = 0xFFFFFFFF;
        /// <summary>
        /// 设置/读取 UINT32 重启时间
        /// </summary>
        public UInt32 RebootTimer
        {
            get { return rebootTimer; }
            set { rebootTimer = value; }
        }

        /// <summary>
        /// Leaves m at zero until pack computes the real body length.
        /// </summary>
        public MsgAppSzszOnOff()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 100;
                m = 0;
            }
            catch
            {
            }
        }

        public override void pack()
        {
            // The scratch buffer holds the largest allowed body, and i counts the bits actually
            // written. CopyTo throws if a value would run past the buffer's end.
            bool[] bits = new bool[Message.BUFFER_SIZE * 8];
            int i = 0;
            Util.ConvertIntToBitArray(rwType, 8).CopyTo(bits, i);
            i += 8;
            // Parameters go out in a fixed tag order, 1 to 6 and then 16. Each tag is one byte
            // placed before its value.
            if (1 == rwType)
            {
                if (0xff != this.onOff)
                {
                    Util.ConvertIntToBitArray(1u, 8).CopyTo(bits, i);
                    i += 8;
                    Util.ConvertIntToBitArray((UInt32)(this.onOff), 8).CopyTo(bits, i);
                    i += 8;
                }
                if (!string.IsNullOrEmpty(remoteIp))
                {
                    Util.ConvertIntToBitArray(2u, 8).CopyTo(bits, i);
                    i += 8;
                    // Each part goes through Convert.ToByte, which throws FormatException for
                    // non-digits and OverflowException above 255. The reply parser reads exactly
                    // four octets for tag 2, so a four-part address keeps both sides aligned.
                    foreach (var ipStr in this.remoteIp.Split('.'))
                    {
                        Util.ConvertIntToBitArray(Convert.ToByte(ipStr), 8).CopyTo(bits, i);
                        i += 8;
                    }
                }
                if (0xffff != remotePort)
                {
                    Util.ConvertIntToBitArray(3u, 8).CopyTo(bits, i);
                    i += 8;
                    Util.ConvertIntToBitArray((UInt32)(this.remotePort), 16).CopyTo(bits, i);
                    i += 16;
                }
                if (0xffff != channelNo)
                {
                    Util.ConvertIntToBitArray(4u, 8).CopyTo(bits, i);
                    i += 8;
                    Util.ConvertIntToBitArray((UInt32)(this.channelNo), 16).CopyTo(bits, i);
                    i += 16;
                }
                if (!string.IsNullOrEmpty(cipher))
                {
                    Util.ConvertIntToBitArray(5u, 8).CopyTo(bits, i);
                    i += 8;
                    // The length counts characters. ASCII encoding yields one byte per character,
                    // with non-ASCII characters becoming '?', so this length matches the number of
                    // bytes copied next.
                    Util.ConvertIntToBitArray((UInt32)(this.cipher.Length), 16).CopyTo(bits, i);
                    i += 16;
                    byte[] encode = System.Text.Encoding.ASCII.GetBytes(this.cipher);
                    Util.ConvertByteArrayToBitArray(encode).CopyTo(bits, i);
                    i += encode.Length * 8;
                }
                if (!string.IsNullOrEmpty(serialNo))
                {
                    Util.ConvertIntToBitArray(6u, 8).CopyTo(bits, i);
                    i += 8;
                    Util.ConvertIntToBitArray((UInt32)(this.serialNo.Length), 16).CopyTo(bits, i);
                    i += 16;
                    byte[] encode = System.Text.Encoding.ASCII.GetBytes(this.serialNo);
                    Util.ConvertByteArrayToBitArray(encode).CopyTo(bits, i);
                    i += encode.Length * 8;
                }
                // Tag 16 closes the set body, five bytes including the tag, when RebootTimer
                // is not at its 0xFFFFFFFF default.
                if (0xFFFFFFFF != rebootTimer)
                {
                    Util.ConvertIntToBitArray(16u, 8).CopyTo(bits, i);
                    i += 8;
                    Util.ConvertIntToBitArray(this.rebootTimer, 32).CopyTo(bits, i);
                    i += 32;
                }
            }
            // Only the i bits written are kept, so cData carries none of the unused scratch space.
            // Every field here is a whole number of bytes, so i is always a multiple of 8.
            bool[] tBits = new bool[i];
            Array.Copy(bits, 0, tBits, 0, i);
            cData = Util.ConvertBitArrayToByteArray(tBits);
            // m mirrors the byte length of the packed body.
            m = cData.Length;
        }

        /// <summary>
        /// Example: reply bytes 00 01 01 give RtCode 0 and "Success.". Tag 1 at bit 8 then sets
        /// OnOff to 1 and moves index to 24; 24 / 8 = 3 is not below 3, so the loop ends.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, string> map = new Dictionary<byte, string>{
            { (byte)(0x00), "Success." },
            { (byte)(0x01), "Other error." }
            };
            if (null != cData && cData.Length != 0)
            {
                // The first byte is the result code. A code outside the map leaves RtMsg as it
                // was.
                RtCode = cData[0];
                if (map.ContainsKey(RtCode))
                {
                    RtMsg = map[RtCode];
                }
                // At least a tag and a one-byte value must follow the code before anything is
                // decoded, hence three bytes.
                if (cData.Length >= 3)
                {
                    BitArray tBitArray = Util.ConvertByteArrayToBitArray(cData);
                    int index = 8;
                    // The loop runs while the bit cursor still points inside cData. CalculateVal
                    // takes index by ref and moves it past each value it reads, which is what lets
                    // the loop advance.
                    while ((index / 8) < cData.Length)
                    {
                        // A tag with no matching case consumes only its own byte, and the next
                        // byte is then read as a tag.
                        var paramType = Util.CalculateVal(ref tBitArray, ref index, 8);
                        switch (paramType)
                        {
                            case 1:
                                OnOff = (byte)Util.CalculateVal(ref tBitArray, ref index, 8);
                                break;
                            case 2:
                                RemoteIp = ((byte)Util.CalculateVal(ref tBitArray, ref index, 8)).ToString()
                                    + "." + ((byte)Util.CalculateVal(ref tBitArray, ref index, 8)).ToString()
                                    + "." + ((byte)Util.CalculateVal(ref tBitArray, ref index, 8)).ToString()
                                    + "." + ((byte)Util.CalculateVal(ref tBitArray, ref index, 8)).ToString();
                                break;
                            case 3:
                                RemotePort = (ushort)Util.CalculateVal(ref tBitArray, ref index, 16);
                                break;
                            case 4:
                                ChannelNo = (ushort)Util.CalculateVal(ref tBitArray, ref index, 16);
                                break;
                            case 5:
                                UInt16 tLen = (UInt16)Util.CalculateVal(ref tBitArray, ref index, 16);
                                if (tLen > 0)
                                {
                                    byte[] tBuf = new byte[tLen];
                                    // String bytes are copied straight from cData at the cursor's
                                    // byte offset. The cursor is then moved by hand because
                                    // Array.Copy does not touch index. A zero length leaves the
                                    // property unchanged, and a length past the end of cData makes
                                    // Array.Copy throw.
                                    Array.Copy(cData, index / 8, tBuf, 0, tLen);
                                    Cipher = System.Text.Encoding.ASCII.GetString(tBuf);
                                    index += 8 * tLen;
                                }
                                break;
                            case 6:
                                UInt16 tLen2 = (UInt16)Util.CalculateVal(ref tBitArray, ref index, 16);
                                if (tLen2 > 0)
                                {
                                    byte[] tBuf = new byte[tLen2];
                                    Array.Copy(cData, index / 8, tBuf, 0, tLen2);
                                    SerialNo = System.Text.Encoding.ASCII.GetString(tBuf);
                                    index += 8 * tLen2;
                                }
                                break;
                            // Tag 16 carries a 32-bit value, so it takes the next four bytes.
                            case 16:
                                RebootTimer = (uint)Util.CalculateVal(ref tBitArray, ref index, 32);
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sends the sgType byte and, only when sgType is 1, tag 1 followed by the onOff byte. The
    /// reply is a result code, optionally followed by a tag and the current value.
    /// </summary>
    [Serializable]
    public class MsgAppTcpHighSpeed : Message
    {
        byte sgType;
        public byte SgType
        {
            get { return sgType; }
            set { sgType = value; }
        }
        byte onOff;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }

        public MsgAppTcpHighSpeed()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 25;
                m = 0;
            }
            catch
            {
            }
        }

        public override void pack()
        {
            bool[] bits = new bool[Message.BUFFER_SIZE * 8];
            int i = 0;
            Util.ConvertIntToBitArray(sgType, 8).CopyTo(bits, i);
            i += 8;
            // With sgType 1 the body is three bytes: 1, 1 and onOff. Any other sgType gives a
            // one-byte body.
            if (1 == sgType)
            {
                Util.ConvertIntToBitArray(1u, 8).CopyTo(bits, i);
                i += 8;
                Util.ConvertIntToBitArray((UInt32)(onOff), 8).CopyTo(bits, i);
                i += 8;
            }

            bool[] tBits = new bool[i];
            Array.Copy(bits, 0, tBits, 0, i);
            cData = Util.ConvertBitArrayToByteArray(tBits);
            m = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, string> map = new Dictionary<byte, string>{
            { (byte)(0x00), "Success." },
            { (byte)(0x01), "Other error." }
            };
            if (null != cData && cData.Length != 0)
            {
                RtCode = cData[0];
                if (map.ContainsKey(RtCode))
                {
                    RtMsg = map[RtCode];
                }
                // With more than two bytes, the second byte is read and dropped without checking
                // its tag value, and the third becomes OnOff.
                if (cData.Length > 2)
                {
                    BitArray tBitArray = Util.ConvertByteArrayToBitArray(cData);
                    int index = 8;
                    Util.CalculateVal(ref tBitArray, ref index, 8);
                    OnOff = (byte)Util.CalculateVal(ref tBitArray, ref index, 8);
                }
            }
        }

    }
    /// <summary>
    /// Sends a 32-bit antennaEnable value, the password bytes decoded from a hex string, and
    /// optionally a filter. The reply is a single result code with its own table of texts.
    /// </summary>
    [Serializable]
    public class MsgBaseDestoryGJb : Message
    {
        private UInt32 antennaEnable;
        public UInt32 AntennaEnable
        {
            get { return antennaEnable; }
            set { antennaEnable = value; }
        }
        private string hexPassword;
        public string HexPassword
        {
            get { return hexPassword; }
            set { hexPassword = value; }
        }
        private ParamEpcFilter filter = null;
        public ParamEpcFilter Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        public MsgBaseDestoryGJb()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 99;
                m = 0;
            }
            catch
            {
            }
        }

        public override void pack()
        {
            bool[] bits = new bool[Message.BUFFER_SIZE * 8];
            int i = 0;

            Util.ConvertIntToBitArray(antennaEnable, 32).CopyTo(bits, i);
            i += 32;
            // The password bytes have no length prefix, so the filter tag follows directly after
            // however many bytes the hex string yields.
            byte[] tBuf = Util.ConvertHexStringToByteArray(hexPassword);
            Util.ConvertByteArrayToBitArray(tBuf).CopyTo(bits, i);
            i += 8 * tBuf.Length;
            // Without a filter, the body ends right after the password bytes.
            if (null != filter)
            {
                Util.ConvertIntToBitArray(1u, 8).CopyTo(bits, i);
                i += 8;
                tBuf = filter.toBytes();
                // The 16-bit length field carries the byte count of filter.toBytes(), written
                // before the bytes themselves.
                Util.ConvertIntToBitArray((UInt32)tBuf.Length, 16).CopyTo(bits, i);
                i += 16;
                Util.ConvertByteArrayToBitArray(tBuf).CopyTo(bits, i);
                i += 8 * tBuf.Length;
            }

            bool[] tBits = new bool[i];
            Array.Copy(bits, 0, tBits, 0, i);
            cData = Util.ConvertBitArrayToByteArray(tBits);
            m = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, string> map = new Dictionary<byte, string>
            {
                {(byte)0x00, "Success."},
                {(byte)0x01, "Port parameter error."},
                {(byte)0x02, "Filter parameter error."},
                {(byte)0x03, "CRC check error."},
                {(byte)0x04, "Underpower error."},
                {(byte)0x05, "Access password error."},
                {(byte)0x06, "Permission denied."},
                {(byte)0x07, "Identify failure."},
                {(byte)0x08, "Other error."},
                {(byte)0x09, "Label is missing."},
                {(byte)0x0A, "Command error."},
             };
            // Only a reply of exactly one byte is decoded. Any other length leaves RtCode and
            // RtMsg untouched.
            if (null != cData && cData.Length == 1)
            {
                RtCode = cData[0];
                if (map.ContainsKey(RtCode))
                {
                    RtMsg = map[RtCode];
                }
            }
        }
    }

    /// <summary>
    /// Queries the temperature control settings together with the current temperature. Its reply
    /// carries values rather than a result code.
    /// </summary>
    public class MsgAppGetTemperatureControl : Message
    {
        private byte onOff;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        private Int16 threshold;
        public Int16 Threshold
        {
            get { return threshold; }
            set { threshold = value; }
        }
        private byte action;
        public byte Action
        {
            get { return action; }
            set { action = value; }
        }
        private Int16 temperature;
        public Int16 Temperature
        {
            get { return temperature; }
            set { temperature = value; }
        }

        public MsgAppGetTemperatureControl()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 97;
                m = 0;
            }
            catch
            {
            }
        }

        /// <summary>
        /// pack writes nothing. cData stays as it was and m stays at the zero the constructor set.
        /// </summary>
        public override void pack()
        {
        }

        public override void ackUnpack()
        {
            // The reply is read from the first byte: onOff (1 byte), threshold (2), action (1) and
            // temperature (2), six bytes in all. Any non-empty cData is accepted, and RtCode is
            // then set to 0 because the reply has no code byte.
            if (null != cData && cData.Length != 0)
            {
                int index = 0;
                BitArray tBitArray = Util.ConvertByteArrayToBitArray(cData);
                onOff = (byte)Util.CalculateVal(ref tBitArray, ref index, 8);
                // In the default unchecked context, the short cast turns the 16-bit value 0xFFF6
                // (65526) into -10, so negative readings come back signed.
                threshold = (short)Util.CalculateVal(ref tBitArray, ref index, 16);
                action = (byte)Util.CalculateVal(ref tBitArray, ref index, 8);
                temperature = (short)Util.CalculateVal(ref tBitArray, ref index, 16);
                RtCode = 0x00;
            }
        }
    }

    /// <summary>
    /// Sends a fixed four-byte body: the onOff byte, a 16-bit threshold and the action byte. The
    /// reply is a one-byte result code.
    /// </summary>
    public class MsgAppSetTemperatureControl : Message
    {
        private byte onOff;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        private Int16 threshold;
        public Int16 Threshold
        {
            get { return threshold; }
            set { threshold = value; }
        }
        private byte action;
        public byte Action
        {
            get { return action; }
            set { action = value; }
        }

        public MsgAppSetTemperatureControl()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 96;
                m = 0;
            }
            catch
            {
            }
        }

        public override void pack()
        {
            bool[] bits = new bool[Message.BUFFER_SIZE * 8];
            int i = 0;
            Util.ConvertIntToBitArray(onOff, 8).CopyTo(bits, i);
            i += 8;
            // Masking keeps the low 16 bits of the sign-extended value. For example, -10 becomes
            // 0xFFF6, which MsgAppGetTemperatureControl reads back as -10.
            Util.ConvertIntToBitArray((uint)(this.threshold & 0xFFFF), 16).CopyTo(bits, i);
            i += 16;
            Util.ConvertIntToBitArray(action, 8).CopyTo(bits, i);
            i += 8;

            bool[] tBits = new bool[i];
            Array.Copy(bits, 0, tBits, 0, i);
            cData = Util.ConvertBitArrayToByteArray(tBits);
            m = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, string> map = new Dictionary<byte, string>{
            { (byte)(0x00), "Success." },
            { (byte)(0x01), "parameter error." }
            };
            // Only a reply of exactly one byte is decoded. Any other length leaves RtCode and
            // RtMsg untouched.
            if (null != cData && cData.Length == 1)
            {
                RtCode = cData[0];
                if (map.ContainsKey(RtCode))
                {
                    RtMsg = map[RtCode];
                }
            }

        }
    }

    /// <summary>
    /// Reads or sets USB keyboard output options using the same layout as MsgAppSzszOnOff: a type
    /// byte, then tagged values only when the type is 1. In a set body, tags 1, 3 and 4 are always
    /// written. Tags 2, 5 and 6 are written only when their value is not the 0xFF or 0xFFFF
    /// default.
    /// </summary>
    public class MsgAppUsbKeyboard : Message
    {
        private byte rwType;
        public byte RwType
        {
            get { return rwType; }
            set { rwType = value; }
        }
        private byte onOff;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        /// <summary>
        /// 0xFF marks the value as not given and keeps tag 2 out of the set body.
        /// </summary>
        private byte encode = 0xFF;
        public byte Encode
        {
            get { return encode; }
            set { encode = value; }
        }
        /// <summary>
        /// The default is the empty string, which pack still sends as tag 3 with a zero length
        /// rather than leaving it out.
        /// </summary>
        private string prefix = "";
        public string Prefix
        {
            get { return prefix; }
            set { prefix = value; }
        }
        private string suffix = "";
        public string Suffix
        {
            get { return suffix; }
            set { suffix = value; }
        }
        /// <summary>
        /// 0xFFFF keeps tag 5 out of the set body. 0xFFFF on synUpPWTime does the same for tag 6.
        /// </summary>
        private UInt16 enterSleepTime = 0xFFFF;
        public UInt16 EnterSleepTime
        {
            get { return enterSleepTime; }
            set { enterSleepTime = value; }
        }
        private UInt16 synUpPWTime = 0xFFFF;
        public UInt16 SynUpPWTime
        {
            get { return synUpPWTime; }
            set { synUpPWTime = value; }
        }

        public MsgAppUsbKeyboard()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 43;
                m = 0;
            }
            catch
            {
            }
        }

        public override void pack()
        {
            bool[] bits = new bool[Message.BUFFER_SIZE * 8];
            int i = 0;
            Util.ConvertIntToBitArray(rwType, 8).CopyTo(bits, i);
            i += 8;
            // Example: rwType 1, onOff 1, prefix "ab", with the rest at their defaults. That gives
            // 1 + (1+1) + (1+2+2) + (1+2) = 11 bytes.
            if (1 == rwType)
            {
                // Tag 1 has no default check, so every set body carries the current onOff value.
                Util.ConvertIntToBitArray(1u, 8).CopyTo(bits, i);
                i += 8;
                Util.ConvertIntToBitArray(onOff, 8).CopyTo(bits, i);
                i += 8;

                if (0xFF != encode)
                {
                    Util.ConvertIntToBitArray(2u, 8).CopyTo(bits, i);
                    i += 8;
                    Util.ConvertIntToBitArray(encode, 8).CopyTo(bits, i);
                    i += 8;
                }
                if (!string.IsNullOrEmpty(prefix))
                {
                    Util.ConvertIntToBitArray(3u, 8).CopyTo(bits, i);
                    i += 8;
                    Util.ConvertIntToBitArray((uint)prefix.Length, 16).CopyTo(bits, i);
                    i += 16;
                    byte[] b = System.Text.Encoding.ASCII.GetBytes(prefix);
                    Util.ConvertByteArrayToBitArray(b).CopyTo(bits, i);
                    i += b.Length * 8;
                }
                else
                {
                    Util.ConvertIntToBitArray(3u, 8).CopyTo(bits, i);
                    i += 8;
                    Util.ConvertIntToBitArray(0, 16).CopyTo(bits, i);
                    i += 16;
                }
                if (!string.IsNullOrEmpty(suffix))
                {
                    Util.ConvertIntToBitArray(4u, 8).CopyTo(bits, i);
                    i += 8;
                    Util.ConvertIntToBitArray((uint)suffix.Length, 16).CopyTo(bits, i);
                    i += 16;
                    byte[] b = System.Text.Encoding.ASCII.GetBytes(suffix);
                    Util.ConvertByteArrayToBitArray(b).CopyTo(bits, i);
                    i += b.Length * 8;
                }
                else
                {
                    Util.ConvertIntToBitArray(4u, 8).CopyTo(bits, i);
                    i += 8;
                    Util.ConvertIntToBitArray(0, 16).CopyTo(bits, i);
                    i += 16;
                }
                if (0xFFFF != enterSleepTime)
                {
                    Util.ConvertIntToBitArray(5u, 8).CopyTo(bits, i);
                    i += 8;
                    Util.ConvertIntToBitArray(enterSleepTime, 16).CopyTo(bits, i);
                    i += 16;
                }
                if (0xFFFF != synUpPWTime)
                {
                    Util.ConvertIntToBitArray(6u, 8).CopyTo(bits, i);
                    i += 8;
                    Util.ConvertIntToBitArray(synUpPWTime, 16).CopyTo(bits, i);
                    i += 16;
                }
            }
            bool[] tBits = new bool[i];
            Array.Copy(bits, 0, tBits, 0, i);
            cData = Util.ConvertBitArrayToByteArray(tBits);
            m = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, string> map = new Dictionary<byte, string>{
            { (byte)(0x00), "Success." },
            { (byte)(0x01), "Other error." }
            };
            if (null != cData && cData.Length != 0)
            {
                RtCode = cData[0];
                if (map.ContainsKey(RtCode))
                {
                    RtMsg = map[RtCode];
                }
                // At least a tag and a one-byte value must follow the code before the tags are
                // decoded.
                if (cData.Length >= 3)
                {
                    BitArray tBitArray = Util.ConvertByteArrayToBitArray(cData);
                    int index = 8;
                    while ((index / 8) < cData.Length)
                    {
                        var paramType = Util.CalculateVal(ref tBitArray, ref index, 8);
                        switch (paramType)
                        {
                            case 1:
                                OnOff = (byte)Util.CalculateVal(ref tBitArray, ref index, 8);
                                break;
                            case 2:
                                Encode = (byte)Util.CalculateVal(ref tBitArray, ref index, 8);
                                break;
                            case 3:
                                UInt16 tLen = (UInt16)Util.CalculateVal(ref tBitArray, ref index, 16);
                                // A zero-length prefix in the reply leaves the current prefix
                                // untouched, so a value set earlier on this object remains.
                                if (tLen > 0)
                                {
                                    byte[] tBuf = new byte[tLen];
                                    Array.Copy(cData, index / 8, tBuf, 0, tLen);
                                    prefix = System.Text.Encoding.ASCII.GetString(tBuf);
                                    index += 8 * tLen;
                                }
                                break;
                            case 4:
                                UInt16 tLen2 = (UInt16)Util.CalculateVal(ref tBitArray, ref index, 16);
                                if (tLen2 > 0)
                                {
                                    byte[] tBuf = new byte[tLen2];
                                    Array.Copy(cData, index / 8, tBuf, 0, tLen2);
                                    Suffix = System.Text.Encoding.ASCII.GetString(tBuf);
                                    index += 8 * tLen2;
                                }
                                break;
                            case 5:
                                EnterSleepTime = (ushort)Util.CalculateVal(ref tBitArray, ref index, 16);
                                break;
                            case 6:
                                SynUpPWTime = (ushort)Util.CalculateVal(ref tBitArray, ref index, 16);
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads or sets one on/off value. The type byte comes first, and tag 1 plus the value follow
    /// only when the type is 1.
    /// </summary>
    public class MsgAppWifiRoamingDetection : Message
    {
        private byte rwType;
        public byte RwType
        {
            get { return rwType; }
            set { rwType = value; }
        }

        private byte onOff;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }

        public MsgAppWifiRoamingDetection()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 74;
                m = 0;
            }
            catch
            {
            }
        }

        public override void pack()
        {
            bool[] bits = new bool[Message.BUFFER_SIZE * 8];
            int i = 0;
            Util.ConvertIntToBitArray(rwType, 8).CopyTo(bits, i);
            i += 8;
            if (1 == rwType)
            {

                Util.ConvertIntToBitArray(1u, 8).CopyTo(bits, i);
                i += 8;
                Util.ConvertIntToBitArray(onOff, 8).CopyTo(bits, i);
                i += 8;
            }
            bool[] tBits = new bool[i];
            Array.Copy(bits, 0, tBits, 0, i);
            cData = Util.ConvertBitArrayToByteArray(tBits);
            m = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, string> map = new Dictionary<byte, string>{
            { (byte)(0x00), "Success." },
            { (byte)(0x01), "Other error." }
            };
            if (null != cData && cData.Length != 0)
            {
                RtCode = cData[0];
                if (map.ContainsKey(RtCode))
                {
                    RtMsg = map[RtCode];
                }
                // The byte after the code is taken as the tag and not checked. The third byte
                // becomes OnOff.
                if (cData.Length >= 3)
                {
                    BitArray tBitArray = Util.ConvertByteArrayToBitArray(cData);
                    int index = 8;
                    Util.CalculateVal(ref tBitArray, ref index, 8);
                    OnOff = (byte)Util.CalculateVal(ref tBitArray, ref index, 8);
                }
            }

        }
    }

    /// <summary>
    /// Same shape as MsgAppWifiRoamingDetection, but uses msgId 75.
    /// </summary>
    public class MsgAppWatchDog : Message
    {
        private byte rwType;
        public byte RwType
        {
            get { return rwType; }
            set { rwType = value; }
        }
        private byte onOff;
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        public MsgAppWatchDog()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 75;
                m = 0;
            }
            catch
            {
            }
        }

        public override void pack()
        {
            bool[] bits = new bool[Message.BUFFER_SIZE * 8];
            int i = 0;
            Util.ConvertIntToBitArray(rwType, 8).CopyTo(bits, i);
            i += 8;
            if (1 == rwType)
            {
                Util.ConvertIntToBitArray(1u, 8).CopyTo(bits, i);
                i += 8;
                Util.ConvertIntToBitArray(onOff, 8).CopyTo(bits, i);
                i += 8;
            }
            bool[] tBits = new bool[i];
            Array.Copy(bits, 0, tBits, 0, i);
            cData = Util.ConvertBitArrayToByteArray(tBits);
            m = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, string> map = new Dictionary<byte, string>{
            { (byte)(0x00), "Success." },
            { (byte)(0x01), "Other error." }
            };
            if (null != cData && cData.Length != 0)
            {
                RtCode = cData[0];
                if (map.ContainsKey(RtCode))
                {
                    RtMsg = map[RtCode];
                }
                // A reply of three or more bytes carries the current state in its third byte. The
                // second byte, the tag, is skipped without checking.
                if (cData.Length >= 3)
                {
                    BitArray tBitArray = Util.ConvertByteArrayToBitArray(cData);
                    int index = 8;
                    Util.CalculateVal(ref tBitArray, ref index, 8);
                    OnOff = (byte)Util.CalculateVal(ref tBitArray, ref index, 8);
                }
            }
        }
    }
}
