/*
 * Pairs an 8-byte TID with a variable-length data block and lays them out back to back; the byte[]
 * constructor splits its input at byte 8.
 */
using System;
using DrataVel.Reader.Api.Utils;
namespace DrataVel.Reader.Api.Protocol.Gx
{
	[Serializable]
	public class ParamGJBSimDecrypt : Parameter
	{
		private byte[] tid;
		private byte[] data;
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
		public byte[] Data
		{
			get
			{
				return this.data;
			}
			set
			{
				this.data = value;
			}
		}
		public ParamGJBSimDecrypt()
		{
		}
		public ParamGJBSimDecrypt(byte[] data)
		{
			if (data != null)
			{
				try
				{
					this.tid = new byte[8];
					// A 20-byte input gives 12 data bytes; under 8 bytes the negative size throws,
					// which is swallowed, leaving tid zeroed and data null.
					this.data = new byte[data.Length - 8];
					Array.Copy(data, 0, this.tid, 0, 8);
					Array.Copy(data, 8, this.data, 0, this.data.Length);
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
			// Lengths come from the arrays themselves, so both must be non-null.
			start += this.tid.Length * 8;
			Util.ConvertByteArrayToBitArray(this.data).CopyTo(data, start);
			start += this.data.Length * 8;
			bool[] temp = new bool[start];
			Array.Copy(data, 0, temp, 0, start);
			return Util.ConvertBitArrayToByteArray(temp);
		}
	}
}
