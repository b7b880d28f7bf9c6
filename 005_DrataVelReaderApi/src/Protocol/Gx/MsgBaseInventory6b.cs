/*
 * Builds a client-to-reader inventory request with message id MID_Iso180006BInventory. The port
 * mask, mode and area are always sent. Optional user-data read, TID match and timeout parameters
 * follow, each behind an id byte, and only when set. pack fills cData and m, and ackUnpack turns
 * the one-byte reply into RtCode and RtMsg.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

 /// <summary>
 /// Type:Client->Reader
 /// </summary>
namespace DrataVel.Reader.Api.Protocol.Gx {
	[Serializable()]
	public class MsgBaseInventory6b : Message {
		
		private uint antennaEnable;
		
		/// Port
		private byte inventoryMode;
		private byte area;
		private Param6bReadUserdata readUserdata;
		private string hexMatchTid;
		private byte[] bMatchTid;
		
		/// ID-matched data, currently supports 8-byte addresses
		/// Match TID(need 8 bytes)
		private uint timeout;
		
		/// Timeout time, Unit: ms
		
		
		public uint AntennaEnable {
			get{ return antennaEnable; }
			set{ this.antennaEnable = value; }
		}
		
		public byte InventoryMode {
			get{ return inventoryMode; }
			set{ this.inventoryMode = value; }
		}
		
		public byte Area {
			get{ return area; }
			set{ this.area = value; }
		}
		
		public Param6bReadUserdata ReadUserdata {
			get{ return readUserdata; }
			set{ this.readUserdata = value; }
		}
		
		/// <summary>
		/// A null value leaves BMatchTid as it was. Any other value replaces it with the decoded
		/// bytes, so a later BMatchTid assignment overrides the string.
		/// </summary>
		public string HexMatchTid {
			get{ return hexMatchTid; }
			set{ this.hexMatchTid = value;
				if (value != null) {
					this.bMatchTid = Util.ConvertHexStringToByteArray(value);
				}
			}
		}
		
		public byte[] BMatchTid {
			get{ return bMatchTid; }
			set{ this.bMatchTid = value; }
		}
		
		public uint Timeout {
			get{ return timeout; }
			set{ this.timeout = value; }
		}
		public MsgBaseInventory6b() {
			try {
				msgType = new MsgType();
				msgType.mt_8_11 = "0010";
				msgType.msgId = (byte) MessageTypeID.MID_Iso180006BInventory;
				m = 0;
			} catch {
			}
		}
		
		/// <summary>
		/// The fixed part is 32 + 8 + 8 = 48 bits, so a request with only defaults packs to 6
		/// bytes. Optional parts use ids 1, 2 and 23, in that order.
		/// </summary>
		public override void pack() {
			bool[] boolArray = new bool[8 * Message.BUFFER_SIZE];
			int offset = 0;
			Util.ConvertIntToBitArray(antennaEnable, 32).CopyTo(boolArray, offset);
			offset = offset + 32;
			Util.ConvertIntToBitArray(inventoryMode, 8).CopyTo(boolArray, offset);
			offset = offset + 8;
			Util.ConvertIntToBitArray(area, 8).CopyTo(boolArray, offset);
			offset = offset + 8;
			// The user-data bytes follow id 1 directly, with no length prefix.
			if (readUserdata != null) {
				Util.ConvertIntToBitArray(1, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				byte[] fieldBytes = readUserdata.toBytes();
				Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(boolArray, offset);
				offset = offset + (8 * fieldBytes.Length);
			}
			// The TID is sent only when it is exactly 8 bytes. A 7-byte value, for example, is
			// left out with no error.
			if ((bMatchTid != null) && (8 == bMatchTid.Length)) {
				Util.ConvertIntToBitArray(2, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertByteArrayToBitArray(bMatchTid).CopyTo(boolArray, offset);
				offset = offset + (8 * bMatchTid.Length);
			}
			// A zero timeout omits the field. Otherwise id 23 and 32 bits follow, so 1000 ms adds
			// 5 bytes.
			if (0 != timeout) {
				Util.ConvertIntToBitArray(23, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(timeout, 32).CopyTo(boolArray, offset);
				offset = offset + 32;
			}
			bool[] buffer = new bool[offset];
			Array.Copy(boolArray, 0, buffer, 0, offset);
			cData = Util.ConvertBitArrayToByteArray(buffer);
			m = cData.Length;
		}
		
		public override void ackUnpack() {
			Dictionary<byte, String> map = new Dictionary<byte, String> { { 0x00, "Success." }, { 0x01, 
				"Port parameter error." }, { 0x02, "Read parameter error." }, { 0x03, 
				"Userdata parameter error." }, { 0x04, "Other error." } };
			// Only a one-byte reply is read, and unknown codes keep the previous RtMsg.
			if (cData != null && (1 == cData.Length)) {
				RtCode = (cData[0]);
				if (map.ContainsKey(RtCode)) {
					RtMsg = (map[RtCode]);
				}
			}
		}
	}
}
