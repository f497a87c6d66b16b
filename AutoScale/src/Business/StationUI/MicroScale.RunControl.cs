/*
 * Loads work orders into per-batch command models, fills the newest entry of the scale scheduling
 * queue from the first command, and exchanges ready, pause and loop-back signals with a PLC.
 * SystemRun calls GetFormulaDetail, then InitScaleQueue_ChannelNO, which rebuilds strChannelNo and
 * the queue, then UpdateEndQueue. PCReady, PauseON and PauseOFF each write one PLC point and poll
 * a shared flag for about three seconds. The flag is set by the matching completion handler, and
 * the write is retried on a BackgroundWorker if the flag stays false. TestPLCState runs an endless
 * loop-back check whose result drives RunningState through isPLCStateChange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Data;
using System.Collections;
using DeviceService;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using AutoScale.BLL.Forms;
using Common;
using System.Threading.Tasks;
using System.Threading;
using System.IO.Ports;
using System.ComponentModel;
using Melvirix.MicroScale;
using System.Windows.Threading;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// 配料称重
    /// </summary>
    public partial class MicroScale : UserControl
    {
        #region Tag命名
        /// <summary>
        /// 抓取工单信息
        /// </summary>
        /// <returns>True成功；False失败</returns>
        bool GetFormulaDetail()
        {
            try
            {
                // Only the first table of the returned set is used; a null set or one without
                // tables or rows leaves the work-command list empty and the method returns false.
                DataSet ds = b_WorkOrder.GetWorkOrder();
                // The list is cleared before anything else, so a failed or empty fetch leaves no
                // commands from an earlier call behind.
                listWorkCommandModels.Clear();
                if (ds != null && ds.Tables.Count > 0)
                {
                    List<FormulaModel> lisFormulaModel = chFormulaModel.ConvertToList(ds.Tables[0]);
                    // Rows sharing all eight key fields become one command. Because Sort is part
                    // of the key, two rows of the same order and batch that differ only in Sort
                    // end up in two separate commands.
                    var lisgrouping = lisFormulaModel.GroupBy(w => new { w.WorkOrderNo, w.ProductNo, w.Batch, w.OrderState, w.IsJump, w.Sort, w.DenseRank, w.CurrentBatch }).ToList();
                    foreach (var w in lisgrouping)
                    {
                        WorkCommandModel workCommandModel = new WorkCommandModel();
                        workCommandModel.listFormulaModels = new List<FormulaModel>();
                        workCommandModel.listOutsideFormulaModels = new List<FormulaModel>();
                        //将此批次的信息写入对应实体内
                        workCommandModel.WorkOrderNo = w.Key.WorkOrderNo;
                        workCommandModel.Batch = w.Key.Batch;
                        workCommandModel.ProductNo = w.Key.ProductNo;
                        workCommandModel.OrderState = w.Key.OrderState;
                        workCommandModel.IsJump = w.Key.IsJump;
                        workCommandModel.DenseRank = w.Key.DenseRank;
                        // Every command starts with isComplete true; UpdateEndQueue later copies
                        // this flag to the queue entry.
                        workCommandModel.isComplete = true;
                        workCommandModel.CurrentBatch = w.Key.CurrentBatch;
                        workCommandModel.UpdateFormula = false;
                        //存取该批下的配料
                        List<FormulaModel> lstFormulaModel = w.ToList();

                        // One slot is built per channel name, in strChannelNo order, with a
                        // 1-based ChannelNo_Sort. For example, with {"NO.01","NO.02"} and a row
                        // only for NO.02, slot 1 keeps just ChannelNo "NO.01" and ChannelNo_Sort
                        // 1, with the other fields at their defaults, while slot 2 is filled from
                        // the row. If strChannelNo is null here, the loop throws, and the catch
                        // returns false.
                        for (int i = 0; i < strChannelNo.Length; i++)
                        {
                            FormulaModel formulaModel = new FormulaModel();
                            formulaModel.ChannelNo = strChannelNo[i];
                            formulaModel.ChannelNo_Sort = i + 1;
                            // The break means only the first row matching a channel is used; later
                            // duplicate rows for that channel are ignored.
                            foreach (FormulaModel lst in lstFormulaModel)
                            {
                                FormulaModel listFormula = lst;
                                if (strChannelNo[i] == listFormula.ChannelNo)
                                {
                                    formulaModel.WorkOrderNo = listFormula.WorkOrderNo;
                                    formulaModel.Batch = listFormula.Batch;
                                    formulaModel.ChannelNo = listFormula.ChannelNo;
                                    formulaModel.MaterialNo = listFormula.MaterialNo;
                                    formulaModel.MaterialName = listFormula.MaterialName;
                                    formulaModel.DenseRank = listFormula.DenseRank;
                                    //入料口口径
                                    formulaModel.Drop = listFormula.Drop;
                                    formulaModel.Flag = listFormula.Flag;
                                    //出料口口径
                                    formulaModel.Inch = listFormula.Inch;
                                    formulaModel.OrderState = listFormula.OrderState;
                                    //超重量
                                    formulaModel.Overproof = listFormula.Overproof;
                                    formulaModel.ProductNo = listFormula.ProductNo;
                                    //配料值
                                    formulaModel.SetValue = listFormula.SetValue;
                                    formulaModel.Sort = listFormula.Sort;
                                    //慢投阀开度
                                    formulaModel.Speed2 = listFormula.Speed2;
                                    //急投阀开度
                                    formulaModel.Speed3 = listFormula.Speed3;
                                    break;
                                }
                            }            
                            workCommandModel.listFormulaModels.Add(formulaModel);
                        }
                        //抓取外挂原料
                        foreach (FormulaModel lst in lstFormulaModel.Where(cn => cn.ChannelNo == "" || cn.ChannelNo == null))
                        {
                            // Rows with an empty or null ChannelNo are copied into the separate
                            // outside list. Their ChannelNo_Sort is not set, so it keeps its
                            // default value.
                            FormulaModel listFormula = lst;
                            FormulaModel formulaModel = new FormulaModel();
                            formulaModel.WorkOrderNo = listFormula.WorkOrderNo;
                            formulaModel.Batch = listFormula.Batch;
                            formulaModel.ChannelNo = listFormula.ChannelNo;
                            formulaModel.MaterialNo = listFormula.MaterialNo;
                            formulaModel.MaterialName = listFormula.MaterialName;
                            formulaModel.DenseRank = listFormula.DenseRank;
                            //入料口口径
                            formulaModel.Drop = listFormula.Drop;
                            formulaModel.Flag = listFormula.Flag;
                            //出料口口径
                            formulaModel.Inch = listFormula.Inch;
                            formulaModel.OrderState = listFormula.OrderState;
                            //超重量
                            formulaModel.Overproof = listFormula.Overproof;
                            formulaModel.ProductNo = listFormula.ProductNo;
                            //配料值
                            formulaModel.SetValue = listFormula.SetValue;
                            formulaModel.Sort = listFormula.Sort;
                            //慢投阀开度
                            formulaModel.Speed2 = listFormula.Speed2;
                            //急投阀开度
                            formulaModel.Speed3 = listFormula.Speed3;

                            workCommandModel.listOutsideFormulaModels.Add(formulaModel);
                        }
                        listWorkCommandModels.Add(workCommandModel);
                    }
                }
                // The method succeeds when at least one command was built, even if some commands
                // have no matching rows.
                if (listWorkCommandModels.Count > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 抓取需要更新的参数
        /// </summary>
        /// <param name="strWorkOrderNO"></param>
        /// <returns></returns>
        bool UpdateFormulaDetail(string strWorkOrderNO)
        {
            try
            {
                // Parameter rows for the given work order are applied only to the first command in
                // listWorkCommandModels.
                DataSet ds = b_WorkOrder.GetWorkOrderUpdateParameter(strWorkOrderNO);
                if (ds != null && ds.Tables.Count > 0)
                {
                    // Nothing is updated unless the first command has exactly 20 channel slots;
                    // otherwise the method still reaches the count check below. An empty
                    // listWorkCommandModels makes this index throw, and the catch returns false.
                    if (listWorkCommandModels[0].listFormulaModels.Count == 20)
                    {
                        foreach (FormulaModel lir in listWorkCommandModels[0].listFormulaModels)
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Every row whose ChannelNo matches overwrites the slot, so with
                                // duplicate rows the last one wins.
                                if (lir.ChannelNo == dr["ChannelNo"].ToString())
                                {
                                    // decimal.Parse uses the current culture. A DBNull or text
                                    // value throws here, which the catch turns into false, and
                                    // slots already updated in this loop keep their new values.
                                    lir.Drop = decimal.Parse(dr["Drop"].ToString());
                                    lir.Inch = decimal.Parse(dr["Inch"].ToString());
                                    lir.Overproof = decimal.Parse(dr["Overproof"].ToString());
                                    lir.Speed2 = decimal.Parse(dr["Speed2"].ToString());
                                    lir.Speed3 = decimal.Parse(dr["Speed3"].ToString());
                                }
                            }
                        }
                    }
                }
                // True only means the command list is non-empty, not that any slot was actually
                // changed.
                if (listWorkCommandModels.Count > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
                return false;
            }
        }
        /// <summary>
        /// 更新配方并且替换机台单元排程队列最后一批
        /// </summary>
        bool UpdateEndQueue()
        {
            try
            {
                // ElementAt(Count - 1) is the most recently enqueued entry; only that entry is
                // rewritten.
                if (qScaleSchedulingModels.Count > 0)
                {
                    // The tail's lists are replaced before the command list is checked, so with no
                    // commands the tail is left with empty lists and the method returns false.
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels = new List<FormulaModel>();
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listOutsideFormulaModels = new List<FormulaModel>();
                    if (listWorkCommandModels.Count > 0)
                    {
                        // The shared RealTimeValue current batch and work order follow the first
                        // command, together with the queue tail.
                        RealTimeValue.CurrentBatch = listWorkCommandModels[0].CurrentBatch;
                        RealTimeValue.CurrentWorkOrderNo = listWorkCommandModels[0].WorkOrderNo;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo = listWorkCommandModels[0].WorkOrderNo;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).CurrentBatch = listWorkCommandModels[0].CurrentBatch;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).ProductNo = listWorkCommandModels[0].ProductNo;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).Batch = listWorkCommandModels[0].Batch;
                        // isWeighing true marks the tail as holding a batch to weigh;
                        // UpdateEndEmptyQueue sets it back to false.
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).isWeighing = true;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).isComplete = listWorkCommandModels[0].isComplete;

                        if (listWorkCommandModels[0].listOutsideFormulaModels != null)
                        {
                            foreach (FormulaModel l in listWorkCommandModels[0].listOutsideFormulaModels)
                            {
                                // Only a subset of fields is copied into a new model. Batch,
                                // ProductNo, Sort, Flag, OrderState and DenseRank are left at
                                // their defaults on the copied formula rows.
                                FormulaModel formulaModel = new FormulaModel();
                                FormulaModel listFormula = l;
                                formulaModel.WorkOrderNo = listFormula.WorkOrderNo;
                                formulaModel.SetValue = listFormula.SetValue;
                                formulaModel.Speed2 = listFormula.Speed2;
                                formulaModel.Speed3 = listFormula.Speed3;
                                formulaModel.ChannelNo = listFormula.ChannelNo;
                                formulaModel.MaterialNo = listFormula.MaterialNo;
                                formulaModel.MaterialName = listFormula.MaterialName;
                                formulaModel.ChannelNo_Sort = listFormula.ChannelNo_Sort;
                                formulaModel.Inch = listFormula.Inch;
                                formulaModel.Overproof = listFormula.Overproof;
                                formulaModel.Drop = listFormula.Drop;
                                qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listOutsideFormulaModels.Add(formulaModel);
                            }
                        }

                        // When the channel list is null, the outside materials above have already
                        // been copied but the method returns false.
                        if (listWorkCommandModels[0].listFormulaModels != null)
                        {          
                            foreach (FormulaModel l in listWorkCommandModels[0].listFormulaModels)
                            {
                                FormulaModel formulaModel = new FormulaModel();
                                FormulaModel listFormula = l;
                                formulaModel.WorkOrderNo = listFormula.WorkOrderNo;
                                formulaModel.SetValue = listFormula.SetValue;
                                formulaModel.Speed2 = listFormula.Speed2;
                                formulaModel.Speed3 = listFormula.Speed3;
                                formulaModel.ChannelNo = listFormula.ChannelNo;
                                formulaModel.MaterialNo = listFormula.MaterialNo;
                                formulaModel.MaterialName = listFormula.MaterialName;
                                formulaModel.ChannelNo_Sort = listFormula.ChannelNo_Sort;
                                formulaModel.Inch = listFormula.Inch;
                                formulaModel.Overproof = listFormula.Overproof;
                                formulaModel.Drop = listFormula.Drop;
                                qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels.Add(formulaModel);
                            }
                            // True means the tail now holds the first command's header fields and
                            // both copied formula lists.
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 更新空的排程队列
        /// </summary>
        bool UpdateEndEmptyQueue()
        {
            try
            {
                // With an empty queue nothing is changed, yet the method still returns true.
                if (qScaleSchedulingModels.Count > 0)
                {
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels = new List<FormulaModel>();
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listOutsideFormulaModels = new List<FormulaModel>();
                    // The tail is reset to an idle state: no work order, batch 0, not weighing,
                    // and fresh lists.
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo = "";
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).Batch = 0;
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).isWeighing = false;

                    if (strChannelNo != null)
                    {
                        foreach (string s in strChannelNo)
                        {
                            FormulaModel formulaModel = new FormulaModel();
                            formulaModel.WorkOrderNo = s;

                            qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels.Add(formulaModel);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
                return false;
            }
        }

        /// <summary>
        ///配料机启动
        /// <returns>0成功；1失败</returns>
        /// </summary>
        public int SystemRun()
        {
            try
            {
                // In manual mode, success is reported without loading formulas or touching the
                // queue.
                if (runningType == RunningType.Manual)
                {
                    return 0;
                }

                // GetFormulaDetail reads strChannelNo as it stands before InitScaleQueue_ChannelNO
                // rebuilds it below in this call.
                bool MicroFormulaR = GetFormulaDetail();//取配方

                if (MicroFormulaR)
                {
                    bool MicroInitDataR = InitScaleQueue_ChannelNO();//初始化配料数据
                    // The result of UpdateEndQueue is not used; only the queue initialisation
                    // decides between 0 and 1.
                    bool MicroUpdateEndQueueR = UpdateEndQueue();
                    if (MicroInitDataR)
                    {
                        //配料启动
                        StartupRun();
                        //秤重错误值空
                        RealTimeValue.RealTimeWeighing.CorrectBarcode = "";
                        RealTimeValue.listWeighingErrorNotifys.Clear();
                        // Dispatcher.Invoke sets MState synchronously on the UI thread, so
                        // SystemRun can be called from another thread.
                        btnStart.Dispatcher.Invoke(new Action(() =>
                        {
                            MState = StateMachine.Ready;
                        }));
                        return 0;
                    }
                    return 1;
                }
                else
                {
                    return 1;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
                return 1;
            }

        }

        /// <summary>
        /// 写入系统是否就绪Log
        /// </summary>
        /// <param name="strValue">写入值</param>
        private void WriteSysteReady(string strValue)
        {
            // Only forwards to PCReady; no logging happens here.
            PCReady(strValue);
        }

        /// <summary>
        /// PC就绪
        /// </summary>
        /// <param name="strValue">写入值</param>
        private void PCReady(string strValue)
        {
            try
            {
                // The flag is reset before the write so that only a completion arriving after this
                // write ends the wait.
                isReady = false;
                // If the Interaction group or the PCReady device is missing, FirstOrDefault yields
                // null and the next dereference throws. The outer catch logs it, and no retry is
                // started.
                Device device = deviceService
                    .listGroups
                    .Where(g => g.Name == "Interaction")
                    .ToList().FirstOrDefault().listDevices.Where(t => t.Title == "PCReady")
                    .FirstOrDefault();
                //写入数据
                FpSystemReady.WriteSeriesData(
                   deviceService.IP,
                   int.Parse(deviceService.Port),
                   deviceService.StationNo,
                   CommandCode.EWD, device.IO_Address, new string[] { strValue });

                Action acWrite = delegate
                {
                    // The loop runs at most 30 times with a 100 ms sleep, so it waits about 3
                    // seconds for FpSystemReady_WriteSeriesDataComplete to set isReady.
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isReady)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                };
                // Wait blocks the calling thread for the whole poll; on the UI thread this freezes
                // the window for up to 3 seconds.
                using (Task taWrite = new Task(acWrite))
                {
                    taWrite.Start();
                    taWrite.Wait();
                }

                // Without a confirmation, PCReady is run again on a worker thread, which rewrites
                // the point and waits again. This repeats every few seconds with no limit until a
                // completion sets isReady.
                if (!isReady)
                {
                    try
                    {
                        //启动背景
                        using (BackgroundWorker b = new BackgroundWorker())
                        {
                            // The recursive call catches its own exceptions, so args.Error below
                            // is only set by failures outside PCReady's try block.
                            b.DoWork += (send, args) =>
                            {
                                PCReady(strValue);
                            };
                            b.RunWorkerCompleted += (send, args) =>
                            {
                                if (args.Error != null)
                                {
                                    Log.GetIns().WriteErrorLog(args.Error, Log.LogType.ERROR);
                                }
                            };
                            b.RunWorkerAsync();
                        }

                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 系统PC就绪
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpSystemReady_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // This is the flag PCReady polls; it is written from the device callback without
                // locking.
                isReady = true;
                arrLog = new ArrayList();
                foreach (string key in pointValue.Keys)
                {
                    // One log line is built per returned point, with its value passed through
                    // Convert16To10 before it is logged.
                    arrLog.Add(StationName + " 系统启动 " + key + " " + Function.GetIns().Convert16To10(pointValue[key]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ALL);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 开启配料机时，配料机配料数据及对应机器序号
        /// </summary>
        private bool InitScaleQueue_ChannelNO()
        { 
            try
            {
                //机台对应机号,配料桶数除以2为机台数组，机台数组做倒序
                ScaleIndex = new int[BarrelNum / 2];
                // The array holds scale indices in reverse. For example, BarrelNum 20 gives 10
                // scales and ScaleIndex {9,8,…,0}; an odd BarrelNum such as 5 gives 2 scales
                // through integer division. A negative BarrelNum makes the array allocation throw,
                // and the method returns false.
                int index = 0;
                for (int i = ScaleIndex.Length - 1; i >= 0; i--)
                {
                    ScaleIndex[index] = i;
                    index++;
                }

                strChannelNo = new string[BarrelNum];
                // Channel names are 1-based and padded to two digits, for example "NO.01" through
                // "NO.20" for 20 barrels; from 100 on they have three digits.
                for (int i = 0; i < strChannelNo.Length; i++)
                {
                    //配料排程信息
                    strChannelNo[i] = "NO." + (i + 1).ToString("00");
                }
                // The queue is rebuilt with one idle entry per scale, so a later UpdateEndQueue
                // fills the last of these. With BarrelNum 0 or 1 the queue stays empty, and
                // UpdateEndQueue returns false.
                qScaleSchedulingModels.Clear();
                // The ScaleModel field is overwritten on every pass and ends up referring to the
                // last entry enqueued.
                for (int i = 0; i < BarrelNum / 2; i++)
                {
                    //给机台设定，控制单元启动时出现的数据，工单，批次，设定值...等等
                    ScaleModel = new ScaleSchedulingNotify();
                    //给机台设定有几个配料桶，设定值多少，号数是多少..等等
                    ScaleModel.listFormulaModels = new List<FormulaModel>();
                    ScaleModel.listOutsideFormulaModels = new List<FormulaModel>();
                    ScaleModel.isWeighing = false;
                    qScaleSchedulingModels.Enqueue(ScaleModel);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 启动循环执行PLC连接状态
        /// </summary>
        private void TestPLCState()
        {
            try
            {
                // The loop never exits and has no cancellation, so once started it checks the PLC
                // for the lifetime of the process.
                Action acTestPLCState = delegate
                {
                    while (true)
                    {
                        try
                        {
                        // The first pass uses whatever sleepTime already holds; every later pass
                        // waits 5 seconds.
                        Thread.Sleep(sleepTime);
                        //初始化
                        isState = false;
                        #region 释放内存
                        // A full garbage collection is forced on every cycle, that is, roughly
                        // every 5 to 10 seconds.
                        GC.Collect();
                        #endregion
                        //判断是否连线
                        FpConnectionStatus.LoopBack(
                            deviceService.IP,
                            int.Parse(deviceService.Port),
                            deviceService.StationNo,
                            CommandCode.ECK, "ABC");


                        // After the loop-back request, up to 50 checks of 100 ms each give the
                        // reply about 5 seconds to set isState.
                        sleepTime = 5 * 1000;
                        for (int i = 0; i * 100 < 5 * 1000; i++)
                        {
                            if (isState)
                            {
                                break;
                            }

                            Thread.Sleep(100);
                        }
                        // A reply sets isState and skips to the next cycle. Without a reply within
                        // the wait, the PLC is treated as disconnected for this cycle.
                        if (isState)
                        {
                            continue;
                        }
                        //PLC不再连线时就改变状态
                        isPLCStateChange(false);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
                            // Any exception in a cycle, such as an unparsable port, counts as a
                            // disconnect and uses the 5 second sleep.
                            sleepTime = 5 * 1000;
                            isPLCStateChange(false);
                        }
                    }
                };
                // The task reference is not kept, so nothing can wait for or stop the loop.
                Task taTestPLCState = new Task(acTestPLCState);
                taTestPLCState.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// PLC测试回路结果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpConnectionStatus_LoopBackComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                if (pointValue.Count > 0)
                {
                    // Only a non-empty reply counts. An empty dictionary leaves isState false, and
                    // the polling loop then reports a disconnect.
                    isState = true;
                    //PLC连线时
                    isPLCStateChange(true);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// PLC连线状态改变
        /// </summary>
        /// <param name="isConnection"></param>
        private void isPLCStateChange(bool isConnection)
        {
            try
            {
                //赋值
                isCurrentConnection = isConnection;
                // isConnection true is passed on every loop-back reply, not only when the
                // connection state changes.
                if (isConnection)
                {
                    //异常状态
                    if (RunningState == StateMachine.Error)
                    {
                        //给前端UI做显示状态
                        btnStart.Dispatcher.Invoke(new Action(() =>
                        {
                            // Reassigning MState to its own value runs its setter again on the UI
                            // thread. RunningState is not changed here, so while it stays Error
                            // every reply repeats this refresh.
                            MState = MState;
                        }));

                        //显示状态
                        switch (runningType)
                        {
                            // AUTO shows button set 1 and Manual shows set 2; any other running
                            // type shows nothing.
                            case RunningType.AUTO:
                                showButton(1);
                                break;
                            case RunningType.Manual:
                                showButton(2);
                                break;
                        }
                    }
                }
                else//断线状态
                {
                    // Only the first disconnect after a non-error state switches to Error and
                    // shows button set 0; repeated disconnects do nothing further.
                    if (RunningState != StateMachine.Error)
                    {
                        //给变数赋值
                        RealTimeValue.runningState = StateMachine.Error;
                        RunningState = StateMachine.Error;
                        //提示操作人员修机
                        showButton(0);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 该指令需要在Token状态里，PLC开机时，必须先处于全停状态，并对外发出申请暂停请求，PC判断全部机台没有生产，才会允许进入暂停状态并对外发出信号
        /// </summary>
        private void PauseON()
        {
            try
            {
                // PauseON follows the same write, poll and retry pattern as PCReady, but uses
                // isPauseON and writes "1" to the PCPaused point.
                isPauseON = false;
                Device device = deviceService
                    .listGroups
                    .Where(g => g.Name == "Interaction")
                    .ToList().FirstOrDefault().listDevices.Where(t => t.Title == "PCPaused")
                    .FirstOrDefault();
                //写入数据
                FpPauseON.WriteSeriesData(
                   deviceService.IP,
                   int.Parse(deviceService.Port),
                   deviceService.StationNo,
                   CommandCode.EWD, device.IO_Address, new string[] { "1" });

                // As in PCReady, this gives about 3 seconds, 30 checks of 100 ms, for
                // FpPauseON_WriteSeriesDataComplete to confirm.
                Action acWrite = delegate
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isPauseON)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                };
                using (Task taWrite = new Task(acWrite))
                {
                    taWrite.Start();
                    taWrite.Wait();
                }

                // An unconfirmed write is retried on a worker thread with no limit, each attempt
                // blocking its own thread for up to 3 seconds.
                if (!isPauseON)
                {
                    //启动背景
                    using (BackgroundWorker b = new BackgroundWorker())
                    {
                        b.DoWork += (send, args) =>
                        {
                            PauseON();
                        };
                        b.RunWorkerCompleted += (send, args) =>
                        {
                            if (args.Error != null)
                            {
                                Log.GetIns().WriteErrorLog(args.Error, Log.LogType.ERROR);
                            }
                        };
                        b.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 系统PC暂停
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpPauseON_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // This sets the flag PauseON polls; the UI state changes to Pause only once this
                // confirmation arrives.
                isPauseON = true;
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    MState = StateMachine.Pause;
                }));
                arrLog = new ArrayList();
                arrLog.Add("PC 暂停 讯号 ON");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CommunicationData);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 取消PC暂停状态
        /// </summary>
        private void PauseOFF()
        {
            try
            {
                // PauseOFF targets the same PCPaused point as PauseON but writes "0", and waits on
                // its own flag isPauseOFF.
                isPauseOFF = false;
                Device device = deviceService
                    .listGroups
                    .Where(g => g.Name == "Interaction")
                    .ToList().FirstOrDefault().listDevices.Where(t => t.Title == "PCPaused")
                    .FirstOrDefault();
                //写入数据
                FpPauseOFF.WriteSeriesData(
                   deviceService.IP,
                   int.Parse(deviceService.Port),
                   deviceService.StationNo,
                   CommandCode.EWD, device.IO_Address, new string[] { "0" });

                Action acWrite = delegate
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isPauseOFF)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                };
                using (Task taWrite = new Task(acWrite))
                {
                    taWrite.Start();
                    taWrite.Wait();
                }

                if (!isPauseOFF)
                {
                    //启动背景
                    using (BackgroundWorker b = new BackgroundWorker())
                    {
                        b.DoWork += (send, args) =>
                        {
                            PauseOFF();
                        };
                        b.RunWorkerCompleted += (send, args) =>
                        {
                            if (args.Error != null)
                            {
                                Log.GetIns().WriteErrorLog(args.Error, Log.LogType.ERROR);
                            }
                        };
                        b.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 系统PC暂停关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpPauseOFF_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // This sets the flag PauseOFF polls.
                isPauseOFF = true;
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    // Clearing the pause puts the UI state into RUNNING, whatever state it held
                    // before the pause.
                    MState = StateMachine.RUNNING;
                }));
                arrLog = new ArrayList();
                arrLog.Add("PC 暂停 讯号 OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.CommunicationData);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// 更新队列
        /// </summary>
        public static void UpdateQueue()
        {
            try
            {
                // The delegate runs on a thread-pool task, so QueueChange's handlers must not touch UI elements
                // directly. The null check is made inside the task, when the task runs, not when
                // UpdateQueue is called.
                Task taUpdate = new Task(delegate
                {
                    if (QueueChange != null)
                    {
                        QueueChange();
                    }
                });

                // The task is not awaited, so exceptions thrown by the handlers are not caught or logged
                // here.
                taUpdate.Start();
            }
            catch (Exception ex)
            {
                // Only an exception while creating or starting the task can reach this catch.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.ERROR);
            }
        }
        #endregion
    }
}
