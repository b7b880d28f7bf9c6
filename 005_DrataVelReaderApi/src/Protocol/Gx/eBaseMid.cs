/*
 * Command codes, all within one byte from 0 to 0xff. Unnamed gaps lie between the protocol blocks,
 * so casting an arbitrary byte to this enum can give a value that has no name.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	public enum eBaseMid
	{
		GetCapabilities = 0,
		SetPower = 1,
		GetPower = 2,
		SetFreqRange = 3,
		GetFreqRange = 4,
		SetFrequency = 5,
		GetFrequency = 6,
		SetAntennaHub = 7,
		GetAntennaHub = 8,
		SetTagLog = 9,
		GetTagLog = 10,
		SetBaseband = 11,
		GetBaseband = 12,
		SetAutoDormancy = 13,
		GetAutoDormancy = 14,
		LogOnOff = 15,
		InventoryEpc = 16,
		WriteEpc = 17,
		LockEpc = 18,
		DestroyEpc = 19,
		MonzaQT = 20,
		NXPChangeEAS = 21,
		MutiMatchSet = 24,
		MutiMatchGet = 25,
		SuperRW = 26,
		EraseEpc = 27,

		/// <summary>
		/// From here on, each protocol block starts on its own hexadecimal boundary, and every
		/// member in a block carries that protocol's suffix.
		/// </summary>
		Inventory6b = 0x40,
		Write6b = 0x41,
		Lock6b = 0x42,
		Lock6bGet = 0x43,

		InventoryGb = 0x50,
		WriteGb = 0x51,
		LockGb = 0x52,
		DestroyGb = 0x53,

		InventoryGJb = 0x60,
		WriteGJb = 0x61,
		LockGJb = 0x62,
		DestroyGJb = 0x63,
		EncrySimGJB = 0x64,

		InventoryTl = 0x70,
		InventoryTlFm0 = 0x71,

		Inventory6d = 0x75,

		InventoryHybrid = 0xa0,
		InventoryAndAccess = 0xa3,

		// 解调器高级参数
		SetResidenceTime = 0xe0,
		GetResidenceTime = 0xe1,
		SetGbBaseband = 0xe2,
		GetGbBaseband = 0xe3,
		SetGjbBaseband = 0xe4,
		GetGjbBaseband = 0xe5,
		//新算法认证
		SM7AuthResult = 0XF0,
		
        RFIDStatus    = 0xFE,  // RFID状态上报
		Stop = 0xff,//停止返回指令
	}
}
