/*
 * Drives the station's PLC handshakes and its on-screen buttons. PCAlarmON, PCAlarmOFF and
 * FoolProofing each clear a shared flag, write values to an address found in the "Interaction"
 * device group, then poll that flag until the matching write-complete callback sets it or a
 * timeout passes. When a write is not confirmed, the work is handed to a BackgroundWorker: the
 * alarm methods call themselves again, and FoolProofing falls back to AutoManualWrite. The
 * weighing-record and batch-complete helpers also run on background workers, and only the
 * completion-record overload blocks until its worker finishes. The button handlers branch on
 * RunningState and the static runningType, and showButton picks which of the three grid columns
 * built in InitializeComponent is visible.
 */
using CustomControl;
using DeviceService;
using System;
using SystemClass = AutoScale.Business.Common.SystemClass;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AutoScale.Business.Common.SystemClass;
using Common;
using System.ComponentModel;
using AutoScale.Model;
using AutoScale.BLL.Forms;
using System.Windows.Threading;
using AutoScale.Business.PropertyUI;
using System.Threading.Tasks;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// MicroScale_2412PCMS.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScale_2412PCMS : UserControl
    {
        //自定义事件
        public event ManualRefresh manualRefresh
        {
            // btnManual_Click invokes these subscribers when the manual dialog refreshes.
            add { manualRefreshHandler += value; }
            remove { manualRefreshHandler -= value; }
        }
        /// <summary>
        /// Integer codes 0 through 4 for the kind of online manual scale station, with one static
        /// field per kind.
        /// </summary>
        public static class OnLineManualScaleType
        {
            /// <summary>
            /// 非手动称量站
            /// </summary>
            public static int NoManualScale = 0;
            /// <summary>
            /// 虚拟手动称量站
            /// </summary>
            public static int VirtualManualScale = 1;
            /// <summary>
            /// 批量完成秤量
            /// </summary>
            public static int BatchCompleteMetering = 2;
            /// <summary>
            /// 批量开始秤量
            /// </summary>
            public static int BatchStartMetering = 3;
            /// <summary>
            /// 指令开始秤量
            /// </summary>
            public static int WorkOrderStartMetering = 4;
        }

        /// <summary>
        /// PCAlarm ON
        /// </summary>
        public void PCAlarmON()
        {
            // Writes "1" to every word of the PCAlarm output and blocks the calling thread for up
            // to 5 seconds while it waits for FpPCAlarmON_WriteSeriesDataComplete. If that
            // callback does not arrive in time, another attempt is started on a background worker
            // and this call returns.
            try
            {
                // The flag is cleared before the write so that a true value left by an earlier
                // call cannot end this wait at once.
                isPCAlarmON = false;
                //找到IO地址
                var dev = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "PCAlarm").FirstOrDefault();
                // dev.Length sets how many values are written from IO_Address onward; for example,
                // a Length of 2 writes {"1","1"}.
                if (dev != null)
                {
                    string[] strValue = new string[dev.Length];
                    for (int i = 0; i < strValue.Length; i++)
                    {
                        strValue[i] = "1";
                    }
                    // The port is parsed on every call, so a port setting that is not numeric
                    // throws here and is logged by the catch below.
                    FpPCAlarmON.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), (deviceService.StationNo), CommandCode.WR, dev.IO_Address, strValue);
                }
                else
                {
                    // With no PCAlarm device configured there is nothing to confirm, so setting
                    // the flag ends the wait loop at once and no retry is scheduled.
                    isPCAlarmON = true;
                }


                //等待plc响应：超时时间5秒
                using (Task task = new Task(() =>
                {
                    // Checks every 100 ms while i*100 < 5000, so i runs from 0 to 49: at most 50
                    // checks, about 5 seconds.
                    for (int i = 0; i * 100 < 5000; i++)
                    {
                        if (isPCAlarmON)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                }))
                {
                    task.Start();
                    // Wait blocks the calling thread for the whole polling period, up to 5
                    // seconds.
                    task.Wait();
                    task.Dispose();
                }
                // Each unconfirmed attempt schedules another call to PCAlarmON, which clears the
                // flag and writes again. The retries go on until a write is confirmed or an
                // attempt throws.
                if (isPCAlarmON == false)
                {
                    RunWorkerCompletedEventHandler handler = null;
                    using (var w = new BackgroundWorker())
                    {
                        w.DoWork += (send, args) =>
                        {
                            PCAlarmON();
                        };
                        w.RunWorkerCompleted += handler =
                             (send, args) =>
                             {
                                 w.Dispose();
                             };
                        // RunWorkerAsync returns at once, so this call does not wait for the retry
                        // to finish.
                        w.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                // A missing "Interaction" group also ends up here: FirstOrDefault returns null,
                // .listDevices throws, and the exception is only logged, with no retry.
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Write-confirm callback for the alarm-on write. It ignores pointValue, records the alarm
        /// in the shared real-time machine-alarm state, releases the wait loop in PCAlarmON, and
        /// logs the event to the scale record log.
        /// </summary>
        private void FpPCAlarmON_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            SystemClass.RealTimeValue_2412MS.MachineAlarm.PCAlarm = true;
            isPCAlarmON = true;

            //写log
            arrLog = new ArrayList();
            arrLog.Add("PCAlarm ON");
            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ScaleRecord);
        }

        /// <summary>
        /// PCAlarm OFF
        /// </summary>
        public void PCAlarmOFF()
        {
            // Mirror of PCAlarmON. It writes "0" to every word of the PCAlarm output, waits up to
            // 5 seconds for FpPCAlarmOFF_WriteSeriesDataComplete, and schedules another attempt on
            // a background worker if no confirmation arrives.
            try
            {
                // Cleared first so that a confirmation left from a previous call cannot satisfy
                // this wait.
                isPCAlarmOFF = false;
                //找到IO地址
                var dev = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "PCAlarm").FirstOrDefault();
                if (dev != null)
                {
                    // One "0" per word of dev.Length; for example, a Length of 3 writes
                    // {"0","0","0"}.
                    string[] strValue = new string[dev.Length];
                    for (int i = 0; i < strValue.Length; i++)
                    {
                        strValue[i] = "0";
                    }
                    FpPCAlarmOFF.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), (deviceService.StationNo), CommandCode.WR, dev.IO_Address, strValue);
                }
                else
                {
                    // With no PCAlarm device configured there is nothing to wait for, so the loop
                    // exits immediately and no retry is started.
                    isPCAlarmOFF = true;
                }


                //等待plc响应：超时时间5秒
                using (Task task = new Task(() =>
                {
                    // At most 50 checks at 100 ms intervals, about 5 seconds.
                    for (int i = 0; i * 100 < 5000; i++)
                    {
                        if (isPCAlarmOFF)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                }))
                {
                    task.Start();
                    task.Wait();
                    task.Dispose();
                }
                // Each failed confirmation triggers a fresh PCAlarmOFF call on a worker thread,
                // which repeats the clear-write-wait cycle.
                if (isPCAlarmOFF == false)
                {
                    RunWorkerCompletedEventHandler handler = null;
                    using (var w = new BackgroundWorker())
                    {
                        w.DoWork += (send, args) =>
                        {
                            PCAlarmOFF();
                        };
                        w.RunWorkerCompleted += handler =
                             (send, args) =>
                             {
                                 w.Dispose();
                             };
                        w.RunWorkerAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Confirms the alarm-off write. It clears PCAlarm in the shared real-time state, sets the
        /// flag that ends PCAlarmOFF's polling, and writes "PCAlarm OFF" to the scale record log.
        /// </summary>
        private void FpPCAlarmOFF_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            SystemClass.RealTimeValue_2412MS.MachineAlarm.PCAlarm = false;
            isPCAlarmOFF = true;

            //写log
            arrLog = new ArrayList();
            arrLog.Add("PCAlarm OFF");
            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ScaleRecord);
        }

        /// <summary>
        /// 更新工单状态
        /// </summary>
        private void UpdateRestWorkOrderNo()
        {
            try
            {

                // Sets the work order state to unfinished through b_WorkOrder. Nothing is done
                // with the returned bool, so only an exception gets reported, through the error
                // log.
                bool isS = b_WorkOrder.UpdateWorkOrderState("", (int)WorkOrderStateModel.State.unfinished);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 防呆检测
        /// </summary>
        private void FoolProofing(string strValue)
        {
            // Writes the single value strValue to the FoolProofing address and waits up to 3
            // seconds for FpFoolProofing_WriteSeriesDataComplete. If that callback does not come,
            // the same one-element array is passed to AutoManualWrite on a background worker
            // rather than retrying this write.
            try
            {
                // Cleared before writing so that only this write's callback can end the wait
                // below.
                isFoolProofing = false;
                //找到IO地址
                var dev = deviceService.listGroups.Where(g => g.Name == "Interaction").ToList().FirstOrDefault().listDevices.Where(t => t.Title == "FoolProofing").FirstOrDefault();
                // Exactly one value is written whatever the device's length. dev is not
                // null-checked, so a missing FoolProofing device throws here and is logged by the
                // outer catch.
                FpFoolProofing.WriteSeriesData(deviceService.IP, int.Parse(deviceService.Port), (deviceService.StationNo), CommandCode.WR, dev.IO_Address, new string[] { strValue });

                //等待plc响应：超时时间3秒
                using (Task task = new Task(() =>
                {
                    // i runs from 0 to 29: up to 30 checks at 100 ms, about 3 seconds.
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isFoolProofing)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(100);
                    }
                }))
                {
                    task.Start();
                    task.Wait();
                }
                // On timeout the fallback is AutoManualWrite with the same value, launched without
                // waiting. Its own exceptions are captured by the BackgroundWorker, not by this
                // catch.
                if (isFoolProofing == false)
                {
                    try
                    {
                        RunWorkerCompletedEventHandler handler = null;
                        using (var w = new BackgroundWorker())
                        {
                            w.DoWork += (send, args) =>
                            {
                                AutoManualWrite(new string[] { strValue });
                            };
                            w.RunWorkerCompleted += handler =
                                 (send, args) =>
                                 {
                                     w.Dispose();
                                 };
                            w.RunWorkerAsync();
                        }

                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex);
                    }
                }
                else
                {
                    // The write was confirmed within the timeout, so no fallback is needed.
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Confirms the fool-proofing write. The flag is set before logging, so a failure while
        /// building the log cannot keep FoolProofing waiting. Each written address is then logged
        /// with its value passed through Convert16To10 into the ProofingRecord log.
        /// </summary>
        private void FpFoolProofing_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isFoolProofing = true;
                //写log
                arrLog = new ArrayList();
                foreach (var key in pointValue.Keys)
                {
                    arrLog.Add(StationName + " 防呆 " + key + " " + Function.GetIns().Convert16To10(pointValue[key]));
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ProofingRecord);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }

        }

        /// <summary>
        /// 是否全量程
        /// </summary>
        /// <param name="isShowButton">0不显示 1全量程 2部分量</param>
        private void showButton(int isShowButton)
        {
            // Only one of the three columns is given space. 0 shows column 2 (btnError), 1 shows
            // column 0 (btnStart) and 2 shows column 1 (btnManual); any other value leaves the
            // layout unchanged.
            try
            {
                switch (isShowButton)
                {
                    case 0:
                        // Dispatcher.Invoke runs the change on the UI thread and blocks until it
                        // is done, so showButton can be called from worker threads.
                        LayoutBody.Dispatcher.Invoke((Action)(() =>
                        {
                            // A star width of 0 collapses a column, and the single 1* column takes
                            // all the remaining width.
                            LayoutBody.ColumnDefinitions[0].Width = new GridLength(0, GridUnitType.Star);
                            LayoutBody.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Star);
                            LayoutBody.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
                        }));
                        break;
                    case 1:
                        LayoutBody.Dispatcher.Invoke((Action)(() =>
                        {
                            LayoutBody.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                            LayoutBody.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Star);
                            LayoutBody.ColumnDefinitions[2].Width = new GridLength(0, GridUnitType.Star);
                        }));
                        break;
                    case 2:
                        LayoutBody.Dispatcher.Invoke((Action)(() =>
                        {
                            LayoutBody.ColumnDefinitions[0].Width = new GridLength(0, GridUnitType.Star);
                            LayoutBody.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
                            LayoutBody.ColumnDefinitions[2].Width = new GridLength(0, GridUnitType.Star);
                        }));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }


        /// <summary>
        /// 依赖属性秤量状态机
        /// </summary>
        public static readonly DependencyProperty xStateMachine = DependencyProperty.Register(
            "MState",
             typeof(StateMachine),
            typeof(MicroScale_2412PCMS),
            new PropertyMetadata(StateMachine.IDLE, (p, args) =>
            {
                // WPF calls this when the registered "MState" value changes; the new value is
                // copied into the instance's MState member. The default value is IDLE.
                MicroScale_2412PCMS m = (MicroScale_2412PCMS)p;
                m.MState = (StateMachine)args.NewValue;
            })
            );
        /// <summary>
        /// 称量指令
        /// </summary>
        public static Queue<ScaleSchedulingNotify> qScaleSchedulingModels = new Queue<ScaleSchedulingNotify>();
        /// <summary>
        /// 批量指令
        /// </summary>
        public static List<WorkCommandModel> listWorkCommandModels = new List<WorkCommandModel>();
        /// <summary>
        /// 生产批次完工条码
        /// </summary>
        public static List<WorkOrderCompletionBarcodeModel> listWorkOrderCompletionBarcodeModels = new List<WorkOrderCompletionBarcodeModel>();
        /// <summary>
        /// Static like the other queues and lists here, so every instance of this control shares
        /// the same collection.
        /// </summary>
        public static List<WorkOrderCompletionBarcodeModel> listMSWorkOrderCompletionBarcodeModels = new List<WorkOrderCompletionBarcodeModel>();
        /// <summary>
        /// 微量称催化剂指令
        /// </summary>
        public static Queue<ScaleSchedulingNotify> qMSScaleSchedulingModels = new Queue<ScaleSchedulingNotify>();

        /// <summary>
        /// Static defaults shared by all instances. AutoManualMode and btnManual_Click read
        /// runningType, which starts as AUTO.
        /// </summary>
        public static MeteringControl meteringControl = MeteringControl.MeteringDefault;
        public static RunningType runningType = RunningType.AUTO;

        #region 添加称量记录
        /// <summary>
        /// 添加称量记录
        /// </summary>
        private void AddWeighingRecord(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            // Builds a start-of-work-order weighing record on a background worker and returns
            // without waiting. The record has batch 0, material number "00000", state Start, zero
            // quantities and the machine ID as both station numbers.
            try
            {
                // The anonymous object holds a reference to the caller's model, not a copy, so the
                // worker sees any later changes the caller makes to it.
                var a = new
                {
                    workOrderCompletionBarcodeModel = workOrderCompletionBarcodeModel
                };
                // This worker is not wrapped in using; it is disposed in RunWorkerCompleted once
                // DoWork has ended.
                var w = new BackgroundWorker();
                w.DoWork += (send, args) =>
                {
                    WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                    // The timestamps are taken on the worker thread when DoWork runs, so the
                    // creation, end and batch times all share roughly that moment.
                    weighingRecordModel.CreateDateTime = DateTime.Now;
                    weighingRecordModel.WorkOrderNo = a.workOrderCompletionBarcodeModel.WorkOrderNo;
                    weighingRecordModel.WorkOrderStartTime = a.workOrderCompletionBarcodeModel.WorkOrderStartTime;
                    weighingRecordModel.WorkOrderEndTime = DateTime.Now;
                    weighingRecordModel.Batch = 0;
                    weighingRecordModel.BatchStartTime = DateTime.Now;
                    weighingRecordModel.BatchEndTime = DateTime.Now;
                    weighingRecordModel.BarcodeNo = "";
                    weighingRecordModel.RawMaterialNumber = "00000";
                    weighingRecordModel.RawMaterialName = string.Empty;
                    weighingRecordModel.ChannelNo = "";
                    weighingRecordModel.RawMeterialSortNo = 0;
                    weighingRecordModel.CommandValue = 0;
                    weighingRecordModel.WeighingValue = 0;
                    weighingRecordModel.DeviationValue = 0;
                    weighingRecordModel.DeviationRange = 0;
                    weighingRecordModel.WeighingState = (int)ResultState.RecordStatus.Start;
                    weighingRecordModel.ScaleStationNo = SystemClass.SysteSetting.MachineID.ToString();
                    weighingRecordModel.BucketNo = "#";
                    weighingRecordModel.SetValue = 0;
                    weighingRecordModel.StationNo = SystemClass.SysteSetting.MachineID.ToString();
                    weighingRecordModel.RecipeRatio = 0;
                    weighingRecordModel.KeeperNo = a.workOrderCompletionBarcodeModel.KeeperNo;
                };
                w.RunWorkerCompleted += (send, args) =>
                {
                    w.Dispose();
                };

                w.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                //异常log记录
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// 添加称量记录
        /// </summary>
        private bool AddWeighingRecord(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel, bool isComplete)
        {
            // The worker sets this flag on another thread after RunWorkerAsync returns. The value
            // returned here is read after DoWork has finished.
            bool flag = false;
            // Builds a completion record like the other overload, but it blocks until the worker's
            // DoWork has finished. It returns true only when every field assignment ran without
            // throwing.
            try
            {
                var a = new
                {
                    workOrderCompletionBarcodeModel = workOrderCompletionBarcodeModel,
                    isComplete = isComplete,
                };
                // The event is set in the finally block so that the Wait below returns even if
                // building the record throws; without it the caller would block forever.
                var done = new System.Threading.ManualResetEventSlim(false);
                var w = new BackgroundWorker();
                w.DoWork += (send, args) =>
                {
                    try
                    {
                    WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                    weighingRecordModel.CreateDateTime = DateTime.Now;
                    weighingRecordModel.WorkOrderNo = a.workOrderCompletionBarcodeModel.WorkOrderNo;
                    weighingRecordModel.WorkOrderStartTime = a.workOrderCompletionBarcodeModel.WorkOrderStartTime;
                    weighingRecordModel.WorkOrderEndTime = DateTime.Now;
                    weighingRecordModel.Batch = a.workOrderCompletionBarcodeModel.Batch;
                    weighingRecordModel.BatchStartTime = a.workOrderCompletionBarcodeModel.BatchStartTime;
                    weighingRecordModel.BatchEndTime = DateTime.Now;
                    // The completion state is appended as one character; for example, BarcodeNo
                    // "A10" with isComplete true becomes "A101", and with false becomes "A100".
                    weighingRecordModel.BarcodeNo = a.workOrderCompletionBarcodeModel.BarcodeNo + (a.isComplete ? "1" : "0");
                    // Uses "99999" where the start record in the other overload uses "00000", and
                    // the state is Completion instead of Start.
                    weighingRecordModel.RawMaterialNumber = "99999";
                    weighingRecordModel.RawMaterialName = string.Empty;
                    weighingRecordModel.ChannelNo = "";
                    weighingRecordModel.RawMeterialSortNo = 0;
                    weighingRecordModel.CommandValue = 0;
                    weighingRecordModel.WeighingValue = 0;
                    weighingRecordModel.DeviationValue = 0;
                    weighingRecordModel.DeviationRange = 0;
                    weighingRecordModel.WeighingState = (int)ResultState.RecordStatus.Completion;
                    weighingRecordModel.ScaleStationNo = SystemClass.SysteSetting.MachineID.ToString();
                    weighingRecordModel.BucketNo = "#";
                    weighingRecordModel.SetValue = 0;
                    weighingRecordModel.StationNo = SystemClass.SysteSetting.MachineID.ToString();
                    weighingRecordModel.RecipeRatio = 0;
                    weighingRecordModel.SpareDecimal = 0;
                    weighingRecordModel.KeeperNo = a.workOrderCompletionBarcodeModel.KeeperNo;
                    flag = true;
                    }
                    finally
                    {
                        done.Set();
                    }
                };
                w.RunWorkerCompleted += (send, args) =>
                {
                    w.Dispose();
                };

                w.RunWorkerAsync();
                // An exception inside DoWork is captured by the BackgroundWorker and never reaches
                // this catch; flag then stays false and the method returns false.
                done.Wait();
            }
            catch (Exception ex)
            {
                //异常log记录
                Log.GetIns().WriteErrorLog(ex);
            }
            return flag;
        }
        #endregion

        #region 批量完成指令
        /// <summary>
        /// Raises workOrderBatchCompleteHandler on a background worker and returns at once. An
        /// exception thrown by a subscriber is captured by the BackgroundWorker rather than this
        /// catch, and the completed handler only disposes the worker.
        /// </summary>
        private void WorkOrderBatchComplete(WorkOrderCompletionBarcodeModel workOrderCompletionBarcodeModel)
        {
            try
            {
                if (workOrderBatchCompleteHandler != null)
                {
                    var a = new
                    {
                        workOrderCompletionBarcodeModel = workOrderCompletionBarcodeModel,
                    };
                    RunWorkerCompletedEventHandler hander = null;
                    using (var w = new BackgroundWorker())
                    {
                        w.DoWork += (send, args) =>
                        {
                            workOrderBatchCompleteHandler(a.workOrderCompletionBarcodeModel);
                        };
                        w.RunWorkerCompleted += hander = (send, args) =>
                        {
                            w.Dispose();
                        };
                        w.RunWorkerAsync();
                    }
                }
            }

            catch (Exception ex)
            {
                //异常log记录
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        #region 切换自动按钮(手动自动模式切换)
        /// <summary>
        /// 切换自动按钮
        /// </summary>
        public int AutoManualMode()
        {
            // Returns 0 when the station is not IDLE or an exception occurs. Otherwise it returns
            // 2 after writing {"0","1"} when in AUTO, and 1 after writing {"1","0"} when in
            // Manual. runningType itself is not changed in this method.
            try
            {
                if (RunningState != StateMachine.IDLE)
                {
                    return 0;
                }
                if (runningType == RunningType.AUTO)
                {
                    // The two values go to AutoManualWrite in this order: {"0","1"} when leaving
                    // AUTO. The other branch writes the reverse.
                    string[] strValue = new string[2];
                    strValue[0] = "0";
                    strValue[1] = "1";
                    AutoManualWrite(strValue);

                    return 2;//手动
                }
                else
                {
                    string[] strValue = new string[2];
                    strValue[0] = "1";
                    strValue[1] = "0";
                    AutoManualWrite(strValue);
                    return 1;//自动
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
                return 0;
            }
        }
        #endregion
        #region 窗口关闭
        /// <summary>
        /// 窗口关闭
        /// </summary>
        public void UserControlUnloaded()
        {
            // Only writes the program-exit entry to the scale record log; it changes no PLC
            // outputs and no state.
            try
            {
                #region 写log
                arrLog = new ArrayList();
                arrLog.Add("程序退出");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.ScaleRecord);
                #endregion
            }
            catch (Exception ex)
            {
                //异常log记录
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        #region 界面布局
        /// <summary>
        /// 初始化界面布局
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;

            this.SizeChanged += UserControl_SizeChanged;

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

            this.Content = LayoutBody;
        }
        #endregion

        #region 初始化界面大小
        /// <summary>
        /// 初始化界面大小
        /// </summary>
        private void initUI(Size s)
        {
            // Scales all three button fonts to the control height; for example, a height of 40
            // gives a font size of 16. A zero or negative width or height skips the update.
            try
            {
                double userControlWidth = s.Width;
                double userControlHeight = s.Height;
                if (userControlWidth <= 0 || userControlHeight <= 0) return;

                btnStart.FontSize = userControlHeight / 2.5;
                btnManual.FontSize = userControlHeight / 2.5;
                btnError.FontSize = userControlHeight / 2.5;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        #region 界面大小事件
        /// <summary>
        /// 界面大小事件
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {

            // Runs on every size change, so the fonts follow the control's height.
            initUI(e.NewSize);
        }
        #endregion

        #region 开始,暂停
        /// <summary>
        /// 开始,暂停
        /// </summary>
        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            // Refuses to act while the empty-bucket check scale mode is active. Otherwise it acts
            // by RunningState: IDLE starts SystemRun after the EncryptDogMtd check, Ready calls
            // SystemReset, RUNNING calls PauseON, Pause calls PauseOFF, and Error does nothing.
            try
            {
                // In this mode the button only shows the A0025 resource message and returns.
                if (global::Common.ConfigJudge.GetEmptyBucketCheckScaleMode(global::Common.Mtd.EmptyBucketCheckScaleMode))
                {
                    MessageBox.Show(Application.Current.FindResource("A0025").ToString());
                    return;
                }

                switch (RunningState)
                {
                    case StateMachine.IDLE:
                        // SystemRun is started only if the check leaves EncryptDogState true.
                        EncryptDogMtd encrtMtd = new EncryptDogMtd();
                        encrtMtd.WORunEncryptDogCheck();
                        if (!encrtMtd.EncryptDogState) return;
                        //run
                        var m = new Action(() =>
                        {
                            SystemRun();
                        });
                        // SystemRun runs on a task that is neither awaited nor observed, so its
                        // exceptions never reach the catch below and the handler returns at once.
                        Task task = new Task(m);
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
                    // In the Error state the button does nothing.
                    case StateMachine.Error:
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        /// <summary>
        /// 确认
        /// </summary>
        private void btnTrue_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// 取消
        /// </summary>
        private void btnFalse_Click(object sender, RoutedEventArgs e)
        {

            

        }

        /// <summary>
        /// Works only when runningType is Manual. A new ManualMode dialog is created on each click,
        /// its manualRefresh events are forwarded to this control's subscribers, and ShowDialog
        /// blocks until the dialog closes.
        /// </summary>
        private void btnManual_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (runningType == RunningType.Manual)
                {
                    mm = new ManualMode();
                    // Subscriber exceptions are logged inside the lambda so that they do not
                    // escape into the dialog's refresh code.
                    mm.manualRefresh += (obj) =>
                    {
                        try
                        {
                            if (manualRefreshHandler != null)
                            {
                                manualRefreshHandler(obj);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex);
                        }

                    };
                    mm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void btnError_Click(object sender, RoutedEventArgs e)
        {

        }

    }
}
