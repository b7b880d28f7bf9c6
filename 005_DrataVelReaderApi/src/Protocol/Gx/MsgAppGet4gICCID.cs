/*
 * Requests the SIM card ICCID, sending no payload, and reads it from the reply as a
 * length-prefixed ASCII string. On any non-empty reply ackUnpack sets Iccid and then sets RtCode
 * to 0x00.
 */
using System;
using System.Collections;
using System.Text;

// »ñÈ¡SIM¿¨ICCID
namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppGet4gICCID : Message
    {
        private string iccid;//ICCID ×Ö·û´®

        public string Iccid
        {
            get { return iccid; }
            set { iccid = value; }
        }


        public MsgAppGet4gICCID()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 98;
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
                if ((currentPos / 8) < cData.Length)
                {
                    // The reply starts with a 16-bit length followed by that many ASCII bytes. For
                    // example, a length of 20 copies bytes 2 to 21 of cData into Iccid.
                    ushort clen = (ushort)Utils.Util.CalculateVal(ref bits, ref currentPos, 16);
                    // A zero length leaves Iccid at its previous value, which is null until a
                    // reply supplies one, while RtCode is still set to 0x00.
                    if (clen > 0)
                    {
                        byte[] cbuf = new byte[clen];
                        Array.Copy(cData, currentPos / 8, cbuf, 0, clen);
                        iccid = Encoding.ASCII.GetString(cbuf);
                        currentPos = currentPos + (clen * 8);
                    }
                }
                RtCode = 0x00;



            }

        }
    }
}
