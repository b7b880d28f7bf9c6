/*
 * Epc is 1 and Reserved is 2, not in declaration order, so code must use the names rather than
 * member positions.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	/// <summary>
	/// GJB_7383_1_2011写入区域
	/// </summary>
	public enum eGJbWriteArea
	{
		Reserved = 2,
		Epc = 1,
		Userdata = 3
	}
}
