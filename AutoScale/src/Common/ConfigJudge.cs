using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace Common
{
    /// <summary>
    /// 判断配置项: 空斗校秤模式(XML\EmptyBucketCheckScaleMode.xml 保存最近一次空斗校秤是否全部合格)
    /// 与打印 CSV 输出路径
    /// </summary>
    public class ConfigJudge
    {
        private const string EmptyBucketCheckXml = "EmptyBucketCheckScaleMode";

        /// <summary>
        /// 保存空斗校秤结果: true 全部秤合格, false 未校秤或有不合格(程序启动时也重置为 false)
        /// </summary>
        public static void SaveEmptyBucketCheckScaleMode(bool isCheckOK)
        {
            Dictionary<string, string> nodes = new Dictionary<string, string>();
            nodes.Add("CheckOK", isCheckOK ? "Y" : "N");
            XMLHelper.SaveXMLNodesValue(EmptyBucketCheckXml, nodes);
        }

        /// <summary>
        /// 空斗校秤模式是否生效: 模式以 "1" 开头(开启)且没有保存合格的校秤结果时返回 true, 此时不允许启动
        /// </summary>
        public static bool GetEmptyBucketCheckScaleMode(string emptyBucketCheckScaleMode)
        {
            if (string.IsNullOrEmpty(emptyBucketCheckScaleMode) || !emptyBucketCheckScaleMode.StartsWith("1")) return false;
            DataTable dt = XMLHelper.GetXmlToDataTable(EmptyBucketCheckXml);
            return dt == null || dt.Rows.Count == 0 || dt.Rows[0]["CheckOK"].ToString() != "Y";
        }

        /// <summary>
        /// 打印 CSV 输出目录: 配置了就用配置的目录, 否则为程序目录下 OutputPrintCsv
        /// </summary>
        public static string GetOutputPrintCsvPath(string outputPrintCsvPath)
        {
            return string.IsNullOrWhiteSpace(outputPrintCsvPath) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OutputPrintCsv") : outputPrintCsvPath.Trim();
        }
    }
}
