/*
 * Carries a tag filter made of an area, a bit start, a bit length and match bytes, and converts it
 * to and from a bit-packed payload. The byte[] constructor reads the header fields through one
 * shared bit cursor and copies the rest as match data, and toBytes writes the same fields in the
 * same order.
 */
using System;
using System.Collections;
using DrataVel.Reader.Api.Utils;
namespace DrataVel.Reader.Api.Protocol.Gx
{
	[Serializable]
	public class ParamEpcFilter : Parameter
	{
		private byte area;
		private ushort bitStart;
		private byte bitLength;
		private string hexData = null;
		private byte[] bData = null;
		public byte Area
		{
			get
			{
				return this.area;
			}
			set
			{
				this.area = value;
			}
		}
		public ushort BitStart
		{
			get
			{
				return this.bitStart;
			}
			set
			{
				this.bitStart = value;
			}
		}
		public byte BitLength
		{
			get
			{
				return this.bitLength;
			}
			set
			{
				this.bitLength = value;
			}
		}
		public string HexData
		{
			get
			{
				return this.hexData;
			}
			set
			{
				this.hexData = value;
				try
				{
					// A null, empty or unconvertible string leaves bData at its old value, since
					// conversion errors are swallowed; setting BData never updates hexData.
					if (!string.IsNullOrEmpty(this.hexData))
					{
						this.bData = Util.ConvertHexStringToByteArray(this.hexData);
					}
				}
				catch
				{
				}
			}
		}
		public byte[] BData
		{
			get
			{
				return this.bData;
			}
			set
			{
				this.bData = value;
			}
		}
		public ParamEpcFilter()
		{
		}
		public ParamEpcFilter(byte[] data)
		{
			if (data != null)
			{
				try
				{
					int start = 0;
					BitArray barr = Util.ConvertByteArrayToBitArray(data);
					this.area = (byte)Util.CalculateVal(ref barr, ref start, 8);
					this.bitStart = (ushort)Util.CalculateVal(ref barr, ref start, 16);
					this.bitLength = (byte)Util.CalculateVal(ref barr, ref start, 8);
					// The header is 8+16+8 = 32 bits, so a 10-byte input yields 6 match bytes
					// copied from byte offset start / 8 = 4.
					int length = data.Length - 4;
					this.bData = new byte[length];
					Array.Copy(data, start / 8, this.bData, 0, length);
					this.hexData = Util.BytesToHexString(this.bData);
				}
				catch
				{
				}
			}
		}
		public override byte[] toBytes()
		{
			int start = 0;
			// Output is capped at 8193 bits, so bData must be non-null and at most 1020 bytes
			// after the 32 header bits.
			bool[] data = new bool[8193];
			Util.ConvertByteToBitArray(this.area).CopyTo(data, start);
			start += 8;
			Util.ConvertIntToBitArray(this.bitStart, 16).CopyTo(data, start);
			start += 16;
			Util.ConvertByteToBitArray(this.bitLength).CopyTo(data, start);
			start += 8;
			Util.ConvertByteArrayToBitArray(this.bData).CopyTo(data, start);
			start += 8 * this.bData.Length;
			bool[] temp = new bool[start];
			Array.Copy(data, 0, temp, 0, start);
			return Util.ConvertBitArrayToByteArray(temp);
		}
	}
}
