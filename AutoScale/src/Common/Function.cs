/*
 * Shared helpers, reached through the GetIns singleton, that turn hexadecimal register text into
 * integers and back, and pack ASCII strings into fixed-width hexadecimal register values.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Common
{
    /// <summary>
    /// 进制转换(PLC寄存器值与十进制/ASCII之间)
    /// </summary>
    public class Function
    {
        private static Function _instance = new Function();

        public static Function GetIns()
        {
            return _instance;
        }

        /// <summary>
        /// 十六进制字符串转十进制
        /// </summary>
        public int Convert16To10(string value)
        {
            // Surrounding spaces are trimmed. Eight-digit values above 7FFFFFFF come back
            // negative, so FFFFFFFF gives -1.
            return Convert.ToInt32(value.Trim(), 16);
        }

        /// <summary>
        /// 十进制转十六进制字符串, 左补0至length位(负数取低length位)
        /// </summary>
        public string Convert10To16(int value, int length)
        {
            string hex = value.ToString("X").PadLeft(length, '0');
            // Keeping only the last length digits pads or truncates the result: 26 with length 4
            // gives 001A, and -1 gives FFFF.
            return hex.Substring(hex.Length - length);
        }

        /// <summary>
        /// 字符串转ASCII寄存器值: 每个字符串占step个寄存器, 每个寄存器两个字符(低字节在前),
        /// 不足补0, 每个寄存器值为length位十六进制
        /// </summary>
        public string[] ConvertStringToASCII(string[] values, int length, int step)
        {
            List<string> list = new List<string>();
            foreach (string value in values)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(value ?? "");
                for (int i = 0; i < step; i++)
                {
                    int low = i * 2 < bytes.Length ? bytes[i * 2] : 0;
                    int high = i * 2 + 1 < bytes.Length ? bytes[i * 2 + 1] : 0;
                    // For example, "AB" with step 2 and length 4 gives 4241 and then 0000.
                    // Characters beyond step*2 are dropped.
                    list.Add(Convert10To16(high * 256 + low, length));
                }
            }
            return list.ToArray();
        }
    }
}
