/*
 * TID is 0, which is also this enum's default value. The other members take 1 to 3.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	/// <summary>
	/// GJB_7383_1_2011滤波设置
	/// </summary>
	public enum eParamGJbFilterArea
	{
		EPC = 1, //01
		TID = 0, //00
		Reserved = 2, //10
		Userdata = 3 //11
	}
}
