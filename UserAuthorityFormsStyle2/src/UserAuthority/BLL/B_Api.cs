/*
 * Builds the WPF main menu from the cached menu table, enables items for the logged-in user, and
 * passes clicks, with that user's function rights, to a registered callback. Login and logout
 * change the session fields in Mtd, reapply the enable state, then call the registered init or
 * check callback. GenerateMenu stores the menu it filled. Until it has run, SetAuthorityWPFMenu
 * does nothing and GetMenu returns null.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using UserAuthority.Common;
using UserAuthority.DAL;
using UserAuthority.FormsStyle2;
using UserAuthority.Model;

namespace UserAuthority.BLL
{
    /// <summary>
    /// 主窗体与菜单控件使用的接口: 按登录用户权限生成的菜单, 登录与注销.
    /// 主窗体与菜单控件各自新建B_Api, 所以菜单与回调为全部实例共用.
    /// </summary>
    public class B_Api
    {
        // System.Windows.Controls.Menu; 声明为object, 不用菜单时(如Mono下)本类无需WPF
        private static object menuRoot;
        private static D_Api.MenuClickDelegEvent menuClick;
        private static D_Api.DelegEvent formAuthCheck;
        private static D_Api.DelegEvent formAuthInit;

        /// <summary>
        /// 不显示的菜单编号, 在GenerateMenu之前加入
        /// </summary>
        public ArrayList ArrHideMenu
        {
            get { return Mtd.ArrHideMenu; }
        }

        public void SetMenuClickDelegentEvent(D_Api.MenuClickDelegEvent pDeleg)
        {
            // Replaces any earlier click handler instead of adding to it.
            menuClick = pDeleg;
        }

        /// <summary>
        /// 注销后调用; 同一方法只登记一次
        /// </summary>
        public void SetFormAuthCheckDelegentEvent(D_Api.DelegEvent pDeleg)
        {
            // Removing first makes registering the same method again harmless, since removing an
            // absent delegate does nothing.
            formAuthCheck -= pDeleg;
            formAuthCheck += pDeleg;
        }

        /// <summary>
        /// 登录后调用; 同一方法只登记一次
        /// </summary>
        public void SetFormAuthInitDelegentEvent(D_Api.DelegEvent pDeleg)
        {
            formAuthInit -= pDeleg;
            formAuthInit += pDeleg;
        }

        /// <summary>
        /// 登录用户在菜单下的功能权限
        /// </summary>
        public List<AuthModel> GetAuthByMenuNo(string pMenuNo)
        {
            List<AuthModel> list = new List<AuthModel>();
            // One entry per returned row, with only AuthNo filled.
            foreach (DataRow dr in new D_Api().GetAuthByMenuNo(Mtd.UserName, pMenuNo).Rows)
            {
                list.Add(new AuthModel() { AuthNo = dr["AuthNo"].ToString() });
            }
            return list;
        }

        #region 登录、注销
        /// <summary>
        /// 登录窗体; 登录成功后按新用户的权限设定菜单并通知窗体
        /// </summary>
        public void Login()
        {
            // The menu and callbacks are updated only when the dialog returns OK.
            if (new frm_Login("").ShowDialog() == System.Windows.Forms.DialogResult.OK)
                AfterLogin();
        }

        /// <summary>
        /// 用户pUserName再次输入密码确认, pResult为是否确认成功
        /// </summary>
        public void Login(string pUserName, ref bool pResult)
        {
            pResult = new frm_Login(pUserName).ShowDialog() == System.Windows.Forms.DialogResult.OK;
            if (pResult) AfterLogin();
        }

        private void AfterLogin()
        {
            // Menu state is reapplied before the callback, so handlers already see the new user's
            // enabled items.
            SetAuthorityWPFMenu();
            if (formAuthInit != null) formAuthInit(null);
        }

        public void Logout()
        {
            Mtd.UserNo = "";
            Mtd.UserName = "";
            Mtd.UserNickName = "";
            Mtd.UserGroupNo = "";
            // Runs after the user fields are cleared, so menus are looked up for an empty user
            // name. Items with IsDefaultEnable=0 stay enabled either way.
            SetAuthorityWPFMenu();
            if (formAuthCheck != null) formAuthCheck(null);
        }
        #endregion

        #region WPF菜单
        /// <summary>
        /// 由菜单表生成菜单项(Tag为菜单编号), 跳过ArrHideMenu中的菜单
        /// </summary>
        public void GenerateMenu(ref Menu pMenu)
        {
            new B_Menu();
            pMenu.Items.Clear();
            // "0" is the parent number of top-level menu rows.
            AddMenuItems(pMenu.Items, "0");
            menuRoot = pMenu;
        }

        private void AddMenuItems(ItemCollection pItems, string pParentMenuNo)
        {
            DataView dv = new DataView(Mtd.dtMenu);
            dv.RowFilter = "ParentMenuNo='" + pParentMenuNo + "'";
            foreach (DataRowView item in dv)
            {
                string menuNo = item["MenuNo"].ToString().Trim();
                // Skipping here also drops the whole subtree under a hidden item, since its
                // children are added only by the recursive call.
                if (Mtd.ArrHideMenu.Contains(menuNo)) continue;
                MenuItem mi = new MenuItem();
                mi.Tag = menuNo;
                mi.Header = MenuText(menuNo);
                mi.Click += MenuItem_Click;
                pItems.Add(mi);
                AddMenuItems(mi.Items, menuNo);
            }
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Click经父菜单项向上传递, 只由被点击的菜单项处理
            if (e.OriginalSource != sender || menuClick == null) return;
            string menuNo = ((MenuItem)sender).Tag.ToString();
            menuClick(menuNo, GetAuthByMenuNo(menuNo));
        }

        /// <summary>
        /// 登录用户拥有的菜单及人人可用的菜单(IsDefaultEnable为0)可用, 其余不可用
        /// </summary>
        public void SetAuthorityWPFMenu()
        {
            if (menuRoot == null) return;
            SetItemsEnabled(((Menu)menuRoot).Items, new D_Api().GetLoginMenus(Mtd.UserName));
        }

        private void SetItemsEnabled(ItemCollection pItems, DataTable pLoginMenus)
        {
            // Each item is judged on its own, so a child can stay enabled under a disabled parent.
            foreach (MenuItem mi in pItems)
            {
                string filter = "MenuNo='" + mi.Tag + "'";
                mi.IsEnabled = Mtd.dtMenu.Select(filter + " and IsDefaultEnable=0").Length > 0 || pLoginMenus.Select(filter).Length > 0;
                SetItemsEnabled(mi.Items, pLoginMenus);
            }
        }

        /// <summary>
        /// 菜单文字改为当前语言(Mtd.Language)
        /// </summary>
        public void MenuSetLanguage(ref Menu pMenu)
        {
            SetItemsLanguage(pMenu.Items);
        }

        private void SetItemsLanguage(ItemCollection pItems)
        {
            foreach (MenuItem mi in pItems)
            {
                mi.Header = MenuText(mi.Tag.ToString());
                SetItemsLanguage(mi.Items);
            }
        }

        /// <summary>
        /// 菜单在当前语言下的文字(词库中WordCode为菜单编号), 没有时为菜单表中的文字
        /// </summary>
        private string MenuText(string pMenuNo)
        {
            // Falls back from the word bank to the menu table's text, and finally to the menu
            // number itself.
            string text = new B_WordBank().GetWordText(pMenuNo);
            if (text != null) return text;
            DataRow[] drs = Mtd.dtMenu.Select("MenuNo='" + pMenuNo + "'");
            return drs.Length > 0 ? drs[0]["MenuText"].ToString() : pMenuNo;
        }

        /// <summary>
        /// GenerateMenu生成的菜单项, 没有时为null
        /// </summary>
        public MenuItem GetMenu(string pMenuNo)
        {
            return menuRoot == null ? null : FindItem(((Menu)menuRoot).Items, pMenuNo);
        }

        private MenuItem FindItem(ItemCollection pItems, string pMenuNo)
        {
            // Depth-first search that returns the first item whose Tag matches.
            foreach (MenuItem mi in pItems)
            {
                if (mi.Tag.ToString() == pMenuNo) return mi;
                MenuItem found = FindItem(mi.Items, pMenuNo);
                if (found != null) return found;
            }
            return null;
        }
        #endregion
    }
}
