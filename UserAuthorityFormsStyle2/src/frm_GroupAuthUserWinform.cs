/*
 * Edits which menus and which function authorities each user group holds, using two checkbox
 * trees. The left tree lists menus, and each node is checked when the selected group's menu grants
 * contain its menu number. Selecting a menu fills the right tree with that menu's authority items,
 * checked from the group's grants for that menu. A check click never just toggles a box: it writes
 * a grant or revoke through B_Management, then rebuilds the tree from freshly loaded data, with
 * SelectedMenuCode carrying the menu selection across the rebuild. Labels come from a language
 * word bank.
 */
using System;
using System.Data;
using System.Windows.Forms;
using UserAuthority.BLL;
using UserAuthority.Common;
using UserAuthority.Model;
using UserAuthority.DAL;
using System.Linq;

namespace UserAuthority.FormsStyle2
{

    public partial class frm_GroupAuthUserWinform : frm_template
    {

        #region 字段
        //整个系统所有角色
        DataTable dtRoles = new DataTable();
        //整个系统上的菜单
        DataTable dtMenu = new DataTable();
        //当前选中角色的菜单权限
        DataTable dtRoleAuthMenu = new DataTable();
        //当前角色的某一菜单下的所有权限项
        DataTable dtRoleAuth = new DataTable();
        //当前菜单下的所有权限项
        DataTable dtMenuAuth = new DataTable();
        //当前窗体的字典表
        DataTable dtWordBank = Mtd.dtMultiLanguageWordBank;
        //读取默认语言xml文件中的字典表
        D_WordBank_XML d = new D_WordBank_XML();
        //当前选中菜单项编号
        private string SelectedMenuCode = string.Empty;

        /// <summary>
        /// Shared by the menu binding, the authority binding and the grant lookups, so every
        /// rebuild reads through the same instances.
        /// </summary>
        B_Menu bm = new B_Menu();
        B_Auth ba = new B_Auth();
        #endregion

        public frm_GroupAuthUserWinform()
        {
            InitializeComponent();
        }

