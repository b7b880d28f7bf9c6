/*
 * Reads an end-of-operation notice, but only from a payload of exactly one byte: RtCode takes that
 * byte, and codes 0, 1 and 2 set RtMsg from a fixed table, so a byte of 2 gives "A hardware
 * failure causes an interrupt.". A payload of two or more bytes sets neither, and an unknown code
 * leaves RtMsg unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Real-time inventory command returns
    /// </summary>
    [Serializable]
    public class LogBaseGbOver : Message
    {
     
	
		#region constructor
		public LogBaseGbOver()
        { }
		#endregion

		#region method

        /// <summary>
        /// Unpacked command response 
        /// </summary>
        public override void ackUnpack()
        {
            if (cData != null && cData.Length != 0)
            {
                Dictionary<byte, string> d = new Dictionary<byte, string>()
                {
                    {0,"Single operation complete."},
                    {1,"Receive stop instruction."},
                    {2,"A hardware failure causes an interrupt."}
                };
                if (cData != null && cData.Length == 1)
                {
                    RtCode = cData[0];
                    if (d.ContainsKey(RtCode))
                    {
                        RtMsg = d[RtCode];
                    }
                }
            }
        }



        #endregion
    }
}
