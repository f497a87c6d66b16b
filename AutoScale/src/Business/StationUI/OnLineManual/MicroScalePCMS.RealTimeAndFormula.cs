/*
 * Handles the micro-scale side of a manual weighing station: recording a finished batch, clearing
 * run state, polling device points, and building work commands from work-order data. A finished
 * batch copies weighed values into the outside formula entries, then adds a completion record to
 * an instance list and a notify to the shared static RealTimeValueMS lists; MSReset empties those
 * same lists. The two Get methods only start background device reads, and the matching
 * ReadSeriesDataComplete handlers decode each returned point into fields of
 * RealTimeValueMS.RealTimeWeighing. GetFormulaDetail rebuilds listWorkCommandModels from the
 * work-order query, and UpdateFormulaDetail later refreshes tuning values on the first command in
 * that list.
 */
#region 命名空间
using Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using System.Data.SqlClient;
using AutoScale.Model.ManualPC;
using WorkOrderModel = AutoScale.Model.ManualPC.WorkOrderModel;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Model;
using System.Linq;
using AutoScale.Business.PropertyUI;
using AutoScale.BLL.Forms;
using System.Data;
using System.IO.Ports;
using System.Windows.Ink;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using ComboBox = System.Windows.Controls.ComboBox;
using UserControl = System.Windows.Controls.UserControl; 
#endregion
 
