namespace AutoScale.Forms
{
    partial class frm_ShiftEntryAdd
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cmbGroups = new System.Windows.Forms.ComboBox();
            this.lblGroups = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dtpEndTime = new System.Windows.Forms.DateTimePicker();
            this.dtpStartTime = new System.Windows.Forms.DateTimePicker();
            this.txtShiftName = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.lblStartTime = new System.Windows.Forms.Label();
            this.lblShiftName = new System.Windows.Forms.Label();
            this.txtShiftNo = new System.Windows.Forms.TextBox();
            this.lblShiftNo = new System.Windows.Forms.Label();
            this.chkIsMorrow = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbGroups
            // 
            this.cmbGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGroups.FormattingEnabled = true;
            this.cmbGroups.Location = new System.Drawing.Point(115, 148);
            this.cmbGroups.Name = "cmbGroups";
            this.cmbGroups.Size = new System.Drawing.Size(285, 20);
            this.cmbGroups.TabIndex = 4;
            // 
            // lblGroups
            // 
            this.lblGroups.Location = new System.Drawing.Point(7, 148);
            this.lblGroups.Name = "lblGroups";
            this.lblGroups.Size = new System.Drawing.Size(102, 18);
            this.lblGroups.TabIndex = 21;
            this.lblGroups.Text = "组别编号";
            this.lblGroups.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(280, 113);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(18, 18);
            this.label1.TabIndex = 19;
            this.label1.Text = "~";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dtpEndTime
            // 
            this.dtpEndTime.CustomFormat = "HH:mm";
            this.dtpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEndTime.Location = new System.Drawing.Point(313, 108);
            this.dtpEndTime.Name = "dtpEndTime";
            this.dtpEndTime.ShowUpDown = true;
            this.dtpEndTime.Size = new System.Drawing.Size(87, 21);
            this.dtpEndTime.TabIndex = 3;
            this.dtpEndTime.Value = new System.DateTime(2017, 2, 17, 11, 23, 0, 0);
            // 
            // dtpStartTime
            // 
            this.dtpStartTime.CustomFormat = "HH:mm";
            this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStartTime.Location = new System.Drawing.Point(187, 108);
            this.dtpStartTime.Name = "dtpStartTime";
            this.dtpStartTime.ShowUpDown = true;
            this.dtpStartTime.Size = new System.Drawing.Size(87, 21);
            this.dtpStartTime.TabIndex = 2;
            this.dtpStartTime.Value = new System.DateTime(2017, 2, 17, 11, 23, 0, 0);
            // 
            // txtShiftName
            // 
            this.txtShiftName.Location = new System.Drawing.Point(115, 71);
            this.txtShiftName.MaxLength = 20;
            this.txtShiftName.Name = "txtShiftName";
            this.txtShiftName.Size = new System.Drawing.Size(285, 21);
            this.txtShiftName.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(325, 185);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 13;
            this.btnClose.TabStop = false;
            this.btnClose.Text = "关闭(&C)";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(244, 185);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "保存(&S)";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lblStartTime
            // 
            this.lblStartTime.Location = new System.Drawing.Point(7, 110);
            this.lblStartTime.Name = "lblStartTime";
            this.lblStartTime.Size = new System.Drawing.Size(102, 18);
            this.lblStartTime.TabIndex = 8;
            this.lblStartTime.Text = "班次时间";
            this.lblStartTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblShiftName
            // 
            this.lblShiftName.Location = new System.Drawing.Point(7, 71);
            this.lblShiftName.Name = "lblShiftName";
            this.lblShiftName.Size = new System.Drawing.Size(102, 18);
            this.lblShiftName.TabIndex = 6;
            this.lblShiftName.Text = "班次名称";
            this.lblShiftName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtShiftNo
            // 
            this.txtShiftNo.Enabled = false;
            this.txtShiftNo.Location = new System.Drawing.Point(115, 30);
            this.txtShiftNo.Name = "txtShiftNo";
            this.txtShiftNo.ReadOnly = true;
            this.txtShiftNo.Size = new System.Drawing.Size(285, 21);
            this.txtShiftNo.TabIndex = 10;
            this.txtShiftNo.TabStop = false;
            // 
            // lblShiftNo
            // 
            this.lblShiftNo.Location = new System.Drawing.Point(7, 30);
            this.lblShiftNo.Name = "lblShiftNo";
            this.lblShiftNo.Size = new System.Drawing.Size(102, 18);
            this.lblShiftNo.TabIndex = 4;
            this.lblShiftNo.Text = "班别编号";
            this.lblShiftNo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkIsMorrow
            // 
            this.chkIsMorrow.AutoSize = true;
            this.chkIsMorrow.Location = new System.Drawing.Point(116, 110);
            this.chkIsMorrow.Name = "chkIsMorrow";
            this.chkIsMorrow.Size = new System.Drawing.Size(48, 16);
            this.chkIsMorrow.TabIndex = 22;
            this.chkIsMorrow.Text = "次日";
            this.chkIsMorrow.UseVisualStyleBackColor = true;
            // 
            // frm_ShiftEntryAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(426, 231);
            this.Controls.Add(this.dtpStartTime);
            this.Controls.Add(this.chkIsMorrow);
            this.Controls.Add(this.cmbGroups);
            this.Controls.Add(this.lblGroups);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dtpEndTime);
            this.Controls.Add(this.txtShiftName);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblStartTime);
            this.Controls.Add(this.lblShiftName);
            this.Controls.Add(this.txtShiftNo);
            this.Controls.Add(this.lblShiftNo);
            this.Name = "frm_ShiftEntryAdd";
            this.Text = "新增班别明细";
            this.Load += new System.EventHandler(this.frm_ShiftEntryAdd_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox txtShiftNo;
        private System.Windows.Forms.Label lblShiftNo;
        private System.Windows.Forms.Label lblShiftName;
        private System.Windows.Forms.Label lblStartTime;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.TextBox txtShiftName;
        private System.Windows.Forms.DateTimePicker dtpStartTime;
        private System.Windows.Forms.DateTimePicker dtpEndTime;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblGroups;
        private System.Windows.Forms.ComboBox cmbGroups;
        private System.Windows.Forms.CheckBox chkIsMorrow;
    }
}
