// Stand-in only: lets the MariaDB stand-in of the program's SQL Server database take the T-SQL
// that UserAuthority.DAL.D_User sends as it is written. UserAuthority.dbHelper.DB passes every
// command through ToMariaDb when the configured provider is MySqlConnector (the stand-in); with
// SQL Server the SQL goes out unchanged. It adapts only what that T-SQL uses and MariaDB does not
// take: "--" comments (MariaDB needs a space after them), several statements with no separator,
// TOP(n) / TOP n, DELETE with no FROM and CONVERT(varchar(n), date, 120).
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace MariaDbStandIn
{
    public static class TSql
    {
        public static string ToMariaDb(string sql)
        {
            // String literals are set aside as \u0001n\u0001 and comments dropped, so the rules
            // below never touch text inside quotes.
            List<string> literals = new List<string>();
            StringBuilder code = new StringBuilder();
            int i = 0;
            while (i < sql.Length)
            {
                if (sql[i] == '\'')
                {
                    int j = i + 1;
                    while (j < sql.Length && (sql[j] != '\'' || (j + 1 < sql.Length && sql[j + 1] == '\'')))
                        j += sql[j] == '\'' ? 2 : 1;
                    j = j < sql.Length ? j + 1 : sql.Length;
                    literals.Add(sql.Substring(i, j - i));
                    code.Append('\u0001').Append(literals.Count - 1).Append('\u0001');
                    i = j;
                }
                else if (i + 1 < sql.Length && sql[i] == '-' && sql[i + 1] == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                }
                else if (i + 1 < sql.Length && sql[i] == '/' && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2);
                    i = end < 0 ? sql.Length : end + 2;
                    code.Append(' ');
                }
                else
                {
                    code.Append(sql[i++]);
                }
            }

            // A line that starts an insert, delete or update after another statement gets a ';'.
            StringBuilder s = new StringBuilder();
            foreach (string line in code.ToString().Split('\n'))
            {
                string before = s.ToString().TrimEnd();
                if (before.Length > 0 && !before.EndsWith(";") && Regex.IsMatch(line, @"^\s*(insert|delete|update)\b", RegexOptions.IgnoreCase))
                    s.Append(';');
                s.Append(line).Append('\n');
            }
            string t = s.ToString();

            t = Regex.Replace(t, @"\bdelete\s+(?!from\b)(?=[\[\w]+\]?\s+where\b)", "delete from ", RegexOptions.IgnoreCase);
            t = Regex.Replace(t, @"\bconvert\s*\(\s*n?varchar\s*\(\s*\d+\s*\)\s*,\s*([^,()]+?)\s*,\s*120\s*\)", "cast($1 as char(19))", RegexOptions.IgnoreCase);

            // TOP n becomes LIMIT n at the end of its own (sub)query.
            Match m;
            while ((m = Regex.Match(t, @"\btop\s*\(\s*(\d+)\s*\)|\btop\s+(\d+)\b", RegexOptions.IgnoreCase)).Success)
            {
                int depth = 0, k = m.Index + m.Length;
                for (; k < t.Length; k++)
                {
                    if (t[k] == '(') depth++;
                    else if (t[k] == ')' && depth-- == 0) break;
                    else if (t[k] == ';' && depth == 0) break;
                }
                string n = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value;
                t = t.Substring(0, m.Index) + t.Substring(m.Index + m.Length, k - m.Index - m.Length) + " limit " + n + t.Substring(k);
            }
            return Regex.Replace(t, "\u0001(\\d+)\u0001", x => literals[int.Parse(x.Groups[1].Value)]);
        }
    }
}
