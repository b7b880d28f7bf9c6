#region ***** FileHeader *****
/***************************************************************************//**
* @file MsgAppGetTcpMode.cs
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
	#region ***** Class MsgAppGetTcpMode *****
	/***************************************************************************//**
	* @class MsgAppGetTcpMode
	* @description
	******************************************************************************/
	public class MsgAppGetTcpMode : Message
	{
		#region ***** Attribute *****
		/// <summary>
		/// Raw mode byte taken from the first payload byte.
		/// </summary>
		private Byte tcpMode;
		public Byte TcpMode
		{
			get
			{
				return tcpMode;
			}

			set
			{
				tcpMode = value;
			}
		}

		/// <summary>
		/// The 0x1fa0 default is replaced by the reply's value whenever a non-empty reply is
		/// unpacked.
		/// </summary>
		private UInt16 serverPort = 0x1fa0;
		public UInt16 ServerPort
		{
			get
			{
				return serverPort;
			}

			set
			{
				serverPort = value;
			}
		}

		/// <summary>
		/// Dotted-decimal text built from four reply bytes; null until unpacked.
		/// </summary>
		private string clientIp;
		public string ClientIp
		{
			get
			{
				return clientIp;
			}

			set
			{
				clientIp = value;
			}
		}

		private UInt16 clientPort = 0x1fa0;
		public UInt16 ClientPort
		{
			get
			{
				return clientPort;
			}

			set
			{
				clientPort = value;
			}
		}

		private UInt16 serverPortV6 = 0x1fa0;
		public UInt16 ServerPortV6
		{
			get
			{
				return serverPortV6;
			}

			set
			{
				serverPortV6 = value;
			}
		}

		private string clientIpV6;
		public string ClientIpV6
		{
			get
			{
				return clientIpV6;
			}

			set
			{
				clientIpV6 = value;
			}
		}

		private UInt16 clientPortV6 = 0x1fa0;
		public UInt16 ClientPortV6
		{
			get
			{
				return clientPortV6;
			}

			set
			{
				clientPortV6 = value;
			}
		}
		#endregion

		/// <summary>
		/// Message type group "0001" with id 0x8; m = 0 means the request has no payload.
		/// </summary>
		public MsgAppGetTcpMode()
            : base()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x8;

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
		/// Fixed 9-byte layout: mode (byte 0), server port (bytes 1 and 2), client IP (bytes 3 to
		/// 6), client port (bytes 7 and 8), read in that order through the shared bit cursor bi.
		/// </summary>
		public override void ackUnpack()
		{
			// Only emptiness is checked here; the 9-byte length is not verified.
			if (cData != null && cData.Length > 0)
			{
				int bi = 0;
				BitArray bit = Util.ConvertByteArrayToBitArray(cData);

				tcpMode = (byte)Util.CalculateVal(ref bit, ref bi, 8);

				serverPort = (UInt16)Util.CalculateVal(ref bit, ref bi, 16);

				clientIp = ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
					+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString();

				// Read after the four IP bytes, so it starts at byte 7.
				clientPort = (UInt16)Util.CalculateVal(ref bit, ref bi, 16);

				// Set only when the payload is non-empty.
				RtCode = 0;
			}
		}
		#endregion
	}
	#endregion
}
