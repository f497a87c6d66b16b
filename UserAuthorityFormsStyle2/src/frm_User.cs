/*
 * Manages user records. On load the group combo is filled and the user grid is bound. Selecting a
 * grid row copies its cells into the edit fields. Add and Update build a user from those fields,
 * Delete reads the name from the selected row, and each one calls the business layer and then
 * rebinds the grid so it shows the stored data. Any exception in load or in a button handler is
 * shown as a message box and nothing more is done.
 */
using System;
using System.Windows.Forms;
using UserAuthority.BLL;
using UserAuthority.Model;

namespace UserAuthority.FormsStyle2
{
    /// <summary>
    /// 用户管理(M038)
    /// </summary>
    public partial class frm_User : frm_template
    {
        /// <summary>
        /// One instance is created with the form and reused by load, add, update and delete.
        /// </summary>
        B_User bu = new B_User();

        public frm_User()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The combo is bound before the grid so that its value list exists when the grid's
        /// selection change sets SelectedValue.
        /// </summary>
        private void frm_User_Load(object sender, EventArgs e)
        {
            try
            {
                cbUserGroup.DataSource = bu.GetUserGroupNotSa();
                cbUserGroup.DisplayMember = "UserGroupNameText";
                // SelectionChanged matches the row's UserGroupNo against this value, and GetUser
                // reads it back from here.
                cbUserGroup.ValueMember = "UserGroupNo";
                BindUserDgv();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void BindUserDgv()
        {
            // Only the grid's own columns are shown, and cells are read by column name, such as
            // "UserNo" or "IsValid", so those column names must stay in step with this code.
            dgvUser.AutoGenerateColumns = false;
            dgvUser.DataSource = bu.GetUserNotSa();
        }

        private void dgvUser_SelectionChanged(object sender, EventArgs e)
        {
            // Rebinding can fire this event with no row selected, and the return keeps the fields
            // as they were.
            if (dgvUser.SelectedRows.Count == 0) return;
            DataGridViewRow row = dgvUser.SelectedRows[0];
            txtUserNo.Text = row.Cells["UserNo"].Value.ToString();
            txtUserName.Text = row.Cells["UserName"].Value.ToString();
            txtUserNickName.Text = row.Cells["UserNickName"].Value.ToString();
            // The password box is cleared on every row change, so a following update sends an
            // empty password unless a new one is typed.
            txtPassword.Text = "";
            cbUserGroup.SelectedValue = row.Cells["UserGroupNo"].Value.ToString();
            txtCardNo.Text = row.Cells["CardNo"].Value.ToString();
            txtNotes.Text = row.Cells["Notes"].Value.ToString();
            // Convert.ToBoolean accepts a bool or a numeric flag, so 1 checks the box and 0 clears
            // it.
            chkIsValid.Checked = Convert.ToBoolean(row.Cells["IsValid"].Value);
        }

        /// <summary>
        /// 密码为空时修改不改密码
        /// </summary>
        private UserModel GetUser()
        {
            UserModel um = new UserModel();
            um.UserNo = txtUserNo.Text.Trim();
            um.UserName = txtUserName.Text.Trim();
            um.UserNickName = txtUserNickName.Text.Trim();
            // The password is the only field left untrimmed, so leading and trailing spaces are
            // kept as typed.
            um.Password = txtPassword.Text;
            um.UserGroupNo = cbUserGroup.SelectedValue == null ? "" : cbUserGroup.SelectedValue.ToString();
            um.CardNo = txtCardNo.Text.Trim();
            um.Notes = txtNotes.Text.Trim();
            // The flag goes back as 1 or 0, which SelectionChanged turns back into a checkbox
            // state.
            um.IsValid = chkIsValid.Checked ? 1 : 0;
            return um;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                UserModel um = GetUser();
                // Because of the trims, input of "  " counts as empty. The else-if chain shows at
                // most one message, and AddUser runs only when both fields are filled and the
                // existence check returns false.
                if (um.UserNo == "" || um.UserName == "")
                    MessageBox.Show(GetWord("W2001", "请输入编号"));
                else if (bu.CheckUserNameIfExists(um.UserName))
                    MessageBox.Show(GetWord("W2002", "编号已存在"));
                else if (!bu.AddUser(um))
                    MessageBox.Show(GetWord("W2003", "保存失败"));
                // The grid is rebound in every branch, including failed validation.
                BindUserDgv();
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
                // No field is checked for empty here; the fields go to the update exactly as
                // GetUser reads them.
                if (!bu.UpdateUser(GetUser()))
                    MessageBox.Show(GetWord("W2003", "保存失败"));
                BindUserDgv();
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
                if (dgvUser.SelectedRows.Count == 0) return;
                // The name comes from the selected grid row and not from the text box, so edits in
                // the fields don't change which user is deleted.
                string userName = dgvUser.SelectedRows[0].Cells["UserName"].Value.ToString();
                // Any answer other than Yes returns without deleting or rebinding.
                if (MessageBox.Show(userName + " " + GetWord("W0237", "确定删除?"), "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                bu.DeleteUser(userName);
                BindUserDgv();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
