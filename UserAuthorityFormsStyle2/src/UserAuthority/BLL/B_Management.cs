/*
 * Passes role changes to menus and function rights on to the data layer, looking up each right's
 * type in the cached menu-function table.
 */
using System;
using System.Data;
using UserAuthority.Common;
using UserAuthority.DAL;

namespace UserAuthority.BLL
{
    /// <summary>
    /// 权限设定: 赋予或取消角色的菜单与功能权限
    /// </summary>
    public class B_Management
    {
        D_Api da = new D_Api();

        /// <summary>
        /// pFlag: 1 赋予, 2 取消(连同该菜单下的功能权限)
        /// </summary>
        public void UpdateGroupMenu(string pGroupNo, string pMenuNo, int pFlag)
        {
            da.UpdateGroupMenu(pGroupNo, pMenuNo, pFlag);
        }

        /// <summary>
        /// pFlag: 1 赋予, 2 取消; 权限类型取自菜单功能表(Mtd.dtMenuAuth)
        /// </summary>
        public void UpdateGroupAuth(string pGroupNo, string pMenuNo, string pAuthNo, int pFlag, string pParentAuthNo)
        {
            // Stays 0 when no row matches the menu and right. Otherwise the first matching row
            // wins, with both keys trimmed before comparing.
            int authType = 0;
            foreach (DataRow dr in Mtd.dtMenuAuth.Rows)
            {
                if (dr["MenuNo"].ToString().Trim() == pMenuNo && dr["AuthNo"].ToString().Trim() == pAuthNo)
                {
                    authType = Convert.ToInt32(dr["AuthType"]);
                    break;
                }
            }
            da.UpdateGroupAuth(pGroupNo, pMenuNo, pAuthNo, pFlag, pParentAuthNo, authType);
        }
    }
}
