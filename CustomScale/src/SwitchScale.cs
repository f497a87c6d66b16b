using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CustomScale.Business.CustomModel;
using CustomScale.Business.CustomScale;
using CustomScale.Business.Common.SystemManage;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using Common;
using DeviceService.Device;
using System.ComponentModel;
using OPCDeviceService.Device;
using CustomScale.Business.Common;
using System.Collections;
using DriverServiceEx.Device;
using AutoScale.Model;
namespace CustomScale
{
    /// <summary>
    /// Nearly every method follows one pattern: branch on systemSetting.CommType, check that the
    /// matching driver field is non-null, call the driver, and log any exception. A CommType
    /// outside the three handled values makes these calls do nothing. Line numbers handed to the
    /// base are the literal 1, and the settings overrides ignore any other line, so one instance
    /// serves one line.
    /// </summary>
    public class SwitchScale : CustomTemplate
    {

        /// <summary>
        /// Velrinix device description, found by its name in the loaded device XML. Besides
        /// building the driver, its listGroups are enumerated by the two settings tab builders at
        /// the end of the class when CommType is YHComm. If it is null at that point the foreach
        /// throws, and the builder's catch returns the list it has built so far, which is empty.
        /// </summary>
        private DeviceService.Device.DeviceService deviceService = null;
        /// <summary>
        /// Driver for the YHComm link. It reports real-time data as raw address-to-text pairs,
        /// which PRRealTimeValue decodes against the driver's own group device lists: gScaleValue,
        /// gHandshake, gMeasurement and gAlarm.
        /// </summary>
        private VELRINIXScale velrinixScale = null;


        /// <summary>
        /// OPC channel with LineNo "1" on the server named "Scale01". In this class it is read only
        /// by the factory and system tab builders, which take their group and item names from its
        /// listGroups.
        /// </summary>
        private OPCDeviceService.Device.Channel DeviceSeviceChannel = null;
        /// <summary>
        /// Driver for the OPCComm link. It raises switch and scale values already keyed by client
        /// handle, so this class does no address decoding for it.
        /// </summary>
        private OPCScale opcScale = null;
        /// <summary>
        /// Line-1 channel for the SubComm link, taken from the subsystem settings. Like
        /// DeviceSeviceChannel, it is read only by the tab builders, which take their groups from
        /// its ListItems.
        /// </summary>
        private Channel<Group<DriverServiceEx.Device.Item>> SubChannel = null;
        /// <summary>
        /// Driver for the SubComm link. It raises the same events as opcScale plus
        /// ScaleCheckRecordData, and it is the only driver that is sent SaveScaleCheckComplete.
        /// </summary>
        private VanScale subScale = null;

        /// <summary>
        /// Manual-mode window. It stays null until the manual tab is first opened and is replaced
        /// by each later open. Handlers that update buttons, show weighings or record scale checks
        /// read this field, so they act on the most recently created window.
        /// </summary>
        private ManualMode winManualMode = null;



