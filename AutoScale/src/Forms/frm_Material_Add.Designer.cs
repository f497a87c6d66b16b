namespace AutoScale.Forms
{
    partial class frm_Material_Add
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
            this.cbClose = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.lbPartName = new System.Windows.Forms.Label();
            this.lbPartNo = new System.Windows.Forms.Label();
            this.txtPartName = new System.Windows.Forms.TextBox();
            this.txtPartNo = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).BeginInit();
            this.SuspendLayout();
            // 
            // cbClose
            // 
            this.cbClose.AutoSize = true;
            this.cbClose.Location = new System.Drawing.Point(163, 109);
            this.cbClose.Name = "cbClose";
            this.cbClose.Size = new System.Drawing.Size(84, 16);
            this.cbClose.TabIndex = 16;
            this.cbClose.TabStop = false;
            this.cbClose.Text = "保存并关闭";
            this.cbClose.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(285, 138);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "关闭(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(204, 138);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 13;
            this.btnSave.TabStop = false;
            this.btnSave.Text = "保存(&S)";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lbPartName
            // 
            this.lbPartName.Location = new System.Drawing.Point(7, 57);
            this.lbPartName.Name = "lbPartName";
            this.lbPartName.Size = new System.Drawing.Size(146, 18);
            this.lbPartName.TabIndex = 7;
            this.lbPartName.Text = "物料名称";
            this.lbPartName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbPartNo
            // 
            this.lbPartNo.Location = new System.Drawing.Point(7, 26);
            this.lbPartNo.Name = "lbPartNo";
            this.lbPartNo.Size = new System.Drawing.Size(146, 18);
            this.lbPartNo.TabIndex = 8;
            this.lbPartNo.Text = "物料编号";
            this.lbPartNo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtPartName
            // 
            this.txtPartName.Location = new System.Drawing.Point(163, 57);
            this.txtPartName.Name = "txtPartName";
            this.txtPartName.Size = new System.Drawing.Size(197, 21);
            this.txtPartName.TabIndex = 12;
            // 
            // txtPartNo
            // 
            this.txtPartNo.Location = new System.Drawing.Point(163, 26);
            this.txtPartNo.Name = "txtPartNo";
            this.txtPartNo.Size = new System.Drawing.Size(197, 21);
            this.txtPartNo.TabIndex = 0;
            this.txtPartNo.Leave += new System.EventHandler(this.txtPartNo_Leave);
            // 
            // frm_Material_Add
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(409, 192);
            this.Controls.Add(this.cbClose);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lbPartName);
            this.Controls.Add(this.lbPartNo);
            this.Controls.Add(this.txtPartName);
            this.Controls.Add(this.txtPartNo);
            this.Name = "frm_Material_Add";
            this.Text = "新增物料资料";
            this.Load += new System.EventHandler(this.frm_Material_Add_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox cbClose;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lbPartName;
        private System.Windows.Forms.Label lbPartNo;
        private System.Windows.Forms.TextBox txtPartName;
        private System.Windows.Forms.TextBox txtPartNo;
    }
}
