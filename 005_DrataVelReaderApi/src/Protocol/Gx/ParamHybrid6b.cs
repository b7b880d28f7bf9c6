/*
 * Builds a tagged payload: an area byte, then optional sections each preceded by a one-byte tag.
 * Tag 1 carries the encoded read-user-data request, tag 2 an 8-byte TID to match, and tag 255 the
 * cycle count; they always appear in that order when present.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;
namespace DrataVel.Reader.Api.Protocol.Gx
{
	[Serializable]
	public class ParamHybrid6b : Parameter
	{
		private byte area;
		private Param6bReadUserdata readUserdata;
		private string hexMatchTid;
		private byte[] bMatchTid;
		private byte cycleCount;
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
		public Param6bReadUserdata ReadUserdata
		{
			get
			{
				return this.readUserdata;
			}
			set
			{
				this.readUserdata = value;
			}
		}
		public string HexMatchTid
		{
			get
			{
				return this.hexMatchTid;
			}
			set
			{
				this.hexMatchTid = value;
				// A null string leaves bMatchTid unchanged; a converted TID is only sent by
				// toBytes if it is exactly 8 bytes.
				if (value != null)
				{
					this.bMatchTid = Util.ConvertHexStringToByteArray(value);
				}
			}
		}
		public byte[] BMatchTid
		{
			get
			{
				return this.bMatchTid;
			}
			set
			{
				this.bMatchTid = value;
			}
		}
		public byte CycleCount
		{
			get
			{
				return this.cycleCount;
			}
			set
			{
				this.cycleCount = value;
			}
		}
		public ParamHybrid6b()
		{
		}
		public override byte[] toBytes()
		{
			// Message.BUFFER_SIZE bytes worth of bits bounds the whole payload, including the
			// nested request.
			bool[] data = new bool[Message.BUFFER_SIZE * 8];
			int start = 0;
			Util.ConvertIntToBitArray(this.area, 8).CopyTo(data, start);
			start += 8;
			if (this.readUserdata != null)
			{
				Util.ConvertIntToBitArray(1, 8).CopyTo(data, start);
				start += 8;
				byte[] temp = this.readUserdata.toBytes();
				Util.ConvertByteArrayToBitArray(temp).CopyTo(data, start);
				start += 8 * temp.Length;
			}
			if (this.bMatchTid != null && this.bMatchTid.Length == 8)
			{
				Util.ConvertIntToBitArray(2, 8).CopyTo(data, start);
				start += 8;
				Util.ConvertByteArrayToBitArray(this.bMatchTid).CopyTo(data, start);
				start += 8 * this.bMatchTid.Length;
			}
			// A cycle count of 0 omits the section, so 0 cannot be sent explicitly.
			if (this.cycleCount != 0)
			{
				Util.ConvertIntToBitArray(255, 8).CopyTo(data, start);
				start += 8;
				Util.ConvertIntToBitArray(this.cycleCount, 8).CopyTo(data, start);
				start += 8;
			}
			bool[] temp2 = new bool[start];
			Array.Copy(data, 0, temp2, 0, start);
			return Util.ConvertBitArrayToByteArray(temp2);
		}
	}
}
