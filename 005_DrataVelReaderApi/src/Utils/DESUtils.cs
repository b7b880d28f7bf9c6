using System;
using System.IO;
using System.Security.Cryptography;

namespace DrataVel.Reader.Api.Utils
{
    /// <summary>
    /// DES in ECB mode for tag data and link encryption. Data is padded with zeros to a whole
    /// 8-byte block, and decoding keeps those zeros. Both methods return null on failure (for
    /// example a weak key or a length that is not a whole block).
    /// </summary>
    public static class DESUtils
    {
        /// <summary>
        /// Key for tag data written encrypted.
        /// </summary>
        public static byte[] DES_ECB_DEFAULT_KEY = new byte[] { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };

        public static byte[] DesEncodeECB(byte[] key, byte[] iv, byte[] data)
        {
            return Transform(key, iv, data, true);
        }

        public static byte[] DesDecodeECB(byte[] key, byte[] iv, byte[] data)
        {
            return Transform(key, iv, data, false);
        }

        private static byte[] Transform(byte[] key, byte[] iv, byte[] data, bool encode)
        {
            try
            {
                using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                {
                    des.Mode = CipherMode.ECB;
                    des.Padding = PaddingMode.Zeros;
                    // ECB uses no IV; the provider still wants one.
                    byte[] rgbIv = iv ?? new byte[8];
                    using (ICryptoTransform t = encode ? des.CreateEncryptor(key, rgbIv) : des.CreateDecryptor(key, rgbIv))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        using (CryptoStream cs = new CryptoStream(ms, t, CryptoStreamMode.Write))
                        {
                            cs.Write(data, 0, data.Length);
                            cs.FlushFinalBlock();
                        }
                        return ms.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("DES error:" + ex.Message);
                return null;
            }
        }
    }
}
