#region ***** FileHeader *****
/***************************************************************************//**
* @file MsgAppGetEthernetIP.cs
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
	#region ***** Class MsgAppGetEthernetIP *****
	/***************************************************************************//**
	* @class MsgAppGetEthernetIP
	* @description 
	******************************************************************************/
	public class MsgAppGetEthernetIP : Message
	{
		#region ***** Attribute *****
		/// <summary>
		/// Raw byte taken from the first payload byte of the reply; ackUnpack stores it without
		/// interpreting it.
		/// </summary>
		private byte autoIp = 0;
		public byte AutoIp
		{
			get
			{
				return autoIp;
			}

			set
			{
				autoIp = value;
			}
		}

		/// <summary>
		/// Dotted-decimal text built from four payload bytes; it stays null until a non-empty reply
		/// has been unpacked.
		/// </summary>
		private string iP = null;
		public string IP
		{
			get
			{
				return iP;
			}

			set
			{
				iP = value;
			}
		}

		private string mask = null;
		public string Mask
		{
			get
			{
				return mask;
			}

			set
			{
				mask = value;
			}
		}

		private string gateway = null;
		public string Gateway
		{
			get
			{
				return gateway;
			}

			set
			{
				gateway = value;
			}
		}

		private string dns1 = null;
		public string Dns1
		{
			get
			{
				return dns1;
			}

			set
			{
				dns1 = value;
			}
		}

		private string dns2 = null;
		public string Dns2
		{
			get
			{
				return dns2;
			}

			set
			{
				dns2 = value;
			}
		}
		#endregion

		/// <summary>
		/// Sets the message type to group "0001" with id 0x05, the pair that identifies this
		/// request; m = 0 marks a request with no payload bytes.
		/// </summary>
		public MsgAppGetEthernetIP()
            : base()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x05;

                m = 0;
            }
            catch
            {
            }
        }
		#region ***** Packet *****
		/// <summary>
		/// Nothing is packed, so the request goes out with the empty payload set up in the
		/// constructor.
		/// </summary>
		public override void pack()
		{

		}
		#endregion

		#region ***** UnPacket *****
		/// <summary>
		/// Reads the reply as 21 bytes in a fixed order: one autoIp byte, then four bytes each for
		/// IP, mask, gateway, DNS1 and DNS2. bi is the bit cursor shared by every CalculateVal
		/// call, and each call moves it forward by the width it reads.
		/// </summary>
		public override void ackUnpack()
		{
			// Only emptiness is checked, not the 21-byte length; on null or empty data no field
			// changes and RtCode is left as it was.
			if (cData != null && cData.Length > 0)
			{
				int bi = 0;
				BitArray bit = Util.ConvertByteArrayToBitArray(cData);


				autoIp = (byte)Util.CalculateVal(ref bit, ref bi, 8);

				iP = ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString();

				mask = ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString();

				gateway = ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString();

				dns1 = ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString();

				dns2 = ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString();

				// Marks the reply as parsed; reached only when the payload is non-empty.
				this.RtCode = 0;
			}
		}
		#endregion
	}
	#endregion
}
