/*
 * Baud rate choices stored as indexes 0 to 4, so casting bps115200 to int gives 2, not the bit
 * rate.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	public enum eBaudrate
	{
		bps9600 = 0,
		bps19200 = 1,
		bps115200 = 2,
		bps230400 = 3,
		bps460800 = 4,
	}
}
