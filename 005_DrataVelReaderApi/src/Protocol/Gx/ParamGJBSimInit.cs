/*
 * Wraps a password as the whole payload: the constructor keeps the caller's array and toBytes
 * returns that same array, so changes on either side are shared.
 */
using System;
using DrataVel.Reader.Api.Utils;
namespace DrataVel.Reader.Api.Protocol.Gx
{
	[Serializable]
	public class ParamGJBSimInit : Parameter
	{
		private byte[] pwd;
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
		public ParamGJBSimInit()
		{
		}
		public ParamGJBSimInit(byte[] data)
		{
			if (data != null)
			{
				try
				{
					this.pwd = data;
				}
				catch
				{
				}
			}
		}
		public override byte[] toBytes()
		{
			return this.pwd;
		}
	}
}
