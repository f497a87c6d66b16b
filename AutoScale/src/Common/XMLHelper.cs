/*
 * Reads and writes small parameter files kept in the XML folder beside the program. Both methods
 * build the same path from the file name, so a file saved by SaveXMLNodesValue is the one
 * GetXmlToDataTable reads back. The root element is named after the file, and each child element
 * holds one parameter value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;

namespace Common
{
    /// <summary>
    /// 程序目录下 XML\名称.xml 配置文件: 根节点与文件同名, 其下每个子节点是一项参数, 如
    /// &lt;ManualScaleParam&gt;&lt;ZeroUpperlimit&gt;0.5&lt;/ZeroUpperlimit&gt;...&lt;/ManualScaleParam&gt;
    /// </summary>
    public class XMLHelper
    {
        private static string GetXmlPath(string xmlName)
        {
            return Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XML"), xmlName + ".xml");
        }

        /// <summary>
        /// 读取 XML\xmlName.xml 为表: 每个参数一列, 值在第一行; 文件不存在时返回 null
        /// </summary>
        public static DataTable GetXmlToDataTable(string xmlName)
        {
            string path = GetXmlPath(xmlName);
            if (!File.Exists(path)) return null;
            DataSet ds = new DataSet();
            ds.ReadXml(path);
            // Also null when ReadXml infers no table, for example from an empty root element.
            return ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        /// <summary>
        /// 把各参数值写入 XML\xmlName.xml 中同名的节点, 节点或文件不存在时添加
        /// </summary>
        public static void SaveXMLNodesValue(string xmlName, Dictionary<string, string> nodesValue)
        {
            string path = GetXmlPath(xmlName);
            XmlDocument doc = new XmlDocument();
            if (File.Exists(path))
            {
                doc.Load(path);
            }
            else
            {
                // Save would fail if the XML folder did not exist yet, so the folder is created
                // first.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
                doc.AppendChild(doc.CreateElement(xmlName));
            }
            foreach (KeyValuePair<string, string> kv in nodesValue)
            {
                // The indexer finds the first child element with that name. A missing one is
                // appended, so a new key grows the file rather than failing.
                XmlNode node = doc.DocumentElement[kv.Key];
                if (node == null) node = doc.DocumentElement.AppendChild(doc.CreateElement(kv.Key));
                node.InnerText = kv.Value;
            }
            doc.Save(path);
        }
    }
}
