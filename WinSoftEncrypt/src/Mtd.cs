using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace WinSoftEncrypt
{
    /// <summary>
    /// <para>====================================================================</para>
    /// <para>加密狗公共变量（VendorCode、语言环境、提示信息XML）</para>
    /// <para>====================================================================</para>
    /// </summary>
    public class Mtd
    {
        /// <summary>
        /// 授权写入的 VendorCode（EncryptDogHelper 从嵌入资源读取）
        /// </summary>
        public static string VendorCode = string.Empty;

        /// <summary>
        /// 平台当前语言环境，例如 zh-CN、en-US
        /// </summary>
        public static string Language = string.Empty;

        /// <summary>
        /// 提示信息XML文件路径（不存在时由 EncryptDogHelper 创建）
        /// </summary>
        public static string filePathMessage = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MultiLanguageXML", "EncryptDogMessage.xml");

        /// <summary>
        /// 已加载的提示信息XML
        /// </summary>
        public static XmlDocument xmlDocMessage = null;

        /// <summary>
        /// 提示信息：状态编码 → (语言编码 → 提示信息)
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> dicMessage = null;
    }
}
