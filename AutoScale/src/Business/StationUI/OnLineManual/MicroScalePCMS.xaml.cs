/*
 * Runs an online weighing station's control panel that talks to a PLC through many FatekProtocol
 * objects, each used for one kind of read or write and tied to its own completion handler. The
 * constructor loads the device configuration, finds this station's device service and printers,
 * wires handlers for the download and upload handshakes, reset, alarms, pause and mode signals,
 * then starts background tasks that poll the PLC and write the starting handshake values. A PC
 * reset writes zeros to the SystemReset group and blocks until the write-complete handler sets
 * isSystemReset again. That handler reloads configuration, clears queued work and then triggers
 * the DeviceReset group, whose completion sets the state to IDLE. PLC Auto and Manual signals
 * switch the run mode and button layout, and startup completion sets the state to RUNNING.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Common;
using DeviceService;
using AutoScale.Business.Common.Device;
using System.Threading;
using System.Collections;
using System.ComponentModel;
using System.Data;
using AutoScale.Business.Common.File;
using AutoScale.Business.Common.SystemClass;
using AutoScale.BLL.Forms;
using AutoScale.Business.PropertyUI;
using System.Threading.Tasks;
using AutoScale.BarcodePrint;
using System.Windows.Threading;
using DataBackupRestore;
using System.Data.SqlClient;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// MicroScalePCMS.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScalePCMS : UserControl
    {
        /// <summary>
        /// Starts as Error, and PCRest ignores requests while it is Error, so a PC reset works only
        /// after other code moves it off Error.
        /// </summary>
        public StateMachine RunningState = StateMachine.Error;
        public string MSStationName = "OnlinePCMS";
        private bool isOutsideWeighing = false;

        #region PC配方
        /// <summary>
        /// Set to "MMicroScale01" in the constructor; it is the key for finding the device service,
        /// both print services, the printer and every monitor.
        /// </summary>
        private string StationName = "";
        /// <summary>
        /// Taken from SysteSetting.MachineType in the constructor, and any value below 4 falls back
        /// to 16: "2" gives 16 and "8" stays 8.
        /// </summary>
        private int BarrelNum = 16;
        /// <summary>
        /// Most log sites replace this list before adding, so each write carries only its own
        /// lines. The constructor keeps appending to its list, so a null-service message is logged
        /// together with the two startup lines.
        /// </summary>
        private ArrayList arrLog = new ArrayList();

        List<FormulaModel> fms = new List<FormulaModel>();
        List<WeighingModel> listFormulas = new List<WeighingModel>();

        B_WorkOrder b_WorkOrder = new B_WorkOrder();
        B_WeighingRecord b_WeighingRecord = new B_WeighingRecord();
        ConvertHelper<FormulaModel> chFormulaModel = new ConvertHelper<FormulaModel>();
        FileFunction ff = new FileFunction();

        /// <summary>
        /// Starts true; SystemReset clears it and FpSystemReset_WriteMixedDataComplete sets it
        /// back, while SystemReset's waiting task polls it from another thread.
        /// </summary>
        private bool isSystemReset = true;
        private bool isAutoManual = true;
        private bool RestON = false;
        private bool RestOFF = false;
        private bool isDownLoadON = false;
        private bool isFormula = true;
        private bool isDownLoadOFF = false;
        private bool isFpUpLoadON = false;
        private bool isFpUpLoadOFF = false;
        private bool isWeighingData = false;
        private bool isReady = false;
        private bool isState = false;
        private bool isCurrentConnection = false;
        private int sleepTime = 0;

        bool isPauseON = true;
        bool isPauseOFF = true;
        bool isPCAlarmON = true;
        bool isPCAlarmOFF = true;

        bool isFoolProofing = false;
        #endregion

        bool isam = false;

        /// <summary>
        /// Order matters here: device configuration is loaded before the service lookups, the
        /// lookups come before the null checks, and all handlers are wired before the background
        /// tasks start writing to the PLC.
        /// </summary>
        public MicroScalePCMS()
        {
            InitializeComponent();
            try
            {
                StationName = "MMicroScale01";
                // A non-numeric MachineType makes int.Parse throw, and the catch at the end then
                // skips everything after this line.
                BarrelNum = int.Parse(SysteSetting.MachineType);
                if (BarrelNum < 4)
                {
                    BarrelNum = 16;
                }

                arrLog = new ArrayList();
                arrLog.Add("程序启动");
                arrLog.Add("磅秤料桶数量：" + BarrelNum.ToString());
                Log.GetIns().WriteReadmeLog(arrLog);

                // Must run before the lookups below, which read LoadDeviceXml.listDeviceServices
                // and printBarcodes.
                LoadDeviceXml.InitDevice();

                showButton(0);

                InitScaleQueue_ChannelNO();

                // FirstOrDefault yields null when no entry matches StationName; the two checks
                // below deal with that for deviceService and printService, but printErrorService
                // is not checked.
                deviceService = LoadDeviceXml.listDeviceServices.Where(N => N.Name == StationName).FirstOrDefault();
                printService = LoadDeviceXml.printBarcodes.Where(sn => sn.StationName == StationName).FirstOrDefault();
                printErrorService = LoadDeviceXml.printBarcodes.Where(sn => sn.StationName == StationName + "Error").FirstOrDefault();

                // The setting is upper-cased before the comparison, so the match depends on how
                // Mtd.FactoryCode2DBarcode is cased; a match makes the printer use the StationName
                // + "2DBarcode" configuration.
                if (SysteSetting.CreateBarcode && SysteSetting.FactoryCode.ToUpper() == Mtd.FactoryCode2DBarcode)
                    barcodePrinter = new Printer(StationName + "2DBarcode");
                else
                    barcodePrinter = new Printer(StationName);


                // Returning here leaves every protocol object, monitor and notifier unassigned and
                // starts no background task; StartupRun and ResetRun check MNStartup and MNReset
                // for null, which covers this case.
                if (printService == null)
                {
                    arrLog.Add("printService==null");
                    Log.GetIns().WriteReadmeLog(arrLog);
                    return;
                }
                if (deviceService == null)
                {
                    arrLog.Add("deviceService==null");
                    Log.GetIns().WriteReadmeLog(arrLog);
                    return;
                }

                MMReadPLC = new MasterMonitor(StationName);

                // Each FatekProtocol instance gets a single completion handler, so the instance
                // that finished tells the handler which request the reply belongs to.
                FpSystemReady = new FatekProtocol();
                FpSystemReady.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpSystemReady_WriteSeriesDataComplete);

                FpFoolProofing = new FatekProtocol();
                FpFoolProofing.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpFoolProofing_WriteSeriesDataComplete);


                FpDownLoad = new FatekProtocol();
                FpDownLoad.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                // FpDownLoadSetValue and the speed, inch, drop and overproof instances below all
                // share FpDownLoad_WriteSeriesDataComplete with FpDownLoad, so that handler gets
                // the replies for every one of these series writes.
                FpDownLoadSetValue = new FatekProtocol();
                FpDownLoadSetValue.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                FpDownLoadSpeed2 = new FatekProtocol();
                FpDownLoadSpeed2.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                FpDownLoadSpeed3 = new FatekProtocol();
                FpDownLoadSpeed3.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                FpDownLoadInch = new FatekProtocol();
                FpDownLoadInch.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                FpDownLoadDrop = new FatekProtocol();
                FpDownLoadDrop.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                FpDownLoadOverproof = new FatekProtocol();
                FpDownLoadOverproof.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);


                // Chains FirstOrDefault().listDevices, so a missing "Interaction" group throws,
                // and the catch then leaves the remaining members unassigned. A missing
                // "DownloadHandshake" device instead gives a null DownloadDevice, which is passed
                // to ReceiveNotify as it is.
                DownloadDevice = deviceService.listGroups.Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(d => d.Title == "DownloadHandshake").FirstOrDefault();
                RNDownloadDevice = new ReceiveNotify(DownloadDevice, deviceService.IP, deviceService.Port, deviceService.StationNo, "0");
                RNDownloadDevice.DeviceActionComplete += new ReceiveNotify.DeviceActionEventArgs(RNDownloadDevice_DeviceActionComplete);

                FpDownLoadON = new FatekProtocol();
                FpDownLoadON.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoadON_WriteMixedDataComplete);

                FpDownLoadOFF = new FatekProtocol();
                FpDownLoadOFF.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoadOFF_WriteMixedDataComplete);

                FpUpLoad = new FatekProtocol();
                FpUpLoad.ReadMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpUpLoad_ReadMixedDataComplete);

                FpUpLoadON = new FatekProtocol();
                FpUpLoadON.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpUpLoadON_WriteMixedDataComplete);

                FpUpLoadOFF = new FatekProtocol();
                FpUpLoadOFF.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpUpLoadOFF_WriteMixedDataComplete);

                UploadDevice = deviceService.listGroups.Where(g => g.Name == "Interaction").FirstOrDefault().listDevices.Where(d => d.Title == "UploadHandshake").FirstOrDefault();
                RNUploadDevice = new ReceiveNotify(UploadDevice, deviceService.IP, deviceService.Port, deviceService.StationNo, "0");
                RNUploadDevice.DeviceActionComplete += new ReceiveNotify.DeviceActionEventArgs(RNUploadDevice_DeviceActionComplete);


                // Watches the signal point and its handshake point as one set, and reports a
                // change of either through RMMDownloadSignal_Handshake_DeviceChange.
                RMMDownloadSignal_Handshake = new ReadMoreMonitor(StationName, new string[] { "DownloadSignal", "DownloadHandshake" });
                RMMDownloadSignal_Handshake.DeviceChange += new ReadMoreMonitor.DeviceChangeEventArgs(RMMDownloadSignal_Handshake_DeviceChange);

                RMMUploadSignal_Handshake = new ReadMoreMonitor(StationName, new string[] { "UploadSignal", "UploadHandshake" });
                RMMUploadSignal_Handshake.DeviceChange += new ReadMoreMonitor.DeviceChangeEventArgs(RMMUploadSignal_Handshake_DeviceChange);

                // Tracks the PLC-side reset point; FpPCRest and FpPCUnRest below are the PC-side
                // writes that go with it.
                RMPLCRest = new ReadMonitor(StationName, "PLCRest");
                RMPLCRest.DeviceChange += new ReadMonitor.DeviceChangeEventArgs(RMPLCRest_DeviceChange);

                FpPCRest = new FatekProtocol();
                FpPCRest.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpPCRest_WriteSeriesDataComplete);

                FpPCUnRest = new FatekProtocol();
                FpPCUnRest.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpPCUnRest_WriteSeriesDataComplete);

                FpRealTimeWeighing = new FatekProtocol();
                FpRealTimeWeighing.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpRealTimeWeighing_ReadSeriesDataComplete);

                FpRealTimeMeasurement = new FatekProtocol();
                FpRealTimeMeasurement.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpRealTimeMeasurement_ReadSeriesDataComplete);

                FpConnectionStatus = new FatekProtocol();
                FpConnectionStatus.LoopBackComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpConnectionStatus_LoopBackComplete);

                FpAlarm = new FatekProtocol();
                FpAlarm.ReadSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpAlarm_ReadSeriesDataComplete);

                RMPLCRUNNING = new ReadMonitor(StationName, "PLCRUNNING");
                RMPLCRUNNING.DeviceChange += new ReadMonitor.DeviceChangeEventArgs(RMPLCRUNNING_DeviceChange);


                RMPLCManual = new ReadMonitor(StationName, "PLCManual");
                RMPLCManual.DeviceChange += new ReadMonitor.DeviceChangeEventArgs(RMPLCManual_DeviceChange);

                RMPLCAuto = new ReadMonitor(StationName, "PLCAUTO");
                RMPLCAuto.DeviceChange += new ReadMonitor.DeviceChangeEventArgs(RMPLCAuto_DeviceChange);

                FpAutoManual = new FatekProtocol();
                FpAutoManual.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpAutoManual_WriteSeriesDataComplete);

                FpPCAlarmON = new FatekProtocol();
                FpPCAlarmON.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpPCAlarmON_WriteSeriesDataComplete);

                FpPCAlarmOFF = new FatekProtocol();
                FpPCAlarmOFF.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpPCAlarmOFF_WriteSeriesDataComplete);


                // StartupGroup and ResetGroup are null when their group name is absent; they are
                // handed to MasterNotify unchecked.
                StartupGroup = deviceService.listGroups.Where(g => g.Name == "DeviceStartup").FirstOrDefault();
                MNStartup = new MasterNotify(StartupGroup, deviceService.IP, deviceService.Port, deviceService.StationNo);
                MNStartup.DeviceActionComplete += new MasterNotify.DeviceActionEventArgs(MNStartup_DeviceActionComplete);

                ResetGroup = deviceService.listGroups.Where(g => g.Name == "DeviceReset").FirstOrDefault();
                MNReset = new MasterNotify(ResetGroup, deviceService.IP, deviceService.Port, deviceService.StationNo);
                MNReset.DeviceActionComplete += new MasterNotify.DeviceActionEventArgs(MNReset_DeviceActionComplete);

                FpSystemReset = new FatekProtocol();
                FpSystemReset.WriteMixedDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpSystemReset_WriteMixedDataComplete);

                FpPauseON = new FatekProtocol();
                FpPauseON.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpPauseON_WriteSeriesDataComplete);

                FpPauseOFF = new FatekProtocol();
                FpPauseOFF.WriteSeriesDataComplete += new DeviceService.NetWork.ReceiveEvent.PLCRespondHandler(FpPauseOFF_WriteSeriesDataComplete);


                // These four steps run in sequence on one task, with TestPLCState first, while the
                // other tasks started below run alongside it and alongside the rest of the
                // constructor, in no fixed order.
                Task TestPLCConnetType = new Task(() =>
                {

                    TestPLCState();

                    GetRealTimeWeighing();

                    GetRealTimeMeasurement();

                    GetRealTimeAlarm();

                });
                TestPLCConnetType.Start();

                Task tFpDownLoadOFF = new Task(() =>
                {
                    WriteFpDownLoadOFF();
                });
                tFpDownLoadOFF.Start();

                Task tFpUpLoadOFF = new Task(() =>
                {
                    WriteFpUpLoadOFF();
                });
                tFpUpLoadOFF.Start();



                Task tSysteReady = new Task(() =>
                {
                    WriteSysteReady("0");
                });
                tSysteReady.Start();

                Task tFoolProofing = new Task(() =>
                {
                    // The fool-proofing point is written as "1" or "0" from
                    // SysteSetting.FoolProofing.
                    FoolProofing(SysteSetting.FoolProofing ? "1" : "0");
                });
                tFoolProofing.Start();


                Task tFpPCRest = new Task(() =>
                {
                    FpPCRestON();
                });
                tFpPCRest.Start();


                // Set after the background tasks have started, so they may run before this value
                // is in place. A system reset later sets MeteringDefault, not this value.
                meteringControl = MeteringControl.DifferentMeasurementInBarrel;

            }
            catch (Exception ex)
            {
                // Any exception ends construction at that point, and every member after the
                // failing line stays null.
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void RMPLCRUNNING_DeviceChange(string PointAddress, string PointValue)
        {

        }


        #region 设备启动

        /// <summary>
        /// Only sends the DeviceStartup group action; MState becomes RUNNING later, in
        /// MNStartup_DeviceActionComplete.
        /// </summary>
        private void StartupRun()
        {
            try
            {
                if (MNStartup != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("设备启动讯号");
                    Log.GetIns().WriteReadmeLog(arrLog);
                    MNStartup.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// The notifier raises this outside the UI thread, so MState is set through btnStart's
        /// Dispatcher. Invoke blocks the caller until the UI thread has run the assignment.
        /// </summary>
        private void MNStartup_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("设备启动Complete");
                Log.GetIns().WriteReadmeLog(arrLog);
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    MState = StateMachine.RUNNING;
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion


        /// <summary>
        /// Public entry for a reset from the PC, which logs the click and runs SystemReset
        /// synchronously, so the caller waits up to about 3 s.
        /// </summary>
        public void PCRest()
        {
            if (RunningState != StateMachine.Error)
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 点击 复归信号");
                Log.GetIns().WriteReadmeLog(arrLog);
                SystemReset();
            }
        }

        /// <summary>
        /// Marks the reset as pending, writes 0 to every SystemReset point, then waits up to 3000
        /// ms (30 polls of 100 ms) for the write-complete handler to set isSystemReset back to
        /// true. If no reply arrives in that window, the timeout is logged and the reset is not
        /// repeated here; the operator can trigger it again.
        /// </summary>
        private void SystemReset()
        {
            try
            {
                // Cleared before the lookup, so if the lookup or the write throws, the flag stays
                // false until some later completion sets it.
                isSystemReset = false;
                Group systemResetGroup = deviceService.listGroups.Where(g => g.Name == "SystemReset").FirstOrDefault();
                // One row for each device in the group, holding its IO address and the value "0":
                // a group of three devices gives a 3×2 array that sets all three points to 0.
                string[,] outdata = new string[systemResetGroup.listDevices.Count, 2];

                for (int i = 0; i < systemResetGroup.listDevices.Count; i++)
                {
                    outdata[i, 0] = systemResetGroup.listDevices[i].IO_Address;
                    outdata[i, 1] = "0";
                }
                // The port is parsed on every call, so a non-numeric port throws into the catch
                // before any wait.
                FpSystemReset.WriteMixedData(deviceService.IP, Int32.Parse(deviceService.Port), deviceService.StationNo, CommandCode.REQ_MIXED_W_CONTECT, outdata);

                // Although the polling runs in a task, t.Wait() blocks the calling thread for the
                // whole wait, and the loop ends as soon as the flag is seen.
                using (Task t = new Task(() =>
                {
                    for (int i = 0; i < 3000; i = i + 100)
                    {
                        if (isSystemReset)
                        {
                            return;
                        }
                        else
                        {
                            Thread.Sleep(100);
                        }
                    }
                }))
                {
                    t.Start();
                    t.Wait();
                }

                // Still false means the PLC did not confirm within 3000 ms, so the timeout is
                // logged instead of proceeding.
                if (!isSystemReset)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("系统复位 写入超时");
                    Log.GetIns().WriteReadmeLog(arrLog);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Reply to SystemReset's mixed write that rebuilds local state and then starts the
        /// hardware reset.
        /// </summary>
        private void FpSystemReset_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {

            try
            {
                // Set first so that SystemReset's waiting loop can end at once. That loop may
                // finish while the rest of this handler is still running.
                isSystemReset = true;
                // Reloads the device configuration before InitScaleQueue_ChannelNO and
                // UpdateQueue, which come after it here.
                LoadDeviceXml.InitDevice();
                UpdateRestWorkOrderNo();
                InitScaleQueue_ChannelNO();
                // Drops pending work commands, and the lines below reset metering to its default
                // and clear the current work order before MSReset runs.
                listWorkCommandModels.Clear();
                meteringControl = MeteringControl.MeteringDefault;

                RealTimeValueMS.CurrentWorkOrderNo = "";

                MSReset();


                UpdateQueue();

                // The device reset comes last, after local state is cleared; its completion,
                // MNReset_DeviceActionComplete, sets MState to IDLE.
                ResetRun();

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #region 设备复归

        /// <summary>
        /// Sends the DeviceReset group action when MNReset exists; nothing is sent if construction
        /// stopped before MNReset was created.
        /// </summary>
        private void ResetRun()
        {
            try
            {
                if (MNReset != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("设备重启讯号");
                    Log.GetIns().WriteReadmeLog(arrLog);
                    MNReset.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Like the startup handler, it sets MState through btnStart's Dispatcher because the
        /// notification may come from a non-UI thread.
        /// </summary>
        private void MNReset_DeviceActionComplete(string ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("设备重启Complete");
                Log.GetIns().WriteReadmeLog(arrLog);
                btnStart.Dispatcher.Invoke(new Action(() =>
                {
                    MState = StateMachine.IDLE;
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        /// <summary>
        /// Only a value of "1" changes anything, so the mode shown is set by whichever of the Auto
        /// and Manual points last reported 1. showButton(1) is the Auto layout, 2 is Manual and 0
        /// is the startup layout.
        /// </summary>
        private void RMPLCAuto_DeviceChange(string PointAddress, string PointValue)
        {
            try
            {
                if (PointValue == "1")
                {
                    arrLog = new ArrayList();
                    arrLog.Add("PLC 自动信号 ON");
                    Log.GetIns().WriteReadmeLog(arrLog);

                    showButton(1);
                    runningType = RunningType.AUTO;
                    RealTimeValueMS.AutoManualNotify.AutoModel = true;
                }
                else
                {
                    //不改变显示，这样可以显示当前是什么状态
                }
            }
            catch (Exception e)
            {

                Log.GetIns().WriteErrorLog(e);
            }
        }

        /// <summary>
        /// Mirrors the Auto handler for the Manual point: it sets runningType to Manual, clears
        /// AutoModel and shows layout 2, logging after the change rather than before.
        /// </summary>
        private void RMPLCManual_DeviceChange(string PointAddress, string PointValue)
        {
            try
            {
                if (PointValue == "1")
                {
                    runningType = RunningType.Manual;
                    RealTimeValueMS.AutoManualNotify.AutoModel = false;
                    showButton(2);
                    arrLog = new ArrayList();
                    arrLog.Add("PLC 手动信号 ON");
                    Log.GetIns().WriteReadmeLog(arrLog);
                }
                else
                {
                    //不改变显示，这样可以显示当前是什么状态
                }
            }
            catch (Exception e)
            {

                Log.GetIns().WriteErrorLog(e);
            }
        }
    }
}
