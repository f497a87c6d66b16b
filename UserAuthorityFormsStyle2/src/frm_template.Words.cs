/*
 * Looks up the text whose ControlName equals pCode in the form's table dtLang, returning the first
 * row's ControlText, or pDefaultText when no row matches.
 */
using System.Data;

namespace UserAuthority.FormsStyle2
{
    public partial class frm_template
    {
        /// <summary>
        /// 窗体词库(dtLang)中pCode的文字, 没有时为pDefaultText
        /// </summary>
        protected string GetWord(string pCode, string pDefaultText)
        {
            DataRow[] dr = dtLang.Select("ControlName='" + pCode + "'");
            return dr.Length > 0 ? dr[0]["ControlText"].ToString() : pDefaultText;
        }
    }
}
