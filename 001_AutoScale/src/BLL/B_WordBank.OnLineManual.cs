using UserAuthority.dbHelper;

namespace AutoScale.BLL
{
    public partial class B_WordBank
    {
        /// <summary>
        /// 字码在目前语言的文字(t_SYS_WordCode); 没有时为空字串
        /// </summary>
        public string GetLanguageTextByWordCode(string Code)
        {
            DB db = new DB();
            object text = db.ExecuteScalar("SELECT [LanguageText] FROM [t_SYS_WordCode] WHERE [Code] = @Code AND [LanguageCode] = @LanguageCode",
                db.CreateParameter("@Code", Code), db.CreateParameter("@LanguageCode", UserAuthority.Common.Mtd.Language));
            return text == null ? string.Empty : text.ToString();
        }
    }
}
