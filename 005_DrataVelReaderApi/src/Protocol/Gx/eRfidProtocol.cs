/*
 * Six RFID protocol standards, numbered 0 to 5 without gaps.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	public enum eRfidProtocol
	{
		ISO18000_6c = 0,
		ISO18000_6b = 1,
		GBT_29768_2013 = 2,
		GJB_7383_1_2011 = 3,
		GBT_25340 = 4,
		ISO18000_6d = 5
	}
}
