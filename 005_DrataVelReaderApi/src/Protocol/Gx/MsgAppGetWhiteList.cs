#region ***** FileHeader *****
/***************************************************************************//**
* @file MsgAppGetWhiteList.cs
*
* @description
*******************************************************************************/
#endregion ***** FileHeader *****

using System;
using System.Collections.Generic;

using System.Collections;
using System.Runtime;

using DrataVel.Reader.Api.Utils;


namespace DrataVel.Reader.Api.Protocol.Gx
{
	#region ***** Class MsgAppGetWhiteList *****
	/***************************************************************************//**
	* @class MsgAppGetWhiteList
	* @description
	******************************************************************************/
	public class MsgAppGetWhiteList : Message
	{
		#region ***** Attribute *****
		/// <summary>
		/// 当前所要获取白名单的包序号,从1开始
		/// </summary>
		private UInt32 packetNumber;
		public UInt32 PacketNumber
		{
			get
			{
				return packetNumber;
			}

			set
			{
				packetNumber = value;
			}
		}

		/// <summary>
		/// 当前正在获取的白名单的内容
		/// </summary>
		private Byte[] packetContent;
		/// <summary>
		/// Raw bytes of one page; null until a reply with a non-zero count arrives, and a
		/// zero-count reply keeps the previous array.
		/// </summary>
		public Byte[] PacketContent
		{
			get
			{
				return packetContent;
			}

			set
			{
				packetContent = value;
			}
		}
		#endregion

		/// <summary>
		/// Message type group "0001" with id 0x20; m starts at 0 and pack sets it to the payload
		/// length.
		/// </summary>
		public MsgAppGetWhiteList()
            : base()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x20;

                m = 0;
            }
            catch
            {
            }
        }
		#region ***** Packet *****
		/// <summary>
		/// The request carries only the page number as 32 bits, so cData becomes 4 bytes and m is
		/// 4.
		/// </summary>
		public override void pack()
		{
			// A scratch bit array sized to the whole buffer; only the first bitIndex bits are
			// copied out below.
			bool[] bitArray = new bool[Message.BUFFER_SIZE * 8];
			int bitIndex = 0;
			Util.ConvertIntToBitArray(packetNumber, 32).CopyTo(bitArray, bitIndex);
			bitIndex += 32;

			// Trimming to bitIndex bits keeps the unused buffer space out of the payload.
			bool[] resultArray = new bool[bitIndex];
			Array.Copy(bitArray, 0, resultArray, 0, bitIndex);
			cData = Util.ConvertBitArrayToByteArray(resultArray);
			m = cData.Length;
		}
		#endregion

		#region ***** UnPacket *****
		/// <summary>
		/// Reply layout: 32-bit page number, 16-bit byte count, then that many content bytes copied
		/// as they are.
		/// </summary>
		public override void ackUnpack()
		{
			if (cData != null && cData.Length > 0)
			{
				int bi = 0;
				BitArray bit = Util.ConvertByteArrayToBitArray(cData);

				// Overwrites the requested page number with the one in the reply.
				packetNumber = (uint)Util.CalculateVal(ref bit, ref bi, 32);

				UInt16 lens = (UInt16)Util.CalculateVal(ref bit, ref bi, 16);
				if (lens > 0)
				{
					packetContent = new byte[lens];
					// bi / 8 is 6 here (4 + 2 header bytes), so the content starts at the seventh
					// byte; e.g. a count of 10 copies bytes 6 to 15.
					Array.Copy(cData, bi / 8, packetContent, 0, lens);
				}

				bi += (8 * lens);

				RtCode = 0;
			}
		}
		#endregion
	}
	#endregion
}
