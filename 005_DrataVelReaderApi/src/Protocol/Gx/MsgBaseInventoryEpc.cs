/*
 * Builds a client-to-reader inventory request with message id MID_Epc6CInventory. The request
 * carries many optional parameters. pack always writes a 32-bit port mask and an 8-bit mode, then
 * appends each parameter that differs from its unset value as an id byte followed by its data. Ids
 * are emitted in a fixed order, and for the 0xFF-default bytes, 0 counts as a real value.
 * ackUnpack reads a one-byte status into RtCode and, for known codes, RtMsg.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

 /// <summary>
 /// Type:Client->Reader
 /// </summary>
namespace DrataVel.Reader.Api.Protocol.Gx {
	[Serializable()]
	public class MsgBaseInventoryEpc : Message {
		
		private uint antennaEnable;
		
		/// Port
		private byte inventoryMode;
		private ParamEpcFilterPre filterPre;
		private ParamEpcFilter filter;
		private ParamEpcReadTid readTid;
		private ParamEpcReadUserdata readUserdata;
		private ParamEpcReadReserved readReserved;
		private string hexPassword;
		/// <summary>
		/// monzaQtPeek, magnusS3 and emSensor start at 0xFF, but pack sends each only when it
		/// equals 1. Both 0 and 0xFF leave them out.
		/// </summary>
		private byte monzaQtPeek = 0xFF;
		private byte magnusS3 = 0xFF;
		private byte emSensor = 0xFF;
		private ParamEpcBlock epcBlock;
		/// <summary>
		/// xor, desEcb, fastId and tagFoucs default to 0, which pack treats as unset.
		/// </summary>
		private byte xor;
		private byte desEcb;
		private byte fastId;
		private byte tagFoucs;
		private byte ctesiusMode = 0xFF;
		
		/// <summary>
		/// While writeArea is 0xFF, the write field is left out, and writeStart and the data are
		/// then ignored.
		/// </summary>
		private byte writeArea = 0xFF;
		private ushort writeStart = 0xFFFF;
		private string hexWriteData;
		private byte[] bwriteData;
		/// <summary>
		/// quanrayMode and the bytes below it up to sgchip_scr409 are sent only when not 0xFF.
		/// </summary>
		private byte quanrayMode = 0xFF;
		private byte chipQiTest = 0xFF;
		private byte nfkTEMP = 0xFF;
		private byte nvm2d2021 = 0xFF;
		private byte nxpEasAlarm = 0xFF;
		private byte ast101 = 0xFF;
		private byte actionType = 0xFF;
		private byte cwType = 0xFF;
		private byte sgchip_scr407 = 0xFF;
		private byte sgchip_scr409 = 0xFF;
		
		/// <summary>
		/// A timeout of 0 is not sent.
		/// </summary>
		private uint timeout;
		
		/// Timeout time, Unit: ms
		private byte enableMutiFilter;
		
		
		/// <summary>
		/// encryType, epc_2v2_authenticate and enableMutiFilter are sent only when nonzero.
		/// </summary>
		private byte encryType;
		
		
		private byte epc_2v2_authenticate;
		
		public uint AntennaEnable {
			get{ return antennaEnable; }
			set{ this.antennaEnable = value; }
		}
		
		public byte InventoryMode {
			get{ return inventoryMode; }
			set{ this.inventoryMode = value; }
		}
		
		public ParamEpcFilter Filter {
			get{ return filter; }
			set{ this.filter = value; }
		}
		
		public ParamEpcReadTid ReadTid {
			get{ return readTid; }
			set{ this.readTid = value; }
		}
		
		public ParamEpcReadUserdata ReadUserdata {
			get{ return readUserdata; }
			set{ this.readUserdata = value; }
		}
		
		public ParamEpcReadReserved ReadReserved {
			get{ return readReserved; }
			set{ this.readReserved = value; }
		}
		
		public string HexPassword {
			get{ return hexPassword; }
			set{ this.hexPassword = value; }
		}
		
		public ParamEpcBlock EpcBlock {
			get{ return epcBlock; }
			set{ this.epcBlock = value; }
		}
		
		public byte MonzaQtPeek {
			get{ return monzaQtPeek; }
			set {monzaQtPeek = value;}
		}
		
		public byte MagnusS3 {
			get{ return magnusS3; }
			set {magnusS3 = value;}
		}
		
		public byte EmSensor {
			get{ return emSensor; }
			set {emSensor = value;}
		}
		
		public byte CtesiusMode {
			get{ return ctesiusMode; }
			set{ this.ctesiusMode = value; }
		}
		
		public byte Xor {
			get{ return xor; }
			set{ this.xor = value; }
		}
		
		public byte DesEcb {
			get{ return desEcb; }
			set{ this.desEcb = value; }
		}
		
		public byte FastId {
			get{ return fastId; }
			set{ this.fastId = value; }
		}
		
		public byte TagFoucs {
			get{ return tagFoucs; }
			set{ this.tagFoucs = value; }
		}
		
		public byte WriteArea {
			get{ return writeArea; }
			set {writeArea = value;}
		}
		
		public ushort WriteStart {
			get{ return writeStart; }
			set {writeStart = value;}
		}
		
		/// <summary>
		/// Bytes are converted only for a non-empty string. A failed conversion clears BwriteData
		/// and is rethrown. An empty string leaves BwriteData as it was, and only BwriteData is packed.
		/// </summary>
		public string HexWriteData {
			get{ return hexWriteData; }
			set {hexWriteData = value;
				try {
					if (!String.IsNullOrEmpty(hexWriteData)) {
						bwriteData = Util.ConvertHexStringToByteArray(hexWriteData);
					}
				} catch {
					bwriteData = null;
					throw;
				}
			}
		}
		
		public byte[] BwriteData {
			get{ return bwriteData; }
			set{ this.bwriteData = value; }
		}
		
		public byte QuanrayMode {
			get{ return quanrayMode; }
			set {quanrayMode = value;}
		}
		
		public uint Timeout {
			get{ return timeout; }
			set{ this.timeout = value; }
		}
		
		public byte Epc_2v2_authenticate {
			get{ return epc_2v2_authenticate; }
			set {epc_2v2_authenticate = value;}
		}
		
		public byte EnableMutiFilter {
			get{ return enableMutiFilter; }
			set{ this.enableMutiFilter = value; }
		}
		
		public byte ChipQiTest {
			get{ return chipQiTest; }
			set {chipQiTest = value;}
		}
		
		public byte NfkTEMP {
			get{ return nfkTEMP; }
			set{ this.nfkTEMP = value; }
		}
		
		public byte Nvm2d2021 {
			get{ return nvm2d2021; }
			set{ this.nvm2d2021 = value; }
		}
		
		public ParamEpcFilterPre FilterPre {
			get{ return filterPre; }
			set{ this.filterPre = value; }
		}
		public byte NxpEasAlarm {
			get{ return nxpEasAlarm; }
			set{ this.nxpEasAlarm = value; }
		}
		
		public byte Ast101 {
			get{ return ast101; }
			set{ this.ast101 = value; }
		}
		
		public byte EncryType {
			get{ return encryType; }
			set {encryType = value;}
		}
		
		public byte ActionType 
		{
			get { return actionType; }
			set { actionType = value; }
		}
		
		public byte CwType
		{
			get { return cwType; }
			set { cwType = value; }
		}
		
		public byte Sgchip_scr407
		{
			get { return sgchip_scr407; }
			set { sgchip_scr407 = value; }
		}
		
		public byte Sgchip_scr409
		{
			get { return sgchip_scr409; }
			set { sgchip_scr409 = value; }
		}
		
		public MsgBaseInventoryEpc() {
			try {
				msgType = new MsgType();
				msgType.mt_8_11 = "0010";
				msgType.msgId = (byte) MessageTypeID.MID_Epc6CInventory;
				m = 0;
			} catch {
			}
		}
		
		/// <summary>
		/// Each block adds to offset in bits. Moving a block changes the byte layout, since blocks
		/// are written in code order rather than id order. filterPre has id 48 and is written last.
		/// </summary>
		public override void pack() {
			bool[] boolArray = new bool[8 * Message.BUFFER_SIZE];
			int offset = 0;
			Util.ConvertIntToBitArray(antennaEnable, 32).CopyTo(boolArray, offset);
			offset = offset + 32;
			Util.ConvertIntToBitArray(inventoryMode, 8).CopyTo(boolArray, offset);
			offset = offset + 8;
			// Filter is sent as id 1, a 16-bit byte count and the bytes themselves. A 10-byte
			// filter adds 13 bytes.
			if (filter != null) {
				Util.ConvertIntToBitArray(1, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				byte[] fieldBytes = filter.toBytes();
				Util.ConvertIntToBitArray((uint) fieldBytes.Length, 16).CopyTo(boolArray, offset);
				offset = offset + 16;
				Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(boolArray, offset);
				offset = offset + (8 * fieldBytes.Length);
			}
			// The TID, user-data and reserved blocks (ids 2, 3 and 4) have no length prefix. Their
			// toBytes output follows the id byte directly.
			if (readTid != null) {
				Util.ConvertIntToBitArray(2, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				byte[] fieldBytes = readTid.toBytes();
				Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(boolArray, offset);
				offset = offset + (8 * fieldBytes.Length);
			}
			if (readUserdata != null) {
				Util.ConvertIntToBitArray(3, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				byte[] fieldBytes = readUserdata.toBytes();
				Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(boolArray, offset);
				offset = offset + (8 * fieldBytes.Length);
			}
			if (readReserved != null) {
				Util.ConvertIntToBitArray(4, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				byte[] fieldBytes = readReserved.toBytes();
				Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(boolArray, offset);
				offset = offset + (8 * fieldBytes.Length);
			}
			// A null or empty password is skipped. Otherwise id 5 is followed by the decoded bytes
			// with no length, so "11223344" adds 8 + 32 bits.
			if (!String.IsNullOrEmpty(hexPassword)) {
				Util.ConvertIntToBitArray(5, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				byte[] bHexPassword = Util.ConvertHexStringToByteArray(hexPassword);
				Util.ConvertByteArrayToBitArray(bHexPassword).CopyTo(boolArray, offset);
				offset = offset + (8 * bHexPassword.Length);
			}
			// This block is sent only for exactly 1, so its value byte is always 1: id 6, then
			// 0x01. The same holds for ids 7 and 8 below.
			if (1 == monzaQtPeek) {
				Util.ConvertIntToBitArray(6, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(monzaQtPeek, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			if (1 == magnusS3) {
				Util.ConvertIntToBitArray(7, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(magnusS3, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			
			if (1 == emSensor) {
				Util.ConvertIntToBitArray(8, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(emSensor, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			// The block parameter uses id 9 and, like the TID, carries no length prefix.
			if (epcBlock != null) {
				Util.ConvertIntToBitArray(9, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				byte[] fieldBytes = epcBlock.toBytes();
				Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(boolArray, offset);
				offset = offset + (8 * fieldBytes.Length);
			}
			// Id 10 packs both flags together and is omitted only when both are 0. For example,
			// fastId 1 and tagFoucs 0 write 0x0A, 0x01, 0x00.
			if ((0 != fastId) || (0 != tagFoucs)) {
				Util.ConvertIntToBitArray(10, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(fastId, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(tagFoucs, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			// Ids jump from 10 to 18 here. ctesiusMode uses 0xFF as unset, while xor and desEcb
			// below use 0.
			if (0xFF != ctesiusMode) {
				Util.ConvertIntToBitArray(18, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(ctesiusMode, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			if (0 != xor) {
				Util.ConvertIntToBitArray(19, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(xor, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			if (0 != desEcb) {
				Util.ConvertIntToBitArray(20, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(desEcb, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			
			// With writeArea 3, start 0 and 4 data bytes, this writes id 21, a 16-bit 7, the byte
			// 3, a 16-bit 0 and the 4 bytes, for 1 + 2 + 1 + 2 + 4 = 10 bytes.
			if (0xFF != writeArea) {
				Util.ConvertIntToBitArray(21, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				ushort lenData = 3;
				if (bwriteData != null && (bwriteData.Length != 0)) {
					// The length covers 1 area byte, 2 start bytes and the data, so 4 data bytes
					// give 7, and no data gives 3. The ushort cast wraps for more than 65532 data
					// bytes.
					lenData = (ushort) (3 + bwriteData.Length);
				}
				Util.ConvertIntToBitArray(lenData, 16).CopyTo(boolArray, offset);
				offset = offset + 16;
				Util.ConvertIntToBitArray(writeArea, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(writeStart, 16).CopyTo(boolArray, offset);
				offset = offset + 16;
				// Null or empty data still sends the area and start bytes, with length 3.
				if (bwriteData != null && (bwriteData.Length != 0)) {
					Util.ConvertByteArrayToBitArray(bwriteData).CopyTo(boolArray, offset);
					offset = offset + (8 * bwriteData.Length);
				}
			}
			
			if (0xFF != quanrayMode) {
				Util.ConvertIntToBitArray(22, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(quanrayMode, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			// A nonzero timeout adds id 23 and 32 bits, so 500 ms adds 5 bytes.
			if (0 != timeout) {
				Util.ConvertIntToBitArray(23, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(timeout, 32).CopyTo(boolArray, offset);
				offset = offset + 32;
			}
			if (0 != enableMutiFilter) {
				Util.ConvertIntToBitArray(24, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(enableMutiFilter, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			if (0 != encryType) {
				Util.ConvertIntToBitArray(25, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(encryType, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			// Ids skip from 25 to 32, and this flag is sent only when nonzero.
			if (0 != epc_2v2_authenticate) {
				Util.ConvertIntToBitArray(32, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(epc_2v2_authenticate, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			// From here to sgchip_scr409, each byte option is gated on 0xFF and takes one id byte
			// plus one value byte. The ids are 33, 35, 36 and 39 to 44.
			if (0xFF != chipQiTest) {
				Util.ConvertIntToBitArray(33, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(chipQiTest, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			if (0xFF != nfkTEMP) {
				Util.ConvertIntToBitArray(35, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(nfkTEMP, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			if (0xFF != nvm2d2021)
			{
				Util.ConvertIntToBitArray(36, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(nvm2d2021, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			if (0xFF != nxpEasAlarm)
			{
				Util.ConvertIntToBitArray(39, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(nxpEasAlarm, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			if (0xFF != ast101)
			{
				Util.ConvertIntToBitArray(40, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(ast101, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			if (0xFF != actionType) 
			{
				Util.ConvertIntToBitArray(41, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(actionType, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			
			if (0xFF != cwType) 
			{
				Util.ConvertIntToBitArray(42, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(cwType, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}

			if (0xFF != sgchip_scr407)
			{
				Util.ConvertIntToBitArray(43, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(sgchip_scr407, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}


			if (0xFF != sgchip_scr409)
			{
				Util.ConvertIntToBitArray(44, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				Util.ConvertIntToBitArray(sgchip_scr409, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
			}
			// FilterPre uses id 48 with a 16-bit length prefix, as the id 1 filter does, and it is
			// always the last block.
			if (filterPre != null)
			{
				Util.ConvertIntToBitArray(48, 8).CopyTo(boolArray, offset);
				offset = offset + 8;
				byte[] fieldBytes = filterPre.toBytes();
				Util.ConvertIntToBitArray((uint) fieldBytes.Length, 16).CopyTo(boolArray, offset);
				offset = offset + 16;
				Util.ConvertByteArrayToBitArray(fieldBytes).CopyTo(boolArray, offset);
				offset = offset + (8 * fieldBytes.Length);
			}

			// All widths are multiples of 8, so trimming the scratch bits to offset yields whole
			// bytes. If the fields outgrow the scratch array, CopyTo throws.
			bool[] buffer = new bool[offset];
			Array.Copy(boolArray, 0, buffer, 0, offset);
			cData = Util.ConvertBitArrayToByteArray(buffer);
			m = cData.Length;
		}
		
		public override void ackUnpack() {
			Dictionary<byte, String> map = new Dictionary<byte, String> { { 0x00, "Success." }, { 0x01, 
				"Port parameter error." }, { 0x02, "Filter parameter error." }, { 0x03, 
				"Tid parameter reader error." }, { 0x04, "Userdata parameter error." }, { 0x05, 
				"Reserved parameter error." }, { 0x06, "Other error." } };
			// Only a one-byte reply is read. RtCode is set even for codes missing from the table,
			// while RtMsg keeps its earlier value.
			if (cData != null && (1 == cData.Length)) {
				RtCode = (cData[0]);
				if (map.ContainsKey(RtCode)) {
					RtMsg = (map[RtCode]);
				}
			}
		}
	}
}
