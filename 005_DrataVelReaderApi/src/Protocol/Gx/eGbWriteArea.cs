/*
 * Write areas as multiples of 0x10. They match eParamGbFilterArea's values for Reserved, Epc and
 * Userdata.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	/// <summary>
	/// GB标签写入参数定义
	/// </summary>
	public enum eGbWriteArea
	{
		Reserved = 0x20,
		Epc = 0x10,
		Userdata = 0x30
	}
}