        /// <summary>
        /// Overriding DefaultStyleKey with typeof(CustomTemplate) makes WPF resolve this control's
        /// default style by the base type's key. SwitchScale therefore uses the template defined
        /// for CustomTemplate and needs no style of its own.
        /// </summary>
        static SwitchScale()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SwitchScale), new FrameworkPropertyMetadata(typeof(CustomTemplate)));
        }

        /// <summary>
        /// The base constructor runs first with the two barcode printers and the settings, and this
        /// body then builds at most one driver. The whole body sits in one try, so a lookup that
        /// throws stops the wiring at that point. The error is logged, and the control is still
        /// created with whatever fields were set before the failure.
        /// </summary>
        public SwitchScale(PrintBarcode printBarcode, PrintBarcode printErrorBarcode, Business.Common.SystemManage.SystemClass.SystemSetting systemSetting)
            : base(printBarcode, printErrorBarcode, systemSetting)
        {

            try
            {
                // Only one of velrinixScale, opcScale and subScale is created, chosen by CommType.
                // Every method checks CommType and then null, so the other two stay null and are
                // never used.
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    // The device is looked up by the fixed name "Scale01". If it is missing,
                    // VELRINIXScale receives null. The OPC branch dereferences a missing server, which
                    // throws; the catch below logs it and leaves the control with no driver.
                    deviceService = Business.Common.SystemManage.SystemClass.LoadDeviceXml.listDeviceServices.Where(N => N.Name == "Scale01").FirstOrDefault();
                    // VELRINIXScale is built directly from the device description, while OPCScale
                    // and VanScale receive systemSetting instead.
                    velrinixScale = new VELRINIXScale(deviceService);
                    // All event wiring is finished before any driver request is sent. In this
                    // class, each completion event is the only trigger for the next step of its
                    // chain, so a completion raised with no subscriber would leave that chain
                    // stopped partway.
                    velrinixScale.RealTimeValue += Scale_RealTimeValue;
                    velrinixScale.FormulaAutoWriteComplete += Scale_FormulaAutoWriteComplete;
                    velrinixScale.FormulaManualWriteComplete += Scale_FormulaManualWriteComplete;
                    velrinixScale.FormulaReceiveOFFComplete += Scale_FormulaReceiveOFFComplete;
                    velrinixScale.FormulaReceiveONComplete += Scale_FormulaReceiveONComplete;
                    velrinixScale.FormulaRequestComplete += Scale_FormulaRequestComplete;
                    velrinixScale.DataUpLoadBucketComplete += Scale_DataUpLoadBucketComplete;
                    velrinixScale.DataUpLoadMeasureBucketComplete += Scale_DataUpLoadMeasureBucketComplete;
                    velrinixScale.DataUpLoadReceiveOFFComplete += Scale_DataUpLoadReceiveOFFComplete;
                    velrinixScale.DataUpLoadReceiveONComplete += Scale_DataUpLoadReceiveONComplete;
                    velrinixScale.DataUpLoadRequestComplete += Scale_DataUpLoadRequestComplete;
                    velrinixScale.SystemRunComplete += Scale_SystemRunComplete;
                    velrinixScale.SystemRestartComplete += Scale_SystemRestartComplete;
                    velrinixScale.SystemResetComplete += Scale_SystemResetComplete;
                    velrinixScale.NextMeasurementFlagComplete += Scale_NextMeasurementFlagComplete;
                    velrinixScale.ManualMeasuringSignalWriteComplete += Scale_ManualMeasuringSignalWriteComplete;
                    velrinixScale.SaveParameterComplete += Scale_SaveParameterComplete;
                    velrinixScale.GetBoolenParameterComplete += Scale_GetBoolenParameterComplete;
                    velrinixScale.GetDoubleParameterComplete += Scale_GetDoubleParameterComplete;
                    velrinixScale.ScanWriteComplete += Scale_ScanWriteComplete;
                    velrinixScale.ScanResetFlagComplete += Scale_ScanResetFlagComplete;
                    velrinixScale.ScanResetBucketNoComplete += Scale_ScanResetBucketNoComplete;
                    // Connection state goes straight to the base through Scale_ConnectionComplete;
                    // this class keeps no connection flag of its own.
                    velrinixScale.ConnectionComplete += Scale_ConnectionComplete;
                    // Only the Velrinix link loads material stock and sends a reset at construction.
                    // OPC and Sub instead wait for their init-load and alarm events.
                    ON_CM_GetMaterialStock(true);
                    // The reset is sent after every handler is attached so that its reply can
                    // reach Scale_SystemResetComplete. For Velrinix, ON_VO_SystemReset performs
                    // the reset through SystemResetWrite.
                    ON_VO_SystemReset();
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    // Names are compared with an exact, case-sensitive string match, the same
                    // "Scale01" name the Velrinix branch uses for its device.
                    OPCDeviceService.Device.Server opcDeviceService = Business.Common.SystemManage.SystemClass.LoadDeviceXml.listOPCDeviceServices.Where(n => n.Name == "Scale01").FirstOrDefault();
                    // Only channel LineNo "1" is used; this control handles a single line.
                    DeviceSeviceChannel = opcDeviceService.listChannels.Where(n => n.LineNo == "1").FirstOrDefault();
                    // OPCScale receives systemSetting, not the server or channel found above. In
                    // this class, those two objects are used only by the settings tab builders.
                    opcScale = new OPCScale(systemSetting);
                    opcScale.FormulaAutoWriteComplete += Scale_FormulaAutoWriteComplete;
                    opcScale.FormulaManualWriteComplete += Scale_FormulaManualWriteComplete;
                    opcScale.FormulaReceiveOFFComplete += Scale_FormulaReceiveOFFComplete;
                    opcScale.FormulaReceiveONComplete += Scale_FormulaReceiveONComplete;
                    opcScale.FormulaRequestComplete += Scale_FormulaRequestComplete;
                    opcScale.DataUpLoadBucketComplete += Scale_DataUpLoadBucketComplete;
                    opcScale.DataUpLoadMeasureBucketComplete += Scale_DataUpLoadMeasureBucketComplete;
                    opcScale.DataUpLoadReceiveOFFComplete += Scale_DataUpLoadReceiveOFFComplete;
                    opcScale.DataUpLoadReceiveONComplete += Scale_DataUpLoadReceiveONComplete;
                    opcScale.DataUpLoadRequestComplete += Scale_DataUpLoadRequestComplete;
                    opcScale.SystemRunComplete += Scale_SystemRunComplete;
                    opcScale.SystemRestartComplete += Scale_SystemRestartComplete;
                    opcScale.SystemResetComplete += Scale_SystemResetComplete;
                    opcScale.NextMeasurementFlagComplete += Scale_NextMeasurementFlagComplete;
                    // OPC and Sub report switch groups already decoded by tag name, so they use
                    // opcScale_RealTimeValue instead of the Velrinix address decoding.
                    opcScale.RealTimeValue += opcScale_RealTimeValue;
                    opcScale.ScaleRealTimeValue += opcScale_ScaleRealTimeValue;
                    // When the PC alarm step completes, opcScale_PCAlarmComplete reloads the
                    // material stock. This is the same call the Velrinix branch makes once, at
                    // construction.
                    opcScale.PCAlarmComplete += opcScale_PCAlarmComplete;
                    opcScale.ManualMeasuringSignalWriteComplete += Scale_ManualMeasuringSignalWriteComplete;
                    opcScale.GetBoolenParameterComplete += Scale_GetBoolenParameterComplete;
                    opcScale.GetDoubleParameterComplete += Scale_GetDoubleParameterComplete;
                    opcScale.SaveParameterComplete += Scale_SaveParameterComplete;
                    opcScale.ScanWriteComplete += Scale_ScanWriteComplete;
                    opcScale.ScanResetFlagComplete += Scale_ScanResetFlagComplete;
                    opcScale.ScanResetBucketNoComplete += Scale_ScanResetBucketNoComplete;
                    opcScale.ConnectionComplete += Scale_ConnectionComplete;
                    // Only OPC and Sub are subscribed to this init-load event, which sets the
                    // line-1 entry in dicSystemResetInitLoad. With Velrinix, this class never
                    // fills that dictionary.
                    opcScale.SystemResetInitLoadComplete += Scale_SystemResetInitLoadComplete;

                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {

                    // The Sub link takes its line-1 channel from the subsystem settings rather
                    // than the device XML.
                    SubChannel = Business.Common.SystemManage.SystemClass.SubsystemSetting.IDeviceService.ListItems.Where(n => n.LineNo == "1").FirstOrDefault();
                    // VanScale also takes systemSetting and raises the same set of completion
                    // events as OPCScale, so the two links share every handler below except the
                    // scale-check record.
                    subScale = new VanScale(systemSetting);
                    subScale.FormulaAutoWriteComplete += Scale_FormulaAutoWriteComplete;
                    subScale.FormulaManualWriteComplete += Scale_FormulaManualWriteComplete;
                    subScale.FormulaReceiveOFFComplete += Scale_FormulaReceiveOFFComplete;
                    subScale.FormulaReceiveONComplete += Scale_FormulaReceiveONComplete;
                    subScale.FormulaRequestComplete += Scale_FormulaRequestComplete;
                    subScale.DataUpLoadBucketComplete += Scale_DataUpLoadBucketComplete;
                    subScale.DataUpLoadMeasureBucketComplete += Scale_DataUpLoadMeasureBucketComplete;
                    subScale.DataUpLoadReceiveOFFComplete += Scale_DataUpLoadReceiveOFFComplete;
                    subScale.DataUpLoadReceiveONComplete += Scale_DataUpLoadReceiveONComplete;
                    subScale.DataUpLoadRequestComplete += Scale_DataUpLoadRequestComplete;
                    subScale.SystemRunComplete += Scale_SystemRunComplete;
                    subScale.SystemRestartComplete += Scale_SystemRestartComplete;
                    subScale.SystemResetComplete += Scale_SystemResetComplete;
                    subScale.NextMeasurementFlagComplete += Scale_NextMeasurementFlagComplete;
                    // Sub reuses the opcScale_ handlers, so its switch groups are routed by the
                    // same tag strings "Handshake", "Measurement" and "Alarm". Any other tag is
                    // ignored.
                    subScale.RealTimeValue += opcScale_RealTimeValue;
                    subScale.ScaleRealTimeValue += opcScale_ScaleRealTimeValue;
                    subScale.PCAlarmComplete += opcScale_PCAlarmComplete;
                    subScale.ManualMeasuringSignalWriteComplete += Scale_ManualMeasuringSignalWriteComplete;
                    subScale.GetBoolenParameterComplete += Scale_GetBoolenParameterComplete;
                    subScale.GetDoubleParameterComplete += Scale_GetDoubleParameterComplete;
                    subScale.SaveParameterComplete += Scale_SaveParameterComplete;
                    subScale.ScanWriteComplete += Scale_ScanWriteComplete;
                    subScale.ScanResetFlagComplete += Scale_ScanResetFlagComplete;
                    subScale.ScanResetBucketNoComplete += Scale_ScanResetBucketNoComplete;
                    subScale.ConnectionComplete += Scale_ConnectionComplete;
                    subScale.SystemResetInitLoadComplete += Scale_SystemResetInitLoadComplete;
                    // Only the Sub driver reports scale-check records to the manual window.
                    subScale.ScaleCheckRecordData += subScale_ScaleCheckRecordData;
                }

            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the constructor does not fail for
                // its caller. A broken device configuration shows up only in the error log, and
                // later driver calls are skipped wherever the driver field was never assigned.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }

        }

        #region 放行计量桶事件
        /// <summary>
        /// First step of the formula download handshake, raised once the PC download Start signal
        /// has been written true.
        /// </summary>
        private void Scale_FormulaReceiveONComplete()
        {
            try
            {
                // arrLog is given a new list before each message instead of being cleared. A list
                // already passed to WriteReadmeLog is therefore not changed by the next message
                // written through the same field.
                this.arrLog = new ArrayList();
                this.arrLog.Add("PC 配方下载信号写入 True 成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.FormulaDownload));

                // The download chain runs PC Start true, then the formula write or a read of the
                // PLC Request, then PC handshake false. When no work order is waiting for a
                // formula, the write is skipped but the Request is still read so the handshake
                // still closes.
                if (CurrentWorkOrder != null)
                {
                    // Example of the full auto chain for a work order in WaitDownLoadFormula:
                    // Start true, then FormulaWrite, then Scale_FormulaAutoWriteComplete on its
                    // auto branch, then a Request read, then Scale_FormulaRequestComplete, then
                    // handshake false, and finally Scale_FormulaReceiveOFFComplete.
                    if (CurrentWorkOrder.WorkOrderMeasuring == WorkOrderMeasuring.WaitDownLoadFormula)
                    {
                        this.arrLog = new ArrayList();
                        this.arrLog.Add("当前需要下载配方，开始写入配方");
                        this.arrLog.Add(string.Format("工单号{0},批次号{1}", CurrentWorkOrder.WorkOrderNo, CurrentWorkOrder.CurrentBatch));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.FormulaDownload));

                        // Whichever link is active, only the LineNO 1 entries of
                        // listBucketFormulas are written. Formulas for other lines stay in the
                        // work order, and this control does not send them.
                        if (systemSetting.CommType == CommTypeEnum.YHComm)
                        {
                            if (velrinixScale != null)
                            {
                                // Only line-1 bucket formulas are sent, and 0 is passed as the
                                // second argument, unlike the manual write, which passes the
                                // selected serial number.
                                velrinixScale.FormulaWrite(CurrentWorkOrder.listBucketFormulas.Where(s => s.LineNO == 1).ToList(), 0);
                            }
                        }
                        else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                        {
                            if (opcScale != null)
                            {
                                opcScale.FormulaWrite(CurrentWorkOrder.listBucketFormulas.Where(s => s.LineNO == 1).ToList(), 0);
                            }
                        }
                        else if (systemSetting.CommType == CommTypeEnum.SubComm)
                        {
                            if (subScale != null)
                            {
                                subScale.FormulaWrite(CurrentWorkOrder.listBucketFormulas.Where(s => s.LineNO == 1).ToList(), 0);
                            }
                        }


                    }
                    else
                    {
                        this.arrLog = new ArrayList();
                        this.arrLog.Add("当前不需要下载配方,开始获取配方下载 PLC Request OFF");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.FormulaDownload));

                        if (systemSetting.CommType == CommTypeEnum.YHComm)
                        {
                            if (velrinixScale != null)
                            {
                                velrinixScale.GetFormulaPLCRepuest();
                            }
                        }
                        else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                        {
                            if (opcScale != null)
                            {
                                opcScale.GetFormulaPLCRepuest();
                            }
                        }
                        else if (systemSetting.CommType == CommTypeEnum.SubComm)
                        {
                            if (subScale != null)
                            {
                                subScale.GetFormulaPLCRepuest();
                            }
                        }
                    }
                }
                else
                {
                    // A null CurrentWorkOrder takes the same path as a work order in another
                    // state, so the handshake still closes when no order is loaded.
                    this.arrLog = new ArrayList();
                    this.arrLog.Add("当前不需要下载配方,开始获取配方下载 PLC Request OFF");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.FormulaDownload));
                    if (systemSetting.CommType == CommTypeEnum.YHComm)
                    {
                        if (velrinixScale != null)
                        {
                            velrinixScale.GetFormulaPLCRepuest();
                        }
                    }
                    else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                    {
                        if (opcScale != null)
                        {
                            opcScale.GetFormulaPLCRepuest();
                        }
                    }
                    else if (systemSetting.CommType == CommTypeEnum.SubComm)
                    {
                        if (subScale != null)
                        {
                            subScale.GetFormulaPLCRepuest();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Handler for the driver's manual-write completion. It writes DownloadManualFormulaSignal
        /// true through ON_VO_FormulaManualWriteComplete, and the confirmation of that write starts
        /// the 3000 ms pulse in Scale_ManualMeasuringSignalWriteComplete.
        /// </summary>
        private void Scale_FormulaManualWriteComplete()
        {
            ON_VO_FormulaManualWriteComplete(true);
        }
        /// <summary>
        /// Fires after a formula write finishes, from either the auto download or a manual formula
        /// write.
        /// </summary>
        private void Scale_FormulaAutoWriteComplete()
        {
            try
            {
                // In manual mode a completed formula write is followed by the download signal
                // pulse instead of the auto handshake. Both modes share this event because the
                // same FormulaWrite method is used.
                if (MState == RunningState.MANUAL)
                {
                    //应该是配方手动写入状态
                    this.arrLog = new ArrayList();
                    this.arrLog.Add("手动配方写入成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Complete);

                    if (systemSetting.CommType == CommTypeEnum.YHComm)
                    {
                        if (velrinixScale != null)
                        {
                            // This true write is the start of a pulse. Its confirmation arrives in
                            // Scale_ManualMeasuringSignalWriteComplete, which waits 3000 ms and
                            // then writes the signal false through
                            // ON_VO_FormulaManualWriteComplete(false). The false confirmation then
                            // turns off the formula-write button in the manual window.
                            velrinixScale.ManualMeasuringSignalWrite(true, ManualMeasuringSignal.DownloadManualFormulaSignal);
                        }
                    }
                    else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                    {
                        if (opcScale != null)
                        {
                            opcScale.ManualMeasuringSignalWrite(true, ManualMeasuringSignal.DownloadManualFormulaSignal);
                        }
                    }
                    else if (systemSetting.CommType == CommTypeEnum.SubComm)
                    {
                        if (subScale != null)
                        {
                            subScale.ManualMeasuringSignalWrite(true, ManualMeasuringSignal.DownloadManualFormulaSignal);
                        }

                    }

                }
                else
                {
                    // In auto mode, the write only leads to a read of the PLC Request. The result
                    // arrives in Scale_FormulaRequestComplete, which turns the PC handshake off.
                    this.arrLog = new ArrayList();
                    this.arrLog.Add("自动配方写入成功，获取配方交握信号Request OFF");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.FormulaDownload));

                    if (systemSetting.CommType == CommTypeEnum.YHComm)
                    {
                        if (velrinixScale != null)
                        {
                            velrinixScale.GetFormulaPLCRepuest();
                        }
                    }
                    else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                    {
                        if (opcScale != null)
                        {
                            opcScale.GetFormulaPLCRepuest();
                        }
                    }
                    else if (systemSetting.CommType == CommTypeEnum.SubComm)
                    {
                        if (subScale != null)
                        {
                            subScale.GetFormulaPLCRepuest();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }

        }
        /// <summary>
        /// Once the PLC Request is read, the PC side of the handshake is turned off. Velrinix uses its
        /// own completion call; OPC and Sub write the handshake false.
        /// </summary>
        private void Scale_FormulaRequestComplete()
        {
            try
            {
                this.arrLog = new ArrayList();
                this.arrLog.Add("获取配方交握信号Request OFF 成功，执行配方交握信号OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.FormulaDownload));
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.DownLoadFormulaReceiveActionComplete();
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.FormulaPCHandShake(false);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.FormulaPCHandShake(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Last step of the formula chain. It only closes the log block with a separator line and
        /// changes no state, so nothing waits on it.
        /// </summary>
        private void Scale_FormulaReceiveOFFComplete()
        {
            try
            {
                this.arrLog = new ArrayList();
                this.arrLog.Add("配方交握信号OFF 成功");
                this.arrLog.Add("==========================================================");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.FormulaDownload));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// First step of the data-upload handshake: clear old results, read bucket weights, and
        /// report them through Scale_DataUpLoadBucketComplete.
        /// </summary>
        private void Scale_DataUpLoadReceiveONComplete()
        {
            try
            {
                this.arrLog = new ArrayList();
                this.arrLog.Add("====================================================");
                this.arrLog.Add("PC 数据上传信号写入 True 成功，获取各桶计量重量");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.DataUpload));

                // Weights from the previous upload are cleared before the new buckets are read, so
                // results from two uploads never mix.
                listDataUpLoads.Clear();

                // This base call comes after the old results are cleared and before the bucket
                // read starts, so its work takes place before any bucket weight from this upload
                // arrives.
                ON_VO_GetScale2Weighing();

                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.BucketWeighingRead();
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.BucketWeighingRead();
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.BucketWeighingRead();
                    }
                }


            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        private void Scale_DataUpLoadBucketComplete(Dictionary<int, double> dicValue)
        {
            try
            {
                ON_VO_BucketWeighingValue(1, dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Closes the data-upload handshake the same way the formula handshake is closed.
        /// </summary>
        private void Scale_DataUpLoadRequestComplete()
        {
            try
            {
                this.arrLog = new ArrayList();
                this.arrLog.Add("获取数据上传交握信号Request OFF 成功，执行数据上传交握信号OFF");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.DataUpload));
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.DataUpLoadReceiveActionComplete();
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.DataUploadPCHandShake(false);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.DataUploadPCHandShake(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Last step of the upload chain. It only writes the closing separator, matching the one
        /// written when the chain began in Scale_DataUpLoadReceiveONComplete.
        /// </summary>
        private void Scale_DataUpLoadReceiveOFFComplete()
        {
            try
            {
                this.arrLog = new ArrayList();
                this.arrLog.Add("数据上传交握信号OFF 成功");
                this.arrLog.Add("====================================================");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.DataUpload));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Reached after a measuring flag falls. ON_VO_MeasuringFlagChange clears the bucket's
        /// batch binding and calls MeasuringBucketWeighingRead for that bucket, and the driver
        /// answers with this event carrying the weights.
        /// </summary>
        private void Scale_DataUpLoadMeasureBucketComplete(Dictionary<int, double> dicValue)
        {
            try
            {
                this.arrLog = new ArrayList();
                this.arrLog.Add(" 获取桶的称量纪录成功事件返回");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.FlagOfMeasurement));
                // The same bucket-weight event serves both modes. In manual mode it first clears
                // the start signal, then saves a manual record; otherwise the weights go to the
                // line-1 auto handler.
                if (MState == RunningState.MANUAL)
                {
                    this.arrLog = new ArrayList();
                    this.arrLog.Add("手动计量，获取计量通重量成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.FlagOfMeasurement));
                    // Clearing the start signal before saving leaves the manual start bit off even
                    // if the save fails.
                    ON_VO_ManualMeasurementStart(false);
                    // ManualMeasuringFlagStateOFF starts a background worker and returns at once.
                    // Saving the manual record therefore does not hold up this event handler.
                    ManualMeasuringFlagStateOFF(dicValue);
                }
                else
                {
                    this.arrLog = new ArrayList();
                    this.arrLog.Add("自动计量，获取计量通重量成功");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.FlagOfMeasurement));
                    ON_VO_MeasuringFlagStateOFF(1, dicValue);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }

        }
        /// <summary>
        /// Confirms the run request made through ON_VO_SystemRun. The log line is written before
        /// the base is told, so the record exists even if the base call throws.
        /// </summary>
        private void Scale_SystemRunComplete()
        {
            try
            {
                this.arrLog = new ArrayList();
                this.arrLog.Add("PC 启动设备 Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Complete);
                ON_CM_SystemRunComplete();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Confirms ON_VO_SystemRestart and passes the result to the base without any line number.
        /// </summary>
        private void Scale_SystemRestartComplete()
        {
            try
            {
                this.ON_CM_SystemRestartComplete();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Confirms ON_VO_SystemReset, including the reset the Velrinix constructor sends, and
        /// passes the result to the base.
        /// </summary>
        private void Scale_SystemResetComplete()
        {
            try
            {
                this.ON_CM_SystemResetComplete();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// After the next-measurement flag is written, the PLC Request is read so that
        /// Scale_DataUpLoadRequestComplete can close the upload handshake.
        /// </summary>
        private void Scale_NextMeasurementFlagComplete()
        {
            try
            {
                this.arrLog = new ArrayList();
                this.arrLog.Add("下一次计量旗标写入完成");
                this.arrLog.Add("开始获取数据上传RequestOFF 信号");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.NextMeasurementFlag));
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.GetDataUploadPLCRepuest();
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.GetDataUploadPLCRepuest();
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.GetDataUploadPLCRepuest();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Every manual signal write, both true and false, is confirmed here. The true confirmation
        /// starts the timed off-write, and the off-write's own false confirmation comes back
        /// through this handler to update the window. This turns one button press into a pulse on
        /// the PLC bit.
        /// </summary>
        private void Scale_ManualMeasuringSignalWriteComplete(bool value, ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                this.arrLog = new ArrayList();
                this.arrLog.Add(string.Format("{0}信号写入{1}成功", ManualMeasuringSignal.ToString(), value));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.ManualMeasuring));

                // True writes of most signals start the countdown that clears them; confirmed
                // false writes update the manual window. StartTheManualMeasurement is not timed
                // here: it is turned off when the measured weight comes back.
                switch (ManualMeasuringSignal)
                {
                    case ManualMeasuringSignal.DownloadManualFormulaSignal:
                        {
                            // Example: the download signal is written true, this branch starts a
                            // 3000 ms wait, the wait ends with a false write, and that false
                            // confirmation comes back here and resets the formula button.
                            if (value)
                            {
                                // The formula-download signal is held 3000 ms; the other pulsed
                                // signals are held 2000 ms.
                                ManualMeasuringSignalCountdown(3000, ManualMeasuringSignal.DownloadManualFormulaSignal);
                            }
                            else
                            {
                                if (winManualMode != null)
                                {
                                    winManualMode.FormulaWriteButtonState(false);
                                }


                            }
                        }
                        break;
                    // For MachineUpAndDown, and the conveyor below, only the true confirmation
                    // acts. The later false confirmation is logged and changes nothing else.
                    case ManualMeasuringSignal.MachineUpAndDown:
                        {
                            if (value)
                            {
                                ManualMeasuringSignalCountdown(2000, ManualMeasuringSignal.MachineUpAndDown);
                            }
                        }
                        break;
                    case ManualMeasuringSignal.ManualMobileChainConveyor:
                        {
                            if (value)
                            {
                                ManualMeasuringSignalCountdown(2000, ManualMeasuringSignal.ManualMobileChainConveyor);
                            }
                        }
                        break;
                    case ManualMeasuringSignal.StartTheManualMeasurement:
                        {
                            // A true confirmation lights the weighing button. A false confirmation
                            // for this signal changes nothing in the window.
                            if (value)
                            {
                                // winManualMode is used without a null check here and at 651,
                                // unlike the DownloadManualFormulaSignal branch. An exception is
                                // caught and logged below.
                                winManualMode.WeighingButtonState(true);
                            }
                        }
                        break;
                    case ManualMeasuringSignal.ManualStopWeighing:
                        {
                            if (value)
                            {
                                this.ManualMeasuringSignalCountdown(2000, ManualMeasuringSignal.ManualStopWeighing);
                            }
                            else
                            {
                                // Example stop sequence: the stop button writes ManualStopWeighing
                                // true, this handler starts a 2000 ms wait, the wait writes it
                                // false, and the false confirmation lands here. The weighing
                                // button is then reset and the start signal is written false.
                                winManualMode.WeighingButtonState(false);
                                // When the stop pulse ends, the start-measurement signal is also
                                // cleared so both manual bits are off together.
                                ON_VO_ManualMeasurementStart(false);
                            }

                        }
                        break;
                    // The scale check follows the same 2000 ms pulse. Its false confirmation is
                    // only logged.
                    case ManualMeasuringSignal.ScaleCheckStart:
                        {
                            if (value)
                            {
                                ManualMeasuringSignalCountdown(2000, ManualMeasuringSignal.ScaleCheckStart);
                            }
                        }
                        break;
                    // Any other signal value is logged by the line above and otherwise ignored.
                    default:
                        break;

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }

        }

        /// <summary>
        /// The button handler only sends true. The matching false comes from the 2000 ms countdown
        /// once the true write is confirmed, so a press acts as a jog pulse. The obj argument is
        /// not read.
        /// </summary>
        private void winManualMode_ConveyorJog(object obj)
        {
            try
            {
                this.arrLog = new ArrayList();
                this.arrLog.Add("按下链运机运转按钮");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.ManualMeasuring));
                this.ConveyorJogStop(true);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Writes the conveyor signal with the given value, shared by the button (true) and the
        /// countdown (false), so both paths go through the same CommType branching.
        /// </summary>
        private void ConveyorJogStop(bool Value)
        {
            try
            {
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.ManualMeasuringSignalWrite(Value, ManualMeasuringSignal.ManualMobileChainConveyor);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.ManualMeasuringSignalWrite(Value, ManualMeasuringSignal.ManualMobileChainConveyor);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.ManualMeasuringSignalWrite(Value, ManualMeasuringSignal.ManualMobileChainConveyor);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }

        }

        /// <summary>
        /// Sends only the true half of the platform pulse. The false half is written by the
        /// countdown after Scale_ManualMeasuringSignalWriteComplete confirms this write.
        /// </summary>
        private void winManualMode_PlatformUpDown(object obj)
        {
            try
            {
                this.arrLog = new ArrayList();
                this.arrLog.Add("按下机台上升下降按钮");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.ManualMeasuring));
                this.PlatformUpDown(true);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Writes MachineUpAndDown with the given value. It is called with true from the button
        /// handler and with false from the countdown.
        /// </summary>
        private void PlatformUpDown(bool Value)
        {
            try
            {

                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.ManualMeasuringSignalWrite(Value, ManualMeasuringSignal.MachineUpAndDown);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.ManualMeasuringSignalWrite(Value, ManualMeasuringSignal.MachineUpAndDown);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.ManualMeasuringSignalWrite(Value, ManualMeasuringSignal.MachineUpAndDown);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }

        }

        /// <summary>
        /// The stop button writes ManualStopWeighing true through the base override
        /// ON_VO_StopWeighing. Its confirmation starts the 2000 ms pulse that ends by clearing both
        /// the stop and start signals.
        /// </summary>
        private void winManualMode_StopWeighing(object obj)
        {
            try
            {
                this.arrLog = new ArrayList();
                this.arrLog.Add("按下停止计量按钮");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.ManualMeasuring));
                this.ON_VO_StopWeighing(true);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Writes the start signal true. It is not pulsed: it is written false when manual weights
        /// arrive in Scale_DataUpLoadMeasureBucketComplete, or when the stop pulse ends.
        /// </summary>
        private void winManualMode_MeasurementStart(object obj)
        {
            try
            {
                this.arrLog = new ArrayList();
                this.arrLog.Add("按下计量开始按钮");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.ManualMeasuring));
                this.ON_VO_ManualMeasurementStart(true);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// The form's formula detail goes to ON_CM_FormulaWrite, overridden in this class, which
        /// scales it and writes the full line-1 list.
        /// </summary>
        private void winManualMode_ParameterSave(FormulaDetailModel FormulaDetailModel, object obj)
        {
            try
            {
                this.arrLog = new ArrayList();
                this.arrLog.Add("按下参数保存按钮");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.ManualMeasuring));
                ON_CM_FormulaWrite(FormulaDetailModel);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// The formula choice is left to the base, which this window reaches only through
        /// ON_CM_FormualToChoose.
        /// </summary>
        private void winManualMode_FormulaToChoose(object obj)
        {
            try
            {
                this.arrLog = new ArrayList();
                this.arrLog.Add("按下配方选择按钮");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.ManualMeasuring));
                this.ON_CM_FormualToChoose();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Holds a manual-mode signal on for the given milliseconds, then turns it off. It is
        /// started by the write-complete event of the true write, so the off write always comes
        /// after a confirmed on.
        /// </summary>
        private void ManualMeasuringSignalCountdown(int times, ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                // The using block disposes the worker as soon as RunWorkerAsync returns, and it is
                // disposed again in RunWorkerCompleted. The work still runs because disposing a
                // BackgroundWorker does not cancel it.
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    // The delegates capture times and ManualMeasuringSignal, so each call has its
                    // own wait and target. Two pulses started for the same signal run separately,
                    // and each writes false when its own wait ends.
                    worker.DoWork += new DoWorkEventHandler(
                    delegate(object send, DoWorkEventArgs args)
                    {
                        try
                        {
                            this.arrLog = new ArrayList();
                            this.arrLog.Add(string.Format("{0} 开始倒计时", ManualMeasuringSignal.ToString()));
                            Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.ManualMeasuring));
                            // The sleep runs on a pool thread, so the UI stays responsive during
                            // the pulse. RunWorkerCompleted is marshalled back to the thread that
                            // started the worker when that thread has a synchronization context,
                            // as the WPF UI thread does.
                            System.Threading.Thread.Sleep(times);
                        }
                        catch (Exception ex)
                        {
                            Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                        }
                    });
                    // This block runs after the sleep finishes. Everything it calls writes through
                    // the driver, and the false confirmation that results comes back to
                    // Scale_ManualMeasuringSignalWriteComplete.
                    worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                    delegate(object send, RunWorkerCompletedEventArgs args)
                    {
                        this.arrLog = new ArrayList();
                        this.arrLog.Add(string.Format("{0}毫秒秒倒计时到，开始OFF 信号", times));
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.ManualMeasuring));

                        // Each case writes the same signal back to false, turning the earlier true
                        // write into a timed pulse. A signal with no case here stays on.
                        switch (ManualMeasuringSignal)
                        {
                            // The false write goes through the same override used for the true
                            // write, so the signal is always written through
                            // ON_VO_FormulaManualWriteComplete.
                            case ManualMeasuringSignal.DownloadManualFormulaSignal:
                                {
                                    this.ON_VO_FormulaManualWriteComplete(false);
                                }
                                break;
                            // MachineUpAndDown and the conveyor reuse the helpers their buttons
                            // call, now with false, so the button and the countdown write the same
                            // signal by the same path.
                            case ManualMeasuringSignal.MachineUpAndDown:
                                {
                                    this.PlatformUpDown(false);
                                }
                                break;
                            case ManualMeasuringSignal.ManualMobileChainConveyor:
                                {
                                    this.ConveyorJogStop(false);
                                }
                                break;
                            case ManualMeasuringSignal.StartTheManualMeasurement:
                                {
                                    this.ON_VO_ManualMeasurementStart(false);
                                }
                                break;
                            case ManualMeasuringSignal.ManualStopWeighing:
                                {
                                    // Writing the stop signal false produces a false confirmation,
                                    // which resets the weighing button and also writes the start
                                    // signal false.
                                    this.ON_VO_StopWeighing(false);
                                }
                                break;
                            case ManualMeasuringSignal.ScaleCheckStart:
                                {
                                    // Ends the scale-check pulse through the same helper the
                                    // scale-check button uses.
                                    this.ScaleCheckStart(false);
                                }
                                break;
                            default:
                                break;

                        }

                        // Disposing here, after the false write has been issued, releases the
                        // worker once its last callback has run.
                        worker.Dispose();
                    });

                    // RunWorkerAsync returns immediately, so ManualMeasuringSignalCountdown
                    // returns before the wait starts, and the caller, an event handler, is not
                    // blocked.
                    worker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Saves one manual weighing result. It does nothing unless the manual window is open.
        /// </summary>
        private void ManualMeasuringFlagStateOFF(Dictionary<int, double> dItemValues)
        {
            if (winManualMode != null)
            {
                try
                {
                    // The save runs on a background worker. The event handler that called this
                    // method returns before the record is written.
                    using (BackgroundWorker worker = new BackgroundWorker())
                    {
                        // The record is built and saved on a worker thread, and winManualMode is
                        // read from that thread as well.
                        worker.DoWork += new DoWorkEventHandler(
                        delegate(object send, DoWorkEventArgs args)
                        {
                            try
                            {
                                // An empty result saves nothing. Only the first key is checked,
                                // and the record is saved only when it matches the conduit chosen
                                // in the manual window.
                                if (dItemValues.Count > 0)
                                {
                                    this.arrLog = new ArrayList();
                                    this.arrLog.Add(string.Format("手动计量，开始保存数据，管道号{0},计量管道号{1}", winManualMode.ConduitSerialNo, dItemValues.Keys.FirstOrDefault()));
                                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Complete);

                                    // Example: dItemValues {3: 1.25} with ConduitSerialNo 3 shows
                                    // 1250 in the window and stores 1.25 in the record. The same
                                    // dictionary with ConduitSerialNo 5 saves nothing.
                                    if (dItemValues.Keys.FirstOrDefault() == winManualMode.ConduitSerialNo)
                                    {
                                        // The PLC weight is multiplied by 1000 for display, the
                                        // inverse of the /1000 used when the manual formula is
                                        // written.
                                        winManualMode.WeighingComplete(dItemValues[winManualMode.ConduitSerialNo] * 1000);

                                        // Each manual weighing becomes a completion record holding
                                        // exactly one weighing record, filled with the window's
                                        // formula, conduit and material.
                                        WorkOrderCompletionBarcodeModel completionBarcode = new WorkOrderCompletionBarcodeModel();
                                        completionBarcode.listWeighingRecordModels = new List<WeighingRecordModel>();
                                        completionBarcode.ProductNo = winManualMode.FormulaNo;
                                        // Manual results are recorded under the fixed work order
                                        // "ManualWeighed", batch 1, with an empty barcode, so they
                                        // can be told apart from production batches.
                                        completionBarcode.WorkOrderNo = "ManualWeighed";
                                        completionBarcode.Barcode = "";
                                        completionBarcode.Batch = 1;
                                        // The operator ID comes from the system settings, not the
                                        // window, so the record carries the operator configured
                                        // for the system.
                                        completionBarcode.OperatorID = systemSetting.OperatorID;

                                        WeighingRecordModel weighingRecord = new WeighingRecordModel();
                                        weighingRecord.WorkOrderNo = "ManualWeighed";
                                        weighingRecord.Batch = 1;
                                        // The record's channel is the window's ConduitNo, while
                                        // the key check above and the weight lookup use
                                        // ConduitSerialNo.
                                        weighingRecord.ChannelNo = winManualMode.ConduitNo;
                                        weighingRecord.MaterialNo = winManualMode.MaterialNo;
                                        // The stored weight is the unscaled PLC value, while the
                                        // window receives the value times 1000.
                                        weighingRecord.WeighingValue = (decimal)dItemValues[winManualMode.ConduitSerialNo];
                                        completionBarcode.listWeighingRecordModels.Add(weighingRecord);

                                        // The weighing is added to the real-time list before the
                                        // completion record is saved. The save passes null as its
                                        // second argument.
                                        AddRealTimeWeighingRecord(weighingRecord);
                                        AddWeighingRecord(completionBarcode, null);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Failures in this save are logged at Warning level, while the
                                // rest of the class logs at Error level.
                                Log.GetIns().WriteErrorLog(ex, Log.LogType.Warning);
                            }
                        });
                        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                        delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            worker.Dispose();
                        });

                        worker.RunWorkerAsync();
                    }
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                }
            }
        }



        /// <summary>
        /// The check data is saved before the link is told. Only the Sub link is notified that the
        /// save completed.
        /// </summary>
        private void winManualMode_SaveScaleCheckDataToDB(ScaleCheckModel arg1, bool arg2)
        {
            // SaveScaleCheckData runs outside the try, so an exception from it reaches the window
            // that raised the event, and the Sub notification below is skipped.
            SaveScaleCheckData(arg1, arg2);
            try
            {
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {

                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {

                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        // After the data is saved, the Sub driver is told the save completed. This
                        // is the Sub link's only counterpart to ScaleCheckRecordData.
                        subScale.SaveScaleCheckComplete();
                    }
                }
            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }        
        }

        /// <summary>
        /// Starts the scale check by writing ScaleCheckStart true. Its confirmation starts the 2000
        /// ms pulse that writes it false.
        /// </summary>
        private void winManualMode_ScaleCheckStart(object obj)
        {
            try
            {
                this.ScaleCheckStart(true);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Writes ScaleCheckStart with the given value: true from the button and false from the
        /// countdown.
        /// </summary>
        private void ScaleCheckStart(bool value)
        {
            try
            {
                if (this.systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.ManualMeasuringSignalWrite(value, ManualMeasuringSignal.ScaleCheckStart);
                    }
                }
                else if (this.systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.ManualMeasuringSignalWrite(value, ManualMeasuringSignal.ScaleCheckStart);
                    }
                }
                else if (this.systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.ManualMeasuringSignalWrite(value, ManualMeasuringSignal.ScaleCheckStart);
                    }
                }
            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }        
        }


        /// <summary>
        /// Raised by the Sub driver when a scale-check reading should be recorded. It is ignored
        /// while the manual window is closed.
        /// </summary>
        private void subScale_ScaleCheckRecordData()
        {
            try
            {
                if (winManualMode != null)
                {
                    winManualMode.RecordData();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        #endregion

        #region 设置
        /// <summary>
        /// Example: saving VibrationOpen calls GetParameter(VibrationOpen), whose reply arrives in
        /// Scale_GetDoubleParameterComplete and refreshes the system page. Saving MachineType reads
        /// back through Scale_GetBoolenParameterComplete to the factory page. Setting types not
        /// listed here are not read back.
        /// </summary>
        private void Scale_SaveParameterComplete(SystemSettingTypeEnum systemSettingType)
        {
            try
            {
                // After a save, the same parameter group is read back so the settings page shows
                // what the PLC now holds.
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    switch (systemSettingType)
                    {
                        case SystemSettingTypeEnum.VibrationOpen:
                        case SystemSettingTypeEnum.VibrationClose:
                        case SystemSettingTypeEnum.MeasuringTimeout:
                        case SystemSettingTypeEnum.OtherSystemParameter:
                        case SystemSettingTypeEnum.MachineType:
                        case SystemSettingTypeEnum.BucketType:
                        case SystemSettingTypeEnum.EmptyMachine:
                            {
                                if (velrinixScale != null)
                                {
                                    velrinixScale.GetParameter(systemSettingType);
                                }

                            }
                            break;

                        default:
                            break;
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    switch (systemSettingType)
                    {
                        case SystemSettingTypeEnum.VibrationOpen:
                        case SystemSettingTypeEnum.VibrationClose:
                        case SystemSettingTypeEnum.MeasuringTimeout:
                        case SystemSettingTypeEnum.OtherSystemParameter:
                        case SystemSettingTypeEnum.MachineType:
                        case SystemSettingTypeEnum.BucketType:
                        case SystemSettingTypeEnum.EmptyMachine:
                            {
                                if (opcScale != null)
                                {
                                    opcScale.GetParameter(systemSettingType);
                                }
                            }
                            break;
                        default:
                            break;
                    }

                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    switch (systemSettingType)
                    {
                        case SystemSettingTypeEnum.VibrationOpen:
                        case SystemSettingTypeEnum.VibrationClose:
                        case SystemSettingTypeEnum.MeasuringTimeout:
                        case SystemSettingTypeEnum.OtherSystemParameter:
                        case SystemSettingTypeEnum.MachineType:
                        case SystemSettingTypeEnum.BucketType:
                        case SystemSettingTypeEnum.EmptyMachine:
                            {
                                if (subScale != null)
                                {
                                    subScale.GetParameter(systemSettingType);
                                }
                            }
                            break;
                        default:
                            break;
                    }

                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }

        }
        /// <summary>
        /// Only the four numeric groups are forwarded. A double reply for any other setting type is
        /// dropped here, even if the driver raised it.
        /// </summary>
        private void Scale_GetDoubleParameterComplete(SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
                switch (systemSettingType)
                {
                    case SystemSettingTypeEnum.VibrationOpen:
                    case SystemSettingTypeEnum.VibrationClose:
                    case SystemSettingTypeEnum.MeasuringTimeout:
                    case SystemSettingTypeEnum.OtherSystemParameter:
                        {
                            // Double groups refresh the system-settings page and boolean groups
                            // refresh the factory page, always as line 1; a page that is not open
                            // is skipped.
                            if (systemConfigBase != null)
                            {
                                systemConfigBase.RefreshDoubleValue(1, systemSettingType, dicValue);
                            }
                        }
                        break;
                    default:
                        break;
                }


            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Only MachineType, BucketType and EmptyMachine replies refresh the factory page. Any
        /// other boolean reply is dropped.
        /// </summary>
        private void Scale_GetBoolenParameterComplete(SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                switch (systemSettingType)
                {
                    case SystemSettingTypeEnum.MachineType:
                    case SystemSettingTypeEnum.BucketType:
                    case SystemSettingTypeEnum.EmptyMachine:
                        {
                            if (factoryConfigBase != null)
                            {
                                factoryConfigBase.RefreshBoolenValue(1, systemSettingType, dicValue);
                            }
                        }
                        break;
                    default:
                        break;
                }


            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        #endregion 设置

        #region 扫码事件

        private void Scale_ScanResetBucketNoComplete()
        {

        }

        private void Scale_ScanResetFlagComplete()
        {

        }

        /// <summary>
        /// A barcode write completion goes straight to the base. The scan-flag and bucket-number
        /// reset completions above are subscribed but take no action.
        /// </summary>
        private void Scale_ScanWriteComplete()
        {
            ON_CM_ScanWriteComplete();
        }

        #endregion

        #region 通讯状态
        /// <summary>
        /// True or false from the driver is passed to the base unchanged.
        /// </summary>
        private void Scale_ConnectionComplete(bool Value)
        {
            ON_CM_ConnectionComplete(Value);
        }
        #endregion

        #region 实时数据更新
        #region 永宏版本事件
        /// <summary>
        /// Velrinix real-time data goes through PRRealTimeValue, which decodes raw text. OPC and
        /// Sub values arrive already decoded through opcScale_RealTimeValue.
        /// </summary>
        private void Scale_RealTimeValue(List<DeviceService.Device.Device> moreDeviceValue)
        {
            PRRealTimeValue(moreDeviceValue);
        }

        /// <summary>
        /// Routes Velrinix real-time groups by Title. Each group is handled in its own try, so a bad
        /// value in one group does not stop the others in the same update.
        /// </summary>
        private void PRRealTimeValue(List<DeviceService.Device.Device> moreDeviceValue)
        {
            try
            {
                // One update may carry several devices, one per group Title, and they are handled
                // in list order.
                foreach (DeviceService.Device.Device device in moreDeviceValue)
                {
                    // Devices with no values in this update are skipped so the per-group code
                    // never enumerates a null AddressValue.
                    if (device.AddressValue == null)
                    {
                        continue;
                    }
                    // Any Title other than the four cases is ignored.
                    switch (device.Title)
                    {
                        case "ScaleValue":
                            {
                                try
                                {
                                    // The group is only processed once the scale's device list for
                                    // it is loaded and non-empty; before that the update is
                                    // dropped.
                                    if (velrinixScale != null && velrinixScale.gScaleValue != null && velrinixScale.gScaleValue.listDevices != null && velrinixScale.gScaleValue.listDevices.Count > 0)
                                    {
                                        Dictionary<int, double> dicValue = new Dictionary<int, double>();
                                        foreach (string address in device.AddressValue.Keys)
                                        {
                                            // The ContainsKey check means that when several
                                            // configured items share an IO_Address, each incoming
                                            // address maps to the first item whose ClientHandle is
                                            // not already filled. A duplicate handle therefore
                                            // never causes Dictionary.Add to throw.
                                            DeviceService.Device.Device item = velrinixScale.gScaleValue.listDevices.FirstOrDefault(s => s.IO_Address == address && !dicValue.ContainsKey(s.ClientHandle));
                                            if (item != null)
                                            {
                                                // The raw register text is scaled by the item's
                                                // DecimalDigit. Example: "12345" with DecimalDigit 2
                                                // gives 123.45. double.Parse throws on non-numeric
                                                // text; that exception is logged and the whole
                                                // ScaleValue group is skipped for this update.
                                                dicValue.Add(item.ClientHandle, double.Parse(device.AddressValue[address]) / Math.Pow(10, item.DecimalDigit));
                                            }
                                        }
                                        // If no incoming address matches a configured item, the
                                        // empty dictionary is still forwarded, so the base
                                        // receives an update with no values.
                                        ON_VO_ScaleValueRealTime(1, dicValue);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                                }
                            }
                            break;
                        case "Handshake":
                            {
                                try
                                {
                                    if (velrinixScale != null && velrinixScale.gHandshake != null && velrinixScale.gHandshake.listDevices != null && velrinixScale.gHandshake.listDevices.Count > 0)
                                    {
                                        // The handshake bits go to this class's own
                                        // ON_VO_HandshakeRealTime override, which copies them into
                                        // the driver's handshake objects before passing them to
                                        // the base.
                                        ON_VO_HandshakeRealTime(GetSwitchValues(device, velrinixScale.gHandshake.listDevices));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                                }
                            }
                            break;
                        case "Measurement":
                            {
                                try
                                {
                                    if (velrinixScale != null && velrinixScale.gMeasurement != null && velrinixScale.gMeasurement.listDevices != null && velrinixScale.gMeasurement.listDevices.Count > 0)
                                    {
                                        ON_VO_MeasurementRealTime(1, GetSwitchValues(device, velrinixScale.gMeasurement.listDevices));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                                }
                            }
                            break;
                        case "Alarm":
                            {
                                try
                                {
                                    if (velrinixScale != null && velrinixScale.gAlarm != null && velrinixScale.gAlarm.listDevices != null && velrinixScale.gAlarm.listDevices.Count > 0)
                                    {
                                        // Alarm bits go to the base without a line number.
                                        ON_CM_AlarmRealTime(GetSwitchValues(device, velrinixScale.gAlarm.listDevices));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Converts a raw address-to-text update into handle-to-bool for switch groups such as
        /// Handshake, Measurement and Alarm. If AddressValue is null this throws; PRRealTimeValue
        /// skips such devices before calling.
        /// </summary>
        private Dictionary<int, bool> GetSwitchValues(DeviceService.Device.Device device, IEnumerable<DeviceService.Device.Device> listDevices)
        {
            // Example: AddressValue {X1: "1", X2: "0", X9: "1"} with items configured only for X1
            // (handle 1) and X2 (handle 2) gives {1: true, 2: false}; X9 is dropped.
            Dictionary<int, bool> dicValue = new Dictionary<int, bool>();
            foreach (string address in device.AddressValue.Keys)
            {
                // Same address-to-handle mapping as the scale values. Addresses with no configured
                // item are dropped, and a handle is filled at most once.
                DeviceService.Device.Device item = listDevices.FirstOrDefault(s => s.IO_Address == address && !dicValue.ContainsKey(s.ClientHandle));
                if (item != null)
                {
                    // A bit counts as on only when the text is exactly "1"; any other text,
                    // including "True", reads as false.
                    dicValue.Add(item.ClientHandle, device.AddressValue[address] == "1");
                }
            }
            return dicValue;
        }
        #endregion
        #region OPC 版本事件
        /// <summary>
        /// OPC and Sub name the group in RealTimeTag, so routing is by that string. Tags other than
        /// these three are ignored. There is no ScaleValue tag here because weights arrive through
        /// ScaleRealTimeValue.
        /// </summary>
        private void opcScale_RealTimeValue(string RealTimeTag, Dictionary<int, bool> dicValue)
        {
            try
            {
                switch (RealTimeTag)
                {
                    case "Handshake":
                        {
                            ON_VO_HandshakeRealTime(dicValue);
                        }
                        break;
                    case "Measurement":
                        {
                            ON_VO_MeasurementRealTime(1, dicValue);
                        }
                        break;
                    case "Alarm":
                        {
                            ON_CM_AlarmRealTime(dicValue);
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        private void opcScale_ScaleRealTimeValue(Dictionary<int, double> dicValue)
        {
            ON_VO_ScaleValueRealTime(1, dicValue);
        }
        /// <summary>
        /// The PC alarm completion reloads material stock from the base, with the same argument the
        /// Velrinix constructor uses.
        /// </summary>
        private void opcScale_PCAlarmComplete()
        {
            ON_CM_GetMaterialStock(true);
        }


        /// <summary>
        /// Fired only by the OPC and Sub drivers. It records that line 1 finished its reset initial
        /// load.
        /// </summary>
        private void Scale_SystemResetInitLoadComplete()
        {
            try
            {
                // The flag is added only once, so repeated init-load events do not throw on a
                // duplicate key.
                if (!dicSystemResetInitLoad.ContainsKey(1))
                    dicSystemResetInitLoad.Add(1, true);
                // The base is told about the line-1 init load every time the event fires, even
                // when the flag was already present.
                ON_VO_InitLoadSystemReset(1);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        #endregion
        #endregion

        #region 扫码获取返回事件
        /// <summary>
        /// Reports a completed barcode scan to the PLC for the given bucket.
        /// </summary>
        protected override void ON_VO_ScanBarcodeComplete(int BucketNO, object obj)
        {
            // Example: BucketNO 4 produces {"BarcodeScanningOK": 1, "BucketNo": 4}, and that pair
            // is what the driver writes.
            try
            {
                Dictionary<string, int> dicValue = new Dictionary<string, int>();
                // Written as a pair: the scan-OK flag and the bucket number. The timer overrides
                // below later write them back.
                dicValue.Add("BarcodeScanningOK", 1);
                dicValue.Add("BucketNo", BucketNO);
                this.arrLog = new ArrayList();
                this.arrLog.Add(string.Format("扫描完成写入旗标和桶号{0}", BucketNO));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Complete, "Barcode");

                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    { 
                        // All three links receive the same two-entry dictionary, but the two timer
                        // overrides below clear the values differently per link.
                        velrinixScale.WirteBarcodeCodeScanning(dicValue);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.WirteBarcodeCodeScanning(dicValue);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.WirteBarcodeCodeScanning(dicValue);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        #endregion 扫码获取返回事件

        #region 扫码处理3秒后回写2，0
        /// <summary>
        /// The dictionary comes from the base timer. Velrinix ignores it and writes the bucket
        /// number 0 itself, while OPC and Sub write it as given.
        /// </summary>
        protected override void ON_VO_BucketNOTimerEnd(Dictionary<string, int> dicValue)
        {
            try
            {
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        // Velrinix clears the bucket number directly with 0. OPC and Sub write the
                        // dictionary supplied by the timer instead.
                        velrinixScale.WriteScanBucketNo(0);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.WirteBarcodeCodeScanning(dicValue);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.WirteBarcodeCodeScanning(dicValue);
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// As with the bucket number, Velrinix ignores the supplied dictionary, while OPC and Sub
        /// write it as given.
        /// </summary>
        protected override void ON_VO_ScanBarcodeOKTimerEnd(Dictionary<string, int> dicValue)
        {
            try
            {
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        // Velrinix clears the scan flag directly; the other links write the supplied
                        // dictionary.
                        velrinixScale.WriteScanFlag(false);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.WirteBarcodeCodeScanning(dicValue);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.WirteBarcodeCodeScanning(dicValue);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        #endregion

        #region 系统处理

        /// <summary>
        /// 解除暂停
        /// </summary>
        public override void ON_VO_SystemReset()
        {
            // This override is public, unlike most of the others. The Velrinix constructor calls
            // it, and completion comes back through Scale_SystemResetComplete for every link.
            try
            {
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.SystemResetWrite();
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.SystemReset();
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.SystemReset();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// The restart is confirmed through Scale_SystemRestartComplete.
        /// </summary>
        protected override void ON_VO_SystemRestart()
        {
            try
            {
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.SystemRestart();
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.SystemRestart();
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.SystemRestart();
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        #endregion 系统处理

        #region 预留
        /// <summary>
        /// Keeps the driver's handshake state objects and MachineParametersNotify in step with the
        /// PLC bits, then forwards them.
        /// </summary>
        protected override void ON_VO_HandshakeRealTime(Dictionary<int, bool> dicValue)
        {
            try
            {

                // The handles below are fixed positions in the handshake group: 1 and 2 are
                // formula Start and Request, 6 and 7 are data-upload Start and Request, and 51 to
                // 72 are machine status bits. Other handles are only passed on.
                foreach (int ClientHandle in dicValue.Keys)
                {
                    switch (ClientHandle)
                    {
                        case 1:
                            {
                                // The handshake objects are only mirrored for Velrinix and OPC. With
                                // SubComm only the status bits and the outgoing event are updated.
                                if (systemSetting.CommType == CommTypeEnum.YHComm)
                                {
                                    if (velrinixScale != null)
                                    {
                                        if (velrinixScale.H_DownLoadFormula != null)
                                        {
                                            // Example: with YHComm, dicValue {1: true, 2: false}
                                            // sets H_DownLoadFormula.Start to true and Request to
                                            // false before the dictionary is passed to the base.
                                            velrinixScale.H_DownLoadFormula.Start = dicValue[ClientHandle];
                                        }
                                    }
                                }
                                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                                {
                                    if (opcScale != null)
                                    {
                                        if (opcScale.IPLCRepuestHandshakeFormula != null)
                                        {
                                            opcScale.IPLCRepuestHandshakeFormula.Start = dicValue[ClientHandle];
                                        }

                                    }
                                }
                            }

                            break;
                        case 2:
                            {
                                if (systemSetting.CommType == CommTypeEnum.YHComm)
                                {
                                    if (velrinixScale != null)
                                    {
                                        if (velrinixScale.H_DownLoadFormula != null)
                                        {
                                            velrinixScale.H_DownLoadFormula.Request = dicValue[ClientHandle];
                                        }
                                    }
                                }
                                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                                {
                                    if (opcScale != null)
                                    {
                                        if (opcScale.IPLCRepuestHandshakeFormula != null)
                                        {
                                            opcScale.IPLCRepuestHandshakeFormula.Request = dicValue[ClientHandle];
                                        }

                                    }
                                }
                            }

                            break;


                        case 6:
                            {
                                if (systemSetting.CommType == CommTypeEnum.YHComm)
                                {
                                    if (velrinixScale != null)
                                    {
                                        if (velrinixScale.H_DataUpLoad != null)
                                        {
                                            velrinixScale.H_DataUpLoad.Start = dicValue[ClientHandle];
                                        }

                                    }
                                }
                                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                                {
                                    if (opcScale != null)
                                    {
                                        if (opcScale.IPLCRepuestHandshakeDataUpload != null)
                                        {
                                            opcScale.IPLCRepuestHandshakeDataUpload.Start = dicValue[ClientHandle];
                                        }
                                    }
                                }
                            }

                            break;
                        case 7:
                            {
                                if (systemSetting.CommType == CommTypeEnum.YHComm)
                                {
                                    if (velrinixScale != null)
                                    {
                                        if (velrinixScale.H_DataUpLoad != null)
                                        {
                                            velrinixScale.H_DataUpLoad.Request = dicValue[ClientHandle];
                                        }

                                    }
                                }
                                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                                {
                                    if (opcScale != null)
                                    {
                                        if (opcScale.IPLCRepuestHandshakeDataUpload != null)
                                        {
                                            opcScale.IPLCRepuestHandshakeDataUpload.Request = dicValue[ClientHandle];
                                        }
                                    }
                                }
                            }

                            break;

                        case 51:
                            {
                                // MachineParametersNotify is updated for every link and is also
                                // the first argument given to each new ManualMode window.
                                MachineParametersNotify.Pause = dicValue[ClientHandle];
                            }
                            break;
                        case 55:
                            {
                                MachineParametersNotify.Auto = dicValue[ClientHandle];
                            }
                            break;
                        case 56:
                            {
                                MachineParametersNotify.Manual = dicValue[ClientHandle];
                            }
                            break;

                        case 70:
                            {
                                MachineParametersNotify.PlatformUp = dicValue[ClientHandle];
                            }
                            break;
                        case 71:
                            {
                                MachineParametersNotify.PlatformDn = dicValue[ClientHandle];
                            }
                            break;
                        case 72:
                            {
                                MachineParametersNotify.ConveyorJogLight = dicValue[ClientHandle];
                            }
                            break;
                    }
                }

                //将数据抛出去
                ON_VO_HandshakeRealTime(1, dicValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Starts the end of the upload chain: the write's completion reaches
        /// Scale_NextMeasurementFlagComplete, which reads the upload Request. That leads to
        /// Scale_DataUpLoadRequestComplete, which turns the handshake off.
        /// </summary>
        protected override void ON_VO_WriteNextMeasuringFlag(NextMeasuringEnum CurrentMeasuringFlag)
        {
            try
            {
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        // Only the Velrinix path logs before writing; the OPC and Sub writes are
                        // not logged here.
                        arrLog = new ArrayList();
                        arrLog.Add("永宏版开始写入");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.NextMeasurementFlag));
                        velrinixScale.NextMeasuringFlagWrite(CurrentMeasuringFlag);
                    }

                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.NextMeasuringFlagWrite(CurrentMeasuringFlag);
                    }

                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.NextMeasuringFlagWrite(CurrentMeasuringFlag);
                    }

                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// The flag change is logged for every bucket before the branch, so both rising and falling
        /// edges appear in the measurement log.
        /// </summary>
        protected override void ON_VO_MeasuringFlagChange(bool MeasuringFlag, int BucketNo, object obj)
        {
            try
            {
                this.arrLog = new ArrayList();
                this.arrLog.Add(string.Format("桶号{0},计量标记{1}", BucketNo, MeasuringFlag.ToString()));
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.PLCComplete, TypeHelper.GetIns().GetDescription<LogTypeEnum>(LogTypeEnum.FlagOfMeasurement));
                // A rising flag marks the bucket as measuring. A falling flag means weighing
                // finished, so that bucket's weight is read and arrives in
                // Scale_DataUpLoadMeasureBucketComplete.
                if (MeasuringFlag)
                {
                    ON_VO_MeasuringFlagStateON(1, BucketNo);
                }
                else
                {
                    //清除绑定的批次信息
                    UpdateMeasuringBucketWorkOrderNo("", BucketNo);
                    if (systemSetting.CommType == CommTypeEnum.YHComm)
                    {
                        if (velrinixScale != null)
                        {
                            velrinixScale.MeasuringBucketWeighingRead(BucketNo);
                        }
                    }
                    else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                    {
                        if (opcScale != null)
                        {
                            opcScale.MeasuringBucketWeighingRead(BucketNo);

                        }
                    }
                    else if (systemSetting.CommType == CommTypeEnum.SubComm)
                    {
                        if (subScale != null)
                        {
                            subScale.MeasuringBucketWeighingRead(BucketNo);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }       
        /// <summary>
        /// Writes a single manual formula. The full line-1 channel list is sent, with only the
        /// selected conduit carrying values, and the selected ConduitSerialNo is passed as the
        /// second argument. The auto download in Scale_FormulaReceiveONComplete passes 0 there.
        /// </summary>
        public override void ON_CM_FormulaWrite(FormulaDetailModel FormulaDetailModel)
        {
            // Flow: the button lights, the formula is shown, one entry per line-1 conduit is
            // built, and the list is written. Its completion arrives in
            // Scale_FormulaAutoWriteComplete, which in MANUAL state starts the download-signal
            // pulse.
            try
            {
                // With no manual window open, nothing is written and no button state changes.
                if (winManualMode != null)
                {
                    // The button turned on here is turned off when the false confirmation of the
                    // download signal ends the 3000 ms pulse.
                    winManualMode.FormulaWriteButtonState(true);
                    winManualMode.ShowFormula(FormulaDetailModel);
                    List<FormulaDetailModel> list = new List<FormulaDetailModel>();

                    //先将原计量通的配方清空
                    foreach (ConduitModel item in listConduitModels.Where(s => s.LineNO == 1))
                    {
                        FormulaDetailModel fd = new FormulaDetailModel();
                        // CurrentWorkOrder is dereferenced without a null check, so this branch
                        // expects a current work order to be set when a manual formula is written.
                        fd.WorkOrderNo = CurrentWorkOrder.WorkOrderNo;
                        fd.FormulaNo = CurrentWorkOrder.FormulaNo;
                        fd.ProductNo = CurrentWorkOrder.ProductNo;
                        fd.ConduitNo = item.ConduitNo;
                        fd.ConduitSerialNo = item.ConduitSerialNo;
                        fd.LineNO = item.LineNO;
                        fd.ScaleConduitNo = item.ScaleConduitNo;
                        fd.ScaleConduitSerialNo = item.ScaleConduitSerialNo;
                        // Only the conduit whose ScaleConduitNo equals the selected ConduitNo gets
                        // real values. Every other line-1 conduit is written with zeros, so an
                        // earlier manual formula does not remain on those channels.
                        if (item.ScaleConduitNo == FormulaDetailModel.ConduitNo)
                        {
                            // The form's values are divided by 1000 before being written, the same
                            // factor used in reverse when a manual result is shown with
                            // WeighingComplete(value * 1000). Example: a SetValue of 2500 is
                            // written as 2.5.
                            fd.SetValue = FormulaDetailModel.SetValue / 1000;
                            fd.Speed1 = FormulaDetailModel.Speed1 / 1000;
                            // Speed2, Speed3, Drop and Inch are entered as amounts before the
                            // target, so each is sent as SetValue minus the entry, divided by
                            // 1000, and clamped to 0 when the entry is not below SetValue.
                            // Example: SetValue 5000 and Drop 200 send (5000 - 200) / 1000 = 4.8;
                            // Drop 6000 sends 0.
                            fd.Speed2 = FormulaDetailModel.SetValue - FormulaDetailModel.Speed2 > 0 ? (FormulaDetailModel.SetValue - FormulaDetailModel.Speed2) / 1000 : 0;
                            fd.Speed3 = FormulaDetailModel.SetValue - FormulaDetailModel.Speed3 > 0 ? (FormulaDetailModel.SetValue - FormulaDetailModel.Speed3) / 1000 : 0;
                            fd.Drop = FormulaDetailModel.SetValue - FormulaDetailModel.Drop > 0 ? (FormulaDetailModel.SetValue - FormulaDetailModel.Drop) / 1000 : 0;
                            fd.Inch = FormulaDetailModel.SetValue - FormulaDetailModel.Inch > 0 ? (FormulaDetailModel.SetValue - FormulaDetailModel.Inch) / 1000 : 0;
                            fd.Tolerance = FormulaDetailModel.Tolerance;
                            // The upper limit is target plus tolerance, scaled by 1000. Example:
                            // SetValue 2500 and Tolerance 50 give (2500 + 50) / 1000 = 2.55.
                            // Tolerance itself is copied without scaling.
                            fd.UpperLimit = (FormulaDetailModel.SetValue + FormulaDetailModel.Tolerance) / 1000;
                        }
                        else
                        {
                            fd.SetValue = 0;
                            fd.Speed1 = 0;
                            fd.Speed2 = 0;
                            fd.Speed3 = 0;
                            fd.Drop = 0;
                            fd.Inch = 0;
                            fd.Tolerance = 0;
                            fd.UpperLimit = 0;
                        }
                        // The list holds one entry for every line-1 conduit. Example: four
                        // conduits with ConduitNo 2 selected gives four entries, one carrying
                        // values and three carrying zeros.
                        list.Add(fd);

                    }

                    if (systemSetting.CommType == CommTypeEnum.YHComm)
                    {
                        if (velrinixScale != null)
                        {
                            // The selected ConduitSerialNo is passed with the list, while the auto
                            // download passes 0 with the work order's formulas.
                            velrinixScale.FormulaWrite(list, FormulaDetailModel.ConduitSerialNo);
                        }
                    }
                    else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                    {
                        if (opcScale != null)
                        {
                            opcScale.FormulaWrite(list, FormulaDetailModel.ConduitSerialNo);
                        }
                    }
                    else if (systemSetting.CommType == CommTypeEnum.SubComm)
                    {
                        if (subScale != null)
                        {
                            subScale.FormulaWrite(list, FormulaDetailModel.ConduitSerialNo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Writes the manual start signal: true from the start button, false once manual weights
        /// arrive or when the stop pulse ends.
        /// </summary>
        protected override void ON_VO_ManualMeasurementStart(bool Value)
        {
            try
            {
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.ManualMeasuringSignalWrite(Value, ManualMeasuringSignal.StartTheManualMeasurement);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.ManualMeasuringSignalWrite(Value, ManualMeasuringSignal.StartTheManualMeasurement);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.ManualMeasuringSignalWrite(Value, ManualMeasuringSignal.StartTheManualMeasurement);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        /// <summary>
        /// Writes the manual stop signal. True comes from the stop button and false from the 2000
        /// ms countdown.
        /// </summary>
        protected override void ON_VO_StopWeighing(bool Value)
        {
            try
            {
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.ManualMeasuringSignalWrite(Value, ManualMeasuringSignal.ManualStopWeighing);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.ManualMeasuringSignalWrite(Value, ManualMeasuringSignal.ManualStopWeighing);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.ManualMeasuringSignalWrite(Value, ManualMeasuringSignal.ManualStopWeighing);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }

        }
        /// <summary>
        /// Writes DownloadManualFormulaSignal with the given value: true from
        /// Scale_FormulaManualWriteComplete, false from the countdown.
        /// </summary>
        protected override void ON_VO_FormulaManualWriteComplete(bool Value)
        {
            try
            {
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.ManualMeasuringSignalWrite(Value, ManualMeasuringSignal.DownloadManualFormulaSignal);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.ManualMeasuringSignalWrite(Value, ManualMeasuringSignal.DownloadManualFormulaSignal);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.ManualMeasuringSignalWrite(Value, ManualMeasuringSignal.DownloadManualFormulaSignal);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }

        }
        /// <summary>
        /// Starting is confirmed through Scale_SystemRunComplete.
        /// </summary>
        protected override void ON_VO_SystemRun()
        {
            try
            {
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.SystemRun();
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.SystemRun();
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.SystemRun();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }

        }
        /// <summary>
        /// The pause value is passed through unchanged. The Velrinix, OPC and Sub drivers all
        /// expose Pause under the same name.
        /// </summary>
        protected override void ON_VO_SystemPause(bool value)
        {
            try
            {
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.Pause(value);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.Pause(value);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.Pause(value);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }

        }
        /// <summary>
        /// The Velrinix driver exposes AutoManual, while OPC and Sub expose Auto_Maunal for the same
        /// switch.
        /// </summary>
        protected override void ON_VO_AutoManualMode(bool value)
        {
            try
            {
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.AutoManual(value);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.Auto_Maunal(value);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.Auto_Maunal(value);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Velrinix writes the alarm through AlarmWrite, while OPC and Sub use PCAlarmWrite. The
        /// value is passed through unchanged.
        /// </summary>
        protected override void ON_VO_PCAlarmWrite(bool value)
        {
            try
            {
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    if (velrinixScale != null)
                    {
                        velrinixScale.AlarmWrite(value);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    if (opcScale != null)
                    {
                        opcScale.PCAlarmWrite(value);
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    if (subScale != null)
                    {
                        subScale.PCAlarmWrite(value);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }

        }
        #endregion 预留
        #region 参数设置
        /// <summary>
        /// A save completion arrives in Scale_SaveParameterComplete, which reads the same group
        /// back, and the reply then refreshes the factory page through
        /// Scale_GetBoolenParameterComplete.
        /// </summary>
        protected override void ON_VO_SaveBoolenValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                // Only line 1 is handled, and only the boolean groups listed here are saved; any
                // other line or group is ignored.
                if (LineNo == 1)
                {
                    if (systemSetting.CommType == CommTypeEnum.YHComm)
                    {
                        switch (SystemSettingType)
                        {
                            case SystemSettingTypeEnum.MachineType:
                            case SystemSettingTypeEnum.BucketType:
                            case SystemSettingTypeEnum.EmptyMachine:
                                {
                                    if (velrinixScale != null)
                                    {
                                        velrinixScale.SaveBoolenParameter(SystemSettingType, dicValue);
                                    }
                                }
                                break;
                            default:
                                break;
                        }

                    }
                    else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                    {
                        switch (SystemSettingType)
                        {
                            case SystemSettingTypeEnum.MachineType:
                            case SystemSettingTypeEnum.BucketType:
                            case SystemSettingTypeEnum.EmptyMachine:
                                {
                                    if (opcScale != null)
                                    {
                                        opcScale.SaveBoolenParameter(SystemSettingType, dicValue);
                                    }
                                }
                                break;
                            default:
                                break;
                        }

                    }
                    else if (systemSetting.CommType == CommTypeEnum.SubComm)
                    {
                        switch (SystemSettingType)
                        {
                            case SystemSettingTypeEnum.MachineType:
                            case SystemSettingTypeEnum.BucketType:
                            case SystemSettingTypeEnum.EmptyMachine:
                                {
                                    if (subScale != null)
                                    {
                                        subScale.SaveBoolenParameter(SystemSettingType, dicValue);
                                    }
                                }
                                break;
                            default:
                                break;
                        }

                    }

                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }

        }
        /// <summary>
        /// The numeric groups follow the same round trip, with the read-back reply refreshing the
        /// system page through Scale_GetDoubleParameterComplete.
        /// </summary>
        protected override void ON_VO_SaveDoubleValue(int LineNo, SystemSettingTypeEnum SystemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
                // Only line 1 is handled, and only the numeric groups listed here are saved.
                if (LineNo == 1)
                {
                    if (systemSetting.CommType == CommTypeEnum.YHComm)
                    {
                        switch (SystemSettingType)
                        {
                            case SystemSettingTypeEnum.VibrationOpen:
                            case SystemSettingTypeEnum.VibrationClose:
                            case SystemSettingTypeEnum.MeasuringTimeout:
                            case SystemSettingTypeEnum.OtherSystemParameter:
                                {
                                    if (velrinixScale != null)
                                    {
                                        velrinixScale.SaveDoubleParameter(SystemSettingType, dicValue);
                                    }

                                }
                                break;

                            default:
                                break;
                        }
                    }
                    else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                    {
                        switch (SystemSettingType)
                        {
                            case SystemSettingTypeEnum.VibrationOpen:
                            case SystemSettingTypeEnum.VibrationClose:
                            case SystemSettingTypeEnum.MeasuringTimeout:
                            case SystemSettingTypeEnum.OtherSystemParameter:
                                {
                                    if (opcScale != null)
                                    {
                                        opcScale.SaveDoubleParameter(SystemSettingType, dicValue);
                                    }

                                }
                                break;

                            default:
                                break;
                        }

                    }
                    else if (systemSetting.CommType == CommTypeEnum.SubComm)
                    {
                        switch (SystemSettingType)
                        {
                            case SystemSettingTypeEnum.VibrationOpen:
                            case SystemSettingTypeEnum.VibrationClose:
                            case SystemSettingTypeEnum.MeasuringTimeout:
                            case SystemSettingTypeEnum.OtherSystemParameter:
                                {
                                    if (subScale != null)
                                    {
                                        subScale.SaveDoubleParameter(SystemSettingType, dicValue);
                                    }

                                }
                                break;

                            default:
                                break;
                        }

                    }

                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }

        }
        /// <summary>
        /// On Velrinix and Sub, selecting a factory tag reads that group at once, so the page is
        /// filled from the PLC before any save.
        /// </summary>
        protected override void factoryConfigBase_TagSelected(int LineNo, SystemSettingTypeEnum SystemSettingType)
        {
            try
            {
                if (LineNo == 1)
                {
                    if (systemSetting.CommType == CommTypeEnum.YHComm)
                    {
                        if (velrinixScale != null)
                        {
                            velrinixScale.GetParameter(SystemSettingType);
                        }
                    }
                    else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                    {
                        // Selecting a tag triggers no read on the OPC link; its values arrive only
                        // through the save-complete read-back.
                        if (opcScale != null)
                        {
                        }
                    }
                    else if (systemSetting.CommType == CommTypeEnum.SubComm)
                    {
                        if (subScale != null)
                        {
                            subScale.GetParameter(SystemSettingType);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Same as the factory tab: Velrinix and Sub read the selected group, OPC reads nothing,
        /// and other lines are ignored.
        /// </summary>
        protected override void systemConfigBase_TagSelected(int LineNo, SystemSettingTypeEnum SystemSettingType)
        {
            try
            {
                if (LineNo == 1)
                {
                    if (systemSetting.CommType == CommTypeEnum.YHComm)
                    {
                        if (velrinixScale != null)
                        {
                            velrinixScale.GetParameter(SystemSettingType);
                        }
                    }
                    else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                    {
                        if (opcScale != null)
                        {
                        }
                    }
                    else if (systemSetting.CommType == CommTypeEnum.SubComm)
                    {
                        if (subScale != null)
                        {
                            subScale.GetParameter(SystemSettingType);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
        #endregion 参数设置

        #region 获取选项卡
        protected override void ON_VO_ClickManual()
        {
            try
            {
                // A new manual window is created each time it is opened. ShowDialog blocks until
                // it closes, and the field keeps the last window afterwards, so later events may
                // still target it.
                this.winManualMode = new ManualMode(MachineParametersNotify, MeasuringRealValue, systemSetting);
                // Handlers are attached before ShowDialog because it does not return until the
                // window closes. Subscribing afterwards would miss every button press made in this
                // window.
                winManualMode.FormulaToChoose += winManualMode_FormulaToChoose;
                winManualMode.ParameterSave += winManualMode_ParameterSave;
                winManualMode.MeasurementStart += winManualMode_MeasurementStart;
                winManualMode.StopWeighing += winManualMode_StopWeighing;
                winManualMode.PlatformUpDown += winManualMode_PlatformUpDown;
                winManualMode.ConveyorJog += winManualMode_ConveyorJog;
                winManualMode.ScaleCheckStart += winManualMode_ScaleCheckStart;
                winManualMode.SaveScaleCheckDataToDB += winManualMode_SaveScaleCheckDataToDB;
                // The window receives MachineParametersNotify, MeasuringRealValue and
                // systemSetting at construction. The status bits set in ON_VO_HandshakeRealTime
                // reach it through that first object.
                winManualMode.ShowDialog();

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }

        }
        /// <summary>
        /// Builds the factory tab groups, BlankingWay, MachineType and EmptyMachine, from the
        /// active link's line-1 configuration. On an error the groups built so far are still
        /// returned.
        /// </summary>
        protected override List<Business.CustomModel.SystemSettingGroup> ON_VO_GetFactorySettingGroups()
        {
            // listResult is created outside the try, so it is returned even when building throws
            // partway, as an empty or partial list.
            List<Business.CustomModel.SystemSettingGroup> listResult = new List<Business.CustomModel.SystemSettingGroup>();
            try
            {
                Business.CustomModel.SystemSettingGroup systemSettingGroup;
                Business.CustomModel.SystemSettingItem systemSettingItem;
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    // The group names chosen here must match those in SystemSettingTypeEnum
                    // handling. Velrinix items use Title as their name, while OPC and Sub items use
                    // Name.
                    foreach (var item in deviceService.listGroups)
                    {
                        switch (item.Name)
                        {
                            case "BlankingWay":
                            case "MachineType":
                            case "EmptyMachine":
                                {
                                    systemSettingGroup = new Business.CustomModel.SystemSettingGroup();
                                    // Every group built here gets LineNo 1, whatever link is
                                    // active, so the factory page only ever shows line-1 groups.
                                    systemSettingGroup.LineNo = 1;
                                    systemSettingGroup.Name = item.Name;
                                    systemSettingGroup.ListItems = new List<Business.CustomModel.SystemSettingItem>();
                                    foreach (var _item in item.listDevices)
                                    {
                                        systemSettingItem = new Business.CustomModel.SystemSettingItem();
                                        // Example: a "MachineType" group with two devices becomes
                                        // one SystemSettingGroup with two items. For Velrinix,
                                        // each item's WordCode and Name are both the device Title.
                                        systemSettingItem.WordCode = _item.Title;
                                        systemSettingItem.Name = _item.Title;
                                        systemSettingItem.DecimalDigit = _item.DecimalDigit;
                                        systemSettingItem.ClientHandle = _item.ClientHandle;
                                        systemSettingGroup.ListItems.Add(systemSettingItem);
                                    }
                                    listResult.Add(systemSettingGroup);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    // The OPC channel's groups are matched by the same three names. For this link,
                    // item names come from the OPC item Name.
                    foreach (var item in DeviceSeviceChannel.listGroups)
                    {
                        switch (item.Name)
                        {
                            case "BlankingWay":
                            case "MachineType":
                            case "EmptyMachine":
                                {
                                    systemSettingGroup = new Business.CustomModel.SystemSettingGroup();
                                    systemSettingGroup.LineNo = 1;
                                    systemSettingGroup.Name = item.Name;
                                    systemSettingGroup.ListItems = new List<Business.CustomModel.SystemSettingItem>();
                                    foreach (var _item in item.listItems)
                                    {
                                        systemSettingItem = new Business.CustomModel.SystemSettingItem();
                                        systemSettingItem.WordCode = _item.Name;
                                        systemSettingItem.Name = _item.Name;
                                        systemSettingItem.DecimalDigit = _item.DecimalDigit;
                                        systemSettingItem.ClientHandle = _item.ClientHandle;
                                        systemSettingGroup.ListItems.Add(systemSettingItem);
                                    }
                                    listResult.Add(systemSettingGroup);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    // On the Sub link, each entry of SubChannel.ListItems is itself a group with
                    // its own ListItems.
                    foreach (var item in SubChannel.ListItems)
                    {
                        switch (item.Name)
                        {
                            case "BlankingWay":
                            case "MachineType":
                            case "EmptyMachine":
                                {
                                    systemSettingGroup = new Business.CustomModel.SystemSettingGroup();
                                    systemSettingGroup.LineNo = 1;
                                    systemSettingGroup.Name = item.Name;
                                    systemSettingGroup.ListItems = new List<Business.CustomModel.SystemSettingItem>();
                                    foreach (var _item in item.ListItems)
                                    {
                                        systemSettingItem = new Business.CustomModel.SystemSettingItem();
                                        systemSettingItem.WordCode = _item.Name;
                                        systemSettingItem.Name = _item.Name;
                                        systemSettingItem.DecimalDigit = _item.DecimalDigit;
                                        systemSettingItem.ClientHandle = _item.ClientHandle;
                                        systemSettingGroup.ListItems.Add(systemSettingItem);
                                    }
                                    listResult.Add(systemSettingGroup);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
            return listResult;

        }
        /// <summary>
        /// Builds the system tab groups for the numeric parameters. It returns an empty or partial
        /// list on an error.
        /// </summary>
        protected override List<Business.CustomModel.SystemSettingGroup> ON_VO_GetSystemSettingGroups()
        {
            // Built like the factory groups, but from the four numeric group names. These match
            // the setting types that Scale_GetDoubleParameterComplete refreshes.
            List<Business.CustomModel.SystemSettingGroup> listResult = new List<Business.CustomModel.SystemSettingGroup>();
            try
            {
                Business.CustomModel.SystemSettingGroup systemSettingGroup;
                Business.CustomModel.SystemSettingItem systemSettingItem;
                if (systemSetting.CommType == CommTypeEnum.YHComm)
                {
                    // Groups appear in the order the configuration lists them, and names not in
                    // the four cases are skipped.
                    foreach (var item in deviceService.listGroups)
                    {
                        switch (item.Name)
                        {
                            case "VibrationOpen":
                            case "VibrationClose":
                            case "MeasuringTimeout":
                            case "OtherSystemParameter":
                                {
                                    systemSettingGroup = new Business.CustomModel.SystemSettingGroup();
                                    systemSettingGroup.LineNo = 1;
                                    systemSettingGroup.Name = item.Name;
                                    systemSettingGroup.ListItems = new List<Business.CustomModel.SystemSettingItem>();
                                    foreach (var _item in item.listDevices)
                                    {
                                        systemSettingItem = new Business.CustomModel.SystemSettingItem();
                                        systemSettingItem.WordCode = _item.Title;
                                        systemSettingItem.Name = _item.Title;
                                        systemSettingItem.DecimalDigit = _item.DecimalDigit;
                                        systemSettingItem.ClientHandle = _item.ClientHandle;
                                        systemSettingGroup.ListItems.Add(systemSettingItem);
                                    }
                                    listResult.Add(systemSettingGroup);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.OPCComm)
                {
                    foreach (var item in DeviceSeviceChannel.listGroups)
                    {
                        switch (item.Name)
                        {
                            case "VibrationOpen":
                            case "VibrationClose":
                            case "MeasuringTimeout":
                            case "OtherSystemParameter":
                                {
                                    systemSettingGroup = new Business.CustomModel.SystemSettingGroup();
                                    systemSettingGroup.LineNo = 1;
                                    systemSettingGroup.Name = item.Name;
                                    systemSettingGroup.ListItems = new List<Business.CustomModel.SystemSettingItem>();
                                    foreach (var _item in item.listItems)
                                    {
                                        systemSettingItem = new Business.CustomModel.SystemSettingItem();
                                        systemSettingItem.WordCode = _item.Name;
                                        systemSettingItem.Name = _item.Name;
                                        systemSettingItem.DecimalDigit = _item.DecimalDigit;
                                        systemSettingItem.ClientHandle = _item.ClientHandle;
                                        systemSettingGroup.ListItems.Add(systemSettingItem);
                                    }
                                    listResult.Add(systemSettingGroup);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                else if (systemSetting.CommType == CommTypeEnum.SubComm)
                {
                    foreach (var item in SubChannel.ListItems)
                    {
                        switch (item.Name)
                        {
                            case "VibrationOpen":
                            case "VibrationClose":
                            case "MeasuringTimeout":
                            case "OtherSystemParameter":
                                {
                                    systemSettingGroup = new Business.CustomModel.SystemSettingGroup();
                                    systemSettingGroup.LineNo = 1;
                                    systemSettingGroup.Name = item.Name;
                                    systemSettingGroup.ListItems = new List<Business.CustomModel.SystemSettingItem>();
                                    foreach (var _item in item.ListItems)
                                    {
                                        systemSettingItem = new Business.CustomModel.SystemSettingItem();
                                        systemSettingItem.WordCode = _item.Name;
                                        systemSettingItem.Name = _item.Name;
                                        systemSettingItem.DecimalDigit = _item.DecimalDigit;
                                        systemSettingItem.ClientHandle = _item.ClientHandle;
                                        systemSettingGroup.ListItems.Add(systemSettingItem);
                                    }
                                    listResult.Add(systemSettingGroup);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }



            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
            // The result may be empty when no configured group matches, when CommType is
            // unhandled, or when an exception occurred.
            return listResult;
        }
        #endregion

    }
}
