/*
 * Sets up and runs a scale station control. The constructor reads the barrel count and loads the
 * device configuration, then looks up this station's device and print services. It creates one PLC
 * protocol or monitor object per signal, wires each to its completion or change handler, and
 * starts background tasks that poll the PLC and write the initial handshake, ready, fool-proofing
 * and PC-reset signals. A PC reset goes from PCRest to SystemReset, which writes zero to every
 * point of the SystemReset group and waits for the write to complete. The completion handler then
 * clears the queues, commands, metering mode and shared work order number and triggers the
 * device-reset group. PLC auto and manual signals switch runningType, the shared auto flag and the
 * visible buttons, and MState is only assigned through btnStart's Dispatcher.
 */
using AutoScale.Business.Common.Device;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.Common.File;
using DeviceService.NetWork.ReceiveEvent;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using AutoScale.BLL;
using AutoScale.BLL.Forms;
using AutoScale.BarcodePrint;
using System.Collections;
using System.Threading.Tasks;
using DeviceService;
using System.ComponentModel;
using System.Windows.Threading;
using System.Threading;
using Common;
using AutoScale.Business.PropertyUI;
namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// SMicroScale.xaml 的交互逻辑
    /// </summary>
    public partial class SMicroScale : UserControl
    {
        #region  [属性]
        /// <summary>
        /// Starts as Error; PCRest ignores every reset request while the state is still Error.
        /// </summary>
        public StateMachine RunningState
            = StateMachine.Error;
        #endregion

        #region [全局参数]
        /// <summary>
        /// 站点名
        /// </summary>
        private string StationName = "";

        /// <summary>
        /// 料桶数量
        /// </summary>
        private int BarrelNum = 12;

        /// <summary>
        /// 秤位数量
        /// </summary>
        private int ScaleNum = 12;

        /// <summary>
        /// Scratch list for log lines; each logging step replaces it with a new ArrayList, fills it
        /// and hands it to WriteReadmeLog, so it is shared by every handler that logs.
        /// </summary>
        private ArrayList arrLog = new ArrayList();
        /// <summary>
        /// 配方信息缓存
        /// </summary>
        List<FormulaModel> fms = new List<FormulaModel>();

        private List<WeighingModel> listFormulas = new List<WeighingModel>();            //订单原材料
        private B_WorkOrder b_WorkOrder = new B_WorkOrder();                         //工单表
        private B_WeighingRecord b_WeighingRecord = new B_WeighingRecord();             //称重实绩表

        private ConvertHelper<FormulaModel> chFormulaModel = new ConvertHelper<FormulaModel>();

        private FileFunction ff = new FileFunction();       //文件读写

        /// <summary>
        /// Starts true, meaning no reset is waiting for its write confirmation.
        /// </summary>
        private bool isSystemReset = true;                  //复归
        private bool isAutoManual = true;
        private bool RestON = false;                        //复归ON
        private bool RestOFF = false;                       //复归OFF

        private bool isDownLoadON = false;                  //下载配方ON
        private bool isFormula = true;                  //如果配方不存在，写入0XFF通讯失败
        private bool isDownLoadOFF = false;                 //下载配方OFF

        private bool isFpUpLoadON = false;                  //上传配方ON
        private bool isFpUpLoadOFF = false;                 //上传配方OFF

        private bool isWeighingData = false;                //数据是否取完

        private bool isReady = false;                       //是否就绪
        private bool isState = false;                       //获取PLC的工作状态是否为运行

        private bool isCurrentConnection = false;           //是否有配方
        private int sleepTime = 0;                          //消除抖动

        private bool isPauseON = true;                      //PC手动暂停ON
        private bool isPauseOFF = true;                     //PC手动暂停OFF

        private bool isPCAlarmON = true;                    //PC报警解除ON
        private bool isPCAlarmOFF = true;                   //PC报警解除OFF

        private bool isFoolProofing = false;                //防呆

        private bool isam = false;                    //是否触发切换
        #endregion

        #region [初始化]
        /// <summary>
        /// 初始化
        /// </summary>
        public SMicroScale()
        {
            InitializeComponent();

            try
            {
                // The station name is the key for every lookup below: the device service, both
                // print services (the error printer is this name plus "Error"), the default
                // printer and each PLC monitor.
                StationName = "SMicroScale01";

                // MachineType must be a whole number; if it is not, int.Parse throws and the catch
                // below logs it, skipping the rest of the setup.
                BarrelNum = int.Parse(SysteSetting.MachineType);
                // Out-of-range counts fall back to 12: "8" gives 8, while "3" or "16" both give
                // 12.
                if (BarrelNum < 4 || BarrelNum > 12)
                {
                    BarrelNum = 12;
                }
                // The scale count is set equal to the barrel count, so both log lines below show
                // the same number.
                ScaleNum = BarrelNum;

                arrLog = new ArrayList();
                arrLog.Add("程序启动");
                arrLog.Add("磅秤料桶数量：" + BarrelNum.ToString());
                arrLog.Add("磅秤秤位数量：" + ScaleNum.ToString());
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.LogManual);

                // Loads the configuration before the lookups below, which search
                // LoadDeviceXml.listDeviceServices and printBarcodes.
                LoadDeviceXml.InitDevice();       //加载配置档

                showButton(0);
                // Queues and channel numbers are set up before the device service is looked up;
                // the same call runs again after a system reset.
                InitScaleQueue_ChannelNO();
                //获取当前站点
                deviceService = LoadDeviceXml.listDeviceServices.Where(N => N.Name == StationName).FirstOrDefault();
                printService = LoadDeviceXml.printBarcodes.Where(sn => sn.StationName == StationName).FirstOrDefault();
                printErrorService = LoadDeviceXml.printBarcodes.Where(sn => sn.StationName == StationName+"Error").FirstOrDefault();
                // Only the configured factory code is upper-cased before it is compared with
                // Mtd.FactoryCode2DBarcode; when barcode creation is on and they match, a fixed
                // printer name replaces the station name.
                if (SysteSetting.CreateBarcode && SysteSetting.FactoryCode.ToUpper() == Mtd.FactoryCode2DBarcode)
                    barcodePrinter = new Printer("MMicroScale012DBarcode");
                else
                    barcodePrinter = new Printer(StationName);

                // Without a matching print service or device service the constructor ends here,
                // and no protocol objects, monitors or background tasks are assigned by it.
                if (printService == null)
                    return;

                if (deviceService == null)
                    return;


                //PLC----系统监控
                //读取PLC状态
                MMReadPLC = new MasterMonitor(StationName);

                //系统就绪
                FpSystemReady = new FatekProtocol();
                // Each signal gets its own FatekProtocol instance, so every completion event below
                // is tied to exactly one kind of write or read.
                FpSystemReady.WriteSeriesDataComplete += new PLCRespondHandler(FpSystemReady_WriteSeriesDataComplete);

                //防呆
                FpFoolProofing = new FatekProtocol();
                FpFoolProofing.WriteSeriesDataComplete += new PLCRespondHandler(FpFoolProofing_WriteSeriesDataComplete);

                //配方下载
                FpDownLoad = new FatekProtocol();
                FpDownLoad.WriteSeriesDataComplete += new PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                FpDownLoadSetValue = new FatekProtocol();
                // The set-value, speed, inch, drop and overproof writes each have their own
                // instance, but all of them report to the same handler as the recipe download.
                FpDownLoadSetValue.WriteSeriesDataComplete += new PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                FpDownLoadSpeed2 = new FatekProtocol();
                FpDownLoadSpeed2.WriteSeriesDataComplete += new PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                FpDownLoadSpeed3 = new FatekProtocol();
                FpDownLoadSpeed3.WriteSeriesDataComplete += new PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                FpDownLoadInch = new FatekProtocol();
                FpDownLoadInch.WriteSeriesDataComplete += new PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                FpDownLoadDrop = new FatekProtocol();
                FpDownLoadDrop.WriteSeriesDataComplete += new PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                FpDownLoadOverproof = new FatekProtocol();
                FpDownLoadOverproof.WriteSeriesDataComplete += new PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                //下载握手信号
                DownloadDevice = deviceService.listGroups.Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(d => d.Title == "DownloadHandshake").FirstOrDefault();
                // Notifier for the download handshake point, addressed with the station's IP, port
                // and station number; if the Interaction group is missing, FirstOrDefault returns
                // null and the chained call above throws into the catch below.
                RNDownloadDevice = new ReceiveNotify(DownloadDevice, deviceService.IP, deviceService.Port, deviceService.StationNo, "0");
                RNDownloadDevice.DeviceActionComplete += new ReceiveNotify.DeviceActionEventArgs(RNDownloadDevice_DeviceActionComplete);

                FpDownLoadON = new FatekProtocol();
                FpDownLoadON.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoadON_WriteMixedDataComplete);

                FpDownLoadOFF = new FatekProtocol();
                FpDownLoadOFF.WriteMixedDataComplete += new PLCRespondHandler(FpDownLoadOFF_WriteMixedDataComplete);

                //配方上传
                FpUpLoad = new FatekProtocol();
                FpUpLoad.ReadMixedDataComplete += new PLCRespondHandler(FpUpLoad_ReadMixedDataComplete);

                FpUpLoadON = new FatekProtocol();
                FpUpLoadON.WriteMixedDataComplete += new PLCRespondHandler(FpUpLoadON_WriteMixedDataComplete);

                FpUpLoadOFF = new FatekProtocol();
                FpUpLoadOFF.WriteMixedDataComplete += new PLCRespondHandler(FpUpLoadOFF_WriteMixedDataComplete);

                //上传握手信号
                UploadDevice = deviceService.listGroups.Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(d => d.Title == "UploadHandshake").FirstOrDefault();
                // Same pattern for the upload handshake point, with its own completion handler.
                RNUploadDevice = new ReceiveNotify(UploadDevice, deviceService.IP, deviceService.Port, deviceService.StationNo, "0");
                RNUploadDevice.DeviceActionComplete += new ReceiveNotify.DeviceActionEventArgs(RNUploadDevice_DeviceActionComplete);

                //控制系和PC信息信号
                RMMDownloadSignal_Handshake = new ReadMoreMonitor(StationName, new string[] { "DownloadSignal", "DownloadHandshake" });
                // Watches the download signal and its handshake together, reporting changes of
                // either point to one handler; the upload pair below works the same way.
                RMMDownloadSignal_Handshake.DeviceChange += new ReadMoreMonitor.DeviceChangeEventArgs(RMMDownloadSignal_Handshake_DeviceChange);

                RMMUploadSignal_Handshake = new ReadMoreMonitor(StationName, new string[] { "UploadSignal", "UploadHandshake" });
                RMMUploadSignal_Handshake.DeviceChange += new ReadMoreMonitor.DeviceChangeEventArgs(RMMUploadSignal_Handshake_DeviceChange);

                //PLC复归
                RMPLCRest = new ReadMonitor(StationName, "PLCRest");
                RMPLCRest.DeviceChange += new ReadMonitor.DeviceChangeEventArgs(RMPLCRest_DeviceChange);

                //PC复归
                FpPCRest = new FatekProtocol();
                // FpPCRest and FpPCUnRest are separate objects with separate completion handlers;
                // the constructor's last task starts with FpPCRestON.
                FpPCRest.WriteSeriesDataComplete += new PLCRespondHandler(FpPCRest_WriteSeriesDataComplete);

                FpPCUnRest = new FatekProtocol();
                FpPCUnRest.WriteSeriesDataComplete += new PLCRespondHandler(FpPCUnRest_WriteSeriesDataComplete);

                //即时称量
                FpRealTimeWeighing = new FatekProtocol();
                FpRealTimeWeighing.ReadSeriesDataComplete += new PLCRespondHandler(FpRealTimeWeighing_ReadSeriesDataComplete);

                //即时实测
                FpRealTimeMeasurement = new FatekProtocol();
                FpRealTimeMeasurement.ReadSeriesDataComplete += new PLCRespondHandler(FpRealTimeMeasurement_ReadSeriesDataComplete);
                // The same two handlers are also added to the shared ModbusInterface instance, so
                // readings from either source arrive in one place; every constructed control adds
                // one more subscription to that instance.
                ModbusInterface.GetIns().FpRealTimeWeighing.ReadSeriesDataComplete += new PLCRespondHandler(FpRealTimeWeighing_ReadSeriesDataComplete);
                ModbusInterface.GetIns().FpRealTimeMeasurement.ReadSeriesDataComplete += new PLCRespondHandler(FpRealTimeMeasurement_ReadSeriesDataComplete);

                //连接状态
                FpConnectionStatus = new FatekProtocol();
                // Connection status is checked with a loop-back request rather than a data read.
                FpConnectionStatus.LoopBackComplete += new PLCRespondHandler(FpConnectionStatus_LoopBackComplete);

                //报警
                FpAlarm = new FatekProtocol();
                FpAlarm.ReadSeriesDataComplete += new PLCRespondHandler(FpAlarm_ReadSeriesDataComplete);

                //PLC运行中
                RMPLCRUNNING = new ReadMonitor(StationName, "PLCRUNNING");
                RMPLCRUNNING.DeviceChange += new ReadMonitor.DeviceChangeEventArgs(RMPLCRUNNING_DeviceChange);

                //自动/手动
                RMPLCManual = new ReadMonitor(StationName, "PLCManual");
                // Auto and manual are separate PLC points with separate handlers; each handler
                // acts only when its own point turns on.
                RMPLCManual.DeviceChange += new ReadMonitor.DeviceChangeEventArgs(RMPLCManual_DeviceChange);

                RMPLCAuto = new ReadMonitor(StationName, "PLCAUTO");
                RMPLCAuto.DeviceChange += new ReadMonitor.DeviceChangeEventArgs(RMPLCAuto_DeviceChange);

                FpAutoManual = new FatekProtocol();
                FpAutoManual.WriteSeriesDataComplete += new PLCRespondHandler(FpAutoManual_WriteSeriesDataComplete);

                //PC报警解除
                FpPCAlarmON = new FatekProtocol();
                FpPCAlarmON.WriteSeriesDataComplete += new PLCRespondHandler(FpPCAlarmON_WriteSeriesDataComplete);

                FpPCAlarmOFF = new FatekProtocol();
                FpPCAlarmOFF.WriteSeriesDataComplete += new PLCRespondHandler(FpPCAlarmOFF_WriteSeriesDataComplete);

                //MPLC的启动设备
                StartupGroup = deviceService.listGroups.Where(g => g.Name == "DeviceStartup").FirstOrDefault();
                // Groups the actions of the DeviceStartup group; StartupRun triggers it and its
                // completion handler moves MState to RUNNING. The DeviceReset group below ends in
                // IDLE the same way.
                MNStartup = new MasterNotify(StartupGroup, deviceService.IP, deviceService.Port, deviceService.StationNo);
                MNStartup.DeviceActionComplete += new MasterNotify.DeviceActionEventArgs(MNStartup_DeviceActionComplete);

                ResetGroup = deviceService.listGroups.Where(g => g.Name == "DeviceReset").FirstOrDefault();
                MNReset = new MasterNotify(ResetGroup, deviceService.IP, deviceService.Port, deviceService.StationNo);
                MNReset.DeviceActionComplete += new MasterNotify.DeviceActionEventArgs(MNReset_DeviceActionComplete);

                //系统复归
                FpSystemReset = new FatekProtocol();
                FpSystemReset.WriteMixedDataComplete += new PLCRespondHandler(FpSystemReset_WriteMixedDataComplete);

                //暂停
                FpPauseON = new FatekProtocol();
                FpPauseON.WriteSeriesDataComplete += new PLCRespondHandler(FpPauseON_WriteSeriesDataComplete);

                FpPauseOFF = new FatekProtocol();
                FpPauseOFF.WriteSeriesDataComplete += new PLCRespondHandler(FpPauseOFF_WriteSeriesDataComplete);

                // The tasks below start on the thread pool right away and run concurrently, so no
                // order among them is guaranteed; within this task the state test, weighing,
                // measurement and alarm reads run one after another.
                Task TaskRUNNING = new Task(() =>
                {
                    TestPLCState();                 //读取PLC状态
                    GetRealTimeWeighing();          //即时称量
                    GetRealTimeMeasurement();       //即时实测
                    GetRealTimeAlarm();             //即时报警
                });
                TaskRUNNING.Start();

                Task TaskPassage_A1 = new Task(() =>
                {
                    // At startup both handshake passages are written with the OFF sequence, each
                    // on its own task.
                    WriteFpDownLoadOFF();
                });
                TaskPassage_A1.Start();

                Task TaskPassage_A2 = new Task(() =>
                {
                    WriteFpUpLoadOFF();
                });
                TaskPassage_A2.Start();

                //系统就绪
                Task TaskSysteReady = new Task(() =>
                {
                    // Sends "0" as the system-ready value at startup.
                    WriteSysteReady("0");
                });
                TaskSysteReady.Start();

                //防呆
                Task TaskFoolProofing = new Task(() =>
                {
                    // Passes "1" when SysteSetting.FoolProofing is true and "0" otherwise.
                    FoolProofing(SysteSetting.FoolProofing ? "1" : "0");
                });
                TaskFoolProofing.Start();

                Task TaskFpPCRest2 = new Task(() =>
                {
                    FpPCRestON();
                });
                TaskFpPCRest2.Start();

                // Assigned after the tasks have started, so code inside them may still see the
                // earlier value; a system reset later sets MeteringDefault instead.
                meteringControl = MeteringControl.DifferentMeasurementInBarrel;
            }
            catch (Exception ex)
            {
                // Any exception above ends the setup at that point; the control stays on screen,
                // but objects after the failing step are not created.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LogError);
            }
        }
        #endregion

        #region	[运行]
        private void RMPLCRUNNING_DeviceChange(string PointAddress, string PointValue)
        {
        }

        /// <summary>
        /// 启动设备
        /// </summary>
        private void StartupRun()
        {
            try
            {
                // If MNStartup is null, for example after the constructor ended early, nothing is
                // sent and nothing is logged.
                if (MNStartup != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("设备启动讯号");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.LogManual);

                    // Only starts the group action; MState changes later, in
                    // MNStartup_DeviceActionComplete.
                    MNStartup.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LogError);
            }
        }

        /// <summary>
        /// 启动设备完成
        /// </summary>
        /// <param name="ActionEventArgs"></param>
        private void MNStartup_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("设备启动Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.LogManual);

                // Dispatcher.Invoke runs the assignment synchronously on the thread that owns
                // btnStart and blocks this callback until it finishes.
                this.btnStart.Dispatcher.Invoke(new Action(delegate
                {
                    MState = StateMachine.RUNNING;
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LogError);
            }
        }
        #endregion

        #region [系统复归]
        /// <summary>
        /// PC复归
        /// </summary>
        public void PCRest()
        {
            // Requests made while RunningState is Error are dropped without logging.
            if (RunningState != StateMachine.Error)
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 点击 复归信号");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.LogManual);

                SystemReset();
            }
        }

        /// <summary>
        /// 系统复归
        /// </summary>
        private void SystemReset()
        {
            try
            {
                // The flag is cleared before the write. Only FpSystemReset_WriteMixedDataComplete
                // sets it back to true, which ends the wait below.
                isSystemReset = false;

                #region 系统复归

                #region 变量
                // If the SystemReset group is missing, groupSystemReset is null and the next line
                // throws into the catch, leaving isSystemReset false.
                Group groupSystemReset = deviceService.listGroups.Where(g => g.Name == "SystemReset").FirstOrDefault();
                // One row per device: column 0 holds the IO address and column 1 the value to
                // write. A group of three devices gives a 3×2 array whose rows are {address, "0"}.
                string[,] PointValues = new string[groupSystemReset.listDevices.Count, 2];
                #endregion

                #region 系统初始化
                for (int i = 0; i < groupSystemReset.listDevices.Count; i++)
                {
                    PointValues[i, 0] = groupSystemReset.listDevices[i].IO_Address;
                    PointValues[i, 1] = "0";
                }

                // One mixed write with command WMB sends every row at once; the port is stored as
                // text and parsed here.
                FpSystemReset.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.WMB, PointValues);

                // task.Wait blocks the thread that called SystemReset until the polling loop ends.
                using (Task task = new Task(() =>
                {
                    // Polls every 100 ms for up to 30 rounds; a completion at 350 ms is seen on
                    // the fifth check, at about 400 ms.
                    for (int i = 0; i < 30; i++)
                    {
                        if (isSystemReset)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                }))
                {
                    task.Start();
                    task.Wait();
                }
                #endregion

                #region 递归处理

                // If no confirmation came within 3 s, the timeout is logged and the reset is not
                // repeated here; the operator can trigger it again.
                if (!isSystemReset)
                {
                    // A completion that arrives after this timeout still runs the whole post-reset
                    // sequence in FpSystemReset_WriteMixedDataComplete, after this entry has been
                    // logged.
                    arrLog = new ArrayList();
                    arrLog.Add("系统复位 写入超时");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.LogManual);
                }
                else
                {
                    return;
                }
                #endregion

                #endregion
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LogError);
            }
        }

        /// <summary>
        /// 系统复归完成
        /// </summary>
        private void FpSystemReset_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Set first, so the waiting loop in SystemReset can stop even if a later step here
                // throws.
                isSystemReset = true;       //停止递归

                //加载配置档
                LoadDeviceXml.InitDevice();

                //复归复制工单号
                UpdateRestWorkOrderNo();

                //初始化队列和通道NO
                InitScaleQueue_ChannelNO();

                //清空工作指令表
                listWorkCommandModels.Clear();


                //清除计量模式
                meteringControl = MeteringControl.MeteringDefault;

                //重置全局工单号
                SRealTimeValue.CurrentWorkOrderNo = "";
                
                //队列监视=====>更新
                UpdateQueue();


                // Last step, so the device-reset group runs only after every PC-side clear above
                // has succeeded; an exception earlier skips it.
                ResetRun();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LogError);
            }
        }
        #endregion

        #region [设备复归]
        private void ResetRun()
        {
            try
            {
                // Skipped silently when MNReset is null, so in that case the reset never brings
                // MState to IDLE.
                if (MNReset != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("设备重启讯号");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.LogManual);

                    MNReset.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LogError);
            }
        }

        private void MNReset_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("设备重启Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.LogManual);

                this.btnStart.Dispatcher.Invoke(new Action(delegate
                {
                    MState = StateMachine.IDLE;
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LogError);
            }
        }
        #endregion

        #region [自动/手动]
        //自动
        private void RMPLCAuto_DeviceChange(string PointAddress, string PointValue)
        {
            try
            {
                // Only the value "1" acts; a falling signal changes nothing, so the mode stays as
                // set until the manual point turns on.
                if (PointValue == "1")
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PLC 自动信号 ON");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.LogManual);
                    // showButton(1) is used for auto, 2 for manual, and 0 by the constructor
                    // before any PLC signal.
                    showButton(1);
                    runningType = RunningType.AUTO;
                    // Kept in step with runningType; the manual handler sets it false.
                    SRealTimeValue.AutoManualNotify.AutoModel = true;
                }
                else
                {
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LogError);
            }
        }

        //手动
        private void RMPLCManual_DeviceChange(string PointAddress, string PointValue)
        {
            try
            {
                if (PointValue == "1")
                {
                    // Mode and shared flag change before the buttons and the log entry, the
                    // reverse of the auto handler's order.
                    runningType = RunningType.Manual;
                    SRealTimeValue.AutoManualNotify.AutoModel = false;
                    showButton(2);
                    arrLog = new ArrayList();
                    arrLog.Add("PLC 手动信号 ON");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.LogManual);
                }
                else
                {
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.LogError);
            }
        }
        #endregion
    }
}
