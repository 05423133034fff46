/*
 * Converts byte arrays to and from space-separated uppercase hex text, and ASCII strings to and
 * from that hex form.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DraraDor.Utils.Helpers
{
    public static class BytesHelper
    {
        /// <summary>
        /// 将字节数组转换成带空格的十六进制字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string BytesToHexString(byte[] bytes)
        {
            StringBuilder hexString = new StringBuilder();
            // Each byte becomes two uppercase digits, with single spaces between bytes, so {0x0A,
            // 0xFF} gives "0A FF". An empty array gives an empty string.
            for (int i = 0; i < bytes.Length; i++)
            {
                hexString.Append(bytes[i].ToString("X2"));
                if (i < bytes.Length - 1)
                {
                    hexString.Append(' ');
                }
            }
            return hexString.ToString();
        }

        /// <summary>
        /// 将带空格的十六进制字符串转为字节数组
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        public static byte[] HexStringToBytes(string hex)
        {
            // 替换空格  
            string cleanedHex = hex.Replace(" ", "");

            // 创建字节列表  
            List<byte> byteList = new List<byte>();

            // 逐对处理十六进制数字  
            for (int i = 0; i < cleanedHex.Length / 2; i++)
            {
                // Only spaces are stripped, so any other separator makes Convert.ToByte throw
                // FormatException. The Length / 2 bound drops an odd trailing digit, so "0A 1b 3"
                // gives {0x0A, 0x1B}.
                byteList.Add(Convert.ToByte(cleanedHex.Substring(i * 2, 2), 16));
            }

            // 转换为字节数组并返回  
            return byteList.ToArray();
        }

        public static string HexToAscii(string hex)
        {
            byte[] bytes = HexStringToBytes(hex);
            // ASCII decoding turns every byte above 0x7F into '?'.
            return Encoding.ASCII.GetString(bytes);
        }

        public static string AsciiToHex(string ascii)
        {
            // Characters outside ASCII are encoded as '?' (3F) before they are turned into hex.
            return BytesToHexString(Encoding.ASCII.GetBytes(ascii));
        }
    }
}
