/*
 * Encrypts and decrypts byte arrays of any length with RSA by splitting them into key-sized
 * blocks, and verifies SHA-1 RSA signatures. Keys are given in the XML string format of
 * RSACryptoServiceProvider. RSADecrypt expects exactly the block layout that RSAEncrypt produces.
 */
using System;
using System.IO;
using System.Security.Cryptography;


namespace Woodpecker.Utils
{
    public class RsaEncryptUtils

    {
        /// <summary>
        /// RSA加密
        /// </summary>
        public static byte[] RSAEncrypt(byte[] inputBytes, string publicKey)
        {
            try
            {
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(publicKey);

                    // PKCS#1 v1.5 padding, selected by passing false to Encrypt, takes 11 bytes of
                    // each block: with a 1024-bit key, each chunk holds up to 117 bytes and
                    // encrypts to 128.
                    var bufferSize = (rsa.KeySize / 8) - 11;
                    var buffer = new byte[bufferSize];
                    using (MemoryStream inputStream = new MemoryStream(inputBytes),
                        outputStream = new MemoryStream())
                    {
                        while (true)
                        {
                            //分段加密
                            int readSize = inputStream.Read(buffer, 0, bufferSize);
                            if (readSize <= 0)
                            {
                                break;
                            }
                            var temp = new byte[readSize];
                            Array.Copy(buffer, 0, temp, 0, readSize);
                            // A 300-byte input under a 1024-bit key is read as 117, 117 and 66
                            // bytes and produces 3 × 128 = 384 output bytes; an empty input
                            // produces an empty array.
                            var encryptedBytes = rsa.Encrypt(temp, false);
                            outputStream.Write(encryptedBytes, 0, encryptedBytes.Length);
                        }
                        return outputStream.ToArray();
                    }
                }
            }catch (Exception e)
            {
                // Any failure, such as a malformed key, returns null rather than throwing.
                return null;
            }          
        }

        /// <summary>
        /// RSA解密
        /// </summary>
        public static byte[] RSADecrypt(byte[] inputBytes, string privateKey)
        {
            try
            {
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(privateKey);

                    // Each ciphertext block is exactly the key size in bytes, so the input must be
                    // a concatenation of whole blocks; a short or altered block makes Decrypt
                    // throw, and the method returns null.
                    var bufferSize = (rsa.KeySize / 8);
                    var buffer = new byte[bufferSize];
                    using (MemoryStream inputStream = new MemoryStream(inputBytes),
                        outputStream = new MemoryStream())
                    {
                        while (true)
                        {
                            //分段解密
                            int readSize = inputStream.Read(buffer, 0, bufferSize);
                            if (readSize <= 0)
                            {
                                break;
                            }

                            var temp = new byte[readSize];
                            Array.Copy(buffer, 0, temp, 0, readSize);
                            var rawBytes = rsa.Decrypt(temp, false);
                            outputStream.Write(rawBytes, 0, rawBytes.Length);
                        }
                        return outputStream.ToArray();
                    }
                }
            }catch (Exception e)
            {
                return null;
            }            
        }

        //验签
        public static bool Verify(byte[] inputBytes, string signedString, string publicKey)
        {
            // Unlike the other two methods, this one does not catch errors: invalid Base64 or
            // invalid key XML throws to the caller.
            byte[] signBytes = Convert.FromBase64String(signedString);
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(publicKey);
                HashAlgorithm hash = new SHA1CryptoServiceProvider();
                // Returns true only when the signature matches the SHA-1 hash of inputBytes under
                // the public key.
                return rsa.VerifyData(inputBytes, hash, signBytes);
            }
        }
    }
}
