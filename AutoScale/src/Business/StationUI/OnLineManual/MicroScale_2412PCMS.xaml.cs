/*
 * A WPF control that drives a PLC-connected weighing station. The constructor reads the barrel
 * count, loads the device configuration, and finds this station's device service and printer
 * entries by station name. It then creates one FatekProtocol client or point monitor per PLC
 * operation, binds each one's completion or change event to its own handler, and starts background
 * tasks for polling and initial handshake writes. A reset goes from PCRest to SystemReset, which
 * writes zeros and waits for FpSystemReset_WriteMixedDataComplete; that handler clears the queues
 * and calls ResetRun, and the device-reset completion sets MState to IDLE. The startup completion
 * sets MState to RUNNING, and the auto/manual monitors switch runningType and the buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using AutoScale.BLL.Forms;
using AutoScale.Business.PropertyUI;
using Common;
using AutoScale.Business.Common.File;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.Common.Device;
using DeviceService.NetWork.ReceiveEvent;
using AutoScale.Model;
using DeviceService;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// MicroScale_2412PCMS.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScale_2412PCMS : UserControl
    {
        #region 属性
        /// <summary>
        /// 进入运行状态
        /// </summary>
        public StateMachine RunningState = StateMachine.Error;

        /// <summary>
        /// Key used to select the device service, the print entries and every
        /// ReadMonitor/MasterMonitor of this station; the constructor assigns the same value again.
        /// </summary>
        private string StationName = "MMicroScale2412";
        /// <summary>
        /// Default of 24 barrels; the constructor replaces it with the parsed machine type.
        /// </summary>
        private int BarrelNum = 24;
        /// <summary>
        /// 是否是外部投料
        /// </summary>
        private bool isOutsideWeighing = false;
        /// <summary>
        /// 日志
        /// </summary>
        private ArrayList arrLog = new ArrayList();

        /// <summary>
        /// 配方模型
        /// </summary>
        private List<FormulaModel> fms = new List<FormulaModel>();
        /// <summary>
        /// 配方
        /// </summary>
        private List<WeighingModel> listFormulas = new List<WeighingModel>();
        /// <summary>
        /// 工单BLL
        /// </summary>
        private B_WorkOrder b_WorkOrder = new B_WorkOrder();
        /// <summary>
        /// 物料记录BLL
        /// </summary>
        private B_WeighingRecord b_WeighingRecord = new B_WeighingRecord();
        /// <summary>
        /// 转换帮助类
        /// </summary>
        private ConvertHelper<FormulaModel> chFormulaModel = new ConvertHelper<FormulaModel>();
        /// <summary>
        /// 文件类
        /// </summary>
        private FileFunction ff = new FileFunction();
        /// <summary>
        /// PC系统复位信号 TRUE/FALSE
        /// </summary>
        private bool isSystemReset = true;
        /// <summary>
        /// PLC 自动手动信号   手动状态   TRUE/FALSE
        /// </summary>
        private bool isAutoManual = true;
        /// <summary>
        /// PC复归信号   ON/OFF 新   新   2015/1/21
        /// </summary>
        private bool RestON = false;
        /// <summary>
        /// /// PC复归信号   ON/OFF  新   新   2015/1/21
        /// </summary>
        private bool RestOFF = false;
        /// <summary>
        /// PC下载握手 ON/OFF
        /// </summary>
        private bool isDownLoadON = false;
        /// <summary>
        /// PC下载握手 ON/OFF   下载用户名和密码
        /// </summary>
        private bool isFormula = true;
        /// <summary>
        /// PC下载握手 ON/OFF
        /// </summary>
        private bool isDownLoadOFF = false;
        /// <summary>
        /// PC上传握手 ON
        /// </summary>
        private bool isFpUpLoadON = false;
        /// <summary>
        /// PC上传握手 OFF
        /// </summary>
        private bool isFpUpLoadOFF = false;
        /// <summary>
        /// 是否是称量数据信号
        /// </summary>
        private bool isWeighingData = false;
        /// <summary>
        /// PC系统准备信号 ON/OFF
        /// </summary>
        private bool isReady = false;
        /// <summary>
        /// PC状态量 SV/PV
        /// </summary>
        private bool isState = false;
        /// <summary>
        /// PC连线状态 0/1
        /// </summary>
        private bool isCurrentConnection = false;
        /// <summary>
        /// 休眠时间
        /// </summary>
        private int sleepTime = 0;
        /// <summary>
        /// PLC暂停上料信号   预设  ON
        /// </summary>
        private bool isPauseON = true;
        /// <summary>
        /// PLC暂停上料信号   预设  OFF
        /// </summary>
        private bool isPauseOFF = true;
        /// <summary>
        /// PC报警状态信号  预设  ON
        /// </summary>
        private bool isPCAlarmON = true;
        /// <summary>
        /// PC报警状态信号  预设  OFF
        /// </summary>
        private bool isPCAlarmOFF = true;
        /// <summary>
        /// 防呆
        /// </summary>
        private bool isFoolProofing = false;

        private bool isam = false;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public MicroScale_2412PCMS()
        {
            // Runs outside the try block, so an exception from building the XAML tree is not
            // caught or logged by the handler below.
            InitializeComponent();
            try
            {
                StationName = "MMicroScale2412";
                // int.Parse throws on a non-numeric MachineType, which jumps to the catch block
                // and skips every later setup step, including the PLC clients and background
                // tasks.
                BarrelNum = int.Parse(SysteSetting.MachineType);
                // Values below 4 fall back to 24: MachineType "2" gives 24 barrels, while "12"
                // stays 12.
                if (BarrelNum < 4)
                {
                    BarrelNum = 24;
                }
                // arrLog is replaced by a new list for each log entry rather than cleared, so each
                // WriteReadmeLog call gets only the lines added just before it.
                arrLog = new ArrayList();
                arrLog.Add("程序启动");
                arrLog.Add("磅秤料桶数量：" + BarrelNum.ToString());
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.AUTOMATION);
                // Runs before the lookups below because they read LoadDeviceXml.listDeviceServices
                // and printBarcodes, which this call fills.
                LoadDeviceXml.InitDevice();
                showButton(0);
                InitScaleQueue_ChannelNO();//初始化机种料桶
                // FirstOrDefault gives null when no service carries StationName; the null check
                // further down stops setup in that case.
                deviceService = LoadDeviceXml.listDeviceServices.Where(N => N.Name == StationName).FirstOrDefault();
                printService = LoadDeviceXml.printBarcodes.Where(sn => sn.StationName == StationName).FirstOrDefault();
                // The error printer entry is found under the station name with "Error" appended,
                // e.g. "MMicroScale2412Error".
                printErrorService = LoadDeviceXml.printBarcodes.Where(sn => sn.StationName == StationName + "Error").FirstOrDefault();
                // The 2D barcode printer is used only when barcode creation is enabled and the
                // upper-cased factory code equals Mtd.FactoryCode2DBarcode; in every other case
                // the printer is keyed by StationName.
                if (SysteSetting.CreateBarcode && SysteSetting.FactoryCode.ToUpper() == Mtd.FactoryCode2DBarcode)
                    barcodePrinter = new BarcodePrint.Printer("MMicroScale012DBarcode");
                else
                    barcodePrinter = new BarcodePrint.Printer(StationName);

                // Returning here leaves every PLC client, monitor and MasterNotify field
                // unassigned and starts no background task; the null checks in StartupRun and
                // ResetRun allow for this.
                if (printService == null || deviceService == null)
                    return;
                // Each FatekProtocol below serves one kind of request, and its completion event
                // goes to a dedicated handler, so a response is routed by which instance raised
                // it.
                MMReadPLC = new MasterMonitor(StationName);
                FpSystemReady = new FatekProtocol();
                FpSystemReady.WriteSeriesDataComplete += new PLCRespondHandler(FpSystemReady_WriteSeriesDataComplete);
                FpFoolProofing = new FatekProtocol();
                FpFoolProofing.WriteSeriesDataComplete += new PLCRespondHandler(FpFoolProofing_WriteSeriesDataComplete);
                FpDownLoad = new FatekProtocol();
                FpDownLoad.WriteSeriesDataComplete += new PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
                FpDownLoadSetValue = new FatekProtocol();
                // The set-value, speed, inch, drop and overproof writers all report through
                // FpDownLoad_WriteSeriesDataComplete, but via WriteMixedDataComplete, while
                // FpDownLoad itself uses WriteSeriesDataComplete.
                FpDownLoadSetValue.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
                FpDownLoadSpeed2 = new FatekProtocol();
                FpDownLoadSpeed2.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
                FpDownLoadSpeed3 = new FatekProtocol();
                FpDownLoadSpeed3.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
                FpDownLoadInch = new FatekProtocol();
                FpDownLoadInch.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
                FpDownLoadDrop = new FatekProtocol();
                FpDownLoadDrop.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
                FpDownLoadOverproof = new FatekProtocol();
                FpDownLoadOverproof.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
                // If the "Interaction" group is absent, FirstOrDefault returns null and reading
                // listDevices throws; the catch logs it and the rest of setup is skipped.
                DownloadDevice = deviceService.listGroups.Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(d => d.Title == "DownloadHandshake").FirstOrDefault();
                // The notifier receives the service's IP, Port and StationNo as stored, plus the
                // literal "0"; its completion goes to RNDownloadDevice_DeviceActionComplete.
                RNDownloadDevice = new ReceiveNotify(DownloadDevice, deviceService.IP, deviceService.Port, deviceService.StationNo, "0");
                RNDownloadDevice.DeviceActionComplete += new ReceiveNotify.DeviceActionEventArgs(RNDownloadDevice_DeviceActionComplete);
                FpDownLoadON = new FatekProtocol();
                FpDownLoadON.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoadON_WriteMixedDataComplete);
                FpDownLoadOFF = new FatekProtocol();
                FpDownLoadOFF.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoadOFF_WriteMixedDataComplete);
                FpUpLoad = new FatekProtocol();
                FpUpLoad.ReadMixedDataComplete += new PLCRespondHandler(FpUpLoad_ReadMixedDataComplete);
                FpUpLoadON = new FatekProtocol();
                FpUpLoadON.WriteMixedDataComplete += new PLCRespondHandler(FpUpLoadON_WriteMixedDataComplete);
                FpUpLoadOFF = new FatekProtocol();
                FpUpLoadOFF.WriteMixedDataComplete += new PLCRespondHandler(FpUpLoadOFF_WriteMixedDataComplete);
                // Same lookup as the download handshake, but for the "UploadHandshake" device of
                // the same group.
                UploadDevice = deviceService.listGroups.Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(d => d.Title == "UploadHandshake").FirstOrDefault();
                RNUploadDevice = new ReceiveNotify(UploadDevice, deviceService.IP, deviceService.Port, deviceService.StationNo, "0");
                RNUploadDevice.DeviceActionComplete += new ReceiveNotify.DeviceActionEventArgs(RNUploadDevice_DeviceActionComplete);
                // ReadMoreMonitor watches the signal and its handshake point together and raises a
                // single DeviceChange handler for both.
                RMMDownloadSignal_Handshake = new ReadMoreMonitor(StationName, new string[] { "DownloadSignal", "DownloadHandshake" });
                RMMDownloadSignal_Handshake.DeviceChange += new ReadMoreMonitor.DeviceChangeEventArgs(RMMDownloadSignal_Handshake_DeviceChange);
                RMMUploadSignal_Handshake = new ReadMoreMonitor(StationName, new string[] { "UploadSignal", "UploadHandshake" });
                RMMUploadSignal_Handshake.DeviceChange += new ReadMoreMonitor.DeviceChangeEventArgs(RMMUploadSignal_Handshake_DeviceChange);
                // ReadMonitor watches one named point of this station; PLCRest, PLCRUNNING,
                // PLCManual and PLCAUTO each get their own instance.
                RMPLCRest = new ReadMonitor(StationName, "PLCRest");
                RMPLCRest.DeviceChange += new ReadMonitor.DeviceChangeEventArgs(RMPLCRest_DeviceChange);
                FpPCRest = new FatekProtocol();
                FpPCRest.WriteSeriesDataComplete += new PLCRespondHandler(FpPCRest_WriteSeriesDataComplete);
                FpPCUnRest = new FatekProtocol();
                FpPCUnRest.WriteSeriesDataComplete += new PLCRespondHandler(FpPCUnRest_WriteSeriesDataComplete);
                FpRealTimeWeighing = new FatekProtocol();
                FpRealTimeWeighing.ReadSeriesDataComplete += new PLCRespondHandler(FpRealTimeWeighing_ReadSeriesDataComplete);
                FpRealTimeMeasurement = new FatekProtocol();
                FpRealTimeMeasurement.ReadMixedDataComplete += new PLCRespondHandler(FpRealTimeMeasurement_ReadMixedDataComplete);
                FpConnectionStatus = new FatekProtocol();
                FpConnectionStatus.LoopBackComplete += new PLCRespondHandler(FpConnectionStatus_LoopBackComplete);
                FpAlarm = new FatekProtocol();
                FpAlarm.ReadSeriesDataComplete += new PLCRespondHandler(FpAlarm_ReadSeriesDataComplete);
                RMPLCRUNNING = new ReadMonitor(StationName, "PLCRUNNING");
                RMPLCRUNNING.DeviceChange += new ReadMonitor.DeviceChangeEventArgs(RMPLCRUNNING_DeviceChange);
                RMPLCManual = new ReadMonitor(StationName, "PLCManual");
                RMPLCManual.DeviceChange += new ReadMonitor.DeviceChangeEventArgs(RMPLCManual_DeviceChange);
                RMPLCAuto = new ReadMonitor(StationName, "PLCAUTO");
                RMPLCAuto.DeviceChange += new ReadMonitor.DeviceChangeEventArgs(RMPLCAuto_DeviceChange);
                FpAutoManual = new FatekProtocol();
                FpAutoManual.WriteSeriesDataComplete += new PLCRespondHandler(FpAutoManual_WriteSeriesDataComplete);
                FpPCAlarmON = new FatekProtocol();
                FpPCAlarmON.WriteSeriesDataComplete += new PLCRespondHandler(FpPCAlarmON_WriteSeriesDataComplete);
                FpPCAlarmOFF = new FatekProtocol();
                FpPCAlarmOFF.WriteSeriesDataComplete += new PLCRespondHandler(FpPCAlarmOFF_WriteSeriesDataComplete);
                // The DeviceStartup and DeviceReset groups feed MasterNotify objects, which
                // StartupRun and ResetRun trigger; their completions set MState to RUNNING or
                // IDLE.
                StartupGroup = deviceService.listGroups.Where(g => g.Name == "DeviceStartup").FirstOrDefault();
                MNStartup = new MasterNotify(StartupGroup, deviceService.IP, deviceService.Port, deviceService.StationNo);
                MNStartup.DeviceActionComplete += new MasterNotify.DeviceActionEventArgs(MNStartup_DeviceActionComplete);
                ResetGroup = deviceService.listGroups.Where(g => g.Name == "DeviceReset").FirstOrDefault();
                MNReset = new MasterNotify(ResetGroup, deviceService.IP, deviceService.Port, deviceService.StationNo);
                MNReset.DeviceActionComplete += new MasterNotify.DeviceActionEventArgs(MNReset_DeviceActionComplete);
                FpSystemReset = new FatekProtocol();
                FpSystemReset.WriteMixedDataComplete += new PLCRespondHandler(FpSystemReset_WriteMixedDataComplete);
                FpPauseON = new FatekProtocol();
                FpPauseON.WriteSeriesDataComplete += new PLCRespondHandler(FpPauseON_WriteSeriesDataComplete);
                FpPauseOFF = new FatekProtocol();
                FpPauseOFF.WriteSeriesDataComplete += new PLCRespondHandler(FpPauseOFF_WriteSeriesDataComplete);

                // The four pollers run one after another on a single task, so each starts only
                // after the previous one returns.
                Task TestPLC = new Task(() => { TestPLCState(); GetRealTimeWeighing(); GetRealTimeMeasurement(); GetRealTimeAlarm(); });
                TestPLC.Start();
                // This task and the ones below are started without being awaited. They run
                // alongside one another and the rest of the constructor in no fixed order, and
                // exceptions thrown inside them do not reach this catch block.
                Task ClearDownLoad = new Task(() => { WriteFpDownLoadOFF(); });
                ClearDownLoad.Start();
                Task ClearUpLoad = new Task(() => { WriteFpUpLoadOFF(); });
                ClearUpLoad.Start();
                // Writes "0" through WriteSysteReady at startup.
                Task WSReady = new Task(() => { WriteSysteReady("0"); });
                WSReady.Start();
                // Passes "1" when SysteSetting.FoolProofing is on and "0" otherwise.
                Task WFoolProofing = new Task(() => { FoolProofing(SysteSetting.FoolProofing ? "1" : "0"); });
                WFoolProofing.Start();
                Task PCRest = new Task(() => { FpPCRestON(); });
                PCRest.Start();

                // Reached only when every earlier step succeeded; the reset handler later sets
                // MeteringDefault.
                meteringControl = MeteringControl.DifferentMeasurementInBarrel;
            }
            catch (Exception ex)
            {
                // After an exception the control stays partially built: fields assigned before the
                // failing line are set, and later ones stay null.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        #endregion

        #region PLC运行信号回调
        void RMPLCRUNNING_DeviceChange(string PointAddress, string PointValue)
        {
        }
        #endregion

        #region Startup/DeviceRun
        /// <summary>
        /// 设备启动
        /// </summary>
        void StartupRun()
        {
            // MNStartup is null whenever setup returned or failed before the startup group was
            // read, so the call is skipped instead of throwing.
            try
            {
                if (MNStartup != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("设备启动讯号");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.AUTOMATION);
                    MNStartup.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        void MNStartup_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("设备启动Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.AUTOMATION);

                // MState is set through btnStart's dispatcher, so the assignment runs on the UI
                // thread whichever thread raised the completion.
                btnStart.Dispatcher.Invoke(new Action(delegate { MState = StateMachine.RUNNING; }), null);//自动运行
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        #endregion

        #region PC 复归操作
        /// <summary>
        /// PC 复归操作
        /// </summary>
        public void PCRest()
        {
            // Reset is ignored while RunningState equals Error, which is its initial value.
            if (RunningState == StateMachine.Error)
                return;
            arrLog = new ArrayList();
            arrLog.Add("PC 点击 复归信号");
            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.AUTOMATION);
            SystemReset();
        }
        #endregion

        #region SystemReset/MSReset/DeviceRest
        /// <summary>
        /// 系统复位  
        /// </summary>
        void SystemReset()
        {
            try
            {
                // Cleared before the write so that the wait loop below can only be ended by the
                // completion of this write; the completion handler sets it back to true.
                isSystemReset = false;
                // A missing "SystemReset" group makes resetGroup null, and the Count access throws
                // into the catch block, so nothing is written.
                Group resetGroup = deviceService.listGroups.Where(g => g.Name == "SystemReset").FirstOrDefault();
                // Builds one row per device, with the IO address in column 0 and "0" in column 1;
                // a group of 3 devices gives three {address, "0"} rows.
                string[,] setValue = new string[resetGroup.listDevices.Count, 2];
                for (int i = 0; i < resetGroup.listDevices.Count; i++)
                {
                    setValue[i, 0] = resetGroup.listDevices[i].IO_Address;
                    setValue[i, 1] = "0";
                }
                // The completion handler does the real reset work: queue clearing, MS reset and
                // the device reset. The code after this call only waits for that handler and
                // logs a timeout.
                FpSystemReset.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.MY, setValue);
                // Time.Wait blocks the calling thread until the polling task ends, so PCRest
                // returns at most about three seconds later.
                using (Task Time = new Task(() =>
                {
                    // i runs from 0 to 29 (29*100 < 3000, 30*100 does not), giving at most 30
                    // sleeps of 100 ms, about 3 s; the loop leaves early once isSystemReset is
                    // true.
                    for (int i = 0; i * 100 < 3000; i++)
                    {
                        if (isSystemReset)//写入复位成功 退出 for循环
                            return;
                        System.Threading.Thread.Sleep(100);
                    }
                }))
                {
                    Time.Start();
                    Time.Wait();
                }
                // If no completion came within the window, the timeout is logged and the reset is
                // not repeated here; the operator can trigger it again.
                if (isSystemReset == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("系统复位 写入超时");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.AUTOMATION);
                }
                else
                    return;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// 系统复位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        void FpSystemReset_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Set first so that the wait in SystemReset can end while the slower steps below
                // run. If one of those steps throws, the later steps, including ResetRun, are
                // skipped, and no timeout is logged.
                isSystemReset = true;
                // Reloads the device configuration before the queues are rebuilt, so
                // InitScaleQueue_ChannelNO and UpdateQueue work from fresh settings.
                LoadDeviceXml.InitDevice();//重新初始化  配置文件
                UpdateRestWorkOrderNo();
                InitScaleQueue_ChannelNO();
                // Pending work commands are dropped before the metering mode returns to
                // MeteringDefault, so no old command runs under the new mode.
                listWorkCommandModels.Clear();
                meteringControl = MeteringControl.MeteringDefault;
                // MS state is cleared before UpdateQueue, and the device reset is sent last, after
                // all in-memory state is reset.
                MSReset();
                UpdateQueue();
                // Its completion, MNReset_DeviceActionComplete, moves MState to IDLE.
                ResetRun();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }

        /// <summary>
        /// 复归MS
        /// </summary>
        void MSReset()
        {
            try
            {
                // Clears both completion barcode lists and the MS scheduling queue; if any step
                // throws, the remaining clears are skipped and the exception is only logged.
                listWorkOrderCompletionBarcodeModels.Clear();
                listMSWorkOrderCompletionBarcodeModels.Clear();
                qMSScaleSchedulingModels.Clear();
                // The current sub work order number and both notify lists on RealTimeValue_2412MS
                // are cleared as well.
                RealTimeValue_2412MS.CurrentWorkOrderNo = "";//子工单更改为空
                RealTimeValue_2412MS.listMSWorkOrderNotifys.Clear();
                RealTimeValue_2412MS.listWorkOrderNotifys.Clear();
                // This disposes CurrentState on ManualScalePCMS.CurrentWorkOrder, state held by
                // ManualScalePCMS rather than by this control.
                AutoScale.Business.StationUI.OnLineManual.ManualScalePCMS.CurrentWorkOrder.CurrentState.Dispose();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        /// <summary>
        /// 设备复位
        /// </summary>
        void ResetRun()
        {
            try
            {
                // MNReset is only assigned when constructor setup reached the DeviceReset group;
                // otherwise no reset signal is sent.
                if (MNReset != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("设备重启讯号");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.AUTOMATION);
                    MNReset.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        void MNReset_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("设备重启Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.AUTOMATION);

                // Runs on the UI thread through the dispatcher, as in the startup completion, but
                // sets IDLE instead of RUNNING.
                btnStart.Dispatcher.Invoke(new Action(delegate { MState = StateMachine.IDLE; }), null);//空闲状态
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        #endregion

        #region PLC 自动手动回调
        /// <summary>
        /// PLC 自动模式
        /// </summary>
        /// <param name="PointAddress"></param>
        /// <param name="PointValue"></param>
        void RMPLCAuto_DeviceChange(string PointAddress, string PointValue)
        {
            try
            {
                // Only a value of "1" is acted on; a change to "0" is ignored, so leaving auto
                // mode shows up only through the manual point's handler.
                if (PointValue == "1")
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PLC 自动信号 ON");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.AUTOMATION);
                    // showButton takes 1 here, 2 in the manual handler and 0 at construction.
                    showButton(1);
                    runningType = RunningType.AUTO;
                    RealTimeValue_2412MS.AutoManualNotify.AutoModel = true;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }

        /// <summary>
        /// PLC 手动模式
        /// </summary>
        /// <param name="PointAddress"></param>
        /// <param name="PointValue"></param>
        void RMPLCManual_DeviceChange(string PointAddress, string PointValue)
        {
            try
            {
                // Mirrors the auto handler: on "1" it sets runningType to Manual, sets AutoModel
                // to false and calls showButton(2); other values change nothing.
                if (PointValue == "1")
                {
                    runningType = RunningType.Manual;
                    RealTimeValue_2412MS.AutoManualNotify.AutoModel = false;
                    showButton(2);
                    arrLog = new ArrayList();
                    arrLog.Add("PLC 手动信号 ON");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.AUTOMATION);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Exception);
            }
        }
        #endregion
    }
}
