#region ***** FileHeader *****
/***************************************************************************//**
* @file MsgAppGetSfFork.cs
*
* @description
*******************************************************************************/
#endregion ***** FileHeader *****

using System;
using System.Text;

using System.Collections;
using System.Runtime;

using DrataVel.Reader.Api.Utils;


namespace DrataVel.Reader.Api.Protocol.Gx
{
	#region ***** Class MsgAppGetSfFork *****
	/***************************************************************************//**
	* @class MsgAppGetSfFork
	* @description
	******************************************************************************/
	public class MsgAppGetSfFork : Message
	{
		#region ***** Attribute *****
		/// <summary>
		/// 设备当前所位于的楼栋ID
		/// </summary>
		private String buildingId;
		/// <summary>
		/// Null until unpacked; if a later reply omits this field or gives it a zero length, the
		/// previous value is kept.
		/// </summary>
		public String BuildingId
		{
			get
			{
				return buildingId;
			}

			set
			{
				buildingId = value;
			}
		}

		/// <summary>
		/// 当前楼栋下规定的FORK的ID
		/// </summary>
		private String forkId;
		public String ForkId
		{
			get
			{
				return forkId;
			}

			set
			{
				forkId = value;
			}
		}

		/// <summary>
		/// ProductId i.e productId(产品ID)
		/// </summary>
		private UInt32 productId;
		public UInt32 ProductId
		{
			get
			{
				return productId;
			}

			set
			{
				productId = value;
			}
		}

		/// <summary>
		/// ProductKey i.e productKey(产品KEY)
		/// </summary>
		private String productKey;
		public String ProductKey
		{
			get
			{
				return productKey;
			}

			set
			{
				productKey = value;
			}
		}

		/// <summary>
		/// ProductPwd i.e productPwd(产品密匙)
		/// </summary>
		private String productPwd;
		public String ProductPwd
		{
			get
			{
				return productPwd;
			}

			set
			{
				productPwd = value;
			}
		}

		/// <summary>
		/// Reader IMEI i.e deviceId(设备ID)
		/// ProductId,ProductKey,PRODUCTPWD，IMEI 用于MQTT的注册
		/// </summary>
		private String deviceImei;
		public String DeviceImei
		{
			get
			{
				return deviceImei;
			}

			set
			{
				deviceImei = value;
			}
		}

		/// <summary>
		/// Reader Password i.e devicePwd(设备密匙)
		/// devicePwd is a combination of 
		///  (clientId,timestamp,appSecret)
		/// </summary>
		private String devicePwd;
		public String DevicePwd
		{
			get
			{
				return devicePwd;
			}

			set
			{
				devicePwd = value;
			}
		}

		/// <summary>
		/// MQTT server link
		/// 工业盒子连接的MQTT服务的长连接
		/// e.g tcp://xx,xx,xx,xx:1883
		/// </summary>
		private String mqttServerLink;
		public String MqttServerLink
		{
			get
			{
				return mqttServerLink;
			}

			set
			{
				mqttServerLink = value;
			}
		}
		#endregion

