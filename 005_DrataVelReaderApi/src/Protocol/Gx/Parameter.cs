/*
 * Base for encodable parameters; the default toBytes returns null until overridden.
 */
using System;
namespace DrataVel.Reader.Api.Protocol.Gx
{
	[Serializable]
	public class Parameter
	{
		public virtual byte[] toBytes()
		{
			return null;
		}
	}
}
