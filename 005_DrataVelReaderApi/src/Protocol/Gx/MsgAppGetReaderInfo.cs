#region ***** FileHeader *****
/***************************************************************************//**
* @file MsgAppGetReaderInfo.cs
*
* @description 设备信息
*******************************************************************************/
#endregion ***** FileHeader *****

using System;
using System.Text;

using System.Collections;
using System.Runtime;
using DrataVel.Reader.Api.Utils;


namespace DrataVel.Reader.Api.Protocol.Gx
{
	#region ***** Class MsgAppGetReaderInfo *****
	/***************************************************************************//**
	* @class MsgAppGetReaderInfo
	* @description 设备信息
	******************************************************************************/
	public class MsgAppGetReaderInfo : Message
	{
		#region ***** Attribute *****
		/// <summary>
		/// 设备的IMEI号
		/// </summary>
		private String imei = null;
		public String Imei
		{
			get
			{
				return imei;
			}

			set
			{
				imei = value;
			}
		}

		/// <summary>
		/// 设备已开机时长
		/// 以时间格式表示，例如：31:09:23，表示：31小时9分23秒
		/// </summary>
		private String powerOnTime = null;
		/// <summary>
		/// When the uptime passes 24 hours, ackUnpack adds a day prefix, e.g. "1d.01:01:01",
		/// because the hh part only holds 0 to 23.
		/// </summary>
		public String PowerOnTime
		{
			get
			{
				return powerOnTime;
			}

			set
			{
				powerOnTime = value;
			}
		}

		/// <summary>
		/// 基线主控的编译日期
		/// </summary>
		private String baseBuildDate = null;
		public String BaseBuildDate
		{
			get
			{
				return baseBuildDate;
			}

			set
			{
				baseBuildDate = value;
			}
		}

		/// <summary>
		/// 应用主控程序的版本信息
		/// Hx.Hx.Hx.Hx，每个版本号由一个字节表示
		/// </summary>
		private String appVersion = null;
		public String AppVersion
		{
			get
			{
				return appVersion;
			}

			set
			{
				appVersion = value;
			}
		}

		/// <summary>
		/// 操作系统名称及版本等信息
		/// </summary>
		private String systemVersion = null;
		public String SystemVersion
		{
			get
			{
				return systemVersion;
			}

			set
			{
				systemVersion = value;
			}
		}

		/// <summary>
		/// 应用主控程序的编译日期
		/// 该字段举例：2016-08-29 18:01:02
		/// </summary>
		private String appBuildDate = null;
		public String AppBuildDate
		{
			get
			{
				return appBuildDate;
			}

			set
			{
				appBuildDate = value;
			}
		}

		/// <summary>
		/// 标识一款智能设备产品类型
		/// </summary>
		private String tuyaPid = null;
		public String TuyaPid
		{
			get
			{
				return tuyaPid;
			}

			set
			{
				tuyaPid = value;
			}
		}

		/// <summary>
		/// 对应一台设备的唯一标识符
		/// </summary>
		private String tuyaUuid = null;
		public String TuyaUuid
		{
			get
			{
				return tuyaUuid;
			}

			set
			{
				tuyaUuid = value;
			}
		}

		/// <summary>
		/// 标识产品授权密钥
		/// </summary>
		private String tuyaAuthKey = null;
		public String TuyaAuthKey
		{
			get
			{
				return tuyaAuthKey;
			}

			set
			{
				tuyaAuthKey = value;
			}
		}

		/// <summary>
		/// 短链地址
		/// </summary>
		private String tuyaShortUrl = null;
		public String TuyaShortUrl
		{
			get
			{
				return tuyaShortUrl;
			}

			set
			{
				tuyaShortUrl = value;
			}
		}

		/// <summary>
		/// 开机成功累计次数
		/// </summary>
		private long basePowerUp = 0;
		/// <summary>
		/// Filled only from a type 0x08 record as a 32-bit count; it stays 0 when the reply has no
		/// such record.
		/// </summary>
		public long BasePowerUp
		{
			get
			{
				return basePowerUp;
			}

			set
			{
				basePowerUp = value;
			}
		}

