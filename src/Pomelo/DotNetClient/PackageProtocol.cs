/*
 * Converts between packets and the wire format: a 4-byte header of one type byte and a 3-byte
 * big-endian body length, followed by the body. encode builds the header and copies the body after
 * it. decode reads only the type byte, skips the length bytes, and treats every byte after the
 * header as the body of a new Package.
 */
using System;

namespace Pomelo.DotNetClient
{
    public class PackageProtocol
    {
        //包头长度
        public const Int32 HEADER_LENGTH = 4;


        public PackageProtocol()
        {

        }


        /// <summary>  
        /// 封装数据包  
        /// </summary>  
        /// <param name="type">数据类型</param>  
        /// <returns></returns>  
        public static byte[] encode(PackageType type)
        {
            // A header-only packet has the type byte followed by a zero body length.
            return new byte[] { Convert.ToByte(type), 0, 0, 0 };
        }

        /// <summary>  
        /// 封装数据包  
        /// </summary>  
        /// <param name="type">数据类型</param>  
        /// <param name="body"></param>  
        /// <returns></returns>  
        public static byte[] encode(PackageType type, byte[] body)
        {
            //判断是否有包体  
            var length = HEADER_LENGTH;
            if (body != null)
            {
                length += body.Length;
            }
            var bodyLength = length - HEADER_LENGTH;

            //开始封包  
            var buffer = new byte[length];
            var index = 0;
            buffer[index++] = Convert.ToByte(type);

            // The length is written big-endian in three bytes, so only its low 24 bits are kept;
            // e.g. a 300-byte body gives 0x00, 0x01, 0x2C.
            buffer[index++] = Convert.ToByte((bodyLength >> 16) & 0xFF);
            buffer[index++] = Convert.ToByte((bodyLength >> 8) & 0xFF);
            buffer[index++] = Convert.ToByte(bodyLength & 0xFF);

            //包体存在的条件下  
            for (; index < length; index++)
            {
                // This loop runs only when body is non-null, because otherwise length equals
                // HEADER_LENGTH.
                buffer[index] = body[index - HEADER_LENGTH];
            }
            return buffer;
        }

        /// <summary>  
        /// 解包成Package  
        /// </summary>  
        /// <param name="buf">字节流数据</param>  
        public static Package decode(byte[] buf)
        {
            var type = (PackageType)buf[0];
            byte[] buffer = new byte[buf.Length - HEADER_LENGTH];
            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = buf[i + HEADER_LENGTH];
            }
            return new Package(type, buffer);
        }
    }
}
