/*
 * Four consecutive codes, 0 to 3, with SetSerialParam one above GetSerialParam.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	/// <summary>
	/// 天线Hub的命令
	/// </summary>
	public enum eHubMid
	{
		GetVersion = 0,
		GetSerialParam = 1,
		SetSerialParam = 2,
		ChangeIndex = 3
	}
}
