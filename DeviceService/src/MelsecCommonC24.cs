/*
 * Builds and parses frames for a serial-style exchange. ConvertCode sends the station number and
 * command as ASCII, then the 0x03 end code, then two ASCII hex checksum characters: the byte sum
 * modulo 256, with the end code included. The reply parsers all read the same layout: a
 * 4-character status at index 18, where "0000" means success, and data from index 22.
 * GetSeriesPointValue with a command code turns that data into address-to-value pairs keyed from
 * startPoint, the one-argument overload reduces a reply to a status string, and LoopBack extracts
 * an echoed value. Each public method catches and logs its exceptions and returns an empty or
 * default result, and no method keeps state between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Management;
using System.Net.Sockets;
using System.Security.Cryptography;
using Log = NorteFen.Log;
using System.Collections;
using System.Linq;

namespace DeviceService
{
    /// <summary>
    /// 用于转换通讯格式 C24
    /// </summary>
    class MelsecCommonC24
    {
        /// <summary>
        /// 用于转换发送命令
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public byte[] ConvertCode(string StationNO, string strValue)
        {
            // The frame is the ASCII bytes of StationNO then strValue, followed by 0x03 and two
            // checksum characters, with nothing placed in front. Example: StationNO "0" and
            // command "1" give 30 31 03 36 34; if both strings are empty the frame is 03 30 33.
            try
            {
                string strRes = StationNO + strValue;

                byte[] buffer = Encoding.Default.GetBytes(strRes);

                StringBuilder stringBuilder = new StringBuilder();
                for (int i = 0; i < buffer.Length; i++)
                {
                    stringBuilder.AppendFormat("{0:X2}", buffer[i]);
                }
                string s = stringBuilder.ToString();

                // There is one row per byte, with the high hex digit in column 0 and the low digit
                // in column 1, plus one spare row that receives the end code below. Data begins at
                // row 0 because no leading byte is reserved.
                char[,] cArr0 = new char[s.Length / 2 + 1, 2];

                for (int i = 0; i < s.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        cArr0[i / 2, 0] = s[i];
                    }
                    else
                    {
                        cArr0[i / 2, 1] = s[i];
                    }
                }
                // The end code goes in the last row, so it is both sent and counted in the
                // checksum, unlike in the other framing.
                cArr0[s.Length / 2, 0] = '0';
                cArr0[s.Length / 2, 1] = '3';


                char[,] cArr = new char[1, 2];

                if (cArr0.GetLength(1) == 2)
                {
                    string strFront = "", strBack = "";
                    int sum = 0;
                    // As in the other framing, low digits are summed first and carry into the high
                    // digits, giving the byte sum modulo 256. Example: 30 31 03 totals 0x64, which
                    // gives '6' '4'.
                    for (int i = cArr0.GetLength(1) - 1; i >= 0; i--)
                    {
                        for (int j = 0; j < cArr0.GetLength(0); j++)
                        {
                            sum += int.Parse(cArr0[j, i].ToString(), System.Globalization.NumberStyles.HexNumber);
                        }
                        // After the low-digit column is summed, sum % 16 is the low checksum digit
                        // and sum / 16 is the carry added into the high-digit column. Example:
                        // bytes 3F 3F 03 give a low sum of 0x21, so the digit is 1 and the carry
                        // is 2, and a high sum of 3+3+0+2 = 8, so the checksum is 0x81.
                        if (i == 1)
                        {
                            strFront = (sum % 16).ToString("X");
                            sum = sum / 16;
                        }
                        else
                        {
                            // Only the last hex digit of the high sum is kept, so a byte sum above
                            // 0xFF wraps. For example, a total of 0x1A4 yields "A4".
                            strBack = (sum % 16).ToString("X");
                        }
                    }
                    // strBack holds the high digit and is placed first, and strFront holds the low
                    // digit, so the checksum is written most significant digit first.
                    cArr[0, 0] = strBack.ToCharArray().Last();
                    cArr[0, 1] = strFront.ToCharArray().Last();
                }

                // Two extra slots hold the checksum characters after 0x03.
                byte[] recString = new byte[cArr0.GetLength(0) + 2];

                // Each row is turned back into its byte, so recString starts with the original
                // bytes followed by 0x03. The last two slots are still zero at this point.
                for (int i = 0; i < cArr0.GetLength(0); i++)
                {
                    recString[i] = Convert.ToByte(cArr0[i, 0].ToString() + cArr0[i, 1].ToString(), 16);
                }

                string strTemp = Encoding.Default.GetString(recString);

                byte[] cArrData = Encoding.Default.GetBytes(cArr[0, 0].ToString() + cArr[0, 1].ToString());
                // cArrData holds the two checksum characters as ASCII. With iloop set to 2 and
                // then 1, they land in the second-last and last slots, after the end code.
                int iloop = 2;
                foreach (byte item in cArrData)
                {
                    recString[recString.Length - iloop] = Convert.ToByte(item.ToString("X"), 16);
                    iloop--;
                }

                strTemp = Encoding.Default.GetString(recString);

                return recString;
            }
            catch (Exception ex)
            {
                // Any exception, for example from Convert.ToByte, yields a zero-length frame
                // instead of propagating.
                Log.Log.GetIns().WriteErrorLog(ex, Log.Log.LogType.System);
                return new byte[0];
            }
        }

        public Dictionary<string, string> GetSeriesPointValue(Byte[] recdata,
            CommandCode commandCode, string startPoint, int length)
        {
            Dictionary<string, string> dicRes = new Dictionary<string, string>();
            try
            {
                string strValue = Encoding.Default.GetString(recdata);
                switch (commandCode)
                {
                    case CommandCode.MultiPointStateReading:
                        // Parsing here matches the other framed helper: status at 18 and data from
                        // 22.
                        if (strValue.Length > 18 + 4)
                        {
                            if (strValue.Substring(18, 4) == "0000")
                            {
                                for (int i = 0; i < length; i++)
                                {
                                    // Reading stops once the reply runs out, so a short reply
                                    // yields fewer than length entries.
                                    if (i + 22 < strValue.Length)
                                    {
                                        // The key is the first two characters of startPoint plus
                                        // its remaining digits as a number offset by i, padded to
                                        // six digits. Example: "AB000010" with i = 2 gives
                                        // "AB000012" from the character at index 24. A non-numeric
                                        // tail makes int.Parse throw, so the catch returns what
                                        // was added so far and the read log below is skipped.
                                        dicRes.Add(startPoint.Substring(0, 2) +
                                              string.Format("{0:000000}",
                                                  (int.Parse(startPoint.Substring(2, startPoint.Length - 2)) + i)),
                                            strValue[i + 22].ToString());
                                    }
                                }
                            }
                        }

                        ArrayList ar = new ArrayList();

                        foreach (string key in dicRes.Keys)
                        {
                            ar.Add(key + ":" + dicRes[key].ToString());
                        }
                        // The log gets one "key:value" line per entry and the numeric part of
                        // startPoint, even when the map is empty because of an error status.
                        Log.Log.GetIns().WriteReadmeLog(ar, Log.Log.LogType.PlcLog,
                                startPoint.Substring(2, startPoint.Length - 2));
                        break;
                    case CommandCode.MultiPointBufferStateReading:
                        if (strValue.Length > 18 + 4)
                        {
                            if (strValue.Substring(18, 4) == "0000")
                            {
                                // The position of '*' sets the prefix width. With no '*', or with
                                // '*' after two or more characters, the 8-character branch uses a
                                // three-character prefix. With '*' at index 0 or 1, the
                                // 4-character branch uses a two-character prefix.
                                string[] strArr = startPoint.Split('*');
                                if (strArr.Length > 0)
                                {
                                    if (strArr[0].Length > 1)
                                    {
                                        for (int i = 0; i < length; i++)
                                        {
                                            // The check requires 22 + (i+1)*8 characters, which is
                                            // exactly where the second word read at 26 + i*8 ends,
                                            // so a short reply keeps only the values that fit.
                                            // Example: "AB*000100" with i = 1 gives key
                                            // "AB*000102" and characters 34..37 followed by
                                            // 30..33.
                                            if (strValue.Length >= 22 + ((i + 1) * 8))
                                            {
                                                // The 8-character values are reordered with the high
                                                // word first, and their keys step by 2 addresses.
                                                dicRes.Add(startPoint.Substring(0, 3) + string.Format("{0:000000}",
                                                  (int.Parse(startPoint.Substring(3, startPoint.Length - 3)) + i * 2)),
                                                  strValue.Substring(26 + i * 8, 4) + strValue.Substring(22 + i * 8, 4));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        for (int i = 0; i < length; i++)
                                        {
                                            if (strValue.Length >= 22 + ((i + 1) * 4))
                                            {
                                                // Four-character values advance one address each.
                                                // Example: "A*000100" with i = 3 gives key
                                                // "A*000103" from characters 34 to 37.
                                                dicRes.Add(startPoint.Substring(0, 2) + string.Format("{0:000000}",
                                                  (int.Parse(startPoint.Substring(2, startPoint.Length - 2)) + i)),
                                                  strValue.Substring(22 + i * 4, 4));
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
                Log.Log.GetIns().WriteErrorLog(ex, Log.Log.LogType.System);
            }
            return dicRes;
        }

        /// <summary>
        /// This lock object is never acquired in these methods.
        /// </summary>
        private object lockSeriesPoint = new object();

        /// <summary>
        /// 返回批量错误或者成功状态
        /// </summary>
        /// <param name="recdata"></param>
        /// <returns></returns>
        public string GetSeriesPointValue(Byte[] recdata)
        {
            // A reply of at least 22 characters gives "0" for status "0000" and "100" for any
            // other status. A shorter reply, or an exception, leaves the initial "0".
            string strRes = "0";
            try
            {
                string strValue = Encoding.Default.GetString(recdata);
                if (strValue.Length >= 22)
                {
                    if (strValue.Substring(18, 4) == "0000")
                    {
                        strRes = "0";
                    }
                    else
                    {
                        strRes = "100";
                    }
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
        public string LoopBack(Byte[] recdata, string startPoint)
        {
            string strRes = "";
            try
            {
                string strValue = Encoding.Default.GetString(recdata);
                // The reply must reach 26 + startPoint.Length characters: the 22-character header,
                // 4 more characters, and an echo as long as startPoint. A shorter reply or a
                // status other than "0000" returns an empty string.
                if (strValue.Length >= 22 + startPoint.Length + 4)
                {
                    if (strValue.Substring(18, 4) == "0000")
                    {
                        strRes = strValue.Substring(26, startPoint.Length);
                    }
                    else
                    {
                        strRes = "";
                    }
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
