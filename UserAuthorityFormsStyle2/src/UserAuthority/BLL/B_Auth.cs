/*
 * Wraps data-layer calls for role menus and function rights. It also limits the assignable menus
 * to those the logged-in user holds.
 */
using System.Data;
using System.Linq;
using UserAuthority.Common;
using UserAuthority.DAL;

namespace UserAuthority.BLL
{
    /// <summary>
    /// 角色拥有的菜单与功能权限, 权限初始化
    /// </summary>
    public class B_Auth
    {
        D_Api da = new D_Api();

        /// <summary>
        /// 登录用户可分配的菜单: 其有效角色拥有的菜单; 未拥有菜单pMenuNo(如权限设定M035)时为空表
        /// </summary>
        public DataTable GetLoginRoleAuth(string pMenuNo)
        {
            DataTable dt = da.GetLoginMenus(Mtd.UserName);
            // Menu numbers are trimmed before comparing. When the user lacks pMenuNo, the same
            // table is returned with its rows removed.
            if (!dt.AsEnumerable().Any(r => r["MenuNo"].ToString().Trim() == pMenuNo))
                dt.Clear();
            return dt;
        }

        /// <summary>
        /// 角色拥有的菜单(MenuNo)
        /// </summary>
        public DataTable GetRoleAuthMenuByRole(string pGroupNo)
        {
            return da.GetRoleAuthMenu(pGroupNo);
        }

        /// <summary>
        /// 角色在菜单下的功能权限(AuthNo, ParentAuthNo, AuthType)
        /// </summary>
        public DataTable GetRoleAuthByRole(string pGroupNo, string pMenuNo)
        {
            return da.GetRoleAuth(pGroupNo, pMenuNo);
        }

        /// <summary>
        /// The reset methods return whatever the data layer reports.
        /// </summary>
        public bool ResetSaAuth()
        {
            return da.ResetSaAuth();
        }

        public bool Reset()
        {
            return da.Reset();
        }

        public bool ResetAllRoleHaveMenuAuth()
        {
            return da.ResetAllRoleHaveMenuAuth();
        }
    }
}
