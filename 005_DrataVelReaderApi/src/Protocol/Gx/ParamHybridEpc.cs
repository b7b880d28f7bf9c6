/*
 * Builds the parameter data field for a hybrid EPC read command as a series of optional tagged
 * entries. Each entry starts with a one-byte tag (1 to 10, 18 to 22 or 255) followed by its value.
 * Sub-parameters and the password are included when set. Byte options are included only when they
 * differ from their off value, or, for the three extension bytes, only when they equal 1. toBytes
 * writes the entries in a fixed tag order into a bit buffer sized from Message.BUFFER_SIZE, then
 * trims it to the bits used. HexWriteData and BwriteData both feed the one byte array that tag 21
 * sends.
 */
using System;


using DrataVel.Reader.Api.Utils;
using DrataVel.Reader.Api.Protocol.Gx;

namespace DrataVel.Reader.Api.Protocol.Gx 
{
    /// <summary>
    /// 混合识别标签(3代标准模式)
    /// </summary>
    [Serializable]
    public class ParamHybridEpc : Parameter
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
        /// 预留区读取
        /// </summary>
        private ParamEpcReadReserved readReserved = null;
        /// <summary>
        /// 密码
        /// </summary>
        private string hexPassword = null;
        /// <summary>
        /// EPC区写入
        /// </summary>
        private ParamEpcBlock epcBlock = null;
        /// <summary>
        /// Monza QT 扩展
        /// </summary>
        private byte monzaQtPeek = 0xff;
        /// <summary>
        /// Magnus S3 扩展
        /// </summary>
        private byte magnusS3 = 0xff;
        /// <summary>
        /// EMSensor 扩展
        /// </summary>
        private byte emSensor = 0xff;        
        /// <summary>
        /// 4代识别模式
        /// </summary>
        private byte ctesiusMode = 0xff;
        /// <summary>
        /// XPC辅助开关
        /// </summary>
        private byte xor = 0x00;
        /// <summary>
        /// 4代DES/ECB开关
        /// </summary>
        private byte desEcb = 0x00;
        /// <summary>
        /// Memory area for tag 21. The default 0xff leaves the whole entry out of toBytes; any
        /// other value sends the area, WriteStart and any write bytes.
        /// </summary>
        private byte writeArea = 0xff;
        /// <summary>
        /// Start address sent as a 16-bit value in tag 21. If WriteArea is set while this keeps its
        /// default, 0xffff is sent as the start.
        /// </summary>
        private UInt16 writeStart = 0xffff;          
        /// <summary>
        /// Fast ID开关
        /// </summary>
        private byte fastId = 0x00;
        /// <summary>
        /// 标签聚焦开关
        /// </summary>
        private byte tagFoucs = 0x00;
        /// <summary>
        /// 4代写入数据
        /// </summary>
        private String hexWriteData = null;
        /// <summary>
        /// Bytes actually sent as write data under tag 21. They are filled either by the
        /// HexWriteData setter or directly through BwriteData, whichever ran last.
        /// </summary>
        private byte[] bwriteData = null;
        /// <summary>
        /// Quanray扩展
        /// </summary>
        private byte quanrayMode = 0xff;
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
        /// 预留区读取
        /// </summary>
        public ParamEpcReadReserved ReadReserved
        {
            get { return readReserved; }
            set { readReserved = value; }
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
        /// EPC区写入
        /// </summary>
        public ParamEpcBlock EpcBlock
        {
            get { return epcBlock; }
            set { epcBlock = value; }
        }
        /// <summary>
        /// Monza QT 扩展
        /// </summary>
        public byte MonzaQtPeek
        {
            // Only the value 1 makes toBytes emit tag 6. The default 0xff, 0, or any other value
            // leaves the entry out.
            get { return monzaQtPeek; }
            set { monzaQtPeek = value; }
        }
        /// <summary>
        /// Magnus S3 扩展
        /// </summary>
        public byte MagnusS3
        {
            // As with MonzaQtPeek, only 1 emits tag 7; every other value omits it.
            get { return magnusS3; }
            set { magnusS3 = value; }
        }
        /// <summary>
        /// EMSensor 扩展
        /// </summary>
        public byte EmSensor
        {
            // Only 1 emits tag 8; every other value omits it.
            get { return emSensor; }
            set { emSensor = value; }
        }        
        /// <summary>
        /// 4代识别模式
        /// </summary>
        public byte CtesiusMode
        {
            // Any value except 0xff emits tag 18 with this byte, so 0 is still sent.
            get { return ctesiusMode; }
            set { ctesiusMode = value; }
        }
        /// <summary>
        /// XPC辅助开关
        /// </summary>
        public byte Xor
        {
            // Any nonzero value emits tag 19. Unlike CtesiusMode, 0 is the off value here.
            get { return xor; }
            set { xor = value; }
        }
        /// <summary>
        /// 4代DES/ECB开关
        /// </summary>
        public byte DesEcb
        {
            get { return desEcb; }
            set { desEcb = value; }
        }
        /// <summary>
        /// Fast ID开关
        /// </summary>
        public byte FastId
        {
            // FastId and TagFoucs travel together in tag 10. If either is nonzero, both bytes are
            // sent, so setting only one sends 0 for the other.
            get { return fastId; }
            set { fastId = value; }
        }
        /// <summary>
        /// 标签聚焦开关
        /// </summary>
        public byte TagFoucs
        {
            get { return tagFoucs; }
            set { tagFoucs = value; }
        }
        public byte WriteArea
        {
            get { return writeArea; }
            set { writeArea = value; }
        }
        public UInt16 WriteStart
        {
            get { return writeStart; }
            set { writeStart = value; }
        }
        /// <summary>
        /// 4代写入数据
        /// </summary>
        public string HexWriteData
        {
            get
            {
               return hexWriteData; 
            }
            // Keeps the hex text and refreshes bwriteData from it. A null or empty string leaves
            // bwriteData holding whatever it had before.
            set 
            {
                hexWriteData = value;
                //写数据转换为字节
                try 
                {
                    if (!string.IsNullOrEmpty(hexWriteData))
                    {
                        // If the conversion throws, the exception is swallowed: hexWriteData holds
                        // the new text while bwriteData keeps its previous bytes.
                        bwriteData = Util.ConvertHexStringToByteArray(hexWriteData);
                    }
                }
                catch
                {
                    
                }
            }
        }
        /// <summary>
        /// Setting bytes here does not update HexWriteData, so the two can disagree. toBytes uses
        /// only these bytes.
        /// </summary>
        public byte[] BwriteData
        {
            get { return bwriteData; }
            set { bwriteData = value; }
        }
        /// <summary>
        /// Quanray扩展
        /// </summary>
        public byte QuanrayMode
        {
            get { return quanrayMode; }
            set { quanrayMode = value; }
        }
        /// <summary>
        /// 循环命令次数
        /// </summary>
        public byte CycleCount
        {
            get { return cycleCount; }
            set { cycleCount = value; }
        }      

        public ParamHybridEpc() 
        {
        }

        /// <summary>
        /// p counts bits written. Entries appear in the order 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 18,
        /// 19, 20, 21, 22, 255. Their total must fit in Message.BUFFER_SIZE bytes, otherwise a
        /// CopyTo throws.
        /// </summary>
        public override byte[] toBytes()
        {
            bool[] bitArray = new bool[Message.BUFFER_SIZE * Util.BYTEBITS];
            int p = 0;
            byte[] fieldBytes;
            if (filter != null)
            {
                // Tag 1 is the only sub-parameter entry with its own 16-bit byte-length prefix.
                // For example, a 6-byte filter yields the tag, the length 6 and the 6 bytes, 1 + 2
                // + 6 = 9 bytes in all.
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
                // Tags 2, 3, 4 and 9 carry no length here. The bytes from the sub-parameter's
                // toBytes follow the tag directly, so each sub-parameter's own encoding must mark
                // its extent.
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
            if (readReserved != null)
            {
                Util.ConvertIntToBitArray(4, 8).CopyTo(bitArray, p);
                p += 8;
                fieldBytes = readReserved.toBytes();
                Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(bitArray, p);
                p += Util.BYTEBITS * fieldBytes.Length;
            }
            if (!String.IsNullOrEmpty(hexPassword))
            {
                Util.ConvertIntToBitArray(5, 8).CopyTo(bitArray, p);
                p += 8;
                // The password hex text is converted when toBytes runs, and its byte count sets
                // the entry size. For example, a 4-byte password adds 1 + 4 = 5 bytes.
                fieldBytes = Util.ConvertHexStringToByteArray(hexPassword);
                Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(bitArray, p);
                p += Util.BYTEBITS * fieldBytes.Length;
            }
            // Because only exactly 0x01 passes, the value byte written after tag 6 is always 1.
            if (monzaQtPeek == 0x01)
            {
                Util.ConvertIntToBitArray(6, 8).CopyTo(bitArray, p);
                p += 8;
                Util.ConvertIntToBitArray(monzaQtPeek, 8).CopyTo(bitArray, p);
                p += 8;
            }
            if (magnusS3 == 1)
            {
                Util.ConvertIntToBitArray(7, 8).CopyTo(bitArray, p);
                p += 8;
                Util.ConvertIntToBitArray(magnusS3, 8).CopyTo(bitArray, p);
                p += 8;
            }
            if (emSensor == 1)
            {
                Util.ConvertIntToBitArray(8, 8).CopyTo(bitArray, p);
                p += 8;
                Util.ConvertIntToBitArray(emSensor, 8).CopyTo(bitArray, p);
                p += 8;
            }
            if (epcBlock != null)
            {
                Util.ConvertIntToBitArray(9, 8).CopyTo(bitArray, p);
                p += 8;
                fieldBytes = epcBlock.toBytes();
                Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(bitArray, p);
                p += Util.BYTEBITS * fieldBytes.Length;
            }            
            // A tag-10 entry is always 3 bytes: the tag, FastId and TagFoucs.
            if (fastId!=0x00 || tagFoucs!=0x00)
            {
                Util.ConvertIntToBitArray(10, 8).CopyTo(bitArray, p);
                p += 8;
                Util.ConvertIntToBitArray(fastId, 8).CopyTo(bitArray, p);
                p += 8;
                Util.ConvertIntToBitArray(tagFoucs, 8).CopyTo(bitArray, p);
                p += 8;
            }            
            // 0xff is the off value for tag 18; 0 is still sent.
            if (ctesiusMode != 0xff)
            {
                Util.ConvertIntToBitArray(18, 8).CopyTo(bitArray, p);
                p += 8;
                Util.ConvertIntToBitArray(ctesiusMode, 8).CopyTo(bitArray, p);
                p += 8;
            }
            if (xor != 0x00)
            {
                Util.ConvertIntToBitArray(19, 8).CopyTo(bitArray, p);
                p += 8;
                Util.ConvertIntToBitArray(xor, 8).CopyTo(bitArray, p);
                p += 8;
            }
            if (desEcb != 0x00)
            {
                Util.ConvertIntToBitArray(20, 8).CopyTo(bitArray, p);
                p += 8;
                Util.ConvertIntToBitArray(desEcb, 8).CopyTo(bitArray, p);
                p += 8;
            }
            //数据长度为0也写入
            if (0xff != writeArea)
            {
                Util.ConvertIntToBitArray(21, 8).CopyTo(bitArray, p);
                p += 8;

                // The length counts the 1-byte area and the 2-byte start, plus any data. For
                // example, 4 data bytes give 3 + 4 = 7, and the whole entry is then 1 + 2 + 7 = 10
                // bytes.
                UInt16 length = 3;

                if (bwriteData != null && bwriteData.Length != 0)
                {
                    length = (UInt16)(3 + bwriteData.Length);
                }
                Util.ConvertIntToBitArray(length, 16).CopyTo(bitArray, p);
                p += 16;
                Util.ConvertIntToBitArray(writeArea, 8).CopyTo(bitArray, p);
                p += 8;
                Util.ConvertIntToBitArray(writeStart, 16).CopyTo(bitArray, p);
                p += 16;

                if (bwriteData != null && bwriteData.Length != 0)
                {
                    Util.ConvertByteArrayToBitArray(bwriteData).CopyTo(bitArray, p);
                    p += Util.BYTEBITS * bwriteData.Length;
                }
            }
            if (0xff != quanrayMode)
            {
                Util.ConvertIntToBitArray(22, 8).CopyTo(bitArray, p);
                p += 8;
                Util.ConvertIntToBitArray(quanrayMode, 8).CopyTo(bitArray, p);
                p += 8;
            }
            // Tag 255 always comes last and is omitted when cycleCount is 0.
            if (cycleCount != 0)
            {
                Util.ConvertIntToBitArray(255, 8).CopyTo(bitArray, p);
                p += 8;
                Util.ConvertIntToBitArray(cycleCount, 8).CopyTo(bitArray, p);
                p += 8;
            }
            // Keeps only the p bits used. Every entry is a whole number of bytes, so p is always a
            // multiple of 8.
            bool[] usedBits = new bool[p];
            Array.Copy(bitArray, 0, usedBits, 0, p);

            return Util.ConvertBitArrayToByteArray(usedBits);
        }
    }
}
