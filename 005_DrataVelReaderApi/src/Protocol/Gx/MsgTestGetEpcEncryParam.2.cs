/*
 * Fetches a 16-bit password value from the reader with test message id 20. pack() adds no body,
 * and ackUnpack() fills password from the first 16 bits of the reply.
 */
using System.Collections;
using DrataVel.Reader.Api.Protocol;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
	/// <summary>
	/// 获取EPC加密参数
	/// </summary>
	public class MsgTestGetEpcEncryParam : Message {
		// 密码

		private ushort password ;
		/// <summary>
		/// 密码
		/// </summary>
        public ushort Password {
			get { return password; }
			set { password = value; }
		}

		/// <summary>
		/// 构造消息参数
		/// </summary>
		public MsgTestGetEpcEncryParam ()
		{
			try {
				msgType = new MsgType();
				msgType.mt_8_11 = (byte)MsgTypeV3.READER_TEST_MESSAGE;
				msgType.msgId = 20;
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
            // Null or empty replies change nothing. Any non-empty reply sets RtCode to 0 without
            // checking a status byte, and bits past the first 16 are ignored.
            if (this.cData != null && this.cData.Length > 0)
            {
                int pos = 0;
                BitArray b = Util.ConvertByteArrayToBitArray(this.cData);
                //密码
                this.password = (ushort)Util.CalculateVal(ref b, ref pos, 16);
                RtCode = 0x00;
            }

		}
		
	}
}
