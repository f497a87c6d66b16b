/*
 * Manages the fingerprint records of users. On load it fills the user grid from B_User, and each
 * change of user selection reloads the finger grid for the selected row's UserNo. The finger
 * grid's context menu adds a fingerprint through a modal frm_FingerRegister dialog, whose
 * EAddUserFinger event triggers a reload. It also deletes the selected fingerprint by its hidden
 * id after a Yes/No prompt. The event handlers catch exceptions and show their message, while the
 * two bind helpers rethrow to them.
 */
using System;
using System.Windows.Forms;
using UserAuthority.BLL;
using System.Data;

namespace UserAuthority.FormsStyle2
{
    public partial class frm_UserFingerManage : frm_template
    {
        B_User bu = new B_User();
        /// <summary>
        /// Holds the last lookup in dtLang; it is overwritten on every delete and read right after.
        /// </summary>
        DataRow[] dr = null;

        public frm_UserFingerManage()
        {
            InitializeComponent();
        }

        private void frm_UserFingerManage_Load(object sender, EventArgs e)
        {
            try
            {
                BindUserDgv();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void dgvUser_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                BindUserFingerDgv();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tsmiAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens without a selected user row, and the dialog opens only when
                // Common.Mtd.IsUseFinger is set.
                if (dgvUser.SelectedRows.Count > 0)
                {
                    string strUserNo = dgvUser.SelectedRows[0].Cells["UserNo"].Value.ToString();
                    string strUserName = dgvUser.SelectedRows[0].Cells["UserNickName"].Value.ToString();
                    if (Common.Mtd.IsUseFinger)
                    {
                        frm_FingerRegister frmFingerRegister = new frm_FingerRegister(strUserNo, strUserName);
                        // The handler is attached before ShowDialog, so the finger grid refreshes
                        // when the dialog raises the event during its modal run.
                        frmFingerRegister.EAddUserFinger += new frm_FingerRegister.delAddUserFinger(frmFingerRegister_EAddUserFinger);
                        frmFingerRegister.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void frmFingerRegister_EAddUserFinger()
        {
            try
            {
                BindUserFingerDgv();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvFinger.SelectedRows.Count > 0)
                {
                    string strFingerFPID = FingerFPID.HeaderText;
                    string strId = dgvFinger.SelectedRows[0].Cells["id"].Value.ToString();
                    string strFingerFPID_Value = dgvFinger.SelectedRows[0].Cells["FingerFPID"].Value.ToString();
                    string strUserNo = dgvUser.SelectedRows[0].Cells["UserNo"].Value.ToString();
                    dr = dtLang.Select("ControlName='W0237'");
                    // The prompt text comes from the dtLang row whose ControlName is W0237, with a
                    // fallback text when there is none. For example, finger number 3 with no such
                    // row gives 指纹编号[3],确定删除?
                    string strMsg = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "确定删除?";
                    if (MessageBox.Show(strFingerFPID + string.Format("[{0}],", strFingerFPID_Value)+ strMsg, "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                    else
                    {
                        // The hidden id cell must parse as an Int32; a failure lands in the catch
                        // and shows its message, and nothing is deleted.
                        bu.DelUserFinger(Convert.ToInt32(strId));
                        BindUserFingerDgv();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void BindUserDgv()
        {
            try
            {
                DataTable dt = bu.GetUserNotSa();
                // With AutoGenerateColumns off, only the designer's columns appear, each filled
                // from the table column named by its DataPropertyName.
                dgvUser.AutoGenerateColumns = false;
                dgvUser.DataSource = dt;
            }
            catch
            {
                throw;
            }
        }

        private void BindUserFingerDgv()
        {
            try
            {
                // With no user selected, the finger grid keeps its previous rows.
                if (dgvUser.SelectedRows.Count > 0)
                {
                    string strUserNo = dgvUser.SelectedRows[0].Cells["UserNo"].Value.ToString();
                    DataTable dt = bu.GetUserFingers(strUserNo);
                    dgvFinger.AutoGenerateColumns = false;
                    dgvFinger.DataSource = dt;
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
