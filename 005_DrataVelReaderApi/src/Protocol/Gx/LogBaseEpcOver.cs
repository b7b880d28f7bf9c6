/*
 * Reads an end-of-inventory notice: the first payload byte becomes RtCode, and codes 0, 1 and 2
 * set RtMsg from a fixed table, so a first byte of 1 gives "Receive stop instruction.". Any other
 * code leaves RtMsg unchanged, and bytes after the first are ignored.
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
    public class LogBaseEpcOver : Message
    {
		#region constructor
		public LogBaseEpcOver()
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
                // The table is built anew on each call.
                Dictionary<byte, string> d = new Dictionary<byte, string>()
                {
                    {0,"Single operation complete."},
                    {1,"Receive stop instruction."},
                    {2,"A hardware failure causes an interrupt."}
                };
                if (cData != null && cData.Length >= 1)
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
