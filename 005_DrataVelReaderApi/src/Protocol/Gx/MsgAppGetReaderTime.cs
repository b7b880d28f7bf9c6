#region ***** FileHeader *****
/***************************************************************************//**
* @file MsgAppGetReaderTime.cs
*
* @description
*******************************************************************************/
#endregion ***** FileHeader *****

using System;

using System.Collections;
using System.Runtime;
using System.Globalization;

using DrataVel.Reader.Api.Utils;


namespace DrataVel.Reader.Api.Protocol.Gx
{
	#region ***** Class MsgAppGetReaderTime *****
	/***************************************************************************//**
	* @class MsgAppGetReaderTime
	* @description 获取系统时间。
	******************************************************************************/
	public class MsgAppGetReaderTime : Message
	{
		#region ***** Attribute *****
		/// <summary>
		/// Holds the default DateTime until a non-empty reply is unpacked.
		/// </summary>
		private DateTime systemTime;
		public DateTime SystemTime
		{
			get
			{
				return systemTime;
			}

			set
			{
				systemTime = value;
			}
		}
		#endregion

		/// <summary>
		/// Message type group "0001" with id 0x11; m = 0 means the request has no payload.
		/// </summary>
		public MsgAppGetReaderTime()
            : base()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x11;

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
		/// Reads two 32-bit values, eight bytes in all: whole seconds, then a second value used
		/// only to form the fractional part.
		/// </summary>
		public override void ackUnpack()
		{
			if (cData != null && cData.Length > 0)
			{
				int bi = 0;
				BitArray bit = Util.ConvertByteArrayToBitArray(cData);

                // SYSTEM TIME
				UInt32 seconds = (UInt32)Util.CalculateVal(ref bit, ref bi, 32);
				UInt32 milliSeconds = (UInt32)Util.CalculateVal(ref bit, ref bi, 32);

				// The seconds count from the 1970 epoch in UTC; SystemTime is moved into the local
				// zone with the offset in force at that time.
				DateTime refDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
				// The fraction is milliSeconds / 1000 in integer division, written after a dot. It
				// is parsed with the invariant culture so the dot is always the decimal separator
				// and a comma-decimal locale cannot misparse it. Example: seconds 100 and
				// milliSeconds 123456 give "100.123", which is 100.123 s after the epoch.
				this.systemTime = refDate.AddSeconds(double.Parse(seconds.ToString() + "." + (milliSeconds / 1000).ToString(), CultureInfo.InvariantCulture)).ToLocalTime();

				// Set only when the payload is non-empty.
				RtCode = 0;
			}
		}
		#endregion
	}
	#endregion
}
