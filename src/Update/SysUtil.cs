/*
 * Static helpers for Base64 text coding in the platform's default encoding, GUID strings,
 * get-or-add component lookup, and MD5 digests of strings and files written as 32 lowercase hex
 * characters.
 */
using System;
using UnityEngine;
using System.IO;
using System.Collections;
using System.Text;
using System.Security.Cryptography;

namespace Update
{
    internal static class SysUtil
    {
        /// <summary>
        /// 解码
        /// </summary>
        public static string Base64Decode(string Message)
        {
            // The empty string passes both checks and decodes to an empty string.
            if ((Message.Length % 4) != 0)
            {
                throw new ArgumentException("不是正确的BASE64编码，请检查。", "Message");
            }
            // Letters in either case, digits, '/', '+' and '=' are accepted, and any other
            // character throws.
            if (!System.Text.RegularExpressions.Regex.IsMatch(Message, "^[A-Z0-9/+=]*$", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                throw new ArgumentException("包含不正确的BASE64编码，请检查。", "Message");
            }
            // Each character's index in this alphabet is its 6-bit value. '=' sits at index 64
            // (0x40), which marks padding below.
            string Base64Code = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/=";
            int page = Message.Length / 4;
            System.Collections.ArrayList outMessage = new System.Collections.ArrayList(page * 3);
            char[] message = Message.ToCharArray();
            for (int i = 0; i < page; i++)
            {
                byte[] instr = new byte[4];
                instr[0] = (byte)Base64Code.IndexOf(message[i * 4]);
                instr[1] = (byte)Base64Code.IndexOf(message[i * 4 + 1]);
                instr[2] = (byte)Base64Code.IndexOf(message[i * 4 + 2]);
                instr[3] = (byte)Base64Code.IndexOf(message[i * 4 + 3]);
                byte[] outstr = new byte[3];
                // Four 6-bit values make up to three bytes, and the byte casts drop bits shifted
                // past the eighth. For "QQ==" the indices are 16, 16, 64, 64, so the first byte is
                // (16<<2)^((16&0x30)>>4) = 64^1 = 65 and the padding skips the other two.
                outstr[0] = (byte)((instr[0] << 2) ^ ((instr[1] & 0x30) >> 4));
                if (instr[2] != 0x40)
                {
                    outstr[1] = (byte)((instr[1] << 4) ^ ((instr[2] & 0x3c) >> 2));
                }
                else
                {
                    outstr[2] = 0x00;
                }
                if (instr[3] != 0x40)
                {
                    outstr[2] = (byte)((instr[2] << 6) ^ instr[3]);
                }
                else
                {
                    outstr[2] = 0x00;
                }
                // Padding characters shrink a group's output to one or two bytes.
                outMessage.Add(outstr[0]);
                if (instr[2] != 0x40)
                    outMessage.Add(outstr[1]);
                if (instr[3] != 0x40)
                    outMessage.Add(outstr[2]);
            }
            byte[] outbyte = (byte[])outMessage.ToArray(Type.GetType("System.Byte"));
            // Bytes become text in Encoding.Default, so results can differ between platforms. The
            // 65 from the example above reads as "A" in any ASCII-compatible default.
            return Encoding.Default.GetString(outbyte);
        }
        /// <summary>
        /// 返回Base64字符串
        /// </summary>
        public static string GetBase64(string content)
        {
            // GetBase64 and ParseBase64 use the same default encoding, so a round trip only holds
            // under one platform setting.
            return Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(content));
        }
        /// <summary>
        /// 解析Base64字符串
        /// </summary>
        public static string ParseBase64(string base64Str)
        {
            return System.Text.Encoding.Default.GetString(Convert.FromBase64String(base64Str));
        }
        /// <summary>
        /// 创建一个GUID
        /// </summary>
        public static string CreateGUID()
        {
            Guid createdGuid = Guid.NewGuid();
            // "N" gives 32 hex digits without hyphens.
            return createdGuid.ToString("N");
        }
        /// <summary>
        /// 尝试获取组件,如果没有则增加
        /// </summary>
        public static T GetComponent<T>(GameObject obj) where T : MonoBehaviour
        {
            // Returns the existing component, or adds one when the GameObject has none.
            T retvalue = obj.GetComponent<T>();
            if (retvalue == null)
                return obj.AddComponent<T>();
            return retvalue;
        }

        public static string GetMD5Str(string str)
        {
            // Characters outside ASCII become '?' before hashing, so different non-ASCII strings
            // can share a hash. An empty string still hashes.
            Byte[] ss = new MD5CryptoServiceProvider().ComputeHash(System.Text.Encoding.ASCII.GetBytes(str)); 
            System.Text.StringBuilder a = new System.Text.StringBuilder();
            for (int i = 0; i < ss.Length; i++) 
            { 
                a.AppendFormat("{0:x2}", ss[i]); 
            }
            return a.ToString();
        }

        public static string GetMD5HashFromFile(string fileName)
        {
            try
            {
                // A missing file is logged and yields an empty string instead of throwing.
                if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                {
                    Debug.LogError("数据库文件不存在");
                    return string.Empty;
                }

                FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(file);
                file.Close();

                StringBuilder a = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    a.Append(retVal[i].ToString("x2"));
                }
                return a.ToString();
            }
            catch (Exception ex)
            {
                // Any other failure is rethrown as a plain Exception carrying only the message.
                throw new Exception("GetMD5HashFromFile() fail,error:" + ex.Message);
            }
        }

        public static string GetMD5HashFromString(string content)
        {
            try
            {
                // Unlike GetMD5Str, null or empty input gives an empty string rather than a
                // digest.
                if (string.IsNullOrEmpty(content))
                {
                    Debug.LogError("content 不能为空");
                    return string.Empty;
                }
                MD5 md5 = new MD5CryptoServiceProvider();
                // This also hashes ASCII bytes, so non-ASCII characters become '?'.
                byte[] retVal = md5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(content));

                StringBuilder a = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    a.Append(retVal[i].ToString("x2"));
                }
                return a.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("GetMD5HashFromString() fail,error:" + ex.Message);
            }
        }
    }
}
