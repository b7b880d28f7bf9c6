using System;
using System.Collections;
using System.IO.Ports;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// All GPIO Status Returned by the Actiavtion Aggregation
    /// </summary>
    public class LogBaseGpiAll : Message
    {
		#region attribute
        private uint gpiAllState;

        /// <summary>
        /// All GPIO Status
        /// </summary>
        public uint GpiAllState
        {
            get { return gpiAllState; }
            set { gpiAllState = value; }
        }

		#endregion

		#region constructor
		public LogBaseGpiAll()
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

                // The whole state is one 32-bit value read from the first four bytes. Any later
                // bytes are ignored.
                gpiAllState = (uint)Util.CalculateVal(ref bAdata, ref i, 32);

                // Set to zero whenever data is present; the payload holds no code.
                RtCode = (byte)0x00;
            }
        }
        #endregion
    }
}
