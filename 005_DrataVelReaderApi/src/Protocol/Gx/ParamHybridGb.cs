/*
 * Builds the parameter data field for a hybrid read in GB mode as a series of optional tagged
 * entries, each led by a one-byte tag. Only tags 1, 2, 3, 5 and 255 can appear, in that order. Tag
 * 3 carries a ParamGbReadUserdata rather than the EPC user-data type. Unset sub-parameters, a null
 * or empty password and a zero cycle count are all left out, so a new instance encodes no entries.
 */
using System;

using DrataVel.Reader.Api.Utils;
using DrataVel.Reader.Api.Protocol.Gx;

namespace DrataVel.Reader.Api.Protocol.Gx 
{
    /// <summary>
    /// 混合识别标签(国标模式)
    /// </summary>
    [Serializable]
    public class ParamHybridGb : Parameter
    {
        /// <summary>
        /// Gidt
        /// </summary>
        private ParamEpcFilter filter = null;
        /// <summary>
        /// 读取TID
        /// </summary>
        private ParamEpcReadTid readTid = null;
        /// <summary>
        /// 用户区读取
        /// </summary>
        private ParamGbReadUserdata readUserdata = null;
        /// <summary>
        /// 密码
        /// </summary>
        private string hexPassword = null;
        /// <summary>
        /// 循环命令次数
        /// </summary>
        private byte cycleCount=0;

        /// <summary>
        /// Gidt
        /// </summary>
        public ParamEpcFilter Filter
        {
            get { return filter; }
            set { filter = value; }
        }
        /// <summary>
        /// 读取TID
        /// </summary>
        public ParamEpcReadTid ReadTid
        {
            get { return readTid; }
            set { readTid = value; }
        }
        /// <summary>
        /// 用户区读取
        /// </summary>
        public ParamGbReadUserdata ReadUserdata
        {
            get { return readUserdata; }
            set { readUserdata = value; }
        }
        /// <summary>
        /// 密码
        /// </summary>
        public string HexPassword
        {
            get { return hexPassword; }
            set { hexPassword = value; }
        }

        /// <summary>
        /// 循环命令次数
        /// </summary>
        public byte CycleCount
        {
            get { return cycleCount; }
            set { cycleCount = value; }
        }      

        public ParamHybridGb() 
        {
        }

        /// <summary>
        /// Writes into a bit buffer of Message.BUFFER_SIZE bytes, advancing p by the bits of each
        /// entry. The total must fit, or a CopyTo throws.
        /// </summary>
        public override byte[] toBytes()
        {
            bool[] bitArray = new bool[Message.BUFFER_SIZE * Util.BYTEBITS];
            int p = 0;
            byte[] fieldBytes;
            if (filter != null)
            {
                // Only tag 1 gets a 16-bit byte-length prefix before its bytes. For example, 6
                // filter bytes become 1 + 2 + 6 = 9 bytes.
                Util.ConvertIntToBitArray(1, 8).CopyTo(bitArray, p);
                p += 8;
                fieldBytes = filter.toBytes();
                Util.ConvertIntToBitArray((uint)fieldBytes.Length, 16).CopyTo(bitArray, p);
                p += 16;
                Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(bitArray, p);
                p += Util.BYTEBITS * fieldBytes.Length;
            }
            if (readTid != null)
            {
                // Tags 2 and 3 put the sub-parameter bytes straight after the tag with no length,
                // relying on each sub-parameter's own encoding.
                Util.ConvertIntToBitArray(2, 8).CopyTo(bitArray, p);
                p += 8;
                fieldBytes = readTid.toBytes();
                Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(bitArray, p);
                p += Util.BYTEBITS * fieldBytes.Length;
            }
            if (readUserdata != null)
            {
                Util.ConvertIntToBitArray(3, 8).CopyTo(bitArray, p);
                p += 8;
                fieldBytes = readUserdata.toBytes();
                Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(bitArray, p);
                p += Util.BYTEBITS * fieldBytes.Length;
            }
            if (!String.IsNullOrEmpty(hexPassword))
            {
                // Tag 4 is not used in this mode. The password follows as tag 5, its bytes
                // converted from the hex text when this method runs; a 4-byte password adds 5
                // bytes.
                Util.ConvertIntToBitArray(5, 8).CopyTo(bitArray, p);
                p += 8;
                fieldBytes = Util.ConvertHexStringToByteArray(hexPassword);
                Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(bitArray, p);
                p += Util.BYTEBITS * fieldBytes.Length;
            }
            if (cycleCount != 0)
            {
                // The cycle-count entry, tag 255 plus one byte, is always the last one written.
                Util.ConvertIntToBitArray(255, 8).CopyTo(bitArray, p);
                p += 8;
                Util.ConvertIntToBitArray(cycleCount, 8).CopyTo(bitArray, p);
                p += 8;
            }
            // Keeps only the p used bits. Every entry is whole bytes, so p is a multiple of 8.
            bool[] usedBits = new bool[p];
            Array.Copy(bitArray, 0, usedBits, 0, p);

            return Util.ConvertBitArrayToByteArray(usedBits);
        }
    }
}
