/*
 * Carries a tag filter that also names a target and an action, and converts it to and from a
 * bit-packed payload. The layout matches ParamEpcFilter with one extra leading byte that packs
 * action and target, so the header grows from 4 to 5 bytes. The byte[] constructor and toBytes
 * handle the fields in the same order.
 */
using System;
using System.Collections;
using DrataVel.Reader.Api.Utils;
namespace DrataVel.Reader.Api.Protocol.Gx
{
	[Serializable]
	public class ParamEpcFilterPre : Parameter
	{
		private byte target;
		private byte action;
		private byte area;
		private ushort bitStart;
		private byte bitLength;
		private string hexData = null;
		private byte[] bData = null;
		public byte Target
		{
			get
			{
				return this.target;
			}
			set
			{
				this.target = value;
			}
		}
		public byte Action
		{
			get
			{
				return this.action;
			}
			set
			{
				this.action = value;
			}
		}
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
					// A null, empty or unconvertible string leaves bData unchanged; setting BData
					// does not refresh hexData.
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
		public ParamEpcFilterPre()
		{
		}
		public ParamEpcFilterPre(byte[] data)
		{
			if (data != null)
			{
				try
				{
					// Reads target/action, area, bit start and bit length from the first five bytes
					// and takes the rest as match data.
					int start = 0;
					BitArray barr = Util.ConvertByteArrayToBitArray(data);
					int ta = (int)Util.CalculateVal(ref barr, ref start, 8);
					// Action is the low 3 bits and target the next 5, so a first byte of 33 gives
					// action 1 and target 4.
					this.action = (byte)(ta & 7);
					this.target = (byte)((ta >> 3) & 31);
					this.area = (byte)Util.CalculateVal(ref barr, ref start, 8);
					this.bitStart = (ushort)Util.CalculateVal(ref barr, ref start, 16);
					this.bitLength = (byte)Util.CalculateVal(ref barr, ref start, 8);
					// The header is 8+8+16+8 = 40 bits, so the match data starts at byte 5.
					int length = data.Length - 5;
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
			bool[] data = new bool[8193];
			// Target values above 31 lose their high bits in the byte cast; target 4 with action 1
			// packs to 4 << 3 | 1 = 33.
			Util.ConvertByteToBitArray((byte)((int)this.action & 7 | (int)this.target << 3)).CopyTo(data, start);
			start += 8;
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
