/*
 * Builds outgoing request frames with a two-digit checksum and parses character replies into
 * status codes, point-address/value maps or echoed text. CheckSumLRC wraps a text command as the
 * byte 0x02, the command bytes, two ASCII hex checksum characters and the byte 0x03. The reply
 * parsers decode bytes with Encoding.Default, read a status character at index 5 and take data
 * from index 6 up to the last three characters. The class keeps no state, so its methods can be
 * called in any order. Each method logs any exception and returns an empty, partial or default
 * result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Management;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Linq.Expressions;
using System.Collections.Concurrent;
using Log = NorteFen.Log;

namespace DeviceService
{
    /// <summary>
    /// Holds no fields; every method works only on its arguments.
    /// </summary>
    class Common
    {
        /// <summary>
        /// 返回两字符之间的LRC效验
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public byte[] CheckSumLRC(string strValue)
        {
            // Frame layout: byte 0x02, the Encoding.Default bytes of strValue, two ASCII hex
            // digits of the checksum, then byte 0x03. The checksum is the sum of 0x02 and the data
            // bytes, modulo 256. Example: "A" (0x41) gives sum 0x43, so the result is 02 41 34 33
            // 03.
            try
            {
                // 由字符串转化为指定字符集的字节串
                byte[] bytes = Encoding.Default.GetBytes(strValue);

                // 将字节转化为16进制数的字符串
                StringBuilder stringBuilder = new StringBuilder();
                // Each byte becomes exactly two uppercase hex digits, so s always has even length
                // and splits cleanly into the rows below.
                for (int i = 0; i < bytes.Length; i++)
                {
                    // 将每个字节转化为16进制的字节
                    // 过程: 每个字节以16进制的格式输出到一个StringBuilder中
                    stringBuilder.AppendFormat("{0:X2}", bytes[i]);
                }
                string s = stringBuilder.ToString();

                // 构建一个二维数组(用于存放字符串分割为字符的值)
                char[,] cArr0 = new char[s.Length / 2 + 1, 2];
                // Row 0 holds the digits of 0x02, so the start byte is both sent and counted in
                // the checksum; an empty strValue leaves only this row and yields checksum "02".
                cArr0[0, 0] = '0';
                cArr0[0, 1] = '2';
                // Even positions hold the high digit and odd positions the low digit of the same
                // byte, one row further down because row 0 is taken.
                for (int i = 0; i < s.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        cArr0[i / 2 + 1, 0] = s[i];
                    }
                    else
                    {
                        cArr0[i / 2 + 1, 1] = s[i];
                    }
                }

                // 构建效验数据数组
                char[,] cArr = new char[1, 2];

                // 校验计算
                if (cArr0.GetLength(1) == 2)
                {
                    string strFront = "", strBack = "";
                    int sum = 0;
                    // Sums the low-digit column first (i = 1), then the high-digit column (i = 0),
                    // like written addition. Example with data 0x7A 0x7A: low digits 2+10+10 = 22
                    // give digit 6 and carry 1; high digits 0+7+7 plus the carry give 15, digit F,
                    // so the checksum is F6, which equals 0x02+0x7A+0x7A.
                    for (int i = cArr0.GetLength(1) - 1; i >= 0; i--)
                    {
                        for (int j = 0; j < cArr0.GetLength(0); j++)
                        {
                            sum += int.Parse(cArr0[j, i].ToString(), System.Globalization.NumberStyles.HexNumber);
                        }
                        if (i == 1)
                        {
                            // The low digit is kept, and the quotient stays in sum as the carry
                            // into the high column.
                            strFront = (sum % 16).ToString("X");
                            sum = sum / 16;
                        }
                        else
                        {
                            // Only the remainder is kept, so any overflow beyond two hex digits is
                            // dropped; this makes the result the byte sum modulo 256.
                            strBack = (sum % 16).ToString("X");
                        }
                    }
                    // High digit first, then low digit, which is the order they are written into
                    // the frame.
                    cArr[0, 0] = strBack.ToCharArray().Last();
                    cArr[0, 1] = strFront.ToCharArray().Last();
                }

                // 构建所有待发送数据的数组
                byte[] recString = new byte[cArr0.GetLength(0) + 3];

                // 开始校验计算
                for (int i = 0; i < cArr0.GetLength(0); i++)
                {
                    // Turns each row back into one byte, so the output begins with 0x02 followed
                    // by the original data bytes.
                    recString[i] = Convert.ToByte(cArr0[i, 0].ToString() + cArr0[i, 1].ToString(), 16);
                }

                // 显示校验
                strValue = Encoding.Default.GetString(recString);

                // 构建校验后的二维数组
                byte[] cArrData = Encoding.Default.GetBytes(cArr[0, 0].ToString() + cArr[0, 1].ToString());
                // iloop counts down from 3 so the two checksum characters land at the third-last
                // and second-last positions, leaving the last slot for the end byte.
                int iloop = 3;
                foreach (byte item in cArrData)
                {
                    // Formatting the byte as hex and parsing it back gives the same byte, so the
                    // ASCII code of the checksum digit is stored, not its numeric value.
                    recString[recString.Length - iloop] = Convert.ToByte(item.ToString("X"), 16);
                    iloop--;
                    // Stops after two characters so the end-byte slot is never written here.
                    if (iloop == 1)
                    {
                        break;
                    }
                }

                // 构建结束码
                recString[recString.Length - 1] = Convert.ToByte("03", 16);

                // 显示校验
                strValue = Encoding.Default.GetString(recString);

                // 返回值数组
                return recString;
            }
            catch (Exception ex)
            {
                // On any exception the caller receives an empty array rather than a partial frame.
                Log.Log.GetIns().WriteErrorLog(ex, Log.Log.LogType.System);
                return new byte[0];
            }
        }

        /// <summary>
        /// Parses a consecutive-address read reply into a map from point address to value text;
        /// startPoint is the first address and later keys count up from it in decimal. An unhandled
        /// command code or a non-zero status yields an empty map.
        /// </summary>
        public Dictionary<string, string> GetSeriesPointValue(Byte[] recdata, CommandCode commandCode, string startPoint, int length)
        {
            Dictionary<string, string> dicRes = new Dictionary<string, string>();
            try
            {
                string strValue = Encoding.Default.GetString(recdata);
                switch (commandCode)
                {
                    case CommandCode.MultiPointStateReading:
                        // Covers indexes 5 through Length-4, leaving out the last three
                        // characters; for this command the point count comes from the reply
                        // length. Example: startPoint "X0010" and a 12-character reply with "0101"
                        // at indexes 5 to 8 yields X0010=1, X0011=0, X0012=1.
                        for (int i = 5; i < strValue.Length - 3; i++)
                        {
                            if (i == 5)
                            {
                                // A status other than '0' at index 5 ends the loop before any
                                // point is added, so the map stays empty.
                                if (strValue[i].ToString() != "0")
                                {
                                    break;
                                }
                            }
                            else
                            {
                                // The key is the first character of startPoint plus a four-digit
                                // decimal number; index 6 maps to the start address itself, and
                                // each later index adds one.
                                if (!dicRes.ContainsKey(startPoint.Substring(0, 1) + string.Format("{0:0000}",
                                    (int.Parse(startPoint.Substring(1, 4)) + (i - 6)))))
                                {
                                    dicRes.Add(startPoint.Substring(0, 1) + string.Format("{0:0000}",
                                        (int.Parse(startPoint.Substring(1, 4)) + (i - 6))), strValue[i].ToString());
                                }
                                else
                                {
                                    dicRes[startPoint.Substring(0, 1) +
                                           string.Format("{0:0000}", (int.Parse(startPoint.Substring(1, 4)) + (i - 6)))] =
                                        strValue[i].ToString();
                                }
                            }
                        }
                        break;
                    case CommandCode.MultiPointBufferStateReading:
                        if (strValue.Length >= 6)
                        {
                            if (strValue[5].ToString() != "0")
                            {
                                break;
                            }
                            // Each point takes 4 characters when startPoint has 6 characters and 8
                            // otherwise, and the data must fill exactly the reply minus its first
                            // 6 and last 3 characters, or nothing is parsed. Example: length 2
                            // with a 6-character startPoint needs a 17-character reply.
                            if (length * (startPoint.Length == 6 ? 4 : 8) == strValue.Length - 6 - 3)
                            {
                                for (int i = 0; i < length; i++)
                                {
                                    string strTemp = "";
                                    for (int j = 1; j <= (startPoint.Length == 6 ? 4 : 8); j++)
                                    {
                                        // Point i reads its characters starting at index 6 + i
                                        // times the point width.
                                        strTemp += strValue[(i * (startPoint.Length == 6 ? 4 : 8) + 5 + j)].ToString();
                                    }
                                    if (startPoint.Length == 6)
                                    {
                                        // For 6-character addresses, a leading 'W' or a 'T' or 'C'
                                        // in the second position keeps two prefix characters and a
                                        // four-digit number; anything else keeps one character and
                                        // a five-digit number. Example: "D00100" gives D00100,
                                        // D00101; "WD0010" gives WD0010, WD0011.
                                        if (startPoint.Substring(0, 1) == "W" || startPoint.Substring(1, 1) == "T" ||
                                            startPoint.Substring(1, 1) == "C")
                                        {
                                            if (!dicRes.ContainsKey(startPoint.Substring(0, 2) + string.Format("{0:0000}",
                                                (int.Parse(startPoint.Substring(2, 4)) + i))))
                                            {
                                                dicRes.Add(startPoint.Substring(0, 2) + string.Format("{0:0000}",
                                                    (int.Parse(startPoint.Substring(2, 4)) + i)), strTemp);
                                            }
                                            else
                                            {
                                                dicRes[startPoint.Substring(0, 2) + string.Format("{0:0000}",
                                                (int.Parse(startPoint.Substring(2, 4)) + i))] = strTemp;
                                            }
                                        }
                                        else
                                        {
                                            if (!dicRes.ContainsKey(startPoint.Substring(0, 1) + string.Format("{0:00000}",
                                                (int.Parse(startPoint.Substring(1, 5)) + i))))
                                            {
                                                dicRes.Add(startPoint.Substring(0, 1) + string.Format("{0:00000}",
                                                    (int.Parse(startPoint.Substring(1, 5)) + i)), strTemp);
                                            }
                                            else
                                            {
                                                dicRes[startPoint.Substring(0, 1) + string.Format("{0:00000}",
                                                (int.Parse(startPoint.Substring(1, 5)) + i))] = strTemp;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Longer addresses use the same rule shifted one character
                                        // right and step the number by 2 per point, so each
                                        // 8-character value advances the address by two. Example:
                                        // "D000100" gives D000100, D000102.
                                        if (startPoint.Substring(1, 1) == "W" || startPoint.Substring(2, 1) == "T" ||
                                            startPoint.Substring(2, 1) == "C")
                                        {
                                            if (!dicRes.ContainsKey(startPoint.Substring(0, 3) + string.Format("{0:0000}",
                                                (int.Parse(startPoint.Substring(3, 4)) + i * 2))))
                                            {
                                                dicRes.Add(startPoint.Substring(0, 3) + string.Format("{0:0000}",
                                                    (int.Parse(startPoint.Substring(3, 4)) + i * 2)), strTemp);
                                            }
                                            else
                                            {
                                                dicRes[startPoint.Substring(0, 3) + string.Format("{0:0000}",
                                                (int.Parse(startPoint.Substring(3, 4)) + i * 2))] = strTemp;
                                            }
                                        }
                                        else
                                        {
                                            if (!dicRes.ContainsKey(startPoint.Substring(0, 2) + string.Format("{0:00000}",
                                                (int.Parse(startPoint.Substring(2, 5)) + i * 2))))
                                            {
                                                dicRes.Add(startPoint.Substring(0, 2) + string.Format("{0:00000}",
                                                    (int.Parse(startPoint.Substring(2, 5)) + i * 2)), strTemp);
                                            }
                                            else
                                            {
                                                dicRes[startPoint.Substring(0, 2) + string.Format("{0:00000}",
                                                (int.Parse(startPoint.Substring(2, 5)) + i * 2))] = strTemp;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Entries added before the failure stay in the returned map, so a parse error can
                // yield a partial result.
                Log.Log.GetIns().WriteErrorLog(ex, Log.Log.LogType.System);
            }
            return dicRes;
        }

        /// <summary>
        /// Parses a mixed read reply whose values follow the order of the comma-separated addresses
        /// in strPointAddress, each value's width set by the length of its address.
        /// </summary>
        public Dictionary<string, string> GetMixedPointValue(Byte[] recdata, CommandCode commandCode, string strPointAddress)
        {
            Dictionary<string, string> dicRes = new Dictionary<string, string>();
            try
            {
                string strValue = Encoding.Default.GetString(recdata);
                switch (commandCode)
                {
                    case CommandCode.MixedReading:
                        if (strValue.Length >= 6)
                        {
                            if (strValue[5].ToString() != "0")
                            {
                                break;
                            }
                            string[] strArr = strPointAddress.Split(',');
                            int iLen = 0;
                            for (int j = 0; j < strArr.Length; j++)
                            {
                                // Width per address: 5 characters take 1 value character, 6 take
                                // 4, 7 take 8, and any other length takes 0. Example:
                                // "X0001,D00100" needs 1+4 = 5 data characters, so a 14-character
                                // reply.
                                iLen += (strArr[j].Length == 5 ? 1 : 0) + (strArr[j].Length == 6 ? 4 : 0) +
                                        (strArr[j].Length == 7 ? 8 : 0);
                            }

                            // Parses only when the widths add up exactly to the reply minus its 6
                            // leading and 3 trailing characters; otherwise the map stays empty.
                            if (iLen == strValue.Length - 6 - 3)
                            {
                                int startIndex = 6;
                                for (int i = 0; i < strArr.Length; i++)
                                {
                                    // Addresses of other lengths consume no characters and get no
                                    // entry; a repeated address keeps the value read last.
                                    if (strArr[i].Length == 5)
                                    {
                                        if (!dicRes.ContainsKey(strArr[i]))
                                        {
                                            dicRes.Add(strArr[i], strValue.Substring(startIndex, 1));
                                        }
                                        else
                                        {
                                            dicRes[strArr[i]] = strValue.Substring(startIndex, 1);
                                        }
                                        startIndex += 1;
                                    }
                                    else if (strArr[i].Length == 6)
                                    {
                                        if (!dicRes.ContainsKey(strArr[i]))
                                        {
                                            dicRes.Add(strArr[i], strValue.Substring(startIndex, 4));
                                        }
                                        else
                                        {
                                            dicRes[strArr[i]] = strValue.Substring(startIndex, 4);
                                        }
                                        startIndex += 4;
                                    }
                                    else if (strArr[i].Length == 7)
                                    {
                                        if (!dicRes.ContainsKey(strArr[i]))
                                        {
                                            dicRes.Add(strArr[i], strValue.Substring(startIndex, 8));
                                        }
                                        else
                                        {
                                            dicRes[strArr[i]] = strValue.Substring(startIndex, 8);
                                        }
                                        startIndex += 8;
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, Log.Log.LogType.System);
            }
            return dicRes;
        }

        /// <summary>
        /// 返回批量错误或者成功状态
        /// </summary>
        /// <param name="recdata"></param>
        /// <returns></returns>
        public string GetSeriesPointValue(Byte[] recdata)
        {
            string strRes = "0";
            try
            {
                string strValue = System.Text.Encoding.Default.GetString(recdata);
                // For a 9-character reply the status character at index 5 is returned, so "0"
                // means success; a reply of any other length returns "100".
                if (strValue.Length == (9))
                {
                    if (strValue[5].ToString() == "0") { strRes = "0"; }
                    else { strRes = strValue[5].ToString(); }
                }
                else
                {
                    strRes = "100";
                }
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, Log.Log.LogType.System);
            }
            return strRes;
        }

        /// <summary>
        /// 返回批量错误或者成功状态
        /// </summary>
        /// <param name="recdata"></param>
        /// <returns></returns>
        public string GetMixedPointValue(Byte[] recdata)
        {
            string strRes = "0";
            try
            {
                string strValue = Encoding.Default.GetString(recdata);
                // Same rule as the single-argument GetSeriesPointValue: the index-5 character of a
                // 9-character reply, otherwise "100".
                if (strValue.Length == (9))
                {
                    if (strValue[5].ToString() == "0") { strRes = "0"; }
                    else { strRes = strValue[5].ToString(); }
                }
                else
                {
                    strRes = "100";
                }
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, Log.Log.LogType.System);
            }
            return strRes;
        }

        /// <summary>
        /// 自环数据校验
        /// </summary>
        /// <param name="recdata"></param>
        /// <returns></returns>
        public string LoopBack(Byte[] recdata)
        {
            string strRes = "";
            try
            {
                string strValue = Encoding.Default.GetString(recdata);
                if (strValue.Length > 8)
                {
                    // Returns the echoed text by dropping the first 5 and last 3 characters;
                    // replies of 8 characters or fewer give "". Example: a 12-character reply
                    // yields the 4 characters at indexes 5 through 8.
                    strRes = strValue.Substring(5, strValue.Length - 8);
                }
                else
                {
                    strRes = "";
                }
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, Log.Log.LogType.System);
            }
            return strRes;
        }
    }
}