		/// <summary>
		/// 设备状态
		/// 值1表示【开始盘点】状态
		/// 值0表示【停止盘点】状态
		/// </summary>
		private byte deviceState = 0xff;
		/// <summary>
		/// 0xff is kept when the reply has no type 0x09 record, so a value of 0xff here means that
		/// record was not parsed.
		/// </summary>
		public byte DeviceState
		{
			get
			{
				return deviceState;
			}

			set
			{
				deviceState = value;
			}
		}

		/// <summary>
		/// 设备于平台绑定后收到是否有权限进行盘点操作标志
		/// 值1表示有权限
		/// 值0表示无权限
		/// </summary>
		private byte deviceInventoryAuthState = 0xff;
		public byte DeviceInventoryAuthState
		{
			get
			{
				return deviceInventoryAuthState;
			}

			set
			{
				deviceInventoryAuthState = value;
			}
		}

		/// <summary>
		/// 设备于平台绑定后收到数据上报权限标志
		/// 值1表示有权限
		/// 值0表示无权限
		/// </summary>
		private byte deviceUpAuthState = 0xff;
		public byte DeviceUpAuthState
		{
			get
			{
				return deviceUpAuthState;
			}

			set
			{
				deviceUpAuthState = value;
			}
		}
		#endregion

		/// <summary>
		/// Message type group "0001" with id 0x00; m = 0 means the request has no payload.
		/// </summary>
		public MsgAppGetReaderInfo()
            : base()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x00;

