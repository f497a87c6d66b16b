/*
 * Loads menus, authority items, menu authorities and the word bank into the static Mtd fields, so
 * constructing a B_Menu refreshes all of them before any form reads Mtd.
 */
using UserAuthority.Common;
using UserAuthority.DAL;

namespace UserAuthority.BLL
{
    /// <summary>
    /// 菜单: 新建时载入菜单、功能权限项、菜单功能表与词库到Mtd
    /// </summary>
    public class B_Menu
    {
        public B_Menu()
        {
            LoadMenu();
        }

        public void LoadMenu()
        {
            D_Api da = new D_Api();
            Mtd.dtMenu = da.GetMenu();
            // Mtd.UseXml picks the source only for authority items and menu authorities; menus and
            // the word bank always come from the database.
            if (Mtd.UseXml)
            {
                Mtd.dtAuthority = da._ReadXmlToDt(Mtd.xmlFilePathAuthority);
                Mtd.dtMenuAuth = da._ReadXmlToDt(Mtd.xmlFilePathMenuAuth);
            }
            else
            {
                Mtd.dtAuthority = da.GetAuthority();
                Mtd.dtMenuAuth = da.GetMenuAuthority();
            }
            Mtd.dtMultiLanguageWordBank = da.GetWordBank();
        }
    }
}
