/*
 * Requests the EAS configuration, sending no payload, and unpacks the reply into the fields. The
 * reply has three fixed fields, then optional length-prefixed match data and match mask, then
 * tagged entries for the match and unmatch actions and the GPI timeout settings. Each step checks
 * that bytes remain, so a shorter reply simply stops early. Fields not present keep their defaults
 * or earlier values, and RtCode is set to 0x00 for any non-empty reply.
 */
using System;
using System.Collections;

//»ñÈ¡EASµÄÅäÖÃ
namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppGetEas : Message
    {
        private byte onOff;
        private byte area;
        private ushort matchStart;
        /// <summary>
        /// The match data and mask are kept both as raw bytes and as a hex string. The string
        /// fields start empty and the byte arrays start null until a reply supplies a non-zero
        /// length.
        /// </summary>
        private string sMatchData = "";
        private byte[] bMatchData = null ;
        private string sMatchMask = "";
        private byte[] bMatchMask = null;
        private ParamEasAction matchAction;
        private ParamEasAction unMatchAction;
        /// <summary>
        /// 0xffff and 0xff are the starting values, kept unless the reply contains tag 3 or tag 4.
        /// </summary>
        private ushort gpiTriggerTimeOut = 0xffff;
        private byte gpiTimeoutAction = 0xff;



        public byte OnOff
        {
            get { return onOff; }
            set { onOff = value; }
        }

        public byte Area
        {
            get { return area; }
            set { area = value; }
        }

        public ushort MatchStart
        {
            get { return matchStart; }
            set { matchStart = value; }
        }

        public string SMatchData
        {
            get { return sMatchData; }
            set { sMatchData = value; }
        }

        public byte[] BMatchData
        {
            get { return bMatchData; }
            set { bMatchData = value; }
        }

        public string SMatchMask
        {
            get { return sMatchMask; }
            set { sMatchMask = value; }
        }

        public byte[] BMatchMask
        {
            get { return bMatchMask; }
            set { bMatchMask = value; }
        }

        public ParamEasAction MatchAction
        {
            get { return matchAction; }
            set { matchAction = value; }
        }


        public ParamEasAction UnMatchAction
        {
            get { return unMatchAction; }
            set { unMatchAction = value; }
        }

        public ushort GpiTriggerTimeOut
        {
            get { return gpiTriggerTimeOut; }
            set { gpiTriggerTimeOut = value; }
        }

        public byte GpiTimeoutAction
        {
            get { return gpiTimeoutAction; }
            set { gpiTimeoutAction = value; }
        }


        public MsgAppGetEas()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 64;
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
            if (cData != null && cData.Length != 0)
            {
                int currentPos = 0;
                BitArray bits = Utils.Util.ConvertByteArrayToBitArray(cData);
                // The first four bytes are always read: OnOff, Area, and a 16-bit MatchStart.
                onOff = (byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8);
                area = (byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8);
                matchStart = (ushort)Utils.Util.CalculateVal(ref bits, ref currentPos, 16);

                // The match data block is read only if bytes remain past MatchStart. It is a
                // 16-bit length and then the raw bytes; a zero length leaves both match data
                // fields as they were.
                if ((currentPos / 8) < cData.Length)
                {           
                    ushort matchDataLen = (ushort)Utils.Util.CalculateVal(ref bits, ref currentPos, 16);
                    if (matchDataLen > 0)
                    {
                        bMatchData = new byte[matchDataLen];
                        Array.Copy(cData, currentPos / 8, bMatchData, 0, matchDataLen);
                        // The hex text is made from the same bytes that are kept in bMatchData, so
                        // the two stay consistent after each reply.
                        sMatchData =  Utils.Util.ConvertByteArrayToHexString(bMatchData);
                        currentPos = currentPos + (matchDataLen * 8);
                    }
                }
                // The mask block has the same length-plus-bytes form and is read only if bytes
                // remain after the match data.
                if((currentPos / 8) < cData.Length)
                {
                    ushort maskDataLen = (ushort)Utils.Util.CalculateVal(ref bits, ref currentPos, 16);
                    if (maskDataLen > 0)
                    {
                        bMatchMask = new byte[maskDataLen];
                        Array.Copy(cData, currentPos / 8, bMatchMask, 0, maskDataLen);
                        sMatchMask = Utils.Util.ConvertByteArrayToHexString(bMatchMask);
                        currentPos = currentPos + (maskDataLen * 8);
                    }
                }
                // Tagged entries fill the rest of the reply, one tag byte each, until currentPos
                // passes the last byte. A tag outside 1 to 4 matches no case, so only its byte is
                // consumed and the next byte is read as a tag.
                while ((currentPos / 8) < cData.Length)
                {
                    byte name = (byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8);
                    switch (name)
                    {
                        // Tag 1 is a 16-bit length followed by that many bytes, which are given to
                        // ParamEasAction as raw bytes. A zero length leaves MatchAction unchanged.
                        // For example, tag 1 with length 4 consumes 1 + 2 + 4 = 7 bytes.
                        case 1:  
                            int actionLen = (ushort)Utils.Util.CalculateVal(ref bits, ref currentPos, 16);
                            if (actionLen > 0)
                            {
                                byte[] buf = new byte[actionLen];
                                Array.Copy(cData, currentPos / 8, buf, 0, actionLen);
                                currentPos = currentPos + (actionLen * 8);
                                matchAction = new ParamEasAction(buf);
                                break;
                            }
                            break;
                        // Tag 2 has the same form as tag 1 but fills UnMatchAction.
                        case 2:
                            int unactionLen = (ushort)Utils.Util.CalculateVal(ref bits, ref currentPos, 16);
                            if (unactionLen > 0)
                            {
                                byte[] buf = new byte[unactionLen];
                                Array.Copy(cData, currentPos / 8, buf, 0, unactionLen);
                                currentPos = currentPos + (unactionLen * 8);
                                unMatchAction = new ParamEasAction(buf);
                                break;
                            }
                            break;
                        // Tags 3 and 4 carry no length: tag 3 is followed by a fixed 16-bit value
                        // and tag 4 by a fixed 8-bit value.
                        case 3:
                            gpiTriggerTimeOut = (ushort)Utils.Util.CalculateVal(ref bits, ref currentPos, 16);
                            break;
                        case 4:
                            gpiTimeoutAction = (byte)Utils.Util.CalculateVal(ref bits, ref currentPos, 8);
                            break;                       
                    }
                }
                RtCode = 0x00;
            }
            
        }
    }
}