                m = 0;
            }
            catch
            {
            }
        }
		#region ***** Packet *****
		public override void pack()
		{

		}
		#endregion

		#region ***** UnPacket *****
		/// <summary>
		/// The reply has a fixed head of three fields: a length-prefixed IMEI, a 32-bit uptime in
		/// seconds and a length-prefixed base build date. Tagged records follow and are read until
		/// the data runs out. Each head field is read only while bytes remain, so a short reply
		/// stops early and leaves later fields at their defaults.
		/// </summary>
		public override void ackUnpack()
		{
			if (cData != null && cData.Length > 0)
			{
				int bi = 0;
				BitArray bit = Util.ConvertByteArrayToBitArray(cData);

				// 设备的IMEI号
				if ((bi / 8) < cData.Length)
				{
					// A 16-bit byte count comes before the ASCII text; Array.Copy starts at bi /
					// 8, a whole byte offset because every read so far is a multiple of 8 bits.
					ushort len = (ushort)Util.CalculateVal(ref bit, ref bi, 16);
					// A zero count reads no text, leaves imei as it was and consumes only the two
					// count bytes.
					if (len > 0)
					{
						byte[] data = new byte[len];
						// Array.Copy does not move the bit cursor, so the bi += 8 * len below is
						// what steps past the text. A count larger than the bytes left makes
						// Array.Copy throw, and this part lies outside the try further down.
						Array.Copy(cData, bi / 8, data, 0, len);

						imei = Encoding.ASCII.GetString(data);

						bi += (8 * len);
					}
				}

				// 设备已开机时长
				if ((bi / 8) < cData.Length)
				{
					// Example: 90061 seconds is 1 day, 1 h, 1 min and 1 s. That gives "01:01:01"
					// first, and then "1d.01:01:01" because Days is 1.
					UInt32 seconds = (uint)Util.CalculateVal(ref bit, ref bi, 32);
					TimeSpan t = new TimeSpan(0, 0, (int)seconds);

					// Hours, Minutes and Seconds are the parts within one day, each padded to two
					// digits.
					this.powerOnTime = t.Hours.ToString().PadLeft(2, '0') + ":" + t.Minutes.ToString().PadLeft(2, '0') + ":" + t.Seconds.ToString().PadLeft(2, '0');
					if (t.Days > 0)
					{
						this.powerOnTime = t.Days.ToString() + "d." + this.powerOnTime;
					}
				}

				// 基线主控的编译日期
				if ((bi / 8) < cData.Length)
				{
					ushort len = (ushort)Util.CalculateVal(ref bit, ref bi, 16);
					if (len > 0)
					{
						byte[] data = new byte[len];
						Array.Copy(cData, bi / 8, data, 0, len);

						baseBuildDate = Encoding.ASCII.GetString(data);

						bi += (8 * len);
					}
				}

				// Each record is one type byte followed by a body whose shape depends on the type.
				// Any exception in this loop, such as a read or copy past the end, is swallowed,
				// so fields parsed before it stay set and RtCode still becomes 0.
				try
				{
					while ((bi / 8) < cData.Length)
					{
						byte type = (byte)Util.CalculateVal(ref bit, ref bi, 8);
						switch (type)
						{
							case 0x01:
								AppVersion = ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
									+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
									+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString() + "."
									+ ((byte)Util.CalculateVal(ref bit, ref bi, 8)).ToString();

								break;
							// Types 0x02 to 0x07 share one layout: a 16-bit count, then that many
							// ASCII bytes, with the cursor moved past them by hand.
							case 0x02:
								{
									ushort len1 = (ushort)Util.CalculateVal(ref bit, ref bi, 16);
									if (len1 > 0)
									{
										byte[] data = new byte[len1];
										Array.Copy(cData, bi / 8, data, 0, len1);

										SystemVersion = Encoding.ASCII.GetString(data);

										bi += (8 * len1);
									}
								}
								break;
							case 0x03:
								{
									ushort len1 = (ushort)Util.CalculateVal(ref bit, ref bi, 16);
									if (len1 > 0)
									{
										byte[] data = new byte[len1];
										Array.Copy(cData, bi / 8, data, 0, len1);

										AppBuildDate = Encoding.ASCII.GetString(data);

										bi += (8 * len1);
									}
								}
								break;
							case 0x04:
								{
									ushort len1 = (ushort)Util.CalculateVal(ref bit, ref bi, 16);
									if (len1 > 0)
									{
										byte[] data = new byte[len1];
										Array.Copy(cData, bi / 8, data, 0, len1);

										tuyaPid = Encoding.ASCII.GetString(data);

										bi += (8 * len1);
									}
								}
								break;
							case 0x05:
								{
									ushort len1 = (ushort)Util.CalculateVal(ref bit, ref bi, 16);
									if (len1 > 0)
									{
										byte[] data = new byte[len1];
										Array.Copy(cData, bi / 8, data, 0, len1);

										tuyaUuid = Encoding.ASCII.GetString(data);

										bi += (8 * len1);
									}
								}
								break;
							case 0x06:
								{
									ushort len1 = (ushort)Util.CalculateVal(ref bit, ref bi, 16);
									if (len1 > 0)
									{
										byte[] data = new byte[len1];
										Array.Copy(cData, bi / 8, data, 0, len1);

										tuyaAuthKey = Encoding.ASCII.GetString(data);

										bi += (8 * len1);
									}
								}
								break;
							case 0x07:
								{
									ushort len1 = (ushort)Util.CalculateVal(ref bit, ref bi, 16);
									if (len1 > 0)
									{
										byte[] data = new byte[len1];
										Array.Copy(cData, bi / 8, data, 0, len1);

										tuyaShortUrl = Encoding.ASCII.GetString(data);

										bi += (8 * len1);
									}
								}
								break;
							case 0x08:
								// A 32-bit value widened to long.
								basePowerUp = (long)Util.CalculateVal(ref bit, ref bi, 32);
								break;
							// Three bytes in a fixed order: device state, inventory permission,
							// then upload permission.
							case 0x09:
								deviceState = (byte)Util.CalculateVal(ref bit, ref bi, 8);
								deviceInventoryAuthState = (byte)Util.CalculateVal(ref bit, ref bi, 8);
								deviceUpAuthState = (byte)Util.CalculateVal(ref bit, ref bi, 8);
								break;
							// An unknown type consumes only its type byte, so any body it has is
							// read as further type bytes.
							default:
								break;
						}
					}
				}
				catch
				{
				}

				// Set even when the record loop ended in a swallowed exception.
				this.RtCode = 0;
			}
		}
		#endregion
	}
	#endregion
}
