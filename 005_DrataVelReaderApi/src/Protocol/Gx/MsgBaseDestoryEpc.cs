/*
 * Builds a client-to-reader request with message id MID_Epc6CDestoryTag and reads back its
 * one-byte result. Set the properties, then call pack, which writes the fields into cData and sets
 * m to its length. ackUnpack later maps the reply byte to RtCode and, for known codes, RtMsg.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

 /// <summary>
 /// Destroy single E PC
 /// Type: Client->Reader
 /// </summary>
namespace DrataVel.Reader.Api.Protocol.Gx {
	public class MsgBaseDestoryEpc : Message {
		
		private uint antennaEnable;
		
		/// Port
		private string hexPassword;
		
		/// Password
		private ParamEpcFilter filter;
		
		/// Filtering parameter

		
		public uint AntennaEnable {
			get{ return antennaEnable; }
			set{ antennaEnable = value; }
		}
		
		public string HexPassword {
			get{ return hexPassword; }
			set{ this.hexPassword = value; }
		}
		
		public ParamEpcFilter Filter {
			get{ return filter; }
			set{ this.filter = value; }
		}
		
		/// <summary>
		/// 0xFF means unset, and pack leaves the action field out. Any other value, 0 included, is
		/// sent.
		/// </summary>
		private byte actionType = 0xFF;
		public byte ActionType 
		{
			get { return actionType; }
			set { actionType = value; }
		}
		
		public MsgBaseDestoryEpc() {
			try {
				msgType = new MsgType();
				msgType.mt_8_11 = "0010";
				msgType.msgId = (byte) MessageTypeID.MID_Epc6CDestoryTag;
				m = 0;
			} catch {
			}
		}
		
		/// <summary>
		/// Fields are written in a fixed order, and offset counts bits. With only antenna 1 and
		/// password "11223344" set, offset ends at 32 + 32 = 64 bits, so cData is 8 bytes.
		/// </summary>
		public override void pack() {
			bool[] boolArray = new bool[8 * Message.BUFFER_SIZE];
			int offset = 0;
			Util.ConvertIntToBitArray(antennaEnable, 32).CopyTo(boolArray, offset);
			offset = offset + 32;
			byte[] fieldBytes = Util.ConvertHexStringToByteArray(hexPassword);
			Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(boolArray, offset);
			offset = offset + (8 * fieldBytes.Length);
			// The filter is sent as id byte 1, a 16-bit byte count and its bytes, so a 10-byte
			// filter adds 8 + 16 + 80 = 104 bits.
			if (filter != null) {
				Util.ConvertIntToBitArray(1, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				fieldBytes = filter.toBytes();
				Util.ConvertIntToBitArray((uint) fieldBytes.Length, 16).CopyTo(boolArray, offset);
				offset = offset + 16;
				Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(boolArray, offset);
				offset = offset + (8 * fieldBytes.Length);
			}
			if (0xFF != actionType)
			{
				Util.ConvertIntToBitArray(8, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(actionType, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			
			bool[] buffer = new bool[offset];
			Array.Copy(boolArray, 0, buffer, 0, offset);
			cData = Util.ConvertBitArrayToByteArray(buffer);
			m = cData.Length;
		}
		
		public override void ackUnpack() {
			Dictionary<byte, String> map = new Dictionary<byte, String> { { 0x00, "Success." }, { 0x01, 
				"Port parameter error." }, { 0x02, "Filter parameter error." }, { 0x03, "CRC check error." }, 
			{ 0x04, "Underpower error." }, { 0x05, "Access password error." }, { 0x06, "Other error." }, { 0x07, 
				"Label is missing." }, { 0x08, "Command error." } };
			// Only a one-byte reply is read. A code missing from the table still sets RtCode but
			// leaves RtMsg as it was.
			if (cData != null && (1 == cData.Length)) {
				RtCode = (cData[0]);
				if (map.ContainsKey(RtCode)) {
					RtMsg = (map[RtCode]);
				}
			}
		}
	}
}
