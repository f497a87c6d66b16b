/*
 * Reads the word bank used to translate the UI. It provides every code in every language, the code
 * each control of each group uses, word lists by type and class, and one screen's control texts.
 * Queries that depend on language filter by UserAuthority.Common.Mtd.Language, so results follow
 * the current login language.
 */
using System.Collections.Generic;
using System.Data;
using AutoScale.Model.XML;
using UserAuthority.dbHelper;

namespace AutoScale.BLL
{
    /// <summary>
    /// 字库: 字码与字码群组(t_SYS_WordCode, t_SYS_WordCodeGroup)
    /// </summary>
    public partial class B_WordBank
    {
        /// <summary>
        /// 所有字码, 每种语言一笔
        /// </summary>
        public List<WordCodeModel> GetWordCodeDetail()
        {
            List<WordCodeModel> list = new List<WordCodeModel>();
            // Sorted by code and then language, so all languages of one code stay together in the
            // list.
            DataTable dt = new DB().ExecuteDataTable("SELECT [Code], [LanguageCode], [LanguageText] FROM [t_SYS_WordCode] ORDER BY [Code], [LanguageCode]");
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(new WordCodeModel() { Code = dr["Code"].ToString(), LanguageCode = dr["LanguageCode"].ToString(), LanguageText = dr["LanguageText"].ToString() });
            }
            return list;
        }

        /// <summary>
        /// 各群组的 控件 → 字码
        /// </summary>
        public List<WordCodeGroupModel> GetWordCodeGroupDetail()
        {
            List<WordCodeGroupModel> list = new List<WordCodeGroupModel>();
            DataTable dt = new DB().ExecuteDataTable("SELECT [GroupName], [ControlName], [Code] FROM [t_SYS_WordCodeGroup] ORDER BY [GroupName], [ControlName]");
            WordCodeGroupModel group = null;
            foreach (DataRow dr in dt.Rows)
            {
                // Grouping relies on the ORDER BY: a new group starts whenever GroupName differs
                // from the previous row. For example, rows A, A, B give two groups. Unsorted rows
                // would split a group in two.
                if (group == null || group.GroupName != dr["GroupName"].ToString())
                {
                    group = new WordCodeGroupModel() { GroupName = dr["GroupName"].ToString(), ListWordCodeModels = new List<WordCodeModel>() };
                    list.Add(group);
                }
                // Group entries carry only Code and ControlName; no language text is loaded here.
                group.ListWordCodeModels.Add(new WordCodeModel() { Code = dr["Code"].ToString(), ControlName = dr["ControlName"].ToString() });
            }
            return list;
        }

        /// <summary>
        /// 一类词条(如 Units, DateRange)的当前语言文字: WordCode, WordName(按 SortNo); WordCode 不为空时只取这一笔
        /// </summary>
        public DataTable GetWords(string WordType, int WordClass, string WordCode = null)
        {
            DB db = new DB();
            // The IS NULL test lets the default null WordCode return the whole list, while a given
            // code narrows the result to that entry.
            return db.ExecuteDataTable("SELECT [WordCode], [WordName] FROM [t_Words] WHERE [WordType] = @WordType AND [WordClass] = @WordClass AND [LanguageCode] = @LanguageCode AND (@WordCode IS NULL OR [WordCode] = @WordCode) ORDER BY [SortNo]",
                db.CreateParameter("@WordType", WordType), db.CreateParameter("@WordClass", WordClass),
                db.CreateParameter("@LanguageCode", UserAuthority.Common.Mtd.Language), db.CreateParameter("@WordCode", WordCode));
        }

        /// <summary>
        /// 一个画面(群组)的控件文字, 取当前语言: ControlName, Code, ControlText
        /// </summary>
        public DataTable GetMultiLanguageWords(string GroupName)
        {
            DB db = new DB();
            // The inner join drops controls whose code has no text in the current language, so
            // those controls get no row rather than an empty text.
            return db.ExecuteDataTable("SELECT g.[ControlName], g.[Code], w.[LanguageText] AS [ControlText] FROM [t_SYS_WordCodeGroup] g INNER JOIN [t_SYS_WordCode] w ON w.[Code] = g.[Code] WHERE g.[GroupName] = @GroupName AND w.[LanguageCode] = @LanguageCode",
                db.CreateParameter("@GroupName", GroupName), db.CreateParameter("@LanguageCode", UserAuthority.Common.Mtd.Language));
        }
    }
}