		/// <summary>
		/// Message type group "0001" with id 0x44; m = 0 means the request has no payload.
		/// </summary>
		public MsgAppGetSfFork()
            : base()
        {
            try
            {
                msgType = new MsgType();
                msgType.mt_8_11 = "0001";
                msgType.msgId = 0x44;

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
		/// Fields are found by position, not by tag: building ID, fork ID, a 32-bit product ID,
		/// then five length-prefixed ASCII strings. Every field is guarded by a check that bytes
		/// remain. A reply that ends early therefore leaves later fields at their old values while
		/// RtCode still becomes 0.
		/// </summary>
		public override void ackUnpack()
		{
			if (cData != null && cData.Length > 0)
			{
				int bi = 0;
				BitArray bit = Util.ConvertByteArrayToBitArray(cData);

				// 设备当前所位于的楼栋ID
				if ((bi / 8) < cData.Length)
				{
					// Each string is a 16-bit byte count followed by that many ASCII bytes; for
					// example, a count of 3 followed by 'B', '1', '2' gives "B12".
					UInt16 len = (UInt16)Util.CalculateVal(ref bit, ref bi, 16);
					// A zero count leaves buildingId unchanged and consumes only the two count
					// bytes, so the next field is read straight after them.
					if (len > 0)
					{
						byte[] data = new byte[len];
						// bi / 8 is the byte offset of the text and is exact because every read so
						// far is byte-aligned; Array.Copy leaves bi alone, hence the bi += 8 * len
						// that follows.
						Array.Copy(cData, bi / 8, data, 0, len);

						buildingId = Encoding.ASCII.GetString(data);

						bi += (8 * len);
					}
				}

				// 当前楼栋下规定的FORK的ID
				if ((bi / 8) < cData.Length)
				{
					UInt16 len = (UInt16)Util.CalculateVal(ref bit, ref bi, 16);
					if (len > 0)
					{
						byte[] data = new byte[len];
						Array.Copy(cData, bi / 8, data, 0, len);

						forkId = Encoding.ASCII.GetString(data);

						bi += (8 * len);
					}
				}

				// ProductId i.e productId(产品ID)
				if ((bi / 8) < cData.Length)
				{
					// Unlike the strings, the product ID has no length prefix and always takes
					// exactly four bytes.
					productId = (UInt32)Util.CalculateVal(ref bit, ref bi, 32);
				}

				// ProductKey i.e productKey(产品KEY)
				if ((bi / 8) < cData.Length)
				{
					// Same count-then-ASCII layout as the building ID; it starts right after the
					// four product ID bytes.
					UInt16 len = (UInt16)Util.CalculateVal(ref bit, ref bi, 16);
					if (len > 0)
					{
						byte[] data = new byte[len];
						Array.Copy(cData, bi / 8, data, 0, len);

						productKey = Encoding.ASCII.GetString(data);

						bi += (8 * len);
					}
				}

				// ProductPwd i.e productPwd(产品密匙)
				if ((bi / 8) < cData.Length)
				{
					UInt16 len = (UInt16)Util.CalculateVal(ref bit, ref bi, 16);
					if (len > 0)
					{
						byte[] data = new byte[len];
						Array.Copy(cData, bi / 8, data, 0, len);

						productPwd = Encoding.ASCII.GetString(data);

						bi += (8 * len);
					}
				}

				// Reader IMEI i.e deviceId(设备ID)
				// ProductId,ProductKey,PRODUCTPWD，IMEI 用于MQTT的注册
				if ((bi / 8) < cData.Length)
				{
					// Its position after the product password is fixed; a sender can skip a field
					// only by giving it a zero count.
					UInt16 len = (UInt16)Util.CalculateVal(ref bit, ref bi, 16);
					if (len > 0)
					{
						byte[] data = new byte[len];
						Array.Copy(cData, bi / 8, data, 0, len);

						deviceImei = Encoding.ASCII.GetString(data);

						bi += (8 * len);
					}
				}

				// Reader Password i.e devicePwd(设备密匙)
				// devicePwd is a combination of 
				//  (clientId,timestamp,appSecret)
				if ((bi / 8) < cData.Length)
				{
					UInt16 len = (UInt16)Util.CalculateVal(ref bit, ref bi, 16);
					if (len > 0)
					{
						byte[] data = new byte[len];
						Array.Copy(cData, bi / 8, data, 0, len);

						devicePwd = Encoding.ASCII.GetString(data);

						bi += (8 * len);
					}
				}

				// MQTT server link
				// 工业盒子连接的MQTT服务的长连接
				// e.g tcp://xx,xx,xx,xx:1883
				if ((bi / 8) < cData.Length)
				{
					// Moving or removing any of these blocks would shift every later field, since
					// nothing in the payload names them.
					UInt16 len = (UInt16)Util.CalculateVal(ref bit, ref bi, 16);
					if (len > 0)
					{
						byte[] data = new byte[len];
						Array.Copy(cData, bi / 8, data, 0, len);

						mqttServerLink = Encoding.ASCII.GetString(data);

						bi += (8 * len);
					}
				}

				// Set once the payload is non-empty, however many fields were present.
				this.RtCode = 0;
			}
		}
		#endregion
	}
	#endregion
}
