/*
 * Checks a user name and password through B_User and closes with DialogResult.OK on success;
 * otherwise it shows a message and clears the password.
 */
using System;
using System.Windows.Forms;
using UserAuthority.BLL;

namespace UserAuthority.FormsStyle2
{
    /// <summary>
    /// 登录(B_Api.Login); 给定用户名时只能由该用户再次输入密码确认
    /// </summary>
    public partial class frm_Login : frm_template
    {
        public frm_Login(string pUserName)
        {
            InitializeComponent();
            // A preset name is locked, so only that user's password can confirm it.
            if (!string.IsNullOrEmpty(pUserName))
            {
                txtUserName.Text = pUserName;
                txtUserName.ReadOnly = true;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the name is trimmed, and the password is passed exactly as typed.
                if (new B_User().Login(txtUserName.Text.Trim(), txtPassword.Text))
                {
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    lblMsg.Text = GetWord("W2008", "用户名或密码错误");
                    txtPassword.Text = "";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
