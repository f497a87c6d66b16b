/*
 * Converts between DataTable and comma-separated text. Save writes a header of column captions and
 * then one line per row, quoting each cell through ToCell. OpenCSV reads the whole file, splits it
 * character by character into fields, and hands each finished line to AddRow. AddRow turns the
 * first non-blank line into column names and every later line into a data row, so every value read
 * back is a string.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace Common
{
    /// <summary>
    /// CSV 文件与 DataTable 互转: 第一行为列标题(写出时用列的 Caption); 含逗号、引号或换行的值加双引号,
    /// 值中的引号写成两个
    /// </summary>
    public class CSVFileHelper
    {
        /// <summary>
        /// 以 UTF-8(带 BOM, Excel 可直接打开)保存, 目录不存在时创建
        /// </summary>
        public void SaveCSV(DataTable dt, string fullPath)
        {
            Save(dt, fullPath, Encoding.UTF8);
        }

        /// <summary>
        /// 以系统默认编码(中文 Windows 为 GBK)保存, 目录不存在时创建
        /// </summary>
        public void SaveCSV_EncodingDefault(DataTable dt, string fullPath)
        {
            Save(dt, fullPath, Encoding.Default);
        }

        /// <summary>
        /// 读取 CSV 为表, 列名取第一行, 值均为字符串; 有 BOM 时按 BOM 的编码读, 否则按系统默认编码
        /// </summary>
        public DataTable OpenCSV(string filePath)
        {
            DataTable dt = new DataTable();
            string text;
            // The true flag lets a byte-order mark override Encoding.Default, so files written by
            // SaveCSV are read back as UTF-8.
            using (StreamReader sr = new StreamReader(filePath, Encoding.Default, true))
            {
                text = sr.ReadToEnd();
            }
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i <= text.Length; i++)
            {
                // 文本末尾当作一个换行, 结束最后一行
                char c = i < text.Length ? text[i] : '\n';
                // The i < text.Length test leaves quoted mode at the appended end newline, so an
                // unclosed quote still ends the last line. Inside quotes a doubled quote yields
                // one quote: "b,""c""" reads as b,"c".
                if (quoted && i < text.Length)
                {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',' || c == '\n')
                {
                    fields.Add(field.ToString());
                    field.Length = 0;
                    if (c == '\n')
                    {
                        AddRow(dt, fields);
                        fields.Clear();
                    }
                }
                else if (c != '\r') field.Append(c);
            }
            return dt;
        }

        private static void AddRow(DataTable dt, List<string> fields)
        {
            // A lone empty field comes from a blank line or from the end newline after a final
            // line break, and is skipped. A repeated heading makes Columns.Add throw.
            if (fields.Count == 1 && fields[0].Length == 0) return;
            if (dt.Columns.Count == 0)
            {
                foreach (string name in fields) dt.Columns.Add(name);
                return;
            }
            DataRow dr = dt.NewRow();
            // Fields past the column count are dropped, and columns without a field stay DBNull.
            for (int i = 0; i < fields.Count && i < dt.Columns.Count; i++) dr[i] = fields[i];
            dt.Rows.Add(dr);
        }

        private static void Save(DataTable dt, string fullPath, Encoding encoding)
        {
            string dir = Path.GetDirectoryName(fullPath);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            using (StreamWriter sw = new StreamWriter(fullPath, false, encoding))
            {
                List<string> cells = new List<string>();
                foreach (DataColumn dc in dt.Columns) cells.Add(ToCell(dc.Caption));
                sw.WriteLine(string.Join(",", cells.ToArray()));
                foreach (DataRow dr in dt.Rows)
                {
                    cells.Clear();
                    foreach (DataColumn dc in dt.Columns) cells.Add(ToCell(dr[dc].ToString()));
                    sw.WriteLine(string.Join(",", cells.ToArray()));
                }
            }
        }

        private static string ToCell(string value)
        {
            // For example, say "hi" becomes "say ""hi""" and a value with a comma is wrapped in
            // quotes, while plain values are written unchanged.
            return value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
