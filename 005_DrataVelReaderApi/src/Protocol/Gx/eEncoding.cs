/*
 * Four text encodings, numbered 0 to 3 without gaps.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	public enum eEncoding
	{
		Hex = 0,
		Ascii = 1,
		Gbk = 2,
		Utf8 = 3
	}
}
