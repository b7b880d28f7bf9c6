/*
 * Encodes a user-data read request as a 16-bit start followed by an 8-bit length, three bytes in
 * total, and parses that layout back from bytes.
 */
using System;
using System.Collections;
using DrataVel.Reader.Api.Utils;
namespace DrataVel.Reader.Api.Protocol.Gx
{
	[Serializable]
	public class ParamEpcReadUserdata : Parameter
	{
		private ushort start;
		private byte len;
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
		public byte Len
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
		public ParamEpcReadUserdata()
		{
		}
		public ParamEpcReadUserdata(byte[] data)
		{
			if (data != null && data.Length != 2)
			{
				// The same ref cursor is passed to both reads so the length is taken after the 16
				// start bits.
				int start = 0;
				BitArray barr = Util.ConvertByteArrayToBitArray(data);
				this.start = (ushort)Util.CalculateVal(ref barr, ref start, 16);
				this.len = (byte)Util.CalculateVal(ref barr, ref start, 8);
			}
		}
		public override byte[] toBytes()
		{
			int start = 0;
			// The 8193-bit scratch buffer is trimmed to the 24 bits written before being packed
			// into bytes.
			bool[] data = new bool[8193];
			Util.ConvertIntToBitArray(this.start, 16).CopyTo(data, start);
			start += 16;
			Util.ConvertIntToBitArray(this.len, 8).CopyTo(data, start);
			start += 8;
			bool[] temp = new bool[start];
			Array.Copy(data, 0, temp, 0, start);
			return Util.ConvertBitArrayToByteArray(temp);
		}
	}
}
