/*
 * Lets an operator attach a user to user groups and detach them, so that the user gets rights
 * through those groups. On load, the group and user combo boxes are filled from B_User, and the
 * grid is then bound to the groups of the chosen user. Changing the user, adding a mapping and
 * deleting the selected grid row all end in BindGroupDgv, so the grid is re-read from B_User after
 * every change. Each handler catches any exception and shows its message in a box, so no error
 * leaves the form.
 */
using System;
using System.Windows.Forms;
using UserAuthority.BLL;

namespace UserAuthority.FormsStyle2
{
    /// <summary>
    /// 用户组指派(M039): 用户通过所属的用户组取得权限
    /// </summary>
    public partial class frm_UserGroupMapping : frm_template
    {
        B_User bu = new B_User();

        public frm_UserGroupMapping()
        {
            InitializeComponent();
        }

        private void frm_UserGroupMapping_Load(object sender, EventArgs e)
        {
            try
            {
                // DisplayMember and ValueMember are set before DataSource so that SelectedValue is
                // already the chosen member when the list is attached.
                cbGroup.DisplayMember = "UserGroupNameText";
                cbGroup.ValueMember = "UserGroupNo";
                cbGroup.DataSource = bu.GetUserGroupNotSa();
                // The user name is both the shown text and the value, so cbUser.SelectedValue is
                // the user name that every B_User call below takes.
                cbUser.DisplayMember = "UserName";
                cbUser.ValueMember = "UserName";
                cbUser.DataSource = bu.GetUserNotSa();
                BindGroupDgv();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void BindGroupDgv()
        {
            // With no user selected, for example when the user list is empty, the grid keeps
            // whatever it showed before.
            if (cbUser.SelectedValue == null) return;
            // Only the grid's own columns are shown, and btnDelete_Click reads the UserGroupNo
            // cell by that column name.
            dgvGroup.AutoGenerateColumns = false;
            dgvGroup.DataSource = bu.GetUserGroupByUserName(cbUser.SelectedValue.ToString());
        }

        private void cbUser_SelectedIndexChanged(object sender, EventArgs e)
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

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Without both a user and a group selected, the click does nothing and shows no
                // box.
                if (cbUser.SelectedValue == null || cbGroup.SelectedValue == null) return;
                bu.AddUserGroupMapping(cbUser.SelectedValue.ToString(), cbGroup.SelectedValue.ToString());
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
                if (cbUser.SelectedValue == null || dgvGroup.SelectedRows.Count == 0) return;
                // Only the first selected row is removed; a row whose UserGroupNo cell is null
                // throws here, and the message ends up in the catch box.
                string groupNo = dgvGroup.SelectedRows[0].Cells["UserGroupNo"].Value.ToString();
                // The question text comes from the form's word table, with a built-in default, and
                // only a Yes answer goes on to the delete.
                if (MessageBox.Show(groupNo + " " + GetWord("W0237", "确定删除?"), "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                bu.DeleteGroupMapping(cbUser.SelectedValue.ToString(), groupNo);
                BindGroupDgv();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
