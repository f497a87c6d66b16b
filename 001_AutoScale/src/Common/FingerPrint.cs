using System;
using System.IO;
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
        /// 其他系统取 /sys/class/dmi/id/product_uuid，不可读时取 /etc/machine-id
        /// </summary>
        public static string GetUUID()
        {
            string uuid = string.Empty;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                uuid = GetWmiUUID();
            }
            else
            {
                try
                {
                    uuid = File.ReadAllText("/sys/class/dmi/id/product_uuid").Trim();
                }
                catch (Exception)
                {
                    //普通用户无权读取，改取 machine-id
                    uuid = new Guid(File.ReadAllText("/etc/machine-id").Trim()).ToString();
                }
            }
            return uuid.ToUpper();
        }

        private static string GetWmiUUID()
        {
            string uuid = string.Empty;
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select UUID from Win32_ComputerSystemProduct"))
            {
                foreach (ManagementObject mo in searcher.Get())
                {
                    uuid = mo["UUID"].ToString();
                }
            }
            return uuid;
        }
    }
}
