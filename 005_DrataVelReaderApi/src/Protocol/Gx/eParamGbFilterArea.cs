/*
 * TID is 0, and the other members are multiples of 0x10 that match eGbWriteArea.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	/// <summary>
	/// GB滤波参数定义
	/// </summary>
	public enum eParamGbFilterArea
	{
		EPC = 0x10,
		TID = 0,
		Reserved = 0x20,
		Userdata = 0x30
	}
}
