using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Common
{
    /// <summary>
    /// INI 文件读写(如程序目录下 Inertia.ini): [节] 下的 键=值 行。
    /// 与 Windows 的 GetPrivateProfileString / WritePrivateProfileString 一样: 节名与键名不分大小写,
    /// 读不到时返回空字符串, 写入 null 值时删除该键; 用托管代码读写, 在没有该 API 的系统上也能用。
    /// </summary>
    public class INIHelper
    {
        /// <summary>
        /// 读取 [section] 中 key 的值; 文件、节或键不存在时返回 ""
        /// </summary>
        public static string Read(string section, string key, string filePath)
        {
            if (!File.Exists(filePath)) return "";
            string[] lines = File.ReadAllLines(filePath, Encoding.Default);
            int end;
            int at = FindKey(lines, section, key, out end);
            return at < 0 ? "" : lines[at].Substring(lines[at].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// 写入 [section] 中 key 的值, 节或键不存在时添加, 文件不存在时创建; value 为 null 时删除该键
        /// </summary>
        public static void Write(string section, string key, string value, string filePath)
        {
            List<string> lines = new List<string>(File.Exists(filePath) ? File.ReadAllLines(filePath, Encoding.Default) : new string[0]);
            int end;
            int at = FindKey(lines.ToArray(), section, key, out end);
            if (at >= 0)
            {
                if (value == null) lines.RemoveAt(at);
                else lines[at] = key + "=" + value;
            }
            else if (value != null)
            {
                if (end < 0)
                {
                    lines.Add("[" + section + "]");
                    end = lines.Count;
                }
                // 新键放在该节最后一个非空行之后
                while (end > 0 && lines[end - 1].Trim().Length == 0) end--;
                lines.Insert(end, key + "=" + value);
            }
            else return;
            File.WriteAllLines(filePath, lines.ToArray(), Encoding.Default);
        }

        /// <summary>
        /// 返回 [section] 中 key 所在行号(没有时 -1); sectionEnd 为该节结束处的行号(没有该节时 -1)
        /// </summary>
        private static int FindKey(string[] lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            int found = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Length; i++)
            {
                string s = lines[i].Trim();
                if (s.StartsWith("[") && s.IndexOf(']') > 0)
                {
                    if (inSection) return found;
                    inSection = string.Equals(s.Substring(1, s.IndexOf(']') - 1).Trim(), section, StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection && found < 0 && s.IndexOf('=') > 0 && string.Equals(s.Substring(0, s.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    found = i;
                }
                if (inSection) sectionEnd = i + 1;
            }
            return found;
        }
    }
}
