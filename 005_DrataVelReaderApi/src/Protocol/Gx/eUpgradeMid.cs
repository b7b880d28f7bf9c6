/*
 * Three upgrade targets, numbered 0 to 2.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	public enum eUpgradeMid
	{
		App = 0,
		Baseband = 1,
		App2 = 2
	}
}
