#region ***** FileHeader *****
/***************************************************************************//**
* @file MsgAppGetUdpReport.cs
*
* @description
*******************************************************************************/
#endregion ***** FileHeader *****

using System;

using System.Collections;
using System.Runtime;

using DrataVel.Reader.Api.Utils;


namespace DrataVel.Reader.Api.Protocol.Gx
{
	#region ***** Class MsgAppGetUdpReport *****
	/***************************************************************************//**
	* @class MsgAppGetUdpReport
	* @description
	******************************************************************************/
	public class MsgAppGetUdpReport : Message
	{
		#region ***** Attribute *****
		// data package 0 to be alive,1 to be passive.
		private Byte onOff;
		public Byte OnOff
		{
			get
			{
				return onOff;
			}

			set
			{
				onOff = value;
			}
		}

		/// <summary>
		/// Dotted-decimal text built from four reply bytes; null until unpacked.
		/// </summary>
		private string reportIp;
		public string ReportIp
		{
			get
			{
				return reportIp;
			}

			set
			{
				reportIp = value;
			}
		}

		private UInt16 reportPort;
		public UInt16 ReportPort
		{
			get
			{
				return reportPort;
			}

			set
			{
				reportPort = value;
			}
		}

		/// <summary>
		/// Raw 16-bit value from the reply; no unit is applied.
		/// </summary>
		private UInt16 cycle;
		public UInt16 Cycle
		{
			get
			{
				return cycle;
			}

			set
			{
				cycle = value;
			}
		}
		#endregion

		/// <summary>
		/// Message type group "0001" with id 0x28; m = 0 means the request has no payload.
		/// </summary>
		public MsgAppGetUdpReport()
            : base()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x28;

                m = 0;
            }
            catch
            {
            }
        }
		#region ***** Packet *****
		public override void pack()
		{

		}
		#endregion

		#region ***** UnPacket *****
		/// <summary>
		/// 9-byte layout: onOff (byte 0), report IP (bytes 1 to 4), report port (bytes 5 and 6),
		/// cycle (bytes 7 and 8), read in that order through the shared bit cursor bi.
		/// </summary>
		public override void ackUnpack()
		{
			// Only emptiness is checked, so a reply shorter than nine bytes is not rejected here.
			if (cData != null && cData.Length > 0)
			{
				int bi = 0;
				BitArray bit = Util.ConvertByteArrayToBitArray(cData);

				onOff = (byte)Util.CalculateVal(ref bit, ref bi, 8);

				reportIp = ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString();

				reportPort = (UInt16)Util.CalculateVal(ref bit, ref bi, 16);

				cycle = (UInt16)Util.CalculateVal(ref bit, ref bi, 16);

				// Set only when the payload is non-empty.
				RtCode = 0;
			}
		}
		#endregion
	}
	#endregion
}
