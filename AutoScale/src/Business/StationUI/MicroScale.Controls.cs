/*
 * Runs one scale station's on-screen controls and sends alarm and barcode values to the station's
 * PLC through FatekProtocolYH. btnStart, btnManual and btnError share a three-column grid, and
 * showButton displays one of them at a time. The start button acts according to RunningState. Each
 * PLC write follows the same pattern: clear a flag, send the write, wait while the matching
 * WriteSeriesDataComplete handler sets the flag, and if it stays clear, call the same method again
 * on a BackgroundWorker. The static queue, list, meteringControl and runningType fields are shared
 * by every instance of the control.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;
using AutoScale.Model;
using DeviceService;
using System.Threading;
using System.ComponentModel;
using System.Collections;
using AutoScale.Business.Common.SystemClass;
using AutoScale.BLL.Forms;
using System.Threading.Tasks;
using AutoScale.Business.PropertyUI;
using System.Timers;
using ModbusInterface;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Collections.Generic;
using Microsoft.Win32;
using System.IO.Ports;
using LogType = global::Common.Log.LogType;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// MicroScale.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScale : UserControl
    {
        /// <summary>
        /// The event is stored in manualRefreshHandler, so btnManual_Click can raise it for refreshes coming from
        /// the manual dialog.
        /// </summary>
        public event ManualRefresh manualRefresh 
        {
            add
            {
                // Subscribers are combined into the manualRefreshHandler delegate, so several
                // handlers can be attached; removing a handler that was never added leaves the
                // delegate unchanged.
                manualRefreshHandler += value;
            }

            remove
            {
                manualRefreshHandler -= value;
            }
        }

        /// <summary>
        /// The dependency property is registered as "MState" with a default of StateMachine.IDLE.
        /// Its change callback copies each new value onto the instance's MState property, so
        /// bindings or SetValue calls on it update MState.
        /// </summary>
        public static readonly DependencyProperty xStateMachine = DependencyProperty.Register("MState", typeof(StateMachine), typeof(MicroScale),
                new PropertyMetadata(StateMachine.IDLE, (p, args) =>
                {
                    // The change callback is static, so the DependencyObject p is cast back to the
                    // control whose value changed.
                    MicroScale usc = (MicroScale)p;
                    usc.MState = (StateMachine)args.NewValue;
                }));
        /// <summary>
        /// 工站定值信息
        /// </summary>
        public static Queue<ScaleSchedulingNotify> qScaleSchedulingModels = new Queue<ScaleSchedulingNotify>();
        /// <summary>
        /// 用于保存 定值信息
        /// </summary>
        public static List<WorkCommandModel> listWorkCommandModels = new List<WorkCommandModel>() { };

        /// <summary>
        /// 计量控制信号
        /// </summary>
        public static MeteringControl meteringControl = MeteringControl.MeteringDefault;

        /// <summary>
        /// 手自动模式
        /// </summary>
        public static RunningType runningType = RunningType.AUTO;

        /// <summary>
        /// 初始化界面布局
        /// </summary>
        public void InitializeComponent()
        {
            SizeChanged += UserControl_SizeChanged;

            LayoutBody = new Grid();
            LayoutBody.ColumnDefinitions.Add(new ColumnDefinition());
            LayoutBody.ColumnDefinitions.Add(new ColumnDefinition());
            LayoutBody.ColumnDefinitions.Add(new ColumnDefinition());

            btnStart = new Button();
            btnStart.Click += btnStart_Click;
            Grid.SetColumn(btnStart, 0);
            LayoutBody.Children.Add(btnStart);

            btnManual = new Button();
            btnManual.Click += btnManual_Click;
            Grid.SetColumn(btnManual, 1);
            LayoutBody.Children.Add(btnManual);

            btnError = new Button();
            btnError.Click += btnError_Click;
            Grid.SetColumn(btnError, 2);
            LayoutBody.Children.Add(btnError);

            Content = LayoutBody;
        }

        /// <summary>
        /// PC Alarm ON
        /// </summary>
        public void PCAlarmON()
        {
            try
            {
                // Clearing the flag before the write lets FpPCAlarmON_WriteSeriesDataComplete
                // report success by setting it back to true.
                isPCAlarmON = false;

                // Takes the first group named "Interaction" and, inside it, the first device
                // titled "PCAlarm". If no such group exists, FirstOrDefault returns null, reading
                // listDevices throws, and the catch at the end logs the exception.
                Device device = deviceService.listGroups
                                                     .Where(g => g.Name == "Interaction")
                                                     .ToList()
                                                     .FirstOrDefault()
                                                     .listDevices
                                                     .Where(t => t.Title == "PCAlarm")
                                                     .FirstOrDefault();
                if (device != null)
                {
                    // Every point covered by the device gets a "1". For example, with Length 3,
                    // {"1","1","1"} is written starting at IO_Address.
                    string[] strValue = new string[device.Length];
                    for (int i = 0; i < strValue.Length; i++)
                    {
                        strValue[i] = "1";
                    }

                    (FpPCAlarmON as FatekProtocolYH).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteCoilOn,
                         device.IO_Address, strValue);
                }
                else
                {
                    // With no PCAlarm device there is nothing to write, so the flag is set at once
                    // and both the wait and the retry below are skipped.
                    isPCAlarmON = true;
                }

                Action action = () =>
                {
                    // Polls every 100 ms. i runs from 0 to 49, so the wait ends after about 5 s or
                    // as soon as the completion handler sets isPCAlarmON.
                    for (int i = 0; i * 100 < 5000; i++)
                    {
                        if (isPCAlarmON)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                };

                using (Task ta = new Task(action))
                {
                    // Wait blocks the calling thread until the poll loop ends, so PCAlarmON
                    // returns only after the write is confirmed or 5 s have passed.
                    ta.Start();
                    ta.Wait();
                    ta.Dispose();
                }

                // If no completion arrived in time, the whole lookup, write and wait run again on
                // a background worker. Each attempt that times out schedules one more, until a
                // write completes or an exception is logged.
                if (!isPCAlarmON)
                {
                    RunWorkerCompletedEventHandler bw_RunWorkerCompleted = null;
                    using (BackgroundWorker bw = new BackgroundWorker())
                    {
                        bw.DoWork += delegate(object send, DoWorkEventArgs args)
                        {
                            // The next attempt runs on a worker thread, so its 5 s wait does not
                            // block this caller.
                            PCAlarmON();
                        };
                        bw.RunWorkerCompleted += bw_RunWorkerCompleted = delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            bw.Dispose();
                        };
                        bw.RunWorkerAsync();
                    }            
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }

        /// <summary>
        /// PC Alarm ON
        /// </summary>
        private void FpPCAlarmON_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            
            // Runs when the PLC confirms the write. Setting isPCAlarmON ends PCAlarmON's polling
            // and stops further retries, and RealTimeValue records that the alarm is on.
            RealTimeValue.MachineAlarm.PCAlarm = true;
            isPCAlarmON = true;
            //记录LOG
            arrLog = new ArrayList();
            arrLog.Add("PCAlarm ON");
            global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.FUNCTIONLIST_EVENT);
        }

        /// <summary>
        /// PC Alarm OFF
        /// </summary>
        public void PCAlarmOFF()
        {
            try
            {
                // Same flag handshake as PCAlarmON, but with isPCAlarmOFF and
                // FpPCAlarmOFF_WriteSeriesDataComplete.
                isPCAlarmOFF = false;
                Device device = deviceService.listGroups
                                                     .Where(g => g.Name == "Interaction")
                                                     .ToList()
                                                     .FirstOrDefault()
                                                     .listDevices
                                                     .Where(t => t.Title == "PCAlarm")
                                                     .FirstOrDefault();
                if (device != null)
                {
                    // One "0" for each point of the PCAlarm device. For example, with Length 2,
                    // {"0","0"} is written at IO_Address.
                    string[] strValue = new string[device.Length];
                    for (int i = 0; i < strValue.Length; i++)
                    {
                        strValue[i] = "0";
                    }
                    (FpPCAlarmOFF as FatekProtocolYH).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteCoilOn,
                         device.IO_Address, strValue);
                }
                else
                {
                    // With no device configured, the flag is set at once, so neither the wait nor
                    // the retry happens.
                    isPCAlarmOFF = true;
                }

                Action action = () =>
                {
                    // The same 5 s limit as PCAlarmON: 50 checks 100 ms apart.
                    for (int i = 0; i * 100 < 5000; i++)
                    {
                        if (isPCAlarmOFF)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                };

                using (Task ta = new Task(action))
                {
                    ta.Start();
                    ta.Wait();
                    ta.Dispose();
                }

                // A write that goes unconfirmed is repeated on a BackgroundWorker, which runs
                // PCAlarmOFF again from the start.
                if (!isPCAlarmOFF)
                {
                    RunWorkerCompletedEventHandler bw_RunWorkerCompleted = null;
                    using (BackgroundWorker bw = new BackgroundWorker())
                    {
                        bw.DoWork += delegate(object send, DoWorkEventArgs args)
                        {
                            PCAlarmOFF();
                        };
                        bw.RunWorkerCompleted += bw_RunWorkerCompleted = delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            bw.Dispose();
                        };
                        bw.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }

        /// <summary>
        /// PC Alarm OFF
        /// </summary>
        private void FpPCAlarmOFF_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {

            // Setting isPCAlarmOFF ends PCAlarmOFF's polling, and RealTimeValue records that the
            // alarm is off.
            RealTimeValue.MachineAlarm.PCAlarm = false;
            isPCAlarmOFF = true;
            //记录LOG
            arrLog = new ArrayList();
            arrLog.Add("PCAlarm OFF");
            global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.FUNCTIONLIST_EVENT);
        }

        /// <summary>
        /// 将不是当前工单的工单状态变为判定完成
        /// </summary>
        private void UpdateRestWorkOrderNo()
        {
            try
            {
                // Any exception from the business layer is logged and swallowed, so callers
                // continue either way.
                bool result = b_WorkOrder.UpdateWorkOrderState("", WorkOrderStateModel.State.completed);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }

        /// <summary>
        /// 防呆条码 写入到PLC
        /// </summary>
        private void FoolProofing(string strValue)
        {            
            try
            {
                // Uses the same group lookup as the alarm methods, but for the device titled
                // "FoolProofing", and writes the single value strValue at its IO_Address.
                isFoolProofing = false;
                Device device = deviceService.listGroups
                                                     .Where(g => g.Name == "Interaction")
                                                     .ToList()
                                                     .FirstOrDefault()
                                                     .listDevices
                                                     .Where(t => t.Title == "FoolProofing")
                                                     .FirstOrDefault();

                (FpFoolProofing as FatekProtocolYH).WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteCoilOn,
                    device.IO_Address, new string[] { strValue });
                
                // The wait limit here is 3 s: 30 checks 100 ms apart, ended early once
                // FpFoolProofing_WriteSeriesDataComplete sets isFoolProofing.
                Action action = () =>
                {
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isFoolProofing)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                };

                using (Task ta = new Task(action))
                {
                    ta.Start();
                    ta.Wait();
                }
                // On timeout, the same strValue, captured by the delegate, is written again on a
                // background worker, so a retry always resends the original barcode value.
                if (!isFoolProofing)
                {
                    try
                    {
                        RunWorkerCompletedEventHandler bw_RunWorkerCompleted = null;
                        using (BackgroundWorker bw = new BackgroundWorker())
                        {
                            bw.DoWork += delegate(object send, DoWorkEventArgs args)
                            {
                                FoolProofing(strValue);
                            };
                            bw.RunWorkerCompleted += bw_RunWorkerCompleted = delegate(object send, RunWorkerCompletedEventArgs args)
                            {                                
                                bw.Dispose();
                            };
                            bw.RunWorkerAsync();
                        }
                    }
                    catch (Exception ex)
                    {
                        global::Common.Log.GetIns().WriteErrorLog(ex, LogType.ERROR);
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }

        }

        /// <summary>
        /// 防呆条码 写入到PLC
        /// </summary>
        private void FpFoolProofing_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Setting the flag ends the polling in FoolProofing and stops its retries.
                isFoolProofing = true;
                //记录LOG
                arrLog = new ArrayList();
                foreach (string s in pointValue.Keys)
                {
                    // Writes one log line per written point: the station name, the point key and
                    // its value converted by Convert16To10.
                    arrLog.Add(StationName + " 防呆 " + s + " " + Function.GetIns().Convert16To10(pointValue[s]));
                }
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.BARCODE_JUDGEMENT);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }

        /// <summary>
        /// 显示前和人工处理状态按钮
        /// </summary>
        private void showButton(int isShowButton)
        {
            try
            {
                // The Error state overrides whatever the caller requests, so in Error only column
                // 2 (btnError) is shown.
                if (RunningState == StateMachine.Error)
                {
                    isShowButton = 0;
                }
                // Each case gives one column a width of 1* and the other two 0*, so only one
                // button is visible: 0 shows btnError, 1 shows btnStart, 2 shows btnManual. Any
                // other value leaves the widths unchanged. For example, showButton(2) outside
                // Error shows btnManual.
                switch (isShowButton)
                {
                    case 0:
                        // Dispatcher.Invoke runs the width change synchronously on the UI thread,
                        // so showButton can be called from worker threads.
                        LayoutBody.Dispatcher.Invoke(() =>
                        {
                            LayoutBody.ColumnDefinitions[0].Width = new GridLength(0, GridUnitType.Star);
                            LayoutBody.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Star);
                            LayoutBody.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
                        });
                        break;
                    case 1:
                        LayoutBody.Dispatcher.Invoke(() =>
                        {
                            LayoutBody.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                            LayoutBody.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Star);
                            LayoutBody.ColumnDefinitions[2].Width = new GridLength(0, GridUnitType.Star);
                        });
                        break;
                    case 2:
                        LayoutBody.Dispatcher.Invoke(() =>
                        {
                            LayoutBody.ColumnDefinitions[0].Width = new GridLength(0, GridUnitType.Star);
                            LayoutBody.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
                            LayoutBody.ColumnDefinitions[2].Width = new GridLength(0, GridUnitType.Star);
                        });
                        break;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }

        /// <summary>
        /// 添加采集记录
        /// </summary>
        /// <param name="workOrderCompletionBarcodeModel"></param>
        private void AddWeighingRecord(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                //进行数据更新处理
                BackgroundWorker bw = new BackgroundWorker();
                // The record is processed on a worker thread, so AddWeighingRecord returns at
                // once.
                bw.DoWork += delegate(object send, DoWorkEventArgs args)
                {
                    //批记录数据处理
                    if (batchRecordHandler != null)
                    {
                        // A batch record is sent only for formula weighing; for any other
                        // WeighingType, nothing is passed to batchRecordHandler.
                        if (RealTimeValue.WeighingStart.WeighingType == WeighingTypeModel.WeighingTyep.formula)
                        {
                            var sms = (from s in RealTimeValue.listSafeMaterialModels
                                       where s.IsSafeMaterial
                                       select s).ToList();
                            // When at least one entry in listSafeMaterialModels has IsSafeMaterial
                            // set, InsertSafeMaterial is called, and its return value replaces
                            // BatchNo before the model reaches batchRecordHandler.
                            if (sms.Count > 0)
                            {
                                SummaryBatchIdBLL summaryBatchIdBLL = new SummaryBatchIdBLL();
                                workOrderCompletionBarcodeModel.BatchNo = summaryBatchIdBLL.InsertSafeMaterial(workOrderCompletionBarcodeModel.ProductModelNo,
                                    sms, workOrderCompletionBarcodeModel.BatchNo);
                            }
                            batchRecordHandler(workOrderCompletionBarcodeModel);
                        }
                    }
                };
                bw.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                {
                    
                    // BackgroundWorker does not pass exceptions thrown in DoWork to the caller; it
                    // hands them over through args.Error, so they are logged here, not in the
                    // outer catch.
                    if (args.Error != null)
                    {
                        global::Common.Log.GetIns().WriteErrorLog(args.Error, LogType.ERROR);
                    }
                    bw.Dispose();
                };
                bw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }

        /// <summary>
        /// 工单批记录事件
        /// </summary>
        /// <param name="workOrderCompletionBarcodeModel"></param>
        private void WorkOrderBatchComplete(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                //进行数据更新处理
                if (batchRecordHandler != null)
                {
                    // batchRecordHandler runs on a BackgroundWorker thread, so this method returns
                    // at once, and the handler must not touch WPF elements directly.
                    using (BackgroundWorker bw = new BackgroundWorker())
                    {
                        bw.DoWork += delegate(object send, DoWorkEventArgs args)
                        {
                            batchRecordHandler(workOrderCompletionBarcodeModel);
                        };
                        bw.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {                            
                            bw.Dispose();
                        };
                        bw.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }

        /// <summary>
        /// 切换自动手动按钮
        /// </summary>
        public int AutoManualMode()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("手自动切换");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.FUNCTIONLIST_EVENT);
                // Switching is allowed only in IDLE. The return value is 0 when the switch is
                // refused or fails, 1 after switching to automatic and 2 after switching to
                // manual; these are the same codes showButton uses for btnStart and btnManual.
                if (RunningState != StateMachine.IDLE)
                {
                    return 0;
                }
                // This method does not assign runningType itself, so the current value of the
                // static field decides which direction the switch goes.
                if (runningType == RunningType.AUTO)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("切手动");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.FUNCTIONLIST_EVENT);
                    // The pair {"0","1"} is passed to AutoManualWrite for the switch to manual;
                    // the switch back uses the reverse pair.
                    AutoManualWrite(new string[2] { "0", "1" });
                    return 2;
                }
                else
                {
                    arrLog = new ArrayList();
                    arrLog.Add("切自动");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.FUNCTIONLIST_EVENT);
                    AutoManualWrite(new string[2] { "1", "0" });
                    return 1;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.ERROR);
                return 0;
            }
        }

        /// <summary>
        /// 退出程序
        /// </summary>
        public void UserControlUnloaded()
        {
            try
            {
                // Writes only an exit entry to the log; no devices or workers are stopped here.
                arrLog = new ArrayList();
                arrLog.Add("程序退出");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, LogType.FUNCTIONLIST_EVENT);
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Font sizes are recalculated from the new size on every resize.
            initUI(e.NewSize);
        }

        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // When the empty-bucket check mode is on, every start-button action is blocked:
                // the message from resource A0025 is shown and RunningState is left unchanged.
                if (global::Common.ConfigJudge.GetEmptyBucketCheckScaleMode(global::Common.Mtd.EmptyBucketCheckScaleMode))
                {
                    MessageBox.Show(Application.Current.FindResource("A0025").ToString());
                    return;
                }
                // One button drives the state machine: IDLE starts a run, Ready resets, RUNNING
                // pauses, Pause resumes, and Error does nothing.
                switch (RunningState)
                {
                    case StateMachine.IDLE:
                        EncryptDogMtd encryptDog = new EncryptDogMtd();
                        encryptDog.WORunEncryptDogCheck();
                        // Starting requires a true EncryptDogState after WORunEncryptDogCheck;
                        // otherwise the click returns without running anything.
                        if (!encryptDog.EncryptDogState)
                            return;
                        // SystemRun runs on a Task so the click handler returns and the UI stays
                        // responsive. Its return code is not used, and exceptions inside the task
                        // do not reach the catch below.
                        Task task = new Task(() =>
                        {
                            int icode = SystemRun();
                        });
                        task.Start();
                        break;
                    case StateMachine.Ready:
                        SystemReset();
                        break;
                    case StateMachine.RUNNING:
                        PauseON();
                        break;
                    case StateMachine.Pause:
                        PauseOFF();
                        break;  
                    case StateMachine.Error:              
                        break;
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }

        /// <summary>
        /// 重新绘制UI
        /// </summary>
        private void initUI(Size s)
        {
            try
            {
                double width = s.Width;
                double height = s.Height;
                // A width or height of zero or less, such as before the first layout pass, leaves
                // the font sizes unchanged.
                if (width <= 0 || height <= 0)
                    return;
                // Each button's font size is the control height divided by 2.5. For example, a
                // height of 50 gives a font size of 20.
                btnStart.FontSize = height / 2.5;
                btnManual.FontSize = height / 2.5;
                btnError.FontSize = height / 2.5;
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }

        private void btnTrue_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void btnFalse_Click(object sender, RoutedEventArgs e)
        {
            
        }


        private void btnManual_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The manual dialog opens only in Manual mode; in AUTO the click does nothing.
                if (runningType == RunningType.Manual)
                {
                    // A new ManualMode is created on each click, and its refresh events are
                    // forwarded to this control's manualRefresh subscribers.
                    mm = new ManualMode();
                    mm.manualRefresh += new ManualMode.ManualRefresh((obj) =>
                    {
                        // Each forwarded refresh is wrapped in its own try, so an exception from a
                        // subscriber is logged instead of propagating into the dialog.
                        try
                        {
                            if (manualRefreshHandler != null)
                            {
                                manualRefreshHandler(obj);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, LogType.ERROR);
                        }
                    });
                    // ShowDialog blocks until the dialog closes; refreshes raised while it is open
                    // are forwarded as they occur.
                    mm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, LogType.ERROR);
            }
        }

        private void btnError_Click(object sender, RoutedEventArgs e)
        {
           
        }

    }
}
