/*
 * Encodes a block as a 16-bit start and a 16-bit length, four bytes in total, and parses that
 * layout back from bytes.
 */
using System;
using DrataVel.Reader.Api.Utils;
using System.Collections;
namespace DrataVel.Reader.Api.Protocol.Gx
{
	[Serializable]
	public class ParamGBEpcBlock : Parameter
	{
		private ushort start;
		private ushort len;
		public ushort Start
		{
			get
			{
				return this.start;
			}
			set
			{
				this.start = value;
			}
		}
		public ushort Len
		{
			get
			{
				return this.len;
			}
			set
			{
				this.len = value;
			}
		}
		public ParamGBEpcBlock()
		{
		}
		public ParamGBEpcBlock(byte[] data)
		{
			if (data != null && data.Length != 2)
			{
				int start = 0;
				BitArray barr = Util.ConvertByteArrayToBitArray(data);
				this.start = (ushort)Util.CalculateVal(ref barr, ref start, 16);
				// Unlike the single-byte length of the read requests, len here takes a full 16
				// bits.
				this.len = (ushort)Util.CalculateVal(ref barr, ref start, 16);
			}
		}
		public override byte[] toBytes()
		{
			int start = 0;
			bool[] data = new bool[8193];
			Util.ConvertIntToBitArray(this.start, 16).CopyTo(data, start);
			start += 16;
			Util.ConvertIntToBitArray(this.len, 16).CopyTo(data, start);
			start += 16;
			// The scratch buffer is cut to the 32 bits written, so the packed result covers just
			// the two fields.
			bool[] temp = new bool[start];
			Array.Copy(data, 0, temp, 0, start);
			return Util.ConvertBitArrayToByteArray(temp);
		}
	}
}
