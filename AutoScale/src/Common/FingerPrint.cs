/*
 * Reads the machine's SMBIOS UUID through WMI on Windows NT platforms and returns it upper-cased,
 * or returns an empty string on any other platform.
 */
using System;
using System.Management;

namespace Common
{
    /// <summary>
    /// 机器指纹（读取本机硬件标识）
    /// </summary>
    public class FingerPrint
    {
        /// <summary>
        /// 本机 UUID（大写）：Windows 取主板 SMBIOS UUID（WMI Win32_ComputerSystemProduct）；
        /// 其他系统为空（授权白名单 EncryptDogMtd.NBCodes 无一相符）
        /// </summary>
        public static string GetUUID()
        {
            string uuid = string.Empty;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                uuid = GetWmiUUID();
            }
            // Upper-casing makes the result independent of the case WMI reports.
            return uuid.ToUpper();
        }

        private static string GetWmiUUID()
        {
            string uuid = string.Empty;
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select UUID from Win32_ComputerSystemProduct"))
            {
                // If the query returns several objects, the last one's UUID wins; if it returns
                // none, the empty string stands.
                foreach (ManagementObject mo in searcher.Get())
                {
                    uuid = mo["UUID"].ToString();
                }
            }
            return uuid;
        }
    }
}
