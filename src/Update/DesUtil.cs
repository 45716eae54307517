/*
 * Encrypts and decrypts with DES, taking the 8-byte key and IV as ASCII from the first eight
 * characters of MGUpdate.Instance.gamekey's DesKey and DesIv. Data round-trips only while both
 * stay the same. The string overloads wrap the byte work in UTF-8 and Base64, and each call builds
 * its own provider and streams. With the provider's default CBC mode and PKCS7 padding, output
 * grows to the next multiple of 8 bytes: 5 bytes give 8 (12 Base64 characters), and 8 bytes give
 * 16.
 */
using System.Security.Cryptography;
using System.Text;
using System;
using System.IO;

namespace Update
{
    public class DesUtil
    {
        public static string Decrypt(string pToDecrypt)
        {
            // Throws FormatException when the input is not valid Base64.
            byte[] buffer = Convert.FromBase64String(pToDecrypt);
            using (DESCryptoServiceProvider provider = new DESCryptoServiceProvider())
            {
                // Substring(0, 8) throws if a key string is shorter than eight characters, and
                // longer strings are cut to eight.
                provider.Key = ASCIIEncoding.ASCII.GetBytes(MGUpdate.Instance.gamekey.DesKey.Substring(0, 8));
                provider.IV = ASCIIEncoding.ASCII.GetBytes(MGUpdate.Instance.gamekey.DesIv.Substring(0, 8));

                MemoryStream ms = new MemoryStream();
                // The decryptor is written to, so plaintext collects in ms. FlushFinalBlock
                // handles the last block and strips the padding; with a wrong key or damaged data
                // it usually throws CryptographicException.
                using (CryptoStream cs = new CryptoStream(ms, provider.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(buffer, 0, buffer.Length);
                    cs.FlushFinalBlock();
                    cs.Close();
                }

                // Closing cs also closes ms, but MemoryStream.ToArray still works after close.
                string str = Encoding.UTF8.GetString(ms.ToArray());
                ms.Close();
                return str;
            }
        }

        public static byte[] Decrypt(byte[] buffer)
        {
            using (DESCryptoServiceProvider provider = new DESCryptoServiceProvider())
            {
                provider.Key = ASCIIEncoding.ASCII.GetBytes(MGUpdate.Instance.gamekey.DesKey.Substring(0, 8));
                provider.IV = ASCIIEncoding.ASCII.GetBytes(MGUpdate.Instance.gamekey.DesIv.Substring(0, 8));

                MemoryStream ms = new MemoryStream();
                using (CryptoStream cs = new CryptoStream(ms, provider.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(buffer, 0, buffer.Length);
                    cs.FlushFinalBlock();
                    cs.Close();
                }

                // The result is a new array sized to the decrypted length.
                byte[] bytes = new byte[ms.ToArray().Length];
                Array.Copy(ms.ToArray(), bytes, ms.ToArray().Length);
                ms.Close();
                return bytes;
            }
        }

        /// <summary>
        /// 加密
        /// </summary>
        public static string Encrypt(string pToEncrypt)
        {
            // Null and empty input return an empty string instead of a Base64 block.
            if (string.IsNullOrEmpty(pToEncrypt))
            {
                return string.Empty;
            }

            using (DESCryptoServiceProvider provider = new DESCryptoServiceProvider())
            {
                byte[] bytes = Encoding.UTF8.GetBytes(pToEncrypt);

                provider.Key = ASCIIEncoding.ASCII.GetBytes(MGUpdate.Instance.gamekey.DesKey.Substring(0, 8));
                provider.IV = ASCIIEncoding.ASCII.GetBytes(MGUpdate.Instance.gamekey.DesIv.Substring(0, 8));

                MemoryStream ms = new MemoryStream();
                using (CryptoStream cs = new CryptoStream(ms, provider.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(bytes, 0, bytes.Length);
                    cs.FlushFinalBlock();
                    cs.Close();
                }

                string str = Convert.ToBase64String(ms.ToArray());
                ms.Close();
                return str;
            }
        }

        public static byte[] Encrypt(byte[] bytes)
        {
            using (DESCryptoServiceProvider provider = new DESCryptoServiceProvider())
            {
                provider.Key = ASCIIEncoding.ASCII.GetBytes(MGUpdate.Instance.gamekey.DesKey.Substring(0, 8));
                provider.IV = ASCIIEncoding.ASCII.GetBytes(MGUpdate.Instance.gamekey.DesIv.Substring(0, 8));

                MemoryStream ms = new MemoryStream();
                using (CryptoStream cs = new CryptoStream(ms, provider.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(bytes, 0, bytes.Length);
                    cs.FlushFinalBlock();
                    cs.Close();
                }

                byte[] buffer = new byte[ms.ToArray().Length];
                Array.Copy(ms.ToArray(), buffer, ms.ToArray().Length);
                ms.Close();
                return buffer;
            }
        }
    }
}
