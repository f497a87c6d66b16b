/*
 * Lets the logged-in user change their own password. The OK button first checks that a user name
 * is set, then checks that the new and confirm entries match, and only then calls ChangePassword
 * with the user name, the new password and the old password. A true result shows success and
 * closes the form, and a false result is reported as a wrong old password.
 */
using System;
using System.Windows.Forms;
using UserAuthority.BLL;
using UserAuthority.Common;

namespace UserAuthority.FormsStyle2
{
    /// <summary>
    /// 登录用户修改自己的密码(M022)
    /// </summary>
    public partial class frm_UserChangePassword : frm_template
    {
        public frm_UserChangePassword()
        {
            InitializeComponent();
            // The name is copied once, when the form is built, and is shown read-only.
            txtUserName.Text = Mtd.UserName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (Mtd.UserName == "")
                {
                    MessageBox.Show(GetWord("W2005", "请先登录"));
                }
                else if (txtNewPassword.Text != txtConfirmPassword.Text)
                {
                    MessageBox.Show(GetWord("W2004", "两次输入的新密码不一致"));
                }
                // 原密码不符时不修改
                else if (new B_User().ChangePassword(Mtd.UserName, txtNewPassword.Text, txtOldPassword.Text))
                {
                    MessageBox.Show(GetWord("W2006", "密码修改成功"));
                    Close();
                }
                else
                {
                    MessageBox.Show(GetWord("W2007", "原密码错误"));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
