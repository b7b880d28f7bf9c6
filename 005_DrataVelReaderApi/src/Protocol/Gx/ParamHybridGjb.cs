/*
 * Builds the parameter data field for a hybrid read in GJB mode as a series of optional tagged
 * entries, each led by a one-byte tag. Tags 1, 2, 3, 5 and 255 can appear, always in that order,
 * with tag 4 never written. Tag 3 uses the same ParamEpcReadUserdata type as the EPC mode. Null
 * sub-parameters, a null or empty password and a cycle count of 0 are skipped, so a fresh instance
 * produces no entries.
 */
using System;


using DrataVel.Reader.Api.Utils;
using DrataVel.Reader.Api.Protocol.Gx;

namespace DrataVel.Reader.Api.Protocol.Gx 
{
    /// <summary>
    /// 混合识别标签国军标模式
    /// </summary>
    [Serializable]
    public class ParamHybridGjb : Parameter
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
        private ParamEpcReadUserdata readUserdata = null;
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
        public ParamEpcReadUserdata ReadUserdata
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

        public ParamHybridGjb() 
        {
        }

        /// <summary>
        /// 参数数据域
        /// </summary>
        /// <returns></returns>
        public override byte[] toBytes()
        {
            // p tracks the bits written into a buffer of Message.BUFFER_SIZE bytes. Entries whose
            // total exceeds that size make a CopyTo throw.
            bool[] bitArray = new bool[Message.BUFFER_SIZE * Util.BYTEBITS];
            int p = 0;
            byte[] fieldBytes;
            if (filter != null)
            {
                // Tag 1 is followed by the filter's byte count as 16 bits and then its bytes. For
                // example, a 5-byte filter gives 1 + 2 + 5 = 8 bytes.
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
                // The TID read bytes follow tag 2 with no length prefix.
                Util.ConvertIntToBitArray(2, 8).CopyTo(bitArray, p);
                p += 8;
                fieldBytes = readTid.toBytes();
                Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(bitArray, p);
                p += Util.BYTEBITS * fieldBytes.Length;
            }
            if (readUserdata != null)
            {
                // Tag 3 likewise has no length; the user-data sub-parameter's own bytes must show
                // where it ends.
                Util.ConvertIntToBitArray(3, 8).CopyTo(bitArray, p);
                p += 8;
                fieldBytes = readUserdata.toBytes();
                Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(bitArray, p);
                p += Util.BYTEBITS * fieldBytes.Length;
            }
            if (!String.IsNullOrEmpty(hexPassword))
            {
                // The hex password is converted on each call, so its length decides the entry
                // size, for example 1 + 4 bytes for an 8-digit hex string.
                Util.ConvertIntToBitArray(5, 8).CopyTo(bitArray, p);
                p += 8;
                fieldBytes = Util.ConvertHexStringToByteArray(hexPassword);
                Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(bitArray, p);
                p += Util.BYTEBITS * fieldBytes.Length;
            }
            if (cycleCount != 0)
            {
                // Tag 255 with a single count byte; a count of 0 writes nothing.
                Util.ConvertIntToBitArray(255, 8).CopyTo(bitArray, p);
                p += 8;
                Util.ConvertIntToBitArray(cycleCount, 8).CopyTo(bitArray, p);
                p += 8;
            }
            // Trims the buffer to the p bits written, always a whole number of bytes since every
            // field is 8 or 16 bits.
            bool[] usedBits = new bool[p];
            Array.Copy(bitArray, 0, usedBits, 0, p);

            return Util.ConvertBitArrayToByteArray(usedBits);
        }
    }
}
