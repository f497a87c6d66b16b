/*
 * Returns display text in the current language, Mtd.Language. Text for a form is fetched from the
 * database on each call, and text for a single word code comes from the word bank cached in Mtd.
 */
using System.Data;
using UserAuthority.Common;
using UserAuthority.DAL;

namespace UserAuthority.BLL
{
    /// <summary>
    /// 词库: 窗体控件与菜单在当前语言下的文字
    /// </summary>
    public class B_WordBank
    {
        /// <summary>
        /// 窗体各控件在当前语言下的文字: ControlName, ControlText
        /// </summary>
        public DataTable GetMultiLanguageWords(string pFormName)
        {
            return new D_Api().GetFormWords(pFormName, Mtd.Language);
        }

        /// <summary>
        /// 词库(Mtd.dtMultiLanguageWordBank)中WordCode在当前语言下的文字, 没有时为null
        /// </summary>
        public string GetWordText(string pWordCode)
        {
            // A linear scan where the first row matching both code and language wins. The result
            // is null when LoadMenu hasn't filled the bank yet or nothing matches.
            if (Mtd.dtMultiLanguageWordBank == null) return null;
            foreach (DataRow dr in Mtd.dtMultiLanguageWordBank.Rows)
            {
                if (dr["WordCode"].ToString() == pWordCode && dr["LanguageCode"].ToString() == Mtd.Language)
                    return dr["LanguageText"].ToString();
            }
            return null;
        }
    }
}
