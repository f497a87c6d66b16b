/*
 * Builds ASCII request frames with a fixed header and parses ASCII replies whose four-character
 * status sits at index 18 and whose data starts at index 22. ConvertCode prefixes a command string
 * with "5000", the station text, a four-digit hex length and "0010". The parsers accept a reply
 * only when that status is "0000", and turn it into address/value maps, a status string or echoed
 * loopback text. The class holds no state, and each method logs exceptions and returns an empty or
 * default result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Management;
using System.Net.Sockets;
using System.Security.Cryptography;
using Log = NorteFen.Log;
using System.Collections;

namespace DeviceService
{
    class MelsecCommon
    {
        /// <summary>
        /// 用于转换发送命令
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public byte[] ConvertCode(string StationNO, string strValue)
        {
            try
            {
                // The hex length counts strValue plus the four characters of "0010", which
                // precedes it in the frame. Example: a 20-character strValue gives the length
                // field "0018".
                string strRes = "5000" + StationNO + (strValue.Length + 4).ToString("X4") + "0010" + strValue;
                byte[] buffer = Encoding.Default.GetBytes(strRes);
                return buffer;
            }
            catch (Exception ex)
            {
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
                        // Needs more than 22 characters and status "0000"; one character per point
                        // follows from index 22, and points beyond the end of the reply are
                        // skipped. Keys keep the first two startPoint characters and add i to the
                        // rest as a six-digit decimal, e.g. "D*000100" gives D*000100, D*000101.
                        if (strValue.Length > 18 + 4)
                        {
                            if (strValue.Substring(18, 4) == "0000")
                            {
                                for (int i = 0; i < length; i++)
                                {
                                    if (i + 22 < strValue.Length)
                                    {
                                        dicRes.Add(startPoint.Substring(0, 2) +
                                              string.Format("{0:000000}",
                                                  (int.Parse(startPoint.Substring(2, startPoint.Length - 2)) + i)),
                                              strValue[i + 22].ToString());
                                    }
                                }
                            }
                        }

                        // The parsed points are logged as "key:value" lines under the numeric part
                        // of startPoint, even when the map is empty.
                        ArrayList ar = new ArrayList();

                        foreach (string key in dicRes.Keys)
                        {
                            ar.Add(key + ":" + dicRes[key].ToString());
                        }

                        Log.Log.GetIns().WriteReadmeLog(ar, Log.Log.LogType.PlcLog,
                            startPoint.Substring(2, startPoint.Length - 2));
                        break;
                    case CommandCode.MultiPointBufferStateReading:
                        if (strValue.Length > 18 + 4)
                        {
                            if (strValue.Substring(18, 4) == "0000")
                            {
                                string[] strArr = startPoint.Split('*');
                                if (strArr.Length > 0)
                                {
                                    // A prefix before '*' longer than one character selects 8
                                    // characters per point, three kept prefix characters and an
                                    // address step of 2; otherwise each point is 4 characters and
                                    // the address steps by 1.
                                    if (strArr[0].Length > 1)
                                    {
                                        for (int i = 0; i < length; i++)
                                        {
                                            // A point is read only when all its characters are
                                            // present in the reply.
                                            if (strValue.Length >= 22 + ((i + 1) * 8))
                                            {
                                                // The two 4-character words are swapped so the word
                                                // at the higher offset comes first. Example: data
                                                // "00010002" yields the value "00020001".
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
                // Entries added before any exception remain in the returned map.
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
            string strRes = "100";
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
                        // Any status other than "0000" is reported as "100". A reply shorter than
                        // 22 characters also reports "100".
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
                // Requires the status, four more characters and the echoed text; on success
                // returns startPoint.Length characters from index 26. Example: a 4-character
                // startPoint needs at least 30 characters and returns indexes 26 through 29. Short
                // replies and a non-zero status both give "".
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
