/*
 * Drives a weighing station's run cycle: it loads work orders into per-channel formulas, fills a
 * queue of scale slots, and exchanges signals with a PLC through FatekProtocolYH objects.
 * SystemRun is the entry point for automatic runs. GetFormulaDetail groups the work-order rows
 * into listWorkCommandModels, InitScaleQueue_ChannelNO rebuilds the channel names and refills
 * qScaleSchedulingModels with idle slots, and UpdateEndQueue copies the first work command into
 * the newest slot. The PLC writes for system ready, pause on and pause off share one pattern:
 * clear a flag, send the write, poll the flag for about three seconds, and retry on a
 * BackgroundWorker if the matching completion handler has not set it. A background loop in
 * TestPLCState pings the PLC and feeds isPLCStateChange, which moves the station into or out of
 * the Error state.
 */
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
using System.Windows.Threading;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using AutoScale.BLL.Forms;
using CustomControl;
using Common;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// SMicroScale.xaml 的互動邏輯
    /// </summary>
    public partial class SMicroScale : UserControl
    {
        #region 系統控制
        /// <summary>
        /// 取得配方
        /// </summary>
        /// <returns></returns>
        private bool GetFormulaDetail()
        {
            try
            {
                // listWorkCommandModels is cleared before conversion starts, so a failure partway
                // through leaves it holding only the commands built so far while the method
                // returns false.
                DataSet ds = b_WorkOrder.GetWorkOrder();
                listWorkCommandModels.Clear();
                if (ds != null && ds.Tables.Count > 0)
                {
                    List<FormulaModel> listTotalFormulaModel = chFormulaModel.ConvertToList(ds.Tables[0]);
                    // Rows that share all eight keys form one work command. Rows that differ in
                    // any key, for example the same WorkOrderNo with a different Batch or Sort,
                    // become separate commands, in the order their first row appears in the table.
                    var query = listTotalFormulaModel.GroupBy(w => new { w.WorkOrderNo, w.ProductNo, w.Batch, w.OrderState, w.IsJump, w.Sort, w.DenseRank, w.CurrentBatch }).ToList();
                    foreach (var q in query)
                    {
                        WorkCommandModel wcm = new WorkCommandModel();
                        wcm.listFormulaModels = new List<FormulaModel>();
                        wcm.listOutsideFormulaModels = new List<FormulaModel>();
                        wcm.WorkOrderNo = q.Key.WorkOrderNo;
                        wcm.Batch = q.Key.Batch;
                        wcm.ProductNo = q.Key.ProductNo;
                        wcm.OrderState = q.Key.OrderState;
                        wcm.IsJump = q.Key.IsJump;
                        wcm.DenseRank = q.Key.DenseRank;
                        wcm.isComplete = true;
                        wcm.CurrentBatch = q.Key.CurrentBatch;
                        wcm.UpdateFormula = false;

                        List<FormulaModel> listFormulaModels = q.ToList<FormulaModel>();
                        // Builds exactly one entry per configured channel, in strChannelNo order,
                        // so listFormulaModels has strChannelNo.Length items even when the order
                        // uses only a few channels. strChannelNo must already be filled: if it is
                        // null, the Length access throws and the catch returns false.
                        for (int i = 0; i < strChannelNo.Length; i++)
                        {
                            FormulaModel canfirm = new FormulaModel();
                            canfirm.ChannelNo = strChannelNo[i];
                            // ChannelNo_Sort is 1-based and comes from the channel's position, not
                            // from the row: with channels NO.01 to NO.03, NO.02 gets 2.
                            canfirm.ChannelNo_Sort = i + 1;
                            // Only the first row whose ChannelNo matches is copied, because of the
                            // break, so later duplicates for the same channel are ignored. A
                            // channel with no matching row keeps only ChannelNo and
                            // ChannelNo_Sort, and every other property stays at its default.
                            foreach (FormulaModel fm in listFormulaModels)
                            {
                                FormulaModel fmdq = fm;
                                if (strChannelNo[i] == fmdq.ChannelNo)
                                {
                                    canfirm.WorkOrderNo = fmdq.WorkOrderNo;
                                    canfirm.Batch = fmdq.Batch;
                                    canfirm.ChannelNo = fmdq.ChannelNo;
                                    canfirm.MaterialNo = fmdq.MaterialNo;
                                    canfirm.MaterialName = fmdq.MaterialName;
                                    canfirm.DenseRank = fmdq.DenseRank;
                                    canfirm.Drop = fmdq.Drop;
                                    canfirm.Flag = fmdq.Flag;
                                    canfirm.Inch = fmdq.Inch;
                                    canfirm.OrderState = fmdq.OrderState;
                                    canfirm.Overproof = fmdq.Overproof;
                                    canfirm.ProductNo = fmdq.ProductNo;
                                    canfirm.SetValue = fmdq.SetValue;
                                    canfirm.Sort = fmdq.Sort;
                                    canfirm.Speed2 = fmdq.Speed2;
                                    canfirm.Speed3 = fmdq.Speed3;
                                    break;
                                }
                            }
                            wcm.listFormulaModels.Add(canfirm);
                        }
                        // Rows with a null or empty channel number go to listOutsideFormulaModels
                        // in table order, and ChannelNo_Sort is not set on these copies. A row
                        // whose channel is non-empty but not in strChannelNo ends up in neither
                        // list.
                        foreach (FormulaModel fm2 in listFormulaModels.Where(cn => cn.ChannelNo == "" || cn.ChannelNo == null))
                        {
                            FormulaModel fmdq = fm2;
                            FormulaModel canfirm = new FormulaModel();
                            canfirm.WorkOrderNo = fmdq.WorkOrderNo;
                            canfirm.Batch = fmdq.Batch;
                            canfirm.ChannelNo = fmdq.ChannelNo;
                            canfirm.MaterialNo = fmdq.MaterialNo;
                            canfirm.MaterialName = fmdq.MaterialName;
                            canfirm.DenseRank = fmdq.DenseRank;
                            canfirm.Drop = fmdq.Drop;
                            canfirm.Flag = fmdq.Flag;
                            canfirm.Inch = fmdq.Inch;
                            canfirm.OrderState = fmdq.OrderState;
                            canfirm.Overproof = fmdq.Overproof;
                            canfirm.ProductNo = fmdq.ProductNo;
                            canfirm.SetValue = fmdq.SetValue;
                            canfirm.Sort = fmdq.Sort;
                            canfirm.Speed2 = fmdq.Speed2;
                            canfirm.Speed3 = fmdq.Speed3;
                            wcm.listOutsideFormulaModels.Add(canfirm);
                        }
                        listWorkCommandModels.Add(wcm);
                    }
                }
                // True means at least one work command was built. A null DataSet, or one with no
                // tables, yields false.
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
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedule);
                return false;
            }
        }
        /// <summary>
        /// 更新配方
        /// </summary>
        /// <param name="strWorkOrderNO"></param>
        /// <returns></returns>
        private bool UpdateFormulaDetail(string strWorkOrderNO)
        {
            try
            {
                // Only the first work command's channel entries are refreshed, and only Drop,
                // Inch, Overproof, Speed2 and Speed3. SetValue and the outside list keep their
                // loaded values.
                DataSet ds = b_WorkOrder.GetWorkOrderUpdateParameter(strWorkOrderNO);
                if (ds != null && ds.Tables.Count > 0)
                {
                    if (listWorkCommandModels.Count > 0)
                    {
                        if (listWorkCommandModels[0].listFormulaModels.Count > 0)
                        {
                            foreach (FormulaModel fm in listWorkCommandModels[0].listFormulaModels)
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // Every row with a matching ChannelNo is applied in turn, so
                                    // when one channel has duplicate rows, the last row wins. Each
                                    // cell goes through decimal.Parse on its string form, so an
                                    // empty or non-numeric cell throws. The catch then returns
                                    // false, but channels updated before that point keep their new
                                    // values.
                                    if (fm.ChannelNo == dr["ChannelNo"].ToString())
                                    {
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
                }
                // The result shows only whether any work command exists, not whether a row matched
                // or whether the DataSet was non-null.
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
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedule);
                return false;
            }
        }

        /// <summary>
        /// 更新OOO工单讯息
        /// </summary>
        /// <returns></returns>
        private bool UpdateEndQueue()
        {
            try
            {
                // The slot written is the queue's last element, which is the most recently
                // enqueued one. Its lists are replaced first, so any earlier contents are dropped
                // even when the method goes on to return false.
                if (qScaleSchedulingModels.Count > 0)
                {
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels = new List<FormulaModel>();
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listOutsideFormulaModels = new List<FormulaModel>();
                    if (listWorkCommandModels.Count > 0)
                    {
                        // The first work command is treated as the current order: it is published
                        // to SRealTimeValue as well as written into the slot.
                        SRealTimeValue.CurrentBatch = listWorkCommandModels[0].CurrentBatch;
                        SRealTimeValue.CurrentWorkOrderNo = listWorkCommandModels[0].WorkOrderNo;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo = listWorkCommandModels[0].WorkOrderNo;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).CurrentBatch = listWorkCommandModels[0].CurrentBatch;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).ProductNo = listWorkCommandModels[0].ProductNo;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).Batch = listWorkCommandModels[0].Batch;
                        // isWeighing marks the slot as holding an order; UpdateEndEmptyQueue sets
                        // it back to false.
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).isWeighing = true;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).isComplete = listWorkCommandModels[0].isComplete;
                        if (listWorkCommandModels[0].listOutsideFormulaModels != null)
                        {
                            // Each formula is copied into a new FormulaModel, so the slot shares
                            // no FormulaModel objects with listWorkCommandModels, and a later
                            // UpdateFormulaDetail does not alter what is already queued. Only the
                            // fields listed are copied; Batch, Sort, Flag and the other properties
                            // stay at their defaults in the copy.
                            foreach (FormulaModel fm1 in listWorkCommandModels[0].listOutsideFormulaModels)
                            {
                                FormulaModel fm2 = fm1;
                                FormulaModel fmCanfirm = new FormulaModel();
                                fmCanfirm.WorkOrderNo = fm2.WorkOrderNo;
                                fmCanfirm.SetValue = fm2.SetValue;
                                fmCanfirm.Speed2 = fm2.Speed2;
                                fmCanfirm.Speed3 = fm2.Speed3;
                                fmCanfirm.ChannelNo = fm2.ChannelNo;
                                fmCanfirm.MaterialNo = fm2.MaterialNo;
                                fmCanfirm.MaterialName = fm2.MaterialName;
                                fmCanfirm.ChannelNo_Sort = fm2.ChannelNo_Sort;
                                fmCanfirm.Inch = fm2.Inch;
                                fmCanfirm.Overproof = fm2.Overproof;
                                fmCanfirm.Drop = fm2.Drop;
                                qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listOutsideFormulaModels.Add(fmCanfirm);
                            }
                        }
                        if (listWorkCommandModels[0].listFormulaModels != null)
                        {
                            foreach (FormulaModel fm1 in listWorkCommandModels[0].listFormulaModels)
                            {
                                FormulaModel fm2 = fm1;
                                FormulaModel fmCanfirm = new FormulaModel();
                                fmCanfirm.WorkOrderNo = fm2.WorkOrderNo;
                                fmCanfirm.SetValue = fm2.SetValue;
                                fmCanfirm.Speed2 = fm2.Speed2;
                                fmCanfirm.Speed3 = fm2.Speed3;
                                fmCanfirm.ChannelNo = fm2.ChannelNo;
                                fmCanfirm.MaterialNo = fm2.MaterialNo;
                                fmCanfirm.MaterialName = fm2.MaterialName;
                                fmCanfirm.ChannelNo_Sort = fm2.ChannelNo_Sort;
                                fmCanfirm.Inch = fm2.Inch;
                                fmCanfirm.Overproof = fm2.Overproof;
                                fmCanfirm.Drop = fm2.Drop;
                                qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels.Add(fmCanfirm);
                            }
                            // Success requires the channel list to exist. The method returns false
                            // when either the queue or the work-command list is empty.
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedule);
                return false;
            }
        }
        /// <summary>
        /// 更新秤量空讯息
        /// </summary>
        /// <returns></returns>
        private bool UpdateEndEmptyQueue()
        {
            try
            {
                // Resets the newest slot to idle: no order, batch 0, not weighing. When the queue
                // is empty nothing happens, and true is still returned.
                if (qScaleSchedulingModels.Count > 0)
                {
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels = new List<FormulaModel>();
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listOutsideFormulaModels = new List<FormulaModel>();
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo = "";
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).Batch = 0;
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).isWeighing = false;
                    if (strChannelNo != null)
                    {
                        // Adds one placeholder per channel. Each placeholder carries the channel
                        // string in its WorkOrderNo and nothing else; three barrels give NO.01,
                        // NO.02 and NO.03.
                        foreach (string s in strChannelNo)
                        {
                            FormulaModel fmCanfirm = new FormulaModel();
                            fmCanfirm.WorkOrderNo = s;
                            qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels.Add(fmCanfirm);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedule);
                return false;
            }
        }
        /// <summary>
        /// 開始執行
        /// </summary>
        /// <returns></returns>
        public int SystemRun()
        {
            try
            {
                // Returns 0 for success and 1 for failure. In Manual mode it returns 0 without
                // loading anything.
                if (runningType == RunningType.Manual)
                {
                    return 0;
                }
                // Order matters here. GetFormulaDetail reads strChannelNo as it stands;
                // InitScaleQueue_ChannelNO then rebuilds strChannelNo and empties the queue;
                // UpdateEndQueue writes into the fresh queue's last slot. If UpdateEndQueue ran
                // before the rebuild, the Clear would discard the slot it had just filled.
                if (GetFormulaDetail())
                {
                    bool isInitScaleQueue_ChannelNO = InitScaleQueue_ChannelNO();
                    bool isUpdateEndQueue = UpdateEndQueue();
                    if (isInitScaleQueue_ChannelNO)
                    {
                        // After StartupRun, the last correct barcode and the error notifications
                        // are cleared. MState is then set to Ready through btnStart's
                        // Dispatcher.Invoke, which blocks until the UI thread has run the
                        // assignment.
                        StartupRun();
                        SRealTimeValue.RealTimeWeighing.CorrectBarcode = "";
                        SRealTimeValue.listWeighingErrorNotifys.Clear();
                        btnStart.Dispatcher.Invoke(new Action(() =>
                        {
                            MState = StateMachine.Ready;
                        }));
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    return 1;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedule);
                return 1;
            }
        }
        #endregion

        #region PLC控制

        /// <summary>
        /// 讀取系統就緒
        /// </summary>
        /// <param name="strValue"></param>
        private void WriteSysteReady(string strValue)
        {
            // This is the entry point that PCReady's retry worker calls, so every retry passes
            // through here and back into PCReady with the same value.
            PCReady(strValue);
        }
        private void PCReady(string strValue)
        {
            try
            {
                // isReady is cleared before the write, so only the completion for this write,
                // raised through FpSystemReady_WriteSeriesDataComplete, can end the wait below.
                isReady = false;
                // Looks up the device titled PCReady in the Interaction group. If either is
                // missing, FirstOrDefault yields null and the dereference throws; a non-numeric
                // Port makes int.Parse throw in the same way. In both cases the outer catch logs
                // the error and nothing is written.
                Device device = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "PCReady").FirstOrDefault();
                ((FatekProtocolYH)FpSystemReady).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WR, device.IO_Address, new string[] { strValue });
                Task task = new Task(() =>
                {
                    // Polls every 100 ms while i*100 < 3000, which is at most 30 checks, about 3
                    // s. task.Wait blocks the calling thread for that whole time unless isReady
                    // turns true first.
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isReady)
                        {
                            break;
                        }
                        Thread.Sleep(100);
                    }
                });
                task.Start();
                task.Wait();
                // On timeout, a BackgroundWorker calls WriteSysteReady with the same value, which
                // repeats this write-and-wait on a worker thread. The current call returns at
                // once, and retries keep going until a completion sets isReady.
                if (!isReady)
                {
                    try
                    {
                        RunWorkerCompletedEventHandler runWorkerCompleted = null;

                        using (BackgroundWorker b = new BackgroundWorker())
                        {
                            b.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                            {
                                WriteSysteReady(strValue);
                            });
                            b.RunWorkerCompleted += runWorkerCompleted = new RunWorkerCompletedEventHandler((object send, RunWorkerCompletedEventArgs args) =>
                            {
                                if (b != null)
                                {
                                    b.Dispose();
                                    GC.Collect();
                                }
                                System.Diagnostics.Debug.WriteLine("Task Run Successful");
                            });
                            b.RunWorkerAsync();
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedule);
                        System.Diagnostics.Debug.WriteLine(ex.ToString());
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedule);
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

        #region 讀取回傳
        /// <summary>
        /// 寫入觸發
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpSystemReady_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // isReady is set before the logging, so the polling loop in PCReady still sees it
                // even if the logging below throws.
                isReady = true;
                arrLog = new ArrayList();
                foreach (string key in pointValue.Keys)
                {
                    // Writes one log line per returned point, with its value passed through
                    // Convert16To10.
                    arrLog.Add(StationName + " 系统启动 " + key + " " + Function.GetIns().Convert16To10(pointValue[key]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLC);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedule);
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

        #endregion

        /// <summary>
        /// 秤量實驗Queue及料桶
        /// </summary>
        /// <returns></returns>
        private bool InitScaleQueue_ChannelNO()
        {
            try
            {
                //固定料斗index
                ScaleIndex = new int[ScaleNum];
                // ScaleIndex holds the scale numbers in reverse. With ScaleNum = 3, a runs 2, 1, 0
                // while b runs 0, 1, 2, giving [2, 1, 0].
                int b = 0;
                for (int a = ScaleIndex.Length - 1; a >= 0; a--)
                {
                    ScaleIndex[b] = a;
                    b++;
                }
                //料桶編號(固定型態)
                strChannelNo = new string[BarrelNum];
                // Channel names are NO. plus a 1-based number padded to two digits, so BarrelNum =
                // 12 gives NO.01 to NO.12. The format only pads, so a number of 100 or more
                // appears with three digits.
                for (int i = 0; i < strChannelNo.Length; i++)
                {
                    strChannelNo[i] = "NO." + (i + 1).ToString("00");
                }
                //料斗秤量Queue新增空料斗
                qScaleSchedulingModels.Clear();
                // Because the queue is cleared first, it ends with exactly ScaleNum idle slots,
                // each with its own empty lists. The shared ScaleModel field is left pointing at
                // the last slot enqueued.
                for (int i = 0; i < ScaleNum; i++)
                {
                    ScaleModel = new ScaleSchedulingNotify();
                    ScaleModel.listFormulaModels = new List<FormulaModel>();
                    ScaleModel.listOutsideFormulaModels = new List<FormulaModel>();
                    ScaleModel.isWeighing = false;
                    qScaleSchedulingModels.Enqueue(ScaleModel);
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedule);
                return false;
            }
        }

        private void TestPLCState()
        {
            try
            {
                // Starts a loop with no exit. Each pass waits sleepTime, sends a LoopBack carrying
                // the text ABC through FpConnectionStatus, and then waits for
                // FpConnectionStatus_LoopBackComplete to set isState.
                Task _taskPLCState = new Task(() =>
                {
                    while (true)
                    {
                        try
                        {
                        // The first pass waits whatever sleepTime held when the loop started. From
                        // then on sleepTime is 5000, so a check happens roughly every 5 to 10 s: 5
                        // s idle plus up to 5 s waiting for the reply.
                        Thread.Sleep(sleepTime);
                        isState = false;
                        GC.Collect();
                        ((FatekProtocolYH)FpConnectionStatus).LoopBack(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.M100_WRITE, "ABC");

                        sleepTime = 5000;
                        // Makes up to 50 checks at 100 ms, about 5 s, before the link is declared
                        // down.
                        for (int i = 0; i * 100 < 5000; i++)
                        {
                            if (isState)
                            {
                                break;
                            }
                            Thread.Sleep(100);
                        }
                        //因為讀取是錯誤的，所以會停在Address錯誤，所以只要先判斷讀到就好，讀到表示連線是正常的
                        if (!isState)
                        {
                            isPLCStateChange(false);
                        }
                        }
                        catch (Exception ex)
                        {
                            // A failure inside one pass, such as a non-numeric Port, is logged and
                            // reported as a lost connection. The loop then goes on to the next
                            // pass.
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedule);
                            sleepTime = 5000;
                            isPLCStateChange(false);
                        }
                    }
                });
                _taskPLCState.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedule);
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }
        private void FpConnectionStatus_LoopBackComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // An empty reply is ignored, so isState stays false; the poll in TestPLCState then
                // times out and reports the link as down.
                if (pointValue.Count > 0)
                {
                    isState = true;
                    isPLCStateChange(true);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedule);
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

        private void isPLCStateChange(bool isConnection)
        {
            try
            {
                // isCurrentConnection always takes the latest result, but the state and buttons
                // change only on a transition into or out of Error.
                isCurrentConnection = isConnection;
                if (isConnection)
                {
                    // Recovery acts only when RunningState is Error. MState is assigned its own
                    // current value on the UI thread, and the buttons are restored by running
                    // type: 1 for AUTO, 2 for Manual, none otherwise. RunningState itself is not
                    // changed in this method.
                    if (RunningState == StateMachine.Error)
                    {
                        btnStart.Dispatcher.Invoke(new Action(() =>
                        {
                            MState = MState;
                        }));
                        switch (runningType)
                        {
                            case RunningType.AUTO:
                                showButton(1);
                                break;
                            case RunningType.Manual:
                                showButton(2);
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    // Only the first failure switches to Error and calls showButton(0). While the
                    // station is already in Error, repeated failures change nothing except
                    // isCurrentConnection.
                    if (RunningState != StateMachine.Error)
                    {
                        SRealTimeValue.runningState = StateMachine.Error;
                        RunningState = StateMachine.Error;
                        showButton(0);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedule);
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }
        #endregion

        #region PC暫停
        private void PauseON()
        {
            try
            {
                // Uses the same write, wait and retry scheme as PCReady, writing 1 to the PCPaused
                // device. Here the retry calls PauseON directly rather than going through a
                // wrapper.
                isPauseON = false;
                Device device = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "PCPaused").FirstOrDefault();
                ((FatekProtocolYH)FpPauseON).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WR, device.IO_Address, new string[] { "1" });
                Task task = new Task(() =>
                {
                    // Makes at most 30 checks at 100 ms, about 3 s, waiting for
                    // FpPauseON_WriteSeriesDataComplete to set isPauseON.
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isPauseON)
                        {
                            break;
                        }
                        Thread.Sleep(100);
                    }
                });
                task.Start();
                task.Wait();
                // If the write is not confirmed, it is reissued on a BackgroundWorker and this
                // call returns. Retries repeat until a confirmation arrives.
                if (!isPauseON)
                {
                    RunWorkerCompletedEventHandler runWorkerCompleted = null;

                    using (BackgroundWorker b = new BackgroundWorker())
                    {
                        b.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                        {
                            PauseON();
                        });
                        b.RunWorkerCompleted += runWorkerCompleted = new RunWorkerCompletedEventHandler((object send, RunWorkerCompletedEventArgs args) =>
                        {
                            if (b != null)
                            {
                                b.Dispose();
                                GC.Collect();
                            }
                            System.Diagnostics.Debug.WriteLine("Task Run Successful");
                        });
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
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedule);
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// 寫入觸發
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpPauseON_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The pause state is applied only when the write-complete event fires, not when
                // PauseON sends the write. MState becomes Pause through a blocking
                // Dispatcher.Invoke before the operation is logged.
                isPauseON = true;
                this.btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    MState = StateMachine.Pause;
                }));
                arrLog = new ArrayList();
                arrLog.Add("PC 暂停 讯号 ON");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Operation);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedule);
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

        #endregion

        #region PC繼續

        private void PauseOFF()
        {
            try
            {
                // Mirrors PauseON: it writes 0 to the same PCPaused device and waits on
                // isPauseOFF, a flag separate from isPauseON.
                isPauseOFF = false;
                Device device = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "PCPaused").FirstOrDefault();
                ((FatekProtocolYH)FpPauseOFF).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WR, device.IO_Address, new string[] { "0" });
                Task task = new Task(() =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isPauseOFF)
                        {
                            break;
                        }
                        Thread.Sleep(100);
                    }
                });
                task.Start();
                task.Wait();
                // If the write is not confirmed within about 3 s, PauseOFF is reissued on a
                // BackgroundWorker, and the retries continue until
                // FpPauseOFF_WriteSeriesDataComplete sets isPauseOFF.
                if (!isPauseOFF)
                {
                    RunWorkerCompletedEventHandler runWorkerCompleted = null;

                    using (BackgroundWorker b = new BackgroundWorker())
                    {
                        b.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                        {
                            PauseOFF();
                        });
                        b.RunWorkerCompleted += runWorkerCompleted = new RunWorkerCompletedEventHandler((object send, RunWorkerCompletedEventArgs args) =>
                        {
                            if (b != null)
                            {
                                b.Dispose();
                                GC.Collect();
                            }
                            System.Diagnostics.Debug.WriteLine("Task Run Successful");
                        });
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
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedule);
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// 寫入觸發
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpPauseOFF_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Completion of the pause-off write returns MState to RUNNING on the UI thread and
                // records the operation in the operation log.
                isPauseOFF = true;
                this.btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    MState = StateMachine.RUNNING;
                }));
                arrLog = new ArrayList();
                arrLog.Add("PC 暂停 讯号 OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Operation);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedule);
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Static, so it can be called without an SMicroScale instance. The try covers only
        /// creating and starting the task; an exception thrown by QueueChange happens inside the
        /// task and is not caught by this catch.
        /// </summary>
        public static void UpdateQueue()
        {
            try
            {
                // QueueChange runs on a pool task, so the caller never waits for it. It is read when
                // the task runs, not when UpdateQueue is called.
                Task tk = new Task(() =>
                {
                    if (QueueChange != null)
                    {
                        QueueChange();
                    }
                });
                tk.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Schedule);
            }
        }
    }
}
