/*
 * Joins an old and a new password into one payload, old first; the byte[] constructor splits the
 * first 16 input bytes into two 8-byte halves.
 */
using System;
using DrataVel.Reader.Api.Utils;
namespace DrataVel.Reader.Api.Protocol.Gx
{
	[Serializable]
	public class ParamGJBSimChangePwd : Parameter
	{
		private byte[] pwd;
		private byte[] newPwd;
		public byte[] Pwd
		{
			get
			{
				return this.pwd;
			}
			set
			{
				this.pwd = value;
			}
		}
		public byte[] NewPwd
		{
			get
			{
				return this.newPwd;
			}
			set
			{
				this.newPwd = value;
			}
		}
		public ParamGJBSimChangePwd()
		{
		}
		public ParamGJBSimChangePwd(byte[] data)
		{
			if (data != null)
			{
				try
				{
					this.pwd = new byte[8];
					this.newPwd = new byte[8];
					Array.Copy(data, 0, this.pwd, 0, 8);
					// With an input of 8 to 15 bytes this copy throws and is swallowed, leaving
					// newPwd all zeros.
					Array.Copy(data, 8, this.newPwd, 0, 8);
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
			Util.ConvertByteArrayToBitArray(this.pwd).CopyTo(data, start);
			// Offsets use the actual array lengths, so passwords set through the properties need
			// not be 8 bytes.
			start += this.pwd.Length * 8;
			Util.ConvertByteArrayToBitArray(this.newPwd).CopyTo(data, start);
			start += this.newPwd.Length * 8;
			bool[] temp = new bool[start];
			Array.Copy(data, 0, temp, 0, start);
			return Util.ConvertBitArrayToByteArray(temp);
		}
	}
}
