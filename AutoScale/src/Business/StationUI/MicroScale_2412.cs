/*
 * A WPF control that runs one weighing station over a PLC link, tying PLC reads, writes and point
 * monitors to station state. The constructor loads the device configuration, finds this station's
 * service and print entries by StationName, and creates one protocol object per PLC command, each
 * with a completion handler. It also creates monitors for PLC points and starts background tasks
 * for polling and for the first signal writes. A reset runs PCRest, then SystemReset, then
 * FpSystemReset_WriteMixedDataComplete, then ResetRun, and MNReset_DeviceActionComplete finally
 * sets MState to IDLE. Static fields such as runningType, meteringControl and
 * listWorkCommandModels are shared by every instance and changed from these callbacks.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Threading;
using AutoScale.BLL;
using AutoScale.Business.Common.SystemClass;
using AutoScale.BLL.Forms;
using System.Data;
using DeviceService;
using AutoScale.Business.Common;
using DeviceService.NetWork.ReceiveEvent;
using System.Collections;
using System.Threading.Tasks;
using AutoScale.Business.PropertyUI;
using PrintBarcode = AutoScale.Business.Common.SystemClass.PrintBarcode;

namespace AutoScale.Business.StationUI
{
    /// <summary>
    /// MicroScale_2412.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScale_2412 : UserControl
    {
        /// <summary>
        /// Created only when both the print service and the device service are found in the loaded
        /// configuration; otherwise it stays null.
        /// </summary>
        Common.Device.MasterMonitor MMReadPLC = null;
        public StateMachine MState { get; set; }
        /// <summary>
        /// Starts as Error, and PCRest ignores reset clicks while it still holds that value.
        /// </summary>
        public StateMachine RunningState = StateMachine.Error;
        Group StartupGroup = null;
        Common.Device.MasterNotify MNStartup = null;
        Group ResetGroup = null;
        Common.Device.MasterNotify MNReset = null;
        /// <summary>
        /// Writes zeros to the SystemReset register group, and its completion handler carries out
        /// the rest of the reset sequence.
        /// </summary>
        FatekProtocol FpSystemReset = null;
        FatekProtocol FpDownLoad = null;
        FatekProtocol FpDownLoadSetValue = null;
        FatekProtocol FpDownLoadSpeed2 = null;
        FatekProtocol FpDownLoadSpeed3 = null;
        FatekProtocol FpDownLoadInch = null;
        FatekProtocol FpDownLoadDrop = null;
        FatekProtocol FpDownLoadOverproof = null;
        FatekProtocol FpDownLoadON = null;
        FatekProtocol FpDownLoadOFF = null;

        /// <summary>
        /// Handshake point taken from the "Interaction" group; RNDownloadDevice sends actions to it
        /// at the station's IP, port and station number.
        /// </summary>
        Device DownloadDevice = null;
        Common.Device.ReceiveNotify RNDownloadDevice = null;
        FatekProtocol FpUpLoad = null;
        FatekProtocol FpUpLoadON = null;
        FatekProtocol FpUpLoadOFF = null;
        Device UploadDevice = null;
        Common.Device.ReceiveNotify RNUploadDevice = null;
        FatekProtocol FpRealTimeWeighing = null;
        FatekProtocol FpRealTimeMeasurement = null;
        FatekProtocol FpSystemReady = null;
        FatekProtocol FpFoolProofing = null;
        FatekProtocol FpConnectionStatus = null;
        FatekProtocol FpAlarm = null;
        FatekProtocol FpPCRest = null;
        FatekProtocol FpPCUnRest = null;
        Common.Device.ReadMoreMonitor RMMDownloadSignal_Handshake = null;
        Common.Device.ReadMoreMonitor RMMUploadSignal_Handshake = null;
        FatekProtocol FpPauseON = null;
        FatekProtocol FpPauseOFF = null;
        FatekProtocol FpAutoManual = null;
        FatekProtocol FpPCAlarmON = null;
        FatekProtocol FpPCAlarmOFF = null;
        Common.Device.ReadMonitor RMPLCRest = null;
        Common.Device.ReadMonitor RMPLCRUNNING = null;
        Common.Device.ReadMonitor RMPLCManual = null;
        Common.Device.ReadMonitor RMPLCAuto = null;

        /// <summary>
        /// Key used to look up this station's device service, print configuration, printer and
        /// every monitor. The error printer entry uses this name with "Error" appended.
        /// </summary>
        string StationName = "MMicroScale2412";
        Common.SystemClass.DeviceService deviceService = null;
        PrintBarcode printService = null;
        PrintBarcode printErrorService = null;
        BarcodePrint.Printer barcodePrinter = null;


        /// <summary>
        /// Replaced in the constructor by the numeric MachineType setting; 24 stays in effect only
        /// when that setting is below 4.
        /// </summary>
        int BarrelNum = 24;
        ArrayList arrLog = new ArrayList();
        List<FormulaModel> fms = new List<FormulaModel>();
        List<WeighingModel> listFormulas = new List<WeighingModel>();

        B_WorkOrder b_WorkOrder = new B_WorkOrder();
        B_WeighingRecord b_WeighingRecord = new B_WeighingRecord();

        /// <summary>
        /// Static, so every instance of the control shares one list, and a reset clears it for all
        /// of them.
        /// </summary>
        public static List<WorkCommandModel> listWorkCommandModels = null;
        ConvertHelper<FormulaModel> chFormulaModel = new ConvertHelper<FormulaModel>();
        Common.File.FileFunction ff = new Common.File.FileFunction();

        /// <summary>
        /// Static and changed by the constructor and by reset completion, so its value is shared
        /// across instances.
        /// </summary>
        public static MeteringControl meteringControl = MeteringControl.DifferentMeasurementInBarrel;
        public static RunningType runningType = RunningType.Default;

        /// <summary>
        /// Stays true at rest. SystemReset clears it and the reset completion callback sets it
        /// again, and SystemReset's waiting loop reads it from another thread.
        /// </summary>
        bool isSystemReset = true;
        bool isAutoManual = true;
        bool RestON = false;
        bool RestOFF = false;
        bool isDownLoadON = false;
        bool isFormula = true;
        bool isDownLoadOFF = false;

        bool isFpUpLoadON = false;
        bool isFpUpLoadOFF = false;
        bool isWeighingData = false;
        bool isReady = false;
        bool isState = false;
        bool isCurrentConnection = false;
        int sleepTime = 0;
        bool isPauseON = true;
        bool isPauseOFF = true;
        bool isPCAlarmON = true;
        bool isPCAlarmOFF = true;
        bool isFoolProofing = false;




        bool isam = false;



        /// <summary>
        /// Builds the control and wires it to the PLC. Any exception after InitializeComponent is
        /// logged and swallowed, and wiring stops wherever the exception was thrown, so the control
        /// can be shown only partly connected.
        /// </summary>
        public MicroScale_2412()
        {
            InitializeComponent();

            try
            {
                StationName = "MMicroScale2412";
                // int.Parse throws on a non-numeric setting, which jumps to the catch block and
                // skips all device wiring. A value below 4 falls back to 24: "2" becomes 24, while
                // "12" stays 12.
                BarrelNum = int.Parse(SysteSetting.MachineType);
                if (BarrelNum < 4)
                {
                    BarrelNum = 24;
                }
                arrLog = new System.Collections.ArrayList();
                arrLog.Add("程序启动");
                arrLog.Add("磅秤料桶数量：" + BarrelNum.ToString());
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.系统信息);

                //无论是否是服务启动，都进行设备参数的初始化
                LoadDeviceXml.InitDevice();
                // Sets the starting button layout before the PLC reports a mode. The auto and
                // manual handlers later switch it to layout 1 or 2.
                showButton(0);
                InitScaleQueue_ChannelNO();

                // FirstOrDefault returns null when no service has this name, and the early return
                // below then handles that case.
                deviceService = LoadDeviceXml.listDeviceServices.Where(N => N.Name == StationName).FirstOrDefault();
                printService = LoadDeviceXml.printBarcodes.Where(sn => sn.StationName == StationName).FirstOrDefault();
                printErrorService = LoadDeviceXml.printBarcodes.Where(sn => sn.StationName == (StationName + "Error")).FirstOrDefault();
                // Uses the 2D-barcode printer profile only when barcode creation is on and the
                // factory code matches, compared after upper-casing. Every other case uses the
                // station's own profile.
                if (SysteSetting.CreateBarcode && SysteSetting.FactoryCode.ToUpper() == Mtd.FactoryCode2DBarcode)
                    barcodePrinter = new BarcodePrint.Printer("MMicroScale012DBarcode");
                else
                    barcodePrinter = new BarcodePrint.Printer(StationName);



                // Without a print or device service the constructor returns here. No protocol
                // objects or monitors are created and no background tasks start, so those fields
                // stay null.
                if (printService == null) { return; }
                if (deviceService == null) { return; }
                MMReadPLC = new Common.Device.MasterMonitor(StationName);




                FpSystemReady = new FatekProtocol();
                FpSystemReady.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpSystemReady_WriteSeriesDataComplete);

                FpFoolProofing = new FatekProtocol();
                FpFoolProofing.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpFoolProofing_WriteSeriesDataComplete);




                // FpDownLoad reports through its series-write event, while the six objects below
                // report mixed writes, and all seven end in the same handler.
                FpDownLoad = new FatekProtocol();
                FpDownLoad.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                FpDownLoadSetValue = new FatekProtocol();//配方下载的。
                FpDownLoadSetValue.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                FpDownLoadSpeed2 = new FatekProtocol();//配方下载的。
                FpDownLoadSpeed2.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                FpDownLoadSpeed3 = new FatekProtocol();//配方下载的。
                FpDownLoadSpeed3.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                FpDownLoadInch = new FatekProtocol();//配方下载的。
                FpDownLoadInch.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                FpDownLoadDrop = new FatekProtocol();//配方下载的。
                FpDownLoadDrop.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                FpDownLoadOverproof = new FatekProtocol();//配方下载的。
                FpDownLoadOverproof.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);


                // If the "Interaction" group is missing, the chained FirstOrDefault().listDevices
                // throws NullReferenceException. The catch block logs it and the remaining wiring
                // is skipped.
                DownloadDevice = deviceService.listGroups.Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(d => d.Title == "DownloadHandshake").FirstOrDefault();
                RNDownloadDevice = new Common.Device.ReceiveNotify(DownloadDevice, deviceService.IP, deviceService.Port, deviceService.StationNo, "0");
                RNDownloadDevice.DeviceActionComplete += new Common.Device.ReceiveNotify.DeviceActionEventArgs(RNDownloadDevice_DeviceActionComplete);


                FpDownLoadON = new FatekProtocol();
                FpDownLoadON.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoadON_WriteMixedDataComplete);

                FpDownLoadOFF = new FatekProtocol();
                FpDownLoadOFF.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoadOFF_WriteMixedDataComplete);

                // The only download or upload object here that reads rather than writes. It
                // reports through ReadMixedDataComplete.
                FpUpLoad = new FatekProtocol();
                FpUpLoad.ReadMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpUpLoad_ReadMixedDataComplete);

                FpUpLoadON = new FatekProtocol();
                FpUpLoadON.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpUpLoadON_WriteMixedDataComplete);

                FpUpLoadOFF = new FatekProtocol();
                FpUpLoadOFF.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpUpLoadOFF_WriteMixedDataComplete);


                UploadDevice = deviceService.listGroups.Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(d => d.Title == "UploadHandshake").FirstOrDefault();
                RNUploadDevice = new Common.Device.ReceiveNotify(UploadDevice, deviceService.IP, deviceService.Port, deviceService.StationNo, "0");
                RNUploadDevice.DeviceActionComplete += new Common.Device.ReceiveNotify.DeviceActionEventArgs(RNUploadDevice_DeviceActionComplete);


                // Watches the signal point and the handshake point together, and reports changes
                // through one DeviceChange handler.
                RMMDownloadSignal_Handshake = new Common.Device.ReadMoreMonitor(StationName, new string[] { "DownloadSignal", "DownloadHandshake" });
                RMMDownloadSignal_Handshake.DeviceChange += new Common.Device.ReadMoreMonitor.DeviceChangeEventArgs(RMMDownloadSignal_Handshake_DeviceChange);

                RMMUploadSignal_Handshake = new Common.Device.ReadMoreMonitor(StationName, new string[] { "UploadSignal", "UploadHandshake" });
                RMMUploadSignal_Handshake.DeviceChange += new Common.Device.ReadMoreMonitor.DeviceChangeEventArgs(RMMUploadSignal_Handshake_DeviceChange);


                RMPLCRest = new Common.Device.ReadMonitor(StationName, "PLCRest");
                RMPLCRest.DeviceChange += new Common.Device.ReadMonitor.DeviceChangeEventArgs(RMPLCRest_DeviceChange);

                FpPCRest = new FatekProtocol();
                FpPCRest.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpPCRest_WriteSeriesDataComplete);


                FpPCUnRest = new FatekProtocol();
                FpPCUnRest.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpPCUnRest_WriteSeriesDataComplete);

                // Real-time weight replies can come from this object or from the service's shared
                // fpRead reader.
                FpRealTimeWeighing = new FatekProtocol();
                FpRealTimeWeighing.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpRealTimeWeighing_ReadSeriesDataComplete);
                // Subscribes the same handler to the shared reader, so replies from either source
                // are handled in one place.
                deviceService.fpRead.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpRealTimeWeighing_ReadSeriesDataComplete);
                // A reply to the real-time read clears IsGetRTW, so GetRealTimeWeighing's loop sends the next one.
                deviceService.fpRead.ReadSeriesDataComplete += (sender, values) => { SystemSetting.IsGetRTW = false; };

                FpRealTimeMeasurement = new FatekProtocol();
                FpRealTimeMeasurement.ReadMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpRealTimeMeasurement_ReadMixedDataComplete);

                FpConnectionStatus = new FatekProtocol();
                // This object reports through a loop-back completion rather than a read or write.
                FpConnectionStatus.LoopBackComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpConnectionStatus_LoopBackComplete);

                FpAlarm = new FatekProtocol();
                FpAlarm.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpAlarm_ReadSeriesDataComplete);

                // The handler attached here has an empty body, so changes of this point lead to no
                // action.
                RMPLCRUNNING = new Common.Device.ReadMonitor(StationName, "PLCRUNNING");
                RMPLCRUNNING.DeviceChange += new Common.Device.ReadMonitor.DeviceChangeEventArgs(RMPLCRUNNING_DeviceChange);



                // Auto and manual are watched as two separate points, and each handler acts only
                // when its own point reads "1".
                RMPLCManual = new Common.Device.ReadMonitor(StationName, "PLCManual");
                RMPLCManual.DeviceChange += new Common.Device.ReadMonitor.DeviceChangeEventArgs(RMPLCManual_DeviceChange);


                RMPLCAuto = new Common.Device.ReadMonitor(StationName, "PLCAUTO");
                RMPLCAuto.DeviceChange += new Common.Device.ReadMonitor.DeviceChangeEventArgs(RMPLCAuto_DeviceChange);

                FpAutoManual = new FatekProtocol();
                FpAutoManual.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpAutoManual_WriteSeriesDataComplete);


                FpPCAlarmON = new FatekProtocol();
                FpPCAlarmON.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpPCAlarmON_WriteSeriesDataComplete);

                FpPCAlarmOFF = new FatekProtocol();
                FpPCAlarmOFF.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpPCAlarmOFF_WriteSeriesDataComplete);



                // FirstOrDefault may yield null when no "DeviceStartup" group exists, and the
                // MasterNotify is built from whatever it returns.
                StartupGroup = deviceService.listGroups.Where(g => g.Name == "DeviceStartup").FirstOrDefault();
                MNStartup = new Common.Device.MasterNotify(StartupGroup, deviceService.IP, deviceService.Port, deviceService.StationNo);
                MNStartup.DeviceActionComplete += new Common.Device.MasterNotify.DeviceActionEventArgs(MNStartup_DeviceActionComplete);

                ResetGroup = deviceService.listGroups.Where(g => g.Name == "DeviceReset").FirstOrDefault();
                MNReset = new Common.Device.MasterNotify(ResetGroup, deviceService.IP, deviceService.Port, deviceService.StationNo);
                MNReset.DeviceActionComplete += new Common.Device.MasterNotify.DeviceActionEventArgs(MNReset_DeviceActionComplete);


                // Its completion sets isSystemReset and carries the reset on to reinitialisation
                // and ResetRun.
                FpSystemReset = new FatekProtocol();
                FpSystemReset.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpSystemReset_WriteMixedDataComplete);

                FpPauseON = new FatekProtocol();
                FpPauseON.WriteSeriesDataComplete += FpPauseON_WriteSeriesDataComplete;

                FpPauseOFF = new FatekProtocol();
                FpPauseOFF.WriteSeriesDataComplete += FpPauseOFF_WriteSeriesDataComplete;


                // The four calls run one after another on a single task, so each polling routine
                // starts only after the previous one returns.
                var aaa = new Task(() =>
                {
                    TestPLCState();
                    GetRealTimeWeighing();
                    GetRealTimeMeasurement();
                    GetRealTimeAlarm();
                });
                aaa.Start();



                // These tasks run on their own, in no set order relative to each other or to the
                // polling task above.
                var aaa1 = new Task(() =>
                {
                    WriteFpDownLoadOFF();
                });
                aaa1.Start();

                var aaa2 = new Task(() =>
                {
                    WriteFpUpLoadOFF();
                });
                aaa2.Start();

                var aaa3 = new Task(() =>
                {
                    // Writes "0" to the system-ready signal when the control starts.
                    WriteSysteReady("0");
                });
                aaa3.Start();

                var aaa4 = new Task(() =>
                {
                    // Writes "1" when fool-proofing is enabled in settings and "0" otherwise.
                    FoolProofing(SysteSetting.FoolProofing ? "1" : "0");
                });
                aaa4.Start();



                var aaa5 = new Task(() =>
                {
                    FpPCRestON();
                });
                aaa5.Start();

                // Set after the tasks are started. A completed reset later changes it to
                // MeteringDefault.
                meteringControl = MeteringControl.DifferentMeasurementInBarrel;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.第一阶段);
            }
        }

        private void RMPLCRUNNING_DeviceChange(string PointAddress, string PointValue)
        {
        }



        /// <summary>
        /// Fires the "DeviceStartup" group action. Its completion handler then sets MState to
        /// RUNNING. Nothing is logged or sent while MNStartup is null.
        /// </summary>
        void StartupRun()
        {
            try
            {
                if (MNStartup != null)
                {
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("设备启动讯号");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.系统信息);
                    MNStartup.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.第一阶段);
            }
        }

        void MNStartup_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {
                arrLog = new System.Collections.ArrayList();
                arrLog.Add("设备启动Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.系统信息);
                // Dispatcher.Invoke runs the state change on the control's UI thread and blocks
                // the calling thread until it is done.
                btnStart.Dispatcher.Invoke(new Action(() =>
                {

                    MState = StateMachine.RUNNING;





                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.第一阶段);
            }
        }









        /// <summary>
        /// Entry point for the reset button. It logs the click and runs SystemReset synchronously,
        /// so the caller can be blocked for up to the 3-second wait.
        /// </summary>
        public void PCRest()
        {
            if (RunningState != StateMachine.Error)
            {
                arrLog = new System.Collections.ArrayList();
                arrLog.Add("PC 点击 复归信号");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.系统信息);
                SystemReset();
            }
        }









        /// <summary>
        /// Clears isSystemReset, writes "0" to every register in the "SystemReset" group, then
        /// polls for up to 3 seconds (30 polls of 100 ms) until
        /// FpSystemReset_WriteMixedDataComplete sets the flag back to true. If no completion
        /// arrives in that window, the timeout is logged and the reset is not repeated here; the
        /// operator can trigger it again.
        /// </summary>
        void SystemReset()
        {
            try
            {
                isSystemReset = false;
                // If no "SystemReset" group exists, g is null and the next line throws. The catch
                // block logs it and isSystemReset stays false.
                Group g = deviceService.listGroups.Where(N => N.Name == "SystemReset").FirstOrDefault();
                // One row per register: column 0 is the IO address and column 1 is the value to
                // write, which is always "0".
                string[,] values = new string[g.listDevices.Count, 2];
                Action aaa = () =>
                {
                    // t runs from 0 to 29, checking the flag before each 100 ms sleep, so a
                    // completion is seen within about 100 ms of arriving.
                    for (int t = 0; t * 100 < 3000; t++)
                    {
                        if (isSystemReset)
                        {
                            break;
                        }
                        Thread.Sleep(100);
                    }
                };

                for (int i = 0; i < g.listDevices.Count; i++)
                {
                    values[i, 0] = g.listDevices[i].IO_Address;
                    values[i, 1] = "0";
                }

                // The flag was cleared before this write, so a reply that arrives before the wait
                // starts still counts as completion.
                FpSystemReset.WriteMixedData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, DeviceService.CommandCode.寄存器写入, values);

                // Wait blocks the calling thread until the polling loop ends, either when the flag
                // is set or after 30 sleeps.
                using (var task = new Task(aaa))
                {
                    task.Start();
                    task.Wait();
                }

                // No completion within 3 seconds: the timeout is logged and the reset is not
                // repeated here; the operator can trigger it again.
                if (isSystemReset == false)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("系统复位 写入超时");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.系统信息);
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.第一阶段);
            }
        }


        /// <summary>
        /// Sets the flag first, so SystemReset's wait ends even if a later step throws. It then
        /// reloads the device configuration, resets the queue and work state, and fires the device
        /// reset.
        /// </summary>
        void FpSystemReset_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isSystemReset = true;
                // Reloads device parameters from configuration before the queue and channel
                // numbers are rebuilt.
                LoadDeviceXml.InitDevice();

                // Runs while RealTimeValue_2412.CurrentWorkOrderNo still holds its old value,
                // because that value is cleared only a few lines below.
                UpdateRestWorkOrderNo();

                InitScaleQueue_ChannelNO();
                // A null list would throw here. Any exception is logged by the catch block, and
                // ResetRun is then skipped.
                listWorkCommandModels.Clear();
                meteringControl = MeteringControl.MeteringDefault;
                RealTimeValue_2412.CurrentWorkOrderNo = "";
                // Runs after the work commands and current order number are cleared, so the queue
                // is refreshed from the emptied state.
                UpdateQueue();


                // Comes last, so the "DeviceReset" group fires only after all local state has been
                // reset.
                ResetRun();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.第一阶段);
            }
        }

        /// <summary>
        /// Fires the "DeviceReset" group action, and its completion handler returns MState to IDLE.
        /// Nothing happens while MNReset is null.
        /// </summary>
        void ResetRun()
        {
            try
            {
                if (MNReset != null)
                {
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("设备重启讯号");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.系统信息);
                    MNReset.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.第一阶段);
            }
        }

        void MNReset_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {
                arrLog = new System.Collections.ArrayList();
                arrLog.Add("设备重启Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.系统信息);
                // Marshals the state change to the UI thread, the same way the startup completion
                // does.
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    MState = StateMachine.IDLE;
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.第一阶段);
            }
        }




        /// <summary>
        /// Only "1" acts. A change to "0" is ignored, so the mode stays AUTO until the manual point
        /// turns on.
        /// </summary>
        private void RMPLCAuto_DeviceChange(string PointAddress, string PointValue)
        {
            try
            {
                if (PointValue == "1")
                {
                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("PLC 自动信号 ON");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.系统信息);
                    // Layout 1 belongs to auto mode and layout 2 to manual, matching the codes
                    // used in these two handlers.
                    showButton(1);
                    runningType = RunningType.AUTO;
                    // Updates the shared notify object as well as the static runningType, so both
                    // record auto mode.
                    RealTimeValue_2412.AutoManualNotify.AutoModel = true;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.第一阶段);
            }
        }

        /// <summary>
        /// Mirrors the auto handler: a "1" sets Manual in runningType and in the notify object and
        /// switches to layout 2, and "0" is ignored.
        /// </summary>
        private void RMPLCManual_DeviceChange(string PointAddress, string PointValue)
        {
            try
            {
                if (PointValue == "1")
                {
                    // Here the state is set before the button layout and the log entry, which is
                    // the reverse of the auto handler's order.
                    runningType = RunningType.Manual;
                    RealTimeValue_2412.AutoManualNotify.AutoModel = false;
                    showButton(2);

                    arrLog = new System.Collections.ArrayList();
                    arrLog.Add("PLC 手动信号 ON");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.系统信息);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.第一阶段);
            }
        }
    }
}
