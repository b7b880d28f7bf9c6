#region ***** FileHeader *****
/***************************************************************************//**
* @file MsgAppGetWiegand.cs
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
	#region ***** Class MsgAppGetWiegand *****
	/***************************************************************************//**
	* @class MsgAppGetWiegand
	* @description 获取维根协议配置。
	******************************************************************************/
	public class MsgAppGetWiegand : Message
	{
		#region ***** Attribute *****
		/// <summary>
		/// Raw switch byte, stored as the reader sent it.
		/// </summary>
		private Byte wiganSwitch;
		public Byte WiganSwitch
		{
			get
			{
				return wiganSwitch;
			}

			set
			{
				wiganSwitch = value;
			}
		}

		private Byte wiganFormat;
		public Byte WiganFormat
		{
			get
			{
				return wiganFormat;
			}

			set
			{
				wiganFormat = value;
			}
		}

		private Byte wiganContent;
		public Byte WiganContent
		{
			get
			{
				return wiganContent;
			}

			set
			{
				wiganContent = value;
			}
		}

		/// <summary>
		/// Set only from a type 0x01 record; it stays 0 if the reply has none.
		/// </summary>
		private UInt16 pulseWidth;
		public UInt16 PulseWidth
		{
			get
			{
				return pulseWidth;
			}

			set
			{
				pulseWidth = value;
			}
		}

		private UInt16 symbolPeriod;
		public UInt16 SymbolPeriod
		{
			get
			{
				return symbolPeriod;
			}

			set
			{
				symbolPeriod = value;
			}
		}
		#endregion

		/// <summary>
		/// Message type group "0001" with id 0x0E; m = 0 means the request has no payload.
		/// </summary>
		public MsgAppGetWiegand()
            : base()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x0E;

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
		/// Reply layout: three fixed bytes (switch, format, content), then optional records of one
		/// type byte and a 16-bit value, read until the data runs out.
		/// </summary>
		public override void ackUnpack()
		{
			// Fewer than three bytes changes nothing, RtCode included.
			if (cData != null && cData.Length >= 3)
			{
				int bi = 0;
				BitArray bit = Util.ConvertByteArrayToBitArray(cData);

				wiganSwitch = (byte)Util.CalculateVal(ref bit, ref bi, 8);
				wiganFormat = (byte)Util.CalculateVal(ref bit, ref bi, 8);
				wiganContent = (byte)Util.CalculateVal(ref bit, ref bi, 8);

				// Example: trailing bytes 01 xx xx 02 yy yy set pulseWidth from xx xx and
				// symbolPeriod from yy yy; the two records may come in either order.
				while ((bi / 8) < cData.Length)
				{
					byte type = (byte)Util.CalculateVal(ref bit, ref bi, 8);
					switch (type)
					{
						case 0x01:
							pulseWidth = (UInt16)Util.CalculateVal(ref bit, ref bi, 16);
							break;
						case 0x02:
							symbolPeriod = (UInt16)Util.CalculateVal(ref bit, ref bi, 16);
							break;
						// An unknown type consumes only its one byte, so the bytes after it are
						// read as further types.
						default:
							break;
					}
				}

				RtCode = 0;
			}
		}
		#endregion
	}
	#endregion
}
