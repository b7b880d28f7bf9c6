/*
 * Builds a request with no body fields and decodes the reply into per-lock state bytes. The
 * constructor sets only the message type and a zero body length. ackUnpack turns each reply byte,
 * in order, into an entry of DicLockState keyed from 1 upward.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppGetFentavexLock : Message
    {
        #region private property
        /// <summary>
        /// Lock state. (0-closed, 1-open) 
        /// </summary>
        private Dictionary<int, Byte> dicLockState;
        #endregion

        #region public property
        /// <summary>
        /// Lock state. (0-closed, 1-open)
        /// </summary>
        public Dictionary<int, Byte> DicLockState
        {
            get { return dicLockState; }
            set { dicLockState = value; }
        }
        #endregion
        public MsgAppGetFentavexLock()
        {
            try
            {
                this.msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x81;
                this.m = 0;
            }
            catch
            { }
        }

        #region 消息解包
        public override void ackUnpack()
        {
            if (null != cData && cData.Length > 0)
            {
                int start = 0;
                BitArray barryCdata = Util.ConvertByteArrayToBitArray(cData);
                dicLockState = new Dictionary<int, byte>();

                // At most 12 entries are read. A 5-byte reply gives keys 1 to 5, because the loop
                // stops once the bit cursor passes the last byte.
                for (int i = 1; i <= 12; i++)
                {
                    if (start / 8 >= cData.Length)
                    {
                        break;
                    }
                    Byte lockStat = (byte)Util.CalculateVal(ref barryCdata, ref start, 8);
                    dicLockState.Add(i, lockStat);
                }
                // RtCode becomes 0 for any non-empty reply; a null or empty reply leaves RtCode
                // and DicLockState untouched.
                this.RtCode = 0;
            }
        }
        #endregion
    }
}
