// Stands in for the RFID reader device: what an inventory command asked for (antennas, once or
// continuous, reader-timed stop, TID, link protection), read from the command body.
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace ReaderDevice
{
    public class InventoryJob
    {
        public uint AntennaMask = 1;
        public bool Once;
        public uint TimeoutMs;
        public int TidLen;
        public byte Xor;
        public byte DesEcb;
        public bool With6b;
        public bool Access;

        public IEnumerable<int> Antennas()
        {
            for (int i = 0; i < 32; i++)
            {
                if ((AntennaMask & (1u << i)) != 0)
                {
                    yield return i + 1;
                }
            }
        }

        /// <summary>
        /// Base 0x10: u32 antenna mask, u8 mode (0 once, 1 continuous), then parameters (id byte and
        /// value). Parsing stops at an id it does not know.
        /// </summary>
        public static InventoryJob ParseInventoryEpc(byte[] b)
        {
            InventoryJob job = new InventoryJob();
            if (b.Length < 5)
            {
                return job;
            }
            job.AntennaMask = U32(b, 0);
            job.Once = b[4] == 0;
            int p = 5;
            while (p < b.Length)
            {
                byte id = b[p++];
                int size;
                switch (id)
                {
                    case 1: case 48: size = 2 + U16(b, p); break;
                    case 2: job.TidLen = b[p + 1]; size = 2; break;
                    case 3: case 4: case 9: size = 3; break;
                    case 5: case 23: size = 4; break;
                    case 10: size = 2; break;
                    case 21: size = 2 + Math.Max(3, U16(b, p)); break;
                    case 6: case 7: case 8: case 18: case 19: case 20: case 22: case 24: case 25: case 32:
                    case 33: case 35: case 36: case 39: case 40: case 41: case 42: case 43: case 44:
                        size = 1; break;
                    default: return job;
                }
                if (id == 23) job.TimeoutMs = U32(b, p);
                if (id == 19) job.Xor = b[p];
                if (id == 20) job.DesEcb = b[p];
                p += size;
            }
            return job;
        }

        /// <summary>Base 0xA0 (hybrid, old layout): u32 antenna mask, u8 6B on/off, ...; runs until Stop.</summary>
        public static InventoryJob ParseHybrid(byte[] b)
        {
            InventoryJob job = new InventoryJob();
            if (b.Length >= 5)
            {
                job.AntennaMask = U32(b, 0);
                job.With6b = b[4] != 0;
            }
            return job;
        }

        /// <summary>Base 0xA3: u32 antenna mask, u8 mode, then the access list.</summary>
        public static InventoryJob ParseInventoryAndAccess(byte[] b)
        {
            InventoryJob job = new InventoryJob { Access = true };
            if (b.Length >= 5)
            {
                job.AntennaMask = U32(b, 0);
                job.Once = b[4] == 0;
            }
            return job;
        }

        /// <summary>
        /// Link protection the inventory asked for: DES-ECB with key 7 x 0x00 + DesEcb, then XOR
        /// (the API undoes them in the other order).
        /// </summary>
        public byte[] Protect(byte[] body)
        {
            if (DesEcb != 0)
            {
                byte[] key = new byte[8];
                key[7] = DesEcb;
                body = DESUtils.DesEncodeECB(key, null, body);
            }
            if (Xor != 0)
            {
                Util.Xor(body, Xor);
            }
            return body;
        }

        private static int U16(byte[] b, int p)
        {
            return (b[p] << 8) | b[p + 1];
        }

        private static uint U32(byte[] b, int p)
        {
            return ((uint)b[p] << 24) | ((uint)b[p + 1] << 16) | ((uint)b[p + 2] << 8) | b[p + 3];
        }
    }
}
