/*
 * Decodes a key event report from a 12-byte layout: a 16-bit key code, a 16-bit key value, then
 * two 32-bit time fields that ackUnpack turns into TriggerTime. A null or empty cData leaves every
 * field as it was and RtCode unset, so TriggerTime keeps its construction-time value.
 */
using System;
using System.Globalization;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class LogAppIoKey:Message
    {
        public ushort KeyCode
        {
            get { return this.keyCode; }
            set { this.keyCode = value; }
        }

        public ushort KeyValue
        {
            get { return this.keyValue; }
            set { this.keyValue = value; }
        }

        public DateTime TriggerTime
        {
            //add 1970-1-1 00:00:00
            get { return this.triggerTime; }
            set { this.triggerTime = value; }
        }

        private ushort keyCode;
        private ushort keyValue;
        /// <summary>
        /// Starts as the local clock time at construction and is replaced only when ackUnpack
        /// decodes a non-empty payload.
        /// </summary>
        private DateTime triggerTime = DateTime.Now;

        public LogAppIoKey()
        {
        }

        public override void pack()
        {

        }


        public override void ackUnpack()
        {
            if (this.cData != null && this.cData.Length != 0)
            {
                int offset = 0;
                var adata = Util.ConvertByteArrayToBitArray(cData);
                keyCode = (ushort)Util.CalculateVal(ref adata, ref offset, 16);
                keyValue = (ushort)Util.CalculateVal(ref adata, ref offset, 16);
                // Seconds since the epoch; in the second field, integer division drops the last
                // three digits, so 24999 and 24000 both give .024.
                var s = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                var us = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                DateTime dt1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                // The second time field is divided by 1000 and written as three fraction digits,
                // so s=1600000000 and us=24000 give 1600000000.024 seconds after the UTC epoch,
                // shown in local time.
                triggerTime = dt1970.AddSeconds(Double.Parse(s.ToString() + "." + (us / 1000).ToString("D3"), CultureInfo.InvariantCulture)).ToLocalTime();
                RtCode = 0;
            }
        }
    }
}
