/*
 * Builds weighing commands from the work-order dataset, refreshes the first command's channel
 * parameters, copies that command into the last entry of the scheduling queue, and starts a run by
 * writing a ready value to the PLC and waiting for its acknowledgement. GetFormulaDetail fills
 * listWorkCommandModels, which UpdateFormulaDetail and UpdateEndQueue then read, always through
 * element 0. SystemRun calls GetFormulaDetail, then InitScaleQueue_ChannelNO, then UpdateEndQueue,
 * then StartupRun, in that order. PCReady and the write-complete handler share the isReady flag:
 * one clears and polls it, the other sets it. The real-time read handler maps PLC bit addresses
 * onto the 24 NO_Metering flags.
 */
using AutoScale.BLL.Forms;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using AutoScale.Model;
using Common;
using DeviceService;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// MicroScale_2412.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScale_2412 : UserControl
    {
        /// <summary>
        /// 获取配方明细
        /// </summary>
        private bool GetFormulaDetail()
        {
            // Any exception is logged and the method returns false. Because the list is cleared
            // first, a failure partway through can leave listWorkCommandModels partly filled.
            try
            {
                DataSet dsFormula = b_WorkOrder.GetWorkOrder();
                // The list is cleared before the dataset is checked, so a null or table-less
                // dataset leaves it empty and the method returns false.
                listWorkCommandModels.Clear();
                if (dsFormula != null && dsFormula.Tables.Count > 0)
                {
                    // Only the first table is read. The rows are grouped on eight fields, so one
                    // work order whose rows differ in Batch, CurrentBatch, Sort or DenseRank
                    // yields several commands.
                    List<FormulaModel>  lstFormulaModel= chFormulaModel.ConvertToList(dsFormula.Tables[0]);
                    
                    //按照工单排序
                    var formulaGroup = lstFormulaModel.GroupBy(w => new { w.WorkOrderNo, w.ProductNo, w.Batch, w.OrderState, w.IsJump, w.Sort, w.DenseRank, w.CurrentBatch }).ToList();
                    //一个工单，多个批次
                    foreach (var ff in formulaGroup)
                    {
                        //开始顺秤
                        WorkCommandModel workCommandModel = new WorkCommandModel();
                        // listFormulaModels gets one entry per configured channel, in strChannelNo
                        // order. listOutsideFormulaModels gets the group's rows that have no
                        // channel.
                        workCommandModel.listFormulaModels = new List<FormulaModel>();
                        workCommandModel.listOutsideFormulaModels = new List<FormulaModel>();
                        workCommandModel.WorkOrderNo = ff.Key.WorkOrderNo;
                        workCommandModel.Batch = ff.Key.Batch;
                        workCommandModel.ProductNo = ff.Key.ProductNo;
                        workCommandModel.OrderState = ff.Key.OrderState;
                        workCommandModel.IsJump = ff.Key.IsJump;
                        workCommandModel.DenseRank = ff.Key.DenseRank;
                        // Each new command starts with isComplete true and UpdateFormula false.
                        // UpdateEndQueue later copies isComplete into the queue entry.
                        workCommandModel.isComplete = true;
                        workCommandModel.CurrentBatch = ff.Key.CurrentBatch;
                        workCommandModel.UpdateFormula = false;
                        // The group is materialised once so that both the per-channel scan and the
                        // no-channel query below run over the same list.
                        List<FormulaModel> WithProductNo = ff.ToList();

                        // The loop runs over the configured channels, not over the rows. The entry
                        // count therefore always equals strChannelNo.Length, whatever the formula
                        // contains.
                        for (int channelIndex = 0; channelIndex < strChannelNo.Length; channelIndex++)
                        {
                            // If no row matches a channel, this entry keeps only ChannelNo and
                            // ChannelNo_Sort and every other field stays at its default. It still
                            // acts as a placeholder that keeps the channel positions aligned.
                            FormulaModel formulaModel = new FormulaModel();
                            formulaModel.ChannelNo = strChannelNo[channelIndex];
                            // ChannelNo_Sort is the 1-based position in strChannelNo. For example,
                            // the third configured channel gets 3, whatever the row's own Sort
                            // value is.
                            formulaModel.ChannelNo_Sort = channelIndex+1;
                            foreach (FormulaModel fm in WithProductNo)
                            {
                                FormulaModel ChannelNo = fm;
                                // Matching is an exact string comparison. Because of the break
                                // below, only the first row with a given channel is used and any
                                // later duplicates are ignored.
                                if (strChannelNo[channelIndex] == ChannelNo.ChannelNo)
                                {

                                    formulaModel.WorkOrderNo = ChannelNo.WorkOrderNo;
                                    formulaModel.Batch = ChannelNo.Batch;
                                    formulaModel.ChannelNo = ChannelNo.ChannelNo;
                                    formulaModel.MaterialNo = ChannelNo.MaterialNo;
                                    formulaModel.MaterialName = ChannelNo.MaterialName;

                                    // Sort is copied from the row and is separate from
                                    // ChannelNo_Sort, which was already set from the channel
                                    // index.
                                    formulaModel.DenseRank = ChannelNo.DenseRank;
                                    formulaModel.Drop = ChannelNo.Drop;
                                    formulaModel.Flag = ChannelNo.Flag;
                                    formulaModel.Inch = ChannelNo.Inch;
                                    formulaModel.OrderState = ChannelNo.OrderState;
                                    formulaModel.Overproof = ChannelNo.Overproof;
                                    formulaModel.ProductNo = ChannelNo.ProductNo;
                                    formulaModel.SetValue = ChannelNo.SetValue;
                                    formulaModel.Sort = ChannelNo.Sort;
                                    formulaModel.Speed2 = ChannelNo.Speed2;
                                    formulaModel.Speed3 = ChannelNo.Speed3;
                                    break;
                                }
                            }
                            // The entry is added whether or not a row matched.
                            workCommandModel.listFormulaModels.Add(formulaModel);
                        }

                        // The query is deferred and is evaluated by the foreach below. Rows whose
                        // channel is empty or null go to the outside list and never appear in
                        // listFormulaModels.
                        var withChannelNoFormulaList = from cn in WithProductNo
                                                       where cn.ChannelNo == "" || cn.ChannelNo == null
                                                       select cn;

                        foreach (FormulaModel cn in withChannelNoFormulaList)
                        {
                            FormulaModel formulaModel = cn;
                            // The row's sixteen values are read into an anonymous object and then
                            // written into a new FormulaModel, so the outside list holds new
                            // instances rather than the grouped rows themselves. ChannelNo_Sort is
                            // not among the copied fields, so it stays at its default.
                            var formulaList = new
                                    {
                                        WorkOrderNo = formulaModel.WorkOrderNo,
                                        Batch = formulaModel.Batch,
                                        ChannelNo = formulaModel.ChannelNo,
                                        MaterialNo = formulaModel.MaterialNo,
                                        MaterialName = formulaModel.MaterialName,
                                        DenseRank = formulaModel.DenseRank,
                                        Drop = formulaModel.Drop,
                                        Flag = formulaModel.Flag,
                                        Inch = formulaModel.Inch,
                                        OrderState = formulaModel.OrderState,
                                        Overproof = formulaModel.Overproof,
                                        ProductNo = formulaModel.ProductNo,
                                        SetValue = formulaModel.SetValue,
                                        Sort = formulaModel.Sort,
                                        Speed2 = formulaModel.Speed2,
                                        Speed3 = formulaModel.Speed3

                                    };

                            FormulaModel f1 = new FormulaModel();
                            f1.WorkOrderNo = formulaList.WorkOrderNo;
                            f1.Batch = formulaList.Batch;
                            f1.ChannelNo = formulaList.ChannelNo;
                            f1.MaterialNo = formulaList.MaterialNo;
                            f1.MaterialName = formulaList.MaterialName;
                            f1.DenseRank = formulaList.DenseRank;
                            f1.Drop = formulaList.Drop;
                            f1.Flag = formulaList.Flag;
                            f1.Inch = formulaList.Inch;
                            f1.OrderState = formulaList.OrderState;
                            f1.Overproof = formulaList.Overproof;
                            f1.ProductNo = formulaList.ProductNo;
                            f1.SetValue = formulaList.SetValue;
                            f1.Sort = formulaList.Sort;
                            f1.Speed2 = formulaList.Speed2;
                            f1.Speed3 = formulaList.Speed3;

                            workCommandModel.listOutsideFormulaModels.Add(f1);

                        }
                        
                        // Each group adds one command, so listWorkCommandModels ends up in the
                        // order that GroupBy produced the groups, which is the order each key
                        // first appeared in the table.
                        listWorkCommandModels.Add(workCommandModel);
                    }
                }
                // Success means that at least one command was built. A dataset whose table has no
                // rows still returns false.
                if (listWorkCommandModels.Count > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, Log.LogType.ERROR);
                return false;
            }
        }
        //更新最新配比
        private bool UpdateFormulaDetail(string strWorkOrderNO)
        {
            try
            {
                // Fetches the current parameters for the given work order. Only the first table of
                // the result is used.
                DataSet dsFormula = b_WorkOrder.GetWorkOrderUpdateParameter(strWorkOrderNO);
                if (dsFormula != null && dsFormula.Tables.Count > 0)
                {
                    // Only the first command is updated, and its WorkOrderNo is not compared with
                    // strWorkOrderNO.
                    if (listWorkCommandModels.Count > 0 && listWorkCommandModels[0].listFormulaModels.Count > 0)
                    {
                        foreach (FormulaModel fm in listWorkCommandModels[0].listFormulaModels)
                        {
                            // Every row is checked against every channel entry. If several rows
                            // share a channel, the last one's values win. Placeholder entries also
                            // carry a ChannelNo, so they can receive parameters too.
                            foreach (DataRow dr in dsFormula.Tables[0].Rows)
                            {
                                if (fm.ChannelNo == dr["ChannelNo"].ToString())
                                {
                                    // Each value goes through ToString and decimal.Parse, which
                                    // uses the current culture. A DBNull column becomes an empty
                                    // string, which throws. The catch then returns false, and any
                                    // channels updated before the failure keep their new values.
                                    fm.Drop = decimal.Parse(dr["Drop"].ToString());
                                    fm.Inch = decimal.Parse(dr["Inch"].ToString());
                                    fm.Overproof = decimal.Parse(dr["Overproof"].ToString());
                                    fm.Speed2 = decimal.Parse(dr["Speed2"].ToString());
                                    fm.Speed3 = decimal.Parse(dr["Speed3"].ToString());
                                }
                            }
                        }
                    }
                }
                // Returns true whenever commands exist, even if the dataset was null and nothing
                // was updated.
                if (listWorkCommandModels.Count > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, Log.LogType.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 更新结束队列
        /// </summary>
        private bool UpdateEndQueue()
        {
            try
            {
                // ElementAt(Count - 1) addresses the last element in enumeration order. Every
                // write in this method goes to that one entry.
                if (qScaleSchedulingModels.Count > 0)
                {                    
                    // Both lists are replaced before listWorkCommandModels is checked. Even when
                    // the method returns false, the last queue entry is left with empty lists.
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels = new List<FormulaModel>();
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listOutsideFormulaModels = new List<FormulaModel>();

                    if (listWorkCommandModels.Count > 0)
                    {
                        // The real-time display's current batch and work order are taken from the
                        // first command, the same one that is copied into the queue entry.
                        RealTimeValue_2412.CurrentBatch = listWorkCommandModels[0].CurrentBatch;
                        RealTimeValue_2412.CurrentWorkOrderNo = listWorkCommandModels[0].WorkOrderNo;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo = listWorkCommandModels[0].WorkOrderNo;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).CurrentBatch = listWorkCommandModels[0].CurrentBatch;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).ProductNo = listWorkCommandModels[0].ProductNo;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).Batch = listWorkCommandModels[0].Batch;
                        // Marks the entry as weighing, the opposite of what UpdateEndEmptyQueue
                        // sets.
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).isWeighing = true;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).isComplete = listWorkCommandModels[0].isComplete;

                        // Outside formulas are copied into new instances, so later changes to
                        // listWorkCommandModels, for example by UpdateFormulaDetail, do not reach
                        // the queue entry. Only the listed fields are carried over. Batch,
                        // ProductNo, Sort, DenseRank, Flag and OrderState stay at their defaults.
                        if (listWorkCommandModels[0].listOutsideFormulaModels != null)
                        {
                            foreach (FormulaModel fromulaModel in listWorkCommandModels[0].listOutsideFormulaModels)
                            {
                                FormulaModel formulaModel = fromulaModel;
                                FormulaModel QueuefromulaModel = new FormulaModel();
                                QueuefromulaModel.WorkOrderNo = formulaModel.WorkOrderNo;
                                QueuefromulaModel.SetValue = formulaModel.SetValue;
                                QueuefromulaModel.Speed2 = formulaModel.Speed2;
                                QueuefromulaModel.Speed3 = formulaModel.Speed3;
                                QueuefromulaModel.ChannelNo = formulaModel.ChannelNo;
                                QueuefromulaModel.MaterialNo = formulaModel.MaterialNo;
                                QueuefromulaModel.MaterialName = formulaModel.MaterialName;
                                QueuefromulaModel.ChannelNo_Sort = formulaModel.ChannelNo_Sort;
                                QueuefromulaModel.Inch = formulaModel.Inch;
                                QueuefromulaModel.Overproof = formulaModel.Overproof;
                                QueuefromulaModel.Drop = formulaModel.Drop;
                                qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listOutsideFormulaModels.Add(QueuefromulaModel);

                            }
                        }

                        // The outside list has already been copied at this point. The return value
                        // depends only on whether listFormulaModels is non-null, so true means
                        // that the channel list was copied.
                        if (listWorkCommandModels[0].listFormulaModels != null)
                        {
                            // The channel entries are copied in order, placeholders included, so
                            // the queue entry keeps one item per configured channel with its
                            // ChannelNo_Sort.
                            foreach (FormulaModel fromulaModel in listWorkCommandModels[0].listFormulaModels)
                            {
                                FormulaModel formulaModel = fromulaModel;
                                FormulaModel QueuefromulaModel = new FormulaModel();
                                QueuefromulaModel.WorkOrderNo = formulaModel.WorkOrderNo;
                                QueuefromulaModel.SetValue = formulaModel.SetValue;
                                QueuefromulaModel.Speed2 = formulaModel.Speed2;
                                QueuefromulaModel.Speed3 = formulaModel.Speed3;
                                QueuefromulaModel.ChannelNo = formulaModel.ChannelNo;
                                QueuefromulaModel.MaterialNo = formulaModel.MaterialNo;
                                QueuefromulaModel.MaterialName = formulaModel.MaterialName;                                
                                QueuefromulaModel.ChannelNo_Sort = formulaModel.ChannelNo_Sort;
                                QueuefromulaModel.Inch = formulaModel.Inch;
                                QueuefromulaModel.Overproof = formulaModel.Overproof;
                                QueuefromulaModel.Drop = formulaModel.Drop;
                                qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels.Add(QueuefromulaModel);

                            }
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, Log.LogType.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 更新结束队列
        /// </summary>
        private bool UpdateEndEmptyQueue()
        {
            try
            {
                // Resets the last queue entry to an idle state. If the queue is empty, nothing
                // changes and the method still returns true.
                if (qScaleSchedulingModels.Count > 0)
                {
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels = new List<FormulaModel>();
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listOutsideFormulaModels = new List<FormulaModel>();
                    // Clears the work order and batch and sets isWeighing to false, which reverses
                    // what UpdateEndQueue sets.
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo = "";
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).Batch = 0;
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).isWeighing = false;
                    // One empty FormulaModel is added per configured channel, so the entry keeps
                    // as many items as a populated entry would.
                    if (strChannelNo != null && strChannelNo.Length > 0)
                    {
                        foreach (string str in strChannelNo)
                        {
                            FormulaModel QueueFormulaModel = new FormulaModel();
                            // Each placeholder carries the channel string in its WorkOrderNo field
                            // and nothing else. ChannelNo and ChannelNo_Sort are left unset.
                            QueueFormulaModel.WorkOrderNo = str;

                            qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels.Add(QueueFormulaModel);
                        }
                    }


                }
                // Returns true whether or not the queue had an entry. Only an exception yields
                // false.
                return true;
                
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, Log.LogType.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 启动系统
        /// </summary>
        public int SystemRun()
        {
            try
            {
                // Manual mode returns 0, the same code as a successful start, without loading a
                // formula or touching any queue.
                if (runningType == RunningType.Manual)
                {
                    return 0;
                }

                // 获取配方
                bool blResult = GetFormulaDetail();

                // A false result covers an empty formula set as well as a logged exception.
                if (blResult)
                {
                    //把配方加入到配料队列
                    bool blResultInit2 = InitScaleQueue_ChannelNO();
                    //把完的队列加入到结束队列
                    bool blResultUpdateEndQueue = UpdateEndQueue();
                    // Only the queue-initialisation result decides success. The result of
                    // UpdateEndQueue is stored but not checked, so a start can proceed after the
                    // end-queue copy has failed.
                    if (blResultInit2)
                    {
                        // After StartupRun, the expected barcode and the list of weighing error
                        // notifications are cleared, so a new run starts without data left over
                        // from the previous one.
                        StartupRun();
                        RealTimeValue_2412.RealTimeWeighing.CorrectBarcode = "";
                        RealTimeValue_2412.listWeighingErrorNotifys.Clear();
                        // Dispatcher.Invoke runs the state change on the thread that owns btnStart
                        // and blocks until it has finished. MState is therefore Ready before 0 is
                        // returned.
                        btnStart.Dispatcher.Invoke(new Action(() =>
                        {
                            MState = StateMachine.Ready;
                        }));
                        // Return codes: 0 means started or manual mode, and 1 means any failure.
                        return 0;
                    }
                    else
                      return 1;
                }
                else
                    return 1;
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, Log.LogType.ERROR);
                return 1;
            }
        }

        /// <summary>
        /// 写入系统系统准备就绪
        /// </summary>
        private void WriteSysteReady(string strValue)
        {
            // Passes the value straight to PCReady, including its blocking wait and its retries.
            PCReady(strValue);
        }
        /// <summary>PCReady
        /// PCReady
        /// </summary>
        private void PCReady(string strValue)
        {
            try
            {
                // isReady is cleared before the write, so an acknowledgement left from an earlier
                // write cannot end this wait. Setting it is left to
                // FpSystemReady_WriteSeriesDataComplete.
                isReady = false;
                // Looks up the "PCReady" device in the "Interaction" group, and the value is then
                // written to that device's IO_Address. If the group or the device is missing, the
                // dereference throws, and the outer catch logs the exception without retrying.
                Device controlWords = deviceService.listGroups.Where(g => g.Name == "Interaction")
                    .ToList()
                    .FirstOrDefault().listDevices.Where(t => t.Title == "PCReady")
                    .FirstOrDefault();

                ((FatekProtocolYH)FpSystemReady).WriteSeriesData(
                        deviceService.IP,
                        int.Parse(deviceService.Port),
                        deviceService.StationNo,
                        CommandCode.HEX_45,
                        controlWords.IO_Address,
                        new string[] { strValue });

                // Polls isReady every 100 ms. The condition i * 100 < 3000 allows i from 0 to 29,
                // so the wait lasts at most 30 sleeps, about 3 seconds. Task.Wait blocks the
                // calling thread for that whole time.
                using (Task task = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isReady)
                        {
                            break;
                        }
                        Thread.Sleep(100);
                    }

                }))
                {
                    task.Start();
                    task.Wait();
                }
                // With no acknowledgement, PCReady is called again on a BackgroundWorker. That
                // call performs another write and another wait of about 3 seconds. The shown code
                // sets no retry limit, so attempts continue until one is acknowledged or throws.
                if (!isReady)
                {
                    try
                    {
                        RunWorkerCompletedEventHandler worker_Completed = null;
                        using (var worker = new System.ComponentModel.BackgroundWorker())
                        {
                            worker.DoWork += (o, ea) =>
                            {
                                PCReady(strValue);
                            };
                            // The completion handler is empty. The work runs asynchronously, so
                            // this call returns before the retry finishes.
                            worker.RunWorkerCompleted += worker_Completed = (o, ea) =>
                            {

                            };
                            worker.RunWorkerAsync();
                        }
                    }
                    catch (Exception exp)
                    {
                        Log.GetIns().WriteErrorLog(exp, Log.LogType.ERROR);
                    }
                }
                else
                {
                    // On acknowledgement the method returns and no retry is scheduled.
                    return;
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, Log.LogType.ERROR);
            }
        }

        #region 写入时间请求完成

        private void FpSystemReady_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Setting isReady is what ends the polling loop in PCReady. It is set before
                // logging, so a failure during logging does not stop the wait from ending.
                isReady = true;
                // A new log list is built for each callback. Each line holds the station name, the
                // point key and the returned value passed through Convert16To10.
                arrLog = new ArrayList();
                foreach (string key in pointValue.Keys)
                {
                    arrLog.Add(StationName + " 系统启动 " + key + " " + global::Common.Function.GetIns().Convert16To10(pointValue[key]));
                }
                // The whole batch is written as one event log entry after all keys have been
                // formatted.
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.EVENT);
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, Log.LogType.ERROR);
            }
        }
        #endregion

        #region 实时称重数值

        private void FpRealTimeMeasurement_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Each key in the callback is handled on its own. M0981 to M1000 set flags 1 to
                // 20, and M1021 to M1024 set flags 21 to 24. Keys outside these ranges are
                // ignored.
                foreach (string key in pointValue.Keys)
                {
                    switch (key)
                    {
                        case "M0981":
                            // A flag is true only for the exact string "1". For example, M0985
                            // with "1" sets NO_Metering_5 to true, and any other value, such as
                            // "0", sets it to false. A null value throws, and the remaining keys
                            // of that callback are then skipped.
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_1 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0982":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_2 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0983":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_3 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0984":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_4 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0985":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_5 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0986":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_6 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0987":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_7 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0988":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_8 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0989":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_9 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0990":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_10 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0991":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_11 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0992":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_12 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0993":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_13 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0994":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_14 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0995":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_15 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0996":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_16 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0997":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_17 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0998":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_18 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0999":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_19 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M1000":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_20 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // The addresses jump here from M1000 to M1021, while the flag numbering
                        // continues at 21 without a gap.
                        case "M1021":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_21 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M1022":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_22 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M1023":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_23 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M1024":
                            RealTimeValue_2412.RealTimeWeighing.NO_Metering_24 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // Keys that match no case leave every flag unchanged.
                        default:
                            break;
                    }
                }
            }
            catch (Exception exp)
            {
                Log.GetIns().WriteErrorLog(exp, Log.LogType.ERROR);
            }
        }

        #endregion
    }
}
