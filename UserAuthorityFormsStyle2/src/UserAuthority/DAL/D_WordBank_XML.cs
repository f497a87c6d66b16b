/*
 * Loads a multilingual XML word bank into a flat table with one row per Word element, each row
 * repeating its parent WordCode's Code.
 */
using System.Data;
using System.IO;
using System.Xml;

namespace UserAuthority.DAL
{
    /// <summary>
    /// XML词库: &lt;WordCode Code="..."&gt;&lt;Word LanguageCode="..." LanguageText="..."/&gt;&lt;/WordCode&gt;
    /// </summary>
    public class D_WordBank_XML : D_Common
    {
        /// <summary>
        /// 读取XML词库到表(WordCode, LanguageCode, LanguageText); 文件不存在时为空表
        /// </summary>
        public void _ReadXmlToDtMultiWordBank(string pFilePath, ref DataTable pDt)
        {
            pDt = new DataTable();
            pDt.Columns.Add("WordCode");
            pDt.Columns.Add("LanguageCode");
            pDt.Columns.Add("LanguageText");
            // A missing file gives back the empty three-column table instead of an error, so
            // callers always get the columns.
            if (!File.Exists(pFilePath)) return;

            XmlDocument myDoc = new XmlDocument();
            // With no resolver, external DTDs or entities named in the file are not fetched.
            myDoc.XmlResolver = null;
            myDoc.Load(pFilePath);
            foreach (XmlElement elCode in myDoc.DocumentElement.GetElementsByTagName("WordCode"))
            {
                foreach (XmlNode cn in elCode.ChildNodes)
                {
                    XmlElement childEl = cn as XmlElement;
                    // Only element children count, so text and comment nodes are skipped; a
                    // missing attribute gives an empty string.
                    if (childEl != null)
                        pDt.Rows.Add(elCode.GetAttribute("Code"), childEl.GetAttribute("LanguageCode"), childEl.GetAttribute("LanguageText"));
                }
            }
        }
    }
}
