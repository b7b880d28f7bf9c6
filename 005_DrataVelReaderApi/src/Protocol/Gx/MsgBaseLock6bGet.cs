/*
 * Builds a query for the lock state of one 6B tag address and reads the reply. pack writes a
 * 32-bit antenna mask, the raw bytes of BMatchTid and a 1-byte lock index. ackUnpack takes the
 * first reply byte as the status code, then reads id/value pairs, storing the value of id 0x01 in
 * LockState.
 */
using System;
using System.Collections.Generic;

using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Utils;


namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 查询6B标签锁定状态
    /// </summary>
    [Serializable]
    public class MsgBaseLock6bGet : Message
    {
        private uint antennaEnable;
        public uint AntennaEnable
        {
            get { return antennaEnable; }
            set { antennaEnable = value; }
        }

        /// <summary>
        /// pack does not read this hex string. Only BMatchTid is written into the command.
        /// </summary>
        private string hexMatchTid;
        /// <summary>
        /// 匹配的标签ID
        /// </summary>
        public string HexMatchTid
        {
            get { return hexMatchTid; }
            set { hexMatchTid = value; }
        }

        private byte[] bMatchTid;
        /// <summary>
        /// 匹配的标签ID
        /// </summary>
        public byte[] BMatchTid
        {
            get { return bMatchTid; }
            set { bMatchTid = value; }
        }

        private byte lockIndex;
        /// <summary>
        /// 锁定地址
        /// </summary>
        public byte LockIndex
        {
            get { return lockIndex; }
            set { lockIndex = value; }
        }

        private byte lockState;
        /// <summary>
        /// 锁标志位
        /// </summary>
        public byte LockState
        {
            get { return lockState; }
            set { lockState = value; }
        }

        public MsgBaseLock6bGet()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = 0x43;
                m = 0;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The command layout is: 32-bit antenna mask, then every byte of bMatchTid, then one
        /// lockIndex byte. With an 8-byte TID the result is 4 + 8 + 1 = 13 bytes.
        /// </summary>
        public override void pack()
        {
            bool[] bArray = new bool[Message.BUFFER_SIZE * 8];
            int len = 0;
            Util.ConvertIntToBitArray(antennaEnable, 32).CopyTo(bArray, len);
            len += 32;
            // bMatchTid must be set before pack, because its length decides where lockIndex is
            // placed.
            Util.ConvertByteArrayToBitArray(bMatchTid).CopyTo(bArray, len);
            len += 8 * bMatchTid.Length;
            Util.ConvertIntToBitArray(lockIndex, 8).CopyTo(bArray, len);
            len += 8;

            bool[] baNewData = new bool[len];
            Array.Copy(bArray, 0, baNewData, 0, len);
            // Trims the staged bits to the written length before turning them into bytes.
            cData = Util.ConvertBitArrayToByteArray(baNewData);
            // m is set to the byte count of the packed cData.
            m = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, string> dicRtCodeMap = new Dictionary<byte, string>
           {
               {(byte)0x00 , "Success."},
               {(byte)0x01 , "Other error."}
           };

            // A null or empty reply leaves RtCode, RtMsg and LockState unchanged. A status code
            // outside the map still updates RtCode, but not RtMsg.
            if (cData != null && cData.Length != 0)
            {
                RtCode = cData[0];
                if (dicRtCodeMap.ContainsKey(RtCode))
                {
                    RtMsg = dicRtCodeMap[RtCode];
                }
                // Parameters start after the status byte.
                int i = 1;
                while (i < cData.Length)
                {
                    byte paramId = cData[i];
                    // Id 0x01 is followed by one lock-state byte. If it repeats, the last value
                    // wins.
                    if (paramId == 0x01)
                    {
                        i++;
                        lockState = cData[i];
                        i++;
                    }
                    else
                    {
                        // Stops at the first id other than 0x01 and ignores any bytes after it.
                        break;
                    }
                }
            }
        }
    }
}