        private void frm_GroupAuthUser_Load(object sender, EventArgs e)
        {
            try
            {
                // The order matters: the word bank must exist before any node text is looked up,
                // and the combo box must be bound before bindAdvTreeMenu reads
                // cbRoles.SelectedValue. The final call repeats the bind through the role-change
                // path, which also clears SelectedMenuCode and the authority tree.
                ReaddtWordBank();
                bindCBRoles();
                bindAdvTreeMenu();
                cbRoles_SelectedIndexChanged(null, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 绑定所有角色
        /// </summary>
        private void bindCBRoles()
        {
            try
            {
                // The login name is trimmed and lowercased before the compare. Only that one login
                // is offered the full group list; every other login gets the list from
                // GetUserGroupNotSa.
                if (Mtd.UserName.ToLower().Trim() == "lantebex")
                    cbRoles.DataSource = new B_User().GetUserGroup();
                else
                    cbRoles.DataSource = new B_User().GetUserGroupNotSa();
                cbRoles.DisplayMember = "UserGroupNameText";
                cbRoles.ValueMember = "UserGroupNo";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 绑定菜单树和权限树
        /// </summary>
        private void bindAdvTreeMenu()
        {
            try
            {
                // The same login check as in bindCBRoles picks the menu source: that login sees
                // the whole menu table, and every other login sees only the rows GetLoginRoleAuth
                // returns.
                if (Mtd.UserName.ToLower().Trim() == "lantebex")
                {
                    dtMenu = Mtd.dtMenu;
                }
                else
                {
                    dtMenu = ba.GetLoginRoleAuth("M035");
                }
                // Reloads the group's menu grants on every rebuild, so the check marks set by
                // bindAdvTree always reflect the stored state after a grant or revoke.
                dtRoleAuthMenu = ba.GetRoleAuthMenuByRole(cbRoles.SelectedValue.ToString());
                atMenu.Nodes.Clear();//清空树
                bindAdvTree("0", null);//从根节点0开始绑定
                atMenu.ExpandAll();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 递归绑定菜单
        /// </summary>
        private void bindAdvTree(string FatherID, TreeNode pNode)
        {
            DataView dv = new DataView(dtMenu);
            // Top-level menus have ParentMenuNo "0". Each call binds one level and then recurses
            // with each child's MenuNo, so the whole tree is built depth-first.
            dv.RowFilter = "ParentMenuNo='" + FatherID + "'";

            foreach (DataRowView item in dv)
            {
                TreeNode node = new TreeNode();
                string retStr = getMenLanguage(item["MenuNo"].ToString());
                // Uses the translated text when the word bank has one for this menu number, and
                // otherwise falls back to MenuText.
                node.Text = retStr == null ? item["MenuText"].ToString() : retStr;
                node.Tag = item["MenuNo"].ToString();
                // ImageKey holds the trimmed IsDefaultEnable flag rather than an image.
                // atMenu_BeforeCheck reads it back to choose how a check click is handled.
                node.ImageKey = item["IsDefaultEnable"].ToString().Trim();
                if (item["IsDefaultEnable"].ToString().Trim() == "0")
                    node.ForeColor = System.Drawing.Color.Gray;
                node.Checked = IsMenuNoInDtAuth(node.Tag.ToString()); //是否选中
                if (pNode == null)
                {
                    atMenu.Nodes.Add(node);
                }
                else
                {
                    pNode.Nodes.Add(node);
                }
                // A node found in Mtd.ArrHideMenu is removed right after it is added. The
                // recursion below still builds its children under the detached node, so its whole
                // subtree stays out of the visible tree.
                if (Mtd.ArrHideMenu != null && Mtd.ArrHideMenu.Count > 0)
                {
                    int code = Mtd.ArrHideMenu.IndexOf(node.Tag);
                    if (code > -1)
                    {
                        if (pNode == null)
                            atMenu.Nodes.Remove(node);
                        else
                            pNode.Nodes.Remove(node);
                    }
                }
                // Restores the menu the user last worked on. Setting SelectedNode raises
                // AfterSelect, which rebinds the authority tree for that menu.
                if (item["MenuNo"].ToString() == SelectedMenuCode)
                    atMenu.SelectedNode = node;
                //递归绑定
                bindAdvTree(item["MenuNo"].ToString(), node);
            }
        }

        //当前菜单权限集合中是否包含指定菜单项的编号
        private bool IsMenuNoInDtAuth(string MenuNo)
        {
            try
            {
                // With no grants loaded, every menu binds unchecked.
                if (dtRoleAuthMenu == null || dtRoleAuthMenu.Rows.Count < 1)
                {
                    return false;
                }
                foreach (DataRow item in dtRoleAuthMenu.Rows)
                {
                    // Both sides are trimmed, so padded database values still match.
                    if (item["MenuNo"].ToString().Trim() == MenuNo.Trim())
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                throw;
            }
        }

        //角色下拉列表改变时
        private void cbRoles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns early when no group is shown, because the binding below needs a selected
            // value.
            if (string.IsNullOrEmpty(cbRoles.Text)) return;
            SelectedMenuCode = string.Empty;
            tvAuth.Nodes.Clear();
            bindAdvTreeMenu();
        }

        //选择菜单前触发
        private void atMenu_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            try
            {

                // A node whose IsDefaultEnable flag is "0" is always granted (code 1), whatever
                // its current check state, so unchecking it grants it again.
                if (e.Node.ImageKey == "0")
                {
                    new B_Management().UpdateGroupMenu(cbRoles.SelectedValue.ToString(), e.Node.Tag.ToString(), 1);
                    SelectedMenuCode = e.Node.Tag.ToString();
                    // The tree is rebuilt instead of letting the click toggle the box, so the
                    // displayed check state comes from the reloaded grants.
                    bindAdvTreeMenu();
                }
                else
                {
                    if (e.Node.Checked)
                    {//原本已经选中,则取消
                        // For the group whose value is "sa", no revoke is written, so after the
                        // rebuild its menu shows as checked again.
                        if (cbRoles.SelectedValue.ToString().ToLower() != "sa")
                        {
                            //先取消权限
                            new B_Management().UpdateGroupMenu(cbRoles.SelectedValue.ToString(), e.Node.Tag.ToString(), 2);
                        }
                        SelectedMenuCode = string.Empty;
                        tvAuth.Nodes.Clear();
                        bindAdvTreeMenu();
                    }
                    else
                    {
                        new B_Management().UpdateGroupMenu(cbRoles.SelectedValue.ToString(), e.Node.Tag.ToString(), 1);
                        SelectedMenuCode = e.Node.Tag.ToString();
                        bindAdvTreeMenu();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        #region 权限树
        //绑定权限树节点
        private void _BindAuthTree(TreeNode Node)
        {
            DataTable dt = Mtd.dtAuthority;
            DataTable dtMenuAuthH = Mtd.dtMenuAuth;
            // Rebuilt on each call, so the table only ever holds the authority items of the menu
            // passed in.
            dtMenuAuth = new DataTable();
            dtMenuAuth.Columns.Add("AuthNo");
            dtMenuAuth.Columns.Add("ParentAuthNo");
            dtMenuAuth.Columns.Add("DefaultText");
            dtMenuAuth.Columns.Add("WordCode");
            // The join trims AuthNo on the menu-authority side only, and the menu filter compares
            // trimmed values. Each match yields one row holding the item's number, its parent
            // number, its default text and its word code.
            var q = (from m in dtMenuAuthH.AsEnumerable()
                     join a in dt.AsEnumerable() on m.Field<string>("AuthNo").Trim() equals a.Field<string>("AuthNo")
                     where m.Field<string>("MenuNo").Trim() == Node.Tag.ToString().Trim()
                     select new
                     {
                         AuthNo = m.Field<string>("AuthNo"),
                         ParentAuthNo = m.Field<string>("ParentAuthNo"),
                         DefaultText = a.Field<string>("DefaultText"),
                         WordCode = a.Field<string>("WordCode")
                     });
            q.ToList().ForEach(a => dtMenuAuth.Rows.Add(new object[] { a.AuthNo, a.ParentAuthNo, a.DefaultText, a.WordCode }));
            // Loads this group's grants for this menu only; IsAuthNoInDtAuth checks the new nodes
            // against them.
            dtRoleAuth = ba.GetRoleAuthByRole(cbRoles.SelectedValue.ToString(), Node.Tag.ToString());
            tvAuth.Nodes.Clear();//清空树
            bindAuthTree("0", null);
            tvAuth.ExpandAll();
        }

        private bool IsAuthNoInDtAuth(string AuthNo, string ParentAuthNo)
        {
            try
            {
                if (dtRoleAuth == null || dtRoleAuth.Rows.Count < 1)
                {
                    return false;
                }
                foreach (DataRow item in dtRoleAuth.Rows)
                {
                    // A grant matches only on the pair of AuthNo and ParentAuthNo. The same
                    // authority number under two different parents is therefore checked
                    // independently.
                    if (item["AuthNo"].ToString().Trim() == AuthNo.Trim() && item["ParentAuthNo"].ToString().Trim() == ParentAuthNo.Trim())
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 递归绑定权限树
        /// </summary>
        private void bindAuthTree(string FatherID, TreeNode pNode)
        {
            DataView dv = new DataView(dtMenuAuth);
            // Root items have ParentAuthNo "0", the same value tvAuth_BeforeCheck uses for nodes
            // without a parent.
            dv.RowFilter = "ParentAuthNo='" + FatherID + "'";
            foreach (DataRowView item in dv)
            {
                TreeNode node = new TreeNode();
                string retStr = getMenLanguage(item["WordCode"].ToString());
                node.Text = retStr == null ? item["DefaultText"].ToString() : retStr;
                node.Tag = item["AuthNo"].ToString();
                // The node's parent number is passed along so the lookup can match on the pair.
                node.Checked = IsAuthNoInDtAuth(node.Tag.ToString(), item["ParentAuthNo"].ToString());
                if (pNode == null)
                {
                    tvAuth.Nodes.Add(node);
                }
                else
                {
                    pNode.Nodes.Add(node);
                }
                //递归绑定
                bindAuthTree(item["AuthNo"].ToString(), node);
            }
        }
        #endregion

        //选中结点后触发
        private void atMenu_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node == null)
                return;
            try
            {
                // Runs both on user clicks and when bindAdvTree restores SelectedMenuCode.
                _BindAuthTree(e.Node);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 角色 菜单 权限对应选中或取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvAuth_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                // Stays "0" for a top-level node, which matches the root key used when the tree
                // was bound. Otherwise it becomes the parent node's trimmed Tag.
                string parentAuthNo = "0";
                if (e.Node.Parent != null && e.Node.Parent.Tag != null && e.Node.Parent.Tag.ToString().Trim() != "")
                {
                    parentAuthNo = e.Node.Parent.Tag.ToString().Trim();
                }
                // Checked before the click means revoke (code 2); unchecked means grant (code 1).
                // The grant is keyed by group, selected menu, authority number and parent number.
                if (e.Node.Checked)
                {
                    //取消功能授权
                    new B_Management().UpdateGroupAuth(cbRoles.SelectedValue.ToString(), this.atMenu.SelectedNode.Tag.ToString(), e.Node.Tag.ToString(), 2, parentAuthNo);
                }
                else
                {
                    //赋予角色功能组权限
                    new B_Management().UpdateGroupAuth(cbRoles.SelectedValue.ToString(), this.atMenu.SelectedNode.Tag.ToString(), e.Node.Tag.ToString(), 1, parentAuthNo);
                }
                //重新绑定功能授权
                _BindAuthTree(this.atMenu.SelectedNode);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        #region 多语言
        //获取对应窗口对应语言的内容
        public string getMenLanguage(string MenuCode)
        {
            try
            {
                string strRet;
                string language = Mtd.Language;
                // An empty code yields null, so callers fall back to their default text.
                if (MenuCode == "")
                {
                    strRet = null;
                    return null;
                }

                // Selects word-bank rows by code and by the current Mtd.Language.
                string expStr = string.Format("WordCode ='{0}' and LanguageCode = '{1}'", MenuCode, language);
                DataRow[] drs = dtWordBank.Select(expStr);
                if (drs.Count() > 0)
                {
                    strRet = drs[0]["LanguageText"].ToString();
                    // Keeps only the text before the first '(' of the first match. For example,
                    // "Save(S)" becomes "Save", and text without '(' is returned whole.
                    string[] temp = strRet.Split('(');
                    return temp[0];
                }
                strRet = string.Empty;
                // No match returns null, and callers then use their default text.
                return null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }
        public void ReaddtWordBank()
        {
            // The field starts as the shared Mtd word bank. The XML file is read only when that
            // table is null.
            if (dtWordBank == null)
            {
                d._ReadXmlToDtMultiWordBank(Mtd.filePathWordBank, ref dtWordBank);
            }
        }
        #endregion
  


    }
}
