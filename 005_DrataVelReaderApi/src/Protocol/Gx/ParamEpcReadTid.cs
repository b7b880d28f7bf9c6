/*
 * Holds a mode byte and a length byte and maps them one-to-one onto a two-byte payload, with no
 * bit packing.
 */
using System;
using DrataVel.Reader.Api.Utils;
namespace DrataVel.Reader.Api.Protocol.Gx
{
	[Serializable]
	public class ParamEpcReadTid : Parameter
	{
		private byte mode;
		private byte len;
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
		public ParamEpcReadTid()
		{
		}
		public ParamEpcReadTid(byte[] data)
		{
			// Input shorter than two bytes leaves both fields zero; extra bytes are ignored.
			if (data != null && data.Length >= 2)
			{
				this.mode = data[0];
				this.len = data[1];
			}
		}
		public override byte[] toBytes()
		{
			return new byte[]
			{
				this.mode,
				this.len
			};
		}
	}
}
