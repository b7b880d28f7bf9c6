/*
 * Encodes and decodes the reader's framed messages and is the base of the per-command message
 * classes. A subclass constructor sets msgType, pack fills cData and m from its properties, and
 * toBytes then builds head, type, optional address, length, body and a CRC-16 over every byte
 * after the head. On receipt, the byte-array constructor splits a frame into the same fields and
 * keeps the CRC-covered span for checkCRC. ackUnpack(byte[]) then hands a body to the subclass
 * parser, which sets RtCode and RtMsg.
 */
using DrataVel.Reader.Api.Utils;
using System;
using System.Collections;
namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Base frame layout: head byte 0x5A, 4 message-type bytes, an optional RS-485 address byte, a
    /// 16-bit body length m, m body bytes, then a 2-byte CRC.
    /// </summary>
    [Serializable()]
    public class Message
    {
        /// <summary>
        /// Frame start byte; toBytes writes it first, and both CRC spans skip it.
        /// </summary>
        public static byte head = 0x5A;

        /// <summary>
        /// Type bytes; their mt_13 bit decides whether a decoded frame carries an address byte.
        /// </summary>
        public MsgType msgType;
        /// <summary>
        /// Written only when toBytes is called with is485 true; read by the decode constructor only
        /// when msgType.mt_13 is "1".
        /// </summary>
        private byte rs485Address = 0;
        /// <summary>
        /// Body length as carried in the 16-bit length field; pack overrides set it to
        /// cData.Length, and toBytes writes the body only when the two agree.
        /// </summary>
        protected int m;
        /// <summary>
        /// The body length under the name some messages use; the same field as m.
        /// </summary>
        protected int len { get => m; set => m = value; }
        public byte[] cData;
        /// <summary>
        /// Two CRC bytes: read from the frame by the decode constructor, computed by toBytes.
        /// </summary>
        protected byte[] n;
        /// <summary>
        /// Frame bytes the CRC covers, from after the head byte to before the CRC; set only by the
        /// decode constructor, so checkCRC returns false on messages built for sending.
        /// </summary>
        private byte[] crcData;
        public byte[] msgData;
        /// <summary>
        /// Capacity in bytes of the scratch bit buffers: toBytes and the pack overrides allocate
        /// BUFFER_SIZE * 8 bits, so an encoded frame or body must fit within 1056 bytes.
        /// </summary>
        public static int BUFFER_SIZE = 1056;
        /// <summary>
        /// Bytes before the body when there is no RS-485 address: head, 4 type bytes, 2 length bytes.
        /// </summary>
        public const int HEAD_PACKAGE_COUNT = 7;

        /// <summary>
        /// 0xff and the default text stay in place until an ackUnpack override records a reply.
        /// </summary>
        private byte rtCode = 0xff;
        private string rtMsg = "unkonw error.";

        public byte Rs485Address
        {
            get { return rs485Address; }
            set { rs485Address = value; }
        }


        /// <summary>
        /// result status code, 0x00 on success
        /// </summary>
        public byte RtCode
        {
            get { return rtCode; }
            set { rtCode = value; }
        }

        /// <summary>
        /// result description
        /// </summary>
        public string RtMsg
        {
            get { return rtMsg; }
            set { rtMsg = value; }
        }

        public Message()
        {

        }

        /// <summary>
        /// decode,message constructor
        /// </summary>
        public Message(byte[] data)
        {
            // Any failure, including null data or a frame too short to slice, is logged and
            // swallowed, leaving the fields filled so far; n is then still null, so checkCRC
            // returns false.
            try
            {
                if (null == data)
                {
                    throw new Exception("data can not be null.");
                }
                msgData = data;
                // Length - 3 drops the head byte and the two trailing CRC bytes; e.g. a 10-byte
                // frame with a 1-byte body gives 7 CRC-covered bytes, indexes 1 to 7.
                crcData = new byte[data.Length - 3];
                System.Array.Copy(data, 1, crcData, 0, crcData.Length);
                byte[] _msgType = new byte[4];
                System.Array.Copy(data, 1, _msgType, 0, _msgType.Length);

                msgType = new MsgType(_msgType);
                BitArray baData = Util.ConvertByteArrayToBitArray(data);
                // The bit cursor starts at 40, past the head byte and the 4 type bytes; the later
                // copies rely on CalculateVal advancing it past each field it reads.
                int start = 40;
                if (msgType.mt_13.Equals("1"))
                {
                    rs485Address = (byte)Util.CalculateVal(ref baData, ref start, 8);
                }

                // Without an address byte, start moves from 40 to 56, so the body begins at byte 7
                // (HEAD_PACKAGE_COUNT); with an address byte it begins at byte 8.
                m = (ushort)Util.CalculateVal(ref baData, ref start, 16);
                // A zero length leaves cData null, and the CRC is read straight after the length
                // field.
                if (m > 0)
                {
                    cData = new byte[m];
                    System.Array.Copy(data, start / 8, cData, 0, cData.Length);
                    start += (8 * cData.Length);
                }
                n = new byte[2];
                System.Array.Copy(data, start / 8, n, 0, n.Length);
            }
            catch (Exception ex)
            {
                DrataVel.Reader.Api.Utils.Log.Error("Message unpacking error :" + ex.Message);

            }
        }

        public byte[] toBytes()
        {
            // Encodes without the RS-485 address byte.
            return toBytes(false);
        }

        /// <summary>
        /// convert Message encoding into byte[]
        /// </summary>
        public byte[] toBytes(bool is485)
        {
            byte[] msgAll = null;
            int vp = 0;
            // Scratch bit buffer; vp counts the bits written and decides how many are kept.
            bool[] v = new bool[BUFFER_SIZE * 8 + 1];

            Util.ConvertByteToBitArray(head).CopyTo(v, vp); vp += 8;
            Util.ConvertByteArrayToBitArray(msgType.toBytes()).CopyTo(v, vp); vp += 32;
            // Whether the address is included comes from the argument alone, not from msgType.
            if (is485)
            {
                Util.ConvertByteToBitArray(rs485Address).CopyTo(v, vp); vp += 8;
            }
            Util.ConvertIntToBitArray((uint)m, 16).CopyTo(v, vp); vp += 16;
            // The body is written only when its length matches m; otherwise the length field still
            // says m but no body bytes follow, so pack must run before toBytes.
            if (cData != null && 0 != cData.Length && cData.Length == m)
            {
                Util.ConvertByteArrayToBitArray(cData).CopyTo(v, vp); vp += (8 * cData.Length);
            }
            bool[] temp = new bool[vp];

            System.Array.Copy(v, 0, temp, 0, vp);
            byte[] headerAndBody = Util.ConvertBitArrayToByteArray(temp);
            // The CRC covers every byte after the head byte, the same span the decode constructor
            // keeps in crcData.
            byte[] crcInput = new byte[headerAndBody.Length - 1];
            System.Array.Copy(headerAndBody, 1, crcInput, 0, crcInput.Length);

            n = CRC16Util.makeCrc16_1021(crcInput);
            Util.ConvertByteArrayToBitArray(n).CopyTo(v, vp); vp += (8 * n.Length);
            bool[] _temp = new bool[vp];
            System.Array.Copy(v, 0, _temp, 0, vp);
            msgAll = Util.ConvertBitArrayToByteArray(_temp);
            // Keeps the encoded frame so toString reports it.
            msgData = msgAll;
            return msgAll;
        }

        /// <summary>
        /// encode,virtual method
        /// </summary>
        public virtual void pack()
        {
            // Base messages carry no body, so toBytes writes a zero length and no body bytes.
            m = 0x00;
        }

        /// <summary>
        /// decode,virtual method
        /// </summary>
        public virtual void ackUnpack()
        {
        }

        public virtual void ackUnpack(byte[] data)
        {
            // Stores the received body so the parameterless override can parse it from cData.
            cData = data;
            ackUnpack();
        }

        /// <summary>
        /// CRC check
        /// </summary>
        public bool checkCRC()
        {

            try
            {
                // Both values come only from a decoded frame; otherwise the result is false.
                if (null != crcData && null != n)
                {
                    byte[] _crc = CRC16Util.makeCrc16_1021(crcData);
                    // Compares byte by byte over the computed CRC length; any mismatch or
                    // exception returns false.
                    for (int i = 0; i < _crc.Length; i++)
                    {
                        if (n[i] != _crc[i])
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            catch { }
            return false;
        }


        #region to string
        public string toString()
        {
            // Hex of the last frame decoded or encoded; msgData stays null on a fresh message
            // until toBytes runs.
            return Util.BytesToHexString(msgData);
        }

        #endregion

    }

}
