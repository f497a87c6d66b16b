/*
 * Provides IPv4 address helpers through one shared instance: format checks by regular expression,
 * numeric conversion and comparison, range membership, and the choice of a local address on the
 * same LAN as a remote device. IsSameLanNet calls the Windows inet_addr function, so that path
 * needs Ws2_32.dll. NetUDPClient uses GetLocalIPEndPoint to pick the address its socket binds to,
 * and the other public helpers build on ValidateIPAddress and TransNum.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Net;
using System.Net.Sockets;

namespace Operation
{
    internal class ValidationRules
    {
        #region INET_ADDR
        /// <summary>
        /// inet_addr returns the address in network byte order; callers mask the result to 32 bits.
        /// </summary>
        [DllImport("Ws2_32.dll", CharSet = CharSet.Ansi)]
        private static extern long inet_addr(string ipaddr);//将IP地址（点分十进制）转换为无符号长整数 
        #endregion
        /// <summary>
        /// 单例实例
        /// </summary>
        private static ValidationRules _instance = new ValidationRules();
        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static ValidationRules GetIns()
        {
            return _instance;
        }
       /// <summary>
       /// 验证IP是否合法
       /// </summary>
       /// <param name="ip"></param>
       /// <returns></returns>
		public bool IsCorrectIP(String ip)
		{
			return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
		}
        /// <summary>
       /// 验证IP是否在同一个LAN网段   
       /// </summary>
       /// <param name="ipA"></param>
       /// <param name="ipB"></param>
       /// <returns></returns>
        public bool IsSameLanNet(System.Net.IPEndPoint ipA, System.Net.IPEndPoint ipB)
       {
           long x = 0x01000000;  
           if (((inet_addr(ipA.Address.ToString()) & 0xFFFFFFFFL) % x) == ((inet_addr(ipB.Address.ToString()) & 0xFFFFFFFFL) % x))
           { 
               return true; 
           } 
           else 
           { 
               return false; 
           } 
       }
        /// <summary>
        /// 构造本地IP地址
        /// </summary>
        /// <param name="RemoteIPAddress"></param>
        /// <param name="LocalPort"></param>
        /// <returns></returns>
       public IPEndPoint GetLocalIPEndPoint(string RemoteIPAddress, int LocalPort)
       {
           try
           {
               String HostName = Dns.GetHostName();//得到本机名
               IPAddress[] ipaddresses = Dns.GetHostAddresses(HostName);
               IPAddress[] ipv4Addresses = Array.FindAll(ipaddresses, ip => ip.AddressFamily == AddressFamily.InterNetwork);
               // A remote given as a host name fails the format check and gets IPAddress.Any.
               if (IsCorrectIP(RemoteIPAddress))
               {
                   IPEndPoint remoteEP = new IPEndPoint(IPAddress.Any, LocalPort);
                   // The first local IPv4 address on the remote's LAN wins; if none matches,
                   // IPAddress.Any with LocalPort is returned.
                   foreach (IPAddress localIP in ipv4Addresses)
                   {
                       if (IsSameLanNet(new IPEndPoint(localIP, LocalPort), new IPEndPoint(IPAddress.Parse(RemoteIPAddress), LocalPort)))
                       {
                           remoteEP = new IPEndPoint(localIP, LocalPort);
                           break;
                       }
                   }

                   return remoteEP;
               }
               else
               {
                   return new IPEndPoint(IPAddress.Any, LocalPort);
               }
           }
           catch (Exception ex)
           {
               // Lookup errors also fall back to IPAddress.Any, so they do not reach the caller.
               Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
               return new IPEndPoint(IPAddress.Any, LocalPort);
           }
       }
        /// <summary>
        /// 得到IP范围
        /// </summary>
        /// <param name="Ip"></param>
        /// <param name="ipsubnet"></param>
        /// <param name="IpStart"></param>
        /// <param name="IpEnd"></param>
        private void GetLanRange(string Ip,string ipsubnet, out string[] IpStart,out string[] IpEnd)
        {
            try
            {
                string[] ipDetail = Ip.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                string[] ipsubnetDetail = ipsubnet.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                IpStart = new string[ipDetail.Length];
                string[] ipBinLanStart = new string[ipDetail.Length];
                for (int i = 0; i < ipDetail.Length; i++)
                {
                    for (int j = 0; j < ipsubnetDetail.Length; j++)
                    {
                        if (i == j)
                        {
                            IpStart[i] = ((Int32.Parse(ipDetail[i]) & Int32.Parse(ipsubnetDetail[i]))).ToString();
                            ipBinLanStart[i] = Convert.ToString(Int32.Parse(ipDetail[i]) & Int32.Parse(ipsubnetDetail[i]), 2).PadLeft(8, '0');
                        }
                    }
                }
                byte[] ipBinLanStartbyte = Encoding.Default.GetBytes(string.Join("", ipBinLanStart));
                // Only the last mask octet is inverted (0 gives 255, "11111111") and left-padded
                // to 32 characters, so the host bits come from that octet alone.
                byte[] ipsubnetBinLanStartbyte = Encoding.Default.GetBytes(Convert.ToString(Int32.Parse(ipsubnetDetail.LastOrDefault()) ^ 0xff, 2).PadLeft(32, '0'));
                byte[] ipEndBytes = new byte[ipBinLanStartbyte.Length];
                IpEnd = new string[ipDetail.Length];

                for (int i = 0; i < ipBinLanStartbyte.Length; i++)
                {
                    for (int j = 0; j < ipsubnetBinLanStartbyte.Length; j++)
                    {
                        if (i == j)
                        {
                            // The strings are ORed byte by byte as characters: '0' is 48 and '1'
                            // is 49, so 48|49 is 49 and 48|48 is 48, which acts as a bit OR. The
                            // example ends in eight ones and is read back in groups of eight as
                            // IpEnd 192, 168, 1, 255.
                            ipEndBytes[i] = byte.Parse((ipBinLanStartbyte[i] | (int)ipsubnetBinLanStartbyte[j]).ToString());
                        }
                    }
                }
                string ipAdrEnd = Encoding.Default.GetString(ipEndBytes);
                for (int i = 0; i < IpEnd.Length; i++)
                {
                    if (ipAdrEnd.Length >= (i * 8) + 8)
                        IpEnd[i] = Convert.ToInt32(ipAdrEnd.Substring((i * 8), 8), 2).ToString();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                // On any parse error, both outputs become four null entries.
                IpStart = new string[4];
                IpEnd = new string[4];
            }
        }

        #region 判断是否IP地址
        public bool ValidateIPAddress(string strIP)
        {
            // Null, empty or all-blank input is rejected before the regex, which uses the same
            // pattern as IsCorrectIP.
            if (strIP == null || "" == strIP.Trim() || Convert.IsDBNull(strIP) == true)
                return false;

            Regex netReg = new Regex(@"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");

            if (netReg.IsMatch(strIP) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        //转换IP地址为数值  
        public uint TransNum(string IPAddr)
        {
            if (!ValidateIPAddress(IPAddr)) throw new Exception("IP Address isn't Well Format!");
            string[] astr = new string[4];
            astr = IPAddr.Split('.');
            return MAKELONG(MAKEWORD(byte.Parse(astr[3]), byte.Parse(astr[2])), MAKEWORD(byte.Parse(astr[1]), byte.Parse(astr[0])));
        }

        private System.UInt16 MAKEWORD(byte bLow, byte bHigh)
        {
            return (System.UInt16)(bLow | bHigh << 8);
        }
        private System.UInt32 MAKELONG(System.UInt16 bLow, System.UInt16 bHigh)
        {
            return bLow | ((System.UInt32)bHigh) << 16;
        }
        /// <summary>
        /// 判断是否在Ip 范围中
        /// </summary>
        /// <param name="IPRegion">Ip范围</param>
        /// <param name="IP">Ip字符串</param>
        /// <returns></returns>
        public bool IsInclude(string[] IPRegion, string IP)
        {
            if (IPRegion == null
                || IP == null
                || 0 == IPRegion.Length) return false;

            if (!ValidateIPAddress(IP)) return false;

            if (1 == IPRegion.Length)
            {
                if (!ValidateIPAddress(IPRegion[0])) return false;
                if (0 == Compare(IPRegion[0], IP)) return true;
                return false;
            }

            if (!ValidateIPAddress(IPRegion[0]) || !ValidateIPAddress(IPRegion[1])) return false;

            uint ipv = TransNum(IP);
            uint ipv1 = TransNum(IPRegion[0]);
            uint ipv2 = TransNum(IPRegion[1]);

            if (Math.Min(ipv1, ipv2) < ipv && Math.Max(ipv1, ipv2) > ipv)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 比较两个字符串大小
        /// </summary>
        /// <param name="IP1"></param>
        /// <param name="IP2"></param>
        /// <returns></returns>
        public int Compare(string IP1, string IP2)
        {
            // Unlike IsInclude, this method throws on bad input instead of returning a result.
            if (!ValidateIPAddress(IP1)
                || !ValidateIPAddress(IP2)) throw new Exception("IP Address isn't Well Format!");

            uint uip1 = TransNum(IP1);
            uint uip2 = TransNum(IP2);

            if (uip1 == uip2) return 0;

            return uip1 > uip2 ? 1 : -1;
        }
        #endregion
    }
}
