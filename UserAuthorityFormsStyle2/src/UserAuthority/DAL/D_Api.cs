/*
 * Data access for login, menus, authority items, group permissions, the word bank and bulk resets
 * of permissions. Queries go through one DB helper per instance and use named parameters. Several
 * queries splice in the LoginGroups text, which expects an @user parameter, so every query using
 * it must supply one. Group permission rows are edited one at a time by UpdateGroupMenu and
 * UpdateGroupAuth, and the reset methods rebuild them wholesale from t_SYS_Menu and
 * t_SYS_MenuAuthority.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using UserAuthority.Model;

namespace UserAuthority.DAL
{
    /// <summary>
    /// 登录、菜单、角色权限与词库的数据访问.
    /// t_SYS_UserGroupAuthority 中 AuthNo 为 '0' 的行表示角色拥有该菜单本身, 其他行为菜单下的功能权限.
    /// </summary>
    public class D_Api : D_Common
    {
        /// <summary>
        /// 登录、注销后通知窗体刷新权限
        /// </summary>
        public delegate void DelegEvent(string[] p);
        /// <summary>
        /// 菜单点击: 菜单编号与登录用户在该菜单下的功能权限
        /// </summary>
        public delegate void MenuClickDelegEvent(string MenuNo, List<AuthModel> ListAuth);

        UserAuthority.dbHelper.DB db = new UserAuthority.dbHelper.DB();

        // 用户(@user)所在的有效角色
        private const string LoginGroups = @"select A.[UserGroupNo] from [t_SYS_UserGroupMapping] A
 join [t_SYS_UserGroup] B on A.[UserGroupNo] = B.[UserGroupNo]
 where A.[UserName] = @user and B.[IsValid] = 1";

        // 新建sa的全部权限: 每个菜单及其全部功能
        private const string SaAllAuth = @"insert into [t_SYS_UserGroupAuthority] ([UserGroupNo], [MenuNo], [AuthNo], [ParentAuthNo], [AuthType], [CreateTime])
 select 'sa', [MenuNo], '0', '0', 0, getdate() from [t_SYS_Menu]
 union all select 'sa', [MenuNo], [AuthNo], [ParentAuthNo], [AuthType], getdate() from [t_SYS_MenuAuthority]";

        // 默认角色(sa)以外的角色
        private const string OtherGroups = "select [UserGroupNo] from [t_SYS_UserGroup] where [IsDefault] = 0";

        // 默认角色(sa)的用户
        private const string DefaultUsers = @"select u.{0} from [t_SYS_User] u join [t_SYS_UserGroup] g on u.[UserGroupNo] = g.[UserGroupNo] where g.[IsDefault] = 1";

        public DataTable Login(string pUserName, string pPassword)
        {
            // Name and password must match exactly and IsValid must be 1, so zero rows means the
            // login failed. B_User.Login reads UserNo, UserName, UserNickName and UserGroupNo from
            // the first row.
            return db.ExecuteDataTable("select * from [t_SYS_User] where [UserName] = @user and [Password] = @pwd and [IsValid] = 1",
                db.CreateParameter("@user", pUserName), db.CreateParameter("@pwd", pPassword));
        }

        #region 菜单、功能权限项与字库(t_SYS_WordCode, t_SYS_WordCodeGroup)
        public DataTable GetMenu()
        {
            return db.ExecuteDataTable("select * from [t_SYS_Menu] order by [SortNo]");
        }

        /// <summary>
        /// 功能权限项, 每个AuthNo一行
        /// </summary>
        public DataTable GetAuthority()
        {
            // Grouping by AuthNo collapses duplicate items into one row, with each column taking
            // its maximum. For example, D_User.AddGroup inserts a group's number twice, with
            // AuthType 2 and 0, and this query returns a single row for it with AuthType 2.
            return db.ExecuteDataTable(@"select [AuthNo], max([Notes]) as [DefaultText], max([AuthType]) as [AuthType], max([WordCode]) as [WordCode]
 from [t_SYS_UserAuthority] group by [AuthNo]");
        }

        public DataTable GetMenuAuthority()
        {
            return db.ExecuteDataTable("select [MenuNo], [AuthNo], [AuthType], [ParentAuthNo] from [t_SYS_MenuAuthority]");
        }

        public DataTable GetWordBank()
        {
            return db.ExecuteDataTable("select [Code] as [WordCode], [LanguageCode], [LanguageText] from [t_SYS_WordCode]");
        }

        /// <summary>
        /// 窗体(字码群组名为窗体名)各控件在指定语言下的文字: ControlName, ControlText
        /// </summary>
        public DataTable GetFormWords(string pFormName, string pLanguage)
        {
            // This is an inner join, so a control whose code has no text in pLanguage is left out
            // of the result rather than returned with a null.
            return db.ExecuteDataTable(@"select g.[ControlName], w.[LanguageText] as [ControlText] from [t_SYS_WordCodeGroup] g
 join [t_SYS_WordCode] w on g.[Code] = w.[Code]
 where g.[GroupName] = @form and w.[LanguageCode] = @lang",
                db.CreateParameter("@form", pFormName), db.CreateParameter("@lang", pLanguage));
        }
        #endregion

        #region 用户、角色的权限
        /// <summary>
        /// 用户所在有效角色拥有的菜单
        /// </summary>
        public DataTable GetLoginMenus(string pUserName)
        {
            // Selecting menus with in returns each menu once, even when several of the user's
            // groups hold it, sorted by SortNo. Groups that are invalid or not mapped to the user
            // contribute nothing.
            return db.ExecuteDataTable(@"select * from [t_SYS_Menu] where [MenuNo] in (
 select [MenuNo] from [t_SYS_UserGroupAuthority] where [AuthNo] = '0' and [UserGroupNo] in (" + LoginGroups + @"))
 order by [SortNo]", db.CreateParameter("@user", pUserName));
        }

        /// <summary>
        /// 用户所在有效角色在菜单下的功能权限
        /// </summary>
        public DataTable GetAuthByMenuNo(string pUserName, string pMenuNo)
        {
            // Distinct merges the same AuthNo granted through more than one of the user's groups.
            // Menu rows are excluded, so only function authorities remain.
            return db.ExecuteDataTable(@"select distinct [AuthNo] from [t_SYS_UserGroupAuthority]
 where [MenuNo] = @menu and [AuthNo] <> '0' and [UserGroupNo] in (" + LoginGroups + ")",
                db.CreateParameter("@menu", pMenuNo), db.CreateParameter("@user", pUserName));
        }

        public DataTable GetRoleAuthMenu(string pGroupNo)
        {
            return db.ExecuteDataTable("select [MenuNo] from [t_SYS_UserGroupAuthority] where [UserGroupNo] = @group and [AuthNo] = '0'",
                db.CreateParameter("@group", pGroupNo));
        }

        public DataTable GetRoleAuth(string pGroupNo, string pMenuNo)
        {
            return db.ExecuteDataTable(@"select [AuthNo], [ParentAuthNo], [AuthType] from [t_SYS_UserGroupAuthority]
 where [UserGroupNo] = @group and [MenuNo] = @menu and [AuthNo] <> '0'",
                db.CreateParameter("@group", pGroupNo), db.CreateParameter("@menu", pMenuNo));
        }

        /// <summary>
        /// 赋予(pFlag=1)或取消(其他)角色的菜单; 取消时该菜单下的功能权限一并取消
        /// </summary>
        public void UpdateGroupMenu(string pGroupNo, string pMenuNo, int pFlag)
        {
            // Granting deletes only the existing '0' row before reinserting it, so repeated grants
            // leave one row and keep the function authorities. Revoking drops that clause and
            // deletes every row of the group under the menu. Example: group G holds rows '0', A1
            // and A2 under M001; pFlag 1 leaves all three, and pFlag 0 leaves none.
            db.ExecuteNonQuery("delete from [t_SYS_UserGroupAuthority] where [UserGroupNo] = @group and [MenuNo] = @menu" + (pFlag == 1 ? " and [AuthNo] = '0'" : ""),
                db.CreateParameter("@group", pGroupNo), db.CreateParameter("@menu", pMenuNo));
            if (pFlag == 1)
                db.ExecuteNonQuery(@"insert into [t_SYS_UserGroupAuthority] ([UserGroupNo], [MenuNo], [AuthNo], [ParentAuthNo], [AuthType], [CreateTime])
 values (@group, @menu, '0', '0', 0, getdate())",
                    db.CreateParameter("@group", pGroupNo), db.CreateParameter("@menu", pMenuNo));
        }

        /// <summary>
        /// 赋予(pFlag=1)或取消(其他)角色在菜单下的一项功能权限
        /// </summary>
        public void UpdateGroupAuth(string pGroupNo, string pMenuNo, string pAuthNo, int pFlag, string pParentAuthNo, int pAuthType)
        {
            // The row is deleted whatever pFlag is, so a grant replaces an identical row instead
            // of duplicating it, and a revoke simply ends here. ParentAuthNo is part of the match,
            // so the same AuthNo under a different parent is a separate row.
            db.ExecuteNonQuery(@"delete from [t_SYS_UserGroupAuthority]
 where [UserGroupNo] = @group and [MenuNo] = @menu and [AuthNo] = @auth and [ParentAuthNo] = @parent",
                db.CreateParameter("@group", pGroupNo), db.CreateParameter("@menu", pMenuNo),
                db.CreateParameter("@auth", pAuthNo), db.CreateParameter("@parent", pParentAuthNo));
            if (pFlag == 1)
                db.ExecuteNonQuery(@"insert into [t_SYS_UserGroupAuthority] ([UserGroupNo], [MenuNo], [AuthNo], [ParentAuthNo], [AuthType], [CreateTime])
 values (@group, @menu, @auth, @parent, @type, getdate())",
                    db.CreateParameter("@group", pGroupNo), db.CreateParameter("@menu", pMenuNo), db.CreateParameter("@auth", pAuthNo),
                    db.CreateParameter("@parent", pParentAuthNo), db.CreateParameter("@type", pAuthType));
        }
        #endregion

        #region 初始化
        /// <summary>
        /// sa重新拥有全部菜单和功能权限
        /// </summary>
        public bool ResetSaAuth()
        {
            ArrayList sqlList = new ArrayList();
            // Every 'sa' row is removed before SaAllAuth reinserts one '0' row per menu and one
            // row per menu authority item, so running this twice gives the same result.
            sqlList.Add("delete from [t_SYS_UserGroupAuthority] where [UserGroupNo] = 'sa'");
            sqlList.Add(SaAllAuth);
            return db.ExecuteSqlTran_1(sqlList);
        }

        /// <summary>
        /// 恢复出厂设置: 只留默认角色(sa)及其用户, sa拥有全部权限
        /// </summary>
        public bool Reset()
        {
            ArrayList sqlList = new ArrayList();
            // Authority items and menu authorities whose AuthNo is a non-default group number are
            // the ones D_User.AddGroup creates for each group. They are queued first, while
            // OtherGroups can still find those groups.
            sqlList.Add("delete from [t_SYS_UserAuthority] where [AuthNo] in (" + OtherGroups + ")");
            sqlList.Add("delete from [t_SYS_MenuAuthority] where [AuthNo] in (" + OtherGroups + ")");
            sqlList.Add("delete from [t_SYS_UserGroupAuthority]");
            sqlList.Add("delete from [t_SYS_UserFinger] where [UserNo] not in (" + string.Format(DefaultUsers, "[UserNo]") + ")");
            // A mapping is deleted if it points to a non-default group or belongs to a user
            // outside the default group. string.Format fills DefaultUsers with the column to
            // compare.
            sqlList.Add("delete from [t_SYS_UserGroupMapping] where [UserGroupNo] in (" + OtherGroups + ") or [UserName] not in (" + string.Format(DefaultUsers, "[UserName]") + ")");
            // The is null test is needed because null not in (...) is never true in SQL, so users
            // without a group would otherwise survive.
            sqlList.Add("delete from [t_SYS_User] where [UserGroupNo] is null or [UserGroupNo] not in (select [UserGroupNo] from [t_SYS_UserGroup] where [IsDefault] = 1)");
            // Groups are queued for deletion only after every statement above that looks them up
            // through OtherGroups.
            sqlList.Add("delete from [t_SYS_UserGroup] where [IsDefault] = 0");
            sqlList.Add(SaAllAuth);
            return db.ExecuteSqlTran_1(sqlList);
        }

        /// <summary>
        /// 每个角色重新拥有其菜单下的全部功能权限
        /// </summary>
        public bool ResetAllRoleHaveMenuAuth()
        {
            ArrayList sqlList = new ArrayList();
            // Removing every function authority row first keeps the insert below from duplicating
            // rows. The '0' menu rows stay and drive that insert.
            sqlList.Add("delete from [t_SYS_UserGroupAuthority] where [AuthNo] <> '0'");
            // For every menu a group holds, all of that menu's t_SYS_MenuAuthority rows are copied
            // to the group. Example: group G holds M001, which has items A1 and A2, so G ends with
            // M001/'0', M001/A1 and M001/A2.
            sqlList.Add(@"insert into [t_SYS_UserGroupAuthority] ([UserGroupNo], [MenuNo], [AuthNo], [ParentAuthNo], [AuthType], [CreateTime])
 select g.[UserGroupNo], a.[MenuNo], a.[AuthNo], a.[ParentAuthNo], a.[AuthType], getdate()
 from [t_SYS_UserGroupAuthority] g join [t_SYS_MenuAuthority] a on a.[MenuNo] = g.[MenuNo] where g.[AuthNo] = '0'");
            return db.ExecuteSqlTran_1(sqlList);
        }
        #endregion
    }
}
