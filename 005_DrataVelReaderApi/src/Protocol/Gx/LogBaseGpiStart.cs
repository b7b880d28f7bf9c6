using System;
using System.Collections;
using System.IO.Ports;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// GPI Trigger Return Trigger Time
    /// </summary>
    public class LogBaseGpiStart : Message
    {
		#region attribute
        private byte gpiPort;
        private byte level;
        /// <summary>
        /// GPI Port Number
        /// </summary>
        public byte GpiPort
        {
            get { return gpiPort; }
            set { gpiPort = value; }
        }
        /// <summary>
        /// Return port level
        /// </summary>
        public byte Level
        {
            get { return level; }
            set { level = value; }
        }
        /// <summary>
        /// GPI Port Trigger Time
        /// </summary>
        public DateTime TriggerTime
        {
            get { return triggerTime; }
            set { triggerTime = value; }
        }
		#endregion
		/// <summary>
		/// This is the construction time. It stays unchanged when the payload is null or empty.
		/// </summary>
		private DateTime triggerTime = DateTime.Now;
		#region constructor
		public LogBaseGpiStart()
        { }
		#endregion

		#region method

        /// <summary>
        /// Pack command body
        /// </summary>
        public override void pack()
        {

        }

        /// <summary>
        /// Unpacked command response 
        /// </summary>
        public override void ackUnpack()
        {
            if (cData != null && cData.Length != 0)
            {
                int i = 0;
                BitArray bAdata = Util.ConvertByteArrayToBitArray(cData);

                // Layout: port byte, level byte, 32-bit seconds, 32-bit microseconds, 10 bytes in
                // all.
                gpiPort = (byte)Util.CalculateVal(ref bAdata, ref i, 8);
                level = (byte)Util.CalculateVal(ref bAdata, ref i, 8);
                UInt32 tempseconds = (uint)Util.CalculateVal(ref bAdata, ref i, 32);
                UInt32 tempmicroseconds = (uint)Util.CalculateVal(ref bAdata, ref i, 32);

                DateTime dtime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                // For example, 10 seconds and 500000 microseconds give 10.5 seconds after the
                // epoch. The epoch is treated as UTC and the result is moved into the current
                // zone with the offset at the trigger time.
                triggerTime = dtime.AddSeconds(tempseconds + tempmicroseconds / 1000d / 1000d).ToLocalTime();

                // Set to zero whenever any data is present; the payload holds no code.
                RtCode = (byte)0x00;
            }
        }
        #endregion
    }
}
