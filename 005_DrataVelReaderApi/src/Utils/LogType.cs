/*
 * Three members numbered 0 to 2, so they compare in declaration order.
 */
namespace DrataVel.Reader.Api.Utils
{
	public enum LogType
	{
		D = 0,
		I = 1,
		E = 2,
	}
}
