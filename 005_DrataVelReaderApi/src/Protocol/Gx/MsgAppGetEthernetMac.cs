#region ***** FileHeader *****
/***************************************************************************//**
* @file MsgAppGetEthernetMac.cs
*
* @description
*******************************************************************************/
#endregion ***** FileHeader *****

using System;

using System.Runtime;

using DrataVel.Reader.Api.Utils;


namespace DrataVel.Reader.Api.Protocol.Gx
{
	#region ***** Class MsgAppGetEthernetMac *****
	/***************************************************************************//**
	* @class MsgAppGetEthernetMac
	* @description 
	******************************************************************************/
	public class MsgAppGetEthernetMac : Message
	{
		#region ***** Attribute *****
		/// <summary>
		/// Stays null unless a reply of exactly six bytes has been unpacked.
		/// </summary>
		private String ethernetMac = null;
		public String EthernetMac
		{
			get
			{
				return ethernetMac;
			}

			set
			{
				ethernetMac = value;
			}
		}
		#endregion

		/// <summary>
		/// Message type group "0001" with id 0x06; m = 0 means the request carries no payload.
		/// </summary>
		public MsgAppGetEthernetMac()
            : base()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x06;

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
		/// Any length other than six, including empty or null data, leaves ethernetMac and RtCode
		/// untouched.
		/// </summary>
		public override void ackUnpack()
		{
			// 6 - Mac information
			if (cData != null && cData.Length == 6)
			{
				// Each byte is written as two uppercase hex digits and the six are joined by
				// hyphens, e.g. 00-1A-2B-3C-4D-5E; the bytes come straight from cData without the
				// bit cursor.
				this.ethernetMac = cData[0].ToString("X2") + "-" + cData[1].ToString("X2") + "-" + cData[2].ToString("X2")
					+ "-" + cData[3].ToString("X2") + "-" + cData[4].ToString("X2") + "-" + cData[5].ToString("X2");

				this.RtCode = 0;
			}
		}
		#endregion
	}
	#endregion
}
