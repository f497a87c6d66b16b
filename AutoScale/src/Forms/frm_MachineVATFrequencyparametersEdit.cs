/*
 * Edits the high and low frequency of one channel's parameter record given by the caller, and can
 * reset that record from B_MachineVATParameters. The constructor shows the model in the boxes and
 * keeps those texts as old values. Save (button1) validates both boxes, writes them into
 * MachineVATParameter, updates storage, logs the channel plus each changed frequency, raises
 * RefreshParams and closes. btnInit refills every model field from the first returned row,
 * refreshes boxes and old values, raises RefreshParams and logs one entry without closing.
 * Exceptions in the handlers are shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AutoScale.BLL.Forms;
using AutoScale.Model;

namespace AutoScale.Forms
{
    /// <summary>
    /// 变频器频率范围设置
    /// </summary>
    public partial class frm_MachineVATFrequencyparametersEdit : AutoScale.Forms.frmTemplates.FrmTemp
    {
        /// <summary>
        /// Subscribers receive the model this form edits, after a save or a reset.
        /// </summary>
        public delegate void SaveParamsEventArgs (MachineVATParametersModel MachineVATParameter);//定义委托，返回
        [field: NonSerialized]
        public event SaveParamsEventArgs RefreshParams;

        /// <summary>
        /// Only the parameterless constructor leaves this as a fresh empty model.
        /// </summary>
        MachineVATParametersModel MachineVATParameter =new MachineVATParametersModel();
        B_MachineVATParameters bm = new B_MachineVATParameters();

        /// <summary>
        /// Texts as shown at load or after the last reset; Save compares against them to decide
        /// which frequency gets a log entry.
        /// </summary>
        string oldBigMotorHighFreouency = string.Empty;
        string oldBigMotorLowFreouency = string.Empty;

        public frm_MachineVATFrequencyparametersEdit()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 设置语言
        /// </summary>
        public frm_MachineVATFrequencyparametersEdit(MachineVATParametersModel ma)
        {
            InitializeComponent();
            MachineVATParameter = ma;
            txtChannelNo.Text = ma.ChannelNo;
            txtBigMotorHighFreouency.Text = ma.BigMotorHighFreouency.ToString();
            txtBigMotorLowFreouency.Text = ma.BigMotorLowFreouency.ToString();
            // Taken from the boxes after formatting, so an unedited box compares equal: 50 shows
            // as "50" and stays "50".
            oldBigMotorHighFreouency = txtBigMotorHighFreouency.Text;
            oldBigMotorLowFreouency = txtBigMotorLowFreouency.Text;
            SetLanguage();
        }
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Each box is checked right before its conversion; if only the low box fails, the
                // high value is already in the model but nothing is stored.
                if (!new Common.Mtd().isPosNum(txtBigMotorHighFreouency.Text))
                {
                    MessageBox.Show("输入不正确");
                    return;
                }
                MachineVATParameter.BigMotorHighFreouency = Convert.ToInt32(txtBigMotorHighFreouency.Text);
                if (!new Common.Mtd().isPosNum(txtBigMotorLowFreouency.Text))
                {
                    MessageBox.Show("输入不正确");
                    return;
                }
                MachineVATParameter.BigMotorLowFreouency = Convert.ToInt32(txtBigMotorLowFreouency.Text);
                bm.UpdateMachineVATParameters(MachineVATParameter,true);
                List<OperationLog> list = new List<OperationLog>();
                OperationLog log;
                // The detail list always begins with the channel number, so the log names the
                // channel even when neither frequency changed.
                OperationLog overall = new OperationLog() { Operator = UserAuthority.Common.Mtd.UserName, OperatingForm = "W1090", OperatingType = "W1093", OperatingTime = DateTime.Now };
                log = new OperationLog();
                log.Field = "W0206";
                log.NewValue = txtChannelNo.Text.ToString();
                list.Add(log);

                // The comparison is on text: typing "050" over "50" counts as a change and logs
                // old "50", new "50", because NewValue comes from the converted integer.
                if (oldBigMotorHighFreouency != txtBigMotorHighFreouency.Text)
                {
                    log = new OperationLog();
                    log.Field = "W1091";
                    log.OldValve = oldBigMotorHighFreouency;
                    log.NewValue = MachineVATParameter.BigMotorHighFreouency.ToString();
                    list.Add(log);
                }
                if (oldBigMotorLowFreouency != txtBigMotorLowFreouency.Text)
                {
                    log = new OperationLog();
                    log.Field = "W1092";
                    log.OldValve = oldBigMotorLowFreouency;
                    log.NewValue = MachineVATParameter.BigMotorLowFreouency.ToString();
                    list.Add(log);
                }
                new AutoScale.BLL.Forms.B_OperationLog().AddOperationLogs(list, overall);
                // Reached only when update and logging succeed; an exception skips the event and
                // Close, leaving the form open.
                if (RefreshParams != null)
                {
                    RefreshParams(MachineVATParameter);
                }
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Shared by both frequency boxes: digits, control keys such as Backspace and one '.' that
        /// cannot be first are let through; letters and other punctuation are dropped by setting
        /// Handled.
        /// </summary>
        private void txtparam_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                TextBox t = (TextBox)sender;
                if ((!char.IsNumber(e.KeyChar)) && (!char.IsPunctuation(e.KeyChar))
                    && (!char.IsControl(e.KeyChar)))
                {
                    e.Handled = true;
                    return;
                }
                //小数点的处理。
                if (char.IsPunctuation(e.KeyChar))
                {
                    // Typing '.' into an empty box is rejected; into "50" it gives "50."; a second
                    // '.' is rejected by the next check. The whole text is checked, not the caret
                    // position.
                    if (e.KeyChar != '.' || t.Text.Length == 0)
                    {
                        e.Handled = true;
                        return;
                    }
                    if (t.Text.LastIndexOf('.') != -1)
                    {
                        e.Handled = true;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 当前设备编号桶变频器参数初始化
        /// </summary>
        private void btnInit_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the first returned row is read; with no rows nothing changes and nothing is
                // logged.
                System.Data.DataTable dt = bm.ResetVATParameters(MachineVATParameter);
                if (dt.Rows.Count > 0)
                {
                    MachineVATParameter.ChannelNo = dt.Rows[0]["ChannelNo"].ToString();
                    // A DBNull or non-numeric column throws here and goes to the catch after
                    // earlier fields were already assigned.
                    MachineVATParameter.BigMotorRPM = Convert.ToInt32(dt.Rows[0]["BigMotorRPM"]);
                    MachineVATParameter.BigMotorHighFreouency = Convert.ToInt32(dt.Rows[0]["BigMotorHighFreouency"]);
                    MachineVATParameter.BigMotorLowFreouency = Convert.ToInt32(dt.Rows[0]["BigMotorLowFreouency"]);
                    MachineVATParameter.BigMotorReductionRatio = Convert.ToInt32(dt.Rows[0]["BigMotorReductionRatio"]);
                    MachineVATParameter.SmallMotorRPM = Convert.ToInt32(dt.Rows[0]["SmallMotorRPM"]);
                    MachineVATParameter.SmallMotorFreouency = Convert.ToInt32(dt.Rows[0]["SmallMotorFreouency"]);
                    MachineVATParameter.SmallMotorReductionRatio = Convert.ToInt32(dt.Rows[0]["SmallMotorReductionRatio"]);
                    MachineVATParameter.FirstSpeed = Convert.ToDecimal(dt.Rows[0]["FirstSpeed"]);
                    MachineVATParameter.SecondSpeed = Convert.ToDecimal(dt.Rows[0]["SecondSpeed"]);
                    MachineVATParameter.ThirdSpeed = Convert.ToDecimal(dt.Rows[0]["ThirdSpeed"]);
                    MachineVATParameter.InchingSpeed = Convert.ToDecimal(dt.Rows[0]["InchingSpeed"]);
                    MachineVATParameter.FirstAngle = Convert.ToDecimal(dt.Rows[0]["FirstAngle"]);
                    MachineVATParameter.SecondAngle = Convert.ToDecimal(dt.Rows[0]["SecondAngle"]);
                    MachineVATParameter.ThirdAngle = Convert.ToDecimal(dt.Rows[0]["ThirdAngle"]);
                    MachineVATParameter.SecondTime = Convert.ToDecimal(dt.Rows[0]["SecondTime"]);
                    MachineVATParameter.ThirdTime = Convert.ToDecimal(dt.Rows[0]["ThirdTime"]);
                    MachineVATParameter.InchingTime = Convert.ToDecimal(dt.Rows[0]["InchingTime"]);
                    txtChannelNo.Text = MachineVATParameter.ChannelNo;
                    txtBigMotorHighFreouency.Text = MachineVATParameter.BigMotorHighFreouency.ToString();
                    txtBigMotorLowFreouency.Text = MachineVATParameter.BigMotorLowFreouency.ToString();
                    // Old values are reset so a later Save compares against the reset values.
                    oldBigMotorHighFreouency = txtBigMotorHighFreouency.Text;
                    oldBigMotorLowFreouency = txtBigMotorLowFreouency.Text;
                    //刷新选择的桶计算参数的页面
                    if (RefreshParams != null)
                    {
                        // Raised before the log is written, unlike Save.
                        RefreshParams(MachineVATParameter);
                    }
                    //记录操作日志
                    List<OperationLog> list = new List<OperationLog>();
                    // A reset is logged as a single record carrying the channel number, through
                    // AddOperationLog without a detail list.
                    OperationLog overall = new OperationLog() { Operator = UserAuthority.Common.Mtd.UserName, OperatingForm = "W1090", OperatingType = "W1094", OperatingTime = DateTime.Now, Field = "W0206", NewValue = txtChannelNo.Text.ToString() };
                    new AutoScale.BLL.Forms.B_OperationLog().AddOperationLog(overall);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
