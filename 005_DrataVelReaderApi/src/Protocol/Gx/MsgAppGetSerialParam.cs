#region ***** FileHeader *****
/***************************************************************************//**
* @file MsgAppGetSerialParam.cs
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
	#region ***** Class MsgAppGetSerialParam *****
	/***************************************************************************//**
	* @class MsgAppGetSerialParam
	* @description
	******************************************************************************/
	public class MsgAppGetSerialParam : Message
	{
		#region ***** Attribute *****
		/// <summary>
		/// Raw index byte from the reply, stored without mapping it to a baud rate.
		/// </summary>
		private Byte baudrateIndex;
		public Byte BaudrateIndex
		{
			get
			{
				return baudrateIndex;
			}

			set
			{
				baudrateIndex = value;
			}
		}
		#endregion

		/// <summary>
		/// Message type group "0001" with id 0x3 and m = 0; this class defines no pack of its own.
		/// </summary>
		public MsgAppGetSerialParam()
            : base()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x3;

                m = 0;
            }
            catch
            {
            }
        }
		#region ***** UnPacket *****
		public override void ackUnpack()
		{
			// Any non-empty reply is accepted; only the first byte is read and any extra bytes are
			// ignored.
			if (cData != null && cData.Length > 0)
			{
				int bi = 0;
				BitArray bit = Util.ConvertByteArrayToBitArray(cData);

				baudrateIndex = (byte)Util.CalculateVal(ref bit, ref bi, 8);

				RtCode = 0;
			}
		}
		#endregion
	}
	#endregion
}
