/*
 * Starts a hotspot search, which carries no parameters, and reads the one-byte reply. pack writes
 * nothing, so m keeps the 0 set in the constructor. A one-byte reply sets RtCode, and codes 0 and
 * 1 also set RtMsg. Replies of any other length change nothing.
 */
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// 开始热点搜索，注意要在AP模式下执行
    /// </summary>
    public class MsgAppSetWifiHotspotSearch : Message
    {

        public MsgAppSetWifiHotspotSearch()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x31;
                m = 0;
            }
            catch
            {
            }
        }

        public override void pack()
        {
        }
        public override void ackUnpack()
        {
            Dictionary<byte, string> rtMsgLists = new Dictionary<byte, string>();
            rtMsgLists.Add(0x00, "Success.");
            rtMsgLists.Add(0x01, "no support.");

            if (cData != null && cData.Length == 1)
            {
                RtCode = cData[0];
                if (rtMsgLists.ContainsKey(RtCode))
                {
                    RtMsg = rtMsgLists[RtCode];
                }
            }
        }
    }
}
