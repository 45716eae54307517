/*
 * Encrypts and decrypts strings with Rijndael in CBC mode with PKCS7 padding. The key and IV are
 * the UTF-8 bytes of WebKey and WebIv on MGUpdate.Instance.gamekey. Encrypt turns UTF-8 text into
 * Base64 ciphertext and Decrypt reverses it, so both sides must read the same key and IV.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

namespace Update
{
    public class EnUtil : MonoBehaviour
    {
        /// <summary>
        /// With the default 128-bit block, the IV must be 16 bytes and the key 16, 24 or 32 bytes.
        /// A 5-byte input pads to 16 bytes and comes out as 24 Base64 characters.
        /// </summary>
        public static string Encrypt(string toEncrypt)
        {
            byte[] keyArray = UTF8Encoding.UTF8.GetBytes (MGUpdate.Instance.gamekey.WebKey);
            byte[] ivArray  = UTF8Encoding.UTF8.GetBytes (MGUpdate.Instance.gamekey.WebIv);

            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes (toEncrypt); 

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key       = keyArray; 
            rDel.IV        = ivArray;
            rDel.Mode      =  CipherMode.CBC;
            rDel.Padding   =  PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, 
                                                                toEncryptArray.Length);

            return  System.Convert.ToBase64String(resultArray, 0, resultArray.Length); 
        }

        public static string Decrypt(string toDecrypt)
        {
            byte[] keyArray = UTF8Encoding.UTF8.GetBytes (MGUpdate.Instance.gamekey.WebKey);
            byte[] ivArray  = UTF8Encoding.UTF8.GetBytes (MGUpdate.Instance.gamekey.WebIv);

            // Input that is not Base64 throws a FormatException here, and bad padding after
            // decryption throws a CryptographicException in TransformFinalBlock.
            byte[] toEncryptArray = Convert.FromBase64String(toDecrypt); 

            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key       = keyArray; 
            rDel.IV        = ivArray;
            rDel.Mode      =  CipherMode.CBC;
            rDel.Padding   =  PaddingMode.PKCS7;

            ICryptoTransform cTransform = rDel.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, 
                                                                toEncryptArray.Length);
            return  UTF8Encoding.UTF8.GetString(resultArray); 
        }
    }
}
