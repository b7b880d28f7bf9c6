using System;
using System.Collections.Generic;
using System.Globalization;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class MsgAppSetReaderTime : Message
    {
        #region property
        private DateTime systemTime = DateTime.Now;
        public DateTime SystemTime
        {
            get { return systemTime; }
            set { systemTime = value; }
        }
        #endregion
        public MsgAppSetReaderTime()
        {
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0001";
                this.msgType.msgId = 16;
                this.m = 0;
            }
            catch { }
        }

        public override void pack()
        {
            bool[] temp = new bool[Message.BUFFER_SIZE * 8];
            int index = 0;

            // A local SystemTime is taken to UTC, so it gives seconds since 1970 UTC. A time before
            // that is negative, and uint.Parse rejects it.
            double secondsSinceEpoch = (systemTime.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            // InvariantCulture keeps '.' as the decimal separator that the Split relies on. "f4"
            // always yields four fraction digits, so secondsParts[1] exists.
            string[] secondsParts = secondsSinceEpoch.ToString("f4", CultureInfo.InvariantCulture).Split('.');
            uint sec = uint.Parse(secondsParts[0]);
            uint usec = uint.Parse(secondsParts[1]) * 100;

            // Sent as two 32-bit values, seconds first and then the sub-second part: 8 bytes in
            // all.
            Util.ConvertIntToBitArray(sec, 32).CopyTo(temp, index);
            index += 32;

            Util.ConvertIntToBitArray(usec, 32).CopyTo(temp, index);
            index += 32;

            bool[] temp2 = new bool[index];
            Array.Copy(temp, 0, temp2, 0, index);
            this.cData = Util.ConvertBitArrayToByteArray(temp2);
            this.m = cData.Length;
        }

        public override void ackUnpack()
        {
            Dictionary<byte, string> rtTemp = new Dictionary<byte, string>() { { 0x00, "Success." }, { 0x01, "Failure." } };

            if (cData != null && cData.Length == 1)
            {
                this.RtCode = cData[0];
                if (rtTemp.ContainsKey(this.RtCode)) this.RtMsg = rtTemp[this.RtCode];
            }
        }
    }
}
