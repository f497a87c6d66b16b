namespace AutoScale.Forms
{
    partial class frm_WorkOrderModBatch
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
            this.label1 = new System.Windows.Forms.Label();
            this.txtWorkOrderNo = new System.Windows.Forms.TextBox();
            this.txtProductNo = new System.Windows.Forms.TextBox();
            this.txtOrderBatchNum = new System.Windows.Forms.TextBox();
            this.txtTargetBatchNum = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtFinishBatchNum = new System.Windows.Forms.TextBox();
            this.lblFinishBatchNum = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "工单编号";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtWorkOrderNo
            // 
            this.txtWorkOrderNo.Location = new System.Drawing.Point(140, 26);
            this.txtWorkOrderNo.Name = "txtWorkOrderNo";
            this.txtWorkOrderNo.ReadOnly = true;
            this.txtWorkOrderNo.Size = new System.Drawing.Size(177, 21);
            this.txtWorkOrderNo.TabIndex = 1;
            this.txtWorkOrderNo.TabStop = false;
            // 
            // txtProductNo
            // 
            this.txtProductNo.Location = new System.Drawing.Point(140, 61);
            this.txtProductNo.Name = "txtProductNo";
            this.txtProductNo.ReadOnly = true;
            this.txtProductNo.Size = new System.Drawing.Size(177, 21);
            this.txtProductNo.TabIndex = 1;
            this.txtProductNo.TabStop = false;
            // 
            // txtOrderBatchNum
            // 
            this.txtOrderBatchNum.Location = new System.Drawing.Point(140, 96);
            this.txtOrderBatchNum.Name = "txtOrderBatchNum";
            this.txtOrderBatchNum.ReadOnly = true;
            this.txtOrderBatchNum.Size = new System.Drawing.Size(177, 21);
            this.txtOrderBatchNum.TabIndex = 1;
            this.txtOrderBatchNum.TabStop = false;
            // 
            // txtTargetBatchNum
            // 
            this.txtTargetBatchNum.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtTargetBatchNum.Location = new System.Drawing.Point(140, 131);
            this.txtTargetBatchNum.Name = "txtTargetBatchNum";
            this.txtTargetBatchNum.Size = new System.Drawing.Size(177, 21);
            this.txtTargetBatchNum.TabIndex = 1;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(161, 203);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.TabStop = false;
            this.btnSave.Text = "保存(&S)";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(242, 203);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.TabStop = false;
            this.btnClose.Text = "关闭(&C)";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(122, 21);
            this.label2.TabIndex = 0;
            this.label2.Text = "产品编号";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 96);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(122, 21);
            this.label3.TabIndex = 0;
            this.label3.Text = "计划批次";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 131);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(122, 21);
            this.label4.TabIndex = 0;
            this.label4.Text = "目标批次";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtFinishBatchNum
            // 
            this.txtFinishBatchNum.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtFinishBatchNum.Location = new System.Drawing.Point(140, 164);
            this.txtFinishBatchNum.Name = "txtFinishBatchNum";
            this.txtFinishBatchNum.Size = new System.Drawing.Size(177, 21);
            this.txtFinishBatchNum.TabIndex = 0;
            // 
            // lblFinishBatchNum
            // 
            this.lblFinishBatchNum.Location = new System.Drawing.Point(12, 164);
            this.lblFinishBatchNum.Name = "lblFinishBatchNum";
            this.lblFinishBatchNum.Size = new System.Drawing.Size(122, 21);
            this.lblFinishBatchNum.TabIndex = 16;
            this.lblFinishBatchNum.Text = "完工批次";
            this.lblFinishBatchNum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // frm_WorkOrderModBatch
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(385, 253);
            this.Controls.Add(this.txtFinishBatchNum);
            this.Controls.Add(this.lblFinishBatchNum);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtTargetBatchNum);
            this.Controls.Add(this.txtOrderBatchNum);
            this.Controls.Add(this.txtProductNo);
            this.Controls.Add(this.txtWorkOrderNo);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "frm_WorkOrderModBatch";
            this.Text = "修改生产批次";
            this.Load += new System.EventHandler(this.frm_WorkOrderModBatch_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtWorkOrderNo;
        private System.Windows.Forms.TextBox txtProductNo;
        private System.Windows.Forms.TextBox txtOrderBatchNum;
        private System.Windows.Forms.TextBox txtTargetBatchNum;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtFinishBatchNum;
        private System.Windows.Forms.Label lblFinishBatchNum;
    }
}
