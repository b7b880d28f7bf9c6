/*
 * Connection kinds numbered 0 to 4, plus 255 for a kind that is not known.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	public enum eConnectType
	{
		Rs232 = 0,
		Rs485 = 1,
		TcpClient = 2,
		UsbHid = 3,
		TcpServer = 4,
		Unkonw = 255
	}
}
