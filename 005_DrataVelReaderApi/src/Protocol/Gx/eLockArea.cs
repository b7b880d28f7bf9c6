/*
 * Lock targets numbered 0 to 4. Epc is 2 here, but it is 1 in eEpcWriteArea.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	/// <summary>
	/// 锁定区域
	/// </summary>
	public enum eLockArea
	{
		DestroyPassword = 0,
		AcessPassword = 1,
		Epc = 2,
		Tid = 3,
		Userdata = 4
	}
}
