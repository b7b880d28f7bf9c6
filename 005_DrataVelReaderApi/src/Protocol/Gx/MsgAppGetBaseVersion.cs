/*
 * Requests the base version, sending no payload, and stores the four version bytes from the reply.
 * The Version property joins them into a dotted string. ackUnpack accepts only a reply of exactly
 * four bytes.
 */
using System;

//»ñÈ¡»ù´¡°æ±¾ºÅ
namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppGetBaseVersion : Message
    {
        private byte ver1;
        private byte ver2;
        private byte ver3;
        private byte ver4;

        public byte Ver1
        {
            get { return ver1; }
            set { ver1 = value; }
        }

        public byte Ver2
        {
            get { return ver2; }
            set { ver2 = value; }
        }
       
        public byte Ver3
        {
            get { return ver3; }
            set { ver3 = value; }
        }

       
        public byte Ver4
        {
            get { return ver4; }
            set { ver4 = value; }
        }

        public string Version
        {
            get { return ver1.ToString() + '.' + ver2.ToString() + '.' + ver3.ToString() + '.' + ver4.ToString(); }
        }



        public MsgAppGetBaseVersion()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 1;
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
            // A reply that is not exactly four bytes is ignored, leaving the version fields and
            // RtCode unchanged.
            if (cData != null && cData.Length == 4)
            {
                ver1 = cData[0];
                ver2 = cData[1];
                ver3 = cData[2];
                ver4 = cData[3];
                RtCode = 0x00;
            }
        }
    }
}
