namespace AutoScale.Forms
{
    partial class frm_MachineVATFrequencyparametersEdit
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
            this.txtChannelNo = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.txtBigMotorHighFreouency = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtBigMotorLowFreouency = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnInit = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).BeginInit();
            this.SuspendLayout();
            // 
            // txtChannelNo
            // 
            this.txtChannelNo.Location = new System.Drawing.Point(41, 27);
            this.txtChannelNo.Name = "txtChannelNo";
            this.txtChannelNo.ReadOnly = true;
            this.txtChannelNo.Size = new System.Drawing.Size(160, 21);
            this.txtChannelNo.TabIndex = 72;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(39, 12);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(29, 12);
            this.label14.TabIndex = 71;
            this.label14.Text = "桶号";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(41, 196);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(260, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "修改";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // txtBigMotorHighFreouency
            // 
            this.txtBigMotorHighFreouency.Location = new System.Drawing.Point(41, 81);
            this.txtBigMotorHighFreouency.Name = "txtBigMotorHighFreouency";
            this.txtBigMotorHighFreouency.Size = new System.Drawing.Size(160, 21);
            this.txtBigMotorHighFreouency.TabIndex = 1;
            this.txtBigMotorHighFreouency.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(39, 114);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 12);
            this.label3.TabIndex = 58;
            this.label3.Text = "变频器低速变频";
            // 
            // txtBigMotorLowFreouency
            // 
            this.txtBigMotorLowFreouency.Location = new System.Drawing.Point(41, 129);
            this.txtBigMotorLowFreouency.Name = "txtBigMotorLowFreouency";
            this.txtBigMotorLowFreouency.Size = new System.Drawing.Size(160, 21);
            this.txtBigMotorLowFreouency.TabIndex = 2;
            this.txtBigMotorLowFreouency.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(39, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 56;
            this.label2.Text = "变频器高速变频";
            // 
            // btnInit
            // 
            this.btnInit.Location = new System.Drawing.Point(41, 235);
            this.btnInit.Name = "btnInit";
            this.btnInit.Size = new System.Drawing.Size(260, 23);
            this.btnInit.TabIndex = 4;
            this.btnInit.Text = "料桶参数初始化";
            this.btnInit.UseVisualStyleBackColor = true;
            this.btnInit.Click += new System.EventHandler(this.btnInit_Click);
            // 
            // frm_MachineVATFrequencyparametersEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 292);
            this.Controls.Add(this.btnInit);
            this.Controls.Add(this.txtChannelNo);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtBigMotorHighFreouency);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtBigMotorLowFreouency);
            this.Controls.Add(this.label2);
            this.Name = "frm_MachineVATFrequencyparametersEdit";
            this.Text = "桶变频参数修改";
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtChannelNo;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox txtBigMotorHighFreouency;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtBigMotorLowFreouency;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnInit;
    }
}
