/*
 * Write areas numbered 0 to 3. The Gb and GJb write enums give these same names different values.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	/// <summary>
	/// EPC的写入区域
	/// </summary>
	public enum eEpcWriteArea
	{
		Reserved = 0,
		Epc = 1,
		Tid = 2,
		Userdata = 3
	}

}
