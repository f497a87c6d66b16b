/*
 * Collects a group number and notes, stores a new group through B_Groups, writes an operation log
 * and passes the new number to EndAddGroup listeners. Checks run in order: not blank, allowed
 * characters by isRegularWords, then not already existing; a failure shows a message, refocuses
 * the number box and stops. After a save both boxes are cleared for the next entry, and the dialog
 * closes with OK only when cbClose is checked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AutoScale.Model;
using AutoScale.BLL.Forms;

namespace AutoScale.Forms
{
    /// <summary>
    /// 组添加
    /// </summary>
    public partial class frm_GroupsAdd : AutoScale.Forms.frmTemplates.FrmTemp1
    {
        /// <summary>
        /// Subscribers receive the saved group number, for example to refresh or select it in a
        /// calling list.
        /// </summary>
        public delegate void PopEventArgs(string GroupNo);//定义委托，返回
        [field: NonSerialized]
        public event PopEventArgs EndAddGroup;

        B_Groups bm = new B_Groups();
        public frm_GroupsAdd()
        {
            InitializeComponent();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The trimmed text is tested, so input of only spaces counts as empty.
            if (string.IsNullOrWhiteSpace(txtGroupNo.Text.Trim()))
            {
                // The message template is the ControlText of the first dtLang row with this
                // ControlName, or the built-in text if none matches; {0} takes the label's text.
                DataRow[] rows = dtLang.Select("ControlName='W0801'");
                string falg = rows.Length > 0 ? rows[0]["ControlText"].ToString() : "请输入{0}";
                MessageBox.Show(string.Format(falg, lblGroupNo.Text));
                txtGroupNo.Focus();
                txtGroupNo.SelectAll();
                return;
            }
            if (!new Common.Mtd().isRegularWords(txtGroupNo.Text.Trim()))
            {
                DataRow[] rows = dtLang.Select("ControlName='W0909'");
                string falg = rows.Length > 0 ? rows[0]["ControlText"].ToString() : "{0}只能包含字母、数字、中线和下划线且必须以字母或数字开头";
                MessageBox.Show(string.Format(falg, lblGroupNo.Text));
                txtGroupNo.Focus();
                txtGroupNo.SelectAll();
                return;
            }
            // The existence check, the stored value and the log all use the trimmed text, so "A1 "
            // and "A1" are the same number.
            if (bm.isGroupExisting(txtGroupNo.Text.Trim()))
            {
                DataRow[] rows = dtLang.Select("ControlName='W0802'");
                string falg = rows.Length > 0 ? rows[0]["ControlText"].ToString() : "该{0}已存在,无法重复增加!";
                MessageBox.Show(string.Format(falg, lblGroupNo.Text));
                txtGroupNo.Focus();
                txtGroupNo.SelectAll();
                return;
            }
            GroupsModel model = new GroupsModel();
            model.GroupNo = txtGroupNo.Text.Trim();
            model.Notes = txtNotes.Text.Trim();
            bm.AddGroups(model);
            //记录操作日志
            List<OperationLog> list = new List<OperationLog>();
            OperationLog log;
            // The overall record holds operator, form, type and time for the batch; the list holds
            // per-field rows, here only the new group number.
            OperationLog overall = new OperationLog() { Operator = UserAuthority.Common.Mtd.UserNickName, OperatingForm = "W0911", OperatingType = "W1189", OperatingTime = DateTime.Now };
            log = new OperationLog();
            log.Field = "W0912";
            log.NewValue = txtGroupNo.Text.Trim();
            list.Add(log);

            new AutoScale.BLL.Forms.B_OperationLog().AddOperationLogs(list, overall);
            // Raised after insert and logging but before the boxes are cleared, so it reads the
            // number from the model.
            if (EndAddGroup != null) EndAddGroup(model.GroupNo);
            txtGroupNo.Clear();
            txtNotes.Clear();
            txtGroupNo.Focus();
            if (cbClose.Checked) DialogResult = DialogResult.OK;
        }
    }
}
