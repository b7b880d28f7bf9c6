/*
 * Encodes a user-data read that also names a child area: an 8-bit child area, a 16-bit start and
 * an 8-bit length, four bytes in all. The byte[] constructor reads those fields in that order with
 * one shared bit cursor, and toBytes writes them back the same way.
 */
using System;
using System.Collections;
using DrataVel.Reader.Api.Utils;
namespace DrataVel.Reader.Api.Protocol.Gx
{
	[Serializable]
	public class ParamGbReadUserdata : Parameter
	{
		private byte childArea;
		private ushort start;
		private byte len;
		public byte ChildArea
		{
			get
			{
				return this.childArea;
			}
			set
			{
				this.childArea = value;
			}
		}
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
		public ParamGbReadUserdata()
		{
		}
		public ParamGbReadUserdata(byte[] data)
		{
			if (data != null && data.Length != 2)
			{
				int start = 0;
				BitArray barr = Util.ConvertByteArrayToBitArray(data);
				this.childArea = (byte)Util.CalculateVal(ref barr, ref start, 8);
				this.start = (ushort)Util.CalculateVal(ref barr, ref start, 16);
				this.len = (byte)Util.CalculateVal(ref barr, ref start, 8);
			}
		}
		public override byte[] toBytes()
		{
			int start = 0;
			// Fields are copied into an 8193-bit scratch buffer, which is trimmed to the 32 bits
			// written before packing.
			bool[] data = new bool[8193];
			Util.ConvertIntToBitArray(this.childArea, 8).CopyTo(data, start);
			start += 8;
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
