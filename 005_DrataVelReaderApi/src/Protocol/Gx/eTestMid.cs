/*
 * Test and calibration codes grouped in ranges: general tests up to 28, GJb steps from 32 to 47,
 * and 6C steps from 0x40 to 0x43.
 */
namespace DrataVel.Reader.Api.Protocol.Gx
{
	public enum eTestMid
	{
		CarrierWave = 0,
		DCbias = 1,
		DCbiasGet = 2,
		PowerCalibration = 3,
		PowerCalibrationGet = 4,
		VSWRcheck = 5,
		DCbiasAuto = 6,
		RssiDetection = 7,
		RssiCalibrationSet = 8,
		RssiCalibrationGet = 9,
		RssiDetectionAuto = 10,
		SerialNoSet = 16,
		WorkingModeSet = 17,
		WorkingModeGet = 18,
		SetEpcEncryParam = 19,
		GetEpcEncryParam = 20,
		R2000RegisterRW = 21, // R2000寄存器读写
		R2000Gain = 22,
		SJCCapacity = 23,
		AntAutoPointSearch = 24,
		AntConnectCheck = 25, //天线连接检测
		CipherSet = 26, //加密芯片测试
		DeviceAuth = 27,	//设备认证

		FreqPointCapAutoSearch = 28, // 频点自动搜索
		/// <summary>
		/// GJb codes run without gaps from 32 to 47. Codes 29 to 31 have no name.
		/// </summary>
		GjbNAK = 32,		
		GjbREFRESHRN = 33,	
		GjbGETRN = 34,		
		GjbACCESS = 35,	
		GjbREAD = 36,		
		GjbWRITE = 37,	
		GjbERASE = 38,	
		GjbLOCK = 39,		
		GjbKILL = 40,	
		GjbDIVIDE = 41,
		GjbDISPERSE = 42,
		GjbSHRINK = 43,		
		GjbSORT = 44,
		GjbQuery = 45,
		GjbQueryRep = 46,
		GjbACK = 47,

		/// <summary>
		/// 超高频6C
		/// </summary>
		_6CQuery = 0x40,

		/// <summary>
		/// Continues the 6C block at 0x41 to 0x43, after _6CQuery at 0x40.
		/// </summary>
		_6CSelect_Query_ACK = 0x41,
		_6CSelect_Query_QueryRep = 0x42,
		_6CSelect_Query = 0x43,
	}
}
