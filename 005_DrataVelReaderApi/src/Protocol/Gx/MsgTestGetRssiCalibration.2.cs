/*
 * Fetches the RSSI calibration value with test message id 9. pack() is empty, so no body is sent,
 * and ackUnpack() decodes the first 16 bits of the reply into standardValue.
 */
using System.Collections;
using DrataVel.Reader.Api.Protocol;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
	/// <summary>
	/// 获取RSSI标定值
	/// </summary>
	public class MsgTestGetRssiCalibration : Message {
		//  RSSI标准值
	
		private short standardValue;
		/// <summary>
		/// RSSI标准值
		/// </summary>
        public short StandardValue {
			get { return standardValue; }
			set { standardValue = value; }
		}

		/// <summary>
		/// 构造消息参数
		/// </summary>
		public MsgTestGetRssiCalibration ()
		{
			try {
				msgType = new MsgType();
				msgType.mt_8_11 = (byte)MsgTypeV3.READER_TEST_MESSAGE;
				msgType.msgId = 9;
				ag = 0;
				
			} catch {
				
			}
		}

		/// <summary>
		/// 打包数据
		/// </summary>
        public override void pack()
		{	
			
		}

		/// <summary>
		/// 解包数据
		/// </summary>
		public override void ackUnpack()
		{
            // Only a non-empty reply is read, and RtCode becomes 0 whatever the content. In the
            // default unchecked context the short cast turns a helper result of 65535 into -1.
            if (this.cData != null && this.cData.Length > 0)
            {
                int pos = 0;
                BitArray b = Util.ConvertByteArrayToBitArray(this.cData);
                //RSSI标准值
                this.standardValue = (short)Util.CalculateVal(ref b, ref pos, 16);
                RtCode = 0x00;
            }

		}
		
	}
}
