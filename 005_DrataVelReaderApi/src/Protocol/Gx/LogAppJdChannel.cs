/*
 * Decodes a channel status report into counters, a timestamp, packaging settings and an ASCII EPC
 * string. ackUnpack reads fixed-width fields in a set order from bit offset 0: two state bytes,
 * seven 32-bit counts, two 32-bit time fields, a state byte, two 16-bit settings and a 16-bit EPC
 * length, 45 bytes in all before the EPC text. Each read moves the offset passed by reference, so
 * reordering any line shifts every later field. pack sends nothing, and RtCode is set to 0 once a
 * non-empty payload is decoded.
 */
using System;
using System.Text;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    public class LogAppJdChannel:Message
    {
        public LogAppJdChannel()
        {
        }

        public byte ConnectServerState
        {
            get { return this.connectServerState; }
            set { this.connectServerState = value; }
        }

        public byte DeviceState
        {
            get { return this.deviceState; }
            set { this.deviceState = value; }
        }

        public uint PackageCount
        {
            get { return this.packageCount; }
            set { this.packageCount = value; }
        }

        public uint GrCount
        {
            get { return this.grCount; }
            set { this.grCount = value; }
        }


        public uint NrCount
        {
            get { return this.nrCount; }
            set { this.nrCount = value; }
        }

        public uint MrCount
        {
            get { return this.mrCount; }
            set { this.mrCount = value; }
        }

        public uint TsCount
        {
            get { return this.tsCount; }
            set { this.tsCount = value; }
        }

        public uint TnCount
        {
            get { return this.tnCount; }
            set { this.tnCount = value; }
        }

        public uint SerialNo
        {
            get { return this.serialNo; }
            set { this.serialNo = value; }
        }

        public DateTime Timestamp
        {
            get { return this.timestamp; }
            set { this.timestamp = value; }
        }

        public byte PostState
        {
            get { return this.postState; }
            set { this.postState = value; }
        }

        public ushort PackageInterval
        {
            get { return this.packageInterval; }
            set { this.packageInterval = value; }
        }

        public ushort PackageSize
        {
            get { return this.packageSize; }
            set { this.packageSize = value; }
        }

        public string Epc
        {
            get { return this.epc; }
            set { this.epc = value; }
        }

        public string Userdata
        {
            get { return this.userdata; }
            set { this.userdata = value; }
        }

        private byte connectServerState;
        private byte deviceState;
        private uint packageCount;
        private uint grCount;
        private uint nrCount;
        private uint mrCount;
        private uint tsCount;
        private uint tnCount;
        private uint serialNo;
        private DateTime timestamp;
        private byte postState;
        private ushort packageInterval;
        private ushort packageSize;
        private string userdata;
        /// <summary>
        /// Starts as an empty string, so Epc reads as "" rather than null when the report carries
        /// no EPC bytes.
        /// </summary>
        private string epc = "";

        public override void pack()
        {

        }

        public override void ackUnpack()
        {
            if (this.cData != null && this.cData.Length != 0)
            {
                // offset counts bits, not bytes; the byte copy for the EPC converts it with offset
                // / 8.
                int offset = 0;
                var adata = Util.ConvertByteArrayToBitArray(cData);
                connectServerState = (byte)Util.CalculateVal(ref adata, ref offset, 8);
                deviceState = (byte)Util.CalculateVal(ref adata, ref offset, 8);
                packageCount = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                grCount = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                nrCount = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                mrCount = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                tsCount = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                tnCount = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                serialNo = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                var s = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                var us = (uint)Util.CalculateVal(ref adata, ref offset, 32);
                // The seconds count from the UTC epoch; Timestamp is moved into local clock time.
                DateTime dt1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                // The second field is divided by 1000 twice, so s=100 and us=250000 add 100.25
                // seconds; the sum is a double passed straight to AddSeconds, with no string step.
                Timestamp = dt1970.AddSeconds(s + us / 1000.0 / 1000.0).ToLocalTime();
                postState = (byte)Util.CalculateVal(ref adata, ref offset, 8);
                packageInterval = (ushort)Util.CalculateVal(ref adata, ref offset, 16);
                packageSize = (ushort)Util.CalculateVal(ref adata, ref offset, 16);
                // EPC length in bytes; with the fixed fields above, the EPC begins at byte 45,
                // which is where offset / 8 points after this read.
                var epcLen = (ushort)Util.CalculateVal(ref adata, ref offset, 16);
                if (epcLen > 0)
                {
                    var epcBytes = new byte[epcLen];
                    // Copies from cData by byte index because the text is taken as whole bytes; a
                    // length larger than the remaining payload makes Array.Copy throw.
                    Array.Copy(cData, offset / 8, epcBytes, 0, epcLen);
                    Epc = Encoding.ASCII.GetString(epcBytes);
                    // Array.Copy does not touch offset, so offset is moved past the EPC by hand to
                    // keep it in step with the bytes consumed.
                    offset = offset + 8 * epcLen;
                }
                RtCode = 0;
            }
        }
    }
}
