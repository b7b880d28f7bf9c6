/*
 * Decodes the reply to an inventory-interval query: a switch byte followed by two 16-bit times.
 * Only the reply side is handled here; no request body is packed by this class.
 */
using System;
using System.Collections;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 获取盘存间隔时间
    /// </summary>
    public class MsgBaseGetInventoryInterval : Message
    {
        /// <summary>
        /// 开关命令
        /// </summary>
        private byte onOff;

        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }
        /// <summary>
        /// 命令间隔时间
        /// </summary>
        private ushort intervalTime;

        public UInt16 IntervalTime
        {
            get { return intervalTime; }
            set { intervalTime = value; }
        }
        /// <summary>
        /// 保连接时间
        /// </summary>
        private ushort inventoryTime;

        public UInt16 InventoryTime
        {
            get { return inventoryTime; }
            set { inventoryTime = value; }
        }
        public MsgBaseGetInventoryInterval()
        {
        }

        public override void ackUnpack()
        {
            if (null != this.cData && this.cData.Length != 0)
            {
                int _counter2 = 0;
                BitArray newBit2 = Util.ConvertByteArrayToBitArray(this.cData);
                // Fields sit at bit offsets 0, 8 and 24, so a full reply is 5 bytes. RtCode is
                // forced to 0 because the reply carries no return code, and an empty reply leaves
                // every field unchanged.
                onOff = (byte)Util.CalculateVal(ref newBit2, ref _counter2, 8);
                intervalTime = (UInt16)Util.CalculateVal(ref newBit2, ref _counter2, 16);
                inventoryTime = (UInt16)Util.CalculateVal(ref newBit2, ref _counter2, 16);

                RtCode = 0;
            }
        }
    }
}
