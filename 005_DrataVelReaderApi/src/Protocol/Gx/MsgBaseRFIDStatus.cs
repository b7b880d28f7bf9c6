/*
 * Reads the reader's RFID status: the constructor sets message class "0010" and id 0xfe, pack
 * writes no payload, and ackUnpack copies the single reply byte into Status.
 */
using System;
using DrataVel.Reader.Api.Utils;


namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgBaseRFIDStatus : Message
    {
        private Int32 status;
        /// <summary>
        /// 1 Succ
        /// 0 Fail
        /// </summary>
        public Int32 Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// This is constructor.
        /// </summary>
        public MsgBaseRFIDStatus()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0010";
                msgType.msgId = (byte)0xfe;
                m = 0;

            }
            catch
            {
            }
        }
        /// <summary>
        /// This is pack.
        /// </summary>
        public override void pack()
        {
        }

        /// <summary>
        /// This is ackUnpack.
        /// </summary>
        public override void ackUnpack()
        {
            // A reply of any length other than exactly one byte leaves Status unchanged, so a new
            // instance keeps 0.
            if (cData != null && cData.Length == 1)
            {
                this.status = cData[0];
            }
        }

    }
}
