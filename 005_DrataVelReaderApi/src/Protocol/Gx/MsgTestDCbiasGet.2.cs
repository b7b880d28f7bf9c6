/*
 * Reads one signed parameter from the reader's reply to test message id 2. pack() writes nothing,
 * so the request carries only the type and id set in the constructor, and ackUnpack() decodes the
 * reply.
 */
using System.Collections;
using DrataVel.Reader.Api.Protocol;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
	/// <summary>
	/// 获取直流稳压档位
	/// </summary>
	public class MsgTestDCbiasGet : Message {
		// 补偿电压参数

		private sbyte param ;
		/// <summary>
		/// 补偿电压参数
		/// </summary>
        public sbyte Param {
			get { return param; }
			set { param = value; }
		}

		/// <summary>
		/// 构造消息参数
		/// </summary>
		public MsgTestDCbiasGet ()
		{
			try {
				msgType = new MsgType();
				msgType.mt_8_11 = (byte)MsgTypeV3.READER_TEST_MESSAGE;
				msgType.msgId = 2;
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
            // A null or empty reply leaves param and RtCode unchanged. Otherwise only the first 8
            // bits are read, and in the default unchecked context the sbyte cast turns a helper
            // result of 200 into -56.
            if (this.cData != null && this.cData.Length > 0)
            {
                int pos = 0;
                BitArray b = Util.ConvertByteArrayToBitArray(this.cData);
                //补偿电压参数
                this.param = (sbyte)Util.CalculateVal(ref b, ref pos, 8);
                RtCode = 0x00;
            }

		}
		
	}
}
