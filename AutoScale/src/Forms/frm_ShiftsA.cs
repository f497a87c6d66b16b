/*
 * Dialog for adding one shift code with notes. Saving validates the trimmed code, inserts it
 * through B_Shifts, writes an operation-log entry through B_OperationLog, then raises EndAddShifts
 * with the code. Messages are looked up by key in the inherited dtLang table, with built-in
 * Chinese text as the fallback. After a save the form either closes or clears itself for the next
 * entry, depending on the check box.
 */
using System;
using System.Windows.Forms;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using AutoScale.BLL;
using System.Data;
using System.Windows.Forms.DataVisualization.Charting;
using System.Collections.Generic;
using Common;
using System.IO.Ports;
using System.ServiceProcess;
namespace AutoScale.Forms
{
    /// <summary>
    /// Dialog for adding a single shift code with optional notes.
    /// </summary>
    public class frm_ShiftsA : frmTemplates.FrmTemp1
    {
        /// <summary>
        /// Handler signature for EndAddShifts; it receives the trimmed shift code that was just
        /// saved.
        /// </summary>
        public delegate void PopEventArgs(string ShiftNo);

        /// <summary>
        /// Raised only after a save succeeds. When no handler is attached it is null and is
        /// skipped.
        /// </summary>
        public event PopEventArgs EndAddShifts;

        private System.Windows.Forms.TextBox txtShiftNo;
        private System.Windows.Forms.Label lblShiftNo;
        private System.Windows.Forms.TextBox txtNotes;
        private System.Windows.Forms.Label lblNotes;
        private System.Windows.Forms.CheckBox cbClose;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;

        /// <summary>
        /// One instance serves both the duplicate check and the insert for the life of the form.
        /// </summary>
        private BLL.Forms.B_Shifts bm = new BLL.Forms.B_Shifts();

        private System.ComponentModel.IContainer components = null;

