/*
 * Builds a client-to-reader request with message id MID_Gb2760DestoryEpcTag and reads back its
 * one-byte result. pack writes the 32-bit port mask, the decoded password bytes and an optional
 * filter into cData and sets m. ackUnpack uses a longer code table than the EPC destroy request.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

 /// <summary>
 /// Destroy GB's all labels
 /// Type: Client->Reader
 /// </summary>
namespace DrataVel.Reader.Api.Protocol.Gx {
	public class MsgBaseDestoryGb : Message {
		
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
		
		public MsgBaseDestoryGb() {
			try {
				msgType = new MsgType();
				msgType.mt_8_11 = "0010";
				msgType.msgId = (byte) MessageTypeID.MID_Gb2760DestoryEpcTag;
				m = 0;
			} catch {
			}
		}
		
		/// <summary>
		/// The layout is the same as in the EPC destroy request, except that no action field
		/// exists. With only a port mask and a 4-byte password, cData is 8 bytes.
		/// </summary>
		public override void pack() {
			bool[] boolArray = new bool[8 * Message.BUFFER_SIZE];
			int offset = 0;
			Util.ConvertIntToBitArray(antennaEnable, 32).CopyTo(boolArray, offset);
			offset = offset + 32;
			byte[] fieldBytes = Util.ConvertHexStringToByteArray(hexPassword);
			Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(boolArray, offset);
			offset = offset + (8 * fieldBytes.Length);
			// The filter is sent as id byte 1, a 16-bit length and its bytes.
			if (filter != null) {
				Util.ConvertIntToBitArray(1, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				fieldBytes = filter.toBytes();
				Util.ConvertIntToBitArray((uint) fieldBytes.Length, 16).CopyTo(boolArray, offset);
				offset = offset + 16;
				Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(boolArray, offset);
				offset = offset + (8 * fieldBytes.Length);
			}
			
			// Every width is a multiple of 8, so trimming to offset bits yields whole bytes and
			// drops the unused tail of the scratch array.
			bool[] buffer = new bool[offset];
			Array.Copy(boolArray, 0, buffer, 0, offset);
			cData = Util.ConvertBitArrayToByteArray(buffer);
			m = cData.Length;
		}
		
		public override void ackUnpack() {
			Dictionary<byte, String> map = new Dictionary<byte, String> { { 0x00, "Success." }, { 0x01, 
				"Port parameter error." }, { 0x02, "Filter parameter error." }, { 0x03, "CRC check error." }, 
			{ 0x04, "Underpower error." }, { 0x05, "Access password error." }, { 0x06, "Permission denied." }, 
			{ 0x07, "Identify failure." }, { 0x08, "Other error." }, { 0x09, "Label is missing." }, { 0x0A, 
				"Command error." } };
			// A reply longer or shorter than one byte leaves RtCode and RtMsg untouched.
			if (cData != null && (1 == cData.Length)) {
				RtCode = (cData[0]);
				if (map.ContainsKey(RtCode)) {
					RtMsg = (map[RtCode]);
				}
			}
		}
	}
}
