/*
 * Builds request strings and parses replies for a framing whose reply status is the 4 characters
 * at index 18 and whose data starts at index 23. ConvertCode puts a fixed header, the station
 * number and a hex length in front of the command. GetSeriesPointValue maps the reply data to
 * address keys derived from startPoint, its one-argument overload reduces a reply to "0" or "100",
 * and LoopBack returns an echoed value. Each public method catches and logs its exceptions and
 * returns an empty or default result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Management;
using System.Net.Sockets;
using System.Security.Cryptography;
using Log = NorteFen.Log;

namespace DeviceService
{
    /// <summary>
    /// 用于转换通讯格式 C500 FX0NSSE
    /// </summary>
    class MelsecFXCommon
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
                // The request is "5000", StationNO as given, the length of strValue plus 4 as four
                // uppercase hex digits, then "0010" and the command. Example: a 10-character
                // command gives the length field "000E". No checksum or end code is added.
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
                        // The reply needs more than 22 characters so the status can be read; a
                        // shorter reply leaves the map empty.
                        if (strValue.Length > 18 + 4)
                        {
                            if (strValue.Substring(18, 4) == "0000")
                            {
                                // Every character from 23 to the end becomes a state, so length is
                                // ignored here. Add throws on a duplicate key.
                                for (int i = 23; i < strValue.Length; i++)
                                {
                                    // Index 23 is offset 0, so each key is the two-character
                                    // prefix plus startPoint's number plus i - 23. Example:
                                    // "AB000010" and a 26-character reply give keys AB000010 to
                                    // AB000012. No read log is written here, unlike the state
                                    // reading in the other helpers.
                                    dicRes.Add(startPoint.Substring(0, 2) + string.Format("{0:000000}",
                                        (int.Parse(startPoint.Substring(2, startPoint.Length - 2)) + (i - 23))),
                                        strValue[i].ToString()
                                    );
                                }
                            }
                        }
                        break;
                    case CommandCode.MultiPointBufferStateReading:
                        if (strValue.Length > 18 + 4)
                        {
                            if (strValue.Substring(18, 4) == "0000")
                            {
                                // A first '*'-separated part longer than one character selects
                                // 8-character values with a three-character prefix and keys that
                                // step by 2. Otherwise the values are 4 characters with a
                                // two-character prefix.
                                string[] strArr = startPoint.Split('*');
                                if (strArr.Length > 0)
                                {
                                    if (strArr[0].Length > 1)
                                    {
                                        for (int i = 0; i < length; i++)
                                        {
                                            // The check needs 23 + (i+1)*8 characters, which is
                                            // where value i ends. Example: "AB*000100" with i = 1
                                            // reads characters 31 to 38 under key "AB*000102".
                                            if (strValue.Length >= 23 + ((i + 1) * 8))
                                            {
                                                // Values here are 8 characters taken in received
                                                // order with no word swap, unlike the other helpers.
                                                dicRes.Add(startPoint.Substring(0, 3) +
                                                    string.Format("{0:000000}",
                                                    (int.Parse(startPoint.Substring(3, startPoint.Length - 3)) + i * 2)),
                                                    strValue.Substring(23 + i * 8, 8));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        for (int i = 0; i < length; i++)
                                        {
                                            // The bound checks 23 + n*4, matching the read start
                                            // at 23, so a short reply returns only the entries
                                            // that fit.
                                            if (strValue.Length >= 23 + ((i + 1) * 4))
                                            {
                                                // Example: "A*000100" with i = 2 gives key
                                                // "A*000102" from characters 31 to 34.
                                                dicRes.Add(startPoint.Substring(0, 2) + string.Format("{0:000000}",
                                                  (int.Parse(startPoint.Substring(2, startPoint.Length - 2)) + i)),
                                                  strValue.Substring(23 + i * 4, 4));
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
        /// 返回批量错误或者成功状态
        /// </summary>
        /// <param name="recdata"></param>
        /// <returns></returns>
        public string GetSeriesPointValue(Byte[] recdata)
        {
            string strRes = "0";
            try
            {
                string strValue = Encoding.Default.GetString(recdata);
                // The status check needs only 22 characters. Any status other than "0000", or a
                // shorter reply, gives "100", while an exception leaves the initial "0".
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
        public string LoopBack(Byte[] recdata, string startPoint)
        {
            string strRes = "";
            try
            {
                string strValue = Encoding.Default.GetString(recdata);
                // The reply must reach 27 + startPoint.Length characters so that the whole echo
                // fits. An error status or a shorter reply returns an empty string.
                if (strValue.Length >= 23 + startPoint.Length + 4)
                {
                    if (strValue.Substring(18, 4) == "0000")
                    {
                        // Data in this class starts at 23; the echo follows its 4-character count.
                        strRes = strValue.Substring(27, startPoint.Length);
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
