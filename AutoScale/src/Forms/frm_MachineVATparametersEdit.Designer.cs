using System;
using System.Windows.Forms;
using AutoScale.Model;
namespace AutoScale.Forms
{
    public class frm_MachineVATparametersEdit : System.Windows.Forms.Form
    {
        public delegate void SaveParamsEventArgs(MachineVATParametersModel MachineVATParameter);
        SaveParamsEventArgs myEvent;
        public event SaveParamsEventArgs SaveParams
        {
            add
            {
                SaveParamsEventArgs current = myEvent;
                SaveParamsEventArgs ResetNetTimer;
                do
                {
                    ResetNetTimer = current;
                    SaveParamsEventArgs newReset = (SaveParamsEventArgs)System.Delegate.Combine(ResetNetTimer, value);
                    current = System.Threading.Interlocked.CompareExchange(ref myEvent, newReset, ResetNetTimer);
                }
                while (!ReferenceEquals(ResetNetTimer, current));
            }
            remove
            {
                SaveParamsEventArgs current = myEvent;
                SaveParamsEventArgs ResetNetTimer;
                do
                {
                    ResetNetTimer = current;
                    SaveParamsEventArgs newReset = (SaveParamsEventArgs)System.Delegate.Remove(ResetNetTimer, value);
                    current = System.Threading.Interlocked.CompareExchange(ref myEvent, newReset, ResetNetTimer);
                }
                while (!ReferenceEquals(ResetNetTimer, current));
            }
        }
        MachineVATParametersModel MachineVATParameter = new MachineVATParametersModel();
        AutoScale.BLL.Forms.B_MachineVATParameters bm = new BLL.Forms.B_MachineVATParameters();
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frm_MachineVATparametersEdit(MachineVATParametersModel ma)
        {
            InitializeComponent();
            try
            {
                MachineVATParameter = ma;
                txtChannelNo.Text = ma.ChannelNo;
                txtBigMotorRPM.Text = ma.BigMotorRPM.ToString();
                txtBigMotorHighFreouency.Text = ma.BigMotorHighFreouency.ToString();
                txtBigMotorLowFreouency.Text = ma.BigMotorLowFreouency.ToString();
                txtBigMotorReductionRatio.Text = ma.BigMotorReductionRatio.ToString();
                txtSmallMotorRPM.Text = ma.SmallMotorRPM.ToString();
                txtSmallMotorFreouency.Text = ma.SmallMotorFreouency.ToString();
                txtSnallMotorReductionRatio.Text = ma.SmallMotorReductionRatio.ToString();
                txtFirstSpeed.Text = ma.FirstSpeed.ToString();
                txtSecondSpeed.Text = ma.SecondSpeed.ToString();
                txtThirdSpeed.Text = ma.ThirdSpeed.ToString();
                txtInchingSpeed.Text = ma.InchingSpeed.ToString();
                txtFirstAngle.Text = ma.FirstAngle.ToString();
                txtSecondAngle.Text = ma.SecondAngle.ToString();
                txtThirdAngle.Text = ma.ThirdAngle.ToString();
                txtSpeed2Time.Text = ma.SecondTime.ToString();
                txtSpeed3Time.Text = ma.ThirdTime.ToString();
                txtInchTime.Text = ma.InchingTime.ToString();
                string str = Common.INIHelper.Read("Manual", ma.ChannelNo, AppDomain.CurrentDomain.BaseDirectory+ "Inertia.ini");
                if (string.IsNullOrEmpty(str))
                {
                    cbInch.Checked = false;
                    txtInchW.Text = "0";
                }
                else
                {
                    if (new Common.Mtd().isFloat(str))
                    {
                        cbInch.Checked = true;
                        txtInchW.Text=str;
                    }
                }
            }
          catch(Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        private void frm_MachineVATparametersEdit_Load(object sender, EventArgs e)
        {
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                string msg = "输入不正确";
                Common.Mtd mtd = new Common.Mtd();
                if (!mtd.isPosNum(txtBigMotorRPM.Text))
                {
                    MessageBox.Show(msg);
                    return;
                }
                MachineVATParameter.BigMotorRPM = Convert.ToInt32(txtBigMotorRPM.Text);
                if (!mtd.isPosNum(txtBigMotorHighFreouency.Text))
                {
                    MessageBox.Show(msg);
                    return;
                }
                MachineVATParameter.BigMotorHighFreouency = Convert.ToInt32(txtBigMotorHighFreouency.Text);
                if (!mtd.isPosNum(txtBigMotorLowFreouency.Text))
                {
                    MessageBox.Show(msg);
                    return;
                }
                MachineVATParameter.BigMotorLowFreouency = Convert.ToInt32(txtBigMotorLowFreouency.Text);
                if (!mtd.isPosNum(txtBigMotorReductionRatio.Text))
                {
                    MessageBox.Show(msg);
                    return;
                }
                MachineVATParameter.BigMotorReductionRatio = Convert.ToInt32(txtBigMotorReductionRatio.Text);
                if (!mtd.isPosNum(txtSmallMotorRPM.Text))
                {
                    MessageBox.Show(msg);
                    return;
                }
                MachineVATParameter.SmallMotorRPM = Convert.ToInt32(txtSmallMotorRPM.Text);
                if (!mtd.isPosNum(txtSmallMotorFreouency.Text))
                {
                    MessageBox.Show(msg);
                    return;
                }
                MachineVATParameter.SmallMotorFreouency = Convert.ToInt32(txtSmallMotorFreouency.Text);
                if (!mtd.isPosNum(txtSnallMotorReductionRatio.Text))
                {
                    MessageBox.Show(msg);
                    return;
                }
                MachineVATParameter.SmallMotorReductionRatio = Convert.ToInt32(txtSnallMotorReductionRatio.Text);
                if (!mtd.isFloat(txtFirstSpeed.Text))
                {
                    MessageBox.Show(msg);
                    return;
                }
                MachineVATParameter.FirstSpeed = Convert.ToDecimal(txtFirstSpeed.Text);
                if (!mtd.isFloat(txtSecondSpeed.Text))
                {
                    MessageBox.Show(msg);
                    return;
                }
                MachineVATParameter.SecondSpeed = Convert.ToDecimal(txtSecondSpeed.Text);
                if (!mtd.isFloat(txtThirdSpeed.Text))
                {
                    MessageBox.Show(msg);
                    return;
                }
                MachineVATParameter.ThirdSpeed = Convert.ToDecimal(txtThirdSpeed.Text);
                if (!mtd.isFloat(txtInchingSpeed.Text))
                {
                    MessageBox.Show(msg);
                    return;
                }
                MachineVATParameter.InchingSpeed = Convert.ToDecimal(txtInchingSpeed.Text);
                if (!mtd.isFloat(txtFirstAngle.Text))
                {
                    MessageBox.Show(msg);
                    return;
                }
                MachineVATParameter.FirstAngle = Convert.ToDecimal(txtFirstAngle.Text);
                if (!mtd.isFloat(txtSecondAngle.Text))
                {
                    MessageBox.Show(msg);
                    return;
                }
                MachineVATParameter.SecondAngle = Convert.ToDecimal(txtSecondAngle.Text);
                if (!mtd.isFloat(txtThirdAngle.Text))
                {
                    MessageBox.Show(msg);
                    return;
                }
                MachineVATParameter.ThirdAngle = Convert.ToDecimal(txtThirdAngle.Text);
                if (!mtd.isFloat(txtSpeed2Time.Text))
                {
                    MessageBox.Show(msg);
                    return;
                }
                MachineVATParameter.SecondTime = Convert.ToDecimal(txtSpeed2Time.Text);
                if (!mtd.isFloat(txtSpeed3Time.Text))
                {
                    MessageBox.Show(msg);
                    return;
                }
                MachineVATParameter.ThirdTime = Convert.ToDecimal(txtSpeed3Time.Text);
                if (!mtd.isFloat(txtInchTime.Text))
                {
                    MessageBox.Show(msg);
                    return;
                }
                MachineVATParameter.InchingTime = Convert.ToDecimal(txtInchTime.Text);
                MachineVATParameter.UWInch = cbInch.Checked;
                if (cbInch.Checked)
                {
                    if (!mtd.isFloat(txtInchW.Text))
                    {
                        MessageBox.Show(msg);
                        return;
                    }
                    MachineVATParameter.InchFixSpeed = Convert.ToDecimal(txtInchW.Text);
                }
                string inchValue = cbInch.Checked ? MachineVATParameter.InchFixSpeed.ToString() : null;
                Common.INIHelper.Write("Manual", MachineVATParameter.ChannelNo, inchValue, AppDomain.CurrentDomain.BaseDirectory + "Inertia.ini");
                bm.UpdateMachineVATParameters(MachineVATParameter);
                SaveParamsEventArgs handler = myEvent;
                if (handler != null)
                {
                    handler(MachineVATParameter);
                }
                Close();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        private void txtparam_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                TextBox box = (TextBox)sender;
                if (!char.IsNumber(e.KeyChar) && !char.IsPunctuation(e.KeyChar) && !char.IsControl(e.KeyChar))
                {
                    e.Handled = true;
                }
                else if (char.IsPunctuation(e.KeyChar))
                {
                    if (e.KeyChar != '.' || box.Text.Length == 0)
                    {
                        e.Handled = true;
                    }
                    if (box.Text.LastIndexOf('.') != -1)
                    {
                        e.Handled = true;
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtBigMotorRPM = new System.Windows.Forms.TextBox();
            this.txtBigMotorLowFreouency = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtBigMotorHighFreouency = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtBigMotorReductionRatio = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtThirdSpeed = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtFirstSpeed = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtInchingSpeed = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtSecondSpeed = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.txtChannelNo = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.lal1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtSnallMotorReductionRatio = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtSmallMotorFreouency = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtSmallMotorRPM = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtSecondAngle = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtFirstAngle = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtThirdAngle = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtSpeed3Time = new System.Windows.Forms.TextBox();
            this.txtSpeed2Time = new System.Windows.Forms.TextBox();
            this.txtInchTime = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.cbInch = new System.Windows.Forms.CheckBox();
            this.txtInchW = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "高速电机转速";
            // 
            // txtBigMotorRPM
            // 
            this.txtBigMotorRPM.Location = new System.Drawing.Point(110, 50);
            this.txtBigMotorRPM.Name = "txtBigMotorRPM";
            this.txtBigMotorRPM.ReadOnly=true;
            this.txtBigMotorRPM.Size = new System.Drawing.Size(160, 21);
            this.txtBigMotorRPM.TabIndex = 1;
            this.txtBigMotorRPM.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // txtBigMotorLowFreouency
            // 
            this.txtBigMotorLowFreouency.Location = new System.Drawing.Point(110, 130);
            this.txtBigMotorLowFreouency.Name = "txtBigMotorLowFreouency";
            this.txtBigMotorLowFreouency.Size = new System.Drawing.Size(160, 21);
            this.txtBigMotorLowFreouency.TabIndex = 3;
            this.txtBigMotorLowFreouency.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(26, 93);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "高速电机高频";
            // 
            // txtBigMotorHighFreouency
            // 
            this.txtBigMotorHighFreouency.Location = new System.Drawing.Point(110, 90);
            this.txtBigMotorHighFreouency.Name = "txtBigMotorHighFreouency";
            this.txtBigMotorHighFreouency.Size = new System.Drawing.Size(160, 21);
            this.txtBigMotorHighFreouency.TabIndex = 5;
            this.txtBigMotorHighFreouency.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 134);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "高速电机低频";
            // 
            // txtBigMotorReductionRatio
            // 
            this.txtBigMotorReductionRatio.Location = new System.Drawing.Point(110, 170);
            this.txtBigMotorReductionRatio.Name = "txtBigMotorReductionRatio";
            this.txtBigMotorReductionRatio.Size = new System.Drawing.Size(160, 21);
            this.txtBigMotorReductionRatio.TabIndex = 7;
            this.txtBigMotorReductionRatio.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 173);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "高速电机减速比";
            // 
            // txtThirdSpeed
            // 
            this.txtThirdSpeed.Location = new System.Drawing.Point(110, 290);
            this.txtThirdSpeed.Name = "txtThirdSpeed";
            this.txtThirdSpeed.ReadOnly=true;
            this.txtThirdSpeed.Size = new System.Drawing.Size(160, 21);
            this.txtThirdSpeed.TabIndex = 9;
            this.txtThirdSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(59, 293);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "三段速";
            // 
            // txtFirstSpeed
            // 
            this.txtFirstSpeed.Location = new System.Drawing.Point(110, 210);
            this.txtFirstSpeed.Name = "txtFirstSpeed";
            this.txtFirstSpeed.ReadOnly=true;
            this.txtFirstSpeed.Size = new System.Drawing.Size(160, 21);
            this.txtFirstSpeed.TabIndex = 11;
            this.txtFirstSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(59, 213);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "一段速";
            // 
            // txtInchingSpeed
            // 
            this.txtInchingSpeed.Location = new System.Drawing.Point(110, 330);
            this.txtInchingSpeed.Name = "txtInchingSpeed";
            this.txtInchingSpeed.ReadOnly=true;
            this.txtInchingSpeed.Size = new System.Drawing.Size(160, 21);
            this.txtInchingSpeed.TabIndex = 13;
            this.txtInchingSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(47, 333);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 14;
            this.label8.Text = "寸动段速";
            // 
            // txtSecondSpeed
            // 
            this.txtSecondSpeed.Location = new System.Drawing.Point(110, 250);
            this.txtSecondSpeed.Name = "txtSecondSpeed";
            this.txtSecondSpeed.ReadOnly = true;
            this.txtSecondSpeed.Size = new System.Drawing.Size(160, 21);
            this.txtSecondSpeed.TabIndex = 17;
            this.txtSecondSpeed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(59, 253);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 12);
            this.label9.TabIndex = 16;
            this.label9.Text = "二段速";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(485, 471);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 18;
            this.button1.Text = "保存";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // txtChannelNo
            // 
            this.txtChannelNo.Location = new System.Drawing.Point(110, 12);
            this.txtChannelNo.Name = "txtChannelNo";
            this.txtChannelNo.ReadOnly = true;
            this.txtChannelNo.Size = new System.Drawing.Size(160, 21);
            this.txtChannelNo.TabIndex = 28;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(71, 15);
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
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(391, 52);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(0, 12);
            this.label7.TabIndex = 38;
            // 
            // txtSnallMotorReductionRatio
            // 
            this.txtSnallMotorReductionRatio.Location = new System.Drawing.Point(400, 130);
            this.txtSnallMotorReductionRatio.Name = "txtSnallMotorReductionRatio";
            this.txtSnallMotorReductionRatio.ReadOnly=true;
            this.txtSnallMotorReductionRatio.Size = new System.Drawing.Size(160, 21);
            this.txtSnallMotorReductionRatio.TabIndex = 37;
            this.txtSnallMotorReductionRatio.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(305, 134);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(89, 12);
            this.label10.TabIndex = 36;
            this.label10.Text = "搅拌电机减速比";
            // 
            // txtSmallMotorFreouency
            // 
            this.txtSmallMotorFreouency.Location = new System.Drawing.Point(400, 90);
            this.txtSmallMotorFreouency.Name = "txtSmallMotorFreouency";
            this.txtSmallMotorFreouency.ReadOnly=true;
            this.txtSmallMotorFreouency.Size = new System.Drawing.Size(160, 21);
            this.txtSmallMotorFreouency.TabIndex = 35;
            this.txtSmallMotorFreouency.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(314, 93);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(77, 12);
            this.label12.TabIndex = 32;
            this.label12.Text = "搅拌电机频率";
            // 
            // txtSmallMotorRPM
            // 
            this.txtSmallMotorRPM.Location = new System.Drawing.Point(400, 50);
            this.txtSmallMotorRPM.Name = "txtSmallMotorRPM";
            this.txtSmallMotorRPM.ReadOnly=true;
            this.txtSmallMotorRPM.Size = new System.Drawing.Size(160, 21);
            this.txtSmallMotorRPM.TabIndex = 31;
            this.txtSmallMotorRPM.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(314, 53);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(77, 12);
            this.label13.TabIndex = 30;
            this.label13.Text = "搅拌电机转速";
            // 
            // txtSecondAngle
            // 
            this.txtSecondAngle.Location = new System.Drawing.Point(400, 244);
            this.txtSecondAngle.Name = "txtSecondAngle";
            this.txtSecondAngle.Size = new System.Drawing.Size(160, 21);
            this.txtSecondAngle.TabIndex = 44;
            this.txtSecondAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(326, 247);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 12);
            this.label15.TabIndex = 43;
            this.label15.Text = "二段速系数";
            // 
            // txtFirstAngle
            // 
            this.txtFirstAngle.Location = new System.Drawing.Point(400, 204);
            this.txtFirstAngle.Name = "txtFirstAngle";
            this.txtFirstAngle.Size = new System.Drawing.Size(160, 21);
            this.txtFirstAngle.TabIndex = 42;
            this.txtFirstAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(326, 207);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(65, 12);
            this.label16.TabIndex = 41;
            this.label16.Text = "一段速系数";
            // 
            // txtThirdAngle
            // 
            this.txtThirdAngle.Location = new System.Drawing.Point(400, 284);
            this.txtThirdAngle.Name = "txtThirdAngle";
            this.txtThirdAngle.Size = new System.Drawing.Size(160, 21);
            this.txtThirdAngle.TabIndex = 40;
            this.txtThirdAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(329, 287);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(65, 12);
            this.label17.TabIndex = 39;
            this.label17.Text = "三段速系数";
            // 
            // txtSpeed3Time
            // 
            this.txtSpeed3Time.Location = new System.Drawing.Point(109, 412);
            this.txtSpeed3Time.Name = "txtSpeed3Time";
            this.txtSpeed3Time.ReadOnly=true;
            this.txtSpeed3Time.Size = new System.Drawing.Size(160, 21);
            this.txtSpeed3Time.TabIndex = 50;
            this.txtSpeed3Time.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // txtSpeed2Time
            // 
            this.txtSpeed2Time.Location = new System.Drawing.Point(109, 372);
            this.txtSpeed2Time.Name = "txtSpeed2Time";
            this.txtSpeed2Time.ReadOnly = true;
            this.txtSpeed2Time.Size = new System.Drawing.Size(160, 21);
            this.txtSpeed2Time.TabIndex = 48;
            this.txtSpeed2Time.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // txtInchTime
            // 
            this.txtInchTime.Location = new System.Drawing.Point(109, 452);
            this.txtInchTime.Name = "txtInchTime";
            this.txtInchTime.ReadOnly=true;
            this.txtInchTime.Size = new System.Drawing.Size(160, 21);
            this.txtInchTime.TabIndex = 46;
            this.txtInchTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtparam_KeyPress);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(35, 375);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 53;
            this.label11.Text = "二段速时间";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(47, 455);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(53, 12);
            this.label18.TabIndex = 52;
            this.label18.Text = "寸动时间";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(35, 415);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(65, 12);
            this.label19.TabIndex = 51;
            this.label19.Text = "三段速时间";
            // 
            // cbInch
            // 
            this.cbInch.AutoSize = true;
            this.cbInch.Location = new System.Drawing.Point(393, 344);
            this.cbInch.Name = "cbInch";
            this.cbInch.Size = new System.Drawing.Size(108, 16);
            this.cbInch.TabIndex = 59;
            this.cbInch.Text = "启用寸动固定值";
            this.cbInch.UseVisualStyleBackColor = true;
            // 
            // txtInchW
            // 
            this.txtInchW.Location = new System.Drawing.Point(393, 366);
            this.txtInchW.Name = "txtInchW";
            this.txtInchW.Size = new System.Drawing.Size(160, 21);
            this.txtInchW.TabIndex = 58;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(322, 369);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(65, 12);
            this.label20.TabIndex = 57;
            this.label20.Text = "固定寸动值";
            // 
            // frm_MachineVATparametersEdit
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(576, 506);
            this.Controls.Add(this.cbInch);
            this.Controls.Add(this.txtInchW);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.txtSpeed3Time);
            this.Controls.Add(this.txtSpeed2Time);
            this.Controls.Add(this.txtInchTime);
            this.Controls.Add(this.txtSecondAngle);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.txtFirstAngle);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.txtThirdAngle);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtSnallMotorReductionRatio);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtSmallMotorFreouency);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.txtSmallMotorRPM);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.lal1);
            this.Controls.Add(this.txtChannelNo);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtSecondSpeed);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtInchingSpeed);
            this.Controls.Add(this.txtFirstSpeed);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtThirdSpeed);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtBigMotorReductionRatio);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtBigMotorHighFreouency);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtBigMotorLowFreouency);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtBigMotorRPM);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_MachineVATparametersEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "修改料桶参数";
            this.Load += new System.EventHandler(this.frm_MachineVATparametersEdit_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtBigMotorRPM;
        private System.Windows.Forms.TextBox txtBigMotorLowFreouency;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtBigMotorHighFreouency;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtBigMotorReductionRatio;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtThirdSpeed;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtFirstSpeed;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtInchingSpeed;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtSecondSpeed;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox txtChannelNo;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label lal1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtSnallMotorReductionRatio;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtSmallMotorFreouency;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtSmallMotorRPM;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtSecondAngle;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtFirstAngle;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtThirdAngle;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtSpeed3Time;
        private System.Windows.Forms.TextBox txtSpeed2Time;
        private System.Windows.Forms.TextBox txtInchTime;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.CheckBox cbInch;
        private System.Windows.Forms.TextBox txtInchW;
        private System.Windows.Forms.Label label20;
    }
}
