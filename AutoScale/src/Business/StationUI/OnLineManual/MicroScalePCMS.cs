/*
 * Runs a PLC-linked weighing station from a WPF user control. SystemRun builds one empty scale
 * scheduling model per pair of barrels, fills the last model from the first pending work command,
 * and then signals the PLC that the PC is ready. Every PLC handshake (ready, pause on, pause off)
 * clears a flag, writes a point, waits up to about 3 s for the matching completion handler to set
 * the flag, and writes again on a background worker if no reply came. Long-running tasks send a
 * loopback every 5 s to detect lost communication, and read the alarm block every second into
 * BlockInfoAssist.RealTimeAlarm. UI state (MState) is always changed through btnStart's
 * dispatcher, because these handlers and tasks can run off the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;

using System.Data.OleDb;
using Common;
using Melvirix;
using PCManualScale;
using Melvirix.MicroScale;
using ModbusInterface;
using DeviceService;
using ElmeRen;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// 微量上料系统支持进站成品料的称量
    /// </summary>
    public partial class MicroScalePCMS : UserControl
    {
        /// <summary>
        /// 队列变化的事件
        /// </summary>
        public static event QueueChangeEventArgs QueueChange
        {
            // The events are static and wrap static delegate fields, so a subscription made
            // through any instance is shared by all instances and stays until it is removed
            // explicitly.
            add { queueChangeHandler += value; }
            remove { queueChangeHandler -= value; }
        }
        /// <summary>
        /// 完成的事件
        /// </summary>
        public static event BatchCompleteEventArgs BatchComplete
        {
            add { batchCompleteHandler += value; }
            remove { batchCompleteHandler -= value; }
        }
        /// <summary>
        /// 更新队列
        /// </summary>
        public static void UpdateQueue()
        {
            try
            {
                // The handlers run on a new Task rather than on the caller's thread, so the caller
                // never waits for them; any handler that touches WPF controls must marshal to the
                // dispatcher itself.
                Task tsk = new Task(() =>
                {
                    // With no subscribers the task does nothing; an exception thrown by a handler
                    // is raised inside the task, not in the catch below.
                    if (queueChangeHandler != null)
                    {
                        queueChangeHandler();
                    }
                });
                tsk.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 更新下料队列
        /// 这个方法，是端头上料重新计算的逻辑
        /// </summary>
        private bool UpdateEndQueue()
        {
            try
            {
                // An empty queue returns false, so SystemRun skips AddMSScaleSchedulingModelsIn;
                // the queue must first be built by InitScaleQueue_ChannelNO.
                if (qScaleSchedulingModels.Count <= 0)
                {
                    return false;
                }
                // Only the tail element is rewritten. Both lists are replaced before the work
                // command is checked, so even a false return leaves the tail with empty formula
                // lists.
                qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels = new List<FormulaModel>();//对传进来的进行实例化
                qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listOutsideFormulaModels = new List<FormulaModel>();//对传进来的进行实例化


                // Only the first pending work command is used; its order number and batch also
                // become the station-wide RealTimeValueMS values.
                if (listWorkCommandModels.Count > 0)
                {
                    //将端头的工单号，批号，工单级物料重新赋值
                    RealTimeValueMS.CurrentWorkOrderNo = listWorkCommandModels[0].WorkOrderNo;
                    RealTimeValueMS.CurrentBatch = listWorkCommandModels[0].CurrentBatch;
                    //将端头的工单号，批号，工单级物料重新赋值给端尾称量执行类
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo = listWorkCommandModels[0].WorkOrderNo;
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).CurrentBatch = listWorkCommandModels[0].CurrentBatch;

                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).ProductNo = listWorkCommandModels[0].ProductNo;

                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).FormulaName = listWorkCommandModels[0].FormulaName;
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).Batch = listWorkCommandModels[0].Batch;

                    //添加端尾称量执行类WeighingLogic的称重状态
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).isWeighing = true;
                    //添加终了称量执行类的完成状态
                    qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).isComplete = listWorkCommandModels[0].isComplete;
                    //加载配方的具体设定值
                    if (listWorkCommandModels[0].listOutsideFormulaModels != null)
                    {
                        // Each outside formula is copied field by field into a new FormulaModel,
                        // so later edits to the tail's list do not change the work command's list.
                        foreach (FormulaModel formulaModel in listWorkCommandModels[0].listOutsideFormulaModels)
                        {
                            var f = formulaModel;
                            //新建一个配方类
                            FormulaModel formulaModel1 = new FormulaModel();
                            formulaModel1.WorkOrderNo = f.WorkOrderNo;
                            formulaModel1.SetValue = f.SetValue;
                            formulaModel1.Speed2 = f.Speed2;
                            formulaModel1.Speed3 = f.Speed3;
                            formulaModel1.ChannelNo = f.ChannelNo;
                            formulaModel1.MaterialNo = f.MaterialNo;
                            formulaModel1.MaterialName = f.MaterialName;
                            formulaModel1.ChannelNo_Sort = f.ChannelNo_Sort;
                            formulaModel1.Inch = f.Inch;

                            //赋值超差值、上下限值和落差值给formulaModel1
                            formulaModel1.Overproof = f.Overproof;
                            // The limits are symmetric around SetValue, with Overproof as the
                            // upper limit. Example: SetValue 100 and Overproof 102 give
                            // OverproofUp 102 and OverproofDown 100 - (102 - 100) = 98.
                            formulaModel1.OverproofUp = formulaModel1.Overproof;//上限值
                            formulaModel1.OverproofDown = formulaModel1.SetValue - (formulaModel1.Overproof - formulaModel1.SetValue);//下限值
                            formulaModel1.Drop = f.Drop;
                            //将配方中的值填入对应的barrelmodel
                            qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listOutsideFormulaModels.Add(formulaModel1);
                        }
                    }

                    //加载配方的具体设定值
                    if (listWorkCommandModels[0].listFormulaModels != null)
                    {
                        // Inner formulas get only Overproof and Drop; OverproofUp and
                        // OverproofDown are not set on this list.
                        foreach (FormulaModel formulaModel in listWorkCommandModels[0].listFormulaModels)
                        {
                            var f = formulaModel;
                            //新建一个配方类
                            FormulaModel formulaModel1 = new FormulaModel();
                            formulaModel1.WorkOrderNo = f.WorkOrderNo;
                            formulaModel1.SetValue = f.SetValue;
                            formulaModel1.Speed2 = f.Speed2;
                            formulaModel1.Speed3 = f.Speed3;
                            formulaModel1.ChannelNo = f.ChannelNo;
                            formulaModel1.MaterialNo = f.MaterialNo;
                            formulaModel1.MaterialName = f.MaterialName;
                            formulaModel1.ChannelNo_Sort = f.ChannelNo_Sort;
                            formulaModel1.Inch = f.Inch;

                            //赋值超差值和落差值给formulaModel1
                            formulaModel1.Overproof = f.Overproof;
                            formulaModel1.Drop = f.Drop;
                            //将配方中的值填入对应的barrelmodel
                            qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels.Add(formulaModel1);
                        }
                        // The result depends only on whether the inner formula list exists. The
                        // outside list may be empty or null and still give true.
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
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
                return false;
            }
        }
        /// <summary>
        /// 在投料运转结束时更新下料队列信息，并清空最后一个工单的配方
        /// </summary>
        private bool UpdateEndEmptyQueue()
        {
            bool result = false;
            try
            {
                // Unlike UpdateEndQueue, an empty queue counts as success here, because there is
                // nothing to clear.
                if (qScaleSchedulingModels.Count <= 0)
                {
                    return true;
                }
                // Only the formula lists, WorkOrderNo, Batch and isWeighing are reset; ProductNo,
                // FormulaName, CurrentBatch and isComplete keep their previous values.
                qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels = new List<FormulaModel>();
                qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listOutsideFormulaModels = new List<FormulaModel>();
                qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).WorkOrderNo = "";
                qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).Batch = 0;
                qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).isWeighing = false;
                // strChannelNo is null until InitScaleQueue_ChannelNO has run once; in that case
                // the tail is left with empty lists.
                if (strChannelNo != null)
                {
                    // One placeholder formula is added per hopper, carrying the channel label (for
                    // example "NO.01") in WorkOrderNo instead of a real order number.
                    foreach (string channel in strChannelNo)
                    {
                        FormulaModel formulaModel = new FormulaModel();
                        formulaModel.WorkOrderNo = channel;
                        qScaleSchedulingModels.ElementAt(qScaleSchedulingModels.Count - 1).listFormulaModels.Add(formulaModel);
                    }
                }
                result = true;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
            return result;
        }


        #region 系统函数
        /// <summary>
        /// 运转
        /// </summary>
        public int SystemRun()
        {
            try
            {
                // In manual mode nothing is queued or written to the PLC, and 0 is still returned,
                // the same value as a successful automatic start.
                if (MicroScalePCMS.runningType == RunningType.Manual)
                {
                    return 0;
                }

                //自动称量物料的一些处理
                bool BarrelNo = GetFormulaDetail(); //将配方详细信息赋值给每次进入的工单

                // Return codes: 0 means manual mode or a successful start, and 1 means
                // GetFormulaDetail failed, queue setup failed, or an exception occurred.
                if (BarrelNo)
                {
                    // This must come before UpdateEndQueue, because it clears the queue and
                    // creates the empty tail model that UpdateEndQueue fills.
                    bool isAddScale = InitScaleQueue_ChannelNO();//根据当前系统中的秤对缓存的发送队列进行添加操作

                    //当按照已有机台数量对计算队列进行添加后，端尾队列中最后一个空工单进入更新操作
                    bool result = UpdateEndQueue();
                    //成功更新的时候就向称量队列中添加
                    if (result)
                    {
                        AddMSScaleSchedulingModelsIn();
                    }
                    // Start-up depends only on queue setup. If UpdateEndQueue returned false, the
                    // scale models are not added, but the PLC is still signalled and 0 is
                    // returned.
                    if (isAddScale)
                    {
                        //投料进行的信号处理
                        StartupRun();
                        // The last correct barcode and the error notifications are cleared before
                        // MState becomes Ready, so earlier results do not carry into the new run.
                        RealTimeValueMS.RealTimeWeighing.CorrectBarcode = "";
                        RealTimeValueMS.listWeighingErrorNotifys.Clear();
                        //更新PC的状态
                        btnStart.Dispatcher.Invoke(new Action(() =>
                        {
                            // MState is set through btnStart's dispatcher so the state change is
                            // applied on the UI thread.
                            MState = StateMachine.Ready;
                        }));
                        return 0;
                    }
                    // Reached when InitScaleQueue_ChannelNO caught an exception and returned
                    // false.
                    return 1;
                }
                else
                {
                    return 1;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
                return 1;
            }
        }
        #endregion
        /// <summary>
        /// 向PLC写PC准备完成讯号
        /// </summary>
        /// <param name="strValue">1 或 0</param>
        private void WriteSysteReady(string strValue)
        {
            // Only forwards the call to PCReady; the caller passes "1" or "0" as the value written
            // to the PCReady point.
            PCReady(strValue);
        }
        /// <summary>
        /// 向PLC写PC准备完成讯号
        /// </summary>
        /// <param name="strValue">1 或 0</param>
        private void PCReady(string strValue)
        {
            try
            {
                // The flag is cleared before the write so that an acknowledgement left over from
                // an earlier write cannot end this wait early;
                // FpSystemReady_WriteSeriesDataComplete sets it back to true.
                isReady = false;//等待PLC回复标志位在写信号时开始时归零
                // The address comes from the "PCReady" device in the "Interaction" group. If
                // either one is missing, the resulting exception is caught by the outer catch,
                // logged, and nothing is written.
                Device ReadyDevice = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "PCReady").FirstOrDefault();//获取设备信息
                //向PLC写信号
                FpSystemReady.WriteSeriesData(deviceService.IP, Int32.Parse(deviceService.Port), deviceService.StationNo, CommandCode.CmdC2, ReadyDevice.IO_Address, new string[] { strValue });
                // The poll checks isReady every 100 ms while i * 100 < 3000, that is at most 30
                // checks, about 3 s, before it gives up.
                using (Task task = new Task(() =>
                {
                    int i = 0;//计时器
                    while (i * 100 < 3 * 1000) //决定等待时间的超时时间
                    {
                        if (isReady)//如果收到了PLC的回复就直接跳出执行
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(100);//每100毫秒
                        i++;
                    }
                }))
                {
                    task.Start();
                    // Wait blocks the calling thread for up to about 3 s, so PCReady is
                    // synchronous for its caller.
                    task.Wait();
                }
                //判断是否收到回复
                if (!isReady)//没有收到回复，由后台线程重新写一次
                {
                    // Without a reply, PCReady calls itself on a background worker and returns at
                    // once. Each retry writes and waits again, so the write repeats about every 3
                    // s until the PLC acknowledges.
                    try
                    {
                        using (System.ComponentModel.BackgroundWorker bgworker = new System.ComponentModel.BackgroundWorker())
                        {
                            bgworker.DoWork += (s3, e3) =>
                            {
                                while (true)
                                {
                                    // The surrounding while loop runs exactly once because of the
                                    // break that follows.
                                    PCReady(strValue);
                                    break;
                                }
                            };
                            bgworker.RunWorkerCompleted += (s3, e3) =>
                            { };
                            bgworker.RunWorkerAsync();//执行该线程
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex);
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// PLC已接收到PC系统准备完成讯号回复事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpSystemReady_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Releases the wait in PCReady, or in a retry started on its background worker.
                isReady = true;
                arrLog = new System.Collections.ArrayList();
                // One readme log line is written per returned point, with the value converted by
                // Function.Convert16To10.
                foreach (string key in pointValue.Keys)
                {
                    arrLog.Add(StationName + " 系统启动 " + key + " " + Function.GetIns().Convert16To10(pointValue[key]));
                }
                Log.GetIns().WriteReadmeLog(arrLog);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 初始化称量队列
        /// </summary>
        private bool InitScaleQueue_ChannelNO()
        {
            try
            {
                //各秤的索引号倒序存放
                ScaleIndex = new int[BarrelNum / 2];
                // The scale indices are stored in reverse order. Example: BarrelNum 8 gives
                // BarrelNum / 2 = 4 scales and ScaleIndex [3, 2, 1, 0]. Integer division means an
                // odd count such as 7 gives 3 scales.
                int index = 0;
                for (int i = ScaleIndex.Length - 1; i >= 0; i--)
                {
                    ScaleIndex[index] = i;
                    index++;
                }
                //初始化各料斗的通道号
                strChannelNo = new string[BarrelNum];
                // One channel label per hopper, numbered from one with two digits: BarrelNum 8
                // gives "NO.01" to "NO.08".
                for (int i = 0; i < strChannelNo.Length; i++)
                {
                    strChannelNo[i] = "NO." + (i + 1).ToString("00");
                }
                // The queue is emptied first, so each SystemRun starts from exactly BarrelNum / 2
                // fresh models and none are carried over.
                qScaleSchedulingModels.Clear();
                //初始化称量队列
                for (int i = 0; i < BarrelNum / 2; i++)
                {
                    // Every model starts with empty lists and isWeighing false; UpdateEndQueue
                    // later fills only the last one.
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
                Log.GetIns().WriteErrorLog(ex);
                return false;
            }
        }
        #region PCCommunications  
        /// <summary>
        /// 判断PLC讯号异常并做状态切换
        /// </summary>
        /// <param name="isConnection">true:重新连接 false:通讯中断</param>
        private void isPLCStateChange(bool isConnection)
        {
            try
            {
                // The latest link state is kept in isCurrentConnection whether or not the running
                // state changes.
                isCurrentConnection = isConnection;
                if (isConnection)//网络重连
                {
                    // A reconnect acts only when the station is in Error; a successful loopback in
                    // any other state changes nothing else.
                    if (RunningState == StateMachine.Error)
                    {
                        btnStart.Dispatcher.Invoke(new Action(() =>
                        {
                            // MState is assigned to itself on the UI thread, so its setter runs
                            // again with the current value.
                            MState = MState;
                        }));
                        // The button layout follows the running mode: 1 for AUTO and 2 for Manual.
                        // Any other mode leaves the buttons unchanged.
                        switch (runningType)
                        {
                            case RunningType.AUTO:
                                showButton(1);
                                break;
                            case RunningType.Manual:
                                showButton(2);
                                break;
                        }
                    }
                }
                else//通讯中断
                {
                    // The guard makes a disconnect act only once. Repeated failed loopbacks while
                    // already in Error do not set the state or call showButton(0) again.
                    if (RunningState != StateMachine.Error)
                    {
                        RealTimeValueMS.runningState = StateMachine.Error;
                        RunningState = StateMachine.Error;
                        showButton(0);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 循环检测PLC是否正常运转
        /// </summary>
        private void TestPLCState()
        {
            try
            {
                // The loop never ends, so the task keeps polling for as long as the process runs.
                // Each cycle waits sleepTime, sends a loopback, then waits up to 5 s for the
                // reply.
                Task task = new Task(() =>
                {
                    while (true)
                    {
                        try
                        {
                        // The first cycle uses whatever value sleepTime already holds; after that
                        // it is always 5000 ms.
                        System.Threading.Thread.Sleep(sleepTime);
                        // Cleared before the loopback is sent so that only a reply to this request
                        // can set it; FpConnectionStatus_LoopBackComplete sets it to true.
                        isState = false;//等待PLC回复标志位
                        System.GC.Collect();
                        FpConnectionStatus.LoopBack(deviceService.IP, Int32.Parse(deviceService.Port), deviceService.StationNo, CommandCode.Cmd42, "ABC");
                        // With the 5 s sleep plus a reply wait of up to 5 s, one check takes
                        // between about 5 s and 10 s.
                        sleepTime = 5000;//每5秒发一次回路测试指令
                        int i = 0;//计时器
                        // isState is checked every 100 ms for at most 50 checks, about 5 s.
                        while (i * 100 < 5 * 1000)//决定等待时间的最大时间
                        {
                            if (isState)//如果收到了PLC的回复就直接跳出执行
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(100);//每100毫秒
                            i++;
                        }
                        // A missing reply is treated as lost communication and puts the station
                        // into Error through isPLCStateChange(false).
                        if (!isState)//没有收到回复
                        {
                            isPLCStateChange(false);
                        }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                            // A failure to send counts as a disconnect too, and the next attempt
                            // still waits 5 s.
                            sleepTime = 5000;
                            isPLCStateChange(false);
                        }
                    }
                });
                task.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 请求系统状态回复事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpConnectionStatus_LoopBackComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Only a non-empty reply counts as proof of a connection; an empty dictionary
                // changes nothing, and the poll then times out.
                if (pointValue.Count > 0)
                {
                    isState = true;
                    isPLCStateChange(true);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion
        #region PauseButton
        /// <summary>
        /// 向PLC写PC暂停讯号 ON
        /// </summary>
        private void PauseON()
        {
            try
            {
                // The same handshake as PCReady, but it writes "1" to the "PCPaused" point in the
                // "Interaction" group and waits on isPauseON, which
                // FpPauseON_WriteSeriesDataComplete sets.
                isPauseON = false;//等待PLC回复标志位在写信号时开始时归零
                Device ReadyDevice = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "PCPaused").FirstOrDefault();//设备地址
                //向PLC写信号
                FpPauseON.WriteSeriesData(deviceService.IP, Int32.Parse(deviceService.Port), deviceService.StationNo, CommandCode.CmdC2, ReadyDevice.IO_Address, new string[] { "1" });
                // Blocks the caller for up to about 3 s (30 checks at 100 ms) until the
                // acknowledgement arrives.
                using (Task task = new Task(() =>
                {
                    int i = 0;//计时器
                    while (i * 100 < 3 * 1000)//等待3s回复
                    {
                        if (isPauseON)//如果收到了PLC的回复就直接跳出执行
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(100);//每100毫秒
                        i++;
                    }
                }))
                {
                    task.Start();
                    task.Wait();
                }
                //判断是否收到回复
                if (!isPauseON)//没有收到回复，由后台线程重新写一次
                {
                    // Without a reply, PauseON is started again on a background worker, so the
                    // write is repeated about every 3 s until the PLC acknowledges.
                    using (System.ComponentModel.BackgroundWorker bgworker = new System.ComponentModel.BackgroundWorker())
                    {
                        bgworker.DoWork += (s3, e3) =>
                        {
                            PauseON();
                        };
                        bgworker.RunWorkerCompleted += (s3, e3) =>
                        { };
                        bgworker.RunWorkerAsync();//执行该线程
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// PLC已接收到PC 暂停 讯号 ON回复事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpPauseON_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Setting the flag ends the wait in PauseON or in its retry.
                isPauseON = true;
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    // The UI switches to Pause only after the PLC has acknowledged the write, not
                    // when the button is pressed.
                    MState = StateMachine.Pause;
                }));
                arrLog = new System.Collections.ArrayList();
                arrLog.Add("PC 暂停 讯号 ON");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeC);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 向PLC写PC暂停 讯号 OFF
        /// </summary>
        private void PauseOFF()
        {
            try
            {
                // Mirrors PauseON on the same "PCPaused" point, but writes "0" and waits on
                // isPauseOFF.
                isPauseOFF = false;//等待PLC回复标志位在写信号时开始时归零
                Device ReadyDevice = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "PCPaused").FirstOrDefault();//设备地址
                //向PLC写信号
                FpPauseOFF.WriteSeriesData(deviceService.IP, Int32.Parse(deviceService.Port), deviceService.StationNo, CommandCode.CmdC2, ReadyDevice.IO_Address, new string[] { "0" });
                // isPauseOFF is checked every 100 ms for at most about 3 s.
                using (Task task = new Task(() =>
                {
                    int i = 0;//计时器
                    while (i * 100 < 3 * 1000)
                    {
                        if (isPauseOFF)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(100);
                        i++;
                    }
                }))
                {
                    task.Start();
                    task.Wait();
                }
                //判断是否收到回复
                if (!isPauseOFF)//循环调用自己，直到收到PLC回复
                {
                    // The background retry returns at once, so the caller does not wait for later
                    // attempts.
                    using (System.ComponentModel.BackgroundWorker bgworker = new System.ComponentModel.BackgroundWorker())
                    {
                        bgworker.DoWork += (s3, e3) =>
                        {
                            PauseOFF();
                        };
                        bgworker.RunWorkerCompleted += (s3, e3) =>
                        { };
                        bgworker.RunWorkerAsync();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// PLC已接收到PC 暂停 讯号 OFF
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpPauseOFF_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Setting the flag ends the wait in PauseOFF or in its retry.
                isPauseOFF = true;
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    // After pause OFF is acknowledged the UI returns to RUNNING, whatever state it
                    // was in before the pause.
                    MState = StateMachine.RUNNING;
                }));
                arrLog = new System.Collections.ArrayList();
                arrLog.Add("PC 暂停 讯号 OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ReadmeC);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion

        #region RealTime Alarm Message
        private void GetRealTimeAlarm()
        {
            try
            {
                // The "TotalAlarm" device in the "PLCAlarm" group supplies the address and length
                // of the block read on every poll; the lookup is done once, before the task
                // starts.
                var RealTimeAlarm = deviceService.listGroups.Where(g => g.Name == "PLCAlarm").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "TotalAlarm").FirstOrDefault();//获取设备实时报警信息
                Task tsk = new Task(() =>
                {
                    // Polling stops when deviceService.IsWorking becomes false or
                    // MainWindow.IsExitRealTimeAlarm holds any non-empty string; both are checked
                    // once per cycle.
                    while (deviceService.IsWorking)
                    {
                        if (!string.IsNullOrEmpty(MainWindow.IsExitRealTimeAlarm))
                        {
                            break;
                        }
                        // The sleep comes before the read, so the first alarm read happens about 1
                        // s after start, and then roughly once per second.
                        System.Threading.Thread.Sleep(1000);//每秒发送读取实时报警数据
                        // The block is read on the polling thread; its PixColour entries are
                        // matched by PlcCode against the keys already present in
                        // BlockInfoAssist.RealTimeAlarm.
                        List<PixColour> listPixColour = MicroScalePCMS.FpRealTimeAlarm.ReadSeriesData(deviceService.IP, Int32.Parse(deviceService.Port), deviceService.StationNo, RealTimeAlarm.IO_Address, RealTimeAlarm.Length);
                        foreach (string AlarmName in BlockInfoAssist.RealTimeAlarm.Keys)
                        {
                            // A point whose SettedColour contains FF0000 (red) is marked Unsafe;
                            // any other colour is marked Safe. A key with no matching PlcCode in
                            // the read result keeps its previous value.
                            string colour = listPixColour.Where(p => p.PlcCode == AlarmName).Select(q => q.SettedColour).ToList().FirstOrDefault();
                            if (colour == null)
                            {
                                continue;
                            }
                            bool result = colour.Contains("FF0000");
                            if (result)//当前报警点是红色
                            {
                                BlockInfoAssist.RealTimeAlarm[AlarmName] = "Unsafe";
                            }
                            else
                            {
                                BlockInfoAssist.RealTimeAlarm[AlarmName] = "Safe";
                            }
                        }
                    }
                });
                tsk.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion
    }
}
