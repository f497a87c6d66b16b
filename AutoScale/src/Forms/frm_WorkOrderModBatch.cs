/*
 * Edits a work order's target batch count and, where MES is present, its finished batch count,
 * starting from the WorkOrderModel passed to the constructor. The load handler copies that model
 * into the text boxes and keeps the record id in the work order box's Tag. The save handler parses
 * the id back and checks the entered numbers. It then asks B_WorkOrder which modification state
 * the order is in (CanBeModifyTargetBatchNum) and, depending on the machine settings in Mtd,
 * validates against the live real-time batch counters or the stored record before saving. After a
 * save, subscribers of EndModifyWorkOrder get the order number and new target, and the dialog
 * closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using AutoScale.Business.Common.SystemClass;
using System.Collections;
using Common;

namespace AutoScale.Forms
{
    public partial class frm_WorkOrderModBatch : AutoScale.Forms.frmTemplates.FrmTemp1
    {
        /// <summary>
        /// Holds the model passed to the constructor, so the initial instance is replaced at once;
        /// its FinishBatchNum stays the baseline that the entered finished count is compared with
        /// when saving.
        /// </summary>
        WorkOrderModel Wom = new WorkOrderModel();

        public frm_WorkOrderModBatch(WorkOrderModel wom)
        {
            Wom = wom;
            InitializeComponent();
        }
        /// <summary>
        /// Subscribers receive the work order number and the new target batch count after a save.
        /// </summary>
        public delegate void PopEventArgs(string workOrderNo, int Batch);
        private PopEventArgs endModifyWorkOrderHandler;
        public event PopEventArgs EndModifyWorkOrder
        {
            // Lock-free subscribe: combine with the current delegate and swap it in with
            // CompareExchange; if another thread changed the field between the read and the swap,
            // the loop rereads it and tries again, so no concurrent subscription is lost.
            add
            {
                PopEventArgs handler2;
                PopEventArgs handler = this.endModifyWorkOrderHandler;
                do
                {
                    handler2 = handler;
                    PopEventArgs handler3 = (PopEventArgs)Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange<PopEventArgs>(ref this.endModifyWorkOrderHandler, handler3, handler2);
                }
                while (handler != handler2);
            }
            // Same compare-and-swap retry as add, removing the delegate instead of combining it.
            remove
            {
                PopEventArgs handler2;
                PopEventArgs handler = this.endModifyWorkOrderHandler;
                do
                {
                    handler2 = handler;
                    PopEventArgs handler3 = (PopEventArgs)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange<PopEventArgs>(ref this.endModifyWorkOrderHandler, handler3, handler2);
                }
                while (handler != handler2);
            }
        }
        private void frm_WorkOrderModBatch_Load(object sender, EventArgs e)
        {
            // The record id travels as a string in the Tag; btnSave_Click parses it back and uses
            // 0 when the Tag is null.
            this.txtWorkOrderNo.Tag = Wom.id.ToString();
            this.txtWorkOrderNo.Text = Wom.WorkOrderNo;
            this.txtProductNo.Text = Wom.ProductNo;
            this.txtOrderBatchNum.Text = Wom.OrderBatchNum.ToString();
            this.txtTargetBatchNum.Text = Wom.TargetBatchNum.ToString();
            // Filled even when the field is hidden below, so the hidden box still holds the stored
            // count and passes the format check on save.
            txtFinishBatchNum.Text = Wom.FinishBatchNum.ToString();

            SetLanguage();
            // The finished-batch field is shown only with MES, matching the save logic, which
            // reads the finished count only inside MESExist checks.
            if (Mtd.MESExist)
            {
                this.lblFinishBatchNum.Visible = true;
                this.txtFinishBatchNum.Visible = true;
            }
            else
            {
                this.lblFinishBatchNum.Visible = false;
                this.txtFinishBatchNum.Visible = false;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            WorkOrderModel Womod = new WorkOrderModel();
            // Womod gets only the id and the new target here; case 1 adds the finished count and
            // order number later, and it is the object handed to the business layer.
            Womod.id = this.txtWorkOrderNo.Tag == null ? 0 : long.Parse(this.txtWorkOrderNo.Tag.ToString());
            string batchNum = this.txtTargetBatchNum.Text.Trim();
            string batchFinish = this.txtFinishBatchNum.Text.Trim();
            // Every message in this handler follows one pattern: look up the text by control code
            // in dtLang and fall back to the built-in Chinese text when no row matches.
            if (!new Mtd().isPosNum(batchNum))
            {
                DataRow[] serchrows = dtLang.Select("ControlName='W0124'");
                string message = serchrows.Length <= 0 ? "批次格式必须为整数" : serchrows[0]["ControlText"].ToString();
                MessageBox.Show(message);
                this.txtTargetBatchNum.SelectAll();
                this.txtTargetBatchNum.Focus();
                return;
            }
            // "0" is accepted explicitly on top of what isPosNum allows, so an order with no
            // finished batches can be saved unchanged.
            if (!new Mtd().isPosNum(batchFinish) && batchFinish != "0")
            {
                DataRow[] serchrows = dtLang.Select("ControlName='W0124'");
                string message = serchrows.Length <= 0 ? "批次格式必须为整数" : serchrows[0]["ControlText"].ToString();
                MessageBox.Show(message);
                this.txtFinishBatchNum.SelectAll();
                this.txtFinishBatchNum.Focus();
                return;
            }


            // Safe to parse here because batchNum already passed the isPosNum check above.
            Womod.TargetBatchNum = int.Parse(batchNum);


            try
            {
                B_WorkOrder woorl = new B_WorkOrder();
                // The returned code picks the path: 3 refuses the edit at once, 2 and 1 go to the
                // cases below, and any other value saves nothing yet still fires the event and
                // closes with OK.
                int NTC = woorl.CanBeModifyTargetBatchNum(Womod);
                if (NTC == 3)
                {
                    DataRow[] serchrows = dtLang.Select("ControlName='W0115'");
                    string message = serchrows.Length <= 0 ? "工单已完工,无法修改目标批次" : serchrows[0]["ControlText"].ToString();
                    MessageBox.Show(message);
                    return;
                }
                switch (NTC)
                {
                    // Code 2 path: with FunctionType below 2 the live counters decide; otherwise
                    // the stored record is checked and the target is also sent on through the SWS
                    // call after saving.
                    case 2:
                        {
                            int finishCount;

                            // The live source is chosen by later overrides: RealTimeValue by
                            // default, SRealTimeValue for FunctionType 1, and the manual-scale
                            // sources whenever OnLineManualScaleType is 2 or more, with the 2412
                            // variant for MachineType 24.
                            if (Mtd.FunctionType < 2)
                            {
                                finishCount = RealTimeValue.CurrentBatch;
                                string WN = RealTimeValue.CurrentWorkOrderNo; 

                                if (Mtd.FunctionType == 1)
                                {
                                    finishCount = SRealTimeValue.CurrentBatch;
                                    WN = SRealTimeValue.CurrentWorkOrderNo;
                                }
                                if (Mtd.OnLineManualScaleType >= 2 && Mtd.MachineType == 24)
                                {
                                    finishCount = RealTimeValue_2412MS.CurrentBatch;
                                    WN = RealTimeValue_2412MS.CurrentWorkOrderNo;
                                }
                                else if(Mtd.OnLineManualScaleType >= 2)
                                {
                                    finishCount = RealTimeValueMS.CurrentBatch;
                                    WN = RealTimeValueMS.CurrentWorkOrderNo;
                                }
                                // If the dialog's order is not the one the selected real-time source
                                // is running now, the edit is refused here. None of the checks or
                                // writes below run in that case.
                                if (txtWorkOrderNo.Text != WN )
                                {
                                    DataRow[] serchrows = dtLang.Select("ControlName='W0115'");
                                    string message = serchrows.Length <= 0 ? "工单已完工,无法修改目标批次" : serchrows[0]["ControlText"].ToString();
                                    MessageBox.Show(message);
                                    return;
                                }

                                // Compares against the live batch count of the running order, e.g.
                                // 7 batches done makes a target of 6 fail and 7 pass.
                                if (Womod.TargetBatchNum < finishCount)
                                {
                                    DataRow[] serchrows = dtLang.Select("ControlName='W0125'");
                                    string message = serchrows.Length <= 0 ? "目标批次数不可小于已生产批次数" : serchrows[0]["ControlText"].ToString();
                                    MessageBox.Show(message);
                                    this.txtTargetBatchNum.SelectAll();
                                    return;
                                }

                                // While the order runs, the finished count must stay as loaded;
                                // any change is refused instead of being saved.
                                if (Mtd.MESExist && (int.Parse(batchFinish)) != Wom.FinishBatchNum)
                                {
                                    DataRow[] serchrows = dtLang.Select("ControlName='W0610'");
                                    string message = serchrows.Length <= 0 ? "此工单正在生产不允许修改完工批次" : serchrows[0]["ControlText"].ToString();
                                    MessageBox.Show(message);
                                    this.txtFinishBatchNum.SelectAll();
                                    this.txtFinishBatchNum.Focus();
                                    return;
                                
                                }

                                // The new target is pushed to the matching real-time source before
                                // the order is saved. That source is chosen the same way as in the
                                // read above. If
                                // the save throws afterwards, the controller already holds the new
                                // target.
                                if (Mtd.FunctionType == 1 && Mtd.OnLineManualScaleType < 2)
                                {

                                    SRealTimeValue.UpdateWorkOrderBatch(txtWorkOrderNo.Text, Womod.TargetBatchNum.Value, true);
                                }
                                else if(Mtd.OnLineManualScaleType >= 2 && Mtd.MachineType == 24)
                                {

                                    RealTimeValue_2412MS.UpdateWorkOrderBatch(txtWorkOrderNo.Text, Womod.TargetBatchNum.Value, true);
                                }


                                else if (Mtd.OnLineManualScaleType >= 2)
                                {

                                    RealTimeValueMS.UpdateWorkOrderBatch(txtWorkOrderNo.Text, Womod.TargetBatchNum.Value, true);
                                }
                                else
                                {


                                    RealTimeValue.UpdateWorkOrderBatch(txtWorkOrderNo.Text, Womod.TargetBatchNum.Value, true);
                                }

                                // Only the target is saved here; the finished count is never
                                // written on this path.
                                woorl.UpdateWorkOrder(Womod);
                            }
                            else
                            {
                                // The stored record is the check here, since this path reads no
                                // live counter.
                                if (!woorl.isTargetBatchNumOK(Womod))
                                {
                                    DataRow[] serchrows = dtLang.Select("ControlName='W0126'");
                                    string message = serchrows.Length <= 0 ? "目标批次数不可小于等于完工批次" : serchrows[0]["ControlText"].ToString();
                                    MessageBox.Show(message);
                                    this.txtTargetBatchNum.SelectAll();
                                    return;
                                }

                                // Same rule as on the live path: the finished count must match the
                                // loaded value.
                                if (Mtd.MESExist && (int.Parse(batchFinish)) != Wom.FinishBatchNum)
                                {
                                    DataRow[] serchrows = dtLang.Select("ControlName='W0610'");
                                    string message = serchrows.Length <= 0 ? "此工单正在生产不允许修改完工批次" : serchrows[0]["ControlText"].ToString();
                                    MessageBox.Show(message);
                                    this.txtFinishBatchNum.SelectAll();
                                    this.txtFinishBatchNum.Focus();
                                    return;
                                
                                }

                                // The target is sent to the scale after the save, so if
                                // UpdateWorkOrder throws the catch below runs and nothing is sent.
                                woorl.UpdateWorkOrder(Womod);
                                
                                //如果是sws谁称专用则下传工单信息到电子秤
                                RealTimeValue.UpdateWorkOrderBatch_SWS(Wom.MachineID.ToString(),txtWorkOrderNo.Text, Womod.TargetBatchNum.Value, true);
                            }
                            break;
                        }
                    // Code 1 path: the target is checked against the stored record, and with MES
                    // the finished count may also be changed within limits.
                    case 1:
                        {
                            if (!woorl.isTargetBatchNumOK(Womod))
                            {
                                DataRow[] serchrows = dtLang.Select("ControlName='W0126'");
                                string message = serchrows.Length <= 0 ? "目标批次数不可小于等于完工批次" : serchrows[0]["ControlText"].ToString();
                                MessageBox.Show(message);
                                this.txtTargetBatchNum.SelectAll();
                                return;
                            }

                            // The target is saved only after the finished count is validated.

                            //主机按批打印的时候用 否则会提示修改完工批次数非法
                            if (Mtd.MESExist == true)
                            {
                                if (Mtd.FunctionType < 2)
                                {
                                    // How far the finished count may move depends on MachineType,
                                    // e.g. MachineType 24 gives prd 12: going from 5 finished to 9
                                    // passes, to 18 or to 3 fails, and leaving it at 5 always
                                    // passes.
                                    int prd = Mtd.MachineType / 2;
                                    //允许分批打印的情况 不仅变化一批
                                    if ((int.Parse(batchFinish) != Wom.FinishBatchNum) && ((int.Parse(batchFinish) - Wom.FinishBatchNum) < 0 || (int.Parse(batchFinish) - Wom.FinishBatchNum) > prd))
                                    {
                                        DataRow[] serchrows = dtLang.Select("ControlName='W0611'");
                                        string message = serchrows.Length <= 0 ? "完工批次非法修改" : serchrows[0]["ControlText"].ToString();
                                        MessageBox.Show(message);
                                        this.txtFinishBatchNum.SelectAll();
                                        this.txtFinishBatchNum.Focus();
                                        return;
                                    }
                                }
                                else
                                {
                                    //不允许分批打印的情况 必须变化一批
                                    if ((int.Parse(batchFinish) != Wom.FinishBatchNum) && ((int.Parse(batchFinish) - Wom.FinishBatchNum) != 1))
                                    {
                                        DataRow[] serchrows = dtLang.Select("ControlName='W0611'");
                                        string message = serchrows.Length <= 0 ? "完工批次非法修改" : serchrows[0]["ControlText"].ToString();
                                        MessageBox.Show(message);
                                        this.txtFinishBatchNum.SelectAll();
                                        this.txtFinishBatchNum.Focus();
                                        return;
                                    }
                                }

                                // The finished count must stay below the new target, e.g. target
                                // 10 with 10 finished is refused.
                                if (int.Parse(batchFinish) >= Womod.TargetBatchNum)
                                {
                                    DataRow[] serchrows = dtLang.Select("ControlName='W0572'");
                                    string message = serchrows.Length <= 0 ? "完工批次数不可大于等于目标批次数" : serchrows[0]["ControlText"].ToString();
                                    MessageBox.Show(message);
                                    this.txtTargetBatchNum.SelectAll();
                                    return;
                                }

                                // The target is saved first; the finished count and order number
                                // are put on Womod only after that, for the separate
                                // UpdateFinishBatchNum call.
                                woorl.UpdateWorkOrder(Womod);

                                Womod.FinishBatchNum = int.Parse(batchFinish);
                                Womod.WorkOrderNo = txtWorkOrderNo.Text;

                                ArrayList message3 = new ArrayList();
                                message3.Add("修改完工批次开始,工单号:"+ Womod.WorkOrderNo);
                                woorl.UpdateFinishBatchNum(Womod);
                                // The log line pairs the loaded finished count with the new one,
                                // giving an old-to-new record of the change.
                                message3.Add("修改完工批次结束,完工批次:" + Wom.FinishBatchNum.ToString() + "->" + Womod.FinishBatchNum);
                                Log.GetIns().WriteReadmeLog(message3, Log.LogType.荣烨WMS系统接口日志, "UpdateBatch");
                            }
                            else
                            {
                                woorl.UpdateWorkOrder(Womod);
                            }

                            // Only the code 1 path writes an operation log entry, with codes for
                            // the form, action and field; the new value is the target text and the
                            // old value is the planned batch text.
                            OperationLog ol = new OperationLog();
                            ol.Operator = UserAuthority.Common.Mtd.UserName;
                            ol.OperatingForm = "W0098";
                            ol.OperatingType = "W0109";
                            ol.OperatingObject = this.txtWorkOrderNo.Text;
                            ol.OperatingTime = DateTime.Now;
                            ol. Field = "W0122";
                            ol.NewValue = this.txtTargetBatchNum.Text;
                            ol.OldValve = this.txtOrderBatchNum.Text;

                            B_OperationLog bol = new B_OperationLog();
                            bol.AddOperationLog(ol);
                            break;
                        }

                    default:
                        {
                            break;
                        }
                }
                // Fired for every code that reaches this point, including the default case that
                // saved nothing.
                if (endModifyWorkOrderHandler != null)
                    endModifyWorkOrderHandler(this.txtWorkOrderNo.Text, Womod.TargetBatchNum.Value);
                // Setting DialogResult closes a modally shown form and returns OK to the caller;
                // the early returns above leave the dialog open.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception me)
            {
                // Any exception from validation helpers, saving, logging or the real-time updates
                // is only shown, and the dialog stays open without firing the event.
                MessageBox.Show(me.Message);
            }

        }

    }
}
