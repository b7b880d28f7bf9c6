/*
 * Members start at 1, so this enum's default value of 0 has no name.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	/// <summary>
	/// 滤波区域
	/// </summary>
	public enum eParamFilterArea
	{
		EPC = 1, //00001
		TID = 2,	//00010
		Userdata = 3 //00011
	}
}
