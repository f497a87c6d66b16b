/*
 * Adds one formula group per save. The trimmed name is checked for blank and for an existing
 * group, then stored through B_Formula and logged as an operation. EndAddFormulaGroup is raised so
 * the opener can reload. With cbClose checked the dialog ends after the save; unchecked, the box
 * is cleared for the next entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AutoScale.BLL.Forms;
using AutoScale.Model;

namespace AutoScale.Forms
{
    /// <summary>
    /// 新增配方分组(frm_FormulaGroup 的新增)
    /// </summary>
    public class frm_FormulaGroupAdd : frmTemplates.FrmTemp1
    {
        public delegate void PopEventArgs();

        /// <summary>
        /// Raised once after every successful save, before the text box is cleared. It is
        /// null-checked, so the form also works with no subscriber.
        /// </summary>
        public event PopEventArgs EndAddFormulaGroup;

        private Label lblGroupNo;
        private TextBox txtGroupNo;
        private CheckBox cbClose;
        private Button btnSave;
        private Button btnClose;

        private B_Formula bm = new B_Formula();

        public frm_FormulaGroupAdd()
        {
            InitializeComponent();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            DataRow[] rows;
            string text;
            // Trim makes an all-space entry count as empty. Messages come from dtLang by code with
            // a built-in fallback, and {0} is filled with the label text, e.g. 请输入配方分组.
            if (string.IsNullOrWhiteSpace(txtGroupNo.Text.Trim()))
            {
                rows = dtLang.Select("ControlName='W0801'");
                text = rows.Length > 0 ? rows[0]["ControlText"].ToString() : "请输入{0}";
                MessageBox.Show(string.Format(text, lblGroupNo.Text));
                txtGroupNo.Focus(); txtGroupNo.SelectAll(); return;
            }
            // The duplicate check runs before AddFormulaGroup, so an existing group is never added
            // twice. Both calls use the same trimmed text.
            if (bm.isFormulaGroupExisting(txtGroupNo.Text.Trim()))
            {
                rows = dtLang.Select("ControlName='W0802'");
                text = rows.Length > 0 ? rows[0]["ControlText"].ToString() : "该{0}已存在,无法重复增加!";
                MessageBox.Show(string.Format(text, lblGroupNo.Text));
                txtGroupNo.Focus(); txtGroupNo.SelectAll(); return;
            }
            bm.AddFormulaGroup(txtGroupNo.Text.Trim());

            //记录操作日志
            List<OperationLog> list = new List<OperationLog>();
            // One log line per saved group: field W0797 with the new name as NewValue. The header
            // record passed next carries the user, form code, operation type, group name and time.
            list.Add(new OperationLog { Field = "W0797", NewValue = txtGroupNo.Text.Trim() });
            new B_OperationLog().AddOperationLogs(list, new OperationLog { Operator = UserAuthority.Common.Mtd.UserName, OperatingForm = "W0796", OperatingType = "W1189", OperatingObject = txtGroupNo.Text.Trim(), OperatingTime = DateTime.Now });

            if (EndAddFormulaGroup != null)
                EndAddFormulaGroup();
            txtGroupNo.Clear();
            txtGroupNo.Focus();
            // cbClose starts checked, and setting DialogResult ends a modal dialog. Unchecked, the
            // cleared box keeps focus for another group.
            if (cbClose.Checked) DialogResult = DialogResult.OK;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblGroupNo = new Label();
            this.txtGroupNo = new TextBox();
            this.cbClose = new CheckBox();
            this.btnSave = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.lblGroupNo.Location = new System.Drawing.Point(20, 23);
            this.lblGroupNo.Name = "lblGroupNo";
            this.lblGroupNo.Size = new System.Drawing.Size(80, 20);
            this.lblGroupNo.Text = "配方分组";
            this.txtGroupNo.Location = new System.Drawing.Point(105, 20);
            this.txtGroupNo.Name = "txtGroupNo";
            this.txtGroupNo.Size = new System.Drawing.Size(180, 21);
            this.cbClose.Checked = true;
            this.cbClose.Location = new System.Drawing.Point(20, 60);
            this.cbClose.Name = "cbClose";
            this.cbClose.Size = new System.Drawing.Size(100, 20);
            this.cbClose.Text = "存档后关闭";
            this.btnSave.Location = new System.Drawing.Point(130, 58);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 25);
            this.btnSave.Text = "存档";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnClose.Location = new System.Drawing.Point(210, 58);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.Text = "关闭";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new System.Drawing.Size(310, 100);
            this.Controls.Add(this.lblGroupNo);
            this.Controls.Add(this.txtGroupNo);
            this.Controls.Add(this.cbClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.Name = "frm_FormulaGroupAdd";
            this.Text = "配方分组";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
