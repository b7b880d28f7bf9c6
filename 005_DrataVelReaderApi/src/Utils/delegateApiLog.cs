/*
 * Callback shape that takes one string message and returns nothing.
 */
namespace DrataVel.Reader.Api.Utils
{
	public delegate void delegateApiLog(string msg);
}
