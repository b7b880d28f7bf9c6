/*
 * Reads or writes the shuttle tag-counting settings as one message whose body is a type byte
 * followed by tagged items. pack writes RwType first and, only when it is 1, appends an item for
 * each setting that differs from its field's default, so unchanged settings are left out.
 * ackUnpack reads a return code and then walks the same tagged items back into the fields, so a
 * reply fills OnOff, KeepTime, SingleSlidingCount, InventoryCount and the command fields. The
 * defaults that mean "leave out" are 0xff, 0xFFFF, 0xff and 0xFFFFFFFF, and null for the command
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 标签清点开关控制
    /// </summary>
    public class MsgAppSlidingInventoryOnOff : Message
    {
        #region 属性
        /// <summary>
        /// 专用标签梭车计数，写入数据标识 ： 1；读取数据标识： 0 
        /// </summary>
        private byte rwType;
        /// <summary>
        /// 专用标签梭车计数，写入数据标识 ： 1；读取数据标识： 0 ，属性访问器
        /// </summary>
        public byte RwType
        {
            get { return rwType; }
            set { rwType = value; }
        }

        /// <summary>
        /// 专用标签梭车计数开关控制  0=关闭，1=开启 
        /// </summary>
        private byte onOff = 0xff;
        /// <summary>
        /// 专用标签梭车计数开关控制  0=关闭，1=开启 ，属性访问器
        /// </summary>
        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }

        /// <summary>
        /// 创建的专用标签保留时间 0（0xFFFF） 
        /// </summary>
        private UInt16 keepTime = 0xFFFF;
        /// <summary>
        /// 创建的专用标签保留时间 0（0xFFFF） ，属性访问器
        /// </summary>
        public UInt16 KeepTime
        {
            get { return keepTime; }
            set { keepTime = value; }
        }

        /// <summary>
        /// 梭车单轮循环中连续盘点次数（0xff） 
        /// </summary>
        private byte singleSlidingCount = 0xff;
        /// <summary>
        /// 梭车单轮循环中连续盘点次数（0xff） ，属性访问器
        /// </summary>
        public byte SingleSlidingCount
        {
            get { return singleSlidingCount; }
            set { singleSlidingCount = value; }
        }

        /// <summary>
        /// 创建的专用标签多次盘点次数 无效 (0xFFFFFFFF) 
        /// </summary>
        private UInt32 inventoryCount = 0xffffffff;
        /// <summary>
        /// 创建的专用标签多次盘点次数 无效 (0xFFFFFFFF) ，属性访问器
        /// </summary>
        public UInt32 InventoryCount
        {
            get { return inventoryCount; }
            set { inventoryCount = value; }
        }



        /// <summary>
        /// 梭车盘点命令
        /// </summary>
        private byte[] bInventoryCommand;
        /// <summary>
        /// 梭车盘点命令 ，属性访问器
        /// </summary>
        public byte[] BInventoryCommand
        {
            get { return bInventoryCommand; }
            set { bInventoryCommand = value; }
        }
        /// <summary>
        /// 自定义盘点命令 
        /// </summary>
        private String inventoryCommand;
        /// <summary>
        /// 自定义盘点命令 ，属性访问器
        /// </summary>
        public String InventoryCommand
        {
            get { return inventoryCommand; }
            set { inventoryCommand = value; }
        }
        #endregion

        #region 构造函数
        public MsgAppSlidingInventoryOnOff()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001"; msgType.msgId = 0x68;
                // The body length starts at zero; pack replaces it with the packed byte count.
                m = 0;
            }
            catch
            { }
        }
        #endregion

        #region 消息打包
        /// <summary>
        /// Each included item is a one-byte tag from 1 to 5, then its value: 8 bits for OnOff and
        /// SingleSlidingCount, 16 for KeepTime and 32 for InventoryCount. The command is a 16-bit
        /// byte count followed by the bytes. For example, RwType 1 with OnOff 1, KeepTime 30 and
        /// the rest at their defaults packs 01, then 01 01, then 02 plus two bytes, six bytes in
        /// all.
        /// </summary>
        public override void pack()
        {
            bool[] booldata = new bool[8 * Message.BUFFER_SIZE];
            int start = 0;
            Util.ConvertIntToBitArray(this.rwType, 8).CopyTo(booldata, start);
            start += 8;

            // With any RwType other than 1, the body is the type byte alone, one byte long,
            // whatever the other fields hold.
            if (0x01 == rwType)
            {
                if (0xff != onOff)
                {
                    Util.ConvertIntToBitArray(1, 8).CopyTo(booldata, start);
                    start += 8;
                    Util.ConvertIntToBitArray(this.onOff, 8).CopyTo(booldata, start);
                    start += 8;
                }
                if (0xFFFF != keepTime)
                {
                    Util.ConvertIntToBitArray(2, 8).CopyTo(booldata, start);
                    start += 8;
                    Util.ConvertIntToBitArray(this.keepTime, 16).CopyTo(booldata, start);
                    start += 16;
                }
                if (0xff != singleSlidingCount)
                {
                    Util.ConvertIntToBitArray(3, 8).CopyTo(booldata, start);
                    start += 8;
                    Util.ConvertIntToBitArray(this.singleSlidingCount, 8).CopyTo(booldata, start);
                    start += 8;
                }
                if (0xffffffff != inventoryCount)
                {
                    Util.ConvertIntToBitArray(4, 8).CopyTo(booldata, start);
                    start += 8;
                    Util.ConvertIntToBitArray(this.inventoryCount, 32).CopyTo(booldata, start);
                    start += 32;
                }
                // Any non-null array is sent, even an empty one, which packs just the tag and a
                // zero count. InventoryCommand, the hex string, is not read here, so only
                // BInventoryCommand affects the request.
                if (this.bInventoryCommand != null)
                {
                    Util.ConvertIntToBitArray(5, 8).CopyTo(booldata, start);
                    start += 8;
                    Util.ConvertIntToBitArray((uint)this.bInventoryCommand.Length, 16).CopyTo(booldata, start);
                    start += 16;
                    Util.ConvertByteArrayToBitArray(this.bInventoryCommand).CopyTo(booldata, start);
                    start += 8 * this.bInventoryCommand.Length;
                }
            }
            // Only the bits actually written are copied out of the BUFFER_SIZE scratch array, so
            // cData and m cover exactly the packed bytes.
            bool[] data = new bool[start];
            Array.Copy(booldata, 0, data, 0, start);
            this.cData = Util.ConvertBitArrayToByteArray(data);
            this.m = cData.Length;
        }
        #endregion

        #region 消息解包
        public override void ackUnpack()
        {
            Dictionary<byte, String> dicErrorOrigin = new Dictionary<byte, string>() { { (byte)0, "Success." }, { (byte)1, "Other error." } };
            if (null != cData && cData.Length > 0)
            {
                // The first reply byte is the return code; codes other than 0 and 1 leave RtMsg as
                // it was.
                this.RtCode = cData[0];
                if (dicErrorOrigin.ContainsKey(this.RtCode))
                {
                    this.RtMsg = dicErrorOrigin[this.RtCode];
                }

                // A one- or two-byte reply carries only the code; from three bytes on, the rest is
                // parsed as tagged items.
                if (cData.Length >= 3)
                {
                    BitArray barryCmdData = Util.ConvertByteArrayToBitArray(cData);
                    // The cursor counts bits, so 8 skips the return-code byte.
                    int start = 8;

                    while ((start / 8) < (cData.Length))
                    {
                        // A tag outside 1 to 5 matches no case, so nothing is consumed after it
                        // and the next byte is read as the following tag.
                        byte subCmdRspType = (byte)Util.CalculateVal(ref barryCmdData, ref start, 8);
                        switch (subCmdRspType)
                        {
                            case 0x01://专用标签清点开关
                                onOff = (byte)Util.CalculateVal(ref barryCmdData, ref start, 8);
                                break;
                            case 0x02:
                                keepTime = (UInt16)Util.CalculateVal(ref barryCmdData, ref start, 16);
                                break;
                            case 0x03:
                                singleSlidingCount = (byte)Util.CalculateVal(ref barryCmdData, ref start, 8);
                                break;
                            case 0x04:
                                inventoryCount = (UInt32)Util.CalculateVal(ref barryCmdData, ref start, 32);
                                break;
                            case 0x05:
                                // For tag 5, the 16-bit count is followed by that many raw bytes.
                                // They are copied straight from cData at the cursor's byte offset
                                // and mirrored as a hex string in InventoryCommand.
                                UInt16 temp = (UInt16)Util.CalculateVal(ref barryCmdData, ref start, 16);
                                // A zero count leaves BInventoryCommand and InventoryCommand as
                                // they were.
                                if (temp > 0)
                                {
                                    bInventoryCommand = new byte[temp];
                                    Array.Copy(cData, start / 8, bInventoryCommand, 0, temp);
                                    inventoryCommand = Util.BytesToHexString(this.bInventoryCommand);
                                }
                                // The cursor is moved past the copied bytes by hand because
                                // Array.Copy does not advance it.
                                start += 8 * temp;
                                break;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
