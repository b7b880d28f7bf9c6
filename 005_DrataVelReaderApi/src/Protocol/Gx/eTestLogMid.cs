/*
 * Three report codes, 0 to 2, with RssiOver directly after Rssi.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	public enum eTestLogMid
	{
		Rssi = 0,
		RssiOver = 1,
		Auth = 2
	}
}
