/*
 * Gives three buttons that reset authority data through B_Auth and report success or failure in a
 * message box. The full reset runs Reset and then ResetAllRoleHaveMenuAuth. The other two buttons
 * each run one reset. Any exception is shown in full instead of being thrown.
 */
using System;
using System.Windows.Forms;
using UserAuthority.BLL;
using UserAuthority.Common;

namespace UserAuthority.FormsStyle2
{
    public partial class frm_Init : Form
    {
        private B_Auth ba = new B_Auth();

        public frm_Init()
        {
            InitializeComponent();
        }

        private void btnResetSaAuth_Click(object sender, EventArgs e)
        {
            try
            {
                if (ba.ResetSaAuth())
                {
                    MessageBox.Show("重设sa权限成功");
                }
                else
                {
                    MessageBox.Show("重设sa权限失败");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Because of the short-circuit &&, ResetAllRoleHaveMenuAuth runs only after Reset
                // returns true. If Reset fails, the second step is skipped and the failure message
                // is shown.
                if (ba.Reset() && ba.ResetAllRoleHaveMenuAuth())
                {
                    MessageBox.Show("恢复出厂设置成功");
                }
                else
                {
                    MessageBox.Show("恢复出厂设置失败");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }


        /// <summary>
        /// Runs only the role-menu step of the full reset on its own.
        /// </summary>
        private void btnResetAllRoleHaveMenuAuth_Click(object sender, EventArgs e)
        {
            try
            {
                if (ba.ResetAllRoleHaveMenuAuth())
                {
                    MessageBox.Show("重设成功");
                }
                else
                {
                    MessageBox.Show("重设失败");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }



    }
}
