/*
 * Computes MD5 and SHA-1 digests as lowercase hexadecimal strings. The input is either a string
 * encoded with an encoding the caller chooses, or the contents of a file. The file variants return
 * an empty string instead of throwing when the file cannot be opened or read.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Woodpecker.Utils
{
    public class HashUtils
    {
        /// <summary>
        /// 使用MD5对字符串加密
        /// </summary>
        /// <param name="input"></param>
        /// <param name="encode"></param>
        /// <returns></returns>
        public static string MD5Encrypt(string input, Encoding encode)
        {
            MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
            byte[] hashbytes = md5Hasher.ComputeHash(encode.GetBytes(input));
            StringBuilder strbuilder = new StringBuilder(32);
            for (int i = 0; i < hashbytes.Length; i++)
            {
                // Each byte is formatted as hex and left-padded to two digits, so 0x0A becomes
                // "0a" and the 16-byte digest always gives 32 characters.
                strbuilder.Append(hashbytes[i].ToString("x").PadLeft(2, '0'));
            }
            return strbuilder.ToString();
        }
        public static string GetFileMd5Hash(string strFileFullPath)
        {
            var file = default(FileStream);
            try
            {
                // FileShare.ReadWrite lets the file be hashed while another process has it open
                // for writing.
                file = new FileStream(strFileFullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                MD5 md = new MD5CryptoServiceProvider();
                byte[] retVal = md.ComputeHash(file);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    sb.Append(retVal[i].ToString("x2"));
                }
                file.Close();
                // The "x2" format is already lowercase, so ToLower leaves the 32-character result
                // unchanged.
                return sb.ToString().ToLower();
            }
            catch (Exception ex)
            {
                // Any failure, including a missing file, closes the stream if it was opened and
                // yields an empty string, so callers see a return value rather than an exception.
                if (file != null)
                {
                    file.Close();
                }
                return "";
            }
        }
        public static String GetFileSha1(String strFileFullPath)
        {
            var file = default(FileStream);
            try
            {
                file = new FileStream(strFileFullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                SHA1 md = SHA1.Create();
                byte[] retVal = md.ComputeHash(file);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    sb.Append(retVal[i].ToString("x2"));
                }
                file.Close();
                // SHA-1 produces 20 bytes, so a successful result is 40 hex characters.
                return sb.ToString();
            }
            catch (Exception ex)
            {
                if (file != null)
                {
                    file.Close();
                }
                return "";
            }
        }
    }
}
