/*
 * Looks up the text of one word code in the current login language.
 */
using UserAuthority.dbHelper;

namespace AutoScale.BLL
{
    public partial class B_WordBank
    {
        /// <summary>
        /// 一个字码在当前语言的文字; 没有时为空字符串
        /// </summary>
        public string GetLanguageTextByWordCode(string Code)
        {
            DB db = new DB();
            object text = db.ExecuteScalar("SELECT [LanguageText] FROM [t_SYS_WordCode] WHERE [Code] = @Code AND [LanguageCode] = @LanguageCode",
                db.CreateParameter("@Code", Code), db.CreateParameter("@LanguageCode", UserAuthority.Common.Mtd.Language));
            // A missing row gives null, and a stored NULL gives DBNull, whose ToString is empty.
            // Both end as an empty string.
            return text == null ? "" : text.ToString();
        }
    }
}
