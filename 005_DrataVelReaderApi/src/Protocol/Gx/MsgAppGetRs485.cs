#region ***** FileHeader *****
/***************************************************************************//**
* @file MsgAppGetRs485.cs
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
	#region ***** Class MsgAppGetRs485 *****
	/***************************************************************************//**
	* @class MsgAppGetRs485
	* @description 读取RS485配置信息。
	******************************************************************************/
	public class MsgAppGetRs485 : Message
	{
		#region ***** Attribute *****
		/// <summary>
		/// Taken from the first reply byte; with no marker value it defaults to 0.
		/// </summary>
		private Byte address;
		public Byte Address
		{
			get
			{
				return address;
			}

			set
			{
				address = value;
			}
		}

		/// <summary>
		/// 0xff stays unless a two-byte reply is parsed, so it shows that no baud rate code has
		/// been read yet.
		/// </summary>
		private Byte baudRate = 0xff;
		public Byte BaudRate
		{
			get
			{
				return baudRate;
			}

			set
			{
				baudRate = value;
			}
		}
		#endregion

		/// <summary>
		/// Message type group "0001" with id 0x16; m = 0 means the request has no payload.
		/// </summary>
		public MsgAppGetRs485()
            : base()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x16;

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
		public override void ackUnpack()
		{
			// Exactly two bytes are required, address first and then the baud rate code; any other
			// length changes nothing, RtCode included.
			if (cData != null && cData.Length == 2)
			{
				int bi = 0;
				BitArray bit = Util.ConvertByteArrayToBitArray(cData);

				address = (byte)Util.CalculateVal(ref bit, ref bi, 8);
				baudRate = (byte)Util.CalculateVal(ref bit, ref bi, 8);

				RtCode = 0;
			}
		}
		#endregion
	}
	#endregion
}
