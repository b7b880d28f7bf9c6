/*
 * Decodes one tag report from an inventory payload (cData, held by the Message base) into typed
 * fields that callers read through the properties. ackUnpack moves a bit cursor through the
 * payload in a fixed order: a 16-bit EPC byte count and the EPC bytes, a 16-bit PC, an 8-bit
 * antenna number, then a run of optional items. Each item is a one-byte type followed by a value
 * whose width the type decides. Variable items carry a 16-bit byte count, and Fits checks that the
 * block lies inside the payload before it is copied. If a block does not fit, parsing stops and
 * every field read before it keeps its value. Raw blocks are kept as byte arrays and also as hex
 * text made by Util.
 */
using System;
using System.Linq;
using System.Collections;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// Real-time inventory command returns
    /// </summary>
    [Serializable]
    public class LogBaseEpcInfo : Message
    {
        #region Fields
        /// <summary>
        /// Hex text of bEpc; stays null when the reported EPC count is zero, because the EPC block
        /// is then skipped.
        /// </summary>
        private string epc;
        /// <summary>
        /// Raw EPC bytes copied from the payload; null when the EPC count is zero.
        /// </summary>
        private byte[] bEpc;
        private ushort pc;
        private byte antId;
        private byte rssi;
        private byte result;
        /// <summary>
        /// Set only for a TID count above zero; a zero count leaves this at its earlier value, null
        /// on a fresh object.
        /// </summary>
        private string tid;
        /// <summary>
        /// Becomes an empty array when the TID count is zero, so a non-null empty bTid means a TID
        /// item arrived with no bytes.
        /// </summary>
        private byte[] bTid;
        private string userdata;
        private byte[] bUser;
        private string reserved;
        private byte[] bRes;
        private byte childAntId;
        /// <summary>
        /// Seconds since 1970 with a three-digit fraction, parsed from the GPS_TAGTIME item and
        /// exposed through the Microseconds property.
        /// </summary>
        private double utcSeconds;
        /// <summary>
        /// Local-time text built from utcSeconds; set only when that text parses as a number.
        /// </summary>
        private string strUtc;
        private uint frequencyPoint;
        private byte phase;
        /// <summary>
        /// Filled only by item type 49, separate from the one-byte phase field.
        /// </summary>
        private Int16 phase16;
        private string epcBlock;
        private byte[] bEpcBlock;
        private UInt32 serialNumber;
        private UInt16 quanrayT;
        private Int16 rssiDBm;
        private UInt16 epcCrc;
        private byte[] epc_2v2_challenge;
        private string sEpc_2v2_challenge;
        private byte[] epc_2v2_tag_response;
        private string sEpc_2v2_tag_response;
        private byte zenrivanDirection;
        private Int16 nvm2D2021;
        private byte gpiState;
        private Int16 ast010;
        private Int16 scr409;
        /// <summary>
        /// Unlike the other fields, these three start at set values rather than zero, and ackUnpack
        /// overwrites them only when the matching item is in the response.
        /// </summary>
        private UInt16 ctesiusLTU27 = (UInt16)0xffff;
        private Int16 ctesiusLTU31 = 0x7fff;
        private byte desktopLabelstate = 0xff;

        #endregion
        #region Properties
        /// <summary>
        /// Epc Data
        /// </summary>
        public string Epc
        {
            get { return epc; }
            set { epc = value; }
        }
        public byte[] BEpc
        {
            get { return bEpc; }
            set { bEpc = value; }
        }
        /// <summary>
        /// Pc 
        /// </summary>
        public ushort Pc
        {
            get { return pc; }
            set { pc = value; }
        }
        /// <summary>
        /// antenna number  
        /// </summary>
        public byte AntId
        {
            get { return antId; }
            set { antId = value; }
        }
        /// <summary>
        /// Rssi ,value is negative
        /// </summary>
        public byte Rssi
        {
            get { return rssi; }
            set { rssi = value; }
        }
        /// <summary>
        /// Result 
        /// </summary>
        public byte Result
        {
            get { return result; }
            set { result = value; }
        }
        public string Tid
        {
            get { return tid; }
            set { tid = value; }
        }
        public byte[] BTid
        {
            get { return bTid; }
            set { bTid = value; }
        }
        public string Userdata
        {
            get { return userdata; }
            set { userdata = value; }
        }
        public byte[] BUser
        {
            get { return bUser; }
            set { bUser = value; }
        }
        public string Reserved
        {
            get { return reserved; }
            set { reserved = value; }
        }
        public byte[] BRes
        {
            get { return bRes; }
            set { bRes = value; }
        }
        /// <summary>
        /// Child antenna number
        /// </summary>
        public byte ChildAntId
        {
            get { return childAntId; }
            set { childAntId = value; }
        }
        /// <summary>
        /// Get  tag time value from reader
        /// </summary>
        public double Microseconds
        {
            get
            {
                // Returns utcSeconds, for example 5.25 for a whole-second value of 5 and a
                // sub-second value of 250000; it stays 0 on a fresh object when no GPS_TAGTIME
                // item arrived.
                return utcSeconds;
            }
            set
            {
                utcSeconds = value;
            }
        }
        /// <summary>
        /// Get tag string time value
        /// </summary>
        public string StrUtc
        {
            get { return strUtc; }
            set { strUtc = value; }
        }
        /// <summary>
        /// frequency point value ,unit KHz
        /// </summary>
        public uint FrequencyPoint
        {
            get { return frequencyPoint; }
            set { frequencyPoint = value; }
        }
        /// <summary>
        /// phase
        /// </summary>
        public byte Phase
        {
            get { return phase; }
            set { phase = value; }
        }
        public string EpcBlock
        {
            get { return epcBlock; }
            set { epcBlock = value; }
        }
        /// <summary>
        /// Get block label data
        /// </summary>
        public byte[] BEpcBlock
        {
            get { return bEpcBlock; }
            set { bEpcBlock = value; }
        }

        /// <summary>
        /// DongRui tag turns up the degree of reverse rotation
        /// </summary>
        public ushort CtesiusLTU27
        {
            get { return ctesiusLTU27; }
            set { ctesiusLTU27 = value; }
        }

        /// <summary>
        /// DongRui tag moves the ground vertical component angle
        /// </summary>
        public Int16 CtesiusLTU31
        {
            get { return ctesiusLTU31; }
            set { ctesiusLTU31 = value; }
        }
        /// <summary>
        /// Tag serial number
        /// </summary>
        public UInt32 SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }
        /// <summary>
        /// Quanray label collision temperature
        /// </summary>
        public ushort QuanrayT
        {
            get { return quanrayT; }
            set { quanrayT = value; }
        }
        /// <summary>
        /// The RSSI value of the label, unit dBm
        /// </summary>
        public Int16 RssiDBm
        {
            get { return rssiDBm; }
            set { rssiDBm = value; }
        }
        public ushort EpcCrc
        {
            get { return epcCrc; }
            set { epcCrc = value; }
        }
        /// <summary>
        /// Epc 2V2 challenge
        /// </summary>
        public byte[] Epc_2v2_challenge
        {
            get { return epc_2v2_challenge; }
            set { epc_2v2_challenge = value; }
        }
        /// <summary>
        /// Epc 2V2 tag response
        /// </summary>
        public byte[] Epc_2v2_tag_response
        {
            get { return epc_2v2_tag_response; }
            set { epc_2v2_tag_response = value; }
        }
        /// <summary>
        /// Epc 2V2 challenge
        /// </summary>
        public string SEpc_2v2_challenge
        {
            get { return sEpc_2v2_challenge; }
            set { sEpc_2v2_challenge = value; }
        }
        /// <summary>
        /// Epc 2V2 tag response
        /// </summary>
        public string SEpc_2v2_tag_response
        {
            get { return sEpc_2v2_tag_response; }
            set { sEpc_2v2_tag_response = value; }
        }
        
        /// <summary>
        /// ZENRIVAN electronic compass direction
        /// </summary>
        public byte ZenrivanDirection
        {
            get { return zenrivanDirection; }
            set { zenrivanDirection = value; }
        }

        /// <summary>
        /// GPI values of different gpi ports
        /// </summary>
        public byte GpiState
        {
            get { return gpiState; }
            set { gpiState = value; }
        }
        
        /// <summary>
        /// Qs Label 2D2021 temperature value
        /// </summary>
        public Int16 Nvm2D2021
        {
            get { return nvm2D2021; }
            set { nvm2D2021 = value; }
        }
        /// <summary>
        /// Desktop label status
        /// </summary>
        public byte DesktopLabelstate
        {
            get { return desktopLabelstate; }
            set { desktopLabelstate = value; }
        }
        /// <summary>
        /// NXP's Ntag005 label's ambient temperature
        /// </summary>
        public Int16 Ast010
        {
            get { return ast010; }
            set { ast010 = value; }
        }

        /// <summary>
        /// Get Phase value
        /// </summary>
        public Int16 Phase16
        {
            get { return phase16; }
            set { phase16 = value; }
        }

        /// <summary>
        /// SimpleRead mobile temperature
        /// </summary>
        public Int16 SCR409
        {
            get { return scr409; }
            set { scr409 = value; }
        }
        

        #endregion
        #region constructor
        public LogBaseEpcInfo()
        { }
        #endregion

        public override void pack()
        {
        }

		#region method

        /// <summary>
        /// Unpacked command response 
        /// </summary>
        public override void ackUnpack()
        {
            // A null or empty payload is not parsed, so every field keeps its previous or starting
            // value.
            if (cData != null && cData.Length != 0)
            {
                // i counts bits, not bytes: i / 8 is the byte offset used by Array.Copy, Fits and
                // the loop test, and each copied block moves i by 8 per byte.
                int i = 0;
                // The bit view feeds Util.CalculateVal for fixed-width values, while
                // variable-length blocks are copied straight from cData at the byte offset.
                BitArray bAdata = Util.ConvertByteArrayToBitArray(cData);

                // The payload opens with a 16-bit EPC byte count; for example, a count of 12 means
                // the next 96 bits are the EPC.
                ushort length = (ushort)Util.CalculateVal(ref bAdata, ref i, 16);
                // A count of 0 means no EPC bytes, so the cursor goes straight on to the PC field
                // and bEpc and epc are left untouched.
                if (length > 0)
                {
                    // If the stated EPC runs past the payload end, parsing stops here, and PC,
                    // antenna and all items stay unread.
                    if (!Fits(i, length)) return;
                    bEpc = new byte[length];
                    Array.Copy(cData, i / 8, bEpc, 0, length);
                    epc = Util.ConvertByteArrayToHexString(bEpc);
                    i = i + 8 * (int)length;
                }
                // PC and antenna number always follow the EPC block in this order, before any
                // typed items.
                pc = (ushort)Util.CalculateVal(ref bAdata, ref i, 16);

                antId = (byte)Util.CalculateVal(ref bAdata, ref i, 8);
                // The loop runs while the cursor's byte offset is inside the payload, so each read
                // must move i forward for it to end. Items may come in any order, and a repeated
                // type overwrites the earlier value. A type byte with no case here uses up only
                // that byte, and the byte after it is read as another type.
                while (i / 8 < cData.Length)
                {
                    // The case chosen by this one-byte type decides how many bits the value that
                    // follows takes.
                    byte byType = (byte)Util.CalculateVal(ref bAdata, ref i, 8);
                    switch (byType)
                    {
                        case (byte)ParamEpcEx.RSSI:
                            {

                                rssi = (byte)Util.CalculateVal(ref bAdata, ref i, 8);
                    
                            }
                            break;
                        case (byte)ParamEpcEx.RESULT:
                            {

                                result = (byte)Util.CalculateVal(ref bAdata, ref i, 8);
                               
                            }
                            break;

                        case (byte)ParamEpcEx.TID:
                            {
                                // TID, USER and RESERVED items each carry a 16-bit byte count
                                // before their bytes; for example, a count of 12 with i at 80
                                // copies bytes 10 to 21 and moves i to 176.
                                ushort tidLength = (ushort)Util.CalculateVal(ref bAdata, ref i, 16);
                                // A count that overruns the payload ends parsing, so TID and all
                                // later items stay unset.
                                if (!Fits(i, tidLength)) return;
                                bTid = new byte[tidLength];
                                // A zero count leaves the empty array allocated above, without
                                // touching tid or the cursor.
                                if (tidLength > 0)
                                {
                                    Array.Copy(cData, i / 8, bTid, 0, tidLength);
                                    tid = Util.ConvertByteArrayToHexString(bTid);
                                    i = i + 8 * (int)tidLength;
                                }
                            }
                            break;
                        case (byte)ParamEpcEx.USER:
                            {
                                ushort userLength = (ushort)Util.CalculateVal(ref bAdata, ref i, 16);
                                if (!Fits(i, userLength)) return;
                                // As with TID, a zero count gives an empty bUser while userdata
                                // keeps its earlier value.
                                bUser = new byte[userLength];
                                if (userLength > 0)
                                {
                                    Array.Copy(cData, i / 8, bUser, 0, userLength);
                                    userdata = Util.ConvertByteArrayToHexString(bUser);
                                    i = i + 8 * (int)userLength;
                                }
                            }
                            break;
                        case (byte)ParamEpcEx.RESERVED:
                            {
                                ushort resLength = (ushort)Util.CalculateVal(ref bAdata, ref i, 16);
                                if (!Fits(i, resLength)) return;
                                // As with TID, a zero count gives an empty bRes while reserved
                                // keeps its earlier value.
                                bRes = new byte[resLength];
                                if (resLength > 0)
                                {
                                    Array.Copy(cData, i / 8, bRes, 0, resLength);
                                    reserved = Util.ConvertByteArrayToHexString(bRes);
                              
                                    i = i + 8 * (int)resLength;
                                }
                            }
                            break;
                        case (byte)ParamEpcEx.BRANCH_ID:
                            {
                                childAntId = (byte)Util.CalculateVal(ref bAdata, ref i, 8);
                               
                            }
                            break;
                        case (byte)ParamEpcEx.GPS_TAGTIME:
                            {
                                // Reads two 32-bit values, whole seconds and a sub-second count.
                                // The sub-second count is divided by 1000 and zero-padded to three
                                // digits, so 5 and 250000 give "5.250" and 5 and 7000 give
                                // "5.007".
                                string str = ((UInt32)Util.CalculateVal(ref bAdata, ref i, 32)).ToString() + "." + ((UInt32)Util.CalculateVal(ref bAdata, ref i, 32) / 1000).ToString("D3");

                                utcSeconds = (double)-1;
                                // Parsing with the invariant culture reads the '.' in str as the
                                // decimal point whatever the machine's locale.
                                if (double.TryParse(str, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out utcSeconds))
                                {
                                    // The tag's seconds are added to the epoch taken as UTC, and
                                    // the result is moved into the current zone using the offset
                                    // in force at that time, so StrUtc shows local time.
                                    DateTime dtime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                                    dtime = dtime.AddSeconds(utcSeconds).ToLocalTime();

                                    // The format gives text such as year.month.day followed by
                                    // 24-hour time with milliseconds.
                                    strUtc = dtime.ToString(@"yyyy.MM.dd HH:mm:ss.fff");
                                }
                            }
                            break;
                        case (byte)ParamEpcEx.RFID_RF_CHID_NUM:
                            {
                                // The frequency point takes a full 32-bit value, unlike the 8- and
                                // 16-bit items around it.
                                frequencyPoint = (uint)Util.CalculateVal(ref bAdata, ref i, 32);

                            }
                            break;
                        case (byte)ParamEpcEx.PHASE:
                            {
                               
                                phase = (byte)Util.CalculateVal(ref bAdata, ref i, 8);
                            }
                            break;
                        case (byte)ParamEpcEx.EPC_BLOCK:
                            {
                                // Uses the same counted-block layout as TID, with the hex text
                                // stored through the EpcBlock property.
                                ushort blockLength = (ushort)Util.CalculateVal(ref bAdata, ref i, 16);
                                if (!Fits(i, blockLength)) return;
                                bEpcBlock = new byte[blockLength];
                                if (blockLength > 0)
                                {
                                    Array.Copy(cData, i / 8, bEpcBlock, 0, blockLength);
                                    // This goes through the EpcBlock property, whose setter only
                                    // stores the value in epcBlock.
                                    EpcBlock = Util.ConvertByteArrayToHexString(bEpcBlock);     
                                    i = i + 8 * (int)blockLength;
                                }
                            }
                            break;
                        case (byte)ParamEpcEx.MON_DATA:
                            {
                                ushort mondataLength = (ushort)Util.CalculateVal(ref bAdata, ref i, 16);
                                if (!Fits(i, mondataLength)) return;
                                byte[] bMonData= new byte[mondataLength];
                                if (mondataLength > 0)
                                {
                                    Array.Copy(cData, i / 8, bMonData, 0, mondataLength);
                                    string monData = Util.ConvertByteArrayToHexString(bMonData);
                                    i = i + 8 * (int)mondataLength;
                                }
                            }
                            break;
                        case (byte)ParamEpcEx.INVENTORY_RSP_CHALLENGE:
                            {
                                // The challenge block is counted like TID, and its hex text goes
                                // to sEpc_2v2_challenge only when the count is above zero.
                                ushort challengeLength = (ushort)Util.CalculateVal(ref bAdata, ref i, 16);
                                if (!Fits(i, challengeLength)) return;
                                epc_2v2_challenge = new byte[challengeLength];
                                if (challengeLength > 0)
                                {
                                    Array.Copy(cData, i / 8, epc_2v2_challenge, 0, challengeLength);
                                    sEpc_2v2_challenge = Util.ConvertByteArrayToHexString(epc_2v2_challenge);
                                    i = i + 8 * (int)challengeLength;
                                }
                            }
                            break;
                        case (byte)ParamEpcEx.INVENTORY_RSP_TAG_INFORMATION:
                            {
                                // The tag response block is counted like TID, and its hex text
                                // goes to sEpc_2v2_tag_response only when the count is above zero.
                                ushort responseLength = (ushort)Util.CalculateVal(ref bAdata, ref i, 16);
                                if (!Fits(i, responseLength)) return;
                                epc_2v2_tag_response = new byte[responseLength];
                                if (responseLength > 0)
                                {
                                    Array.Copy(cData, i / 8, epc_2v2_tag_response, 0, responseLength);
                                    sEpc_2v2_tag_response = Util.ConvertByteArrayToHexString(epc_2v2_tag_response);
                                    i = i + 8 * (int)responseLength;
                                }
                            }
                            break;
                        case (byte)ParamEpcEx.CTESIUS_LTU27:
                            {
                                // Replaces the starting 0xffff only when this item arrives.
                                ctesiusLTU27 = (ushort)Util.CalculateVal(ref bAdata, ref i, 16);
                            }
                            break;
                        case (byte)ParamEpcEx.CTESIUS_LTU31:
                            {
                                // Read as a signed 16-bit value, replacing the starting 0x7fff
                                // only when this item arrives.
                                ctesiusLTU31 = (Int16)Util.CalculateVal(ref bAdata, ref i, 16);
                            }
                            break;
                        case (byte)ParamEpcEx.QUANRAY_T:
                            {
                                quanrayT = (ushort)Util.CalculateVal(ref bAdata, ref i, 16);
                            }
                            break;
                        case (byte)ParamEpcEx.RFID_RSSI:
                            {
                                // A separate 16-bit signed RSSI item, kept apart from the one-byte
                                // rssi field.
                                rssiDBm = (Int16)Util.CalculateVal(ref bAdata, ref i, 16);
                            }
                            break;
                        case (byte)ParamEpcEx.EPC_CRC:
                            {
                                epcCrc = (ushort)Util.CalculateVal(ref bAdata, ref i, 16);
                            }
                            break;
                        case (byte)ParamEpcEx.SERIAL_NUMBER:
                            {
                                // The serial number takes a full 32-bit value.
                                serialNumber= (uint)Util.CalculateVal(ref bAdata, ref i, 32);
                            }
                            break;
                        // Type 33 has no field here: its 32-bit value is read and dropped so that
                        // the cursor lands on the next type byte.
                        case 33:
                            {
                                Util.CalculateVal(ref bAdata, ref i, 32);
                            }
                            break;

                        // Type 35: one byte is read and dropped for the same reason.
                        case 35:
                            {
                                Util.CalculateVal(ref bAdata, ref i, 8);
                            }
                            break;
                        case (byte)ParamEpcEx.ZENRIVAN_DIRECTIONCODE:
                            {
                                zenrivanDirection = (byte)Util.CalculateVal(ref bAdata, ref i, 8);
                            }
                            break;
                        case (byte)ParamEpcEx.GPI_STATE:
                            {
                                gpiState = (byte)Util.CalculateVal(ref bAdata, ref i, 8);
                            }
                            break;
                        case (byte)ParamEpcEx.AST010:
                            {
                                ast010 = (Int16)Util.CalculateVal(ref bAdata, ref i, 16);
                            }
                            break;
                        case (byte)ParamEpcEx.SCR409:
                            {
                                scr409 = (Int16)Util.CalculateVal(ref bAdata, ref i, 16);    
                             
                            }
                            break;
                        case (byte)ParamEpcEx.DESKTOP_LABEL_STATE:
                            {
                                // Replaces the starting 0xff only when this item arrives.
                                desktopLabelstate = (byte)Util.CalculateVal(ref bAdata, ref i, 8);
                            }
                            break;
                        // Type 49 fills phase16 with a signed 16-bit value, separate from the
                        // one-byte PHASE item.
                        case 49:
                        {
                            phase16 = (Int16)Util.CalculateVal(ref bAdata, ref i, 16); 
                        }
                        break;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Tells whether count bytes, starting at the byte that holds bit bitIndex, lie inside
        /// cData. For example, with 10 payload bytes and i at 24, a count of 7 fits (3 + 7 = 10)
        /// and a count of 8 does not. The division is exact because every read here takes 8, 16 or
        /// 32 bits and every copy moves i by whole bytes.
        /// </summary>
        private bool Fits(int bitIndex, int count)
        {
            return bitIndex / 8 + count <= cData.Length;
        }
        public override string ToString()
        {
            // Joins the EPC and TID hex with '|'. A null part joins as empty, so a tag without a
            // TID gives its EPC followed by a bare '|'.
            return epc + "|" + tid;
        }
    }
}
