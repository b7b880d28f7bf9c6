/*
 * Outcome codes of a connection attempt. Values 3 to 7 have no name.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	public enum eConnectionAttemptEventStatusType
	{
		OK = 0,
		Repeat = 1,
		AuthFailed = 2,
		Timeout = 8,
		NoResponse = 9
	}
}
