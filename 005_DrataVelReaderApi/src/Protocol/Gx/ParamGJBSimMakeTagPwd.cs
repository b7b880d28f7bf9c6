/*
 * Builds an 11-byte payload of an 8-byte TID, a 2-byte index and a mode byte, and parses the same
 * layout from bytes.
 */
using System;
using DrataVel.Reader.Api.Utils;
namespace DrataVel.Reader.Api.Protocol.Gx
{
	[Serializable]
	public class ParamGJBSimMakeTagPwd : Parameter
	{
		private byte[] tid;
		private byte[] index;
		private byte mode;
		public byte[] Tid
		{
			get
			{
				return this.tid;
			}
			set
			{
				this.tid = value;
			}
		}
		public byte[] Index
		{
			get
			{
				return this.index;
			}
			set
			{
				this.index = value;
			}
		}
		public byte Mode
		{
			get
			{
				return this.mode;
			}
			set
			{
				this.mode = value;
			}
		}
		public ParamGJBSimMakeTagPwd()
		{
		}
		public ParamGJBSimMakeTagPwd(byte[] data)
		{
			if (data != null)
			{
				try
				{
					this.tid = new byte[8];
					this.index = new byte[2];
					Array.Copy(data, 0, this.tid, 0, 8);
					Array.Copy(data, 8, this.index, 0, 2);
					// Input shorter than 11 bytes throws partway through and is swallowed, so
					// fields copied before the failure keep their values and the rest stay zero.
					this.mode = data[10];
				}
				catch
				{
				}
			}
		}
		public override byte[] toBytes()
		{
			int start = 0;
			bool[] data = new bool[8193];
			Util.ConvertByteArrayToBitArray(this.tid).CopyTo(data, start);
			start += this.tid.Length * 8;
			Util.ConvertByteArrayToBitArray(this.index).CopyTo(data, start);
			start += this.index.Length * 8;
			// Mode goes last as 8 bits, after offsets taken from the actual tid and index lengths.
			Util.ConvertIntToBitArray(this.mode, 8).CopyTo(data, start);
			start += 8;
			bool[] temp = new bool[start];
			Array.Copy(data, 0, temp, 0, start);
			return Util.ConvertBitArrayToByteArray(temp);
		}
	}
}
