/*
 * Manages user groups. The grid is loaded from GetUserGroupByAuth("M034"), and selecting a row
 * copies its cells into the edit fields. Add and Update build a group from those fields, Delete
 * takes the group number from the selected row, and each one calls the business layer and then
 * rebinds the grid. Any exception is shown as a message box.
 */
using System;
using System.Windows.Forms;
using UserAuthority.BLL;
using UserAuthority.Model;

namespace UserAuthority.FormsStyle2
{
    /// <summary>
    /// 用户组管理(M034): 登录用户有权管理的角色
    /// </summary>
    public partial class frm_UserGroup : frm_template
    {
        /// <summary>
        /// One instance is shared by load and all three button handlers.
        /// </summary>
        B_User bu = new B_User();

        public frm_UserGroup()
        {
            InitializeComponent();
        }

        private void frm_UserGroup_Load(object sender, EventArgs e)
        {
            try
            {
                BindGroupDgv();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void BindGroupDgv()
        {
            // Only the grid's own columns are shown: UserGroupNo, UserGroupName,
            // UserGroupNameText, Notes and IsValid. SelectionChanged and Delete look these cells
            // up by name.
            dgvGroup.AutoGenerateColumns = false;
            // The same fixed code is passed on every rebind, so add, update and delete always
            // reload the same filtered list.
            dgvGroup.DataSource = bu.GetUserGroupByAuth("M034");
        }

        private void dgvGroup_SelectionChanged(object sender, EventArgs e)
        {
            // The return guards against the empty selection that can occur while the grid is
            // rebound.
            if (dgvGroup.SelectedRows.Count == 0) return;
            DataGridViewRow row = dgvGroup.SelectedRows[0];
            txtGroupNo.Text = row.Cells["UserGroupNo"].Value.ToString();
            txtGroupName.Text = row.Cells["UserGroupName"].Value.ToString();
            txtGroupNameText.Text = row.Cells["UserGroupNameText"].Value.ToString();
            txtNotes.Text = row.Cells["Notes"].Value.ToString();
            // IsValid is a checkbox column, and Convert.ToBoolean turns either a bool or a 1/0
            // value into the checked state.
            chkIsValid.Checked = Convert.ToBoolean(row.Cells["IsValid"].Value);
        }

        private UserGroupModel GetGroup()
        {
            UserGroupModel ugm = new UserGroupModel();
            ugm.GroupNo = txtGroupNo.Text.Trim();
            ugm.GroupName = txtGroupName.Text.Trim();
            ugm.GroupNameText = txtGroupNameText.Text.Trim();
            ugm.Notes = txtNotes.Text.Trim();
            // The flag is stored back as 1 or 0.
            ugm.IsValid = chkIsValid.Checked ? 1 : 0;
            return ugm;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                UserGroupModel ugm = GetGroup();
                // Only the group number is required, and the name fields may stay empty. For
                // example, "  " trims to "", so the W2001 message is shown and nothing is saved.
                if (ugm.GroupNo == "")
                    MessageBox.Show(GetWord("W2001", "请输入编号"));
                else if (bu.CheckGroupNoIfExists(ugm.GroupNo))
                    MessageBox.Show(GetWord("W2002", "编号已存在"));
                else if (!bu.AddGroup(ugm))
                    MessageBox.Show(GetWord("W2003", "保存失败"));
                BindGroupDgv();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // No field is checked before the update; all five fields are sent as typed.
                if (!bu.UpdateGroup(GetGroup()))
                    MessageBox.Show(GetWord("W2003", "保存失败"));
                BindGroupDgv();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvGroup.SelectedRows.Count == 0) return;
                // The number comes from the selected grid row and not from txtGroupNo, so editing
                // the text box doesn't change which group is deleted.
                string groupNo = dgvGroup.SelectedRows[0].Cells["UserGroupNo"].Value.ToString();
                // 删除角色时其用户及对应关系一并删除
                if (MessageBox.Show(groupNo + " " + GetWord("W0237", "确定删除?"), "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                // This runs only after a Yes answer, and the grid is rebound right after so the
                // removed group disappears from the list.
                bu.DeleteGroup(groupNo);
                BindGroupDgv();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