        public frm_ShiftsA()
        {
            InitializeComponent();
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            DataRow[] lr;
            string strTemp;

            // Each check below shows a message, refocuses the code box and returns, so nothing is
            // saved until all three pass, in this order.
            if (string.IsNullOrWhiteSpace(this.txtShiftNo.Text.Trim()))
            {
                // Message text comes from dtLang by key; when no row matches, the built-in Chinese
                // text is used, with {0} filled by the label caption.
                lr = dtLang.Select("ControlName='W0801'");
                strTemp = lr.Length > 0 ? lr[0]["ControlText"].ToString() : "请输入{0}";
                MessageBox.Show(String.Format(strTemp, lblShiftNo.Text));
                this.txtShiftNo.Focus(); this.txtShiftNo.SelectAll(); return;
            }
            // Runs only after the empty check passes. It rejects the trimmed code whenever
            // Common.Mtd's isRegularWords returns false, and the fallback text tells the user the
            // allowed format.
            if (!new Common.Mtd().isRegularWords(this.txtShiftNo.Text.Trim()))
            {
                lr = dtLang.Select("ControlName='W0909'");
                strTemp = lr.Length > 0 ? lr[0]["ControlText"].ToString() : "{0}只能包含字母、数字、中线和下划线且必须以字母或数字开头";
                MessageBox.Show(String.Format(strTemp, lblShiftNo.Text));
                this.txtShiftNo.Focus(); this.txtShiftNo.SelectAll(); return;
            }
            // The code is trimmed before every check and before saving, so " A1" and "A1" count as
            // the same shift.
            if (bm.isShiftExisting(this.txtShiftNo.Text.Trim()))
            {
                lr = dtLang.Select("ControlName='W0802'");
                strTemp = lr.Length > 0 ? lr[0]["ControlText"].ToString() : "该{0}已存在,无法重复增加!";
                MessageBox.Show(String.Format(strTemp, lblShiftNo.Text));
                this.txtShiftNo.Focus(); this.txtShiftNo.SelectAll(); return;
            }
            // Both fields are trimmed, so notes made only of spaces are saved as an empty string.
            AutoScale.Model.ShiftsModel data = new AutoScale.Model.ShiftsModel();
            data.ShiftNo = this.txtShiftNo.Text.Trim();
            data.Notes = this.txtNotes.Text.Trim();
            bm.AddShifts(data);

            List<OperationLog> lo = new List<OperationLog>();
            // The log holds one master entry with one detail row recording the new code.
            OperationLog mastO = new OperationLog { Operator = UserAuthority.Common.Mtd.UserNickName, OperatingForm = "W0914", OperatingType = "W1189", OperatingTime = DateTime.Now };
            OperationLog detO = new OperationLog { Field = "W0915", NewValue = this.txtShiftNo.Text.Trim() };
            lo.Add(detO);
            new B_OperationLog().AddOperationLogs(lo, mastO);


            // Subscribers get the saved code after the insert and log entry, so a handler may
            // reload the shift list and see it.
            if (EndAddShifts != null)
                EndAddShifts(data.ShiftNo);
            // The fields are cleared even when the dialog is about to close.
            this.txtShiftNo.Clear(); this.txtNotes.Clear(); this.txtShiftNo.Focus();
            // With the box ticked, setting DialogResult closes a modal dialog; unticked, the
            // cleared fields let the user enter another shift without reopening.
            if (this.cbClose.Checked == true) this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The shift code is limited to 20 characters and the notes to 100. cbClose starts ticked,
        /// so by default a save closes the dialog. btnClose has no click handler: its DialogResult
        /// of Cancel closes a modal dialog by itself. dtLang's BeginInit and EndInit wrap the whole
        /// setup.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtShiftNo = new System.Windows.Forms.TextBox();
            this.lblShiftNo = new System.Windows.Forms.Label();
            this.txtNotes = new System.Windows.Forms.TextBox();
            this.lblNotes = new System.Windows.Forms.Label();
            this.cbClose = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).BeginInit();
            this.SuspendLayout();
            // 
            // txtShiftNo
            // 
            this.txtShiftNo.Location = new System.Drawing.Point(174, 21);
            this.txtShiftNo.MaxLength = 20;
            this.txtShiftNo.Name = "txtShiftNo";
            this.txtShiftNo.Size = new System.Drawing.Size(202, 21);
            this.txtShiftNo.TabIndex = 20;
            // 
            // lblShiftNo
            // 
            this.lblShiftNo.Location = new System.Drawing.Point(30, 21);
            this.lblShiftNo.Name = "lblShiftNo";
            this.lblShiftNo.Size = new System.Drawing.Size(118, 18);
            this.lblShiftNo.TabIndex = 21;
            this.lblShiftNo.Text = "班别编号";
            this.lblShiftNo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtNotes
            // 
            this.txtNotes.Location = new System.Drawing.Point(174, 57);
            this.txtNotes.MaxLength = 100;
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.Size = new System.Drawing.Size(202, 21);
            this.txtNotes.TabIndex = 22;
            // 
            // lblNotes
            // 
            this.lblNotes.Location = new System.Drawing.Point(30, 57);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Size = new System.Drawing.Size(118, 18);
            this.lblNotes.TabIndex = 23;
            this.lblNotes.Text = "备注";
            this.lblNotes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbClose
            // 
            this.cbClose.AutoSize = true;
            this.cbClose.Checked = true;
            this.cbClose.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbClose.Location = new System.Drawing.Point(50, 109);
            this.cbClose.Name = "cbClose";
            this.cbClose.Size = new System.Drawing.Size(84, 16);
            this.cbClose.TabIndex = 26;
            this.cbClose.TabStop = false;
            this.cbClose.Text = "保存并关闭";
            this.cbClose.UseVisualStyleBackColor = true;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(297, 105);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 25;
            this.btnClose.TabStop = false;
            this.btnClose.Text = "关闭(&C)";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(217, 105);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 24;
            this.btnSave.TabStop = false;
            this.btnSave.Text = "保存(&S)";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // frm_ShiftsA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 165);
            this.Controls.Add(this.cbClose);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtNotes);
            this.Controls.Add(this.lblNotes);
            this.Controls.Add(this.txtShiftNo);
            this.Controls.Add(this.lblShiftNo);
            this.Name = "frm_ShiftsA";
            this.Text = "新增班别";
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
