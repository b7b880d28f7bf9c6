/*
 * Static string helpers: an offset-based prefix test, splitting on a literal delimiter,
 * conversions between strings and signed byte arrays in UTF-8 or a named encoding, and an
 * uppercase hexadecimal MD5 digest of a string's UTF-8 bytes. Signed byte arrays reach the
 * Encoding APIs through a (byte[])(Array) cast, which the runtime accepts for these same-size
 * element types.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace cn.dalrerio.peltalin.checkout.util
{
    internal static class StringHelperClass
    {
        #region StartsWith
        internal static bool StartsWith(string self, string prefix, int toffset)
        {
            // True only when the first match at or after toffset starts exactly at toffset. For
            // "abcab" and "ab", offset 3 gives true and offset 1 gives false. The search uses the
            // current culture's comparison.
            return self.IndexOf(prefix, toffset) == toffset;
        }
        #endregion
        #region Split
        /// <summary>
        /// The delimiter is matched literally, not as a pattern. With the flag set, every empty
        /// entry is removed, not only trailing ones: "a,,b," gives a and b. Without the flag it
        /// gives a, empty, b, empty.
        /// </summary>
        internal static String[] Split(string self, string regexDelimiter, bool trimTrailingEmptyStrings)
        {
            if (trimTrailingEmptyStrings)
            {
                return self.Split(new string[] { regexDelimiter }, System.StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                return self.Split(new string[] { regexDelimiter }, System.StringSplitOptions.None);
            }
        }
        #endregion
        #region NewString
        internal static string NewString(sbyte[] bytes)
        {
            return NewString(bytes, 0, bytes.Length);
        }
        internal static string NewString(sbyte[] bytes, int index, int count)
        {
            return System.Text.Encoding.UTF8.GetString((byte[])(Array)bytes, index, count);
        }
        internal static string NewString(sbyte[] bytes, System.String encoding)
        {
            return NewString(bytes, 0, bytes.Length, encoding);
        }
        internal static string NewString(sbyte[] bytes, int index, int count, System.String encoding)
        {
            // Encoding.GetEncoding throws for an unknown encoding name.
            return System.Text.Encoding.GetEncoding(encoding).GetString((byte[])(Array)bytes, index, count);
        }
        #endregion
        #region GetBytes
        /// <summary> Returns the byte array representation of this string</summary>
        /// <returns>
        /// The byte array representation of this string
        /// </returns>
        internal static sbyte[] GetBytes(string self)
        {
            return GetSBytesForEncoding(System.Text.Encoding.UTF8, self);
        }
        /// <summary>
        /// Returns the byte array representation of this string using the specified encoding
        /// </summary>
        /// <param name="encoding">The encoding to use</param>
        /// <returns>The byte array representation of this string</returns>
        internal static sbyte[] GetBytes(string self, System.String encoding)
        {
            return GetSBytesForEncoding(System.Text.Encoding.GetEncoding(encoding), self);
        }
        private static sbyte[] GetSBytesForEncoding(System.Text.Encoding encoding, System.String s)
        {
            // Sizes the array with GetByteCount so that GetBytes fills it exactly.
            sbyte[] sbytes = new sbyte[encoding.GetByteCount(s)];
            encoding.GetBytes(s, 0, s.Length, (byte[])(Array)sbytes, 0);
            return sbytes;
        }
        #endregion

        #region 字符串转md5
        /// <summary>
        ///  字符串转md5
        /// </summary>
        public static string getMd5Str32(string str)
        {
            string public_pass = str;
            string md5str = "";
            MD5 md5 = MD5.Create();//实例化一个md5对像  
            // 加密后是一个字节类型的数组，这里要注意编码UTF8/Unicode等的选择　  
            byte[] encryptdata = md5.ComputeHash(Encoding.UTF8.GetBytes(public_pass));
            // Each of the 16 hash bytes becomes two uppercase hex digits, so the result is always
            // 32 characters long.
            for (int i = 0; i < encryptdata.Length; i++)
            {
                // 将得到的字节使用十六进制格式，使用大写（X）则格式后的字符是大写字符 
                md5str = md5str + encryptdata[i].ToString("X2");
            }
            return md5str;
        }
        #endregion
    }
}
