// Stands in for the RFID reader device: the bodies of the tag reports it uploads.
using System;
using System.Collections.Generic;

namespace ReaderDevice
{
    public static class TagReports
    {
        /// <summary>
        /// Base 0x00 EPC log: u16 EPC length, EPC, u16 PC, u8 antenna, then RSSI (0x01), result
        /// (0x02) and, when asked, TID (0x03, u16 length + bytes).
        /// </summary>
        public static byte[] EpcLog(byte[] epc, int ant, int tidLen)
        {
            List<byte> b = new List<byte>();
            AddU16(b, epc.Length);
            b.AddRange(epc);
            AddU16(b, Pc(epc));
            b.Add((byte)ant);
            b.Add(0x01); b.Add((byte)(60 + ant));
            b.Add(0x02); b.Add(0x00);
            if (tidLen > 0)
            {
                b.Add(0x03);
                AddU16(b, tidLen);
                b.AddRange(Tid(epc, tidLen));
            }
            return b.ToArray();
        }

        /// <summary>Base 0x20 6B log: 8-byte UID, u8 antenna, RSSI (0x01).</summary>
        public static byte[] Iso6bLog(byte[] epc, int ant)
        {
            List<byte> b = new List<byte>(Tid(epc, 8));
            b[0] = 0xE0;
            b.Add((byte)ant);
            b.Add(0x01); b.Add((byte)(60 + ant));
            return b.ToArray();
        }

        /// <summary>
        /// Base 0x80 inventory-and-access log: as the EPC log up to the antenna, RSSI, then one access
        /// result (type 0x03, u16 length, result 0, the word read: EPC bank word 1 = the PC).
        /// </summary>
        public static byte[] InventoryAndAccessLog(byte[] epc, int ant)
        {
            List<byte> b = new List<byte>();
            AddU16(b, epc.Length);
            b.AddRange(epc);
            AddU16(b, Pc(epc));
            b.Add((byte)ant);
            b.Add(0x01); b.Add((byte)(60 + ant));
            b.Add(0x03);
            AddU16(b, 3);
            b.Add(0x00);
            AddU16(b, Pc(epc));
            return b.ToArray();
        }

        private static int Pc(byte[] epc)
        {
            return (epc.Length / 2) << 11;
        }

        private static byte[] Tid(byte[] epc, int len)
        {
            byte[] tid = new byte[len];
            tid[0] = 0xE2;
            if (len > 1) tid[1] = 0x80;
            for (int i = 2; i < len; i++)
            {
                tid[i] = epc[(epc.Length - len + i + epc.Length * 4) % epc.Length];
            }
            return tid;
        }

        private static void AddU16(List<byte> b, int v)
        {
            b.Add((byte)(v >> 8));
            b.Add((byte)v);
        }
    }
}