namespace AutoScale.Business.StationUI.OnLineManual
{ 
    public partial class MicroScalePCMS : UserControl
    {
        #region 微机完工
        /// <summary>
        /// PcScalePC【完工条码】
        /// </summary>
        private void AddMSWorkOrderCompletionBarcodeModels(WorkOrderModel wom, ScaleSchedulingNotify msScaleStart)
        {
            // The whole body is guarded, so any exception is only written to the error log and the
            // caller gets no sign of it.
            try
            {
                // Copies each detail's weighed value onto every outside formula entry with the
                // same material number. Entries with no matching detail keep their old value. When
                // two details share a material, the later detail wins. A null outside list is
                // swapped for an empty one, so the loop then does nothing.
                foreach (FormulaDetail fd in wom.listFormulaDetails)
                {
                    foreach (FormulaModel foFormulaModel in msScaleStart.listOutsideFormulaModels ?? new List<FormulaModel>())
                    {
                        if (fd.MaterialNO == foFormulaModel.MaterialNo)
                        {
                            foFormulaModel.WeighingValue = fd.WeighingValue;
                        }
                    }
                }
                // The record is keyed by product, work order and the scheduling's current batch.
                // listWeighingRecordModels is only created empty here; this method fills only the
                // outside records.
                WorkOrderCompletionBarcodeModel wocbModel = new WorkOrderCompletionBarcodeModel();
                wocbModel.listWeighingRecordModels = new List<WeighingRecordModel>();
                wocbModel.listOutsideWeighingRecordModels = new List<WeighingRecordModel>();
                wocbModel.ProductNo = msScaleStart.ProductNo;
                wocbModel.WorkOrderNo = msScaleStart.WorkOrderNo;
                wocbModel.Batch = msScaleStart.CurrentBatch;
                WeighingRecordModel wrModel;
                // Builds one weighing record per outside formula entry, carrying the values copied
                // above. IsError is fixed at 0 and the batch is taken from the scheduling, not
                // from the entry.
                if (msScaleStart.listOutsideFormulaModels != null)
                {
                    wrModel = new WeighingRecordModel();
                    foreach (FormulaModel fm in msScaleStart.listOutsideFormulaModels)
                    {
                        wrModel = new WeighingRecordModel();
                        wrModel.Batch = msScaleStart.CurrentBatch;
                        wrModel.MaterialNo = fm.MaterialNo;
                        wrModel.MaterialName = fm.MaterialName;
                        wrModel.ChannelNo = fm.ChannelNo;
                        wrModel.SetValue = fm.SetValue;
                        wrModel.WeighingValue = fm.WeighingValue;
                        wrModel.IsError = 0;
                        wrModel.ChannelNo_Sort = fm.ChannelNo_Sort;
                        wocbModel.listOutsideWeighingRecordModels.Add(wrModel);
                    }
                }

                // The completion record goes into this control's list, and a notify with the same
                // work order number and batch goes into the static list on RealTimeValueMS.
                // MSReset clears both lists together.
                listMSWorkOrderCompletionBarcodeModels.Add(wocbModel);//创建完工记录
                AutoScale.Business.Common.SystemClass.RealTimeValueMS.listMSWorkOrderNotifys.Add(new MSWorkOrderNotify { WorkOrderNo = (msScaleStart.WorkOrderNo), Batch = (msScaleStart.CurrentBatch) });

                // arrLog is a shared buffer, so it is cleared first; otherwise earlier messages
                // would be written again with this one.
                arrLog.Clear();
                arrLog.Add("手工磅批次计量结束后,微磅完工列表无数据");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.日志, MSStationName);

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误日志);
            }
        }
        #endregion


        #region 微磅重写方法
        /// <summary>
        /// 当前状态重置
        /// </summary>
        private void MSReset()
        {
            // Clears both completion lists, the scheduling queue and both shared notify lists,
            // then disposes the current state of the static ManualScalePCMS.CurrentWorkOrder and
            // refreshes the queue. These steps share one try, so a failure in any of them skips
            // the rest, including UpdateQueue.
            try
            {
                listWorkOrderCompletionBarcodeModels.Clear();
                listMSWorkOrderCompletionBarcodeModels.Clear();
                qMSScaleSchedulingModels.Clear();
                AutoScale.Business.Common.SystemClass.RealTimeValueMS.listMSWorkOrderNotifys.Clear();
                AutoScale.Business.Common.SystemClass.RealTimeValueMS.listWorkOrderNotifys.Clear();
                // CurrentWorkOrder is reached through the type name, so disposing its state
                // affects every user of that static work order, not only this control.
                ManualScalePCMS.CurrentWorkOrder.CurrentState.Dispose();
                UpdateQueue();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误日志);
            }
        }
        #endregion

        #region 实时称重
        /// <summary>
        /// 实时称重 FmlScaleValue
        /// </summary>
        private void GetRealTimeWeighing()
        {
            try
            {
                // Finds the group named "RealTimeWeighing" and its device titled "ScaleValue". If
                // either is missing, FirstOrDefault yields null, the member access throws, and the
                // catch below logs it before any read starts.
                Device RealTimeWeighing = deviceService.listGroups.Where(g => g.Name == "RealTimeWeighing").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "ScaleValue").FirstOrDefault();
                // The lambda runs on the task, so int.Parse of the port and the read itself throw
                // there, not inside this method's catch. The method only starts the read. The
                // values arrive later as a dictionary through the ReadSeriesDataComplete path.
                Task tskRealTimeWeighing = new Task(() => FpRealTimeWeighing.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.Data, RealTimeWeighing.IO_Address, RealTimeWeighing.Length));
                tskRealTimeWeighing.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误日志);
            }
        }

        /// <summary>
        /// Maps ten point keys, from "DD02400" to "DD02418" in steps of two, to NO_1 through NO_10.
        /// Keys not listed are ignored. The loop and the switch share one try, so a parse failure
        /// on one key stops the remaining keys, while values already assigned stay.
        /// </summary>
        private void FpRealTimeWeighing_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                foreach (string item in pointValue.Keys)
                {
                    switch (item)
                    {
                        case "DD02400":
                            // Each value passes through Convert16To10, is turned to text, parsed
                            // as a decimal and divided by 10. For example, if the conversion
                            // returns 1234, NO_1 becomes 123.4. A null value or text that will not
                            // parse throws and is logged.
                            RealTimeValueMS.RealTimeWeighing.NO_1 = decimal.Parse((Function.GetIns().Convert16To10(pointValue[item])).ToString()) / 10;
                            break;
                        case "DD02402":
                            RealTimeValueMS.RealTimeWeighing.NO_2 = decimal.Parse((Function.GetIns().Convert16To10(pointValue[item])).ToString()) / 10;
                            break;
                        case "DD02404":
                            RealTimeValueMS.RealTimeWeighing.NO_3 = decimal.Parse((Function.GetIns().Convert16To10(pointValue[item])).ToString()) / 10;
                            break;
                        case "DD02406":
                            RealTimeValueMS.RealTimeWeighing.NO_4 = decimal.Parse((Function.GetIns().Convert16To10(pointValue[item])).ToString()) / 10;
                            break;
                        case "DD02408":
                            RealTimeValueMS.RealTimeWeighing.NO_5 = decimal.Parse((Function.GetIns().Convert16To10(pointValue[item])).ToString()) / 10;
                            break;
                        case "DD02410":
                            RealTimeValueMS.RealTimeWeighing.NO_6 = decimal.Parse((Function.GetIns().Convert16To10(pointValue[item])).ToString()) / 10;
                            break;
                        case "DD02412":
                            RealTimeValueMS.RealTimeWeighing.NO_7 = decimal.Parse((Function.GetIns().Convert16To10(pointValue[item])).ToString()) / 10;
                            break;
                        case "DD02414":
                            RealTimeValueMS.RealTimeWeighing.NO_8 = decimal.Parse((Function.GetIns().Convert16To10(pointValue[item])).ToString()) / 10;
                            break;
                        case "DD02416":
                            RealTimeValueMS.RealTimeWeighing.NO_9 = decimal.Parse((Function.GetIns().Convert16To10(pointValue[item])).ToString()) / 10;
                            break;
                        case "DD02418":
                            RealTimeValueMS.RealTimeWeighing.NO_10 = decimal.Parse((Function.GetIns().Convert16To10(pointValue[item])).ToString()) / 10;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误日志);
            }
        }
        #endregion

        #region 实时计量1~20
        /// <summary>
        /// 实时测量发送（显示料仓　（１～２０料仓称重值）
        /// </summary>
        private void GetRealTimeMeasurement()
        {
            try
            {
                // Uses the same group as the weighing read but the device titled "Measurement". A
                // missing group or device throws here and is logged, so no read is started.
                Device RealTimeMeasurement = deviceService.listGroups.Where(g => g.Name == "RealTimeWeighing").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "Measurement").FirstOrDefault();//实时计量
                // As with the weighing read, the port parse and the read run on the task, outside
                // this catch. The flags are only set when the completion handler below runs.
                Task tskMeasurement = new Task(() => FpRealTimeMeasurement.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.Data, RealTimeMeasurement.IO_Address, RealTimeMeasurement.Length));
                tskMeasurement.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误日志);
            }
        }

        /// <summary>
        /// 实时测量接收（显示料仓　（１～２０料仓称重值）
        /// </summary>
        private void FpRealTimeMeasurement_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Keys "M0981" to "M1000" map in order to NO_Metering_1 to NO_Metering_20, and
                // other keys are ignored. A flag is true only when the value's text is exactly
                // "1". For example, "0", "01" or " 1" all give false.
                foreach (string item in pointValue.Keys)
                {
                    switch (item)
                    {
                        case "M0981":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_1 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M0982":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_2 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M0983":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_3 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M0984":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_4 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M0985":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_5 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M0986":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_6 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M0987":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_7 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M0988":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_8 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M0989":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_9 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M0990":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_10 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M0991":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_11 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M0992":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_12 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M0993":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_13 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M0994":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_14 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M0995":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_15 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M0996":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_16 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M0997":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_17 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M0998":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_18 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M0999":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_19 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                        case "M1000":
                            RealTimeValueMS.RealTimeWeighing.NO_Metering_20 = (pointValue[item].ToString() == "1" ? true : false);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误日志);
            }
        }
        #endregion

        #region 配方
        /// <summary>
        /// 获取配方
        /// </summary>
        private bool GetFormulaDetail()
        {
            try
            { 
                // The list is emptied before the query, so it reflects only this call. If an
                // exception occurs part-way through, the commands built so far stay in the list
                // while the method returns false.
                listWorkCommandModels.Clear();
                DataSet dataSetWOFormula = b_WorkOrder.GetWorkOrder();
                if (dataSetWOFormula != null && dataSetWOFormula.Tables.Count > 0)
                {
                    List<FormulaModel> listFM = chFormulaModel.ConvertToList(dataSetWOFormula.Tables[0]);//所有配方
                    // Rows are grouped by all nine key fields. Rows of the same work order that
                    // differ in any one of them, such as CurrentBatch or Sort, become separate
                    // commands.
                    var listFM_Group
                        = listFM.GroupBy(w => new { w.WorkOrderNo, 
                            w.ProductNo, w.FormulaName, w.Batch, w.OrderState, w.IsJump,
                            w.Sort, w.DenseRank, w.CurrentBatch }).ToList();                 
                    foreach (var fmgItem in listFM_Group)
                    {
                        WorkCommandModel wmdNew = new WorkCommandModel();
                        wmdNew.listFormulaModels = new List<FormulaModel>();
                        wmdNew.listOutsideFormulaModels= new List<FormulaModel>();
                        //由智能调度软件下发过来的工单任务
                        wmdNew.WorkOrderNo = fmgItem.Key.WorkOrderNo;
                        wmdNew.Batch = fmgItem.Key.Batch;
                        wmdNew.ProductNo = fmgItem.Key.ProductNo;
                        wmdNew.FormulaName = fmgItem.Key.FormulaName;
                        wmdNew.OrderState = fmgItem.Key.OrderState;
                        wmdNew.IsJump = fmgItem.Key.IsJump;
                        wmdNew.DenseRank = fmgItem.Key.DenseRank;
                        wmdNew.isComplete = true;//微磅必要参数必须设定为完成状态
                        wmdNew.CurrentBatch = fmgItem.Key.CurrentBatch;
                        wmdNew.UpdateFormula = false;
                        List<FormulaModel> listFormulaDetail = fmgItem.ToList();//配方详细
                        // Builds exactly one slot per entry of strChannelNo, in that order, so
                        // listFormulaModels.Count always equals strChannelNo.Length.
                        // ChannelNo_Sort is 1-based: the first channel gets 1.
                        for (int i = 0; i < strChannelNo.Length; i++)
                        {
                            FormulaModel fmNew = new FormulaModel();
                            fmNew.ChannelNo = strChannelNo[i];
                            fmNew.ChannelNo_Sort = (i + 1);
                            // Only the first detail row with an equal ChannelNo fills the slot. A
                            // channel with no row keeps just its ChannelNo and sort, and every
                            // other field stays at its default.
                            foreach (FormulaModel item in listFormulaDetail)
                            {
                                FormulaModel dev = item;
                                if (strChannelNo[i] == dev.ChannelNo)
                                {
                                    fmNew.WorkOrderNo = dev.WorkOrderNo;
                                    fmNew.Batch = dev.Batch;
                                    fmNew.ChannelNo = dev.ChannelNo;
                                    fmNew.MaterialNo = dev.MaterialNo;
                                    fmNew.MaterialName = dev.MaterialName;
                                    fmNew.DenseRank = dev.DenseRank;
                                    fmNew.Drop = dev.Drop;
                                    fmNew.Flag = dev.Flag;
                                    fmNew.Inch = dev.Inch;
                                    fmNew.OrderState = dev.OrderState;
                                    fmNew.Overproof = dev.Overproof;
                                    fmNew.ProductNo = dev.ProductNo;
                                    fmNew.SetValue = dev.SetValue;
                                    fmNew.Sort = dev.Sort;
                                    fmNew.Speed2 = dev.Speed2;
                                    fmNew.Speed3 = dev.Speed3;
                                    break;
                                }
                            }
                            wmdNew.listFormulaModels.Add(fmNew);
                        }
                        List<FormulaModel> listFormula = new List<FormulaModel>();
                        // The outside list depends on Mtd.MSBucket. When it is set, only rows
                        // whose ChannelNo starts with "MT." are used. When it is not, only rows
                        // with an empty or null ChannelNo are used. Rows that also matched a
                        // channel slot above can appear in both lists.
                        if (Mtd.MSBucket)
                        {
                            listFormula = listFormulaDetail.Where(cn => cn.ChannelNo != "" && cn.ChannelNo != null && cn.ChannelNo.StartsWith(@"MT.")).ToList();
                        }
                        else
                        {
                            listFormula = listFormulaDetail.Where(cn => cn.ChannelNo == "" || cn.ChannelNo == null).ToList();
                        }
                        foreach (FormulaModel item in listFormula)
                        {
                            FormulaModel dev = item;
                            FormulaModel fmNew = new FormulaModel();
                            fmNew.WorkOrderNo = dev.WorkOrderNo;
                            fmNew.Batch = dev.Batch;
                            fmNew.ChannelNo = dev.ChannelNo;
                            fmNew.MaterialNo = dev.MaterialNo;
                            fmNew.MaterialName = dev.MaterialName;
                            fmNew.DenseRank = dev.DenseRank;
                            fmNew.Drop = dev.Drop;
                            fmNew.Flag = dev.Flag;
                            fmNew.Inch = dev.Inch;
                            fmNew.OrderState = dev.OrderState;
                            fmNew.Overproof = dev.Overproof;
                            fmNew.ProductNo = dev.ProductNo;
                            fmNew.SetValue = dev.SetValue;
                            fmNew.Sort = dev.Sort;
                            fmNew.Speed2 = dev.Speed2;
                            fmNew.Speed3 = dev.Speed3;
                            // OverproofUp takes Overproof as given, so Overproof acts as an upper
                            // limit here rather than as a tolerance.
                            fmNew.OverproofUp = dev.Overproof;
                            // The lower limit mirrors the upper one around the set value, which
                            // works out to 2 × SetValue − Overproof. For example, SetValue 10 and
                            // Overproof 10.5 give OverproofDown 9.5.
                            fmNew.OverproofDown = dev.SetValue - (dev.Overproof - dev.SetValue);
                            // Every outside entry starts as not measured for each newly built
                            // command.
                            fmNew.MaterialMeteringState = MaterialMeteringStateEnum.NotMeasured;
                            wmdNew.listOutsideFormulaModels.Add(fmNew);
                        }
                        listWorkCommandModels.Add(wmdNew);
                    }
                }
                // The result reports only whether a command was built. The list is cleared once
                // before the query, so it holds one command per group, and an empty or missing
                // data set gives false.
                if (listWorkCommandModels.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误日志);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Refreshes Drop, Inch, Overproof, Speed2 and Speed3 on the channel slots of
        /// listWorkCommandModels[0] only, using the rows returned for strWorkOrderNO. The work
        /// order number is passed to the query but never compared with the command's own number. An
        /// empty command list makes the index throw, and the catch then returns false.
        /// </summary>
        private bool UpdateFormulaDetail(String strWorkOrderNO)
        {
            try
            {
                DataSet dataSetWOFormula = b_WorkOrder.GetWorkOrderUpdateParameter(strWorkOrderNO);
                if (dataSetWOFormula != null && dataSetWOFormula.Tables.Count > 0)
                {
                    // When the slot count exceeds BarrelNum, nothing is updated, yet the method
                    // still returns true if commands exist.
                    if (listWorkCommandModels[0].listFormulaModels.Count <= BarrelNum)
                    {
                        foreach (FormulaModel item in listWorkCommandModels[0].listFormulaModels)
                        {
                            // Every row whose ChannelNo matches is applied, so with duplicate rows
                            // the last one wins. A value that decimal.Parse rejects throws and
                            // gives false, but slots updated before that keep their new values.
                            foreach (DataRow dr in dataSetWOFormula.Tables[0].Rows)
                            {
                                if (item.ChannelNo == dr["ChannelNo"].ToString())
                                {
                                    item.Drop = decimal.Parse(dr["Drop"].ToString());
                                    item.Inch = decimal.Parse(dr["Inch"].ToString());
                                    item.Overproof = decimal.Parse(dr["Overproof"].ToString());
                                    item.Speed2 = decimal.Parse(dr["Speed2"].ToString());
                                    item.Speed3 = decimal.Parse(dr["Speed3"].ToString());
                                }
                            }
                        }
                    }

                }
                // The result only tells whether any command exists. It does not say whether the
                // query returned rows or whether any slot changed.
                if (listWorkCommandModels.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.错误日志);
                return false;
            }
        }

    }
}
