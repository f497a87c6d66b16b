/*
 * Sets up a station control. The constructor reads station settings and finds the station's device
 * service and printers. It creates a FatekProtocol or monitor object for each PLC exchange, each
 * with a subscribed handler. It then starts tasks that call the connection test and the weighing,
 * measurement and alarm readers, and that write initial signals. PCRest calls SystemReset, which
 * writes zero to every SystemReset point and waits up to 3 seconds on isSystemReset. The
 * write-complete handler sets that flag, clears state and calls ResetRun, whose completion sets
 * IDLE. StartupRun ends in RUNNING the same way.
 */
using AutoScale.BarcodePrint;
using AutoScale.BLL.Forms;
using AutoScale.Business.Common.Device;
using AutoScale.Business.Common.File;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using Common;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows;
using DeviceService;
using System.Windows.Threading;
using CustomControl;
using System;
using System.Threading;
using System.Timers;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// MicroScale.xaml 的互動邏輯
    /// </summary>
    public partial class MicroScale : System.Windows.Controls.UserControl
    {
        #region  DownLoad

        //下傳連接和結束
        private bool isDownLoadON = false;

        #endregion  DownLoad

        #region UpLoad
        //上傳連接和結束
        private bool isFpUpLoadON = false;
        private bool isFpUpLoadOFF = false;
        #endregion UpLoad

        #region PC-PLC讀寫值
        //【監視重量、檢量、下傳料號是否完成STSTUS】
        private bool isWeighingData = false;

        //Home完成的判斷
        private bool isReady=false;
        #endregion

        #region 連線狀態
        private bool isState = false;

        private bool isCurrentConnection = false;
        private int sleepTime = 0;
        #endregion

        #region PC復歸
        //設備暫停
        private bool isPauseON = true;
        private bool isPauseOFF = true;

        #endregion

        #region AutoManual
        private bool isAutoManual = true;
        #endregion

        #region PCAlarm
        private bool isPCAlarmON = true;
        private bool isPCAlarmOFF = true;
        #endregion

        private bool isFoolProofing = false;

        /// <summary>
        /// Starts as Error, and PCRest does nothing while it is Error, so a PC reset request is
        /// ignored until this field holds another state.
        /// </summary>
        public StateMachine RunningState = StateMachine.Error;

        bool isam = false;


        string StationName = "";
        /// <summary>
        /// Default of 16 is replaced in the constructor by SysteSetting.MachineType, and any value
        /// below 4 falls back to 16: MachineType "2" gives 16, "8" gives 8.
        /// </summary>
        int BarrelNum = 16;
        /// <summary>
        /// 日志LIST
        /// </summary>
        private ArrayList arrLog = new ArrayList();

        List<FormulaModel> fms = new List<FormulaModel>();
        List<WeighingModel> listFormulas = new List<WeighingModel>();
        B_WorkOrder b_WorkOrder = new B_WorkOrder();
        B_WeighingRecord b_WeighingRecord = new B_WeighingRecord();
        ConvertHelper<FormulaModel> chFormulaModel = new ConvertHelper<FormulaModel>();
        FileFunction ff = new FileFunction();
        /// <summary>
        /// Handshake between SystemReset and its write-complete handler: SystemReset sets it false
        /// before writing, the handler sets it true, and the 3-second wait loop polls it. Its
        /// initial true value matters only before the first reset.
        /// </summary>
        private bool isSystemReset = true;

        private bool RestON = false;
        private bool RestOFF = false;
        //料號跟值
        private bool isDownLoadOFF = false;
        private bool isFormula = true;

        /// <summary>
        /// Order matters: settings and device XML are loaded before the name lookups, the lookups
        /// must succeed before any protocol object is built, and the background tasks start last,
        /// after every handler is subscribed. Any exception is logged by the outer catch, and the
        /// control stays constructed with whatever fields were set up to that point.
        /// </summary>
        public MicroScale()
        {
            InitializeComponent();
            try
            {
                StationName = "MMicroScale01";
                // int.Parse throws on a non-numeric MachineType. The outer catch then logs the
                // error and skips all the setup below, including the device lookups.
                BarrelNum = int.Parse(SysteSetting.MachineType);
                if(BarrelNum<4)
                {
                    BarrelNum =16;
                }
                arrLog = new ArrayList();
                arrLog.Add("程序启动");
                arrLog.Add("磅秤料桶数量：" + BarrelNum.ToString());
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.DEBUG);

                #region 初始化Xml

                // LoadDeviceXml.InitDevice is called again by FpSystemReset_WriteMixedDataComplete
                // after a successful system reset.
                LoadDeviceXml.InitDevice();

                #endregion

                #region 初始画界面

                // Layout 0 is shown before the PLC reports a mode. The auto and manual change
                // handlers later switch it to 1 or 2.
                showButton(0);

                //初始Device能量杯通道号
                InitScaleQueue_ChannelNO();

                #endregion

                #region  訊號連線物件

                // Lookups use the fixed station name, and the error printer entry is that name
                // plus "Error". FirstOrDefault yields null when nothing matches.
                this.deviceService = LoadDeviceXml.listDeviceServices.Where(N => N.Name == StationName).FirstOrDefault();
                this.printService = LoadDeviceXml.printBarcodes.Where(sn => sn.StationName == StationName).FirstOrDefault();
                this.printErrorService = LoadDeviceXml.printBarcodes.Where(sn => sn.StationName == StationName + "Error").FirstOrDefault();
                // The 2D barcode printer is picked only when barcode creation is on and the
                // upper-cased factory code equals Mtd.FactoryCode2DBarcode. Its name becomes the
                // station name plus "2DBarcode"; otherwise the plain station name is used.
                if (SysteSetting.CreateBarcode && SysteSetting.FactoryCode.ToUpper() == Mtd.FactoryCode2DBarcode)
                    this.barcodePrinter = new Printer(StationName + "2DBarcode");
                else
                    this.barcodePrinter = new Printer(StationName);
                // If either service is missing, the constructor ends here, so every protocol
                // object, monitor and background task below stays unset. StartupRun and ResetRun
                // check their notify objects for null for this reason.
                if (printService == null)
                    return;

                if (deviceService == null)
                    return;

                #endregion

                this.MMReadPLC = new MasterMonitor(StationName);
                #region SystemReady
                FpSystemReady = new FatekProtocol();
                FpSystemReady.WriteSeriesDataComplete += FpSystemReady_WriteSeriesDataComplete;
                #endregion

                //短距離訊號
                #region FpFoolProofing
                FpFoolProofing = new FatekProtocol();
                FpFoolProofing.WriteSeriesDataComplete += FpFoolProofing_WriteSeriesDataComplete;
                #endregion

                #region DownLoad
                //下传接口
                FpDownLoad = new FatekProtocol();
                // The seven download writers all share FpDownLoad_WriteSeriesDataComplete, so that
                // handler receives the completion of each of these writes.
                FpDownLoad.WriteSeriesDataComplete += FpDownLoad_WriteSeriesDataComplete;
                FpDownLoadSetValue = new FatekProtocol();
                FpDownLoadSetValue.WriteSeriesDataComplete += FpDownLoad_WriteSeriesDataComplete;
                FpDownLoadSpeed2 = new FatekProtocol();
                FpDownLoadSpeed2.WriteSeriesDataComplete += FpDownLoad_WriteSeriesDataComplete;
                FpDownLoadSpeed3 = new FatekProtocol();
                FpDownLoadSpeed3.WriteSeriesDataComplete += FpDownLoad_WriteSeriesDataComplete;
                FpDownLoadInch = new FatekProtocol();
                FpDownLoadInch.WriteSeriesDataComplete += FpDownLoad_WriteSeriesDataComplete;
                FpDownLoadDrop = new FatekProtocol();
                FpDownLoadDrop.WriteSeriesDataComplete += FpDownLoad_WriteSeriesDataComplete;
                FpDownLoadOverproof = new FatekProtocol();
                FpDownLoadOverproof.WriteSeriesDataComplete += FpDownLoad_WriteSeriesDataComplete;
                //下传讯号监控
                DownloadDevice = deviceService.listGroups.Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(d => d.Title == "DownloadHandshake").FirstOrDefault();
                RNDownloadDevice = new ReceiveNotify(DownloadDevice, deviceService.IP, deviceService.Port, deviceService.StationNo, "0");
                RNDownloadDevice.DeviceActionComplete += RNDownloadDevice_DeviceActionComplete;

                #region downLoad Online/Offline
                FpDownLoadON = new FatekProtocol();
                FpDownLoadON.WriteMixedDataComplete += FpDownLoadON_WriteMixedDataComplete;
                FpDownLoadOFF = new FatekProtocol();
                FpDownLoadOFF.WriteMixedDataComplete += FpDownLoadOFF_WriteMixedDataComplete;
                #endregion

                #endregion

                #region UpLoad

                //上传接口
                FpUpLoad = new FatekProtocol();
                FpUpLoad.ReadMixedDataComplete += FpUpLoad_ReadMixedDataComplete;

                #region UpLoad Online/offline
                FpUpLoadON = new FatekProtocol();
                FpUpLoadON.WriteMixedDataComplete += FpUpLoadON_WriteMixedDataComplete;
                FpUpLoadOFF = new FatekProtocol();
                FpUpLoadOFF.WriteMixedDataComplete += FpUpLoadOFF_WriteMixedDataComplete;
                #endregion

                //上传讯号监控
                UploadDevice = deviceService.listGroups.Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(d => d.Title == "UploadHandshake").FirstOrDefault();
                RNUploadDevice = new ReceiveNotify(UploadDevice, deviceService.IP, deviceService.Port, deviceService.StationNo, "0");
                RNUploadDevice.DeviceActionComplete += RNUploadDevice_DeviceActionComplete;

                #endregion

                #region 下传状态监视  
                // A ReadMoreMonitor watches the signal point and its handshake point together,
                // raising DeviceChange for this pair under one subscription.
                RMMDownloadSignal_Handshake = new ReadMoreMonitor(StationName, new string[] { "DownloadSignal", "DownloadHandshake" });
                RMMDownloadSignal_Handshake.DeviceChange += RMMDownloadSignal_Handshake_DeviceChange;

                RMMUploadSignal_Handshake = new ReadMoreMonitor(StationName, new string[] { "UploadSignal", "UploadHandshake" });
                RMMUploadSignal_Handshake.DeviceChange += RMMUploadSignal_Handshake_DeviceChange;

                #endregion

                #region PC Rest Signal

                RMPLCRest = new ReadMonitor(StationName, "PLCRest");
                RMPLCRest.DeviceChange += RMPLCRest_DeviceChange;
                //PC 要求
                FpPCRest = new FatekProtocol();
                FpPCRest.WriteSeriesDataComplete += FpPCRest_WriteSeriesDataComplete;

                //PC 取消要求
                FpPCUnRest = new FatekProtocol();
                FpPCUnRest.WriteSeriesDataComplete += FpPCUnRest_WriteSeriesDataComplete;
                #endregion

                #region 重量數据

                FpRealTimeWeighing = new FatekProtocol();
                FpRealTimeWeighing.ReadSeriesDataComplete += FpRealTimeWeighing_ReadSeriesDataComplete;

                #endregion
                #region 料桶狀態資料

                FpRealTimeMeasurement = new FatekProtocol();
                FpRealTimeMeasurement.ReadSeriesDataComplete += FpRealTimeMeasurement_ReadSeriesDataComplete;
                #endregion

                #region 網路
                FpConnectionStatus = new FatekProtocol();
                FpConnectionStatus.LoopBackComplete += FpConnectionStatus_LoopBackComplete;
                #endregion

                #region 警報 Alarm
                FpAlarm = new FatekProtocol();
                FpAlarm.ReadSeriesDataComplete += FpAlarm_ReadSeriesDataComplete;
                #endregion

                #region RMPLCRUNNING

                RMPLCRUNNING = new ReadMonitor(StationName, "PLCRUNNING");
                RMPLCRUNNING.DeviceChange += RMPLCRUNNING_DeviceChange;
                #endregion

                #region PCManual

                RMPLCManual = new ReadMonitor(StationName, "PLCManual");
                RMPLCManual.DeviceChange += RMPLCManual_DeviceChange; ;

                #endregion

                #region PCAuto
                RMPLCAuto = new ReadMonitor(StationName, "PLCAUTO");
                RMPLCAuto.DeviceChange += RMPLCAuto_DeviceChange;
                #endregion

                #region AutoManual
                FpAutoManual = new FatekProtocol();
                FpAutoManual.WriteSeriesDataComplete += FpAutoManual_WriteSeriesDataComplete;
                #endregion

                #region PC Alarm
                FpPCAlarmON = new FatekProtocol();
                FpPCAlarmON.WriteSeriesDataComplete += FpPCAlarmON_WriteSeriesDataComplete;
                FpPCAlarmOFF = new FatekProtocol();
                FpPCAlarmOFF.WriteSeriesDataComplete += FpPCAlarmOFF_WriteSeriesDataComplete;
                #endregion

                #region 启动设备

                // The DeviceStartup and DeviceReset groups each drive a MasterNotify. Their
                // completion handlers move MState to RUNNING and to IDLE.
                StartupGroup = deviceService.listGroups.Where(g => g.Name == "DeviceStartup").FirstOrDefault();
                MNStartup = new MasterNotify(StartupGroup, deviceService.IP, deviceService.Port, deviceService.StationNo);
                MNStartup.DeviceActionComplete += MNStartup_DeviceActionComplete;

                ResetGroup = deviceService.listGroups.Where(g => g.Name == "DeviceReset").FirstOrDefault();
                MNReset = new MasterNotify(ResetGroup, deviceService.IP, deviceService.Port, deviceService.StationNo);
                MNReset.DeviceActionComplete += MNReset_DeviceActionComplete;
                #endregion

                FpSystemReset = new FatekProtocol();
                FpSystemReset.WriteMixedDataComplete += FpSystemReset_WriteMixedDataComplete;


                FpPauseON = new FatekProtocol();
                FpPauseON.WriteSeriesDataComplete += FpPauseON_WriteSeriesDataComplete;

                FpPauseOFF = new FatekProtocol();
                FpPauseOFF.WriteSeriesDataComplete += FpPauseOFF_WriteSeriesDataComplete;

                #region 偵測PLC連線通道-PingTask
                // The four calls run one after another on a pool thread, so each reader starts
                // only after the previous call returns. The task is not awaited, and construction
                // continues at once.
                Task pingTask = new Task(() =>
                {
                    TestPLCState();
                    GetRealTimeWeighing();

                    GetRealTimeMeasurement();
                    GetRealTimeAlarm();
                });
                pingTask.Start();
                #endregion
                #region 下傳
                // This task writes the download offline signal, and the next one writes the upload
                // offline signal. None of the tasks started here are awaited, so their order
                // relative to each other is not fixed.
                Task uploadTask = new Task(() =>
                {
                    WriteFpDownLoadOFF();
                });
                uploadTask.Start();
                #endregion
                #region 上傳
                Task downloadTask = new Task(() =>
                {
                    WriteFpUpLoadOFF();
                });
                downloadTask.Start();
                #endregion

                #region Initial SystemReady
                //设定完成讯号
                Task readyTask = new Task(() =>
                {
                    // Writes "0" to the system-ready signal at startup.
                    WriteSysteReady("0");
                });
                readyTask.Start();
                
                #endregion

                #region 防呆開關
                Task foolProofingTask = new Task(() =>
                        {
                            // Sends "1" when fool-proofing is enabled in SysteSetting, otherwise
                            // "0".
                            FoolProofing(SysteSetting.FoolProofing ? "1" : "0");
                        });
                foolProofingTask.Start(); 
                #endregion
                #region 復歸LightTower
                Task pcrestTask = new Task(() =>
                {
                    FpPCRestON();
                });
                pcrestTask.Start();
                #endregion

                // Reached only when every step above succeeds.
                // FpSystemReset_WriteMixedDataComplete later changes it to MeteringDefault.
                meteringControl = MeteringControl.DifferentMeasurementInBarrel;


            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.ERROR);
            }
        }
        private void RMPLCRUNNING_DeviceChange(string PointAddress, string PointValue)
        {
        }
        #region 啟動設備

        /// <summary>
        /// Only starts the action. The outcome arrives later on MNStartup_DeviceActionComplete, so
        /// MState is not yet RUNNING when this returns.
        /// </summary>
        private void StartupRun()
        {
            try
            {
                if (MNStartup != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("设备启动讯号");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.DEBUG);

                    MNStartup.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.ERROR);
            }
        }
        private void MNStartup_DeviceActionComplete(string ActionEventArgs)
        {

            try
            {
                arrLog = new ArrayList();
                arrLog.Add("设备启动Complete");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.DEBUG);

                // The completion may be raised off the UI thread, so MState is set through the
                // button's dispatcher. Invoke blocks the raising thread until the assignment has
                // run on the UI thread.
                this.btnStart.Dispatcher.Invoke(new Action(delegate { MState = StateMachine.RUNNING; }));
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.ERROR);
            }
        }
        #endregion

        #region 設備復歸

        /// <summary>
        /// Public entry point for the PC reset button. Its log line is written only when the
        /// request passes the RunningState check.
        /// </summary>
        public void PCRest()
        {
            if (RunningState != StateMachine.Error)
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 点击 复归信号");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.DEBUG);

                SystemReset();
            }
        }

        /// <summary>
        /// Runs synchronously: the calling thread is blocked for up to about 3 seconds while the
        /// write completion is awaited. The rest of the reset happens in the completion handler,
        /// not here.
        /// </summary>
        private void SystemReset()
        {


            try
            {
                // Cleared before the write so that only this attempt's completion can set it
                // again; the wait loop below and the timeout check both read this flag.
                isSystemReset = false;

                //PC 对PLC讯号 让料斗全关闭

                #region 系统重置

                Group group = deviceService.listGroups.Where(g => g.Name == "SystemReset").FirstOrDefault();
                // Builds one row per device in the group, holding its address and "0". With three
                // devices the array is 3×2, and all three points are written in a single
                // mixed-data command.
                string[,] values = new string[group.listDevices.Count, 2];
                for (int index = 0; index < group.listDevices.Count; index++)
                {
                    values[index, 0] = group.listDevices[index].IO_Address;
                    values[index, 1] = "0";
                }
                // The port is stored as text and parsed here, so a non-numeric port throws before
                // the write.
                FpSystemReset.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WriteMixData, values);

                //3秒时间
                Task sleepTask = new Task(() =>
                {

                    // Thirty checks 100 ms apart give the 3-second limit, and the loop returns as
                    // soon as the flag is set. If the completion arrives after 450 ms, the sixth
                    // check sees it and the wait ends after about 500 ms.
                    for (int index = 0; index < (3 * 1000) / 100; index++)
                    {
                        if (isSystemReset)
                        {
                            return;
                        }

                        System.Threading.Thread.Sleep(100);
                    }


                });
                // Wait blocks until the polling task finishes, so the flag check below sees the
                // result of the whole wait. Dispose is called only after the task has completed.
                sleepTask.Start();
                sleepTask.Wait();
                sleepTask.Dispose();

                // If no write completion arrived within 3 seconds, the timeout is logged and the
                // reset is not repeated here; the operator can trigger it again.
                if (!isSystemReset)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("系统复位 写入超时");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.DEBUG);
                }
                else
                {
                    return;
                }

                #endregion
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.ERROR);
            }

        }

        /// <summary>
        /// Sets the flag first, so SystemReset's wait ends without waiting for the reinitialization
        /// below. A completion that arrives after the 3-second timeout has already been logged
        /// still runs the full reset and ResetRun. Work order, channel queue, command list,
        /// metering mode and current work order are all cleared before UpdateQueue and ResetRun.
        /// </summary>
        private void FpSystemReset_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isSystemReset = true;
                //设备of备用初始化
                LoadDeviceXml.InitDevice();
                UpdateRestWorkOrderNo();
                InitScaleQueue_ChannelNO();
                listWorkCommandModels.Clear();

                meteringControl = MeteringControl.MeteringDefault;

                RealTimeValue.CurrentWorkOrderNo = "";
                UpdateQueue();

                ResetRun();
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.ERROR);
            }
        }

        /// <summary>
        /// Last link of the reset chain. MNReset_DeviceActionComplete sets MState to IDLE once the
        /// device reset action completes.
        /// </summary>
        private void ResetRun()
        {
            try
            {
                if (MNReset != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("设备重启讯号");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.DEBUG);

                    MNReset.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.ERROR);
            }
        }
        private void MNReset_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("设备重启Complete");
                global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.DEBUG);

                this.btnStart.Dispatcher.Invoke(new Action(delegate { MState = StateMachine.IDLE; }));
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.ERROR);
            }
        }
        #endregion

        /// <summary>
        /// Reacts only when the point turns "1"; any other value is ignored. The mode therefore
        /// changes only when one of the auto or manual points turns on.
        /// </summary>
        private void RMPLCAuto_DeviceChange(string PointAddress, string PointValue)
        {
            try
            {
                if (PointValue == "1")
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PLC 自动信号 ON");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.DEBUG);

                    showButton(1);
                    runningType = RunningType.AUTO;
                    RealTimeValue.AutoManualNotify.AutoModel = true;
                }

            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.ERROR);
            }

        }

        /// <summary>
        /// Manual counterpart of the auto handler. It sets AutoModel false and shows layout 2, and
        /// logs only after the state and buttons are updated.
        /// </summary>
        private void RMPLCManual_DeviceChange(string PointAddress, string PointValue)
        {
            try
            {
                if (PointValue == "1")
                {
                    runningType = RunningType.Manual;
                    RealTimeValue.AutoManualNotify.AutoModel = false;
                    showButton(2);


                    arrLog = new ArrayList();
                    arrLog.Add("PLC 手动信号 ON");
                    global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.DEBUG);
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.ERROR);
            }
        }
    }
}
