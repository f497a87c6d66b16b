/*
 * Drives this station's PLC-side alarm and fool-proofing outputs, the layout of the button panel,
 * the saving of weighing records and the start/manual buttons. Each PLC write goes through a
 * FatekProtocolYH object with the station's IP, port and station number. The matching
 * *_WriteSeriesDataComplete handler sets a shared flag (isPCAlarmON, isPCAlarmOFF or
 * isFoolProofing), and the caller polls that flag for a few seconds. If the flag is still unset,
 * the write method starts itself again on a BackgroundWorker. Database writes and packing-state
 * updates run on BackgroundWorkers so the UI thread is not held. The start button moves through
 * the RunningState machine, and from IDLE it runs WorkOrderStartCheck and then SystemRun on a
 * Task.
 */
using DataBackupRestore;
using DeviceService;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Data;
using System.Threading;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using DeviceService;
using System.ComponentModel;
using System.Threading.Tasks;
using AutoScale.Business.PropertyUI;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.StationUI.OnLineManual;
using AutoScale.BarcodePrint;
using System.Data.SqlClient;
using System.Windows;
using Common;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// MicroScalePCMS.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScalePCMS : UserControl
    {

        #region 报警、防呆 
        /// <summary>
        /// 声光报警
        /// </summary>
        public void PCAlarmON()
        {
            // Switches the PCAlarm output on and waits for the write to be confirmed. It clears
            // isPCAlarmON first, so only a confirmation for this write can end the wait.
            try
            {
                //获取PCAlarm
                isPCAlarmON = false;

                // If there is no "Interaction" group, FirstOrDefault returns null and the property
                // access throws. The catch below logs that and nothing is written.
                Device dev = deviceService.listGroups.Where(g => g.Name == "Interaction")
                   .ToList().FirstOrDefault().listDevices.Where(t => t.Title == "PCAlarm").FirstOrDefault();

                if (dev != null)
                {
                    // Builds one "1" per point, starting at IO_Address. For example, a device
                    // Length of 3 gives {"1","1","1"}, which sets three consecutive Y points.
                    string[] str = new string[dev.Length];
                    for (int i = 0; i < str.Length; i++)
                    {
                        str[i] = "1";
                    }
                    ((FatekProtocolYH)this.FpPCAlarmON).WriteSeriesData(this.deviceService.IP, int.Parse(this.deviceService.Port), this.deviceService.StationNo,
                        CommandCode.WriteSeriesY, dev.IO_Address, str);
                }
                else
                {
                    // With no PCAlarm device there is nothing to confirm. Marking the flag set
                    // ends the wait at once and skips the retry.
                    isPCAlarmON = true;
                }

                //防止协议阻塞，5秒超时
                Task task = new Task(() =>
                {
                    int i = 0;
                    // The loop runs 50 polls of 100 ms, about 5 s. It ends early once
                    // FpPCAlarmON_WriteSeriesDataComplete sets isPCAlarmON.
                    while (i * 100 < 5000)
                    {
                        if (isPCAlarmON)
                        {
                            return;
                        }
                        System.Threading.Thread.Sleep(100);
                        i++;
                    }
                });
                task.Start();
                // Wait blocks the calling thread for up to about 5 s, including the UI thread if
                // that is where this is called.
                task.Wait();
                task.Dispose();

                // When the flag is still unset, PCAlarmON runs again on a worker thread with the
                // same 5 s wait. This repeats until a confirmation arrives or an exception is
                // thrown.
                if (!isPCAlarmON)
                {
                    using (BackgroundWorker bgWorkerClear = new BackgroundWorker())
                    {
                        bgWorkerClear.DoWork += (send, args) =>
                        {
                            PCAlarmON();
                        };
                        bgWorkerClear.RunWorkerCompleted += (send, args) =>
                        {

                        };
                        bgWorkerClear.RunWorkerAsync();
                    }
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.System);
            }
        }

        /// <summary>
        /// 声光报警ON 完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue">写入之后返回的值</param>
        private void FpPCAlarmON_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Records the alarm as on in the shared real-time state. Setting isPCAlarmON ends the
            // polling wait in PCAlarmON.
            RealTimeValueMS.MachineAlarm.PCAlarm = true;
            isPCAlarmON = true;
            // arrLog is a shared field, so it is replaced with a fresh list before each log entry.
            this.arrLog = new ArrayList();

            this.arrLog.Add(string.Format("PCAlarm ON"));
            Log.GetIns().WriteReadmeLog(this.arrLog, Log.LogType.Operation);
        }

        /// <summary>
        /// 计数声光报警
        /// </summary>
        public void PCAlarmOFF()
        {
            // Mirror of PCAlarmON: it writes "0" to every PCAlarm point, waits up to about 5 s on
            // isPCAlarmOFF, and retries on a worker thread if no confirmation arrives.
            try
            {
                //获取PCAlarm
                isPCAlarmOFF = false;
                Device dev = deviceService.listGroups.Where(g => g.Name == "Interaction")
                    .ToList().FirstOrDefault().listDevices.Where(t => t.Title == "PCAlarm").FirstOrDefault();
                if (dev != null)
                {
                    string[] str = new string[dev.Length];
                    for (int i = 0; i < str.Length; i++)
                    {
                        // Every point is cleared. For example, Length 2 gives {"0","0"} from
                        // IO_Address onward.
                        str[i] = "0";
                    }
                    ((FatekProtocolYH)this.FpPCAlarmOFF).WriteSeriesData(this.deviceService.IP, int.Parse(this.deviceService.Port), this.deviceService.StationNo,
                        CommandCode.WriteSeriesY, dev.IO_Address, str);
                }
                else
                {
                    // A missing PCAlarm device counts as already off, so there is no wait and no
                    // retry.
                    isPCAlarmOFF = true;
                }

                //防止协议阻塞，5秒超时
                Task task = new Task(() =>
                {
                    int i = 0;
                    // The loop runs 50 polls of 100 ms; FpPCAlarmOFF_WriteSeriesDataComplete sets
                    // the flag that ends it.
                    while (i * 100 < 5000)
                    {
                        if (isPCAlarmOFF)
                        {
                            return;
                        }
                        System.Threading.Thread.Sleep(100);
                        i++;
                    }
                });
                task.Start();
                task.Wait();
                task.Dispose();

                // The retry repeats the whole method, so it keeps writing every 5 s until the off
                // write is confirmed.
                if (!isPCAlarmOFF)
                {
                    using (BackgroundWorker bgWorkerClear = new BackgroundWorker())
                    {
                        bgWorkerClear.DoWork += (send, args) =>
                        {
                            PCAlarmOFF();
                        };
                        bgWorkerClear.RunWorkerCompleted += (send, args) =>
                        {

                        };
                        bgWorkerClear.RunWorkerAsync();
                    }
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.System);
            }
        }

        /// <summary>
        /// 声光报警OFF 完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue">写入之后返回的值</param>
        private void FpPCAlarmOFF_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Records the alarm as off and releases the wait in PCAlarmOFF.
            RealTimeValueMS.MachineAlarm.PCAlarm = false;
            isPCAlarmOFF = true;
            this.arrLog = new ArrayList();

            this.arrLog.Add(string.Format("PCAlarm OFF"));
            Log.GetIns().WriteReadmeLog(this.arrLog, Log.LogType.Operation);
        }

       
        /// <summary>
        /// 当当前工单完成批次与目标批次相等时自动更新数据库为已完成
        /// </summary>
        private void UpdateRestWorkOrderNo()
        {
            // Passes an empty work order number and state 1 to UpdateWorkOrderState. Any exception
            // is logged and not rethrown.
            try
            {
                bool ret = b_WorkOrder.UpdateWorkOrderState("", 1);
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.System);
            }
        }

        /// <summary>
        /// 防呆
        /// </summary>
        /// <param name="strValue"></param>
        private void FoolProofing(string strValue)
        {
            // Writes the single value strValue to the FoolProofing Y address and waits up to about
            // 3 s for FpFoolProofing_WriteSeriesDataComplete.
            try
            {
                // If the FoolProofing device or the Interaction group is missing, the lookup
                // leaves a null and the next access throws. The outer catch logs it, and there is
                // no retry.
                isFoolProofing = false;
                //获取防呆信号Y
                Device objDevice = deviceService.listGroups.Where(g => g.Name == "Interaction")
                    .ToList().FirstOrDefault().listDevices.Where(t => t.Title == "FoolProofing").FirstOrDefault();
                ((FatekProtocolYH)this.FpFoolProofing).WriteSeriesData(this.deviceService.IP, int.Parse(this.deviceService.Port), this.deviceService.StationNo,
                    CommandCode.WriteSeriesY, objDevice.IO_Address, new string[] { strValue });
                //防止协议阻塞，3秒超时
                Task task = new Task(() =>
                {
                    int i = 0;
                    // The loop runs 30 polls of 100 ms, about 3 s, shorter than the 5 s used for
                    // the alarm writes.
                    while (i * 100 < 3000)
                    {
                        if (isFoolProofing)
                        {
                            return;
                        }
                        System.Threading.Thread.Sleep(100);
                        i++;
                    }
                });
                task.Start();
                task.Wait();
                task.Dispose();

                // The retry resends the same strValue on a worker thread. Its own try/catch only
                // covers starting the worker.
                if (!isFoolProofing)
                {
                    try
                    {
                        using (BackgroundWorker bgWorkerClear = new BackgroundWorker())
                        {
                            bgWorkerClear.DoWork += (send, args) =>
                            {
                                FoolProofing(strValue);
                            };
                            bgWorkerClear.RunWorkerCompleted += (send, args) =>
                            {

                            };
                            bgWorkerClear.RunWorkerAsync();
                        }
                    }
                    catch (Exception er)
                    {
                        Log.GetIns().WriteErrorLog(er, Log.LogType.System);
                    }
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.System);
            }
        }

        /// <summary>
        /// 写入防呆成功完成之后触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue">写入之后返回的值</param>
        private void FpFoolProofing_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Releases the polling wait in FoolProofing before logging, so a logging failure
                // still counts as a confirmed write.
                isFoolProofing = true;

                this.arrLog = new ArrayList();
                foreach (var key in pointValue.Keys)
                {
                    // Logs one line for each point the write returned: the station name, the point
                    // key and its value converted by Convert16To10.
                    this.arrLog.Add(StationName + " 防呆 " + key + " " + global::Common.Function.GetIns().Convert16To10(pointValue[key]));
                }
                Log.GetIns().WriteReadmeLog(this.arrLog, Log.LogType.Electric);
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.System);
            }
        }
        #endregion

        #region showbutton
        /// <summary>
        /// 显示界面按钮
        /// </summary>
        /// <param name="isShowButton"></param>
        private void showButton(int isShowButton)
        {
            try
            {
                // Exactly one of the three star-sized columns in LayoutBody gets weight 1, so that
                // column fills the panel and the other two collapse.
                switch (isShowButton)
                {
                    // 0 shows only the third column.
                    case 0:
                        {
                            // Dispatcher.Invoke lets this be called from worker threads; the width
                            // changes run on the thread that owns LayoutBody.
                            this.LayoutBody.Dispatcher.Invoke(new Action(() =>
                            {
                                this.LayoutBody.ColumnDefinitions[0].Width = new GridLength(0, GridUnitType.Star);
                                this.LayoutBody.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Star);
                                this.LayoutBody.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
                            }));
                            break;
                        }
                    // 1 shows only the first column.
                    case 1:
                        {
                            this.LayoutBody.Dispatcher.Invoke(new Action(() =>
                            {
                                this.LayoutBody.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                                this.LayoutBody.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Star);
                                this.LayoutBody.ColumnDefinitions[2].Width = new GridLength(0, GridUnitType.Star);
                            }));
                            break;
                        }
                    // 2 shows only the second column. Any other value leaves the layout unchanged.
                    case 2:
                        {
                            this.LayoutBody.Dispatcher.Invoke(new Action(() =>
                            {
                                this.LayoutBody.ColumnDefinitions[0].Width = new GridLength(0, GridUnitType.Star);
                                this.LayoutBody.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
                                this.LayoutBody.ColumnDefinitions[2].Width = new GridLength(0, GridUnitType.Star);
                            }));
                            break;
                        }
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.System);
            }
        }
        #endregion

        #region 添加称量数据

        /// <summary>
        /// 添加称重数据（人工称量）
        /// </summary>
        /// <param name="workOrderCompletionBarcodeModel">称量数据</param>
        private void AddWeighingRecord(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                // Runs without waiting. The caller returns before the record is saved and gets no
                // success flag.
                BackgroundWorker bgWorkerAdd = new BackgroundWorker();
                bgWorkerAdd.DoWork += (send, args) =>
                {
                    // Only the first weighing record is written. An empty list throws inside
                    // DoWork, and that exception is reported through args.Error below.
                    b_WeighingRecord.WriteWeighingRecord(workOrderCompletionBarcodeModel.listWeighingRecordModels[0]);

                    // Sets the packing state to 1 for this srName and work order, tagged
                    // "PCSweep". This runs only if the record write did not throw.
                    AutoScale.BLL.StationCells.PushInBLL.UpdatePackingState(workOrderCompletionBarcodeModel.srName, 1, workOrderCompletionBarcodeModel.WorkOrderId, "PCSweep");
                };
                bgWorkerAdd.RunWorkerCompleted += (send, args) =>
                {
                    // Exceptions from DoWork do not reach the outer catch; they arrive here and
                    // are logged.
                    if (args.Error != null)
                    {
                        Log.GetIns().WriteErrorLog(args.Error, Log.LogType.System);
                    }
                };
                bgWorkerAdd.RunWorkerAsync();
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.System);
            }
        }

        /// <summary>
        /// 添加称重数据（MicroScale称量）
        /// </summary>
        /// <param name="workOrderCompletionBarcodeModel">称量数据</param>
        private bool AddWeighingRecordMS(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, bool isComplete)
        {
            // Unlike AddWeighingRecord, this waits for the worker to finish and returns the result
            // of WriteWeighingRecord. The result stays false if the write threw before assigning
            // it.
            bool isWriteComplete = false;
            try
            {
                // The event is set in the finally block, so done.Wait below returns even when the
                // write or the state update throws.
                var done = new System.Threading.ManualResetEventSlim(false);
                BackgroundWorker bgWorkerAdd = new BackgroundWorker();
                bgWorkerAdd.DoWork += (send, args) =>
                {
                    try
                    {
                    // This runs on a worker thread; the value returned below is read after it has
                    // finished.
                    isWriteComplete = this.b_WeighingRecord.WriteWeighingRecord(workOrderCompletionBarcodeModel.listWeighingRecordModels[0]);

                    // Packing state 4 is used when isComplete is true and 1 otherwise. If this
                    // update throws after a successful write, the method still returns true.
                    AutoScale.BLL.StationCells.PushInBLL.UpdatePackingState(workOrderCompletionBarcodeModel.srName, isComplete ? 4 : 1,  workOrderCompletionBarcodeModel.WorkOrderId, "PCSweep");
                    }
                    finally
                    {
                        done.Set();
                    }
                };
                // The completed handler is empty, so exceptions raised in DoWork are not logged.
                // The caller only sees a false result when the write itself failed.
                bgWorkerAdd.RunWorkerCompleted += (send, args) =>
                {

                };
                bgWorkerAdd.RunWorkerAsync();
                // Blocks the calling thread until DoWork signals, making the save synchronous for
                // the caller.
                done.Wait();
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.System);
            }
            return isWriteComplete;
        }

        #endregion

        #region 工单批次完成
        /// <summary>
        /// 工单批次完成
        /// </summary>
        /// <param name="workOrderCompletionBarcodeModel">称量数据</param>
        private void WorkOrderBatchComplete(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            // Moves the packing state of this srName and work order to 2 on a worker thread,
            // without waiting for it.
            try
            {
                // Nothing is recorded when batchCompleteHandler has no subscriber.
                if (batchCompleteHandler != null)
                {
                    using (BackgroundWorker bgWorkerAdd = new BackgroundWorker())
                    {
                        bgWorkerAdd.DoWork += (send, args) =>
                        {
                            // Sums WeighingValue over all records of the batch. An empty list
                            // gives 0.
                            decimal totalWeight = workOrderCompletionBarcodeModel.listWeighingRecordModels.Sum(w => w.WeighingValue);


                            // Errors thrown here reach RunWorkerCompleted, whose handler is empty,
                            // so they are not logged.
                            AutoScale.BLL.StationCells.PushInBLL.UpdatePackingState(workOrderCompletionBarcodeModel.srName, 2,  workOrderCompletionBarcodeModel.WorkOrderId, "PCSweep");

                        };
                        bgWorkerAdd.RunWorkerCompleted += (send, args) =>
                        {

                        };
                        bgWorkerAdd.RunWorkerAsync();
                    }
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.System);
            }
        }
      
        #endregion

        #region 手自动切换
        /// <summary>
        /// 手自动切换
        /// </summary>
        /// <returns>0表示设备正在运行中；1表示切换为自动模式；2表示切换为手动模式</returns>
        public int AutoManualMode()
        {
            try
            {
                // Switching is allowed only while the station is IDLE. In any other state, 0 is
                // returned and nothing is written.
                if (RunningState == StateMachine.IDLE)
                {
                    if (runningType == RunningType.AUTO)
                    {
                        //取消自动，变为手动
                        string[] str = new string[2];
                        // The pair {"0","1"} is passed to AutoManualWrite to leave AUTO. This
                        // method does not change runningType itself.
                        str[0] = "0";
                        str[1] = "1";
                        AutoManualWrite(str);

                        // 2 tells the caller the requested mode is manual.
                        return 2;
                    }
                    else
                    {
                        //取消手动，变为自动
                        string[] str = new string[2];
                        // The opposite pair {"1","0"} requests AUTO from any non-AUTO type.
                        str[0] = "1";
                        str[1] = "0";
                        AutoManualWrite(str);

                        // 1 tells the caller the requested mode is automatic.
                        return 1;
                    }
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.System);
                // An exception is reported as 0, the same value as "device busy".
                return 0;
            }

        }

        #endregion

        #region 软件退出
        /// <summary>
        /// 软件退出
        /// </summary>
        public void UserControlUnloaded()
        {
            try
            {
                // Only writes an exit entry to the operation log.
                this.arrLog = new ArrayList();

                this.arrLog.Add(string.Format("程序退出"));
                Log.GetIns().WriteReadmeLog(this.arrLog, Log.LogType.Operation);
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.System);
            }
        }
        #endregion

        #region 窗口事件

        private void UserControl_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // Rescales the button fonts to the new control size.
            initUI(e.NewSize);
        }

        /// <summary>
        /// 开始
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStart_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                //空桶核实
                if(global::Common.ConfigJudge.GetEmptyBucketCheckScaleMode(global::Common.Mtd.EmptyBucketCheckScaleMode))
                {
                    // When the configured empty-bucket check mode is active, starting is blocked
                    // and resource message A0025 is shown.
                    System.Windows.MessageBox.Show(App.Current.FindResource("A0025").ToString());
                    return;
                }

                // The one button acts by state: IDLE starts a run, Ready resets, RUNNING pauses,
                // Pause resumes, and Error does nothing.
                switch (this.RunningState)
                {
                    case StateMachine.IDLE:

                        //加密狗检测
                        EncryptDogMtd encryptDogMtd = new EncryptDogMtd();
                        encryptDogMtd.WORunEncryptDogCheck();
                        // The run is started only when the encryption dongle check succeeds.
                        if (!encryptDogMtd.EncryptDogState) return;

                        // Runs off the UI thread, so WorkOrderStartCheck marshals its UI work
                        // through the dispatcher. SystemRun is called only when that check returns
                        // true.
                        Task task = new Task(() =>
                         {
                             if (WorkOrderStartCheck())
                             {
                                 int ret = this.SystemRun();
                             }
                         });
                        task.Start();
                        break;

                    case StateMachine.Ready:
                        // In Ready, the same button resets the system instead of starting it.
                        this.SystemReset();
                        break;

                    case StateMachine.RUNNING:
                        // While RUNNING, the button pauses.
                        this.PauseON();
                        break;

                    case StateMachine.Pause:
                        // While paused, the button resumes.
                        PauseOFF();
                        break;

                    case StateMachine.Error:
                       
                        break;
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.System);
            }
        }

        #region 
        private void initUI(Size s)
        {
            try
            {

                double width = s.Width;
                double height =s.Height;
         
                // Guards against zero or negative sizes, for example before layout, which would
                // give meaningless font sizes.
                if (width <= 0 || height <= 0) return;
               
                // Font size follows height. For example, a height of 50 gives 50 / 2.5 = 20.
                this.btnStart.FontSize = height / 2.5;
               
                this.btnManual.FontSize = height / 2.5;
                this.btnError.FontSize = height / 2.5;

                
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.System);
            }
        }
        #endregion
        /// <summary>
        /// 确认按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTrue_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFalse_Click(object sender, System.Windows.RoutedEventArgs e)
        {
           
        }

        /// <summary>
        /// 订阅手动更新数据刷新主界面
        /// </summary>
        public event ManualRefresh manualRefresh
        {
            // The manual dialog's refresh is forwarded to these subscribers.
            add { manualRefreshHandler += value; }
            remove { manualRefreshHandler -= value; }
        }

        /// <summary>
        /// 手动称量页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnManual_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The manual weighing dialog opens only in Manual running type. In AUTO the click
                // does nothing.
                if (runningType == RunningType.Manual)
                {
                    // A new ManualMode is created on each click, so its refresh subscription
                    // belongs to this dialog only.
                    mm = new ManualMode();
                    mm.manualRefresh += new ManualMode.ManualRefresh((object obj) =>
                    {
                        try
                        {
                            // The null check makes a refresh without any subscriber do nothing
                            // instead of throwing.
                            if (manualRefreshHandler != null)
                            {
                                manualRefreshHandler(obj);
                            }
                        }
                        catch (Exception er)
                        {
                            Log.GetIns().WriteErrorLog(er, Log.LogType.System);
                        }
                    });
                    // ShowDialog is modal and returns only when the dialog closes.
                    mm.ShowDialog();
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.System);
            }
        }

        /// <summary>
        /// 报警事件，报警类型+报警信息   已取消添加工单打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnError_Click(object sender, System.Windows.RoutedEventArgs e)
        {
           
        }

        #endregion

      

        #region 插入记录

        /// <summary>
        /// Subscribers receive the number of the work order found by WorkOrderStartCheck, through
        /// workOrderBarcodePrintHandler.
        /// </summary>
        public event WorkOrderBarcodePrintArgs WorkOrderBarcodePrintEvent
        {
            // WorkOrderStartCheck calls this handler for a pending work order.
            add { workOrderBarcodePrintHandler += value; }
            remove { workOrderBarcodePrintHandler -= value; }
        }

        /// <summary>
        /// 工单开始检测
        /// </summary>
        /// <returns></returns>
        private bool WorkOrderStartCheck()
        {
            // Returns true to allow the run, or false when a pending work order was found and
            // handed to the print handler. The start is then withheld.
            Boolean result = true;
            try
            {
                // 获取工单配方信息
                string msg = string.Empty;
                string sWorkOrderNo = string.Empty;
                Boolean isWorkOrderEnd = false;

                // Only the first row of the query result is examined.
                DataTable dtPrintBarcodeWO = b_WeighingRecord.GetPrintBarcodeWO("");
                if (dtPrintBarcodeWO != null && dtPrintBarcodeWO.Rows.Count > 0)
                {
                    sWorkOrderNo = dtPrintBarcodeWO.Rows[0]["WorkOrderNo"].ToString();
                    // Non-numeric TargetBatchNum or FinishBatchNum throws. The catch logs it,
                    // shows the message and still returns true.
                    int TargetBatchNum = Convert.ToInt32(dtPrintBarcodeWO.Rows[0]["TargetBatchNum"].ToString());
                    int FinishBatchNum = Convert.ToInt32(dtPrintBarcodeWO.Rows[0]["FinishBatchNum"].ToString());
                    isWorkOrderEnd = FinishBatchNum >= TargetBatchNum ? true : false;
                    // A blank WorkOrderNo counts as no pending order, so the run goes ahead.
                    if (!string.IsNullOrWhiteSpace(sWorkOrderNo))
                    {
                        // Invoke runs on the UI thread and blocks this worker until the handler
                        // returns.
                        App.Current.Dispatcher.Invoke(new System.Action(() =>
                        {
                            // Called without a null check; with no subscriber, the exception
                            // is caught, logged and shown, and the run is still allowed.
                            this.workOrderBarcodePrintHandler(sWorkOrderNo);
                            if (!string.IsNullOrWhiteSpace(msg))
                            {
                                MessageBox.Show(msg);
                            }
                        }));
                        // This is reached only if the dispatched handler did not throw. The caller
                        // then skips SystemRun.
                        result = false;
                    }
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.System);
                // The message box is shown from the calling thread, which is the Task started in
                // btnStart_Click.
                System.Windows.MessageBox.Show(er.Message);
            }

            return result;
        }
        #endregion

    }
}
