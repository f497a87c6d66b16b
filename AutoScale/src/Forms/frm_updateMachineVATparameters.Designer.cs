namespace AutoScale.Forms
{
    partial class frm_updateMachineVATparameters
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.TXTBigMotorRPM = new System.Windows.Forms.TextBox();
            this.TXTBigMotorLowFreouency = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TXTBigMotorHighFreouency = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TXTBigMotorReductionRatio = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.TXTThirdSpeed = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.TXTFirstSpeed = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.TXTInchingSpeed = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.TXTFirstInertia = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.TXTSecondSpeed = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.TXTSecondInertia = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.TXTThirdInertia = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.TXTBigMotorAngle = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.TXTInchingInertia = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.TXTChannelNo = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.lal1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "高速电机转速";
            // 
            // TXTBigMotorRPM
            // 
            this.TXTBigMotorRPM.Location = new System.Drawing.Point(111, 49);
            this.TXTBigMotorRPM.Name = "TXTBigMotorRPM";
            this.TXTBigMotorRPM.Size = new System.Drawing.Size(158, 21);
            this.TXTBigMotorRPM.TabIndex = 1;
            // 
            // TXTBigMotorLowFreouency
            // 
            this.TXTBigMotorLowFreouency.Location = new System.Drawing.Point(111, 91);
            this.TXTBigMotorLowFreouency.Name = "TXTBigMotorLowFreouency";
            this.TXTBigMotorLowFreouency.Size = new System.Drawing.Size(158, 21);
            this.TXTBigMotorLowFreouency.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(302, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "高速电机高频";
            // 
            // TXTBigMotorHighFreouency
            // 
            this.TXTBigMotorHighFreouency.Location = new System.Drawing.Point(397, 49);
            this.TXTBigMotorHighFreouency.Name = "TXTBigMotorHighFreouency";
            this.TXTBigMotorHighFreouency.Size = new System.Drawing.Size(158, 21);
            this.TXTBigMotorHighFreouency.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 94);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "高速电机低频";
            // 
            // TXTBigMotorReductionRatio
            // 
            this.TXTBigMotorReductionRatio.Location = new System.Drawing.Point(397, 91);
            this.TXTBigMotorReductionRatio.Name = "TXTBigMotorReductionRatio";
            this.TXTBigMotorReductionRatio.Size = new System.Drawing.Size(158, 21);
            this.TXTBigMotorReductionRatio.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(302, 94);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "高速电机减速比";
            // 
            // TXTThirdSpeed
            // 
            this.TXTThirdSpeed.Location = new System.Drawing.Point(111, 185);
            this.TXTThirdSpeed.Name = "TXTThirdSpeed";
            this.TXTThirdSpeed.Size = new System.Drawing.Size(158, 21);
            this.TXTThirdSpeed.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(50, 188);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "三段速";
            // 
            // TXTFirstSpeed
            // 
            this.TXTFirstSpeed.Location = new System.Drawing.Point(111, 135);
            this.TXTFirstSpeed.Name = "TXTFirstSpeed";
            this.TXTFirstSpeed.Size = new System.Drawing.Size(158, 21);
            this.TXTFirstSpeed.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(50, 144);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "一段速";
            // 
            // TXTInchingSpeed
            // 
            this.TXTInchingSpeed.Location = new System.Drawing.Point(397, 185);
            this.TXTInchingSpeed.Name = "TXTInchingSpeed";
            this.TXTInchingSpeed.Size = new System.Drawing.Size(158, 21);
            this.TXTInchingSpeed.TabIndex = 13;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(38, 226);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "第一惯性";
            // 
            // TXTFirstInertia
            // 
            this.TXTFirstInertia.Location = new System.Drawing.Point(111, 226);
            this.TXTFirstInertia.Name = "TXTFirstInertia";
            this.TXTFirstInertia.Size = new System.Drawing.Size(158, 21);
            this.TXTFirstInertia.TabIndex = 15;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(302, 188);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 14;
            this.label8.Text = "寸动段速";
            // 
            // TXTSecondSpeed
            // 
            this.TXTSecondSpeed.Location = new System.Drawing.Point(397, 135);
            this.TXTSecondSpeed.Name = "TXTSecondSpeed";
            this.TXTSecondSpeed.Size = new System.Drawing.Size(158, 21);
            this.TXTSecondSpeed.TabIndex = 17;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(302, 144);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 12);
            this.label9.TabIndex = 16;
            this.label9.Text = "二段速";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(397, 311);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 18;
            this.button1.Text = "保存";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // TXTSecondInertia
            // 
            this.TXTSecondInertia.Location = new System.Drawing.Point(397, 229);
            this.TXTSecondInertia.Name = "TXTSecondInertia";
            this.TXTSecondInertia.Size = new System.Drawing.Size(158, 21);
            this.TXTSecondInertia.TabIndex = 20;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(302, 232);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 12);
            this.label10.TabIndex = 19;
            this.label10.Text = "第二惯性";
            // 
            // TXTThirdInertia
            // 
            this.TXTThirdInertia.Location = new System.Drawing.Point(111, 274);
            this.TXTThirdInertia.Name = "TXTThirdInertia";
            this.TXTThirdInertia.Size = new System.Drawing.Size(158, 21);
            this.TXTThirdInertia.TabIndex = 22;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(38, 280);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(53, 12);
            this.label11.TabIndex = 21;
            this.label11.Text = "第三惯性";
            // 
            // TXTBigMotorAngle
            // 
            this.TXTBigMotorAngle.Location = new System.Drawing.Point(210, 313);
            this.TXTBigMotorAngle.Name = "TXTBigMotorAngle";
            this.TXTBigMotorAngle.Size = new System.Drawing.Size(59, 21);
            this.TXTBigMotorAngle.TabIndex = 24;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(7, 316);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(197, 12);
            this.label12.TabIndex = 23;
            this.label12.Text = "二段速惯性重量加螺杆旋转角度重量";
            // 
            // TXTInchingInertia
            // 
            this.TXTInchingInertia.Location = new System.Drawing.Point(397, 277);
            this.TXTInchingInertia.Name = "TXTInchingInertia";
            this.TXTInchingInertia.Size = new System.Drawing.Size(158, 21);
            this.TXTInchingInertia.TabIndex = 26;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(302, 280);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(53, 12);
            this.label13.TabIndex = 25;
            this.label13.Text = "寸动惯性";
            // 
            // TXTChannelNo
            // 
            this.TXTChannelNo.Location = new System.Drawing.Point(111, 12);
            this.TXTChannelNo.Name = "TXTChannelNo";
            this.TXTChannelNo.ReadOnly = true;
            this.TXTChannelNo.Size = new System.Drawing.Size(158, 21);
            this.TXTChannelNo.TabIndex = 28;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(62, 15);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(29, 12);
            this.label14.TabIndex = 27;
            this.label14.Text = "桶号";
            // 
            // lal1
            // 
            this.lal1.AutoSize = true;
            this.lal1.Location = new System.Drawing.Point(105, 52);
            this.lal1.Name = "lal1";
            this.lal1.Size = new System.Drawing.Size(0, 12);
            this.lal1.TabIndex = 29;
            // 
            // frm_updateMachineVATparameters
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(567, 349);
            this.Controls.Add(this.lal1);
            this.Controls.Add(this.TXTChannelNo);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.TXTInchingInertia);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.TXTBigMotorAngle);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.TXTThirdInertia);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.TXTSecondInertia);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.TXTSecondSpeed);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.TXTFirstInertia);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.TXTInchingSpeed);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.TXTFirstSpeed);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.TXTThirdSpeed);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.TXTBigMotorReductionRatio);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.TXTBigMotorHighFreouency);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TXTBigMotorLowFreouency);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TXTBigMotorRPM);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_updateMachineVATparameters";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "修改料桶参数";
            this.Load += new System.EventHandler(this.frm_updateMachineVATparameters_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TXTBigMotorRPM;
        private System.Windows.Forms.TextBox TXTBigMotorLowFreouency;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TXTBigMotorHighFreouency;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TXTBigMotorReductionRatio;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox TXTThirdSpeed;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox TXTFirstSpeed;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox TXTInchingSpeed;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox TXTFirstInertia;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox TXTSecondSpeed;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox TXTSecondInertia;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox TXTThirdInertia;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox TXTBigMotorAngle;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox TXTInchingInertia;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox TXTChannelNo;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label lal1;
    }
}
