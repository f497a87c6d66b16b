/*
 * Looks up a message text by status code and language code in Mtd.dicMessage, which is filled when
 * an EncryptDogHelper is constructed. Any miss returns an empty string.
 */
using System;
using System.Linq;

using System.Windows.Forms;


namespace WinSoftEncrypt
{
    /// <summary>
    /// <para>====================================================================</para>
    /// <para>加密狗提示信息处理类（执行读取加密狗提示信息）</para>
    /// <para>====================================================================</para>
    /// </summary>
    public class EncryptDogMessage
    {

        #region 【GetLanguageMessageText 根据字词编码 获取提示信息】
        /// <summary>
        /// 功能描述：根据提示信息编码 获取提示信息
        /// </summary>
        /// <param name="EncryptDogStatus">加密狗状态枚举 EncryptDogStatus</param>
        /// <param name="pLanguageCode">语言编码pLanguageCode（可空，为空时读取系统默认语言环境）</param>
        /// <returns></returns>
        //有返回值 
        public static string GetLanguageMessageText(string EncryptDogStatus, string pLanguageCode = "")
        {
            string txt = string.Empty;
            try
            {
                var dicMessage = Mtd.dicMessage;
                // Before the table is loaded, or when it is empty, the result is "". A null status
                // throws NullReferenceException on ToString.
                if (string.IsNullOrWhiteSpace(EncryptDogStatus.ToString()) || dicMessage == null || dicMessage.Count == 0)
                {
                    return "";
                }
                // An omitted language falls back to the UI culture name captured at construction,
                // such as "zh-CN".
                if (string.IsNullOrWhiteSpace(pLanguageCode))
                {
                    pLanguageCode = Mtd.Language;
                }
                // When no key matches, FirstOrDefault yields a default KeyValuePair whose Value is
                // null. That null leads to the empty result below.
                var dicLanguage = dicMessage
                    .Where(q => q.Key.Equals(EncryptDogStatus.ToString()))
                    .FirstOrDefault().Value;
                if (dicLanguage == null)
                    return txt;
                var query = dicLanguage
                    .AsEnumerable()
                    .Where(qq => qq.Key.Equals(pLanguageCode));
                // The language match is exact and case-sensitive, with no fallback from "zh-CN" to
                // "zh". For example, with {"E1": {"en-US": "Missing"}}, calling ("E1", "zh-CN")
                // returns "".
                if (query != null && query.FirstOrDefault().Value != null)
                    txt = query.FirstOrDefault().Value.ToString();
            }
            catch
            {
                throw;
            }
            return txt;
        }


        #endregion

    }

}
