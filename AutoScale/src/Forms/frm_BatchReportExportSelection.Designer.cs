namespace AutoScale.Forms
{
    partial class frm_BatchReportExportSelection
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 释放窗体中所有正在使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.btnExport = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.clbReportNames = new System.Windows.Forms.CheckedListBox();
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).BeginInit();
            this.SuspendLayout();
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(16, 175);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 5;
            this.btnExport.Text = "导出(&E)";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(114, 175);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "关闭(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // clbReportNames
            // 
            this.clbReportNames.Dock = System.Windows.Forms.DockStyle.Top;
            this.clbReportNames.FormattingEnabled = true;
            this.clbReportNames.Location = new System.Drawing.Point(0, 0);
            this.clbReportNames.Name = "clbReportNames";
            this.clbReportNames.Size = new System.Drawing.Size(208, 148);
            this.clbReportNames.TabIndex = 16;
            // 
            // frm_BatchReportExportSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(208, 220);
            this.Controls.Add(this.clbReportNames);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnExport);
            this.Name = "frm_BatchReportExportSelection";
            this.Text = "批次报表导出选择";
            this.Load += new System.EventHandler(this.frm_BatchReportExportSelection_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckedListBox clbReportNames;
    }
}
