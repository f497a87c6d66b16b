/*
 * Connects one scale's PLC to the rest of the program. The constructor finds named point groups in
 * a DeviceService and creates one protocol or handshake object per job. It also starts two endless
 * background loops, a loopback heartbeat and a realtime poller, which run until Dispose. Recipe
 * download and data upload are started by the PLC: its request leads to a receive-ON write here,
 * and the next steps are left to the event subscriber, since nothing in this class calls
 * FormulaWrite, BucketWeighingRead, the request-OFF methods or the receive-OFF methods itself.
 * Startup and restart go the other way, as PC-requested handshakes. Settings are saved and read
 * per group, with dictionary keys matched to device ClientHandle values and reply addresses
 * matched to IO_Address.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common;
using SystemEnum = CustomScale.Business.Common.SystemManage.SystemEnum;
using CustomScale.Business.CustomModel;
using DeviceService;
using DeviceService.Device;
using DeviceService.Handshake;

namespace CustomScale.Business.CustomScale
{
    /// <summary>
    /// Drives one scale's PLC through the groups of the given DeviceService. Every PLC access is
    /// asynchronous: a call starts a read or write, and the matching *Complete handler raises this
    /// class's event. Several writes poll a flag for up to 3 s and then resend the same write on a
    /// BackgroundWorker until the completion handler sets that flag.
    /// </summary>
    public class VELRINIXScale : IDisposable
    {
        #region 参数

        /// <summary>
        /// Supplies IP, Port, StationNo and LineNo to every PLC call and log entry. It also holds
        /// the named groups that the constructor and several methods search by Name.
        /// </summary>
        private DeviceService.Device.DeviceService deviceService;
        /// <summary>
        /// Used only by the heartbeat loop in TestPLCState. Its LoopBackComplete handler is the
        /// only place that sets isState to true.
        /// </summary>
        private FatekProtocol FpConnectionStatus;

        /// <summary>
        /// These four groups are public but are assigned in GetRealTimeReadValue, not directly in
        /// the constructor. Each is null when no group carries that exact Name, and the realtime
        /// poller never reads them.
        /// </summary>
        public Group gScaleValue;
        public Group gMeasurement;
        public Group gAlarm;
        public Group gHandshake;

        //实时值
        private MoreDeviceRead RealTimeReadValue;

        /// <summary>
        /// The Title of each device in this group decides what FormulaWrite sends to its address
        /// and which writer sends it. The group's device order is also the order in which the parts
        /// go out.
        /// </summary>
        private Group FormulaGroupModel; //配方数据结构群组
        private Group DownLoadFormulaReceiveGroup; //获取PLC配方下载交握
        /// <summary>
        /// Public, so callers can reach the handshake directly. Its four callbacks are wired in the
        /// constructor to the recipe handshake handlers in the 配方 region.
        /// </summary>
        public PLCRepuestHandshake H_DownLoadFormula;

        /// <summary>
        /// Each recipe part has its own writer, used only in its own case of FormulaWrite. A reply
        /// is matched to its part by address, not by which writer raised it.
        /// </summary>
        private FatekProtocol FpDownLoadSetValue; //配方下载PLC设定值
        private FatekProtocol FpDownLoadSpeed2; //配方下载PLC二段速
        private FatekProtocol FpDownLoadSpeed3; //配方下载PLC三段速
        private FatekProtocol FpDownLoadInch; //配方下载PLC寸动
        private FatekProtocol FpDownLoadDrop; //配方下载PLC落差
        private FatekProtocol FpDownLoadOverproof; //配方下载PLC超差
        private FatekProtocol FpDownLoadAdditionalFormula; //配方下载PLC附加配方
        /// <summary>
        /// Sent only for a manual download, when FormulaWrite is called with a ManualMeasuringFlag
        /// above 0.
        /// </summary>
        private FatekProtocol FpDownLoadBucketNO; //配方下载PLC手动计量桶号

        /// <summary>
        /// Holds the parts expected for the current FormulaWrite attempt. Each attempt clears and
        /// rebuilds it. A late reply from an earlier attempt can still mark a part of the current
        /// one, because parts are found only by IO_Address.
        /// </summary>
        private List<FormulaSetCompleteModel> listSetFormula; //配方写入结构

        /// <summary>
        /// Only the first device of this group is used. Its IO_Address is the start and its Length
        /// is the span of the single block read in BucketWeighingRead.
        /// </summary>
        private Group DataUpLoadGroup; //获取称量纪录的点位群组
        /// <summary>
        /// Each device stands for one bucket, and its ClientHandle is the bucket key in every
        /// result dictionary. The device count also fixes the size of FpDataUpLoadBucket when the
        /// object is built.
        /// </summary>
        private Group DataUpLoadBucketGroup; //获取称量纪录的点位群组 //每个桶下分别开一个读取
        private Group DataUpLoadReceiveGroup; //获取数据上传交握点位
        /// <summary>
        /// Public like H_DownLoadFormula. It has the same four callbacks, wired to the data-upload
        /// handlers.
        /// </summary>
        public PLCRepuestHandshake H_DataUpLoad; //获取数据上传交握点位

        private FatekProtocol FpDataUpLoad; //每次数据上传读取所有的桶重量
        /// <summary>
        /// Sized once in the constructor. Devices added to GetBucketWeighing later get no reader,
        /// and MeasuringBucketWeighingRead skips those bucket numbers.
        /// </summary>
        private FatekProtocol[] FpDataUpLoadBucket; //每个桶称量结束之后

        private Group SystemRunGroup; //设备启动讯号群组
        /// <summary>
        /// A PC-side handshake. SystemRun starts it, and its DeviceActionComplete is turned into
        /// SystemRunComplete.
        /// </summary>
        private PCRequestHandshake H_SystemRun; //设备启动讯号交握

        private Group SystemRestartGroup; //设备重启讯号群组
        private PCRequestHandshake H_SystemRestart; //设备重启讯号交握

        /// <summary>
        /// Pause, AutoManual, NextMeasuringFlagWrite and AlarmWrite each search this group by Title
        /// on every call. It is never looked up again after construction.
        /// </summary>
        private Group InteractionGroup; //交握群组
        /// <summary>
        /// These Device fields only keep the result of the latest Title lookup. Each call
        /// overwrites them, and no other method reads them.
        /// </summary>
        private Device PauseDevice;
        private FatekProtocol FpPause; //暂停点位
        private Device AutoManualDevice;
        private FatekProtocol FpAutoManual; //手自动点位
        private Device NextMeasurementFlagDevice;
        private FatekProtocol FpNextMeasurementFlag; //下一次计量旗标点位
        private Device PCAlarmDevice;
        private FatekProtocol FpPCAlarm; //PC告警点位

        /// <summary>
        /// Its devices are picked by ClientHandle, using the integer value of the
        /// SystemEnum.ManualMeasuringSignal member that is passed in.
        /// </summary>
        private Group ManualMeasuringSignalGroup; //手动计量讯号设定群组
        private Device ManualMeasuringSignalDevice;

        private FatekProtocol FpManualMeasuringSignal; //手动计量讯号写入

        /// <summary>
        /// Assigned only inside SystemResetWrite, so it stays null until the first reset. It is
        /// refreshed on every call.
        /// </summary>
        private Group SystemResetGroup; //系统复归群组
        private FatekProtocol FpSystemReset;

        /// <summary>
        /// Each settings group from here on pairs with one protocol object. That object's read
        /// completion feeds GetParameter's results, and its write completion raises
        /// SaveParameterComplete for one SystemSettingTypeEnum value.
        /// </summary>
        private Group VibrationOpenGroup; //震动开启群组
        private FatekProtocol FpVibrationOpen;

        private Group VibrationCloseGroup; //震动关闭群组
        private FatekProtocol FpVibrationClose;

        private Group MeasuringTimeoutGroup; //计量超时群组
        private FatekProtocol FpMeasuringTimeout;

        private Group OtherSystemParameterGroup; //其他系统设定群组
        private FatekProtocol FpOtherSystemParameter;

        /// <summary>
        /// This group is reached through SystemSettingTypeEnum.BucketType in the save, read and
        /// completion code. No enum member is named after it.
        /// </summary>
        private Group BlankingWayGroup; //下料方式群组
        private FatekProtocol FpBlankingWay;

        private Group MachineTypeGroup; //机种下拉框群组
        private FatekProtocol FpMachineType;

        private Group EmptyMachineGroup; //空称料斗群组
        private FatekProtocol FpEmptyMachine;

        /// <summary>
        /// One mixed writer sends the scan result and the bucket number together. FpScanResetBucket
        /// and FpScanResetFlag each write one point alone, and each raises its own event.
        /// </summary>
        private Group BarcodeCodeScanningGroup; //条码扫描群组
        private FatekProtocol FpBarcodeCodeScanning;
        private FatekProtocol FpScanResetBucket;
        private FatekProtocol FpScanResetFlag;

        #endregion

        #region 事件

        /// <summary>
        /// The shared signature for the events that carry no data. Each such event only reports
        /// that a step finished.
        /// </summary>
        public delegate void DeviceActionEventArgs();

        public event DeviceActionEventArgs FormulaReceiveONComplete;

        public event DeviceActionEventArgs FormulaAutoWriteComplete;

        public event DeviceActionEventArgs FormulaManualWriteComplete;

        public event DeviceActionEventArgs FormulaReceiveOFFComplete;

        public event DeviceActionEventArgs FormulaRequestComplete;

        public event DeviceActionEventArgs DataUpLoadReceiveONComplete;

        /// <summary>
        /// The key is a bucket's ClientHandle, and the value is the weight after division by
        /// 10^DecimalDigit.
        /// </summary>
        public delegate void DataUpLoadEventArgs(Dictionary<int, double> dicValue);

        public event DataUpLoadEventArgs DataUpLoadBucketComplete;

        public event DeviceActionEventArgs DataUpLoadReceiveOFFComplete;

        public event DeviceActionEventArgs DataUpLoadRequestComplete;

        /// <summary>
        /// Fed by the one-word reads of MeasuringBucketWeighingRead, not by the block read behind
        /// DataUpLoadBucketComplete.
        /// </summary>
        public event DataUpLoadEventArgs DataUpLoadMeasureBucketComplete;

        public event DeviceActionEventArgs SystemRunComplete; //设备启动交握完成

        public event DeviceActionEventArgs SystemRestartComplete; //设备重启交握完成

        public event DeviceActionEventArgs SystemResetComplete; //系统复归

        public event DeviceActionEventArgs NextMeasurementFlagComplete; //下一次计量旗标写入

        public delegate void RealTimeValueEventArgs(List<Device> moreDeviceValue);

        /// <summary>
        /// Handlers run while the static lock in RealTimeReadValue_DeviceActionComplete is held. A
        /// slow handler therefore delays the realtime results of every scale instance.
        /// </summary>
        public event RealTimeValueEventArgs RealTimeValue;

        public delegate void ManualMeasuringSignalWriteCompleteEventArgs(bool value, SystemEnum.ManualMeasuringSignal ManualMeasuringSignal);

        /// <summary>
        /// Carries back the value and signal held in the fields at the moment the write is
        /// confirmed.
        /// </summary>
        public event ManualMeasuringSignalWriteCompleteEventArgs ManualMeasuringSignalWriteComplete;

        public delegate void ConnectionEventArgs(bool Value);

        /// <summary>
        /// Raised with false once for every heartbeat round without a reply. A dead link therefore
        /// keeps reporting false, roughly every 10 s.
        /// </summary>
        public event ConnectionEventArgs ConnectionComplete;

        public delegate void SaveParameterActionEventArgs(SystemEnum.SystemSettingTypeEnum systemSettingType);

        /// <summary>
        /// The argument names the settings group that was written. Writes to the BlankingWay group
        /// report BucketType.
        /// </summary>
        public event SaveParameterActionEventArgs SaveParameterComplete;

        public delegate void GetDoubleValueEventArgs(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue);

        /// <summary>
        /// Raised for VibrationOpen, VibrationClose, MeasuringTimeout and OtherSystemParameter
        /// reads, with values already divided by 10^DecimalDigit.
        /// </summary>
        public event GetDoubleValueEventArgs GetDoubleParameterComplete;

        public delegate void GetBoolenValueEventArgs(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue);

        /// <summary>
        /// Raised for MachineType, BucketType and EmptyMachine reads, with one bool per
        /// ClientHandle.
        /// </summary>
        public event GetBoolenValueEventArgs GetBoolenParameterComplete;

        /// <summary>
        /// ScanWriteComplete follows WirteBarcodeCodeScanning. ScanResetBucketNoComplete follows
        /// WriteScanBucketNo, and ScanResetFlagComplete follows WriteScanFlag.
        /// </summary>
        public event DeviceActionEventArgs ScanWriteComplete;

        public event DeviceActionEventArgs ScanResetBucketNoComplete;

        public event DeviceActionEventArgs ScanResetFlagComplete;

        #endregion

        #region 用于管理

        /// <summary>
        /// Replaced with a new list before each log entry, never cleared in place. Every handler
        /// and background task in this class writes to this one field.
        /// </summary>
        private ArrayList arrLog = new ArrayList();
        /// <summary>
        /// Cleared by the heartbeat task before each probe and set by the loopback handler. The
        /// task reads it to decide whether the round failed.
        /// </summary>
        private bool isState = false; //判断称重机是否连线
        /// <summary>
        /// It is 0 only before the first probe. The heartbeat sets it to 5000 after sending, and it
        /// never changes again.
        /// </summary>
        private int sleepTime = 0; //读取PLC状态时间
        /// <summary>
        /// Cleared by FormulaWrite. It is set again only when every expected part is confirmed, or
        /// by Dispose.
        /// </summary>
        private bool isFormula = true; //配方下载是否结束
        /// <summary>
        /// Cleared by BucketWeighingRead. Both the block-read handler and the single-bucket handler
        /// set it.
        /// </summary>
        private bool isWeighingData = false; //称量纪录是否读取完成

        /// <summary>
        /// Cleared by NextMeasuringFlagWrite. Its completion handler and Dispose set it.
        /// </summary>
        private bool isNextMeasuringFlag = true; //下一次计量旗标是否写入完成
        /// <summary>
        /// Declared volatile because the heartbeat and realtime loops read it on pool threads while
        /// Dispose writes it on the caller's thread.
        /// </summary>
        private volatile bool isDisposed = false; //是否已释放

        #endregion

        #region 用于计算

        /// <summary>
        /// Cleared by AlarmWrite, and set by its completion handler or by Dispose.
        /// </summary>
        private bool isPCAlarm = true; //PCAlarm写入完成
        private bool isSystemReset = true; //系统复归标志写入完成
        /// <summary>
        /// This field and the next exist only so FpManualMeasuringSignal_WriteSeriesDataComplete
        /// can hand the pair back through ManualMeasuringSignalWriteComplete.
        /// </summary>
        private bool ManualMeasuringSignalWriteValue = false; //手动计量讯号写入值
        private SystemEnum.ManualMeasuringSignal ManualMeasuringSignalValue = SystemEnum.ManualMeasuringSignal.DownloadManualFormulaSignal;
        /// <summary>
        /// Cleared by ManualMeasuringSignalWrite and set only by its completion handler.
        /// </summary>
        private bool isManualMeasuringSignal = true; //手动计量讯号是否写入完成

        #endregion

        #region 建构函数

        /// <summary>
        /// Looks up each point group by its fixed Name in deviceService.listGroups. A group that is
        /// absent comes back null from FirstOrDefault. Any exception is logged rather than thrown,
        /// so the fields wired after the failing line stay null.
        /// </summary>
        public VELRINIXScale(DeviceService.Device.DeviceService deviceService)
        {
            try
            {
                // Stored first, because the heartbeat task started a few lines below reads IP,
                // Port and StationNo from this field right away.
                this.deviceService = deviceService;
                // Null when no group is named Interaction. Pause and AutoManual then throw on
                // listDevices inside their own try blocks and only log.
                InteractionGroup = deviceService.listGroups.Where(n => n.Name == "Interaction").FirstOrDefault();

                // The loopback watcher is started before the other groups are wired, so
                // ConnectionComplete can fire while construction is still going on.
                FpConnectionStatus = new FatekProtocol();
                FpConnectionStatus.LoopBackComplete += FpConnectionStatus_LoopBackComplete;
                // Returns at once. The probe loop keeps running on its own task until isDisposed
                // is set, even if construction fails further down.
                TestPLCState();

                // RealTime devices are copied field by field into new Device objects with
                // IsComplete reset. The poller then fills its own copies, not the configured group
                // members.
                Group RealTimeGroup = deviceService.listGroups.Where(g => g.Name == "RealTime").ToList().FirstOrDefault();
                List<Device> DeviceList = new List<Device>(); //实时值集合
                Device DeviceValue; //实时值
                // RealTimeGroup has no null check. If no group is named RealTime, construction
                // stops here after the heartbeat is already running, and none of the handshakes or
                // writers below are created.
                foreach (Device d in RealTimeGroup.listDevices)
                {
                    DeviceValue = new Device();
                    DeviceValue.IO_Address = d.IO_Address;
                    DeviceValue.DataType = d.DataType;
                    DeviceValue.Byte = d.Byte;
                    DeviceValue.DecimalDigit = d.DecimalDigit;
                    DeviceValue.IsComplete = false;
                    DeviceValue.Length = d.Length;
                    DeviceValue.Step = d.Step;
                    DeviceValue.Title = d.Title;
                    // The copies keep the RealTime group's order, so the list passed to
                    // RealTimeValue follows the configured device order.
                    DeviceList.Add(DeviceValue);
                }

                // This reader is always created with EnumPLCType.YH, whatever the configured
                // devices are.
                RealTimeReadValue = new MoreDeviceRead(DeviceList, deviceService.IP, deviceService.Port, deviceService.StationNo, EnumPLCType.YH);
                // Subscribed before GetRealTimeReadValue starts the first read, so the first
                // result already has a handler.
                RealTimeReadValue.DeviceActionComplete += RealTimeReadValue_DeviceActionComplete;
                // Also caches gScaleValue, gMeasurement, gAlarm and gHandshake, then starts the
                // polling task and returns.
                GetRealTimeReadValue();

                // Null when no group is named Formula. FormulaWrite then throws on listDevices,
                // logs, and schedules no retry.
                FormulaGroupModel = deviceService.listGroups.Where(n => n.Name == "Formula").FirstOrDefault();
                DownLoadFormulaReceiveGroup = deviceService.listGroups.Where(g => g.Name == "FormulaReceive").FirstOrDefault();
                // The empty second argument gives this handshake no name, unlike the PC-request
                // handshakes below, which get LineNo plus a suffix.
                H_DownLoadFormula = new PLCRepuestHandshake(DownLoadFormulaReceiveGroup, "", deviceService.IP, deviceService.Port, deviceService.StationNo);
                // DeviceActionComplete fires when the PLC raises its request. ReceiveActionStart
                // and ReceiveActionComplete confirm the PC's ON and OFF writes.
                // RequestActionComplete reports that the PLC request has dropped.
                H_DownLoadFormula.DeviceActionComplete += H_DownLoadFormula_DeviceActionComplete;
                H_DownLoadFormula.RequestActionComplete += H_DownLoadFormula_RequestActionComplete;
                H_DownLoadFormula.ReceiveActionStart += H_DownLoadFormula_ReceiveActionStart;
                H_DownLoadFormula.ReceiveActionComplete += H_DownLoadFormula_ReceiveActionComplete;

                // All eight recipe writers share one completion handler. It tells the parts apart
                // by the first IO_Address in the returned dictionary.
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

                FpDownLoadAdditionalFormula = new FatekProtocol();
                FpDownLoadAdditionalFormula.WriteSeriesDataComplete += FpDownLoad_WriteSeriesDataComplete;

                FpDownLoadBucketNO = new FatekProtocol();
                FpDownLoadBucketNO.WriteSeriesDataComplete += FpDownLoad_WriteSeriesDataComplete;

                // Created once here and reused. FormulaWrite clears and refills it on each
                // attempt.
                listSetFormula = new List<FormulaSetCompleteModel>();

                DataUpLoadGroup = deviceService.listGroups.Where(n => n.Name == "GetWeighing").FirstOrDefault();
                DataUpLoadBucketGroup = deviceService.listGroups.Where(n => n.Name == "GetBucketWeighing").FirstOrDefault();
                DataUpLoadReceiveGroup = deviceService.listGroups.Where(g => g.Name == "DataUpLoadReceive").FirstOrDefault();
                // Built exactly like the recipe handshake, on the DataUpLoadReceive group, with no
                // name.
                H_DataUpLoad = new PLCRepuestHandshake(DataUpLoadReceiveGroup, "", deviceService.IP, deviceService.Port, deviceService.StationNo);
                H_DataUpLoad.DeviceActionComplete += H_DataUpLoad_DeviceActionComplete;
                H_DataUpLoad.RequestActionComplete += H_DataUpLoad_RequestActionComplete;
                H_DataUpLoad.ReceiveActionStart += H_DataUpLoad_ReceiveActionStart;
                H_DataUpLoad.ReceiveActionComplete += H_DataUpLoad_ReceiveActionComplete;

                FpDataUpLoad = new FatekProtocol();
                // Only BucketWeighingRead sends through this reader. Its replies become
                // DataUpLoadBucketComplete.
                FpDataUpLoad.ReadSeriesDataComplete += FpDataUpLoad_ReadSeriesDataComplete;

                // One reader per device in GetBucketWeighing, so that several buckets can be read
                // at the same time. Reader i serves bucket number i + 1, as used in
                // MeasuringBucketWeighingRead.
                FpDataUpLoadBucket = new FatekProtocol[DataUpLoadBucketGroup.listDevices.Count];
                for (int i = 0; i < FpDataUpLoadBucket.Length; i++)
                {
                    FpDataUpLoadBucket[i] = new FatekProtocol();
                    FpDataUpLoadBucket[i].ReadSeriesDataComplete += FpDataUpLoadBucket_ReadSeriesDataComplete;
                }

                SystemRunGroup = deviceService.listGroups.Where(n => n.Name == "DeviceStartup").FirstOrDefault();
                // The handshake name is LineNo followed by a suffix, so that two lines using this
                // class get distinct handshake names.
                H_SystemRun = new PCRequestHandshake(SystemRunGroup, (deviceService.LineNo + "SystemRun"), deviceService.IP, deviceService.Port, deviceService.StationNo);
                H_SystemRun.DeviceActionComplete += H_SystemRun_DeviceActionComplete;
                
                SystemRestartGroup = deviceService.listGroups.Where(n => n.Name == "DeviceRestart").FirstOrDefault();
                // Same pattern as the startup handshake, with its own group and the LineNo plus
                // SystemRestart name.
                H_SystemRestart = new PCRequestHandshake(SystemRestartGroup, (deviceService.LineNo + "SystemRestart"), deviceService.IP, deviceService.Port, deviceService.StationNo);
                H_SystemRestart.DeviceActionComplete += H_SystemRestart_DeviceActionComplete;

                // The pause and auto/manual writers only log their completion. The
                // NextMeasurementFlag and PCAlarm writers also end the 3 s waits in their write
                // methods.
                FpPause = new FatekProtocol();
                FpPause.WriteSeriesDataComplete += FpPause_WriteSeriesDataComplete;

                FpAutoManual = new FatekProtocol();
                FpAutoManual.WriteSeriesDataComplete += FpAutoManual_WriteSeriesDataComplete;

                FpNextMeasurementFlag = new FatekProtocol();
                FpNextMeasurementFlag.WriteSeriesDataComplete += FpNextMeasurementFlag_WriteSeriesDataComplete;

                FpPCAlarm = new FatekProtocol();
                FpPCAlarm.WriteSeriesDataComplete += FpPCAlarm_WriteSeriesDataComplete;

                // The reset is sent as a mixed write, because its points are listed one by one in
                // the SystemReset group, not as one contiguous block.
                FpSystemReset = new FatekProtocol();
                FpSystemReset.WriteMixedDataComplete += FpSystemReset_WriteMixedDataComplete;

                ManualMeasuringSignalGroup = deviceService.listGroups.Where(n => n.Name == "ManualMeasuringSignal").FirstOrDefault();
                FpManualMeasuringSignal = new FatekProtocol();
                FpManualMeasuringSignal.WriteSeriesDataComplete += FpManualMeasuringSignal_WriteSeriesDataComplete;

                // Each settings group below gets one protocol object with two handlers. The read
                // handler serves GetParameter, and the write handler serves SaveDoubleParameter or
                // SaveBoolenParameter.
                VibrationOpenGroup = deviceService.listGroups.Where(n => n.Name == "VibrationOpen").FirstOrDefault();
                FpVibrationOpen = new FatekProtocol();
                FpVibrationOpen.ReadMixedDataComplete += FpVibrationOpen_ReadMixedDataComplete;
                FpVibrationOpen.WriteMixedDataComplete += FpVibrationOpen_WriteMixedDataComplete;

                VibrationCloseGroup = deviceService.listGroups.Where(n => n.Name == "VibrationClose").FirstOrDefault();
                FpVibrationClose = new FatekProtocol();
                FpVibrationClose.ReadMixedDataComplete += FpVibrationClose_ReadMixedDataComplete;
                FpVibrationClose.WriteMixedDataComplete += FpVibrationClose_WriteMixedDataComplete;

                MeasuringTimeoutGroup = deviceService.listGroups.Where(n => n.Name == "MeasuringTimeout").FirstOrDefault();
                FpMeasuringTimeout = new FatekProtocol();
                FpMeasuringTimeout.ReadMixedDataComplete += FpMeasuringTimeout_ReadMixedDataComplete;
                FpMeasuringTimeout.WriteMixedDataComplete += FpMeasuringTimeout_WriteMixedDataComplete;

                OtherSystemParameterGroup = deviceService.listGroups.Where(n => n.Name == "OtherSystemParameter").FirstOrDefault();
                FpOtherSystemParameter = new FatekProtocol();
                FpOtherSystemParameter.ReadMixedDataComplete += FpOtherSystemParameter_ReadMixedDataComplete;
                FpOtherSystemParameter.WriteMixedDataComplete += FpOtherSystemParameter_WriteMixedDataComplete;

                BlankingWayGroup = deviceService.listGroups.Where(n => n.Name == "BlankingWay").FirstOrDefault();
                FpBlankingWay = new FatekProtocol();
                FpBlankingWay.ReadMixedDataComplete += FpBlankingWay_ReadMixedDataComplete;
                FpBlankingWay.WriteMixedDataComplete += FpBlankingWay_WriteMixedDataComplete;

                MachineTypeGroup = deviceService.listGroups.Where(n => n.Name == "MachineType").FirstOrDefault();
                FpMachineType = new FatekProtocol();
                FpMachineType.ReadMixedDataComplete += FpMachineType_ReadMixedDataComplete;
                FpMachineType.WriteMixedDataComplete += FpMachineType_WriteMixedDataComplete;

                EmptyMachineGroup = deviceService.listGroups.Where(n => n.Name == "EmptyMachine").FirstOrDefault();
                FpEmptyMachine = new FatekProtocol();
                FpEmptyMachine.ReadMixedDataComplete += FpEmptyMachine_ReadMixedDataComplete;
                FpEmptyMachine.WriteMixedDataComplete += FpEmptyMachine_WriteMixedDataComplete;

                // The scan writer only has a write handler, since the scan points are never read
                // back here.
                BarcodeCodeScanningGroup = deviceService.listGroups.Where(n => n.Name == "BarcodeCodeScanning").FirstOrDefault();
                FpBarcodeCodeScanning = new FatekProtocol();
                FpBarcodeCodeScanning.WriteMixedDataComplete += FpBarcodeCodeScanning_WriteMixedDataComplete;

                FpScanResetBucket = new FatekProtocol();
                FpScanResetBucket.WriteSeriesDataComplete += FpScanResetBucket_WriteSeriesDataComplete;

                FpScanResetFlag = new FatekProtocol();
                FpScanResetFlag.WriteSeriesDataComplete += FpScanResetFlag_WriteSeriesDataComplete;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion

        #region PLC自定义功能
        
        /// <summary>
        /// Heartbeat loop that runs until Dispose. Each round clears isState, sends a loopback, and waits
        /// up to 5 s for the reply handler to set isState again. Without a reply it raises
        /// ConnectionComplete(false). After each round the loop sleeps sleepTime.
        /// </summary>
        private void TestPLCState() //获取PLC状态
        {
            try
            {
                // Created with new and started explicitly, so it runs on the default scheduler's
                // thread pool. The loop keeps one pool thread busy for the life of the instance.
                Task TestState = new Task(() =>
                {
                    // isDisposed is checked only at the top of a round. If Dispose lands just
                    // after that check, the loop still sleeps 5 s and waits up to 5 s more, so it
                    // can take about 10 s to stop.
                    while (!isDisposed)
                    {
                        // sleepTime starts at 0, so the first probe goes out at once. From the
                        // second round on, rounds are 5 s apart plus the wait below.
                        System.Threading.Thread.Sleep(sleepTime);
                        // isState must be cleared before sending. Otherwise a reply from the
                        // previous round would count as this round's success.
                        isState = false;
                        // Forces a full garbage collection on every heartbeat round.
                        GC.Collect();
                        // The loopback payload is fixed. The reply handler never compares it, and
                        // any non-empty reply counts.
                        FpConnectionStatus.LoopBack(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kLb, "ABC");
                        sleepTime = 5000;

                        // At most 50 polls of 100 ms, which is 5 s. The loop ends early as soon as
                        // the loopback reply arrives.
                        for (int i = 0; (i * 100) < 5000; i++)
                        {
                            if (isState)
                            {
                                break;
                            }
                            Thread.Sleep(100);
                        }

                        if (isState == false)
                        {
                            // Raised on the heartbeat task's thread, not on the thread that built
                            // the object.
                            ConnectionComplete?.Invoke(false);
                        }
                    }
                });
                TestState.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Any non-empty loopback reply counts as a live link. ConnectionComplete(true) is raised
        /// on every reply, not only on a change of state.
        /// </summary>
        private void FpConnectionStatus_LoopBackComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // An empty reply neither sets isState nor raises anything, so for the current
                // round it counts the same as no reply.
                if (pointValue.Count > 0)
                {
                    isState = true;
                    // A reply that comes after the 5 s wait still raises true, even though the
                    // loop has already raised false for that round. Subscribers can therefore see
                    // false and then true within one round.
                    ConnectionComplete?.Invoke(true);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        
        #endregion

        #region 实时值

        /// <summary>
        /// Caches the four display groups, then polls the RealTime devices until Dispose, about every 1.5
        /// s plus the read time. Results arrive through RealTimeReadValue_DeviceActionComplete.
        /// </summary>
        private void GetRealTimeReadValue() //读取实时值
        {
            try
            {
                // Kept only for outside readers. The poller below reads its own copies of the
                // RealTime devices, not these groups.
                gScaleValue = deviceService.listGroups.Where(g => g.Name == "ScaleValue").ToList().FirstOrDefault();
                gMeasurement = deviceService.listGroups.Where(g => g.Name == "Measurement").ToList().FirstOrDefault();
                gAlarm = deviceService.listGroups.Where(g => g.Name == "Alarm").ToList().FirstOrDefault();
                gHandshake = deviceService.listGroups.Where(g => g.Name == "Handshake").ToList().FirstOrDefault();

                // Started explicitly like the heartbeat task. It runs on the thread pool and is
                // never awaited.
                System.Threading.Tasks.Task RealValue = new System.Threading.Tasks.Task(() =>
                {
                    // Checked once per cycle, so after Dispose the poller stops within one read
                    // plus the 1.5 s sleep.
                    while (!isDisposed)
                    {
                        // The reader is disposed before each read, and the same instance is then
                        // asked to read again. GetMoreDeviceValue is expected to work after
                        // Dispose.
                        RealTimeReadValue.Dispose();
                        RealTimeReadValue.GetMoreDeviceValue();
                        System.Threading.Thread.Sleep(1500);
                    }
                });
                RealValue.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// This lock object is static, so realtime callbacks from all scale instances are handed to
        /// their subscribers one at a time.
        /// </summary>
        private static object LockRealTimeReadValue = new object();
        private void RealTimeReadValue_DeviceActionComplete(List<Device> moreDeviceValue)
        {
            try
            {
                lock (LockRealTimeReadValue)
                {
                    // An exception from one subscriber stops the remaining subscribers for this
                    // callback. The catch below logs it, and the poller keeps running.
                    RealTimeValue?.Invoke(moreDeviceValue);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion

        #region 配方

        /// <summary>
        /// The PLC has raised the recipe-download request. The PC answers by setting its receive
        /// point ON. Success is reported through H_DownLoadFormula_ReceiveActionStart.
        /// </summary>
        private void H_DownLoadFormula_DeviceActionComplete(object ActionEventArgs)//PC配方交握TRUE
        {
            try
            {
                // The field is replaced, not cleared, so a list already handed to WriteReadmeLog
                // is never changed by later log entries from this class.
                arrLog = new ArrayList();
                arrLog.Add("==========================================================");
                arrLog.Add("PLC 配方下载点位同时ON");
                // The log category is LineNo joined to the FormulaDownload enum description from
                // TypeHelper. Every entry in the recipe region uses this same category.
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));

                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 配方交握 TRUE");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));

                if (H_DownLoadFormula != null)
                {
                    // Only answers the request. Nothing in this class calls FormulaWrite
                    // afterwards; that is left to whoever handles FormulaReceiveONComplete.
                    H_DownLoadFormula.ReceiveONAction();
                }                    
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Asks the handshake to wait for the PLC recipe request to drop. Completion raises
        /// FormulaRequestComplete.
        /// </summary>
        public void GetFormulaPLCRepuest()
        {
            try
            {
                // If the handshake was never created, the call does nothing at all, not even write
                // a log entry.
                if (H_DownLoadFormula != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取PLC 配方下载 Requst OFF");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));

                    H_DownLoadFormula.GetRequestOFF();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Only logs and forwards. Writing the receive point OFF waits for an explicit call to
        /// DownLoadFormulaReceiveActionComplete.
        /// </summary>
        private void H_DownLoadFormula_RequestActionComplete(object ActionEventArgs) //PLC配方下载Request OFF完成
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 配方下载 Requst OFF Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));

                arrLog = new ArrayList();
                arrLog.Add("触发PLC 配方下载 Requst OFF 完成事件");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));

                FormulaRequestComplete?.Invoke();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        private void H_DownLoadFormula_ReceiveActionStart(object ActionEventArgs) //PC配方交握TRUE写入成功
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 配方交握 TRUE写入成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));

                arrLog = new ArrayList();
                arrLog.Add("触发配方交握 True 写入完成事件");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));

                // Raised once the PC's ON write is confirmed. This is the point where the recipe
                // may be written.
                FormulaReceiveONComplete?.Invoke();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Final step of the recipe handshake. The PC receive point is written OFF, and success
        /// raises FormulaReceiveOFFComplete.
        /// </summary>
        public void DownLoadFormulaReceiveActionComplete()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 配方交握 FALSE");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));

                if (H_DownLoadFormula != null)
                {
                    // If the handshake is null, only the log entry above is written and
                    // FormulaReceiveOFFComplete never fires.
                    H_DownLoadFormula.ReceiveOFFAction();
                }                    
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        private void H_DownLoadFormula_ReceiveActionComplete(object ActionEventArgs) //PC配方交握FALSE写入成功
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 配方交握 False 写入成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));

                arrLog = new ArrayList();
                arrLog.Add("触发配方交握 False 写入完成事件");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));

                FormulaReceiveOFFComplete?.Invoke();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Writes one recipe to the PLC. Items 0 to 19 go to the per-field blocks (SetValue,
        /// Speed2, Speed3, Inch, Drop, Overproof). Items 20 to 23 go to the AdditionalFormula
        /// block, but only when the list holds more than 20 items. A ManualMeasuringFlag above 0
        /// also writes the bucket number, which marks the download as manual. The method blocks for
        /// up to 3 s waiting for every part to be confirmed.
        /// </summary>
        public void FormulaWrite(List<FormulaDetailModel> listFormulas,int ManualMeasuringFlag=0)
        {
            try
            {
                // Cleared before any write. FpDownLoad_WriteSeriesDataComplete sets it again only
                // when every expected part has been confirmed.
                isFormula = false;
                // Clearing here means a retry starts with every part unconfirmed again, even parts
                // the previous attempt had already confirmed.
                listSetFormula.Clear();

                // First pass: builds the list of parts that are expected to be confirmed. It must
                // mirror the conditions of the write pass below. Otherwise isFormula would never
                // be set, or would be set too early.
                foreach (Device deviceModel in FormulaGroupModel.listDevices)
                {
                    // Titles are compared exactly, by case-sensitive ordinal string comparison, so
                    // "setvalue" would not match SetValue.
                    switch (deviceModel.Title)
                    {
                        case "AdditionalFormula":
                            // Uses the same test as the write pass below: more than 20 items,
                            // which means at least 21.
                            if (listFormulas.Count > 20)
                            {
                                listSetFormula.Add(new FormulaSetCompleteModel { IO_Address = deviceModel.IO_Address, Title = deviceModel.Title, isSetComplete = false });
                            }
                            break;
                        case "BucketNo":
                            // ManualMeasuringFlag also serves as the bucket number. Zero or a
                            // negative value means an automatic download with no BucketNo part.
                            if (ManualMeasuringFlag > 0)
                            {
                                listSetFormula.Add(new FormulaSetCompleteModel { IO_Address = deviceModel.IO_Address, Title = deviceModel.Title, isSetComplete = false });
                            }
                            break;
                        // Every other Title, including the six field blocks, is added as a part
                        // that must be confirmed.
                        default:
                            {
                                listSetFormula.Add(new FormulaSetCompleteModel { IO_Address = deviceModel.IO_Address, Title = deviceModel.Title, isSetComplete = false });
                            }
                            break;
                    }                    
                }

                // The second pass sends one WriteSeriesData per device, in the group's order. With
                // an empty recipe list, each of the six field blocks is sent with an empty value
                // array.
                foreach (Device deviceModel in FormulaGroupModel.listDevices)
                {
                    switch (deviceModel.Title)
                    {
                        case "AdditionalFormula":
                            {
                                // A 21-item recipe takes this branch with only item 20 present.
                                // Its values land in slots 0, 4, 8, 12, 16 and 20, and the other
                                // 18 slots are sent as "0".
                                if (listFormulas.Count > 20)
                                {
                                    // 24 slots = 6 fields × 4 extra items. Slot layout: 0–3
                                    // SetValue, 4–7 Speed2, 8–11 Speed3, 12–15 Inch, 16–19 Drop,
                                    // 20–23 UpperLimit. With fewer than 24 items, the slots of the
                                    // missing items are sent as 0.
                                    string[] setAdditionalValue = Enumerable.Repeat("0", 24).ToArray();
                                    // Each value is scaled by 10^DecimalDigit and floored. For
                                    // example, 12.345 with DecimalDigit 2 gives 1234.5, then 1234.
                                    // The scaling is done in decimal, so 12.34 × 100 floors to
                                    // exactly 1234.
                                    listFormulas.Where((item, index) => index >= 20 && index < 24).Select(itemFormula => (Math.Floor(itemFormula.SetValue * ((decimal)Math.Pow(10, deviceModel.DecimalDigit)))).ToString()).ToArray().CopyTo(setAdditionalValue, 0);
                                    // Each CopyTo fills only as many slots as there are items 20
                                    // to 23. The rest of that field's four slots keep the "0" from
                                    // Enumerable.Repeat.
                                    listFormulas.Where((item, index) => index >= 20 && index < 24).Select(itemFormula => (Math.Floor(itemFormula.Speed2 * ((decimal)Math.Pow(10, deviceModel.DecimalDigit)))).ToString()).ToArray().CopyTo(setAdditionalValue, 4);
                                    listFormulas.Where((item, index) => index >= 20 && index < 24).Select(itemFormula => (Math.Floor(itemFormula.Speed3 * ((decimal)Math.Pow(10, deviceModel.DecimalDigit)))).ToString()).ToArray().CopyTo(setAdditionalValue, 8);
                                    listFormulas.Where((item, index) => index >= 20 && index < 24).Select(itemFormula => (Math.Floor(itemFormula.Inch * ((decimal)Math.Pow(10, deviceModel.DecimalDigit)))).ToString()).ToArray().CopyTo(setAdditionalValue, 12);
                                    listFormulas.Where((item, index) => index >= 20 && index < 24).Select(itemFormula => (Math.Floor(itemFormula.Drop * ((decimal)Math.Pow(10, deviceModel.DecimalDigit)))).ToString()).ToArray().CopyTo(setAdditionalValue, 16);
                                    // Items at index 24 and above fall outside every Where filter
                                    // in this method, so they are never sent anywhere.
                                    listFormulas.Where((item, index) => index >= 20 && index < 24).Select(itemFormula => (Math.Floor(itemFormula.UpperLimit * ((decimal)Math.Pow(10, deviceModel.DecimalDigit)))).ToString()).ToArray().CopyTo(setAdditionalValue, 20);
                                    // Each value is converted with width 4 * 2 = 8, i.e. two words
                                    // per value. int.Parse limits a scaled value to the int range.
                                    FpDownLoadAdditionalFormula.WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWr, deviceModel.IO_Address, setAdditionalValue.Select(v => (Function.GetIns().Convert10To16(int.Parse(v), 4 * 2))).ToArray());

                                    arrLog = new ArrayList();
                                    arrLog.Add("附加值," + deviceModel.IO_Address + " 长度" + deviceModel.Length + "  ,值长度:   " + setAdditionalValue.Length + "   Send");
                                    arrLog.Add("21-24,设定值" + String.Join(",", setAdditionalValue.Where((item, index) => index >= 0 * 4 && index < 1 * 4)));
                                    arrLog.Add("21-24,二段速" + String.Join(",", setAdditionalValue.Where((item, index) => index >= 1 * 4 && index < 2 * 4)));
                                    arrLog.Add("21-24,三段速" + String.Join(",", setAdditionalValue.Where((item, index) => index >= 2 * 4 && index < 3 * 4)));
                                    arrLog.Add("21-24  ,寸动" + String.Join(",", setAdditionalValue.Where((item, index) => index >= 3 * 4 && index < 4 * 4)));
                                    arrLog.Add("21-24  ,落差" + String.Join(",", setAdditionalValue.Where((item, index) => index >= 4 * 4 && index < 5 * 4)));
                                    arrLog.Add("21-24  ,超差" + String.Join(",", setAdditionalValue.Where((item, index) => index >= 5 * 4 && index < 24)));
                                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));
                                }
                            }
                            break;
                        case "BucketNo":
                            {
                                if (ManualMeasuringFlag > 0)
                                {
                                    // The bucket number is written with width 4, a single word,
                                    // unlike the recipe fields.
                                    FpDownLoadBucketNO.WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWr, deviceModel.IO_Address, new string[] { Function.GetIns().Convert10To16(ManualMeasuringFlag, 4) });

                                    arrLog = new ArrayList();
                                    arrLog.Add("手动计量桶号：" + ManualMeasuringFlag + "   Send");
                                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));
                                }
                            }
                            break;
                        case "SetValue":
                            {
                                // Only the first 20 items go to this block. Items after that go to
                                // AdditionalFormula.
                                string[] setValue = listFormulas.Where((item, index) => index < 20).Select(itemFormula => (Math.Floor(itemFormula.SetValue * ((decimal)Math.Pow(10, deviceModel.DecimalDigit)))).ToString()).ToArray();
                                // If any scaled value is outside the int range, int.Parse throws
                                // here. The catch at the end logs it, the remaining parts and the
                                // 3 s wait are skipped, and no retry is scheduled, so isFormula
                                // stays false.
                                FpDownLoadSetValue.WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWr, deviceModel.IO_Address, setValue.Select(v => (Function.GetIns().Convert10To16(int.Parse(v), 4 * 2))).ToArray());

                                arrLog = new ArrayList();
                                arrLog.Add("设定值" + deviceModel.IO_Address + " 长度" + deviceModel.Length + " ,值长度:  " + setValue.Length + "  值:" + String.Join(",", setValue) + "   Send");
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));
                            }
                            break;
                        case "Speed2":
                            {
                                // The block length comes from the item count, not from
                                // deviceModel.Length. A 12-item recipe therefore sends 12 values
                                // to this block.
                                string[] Speed2 = listFormulas.Where((item, index) => index < 20).Select(itemFormula => (Math.Floor(itemFormula.Speed2 * ((decimal)Math.Pow(10, deviceModel.DecimalDigit)))).ToString()).ToArray();
                                FpDownLoadSpeed2.WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWr, deviceModel.IO_Address, Speed2.Select(v => (Function.GetIns().Convert10To16(int.Parse(v), 4 * 2))).ToArray()); //速度二段

                                arrLog = new ArrayList();
                                arrLog.Add("Speed2" + deviceModel.IO_Address + " 长度" + deviceModel.Length + "  ,值长度:   " + Speed2.Length + "  值:" + String.Join(",", Speed2) + "   Send");
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));
                            }
                            break;
                        case "Speed3":
                            {
                                string[] Speed3 = listFormulas.Where((item, index) => index < 20).Select(itemFormula => (Math.Floor(itemFormula.Speed3 * ((decimal)Math.Pow(10, deviceModel.DecimalDigit)))).ToString()).ToArray();
                                FpDownLoadSpeed3.WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWr, deviceModel.IO_Address, Speed3.Select(v => (Function.GetIns().Convert10To16(int.Parse(v), 4 * 2))).ToArray());

                                arrLog = new ArrayList();
                                // From here on the logged length is the value count. The SetValue
                                // and Speed2 entries log deviceModel.Length instead.
                                arrLog.Add("Speed3" + deviceModel.IO_Address + " 长度" + (Speed3.Count()) + "   ,值长度: " + Speed3.Length + "  值:" + String.Join(",", Speed3) + "   Send");
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));

                            }
                            break;
                        case "Inch":
                            {
                                // Decimal and decimal are the same type, so this line scales
                                // exactly like the other fields.
                                string[] Inch = listFormulas.Where((item, index) => index < 20).Select(itemFormula => (Math.Floor(itemFormula.Inch * (Decimal)Math.Pow(10, deviceModel.DecimalDigit))).ToString()).ToArray();
                                FpDownLoadInch.WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWr, deviceModel.IO_Address, Inch.Select(v => (Function.GetIns().Convert10To16(int.Parse(v), 4 * 2))).ToArray());

                                arrLog = new ArrayList();
                                arrLog.Add("寸动" + deviceModel.IO_Address + " 长度" + (Inch.Count()) + "   ,值长度: " + Inch.Length + "  值:" + String.Join(",", Inch) + "   Send");
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));
                            }
                            break;
                        case "Drop":
                            {
                                string[] Drop = listFormulas.Where((item, index) => index < 20).Select(itemFormula => (Math.Floor(itemFormula.Drop * ((decimal)Math.Pow(10, deviceModel.DecimalDigit)))).ToString()).ToArray();
                                FpDownLoadDrop.WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWr,  deviceModel.IO_Address, Drop.Select(v => (Function.GetIns().Convert10To16(int.Parse(v), 4 * 2))).ToArray());

                                arrLog = new ArrayList();
                                arrLog.Add("落差" + deviceModel.IO_Address + " 长度" + (Drop.Count()) + "   ,值长度: " + Drop.Length + "  值:" + String.Join(",", Drop) + "   Send");
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));
                            }
                            break;
                        case "Overproof":
                            {
                                // The Overproof block takes its values from UpperLimit.
                                string[] Overproof = listFormulas.Where((item, index) => index < 20).Select(itemFormula => (Math.Floor(itemFormula.UpperLimit * ((decimal)Math.Pow(10, deviceModel.DecimalDigit)))).ToString()).ToArray();
                                FpDownLoadOverproof.WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWr, deviceModel.IO_Address, Overproof.Select(v => (Function.GetIns().Convert10To16(int.Parse(v), 4 * 2))).ToArray());

                                arrLog = new ArrayList();
                                arrLog.Add("超差" + deviceModel.IO_Address + " 长度" + (Overproof.Count()) + "   ,值长度: " + Overproof.Length + "  值:" + String.Join(",", Overproof) + "   Send");
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));
                            }
                            break;
                    }
                }

                // Polls isFormula every 100 ms, at most 30 times, which is 3 s. The calling thread
                // is blocked for that time by Wait.
                System.Threading.Tasks.Task wait = new System.Threading.Tasks.Task(() =>
                {
                    for (int i = 0; (i * 100) < 3000; i++)
                    {
                        if (isFormula)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                });

                wait.Start();
                wait.Wait();

                // When not every part is confirmed within 3 s, the download is started again in
                // the background. The retry calls FormulaWrite with the same list and
                // ManualMeasuringFlag.
                if (isFormula == false)
                {
                    // Reached only when the wait ran out. The worker calls FormulaWrite again on
                    // its own thread, which blocks that thread through another 3 s wait of its
                    // own.
                    BackgroundWorker bw = new BackgroundWorker();
                    bw.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                    {
                        // The retry captures the same list object. Changes a caller makes to
                        // listFormulas after this call are therefore sent by the retry.
                        FormulaWrite(listFormulas, ManualMeasuringFlag);
                    });
                    bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler((object send, RunWorkerCompletedEventArgs args) =>
                    {
                        // The worker is disposed once the retried FormulaWrite returns. By then
                        // that retry has already started its own worker if it also timed out.
                        bw.Dispose();
                    });
                    bw.RunWorkerAsync();
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                // An exception from any step, including the wait, lands here. It is logged, and no
                // retry follows.
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Each part's confirmation marks the part whose IO_Address equals the first key of the
        /// reply. A reply for an address that is not in listSetFormula is only logged.
        /// </summary>
        private void FpDownLoad_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue) //PLC下载参数数据写入完成后触发
        {
            try
            {
                arrLog = new ArrayList();
                foreach (string key in pointValue.Keys)
                {
                    arrLog.Add(key + " " + pointValue[key]);
                }
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));

                // First() throws on an empty reply. The exception is logged and no part is marked.
                FormulaSetCompleteModel modelFormula = listSetFormula.Where(ia => ia.IO_Address == pointValue.Keys.First()).FirstOrDefault();
                if (modelFormula != null)
                {
                    modelFormula.isSetComplete = true;
                }

                // Completes only when no expected part is left unconfirmed. isFormula then stops
                // the 3 s wait in FormulaWrite.
                if (listSetFormula.Where(iw => iw.isSetComplete == false).Count() == 0)
                {
                    isFormula = true;

                    arrLog = new ArrayList();
                    arrLog.Add("配方下载完成");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));

                    //配方下载完成后，定一个手动配方完成和自动配方完成
                    if (listSetFormula.Where(ia => ia.Title == "BucketNo").Count() > 0)
                    {
                        // A BucketNo part in the list means a manual download, so
                        // FormulaManualWriteComplete fires. Otherwise FormulaAutoWriteComplete
                        // fires.
                        arrLog = new ArrayList();
                        arrLog.Add("触发手动配方写入完成事件");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));
                        // The all-confirmed test runs on every reply. A duplicate reply after
                        // completion therefore raises the manual or automatic event again.
                        FormulaManualWriteComplete?.Invoke();
                    }
                    else
                    {
                        arrLog = new ArrayList();
                        arrLog.Add("触发自动配方写入完成事件");
                        Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FormulaDownload)));
                        FormulaAutoWriteComplete?.Invoke();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        #endregion

        #region 数据上传

        /// <summary>
        /// The PLC has raised the data-upload request. The PC answers by setting its receive point
        /// ON, mirroring the recipe handshake.
        /// </summary>
        private void H_DataUpLoad_DeviceActionComplete(object ActionEventArgs) //PC数据上传交握TRUE
        {
            try
            {
                // Same two-step log as the recipe handshake, under the DataUpload category.
                arrLog = new ArrayList();
                arrLog.Add("====================================================");
                arrLog.Add("PLC 数据上传点位同时ON");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.DataUpload)));

                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 数据上传 TRUE");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.DataUpload)));

                // Answers the PLC's upload request. Success returns through
                // H_DataUpLoad_ReceiveActionStart as DataUpLoadReceiveONComplete.
                if (H_DataUpLoad != null)
                {
                    H_DataUpLoad.ReceiveONAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Asks the data-upload handshake to wait for the PLC request to drop. Completion raises
        /// DataUpLoadRequestComplete.
        /// </summary>
        public void GetDataUploadPLCRepuest()
        {
            try
            {
                if (H_DownLoadFormula != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("获取PLC 数据上传 Requst OFF");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.DataUpload)));

                    H_DataUpLoad.GetRequestOFF();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Only logs and forwards. The receive point goes OFF only when
        /// DataUpLoadReceiveActionComplete is called.
        /// </summary>
        private void H_DataUpLoad_RequestActionComplete(object ActionEventArgs) //数据上传Request OFF完成
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取PLC 数据上传 Requst OFF Complete");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.DataUpload)));

                arrLog = new ArrayList();
                arrLog.Add("触发PLC 数据上传 Requst OFF 完成事件");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.DataUpload)));

                DataUpLoadRequestComplete?.Invoke();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        private void H_DataUpLoad_ReceiveActionStart(object ActionEventArgs) //PC数据上传交握TRUE写入成功
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 数据上传 TRUE写入成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.DataUpload)));

                arrLog = new ArrayList();
                arrLog.Add("触发数据上传 True 写入完成事件");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.DataUpload)));

                // Nothing in this class starts BucketWeighingRead. That is left to whoever handles
                // DataUpLoadReceiveONComplete.
                DataUpLoadReceiveONComplete?.Invoke();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Final step of the upload handshake. The PC receive point is written OFF.
        /// </summary>
        public void DataUpLoadReceiveActionComplete()
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("开始写入PC 数据上传 FALSE");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.DataUpload)));

                if (H_DataUpLoad != null)
                {
                    // If the handshake is null, only the log entry is written and
                    // DataUpLoadReceiveOFFComplete never fires.
                    H_DataUpLoad.ReceiveOFFAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        private void H_DataUpLoad_ReceiveActionComplete(object ActionEventArgs) //PC数据上传交握FALSE写入成功
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("PC 数据上传 False 写入成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.DataUpload)));

                arrLog = new ArrayList();
                arrLog.Add("触发数据上传 False 写入完成事件");
                arrLog.Add("====================================================");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.DataUpload)));

                DataUpLoadReceiveOFFComplete?.Invoke();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Reads all bucket weights in one series read, starting at the first GetWeighing device
        /// and covering its Length. The method blocks for up to 3 s, then retries in the background
        /// until a reply arrives.
        /// </summary>
        public void BucketWeighingRead() //全部读取称重机称量纪录
        {
            try
            {
                // Cleared before the read. It is set by either read-complete handler.
                isWeighingData = false;
                // FirstOrDefault returns null when GetWeighing has no devices, and the member
                // access then throws. The catch logs it, and neither the wait nor a retry follows.
                FpDataUpLoad.ReadSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kRd, DataUpLoadGroup.listDevices.FirstOrDefault().IO_Address, DataUpLoadGroup.listDevices.FirstOrDefault().Length);

                Task w = new Task(() =>
                {
                    for (int i = 0; (i * 100) < 3000; i++)
                    {
                        if (isWeighingData)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                });

                w.Start();
                w.Wait();

                if (isWeighingData == false)
                {
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                    {
                        // The retry sends the same start address and length again. A late reply to
                        // an earlier attempt still reaches the handler and raises
                        // DataUpLoadBucketComplete, so subscribers can receive the weights more
                        // than once.
                        BucketWeighingRead();
                    });
                    worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((object send, RunWorkerCompletedEventArgs args) =>
                    {
                        worker.Dispose();
                    });
                    worker.RunWorkerAsync();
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
        /// Maps the reply to buckets by matching each address against the GetBucketWeighing
        /// devices. Each bucket is keyed by its ClientHandle. Addresses that match no bucket device
        /// are dropped.
        /// </summary>
        private void FpDataUpLoad_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue) //称重机称量纪录获取成功
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("获取称量纪录成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.DataUpload)));

                // Set before any parsing, so the wait in BucketWeighingRead ends even if a
                // conversion below throws.
                isWeighingData = true;
                Dictionary<int, double> dicBucket = new Dictionary<int, double>();
                foreach (string key in pointValue.Keys)
                {
                    foreach (Device modelDevice in DataUpLoadBucketGroup.listDevices)
                    {
                        // Addresses are compared as plain strings, so a reply key must be written
                        // exactly like the configured IO_Address to be matched.
                        if (key == modelDevice.IO_Address)
                        {
                            // If two devices share a ClientHandle, the first address seen keeps
                            // the value.
                            if (!dicBucket.ContainsKey(modelDevice.ClientHandle))
                            {
                                // The raw value is scaled down by 10^DecimalDigit. For example, a
                                // raw 1234 with DecimalDigit 2 gives 12.34.
                                dicBucket.Add(modelDevice.ClientHandle, double.Parse(Function.GetIns().Convert16To10(pointValue[key]).ToString()) / Math.Pow(10, modelDevice.DecimalDigit));
                            }
                            // Stops at the first device with this address, so a second device at
                            // the same address is never looked at.
                            break;
                        }
                    }
                }

                arrLog = new ArrayList();
                arrLog.Add("触发获取称量纪录成功事件");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, (deviceService.LineNo + TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.DataUpload)));

                // Raised even when no reply address matched a bucket, in which case the dictionary
                // is empty.
                DataUpLoadBucketComplete?.Invoke(dicBucket);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Reads one word for a single bucket on its own background task, and returns at once. The
        /// result arrives through DataUpLoadMeasureBucketComplete. Bucket numbers are 1-based:
        /// BucketNo selects reader BucketNo − 1.
        /// </summary>
        public void MeasuringBucketWeighingRead(int BucketNo)
        {
            try
            {
                Task w = new Task(() =>
                {
                    try
                    {
                        // The bucket must exist as a GetBucketWeighing device with that
                        // ClientHandle. Otherwise nothing is read and no event fires.
                        Device deviceModel = DataUpLoadBucketGroup.listDevices.Where(d => d.ClientHandle == BucketNo).FirstOrDefault();
                        if (deviceModel != null)
                        {
                            // Keeps the array index in range. With 4 readers, BucketNo 4 uses
                            // reader 3 and BucketNo 5 is skipped. BucketNo 0 passes this test, and
                            // if a device has ClientHandle 0, index -1 throws and is only logged.
                            if (FpDataUpLoadBucket.Count() >= BucketNo)
                            {
                                arrLog = new ArrayList();
                                arrLog.Add(string.Format("开始获取桶号{0}的计量重量", BucketNo));
                                // Logged under FlagOfMeasurement without LineNo, unlike the
                                // entries of the full upload.
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FlagOfMeasurement));

                                FpDataUpLoadBucket[BucketNo - 1].ReadSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kRd, deviceModel.IO_Address, 1);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The task is never awaited, so this catch is the only place its errors
                        // are seen.
                        Log.GetIns().WriteErrorLog(ex);
                    }
                });
                w.Start();
            }
            catch (Exception ex)
            {
                // Only a failure to create or start the task reaches this catch.
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Every single-bucket reader reports here. A reply also sets isWeighingData, which is the
        /// same flag BucketWeighingRead waits on.
        /// </summary>
        private void FpDataUpLoadBucket_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Any single-bucket reply counts. The sender argument is not used, and buckets are
                // found only by address.
                isWeighingData = true;
                Dictionary<int, double> dicBucket = new Dictionary<int, double>();
                foreach (string key in pointValue.Keys)
                {
                    foreach (Device modelDevice in DataUpLoadBucketGroup.listDevices)
                    {
                        if (key == modelDevice.IO_Address)
                        {
                            if (!dicBucket.ContainsKey(modelDevice.ClientHandle))
                            {
                                // Same scaling as the full read. For example, a raw 500 with
                                // DecimalDigit 1 gives 50.0.
                                double BucketWeight = double.Parse(Function.GetIns().Convert16To10(pointValue[key]).ToString()) / Math.Pow(10, modelDevice.DecimalDigit);

                                arrLog = new ArrayList();
                                arrLog.Add(string.Format("获取{0}桶的称量纪录成功,重量{1}", modelDevice.ClientHandle, BucketWeight));
                                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FlagOfMeasurement));

                                dicBucket.Add(modelDevice.ClientHandle, BucketWeight);
                            }
                            break;
                        }
                    }
                }

                arrLog = new ArrayList();
                arrLog.Add("触发获取桶的称量纪录成功事件");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.FlagOfMeasurement));

                // Raised even when no address matched, in which case the dictionary is empty.
                DataUpLoadMeasureBucketComplete?.Invoke(dicBucket);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        #endregion

        #region 系统

        /// <summary>
        /// Starts the PC-request handshake for the startup signal. Completion raises
        /// SystemRunComplete.
        /// </summary>
        public void SystemRun() //设备启动
        {
            try
            {
                // If the handshake is missing, nothing is logged and SystemRunComplete never
                // fires.
                if (H_SystemRun != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("设备启动讯号开始交握");
                    // IO-type entries are logged under LineNo alone, with no enum description
                    // added.
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.IO, (deviceService.LineNo));

                    H_SystemRun.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        private void H_SystemRun_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("设备启动讯号交握完成，触发交握完成事件");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.IO, (deviceService.LineNo));

                SystemRunComplete?.Invoke();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Starts the PC-request handshake for the restart signal. Completion raises
        /// SystemRestartComplete.
        /// </summary>
        public void SystemRestart() //设备重启
        {
            try
            {
                if (H_SystemRestart != null)
                {
                    arrLog = new ArrayList();
                    arrLog.Add("设备重启讯号开始交握");
                    Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.IO, (deviceService.LineNo));

                    H_SystemRestart.DeviceAction();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        private void H_SystemRestart_DeviceActionComplete(object ActionEventArgs)
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("设备重启讯号交握完成，触发交握完成事件");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.IO, (deviceService.LineNo));

                SystemRestartComplete?.Invoke();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        
        /// <summary>
        /// Writes 1 or 0 to the PCPaused point of the Interaction group. If that point is missing,
        /// nothing is written. There is no wait and no retry.
        /// </summary>
        public void Pause(bool isPause) //暂停
        {
            try
            {
                // The Interaction group is searched on every call. If the group itself is null,
                // this line throws and the catch logs it.
                PauseDevice = InteractionGroup.listDevices.Where(d => d.Title == "PCPaused").FirstOrDefault();
                if (PauseDevice != null)
                {
                    // Sends plain "1" or "0" strings with CommandCode.kWd, not values passed
                    // through Convert10To16.
                    FpPause.WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWd, PauseDevice.IO_Address, new string[] { (isPause ? "1" : "0") });
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Only logs. No event tells the caller that the pause value was written.
        /// </summary>
        private void FpPause_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue) //暂停信号写入完成
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("暂停信号写入完成");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.IO, (deviceService.LineNo));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Writes two consecutive points starting at the Auto point. They always hold opposite
        /// values: auto gives 1,0 and manual gives 0,1.
        /// </summary>
        public void AutoManual(bool isAuto) //手/自动切换
        {
            try
            {
                AutoManualDevice = InteractionGroup.listDevices.Where(d => d.Title == "Auto").FirstOrDefault();
                if (AutoManualDevice != null)
                {
                    // Same kWd style as Pause. The two values go to the Auto address and to the
                    // next point.
                    FpAutoManual.WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWd, AutoManualDevice.IO_Address, new string[] { (isAuto ? "1" : "0"), (isAuto ? "0" : "1") });
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// As with Pause, the confirmation is only logged.
        /// </summary>
        private void FpAutoManual_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue) //手/自动切换
        {
            try
            {
                arrLog = new ArrayList();
                arrLog.Add("手自动信号写入完成");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.IO, (deviceService.LineNo));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Writes the next-measurement enum value as one word to NextMeasurementFlag. The method
        /// blocks for up to 3 s waiting for the confirmation, then retries in the background until
        /// the write is confirmed.
        /// </summary>
        public void NextMeasuringFlagWrite(SystemEnum.NextMeasuringEnum MeasuringFlag)
        {
            try
            {
                // Cleared before the write goes out. Any confirmation that arrives after this line
                // ends the wait below, including a late one from an earlier call.
                isNextMeasuringFlag = false;
                // There is no null check. If no NextMeasurementFlag point exists, the next line
                // throws, the catch logs it, and no wait or retry happens.
                NextMeasurementFlagDevice = InteractionGroup.listDevices.Where(d => d.Title == "NextMeasurementFlag").FirstOrDefault();
                // The enum's integer value is what the PLC receives, so reordering the enum
                // members changes the signal.
                FpNextMeasurementFlag.WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWr, NextMeasurementFlagDevice.IO_Address, new string[] { Function.GetIns().Convert10To16((int)MeasuringFlag, 4) });

                Task w = new Task(() =>
                {
                    for (int i = 0; (i * 100) < 3000; i++)
                    {
                        if (isNextMeasuringFlag)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                });

                w.Start();
                w.Wait();

                if (isNextMeasuringFlag == false)
                {
                    try
                    {
                        BackgroundWorker bw = new BackgroundWorker();
                        bw.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                        {
                            // The retry resends the same enum value.
                            NextMeasuringFlagWrite(MeasuringFlag);
                        });
                        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler((object send, RunWorkerCompletedEventArgs args) =>
                        {
                            bw.Dispose();
                        });
                        bw.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        // Catches only a failure to start the worker. The retried call has its own
                        // catch.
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
        private void FpNextMeasurementFlag_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue) //下一次计量旗标
        {
            try
            {
                // Set before the event is raised, so the waiting loop can end even if a subscriber
                // throws.
                isNextMeasuringFlag = true;

                arrLog = new ArrayList();
                arrLog.Add("下一次计量旗标写入成功,触发下一次计量旗标写入成功事件");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Trace, TypeHelper.GetIns().GetDescription(SystemEnum.LogTypeEnum.NextMeasurementFlag));

                // Raised for every confirmation. If the first write's reply arrives after a retry
                // was scheduled, subscribers see this event twice for one call.
                NextMeasurementFlagComplete?.Invoke();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Writes the same 1 or 0 to two consecutive points starting at PCAlarm. The method blocks
        /// for up to 3 s, then retries in the background until the write is confirmed.
        /// </summary>
        public void AlarmWrite(bool isAlarm)
        {
            try
            {
                // Cleared before sending, like the other writes that wait for confirmation.
                isPCAlarm = false;
                PCAlarmDevice = InteractionGroup.listDevices.Where(d => d.Title == "PCAlarm").FirstOrDefault();
                FpPCAlarm.WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWd, PCAlarmDevice.IO_Address, new string[] { (isAlarm ? "1" : "0"), (isAlarm ? "1" : "0") });

                Task w = new Task(() =>
                {
                    for (int i = 0; (i * 100) < 3000; i++)
                    {
                        if (isPCAlarm)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                });

                w.Start();
                w.Wait();

                if (isPCAlarm == false)
                {
                    try
                    {
                        BackgroundWorker bw = new BackgroundWorker();
                        bw.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                        {
                            // The retry resends the same isAlarm value to both points.
                            AlarmWrite(isAlarm);
                        });
                        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler((object send, RunWorkerCompletedEventArgs args) =>
                        {
                            bw.Dispose();
                        });
                        bw.RunWorkerAsync();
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
        private void FpPCAlarm_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue) //PC告警
        {
            try
            {
                // No event follows. Outside the log, the only effect is ending AlarmWrite's wait.
                isPCAlarm = true;

                arrLog = new ArrayList();
                arrLog.Add("PCAlarm写入成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.IO, (deviceService.LineNo));               
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Writes 0 to every point listed in the SystemReset group in one mixed write. It blocks
        /// for up to 3 s, then retries in the background until the write is confirmed. The group is
        /// looked up again on every call.
        /// </summary>
        public void SystemResetWrite()
        {
            try
            {
                isSystemReset = false;

                // A null group makes the next line throw. The catch logs it, and no wait or retry
                // runs.
                SystemResetGroup = deviceService.listGroups.Where(n => n.Name == "SystemReset").FirstOrDefault();
                // One row per device: column 0 holds the address and column 1 the value.
                string[,] Rests = new string[SystemResetGroup.listDevices.Count, 2];
                for (int i = 0; i < SystemResetGroup.listDevices.Count; i++)
                {
                    if (Rests.GetLength(0) > i)
                    {
                        Rests[i, 0] = (SystemResetGroup.listDevices[i].IO_Address);
                        // The value is the literal "0", not passed through Convert10To16.
                        Rests[i, 1] = "0";
                    }
                }
                // One mixed write covers every row. An empty SystemReset group sends a table with
                // zero rows.
                FpSystemReset.WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWw, Rests);

                Task w = new Task(() =>
                {
                    for (int i = 0; (i * 100) < 3000; i++)
                    {
                        if (isSystemReset)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                });

                w.Start();
                w.Wait();

                if (isSystemReset == false)
                {
                    try
                    {
                        BackgroundWorker bw = new BackgroundWorker();
                        bw.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                        {
                            // The retry looks the group up again, so a change to the SystemReset
                            // group between attempts is picked up.
                            SystemResetWrite();
                        });
                        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler((object send, RunWorkerCompletedEventArgs args) =>
                        {
                            bw.Dispose();
                        });
                        bw.RunWorkerAsync();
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
        private void FpSystemReset_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue) //复归讯号
        {
            try
            {
                // Set before SystemResetComplete is raised. That event then fires for every
                // attempt that gets confirmed.
                isSystemReset = true;

                arrLog = new ArrayList();
                arrLog.Add("交握复归信号写入成功");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.IO, (deviceService.LineNo));

                SystemResetComplete?.Invoke();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Selects the signal point whose ClientHandle equals the enum value, and writes 1 or 0 to
        /// it. The value and the signal are kept in fields so that the completion handler can
        /// report them. A second call made before completion overwrites them.
        /// </summary>
        public void ManualMeasuringSignalWrite(bool value, SystemEnum.ManualMeasuringSignal ManualMeasuringSignal)
        {
            try
            {
                ManualMeasuringSignalWriteValue = value;
                ManualMeasuringSignalValue = ManualMeasuringSignal;
                isManualMeasuringSignal = false;
                // The enum value must match a ClientHandle in the ManualMeasuringSignal group.
                ManualMeasuringSignalDevice = ManualMeasuringSignalGroup.listDevices.Where(d => d.ClientHandle == (int)ManualMeasuringSignal).FirstOrDefault();
                // There is no null check. An enum value with no matching ClientHandle throws here
                // and is logged, after the fields above were already changed and while
                // isManualMeasuringSignal is still false.
                FpManualMeasuringSignal.WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWd, ManualMeasuringSignalDevice.IO_Address, new string[] { value ? "1": "0" });

                Task w = new Task(() =>
                {
                    for (int i = 0; (i * 100) < 3000; i++)
                    {
                        if (isManualMeasuringSignal)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }
                });

                w.Start();
                w.Wait();

                if (isManualMeasuringSignal == false)
                {
                    try
                    {
                        BackgroundWorker bw = new BackgroundWorker();
                        bw.DoWork += new DoWorkEventHandler((object send, DoWorkEventArgs args) =>
                        {
                            // The retry resends the same value and signal, and sets the two fields
                            // again.
                            ManualMeasuringSignalWrite(value, ManualMeasuringSignal);
                        });
                        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler((object send, RunWorkerCompletedEventArgs args) =>
                        {
                            bw.Dispose();
                        });
                        bw.RunWorkerAsync();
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
        private void FpManualMeasuringSignal_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isManualMeasuringSignal = true;
                ManualMeasuringSignalWriteComplete?.Invoke(ManualMeasuringSignalWriteValue, ManualMeasuringSignalValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Writes on/off settings for one group. Each dictionary key is a device ClientHandle. Keys
        /// that match no device are skipped. An empty result sends nothing, and then
        /// SaveParameterComplete does not fire.
        /// </summary>
        public void SaveBoolenParameter(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue)
        {
            try
            {
                Dictionary<string, string> pointValue = new Dictionary<string, string>();
                // Setting types not handled here, such as the numeric ones, fall through the
                // switch and write nothing.
                switch (systemSettingType)
                {
                    case SystemEnum.SystemSettingTypeEnum.MachineType:
                        // A null dictionary throws on Keys. The exception is only logged.
                        foreach (int key in dicValue.Keys)
                        {
                            // The MachineType group has no null check in this method, unlike
                            // GetParameter. A missing group throws here and is logged.
                            foreach (Device deviceModel in MachineTypeGroup.listDevices)
                            {
                                // A key that matches no ClientHandle in the group is skipped, and
                                // nothing is logged for it.
                                if (key == deviceModel.ClientHandle)
                                {
                                    // Adding to pointValue throws if two keys map to the same
                                    // IO_Address. The exception is logged and nothing is written.
                                    pointValue.Add(deviceModel.IO_Address, (dicValue[key] ? "1" : "0"));
                                    break;
                                }
                            }
                        }
                        
                        // Copies the pairs into the address/value table that WriteMixedData
                        // expects. The rows follow the dictionary's enumeration order.
                        string[,] settingMachineTypeParameterValue = new string[pointValue.Count, 2];
                        // ElementAt walks the dictionary from the start on each call, so building
                        // n rows takes on the order of n² steps.
                        for (int i = 0; i < pointValue.Count; i++)
                        {
                            settingMachineTypeParameterValue[i, 0] = pointValue.ElementAt(i).Key;
                            settingMachineTypeParameterValue[i, 1] = pointValue.ElementAt(i).Value;
                        }
                        // Length counts every cell (rows × 2), so only a table with zero rows is
                        // skipped.
                        if (settingMachineTypeParameterValue.Length > 0)
                        {
                            // The confirmation arrives in FpMachineType_WriteMixedDataComplete,
                            // which raises SaveParameterComplete with MachineType.
                            FpMachineType.WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWw, settingMachineTypeParameterValue);
                        }
                        break;
                    // BucketType writes go to the BlankingWay group and its writer.
                    case SystemEnum.SystemSettingTypeEnum.BucketType:
                        foreach (int key in dicValue.Keys)
                        {
                            foreach (Device deviceModel in BlankingWayGroup.listDevices)
                            {
                                if (key == deviceModel.ClientHandle)
                                {
                                    pointValue.Add(deviceModel.IO_Address, (dicValue[key] ? "1" : "0"));
                                    break;
                                }
                            }
                        }
                        
                        string[,] settingBucketTypeParameterValue = new string[pointValue.Count, 2];
                        for (int i = 0; i < pointValue.Count; i++)
                        {
                            settingBucketTypeParameterValue[i, 0] = pointValue.ElementAt(i).Key;
                            settingBucketTypeParameterValue[i, 1] = pointValue.ElementAt(i).Value;
                        }
                        if (settingBucketTypeParameterValue.Length > 0)
                        {
                            FpBlankingWay.WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWw, settingBucketTypeParameterValue);
                        }
                        break;
                    // Same steps for the EmptyMachine group. Its completion also raises
                    // SaveParameterComplete.
                    case SystemEnum.SystemSettingTypeEnum.EmptyMachine:
                        foreach (int key in dicValue.Keys)
                        {
                            foreach (Device deviceModel in EmptyMachineGroup.listDevices)
                            {
                                if (key == deviceModel.ClientHandle)
                                {
                                    pointValue.Add(deviceModel.IO_Address, (dicValue[key] ? "1" : "0"));
                                    break;
                                }
                            }
                        }

                        string[,] settingEmptyMachineParameterValue = new string[pointValue.Count, 2];
                        for (int i = 0; i < pointValue.Count; i++)
                        {
                            settingEmptyMachineParameterValue[i, 0] = pointValue.ElementAt(i).Key;
                            settingEmptyMachineParameterValue[i, 1] = pointValue.ElementAt(i).Value;
                        }
                        if (settingEmptyMachineParameterValue.Length > 0)
                        {
                            FpEmptyMachine.WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWw, settingEmptyMachineParameterValue);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// Same rules as SaveBoolenParameter, for numeric settings. Each value is scaled by
        /// 10^DecimalDigit and floored before it is written.
        /// </summary>
        public void SaveDoubleParameter(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue)
        {
            try
            {
                Dictionary<string, string> pointValue = new Dictionary<string, string>();
                // Only the four numeric setting types are handled. Any other value writes nothing
                // and raises nothing.
                switch (systemSettingType)
                {
                    case SystemEnum.SystemSettingTypeEnum.VibrationOpen:
                        foreach (int key in dicValue.Keys)
                        {
                            foreach (Device deviceModel in VibrationOpenGroup.listDevices)
                            {
                                if (key == deviceModel.ClientHandle)
                                {
                                    // The width is 4 × Byte. For example, 2.56 with DecimalDigit 1
                                    // gives 25.6, then 25. The scaling is done in decimal, so the
                                    // floor sees the exact product.
                                    pointValue.Add(deviceModel.IO_Address, Function.GetIns().Convert10To16(int.Parse(Math.Floor((decimal)dicValue[key] * (decimal)Math.Pow(10, deviceModel.DecimalDigit)).ToString()), 4 * deviceModel.Byte));
                                    break;
                                }
                            }
                        }
                        
                        string[,] settingVibrationOpenParameterValue = new string[pointValue.Count, 2];
                        for (int i = 0; i < pointValue.Count; i++)
                        {
                            settingVibrationOpenParameterValue[i, 0] = pointValue.ElementAt(i).Key;
                            settingVibrationOpenParameterValue[i, 1] = pointValue.ElementAt(i).Value;
                        }
                        if (settingVibrationOpenParameterValue.Length > 0)
                        {
                            FpVibrationOpen.WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWw, settingVibrationOpenParameterValue);
                        }
                        break;
                    case SystemEnum.SystemSettingTypeEnum.VibrationClose:
                        foreach (int key in dicValue.Keys)
                        {
                            foreach (Device deviceModel in VibrationCloseGroup.listDevices)
                            {
                                if (key == deviceModel.ClientHandle)
                                {
                                    // With Byte 1 the width is 4, like the single-word writes
                                    // elsewhere. With Byte 2 it is 8, like the recipe blocks.
                                    pointValue.Add(deviceModel.IO_Address, Function.GetIns().Convert10To16(int.Parse(Math.Floor((decimal)dicValue[key] * (decimal)Math.Pow(10, deviceModel.DecimalDigit)).ToString()), 4 * deviceModel.Byte));
                                    break;
                                }
                            }
                        }
                        
                        string[,] settingVibrationCloseParameterValue = new string[pointValue.Count, 2];
                        for (int i = 0; i < pointValue.Count; i++)
                        {
                            settingVibrationCloseParameterValue[i, 0] = pointValue.ElementAt(i).Key;
                            settingVibrationCloseParameterValue[i, 1] = pointValue.ElementAt(i).Value;
                        }
                        if (settingVibrationCloseParameterValue.Length > 0)
                        {
                            FpVibrationClose.WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWw, settingVibrationCloseParameterValue);
                        }
                        break;
                    case SystemEnum.SystemSettingTypeEnum.MeasuringTimeout:
                        foreach (int key in dicValue.Keys)
                        {
                            foreach (Device deviceModel in MeasuringTimeoutGroup.listDevices)
                            {
                                if (key == deviceModel.ClientHandle)
                                {
                                    // If a scaled value is outside the int range, int.Parse
                                    // throws. Nothing in the group is written, because the write
                                    // comes after the loop, and the catch logs it.
                                    pointValue.Add(deviceModel.IO_Address, Function.GetIns().Convert10To16(int.Parse(Math.Floor((decimal)dicValue[key] * (decimal)Math.Pow(10, deviceModel.DecimalDigit)).ToString()), 4 * deviceModel.Byte));
                                    break;
                                }
                            }
                        }
                        
                        string[,] settingMeasurePauseParameterValue = new string[pointValue.Count, 2];
                        for (int i = 0; i < pointValue.Count; i++)
                        {
                            settingMeasurePauseParameterValue[i, 0] = pointValue.ElementAt(i).Key;
                            settingMeasurePauseParameterValue[i, 1] = pointValue.ElementAt(i).Value;
                        }
                        if (settingMeasurePauseParameterValue.Length > 0)
                        {
                            FpMeasuringTimeout.WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWw, settingMeasurePauseParameterValue);
                        }
                        break;
                    case SystemEnum.SystemSettingTypeEnum.OtherSystemParameter:
                        foreach (int key in dicValue.Keys)
                        {
                            foreach (Device deviceModel in OtherSystemParameterGroup.listDevices)
                            {
                                if (key == deviceModel.ClientHandle)
                                {
                                    // Negative inputs round down, not toward zero: -2.56 with
                                    // DecimalDigit 1 gives -25.6, then -26. A NaN or infinite
                                    // input throws on the cast to decimal and is only logged.
                                    pointValue.Add(deviceModel.IO_Address, Function.GetIns().Convert10To16(int.Parse(Math.Floor((decimal)dicValue[key] * (decimal)Math.Pow(10, deviceModel.DecimalDigit)).ToString()), 4 * deviceModel.Byte));
                                    break;
                                }
                            }
                        }
                        
                        string[,] settingParameterValue = new string[pointValue.Count, 2];
                        for (int i = 0; i < pointValue.Count; i++)
                        {
                            settingParameterValue[i, 0] = pointValue.ElementAt(i).Key;
                            settingParameterValue[i, 1] = pointValue.ElementAt(i).Value;
                        }
                        if (settingParameterValue.Length > 0)
                        {
                            FpOtherSystemParameter.WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWw, settingParameterValue);
                        }
                        break;
                }           
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Starts an asynchronous read of every address in the chosen group. The results arrive
        /// through GetDoubleParameterComplete or GetBoolenParameterComplete. A missing group, or
        /// defualt, reads nothing.
        /// </summary>
        public void GetParameter(SystemEnum.SystemSettingTypeEnum systemSettingType)
        {
            try
            {
                string[] sendAddress;
                switch (systemSettingType)
                {
                    // defualt is an explicit no-op. Any setting type not listed also reads
                    // nothing.
                    case SystemEnum.SystemSettingTypeEnum.defualt:
                        break;
                    case SystemEnum.SystemSettingTypeEnum.VibrationOpen:
                        if (VibrationOpenGroup != null)
                        {
                            // All addresses of the group go out in one mixed read. The group's
                            // read handler matches the reply back to ClientHandle values.
                            sendAddress = VibrationOpenGroup.listDevices.Select(addr => addr.IO_Address).ToArray();
                            FpVibrationOpen.ReadMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kRw, sendAddress);
                        }
                        break;
                    case SystemEnum.SystemSettingTypeEnum.VibrationClose:
                        if (VibrationCloseGroup != null)
                        {
                            sendAddress = VibrationCloseGroup.listDevices.Select(addr => addr.IO_Address).ToArray();
                            FpVibrationClose.ReadMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kRw, sendAddress);
                        }
                        break;
                    case SystemEnum.SystemSettingTypeEnum.MeasuringTimeout:
                        if (MeasuringTimeoutGroup != null)
                        {
                            sendAddress = MeasuringTimeoutGroup.listDevices.Select(addr => addr.IO_Address).ToArray();
                            FpMeasuringTimeout.ReadMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kRw, sendAddress);
                        }
                        break;
                    case SystemEnum.SystemSettingTypeEnum.OtherSystemParameter:
                        if (OtherSystemParameterGroup != null)
                        {
                            sendAddress = OtherSystemParameterGroup.listDevices.Select(addr => addr.IO_Address).ToArray();
                            FpOtherSystemParameter.ReadMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kRw, sendAddress);
                        }                                               
                        break;
                    case SystemEnum.SystemSettingTypeEnum.MachineType:
                        if (MachineTypeGroup != null)
                        {
                            // The bool groups use the same kRw mixed read as the numeric ones.
                            // Only their read handlers differ.
                            sendAddress = MachineTypeGroup.listDevices.Select(addr => addr.IO_Address).ToArray();
                            FpMachineType.ReadMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kRw, sendAddress);
                        }
                        break;
                    case SystemEnum.SystemSettingTypeEnum.BucketType:
                        if (BlankingWayGroup != null)
                        {
                            sendAddress = BlankingWayGroup.listDevices.Select(addr => addr.IO_Address).ToArray();
                            FpBlankingWay.ReadMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kRw, sendAddress);
                        }
                        break;
                    case SystemEnum.SystemSettingTypeEnum.EmptyMachine:
                        if (EmptyMachineGroup != null)
                        {
                            sendAddress = EmptyMachineGroup.listDevices.Select(addr => addr.IO_Address).ToArray();
                            FpEmptyMachine.ReadMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kRw, sendAddress);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void FpEmptyMachine_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Raised on any write reply. The reply's contents are not checked.
                SaveParameterComplete?.Invoke(SystemEnum.SystemSettingTypeEnum.EmptyMachine);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        /// <summary>
        /// The read reply is turned into ClientHandle → bool, where only the string "1" counts as
        /// true. Nothing is raised if there is no subscriber.
        /// </summary>
        private void FpEmptyMachine_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                if (GetBoolenParameterComplete != null && EmptyMachineGroup != null)
                {
                    Dictionary<int, bool> dicEmptyMachine = new Dictionary<int, bool>();
                    foreach (string key in pointValue.Keys)
                    {
                        foreach (Device deviceModel in EmptyMachineGroup.listDevices)
                        {
                            // Unlike the upload handlers, there is no break here, so every device
                            // at a matching address is added.
                            if (key == deviceModel.IO_Address)
                            {
                                // Two devices with the same ClientHandle at the same address would
                                // make Add throw. The exception is logged and nothing is raised.
                                dicEmptyMachine.Add(deviceModel.ClientHandle, pointValue[key] == "1" ? true : false);
                            }
                        }
                    }
                    // Raised with an empty dictionary when no reply address matched a device of
                    // the group.
                    GetBoolenParameterComplete(SystemEnum.SystemSettingTypeEnum.EmptyMachine, dicEmptyMachine);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void FpMachineType_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // There is no try block here, so an exception thrown by a SaveParameterComplete
            // subscriber goes back into the protocol object's callback.
            SaveParameterComplete?.Invoke(SystemEnum.SystemSettingTypeEnum.MachineType);
        }
        private void FpMachineType_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                if (GetBoolenParameterComplete != null && MachineTypeGroup != null)
                {
                    Dictionary<int, bool> dicMachineType = new Dictionary<int, bool>();
                    foreach (string key in pointValue.Keys)
                    {
                        foreach (Device deviceModel in MachineTypeGroup.listDevices)
                        {
                            if (key == deviceModel.IO_Address)
                            {
                                // Any reply value other than exactly "1", such as "01" or an empty
                                // string, becomes false.
                                dicMachineType.Add(deviceModel.ClientHandle, pointValue[key] == "1" ? true : false);
                            }
                        }
                    }
                    GetBoolenParameterComplete(SystemEnum.SystemSettingTypeEnum.MachineType, dicMachineType);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void FpBlankingWay_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                if (GetBoolenParameterComplete != null && BlankingWayGroup != null)
                {
                    Dictionary<int, bool> dicBucketType = new Dictionary<int, bool>();
                    foreach (string key in pointValue.Keys)
                    {
                        foreach (Device deviceModel in BlankingWayGroup.listDevices)
                        {
                            if (key == deviceModel.IO_Address)
                            {
                                dicBucketType.Add(deviceModel.ClientHandle, pointValue[key] == "1" ? true : false);
                            }
                        }
                    }
                    // Reported as BucketType, the same enum value that SaveBoolenParameter uses
                    // for this group.
                    GetBoolenParameterComplete(SystemEnum.SystemSettingTypeEnum.BucketType, dicBucketType);
                }                
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        private void FpBlankingWay_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Also has no try block. Reported as BucketType for the BlankingWay writer.
            SaveParameterComplete?.Invoke(SystemEnum.SystemSettingTypeEnum.BucketType);
        }

        private void FpOtherSystemParameter_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue) //保存时间
        {
            SaveParameterComplete?.Invoke(SystemEnum.SystemSettingTypeEnum.OtherSystemParameter);
        }
        private void FpOtherSystemParameter_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue) //读取时间
        {
            try
            {
                if (GetDoubleParameterComplete != null && OtherSystemParameterGroup != null)
                {
                    Dictionary<int, double> dicOtherSystemParameter = new Dictionary<int, double>();
                    foreach (string key in pointValue.Keys)
                    {
                        foreach (Device deviceModel in OtherSystemParameterGroup.listDevices)
                        {
                            if (key == deviceModel.IO_Address)
                            {
                                // The reverse of the save scaling. For example, a raw 25 with
                                // DecimalDigit 1 reads back as 2.5.
                                dicOtherSystemParameter.Add(deviceModel.ClientHandle, (double.Parse(Function.GetIns().Convert16To10(pointValue[key]).ToString()) / Math.Pow(10, deviceModel.DecimalDigit)));
                            }
                        }
                    }
                    GetDoubleParameterComplete(SystemEnum.SystemSettingTypeEnum.OtherSystemParameter, dicOtherSystemParameter);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void FpMeasuringTimeout_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            SaveParameterComplete?.Invoke(SystemEnum.SystemSettingTypeEnum.MeasuringTimeout);
        }
        private void FpMeasuringTimeout_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                if (GetDoubleParameterComplete != null && MeasuringTimeoutGroup != null)
                {
                    Dictionary<int, double> dicMeasuringTimeout = new Dictionary<int, double>();
                    foreach (string key in pointValue.Keys)
                    {
                        foreach (Device deviceModel in MeasuringTimeoutGroup.listDevices)
                        {
                            if (key == deviceModel.IO_Address)
                            {
                                // If the converted value does not parse as a double, double.Parse
                                // throws. The catch logs it and no event is raised for this read.
                                dicMeasuringTimeout.Add(deviceModel.ClientHandle, (double.Parse(Function.GetIns().Convert16To10(pointValue[key]).ToString()) / Math.Pow(10, deviceModel.DecimalDigit)));
                            }
                        }
                    }
                    GetDoubleParameterComplete(SystemEnum.SystemSettingTypeEnum.MeasuringTimeout, dicMeasuringTimeout);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void FpVibrationClose_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue) //保存加震区时间
        {
            SaveParameterComplete?.Invoke(SystemEnum.SystemSettingTypeEnum.VibrationClose);
        }
        private void FpVibrationClose_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue) //读取加震区时间
        {
            try
            {
                if (GetDoubleParameterComplete != null && VibrationCloseGroup != null)
                {
                    Dictionary<int, double> dicVibrationClose = new Dictionary<int, double>();
                    foreach (string key in pointValue.Keys)
                    {
                        foreach (Device deviceModel in VibrationCloseGroup.listDevices)
                        {
                            if (key == deviceModel.IO_Address)
                            {
                                // Same reverse scaling. A converted value of 150 with DecimalDigit
                                // 2 gives 1.5.
                                dicVibrationClose.Add(deviceModel.ClientHandle, (double.Parse(Function.GetIns().Convert16To10(pointValue[key]).ToString()) / Math.Pow(10, deviceModel.DecimalDigit)));
                            }
                        }
                    }
                    GetDoubleParameterComplete(SystemEnum.SystemSettingTypeEnum.VibrationClose, dicVibrationClose);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void FpVibrationOpen_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue) //保存减震区时间
        {
            SaveParameterComplete?.Invoke(SystemEnum.SystemSettingTypeEnum.VibrationOpen);
        }
        private void FpVibrationOpen_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue) //读取减震区时间
        {
            try
            {
                if (GetDoubleParameterComplete != null && VibrationOpenGroup != null)
                {
                    Dictionary<int, double> dicVibrationOpen = new Dictionary<int, double>();
                    foreach (string key in pointValue.Keys)
                    {
                        foreach (Device deviceModel in VibrationOpenGroup.listDevices)
                        {
                            if (key == deviceModel.IO_Address)
                            {
                                // A saved value was floored, so it reads back floored. For
                                // example, 2.56 saved with DecimalDigit 1 is written as 25 and
                                // reads back as 2.5.
                                dicVibrationOpen.Add(deviceModel.ClientHandle, (double.Parse(Function.GetIns().Convert16To10(pointValue[key]).ToString()) / Math.Pow(10, deviceModel.DecimalDigit)));
                            }
                        }
                    }
                    GetDoubleParameterComplete(SystemEnum.SystemSettingTypeEnum.VibrationOpen, dicVibrationOpen);
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Writes the scan result and the bucket number in one mixed write. Both keys must be
        /// present in dicValue for the rows to be filled. The scan value is sent as given, and the
        /// bucket number is converted with width 4.
        /// </summary>
        public void WirteBarcodeCodeScanning(Dictionary<string, int> dicValue)
        {
            try
            {
                // Both points are found by Title. If either is missing, reading its IO_Address
                // inside the if throws, and the catch logs it.
                Device ScanningDevice = BarcodeCodeScanningGroup.listDevices.Where(n => n.Title == "BarcodeScanningOK").FirstOrDefault();
                Device BucketNoDevice = BarcodeCodeScanningGroup.listDevices.Where(n => n.Title == "BucketNo").FirstOrDefault();

                // Always two rows: row 0 holds the scan result and row 1 holds the bucket number.
                string[,] pointValue = new string[2, 2];

                if (dicValue.ContainsKey("BarcodeScanningOK") && dicValue.ContainsKey("BucketNo"))
                {
                    pointValue[0, 0] = ScanningDevice.IO_Address;
                    // The scan value is sent as its plain decimal text, so 1 goes out as "1",
                    // unlike the converted bucket number below.
                    pointValue[0, 1] = dicValue["BarcodeScanningOK"].ToString();
                    pointValue[1, 0] = BucketNoDevice.IO_Address;
                    pointValue[1, 1] = Function.GetIns().Convert10To16(int.Parse(dicValue["BucketNo"].ToString()), 4);
                }
                FpBarcodeCodeScanning.WriteMixedData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWw, pointValue);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        private void FpBarcodeCodeScanning_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // There is no try block, so an exception from a ScanWriteComplete subscriber goes back
            // into the protocol callback.
            if (ScanWriteComplete != null)
            {
                ScanWriteComplete();
            }
        }

        /// <summary>
        /// Writes only the BarcodeScanningOK point. Completion raises ScanResetFlagComplete.
        /// </summary>
        public void WriteScanFlag(bool Flag)
        {
            try
            {
                // If no BarcodeScanningOK point exists, the next line throws and is logged, and
                // ScanResetFlagComplete never fires.
                Device ScanningDevice = BarcodeCodeScanningGroup.listDevices.Where(n => n.Title == "BarcodeScanningOK").FirstOrDefault();
                // Uses kWd with plain "1" or "0", like Pause.
                FpScanResetFlag.WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWd, ScanningDevice.IO_Address, new string[] { Flag ? "1" : "0" });
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void FpScanResetFlag_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            if (ScanResetFlagComplete != null)
            {
                ScanResetFlagComplete();
            }
        }

        /// <summary>
        /// Writes only the scan BucketNo point, as one word. Completion raises
        /// ScanResetBucketNoComplete.
        /// </summary>
        public void WriteScanBucketNo(int BucketNo)
        {
            try
            {
                // Despite its name, this local holds the point titled BucketNo. If that point is
                // missing, the next line throws and is logged.
                Device ScanningDevice = BarcodeCodeScanningGroup.listDevices.Where(n => n.Title == "BucketNo").FirstOrDefault();
                FpScanResetBucket.WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.kWd, ScanningDevice.IO_Address, new string[] { Function.GetIns().Convert10To16(BucketNo, 4) });
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void FpScanResetBucket_WriteSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            if (ScanResetBucketNoComplete != null)
            {
                ScanResetBucketNoComplete();
            }
        }

        /// <summary>
        /// Sets the wait flags to true, so that any 3 s wait still running ends at its next poll
        /// and no retry is started. Then the four handshakes are disposed.
        /// </summary>
        public void Dispose()
        {
            isPCAlarm = true;
            isFormula = true;
            isNextMeasuringFlag = true;
            isWeighingData = true;
            isSystemReset = true;
            // The heartbeat and realtime loops are not waited for. Each stops on its own at its
            // next isDisposed check, which for the heartbeat can take about 10 s.
            isDisposed = true;
            H_DataUpLoad.Dispose();
            H_DownLoadFormula.Dispose();
            H_SystemRestart.Dispose();
            H_SystemRun.Dispose();
        }

        #endregion
    }
}
