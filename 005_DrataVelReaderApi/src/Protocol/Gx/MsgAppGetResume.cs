#region ***** FileHeader *****
/***************************************************************************//**
* @file MsgAppGetResume.cs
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
	#region ***** Class MsgAppGetResume *****
	/***************************************************************************//**
	* @class MsgAppGetResume
	* @description 设置antenna恢复。
	******************************************************************************/
	public class MsgAppGetResume : Message
	{
		#region ***** Attribute *****
		/// <summary>
		/// 0：解除busy状态
		/// </summary>
		private Byte onOff;
		/// <summary>
		/// Filled from the single reply byte.
		/// </summary>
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
		#endregion

		/// <summary>
		/// Message type group "0001" with id 0x18; m = 0 means the request carries no payload.
		/// </summary>
		public MsgAppGetResume()
            : base()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x18;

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
			// Only a reply of exactly one byte is accepted; any other length leaves onOff and
			// RtCode as they were.
			if (cData != null && cData.Length == 1)
			{
				int bi = 0;
				BitArray bit = Util.ConvertByteArrayToBitArray(cData);

				// This one 8-bit read consumes the whole payload.
				onOff = (byte)Util.CalculateVal(ref bit, ref bi, 8);

				RtCode = 0;
			}
		}
		#endregion
	}
	#endregion
}
