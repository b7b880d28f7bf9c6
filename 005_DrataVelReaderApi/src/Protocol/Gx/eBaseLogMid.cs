/*
 * Numeric report codes, one per report kind. The values have gaps and are not in declaration
 * order, so casting a raw number to this enum can give an unnamed value.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	public enum eBaseLogMid
	{
		Epc = 0,
		EpcOver = 1,
		AntChange = 2,
		AntStatus = 3,
		McuTemperature = 4,
		InventorySpeed = 5,
		MutiLedLog = 6,
		NxpEasAlarmReport = 9,
		EpcGroupReport = 16,
		InventoryAndAccessReport = 128,
		_6b = 32,
		_6bOver = 33,
		Gb = 48,
		GbOver = 49,
		GbAuth = 50,
		GJb = 64,
		GJbOver = 65,
		Tl = 80,
		TlOver = 81,
		_6d = 85,
		_6dOver = 86,
	}
}
